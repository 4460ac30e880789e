/*
 * Lists one account's result groups, filtered by the selected lab and the hidden flag, and starts
 * background tasks that fetch or retrieve them. setup wires the controls and starts a GetList
 * task. Refresh and Retrieve start similar tasks, each carrying this control and the current list
 * container. itemizedGroupProcessComplete takes the finished task's container into
 * resultGroupListCont and rebuilds the visible list through resultGroupLoad. The controls are
 * disabled while a task runs and enabled again when it completes. The lab combo box and the hidden
 * checkbox rebuild from the stored container without starting a new task.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using normeto.opti.utilities;
using System.Reflection;
using normeto.libs;

namespace Callaren
{
    public partial class ResultGroupCtrl : ItemizedGroupCtrl
    {
        /// <summary>
        /// Set only by itemizedGroupProcessComplete from a GetList or Retrieve result, so it stays
        /// null until the first such task completes; each new task is handed the current value.
        /// </summary>
        private ResultGroup.ListContainer resultGroupListCont;
        private Button resultGroupRefreshBtn;
        private Button resultGroupRetrieveBtn;
        private Label resultGroupCurrStatusLbl;
        private Label resultGroupStatusLbl;
        private Button resultGroupHideBtn;
        private ComboBox resultGroupLabCmbBx;
        private Label resultGroupLabLbl;
        private NORMETOCheckBox resultGroupShowHiddenCB;
        private UserListCtrl resultGroupListCtrl;

        public ResultGroupCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// base.setup must run first because uiSettings is read right after; resultGroupLoadUI must
        /// precede the reload so the lab combo box has a data source before the completed task's
        /// resultGroupLoad reads SelectedValue.
        /// </summary>
        public override void setup(ItemizedGroupCtrl.Settings settings)
        {
            base.setup(settings);

            ValneVo.Add(ref uiSettings.objList, this);
            resultGroupLoadUI();
            resultGroupReloadData();
        }

        /// <summary>
        /// Returns at once for a null wrap or a task of another data type. Only GetList and
        /// Retrieve replace the stored container, but any ResultGroup task that gets this far
        /// rebuilds the list and resets the status.
        /// </summary>
        public void itemizedGroupProcessComplete(ItemizedGroup_TaskData wrap)
        {
            if (wrap == null)
                return;

            //validate completed task type
            if (!wrap.dataType.Equals(ItemizedGroup_TaskData.DataType.ResultGroup))
                return;

            //update UI            
            if (wrap.task.Equals(ItemizedGroup_TaskData.TaskType.GetList) || wrap.task.Equals(ItemizedGroup_TaskData.TaskType.Retrieve))
            {
                //get result group list container from the completed task
                resultGroupListCont = wrap.resultGroupListCont;

                // Writes an audit entry of the View action type for the items in the new
                // container's alAddWrapList.
                AuditLog_RecordAction.convertAndAdd(resultGroupListCont.alAddWrapList, NORMETOAdmin.DataActionType.View, "Displaying Result Groups in list");
            }
            resultGroupLoad();

            //if retrieve, display error tracker
            if (wrap.task.Equals(ItemizedGroup_TaskData.TaskType.Retrieve))
            {
                // A Retrieve also shows the task's errorTracker message in a report box, invoked
                // synchronously on the parent's UI thread.
                UIHelper.UIThreadInvokeSync(this.Parent, new MethodInvoker(() =>
                {
                    normeto.opti.utilities.CustomMessageBox.ShowBox("Result Retrieval Report", wrap.errorTracker.ErrorMsg, false);
                }));
            }

            //completed
            UIHelper.UIThreadInvokeSync(this.Parent, new MethodInvoker(() =>
            {
                // Ends the busy state that resultGroupReloadData or resultGroupRetrieveBtn_Click
                // began.
                resultGroupCurrStatusLbl.Text = "Idle";
                resultGroupCurrStatusLbl.ForeColor = Color.Black;
                resultGroupEnableUI(true);
            }));
        }

        /// <summary>
        /// Toggles every input at once, so no second Refresh or Retrieve can start while a task is
        /// running.
        /// </summary>
        private void resultGroupEnableUI(bool enable)
        {
            resultGroupLabCmbBx.Enabled = enable;
            resultGroupShowHiddenCB.Enabled = enable;
            resultGroupRefreshBtn.Enabled = enable;
            resultGroupRetrieveBtn.Enabled = enable;
            resultGroupHideBtn.Enabled = enable;
            resultGroupListCtrl.Enabled = enable;
        }

        private void resultGroupLoadUI()
        {
            // The handler is attached only after DataSource is set, so the initial binding does
            // not call resultGroupLoad. Running this method twice would attach every handler
            // twice.
            resultGroupLabCmbBx.DataSource = ItemizedGroup.getLabDT();
            resultGroupLabCmbBx.DisplayMember = "LabName";
            resultGroupLabCmbBx.ValueMember = "LabEnum";
            resultGroupLabCmbBx.SelectedIndexChanged += resultGroupLabCmbBx_SelectedIndexChanged;

            resultGroupShowHiddenCB.CheckedChanged += resultGroupShowHiddenCB_CheckedChanged;

            resultGroupRefreshBtn.Click += resultGroupRefreshBtn_Click;
            resultGroupRetrieveBtn.Click += resultGroupRetrieveBtn_Click;
            resultGroupHideBtn.Click += resultGroupHideBtn_Click;

            List<ColumnHeader> headerList = new List<ColumnHeader>();
            headerList.Add(new ColumnHeader() { Name = "resultGroupIdCol", Text = "ID" });
            headerList.Add(new ColumnHeader() { Name = "resultGroupAcctidCol", Text = "Acctid" });
            headerList.Add(new ColumnHeader() { Name = "resultGroupNameCol", Text = "Name" });
            headerList.Add(new ColumnHeader() { Name = "resultFillerOrderNumCol", Text = "Filler Order #" });
            headerList.Add(new ColumnHeader() { Name = "resultPlacerOrderNumCol", Text = "Placer Order #" });
            headerList.Add(new ColumnHeader() { Name = "resultGroupDateCol", Text = "Date" });
            headerList.Add(new ColumnHeader() { Name = "resultGroupTimeCol", Text = "Time" });
            headerList.Add(new ColumnHeader() { Name = "resultGroupLabCol", Text = "Lab" });
            headerList.Add(new ColumnHeader() { Name = "resultGroupStatusCol", Text = "Status" });
            headerList.Add(new ColumnHeader() { Name = "resultGroupOrderCountCol", Text = "Result Count" });
            headerList.Add(new ColumnHeader() { Name = "resultGroupHiddenCol", Text = "Hidden" });

            // The list control gets eleven columns, and ResultGroup supplies its delete and check
            // actions.
            UserListCtrl.Settings resultGroupList_Settings = new UserListCtrl.Settings(headerList, true);
            resultGroupList_Settings.delete = ResultGroup.delete;
            resultGroupList_Settings.check = ResultGroup.check;

            ItemizedGroupForm.Settings resultGroupForm_Settings = new ItemizedGroupForm.Settings("Result Group Edit", ItemizedGroupForm.Settings.Mode.Edit, ItemizedGroupForm.Settings.DataType.Result);
            ItemizedGroup.SubUserListItemEdit resultGroupEditItem = new ItemizedGroup.SubUserListItemEdit(resultGroupList_Settings, resultGroupForm_Settings, uiSettings);
            resultGroupEditItem.showDialogEditForm2 = AbeoLibsExtend.ItemizedGroup.SubUserListItemEdit.showDialogEditForm;
            resultGroupListCtrl.setup(resultGroupEditItem);
        }

        /// <summary>
        /// Collects the selected Lab of each ResultGroupCtrl in objList and skips other objects;
        /// returns null when objList is null or empty or holds no such control.
        /// </summary>
        private List<object> resultGroupListCtrl_OnAction(List<object> objList)
        {
            List<object> newList = null;
            if (ValneVo.NotNullOrEmpty(objList))
            {
                foreach (object obj in objList)
                {
                    if (obj is ResultGroupCtrl)
                    {
                        var resultGroupCtrl = (ResultGroupCtrl)obj;
                        ValneVo.Add(ref newList, (ItemizedGroup.Lab)resultGroupCtrl.LabCmbBx.SelectedValue);
                    }
                }
            }

            return newList;
        }

        public ComboBox LabCmbBx { get { return resultGroupLabCmbBx; } }

        /// <summary>
        /// Puts the control into its busy state and starts a GetList task for uiSettings.acctid.
        /// itemizedGroupProcessComplete clears the busy state.
        /// </summary>
        private void resultGroupReloadData()
        {
            resultGroupEnableUI(false);
            resultGroupCurrStatusLbl.Text = "Loading Data";
            resultGroupCurrStatusLbl.ForeColor = Color.DarkRed;

            ItemizedGroup_Task reloadTask = new ItemizedGroup_Task();
            reloadTask.runTask(new ItemizedGroup_TaskData(ItemizedGroup_Task.resultGroup_getList, AbeoLibsExtend.ItemizedGroup.Process.taskCompleted, uiSettings.acctid, ItemizedGroup_TaskData.DataType.ResultGroup, ItemizedGroup_TaskData.TaskType.GetList, null, null, null, resultGroupListCont, new List<object>(new object[] { this })));
        }

        /// <summary>
        /// Builds the displayed list in a new container whose list comes from getNewList over
        /// resultGroupListCont, and never assigns a new list to the stored container.
        /// </summary>
        private void resultGroupLoad()
        {
            //create new list container
            ResultGroup.ListContainer newResultGroupLC = new ResultGroup.ListContainer();
            newResultGroupLC.list = NORMETOObjectListContainer_Base<ResultGroup>.getNewList(resultGroupListCont);

            ResultGroup criteriaResultGroup = new ResultGroup();
            bool resultGroupShowHiddenCB_Checked = false;

            // The lab and checkbox values are read on the parent's UI thread into locals, which
            // the filtering below then uses.
            UIHelper.UIThreadInvokeSync(this.Parent, new MethodInvoker(() =>
            {
                criteriaResultGroup.lab = (int)(ItemizedGroup.Lab)resultGroupLabCmbBx.SelectedValue;
                resultGroupShowHiddenCB_Checked = resultGroupShowHiddenCB.Checked;
            }));

            //filter by selected lab
            NORMETOObjectListContainer_Base<ResultGroup>.sort(newResultGroupLC, new NORMETOComparer.ComparerConverter<ItemizedGroup, ResultGroup>(ItemizedGroup.CompareLab()));
            newResultGroupLC.list = NORMETOObjectListContainer_Base<ResultGroup>.search_getAllMatching(criteriaResultGroup, newResultGroupLC, new NORMETOComparer.ComparerConverter<ItemizedGroup, ResultGroup>(ItemizedGroup.CompareLab()));

            // When Show Hidden is checked, this filter is skipped, so hidden and visible groups
            // both appear.
            if (!resultGroupShowHiddenCB_Checked)
            {
                //filter out hidden
                criteriaResultGroup = new ResultGroup();
                criteriaResultGroup.hidden = false;

                NORMETOObjectListContainer_Base<ResultGroup>.sort(newResultGroupLC, new NORMETOComparer.ComparerConverter<ItemizedGroup, ResultGroup>(ItemizedGroup.CompareHidden()));
                newResultGroupLC.list = NORMETOObjectListContainer_Base<ResultGroup>.search_getAllMatching(criteriaResultGroup, newResultGroupLC, new NORMETOComparer.ComparerConverter<ItemizedGroup, ResultGroup>(ItemizedGroup.CompareHidden()));
            }

            //sort by id, newest first
            NORMETOObjectListContainer_Base<ResultGroup>.sort(newResultGroupLC, ResultGroup.CompareId());
            NORMETOObjectListContainer_Base<ResultGroup>.reverse(newResultGroupLC);
            resultGroupListCtrl.loadItemList(ValneVo.CastListToBase<ResultGroup, IUserListItem>(newResultGroupLC.list));
        }

        private void resultGroupLabCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            resultGroupLoad();
        }

        private void resultGroupShowHiddenCB_CheckedChanged(object sender, EventArgs e)
        {
            // The button sets hidden to the opposite of this checkbox, so while hidden groups are
            // shown it unhides them, and its label follows.
            resultGroupHideBtn.Text = resultGroupShowHiddenCB.Checked ? "Unhide" : "Hide";
            resultGroupLoad();
        }

        private void resultGroupRefreshBtn_Click(object sender, EventArgs e)
        {
            resultGroupReloadData();
        }

        /// <summary>
        /// Starts the same kind of task as resultGroupReloadData, but with TaskType.Retrieve; on
        /// completion itemizedGroupProcessComplete shows the retrieval report.
        /// </summary>
        private void resultGroupRetrieveBtn_Click(object sender, EventArgs e)
        {
            resultGroupEnableUI(false);
            resultGroupCurrStatusLbl.Text = "Retrieving Results";
            resultGroupCurrStatusLbl.ForeColor = Color.DarkRed;

            ItemizedGroup_Task retrieveTask = new ItemizedGroup_Task();
            retrieveTask.runTask(new ItemizedGroup_TaskData(ItemizedGroup_Task.resultGroup_retrieve, AbeoLibsExtend.ItemizedGroup.Process.taskCompleted, uiSettings.acctid, ItemizedGroup_TaskData.DataType.ResultGroup, ItemizedGroup_TaskData.TaskType.Retrieve, null, null, null, resultGroupListCont, new List<object>(new object[] { this })));
        }

        /// <summary>
        /// Sets hidden to !Checked on each selected group and saves every one with sqlUpdate, even
        /// groups already at that value. The list is rebuilt only when at least one value actually
        /// changed.
        /// </summary>
        private void resultGroupHideBtn_Click(object sender, EventArgs e)
        {
            List<ResultGroup> selectedList = ValneVo.CastListToDerived<IUserListItem, ResultGroup>(resultGroupListCtrl.getSelectedItems());

            if (!ValneVo.NotNullOrEmpty(selectedList))
            {
                MessageBox.Show("Please select Result Group(s) to hide.");
                return;
            }

            bool selectedChanged = false;
            foreach (ResultGroup resultGroup in selectedList)
            {
                // True when this group's hidden differs from the target. E.g. with the checkbox
                // off (target true), a selection of hidden false then true sets the flag on the
                // first group.
                if (!selectedChanged && !(resultGroup.hidden == !resultGroupShowHiddenCB.Checked))
                    selectedChanged = true;
                resultGroup.hidden = !resultGroupShowHiddenCB.Checked;
                resultGroup.sqlUpdate<ResultGroup>(false);
            }

            //reload
            if (selectedChanged)
                resultGroupLoad();
        }
    }
}
