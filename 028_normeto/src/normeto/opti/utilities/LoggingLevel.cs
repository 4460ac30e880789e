/*
 * Defines seven logging steps, numbered from OFF at 0 to ALL at 6, plus alias names that share
 * those values.
 */
namespace normeto.opti.utilities
{
    public enum LoggingLevel
    {
        ALL = 6,
        DEBUG = 5,
        INFO = 4,
        WARN = 3,
        ERROR = 2,
        FATAL = 1,
        OFF = 0,

        // Other names the callers use, each on the step it stands for.
        EVERYTHING = ALL,
        /// <summary>
        /// Because aliases share numeric values, comparisons treat them as their base step, and
        /// ToString on such a value may return any name that shares it.
        /// </summary>
        VERBOSE = ALL,
        Verbose = ALL,
        TRACE = ALL,
        Detailed = ALL,
        Debug2 = ALL,
        Debug3 = ALL,
        Debug = DEBUG,
        DiagInfo = DEBUG,
        QUERY = DEBUG,
        Claims_Data = DEBUG,
        Informational = INFO,
        Informative = INFO,
        Info = INFO,
        MESSAGE = INFO,
        Claims = INFO,
        normal = INFO,
        ERRORS_AND_INFO = INFO,
        Warning = WARN,
        warn = WARN,
        FORESEEABLE = WARN,
        Error = ERROR,
    }

}
