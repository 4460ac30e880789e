/*
 * Draws its string at the object's position and color; a missing font becomes a 10-point generic
 * serif, stored in f on first draw.
 */
using System.Drawing;

namespace Insight3 {
    public class Text : PaintObj {
        public Font f;
        public string text;

        public Text(Point _p, Color _c, string _text, Font _f)
        : base(_p, Size.Empty, _c) {
            text = _text;
            f = _f;
        }

        public override void draw(Graphics g) {
            if (f == null) {
                f = new Font(FontFamily.GenericSerif, 10);
            }

            g.DrawString(text, f, new SolidBrush(this.c), p.X, p.Y);
        }
    }
}
