/*
 * Exposes three get-only controls: MsgCtrl and NotesCtrl share one text-viewer type, while
 * ContentCtrl is a separate content viewer.
 */
using DORSAREN;


namespace Callaren
{
    public interface hl7_result_viewer_interface
    {
        hl7_message_text_viewer_ctrl MsgCtrl { get; }
        hl7_message_content_viewer_ctrl ContentCtrl { get; }
        hl7_message_text_viewer_ctrl NotesCtrl { get; }


    }
}
