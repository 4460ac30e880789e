/*
 * Abstract driver for the add/edit dialog of a UserListCtrl. Run stores the item, action and
 * callback, shows the dialog through the showDialogEditForm2 delegate or the subclass's
 * showDialogEditForm, then reports the action, item and item list as they stand afterwards through
 * UserListItemEventArgs. Dialog code changes these public fields to tell the list what happened.
 */
using System;
using System.Collections.Generic;

namespace normeto.libs
{
    public abstract class UserListItemEdit
    {
        public enum ItemAction
        {
            None,
            Added,
            Edited,
            Deleted,
            Selected
        }

        public delegate void ShowDialogEditForm2(UserListItemEdit itemEdit);

        /// <summary>
        /// Callback set on each Run; it receives the result once the dialog returns.
        /// </summary>
        EventHandler<UserListItemEventArgs> eh;
        public ItemAction? itemAction;
        public IUserListItem item;
        public List<IUserListItem> itemList;

        protected List<object> objList;
        protected UserListCtrl.Settings listCtrlSettings;

        public ElteVel.UISettings parentFormSettings;
        public ElteVel.UISettings editFormSettings;
        /// <summary>
        /// When set, this delegate is used in place of the abstract showDialogEditForm.
        /// </summary>
        public UserListItemEdit.ShowDialogEditForm2 showDialogEditForm2;
        protected abstract void showDialogEditForm();

        /// <summary>
        /// Read by UserListCtrl to suppress its right-click menus.
        /// </summary>
        public bool readOnly;


        public NORMETOControl.ControlWrapper parentCtrlWrap;

        public UserListCtrl.Settings ListCtrlSettings
        {
            get
            {
                return listCtrlSettings;
            }
        }

        protected UserListItemEdit()
        {
        }

        public UserListItemEdit(UserListCtrl.Settings listCtrlSettings) : this(listCtrlSettings, null)
        {
        }

        public UserListItemEdit(UserListCtrl.Settings listCtrlSettings, ElteVel.UISettings editFormSettings)
            : this(listCtrlSettings, editFormSettings, null)
        {
        }

        public UserListItemEdit(UserListCtrl.Settings listCtrlSettings, ElteVel.UISettings editFormSettings,
            ElteVel.UISettings parentFormSettings)
            : this()
        {
            this.listCtrlSettings = listCtrlSettings;
            this.editFormSettings = editFormSettings;
            this.parentFormSettings = parentFormSettings;
        }

        public void Run(IUserListItem item, ItemAction itemAction, EventHandler<UserListItemEventArgs> eh)
        {
            this.item = item;
            this.itemAction = itemAction;
            this.eh = eh;
            // Without a callback the dialog is not shown, but item and itemAction are still
            // overwritten.
            if (this.eh == null)
                return;
            if (showDialogEditForm2 != null)
                showDialogEditForm2(this);
            else
                showDialogEditForm();
            // Dialog code can set itemAction to null to stop the callback from being raised.
            if (!this.itemAction.HasValue)
                return;
            this.eh(this, new UserListItemEventArgs(this.itemAction, this.item, itemList));
        }
    }

    public class UserListItemEventArgs : EventArgs
    {
        public UserListItemEdit.ItemAction? itemAction;
        public IUserListItem item;
        public List<IUserListItem> itemList;

        /// <summary>
        /// Private, so callers must use the three-value constructor.
        /// </summary>
        UserListItemEventArgs()
        {
        }

        public UserListItemEventArgs(UserListItemEdit.ItemAction? itemAction, IUserListItem item,
            List<IUserListItem> itemList)
            : this()
        {
            this.itemAction = itemAction;
            this.item = item;
            this.itemList = itemList;
        }
    }
} // end namespace normeto.libs
