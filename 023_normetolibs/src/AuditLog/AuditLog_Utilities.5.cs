/*
 * Carries out the per-item work of an audit-log maintenance task on worker threads, plus a dialog
 * and the options object that drive it. The backup-and-remove step takes one queued record action
 * and claims its related ids so no two threads touch the same rows. For each related set, it
 * rebuilds the set and deletes rows inside the configured date range. It then rewrites the
 * remaining rows with zipped data, a cleanup version and a fresh hash. The restructure step moves
 * rows from the next table back into a given table one at a time and repoints each successor row's
 * prev pointer to the new copy before deleting the original. The backup-and-remove claims are
 * shared through the class fields under their locks, while restructure keeps its claim lists in
 * locals of each call.
 */
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Drawing;
using DORSAREN;
using System.Windows.Forms;
using normeto.libs.StringDifference;
using System.Threading;

namespace normeto.libs.AuditLog
{
	public partial class AuditLog_Utilities
	{
		#region nested types

        public partial class Task : NORMETOTask
        {
            #region fields

            // Shared by the sub-thread steps of one run.
            internal TaskState taskState;
            /// <summary>
            /// Row total shown as the denominator of the backup-and-remove progress log line.
            /// </summary>
            internal int totalCount;
            /// <summary>
            /// Guards inProcessAlra_idSorted_list; every read, insert and removal on that list
            /// happens inside a lock on this object.
            /// </summary>
            internal object processedAlraList_lockObj = new object();
            /// <summary>
            /// Ids of rows a backup-and-remove worker is currently handling, kept sorted by table
            /// index and id so membership checks can search it; entries are removed again in the
            /// worker's finally block.
            /// </summary>
            internal List<NORMETOObjectId> inProcessAlra_idSorted_list;
            /// <summary>
            /// Guards alreadyProcessedAlra_idSorted_list separately from the in-process list, so
            /// the two checks in the worker take two distinct locks in a fixed order.
            /// </summary>
            internal object alreadyProcessedAlra_lockObj = new object();
            /// <summary>
            /// Ids of every row already handled during this run; unlike the in-process list,
            /// nothing in the worker removes entries, so a group is handled at most once per run.
            /// </summary>
            internal List<NORMETOObjectId> alreadyProcessedAlra_idSorted_list;
            /// <summary>
            /// Rows completed so far; updated with Interlocked because several worker threads add
            /// to it at once.
            /// </summary>
            internal int completeCount;
            /// <summary>
            /// Measures the time since the last progress line; a worker that sees one second or
            /// more logs progress and restarts it.
            /// </summary>
            internal Stopwatch progSw = new Stopwatch();
            /// <summary>
            /// Lets only one thread at a time log progress and restart progSw.
            /// </summary>
            internal object progSw_lockObj = new object();

            #endregion //fields
            #region nested types

			/// <summary>
			/// Operation selected through TaskData.task; the three values name the cleanup,
			/// backup-and-remove and restore runs.
			/// </summary>
			public enum TaskType
			{
            	Cleanup,
            	BackupAndRemove,
            	Restore
			}

            #endregion //nested types
            #region event handlers
            #endregion //event handlers
            #region public methods
            #endregion //public methods
            #region internal methods

