using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Patient files: the record page's Files button opens the patient's files (new show_files(admin, acctid));
    // Add Additional File opens the add-file dialog (new add_file_pu(admin, acctid, "", refresh)); a file chosen,
    // described and added is stored in the database and listed again in the files window.
    public class PatientFilesTests
    {
        [Fact]
        public void FileAddedFromThePatientsFilesIsStoredAndListed()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Marie";
            pat.patient_last_name = "Curie";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1947, 11, 7);
            int acctid = admin.createPatient(pat, true);
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fundus_" + acctid + ".txt");
            System.IO.File.WriteAllText(path, "fundus photo notes");

            show_files files = new show_files(admin, acctid);
            ((Button)files.Controls.Find("button17", true).Single()).PerformClick();
            add_file_pu add = Application.OpenForms.OfType<add_file_pu>().Single();
            add.Controls.Find("filePathAndNameTB", true).Single().Text = path;
            add.Controls.Find("textBox1", true).Single().Text = "Fundus photo";
            ((Button)add.Controls.Find("button1", true).Single()).PerformClick();

            AuditLog_RecordAction.AddWrapper al;
            File back = Assert.Single(admin.getPatFiles(acctid, out al));
            Assert.Equal("Fundus photo", back.description);
            Assert.Equal(System.IO.Path.GetFileName(path), back.filename);
            Assert.Equal("fundus photo notes", Encoding.UTF8.GetString(admin.getPatFile(back, out al)));
            ListView list = (ListView)files.Controls.Find("listView3", true).Single();
            Assert.Equal("Fundus photo", Assert.Single(list.Items.Cast<ListViewItem>()).SubItems[3].Text);
            files.Close();
        }
    }
}
