using System;
using System.Windows.Forms;
using normeto.libs;

namespace normeto.opti.kiosk
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must run before the first window is created, or it throws InvalidOperationException.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The sign-in screen on the database that insight.ini names, opened as the admin page's test kiosk opens it.
            Application.Run(new KioskScreen_v2(new KioskAdmin(false, NORMETOAdmin.Admin)));
        }
    }
}
