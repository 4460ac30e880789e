/*
 * Runs NORMETOTaskData jobs in one of two modes, chosen by queueType. When queueType is null, each
 * runTask call runs a job inline or hands it to an NORMETOThreadPool, tracks it in
 * runningTaskDataList, and uses the shared CountDown, which runThread signals when the job ends.
 * When runTask_queueBased has been called, it creates runningTaskDataArr and starts long-lived
 * workers, and it must run before enqueueTask_queueBased. Producers then push items that workers
 * pick up in runFromQueue, sleeping with Monitor.Wait and waking on Monitor.Pulse on each worker's
 * queueBasedLock. stop ends both kinds; waitUntilComplete polls isBusy and waits on
 * startedWaitHandle, so it does not return before anything has begun.
 */
using normeto.opti.utilities;
using static VelteRix.NORMETO_System_Exception;
using ElteVel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;

namespace VelteRix
{
	/// <summary>
	/// Runs NORMETOTaskData jobs inline or on an NORMETOThreadPool. In queue mode it starts a fixed
	/// set of workers, each with its own queue, and spreads items across them round-robin.
	/// </summary>
	public class NORMETOTask : IDisposable
    {
		public enum QueueType
		{
			Queue
			, RingBuffer
		}

		/// <summary>
		/// Every add, remove, cancel loop and snapshot of runningTaskDataList takes this lock.
		/// </summary>
		private object runningTaskDataList_lockObj = new object();
		public List<NORMETOTaskData> runningTaskDataList;
		/// <summary>
		/// Holds one cloned NORMETOTaskData per queue worker; enqueueTask_queueBased picks the slot
		/// round-robin.
		/// </summary>
		public NORMETOTaskData[] runningTaskDataArr;
		/// <summary>
		/// Only runComplete raises this, and only in per-task mode.
		/// </summary>
		long completedTaskCount = 0;
		public long CompletedTaskCount { get { return Interlocked.Read(ref completedTaskCount); } }

		long totalTaskCount = 0;
		public long TotalTaskCount { get { return Interlocked.Read(ref totalTaskCount); } }

		public bool willWaitOn;
		/// <summary>
		/// Manual-reset event that is opened by the first runTask, runTask_queueBased or stop;
		/// waitUntilComplete blocks on it while started is false.
		/// </summary>
		WaitHandle startedWaitHandle;

		long idCount = 0;
		bool started = false;
		/// <summary>
		/// Created lazily with a count of 0; Add is called once per asynchronous job or queue
		/// worker and Signal once in runThread's finally, so the two stay balanced.
		/// </summary>
		CountDown countDown;
		public CountDown CountDownProp { get { return countDown; } }
		int queueCompleteCount;
        #region queueBased fields
        long totalQueuedCount = 0;
		int? expectedTotalQueueCount = null;
		/// <summary>
		/// Null means per-task mode; once set, isBusy, stop, runComplete and waitUntilComplete
		/// switch to queue-worker logic.
		/// </summary>
		public QueueType? queueType;
		/// <summary>
		/// Starts at -1 so the first Interlocked.Increment yields slot 0.
		/// </summary>
		long currRunningTaskDataArrIndex = -1;
		/// <summary>
		/// Counts items that have been enqueued and not yet finished; it is compared with
		/// maxQueueSizeWait to open or close maxQueueSizeWaitHandle.
		/// </summary>
		int currentTotalQueueCount = 0;
		public int CurrentTotalQueueCount { get { return currentTotalQueueCount; } }
		WaitHandle cancelWaitHandle;
		int? maxThreadCount = null;
		/// <summary>
		/// Open while the queues have room and reset when an enqueue would exceed maxQueueSizeWait;
		/// it is public and returned by ref so that producers can wait on it.
		/// </summary>
		public WaitHandle maxQueueSizeWaitHandle;
		int? maxQueueSizeWait = null;
		/// <summary>
		/// Records the Stopwatch tick counts of recent items; waitUntilComplete averages them to
		/// estimate throughput.
		/// </summary>
		private Queue_ThreadSafe<long> timesToCompleteQueueItems;
        #endregion

		public NORMETOTask()
			: this(false)
		{ }

