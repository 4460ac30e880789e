/*
 * Hosts a list view of IUserListItem objects with Add, Edit and Delete buttons and right-click
 * menus, configured through a nested Settings object that a UserListItemEdit supplies. Call setup
 * first: it binds the named buttons and menu items to the settings, adds the columns and renders.
 * loadItemList then hands in a backing list and a display list, which may be the same reference.
 * Add and edit go through UserListItemEdit.Run, which calls back into addEdit_Target to update
 * both lists, redraw through reloadItemLV and raise Edited. Delete changes the view and both lists
 * directly, then calls the optional delete delegate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.opti.utilities;
using ElteVel;

namespace normeto.libs
{
    public partial class UserListCtrl : UserControl
    {
        public delegate void Delete(IUserListItem item);

        public delegate void InsertUpdate(IUserListItem item);

        /// <summary>
        /// Takes the list by ref, so the sort callback may reorder it in place or replace it with a
        /// new list.
        /// </summary>
        public delegate void Sort(ref List<IUserListItem> itemList);

        /// <summary>
        /// The callback sets outsideDelete to true when the item should be dropped from both lists
        /// before editing.
        /// </summary>
        public delegate void Check(IUserListItem item, out bool outsideDelete);

        /// <summary>
        /// Backing list; it may be the same object as displayItemList, so every add, remove and
        /// clear compares references to avoid changing a shared list twice.
        /// </summary>
        List<IUserListItem> itemList;

        /// <summary>
        /// Rows are built from this list, not from itemList.
        /// </summary>
        List<IUserListItem> displayItemList;
        /// <summary>
        /// Created in setup and passed to every Run call, so add and edit do nothing before setup.
        /// </summary>
        EventHandler<UserListItemEventArgs> addEditEh;

        UserListItemEdit itemEdit;

        UserListCtrl.Settings uiSettings;

        public List<IUserListItem> ItemList
        {
            get
            {
                return itemList;
            }
        }

        public UserListItemEdit ItemEdit
        {
            get
            {
                return itemEdit;
            }
        }

        public UserListCtrl.Settings UiSettings
        {
            get
            {
                return uiSettings;
            }
        }

        public ListView ItemLV
        {
            get
            {
                return itemLV;
            }
        }

        public event EventHandler Edited;

        /// <summary>
        /// Per-control list options plus optional callbacks for insert/update, delete, pre-edit
        /// check and display sorting.
        /// </summary>
        public class Settings : ElteVel.UISettings
        {
            public List<ColumnHeader> columns;
            public bool showCheckBoxes;
            public bool autoResizeColumns;
            public InsertUpdate insertUpdate;
            public Delete delete;
            public Check check;
            public Sort sortDisplayList;

            public Settings()
                : base()
            {
            }

            public Settings(List<ColumnHeader> columns)
                : this(columns, false)
            {
            }

            public Settings(List<ColumnHeader> columns, bool autoResizeColumns)
                : this(columns, autoResizeColumns, false)
            {
            }

            public Settings(List<ColumnHeader> columns, bool autoResizeColumns, bool showCheckBoxes)
                : this(columns, autoResizeColumns, showCheckBoxes, null)
            {
            }

            /// <summary>
            /// Every shorter constructor ends here, defaulting autoResizeColumns and showCheckBoxes
            /// to false and objList to null.
            /// </summary>
            public Settings(List<ColumnHeader> columns, bool autoResizeColumns, bool showCheckBoxes, List<object> objList)
                : base(objList)
            {
                this.columns = columns;
                this.autoResizeColumns = autoResizeColumns;
                this.showCheckBoxes = showCheckBoxes;
            }

            /// <summary>
            /// These seven names must match the names setup binds to real controls; a name left out
            /// here gets no settings entry.
            /// </summary>
            protected override void setControlNameList()
            {
                this.CtrlStngsList = new List<ControlSettings>();
                CtrlStngsList.Add(new ControlSettings("AddBtn"));
                CtrlStngsList.Add(new ControlSettings("EditBtn"));
                CtrlStngsList.Add(new ControlSettings("DeleteBtn"));
                CtrlStngsList.Add(new ControlSettings("AddTSMI"));
                CtrlStngsList.Add(new ControlSettings("Add2TSMI"));
                CtrlStngsList.Add(new ControlSettings("EditTSMI"));
                CtrlStngsList.Add(new ControlSettings("DeleteTSMI"));
            }

            /// <summary>
            /// Copies the columns and the two flags, then the base settings; the four delegates are
            /// not copied. A null argument changes nothing.
            /// </summary>
            public void setFromOther(Settings other)
            {
                if (other == null)
                    return;
                this.columns = other.columns;
                this.autoResizeColumns = other.autoResizeColumns;
                this.showCheckBoxes = other.showCheckBoxes;
                base.setFromOther(other);
            }
        }

        public UserListCtrl()
        {
            InitializeComponent();
        }

        public void setup(UserListItemEdit itemEdit)
        {
            // Throws if there is no editor, the editor has no list settings, or the settings have
            // no columns.
            if (itemEdit == null || itemEdit.ListCtrlSettings == null || !itemEdit.ListCtrlSettings.columns.NotNullOrEmpty<ColumnHeader>())
                throw new Exception();

            this.itemEdit = itemEdit;
            uiSettings = this.itemEdit.ListCtrlSettings;

            // Binds each registered name to its actual button or menu item so updateUI can apply
            // the stored settings to it.
            uiSettings.setControlSettings(new ControlSettings("AddBtn", this.addBtn));
            uiSettings.setControlSettings(new ControlSettings("EditBtn", this.editBtn));
            uiSettings.setControlSettings(new ControlSettings("DeleteBtn", this.deleteBtn));
            uiSettings.setControlSettings(new ControlSettings("AddTSMI", this.addTSMI));
            uiSettings.setControlSettings(new ControlSettings("Add2TSMI", this.add2TSMI));
            uiSettings.setControlSettings(new ControlSettings("EditTSMI", this.editTSMI));
            uiSettings.setControlSettings(new ControlSettings("DeleteTSMI", this.deleteTSMI));
            uiSettings.updateUI();
            addEditEh = new EventHandler<UserListItemEventArgs>(addEdit_Target);
            // Columns come from the settings object itself, so the same ColumnHeader instances are
            // added to this list view.
            itemLV.Columns.AddRange(uiSettings.columns.ToArray());
            itemLV.CheckBoxes = uiSettings.showCheckBoxes;
            // Nothing is loaded yet unless loadItemList ran earlier, so this first reload normally
            // just clears the view.
            reloadItemLV();
        }

        public void loadItemList(List<IUserListItem> itemList)
        {
            // Passing the same list twice makes the backing and display lists one object.
            loadItemList(itemList, itemList);
        }

        public void loadItemList(List<IUserListItem> itemList, List<IUserListItem> displayItemList)
        {
            this.itemList = itemList;
            this.displayItemList = displayItemList;
            reloadItemLV();
        }

        public void clearItemList()
        {
            ValneVo.Clear<IUserListItem>(itemList);
            // With a shared list, a single clear empties both.
            if (itemList != displayItemList)
                ValneVo.Clear<IUserListItem>(displayItemList);
            reloadItemLV();
        }

        /// <summary>
        /// Returns the checked rows when check boxes are shown and at least one row is checked,
        /// otherwise the highlighted rows, or null when neither gives a row. Example: check boxes
        /// on, none checked, two rows highlighted, so both highlighted items are returned.
        /// </summary>
        public List<IUserListItem> getSelectedItems()
        {
            bool bItemCheck = false;
            List<ListViewItem> lviList = null;

            if (itemLV.CheckBoxes)
            {
                if (itemLV.CheckedItems != null)
                {
                    if (itemLV.CheckedItems.Count > 0)
                    {
                        bItemCheck = true;
                        foreach (ListViewItem lvi in itemLV.CheckedItems)
                            ValneVo.Add<ListViewItem>(ref lviList, lvi);
                    }
                } //end if check box items are not null
            } //else take highlighted items

            if (!bItemCheck && itemLV.SelectedItems != null)
                if (itemLV.SelectedItems.Count > 0)
                {
                    foreach (ListViewItem lvi in itemLV.SelectedItems)
                        ValneVo.Add<ListViewItem>(ref lviList, lvi);
                }

            List<IUserListItem> itemList = null;

            if (lviList.NotNullOrEmpty<ListViewItem>())
            {
                foreach (ListViewItem lvi in lviList)
                    ValneVo.Add<IUserListItem>(ref itemList, getItemFromLVI(lvi));
            }

            return itemList;
        } //end getSelected Items

        /// <summary>
        /// Clears the view, optionally sorts the display list, builds one row per item outside the
        /// UI-thread call, then adds them all in one AddRange. An empty or null display list leaves
        /// the view cleared and the columns unresized. It reads uiSettings, so it needs setup once
        /// the display list has items.
        /// </summary>
        void reloadItemLV()
        {
            UIHelper.UIThreadInvokeSync(this.Parent, new MethodInvoker(() =>
            {
                itemLV.Items.Clear();
            }));

            if (!displayItemList.NotNullOrEmpty<IUserListItem>())
                return;

            if (uiSettings.sortDisplayList != null)
                uiSettings.sortDisplayList(ref displayItemList);

            List<ListViewItem> lviList = null;
            foreach (IUserListItem item in displayItemList)
            {
                // objList from the base settings is cast to List<object> for the row builder.
                ListViewItem lvi = item.getListViewItem(uiSettings.columns, (List<object>)uiSettings.objList);
                ValneVo.Add<ListViewItem>(ref lviList, lvi);
            }

            UIHelper.UIThreadInvokeSync(this.Parent, new MethodInvoker(() =>
            {
                if (lviList.NotNullOrEmpty<ListViewItem>())
                    itemLV.Items.AddRange(lviList.ToArray());

                if (uiSettings.autoResizeColumns)
                    itemLV.resizeColumns();
            }));
        }//end reload List View

        void add()
        {
            if (itemEdit == null || addEditEh == null) return;
            // A null item with Added tells the editor to create a new item; the result arrives in
            // addEdit_Target.
            itemEdit.Run(null, UserListItemEdit.ItemAction.Added, addEditEh);
        }

        void edit()
        {
            if (itemEdit == null || addEditEh == null) return;
            // Editing acts on the first selected row only; without a selection nothing happens.
            IUserListItem item = getSelItem();
            if (item == null) return;

            if (uiSettings.check != null)
            {
                bool outsideDelete = false;
                uiSettings.check(item, out outsideDelete);
                if (outsideDelete)
                {
                    // Removes by reference from both lists, then redraws before the editor opens.
                    ValneVo.RemoveReference<IUserListItem>(itemList, item);
                    ValneVo.RemoveReference<IUserListItem>(displayItemList, item);
                    reloadItemLV();
                }
            }

            // The selection is read again here, after the check step.
            itemEdit.Run(getSelItem(), UserListItemEdit.ItemAction.Edited, addEditEh);
        } //end edit

        /// <summary>
        /// Removes the first selected row from the view directly, without a reload, then takes its
        /// item out of the backing list and, if it is a separate list, the display list before
        /// calling the delete callback.
        /// </summary>
        void delete()
        {
            ListViewItem lvi = getSelLVI();
            if (lvi == null) return;
            itemLV.Items.Remove(lvi);
            IUserListItem item = getItemFromLVI(lvi);
            ValneVo.Remove<IUserListItem>(itemList, item);
            if (itemList != displayItemList)
                ValneVo.Remove<IUserListItem>(displayItemList, item);
            if (uiSettings.delete != null)
                uiSettings.delete(item);
        }

        IUserListItem getSelItem()
        {
            ListViewItem lvi = getSelLVI();
            return getItemFromLVI(lvi);
        }

        /// <summary>
        /// Returns the first selected row, or null when nothing is selected.
        /// </summary>
        ListViewItem getSelLVI()
        {
            if (itemLV.SelectedItems != null)
                if (itemLV.SelectedItems.Count > 0)
                    return itemLV.SelectedItems[0];
            return null;
        }

        /// <summary>
        /// The row's Tag holds its item; a row without an IUserListItem tag yields null.
        /// </summary>
        IUserListItem getItemFromLVI(ListViewItem lvi)
        {
            if (lvi != null)
                if (lvi.Tag != null)
                    if (lvi.Tag is IUserListItem)
                        return (IUserListItem)lvi.Tag;
            return null;
        }

        /// <summary>
        /// Handles the editor result: Added and Edited go to the insertUpdate callback, Added
        /// appends the single item, Selected merges e.itemList into both lists, and Edited relies
        /// on the item being changed in place, so only the reload follows.
        /// </summary>
        void addEdit_Target(object sender, UserListItemEventArgs e)
        {
            if (e == null) return;
            if (!e.itemAction.HasValue) return;
            if (uiSettings.insertUpdate != null && (e.itemAction.Value.Equals( UserListItemEdit.ItemAction.Added) || 
                e.itemAction.Value.Equals(UserListItemEdit.ItemAction.Edited)))
                uiSettings.insertUpdate(e.item);
            //insert into list
            if (e.itemAction.Value.Equals(UserListItemEdit.ItemAction.Added))
            {
                ValneVo.Add<IUserListItem>(ref itemList, e.item);
                if (itemList != displayItemList)
                    ValneVo.Add<IUserListItem>(ref displayItemList, e.item);
            }
            else if (e.itemAction.Value.Equals(UserListItemEdit.ItemAction.Selected))
            {
                ValneVo.AddValuesFromOther<IUserListItem>(ref itemList, e.itemList);
                if (itemList != displayItemList)
                    ValneVo.AddValuesFromOther<IUserListItem>(ref displayItemList, e.itemList);
            }
            reloadItemLV();
            // Edited fires for Added, Edited and Deleted but not for None or Selected, and passes
            // null for both sender and arguments. Example: a Selected result with three items adds
            // them and redraws without raising Edited.
            if (Edited != null && !e.itemAction.Value.Equals(UserListItemEdit.ItemAction.None) &&
                !e.itemAction.Value.Equals(UserListItemEdit.ItemAction.Selected))
                Edited(null, null);
        } //end addEdit_Target

        private void itemLV_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a left double click opens the editor.
            if (!e.Button.Equals(MouseButtons.Left) || e.Clicks < 2)
                return;
            edit();
        }

        private void itemLV_MouseUp(object sender, MouseEventArgs e)
        {
            // In read-only mode no menu appears; this reads itemEdit, so setup must already have
            // run.
            if (itemEdit.readOnly)
                return;
            if (!e.Button.Equals(MouseButtons.Right))
                return;
            // With a row selected the full Add/Edit/Delete menu shows; otherwise the short menu
            // offers only Add.
            ListViewItem lvi = getSelLVI();
            if (lvi != null)
                lvCMS.Show(Cursor.Position);
            else
                lvShortCMS.Show(Cursor.Position);
        }

        private void addBtn_Click(object sender, EventArgs e)
        {
            add();
        }

        private void editBtn_Click(object sender, EventArgs e)
        {
            edit();
        }

        private void deleteBtn_Click(object sender, EventArgs e)
        {
            delete();
        }

        private void addTSMI_Click(object sender, EventArgs e)
        {
            add();
        }

        private void editTSMI_Click(object sender, EventArgs e)
        {
            edit();
        }

        private void deleteTSMI_Click(object sender, EventArgs e)
        {
            delete();
        }

        /// <summary>
        /// Add item of the short menu shown when no row is selected.
        /// </summary>
        private void add2TSMI_Click(object sender, EventArgs e)
        {
            add();
        }
    }//end user control
} // end namespace normeto.libs
