using System;
using System.Windows;
using System.Windows.Controls;

namespace NORMETO_WPF_UI.Views
{
    /// <summary>
    /// Shows a ProgressTracker: a bar for the share of actions done and its latest log line.
    /// The tracker is usually fed from a background thread, so updates go through the dispatcher.
    /// </summary>
    public class ProgressView : UserControl
    {
        private readonly ProgressBar progressBar;
        private readonly TextBlock logTextBlock;
        private ProgressTracker progressTracker;

        public ProgressView()
        {
            progressBar = new ProgressBar() { Minimum = 0, Maximum = 100, Height = 18, Width = 300, Margin = new Thickness(4) };
            logTextBlock = new TextBlock() { Margin = new Thickness(4), TextTrimming = TextTrimming.CharacterEllipsis, MaxWidth = 300 };
            StackPanel panel = new StackPanel();
            panel.Children.Add(progressBar);
            panel.Children.Add(logTextBlock);
            Content = new Border() { Background = System.Windows.Media.Brushes.White, Padding = new Thickness(6), Child = panel };
        }

        public ProgressTracker ProgressTracker
        {
            get { return progressTracker; }
        }

        /// <summary>
        /// The task's thread wrapper, kept for the caller that cancels the task shown here.
        /// </summary>
        public object ThreadWrap { get; private set; }

        /// <summary>
        /// Ties the view to tracker (dropping any earlier one) and shows its current state.
        /// </summary>
        public void initFromProgressTracker(ProgressTracker tracker, object threadWrap)
        {
            if (progressTracker != null)
                progressTracker.ProgressChanged -= ProgressTracker_ProgressChanged;

            progressTracker = tracker;
            ThreadWrap = threadWrap;

            if (progressTracker != null)
                progressTracker.ProgressChanged += ProgressTracker_ProgressChanged;

            ProgressTracker_ProgressChanged(progressTracker, EventArgs.Empty);
        }

        private void ProgressTracker_ProgressChanged(object sender, EventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => ProgressTracker_ProgressChanged(sender, e)));
                return;
            }

            ProgressTracker tracker = sender as ProgressTracker;
            progressBar.Value = tracker == null ? 0 : tracker.Percent;
            logTextBlock.Text = tracker == null ? null : tracker.LastLog;
        }
    }
}
