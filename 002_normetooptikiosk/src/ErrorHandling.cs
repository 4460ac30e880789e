using System;

namespace normeto.opti.kiosk
{
    /// <summary>
    /// Error reports of the kiosk: one dated line each, appended to the given log file.
    /// </summary>
    internal static class ErrorHandling
    {
        public static void errorReport(object sender, string source, string message, string logPath)
        {
            System.IO.File.AppendAllText(logPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + source + ": " + message + Environment.NewLine);
        }
    }
}
