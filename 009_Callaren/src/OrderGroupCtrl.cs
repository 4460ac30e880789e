/*
 * Lists an account's order groups, filters them by lab and hidden flag, and lets the user send
 * selected groups or toggle their hidden flag. setup binds the controls, then starts a background
 * GetList task. itemizedGroupProcessComplete takes a finished task's data, keeps the returned full
 * list in orderGroupListCont and reruns orderGroupLoad. The lab box, the show-hidden box and list
 * edits also rerun orderGroupLoad, which builds a filtered copy and never trims the stored list.
 * While a task runs, the inputs stay disabled and the status label reads in dark red until
 * completion resets it to Idle.
 */
using normeto.libs;
using normeto.opti.utilities;
using ElteVel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using UISettings = ElteVel.UISettings;

namespace Callaren
{
    public partial class OrderGroupCtrl : ItemizedGroupCtrl
    {
        /// <summary>
        /// Full, unfiltered order group list from the last GetList or Retrieve result, or from the
        /// list control after an edit. It is null until the first such result arrives, and it is
        /// passed into every reload task.
        /// </summary>
        private OrderGroup.ListContainer orderGroupListCont;

        public OrderGroupCtrl()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// base.setup runs first because both steps below read uiSettings. The combo box must be
        /// bound before data loads, since orderGroupLoad reads its SelectedValue.
        /// </summary>
        public override void setup(Settings settings)
        {
            base.setup(settings);
            orderGroupLoadUI();
            orderGroupReloadData();
        }

        /// <summary>
        /// Ignores null data and data that is not for order groups. For accepted data, GetList and
        /// Retrieve replace the stored list and record an audit query, every task type refilters
        /// the view, Send also shows a report, and the status label and inputs are then restored.
        /// UI work goes through UIThreadInvokeSync on the parent control.
        /// </summary>
        public void itemizedGroupProcessComplete(ItemizedGroup_TaskData wrap)
        {
            if (wrap == null) {
                return;
            }
            if (!wrap.dataType.Equals(ItemizedGroup_TaskData.DataType.OrderGroup)) {
                return;
            }
            if (wrap.task.Equals(ItemizedGroup_TaskData.TaskType.GetList) ||
                wrap.task.Equals(ItemizedGroup_TaskData.TaskType.Retrieve)) {

                orderGroupListCont = wrap.orderGroupListCont;
                AuditLog_RecordAction.convertAndAdd(wrap.alAddWrapList, NORMETOAdmin.DataActionType.Query, "Displaying Order Groups in list", null);
            }
            // Runs for Send too, so the view is rebuilt from the existing stored list even though
            // a Send result does not replace it.
            orderGroupLoad();
            if (wrap.task.Equals(ItemizedGroup_TaskData.TaskType.Send)) {
                UIHelper.UIThreadInvokeSync(this.Parent, new MethodInvoker(delegate {
                    // The report text is the task's errorTracker message, read through a cast of
                    // the task data to NORMETOTaskData.
                    CustomMessageBox.ShowBox("Order Sending Report", ((NORMETOTaskData)wrap).errorTracker.ErrorMsg, false);
                }));
            }
            UIHelper.UIThreadInvokeSync(this.Parent, new MethodInvoker(delegate {
                orderGroupCurrStatusLbl.Text = "Idle";
                orderGroupCurrStatusLbl.ForeColor = System.Drawing.Color.Black;
                orderGroupEnableUI(true);
            }));
        }

        /// <summary>
        /// One switch for all inputs, so that no filter, button or list action can start while a
        /// task is running.
        /// </summary>
        private void orderGroupEnableUI(bool enable)
        {
            orderGroupLabCmbBx.Enabled = enable;
            orderGroupShowHiddenCB.Enabled = enable;
            orderGroupRefreshBtn.Enabled = enable;
            orderGroupSendExportBtn.Enabled = enable;
            orderGroupHideBtn.Enabled = enable;
            orderGroupListCtrl.Enabled = enable;
        }

