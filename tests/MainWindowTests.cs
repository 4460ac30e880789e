using System;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 003: Crystal.exe's main window. After the log-in it opens a patient's chart, bill and record the way the
    // pages move between tabs (NORMETOAdmin.loadMainEH), and the Admin page. The Reminders, Schedule and
    // Reports pages host WPF controls, which need Windows.
    public class MainWindowTests
    {
        [Fact]
        public void AfterTheLogInThePatientsPagesAndTheAdminPageOpen()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Alice";
            pat.patient_last_name = "Ball";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1952, 7, 24);
            int acctid = admin.createPatient(pat, true);
            // Without user-level security the office works as its regular employee, whose rights the
            // Admin > Company page sets; here: all rights.
            Company comp = admin.getComp();
            comp.regEmp = "<B>1</B>";
            Assert.True(admin.updateComp(comp));

            MainPage mp = new MainPage(admin);
            mp.Show();
            Application.DoEvents();
            Assert.NotNull(admin.currentEmp);

            Assert.True(admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Patient, acctid)));
            Assert.True(admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Invoice, acctid)));
            Assert.True(admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.PtMr, acctid)));
            Assert.True(admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.ADMIN, acctid)));
            mp.Dispose();
        }
    }
}
