using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// The records page's spectacle or contact lens Rx ("Spec RX" / "CL RX") in a window of its
    /// own: the page's Rx group box is shown in the window while it is open and goes back to the
    /// page when it closes. Closing the contact lens view runs the caller's save handler.
    /// </summary>
    public class recPage_pres_view : Form
    {
        private GroupBox rxBox;
        private Control rxBoxParent;
        private Point rxBoxLocation;
        private int rxBoxIndex;
        private AnchorStyles rxBoxAnchor;
        private EventHandler onClose;

        public recPage_pres_view(NORMETOAdmin admin, string title, GroupBox rxBox, bool spectacle, EventHandler onClose, int doctorID, DateTime? date, recPage page)
        {
            this.rxBox = rxBox;
            this.onClose = onClose;
            Text = title + (date.HasValue ? " - " + NORMETOAdmin.displayDate(date) : string.Empty);
            if (rxBox == null) return;
            rxBoxParent = rxBox.Parent;
            rxBoxLocation = rxBox.Location;
            rxBoxAnchor = rxBox.Anchor;
            rxBoxIndex = rxBoxParent != null ? rxBoxParent.Controls.GetChildIndex(rxBox) : 0;
            AutoScroll = true;
            ClientSize = new Size(rxBox.Width + 24, rxBox.Height + 24);
            StartPosition = FormStartPosition.CenterScreen;
            rxBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            rxBox.Location = new Point(12, 12);
            Controls.Add(rxBox);
            rxBox.Visible = true;
            FormClosed += new FormClosedEventHandler(pres_view_FormClosed);
            Show();
        }

        private void pres_view_FormClosed(object sender, FormClosedEventArgs e)
        {
            Controls.Remove(rxBox);
            rxBox.Location = rxBoxLocation;
            rxBox.Anchor = rxBoxAnchor;
            if (rxBoxParent != null && !rxBoxParent.IsDisposed)
            {
                rxBoxParent.Controls.Add(rxBox);
                rxBoxParent.Controls.SetChildIndex(rxBox, rxBoxIndex);
            }
            if (onClose != null) onClose(this, EventArgs.Empty);
        }
    }
}
