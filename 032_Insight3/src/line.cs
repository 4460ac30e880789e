/*
 * Draws a straight line in colour c from point p to p shifted by the width and height of s.
 */
namespace Insight3
{
    using System.Drawing;
    using System.Windows.Forms;

    public class Line : PaintObj
    {
        public Line(Point _p, Size _s, Color _c) : base(_p, _s, _c)
        {
        }

        public override void draw(Graphics g)
        {
            g.DrawLine(new Pen(this.c), base.p, new Point(base.p.X + base.s.Width, base.p.Y + base.s.Height));
        }
    }
}
