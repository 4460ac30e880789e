/*
 * Opens the company edit dialog for a list item and writes the result back onto it. The handler
 * acts only on a normeto.libs.OtherCompany.SubUserListItemEdit. It seeds a CompanyForm with the
 * item's current company, or null if it has none, and replaces the item with the form's Comp
 * unless the dialog is cancelled.
 */
using System;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    public partial class AbeoLibsExtend
    {
        public class OtherCompany
        {
            public OtherCompany()
            {
            }



            public class SubUserListItemEdit
            {
                public static void showDialogEditForm(UserListItemEdit itemEdit)
                {
                    if (itemEdit == null || !(itemEdit is normeto.libs.OtherCompany.SubUserListItemEdit))
                        return;

                    normeto.libs.OtherCompany.SubUserListItemEdit subUserListItemEdit = (normeto.libs.OtherCompany.SubUserListItemEdit)itemEdit;

                    //-----
                    // Get object.
                    //-----
                    normeto.libs.OtherCompany otherCompany = null;
                    if (subUserListItemEdit.item != null && subUserListItemEdit.item is normeto.libs.OtherCompany)
                        otherCompany = (normeto.libs.OtherCompany)subUserListItemEdit.item;

                    // A null current item means a new company, so the action is Added; otherwise
                    // it is Edited. The action is set before the dialog opens, so it stays
                    // recorded even when the user cancels.
                    subUserListItemEdit.itemAction = otherCompany == null ? UserListItemEdit.ItemAction.Added : UserListItemEdit.ItemAction.Edited;

                    CompanyForm compAdd = new CompanyForm(otherCompany);

                    if (compAdd.ShowDialog().Equals(DialogResult.Cancel))
                        return;

                    subUserListItemEdit.item = compAdd.Comp;
                }
            }
        }
    }
}
