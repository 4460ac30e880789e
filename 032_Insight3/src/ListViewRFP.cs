/*
 * Makes a ListView draggable: a press records its location and the cursor position, each mouse
 * move shifts it by the cursor's travel, and release ends the drag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Insight3
{
    public class ListViewRFP : System.Windows.Forms.ListView
    {
        public System.Drawing.Point loc;
        public System.Drawing.Point start;

        private void move(Object sender, System.Windows.Forms.MouseEventArgs mm)
        {
            Point csr = System.Windows.Forms.Cursor.Position;
            Point NewLoc = new Point();
            // The new position is the saved location plus the cursor travel since the press; for
            // example, loc.X 10, start.X 100 and cursor 130 give X 40.
            NewLoc.X = loc.X + csr.X - start.X;
            NewLoc.Y = loc.Y + csr.Y - start.Y;
            Location = NewLoc;
        }

        protected override void OnClick(EventArgs f)
        {
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            // A header click starts a drag as well; null is passed because OnMouseDown never reads
            // its argument.
            OnMouseDown(null);
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            loc = Location;
            BorderStyle = BorderStyle.Fixed3D;
            start = Cursor.Position;
            // Removing the handler first keeps only one attached when presses repeat without a
            // release.
            this.MouseMove -= new MouseEventHandler(move);
            this.MouseMove += new MouseEventHandler(move);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            BorderStyle = BorderStyle.FixedSingle;
            this.MouseMove -= new MouseEventHandler(move);
        }
    }
}
