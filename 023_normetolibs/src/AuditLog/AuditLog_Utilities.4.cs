/*
 * Nested state objects act as per-item handlers for a multi-threaded audit_log task, sharing
 * counters, locks and sorted id lists between concurrent calls. ArchiveState.getCount and
 * DeleteState.getCount each count the matching rows of one source table into totalCount.
 * ArchiveState.archive takes one record action, claims its related ids, rebuilds each related set,
 * regenerates the data, zips it, rehashes it and writes it back with data_cleanup_version_number
 * set to 1. PurgeState.purge deletes rows of selected action types within a date window and logs
 * the count. Counters change through Interlocked, lists and the progress stopwatch only under
 * their lock objects.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using normeto.opti.utilities;
using VelteRix;

namespace normeto.libs.AuditLog {
public partial class AuditLog_Utilities {
    
	#region task
	public partial class Task : NORMETOTask {
		#region steps
		#region archive
		/// <summary>
		/// What the step states share with the running task: its task data, the last log line
		/// and the progress tracker the lines go to, and the audit_log tables being worked on.
		/// </summary>
		internal sealed class TaskState {
			public AuditLog_Utilities.TaskData data2;
			public string log;
			public ProgressTracker progTrack;
			public List<SqlTableWrapper> tableWrapList;
		}

		internal sealed partial class ArchiveState {
			/// <summary>
			/// Shared by every call on this state and used by getCount; it must be assigned before
			/// the first call, or the count line throws.
			/// </summary>
			public AuditLog_RecordAction.ObjectSqlHandler<AuditLog_RecordAction> objSqlHandler;
			/// <summary>
			/// Sum of the per-table counts added by getCount; archive only uses it as the
			/// denominator in its progress line.
			/// </summary>
			public int totalCount;
			public object processedAlraList_lockObj;
			/// <summary>
			/// Ids of related records that some archive call is working on right now; each call
			/// removes its own ids in its finally block.
			/// </summary>
			public List<NORMETOObjectId> inProcessAlra_idSorted_list;
			public object alreadyProcessedAlra_lockObj;
			/// <summary>
			/// Ids that have been claimed at least once; the shown code never removes entries, so a
			/// related group is archived at most once per state object.
			/// </summary>
			public List<NORMETOObjectId> alreadyProcessedAlra_idSorted_list;
			/// <summary>
			/// Increased by the number of related ids after each successful archive, so it is
			/// counted in rows like totalCount.
			/// </summary>
			public int completeCount;
			/// <summary>
			/// Limits progress lines to about one per 1000 ms, measured from the last Restart.
			/// </summary>
			public Stopwatch progSw;
			public object progSw_lockObj;
			public TaskState taskState;

			#region getCount
			/// <summary>
			/// Queue handler run per source table; argArr[0] must be a SqlTableWrapper, otherwise
			/// the cast or the null check throws.
			/// </summary>
			internal void getCount(NORMETOTaskData taskData2, QueueItem queueItem) {
				#region declarations
				if(!(taskData2 is AuditLog_Utilities.TaskData) || queueItem == null) {//this should always be true
					throw new Exception();
				}
				// A cancelled run returns without adding anything, so totalCount can end up below
				// the real row count.
				if(ThreadWrapper.cancelled(taskData2.threadWrap)) {
					return;
				}
				SqlTableWrapper sourceTable = (SqlTableWrapper)NORMETOArray.getItemAtIndex(queueItem.argArr, 0);
				if(sourceTable == null) {
					throw new Exception();
				}
				#endregion

				// Counts Insert, Update and Delete rows of the four data types that archive
				// rewrites, also passing the current cleanup version number and a
				// less-than-or-equal operator.
				int sourceTableCount = objSqlHandler.getCount(sourceTable.tableNumber.Value, null, null, false, new List<NORMETOAdmin.DataActionType> { NORMETOAdmin.DataActionType.Insert, NORMETOAdmin.DataActionType.Update, NORMETOAdmin.DataActionType.Delete },
					new List<NORMETOAdmin.DataType> { NORMETOAdmin.DataType.Hl7Record, NORMETOAdmin.DataType.PatientFileData, NORMETOAdmin.DataType.PatientPhotoData, NORMETOAdmin.DataType.InsuranceCardData }, null, null,
					SqlQueryCondition.Operator.LessThanOrEqualTo, true, dataCleanupVersionNumber_current, taskData2.threadWrap);
				// Interlocked keeps the sum correct when several tables are counted at the same
				// time.
				Interlocked.Add(ref totalCount, sourceTableCount);
			}
			#endregion
			#region archive
			/// <summary>
			/// Queue handler for one record action in argArr[0]; any failure logs the error,
			/// records it in the task's error tracker and ends this item without throwing.
			/// </summary>
			internal void archive(NORMETOTaskData taskData2, QueueItem queueItem) {
				#region declarations
				if(!(taskData2 is AuditLog_Utilities.TaskData) || queueItem == null) {//this should always be true
					throw new Exception();
				}
				AuditLog_Utilities.TaskData taskData = (AuditLog_Utilities.TaskData)taskData2;
				// Each item starts with a new error tracker, so only errors from this item are
				// held on the task data afterwards.
				taskData.errorTracker = new NORMETOErrorTracker();
				if(ThreadWrapper.cancelled(taskData.threadWrap)) {
					return;
				}
				#endregion
				List<NORMETOObjectId> currRelatedAlrIdList = null;
				List<NORMETOObjectId> rebuiltAlraIdList = null;
				try {
					AuditLog_RecordAction targetAlra = (AuditLog_RecordAction)NORMETOArray.getItemAtIndex(queueItem.argArr, 0);
					// Optional check before any change; a record that fails verification is
					// skipped with nothing written.
					if(taskState.data2.verify) {
						if(!targetAlra.verify(true)) {
							taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true) + "1. Error: failed to verify (1): " + targetAlra.ToString();
							NORMETOLog.printToLog(taskState.log, Color.DarkRed);
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, taskState.log, true);
							return;
						}
					}

					#region get list of related alras
					// Assigned before the first lock so the finally block can remove these ids on
					// every later exit.
					currRelatedAlrIdList = targetAlra.getRelatedIdList();
					lock(processedAlraList_lockObj) {
						foreach(NORMETOObjectId currRelatedAlraId in currRelatedAlrIdList) {
							// If any related id is held by another call, this item returns at once
							// without archiving.
							if(ValneVo.SearchList_GetFirstMatching(currRelatedAlraId, inProcessAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId()) != null) {
								return;
							}
						}
						ValneVo.InsertListIntoSortedList(ref inProcessAlra_idSorted_list, currRelatedAlrIdList, NORMETOObjectId.CompareTableIndexAndId(), false);
					}
					// The second check runs only once the ids are claimed as in progress. Ids are
					// marked processed here, before the rewrite, so a later failure does not make
					// them eligible again in this run.
					lock(alreadyProcessedAlra_lockObj) {
						foreach(NORMETOObjectId currRelatedAlraId in currRelatedAlrIdList) {
							if(ValneVo.SearchList_GetFirstMatching(currRelatedAlraId, alreadyProcessedAlra_idSorted_list, NORMETOObjectId.CompareTableIndexAndId()) != null) {
								return;
							}
						}
						ValneVo.InsertListIntoSortedList(ref alreadyProcessedAlra_idSorted_list, currRelatedAlrIdList, NORMETOObjectId.CompareTableIndexAndId(), false);
					}
					#endregion
					List<List<AuditLog_RecordAction>> relatedAlraSetList = targetAlra.getRelatedSets();
					// Related sets are handled from the last one to the first.
					for(int relatedAlraSetIndex = relatedAlraSetList.Count - 1; relatedAlraSetIndex >= 0; relatedAlraSetIndex--) {
						List<AuditLog_RecordAction> currRelatedAlraSet = relatedAlraSetList[relatedAlraSetIndex];
						currRelatedAlraSet = BasicUtilities.cloneList(currRelatedAlraSet, true, false, true);
						// The rebuild gets the task's progress tracker and error tracker, so its
						// own messages go to the same places as the ones written here.
						if(!AuditLog_RecordAction.rebuildSet(currRelatedAlraSet, true, taskData2.threadWrap, taskState.progTrack, ref taskData2.errorTracker)) {
							taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true) + "1b. Error: failed to rebuild set, target: " + targetAlra.ToString();
							NORMETOLog.printToLog(taskState.log, Color.DarkRed);
							NORMETOErrorTracker.addStr(ref taskData2.errorTracker, taskState.log, true);

							// After a failed rebuild, each record in the set gets only
							// data_cleanup_version_number = 1 written; its data columns are left
							// as they were.
							for(int currRelatedAlraSetIndex = 0; currRelatedAlraSetIndex < currRelatedAlraSet.Count; currRelatedAlraSetIndex++) {
								AuditLog_RecordAction currRelatedAlra = currRelatedAlraSet[currRelatedAlraSetIndex];
								SqlQueryConditionCollection sqlUpdateSetColumns = new SqlQueryConditionCollection();
								sqlUpdateSetColumns.disableAutoColumn = true;
								currRelatedAlra.dataCleanupVersionNumber = 1;
								SqlColumn sqlDataCleanupVersionNumberColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_cleanup_version_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
								sqlUpdateSetColumns.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlDataCleanupVersionNumberColumn, currRelatedAlra.dataCleanupVersionNumber)));

								// Cancellation is honoured only before the first record of the set
								// is written, so a set that has started is finished.
								if(ThreadWrapper.cancelled(taskData.threadWrap) && currRelatedAlraSetIndex == 0) {
									return;
								}
								// Any failed update ends the whole item, leaving the remaining
								// records and sets unwritten.
								if(!currRelatedAlra.sqlUpdate<AuditLog_RecordAction>(sqlUpdateSetColumns)) {
									taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true) + "1. Error: failed to update: " + currRelatedAlra.ToString();
									NORMETOLog.printToLog(taskState.log, Color.DarkRed);
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, taskState.log, true);
									return;
								}
							}
						}
						else {
							if(ThreadWrapper.cancelled(taskData2.threadWrap)) {
								return;
							}
							//regenerate data from diffs
							for(int currRelatedAlraSetIndex = 0; currRelatedAlraSetIndex < currRelatedAlraSet.Count; currRelatedAlraSetIndex++) {
								//clear post and pre data if possible
								if(ThreadWrapper.cancelled(taskData.threadWrap)) {
									return;
								}
								AuditLog_RecordAction currRelatedAlra = currRelatedAlraSet[currRelatedAlraSetIndex];
								// The casts rely on dataType matching the payload type: Hl7Record
								// clears msgList, the three file types clear their byte data, and
								// any other type keeps its payload.
								if(currRelatedAlra.dataType.Equals(NORMETOAdmin.DataType.Hl7Record)) {
									if(currRelatedAlra.preDataObj != null) {
										hl7_record hl7_Pre = (hl7_record)currRelatedAlra.preDataObj;
										hl7_Pre.msgList = null;
									}
									if(currRelatedAlra.postDataObj != null) {
										hl7_record hl7_Post = (hl7_record)currRelatedAlra.postDataObj;
										hl7_Post.msgList = null;
									}
								}
								else if(currRelatedAlra.dataType.Equals(NORMETOAdmin.DataType.PatientFileData) || currRelatedAlra.dataType.Equals(NORMETOAdmin.DataType.PatientPhotoData) || currRelatedAlra.dataType.Equals(NORMETOAdmin.DataType.InsuranceCardData)) {
									if(currRelatedAlra.preDataObj != null) {
										FileData fileData = (FileData)currRelatedAlra.preDataObj;
										fileData.data = null;
									}
									if(currRelatedAlra.postDataObj != null) {
										FileData fileData = (FileData)currRelatedAlra.postDataObj;
										fileData.data = null;
									}
								}
							}
							if(ThreadWrapper.cancelled(taskData.threadWrap)) {
								return;
							}
							// The data is regenerated for the whole set at once, after every
							// payload in it was cleared; the return value is not checked.
							AuditLog_RecordAction.regenerateDataForSet(currRelatedAlraSet);
							if(ThreadWrapper.cancelled(taskData.threadWrap)) {
								return;
							}

							// Builds one update per record covering data_cleanup_version_number,
							// increment_count, prev_table_number, prev_id, data_zipped, pre_data,
							// pre_data_diff, post_data, post_data_diff and hash.
							for(int currRelatedAlraSetIndex = 0; currRelatedAlraSetIndex < currRelatedAlraSet.Count; currRelatedAlraSetIndex++) {
								AuditLog_RecordAction currRelatedAlra = currRelatedAlraSet[currRelatedAlraSetIndex];
								SqlQueryConditionCollection sqlUpdateSetColumns = new SqlQueryConditionCollection();
								sqlUpdateSetColumns.disableAutoColumn = true;
								//set data cleanup
								currRelatedAlra.dataCleanupVersionNumber = 1;
								// Each column is found by name in SqlColumnListStatic; the one
								// variable is reused for every column below.
								SqlColumn sqlDataCleanupVersionNumberColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_cleanup_version_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
								sqlUpdateSetColumns.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlDataCleanupVersionNumberColumn, currRelatedAlra.dataCleanupVersionNumber)));
									//get from diff
								sqlDataCleanupVersionNumberColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("increment_count"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
								sqlUpdateSetColumns.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlDataCleanupVersionNumberColumn, currRelatedAlra.incrementCount)));
								sqlDataCleanupVersionNumberColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_table_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
								sqlUpdateSetColumns.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlDataCleanupVersionNumberColumn, currRelatedAlra.prevTableNumber)));
								sqlDataCleanupVersionNumberColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
								sqlUpdateSetColumns.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlDataCleanupVersionNumberColumn, currRelatedAlra.prevId)));
								sqlDataCleanupVersionNumberColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_zipped"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
								// The flag is also set on the object itself, not only in the
								// update, so the object matches the row that is written.
								currRelatedAlra.dataZipped = true;
								sqlUpdateSetColumns.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlDataCleanupVersionNumberColumn, currRelatedAlra.dataZipped)));
								//zip
								byte[] preDataByteArr = null;
								// A null or empty string writes null to pre_data instead of a
								// zipped empty value.
								if(!string.IsNullOrEmpty(currRelatedAlra.preDataStr)) {
									preDataByteArr = CNIGZip.Zip(currRelatedAlra.preDataStr);
								}
								sqlDataCleanupVersionNumberColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_data"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
								sqlUpdateSetColumns.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlDataCleanupVersionNumberColumn, preDataByteArr)));
								string preDataDiffZipStr = null;
								// Diff items are turned into text and zipped, then the bytes are
								// turned back into a string, so the diff columns hold strings
								// while pre_data and post_data hold byte arrays.
								if(NORMETOArray.NotNullOrEmpty(currRelatedAlra.preDataDiffItemArr)) {
									preDataDiffZipStr = normeto.libs.StringDifference.Diff.Item.ToString(currRelatedAlra.preDataDiffItemArr);
									byte[] zippedByteArr = CNIGZip.Zip(preDataDiffZipStr);
										//save as string, so that reader can access (as string)
									preDataDiffZipStr = NORMETOAdmin.ByteArrayToStr(zippedByteArr);
								}
								sqlDataCleanupVersionNumberColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_data_diff"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
								sqlUpdateSetColumns.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlDataCleanupVersionNumberColumn, preDataDiffZipStr)));
								byte[] postDataByteArr = null;
								if(!string.IsNullOrEmpty(currRelatedAlra.postDataStr)) {
									postDataByteArr = CNIGZip.Zip(currRelatedAlra.postDataStr);
								}
								sqlDataCleanupVersionNumberColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("post_data"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
								sqlUpdateSetColumns.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlDataCleanupVersionNumberColumn, postDataByteArr)));
								string postDataDiffZipStr = null;
								if(NORMETOArray.NotNullOrEmpty(currRelatedAlra.postDataDiffItemArr)) {
									postDataDiffZipStr = normeto.libs.StringDifference.Diff.Item.ToString(currRelatedAlra.postDataDiffItemArr);
									byte[] zippedByteArr = CNIGZip.Zip(postDataDiffZipStr);
										//save as string, so that reader can access (as string)
									postDataDiffZipStr = NORMETOAdmin.ByteArrayToStr(zippedByteArr);
								}
								sqlDataCleanupVersionNumberColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("post_data_diff"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
								sqlUpdateSetColumns.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlDataCleanupVersionNumberColumn, postDataDiffZipStr)));
									//replace hash with new one
								sqlDataCleanupVersionNumberColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("hash"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
								// The hash is generated after every field above has been assigned,
								// and the out argument stores it straight into
								// currRelatedAlra.hash before it is added as the last column.
								if(!currRelatedAlra.generateEncryptedHash(false, out currRelatedAlra.hash)) {
									taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true) + "1. Error: failed to generate hash: " + currRelatedAlra.ToString();
									NORMETOLog.printToLog(taskState.log, Color.DarkRed);
									taskState.progTrack.addLog(taskState.log);
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, taskState.log, true);
									return;
								}
								sqlUpdateSetColumns.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlDataCleanupVersionNumberColumn, currRelatedAlra.hash)));
								if(ThreadWrapper.cancelled(taskData.threadWrap) && currRelatedAlraSetIndex == 0) {
									return;
								}
								// The integrity check runs before the write; a failure ends the
								// item with this record left unwritten.
								if(!currRelatedAlra.checkHashIntegrity()) {
									taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true) + "1. Error: failed to check hash integrity (5): " + currRelatedAlra.ToString();
									NORMETOLog.printToLog(taskState.log, Color.DarkRed);
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, taskState.log, true);
									return;
								}
								
								// rebuiltAlraIdList is local to this call and keyed by source
								// table and id. A record found in more than one set is written
								// only once: because sets run from last to first, the copy from
								// the set with the higher index is the one written.
								NORMETOObjectId rebuiltAlraId = new NORMETOObjectId(currRelatedAlra.sourceTableNumber, currRelatedAlra.id.Value);
								if(ValneVo.SearchList_GetFirstMatching(rebuiltAlraId, rebuiltAlraIdList, NORMETOObjectId.CompareTableIndexAndId()) == null) {
									if(!currRelatedAlra.sqlUpdate<AuditLog_RecordAction>(sqlUpdateSetColumns)) {
										taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true) + "1. Error: failed to update: " + currRelatedAlra.ToString();
										NORMETOLog.printToLog(taskState.log, Color.DarkRed);
										NORMETOErrorTracker.addStr(ref taskData.errorTracker, taskState.log, true);
										return;
									}
									ValneVo.InsertIntoSortedList(ref rebuiltAlraIdList, rebuiltAlraId, NORMETOObjectId.CompareTableIndexAndId());
								}
							}
						}
					}
					if(ThreadWrapper.cancelled(taskData.threadWrap)) {
						return;
					}
					// Optional second verification after the rewrite; failure is logged but the
					// rows already written stay.
					if(taskState.data2.verify) {
						if(!targetAlra.verify(true)) {
							taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true) + "1. Error: failed to verify (2): " + targetAlra.ToString();
							NORMETOLog.printToLog(taskState.log, Color.DarkRed);
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, taskState.log, true);
							return;
						}
					}
					// Adds the number of related ids rather than 1, for example 3 for a target
					// with three related records.
					Interlocked.Add(ref completeCount, ValneVo.getCount(currRelatedAlrIdList));
					// The outer check avoids taking the lock on most calls. The check inside the
					// lock lets only one thread log and restart the stopwatch, producing a line
					// such as "1. 1200 out of 5000 rows complete".
					if(progSw.ElapsedMilliseconds >= 1000) {
						lock(progSw_lockObj) {
							if(progSw.ElapsedMilliseconds >= 1000) {
								taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true) + "1. " + completeCount + " out of " + totalCount + " rows complete";
								NORMETOLog.printToLog(taskState.log);
								taskState.progTrack.addLog(taskState.log);
								progSw.Restart();
							}
						}
					}
				}
				finally {
					// Runs on every exit after the related ids were fetched, including early
					// returns and exceptions, and removes those ids from the in-progress list.
					lock(processedAlraList_lockObj) {
						if(currRelatedAlrIdList != null) {
							ValneVo.RemoveAllMatching(inProcessAlra_idSorted_list, currRelatedAlrIdList, NORMETOObjectId.CompareTableIndexAndId());
						}
					}
				}
			}
			#endregion
		}
		#endregion
		#region purge
		/// <summary>
		/// State for the purge step: a running total of deleted rows and the shared task state.
		/// </summary>
		internal sealed class PurgeState {
			public int totalCount;
			public TaskState taskState;

			/// <summary>
			/// Queue handler per source table; a fresh SQL handler is created for each call instead
			/// of a shared one.
			/// </summary>
			internal void purge(NORMETOTaskData taskData2, QueueItem queueItem) {
				#region declarations
				if(!(taskData2 is AuditLog_Utilities.TaskData) || queueItem == null) {//this should always be true
					throw new Exception();
				}
				if(ThreadWrapper.cancelled(taskData2.threadWrap)) {
					return;
				}
				SqlTableWrapper sourceTable = (SqlTableWrapper)NORMETOArray.getItemAtIndex(queueItem.argArr, 0);
				if(sourceTable == null) {
					throw new Exception();
				}
				int deleted = 0;
				AuditLog_RecordAction.ObjectSqlHandler<AuditLog_RecordAction> objSqlHandler = new AuditLog_RecordAction.ObjectSqlHandler<AuditLog_RecordAction>();
				#endregion

				//remove from the only dependency table
				objSqlHandler.delete(sourceTable.tableNumber.Value, new List<NORMETOAdmin.DataActionType> { NORMETOAdmin.DataActionType.Copy, NORMETOAdmin.DataActionType.None, NORMETOAdmin.DataActionType.Print, NORMETOAdmin.DataActionType.Query, NORMETOAdmin.DataActionType.View }, taskState.data2.deleteStartDateTime, taskState.data2.deleteEndDateTime, out deleted);
				// Adds up deleted rows across all tables purged at the same time.
				Interlocked.Add(ref totalCount, deleted);

				#region steps
				// The log line reports only this table's deletions, not the running total.
				int currRelationList_deleted = deleted;
				taskState.log = NORMETOStackTrace.getTypeAndMethodStr(true) + "2a. " + currRelationList_deleted + " rows deleted from " + sourceTable.tableNameRaw;
				NORMETOLog.printToLog(taskState.log);
				taskState.progTrack.addLog(taskState.log);
				#endregion
			}
		}

		internal sealed partial class DeleteState {
			/// <summary>
			/// Same shared fields as ArchiveState, and getCount adds to totalCount in the same way.
			/// </summary>
			public AuditLog_RecordAction.ObjectSqlHandler<AuditLog_RecordAction> objSqlHandler;
			public int totalCount;
			public object processedAlraList_lockObj;
			public List<NORMETOObjectId> inProcessAlra_idSorted_list;
			public object alreadyProcessedAlra_lockObj;
			public List<NORMETOObjectId> alreadyProcessedAlra_idSorted_list;
			public int completeCount;
			public Stopwatch progSw;
			public object progSw_lockObj;
			public TaskState taskState;

			#region getCount
			internal void getCount(NORMETOTaskData taskData2, QueueItem queueItem) {
				#region declarations
				if(!(taskData2 is AuditLog_Utilities.TaskData) || queueItem == null) {//this should always be true
					throw new Exception();
				}
				if(ThreadWrapper.cancelled(taskData2.threadWrap)) {
					return;
				}
				SqlTableWrapper sourceTable = (SqlTableWrapper)NORMETOArray.getItemAtIndex(queueItem.argArr, 0);
				if(sourceTable == null) {
					throw new Exception();
				}
				#endregion

				// Unlike the archive count, this one covers Insert, Update and Delete rows of any
				// data type, limited by the delete date window and not by a cleanup version.
				int sourceTableCount = objSqlHandler.getCount(sourceTable.tableNumber.Value, null, null, false, new List<NORMETOAdmin.DataActionType> { NORMETOAdmin.DataActionType.Insert, NORMETOAdmin.DataActionType.Update, NORMETOAdmin.DataActionType.Delete },
					null, taskState.data2.deleteStartDateTime, taskState.data2.deleteEndDateTime,
					SqlQueryCondition.Operator.LessThanOrEqualTo, true, null, taskData2.threadWrap);
				Interlocked.Add(ref totalCount, sourceTableCount);
			}
			#endregion
		}
		#endregion
		#endregion
	}
	#endregion

}
}
