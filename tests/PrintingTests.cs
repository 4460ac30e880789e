/*
 * A signature bitmap and a three-line text are written as a PDF through
 * tablet.getSignature.createPDF into a folder that does not exist yet. The test then reads the
 * file bytes back as text and checks the PDF header, each text line, an image object and the end
 * marker.
 */
using System.Drawing;
using System.IO;
using System.Text;
using Xunit;

namespace Crystal.Tests
{
    // 044: a signed document written as a PDF through pdfHelper, as the kiosk import (KioskDisplayInfo) writes one
    // with tablet.getSignature.createPDF: title, text and signature image, the folder made first.
    public class PrintingTests
    {
        [Fact]
        public void SignedDocumentIsWrittenAsAPdfWithItsText()
        {
            // The "temp" subfolder is not created here, so createPDF must create the folder
            // itself. The finally block deletes the unique parent folder.
            string dir = Path.Combine(Path.GetTempPath(), "tint-pdf-" + System.Guid.NewGuid().ToString("N"), "temp");
            string file = Path.Combine(dir, "sig.pdf");
            try
            {
                using (Bitmap sig = new Bitmap(120, 40))
                {
                    using (Graphics g = Graphics.FromImage(sig)) { g.Clear(Color.White); g.DrawLine(Pens.Black, 5, 30, 110, 10); }
                    tablet.getSignature.createPDF("Consent to treat" + System.Environment.NewLine + "=====" + System.Environment.NewLine + "I agree to the exam.",
                        file, false, sig, true);
                }
                // Code page 28591 (ISO-8859-1) maps each byte to exactly one character, so the
                // binary PDF can be searched as a string.
                string pdf = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(file));
                Assert.StartsWith("%PDF-", pdf);
                // Each line of text appears as a literal string shown with the Tj operator.
                Assert.Contains("(Consent to treat) Tj", pdf);
                Assert.Contains("(I agree to the exam.) Tj", pdf);
                Assert.Contains("/Subtype /Image", pdf);
                Assert.EndsWith("%%EOF\n", pdf);
            }
            finally { Directory.Delete(Path.GetDirectoryName(dir), true); }
        }
    }
}
