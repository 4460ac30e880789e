/*
 * Opens the observation entry page for a list item and stores the resulting observation on it. The
 * action is Added or Edited, depending on whether the item already holds an Observation. When the
 * parent's lab is None, the observation code type is forced to None before the page is built. The
 * page is registered with the parent's audit-log wrapper, and it is shown only for editable items.
 */
using System;
using System.Windows.Forms;
using normeto.libs;



namespace Callaren
{
    public partial class AbeoLibsExtend
    {
        public class Observation
        {
            public Observation()
            {
            }



            public class SubUserListItemEdit
            {
                public static void showDialogEditForm(UserListItemEdit itemEdit)
                {
                    if (itemEdit == null || !(itemEdit is normeto.libs.Observation.SubUserListItemEdit))
                        return;

                    normeto.libs.Observation.SubUserListItemEdit subUserListItemEdit = (normeto.libs.Observation.SubUserListItemEdit)itemEdit;

                    //-----
                    // Get object.
                    //-----
                    normeto.libs.Observation observation = null;
                    if (subUserListItemEdit.item != null)
                        if (subUserListItemEdit.item is normeto.libs.Observation)
                            observation = (normeto.libs.Observation)subUserListItemEdit.item;

                    subUserListItemEdit.itemAction = observation == null ? UserListItemEdit.ItemAction.Added : UserListItemEdit.ItemAction.Edited;

                    // Both settings objects must be non-null and of the expected types; otherwise
                    // codeType keeps its configured value.
                    if (subUserListItemEdit.editFormSettings != null && subUserListItemEdit.editFormSettings is repPage_obsAdd.Settings &&
                        subUserListItemEdit.parentFormSettings != null && subUserListItemEdit.parentFormSettings is OrdersWindow.Settings)
                    {
                        repPage_obsAdd.Settings settings = (repPage_obsAdd.Settings)subUserListItemEdit.editFormSettings;
                        OrdersWindow.Settings parentSettings = (OrdersWindow.Settings)subUserListItemEdit.parentFormSettings;

                        if (parentSettings.lab.Equals(normeto.libs.ItemizedGroup.Lab.None))
                            settings.codeType = normeto.libs.Observation.CodeType.None;
                    }



                    //-----
                    // Get form.
                    //-----
                    NORMETOControl.ControlWrapper ctrlWrap = new NORMETOControl.ControlWrapper();
                    // The page is built even for read-only items, so that it can be registered
                    // below. It is passed null and 0 in two of its positions.
                    repPage_obsAdd repPage_obsAdd =
                        new repPage_obsAdd((repPage_obsAdd.Settings)subUserListItemEdit.editFormSettings, (normeto.libs.UISettings)subUserListItemEdit.parentFormSettings,
                            null, observation, 0, itemEdit.readOnly, ctrlWrap);

                    AuditLog_Base.getAndAddSub(ref ctrlWrap, observation, repPage_obsAdd, itemEdit.parentCtrlWrap);



                    //-----
                    // Show form.
                    //-----
                    if (!itemEdit.readOnly)
                    {
                        // On Cancel the method returns before item is touched; Obs is read only
                        // after the dialog is confirmed.
                        if (repPage_obsAdd.ShowDialog().Equals(DialogResult.Cancel))
                            return;

                        subUserListItemEdit.item = repPage_obsAdd.Obs;
                    }
                }
            }
        }
    }
}
