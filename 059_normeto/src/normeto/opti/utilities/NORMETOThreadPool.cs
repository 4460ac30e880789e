/*
 * Runs queued tasks on a fixed set of worker threads, each with its own task queue and its own
 * lock object for waiting and signalling. enqueueTask steps through the workers with a shared
 * index counter, looking for one with no unfinished work. If none is idle and the limit is not
 * enforced, it starts an extra single-use thread kept in threadWrapList. Workers in runFromQueue
 * block on their lock until an item arrives, run it, and exit on a stop item, a postStopFlag item
 * or the stopped flag. stop appends a stop item to every queue, optionally clearing pending work
 * first, and a process-exit hook waits on registered handles and then stops the pool.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    public class NORMETOThreadPool : IDisposable
    {
        /// <summary>
        /// Built on first read with double-checked locking: the flag is tested outside the lock and
        /// again inside it, so one caller constructs the pool. The pool uses background threads,
        /// twice the processor count (16 on an 8-core machine), with the limit enforced so
        /// enqueueTask never adds extra threads.
        /// </summary>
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

                            mainThreadPool_isBackground = new NORMETOThreadPool(false, Environment.ProcessorCount * 2, true, ThreadWrapper.QueueType.Queue, false, "Main_ThreadPool_Background");


                            mainThreadPool_isBackground_isInit = true;
                        }
                    }
                }
                return mainThreadPool_isBackground;
            }
        }
        private static bool mainThreadPool_isBackground_isInit = false;
        private static readonly object mainThreadPool_isBackground_lockObj = new object();
        private static NORMETOThreadPool mainThreadPool_isBackground = null;
        /// <summary>
        /// Uses the same lazy pattern, but its threads are foreground, so they keep the process
        /// alive, and Dispose on this pool does not clear queued tasks.
        /// </summary>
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

                            mainThreadPool_notBackground = new NORMETOThreadPool(true, Environment.ProcessorCount * 2, true, ThreadWrapper.QueueType.Queue, false, "Main_ThreadPool_Foreground");


                            mainThreadPool_notBackground_isInit = true;
                        }
                    }
                }
                return mainThreadPool_notBackground;
            }
        }
        private static bool mainThreadPool_notBackground_isInit = false;
        private static readonly object mainThreadPool_notBackground_lockObj = new object();
        private static NORMETOThreadPool mainThreadPool_notBackground = null;

        readonly object lockObj = new object();
        private int? maxThreadCount = null;
        private bool enforceMaxThreadCount = false;
        private ThreadWrapper.QueueType queueType = ThreadWrapper.QueueType.Queue;
        private bool areNotBackgroundThreads = false;
        private string name = null;
        /// <summary>
        /// Set only by a forced stop; workers check it before taking each item.
        /// </summary>
        bool stopped = false;
        long idCount = 0;
        bool enable_threadQueueCountDown = false;
        ThreadWrapper[] threadWrapArr = null;
        /// <summary>
        /// Holds extra single-use workers that enqueueTask creates when no fixed worker is idle;
        /// each one removes itself when its thread ends.
        /// </summary>
        List<ThreadWrapper> threadWrapList = new List<ThreadWrapper>();
        Counter_ThreadSafe threadWrapArr_indexCounter;
        /// <summary>
        /// Holds the managed thread ids of live workers, kept sorted, and is read by
        /// threadIsInThisPool.
        /// </summary>
        List<int> runningThreadIdList = new List<int>();
        readonly object waitHandleList_lockObj = new object();
        /// <summary>
        /// Holds the events that the process-exit handler waits on before stopping the pool.
        /// </summary>
        List<System.Threading.ManualResetEvent> waitHandleList = null;
        /// <summary>
        /// A maxThreadCount that is null or not above zero falls back to the processor count. Each
        /// worker gets a queue of the configured type, an optional countdown, its own lock object
        /// and a fresh id. Its thread starts inside this loop, so workers may already be waiting
        /// when the constructor returns.
        /// </summary>
        public NORMETOThreadPool(bool areNotBackgroundThreads, int? maxThreadCount, bool enforceMaxThreadCount = false, ThreadWrapper.QueueType queueType = ThreadWrapper.QueueType.Queue, bool enable_threadQueueCountDown = false, string name = null)
        {
            this.areNotBackgroundThreads = areNotBackgroundThreads;
            this.maxThreadCount = maxThreadCount;
            this.enforceMaxThreadCount = enforceMaxThreadCount;
            this.queueType = queueType;
            this.enable_threadQueueCountDown = enable_threadQueueCountDown;
            this.name = name;
            int maxThreadCount_usingValue = Environment.ProcessorCount;
            if(this.maxThreadCount.HasValue && this.maxThreadCount.Value > 0)
            {
                maxThreadCount_usingValue = this.maxThreadCount.Value;
            }
            else if(this.enforceMaxThreadCount)
            {
                maxThreadCount = Environment.ProcessorCount;
            }
            threadWrapArr = new ThreadWrapper[maxThreadCount_usingValue];
            // The counter spans 0 to count minus 1, which are the array indexes that enqueueTask
            // reads.
            threadWrapArr_indexCounter = new Counter_ThreadSafe(0, 0, maxThreadCount_usingValue-1);
            Set_CurrentDomain_ProcessExit_EventHandler();
            for (int i = 0;i<threadWrapArr.Length;i++)
            {
                ThreadWrapper threadWrap = new ThreadWrapper(ThreadWrapper.Type.Asynchronous);
                threadWrap.queueType = this.queueType;
                if(this.queueType.Equals(ThreadWrapper.QueueType.Queue))
                {
                    threadWrap.taskQueue = new Queue_Custom<TaskQueueItem>();
                }
                else if (this.queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                {
                    threadWrap.taskListThreadSafe = new List_ThreadSafe<TaskQueueItem>();
                }
                if (this.enable_threadQueueCountDown)
                {
                    threadWrap.countDown = new CountDown_ThreadSafe(0);
                }
                threadWrap.signalEnqueue_lockObj = new object();
                threadWrap.id = System.Threading.Interlocked.Increment(ref idCount);
                Thread t = new Thread(new ParameterizedThreadStart(runFromQueue));
                t.IsBackground = !areNotBackgroundThreads;
                threadWrap.thread = t;
                t.Start(threadWrap);
                threadWrapArr[i] = threadWrap;
            }
        }
        /// <summary>
        /// force is true exactly for background pools. A background pool therefore drops queued
        /// tasks, while a foreground pool lets them run ahead of the stop item.
        /// </summary>
        public void Dispose()
        {
            stop(!areNotBackgroundThreads);
        }
        /// <summary>
        /// abort true also calls Thread.Abort on each worker after queuing its stop item.
        /// </summary>
        public void Dispose(bool abort)
        {
            stop(!areNotBackgroundThreads, abort);
        }

        public void addWaitHandle(System.Threading.ManualResetEvent waitHandle)
        {
            lock(waitHandleList_lockObj)
            {
                ValneVo.Add<System.Threading.ManualResetEvent>(ref waitHandleList, waitHandle);
            }
        }
        bool CurrentDomain_ProcessExit_started = false;
        private void Set_CurrentDomain_ProcessExit_EventHandler()
        {
            // Each pool adds one entry to this shared exit-action list from its constructor.
            RensaFen.applicationExiting_action_threadPools.Add(new RensaFen.ApplicationExiting_Action(CurrentDomain_ProcessExit));
        }
        /// <summary>
        /// Runs at most once per pool. It marks the calling thread foreground so the process cannot
        /// end just because only background threads remain. It copies the handle list under its
        /// lock so addWaitHandle is not blocked during the waits, waits on each handle in turn,
        /// then stops with the same force rule as Dispose.
        /// </summary>
        private void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            System.Threading.Thread.CurrentThread.IsBackground = false;
            if (CurrentDomain_ProcessExit_started) return;
            CurrentDomain_ProcessExit_started = true;
            NORMETOLog.printToLog((!string.IsNullOrEmpty(name) ? name + " - " : string.Empty) + VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "start");
            List<System.Threading.ManualResetEvent> waitHandleList_copy = null;
            lock (waitHandleList_lockObj)
            {
                waitHandleList_copy = ValneVo.getNewList<System.Threading.ManualResetEvent>(waitHandleList);
            }
            if(ValneVo.NotNullOrEmpty<System.Threading.ManualResetEvent>(waitHandleList_copy))
            {
                NORMETOLog.printToLog((!string.IsNullOrEmpty(name) ? name + " - " : string.Empty) + VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "waiting on " + waitHandleList_copy.Count.ToString() + " wait handles");
                foreach (System.Threading.ManualResetEvent wh in waitHandleList_copy)
                {
                    VelteRix.NORMETOWaitHandle.WaitOne(wh);
                }
            }
            stop(!areNotBackgroundThreads);
            NORMETOLog.printToLog((!string.IsNullOrEmpty(name) ? name + " - " : string.Empty) + VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "end");
        }
        /// <summary>
        /// A null item throws. For example, with 4 workers all holding unfinished work, the loop
        /// makes 5 probes (counter 0 to 4) and finds no match. A non-enforced pool then starts an
        /// extra thread and sets postStopFlag on the item, so that thread ends after this one task.
        /// An enforced pool instead queues the item behind the last worker probed.
        /// </summary>
        public void enqueueTask(TaskQueueItem item)
        {
            if (item == null) throw new Exception();
            ThreadWrapper threadWrap = null;
            bool threadFound = false;
            int counter = 0;
            do
            {
                int nextIndex = threadWrapArr_indexCounter.getNext();
                threadWrap = threadWrapArr[nextIndex];
                // Count_incomplete is lowered only after a task's action returns, so it counts
                // both waiting and running work, and a worker that is mid-task is not taken as
                // idle.
                if ((queueType.Equals(ThreadWrapper.QueueType.Queue) && threadWrap.taskQueue.Count_incomplete==0) ||
                    (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe) && threadWrap.taskListThreadSafe.Count_incomplete == 0))
                {
                    threadFound = true;
                    break;
                }
                counter++;
            }
            while (counter <= threadWrapArr.Length);
            if (!this.enforceMaxThreadCount & !threadFound)
            {
                threadWrap = new ThreadWrapper(ThreadWrapper.Type.Asynchronous);
                threadWrap.queueType = queueType;
                if(queueType.Equals(ThreadWrapper.QueueType.Queue))
                {
                    threadWrap.taskQueue = new Queue_Custom<TaskQueueItem>();
                }
                else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                {
                    threadWrap.taskListThreadSafe = new List_ThreadSafe<TaskQueueItem>();
                }
                if(this.enable_threadQueueCountDown)
                {
                    threadWrap.countDown = new CountDown_ThreadSafe(0);
                }
                threadWrap.signalEnqueue_lockObj = new object();
                threadWrap.id = System.Threading.Interlocked.Increment(ref idCount);
                Thread t = new Thread(new ParameterizedThreadStart(runFromQueue));
                t.IsBackground = !areNotBackgroundThreads;
                threadWrap.thread = t;
                threadWrap.parent = threadWrapList;
                t.Start(threadWrap);
                lock(threadWrapList)
                {
                    threadWrapList.Add(threadWrap);
                }
                item.postStopFlag = true;
            }
            // taskData must be an NORMETOTaskData with a non-null threadWrap; otherwise this
            // throws.
            NORMETOTaskData itemData = (NORMETOTaskData)item.taskData;
            // Records which thread will run the task; the worker clears this after the action
            // returns.
            itemData.threadWrap.thread = threadWrap.thread;
            if(enable_threadQueueCountDown)
            {
                threadWrap.countDown.Add();
            }
            // Adding under the worker's lock and then pulsing wakes the worker if it is waiting on
            // an empty queue.
            lock (threadWrap.signalEnqueue_lockObj)
            {
                if(queueType.Equals(ThreadWrapper.QueueType.Queue))
                {
                    threadWrap.taskQueue.Enqueue(item);
                }
                else if(queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                {
                    // Front insertion is honored only in ListThreadSafe mode; Queue mode always
                    // appends.
                    if(!itemData.addToFrontOfThreadPoolQueue)
                    {
                        threadWrap.taskListThreadSafe.Add(item);
                    }
                    else
                    {
                        threadWrap.taskListThreadSafe.Insert(item, 0);
                    }
                }
                System.Threading.Monitor.PulseAll(threadWrap.signalEnqueue_lockObj);
            }
        }
        public bool threadIsInThisPool()
        {
            return threadIsInThisPool(System.Threading.Thread.CurrentThread.ManagedThreadId);
        }
        public bool threadIsInThisPool(int threadId)
        {
            lock(runningThreadIdList)
            {
                return (ValneVo.SearchList_GetFirstMatching<int>(threadId, runningThreadIdList, NORMETOInt.CompareNormal(), -1) == -1) ? false : true;
            }
        }
        /// <summary>
        /// The thread id is registered first and removed in the outer finally, and extra workers
        /// also leave threadWrapList there, so pool membership tracks live threads. A task that
        /// throws ends this worker after that cleanup.
        /// </summary>
        protected void runFromQueue(object arg)
        {
            try
            {
                lock (runningThreadIdList)
                {
                    ValneVo.InsertIntoSortedList<int>(ref runningThreadIdList, System.Threading.Thread.CurrentThread.ManagedThreadId, NORMETOInt.CompareNormal());
                }
                ThreadWrapper threadWrap = null;
                try
                {
                    threadWrap = (ThreadWrapper)arg;
                    threadWrap.started = true;
                    if (stopped) return;
                    while (true)
                    {
                        if (stopped) return;
                        TaskQueueItem task = null;
                        lock (threadWrap.signalEnqueue_lockObj)
                        {
                            // Monitor.Wait releases the lock while blocked and retakes it on
                            // waking; the loop rechecks the count because waking does not
                            // guarantee an item is present.
                            while ((queueType.Equals(ThreadWrapper.QueueType.Queue) && threadWrap.taskQueue.Count == 0) ||
                                (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe) && threadWrap.taskListThreadSafe.Count == 0))
                            {
                                System.Threading.Monitor.Wait(threadWrap.signalEnqueue_lockObj);
                            }
                            if(queueType.Equals(ThreadWrapper.QueueType.Queue))
                            {
                                task = threadWrap.taskQueue.Dequeue();
                            }
                            else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                            {
                                task = threadWrap.taskListThreadSafe.getAndRemoveFirst();
                            }
                        }
                        try
                        {
                            if (task == null)
                            {
                                continue;
                            }
                            if (task.stopFlag)
                            {
                                // A stop item lowers the unfinished count before returning, so the
                                // worker stops looking busy.
                                if (queueType.Equals(ThreadWrapper.QueueType.Queue)) threadWrap.taskQueue.decrement_count_incomplete();
                                else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe)) threadWrap.taskListThreadSafe.decrement_count_incomplete();
                                return;
                            }

                            NORMETOTaskData taskData = (NORMETOTaskData)task.taskData;
                            taskData.threadWrap.started = true;
                            task.taskAction(task);

                            taskData.threadWrap.thread = null;

                            if (queueType.Equals(ThreadWrapper.QueueType.Queue)) threadWrap.taskQueue.decrement_count_incomplete();
                            else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe)) threadWrap.taskListThreadSafe.decrement_count_incomplete();
                            // Only items given to extra threads have postStopFlag set, so those
                            // threads end after their single task.
                            if (task.postStopFlag) return;
                        }
                        finally
                        {
                            // Signals the countdown once for each item taken, whether the task
                            // ran, stopped the worker or threw, and disposes the item in every
                            // case.
                            if (task != null && enable_threadQueueCountDown) threadWrap.countDown.Signal();
                            VelteRix.BasicUtilities.Dispose(task);
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if(threadWrap != null && threadWrap.parent != null && threadWrap.parent.Equals(threadWrapList))
                    {
                        lock(threadWrapList)
                        {
                            ValneVo.RemoveReference<ThreadWrapper>(threadWrapList, threadWrap);
                        }
                    }
                    lock (runningThreadIdList)
                    {
                        ValneVo.RemoveAllMatching<int>(System.Threading.Thread.CurrentThread.ManagedThreadId, runningThreadIdList, NORMETOInt.CompareNormal());
                    }
                }
            }
            catch(Exception)
            {

            }
        }
        /// <summary>
        /// Stops without collecting wait handles.
        /// </summary>
        public void stop(bool force)
        {
            List<System.Threading.WaitHandle> waitHandleList = null;
            stop2(force, false, false, ref waitHandleList);
        }
        /// <summary>
        /// When countdowns are enabled, adds each worker's countDown.done handle to the caller's
        /// list, so the caller can wait for queued work to drain.
        /// </summary>
        public void stop(bool force, ref List<System.Threading.WaitHandle> waitHandleList)
        {
            stop2(force, false, true, ref waitHandleList);
        }
        public void stop(bool force, bool abort)
        {
            List<System.Threading.WaitHandle> waitHandleList = null;
            stop2(force, abort, true, ref waitHandleList);
        }
        /// <summary>
        /// Under lockObj, it visits each fixed worker and then each extra worker. With force it
        /// first sets stopped and then clears each queue. In every case it appends a stop item and
        /// pulses, and with abort it also aborts the thread. Without force, in Queue mode the stop
        /// item lands after pending tasks, so they run first.
        /// </summary>
        private void stop2(bool force, bool abort, bool getWaitHandles, ref List<System.Threading.WaitHandle> waitHandleList)
        {
            lock (lockObj)
            {
                if (force) stopped = true;
                try
                {
                    if (NORMETOArray.NotNullOrEmpty<ThreadWrapper>(threadWrapArr))
                    {
                        for (int i = 0; i < threadWrapArr.Length; i++)
                        {
                            ThreadWrapper threadWrap = threadWrapArr[i];
                            if (getWaitHandles && enable_threadQueueCountDown && threadWrap.countDown != null)
                            {
                                ValneVo.Add<System.Threading.WaitHandle>(ref waitHandleList, threadWrap.countDown.done);
                            }
                            lock (threadWrap.signalEnqueue_lockObj)
                            {
                                if (force)
                                {
                                    if(queueType.Equals(ThreadWrapper.QueueType.Queue))
                                    {
                                        threadWrap.taskQueue.Clear();
                                    }
                                    else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                                    {
                                        threadWrap.taskListThreadSafe.Clear();
                                    }
                                }
                                if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                {
                                    threadWrap.taskQueue.Enqueue(new TaskQueueItem(true));
                                }
                                else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                                {
                                    threadWrap.taskListThreadSafe.Add(new TaskQueueItem(true));
                                }
                                // Pulse is enough because only this wrapper's own worker thread
                                // waits on its lock.
                                System.Threading.Monitor.Pulse(threadWrap.signalEnqueue_lockObj);
                                if (abort)
                                {
                                    if (threadWrap.thread != null)
                                    {
                                        try
                                        {
                                            threadWrap.thread.Abort();
                                        }
                                        catch (Exception) { }
                                    }
                                }
                            }
                        }
                    }
                    lock (threadWrapList)
                    {
                        if (ValneVo.NotNullOrEmpty<ThreadWrapper>(threadWrapList))
                        {
                            for (int i = 0; i < threadWrapList.Count; i++)
                            {
                                ThreadWrapper threadWrap = threadWrapList[i];
                                if (getWaitHandles && enable_threadQueueCountDown && threadWrap.countDown != null)
                                {
                                    ValneVo.Add<System.Threading.WaitHandle>(ref waitHandleList, threadWrap.countDown.done);
                                }
                                lock (threadWrap.signalEnqueue_lockObj)
                                {
                                    if (force)
                                    {
                                        if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                        {
                                            threadWrap.taskQueue.Clear();
                                        }
                                        else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                                        {
                                            threadWrap.taskListThreadSafe.Clear();
                                        }
                                    }
                                    if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                    {
                                        threadWrap.taskQueue.Enqueue(new TaskQueueItem(true));
                                    }
                                    else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                                    {
                                        threadWrap.taskListThreadSafe.Add(new TaskQueueItem(true));
                                    }
                                    System.Threading.Monitor.Pulse(threadWrap.signalEnqueue_lockObj);
                                    if (abort)
                                    {
                                        if (threadWrap.thread != null)
                                        {
                                            try
                                            {
                                                threadWrap.thread.Abort();
                                            }
                                            catch (Exception) { }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
