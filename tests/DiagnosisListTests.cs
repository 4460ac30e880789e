using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 003/009 Records: a diagnosis entered in the record's diagnosis fields (code and description, one link) and
    // saved; the page's Diagnoses key (recPage.btnQKDiag_Click: repPage_diagList.show) lists it, and Change
    // Status, then Save, stores the new status in the record, read back from the database.
    public class DiagnosisListTests
    {
        [Fact]
        public void ChangeStatusStoresTheDiagnosisStatusInTheRecord()
        {
            int acctid;
            Employee dr;
            Insight3.recPage rec = RecordGridFieldsTests.Open("Bowman", out acctid, out dr,
                new Field { fid = 9301, type = Field.FieldType.diagCode, link = 1, link_row = 0, visible = true, default_page = 0, text = "Diagnosis" },
                new Field { fid = 9302, type = Field.FieldType.diagCode, link = 1, link_row = 1, visible = true, default_page = 0, text = "Description" });
            RecordGridFieldsTests.Call(rec, "setField", 9301, -1, true, "H40.11");
            RecordGridFieldsTests.Call(rec, "setField", 9302, -1, true, "Primary open-angle glaucoma");
            Assert.True(rec.save());
            // The record settings keep the template they first read (as from the program's start): pointed at this one.
            NORMETOAdmin.Admin.AppDataCont.getMedRecSettings().getData(NORMETOAdmin.Admin.getCurrentTemplateID(), null);

            RecordGridFieldsTests.Call(rec, "btnQKDiag_Click", null, null);
            repPage_diagList list = Application.OpenForms.OfType<repPage_diagList>().Single();
            ListView lv = (ListView)list.Controls.Find("listView1", true).Single();
            for (int i = 0; i < 1500 && lv.Items.Count == 0; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            ListViewItem row = lv.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "H40.11");
            row.Selected = true;
            Button change = (Button)list.Controls.Find("btnChangeStatus", true).Single();
            change.PerformClick();
            ((ComboBox)list.Controls.Find("comboStatus", true).Single()).SelectedItem = "Chronic";
            change.PerformClick();
            list.Close();

            NORMETOAdmin admin = NORMETOAdmin.Admin;
            AuditLog_RecordAction.AddWrapper al;
            MedComp saved = admin.getMedComp(acctid, out al).Single();
            MedRecProblem back = Assert.Single(saved.getMedRecDiags(admin.readCurrentDiagFields(), out al));
            Assert.Equal("H40.11", back.code.Code);
            Assert.Equal("Chronic", back.status.Text);
            rec.FindForm().Dispose();
        }
    }
}
