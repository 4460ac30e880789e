/*
 * Holds two handlers for itemized groups. The edit handler opens an ItemizedGroupForm in Edit or
 * Select mode, taken from the item's editFormSettings. Edit mode writes back the edited group, and
 * Select mode writes back the chosen item list. The form goes through getAndAddSub before any
 * read-only check, and it is shown only for editable items. The task-completion handler forwards a
 * finished ItemizedGroup_TaskData to each order-group or result-group control listed in it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using ElteVel; 



namespace Callaren
{
    public partial class AbeoLibsExtend
    {
        public class ItemizedGroup
        {
            public ItemizedGroup()
            {
            }



            public class SubUserListItemEdit
            {
                public static void showDialogEditForm(UserListItemEdit itemEdit)
                {
                    if (itemEdit == null || !(itemEdit is normeto.libs.ItemizedGroup.SubUserListItemEdit))
                        return;

                    normeto.libs.ItemizedGroup.SubUserListItemEdit subUserListItemEdit =
                        (normeto.libs.ItemizedGroup.SubUserListItemEdit)itemEdit;

                    //-----
                    // Get object.
                    //-----
                    normeto.libs.ItemizedGroup itemizedGroup = null;
                    normeto.libs.File file = null;
                    if (subUserListItemEdit.item != null)
                    {
                        if (subUserListItemEdit.item is normeto.libs.ItemizedGroup)
                            itemizedGroup = (normeto.libs.ItemizedGroup)subUserListItemEdit.item;
                        else if (subUserListItemEdit.item is normeto.libs.File)
                            file = (normeto.libs.File)subUserListItemEdit.item;
                    }

                    // This is a plain cast, so editFormSettings must be an
                    // ItemizedGroupForm.Settings (or null); any other type throws
                    // InvalidCastException.
                    ItemizedGroupForm.Settings settings = (ItemizedGroupForm.Settings)subUserListItemEdit.editFormSettings;

                    // In Edit mode the action follows the existing group: null gives Added,
                    // otherwise Edited. In Select mode the action is Selected. Any other mode
                    // leaves itemAction unchanged.
                    if (settings.mode.Equals(ItemizedGroupForm.Settings.Mode.Edit))
                        subUserListItemEdit.itemAction = itemizedGroup == null ? UserListItemEdit.ItemAction.Added : UserListItemEdit.ItemAction.Edited;
                    else if (settings.mode.Equals(ItemizedGroupForm.Settings.Mode.Select))
                        subUserListItemEdit.itemAction = UserListItemEdit.ItemAction.Selected;



                    //-----
                    // Get form.
                    //-----
                    NORMETOControl.ControlWrapper ctrlWrap = new NORMETOControl.ControlWrapper();
                    ItemizedGroupForm itemizedGroupForm =
                        new ItemizedGroupForm(settings, (normeto.libs.UISettings)subUserListItemEdit.parentFormSettings,
                            itemizedGroup, itemEdit.readOnly, ctrlWrap);

                    // Passes the new wrapper by ref, with the group, the form and the parent
                    // wrapper. This runs before the readOnly test, so read-only items are
                    // registered too.
                    AuditLog_Base.getAndAddSub(ref ctrlWrap, itemizedGroup, itemizedGroupForm, itemEdit.parentCtrlWrap);

                    // A non-empty title in settings replaces the form caption; a null or empty
                    // title keeps the form's own caption.
                    if (settings != null)
                        if (!String.IsNullOrEmpty(settings.title))
                            itemizedGroupForm.Text = settings.title;



                    //-----
                    // Show form.
                    //-----
                    if (!itemEdit.readOnly)
                    {
                        // Cancel leaves item and itemList untouched, but itemAction was already
                        // set above.
                        if (itemizedGroupForm.ShowDialog().Equals(DialogResult.Cancel))
                            return;

                        if (settings.mode.Equals(ItemizedGroupForm.Settings.Mode.Edit))
                            subUserListItemEdit.item = itemizedGroupForm.ItemizedGroup;
                        else if (settings.mode.Equals(ItemizedGroupForm.Settings.Mode.Select))
                            subUserListItemEdit.itemList = itemizedGroupForm.SelectedItemList;
                    }
                }
            }



            public class Process
            {
                /// <summary>
                /// Forwards the completed task data to every OrderGroupCtrl or ResultGroupCtrl in
                /// ctrlList. Other entries are skipped, and so is input that is not an
                /// ItemizedGroup_TaskData.
                /// </summary>
                public static void taskCompleted(normeto.opti.utilities.NORMETOTaskData wrap)
                {
                    if (wrap == null || !(wrap is normeto.libs.ItemizedGroup_TaskData))
                        return;

                    normeto.libs.ItemizedGroup_TaskData cniWrap = (normeto.libs.ItemizedGroup_TaskData)wrap;

                    // A null or empty ctrlList returns before the loop.
                    if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(cniWrap.ctrlList))
                        return;

                    foreach (object obj in cniWrap.ctrlList)
                    {
                        if (obj is OrderGroupCtrl)
                        {
                            OrderGroupCtrl ctrl = (OrderGroupCtrl)obj;

                             ctrl.itemizedGroupProcessComplete(cniWrap);
                        }
                        else if (obj is ResultGroupCtrl)
                        {
                            ResultGroupCtrl ctrl = (ResultGroupCtrl)obj;

                            ctrl.itemizedGroupProcessComplete(cniWrap);
                        }
                    }
                }
            }
        }
    }
}
