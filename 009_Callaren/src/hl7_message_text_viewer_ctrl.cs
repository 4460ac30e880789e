/*
 * A caption label docked along the top, above a read-only, non-wrapping, fixed-width text box that
 * fills the rest; both are public so callers set the caption and text.
 */
using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// One HL7 message as text under a caption.
    /// </summary>
    public class hl7_message_text_viewer_ctrl : UserControl
    {
        public Label ViewTypeLbl;
        public RichTextBox TextRTB;

        public hl7_message_text_viewer_ctrl()
        {
            ViewTypeLbl = new Label();
            TextRTB = new RichTextBox();
            SuspendLayout();
            ViewTypeLbl.Dock = DockStyle.Top;
            ViewTypeLbl.Height = 18;
            TextRTB.Dock = DockStyle.Fill;
            TextRTB.ReadOnly = true;
            TextRTB.WordWrap = false;
            TextRTB.Font = new System.Drawing.Font("Courier New", 9F);
            // The fill box is added first so the label claims its top strip before the box takes
            // the remaining space.
            Controls.Add(TextRTB);
            Controls.Add(ViewTypeLbl);
            ResumeLayout(false);
        }
    }
}
