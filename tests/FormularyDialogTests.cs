using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Drug formulary: Add on Admin > Defaults' formulary panel opens the formulary dialog modally
    // (new recPage_formulary(new MedicationOrder(), updateDrugFormulary, 0)); a drug typed in and Add Drug hand
    // the order to the page's handler, which adds it to the formulary (formularyWrapper.addMedication); the
    // formulary is read back from the database.
    public class FormularyDialogTests
    {
        [Fact]
        public void DrugAddedInTheDialogIsStoredInTheFormulary()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            string code = "RX" + DateTime.Now.Ticks;
            EventHandler updateDrugFormulary = (s, e) =>
                formularyWrapper.addMedication(admin, (MedicationOrder)((BasicOrder)s).Item);
            // The dialog shows itself modally from its constructor: fill it in once it is up.
            EventHandler user = null;
            user = (s, e) =>
            {
                recPage_formulary f = Application.OpenForms.OfType<recPage_formulary>().FirstOrDefault();
                if (f == null) return;
                Application.Idle -= user;
                MedWindow mw = f.Controls.OfType<MedWindow>().Single();
                mw.medCode.Text = code;
                mw.medGeneric.Text = "Latanoprost";
                mw.medBrandName.Text = "Xalatan";
                f.Controls.OfType<Button>().Single().PerformClick();
            };
            Application.Idle += user;

            new recPage_formulary(new MedicationOrder(), updateDrugFormulary, 0);

            MedicationOrder back = formularyWrapper.listMedications().Single(m => m.Drug != null && m.Drug.RxCode == code);
            Assert.Equal("Latanoprost", back.Drug.Generic);
            Assert.Equal("Xalatan", back.Drug.BrandName);
        }
    }
}
