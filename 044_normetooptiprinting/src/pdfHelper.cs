/*
 * Wraps a sharpPDF document so callers can draw with screen-style integer coordinates. Every
 * drawing method converts its coordinates with the helpers below and then draws on whichever page
 * is current. The constructor creates the first page, so drawing can start at once. save writes
 * out all pages added so far.
 */
using System;
using System.Drawing;

namespace normeto.opti.printing
{
    public class pdfHelper
    {
        private sharpPDF.pdfDocument _doc;
        private sharpPDF.pdfPage currentPage;
        /// <summary>
        /// Both axes shrink by 0.6, so an X of 100 becomes 60.
        /// </summary>
        private float scalex=.6f,scaley=.6f;
        /// <summary>
        /// Gives each added image a distinct reference name: image0, image1, and so on.
        /// </summary>
        private int _imageCount = 0;
        public pdfHelper(string title)
        {
            _doc = new sharpPDF.pdfDocument(title, "Example Office Suite");
            addPage();
        }

        /// <summary>
        /// The new page replaces currentPage, so all later drawing goes to it and earlier pages can
        /// no longer be drawn on.
        /// </summary>
        public sharpPDF.pdfPage addPage()
        {
            currentPage = _doc.addPage();
            return currentPage;
        }
        private Rectangle convertRect(Rectangle r)
        {
            r.X = (int)((float)r.X * scalex);
            r.Width = (int)((float)r.Width * scalex);
            // Y is scaled, subtracted from the page height, and then moved down 80 more. With a
            // page height of 800 and Y=100, this gives 800-60-80=660. Height is only scaled, not
            // flipped.
            r.Y = currentPage.height - ((int)((float)r.Y * scaley)) - 80;
            r.Height = (int)((float)r.Height * scaley);
            return r;
        }
        private RectangleF convertRect(RectangleF r)
        {
            r.X = (float)((float)r.X * scalex);
            r.Width = (float)((float)r.Width * scalex);
            r.Y = currentPage.height - ((float)((float)r.Y * scaley))-80;
            r.Height = (float)((float)r.Height * scaley);
            return r;
        }
        private Point convertPoint(Point p)
        {
            p.X = (int)((float)p.X * scalex);
            p.Y = currentPage.height - ((int)((float)p.Y * scaley)) - 80;
            return p;
        }

        public void DrawImage(Image im, Rectangle r)
        {
            r = convertRect(r);

            string im_textval = "image" + _imageCount.ToString();
            _doc.addImageReference(im, im_textval);
            sharpPDF.Elements.pdfImageReference ref1 = _doc.getImageReference(im_textval);
            currentPage.addImage(ref1, r.X, r.Y, r.Height, r.Width);
            _imageCount++;
        }
        public void DrawLine(Pen pen, Point p,Point p2)
        {
            p = convertPoint(p);
            p2 = convertPoint(p2);
            currentPage.drawLine(p.X, p.Y, p2.X, p2.Y, getPDFColor(pen.Color), 1);
        }
        public void DrawRectangle(Pen p, Rectangle r)
        {
            r = convertRect(r);
            // The second corner is the converted X/Y plus the scaled width and height. The fill is
            // white with a line width of 1.
            currentPage.drawRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height, getPDFColor(p.Color), sharpPDF.pdfColor.White, 1);
        }
        public void FillRectangle(Color c, Rectangle r)
        {
            r = convertRect(r);
            sharpPDF.pdfColor co = getPDFColor(c);
            // Outline and fill use the same colour, with a line width of 5.
            currentPage.drawRectangle(r.X, r.Y, r.X + r.Width, r.Y +r.Height, co, co, 5);
        }

        public void DrawString(string text, Font f2, Color c, RectangleF r, StringFormat sf)
        {
            r = convertRect(r);
            // Only the converted X and Y are used; the width, height and sf are ignored. The font
            // size is truncated to an int.
            currentPage.addText(text, (int)r.X, (int)r.Y, _doc.getFontReference(sharpPDF.Enumerators.predefinedFont.csTimes), (int)f2.Size, getPDFColor(c));
        }
        public sharpPDF.pdfColor getPDFColor(Color c)
        {
            return new sharpPDF.pdfColor(c.R, c.G, c.B);
        }
        public void DrawString(string text, Font f2, Color c, int x,int y, StringFormat sf)
        {
            Point p = convertPoint(new Point(x, y));

            sharpPDF.Fonts.pdfAbstractFont f = _doc.getFontReference(sharpPDF.Enumerators.predefinedFont.csTimes);

            // CR and LF become spaces, so the text is placed as a single line.
            text = text.Replace('\r', ' ').Replace('\n',' ');
            currentPage.addText(text, p.X, p.Y, f, (int)f2.Size, getPDFColor(c));
        }
        public void DrawString(string text, Font f2, Color c, int x, int y)
        {
            Point p = convertPoint(new Point(x, y));
            currentPage.addText(text, p.X, p.Y, _doc.getFontReference(sharpPDF.Enumerators.predefinedFont.csTimes), (int)f2.Size, getPDFColor(c));
        }
        public void save(string filename)
        {
            _doc.createPDF(filename);
        }
    }
}
