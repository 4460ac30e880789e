// Stand-in for the sharpPDF library: only the members the code calls. It writes a plain PDF 1.4 file
// (text in the standard Type 1 fonts, lines, rectangles, JPEG images).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using sharpPDF.Elements;
using sharpPDF.Enumerators;
using sharpPDF.Fonts;

namespace sharpPDF.Enumerators
{
    public enum predefinedFont { csHelvetica, csHelveticaBold, csTimes, csTimesBold, csCourier, csCourierBold }
}

namespace sharpPDF.Fonts
{
    public abstract class pdfAbstractFont
    {
        internal string baseFont;
        internal string resourceName;
        public string fontName { get { return baseFont; } }
    }

    internal class pdfStandardFont : pdfAbstractFont
    {
        internal pdfStandardFont(string baseFont, string resourceName)
        {
            this.baseFont = baseFont;
            this.resourceName = resourceName;
        }
    }
}

namespace sharpPDF.Elements
{
    public class pdfImageReference
    {
        internal byte[] jpeg;
        internal string resourceName;
        public int width;
        public int height;
    }
}

namespace sharpPDF
{
    public class pdfColor
    {
        public static readonly pdfColor Black = new pdfColor(0, 0, 0);
        public static readonly pdfColor White = new pdfColor(255, 255, 255);
        public readonly int r, g, b;

        public pdfColor(int r, int g, int b)
        {
            this.r = r; this.g = g; this.b = b;
        }

        internal string op(string suffix)
        {
            return n(r / 255.0) + " " + n(g / 255.0) + " " + n(b / 255.0) + " " + suffix;
        }

        internal static string n(double v)
        {
            return v.ToString("0.###", CultureInfo.InvariantCulture);
        }
    }

    public class pdfPage
    {
        public int width;
        public int height;
        internal readonly StringBuilder content = new StringBuilder();
        internal readonly List<pdfAbstractFont> fonts = new List<pdfAbstractFont>();
        internal readonly List<pdfImageReference> images = new List<pdfImageReference>();

