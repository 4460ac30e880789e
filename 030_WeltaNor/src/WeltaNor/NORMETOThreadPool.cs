/*
 * Runs queued TaskQueueItem work on a fixed set of worker threads, each with its own queue or
 * thread-safe list, and adds short-lived extra workers when no fixed worker is idle. The
 * constructor starts one worker per slot, and each worker loops in runFromQueue. enqueueTask looks
 * for a worker whose incomplete count is zero, appends the item under that worker's lock and
 * pulses the worker awake. Workers record their managed thread ids so callers can ask whether code
 * is running inside the pool. stop, Dispose and the process-exit handler end workers by optionally
 * clearing their queues and appending a stop item to each, and stop can also hand back CountDown
 * handles to wait on.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace VelteRix
{
    public class NORMETOThreadPool : IDisposable
    {
        /// <summary>
        /// True makes workers foreground threads. It also makes Dispose and the process-exit path
        /// use a non-forced stop, so pending tasks still run.
        /// </summary>
        private bool areNotBackgroundThreads = false;
        /// <summary>
        /// Requested worker count. A null value, or a value of zero or less, means the processor
        /// count is used.
        /// </summary>
        private int? maxThreadCount;
        /// <summary>
        /// When true, enqueueTask never creates extra workers and queues onto a fixed worker even
        /// when all of them are busy.
        /// </summary>
        private bool enforceMaxThreadCount;
        private ThreadWrapper.QueueType queueType;
        /// <summary>
        /// When true, each worker gets a CountDown that is raised on enqueue and signalled after
        /// each dequeued item, so its done handle can be waited on.
        /// </summary>
        private bool enable_threadQueueCountDown;

        private readonly object lockObj = new object();
        /// <summary>
        /// Set only by a forced stop. Workers check it before taking each item and return when it
        /// is set.
        /// </summary>
        private bool stopped = false;
        private long idCount = 0L;
        /// <summary>
        /// Fixed workers created by the constructor. The array length never changes after
        /// construction.
        /// </summary>
        private ThreadWrapper[] threadWrapArr = null;
        /// <summary>
        /// Extra workers created by enqueueTask, locked on the list itself. Each one removes itself
        /// when its thread ends.
        /// </summary>
        private List<ThreadWrapper> threadWrapList = new List<ThreadWrapper>();
        /// <summary>
        /// Supplies the slot indexes that enqueueTask probes in threadWrapArr.
        /// </summary>
        private Counter threadWrapArr_indexCounter;

        /// <summary>
        /// Managed thread ids of live workers, kept sorted so threadIsInThisPool can search them.
        /// </summary>
        private List<int> runningThreadIdList = new List<int>();

        private readonly object waitHandleList_lockObj = new object();
        /// <summary>
        /// Handles the process-exit path waits on before stopping. The field is passed by ref to
        /// ValneVo.Add, so it has its own lock.
        /// </summary>
        private List<ManualResetEvent> waitHandleList = null;

        public NORMETOThreadPool(bool areNotBackgroundThreads, int? maxThreadCount, bool enforceMaxThreadCount = false, ThreadWrapper.QueueType queueType = ThreadWrapper.QueueType.Queue, bool enable_threadQueueCountDown = false)
        {
            this.areNotBackgroundThreads = areNotBackgroundThreads;
            this.maxThreadCount = maxThreadCount;
            this.enforceMaxThreadCount = enforceMaxThreadCount;
            this.queueType = queueType;
            this.enable_threadQueueCountDown = enable_threadQueueCountDown;

            // Example: with 8 processors and maxThreadCount null or 0, the pool starts 8 workers.
            // With maxThreadCount 3, it starts 3 whatever the processor count.
            int maxThreads = Environment.ProcessorCount;
            if (this.maxThreadCount != null && this.maxThreadCount.Value > 0)
                maxThreads = this.maxThreadCount.Value;
            else if (this.enforceMaxThreadCount)
                maxThreadCount = maxThreads = Environment.ProcessorCount;


            threadWrapArr = new ThreadWrapper[maxThreads];
            threadWrapArr_indexCounter = new Counter(0, 0, maxThreads - 1);
            for (int i = 0; i < threadWrapArr.Length; i++)
            {
                ThreadWrapper threadWrap = new ThreadWrapper(ThreadWrapper.Type.Asynchronous);

                threadWrap.queueType = this.queueType;
                // Only one of taskQueue and taskListThreadSafe is created, so every later access
                // branches on queueType the same way.
                if (this.queueType.Equals(ThreadWrapper.QueueType.Queue))
                    threadWrap.taskQueue = new Queue_Custom<TaskQueueItem>();
                else if (this.queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                    threadWrap.taskListThreadSafe = new List_ThreadSafe<TaskQueueItem>();

                if (this.enable_threadQueueCountDown)
                    threadWrap.countDown = new CountDown(0);

                // This object is both the lock guarding the worker's queue and the Monitor used
                // for Wait and Pulse between enqueueTask, stop and the worker.
                threadWrap.signalEnqueue_lockObj = new object();

                // Interlocked keeps ids unique when enqueueTask creates extra workers from several
                // threads at once.
                threadWrap.id = Interlocked.Increment(ref this.idCount);

                Thread thr = new Thread(new ParameterizedThreadStart(runFromQueue));

                thr.IsBackground = !this.areNotBackgroundThreads;
                
                threadWrap.thread = thr;


                // The wrapper is the thread argument. The worker uses only that wrapper, so it may
                // start running before the wrapper is stored in the array.
                thr.Start(threadWrap);

                threadWrapArr[i] = threadWrap;
            }

        }

        public void Dispose()
        {
            // Background workers are stopped with force, which drops queued tasks. Foreground
            // workers instead get a stop item behind their pending tasks.
            stop(!this.areNotBackgroundThreads);
        }

        public void addWaitHandle(ManualResetEvent waitHandle)
        {
            lock (this.waitHandleList_lockObj)
            {
                ValneVo.Add(ref this.waitHandleList, waitHandle);
            }
        }
        
        private void Set_CurrentDomain_ProcessExit_EventHandler()
        {
        }

        private bool CurrentDomain_ProcessExit_started = false;
        public void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            // Stops the shutdown thread from being started twice if the handler is raised more
            // than once.
            if (CurrentDomain_ProcessExit_started)
                return;
            CurrentDomain_ProcessExit_started = true;
            Thread thr = new Thread(new ThreadStart(() =>
            {
                try
                {
                    // The thread is foreground so it is not cut off while it waits.
                    Thread.CurrentThread.IsBackground = false;
                    List<ManualResetEvent> waitHandleList = null;
                    lock (this.waitHandleList_lockObj)
                    {
                        // The list is read while holding the lock, but the waits happen outside
                        // it, so addWaitHandle is not blocked during them.
                        waitHandleList = ValneVo.getNewList(this.waitHandleList);
                    }
                    if(ValneVo.NotNullOrEmpty(waitHandleList))
                    {
                        foreach(ManualResetEvent waitHandle in waitHandleList)
                        {
                            NORMETOWaitHandle.WaitOne(waitHandle);
                        }
                    }
                    // This runs only after each registered handle has been set. Any exception in
                    // this path is swallowed.
                    stop(!this.areNotBackgroundThreads);

                }catch(Exception ex)
                {

                }
            }));
            thr.IsBackground = false;
            thr.Start();
        }

        public void enqueueTask(TaskQueueItem item)
        {
            // A null item is rejected before any state changes.
            if (item == null) throw new Exception();

            ThreadWrapper threadWrap = null;
            bool foundNewThread = false;
            // The loop makes up to Length + 1 probes. With 4 fixed workers, emptyCount runs 0 to
            // 4, giving 5 probes before giving up.
            int threadWraps_emptyCount = 0;
            do
            {
                int index = threadWrapArr_indexCounter.getNext();
                threadWrap = this.threadWrapArr[index];
                // Count_incomplete is decremented only after a task finishes, so a worker still
                // running its last task counts as busy here.
                if (
                    (queueType.Equals(ThreadWrapper.QueueType.Queue) && threadWrap.taskQueue.Count_incomplete == 0L) ||
                    (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe) && threadWrap.taskListThreadSafe.Count_incomplete == 0L)
                )
                {
                    foundNewThread = true;
                    break;
                }
                threadWraps_emptyCount++;
            } while (threadWraps_emptyCount <= threadWrapArr.Length);
            
            // With enforceMaxThreadCount false and no idle fixed worker, a one-shot extra worker
            // is started. With it true, threadWrap stays the last slot probed and the item waits
            // in that busy worker's queue.
            if (!this.enforceMaxThreadCount && !foundNewThread)
            {
                threadWrap = new ThreadWrapper(ThreadWrapper.Type.Asynchronous);

                threadWrap.queueType = this.queueType;
                if (this.queueType.Equals(ThreadWrapper.QueueType.Queue))
                    threadWrap.taskQueue = new Queue_Custom<TaskQueueItem>();
                else if (this.queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                    threadWrap.taskListThreadSafe = new List_ThreadSafe<TaskQueueItem>();

                if (this.enable_threadQueueCountDown)
                    threadWrap.countDown = new CountDown(0);

                threadWrap.signalEnqueue_lockObj = new object();

                threadWrap.id = Interlocked.Increment(ref this.idCount);

                Thread thr = new Thread(new ParameterizedThreadStart(runFromQueue));

                thr.IsBackground = !this.areNotBackgroundThreads;

                threadWrap.thread = thr;
                // parent marks the wrapper as an extra worker, so runFromQueue removes it from
                // threadWrapList when it exits.
                threadWrap.parent = this.threadWrapList;

                thr.Start(threadWrap);

                lock (this.threadWrapList)
                {
                    this.threadWrapList.Add(threadWrap);
                }

                // postStopFlag makes the extra worker return after running this single item.
                item.postStopFlag = true;
            }

            // item.taskData must be an NORMETOTaskData or this cast throws before anything is
            // queued.
            NORMETOTaskData taskData = (NORMETOTaskData)item.taskData;
            // Records which pool thread will run the task. runFromQueue clears it after the task
            // returns.
            taskData.threadWrap.thread = threadWrap.thread;
            // The CountDown is raised before the item becomes visible to the worker, so the
            // worker's Signal cannot run ahead of this Add.
            if (this.enable_threadQueueCountDown)
                threadWrap.countDown.Add();
            lock (threadWrap.signalEnqueue_lockObj)
            {
                if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                    threadWrap.taskQueue.Enqueue(item);
                else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                {
                    // Only the ListThreadSafe mode honours addToFrontOfThreadPoolQueue; the Queue
                    // mode always appends.
                    if(!taskData.addToFrontOfThreadPoolQueue)
                        threadWrap.taskListThreadSafe.Add(item);
                    else
                        threadWrap.taskListThreadSafe.Insert(item, 0);
                }


                // Wakes the worker if it is blocked in Monitor.Wait on this lock.
                Monitor.PulseAll(threadWrap.signalEnqueue_lockObj);
            }
        }

        public bool threadIsInThisPool()
        {
            return threadIsInThisPool(Thread.CurrentThread.ManagedThreadId);
        }

        public bool threadIsInThisPool(int threadId)
        {
            lock (this.runningThreadIdList)
            {
                // SearchList_GetFirstMatching returns -1 when the id is absent.
                return !(ValneVo.SearchList_GetFirstMatching<int>(threadId, this.runningThreadIdList, NORMETOInt.CompareNormal()) == -1);
            }
        }

        protected void runFromQueue(object arg)
        {
            try
            {
                lock (this.runningThreadIdList)
                {
                    // The id is registered before any task runs, so threadIsInThisPool already
                    // answers true inside the first task.
                    ValneVo.InsertIntoSortedList<int>(ref this.runningThreadIdList, Thread.CurrentThread.ManagedThreadId, NORMETOInt.CompareNormal());
                }
                
                ThreadWrapper threadWrap = null;
                try
                {
                    threadWrap = (ThreadWrapper) arg;
                    threadWrap.started = true;
                    // If a forced stop came before the thread got here, the worker ends without
                    // touching its queue.
                    if (this.stopped)
                        return;
                    while (true)
                    {
                        if (this.stopped)
                            return;

                        TaskQueueItem item = null;
                        lock (threadWrap.signalEnqueue_lockObj)
                        {
                            // The while loop rechecks the count after each wake. Monitor.Wait
                            // releases the lock, so enqueueTask and stop can add items meanwhile.
                            while (
                                (queueType.Equals(ThreadWrapper.QueueType.Queue) && (threadWrap.taskQueue.Count == 0L)) ||
                                (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe) && (threadWrap.taskListThreadSafe.Count == 0))
                            )
                                Monitor.Wait(threadWrap.signalEnqueue_lockObj);
                            if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                item = threadWrap.taskQueue.Dequeue();
                            else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                                item = threadWrap.taskListThreadSafe.getAndRemoveFirst();
                        }
                        try
                        {
                            // A null dequeue goes back to waiting. The finally block still runs,
                            // but it signals no CountDown for a null item.
                            if (item == null)
                                continue;
                            // A stop item ends the worker and is taken off the incomplete count
                            // like a task.
                            if (item.stopFlag)
                            {
                                if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                    threadWrap.taskQueue.decrement_count_incomplete();
                                else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                                    threadWrap.taskListThreadSafe.decrement_count_incomplete();
                                return;
                            }
                            NORMETOTaskData taskData = (NORMETOTaskData)item.taskData;
                            taskData.threadWrap.started = true;
                            // The task runs outside the lock so new items can be enqueued
                            // meanwhile. An exception thrown by it leaves the loop through the
                            // outer catch, and the worker ends.
                            item.taskAction(item);
                            taskData.threadWrap.thread = null;
                            if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                threadWrap.taskQueue.decrement_count_incomplete();
                            else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                                threadWrap.taskListThreadSafe.decrement_count_incomplete();

                            // enqueueTask sets postStopFlag on items it gives to an extra worker,
                            // so that worker returns after one task.
                            if (item.postStopFlag)
                                return;
                        }
                        finally
                        {
                            // Signal runs for each non-null item, stop items included, whether
                            // processing ended normally or threw.
                            if (item != null && this.enable_threadQueueCountDown)
                                threadWrap.countDown.Signal();
                            BasicUtilities.Dispose(item);
                        }

                    }
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    // Only wrappers whose parent is this list are removed here. Fixed workers are
                    // left in threadWrapArr.
                    if (threadWrap != null && threadWrap.parent == this.threadWrapList)
                    {
                        lock (this.threadWrapList)
                        {
                            ValneVo.RemoveReference(this.threadWrapList, threadWrap);
                        }
                    }
                    lock (this.runningThreadIdList)
                    {
                        // The id is removed whether the worker ended normally, through a stop item
                        // or through an exception.
                        ValneVo.RemoveAllMatching<int>(Thread.CurrentThread.ManagedThreadId, this.runningThreadIdList, NORMETOInt.CompareNormal());
                    }
                }
            }
            catch(Exception ex)
            {

            }
        }

        public void stop(bool force)
        {
            List<WaitHandle> waitHandleList = null;
            // This plain overload discards the collected wait handles.
            stop(force, false, ref waitHandleList);
        }
        public void stop(bool force, ref List<WaitHandle> waitHandleList)
        {
            // When countdowns are enabled, each worker's CountDown done handle is appended to the
            // caller's list.
            stop(force, true, ref waitHandleList);
        }
        private void stop(bool force, bool getWaitHandles, ref List<WaitHandle> waitHandleList)
        {
            // lockObj serializes concurrent stop calls, and exceptions inside are swallowed.
            lock (this.lockObj)
            {
                // Setting stopped makes busy workers return at the top of their loop instead of
                // taking further items.
                if (force)
                    this.stopped = true;
                try
                {
                    if (NORMETOArray.NotNullOrEmpty<ThreadWrapper>(threadWrapArr))
                    {
                        for (int i = 0; i < threadWrapArr.Length; i++)
                        {
                            ThreadWrapper threadWrap = threadWrapArr[i];
                            if (getWaitHandles && this.enable_threadQueueCountDown)
                            {
                                if (threadWrap.countDown != null)
                                    ValneVo.Add(ref waitHandleList, threadWrap.countDown.done);
                            }
                            lock (threadWrap.signalEnqueue_lockObj)
                            {
                                // Force drops pending tasks. Without it, the stop item lands
                                // behind them and they all still run first.
                                if (force)
                                {
                                    if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                        threadWrap.taskQueue.Clear();
                                    else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                                        threadWrap.taskListThreadSafe.Clear();

                                }
                                if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                    threadWrap.taskQueue.Enqueue(new TaskQueueItem(true));
                                else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                                    threadWrap.taskListThreadSafe.Add(new TaskQueueItem(true));
                                // Pulse is enough here because one worker waits on each lock.
                                Monitor.Pulse(threadWrap.signalEnqueue_lockObj);
                            }
                        }
                    }
                    // Extra workers that are still alive get the same treatment. Holding the list
                    // lock keeps exiting workers from removing entries during the loop.
                    lock (this.threadWrapList)
                    {
                        if (ValneVo.NotNullOrEmpty<ThreadWrapper>(this.threadWrapList))
                        {
                            for (int i = 0; i < this.threadWrapList.Count; i++)
                            {
                                ThreadWrapper threadWrap = this.threadWrapList[i];
                                if (getWaitHandles && this.enable_threadQueueCountDown)
                                {
                                    if (threadWrap.countDown != null)
                                        ValneVo.Add(ref waitHandleList , threadWrap.countDown.done);
                                }
                                lock (threadWrap.signalEnqueue_lockObj)
                                {
                                    if (force)
                                    {
                                        if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                            threadWrap.taskQueue.Clear();
                                        else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                                            threadWrap.taskListThreadSafe.Clear();

                                    }
                                    if (queueType.Equals(ThreadWrapper.QueueType.Queue))
                                        threadWrap.taskQueue.Enqueue(new TaskQueueItem(true));
                                    else if (queueType.Equals(ThreadWrapper.QueueType.ListThreadSafe))
                                        threadWrap.taskListThreadSafe.Add(new TaskQueueItem(true));
                                    Monitor.Pulse(threadWrap.signalEnqueue_lockObj);
                                }
                            }
                        }
                    }
                }
                catch(Exception ex)
                { 

                }
            }
        }
    }
}
