/*
 * Draws a freehand spot as a smooth curve through its points.
 */
using System.Drawing;

namespace Insight3
{
	public class FreeHand : Spot
	{
		public FreeHand(Point[] _pts, Color _c) : base(_pts,_c)
		{
		}
		
		public override void draw(Graphics g)
		{
			g.DrawCurve(new Pen(c), pts);
		}
	}
}
