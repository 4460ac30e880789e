/*
 * Background task bodies for the audit-log viewer. select gathers record-action entries, status
 * entries and the tampering markers for both into the TaskData's list container, merged by date,
 * and then calls the viewer's load callback. checkIntegrity either runs the same queries from the
 * filter or completes the data columns of a list that is already loaded. It then opens a results
 * window on the UI thread and checks every entry, writing one line per entry and a summary to both
 * the window and the error tracker. Both methods read and write the shared TaskData and check its
 * thread wrapper for cancellation between steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class AuditLog_Base : NORMETOObject
    {
        /// <summary>
        /// Static task bodies; each takes a NORMETOTaskData that must be a TaskData.
        /// </summary>
        public class Task : NORMETOTask
        {
            #region Task Enums
            /// <summary>
            /// Stored in TaskData.task; neither select nor checkIntegrity reads it.
            /// </summary>
            public enum TaskType
            {
                Select, 
                CheckIntegrity
            }
            #endregion

            #region Task Delegates

            #region Tasks
            /// <summary>
            /// Loads entries matching the filter into procWrap.auditLogListCont, adding to any
            /// already there, then hands the result to auditLogViewer_load2. Record-action rows and
            /// their tampering markers load unless dataType is AuditLogStatus; status rows and
            /// their markers load only when the filter test below allows them. For example,
            /// dataType AuditLogStatus with patAcctid set skips both branches, though the final
            /// reverse still flips any entries already present.
            /// </summary>
            public static void select(NORMETOTaskData data)
            {
                // Any other task data type throws.
                if (data == null || (data is AuditLog_Base.Task.TaskData == false))
                    throw new Exception();

                AuditLog_Base.Task.TaskData procWrap = (AuditLog_Base.Task.TaskData)data;
                // If cancelled before starting, nothing is loaded and the viewer callback is not
                // called.
                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                if (procWrap.auditLogListCont == null)
                    procWrap.auditLogListCont = new AuditLog_Base.ListContainer();

                // filter must be set: unlike checkIntegrity, this method reads it without a null
                // check.
                if (procWrap.filter.dataType == null ||
                    procWrap.filter.dataType.Value.Equals(NORMETOAdmin.DataType.AuditLogStatus) == false)
                {
                    // The single action type is wrapped in a one-item list for the query; the list
                    // stays null when no action type is set.
                    List<NORMETOAdmin.DataActionType> dataActionTypeList = null;
                    if (procWrap.filter.dataActionType != null)
                        ValneVo.Add(ref dataActionTypeList, procWrap.filter.dataActionType.Value);

                    // The shared column list is copied before the four data columns are removed,
                    // so the static list stays intact and the bulky data is not fetched.
                    // checkIntegrity reloads those columns later for entries that lack them.
                    SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(AuditLog_RecordAction.SqlColumnListStatic));
                    colColl.removeColumns("pre_data", "pre_data_diff", "post_data", "post_data_diff");

                    AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> auditLogRecAction_ListCont = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                    auditLogRecAction_ListCont.select(
                        colColl, null, null, null, null, null,
                        procWrap.filter.patAcctid, procWrap.filter.userEmpid,
                        null, null, null, null,
                        dataActionTypeList, procWrap.filter.dataType, procWrap.filter.subDataType, procWrap.filter.changesToUserPrivileges, 
                        procWrap.filter.startDateTime, procWrap.filter.endDateTime, SqlQueryCondition.Operator.LessThanOrEqualTo,
                        null, true, null, procWrap.threadWrap);

                    // The rows are reversed here and the merged list is reversed again at the end,
                    // so record-action rows finish in the order the query returned them, while the
                    // other kinds are placed among them by InsertSorted using CompareDate.
                    auditLogRecAction_ListCont.reverse();

                    // Appended after any entries already in the container.
                    ValneVo.AddRange(ref procWrap.auditLogListCont.list,
                        ValneVo.CastListToBase<AuditLog_RecordAction, AuditLog_Base>(auditLogRecAction_ListCont.list));

                    // The same trimmed column set, taken from the tampering class's own column
                    // list.
                    colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(AuditLog_RecordAction_Tampering.SqlColumnListStatic));
                    colColl.removeColumns("pre_data", "pre_data_diff", "post_data", "post_data_diff");

                    AuditLog_RecordAction_Tampering.ListContainer2<AuditLog_RecordAction_Tampering> auditLogRecAction_Tampering_ListCont = new AuditLog_RecordAction_Tampering.ListContainer2<AuditLog_RecordAction_Tampering>();
                    auditLogRecAction_Tampering_ListCont.select(
                        colColl, null, null, null, null, null,
                        procWrap.filter.patAcctid, procWrap.filter.userEmpid,
                        null, null, null, null,
                        dataActionTypeList, procWrap.filter.dataType, procWrap.filter.subDataType, procWrap.filter.changesToUserPrivileges,
                        procWrap.filter.startDateTime, procWrap.filter.endDateTime, SqlQueryCondition.Operator.LessThanOrEqualTo,
                        null, true, null, procWrap.threadWrap);

                    // Empty results are skipped, so InsertSorted only receives non-empty lists.
                    if (AuditLog_RecordAction_Tampering.ListContainer2<AuditLog_RecordAction_Tampering>.NotNullOrEmpty(auditLogRecAction_Tampering_ListCont))
                    {
                        List<AuditLog_Base> auditLogList = ValneVo.CastListToBase<AuditLog_RecordAction_Tampering, AuditLog_Base>(auditLogRecAction_Tampering_ListCont.list);
                        procWrap.auditLogListCont.InsertSorted(auditLogList, CompareDate(), true);
                    }
                }

                // Status rows load only when dataType is unset or AuditLogStatus, dataActionType
                // is unset or Insert, patAcctid is null, and changesToUserPrivileges is unset or
                // false.
                if ((procWrap.filter.dataType == null || procWrap.filter.dataType.Value.Equals(NORMETOAdmin.DataType.AuditLogStatus)) &&
                    (procWrap.filter.dataActionType == null || procWrap.filter.dataActionType.Value.Equals(NORMETOAdmin.DataActionType.Insert)) &&
                    procWrap.filter.patAcctid == null &&
                    (procWrap.filter.changesToUserPrivileges == null || procWrap.filter.changesToUserPrivileges.Value.Equals(false))
                    )
                {
                    // The status query takes only userEmpid and the date range; the other filter
                    // fields act only through the branch test above.
                    AuditLog_Status.ListContainer<AuditLog_Status> auditLogStatus_ListCont = new AuditLog_Status.ListContainer<AuditLog_Status>();
                    auditLogStatus_ListCont.select(null, null, procWrap.filter.userEmpid, procWrap.filter.startDateTime, procWrap.filter.endDateTime,
                        SqlQueryCondition.Operator.LessThanOrEqualTo, true, null, procWrap.threadWrap);

                    if (AuditLog_Status.ListContainer<AuditLog_Status>.NotNullOrEmpty(auditLogStatus_ListCont))
                    {
                        List<AuditLog_Base> auditLogList = ValneVo.CastListToBase<AuditLog_Status, AuditLog_Base>(auditLogStatus_ListCont.list);
                        procWrap.auditLogListCont.InsertSorted(auditLogList, CompareDate(), true);
                    }

                    AuditLog_Status_Tampering.ListContainer2<AuditLog_Status_Tampering> auditLogSat_Tampering_ListCont = new AuditLog_Status_Tampering.ListContainer2<AuditLog_Status_Tampering>();
                    auditLogSat_Tampering_ListCont.select(null, null, procWrap.filter.userEmpid, procWrap.filter.startDateTime, procWrap.filter.endDateTime,
                        SqlQueryCondition.Operator.LessThanOrEqualTo, true, null, procWrap.threadWrap);

                    if (AuditLog_Status_Tampering.ListContainer2<AuditLog_Status_Tampering>.NotNullOrEmpty(auditLogSat_Tampering_ListCont))
                    {
                        List<AuditLog_Base> auditLogList = ValneVo.CastListToBase<AuditLog_Status_Tampering, AuditLog_Base>(auditLogSat_Tampering_ListCont.list);
                        procWrap.auditLogListCont.InsertSorted(auditLogList, CompareDate(), true);
                    }
                }

                // One reverse for the whole merged list, completing the double reverse of the
                // record-action rows.
                procWrap.auditLogListCont.reverse();
                // A task cancelled during loading returns without calling auditLogViewer_load2.
                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                if (procWrap.auditLogViewer_load2 != null)
                    procWrap.auditLogViewer_load2(procWrap);
            }

            // Check Integrity
            public static void checkIntegrity(NORMETOTaskData data)
            {
                // Runs in one of two loading modes. With a filter, it runs the same queries as
                // select but passes no column collection instead of the trimmed one. Without a
                // filter, it uses the entries already in auditLogListCont and fills in their
                // missing data columns. Either way it then opens a results window and checks each
                // entry.
                if (data == null || (data is AuditLog_Base.Task.TaskData == false))
                    throw new Exception();
                AuditLog_Base.Task.TaskData procWrap = (AuditLog_Base.Task.TaskData)data;
                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                // A null filter means the supplied list is checked as it is, apart from reloading
                // data columns.
                if (procWrap.filter != null)
                {
                    if (procWrap.auditLogListCont == null)
                        procWrap.auditLogListCont = new AuditLog_Base.ListContainer();

                    if (procWrap.filter.dataType == null ||
                        procWrap.filter.dataType.Value.Equals(NORMETOAdmin.DataType.AuditLogStatus) == false)
                    {
                        List<NORMETOAdmin.DataActionType> dataActionTypeList = null;
                        if (procWrap.filter.dataActionType != null)
                            ValneVo.Add(ref dataActionTypeList, procWrap.filter.dataActionType.Value);

                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> auditLogRecAction_ListCont = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                        auditLogRecAction_ListCont.select(
                            null, null, null, null, null, null,
                            procWrap.filter.patAcctid, procWrap.filter.userEmpid,
                            null, null, null, null,
                            dataActionTypeList, procWrap.filter.dataType, procWrap.filter.subDataType, procWrap.filter.changesToUserPrivileges,
                            procWrap.filter.startDateTime, procWrap.filter.endDateTime, SqlQueryCondition.Operator.LessThanOrEqualTo,
                            null, true, null, procWrap.threadWrap);

                        // The same double reverse as in select: the merged list is reversed again
                        // after the status branch.
                        auditLogRecAction_ListCont.reverse();
                        ValneVo.AddRange(ref procWrap.auditLogListCont.list,
                            ValneVo.CastListToBase<AuditLog_RecordAction, AuditLog_Base>(auditLogRecAction_ListCont.list));


                        AuditLog_RecordAction_Tampering.ListContainer2<AuditLog_RecordAction_Tampering> auditLogRecAction_Tampering_ListCont = new AuditLog_RecordAction_Tampering.ListContainer2<AuditLog_RecordAction_Tampering>();
                        auditLogRecAction_Tampering_ListCont.select(
                            null, null, null, null, null, null,
                            procWrap.filter.patAcctid, procWrap.filter.userEmpid,
                            null, null, null, null,
                            dataActionTypeList, procWrap.filter.dataType, procWrap.filter.subDataType, procWrap.filter.changesToUserPrivileges,
                            procWrap.filter.startDateTime, procWrap.filter.endDateTime, SqlQueryCondition.Operator.LessThanOrEqualTo,
                            null, true, null, procWrap.threadWrap);

                        if (AuditLog_RecordAction_Tampering.ListContainer2<AuditLog_RecordAction_Tampering>.NotNullOrEmpty(auditLogRecAction_Tampering_ListCont))
                        {
                            List<AuditLog_Base> auditLogList = ValneVo.CastListToBase<AuditLog_RecordAction_Tampering, AuditLog_Base>(auditLogRecAction_Tampering_ListCont.list);
                            procWrap.auditLogListCont.InsertSorted(auditLogList, CompareDate(), true);
                        }
                    }

                    if ((procWrap.filter.dataType == null || procWrap.filter.dataType.Value.Equals(NORMETOAdmin.DataType.AuditLogStatus)) &&
                        (procWrap.filter.dataActionType == null || procWrap.filter.dataActionType.Value.Equals(NORMETOAdmin.DataActionType.Insert)) &&
                        procWrap.filter.patAcctid == null &&
                        (procWrap.filter.changesToUserPrivileges == null || procWrap.filter.changesToUserPrivileges.Value.Equals(false))
                        )
                    {
                        AuditLog_Status.ListContainer<AuditLog_Status> auditLogStatus_ListCont = new AuditLog_Status.ListContainer<AuditLog_Status>();
                        auditLogStatus_ListCont.select(null, null, procWrap.filter.userEmpid, procWrap.filter.startDateTime, procWrap.filter.endDateTime,
                            SqlQueryCondition.Operator.LessThanOrEqualTo, true, null, procWrap.threadWrap);

                        if (AuditLog_Status.ListContainer<AuditLog_Status>.NotNullOrEmpty(auditLogStatus_ListCont))
                        {
                            List<AuditLog_Base> auditLogList = ValneVo.CastListToBase<AuditLog_Status, AuditLog_Base>(auditLogStatus_ListCont.list);
                            procWrap.auditLogListCont.InsertSorted(auditLogList, CompareDate(), true);
                        }

                        AuditLog_Status_Tampering.ListContainer2<AuditLog_Status_Tampering> auditLogSat_Tampering_ListCont = new AuditLog_Status_Tampering.ListContainer2<AuditLog_Status_Tampering>();
                        auditLogSat_Tampering_ListCont.select(null, null, procWrap.filter.userEmpid, procWrap.filter.startDateTime, procWrap.filter.endDateTime,
                            SqlQueryCondition.Operator.LessThanOrEqualTo, true, null, procWrap.threadWrap);

                        if (AuditLog_Status_Tampering.ListContainer2<AuditLog_Status_Tampering>.NotNullOrEmpty(auditLogSat_Tampering_ListCont))
                        {
                            List<AuditLog_Base> auditLogList = ValneVo.CastListToBase<AuditLog_Status_Tampering, AuditLog_Base>(auditLogSat_Tampering_ListCont.list);
                            procWrap.auditLogListCont.InsertSorted(auditLogList, CompareDate(), true);
                        }
                    }

                    // Reverses the merged list once, matching the reverse of the record-action
                    // rows above.
                    procWrap.auditLogListCont.reverse();
                }
                else if (NORMETOObjectListContainer_Base<AuditLog_Base>.NotNullOrEmpty(procWrap.auditLogListCont))
                {
                    // Requests only the four data columns that select leaves out, sorted by name
                    // like the other column lists.
                    SqlColumnCollection colColl = new SqlColumnCollection();
                    ValneVo.Add(ref colColl.colList, new SqlColumn("pre_data", SqlColumn.DataType.LongBlob));
                    ValneVo.Add(ref colColl.colList, new SqlColumn("pre_data_diff", SqlColumn.DataType.String));
                    ValneVo.Add(ref colColl.colList, new SqlColumn("post_data", SqlColumn.DataType.LongBlob));
                    ValneVo.Add(ref colColl.colList, new SqlColumn("post_data_diff", SqlColumn.DataType.String));
                    ValneVo.Sort(ref colColl.colList, SqlColumn.CompareName());

                    // Cancellation is checked before each entry's reload.
                    foreach (AuditLog_Base auditLog in procWrap.auditLogListCont.list)
                    {
                        if (ThreadWrapper.cancelled(procWrap.threadWrap))
                            return;

                        if (auditLog is AuditLog_RecordAction)
                        {
                            AuditLog_RecordAction auditLogRecAct = (AuditLog_RecordAction) auditLog;
                            // Only entries of the five listed action types whose pre and post data
                            // strings and diff arrays are all empty, as select's trimmed query
                            // leaves them, are reloaded; other entries keep what they already
                            // hold.
                            if ((auditLogRecAct.actionType.Equals(NORMETOAdmin.DataActionType.Insert) || auditLogRecAct.actionType.Equals(NORMETOAdmin.DataActionType.Update) || auditLogRecAct.actionType.Equals(NORMETOAdmin.DataActionType.Delete) || auditLogRecAct.actionType.Equals(NORMETOAdmin.DataActionType.Print) || auditLogRecAct.actionType.Equals(NORMETOAdmin.DataActionType.Copy)) &&
                                auditLogRecAct.preDataStr == null && !NORMETOArray.NotNullOrEmpty(auditLogRecAct.preDataDiffItemArr) &&
                                auditLogRecAct.postDataStr == null && !NORMETOArray.NotNullOrEmpty(auditLogRecAct.postDataDiffItemArr))
                            {
                                auditLog.sqlSelect<AuditLog_RecordAction>(colColl);
                            }
                        }
                    }
                }

                // Checked before the window is created, so a cancel during loading opens no
                // window.
                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;


                // Created synchronously on the UI thread, so rtbForm is set before any message
                // below is printed. auditLogViewer_addSubForm is called without a null check and
                // must be assigned for this task.
                RtbForm rtbForm = null;
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, 
                    new MethodInvoker(delegate
                    {
                        rtbForm = new RtbForm("Audit Log Integrity Check Results");
                        procWrap.auditLogViewer_addSubForm(procWrap, rtbForm);
                        rtbForm.Show();
                    }));


                StringBuilder msgSb = new StringBuilder();

                if (NORMETOObjectListContainer_Base<AuditLog_Base>.NotNullOrEmpty(procWrap.auditLogListCont))
                {
                    // The opening line states how many entries will be checked, including
                    // tampering markers.
                    msgSb.Append("Checking ").Append(NORMETOObjectListContainer_Base<AuditLog_Base>.getCount(procWrap.auditLogListCont))
                        .Append(" Audit Log entries for tampering.");
                    procWrap.errorTracker.addStr(msgSb.ToString(), false, 2);
                    normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl,
                        new MethodInvoker(delegate
                        {
                            ElteVel.NORMETORtb.PrintString(rtbForm.TextRTB, Color.Black, msgSb.ToString(), true, true);
                        }));

                    // Counts tampering markers and hash mismatches; either makes an entry fail.
                    int failCount = 0;
                    foreach (AuditLog_Base auditLog in procWrap.auditLogListCont.list)
                    {
                        // On cancel, the half-filled window is hidden and closed, and
                        // auditLogViewer_load2 is not called.
                        if (ThreadWrapper.cancelled(procWrap.threadWrap))
                        {
                            normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl,
                                new MethodInvoker(delegate
                                {
                                    rtbForm.Visible = false;
                                    rtbForm.Close();
                                }));
                            return;
                        }

                        bool success = false;
                        // Tampering markers always fail without a hash check, since the message
                        // reports the row as deleted. They are identified by their original table
                        // and id through getOriginalIdStr.
                        if (auditLog is AuditLog_RecordAction_Tampering || auditLog is AuditLog_Status_Tampering)
                        {
                            success = false;
                            auditLog.passedIntegrityCheck = false;
                            // msgSb is replaced with a new builder for each entry, not cleared.
                            msgSb = new StringBuilder("ID: ").Append(auditLog.getOriginalIdStr()).Append(", ");
                            msgSb.Append("Failed integrity check,");

                            if (auditLog is AuditLog_RecordAction_Tampering)
                                msgSb.Append(" Audit Log Record Action");
                            else if (auditLog is AuditLog_Status_Tampering)
                                msgSb.Append(" Audit Log Status");

                            msgSb.Append(" entry has been deleted outside of GarteLix");
                            failCount++;
                        }
                        else
                        {
                            // Other entries fail whenever checkHashIntegrity returns false,
                            // including when their stored hash is empty; getIdStr identifies them.
                            success = auditLog.checkHashIntegrity();
                            msgSb = new StringBuilder("ID: ").Append(auditLog.getIdStr()).Append(", ");

                            if (success)
                                msgSb.Append("Passed integrity check");
                            else
                            {
                                msgSb.Append("Failed integrity check,");

                                if (auditLog is AuditLog_RecordAction)
                                    msgSb.Append(" Audit Log Record Action");
                                else if (auditLog is AuditLog_Status)
                                    msgSb.Append(" Audit Log Status");

                                msgSb.Append(" entry has been modified outside of GarteLix");
                                failCount++;
                            }
                        }

                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, msgSb.ToString(), !success);

                        // The delegate captures msgSb and success as variables; because the UI
                        // call is synchronous, it prints this entry's text before the next pass
                        // replaces them.
                        normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl,
                            new MethodInvoker(delegate
                            {
                                ElteVel.NORMETORtb.PrintString(rtbForm.TextRTB, success ? Color.Black : Color.Red, msgSb.ToString(), true, true);
                            }));
                    }
                    procWrap.errorTracker.addLines(1);

                    msgSb = new StringBuilder();
                    // Example: 3 failures among 40 entries gives "FAILURE: 3 out of 40 ..."
                    // printed in red, while no failures gives the SUCCESS line in black.
                    if (failCount < 1)
                        msgSb.Append("SUCCESS: All Audit Logs passed the integrity check.");
                    else
                    {
                        msgSb.Append("FAILURE: ").Append(failCount).Append(" out of ")
                            .Append(NORMETOObjectListContainer_Base<AuditLog_Base>.getCount(procWrap.auditLogListCont)).Append(" Audit Logs failed to pass the integrity check.");
                    }

                    procWrap.errorTracker.addStr(msgSb.ToString(), false);

                    normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl,
                        new MethodInvoker(delegate
                        {
                            ElteVel.NORMETORtb.PrintString(rtbForm.TextRTB, failCount < 1 ? Color.Black : Color.Red, msgSb.ToString(), true, true);
                        }));
                }
                else
                {
                    // Reached when nothing was loaded or supplied; the window still opens and
                    // shows this warning.
                    msgSb.Append("WARNING: No audit logs were retrieved matching the filter.");
                    procWrap.errorTracker.addStr(msgSb.ToString(), false);

                    normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl,
                        new MethodInvoker(delegate
                        {
                            ElteVel.NORMETORtb.PrintString(rtbForm.TextRTB, Color.Black, msgSb.ToString(), true, true);
                        }));
                }

                // A cancel after the loop closes the window instead of calling
                // auditLogViewer_load2.
                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                {
                    normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl,
                        new MethodInvoker(delegate
                        {
                            rtbForm.Visible = false;
                            rtbForm.Close();
                        }));
                }
                else if (procWrap.auditLogViewer_load2 != null)
                    procWrap.auditLogViewer_load2(procWrap);
            }
            #endregion
            #endregion

            #region Task Data
            /// <summary>
            /// Carries the inputs and outputs of both tasks: the filter, the list container that is
            /// filled or checked, and the viewer callbacks.
            /// </summary>
            public class TaskData : NORMETOTaskData
            {
                #region Sub Classes
                /// <summary>
                /// Null fields are passed to the queries as null. In the branch tests, a null
                /// dataType, dataActionType or changesToUserPrivileges admits status entries, and
                /// patAcctid must be null for them to load.
                /// </summary>
                public class Filter
                {
                    public Filter() { }
                    public Filter(DateTime? startDateTime, DateTime? endDateTime, int? patAcctid, int? userEmpid,
                        NORMETOAdmin.DataActionType? dataActionType, NORMETOAdmin.DataType? dataType, NORMETOAdmin.SubDataType? subDataType, bool? changesToUserPrivileges)
                    {
                        this.startDateTime      = startDateTime;
                        this.endDateTime        = endDateTime;
                        this.patAcctid          = patAcctid;
                        this.userEmpid          = userEmpid;
                        this.dataActionType     = dataActionType;
                        this.dataType           = dataType;
                        this.subDataType        = subDataType;
                        this.changesToUserPrivileges = changesToUserPrivileges;
                    }

                    public DateTime?        startDateTime;
                    public DateTime?        endDateTime;
                    public int?             patAcctid;
                    public int?             userEmpid;
                    public NORMETOAdmin.DataActionType? dataActionType;
                    public NORMETOAdmin.DataType? dataType;
                    public NORMETOAdmin.SubDataType? subDataType;
                    public bool?            changesToUserPrivileges;
                }
                #endregion

                #region Task Parameters
                /// <summary>
                /// Passes null and false for the two base parameters this constructor does not
                /// expose, and always marks the data as async.
                /// </summary>
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
                    bool preventCancelling, bool useThread, bool notBackground,
                    TaskType task, AuditLog_Base.ListContainer auditLogListCont, Filter filter, List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, preventCancelling, useThread, notBackground, ctrlList, false)
                {
                    this.task                   = task;
                    this.auditLogListCont       = auditLogListCont;
                    this.filter                 = filter;
                    this.async                  = true;
                }

                public TaskType                     task;
                public AuditLog_Base.ListContainer  auditLogListCont;
                public Filter                       filter;

                /// <summary>
                /// checkIntegrity calls this to hand the results window to the viewer.
                /// </summary>
                public AuditLogViewer_AddSubForm    auditLogViewer_addSubForm;
                /// <summary>
                /// Called after loading only when not null; both tasks skip it when cancelled.
                /// </summary>
                public AuditLogViewer_Load2         auditLogViewer_load2;

                public int                          ctrlIndex;
                public bool                         invokeUiUpdates;
                #endregion

                #region Delegates
                public delegate void AuditLogViewer_AddSubForm(Task.TaskData procWrap, Form form);
                public delegate void AuditLogViewer_Load2(Task.TaskData procWrap);
                #endregion
            }
            #endregion
        }
    }
}