        private void orderGroupLoadUI()
        {
                // LabName is displayed and LabEnum is the value. SelectedValue is later cast both
                // to int and to ItemizedGroup.Lab, so that column must hold values that unbox
                // either way.
                orderGroupLabCmbBx.DataSource = ItemizedGroup.getLabDT();
                orderGroupLabCmbBx.DisplayMember = "LabName";
                orderGroupLabCmbBx.ValueMember = "LabEnum";
                // Handlers are attached only after binding, so the selection change raised by
                // setting DataSource does not run orderGroupLoad while orderGroupListCont is still
                // null.
                orderGroupLabCmbBx.SelectedIndexChanged += new EventHandler(orderGroupLabCmbBx_SelectedIndexChanged);
                orderGroupShowHiddenCB.CheckedChanged += new EventHandler(orderGroupShowHiddenCB_CheckedChanged);
                orderGroupRefreshBtn.Click += new EventHandler(orderGroupRefreshBtn_Click);
                orderGroupSendExportBtn.Click += new EventHandler(orderGroupSendExportBtn_Click);
                orderGroupHideBtn.Click += new EventHandler(orderGroupHideBtn_Click);

                List<ColumnHeader> columns = new List<ColumnHeader>();
                columns.Add(new ColumnHeader { Name = "orderGroupIdCol", Text = "ID" });
                columns.Add(new ColumnHeader { Name = "orderGroupAcctidCol", Text = "Acctid" });
                columns.Add(new ColumnHeader { Name = "orderGroupNameCol", Text = "Name" });
                columns.Add(new ColumnHeader { Name = "orderFillerOrderNumCol", Text = "Filler Order #" });
                columns.Add(new ColumnHeader { Name = "orderPlacerOrderNumCol", Text = "Placer Order #" });
                columns.Add(new ColumnHeader { Name = "orderGroupDateCol", Text = "Date" });
                columns.Add(new ColumnHeader { Name = "orderGroupTimeCol", Text = "Time" });
                columns.Add(new ColumnHeader { Name = "orderGroupLabCol", Text = "Lab" });
                columns.Add(new ColumnHeader { Name = "orderGroupStatusCol", Text = "Status" });
                columns.Add(new ColumnHeader { Name = "orderGroupOrderCountCol", Text = "Order Count" });
                columns.Add(new ColumnHeader { Name = "orderGroupHiddenCol", Text = "Hidden" });

                // The list's edit dialog uses Edit mode for the Order data type. Delete and check
                // go to OrderGroup's static methods, and the dialog call is swapped for the
                // AbeoLibsExtend version.
                ItemizedGroupForm.Settings itemizedGroupEditFormSettings = new ItemizedGroupForm.Settings("Order Group Edit", ItemizedGroupForm.Settings.Mode.Edit, ItemizedGroupForm.Settings.DataType.Order);
                UserListCtrl.Settings userListSettings = new UserListCtrl.Settings(columns, true);
                userListSettings.delete = new UserListCtrl.Delete(OrderGroup.delete);
                userListSettings.check = new UserListCtrl.Check(OrderGroup.check);
                ItemizedGroup.SubUserListItemEdit userListItemEdit = new ItemizedGroup.SubUserListItemEdit(userListSettings, itemizedGroupEditFormSettings, uiSettings);
                userListItemEdit.showDialogEditForm2 = AbeoLibsExtend.ItemizedGroup.SubUserListItemEdit.showDialogEditForm;
                orderGroupListCtrl.setup(userListItemEdit);
        }

        /// <summary>
        /// Gives outside code direct access to the lab selector.
        /// </summary>
        public ComboBox LabCmbBx
        {
            get { return orderGroupLabCmbBx; }
        }

        /// <summary>
        /// Locks the UI and shows the loading status before starting the GetList task for the
        /// account. The inputs stay disabled until itemizedGroupProcessComplete re-enables them.
        /// </summary>
        private void orderGroupReloadData()
        {
            orderGroupEnableUI(false);
            orderGroupCurrStatusLbl.Text = "Loading Data";
            orderGroupCurrStatusLbl.ForeColor = System.Drawing.Color.DarkRed;
            ItemizedGroup_Task task = new ItemizedGroup_Task();
            task.runTask(new ItemizedGroup_TaskData(ItemizedGroup_Task.orderGroup_getList,
                                                    AbeoLibsExtend.ItemizedGroup.Process.taskCompleted,
                                                    uiSettings.acctid,
                                                    ItemizedGroup_TaskData.DataType.OrderGroup,
                                                    ItemizedGroup_TaskData.TaskType.GetList,
                                                    null,
                                                    null,
                                                    orderGroupListCont,
                                                    null,
                                                    new List<object> { this }));
        }

