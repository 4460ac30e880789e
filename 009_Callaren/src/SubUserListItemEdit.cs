/*
 * Opens a NoteForm for a note list item. The action is Added or Edited, depending on whether the
 * item holds a Note. An editable item shows the dialog and takes the form's note back on OK. A
 * read-only item never shows it; the form is only registered with the parent's audit-log wrapper,
 * and only when that wrapper exists.
 */
using System;
using System.Windows.Forms;
using normeto.libs;



namespace Callaren
{
    public partial class AbeoLibsExtend
    {
        public AbeoLibsExtend()
        {

        }



        public class Note
        {
            public Note()
            {
            }



            public class SubUserListItemEdit
            {
                public static void showDialogEditForm(UserListItemEdit itemEdit)
                {
                    if (itemEdit == null || !(itemEdit is normeto.libs.Note.SubUserListItemEdit))
                        return;

                    normeto.libs.Note.SubUserListItemEdit subUserListItemEdit = (normeto.libs.Note.SubUserListItemEdit) itemEdit;

                    normeto.libs.Note note = null;
                    if (itemEdit.item != null && itemEdit.item is normeto.libs.Note)
                        note = (normeto.libs.Note)itemEdit.item;

                    // This handler reads and writes through itemEdit rather than through the cast
                    // subUserListItemEdit; both refer to the same object.
                    itemEdit.itemAction = note == null ? UserListItemEdit.ItemAction.Added : UserListItemEdit.ItemAction.Edited;

                    NoteForm noteForm = new NoteForm(note);

                    if (!itemEdit.readOnly)
                    {
                        if (noteForm.ShowDialog().Equals(DialogResult.Cancel))
                            return;

                        itemEdit.item = noteForm.note;
                    }
                    else if(itemEdit.readOnly && itemEdit.parentCtrlWrap != null)
                    {
                        AuditLog_Base.getAndAddSub(note, noteForm, itemEdit.parentCtrlWrap);
                    }
                }
            }
        }
    }
}
