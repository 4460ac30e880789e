/*
 * Runs caller-supplied actions in one of three ways: inline on the caller's thread, as single jobs
 * on a thread pool, or as a fixed set of long-lived pooled workers that each drain their own queue
 * or ring buffer. In one-off mode, runTask records each NORMETOTaskData in a locked list and
 * enqueues runThread on a pool. A shared countdown and per-task wait handles let waitUntilComplete
 * block and report progress. In queue mode, runTask_queueBased must run first to create one cloned
 * task per worker; enqueueTask_queueBased then spreads items round-robin across them and
 * runFromQueue consumes them using Monitor wait and pulse.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using VelteRix;


namespace normeto.opti.utilities {
	/// <summary>
	/// One instance holds the state for both modes. A null queueType marks one-off mode, and most
	/// methods branch on it.
	/// </summary>
	public class NORMETOTask : IDisposable {
		/// <summary>
		/// Entries are added by runTask and removed by runComplete only in one-off mode. Readers
		/// copy the list under the lock before iterating it.
		/// </summary>
		public List<NORMETOTaskData> runningTaskDataList = null; 		//Multiple threads writing to this. Use lock(runningTaskDataList_lockObj).
		private readonly object runningTaskDataList_lockObj = new object();
		/// <summary>
		/// Raised by runComplete only when queueType is null, so queue-mode items never count here.
		/// </summary>
		private long completedTaskCount = 0;
		public long TotalTaskCount {
			get { return Interlocked.Read(ref totalTaskCount); }
		}
		public long CompletedTaskCount {
			get { return Interlocked.Read(ref completedTaskCount); }
		}
		/// <summary>
		/// Raised once per asynchronous runTask call; inline runs are not counted.
		/// </summary>
		long totalTaskCount = 0;
		/// <summary>
		/// One entry per queue worker, built by the first runTask_queueBased call. Later calls
		/// reuse the existing workers.
		/// </summary>
		public NORMETOTaskData[] runningTaskDataArr = null;
		public bool willWaitOn = false;
		/// <summary>
		/// Source of wrapper ids, incremented atomically, so ids assigned by this instance start at
		/// 1 and never repeat.
		/// </summary>
		private long idCount = 0;
		/// <summary>
		/// Set together with startedWaitHandle. waitUntilComplete blocks on the handle until this
		/// flag turns true.
		/// </summary>
		private bool started = false;
		private WaitHandle startedWaitHandle = null;
		/// <summary>
		/// Created lazily at zero. Add is called once per pooled job or worker, and runThread
		/// signals it once when each ends.
		/// </summary>
		private CountDown_ThreadSafe countDown = null;
		public CountDown_ThreadSafe CountDownProp {
			get { return countDown; }
		}
		/// <summary>
		/// Counts items finished by workers, including items whose action threw. It is the progress
		/// numerator in queue mode.
		/// </summary>
		private int queueCompleteCount = 0;
		/// <summary>
		/// Counts items accepted by enqueueTask_queueBased. It is the progress denominator when no
		/// expected total is given.
		/// </summary>
		private long totalQueuedCount = 0;
		private int? expectedTotalQueueCount = null;
		public QueueType? queueType = null;
		/// <summary>
		/// Round-robin cursor over runningTaskDataArr. It starts at -1 so the first Increment
		/// yields index 0.
		/// </summary>
		private long currRunningTaskDataArrIndex = -1;
		private WaitHandle cancelWaitHandle = null;
		private int? maxThreadCount = null;
		/// <summary>
		/// Holds items enqueued but not yet finished: raised after each enqueue and lowered after
		/// each item runs. Stop items are never counted.
		/// </summary>
		private int currentTotalQueueCount = 0;
		public int CurrentTotalQueueCount {
			get { return currentTotalQueueCount; }
		}
		/// <summary>
		/// Signalled while the backlog is within maxQueueSizeWait and reset when an enqueue pushes
		/// it over. Callers get it back through the ref parameter of runTask_queueBased.
		/// </summary>
		public WaitHandle maxQueueSizeWaitHandle = null;
		private int? maxQueueSizeWait = null;
		/// <summary>
		/// Recent per-item Stopwatch durations. Their average paces the polling loop in
		/// waitUntilComplete.
		/// </summary>
		private Queue_ThreadSafe<long> timesToCompleteQueueItems = null;
    
    
		public NORMETOTask() : this(false) {}
		public NORMETOTask(bool willWaitOn) {
			this.willWaitOn = willWaitOn;
			runningTaskDataList = new List<NORMETOTaskData>();
			// Starts unsignalled, so waitUntilComplete blocks until a pooled run, queue setup or
			// stop signals it.
			startedWaitHandle = new ManualResetEvent(false);
		}
		public void Dispose() {
      // Stopping first pushes stop items and cancels wrappers before the handles they may touch
      // are disposed.
      stop();
			NORMETOWaitHandle.Dispose(startedWaitHandle);
			started = true;
			NORMETOWaitHandle.Dispose(maxQueueSizeWaitHandle);
			NORMETOWaitHandle.Dispose(cancelWaitHandle);
			BasicUtilities.Dispose(countDown);
		}
		public void runTask(NORMETOTaskData data) { runTask(data, null, false, null, false, false); }
		public void runTask(NORMETOTaskData data, ThreadWrapper runningBwWrap) { runTask(data, runningBwWrap, false, null, false, false); }
		public void runTask(NORMETOTaskData data, bool cancelOther) { runTask(data, null, cancelOther, null, false, false); }
		/// <summary>
		/// Synchronous data runs on the caller's thread and reuses runningThreadWrap when one is
		/// given. Asynchronous data always gets a new wrapper bound to countDown, is listed and
		/// counted, and is handed to a pool. Its completion and cleanup happen later in runThread.
		/// </summary>
		public void runTask(NORMETOTaskData data, ThreadWrapper runningThreadWrap, bool cancelOther, NORMETOThreadPool threadPool = null, bool waitForResult = false, bool addCompletionWaitHandle = false) {
			// Null data is ignored without error.
			if(data == null) { return; }
			// Cancels every wrapper already listed before the new task is added, but does not wait
			// for them to end.
			if(cancelOther) {
				lock(runningTaskDataList_lockObj) {
					if(ValneVo.NotNullOrEmpty(runningTaskDataList)) {
						foreach(var taskData in runningTaskDataList) {
							ThreadWrapper.cancel(taskData.threadWrap, false);
						}
					}
				}
			}
      // On the inline path, run catches the action's exceptions. An exception thrown by
      // taskCompleted, however, reaches the caller directly.
      if(!data.async) {
        ThreadWrapper t = null;
        if(runningThreadWrap != null) {
          t = runningThreadWrap;
        } else {
          t = new ThreadWrapper(ThreadWrapper.Type.Synchronous, null);
					t.parentThreadBwWrap = data.parentThreadWrap;
					t.id = Interlocked.Increment(ref idCount);
        }
        data.threadWrap = t;
        lock(runningTaskDataList_lockObj) {
          ValneVo.Add(ref runningTaskDataList, data);
        }
        run(data);
				if(data.taskCompleted != null) {
					data.taskCompleted.Invoke(data);
				}
      } else {
        // Every pooled job across all runTask calls shares this one countdown.
        if(countDown == null) { countDown = new CountDown_ThreadSafe(0); }
        // The count is raised before the job is enqueued, so a fast job's Signal in runThread
        // cannot reach the countdown before its Add.
        countDown.Add();            //First thread always considered to be started.
				// Releases any waitUntilComplete call that is blocked on the started handle.
				NORMETOWaitHandle.Set(startedWaitHandle);
				started = true;
        ThreadWrapper.Type threadType = ThreadWrapper.Type.Asynchronous;
        ThreadWrapper t = new ThreadWrapper(threadType, countDown);
				t.parentThreadBwWrap = data.parentThreadWrap;
				// The handle exists only when someone may wait on it. runThread sets it in its
				// finally block, and the parameterless waitUntilComplete waits only on tasks that
				// have one.
				if(waitForResult || addCompletionWaitHandle) { t.waitForResult_waitHandle = new ManualResetEvent(false); }
				data.threadWrap = t;
        t.id = Interlocked.Increment(ref idCount);
        lock(runningTaskDataList_lockObj) {
          ValneVo.Add(ref runningTaskDataList, data);
        }
				Interlocked.Increment(ref totalTaskCount);
        TaskQueueItem tqi = new TaskQueueItem();
				tqi.taskData = data;
        // runThread checks that it receives the TaskQueueItem itself, with NORMETOTaskData in
        // taskData.
        tqi.taskAction.Add(runThread);
				// Without an explicit pool, notBackground picks between the two shared main pools.
				if(threadPool == null) {
					if(!data.notBackground) {
						threadPool = NORMETOThreadPool.MainThreadPool_isBackground;
					} else {
						threadPool = NORMETOThreadPool.MainThreadPool_notBackground;
					}
				}
        threadPool.enqueueTask(tqi);
				// Blocks the caller until the job's finally block sets its handle, or until the
				// parent wrapper's cancel handle fires first.
				if(waitForResult) {
					List<WaitHandle> waitHandleList = null;
					ValneVo.Add(ref waitHandleList, t.waitForResult_waitHandle);
					if(t.parentThreadBwWrap != null) { ValneVo.Add(ref waitHandleList, t.parentThreadBwWrap.cancelWaitHandle); }
					NORMETOWaitHandle.WaitAny(waitHandleList);
				}
      }
    }
		public void runTask_queueBased(NORMETOTaskData data, int? expectedTotalQueueCount, WaitHandle cancelWaitHandle, int? maxThreadCount = null) {
			// Passes the field maxQueueSizeWaitHandle by ref with a null maxQueueSizeWait, so the
			// backpressure handle is left as it is. The local cancelWaitHandle copy is stored in
			// the field but not returned.
			runTask_queueBased(data, QueueType.Queue, ref cancelWaitHandle, ref maxQueueSizeWaitHandle, maxThreadCount, null, null, expectedTotalQueueCount);
		}
		public void runTask_queueBased(NORMETOTaskData data, QueueType queueType, ref WaitHandle cancelWaitHandle, ref WaitHandle maxQueueSizeWaitHandle, int? maxThreadCount, int? maxQueueSizeWait, int? maxQueueSize, int? expectedTotalQueueCount, NORMETOThreadPool threadPool = null) {
			// A reused cancel handle is reset so that a cancellation from an earlier run does not
			// stop the new one. run sets this handle after an error.
			if(cancelWaitHandle == null) {
				cancelWaitHandle = new ManualResetEvent(false);
			} else {
				NORMETOWaitHandle.Reset(cancelWaitHandle);
			}
			// A ring buffer needs a positive capacity. For example, maxQueueSize 0 or null falls
			// back to a plain Queue.
			if(queueType == QueueType.RingBuffer && (maxQueueSize == null || maxQueueSize < 1)) {
				queueType = QueueType.Queue;
			}
      this.queueType = queueType;
			this.cancelWaitHandle = cancelWaitHandle;
      this.maxQueueSizeWaitHandle = maxQueueSizeWaitHandle;
			this.maxThreadCount = maxThreadCount;
			this.maxQueueSizeWait = maxQueueSizeWait;
			this.expectedTotalQueueCount = expectedTotalQueueCount;
			// Worker count: for example, 8 processors with maxThreadCount 3 gives 3 workers, and
			// maxThreadCount 0 or null gives 8.
			int count = System.Environment.ProcessorCount;
			if(this.maxThreadCount != null && this.maxThreadCount > 0) { count = (int)this.maxThreadCount; }
			if(threadPool == null) {
				if(!data.notBackground) {
					threadPool = NORMETOThreadPool.MainThreadPool_isBackground;
				} else {
					threadPool = NORMETOThreadPool.MainThreadPool_notBackground;
				}
			}

			// The countdown is created here too, but in queue mode waitUntilComplete polls isBusy
			// instead of waiting on it.
			if(countDown == null) { countDown = new CountDown_ThreadSafe(0); }
			NORMETOWaitHandle.Set(startedWaitHandle);
      started = true;
      // A negative limit keeps the handle signalled, meaning no throttling. Otherwise the handle's
      // state follows the current backlog. A null limit leaves the handle untouched and does not
      // write it back.
      if(this.maxQueueSizeWait != null) {
        if(this.maxQueueSizeWait < 0) {
          if(this.maxQueueSizeWaitHandle == null) {
            this.maxQueueSizeWaitHandle = new ManualResetEvent(true);
          } else {
            NORMETOWaitHandle.Set(this.maxQueueSizeWaitHandle);
          }
        } else {
          if(currentTotalQueueCount > this.maxQueueSizeWait) {
            if(this.maxQueueSizeWaitHandle == null) {
              this.maxQueueSizeWaitHandle = new ManualResetEvent(false);
            } else {
              NORMETOWaitHandle.Reset(this.maxQueueSizeWaitHandle);
            }
          } else {
            if(this.maxQueueSizeWaitHandle == null) {
              this.maxQueueSizeWaitHandle = new ManualResetEvent(true);
            } else {
              NORMETOWaitHandle.Set(this.maxQueueSizeWaitHandle);
            }
          }
        }
        // Hands the possibly new handle back to the caller's ref argument.
        maxQueueSizeWaitHandle = this.maxQueueSizeWaitHandle;
      }
			// Workers are built only on the first call. Later calls change the settings but keep
			// the existing workers, whose queues keep the type chosen when they were created.
			if(runningTaskDataArr == null) {
				runningTaskDataArr = new NORMETOTaskData[count];
				for(int i = 0; i < runningTaskDataArr.Length; i++) {
					// One count per worker. runThread signals it when that worker's loop ends.
					countDown.Add();
					// MemberwiseClone is shallow, so every worker shares the prototype's
					// errorTracker, delegate collections and argument. Each clone then gets its
					// own lock, queue and wrapper.
					NORMETOTaskData t = runningTaskDataArr[i] = data.clone_derived();
					t.queueBased = true;
					t.queueBasedLock = new object();
					if(this.queueType == QueueType.Queue) {
					  t.queueType = ThreadWrapper.QueueType.Queue;
					  t.queue = new Queue_Custom<QueueItem>();
					} else if(this.queueType == QueueType.RingBuffer) {
					  t.queueType = ThreadWrapper.QueueType.RingBuffer;
					  t.ringBuffer = new RingBuffer_ThreadSafe<QueueItem>((uint)maxQueueSize);
					}
					// Each worker has its own wrapper, so stop can cancel workers one by one.
					ThreadWrapper cBwWrap = new ThreadWrapper(ThreadWrapper.Type.Asynchronous, countDown);
					cBwWrap.parentThreadBwWrap = t.parentThreadWrap;
					t.threadWrap = cBwWrap;
					cBwWrap.id = Interlocked.Increment(ref idCount);
					TaskQueueItem tqi = new TaskQueueItem();
					tqi.taskData = t;
					tqi.taskAction.Add(runThread);
					threadPool.enqueueTask(tqi);
				}
			}
			// Replaced on every call, with room for ten timings per worker.
			timesToCompleteQueueItems = new Queue_ThreadSafe<long>(count * 10);
		}
    /// <summary>
    /// Requires runningTaskDataArr, which only runTask_queueBased creates. A null item does
    /// nothing.
    /// </summary>
    public void enqueueTask_queueBased(NORMETOTaskData data, QueueItem item, bool waitForResult = false) {
      if(item != null) {
        // Created before enqueueing so the worker can always find the handle it must set.
        if(waitForResult) { item.waitForResult_waitHandle = new ManualResetEvent(false); }
				// Items with stopFlag are not queued here; stop_queueBased queues the stop items.
				if(!item.stopFlag) {
					long index = -1;
					// Concurrent callers may push the cursor past the end. The caller that sees
					// this resets it to -1 and increments again, retrying until it holds a valid
					// index. For example, with 3 workers and the cursor at 2, Increment gives 3,
					// the reset gives -1, and the next Increment gives 0.
					do {
						index = Interlocked.Increment(ref currRunningTaskDataArrIndex);
						if(index >= runningTaskDataArr.Length) {
							index = Interlocked.Exchange(ref currRunningTaskDataArrIndex, -1);           //Reset.
							index = Interlocked.Increment(ref currRunningTaskDataArrIndex);
						}
					} while(index < 0 || index >= runningTaskDataArr.Length);
					NORMETOTaskData d = runningTaskDataArr[index];
					// This is the same monitor the worker waits on, so the Pulse inside the lock
					// wakes it once the lock is released.
					lock(d.queueBasedLock) {									//Force no other thread within the current NORMETOTask instance enqueue at same time.
						if(d.queueType == ThreadWrapper.QueueType.Queue) {
							d.queue.Enqueue(item);
						} else if(d.queueType == ThreadWrapper.QueueType.RingBuffer) {
							d.ringBuffer.Enqueue(item);
						}
						// The +1 counts the item just added before the counter is raised. For
						// example, with a limit of 4 and 4 pending items, 5 > 4 resets the handle.
						if(maxQueueSizeWaitHandle != null && maxQueueSizeWait != null && currentTotalQueueCount + 1 > maxQueueSizeWait) {
							NORMETOWaitHandle.Reset(maxQueueSizeWaitHandle);
						}
						Monitor.Pulse(d.queueBasedLock);
					}
					Interlocked.Increment(ref currentTotalQueueCount);
					Interlocked.Increment(ref totalQueuedCount);
				}
      }
			// Waits for this item's handle, or for the task-wide cancel handle that run sets after
			// an error.
			if(item != null & waitForResult) {
				List<WaitHandle> waitHandleList = null;
				ValneVo.Add(ref waitHandleList, item.waitForResult_waitHandle);
				ValneVo.Add(ref waitHandleList, cancelWaitHandle);
				NORMETOWaitHandle.WaitAny(waitHandleList);
			}
    }
		/// <summary>
		/// Pool entry point. It runs the task, then taskCompleted, then runComplete, each in its
		/// own catch so one failure does not skip the others. The finally block always sets the
		/// completion handle and signals the countdown, so waiters are released even after an
		/// error.
		/// </summary>
		private void runThread(object arg) {
      // Only TaskQueueItem arguments carrying NORMETOTaskData are accepted. Anything else throws.
      if(arg == null || !(arg is TaskQueueItem)) { throw new Exception(); }
			TaskQueueItem tqi = (TaskQueueItem)arg;
      if(tqi.taskData == null || !(tqi.taskData is NORMETOTaskData)) { throw new Exception(); }
			NORMETOTaskData taskData = (NORMETOTaskData)tqi.taskData;
			try {
				try {
					run(taskData);
				} catch(Exception e) {
					taskData.errorTracker.addStr(VelteRix.NORMETO_System_Exception.printMessage(e, false), true);
				}
				try {
					if(taskData.taskCompleted != null) { taskData.taskCompleted.Invoke(taskData); }
				} catch(Exception e) {
					taskData.errorTracker.addStr(VelteRix.NORMETO_System_Exception.printMessage(e, false), true);
				}
				try {
					runComplete(taskData);
				} catch(Exception e) {
					taskData.errorTracker.addStr(VelteRix.NORMETO_System_Exception.printMessage(e, false), true);
				}
			} finally {
				if(taskData.threadWrap != null) { NORMETOWaitHandle.Set(taskData.threadWrap.waitForResult_waitHandle); }
				if(countDown != null) { countDown.Signal(); }
			}
		}
		/// <summary>
		/// Only one-off mode counts the completion and removes the task from the list. Queue
		/// workers stay in runningTaskDataArr.
		/// </summary>
		private void runComplete(NORMETOTaskData wrap) {
      if(queueType == null) {
        Interlocked.Increment(ref completedTaskCount);
				if(wrap.threadWrap != null) {
					lock(runningTaskDataList_lockObj) {
						ValneVo.RemoveReference(runningTaskDataList, wrap);
					}
				}
			}
		}
		/// <summary>
		/// Dispatches either to the task's action or to the worker loop. An exception, or a fatal
		/// error already in the tracker, sets the shared cancel handle and cancels this task's
		/// wrapper.
		/// </summary>
		private void run(NORMETOTaskData data) {
			bool err = false;
			try {
				// queueBased is set by the queue-based constructor and on every worker clone.
				if(!data.queueBased) {
					data.taskAction.Invoke(data);
				} else {
					runFromQueue(data);
				}
			} catch(Exception e) {
				err = true;
				StringBuilder sb = new StringBuilder();
				sb.Append(VelteRix.NORMETO_System_Exception.printMessage(e, false));
				NORMETOErrorTracker.addStr(ref data.errorTracker, sb.ToString(), true);
				NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
			}
			if(err || NORMETOErrorTracker.containsFatalError(data.errorTracker)) {
				NORMETOWaitHandle.Set(cancelWaitHandle);
				data.threadWrap.cancel(false);
			}
		}
		/// <summary>
		/// Worker loop that blocks until its own queue has an item. It ends only on cancellation or
		/// a stop item; action exceptions are recorded and the loop continues.
		/// </summary>
		protected void runFromQueue(NORMETOTaskData data) {
			Stopwatch timer = new Stopwatch();
			while(true) {
				QueueItem item = null;
				if(data.queueType == ThreadWrapper.QueueType.Queue) {
					lock(data.queueBasedLock) {
						// Wait sits in a loop because the count must be checked again after each
						// wake-up before dequeueing.
						while(data.queue.Count == 0) {
							Monitor.Wait(data.queueBasedLock);				//Also releases lock
						}
						item = data.queue.Dequeue();
					}
				} else if(data.queueType == ThreadWrapper.QueueType.RingBuffer) {
					lock(data.queueBasedLock) {
						while(data.ringBuffer.GetLength() == 0) {
							Monitor.Wait(data.queueBasedLock);				//Also releases lock
						}
						item = data.ringBuffer.Dequeue();
					}
				}
				// Backpressure is released once the backlog minus this item drops below the limit.
				// For example, with a limit of 4 and 4 pending items, 3 < 4 sets the handle. The
				// counter itself falls only after the item runs.
				if(maxQueueSizeWaitHandle != null && maxQueueSizeWait != null && currentTotalQueueCount - 1 < maxQueueSizeWait) {
					NORMETOWaitHandle.Set(maxQueueSizeWaitHandle);
        }
				// Cancellation is noticed only after a dequeue, which is why stop_queueBased also
				// pushes a stop item. The dequeued item's waiter is released so it does not hang.
				if(ThreadWrapper.cancelled(data.threadWrap)) {
					if(item != null) { NORMETOWaitHandle.Set(item.waitForResult_waitHandle); }
					break;
				}
				if(item == null) {
					continue;
				}
				// A stop item releases its waiter and ends the loop without touching the backlog
				// counters.
				if(item.stopFlag) {
					NORMETOWaitHandle.Set(item.waitForResult_waitHandle);
					break;
				}

				timer.Start();
				try {
					// Exceptions go into the errorTracker that all clones share. run checks it for
					// fatal errors only after this loop returns.
					data.taskAction_queueBased.Invoke(data, item);
				} catch(Exception e) {
					StringBuilder sb = new StringBuilder();
					sb.Append(this.GetType().ToString()).Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append(VelteRix.NORMETO_System_Exception.printMessage(e, false));
					NORMETOErrorTracker.addStr(ref data.errorTracker, sb.ToString(), true);
					NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
				} finally {
					timer.Stop();
					// Every item's duration is recorded, even when its action threw.
					timesToCompleteQueueItems.Enqueue(timer.ElapsedTicks);
					timer.Reset();
					if(item != null) { NORMETOWaitHandle.Set(item.waitForResult_waitHandle); }
					// The backlog drops and completions rise whether or not the action succeeded.
					Interlocked.Decrement(ref currentTotalQueueCount);
					Interlocked.Increment(ref queueCompleteCount);
				}
			}
		}
		/// <summary>
		/// In queue mode, this reports busy only while some worker queue holds items, stop items
		/// included. An item being processed has already been dequeued, so a worker on its last
		/// item reads as idle. In one-off mode, a task counts as busy if its wrapper has not
		/// started or its thread is still alive.
		/// </summary>
		public bool isBusy() {
			bool isBusy = false;
			if(queueType != null) {
				/* Queue based */				/* currentTotalQueueCount is not good for this type of checking. */
				if(!NORMETOArray.NotNullOrEmpty(runningTaskDataArr)) { return false; }
				for(int i = 0; i < runningTaskDataArr.Length; i++) {
					NORMETOTaskData data = runningTaskDataArr[i];
					if(data.queueType == ThreadWrapper.QueueType.Queue) {
						if(data.queue != null && data.queue.Count > 0) { return true; }
					} else if(data.queueType == ThreadWrapper.QueueType.RingBuffer) {
						if(data.ringBuffer != null && data.ringBuffer.GetLength() != 0) { return true; }
					}
				}
			} else {
				// Works on a snapshot so the lock is not held while wrappers are inspected.
				List<NORMETOTaskData> newRunningTaskDataList = null;
				lock(runningTaskDataList_lockObj) {																	//Like QT automatic reentrant, the same thread can access the resource inside.
					newRunningTaskDataList = ValneVo.getNewList(runningTaskDataList);
				}
				if(!ValneVo.NotNullOrEmpty(newRunningTaskDataList)) { return false; }
				for(int i = 0; i < newRunningTaskDataList.Count; i++) {
					NORMETOTaskData data = newRunningTaskDataList[i];
					ThreadWrapper wrap = data.threadWrap;
          if(wrap.started && (wrap.thread == null || (wrap.thread != null && !wrap.thread.IsAlive))) {
            continue;
					} else {
						isBusy = true;
						break;
					}
				}
			}
			return isBusy;
		}
    /// <summary>
    /// Waits on the completion handles of tasks listed at the time of the call. Tasks without a
    /// handle, such as inline runs or pooled runs created without waitForResult or
    /// addCompletionWaitHandle, are skipped, and tasks added later are not awaited.
    /// </summary>
    public void waitUntilComplete() {
      List<NORMETOTaskData> runningTaskDataList_copy = null;
      lock(runningTaskDataList_lockObj) {
				runningTaskDataList_copy = ValneVo.getNewList(runningTaskDataList);		//Copy to avoid collection modified exception, 'runningTaskDataList' may get modified during iteration.
      }
      for(int i = 0; i < runningTaskDataList_copy.Count; i++) {
        NORMETOTaskData data = runningTaskDataList_copy[i];
				if(data.threadWrap != null && data.threadWrap.waitForResult_waitHandle != null) { NORMETOWaitHandle.WaitOne(data.threadWrap.waitForResult_waitHandle); }
			}
		}
    /// <summary>
    /// Polls until isBusy is false or data's tracker holds a fatal error, and returns early if
    /// data's wrapper is cancelled. Progress is logged to progTrack at most once per second. It
    /// first waits for the started handle, then either waits on the countdown or sleeps based on
    /// measured throughput.
    /// </summary>
    public void waitUntilComplete<T>(T data, bool log, ProgressTracker progTrack) where T : NORMETOTaskData {
      string tempStr = null;
      long lastCompletedCount = 0;
      long lastTotalCount = 0;
      Stopwatch swLogTime = new Stopwatch();
      swLogTime.Start();
      do {
        if(data != null && ThreadWrapper.cancelled(data.threadWrap)) { return; }
        if(log && progTrack != null && swLogTime.ElapsedMilliseconds >= 1000) {
          long currentCount = 0;
          long totalCount = 0;
          if(queueType == null) {
            currentCount = CompletedTaskCount;
            totalCount = TotalTaskCount;
          } else {
            currentCount = queueCompleteCount;
            // The total is the expected count when positive, otherwise the number queued so far,
            // otherwise 0.
            if(expectedTotalQueueCount != null && expectedTotalQueueCount > 0) { totalCount = (int)expectedTotalQueueCount; } else if(totalQueuedCount > 0) { totalCount = totalQueuedCount; }
          }
          long increment = 0;
          // When the total changes, TotalActions is replaced and the whole completed count is
          // added. For example, when the total moves from 10 to 12 with 7 done, the increment is
          // 7. Otherwise only the delta is added, so 7 then 9 gives 2.
          if(lastTotalCount != totalCount) {
            progTrack.TotalActions = (int)totalCount;
            increment = currentCount;
          } else {
            increment = currentCount - lastCompletedCount;
          }
          lastCompletedCount = currentCount;
          lastTotalCount = totalCount;
          tempStr = NORMETOStackTrace.getTypeAndMethodStr(true) + currentCount + " of " + totalCount + " tasks complete";
          progTrack.addLog(tempStr);
          swLogTime.Restart();
          progTrack.incrementAction((int)increment);
        }
				if(!started) { NORMETOWaitHandle.WaitOne(startedWaitHandle); }
				if(queueType == null) {												//Count Down.
					// Each pass waits on the countdown that runThread signals as jobs end, then
					// checks isBusy again.
					if(countDown != null) { countDown.WaitDecrement(); }
        } else {
          long averageTime = timesToCompleteQueueItems.getAverageValue_long();
          if(averageTime > 0) {
            // For example, an average of 2,000,000 ticks per item with 4 workers gives 5 × 4 = 20
            // items per second. A backlog of 50 exceeds that, so the loop sleeps one second;
            // otherwise it loops again at once.
            double numItemsPerSec = 10000000.0 / averageTime * runningTaskDataArr.Length;
            long remainingNumItems = currentTotalQueueCount;
            bool withinOneSec = numItemsPerSec < remainingNumItems;
            if(withinOneSec) { Thread.Sleep(1000); }
          }
				}
      } while(isBusy() && (data == null || !data.errorTracker.ContainsFatalError));

      if(swLogTime.IsRunning) { swLogTime.Stop(); }
		}

		/// <summary>
		/// Null-safe wrapper for the instance stop.
		/// </summary>
		public static void stop(NORMETOTask task, EventHandler<ThreadCanceler_EventArgs> eh) {
			if(task == null) { return; }
			task.stop(eh);
		}
		/// <summary>
		/// In queue mode, stop items are pushed before the workers are cancelled, so each blocked
		/// worker wakes and sees the cancellation. In one-off mode, every listed wrapper is
		/// cancelled. With eh, a ThreadCanceler receives the collected wrappers. Exceptions are
		/// discarded.
		/// </summary>
		public void stop(EventHandler<ThreadCanceler_EventArgs> eh = null) {
			try {
        List<ThreadWrapper> threadWrapList = null;
				if(queueType != null) {
					stop_queueBased(true);
					if(NORMETOArray.NotNullOrEmpty(runningTaskDataArr)) {
						for(int i = 0; i < runningTaskDataArr.Length; i++) {
							NORMETOTaskData data = runningTaskDataArr[i];
							ThreadWrapper.cancel(data.threadWrap, false);
							ValneVo.Add(ref threadWrapList, data.threadWrap);
						}
					}
				} else {
					lock(runningTaskDataList_lockObj) {
						if(ValneVo.NotNullOrEmpty(runningTaskDataList)) {
							foreach(var taskData in runningTaskDataList) {
								ThreadWrapper.cancel(taskData.threadWrap, false);
								ValneVo.Add(ref threadWrapList, taskData.threadWrap);
							}
						}
					}
				}
				if(eh != null) {
					ThreadCanceler ts = new ThreadCanceler(threadWrapList, eh, true);
					ts.startCancel();
				}
			} catch(Exception) { }
		}
		/// <summary>
		/// With force, pending items are cleared so the stop item is next. Without force, workers
		/// finish their backlog first. Afterwards the started and backpressure handles are
		/// signalled so no waiter stays blocked.
		/// </summary>
		public void stop_queueBased(bool force) {
			try {
				if(queueType != null && NORMETOArray.NotNullOrEmpty(runningTaskDataArr)) {
					for(int i = 0; i < runningTaskDataArr.Length; i++) {
						NORMETOTaskData data = runningTaskDataArr[i];
						if(data.queueType != null) {
							lock(data.queueBasedLock) {
								if(data.queueType == ThreadWrapper.QueueType.Queue) {
									if(force) { data.queue.Clear(); }
									data.queue.Enqueue(new QueueItem(true));
								} else if(data.queueType == ThreadWrapper.QueueType.RingBuffer) {
									if(force) { data.ringBuffer.Clear(); }
									data.ringBuffer.Enqueue(new QueueItem(true));
								}
								Monitor.Pulse(data.queueBasedLock);
							}
						}
					}
				}
			} catch(Exception) { }
			NORMETOWaitHandle.Set(startedWaitHandle);
			started = true;
			NORMETOWaitHandle.Set(maxQueueSizeWaitHandle);
		}
		public enum QueueType {
			Queue,
			RingBuffer,
		}
	}
	/// <summary>
	/// Per-task settings, delegates and error tracker. Queue-mode worker clones also carry their
	/// own queue or ring buffer and lock.
	/// </summary>
	public class NORMETOTaskData : IDisposable {
		public ThreadWrapper parentThreadWrap = null;
		private ThreadWrapper _threadWrap = null;
		public ThreadWrapper threadWrap {
			get { return _threadWrap; }
			set { _threadWrap = value; }
		}
		/// <summary>
		/// Each collection stores the subscriber's Target and Method as a WeakDelegate rather than
		/// the delegate itself.
		/// </summary>
		public NORMETOTaskData.TaskAction_WeakDelegateCollection taskAction = new TaskAction_WeakDelegateCollection();
		public NORMETOTaskData.TaskAction_QueueBased_WeakDelegateCollection taskAction_queueBased = new TaskAction_QueueBased_WeakDelegateCollection();
		public NORMETOTaskData.TaskCompleted_WeakDelegateCollection taskCompleted = new TaskCompleted_WeakDelegateCollection();
		/// <summary>
		/// Chooses between runTask's inline path (false) and its pooled path (true).
		/// </summary>
		public bool @async = false;
		public bool useThread = false;
		public bool preventCancelling = false;
		public bool notBackground = false;
		public bool addToFrontOfThreadPoolQueue = false;
		public object argument = null;
    public bool err = false;
    /// <summary>
    /// Created by the private constructor, so every instance starts with a tracker. Worker clones
    /// share it.
    /// </summary>
    public NORMETOErrorTracker errorTracker = null;
		public List<object> ctrlList = null;
		private bool success = false;
		public bool userInteractive = true;
		public bool queueBased = false;
		public object progressTracker = null;
    public ThreadWrapper.QueueType? queueType = null;
    public Queue_Custom<QueueItem> queue = null;
    public RingBuffer_ThreadSafe<QueueItem> ringBuffer = null;
    public bool Success {
			get { return success; }
			set { success = value; }
		}
    /// <summary>
    /// Set per worker by runTask_queueBased. It guards the queue and is the monitor for Wait and
    /// Pulse.
    /// </summary>
    public object queueBasedLock = null;
    private NORMETOTaskData() {
      errorTracker = new NORMETOErrorTracker();
    }
    public NORMETOTaskData(TaskAction taskAction, TaskCompleted taskCompleted) : this() {
      this.taskAction.Add(taskAction);
      this.taskCompleted.Add(taskCompleted);
    }
    public NORMETOTaskData(TaskAction_QueueBased taskAction_queueBased) : this() {
      this.taskAction_queueBased.Add(taskAction_queueBased);
      queueBased = true;
    }
		/// <summary>
		/// Chains with useThread true and preventCancelling false, then assigns async.
		/// </summary>
		public NORMETOTaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async, bool notBackground = false) : this(taskAction, taskCompleted, null, false, true, notBackground, null, false) {
			this.async = async;
		}
		public NORMETOTaskData(TaskAction taskAction, TaskCompleted taskCompleted, ThreadWrapper parentThreadWrap, bool preventCancelling, bool useThread, bool notBackground, List<object> ctrlList, bool async = false) : this(taskAction, taskCompleted) {
			this.parentThreadWrap = parentThreadWrap;
			this.preventCancelling = preventCancelling;
			this.useThread = useThread;
			this.notBackground = notBackground;
			this.ctrlList = ctrlList;
			this.async = async;
		}
		public NORMETOTaskData(TaskAction_QueueBased taskAction_queueBased, ThreadWrapper parentThreadWrap, bool preventCancelling, bool useThread, bool notBackground, List<object> ctrlList, bool async = false) : this(taskAction_queueBased) {
			this.parentThreadWrap = parentThreadWrap;
			this.preventCancelling = preventCancelling;
			this.useThread = useThread;
			this.notBackground = notBackground;
			this.ctrlList = ctrlList;
			this.async = async;
		}
		public void Dispose() {
			BasicUtilities.Dispose(taskAction);
		}
		/// <summary>
		/// Shallow copy. runTask_queueBased replaces the lock, queue and wrapper on each clone it
		/// makes.
		/// </summary>
		public virtual NORMETOTaskData clone_derived() {
			NORMETOTaskData clone = (NORMETOTaskData)this.MemberwiseClone();
			return clone;
		}
		#region cloning
		private void clone_base(NORMETOTaskData clone) {
		}
		#endregion
		public class TaskAction_WeakDelegateCollection : WeakDelegateCollection, IDisposable {
			public TaskAction_WeakDelegateCollection() {
			}
			/// <summary>
			/// Null subscribers are ignored. The list is changed under the base collection's lock.
			/// </summary>
			public void Add(TaskAction subscriber) {
				if(subscriber == null) { return; }
				WeakDelegate weakData = new WeakDelegate() { target = subscriber.Target, method = subscriber.Method, };
				lock(lockObj) {
					list.Add(weakData);
				}
			}
		}
		public class TaskAction_QueueBased_WeakDelegateCollection : WeakDelegateCollection, IDisposable {
			public TaskAction_QueueBased_WeakDelegateCollection() {
			}
			public void Add(TaskAction_QueueBased subscriber) {
				if(subscriber == null) { return; }
				WeakDelegate weakData = new WeakDelegate() { target = subscriber.Target, method = subscriber.Method, };
				lock(lockObj) {
					list.Add(weakData);
				}
			}
		}
		public class TaskCompleted_WeakDelegateCollection : WeakDelegateCollection, IDisposable {
			public TaskCompleted_WeakDelegateCollection() {
			}
			public void Add(TaskCompleted subscriber) {
				if(subscriber == null) { return; }
				WeakDelegate weakData = new WeakDelegate() { target = subscriber.Target, method = subscriber.Method, };
				lock(lockObj) {
					list.Add(weakData);
				}
			}
		}
		public delegate void TaskAction(NORMETOTaskData wrap);
		public delegate void TaskAction_QueueBased(NORMETOTaskData wrap, QueueItem queueItem);
		public delegate void TaskCompleted(NORMETOTaskData wrap);
	}
}
