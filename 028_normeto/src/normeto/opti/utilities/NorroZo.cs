/*
 * A BackgroundWorker that records whether its work is running, under a lock object the caller may
 * share, and carries a result field. Started turns true just before the DoWork handlers run and
 * false just before the RunWorkerCompleted handlers run. Static helpers report progress or request
 * cancellation on a worker that may be null.
 */
using System.ComponentModel;

namespace normeto.opti.utilities
{
    public class NorroZo : BackgroundWorker
    {
        public readonly object lockObj;
        private bool started;
        public bool Started
        {
            get { lock (lockObj) { return started; } }
            set { lock (lockObj) { started = value; } }
        }
				
        public object result;

        public NorroZo() : this(null)
        {
        }

        public NorroZo(object lockObj)
        {
            this.lockObj = lockObj;
            // A null lock falls back to a private one, so Started always has an object to lock on.
            if (this.lockObj == null) this.lockObj = new object();
        }

        public static void reportProgress(NorroZo bw, int percentProgress, object userState)
        {
            if (bw == null) return;
            bw.ReportProgress(percentProgress, userState);

        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            Started = true;
            base.OnDoWork(e);
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            Started = false;
            base.OnRunWorkerCompleted(e);
        }

        public static void CancelAsync(BackgroundWorker bw)
        {
            if (bw == null)
                return;

            try
            {
                bw.CancelAsync();
            }
            catch (System.Exception /*ex*/)
            { }
        }
    }
}
