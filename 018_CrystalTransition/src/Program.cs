/*
 * Entry point that starts the transition form only when "/pass" appears on the command line. It
 * records "/fromUpdate" and "/updateSuccess" into Form1's static flags before the form is built.
 */
using System;
using System.Windows.Forms;

using normeto.opti.utilities;

using VelteRix;

namespace Crystal_Transition
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            GlobalExceptionHandling.Set();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //####################################################################
            // listen to command-line args
            //####################################################################
            bool initialCheck = false;
            bool fromUpdate = false;
            bool updateSuccess = false;
            // The first element is this program's own path. It matches none of the switches, so it
            // is ignored.
            string[] args = Environment.GetCommandLineArgs();
            if (NORMETOArray.NotNullOrEmpty(args))
            {
                foreach (string arg in args)
                {
                    // Matching is exact and case-sensitive. "/PASS" or "-pass" is not recognized.
                    if (arg.Equals("/pass")) initialCheck = true;
                    else if (arg.Equals("/fromUpdate")) fromUpdate = true;
                    else if (arg.Equals("/updateSuccess")) updateSuccess = true;
                }
            }
            // Without "/pass", the user is warned and the process exits before any form or file
            // work.
            if (initialCheck == false)
            {
                string msg = "Can't start this program on its own. Please close this window and run GarteLix.exe.";
                CustomMessageBox.ShowBox("Warning", msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);

                Environment.Exit(0);
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            // Must happen before the form is constructed, because the Form1 constructor starts the
            // update work straight away.
            Form1.fromUpdate = fromUpdate;
            Form1.updateSuccess = updateSuccess;

            Application.Run(new Form1());
        }
    }
}
