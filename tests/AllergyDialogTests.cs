using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Records: the Allergy Add dialog as recPage opens it (new repPage_AllergyAdd(admin, acctid,
    // updateDrugAllergy, wrap).Show()) with a drug chosen; Save Drug Allergy stores it for the patient (wrap.save),
    // tells the record page, and lists it again from the database.
    public class AllergyDialogTests
    {
        [Fact]
        public void SaveDrugAllergyStoresTheAllergyForThePatient()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Alexander";
            pat.patient_last_name = "Fleming";
            pat.patient_sex = 'M';
            pat.birthday = new DateTime(1948, 8, 6);
            int acctid = admin.createPatient(pat, true);

            Medication drug = new Medication();
            drug.RxCode = "7980";
            drug.Generic = "Penicillin G";
            DrugAllergy chosen = new DrugAllergy();
            chosen.Drug = drug;
            drugallergyWrapper saved = null;
            repPage_AllergyAdd dlg = new repPage_AllergyAdd(admin, acctid, (s, e) => saved = e.drugAllergyWrap,
                new drugallergyWrapper(chosen, acctid));
            dlg.Show();

            dlg.Controls.OfType<Button>().Single(b => b.Text == "Save Drug Allergy").PerformClick();

            Assert.NotNull(saved);
            AuditLog_RecordAction.AddWrapper al;
            drugallergyWrapper back = Assert.Single(drugallergyWrapper.getAllDrugAllergies(acctid, out al));
            Assert.Equal("7980", back.allergy.Drug.RxCode);
            Assert.Equal("Penicillin G", back.allergy.Drug.Generic);
            Assert.False(string.IsNullOrEmpty(back.allergy.Status));
            Assert.Equal(saved.allergy.Status, back.allergy.Status);
            dlg.Close();
        }
    }
}