        internal pdfPage(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public void addText(string text, int x, int y, pdfAbstractFont font, int size)
        {
            addText(text, x, y, font, size, pdfColor.Black);
        }

        public void addText(string text, int x, int y, pdfAbstractFont font, int size, pdfColor color)
        {
            if (text == null || font == null) return;
            if (!fonts.Contains(font)) fonts.Add(font);
            content.Append("BT ").Append(color.op("rg")).Append(" /").Append(font.resourceName).Append(' ').Append(size)
                .Append(" Tf ").Append(x).Append(' ').Append(y).Append(" Td (").Append(escape(text)).Append(") Tj ET\n");
        }

        public void addImage(pdfImageReference image, int x, int y)
        {
            addImage(image, x, y, image.height, image.width);
        }

        public void addImage(pdfImageReference image, int x, int y, int height, int width)
        {
            if (!images.Contains(image)) images.Add(image);
            content.Append("q ").Append(width).Append(" 0 0 ").Append(height).Append(' ').Append(x).Append(' ').Append(y)
                .Append(" cm /").Append(image.resourceName).Append(" Do Q\n");
        }

        public void drawLine(int x1, int y1, int x2, int y2, pdfColor color, int lineWidth)
        {
            content.Append(color.op("RG")).Append(' ').Append(lineWidth).Append(" w ").Append(x1).Append(' ').Append(y1)
                .Append(" m ").Append(x2).Append(' ').Append(y2).Append(" l S\n");
        }

        public void drawRectangle(int x1, int y1, int x2, int y2, pdfColor strokeColor, pdfColor fillColor, int lineWidth)
        {
            content.Append(strokeColor.op("RG")).Append(' ').Append(fillColor.op("rg")).Append(' ').Append(lineWidth).Append(" w ")
                .Append(Math.Min(x1, x2)).Append(' ').Append(Math.Min(y1, y2)).Append(' ')
                .Append(Math.Abs(x2 - x1)).Append(' ').Append(Math.Abs(y2 - y1)).Append(" re B\n");
        }

        static string escape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char ch in s)
            {
                if (ch == '\\' || ch == '(' || ch == ')') sb.Append('\\').Append(ch);
                else if (ch == '\r' || ch == '\n') sb.Append(' ');
                else if (ch > 255) sb.Append('?');
                else sb.Append(ch);
            }
            return sb.ToString();
        }
    }

    public class pdfDocument
    {
        private readonly string title;
        private readonly string author;
        private readonly List<pdfPage> pages = new List<pdfPage>();
        private readonly Dictionary<predefinedFont, pdfAbstractFont> fonts = new Dictionary<predefinedFont, pdfAbstractFont>();
        private readonly Dictionary<string, pdfImageReference> images = new Dictionary<string, pdfImageReference>();

        public pdfDocument(string title, string author)
        {
            this.title = title;
            this.author = author;
        }

        /// <summary>Lets go of the pages, fonts and images of the document.</summary>
        public void Dispose()
        {
            pages.Clear();
            fonts.Clear();
            images.Clear();
        }

        /// <summary>A letter page, 612 x 792 points.</summary>
        public pdfPage addPage()
        {
            return addPage(792, 612);
        }

        public pdfPage addPage(int height, int width)
        {
            pdfPage page = new pdfPage(width, height);
            pages.Add(page);
            return page;
        }

        public pdfAbstractFont getFontReference(predefinedFont font)
        {
            pdfAbstractFont f;
            if (!fonts.TryGetValue(font, out f))
            {
                string name;
                switch (font)
                {
                    case predefinedFont.csHelvetica: name = "Helvetica"; break;
                    case predefinedFont.csHelveticaBold: name = "Helvetica-Bold"; break;
                    case predefinedFont.csTimesBold: name = "Times-Bold"; break;
                    case predefinedFont.csCourier: name = "Courier"; break;
                    case predefinedFont.csCourierBold: name = "Courier-Bold"; break;
                    default: name = "Times-Roman"; break;
                }
                f = new pdfStandardFont(name, "F" + (fonts.Count + 1));
                fonts.Add(font, f);
            }
            return f;
        }

        public void addImageReference(Image image, string name)
        {
            MemoryStream ms = new MemoryStream();
            using (Bitmap bmp = new Bitmap(image.Width, image.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                }
                bmp.Save(ms, ImageFormat.Jpeg);
            }
            pdfImageReference r = new pdfImageReference();
            r.jpeg = ms.ToArray();
            r.width = image.Width;
            r.height = image.Height;
            r.resourceName = "I" + (images.Count + 1);
            images[name] = r;
        }

        /// <summary>Throws when no image was added under the name (callers probe free names this way).</summary>
        public pdfImageReference getImageReference(string name)
        {
            pdfImageReference r;
            if (!images.TryGetValue(name, out r)) throw new ArgumentException("No image reference named " + name);
            return r;
        }

        public void createPDF(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                createPDF(fs);
        }

        public void createPDF(Stream output)
        {
            List<byte[]> objects = new List<byte[]>();
            Func<string, int> add = s => { objects.Add(Encoding.GetEncoding(28591).GetBytes(s)); return objects.Count; };
            Func<int> reserve = () => { objects.Add(null); return objects.Count; };
            int catalog = reserve();
            int pagesObj = reserve();
            add("<< /Title (" + (title ?? "") .Replace("(", "[").Replace(")", "]") + ") /Author (" + (author ?? "").Replace("(", "[").Replace(")", "]") + ") /Producer (sharpPDF stand-in) >>");
            int info = objects.Count;
            Dictionary<pdfAbstractFont, int> fontObjs = new Dictionary<pdfAbstractFont, int>();
            foreach (pdfAbstractFont f in fonts.Values)
                fontObjs[f] = add("<< /Type /Font /Subtype /Type1 /BaseFont /" + f.baseFont + " /Encoding /WinAnsiEncoding >>");
            Dictionary<pdfImageReference, int> imageObjs = new Dictionary<pdfImageReference, int>();
            foreach (pdfImageReference r in images.Values)
            {
                string head = "<< /Type /XObject /Subtype /Image /Width " + r.width + " /Height " + r.height
                    + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + r.jpeg.Length + " >>\nstream\n";
                byte[] h = Encoding.ASCII.GetBytes(head), t = Encoding.ASCII.GetBytes("\nendstream");
                byte[] all = new byte[h.Length + r.jpeg.Length + t.Length];
                Buffer.BlockCopy(h, 0, all, 0, h.Length);
                Buffer.BlockCopy(r.jpeg, 0, all, h.Length, r.jpeg.Length);
                Buffer.BlockCopy(t, 0, all, h.Length + r.jpeg.Length, t.Length);
                objects.Add(all);
                imageObjs[r] = objects.Count;
            }
            List<int> pageObjs = new List<int>();
            foreach (pdfPage p in pages)
            {
                string c = p.content.ToString();
                int contentObj = add("<< /Length " + Encoding.GetEncoding(28591).GetByteCount(c) + " >>\nstream\n" + c + "\nendstream");
                StringBuilder res = new StringBuilder("<< /Font << ");
                foreach (pdfAbstractFont f in p.fonts) res.Append('/').Append(f.resourceName).Append(' ').Append(fontObjs[f]).Append(" 0 R ");
                res.Append(">> /XObject << ");
                foreach (pdfImageReference r in p.images) res.Append('/').Append(r.resourceName).Append(' ').Append(imageObjs[r]).Append(" 0 R ");
                res.Append(">> >>");
                pageObjs.Add(add("<< /Type /Page /Parent " + pagesObj + " 0 R /MediaBox [0 0 " + p.width + " " + p.height
                    + "] /Resources " + res + " /Contents " + contentObj + " 0 R >>"));
            }
            objects[catalog - 1] = Encoding.ASCII.GetBytes("<< /Type /Catalog /Pages " + pagesObj + " 0 R >>");
            StringBuilder kids = new StringBuilder();
            foreach (int k in pageObjs) kids.Append(k).Append(" 0 R ");
            objects[pagesObj - 1] = Encoding.ASCII.GetBytes("<< /Type /Pages /Kids [" + kids + "] /Count " + pageObjs.Count + " >>");

            long pos = 0;
            Action<byte[]> write = b => { output.Write(b, 0, b.Length); pos += b.Length; };
            write(Encoding.ASCII.GetBytes("%PDF-1.4\n"));
            long[] offsets = new long[objects.Count];
            for (int i = 0; i < objects.Count; i++)
            {
                offsets[i] = pos;
                write(Encoding.ASCII.GetBytes((i + 1) + " 0 obj\n"));
                write(objects[i]);
                write(Encoding.ASCII.GetBytes("\nendobj\n"));
            }
            long xref = pos;
            StringBuilder sb = new StringBuilder();
            sb.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (long o in offsets) sb.Append(o.ToString("0000000000")).Append(" 00000 n \n");
            sb.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root ").Append(catalog).Append(" 0 R /Info ")
                .Append(info).Append(" 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            write(Encoding.ASCII.GetBytes(sb.ToString()));
            output.Flush();
        }
    }
}
