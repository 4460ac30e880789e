/*
 * Draws a straight line from p to p plus s with a pen of colour c and width f, and saves it as a
 * record tagged "1".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.opti.drug
{
    class Line:PaintObj
    {
        public Line(Point _p, Size _s, Color _c, float _f)
            : base(_p, _s, _c, _f)
        {
        }

        /// <summary>
        /// Fields are tag, x, y, width, height, ARGB colour and pen width. The size holds the
        /// offset to the end point, so it may be negative.
        /// </summary>
        public static Line readPaintObj(String[] data)
        {
            return new Line(new Point(int.Parse(data[1]), int.Parse(data[2])),
                            new Size(int.Parse(data[3]), int.Parse(data[4])),
                            Color.FromArgb(int.Parse(data[5])),
                            float.Parse(data[6]));
        }

        public override void draw(Graphics g)
        {
            g.DrawLine(new Pen(c, f), p, new Point(p.X + s.Width, p.Y + s.Height));
        }

        public override string ToString()
        {
            return "1,"+p.X + "," + p.Y + "," + s.Width + "," + s.Height + "," + c.ToArgb() + "," + f;
        }

        public override String getName()
        {
            return "Line: (" + p.X + "," + p.Y + ") to (" + (p.X + s.Width) + "," + (p.Y + s.Height)+")";
        }
    }
}