        /// <summary>
        /// Builds the displayed subset from a new list made by getNewList, so the full list
        /// survives filtering. It sorts by lab and keeps items matching the selected lab, then,
        /// unless hidden items are shown, sorts by the hidden flag and keeps unhidden ones. Last it
        /// sorts by id and reverses, so ids 3, 7, 5 display as 7, 5, 3.
        /// </summary>
        private void orderGroupLoad()
        {
                OrderGroup.ListContainer serachedOrderGroupListCont = new OrderGroup.ListContainer();
                serachedOrderGroupListCont.list = NORMETOObjectListContainer_Base<OrderGroup>.getNewList(orderGroupListCont);
                OrderGroup criteriaOrderGroup = new OrderGroup();
                bool orderGroupShowHiddenCB_Checked = false;
                // The two control values are read through UIThreadInvokeSync before filtering
                // begins, so the filter uses a single snapshot of both.
                UIHelper.UIThreadInvokeSync(this.Parent, new MethodInvoker(delegate {
                    criteriaOrderGroup.lab = (int)orderGroupLabCmbBx.SelectedValue;
                    orderGroupShowHiddenCB_Checked = orderGroupShowHiddenCB.Checked;
                }));
                // Each search uses the same comparer that the list was sorted by just before it.
                NORMETOObjectListContainer_Base<OrderGroup>.sort(serachedOrderGroupListCont, new NORMETOComparer.ComparerConverter<ItemizedGroup, OrderGroup>(ItemizedGroup.CompareLab()));
                serachedOrderGroupListCont.list = NORMETOObjectListContainer_Base<OrderGroup>.search_getAllMatching(criteriaOrderGroup, serachedOrderGroupListCont, new NORMETOComparer.ComparerConverter<ItemizedGroup, OrderGroup>(ItemizedGroup.CompareLab()));
                if (!orderGroupShowHiddenCB_Checked) {
                    // A fresh criteria object carries only hidden = false for the second pass.
                    criteriaOrderGroup = new OrderGroup();
                    criteriaOrderGroup.hidden = false;
                    NORMETOObjectListContainer_Base<OrderGroup>.sort(serachedOrderGroupListCont, new NORMETOComparer.ComparerConverter<ItemizedGroup, OrderGroup>(ItemizedGroup.CompareHidden()));
                    serachedOrderGroupListCont.list = NORMETOObjectListContainer_Base<OrderGroup>.search_getAllMatching(criteriaOrderGroup, serachedOrderGroupListCont, new NORMETOComparer.ComparerConverter<ItemizedGroup, OrderGroup>(ItemizedGroup.CompareHidden()));
                }
                NORMETOObjectListContainer_Base<OrderGroup>.sort(serachedOrderGroupListCont, NORMETOObject.CompareId());
                NORMETOObjectListContainer_Base<OrderGroup>.reverse(serachedOrderGroupListCont);

                // The list control gets both the full list and the filtered view.
                orderGroupListCtrl.loadItemList(orderGroupListCont.list.CastListToBase<OrderGroup, IUserListItem>(), serachedOrderGroupListCont.list.CastListToBase<OrderGroup, IUserListItem>());
        }

        /// <summary>
        /// After an in-list edit, the control's item list becomes the new full list, and then the
        /// view is filtered again.
        /// </summary>
        private void orderGroupListCtrl_Edited(object sender, EventArgs e)
        {
                orderGroupListCont.list = ValneVo.CastListToDerived<IUserListItem, OrderGroup>(orderGroupListCtrl.ItemList);
            orderGroupLoad();
        }

        private void orderGroupLabCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            orderGroupLoad();
        }

