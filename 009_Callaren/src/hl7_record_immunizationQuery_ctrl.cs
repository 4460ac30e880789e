/*
 * Lays out four viewers: the original message on the left of a vertical split, and on the right a
 * horizontal split. Its top holds the response text with the parsed content list below it, and its
 * bottom holds the notes. The interface properties return these child viewers, and the control
 * returns itself as the result viewer.
 */
using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// An immunization query and the response: response text, its parsed content and errors.
    /// </summary>
    public class hl7_record_immunizationQuery_ctrl : UserControl, hl7_record_viewer_interface, hl7_result_viewer_interface
    {
        private hl7_message_text_viewer_ctrl originalMsgCtrl = new hl7_message_text_viewer_ctrl();
        private hl7_message_text_viewer_ctrl msgCtrl = new hl7_message_text_viewer_ctrl();
        private hl7_message_text_viewer_ctrl notesCtrl = new hl7_message_text_viewer_ctrl();
        private hl7_message_content_viewer_ctrl contentCtrl = new hl7_message_content_viewer_ctrl();

        public hl7_message_text_viewer_ctrl OriginalMsgCtrl { get { return originalMsgCtrl; } }
        /// <summary>
        /// The control is its own result viewer.
        /// </summary>
        public hl7_result_viewer_interface ResultViewerCtrl { get { return this; } }
        public hl7_message_text_viewer_ctrl MsgCtrl { get { return msgCtrl; } }
        /// <summary>
        /// This record view offers a parsed content list; the standard record view returns null
        /// here.
        /// </summary>
        public hl7_message_content_viewer_ctrl ContentCtrl { get { return contentCtrl; } }
        public hl7_message_text_viewer_ctrl NotesCtrl { get { return notesCtrl; } }

        public hl7_record_immunizationQuery_ctrl()
        {
            SplitContainer split1 = new SplitContainer();
            SplitContainer split2 = new SplitContainer();
            SuspendLayout();
            split1.Dock = DockStyle.Fill;
            split2.Dock = DockStyle.Fill;
            split2.Orientation = Orientation.Horizontal;
            originalMsgCtrl.Dock = DockStyle.Fill;
            msgCtrl.Dock = DockStyle.Fill;
            notesCtrl.Dock = DockStyle.Fill;
            split1.Panel1.Controls.Add(originalMsgCtrl);
            split1.Panel2.Controls.Add(split2);
            split2.Panel1.Controls.Add(msgCtrl);
            // Added after the fill-docked message view, so it takes its 160-pixel bottom strip
            // first and the message fills what remains.
            contentCtrl.Dock = DockStyle.Bottom;
            contentCtrl.Height = 160;
            split2.Panel1.Controls.Add(contentCtrl);
            split2.Panel2.Controls.Add(notesCtrl);
            Controls.Add(split1);
            ResumeLayout(false);
        }
    }
}
