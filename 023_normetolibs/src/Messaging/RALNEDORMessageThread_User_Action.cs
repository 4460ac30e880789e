/*
 * Models one stored record saying that an employee (by empid) or a machine (by computer name) took
 * an ActionType on a message thread, which is identified by its source table number and id. The
 * two validating constructors report through an out flag and set fields only when both the thread
 * and the actor pass their checks. The SQL overrides map the members to six columns in a shared
 * static column list, build query conditions from the members for select, insert and update, and
 * read values back by column name. ListContainer loads rows of the table and ObjSqlHandler counts
 * them.
 */
using normeto.opti.allscript;
using normeto.opti.topconrdx;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace normeto.libs.Messaging
{
    [Serializable]
    public class RALNEDORMessageThread_User_Action : NORMETOObject
    {
        /// <summary>
        /// Stored as its Int32 value in the action_type column and cast back when read.
        /// </summary>
        public enum ActionType
        {
            Ignore
        }

        public enum Indexes
        {
            /// <summary>
            /// The description text, not the enum name, is what getDerivedSqlValues passes as the
            /// FORCE INDEX hint on selects, so changing it changes the index name sent to the
            /// database.
            /// </summary>
            [Description("primary")]
            Primary,
            [Description("Index_1")]
            Index_1
        }

        #region variables

        /// <summary>
        /// Together with thread_id this locates the thread; it is copied from the thread's
        /// sourceTableNumber.
        /// </summary>
        [XmlIgnore]
        public long? thread_tableNumber;
        [XmlIgnore]
        public long? thread_id;
        [XmlIgnore]
        public ActionType actionType;
        /// <summary>
        /// Employee when built with an empid and Machine when built with a computer name; it tells
        /// which of empid or computerName describes the actor.
        /// </summary>
        [XmlIgnore]
        public RALNEDORMessageEntity.EntityType entityType;
        [XmlIgnore]
        public string computerName;

        #endregion

        #region methods - constructors

        /// <summary>
        /// A default constructor. Providing this so that a NORMETOObject can be instantiated without providing any info.
        /// </summary>
        public RALNEDORMessageThread_User_Action(): base(RensaFen.DatabaseLocation.Local)
        {
        }

        /// <summary>
        /// Records an action by an employee. On any failed check, success stays false and every
        /// field keeps its default, so callers must test success before saving.
        /// </summary>
        public RALNEDORMessageThread_User_Action(RALNEDORMessageThread thread, ActionType actionType, int empid, out bool success) : base(RensaFen.DatabaseLocation.Local)
        {
            success = false;

            // The thread must exist, have a non-negative table number and an id of at least 1; for
            // example, a thread whose id is 0 or has no value is rejected.
            if (!(
                thread != null &&
                thread.sourceTableNumber >= 0 &&
                thread.id.HasValue &&
                thread.id.Value >= 1
                ))
            {
                return;
            }
            // An empid of 0 is accepted; only negative values are refused.
            if (empid < 0)
                return;

            this.thread_tableNumber = thread.sourceTableNumber;
            this.thread_id = thread.id;
            this.actionType = actionType;
            entityType = RALNEDORMessageEntity.EntityType.Employee;
            // empid is not declared in this class, and computerName is left null on this path.
            this.empid = empid;

            success = true;
        }

        /// <summary>
        /// Records an action by a machine; failure leaves the fields unset as in the employee
        /// constructor.
        /// </summary>
        public RALNEDORMessageThread_User_Action(RALNEDORMessageThread thread, ActionType actionType, string computerName, out bool success) : base(RensaFen.DatabaseLocation.Local)
        {
            success = false;
            
            if (!(
                thread != null &&
                thread.sourceTableNumber >= 0 &&
                thread.id.HasValue &&
                thread.id.Value >= 1
                ))
            {
                return;
            }
            // Null and "" are refused, but a string of spaces passes, because IsNullOrEmpty does
            // not trim.
            if (string.IsNullOrEmpty(computerName))
                return;

            this.thread_tableNumber = thread.sourceTableNumber;
            this.thread_id = thread.id;
            this.actionType = actionType;
            entityType = RALNEDORMessageEntity.EntityType.Machine;
            this.computerName = computerName;

            success = true;
        }

        #endregion

        #region methods - public

        public static List<RALNEDORMessageThread_User_Action> generateFrom(RALNEDORMessage msg)
        {
            // Returns null when the message is missing or has no id.
            if (
                msg == null ||
                !msg.id.HasValue
                )
            {
                return null;
            }

            List<string> emailAddrList = null;
            if (!ValneVo.NotNullOrEmpty(emailAddrList))
                return null;

            List<RALNEDORMessageThread_User_Action> ret = null;

            foreach(var emailAddr in emailAddrList)
            {
                var newRecord = new RALNEDORMessageThread_User_Action();
                
                newRecord.thread_tableNumber = msg.sourceTableNumber;
                newRecord.thread_id = msg.id.Value;

                ValneVo.Add(ref ret, newRecord);
            }

            return ret;
        }

        /// <summary>
        /// Silently ignores a null source or one of another type, then copies including the id and
        /// without a partial clone.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (
                source == null ||
                !(source is RALNEDORMessageThread_User_Action)
                )
            {
                return;
            }
            // The cast makes overload resolution pick the strongly typed virtual Copy rather than
            // calling this method again.
            Copy((RALNEDORMessageThread_User_Action)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (
                source == null ||
                !(source is RALNEDORMessageThread_User_Action)
                )
            {
                return;
            }
            Copy((RALNEDORMessageThread_User_Action)source, copyId, partialClone);
        }

        /// <summary>
        /// Own fields are copied first, then BaseCopy handles the base members; empid is not
        /// assigned in this method.
        /// </summary>
        public virtual void Copy(RALNEDORMessageThread_User_Action source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            this.thread_tableNumber = source.thread_tableNumber;
            this.thread_id = source.thread_id;
            this.actionType = source.actionType;
            this.entityType = source.entityType;
            this.computerName = source.computerName;

            base.BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// Uses only the base hash, so the five members compared in Equals do not feed into it.
        /// </summary>
        public override int GetHashCode()
        {
            return this.BaseGetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (
                obj == null ||
                !(obj is RALNEDORMessageThread_User_Action)
                )
            {
                return false;
            }

            return Equals((RALNEDORMessageThread_User_Action)obj);
        }

        public bool Equals(RALNEDORMessageThread_User_Action other)
        {
            if (other == null)
                return false;

            return Equals(this, other);
        }
        /// <summary>
        /// Compares the five members of this class and then defers to the base comparison. Because
        /// string.Equals treats null and "" as different, an instance whose null computerName was
        /// replaced by getDerivedSqlValues no longer equals a copy still holding null.
        /// </summary>
        public static bool Equals(RALNEDORMessageThread_User_Action a, RALNEDORMessageThread_User_Action b)
        {
            // first, dispose of the easiest cases
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null) || (a != null && b == null))
                return false;

            // class members
            if (!object.Equals(a.thread_tableNumber, b.thread_tableNumber))
                return false;
            if (!object.Equals(a.thread_id, b.thread_id))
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

        #region methods - overridden

        #region override - sql

        [XmlIgnore]
        public override string TableName => "cpmmessage_im_thread_user_action_v2";

        /// <summary>
        /// Shared by all instances; the column list is built lazily on first access.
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
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // The flag is checked outside and again inside the lock so only one thread builds
                // the list; it is set only after the list has been filled and sorted.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            sqlColumnList.AddRange(
                                new List<SqlColumn>(
                                    new SqlColumn[]
                                    {
                                        new SqlColumn("thread_table_number", SqlColumn.DataType.Int64),
                                        new SqlColumn("thread_id", SqlColumn.DataType.Int64),
                                        new SqlColumn("entity_type", SqlColumn.DataType.Int32),
                                        new SqlColumn("empid", SqlColumn.DataType.Int32),
                                        new SqlColumn("computer_name", SqlColumn.DataType.String),
                                        new SqlColumn("action_type", SqlColumn.DataType.Int32)
                                    }
                                )
                            );
                            // After sorting, the list is in CompareName order rather than the
                            // order written above; the lookups in getDerivedSqlValues search it
                            // with the same comparer.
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
            get
            {
                return SqlColumnListStatic;
            }
        }

        /// <summary>
        /// Yields six identifiers in the same field order as the columns; empid is tagged as Empid
        /// and the other five as Id, with the enums passed as their int values.
        /// </summary>
        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                var ret = new List<NORMETOObjectIdentifier>();

                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.thread_tableNumber));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.thread_id));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, (int)this.entityType));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Empid, this.empid));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.computerName));
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, (int)this.actionType));

                return ret;
            }
        }

        // 1. gets you what you need to execute your query (e.g. return scalar, nonquery)
        // 2. can be called before you have your SqlReaders (setValueFromSqlValue cannot be)
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            // A null collection is replaced by a new one, so the caller gets back a usable
            // collection through the ref parameter.
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            // IMPORTANT: make sure you have a fallback for when your 'where' statements are not filled in.
            // MySQL: FORCE INDEX (PrimaryKeyName)
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select))
                queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(Indexes.Primary)));

            // Only selects receive the force index hint above; any action other than select,
            // insert or update returns here without member conditions.
            if (!(
                sqlActionType.Equals(SqlHandler.SqlActionType.Select) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Update)
                )
                )
            {
                return;
            }
            
            #region fill in queryCond with the class members

            SqlColumn boundCol = null;

            boundCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_table_number"), SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(boundCol, this.thread_tableNumber)));

            boundCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(boundCol, this.thread_id)));

            boundCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("entity_type"), SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(boundCol, (int)this.entityType)));

            boundCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(boundCol, this.empid)));

            // This mutates the instance itself, so after a select, insert or update a null
            // computerName stays as "".
            if (this.computerName == null)
                this.computerName = string.Empty;
            boundCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(boundCol, this.computerName)));

            boundCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("action_type"), SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(boundCol, (int)this.actionType)));

            #endregion
        }

        /// <summary>
        /// Always reports the key as set, whatever the member values are.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return true;
        }

        // 3. gets you the data from your sql for this instance
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            // empid has no case here, so it reaches the default branch and the base class assigns
            // it.
            switch (col.name)
            {
                case "thread_table_number":
                    // Unboxing needs the value to be a boxed long; a boxed int would throw
                    // InvalidCastException, which is why the columns are declared Int64.
                    this.thread_tableNumber = (long)colVal.value;
                    break;
                case "thread_id":
                    this.thread_id = (long)colVal.value;
                    break;
                case "action_type":
                    // The Int32 column value is unboxed as int first and then converted to the
                    // enum.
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

        #endregion

        #region container/handler classes

        /// <summary>
        /// Holds the loaded rows of the table from the local database.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<RALNEDORMessageThread_User_Action>
        {
            #region methods - constructors

            public ListContainer() : base(RensaFen.DatabaseLocation.Local)
            {
            }

            #endregion

            #region methods - public

            #region select

            /// <summary>
            /// Requests every column of the shared list with an empty condition collection, so no
            /// member value filters the select.
            /// </summary>
            public bool select(bool forRefresh)
            {
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(RALNEDORMessageThread_User_Action.SqlColumnListStatic));
                SqlQueryConditionCollection colCond = new SqlQueryConditionCollection();

                return sqlSelect(null, colColl, colCond, forRefresh);
            }

            #endregion

            #endregion
        }

        public class ObjSqlHandler : NORMETOObjectSqlHandler<RALNEDORMessageThread_User_Action>
        {
            #region constructors

            public ObjSqlHandler() : base(RensaFen.DatabaseLocation.Local)
            {
            }
            #endregion

            #region methods - public

            /// <summary>
            /// Builds a count(*) query over the table with no conditions and returns the first
            /// column of the first row.
            /// </summary>
            public int getCount(bool unread, ThreadWrapper bwWrap)
            {
                var colColl = new SqlColumnCollection();
                colColl.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));

                var colCond = new SqlQueryConditionCollection();

                // Any null result or a row collection that is not ready yields 0, so a failed
                // query cannot be told apart from an empty table.
                var retSqlQueryOut = select(colColl, colCond, bwWrap);
                if (
                    retSqlQueryOut == null ||
                    retSqlQueryOut.rowValColl == null ||
                    !retSqlQueryOut.rowValColl.ready()
                    )
                {
                    return 0;
                }

                // Only the first row is read, since count(*) with no grouping gives a single row.
                var row = ValneVo.getValueAtIndex(retSqlQueryOut.rowValColl.rowValueList, 0);
                if (!row.ready())
                    return 0;
                // The value is unboxed as int, so the driver must return the count as Int32, as
                // the column declaration states.
                return (int)row.colValueList[0].value;
            }
            #endregion
        }

        #endregion
    }
}
