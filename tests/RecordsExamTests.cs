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
        [Fact]
        public void TabIntoAGridDateCellOpensItForTyping()
        {
            int acctid;
            Employee dr;
            Insight3.recPage rec = RecordGridFieldsTests.Open("Tonometer", out acctid, out dr,
                new Field { fid = 9311, type = Field.FieldType.vitalSignGrid, visible = true, default_page = 0, text = "Vitals" });
            VitalSignGridField vs = ((VitalSignCtrl)rec.Controls.Find("mc_9311", true).Single()).VitalSignGF;
            int start = vs.Columns["Start Date"].Index;
            vs.Focus();
            vs.CurrentCell = vs.Rows[0].Cells[0];
            // The Tab key as the grid takes it (DataGridView.ProcessTabKey), cell by cell to the start date: Crystal
            // ended there under Mono.
            for (int i = 0; i < 6 && vs.CurrentCell.ColumnIndex != start; i++)
                typeof(DataGridView).GetMethod("ProcessTabKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(vs, new object[] { Keys.Tab });
            Assert.Equal(start, vs.CurrentCell.ColumnIndex);
            Assert.NotNull(vs.EditingControl);
            rec.FindForm().Dispose();
        }

        [Fact]
        public void ATemplateMadeInTheEditorHoldsItsPickListAndAFamilyHistoryFieldAtItsSize()
        {
            int acctid;
            Employee dr;
            Insight3.recPage rec = RecordGridFieldsTests.Open("Bowman", out acctid, out dr,
                new Field { fid = 9321, type = Field.FieldType.textBox1line, visible = true, default_page = 0, text = "VA OD" });
            MenuItem ehr = Get<MenuItem>(rec, "EHR_SettingsMI");
            ehr.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Edit Medical Record Templates").PerformClick();
            Application.DoEvents();
            // The edit row lies below the tabs, where it can be clicked.
            TabControl tabs = Get<TabControl>(rec, "tabControl1");
            Button stop = Get<Button>(rec, "button8");
            Assert.True(stop.Visible);
            Assert.True(stop.Top >= tabs.Bottom);

            Insight3.recPage_edit rpe = Get<Insight3.recPage_edit>(rec, "rpe");
            ListBox fieldsLB = Get<ListBox>(rpe, "fieldsLB");
            fieldsLB.SelectedIndex = fieldsLB.Items.Cast<object>().ToList().FindIndex(o => o.ToString().StartsWith("9321:"));
            Get<TextBox>(rpe, "listTB").Lines = new[] { "20/20", "20/25" };
            rpe.Controls.OfType<Button>().Single(b => b.Text == "New Field").PerformClick();
            Get<TextBox>(rpe, "textTB").Text = "Family History";
            Get<ComboBox>(rpe, "typeCB").SelectedItem = Field.FieldType.familyHistory;
            Get<NumericUpDown>(rpe, "widthUD").Value = 400;
            Get<NumericUpDown>(rpe, "heightUD").Value = 100;
            rpe.Controls.OfType<Button>().Single(b => b.Text == "Keep Changes").PerformClick();
            int famFid = rpe.f.Max(f => f.fid);
            // The tab menu's Add Field To Tab, right-clicked at 10,200 on the tab (the menu's source and point set as
            // its Show sets them; Show runs a modal loop under Mono).
            ContextMenu cm = Get<ContextMenu>(rec, "cm");
            cm.Tag = new System.Drawing.Point(10, 200);
            typeof(ContextMenu).GetField(Type.GetType("Mono.Runtime") != null ? "src_control" : "sourceControl", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cm, tabs.TabPages[0]);
            cm.MenuItems[0].PerformClick();
            Application.DoEvents();
            Assert.Equal(new System.Drawing.Size(400, 100), rec.Controls.Find("lv_" + famFid, true).Single().Size);
            // Stop Editing and Save Changes To Database, as the page's own save asks it (no closing prompts).
            typeof(Insight3.recPage).GetMethod("button8_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rec, new object[] { null, null });

            MedRecTemplate saved = NORMETOAdmin.Admin.getTemplate(NORMETOAdmin.Admin.getCurrentTemplateID());
            F9s list = saved.F9sArray.Single(f => f.fid == 9321);
            // The field's pick-list for its first line, as the page's F9 menu reads it (row = line of the field).
            Assert.Equal(new[] { "20/20", "20/25" }, list.vals[0]);
            Assert.Equal(Field.FieldType.familyHistory, saved.FieldArray.Single(f => f.fid == famFid).type);
            Assert.Contains(saved.FieldPageArray, fp => fp.fid == famFid && fp.width == 400 && fp.height == 100);

            // The page opened again on the new template shows the family history list.
            Insight3.recPage back = Reopen(rec, acctid, famFid);
            Assert.IsAssignableFrom<ListView>(back.Controls.Find("lv_" + famFid, true).Single());
            back.FindForm().Dispose();
        }
        [Fact]
        public void ATemplateWithAScriptListOpensTheRecordsPage()
        {
            int acctid;
            Employee dr;
            // The page's drug-list refresh cast the Script List's control (a CNIMedList) to a ListView; it fills the
            // Drug History List's.
            Insight3.recPage rec = RecordGridFieldsTests.Open("Javal", out acctid, out dr,
                new Field { fid = 9371, type = Field.FieldType.scriptlist, visible = true, default_page = 0, text = "Scripts" },
                new Field { fid = 9372, type = Field.FieldType.drughistlist, visible = true, default_page = 0, text = "Medications" });
            Assert.IsType<CNIMedList>(rec.Controls.Find("lv_9371", true).Single());
            Assert.NotEmpty(((ListView)rec.Controls.Find("lv_9372", true).Single()).Columns);
            rec.FindForm().Dispose();
        }
        [Fact]
        public void TheDoctorChosenOnTheExamShownIsTheRecordsDoctor()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Employee dr = new Employee { first = "Hermann", last = "Snellen", active = true, doctor = true, password = "exam-" + DateTime.Now.Ticks };
            Assert.True(admin.createEmp(dr, false));
            int acctid = admin.createPatient(new Patient { patient_first_name = "Eva", patient_last_name = "Donders", patient_sex = 'F', birthday = new DateTime(1970, 1, 2) }, true);
            MainPage mp = new MainPage(admin);
            mp.Show();
            Application.DoEvents();
            Assert.True(admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.PtMr, acctid)));
            Application.DoEvents();
            var pages = (mainPage_win[])typeof(MainPage).GetField("pages", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mp);
            Insight3.recPage rec = pages.OfType<Insight3.recPage>().Single();
            // The doctor picked in the box above today's exam, no old record opened.
            ComboBox provider = Get<ComboBox>(rec, "providerCmbBx");
            provider.SelectedItem = provider.Items.OfType<Employee>().Single(e => e.empid == dr.empid);
            Assert.Equal(dr.empid, rec.getDoctorID());
            mp.Dispose();
        }
        [Fact]
        public void AnExamKeepsItsValuesWhenFindPatientOpensAnother()
        {
            int acctid;
            Employee dr;
            Insight3.recPage rec = RecordGridFieldsTests.Open("Schiotz", out acctid, out dr,
                new Field { fid = 9361, type = Field.FieldType.textBox1line, visible = true, default_page = 0, text = "VA OD" });
            rec.Controls.Find("mc_9361", true).Single().Text = "20/40";
            MainPage mp = (MainPage)rec.FindForm();
            int other = NORMETOAdmin.Admin.createPatient(new Patient { patient_first_name = "Olga", patient_last_name = "Pflug", patient_sex = 'F', birthday = new DateTime(1966, 5, 6) }, true);
            // Find Patient's choice arrives while its dialog runs: Mono keeps the main window disabled then.
            mp.Enabled = false;
            NORMETOAdmin.Admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Patient, other));
            mp.Enabled = true;
            Assert.True(rec.IsDisposed);
            AuditLog_RecordAction.AddWrapper al;
            Assert.Equal("20/40", CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getMedComp(acctid, out al).Single().xml, "9361"));
            mp.Dispose();
        }
    }
}
