/*
 * Opens the right editor for a File entry inside an itemized group. The parent's mode and the
 * item's action pick the route. Under an Edit-mode parent, an action other than Edited opens a
 * nested ItemizedGroupForm. Under a Select-mode parent, or for an Edited item, the order or
 * lab-result editor named by dataType opens. A new order becomes a File only after the dialog is
 * confirmed. A new result File is attached before its editor opens.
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
        public class File
        {
            public File()
            {
            }



            public class SubUserListItemEdit
            {
                public static void showDialogEditForm(UserListItemEdit itemEdit)
                {
                    if (itemEdit == null || !(itemEdit is normeto.libs.File.SubUserListItemEdit))
                        return;

                    normeto.libs.File.SubUserListItemEdit subUserListItemEdit =
                        (normeto.libs.File.SubUserListItemEdit)itemEdit;

                    //-----
                    // Get object.
                    //-----
                    normeto.libs.File file = null;
                    if (subUserListItemEdit.item != null)
                        if (subUserListItemEdit.item is normeto.libs.File)
                            file = (normeto.libs.File)subUserListItemEdit.item;



                    //-----
                    // Get settings.
                    //-----
                    ItemizedGroupForm.Settings parentSettings = (ItemizedGroupForm.Settings)subUserListItemEdit.parentFormSettings;
                    // Both casts are unchecked, so each settings object must be an
                    // ItemizedGroupForm.Settings (or null).
                    ItemizedGroupForm.Settings settings = (ItemizedGroupForm.Settings)subUserListItemEdit.editFormSettings;

                    // itemAction is set only in Edit mode; in Select mode it keeps its earlier
                    // value. The branch test below reads that value through HasValue. Example:
                    // Edit mode with an existing file gives Edited, which routes to the order or
                    // result editor.
                    if (settings.mode.Equals(ItemizedGroupForm.Settings.Mode.Edit))
                        subUserListItemEdit.itemAction = file == null ? UserListItemEdit.ItemAction.Added : UserListItemEdit.ItemAction.Edited;



                    //-----
                    // Get form - either itemized group form or abeo form (i.e. order or lab result form).
                    //-----
                    if (parentSettings.mode.Equals(ItemizedGroupForm.Settings.Mode.Edit) && subUserListItemEdit.itemAction.HasValue &&
                        !subUserListItemEdit.itemAction.Value.Equals(UserListItemEdit.ItemAction.Edited))
                    {
                        // Reached only under an Edit-mode parent with an action other than Edited,
                        // such as Added for a new file. An unset action under an Edit-mode parent
                        // matches neither branch, and nothing opens. The child form takes the
                        // parent's lab.
                        settings.lab = parentSettings.lab;

                        NORMETOControl.ControlWrapper ctrlWrap = new NORMETOControl.ControlWrapper();
                        // The form is built without a group object; file is used only in the audit
                        // registration below.
                        ItemizedGroupForm itemizedGroupForm = new ItemizedGroupForm(settings, parentSettings,
                            null, subUserListItemEdit.readOnly, ctrlWrap);

                        AuditLog_Base.getAndAddSub(ref ctrlWrap, file, itemizedGroupForm, subUserListItemEdit.parentCtrlWrap);

                        if (settings != null)
                            if (!String.IsNullOrEmpty(settings.title))
                                itemizedGroupForm.Text = settings.title;



                        //-----
                        // Show form.
                        //-----
                        if (!itemEdit.readOnly)
                        {
                            if (itemizedGroupForm.ShowDialog().Equals(DialogResult.Cancel))
                                return;

                            // Edit mode stores the returned ItemizedGroup, so the item can change
                            // from a File to an ItemizedGroup.
                            if (settings.mode.Equals(ItemizedGroupForm.Settings.Mode.Edit))
                                subUserListItemEdit.item = itemizedGroupForm.ItemizedGroup;
                            else if (settings.mode.Equals(ItemizedGroupForm.Settings.Mode.Select))
                            {
                                // Selected is set here only after confirmation, whereas the
                                // ItemizedGroup handler sets it before showing its form.
                                subUserListItemEdit.itemAction = UserListItemEdit.ItemAction.Selected;
                                subUserListItemEdit.itemList = itemizedGroupForm.SelectedItemList;
                            }
                        }
                    }
                    else if (parentSettings.mode.Equals(ItemizedGroupForm.Settings.Mode.Select) ||
                        (parentSettings.mode.Equals(ItemizedGroupForm.Settings.Mode.Edit) && subUserListItemEdit.itemAction.HasValue && 
                        subUserListItemEdit.itemAction.Value.Equals(UserListItemEdit.ItemAction.Edited)))
                    {
                        //-----
                        // Order type files.
                        //-----
                        if (settings.dataType.Equals(ItemizedGroupForm.Settings.DataType.Order))
                        {
                            orderWrapper orderWrap = null;

                            // An existing file supplies its stored BasicOrder and its own acctid.
                            // A new order is built from the settings' lab and the parent's acctid
                            // instead.
                            if (file != null)
                            {
                                orderWrap = new orderWrapper(3, (BasicOrder)file.obj, file.acctid, null);
                                orderWrap.fid = file.fid;
                            }
                            else
                                orderWrap = new orderWrapper(3, null, settings.lab, parentSettings.acctid, null);

                            // The order window is hosted in a plain Form created here, titled
                            // Order and using the parent's icon.
                            Form orderForm = new Form();
                            orderForm.Text = "Order";
                            orderForm.Icon = parentSettings.icon;
                            orderForm.StartPosition = FormStartPosition.CenterParent;
                            orderForm.AutoSize = true;

                            NORMETOControl.ControlWrapper ctrlWrap = new NORMETOControl.ControlWrapper();
                            OrdersWindow ordersWindow = new OrdersWindow(orderWrap, settings, new OrdersWindow.Settings(parentSettings.lab), 
                                subUserListItemEdit.readOnly, ctrlWrap);

                            AuditLog_Base.getAndAddSub(ref ctrlWrap, file, ordersWindow, subUserListItemEdit.parentCtrlWrap);

                            // A read-only item gets its window built and registered, but no dialog
                            // is shown.
                            if (!subUserListItemEdit.readOnly)
                            {
                                // The window is added while the form still auto-sizes, and the
                                // grown size becomes the minimum size. Auto-size is then turned
                                // off so that the anchored window stretches when the user resizes
                                // the form.
                                orderForm.Controls.Add(ordersWindow);
                                orderForm.MinimumSize = orderForm.Size;
                                ordersWindow.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                                orderForm.AutoSize = false;

                                if (orderForm.ShowDialog().Equals(DialogResult.Cancel))
                                    return;

                                // Only a new order gets a File built here, using fid, date and the
                                // order taken from orderWrap after the dialog closes. An existing
                                // File item is not reassigned.
                                if (file == null)
                                {
                                    file = new normeto.libs.File();
                                    file.fid = orderWrap.fid;
                                    file.misc = 3;
                                    // data holds the serialized order as bytes and obj holds the
                                    // live BasicOrder. misc gets the same literal 3 that was
                                    // passed to orderWrapper above.
                                    file.data = NORMETOAdmin.StrToByteArray(NORMETOAdmin.Serialize<BasicOrder>(orderWrap.Order));
                                    file.acctid = parentSettings.acctid;
                                    file.date = orderWrap.Order.Date;
                                    file.obj = orderWrap.Order;

                                    subUserListItemEdit.item = file;
                                }
                            }
                        }



                        //-----
                        // Result type files.
                        //-----
                        else if (settings.dataType.Equals(ItemizedGroupForm.Settings.DataType.Result))
                        {
                            //-----
                            // Create associated object.
                            //-----
                            if (file == null)
                            {
                                // The new result File is put on the item before its editor opens,
                                // so it stays on the item even if the dialog is cancelled.
                                file = new normeto.libs.File(0, 0, parentSettings.acctid, 1, null, null, null, null, 0, null);
                                subUserListItemEdit.item = file;
                            }



                            //-----
                            // Get form.
                            //-----
                            NORMETOControl.ControlWrapper ctrlWrap = new NORMETOControl.ControlWrapper();
                            LabResultDatail labResultDatail = new LabResultDatail(file, file.acctid, null, subUserListItemEdit.readOnly, ctrlWrap);

                            // Nothing is copied back after the dialog, so the item keeps the same
                            // File reference that was handed to the editor.
                            AuditLog_Base.getAndAddSub(ref ctrlWrap, file, labResultDatail, subUserListItemEdit.parentCtrlWrap);


                            //-----
                            // Show form.
                            //-----
                            if (!subUserListItemEdit.readOnly)
                                if (labResultDatail.ShowDialog().Equals(DialogResult.Cancel))
                                    return;
                        }
                    }
                }
            }
        }
    }
}