            /// <summary>
            /// Handles one queue item for backup-and-remove: argument 0 of queueItem.argArr must be
            /// the AuditLog_RecordAction to process, and taskData2_ must be a TaskData.
            /// </summary>
            internal void backupAndRemove_subThread_threadProcess( NORMETOTaskData taskData2_, QueueItem queueItem)
            {
                // The body sits in a delegate that is called once at the end of the method, so
                // each return inside it ends the work for this queue item only.
                Action<NORMETOTaskData, QueueItem> worker = delegate(NORMETOTaskData taskData2, QueueItem queueItem2)
                    {
                        #region check vars

                        // Missing task data, task data that is not a TaskData, or a missing queue
                        // item is treated as a programming error and thrown instead of logged.
                        if ((taskData2 == null)
                            || !(taskData2 is TaskData)
                            || (queueItem2 == null))
                        {
                            throw new Exception();
                        }

                        #endregion //check vars

                        // Cancellation is checked before each costly stage, so a cancelled run
                        // stops between steps rather than in the middle of one database write.
                        if (ThreadWrapper.cancelled(taskData2.threadWrap))
                        {
                            return;
                        }

                        // A new error tracker per item means the errors added below describe only
                        // this queue item.
                        taskData2.errorTracker = new NORMETOErrorTracker();

                        // The queued record action is the first element of the queue item's
                        // argument array; a null there is thrown like the other bad input.
                        AuditLog_RecordAction alra = (AuditLog_RecordAction)NORMETOArray.getItemAtIndex(queueItem2.argArr, 0);
                        if (alra == null)
                        {
                            throw new Exception();
                        }

                        if (ThreadWrapper.cancelled(taskData2.threadWrap))
                        {
                            return;
                        }

                        // These lists start null and are filled by the sorted-insert helpers;
                        // relatedIdList must be declared outside try so the finally block can
                        // release the same ids.
                        List<NORMETOObjectId> relatedIdList = null;
                        List<NORMETOObjectId> backedUpRelatedIdList = null;
                        // Rows found inside the delete date range; the list is declared outside
                        // the set loop, so it accumulates across all related sets of this item.
                        List<AuditLog_RecordAction> extraneousDataAlraList = null;

                        try
                        {
                            #region get sorted list of ids

                            // Gets every id linked to this record action; these ids are the unit
                            // of mutual exclusion between worker threads.
                            relatedIdList = alra.getRelatedIdList();

                            // If any related id is already claimed by another worker, the item is
                            // dropped by returning; otherwise all related ids are claimed together
                            // while the lock is held, so two threads cannot both pass the check.
                            lock (processedAlraList_lockObj)
                            {
                                foreach (NORMETOObjectId id in relatedIdList)
                                {
                                    if (ValneVo.SearchList_GetFirstMatching(id, inProcessAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId()) != null)
                                    {
                                        return;
                                    }
                                }

                                ValneVo.InsertListIntoSortedList(ref inProcessAlra_idSorted_list, relatedIdList, NORMETOObjectId.CompareTableIndexAndId(), false);
                            }

                            // The second check skips groups another item already handled earlier
                            // in the run; because the ids are added here and never removed, a
                            // record action whose related ids overlap a finished group does no
                            // work.
                            lock (alreadyProcessedAlra_lockObj)
                            {
                                foreach (NORMETOObjectId id in relatedIdList)
                                {
                                    if (ValneVo.SearchList_GetFirstMatching(id, alreadyProcessedAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId()) != null)
                                    {
                                        return;
                                    }
                                }

                                ValneVo.InsertListIntoSortedList(ref alreadyProcessedAlra_idSorted_list, relatedIdList, NORMETOObjectId.CompareTableIndexAndId(), false);
                            }

                            #endregion //get sorted list of ids

                            #region process related sets

                            // The record action's related sets are walked from the last one to the
                            // first.
                            List<List<AuditLog_RecordAction>> setList = alra.getRelatedSets();
                            for (int pi = setList.Count - 1; pi >= 0; pi--)
                            {
                                List<AuditLog_RecordAction> set = setList[pi];
                                // Each set is cloned before editing, so the removals and field
                                // changes below work on a copy rather than on the list returned by
                                // getRelatedSets.
                                set = BasicUtilities.cloneList(set, true, false, true, null);

                                #region rebuild set

                                // Rebuilding must succeed before any row is deleted or rewritten;
                                // a failure is logged in dark red, recorded on the item's error
                                // tracker, and ends the item with nothing written for this set.
                                if (!AuditLog_RecordAction.rebuildSet(set, true, taskData2.threadWrap, taskState.progTrack, ref taskData2.errorTracker))
                                {
                                    taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "2b. Error: failed to rebuild set, target: "
                                        + alra.ToString();

                                    NORMETOLog.printToLog(taskState.log, Color.DarkRed);
                                    NORMETOErrorTracker.addStr(ref taskData2.errorTracker, taskState.log, true);
                                    return;
                                }

                                #endregion //rebuild set

                                if (ThreadWrapper.cancelled(taskData2.threadWrap))
                                {
                                    return;
                                }

                                #region separate rows in delete date range

                                // Walks backwards so RemoveAt does not shift rows not yet visited;
                                // for a set of three where rows 0 and 2 are in range, pj=2 is
                                // removed, pj=1 stays, pj=0 is removed, leaving only the old row
                                // 1.
                                for (int pj = set.Count - 1; pj >= 0; pj--)
                                {
                                    AuditLog_RecordAction curr_alra = set[pj];
                                    // An unset start or end date leaves that side of the range
                                    // open, so with neither set every row in the set counts as in
                                    // range and is moved out; both bounds are inclusive.
                                    if ((!taskState.data2.deleteStartDateTime.HasValue || (curr_alra.date.Value >= taskState.data2.deleteStartDateTime.Value))
                                        && (!taskState.data2.deleteEndDateTime.HasValue || (curr_alra.date.Value <= taskState.data2.deleteEndDateTime.Value)))
                                    {
                                        // In-range rows go to the deletion list sorted by object
                                        // id and leave the set, so only out-of-range rows are
                                        // rewritten below.
                                        ValneVo.InsertIntoSortedList(ref extraneousDataAlraList, curr_alra, NORMETOObject.CompareId());
                                        ValneVo.RemoveAt(set, pj);
                                    }
                                }

                                #endregion //separate rows in delete date range

                                if (ThreadWrapper.cancelled(taskData2.threadWrap))
                                {
                                    return;
                                }

                                #region update remaining rows

                                // If every row of the set fell in the range, the set is now empty
                                // and no update or verify is done for it.
                                if (ValneVo.NotNullOrEmpty(set))
                                {
                                    // Recomputes the data of the remaining rows from the set as it
                                    // stands after the in-range rows were taken out, before those
                                    // values are written to the database.
                                    AuditLog_RecordAction.regenerateDataForSet(set);

                                    if (ThreadWrapper.cancelled(taskData2.threadWrap))
                                    {
                                        return;
                                    }

                                    // Each remaining row gets one UPDATE that sets only the
                                    // columns listed below, each looked up by name in the static
                                    // column list of AuditLog_RecordAction.
                                    for (int pj = 0; pj < set.Count; pj++)
                                    {
                                        AuditLog_RecordAction update_alra = set[pj];

                                        SqlQueryConditionCollection qcc_update = new SqlQueryConditionCollection();
                                        qcc_update.disableAutoColumn = true;
                                        // Version 1 is written to the object and to the update,
                                        // marking the row as rewritten by this cleanup.
                                        update_alra.dataCleanupVersionNumber = 1;

                                        SqlColumn dataCleanupVersionNumber_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_cleanup_version_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                        qcc_update.setColumn(new SqlQueryCondition(new SqlColumnValue(dataCleanupVersionNumber_col, update_alra.dataCleanupVersionNumber)));

                                        SqlColumn incrementCount_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("increment_count"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                        qcc_update.setColumn(new SqlQueryCondition(new SqlColumnValue(incrementCount_col, update_alra.incrementCount)));

                                        SqlColumn prevTableNumber_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_table_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                        qcc_update.setColumn(new SqlQueryCondition(new SqlColumnValue(prevTableNumber_col, update_alra.prevTableNumber)));

                                        SqlColumn prevId_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                        qcc_update.setColumn(new SqlQueryCondition(new SqlColumnValue(prevId_col, update_alra.prevId)));

                                        SqlColumn dataZipped_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_zipped"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                        // The row is flagged as zipped, matching the zipped byte
                                        // arrays written to pre_data and post_data below.
                                        update_alra.dataZipped = true;
                                        qcc_update.setColumn(new SqlQueryCondition(new SqlColumnValue(dataZipped_col, update_alra.dataZipped)));

                                        SqlColumn preData_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_data"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                        byte[] preData_byteArr = null;
                                        // An empty or null pre-data string writes a null value
                                        // instead of zipping an empty string.
                                        if (!string.IsNullOrEmpty(update_alra.preDataStr))
                                        {
                                            preData_byteArr = CNIGZip.Zip(update_alra.preDataStr);
                                        }
                                        qcc_update.setColumn(new SqlQueryCondition(new SqlColumnValue(preData_col, preData_byteArr)));

                                        SqlColumn preDataDiff_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_data_diff"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                        string preDataDiff_str = null;
                                        // Diff items are turned to text, zipped, and the zipped
                                        // bytes turned back into a string, so pre_data_diff is
                                        // stored as a string while pre_data is stored as bytes; no
                                        // diff items writes null.
                                        if (NORMETOArray.NotNullOrEmpty(update_alra.preDataDiffItemArr))
                                        {
                                            preDataDiff_str = Diff.Item.ToString(update_alra.preDataDiffItemArr);
                                            byte[] preDataDiff_bytes = CNIGZip.Zip(preDataDiff_str);
                                            preDataDiff_str = NORMETOAdmin.ByteArrayToStr(preDataDiff_bytes);
                                        }
                                        qcc_update.setColumn(new SqlQueryCondition(new SqlColumnValue(preDataDiff_col, preDataDiff_str)));

                                        SqlColumn postData_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("post_data"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                        byte[] postData_byteArr = null;
                                        // Same rule as pre_data: an empty or null string writes
                                        // null.
                                        if (!string.IsNullOrEmpty(update_alra.postDataStr))
                                        {
                                            postData_byteArr = CNIGZip.Zip(update_alra.postDataStr);
                                        }
                                        qcc_update.setColumn(new SqlQueryCondition(new SqlColumnValue(postData_col, postData_byteArr)));

                                        SqlColumn postDataDiff_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("post_data_diff"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                        string postDataDiff_str = null;
                                        // Same encoding as pre_data_diff: diff text, zipped, then
                                        // converted to a string; no items writes null.
                                        if (NORMETOArray.NotNullOrEmpty(update_alra.postDataDiffItemArr))
                                        {
                                            postDataDiff_str = Diff.Item.ToString(update_alra.postDataDiffItemArr);
                                            byte[] postDataDiff_bytes = CNIGZip.Zip(postDataDiff_str);
                                            postDataDiff_str = NORMETOAdmin.ByteArrayToStr(postDataDiff_bytes);
                                        }
                                        qcc_update.setColumn(new SqlQueryCondition(new SqlColumnValue(postDataDiff_col, postDataDiff_str)));

                                        SqlColumn hash_col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("hash"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                                        // The hash is generated after dataCleanupVersionNumber,
                                        // dataZipped and the regenerated data are on the object,
                                        // so it is computed from those values; it is written into
                                        // update_alra.hash and then added as the last column.
                                        if (!update_alra.generateEncryptedHash( false, out update_alra.hash))
                                        {
                                            taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                                + "2b. Error: failed to generate hash: "
                                                + update_alra.ToString();

                                            NORMETOLog.printToLog(taskState.log, Color.DarkRed);
                                            NORMETOErrorTracker.addStr(ref taskData2.errorTracker, taskState.log, true);
                                            return;
                                        }
                                        qcc_update.setColumn(new SqlQueryCondition(new SqlColumnValue(hash_col, update_alra.hash)));

                                        // The row key pairs the source table number with the row
                                        // id, the same form used for the claim lists.
                                        NORMETOObjectId update_cid = new NORMETOObjectId(update_alra.sourceTableNumber, update_alra.id.Value, null);
                                        // Rows already written or deleted during this item are
                                        // skipped, so a row present in several related sets is
                                        // updated only once.
                                        if (ValneVo.SearchList_GetFirstMatching(update_cid, backedUpRelatedIdList, NORMETOObjectId.CompareTableIndexAndId()) == null)
                                        {
                                            // A failed update is logged, recorded on the error
                                            // tracker and ends the item; rows already updated for
                                            // earlier sets stay updated.
                                            if (!update_alra.sqlUpdate<AuditLog_RecordAction>(qcc_update, null, false, false))
                                            {
                                                taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                                    + "2b. Error: failed to update: "
                                                    + update_alra.ToString();

                                                NORMETOLog.printToLog(taskState.log, Color.DarkRed);
                                                NORMETOErrorTracker.addStr(ref taskData2.errorTracker, taskState.log, true);
                                                return;
                                            }

                                            // Recording the key after a successful update is what
                                            // makes the skip above work for later sets.
                                            ValneVo.InsertIntoSortedList(ref backedUpRelatedIdList, update_cid, NORMETOObjectId.CompareTableIndexAndId());
                                        }
                                    }

                                    // With verify on, only the last row of the set is checked
                                    // after all its updates.
                                    if (taskState.data2.verify)
                                    {
                                        if (!set[set.Count - 1].verify(true, null, null, null))
                                        {
                                            taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                                + "2b. Error: failed to verify: "
                                                + set[set.Count - 1].ToString();

                                            NORMETOLog.printToLog(taskState.log, Color.DarkRed);
                                            NORMETOErrorTracker.addStr(ref taskData2.errorTracker, taskState.log, true);
                                            return;
                                        }
                                    }
                                }

                                #endregion //update remaining rows

                                #region remove extraenous data

                                // The deletion list holds in-range rows from this set and from
                                // every earlier set of this item; rows already deleted are skipped
                                // through backedUpRelatedIdList.
                                if (ValneVo.NotNullOrEmpty(extraneousDataAlraList))
                                {
                                    for (int pj = 0; pj < extraneousDataAlraList.Count; pj++)
                                    {
                                        AuditLog_RecordAction delete_alra = extraneousDataAlraList[pj];
                                        NORMETOObjectId delete_cid = new NORMETOObjectId(delete_alra.sourceTableNumber, delete_alra.id.Value, null);

                                        // After a successful delete the key is added to
                                        // backedUpRelatedIdList, so the same row is not deleted
                                        // again when the list is walked for a later set.
                                        if (ValneVo.SearchList_GetFirstMatching(delete_cid, backedUpRelatedIdList, NORMETOObjectId.CompareTableIndexAndId()) == null)
                                        {
                                            if (!delete_alra.sqlDelete())
                                            {
                                                taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                                    + "2b. Error: failed to delete: "
                                                    + delete_alra.ToString();

                                                NORMETOLog.printToLog(taskState.log, Color.DarkRed);
                                                NORMETOErrorTracker.addStr(ref taskData2.errorTracker, taskState.log, true);
                                                return;
                                            }

                                            ValneVo.InsertIntoSortedList(ref backedUpRelatedIdList, delete_cid, NORMETOObjectId.CompareTableIndexAndId());
                                            // Counted with Interlocked because other worker
                                            // threads update completeCount at the same time.
                                            Interlocked.Increment(ref completeCount);
                                        }
                                    }
                                }

                                // A second verify of the set's last row runs after the deletes,
                                // and only when rows remain in the set.
                                if (taskState.data2.verify
                                    && ValneVo.NotNullOrEmpty(set))
                                {
                                    if (!set[set.Count - 1].verify(true, null, null, null))
                                    {
                                        taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                            + "2b. Error: failed to verify(2): "
                                            + set[set.Count - 1].ToString();

                                        NORMETOLog.printToLog(taskState.log, Color.DarkRed);
                                        NORMETOErrorTracker.addStr(ref taskData2.errorTracker, taskState.log, true);
                                        return;
                                    }
                                }

                                #endregion //remove extraenous data
                            }

                            #endregion //process related sets
                        }
                        finally
                        {
                            #region remove from in process list

                            // Runs on every exit from the try block, including early returns and
                            // exceptions, so the ids claimed for this item are released for other
                            // workers.
                            lock (processedAlraList_lockObj)
                            {
                                ValneVo.RemoveAllMatching(relatedIdList, inProcessAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId());
                            }

                            #endregion //remove from in process list
                        }

                        #region update counter

                        // Adds the number of rows collected for deletion to the shared completion
                        // count after the claims are released.
                        Interlocked.Add(ref completeCount, ValneVo.getCount(extraneousDataAlraList));
                        // The unlocked check keeps most threads from taking the lock; the second
                        // check inside the lock makes sure only the first thread past one second
                        // logs and restarts the watch.
                        if (progSw.ElapsedMilliseconds >= 1000)
                        {
                            lock (progSw_lockObj)
                            {
                                if (progSw.ElapsedMilliseconds >= 1000)
                                {
                                    taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "2b. "
                                        + completeCount.ToString()
                                        + " out of "
                                        + totalCount.ToString() + " rows complete";

                                    // The progress line goes both to the log and to the task's
                                    // progress tracker.
                                    NORMETOLog.printToLog(taskState.log);
                                    taskState.progTrack.addLog(taskState.log);
                                    progSw.Restart();
                                }
                            }
                        }

                        #endregion //update counter
                    };

                worker(taskData2_, queueItem);
            }

            /// <summary>
            /// Handles one queue item for restructuring: argument 0 is an index into
            /// taskState.tableWrapList, and rows are moved from the table after that index into the
            /// table at that index.
            /// </summary>
            protected internal void restructure_subThread_threadProcess(NORMETOTaskData taskData2_, QueueItem queueItem)
            {
                // Appears only in the log text; nothing in this method changes it.
                int passCount = 1;

                // The id column is used only to order the source rows.
                SqlColumn id_col = AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.idStatic);
                // The full column list of a record action, passed to every select below so the
                // loaded rows carry all fields needed for the copy, the verify and the updates.
                SqlColumnCollection colColl = new SqlColumnCollectionFromList(SqlColumn.CompareTable_SqlColumnNameAttribute(), new SqlColumn[]
                    {
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.idStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.sqlInsertGuidStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.transactionGroupIdStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.mainUserTypeStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.mainUserIdStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.connectedUserTypeStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.connectedUserIdStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.computerNameStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.ipStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.objectTableTypeStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.objectIdStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.methodNameStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.actionTypeStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.backedUpTableTypeNameOrTableNumberStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.backedUpTableTypeOrTableNumberStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.backedUpIdStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.backedUpSqlInsertGuidStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.timestampDataTypeStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.timestampIdStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.relatedTableNumberListStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.relatedTableNameListStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.relatedIdListStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.relatedSqlInsertGuidListStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.dataCleanupVersionNumberStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.incrementCountStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.prevTableNumberStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.prevIdStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.recordTableTypeNameOrTableNumberStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.recordTableTypeOrTableNumberStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.recordIdStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.recordSqlInsertGuidStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.patientTableTypeNameOrTableNumberStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.patientTableTypeOrTableNumberStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.patientIdStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.patientSqlInsertGuidStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.preDataStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.preDataDiffStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.postDataStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.postDataDiffStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.hashStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.dateTimeOffsetStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.dataZippedStatic),
                        AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.extraStatic)
                    });
                // These locals have the same names as class fields; the delegate below captures
                // the locals, and each call of this method creates a new set of them.
                object processedAlraList_lockObj = new Object();
                List<NORMETOObjectId> inProcessAlra_idSorted_list = null;
                // Claims by insert guid cover rows just inserted whose database id is not yet
                // known.
                List<NORMETOObjectId> inProcessAlra_insertGuid_list = null;

                // Adds up related ids found already claimed by another worker; updated with
                // Interlocked.
                long potentialRowCount = 0;

                // These columns form the filter that finds successor rows pointing back at a moved
                // row.
                SqlColumn incrementCount_col = AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.incrementCountStatic);
                SqlColumn prevTableNumber_col = AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.prevTableNumberStatic);
                SqlColumn prevId_col = AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>.getAndCheckSqlColumn(AuditLog_RecordAction.prevIdStatic);

