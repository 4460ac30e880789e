using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Labs: a new result in an order group's result list opens the lab result dialog modally
    // (AbeoLibsExtend.File.SubUserListItemEdit: new LabResultDatail(file, file.acctid, null, readOnly, ctrlWrap));
    // Add Test (its performing-organisation prompt cancelled) and Save & Exit store the result for the patient,
    // read back from the database with its test and the file's id as its filler order number.
    public class LabResultTests
    {
        [Fact]
        public void ResultWithATestIsStoredForThePatient()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Rosalind";
            pat.patient_last_name = "Franklin";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1950, 7, 25);
            int acctid = admin.createPatient(pat, true);
            // The office's phone, filled in on Admin > Company, goes on the result's facility.
            Company comp = admin.getComp();
            if (string.IsNullOrEmpty(comp.phone)) { comp.phone = "(555) 010-0100"; Assert.True(admin.updateComp(comp)); }
            File file = new File(0, 0, acctid, 1, null, null, null, null, 0, null);
            LabResultDatail dlg = new LabResultDatail(file, file.acctid, null, false, new NORMETOControl.ControlWrapper());

            // The user, once each dialog is up: Add Test, the organisation prompt cancelled, Save & Exit.
            bool started = false;
            EventHandler user = (s, e) =>
            {
                Form org = Application.OpenForms.OfType<LabPerformingOrganizationForm>().FirstOrDefault();
                if (org != null) { org.Close(); return; }
                if (started || !dlg.Visible) return;
                started = true;
                ((Button)dlg.Controls.Find("btnAddTest", true).Single()).PerformClick();
                dlg.Controls.Find("button2", true).Cast<Button>().Single().PerformClick();
            };
            Application.Idle += user;
            DialogResult answer = dlg.ShowDialog();
            Application.Idle -= user;

            Assert.Equal(DialogResult.OK, answer);
            AuditLog_RecordAction.AddWrapper al;
            File stored = Assert.Single(admin.getEHRFiles(acctid, 1, out al));
            LabResult back = NORMETOAdmin.Deserialize<LabResult>(Wrapper.ByteArrayToStr(stored.data), true);
            Assert.Equal(stored.fid.ToString(), back.OrderRequest.FillerOrderNumber);
            ObservationRequest test = Assert.Single(back.ObservationRequests);
            Assert.NotNull(Assert.Single(test.Results));
        }
    }
}
