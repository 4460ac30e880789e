/*
 * Exposes two get-only properties: the OriginalMsgCtrl text viewer and a nested result viewer, so
 * callers reach result controls through it.
 */
using System.Windows.Forms;
using DORSAREN;
using Callaren;

namespace Callaren
{
    public interface hl7_record_viewer_interface
    {
        hl7_message_text_viewer_ctrl OriginalMsgCtrl { get; }
        hl7_result_viewer_interface ResultViewerCtrl { get; }
    }
}
