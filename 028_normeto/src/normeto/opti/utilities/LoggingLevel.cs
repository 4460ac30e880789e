namespace normeto.opti.utilities
{
    public enum LoggingLevel
    {
        /// <summary>
        /// Values rise from OFF at 0 to ALL at 6.
        /// </summary>
        ALL = 6,
        DEBUG = 5,
        INFO = 4,
        WARN = 3,
        ERROR = 2,
        FATAL = 1,
        OFF = 0,
    }

}
