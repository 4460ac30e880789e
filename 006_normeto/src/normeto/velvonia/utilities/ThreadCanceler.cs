/*
 * Cancels a list of ThreadWrapper workers and raises an event once they have wound down.
 * startCancel hands cancel to a NORMETOTask, so the caller does not run the wait itself. cancel
 * first calls cancel(false) on every wrapper, then waits on each wrapper's countdown, and finally
 * invokes eh.
 */
using VelteRix;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace normeto.opti.utilities
{
    public class ThreadCanceler
    {
        public List<ThreadWrapper> bwWrapList;
        public EventHandler<ThreadCanceler_EventArgs> eh;
        public Boolean close;
        public NorroZo cancelBw;
        /// <summary>
        /// The list is stored by reference, not copied, so changes made to it before cancel runs
        /// are seen.
        /// </summary>
        public ThreadCanceler(List<ThreadWrapper> threadWrapList, EventHandler<ThreadCanceler_EventArgs> eh, Boolean close)
        {
            bwWrapList = threadWrapList;
            this.eh = eh;
            this.close = close;
        }

        public void startCancel()
        {
            new NORMETOTask().runTask(new NORMETOTaskData(delegate (NORMETOTaskData data)
            {
                cancel();
            }, null, true, false));
        }

        private void cancel()
        {
            try
            {
                List<CountDown_ThreadSafe> countDownList = null;
                // A null or empty list returns here, before the handler section, so eh is not
                // raised in that case.
                if (!ValneVo.NotNullOrEmpty(bwWrapList))
                    return;
                foreach (ThreadWrapper bwWrap in bwWrapList)
                {
                    // Every wrapper is told to cancel before any wait starts, so they wind down
                    // together rather than one after another.
                    ValneVo.AddReference(ref countDownList, bwWrap.countDown);
                    bwWrap.cancel(false);
                }
                if (ValneVo.NotNullOrEmpty(countDownList))
                {
                    foreach (CountDown_ThreadSafe countDown in countDownList)
                        countDown.Wait();
                }
            }
            catch (Exception e)
            {
                // Errors while cancelling or waiting are logged, and the handler below still runs.
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Exception:" + e.Message.ToString(), Color.DarkRed);
            }
            try
            {
                // Errors from the handler are caught and logged separately, so they do not escape
                // the task.
                if (eh != null)
                    eh(this, new ThreadCanceler_EventArgs());
            }
            catch (Exception e)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Exception:" + e.Message.ToString(), Color.DarkRed);
            }
        }
    }

    public class ThreadCanceler_EventArgs : EventArgs
    {
        public ThreadCanceler_EventArgs()
        { }
    }
}
