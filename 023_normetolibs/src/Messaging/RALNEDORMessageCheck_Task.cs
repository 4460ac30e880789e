/*
 * Runs the background jobs of a messaging check. retrieve loads mail that matches a filter.
 * attempt_portMessagesFromOldVersion uses a shared INI record to decide whether this host should
 * port old data, and sets ShouldPerform. portMessagesFromOldVersion copies Messaging_v1 mail and
 * instant messages into the newer thread, message, member and user-action rows, in batches,
 * flagging each old row as ported. runWithDataHandler forwards the data, and taskCompleted runs
 * the completion callbacks and restarts the timer. Every static method takes a NORMETOTaskData
 * that must be a RALNEDORMessageCheck_TaskData. State is shared through its threadWrap, ctrlList,
 * SyncObj, mailMsgList and Success fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using System.Windows;
using System.Windows.Controls;
using NORMETOStackTrace = VelteRix.NORMETOStackTrace;

namespace normeto.libs.Messaging
{
    /// <summary>
    /// Holds no instance state of its own; the static methods do all the work and get their inputs
    /// and outputs only through the task data object they are handed. The only static state is the
    /// lazily built singleton exposed by TaskProp.
    /// </summary>
    public class RALNEDORMessageCheck_Task : NORMETOTask
    {
        #region public static

        /// <summary>
        /// Read without the lock on the fast path of TaskProp, and set to true only after task has
        /// been assigned inside the lock.
        /// </summary>
        private static bool task_isInit = false;
        /// <summary>
        /// Private lock used only by TaskProp, so no outside code can take it and block creation of
        /// the singleton.
        /// </summary>
        private static readonly object task_lockObj = new object();
        /// <summary>
        /// The single instance handed out by TaskProp; it stays null until the first read of
        /// TaskProp.
        /// </summary>
        private static RALNEDORMessageCheck_Task task;
        /// <summary>
        /// Lazily creates the shared instance on first access with double-checked locking, so later
        /// reads skip the lock entirely.
        /// </summary>
        public static RALNEDORMessageCheck_Task TaskProp
        {
            get
            {
                // Fast path: once the flag is true, every later caller returns the existing
                // instance without locking.
                if (!task_isInit)
                {
                    lock (task_lockObj)
                    {
                        // Checked again inside the lock because two threads can both pass the
                        // outer check; only the first to enter creates the instance, and the
                        // second sees the flag set and reuses it.
                        if (!task_isInit)
                        {
                            // Assigned before the flag is raised, so a caller that sees
                            // task_isInit as true finds task already filled in.
                            task = new RALNEDORMessageCheck_Task();
                            task_isInit = true;
                        }
                    }
                }
                // After the first call this is always the same object, but the public constructor
                // still lets other code build separate instances.
                return task;
            }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Public and empty, so TaskProp is not the only way to obtain an instance; the class needs
        /// no setup because the methods are static.
        /// </summary>
        public RALNEDORMessageCheck_Task() { }

        #endregion

        #region public static task methods

        /// <summary>
        /// Fills task_data.mailMsgList with mail for the filter. A null filter means no participant
        /// filter, no date range and Inbox mode. data must be a RALNEDORMessageCheck_TaskData or an
        /// Exception is thrown, as in every method here.
        /// </summary>
        public static void retrieve(NORMETOTaskData data)
        {
            if (data == null || !(data is RALNEDORMessageCheck_TaskData)) { throw new Exception(); }
            RALNEDORMessageCheck_TaskData task_data = (RALNEDORMessageCheck_TaskData)data;
            // Replaces any earlier result on every call, so a failing select leaves an empty list
            // rather than stale mail from a previous run.
            task_data.mailMsgList = new RALNEDORMessageList(RALNEDORMessageThread.ThreadType.Mail);
            // These lists stay null whenever the filter leaves the matching field unset, and are
            // passed to select as null in that case. For example, a filter with only toEmpid 7
            // leaves every list null except empids, which holds 7, and the merged empid list.
            List<int> bothEmpids = null;
            List<string> bothCompNames = null;
            List<int> empids = null;
            List<string> compNames = null;
            List<int> empidsAndFunctionalRoles = null;
            List<string> compNamesAndFunctionalRoles = null;
            bool isDraft = false;
            bool unreadOnly = false;
            bool deleted = false;
            DateTime? startDate = null;
            DateTime? endDate = null;
            RALNEDORMessageList.MessageSearchMode searchMode;
            if (task_data.filter != null)
            {
                if (task_data.filter.fromEmpid.HasValue)
                {
                    // The sender's employee id goes into the "both" list, which later switches the
                    // search mode to Sent; the recipient values go into the separate empids and
                    // compNames lists.
                    bothEmpids = new List<int>(new int[] { task_data.filter.fromEmpid.Value });
                }
                // IsNullOrEmpty treats an empty computer name the same as an unset one, so "" adds
                // no name restriction.
                if (!String.IsNullOrEmpty(task_data.filter.fromCompName))
                {
                    bothCompNames = new List<string>(new string[] { task_data.filter.fromCompName });
                }
                if (task_data.filter.toEmpid.HasValue)
                {
                    empids = new List<int>(new int[] { task_data.filter.toEmpid.Value });
                }
                if (!String.IsNullOrEmpty(task_data.filter.toCompName))
                {
                    compNames = new List<string>(new string[] { task_data.filter.toCompName });
                }
                // Merges the sender and recipient ids into one sorted list. The list starts as
                // null and is passed by ref so the helper can set it. For example, fromEmpid 9 and
                // toEmpid 4 leave empidsAndFunctionalRoles holding 4 and 9 in CompareNormal order.
                ValneVo.InsertListIntoSortedList<int>(ref empidsAndFunctionalRoles, bothEmpids, NORMETOInt.CompareNormal(), false);
                ValneVo.InsertListIntoSortedList<int>(ref empidsAndFunctionalRoles, empids, NORMETOInt.CompareNormal(), false);
                // Does the same for computer names with the string comparer, giving one sorted
                // list that covers both the sending and the receiving machine.
                ValneVo.InsertListIntoSortedList<string>(ref compNamesAndFunctionalRoles, bothCompNames, NORMETOString.CompareNormal(), false);
                ValneVo.InsertListIntoSortedList<string>(ref compNamesAndFunctionalRoles, compNames, NORMETOString.CompareNormal(), false);
                // These three flags stay false when the filter is null, so the search falls
                // through to plain Inbox mode.
                isDraft = task_data.filter.isDraft;
                unreadOnly = task_data.filter.unreadOnly;
                // Declared inside the filter block because it only affects whether the date range
                // below is copied.
                bool unreadIgnoreDate = task_data.filter.unreadIgnoreDate;
                deleted = task_data.filter.deleted;
                // The date range is dropped only when unreadOnly and unreadIgnoreDate are both
                // true. For example, unreadOnly true with unreadIgnoreDate true leaves startDate
                // and endDate null. unreadOnly false copies the dates whatever unreadIgnoreDate
                // says, and so does unreadOnly true with unreadIgnoreDate false.
                if (!unreadOnly || (unreadOnly && !unreadIgnoreDate))
                {
                    startDate = task_data.filter.startDate;
                    endDate = task_data.filter.endDate;
                }
            }
            // Picks one mode in fixed priority: Draft, then Sent when a sender was given, then
            // Deleted, then Inbox_Unread, else Inbox. For example, isDraft false, fromEmpid 5 and
            // deleted true give Sent, so the deleted flag has no effect on the mode.
            searchMode = RALNEDORMessageList.MessageSearchMode.Inbox;
            if (isDraft)
            {
                searchMode = RALNEDORMessageList.MessageSearchMode.Draft;
            }
            else if (ValneVo.NotNullOrEmpty<int>(bothEmpids) || ValneVo.NotNullOrEmpty<string>(bothCompNames))
            {
                searchMode = RALNEDORMessageList.MessageSearchMode.Sent;
            }
            else if (deleted)
            {
                searchMode = RALNEDORMessageList.MessageSearchMode.Deleted;
            }
            else if (unreadOnly)
            {
                searchMode = RALNEDORMessageList.MessageSearchMode.Inbox_Unread;
            }
            // The chosen mode and all participant lists go to select in one call, together with
            // the date range and data.threadWrap. The remaining null and false arguments are
            // passed as shown.
            task_data.mailMsgList.select(searchMode, null, null, bothEmpids, bothCompNames, empids, compNames, empidsAndFunctionalRoles, compNamesAndFunctionalRoles, startDate, endDate, null, false, data.threadWrap, null, false);
        }

        /// <summary>
        /// Decides whether this host should run the port, using a record shared through the INI
        /// store. The method writes a claim, reads it back and stores the outcome in ShouldPerform.
        /// An early return leaves ShouldPerform as it was.
        /// </summary>
        public static void attempt_portMessagesFromOldVersion(NORMETOTaskData data)
        {
            if (data == null || !(data is RALNEDORMessageCheck_TaskData)) { throw new Exception(); }
            RALNEDORMessageCheck_TaskData task_data = (RALNEDORMessageCheck_TaskData)data;
            // A cancelled thread returns before anything is read or written, so no claim is made
            // and ShouldPerform is left untouched.
            if (ThreadWrapper.cancelled(task_data.threadWrap))
            {
                return;
            }
            LoadingProgressCtrl ctrl = null;
            // Uses the first LoadingProgressCtrl found in ctrlList; ctrl stays null when the list
            // is empty or holds no such control, and ProgressTracker is built with that null.
            if (ValneVo.NotNullOrEmpty<object>(task_data.ctrlList))
            {
                foreach (object obj in task_data.ctrlList)
                {
                    if (!(obj is LoadingProgressCtrl))
                    {
                        continue;
                    }
                    else
                    {
                        ctrl = (LoadingProgressCtrl)obj;
                        break;
                    }
                }
            }
            ProgressTracker pTracker = new ProgressTracker(ctrl, 1);
            StringBuilder sb = null;
            sb = new StringBuilder();
            // Writes the same "started" line to both the progress tracker and the general log.
            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("started");
            pTracker.addLog(sb.ToString());
            NORMETOLog.printToLog(sb.ToString());
            // Captured once so the claim written below and the later ownership check use the same
            // host name.
            string defaultHostName = NORMETOAdmin.getHostName();
            long myOwnershipToken = 0;
            // Reads the shared sync record as XML; the deserialised object is checked for null on
            // the next line, and a null result means this host takes ownership.
            string iniFidContent = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.RALNEDORMessaging_PortFromOldVersion_Sync);
            task_data.SyncObj = NORMETOAdmin.XmlDeserializeFromString<RALNEDORMessage_PortMessagesFromOldVersion_SyncObj>(iniFidContent);
            bool shouldTakeOwnership = false;
            // With no usable record, no host has claimed the port yet, so this host starts a fresh
            // record and claims it.
            if (task_data.SyncObj == null)
            {
                task_data.SyncObj = new RALNEDORMessage_PortMessagesFromOldVersion_SyncObj();
                shouldTakeOwnership = true;
            }
            else
            {
                // With an existing record, shouldRunUpdate decides from the current workstation
                // time whether this host may take over.
                shouldTakeOwnership = task_data.SyncObj.shouldRunUpdate(NORMETOAdmin.Admin.getWStime());
            }
            // Declining here returns before any write, so another host's claim in the INI store is
            // not touched.
            if (!shouldTakeOwnership)
            {
                return;
            }
            // Always true at this point, because the false case has already returned.
            if (shouldTakeOwnership)
            {
                // Fills in the claim: this host's name, ownership taken, no last update yet, a
                // fresh status time, and complete reset to false so the port is treated as
                // unfinished.
                task_data.SyncObj.hostName = defaultHostName;
                task_data.SyncObj.ownershipTaken = true;
                task_data.SyncObj.lastUpdate = null;
                task_data.SyncObj.lastStatusUpdate = NORMETOAdmin.Admin.getWStime();
                // Bumping the token gives this claim a number of its own. For example, a stored
                // token of 3 becomes 4, and 4 is kept in myOwnershipToken for the check after the
                // read-back.
                task_data.SyncObj.ownershipToken += 1;
                task_data.SyncObj.complete = false;
                // Tags the claim with this running instance's guid, which is passed again to
                // shouldRunUpdate2 after the read-back.
                task_data.SyncObj.appInstanceGuid2 = normeto.libs.Sync.SyncObject.AppInstanceGuid;
                myOwnershipToken = task_data.SyncObj.ownershipToken;
                // The claim is written and then read straight back, so the decision rests on what
                // the INI store actually holds rather than on the in-memory copy.
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.RALNEDORMessaging_PortFromOldVersion_Sync, NORMETOAdmin.XmlSerializeToString(task_data.SyncObj));
                iniFidContent = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.RALNEDORMessaging_PortFromOldVersion_Sync);
                task_data.SyncObj = NORMETOAdmin.XmlDeserializeFromString<RALNEDORMessage_PortMessagesFromOldVersion_SyncObj>(iniFidContent);
                if (task_data.SyncObj != null)
                {
                    // The re-read record is checked against this host's name, the token it just
                    // wrote and its instance guid; the result replaces the earlier decision.
                    shouldTakeOwnership = task_data.SyncObj.shouldRunUpdate2(defaultHostName, true, myOwnershipToken, normeto.libs.Sync.SyncObject.AppInstanceGuid);
                }
                // ShouldPerform is true only when the re-read record exists and passed
                // shouldRunUpdate2. If the read-back returns null, ShouldPerform is false even
                // though shouldTakeOwnership is still true from the claim.
                task_data.ShouldPerform = (shouldTakeOwnership && task_data.SyncObj != null);
            }
        }

        /// <summary>
        /// Copies old Messaging_v1 data into the newer structures in two phases, first mail and
        /// then instant messages, each working in repeated batches. Any cancellation, failed write
        /// or exception logs a line and returns at once. data.Success is set only when both phases
        /// finish.
        /// </summary>
        public static void portMessagesFromOldVersion(NORMETOTaskData data)
        {
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "start");
            // This event is registered with four thread pools and is set in the finally block, so
            // it is signalled on every exit path, including the invalid-data throw inside the try.
            System.Threading.ManualResetEvent sqlConn1WaitHandle = null;
            try
            {
                sqlConn1WaitHandle = new System.Threading.ManualResetEvent(false);
                NORMETOThreadPool.MainThreadPool_isBackground.addWaitHandle(sqlConn1WaitHandle);
                NORMETOThreadPool.MainThreadPool_notBackground.addWaitHandle(sqlConn1WaitHandle);
                SqlHandler.MainDatabaseHandler().ThreadPool_forMainThread_prop.addWaitHandle(sqlConn1WaitHandle);
                SqlHandler.MainDatabaseHandler().ThreadPool_prop.addWaitHandle(sqlConn1WaitHandle);
                // The type check sits inside the try, so even this throw reaches the finally block
                // and sets the wait handle.
                if (data == null || !(data is RALNEDORMessageCheck_TaskData)) { throw new Exception(); }
                RALNEDORMessageCheck_TaskData task_data = (RALNEDORMessageCheck_TaskData)data;
                StringBuilder sb = null;
                // Cancellation is checked before any progress control is looked up, so a cancelled
                // run only writes to the general log and not to a tracker.
                if (ThreadWrapper.cancelled(task_data.threadWrap))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                    NORMETOLog.printToLog(sb.ToString());
                    return;
                }
                // The same first-LoadingProgressCtrl search as in the ownership step; a null ctrl
                // is still handed to ProgressTracker.
                LoadingProgressCtrl ctrl = null;
                if (ValneVo.NotNullOrEmpty<object>(task_data.ctrlList))
                {
                    foreach (object obj in task_data.ctrlList)
                    {
                        if (!(obj is LoadingProgressCtrl))
                        {
                            continue;
                        }
                        else
                        {
                            ctrl = (LoadingProgressCtrl)obj;
                            break;
                        }
                    }
                }
                ProgressTracker pTracker = new ProgressTracker(ctrl, 1);
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("started");
                pTracker.addLog(sb.ToString());
                NORMETOLog.printToLog(sb.ToString());
                SqlColumn sqlColFound = null;
                SqlQueryConditionCollection sqlConds = null;
                // This instance is replaced at the start of each batch; the do-while condition
                // tests the batch loaded last.
                Messaging_v1.RALNEDORMessageList mailMsgList = new Messaging_v1.RALNEDORMessageList();
                /* for converting mail to v2 */
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("converting V1 Mail RALNEDORMessages");
                pTracker.addLog(sb.ToString());
                NORMETOLog.printToLog(sb.ToString());
                // Each pass selects a batch of old mail with the arguments shown and ports it. The
                // loop stops only when a select comes back empty. Each message a pass finishes has
                // ported_to_version set to 1, and any failure returns instead of moving on.
                do
                {
                    if (ThreadWrapper.cancelled(task_data.threadWrap))
                    {
                        sb = new StringBuilder();
                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                        pTracker.addLog(sb.ToString());
                        NORMETOLog.printToLog(sb.ToString());
                        return;
                    }
                    mailMsgList = new Messaging_v1.RALNEDORMessageList();
                    // Cancellation is checked again after the select because loading a batch may
                    // take a while.
                    mailMsgList.select(Messaging_v1.RALNEDORMessageThread.Type.Mail, null, 1, 100);
                    if (ThreadWrapper.cancelled(task_data.threadWrap))
                    {
                        sb = new StringBuilder();
                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                        pTracker.addLog(sb.ToString());
                        NORMETOLog.printToLog(sb.ToString());
                        return;
                    }
                    // An empty batch skips the inner loop, and the while test then ends the mail
                    // phase.
                    if (NORMETOObjectListContainer_Base<Messaging_v1.RALNEDORMessage>.NotNullOrEmpty(mailMsgList))
                    {
                        sb = new StringBuilder();
                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("found ").Append(mailMsgList.list.Count.ToString()).Append(" V1 Mail RALNEDORMessages that haven't been converted yet");
                        pTracker.addLog(sb.ToString());
                        NORMETOLog.printToLog(sb.ToString());
                        // Cancellation is checked before each message, so a cancel takes effect
                        // between messages rather than partway through one.
                        for (int i_msg = 0; i_msg < mailMsgList.Count; i_msg++)
                        {
                            if (ThreadWrapper.cancelled(task_data.threadWrap))
                            {
                                sb = new StringBuilder();
                                sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                pTracker.addLog(sb.ToString());
                                NORMETOLog.printToLog(sb.ToString());
                                return;
                            }
                            Messaging_v1.RALNEDORMessage msge = mailMsgList.list[i_msg];
                            try
                            {
                                // A message is marked ported without being copied when it has no
                                // sender, or no receiving empids or computer names, or no
                                // receiving entities, or empty notes. For example, FromEmpids [4]
                                // and ReceivingEmpids [9] with an empty receivingEntities list is
                                // skipped.
                                if ((!(ValneVo.NotNullOrEmpty<int>(msge.FromEmpids) || ValneVo.NotNullOrEmpty<string>(msge.FromCompNames))
                                     || (!(ValneVo.NotNullOrEmpty<int>(msge.ReceivingEmpids) || ValneVo.NotNullOrEmpty<string>(msge.ReceivingCompNames)) || !ValneVo.NotNullOrEmpty<Messaging_v1.RALNEDORMessageEntity>(msge.receivingEntities)))
                                    || String.IsNullOrEmpty(msge.notes))
                                {
                                    // disableAutoColumn is set so that only ported_to_version is
                                    // written to the old row; the same three-step condition build
                                    // is repeated wherever a row is flagged as ported.
                                    sqlConds = new SqlQueryConditionCollection();
                                    sqlConds.disableAutoColumn = true;
                                    // Finds the ported_to_version column by name among the v1
                                    // message columns and sets its value to 1.
                                    sqlColFound = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("ported_to_version"), Messaging_v1.RALNEDORMessage.SqlColumnListStatic, SqlColumn.CompareName());
                                    sqlConds.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColFound, 1)));
                                    msge.sqlUpdate<Messaging_v1.RALNEDORMessage>(sqlConds, null, false, false);
                                }
                                else
                                {
                                    /* create V2 Mail Message */
                                    RALNEDORMessage newMsge = new RALNEDORMessage()
                                    {
                                        threadType = RALNEDORMessageThread.ThreadType.Mail,
                                        sqlInsertGuid = msge.sqlInsertGuid,
                                        creatingEmpid = msge.creatingEmpid,
                                        creatingComputer = NORMETOString.ToUpper(msge.creatingComputer),
                                    };
                                    // The new message keeps a single sender. An employee sender
                                    // wins over a machine sender whenever FromEmpids is non-empty.
                                    if (ValneVo.NotNullOrEmpty<int>(msge.FromEmpids))
                                    {
                                        newMsge.fromEntityType = RALNEDORMessageEntity.EntityType.Employee;
                                        // The first listed sender is used when there is only one,
                                        // or when the creator id is missing or below 1; otherwise
                                        // the creator is preferred if it appears among the
                                        // senders.
                                        if (msge.FromEmpids.Count == 1 || !msge.creatingEmpid.HasValue || msge.creatingEmpid.Value < 1)
                                        {
                                            newMsge.fromEmpid = msge.FromEmpids[0];
                                        }
                                        else
                                        {
                                            // The search runs on a sorted list of the senders. For
                                            // example, FromEmpids [12, 5] with creator 5 gives
                                            // fromEmpid 5, while creator 8 is not found (the -1
                                            // default comes back) and gives FromEmpids[0], which
                                            // is 12.
                                            List<int> tmpList = ValneVo.getNewList<int>(msge.FromEmpids);
                                            ValneVo.Sort<int>(ref tmpList, NORMETOInt.CompareNormal());
                                            if (ValneVo.SearchList_GetFirstMatching<int>(msge.creatingEmpid.Value, tmpList, NORMETOInt.CompareNormal(), -1) != -1)
                                            {
                                                newMsge.fromEmpid = msge.creatingEmpid.Value;
                                            }
                                            else
                                            {
                                                newMsge.fromEmpid = msge.FromEmpids[0];
                                            }
                                        }
                                    }
                                    else if (ValneVo.NotNullOrEmpty<string>(msge.FromCompNames))
                                    {
                                        newMsge.fromEntityType = RALNEDORMessageEntity.EntityType.Machine;
                                        // Machine senders follow the same rule with the creating
                                        // computer name, and every stored name is upper-cased.
                                        if (msge.FromCompNames.Count == 1 || String.IsNullOrEmpty(msge.creatingComputer))
                                        {
                                            newMsge.fromComputerName = NORMETOString.ToUpper(msge.FromCompNames[0]);
                                        }
                                        else
                                        {
                                            List<string> tmpList = ValneVo.getNewList<string>(msge.FromCompNames);
                                            ValneVo.Sort<string>(ref tmpList, NORMETOString.CompareNormal());
                                            // A null result from the search means the creating
                                            // computer is not among the sending names, so the
                                            // first listed name is used instead.
                                            if (ValneVo.SearchList_GetFirstMatching<string>(msge.creatingComputer, tmpList, NORMETOString.CompareNormal()) != null)
                                            {
                                                newMsge.fromComputerName = NORMETOString.ToUpper(msge.creatingComputer);
                                            }
                                            else
                                            {
                                                newMsge.fromComputerName = NORMETOString.ToUpper(msge.FromCompNames[0]);
                                            }
                                        }
                                    }
                                    newMsge.isDraft = msge.isDraft;
                                    newMsge.notes = msge.notes;
                                    newMsge.urgency = msge.urgency;
                                    // sentDate takes the first value present in this order:
                                    // sentDate, createdDateTime, lastModifiedDateTime,
                                    // lastModifiedDate. If all four are null, the new message's
                                    // sentDate is left as it was.
                                    if (msge.sentDate.HasValue)
                                    {
                                        newMsge.sentDate = msge.sentDate;
                                    }
                                    else if (msge.createdDateTime.HasValue)
                                    {
                                        newMsge.sentDate = msge.createdDateTime;
                                    }
                                    else if (msge.lastModifiedDateTime.HasValue)
                                    {
                                        newMsge.sentDate = msge.lastModifiedDateTime;
                                    }
                                    else if (msge.lastModifiedDate.HasValue)
                                    {
                                        newMsge.sentDate = msge.lastModifiedDate;
                                    }
                                    // Sorts each recipient into the to, cc or bcc list by its
                                    // sending type. Employees without an id and machines without a
                                    // name are skipped. Any other sending type adds nothing.
                                    foreach (Messaging_v1.RALNEDORMessageEntity recEnt in msge.receivingEntities)
                                    {
                                        // Cancelling here returns before anything is inserted for
                                        // this message, so its old row stays unflagged.
                                        if (ThreadWrapper.cancelled(task_data.threadWrap))
                                        {
                                            sb = new StringBuilder();
                                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                            pTracker.addLog(sb.ToString());
                                            NORMETOLog.printToLog(sb.ToString());
                                            return;
                                        }
                                        // Employee recipients fill the int lists and machine
                                        // recipients fill the upper-cased name lists; each list is
                                        // passed by ref and kept sorted by its comparer.
                                        if (recEnt.entityType.Equals(Messaging_v1.RALNEDORMessageEntity.EntityType.Employee))
                                        {
                                            if (!recEnt.empid.HasValue)
                                            { continue; }
                                            if (recEnt.sendingType.Equals(Messaging_v1.RALNEDORMessageEntity.SendingType.To))
                                            {
                                                ValneVo.InsertIntoSortedList<int>(ref newMsge.receivingEmpids, recEnt.empid.Value, NORMETOInt.CompareNormal());
                                            }
                                            else if (recEnt.sendingType.Equals(Messaging_v1.RALNEDORMessageEntity.SendingType.CarbonCopy))
                                            {
                                                ValneVo.InsertIntoSortedList<int>(ref newMsge.receivingEmpids_cc, recEnt.empid.Value, NORMETOInt.CompareNormal());
                                            }
                                            else if (recEnt.sendingType.Equals(Messaging_v1.RALNEDORMessageEntity.SendingType.BlindCarbonCopy))
                                            {
                                                ValneVo.InsertIntoSortedList<int>(ref newMsge.receivingEmpids_bcc, recEnt.empid.Value, NORMETOInt.CompareNormal());
                                            }
                                        }
                                        else if (recEnt.entityType.Equals(Messaging_v1.RALNEDORMessageEntity.EntityType.Machine))
                                        {
                                            if (String.IsNullOrEmpty(recEnt.computerName))
                                            { continue; }
                                            if (recEnt.sendingType.Equals(Messaging_v1.RALNEDORMessageEntity.SendingType.To))
                                            {
                                                ValneVo.InsertIntoSortedList<string>(ref newMsge.receivingCompNames, NORMETOString.ToUpper(recEnt.computerName), NORMETOString.CompareNormal());
                                            }
                                            else if (recEnt.sendingType.Equals(Messaging_v1.RALNEDORMessageEntity.SendingType.CarbonCopy))
                                            {
                                                ValneVo.InsertIntoSortedList<string>(ref newMsge.receivingCompNames_cc, NORMETOString.ToUpper(recEnt.computerName), NORMETOString.CompareNormal());
                                            }
                                            else if (recEnt.sendingType.Equals(Messaging_v1.RALNEDORMessageEntity.SendingType.BlindCarbonCopy))
                                            {
                                                ValneVo.InsertIntoSortedList<string>(ref newMsge.receivingCompNames_bcc, NORMETOString.ToUpper(recEnt.computerName), NORMETOString.CompareNormal());
                                            }
                                        }
                                    }
                                    // Each ported mail message gets a new thread of its own; mail
                                    // threads are never shared between messages.
                                    RALNEDORMessageThread mailThread = new RALNEDORMessageThread(RALNEDORMessageThread.ThreadType.Mail);
                                    mailThread.creatingEmpid = msge.creatingEmpid;
                                    mailThread.creatingComputerName = NORMETOString.ToUpper(msge.creatingComputer);
                                    mailThread.threadType = RALNEDORMessageThread.ThreadType.Mail;
                                    // The thread's creation and modification times come from the
                                    // workstation clock, not from the old message.
                                    DateTime now = NORMETOAdmin.Admin.getWStime();
                                    mailThread.createdDateTime = now;
                                    mailThread.lastModifiedDateTime = now;
                                    if (ThreadWrapper.cancelled(task_data.threadWrap))
                                    {
                                        sb = new StringBuilder();
                                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                        pTracker.addLog(sb.ToString());
                                        NORMETOLog.printToLog(sb.ToString());
                                        return;
                                    }
                                    // If the thread insert fails, the method returns with this
                                    // message unflagged and any earlier messages in the batch
                                    // already ported.
                                    if (!mailThread.sqlInsert<RALNEDORMessageThread>())
                                    {
                                        sb = new StringBuilder();
                                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to insert V2 Mail RALNEDORMessageThread");
                                        pTracker.addLog(sb.ToString());
                                        NORMETOLog.printToLog(sb.ToString());
                                        return;
                                    }
                                    // The message is linked to the thread's table number and id
                                    // after the insert; id.Value assumes the insert filled in the
                                    // id.
                                    newMsge.threadTableNumber = mailThread.sourceTableNumber;
                                    newMsge.threadId = mailThread.id.Value;
                                    // The time is taken again, so the message's timestamps come
                                    // after the thread's.
                                    now = NORMETOAdmin.Admin.getWStime();
                                    newMsge.createdDateTime = now;
                                    newMsge.lastModifiedDate = now;
                                    newMsge.lastModifiedDateTime = now;
                                    sqlConds = new SqlQueryConditionCollection();
                                    // Passes sent_datetime as an explicit column value next to the
                                    // insert, carrying the sentDate chosen above.
                                    sqlColFound = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("sent_datetime"), RALNEDORMessage.SqlColumnListStatic(RALNEDORMessageThread.ThreadType.InstantMessage), SqlColumn.CompareName());
                                    sqlConds.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColFound, newMsge.sentDate)));
                                    if (!newMsge.sqlInsert<RALNEDORMessage>(sqlConds, false))
                                    {
                                        sb = new StringBuilder();
                                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to insert V2 Mail RALNEDORMessage");
                                        pTracker.addLog(sb.ToString());
                                        NORMETOLog.printToLog(sb.ToString());
                                        return;
                                    }
                                    // Members and user actions are built in a second pass over the
                                    // recipients because they need newMsge.id, which exists only
                                    // after the insert.
                                    List<RALNEDORMessage_Message_Member> msgMembers = null;
                                    List<RALNEDORMessage_User_Action> userActions = null;
                                    foreach (Messaging_v1.RALNEDORMessageEntity entFound in msge.receivingEntities)
                                    {
                                        // Every valid recipient becomes a message member. One that
                                        // has not read the message also gets an Unread action, and
                                        // one that deleted it gets a Deleted action, so a
                                        // recipient can have both. Cc and bcc recipients are
                                        // included, since sending type is not checked here.
                                        if (entFound.entityType.Equals(Messaging_v1.RALNEDORMessageEntity.EntityType.Employee))
                                        {
                                            if (!entFound.empid.HasValue)
                                            { continue; }
                                            RALNEDORMessage_Message_Member mmFound = new RALNEDORMessage_Message_Member(newMsge.sourceTableNumber, newMsge.id.Value, entFound.empid.Value);
                                            ValneVo.Add<RALNEDORMessage_Message_Member>(ref msgMembers, mmFound);
                                            if (!entFound.readMsg)
                                            {
                                                RALNEDORMessage_User_Action uaFound = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, newMsge.sourceTableNumber, newMsge.id.Value, entFound.empid.Value, RALNEDORMessage_User_Action.ActionType.Unread);
                                                ValneVo.Add<RALNEDORMessage_User_Action>(ref userActions, uaFound);
                                            }
                                            if (entFound.isDeleted)
                                            {
                                                RALNEDORMessage_User_Action uaFound = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, newMsge.sourceTableNumber, newMsge.id.Value, entFound.empid.Value, RALNEDORMessage_User_Action.ActionType.Deleted);
                                                ValneVo.Add<RALNEDORMessage_User_Action>(ref userActions, uaFound);
                                            }
                                        }
                                        else if (entFound.entityType.Equals(Messaging_v1.RALNEDORMessageEntity.EntityType.Machine))
                                        {
                                            if (String.IsNullOrEmpty(entFound.computerName))
                                            { continue; }
                                            RALNEDORMessage_Message_Member mmFound = new RALNEDORMessage_Message_Member(newMsge.sourceTableNumber, newMsge.id.Value, NORMETOString.ToUpper(entFound.computerName));
                                            ValneVo.Add<RALNEDORMessage_Message_Member>(ref msgMembers, mmFound);
                                            if (!entFound.readMsg)
                                            {
                                                RALNEDORMessage_User_Action uaFound = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, newMsge.sourceTableNumber, newMsge.id.Value, NORMETOString.ToUpper(entFound.computerName), RALNEDORMessage_User_Action.ActionType.Unread);
                                                ValneVo.Add<RALNEDORMessage_User_Action>(ref userActions, uaFound);
                                            }
                                            if (entFound.isDeleted)
                                            {
                                                RALNEDORMessage_User_Action uaFound = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, newMsge.sourceTableNumber, newMsge.id.Value, NORMETOString.ToUpper(entFound.computerName), RALNEDORMessage_User_Action.ActionType.Deleted);
                                                ValneVo.Add<RALNEDORMessage_User_Action>(ref userActions, uaFound);
                                            }
                                        }
                                    }
                                    // User actions are inserted in one bulk call, and only when at
                                    // least one was built; a message whose recipients all read it
                                    // and kept it skips this insert.
                                    if (ValneVo.NotNullOrEmpty<RALNEDORMessage_User_Action>(userActions))
                                    {
                                        if (!NORMETOObject.sqlInsertMultiple<RALNEDORMessage_User_Action>(ValneVo.ToArray<RALNEDORMessage_User_Action>(userActions), NORMETOAdmin.DataViewType.None, false))
                                        {
                                            sb = new StringBuilder();
                                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to insert V2 Mail UserActions");
                                            pTracker.addLog(sb.ToString());
                                            NORMETOLog.printToLog(sb.ToString());
                                            return;
                                        }
                                    }
                                    // Members are inserted after the user actions; failure of
                                    // either bulk insert returns with the old row unflagged.
                                    if (ValneVo.NotNullOrEmpty<RALNEDORMessage_Message_Member>(msgMembers))
                                    {
                                        if (!NORMETOObject.sqlInsertMultiple<RALNEDORMessage_Message_Member>(ValneVo.ToArray<RALNEDORMessage_Message_Member>(msgMembers), NORMETOAdmin.DataViewType.None, false))
                                        {
                                            sb = new StringBuilder();
                                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to insert V2 Mail MessageMembers");
                                            pTracker.addLog(sb.ToString());
                                            NORMETOLog.printToLog(sb.ToString());
                                            return;
                                        }
                                    }
                                    // The old row is flagged last, only after the thread, message,
                                    // actions and members have all been written.
                                    sqlConds = new SqlQueryConditionCollection();
                                    sqlConds.disableAutoColumn = true;
                                    sqlColFound = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("ported_to_version"), Messaging_v1.RALNEDORMessage.SqlColumnListStatic, SqlColumn.CompareName());
                                    sqlConds.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColFound, 1)));
                                    if (!msge.sqlUpdate<Messaging_v1.RALNEDORMessage>(sqlConds, null, false, false))
                                    {
                                        sb = new StringBuilder();
                                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to update Mail msg in cpmmessages (ID: ").Append(msge.id.Value.ToString()).Append(") as ported");
                                        pTracker.addLog(sb.ToString());
                                        NORMETOLog.printToLog(sb.ToString());
                                        return;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                sb = new StringBuilder();
                                sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("error porting Mail messages, Exception: ").Append(VelteRix.NORMETO_System_Exception.printMessage(ex, false));
                                pTracker.addLog(sb.ToString());
                                NORMETOLog.printToLog(sb.ToString());
                                return;
                            }
                            finally { }
                        }
                    }
                } while (NORMETOObjectListContainer_Base<Messaging_v1.RALNEDORMessage>.NotNullOrEmpty(mailMsgList));
                // The instant-message phase begins only after the mail loop has found no more
                // unported mail.
                if (ThreadWrapper.cancelled(task_data.threadWrap))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                    pTracker.addLog(sb.ToString());
                    NORMETOLog.printToLog(sb.ToString());
                    return;
                }
                /* for converting im to v2 */
                RALNEDORMessageThread.ListContainer threadCont = new RALNEDORMessageThread.ListContainer(RALNEDORMessageThread.ThreadType.InstantMessage);
                threadCont.addSub(RALNEDORMessageThread.Compare_LockMembersAndMemberListContMemberStrAndId(), NORMETOObject.CompareId());
                // Caches the members of the v2 threads; it is rebuilt or refreshed on each old
                // thread so that newly created threads and their members are found.
                RALNEDORMessage_Thread_Member.ListContainer mContCont = new RALNEDORMessage_Thread_Member.ListContainer(null);
                Messaging_v1.RALNEDORMessageThreadList imMsgThreadList = new Messaging_v1.RALNEDORMessageThreadList();
                Messaging_v1.RALNEDORMessageList imMsgList = new Messaging_v1.RALNEDORMessageList();
                // A reusable search key; only its threadId is changed before each lookup.
                Messaging_v1.RALNEDORMessage matcherMsge = new Messaging_v1.RALNEDORMessage();
                // Each pass selects a batch of old IM threads with the arguments shown, loads
                // their messages, and ports thread by thread. The loop ends only when a select
                // returns no threads, and each finished thread is flagged ported at the end of its
                // pass.
                do
                {
                    if (ThreadWrapper.cancelled(task_data.threadWrap))
                    {
                        sb = new StringBuilder();
                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                        pTracker.addLog(sb.ToString());
                        NORMETOLog.printToLog(sb.ToString());
                        return;
                    }
                    imMsgThreadList = new Messaging_v1.RALNEDORMessageThreadList();
                    imMsgThreadList.select(Messaging_v1.RALNEDORMessageThread.Type.InstantMessage, 1, 10);
                    if (ThreadWrapper.cancelled(task_data.threadWrap))
                    {
                        sb = new StringBuilder();
                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                        pTracker.addLog(sb.ToString());
                        NORMETOLog.printToLog(sb.ToString());
                        return;
                    }
                    if (NORMETOObjectListContainer_Base<Messaging_v1.RALNEDORMessageThread>.NotNullOrEmpty(imMsgThreadList))
                    {
                        sb = new StringBuilder();
                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("found ").Append(imMsgThreadList.list.Count.ToString()).Append(" V1 IM RALNEDORMessage Threads that haven't been converted yet");
                        pTracker.addLog(sb.ToString());
                        NORMETOLog.printToLog(sb.ToString());
                        imMsgList = new Messaging_v1.RALNEDORMessageList();
                        // Loads the old messages that belong to the threads in this batch in a
                        // single select.
                        imMsgList.select(Messaging_v1.RALNEDORMessageThread.Type.InstantMessage, imMsgThreadList.list, 1);
                        if (ThreadWrapper.cancelled(task_data.threadWrap))
                        {
                            sb = new StringBuilder();
                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                            pTracker.addLog(sb.ToString());
                            NORMETOLog.printToLog(sb.ToString());
                            return;
                        }
                        sb = new StringBuilder();
                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("found ").Append(NORMETOObjectListContainer_Base<Messaging_v1.RALNEDORMessage>.getCount(imMsgList).ToString()).Append(" V1 IM RALNEDORMessages from matching Threads that haven't been converted yet");
                        pTracker.addLog(sb.ToString());
                        NORMETOLog.printToLog(sb.ToString());
                        // Sorted by thread id and then id before the messages are looked up by
                        // thread id for each thread.
                        imMsgList.sort(Messaging_v1.RALNEDORMessage.Compare_ThreadIdId(), false);
                        if (ThreadWrapper.cancelled(task_data.threadWrap))
                        {
                            sb = new StringBuilder();
                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                            pTracker.addLog(sb.ToString());
                            NORMETOLog.printToLog(sb.ToString());
                            return;
                        }
                        for (int i_thread = 0; i_thread < imMsgThreadList.Count; i_thread++)
                        {
                            if (ThreadWrapper.cancelled(task_data.threadWrap))
                            {
                                sb = new StringBuilder();
                                sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                pTracker.addLog(sb.ToString());
                                NORMETOLog.printToLog(sb.ToString());
                                return;
                            }
                            Messaging_v1.RALNEDORMessageThread msgeThread = imMsgThreadList.list[i_thread];
                            try
                            {
                                if (matcherMsge == null)
                                    matcherMsge = new Messaging_v1.RALNEDORMessage();
                                matcherMsge.threadId = msgeThread.id.Value;
                                // Picks this thread's messages and sorts them by id, so
                                // thisMsgs[0] is the lowest id, whose creator is used if a new
                                // thread has to be made.
                                List<Messaging_v1.RALNEDORMessage> thisMsgs = imMsgList.search_getAllMatching(matcherMsge, Messaging_v1.RALNEDORMessage.CompareThreadId());
                                ValneVo.Sort<Messaging_v1.RALNEDORMessage>(ref thisMsgs, NORMETOObject.CompareId());
                                if (ValneVo.NotNullOrEmpty<Messaging_v1.RALNEDORMessage>(thisMsgs))
                                {
                                    List<int> empidsFound = null;
                                    List<String> compNamesFound = null;
                                    // Gathers every participant of the old thread: sender and
                                    // receiving empids go into one sorted list, and computer names
                                    // into another, upper-cased. For example, a message from 3 to
                                    // 8 and another from 8 to 3 and 11 are all merged into
                                    // empidsFound.
                                    for (int i_msg = 0; i_msg < thisMsgs.Count; i_msg++)
                                    {
                                        if (ThreadWrapper.cancelled(task_data.threadWrap))
                                        {
                                            sb = new StringBuilder();
                                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                            pTracker.addLog(sb.ToString());
                                            NORMETOLog.printToLog(sb.ToString());
                                            return;
                                        }
                                        Messaging_v1.RALNEDORMessage msgeFound = thisMsgs[i_msg];
                                        ValneVo.InsertListIntoSortedList<int>(ref empidsFound, msgeFound.FromEmpids, NORMETOInt.CompareNormal(), false);
                                        ValneVo.InsertListIntoSortedList<int>(ref empidsFound, msgeFound.ReceivingEmpids, NORMETOInt.CompareNormal(), false);
                                        if (ValneVo.NotNullOrEmpty<String>(msgeFound.FromCompNames))
                                        {
                                            for (int i_fromCompName = 0; i_fromCompName < msgeFound.FromCompNames.Count; i_fromCompName++)
                                            {
                                                ValneVo.InsertIntoSortedList<string>(ref compNamesFound, NORMETOString.ToUpper(msgeFound.FromCompNames[i_fromCompName]), NORMETOString.CompareNormal());
                                            }
                                        }
                                        if (ValneVo.NotNullOrEmpty<String>(msgeFound.ReceivingCompNames))
                                        {
                                            for (int i_receivingCompName = 0; i_receivingCompName < msgeFound.ReceivingCompNames.Count; i_receivingCompName++)
                                            {
                                                ValneVo.InsertIntoSortedList<string>(ref compNamesFound, NORMETOString.ToUpper(msgeFound.ReceivingCompNames[i_receivingCompName]), NORMETOString.CompareNormal());
                                            }
                                        }
                                    }
                                    List<RALNEDORMessageThread> origThreadList = null;
                                    List<RALNEDORMessageThread> newThreadList = null;
                                    if (ThreadWrapper.cancelled(task_data.threadWrap))
                                    {
                                        sb = new StringBuilder();
                                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                        pTracker.addLog(sb.ToString());
                                        NORMETOLog.printToLog(sb.ToString());
                                        return;
                                    }

                                    // Stays at the default value on the first-load path; it is
                                    // only given a clock time when a refresh runs.
                                    DateTime now = new DateTime();
                                    DateTime? threadLastRefreshDateTime = threadCont.LastRefreshDateTime;
                                    // On the first use the thread cache is loaded in full, and
                                    // every thread counts as new. The refresh time is stamped
                                    // before the select, so changes made while the select runs
                                    // fall into the next window.
                                    if (!threadLastRefreshDateTime.HasValue)
                                    {
                                        threadCont.LastRefreshDateTime = NORMETOClock.getNow();
                                        threadCont.select(null, false, data.threadWrap);
                                        newThreadList = threadCont.getNewList();
                                        threadCont.sort(NORMETOObject.CompareIdentifier(), false);
                                    }
                                    else
                                    {
                                        // On later uses only threads changed since the last
                                        // refresh are fetched. The cache is refreshed from them,
                                        // and newThreadList is cut down to threads not already in
                                        // the cache.
                                        origThreadList = threadCont.getNewList();
                                        now = NORMETOClock.getNow();
                                        RALNEDORMessageThread.ListContainer newCont = new RALNEDORMessageThread.ListContainer(RALNEDORMessageThread.ThreadType.InstantMessage);
                                        newCont.select(threadCont.LastRefreshDateTime, false, data.threadWrap);
                                        newThreadList = newCont.getNewList();
                                        NORMETOObjectRefresh<RALNEDORMessageThread> refreshObj = new NORMETOObjectRefresh<RALNEDORMessageThread>(newCont.list);
                                        threadCont.refreshFromUtdList(refreshObj, now);
                                        if (ValneVo.NotNullOrEmpty<RALNEDORMessageThread>(newThreadList) && ValneVo.NotNullOrEmpty<RALNEDORMessageThread>(origThreadList))
                                        {
                                            ValneVo.Sort<RALNEDORMessageThread>(ref origThreadList, NORMETOObject.CompareId());
                                            // Walks backwards so RemoveAt does not shift the
                                            // entries still to be visited. For example, cached ids
                                            // {1, 2} and changed ids {2, 5} leave newThreadList as
                                            // {5}.
                                            for (int i = newThreadList.Count - 1; i >= 0; i--)
                                            {
                                                RALNEDORMessageThread mRest = newThreadList[i];
                                                if (ValneVo.SearchList_GetFirstMatching<RALNEDORMessageThread>(mRest, origThreadList, NORMETOObject.CompareId()) != null)
                                                {
                                                    ValneVo.RemoveAt<RALNEDORMessageThread>(newThreadList, i);
                                                }
                                            }
                                        }
                                    }
                                    if (ThreadWrapper.cancelled(task_data.threadWrap))
                                    {
                                        sb = new StringBuilder();
                                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                        pTracker.addLog(sb.ToString());
                                        NORMETOLog.printToLog(sb.ToString());
                                        return;
                                    }
                                    // The variable is reused for the member cache's own refresh
                                    // time; a null value means the member cache has never been
                                    // loaded.
                                    threadLastRefreshDateTime = mContCont.LastRefreshDateTime;
                                    if (!threadLastRefreshDateTime.HasValue)
                                    {
                                        // The first load builds a fresh member cache for
                                        // newThreadList, which on a first pass holds every cached
                                        // thread, and sorts it by thread table number, thread id,
                                        // entity type, empid and computer name.
                                        mContCont = new RALNEDORMessage_Thread_Member.ListContainer(null);
                                        mContCont.select(RALNEDORMessageThread.ThreadType.InstantMessage, null, null, newThreadList, null, false);
                                        mContCont.sort(RALNEDORMessage_Thread_Member.CompareThreadTableNumberAndThreadIdAndEntityTypeAndEmpidAndComputerName(), false);
                                    }
                                    else
                                    {
                                        // Later loads pass the known threads, the last member
                                        // refresh time and the new threads, and merge the result
                                        // into the cache at the current clock time.
                                        now = NORMETOClock.getNow();
                                        RALNEDORMessage_Thread_Member.ListContainer newCont = new RALNEDORMessage_Thread_Member.ListContainer(null);
                                        newCont.select(RALNEDORMessageThread.ThreadType.InstantMessage, origThreadList, mContCont.LastRefreshDateTime, newThreadList, null, true);
                                        NORMETOObjectRefresh<RALNEDORMessage_Thread_Member> refreshObj = new NORMETOObjectRefresh<RALNEDORMessage_Thread_Member>(newCont.list);
                                        mContCont.refreshFromUtdList(refreshObj, now);
                                    }
                                    if (ThreadWrapper.cancelled(task_data.threadWrap))
                                    {
                                        sb = new StringBuilder();
                                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                        pTracker.addLog(sb.ToString());
                                        NORMETOLog.printToLog(sb.ToString());
                                        return;
                                    }
                                    RALNEDORMessage_Thread_Member matcherMember;
                                    List<RALNEDORMessage_Thread_Member> argTMem_CPMessages;
                                    // Every cached thread gets its member list replaced from the
                                    // member cache, matched by thread table number and id, and
                                    // then by entity type, empid and computer name within the
                                    // thread.
                                    foreach (RALNEDORMessageThread t_CPMessage in threadCont.list)
                                    {
                                        if (ThreadWrapper.cancelled(task_data.threadWrap))
                                        {
                                            sb = new StringBuilder();
                                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                            pTracker.addLog(sb.ToString());
                                            NORMETOLog.printToLog(sb.ToString());
                                            return;
                                        }
                                        matcherMember = new RALNEDORMessage_Thread_Member();
                                        matcherMember.thread_tableNumber = t_CPMessage.sourceTableNumber;
                                        matcherMember.thread_id = t_CPMessage.id;
                                        argTMem_CPMessages = NORMETOObjectListContainer_Base<RALNEDORMessage_Thread_Member>.search_getAllMatching(matcherMember, (NORMETOObjectListContainer_Base<RALNEDORMessage_Thread_Member>)mContCont, RALNEDORMessage_Thread_Member.CompareThreadTableNumberAndThreadId());
                                        t_CPMessage.MemberListCont.ReplaceMatching(argTMem_CPMessages, RALNEDORMessage_Thread_Member.CompareEntityTypeAndEmpidAndComputerName());
                                    }
                                    if (ThreadWrapper.cancelled(task_data.threadWrap))
                                    {
                                        sb = new StringBuilder();
                                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                        pTracker.addLog(sb.ToString());
                                        NORMETOLog.printToLog(sb.ToString());
                                        return;
                                    }
                                    NORMETOObjectListContainer_Sub<RALNEDORMessageThread> matcherSub = threadCont.getSubForComparer(RALNEDORMessageThread.Compare_LockMembersAndMemberListContMemberStrAndId());
                                    RALNEDORMessageThread matchingIm = null;
                                    // Looks in the sorted sub-view for an existing thread whose
                                    // members match the gathered participants, passing true as
                                    // shown; a null result means no such thread exists yet.
                                    matchingIm = RALNEDORMessageThread.getWithMatchingMembers(matcherSub.list, true, empidsFound, compNamesFound);
                                    if (ThreadWrapper.cancelled(task_data.threadWrap))
                                        return;
                                    // With no matching thread, a locked thread is created for
                                    // exactly these participants. It is inserted, gets its
                                    // members, is marked complete and is put into the cache, so
                                    // later old threads with the same participants reuse it.
                                    if (matchingIm == null)
                                    {
                                        if (ThreadWrapper.cancelled(task_data.threadWrap))
                                        {
                                            sb = new StringBuilder();
                                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                            pTracker.addLog(sb.ToString());
                                            NORMETOLog.printToLog(sb.ToString());
                                            return;
                                        }
                                        matchingIm = new RALNEDORMessageThread(RALNEDORMessageThread.ThreadType.InstantMessage);
                                        matchingIm.lockMembers = true;
                                        // The creator of the lowest-id message becomes the creator
                                        // of the new thread, because thisMsgs was sorted by id.
                                        matchingIm.creatingEmpid = thisMsgs[0].creatingEmpid;
                                        matchingIm.creatingComputerName = NORMETOString.ToUpper(thisMsgs[0].creatingComputer);
                                        DateTime now2 = NORMETOAdmin.Admin.getWStime();
                                        matchingIm.createdDateTime = now2;
                                        matchingIm.lastModifiedDateTime = now2;
                                        if (ThreadWrapper.cancelled(task_data.threadWrap))
                                        {
                                            sb = new StringBuilder();
                                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                            pTracker.addLog(sb.ToString());
                                            NORMETOLog.printToLog(sb.ToString());
                                            return;
                                        }
                                        if (!matchingIm.sqlInsert<RALNEDORMessageThread>(false))
                                        {
                                            sb = new StringBuilder();
                                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to insert IM Thread");
                                            pTracker.addLog(sb.ToString());
                                            NORMETOLog.printToLog(sb.ToString());
                                            return;
                                        }
                                        // Members are added after the thread insert, since they
                                        // refer to the thread that must already exist, and are
                                        // then written in one bulk insert.
                                        matchingIm.MemberListCont.add(matchingIm, empidsFound, compNamesFound, true);
                                        if (!NORMETOObject.sqlInsertMultiple<RALNEDORMessage_Thread_Member>(matchingIm.MemberListCont.list.ToArray(), NORMETOAdmin.DataViewType.None, false))
                                        {
                                            sb = new StringBuilder();
                                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to insert IM ThreadMembers");
                                            pTracker.addLog(sb.ToString());
                                            NORMETOLog.printToLog(sb.ToString());
                                            return;
                                        }
                                        RALNEDORMessageThread.ObjSqlHandler objSqlHndler = new RALNEDORMessageThread.ObjSqlHandler(RALNEDORMessageThread.ThreadType.InstantMessage);
                                        // The thread is marked complete only after its members are
                                        // stored; a failure returns with the old thread unflagged.
                                        if (!objSqlHndler.update_complete_true(matchingIm))
                                        {
                                            sb = new StringBuilder();
                                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to update IM Thread as complete");
                                            pTracker.addLog(sb.ToString());
                                            NORMETOLog.printToLog(sb.ToString());
                                            return;
                                        }
                                        // The new thread is put into the cache by id, so the next
                                        // old thread's search can find it.
                                        threadCont.ReplaceMatching(matchingIm, NORMETOObject.CompareId());
                                    }
                                    // Every message of the old thread is copied into the one
                                    // matched or new thread, keeping the order of ids.
                                    for (int i_imMsge = 0; i_imMsge < thisMsgs.Count; i_imMsge++)
                                    {
                                        if (ThreadWrapper.cancelled(task_data.threadWrap))
                                        {
                                            sb = new StringBuilder();
                                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                            pTracker.addLog(sb.ToString());
                                            NORMETOLog.printToLog(sb.ToString());
                                            return;
                                        }
                                        Messaging_v1.RALNEDORMessage msgeFound = thisMsgs[i_imMsge];
                                        try
                                        {
                                            // Same skip rule as for mail, written in positive
                                            // form: a message is copied only if it has a sender,
                                            // receiving empids or names, receiving entities and
                                            // non-empty notes. Otherwise it is just flagged, and
                                            // here a failed flag update returns.
                                            if (!((ValneVo.NotNullOrEmpty<int>(msgeFound.FromEmpids) || ValneVo.NotNullOrEmpty<string>(msgeFound.FromCompNames))
                                                     && (ValneVo.NotNullOrEmpty<int>(msgeFound.ReceivingEmpids) || ValneVo.NotNullOrEmpty<string>(msgeFound.ReceivingCompNames)) && ValneVo.NotNullOrEmpty<Messaging_v1.RALNEDORMessageEntity>(msgeFound.receivingEntities))
                                                 || String.IsNullOrEmpty(msgeFound.notes))
                                            {
                                                sqlConds = new SqlQueryConditionCollection();
                                                sqlConds.disableAutoColumn = true;
                                                sqlColFound = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("ported_to_version"), Messaging_v1.RALNEDORMessage.SqlColumnListStatic, SqlColumn.CompareName());
                                                sqlConds.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColFound, 1)));
                                                if (!msgeFound.sqlUpdate<Messaging_v1.RALNEDORMessage>(sqlConds, null, false, false))
                                                {
                                                    sb = new StringBuilder();
                                                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to update IM msg in cpmmessages (ID: ").Append(msgeFound.id.Value.ToString()).Append(") as ported (1)");
                                                    pTracker.addLog(sb.ToString());
                                                    NORMETOLog.printToLog(sb.ToString());
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                /* create V2 IM Message */
                                                RALNEDORMessage newMsge = new RALNEDORMessage()
                                                {
                                                    threadType = RALNEDORMessageThread.ThreadType.InstantMessage,
                                                    sqlInsertGuid = msgeFound.sqlInsertGuid,
                                                    creatingEmpid = msgeFound.creatingEmpid,
                                                    creatingComputer = NORMETOString.ToUpper(msgeFound.creatingComputer),
                                                };
                                                // Instant messages always take the first listed
                                                // sender, with no preference for the creator as in
                                                // mail.
                                                if (ValneVo.NotNullOrEmpty<int>(msgeFound.FromEmpids))
                                                {
                                                    newMsge.fromEntityType = RALNEDORMessageEntity.EntityType.Employee;
                                                    newMsge.fromEmpid = msgeFound.FromEmpids[0];
                                                }
                                                else if (ValneVo.NotNullOrEmpty<string>(msgeFound.FromCompNames))
                                                {
                                                    newMsge.fromEntityType = RALNEDORMessageEntity.EntityType.Machine;
                                                    newMsge.fromComputerName = NORMETOString.ToUpper(msgeFound.FromCompNames[0]);
                                                }
                                                newMsge.isDraft = msgeFound.isDraft;
                                                newMsge.notes = msgeFound.notes;
                                                newMsge.urgency = msgeFound.urgency;
                                                if (msgeFound.sentDate.HasValue)
                                                {
                                                    newMsge.sentDate = msgeFound.sentDate;
                                                }
                                                else if (msgeFound.createdDateTime.HasValue)
                                                {
                                                    newMsge.sentDate = msgeFound.createdDateTime;
                                                }
                                                else if (msgeFound.lastModifiedDateTime.HasValue)
                                                {
                                                    newMsge.sentDate = msgeFound.lastModifiedDateTime;
                                                }
                                                else if (msgeFound.lastModifiedDate.HasValue)
                                                {
                                                    newMsge.sentDate = msgeFound.lastModifiedDate;
                                                }

                                                // All messages of one old thread point to the same
                                                // new thread, so a conversation stays together.
                                                newMsge.threadTableNumber = matchingIm.sourceTableNumber;
                                                newMsge.threadId = matchingIm.id.Value;
                                                DateTime now2 = NORMETOAdmin.Admin.getWStime();
                                                newMsge.createdDateTime = now2;
                                                newMsge.lastModifiedDate = now2;
                                                // The insert carries sent_datetime as an explicit
                                                // column value, the same way as for mail.
                                                sqlConds = new SqlQueryConditionCollection();
                                                sqlColFound = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("sent_datetime"), RALNEDORMessage.SqlColumnListStatic(RALNEDORMessageThread.ThreadType.InstantMessage), SqlColumn.CompareName());
                                                sqlConds.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColFound, newMsge.sentDate)));
                                                if (ThreadWrapper.cancelled(task_data.threadWrap))
                                                {
                                                    sb = new StringBuilder();
                                                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                                                    pTracker.addLog(sb.ToString());
                                                    NORMETOLog.printToLog(sb.ToString());
                                                    return;
                                                }
                                                if (!newMsge.sqlInsert<RALNEDORMessage>(sqlConds, false))
                                                {
                                                    sb = new StringBuilder();
                                                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to insert IM Message");
                                                    pTracker.addLog(sb.ToString());
                                                    NORMETOLog.printToLog(sb.ToString());
                                                    return;
                                                }
                                                // For instant messages only Unread actions are built
                                                // per recipient; no message members or Deleted
                                                // actions are written, since membership is held on
                                                // the thread.
                                                List<RALNEDORMessage_User_Action> userActions = null;
                                                foreach (Messaging_v1.RALNEDORMessageEntity entFound in msgeFound.receivingEntities)
                                                {
                                                    if (entFound.entityType.Equals(Messaging_v1.RALNEDORMessageEntity.EntityType.Employee))
                                                    {
                                                        if (!entFound.empid.HasValue)
                                                        { continue; }
                                                        if (!entFound.readMsg)
                                                        {
                                                            RALNEDORMessage_User_Action uaFound = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.InstantMessage, newMsge.sourceTableNumber, newMsge.id.Value, entFound.empid.Value, RALNEDORMessage_User_Action.ActionType.Unread);
                                                            ValneVo.Add<RALNEDORMessage_User_Action>(ref userActions, uaFound);
                                                        }
                                                    }
                                                    else if (entFound.entityType.Equals(Messaging_v1.RALNEDORMessageEntity.EntityType.Machine))
                                                    {
                                                        if (String.IsNullOrEmpty(entFound.computerName))
                                                        { continue; }
                                                        if (!entFound.readMsg)
                                                        {
                                                            RALNEDORMessage_User_Action uaFound = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.InstantMessage, newMsge.sourceTableNumber, newMsge.id.Value, NORMETOString.ToUpper(entFound.computerName), RALNEDORMessage_User_Action.ActionType.Unread);
                                                            ValneVo.Add<RALNEDORMessage_User_Action>(ref userActions, uaFound);
                                                        }
                                                    }
                                                }
                                                // The bulk insert runs only when some recipient had
                                                // not read the message.
                                                if (ValneVo.NotNullOrEmpty<RALNEDORMessage_User_Action>(userActions))
                                                {
                                                    if (!NORMETOObject.sqlInsertMultiple<RALNEDORMessage_User_Action>(ValneVo.ToArray<RALNEDORMessage_User_Action>(userActions), NORMETOAdmin.DataViewType.None, false))
                                                    {
                                                        sb = new StringBuilder();
                                                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to insert IM UserActions");
                                                        pTracker.addLog(sb.ToString());
                                                        NORMETOLog.printToLog(sb.ToString());
                                                        return;
                                                    }
                                                }
                                                // The old message is flagged only after its copy and
                                                // its actions have been stored.
                                                sqlConds = new SqlQueryConditionCollection();
                                                sqlConds.disableAutoColumn = true;
                                                sqlColFound = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("ported_to_version"), Messaging_v1.RALNEDORMessage.SqlColumnListStatic, SqlColumn.CompareName());
                                                sqlConds.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColFound, 1)));
                                                if (!msgeFound.sqlUpdate<Messaging_v1.RALNEDORMessage>(sqlConds, null, false, false))
                                                {
                                                    sb = new StringBuilder();
                                                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to update IM msg in cpmmessages (ID: ").Append(msgeFound.id.Value.ToString()).Append(") as ported");
                                                    pTracker.addLog(sb.ToString());
                                                    NORMETOLog.printToLog(sb.ToString());
                                                    return;
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            sb = new StringBuilder();
                                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("error porting IM messages, Exception: ").Append(VelteRix.NORMETO_System_Exception.printMessage(ex, false));
                                            pTracker.addLog(sb.ToString());
                                            NORMETOLog.printToLog(sb.ToString());
                                            return;
                                        }
                                        finally { }
                                    }
                                }
                                // The old thread is flagged ported after all its messages, and
                                // also when it had no messages left to copy.
                                sqlColFound = null;
                                sqlConds = null;
                                sqlConds = new SqlQueryConditionCollection();
                                sqlConds.disableAutoColumn = true;
                                sqlColFound = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("ported_to_version"), Messaging_v1.RALNEDORMessageThread.SqlColumnListStatic, SqlColumn.CompareName());
                                sqlConds.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColFound, 1)));
                                if (!msgeThread.sqlUpdate<Messaging_v1.RALNEDORMessageThread>(sqlConds, null, false, false))
                                {
                                    sb = new StringBuilder();
                                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to update IM msg thread in cpmmessage_thread (ID: ").Append(msgeThread.id.Value.ToString()).Append(") as ported");
                                    pTracker.addLog(sb.ToString());
                                    NORMETOLog.printToLog(sb.ToString());
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                sb = new StringBuilder();
                                sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("error porting IM messages, Exception: ").Append(VelteRix.NORMETO_System_Exception.printMessage(ex, false));
                                pTracker.addLog(sb.ToString());
                                NORMETOLog.printToLog(sb.ToString());
                                return;
                            }
                            finally { }
                        }
                    }
                } while (NORMETOObjectListContainer_Base<Messaging_v1.RALNEDORMessageThread>.NotNullOrEmpty(imMsgThreadList));
                if (ThreadWrapper.cancelled(task_data.threadWrap))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                    pTracker.addLog(sb.ToString());
                    NORMETOLog.printToLog(sb.ToString());
                    return;
                }
                // The completion line is logged only after both phases ran to the end without
                // cancellation or failure.
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("completed");
                pTracker.addLog(sb.ToString());
                NORMETOLog.printToLog(sb.ToString());
                // This is the only place Success is set, so every early return leaves it
                // unchanged.
                data.Success = true;
            }
            finally
            {
                // Runs on every exit, whether by return, completion or exception, so code waiting
                // on this handle is always released.
                VelteRix.NORMETOWaitHandle.Set(sqlConn1WaitHandle);
            }
        }

        /// <summary>
        /// Hands the whole task data to the shared RALNEDORMessageDataHandler.
        /// </summary>
        public static void runWithDataHandler(NORMETOTaskData data)
        {
            // Uses the same type check as the other task methods, then passes all further work to
            // the shared data handler.
            if (data == null || !(data is RALNEDORMessageCheck_TaskData)) { throw new Exception(); }
            RALNEDORMessageCheck_TaskData task_data = (RALNEDORMessageCheck_TaskData)data;

            RALNEDORMessageDataHandler.DataHandler.run(task_data);
        }

        public static void taskCompleted(NORMETOTaskData data)
        {
            // The order is fixed: the task's own callback first, then the main page, then the
            // timer.
            if (data == null || !(data is RALNEDORMessageCheck_TaskData)) { throw new Exception(); }
            RALNEDORMessageCheck_TaskData task_data = (RALNEDORMessageCheck_TaskData)data;
            // The callback is optional; a null TaskCompleteProp skips straight to the main page
            // notification.
            if (task_data.TaskCompleteProp != null) { task_data.TaskCompleteProp(task_data); }
            // mainPage can be null, so the notification is skipped when there is no main page.
            if (NORMETOAdmin.mainPage != null)
            {
                NORMETOAdmin.mainPage.messageCheckComplete(task_data);
            }
            // The timer is restarted only after both notifications have returned; with no timer
            // the method ends there.
            if (task_data.timer != null)
            {
                // Starting the timer under timer_lockObj serialises it with any other code that
                // locks the same object around this timer.
                lock (task_data.timer_lockObj)
                {
                    task_data.timer.Start();
                }
            }
        }

        #endregion

    }
}
