using System;
using System.Collections.Generic;

namespace NORMETO_WPF_UI.Views
{
    /// <summary>
    /// Counts the actions a background task has done out of TotalActions and keeps its log lines.
    /// A ProgressView tied to it shows both; the tracker works without a view too.
    /// Safe to call from the task's thread.
    /// </summary>
    public class ProgressTracker
    {
        private readonly object lockObj = new object();
        private readonly List<string> log = new List<string>();
        private int totalActions;
        private int actionsDone;

        public ProgressTracker(ProgressView progressView, int totalActions = 1)
        {
            this.ProgressView = progressView;
            this.totalActions = Math.Max(1, totalActions);
        }

        public ProgressView ProgressView { get; }

        /// <summary>
        /// Raised after the count, the total or the log changes.
        /// </summary>
        public event EventHandler ProgressChanged;

        /// <summary>
        /// Setting a new total starts the count again from zero. Values below 1 are ignored.
        /// </summary>
        public int TotalActions
        {
            get { lock (lockObj) return totalActions; }
            set
            {
                if (value < 1)
                    return;
                lock (lockObj)
                {
                    totalActions = value;
                    actionsDone = 0;
                }
                ProgressChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int ActionsDone
        {
            get { lock (lockObj) return actionsDone; }
        }

        /// <summary>
        /// Done share of the total, 0 to 100.
        /// </summary>
        public double Percent
        {
            get
            {
                lock (lockObj)
                {
                    if (totalActions <= 0)
                        return 0;
                    return Math.Min(100.0, 100.0 * actionsDone / totalActions);
                }
            }
        }

        /// <summary>
        /// Counts count more actions done; the count never passes TotalActions.
        /// </summary>
        public void incrementAction(int count = 1)
        {
            if (count < 1)
                return;
            lock (lockObj)
                actionsDone = Math.Min(totalActions, actionsDone + count);
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }

        public void addLog(string logStr)
        {
            lock (lockObj)
                log.Add(logStr);
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }

        public string LastLog
        {
            get { lock (lockObj) return log.Count == 0 ? null : log[log.Count - 1]; }
        }

        public List<string> getLog()
        {
            lock (lockObj)
                return new List<string>(log);
        }
    }
}
