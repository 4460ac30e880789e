/*
 * Draws circles centred on the object's point, with a radius equal to the length of its size
 * vector; Circle draws the outline and SolidCircle fills it.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Insight3
{
    public class Circle : PaintObj
    {

        public Circle(Point _p, Size _s, Color _c) : base(_p, _s, _c)
        {
        }
        public override void draw(Graphics g)
        {
            // The radius is the diagonal of s: width 3 and height 4 give 5, so the bounding box
            // runs from p.X-5 to p.X+5.
            int height = (int)Math.Sqrt(Math.Pow(s.Width, 2) + Math.Pow(s.Height, 2));
            g.DrawEllipse(new Pen(c), p.X - height, p.Y - height, 2 * height, 2 * height);
        }
    }
    public class SolidCircle : PaintObj
    {

        public SolidCircle(Point _p, Size _s, Color _c) : base(_p, _s, _c)
        {
        }
        public override void draw(Graphics g)
        {
            int height = (int)Math.Sqrt(Math.Pow(s.Width, 2) + Math.Pow(s.Height, 2));
            // Both gradient ends use colour c, so the fill is one flat colour.
            Brush SB = new LinearGradientBrush(new Point(0, 0), new Point(1, 1), c, c);
            g.FillEllipse(SB, p.X - height, p.Y - height, 2 * height, 2 * height);
        }
    }
}
