/*
 * Maps rows of the application_location table, each recording a computer, an application type and
 * Windows application type, a version, and where the executable sits. It also inserts or refreshes
 * the row for the running program. The column list is built once behind a lock and shared by every
 * instance. The SQL hooks setMemberFromSqlValue, getDerivedSqlValues and getSqlSelectIdColumnInfo
 * look columns up in that list by name. updateAppLoc runs Task.addUpdateForThisApp, which uses
 * ListContainer.select to fetch the highest-version row for this host, then inserts a row when
 * none is found or updates the version fields when the stored number is lower.
 */
using normeto.opti.utilities;
using static normeto.libs.NORMETO_SSH_DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;

namespace normeto.libs.Update
{
    /// <summary>
    /// Every data field below carries XmlIgnore, so XmlSerializer writes none of them. Binary
    /// serialization still includes them, while the static column-list fields are marked
    /// NonSerialized.
    /// </summary>
    [Serializable]
    public class ApplicationLocation : NORMETOObject
    {
        /// <summary>
        /// Lazy-init flag for sqlColumnList. It is read once without the lock and again inside it,
        /// and it is set true only after the list has been filled and sorted.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        /// <summary>
        /// Guards the one-time build of sqlColumnList so that two threads hitting
        /// SqlColumnListStatic together do not both build it.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static readonly Object sqlColumnList_lockObj = new Object();
        /// <summary>
        /// Shared by all instances through SqlColumnListStatic and SqlColumnList. It stays null
        /// until SqlColumnListStatic is first read.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        #region ----- Class Variables -----
        [System.Xml.Serialization.XmlIgnore] public String computerName;
        [System.Xml.Serialization.XmlIgnore] public RensaFen.Application appType;
        [System.Xml.Serialization.XmlIgnore] public RensaFen.WindowsApplicationType winAppType;
        [System.Xml.Serialization.XmlIgnore] public String version;
        /// <summary>
        /// Numeric form of the version, stored in version_number. ListContainer.select orders by it
        /// descending, and addUpdateForThisApp compares it with the running program's number to
        /// decide whether to update.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] public long? versionNumber;
        [System.Xml.Serialization.XmlIgnore] public String versionOther;
        [System.Xml.Serialization.XmlIgnore] public String path;
        [System.Xml.Serialization.XmlIgnore] public String exeFileName;
        [System.Xml.Serialization.XmlIgnore] public String exeFileExtension;
        [System.Xml.Serialization.XmlIgnore] public String serviceName;
        #endregion

        #region ----- Property Implementations -----
        /// <summary>
        /// Table that the inherited SQL insert, update and select calls target for this type.
        /// </summary>
        public override string TableName { get { return "application_location"; } }