                // Rows moved since the last progress line; reset to zero each time a line is
                // logged, so the logged value approximates rows per second.
                long rowsPerSecond = 0;
                long movedRowCount = 0;
                long movedRowCountTotal = 0;
                // Started here, unlike the progSw field, so the first progress line can appear one
                // second into the call.
                Stopwatch progSw = Stopwatch.StartNew();
                object progSw_lockObj = new Object();

                // As in backup-and-remove, the body is a delegate called once at the end of the
                // method, so each return ends this queue item.
                Action<NORMETOTaskData, QueueItem> worker = delegate(NORMETOTaskData taskData2, QueueItem queueItem2)
                    {
                        #region check vars

                        if ((taskData2 == null)
                            || !(taskData2 is TaskData)
                            || (queueItem2 == null))
                        {
                            throw new Exception();
                        }

                        #endregion //check vars

                        if (ThreadWrapper.cancelled(taskData2.threadWrap))
                        {
                            return;
                        }

                        // A negative index is thrown as bad input; the table at this index is the
                        // destination, the next one is the source.
                        int tableWrapIndex = (int)NORMETOArray.getItemAtIndex(queueItem2.argArr, 0);
                        if (tableWrapIndex < 0)
                        {
                            throw new Exception();
                        }

                        try
                        {
                            #region move

                            if (ThreadWrapper.cancelled(taskData2.threadWrap))
                            {
                                return;
                            }

                            // Destination table, logged with the pass number and index.
                            SqlTableWrapper tableWrap2 = taskState.tableWrapList[tableWrapIndex];
                            taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "3. pass " + passCount.ToString() + ", target table " + tableWrapIndex.ToString();
                            NORMETOLog.printToLog(taskState.log);
                            taskState.progTrack.addLog(taskState.log);

                            // Source table; the index must leave room for index + 1 in
                            // tableWrapList.
                            SqlTableWrapper tableWrap2Next = taskState.tableWrapList[tableWrapIndex + 1];
                            taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "3. pass " + passCount.ToString() + ", target table " + tableWrapIndex.ToString() + ", next table " + (tableWrapIndex + 1).ToString();
                            NORMETOLog.printToLog(taskState.log);
                            taskState.progTrack.addLog(taskState.log);

                            // Keeps taking rows from the source table until a select finds none
                            // (break below), the thread is cancelled, or the application is
                            // ending.
                            do
                            {
                                if (ThreadWrapper.cancelled(taskData2.threadWrap))
                                {
                                    return;
                                }

                                #region get next row from nextTable

                                SqlQueryConditionCollection qcc = new SqlQueryConditionCollection();
                                // Orders by id ascending so the lowest ids in the source table are
                                // moved first.
                                qcc.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn>() { id_col }, "asc", 0));
                                AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> alraLiCon_moveCollection = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                                // A false return is taken as the source table having no rows left,
                                // which ends this item's loop.
                                if (!alraLiCon_moveCollection.sqlSelect(tableWrap2Next.tableNumber.Value, colColl, qcc, false, 1, false))
                                {
                                    taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "3. could not find any more rows in target table " + (tableWrapIndex + 1).ToString();
                                    NORMETOLog.printToLog(taskState.log);
                                    taskState.progTrack.addLog(taskState.log);
                                    break;
                                }

                                // Parallel to the fetched list: slot pi holds the related ids
                                // claimed for row pi, so the finally block can release exactly
                                // those ids.
                                List<NORMETOObjectId>[] tRelatedIdList_move = new List<NORMETOObjectId>[alraLiCon_moveCollection.list.Count];
                                bool checkedWithNextTable_someInProcess = false;
                                // Claims all related ids of each fetched row under the lock; a row
                                // with no related ids claims nothing and leaves its slot null.
                                lock (processedAlraList_lockObj)
                                {
                                    for (int pi = 0; pi < alraLiCon_moveCollection.list.Count; pi++)
                                    {
                                        AuditLog_RecordAction curr_alra = alraLiCon_moveCollection.list[pi];
                                        List<NORMETOObjectId> curr_tRelatedIdList_move = curr_alra.getRelatedIdList();
                                        if (ValneVo.NotNullOrEmpty(curr_tRelatedIdList_move))
                                        {
                                            tRelatedIdList_move[pi] = curr_tRelatedIdList_move;
                                            int inProcessId_count = 0;
                                            foreach (NORMETOObjectId id in curr_tRelatedIdList_move)
                                            {
                                                // An id counts as busy if another worker holds it by
                                                // table and id, or, when the id has an insert guid,
                                                // by that guid.
                                                if (ValneVo.SearchList_GetFirstMatching(id, inProcessAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId()) != null)
                                                {
                                                    inProcessId_count++;
                                                }
                                                else if (!string.IsNullOrEmpty(id.insertGuid)
                                                    && (ValneVo.SearchList_GetFirstMatching(id, inProcessAlra_insertGuid_list, NORMETOObjectId.CompareInsertGuid()) != null))
                                                {
                                                    inProcessId_count++;
                                                }
                                            }
                                            // On the first busy row the loop stops and the count
                                            // is added to potentialRowCount.
                                            if (inProcessId_count > 0)
                                            {
                                                checkedWithNextTable_someInProcess = true;
                                                Interlocked.Add(ref potentialRowCount, inProcessId_count);
                                                break;
                                            }

                                            ValneVo.InsertListIntoSortedList(ref inProcessAlra_idSorted_list, curr_tRelatedIdList_move, NORMETOObjectId.CompareTableIndexAndId(), false);
                                            ValneVo.InsertListIntoSortedList(ref inProcessAlra_insertGuid_list, curr_tRelatedIdList_move, NORMETOObjectId.CompareInsertGuid(), false);
                                        }
                                    }

                                    if (checkedWithNextTable_someInProcess)
                                    {
                                        // In a do-while, continue jumps to the while test, so
                                        // unless the application is ending the same select runs
                                        // again and retries the rows.
                                        continue;
                                    }
                                }

                                #endregion //get next row from nextTable

                                #region move next row to currenttable

                                for (int pi = 0; pi < alraLiCon_moveCollection.list.Count; pi++)
                                {
                                    NORMETOObjectId alra_cid = null;

                                    try
                                    {
                                        AuditLog_RecordAction curr_alra = alraLiCon_moveCollection.list[pi];

                                        // With verify on, the source row must pass verification
                                        // before it is copied; a failure ends the item with
                                        // nothing moved.
                                        if (taskState.data2.verify)
                                        {
                                            if (!curr_alra.verify(true, null, null, null))
                                            {
                                                taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                                    + "3. Error: failed to verify (1): "
                                                    + curr_alra.ToString();

                                                NORMETOLog.printToLog(taskState.log, Color.DarkRed);
                                                NORMETOErrorTracker.addStr(ref taskData2.errorTracker, taskState.log, true);
                                                return;
                                            }
                                        }

                                        List<AuditLog_RecordAction> prevAlraList = null;
                                        // Only Insert, Update and Delete actions have successor
                                        // rows looked up; other action types are moved without
                                        // repointing anything.
                                        if (curr_alra.actionType.Equals(NORMETOAdmin.DataActionType.Insert)
                                            || curr_alra.actionType.Equals(NORMETOAdmin.DataActionType.Update)
                                            || curr_alra.actionType.Equals(NORMETOAdmin.DataActionType.Delete))
                                        {
                                            // Successors are rows whose increment count is one
                                            // higher and whose prev pointer names this row; for a
                                            // row with id 120 and increment count 7, the filter is
                                            // increment_count 8, prev_table_number equal to its
                                            // table and prev_id 120.
                                            SqlColumnValue incrementCount_scv = new SqlColumnValue(incrementCount_col, null);
                                            incrementCount_scv.value = curr_alra.incrementCount.Value + 1;
                                            SqlColumnValue prevTableNumber_scv = new SqlColumnValue(prevTableNumber_col, null);
                                            prevTableNumber_scv.value = curr_alra.sourceTableNumber;
                                            SqlColumnValue prevId_scv = new SqlColumnValue(prevId_col, null);
                                            prevId_scv.value = curr_alra.id.Value;

                                            // Successors are searched in the source table and
                                            // every later table; a table where the select returns
                                            // false is skipped.
                                            for (int pj = tableWrapIndex + 1; pj < taskState.tableWrapList.Count; pj++)
                                            {
                                                SqlQueryConditionCollection prevAlraQcc = new SqlQueryConditionCollection();
                                                prevAlraQcc.setColumn(new SqlQueryCondition(incrementCount_scv));
                                                prevAlraQcc.setColumn(new SqlQueryCondition(prevTableNumber_scv));
                                                prevAlraQcc.setColumn(new SqlQueryCondition(prevId_scv));

                                                AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> prevAlraLiCon = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                                                if (!prevAlraLiCon.sqlSelect(taskState.tableWrapList[pj].tableNumber.Value, colColl, prevAlraQcc, false, null, false))
                                                {
                                                    continue;
                                                }

                                                foreach (AuditLog_RecordAction tPrevAlra in prevAlraLiCon.list)
                                                {
                                                    // Successors from all searched tables are merged
                                                    // into one list sorted by object id.
                                                    ValneVo.InsertIntoSortedList(ref prevAlraList, tPrevAlra, NORMETOObject.CompareId());
                                                }
                                            }
                                        }

                                        if (ThreadWrapper.cancelled(taskData2.threadWrap))
                                        {
                                            return;
                                        }

                                        // The copy is retargeted at the destination table and
                                        // given a new insert guid, the GUID text with its dashes
                                        // removed.
                                        AuditLog_RecordAction insert_alra = curr_alra.MakeCopy<AuditLog_RecordAction>(false, false);
                                        insert_alra.sourceTableNumber = tableWrap2.tableNumber.Value;
                                        insert_alra.sqlInsertGuid = Guid.NewGuid().ToString().Replace("-", string.Empty);
                                        alra_cid = new NORMETOObjectId(insert_alra.sqlInsertGuid);
                                        // The copy is claimed by insert guid before the insert, so
                                        // other workers see it as busy while its database id is
                                        // not yet known.
                                        lock (processedAlraList_lockObj)
                                        {
                                            ValneVo.InsertIntoSortedList(ref inProcessAlra_insertGuid_list, alra_cid, NORMETOObjectId.CompareInsertGuid());
                                        }
                                        try
                                        {
                                            // A false return is logged, recorded and ends the
                                            // item; the source row has not been deleted at that
                                            // point.
                                            if (!insert_alra.sqlInsert<AuditLog_RecordAction>(false, insert_alra.sourceTableNumber))
                                            {
                                                taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                                    + "3. Error: failed to insert: "
                                                    + insert_alra.ToString();

                                                NORMETOLog.printToLog(taskState.log, Color.DarkRed);
                                                NORMETOErrorTracker.addStr(ref taskData2.errorTracker, taskState.log, true);
                                                return;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // An exception whose message contains "is full" is
                                            // logged as a warning and break leaves the per-row
                                            // loop only; the outer do loop then continues; any
                                            // other exception is rethrown.
                                            if (ex.Message.ToLower().Contains("is full"))
                                            {
                                                taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                                    + "3. Warning: failed to insert because " + tableWrap2.tableNameRaw + " is full";
                                                NORMETOLog.printToLog(taskState.log, Color.DarkGoldenrod);
                                                taskState.progTrack.addLog(taskState.log);
                                                break;
                                            }
                                            else
                                            {
                                                throw ex;
                                            }
                                        }
                                        // After the insert, the copy's table and new id are added
                                        // to the claim, so it is also busy by table and id.
                                        alra_cid.tableIndex = insert_alra.sourceTableNumber;
                                        alra_cid.id = insert_alra.id.Value;
                                        lock (processedAlraList_lockObj)
                                        {
                                            ValneVo.InsertIntoSortedList(ref inProcessAlra_idSorted_list, alra_cid, NORMETOObjectId.CompareTableIndexAndId());
                                        }

                                        // Successors are repointed to the copy's table and id
                                        // before the original is deleted, so each successor's prev
                                        // pointer always names a row that exists.
                                        if (ValneVo.NotNullOrEmpty(prevAlraList))
                                        {
                                            foreach (AuditLog_RecordAction update_prevAlra in prevAlraList)
                                            {
                                                SqlColumnValue prevIdNew_scv = new SqlColumnValue(prevId_col, null);
                                                SqlColumnValue prevTableNumberNew_scv = new SqlColumnValue(prevTableNumber_col, null);

                                                SqlQueryConditionCollection prevAlra_update_qcc = new SqlQueryConditionCollection();
                                                update_prevAlra.prevTableNumber = insert_alra.sourceTableNumber;
                                                prevTableNumberNew_scv.value = update_prevAlra.prevTableNumber;
                                                update_prevAlra.prevId = insert_alra.id.Value;
                                                prevIdNew_scv.value = update_prevAlra.prevId;
                                                prevAlra_update_qcc.setColumn(new SqlQueryCondition(prevTableNumberNew_scv));
                                                prevAlra_update_qcc.setColumn(new SqlQueryCondition(prevIdNew_scv));
                                                if (!update_prevAlra.sqlUpdate<AuditLog_RecordAction>(prevAlra_update_qcc, null, false, false))
                                                {
                                                    taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                                        + "3. Error: failed to update: "
                                                        + update_prevAlra.ToString();

                                                    NORMETOLog.printToLog(taskState.log, Color.DarkRed);
                                                    NORMETOErrorTracker.addStr(ref taskData2.errorTracker, taskState.log, true);
                                                    return;
                                                }
                                            }
                                        }

                                        // The original row is deleted only after the copy is
                                        // inserted and all successors are repointed.
                                        if (!curr_alra.sqlDelete())
                                        {
                                            taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                                + "3. Error: failed to delete: "
                                                + curr_alra.ToString();

                                            NORMETOLog.printToLog(taskState.log, Color.DarkRed);
                                            NORMETOErrorTracker.addStr(ref taskData2.errorTracker, taskState.log, true);
                                            return;
                                        }

                                        // With verify on, the new copy and every repointed
                                        // successor are verified; any failure is logged and ends
                                        // the item.
                                        if (taskState.data2.verify)
                                        {
                                            if (!insert_alra.verify(true, null, null, null))
                                            {
                                                taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                                    + "3. Error: failed to verify (2): "
                                                    + insert_alra.ToString();

                                                NORMETOLog.printToLog(taskState.log, Color.DarkRed);
                                                NORMETOErrorTracker.addStr(ref taskData2.errorTracker, taskState.log, true);
                                                return;
                                            }

                                            if (ValneVo.NotNullOrEmpty(prevAlraList))
                                            {
                                                foreach (AuditLog_RecordAction prevAlra in prevAlraList)
                                                {
                                                    if (!prevAlra.verify(true, null, null, null))
                                                    {
                                                        taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                                            + "3. Error: failed to verify (3): "
                                                            + prevAlra.ToString();

                                                        NORMETOLog.printToLog(taskState.log, Color.DarkRed);
                                                        NORMETOErrorTracker.addStr(ref taskData2.errorTracker, taskState.log, true);
                                                        return;
                                                    }
                                                }
                                            }
                                        }

                                        // tRowsPerSecond keeps the count including this row, and
                                        // that value is the one logged if this thread writes the
                                        // progress line.
                                        long tRowsPerSecond = Interlocked.Increment(ref rowsPerSecond);
                                        Interlocked.Increment(ref movedRowCount);
                                        Interlocked.Increment(ref movedRowCountTotal);
                                        // Same double-checked pattern as backup-and-remove: one
                                        // thread per second logs, resets rowsPerSecond and
                                        // restarts the watch.
                                        if (progSw.ElapsedMilliseconds >= 1000)
                                        {
                                            lock (progSw_lockObj)
                                            {
                                                if (progSw.ElapsedMilliseconds >= 1000)
                                                {
                                                    Interlocked.Exchange(ref rowsPerSecond, 0);
                                                    taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true)
                                                        + "3. "
                                                        + movedRowCountTotal.ToString()
                                                        + " rows complete, "
                                                        + tRowsPerSecond.ToString()
                                                         + " per second";

                                                    NORMETOLog.printToLog(taskState.log);
                                                    taskState.progTrack.addLog(taskState.log);
                                                    progSw.Restart();
                                                }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        // Runs for every row however the body exits, releasing the
                                        // copy's claims by id and guid and the related ids claimed
                                        // for this row.
                                        lock (processedAlraList_lockObj)
                                        {
                                            ValneVo.RemoveAllMatching(alra_cid, inProcessAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId());
                                            ValneVo.RemoveAllMatching(alra_cid, inProcessAlra_insertGuid_list, NORMETOObjectId.CompareInsertGuid());

                                            // getItemAtIndex reads the slot filled during
                                            // claiming; a row with no related ids has a null slot
                                            // there.
                                            List<NORMETOObjectId> tRelatedCIDList_move = NORMETOArray.getItemAtIndex(tRelatedIdList_move, pi);
                                            ValneVo.RemoveAllMatching(tRelatedCIDList_move, inProcessAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId());
                                            ValneVo.RemoveAllMatching(tRelatedCIDList_move, inProcessAlra_insertGuid_list, NORMETOObjectId.CompareInsertGuid());
                                        }
                                    }
                                }
                                #endregion //move next row to currenttable
                            } while (!RensaFen.ApplicationEnding);

                            #endregion //move
                        }
                        finally
                        {
                        }
                    };

