/*
 * Drives a single-instance audit log viewer window: it gathers filter settings, runs a select or
 * integrity-check task through AuditLog_Base.Task, and shows the results a page at a time. show()
 * and clear() work on the one static instance under auditLogViewerLockObj, and FormClosed drops
 * that instance so the next show() builds a new one. Both runReload() and checkIntegrity() build a
 * TaskData that carries getFilter(), this form and the load2 callback; load2 stores the returned
 * list and calls populateLV. populateLV renders only the rows between the two displayed indices,
 * and the arrow buttons move that inclusive window by maxAuditLogDisplayCount. Sub-forms opened
 * from the list are tracked so that closing the viewer also closes them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using normeto.libs;

using NORMETOAdmin = normeto.libs.NORMETOAdmin;
using DataActionType = normeto.libs.NORMETOAdmin.DataActionType;
using DataType = normeto.libs.NORMETOAdmin.DataType;
using SubDataType = normeto.libs.NORMETOAdmin.SubDataType;
using U = normeto.opti.utilities;

namespace Insight3
{    
    public partial class AuditLog_Viewer : Form
    {
        /// <summary>
        /// Guards the static auditLogViewer reference. this_FormClosed also compares it by
        /// reference with an instance's lockObj to decide whether that instance may clear the
        /// singleton.
        /// </summary>
        public static readonly object auditLogViewerLockObj = new object();
        /// <summary>
        /// The one live viewer, or null. It is created in show() and set back to null in
        /// this_FormClosed.
        /// </summary>
        static AuditLog_Viewer auditLogViewer = null;
        /// <summary>
        /// Page size for the list view. With 250 results, the pages are indices 0-99, 100-199 and
        /// 200-249.
        /// </summary>
        static int maxAuditLogDisplayCount = 100;
        /// <summary>
        /// Lock passed in by the creator. Only when it is auditLogViewerLockObj does closing this
        /// form reset the static singleton.
        /// </summary>
        readonly object lockObj = null;

        /// <summary>
        /// Control types that checkIntegrity disables while a check runs. load2 enables the same
        /// set again when the CheckIntegrity task reports back.
        /// </summary>
        public static List<System.Type> disableCtrlTypeList = new List<Type>(new[] { typeof(DateTimePicker), typeof(TextBoxBase), typeof(ButtonBase), typeof(ComboBox), typeof(ListView) });

        /// <summary>
        /// Runs the select and integrity-check work. this_FormClosing stops it so that no late
        /// result reaches a closing form.
        /// </summary>
        AuditLog_Base.Task task = null;
        AuditLog_Base.ListContainer auditLogListCont = null;
        /// <summary>
        /// The full result list, covering every page. The displayed indices below select a slice of
        /// it, and checkIntegrityDisplayedBtn sends all of it.
        /// </summary>
        List<AuditLog_Base> auditLogList = null;
        /// <summary>
        /// Inclusive bounds of the page currently shown. When the list is empty the end index is
        /// -1, so GetRange is asked for zero items.
        /// </summary>
        int auditLogList_displayedStartIndex = 0, auditLogList_displayedEndIndex = 0;

        /// <summary>
        /// Set only by patSelected. getFilter uses it only while filterPatCB is checked.
        /// </summary>
        Patient filterPat = null;
        DataTable empDT = null, filterActionTypeDT = null, filterDataTypeDT = null, filterSubDataTypeDT = null;
        /// <summary>
        /// Cache of patients resolved while rendering. It is kept ordered by acctid so
        /// comparer-based lookups and sorted inserts stay consistent.
        /// </summary>
        List<Patient> patList = null;
        /// <summary>
        /// empList is in last-name order and feeds the user combo. empListEmpidSorted is the same
        /// set in empid order and serves as the lookup cache in updateEmpList.
        /// </summary>
        List<Employee> empList = null, empListEmpidSorted = null;
        readonly object subFormListLockObj = new object();
        /// <summary>
        /// Child windows opened from this viewer. It is read and written only under
        /// subFormListLockObj, and this_FormClosing closes and empties it.
        /// </summary>
        List<System.Windows.Forms.Form> subFormList = null;

        /// <summary>
        /// Opens the viewer or brings it back. All work is marshalled to the main page control's UI
        /// thread so the form is created and shown on that thread.
        /// </summary>
        public static void show()
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            U.UIHelper.UIThreadInvoke(NORMETOAdmin.mainPageCntrl, new MethodInvoker(() =>
            {
                lock (auditLogViewerLockObj)
                {
                    // The first call creates and shows the form; its constructor already runs
                    // load(). Later calls reuse the instance and call load() again, which resets
                    // the date filters to the last hour and reloads.
                    if (auditLogViewer == null)
                    {
                        auditLogViewer = new AuditLog_Viewer(auditLogViewerLockObj);
                        auditLogViewer.Show();
                    }
                    else
                    {
                        auditLogViewer.Visible = true;
                        auditLogViewer.BringToFront();
                        auditLogViewer.load();
                    }
                }
            }));
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Closes the singleton if there is one. The close raises FormClosing, which stops the task
        /// and closes sub-forms, and then FormClosed, which nulls the static field.
        /// </summary>
        public static void clear()
        {
            U.UIHelper.UIThreadInvoke(NORMETOAdmin.mainPageCntrl, new MethodInvoker(() =>
            {
                lock (auditLogViewerLockObj)
                {
                    if (auditLogViewer == null)
                        return;

                    auditLogViewer.Close();
                }
            }));
        }

        /// <summary>
        /// A null lock is replaced by a private object. That object can never equal
        /// auditLogViewerLockObj, so such an instance never clears the singleton when it closes.
        /// </summary>
        public AuditLog_Viewer(object lockObj)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.lockObj = (lockObj) == null ? new object() : lockObj;

            // Designer controls must exist before load() binds the combo boxes and sets the date
            // pickers.
            InitializeComponent();

            this.task = new AuditLog_Base.Task();
            this.FormClosing += new FormClosingEventHandler(this_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this_FormClosed);

            // load() starts the first select, so the loading panel is shown before the constructor
            // returns.
            load();

            // Re-reads the signed-in employee by empid. resultLV_DoubleClick then checks viewing
            // permissions against that fresh record rather than a cached one.
            if (NORMETOAdmin.Admin.currentEmp != null && NORMETOAdmin.Admin.currentEmp.empid > 0)
                NORMETOAdmin.Admin.currentEmp = NORMETOAdmin.Admin.getEmployee(NORMETOAdmin.Admin.currentEmp.empid);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Standard WinForms dispose of the designer components, wrapped in start and end TempLog
        /// entries.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Resets the form to its defaults and reloads: the start bound is checked, the range runs
        /// from one hour before NORMETOClock.getNow() to that time, and the four filter combos are
        /// rebound. It finishes with runReload().
        /// </summary>
        void load()
        {
            filterStartDateTimeCB.Checked = true;
            DateTime now = NORMETOClock.getNow();
            // With now = 14:30, the start picker becomes 13:30 and the end picker 14:30. The end
            // checkbox keeps its current state, so by default only the start bound is applied.
            this.filterStartDTP.Value = now.AddHours(-1);
            this.filterEndDTP.Value = now;

            Employee[] allEmps = NORMETOAdmin.Admin.getAllEmps(true);
            this.empList = U.NORMETOArray.ToList<Employee>(allEmps, false);
            // The emergency employee is added to the full list so it can appear in the user combo
            // and be matched by empid.
            U.ValneVo.Add<Employee>(ref empList, (Employee)Employee.getEmergencyEmployee());
            U.ValneVo.Sort<Employee>(ref empList, Employee.CompareLastName());
            // A separate copy is re-sorted by empid. The last-name order of empList is kept for
            // display, and updateEmpList searches and inserts using CompareEmpid.
            this.empListEmpidSorted = U.ValneVo.getNewList<Employee>(empList);
            U.ValneVo.Sort<Employee>(ref empListEmpidSorted, Employee.CompareEmpid());
            this.empDT = Employee.getDT(empList, true, "None");
            this.filterUserCmbBx.DataSource = empDT;
            this.filterUserCmbBx.DisplayMember = "EmpName";
            // getFilter reads the "Empid" column back from the selected DataRowView, so the column
            // names here and there must match.
            this.filterUserCmbBx.ValueMember = "Empid";

            // Action types keep their enum order. Data type and sub data type tables are then
            // sorted by their description text.
            this.filterActionTypeDT = U.MeldeVo.enumToDataTable(typeof(DataActionType), false);
            this.filterActionTypeCmbBx.DataSource = filterActionTypeDT;
            this.filterActionTypeCmbBx.DisplayMember = "EnumDesc";
            // Each combo shows EnumDesc and keeps the enum value in EnumObj. getFilter casts
            // EnumObj straight to the enum type.
            this.filterActionTypeCmbBx.ValueMember = "EnumObj";

            this.filterDataTypeDT = U.MeldeVo.enumToDataTable(typeof(DataType), false);
            U.EvvoNixTable.sort(filterDataTypeDT, "EnumDesc", out filterDataTypeDT);
            this.filterDataTypeCmbBx.DataSource = this.filterDataTypeDT;
            this.filterDataTypeCmbBx.DisplayMember = "EnumDesc";
            this.filterDataTypeCmbBx.ValueMember = "EnumObj";

            this.filterSubDataTypeDT = U.MeldeVo.enumToDataTable(typeof(SubDataType), false);
            U.EvvoNixTable.sort(filterSubDataTypeDT, "EnumDesc", out filterSubDataTypeDT);
            this.filterSubDataTypeCmbBx.DataSource = this.filterSubDataTypeDT;
            this.filterSubDataTypeCmbBx.DisplayMember = "EnumDesc";
            this.filterSubDataTypeCmbBx.ValueMember = "EnumObj";

            runReload();
        }

        /// <summary>
        /// Stops the running task first so a pending load2 cannot repopulate the list after closing
        /// starts. It then closes every registered sub-form.
        /// </summary>
        void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            U.NORMETOTask.stop(task, (EventHandler<U.ThreadCanceler_EventArgs>)null);

            lock (subFormListLockObj)
            {
                if (U.ValneVo.NotNullOrEmpty<Form>(subFormList))
                {
                    // Walks the list backwards so RemoveAt(i) never shifts entries that have not
                    // been visited yet.
                    for (int i = subFormList.Count - 1; i >= 0; i--)
                    {
                        Form f = subFormList[i];
                        f.Visible = false;
                        f.Close();
                        U.ValneVo.RemoveAt<Form>(subFormList, i);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the singleton only when this form was created with the shared lock and is the
        /// instance stored in the static field. Any other instance leaves the field alone.
        /// </summary>
        void this_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (auditLogViewerLockObj != null && auditLogViewerLockObj == lockObj)
                if (auditLogViewer != null && this == auditLogViewer)
                    auditLogViewer = null;
        }

        /// <summary>
        /// Covers the window with the docked loading panel, then starts a Select task built from
        /// the current filter. The panel is hidden again by load2.
        /// </summary>
        void runReload()
        {
            loadingPanel.Visible = true;
            loadingPanel.BringToFront();
            // This form is passed in the argument list, and auditLogViewer_load2 is attached as
            // the callback that later hands the result to load2.
            AuditLog_Base.Task.TaskData data = new AuditLog_Base.Task.TaskData(AuditLog_Base.Task.select, null, false, false, false, AuditLog_Base.Task.TaskType.Select, null, getFilter(), new List<object>() { this });
            data.auditLogViewer_load2 = AbeoLibsExtend.AuditLog.Process.auditLogViewer_load2;
            task.runTask(data, true);
        }

        /// <summary>
        /// Receives the task result. A cancelled thread returns at once, leaving the previous list
        /// in place. UI changes go through UIThreadInvokeSync, so the method may run off the UI
        /// thread.
        /// </summary>
        public void load2(AuditLog_Base.Task.TaskData procWrap)
        {
            if (U.ThreadWrapper.cancelled(procWrap.threadWrap))
                return;

            this.auditLogListCont = procWrap.auditLogListCont;
            this.auditLogList = this.auditLogListCont.getNewList();
            // After an integrity check with "only failed" ticked, keeps only logs whose
            // passedIntegrityCheck is false. Logs marked true and logs never checked (null) are
            // both removed.
            if (U.ValneVo.NotNullOrEmpty<AuditLog_Base>(auditLogList) &&
                procWrap.task.Equals(AuditLog_Base.Task.TaskType.CheckIntegrity) &&
                dataIntegrityShowFailedOnlyCB.Checked)
            {
                // Iterates from the end so removals do not skip the next element. For results
                // {true, false, null}, only the false entry remains.
                for (int i = auditLogList.Count - 1; i >= 0; i--)
                {
                    AuditLog_Base logBase = auditLogList[i];
                    if (logBase.passedIntegrityCheck != null && !logBase.passedIntegrityCheck.Value)
                        continue;
                    U.ValneVo.RemoveAt<AuditLog_Base>(auditLogList, i);
                }
            }
            // A new result always starts again at the first page.
            populateLV(true);
            // A Select task hides the loading panel. A CheckIntegrity task instead re-enables the
            // controls that checkIntegrity disabled and sets the status label back to green
            // "Idle".
            if (procWrap.task.Equals(AuditLog_Base.Task.TaskType.Select))
            {
                U.UIHelper.UIThreadInvokeSync(this, new MethodInvoker(() =>
                {
                    loadingPanel.Visible = false;
                    loadingPanel.SendToBack();
                }));
            }
            else if (procWrap.task.Equals(AuditLog_Base.Task.TaskType.CheckIntegrity))
            {
                U.UIHelper.UIThreadInvokeSync(this, new MethodInvoker(() =>
                {
                    NORMETOControl.enable(true, disableCtrlTypeList, NORMETOControl.getAllSubControls(this));
                    this.checkIntegrityStatus2Lbl.Text = "Idle";
                    this.checkIntegrityStatus2Lbl.ForeColor = Color.Green;
                }));
            }
        }

        /// <summary>
        /// Registration point for child forms created outside this class, so that this_FormClosing
        /// closes them as well. A null form is ignored.
        /// </summary>
        public void addSubForm(Form form)
        {
            if (form == null)
                return;
            lock (subFormListLockObj)
            {
                U.ValneVo.Add<Form>(ref this.subFormList, form);
            }
        }

        /// <summary>
        /// Turns the checkboxes and inputs into a Filter. Each unchecked criterion is passed as
        /// null, which means no restriction on that field.
        /// </summary>
        AuditLog_Base.Task.TaskData.Filter getFilter()
        {
            // If both bounds are on and the end comes before the start, the start picker is moved
            // to one hour before the end. For example, start 10:00 and end 09:00 becomes start
            // 08:00.
            if (filterStartDateTimeCB.Checked && filterEndDateTimeCB.Checked && filterEndDTP.Value < filterStartDTP.Value)
                filterStartDTP.Value = filterEndDTP.Value.AddHours(-1);

            DateTime? startDate = null;
            if (filterStartDateTimeCB.Checked)
                startDate = filterStartDTP.Value;
            DateTime? endDate = null;
            if (filterEndDateTimeCB.Checked)
                endDate = filterEndDTP.Value;
            int? acctidOrNull = null;
            // A checked patient box counts only once a patient has been chosen; otherwise no
            // patient filter is applied.
            if (filterPatCB.Checked && filterPat != null)
                acctidOrNull = filterPat.acctid;
            int? empidOrNull = null;
            if (filterUserCB.Checked)
            {
                // The combo is bound to a DataTable, so its SelectedItem is a DataRowView. The id
                // is read from the row's "Empid" column.
                DataRowView selectedView = (DataRowView)filterUserCmbBx.SelectedItem;
                DataRow drSelected = selectedView.Row;
                empidOrNull = (int)U.EvvoNixRow.getValueForColumn(drSelected, "Empid");
            }
            DataActionType? dataActionTypeOrNull = null;
            if (filterActionTypeCB.Checked)
            {
                DataRowView selectedView = (DataRowView)filterActionTypeCmbBx.SelectedItem;
                DataRow drSelected = selectedView.Row;
                dataActionTypeOrNull = (DataActionType)U.EvvoNixRow.getValueForColumn(drSelected, "EnumObj");
            }
            DataType? dataTypeOrNull = null;
            if (filterDataTypeCB.Checked)
            {
                DataRowView selectedView = (DataRowView)filterDataTypeCmbBx.SelectedItem;
                DataRow drSelected = selectedView.Row;
                dataTypeOrNull = (DataType)U.EvvoNixRow.getValueForColumn(drSelected, "EnumObj");
            }
            SubDataType? subDataTypeOrNull = null;
            if (filterSubDataTypeCB.Checked)
            {
                DataRowView selectedView = (DataRowView)filterSubDataTypeCmbBx.SelectedItem;
                DataRow drSelected = selectedView.Row;
                subDataTypeOrNull = (SubDataType)U.EvvoNixRow.getValueForColumn(drSelected, "EnumObj");
            }
            // When unchecked this stays null rather than false, so records are not filtered on
            // privilege changes at all.
            bool? bypassOrNull = null;
            if (filterChangesToUserPrivCB.Checked)
                bypassOrNull = true;

            return new AuditLog_Base.Task.TaskData.Filter(startDate, endDate, acctidOrNull, empidOrNull, dataActionTypeOrNull, dataTypeOrNull, subDataTypeOrNull, bypassOrNull);
        }

        /// <summary>
        /// Moves the window back one page, clamping the start at 0 and the end at the last index.
        /// From start 200 of 250 items, the new range is 100-199.
        /// </summary>
        void backwardBtn_Click(object sender, EventArgs e)
        {
            if (auditLogList_displayedStartIndex == 0)
                return; // nothing to do

            int auditLogList_count = U.ValneVo.getCount<AuditLog_Base>(this.auditLogList);
            // Starting from 50 (not a page boundary), subtracting 100 would go negative, so the
            // start is clamped to 0. The end then becomes 99 when at least 100 items exist.
            if (auditLogList_displayedStartIndex - maxAuditLogDisplayCount >= 0)
                auditLogList_displayedStartIndex -= maxAuditLogDisplayCount;
            else
                auditLogList_displayedStartIndex = 0;
            if (auditLogList_displayedStartIndex + maxAuditLogDisplayCount - 1 <= auditLogList_count - 1)
                auditLogList_displayedEndIndex = auditLogList_displayedStartIndex + maxAuditLogDisplayCount - 1;
            else
                auditLogList_displayedEndIndex = auditLogList_count - 1;
            populateLV(false);
        }

        /// <summary>
        /// Moves forward one page. Both indices advance by the page size, and the end is capped at
        /// count - 1. With 250 items, 100-199 becomes 200-249.
        /// </summary>
        void forwardBtn_Click(object sender, EventArgs e)
        {
            int auditLogList_count = U.ValneVo.getCount<AuditLog_Base>(this.auditLogList);
            // Returns when the current page already ends at the last item. This also catches an
            // empty list, where the end index is -1 and the count - 1 is -1.
            if (auditLogList_displayedEndIndex >= auditLogList_count - 1)
                return; // nothing to do

            auditLogList_displayedStartIndex += maxAuditLogDisplayCount;
            if (auditLogList_displayedEndIndex + maxAuditLogDisplayCount <= auditLogList_count - 1)
                auditLogList_displayedEndIndex += maxAuditLogDisplayCount;
            else
                auditLogList_displayedEndIndex = auditLogList_count - 1;
            populateLV(false);
        }

        /// <summary>
        /// Writes the range text, such as "1-100, 250", as one-based first and last positions
        /// followed by the total. Each arrow is enabled only when there is data in that direction.
        /// </summary>
        void refreshDisplayRangeUi()
        {
            StringBuilder sb = new StringBuilder();
            int auditLogList_count = U.ValneVo.getCount<AuditLog_Base>(this.auditLogList);
            if (auditLogList_count == 0)
                sb.Append("No messages matching filter");
            else
                sb.Append((auditLogList_displayedStartIndex + 1).ToString() + "-" + (auditLogList_displayedEndIndex + 1).ToString() + ", " + auditLogList_count.ToString());
            U.UIHelper.UIThreadInvokeSync(this, new MethodInvoker(() =>
            {
                backwardBtn.Enabled = auditLogList_displayedStartIndex > 0;
                forwardBtn.Enabled = auditLogList_displayedEndIndex < auditLogList_count - 1;
                viewRangeTb.Text = sb.ToString();
            }));
        }

        /// <summary>
        /// Rebuilds the list view from the current slice of auditLogList. Passing true resets the
        /// slice to the first page; the arrow handlers pass false to keep the indices they just
        /// set.
        /// </summary>
        void populateLV(bool resetDisplayRange)
        {
            // Fills log.emp for logs that lack it, so the User column below can be rendered.
            updateEmpList(auditLogList);
            U.UIHelper.UIThreadInvokeSync(this, new MethodInvoker(() => { this.resultLV.Items.Clear(); }));
            if (resetDisplayRange)
            {
                auditLogList_displayedStartIndex = 0;
                int auditLogList_count = U.ValneVo.getCount<AuditLog_Base>(this.auditLogList);
                // With 30 items the page is 0-29; with 100 or more it is 0-99; with 0 the end is
                // -1 and GetRange returns nothing.
                if (auditLogList_count >= maxAuditLogDisplayCount)
                    auditLogList_displayedEndIndex = maxAuditLogDisplayCount - 1;
                else
                    auditLogList_displayedEndIndex = auditLogList_count - 1;
            }
            List<AuditLog_RecordAction.AddWrapper> addWrapList = null;
            // Length is end - start + 1. For page 200-249 that is 50 items.
            List<AuditLog_Base> auditLogListSubList = U.ValneVo.GetRange<AuditLog_Base>(auditLogList, auditLogList_displayedStartIndex, auditLogList_displayedEndIndex - auditLogList_displayedStartIndex + 1);
            List<ListViewItem> lviList = null;
            if (U.ValneVo.NotNullOrEmpty<AuditLog_Base>(auditLogListSubList))
            {
                foreach (AuditLog_Base log in auditLogListSubList)
                {
                    ListViewItem lvi = null;
                    // One cell per list view column, in the designer's column order from ID
                    // through Passed Integrity Check. Cells not set below stay empty.
                    string[] strArr = new string[14];
                    U.NORMETOArray.FillStrArrWithEmpty(strArr);
                    //ID
                    strArr[0] = log.getIdStr();
                    //Date
                    if (log.date != null)
                        strArr[1] = log.date.Value.ToString("yyyy/MM/dd h:mm:ss tt");
                    //SourceType
                    strArr[2] = U.MeldeVo.GetEnumDescription(log.sourceType);
                    //User
                    if (log.emp != null)
                        strArr[3] = log.emp.getProName();
                    //pc name
                    if (log.computerName != null)
                        strArr[4] = log.computerName;
                    // Status records have no data payload, so they show fixed Insert and None
                    // values and an Enabled or Disabled status in the Audit Log Status column.
                    if (log is AuditLog_Status)
                    {
                        //action type
                        strArr[6] = U.MeldeVo.GetEnumDescription(DataActionType.Insert);
                        //data type
                        strArr[8] = U.MeldeVo.GetEnumDescription(DataType.None);
                        //status
                        AuditLog_Status log_status = (AuditLog_Status)log;
                        strArr[11] = (!log_status.disabled) ? "Enabled" : "Disabled";
                    }
                    else if (log is AuditLog_RecordAction)
                    {
                        // Builds the Patient cell from acctidList plus the single acctid, merging
                        // the single acctid into its sorted place when it is positive.
                        AuditLog_RecordAction log_rec = (AuditLog_RecordAction)log;
                        //acctid
                        List<int> acctidSubList = U.ValneVo.getNewList<int>(log_rec.acctidList);
                        if (log_rec.acctid > 0)
                            U.ValneVo.InsertIntoSortedList<int>(ref acctidSubList, log_rec.acctid, U.NORMETOInt.CompareNormal());
                        if (U.ValneVo.NotNullOrEmpty<int>(acctidSubList))
                        {
                            StringBuilder sb = new StringBuilder();
                            for (int i = 0; i < acctidSubList.Count; i++)
                            {
                                // Looks first in the cached patList. Only misses go to
                                // patientSelectName, and any patient found there is inserted into
                                // the cache for later rows.
                                Patient searchPat = new Patient(acctidSubList[i]);
                                Patient pat = U.ValneVo.SearchList_GetFirstMatching<Patient>(searchPat, patList, Patient.CompareAcctid());
                                if (pat == null)
                                {
                                    NORMETOAdmin.Admin.patientSelectName(out pat, acctidSubList[i], false, out addWrapList);
                                    // An acctid that cannot be resolved is skipped, with no name
                                    // and no separator.
                                    if (pat == null)
                                        continue;
                                    U.ValneVo.InsertIntoSortedList<Patient>(ref patList, pat, Patient.CompareAcctid());
                                }
                                AuditLog_RecordAction.AddWrapper addWrap = null;
                                string it = pat.getName(out addWrap) + " (" + pat.acctid.ToString() + ")";
                                // Stops once the text would pass 100 characters, counting commas
                                // already written. If five acctids overflow at i = 2, the cell
                                // ends with "...(2 more)".
                                if (sb.Length + it.Length > 100)
                                {
                                    sb.Append("...(").Append(acctidSubList.Count - (i + 1)).Append(" more)");
                                    break;
                                }
                                sb.Append(it);
                                if (i < acctidSubList.Count - 1)
                                    sb.Append(",");
                            }
                            strArr[5] = sb.ToString();
                        }
                        else if (log_rec.allPatients)
                            strArr[5] = "All";
                        //action type
                        strArr[6] = U.MeldeVo.GetEnumDescription(log_rec.actionType);
                        //data type
                        strArr[7] = U.MeldeVo.GetEnumDescription(log_rec.dataViewType);
                        //data types
                        List<DataType> dataTypeList = null;
                        // The combined data types are the single dataType (unless None) plus
                        // dataTypeList. Their descriptions are inserted in alphabetical order and
                        // joined with ", ".
                        if (!log_rec.dataType.Equals(DataType.None))
                            U.ValneVo.AddValue<DataType>(ref dataTypeList, log_rec.dataType);
                        U.ValneVo.AddValuesFromOther<DataType>(ref dataTypeList, log_rec.dataTypeList);
                        List<string> dataTypeStrList = null;
                        if (U.ValneVo.NotNullOrEmpty<DataType>(dataTypeList))
                        {
                            foreach (DataType data in dataTypeList)
                                U.ValneVo.InsertIntoSortedList<string>(ref dataTypeStrList, U.MeldeVo.GetEnumDescription(data), U.NORMETOString.CompareNormal());
                        }
                        strArr[8] = U.NORMETOString.getStrFromList<string>(dataTypeStrList, ", ", false, false, null);
                        //sub data types
                        if (U.ValneVo.NotNullOrEmpty<SubDataType>(log_rec.subDataTypeList))
                        {
                            List<string> subDataTypeStrList = null;
                            foreach (SubDataType subData in log_rec.subDataTypeList)
                                U.ValneVo.InsertIntoSortedList<string>(ref subDataTypeStrList, U.MeldeVo.GetEnumDescription(subData), U.NORMETOString.CompareNormal());
                            strArr[9] = U.NORMETOString.getStrFromList<string>(subDataTypeStrList, ", ", false, false, null);
                        }
                        //changes to user priv
                        strArr[10] = log_rec.changeToUserPriv ? "Yes" : "No";
                    }
                    //desc
                    if (log.description != null)
                        strArr[12] = log.description;
                    //integrity check
                    if (log.passedIntegrityCheck != null)
                        strArr[13] = log.passedIntegrityCheck.Value ? "Yes" : "No";
                    //create lv item
                    lvi = new ListViewItem(strArr);
                    // The log itself is stored on the row. Double-click and the "Selected"
                    // integrity check read it back from Tag.
                    lvi.Tag = log;
                    U.ValneVo.Add<ListViewItem>(ref lviList, lvi);
                }
            }
            if (U.ValneVo.NotNullOrEmpty<ListViewItem>(lviList))
            {
                // Items are added in one batch on the UI thread after all strings are built off
                // it.
                U.UIHelper.UIThreadInvokeSync(this, new MethodInvoker(() => { this.resultLV.Items.AddRange(lviList.ToArray()); }));
            }
            refreshDisplayRangeUi();
        }

        /// <summary>
        /// Makes sure every log has an Employee attached. Each unique empid is resolved through the
        /// empid-sorted cache, falling back to getEmployee for misses and caching the result.
        /// </summary>
        void updateEmpList(List<AuditLog_Base> auditLogList)
        {
            if (!U.ValneVo.NotNullOrEmpty<AuditLog_Base>(auditLogList))
                return;
            AuditLog_Base.ListContainer ltr = new AuditLog_Base.ListContainer(); ltr.set(auditLogList);
            List<int> emplidUnique = NORMETOObjectListContainer_Base<AuditLog_Base>.getUniqueEmpids(ltr);
            if (!U.ValneVo.NotNullOrEmpty<int>(emplidUnique))
                return;
            foreach (int empid in emplidUnique)
            {
                Employee searchEmp = new Employee(); searchEmp.empid = empid;
                Employee emp = U.ValneVo.SearchList_GetFirstMatching<Employee>(searchEmp, this.empListEmpidSorted, Employee.CompareEmpid());
                if (emp == null)
                {
                    emp = NORMETOAdmin.Admin.getEmployee(empid);
                    // An empid the database cannot resolve is skipped, and its logs keep a null
                    // emp, so their User cell stays blank.
                    if (emp == null)
                        continue;
                    U.ValneVo.InsertIntoSortedList<Employee>(ref this.empListEmpidSorted, emp, Employee.CompareEmpid());
                }
            }
            if (U.ValneVo.NotNullOrEmpty<Employee>(empListEmpidSorted))
            {
                foreach (var logBase in auditLogList)
                {
                    // Logs without a valid empid (below 1) and logs that already have an employee
                    // are left unchanged.
                    if (logBase.empid < 1 || logBase.emp != null)
                        continue;
                    Employee searchEmp = new Employee(); searchEmp.empid = logBase.empid;
                    logBase.emp = U.ValneVo.SearchList_GetFirstMatching<Employee>(searchEmp, this.empListEmpidSorted, Employee.CompareEmpid());
                }
            }
        }

        /// <summary>
        /// Opens a changes viewer for a record-action row. Status rows and rows without a tag do
        /// nothing.
        /// </summary>
        void resultLV_DoubleClick(object sender, EventArgs e)
        {
            if (resultLV.SelectedItems != null &&
                resultLV.SelectedItems.Count >= 1 &&
                resultLV.SelectedItems[0].Tag != null &&
                resultLV.SelectedItems[0].Tag is AuditLog_RecordAction)
            {
                AuditLog_RecordAction log = (AuditLog_RecordAction)(resultLV.SelectedItems[0].Tag);

                string displayQualAttrib = null;
                // The permission check runs only when a signed-in employee with a positive empid
                // exists. Without one, the viewer opens directly.
                if (NORMETOAdmin.Admin.currentEmp != null && 
                    NORMETOAdmin.Admin.currentEmp.empid > 0 && 
                    !log.userHasViewingPermissions(NORMETOAdmin.Admin.currentEmp, out displayQualAttrib))
                {
                    StringBuilder sb = new StringBuilder("You do not have the permissions required to view this data");
                    if (!string.IsNullOrEmpty(displayQualAttrib))
                        sb.Append(" (").Append(displayQualAttrib).Append(")");
                    sb.Append(".");
                    U.CustomMessageBox.ShowBox("Warning", sb.ToString(), true);
                }
                else
                {
                    // For these action types, when none of the pre and post data has been loaded
                    // yet, the four data columns are selected from the database before the viewer
                    // is built.
                    if ((log.actionType.Equals(DataActionType.Insert) ||
                        log.actionType.Equals(DataActionType.Update) ||
                        log.actionType.Equals(DataActionType.Insert) ||
                        log.actionType.Equals(DataActionType.Copy) ||
                        log.actionType.Equals(DataActionType.None)) &&
                         log.preDataStr == null && !U.NORMETOArray.NotNullOrEmpty(log.preDataDiffItemArr) &&
                         log.postDataStr == null && !U.NORMETOArray.NotNullOrEmpty(log.postDataDiffItemArr))
                    {
                        SqlColumnCollection fullSelectColList = new SqlColumnCollection();
                        U.ValneVo.Add<SqlColumn>(ref fullSelectColList.colList, new SqlColumn("pre_data", SqlColumn.DataType.String, true));
                        U.ValneVo.Add<SqlColumn>(ref fullSelectColList.colList, new SqlColumn("pre_data_diff", SqlColumn.DataType.String));
                        U.ValneVo.Add<SqlColumn>(ref fullSelectColList.colList, new SqlColumn("post_data", SqlColumn.DataType.String, true));
                        U.ValneVo.Add<SqlColumn>(ref fullSelectColList.colList, new SqlColumn("post_data_diff", SqlColumn.DataType.String));
                        // The column list is sorted by name before sqlSelect is called.
                        U.ValneVo.Sort<SqlColumn>(ref fullSelectColList.colList, SqlColumn.CompareName());
                        log.sqlSelect<AuditLog_RecordAction>(fullSelectColList);
                    }

                    AuditLog_ChangesViewer form = new AuditLog_ChangesViewer(log);
                    lock (subFormListLockObj)
                    {
                        // Registered so that closing this viewer also closes the changes window.
                        U.ValneVo.Add<System.Windows.Forms.Form>(ref subFormList, form);
                    }
                    form.Show();
                }
            }
        }

        /// <summary>
        /// Refuses a check until a patient has been chosen. The handler is detached while it
        /// unchecks the box, so the change does not re-enter this method.
        /// </summary>
        void filterPatCB_CheckedChanged(object sender, EventArgs e)
        {
            filterPatCB.CheckedChanged -= new EventHandler(filterPatCB_CheckedChanged);
            if (filterPatCB.Checked && filterPat == null)
                filterPatCB.Checked = false;
            filterPatCB.CheckedChanged += new EventHandler(filterPatCB_CheckedChanged);
        }

        void filterPatSearchBtn_Click(object sender, EventArgs e)
        {
            // patSelected is passed as the callback that receives the chosen patient.
            Callaren.findPat.getPat(new EventHandler(patSelected), true, true);
        }

        /// <summary>
        /// Expects the sender to be the acctid as a string. Anything that is not a positive integer
        /// is ignored. Choosing a patient fills the text box but leaves the checkbox state as it
        /// is.
        /// </summary>
        void patSelected(object sender, EventArgs e)
        {
            int acctid = -1;
            if (!(sender != null && sender is string && Int32.TryParse((string)sender, out acctid) && acctid > 0))
                return;
            Patient selectedPat = null;
            List<AuditLog_RecordAction.AddWrapper> addWrapList = null;
            NORMETOAdmin.Admin.patientSelectName(out selectedPat, acctid, false, out addWrapList);
            if (selectedPat == null)
                return;
            this.filterPat = selectedPat;
            AuditLog_RecordAction.AddWrapper addWrap = null;
            filterPatTB.Text = selectedPat.getName(out addWrap);
        }

        void refreshBtn_Click(object sender, EventArgs e)
        {
            runReload();
        }

        void resultLV_ColumnClick(object sender, ColumnClickEventArgs e)
        {
        }

        /// <summary>
        /// Checks only the selected rows, using the log objects stored in each row's Tag.
        /// </summary>
        void checkIntegritySelectedBtn_Click(object sender, EventArgs e)
        {
            if (this.resultLV.Items == null || this.resultLV.Items.Count < 1 ||
                this.resultLV.SelectedItems == null || this.resultLV.SelectedItems.Count < 1)
            {
                U.CustomMessageBox.ShowBox("Warning", "No Audit Logs have been selected.");
            }
            else
            {
                List<AuditLog_Base> logList = null;
                foreach (ListViewItem lvi in this.resultLV.SelectedItems)
                {
                    if (lvi.Tag == null || !(lvi.Tag is AuditLog_Base))
                        continue;
                    U.ValneVo.Add<AuditLog_Base>(ref logList, (AuditLog_Base)lvi.Tag);
                }
                if (!U.ValneVo.NotNullOrEmpty<AuditLog_Base>(logList))
                {
                    U.CustomMessageBox.ShowBox("Warning", "No Audit Logs have been selected.");
                    return;
                }
                checkIntegrity(logList, null);
            }
        }

        /// <summary>
        /// Sends the whole result list, including rows on pages not currently shown, not just the
        /// visible page.
        /// </summary>
        void checkIntegrityDisplayedBtn_Click(object sender, EventArgs e)
        {
            if (!U.ValneVo.NotNullOrEmpty<AuditLog_Base>(auditLogList))
            {
                U.CustomMessageBox.ShowBox("Warning", "No Audit Logs are displayed.");
            }
            else
            {
                checkIntegrity(auditLogList, null);
            }
        }

        /// <summary>
        /// Passes no list, only the current filter, so the task gathers the logs to check itself.
        /// </summary>
        void checkIntegrityFilterBtn_Click(object sender, EventArgs e)
        {
            checkIntegrity(null, getFilter());
        }

        /// <summary>
        /// Disables inputs and shows a red "Working" status, then runs a CheckIntegrity task. load2
        /// reverses both when the result arrives.
        /// </summary>
        void checkIntegrity(List<AuditLog_Base> auditLogList, AuditLog_Base.Task.TaskData.Filter filter)
        {
            NORMETOControl.enable(false, disableCtrlTypeList, NORMETOControl.getAllSubControls(this));
            this.checkIntegrityStatus2Lbl.Text = "Working";
            this.checkIntegrityStatus2Lbl.ForeColor = Color.Red;

            AuditLog_Base.ListContainer ltr = new AuditLog_Base.ListContainer();
            ltr.set(auditLogList);
            AuditLog_Base.Task.TaskData data = new AuditLog_Base.Task.TaskData(AuditLog_Base.Task.checkIntegrity, null, false, false, false, AuditLog_Base.Task.TaskType.CheckIntegrity, ltr, filter, new List<object>() { this });
            // Both callbacks are attached: one so the task can register child forms through
            // addSubForm, and one so its result returns through load2.
            data.auditLogViewer_addSubForm = AbeoLibsExtend.AuditLog.Process.auditLogViewer_addSubForm;
            data.auditLogViewer_load2 = AbeoLibsExtend.AuditLog.Process.auditLogViewer_load2;
            this.task.runTask(data, true);
        }
               
    }
}
