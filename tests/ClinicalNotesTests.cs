/*
 * Opens the clinical notes window for a new patient through a temporary main window. It fills in
 * and saves a note for a new doctor, then checks both the window's list and a fresh database read.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Records: the clinical notes window as the record page's menu opens it (recPage_clinicalNotes.show(acctid),
    // on the main window's thread); a note typed, its type and provider picked and Save clicked is stored for the
    // patient and listed again, read back from the database as the window's list reads it (selectForPat).
    public class ClinicalNotesTests
    {
        [Fact]
        public void SaveStoresTheNoteForThePatient()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Virginia";
            pat.patient_last_name = "Apgar";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1959, 6, 7);
            int acctid = admin.createPatient(pat, true);
            Employee dr = new Employee();
            dr.first = "Harvey";
            dr.last = "Cushing";
            dr.active = true;
            dr.doctor = true;
            // The password is built from the clock ticks, so each run's employee differs.
            dr.password = "notes-" + DateTime.Now.Ticks;
            Assert.True(admin.createEmp(dr, false));

            // The real main control is kept and a new shown form is put in its place, because show
            // opens the window on the main control's thread; the finally block puts the real one
            // back.
            Control main = NORMETOAdmin.mainPageCntrl;
            Form mainWindow = new Form();
            mainWindow.Show();
            NORMETOAdmin.mainPageCntrl = mainWindow;
            try
            {
                recPage_clinicalNotes.show(acctid);
                recPage_clinicalNotes dlg = Application.OpenForms.OfType<recPage_clinicalNotes>().Single();
                // Lets the window process pending messages so its controls are loaded before the
                // test fills them; the combo boxes are then set by value, the employee id and the
                // note type's int.
                Application.DoEvents();
                ((RichTextBox)dlg.Controls.Find("note_rtb", true).Single()).Text = "Dilated exam, no retinopathy.";
                ((ComboBox)dlg.Controls.Find("emp_cmbBx", true).Single()).SelectedValue = dr.empid;
                ((ComboBox)dlg.Controls.Find("type_cmbBx", true).Single()).SelectedValue = (int)ClinicalNote.ClinicalNoteTypeEnum.ConsultationNote;
                ((Button)dlg.Controls.Find("saveBtn", true).Single()).PerformClick();

                ListView lv = (ListView)dlg.Controls.Find("clinicalNote_lv", true).Single();
                // After Save, the window's list holds exactly the one saved note.
                Assert.Equal(1, lv.Items.Count);
                ClinicalNote.ListContainer back = new ClinicalNote.ListContainer();
                // A fresh container is loaded from the database, independent of the window's list.
                back.selectForPat(acctid, false);
                ClinicalNote note = Assert.Single(back.list);
                Assert.Equal("Dilated exam, no retinopathy.", note.note);
                Assert.Equal(dr.empid, note.empid);
                Assert.Equal(ClinicalNote.ClinicalNoteTypeEnum.ConsultationNote, note.type);
                dlg.Close();
            }
            finally
            {
                NORMETOAdmin.mainPageCntrl = main;
                mainWindow.Close();
            }
        }
    }
}
