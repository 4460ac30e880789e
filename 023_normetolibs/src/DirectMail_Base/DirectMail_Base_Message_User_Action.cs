/*
 * Maps one user's action on a direct-mail message (read, deleted or unread, by a direct address or
 * by an employee) to the kno2_message_user_action table. It also provides the copy, equality and
 * row-mapping logic plus two nested generic helpers for listing, counting and deleting rows. Rows
 * flow in one column at a time through setMemberFromSqlValue, which hands columns it does not know
 * to the base class. Outgoing queries get their conditions from getDerivedSqlValues or from the
 * handler's delete. All of these share one static column list, built once and sorted by name, and
 * look columns up in it with the same name comparer.
 */
#region << Using >>

using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using System.Xml.Serialization;
using normeto.opti.uts;
using System.ComponentModel;
using normeto.opti.aims;

#endregion

namespace normeto.libs.DirectMail_Base
{
    [Serializable]
    public abstract class DirectMail_Base_Message_User_Action : NORMETOObject
    {
        #region Member

        /// <summary>
        /// Nullable, so a fresh object has no table number; it and the other key fields are left
        /// out of XML but still take part in Copy, Equals and every SQL condition built here.
        /// </summary>
        [XmlIgnore]
        public long? message_tableNumber;

        [XmlIgnore]
        public long? message_id;

        [XmlIgnore]
        public ActionType actionType;

        [XmlIgnore]
        public UserType userType;

        /// <summary>
        /// Starts as an empty string rather than null, so a new object stores and compares as ""
        /// until set.
        /// </summary>
        [XmlIgnore]
        public string directAddress = string.Empty;

        #endregion

        #region Static

        /// <summary>
        /// Guard flag for the lazy build of sqlColumnList; it is set only after the list is filled
        /// and sorted.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;

        #endregion

        public DirectMail_Base_Message_User_Action()
            : base() { }

        /// <summary>
        /// Objects that are not of this type are ignored silently; otherwise the ids are copied and
        /// a full (not partial) clone is made.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is DirectMail_Base_Message_User_Action)) return;

            Copy((DirectMail_Base_Message_User_Action)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is DirectMail_Base_Message_User_Action)) return;