        private void orderGroupShowHiddenCB_CheckedChanged(object sender, EventArgs e)
        {
            // With hidden groups shown, the same button unhides instead of hides.
            orderGroupHideBtn.Text = orderGroupShowHiddenCB.Checked ? "Unhide" : "Hide";
            orderGroupLoad();
        }

        private void orderGroupRefreshBtn_Click(object sender, EventArgs e)
        {
            orderGroupReloadData();
        }

        /// <summary>
        /// Rejects the None lab first, then an empty selection. For each selected group it fetches
        /// item info on the calling thread, then starts a Send task with the chosen lab and a
        /// container of just those groups. The UI is locked after the task starts.
        /// </summary>
        private void orderGroupSendExportBtn_Click(object sender, EventArgs e)
        {
            if (((ItemizedGroup.Lab)orderGroupLabCmbBx.SelectedValue).Equals(ItemizedGroup.Lab.None)) {
                MessageBox.Show("Please select a Lab to Send/Export.");
            }
            else {
                List<OrderGroup> selectedOrderGroups = ValneVo.CastListToDerived<IUserListItem, OrderGroup>(orderGroupListCtrl.getSelectedItems());
                if (!ValneVo.NotNullOrEmpty<OrderGroup>(selectedOrderGroups)) {
                    MessageBox.Show("Please select Order Group(s) to Send/Export.");
                }
                else {
                    OrderGroup.ListContainer processOrderContainer = new OrderGroup.ListContainer();
                    processOrderContainer.list = selectedOrderGroups;
                    // Repeats the non-empty check on the same list, which is now wrapped in a
                    // container.
                    if (NORMETOObjectListContainer_Base<OrderGroup>.NotNullOrEmpty(processOrderContainer)) {
                        foreach (OrderGroup selectedOrderGroup in processOrderContainer.list) {
                            ItemInfo.retrieveItemsForList(selectedOrderGroup.itemInfoList);
                        }
                    }
                    ItemizedGroup_Task task = new ItemizedGroup_Task();
                    task.runTask(new ItemizedGroup_TaskData(ItemizedGroup_Task.orderGroup_send,
                                                            AbeoLibsExtend.ItemizedGroup.Process.taskCompleted,
                                                            uiSettings.acctid,
                                                            ItemizedGroup_TaskData.DataType.OrderGroup,
                                                            ItemizedGroup_TaskData.TaskType.Send,
                                                            (ItemizedGroup.Lab)orderGroupLabCmbBx.SelectedValue,
                                                            processOrderContainer,
                                                            null,
                                                            null,
                                                            new List<object> {this}));
                    orderGroupEnableUI(false);
                    orderGroupCurrStatusLbl.Text = "Sending";
                    orderGroupCurrStatusLbl.ForeColor = System.Drawing.Color.DarkRed;
                }
            }
        }

        /// <summary>
        /// Sets each selected group's hidden flag to the opposite of the show-hidden box and saves
        /// each with sqlUpdate. refresh becomes true once any group's flag actually changes. For
        /// example, with the box unchecked and a group not hidden, the group is hidden and leaves
        /// the view. With the box checked and a group already visible, nothing changes. The view is
        /// rebuilt only when refresh is true.
        /// </summary>
        private void orderGroupHideBtn_Click(object sender, EventArgs e)
        {
                List<OrderGroup> selectedOrderGroups = ValneVo.CastListToDerived<IUserListItem, OrderGroup>(orderGroupListCtrl.getSelectedItems());
                if (!selectedOrderGroups.NotNullOrEmpty<OrderGroup>()) {
                    MessageBox.Show("Please select Order Group(s) to hide.");
                }
                else {
                    bool refresh = false;
                    foreach (OrderGroup selectedOrderGroup in selectedOrderGroups) {
                        if (!refresh) {
                            refresh = ((selectedOrderGroup.hidden && orderGroupShowHiddenCB.Checked) || (!selectedOrderGroup.hidden && !orderGroupShowHiddenCB.Checked));
                        }
                        selectedOrderGroup.hidden = !orderGroupShowHiddenCB.Checked;
                        selectedOrderGroup.sqlUpdate<OrderGroup>(false);
                    }
                    if (refresh) {
                        orderGroupLoad();
                    }
                }
        }
    }
}
