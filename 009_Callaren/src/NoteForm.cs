/*
 * Dialog that edits the text of one Note. The constructor shows the note's text. Save copies the
 * box back into the note, creating one if none was given, and closes with OK. Cancel closes
 * without touching the note. Callers read the public note field after an OK result. The
 * constructor and Dispose each log TempLog start and end entries.
 */
using System;
using System.Windows.Forms;
using normeto.libs;
using VelteRix;

namespace Callaren
{
    public partial class NoteForm : Form, I_AuditLog_Control
    {
        public NoteForm(Note note)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false),
                "start"));
            // The note is stored before load runs, because load reads it to fill the box.
            this.note = note;
            this.InitializeComponent();

            this.load();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false),
                "end"));
        }

        private void load()
        {
            noteRTB.Text = String.Empty;
            if (note != null)
                if (!String.IsNullOrEmpty(note.text))
                    noteRTB.Text = note.text;
        }

        private void saveAndCloseBtn_Click(object sender, EventArgs e)
        {
            // A null note is replaced here, so after an OK result note is never null.
            if (note == null)
                note = new Note();
            note.text = noteRTB.Text;
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public Note note;

        public void correctControlsPreProc()
        {
        }

        public void correctControlsPostProc()
        {
            // Tags the text box with a ControlTag named "Note". The pre-processing step has
            // nothing to adjust.
            noteRTB.Tag = new normeto.libs.NORMETOControl.ControlTag("Note");
        }
    }
}