                worker(taskData2_, queueItem);
            }

            /// <summary>
            /// Shows a modal list of options and returns the control after the window is closed, so
            /// the caller reads the choice from it; returns null without showing anything if the
            /// task was cancelled.
            /// </summary>
            internal ChooseOptionUserCtrl showSelectLastBackupTableDialog(TaskData data2, string[] columnNameArr, int[] columnWidthArr, string[][] optionStrArr, object[] optionObjArr)
            {
                if (ThreadWrapper.cancelled(data2.threadWrap))
                {
                    return null;
                }

                ChooseOptionUserCtrl chooseOptionUserCtrl = new ChooseOptionUserCtrl();
                // The prompt asks for the last table to back up and remove; columns, widths, row
                // strings and attached objects come straight from the caller.
                chooseOptionUserCtrl.init("Select the last table that you want to backup and remove.", columnNameArr, columnWidthArr, optionStrArr, optionObjArr, null, null);
                chooseOptionUserCtrl.Dock = DockStyle.Fill;

                Form form = new Form();
                form.Controls.Add(chooseOptionUserCtrl);
                form.Size = new Size(800, 600);
                // ShowDialog blocks the calling thread until the user closes the 800 by 600
                // window.
                form.ShowDialog();

                return chooseOptionUserCtrl;
            }