            Copy((DirectMail_Base_Message_User_Action)source, copyId, partialClone);
        }

        public virtual void Copy(DirectMail_Base_Message_User_Action source, bool copyId, bool partialClone)
        {
            if (source == null) return;

            this.message_tableNumber = source.message_tableNumber;
            this.message_id = source.message_id;
            this.actionType = source.actionType;
            this.userType = source.userType;
            this.directAddress = source.directAddress;

            // Derived fields are copied first, then the base copies its own state under the same
            // flags.
            this.BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// Equals also requires NORMETOObject.Equals, so hashing only base state keeps equal
        /// objects hashing alike.
        /// </summary>
        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        /// <summary>
        /// Subclass instances pass the type test, so two different subclasses with equal fields
        /// compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is DirectMail_Base_Message_User_Action)) return false;

            return this.Equals((DirectMail_Base_Message_User_Action)obj);
        }

        public bool Equals(DirectMail_Base_Message_User_Action other)
        {
            if (other == null) return false;

            // Resolves to the static two-argument overload below, which is more specific than
            // object.Equals(object, object).
            return Equals(this, other);
        }

        public static bool Equals(DirectMail_Base_Message_User_Action a, DirectMail_Base_Message_User_Action b)
        {
            // Two nulls are equal and one null is not; the nullable ids compare by value (null
            // equals null), directAddress ordinally, and base state must also match.
            if (a == null && b == null) return true;
            else if ((a == null && b != null) || (a != null && b == null)) return false;

            else if (!object.Equals(a.message_tableNumber, b.message_tableNumber)) return false;
            else if (!object.Equals(a.message_id, b.message_id)) return false;
            else if (!object.Equals(a.actionType, b.actionType)) return false;
            else if (!object.Equals(a.userType, b.userType)) return false;
            else if (!string.Equals(a.directAddress, b.directAddress)) return false;

            else return NORMETOObject.Equals(a, b);
        }

        #region Database

        /// <summary>
        /// The Description strings are the index names written into SQL; Primary's "primary" is
        /// used to force the index on every select.
        /// </summary>
        public enum Indexes
        {
            [Description("primary")]
            Primary,
            [Description("Index_1")]
            Index_1
        }

        /// <summary>
        /// Stored as its int value: Read = 0, Deleted = 1, Unread = 2, so reordering members
        /// changes what existing rows mean.
        /// </summary>
        public enum ActionType
        {
            Read,
            Deleted,
            Unread
        }

        /// <summary>
        /// Also stored as an int: Direct_Address = 0 and the second member = 1.
        /// </summary>
        public enum UserType
        {
            Direct_Address,
            GarteLix_Emp
        }

        [XmlIgnore]
        public override string TableName { get { return "kno2_message_user_action"; } }

        /// <summary>
        /// Shared by every instance and by both nested helpers, so changing the returned list
        /// affects them all.
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // The unlocked check lets callers skip the lock once the list exists; the second
                // check inside the lock stops a thread that waited from rebuilding it.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();

                            // empid has no field in this class and comes from the base; its value
                            // is read back through setBaseMemberFromSqlValue.
                            sqlColumnList.AddRange(new List<SqlColumn> {
                                new SqlColumn("message_table_number", SqlColumn.DataType.Int64),
                                new SqlColumn("message_id", SqlColumn.DataType.Int64),
                                new SqlColumn("action_type", SqlColumn.DataType.Int32),
                                new SqlColumn("user_type", SqlColumn.DataType.Int32),
                                new SqlColumn("direct_address", SqlColumn.DataType.String),
                                new SqlColumn("empid", SqlColumn.DataType.Int32)
                            });

                            // Sorted by the same name comparer the later lookups pass in.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }

        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }

        /// <summary>
        /// Treats all six values as the identity, in this order: table number, message id, user
        /// type as int, empid (typed Empid), direct address, action type. This differs from the
        /// sorted column order.
        /// </summary>
        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();

                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, message_tableNumber));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, message_id));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, (int)userType));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Empid, empid));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, directAddress));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, (int)actionType));

                return idList;
            }
        }

        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                // Unboxing requires exactly a boxed long here; a boxed int would throw
                // InvalidCastException.
                case "message_table_number": { message_tableNumber = (long)colVal.value; break; }
                case "message_id": { message_id = (long)colVal.value; break; }
                // The stored int is cast straight to the enum, so an out-of-range number such as 7
                // is kept as an undefined ActionType value.
                case "action_type": { actionType = (ActionType)(int)colVal.value; break; }
                case "user_type": { userType = (UserType)(int)colVal.value; break; }
                case "direct_address": { directAddress = (string)colVal.value; break; }

                // Anything else, empid included, is left to the base class.
                default: setBaseMemberFromSqlValue(col, colVal); break;
            }
        }
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            // Passed by ref so a null collection can be replaced and the caller receives the new
            // one.
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            // Only selects are pinned to the primary index.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select))
                queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(Indexes.Primary)));

            // Select, insert and update all receive the same six column values; any other action
            // type adds nothing here. For a select, every field becomes an equality condition, so
            // an object whose user type is Direct_Address (0) matches only rows with user_type 0.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn col = null;

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_table_number"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_tableNumber)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_id)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("user_type"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)userType)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, empid)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("direct_address"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, directAddress)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("action_type"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)actionType)));
            }
        }
        /// <summary>
        /// Reports the key as present whatever the fields hold, including null message ids.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return true;
        }

        public abstract class ListContainer<T> : NORMETOObjectListContainer<T>
            where T : DirectMail_Base_Message_User_Action, new()
        {
            public ListContainer()
                 : base()
            {

            }

            #region Select

            /// <summary>
            /// Selects all six columns with an empty where collection, so this method adds no
            /// filter of its own; forRefresh is passed through unchanged.
            /// </summary>
            public bool select(bool forRefresh)
            {
                SqlColumnCollection selectCols = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));
                SqlQueryConditionCollection whereSqlQueryCondColl = new SqlQueryConditionCollection();

                return sqlSelect(null, selectCols, whereSqlQueryCondColl, forRefresh);
            }

            #endregion
        }

        public abstract class ObjSqlHandler<T> : NORMETOObjectSqlHandler<T>
            where T : DirectMail_Base_Message_User_Action, new()
        {
            public ObjSqlHandler()
                : base()
            {

            }

            #region Select

            /// <summary>
            /// The query has a single pseudo-column, count(*), read as Int32, and an empty where
            /// collection.
            /// </summary>
            public int getCount(bool unread, ThreadWrapper bwWrap)
            {
                SqlColumnCollection selectCols = new SqlColumnCollection();
                selectCols.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));

                SqlQueryConditionCollection whereCondColl = new SqlQueryConditionCollection();

                SqlQueryOutput sqlQueryOutput = select(selectCols, whereCondColl, bwWrap);

                // A missing or unready result is reported as 0, the same as an empty table.
                if (sqlQueryOutput == null || sqlQueryOutput.rowValColl == null || !sqlQueryOutput.rowValColl.ready()) return 0;

                RowValue rowVal = ValneVo.getValueAtIndex<RowValue>(sqlQueryOutput.rowValColl.rowValueList, 0);

                if (!rowVal.ready()) return 0;

                // The count is the first column of the first row.
                return (int)rowVal.colValueList[0].value;
            }

            #endregion

            #region Delete

            /// <summary>
            /// Builds delete conditions from the arguments rather than from an object's fields.
            /// Table number, message id, user type and action type always constrain the delete.
            /// </summary>
            public int delete(long message_tableNumber, long message_id, UserType userType, ActionType actionType, List<int> empidList, List<String> directAddressList)
            {
                int sqlStmtReturn = 0;

                SqlQueryConditionCollection deleteCondColl = new SqlQueryConditionCollection();
                SqlColumn col = null;

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_table_number"), SqlColumnListStatic, SqlColumn.CompareName());
                deleteCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_tableNumber)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_id"), SqlColumnListStatic, SqlColumn.CompareName());
                deleteCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_id)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("user_type"), SqlColumnListStatic, SqlColumn.CompareName());
                deleteCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)userType)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("action_type"), SqlColumnListStatic, SqlColumn.CompareName());
                deleteCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)actionType)));

                // An empid condition is added only when the list has entries; with a null or empty
                // list, rows for every empid match. Example: empidList {5, 7} with no address list
                // deletes matching rows for empid 5 or 7 and any direct address.
                if (ValneVo.NotNullOrEmpty(empidList))
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), SqlColumnListStatic, SqlColumn.CompareName());
                    // The ints are boxed into an object list because the IN condition takes a list
                    // of values.
                    List<Object> queryValueList = ListUtil.convertListToListOfObject<Object>(empidList);
                    deleteCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, queryValueList), SqlQueryCondition.Operator.In));
                }
                // The same rule applies to addresses: a null or empty list places no limit on
                // direct_address.
                if (ValneVo.NotNullOrEmpty(directAddressList))
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("direct_address"), SqlColumnListStatic, SqlColumn.CompareName());

                    List<Object> queryValueList = ListUtil.convertListToListOfObject<Object>(directAddressList);
                    deleteCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, queryValueList), SqlQueryCondition.Operator.In));
                }

                // The result is whatever the base delete reports through its out parameter.
                delete(null, deleteCondColl, out sqlStmtReturn);

                return sqlStmtReturn;
            }

            #endregion
        }

        #endregion
    }
}
