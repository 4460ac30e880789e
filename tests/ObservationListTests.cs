using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Records: the record page's Observations key (recPage.btnQKObs_Click: repPage_obsList.show(admin,
    // acctid)) lists the patient's vital-sign observations; a blood pressure reading chosen and set to Final with
    // Change Status is stored with its new status, read back from the database.
    public class ObservationListTests
    {
        [Fact]
        public void ChangeStatusStoresTheObservationAsFinal()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Scipione";
            pat.patient_last_name = "Riva-Rocci";
            pat.patient_sex = 'M';
            pat.birthday = new DateTime(1943, 8, 7);
            int acctid = admin.createPatient(pat, true);
            // An encounter observation as the observation dialog stores it (repPage_obsAdd: saveObservation).
            Observation bp = new Observation();
            bp.Identifier = new HL7DataType();
            bp.Identifier.Identifier = "8480-6";
            bp.Identifier.Text = "Systolic blood pressure";
            bp.Identifier.NameOfCodingSystem = "LN";
            bp.DateTime = DateTime.Today;
            bp.ValueType = Observation.Type.NM;
            bp.ObservationValue = new ObservationValue();
            bp.ObservationValue.Nm = new HL7DataType();
            bp.ObservationValue.Nm.NumericValue = 128;
            bp.ResultStatus = 'W';
            admin.saveObservation(acctid, bp, null);

            repPage_obsList list = repPage_obsList.show(admin, acctid, null);
            ListView lv = (ListView)list.Controls.Find("obsListView", true).Single();
            ListViewItem row = lv.Items.Cast<ListViewItem>().Single(i => i.SubItems[0].Text == "8480-6");
            row.Selected = true;
            ((ComboBox)list.Controls.Find("changeStatusComboBox", true).Single()).SelectedItem = "Final";
            list.Controls.OfType<Button>().Single(b => b.Text == "Change Status").PerformClick();

            AuditLog_RecordAction.AddWrapper al;
            Observation back = Assert.Single(admin.getObservations(acctid, out al));
            Assert.Equal('F', back.ResultStatus);
            Assert.Equal(128, back.ObservationValue.Nm.NumericValue);
            Assert.Equal("F", lv.Items.Cast<ListViewItem>().Single().SubItems[7].Text);
            list.Close();
        }
    }
}