		public NORMETOTask(bool willWaitOn)
		{
			this.willWaitOn = willWaitOn;
			runningTaskDataList = new List<NORMETOTaskData>();
			startedWaitHandle = new ManualResetEvent(false);
		}

		/// <summary>
		/// stop runs first so workers are cancelled before their handles are disposed; setting
		/// started keeps waitUntilComplete from calling WaitOne on the disposed startedWaitHandle.
		/// </summary>
		public void Dispose()
		{
			stop();
			NORMETOWaitHandle.Dispose(startedWaitHandle);

			started = true;

			NORMETOWaitHandle.Dispose(maxQueueSizeWaitHandle);
			NORMETOWaitHandle.Dispose(cancelWaitHandle);

			BasicUtilities.Dispose(countDown);
		}

		public void runTask(NORMETOTaskData data)
		{
			runTask(data, null, false);
		}
		public void runTask(NORMETOTaskData data, ThreadWrapper runningBwWrap)
		{
			runTask(data, runningBwWrap, false);
		}
		public void runTask(NORMETOTaskData data, bool cancelOther)
		{
			runTask(data, null, cancelOther);
		}
		/// <summary>
		/// In the synchronous path the job runs on the calling thread and taskCompleted fires right
		/// after. The asynchronous path needs a non-null threadPool, because the job is enqueued
		/// there to run through runThread.
		/// </summary>
		public void runTask(NORMETOTaskData data, ThreadWrapper runningThreadWrap, bool cancelOther, NORMETOThreadPool threadPool = null, bool waitForResult = false, bool addCompletionWaitHandle = false)
		{
			if (data == null) return;

			//Cancel All Other
			if (cancelOther)
			{
				lock (runningTaskDataList_lockObj)
				{
					if (ValneVo.NotNullOrEmpty(runningTaskDataList))
					{
						foreach (NORMETOTaskData taskData in runningTaskDataList)
							ThreadWrapper.cancel(taskData.threadWrap, false);
					}
				}
			}

			//Synchronous
			if (data.@async == false)
			{
				// A supplied runningThreadWrap is reused as is; otherwise a synchronous wrapper
				// gets a fresh id and the job's parent.
				ThreadWrapper threadWrap = null;
				if (runningThreadWrap != null)
					threadWrap = runningThreadWrap;
				else
				{
					threadWrap = new ThreadWrapper(ThreadWrapper.Type.Synchronous);
					threadWrap.parentThreadBwWrap = data.parentThreadWrap;
					threadWrap.id = Interlocked.Increment(ref idCount);
				}
				data.threadWrap = threadWrap;

				lock (runningTaskDataList_lockObj)
				{
					ValneVo.Add(ref runningTaskDataList, data);
				}
				run(data);
				data.taskCompleted?.Invoke(data);
			}
			//Asynchronous
			else
			{
				if (countDown == null)
					countDown = new CountDown(0);
				// Add happens before the job is enqueued, so the Signal in runThread can never run
				// ahead of its matching Add.
				countDown.Add();

				// Opening the started handle lets a waitUntilComplete call that is already blocked
				// start checking the CountDown.
				NORMETOWaitHandle.Set(startedWaitHandle);
				started = true;

				ThreadWrapper.Type type = ThreadWrapper.Type.Asynchronous;
				ThreadWrapper threadWrap = new ThreadWrapper(type, countDown);
				threadWrap.parentThreadBwWrap = data.parentThreadWrap;
				// The completion handle exists only when someone may wait on it; runThread sets it
				// in its finally block.
				if (waitForResult || addCompletionWaitHandle)
					threadWrap.waitForResult_waitHandle = new ManualResetEvent(false);
				data.threadWrap = threadWrap;
				threadWrap.id = Interlocked.Increment(ref idCount);

                lock (runningTaskDataList_lockObj)
				{
					ValneVo.Add(ref runningTaskDataList, data);
                }

				Interlocked.Increment(ref totalTaskCount);

				TaskQueueItem queueItem = new TaskQueueItem();
				queueItem.taskData = data;
				queueItem.taskAction.Add(runThread);

				threadPool.enqueueTask(queueItem);

				//Block until the task is cancelled or completed
				if (waitForResult)
				{
					List<WaitHandle> waitHandleList = null;
					ValneVo.Add(ref waitHandleList, threadWrap.waitForResult_waitHandle);
					if (threadWrap.parentThreadBwWrap != null)
						ValneVo.Add(ref waitHandleList, threadWrap.parentThreadBwWrap.cancelWaitHandle);
					NORMETOWaitHandle.WaitAny(waitHandleList);
				}
			}
		}

