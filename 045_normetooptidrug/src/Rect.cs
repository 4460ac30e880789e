/*
 * Draws a rectangle outline at p with size s, using pen colour c and width f. It reuses Line's
 * fields and record layout under tag "2", and getRect builds a rectangle from two corner points.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.opti.drug
{
    class Rect:Line
    {
        public Rect(Point _p, Size _s, Color _c, float _f)
            : base(_p, _s, _c, _f)
        {
        }
        public override void draw(Graphics g)
        {
            g.DrawRectangle(new Pen(c, f), new Rectangle(p, s));
        }

        /// <summary>
        /// Hides Line.readPaintObj, so PaintObjCollection gets a Rect for tag 2.
        /// </summary>
        public static new Rect readPaintObj(String[] data)
        {
            return new Rect(new Point(int.Parse(data[1]), int.Parse(data[2])),
                            new Size(int.Parse(data[3]), int.Parse(data[4])),
                            Color.FromArgb(int.Parse(data[5])),
                            float.Parse(data[6]));
        }
        
        public override string ToString()
        {
            return "2,"+ p.X + "," + p.Y + "," + s.Width + "," + s.Height + "," + c.ToArgb() + "," + f;
        }

        /// <summary>
        /// Uses the smaller coordinate and a positive extent on each axis. From (10,50) to (4,20),
        /// width -6 becomes 6 at x 4 and height -30 becomes 30 at y 20, giving (4,20,6,30).
        /// </summary>
        public static Rectangle getRect(Point p, Point p2)
        {
            int w=p2.X-p.X;
            int h=p2.Y-p.Y;
            int x=p.X;
            int y=p.Y;
            if (p.X > p2.X)
            {
                x = p2.X;
                w = -w;
            }
            if (p.Y > p2.Y)
            {
                h = -h;
                y = p2.Y;
            }
            return new Rectangle(x, y, w, h);
        }

        public override String getName()
        {
            return "Rect: (" + p.X + "," + p.Y + ")  width " + s.Width + " height " + s.Height;
        }
    }
}
