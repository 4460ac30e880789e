/*
 * Rebuilds the full serialized data of audit-log record actions from chains of entries that each
 * store either a full snapshot or diffs against the entry before them. rebuild walks a chain back
 * from a target entry to its starting entry, and optionally forward through the entries after it.
 * It then replays the chain in order through generateNextDataStr, which carries a running pre/post
 * data string pair from entry to entry. regenerateDataForSet works the other way: it rewrites the
 * stored snapshot and diff fields of an ordered list from the entries' data objects. The rest of
 * the file loads UI reference data for an entry's view type, and defines a cloneable wrapper plus
 * static lock objects and init flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;
using MySql.Data.MySqlClient;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class AuditLog_RecordAction : AuditLog_Base
    {
        /// <summary>
        /// Longest chain rebuild will extend when adding. If the matched previous entry already has
        /// incrementCount 10 (or more), the new target is reset to incrementCount 1 and so starts a
        /// new chain. This caps how many entries a later rebuild has to walk back through.
        /// </summary>
        public static int rebuild_add_max_incrementCount = 10;

        /// <summary>
        /// Returns false when cancelled, or when an Add rebuild decides that target must start a
        /// new chain: target.incrementCount is then set to 1. Errors in a Retrieve rebuild are
        /// logged to the log, progress tracker and error tracker, then thrown. On success,
        /// listCont.list holds the chain oldest first, and preDataStr/postDataStr hold the data
        /// reached after replaying its last entry.
        /// </summary>
        public static bool rebuild<T> (RebuildPurpose rebuildPurpose, ref ListContainer<T> listCont, AuditLog_RecordAction target, bool addTarget, bool retrieveAllNext, bool deserializeDataToObjects, out string preDataStr, out string postDataStr, ThreadWrapper bwWrap = null, ProgressTracker progTrack = null, NORMETOErrorTracker errorTracker = null)
            where T : AuditLog_RecordAction, new ()
        {
            // The outputs start as null, so a null target with an empty listCont returns true with
            // both strings null. A null target with a non-empty listCont under Retrieve still
            // replays listCont as given.
            preDataStr = null;
            postDataStr = null;
            string msg = null;

            if (target != null)
            {
                // An Insert holds its full data in postDataStr, so no earlier entries are needed
                // and that string is the result directly.
                if (target.actionType.Equals(NORMETOAdmin.DataActionType.Insert))
                {
                    if (String.IsNullOrEmpty(target.postDataStr))
                    {
                        msg = VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "target.postDataStr is null or empty: " + target.ToString();
                        NORMETOLog.printToLog(msg, Color.DarkRed);
                        ProgressTracker.addLog(progTrack, msg);
                        NORMETOErrorTracker.addStr(ref errorTracker, msg);
                        throw new Exception();
                    }
                    postDataStr = target.postDataStr;

                    if (addTarget)
                    {
                        // listCont may be created here; callers must use the ref value afterwards,
                        // not their own old reference.
                        if (listCont == null)
                            listCont = new ListContainer<T>();
                        ValneVo.Add(ref listCont.list, (T)target);
                    }
                }
                else if (target.actionType.Equals(NORMETOAdmin.DataActionType.Update) || target.actionType.Equals(NORMETOAdmin.DataActionType.Delete))
                {
                    if (listCont == null)
                        listCont = new ListContainer<T>();

                    AuditLog_RecordAction curr = null;

                    // A target without an id has no prevId links to follow yet, so its predecessor
                    // is found by a keyed search instead. A target with an id starts the backward
                    // walk from itself.
                    if (target.id == null)
                    {
                        List<NORMETOAdmin.DataActionType> addActionTypeList = new List<NORMETOAdmin.DataActionType>() { NORMETOAdmin.DataActionType.Insert, NORMETOAdmin.DataActionType.Update };

                        if (ThreadWrapper.cancelled(bwWrap)) return false;
                        List<int> acctidFullList = null;
                        ValneVo.Add(ref acctidFullList, target.acctid);
                        ValneVo.InsertListIntoSortedList(ref acctidFullList, target.acctidList, NORMETOInt.CompareNormal(), false);
                        
                        List<DateTime> dateFullList = null;
                        if (target.dataDate != null)
                            ValneVo.Add(ref dateFullList, target.dataDate.Value);
                        ValneVo.InsertListIntoSortedList(ref dateFullList, target.dataDateList, DateTimeHelpers.CompareDateTime(), false);

                        bool select3_orderByDescending = false; // most recent first
                        if (rebuildPurpose.Equals(RebuildPurpose.Add))
                        {
                            select3_orderByDescending = true; // NOTE: will also grab key entry mistakes.
                        }

                        bool found = false;
                        // Asks for at most one prior Insert or Update entry that matches target's
                        // acctid, dataId/dataId2/dataId3, dataDate and dataType, with a date
                        // before target.date. When it is found, it is placed in listCont.list,
                        // where it is read back just below.
                        found = listCont.select3(select3_orderByDescending,
                                             target.acctid, target.dataId, target.dataId2, target.dataId3, target.dataDate,
                                             addActionTypeList, target.dataType, target.date,
                                             SqlQueryCondition.Operator.LessThan, true, true, 1,
                                             bwWrap
                        );
                        // With no predecessor, an Add target becomes a chain start (incrementCount
                        // 1). A Retrieve just falls through and walks back from target itself.
                        if (!found)
                        {
                            if (rebuildPurpose.Equals(RebuildPurpose.Add))
                            {
                                target.incrementCount = 1;
                                return false;
                            }
                        }
                        else
                        {
                            curr = (AuditLog_RecordAction)listCont.list[0];

                            if (rebuildPurpose.Equals(RebuildPurpose.Add))
                            {
                                // Example: the found entry has incrementCount 10, which equals the
                                // max, so target gets 1 and the chain is not extended. A
                                // predecessor failing its hash check is also not built upon.
                                if (curr.incrementCount.Value >= rebuild_add_max_incrementCount || !curr.checkHashIntegrity())
                                {
                                    target.incrementCount = 1;
                                    return false;
                                }
                            }
                        }
                    }

                    if (curr == null)
                        curr = target;

                    List<T> prevList = null;

                    // note: loop thru all previous actions until type insert is found
                    do
                    {
                        // The walk ends when the current entry has no prevId or has incrementCount
                        // 1, which marks the entry a chain starts from. If incrementCount is null,
                        // only a missing prevId stops it. The do-while also exits once the
                        // application is ending, leaving prevList partial.
                        if (ThreadWrapper.cancelled(bwWrap)) return false;

                        // always need to find type insert to start
                        if (curr.prevId == null || (curr.incrementCount != null && curr.incrementCount.Value == 1))
                            break;

                        long prevId = curr.prevId.Value;

                        // A missing prevTableNumber is looked up as table 0.
                        long prevTableNumber = curr.prevTableNumber != null ? curr.prevTableNumber.Value : 0;

                        // Each predecessor must carry exactly one less incrementCount. Example:
                        // curr at 4 looks up prevId in prevTableNumber with incrementCount 3. A
                        // null count leaves the lookup unconstrained by count.
                        int? targetIncrementCount = null;
                        if (curr.incrementCount != null)
                            targetIncrementCount = curr.incrementCount - 1;

                        ListContainer<T> listContPrev = new ListContainer<T>();
                        bool curr_found = false;

                        curr_found = listContPrev.select2(
                                             null,
                                             prevTableNumber, prevId,
                                             null, null, targetIncrementCount,
                                             false,
                                             null, null,
                                             null, null, null, null, null,
                                             null, null,
                                             null, null, null,
                                             SqlQueryCondition.Operator.EqualTo, true, true, 1,
                                             bwWrap
                        );

                        // A broken link is logged and thrown on Retrieve. On Add it only makes
                        // target start a new chain.
                        if (!curr_found)
                        {
                            if (rebuildPurpose.Equals(RebuildPurpose.Add))
                            {
                                target.incrementCount = 1;
                                return false;
                            }

                            msg = VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "failed to find previous for current:" + curr + ", target: " + target.ToString();
                            NORMETOLog.printToLog(msg, Color.DarkRed);
                            ProgressTracker.addLog(progTrack, msg);
                            NORMETOErrorTracker.addStr(ref errorTracker, msg);
                            throw new Exception();
                        }

                        T prev = listContPrev.list[0];

                        if (rebuildPurpose.Equals(RebuildPurpose.Add))
                        {
                            if (!prev.checkHashIntegrity())
                            {
                                target.incrementCount = 1;
                                return false;
                            }
                        }
                        // Inserting at index 0 builds prevList oldest first while walking
                        // backwards.
                        ValneVo.Insert(ref prevList, prev, 0);
                        curr = prev;
                    }
                    while (!RensaFen.ApplicationEnding);

                    // The older entries go in front of whatever listCont already holds (for a
                    // keyed search, the found predecessor), which keeps the list in chain order.
                    ValneVo.InsertRange(ref listCont.list, prevList, 0);

                    if (addTarget)
                        ValneVo.Add(ref listCont.list, (T)target);

                    AuditLog_RecordAction target_prev = target;
                    // Following entries are only looked for when target has a stored, positive id
                    // they could link back to.
                    if (retrieveAllNext && target.id != null && target.id.Value > 0)
                    {
                        do
                        {
                            if (ThreadWrapper.cancelled(bwWrap)) return false;

                            // Each step looks for the entry following target_prev, keyed by
                            // target_prev's own table number and id and by its incrementCount plus
                            // one. The walk stops at the first step that finds nothing.
                            long nextTableNumber = target_prev.sourceTableNumber;
                            long nextId = target_prev.id.Value;
                            int? currIncrement = target_prev.incrementCount;
                            int? nextIncrement = null;
                            if (currIncrement != null)
                                nextIncrement = currIncrement + 1;

                            ListContainer<T> listContNext = new ListContainer<T>();
                            if (!listContNext.select2(
                                                null,
                                                null, null,
                                                nextTableNumber, nextId,
                                                nextIncrement,
                                                false,
                                                null, null,
                                                null, null, null, null, null,
                                                null, null,
                                                null, null, null,
                                                SqlQueryCondition.Operator.EqualTo, true, true, 1,
                                                bwWrap
                              )
                            )
                                break; ;

                            T next = listContNext.list[0];

                            // An entry that fails its hash check past the target is always fatal,
                            // whatever the purpose, because later replays would build on it.
                            if (!next.checkHashIntegrity())
                            {
                                msg = VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "failed hash integrity check: " + next + ", target: " + target.ToString();
                                NORMETOLog.printToLog(msg, Color.DarkRed);
                                ProgressTracker.addLog(progTrack, msg);
                                NORMETOErrorTracker.addStr(ref errorTracker, msg);
                                throw new Exception();
                            }

                            // NOTE: always appending here
                            ValneVo.Add(ref listCont.list, next);
                            target_prev = next;
                        }
                        while (!RensaFen.ApplicationEnding);
                    }


                    if (rebuildPurpose.Equals(RebuildPurpose.Add))
                    {
                        // The last entry in the list is the newest, so target takes the next
                        // count. Example: the head at 3 gives target 4.
                        T head = ValneVo.getValueAtIndex(listCont.list, ValneVo.getCount(listCont.list) - 1);
                        if (head != null)
                            target.incrementCount = head.incrementCount.Value + 1;
                    }
                }
            }

            if (NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(listCont))
            { 
                // Inserts were already answered above, so an Add only needs the replay for Update
                // or Delete targets.
                if (rebuildPurpose.Equals(RebuildPurpose.Retrieve) || 
                   (rebuildPurpose.Equals(RebuildPurpose.Add) && 
                        (target.actionType.Equals(NORMETOAdmin.DataActionType.Update) || 
                         target.actionType.Equals(NORMETOAdmin.DataActionType.Delete) 
                    )
                   )
                )
                {
                    // Shared across the whole loop: generateNextDataStr needs to know whether a
                    // full snapshot has already been reached.
                    bool initialFound = false;

                    for (int i = 0; i < listCont.list.Count; i++)
                    {
                        if (ThreadWrapper.cancelled(bwWrap)) return false;
                        
                        AuditLog_RecordAction auditLog = (AuditLog_RecordAction)listCont.list[i];

                        // The running strings must be advanced strictly in list order, because
                        // each entry's diffs apply to the strings left by the entry before it.
                        if (!auditLog.generateNextDataStr(rebuildPurpose, ref initialFound, target, ref preDataStr, ref postDataStr))
                            return false;
                        
                        // The data objects are rebuilt after every step, so each entry ends up
                        // with the state as of that entry.
                        if (!auditLog.getDataObjects(preDataStr, postDataStr))
                        {
                            if (rebuildPurpose.Equals(RebuildPurpose.Add))
                            {
                                target.incrementCount = 1;
                                return false;
                            }

                            msg = VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "failed to deserialize data objects for current: " + auditLog + ", target: " + target.ToString();
                            NORMETOLog.printToLog(msg, Color.DarkRed);
                            ProgressTracker.addLog(progTrack, msg);
                            NORMETOErrorTracker.addStr(ref errorTracker, msg);
                            throw new Exception();
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Replays an already ordered chain with Retrieve rules, so any broken entry throws rather
        /// than returning false. The only false return is cancellation. An empty or null setList
        /// also throws.
        /// </summary>
        public static bool rebuildSet(List<AuditLog_RecordAction> setList,
                                      bool deserializeDataToObjects,
                                      ThreadWrapper bwWrap, ProgressTracker progTrack, ref NORMETOErrorTracker errorTracker
        )
        {
            string msg = null;

            if (!ValneVo.NotNullOrEmpty(setList))
            {
                throw new Exception();
            }

            string preDataStr = null;
            string postDataStr = null;
            bool initialFound = false;
            for (int i = 0; i < setList.Count; i++)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return false;

                AuditLog_RecordAction curr = setList[i];

                // With Retrieve and a null target, generateNextDataStr throws on bad data before
                // it could return false.
                if (!curr.generateNextDataStr(RebuildPurpose.Retrieve, ref initialFound, null, ref preDataStr, ref postDataStr))
                {
                    msg = VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to get next data strings for curr: " + curr;
                    NORMETOLog.printToLog( msg, Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, msg);
                    throw new Exception();
                }
                
                // Deserialization is optional here. Skipping it still validates that the chain
                // replays.
                if (deserializeDataToObjects && !curr.getDataObjects(preDataStr, postDataStr))
                {
                    msg = VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "failed to deserialize data objects for current: " + curr;
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    ProgressTracker.addLog(progTrack, msg);
                    NORMETOErrorTracker.addStr(ref errorTracker, msg);
                    throw new Exception();
                }
            }
            return true;
        }

        /// <summary>
        /// Advances the running preDataStr/postDataStr by applying this entry to them. On any
        /// inconsistency, an Add sets target.incrementCount to 1 and returns false, so target must
        /// be non-null for Add. A Retrieve throws instead. initialFound records that a full
        /// snapshot has been met, which every diff-based step requires.
        /// </summary>
        public bool generateNextDataStr(RebuildPurpose rebuildPurpose, ref bool initialFound, AuditLog_RecordAction target, ref string preDataStr, ref string postDataStr)
        {
            // An Insert must be the first full snapshot in the chain: a second Insert, or one with
            // no stored data, is rejected.
            if (actionType.Equals(NORMETOAdmin.DataActionType.Insert))
            {
                // NOTE: initialFound must not be true and postDataStr it must be not null and empty
                
                if (initialFound)
                {
                    if (rebuildPurpose.Equals(RebuildPurpose.Add))
                    {
                        target.incrementCount = 1;
                        return false;
                    }
                    else
                        throw new Exception();
                }
                else if (String.IsNullOrEmpty(this.postDataStr))
                {
                    if (rebuildPurpose.Equals(RebuildPurpose.Add))
                    {
                        target.incrementCount = 1;
                        return false;
                    }
                    else
                        throw new Exception();
                }
                preDataStr = null;
                postDataStr = this.postDataStr;
                initialFound = true;
            }
            else if (actionType.Equals(NORMETOAdmin.DataActionType.Update))
            {
                // An empty stored preDataStr means "same as the previous post state", so the
                // running post becomes the new pre.
                if (String.IsNullOrEmpty(this.preDataStr))
                {
                    if (initialFound == false || String.IsNullOrEmpty(postDataStr))
                    {
                        if (rebuildPurpose.Equals(RebuildPurpose.Add))
                        {
                            target.incrementCount = 1;
                            return false;
                        }
                        else
                            throw new Exception();
                    }
                    preDataStr = postDataStr;
                }
                else
                {
                    // Stored pre text with no diff items is a full snapshot. It restarts the
                    // running state: both strings become that text and initialFound is set.
                    if (!NORMETOArray.NotNullOrEmpty(this.preDataDiffItemArr))
                    {
                        preDataStr = this.preDataStr;
                        postDataStr = preDataStr;
                        initialFound = true;
                    }
                    else
                    {
                        if (initialFound == false || String.IsNullOrEmpty(postDataStr))
                        {
                            if (rebuildPurpose.Equals(RebuildPurpose.Add))
                            {
                                target.incrementCount = 1;
                                return false;
                            }
                            else
                                throw new Exception();
                        }
                        // Otherwise the stored pre text is a stripped diff, applied to the
                        // previous post state with preDataDiffItemArr.
                        preDataStr = StringDifference.Diff.ApplyDiff(postDataStr, this.preDataStr, this.preDataDiffItemArr);
                    }
                }

                // At this point postDataStr still holds the previous post state, or the fresh
                // snapshot set just above, and the post diff is applied to that.
                if (String.IsNullOrEmpty(this.postDataStr))
                {
                    if (initialFound == false)
                    {
                        if (rebuildPurpose.Equals(RebuildPurpose.Add))
                        {
                            target.incrementCount = 1;
                            return false;
                        }
                        else
                            throw new Exception();
                    }
                    // An empty stored postDataStr means the update left the data equal to its pre
                    // state.
                    postDataStr = preDataStr;
                }
                else
                {
                    if (!String.IsNullOrEmpty(postDataStr))
                    {
                        // Stored post text must come with diff items. A bare post string without
                        // them is treated as invalid.
                        if (NORMETOArray.NotNullOrEmpty(this.postDataDiffItemArr))
                            postDataStr = StringDifference.Diff.ApplyDiff(postDataStr, this.postDataStr, this.postDataDiffItemArr);
                        else
                        {
                            if (rebuildPurpose.Equals(RebuildPurpose.Add))
                            {
                                target.incrementCount = 1;
                                return false;
                            }
                            else
                                throw new Exception();
                        }
                    }
                    else
                    {
                        if (rebuildPurpose.Equals(RebuildPurpose.Add))
                        {
                            target.incrementCount = 1;
                            return false;
                        }
                        else
                            throw new Exception();
                    }
                }
            }
            else if (actionType.Equals(NORMETOAdmin.DataActionType.Delete))
            {
                // A Delete rebuilds its pre state by the same rules as an Update, and always ends
                // with a null post state.
                if (!String.IsNullOrEmpty(this.preDataStr))
                {
                    if (NORMETOArray.NotNullOrEmpty(this.preDataDiffItemArr))
                    {
                        if (initialFound == false || String.IsNullOrEmpty(postDataStr))
                        {
                            if (rebuildPurpose.Equals(RebuildPurpose.Add))
                            {
                                target.incrementCount = 1;
                                return false;
                            }
                            else
                                throw new Exception();
                        }
                        preDataStr = StringDifference.Diff.ApplyDiff(postDataStr, this.preDataStr, this.preDataDiffItemArr);
                    }
                    else
                        preDataStr = this.preDataStr;
                }
                else
                {
                    if (initialFound == false || String.IsNullOrEmpty(postDataStr))
                    {
                        if (rebuildPurpose.Equals(RebuildPurpose.Add))
                        {
                            target.incrementCount = 1;
                            return false;
                        }
                        else
                            throw new Exception();
                    }
                    preDataStr = postDataStr;
                }
                postDataStr = null;
            }
            else
            {
                // Any action type other than Insert, Update or Delete is unsupported and throws.
                throw new Exception();
            }
            return true;
        }

        /// <summary>
        /// Rewrites the stored data fields of an ordered chain from each entry's
        /// preDataObj/postDataObj. Each entry's fields are rebuilt in the same iteration before the
        /// next entry replays it. Example: [Insert A, Update A→B, Update B→C] stores A in full,
        /// then for each Update a null pre (equal to the previous post) and a post diff against the
        /// previous post.
        /// </summary>
        public static void regenerateDataForSet(List<AuditLog_RecordAction> list)
        {
            if (!ValneVo.NotNullOrEmpty(list))
                return;
            bool initialFound = false;
            string preDataStr = null;
            string postDataStr = null;
            for (int i = 0; i < list.Count; i++)
            {
                AuditLog_RecordAction auditLog = list[i];
                
                // All stored strings, diffs and byte arrays are cleared first, so nothing stale
                // survives into the new chain.
                auditLog.preDataStr = null;
                auditLog.preDataDiffStr = null;
                auditLog.preDataDiffItemArr = null;
                auditLog.preDataByteArr = null;
                auditLog.postDataStr = null;
                auditLog.postDataDiffStr = null;
                auditLog.postDataDiffItemArr = null;
                auditLog.postDataByteArr = null;

                // Shape rules for the chain: an Insert only at index 0 with a post object, an
                // Update with both objects, and a Delete only as the last entry with a pre object.
                // Anything else throws.
                if (auditLog.actionType.Equals(NORMETOAdmin.DataActionType.Insert) && !(i == 0 && auditLog.postDataObj != null) ||
                    auditLog.actionType.Equals(NORMETOAdmin.DataActionType.Update) && !(auditLog.preDataObj != null && auditLog.postDataObj != null) ||
                    auditLog.actionType.Equals(NORMETOAdmin.DataActionType.Delete) && (i + 1 < list.Count || auditLog.preDataObj == null)
                )
                    throw new Exception();

                // incrementCount is 1-based position in the chain. This matches rebuild, which
                // treats 1 as the chain start.
                auditLog.incrementCount = i + 1;

                if (auditLog.actionType.Equals(NORMETOAdmin.DataActionType.Insert))
                {
                    auditLog.postDataStr = NORMETOAdmin.BinarySerializeToString<object>(auditLog.postDataObj);
                }
                else if (auditLog.actionType.Equals(NORMETOAdmin.DataActionType.Update) || auditLog.actionType.Equals(NORMETOAdmin.DataActionType.Delete))
                {
                    // curr and target are the serialized pre and post states of this entry, used
                    // as the diff sources below.
                    string curr = NORMETOAdmin.BinarySerializeToString<object>(auditLog.preDataObj);
                    string target = NORMETOAdmin.BinarySerializeToString<object>(auditLog.postDataObj);

                    if (i - 1 >= 0)
                    {
                        AuditLog_RecordAction prev = list[i - 1];

                        // Replays the previous entry, whose fields were just rewritten, so
                        // postDataStr becomes the post state that this entry's diffs must apply
                        // to. Its return value is not checked.
                        prev.generateNextDataStr(RebuildPurpose.Retrieve, ref initialFound, null, ref preDataStr, ref postDataStr);
                    }

                    // The entry is linked to its predecessor only when a previous post state
                    // exists. Otherwise it is stored as a standalone full snapshot below.
                    if (i - 1 >= 0 && !String.IsNullOrEmpty(postDataStr))
                    {
                        auditLog.prevId = list[i - 1].id;
                        auditLog.prevTableNumber = list[i - 1].sourceTableNumber;

                        // When the pre state equals the previous post state, preDataStr stays
                        // null. generateNextDataStr reads that as "take the previous post".
                        if (!String.Equals(postDataStr, curr))
                        {
                            var diff = StringDifference.Diff.DiffText(postDataStr, curr, false, false, false);
                            auditLog.preDataStr = StringDifference.Diff.Strip(postDataStr, curr, diff, out auditLog.preDataDiffItemArr);
                        }

                        if (auditLog.actionType.Equals(NORMETOAdmin.DataActionType.Update))
                        {
                            // The post diff is taken against the previous post state, matching how
                            // generateNextDataStr applies it. It is skipped when the post state
                            // equals the pre state.
                            if (!String.Equals(postDataStr, target) && !String.Equals(curr, target))
                            {
                                var diff = StringDifference.Diff.DiffText(postDataStr, target, false, false, false);
                                auditLog.postDataStr = StringDifference.Diff.Strip(postDataStr, target, diff, out auditLog.postDataDiffItemArr);
                            }
                        }
                    }
                    else
                    {
                        // A full pre string without diff items is what generateNextDataStr treats
                        // as a snapshot that restarts the chain.
                        auditLog.preDataStr = curr;

                        if (auditLog.actionType.Equals(NORMETOAdmin.DataActionType.Update))
                        {
                            if (!String.Equals(curr, target))
                            {
                                var diff = StringDifference.Diff.DiffText(curr, target, false, false, false);
                                auditLog.postDataStr = StringDifference.Diff.Strip(curr, target, diff, out auditLog.postDataDiffItemArr);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the reference data that the entry's dataViewType needs into uiSettings, creating
        /// it when null. Nothing is loaded for DataViewType.None. A cancellation between loads
        /// returns early, leaving uiSettings partly filled.
        /// </summary>
        public void getDataForUiSettings(ref UISettings uiSettings, ThreadWrapper bwWrap)
        {
            if (dataViewType.Equals(NORMETOAdmin.DataViewType.None))
                return;
            
            if (uiSettings == null)
                uiSettings = new UISettings();

            // defaultDate is always set to midnight, 1 January 2000, for every view type except
            // None.
            uiSettings.defaultDate = new DateTime(2000, 1, 1, 0, 0, 0);

            if (dataViewType.Equals(NORMETOAdmin.DataViewType.PatientPage) ||
                dataViewType.Equals(NORMETOAdmin.DataViewType.RecordsPage) ||
                dataViewType.Equals(NORMETOAdmin.DataViewType.SpectacleAndContactLensRx) ||
                dataViewType.Equals(NORMETOAdmin.DataViewType.RoutingSlip)
            )
            {
                uiSettings.comp = NORMETOAdmin.Admin.getComp();
            }

            if (ThreadWrapper.cancelled(bwWrap))
                return;
            if (dataViewType.Equals(NORMETOAdmin.DataViewType.PatientPage) ||
                dataViewType.Equals(NORMETOAdmin.DataViewType.RecordsPage) ||
                dataViewType.Equals(NORMETOAdmin.DataViewType.OrderGroup) ||
                dataViewType.Equals(NORMETOAdmin.DataViewType.LabOrder) ||
                dataViewType.Equals(NORMETOAdmin.DataViewType.ResultGroup) ||
                dataViewType.Equals(NORMETOAdmin.DataViewType.LabResult) ||
                dataViewType.Equals(NORMETOAdmin.DataViewType.RoutingSlip)
            )
            {
                // Employees are loaded for patient, records, order, lab, result and routing-slip
                // views.
                uiSettings.empList = NORMETOArray.ToList(NORMETOAdmin.Admin.getAllEmps(false));
            }

            if (ThreadWrapper.cancelled(bwWrap))
                return;
            if (dataViewType.Equals(NORMETOAdmin.DataViewType.PatientPage))
            {
                uiSettings.insList = NORMETOArray.ToList(NORMETOAdmin.Admin.getInsurances());
            }

            if (ThreadWrapper.cancelled(bwWrap))
                return;
            if (dataViewType.Equals(NORMETOAdmin.DataViewType.RecordsPage))
            {
                uiSettings.billCodeList = NORMETOArray.ToList(NORMETOAdmin.Admin.getBills(true));
            }

            if (ThreadWrapper.cancelled(bwWrap))
                return;
            if (dataViewType.Equals(NORMETOAdmin.DataViewType.RoutingSlip))
            {
                uiSettings.billModCodeList = NORMETOArray.ToList(NORMETOAdmin.Admin.getBillMods());
            }

            if (ThreadWrapper.cancelled(bwWrap))
                return;

            if (ThreadWrapper.cancelled(bwWrap))
                return;
            if (dataViewType.Equals(NORMETOAdmin.DataViewType.PatientPage))
            {
                uiSettings.schedPageDefaultsXml = NORMETOAdmin.Admin.readSchedPageDefs();
            }

            if (ThreadWrapper.cancelled(bwWrap))
                return;
            if (dataViewType.Equals(NORMETOAdmin.DataViewType.PatientPage))
            {
                uiSettings.defMarketColl = NORMETOAdmin.Admin.readMarketingDefaults();
            }

            // For RecordsPage, the template id and template are loaded once here. The following
            // blocks reuse the stored values and only fetch again when they are empty or null.
            if (dataViewType.Equals(NORMETOAdmin.DataViewType.RecordsPage))
            {
                uiSettings.medRecTemplateId = NORMETOAdmin.Admin.getCurrentTemplateID();
            }

            if (dataViewType.Equals(NORMETOAdmin.DataViewType.RecordsPage))
            {
                string id = null;
                if (!String.IsNullOrEmpty(uiSettings.medRecTemplateId))
                    id = uiSettings.medRecTemplateId;
                else
                {
                    string _id;
                    uiSettings.medRecTemplateId = _id = NORMETOAdmin.Admin.getCurrentTemplateID();
                    id = _id;
                }
                uiSettings.medRecTemplate = NORMETOAdmin.Admin.getTemplate(NORMETOAdmin.MedRecDataType.All, id);
            }
            if (dataViewType.Equals(NORMETOAdmin.DataViewType.RecordsPage))
            {
                string id = null;
                if (!String.IsNullOrEmpty(uiSettings.medRecTemplateId))
                    id = uiSettings.medRecTemplateId;
                else
                {
                    string _id;
                    uiSettings.medRecTemplateId = _id = NORMETOAdmin.Admin.getCurrentTemplateID();
                    id = _id;
                }

                MedRecTemplate templ = null;
                if (uiSettings.medRecTemplate != null)
                    templ = uiSettings.medRecTemplate;
                else
                    templ = uiSettings.medRecTemplate = NORMETOAdmin.Admin.getTemplate(NORMETOAdmin.MedRecDataType.All, id);

                // The template's arrays are exposed both as arrays and as lists for the UI.
                uiSettings.fieldArr = templ.FieldArray;
                uiSettings.fieldList = NORMETOArray.ToList(uiSettings.fieldArr);
                // The sorted variants are built with getNewList and then sorted, so fieldList and
                // f9sList themselves are not passed to Sort.
                uiSettings.fieldListFidSorted = ValneVo.getNewList(uiSettings.fieldList);
                ValneVo.Sort(ref uiSettings.fieldListFidSorted, Field.CompareFid());
                uiSettings.fieldListTypeSorted = ValneVo.getNewList(uiSettings.fieldList);
                ValneVo.Sort(ref uiSettings.fieldListTypeSorted, Field.CompareType());

                uiSettings.fieldPageArr = templ.FieldPageArray;
                uiSettings.fieldPageList = NORMETOArray.ToList(uiSettings.fieldPageArr);

                uiSettings.f9sArr = templ.F9sArray;
                uiSettings.f9sList = NORMETOArray.ToList(uiSettings.f9sArr);

                uiSettings.f9sListValsSorted = ValneVo.getNewList(uiSettings.f9sList);
                ValneVo.Sort(ref uiSettings.f9sListValsSorted, F9s.CompareVals());

                uiSettings.recTabPageArr = templ.RecTabPageArray;
                uiSettings.recTabPageList = NORMETOArray.ToList(uiSettings.recTabPageArr);
            }
        }
        #region addedCache_clear_timer
        /// <summary>
        /// Flag and lock for the periodic cache-clearing timer of added entries.
        /// </summary>
        private static bool addedCache_clear_timer_isInit = false;
        private static object addedCache_clear_timer_lockObj = new object();
        /// <summary>
        /// Interval in milliseconds: 15 * 60 * 1000 = 900000.
        /// </summary>
        private static long addedCache_clear_timer_interval = 15 * 60 * 1000; // 15 minutes
        /// <summary>
        /// Lock object for the list of added entries used by the cache.
        /// </summary>
        private static readonly object addedCacheList_lockObj = new object();

        #endregion

        [Serializable]
        public partial class AddWrapper : VelteRix.ICloneable_Custom, ICloneable
        {
            /// <summary>
            /// The wrapped entry. It may be null, since the parameterless constructor leaves it
            /// unset.
            /// </summary>
            public AuditLog_RecordAction auditLog;

            /// <summary>
            /// Records this entry again as a view, print or copy (see AuditLog_RecordAction.convertAndAdd2).
            /// </summary>
            public AddWrapper convertAndAdd2(NORMETOAdmin.DataActionType dataActionType, string preDesc, string postDesc = null)
            {
                return AuditLog_RecordAction.convertAndAdd2(this, dataActionType, preDesc, postDesc);
            }

            public AddWrapper()
            {
            }
            public AddWrapper(AuditLog_RecordAction auditLog)
            {
                this.auditLog = auditLog;
            }

            public object Clone()
            {
                AddWrapper object_new = new AddWrapper();
                Clone(object_new, false);
                return object_new;
            }
            public object Clone(bool partial)
            {
                AddWrapper object_new = new AddWrapper();
                Clone(object_new, partial);
                return object_new;
            }
            /// <summary>
            /// Does nothing when clone is null or not an AddWrapper. Otherwise it replaces the
            /// clone's entry with a copy made by NORMETOObject.MakeCopy, forwarding partial.
            /// </summary>
            public void Clone(object clone, bool partial)
            {
                if (clone == null || !(clone is AddWrapper))
                    return;
                AddWrapper object_new = (AddWrapper)clone;

                object_new.auditLog = (AuditLog_RecordAction)NORMETOObject.MakeCopy<AuditLog_RecordAction>(this.auditLog, true, partial);
            }

            public static void set (List<AddWrapper> addWrapList, string description)
            {
                // No-op unless audit logging is enabled, the list is non-empty and description is
                // non-empty. Each wrapper then gets the same description.
                if (!(AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(addWrapList)) || String.IsNullOrEmpty(description))
                    return;

                foreach (AddWrapper addWrap in addWrapList)
                    set (addWrap, description);
            }
            public static void set (AddWrapper addWrap, string description)
            {
                // Passes a null SubDataType list to the three-argument overload.
                set (addWrap, description, (List<NORMETOAdmin.SubDataType>)null);
            }
        }
        /// <summary>
        /// Lock object used to serialize task-based adds.
        /// </summary>
        private static readonly object task_add_lockObj = new object();

        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        /// <summary>
        /// Lock, init flag and cache for the SQL table index list, which stays null until it is
        /// built.
        /// </summary>
        private static readonly object sqlTableIndexList_lockObj = new object();
        private static bool sqlTableIndexList_isInit = false;
        private static List<SqlTableIndex> sqlTableIndexList = null;
    }
}
