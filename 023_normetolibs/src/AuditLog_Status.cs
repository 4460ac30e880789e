/*
 * Stores and reads the on/off switch for audit logging as rows of the audit_log_status table, each
 * carrying a disabled flag on top of the base audit fields. auditLogIsEnabled answers whether
 * logging is on. It reads the newest complete status row, or an ini override, and caches the
 * answer in shared static state for five minutes behind a double-checked lock.
 * ListContainer.select builds the filtered query used for that lookup and for loading rows.
 * Task.set inserts a new status row, and Task.selectLatest loads the newest row for an admin page
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs
{
    [Serializable]
    [XmlRoot("AuditLog_Status")]
    public class AuditLog_Status : AuditLog_Base
    {
        /// <summary>
        /// Not serialized to XML; it is carried only through the disabled SQL column below.
        /// </summary>
        [XmlIgnore]
        public bool disabled;

        [NonSerialized, XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized, XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        [NonSerialized, XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        /// <summary>
        /// Uses the same double-checked lazy build as other audit tables. The flag is set last,
        /// after the list is sorted.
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
                            sqlColumnList = new List<SqlColumn>();
                            // Starts from the base audit columns and adds the Bool column
                            // disabled, then sorts by name for the lookups.
                            sqlColumnList.AddRange(AuditLog_Base.SqlColumnListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
                                    new SqlColumn("disabled", SqlColumn.DataType.Bool),
                            }));
                            normeto.opti.utilities.ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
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
        /// These three fields form the shared cache for auditLogIsEnabled. A null value means no
        /// lookup has happened yet, and the stopwatch measures the age of the cached answer.
        /// </summary>
        private static readonly object auditLog_lastStatus_lockObj = new object();
        private static bool? auditLog_lastStatus_enabled;
        private static Stopwatch auditLog_lastStatus_lastUpdated_sw = null;

        public AuditLog_Status() : base()
        {
        }
        public AuditLog_Status(bool disabled) : base(true)
        {
            this.disabled = disabled;
        }

        public override string TableName { get { return "audit_log_status"; } }

        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is AuditLog_Status))
                return;
            Copy((AuditLog_Status)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is AuditLog_Status))
                return;
            Copy((AuditLog_Status)source, copyId, partialClone);
        }
        /// <summary>
        /// Copies the disabled flag first, then lets the base copy the rest.
        /// </summary>
        public void Copy(AuditLog_Status other, bool copyId, bool partialClone)
        {
            if (other == null)
                return;
            this.disabled = other.disabled;

            base.Copy(other, copyId, partialClone);
        }
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is AuditLog_Status))
                return false;
            return Equals((AuditLog_Status)obj);
        }
        public bool Equals(AuditLog_Status other)
        {
            if (other == null)
                return false;
            return Equals(this, other);
        }
        /// <summary>
        /// Nulls compare as in the other audit types. The disabled flags must match before the base
        /// fields are compared.
        /// </summary>
        public static bool Equals(AuditLog_Status a, AuditLog_Status b)
        {
            if (a == null && b == null)
                return true;
            else if (a == null && b != null || a != null && b == null)
                return false;
            else if (!Object.Equals(a.disabled, b.disabled))
                return false;
            return AuditLog_Base.Equals(a, b);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// The disabled column value must be a boxed bool. Unboxing null or another type to bool
        /// throws.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "disabled":
                    this.disabled = (bool)colVal.value;
                    break;
                default:
                    base.setMemberFromSqlValue(col, colVal);
                    break;
            }
        }
        /// <summary>
        /// The base implementation is not called, so no guid value is added to the insert.
        /// </summary>
        public override void getBaseSqlValues_insertGuid(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool dontGenerateGuid, bool idNotIncluded)
        {
            //don't include guid for this table
        }
        /// <summary>
        /// The base always gets forceAll false. On insert, disabled is written only when true, so
        /// an enabling row leaves the column out of the insert values.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            base.getDerivedSqlValues(sqlActionType, ref queryCondColl, false, idNotIncluded);
            if(queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();
            SqlColumn col = null;
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                if (disabled)
                {
                    col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("disabled"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, disabled)));
                }
            }
        }
        /// <summary>
        /// The id lookup always filters on the current disabled value, true or false.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            base.getSqlSelectIdColumnInfo(ref colColl, ref condColl);
            if (condColl == null)
                condColl = new SqlQueryConditionCollection();
            SqlColumn col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("disabled"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, disabled)));
        }

        /// <summary>
        /// After each insert this immediately runs an update of the same row. A failed update
        /// throws a bare Exception.
        /// </summary>
        public override void sqlPostInsert()
        {
            if (!this.sqlUpdate<AuditLog_Status>(false))
                throw new Exception();
        }
        /// <summary>
        /// Appends one character after the base hash text. For example, a disabled row adds "T" and
        /// an enabled row adds "F".
        /// </summary>
        public override void generateHash(StringBuilder sb, bool forDbInsertOrUpdate)
        {
            base.generateHash(sb, forDbInsertOrUpdate);
            sb.Append(this.disabled ? "T" : "F");
        }

        /// <summary>
        /// The cache is fresh while a value exists and the stopwatch shows under 5 × 60 × 1000 =
        /// 300000 ms. The check is repeated inside the lock so only one thread refreshes an expired
        /// value. This check reads the database when the override is off.
        /// </summary>
        public static bool auditLogIsEnabled()
        {
            if(!(auditLog_lastStatus_enabled.HasValue && auditLog_lastStatus_lastUpdated_sw != null && auditLog_lastStatus_lastUpdated_sw.ElapsedMilliseconds < (5 * 60f * 1000)))//5min
            {
                lock (auditLog_lastStatus_lockObj)
                {
                    if (!(auditLog_lastStatus_enabled.HasValue && auditLog_lastStatus_lastUpdated_sw != null && auditLog_lastStatus_lastUpdated_sw.ElapsedMilliseconds < (5 * 60f * 1000)))//5min;
                    {
                        // With the override on, true is cached with a new stopwatch that is never
                        // started. Its elapsed time stays 0, so the answer stays cached for the
                        // rest of the process.
                        if (IniSettings.GetIniValue<bool>(IniSettings.Settings.AuditLog_Enable_Override))
                        {
                            auditLog_lastStatus_enabled = true;
                            auditLog_lastStatus_lastUpdated_sw = new Stopwatch();
                            return true;
                        }
                        // Asks for the newest complete row by date, limited to one row, with no
                        // cancellation wrapper.
                        var listCont = new AuditLog_Status.ListContainer<AuditLog_Status>();
                        listCont.select(colColl: null, disabled: null, empid: null, startDate: null, endDate: null, endDateOperator: SqlQueryCondition.Operator.LessThanOrEqualTo, orderByDateDesc: true, limit: 1, bwWrap: null);
                        // Logging counts as enabled when no status row exists or when the newest
                        // row is not disabled. For example, an empty table gives true, and a
                        // newest row with disabled true gives false.
                        auditLog_lastStatus_enabled = !ListContainer<AuditLog_Status>.NotNullOrEmpty(listCont) || !listCont.list[0].disabled;
                        // The stopwatch is created on first use and restarted on every refresh,
                        // which starts the next five-minute window.
                        if (auditLog_lastStatus_lastUpdated_sw == null)
                            auditLog_lastStatus_lastUpdated_sw = new System.Diagnostics.Stopwatch();
                        auditLog_lastStatus_lastUpdated_sw.Restart();
                    }
                }
            }
            // Reaching this line means a value was set above or was fresh enough to skip the
            // refresh.
            return auditLog_lastStatus_enabled.Value;
        }
        public class ListContainer<T> : NORMETOObjectListContainer<T> where T : AuditLog_Status, new()
        {
            public ListContainer() : base()
            {
            }

            /// <summary>
            /// Returns all complete rows, with no extra filters, no order clause and no limit.
            /// </summary>
            public bool select(normeto.opti.utilities.ThreadWrapper bwWrap)
            {
                return select(colColl: null, disabled: null, empid: null, startDate: null, endDate: null, endDateOperator: SqlQueryCondition.Operator.LessThanOrEqualTo, orderByDateDesc: false, limit: null, bwWrap: bwWrap);
            }

            public bool select(SqlColumnCollection colColl, bool? disabled, int? empid, DateTime? startDate, DateTime? endDate, SqlQueryCondition.Operator endDateOperator, bool orderByDateDesc, int? limit, normeto.opti.utilities.ThreadWrapper bwWrap)
            {
                // Without explicit columns, the query selects a copy of every column of T.
                if (colColl == null)
                    colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(new T().SqlColumnList));
                SqlQueryConditionCollection colCondColl = new SqlQueryConditionCollection();

                // Every query requires complete to equal true; the other filters are ANDed onto
                // it.
                SqlColumn col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), AuditLog_Status.SqlColumnListStatic, SqlColumn.CompareName());
                colCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And));
                if (disabled.HasValue)
                {
                    col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("disabled"), AuditLog_Status.SqlColumnListStatic, SqlColumn.CompareName());
                    colCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, disabled.Value), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And));
                }
                if (empid.HasValue)
                {
                    col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), AuditLog_Status.SqlColumnListStatic, SqlColumn.CompareName());
                    colCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, empid.Value), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And));
                }
                // startDate is inclusive (>=). The endDate comparison uses endDateOperator, which
                // is <= in every call in this file.
                if (startDate != null)
                {
                    col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), AuditLog_Status.SqlColumnListStatic, SqlColumn.CompareName());
                    colCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, startDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And));
                }
                if (endDate != null)
                {
                    col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), AuditLog_Status.SqlColumnListStatic, SqlColumn.CompareName());
                    colCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, endDate.Value), endDateOperator, SqlQueryCondition.ConjunctionOperator.And));
                }
                if (orderByDateDesc)
                {
                    col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), AuditLog_Status.SqlColumnListStatic, SqlColumn.CompareName());
                    // Adds a descending ORDER BY on date, which with limit 1 yields the newest
                    // row.
                    colCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn>(new SqlColumn[] { col }), "desc", null));
                }

                // Cancellation is checked once, just before the query runs.
                if (ThreadWrapper.cancelled(bwWrap))
                    return false;

                return sqlSelect(null, colColl, colCondColl, orderByDateDesc, limit, false, bwWrap);
            }
        }

        public class Task : NORMETOTask
        {
            public enum TaskType
            {
                Set,
                SelectLatest,
            }

            public class TaskData : NORMETOTaskData
            {
                public TaskType task;

                public AuditLog_Status auditLogStatus;
                public adminPageComp_LoadAuditLogStatus adminPageComp_loadAuditLogStatus;

                public int ctrlIndex;
                public bool invokeUiUpdates;

                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool preventCancelling, bool useThread, bool notBackground, TaskType task, AuditLog_Status auditLog, List<object> ctrlList) : base(taskAction, taskCompleted, null, preventCancelling, useThread, notBackground, ctrlList, false)
                {
                    this.task = task;

                    this.auditLogStatus = auditLog;

                    @async = true;
                }

                public delegate void adminPageComp_LoadAuditLogStatus(TaskData procWrap);
            }

            /// <summary>
            /// Does nothing when no status is attached. Otherwise it inserts the row, which also
            /// triggers the follow-up update in sqlPostInsert.
            /// </summary>
            public static void set(NORMETOTaskData data)
            {
                if (data == null || !(data is TaskData))
                    throw new Exception();
                TaskData procWrap = ((TaskData)data);

                if (procWrap.auditLogStatus == null)
                    return;

                procWrap.auditLogStatus.sqlInsert<AuditLog_Status>();
            }

            /// <summary>
            /// Replaces auditLogStatus only when a row is found, so with no rows the payload keeps
            /// whatever status it already held.
            /// </summary>
            public static void selectLatest(NORMETOTaskData data)
            {
                if (data == null || !(data is TaskData))
                    throw new Exception();
                TaskData procWrap = ((TaskData)data);

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                var listCont = new AuditLog_Status.ListContainer<AuditLog_Status>();
                listCont.select(colColl: null, disabled: null, empid: null, startDate: null, endDate: null, endDateOperator: SqlQueryCondition.Operator.LessThanOrEqualTo, orderByDateDesc: true, limit: 1, bwWrap: procWrap.threadWrap);
                if (ListContainer<AuditLog_Status>.NotNullOrEmpty(listCont))
                    procWrap.auditLogStatus = listCont.list[0];
                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                // The admin page callback is optional and runs with the payload only if the task
                // was not cancelled after the query.
                if (procWrap.adminPageComp_loadAuditLogStatus != null)
                {
                    procWrap.adminPageComp_loadAuditLogStatus(procWrap);
                }
            }
        }
    }
}
