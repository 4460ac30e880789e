/*
 * Runs queued TaskQueueItem work on a fixed set of dedicated threads, each with its own queue
 * guarded by its own monitor object. When every fixed queue is busy and the thread count is not
 * enforced, it adds a short-lived extra thread. enqueueTask picks a wrapper, counts and queues the
 * item, then pulses that wrapper's monitor. runFromQueue is the loop each thread runs: it waits on
 * the monitor, runs items, and exits on a stop item or after an item marked postStopFlag. stop2
 * shuts the pool down by optionally clearing queues and appending a stop item to every queue;
 * Dispose and the application-exit callback registered in the constructor both reach it. Two
 * lazily built shared pools, one of background threads and one of foreground threads, are exposed
 * as static properties.
 */
using VelteRix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace normeto.opti.utilities
{
    public class NORMETOThreadPool : IDisposable
    {
        #region static variable - mainThreadPool_isBackground
        /// <summary>
        /// Double-checked flag: read first without the lock, then rechecked under
        /// mainThreadPool_isBackground_lockObj, so first callers that race each other build the
        /// pool once.
        /// </summary>
        private static bool mainThreadPool_isBackground_isInit = false;
        private static readonly object mainThreadPool_isBackground_lockObj = new Object();

        private static NORMETOThreadPool mainThreadPool_isBackground = null;
        public static NORMETOThreadPool MainThreadPool_isBackground
        {
            get
            {
                if (!mainThreadPool_isBackground_isInit)
                {
                    lock (mainThreadPool_isBackground_lockObj)
                    {
                        if (!mainThreadPool_isBackground_isInit)
                        {
                            // Passing false for areNotBackgroundThreads makes these threads
                            // background threads. Enforcement is on, so enqueueTask never adds
                            // overflow threads: on an 8-core machine all work shares 16 queues.
                            mainThreadPool_isBackground = new NORMETOThreadPool(false, Environment.ProcessorCount * 2, true, ThreadWrapper.QueueType.Queue, false, "Main_ThreadPool_Background");
                            mainThreadPool_isBackground_isInit = true;
                        }
                    }
                }
                return mainThreadPool_isBackground;
            }
        }
        #endregion
        #region static variable - mainThreadPool_notBackground
        private static bool mainThreadPool_notBackground_isInit = false;
        private static readonly object mainThreadPool_notBackground_lockObj = new Object();

        private static NORMETOThreadPool mainThreadPool_notBackground = null;
        public static NORMETOThreadPool MainThreadPool_notBackground
        {
            get
            {
                if (!mainThreadPool_notBackground_isInit)
                {
                    lock (mainThreadPool_notBackground_lockObj)
                    {
                        if (!mainThreadPool_notBackground_isInit)
                        {
                            // Same settings as the background pool except the first argument is
                            // true, so these threads are foreground threads and keep the process
                            // alive while they run.
                            mainThreadPool_notBackground = new NORMETOThreadPool(true, Environment.ProcessorCount * 2, true, ThreadWrapper.QueueType.Queue, false, "Main_ThreadPool_Foreground");
                            mainThreadPool_notBackground_isInit = true;
                        }
                    }
                }
                return mainThreadPool_notBackground;
            }
        }
        #endregion

        private readonly Object lockObj = new Object();
        /// <summary>
        /// Null, or a value of zero or less, falls back to Environment.ProcessorCount queues in the
        /// constructor.
        /// </summary>
        private Nullable<int> maxThreadCount;
        /// <summary>
        /// When true, enqueueTask never creates overflow threads; with no free queue, the item
        /// waits behind the last wrapper it checked.
        /// </summary>
        private bool enforceMaxThreadCount;
        /** <summary>
        ///<para>if true, the threads of this thread pool are not background threads.</para>
        ///<para>if false, the threads of this thread pool are background threads.</para>
        ///<para>threads created from this thread pool inherit the status of their parents.</para>
        ///</summary> */
        private bool areNotBackgroundThreads = false;
        private ThreadWrapper.QueueType queueType;
        private String name;
        /// <summary>
        /// When true, each wrapper gets a CountDown_ThreadSafe. enqueueTask adds to it,
        /// runFromQueue signals it, and stop2 can hand out its done handle.
        /// </summary>
        private bool enable_threadQueueCountDown;
        /// <summary>
        /// Set only by a forced stop and never reset in this class; workers check it between items.
        /// </summary>
        private bool stopped = false;
        /// <summary>
        /// Shared by fixed and overflow wrappers; Interlocked keeps ids distinct when several
        /// threads call enqueueTask at once.
        /// </summary>
        private Int64 idCount = 0;
        private Counter_ThreadSafe threadWrapArr_indexCounter;
        /// <summary>
        /// Fixed workers, created once in the constructor; enqueueTask picks among them by index.
        /// </summary>
        private ThreadWrapper[] threadWrapArr = null;
        /// <summary>
        /// Overflow wrappers only: added by enqueueTask and removed by their own thread when it
        /// exits. The list itself is also the lock object for those changes.
        /// </summary>
        private List<ThreadWrapper> threadWrapList = new List<ThreadWrapper>();
        /// <summary>
        /// Kept sorted so threadIsInThisPool can search it; every access locks the list itself.
        /// </summary>
        private List<Int32> runningThreadIdList = new List<Int32>();
        private readonly Object waitHandleList_lockObj = new Object();
        /// <summary>
        /// Null until the first addWaitHandle; CurrentDomain_ProcessExit waits on these before
        /// stopping the pool.
        /// </summary>
        private List<ManualResetEvent> waitHandleList = null;
        /// <summary>
        /// Makes a second run of CurrentDomain_ProcessExit return at once.
        /// </summary>
        private bool CurrentDomain_ProcessExit_started = false;

        #region #### constructors3 ####
        public NORMETOThreadPool(bool areNotBackgroundThreads, Nullable<int> maxThreadCount, bool enforceMaxThreadCount = false, ThreadWrapper.QueueType queueType = ThreadWrapper.QueueType.Queue,
            bool enable_threadQueueCountDown = false, String name = null)
        {
            this.areNotBackgroundThreads = areNotBackgroundThreads;
            this.maxThreadCount = maxThreadCount;
            this.enforceMaxThreadCount = enforceMaxThreadCount;
            this.queueType = queueType;
            this.enable_threadQueueCountDown = enable_threadQueueCountDown;
            this.name = name;

            // Example: maxThreadCount 16 gives 16 queues; null, 0 or -3 gives ProcessorCount,
            // whether or not enforcement is on.
            int threadWrapArrLength = Environment.ProcessorCount;
            if (maxThreadCount.HasValue && maxThreadCount.Value > 0)
                threadWrapArrLength = maxThreadCount.Value;
            else if (enforceMaxThreadCount)
                threadWrapArrLength = Environment.ProcessorCount;
            threadWrapArr = new ThreadWrapper[threadWrapArrLength];
            // The counter's bounds 0 to length-1 match the array, since enqueueTask indexes
            // threadWrapArr with the values it returns.
            threadWrapArr_indexCounter = new Counter_ThreadSafe(0, 0, threadWrapArrLength - 1);

            // Registered before any worker starts, so the exit callback covers the pool from
            // construction on.
            Set_CurrentDomain_ProcessExit_EventHandler();

            for (int i = 0; i < threadWrapArr.Length; i++)
            {
                // Each fixed wrapper gets its own queue, monitor object and id; only the queue
                // matching queueType is created.
                ThreadWrapper threadWrap = new ThreadWrapper(ThreadWrapper.Type.pool);
                threadWrap.queueType = this.queueType;
                if (this.queueType.Equals(ThreadWrapper.QueueType.Queue))
                    threadWrap.taskQueue = new Queue_Custom<TaskQueueItem>();
                else if (this.queueType.Equals(ThreadWrapper.QueueType.Queue_ThreadSafe))
                    threadWrap.taskListThreadSafe = new List_ThreadSafe<TaskQueueItem>();
                if (this.enable_threadQueueCountDown)
                    threadWrap.countDown = new CountDown_ThreadSafe(0);
                threadWrap.signalEnqueue_lockObj = new Object();
                threadWrap.id = Interlocked.Increment(ref idCount);
                // The thread starts before the wrapper is stored in the array. runFromQueue only
                // uses the wrapper passed to Start, and it blocks on the monitor until the first
                // item arrives.
                Thread thread = new Thread(runFromQueue);
                thread.IsBackground = !areNotBackgroundThreads;
                threadWrap.thread = thread;
                thread.Start(threadWrap);

                threadWrapArr[i] = threadWrap;
            }
        }
        #endregion #### constructors3 ####

        #region #### Dispose ####
        /// <summary>
        /// Background pools stop with force, which drops queued work. Foreground pools append a
        /// stop item behind pending work, so that work still runs.
        /// </summary>
        public void Dispose()
        {
            stop(!areNotBackgroundThreads); // if requested thread has been explicitly marked as a background thread, the thread is terminated at the end of all managed code; pending jobs will be stopped.
        }

        /// <summary>
        /// Same force rule as Dispose(); abort also calls Thread.Abort on each worker that has a
        /// thread, and stop2 swallows any exception from that call.
        /// </summary>
        public void Dispose(bool abort)
        {
            stop(!areNotBackgroundThreads, abort);
        }
        #endregion #### Dispose ####

        #region #### addWaitHandle ####
        /// <summary>
        /// CurrentDomain_ProcessExit waits on each handle added here before stopping the pool, so
        /// callers can hold off shutdown until their work sets the event.
        /// </summary>
        public void addWaitHandle(ManualResetEvent waitHandle)
        {
            lock (waitHandleList_lockObj)
            {
                ValneVo.Add(ref waitHandleList, waitHandle);
            }
        }
        #endregion #### addWaitHandle ####

        #region #### Set_CurrentDomain_ProcessExit_EventHandler ####
        private void Set_CurrentDomain_ProcessExit_EventHandler()
        {
            // Adds this instance's exit callback to RensaFen's list of thread-pool exit actions;
            // nothing in this class removes it again.
            RensaFen.applicationExiting_action_threadPools.Add(new RensaFen.ApplicationExiting_Action(CurrentDomain_ProcessExit));
        }
        #endregion #### Set_CurrentDomain_ProcessExit_EventHandler ####

        #region #### CurrentDomain_ProcessExit ####
        private void CurrentDomain_ProcessExit(Object sender, EventArgs e)
        {
            // Makes the thread running the exit callback a foreground thread, so the process does
            // not end while it waits on handles.
            Thread.CurrentThread.IsBackground = false;
            if (CurrentDomain_ProcessExit_started)
                return;
            CurrentDomain_ProcessExit_started = true;
            NORMETOLog.printToLog((!String.IsNullOrEmpty(name) ? name + " - " : String.Empty) + NORMETOStackTrace.getTypeAndMethodStr(true) + "start");

            List<ManualResetEvent> waitHandleList_tmp = null;
            lock (waitHandleList_lockObj)
            {
                // Copied under the lock so the waits below run without holding it. Handles added
                // after this point are not waited on.
                waitHandleList_tmp = ValneVo.getNewList(waitHandleList);
            }
            if (ValneVo.NotNullOrEmpty(waitHandleList_tmp))
            {
                NORMETOLog.printToLog((!String.IsNullOrEmpty(name) ? name + " - " : String.Empty) + NORMETOStackTrace.getTypeAndMethodStr(true) + "waiting on " + waitHandleList_tmp.Count.ToString() + " wait handles");
                foreach (ManualResetEvent waitHandle in waitHandleList_tmp)
                    NORMETOWaitHandle.WaitOne(waitHandle);
            }
            // Same force rule as Dispose: background pools drop queued work, foreground pools
            // finish it.
            stop(!areNotBackgroundThreads);

            NORMETOLog.printToLog((!String.IsNullOrEmpty(name) ? name + " - " : String.Empty) + NORMETOStackTrace.getTypeAndMethodStr(true) + "end");
        }
        #endregion #### CurrentDomain_ProcessExit ####

        #region #### enqueueTask ####
        public void enqueueTask(TaskQueueItem item)
        {
            // A null item throws a plain Exception before any wrapper is chosen.
            if (item == null) throw new Exception();

            #region ++++ Set threadWrap ++++
            ThreadWrapper threadWrap_toUse = null;
            Boolean freeQueueExists = false;
            Int32 loopCount = 0;
            // Example with 4 queues: loopCount runs 0 to 4, so up to 5 calls to getNext look for a
            // queue with no incomplete items, and the first one found wins. runFromQueue lowers
            // Count_incomplete only after a task finishes, so a queue whose thread is still
            // running a task counts as busy.
            do
            {
                Int32 index = threadWrapArr_indexCounter.getNext();
                threadWrap_toUse = threadWrapArr[index];
                // If queueType is neither Queue nor Queue_ThreadSafe, neither test matches and no
                // queue is ever found free.
                if ((queueType.Equals(ThreadWrapper.QueueType.Queue) && threadWrap_toUse.taskQueue.Count_incomplete == 0)
                        || (queueType.Equals(ThreadWrapper.QueueType.Queue_ThreadSafe) && threadWrap_toUse.taskListThreadSafe.Count_incomplete == 0))
                {
                    freeQueueExists = true;
                    break;
                }
                ++loopCount;
            } while (loopCount <= threadWrapArr.Length); // force first loop through all, then continue if needed or break if more are not needed
            // With enforcement on and no free queue, threadWrap_toUse stays as the last wrapper
            // examined, and the item queues behind its work.
            if (!enforceMaxThreadCount && !freeQueueExists)
            {
                // if too many requested jobs, create an additional thread
                threadWrap_toUse = new ThreadWrapper(ThreadWrapper.Type.pool);
                threadWrap_toUse.queueType = queueType;
                if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                    threadWrap_toUse.taskQueue = new Queue_Custom<TaskQueueItem>();
                else if (queueType.Equals(ThreadWrapper.QueueType.Queue_ThreadSafe))
                    threadWrap_toUse.taskListThreadSafe = new List_ThreadSafe<TaskQueueItem>();
                if (enable_threadQueueCountDown)
                    threadWrap_toUse.countDown = new CountDown_ThreadSafe(0);
                threadWrap_toUse.signalEnqueue_lockObj = new Object();
                threadWrap_toUse.id = Interlocked.Increment(ref idCount);
                Thread thread = new Thread(runFromQueue);
                thread.IsBackground = !areNotBackgroundThreads;
                threadWrap_toUse.thread = thread;
                // Setting parent to threadWrapList lets runFromQueue's finally recognize an
                // overflow wrapper and remove it; fixed wrappers never get this parent.
                threadWrap_toUse.parent = threadWrapList;
                // Started before it is listed and before the item is queued; the thread just waits
                // on its monitor until the PulseAll below.
                thread.Start(threadWrap_toUse);
                lock (threadWrapList)
                {
                    threadWrapList.Add(threadWrap_toUse);
                }
                #region ++++ send stop thread signal to this queue item ++++
                // runFromQueue returns after an item with postStopFlag, so each overflow thread
                // serves this single task and then ends.
                item.postStopFlag = true;
                #endregion ++++ send stop thread signal to this queue item ++++
            }
            #endregion ++++ Set threadWrap ++++

            #region ++++ Set the thread property of the corresponding TaskQueueItem's NORMETOTaskData object ++++
            NORMETOTaskData data = (NORMETOTaskData)item.taskData;
            // Lets the task data see which thread runs it; runFromQueue clears it when the task
            // ends. taskData must be an NORMETOTaskData or the cast throws.
            data.threadWrap.thread = threadWrap_toUse.thread;
            #endregion ++++ Set the thread property of the corresponding TaskQueueItem's NORMETOTaskData object ++++

            // Counted before the item is queued, so the worker cannot signal the countdown for an
            // item that was not yet added.
            if (enable_threadQueueCountDown)
                threadWrap_toUse.countDown.Add();
            // Enqueue and pulse happen under the wrapper's monitor. A worker between its empty
            // check and Monitor.Wait therefore cannot miss the pulse.
            lock (threadWrap_toUse.signalEnqueue_lockObj)
            {
                if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                    threadWrap_toUse.taskQueue.Enqueue(item);
                else if (queueType.Equals(ThreadWrapper.QueueType.Queue_ThreadSafe))
                {
                    // addToFrontOfThreadPoolQueue is honored only for Queue_ThreadSafe; with Queue
                    // the item always goes to the back.
                    if (!data.addToFrontOfThreadPoolQueue)
                        threadWrap_toUse.taskListThreadSafe.Add(item);
                    else
                        threadWrap_toUse.taskListThreadSafe.Insert(item, 0);
                }
                // Wakes the wrapper's thread; in this class only that one thread waits on this
                // monitor.
                Monitor.PulseAll(threadWrap_toUse.signalEnqueue_lockObj);
            }
        }
        #endregion #### enqueueTask ####

        #region #### threadIsInThisThreadPool ####
        /// <summary>
        /// Checks the calling thread, so it is true for code running inside a task of this pool.
        /// </summary>
        public Boolean threadIsInThisPool()
        {
            return threadIsInThisPool(Thread.CurrentThread.ManagedThreadId);
        }
        public Boolean threadIsInThisPool(Int32 threadId)
        {
            lock (runningThreadIdList)
            {
                // The search returns -1 when there is no match, so any other index means the id is
                // registered.
                return !(ValneVo.SearchList_GetFirstMatching(threadId, runningThreadIdList, NORMETOInt.CompareNormal(), -1) == -1);
            }
        }
        #endregion #### threadIsInThisThreadPool ####

        #region #### runFromQueue ####
        /// <summary>
        /// Body of every pool thread, fixed and overflow; arg must be the ThreadWrapper passed to
        /// Thread.Start.
        /// </summary>
        protected void runFromQueue(object arg)
        {
            ThreadWrapper threadWrap = null;
            try
            {
                lock (runningThreadIdList)
                {
                    // Registered before any work so threadIsInThisPool holds for code the tasks
                    // run; the outer finally removes it.
                    ValneVo.InsertIntoSortedList(ref runningThreadIdList, Thread.CurrentThread.ManagedThreadId, NORMETOInt.CompareNormal());
                }
                try
                {
                    threadWrap = (ThreadWrapper)arg;
                    threadWrap.started = true;
                    // A forced stop before the thread got going ends it without waiting on its
                    // queue.
                    if (stopped)
                        return;
                    while (true)
                    {
                        // Checked only between items. A thread already inside Monitor.Wait is
                        // freed by the stop item that stop2 appends.
                        if (stopped)
                            return;

                        TaskQueueItem item = null;
                        lock (threadWrap.signalEnqueue_lockObj)
                        {
                            #region wait for notification that tasks are in queue
                            while ((queueType.Equals(ThreadWrapper.QueueType.Queue) && threadWrap.taskQueue.Count == 0)
                                || (queueType.Equals(ThreadWrapper.QueueType.Queue_ThreadSafe) && threadWrap.taskListThreadSafe.Count == 0)) // ### Double 'while' condition assure that we're still on track after having the monitor again
                                Monitor.Wait(threadWrap.signalEnqueue_lockObj); // this method unlocks the monitor while we are waiting and hence awaiting a manual 'Monitor.Pulse(bw_pend.signalEnqueue)' order
                            #endregion #### wait for notification that tasks are in queue
                            // Taken under the monitor, so enqueueTask and stop2 cannot change the
                            // queue in the middle of the take.
                            if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                item = threadWrap.taskQueue.Dequeue();
                            else if (queueType.Equals(ThreadWrapper.QueueType.Queue_ThreadSafe))
                                item = threadWrap.taskListThreadSafe.getAndRemoveFirst();
                        }
                        try
                        {
                            // A null item skips to the next turn; the finally below still runs for
                            // it.
                            if (item == null)
                                continue;
                            // A stop item returns without running any task action; the outer
                            // finally then unregisters the thread.
                            if (item.stopFlag)
                            {
                                #region ++++ decrement ThreadWrap's thread's count_incomplete ++++
                                if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                    threadWrap.taskQueue.decrement_count_incomplete();
                                else if (queueType.Equals(ThreadWrapper.QueueType.Queue_ThreadSafe))
                                    threadWrap.taskListThreadSafe.decrement_count_incomplete();
                                #endregion ++++ decrement ThreadWrap's thread's count_incomplete ++++
                                /**note - Empty queueItem that signals us to stop the thread.*/
                                return;
                            }

                            NORMETOTaskData data = (NORMETOTaskData)item.taskData;
                            data.threadWrap.started = true;
                            // The action receives the whole TaskQueueItem. An exception from it is
                            // caught only by the outer catch, which ends this thread's loop, and
                            // Count_incomplete is then not lowered for that item.
                            item.taskAction.Invoke(item);
                            // Cleared after the task, so the task data no longer points at this
                            // pool thread, which may go on to other items.
                            data.threadWrap.thread = null;

                            #region ++++ decrement ThreadWrap's thread's count_incomplete ++++
                            if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                threadWrap.taskQueue.decrement_count_incomplete();
                            else if (queueType.Equals(ThreadWrapper.QueueType.Queue_ThreadSafe))
                                threadWrap.taskListThreadSafe.decrement_count_incomplete();
                            #endregion ++++ decrement ThreadWrap's thread's count_incomplete ++++

                            // Set only on items given to overflow threads, so an overflow thread
                            // ends after its single task.
                            if (item.postStopFlag)
                                return;
                        }
                        finally
                        {
                            // Runs on every path out of the try, including the stop-item return
                            // and exceptions, so the countdown is signaled for each non-null item
                            // taken.
                            if (item != null && enable_threadQueueCountDown)
                                threadWrap.countDown.Signal();
                            // Each item taken is disposed here after its turn, whether it ran, was
                            // a stop item or threw.
                            BasicUtilities.Dispose(item);
                        }
                    }
                }
                catch (Exception)
                {
                    // do nothing
                }
                finally
                {
                    // Only overflow wrappers have parent set to threadWrapList; fixed wrappers
                    // stay in threadWrapArr after their thread ends.
                    if (threadWrap != null && threadWrap.parent == threadWrapList)
                    {
                        lock (threadWrapList)
                        {
                            ValneVo.RemoveReference(threadWrapList, threadWrap);
                        }
                    }
                    lock (runningThreadIdList)
                    {
                        // Removes every matching entry, so the id is gone even if it was inserted
                        // more than once.
                        ValneVo.RemoveAllMatching(Thread.CurrentThread.ManagedThreadId, runningThreadIdList, NORMETOInt.CompareNormal());
                    }
                }
            }
            catch (Exception)
            {
                // do nothing
            }
        }
        #endregion #### runFromQueue ####

        #region #### stop ####
        /// <summary>
        /// Stops without collecting any wait handles.
        /// </summary>
        public void stop(Boolean force)
        {
            List<WaitHandle> waitHandleList__useless = null;
            stop2(force, false,
                    false, ref waitHandleList__useless);
        }

        /// <summary>
        /// When enable_threadQueueCountDown is on, adds each wrapper's countdown done handle to
        /// waitHandleList so the caller can wait on them.
        /// </summary>
        public void stop(Boolean force, ref List<WaitHandle> waitHandleList)
        {
            stop2(force, false,
                    true, ref waitHandleList);
        }

        /// <summary>
        /// Handles are gathered into a local list that is then dropped; abort is passed through to
        /// stop2.
        /// </summary>
        public void stop(Boolean force, Boolean abort)
        {
            List<WaitHandle> waitHandleList__useless = null;
            stop2(force, abort,
                    true, ref waitHandleList__useless);
        }

        /// <summary>
        /// Runs under lockObj, so concurrent stop calls do not interleave. For each fixed wrapper
        /// and then each overflow wrapper, it optionally clears the queue, appends one stop item
        /// and pulses. Example: a non-forced stop on a Queue holding 3 tasks lets those 3 run, then
        /// the thread exits at the stop item.
        /// </summary>
        private void stop2(Boolean force, Boolean abort, Boolean getWaitHandles, ref List<WaitHandle> waitHandleList)
        {
            lock (lockObj)
            {
                // After a forced stop, threads exit at their next check, so tasks enqueued later
                // are queued but not run by them.
                if (force)
                    stopped = true;
                try
                {
                    #region ++++ threadWrapArr ++++
                    if (NORMETOArray.NotNullOrEmpty(threadWrapArr))
                    {
                        for (int i = 0; i < threadWrapArr.Length; i++)
                        {
                            ThreadWrapper bw = threadWrapArr[i];
                            if (getWaitHandles && enable_threadQueueCountDown && bw.countDown != null)
                                ValneVo.Add(ref waitHandleList, bw.countDown.done);
                            lock (bw.signalEnqueue_lockObj)
                            {
                                if (force)
                                {
                                    if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                        bw.taskQueue.Clear();
                                    else if (queueType.Equals(ThreadWrapper.QueueType.Queue_ThreadSafe))
                                        bw.taskListThreadSafe.Clear();
                                }
                                if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                    bw.taskQueue.Enqueue(new TaskQueueItem(true));
                                else if (queueType.Equals(ThreadWrapper.QueueType.Queue_ThreadSafe))
                                    bw.taskListThreadSafe.Add(new TaskQueueItem(true));
                                Monitor.Pulse(bw.signalEnqueue_lockObj); // Pulse frees a running thread that is waiting to dequeue, while stop frees remaining running threads
                                if (abort)
                                {
                                    if (bw.thread != null)
                                    {
                                        try
                                        {
                                            // Thread.Abort throws PlatformNotSupportedException on
                                            // .NET Core and later; the catch swallows it and the
                                            // thread keeps running there.
                                            bw.thread.Abort();
                                        }
                                        catch (Exception)
                                        {
                                            //do nothing
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion #### threadWrapArr ####
                    #region ++++ threadWrapList ++++
                    // Holding this lock keeps overflow threads from removing themselves in
                    // runFromQueue's finally, so the index loop sees a stable list.
                    lock (threadWrapList)
                    {
                        if (ValneVo.NotNullOrEmpty(threadWrapList))
                        {
                            for (int i = 0; i < threadWrapList.Count; i++)
                            {
                                ThreadWrapper bw = threadWrapList[i];
                                if (getWaitHandles && enable_threadQueueCountDown && bw.countDown != null)
                                    ValneVo.Add(ref waitHandleList, bw.countDown.done);
                                lock (bw.signalEnqueue_lockObj)
                                {
                                    if (force)
                                    {
                                        if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                            bw.taskQueue.Clear();
                                        else if (queueType.Equals(ThreadWrapper.QueueType.Queue_ThreadSafe))
                                            bw.taskListThreadSafe.Clear();
                                    }
                                    if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                        bw.taskQueue.Enqueue(new TaskQueueItem(true));
                                    else if (queueType.Equals(ThreadWrapper.QueueType.Queue_ThreadSafe))
                                        bw.taskListThreadSafe.Add(new TaskQueueItem(true));
                                    Monitor.Pulse(bw.signalEnqueue_lockObj); // Pulse frees a running thread that is waiting to dequeue, while stop frees remaining running threads
                                    if (abort)
                                    {
                                        if (bw.thread != null)
                                        {
                                            try
                                            {
                                                bw.thread.Abort();
                                            }
                                            catch (Exception)
                                            {
                                                //do nothing
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion #### threadWrapList ####
                }
                catch (Exception)
                {
                    // do nothing
                }
            }
        }
        #endregion #### stop ####
    }
}
