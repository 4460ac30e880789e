/*
 * Draws a text label at each of a series of points and, for most labels, joins neighbouring points
 * with shortened line segments. The points can be scaled along with the surface and added one at a
 * time. The font and pen width follow the drawing width: below 500 the font is 10 with a pen of 1,
 * otherwise the font is 20 with a pen of 3.
 */
using System; using System.Collections.Generic; using System.Text; using System.Drawing; using System.Drawing.Drawing2D;

namespace Insight3
{
    public class AudioLine : PaintObj
    {
        string str;
        public Point[] pts;

        public AudioLine(Point[] _pts, Color _c, string _s) : base(Point.Empty, Size.Empty, _c)
        {
            str = _s;
            if (_pts != null)
                pts = _pts;
            else
                pts = new Point[0];
        }

        public override void draw(Graphics g)
        {
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.None;

            Font audioFont = getAudioFont(g.VisibleClipBounds.Width);

            Pen p = new Pen(c, audioFont.Size > 10 ? 3 : 1);
            // These single-character labels are drawn on their own, with no connecting segments.
            if (!str.Equals(">") && !str.Equals("<") && !str.Equals("[") && !str.Equals("]") && !str.Equals("■"))
            {
                for (int i = 1; i < pts.Length; i++)
                {
                    Point p1 = pts[i - 1], p2 = pts[i];
                    // Each segment loses a tenth of its length at both ends, which leaves a gap
                    // around the labels. For (0,0) to (100,50), w=100 and h=50, so the line runs
                    // from (10,5) to (90,45).
                    int w = p2.X - p1.X, h = p2.Y - p1.Y;
                    p1 = new Point(p1.X + w / 10, p1.Y + h / 10);
                    p2 = new Point(p2.X - w / 10, p2.Y - h / 10);
                    g.DrawLine(p, p1, p2);
                }
            }
            for (int i = 0; i < pts.Length; i++)
                g.DrawString(str, audioFont, new SolidBrush(c), pts[i].X, pts[i].Y, format);
        }

        public static Font getAudioFont(float width)
        {
            Font audioFont = new Font(FontFamily.GenericSerif, 20);
            if (width < 500)
                audioFont = new Font(FontFamily.GenericSerif, 10);
            return audioFont;
        }

        public bool isEmpty()
        {
            return pts.Length == 0;
        }

        public override void resize(float ratio_width, float ratio_height)
        {
            for (int i = 0; i < pts.Length; i++)
                pts[i] = new Point((int)(pts[i].X * ratio_width), (int)(pts[i].Y * ratio_height));

            base.resize(ratio_width, ratio_height);
        }

        /// <summary>
        /// Adds a point, replacing any point with the same X, then sorts by X so that segments join
        /// points from left to right.
        /// </summary>
        public void addPoint(Point p)
        {
            List<Point> result = new List<Point>();
            result.AddRange(pts);
            for (int i = 0; i < result.Count; i++)
                if (result[i].X == p.X)
                    result.RemoveAt(i);
            result.Add(p);
            result.Sort((Point x, Point y) => x.X.CompareTo(y.X));
            pts = result.ToArray();
        }
    }
}
