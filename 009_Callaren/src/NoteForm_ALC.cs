/*
 * Builds a NoteForm for an audit-log entry. A Note in dataObj is used as it is, and a string is
 * wrapped in a new Note. Anything else, or nothing, opens the form with a null note.
 */
using System.Windows.Forms;
using normeto.libs;



namespace Callaren
{
    public partial class AbeoLibsExtend
    {
        public class NoteForm_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                normeto.libs.Note note = null;

                if (dataObj != null)
                {
                    if (dataObj is normeto.libs.Note)
                        note = (normeto.libs.Note)dataObj;
                    else if (dataObj is string)
                        note = new normeto.libs.Note((string)dataObj);
                }

                return new NoteForm(note);
            }
        }
    }
}
