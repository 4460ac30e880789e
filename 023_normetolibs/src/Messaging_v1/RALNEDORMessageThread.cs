/*
 * Maps a message thread to the "cpmmessage_thread" table on top of NORMETOObject and adds a thread
 * type, a remove list of employee ids and company names, and a porting version number. The column
 * list is built lazily once under a double-checked lock: the base columns plus three of its own,
 * sorted by name. Every column is then looked up by name in that list. getDerivedSqlValues writes
 * type and the encoded remove list into query conditions depending on the SQL action, and
 * setMemberFromSqlValue reads columns back into fields. RALNEDORMessageThreadList selects threads
 * filtered by type and by a porting version threshold.
 */
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace normeto.libs.Messaging_v1
{
    [Serializable]
    public class RALNEDORMessageThread : NORMETOObject
    {
        /// <summary>
        /// Stored as the enum's int value in column "type", so reordering the enum members changes
        /// what existing rows mean.
        /// </summary>
        [XmlIgnore]
        public Type type = Type.Mail;

        /// <summary>
        /// Set only at the end of initialization, after the list has been built and sorted.
        /// </summary>
        [NonSerialized]
        [XmlIgnore] private static bool sqlColumnList_isInit = false;

        [NonSerialized]
        [XmlIgnore] private static readonly object sqlColumnList_lockObj = new object();

        [NonSerialized]
        [XmlIgnore] private static List<SqlColumn> sqlColumnList;

        /// <summary>
        /// Per-instance lock used only by MsgList; it must be assigned before the MsgList setter
        /// first runs.
        /// </summary>
        [XmlIgnore] private readonly object msgList_lockObj;

        [XmlIgnore] private RALNEDORMessageList msgList;

        [XmlIgnore] public RALNEDORMessageList MsgList
        {
            get
            {
                // A null list is replaced by an empty one here, so the getter never returns null
                // even after MsgList was set to null; only the check and creation are locked, not
                // later use of the returned list.
                lock (msgList_lockObj)
                {
                    if (msgList == null) msgList = new RALNEDORMessageList();
                }

                return msgList;
            }
            set
            {
                lock (msgList_lockObj)
                {
                    msgList = value;
                }
            }
        }

        /// <summary>
        /// The receiving lists take no part in Equals, Copy or any SQL column in this class.
        /// </summary>
        [XmlIgnore] public List<string> receivingCompNameList;


        [XmlIgnore] public List<int> receivingEmpidList;


        /// <summary>
        /// Both remove lists are persisted together in the single "remove_list" column.
        /// </summary>
        [XmlIgnore]
        public List<string> removeCompNameList;

        [XmlIgnore]
        public List<int> removeEmpidList;

        /// <summary>
        /// Null means no porting version is recorded; RALNEDORMessageThreadList.select also matches
        /// null rows.
        /// </summary>
        [XmlIgnore]
        public int? portedToVersionNumber = null;

        public RALNEDORMessageThread()
            : base()
        {
            // Must come before the next line, because the MsgList setter locks on this object and
            // locking on null throws.
            msgList_lockObj = new object();
            MsgList = new RALNEDORMessageList();
        }

        public sealed override string TableName => "cpmmessage_thread";

        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // The first check skips the lock once initialized, and the second stops two
                // threads that both saw false from building the list twice.
                if (!sqlColumnList_isInit)
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            sqlColumnList.AddRange(SqlColumnBaseListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>
                            {
                                new SqlColumn("type", SqlColumn.DataType.Int32),
                                new SqlColumn("remove_list", SqlColumn.DataType.String),
                                new SqlColumn("ported_to_version", SqlColumn.DataType.Int32)
                            });
                            // Sorted with CompareName, the same comparer that all name lookups in
                            // this file pass to SearchList_GetFirstMatching.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                            sqlColumnList_isInit = true;
                        }
                    }

                return sqlColumnList;
            }
        }

        /// <summary>
        /// Every instance returns the one shared static list.
        /// </summary>
        [XmlIgnore] public sealed override List<SqlColumn> SqlColumnList => SqlColumnListStatic;


        [XmlIgnore]
        public sealed override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                // A thread is identified by its id alone.
                var idList = new List<NORMETOObjectIdentifier>();
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, id));
                return idList;
            }
        }

        public sealed override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        public sealed override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is RALNEDORMessageThread)) return false;
            return Equals((RALNEDORMessageThread)obj);
        }

        public bool Equals(RALNEDORMessageThread other)
        {
            if (other == null) return false;
            return Equals(this, other);
        }

        public static bool Equals(RALNEDORMessageThread a, RALNEDORMessageThread b)
        {
            // Two nulls are equal and one null is not; after that the own fields are compared, and
            // the base comparison runs last.
            if (a == null && b == null) return true;
            if (a == null && b != null || a != null && b == null) return false;

            if (!Equals(a.type, b.type)) return false;
            if (!ValneVo.ListEquals(a.removeEmpidList, b.removeEmpidList)) return false;
            if (!ValneVo.ListEquals(a.removeCompNameList, b.removeCompNameList)) return false;
            if (!Equals(a.portedToVersionNumber, b.portedToVersionNumber)) return false;

            return NORMETOObject.Equals(a, b);
        }

        public sealed override void Copy(NORMETOObject source)
        {
            // A null source or one of another type leaves this object unchanged; this overload
            // always copies the id and does a full clone.
            if (source == null || !(source is RALNEDORMessageThread)) return;
            Copy((RALNEDORMessageThread)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is RALNEDORMessageThread)) return;
            Copy((RALNEDORMessageThread)source, copyId, partialClone);
        }

        public void Copy(RALNEDORMessageThread other, bool copyId, bool partialClone)
        {
            if (other == null) return;

            type = other.type;
            // Both remove lists get the same flags from partialClone; msgList and the receiving
            // lists are not copied.
            this.removeEmpidList = BasicUtilities.cloneList(other.removeEmpidList, partialClone, !partialClone, partialClone);
            this.removeCompNameList = BasicUtilities.cloneList(other.removeCompNameList, partialClone, !partialClone, partialClone);
            this.portedToVersionNumber = other.portedToVersionNumber;

            BaseCopy(other, copyId, partialClone);
        }

        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType,
            ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            // && binds tighter than ||, so this reads (Select with no id) or Insert; type is never
            // written on Update.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                var col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("type"), SqlColumnList,
                    SqlColumn.CompareName());
                queryCondColl.setColumn(
                    new SqlQueryCondition(
                        new SqlColumnValue(col, (int)this.type)));
            }

            // On Insert and Update both remove lists are encoded into one string;
            // ported_to_version is not written by this method, only read back in
            // setMemberFromSqlValue.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                var col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("remove_list"), SqlColumnList,
                    SqlColumn.CompareName());
                queryCondColl.setColumn(
                    new SqlQueryCondition(
                        new SqlColumnValue(col, RALNEDORMessage.getStringForEntities(removeEmpidList, removeCompNameList))));
            }
        }

        public override bool shouldMerge => true;

        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl,
            ref SqlQueryConditionCollection condColl)
        {
            // Selects id and the two timestamps of the row whose insert_guid equals this object's
            // sqlInsertGuid.
            colColl = new SqlColumnCollection();
            var col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnListStatic,
                SqlColumn.CompareName());
            colColl.setColumn(col);

            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), SqlColumnListStatic,
                SqlColumn.CompareName());
            colColl.setColumn(col);

            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), SqlColumnListStatic,
                SqlColumn.CompareName());
            colColl.setColumn(col);

            condColl = new SqlQueryConditionCollection();
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), SqlColumnListStatic,
                SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, sqlInsertGuid)));
        }

        public sealed override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            // Columns not handled here go to the base handler.
            switch (col.name)
            {
                case "type":
                    // Unboxing the stored int straight to the enum works because Type is backed by
                    // int.
                    this.type = (Type)colVal.value;
                    break;
                case "remove_list":
                    // The same string is decoded twice, once for employee ids and once for company
                    // names.
                    this.removeEmpidList = RALNEDORMessage.getEmpidsFromString((string)colVal.value);
                    this.removeCompNameList = RALNEDORMessage.getCompNamesFromString((string)colVal.value);
                    break;
                case "ported_to_version":
                    // The (int?) cast accepts both a null column value and a boxed int.
                    this.portedToVersionNumber = (int?)colVal.value;
                    break;

                default:
                    this.setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// Stored numerically: Mail = 0, InstantMessage = 1, Consult = 2.
        /// </summary>
        public enum Type
        {
            Mail, InstantMessage, Consult
        }
    }

    public class RALNEDORMessageThreadList : NORMETOObjectListContainer<RALNEDORMessageThread>
    {
        /// <summary>
        /// Items in this container are compared by id through NORMETOObject.CompareId.
        /// </summary>
        public RALNEDORMessageThreadList() : base(default(RensaFen.DatabaseLocation), null, NORMETOObject.CompareId(), null)
        {
        }

        
        /// <summary>
        /// A null type or a null threshold drops that filter; limit is handed to sqlSelect
        /// unchanged, and the result is sqlSelect's return value.
        /// </summary>
        public bool select(RALNEDORMessageThread.Type? type, int? lessThanPortedToVersionNumber, int? limit)
        {
            // All thread columns are selected.
            SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(RALNEDORMessageThread.SqlColumnListStatic));
            SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();

            SqlColumn sqlCol = null;
            if (type != null)
            {
                sqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("type"), RALNEDORMessageThread.SqlColumnListStatic,
                    SqlColumn.CompareName());
                // Equality filter on the enum's int value, joined to the other conditions with
                // And.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, (int)type.Value),
                    SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And));
            }

            // Adds two conditions under the same And join, marked {0, 0} and {0, 1}: less than N,
            // or IS NULL. With N = 3, rows whose version is 1, 2 or null match, and rows with 3 or
            // 5 do not.
            if (lessThanPortedToVersionNumber != null)
            {
                sqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ported_to_version"),
                    RALNEDORMessage.SqlColumnListStatic, SqlColumn.CompareName());
                queryCondColl.setColumn(
                    new SqlQueryCondition(new SqlColumnValue(sqlCol, lessThanPortedToVersionNumber.Value),
                        SqlQueryCondition.Operator.LessThan, SqlQueryCondition.ConjunctionOperator.Or),
                    SqlQueryCondition.ConjunctionOperator.And, new List<int?>() {0, 0});
                queryCondColl.setColumn(
                    new SqlQueryCondition(new SqlColumnValue(sqlCol, null), SqlQueryCondition.Operator.Is,
                        SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And,
                    new List<int?>() {0, 1});
            }

            // Runs the query built above; the conditions decide which threads are loaded into this
            // container.
            return sqlSelect(null, colColl, queryCondColl, false, limit, false);
        }
    }
}