		/// <summary>
		/// Always uses plain queues, without a ring buffer size, and keeps this instance's current
		/// maxQueueSizeWaitHandle.
		/// </summary>
		public void runTask_queueBased(
			NORMETOTaskData data
			, int? expectedTotalQueueCount
			, WaitHandle cancelWaitHandle
			, int? maxThreadCount = null
		)
		{
			runTask_queueBased(
				data
				, QueueType.Queue
				, ref cancelWaitHandle
				, ref maxQueueSizeWaitHandle
				, maxThreadCount
				, null
				, null
				, expectedTotalQueueCount
			);
		}
		/// <summary>
		/// Sets up queue mode and starts workers only on the first call; later calls only refresh
		/// the settings and the timing buffer. cancelWaitHandle is created when null, otherwise
		/// reset, and handed back by ref, so the caller can observe fatal errors that run reports.
		/// </summary>
		public void runTask_queueBased(
			NORMETOTaskData data
			, QueueType queueType
			, ref WaitHandle cancelWaitHandle
			, ref WaitHandle maxQueueSizeWaitHandle
			, int? maxThreadCount
			, int? maxQueueSizeWait
			, int? maxQueueSize
			, int? expectedTotalQueueCount
			, NORMETOThreadPool threadPool = null
		)
		{
			if (cancelWaitHandle == null)
				cancelWaitHandle = new ManualResetEvent(false);
			else
				NORMETOWaitHandle.Reset(cancelWaitHandle);

			//Let's just use the queue if it detects problem at first chance
			if (queueType.Equals(QueueType.RingBuffer))
			{
				if (!NORMETOInt.isGreaterThan(maxQueueSize, 0))
					queueType = QueueType.Queue;
			}

			this.queueType = queueType;
			this.cancelWaitHandle = cancelWaitHandle;
			this.maxQueueSizeWaitHandle = maxQueueSizeWaitHandle;
			this.maxThreadCount = maxThreadCount;
			this.maxQueueSizeWait = maxQueueSizeWait;

			this.expectedTotalQueueCount = expectedTotalQueueCount;

			// The worker count is maxThreadCount when it is above 0, otherwise ProcessorCount; for
			// example, null on an 8-core machine gives 8 workers.
			int maxThreadCount_final = System.Environment.ProcessorCount;
			if (NORMETOInt.isGreaterThan(this.maxThreadCount, 0))
				maxThreadCount_final = this.maxThreadCount.Value;

			if (countDown == null)
				countDown = new CountDown(0);
			NORMETOWaitHandle.Set(startedWaitHandle);
			started = true;

			//Adjust maxQueueSizeWaitHandle
			if (this.maxQueueSizeWait.HasValue)
			{
				if (this.maxQueueSizeWait.Value < 0)
				{
					if (this.maxQueueSizeWaitHandle == null)
						this.maxQueueSizeWaitHandle = new ManualResetEvent(true);
					else
						NORMETOWaitHandle.Set(this.maxQueueSizeWaitHandle);
				}
				else
				{
					if (currentTotalQueueCount > this.maxQueueSizeWait.Value)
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
				maxQueueSizeWaitHandle = this.maxQueueSizeWaitHandle;
			}

			//Prepare the threads
			if (runningTaskDataArr == null)
			{
				runningTaskDataArr = new NORMETOTaskData[maxThreadCount_final];
				for (int q = 0; q < runningTaskDataArr.Length; q++)
				{
                    countDown.Add();
                    NORMETOTaskData queueBasedData = runningTaskDataArr[q] = data.clone_derived();
					queueBasedData.queueBased = true;
                    queueBasedData.queueBasedLock = new object();
					if (this.queueType.Value.Equals(QueueType.Queue))
                    {
                        queueBasedData.queueType = ThreadWrapper.QueueType.Queue;
                        queueBasedData.queue = new Queue_Custom<QueueItem>();
                    }
					else if (this.queueType.Value.Equals(QueueType.RingBuffer))
                    {
                        queueBasedData.queueType = ThreadWrapper.QueueType.RingBuffer;
						queueBasedData.ringBuffer = new RingBuffer_ThreadSafe<QueueItem>((uint)maxQueueSize.Value);
                    }
					ThreadWrapper threadWrap = new ThreadWrapper(ThreadWrapper.Type.Asynchronous, countDown);
					threadWrap.parentThreadBwWrap = queueBasedData.parentThreadWrap;
					queueBasedData.threadWrap = threadWrap;
					threadWrap.id = Interlocked.Increment(ref idCount);
					TaskQueueItem queueItem = new TaskQueueItem();
					queueItem.taskData = queueBasedData;
					queueItem.taskAction.Add(runThread);
					threadPool.enqueueTask(queueItem);
				}
			}
			// Sized at ten samples per worker, so 8 workers keep up to 80 timings.
			timesToCompleteQueueItems = new Queue_ThreadSafe<long>(maxThreadCount_final * 10);
        }
		/// <summary>
		/// Requires runTask_queueBased to have run, since runningTaskDataArr must exist. Items
		/// whose stopFlag is set are not queued here; stop_queueBased adds those.
		/// </summary>
		public void enqueueTask_queueBased(
			NORMETOTaskData data
			, QueueItem item
			, bool waitForResult = false
		)
		{
			if (item != null)
			{
				if (waitForResult)
					item.waitForResult_waitHandle = new ManualResetEvent(false);

				if (item.stopFlag == false)
				{
					long index = -1;
					// If the shared index runs past the end, it is reset to -1 and incremented
					// again; the loop retries when another thread races it out of range. With 4
					// workers, items go to slots 0, 1, 2, 3, then 0 again.
					while (index < 0 || index >= runningTaskDataArr.Length)
					{
						index = Interlocked.Increment(ref currRunningTaskDataArrIndex);

						if (index >= runningTaskDataArr.Length)
						{
							index = Interlocked.Exchange(ref currRunningTaskDataArrIndex, -1);
							index = Interlocked.Increment(ref currRunningTaskDataArrIndex);
						}
					}
					NORMETOTaskData runningData = runningTaskDataArr[index];
					lock (runningData.queueBasedLock)
					{
						if (runningData.queueType.Value.Equals(ThreadWrapper.QueueType.Queue))
							runningData.queue.Enqueue(item);
						else if (runningData.queueType.Value.Equals(ThreadWrapper.QueueType.RingBuffer))
							runningData.ringBuffer.Enqueue(item);

						// The gate closes when this item pushes the backlog over the limit: with a
						// limit of 100 and 100 already queued, 101 is over 100, so it resets.
						if (maxQueueSizeWaitHandle != null && maxQueueSizeWait.HasValue)
						{
							if (currentTotalQueueCount + 1 > maxQueueSizeWait.Value)
								NORMETOWaitHandle.Reset(maxQueueSizeWaitHandle);
						}

						// Pulse must be called while holding the lock; it wakes this worker if it
						// is blocked in Monitor.Wait in runFromQueue.
						Monitor.Pulse(runningData.queueBasedLock);
					}
					Interlocked.Increment(ref currentTotalQueueCount);

					Interlocked.Increment(ref totalQueuedCount);
				}
			}

			// Blocks until a worker finishes this item or cancelWaitHandle fires after a fatal
			// error.
			if (item != null &&
				waitForResult)
			{
				List<WaitHandle> waitHandleList = null;
				ValneVo.Add(ref waitHandleList, item.waitForResult_waitHandle);
				ValneVo.Add(ref waitHandleList, cancelWaitHandle);
				NORMETOWaitHandle.WaitAny(waitHandleList);
			}
		}
        /// <summary>
        /// The thread pool action for both modes. The job, taskCompleted and runComplete are each
        /// guarded, so a throw in one is logged to errorTracker and the next still runs. The
        /// finally block always releases the completion handle and signals countDown, so waiters
        /// wake even after failures.
        /// </summary>
        private void runThread(object arg)
		{
			if (arg == null || !(arg is TaskQueueItem))
				throw new Exception();

			TaskQueueItem queueItem = (TaskQueueItem)arg;

			if (queueItem.taskData == null || !(queueItem.taskData is NORMETOTaskData))
				throw new Exception();

			NORMETOTaskData taskData = (NORMETOTaskData)queueItem.taskData;
			try
			{
				try
				{
					run(taskData);
				}
				catch(Exception ex)
				{
					taskData.errorTracker.addStr(NORMETO_System_Exception.Methods.printMessage(ex, newLineAtTheFront: false), isError: true);
				}

				try
				{
					taskData.taskCompleted?.Invoke(taskData);
				}
				catch(Exception ex)
				{
					taskData.errorTracker.addStr(NORMETO_System_Exception.Methods.printMessage(ex, newLineAtTheFront:false), isError: true);
				}

				try
				{
					runComplete(taskData);
				}
				catch (Exception ex)
				{
					taskData.errorTracker.addStr(NORMETO_System_Exception.Methods.printMessage(ex, newLineAtTheFront:false), isError: true);
				}

			}
			finally
			{
				if (taskData.threadWrap != null)
					NORMETOWaitHandle.Set(taskData.threadWrap.waitForResult_waitHandle);

				if (countDown != null)
					countDown.Signal();
			}
		}

		/// <summary>
		/// Only per-task jobs are counted and removed here, because queue workers never enter
		/// runningTaskDataList.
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
        /// After an exception or a fatal entry in errorTracker, it opens cancelWaitHandle, which
        /// releases producers waiting in enqueueTask_queueBased, and cancels this job's wrapper.
        /// </summary>
        private void run(NORMETOTaskData data)
		{
			bool error = false;
			try
			{
				if (!data.queueBased)
					data.taskAction.Invoke(data);
				else
					runFromQueue(data);
			}
			catch (Exception ex)
			{
				error = true;

				StringBuilder sb = new StringBuilder();
				sb.Append(NORMETO_System_Exception.Methods.printMessage(ex, newLineAtTheFront: false));
				normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, sb.ToString(), isError: true);
			}

			if (error || NORMETOErrorTracker.containsFatalError(data.errorTracker))
			{
				NORMETOWaitHandle.Set(cancelWaitHandle);
				data.threadWrap.cancel(false);
			}
		}
		/// <summary>
		/// Worker loop: it waits under the lock until its own queue has an item, and the while loop
		/// re-checks the count after each wake-up before dequeuing one item. The throttle reopens
		/// once the backlog, minus this item, falls below the limit: with a limit of 100 and 100
		/// queued, 99 reopens it. Cancellation is checked after the dequeue, so the taken item's
		/// waiter is still released. In finally the timing is recorded, the waiter released and the
		/// count lowered, even when the action throws.
		/// </summary>
		protected void runFromQueue(NORMETOTaskData data)
		{
			Stopwatch stopwatch = new Stopwatch();
			while (true)
			{
				QueueItem item = null;

				if (data.queueType.Value.Equals(ThreadWrapper.QueueType.Queue))
                {
					lock (data.queueBasedLock)
					{
						//If the queue is empty, wait until items are enqueued
						while (data.queue.Count == 0)
							Monitor.Wait(data.queueBasedLock);

						item = data.queue.Dequeue();
					}
				}
				else if (data.queueType.Value.Equals(ThreadWrapper.QueueType.RingBuffer))
                {
					lock (data.queueBasedLock)
					{
						//If the queue is empty, wait until items are enqueued
						while (data.ringBuffer.GetLength() == 0)
							Monitor.Wait(data.queueBasedLock);

						item = data.ringBuffer.Dequeue();
					}
				}

				if (maxQueueSizeWaitHandle != null && maxQueueSizeWait.HasValue)
                {
					if (currentTotalQueueCount - 1 < maxQueueSizeWait.Value)
						NORMETOWaitHandle.Set(maxQueueSizeWaitHandle);
				}

				if (ThreadWrapper.cancelled(data.threadWrap))
				{
					if (item != null)
						NORMETOWaitHandle.Set(item.waitForResult_waitHandle);
					return;
				}

				if (item != null)
				{
					if (item.stopFlag == true)
					{
						NORMETOWaitHandle.Set(item.waitForResult_waitHandle);
						return;
					}
					stopwatch.Start();

					try
					{
						data.taskAction_queueBased.Invoke(data, item);
					}
					catch (Exception ex)
					{
						StringBuilder sb = new StringBuilder();
						sb.Append(GetType().ToString()).Append(NORMETOStackTrace.getTypeAndMethodStr()).Append(NORMETO_System_Exception.Methods.printMessage(ex, newLineAtTheFront: false));
						normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, sb.ToString(), isError: true);
					}
					finally
					{
						stopwatch.Stop();
						timesToCompleteQueueItems.Enqueue(stopwatch.ElapsedTicks);
						stopwatch.Reset();

						NORMETOWaitHandle.Set(item.waitForResult_waitHandle);

                        Interlocked.Decrement(ref currentTotalQueueCount);
                        Interlocked.Increment(ref queueCompleteCount);

                    }
				}
			}
		}

