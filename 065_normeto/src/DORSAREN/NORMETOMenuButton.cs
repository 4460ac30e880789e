/*
 * A Button that opens an assigned ContextMenuStrip on a left mouse-down, either just below the
 * button or at the cursor, and draws a small down arrow near its right edge while a menu is
 * assigned.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing;

namespace DORSAREN
{
    public class NORMETOMenuButton : Button
    {
        [DefaultValue(null)]
        public ContextMenuStrip Menu { get; set; }

        [DefaultValue(false)]
        public bool ShowMenuUnderCursor { get; set; }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);

            if (Menu != null && mevent.Button == MouseButtons.Left)
            {
                Point menuPos;
                if (ShowMenuUnderCursor)
                {
                    menuPos = mevent.Location;
                }
                else
                {
                    // In button coordinates, (0, Height) puts the menu's top-left corner at the
                    // button's bottom-left corner.
                    menuPos = new Point(0, Height);
                }
                Menu.Show(this, menuPos);
            }

        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            if (Menu != null)
            {
                // The arrow is a triangle 7 px wide and 4 px tall, starting 14 px from the right
                // edge and roughly centred vertically. It is drawn in the ButtonShadow colour when
                // the button is disabled.
                int dropX = ClientRectangle.Width - 14;
                int dropY = ClientRectangle.Height / 2 - 1;
                Brush brush = Enabled ? SystemBrushes.ControlText : SystemBrushes.ButtonShadow;
                Point[] arrow = new Point[] { new Point(dropX, dropY), new Point(dropX + 7, dropY), new Point(dropX + 3, dropY + 4) };
                pevent.Graphics.FillPolygon(brush, arrow);
            }

        }
    }

    
}
