/*
 * BackgroundWorker with a public result field that Dispose clears; OnDoWork and
 * OnRunWorkerCompleted only forward to the base. The static CancelAsync ignores null and swallows
 * the InvalidOperationException BackgroundWorker throws when cancellation is not supported.
 */
using System;
using System.ComponentModel;

namespace normeto.opti.utilities
{
    public class NorroZo : BackgroundWorker
    {
        public Object result;   // to store the result

        public NorroZo() :
            base()
        {
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            base.OnRunWorkerCompleted(e);
        }

        protected override void Dispose(bool disposing)
        {
            result = null;
            base.Dispose(disposing);
        }

        public static void CancelAsync(BackgroundWorker bw)
        {
            if (bw == null)
                return;

            try
            {
                bw.CancelAsync();
            }
            catch (Exception /*ex*/)
            { }
        }
    }
}
