/*
 * Runs work items, each described by a NORMETOProcessWrapper, through the subclass's run2, either
 * on the calling thread or asynchronously on a background worker or a thread-pool thread, and
 * tracks them in shared lists. runProcess registers each wrap in runningWrapList under lockObj;
 * async runs also get a ManualResetEvent in subWaitHandleList. When an async run ends, its
 * completion path moves the wrap to completeWrapList (only when keepCompleted is set), bumps the
 * counters and then sets the event. waitUntilCompleteAndReadComplete and waitForOpenThreads block
 * on those events, prune the signalled ones and feed caller delegates or progress logs until their
 * exit conditions hold.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using VelteRix;
using normeto.opti.utilities;

#endregion

namespace normeto.opti.utilities
{
    public abstract class NORMETOProcess
    {
        #region delegates

        /// <summary>
        /// Called once per cloned completed wrap on each wait-loop pass; its return value is
        /// collected and handed to ReadCompleteWrapList_End_Del.
        /// </summary>
        public delegate object ReadCompleteWrapList_Each_Del<T>(T wrap, List<object> argList, T completeWrap) where T : NORMETOProcessWrapper;

        /// <summary>
        /// Receives the values returned by the per-running and per-completed delegates of one
        /// wait-loop pass, in that order.
        /// </summary>
        public delegate void ReadCompleteWrapList_End_Del<T>(T wrap, List<object> argList, List<object> resultList) where T : NORMETOProcessWrapper;

        /// <summary>
        /// Called once per cloned running wrap on each wait-loop pass; the first argument is the
        /// waiting caller's own wrap.
        /// </summary>
        public delegate object ReadRunningWrapList_Each_Del<T>(T wrap, List<object> argList, T runningWrap) where T : NORMETOProcessWrapper;

        /// <summary>
        /// Optional hook fired after syncDone, for both synchronous and asynchronous runs.
        /// </summary>
        public delegate void SyncDone2(NORMETOProcessWrapper wrap);

        #endregion

        #region fields

        /// <summary>
        /// Guards runningWrapList, completeWrapList, the task counters, idCount and allTasksAdded.
        /// A runProcess call that passes its own lock object replaces it.
        /// </summary>
        private object lockObj = new object();
        private bool canceled;

        /// <summary>
        /// Counts async runs that have finished, whether through the worker completion path or the
        /// thread path. Synchronous runs are not counted.
        /// </summary>
        private int completedTaskCount;

        /// <summary>
        /// Holds finished wraps only when keepCompleted is true; otherwise it is never filled here.
        /// </summary>
        public List<NORMETOProcessWrapper> completeWrapList;

        public NORMETOProcess.SyncDone2 syncDone2 = null;
        /// <summary>
        /// Incremented only on the async path of runProcess, so it is the denominator in the wait
        /// loops' "n of m tasks complete" logs.
        /// </summary>
        private int totalTaskCount;

        #endregion

        #region properties

        public bool KeepComplete
        {
            get { return keepCompleted; }
        }

        public int CompletedTaskCount
        {
            get
            {
                lock (lockObj)
                {
                    return completedTaskCount;
                }
            }
        }

        public int TotalTaskCount
        {
            get
            {
                lock (lockObj)
                {
                    return totalTaskCount;
                }
            }
        }

        /// <summary>
        /// Tells waitUntilCompleteAndReadComplete that no more tasks will be queued; while false
        /// and both read delegates are given, that loop keeps waiting even after all runs have
        /// ended.
        /// </summary>
        public bool AllTasksAdded
        {
            get
            {
                lock (lockObj)
                {
                    return allTasksAdded;
                }
            }
            set
            {
                lock (lockObj)
                {
                    allTasksAdded = value;
                }
            }
        }

        /// <summary>
        /// The getter returns a snapshot array, so callers can wait on it without holding
        /// subWaitHandleList_lockObj.
        /// </summary>
        public WaitHandle[] SubWaitHandleArr
        {
            get
            {
                lock (subWaitHandleList_lockObj)
                {
                    return ValneVo.ToArray(subWaitHandleList);
                }
            }
            set
            {
                lock (subWaitHandleList_lockObj)
                {
                    subWaitHandleList = NORMETOArray.ToList(value);
                }
            }
        }

        #endregion

        private bool keepCompleted;
        /// <summary>
        /// Run ids are handed out from 1 upward under lockObj, shared by the synchronous and
        /// asynchronous paths.
        /// </summary>
        private long idCount = 1;

        public int maxThreadCount = 0;
        public List<NORMETOProcessWrapper> runningWrapList;

        public List<WaitHandle> subWaitHandleList;
        private bool allTasksAdded = false;
        /// <summary>
        /// Separate from lockObj so pruning and waiting on handles never contend with list and
        /// counter updates.
        /// </summary>
        private readonly object subWaitHandleList_lockObj = new object();

        protected NORMETOProcess()
        {
            runningWrapList = new List<NORMETOProcessWrapper>();
        }

        protected NORMETOProcess(int maxThreadCount, bool keepCompleted) : this()
        {
            this.maxThreadCount = maxThreadCount;
            this.keepCompleted = keepCompleted;
        }

        //bg worker methods//

        protected NorroZo getBw(NORMETOProcessWrapper procWrap)
        {
            // The wrap is stored on the worker itself so bw_RunWorkerCompleted can still recover
            // it when the event's Result cannot be read.
            var bw = new NorroZo();
            // Cancellation is enabled unless the wrap asks to prevent it.
            bw.WorkerSupportsCancellation = !procWrap.preventCancelling;
            bw.WorkerReportsProgress = true;
            bw.DoWork += bw_DoWork;
            bw.ProgressChanged += bw_ProgressChanged;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            bw.result = procWrap;
            return bw;
        }

        //run methods

        public void runProcess(NORMETOProcessWrapper wrap)
        {
            runProcess(wrap, null, false, null);
        }

        public void runProcess(NORMETOProcessWrapper wrap, object lockObj)
        {
            runProcess(wrap, null, false, lockObj);
        }

        public void runProcess(NORMETOProcessWrapper wrap, BwWrapper runningBwWrap)
        {
            runProcess(wrap, runningBwWrap, false, null);
        }

        public void runProcess(NORMETOProcessWrapper wrap, bool cancelOther)
        {
            runProcess(wrap, null, cancelOther, null);
        }

        /// <summary>
        /// Core overload. If wrap.async is false, run2 executes on the calling thread before this
        /// returns; otherwise it only starts the run and returns. When cancelOther is true,
        /// cancellation is requested on every wrap already running before the new one starts.
        /// </summary>
        public void runProcess(NORMETOProcessWrapper wrap, BwWrapper runningBwWrap, bool cancelOther, object lockObj)
        {
            canceled = false;
            // canceled is cleared even when the call then returns for a null wrap.
            if (wrap == null) return;
            if (lockObj != null) this.lockObj = lockObj;
            if (cancelOther)
            {
                lock (this.lockObj)
                {
                    if (ValneVo.NotNullOrEmpty(runningWrapList))
                    {
                        foreach (var runningWrap in runningWrapList) BwWrapper.cancel(runningWrap.bwWrap);
                    }
                }
            }
            // Synchronous runs reuse the caller's running BwWrapper if given, so they share its
            // cancellation state. They are not added to totalTaskCount and never signal a wait
            // handle.
            if (!wrap.async)
            {
                BwWrapper tempBwWrap = null;
                if (runningBwWrap != null) tempBwWrap = runningBwWrap;
                else
                {
                    tempBwWrap = new BwWrapper(BwWrapper.Type.Synchronous, null);
                    tempBwWrap.ParentThreadBwWrap = wrap.parentBwWrap;
                    lock (this.lockObj)
                    {
                        tempBwWrap.Id = idCount;
                        idCount++;
                    }
                }
                wrap.bwWrap = tempBwWrap;
                lock (this.lockObj)
                {
                    ValneVo.Add(ref runningWrapList, wrap);
                }
                run(wrap);
                syncDone(wrap);
                syncDone2?.Invoke(wrap);
            }
            else
            {
                var bwType = wrap.useThread ? BwWrapper.Type.Thread : BwWrapper.Type.BackgroundWorker;
                // Created unsignalled; the completion path sets it, which wakes WaitAny in the
                // wait loops.
                WaitHandle waitHandle = new ManualResetEvent(false);
                wrap.waitHandle = waitHandle;
                var bwWrap = new BwWrapper(bwType, waitHandle);
                bwWrap.ParentThreadBwWrap = wrap.parentBwWrap;
                wrap.bwWrap = bwWrap;
                lock (subWaitHandleList_lockObj)
                {
                    ValneVo.Add(ref subWaitHandleList, waitHandle);
                }
                lock (this.lockObj)
                {
                    bwWrap.Id = idCount;
                    idCount++;
                    ValneVo.Add(ref runningWrapList, wrap);
                    totalTaskCount++;
                }
                // BackgroundWorker runs go through bw_DoWork/bw_RunWorkerCompleted; Thread runs go
                // through runThread on a pool thread.
                if (bwType.Equals(BwWrapper.Type.BackgroundWorker)) startBackgroundWorker(wrap);
                else ThreadPool.QueueUserWorkItem(runThread, wrap);
            }
        }

        private void startBackgroundWorker(NORMETOProcessWrapper wrap)
        {
            var bw = getBw(wrap);
            bw.RunWorkerAsync(wrap);
        }

        public static void stopProcess(NORMETOProcess process, EventHandler<BwCancelerEventArgs> eh)
        {
            if (process == null) return;
            process.stopProcess(eh);
        }

        /// <summary>
        /// Marks the process canceled and requests cancellation of every running wrap while holding
        /// lockObj. When eh is given, the collected BwWrappers are handed to a BwCanceler, started
        /// while the lock is still held.
        /// </summary>
        public void stopProcess(EventHandler<BwCancelerEventArgs> eh)
        {
            lock (lockObj)
            {
                canceled = true;
                List<BwWrapper> bwWrapList = null;
                if (ValneVo.NotNullOrEmpty(runningWrapList))
                {
                    foreach (var runningWrap in runningWrapList)
                    {
                        BwWrapper.cancel(runningWrap.bwWrap);
                        ValneVo.Add(ref bwWrapList, runningWrap.bwWrap);
                    }
                }
                if (eh != null)
                {
                    var canceler = new BwCanceler(bwWrapList, lockObj, eh, true);
                    canceler.startCancel();
                }
            }
        }

        /// <summary>
        /// Returns true if any running wrap still counts as active. A Thread or BackgroundWorker
        /// entry is skipped as idle only once it has started and its thread is dead or its worker
        /// is no longer busy. Unstarted entries and synchronous entries count as busy for as long
        /// as they stay in runningWrapList.
        /// </summary>
        public bool isBusy()
        {
            var isBusy = false;
            lock (lockObj)
            {
                if (ValneVo.NotNullOrEmpty(runningWrapList))
                {
                    for (var i = 0; i < ValneVo.getCount(runningWrapList); i++)
                    {
                        var wrap = runningWrapList[i].bwWrap;
                        if (wrap.type.Equals(BwWrapper.Type.Thread))
                        {
                            if (wrap.Started && (wrap.ThreadProp == null || (wrap.ThreadProp != null && !wrap.ThreadProp.IsAlive))) continue;
                        }
                        else if (wrap.type.Equals(BwWrapper.Type.BackgroundWorker))
                        {
                            if (wrap.Started && (wrap.Bw == null || (wrap.Bw != null && !wrap.Bw.IsBusy))) continue;
                        }
                        isBusy = true;
                        break;
                    }
                }
            }
            return isBusy;
        }

        //background worker handlers//

        protected void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument == null || (!(e.Argument is NORMETOProcessWrapper))) return;
            var wrap = (NORMETOProcessWrapper) e.Argument;
            wrap.bwWrap.Started = true;
            // Setting Result before running means a normal completion delivers the wrap back to
            // bw_RunWorkerCompleted through e.Result.
            e.Result = wrap;
            if (sender != null && sender is NorroZo && wrap.bwWrap != null)
            {
                var bw = (NorroZo) sender;
                wrap.bwWrap.Bw = bw;
                wrap.bwWrap.DoWorkEventArgsProp = e;
            }
            run(wrap);
        }

        protected virtual void bw_ProgressChanged(object sender, ProgressChangedEventArgs e) { }

        protected void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            NORMETOProcessWrapper wrap = null;
            // The checks short-circuit before e.Result is read, because
            // RunWorkerCompletedEventArgs.Result throws when the run was cancelled or failed. In
            // those cases the wrap is recovered from the worker's result field instead.
            if (e == null || e.Cancelled || e.Error != null || e.Result == null || (!(e.Result is NORMETOProcessWrapper)))
            {
                if (sender != null && sender is NorroZo && ((NorroZo) sender).result != null
                    && ((NorroZo) sender).result is NORMETOProcessWrapper) wrap = (NORMETOProcessWrapper) ((NorroZo) sender).result;
                else return;
            }
            else wrap = (NORMETOProcessWrapper) e.Result;
            if (wrap == null) return;
            // The inner catch swallows failures, including the removal exception below and
            // exceptions from the hooks. The finally still sets the wait handle, so waiters are
            // not left blocked.
            try
            {
                try
                {
                    lock (lockObj)
                    {
                        if (wrap.bwWrap != null)
                        {
                            wrap.bwWrap.RunWorkerCompletedEventArgs = e;
                            // Throws if the wrap is not in runningWrapList; the exception is
                            // swallowed by the catch below, so the counter and the hooks are
                            // skipped for that wrap.
                            if (!ValneVo.RemoveReference(runningWrapList, wrap))
                                throw new Exception(GetType() + ".bw_RunWorkerCompleted(...): failed to delete runningWrap from runningWrapList");
                        }
                        completedTaskCount++;
                        if (keepCompleted) ValneVo.Add(ref completeWrapList, wrap);
                    }
                    syncDone(wrap);
                    syncDone2?.Invoke(wrap);
                }
                catch (Exception) { }
            }
            finally
            {
                if (wrap.waitHandle != null) NORMETOWaitHandle.Set(wrap.waitHandle);
            }
        }

        //private thread methods//

        private void runThread(object objState)
        {
            if (objState == null || !(objState is NORMETOProcessWrapper)) throw new Exception();
            var wrap = (NORMETOProcessWrapper) objState;
            try
            {
                try
                {
                    // Pool threads are marked background unless the wrap sets notBackground.
                    Thread.CurrentThread.IsBackground = !wrap.notBackground;
                    wrap.bwWrap.ThreadProp = Thread.CurrentThread;
                    wrap.bwWrap.Started = true;
                    run(wrap);
                    // The wrap is removed and counted before the hooks run, matching the order of
                    // the worker completion path.
                    runComplete_thread(wrap);
                    syncDone(wrap);
                    syncDone2?.Invoke(wrap);
                }
                catch (Exception) { }
            }
            finally
            {
                if (wrap.waitHandle != null) NORMETOWaitHandle.Set(wrap.waitHandle);
            }
        }

        /// <summary>
        /// Removes a thread-path wrap from runningWrapList, counts it, and keeps it in
        /// completeWrapList when keepCompleted is set. A missing wrap throws, which runThread
        /// swallows.
        /// </summary>
        private void runComplete_thread(NORMETOProcessWrapper wrap)
        {
            lock (lockObj)
            {
                //delete
                if (wrap.bwWrap != null)
                {
                    if (!ValneVo.RemoveReference(runningWrapList, wrap))
                        throw new Exception(GetType() + ".runComplete_thread(...): failed to delete runningWrap from runningWrapList");
                }
                completedTaskCount++;
                if (keepCompleted) ValneVo.Add(ref completeWrapList, wrap);
            }
        }

        //private sync methods//

        private void run(NORMETOProcessWrapper wrap)
        {
            // Exceptions from run2 never propagate. They are written to the wrap's errorTracker
            // with the flag set to true (the argument the wait loop fills from ContainsFatalError)
            // and logged, so a waiting caller sees them when it reads the completed list.
            try
            {
                run2(wrap);
            }
            catch (Exception exc)
            {
                var sb = new StringBuilder();
                sb.Append(GetType()).Append(".run(...): Error: Exception: ").Append(exc.Message);
                if (exc.InnerException != null) sb.Append(", InnerException: ").Append(exc.InnerException.Message);
                if (!string.IsNullOrEmpty(exc.StackTrace)) sb.Append(", StackTrace: ").Append(exc.StackTrace);
                NORMETOErrorTracker.addStr(ref wrap.errorTracker, sb.ToString(), true);
                NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
            }
        }

        #region read running list

        /// <summary>
        /// Returns null when nothing is running, otherwise a new list holding the current running
        /// wraps converted to List&lt;T&gt;. The emptiness check and the copy take the lock
        /// separately.
        /// </summary>
        public List<T> getRunningWrapListClone<T>() where T : NORMETOProcessWrapper
        {
            lock (lockObj)
            {
                if (!ValneVo.NotNullOrEmpty(runningWrapList)) return null;
            }
            List<NORMETOProcessWrapper> list = null;
            lock (lockObj)
            {
                list = ValneVo.getNewList(runningWrapList);
            }
            return ValneVo.CastListToDerived<NORMETOProcessWrapper, T>(list);
        }

        #endregion

        #region read completed list

        /// <summary>
        /// Same contract as getRunningWrapListClone, for completed wraps: null when empty,
        /// otherwise a copy.
        /// </summary>
        public List<T> getCompleteWrapListClone<T>() where T : NORMETOProcessWrapper
        {
            lock (lockObj)
            {
                if (!ValneVo.NotNullOrEmpty(completeWrapList)) return null;
            }
            List<NORMETOProcessWrapper> list = null;
            lock (lockObj)
            {
                list = ValneVo.getNewList(completeWrapList);
            }
            return ValneVo.CastListToDerived<NORMETOProcessWrapper, T>(list);
        }

        /// <summary>
        /// Each element takes the lock separately, so other threads can change the list between
        /// removals. Any element not present throws.
        /// </summary>
        public void deleteFromCompleteWrapList<T>(List<T> list) where T : NORMETOProcessWrapper
        {
            if (!ValneVo.NotNullOrEmpty(list)) return;
            foreach (var el in list)
            {
                var complWrap = (NORMETOProcessWrapper) el;
                lock (lockObj)
                {
                    //delete
                    if (!ValneVo.RemoveReference(completeWrapList, complWrap))
                        throw new Exception(
                            GetType() + ".deleteFromCompleteWrapList(...): failed to delete completeWrap from completeWrapList");
                }
            }
        }

        public void waitUntilComplete<T>(T wrap, bool log, ProgressTracker progTrack, NORMETOWaitToken logWaitToken) where T : NORMETOProcessWrapper
        {
            if (wrap == null) return;
            waitUntilCompleteAndReadComplete(wrap, log, progTrack, logWaitToken, null, null, null, null);
        }

        /// <summary>
        /// Loops until the wait condition clears. Each pass checks for cancellation of wrap, prunes
        /// signalled handles, passes clones of the running and completed lists to the delegates and
        /// merges errors from completed wraps into wrap. It then logs progress and blocks until an
        /// async run signals. A fatal error in any completed wrap ends the wait immediately.
        /// </summary>
        public void waitUntilCompleteAndReadComplete<T>(T wrap, bool log, ProgressTracker progTrack, NORMETOWaitToken waitToken,
                                                        List<object> argList, ReadRunningWrapList_Each_Del<T> eachRunningDel,
                                                        ReadCompleteWrapList_Each_Del<T> eachCompleteDel,
                                                        ReadCompleteWrapList_End_Del<T> endDel)
                                                        where T : NORMETOProcessWrapper
        {
            if (wrap == null) return;
            var prevTaskCnt = 0;
            var prevTotalTaskCnt = 0;
            var sw = Stopwatch.StartNew();
            do
            {
                //abort
                if (BwWrapper.cancelled(wrap.bwWrap)) return;
                //remove processes from wait list
                lock (subWaitHandleList_lockObj)
                {
                    if (ValneVo.NotNullOrEmpty(subWaitHandleList))
                    {
                        // Walks backwards so RemoveAt does not shift entries not yet checked;
                        // WaitOne(0) tests the signal without blocking.
                        for (var i = subWaitHandleList.Count - 1; i >= 0; i--)
                        {
                            var handle = subWaitHandleList[i];
                            if (handle.WaitOne(0)) subWaitHandleList.RemoveAt(i);
                        }
                    }
                }
                //get running and read
                List<object> runningWrapRetList = null;
                if (eachRunningDel != null)
                {
                    var copy = getRunningWrapListClone<T>();
                    if (ValneVo.NotNullOrEmpty(copy))
                    {
                        foreach (var runningWrap in copy)
                        {
                            if (BwWrapper.cancelled(wrap.bwWrap)) return;
                            var returnEl = eachRunningDel(wrap, argList, runningWrap);
                            // Running and completed results go into the same list, running ones
                            // first.
                            ValneVo.Add(ref runningWrapRetList, returnEl);
                        }
                    }
                }
                //get complete and read
                var completeWrapList = getCompleteWrapListClone<T>();
                if (ValneVo.NotNullOrEmpty(completeWrapList))
                {
                    foreach (var complWrap in completeWrapList)
                    {
                        if (BwWrapper.cancelled(wrap.bwWrap)) return;
                        if (complWrap.errorTracker != null && !string.IsNullOrEmpty(complWrap.errorTracker.ErrorMsg))
                        {
                            NORMETOErrorTracker.addStr(ref wrap.errorTracker, complWrap.errorTracker.ErrorMsg, complWrap.errorTracker.ContainsFatalError);
                            if (complWrap.errorTracker.ContainsFatalError) return;
                        }
                        if (eachCompleteDel != null)
                        {
                            var returnEl = eachCompleteDel(wrap, argList, complWrap);
                            ValneVo.Add(ref runningWrapRetList, returnEl);
                        }
                    }
                }
                //delete
                if ((eachCompleteDel != null) && (endDel != null)) deleteFromCompleteWrapList(completeWrapList);
                //end
                if (endDel != null) endDel(wrap, argList, runningWrapRetList);
                if (log && progTrack != null)
                {
                    if (waitToken == null || waitToken.Ready)
                    {
                        // Progress is logged at most once per second. Example: the first report
                        // with 3 of 10 done sets TotalActions to 10 and increments by 3. The next
                        // with 7 of 10 increments by 4. If the total then grows to 12 with 9 done,
                        // TotalActions becomes 12 and the increment is the full 9.
                        if (sw.ElapsedMilliseconds >= 1000)
                        {
                            var taskCnt = CompletedTaskCount;
                            var totalTaskCnt = TotalTaskCount;
                            var incBy = 0;
                            if (prevTotalTaskCnt != totalTaskCnt)
                            {
                                progTrack.TotalActions = totalTaskCnt;
                                incBy = taskCnt;
                            }
                            else incBy = taskCnt - prevTaskCnt;
                            prevTaskCnt = taskCnt;
                            prevTotalTaskCnt = totalTaskCnt;
                            var outMsg = "NORMETOProcess.waitUntilCompleteAndReadComplete(): ";
                            outMsg += (taskCnt + " of " + totalTaskCnt + " tasks complete");
                            progTrack.addLog(outMsg);
                            sw.Stop();
                            sw.Reset();
                            sw.Start();
                            progTrack.incrementAction(incBy);
                        }
                    }
                }
                var subWaitHandleListCount = 0;
                lock (subWaitHandleList_lockObj)
                {
                    subWaitHandleListCount = ValneVo.getCount(subWaitHandleList);
                }
                if (subWaitHandleListCount > 0)
                {
                    var handles = SubWaitHandleArr;
                    // WaitHandle.WaitAny accepts at most 64 handles, so only the first 64 are
                    // waited on. When no handles remain, the loop does not block and re-checks its
                    // condition at once.
                    if (handles != null && handles.Length > 64) Array.Resize(ref handles, 64);
                    WaitHandle.WaitAny(handles);
                }
            } while (isBusy() || ((eachCompleteDel != null) && (endDel != null) && (CompleteWrapList_Count() > 0 || !AllTasksAdded)));
            if (sw != null)
            {
                if (sw.IsRunning) sw.Stop();
                sw = null;
            }
        }

        #endregion

        /// <summary>
        /// Throttles the caller: it keeps looping while the running or the completed count is at
        /// least Environment.ProcessorCount. For example, on 8 processors with 8 runs active, it
        /// waits until one finishes and is removed. Progress is logged as in
        /// waitUntilCompleteAndReadComplete but without a wait token.
        /// </summary>
        public void waitForOpenThreads<T>(T wrap, bool log, ProgressTracker progTrack) where T : NORMETOProcessWrapper
        {
            if (wrap == null) return;
            var prevTaskCnt = 0;
            var prevTotalTaskCnt = 0;
            var sw = Stopwatch.StartNew();
            do
            {
                //abort
                if (BwWrapper.cancelled(wrap.bwWrap)) return;
                //remove processes from wait list
                lock (subWaitHandleList_lockObj)
                {
                    if (ValneVo.NotNullOrEmpty(subWaitHandleList))
                    {
                        for (var i = subWaitHandleList.Count - 1; i >= 0; i--)
                        {
                            var handle = subWaitHandleList[i];
                            if (handle.WaitOne(0)) subWaitHandleList.RemoveAt(i);
                        }
                    }
                }
                if (log && progTrack != null)
                {
                    if (sw.ElapsedMilliseconds >= 1000)
                    {
                        var taskCnt = CompletedTaskCount;
                        var totalTaskCnt = TotalTaskCount;
                        var incBy = 0;
                        if (prevTotalTaskCnt != totalTaskCnt)
                        {
                            progTrack.TotalActions = totalTaskCnt;
                            incBy = taskCnt;
                        }
                        else incBy = taskCnt - prevTaskCnt;
                        prevTaskCnt = taskCnt;
                        prevTotalTaskCnt = totalTaskCnt;
                        var outMsg = "NORMETOProcess.waitForOpenThreads(): ";
                        outMsg += (taskCnt + " of " + totalTaskCnt + " tasks complete");
                        var complWrapCount = CompleteWrapList_Count();
                        if (complWrapCount > 0) outMsg += (", pending complete count: " + complWrapCount);
                        progTrack.addLog(outMsg);
                        progTrack.incrementAction(incBy);
                        sw.Stop();
                        sw.Reset();
                        sw.Start();
                    }
                }
                var subWaitHandleListCount = 0;
                lock (subWaitHandleList_lockObj)
                {
                    subWaitHandleListCount = ValneVo.getCount(subWaitHandleList);
                }
                if (subWaitHandleListCount > 0)
                {
                    var handles = SubWaitHandleArr;
                    if (handles != null && handles.Length > 64) Array.Resize(ref handles, 64);
                    WaitHandle.WaitAny(handles);
                }
            } while (RunningWrapList_Count() >= Environment.ProcessorCount || CompleteWrapList_Count() >= Environment.ProcessorCount);
            if (sw != null)
            {
                if (sw.IsRunning) sw.Stop();
                sw = null;
            }
        }

        /// <summary>
        /// Subclasses put the actual work here; it runs on whichever thread the wrap's mode
        /// selects, and its exceptions are caught by run.
        /// </summary>
        protected abstract void run2(NORMETOProcessWrapper wrap);
        protected virtual void syncDone(NORMETOProcessWrapper wrap) { }

        #region RunningWrapList_Count()

        public int RunningWrapList_Count()
        {
            lock (lockObj)
            {
                return ValneVo.getCount(runningWrapList);
            }
        }

        #endregion

        #region CompleteWrapList_Count()

        public int CompleteWrapList_Count()
        {
            lock (lockObj)
            {
                return ValneVo.getCount(completeWrapList);
            }
        }

        #endregion
    }
}
