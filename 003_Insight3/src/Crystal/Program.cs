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
            Application.Run(new MainPage(admin));
        }
    }
}
