using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Labs: the result editor (LabResultTest) as the lab result dialog's Add Result opens it for the selected test;
    // its Save Result hands the observation back to the dialog, and Save & Exit stores it with the patient's result.
    public class LabResultTestTests
    {
        [Fact]
        public void ResultEnteredInTheResultEditorIsStoredWithTheTest()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Gerty";
            pat.patient_last_name = "Cori";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1956, 8, 15);
            int acctid = admin.createPatient(pat, true);
            // The office's phone, filled in on Admin > Company, goes on the result's facility.
            Company comp = admin.getComp();
            if (string.IsNullOrEmpty(comp.phone)) { comp.phone = "(555) 010-0100"; Assert.True(admin.updateComp(comp)); }
            File file = new File(0, 0, acctid, 1, null, null, null, null, 0, null);
            LabResultDatail dlg = new LabResultDatail(file, file.acctid, null, false, new NORMETOControl.ControlWrapper());

            // The user, once each dialog is up: Add Test (organisation prompt cancelled), Add Result, the result typed
            // in and saved, then Save & Exit.
            int step = 0;
            EventHandler user = (s, e) =>
            {
                Form org = Application.OpenForms.OfType<LabPerformingOrganizationForm>().FirstOrDefault();
                if (org != null) { org.Close(); return; }
                LabResultTest test = Application.OpenForms.OfType<LabResultTest>().FirstOrDefault();
                if (step == 1 && test != null && test.Visible)
                {
                    step = 2;
                    ((HL7CodeView)test.Controls.Find("resultObsId", true).Single()).Code = new HL7CodeType { Code = "2345-7", Name = "Glucose" };
                    test.Controls.Find("resultTestValue", true).Single().Text = "5.4";
                    ((HL7CodeView)test.Controls.Find("resultUnits", true).Single()).Code = new HL7CodeType { Code = "mmol/L", Name = "mmol/L" };
                    test.Controls.Find("referenceRangeTB", true).Single().Text = "3.9-5.6";
                    ((Button)test.Controls.Find("btnAddTest", true).Single()).PerformClick();
                }
                else if (step == 0 && dlg.Visible)
                {
                    step = 1;
                    ((Button)dlg.Controls.Find("btnAddTest", true).Single()).PerformClick();
                    ((Button)dlg.Controls.Find("btnAddResult", true).Single()).PerformClick();
                    step = 3;
                }
                else if (step == 3)
                {
                    step = 4;
                    dlg.Controls.Find("button2", true).Cast<Button>().Single().PerformClick();
                }
            };
            Application.Idle += user;
            DialogResult answer = dlg.ShowDialog();
            Application.Idle -= user;

            Assert.Equal(DialogResult.OK, answer);
            AuditLog_RecordAction.AddWrapper al;
            File stored = Assert.Single(admin.getEHRFiles(acctid, 1, out al));
            LabResult back = NORMETOAdmin.Deserialize<LabResult>(Wrapper.ByteArrayToStr(stored.data), true);
            ObservationResult result = Assert.Single(Assert.Single(back.ObservationRequests).Results);
            Assert.Equal("2345-7", result.ObsID.Code);
            Assert.Equal("Glucose", result.ObsID.Name);
            Assert.Equal("5.4", result.Value);
            Assert.Equal("mmol/L", result.Units.Code);
            Assert.Equal("3.9-5.6", result.ReferenceRange);
        }
    }
}