		/// <summary>
		/// In queue mode it reports only items still waiting in a queue, so a worker busy with its
		/// last dequeued item does not count. In per-task mode it checks a snapshot; a job is idle
		/// once its wrapper has started and has no live thread, and an empty list is not busy.
		/// </summary>
		public bool isBusy()
		{
			bool busy = false;

			if (queueType != null)
			{
				if (!NORMETOArray.NotNullOrEmpty(runningTaskDataArr))
					return false;

				for (int q = 0; q < runningTaskDataArr.Length; q++)
                {
					NORMETOTaskData runningData = runningTaskDataArr[q];
					if (runningData.queueType.Value.Equals(ThreadWrapper.QueueType.Queue))
                    {
						if (runningData.queue != null && runningData.queue.Count > 0)
							return true;
					}
					else if (runningData.queueType.Value.Equals(ThreadWrapper.QueueType.RingBuffer))
                    {
						if (runningData.ringBuffer != null && runningData.ringBuffer.GetLength() != 0)
							return true;
					}
				}
			}
			else
			{
				List<NORMETOTaskData> runningTaskDatas_copy = null;
				lock (runningTaskDataList_lockObj)
				{
					runningTaskDatas_copy = ValneVo.getNewList(runningTaskDataList);
				}

				if (!ValneVo.NotNullOrEmpty(runningTaskDatas_copy))
					return false;
				for (int i = 0; i < runningTaskDatas_copy.Count; i++)
				{
					NORMETOTaskData runningWrap = runningTaskDatas_copy[i];
					ThreadWrapper runningThreadWrap = runningWrap.threadWrap;

					if (runningThreadWrap.started == true &&
						(runningThreadWrap.thread == null || (runningThreadWrap.thread != null && !runningThreadWrap.thread.IsAlive)))
						continue;

					busy = true;
					break;
				}
			}
			return busy;
		}

