using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs.Messaging
{
    /// <summary>
    /// The messages of one thread type (mail or instant message), read by search mode: a mailbox
    /// view (inbox, unread, sent, drafts, deleted) or one thread.
    /// </summary>
    [Serializable]
    public class RALNEDORMessageList : NORMETOObjectListContainer<RALNEDORMessage>
    {
        public enum MessageSearchMode
        {
            Inbox,
            Inbox_Unread,
            Sent,
            Draft,
            Deleted,
            SelThreadId
        }

        private RALNEDORMessageThread.ThreadType threadType;

        public RALNEDORMessageList(RALNEDORMessageThread.ThreadType threadType) : base()
        {
            this.threadType = threadType;
            customTableName = (new RALNEDORMessage(threadType)).TableName;
        }

        /// <summary>
        /// Reads the messages for searchMode.
        /// SelThreadId: every message of the thread (threadTableNumber, threadId).
        /// Sent: sent messages from bothEmpids or bothCompNames. Draft: drafts from
        /// empidsAndFunctionalRoles or compNamesAndFunctionalRoles (any author when both are empty).
        /// Inbox, Inbox_Unread and Deleted: sent messages that have empids or compNames as a
        /// receiver (every message when both are empty); the user actions of those receivers
        /// (or of the current employee and machine) then drop the deleted ones from the inbox,
        /// keep only them for Deleted, and keep only the unread ones for Inbox_Unread.
        /// startDate and endDate bound the sent date, lastModDate the last change. With
        /// setUserActionFlags the unread and deleted flags of every message are filled for the
        /// current employee and machine. beforeId keeps the messages with a lower id; limit keeps
        /// that many, newest first unless oldestFirst. Returns false when the read failed.
        /// </summary>
        public bool select(MessageSearchMode searchMode, long? threadTableNumber, long? threadId,
            List<int> bothEmpids, List<string> bothCompNames, List<int> empids, List<string> compNames,
            List<int> empidsAndFunctionalRoles, List<string> compNamesAndFunctionalRoles,
            DateTime? startDate, DateTime? endDate, DateTime? lastModDate, bool forRefresh, ThreadWrapper threadWrap,
            int? limit, bool oldestFirst, long? beforeId = null, bool setUserActionFlags = true)
        {
            List<SqlColumn> cols = RALNEDORMessage.SqlColumnListStatic(threadType);
            SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(cols));
            SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
            bool isMail = threadType.Equals(RALNEDORMessageThread.ThreadType.Mail);
            bool isMailbox = searchMode.Equals(MessageSearchMode.Inbox) || searchMode.Equals(MessageSearchMode.Inbox_Unread) || searchMode.Equals(MessageSearchMode.Deleted);

            List<int> receiverEmpids = empids;
            List<string> receiverCompNames = compNames;
            if (isMailbox && (ValneVo.NotNullOrEmpty(receiverEmpids) || ValneVo.NotNullOrEmpty(receiverCompNames)))
            {
                RALNEDORMessage_Message_Member.ListContainer members = new RALNEDORMessage_Message_Member.ListContainer();
                if (!members.select(receiverEmpids, receiverCompNames, threadWrap))
                    return false;
                List<long> messageIds = null;
                if (members.list != null)
                {
                    foreach (RALNEDORMessage_Message_Member member in members.list)
                    {
                        if (member.message_id.HasValue)
                            ValneVo.InsertIntoSortedList(ref messageIds, member.message_id.Value, NORMETOLong.CompareNormal());
                    }
                }
                // No message has these receivers: nothing to read.
                if (!ValneVo.NotNullOrEmpty(messageIds))
                {
                    clear();
                    return true;
                }
                SqlColumn idCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), cols, SqlColumn.CompareName());
                for (int i = 0; i < messageIds.Count; i++)
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(idCol, messageIds[i]), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { 0, i }));
            }

            SqlColumn col = null;
            switch (searchMode)
            {
                case MessageSearchMode.SelThreadId:
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_table_number"), cols, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, threadTableNumber)));
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), cols, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, threadId)));
                    break;
                case MessageSearchMode.Sent:
                    addFromConditions(condColl, cols, bothEmpids, bothCompNames);
                    break;
                case MessageSearchMode.Draft:
                    addFromConditions(condColl, cols, empidsAndFunctionalRoles, compNamesAndFunctionalRoles);
                    break;
            }
            // Only mail has drafts.
            if (isMail && !searchMode.Equals(MessageSearchMode.SelThreadId))
            {
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("is_draft"), cols, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, searchMode.Equals(MessageSearchMode.Draft))));
            }
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("sent_datetime"), cols, SqlColumn.CompareName());
            if (startDate.HasValue)
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, startDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
            if (endDate.HasValue)
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, endDate.Value), SqlQueryCondition.Operator.LessThanOrEqualTo));
            if (lastModDate.HasValue)
            {
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), cols, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, lastModDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
            }

            if (!sqlSelect(null, colColl, condColl, forRefresh, threadWrap))
                return false;
            if (list == null)
                return true;
            foreach (RALNEDORMessage msg in list)
                msg.threadType = threadType;

            if (setUserActionFlags || isMailbox)
            {
                List<int> flagEmpids = receiverEmpids;
                List<string> flagCompNames = receiverCompNames;
                if (!ValneVo.NotNullOrEmpty(flagEmpids) && !ValneVo.NotNullOrEmpty(flagCompNames))
                {
                    int currentEmpid = NORMETOAdmin.Admin.getCurrentEmpid();
                    if (currentEmpid > 0)
                        ValneVo.Add(ref flagEmpids, currentEmpid);
                    ValneVo.Add(ref flagCompNames, NORMETOAdmin.getHostName(true));
                }
                if (!fillUserActionFlags(flagEmpids, flagCompNames, threadWrap))
                    return false;
            }

            List<RALNEDORMessage> kept = new List<RALNEDORMessage>();
            foreach (RALNEDORMessage msg in list)
            {
                bool deleted = msg.deletedForMe || msg.deletedForMyMachine;
                if (searchMode.Equals(MessageSearchMode.Inbox) && deleted)
                    continue;
                if (searchMode.Equals(MessageSearchMode.Deleted) && !deleted)
                    continue;
                if (searchMode.Equals(MessageSearchMode.Inbox_Unread) && (deleted || !msg.unreadToMeOrMyMachine))
                    continue;
                if (beforeId.HasValue && (!msg.id.HasValue || msg.id.Value >= beforeId.Value))
                    continue;
                kept.Add(msg);
            }
            if (limit.HasValue && kept.Count > limit.Value)
            {
                ValneVo.Sort(ref kept, RALNEDORMessage.CompareSentDateAndId(), !oldestFirst);
                kept = kept.GetRange(0, Math.Max(0, limit.Value));
            }
            if (kept.Count != list.Count)
                set(kept);
            return true;
        }

        /// <summary>
        /// from_empid equal to one of empids, or from_computer_name equal to one of compNames; no
        /// condition when both are empty.
        /// </summary>
        private static void addFromConditions(SqlQueryConditionCollection condColl, List<SqlColumn> cols, List<int> empids, List<string> compNames)
        {
            SqlColumn empidCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("from_empid"), cols, SqlColumn.CompareName());
            SqlColumn compCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("from_computer_name"), cols, SqlColumn.CompareName());
            int i = 0;
            if (ValneVo.NotNullOrEmpty(empids))
            {
                foreach (int empid in empids)
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol, empid), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { 1, i++ }));
            }
            if (ValneVo.NotNullOrEmpty(compNames))
            {
                foreach (string compName in compNames)
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(compCol, compName), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { 1, i++ }));
            }
        }

        /// <summary>
        /// Fills unreadToMeOrMyMachine, deletedForMe and deletedForMyMachine of the listed
        /// messages from the user actions of these employees and machines.
        /// </summary>
        private bool fillUserActionFlags(List<int> empids, List<string> compNames, ThreadWrapper threadWrap)
        {
            foreach (RALNEDORMessage msg in list)
            {
                msg.unreadToMeOrMyMachine = false;
                msg.deletedForMe = false;
                msg.deletedForMyMachine = false;
            }
            if (!ValneVo.NotNullOrEmpty(empids) && !ValneVo.NotNullOrEmpty(compNames))
                return true;

            RALNEDORMessage_User_Action.ListContainer actions = new RALNEDORMessage_User_Action.ListContainer(threadType);
            if (!actions.select(empids, compNames, threadWrap))
                return false;
            if (actions.list == null)
                return true;

            foreach (RALNEDORMessage_User_Action action in actions.list)
            {
                if (!action.message_id.HasValue)
                    continue;
                foreach (RALNEDORMessage msg in list)
                {
                    if (msg.id != action.message_id || msg.sourceTableNumber != action.message_tableNumber)
                        continue;
                    if (action.actionType.Equals(RALNEDORMessage_User_Action.ActionType.Unread))
                        msg.unreadToMeOrMyMachine = true;
                    else if (action.entityType.Equals(RALNEDORMessageEntity.EntityType.Employee))
                        msg.deletedForMe = true;
                    else
                        msg.deletedForMyMachine = true;
                }
            }
            return true;
        }
    }
}