        /// <summary>
        /// Builds the column list on first access: the base columns plus the ten columns of this
        /// class, sorted by name. The same list instance is returned on every later call.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // The outer check skips the lock once the list exists. The inner check stops a
                // thread that waited on the lock from rebuilding the list after another thread
                // finished it.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            // Base columns go in first. The sort below reorders everything by
                            // name, so insertion order does not survive.
                            sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
                        new SqlColumn("computer_name", SqlColumn.DataType.String),
                        new SqlColumn("app_type", SqlColumn.DataType.Int32),
                        new SqlColumn("win_app_type", SqlColumn.DataType.Int32),
                        new SqlColumn("version", SqlColumn.DataType.String),
                        new SqlColumn("version_number", SqlColumn.DataType.Int64),
                        new SqlColumn("version_other", SqlColumn.DataType.String),
                        new SqlColumn("path", SqlColumn.DataType.String),
                        new SqlColumn("exe_file_name", SqlColumn.DataType.String),
                        new SqlColumn("exe_file_extension", SqlColumn.DataType.String),
                        new SqlColumn("service_name", SqlColumn.DataType.String),
                    }));
                            // The list is sorted with the same SqlColumn.CompareName comparer that
                            // every name lookup in this file passes to
                            // ValneVo.SearchList_GetFirstMatching.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            // Set last, after the list is complete and sorted, so a later reader
                            // skips the build only once the work is done.
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get
            {
                // Returns the shared static list itself. Any change a caller makes to it affects
                // every ApplicationLocation. ListContainer.select passes it through
                // ValneVo.getNewList before building its column collection.
                return SqlColumnListStatic;
            }
        }
        #endregion

        #region ----- Constructors -----
        /// <summary>
        /// New rows target RensaFen.DatabaseLocation.Local. All data fields start at their
        /// defaults, so appType and winAppType hold enum value 0 until set.
        /// </summary>
        public ApplicationLocation() : base(RensaFen.DatabaseLocation.Local, null) { }
        #endregion

        #region ----- Print Methods -----
        /// <summary>
        /// Builds a one-line description. The id and every empty or null string, and a null
        /// versionNumber, are left out, while appType and winAppType are always written. For
        /// example, id 7 from source table 2 with computerName PC1 gives
        /// "...ApplicationLocation[id(2-7), computerName(PC1), appType(...), winAppType(...)...]".
        /// </summary>
        public override String ToString()
        {
            StringBuilder st = new StringBuilder();
            st.Append("normeto.libs.Update.ApplicationLocation[");
            // The id is printed together with its source table number, as sourceTableNumber-id.
            if (id != null) st.Append("id(").Append(this.sourceTableNumber).Append("-").Append(id.Value).Append(")");
            if (!String.IsNullOrEmpty(computerName))
            {
                if (st.Length > 0) st.Append(", ");
                st.Append("computerName(").Append(computerName).Append(")");
            }
            if (st.Length > 0) st.Append(", ");
            st.Append("appType(").Append(appType).Append(")");
            if (st.Length > 0) st.Append(", ");
            st.Append("winAppType(").Append(winAppType).Append(")");
            if (!String.IsNullOrEmpty(version))
            {
                if (st.Length > 0) st.Append(", ");
                st.Append("version(").Append(version).Append(")");
            }
            if (versionNumber != null)
            {
                if (st.Length > 0) st.Append(", ");
                st.Append("version#(").Append(versionNumber.Value).Append(")");
            }
            if (!String.IsNullOrEmpty(versionOther))
            {
                if (st.Length > 0) st.Append(", ");
                st.Append("versionOther(").Append(versionOther).Append(")");
            }
            if (!String.IsNullOrEmpty(path))
            {
                if (st.Length > 0) st.Append(", ");
                st.Append("path(").Append(path).Append(")");
            }
            if (!String.IsNullOrEmpty(exeFileName))
            {
                if (st.Length > 0) st.Append(", ");
                st.Append("exeFileName(").Append(exeFileName).Append(")");
            }
            if (!String.IsNullOrEmpty(exeFileExtension))
            {
                if (st.Length > 0) st.Append(", ");
                st.Append("exeFileExtension(").Append(exeFileExtension).Append(")");
            }
            if (!String.IsNullOrEmpty(serviceName))
            {
                if (st.Length > 0) st.Append(", ");
                st.Append("serviceName(").Append(serviceName).Append(")");
            }
            st.Append("]");
            return st.ToString();
        }
        #endregion

        #region ----- Copying, Equality and Comparers -----
        /// <summary>
        /// Sealed overload that always copies the id as a full copy (copyId true, partialClone
        /// false). A null source, or one that is not an ApplicationLocation, is ignored without
        /// error.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is ApplicationLocation)) return;
            Copy((ApplicationLocation)source, true, false);
        }

        /// <summary>
        /// Same type check as above, but the caller chooses copyId and partialClone. These are
        /// passed unchanged to the typed overload.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is ApplicationLocation)) return;
            Copy((ApplicationLocation)source, copyId, partialClone);
        }

        /// <summary>
        /// Assigns the ten fields of this class by reference, then lets BaseCopy handle the
        /// inherited members with the given copyId and partialClone. A null source leaves this
        /// object unchanged.
        /// </summary>
        public virtual void Copy(ApplicationLocation source, bool copyId, bool partialClone)
        {
            if (source == null) return;
            this.computerName = source.computerName;
            this.appType = source.appType;
            this.winAppType = source.winAppType;
            this.version = source.version;
            this.versionNumber = source.versionNumber;
            this.versionOther = source.versionOther;
            this.path = source.path;
            this.exeFileName = source.exeFileName;
            this.exeFileExtension = source.exeFileExtension;
            this.serviceName = source.serviceName;
            base.BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// The hash uses only the inherited members, so two objects that differ only in the ten
        /// fields below hash alike. That is allowed, because Equals still tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            return base.BaseGetHashCode();
        }

        /// <summary>
        /// Any non-ApplicationLocation argument, including null, compares unequal. Otherwise the
        /// typed overload decides.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null)
                return false;
            if (!(obj is ApplicationLocation))
                return false;
            return this.Equals((ApplicationLocation)obj);
        }

        /// <summary>
        /// Delegates to the static field-by-field comparison with this as the first argument.
        /// </summary>
        public bool Equals(ApplicationLocation other)
        {
            if (other == null)
                return false;
            return ApplicationLocation.Equals(this, other);
        }

        /// <summary>
        /// Two nulls are equal and one null is unequal. Otherwise the ten fields are compared in
        /// order and the first mismatch returns false. Only when all ten match does
        /// NORMETOObject.Equals decide on the inherited members. String fields use String.Equals,
        /// which is case-sensitive, unlike CompareComputerName. A null versionNumber equals only
        /// another null.
        /// </summary>
        public static bool Equals(ApplicationLocation a, ApplicationLocation b)
        {
            if (a == null && b == null) return true;
            else if (a == null && b != null || a != null && b == null) return false;
            else if (!String.Equals(a.computerName, b.computerName)) return false;
            else if (!Object.Equals(a.appType, b.appType)) return false;
            else if (!Object.Equals(a.winAppType, b.winAppType)) return false;
            else if (!String.Equals(a.version, b.version)) return false;
            else if (!Object.Equals(a.versionNumber, b.versionNumber)) return false;
            else if (!String.Equals(a.versionOther, b.versionOther)) return false;
            else if (!String.Equals(a.path, b.path)) return false;
            else if (!String.Equals(a.exeFileName, b.exeFileName)) return false;
            else if (!String.Equals(a.exeFileExtension, b.exeFileExtension)) return false;
            else if (!String.Equals(a.serviceName, b.serviceName)) return false;
            else return NORMETOObject.Equals(a, b);
        }

        /// <summary>
        /// Cached comparer instance, created on the first call to CompareComputerName and reused
        /// after that.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore] private static IComparer<ApplicationLocation> ComputerNameComparer = null;
        /// <summary>
        /// Returns the cached comparer, creating a ComparerClasses.CompareComputerName on the first
        /// call.
        /// </summary>
        public static IComparer<ApplicationLocation> CompareComputerName()
        {
            if (ComputerNameComparer == null) ComputerNameComparer = new ComparerClasses.CompareComputerName();
            return ComputerNameComparer;
        }
        #endregion

        /// <summary>
        /// Collection of ApplicationLocation rows from the Local database. Its select overloads
        /// fill the inherited list that addUpdateForThisApp reads.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<ApplicationLocation>
        {
            public ListContainer() : base(RensaFen.DatabaseLocation.Local) { }

            /// <summary>
            /// Selects every column of the rows matching the given computer name, appType and
            /// winAppType, ordered by version_number descending. The first entry of the resulting
            /// list therefore has the highest version number for that host and program kind.
            /// </summary>
            public bool select(String computerName, RensaFen.Application appType, RensaFen.WindowsApplicationType winAppType, ThreadWrapper bwWrap)
            {
                // Column collection of all columns, base and derived, built from a list returned
                // by ValneVo.getNewList rather than the shared static list itself.
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(ApplicationLocation.SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("computer_name"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
                // The enum arguments below are passed as int, the same form in which
                // getDerivedSqlValues writes them and setMemberFromSqlValue reads them back.
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, computerName)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("app_type"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("win_app_type"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)winAppType)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("version_number"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
                // Ordering condition rather than a filter: version_number, "desc". Without it the
                // first result would not reliably be the newest row.
                condColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn>(new SqlColumn[] { col }), "desc", 0));

                return this.sqlSelect(null, colColl, condColl, true, 1, false, bwWrap);
            }

            /// <summary>
            /// Same query as the overload above but with no computer name condition. The rows
            /// therefore span all computers, and the first has the highest version_number overall
            /// for that appType and winAppType.
            /// </summary>
            public bool select(RensaFen.Application appType, RensaFen.WindowsApplicationType winAppType, ThreadWrapper bwWrap)
            {
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(ApplicationLocation.SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("app_type"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("win_app_type"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)winAppType)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("version_number"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn>(new SqlColumn[] { col }), "desc", 0));

                return this.sqlSelect(null, colColl, condColl, true, 1, false, bwWrap);
            }
        }

        /// <summary>
        /// Holder for the IComparer implementations, reached through CompareComputerName above.
        /// </summary>
        public class ComparerClasses
        {
            /// <summary>
            /// Orders rows by computerName without regard to case.
            /// </summary>
            public class CompareComputerName : IComparer<ApplicationLocation>
            {
                public int Compare(ApplicationLocation a, ApplicationLocation b)
                {
                    return ApplicationLocation.ComparerClasses.CompareComputerName.CompareStatic(a, b);
                }

                /// <summary>
                /// Delegates to NORMETOString.CompareIgnoreCase. Both a and b must be non-null,
                /// because their computerName fields are read directly.
                /// </summary>
                public static int CompareStatic(ApplicationLocation a, ApplicationLocation b)
                {
                    return NORMETOString.CompareIgnoreCase().Compare(a.computerName, b.computerName);
                }
            }
        }

        /// <summary>
        /// Sets one field from a column read back from the database, matched by column name.
        /// Unknown names, including the base columns, go to setBaseMemberFromSqlValue. String
        /// columns are cast directly, so a non-string non-null value throws InvalidCastException.
        /// version_number must hold a boxed long or null.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "computer_name": this.computerName = (String)colVal.value; break;
                // A null or non-int value falls back to RensaFen.Application.None rather than
                // throwing. For example, a value boxed as long ends up as None.
                case "app_type": this.appType = (colVal.value != null && colVal.value is int ? (RensaFen.Application)(int)colVal.value : RensaFen.Application.None); break;
                // Same int check as app_type, with RensaFen.WindowsApplicationType.Application as
                // the fallback.
                case "win_app_type": this.winAppType = (colVal.value != null && colVal.value is int ? (RensaFen.WindowsApplicationType)(int)colVal.value : RensaFen.WindowsApplicationType.Application); break;
                case "path": this.path = (String)colVal.value; break;
                case "version": this.version = (String)colVal.value; break;
                case "version_number": this.versionNumber = (long?)colVal.value; break;
                case "version_other": this.versionOther = (String)colVal.value; break;
                case "exe_file_name": this.exeFileName = (String)colVal.value; break;
                case "exe_file_extension": this.exeFileExtension = (String)colVal.value; break;
                case "service_name": this.serviceName = (String)colVal.value; break;
                default: this.setBaseMemberFromSqlValue(col, colVal); break;
            }
        }

        /// <summary>
        /// Adds the ten derived values to queryCondColl for Insert, for Update, and for Select when
        /// idNotIncluded is true. For Delete, or a Select that includes the id, nothing is added. A
        /// null queryCondColl is replaced by a new collection through the ref parameter, even when
        /// nothing is added.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                // Each value is paired with the column found by name in the shared list. The ten
                // lookups mirror, one for one, the columns added in SqlColumnListStatic.
                SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("computer_name"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.computerName)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("app_type"), this.SqlColumnList, SqlColumn.CompareName());
                // Enums are written as int, matching the Int32 column types and the int casts in
                // setMemberFromSqlValue.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.appType)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("win_app_type"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.winAppType)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("version"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.version)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("version_number"), this.SqlColumnList, SqlColumn.CompareName());
                // A null versionNumber is passed as is, the same way as the string fields.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.versionNumber)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("version_other"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.versionOther)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("path"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.path)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("exe_file_name"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.exeFileName)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("exe_file_extension"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.exeFileExtension)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("service_name"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.serviceName)));
            }
        }

        /// <summary>
        /// Describes how to look this row up by content. It replaces colColl with a collection
        /// holding only the id column, and replaces condColl with equality conditions on all ten
        /// derived fields. Both ref arguments are overwritten, and nothing the caller passed in is
        /// kept.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            colColl = new SqlColumnCollection();
            SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(col);
            condColl = new SqlQueryConditionCollection();
            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("computer_name"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.computerName)));
            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("app_type"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.appType)));
            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("win_app_type"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.winAppType)));
            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("version"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.version)));
            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("version_number"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.versionNumber)));
            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("version_other"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.versionOther)));
            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("path"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.path)));
            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("exe_file_name"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.exeFileName)));
            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("exe_file_extension"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.exeFileExtension)));
            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("service_name"), ApplicationLocation.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.serviceName)));
        }

        #region ----- Task -----
        public enum ActionType
        {
            Add, Delete
        }

        /// <summary>
        /// Registers or refreshes this program's row. By default async is false, and there is no
        /// completion callback. useThread is passed as true and the task type is UpdateForThisApp.
        /// Results and errors end up on the TaskData, which this method does not return.
        /// </summary>
        public static void updateAppLoc(bool async = false)
        {
            Task.TaskData td = new Task.TaskData(Task.addUpdateForThisApp, null, async, true, Task.TaskType.UpdateForThisApp);
            Task task = new Task();
            task.runTask(td);
        }

        /// <summary>
        /// Task that carries the addUpdateForThisApp action. updateAppLoc creates it and calls
        /// runTask with a TaskData.
        /// </summary>
        public class Task : NORMETOTask
        {
            public enum TaskType
            {
                UpdateForThisApp
            }

            /// <summary>
            /// Task data that adds the TaskType to the base NORMETOTaskData. The base is built with
            /// fixed values, so only the action, callback, useThread, async and task type vary per
            /// call.
            /// </summary>
            public class TaskData : NORMETOTaskData
            {
                TaskType task;
                public TaskType TaskProp
                {
                    get { return task; }
                }

                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async, bool useThread, TaskType task) :
                    base(taskAction, taskCompleted, null, false, useThread, false, null, false)
                {
                    // async is assigned after the base constructor runs, so this value replaces
                    // whatever the base constructor left there.
                    this.async = async;
                    this.task = task;
                }
            }

            /// <summary>
            /// Task action for the running program. It queries by host name and program kind, then
            /// inserts or updates the row. It sets td.Success and appends any error messages to
            /// td.errorTracker, also printing them to the log in dark red.
            /// </summary>
            public static void addUpdateForThisApp(NORMETOTaskData data)
            {
                // Any argument that is not a TaskData, including null, throws a plain Exception
                // before any database work.
                if (data == null || !(data is TaskData)) throw new Exception();
                TaskData td = (TaskData)data;
                // Success starts true, and each failing branch below sets it false. It stays true
                // when an existing row needs no change.
                td.Success = true;
                StringBuilder st = null;

                ApplicationLocation.ListContainer appLocCon = new ApplicationLocation.ListContainer();

                RensaFen.ApplicationInfo appInfo = RensaFen.getAppInfo();

                // Selects by this host name, application type and Windows application type,
                // ordered by version descending. On an exception the message and any inner
                // exception message are logged, followed by a second generic "Failed" line, and
                // the method returns without inserting or updating.
                try { appLocCon.select(NORMETOAdmin.getHostName(false), appInfo.ApplicationProp, appInfo.WindowsApplicationTypeProp, null); }
                catch (Exception exc)
                {
                    td.Success = false;
                    st = new StringBuilder();
                    st.Append("ApplicationLocation.Process.addUpdateForThisApp(): ERROR - Failed to select ApplicationLocation, Exception: ").Append(exc.Message);
                    if (exc.InnerException != null) st.Append(", InnerException: ").Append(exc.InnerException.Message);
                    NORMETOLog.printToLog(st.ToString(), Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref td.errorTracker, st.ToString());
                    st = new StringBuilder();
                    st.Append("ApplicationLocation.Process.addUpdateForThisApp(): ERROR - Failed");
                    NORMETOLog.printToLog(st.ToString(), Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref td.errorTracker, st.ToString());
                    return;
                }

                ApplicationLocation appLoc = null;
                // No matching row was returned, so a new row is filled in from the running program
                // and inserted.
                if (!NORMETOObjectListContainer_Base<ApplicationLocation>.NotNullOrEmpty(appLocCon))
                {
                    appLoc = new ApplicationLocation();
                    appLoc.computerName = NORMETOAdmin.getHostName();
                    appLoc.appType = appInfo.ApplicationProp;
                    appLoc.winAppType = appInfo.WindowsApplicationTypeProp;
                    appLoc.version = appInfo.Version;
                    // versionNumber is copied from the running program's info, using its Value.
                    appLoc.versionNumber = appInfo.VersionNumber.Value;
                    // versionOther is filled only for NORMETO_Admin and stays null for other
                    // program kinds.
                    if (appInfo.ApplicationProp.Equals(RensaFen.Application.GarteLix)) appLoc.versionOther = NORMETOAdmin.version;
                    // The full executable path is built from the app domain base directory and
                    // friendly name. For example, base "C:\Apps\Tool\" with "Tool.exe" gives path
                    // "C:\Apps\Tool", exeFileName "Tool" and exeFileExtension ".exe".
                    String appPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.FriendlyName);
                    appLoc.path = Path.GetDirectoryName(appPath);
                    appLoc.exeFileName = Path.GetFileNameWithoutExtension(appPath);
                    appLoc.exeFileExtension = Path.GetExtension(appPath);
                    // serviceName is set only when the program runs as a Windows service. For
                    // other program types it stays null.
                    if (appInfo.WindowsApplicationTypeProp.Equals(RensaFen.WindowsApplicationType.Service)) appLoc.serviceName = NORMETOWindowsService.GetThisServiceName();

                    try
                    {
                        // sqlInsert can report failure either by returning false or by throwing.
                        // Both paths below set Success false and log.
                        td.Success = appLoc.sqlInsert<ApplicationLocation>();
                        if (!td.Success)
                        {
                            st = new StringBuilder();
                            st.Append("ApplicationLocation.Process.addUpdateForThisApp(): ERROR - Failed to insert ApplicationLocation");
                            NORMETOLog.printToLog(st.ToString(), Color.DarkRed);
                            NORMETOErrorTracker.addStr(ref td.errorTracker, st.ToString());
                        }
                    }
                    catch (Exception exc)
                    {
                        td.Success = false;
                        st = new StringBuilder();
                        st.Append("ApplicationLocation.Process.addUpdateForThisApp(): ERROR - Failed to insert ApplicationLocation, Exception: ").Append(exc.Message);
                        if (exc.InnerException != null) st.Append(", InnerException: ").Append(exc.InnerException.Message);
                        NORMETOLog.printToLog(st.ToString(), Color.DarkRed);
                        NORMETOErrorTracker.addStr(ref td.errorTracker, st.ToString());
                    }
                }
                else
                {
                    // Because select orders by version_number descending, the first entry is the
                    // stored row with the highest version.
                    appLoc = appLocCon.list[0];
                    // Writes only when the running program is newer. For example, stored 1020 and
                    // running 1030 triggers an update. Stored 1030 and running 1020, or equal
                    // numbers, writes nothing and leaves Success true. The path, exe and service
                    // fields are not refreshed in this branch.
                    if (appLoc.versionNumber.Value < appInfo.VersionNumber.Value)
                    {
                        appLoc.version = appInfo.Version;
                        appLoc.versionNumber = appInfo.VersionNumber.Value;
                        // versionOther is refreshed only for NORMETO_Admin. Other kinds keep the
                        // stored value.
                        if (appInfo.ApplicationProp.Equals(RensaFen.Application.GarteLix)) appLoc.versionOther = NORMETOAdmin.version;

                        try
                        {
                            // Like sqlInsert above, a false return and a thrown exception are
                            // handled separately, and both leave Success false with a logged
                            // message.
                            td.Success = appLoc.sqlUpdate<ApplicationLocation>(false);
                            if (!td.Success)
                            {
                                st = new StringBuilder();
                                st.Append("ApplicationLocation.Process.addUpdateForThisApp(): ERROR - Failed to update ApplicationLocation");
                                NORMETOLog.printToLog(st.ToString(), Color.DarkRed);
                                NORMETOErrorTracker.addStr(ref td.errorTracker, st.ToString());
                            }
                        }
                        catch (Exception exc)
                        {
                            td.Success = false;
                            st = new StringBuilder();
                            st.Append("ApplicationLocation.Process.addUpdateForThisApp(): ERROR - Failed to update ApplicationLocation, Exception: ").Append(exc.Message);
                            if (exc.InnerException != null) st.Append(", InnerException: ").Append(exc.InnerException.Message);
                            NORMETOLog.printToLog(st.ToString(), Color.DarkRed);
                            NORMETOErrorTracker.addStr(ref td.errorTracker, st.ToString());
                        }
                    }
                }

                // After a failed insert or update, a generic "Failed" line follows the specific
                // message. A select failure has already returned above with its own pair of lines.
                if (!td.Success)
                {
                    st = new StringBuilder();
                    st.Append("ApplicationLocation.Process.addUpdateForThisApp(): ERROR - Failed");
                    NORMETOLog.printToLog(st.ToString(), Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref td.errorTracker, st.ToString());
                }
            }
        }
        #endregion
    }
}
