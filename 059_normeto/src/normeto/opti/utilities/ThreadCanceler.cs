/*
 * Cancels a list of ThreadWrapper objects without blocking the caller. startCancel runs cancel as
 * a NORMETOTask, which calls cancel(false) on each wrapper, waits on every wrapper's countdown,
 * and then raises the completion event. Failures in either phase are logged in dark red rather
 * than thrown.
 */
using VelteRix;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace normeto.opti.utilities
{
    public class ThreadCanceler
    {
        //this should be running on the thread that wants to cancel the other threads; should start another thread to do the actual cancelation to prevent possible locking of this thread
        public ThreadCanceler(List<ThreadWrapper> threadWrapList, EventHandler<ThreadCanceler_EventArgs> eh, bool close) 
        {
            bwWrapList = threadWrapList;
            this.eh = eh;
            this.close = close;
        }
        public List<ThreadWrapper> bwWrapList;
        public EventHandler<ThreadCanceler_EventArgs> eh;
        public bool close;
        public NorroZo cancelBw;
        public void startCancel()
        {
            new NORMETOTask().runTask(new NORMETOTaskData
                (new NORMETOTaskData.TaskAction((data) =>
                    {
                        cancel();
                    }), null, true, false));
        }
        private void cancel()
        {
            try
            {
                List<CountDown_ThreadSafe> countDownWaitList = null;
                // A null or empty list returns straight out of the method here, so eh is not
                // raised in that case.
                if (!ValneVo.NotNullOrEmpty<ThreadWrapper>(bwWrapList)) return;
                foreach (ThreadWrapper bwWrap in bwWrapList)
                {
                    ValneVo.AddReference<CountDown_ThreadSafe>(ref countDownWaitList, bwWrap.countDown);
                    // Every cancel request goes out before any wait, so wrappers wind down in
                    // parallel rather than one after another.
                    bwWrap.cancel(false);
                }
                if(ValneVo.NotNullOrEmpty<CountDown_ThreadSafe>(countDownWaitList))
                {
                    foreach(CountDown_ThreadSafe cds in countDownWaitList)
                    {
                        cds.Wait();
                    }
                }
            }
            catch (Exception ex)
            {
                NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Exception:" + ex.Message.ToString(), Color.DarkRed);
            }

            // The event has its own try, so it is still raised after a failure while cancelling or
            // waiting, and an exception from a handler is logged.
            try
            {
                if(eh != null) eh(this, new ThreadCanceler_EventArgs());
            }
            catch (Exception ex)
            {
                NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Exception:" + ex.Message.ToString(), Color.DarkRed);
            }
        }
    }
    public class ThreadCanceler_EventArgs : EventArgs
    {
        public ThreadCanceler_EventArgs()
        {
        }
    }
}
