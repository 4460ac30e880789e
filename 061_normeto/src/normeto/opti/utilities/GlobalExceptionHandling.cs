/*
 * Installs process-wide handlers that log otherwise unhandled exceptions. Set subscribes to
 * AppDomain.UnhandledException and to Application.ThreadException for Windows Forms threads. It
 * then switches the forms unhandled-exception mode to CatchException, so UI-thread exceptions
 * reach the second handler instead of the default error dialog. Both handlers build the same
 * bannered text from NORMETO_System_Exception.printMessage and pass it to Logger.Write, with start
 * and end lines in NORMETOLog. The hasBeenSet flag keeps repeated calls, such as one from
 * setAppInfo, from subscribing twice and logging each exception twice.
 */
using VelteRix;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Threading;

namespace normeto.opti.utilities
{
    public class GlobalExceptionHandling
    {
		/// <summary>
		/// Set only after all three registrations succeed, so a call that throws midway can be
		/// retried.
		/// </summary>
		public static bool hasBeenSet;

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
        public static void Set()
        {
			if (hasBeenSet) return;
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledException_Event);
            Application.ThreadException += new ThreadExceptionEventHandler(ThreadException_Event);
            // Windows Forms throws InvalidOperationException if this mode is changed after the
            // first window has been created, so Set has to run early in startup.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			hasBeenSet = true;
        }
        /// <summary>
        /// Only logs; returning from an AppDomain unhandled-exception handler does not keep the
        /// process alive.
        /// </summary>
        private static void UnhandledException_Event(object sender, UnhandledExceptionEventArgs args)
        {
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "start");
            if (args == null || args.ExceptionObject == null)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "end, args == null || args.ExceptionObject == null");
                return;
            }
            Exception e = (Exception)args.ExceptionObject;
            StringBuilder eMsg = new StringBuilder();
            eMsg.Append("--------------------------------------------------------------------------------------------- ").Append(Environment.NewLine);
            eMsg.Append("------------------------------------ Unhandled Exception ------------------------------------ ").Append(Environment.NewLine);
            eMsg.Append("--------------------------------------------------------------------------------------------- ").Append(Environment.NewLine);
            eMsg.Append(VelteRix.NORMETO_System_Exception.printMessage(e, false));
            eMsg.Append("--------------------------------------------------------------------------------------------- ").Append(Environment.NewLine);
            eMsg.Append("--------------------------------------------------------------------------------------------- ").Append(Environment.NewLine);
            Logger.Write(LoggingLevel.normal, eMsg.ToString(), true, false);
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "end");
        }

        /// <summary>
        /// With CatchException mode and this handler attached, the message loop goes on after the
        /// exception is logged, so the application keeps running.
        /// </summary>
        private static void ThreadException_Event(object sender, ThreadExceptionEventArgs args)
        {
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "start");
            if (args == null || args.Exception == null)
            {
                // The "ExceptionObject" wording is copied from the other handler; the check here
                // is on args.Exception.
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "end, args == null || args.ExceptionObject == null");
                return;
            }
            Exception e = args.Exception;
            StringBuilder eMsg = new StringBuilder();
            eMsg.Append("--------------------------------------------------------------------------------------------- ").Append(Environment.NewLine);
            eMsg.Append("------------------------------------ Unhandled Exception ------------------------------------ ").Append(Environment.NewLine);
            eMsg.Append("--------------------------------------------------------------------------------------------- ").Append(Environment.NewLine);
            eMsg.Append(VelteRix.NORMETO_System_Exception.printMessage(e, false));
            eMsg.Append("--------------------------------------------------------------------------------------------- ").Append(Environment.NewLine);
            eMsg.Append("--------------------------------------------------------------------------------------------- ").Append(Environment.NewLine);
            Logger.Write(LoggingLevel.normal, eMsg.ToString(), true, false);
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "end");
        }
    }
}
