/*
 * Builds a template with a button field whose command row is "Upload CCD and HTML" and a problem
 * grid, then opens the patient's record in the main page with the new doctor as provider. It
 * enters an allergy and a medication through the page's dialogs and a problem through the grid,
 * clicks the button, and checks the written CCD for the three codes. The failed portal upload then
 * raises two message boxes, one on the page's worker thread and one on this thread; both are
 * waited for and closed before the main page is disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 003 Records: a template button whose command is "Upload CCD and HTML" (recPage.runButtonCommands ->
    // uploadCCDandHTML) writes the patient's CCD to temp/ContinuityOfCare.xml beside the program (then hands it to the
    // patient portal, not reachable here). An allergy and a medication entered through the dialogs the page opens with
    // its own handlers, and a problem entered in the page's problem grid (field -100, which the CCD reads), are in it.
    public class RecordCcdTests
    {
        [Fact]
        public void TheCcdButtonWritesTheAllergyMedicationAndProblem()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            MedRecTemplate template = new MedRecTemplate();
            RecTabPage tab = new RecTabPage(false, false, false, false, "EX", "Exam", 0, false);
            // The tab is marked for saving, and both fields are placed on page 0 of it.
            tab.save = true;
            template.FieldArray = new[] {
                new Field { fid = 9701, type = Field.FieldType.button, visible = true, default_page = 0, text = "CCD" },
                new Field { fid = MedComp.FID_PROBLEM_GRID, type = Field.FieldType.problemgridfield, visible = true, default_page = 0, text = "Problems" } };
            // Each FieldPage gives one field its label and field positions and sizes; the button
            // sits above the grid.
            template.PageXML = NORMETOAdmin.convert2XML(new[] { tab }, new[] {
                new FieldPage(0, 9701, 10, 10, 120, 10, 300, 24, 0, 0, FieldPage.DefaultLabelFont, FieldPage.DefaultFieldFont, 0, 0),
                new FieldPage(0, MedComp.FID_PROBLEM_GRID, 10, 50, 120, 50, 800, 140, 0, 0, FieldPage.DefaultLabelFont, FieldPage.DefaultFieldFont, 0, 0) });
            // F9s binds button field 9701 to a single command row whose last entry is the command
            // that runButtonCommands acts on.
            template.F9sXML = NORMETOAdmin.convert2XML(new[] { new F9s(9701, new[] { new[] { "", "CP", "Upload CCD and HTML" } }) });
            Assert.True(admin.saveTemplate(template));
            Employee dr = new Employee();
            dr.first = "Herman";
            dr.last = "Snellen";
            dr.active = true;
            dr.doctor = true;
            dr.password = "ccd-" + DateTime.Now.Ticks;
            Assert.True(admin.createEmp(dr, false));
            Patient pat = new Patient();
            pat.patient_first_name = "Eva";
            pat.patient_last_name = "Snellen";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1962, 1, 19);
            int acctid = admin.createPatient(pat, true);
            Company comp = admin.getComp();
            comp.regEmp = "<B>1</B>";
            Assert.True(admin.updateComp(comp));
            MainPage mp = new MainPage(admin);
            mp.Show();
            Application.DoEvents();
            // loadMainEH opens the patient's record page (PtMr) for this account in the main
            // window shown above.
            Assert.True(admin.loadMainEH(null, new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.PtMr, acctid)));
            Application.DoEvents();
            // The main page keeps its open pages in a private array, so reflection is used to find
            // the single record page.
            var pages = (Callaren.mainPage_win[])typeof(MainPage).GetField("pages", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mp);
            Insight3.recPage rec = pages.OfType<Insight3.recPage>().Single();
            RecordGridFieldsTests.Call(rec, "top_click", null, null);
            ComboBox provider = (ComboBox)rec.GetType().GetField("providerCmbBx", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(rec);
            // The doctor is picked from the provider list by the empid that createEmp gave the new
            // employee.
            provider.SelectedItem = provider.Items.OfType<Employee>().Single(e => e.empid == dr.empid);
            // Waits up to 30 seconds (600 tries of 50 ms) for the problem grid's control to
            // appear; nothing is asserted here, and the Single call further down fails if it never
            // appears.
            for (int i = 0; i < 600 && rec.Controls.Find("mc_" + MedComp.FID_PROBLEM_GRID, true).Length == 0; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }

            Medication drug = new Medication();
            drug.RxCode = "7980";
            drug.Generic = "Penicillin G";
            DrugAllergy chosen = new DrugAllergy();
            chosen.Drug = drug;
            // The dialog is given rec.updateDrugAllergy, so its Save passes the chosen allergy to
            // the record page.
            var allergyDlg = new repPage_AllergyAdd(admin, acctid, rec.updateDrugAllergy, new drugallergyWrapper(chosen, acctid));
            allergyDlg.Show();
            allergyDlg.Controls.OfType<Button>().Single(b => b.Text == "Save Drug Allergy").PerformClick();
            allergyDlg.Close();
            // show opens the medication dialog with the page's updateDrugList callback; the open
            // forms are then searched for the single instance.
            repPage_MedAdd.show(acctid, rec.updateDrugList, null);
            repPage_MedAdd medDlg = Application.OpenForms.OfType<repPage_MedAdd>().Single();
            MedWindow mw = medDlg.Controls.OfType<MedWindow>().Single();
            mw.medCode.Text = "10582";
            mw.medGeneric.Text = "Timolol";
            mw.medStatus.SelectedIndex = 0;
            medDlg.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            ProblemGridField gf = (ProblemGridField)rec.Controls.Find("mc_" + MedComp.FID_PROBLEM_GRID, true).Single();
            // Uses the first problem-list option that has both a code and a text, so that the CCD
            // check has a code to look for.
            SelectableItem problem = SelectableItem.problemlistoptions.First(p => !string.IsNullOrEmpty(p.Code) && !string.IsNullOrEmpty(p.Text));
            System.Data.DataRow row = gf.getNewRow();
            // Type and status are stored as codes looked up by their display names.
            row["Type"] = SelectableItem.getCode(SelectableItem.problemType, "Problem");
            row["Status"] = SelectableItem.getCode(SelectableItem.problemStatus, "Active");
            row["Code"] = problem.Code;
            row["Problem"] = problem.Text;
            gf.addRow(row);
            gf.Rows[0].Cells["Notes"].Value = "both eyes";

            // The old file is deleted so that the read below sees only this click's output; if
            // nothing is written, ReadAllText throws.
            string ccd = Path.Combine(NORMETOAdmin.rootDir, "temp", "ContinuityOfCare.xml");
            if (System.IO.File.Exists(ccd)) System.IO.File.Delete(ccd);
            ((Button)rec.Controls.Find("bt_9701", true).Single()).PerformClick();
            string xml = System.IO.File.ReadAllText(ccd);
            // The codes are searched for with their quotes, as attribute values in the XML.
            Assert.Contains("\"7980\"", xml);
            Assert.Contains("\"10582\"", xml);
            Assert.Contains("\"" + problem.Code + "\"", xml);
            // The upload to the patient portal (not reachable here) ends in the program's message box on the page's
            // worker thread; it is closed so that it holds no later test.
            Form box = null;
            // The forms are copied with ToArray before each search because the worker thread can
            // open a form while the search runs; the wait lasts up to 30 seconds.
            for (int i = 0; i < 600 && (box = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) == null; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            // The box belongs to the worker thread, so Close is run there through Invoke; if no
            // box appeared, nothing happens.
            box?.Invoke((Action)box.Close);
            // The page then tells of the failed upload ("Medical Record Failed. Try Again."), which is answered too.
            bool told = false;
            // A Windows Forms timer ticks on this thread during DoEvents, finds the first visible
            // CustomMessageBox, and stops itself after closing it.
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                CustomMessageBox shown = Application.OpenForms.OfType<CustomMessageBox>().FirstOrDefault(f => f.Visible);
                if (shown == null) return;
                answer.Stop();
                shown.Close();
                told = true;
            };
            answer.Start();
            // Pumps messages until the timer has closed the box, or for at most 30 seconds.
            for (int i = 0; i < 600 && !told; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            // Disposing the main page closes the record page, so no later test finds it open.
            mp.Dispose();
        }
    }
}
