/*
 * Shows an HL7 message as one row per segment. The message text is split on CR and LF, the text
 * before the first '|' becomes the segment name, and the remaining fields are shown with their
 * bars widened.
 */
using System;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// The segments of an HL7 message, one row each: segment name and its fields.
    /// </summary>
    public class hl7_message_content_viewer_ctrl : UserControl
    {
        private ListView segments_lv;

        public hl7_message_content_viewer_ctrl()
        {
            segments_lv = new ListView();
            segments_lv.Dock = DockStyle.Fill;
            segments_lv.View = View.Details;
            segments_lv.FullRowSelect = true;
            segments_lv.Columns.Add("Segment", 70);
            segments_lv.Columns.Add("Fields", 600);
            Controls.Add(segments_lv);
        }

        public void load(hl7_message msg)
        {
            segments_lv.Items.Clear();
            // A null or empty message leaves the list empty after the clear.
            if (msg == null || string.IsNullOrEmpty(msg.Message)) return;
            // RemoveEmptyEntries drops the empty piece between CR and LF.
            foreach (string segment in msg.Message.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int bar = segment.IndexOf('|');
                string name = bar < 0 ? segment : segment.Substring(0, bar);
                // Example: "PID|1||123" gives the name "PID" and the fields "1  |    |  123". A
                // line with no '|' becomes the name with empty fields.
                string fields = bar < 0 ? "" : segment.Substring(bar + 1).Replace("|", "  |  ");
                segments_lv.Items.Add(new ListViewItem(new string[] { name, fields }));
            }
        }
    }
}
