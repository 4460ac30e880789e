/*
 * BackgroundWorker that records the thread running DoWork so Abort can call Thread.Abort on it;
 * the abort is caught inside OnDoWork and reported as a cancel.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace normeto.opti.utilities
{
    // https://stackoverflow.com/questions/5034654/abort-a-system-componentmodel-backgroundworker
    // https://stackoverflow.com/questions/2126576/backgroundworker-stops-abruptly
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        // for aborting the background worker
        private System.Threading.Thread workerThread;

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            workerThread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true;
                // Without ResetAbort the ThreadAbortException would be rethrown at the end of the
                // catch block.
                Thread.ResetAbort();
            }
        }

        public void Abort()
        {
            if (workerThread != null)
            {
                try
                {
                    if (workerThread.IsAlive)
                        workerThread.Abort();
                }
                catch (Exception /*ex*/)
                { }
                // The thread reference is dropped even if Abort threw.
                workerThread = null;
            }
        }

    }   // AbortableBackgroundWorker
}
