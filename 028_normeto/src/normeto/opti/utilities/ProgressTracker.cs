/*
 * Counts completed actions out of a total and forwards each change to an optional
 * LoadingProgressCtrl. Setting the total resets the control, incrementAction advances the count
 * and moves the bar, and addLog passes text to the log. The static overloads take a null tracker
 * and then do nothing.
 */
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    public class ProgressTracker
    {
        private int totalActions;
        private int currActionIndex;
        private LoadingProgressCtrl loadingProgressCtrl;

        public int TotalActions
        {
            get { return totalActions; }
            set { 
                // Totals below 1 are ignored. An accepted total resets the control's bar but
                // leaves the current index unchanged.
                if (value < 1)
                    return;

                totalActions = value;  
                initControl(); 
            }
        }

        public int CurrActionIndex
        {
            get { return currActionIndex; }
            set { currActionIndex = value; }
        }

        public ProgressTracker(LoadingProgressCtrl loadingProgressCtrl)
            :this(loadingProgressCtrl, 1)
        {}

        private readonly object lockObj = new object();

        public ProgressTracker(LoadingProgressCtrl loadingProgressCtrl, int totalActions)
        {
            this.loadingProgressCtrl = loadingProgressCtrl;
            currActionIndex = 0;
            // The control is stored first so the TotalActions setter can reach it.
            // initFromProgressTracker works from the control's own tracker, set by
            // setProgressTracker, and does nothing until one is set.
            TotalActions = totalActions;
        }

        public void initControl()
        {
            if (loadingProgressCtrl == null)
                return;
            
            loadingProgressCtrl.initFromProgressTracker();
        }

        public static void incrementAction(ProgressTracker progressTracker)
        {
            if (progressTracker == null)
                return;
            
            progressTracker.incrementAction();
        }

        public void incrementAction()
        {
            this.incrementAction(1);
        }

        public static void incrementAction(ProgressTracker progressTracker, int increment)
        {
            if (progressTracker == null)
                return;

            progressTracker.incrementAction(increment);
        }

        public void incrementAction(int increment)
        {
            // Increments are rejected whole, not clamped. With total 10 and index 9, an increment
            // of 2 leaves the index at 9.
            if (increment < 1 || CurrActionIndex + increment > TotalActions)
                return;

            CurrActionIndex += increment;
            if (loadingProgressCtrl != null)
                loadingProgressCtrl.update(increment);
        }

        public void runToEnd()
        {
            if (loadingProgressCtrl != null)
                loadingProgressCtrl.runToEnd();
        }

        public static void addLog(ProgressTracker progressTracker, string logMsg)
        {
            if (progressTracker == null)
                return;

            progressTracker.addLog(logMsg);
        }

        public void addLog(string logMsg)
        {
            if (loadingProgressCtrl != null)
                loadingProgressCtrl.update(logMsg);
        }

        /// <summary>
        /// Returns 0 until an action has completed, then rounds down with integer division, so
        /// index 1 of a total of 3 gives 33.
        /// </summary>
        public int getPercentComplete()
        {
            if (CurrActionIndex < 1)
                return 0;
            else
                return CurrActionIndex * 100 / totalActions;
        }
    }
}
