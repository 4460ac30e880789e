/*
 * Paints a hint over a text box that is empty and not focused. The hint is drawn after the native
 * control handles WM_PAINT. Anything that can change whether the hint shows calls Invalidate to
 * force that repaint: a text change, gaining or losing focus, or new hint text or color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    /// <summary>
    /// A text box that shows WaterMarkText in WaterMarkColor while it is empty and has no focus.
    /// </summary>
    public class WaterMarkTextBox : TextBox
    {
        /// <summary>
        /// Win32 paint message id checked in WndProc.
        /// </summary>
        private const int WM_PAINT = 0x000F;

        private string waterMarkText = string.Empty;
        private Color waterMarkColor = Color.Gray;

        public string WaterMarkText
        {
            get { return waterMarkText; }
            // Null is stored as empty, so the Length test in WndProc never meets null.
            set { waterMarkText = value ?? string.Empty; Invalidate(); }
        }

        public Color WaterMarkColor
        {
            get { return waterMarkColor; }
            set { waterMarkColor = value; Invalidate(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            // The base paint runs first, so the hint lands on top of the control's own painting
            // instead of being painted over.
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && TextLength == 0 && !Focused && waterMarkText.Length > 0)
            {
                using (Graphics g = CreateGraphics())
                {
                    // NoPrefix shows an '&' in the hint as typed rather than as a mnemonic
                    // underline.
                    TextRenderer.DrawText(g, waterMarkText, Font, ClientRectangle, waterMarkColor, BackColor,
                        TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.NoPrefix);
                }
            }
        }
    }
}
