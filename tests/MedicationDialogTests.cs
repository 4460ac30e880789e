using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 009 Records: the medication editor as the record page's drug list opens it (repPage_MedAdd.show(acctid,
    // updateDrugList, null)) with a drug typed in; Save hands the order to the page's handler, which stores it
    // (e.orderWrap.save) and lists the patient's medications again from the database.
    public class MedicationDialogTests
    {
        [Fact]
        public void SaveStoresTheMedicationForThePatient()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "James";
            pat.patient_last_name = "Black";
            pat.patient_sex = 'M';
            pat.birthday = new DateTime(1944, 6, 14);
            int acctid = admin.createPatient(pat, true);

            EventHandler<OrderUpdatedEventArgs> updateDrugList = (s, e) => e.orderWrap.save(e.dataViewType, false);
            repPage_MedAdd.show(acctid, updateDrugList, null);
            repPage_MedAdd dlg = Application.OpenForms.OfType<repPage_MedAdd>().Single();
            MedWindow mw = dlg.Controls.OfType<MedWindow>().Single();
            mw.medCode.Text = "10582";
            mw.medGeneric.Text = "Timolol";
            mw.medBrandName.Text = "Timoptic";
            mw.medStatus.SelectedIndex = 0;
            string status = SelectableItem.getCode(mw.medStatus);
            mw.medStartDt.Value = new DateTime(2024, 3, 1);

            dlg.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();

            AuditLog_RecordAction.AddWrapper al;
            orderWrapper back = Assert.Single(orderWrapper.retrieveMedicationsFromDatabase(acctid, out al));
            MedicationOrder mo = (MedicationOrder)back.Order.Item;
            Assert.Equal("10582", mo.Drug.RxCode);
            Assert.Equal("Timolol", mo.Drug.Generic);
            Assert.Equal("Timoptic", mo.Drug.BrandName);
            Assert.Equal(status, back.Order.Status);
            Assert.Equal(new DateTime(2024, 3, 1), back.Order.Date.Date);
        }
    }
}
