using System.IO;
using System.Linq;
using normeto.audio.himsa;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 016: a NOAH patient export (the file recPage's watcher picks up) read as recPage.noahImportFile_Changed reads it:
    // the whole file deserialized to AudioPatient, every session action's PublicData taken as that set's image bytes.
    public class AudioTests
    {
        [Fact]
        public void NoahPatientExportGivesOneImageASessionAction()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file,
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
                    "<Patient PatientNo=\"1042\" FirstName=\"Ludwig\" LastName=\"Beethoven\">" +
                    "<Sessions><Session CreateDate=\"2026-12-01\">" +
                    "<Action UniqueId=\"a1\" Description=\"Audiogram\"><PublicData>AB</PublicData></Action>" +
                    "<Action UniqueId=\"a2\" Description=\"Note\"></Action>" +
                    "<Action UniqueId=\"a3\" Description=\"Impedance\"><PublicData>tymp</PublicData></Action>" +
                    "</Session></Sessions></Patient>");

                string text = File.ReadAllText(file);
                AudioPatient audioPatient = Utilities.Deserialize<AudioPatient>(text, true);
                byte[][] images = audioPatient.Sessions.SelectMany(s => s.Action)
                    .Where(a => a.PublicData != null).Select(a => normeto.libs.File.GetBytes(a.PublicData)).ToArray();

                Assert.Equal("1042", audioPatient.PatientNo);
                Assert.Equal(2, images.Length);
                Assert.Equal(new byte[] { 65, 0, 66, 0 }, images[0]);
                Assert.Equal(8, images[1].Length);
            }
            finally { File.Delete(file); }
        }
            [Fact]
        public void NoahImagesFileIsReadAsImageBytes()
        {
            // The other kind of file the listener writes: only images, told apart by its exact first characters.
            string text = "<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfBase64Binary xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><base64Binary>AQID</base64Binary><base64Binary>/w==</base64Binary></ArrayOfBase64Binary>";
            byte[][] images = Utilities.Deserialize<byte[][]>(text, true);

            Assert.Equal(2, images.Length);
            Assert.Equal(new byte[] { 1, 2, 3 }, images[0]);
            Assert.Equal(new byte[] { 255 }, images[1]);
        }
    }
}
