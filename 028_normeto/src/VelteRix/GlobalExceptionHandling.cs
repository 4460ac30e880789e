/*
 * Installs a process-wide handler for exceptions that no code caught. It logs each one as FATAL
 * with its message and stack trace and, in an interactive session, shows the same text in a
 * message box. Set should run once at startup, because each further call adds another subscription
 * and the report would then appear more than once.
 */
using System;
using System.Text;
using System.Security.Permissions;
using normeto.opti.utilities;

namespace VelteRix
{
    public class GlobalExceptionHandling
    {
        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
        public static void Set()
        {
            var currentDomain = default(AppDomain);
            currentDomain = AppDomain.CurrentDomain;
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(exceptionEvent);
        }

        private static void exceptionEvent(object sender, UnhandledExceptionEventArgs args)
        {
            if (args == null || args.ExceptionObject == null) return;
            var ex = (Exception)args.ExceptionObject;
            StringBuilder sb = new StringBuilder();
            // Two known causes get a plain-language first line; every other exception, including
            // an InvalidOperationException with a different message, gets the generic line below.
            if (ex is UnauthorizedAccessException)
                sb.Append("Please close this program and re-run it with administrator privileges.");
            else if (ex is InvalidOperationException)
            {
                if (ex.Message.Contains("Connection must be valid and open"))
                    sb.Append("Error connecting to database.");
            }
            if(sb.Length<1)
                sb.Append("Fatal error encountered.");
            sb.Append(Environment.NewLine).Append(Environment.NewLine);
            sb.Append("----------------- Exception -----------------").Append(Environment.NewLine);
            sb.Append(ex.Message).Append(Environment.NewLine);
            sb.Append("----------------- StackTrace -----------------").Append(Environment.NewLine);
            sb.Append(ex.StackTrace).Append(Environment.NewLine);
            sb.Append("----------------------------------------------").Append(Environment.NewLine);
            Logger.Write(LoggingLevel.FATAL,sb.ToString());
            // Skipped for services and other non-interactive sessions, where nobody could answer a
            // dialog.
            if (Environment.UserInteractive)
                CustomMessageBox.ShowBox("Error", sb.ToString(), true);
            return;
        }
    }
}
