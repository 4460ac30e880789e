using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Patient search: New Patient opens addPatient filled from the search (findPat.addNewPatBtn_Click:
    // new addPatient(this, true, createPat, false, eh)); its Save creates the patient and hands the new account
    // on; the patient is read back from the database.
    public class PatientDialogTests
    {
        [Fact]
        public void AddPatientSaveCreatesThePatientAndHandsOnItsAccount()
        {
            Patient fill = new Patient();
            fill.patient_first_name = "Grace";
            fill.patient_last_name = "Hopper";
            fill.patient_sex = 'F';
            fill.birthday = new DateTime(1946, 12, 9);
            fill.patient_home_phone = "555-0142";
            fill.patient_city = "Arlington";
            string handed = null;
            addPatient ap = new addPatient(null, true, fill, false, (s, e) => handed = (string)s);
            Application.DoEvents();

            Button save = ap.Controls.OfType<Button>().Single(b => b.Text == "Save");
            save.PerformClick();
            Application.DoEvents();

            Assert.NotNull(handed);
            int acctid = int.Parse(handed);
            Assert.True(acctid > 0);
            AuditLog_RecordAction.AddWrapper al;
            Patient back = NORMETOAdmin.Admin.getPatient(acctid, out al);
            Assert.Equal("Grace", back.patient_first_name);
            Assert.Equal("Hopper", back.patient_last_name);
            Assert.Equal('F', back.patient_sex);
            Assert.Equal(new DateTime(1946, 12, 9), back.birthday);
            Assert.Equal("555-0142", back.patient_home_phone);
            Assert.Equal("Arlington", back.patient_city);
        }
    }
}
