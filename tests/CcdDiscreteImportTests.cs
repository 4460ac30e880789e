/*
 * Exports a source patient's allergy in a transition-of-care CCD and saves it as a file. That file
 * is imported into a second chart that has no allergies, while a timer closes the reconciliation
 * window the import opens. The allergy must end up only in the target chart's external records.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 009/023: a received summary-of-care CCD imported into a chart as the Direct-mail window's attachment import
    // does it (CCD_Discrete_Import.importCCD on the saved attachment): the document's allergy is stored as the chart's
    // external record, and the clinical reconciliation opens for that chart.
    public class CcdDiscreteImportTests
    {
        [Fact]
        public void CcdAllergyIsImportedAsTheChartsExternalRecord()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Elizabeth";
            pat.patient_last_name = "Blackwell";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1921, 2, 3);
            int source = admin.createPatient(pat, true);
            Medication drug = new Medication();
            drug.RxCode = "7980";
            drug.Generic = "Penicillin G";
            DrugAllergy allergy = new DrugAllergy();
            allergy.Drug = drug;
            allergy.Status = "Active";
            allergy.StartDate = new DateTime(2020, 4, 1);
            // The allergy is saved for the source patient, so it becomes part of that patient's
            // CCD.
            new drugallergyWrapper(allergy, source).save(NORMETOAdmin.DataViewType.DrugAllergyHistory);

            AuditLog_RecordAction.AddWrapper al;
            // The same out parameter is reused for Load and getCCDTransitionOfCare, so only the
            // last value remains.
            var ccd = ccdWrapper_R21.Load(source, null, out al).getCCDTransitionOfCare(null, null, out al);
            string path = Path.Combine(Path.GetTempPath(), "received-ccd-" + source + ".xml");
            System.IO.File.WriteAllText(path, Utilities.Serialize_Unsafe(ccd));

            Patient chart = new Patient();
            chart.patient_first_name = "Emily";
            chart.patient_last_name = "Blackwell";
            chart.patient_sex = 'F';
            chart.birthday = new DateTime(1926, 10, 8);
            // The target is a different patient with no allergies, so only the import can give it
            // one.
            int target = admin.createPatient(chart, true);
            Assert.True(target > 0);
            // The user closes the reconciliation once it is up.
            bool reconShown = false;
            // A Windows Forms timer ticks on the UI thread and keeps ticking while the
            // reconciliation window runs its message loop inside importCCD. Each tick closes any
            // open reconciliation and records that one was seen.
            Timer user = new Timer { Interval = 100 };
            user.Tick += (s, e) =>
            {
                foreach (recPage_clinicalRecon recon in Application.OpenForms.OfType<recPage_clinicalRecon>().ToList())
                {
                    reconShown = true;
                    recon.Close();
                }
            };
            user.Start();
            // The second argument is a message id built from the source account; the third is the
            // chart imported into.
            bool imported = new CCD_Discrete_Import().importCCD(path, "msg-" + source, target);
            // The timer is stopped after the import so that it closes no window opened later.
            user.Stop();

            Assert.True(imported);
            Assert.True(reconShown);
            drugallergyWrapper external = Assert.Single(admin.getAllergiesExternal(target, out al));
            Assert.Equal("7980", external.allergy.Drug.RxCode);
            // The source patient, whose allergy was saved as history, has no external allergies,
            // because the import writes only to the target.
            Assert.Empty(admin.getAllergiesExternal(source, out al));
        }
    }
}
