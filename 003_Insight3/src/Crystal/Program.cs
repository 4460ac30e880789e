using System;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Crystal
{
    static class Program
    {
        /// <summary>
        /// Crystal.exe, started by GarteLix.exe or CrystalTransition with
        /// "/pass [/fromUpdate] [/updateSuccess]": connects to the database named in insight.ini
        /// and shows the main window, which asks for the employee's log-in.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            RensaFen.setAppInfo(RensaFen.Application.GarteLix, RensaFen.ApplicationSourceType.GarteLix, RensaFen.WindowsApplicationType.Application, null);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            // A database that refuses the log-in leaves no admin (DataBean throws for its caller to retry).
            while (admin == null)
            {
                if (DialogResult.Cancel.Equals(Logger.MessageBoxShow("Unable to Access Database...", "Verify Internet Connection and DataBase are active", MessageBoxButtons.RetryCancel)))
                    Environment.Exit(0);
                admin = NORMETOAdmin.Admin;
            }
            Application.Run(new MainPage(admin));
        }
    }
}
