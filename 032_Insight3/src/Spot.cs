/*
 * Fills a polygon through its points with an 80% hatch in the object's color, prints those points
 * as one flat x,y list inside an addCurve(...) statement, and on resize scales every point before
 * passing the ratios to the base class.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace Insight3 {
     public class Spot : PaintObj {
          public Point[] pts;

          public Spot(Point[] _pts, Color _c)
               : base(Point.Empty, Size.Empty, _c) {
               pts = _pts;
          }

          public override void draw(Graphics g) {
               Brush b = new HatchBrush(HatchStyle.Percent80, c, Color.Transparent);
               g.FillPolygon(b, pts, FillMode.Winding);
          }

          public override String ToString() {
               StringBuilder sb = new StringBuilder();
               sb.Append("addCurve(c,new int[]{");
               for (int i = 0; i < pts.Length; i++) {
                    if (i != 0) {
                         sb.Append(',');
                    }
                    sb.Append(pts[i].X + "," + pts[i].Y);
               }
               sb.Append("});");
               return sb.ToString();
          }
          public override void resize(float ratio_width, float ratio_height) {

               // Each coordinate is multiplied and cast to int, which truncates toward zero: X 15
               // at ratio 0.5 becomes 7, not 8.
               for (var i = 0; i < pts.Length; i++)
                    pts[i] = new Point((int)(pts[i].X * ratio_width), (int)(pts[i].Y * ratio_height));

               base.resize(ratio_width, ratio_height);
          }
     }
}
