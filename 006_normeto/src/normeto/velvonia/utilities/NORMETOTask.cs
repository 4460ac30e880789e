/*
 * Runs work on NORMETOThreadPool threads in one of two modes. In per-task mode, runTask either
 * runs a NORMETOTaskData action on the caller's thread or wraps it in a TaskQueueItem that the
 * pool executes through runThread, tracking it in runningTaskDataList and a shared countdown. In
 * queue-based mode, runTask_queueBased starts long-lived workers, each cloned from a template data
 * with its own Queue or ring buffer, and enqueueTask_queueBased hands items to them round-robin
 * while each worker blocks on its own monitor in runFromQueue. A null queueType marks per-task
 * mode, and runComplete, isBusy, waitUntilComplete and stop branch on it. Workers end on a stop
 * item or on cancellation of their ThreadWrapper, which stop and stop_queueBased bring about.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Diagnostics;

using VelteRix;

namespace normeto.opti.utilities
{
    /// <summary>
    /// One instance serves either mode; once runTask_queueBased sets queueType it is never cleared,
    /// so runComplete, isBusy, waitUntilComplete and stop keep taking the queue-based branches from
    /// then on.
    /// </summary>
    public class NORMETOTask : IDisposable
    {
        /// <summary>
        /// Tasks started through runTask, guarded by runningTaskDataList_lockObj; entries are
        /// removed only by runComplete, which only runThread calls and only while queueType is
        /// null.
        /// </summary>
        public List<NORMETOTaskData> runningTaskDataList;
        /// <summary>
        /// One cloned data per queue-based worker; its length is the worker count and the
        /// round-robin cursor wraps at it. Built on the first runTask_queueBased call and reused by
        /// later calls.
        /// </summary>
        public NORMETOTaskData[] runningTaskDataArr;
        public bool willWaitOn;
        /// <summary>
        /// Manual-reset event set whenever work is started or stopped; waitUntilComplete waits on
        /// it while started is false, so a wait begun before anything is queued blocks instead of
        /// finishing at once.
        /// </summary>
        private WaitHandle startedWaitHandle;

        private object runningTaskDataList_lockObj;
        /// <summary>
        /// Created lazily and shared: Add is called once per async task or worker, and runThread's
        /// finally calls Signal when that task or worker ends.
        /// </summary>
        private CountDown_ThreadSafe countDown;
        /// <summary>
        /// Incremented only in per-task mode, by runComplete.
        /// </summary>
        private long completedTaskCount;
        /// <summary>
        /// Incremented once per processed queue item, including items whose action threw; used as
        /// the queue-mode progress count.
        /// </summary>
        private int queueCompleteCount;
        /// <summary>
        /// Queue-mode progress total when positive; otherwise totalQueuedCount is used.
        /// </summary>
        private int? expectedTotalQueueCount;
        public long CompletedTaskCount
        {
            get { return Interlocked.Read(ref completedTaskCount); }
        }
        private long totalTaskCount;
        public long TotalTaskCount
        {
            get { return Interlocked.Read(ref totalTaskCount); }
        }
        private long idCount;
        private bool started;
        public CountDown_ThreadSafe CountDownProp
        {
            get { return countDown;  }
        }
        /// <summary>
        /// Null until runTask_queueBased runs.
        /// </summary>
        public NORMETOTask.QueueType? queueType;
        public enum QueueType
        {
            Queue = 0,
            RingBuffer = 1
        }
        /// <summary>
        /// Signalled by run on an error or fatal error, and waited on by enqueueTask_queueBased so
        /// a waitForResult caller is released if a worker fails.
        /// </summary>
        private WaitHandle cancelWaitHandle;
        private int? maxThreadCount;
        /// <summary>
        /// Counts every non-stop item handed to a worker; never decremented.
        /// </summary>
        private long totalQueuedCount;
        /// <summary>
        /// Gate that enqueueTask_queueBased resets when the pending count exceeds maxQueueSizeWait
        /// and runFromQueue sets when it drops below; it is also passed back through the ref
        /// parameter of runTask_queueBased.
        /// </summary>
        public WaitHandle maxQueueSizeWaitHandle;
        /// <summary>
        /// Null disables gating; a negative value keeps the gate permanently open.
        /// </summary>
        private int? maxQueueSizeWait;
        /// <summary>
        /// Round-robin cursor over runningTaskDataArr, advanced with Interlocked.
        /// </summary>
        private long currRunningTaskDataArrIndex;
        /// <summary>
        /// Items handed to workers but not yet finished: incremented after enqueue, decremented
        /// after the item's action returns.
        /// </summary>
        private int currentTotalQueueCount;
        public int CurrentTotalQueueCount
        {
            get { return currentTotalQueueCount; }
        }
        /// <summary>
        /// Elapsed Stopwatch ticks of processed items, averaged by waitUntilComplete to decide
        /// whether to sleep.
        /// </summary>
        private Queue_ThreadSafe<long> timesToCompleteQueueItems;

        /// <summary>
        /// Defaults willWaitOn to false.
        /// </summary>
        public NORMETOTask() : this(false) { }
        public NORMETOTask(bool willWaitOn)
        {
            this.willWaitOn = willWaitOn;

            runningTaskDataList_lockObj = new object();

            completedTaskCount = 0;
            totalTaskCount = 0;
            idCount = 0;

            started = false;
            totalQueuedCount = 0;

            // Starts at -1 so the first Interlocked.Increment in enqueueTask_queueBased yields
            // slot 0.
            currRunningTaskDataArrIndex = -1;
            currentTotalQueueCount = 0;


            runningTaskDataList = new List<NORMETOTaskData>();
            // Unsignalled until the first task or worker is started, or until stop_queueBased
            // runs.
            startedWaitHandle = new ManualResetEvent(false);
        }
        /// <summary>
        /// stop runs first so workers get their stop items and cancellation before the handles they
        /// might wait on are disposed.
        /// </summary>
        public void Dispose()
        {
            this.stop();
            NORMETOWaitHandle.Dispose(startedWaitHandle);
            started = true;
            NORMETOWaitHandle.Dispose(maxQueueSizeWaitHandle);
            NORMETOWaitHandle.Dispose(cancelWaitHandle);
            BasicUtilities.Dispose(countDown);
        }
        public void runTask(NORMETOTaskData data)
        {
            this.runTask(data, null, false, null);
        }
        public void runTask(NORMETOTaskData data, ThreadWrapper runningBwWrap)
        {
            this.runTask(data, runningBwWrap, false, null);
        }
        public void runTask(NORMETOTaskData data, bool cancelOther)
        {
            this.runTask(data, null, cancelOther, null);
        }
        /// <summary>
        /// Main entry point. Null data is ignored. cancelOther cancels every tracked task before
        /// this one starts. A non-async task runs on the caller's thread; an async one is queued on
        /// a pool and, with waitForResult, the caller blocks until it ends.
        /// </summary>
        public void runTask(NORMETOTaskData data, ThreadWrapper runningThreadWrap, bool cancelOther, NORMETOThreadPool threadPool = null,
            bool waitForResult = false, bool addCompletionWaitHandle = false)
        {
            if (data == null)
                return;

            // Cancellation is only requested through each ThreadWrapper; this call does not wait
            // for those tasks to stop.
            if (cancelOther)
            {
                lock (runningTaskDataList_lockObj)
                {
                    if(ValneVo.NotNullOrEmpty(runningTaskDataList))
                    {
                        foreach (NORMETOTaskData runningTaskData in runningTaskDataList)
                            ThreadWrapper.cancel(runningTaskData.threadWrap, false);
                    }
                }
            }

            // Synchronous path: run catches exceptions from the action, but taskCompleted is
            // invoked here with no try, so its exceptions reach the caller, and runComplete is not
            // called for this task.
            if (!data.async)
            {
                ThreadWrapper threadWrap = null;
                // Reusing the caller's wrapper makes the task share that wrapper's cancellation
                // state; otherwise a new bw-type wrapper gets the next id.
                if (runningThreadWrap != null)
                    threadWrap = runningThreadWrap;
                else
                {
                    threadWrap = new ThreadWrapper(ThreadWrapper.Type.bw, null);
                    threadWrap.parentThreadBwWrap = data.parentThreadWrap;
                    threadWrap.id = Interlocked.Increment(ref idCount);
                }
                data.threadWrap = threadWrap;
                lock (runningTaskDataList_lockObj)
                {
                    ValneVo.Add(ref runningTaskDataList, data);
                }

                this.run(data);
                if (data.taskCompleted != null)
                    data.taskCompleted.Invoke(data);
            }
            else
            {
                // First async or queue-based start creates the countdown at zero; later tasks
                // share it.
                if (countDown == null)
                    countDown = new CountDown_ThreadSafe(0);

                // Add happens before the task is queued so the count cannot reach zero before
                // runThread's matching Signal.
                countDown.Add();

                // Lets any waitUntilComplete call that is blocked on startedWaitHandle continue.
                NORMETOWaitHandle.Set(startedWaitHandle);
                started = true;
                ThreadWrapper.Type type = ThreadWrapper.Type.threadObj;
                ThreadWrapper asyncThreadWrap = new ThreadWrapper(type, countDown);
                asyncThreadWrap.parentThreadBwWrap = data.parentThreadWrap;
                // The completion handle exists only when someone may wait on it; runThread's
                // finally sets it whether the task succeeded or threw.
                if(waitForResult || addCompletionWaitHandle)
                    asyncThreadWrap.waitForResult_waitHandle = new ManualResetEvent(false);
                data.threadWrap = asyncThreadWrap;
                asyncThreadWrap.id = Interlocked.Increment(ref idCount);
                lock (runningTaskDataList_lockObj)
                {
                    ValneVo.Add(ref runningTaskDataList, data);
                }
                // Counts async tasks only; synchronous tasks do not change TotalTaskCount.
                Interlocked.Increment(ref totalTaskCount);


                
                TaskQueueItem taskQueueItem = new TaskQueueItem();
                taskQueueItem.taskData = data;
                // runThread is what the pool invokes; it receives this TaskQueueItem as its
                // argument.
                taskQueueItem.taskAction.Add(runThread);
                // Without an explicit pool, notBackground picks between the background and the
                // non-background main pool.
                if (threadPool == null)
                {
                    if(data.notBackground == false)
                        threadPool = NORMETOThreadPool.MainThreadPool_isBackground;
                    else
                        threadPool = NORMETOThreadPool.MainThreadPool_notBackground;
                }
                threadPool.enqueueTask(taskQueueItem);

                // Returns when the task's handle is set in runThread's finally or, if there is a
                // parent wrapper, when the parent's cancel handle is signalled, whichever comes
                // first.
                if(waitForResult)
                {
                    List<WaitHandle> waitHandleList = null;
                    ValneVo.Add(ref waitHandleList, asyncThreadWrap.waitForResult_waitHandle);
                    if(asyncThreadWrap.parentThreadBwWrap != null)
                        ValneVo.Add(ref waitHandleList, asyncThreadWrap.parentThreadBwWrap.cancelWaitHandle);
                    NORMETOWaitHandle.WaitAny(waitHandleList);
                }
            }
        }

        /// <summary>
        /// Queue type, no ring buffer size and no size gate; because maxQueueSizeWait is null, the
        /// field maxQueueSizeWaitHandle passed by ref is left unchanged.
        /// </summary>
        public void runTask_queueBased(NORMETOTaskData data, int? expectedTotalQueueCount, WaitHandle cancelWaitHandle,
            int? maxThreadCount = null)
        {
            runTask_queueBased(data, QueueType.Queue, ref cancelWaitHandle, ref maxQueueSizeWaitHandle, maxThreadCount, null, null,
                expectedTotalQueueCount, null);
        }
        /// <summary>
        /// Starts or reconfigures the queue-based workers. maxThreadCount sets the worker count,
        /// maxQueueSize the ring buffer capacity, and maxQueueSizeWait the pending-item limit for
        /// the gate. The ref handles let the caller receive handles created here.
        /// </summary>
        public void runTask_queueBased(NORMETOTaskData data, NORMETOTask.QueueType queueType,
            ref WaitHandle cancelWaitHandle, ref WaitHandle maxQueueSizeWaitHandle,
            int? maxThreadCount, int? maxQueueSizeWait, int? maxQueueSize, int? expectedTotalQueueCount,
            NORMETOThreadPool threadPool = null)
        {
            // A reused cancel handle is reset so an earlier cancellation does not end the new run;
            // a created one reaches the caller through the ref.
            if (cancelWaitHandle == null)
                cancelWaitHandle = new ManualResetEvent(false);
            else
                NORMETOWaitHandle.Reset(cancelWaitHandle);
            // A ring buffer needs a positive capacity; for example RingBuffer with maxQueueSize
            // null or 0 falls back to Queue.
            if (queueType == QueueType.RingBuffer && (maxQueueSize == null || (int)maxQueueSize < 1))
                queueType = QueueType.Queue;

            this.queueType = queueType;
            this.cancelWaitHandle = cancelWaitHandle;
            this.maxQueueSizeWaitHandle = maxQueueSizeWaitHandle;
            this.maxThreadCount = maxThreadCount;
            this.maxQueueSizeWait = maxQueueSizeWait;
            this.expectedTotalQueueCount = expectedTotalQueueCount;

            // Worker count: with 8 processors and maxThreadCount null or 0 it is 8; with
            // maxThreadCount 3 it is 3.
            int num = Environment.ProcessorCount;
            if ((this.maxThreadCount != null) && (this.maxThreadCount > 0))
                num = (int)this.maxThreadCount;

            if (threadPool == null)
            {
                if (data.notBackground == false)
                    threadPool = NORMETOThreadPool.MainThreadPool_isBackground;
                else
                    threadPool = NORMETOThreadPool.MainThreadPool_notBackground;
            }

            if (countDown == null)
                countDown = new CountDown_ThreadSafe(0);


            NORMETOWaitHandle.Set(startedWaitHandle);
            started = true;

            // set the queue size wait handle from the current total queue count
            if(this.maxQueueSizeWait != null)
            {
                // Negative limit: gating is off, so the gate is left open.
                if (this.maxQueueSizeWait < 0)
                {
                    if (this.maxQueueSizeWaitHandle == null)
                        this.maxQueueSizeWaitHandle = new ManualResetEvent(true);
                    else
                        NORMETOWaitHandle.Set(this.maxQueueSizeWaitHandle);
                }
                else
                {
                    // Closes only when strictly over the limit: with a limit of 100, 150 pending
                    // closes it and exactly 100 leaves it open.
                    if (currentTotalQueueCount > this.maxQueueSizeWait)
                    {
                        if (this.maxQueueSizeWaitHandle == null)
                            this.maxQueueSizeWaitHandle = new ManualResetEvent(false);
                        else
                            NORMETOWaitHandle.Reset(this.maxQueueSizeWaitHandle);
                    }
                    else
                    {
                        if (this.maxQueueSizeWaitHandle == null)
                            this.maxQueueSizeWaitHandle = new ManualResetEvent(true);
                        else
                            NORMETOWaitHandle.Set(this.maxQueueSizeWaitHandle);
                    }
                }
                // Writes back to the ref parameter so the caller gets the handle that may have
                // been created above.
                maxQueueSizeWaitHandle = this.maxQueueSizeWaitHandle;
            }


            // continuous run
            if (runningTaskDataArr == null)
            {
                runningTaskDataArr = new NORMETOTaskData[num];
                
                // start the threads that read the queues
                for (int index = 0; index < runningTaskDataArr.Length; index++)
                {
                    // One countdown entry per worker; it is released only when that worker leaves
                    // runThread, after a stop item or cancellation.
                    countDown.Add();

                    // clone_derived is a shallow MemberwiseClone, so workers share the template's
                    // errorTracker, delegate collections and argument; the queue, lock and thread
                    // wrapper are then replaced per worker.
                    NORMETOTaskData newData = runningTaskDataArr[index] = data.clone_derived();
                    newData.queueBased = true;
                    newData.queueBasedLock = new object();
                    if (this.queueType == QueueType.Queue)
                    {
                        newData.queueType = ThreadWrapper.QueueType.Queue;
                        newData.queue = new Queue_Custom<QueueItem>();
                    }
                    else if (this.queueType == QueueType.RingBuffer)
                    {
                        newData.queueType = ThreadWrapper.QueueType.RingBuffer;
                        // The cast is safe to a positive capacity because the fallback above turns
                        // a missing or non-positive maxQueueSize into Queue.
                        newData.ringBuffer = new RingBuffer_ThreadSafe<QueueItem>((uint)maxQueueSize);
                    }

                    ThreadWrapper threadWrap = new ThreadWrapper(ThreadWrapper.Type.threadObj, countDown);
                    threadWrap.parentThreadBwWrap = newData.parentThreadWrap;
                    newData.threadWrap = threadWrap;
                    threadWrap.id = Interlocked.Increment(ref idCount);

                    TaskQueueItem taskQueueItem = new TaskQueueItem();
                    taskQueueItem.taskData = newData;
                    taskQueueItem.taskAction.Add(runThread);
                    threadPool.enqueueTask(taskQueueItem);
                }
            }

            // Recreated on every call, which drops earlier timing samples; it is sized from the
            // worker count num.
            timesToCompleteQueueItems = new Queue_ThreadSafe<long>(num * 10);
        }
        /// <summary>
        /// Requires runTask_queueBased to have run, since it indexes runningTaskDataArr. Items with
        /// stopFlag set are not queued here.
        /// </summary>
        public void enqueueTask_queueBased(NORMETOTaskData data, QueueItem item, bool waitForResult = false)
        {
            if (item != null)
            {
                if(waitForResult)
                    item.waitForResult_waitHandle = new ManualResetEvent(false);

                if(!item.stopFlag)
                {
                    // pick the next thread's queue in turn
                    long dataArrIndex = -1;
                    // Each caller takes the next slot atomically. With 4 workers the increments
                    // return 0, 1, 2, 3; the next returns 4, which triggers the reset to -1 and an
                    // increment back to 0. The loop repeats if a concurrent increment pushes the
                    // result out of range again.
                    do
                    {
                        dataArrIndex = Interlocked.Increment(ref currRunningTaskDataArrIndex);
                        if (dataArrIndex >= runningTaskDataArr.Length)
                        {
                            dataArrIndex = Interlocked.Exchange(ref currRunningTaskDataArrIndex, -1);
                            dataArrIndex = Interlocked.Increment(ref currRunningTaskDataArrIndex);
                        }
                    } while (dataArrIndex < 0 || dataArrIndex >= runningTaskDataArr.Length);
                    NORMETOTaskData dataForThread = runningTaskDataArr[dataArrIndex];

                    // Enqueueing under the worker's own lock lets the Pulse below wake that worker
                    // from Monitor.Wait in runFromQueue.
                    lock(dataForThread.queueBasedLock)
                    {
                        if (dataForThread.queueType.Value == ThreadWrapper.QueueType.Queue)
                            dataForThread.queue.Enqueue(item);
                        else if (dataForThread.queueType.Value == ThreadWrapper.QueueType.RingBuffer)
                            dataForThread.ringBuffer.Enqueue(item);

                        if (maxQueueSizeWaitHandle != null && maxQueueSizeWait != null)
                        {
                            // The +1 anticipates the increment made after the lock: with a limit
                            // of 100 and 100 pending, 101 > 100 closes the gate.
                            if(currentTotalQueueCount + 1 > maxQueueSizeWait.Value)
                                NORMETOWaitHandle.Reset(maxQueueSizeWaitHandle);
                        }

                        Monitor.Pulse(dataForThread.queueBasedLock);
                    }

                    // Both counters are updated after the lock is released, so the worker may
                    // already be running the item.
                    Interlocked.Increment(ref currentTotalQueueCount);
                    Interlocked.Increment(ref totalQueuedCount);
                }
            }

            // wait until complete
            if(item != null && waitForResult)
            {
                List<WaitHandle> waitHandleList = null;
                ValneVo.Add(ref waitHandleList, item.waitForResult_waitHandle);
                ValneVo.Add(ref waitHandleList, cancelWaitHandle);

                NORMETOWaitHandle.WaitAny(waitHandleList);
            }
        }

        /// <summary>
        /// Pool entry point for async tasks and for queue workers; a worker stays inside run until
        /// it leaves runFromQueue. run, taskCompleted and runComplete each have their own try, so a
        /// failure in one is recorded in errorTracker without skipping the others, and the finally
        /// always releases waiters and signals the countdown.
        /// </summary>
        private void runThread(object arg)
        {
            // runThread is only queued with a TaskQueueItem holding an NORMETOTaskData. Anything
            // else throws before the finally block is reached.
            if (arg == null || arg is TaskQueueItem == false)
                throw new Exception();
            TaskQueueItem queueItem = (TaskQueueItem)arg;

            if (queueItem.taskData == null || queueItem.taskData is NORMETOTaskData == false)
                throw new Exception();
            NORMETOTaskData data = (NORMETOTaskData)queueItem.taskData;

            try
            {
                try
                {
                    run(data);
                }
                catch (Exception e)
                {
                    data.errorTracker.addStr(NORMETO_System_Exception.printMessage(e, false), true);
                }

                try
                {
                    if (data.taskCompleted != null)
                        data.taskCompleted.Invoke(data);
                }
                catch (Exception e)
                {
                    data.errorTracker.addStr(NORMETO_System_Exception.printMessage(e, false), true);
                }

                try
                {
                    runComplete(data);
                }
                catch (Exception e)
                {
                    data.errorTracker.addStr(NORMETO_System_Exception.printMessage(e, false), true);
                }
            }
            finally
            {
                // Releases anyone waiting through runTask(waitForResult) or waitUntilComplete() on
                // this task.
                if(data.threadWrap != null)
                    NORMETOWaitHandle.Set(data.threadWrap.waitForResult_waitHandle);
                if(countDown != null)
                    countDown.Signal();
            }
        }

        /// <summary>
        /// Only per-task mode counts completions and drops the data from runningTaskDataList; in
        /// queue mode the workers stay in runningTaskDataArr.
        /// </summary>
        private void runComplete(NORMETOTaskData wrap)
        {
            if (queueType == null)
            {
                Interlocked.Increment(ref completedTaskCount);

                if (wrap.threadWrap != null)
                {
                    lock (runningTaskDataList_lockObj)
                    {
                        ValneVo.RemoveReference(runningTaskDataList, wrap);
                    }
                }
            }
        }

        /// <summary>
        /// Exceptions from the action are recorded and logged rather than thrown. On an exception,
        /// or a fatal error already in errorTracker, it signals the shared cancelWaitHandle and
        /// cancels this task's wrapper, which in queue mode also makes the worker stop at its next
        /// item.
        /// </summary>
        private void run(NORMETOTaskData data)
        {
            bool error = false;
            try
            {
                if (data.queueBased == false)
                    data.taskAction.Invoke(data);
                else
                    this.runFromQueue(data);
            }
            catch (Exception e)
            {
                error = true;

                StringBuilder strBldr = new StringBuilder();
                strBldr.Append(NORMETO_System_Exception.printMessage(e, false));
                NORMETOErrorTracker.addStr(ref data.errorTracker, strBldr.ToString(), true);
                NORMETOLog.printToLog(strBldr.ToString(), Color.DarkRed);
            }

            if (error || NORMETOErrorTracker.containsFatalError(data.errorTracker))
            {
                NORMETOWaitHandle.Set(cancelWaitHandle);

                data.threadWrap.cancel(false);
            }
        }

        /// <summary>
        /// Worker loop: blocks on its own lock until its queue or ring buffer holds an item, runs
        /// taskAction_queueBased on it, and exits on a stop item or when its wrapper is cancelled.
        /// One Stopwatch is reused for timing each item.
        /// </summary>
        protected void runFromQueue(NORMETOTaskData data)
        {
            Stopwatch stopWatch = new Stopwatch();

            while (true)
            {
                Object dequeuedItem = null;

                // NOTE: the wait stays inside the loop so the thread blocks without using cpu cycles
                if (data.queueType.Value == ThreadWrapper.QueueType.Queue)
                {
                    lock (data.queueBasedLock)
                    {
                        // Monitor.Wait releases the lock while waiting; the while re-checks the
                        // count after each wake-up because the queue may be empty again by then.
                        while (data.queue.Count == 0)
                            Monitor.Wait(data.queueBasedLock);
                        dequeuedItem = data.queue.Dequeue();
                    }
                }
                else if (data.queueType.Value == ThreadWrapper.QueueType.RingBuffer)
                {
                    lock (data.queueBasedLock)
                    {
                        while (data.ringBuffer.GetLength() == 0)
                            Monitor.Wait(data.queueBasedLock);
                        dequeuedItem = data.ringBuffer.Dequeue();
                    }
                }

                // The -1 counts the item just taken, since currentTotalQueueCount drops only after
                // it finishes: with a limit of 100 and 100 pending, 99 < 100 reopens the gate.
                if (maxQueueSizeWaitHandle != null && maxQueueSizeWait != null)
                {
                    if(currentTotalQueueCount - 1 < maxQueueSizeWait)
                        NORMETOWaitHandle.Set(maxQueueSizeWaitHandle);
                }

                // On cancellation the dequeued item is not run, but its waiter is released so it
                // does not block; any items still queued stay there.
                if (ThreadWrapper.cancelled(data.threadWrap))
                {
                    if (dequeuedItem != null)
                        NORMETOWaitHandle.Set(((QueueItem)dequeuedItem).waitForResult_waitHandle);
                    return;
                }

                QueueItem item = (QueueItem)dequeuedItem;
                if (item == null)
                    continue;

                // Stop items come from stop_queueBased, one per worker; setting its handle
                // releases anyone waiting on it.
                if (item.stopFlag)
                {
                    NORMETOWaitHandle.Set(item.waitForResult_waitHandle);
                    return;
                }

                // Only the action is timed, and the Reset in finally makes each sample cover one
                // item.
                stopWatch.Start();
                try
                {
                    try
                    {
                        // Unlike run, an exception here is recorded and logged but does not cancel
                        // the worker; the loop goes on with the next item.
                        data.taskAction_queueBased.Invoke(data, item);
                    }
                    catch (Exception e)
                    {
                        StringBuilder strBldr = new StringBuilder();
                        strBldr.Append(this.GetType()).Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append(NORMETO_System_Exception.printMessage(e, false));
                        NORMETOErrorTracker.addStr(ref data.errorTracker, strBldr.ToString(), true);
                        NORMETOLog.printToLog(strBldr.ToString(), Color.DarkRed);
                    }
                }
                finally
                {
                    stopWatch.Stop();
                    timesToCompleteQueueItems.Enqueue(stopWatch.ElapsedTicks);
                    stopWatch.Reset();

                    if(item != null)
                        NORMETOWaitHandle.Set(item.waitForResult_waitHandle);

                    // The item counts as finished even when its action threw.
                    Interlocked.Decrement(ref currentTotalQueueCount);
                    Interlocked.Increment(ref queueCompleteCount);
                }
            }
        }

        /// <summary>
        /// In queue mode it is busy while any worker queue still holds items, stop items included;
        /// an item already dequeued and executing is not counted. In per-task mode it is busy while
        /// any tracked task's wrapper has not started or its thread is still alive.
        /// </summary>
        public bool isBusy()
        {
            bool ret = false;

            if (queueType != null)
            {
                if (NORMETOArray.NotNullOrEmpty(runningTaskDataArr) == false)
                    return false;

                for (int i = 0; i < runningTaskDataArr.Length; i++)
                {
                    NORMETOTaskData data = runningTaskDataArr[i];
                    if (data.queueType == ThreadWrapper.QueueType.Queue)
                    {
                        if (data.queue != null && data.queue.Count > 0)
                            return true;
                    }
                    else if (data.queueType == ThreadWrapper.QueueType.RingBuffer)
                    {
                        if (data.ringBuffer != null && data.ringBuffer.GetLength() > 0)
                            return true;
                    }
                }
            }
            else
            {
                // Copying under the lock lets the scan run without holding it while tasks are
                // added or removed.
                List<NORMETOTaskData> _runningTaskDataList = null;
                
                lock (runningTaskDataList_lockObj)
                {
                    _runningTaskDataList = ValneVo.getNewList(runningTaskDataList);
                }

                if (ValneVo.NotNullOrEmpty(_runningTaskDataList) == false)
                    return false;

                int count = 0;
                while (count < _runningTaskDataList.Count)
                {
                    NORMETOTaskData ctrlHelperWrap = _runningTaskDataList[count];
                    ThreadWrapper threadWrap = ctrlHelperWrap.threadWrap;
                    if (threadWrap.started == true &&
                        (threadWrap.thread == null ||
                        (threadWrap.thread != null && threadWrap.thread.IsAlive == false)))
                    {
                    }
                    else
                    {
                        ret = true;
                        break;
                    }

                    ++count;
                }
            }

            return ret;
        }

        /// <summary>
        /// Waits on the completion handle of each task in a snapshot of runningTaskDataList; tasks
        /// without one, such as synchronous tasks or async ones started without waitForResult or
        /// addCompletionWaitHandle, are passed over, and tasks added after the snapshot are not
        /// waited for.
        /// </summary>
        public void waitUntilComplete()
        {
            List<NORMETOTaskData> _runningTaskDataList = null;
            lock (runningTaskDataList_lockObj)
            {
                _runningTaskDataList = ValneVo.getNewList(runningTaskDataList);
            }

            for (int i = 0; i < _runningTaskDataList.Count; i++)
            {
                NORMETOTaskData data = _runningTaskDataList[i];
                if(data.threadWrap != null && data.threadWrap.waitForResult_waitHandle != null)
                    NORMETOWaitHandle.WaitOne(data.threadWrap.waitForResult_waitHandle);
            }
        }
        /// <summary>
        /// Loops until isBusy is false, or stops early when data's wrapper is cancelled or its
        /// errorTracker holds a fatal error. With log and a tracker, it reports progress at most
        /// once a second. Per-task mode waits on the countdown each pass; queue mode may sleep
        /// based on measured item times.
        /// </summary>
        public void waitUntilComplete<T>(T data, bool log = false, ProgressTracker progTrack = null) where T : NORMETOTaskData
        {
            String messge = null;
            long prevCount = 0;
            long prevTotal = 0;

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            do
            {
                if (data != null && ThreadWrapper.cancelled(data.threadWrap))
                    return;

                if (log)
                {
                    // The one-second Stopwatch check limits how often progress is logged; the
                    // Stopwatch restarts after each log.
                    if (progTrack != null && stopWatch.ElapsedMilliseconds >= 1000)
                    {
                        long _completedTaskCount = 0;
                        long _totalTaskCount = 0;
                        // Per-task mode reports CompletedTaskCount of TotalTaskCount; queue mode
                        // reports queueCompleteCount of expectedTotalQueueCount, or of
                        // totalQueuedCount when no positive expected count was given.
                        if (queueType == null)
                        {
                            _completedTaskCount = CompletedTaskCount;
                            _totalTaskCount = TotalTaskCount;
                        }
                        else
                        {
                            _completedTaskCount = queueCompleteCount;
                            if(expectedTotalQueueCount != null && expectedTotalQueueCount.Value > 0)
                                _totalTaskCount = expectedTotalQueueCount.Value;
                            else if(totalQueuedCount > 0)
                                _totalTaskCount = totalQueuedCount;
                        }

                        long current = 0;
                        // When the total changes, TotalActions is reset and the full completed
                        // count is passed; otherwise only the delta is. With a total of 200, a
                        // first log at 50 completed adds 50; the next at 80 with the same total
                        // adds 30.
                        if(prevTotal != _totalTaskCount)
                        {
                            progTrack.TotalActions = (int)_totalTaskCount;
                            current = _completedTaskCount;
                        }
                        else
                            current = _completedTaskCount - prevCount;
                        
                        prevCount = _completedTaskCount;
                        prevTotal = _totalTaskCount;

                        messge = NORMETOStackTrace.getTypeAndMethodStr(true) + _completedTaskCount.ToString() + " of " + _totalTaskCount.ToString() + " tasks complete";

                        progTrack.addLog(messge);

                        stopWatch.Restart();

                        progTrack.incrementAction((int)current);
                    }
                }

                // Because this is a do-while, the wait happens before isBusy is first checked, so
                // a wait begun before anything starts does not end at once.
                if(started == false)
                    NORMETOWaitHandle.WaitOne(startedWaitHandle);

                if (queueType == null)
                {
                    // Per-task mode waits on the shared countdown each pass before isBusy is
                    // checked again.
                    if(countDown != null)
                        countDown.WaitDecrement();
                }
                else
                {
                    // Average ticks per item over the stored samples; 0 or less, as when nothing
                    // has been timed yet, skips the sleep.
                    long avgTicksToCompleteItems = timesToCompleteQueueItems.getAverageValue_long();
                    if (avgTicksToCompleteItems > 0)
                    {
                        // estimate how many items all threads complete per time unit,
                        // sleep for one second when the queue holds more than that
                        double estTimeToComplTicks = (10000000.0 / avgTicksToCompleteItems) * runningTaskDataArr.Length;
                        // Worked example: an average of 20,000 ticks and 4 workers gives
                        // 10,000,000 / 20,000 * 4 = 2,000, so it sleeps 1000 ms when more than
                        // 2,000 items are pending and loops again at once otherwise.
                        long currQueueCount = currentTotalQueueCount;

                        bool sleep = estTimeToComplTicks < currQueueCount;

                        if (sleep)
                            Thread.Sleep(1000);
                    }
                }
            } while (isBusy() && (data == null || !data.errorTracker.ContainsFatalError));

            if(stopWatch.IsRunning)
                stopWatch.Stop();
        }

        /// <summary>
        /// Null-tolerant static form of stop.
        /// </summary>
        public static void stop(NORMETOTask task, EventHandler<ThreadCanceler_EventArgs> eh)
        {
            if (task == null)
                return;
            task.stop(eh);
        }
        
        /// <summary>
        /// Queue mode clears every worker queue, sends stop items and cancels each worker's
        /// wrapper; per-task mode cancels every tracked task's wrapper under the list lock. With
        /// eh, the collected wrappers are passed to a ThreadCanceler. Any exception is swallowed.
        /// </summary>
        public void stop(EventHandler<ThreadCanceler_EventArgs> eh = null)
        {
            try
            {
                List<ThreadWrapper> wraps = null;
                if (queueType != null)
                {
                    this.stop_queueBased(true);

                    if (NORMETOArray.NotNullOrEmpty(runningTaskDataArr))
                    {
                        for (int i = 0; i < runningTaskDataArr.Length; i++)
                        {
                            NORMETOTaskData currRunningTaskData = runningTaskDataArr[i];

                            ThreadWrapper.cancel(currRunningTaskData.threadWrap, false);
                            ValneVo.Add(ref wraps, currRunningTaskData.threadWrap);
                        }
                    }
                }
                else
                {
                    lock (runningTaskDataList_lockObj)
                    {
                        if (ValneVo.NotNullOrEmpty(runningTaskDataList))
                        {
                            foreach (NORMETOTaskData runningTaskData in runningTaskDataList)
                            {
                                ThreadWrapper.cancel(runningTaskData.threadWrap, false);
                                ValneVo.Add(ref wraps, runningTaskData.threadWrap);
                            }
                        }
                    }
                }

                
                if(eh != null)
                {
                    ThreadCanceler canceler = new ThreadCanceler(wraps, eh, true);
                    canceler.startCancel();
                }
            }
            catch (Exception e) { }
        }
        /// <summary>
        /// Appends a stop item to each worker's queue and pulses it awake. With force the queue is
        /// cleared first; without it the worker finishes the items ahead of the stop item.
        /// Exceptions are swallowed, and the handles are then set so that waiters on
        /// startedWaitHandle or maxQueueSizeWaitHandle are released.
        /// </summary>
        public void stop_queueBased(bool force = false)
        {
            try
            {
                if (queueType != null && NORMETOArray.NotNullOrEmpty(runningTaskDataArr))
                {
                    for (int i = 0; i < runningTaskDataArr.Length; i++)
                    {
                        NORMETOTaskData currRunningTaskData = runningTaskDataArr[i];

                        if (currRunningTaskData.queueType != null)
                        {
                            lock (currRunningTaskData.queueBasedLock)
                            {
                                if (currRunningTaskData.queueType.Value == ThreadWrapper.QueueType.Queue)
                                {
                                    if (force)
                                        currRunningTaskData.queue.Clear();

                                    currRunningTaskData.queue.Enqueue(new QueueItem(true));
                                }
                                else if (currRunningTaskData.queueType.Value == ThreadWrapper.QueueType.RingBuffer)
                                {
                                    if (force)
                                        currRunningTaskData.ringBuffer.Clear();

                                    currRunningTaskData.ringBuffer.Enqueue(new QueueItem(true));
                                }

                                Monitor.Pulse(currRunningTaskData.queueBasedLock);
                            }
                        }
                    }
                }
            }
            catch (Exception e) { }

            NORMETOWaitHandle.Set(startedWaitHandle);
            started = true;
            NORMETOWaitHandle.Set(maxQueueSizeWaitHandle);
        }
    }

    /// <summary>
    /// One unit of work: its action or queue-based action, completion callbacks, flags that choose
    /// the path in runTask and the pool, and an error tracker. In queue mode it is also the
    /// template cloned once per worker, with each clone holding its own queue and lock.
    /// </summary>
    public class NORMETOTaskData : IDisposable
    {
        public ThreadWrapper parentThreadWrap;
        private ThreadWrapper _threadWrap;
        public ThreadWrapper threadWrap
        {
            get { return _threadWrap; }
            set { _threadWrap = value; }
        }

        public delegate void TaskAction(NORMETOTaskData wrap);
        /// <summary>
        /// Each Add stores the delegate's target and method in a WeakDelegate entry; a null
        /// delegate is ignored.
        /// </summary>
        public TaskAction_WeakDelegateCollection taskAction = new TaskAction_WeakDelegateCollection();
        public bool userInteractive = true;
        /// <summary>
        /// Chooses between the synchronous path and the pool path in runTask.
        /// </summary>
        public bool async;
        public bool useThread;
        public bool preventCancelling;
        /// <summary>
        /// Picks the non-background main pool when no pool is given.
        /// </summary>
        public bool notBackground;
        public bool addToFrontOfThreadPoolQueue;

        // basic generic fields
        public Object argument;
        public bool err;
        /// <summary>
        /// Set in the private constructor, so every instance has one; clones share it.
        /// </summary>
        public NORMETOErrorTracker errorTracker;
        public List<Object> ctrlList;
        private Boolean success;
        public Boolean Success
        {
            get { return success; }
            set { success = value; }
        }

        // queue based fields
        public bool queueBased;
        /// <summary>
        /// Signature of the per-item action that runFromQueue calls for each dequeued QueueItem.
        /// </summary>
        public delegate void TaskAction_QueueBased(NORMETOTaskData wrap, QueueItem queueItem);
        public TaskAction_QueueBased_WeakDelegateCollection taskAction_queueBased = new TaskAction_QueueBased_WeakDelegateCollection();
        public object progressTracker;
        /// <summary>
        /// Set on worker clones only; selects which of queue or ringBuffer is live.
        /// </summary>
        public ThreadWrapper.QueueType? queueType;
        public Queue_Custom<QueueItem> queue;
        public RingBuffer_ThreadSafe<QueueItem> ringBuffer;
        /// <summary>
        /// Per-worker monitor: enqueueTask_queueBased and stop_queueBased pulse it after adding,
        /// and runFromQueue waits on it while its queue is empty.
        /// </summary>
        public object queueBasedLock;

        public delegate void TaskCompleted(NORMETOTaskData wrap);
        public TaskCompleted_WeakDelegateCollection taskCompleted = new TaskCompleted_WeakDelegateCollection();

        /// <summary>
        /// Every public constructor chains here, so errorTracker is never null right after
        /// construction.
        /// </summary>
        private NORMETOTaskData()
        {
            errorTracker = new NORMETOErrorTracker();
        }
        public NORMETOTaskData(TaskAction taskAction, TaskCompleted taskCompleted) : this()
        {
            this.taskAction.Add(taskAction);
            this.taskCompleted.Add(taskCompleted);
        }
        /// <summary>
        /// Setting queueBased makes run call runFromQueue instead of taskAction.
        /// </summary>
        public NORMETOTaskData(TaskAction_QueueBased taskAction_queueBased) : this()
        {
            this.taskAction_queueBased.Add(taskAction_queueBased);
            this.queueBased = true;
        }

        /// <summary>
        /// Chains with preventCancelling false, useThread true and async false, then sets async
        /// from the argument.
        /// </summary>
        public NORMETOTaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async, bool notBackground = false)
            : this(taskAction, taskCompleted, null, false, true, notBackground, null, false)
        {
            this.async = async;
        }
        public NORMETOTaskData(TaskAction taskAction, TaskCompleted taskCompleted,
            ThreadWrapper parentThreadWrap, bool preventCancelling,
            bool useThread = true, bool notBackground = false, List<Object> ctrlList = null, bool async = false)
            : this(taskAction, taskCompleted)
        {
            this.parentThreadWrap = parentThreadWrap;
            this.preventCancelling = preventCancelling;
            this.useThread = useThread;
            this.notBackground = notBackground;
            this.ctrlList = ctrlList;
            this.async = async;
        }
        public NORMETOTaskData(TaskAction_QueueBased taskAction_queueBased,
            ThreadWrapper parentThreadWrap, bool preventCancelling,
            bool useThread, bool notBackground, List<Object> ctrlList, bool async = false)
            : this(taskAction_queueBased)
        {
            this.parentThreadWrap = parentThreadWrap;
            this.preventCancelling = preventCancelling;
            this.useThread = useThread;
            this.notBackground = notBackground;
            this.ctrlList = ctrlList;
            this.async = async;
        }

        public void Dispose()
        {
            BasicUtilities.Dispose(taskAction);
        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so a clone shares reference fields such as
        /// errorTracker, the delegate collections, argument and ctrlList with its source.
        /// </summary>
        public virtual NORMETOTaskData clone_derived()
        {
            return (NORMETOTaskData)this.MemberwiseClone();
        }
        private void clone_base(NORMETOTaskData clone)
        {
        }

        /// <summary>
        /// Typed Add that hides the base Add with new; it ignores null and adds the target and
        /// method under the base lockObj.
        /// </summary>
        public class TaskAction_WeakDelegateCollection : WeakDelegateCollection, IDisposable
        {
            public TaskAction_WeakDelegateCollection() : base() { }
            public new void Add(TaskAction subscriber)
            {
                if (subscriber == null) return;

                WeakDelegate obj = new WeakDelegate();
                obj.target = subscriber.Target;
                obj.method = subscriber.Method;
                lock (lockObj)
                {
                    list.Add(obj);
                }
            }
        }
        /// <summary>
        /// Same pattern as TaskAction_WeakDelegateCollection, for the per-item queue-based action.
        /// </summary>
        public class TaskAction_QueueBased_WeakDelegateCollection : WeakDelegateCollection, IDisposable
        {
            public TaskAction_QueueBased_WeakDelegateCollection() : base() { }
            public new void Add(TaskAction_QueueBased subscriber)
            {
                if (subscriber == null) return;

                WeakDelegate obj = new WeakDelegate();
                obj.target = subscriber.Target;
                obj.method = subscriber.Method;
                lock (lockObj)
                {
                    list.Add(obj);
                }
            }
        }
        /// <summary>
        /// Same pattern, for the completion callback that runThread and the synchronous path of
        /// runTask invoke.
        /// </summary>
        public class TaskCompleted_WeakDelegateCollection : WeakDelegateCollection, IDisposable
        {
            public TaskCompleted_WeakDelegateCollection() : base() { }
            public new void Add(TaskCompleted subscriber)
            {
                if (subscriber == null) return;

                WeakDelegate obj = new WeakDelegate();
                obj.target = subscriber.Target;
                obj.method = subscriber.Method;
                lock (lockObj)
                {
                    list.Add(obj);
                }
            }
        }
    }
}
