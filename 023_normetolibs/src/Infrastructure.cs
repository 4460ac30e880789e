using System;

namespace normeto.libs
{
    /// <summary>
    /// Shared helpers of the long-running loops.
    /// </summary>
    public static class Infrastructure
    {
        /// <summary>
        /// The progress text of a loop: "12 of 40, about 35 seconds left", the time left estimated
        /// from the seconds spent on the items done so far.
        /// </summary>
        public static string ProgressBarMessage(int done, int total, double elapsedSeconds)
        {
            string text = done + " of " + total;
            if (done > 0 && total > done)
            {
                double left = elapsedSeconds / done * (total - done);
                text += ", about " + (int)Math.Ceiling(left) + " seconds left";
            }
            return text;
        }
    }
}
