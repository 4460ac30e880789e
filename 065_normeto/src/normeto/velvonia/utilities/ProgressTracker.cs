/*
 * Counts completed actions against a total and forwards each change to an optional
 * LoadingProgressCtrl. incrementAction clamps the count at the total and tells the control how far
 * it moved. Setting TotalActions asks the control to reset, and addLog passes log lines through.
 * The static overloads do nothing for a null tracker, so callers can report without checking.
 */
namespace normeto.opti.utilities
{
    public class ProgressTracker
    {
        private readonly object lockObj = new object();

        private int totalActions;
        private int currActionIndex;

        private LoadingProgressCtrl loadingProgressCtrl;

        public int TotalActions
        {
            get
            {
                return totalActions;
            }
            set
            {
                // Totals below 1 are ignored and keep the previous value; the one-argument
                // constructor starts at 1.
                if (value < 1)
                    return;

                totalActions = value;
                // Each accepted total resets the control's bar and its bound tracker's index, but
                // only once the control already holds a tracker.
                initControl();
            }
        }

        public int CurrActionIndex
        {
            get
            {
                return currActionIndex;
            }
            set
            {
                currActionIndex = value;
            }
        }

        public ProgressTracker(LoadingProgressCtrl loadingProgressCtrl) : this(loadingProgressCtrl, 1)
        {            
        }

        public ProgressTracker(LoadingProgressCtrl loadingProgressCtrl, int totalActions)
        {
            this.loadingProgressCtrl = loadingProgressCtrl;
            this.currActionIndex = 0;

            this.TotalActions = totalActions;
        }

        public void initControl()
        {
            if (loadingProgressCtrl == null) return;

            loadingProgressCtrl.initFromProgressTracker(null, null);
        }

        public static void incrementAction(ProgressTracker progressTracker)
        {
            if (progressTracker == null) return;
            progressTracker.incrementAction();
        }

        public void incrementAction()
        {
            this.incrementAction(1);
        }

        public static void incrementAction(ProgressTracker progressTracker, int increment)
        {
            if (progressTracker == null) return;

            progressTracker.incrementAction(increment);
        }

        public void incrementAction(int increment)
        {
            if (increment < 1) return;

            // The count is clamped at the total: at 7 of 8, an increment of 3 becomes 1. At the
            // total, the increment becomes 0, and the control ignores it.
            if (CurrActionIndex + increment > TotalActions)
                increment = TotalActions - CurrActionIndex;

            CurrActionIndex += increment;

            if (loadingProgressCtrl != null)
                loadingProgressCtrl.update(increment);
        }

        public void runToEnd()
        {
            // The control calls back into incrementAction on the tracker it holds, until that
            // tracker reaches its total.
            if (this.loadingProgressCtrl != null)
                loadingProgressCtrl.runToEnd();
        }

        public static void addLog(ProgressTracker progressTracker, string logMsg)
        {
            if (progressTracker == null) return;

            progressTracker.addLog(logMsg);
        }

        public void addLog(string logMsg)
        {
            if (this.loadingProgressCtrl != null)
                loadingProgressCtrl.update(logMsg);
        }

        public int getPercentComplete()
        {
            // The percentage is rounded down: 2 of 3 gives 200/3 = 66.
            if (CurrActionIndex < 1) return 0;
            else return ((CurrActionIndex * 100) / totalActions);
        }
    }
}
