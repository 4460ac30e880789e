using System;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.word
{
    /// <summary>
    /// Pictures of a control, for printing or saving what a page shows.
    /// </summary>
    public static class Capture
    {
        /// <summary>
        /// With fromScreen the pixels are copied from the screen, so whatever is painted over the
        /// control shows too (the control must be visible); otherwise the control draws itself
        /// into the bitmap. With clientAreaOnly the borders are left out.
        /// </summary>
        public static Bitmap Control(Control control, bool fromScreen, bool clientAreaOnly)
        {
            if (control == null) throw new ArgumentNullException("control");
            Rectangle area = clientAreaOnly ? control.ClientRectangle : new Rectangle(Point.Empty, control.Size);
            if (area.Width <= 0 || area.Height <= 0) return new Bitmap(1, 1);

            Bitmap bitmap = new Bitmap(area.Width, area.Height);
            if (fromScreen)
            {
                Point topLeft = clientAreaOnly ? control.PointToScreen(Point.Empty) : (control.Parent != null ? control.Parent.PointToScreen(control.Location) : control.Location);
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.CopyFromScreen(topLeft, Point.Empty, area.Size);
            }
            else if (clientAreaOnly)
            {
                using (Bitmap whole = new Bitmap(control.Width, control.Height))
                {
                    control.DrawToBitmap(whole, new Rectangle(Point.Empty, control.Size));
                    Point offset = control.PointToScreen(Point.Empty);
                    Point origin = control.Parent != null ? control.Parent.PointToScreen(control.Location) : control.Location;
                    using (Graphics g = Graphics.FromImage(bitmap))
                        g.DrawImage(whole, new Rectangle(Point.Empty, area.Size), new Rectangle(offset.X - origin.X, offset.Y - origin.Y, area.Width, area.Height), GraphicsUnit.Pixel);
                }
            }
            else
            {
                control.DrawToBitmap(bitmap, area);
            }
            return bitmap;
        }
    }
}
