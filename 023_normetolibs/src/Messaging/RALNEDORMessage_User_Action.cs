/*
 * Records one receiver's state for one message, unread or deleted, as a row in either the mail or
 * the instant-message action table, chosen by threadType. The validating constructors and
 * generateUserActions_mail build actions. getDerivedSqlValues and setMemberFromSqlValue move the
 * six columns to and from SQL; threadType is never stored, and ListContainer sets it again after
 * each load. ListContainer loads actions by message or by receiver, reusing the receiver filter of
 * RALNEDORMessage_Message_Member, and ObjSqlHandler deletes actions by matching every key column.
 * The comparers order actions by message keys, then by receiver.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs.Messaging
{
    /// <summary>
    /// One user action on a message (unread, deleted) for an employee, identified by empid, or a
    /// machine, identified by computerName. Mail and instant messages keep their actions in
    /// separate tables; threadType picks the table and is not a column.
    /// </summary>
    [Serializable]
    public class RALNEDORMessage_User_Action : NORMETOObject
    {
        /// <summary>
        /// Stored as its int value in action_type.
        /// </summary>
        public enum ActionType
        {
            /// <summary>
            /// Enum values count from zero, so Unread is stored as 0 and Deleted as 1.
            /// </summary>
            Unread,
            Deleted
        }

        #region fields

        /// <summary>
        /// Chooses the table through TableName. It is neither a column nor compared in Equals, and
        /// rows loaded from the database get it from their ListContainer.
        /// </summary>
        [XmlIgnore]
        public RALNEDORMessageThread.ThreadType threadType;
        [XmlIgnore]
        public long? message_tableNumber;
        [XmlIgnore]
        public long? message_id;
        [XmlIgnore]
        public ActionType actionType;
        [XmlIgnore]
        public RALNEDORMessageEntity.EntityType entityType;
        [XmlIgnore]
        public string computerName;

        /// <summary>
        /// Shared by every instance and built once by SqlColumnListStatic under the lock object.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList = null;
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        #endregion

        #region constructors

        public RALNEDORMessage_User_Action() : base()
        {
        }

        /// <summary>
        /// A search key for an employee; no validation.
        /// </summary>
        public RALNEDORMessage_User_Action(int empid) : base()
        {
            this.entityType = RALNEDORMessageEntity.EntityType.Employee;
            this.empid = empid;
        }

        /// <summary>
        /// A search key for a machine; no validation.
        /// </summary>
        public RALNEDORMessage_User_Action(string computerName) : base()
        {
            this.entityType = RALNEDORMessageEntity.EntityType.Machine;
            this.computerName = computerName;
        }

        /// <summary>
        /// Discards the success flag; a rejected action keeps null message keys, and
        /// delete(actions) later skips it.
        /// </summary>
        public RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType threadType, long message_tableNumber, long? message_id, int empid, ActionType actionType)
            : this(threadType, message_tableNumber, message_id, empid, actionType, out bool success)
        {
        }

        /// <summary>
        /// success stays false, and the fields unset, for a negative table number, a missing or
        /// non-positive message id or a negative empid.
        /// </summary>
        public RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType threadType, long message_tableNumber, long? message_id, int empid, ActionType actionType, out bool success)
            : base()
        {
            success = false;
            // threadType is set before the checks, so even a rejected action reports the right
            // table through TableName.
            this.threadType = threadType;
            // For example, table number 3 with message id 0 fails because the id must be at least
            // 1. Empid 0 passes here, while RALNEDORMessage_Message_Member skips empids below 1.
            if (message_tableNumber < 0 || !message_id.HasValue || message_id.Value < 1 || empid < 0)
                return;

            this.message_tableNumber = message_tableNumber;
            this.message_id = message_id;
            this.actionType = actionType;
            this.entityType = RALNEDORMessageEntity.EntityType.Employee;
            this.empid = empid;
            success = true;
        }

        public RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType threadType, long message_tableNumber, long? message_id, string computerName, ActionType actionType)
            : this(threadType, message_tableNumber, message_id, computerName, actionType, out bool success)
        {
        }

        /// <summary>
        /// Same message checks as the employee constructor, but needs a non-empty computer name.
        /// </summary>
        public RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType threadType, long message_tableNumber, long? message_id, string computerName, ActionType actionType, out bool success)
            : base()
        {
            success = false;
            this.threadType = threadType;
            // The name is checked here instead of the empid. It is stored as given, so callers
            // upper-case it first.
            if (message_tableNumber < 0 || !message_id.HasValue || message_id.Value < 1 || string.IsNullOrEmpty(computerName))
                return;

            this.message_tableNumber = message_tableNumber;
            this.message_id = message_id;
            this.actionType = actionType;
            this.entityType = RALNEDORMessageEntity.EntityType.Machine;
            this.computerName = computerName;
            success = true;
        }

        #endregion

        #region methods - public

        /// <summary>
        /// One action of the given type for every receiver of a saved mail message (To, CC and
        /// BCC employees and machines), each receiver once. Null when the message has no id or no
        /// receivers.
        /// </summary>
        public static List<RALNEDORMessage_User_Action> generateUserActions_mail(RALNEDORMessage msg, ActionType actionType)
        {
            // Without a message id there is nothing to key the actions on.
            if (msg == null || !msg.id.HasValue)
                return null;

            List<RALNEDORMessage_User_Action> ret = null;
            List<int> empids = null;
            ValneVo.InsertListIntoSortedList(ref empids, msg.receivingEmpids, NORMETOInt.CompareNormal(), false);
            ValneVo.InsertListIntoSortedList(ref empids, msg.receivingEmpids_cc, NORMETOInt.CompareNormal(), false);
            ValneVo.InsertListIntoSortedList(ref empids, msg.receivingEmpids_bcc, NORMETOInt.CompareNormal(), false);
            if (ValneVo.NotNullOrEmpty(empids))
            {
                foreach (int empid in empids)
                {
                    // Every action is built for the Mail table, and rejected ones (success false)
                    // are left out. Empid 0 therefore yields an action, while a negative empid
                    // does not.
                    RALNEDORMessage_User_Action action = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, msg.sourceTableNumber, msg.id, empid, actionType, out bool success);
                    if (success)
                        ValneVo.Add(ref ret, action);
                }
            }

            List<string> compNames = null;
            ValneVo.InsertListIntoSortedList(ref compNames, msg.receivingCompNames, NORMETOString.CompareNormal(), false);
            ValneVo.InsertListIntoSortedList(ref compNames, msg.receivingCompNames_cc, NORMETOString.CompareNormal(), false);
            ValneVo.InsertListIntoSortedList(ref compNames, msg.receivingCompNames_bcc, NORMETOString.CompareNormal(), false);
            if (ValneVo.NotNullOrEmpty(compNames))
            {
                foreach (string compName in compNames)
                {
                    // Names that the constructor rejects as empty are left out.
                    RALNEDORMessage_User_Action action = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, msg.sourceTableNumber, msg.id, NORMETOString.ToUpper(compName), actionType, out bool success);
                    if (success)
                        ValneVo.Add(ref ret, action);
                }
            }
            // ret stays null when no receiver yields an action.
            return ret;
        }

        /// <summary>
        /// A source of another type is ignored; otherwise the copy runs with copyId true and
        /// partialClone false.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is RALNEDORMessage_User_Action))
                return;
            Copy((RALNEDORMessage_User_Action)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is RALNEDORMessage_User_Action))
                return;
            Copy((RALNEDORMessage_User_Action)source, copyId, partialClone);
        }

        public virtual void Copy(RALNEDORMessage_User_Action source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            // threadType is copied too, so the copy reports the same table.
            this.threadType = source.threadType;
            this.message_tableNumber = source.message_tableNumber;
            this.message_id = source.message_id;
            this.actionType = source.actionType;
            this.entityType = source.entityType;
            this.computerName = source.computerName;

            base.BaseCopy(source, copyId, partialClone);
        }

        public override int GetHashCode()
        {
            return this.BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is RALNEDORMessage_User_Action))
                return false;
            return Equals(this, (RALNEDORMessage_User_Action)obj);
        }

        /// <summary>
        /// threadType is not compared, so a mail action and an instant-message action with the same
        /// keys count as equal.
        /// </summary>
        public static bool Equals(RALNEDORMessage_User_Action a, RALNEDORMessage_User_Action b)
        {
            if (a == null && b == null)
                return true;
            else if (a == null || b == null)
                return false;
            if (!object.Equals(a.message_tableNumber, b.message_tableNumber))
                return false;
            if (!object.Equals(a.message_id, b.message_id))
                return false;
            if (!object.Equals(a.actionType, b.actionType))
                return false;
            if (!object.Equals(a.entityType, b.entityType))
                return false;
            if (!string.Equals(a.computerName, b.computerName))
                return false;
            return NORMETOObject.Equals(a, b);
        }

        #endregion

        #region sql

        public static string getTableName(RALNEDORMessageThread.ThreadType threadType)
        {
            // Every thread type other than Mail maps to the instant-message table.
            return threadType.Equals(RALNEDORMessageThread.ThreadType.Mail) ? "cpmmessage_mail_user_action_v2" : "cpmmessage_im_user_action_v2";
        }

        [XmlIgnore]
        public override string TableName => getTableName(threadType);

        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Same double-checked build as the member class: the flag is set last, and the
                // second check stops a duplicate build.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>(new SqlColumn[]
                            {
                                new SqlColumn("message_table_number", SqlColumn.DataType.Int64),
                                new SqlColumn("message_id", SqlColumn.DataType.Int64),
                                new SqlColumn("entity_type", SqlColumn.DataType.Int32),
                                new SqlColumn("empid", SqlColumn.DataType.Int32),
                                new SqlColumn("computer_name", SqlColumn.DataType.String),
                                new SqlColumn("action_type", SqlColumn.DataType.Int32)
                            });
                            // Sorted by name because every column lookup here searches with
                            // CompareName.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }

        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get { return SqlColumnListStatic; }
        }

        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                // The five member keys plus the action type. threadType is not part of the key,
                // because it only picks the table.
                List<NORMETOObjectIdentifier> ret = new List<NORMETOObjectIdentifier>();
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.message_tableNumber));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.message_id));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, (int)this.entityType));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Empid, this.empid));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.computerName));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, (int)this.actionType));
                return ret;
            }
        }

        /// <summary>
        /// Select, Insert and Update write all six columns; a null computer name is stored as an
        /// empty string, as the member tables do.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            // No key or receiver check runs here; only the constructors with a success flag
            // validate.
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            // Delete and other actions return without adding columns.
            if (!(sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)))
                return;

            SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_table_number"), SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.message_tableNumber)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_id"), SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.message_id)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("entity_type"), SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.entityType)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.empid)));
            // Writes the empty string back into the object, which matches the empty name that
            // ObjSqlHandler.delete(actions) uses for employee rows.
            if (this.computerName == null)
                this.computerName = string.Empty;
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.computerName)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("action_type"), SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.actionType)));
        }

        /// <summary>
        /// The key is the full set of written columns, so it is always reported as set.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return true;
        }

        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            // threadType is not a column and is left as it is. The casts unbox, so each value must
            // arrive as exactly a boxed long or int.
            switch (col.name)
            {
                case "message_table_number":
                    this.message_tableNumber = (long)colVal.value;
                    break;
                case "message_id":
                    this.message_id = (long)colVal.value;
                    break;
                case "action_type":
                    this.actionType = (ActionType)((int)colVal.value);
                    break;
                case "entity_type":
                    this.entityType = (RALNEDORMessageEntity.EntityType)((int)colVal.value);
                    break;
                case "computer_name":
                    this.computerName = (string)colVal.value;
                    break;
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        #endregion

        #region comparers

        public static IComparer<RALNEDORMessage_User_Action> CompareEntityTypeAndEmpidAndComputerName()
        {
            return new ComparerClasses.CompareEntityTypeAndEmpidAndComputerName();
        }

        public static IComparer<RALNEDORMessage_User_Action> CompareMessageTableNumberAndMessageIdAndEntityTypeAndEmpidAndComputerName()
        {
            return new ComparerClasses.CompareMessageTableNumberAndMessageIdAndEntityTypeAndEmpidAndComputerName();
        }

        public class ComparerClasses
        {
            public class CompareEntityTypeAndEmpidAndComputerName : IComparer<RALNEDORMessage_User_Action>
            {
                public int Compare(RALNEDORMessage_User_Action a, RALNEDORMessage_User_Action b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Entity type, then empid, then computer name ignoring case (machine names are
                /// stored upper case).
                /// </summary>
                public static int CompareStatic(RALNEDORMessage_User_Action a, RALNEDORMessage_User_Action b)
                {
                    // An Employee and a Machine action are first ordered by the int value of their
                    // entity type. Two Machine actions with equal empids and names "pc1" and "PC1"
                    // compare as 0.
                    int comparison = NORMETOInt.CompareNormal().Compare((int)a.entityType, (int)b.entityType);
                    if (comparison != 0)
                        return comparison;
                    comparison = NORMETOObject.CompareEmpid().Compare(a, b);
                    if (comparison != 0)
                        return comparison;
                    // A null name counts as empty, so null and "" compare equal.
                    return NORMETOString.CompareNormal().Compare(NORMETOString.ToUpper(a.computerName ?? string.Empty), NORMETOString.ToUpper(b.computerName ?? string.Empty));
                }
            }

            public class CompareMessageTableNumberAndMessageIdAndEntityTypeAndEmpidAndComputerName : IComparer<RALNEDORMessage_User_Action>
            {
                public int Compare(RALNEDORMessage_User_Action a, RALNEDORMessage_User_Action b)
                {
                    // Message table number, then message id, each with the nullable long comparer;
                    // ties fall through to the receiver order of CompareStatic.
                    int comparison = NORMETOLong.CompareNullable().Compare(a.message_tableNumber, b.message_tableNumber);
                    if (comparison != 0)
                        return comparison;
                    comparison = NORMETOLong.CompareNullable().Compare(a.message_id, b.message_id);
                    if (comparison != 0)
                        return comparison;
                    return CompareEntityTypeAndEmpidAndComputerName.CompareStatic(a, b);
                }
            }
        }

        #endregion

        #region container/handler classes

        public class ListContainer : NORMETOObjectListContainer<RALNEDORMessage_User_Action>
        {
            /// <summary>
            /// Copied onto every loaded action, because the rows do not carry it.
            /// </summary>
            private RALNEDORMessageThread.ThreadType threadType;

            public ListContainer(RALNEDORMessageThread.ThreadType threadType) : base()
            {
                this.threadType = threadType;
                // This container reads the mail or the instant-message action table, depending on
                // threadType.
                customTableName = RALNEDORMessage_User_Action.getTableName(threadType);
            }

            /// <summary>
            /// Every action of one type on one message.
            /// </summary>
            public bool select(long message_tableNumber, long message_id, ActionType actionType)
            {
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(RALNEDORMessage_User_Action.SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_table_number"), RALNEDORMessage_User_Action.SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_tableNumber)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_id"), RALNEDORMessage_User_Action.SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_id)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("action_type"), RALNEDORMessage_User_Action.SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)actionType)));

                // Runs without a ThreadWrapper.
                return select(colColl, condColl, null);
            }

            /// <summary>
            /// Every action of these employees and machines (every action when both are empty).
            /// </summary>
            public bool select(List<int> empids, List<string> compNames, ThreadWrapper threadWrap)
            {
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(RALNEDORMessage_User_Action.SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                // Reuses the member table's receiver filter, which works here because the action
                // tables have the same entity_type, empid and computer_name columns.
                RALNEDORMessage_Message_Member.addReceiverConditions(condColl, RALNEDORMessage_User_Action.SqlColumnListStatic, empids, compNames);
                return select(colColl, condColl, threadWrap);
            }

            /// <summary>
            /// Every public select goes through here, so loaded actions take this container's
            /// threadType. Without it, their TableName would follow the enum's default value.
            /// </summary>
            private bool select(SqlColumnCollection colColl, SqlQueryConditionCollection condColl, ThreadWrapper threadWrap)
            {
                bool ret = sqlSelect(null, colColl, condColl, false, threadWrap);
                if (list != null)
                {
                    foreach (RALNEDORMessage_User_Action action in list)
                        action.threadType = threadType;
                }
                return ret;
            }
        }

        public class ObjSqlHandler : NORMETOObjectSqlHandler<RALNEDORMessage_User_Action>
        {
            public ObjSqlHandler(RALNEDORMessageThread.ThreadType threadType) : base()
            {
                // The table is fixed here; the threadType carried by the actions passed to delete
                // is not part of the delete condition.
                customTableName = RALNEDORMessage_User_Action.getTableName(threadType);
            }

            /// <summary>
            /// Deletes the actions of one type on one message for the given employees (employee
            /// rows) and machines (machine rows). Returns false when there is nothing to match or
            /// the delete fails.
            /// </summary>
            public bool delete(List<int> empidList, List<string> computerList, long message_tableNumber, long? message_id, ActionType actionType)
            {
                // Needs a message id and at least one employee or machine. For example, with both
                // lists null it returns false before any delete call.
                if (!message_id.HasValue || (!ValneVo.NotNullOrEmpty(empidList) && !ValneVo.NotNullOrEmpty(computerList)))
                    return false;

                List<RALNEDORMessage_User_Action> actions = null;
                if (ValneVo.NotNullOrEmpty(empidList))
                {
                    foreach (int empid in empidList)
                    {
                        // Built with the overload that discards the success flag. An action
                        // rejected for a bad id or a negative empid keeps null keys and is dropped
                        // in delete(actions). The Mail thread type does not matter here, since the
                        // table comes from the handler.
                        RALNEDORMessage_User_Action action = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, message_tableNumber, message_id, empid, actionType);
                        ValneVo.Add(ref actions, action);
                    }
                }
                if (ValneVo.NotNullOrEmpty(computerList))
                {
                    foreach (string computerName in computerList)
                    {
                        if (string.IsNullOrEmpty(computerName))
                            continue;
                        // Upper-cased to match how machine names are stored.
                        RALNEDORMessage_User_Action action = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, message_tableNumber, message_id, NORMETOString.ToUpper(computerName), actionType);
                        ValneVo.Add(ref actions, action);
                    }
                }
                return delete(actions);
            }

            /// <summary>
            /// Deletes the rows that match these actions on every key column, one OR group per
            /// action. Employee rows are matched with an empty computer name, machine rows with
            /// empid 0.
            /// </summary>
            public bool delete(List<RALNEDORMessage_User_Action> actions)
            {
                // An empty or null list gives false without building conditions.
                if (!ValneVo.NotNullOrEmpty(actions))
                    return false;

                List<SqlColumn> cols = RALNEDORMessage_User_Action.SqlColumnListStatic;
                SqlColumn tableNumberCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_table_number"), cols, SqlColumn.CompareName());
                SqlColumn idCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_id"), cols, SqlColumn.CompareName());
                SqlColumn entityTypeCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("entity_type"), cols, SqlColumn.CompareName());
                SqlColumn empidCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), cols, SqlColumn.CompareName());
                SqlColumn compNameCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), cols, SqlColumn.CompareName());
                SqlColumn actionTypeCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("action_type"), cols, SqlColumn.CompareName());

                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                int condIndex = 0;
                foreach (RALNEDORMessage_User_Action action in actions)
                {
                    // Skips null entries and actions their constructor rejected, which keep a null
                    // message id.
                    if (action == null || !action.message_id.HasValue)
                        continue;
                    bool isEmp = action.entityType.Equals(RALNEDORMessageEntity.EntityType.Employee);
                    // Employee rows use an empty computer name because getDerivedSqlValues stores
                    // a null name as empty.
                    object[] values = new object[]
                    {
                        action.message_tableNumber, action.message_id, (int)action.entityType,
                        isEmp ? action.empid : 0, isEmp ? string.Empty : action.computerName, (int)action.actionType
                    };
                    // Each action becomes OR group condIndex, holding six AND-ed equalities at
                    // positions 0 to 5. Two actions give groups 0 and 1, so a row is deleted when
                    // it matches either action on every key column.
                    SqlColumn[] keyCols = new SqlColumn[] { tableNumberCol, idCol, entityTypeCol, empidCol, compNameCol, actionTypeCol };
                    for (int c = 0; c < keyCols.Length; c++)
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(keyCols[c], values[c]), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new List<int?>(new int?[] { 0, condIndex, c }));
                    condIndex++;
                }
                // When every action was skipped, no condition exists and no delete is run.
                if (condIndex == 0)
                    return false;

                // The deleted row count is not used; only the result of the delete call is
                // returned.
                return delete(null, condColl, out int numDeleted);
            }
        }

        #endregion
    }
}