			#endregion //internal methods
            #region private methods
            #endregion //private methods
            #region properties
            #endregion //properties
            #region fields
            #endregion //fields
        }

        public partial class TaskData : NORMETOTaskData
        {
            #region events
            #endregion //events
            #region public methods
            #endregion //public methods
            #region private methods
            #endregion //private methods
            #region properties
            #endregion //properties
            #region fields

            /// <summary>
            /// Chooses which TaskType run the task performs.
            /// </summary>
            public AuditLog_Utilities.Task.TaskType task;
            public bool removeExtraneousData;
            public bool deleteNonDataRowsInDateRange;
            public bool deleteDataRowsInDateRange;
            /// <summary>
            /// Inclusive lower bound of the delete range in backup-and-remove; null leaves the
            /// range open at the start.
            /// </summary>
            public DateTime? deleteStartDateTime;
            /// <summary>
            /// Inclusive upper bound of the delete range; null leaves the range open at the end.
            /// </summary>
            public DateTime? deleteEndDateTime;
            public bool moveRowsBackAndDeleteEmtpyTables;
            public string backupRestoreTempPath;
            public string backupRestorePath;
            public string databaseDataPath;
            public NORMETOWindowsService.ServiceInfo databaseServiceInfo;
            /// <summary>
            /// When true, both worker methods verify rows after writing them and stop the item on
            /// the first failure.
            /// </summary>
            public bool verify;
            public int maxThreadCount;
            public int maxRowQueueSize;
            public List<string> installPathList;
            public string installPath;

            #endregion //fields
        }

		#endregion //nested types
	}
}
