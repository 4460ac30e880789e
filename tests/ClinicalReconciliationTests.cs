/*
 * Saves one allergy for a new patient and opens the reconciliation dialog modally. An Idle handler
 * consolidates, finalizes and closes it. The test then checks that the refresh callback ran and
 * that one allergy with the same drug is stored under a new id.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Records: clinical reconciliation as the record page's Consolidate menu opens it (new recPage_clinicalRecon(
    // admin, acctid, null, markMedRecConcil).ShowDialog()); on its allergy tab the chart's allergy is consolidated and
    // finalized, which stores the consolidated list as the patient's allergies again, and Close tells the page.
    public class ClinicalReconciliationTests
    {
        [Fact]
        public void FinalizingTheAllergyTabStoresTheConsolidatedAllergies()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Henrietta";
            pat.patient_last_name = "Lacks";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1951, 8, 1);
            int acctid = admin.createPatient(pat, true);
            Medication drug = new Medication();
            drug.RxCode = "2670";
            drug.Generic = "Codeine";
            DrugAllergy allergy = new DrugAllergy();
            allergy.Drug = drug;
            new drugallergyWrapper(allergy, acctid).save(NORMETOAdmin.DataViewType.RecordsPage);
            AuditLog_RecordAction.AddWrapper al;
            // Exactly one allergy must exist beforehand; its fid is compared with the one stored
            // afterwards.
            drugallergyWrapper before = Assert.Single(drugallergyWrapper.getAllDrugAllergies(acctid, out al));

            bool refreshed = false, started = false;
            // The fourth argument is the callback that closing invokes; here it only sets a flag.
            recPage_clinicalRecon dlg = new recPage_clinicalRecon(admin, acctid, null, (s, e) => refreshed = true);
            EventHandler user = (s, e) =>
            {
                // Idle fires repeatedly while the dialog is up, so started makes the three clicks
                // happen only once and not before the dialog is visible.
                if (started || !dlg.Visible) return;
                started = true;
                dlg.Controls.Find("consolidateBtn", true).Cast<Button>().Single().PerformClick();
                dlg.Controls.Find("finalizeBtn", true).Cast<Button>().Single().PerformClick();
                dlg.Controls.Find("closeBtn", true).Cast<Button>().Single().PerformClick();
            };
            Application.Idle += user;
            // Blocks until closeBtn closes the dialog.
            dlg.ShowDialog();
            Application.Idle -= user;

            Assert.True(refreshed);
            drugallergyWrapper after = Assert.Single(drugallergyWrapper.getAllDrugAllergies(acctid, out al));
            // The fid differs because finalizing stored the consolidated allergy as a new row
            // instead of keeping the old one.
            Assert.NotEqual(before.fid, after.fid);
            Assert.Equal("2670", after.allergy.Drug.RxCode);
            Assert.Equal("Codeine", after.allergy.Drug.Generic);
        }
    }
}