		/// <summary>
		/// Waits on each tracked job's completion handle in turn; jobs started without
		/// waitForResult or addCompletionWaitHandle have none and are skipped.
		/// </summary>
		public void waitUntilComplete()
		{
			List<NORMETOTaskData> runningTaskDatas_copy = null;
			lock (runningTaskDataList_lockObj)
			{
				runningTaskDatas_copy = ValneVo.getNewList(runningTaskDataList);
			}

			for (int i = 0; i < runningTaskDatas_copy.Count; i++)
			{
				NORMETOTaskData runningWrap = runningTaskDatas_copy[i];
				if (runningWrap.threadWrap != null && runningWrap.threadWrap.waitForResult_waitHandle != null)
					runningWrap.threadWrap.waitForResult_waitHandle.WaitOne();
			}
		}
		/// <summary>
		/// Loops until isBusy is false, data is cancelled, or data's tracker holds a fatal error.
		/// In per-task mode each pass waits for the CountDown to drop. In queue mode it sleeps one
		/// second when estimated throughput trails the backlog. For example, an average of
		/// 2,000,000 ticks with 4 workers gives 10,000,000 / 2,000,000 × 4 = 20 items per second,
		/// so 50 queued items trigger a sleep.
		/// </summary>
		public void waitUntilComplete<T>(T data) where T : NORMETOTaskData
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			while (true)
			{
				if (data != null && ThreadWrapper.cancelled(data.threadWrap))
					return;

				if (started == false)
					startedWaitHandle.WaitOne();

				if (queueType == null)
				{
					if (countDown != null)
						countDown.WaitDecrement();
				}
				else
				{
					long avg = timesToCompleteQueueItems.getAverageValue_long();
					if (avg > 0)
					{
						double itemCountPerSec = 10000000d / avg * runningTaskDataArr.Length;
						long currQueueCount = currentTotalQueueCount;
						if (itemCountPerSec < currQueueCount)
							Thread.Sleep(1000);
					}
				}

				if (isBusy() == false || (data != null && data.errorTracker.ContainsFatalError))
					break;
			}
			if (stopwatch.IsRunning)
				stopwatch.Stop();
		}

		/// <summary>
		/// Does nothing for a null task.
		/// </summary>
		public static void stop(
			NORMETOTask task,
			EventHandler<ThreadCanceler_EventArgs> eh
		)
		{
			if (task == null)
				return;

			task.stop(eh);
		}
		/// <summary>
		/// Queue mode pushes stop items first and then cancels each worker's wrapper; per-task mode
		/// cancels each tracked job under the lock. With eh, a ThreadCanceler gets all these
		/// wrappers and reports through eh. Exceptions are swallowed.
		/// </summary>
		public void stop(EventHandler<ThreadCanceler_EventArgs> eh = null)
		{
			try
			{
				List<ThreadWrapper> threadWrapsList = null;

				if (queueType != null)
				{
					stop_queueBased(true);

					if (NORMETOArray.NotNullOrEmpty(runningTaskDataArr))
					{
						for (int q = 0; q < runningTaskDataArr.Length; q++)
						{
							NORMETOTaskData runningData = runningTaskDataArr[q];

							ThreadWrapper.cancel(runningData.threadWrap, false);
							ValneVo.Add(ref threadWrapsList, runningData.threadWrap);
						}
					}
				}
				else
				{
					lock (runningTaskDataList_lockObj)
					{
						if (ValneVo.NotNullOrEmpty(runningTaskDataList))
						{
							foreach (NORMETOTaskData taskData in runningTaskDataList)
							{
								ThreadWrapper.cancel(taskData.threadWrap, false);
								ValneVo.Add(ref threadWrapsList, taskData.threadWrap);
							}
						}
					}
				}

				if (eh != null)
				{
					ThreadCanceler tc = new ThreadCanceler(
						threadWrapsList,
						eh,
						waitForResult: true
					);
					tc.startCancel();
				}
			}
			catch (Exception) { }
		}
		/// <summary>
		/// With force, pending items are cleared so the stop item is next; without it, each worker
		/// finishes its backlog before stopping. The handles are opened afterwards so blocked
		/// waiters and throttled producers are released.
		/// </summary>
		public void stop_queueBased(bool force)
		{
			try
			{
				if (
					queueType != null
					&& NORMETOArray.NotNullOrEmpty(runningTaskDataArr)
				)
				{
                    for (int q = 0; q < runningTaskDataArr.Length; q++)
					{
                        NORMETOTaskData runningData = runningTaskDataArr[q];
                        if(runningData.queueType != null)
						{
							lock (runningData.queueBasedLock)
							{
								if (runningData.queueType.Value.Equals(ThreadWrapper.QueueType.Queue))
								{
									if (force)
										runningData.queue.Clear();
									runningData.queue.Enqueue(new QueueItem(true));
								}
								else if (runningData.queueType.Value.Equals(ThreadWrapper.QueueType.RingBuffer))
								{
									if (force)
										runningData.ringBuffer.Clear();
									runningData.ringBuffer.Enqueue(new QueueItem(true));
								}
								Monitor.Pulse(runningData.queueBasedLock);
							}
						}
					}
				}
			}
			catch (Exception) { }

			NORMETOWaitHandle.Set(startedWaitHandle); //Just in case
			started = true; //Just in case

			NORMETOWaitHandle.Set(maxQueueSizeWaitHandle); //Just in case waiting
		}
	}
}
