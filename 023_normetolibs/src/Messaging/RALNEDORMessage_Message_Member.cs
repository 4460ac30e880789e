/*
 * Maps one receiver of a mail message to a row of the mail member table: the message's table
 * number and id, plus either an employee or a machine name. generateMessageMembers_mail turns a
 * saved message's To, CC and BCC lists into these rows. getDerivedSqlValues checks a row and
 * writes its column values for Select, Insert and Update, and setMemberFromSqlValue reads them
 * back by column name. The column list is built once, sorted by name, and shared by every instance
 * and by addReceiverConditions. The nested ListContainer and the user-action containers use
 * addReceiverConditions to filter rows by receiver.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs.Messaging
{
    /// <summary>
    /// One receiver of a mail message, either an employee identified by empid or a machine
    /// identified by computerName. The message keys, entity type and name are XmlIgnore.
    /// </summary>
    [Serializable]
    public class RALNEDORMessage_Message_Member : NORMETOObject
    {
        #region fields

        /// <summary>
        /// Together with message_id, this names the saved message the member belongs to; both are
        /// part of the composite key and must be set before Insert or Update.
        /// </summary>
        [XmlIgnore]
        public long? message_tableNumber;
        [XmlIgnore]
        public long? message_id;
        /// <summary>
        /// Tells whether empid (Employee) or computerName (Machine) identifies the receiver; it is
        /// stored as its int value in entity_type.
        /// </summary>
        [XmlIgnore]
        public RALNEDORMessageEntity.EntityType entityType;
        [XmlIgnore]
        public string computerName;

        /// <summary>
        /// Shared by every instance and built on first use by SqlColumnListStatic;
        /// sqlColumnList_isInit and the lock object guard that one-time build.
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

        public RALNEDORMessage_Message_Member() : base()
        {
        }

        /// <summary>
        /// Employee member: computerName stays null here and is written as an empty string when the
        /// row is saved.
        /// </summary>
        public RALNEDORMessage_Message_Member(long? message_tableNumber, long? message_id, int empid) : base()
        {
            this.message_tableNumber = message_tableNumber;
            this.message_id = message_id;
            this.entityType = RALNEDORMessageEntity.EntityType.Employee;
            this.empid = empid;
        }

        /// <summary>
        /// Machine member: callers in this class pass the name already upper-cased, which
        /// addReceiverConditions relies on because it upper-cases the names it searches for.
        /// </summary>
        public RALNEDORMessage_Message_Member(long? message_tableNumber, long? message_id, string computerName) : base()
        {
            this.message_tableNumber = message_tableNumber;
            this.message_id = message_id;
            this.entityType = RALNEDORMessageEntity.EntityType.Machine;
            this.computerName = computerName;
        }

        #endregion

        #region methods - public

        /// <summary>
        /// One member for every receiver of a saved mail message (To, CC and BCC employees and
        /// machines), each receiver once; machine names upper case. Null when the message has no
        /// id or no receivers.
        /// </summary>
        public static List<RALNEDORMessage_Message_Member> generateMessageMembers_mail(RALNEDORMessage msg)
        {
            // Without a message id there is no key to attach members to, so nothing is built.
            if (msg == null || !msg.id.HasValue)
                return null;

            List<RALNEDORMessage_Message_Member> ret = null;
            List<int> empids = null;
            // Merges the To, CC and BCC lists into one list ordered by the int comparer; empids is
            // passed by ref because it starts as null.
            ValneVo.InsertListIntoSortedList(ref empids, msg.receivingEmpids, NORMETOInt.CompareNormal(), false);
            ValneVo.InsertListIntoSortedList(ref empids, msg.receivingEmpids_cc, NORMETOInt.CompareNormal(), false);
            ValneVo.InsertListIntoSortedList(ref empids, msg.receivingEmpids_bcc, NORMETOInt.CompareNormal(), false);
            if (ValneVo.NotNullOrEmpty(empids))
            {
                foreach (int empid in empids)
                {
                    // Empids below 1 give no member, so To {0, 7} yields a single member, for
                    // empid 7.
                    if (empid < 1)
                        continue;
                    // Each member takes the message's sourceTableNumber and id as its message
                    // keys.
                    ValneVo.Add(ref ret, new RALNEDORMessage_Message_Member(msg.sourceTableNumber, msg.id, empid));
                }
            }

            List<string> compNames = null;
            // Machine names go through the same merge with the string comparer; case is only
            // normalised later, when each name is upper-cased.
            ValneVo.InsertListIntoSortedList(ref compNames, msg.receivingCompNames, NORMETOString.CompareNormal(), false);
            ValneVo.InsertListIntoSortedList(ref compNames, msg.receivingCompNames_cc, NORMETOString.CompareNormal(), false);
            ValneVo.InsertListIntoSortedList(ref compNames, msg.receivingCompNames_bcc, NORMETOString.CompareNormal(), false);
            if (ValneVo.NotNullOrEmpty(compNames))
            {
                foreach (string compName in compNames)
                {
                    if (string.IsNullOrEmpty(compName))
                        continue;
                    // Upper-cased before storing, so the row matches the upper-cased names that
                    // addReceiverConditions searches for.
                    ValneVo.Add(ref ret, new RALNEDORMessage_Message_Member(msg.sourceTableNumber, msg.id, NORMETOString.ToUpper(compName)));
                }
            }
            // ret stays null when no receiver passes the checks, so callers must handle null as
            // well as a list.
            return ret;
        }

        /// <summary>
        /// A source of another type is ignored; otherwise the copy runs with copyId true and
        /// partialClone false.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is RALNEDORMessage_Message_Member))
                return;
            Copy((RALNEDORMessage_Message_Member)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is RALNEDORMessage_Message_Member))
                return;
            Copy((RALNEDORMessage_Message_Member)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies the four fields of this class, then lets BaseCopy copy the inherited fields
        /// according to copyId and partialClone.
        /// </summary>
        public virtual void Copy(RALNEDORMessage_Message_Member source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            this.message_tableNumber = source.message_tableNumber;
            this.message_id = source.message_id;
            this.entityType = source.entityType;
            this.computerName = source.computerName;

            base.BaseCopy(source, copyId, partialClone);
        }

        public override int GetHashCode()
        {
            return this.BaseGetHashCode();
        }

        /// <summary>
        /// Equal when the message keys, entity type and computer name match and
        /// NORMETOObject.Equals agrees on the inherited fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is RALNEDORMessage_Message_Member))
                return false;
            RALNEDORMessage_Message_Member b = (RALNEDORMessage_Message_Member)obj;
            if (!object.Equals(message_tableNumber, b.message_tableNumber))
                return false;
            if (!object.Equals(message_id, b.message_id))
                return false;
            if (!object.Equals(entityType, b.entityType))
                return false;
            if (!string.Equals(computerName, b.computerName))
                return false;
            return NORMETOObject.Equals(this, b);
        }

        #endregion

        #region sql

        /// <summary>
        /// Members of every mail message share this one table, and rows are told apart only by the
        /// composite key.
        /// </summary>
        [XmlIgnore]
        public override string TableName => "cpmmessage_mail_member_v2";

        /// <summary>
        /// Double-checked lazy build: the flag is set only after the list is filled and sorted, so
        /// a caller that sees it true gets the finished list. The second check under the lock keeps
        /// two threads from building it twice.
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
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
                                new SqlColumn("computer_name", SqlColumn.DataType.String)
                            });
                            // Sorted by name because every column lookup here uses
                            // SearchList_GetFirstMatching with the same CompareName comparer.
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

        /// <summary>
        /// A member row has no single id column, so all five key columns together identify it.
        /// </summary>
        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> ret = new List<NORMETOObjectIdentifier>();
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.message_tableNumber));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.message_id));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, (int)this.entityType));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Empid, this.empid));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.computerName));
                return ret;
            }
        }

        /// <summary>
        /// Insert and Update need the message keys and an empid or a computer name, else they
        /// throw. A null computer name is stored as an empty string.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            // Only Insert and Update are checked, so Select can still search with partial keys.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                if (!message_tableNumber.HasValue || !message_id.HasValue)
                    throw new Exception();
                if (empid < 1 && string.IsNullOrEmpty(computerName))
                    throw new Exception();
            }

            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            // Delete and any other action return here, leaving the condition collection empty or
            // as the caller passed it.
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
            // This changes the object itself. After a save, an employee member has an empty
            // computerName instead of null, and string.Equals then tells it apart from a fresh
            // member whose computerName is null.
            if (this.computerName == null)
                this.computerName = string.Empty;
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.computerName)));
        }

        /// <summary>
        /// The key is the set of columns written by getDerivedSqlValues, so it is always reported
        /// as set.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return true;
        }

        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            // empid and every base column fall through to setBaseMemberFromSqlValue. The casts
            // unbox, so each value must arrive as exactly a boxed long or int; any other type,
            // including DBNull, throws InvalidCastException.
            switch (col.name)
            {
                case "message_table_number":
                    this.message_tableNumber = (long)colVal.value;
                    break;
                case "message_id":
                    this.message_id = (long)colVal.value;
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

        #region container

        /// <summary>
        /// Receiver conditions for a member or user action table: one OR group per receiver,
        /// (entity_type Employee and empid) or (entity_type Machine and computer_name).
        /// </summary>
        internal static void addReceiverConditions(SqlQueryConditionCollection condColl, List<SqlColumn> cols, List<int> empids, List<string> compNames)
        {
            // Columns are looked up in the list the caller passes, so the same helper filters both
            // the member table and the user-action tables, which share these column names.
            SqlColumn entityTypeCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("entity_type"), cols, SqlColumn.CompareName());
            SqlColumn empidCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), cols, SqlColumn.CompareName());
            SqlColumn compNameCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), cols, SqlColumn.CompareName());
            // condIndex numbers the OR groups across both loops. For empids {4, 9} and compNames
            // {"pc1"}: group 0 is entity_type Employee AND empid 4, group 1 is Employee AND empid
            // 9, and group 2 is Machine AND computer_name PC1; the groups are joined with OR.
            int condIndex = 0;
            if (ValneVo.NotNullOrEmpty(empids))
            {
                foreach (int empid in empids)
                {
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(entityTypeCol, (int)RALNEDORMessageEntity.EntityType.Employee), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new List<int?>(new int?[] { 0, condIndex, 0 }));
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol, empid), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new List<int?>(new int?[] { 0, condIndex, 1 }));
                    condIndex++;
                }
            }
            if (ValneVo.NotNullOrEmpty(compNames))
            {
                foreach (string compName in compNames)
                {
                    // An empty name is skipped without using up a group index.
                    if (string.IsNullOrEmpty(compName))
                        continue;
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(entityTypeCol, (int)RALNEDORMessageEntity.EntityType.Machine), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new List<int?>(new int?[] { 0, condIndex, 0 }));
                    // Upper-cased to match the names stored by generateMessageMembers_mail and by
                    // the user-action builders.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(compNameCol, NORMETOString.ToUpper(compName)), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new List<int?>(new int?[] { 0, condIndex, 1 }));
                    condIndex++;
                }
            }
        }

        public class ListContainer : NORMETOObjectListContainer<RALNEDORMessage_Message_Member>
        {
            public ListContainer() : base()
            {
            }

            /// <summary>
            /// The member rows of these employees and machines (every row when both are empty).
            /// </summary>
            public bool select(List<int> empids, List<string> compNames, ThreadWrapper threadWrap)
            {
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(RALNEDORMessage_Message_Member.SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                addReceiverConditions(condColl, RALNEDORMessage_Message_Member.SqlColumnListStatic, empids, compNames);
                return sqlSelect(null, colColl, condColl, false, threadWrap);
            }
        }

        #endregion
    }
}
