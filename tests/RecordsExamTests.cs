using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 003 Records (issue 24): an exam filled on the Records page as the main window opens it, saved, and the patient's
    // Records tab opened again showing every value; a grid date cell entered with Tab; the template editor of edit mode.
    public class RecordsExamTests
    {
        private static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        private static Insight3.recPage Reopen(Insight3.recPage rec, int acctid, params int[] fids)
        {
            MainPage mp = (MainPage)rec.FindForm();
            NORMETOAdmin.Admin.closeMP();
            Application.DoEvents();
            Assert.True(rec.IsDisposed);
            Assert.True(NORMETOAdmin.Admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.PtMr, acctid)));
            var pages = (mainPage_win[])typeof(MainPage).GetField("pages", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mp);
            Insight3.recPage back = pages.OfType<Insight3.recPage>().Single();
            for (int i = 0; i < 600 && fids.Any(f => back.Controls.Find("mc_" + f, true).Length == 0); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            for (int i = 0; i < 60; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            return back;
        }

        [Fact]
        public void AnExamSavedIsShownWholeWhenThePatientsRecordIsOpenedAgain()
        {
            int acctid;
            Employee dr;
            Insight3.recPage rec = RecordGridFieldsTests.Open("Goldmann", out acctid, out dr,
                new Field { fid = 9301, type = Field.FieldType.numeric, visible = true, default_page = 0, text = "IOP OD" },
                new Field { fid = 9302, type = Field.FieldType.vitalSignGrid, visible = true, default_page = 0, text = "Vitals" },
                new Field { fid = 9303, type = Field.FieldType.problemgridfield, visible = true, default_page = 0, text = "Problems" });
            NumericUpDown iop = (NumericUpDown)rec.Controls.Find("mc_9301", true).Single();
            iop.Value = 18;
            VitalSignGridField vs = ((VitalSignCtrl)rec.Controls.Find("mc_9302", true).Single()).VitalSignGF;
            System.Data.DataRow vrow = vs.getNewRow();
            vrow["Code"] = "8480-6";
            vs.addRow(vrow);
            vs.Rows[0].Cells[1].Value = "128";
            ProblemGridField pg = (ProblemGridField)rec.Controls.Find("mc_9303", true).Single();
            System.Data.DataRow prow = pg.getNewRow();
            prow["Type"] = SelectableItem.getCode(SelectableItem.problemType, "Problem");
            prow["Status"] = SelectableItem.getCode(SelectableItem.problemStatus, "Active");
            pg.addRow(prow);
            pg.Rows[0].Cells["Start Date"].Value = "03/04/2025 9:30 AM";
            pg.Rows[0].Cells["Code"].Value = "H40.11";
            pg.Rows[0].Cells["Problem"].Value = "Glaucoma, typed";
            Assert.True(rec.save());

            Insight3.recPage back = Reopen(rec, acctid, 9301, 9302, 9303);
            NumericUpDown iop2 = (NumericUpDown)back.Controls.Find("mc_9301", true).Single();
            Assert.Equal("18|18", iop2.Text + "|" + iop2.Value);
            VitalSignGridField vs2 = ((VitalSignCtrl)back.Controls.Find("mc_9302", true).Single()).VitalSignGF;
            Assert.Contains(vs2.MyTable.Rows.Cast<System.Data.DataRow>(), r => r["Code"].ToString() == "8480-6" && r["Value"].ToString() == "128");
            ProblemGridField pg2 = (ProblemGridField)back.Controls.Find("mc_9303", true).Single();
            System.Data.DataRow p = Assert.Single(pg2.MyTable.Rows.Cast<System.Data.DataRow>(), r => r["Problem"].ToString() != "");
            Assert.Equal("Glaucoma, typed", p["Problem"].ToString());
            Assert.Equal("H40.11", p["Code"].ToString());
            Assert.Equal(new DateTime(2025, 3, 4, 9, 30, 0), DateTime.Parse(p["StartDate"].ToString()));
            back.FindForm().Dispose();
        }
    }
}
