/*
 * Holds one address's delivery record for a message (table number, message id, direct-mail id,
 * address and delivery status) and maps it to and from SQL rows. Read values come in one column at
 * a time through setMemberFromSqlValue, and getDerivedSqlValues chooses which members go into a
 * select, insert or update. The nested ListContainer and ObjSqlHandler build a filtered select and
 * a status update, taking their column list and the direct-mail id column name from a concrete
 * subclass. A static helper sorts the addresses of a batch of records into pending, delivered and
 * failure lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs.DirectMail_Base
{
    #region CLASS DEFINITION
    [Serializable]
    public abstract class DirectMail_Base_Message_Reference : NORMETOObject
    {
        #region Members
        /// <summary>
        /// All members are kept out of XML serialization, so XML output carries only what the base
        /// type emits.
        /// </summary>
        [XmlIgnore]
        public Nullable<Int64> message_tableNumber;

        [XmlIgnore]
        public Nullable<Int64> message_id;

        [XmlIgnore]
        public string directMail_id;

        [XmlIgnore]
        public string to_address;

        /// <summary>
        /// Not set by the parameterized constructor, so a new record starts at
        /// DeliveryStatusType.None until a row or Copy assigns it.
        /// </summary>
        [XmlIgnore]
        public DeliveryStatusType delivery_status;
        #endregion

        #region CONSTRUCTORS
        public DirectMail_Base_Message_Reference() : base() { }
        /// <summary>
        /// The kno2_id argument is stored in directMail_id.
        /// </summary>
        public DirectMail_Base_Message_Reference(Nullable<Int64> message_tableNumber, Nullable<Int64> message_id, string kno2_id, string to_address)
        {
            this.message_tableNumber = message_tableNumber;
            this.message_id = message_id;
            this.directMail_id = kno2_id;
            this.to_address = to_address;
        }
        #endregion

        #region CLASS LOGIC
        /// <summary>
        /// A source of another type, or null, is ignored silently; otherwise this copies with
        /// copyId true and partialClone false.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is DirectMail_Base_Message_Reference))
                return;

            Copy((DirectMail_Base_Message_Reference)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is DirectMail_Base_Message_Reference))
                return;

            Copy((DirectMail_Base_Message_Reference)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies all five members of this type first, then lets BaseCopy handle the base state and
        /// apply copyId and partialClone.
        /// </summary>
        public virtual void Copy(DirectMail_Base_Message_Reference source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            this.message_tableNumber = source.message_tableNumber;
            this.message_id = source.message_id;
            this.directMail_id = source.directMail_id;
            this.to_address = source.to_address;
            this.delivery_status = source.delivery_status;

            base.BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// Only base state feeds the hash, while Equals also compares the five members here. Two
        /// equal records therefore also pass the base comparison and get the base hash.
        /// </summary>
        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is DirectMail_Base_Message_Reference))
                return false;
            else
                return this.Equals((DirectMail_Base_Message_Reference)obj);
        }

        public bool Equals(DirectMail_Base_Message_Reference other)
        {
            if (other == null)
                return false;
            else
                return Equals(this, other);
        }

        /// <summary>
        /// Two nulls are equal and one null is not. Otherwise the table number, message id,
        /// direct-mail id, address and status must all match before the base comparison runs.
        /// String.Equals here is ordinal and case-sensitive, so "A@x" and "a@x" differ.
        /// </summary>
        public static bool Equals(DirectMail_Base_Message_Reference a, DirectMail_Base_Message_Reference b)
        {
            if (a == null && b == null)
                return true;

            if ((a == null && b != null) || (a != null && b == null))
                return false;

            if (!Object.Equals(a.message_tableNumber, b.message_tableNumber))
                return false;

            if (!Object.Equals(a.message_id, b.message_id))
                return false;

            if (!String.Equals(a.directMail_id, b.directMail_id))
                return false;

            if (!String.Equals(a.to_address, b.to_address))
                return false;

            if (!Object.Equals(a.delivery_status, b.delivery_status))
                return false;

            return NORMETOObject.Equals(a, b);
        }
        #endregion

        #region UTILITY FUNCTIONS
        /// <summary>
        /// Null or empty input leaves all three lists as they were. Each record's address goes into
        /// exactly one list by sorted insertion. None and Sent both count as pending, Delivered
        /// counts as delivered, and Failure or any other status value goes to failure. The lists
        /// are passed by ref, so the helper may replace the caller's list objects.
        /// </summary>
        public static void getDeliveryStatusAddressLists(List<DirectMail_Base_Message_Reference> list, ref List<string> pendingAddressList, ref List<string> deliveredAddressList, ref List<string> failureAddressList)
        {
            if (ValneVo.NotNullOrEmpty(list))
            {
                foreach (DirectMail_Base_Message_Reference lp in list)
                {
                    if (lp.delivery_status.Equals(DeliveryStatusType.None) || lp.delivery_status.Equals(DeliveryStatusType.Sent))
                        ValneVo.InsertIntoSortedList<string>(ref pendingAddressList, lp.to_address, NORMETOString.CompareNormal());

                    else if (lp.delivery_status.Equals(DeliveryStatusType.Delivered))
                        ValneVo.InsertIntoSortedList<string>(ref deliveredAddressList, lp.to_address, NORMETOString.CompareNormal());

                    else
                        ValneVo.InsertIntoSortedList<string>(ref failureAddressList, lp.to_address, NORMETOString.CompareNormal());
                }
            }
        }
        #endregion

        #region SQL STUFF
        /// <summary>
        /// One column list is shared by every instance and subclass that does not override
        /// SqlColumnList. It is built once and then only read.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;

        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;

        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        /// <summary>
        /// Double-checked locking: the flag is tested again inside the lock so that only one thread
        /// builds the list. The flag is set only after the list is filled and sorted, so a reader
        /// that sees true gets the complete list.
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                if (!DirectMail_Base_Message_Reference.sqlColumnList_isInit)
                {
                    lock (DirectMail_Base_Message_Reference.sqlColumnList_lockObj)
                    {
                        if (!DirectMail_Base_Message_Reference.sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();

                            // Only four columns are listed here. The direct-mail id column is not
                            // among them, and the nested classes get its name from
                            // ColumnName_DirectMailId instead.
                            sqlColumnList.AddRange(new List<SqlColumn>(
                                new SqlColumn[]
                                {
                                new SqlColumn ("message_table_number", SqlColumn.DataType.Int64),
                                new SqlColumn ("message_id", SqlColumn.DataType.Int64),
                                new SqlColumn ("to_address", SqlColumn.DataType.String),
                                new SqlColumn ("delivery_status", SqlColumn.DataType.Int32)
                                }));

                            // The list is sorted with the same CompareName comparer that the
                            // lookups by column name below use.
                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
                            DirectMail_Base_Message_Reference.sqlColumnList_isInit = true;
                        }
                    }
                }

                return DirectMail_Base_Message_Reference.sqlColumnList;
            }
        }

        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get { return DirectMail_Base_Message_Reference.SqlColumnListStatic; }
        }

        /// <summary>
        /// The identity is made of the table number, message id and address. The direct-mail id and
        /// the status are not part of it.
        /// </summary>
        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, message_tableNumber));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, message_id));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, to_address));
                return idList;
            }
        }

        /// <summary>
        /// Matches the column name exactly. Names not handled here go to the base handler. The
        /// casts unbox the stored value, so the table number and message id need a boxed Int64 and
        /// the status needs a boxed Int32 or the enum itself.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "message_table_number":
                    this.message_tableNumber = (Int64)colVal.value;
                    break;
                case "message_id":
                    this.message_id = (Int64)colVal.value;
                    break;
                case "to_address":
                    this.to_address = (string)colVal.value;
                    break;
                case "delivery_status":
                    this.delivery_status = (DeliveryStatusType)colVal.value;
                    break;
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// The collection is created if null and passed back through ref. Select and Insert add the
        /// three key columns, and Insert and Update add the status, so Insert writes four values,
        /// Select matches three and Update sets only delivery_status.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            SqlColumn matchColumn = null;

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                matchColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_table_number"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(matchColumn, this.message_tableNumber)));

                matchColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_id"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(matchColumn, this.message_id)));

                matchColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("to_address"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(matchColumn, this.to_address)));
            }

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                matchColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("delivery_status"), this.SqlColumnList, SqlColumn.CompareName());
                // The enum is written as its Int32 value, for example Delivered is stored as 2.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(matchColumn, (Int32)this.delivery_status)));
            }
        }

        /// <summary>
        /// Always reports the key as set, whatever the field values are, including null ids.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return true;
        }

        public abstract class ListContainer<T> : NORMETOObjectListContainer<T>
            where T : DirectMail_Base_Message_Reference, new()
        {
            #region Constructors
            public ListContainer() : base() { }
            #endregion

            #region METHODS FOR POPULATION
            /// <summary>
            /// Adds a condition only for each filter that is supplied: nullables with a value and
            /// strings that are neither null nor empty. For example, select(5, null, "abc") matches
            /// message_table_number = 5 and the direct-mail id column = "abc". If every argument is
            /// empty, no conditions are added. The return value is sqlSelect's result.
            /// </summary>
            public bool select(Nullable<Int64> message_tableNumber, Nullable<Int64> message_id, string directMail_id, string to_address = null)
            {
                SqlColumn matchColumn = null;
                // The select columns are taken from a new list built from SqlColumnList.
                SqlColumnCollection cols = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(this.SqlColumnList));

                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();

                if (message_tableNumber.HasValue)
                {
                    matchColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_table_number"), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(matchColumn, message_tableNumber.Value)));
                }

                if (message_id.HasValue)
                {
                    matchColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_id"), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(matchColumn, message_id.Value)));
                }

                if (!String.IsNullOrEmpty(directMail_id))
                {
                    matchColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn(ColumnName_DirectMailId), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(matchColumn, directMail_id)));
                }

                if (!String.IsNullOrEmpty(to_address))
                {
                    matchColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("to_address"), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(matchColumn, to_address)));
                }

                return sqlSelect(null, cols, queryCondColl, false);
            }
            #endregion

            /// <summary>
            /// Supplied by the concrete container and used for every column lookup in select, so it
            /// must contain any column that select filters on.
            /// </summary>
            public abstract List<SqlColumn> SqlColumnList { get; }
            /// <summary>
            /// The direct-mail id column's name differs by subclass, so select looks it up under
            /// this name.
            /// </summary>
            public abstract String ColumnName_DirectMailId { get; }
        }

        public abstract class ObjSqlHandler<T> : NORMETOObjectSqlHandler<T>
            where T : DirectMail_Base_Message_Reference, new()
        {
            #region Constructors
            public ObjSqlHandler() : base() { }
            #endregion

            #region Statics
            /// <summary>
            /// Returns false without touching the database when either the direct-mail id or the
            /// address is null or empty. Otherwise it returns update's result.
            /// </summary>
            public bool update_deliveryStatus(String directmailId, String toAddress, DeliveryStatusType deliveryStatus)
            {
                if (String.IsNullOrEmpty(directmailId) || String.IsNullOrEmpty(toAddress))
                    return false;

                SqlQueryConditionCollection setClauseColl = new SqlQueryConditionCollection();
                SqlColumn matchColumn = null;

                matchColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("delivery_status"), this.SqlColumnList, SqlColumn.CompareName());
                setClauseColl.setColumn(new SqlQueryCondition(new SqlColumnValue(matchColumn, (Int32)deliveryStatus)));

                // The address is added to the set clause, not to the conditions. Every row that
                // matches the direct-mail id receives both the new status and this address.
                matchColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("to_address"), this.SqlColumnList, SqlColumn.CompareName());
                setClauseColl.setColumn(new SqlQueryCondition(new SqlColumnValue(matchColumn, toAddress)));

                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                matchColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn(ColumnName_DirectMailId), this.SqlColumnList, SqlColumn.CompareName());
                // The only filter is equality on the subclass's direct-mail id column.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(matchColumn, directmailId), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And));
                
                return update(null, setClauseColl, queryCondColl);
            }
            #endregion

            /// <summary>
            /// Column lookups in update_deliveryStatus use this list, not the outer class's static
            /// one.
            /// </summary>
            public abstract List<SqlColumn> SqlColumnList { get; }
            public abstract String ColumnName_DirectMailId { get; }
        }
        #endregion

        public class ComparerClasses
        {
            #region IDs
            public class CompareDirectmailId : IComparer<DirectMail_Base_Message_Reference>
            {
                /// <summary>
                /// Uses string.Compare with its default culture-sensitive rules on directMail_id; a
                /// null id sorts before any non-null id.
                /// </summary>
                public int Compare(DirectMail_Base_Message_Reference a, DirectMail_Base_Message_Reference b)
                {
                    return string.Compare(a.directMail_id, b.directMail_id);
                }
            }
            #endregion
        }

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<DirectMail_Base_Message_Reference> DirectmailIdComparer = null;
        /// <summary>
        /// Creates the comparer on first call and returns the same instance afterwards.
        /// </summary>
        public static IComparer<DirectMail_Base_Message_Reference> CompareDirectmailId()
        {
            if (DirectmailIdComparer == null)
                DirectmailIdComparer = new DirectMail_Base_Message_Reference.ComparerClasses.CompareDirectmailId();

            return DirectmailIdComparer;
        }

        /// <summary>
        /// Stored as its Int32 value in the delivery_status column. getDeliveryStatusAddressLists
        /// treats None and Sent both as pending.
        /// </summary>
        public enum DeliveryStatusType
        {
            None = 0,
            Sent = 1,
            Delivered = 2,
            Failure = 3
        }
    }
    #endregion
}
