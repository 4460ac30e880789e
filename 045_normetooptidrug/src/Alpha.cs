/*
 * Holds a piece of text that can be drawn onto a Graphics surface, turned back into a WinForms
 * Label, or saved as one comma-separated record tagged "3". ToString writes that record,
 * readPaintObj parses it back, and draw wraps text at PaintObjCollection.maxwidth.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.opti.drug
{
    class Alpha:PaintObj
    {
        Font font;
        public String text;


        public Alpha(Point _p, Size _s, Color _c, float _f,String _text, Font _font)
            : base(_p, _s, _c, _f)
        {
            this.font = _font;
            this.text = _text;
        }

        public Alpha(Label lbl)
        {
            this.p = lbl.Location;
            this.s = lbl.Size;
            this.c = lbl.ForeColor;
            this.text = lbl.Text;
            this.font = lbl.Font;
        }

        /// <summary>
        /// Fields are tag, x, y, width, height, font family, style, size, ARGB colour, then the
        /// text, and index 6 is not read. The text may contain commas, which the split broke apart,
        /// so items from index 9 onward are joined again with commas.
        /// </summary>
        public static Alpha readPaintObj(String[] data)
        {
            Point p = new Point(int.Parse(data[1]), int.Parse(data[2]));
            Font f = new Font(data[5],float.Parse(data[7]));
            Size s=new Size( int.Parse(data[3]),int.Parse(data[4]));
            Color c = Color.FromArgb(int.Parse(data[8]));
            System.Text.StringBuilder temp=new System.Text.StringBuilder();
            for (int i = 9; i < data.Length; i++)
            {
                if(i!=9)temp.Append(',');
                temp.Append(data[i]);
            }

            return new Alpha(p,s,c,0.0f,temp.ToString(), f);
        }

        public override System.Windows.Forms.Control getControl()
        {
            System.Windows.Forms.Label lbl = new System.Windows.Forms.Label();
            lbl.ForeColor=c;
            lbl.Font=font;
            lbl.Text=text;
            lbl.Location=p;
            lbl.AutoSize = true;
            return lbl;
        }

        public override void draw(Graphics g)
        { 
          // Text that would pass maxwidth is drawn into a box so it wraps. At p.X 300 with a
          // measured width of 120, the right edge is 420, which exceeds 388, so the box is 88 wide
          // and 100 high.
          if (g.MeasureString(text, font).Width+p.X > PaintObjCollection.maxwidth)
            g.DrawString(text,font,new System.Drawing.SolidBrush(c), new RectangleF(p.X,p.Y,PaintObjCollection.maxwidth-p.X, 100));
          else g.DrawString(text,font,new System.Drawing.SolidBrush(c),p.X,p.Y);
        }
        public override string ToString()
        {

            return "3,"+p.X+","+p.Y+","+s.Width+","+ s.Height+","
                    +font.FontFamily.ToString()+","
                    +font.Style.ToString()+","
                    +font.Size.ToString()+","
                    +c.ToArgb().ToString()+","+text;
        }

        /// <summary>
        /// Pairs apply in order, each replacing vals[i][1] with vals[i][0], so a later pair also
        /// sees text inserted by earlier pairs. The stored text is left as it was.
        /// </summary>
        public string replaceText(String[][] vals)
        {
            string temp = text;
            for (int i = 0; i < vals.Length;i++)
                temp=temp.Replace(vals[i][1], vals[i][0]);
             
            return temp;
        }
    }
}
