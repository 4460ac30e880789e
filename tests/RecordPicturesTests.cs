using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 003/032 Pictures: the Records page's Pics button (recPage.button11_Click) opens recPage_pic for the patient;
    // New, a title, Save stores the drawing as a PNG in the medical-image tables (med_image_info/med_image_data),
    // and the patient's images list it.
    public class RecordPicturesTests
    {
        [Fact]
        public void ANewPictureIsSavedForThePatient()
        {
            int acctid;
            Employee dr;
            Insight3.recPage rec = RecordGridFieldsTests.Open("Gullstrand", out acctid, out dr,
                new Field { fid = 9401, type = Field.FieldType.textBox1line, visible = true, default_page = 0, text = "Note" });
            ((Button)rec.GetType().GetField("button11", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(rec)).PerformClick();
            Form pic = Application.OpenForms.OfType<Insight3.recPage_pic>().Single();
            Button newSave = (Button)pic.Controls.Find("button4", true).Single();
            newSave.PerformClick();
            pic.Controls.Find("textBox2", true).Single().Text = "Fundus";
            newSave.PerformClick();

            List<AuditLog_RecordAction.AddWrapper> al;
            normeto.libs.File img = Assert.Single(NORMETOAdmin.Admin.getMedRecImage(acctid, false, out al));
            Assert.Equal("Fundus", img.filename);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, img.data.Take(4).ToArray());
            pic.Close();
            rec.FindForm().Dispose();
        }
    }
}
