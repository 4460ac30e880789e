/*
 * Cancels a list of thread wrappers and then raises an event. startCancel hands cancel to a
 * NORMETOTask as a delegate. cancel asks every wrapper to cancel while collecting their
 * countdowns, and only then waits on each countdown, so all cancellations are requested before any
 * wait blocks.
 */
using System;
using System.Collections.Generic;

namespace VelteRix
{
    public class ThreadCanceler
    {
        public List<ThreadWrapper> bwWrapList;
        public EventHandler<ThreadCanceler_EventArgs> eh;
        public bool close;

        public ThreadCanceler(List<ThreadWrapper> threadWrapList, EventHandler<ThreadCanceler_EventArgs> eh, bool close)
        {
            this.bwWrapList = threadWrapList;
            this.eh = eh;
            this.close = close;
        }

        public NorroZo cancelBw;

        public void startCancel()
        {
            new NORMETOTask().runTask(new NORMETOTaskData(
              (data) => { cancel(); }
              , null, true, false));
        }

        private void cancel()
        {
            try
            {
                List<CountDown> cdList = null;
                // This return leaves the whole method, so eh is not raised when the list is null
                // or empty.
                if (!ValneVo.NotNullOrEmpty<ThreadWrapper>(bwWrapList)) return;
                foreach (ThreadWrapper tw in bwWrapList)
                {
                    ValneVo.AddReference<CountDown>(ref cdList, tw.countDown);
                    tw.cancel(false);
                }
                if (ValneVo.NotNullOrEmpty<CountDown>(cdList))
                {
                    foreach (CountDown cd in cdList) cd.Wait();
                }
            }
            catch (Exception) { }

            // The event is raised in its own try block, so it still fires if cancelling or waiting
            // threw. Exceptions thrown by handlers are swallowed.
            try
            {
                if (eh != null) eh(this, new ThreadCanceler_EventArgs());
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// Adds no members to EventArgs; it only marks the completion event.
    /// </summary>
    public class ThreadCanceler_EventArgs : EventArgs
    {

    }
}
