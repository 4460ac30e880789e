using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.opti.printing;

namespace tablet
{
    public partial class getSignature : Form
    {
        /// <summary>
        /// Writes a signed document as a PDF at fileName, over any file there: the text one line
        /// a row, then the signature image under it. openFile shows the PDF afterwards;
        /// makeFolder creates fileName's folder first.
        /// </summary>
        public static void createPDF(string text, string fileName, bool openFile, Image signature, bool makeFolder = false)
        {
            if (makeFolder) System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fileName));
            pdfHelper pdf = new pdfHelper("Signature");
            Font font = new Font("Times New Roman", 10);
            string[] lines = (text ?? "").Replace("\r", "").Split('\n');
            int y = 20;
            foreach (string line in lines)
            {
                pdf.DrawString(line, font, Color.Black, 20, y);
                y += 20;
            }
            if (signature != null)
                pdf.DrawImage(signature, new Rectangle(20, y + 20, 400, 400 * signature.Height / Math.Max(1, signature.Width)));
            pdf.save(fileName);
            if (openFile) System.Diagnostics.Process.Start(fileName);
        }
    }
}
