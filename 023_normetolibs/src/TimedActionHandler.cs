namespace normeto.libs
{
    using System;

    /// <summary>
    /// Runs a refresh action at most once per interval (milliseconds) unless forced. A handler
    /// made from an original takes over the original's last refresh time, so clones share the
    /// timing. LockObj is the lock that guards the value the action refreshes.
    /// </summary>
    public class TimedActionHandler
    {
        /// <summary>
        /// Refreshes value; with block set, the action hands back what is already held.
        /// </summary>
        public delegate void TimedAction(ref object value, bool block);

        private readonly TimedAction action;
        private readonly long interval;
        private DateTime? lastActionTime;
        private readonly object lockObj = new object();

        public TimedActionHandler(TimedAction action, long interval, TimedActionHandler original)
        {
            this.action = action;
            this.interval = interval;
            if (original != null)
                this.lastActionTime = original.lastActionTime;
        }

        public object LockObj
        {
            get { return lockObj; }
        }

        /// <summary>
        /// Whether a getter outside this handler has already asked for the value once.
        /// </summary>
        public bool OutsideAttempted { get; set; }

        /// <summary>
        /// Calls the action when forced, when value is null, when it never ran, or when the
        /// interval has passed since it last ran; otherwise value stays as it is.
        /// </summary>
        public void attemptAction(ref object value, bool forceRefresh, bool block)
        {
            if (!forceRefresh && value != null && lastActionTime.HasValue
                && (DateTime.Now - lastActionTime.Value).TotalMilliseconds < interval)
                return;
            action(ref value, block);
            lastActionTime = DateTime.Now;
        }
    }
}
