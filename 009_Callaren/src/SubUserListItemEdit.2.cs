/*
 * Opens the diagnosis-code dialog for a list item and stores the chosen code back on it. Items of
 * another edit type are skipped, and so are read-only items.
 */
using System;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    public partial class AbeoLibsExtend
    {
        public class DiagCode
        {
            public DiagCode()
            {
            }



            public class SubUserListItemEdit
            {
                public static void showDialogEditForm(normeto.libs.UserListItemEdit itemEdit)
                {
                    // readOnly is tested up front here, unlike the other handlers, so a read-only
                    // item gets no form at all and no audit registration.
                    if (itemEdit != null && itemEdit is normeto.libs.DiagCode.SubUserListItemEdit && !itemEdit.readOnly)
                    {
                        normeto.libs.DiagCode.SubUserListItemEdit subUserListItemEdit = (normeto.libs.DiagCode.SubUserListItemEdit)itemEdit;

                        normeto.libs.DiagCode diagCode = null;
                        if (subUserListItemEdit.item != null)
                            if (subUserListItemEdit.item is normeto.libs.DiagCode)
                                diagCode = (normeto.libs.DiagCode)subUserListItemEdit.item;

                        // The action is set before the dialog, so a cancel still leaves Added or
                        // Edited recorded.
                        subUserListItemEdit.itemAction = diagCode == null ? UserListItemEdit.ItemAction.Added : UserListItemEdit.ItemAction.Edited;

                        // DiagAdd.show returns the form itself. The outcome is read from its
                        // DialogResult property rather than from a ShowDialog return value.
                        DiagAdd diagAdd = DiagAdd.show(diagCode);

                        if (diagAdd.DialogResult.Equals(DialogResult.Cancel))
                            return;

                        subUserListItemEdit.item = diagAdd.Diag;
                    }
                }
            }
        }
    }
}
