/*
 * Runs a multi-stage maintenance job over the numbered audit_log tables, driven by flags on the
 * TaskData passed to cleanup. It first makes sure each table carries a fixed set of indexes. Then,
 * as the flags choose, it strips bulky payloads from data rows and rewrites them zipped and
 * rehashed, deletes non-data rows and data rows inside a date range, and moves rows from later
 * tables into earlier ones before dropping trailing empty tables. Each stage fans its work out
 * through a queue-based Task sized by maxThreadCount, reports through one shared ProgressTracker,
 * and merges worker errors into taskData.errorTracker. It returns early on cancellation or a fatal
 * error.
 */
using static normeto.libs.NORMETOAdmin;
using normeto.libs.StringDifference;
using VelteRix;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;

namespace normeto.libs.AuditLog
{
    public partial class AuditLog_Utilities
    {
        public partial class Task : NORMETOTask
        {
            /// <summary>
            /// Entry point for the whole job; data must be a TaskData, otherwise a bare Exception
            /// is thrown. The stages run in a fixed order: indexes, removeExtraneousData,
            /// deleteNonDataRowsInDateRange, deleteDataRowsInDateRange,
            /// moveRowsBackAndDeleteEmtpyTables. Every early exit is a plain return with no value,
            /// so a caller learns of failure only through taskData.errorTracker and the log. A
            /// cancelled run leaves in place whatever the finished stages and workers already
            /// wrote.
            /// </summary>
            public static void cleanup(NORMETOTaskData data)
            {
                // str is reused for every log line in the method, including the lines built inside
                // the worker lambdas below, which capture this same local.
                string str = null;
                StringBuilder strb = null;

                if (data == null || !(data is TaskData)) throw new Exception();

                TaskData taskData = (TaskData)data;

                str = NORMETOStackTrace.getTypeAndMethodStr() + "[START]";
                NORMETOLog.printToLog(str);

                // A missing tracker is created here so that every later addStr and
                // combineFromOther call on taskData.errorTracker has an object to work on.
                if (taskData.errorTracker == null) taskData.errorTracker = new NORMETOErrorTracker();

                if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                // The first LoadingProgressCtrl found in ctrlList becomes the on-screen progress
                // target. With no such control, lpc stays null and the ProgressTracker is built
                // without one, but progTrack is still created and used for logging and counting
                // throughout the method.
                LoadingProgressCtrl lpc = null;
                if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
                {
                    foreach (var ctrl in taskData.ctrlList)
                    {
                        if (!(ctrl is LoadingProgressCtrl)) continue;
                        lpc = (LoadingProgressCtrl)ctrl;
                        break;
                    }
                }

                ProgressTracker progTrack = new ProgressTracker(lpc, 0);
                // initFromProgressTracker binds the control to the tracker and to the job's thread
                // wrapper, and it runs only when a control was found.
                if (lpc != null) lpc.initFromProgressTracker(progTrack, taskData.threadWrap);

                progTrack.addLog(str);

                if (ThreadWrapper.cancelled(taskData.threadWrap)) { return; }

                str = NORMETOStackTrace.getTypeAndMethodStr() + "adding indexes to AL tables to improve cleanup performance";
                NORMETOLog.printToLog(str);
                progTrack.addLog(str);

                // Index stage. The list of audit_log tables is read here, and a null or empty
                // result is recorded in the error tracker and ends the whole job, so none of the
                // flagged stages that follow run either.
                List<SqlTableWrapper> tableWrapList = SqlHandler.getTables("audit_log");
                if (!ValneVo.NotNullOrEmpty(tableWrapList))
                {
                    str = NORMETOStackTrace.getTypeAndMethodStr() + "Error: audit_log tables found";
                    NORMETOLog.printToLog(str, Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref taskData.errorTracker, str, true);
                    return;
                }

                // Each table becomes one queue item, so up to maxThreadCount tables receive their
                // indexes in parallel, while one worker handles the indexes of its own table one
                // after another.
                using (var bg = new Task(true))
                {
                    TaskData bgData = new TaskData(new NORMETOTaskData.TaskAction_QueueBased((taskData2, queueItem) =>
                    {
                        if (taskData2 == null || !(taskData2 is TaskData) || queueItem == null) throw new Exception();
                        if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;

                        // Every queue item in this stage carries a SqlTableWrapper at index 0 of
                        // argArr; a missing wrapper throws inside the worker.
                        SqlTableWrapper tableWrap = (SqlTableWrapper)NORMETOArray.getItemAtIndex(queueItem.argArr, 0);
                        if (tableWrap == null) throw new Exception();

                        str = NORMETOStackTrace.getTypeAndMethodStr() + "adding indexes for " + tableWrap.tableNameRaw;
                        NORMETOLog.printToLog(str);
                        progTrack.addLog(str);

                        // The table definition text comes from Admin.showCreateTable. If it is
                        // null or empty, the worker returns without adding indexes and without
                        // counting any progress for that table.
                        string showCreateTableStr = Admin.showCreateTable(tableWrap.tableNameRaw);
                        if (string.IsNullOrEmpty(showCreateTableStr)) return;
                        // The text is upper-cased so it can be matched against the upper-case KEY
                        // clauses below with plain Contains checks. A clause must match exactly,
                        // including column order and the index name, for an ALTER to be skipped,
                        // so an index with the same name but other columns is treated as absent.
                        showCreateTableStr = normeto.opti.utilities.NORMETOString.ToUpper(showCreateTableStr);

                        //add default indexes

                        if (!showCreateTableStr.Contains("KEY `INDEX_2` (`DATE`,`EMPID`,`ACCTID`)")) SqlHandler.MainDatabaseHandler().runUpdate("alter table " + tableWrap.tableNameRaw + " add index Index_2 (date, empid, acctid);");
                        // Cancellation is checked after every index, so a cancelled worker stops
                        // between ALTER statements and leaves the table with only the indexes
                        // already present.
                        if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;
                        // Progress advances once per index check whether or not an ALTER ran. With
                        // the seven increments after Index_2 through Index_8 and the final one
                        // after the closing log, each fully handled table contributes eight
                        // actions.
                        if (progTrack != null) progTrack.incrementAction();

                        if (!showCreateTableStr.Contains("KEY `INDEX_3` (`DATE`,`ACCTID`,`DATA_TYPE_ENUM`,`DATA_ID`)")) SqlHandler.MainDatabaseHandler().runUpdate("alter table " + tableWrap.tableNameRaw + " add index Index_3 (date, acctid, data_type_enum, data_id);");
                        if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;
                        if (progTrack != null) progTrack.incrementAction();

                        if (!showCreateTableStr.Contains("KEY `INDEX_4` (`DATE`,`ACCTID`,`DATA_TYPE_ENUM`,`DATA_DATE`)")) SqlHandler.MainDatabaseHandler().runUpdate("alter table " + tableWrap.tableNameRaw + " add index Index_4 (date, acctid, data_type_enum, data_date);");
                        if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;
                        if (progTrack != null) progTrack.incrementAction();

                        if (!showCreateTableStr.Contains("KEY `INDEX_5` (`ACCTID`,`DATA_TYPE_ENUM`)")) SqlHandler.MainDatabaseHandler().runUpdate("alter table " + tableWrap.tableNameRaw + " add index Index_5 (acctid, data_type_enum);");
                        if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;
                        if (progTrack != null) progTrack.incrementAction();

                        if (!showCreateTableStr.Contains("KEY `INDEX_6` (`COMPLETE`,`ACCTID`,`DATA_TYPE_ENUM`,`DATA_ID`,`DATA_ID_2`,`DATA_ID_3`,`DATA_DATE`,`ACTION_TYPE`,`INCREMENT_COUNT`,`DATE`)")) SqlHandler.MainDatabaseHandler().runUpdate("alter table " + tableWrap.tableNameRaw + " add index Index_6 (complete, acctid, data_type_enum, data_id, data_id_2, data_id_3, data_date, action_type, increment_count, date);");
                        if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;
                        if (progTrack != null) progTrack.incrementAction();

                        if (!showCreateTableStr.Contains("KEY `INDEX_7` (`DATE`,`ACTION_TYPE`)")) SqlHandler.MainDatabaseHandler().runUpdate("alter table " + tableWrap.tableNameRaw + " add index Index_7 (date, action_type);");
                        if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;
                        if (progTrack != null) progTrack.incrementAction();

                        if (!showCreateTableStr.Contains("KEY `INDEX_8` (`ACTION_TYPE`,`DATA_CLEANUP_VERSION_NUMBER`)")) SqlHandler.MainDatabaseHandler().runUpdate("alter table " + tableWrap.tableNameRaw + " add index Index_8 (action_type, data_cleanup_version_number);");
                        if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;
                        if (progTrack != null) progTrack.incrementAction();

                        // Index_9 covers prev_table_number, prev_id and increment_count, the same
                        // three columns the move stage filters on when it looks for later rows
                        // that point back at a moved row.
                        if (!showCreateTableStr.Contains("KEY `INDEX_9` (`PREV_TABLE_NUMBER`,`PREV_ID`,`INCREMENT_COUNT`)")) SqlHandler.MainDatabaseHandler().runUpdate("alter table " + tableWrap.tableNameRaw + " add index Index_9 (prev_table_number, prev_id, increment_count);");

                        str = NORMETOStackTrace.getTypeAndMethodStr() + "finished adding indexes for " + tableWrap.tableNameRaw;
                        NORMETOLog.printToLog(str);
                        progTrack.addLog(str);

                        // Reached only when no cancellation return fired above, and it supplies
                        // the eighth progress action for this table.
                        progTrack.incrementAction();
                    }));

                    // A fresh, unsignalled ManualResetEvent and a null stopped handle are passed
                    // by ref to runTask_queueBased; the same pair is created for most queues in
                    // this method.
                    WaitHandle cancelWaitHandle = new ManualResetEvent(false);
                    WaitHandle stoppedWaitHandle = null;

                    // Every queue in this method follows the same order: start the workers,
                    // enqueue the items, call stop_queueBased after the final enqueue, and only
                    // then call waitUntilComplete. The last argument to runTask_queueBased is the
                    // number of items about to be queued, here one per table.
                    bg.runTask_queueBased(bgData, QueueType.Queue, ref cancelWaitHandle, ref stoppedWaitHandle, taskData.maxThreadCount, null, null, tableWrapList.Count);
                    for (int i = 0; i < tableWrapList.Count; i++)
                    {
                        // A cancel during enqueueing returns straight out of the using block, so
                        // the queue is disposed with only some tables queued and without
                        // stop_queueBased or waitUntilComplete being called.
                        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                        SqlTableWrapper tableWrap = tableWrapList[i];
                        QueueItem queueItem = new QueueItem(new object[] { tableWrap });
                        bg.enqueueTask_queueBased(bgData, queueItem);
                    }

                    str = NORMETOStackTrace.getTypeAndMethodStr() + "waiting for queue based task to finish";
                    NORMETOLog.printToLog(str);
                    progTrack.addLog(str);
                    bg.stop_queueBased(false);

                    if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                    // waitUntilComplete is called only after stop_queueBased, and everything after
                    // it reads results the workers produced, such as bgData.errorTracker.
                    bg.waitUntilComplete(taskData, true, progTrack);

                    // Worker errors are collected in bgData.errorTracker; merging them into the
                    // job's tracker is what lets ContainsFatalError stop the later stages.
                    taskData.errorTracker.combineFromOther(bgData.errorTracker);

                    // The fatal check reads the merged job tracker, so a fatal error recorded
                    // before this stage also ends the job here; the printed detail comes only from
                    // bgData's tracker.
                    if (taskData.errorTracker.ContainsFatalError)
                    {
                        strb = new StringBuilder();
                        strb.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in queue based task").Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(bgData.errorTracker.print());
                        NORMETOLog.printToLog(strb.ToString(), Color.DarkRed);
                        return;
                    }

                    str = NORMETOStackTrace.getTypeAndMethodStr() + "finished adding indexes for AL tables";
                    NORMETOLog.printToLog(str);
                    progTrack.addLog(str);
                }

                if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                if (ThreadWrapper.cancelled(taskData.threadWrap)) { return; }

                // Stage 1 has two steps: a parallel count of matching rows per table to size the
                // progress display, then a paged loop that rewrites those rows with their bulky
                // payloads removed.
                if (taskData.removeExtraneousData)
                {
                    str = NORMETOStackTrace.getTypeAndMethodStr() + "1. removing extraneous data";
                    NORMETOLog.printToLog(str);
                    progTrack.addLog(str);

                    // The table list is fetched again rather than reused, so tables created or
                    // dropped since the index stage are seen here. The same refetch opens every
                    // later stage.
                    tableWrapList = SqlHandler.getTables("audit_log");
                    if (!ValneVo.NotNullOrEmpty(tableWrapList))
                    {
                        str = NORMETOStackTrace.getTypeAndMethodStr() + "1. Error: audit_log tables found";
                        NORMETOLog.printToLog(str, Color.DarkRed);
                        NORMETOErrorTracker.addStr(ref taskData.errorTracker, str, true);
                        return;
                    }

                    str = NORMETOStackTrace.getTypeAndMethodStr() + "1. retrieving total count of audit_log rows that will be cleaned";
                    NORMETOLog.printToLog(str);
                    progTrack.addLog(str);

                    int completeCount = 0;
                    int totalCount = 0;
                    // TotalActions is first set to one action per table for the counting step and
                    // is replaced with the row total once counting has finished.
                    progTrack.TotalActions = tableWrapList.Count;
                    {
                        // A single ObjectSqlHandler instance is captured by the counting lambda
                        // and shared by all counting workers.
                        var objSqlHandler = new AuditLog_RecordAction.ObjectSqlHandler<AuditLog_RecordAction>();

                        using (var bg = new Task(true))
                        {
                            TaskData bgData = new TaskData(new NORMETOTaskData.TaskAction_QueueBased((taskData2, queueItem) =>
                            {
                                if (taskData2 == null || !(taskData2 is TaskData) || queueItem == null) throw new Exception();
                                if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;

                                SqlTableWrapper tableWrap = (SqlTableWrapper)NORMETOArray.getItemAtIndex(queueItem.argArr, 0);
                                if (tableWrap == null) throw new Exception();

                                // Counts rows in one table whose action is Insert, Update or
                                // Delete and whose data type is one of the four payload types: HL7
                                // records, patient file data, patient photo data and insurance
                                // card data. Rows are also filtered on cleanup version
                                // LessThanOrEqualTo dataCleanupVersionNumber_current. These mirror
                                // the action, data type and version filters that select4 uses
                                // below, except that subrecords are excluded here.
                                int count = objSqlHandler.getCount(tableWrap.tableNumber.Value,
                                                                   auditLog_RecordSaveId: null,
                                                                   auditLog_RecordCollectionId: null,
                                                                   includeSubRecords: false,
                                                                   actionTypeList: new List<DataActionType>() { DataActionType.Insert, DataActionType.Update, DataActionType.Delete },
                                                                   dataTypeList: new List<DataType>() { DataType.Hl7Record, DataType.PatientFileData, DataType.PatientPhotoData, DataType.InsuranceCardData },
                                                                   date_left: null,
                                                                   date_right: null,
                                                                   @operator: SqlQueryCondition.Operator.LessThanOrEqualTo,
                                                                   match: true,
                                                                   dataCleanupVersionNumber: dataCleanupVersionNumber_current,
                                                                   threadWrap: taskData2.threadWrap);

                                // Interlocked.Add is used because several workers add into the
                                // same captured totalCount; the total is read only after
                                // waitUntilComplete has returned.
                                Interlocked.Add(ref totalCount, count);
                            }));

                            WaitHandle cancelWaitHandle = new ManualResetEvent(false);
                            WaitHandle stoppedWaitHandle = null;

                            bg.runTask_queueBased(bgData, QueueType.Queue, ref cancelWaitHandle, ref stoppedWaitHandle, taskData.maxThreadCount, null, null, tableWrapList.Count);
                            for (int i = 0; i < tableWrapList.Count; i++)
                            {
                                if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                                SqlTableWrapper tableWrap = tableWrapList[i];
                                QueueItem queueItem = new QueueItem(new object[] { tableWrap });
                                bg.enqueueTask_queueBased(bgData, queueItem);
                            }

                            str = NORMETOStackTrace.getTypeAndMethodStr() + "1. waiting for queue based task to finish";
                            NORMETOLog.printToLog(str);
                            progTrack.addLog(str);
                            bg.stop_queueBased(false);

                            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                            bg.waitUntilComplete(taskData, true, progTrack);

                            taskData.errorTracker.combineFromOther(bgData.errorTracker);

                            if (taskData.errorTracker.ContainsFatalError)
                            {
                                strb = new StringBuilder();
                                strb.Append(NORMETOStackTrace.getTypeAndMethodStr() + "1. fatal error encountered in queue based task").Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(bgData.errorTracker.print());
                                NORMETOLog.printToLog(strb.ToString(), Color.DarkRed);
                                return;
                            }
                        }

                        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                        // totalCount, the sum over all tables, is logged once and then becomes the
                        // progress total for the rewrite step.
                        str = NORMETOStackTrace.getTypeAndMethodStr() + "1. a total of " + totalCount.ToString() + " audit_log rows will be cleaned";
                        NORMETOLog.printToLog(str);
                        progTrack.addLog(str);

                        str = NORMETOStackTrace.getTypeAndMethodStr() + "1. removing extraneous data from audit_log rows";
                        NORMETOLog.printToLog(str);
                        progTrack.addLog(str);

                        // From here progress is measured in rows, and each fetched page later adds
                        // its full size through incrementAction.
                        progTrack.TotalActions = totalCount;

                        //for removing already processed in passes
                        object processedAlraList_lockObj = new object();
                        // inProcessAlra_idSorted_list holds the (table index, id) pairs of the
                        // rows that workers have claimed. It is kept sorted with
                        // CompareTableIndexAndId, guarded by processedAlraList_lockObj, added to
                        // before a worker starts writing, and touched again in the worker's
                        // finally block.
                        List<NORMETOObjectId> inProcessAlra_idSorted_list = null;

                        //for removing already processed in sets
                        object alreadyProcessedAlra_lockObj = new object();
                        // alreadyProcessedAlra_idSorted_list gathers every id handled during the
                        // current page and is reset to null at the top of each do-loop iteration.
                        // Both the producer loop and the workers consult it under
                        // alreadyProcessedAlra_lockObj.
                        List<NORMETOObjectId> alreadyProcessedAlra_idSorted_list = null;

                        //we don't want to print every single log, so we'll keep track of the time since the last log
                        Stopwatch progSw = new Stopwatch();
                        // progSw is tested without the lock for a cheap first check and then
                        // tested again under progSw_lockObj, so at most one worker logs and
                        // restarts it for each elapsed second.
                        object progSw_lockObj = new object();

                        // This unnamed Task only frames the block. Each page is run by a fresh bg2
                        // created inside the do loop, and all pages share the single bgData and
                        // its worker lambda, so the claim lists and counters above persist across
                        // pages.
                        using (new Task(true))
                        {
                            // Worker for one fetched row. It claims the row together with every
                            // row related to it, rebuilds each related set, strips the payloads,
                            // regenerates the set, writes it back zipped and rehashed, and then
                            // adds the related row count to completeCount.
                            TaskData bgData = new TaskData(new NORMETOTaskData.TaskAction_QueueBased((taskData2, queueItem) =>
                            {
                                if (taskData2 == null || !(taskData2 is TaskData) || queueItem == null) throw new Exception();

                                TaskData taskData3 = (TaskData)taskData2;
                                // Gives this queue item a fresh error tracker before anything can
                                // fail. taskData2 and taskData3 are the same object, so errors
                                // added through either name land in this tracker.
                                taskData3.errorTracker = new NORMETOErrorTracker();
                                if (ThreadWrapper.cancelled(taskData3.threadWrap)) return;

                                List<NORMETOObjectId> idList = null;
                                List<NORMETOObjectId> finallyList_processedIdList = null;

                                try
                                {
                                    // The producer queues exactly one AuditLog_RecordAction per
                                    // item, at index 0 of argArr.
                                    AuditLog_RecordAction alra = (AuditLog_RecordAction)NORMETOArray.getItemAtIndex(queueItem.argArr, 0);

                                    // With verify on, the row is checked before anything is
                                    // written and checked again after all its sets have been
                                    // rewritten. A failed first check records an error and leaves
                                    // the row unchanged.
                                    if (taskData.verify)
                                    {
                                        if (!alra.verify())
                                        {
                                            str = NORMETOStackTrace.getTypeAndMethodStr() + "1. Error: failed to verify (1): " + alra.ToString();
                                            NORMETOLog.printToLog(str, Color.DarkRed);
                                            NORMETOErrorTracker.addStr(ref taskData3.errorTracker, str, true);
                                            return;
                                        }
                                    }

                                    // idList is the list of rows tied to this one; it is the unit
                                    // that is claimed, skipped and counted in the steps below.
                                    idList = alra.getRelatedIdList();

                                    //remove what's been processed/is in process
                                    {
                                        // If any related row is already claimed by another worker,
                                        // the whole item is dropped and nothing is written.
                                        // Otherwise all of idList is claimed in one step under the
                                        // lock, so two workers cannot both pass this check for
                                        // overlapping related rows.
                                        lock (processedAlraList_lockObj)
                                        {
                                            foreach (NORMETOObjectId id in idList)
                                            {
                                                if (ValneVo.SearchList_GetFirstMatching(id, inProcessAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId()) != null)
                                                {
                                                    //one item within the RA is in process
                                                    return;
                                                }
                                            }

                                            ValneVo.InsertListIntoSortedList(ref inProcessAlra_idSorted_list, idList, NORMETOObjectId.CompareTableIndexAndId(), false);
                                        }

                                        //make sure we didn't miss any

                                        lock (alreadyProcessedAlra_lockObj)
                                        {
                                            // Second filter: if any related row was already
                                            // handled earlier in this page, the item is dropped.
                                            // Otherwise its ids are recorded so that the producer
                                            // and later workers skip them; these entries stay
                                            // until the next page resets the list.
                                            foreach (NORMETOObjectId id in idList)
                                            {
                                                if (ValneVo.SearchList_GetFirstMatching(id, alreadyProcessedAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId()) != null)
                                                {
                                                    //we found a close match, do not proceed
                                                    return;
                                                }
                                            }

                                            ValneVo.InsertListIntoSortedList(ref alreadyProcessedAlra_idSorted_list, idList, NORMETOObjectId.CompareTableIndexAndId(), false);
                                        }
                                    }

                                    // getRelatedSets groups the related rows into sets, and each
                                    // set is rebuilt and written on its own. The sets are walked
                                    // from the last one to the first.
                                    List<List<AuditLog_RecordAction>> set_list = alra.getRelatedSets();
                                    for (int i = set_list.Count - 1; i >= 0; i--)
                                    {
                                        List<AuditLog_RecordAction> list = set_list[i];

                                        // Each set is passed through BasicUtilities.cloneList
                                        // before rebuildSet, and the returned list replaces list
                                        // for the rest of this iteration.
                                        list = (List<AuditLog_RecordAction>)BasicUtilities.cloneList(list, true, false, true);
                                        // rebuildSet reports through the same worker tracker. When
                                        // it fails, the error is recorded and every row of the set
                                        // is still written, but only with
                                        // data_cleanup_version_number set to 1 and no payload
                                        // changes; the loop then moves on to the next set.
                                        if (!AuditLog_RecordAction.rebuildSet(list, true, taskData2.threadWrap, progTrack, ref taskData2.errorTracker))
                                        {
                                            str = NORMETOStackTrace.getTypeAndMethodStr() + "1b. Error: failed to rebuild set, target: " + alra.ToString();
                                            NORMETOLog.printToLog(str, Color.DarkRed);
                                            NORMETOErrorTracker.addStr(ref taskData2.errorTracker, str, true);

                                            for (int j = 0; j < list.Count; j++)
                                            {
                                                AuditLog_RecordAction item = list[j];

                                                SqlQueryConditionCollection updateConditions = new SqlQueryConditionCollection();
                                                updateConditions.disableAutoColumn = true;

                                                item.dataCleanupVersionNumber = 1;
                                                SqlColumn dataCleanupVersionNumber_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_cleanup_version_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(dataCleanupVersionNumber_col, item.dataCleanupVersionNumber)));

                                                // Cancellation is honoured only before the first row
                                                // of the set is written. From the second row onward
                                                // the loop finishes the set rather than leave it
                                                // partly updated, and the same rule applies in the
                                                // successful branch below.
                                                if (ThreadWrapper.cancelled(taskData3.threadWrap) && j == 0) return; //we've not done anything yet that needs a complete, so just return

                                                if (!item.sqlUpdate<AuditLog_RecordAction>(updateConditions, null, false, false))
                                                {
                                                    str = NORMETOStackTrace.getTypeAndMethodStr() + "1. Error: failed to update: " + item.ToString();
                                                    NORMETOLog.printToLog(str, Color.DarkRed);
                                                    NORMETOErrorTracker.addStr(ref taskData3.errorTracker, str, true);
                                                    return;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Successful rebuild: the set's payloads are stripped,
                                            // the set is regenerated, and each row is written back
                                            // with its full column set.
                                            if (ThreadWrapper.cancelled(taskData2.threadWrap)) { return; }
                                            for (int k = 0; k < list.Count; k++)
                                            {
                                                if (ThreadWrapper.cancelled(taskData3.threadWrap)) { return; }

                                                AuditLog_RecordAction item = list[k];
                                                // For HL7 records the message list is dropped, and
                                                // for the three file-like types the raw file bytes
                                                // are dropped, on both the before and after objects.
                                                // Other data types pass through untouched, and the
                                                // casts rely on preDataObj and postDataObj holding
                                                // the type that matches dataType.
                                                if (item.dataType.Equals(DataType.Hl7Record))
                                                {
                                                    if (item.preDataObj != null)
                                                    {
                                                        hl7_record hl7Record = (hl7_record)item.preDataObj;
                                                        hl7Record.msgList = null;
                                                    }

                                                    if (item.postDataObj != null)
                                                    {
                                                        hl7_record hl7Record = (hl7_record)item.postDataObj;
                                                        hl7Record.msgList = null;
                                                    }
                                                }
                                                else if (item.dataType.Equals(DataType.PatientFileData) || item.dataType.Equals(DataType.PatientPhotoData) || item.dataType.Equals(DataType.InsuranceCardData))
                                                {
                                                    if (item.preDataObj != null)
                                                    {
                                                        FileData fileData = (FileData)item.preDataObj;
                                                        fileData.data = null;
                                                    }

                                                    if (item.postDataObj != null)
                                                    {
                                                        FileData fileData = (FileData)item.postDataObj;
                                                        fileData.data = null;
                                                    }
                                                }
                                            }

                                            if (ThreadWrapper.cancelled(taskData3.threadWrap)) { return; }

                                            // regenerateDataForSet runs on the stripped objects,
                                            // before the write loop reads preDataStr, postDataStr
                                            // and the two diff arrays of each row.
                                            AuditLog_RecordAction.regenerateDataForSet(list);

                                            if (ThreadWrapper.cancelled(taskData3.threadWrap)) { return; }

                                            for (int j = 0; j < list.Count; j++)
                                            {
                                                AuditLog_RecordAction item = list[j];

                                                SqlQueryConditionCollection updateConditions = new SqlQueryConditionCollection();
                                                updateConditions.disableAutoColumn = true;

                                                // Each row is written with
                                                // data_cleanup_version_number 1, its increment_count
                                                // and previous-row pointers, data_zipped true, the
                                                // four payload columns and a new hash. The in-memory
                                                // fields are changed first, so the hash generated
                                                // further down reflects them.
                                                item.dataCleanupVersionNumber = 1;
                                                SqlColumn dataCleanupVersionNumber_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_cleanup_version_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(dataCleanupVersionNumber_col, item.dataCleanupVersionNumber)));

                                                SqlColumn incrementCount_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("increment_count"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(incrementCount_col, item.incrementCount)));

                                                SqlColumn prevTableNumber_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_table_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(prevTableNumber_col, item.prevTableNumber)));

                                                SqlColumn prevId_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(prevId_col, item.prevId)));

                                                SqlColumn dataZipped_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_zipped"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                item.dataZipped = true;
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(dataZipped_col, item.dataZipped)));

                                                // Null or empty pre data is stored as a null column
                                                // rather than as zipped empty text, and post data
                                                // follows the same rule below.
                                                byte[] preDataZippedValue = null;
                                                if (!string.IsNullOrEmpty(item.preDataStr)) preDataZippedValue = CNIGZip.Zip(item.preDataStr);
                                                SqlColumn preData_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_data"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(preData_col, preDataZippedValue)));

                                                // The diff columns hold text: the diff items are
                                                // serialised with Diff.Item.ToString, zipped with
                                                // CNIGZip.Zip and turned back into a string by
                                                // ByteArrayToStr. pre_data and post_data, by
                                                // contrast, receive the zipped bytes directly, and a
                                                // null or empty diff array writes null.
                                                string preDataDiffStr = null;
                                                if (NORMETOArray.NotNullOrEmpty(item.preDataDiffItemArr))
                                                {
                                                    preDataDiffStr = Diff.Item.ToString(item.preDataDiffItemArr);
                                                    byte[] zip = CNIGZip.Zip(preDataDiffStr);
                                                    preDataDiffStr = NORMETOAdmin.ByteArrayToStr(zip);
                                                }
                                                SqlColumn preDataDiff_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_data_diff"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(preDataDiff_col, preDataDiffStr)));

                                                byte[] postDataZippedValue = null;
                                                if (!string.IsNullOrEmpty(item.postDataStr)) postDataZippedValue = CNIGZip.Zip(item.postDataStr);
                                                SqlColumn postData_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("post_data"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(postData_col, postDataZippedValue)));

                                                string postDataDiffStr = null;
                                                if (NORMETOArray.NotNullOrEmpty(item.postDataDiffItemArr))
                                                {
                                                    postDataDiffStr = Diff.Item.ToString(item.postDataDiffItemArr);
                                                    byte[] zip = CNIGZip.Zip(postDataDiffStr);
                                                    postDataDiffStr = NORMETOAdmin.ByteArrayToStr(zip);
                                                }
                                                SqlColumn postDataDiff_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("post_data_diff"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(postDataDiff_col, postDataDiffStr)));

