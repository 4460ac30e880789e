/*
 * Maps one row of the update_log table to an object holding a host name, a version string and two
 * nullable flags for whether an application or database update took place. A lazily built static
 * column list joins the base columns with these four, and every SQL helper here finds its columns
 * in that list by name. Rows are read back through setMemberFromSqlValue, while
 * getDerivedSqlValues and getSqlSelectIdColumnInfo supply the values for writing and matching. The
 * nested ListContainer builds filtered selects. Copy and Equals handle the four fields themselves
 * and then defer to the base class for the shared ones.
 */
using normeto.opti.utilities;
using static normeto.libs.NORMETO_SSH_DB;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs.Update {
    [Serializable]
    public class UpdateLog : NORMETOObject {
        /// <summary>
        /// Static cache shared by every instance; it is filled once, on first access to
        /// SqlColumnListStatic, and then returned as is.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private static List<SqlColumn> sqlColumnList = null;
        /// <summary>
        /// Read both outside and inside the lock, so it must only turn true after the list is
        /// complete.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized, XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        [XmlIgnore]
        public string computerName;
        [XmlIgnore]
        public string version;
        /// <summary>
        /// Null means the flag is unknown; ListContainer.select treats a null argument for these
        /// flags as no filter.
        /// </summary>
        [XmlIgnore]
        public bool? appUpdate;
        [XmlIgnore]
        public bool? dbUpdate;

        public override string TableName => "update_log";
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic {
            get {
                // Double-checked locking: the outer test skips the lock once the list is built,
                // and the inner test stops a thread that was waiting on the lock from building the
                // list a second time.
                if (!sqlColumnList_isInit) {
                    lock (sqlColumnList_lockObj) {
                        if (!sqlColumnList_isInit) {
                            sqlColumnList = new List<SqlColumn>();
                            sqlColumnList.AddRange(SqlColumnBaseListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>() {
                                new SqlColumn("computer_name", SqlColumn.DataType.String),
                                new SqlColumn("version", SqlColumn.DataType.String),
                                new SqlColumn("app_update", SqlColumn.DataType.Bool),
                                new SqlColumn("db_update", SqlColumn.DataType.Bool)
                            });
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            SqlColumn tmp = new SqlColumn("xml");
                            // Any column named xml, for instance one inherited from the base
                            // columns, is dropped, so this table never reads or writes one.
                            ValneVo.RemoveAllMatching(tmp, sqlColumnList, SqlColumn.CompareName());
                            // Set only after sorting and removal, so callers that pass the outer
                            // check get the finished list.
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList => SqlColumnListStatic;

        public UpdateLog() : base() { }
        public UpdateLog(string version, bool appUpdate, bool dbUpdate) : this() {
            // The host name comes from the local machine, not from the caller.
            computerName = NORMETOAdmin.getHostName(true);
            this.version = version;
            this.appUpdate = appUpdate;
            this.dbUpdate = dbUpdate;
        }
        public sealed override void Copy(NORMETOObject source) {
            // A null source or one of another type is ignored silently and leaves this object
            // unchanged.
            if (source is null || !(source is UpdateLog)) return;
            Copy((UpdateLog)(source), true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone) {
            if (source is null || !(source is UpdateLog)) return;
            Copy((UpdateLog)(source), copyId, partialClone);
        }
        public virtual void Copy(UpdateLog source, bool copyId, bool partialClone) {
            if (source is null) return;
            computerName = source.computerName;
            version = source.version;
            appUpdate = source.appUpdate;
            dbUpdate = source.dbUpdate;
            // The base fields are copied after the derived ones; copyId and partialClone only
            // affect this base step.
            BaseCopy(source, copyId, partialClone);
        }
        public override int GetHashCode() {
            // Only base state feeds the hash. Because Equals also requires base equality, objects
            // that are equal still get the same hash.
            return BaseGetHashCode();
        }
        public override bool Equals(object obj) {
            if (obj is null) return false;
            if (!(obj is UpdateLog)) return false;
            return Equals((UpdateLog)obj);
        }
        public bool Equals(UpdateLog other) {
            if (other is null) return false;
            return Equals(this, other);
        }
        public static bool Equals(UpdateLog a, UpdateLog b) {
            if (a is null && b is null) return true;
            // Returns false when exactly one side is null; past this line both sides are non-null.
            if (!(a is null) && b is null || a is null && !(b is null)) return false;
            if (!string.Equals(a.computerName, b.computerName)) return false;
            if (!string.Equals(a.version, b.version)) return false;
            // object.Equals on nullable bools treats null and null as equal, but null and false as
            // different.
            if (!object.Equals(a.appUpdate, b.appUpdate)) return false;
            if (!object.Equals(a.dbUpdate, b.dbUpdate)) return false;
            return NORMETOObject.Equals((NORMETOObject)a, (NORMETOObject)b);
        }
        /// <summary>
        /// Columns other than these four, such as id, are handled by the base class.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal) {
            switch (col.name) {
                case "computer_name":
                    computerName = (string)(colVal.value);
                    break;
                case "version":
                    version = (string)(colVal.value);
                    break;
                case "app_update":
                    // The cast accepts a boxed bool or null.
                    appUpdate = (bool?)(colVal.value);
                    break;
                case "db_update":
                    dbUpdate = (bool?)(colVal.value);
                    break;
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }
        /// <summary>
        /// Adds name/value pairs depending on the action. Insert and Update get all four columns. A
        /// Select gets computer_name and version only when idNotIncluded is true, so the row is
        /// matched by those values. A Select with idNotIncluded false adds nothing here.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded) {
            // Because the collection is passed by ref, a null one is replaced with a new empty
            // collection, which the caller then sees.
            if (queryCondColl is null) queryCondColl = new SqlQueryConditionCollection();
            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
                SqlColumn tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, computerName)));
                tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, version)));
            }
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
                SqlColumn tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_update"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, appUpdate)));
                tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("db_update"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, dbUpdate)));
            }
        }
        /// <summary>
        /// Both collections passed in are replaced. The query selects the id column where computer
        /// name, version and insert guid match this object's values.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl) {
            colColl = new SqlColumnCollection();
            SqlColumn tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(tmp);
            condColl = new SqlQueryConditionCollection();
            tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, computerName)));
            tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, version)));
            tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, sqlInsertGuid)));
        }
        public class ListContainer : NORMETOObjectListContainer<UpdateLog> {
            public ListContainer() : base() { }
            /// <summary>
            /// Each null argument leaves its column unfiltered, and the computer name is never
            /// filtered. Example: select("1.2", null, true, w) filters on version = "1.2" and
            /// db_update = true, and ignores app_update.
            /// </summary>
            public bool select(
                        string version
                        , bool? appUpdate
                        , bool? dbUpdate
                        , ThreadWrapper bwWrap) {
                // All columns are selected. The collection wraps a list from ValneVo.getNewList
                // instead of the shared static list itself.
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(UpdateLog.SqlColumnListStatic));
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                SqlColumn tmpCol;
                if (!(version is null)) {
                    tmpCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version"), UpdateLog.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmpCol, version)));
                }
                if (!(appUpdate is null)) {
                    tmpCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_update"), UpdateLog.SqlColumnListStatic, SqlColumn.CompareName());
                    // Non-null filters pass .Value, the plain bool, rather than the nullable.
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmpCol, appUpdate.Value)));
                }
                if (!(dbUpdate is null)) {
                    tmpCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("db_update"), UpdateLog.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmpCol, dbUpdate.Value)));
                }
                // Returns the bool result of the base sqlSelect, which runs with the built column
                // and condition collections.
                return sqlSelect(null, colColl, queryCondColl, false, bwWrap);
            }
        }
    }
}
