/*
 * Base shape holding a position, size and color. Its draw does nothing here, and resize scales
 * position and size by separate width and height ratios.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Insight3
{
    public class PaintObj
    {
        public Point p;
        public Color c;
        public Size s;
        
        public PaintObj(Point _p, Size _s, Color _c)
        {
            p = _p;
            s = _s;
            c = _c;
        }
        public virtual void draw (Graphics g)
        {
        }
        public virtual void resize(float ratio_width, float ratio_height)
        {
            // Casting to int truncates the fraction, e.g. X 15 at ratio 0.5 becomes 7, so repeated
            // resizes can drift.
            p = new Point((int)(p.X * ratio_width), (int)(p.Y * ratio_height));
            s = new Size((int)(s.Width * ratio_width), (int)(s.Height * ratio_height));
        }
    }
}