                                                SqlColumn hash_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("hash"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                // The hash is generated from the item after all the
                                                // field changes above and is written into item.hash
                                                // through the out parameter before it joins the
                                                // update. A failure records an error and abandons
                                                // the remaining rows and sets of this item, with the
                                                // earlier rows of this set already written.
                                                if (!item.generateEncryptedHash(false, out item.hash))
                                                {
                                                    str = NORMETOStackTrace.getTypeAndMethodStr() + "1. Error: failed to generate hash: " + item.ToString();
                                                    NORMETOLog.printToLog(str, Color.DarkRed);
                                                    progTrack.addLog(str);
                                                    NORMETOErrorTracker.addStr(ref taskData3.errorTracker, str, true);
                                                    return;
                                                }
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(hash_col, item.hash)));

                                                // The same cancellation rule as in the failure
                                                // branch: a cancel is acted on only before the first
                                                // row of the set has been written.
                                                if (ThreadWrapper.cancelled(taskData3.threadWrap) && j == 0) return; //we've not done anything yet that needs a complete, so just return

                                                // checkHashIntegrity runs on the in-memory item
                                                // before the update, so a row whose new hash does
                                                // not pass is never written.
                                                if (!item.checkHashIntegrity())
                                                {
                                                    str = NORMETOStackTrace.getTypeAndMethodStr() + "1. Error: failed to check hash integrity (5): " + item.ToString();
                                                    NORMETOLog.printToLog(str, Color.DarkRed);
                                                    NORMETOErrorTracker.addStr(ref taskData3.errorTracker, str, true);
                                                    return;
                                                }

