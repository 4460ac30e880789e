using System.Drawing;
using System.Drawing.Printing;

namespace Dll
{
    /// <summary>
    /// The printable area of the page being printed, in hundredths of an inch from the page's
    /// top left corner, turned with the page in landscape.
    /// </summary>
    public class PrinterBounds
    {
        public Rectangle Bounds;

        public PrinterBounds(PrintPageEventArgs e)
        {
            PageSettings ps = e.PageSettings;
            RectangleF area = ps.PrintableArea;
            if (ps.Landscape)
                Bounds = new Rectangle((int)area.Top, (int)area.Left, (int)area.Height, (int)area.Width);
            else
                Bounds = new Rectangle((int)area.Left, (int)area.Top, (int)area.Width, (int)area.Height);
        }
    }
}
