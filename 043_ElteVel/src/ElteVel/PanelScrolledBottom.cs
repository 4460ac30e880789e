using System.Windows.Forms;

namespace ElteVel
{
    /// <summary>
    /// A panel that keeps its view scrolled to the bottom: after a child is added or the panel is
    /// laid out again, the vertical scroll moves to its end.
    /// </summary>
    public class PanelScrolledBottom : Panel
    {
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            scrollToBottom();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            scrollToBottom();
        }

        public void scrollToBottom()
        {
            if (!AutoScroll || !VerticalScroll.Visible)
                return;
            int bottom = VerticalScroll.Maximum - VerticalScroll.LargeChange + 1;
            if (bottom > VerticalScroll.Minimum && VerticalScroll.Value != bottom)
                VerticalScroll.Value = bottom;
        }
    }
}