                                                // finallyList_processedIdList is local to this queue
                                                // item and sorted by (table, id). A row that appears
                                                // in more than one set is written only the first
                                                // time it is met, and because the sets are walked in
                                                // reverse, that is the version from the later set.
                                                NORMETOObjectId objId = new NORMETOObjectId(item.sourceTableNumber, item.id.Value);
                                                if (ValneVo.SearchList_GetFirstMatching(objId, finallyList_processedIdList, NORMETOObjectId.CompareTableIndexAndId()) == null)
                                                {
                                                    if (!item.sqlUpdate<AuditLog_RecordAction>(updateConditions, null, false, false))
                                                    {
                                                        str = NORMETOStackTrace.getTypeAndMethodStr() + "1. Error: failed to update: " + item.ToString();
                                                        NORMETOLog.printToLog(str, Color.DarkRed);
                                                        NORMETOErrorTracker.addStr(ref taskData3.errorTracker, str, true);
                                                        return;
                                                    }

                                                    ValneVo.InsertIntoSortedList(ref finallyList_processedIdList, objId, NORMETOObjectId.CompareTableIndexAndId());
                                                }
                                            }
                                        }
                                    }

                                    // The closing verify is skipped if a cancellation is seen once
                                    // every set has been written.
                                    if (ThreadWrapper.cancelled(taskData3.threadWrap)) return;
                                    if (taskData.verify)
                                    {
                                        if (!alra.verify())
                                        {
                                            str = NORMETOStackTrace.getTypeAndMethodStr() + "1. Error: failed to verify (2): " + alra.ToString();
                                            NORMETOLog.printToLog(str, Color.DarkRed);
                                            NORMETOErrorTracker.addStr(ref taskData3.errorTracker, str, true);
                                            return;
                                        }
                                    }

                                    // completeCount grows by the number of related rows rather
                                    // than by one, which matches the row-based total it is logged
                                    // against.
                                    Interlocked.Add(ref completeCount, ValneVo.getCount(idList));
                                    // Cheap unlocked test first; the test is repeated under the
                                    // lock so that two workers that both saw at least 1000 ms do
                                    // not both log.
                                    if (progSw.ElapsedMilliseconds >= 1000)
                                    {
                                        lock (progSw_lockObj)
                                        {
                                            if (progSw.ElapsedMilliseconds >= 1000)
                                            {
                                                str = NORMETOStackTrace.getTypeAndMethodStr() + "1. " + completeCount.ToString() + " out of " + totalCount.ToString() + " rows complete";
                                                NORMETOLog.printToLog(str);
                                                progTrack.addLog(str);

                                                progSw.Restart();
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    // The finally block runs on every exit from the try, including
                                    // the early returns above, and calls RemoveAllMatching for
                                    // this item's idList and the in-process list under the same
                                    // lock that guards the claims.
                                    lock (processedAlraList_lockObj)
                                    {
                                        ValneVo.RemoveAllMatching(inProcessAlra_idSorted_list, idList, NORMETOObjectId.CompareTableIndexAndId());
                                    }
                                }
                            }));

                            // Paging loop: each iteration fetches one page of matching rows
                            // (page_size 100), queues those not yet handled in the round, and
                            // waits for all of them before fetching again. The loop ends only when
                            // select4 finds no rows, on cancellation, on a fatal error, or when
                            // RensaFen.ApplicationEnding is set.
                            do
                            {
                                // Reset per page, so only ids handled within the current page
                                // cause rows to be skipped.
                                alreadyProcessedAlra_idSorted_list = null;

                                WaitHandle cancelWaitHandle = new ManualResetEvent(false);
                                WaitHandle stoppedWaitHandle = null;

                                using (Task bg2 = new Task(true))
                                {
                                    // Unlike the counting steps, the last argument here is
                                    // totalCount rather than the number of rows in the page.
                                    bg2.runTask_queueBased(bgData, QueueType.Queue, ref cancelWaitHandle, ref stoppedWaitHandle, taskData.maxThreadCount, null, null, totalCount);

                                    // The stopwatch restarts with each page, so the first progress
                                    // line of a page comes at least a second after the page
                                    // begins.
                                    progSw.Restart();

                                    if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                                    AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> container = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                                    // select4 uses the same action, data type and version filters
                                    // as the count above, but includes subrecords, and it returns
                                    // one page.
                                    container.select4(auditLog_RecordSaveId: null,
                                                      date_left: null,
                                                      date_right: null,
                                                      actionTypeList: new List<DataActionType>() { DataActionType.Insert, DataActionType.Update, DataActionType.Delete },
                                                      dataTypeList: new List<DataType>() { DataType.Hl7Record, DataType.PatientFileData, DataType.PatientPhotoData, DataType.InsuranceCardData },
                                                      dataDate_left: null,
                                                      dataDate_right: null,
                                                      dataCleanupVersionNumbers_operator: SqlQueryCondition.Operator.LessThanOrEqualTo,
                                                      already_processed: null,
                                                      dataCleanupVersionNumber: dataCleanupVersionNumber_current,
                                                      includeSubRecords: true,
                                                      page_size: 100,
                                                      threadWrap: data.threadWrap);
                                    if (!AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.NotNullOrEmpty(container))
                                    {
                                        str = NORMETOStackTrace.getTypeAndMethodStr() + "1. Warning: no more rows found that require removal of extrenuous data, moving on to next step";
                                        NORMETOLog.printToLog(str, Color.DarkGoldenrod);
                                        progTrack.addLog(str);
                                        break;
                                    }
                                    for (int i = 0; i < container.list.Count; i++)
                                    {
                                        // data and taskData are the same object, so
                                        // data.threadWrap is the job's own thread wrapper.
                                        if (ThreadWrapper.cancelled(data.threadWrap)) return;

                                        NORMETOObjectId newOrExistingId = new NORMETOObjectId(container.list[i].sourceTableNumber, container.list[i].id.Value);
                                        lock (alreadyProcessedAlra_lockObj)
                                        {
                                            // Workers are already running while the page is
                                            // enqueued, and they record the ids they handle, so a
                                            // row already covered by an earlier item's related set
                                            // can be skipped here instead of being queued.
                                            if (ValneVo.SearchList_GetFirstMatching(newOrExistingId, alreadyProcessedAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId()) != null)
                                            {
                                                continue;
                                            }
                                        }

                                        QueueItem queueItem = new QueueItem(new object[] { (AuditLog_RecordAction)container.list[i] });
                                        bg2.enqueueTask_queueBased(bgData, queueItem);
                                    }

                                    // Progress advances by the full page size, including the rows
                                    // that were skipped above.
                                    progTrack.incrementAction(container.list.Count);

                                    bg2.stop_queueBased(false);

                                    if (ThreadWrapper.cancelled(data.threadWrap)) return;
                                    bg2.waitUntilComplete(taskData, true, progTrack);
                                }

                                if (ThreadWrapper.cancelled(data.threadWrap))
                                {
                                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "1. cancelled, stopping");
                                    return;
                                }

                                // Errors are merged after every page; the fatal check reads
                                // bgData's tracker directly, so a fatal error in any page ends the
                                // job once that page completes.
                                taskData.errorTracker.combineFromOther(bgData.errorTracker);

                                if (bgData.errorTracker.ContainsFatalError)
                                {
                                    strb = new StringBuilder();
                                    strb.Append(NORMETOStackTrace.getTypeAndMethodStr() + "1. fatal error encountered in queue based task").Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(bgData.errorTracker.print());
                                    NORMETOLog.printToLog(strb.ToString(), Color.DarkRed);
                                    return;
                                }

                            } while (!RensaFen.ApplicationEnding);

                            // completeCount sums the related rows handled across all pages, so it
                            // can differ from the totalCount found during counting.
                            str = NORMETOStackTrace.getTypeAndMethodStr() + "1. " + completeCount.ToString() + " total data rows cleaned";
                            NORMETOLog.printToLog(str);
                            progTrack.addLog(str);
                        }

                        str = NORMETOStackTrace.getTypeAndMethodStr() + "1. finished removing extraneous data from audit_log tables";
                        NORMETOLog.printToLog(str);
                        progTrack.addLog(str);
                    }
                }

                if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                // Stage 2a deletes, table by table and in parallel, rows whose action type is
                // Copy, None, Print, Query or View, using deleteStartDateTime and
                // deleteEndDateTime as the range passed to the delete call.
                if (taskData.deleteNonDataRowsInDateRange)
                {
                    str = NORMETOStackTrace.getTypeAndMethodStr() + "2a. deleting non-data audit_log rows in date range";
                    NORMETOLog.printToLog(str);
                    progTrack.addLog(str);

                    tableWrapList = SqlHandler.getTables("audit_log");
                    if (!ValneVo.NotNullOrEmpty(tableWrapList))
                    {
                        str = NORMETOStackTrace.getTypeAndMethodStr() + "2a. Error: no audit_log tables found";
                        NORMETOLog.printToLog(str, Color.DarkRed);
                        NORMETOErrorTracker.addStr(ref taskData.errorTracker, str, true);
                        return;
                    }

                    int totalCount = 0;
                    using (var bg = new Task(true))
                    {
                        TaskData bgData = new TaskData(new NORMETOTaskData.TaskAction_QueueBased((taskData2, queueItem) =>
                        {
                            if (taskData2 == null || !(taskData2 is TaskData) || queueItem == null) throw new Exception();
                            if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;

                            SqlTableWrapper tableWrap = (SqlTableWrapper)NORMETOArray.getItemAtIndex(queueItem.argArr, 0);
                            if (tableWrap == null) throw new Exception();

                            int count = 0;
                            {
                                var objSqlHandler = new AuditLog_RecordAction.ObjectSqlHandler<AuditLog_RecordAction>();
                                objSqlHandler.delete(tableWrap.tableNumber.Value,
                                                     new List<DataActionType>() { DataActionType.Copy, DataActionType.None, DataActionType.Print, DataActionType.Query, DataActionType.View },
                                                     taskData.deleteStartDateTime, taskData.deleteEndDateTime, out count);
                            }

                            // count is the number of rows the delete reported through its out
                            // parameter. totalCount is only added to and logged, and nothing else
                            // depends on it.
                            Interlocked.Add(ref totalCount, count);

                            str = NORMETOStackTrace.getTypeAndMethodStr() + "2a. " + count.ToString() + " rows deleted from " + tableWrap.tableNameRaw;
                            NORMETOLog.printToLog(str);
                            progTrack.addLog(str);
                        }));

                        WaitHandle cancelWaitHandle = new ManualResetEvent(false);
                        WaitHandle stoppedWaitHandle = null;

                        bg.runTask_queueBased(bgData, QueueType.Queue, ref cancelWaitHandle, ref stoppedWaitHandle, taskData.maxThreadCount, null, null, tableWrapList.Count);
                        for (int i = 0; i < tableWrapList.Count; i++)
                        {
                            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                            SqlTableWrapper tableWrap = tableWrapList[i];
                            QueueItem queueItem = new QueueItem(new object[] { tableWrap });
                            bg.enqueueTask_queueBased(bgData, queueItem);
                        }

                        str = NORMETOStackTrace.getTypeAndMethodStr() + "2a. waiting for queue based task to finish";
                        NORMETOLog.printToLog(str);
                        progTrack.addLog(str);
                        bg.stop_queueBased(false);

                        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                        bg.waitUntilComplete(taskData, true, progTrack);

                        // The deleted total is logged before the fatal check, so a run that fails
                        // in this stage still reports how many rows were removed.
                        taskData.errorTracker.combineFromOther(bgData.errorTracker);

                        str = NORMETOStackTrace.getTypeAndMethodStr() + "2a. " + totalCount.ToString() + " total rows deleted";
                        NORMETOLog.printToLog(str);
                        progTrack.addLog(str);

                        if (taskData.errorTracker.ContainsFatalError)
                        {
                            strb = new StringBuilder();
                            strb.Append(NORMETOStackTrace.getTypeAndMethodStr() + "2a. fatal error encountered in queue based task").Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(bgData.errorTracker.print());
                            NORMETOLog.printToLog(strb.ToString(), Color.DarkRed);
                            return;
                        }
                    }
                }

                if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                // Stage 2b removes Insert, Update and Delete rows dated inside the range. Because
                // rows belong to linked sets, each set is rebuilt, its rows outside the range are
                // regenerated and written back, and only then are the rows inside the range
                // deleted.
                if (taskData.deleteDataRowsInDateRange)
                {
                    str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. deleting data audit_log rows in date range";
                    NORMETOLog.printToLog(str);
                    progTrack.addLog(str);

                    tableWrapList = SqlHandler.getTables("audit_log");
                    if (!ValneVo.NotNullOrEmpty(tableWrapList))
                    {
                        str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. Error: audit_log tables found";
                        NORMETOLog.printToLog(str, Color.DarkRed);
                        progTrack.addLog(str);
                        NORMETOErrorTracker.addStr(ref taskData.errorTracker, str, true);
                        return;
                    }

                    str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. retrieving total count of data audit_log rows that will be deleted";
                    NORMETOLog.printToLog(str);
                    progTrack.addLog(str);

                    int totalCount = 0;
                    progTrack.TotalActions = tableWrapList.Count;
                    {
                        var objSqlHandler = new AuditLog_RecordAction.ObjectSqlHandler<AuditLog_RecordAction>();

                        using (var bg = new Task(true))
                        {
                            TaskData bgData = new TaskData(new NORMETOTaskData.TaskAction_QueueBased((taskData2, queueItem) =>
                            {
                                if (taskData2 == null || !(taskData2 is TaskData) || queueItem == null) throw new Exception();
                                if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;

                                SqlTableWrapper tableWrap = (SqlTableWrapper)NORMETOArray.getItemAtIndex(queueItem.argArr, 0);
                                if (tableWrap == null) throw new Exception();

                                // Counts the rows by action type and by the job's date range;
                                // dataTypeList and dataCleanupVersionNumber are passed as null
                                // here, whereas stage 1 passes specific values for both.
                                int count = objSqlHandler.getCount(tableWrap.tableNumber.Value,
                                                                   auditLog_RecordSaveId: null,
                                                                   auditLog_RecordCollectionId: null,
                                                                   includeSubRecords: false,
                                                                   actionTypeList: new List<DataActionType>() { DataActionType.Insert, DataActionType.Update, DataActionType.Delete },
                                                                   dataTypeList: null,
                                                                   date_left: taskData.deleteStartDateTime,
                                                                   date_right: taskData.deleteEndDateTime,
                                                                   @operator: SqlQueryCondition.Operator.LessThanOrEqualTo,
                                                                   match: true,
                                                                   dataCleanupVersionNumber: null,
                                                                   threadWrap: taskData2.threadWrap);

                                Interlocked.Add(ref totalCount, count);
                            }));

                            WaitHandle cancelWaitHandle = new ManualResetEvent(false);
                            WaitHandle stoppedWaitHandle = null;

                            bg.runTask_queueBased(bgData, QueueType.Queue, ref cancelWaitHandle, ref stoppedWaitHandle, taskData.maxThreadCount, null, null, tableWrapList.Count);
                            for (int i = 0; i < tableWrapList.Count; i++)
                            {
                                if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                                SqlTableWrapper tableWrap = tableWrapList[i];
                                QueueItem queueItem = new QueueItem(new object[] { tableWrap });
                                bg.enqueueTask_queueBased(bgData, queueItem);
                            }

                            str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. waiting for queue based task to finish";
                            NORMETOLog.printToLog(str);
                            progTrack.addLog(str);
                            bg.stop_queueBased(false);

                            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                            bg.waitUntilComplete(taskData, true, progTrack);

                            str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. " + totalCount.ToString() + " total data rows to be deleted";
                            NORMETOLog.printToLog(str);
                            progTrack.addLog(str);

                            taskData.errorTracker.combineFromOther(bgData.errorTracker);

                            if (taskData.errorTracker.ContainsFatalError)
                            {
                                strb = new StringBuilder();
                                strb.Append(NORMETOStackTrace.getTypeAndMethodStr() + "2b. fatal error encountered in queue based task").Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(bgData.errorTracker.print());
                                NORMETOLog.printToLog(strb.ToString(), Color.DarkRed);
                                return;
                            }
                        }

                        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                        str = NORMETOStackTrace.getTypeAndMethodStr() + "deleting data rows in date range";
                        NORMETOLog.printToLog(str);
                        progTrack.addLog(str);

                        int completeCount = 0;
                        // Progress switches from one action per table to the row total counted
                        // above.
                        progTrack.TotalActions = totalCount;

                        //for removing already processed in passes
                        object processedAlraList_lockObj = new object();
                        // The same two claim lists and stopwatch arrangement as stage 1, declared
                        // again so that this stage starts with empty lists.
                        List<NORMETOObjectId> inProcessAlra_idSorted_list = null;

                        //for removing already processed in sets
                        object alreadyProcessedAlra_lockObj = new object();
                        List<NORMETOObjectId> alreadyProcessedAlra_idSorted_list = null;

                        //we don't want to print every single log, so we'll keep track of the time since the last log
                        Stopwatch progSw = new Stopwatch();
                        object progSw_lockObj = new object();

                        using (new Task(true))
                        {
                            // Worker for one fetched row. It claims the related rows, splits every
                            // related set into rows to keep and rows to delete, rewrites the rows
                            // it keeps and then deletes the others.
                            TaskData bgData = new TaskData(new NORMETOTaskData.TaskAction_QueueBased((taskData2, queueItem) =>
                            {
                                if (taskData2 == null || !(taskData2 is TaskData) || queueItem == null) throw new Exception();
                                if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;

                                // The tracker is replaced only after the first cancellation check,
                                // so a cancelled item leaves the previous tracker in place.
                                taskData2.errorTracker = new NORMETOErrorTracker();

                                AuditLog_RecordAction alra = (AuditLog_RecordAction)NORMETOArray.getItemAtIndex(queueItem.argArr, 0);
                                // A null row in the queue item throws inside the worker.
                                if (alra == null) { throw new Exception(); }

                                if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;

                                List<NORMETOObjectId> idList_original = null;
                                List<NORMETOObjectId> idList_processedIdList = null;
                                // deleteList is declared once per queue item and kept sorted by
                                // id. It accumulates across all sets of the item, and
                                // idList_processedIdList keeps a row collected from more than one
                                // set from being deleted twice.
                                List<AuditLog_RecordAction> deleteList = null;

                                try
                                {
                                    idList_original = alra.getRelatedIdList();

                                    //remove what's been processed/is in process
                                    {
                                        // A claim works the same way as in stage 1: the whole item
                                        // is dropped if any related row is in process, otherwise
                                        // every related id is claimed under the lock.
                                        lock (processedAlraList_lockObj)
                                        {
                                            foreach (NORMETOObjectId id in idList_original)
                                            {
                                                if (ValneVo.SearchList_GetFirstMatching(id, inProcessAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId()) != null)
                                                {
                                                    return;
                                                }
                                            }

                                            ValneVo.InsertListIntoSortedList(ref inProcessAlra_idSorted_list, idList_original, NORMETOObjectId.CompareTableIndexAndId(), false);
                                        }

                                        //make sure we didn't miss any

                                        lock (alreadyProcessedAlra_lockObj)
                                        {
                                            // Rows already handled in this page drop the item.
                                            // Otherwise the ids are recorded here until the page
                                            // loop resets the list.
                                            foreach (NORMETOObjectId id in idList_original)
                                            {
                                                if (ValneVo.SearchList_GetFirstMatching(id, alreadyProcessedAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId()) != null)
                                                {
                                                    //we found a close match, do not proceed
                                                    return;
                                                }
                                            }

                                            ValneVo.InsertListIntoSortedList(ref alreadyProcessedAlra_idSorted_list, idList_original, NORMETOObjectId.CompareTableIndexAndId(), false);
                                        }
                                    }

                                    List<List<AuditLog_RecordAction>> alraList_set_list = alra.getRelatedSets();
                                    for (int i = alraList_set_list.Count - 1; i >= 0; i--)
                                    {
                                        List<AuditLog_RecordAction> list = alraList_set_list[i];

                                        list = (List<AuditLog_RecordAction>)BasicUtilities.cloneList(list, true, false, true);
                                        // Unlike stage 1, a failed rebuild records an error and
                                        // abandons the item without writing anything for this set.
                                        if (!AuditLog_RecordAction.rebuildSet(list, true, taskData2.threadWrap, progTrack, ref taskData2.errorTracker))
                                        {
                                            str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. Error: failed to rebuild set, target: " + alra.ToString();
                                            NORMETOLog.printToLog(str, Color.DarkRed);
                                            NORMETOErrorTracker.addStr(ref taskData2.errorTracker, str, true);
                                            return;
                                        }

                                        if (ThreadWrapper.cancelled(taskData2.threadWrap)) { return; }
                                        // Walks the set backwards so that ValneVo.RemoveAt can
                                        // drop row j without shifting rows still to be visited. A
                                        // row is deleted unless it is dated before
                                        // deleteStartDateTime or after deleteEndDateTime; a null
                                        // bound leaves that side open, and both ends are
                                        // inclusive. Example: with only a start bound, a set with
                                        // rows dated before, at and after it keeps the first and
                                        // moves the other two into deleteList.
                                        for (int j = list.Count - 1; j >= 0; j--)
                                        {
                                            AuditLog_RecordAction arActionObj = list[j];

                                            bool deleteAll = true;
                                            if (taskData.deleteStartDateTime.HasValue && arActionObj.date.Value < taskData.deleteStartDateTime.Value) { deleteAll = false; }
                                            else if (taskData.deleteEndDateTime.HasValue && arActionObj.date.Value > taskData.deleteEndDateTime.Value) { deleteAll = false; }

                                            if (deleteAll)
                                            {
                                                ValneVo.InsertIntoSortedList(ref deleteList, arActionObj, NORMETOObject.CompareId());
                                                ValneVo.RemoveAt(list, j);
                                            }
                                        }

                                        if (ThreadWrapper.cancelled(taskData2.threadWrap)) { return; }

                                        // If every row of the set was in range, nothing is
                                        // rewritten. Otherwise the surviving rows are regenerated
                                        // and written back before any row is deleted.
                                        if (ValneVo.NotNullOrEmpty(list))
                                        {
                                            AuditLog_RecordAction.regenerateDataForSet(list);

                                            if (ThreadWrapper.cancelled(taskData2.threadWrap)) { return; }

                                            // The surviving rows get the same column set as in
                                            // stage 1's successful branch, including
                                            // data_cleanup_version_number 1, but without the
                                            // checkHashIntegrity step.
                                            for (int j = 0; j < list.Count; j++)
                                            {
                                                AuditLog_RecordAction item = list[j];

                                                SqlQueryConditionCollection updateConditions = new SqlQueryConditionCollection();
                                                updateConditions.disableAutoColumn = true;

                                                item.dataCleanupVersionNumber = 1;
                                                SqlColumn dataCleanupVersionNumber_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_cleanup_version_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(dataCleanupVersionNumber_col, item.dataCleanupVersionNumber)));

                                                SqlColumn incrementCount_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("increment_count"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(incrementCount_col, item.incrementCount)));

                                                SqlColumn prevTableNumber_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_table_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(prevTableNumber_col, item.prevTableNumber)));

                                                SqlColumn prevId_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(prevId_col, item.prevId)));

                                                SqlColumn dataZipped_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_zipped"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                item.dataZipped = true;
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(dataZipped_col, item.dataZipped)));

                                                byte[] preDataZippedValue = null;
                                                if (!string.IsNullOrEmpty(item.preDataStr)) preDataZippedValue = CNIGZip.Zip(item.preDataStr);

                                                SqlColumn preData_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_data"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(preData_col, preDataZippedValue)));

                                                string preDataDiffStr = null;
                                                if (NORMETOArray.NotNullOrEmpty(item.preDataDiffItemArr))
                                                {
                                                    preDataDiffStr = Diff.Item.ToString(item.preDataDiffItemArr);
                                                    byte[] zip = CNIGZip.Zip(preDataDiffStr);
                                                    preDataDiffStr = NORMETOAdmin.ByteArrayToStr(zip);
                                                }

                                                SqlColumn preDataDiff_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_data_diff"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(preDataDiff_col, preDataDiffStr)));

                                                byte[] postDataZippedValue = null;
                                                if (!string.IsNullOrEmpty(item.postDataStr)) postDataZippedValue = CNIGZip.Zip(item.postDataStr);

                                                SqlColumn postData_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("post_data"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(postData_col, postDataZippedValue)));

                                                string postDataDiffStr = null;
                                                if (NORMETOArray.NotNullOrEmpty(item.postDataDiffItemArr))
                                                {
                                                    postDataDiffStr = Diff.Item.ToString(item.postDataDiffItemArr);
                                                    byte[] zip = CNIGZip.Zip(postDataDiffStr);
                                                    postDataDiffStr = NORMETOAdmin.ByteArrayToStr(zip);
                                                }

                                                SqlColumn postDataDiff_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("post_data_diff"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(postDataDiff_col, postDataDiffStr)));

                                                SqlColumn hash_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("hash"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                                if (!item.generateEncryptedHash(false, out item.hash))
                                                {
                                                    str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. Error: failed to generate hash: " + item.ToString();
                                                    NORMETOLog.printToLog(str, Color.DarkRed);
                                                    NORMETOErrorTracker.addStr(ref taskData2.errorTracker, str, true);
                                                    return;
                                                }
                                                updateConditions.setColumn(new SqlQueryCondition(new SqlColumnValue(hash_col, item.hash)));

                                                NORMETOObjectId objId = new NORMETOObjectId(item.sourceTableNumber, item.id.Value);
                                                // A surviving row shared with an earlier set is
                                                // written only once per queue item, because its id
                                                // is recorded after the first update.
                                                if (ValneVo.SearchList_GetFirstMatching(objId, idList_processedIdList, NORMETOObjectId.CompareTableIndexAndId()) == null)
                                                {
                                                    if (!item.sqlUpdate<AuditLog_RecordAction>(updateConditions, null, false, false))
                                                    {
                                                        str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. Error: failed to update: " + item.ToString();
                                                        NORMETOLog.printToLog(str, Color.DarkRed);
                                                        NORMETOErrorTracker.addStr(ref taskData2.errorTracker, str, true);
                                                        return;
                                                    }

                                                    ValneVo.InsertIntoSortedList(ref idList_processedIdList, objId, NORMETOObjectId.CompareTableIndexAndId());
                                                }
                                            }

                                            // Only the last row of the rewritten set is verified,
                                            // after all survivors have been written.
                                            if (taskData.verify)
                                            {
                                                if (!list[list.Count - 1].verify())
                                                {
                                                    str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. Error: failed to verify: " + list[list.Count - 1].ToString();
                                                    NORMETOLog.printToLog(str, Color.DarkRed);
                                                    NORMETOErrorTracker.addStr(ref taskData2.errorTracker, str, true);
                                                    return;
                                                }
                                            }
                                        }

                                        // Deletes run after this set's surviving rows are saved.
                                        // Each deleted id joins idList_processedIdList, so the
                                        // same row met again in a later set is neither updated nor
                                        // deleted a second time.
                                        if (ValneVo.NotNullOrEmpty(deleteList))
                                        {
                                            for (int j = 0; j < deleteList.Count; j++)
                                            {
                                                AuditLog_RecordAction item = deleteList[j];
                                                NORMETOObjectId objId = new NORMETOObjectId(item.sourceTableNumber, item.id.Value);
                                                if (ValneVo.SearchList_GetFirstMatching(objId, idList_processedIdList, NORMETOObjectId.CompareTableIndexAndId()) == null)
                                                {
                                                    if (!item.sqlDelete())
                                                    {
                                                        str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. Error: failed to delete: " + item.ToString();
                                                        NORMETOLog.printToLog(str, Color.DarkRed);
                                                        NORMETOErrorTracker.addStr(ref taskData2.errorTracker, str, true);
                                                        return;
                                                    }

                                                    ValneVo.InsertIntoSortedList(ref idList_processedIdList, objId, NORMETOObjectId.CompareTableIndexAndId());

                                                    // completeCount counts each row actually deleted
                                                    // here.
                                                    Interlocked.Increment(ref completeCount);
                                                }
                                            }
                                        }

                                        // A second check of the last surviving row, this time
                                        // after the deletions, when verify is on.
                                        if (taskData.verify && ValneVo.NotNullOrEmpty(list))
                                        {
                                            if (!list[list.Count - 1].verify())
                                            {
                                                str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. Error: failed to verify(2): " + list[list.Count - 1].ToString();
                                                NORMETOLog.printToLog(str, Color.DarkRed);
                                                NORMETOErrorTracker.addStr(ref taskData2.errorTracker, str, true);
                                                return;
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    // The finally block runs on every exit from the try, including
                                    // returns, and calls RemoveAllMatching with the item's
                                    // original id list and the in-process list under the claim
                                    // lock.
                                    lock (processedAlraList_lockObj)
                                    {
                                        ValneVo.RemoveAllMatching(idList_original, inProcessAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId());
                                    }
                                }

                                // Reached only when the try block ends without a return, because a
                                // return passes through finally and then leaves the lambda; on
                                // that path the size of deleteList is also added to completeCount.
                                Interlocked.Add(ref completeCount, ValneVo.getCount(deleteList));

                                // Same double-checked, once-per-second progress log as stage 1.
                                if (progSw.ElapsedMilliseconds >= 1000)
                                {
                                    lock (progSw_lockObj)
                                    {
                                        if (progSw.ElapsedMilliseconds >= 1000)
                                        {
                                            str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. " + completeCount.ToString() + " out of " + totalCount.ToString() + " rows complete";
                                            NORMETOLog.printToLog(str);
                                            progTrack.addLog(str);

                                            progSw.Restart();
                                        }
                                    }
                                }
                            }));

                            // Same paging scheme as stage 1, with the job's date range and with no
                            // data type or version filter. The loop ends only when select4 finds
                            // no rows, on cancellation, on a fatal error, or when
                            // RensaFen.ApplicationEnding is set.
                            do
                            {
                                alreadyProcessedAlra_idSorted_list = null;

                                WaitHandle cancelWaitHandle = new ManualResetEvent(false);
                                WaitHandle stoppedWaitHandle = null;

                                using (Task bg2 = new Task(true))
                                {
                                    bg2.runTask_queueBased(bgData, QueueType.Queue, ref cancelWaitHandle, ref stoppedWaitHandle, taskData.maxThreadCount, null, null, totalCount);

                                    progSw.Restart();

                                    if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                                    AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> container = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                                    container.select4(auditLog_RecordSaveId: null,
                                                      date_left: taskData.deleteStartDateTime,
                                                      date_right: taskData.deleteEndDateTime,
                                                      actionTypeList: new List<DataActionType>() { DataActionType.Insert, DataActionType.Update, DataActionType.Delete },
                                                      dataTypeList: null,
                                                      dataDate_left: null,
                                                      dataDate_right: null,
                                                      dataCleanupVersionNumbers_operator: SqlQueryCondition.Operator.LessThanOrEqualTo,
                                                      already_processed: null,
                                                      dataCleanupVersionNumber: null,
                                                      includeSubRecords: true,
                                                      page_size: 100,
                                                      threadWrap: taskData.threadWrap);
                                    // An empty page is logged in DarkRed here, but it ends the
                                    // loop the normal way and the stage's total is then logged.
                                    if (!AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.NotNullOrEmpty(container))
                                    {
                                        str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. Warning: no more data rows found in date range";
                                        NORMETOLog.printToLog(str, Color.DarkRed);
                                        progTrack.addLog(str);

                                        break;
                                    }

                                    for (int i = 0; i < container.list.Count; i++)
                                    {
                                        if (ThreadWrapper.cancelled(data.threadWrap)) return;

                                        // Rows whose ids a worker already recorded in this page
                                        // are skipped instead of queued.
                                        NORMETOObjectId newOrExistingId = new NORMETOObjectId(container.list[i].sourceTableNumber, container.list[i].id.Value);
                                        lock (alreadyProcessedAlra_lockObj)
                                        {
                                            if (ValneVo.SearchList_GetFirstMatching(newOrExistingId, alreadyProcessedAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId()) != null)
                                            {
                                                continue;
                                            }
                                        }

                                        QueueItem queueItem = new QueueItem(new object[] { (AuditLog_RecordAction)container.list[i] });
                                        bg2.enqueueTask_queueBased(bgData, queueItem);
                                    }

                                    bg2.stop_queueBased(false);

                                    if (ThreadWrapper.cancelled(data.threadWrap)) return;
                                    bg2.waitUntilComplete(taskData, true, progTrack);
                                }

                                if (ThreadWrapper.cancelled(data.threadWrap))
                                {
                                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "1. cancelled, stopping");
                                    return;
                                }

                                taskData.errorTracker.combineFromOther(bgData.errorTracker);

                                // Unlike stage 1, the fatal check here reads the merged job
                                // tracker.
                                if (taskData.errorTracker.ContainsFatalError)
                                {
                                    strb = new StringBuilder();
                                    strb.Append(NORMETOStackTrace.getTypeAndMethodStr() + "2b. fatal error encountered in queue based task").Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(bgData.errorTracker.print());
                                    NORMETOLog.printToLog(strb.ToString(), Color.DarkRed);
                                    return;
                                }

                            } while (!RensaFen.ApplicationEnding);

                            str = NORMETOStackTrace.getTypeAndMethodStr() + "2b. " + completeCount.ToString() + " total data rows deleted";
                            NORMETOLog.printToLog(str);
                            progTrack.addLog(str);
                        }
                    }
                }

                // Stage 3 compacts the numbered tables. For each neighbouring pair it moves rows
                // from the later table into the earlier one until no row is left to read, and it
                // repeats whole passes until a pass neither moves a row nor meets a claimed one.
                // It then drops empty tables from the end.
                if (taskData.moveRowsBackAndDeleteEmtpyTables)
                {
                    str = NORMETOStackTrace.getTypeAndMethodStr() + "3. moving rows down and then removing empty tables";
                    NORMETOLog.printToLog(str);
                    progTrack.addLog(str);

                    tableWrapList = SqlHandler.getTables("audit_log");
                    if (!ValneVo.NotNullOrEmpty(tableWrapList))
                    {
                        str = NORMETOStackTrace.getTypeAndMethodStr() + "3. Error: audit_log tables found";
                        NORMETOLog.printToLog(str, Color.DarkRed);
                        NORMETOErrorTracker.addStr(ref taskData.errorTracker, str, true);
                        return;
                    }

                    // These column descriptors are looked up once and shared by all workers: id
                    // orders the rows taken from a table, and the other three identify later rows
                    // that point back at a moved row.
                    SqlColumn id_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                    SqlColumn incrementCount_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("increment_count"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                    SqlColumn prevTableNumber_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_table_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                    SqlColumn prevId_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());

                    // colColl is built from the full static column list and is passed to every
                    // select in this stage.
                    SqlColumnCollection colColl = new SqlColumnCollection(AuditLog_RecordAction.SqlColumnListStatic);

                    // rowsPerSecond counts moves since the last progress log and is zeroed when a
                    // log is written. movedRowCountTotal spans all passes, while movedRowCount and
                    // potentialRowCount are zeroed at the start of each pass and decide whether
                    // another pass runs.
                    long rowsPerSecond = 0;

                    long movedRowCountTotal = 0;
                    long movedRowCount = 0;
                    long potentialRowCount = 0;

                    int passCount = 0;

                    Stopwatch progSw = new Stopwatch();
                    object progSw_lockObj = new object();

                    object processedAlraList_lockObj = new object();
                    // There are two claim lists: rows that already have an id are tracked by
                    // (table index, id), and copies still being inserted, which have no id yet,
                    // are tracked by their insert guid. Both lists are guarded by
                    // processedAlraList_lockObj.
                    List<NORMETOObjectId> inProcessAlra_idSorted_list = null;
                    List<NORMETOObjectId> inProcessAlra_insertGuid_list = null;

                    using (new Task(true))
                    {
                        // Worker for one table pair. The queue item is the index of the target
                        // table, and rows flow from the table at targetIndex + 1 into it, one
                        // fetch at a time, until a fetch finds nothing or the application ends.
                        TaskData bgData = new TaskData(new NORMETOTaskData.TaskAction_QueueBased((taskData2, queueItem) =>
                        {
                            if (taskData2 == null || !(taskData2 is TaskData) || queueItem == null) throw new Exception();
                            if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;

                            // The item is a boxed int, so the cast unboxes it, and only negative
                            // values are rejected here. The producer only queues indexes that have
                            // a following table, which keeps targetIndex + 1 in range.
                            // tableWrapList is the captured local, so the worker sees the list
                            // reloaded at the start of the current pass.
                            int targetIndex = (int)NORMETOArray.getItemAtIndex(queueItem.argArr, 0);
                            if (targetIndex < 0) throw new Exception();

                            if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;
                            SqlTableWrapper targetTableWrap = tableWrapList[targetIndex];

                            str = NORMETOStackTrace.getTypeAndMethodStr() + "3. pass " + passCount.ToString() + ", target table " + targetIndex.ToString();
                            NORMETOLog.printToLog(str);
                            progTrack.addLog(str);

                            SqlTableWrapper nextFullTableWrap = tableWrapList[targetIndex + 1];

                            str = NORMETOStackTrace.getTypeAndMethodStr() + "3. pass " + passCount.ToString() + ", target table " + targetIndex.ToString() + ", next table " + (targetIndex + 1).ToString();
                            NORMETOLog.printToLog(str);
                            progTrack.addLog(str);

                            // Each iteration reads the lowest-id rows of the next table. Once a
                            // row has been moved and deleted, the same query returns the rows that
                            // follow it.
                            do
                            {
                                if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;

                                SqlQueryConditionCollection conditions = new SqlQueryConditionCollection();
                                conditions.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn>() { id_col }, "asc", 0));

                                AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> container = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                                // A false result from sqlSelect is logged as having no more rows
                                // and ends this worker's loop for the pair.
                                if (!container.sqlSelect(nextFullTableWrap.tableNumber.Value, colColl, conditions, false, 1))
                                {
                                    str = NORMETOStackTrace.getTypeAndMethodStr() + "3. could not find any more rows in target table " + (targetIndex + 1).ToString();
                                    NORMETOLog.printToLog(str);
                                    progTrack.addLog(str);
                                    break;
                                }

                                // relatedIdListArr keeps each fetched row's related ids by
                                // position, so that the finally block below can pass exactly the
                                // ids claimed for row i.
                                List<NORMETOObjectId>[] relatedIdListArr = new List<NORMETOObjectId>[container.list.Count];
                                bool inProcess = false;
                                // Each fetched row's related ids are checked against both claim
                                // lists. The first row with any claimed id stops the scan, its
                                // claimed count is added to potentialRowCount, and the fetch is
                                // retried. Rows earlier in the fetch have already had their ids
                                // added to the claim lists by then.
                                lock (processedAlraList_lockObj)
                                {
                                    for (int j = 0; j < container.list.Count; j++)
                                    {
                                        AuditLog_RecordAction relatedObj = container.list[j];
                                        List<NORMETOObjectId> relatedIdList = relatedObj.getRelatedIdList();
                                        if (ValneVo.NotNullOrEmpty(relatedIdList))
                                        {
                                            relatedIdListArr[j] = relatedIdList;

                                            int inProcessCount = 0;
                                            foreach (NORMETOObjectId id in relatedIdList)
                                            {
                                                // An id counts as claimed if another worker holds
                                                // the same (table index, id), or, when the id
                                                // carries an insertGuid, if that guid belongs to a
                                                // copy still being inserted.
                                                if (ValneVo.SearchList_GetFirstMatching(id, inProcessAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId()) != null)
                                                {
                                                    inProcessCount++;
                                                }
                                                else if (!string.IsNullOrEmpty(id.insertGuid) && ValneVo.SearchList_GetFirstMatching(id, inProcessAlra_insertGuid_list, NORMETOObjectId.CompareInsertGuid()) != null)
                                                {
                                                    inProcessCount++;
                                                }
                                            }

                                            if (inProcessCount > 0)
                                            {
                                                inProcess = true;
                                                Interlocked.Add(ref potentialRowCount, inProcessCount);
                                                break;
                                            }

                                            ValneVo.InsertListIntoSortedList(ref inProcessAlra_idSorted_list, relatedIdList, NORMETOObjectId.CompareTableIndexAndId(), false);
                                            ValneVo.InsertListIntoSortedList(ref inProcessAlra_insertGuid_list, relatedIdList, NORMETOObjectId.CompareInsertGuid(), false);
                                        }
                                    }

                                    // continue leaves the lock and jumps to the do-while
                                    // condition, so a blocked fetch is read again unless the
                                    // application is ending.
                                    if (inProcess) continue;
                                }

                                for (int i = 0; i < container.list.Count; i++)
                                {
                                    NORMETOObjectId newObjId = null;
                                    try
                                    {
                                        AuditLog_RecordAction obj = container.list[i];

                                        // With verify on, the source row is checked before it is
                                        // copied, and a failure abandons the worker for the whole
                                        // pair.
                                        if (taskData.verify)
                                        {
                                            if (!obj.verify())
                                            {
                                                str = NORMETOStackTrace.getTypeAndMethodStr() + "3. Error: failed to verify (1): " + obj.ToString();
                                                NORMETOLog.printToLog(str, Color.DarkRed);
                                                NORMETOErrorTracker.addStr(ref taskData2.errorTracker, str, true);
                                                return;
                                            }
                                        }

                                        //rows in later tables that point back to this row
                                        List<AuditLog_RecordAction> saveList = null;

                                        // Later rows that point back at obj are looked up only for
                                        // Insert, Update and Delete rows; for any other action
                                        // type saveList stays null and nothing is repointed.
                                        if (obj.actionType.Equals(DataActionType.Insert) || obj.actionType.Equals(DataActionType.Update) || obj.actionType.Equals(DataActionType.Delete))
                                        {
                                            // A successor is a row whose increment_count is one
                                            // more than obj's and whose prev_table_number and
                                            // prev_id name obj's table and id. Example: obj with
                                            // incrementCount 3, sourceTableNumber 7 and id 42
                                            // matches rows holding increment_count 4,
                                            // prev_table_number 7 and prev_id 42.
                                            SqlColumnValue incrementCount_sqlColumnValue = new SqlColumnValue(incrementCount_col, null);
                                            incrementCount_sqlColumnValue.value = obj.incrementCount.Value + 1;

                                            SqlColumnValue prevTableNumber_sqlColumnValue = new SqlColumnValue(prevTableNumber_col, null);
                                            prevTableNumber_sqlColumnValue.value = obj.sourceTableNumber;

                                            SqlColumnValue prevId_sqlColumnValue = new SqlColumnValue(prevId_col, null);
                                            prevId_sqlColumnValue.value = obj.id.Value;

                                            // The search starts at targetIndex + 1, the table obj
                                            // is read from, and runs to the last table; tables
                                            // where the select returns false are skipped. Matches
                                            // from every table are merged into saveList, sorted by
                                            // id.
                                            for (int targetTableIndex = targetIndex + 1; targetTableIndex < tableWrapList.Count; targetTableIndex++)
                                            {
                                                SqlQueryConditionCollection nextConditions = new SqlQueryConditionCollection();
                                                nextConditions.setColumn(new SqlQueryCondition(incrementCount_sqlColumnValue));
                                                nextConditions.setColumn(new SqlQueryCondition(prevTableNumber_sqlColumnValue));
                                                nextConditions.setColumn(new SqlQueryCondition(prevId_sqlColumnValue));

                                                AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> container2 = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                                                if (!container2.sqlSelect(tableWrapList[targetTableIndex].tableNumber.Value, colColl, nextConditions)) continue;

                                                foreach (AuditLog_RecordAction item in container2.list) ValneVo.InsertIntoSortedList(ref saveList, item, NORMETOObject.CompareId());
                                            }
                                        }

                                        if (ThreadWrapper.cancelled(taskData2.threadWrap)) return;

                                        // The copy is given the target table's number and a
                                        // 32-character guid, a new Guid with its hyphens removed,
                                        // so that other workers can recognise it before the insert
                                        // gives it an id.
                                        AuditLog_RecordAction newObj = obj.MakeCopy<AuditLog_RecordAction>(false, false);
                                        newObj.sourceTableNumber = targetTableWrap.tableNumber.Value;
                                        newObj.sqlInsertGuid = Guid.NewGuid().ToString().Replace("-", string.Empty);

                                        newObjId = new NORMETOObjectId(newObj.sqlInsertGuid);
                                        // The guid is claimed before the insert, so a worker
                                        // checking related ids can already see the copy while it
                                        // still has no id.
                                        lock (processedAlraList_lockObj)
                                        {
                                            ValneVo.InsertIntoSortedList(ref inProcessAlra_insertGuid_list, newObjId, NORMETOObjectId.CompareInsertGuid());
                                        }

                                        try
                                        {
                                            if (!newObj.sqlInsert<AuditLog_RecordAction>(false, newObj.sourceTableNumber))
                                            {
                                                str = NORMETOStackTrace.getTypeAndMethodStr() + "3. Error: failed to insert: " + newObj.ToString();
                                                NORMETOLog.printToLog(str, Color.DarkRed);
                                                NORMETOErrorTracker.addStr(ref taskData2.errorTracker, str, true);
                                                return;
                                            }
                                        }
                                        catch (Exception exc)
                                        {
                                            // An insert that fails with a message containing "is
                                            // full", compared in lower case, is treated as the
                                            // target table being full. The row loop is left with
                                            // the original row still in its table, and the
                                            // enclosing do loop then fetches again; any other
                                            // exception is rethrown.
                                            if (exc.Message.ToLower().Contains("is full"))
                                            {
                                                str = NORMETOStackTrace.getTypeAndMethodStr() + "3. Warning: failed to insert because " + targetTableWrap.tableNameRaw + " is full";
                                                NORMETOLog.printToLog(str, Color.DarkGoldenrod);
                                                progTrack.addLog(str);
                                                break;
                                            }

                                            throw exc;
                                        }

                                        // After the insert, the copy's real table and id are
                                        // stored on the same NORMETOObjectId, which is then
                                        // claimed by (table index, id) as well.
                                        newObjId.tableIndex = newObj.sourceTableNumber;
                                        newObjId.id = newObj.id.Value;
                                        lock (processedAlraList_lockObj)
                                        {
                                            ValneVo.InsertIntoSortedList(ref inProcessAlra_idSorted_list, newObjId, NORMETOObjectId.CompareTableIndexAndId());
                                        }

                                        //point the following rows to the moved row
                                        if (ValneVo.NotNullOrEmpty(saveList))
                                        {
                                            // Each successor's prev_table_number and prev_id are
                                            // changed to the copy's table and id, both in memory
                                            // and in the database, while increment_count is left
                                            // alone. This happens while the original row still
                                            // exists.
                                            foreach (AuditLog_RecordAction item in saveList)
                                            {
                                                SqlColumnValue prevId_colVal = new SqlColumnValue(prevId_col, null);
                                                SqlColumnValue prevTableNumber_colVal = new SqlColumnValue(prevTableNumber_col, null);
                                                SqlQueryConditionCollection updateConditions = new SqlQueryConditionCollection();

                                                item.prevTableNumber = newObj.sourceTableNumber;
                                                prevTableNumber_colVal.value = item.prevTableNumber;

                                                item.prevId = newObj.id.Value;
                                                prevId_colVal.value = item.prevId;

                                                updateConditions.setColumn(new SqlQueryCondition(prevTableNumber_colVal));
                                                updateConditions.setColumn(new SqlQueryCondition(prevId_colVal));

                                                if (!item.sqlUpdate<AuditLog_RecordAction>(updateConditions, null, false, false))
                                                {
                                                    str = NORMETOStackTrace.getTypeAndMethodStr() + "3. Error: failed to update: " + item.ToString();
                                                    NORMETOLog.printToLog(str, Color.DarkRed);
                                                    NORMETOErrorTracker.addStr(ref taskData2.errorTracker, str, true);
                                                    return;
                                                }
                                            }
                                        }

                                        // The original is deleted only after the insert and every
                                        // successor update have succeeded.
                                        if (!obj.sqlDelete())
                                        {
                                            str = NORMETOStackTrace.getTypeAndMethodStr() + "3. Error: failed to delete: " + obj.ToString();
                                            NORMETOLog.printToLog(str, Color.DarkRed);
                                            NORMETOErrorTracker.addStr(ref taskData2.errorTracker, str, true);
                                            return;
                                        }

                                        // With verify on, both the copy and every repointed
                                        // successor are checked after the delete.
                                        if (taskData.verify)
                                        {
                                            if (!newObj.verify())
                                            {
                                                str = NORMETOStackTrace.getTypeAndMethodStr() + "3. Error: failed to verify (2): " + newObj.ToString();
                                                NORMETOLog.printToLog(str, Color.DarkRed);
                                                NORMETOErrorTracker.addStr(ref taskData2.errorTracker, str, true);
                                                return;
                                            }

                                            if (ValneVo.NotNullOrEmpty(saveList))
                                            {
                                                foreach (AuditLog_RecordAction item in saveList)
                                                {
                                                    if (!item.verify())
                                                    {
                                                        str = NORMETOStackTrace.getTypeAndMethodStr() + "3. Error: failed to verify (3): " + item.ToString();
                                                        NORMETOLog.printToLog(str, Color.DarkRed);
                                                        NORMETOErrorTracker.addStr(ref taskData2.errorTracker, str, true);
                                                        return;
                                                    }
                                                }
                                            }
                                        }

                                        // rowsPerSecond is zeroed when a log line is written, so
                                        // the logged figure is the number of moves since the
                                        // previous log, a span of at least a second.
                                        // currRowsPerSecond is the logging worker's own Increment
                                        // result. Example: 250 moves since the last log print as
                                        // 250 per second even if 1.3 seconds passed.
                                        long currRowsPerSecond = Interlocked.Increment(ref rowsPerSecond);
                                        Interlocked.Increment(ref movedRowCount);
                                        Interlocked.Increment(ref movedRowCountTotal);
                                        if (progSw.ElapsedMilliseconds >= 1000)
                                        {
                                            lock (progSw_lockObj)
                                            {
                                                if (progSw.ElapsedMilliseconds >= 1000)
                                                {
                                                    Interlocked.Exchange(ref rowsPerSecond, 0);
                                                    str = NORMETOStackTrace.getTypeAndMethodStr() + "3. " + movedRowCountTotal.ToString() + " rows complete, " + currRowsPerSecond.ToString() + " per second";
                                                    NORMETOLog.printToLog(str);
                                                    progTrack.addLog(str);

                                                    progSw.Restart();
                                                }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        // Whatever path the row took, RemoveAllMatching is called
                                        // for the copy's guid and (table index, id) claims and for
                                        // the related ids stored for row i. newObjId is still null
                                        // if the row failed before the copy was made, and the
                                        // array entry is null when the row had no related ids.
                                        lock (processedAlraList_lockObj)
                                        {
                                            ValneVo.RemoveAllMatching(newObjId, inProcessAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId());
                                            ValneVo.RemoveAllMatching(newObjId, inProcessAlra_insertGuid_list, NORMETOObjectId.CompareInsertGuid());

                                            List<NORMETOObjectId> finallyList_relatedIdList = NORMETOArray.getItemAtIndex(relatedIdListArr, i);
                                            ValneVo.RemoveAllMatching(finallyList_relatedIdList, inProcessAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId());
                                            ValneVo.RemoveAllMatching(finallyList_relatedIdList, inProcessAlra_insertGuid_list, NORMETOObjectId.CompareInsertGuid());
                                        }
                                    }
                                }
                            } while (!RensaFen.ApplicationEnding);
                        }));

                        // Pass loop: every pass reloads the tables, queues one item per adjacent
                        // pair and waits for all of them to finish before deciding whether to run
                        // again.
                        do
                        {
                            // Claims are cleared at the start of every pass, before any worker of
                            // the new pass is started.
                            inProcessAlra_idSorted_list = null;

                            passCount++;
                            str = NORMETOStackTrace.getTypeAndMethodStr() + "3. pass " + passCount.ToString();
                            NORMETOLog.printToLog(str);
                            progTrack.addLog(str);

                            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                            movedRowCount = 0;
                            potentialRowCount = 0;

                            // Tables are reloaded every pass, and the workers read this same
                            // captured local, so they always see the current set of tables.
                            tableWrapList = SqlHandler.getTables("audit_log");
                            if (!ValneVo.NotNullOrEmpty(tableWrapList))
                            {
                                str = NORMETOStackTrace.getTypeAndMethodStr() + "3. Error: failed to retrieve audit_log tables";
                                NORMETOLog.printToLog(str, Color.DarkRed);
                                progTrack.addLog(str);
                                NORMETOErrorTracker.addStr(ref taskData.errorTracker, str, true);
                                return;
                            }
                            // Progress is reset to one action per table for this pass.
                            progTrack.TotalActions = tableWrapList.Count;

                            WaitHandle cancelWaitHandle = null;
                            WaitHandle stoppedWaitHandle = null;

                            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                            using (var bg2 = new Task(true))
                            {
                                bg2.runTask_queueBased(bgData, QueueType.Queue, ref cancelWaitHandle, ref stoppedWaitHandle, taskData.maxThreadCount, null, null, tableWrapList.Count);

                                progSw.Restart();

                                // One queue item per adjacent pair: with four tables, indexes 0, 1
                                // and 2 are queued, and the last table is never a target. Pairs
                                // run in parallel, so one table can be the source for one worker
                                // and the target for another at the same moment, and claims are
                                // therefore checked both by id and by insert guid.
                                for (int i = 0; i + 1 < tableWrapList.Count; i++)
                                {
                                    if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                                    QueueItem queueItem = new QueueItem(new object[] { i });
                                    bg2.enqueueTask_queueBased(bgData, queueItem);
                                }

                                str = NORMETOStackTrace.getTypeAndMethodStr() + "3. waiting for queue based task to finish";
                                NORMETOLog.printToLog(str);
                                progTrack.addLog(str);
                                bg2.stop_queueBased(false);

                                if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                                bg2.waitUntilComplete(taskData, true, progTrack);
                            }

                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "3. " + movedRowCount.ToString() + " rows moved down");

                            taskData.errorTracker.combineFromOther(bgData.errorTracker);

                            // Errors from the pass are merged first, so a fatal error in any pass
                            // ends the job before another pass or the table drop.
                            if (taskData.errorTracker.ContainsFatalError)
                            {
                                strb = new StringBuilder();
                                strb.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in queue based task").Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(bgData.errorTracker.print());
                                NORMETOLog.printToLog(strb.ToString(), Color.DarkRed);
                                return;
                            }

                            // movedRowCount and potentialRowCount are this pass's figures; if
                            // either is above zero, another pass runs.
                            str = NORMETOStackTrace.getTypeAndMethodStr() + "3. movedRowCount: " + movedRowCount.ToString() + ", potentialRowCount: " + potentialRowCount.ToString();
                            NORMETOLog.printToLog(str);
                            progTrack.addLog(str);

                        } while ((movedRowCount > 0 || potentialRowCount > 0) && !RensaFen.ApplicationEnding);

                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "3. " + movedRowCountTotal.ToString() + " total rows moved down");
                    }

                    if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                    // Trailing-table cleanup: tables are checked from the last one backwards, each
                    // empty table is dropped, and the walk stops at the first table that still has
                    // rows. The first table is never dropped. Example: with tables 0 to 4 where 3
                    // and 4 are empty, table 4 and then table 3 are dropped, and lastTableNumber
                    // ends as table 2's number.
                    tableWrapList = SqlHandler.getTables("audit_log");

                    long? lastTableNumber = null;
                    // At least two tables are needed; with one table or none, nothing is dropped
                    // and TableInfo is left alone.
                    if (ValneVo.getCount(tableWrapList) > 1)
                    {
                        var objSqlHandler = new AuditLog_RecordAction.ObjectSqlHandler<AuditLog_RecordAction>();
                        for (int i = tableWrapList.Count - 1; i > 0; i--)
                        {
                            SqlTableWrapper currTable = tableWrapList[i];

                            if (objSqlHandler.getCount(currTable.tableNumber.Value) == 0)
                            {
                                SqlHandler.MainDatabaseHandler().runUpdate("drop table " + currTable.tableNameRaw);
                                lastTableNumber = tableWrapList[i - 1].tableNumber.Value;
                            }
                            else
                            {
                                break;
                            }
                        }

                        // TableInfo for audit_log is updated or inserted with the number of the
                        // highest table still present, but only when at least one table was
                        // dropped; a failure is recorded as an error and ends the job.
                        if (lastTableNumber.HasValue)
                        {
                            TableInfo updateObj = new TableInfo(default(RensaFen.DatabaseLocation), null, "audit_log", lastTableNumber.Value);
                            if (!updateObj.sqlUpdateInsert<TableInfo>(null, null, false))
                            {
                                str = NORMETOStackTrace.getTypeAndMethodStr() + "3. failed to update/insert audit_log TableInfo";
                                NORMETOLog.printToLog(str, Color.DarkRed);
                                progTrack.addLog(str);
                                NORMETOErrorTracker.addStr(ref taskData.errorTracker, str, true);
                                return;
                            }
                        }
                    }
                }

                if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
            }
        }
    }
}
