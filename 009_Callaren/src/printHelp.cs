/*
 * Wraps one item to be printed, together with its position. The item can be a text string with a
 * font, a control whose text and font are captured at wrap time, or an image or rich text object.
 * Controls such as TextBox, GroupBox, ListView and GridField get a rectangle copied from their
 * bounds and moved to the given x and y, while all other items keep bare x and y coordinates;
 * every accessor checks whether rectf is empty to choose between the two. Layout helpers measure
 * text height, grow, shift, clamp or scale the item, and find where its text must split at the
 * page limit. The two print overloads draw the item to a GDI+ Graphics or to a sharpPDF page,
 * subtracting minheight so that content coordinates become page coordinates.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Net.Mail;
using normeto.libs;
using normeto.opti;
using normeto.opti.utilities;
using VelteRix;
using sharpPDF;
using sharpPDF.Elements;
using sharpPDF.Fonts;
using DORSAREN;

namespace Callaren
{
    public class printHelp
    {
        /// <summary>
        /// Page height limit: getMaxChar uses it to decide where text splits, and getHeight returns
        /// it when there is no rectangle or control.
        /// </summary>
        public static int maxPagePixel = 970;
        public static int maxPagePixelLandscape = 720;
        public System.Drawing.Font f;
        public Object o;
        /// <summary>
        /// Stays RectangleF.Empty unless a TextBox, GroupBox, ListView or GridField was given; when
        /// empty, x and y hold the position and getWidth falls back to 1016.
        /// </summary>
        private RectangleF rectf;
        public System.Drawing.StringFormat sf;
        public String text;
        private float x, y;
        public Control tag;
        public int richtexboxprint_num = 0;

        /// <summary>
        /// o is stored as given with no text or font. print only draws it if it is an Image,
        /// RichTextPrint or NORMETORichTextBox.
        /// </summary>
        public printHelp(float _x, float _y, Object _o, Control c)
        {
            x = _x; y = _y; o = _o; tag = c;
        }
        /// <summary>
        /// Text, font and bounds are copied at construction, so later edits to the control do not
        /// change what is printed.
        /// </summary>
        public printHelp(float _x, float _y, Control _o)
        {
            x = _x; y = _y; o = _o;
            if (o is Control)
            {
                tag = (Control)_o;
            }
            if (o is TextBox || o is GroupBox)
            {
                Control c = (Control)o;
                text = c.Text; f = c.Font;
                rectf = c.Bounds;
                rectf.X = x; rectf.Y = y;
            }
            else if (o is GridField)
            {
                o = ((GridField)o).getListView();
            }
            // Builds one text block: a header line of column titles joined with " - ", then one
            // line per row. Example: columns Code and Desc with one row A1, x give "Code - Desc",
            // a newline, "A1 - x", and a newline.
            if (o is ListView)
            {
                ListView lv = (ListView)o;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                int num = lv.Columns.Count;
                for (int i = 0; i < num; i++)
                {
                    if (i != 0)
                    {
                        sb.Append(" - ");
                    }
                    sb.Append(lv.Columns[i].Text);
                }
                sb.AppendLine();
                // With check boxes, only checked rows are printed, read through CheckedItems by
                // position.
                if (lv.CheckBoxes)
                {
                    for (int i = 0; i < lv.CheckedIndices.Count; i++)
                    {
                        for (int j = 0; j < num; j++)
                        {
                            if (j != 0)
                            {
                                sb.Append(" - ");
                            }
                            sb.Append(lv.CheckedItems[i].SubItems[j].Text);
                        }
                        sb.AppendLine();
                    }
                }
                else
                {
                    for (int i = 0; i < lv.Items.Count; i++)
                    {
                        for (int j = 0; j < num; j++)
                        {
                            if (j != 0)
                            {
                                sb.Append(" - ");
                            }
                            // Rows with fewer sub items than columns still get the separators, so
                            // missing cells print as empty text between dashes.
                            if (j < lv.Items[i].SubItems.Count)
                                sb.Append(lv.Items[i].SubItems[j].Text);
                        }
                        sb.AppendLine();
                    }
                }
                text = sb.ToString(); f = lv.Font;
                rectf = lv.Bounds;
                rectf.X = x; rectf.Y = y;
            }
            else if (o is RichTextBox)
            {
                RichTextBox rtb = (RichTextBox)o;
                text = rtb.Text; f = rtb.Font;
            }
        }
        public printHelp(float _x, float _y, string _text, Font _f, Control _tag)
        {
            x = _x; y = _y; text = _text; f = _f; tag = _tag;
        }

        /// <summary>
        /// Only rectangle items grow; items placed by x and y have no stored height to change.
        /// </summary>
        public virtual void addHeight(float added_val)
        {
            if (!rectf.Equals(RectangleF.Empty))
            {
                rectf.Height = rectf.Height + added_val;
            }
        }
        /// <summary>
        /// Moves whichever position is in use, so the item shifts down the page by added_val.
        /// </summary>
        public virtual void addY(float added_val)
        {
            if (rectf.Equals(RectangleF.Empty))
            {
                y += added_val;
            }
            else
            {
                rectf.Y += added_val;
            }
        }
        /// <summary>
        /// Example with ratio 0.5: a 10 pt font becomes 5 pt and a rectangle (100, 200, 300, 40)
        /// becomes (50, 100, 150, 20). Without a rectangle, an Image is replaced by a resized copy
        /// and x and y are scaled.
        /// </summary>
        public virtual void applyRatio(float ratio)
        {
            if (f != null)
            { f = new Font(f.FontFamily, f.Size * ratio, f.Style); }
            if (!rectf.Equals(RectangleF.Empty))
            {
                rectf.X *= ratio; rectf.Y *= ratio; rectf.Width *= ratio; rectf.Height *= ratio;
            }
            else
            {
                if (o != null && o is System.Drawing.Image)
                {
                    System.Drawing.Image oimg = (System.Drawing.Image)o;
                    o = NORMETOAdmin.resizeImage(oimg, new Size((int)(oimg.Width * ratio), (int)(oimg.Height * ratio)));
                }
                x *= ratio; y *= ratio;
            }
        }
        /// <summary>
        /// Only TextBox, ListView and DataGridView items report extra space; every other item
        /// returns 0.
        /// </summary>
        public virtual float getAddedSpace(System.Drawing.Graphics g)
        {
            float add = 0;
            if (o != null)
            {
                if (o is TextBox)
                {
                    add = printHelp.getAddedSpace(this.text, g, this.f, this.getWidth(), this.getHeight(), false);
                }
                else if (o is ListView)
                {
                    add = printHelp.getAddedSpace(this.text, g, this.f, this.getWidth(), this.getHeight(), false);
                }
                else if (o is DataGridView)
                {
                    add = printHelp.getAddedSpace(this.text, g, this.f, this.getWidth(), this.getHeight(), false);
                }
            }
            return add;
        }
        /// <summary>
        /// Measures the text wrapped at width and returns how much taller it is than height.
        /// Example: height 40 and measured 65 give 25; measured 30 gives 0, or -10 when allowShrink
        /// is true.
        /// </summary>
        public static float getAddedSpace(String text, System.Drawing.Graphics g, Font f, float width, float height, bool allowShrink)
        {
            float textheight = g.MeasureString(text, f, (int)width).Height;
            if (textheight > height || allowShrink)
            {
                return textheight - height;
            }
            return 0;
        }
        /// <summary>
        /// Returns a height, not a coordinate; getBottomLoc adds getY to turn it into the bottom
        /// edge.
        /// </summary>
        public virtual float getBottom(System.Drawing.Graphics g, float width)
        {
            return g.MeasureString(text, f, (int)width).Height;
        }
        public virtual float getBottomLoc(System.Drawing.Graphics g)
        {
            return getY() + getBottom(g, getWidth());
        }
        /// <summary>
        /// Falls back from the rectangle height to the control height and then to the full page
        /// height, maxPagePixel.
        /// </summary>
        public virtual float getHeight()
        {
            if (!rectf.Equals(RectangleF.Empty))
            {
                return rectf.Height;
            }
            else if (o is Control)
            {
                return (o as Control).Height;
            }
            return printHelp.maxPagePixel;
        }
        /// <summary>
        /// top is the content y where the current page begins, so printed is how much of the page
        /// lies above this item. Example: top 0 and getY 900 give printed 900; text measuring 60
        /// fits under 970 and its full length is returned, while text measuring 100 is split.
        /// </summary>
        public virtual int getMaxChar(float top, float width, System.Drawing.Graphics g)
        {
            int printed = (int)(getY() - top);
            float textheight = g.MeasureString(text, f, (int)width).Height;
            if (printHelp.maxPagePixel <= (printed + textheight))
            {
                String[] splitText = text.Split('\n');
                System.Text.StringBuilder printsb = new System.Text.StringBuilder();
                int returnval = 0;
                // Lines split on '\n' are appended without the separator and each growing prefix
                // is measured. The returned value is the length of the prefix before the first
                // line that crosses maxPagePixel, or 0 if the first line alone crosses it.
                for (int i = 0; i < splitText.Length; i++)
                {
                    printsb.Append(new System.Text.StringBuilder().Append(splitText[i]));
                    if (printHelp.maxPagePixel < (printed + g.MeasureString(printsb.ToString(), f, (int)width).Height))
                    {
                        return returnval;
                    }
                    returnval = printsb.Length;
                }
            }
            // Also reached when every accumulated prefix fits.
            return text.Length;
        }
        public virtual float getWidth()
        {
            if (rectf.Equals(RectangleF.Empty))
            {
                return 1016;
            }
            return rectf.Width;
        }
        public virtual float getX()
        {
            if (rectf.Equals(RectangleF.Empty))
            {
                return x;
            }
            return rectf.X;
        }
        public virtual float getY()
        {
            if (rectf.Equals(RectangleF.Empty))
            {
                return y;
            }
            return rectf.Y;
        }
        public virtual void setY(float num)
        {
            // Negative values are clamped to 0, so the item cannot move above the top.
            if (num < 0)
                num = 0;
            if (rectf.Equals(RectangleF.Empty))
            {
                y = num;
            }
            else
                rectf.Y = num;
        }
        /// <summary>
        /// minheight is subtracted from y so content coordinates become positions on the current
        /// page. Example: y 1200, minheight 970 and margintop 50 draw at 280.
        /// </summary>
        public virtual void print(System.Drawing.Graphics g, float marginleft, float minheight, float margintop)
        {
            // Rectangle items wrap inside their bounds; the final text branch below draws at a
            // point with no wrapping.
            if (!rectf.Equals(RectangleF.Empty))
            {
                RectangleF rtf = new RectangleF(rectf.X + marginleft, rectf.Y + margintop - minheight, rectf.Width, rectf.Height);
                g.DrawString(text, f, Brushes.Black, rtf);
            }
            else if (o != null)
            {
                // Only Image, RichTextPrint and NORMETORichTextBox objects are drawn here; any
                // other non-null object draws nothing.
                if (o is System.Drawing.Image)
                {
                    g.DrawImage((System.Drawing.Image)o, new PointF(x + marginleft, y + margintop - minheight));
                }
                else if (o is RichTextPrint)
                {
                    ((RichTextPrint)o).Print(g, x + marginleft, y + margintop - minheight);
                }
                else if (o is NORMETORichTextBox)
                {
                    ((NORMETORichTextBox)o).Print(g, x + marginleft, y + margintop - minheight, 0, 1300);
                }
            }
            else
            {
                g.DrawString(text, f, Brushes.Black, (float)(x + marginleft), (float)(y + margintop - minheight));
            }
        }

        /// <summary>
        /// PDF y grows upward from the bottom, so page y is maxheight minus the item's y and
        /// margintop, plus minheight. Example: maxheight 792, y 100, margintop 50 and minheight 0
        /// give 642.
        /// </summary>
        public virtual void print(pdfPage pdfpage, int maxheight, float marginleft, float minheight, float margintop, pdfAbstractFont pdfFont, pdfDocument pdf, System.Drawing.Graphics g)
        {
            // Any exception is caught and ignored, so a failing item is left off the page and
            // printing continues.
            try
            {
                if (!rectf.Equals(RectangleF.Empty))
                {
                    RectangleF rtf = new RectangleF(rectf.X + marginleft, maxheight - rectf.Y - margintop + minheight, rectf.Width, rectf.Height);
                    // Lines are wrapped to the rectangle width and placed 10 units apart going
                    // down. Characters with code 29 become spaces and tabs become four spaces, and
                    // a line that throws is skipped while the rest still print.
                    String[] words = wordWrap(text, f, g, rtf);
                    for (int num = 0; num < words.Length; num++)
                    {
                        try
                        {
                            int xpos = (int)(rtf.X);
                            pdfpage.addText(words[num].Replace((char)29, ' ').Replace("\t", "    "), xpos, (int)(rtf.Y - num * 10), pdfFont, 10);
                        }
                        catch (Exception) { }
                    }
                }
                else if (o != null && o is System.Drawing.Image)
                {
                    // Probes MedRecImage0, MedRecImage1 and so on until getImageReference throws,
                    // taking that name as free; if all 50 probes succeed, the loop stops at
                    // MedRecImage50 and that name is used.
                    int naming = 0;
                    String num = new System.Text.StringBuilder().Append("MedRecImage").Append(naming).ToString();
                    bool found = false;
                    while (!found && naming < 50)
                    {
                        try
                        {
                            pdf.getImageReference(num);
                            num = new System.Text.StringBuilder().Append("MedRecImage").Append(naming = naming + 1).ToString();
                        }
                        catch (Exception) { found = true; }
                    }
                    pdf.addImageReference((System.Drawing.Image)o, num);
                    pdfImageReference pir = pdf.getImageReference(num);
                    // The image height is subtracted so that, with y counting upward, the image
                    // extends down from the item's position.
                    pdfpage.addImage(pir, (int)(x + marginleft), (int)(maxheight - y - margintop - pir.height + minheight));
                }
                else
                {
                    // Plain text is written as one line at size 10 with no wrapping; null or empty
                    // text writes nothing.
                    int ycoord = (int)(maxheight - y - margintop + minheight);
                    if (!String.IsNullOrEmpty(text))
                    {
                        try
                        {
                            pdfpage.addText(text.Replace((char)29, ' '), (int)(x + marginleft), ycoord, pdfFont, 10);
                        }
                        catch (Exception) { }
                    }
                }
            }
            catch (Exception) { }
        }
        public override String ToString()
        {
            // Example: x 10, y 20, text Name and a null o give "[10,20] Name ".
            return new System.Text.StringBuilder().Append('[').Append(x).Append(',').Append(y).Append(']').Append(' ').Append(text).Append(' ').Append(o).ToString();
        }
        /// <summary>
        /// Splits text into lines that fit marginBounds.Width, measured without a width limit.
        /// Pieces are cut at carriage returns and line feeds, so a CRLF pair yields an empty piece,
        /// which is skipped.
        /// </summary>
        static String[] wordWrap(string text, Font printFont, System.Drawing.Graphics graphics, RectangleF marginBounds)
        {
            List<String> list;
            char[] chtab = { '\r', '\n' };
            String[] textSplit = text.Split(chtab);
            char[] chtab2 = { ' ', '\t', '\r', '\n' };
            try
            {
                list = new List<String>();
                for (int i = 0; i < textSplit.Length; i++)
                {
                    if (textSplit[i].Equals(""))
                    {
                        continue;
                    }
                    while (!textSplit[i].Length.Equals(0))
                    {
                        bool stuck = false;
                        // A piece that fits is added whole. Otherwise the scan finds the longest
                        // prefix that fits and breaks after the last space, tab, CR or LF at or
                        // before it, keeping that character at the end of the line. With no break
                        // past index 0 it cuts at the prefix end, and if only one character fits
                        // it adds the whole rest.
                        if (graphics.MeasureString(textSplit[i], printFont).Width > marginBounds.Width)
                        {
                            for (int lastIndexNotPrintable = textSplit[i].Length - 1; lastIndexNotPrintable >= 0; lastIndexNotPrintable--)
                            {
                                if (graphics.MeasureString(textSplit[i].Substring(0, lastIndexNotPrintable + 1), printFont).Width <= marginBounds.Width)
                                {
                                    stuck = true;
                                    // Example: if "hello wor" is the longest prefix of "hello
                                    // world" that fits, lastIndexNotPrintable is 8 and
                                    // lastWordBreak is 5, giving the lines "hello " and "world".
                                    int lastWordBreak = textSplit[i].LastIndexOfAny(chtab2, lastIndexNotPrintable);
                                    if (lastWordBreak > 0)
                                    {
                                        list.Add(textSplit[i].Substring(0, lastWordBreak + 1));
                                        textSplit[i] = textSplit[i].Substring(lastWordBreak + 1);
                                    }
                                    else if (lastIndexNotPrintable != 0)
                                    {
                                        list.Add(textSplit[i].Substring(0, lastIndexNotPrintable + 1));
                                        textSplit[i] = textSplit[i].Substring(lastIndexNotPrintable + 1);
                                    }
                                    else
                                    {
                                        list.Add(textSplit[i]);
                                        textSplit[i] = "";
                                    }
                                    lastIndexNotPrintable = textSplit[i].Length;
                                    break;
                                }
                            }
                        }
                        // If not even the first character fits, the whole remaining piece becomes
                        // one line, which empties it and ends the loop.
                        if (!stuck)
                        {
                            list.Add(textSplit[i]);
                            textSplit[i] = "";
                        }
                    }
                }
                return list.ToArray();
            }
            finally
            {
                list = null;
            }
        }
    }
}
