/*
 * Extends the audit-log record type with a SQL handler that builds filter conditions for counting
 * and deleting audit rows, and a task that queues new audit entries and inserts them in batches.
 * `add` checks the task data and drops repeated entries of other action types seen within a recent
 * window, using a date-sorted cache. It then serializes the before and after data, storing diffs
 * for updates and deletes, and appends the entry to a shared list under a lock. A two-minute timer
 * copies that list into a pooled array, clears it and inserts the batch. On process exit a final
 * flush runs and then sets a wait handle that was registered with several thread pools, while a
 * separate timer trims old entries from the cache.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using normeto.opti.aims;
using normeto.opti.topconrdx;
using normeto.opti.utilities;
using static normeto.libs.NORMETOAdmin;
using VelteRix;
using MeldeVo = normeto.opti.utilities.MeldeVo;

namespace normeto.libs
    {
    #region main
    public partial class AuditLog_RecordAction : AuditLog_Base
        {
        #region ObjectSqlHandler
        public partial class ObjectSqlHandler<T> : AuditLog_Base.ObjectSqlHandler<T> where T : AuditLog_RecordAction, new()
            {           
            /// <summary>
            /// Counts audit rows in the given table by adding one condition per supplied filter and
            /// running `select` on a `count(*)` column. Non-null scalar filters each add a plain
            /// condition, and non-empty list filters each add a group of Or conditions. The result
            /// is the first column of the first row, or 0 when the query gives no ready output, so
            /// a failed query and an empty match both return 0.
            /// </summary>
            public Int32 getCount(Int64 tableNumber, Int64? id, Int32? incrementCount, Boolean incrementCount_notNull, List<DataActionType> dataActionTypeList,  List<DataType> dataTypeList, DateTime? startDate, DateTime? endDate, SqlQueryCondition.Operator endDateOperator, Boolean? containsData, Int32? dataCleanupVersionNumber_lessThan, ThreadWrapper bwWrap)
                {
                SqlColumnCollection sqlColumnColl = new SqlColumnCollection();
                sqlColumnColl.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));
                // Group counter for the grouped filters, starting at -1 and raised before each
                // group. For example, with both lists non-empty and containsData true, the groups
                // get keys 0, 1 and 2 in that order, and any group left out shifts the later keys
                // down.
                Int32 queryConditionCollIntKey = -1;
                SqlQueryConditionCollection sqlQueryCondColl = new SqlQueryConditionCollection();
                SqlColumn sqlColumn;
                // Added on every call with no way to turn it off, so only rows whose complete
                // column is true are counted.
                sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumnListStatic, SqlColumn.CompareName());
                sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, true), SqlQueryCondition.Operator.EqualTo));
                if (id != null)
                    {
                    sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
                    sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, id), SqlQueryCondition.Operator.EqualTo));
                    }                
                // This test and the next one are independent, so a caller can set both an exact
                // increment_count and the not-null check at the same time, and both conditions are
                // added.
                if (incrementCount != null)
                    {
                    sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("increment_count"), SqlColumnListStatic, SqlColumn.CompareName());
                    sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, incrementCount), SqlQueryCondition.Operator.EqualTo));
                    }
                if (incrementCount_notNull)
                    {
                    sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("increment_count"), SqlColumnListStatic, SqlColumn.CompareName());
                    sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, null), SqlQueryCondition.Operator.IsNot));
                    }
                // A null or empty list adds no condition at all, so it widens the count rather
                // than matching nothing.
                if (ValneVo.NotNullOrEmpty(dataActionTypeList))
                    {
                    queryConditionCollIntKey++;
                    for (Int32 i = 0; i < dataActionTypeList.Count; i++)
                        {
                        // Each list element becomes an EqualTo condition with an Or conjunction,
                        // keyed by [group, position]. The group as a whole is joined with And. For
                        // example, two action types give keys [0,0] and [0,1].
                        sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("action_type"), SqlColumnListStatic, SqlColumn.CompareName());
                        sqlQueryCondColl.setColumn(
                            new SqlQueryCondition(new SqlColumnValue(sqlColumn, (Int32)dataActionTypeList[i]), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or),
                            SqlQueryCondition.ConjunctionOperator.And, new List<Int32?>(new Int32?[] { queryConditionCollIntKey, i }));
                        }
                    }
                // Same grouping as the action types, but on data_type_enum and with whatever group
                // number the counter has reached.
                if (ValneVo.NotNullOrEmpty(dataTypeList))
                    {
                    queryConditionCollIntKey++;
                    for (Int32 i = 0; i < dataTypeList.Count; i++)
                        {
                        sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_type_enum"), SqlColumnListStatic, SqlColumn.CompareName());
                        sqlQueryCondColl.setColumn(
                            new SqlQueryCondition(new SqlColumnValue(sqlColumn, (Int32)dataTypeList[i]), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or),
                            SqlQueryCondition.ConjunctionOperator.And, new List<Int32?>(new Int32?[] { queryConditionCollIntKey, i }));
                        }
                    }
                // Inclusive lower bound on the date column.
                if (startDate != null)
                    {
                    sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), SqlColumnListStatic, SqlColumn.CompareName());
                    sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, startDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                    }
                // The upper bound uses the operator the caller passes, so the caller decides
                // whether the end date is inclusive.
                if (endDate != null)
                    {
                    sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), SqlColumnListStatic, SqlColumn.CompareName());
                    sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, endDate.Value), endDateOperator));
                    }
                // Only an explicit true adds the filter; null and false behave the same and add
                // nothing.
                if (containsData != null && containsData.Value)
                    {
                    queryConditionCollIntKey++;
                    // n++ is a post-increment, so the four conditions in this group get the second
                    // keys -1, 0, 1 and 2, not 0 to 3 as in the list loops.
                    Int32 n = -1;
                    // The four columns checked for IS NOT NULL, each added with an Or conjunction
                    // inside one group.
                    sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_data"), SqlColumnListStatic, SqlColumn.CompareName());
                    SqlColumn sqlColumn_nitp_pre = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_data_diff"), SqlColumnListStatic, SqlColumn.CompareName());
                    SqlColumn sqlColumn_nitp_post = ValneVo.SearchList_GetFirstMatching(new SqlColumn("post_data"), SqlColumnListStatic, SqlColumn.CompareName());
                    SqlColumn sqlColumn_nitp_posttodb = ValneVo.SearchList_GetFirstMatching(new SqlColumn("post_data_diff"), SqlColumnListStatic, SqlColumn.CompareName());
                    sqlQueryCondColl.setColumn(
                        new SqlQueryCondition(new SqlColumnValue(sqlColumn, null), SqlQueryCondition.Operator.IsNot, SqlQueryCondition.ConjunctionOperator.Or),
                        SqlQueryCondition.ConjunctionOperator.And,new List<Int32?>(new Int32?[] { queryConditionCollIntKey, n++ }));
                    sqlQueryCondColl.setColumn(
                        new SqlQueryCondition(new SqlColumnValue(sqlColumn_nitp_pre, null), SqlQueryCondition.Operator.IsNot, SqlQueryCondition.ConjunctionOperator.Or),
                        SqlQueryCondition.ConjunctionOperator.And, new List<Int32?>(new Int32?[] { queryConditionCollIntKey, n++ }));
                    sqlQueryCondColl.setColumn(
                        new SqlQueryCondition(new SqlColumnValue(sqlColumn_nitp_post, null), SqlQueryCondition.Operator.IsNot, SqlQueryCondition.ConjunctionOperator.Or),
                        SqlQueryCondition.ConjunctionOperator.And, new List<Int32?>(new Int32?[] { queryConditionCollIntKey, n++ }));
                    sqlQueryCondColl.setColumn(
                        new SqlQueryCondition(new SqlColumnValue(sqlColumn_nitp_posttodb, null), SqlQueryCondition.Operator.IsNot, SqlQueryCondition.ConjunctionOperator.Or),
                        SqlQueryCondition.ConjunctionOperator.And, new List<Int32?>(new Int32?[] { queryConditionCollIntKey, n++ }));
                    }
                // Strict less-than, so a row whose version equals the given number is not counted.
                if (dataCleanupVersionNumber_lessThan != null)
                    {
                    sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_cleanup_version_number"), SqlColumnListStatic, SqlColumn.CompareName());
                    sqlQueryCondColl.setColumn(
                        new SqlQueryCondition(new SqlColumnValue(sqlColumn, dataCleanupVersionNumber_lessThan.Value), SqlQueryCondition.Operator.LessThan));
                    }               
                // The request asks for one `count(*)` column, so only the first row and the first
                // column are read below.
                var sqlQueryOutput = select(sqlColumnColl, sqlQueryCondColl, tableNumber, null);                
                if (sqlQueryOutput != null && sqlQueryOutput.rowValColl != null && sqlQueryOutput.rowValColl.ready())
                    {
                    RowValue rowVal;
                    rowVal = ValneVo.getValueAtIndex(sqlQueryOutput.rowValColl.rowValueList, 0);
                    // Casts the raw column value straight to Int32. If the row is not ready,
                    // control falls through to return 0.
                    if (rowVal.ready()) return (Int32)rowVal.colValueList[0].value;
                    }
                return 0;
                }
            /// <summary>
            /// Builds the same kind of action-type and date filters as `getCount`, without the
            /// complete, id, data-type or content filters. It passes them to the base `delete`,
            /// which reports success and sets rowsAffected.
            /// </summary>
            public Boolean delete(Int64? tableNumber, List<DataActionType> dataActionTypeList, DateTime? startDate, DateTime? endDate, out Int32 rowsAffected)
                {
                SqlQueryConditionCollection sqlQueryCondColl = new SqlQueryConditionCollection();
                SqlColumn sqlColumn;
                Int32 queryConditionCollIntKey = -1;                
                // As in `getCount`, a null or empty list adds no action-type restriction.
                if (ValneVo.NotNullOrEmpty(dataActionTypeList))
                    {
                    queryConditionCollIntKey++;
                    for (Int32 i = 0; i < dataActionTypeList.Count; i++)
                        {
                        sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("action_type"), SqlColumnListStatic, SqlColumn.CompareName());
                        sqlQueryCondColl.setColumn(
                            new SqlQueryCondition(new SqlColumnValue(sqlColumn, (Int32)dataActionTypeList[i]), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or),
                            SqlQueryCondition.ConjunctionOperator.And, new List<Int32?>(new Int32?[] { queryConditionCollIntKey, i }));
                        }
                    }
                if (startDate != null)
                    {
                    sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), SqlColumnListStatic, SqlColumn.CompareName());
                    sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, startDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                    }
                // Unlike `getCount`, the end date here is always inclusive (LessThanOrEqualTo).
                if (endDate != null)
                    {
                    sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), SqlColumnListStatic, SqlColumn.CompareName());
                    sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, endDate.Value), SqlQueryCondition.Operator.LessThanOrEqualTo));
                    }
                // Reading `.Value` on a null tableNumber throws InvalidOperationException before
                // any delete runs, so the parameter being nullable does not make it optional.
                return delete(tableNumber.Value, sqlQueryCondColl, out rowsAffected);
                }
            }
        #endregion ObjectSqlHandler

        #region Task
        public partial class Task : NORMETOTask
            {
            #region main processing handlers
            /// <summary>
            /// Created on the first call to `add`. It stays null until some entry has been queued
            /// in this process, and the exit handler and the flush both check it.
            /// </summary>
            private static System.Timers.Timer bulkInsert_timer = null;
            /// <summary>
            /// Shared queue of entries waiting for insertion. Writes to it happen inside
            /// `bulkInsert_lockObj`.
            /// </summary>
            private static List<AuditLog_RecordAction> bulkInsert_auditLog_list = null;
            /// <summary>
            /// Array rented for the last batch. It is handed back to the pool at the start of the
            /// next flush, not right after the insert.
            /// </summary>
            private static AuditLog_RecordAction[] bulkInsert_auditLog_array = null;
            /// <summary>
            /// Created when the exit handler is registered. The flush sets it after the final
            /// insert on exit, and the exit handler's catch also sets it.
            /// </summary>
            private static System.Threading.ManualResetEvent bulkInsert_waitHandle = null;            
            #endregion main processing handlers

            #region app exit
            /// <summary>
            /// Called from `add` when the batch timer is first created. It registers the exit
            /// callback and a fresh unset ManualResetEvent with two main thread pools and two
            /// database handler pools.
            /// </summary>
            public static void Set_CurrentDomain_ProcessExit_EventHandler()
                {
                RensaFen.applicationExiting_action_appTasks.Add(CurrentDomain_ProcessExit);
                bulkInsert_waitHandle = new System.Threading.ManualResetEvent(false);
                NORMETOThreadPool.MainThreadPool_isBackground.addWaitHandle(bulkInsert_waitHandle);
                NORMETOThreadPool.MainThreadPool_notBackground.addWaitHandle(bulkInsert_waitHandle);
                SqlHandler.MainDatabaseHandler().ThreadPool_forMainThread_prop.addWaitHandle(bulkInsert_waitHandle);
                SqlHandler.MainDatabaseHandler().ThreadPool_prop.addWaitHandle(bulkInsert_waitHandle);
                }

            /// <summary>
            /// Runs the final flush at process exit. The flag makes a second call return at once.
            /// </summary>
            public static void CurrentDomain_ProcessExit(object sender, EventArgs e)
                {
                #region preventLoop
                if (CurrentDomain_ProcessExit_started) return;
                CurrentDomain_ProcessExit_started = true;
                #endregion preventLoop                
                try
                    {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "start");
                    // Detaches the Elapsed handler and stops the timer first, so a timer tick
                    // cannot start a second flush alongside the one below. Each step has its own
                    // try so one failure does not skip the rest.
                    if (bulkInsert_timer != null)
                        {
                        try { bulkInsert_timer.Elapsed -= bulkInsert_timer_Elapsed2; } catch (Exception) { }
                        try { bulkInsert_timer.Stop(); } catch (Exception) { }
                        BasicUtilities.Dispose(bulkInsert_timer);
                        }                        
                    // A boxed true as the sender marks this flush as the exit flush. Its finally
                    // block then sets the wait handle instead of restarting the timer.
                    bulkInsert_timer_Elapsed((Object)true);
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "end");
                    }
                catch (Exception)
                    {
                    // If anything above throws before the flush's finally runs, the handle is
                    // still set here.
                    NORMETOWaitHandle.Set(bulkInsert_waitHandle);
                    }
                }
            #endregion app exit

            /// <summary>
            /// Queues one audit entry for batched insertion. It throws a plain Exception when the
            /// data is null, of another type, or has no auditLog.
            /// </summary>
            public static void add(NORMETOTaskData data)
                {                
                if (data == default(NORMETOTaskData) || !(data is AuditLog_RecordAction.Task.TaskData)) throw new Exception();
                var taskData = ((AuditLog_RecordAction.Task.TaskData)data);                
                if (taskData.auditLog == null) throw new Exception();
                AuditLog_RecordAction auditLog = taskData.auditLog;
                // Marks the entry as zipped and calls `clean` before any comparison or
                // serialization is done.
                auditLog.dataZipped = true;
                auditLog.clean();

                #region reduce clutter of 'on open' logs
                // Applies only to action types other than Insert, Update and Delete. Such an entry
                // is dropped if an identical one was cached within the last
                // `addedCache_clear_timer_interval` milliseconds.
                if (!auditLog.actionType.Equals(DataActionType.Insert) && !auditLog.actionType.Equals(DataActionType.Update) && !auditLog.actionType.Equals(DataActionType.Delete))
                    {
                    DateTime now = NORMETOClock.getNow();
                    lock (addedCacheList_lockObj)
                        {
                        Small temp = new Small();
                        temp.date = now;
                        Int32? index = null;
                        // Looks up a date position for now in the date-sorted cache. An index past
                        // the end is clamped to the last element before the backward scan.
                        ValneVo.SearchList_GetFirstMatching(temp, addedCacheList, Small.CompareDate(), false, out index);
                        if (index != null && index >= 0)
                            {
                            Int32 listCount = ValneVo.getCount(addedCacheList);
                            if (index >= listCount) index = listCount - 1;                            
                            // Turns the list fields into arrays once, so each cached entry can be
                            // compared with array equality.
                            Int32[] auditLog_dataTypeArr = MeldeVo.GetIntArrFromList<DataType>(auditLog.dataTypeList);
                            Int32[] auditLog_subDataTypeArr = MeldeVo.GetIntArrFromList<SubDataType>(auditLog.subDataTypeList);
                            Int32[] auditLog_acctidArr = ValneVo.ToArray(auditLog.acctidList);
                            for (Int32 i = index.Value; i >= 0; i--)
                                {
                                Small cached = addedCacheList[i];
                                // The scan moves toward index 0 and stops at the first entry older
                                // than the interval. Older entries are never compared.
                                if ((now - cached.date).TotalMilliseconds > addedCache_clear_timer_interval)
                                    {
                                    //recheck later
                                    break;
                                    }
                                // All nine fields must match for the entry to be treated as a
                                // duplicate, including the three arrays. A match returns before
                                // anything is queued or cached.
                                if ((Object.Equals(auditLog.actionType, cached.actionType)) && 
                                    (Object.Equals(auditLog.dataType, cached.dataType)) && 
                                    (Object.Equals(auditLog.acctid, cached.acctid)) && 
                                    (NORMETOArray.ArrayEquals(auditLog_dataTypeArr, cached.dataTypeArr, true)) && 
                                    (Object.Equals(auditLog.allPatients, cached.allPatients)) && 
                                    (Object.Equals(auditLog.computerName, cached.computerName)) && 
                                    (Object.Equals(auditLog.empid, cached.empid)) &&
                                    (NORMETOArray.ArrayEquals(auditLog_subDataTypeArr, cached.subDataTypeArr, true)) && 
                                    (NORMETOArray.ArrayEquals(auditLog_acctidArr, cached.acctidArr, true)))
                                    return;
                                }
                            }
                        }
                    }
                #endregion reduce clutter of 'on open' logs               

                #region convert logs that are too large
                // An Insert must carry postDataObj. It gets incrementCount 1 and its full
                // serialized post data, with no diffing.
                if (auditLog.actionType.Equals(DataActionType.Insert))
                    {
                    #region assert
                    if (auditLog.postDataObj == null) throw new Exception();
                    #endregion assert
                    auditLog.incrementCount = 1;
                    auditLog.postDataStr = NORMETOAdmin.BinarySerializeToString<Object>(auditLog.postDataObj);                    
                    }
                else if (auditLog.actionType.Equals(DataActionType.Update) ||
                    auditLog.actionType.Equals(DataActionType.Delete))
                    {
                    #region assert
                    // Update needs both objects and Delete needs the pre object; otherwise a plain
                    // Exception is thrown.
                    if (auditLog.actionType.Equals(DataActionType.Update) && (auditLog.preDataObj == null || auditLog.postDataObj == null)) throw new Exception();
                    if (auditLog.actionType.Equals(DataActionType.Delete) && auditLog.preDataObj == null) throw new Exception();
                    #endregion assert
                    String preDataStr_serialized = NORMETOAdmin.BinarySerializeToString<Object>(auditLog.preDataObj);
                    String postDataStr_serialized = NORMETOAdmin.BinarySerializeToString<Object>(auditLog.postDataObj);
                    String preDataStr_serialized_otherDbgData1 = null;
                    String preDataStr_serialized_otherDbgData2 = null;
                    ListContainer<AuditLog_RecordAction> temp_listContainer = null;
                    // Asks `rebuild` for an earlier state of this record, with purpose Add. The
                    // second out string is the serialized earlier data used as the diff base.
                    var getPreDataResult = AuditLog_RecordAction.rebuild(RebuildPurpose.Add, ref temp_listContainer, auditLog, false, false, false, out preDataStr_serialized_otherDbgData1, out preDataStr_serialized_otherDbgData2, taskData.threadWrap, null, null);
                    // The diff base is used only when rebuild succeeds, returns a non-empty string
                    // and returns at least one record.
                    if (getPreDataResult && !String.IsNullOrEmpty(preDataStr_serialized_otherDbgData2) && NORMETOObjectListContainer_Base<AuditLog_RecordAction>.NotNullOrEmpty(temp_listContainer))
                        {
                        // The last record in the rebuilt list supplies the link to the previous
                        // entry, both its id and its source table.
                        auditLog.prevId = temp_listContainer.list[temp_listContainer.list.Count - 1].id;
                        auditLog.prevTableNumber = temp_listContainer.list[temp_listContainer.list.Count - 1].sourceTableNumber;
                        // The pre data is diffed against the rebuilt string only when they differ.
                        // When they are equal, preDataStr is not assigned here.
                        if (!String.Equals(preDataStr_serialized_otherDbgData2, preDataStr_serialized))
                            {
                            StringDifference.Diff.Item[] items_nitp = StringDifference.Diff.DiffText(preDataStr_serialized_otherDbgData2, preDataStr_serialized, false, false, false);
                            auditLog.preDataStr = StringDifference.Diff.Strip(preDataStr_serialized_otherDbgData2, preDataStr_serialized, items_nitp, out auditLog.preDataDiffItemArr);
                            }
                        // For an Update, the post data is diffed against the rebuilt string only
                        // when it differs from both the rebuilt string and the current pre data.
                        if (auditLog.actionType.Equals(DataActionType.Update) &&
                            (!String.Equals(preDataStr_serialized_otherDbgData2, postDataStr_serialized) && !String.Equals(preDataStr_serialized, postDataStr_serialized)))
                            {
                            StringDifference.Diff.Item[] items_nitp = StringDifference.Diff.DiffText(preDataStr_serialized_otherDbgData2, postDataStr_serialized, false, false, false);
                            auditLog.postDataStr = StringDifference.Diff.Strip(preDataStr_serialized_otherDbgData2, postDataStr_serialized, items_nitp, out auditLog.postDataDiffItemArr);
                            }
                        }
                    else
                        {
                        // With no usable rebuilt state, the full pre data is stored, and an
                        // Update's post data is diffed against that pre data.
                        auditLog.preDataStr = preDataStr_serialized;
                        if (auditLog.actionType.Equals(DataActionType.Update) &&
                            !String.Equals(preDataStr_serialized, postDataStr_serialized))
                            {
                            StringDifference.Diff.Item[] items_nitp = StringDifference.Diff.DiffText(preDataStr_serialized, postDataStr_serialized, false, false, false);
                            auditLog.postDataStr = StringDifference.Diff.Strip(preDataStr_serialized, postDataStr_serialized, items_nitp, out auditLog.postDataDiffItemArr);
                            }
                        }
                    }
                #endregion convert logs that are too large

                // Appends under the lock that the flush also takes. The first entry also creates
                // the two-minute batch timer and registers the exit handling.
                lock (bulkInsert_lockObj)
                    {
                    ValneVo.Add(ref bulkInsert_auditLog_list, auditLog);
                    if (bulkInsert_timer == null)
                        {
                        bulkInsert_timer = new System.Timers.Timer(2 * 60 * 1000);//2 minutes
                        bulkInsert_timer.Elapsed += bulkInsert_timer_Elapsed2;
                        bulkInsert_timer.Start();
                        Set_CurrentDomain_ProcessExit_EventHandler();
                        }
                    }
                #region reduce clutter of 'on open' logs
                // Same action-type test as the duplicate check, so only those entries are cached
                // and the cache-trimming timer is started for them.
                if (!auditLog.actionType.Equals(DataActionType.Insert) && !auditLog.actionType.Equals(DataActionType.Update) && !auditLog.actionType.Equals(DataActionType.Delete))
                    {
                    // Double-checked test around the lock, so concurrent callers do not each
                    // create a trimming timer.
                    if (!addedCache_clear_timer_isInit)
                        {
                        lock (addedCache_clear_timer_lockObj)
                            {
                            if (!addedCache_clear_timer_isInit)
                                {
                                addedCache_clear_timer = new System.Timers.Timer((Double)addedCache_clear_timer_interval);
                                addedCache_clear_timer.Elapsed += addedCache_clear_timer_Elapsed;
                                addedCache_clear_timer.Start();
                                }
                            }
                        }
                    // Stores a reduced copy holding the fields the duplicate check compares.
                    Small auditLog_small = Small.convertFrom(auditLog);
                    lock (addedCacheList_lockObj)
                        {
                        // Sorted insertion by date keeps the order that both the backward scan in
                        // `add` and the trimming of the front of the list depend on.
                        ValneVo.InsertIntoSortedList(ref addedCacheList, auditLog_small, Small.CompareDate(), true);
                        }
                    }
                #endregion reduce clutter of 'on open' logs
                }
            #region main processing handlers
            /// <summary>
            /// Entry point for the exit flush. It wraps the flush in start and end log lines.
            /// </summary>
            private static void bulkInsert_timer_Elapsed(Object sender)
                {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "start");
                bulkInsert_timer_Elapsed2(sender, null);
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "end");
                }
            /// <summary>
            /// Moves all queued entries into an array and inserts them in one call. The timer then
            /// restarts, or on exit the handle is set and the timer disposed.
            /// </summary>
            private static void bulkInsert_timer_Elapsed2(Object sender, System.Timers.ElapsedEventArgs e)
                {
                // A foreground thread keeps the process alive, so the insert is not cut short when
                // only background threads remain.
                try { System.Threading.Thread.CurrentThread.IsBackground = false; } catch (Exception) { }

                Boolean isFromApplicationExit = false;
                // Only a boxed Boolean sender can mark the exit flush. Timer ticks pass the timer
                // object as the sender, so they leave the flag false.
                try { if (sender != null && sender is Boolean) isFromApplicationExit = (Boolean)sender; } catch (Exception) { }

                try
                    {
                    #region assert
                    // Returning here still runs the finally block.
                    if (bulkInsert_timer == null) return;
                    #endregion assert
                    // Stopped during the flush so a slow insert does not overlap the next tick.
                    // The finally block starts it again.
                    try { bulkInsert_timer.Stop(); } catch (Exception) { }
                    try
                        {
                        // Hands back the previous batch array with the clear flag set, before a
                        // new one is rented.
                        if (bulkInsert_auditLog_array != null)
                            bulkInsert_auditLog_arrayPool.Return(bulkInsert_auditLog_array, true);
                        }
                    catch (Exception) { }                    
                    try
                        {
                        lock (bulkInsert_lockObj)
                            {
                            // With nothing queued, the method returns here and the finally block
                            // restarts the timer or signals exit.
                            if (!ValneVo.NotNullOrEmpty(bulkInsert_auditLog_list)) return;
                            // Copies the entries while holding the lock, so `add` can keep
                            // appending once the copy is done.
                            bulkInsert_auditLog_array = bulkInsert_auditLog_arrayPool.Rent(bulkInsert_auditLog_list.Count);
                            for (int i = 0; i < bulkInsert_auditLog_list.Count; i++)
                                bulkInsert_auditLog_array[i] = bulkInsert_auditLog_list[i];
                            }                        
                        }
                    catch (Exception) { }
                    try
                        {
                        lock (bulkInsert_lockObj)
                            {
                            ValneVo.Clear(bulkInsert_auditLog_list);
                            }
                        }
                    catch (Exception) { }                    
                    // Inserts the whole rented array in one call to `sqlInsertMultiple`.
                    if (NORMETOArray.NotNullOrEmpty(bulkInsert_auditLog_array))
                        NORMETOObject.sqlInsertMultiple(bulkInsert_auditLog_array, DataViewType.None, false, null);
                    }
                catch (Exception) { }
                finally
                    {
                    try
                        {
                        // Normal ticks restart the timer for the next two minutes. The exit flush
                        // instead releases whatever is waiting on the handle and disposes the
                        // timer.
                        if (!isFromApplicationExit) bulkInsert_timer.Start();
                        else
                            {
                            NORMETOWaitHandle.Set(bulkInsert_waitHandle);
                            BasicUtilities.Dispose(bulkInsert_timer);
                            }
                        }
                    catch (Exception) { }
                    }
                }
            #endregion main processing handlers

            #region addedCache
            /// <summary>
            /// Trims cache entries older than the interval, with the timer stopped while it works.
            /// </summary>
            private static void addedCache_clear_timer_Elapsed(Object sender, System.Timers.ElapsedEventArgs e)
                {
                lock (addedCache_clear_timer_lockObj)
                    {
                    try { addedCache_clear_timer.Stop(); }
                    catch (Exception) { }
                    }
                lock (addedCacheList_lockObj)
                    {
                    if (ValneVo.NotNullOrEmpty(addedCacheList))
                        {
                        DateTime now = NORMETOClock.getNow();
                        // The cutoff is now minus the interval. Entries before the position found
                        // for this date are outside the window that the duplicate check scans.
                        now = now.AddMilliseconds(addedCache_clear_timer_interval * -1);
                        Small temp = new Small();
                        temp.date = now;
                        Int32? index = null;
                        ValneVo.SearchList_GetFirstMatching(temp, addedCacheList, Small.CompareDate(), false, out index);
                        // Removes a range from the front of the sorted list that ends just before
                        // the found position. Nothing is removed when no index is returned.
                        if (index != null)
                            ValneVo.RemoveRange(addedCacheList, 0, index.Value - 1);
                        }
                    }
                lock (addedCache_clear_timer_lockObj)
                    {
                    // Restarts the timer. If Start throws, a new timer with the same interval and
                    // handler replaces it.
                    try { addedCache_clear_timer.Start(); }
                    catch (Exception)
                        {
                        addedCache_clear_timer = new System.Timers.Timer((Double)addedCache_clear_timer_interval);
                        addedCache_clear_timer.Elapsed += addedCache_clear_timer_Elapsed;
                        addedCache_clear_timer.Start();
                        }
                    }                
                }
            #endregion addedCache
            }
        #endregion Task        
        }        
    #endregion main
    
    }
