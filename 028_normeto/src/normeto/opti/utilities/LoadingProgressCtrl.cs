/*
 * Displays a ProgressTracker's progress as a bar, a percent label and a log box. The tracker is
 * attached with setProgressTracker and then calls initFromProgressTracker, update(int) and
 * update(string). Bar and label changes run through UIHelper.UIThreadInvoke.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace normeto.opti.utilities
{
    public partial class LoadingProgressCtrl : UserControl
    {
        private ProgressTracker progressTracker;
        private readonly object lockObj = new object();

        public LoadingProgressCtrl()
        {
            InitializeComponent();
            // Step starts at 1 so that runToEnd can move forward before any update(int) has set
            // it.
            loadingProgressBar.Step = 1;
        }

        public void setProgressTracker(ProgressTracker progressTracker)
        {
            this.progressTracker = progressTracker;
        }

        public void initFromProgressTracker()
        {
            if (progressTracker == null)
                return;

            UIHelper.UIThreadInvoke(this, delegate 
            {         
                loadingProgressBar.Value = 0;
                loadingProgressBar.Minimum = 0;
                loadingProgressBar.Maximum = progressTracker.TotalActions;
                percentCompleteLbl.Text = "0" + "%";
            });
        }

        public void update(string logLine)
        {
            NORMETORtb.PrintString(logRtb, Color.Black, logLine);
        }

        public void update(int increment)
        {
            int percentComplete = 0;
            if (increment < 1 || progressTracker == null || progressTracker.CurrActionIndex < 1)
                return;

            percentComplete = progressTracker.getPercentComplete();
            // The percent is read before the invoke and captured. Step is left at the last
            // increment, and runToEnd reuses it as its chunk size.
            UIHelper.UIThreadInvoke(this, delegate 
            {
                percentCompleteLbl.Text = percentComplete + "%";
                if (!increment.Equals(loadingProgressBar.Step))
                    loadingProgressBar.Step = increment;
                loadingProgressBar.PerformStep();
            });
        }

        public void runToEnd()
        {
            if (progressTracker == null || loadingProgressBar.Step < 1)
                return;
            
            do
            {
                int remaining = progressTracker.TotalActions - progressTracker.CurrActionIndex;
                // Math.Min stops the last chunk from overshooting the total, which incrementAction
                // would reject. For example, total 10, index 4 and step 3 give 7, then 10.
                progressTracker.incrementAction(Math.Min(loadingProgressBar.Step, remaining));
            } while (progressTracker.CurrActionIndex < progressTracker.TotalActions);
        }

        private void logRtb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
                return;

            // Every key except Ctrl+C is suppressed, so the log can be copied but not typed into.
            e.SuppressKeyPress = true;
        }
    }
}
