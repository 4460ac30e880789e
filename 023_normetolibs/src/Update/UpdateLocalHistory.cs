/*
 * Maps one row of the update_local_history table to an object that records an application update
 * attempt on one computer: its app type, version, state flags and links to web-side records. The
 * object plugs into the NORMETOObject framework. A lazily built, name-sorted column list drives
 * every lookup, setMemberFromSqlValue fills fields as a row is read, and getDerivedSqlValues and
 * getSqlSelectIdColumnInfo turn fields back into column/value conditions for insert, update and id
 * lookup. The nested ObjectSqlHandler flips pre_uninstall for one app and computer. The nested
 * ListContainer loads filtered lists, or the row with the highest version_number or id for one app
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using normeto.libs.Kno2;
using normeto.opti.utilities;

namespace normeto.libs.Update {
    /// <summary>
    /// Equality, copying and the SQL mapping below all enumerate the same fields, so adding a field
    /// means touching Copy, Equals, the column list, setMemberFromSqlValue and the getters
    /// together, or rows will silently drop or mismatch it.
    /// </summary>
    [Serializable]
    public class UpdateLocalHistory : NORMETOObject {

        /// <summary>
        /// Every data field is marked XmlIgnore, so XML serialization of this object writes none of
        /// them; persistence goes through the SQL column mapping instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string computerName;
        [System.Xml.Serialization.XmlIgnore]
        public long? webTableNumber;
        [System.Xml.Serialization.XmlIgnore]
        public long? webId;
        [System.Xml.Serialization.XmlIgnore]
        public long? webInfoTableNumber;
        [System.Xml.Serialization.XmlIgnore]
        public long? webInfoId;
        /// <summary>
        /// Not nullable, so it always reaches ToString, comparisons and SQL conditions; an object
        /// that was never set carries the enum's default value rather than null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public RensaFen.Application appType;
        [System.Xml.Serialization.XmlIgnore]
        public bool? complete;
        [System.Xml.Serialization.XmlIgnore]
        public string version;
        [System.Xml.Serialization.XmlIgnore]
        public long? versionNumber;
        [System.Xml.Serialization.XmlIgnore]
        public string versionOther;
        [System.Xml.Serialization.XmlIgnore]
        public bool? error;
        [System.Xml.Serialization.XmlIgnore]
        public string errorLog;
        [System.Xml.Serialization.XmlIgnore]
        public bool? preUninstall;
        /// <summary>
        /// Nullable here, but the SQL condition builders read actionType.Value, so it must be set
        /// before an insert, update or id lookup or those calls throw InvalidOperationException.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public UpdateWebHistory.ActionType? actionType;
        [System.Xml.Serialization.XmlIgnore]
        public bool? failedUpdatingWeb;

        public UpdateLocalHistory() : base() { }
        /// <summary>
        /// Produces a one-line debug string of the type name followed by the set fields in
        /// brackets, for example with id 5, sourceTableNumber 12 and web 3-7:
        /// "normeto.libs.Update.UpdateLocalHistory[id(12-5), web(3-7), appType(...)]";
        /// computerName, errorLog, preUninstall and actionType are never included.
        /// </summary>
        public override string ToString() {
            // The builder is seeded with the declaring type's full name, which means sb.Length is
            // already above zero before any field is appended.
            StringBuilder sb = new StringBuilder(MethodBase.GetCurrentMethod().DeclaringType.ToString());
            sb.Append("[");
            //Add underlying generic NORMETOObject data
            if (this.id.HasValue) sb.Append("id(").Append(this.sourceTableNumber).Append("-").Append(this.id.Value.ToString()).Append(")");
            // A web pair is shown only when both its table number and id are set; a half-filled
            // pair is left out entirely rather than printed with a blank.
            if (this.webTableNumber.HasValue && this.webId.HasValue) {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append("web(").Append(this.webTableNumber.Value).Append("-").Append(this.webId.Value).Append(")");
            }            
            if (this.webInfoTableNumber.HasValue && this.webInfoId.HasValue) {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append("webInfo(").Append(this.webInfoTableNumber.Value).Append("-").Append(this.webInfoId.Value).Append(")");
            }
            // appType has no null state, so it is appended unconditionally, unlike the nullable
            // fields around it.
            if (sb.Length > 0) sb.Append(", ");
            sb.Append("appType(").Append(this.appType).Append(")");
            if (this.complete.HasValue) {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append("complete(").Append(this.complete.Value).Append(")");
            }
            // Both null and empty strings are skipped for version and versionOther, so the output
            // cannot tell these two cases apart.
            if (!string.IsNullOrEmpty(version)) {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append("version(").Append(version).Append(")");
            }
            if (this.versionNumber.HasValue) {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append("version#(").Append(versionNumber.Value).Append(")");
            }
            if (!string.IsNullOrEmpty(versionOther)) {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append("versionOther(").Append(versionOther).Append(")");
            }
            if (this.error.HasValue) {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append("error(").Append(this.error.Value).Append(")");
            }
            if (this.failedUpdatingWeb.HasValue) {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append("failedUpdatingWeb(").Append(this.failedUpdatingWeb.Value).Append(")");
            }
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Sealed entry point for the untyped base copy: it treats a full copy as including the id
        /// and not being a partial clone. A null source or one of another type is ignored without
        /// an error and leaves this object unchanged.
        /// </summary>
        public sealed override void Copy(NORMETOObject source) {
            if (source == null || !(source is UpdateLocalHistory)) return;
            this.Copy((UpdateLocalHistory)source, true, false);
        }
        /// <summary>
        /// Same type guard as above, but passes the caller's copyId and partialClone flags through
        /// to the typed overload.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone) {
            if (source == null || !(source is UpdateLocalHistory)) return;
            this.Copy((UpdateLocalHistory)source, copyId, partialClone);
        }
        /// <summary>
        /// Assigns every field of this class, including the ones ToString and the SQL lookups leave
        /// out, and then hands the shared base data to BaseCopy, which receives the id and clone
        /// flags. Strings are reference types and the rest are value types or nullables, so no
        /// field ends up shared in a mutable way.
        /// </summary>
        public virtual void Copy(UpdateLocalHistory source, bool copyId, bool partialClone) {
            if (source == null) return;

            //Copy data only relevant to this class
            this.computerName = source.computerName;
            this.webTableNumber = source.webTableNumber;
            this.webId = source.webId;
            this.webInfoTableNumber = source.webInfoTableNumber;
            this.webInfoId = source.webInfoId;
            this.appType = source.appType;
            this.complete = source.complete;
            this.version = source.version;
            this.versionNumber = source.versionNumber;
            this.versionOther = source.versionOther;
            this.error = source.error;
            this.errorLog = source.errorLog;
            this.preUninstall = source.preUninstall;
            this.actionType = source.actionType;
            this.failedUpdatingWeb = source.failedUpdatingWeb;

            //Copy data relevant to all classes
            this.BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// The hash is taken from base data alone, so two objects that differ only in this class's
        /// fields hash the same; that is allowed, because Equals is at least as strict.
        /// </summary>
        public override int GetHashCode() {
            return this.BaseGetHashCode();
        }
        /// <summary>
        /// Rejects null and foreign types up front so the typed overload can assume a real
        /// UpdateLocalHistory.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj == null) return false;
            else if (!(obj is UpdateLocalHistory)) return false;
            else return this.Equals((UpdateLocalHistory)obj);
        }
        public bool Equals(UpdateLocalHistory other) {
            if (other == null) return false;
            else return UpdateLocalHistory.Equals(this, other);
        }
        /// <summary>
        /// Compares every field of this class in turn and returns false at the first difference;
        /// only when all match does it defer to NORMETOObject.Equals for the base data.
        /// object.Equals on nullables treats two nulls as equal and null against a value as
        /// different, and string.Equals is ordinal and case-sensitive, so "1.0" and "1.0 " differ.
        /// </summary>
        public static bool Equals(UpdateLocalHistory a, UpdateLocalHistory b) {
            if (a == null && b == null) return true;
            else if (a == null && b != null || a != null && b == null) return false;
            else if (!string.Equals(a.computerName, b.computerName)) return false;
            else if (!object.Equals(a.webTableNumber, b.webTableNumber)) return false;
            else if (!object.Equals(a.webId, b.webId)) return false;
            else if (!object.Equals(a.webInfoTableNumber, b.webInfoTableNumber)) return false;
            else if (!object.Equals(a.webInfoId, b.webInfoId)) return false;
            else if (!object.Equals(a.appType, b.appType)) return false;
            else if (!object.Equals(a.complete, b.complete)) return false;
            else if (!string.Equals(a.version, b.version)) return false;
            else if (!object.Equals(a.versionNumber, b.versionNumber)) return false;
            else if (!string.Equals(a.versionOther, b.versionOther)) return false;
            else if (!object.Equals(a.error, b.error)) return false;
            else if (!string.Equals(a.errorLog, b.errorLog)) return false;
            else if (!object.Equals(a.preUninstall, b.preUninstall)) return false;
            else if (!object.Equals(a.actionType, b.actionType)) return false;
            else if (!object.Equals(a.failedUpdatingWeb, b.failedUpdatingWeb)) return false;
            else return NORMETOObject.Equals(a, b);

        }

        //Static and Overridden Members
        public override string TableName {
            // Table name the framework uses for every query built from this type; it must match
            // the database and the column names listed below.
            get { return "update_local_history"; }
        }

        /// <summary>
        /// Guards one-time construction of the shared column list; the list is filled completely
        /// before this flag is set to true.
        /// </summary>
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        /// <summary>
        /// Builds the column list once per process, using a double-checked lock so concurrent first
        /// callers do not each build and sort their own list. It holds the base columns plus this
        /// class's columns, sorted by name, and every lookup in this file searches it with
        /// SqlColumn.CompareName. Each name string here must match the database column and the case
        /// labels in setMemberFromSqlValue exactly.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic {
            get {
                // The fast path skips the lock once initialization has finished; the second check
                // inside the lock stops a thread that was waiting from rebuilding the list after
                // another thread has finished it.
                if (!UpdateLocalHistory.sqlColumnList_isInit) {
                    lock (UpdateLocalHistory.sqlColumnList_lockObj) {
                        if (!UpdateLocalHistory.sqlColumnList_isInit) {
                            //Instantiate sql column list
                            sqlColumnList = new List<SqlColumn>();

                            //Add generic columns from NORMETOObject class
                            sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);

                            //Add columns unique to this class
                            sqlColumnList.AddRange(new List<SqlColumn>() {
                                { new SqlColumn("computer_name", SqlColumn.DataType.String) },
                                { new SqlColumn("web_table_number", SqlColumn.DataType.Int64) },
                                { new SqlColumn("web_id", SqlColumn.DataType.Int64) },
                                { new SqlColumn("web_info_table_number", SqlColumn.DataType.Int64) },
                                { new SqlColumn("web_info_id", SqlColumn.DataType.Int64) },
                                { new SqlColumn("app_type", SqlColumn.DataType.Int32) },
                                { new SqlColumn("complete", SqlColumn.DataType.Bool) },
                                { new SqlColumn("version", SqlColumn.DataType.String) },
                                { new SqlColumn("version_number", SqlColumn.DataType.Int64) },
                                { new SqlColumn("version_other", SqlColumn.DataType.String) },
                                { new SqlColumn("error", SqlColumn.DataType.Bool) },
                                { new SqlColumn("error_log", SqlColumn.DataType.String) },
                                { new SqlColumn("pre_uninstall", SqlColumn.DataType.Bool) },
                                { new SqlColumn("action_type", SqlColumn.DataType.Int32) },
                                { new SqlColumn("failed_updating_web", SqlColumn.DataType.Bool) },

                            });

                            //Sort the list by name
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                            //Set init condition
                            UpdateLocalHistory.sqlColumnList_isInit = true;
                        }
                    }
                }
                // Every caller gets the same list instance, so code that changes it would change
                // the mapping for all objects of this type.
                return sqlColumnList;
            }
        }
        /// <summary>
        /// The instance property only forwards to the static list so that framework code working
        /// with a base reference finds this class's columns.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] 
        public override List<SqlColumn> SqlColumnList {
            get { return UpdateLocalHistory.SqlColumnListStatic; }
        }
        /// <summary>
        /// Called once per column as a row is read. Each case casts the boxed database value to the
        /// field's nullable type, so a null column becomes a null field. Column names not listed
        /// here fall through to the base mapping.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal) {
            switch (col.name) {
                case "computer_name": this.computerName = (string)colVal.value; break;
                case "web_table_number": this.webTableNumber = (long?)colVal.value; break;
                case "web_id": this.webId = (long?)colVal.value; break;
                case "web_info_id": this.webInfoId = (long?)colVal.value; break;
                case "web_info_table_number": this.webInfoTableNumber = (long?)colVal.value; break;
                // This cast unboxes straight to int, so unlike the nullable fields, app_type needs
                // a non-null Int32 value from the row.
                case "app_type": this.appType = (RensaFen.Application)(int)colVal.value; break;
                case "complete": this.complete = (bool?)colVal.value; break;
                case "version":  this.version =(string)colVal.value; break;
                case "version_number": this.versionNumber = (long?)colVal.value; break;
                case "version_other": this.versionOther = (string)colVal.value; break;
                case "error": this.error = (bool?)colVal.value; break;
                case "error_log": this.errorLog = (string)colVal.value; break;
                case "pre_uninstall": this.preUninstall = (bool?) colVal.value; break;
                // Stored as the enum's Int32 value; a null or non-Int32 value falls back to
                // ActionType.None instead of throwing, so the field is never left null after
                // reading this column.
                case "action_type":
                    if (colVal.value != null && colVal.value is Int32) this.actionType = (UpdateWebHistory.ActionType)(Int32)colVal.value;
                    else this.actionType = UpdateWebHistory.ActionType.None;
                    break;
                case "failed_updating_web": break;

                // Base columns such as id and the insert guid are handled by the shared base
                // mapping.
                default: this.setBaseMemberFromSqlValue(col, colVal); break;
            }
        }

        /// <summary>
        /// Adds this class's columns and values to queryCondColl for the given action. A select
        /// without an id, an insert and an update all get the identifying fields; only inserts and
        /// updates also get complete and error_log. A select that includes the id gets nothing from
        /// this method. pre_uninstall is never written here; it changes only through the
        /// ObjectSqlHandler methods.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded) {
            // Creates the collection when the caller passes null, and the ref parameter returns it
            // to the caller.
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            //Identifying values (for Select without id, Insert, and Update)
            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
                // Each column is looked up by name in the sorted list so the condition carries the
                // declared data type. A null field is passed as a null value, so the column still
                // appears in the conditions.
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, computerName)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("web_table_number"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, webTableNumber)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("web_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, webId)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("web_info_table_number"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, webInfoTableNumber)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("web_info_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, webInfoId)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), SqlColumnList, SqlColumn.CompareName());
                // app_type is stored as the enum's Int32 value, matching the Int32 column declared
                // in the column list. Renumbering RensaFen.Application would change the
                // meaning of rows already stored.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, version)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_number"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, versionNumber)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_other"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, versionOther)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("error"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, error)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("action_type"), SqlColumnList, SqlColumn.CompareName());
                // actionType.Value is read directly, so a null actionType makes this call throw
                // instead of writing a null column.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)actionType.Value)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("failed_updating_web"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, failedUpdatingWeb)));

            }
            //Non Key Values (for Insert and Update)
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
                // complete and error_log are only written, not matched, so a select by content
                // finds the same row whether or not the attempt has finished or logged an error.
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.complete)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("error_log"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.errorLog)));
            }

        }

        /// <summary>
        /// Builds what the framework needs to find the id of a row just inserted: the output column
        /// is id alone, and the conditions are the identifying fields plus the base insert guid.
        /// Both collections are replaced, not appended to, whatever the caller passed in. complete,
        /// error_log, pre_uninstall and failed_updating_web are not part of the match.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl) {
            colColl = new SqlColumnCollection();
            SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(col);

            condColl = new SqlQueryConditionCollection();
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, computerName)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("web_table_number"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, webTableNumber)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("web_id"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, webId)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("web_info_table_number"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, webInfoTableNumber)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("web_info_id"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, webInfoId)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, version)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_number"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, versionNumber)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_other"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, versionOther)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("error"), SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, error)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("action_type"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)actionType.Value)));
            // The insert guid is included so that two rows with identical identifying fields can
            // still be told apart when the id is read back.
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.sqlInsertGuid)));
        }

        /// <summary>
        /// Issues bulk updates of pre_uninstall across rows, outside the load-edit-save cycle of a
        /// single object.
        /// </summary>
        public class ObjectSqlHandler : NORMETOObjectSqlHandler<UpdateLocalHistory> {
            public ObjectSqlHandler() : base() { }
            /// <summary>
            /// Sets pre_uninstall to true for every row of the given app type whose computer_name
            /// equals the argument or is null, and whose pre_uninstall is false or null. Rows
            /// already true are left as they are. The result is whatever the base update call
            /// reports.
            /// </summary>
            public bool update_preUninstall_true(RensaFen.Application appType, string computerName) {
                SqlQueryConditionCollection queryCondColl4Set = new SqlQueryConditionCollection();
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_uninstall"), SqlColumnListStatic, SqlColumn.CompareName());
                queryCondColl4Set.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));

                // The WHERE collection joins its conditions with And. The two-number lists tag the
                // computer_name tests with 0 and the pre_uninstall tests with 1, and each tagged
                // pair is built with an Or between its members.
                SqlQueryConditionCollection queryCondColl4Where = new SqlQueryConditionCollection();
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), SqlColumnListStatic, SqlColumn.CompareName());
                queryCondColl4Where.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), SqlColumnListStatic, SqlColumn.CompareName());
                // With computer name "PC1", this pair matches rows for "PC1" and rows where no
                // computer was recorded, so rows with no computer recorded are flagged as well.
                queryCondColl4Where.setColumn(new SqlQueryCondition(new SqlColumnValue(col, computerName),
                                                                     SqlQueryCondition.Operator.EqualTo,
                                                                     SqlQueryCondition.ConjunctionOperator.Or),
                                               SqlQueryCondition.ConjunctionOperator.And,
                                               new List<int?>() { 0, 1 });
                // Is with a null value is used here because an equality test does not match NULL
                // in SQL.
                queryCondColl4Where.setColumn(new SqlQueryCondition(new SqlColumnValue(col, null),
                                                                     SqlQueryCondition.Operator.Is,
                                                                     SqlQueryCondition.ConjunctionOperator.Or),
                                               SqlQueryCondition.ConjunctionOperator.And,
                                               new List<int?>() { 0, 2 });
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_uninstall"), SqlColumnListStatic, SqlColumn.CompareName());
                // The pre_uninstall pair also accepts NULL, so rows that never had the flag
                // written count as false.
                queryCondColl4Where.setColumn(new SqlQueryCondition(new SqlColumnValue(col, false),
                                                                     SqlQueryCondition.Operator.EqualTo,
                                                                     SqlQueryCondition.ConjunctionOperator.Or),
                                               SqlQueryCondition.ConjunctionOperator.And,
                                               new List<int?>() { 1, 1 });
                queryCondColl4Where.setColumn(new SqlQueryCondition(new SqlColumnValue(col, null),
                                                                     SqlQueryCondition.Operator.Is,
                                                                     SqlQueryCondition.ConjunctionOperator.Or),
                                               SqlQueryCondition.ConjunctionOperator.And,
                                               new List<int?>() { 1, 2 });
                

                // The first argument is passed as null; SET and WHERE come only from the two
                // collections built above.
                return this.update(null, queryCondColl4Set, queryCondColl4Where);

            }
            /// <summary>
            /// Reverses the flag, but only on rows for this app type whose computer_name equals the
            /// argument and whose pre_uninstall is exactly true. With plain equality there is no
            /// null branch, so rows that the true variant flagged with a null computer_name are not
            /// reset here.
            /// </summary>
            public bool update_preUninstall_false(RensaFen.Application appType, string computerName) {
                SqlQueryConditionCollection queryCondColl4Set = new SqlQueryConditionCollection();
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_uninstall"), SqlColumnListStatic, SqlColumn.CompareName());
                queryCondColl4Set.setColumn(new SqlQueryCondition(new SqlColumnValue(col, false)));

                SqlQueryConditionCollection queryCondColl4Where = new SqlQueryConditionCollection();
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), SqlColumnListStatic, SqlColumn.CompareName());
                queryCondColl4Where.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), SqlColumnListStatic, SqlColumn.CompareName());
                // A null computerName argument goes in as an equality against null, which matches
                // no rows in SQL.
                queryCondColl4Where.setColumn(new SqlQueryCondition(new SqlColumnValue(col, computerName)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_uninstall"), SqlColumnListStatic, SqlColumn.CompareName());
                queryCondColl4Where.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));


                return this.update(null, queryCondColl4Set, queryCondColl4Where);

            }
        }

        /// <summary>
        /// Loads lists of UpdateLocalHistory rows into the container through the base sqlSelect,
        /// always reading every column in the static list.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<UpdateLocalHistory> {
            public ListContainer() : base() { }
            /// <summary>
            /// Adds an equality condition only for each argument that has a value; every null
            /// argument leaves that column unfiltered, so passing all nulls selects the whole
            /// table. A version of "" is not null, so it still filters, for rows whose version is
            /// empty.
            /// </summary>
            public bool select(Int64? id,
                                 Int64? webTableNumber,
                                 Int64? webId,
                                 Int64? webInfoTableNumber,
                                 Int64? webInfoId,
                                 RensaFen.Application? appType,
                                 Boolean? complete,
                                 String version,
                                 Int64? versionNumber,
                                 ThreadWrapper bwWrap) {

                //Instantiate list of all columns for this object
                SqlColumnCollection cols = new SqlColumnCollection(ValneVo.getNewList(UpdateLocalHistory.SqlColumnListStatic));
                // The columns are copied into a new list via ValneVo.getNewList, which keeps the
                // query from holding the shared static list.
                SqlQueryConditionCollection conds = new SqlQueryConditionCollection();
                SqlColumn col = null;
                if (id.HasValue) {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), UpdateLocalHistory.SqlColumnListStatic, SqlColumn.CompareName());
                    conds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, id.Value)));
                }
                if (webTableNumber.HasValue) {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("web_table_number"), UpdateLocalHistory.SqlColumnListStatic, SqlColumn.CompareName());
                    conds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, webTableNumber.Value)));
                }
                if (webId.HasValue) {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("web_id"), UpdateLocalHistory.SqlColumnListStatic, SqlColumn.CompareName());
                    conds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, webId.Value)));
                }
                if (webInfoTableNumber.HasValue) {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("web_info_table_number"), UpdateLocalHistory.SqlColumnListStatic, SqlColumn.CompareName());
                    conds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, webInfoTableNumber.Value)));
                }
                if (webInfoId.HasValue) {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("web_info_id"), UpdateLocalHistory.SqlColumnListStatic, SqlColumn.CompareName());
                    conds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, webInfoId.Value)));
                }
                if (appType.HasValue) {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), UpdateLocalHistory.SqlColumnListStatic, SqlColumn.CompareName());
                    conds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType.Value)));
                }
                if (complete.HasValue) {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), UpdateLocalHistory.SqlColumnListStatic, SqlColumn.CompareName());
                    conds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, complete.Value)));
                }
                // version is a reference type, so the test is for null rather than HasValue.
                if (version != null) {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version"), UpdateLocalHistory.SqlColumnListStatic, SqlColumn.CompareName());
                    conds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, version)));
                }
                if (versionNumber.HasValue) {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_number"), UpdateLocalHistory.SqlColumnListStatic, SqlColumn.CompareName());
                    conds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, versionNumber.Value)));
                }
                // The conditions are combined by the base select, and the bool result is returned
                // unchanged.
                return this.sqlSelect(null, cols, conds, false, bwWrap);
            }


            /// <summary>
            /// Filters on app type and orders by version_number descending, so the row with the
            /// highest version number for that app comes first. The true and 1 arguments are what
            /// set this sqlSelect call apart from the filtered select above.
            /// </summary>
            public bool select(RensaFen.Application appType, ThreadWrapper bwWrap) {

                //Instantiate list of all columns for this object
                SqlColumnCollection cols = new SqlColumnCollection(ValneVo.getNewList(UpdateLocalHistory.SqlColumnListStatic));
                SqlQueryConditionCollection conds = new SqlQueryConditionCollection();
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), UpdateLocalHistory.SqlColumnListStatic, SqlColumn.CompareName());
                conds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_number"), UpdateLocalHistory.SqlColumnListStatic, SqlColumn.CompareName());
                // An OrderBy parameter is carried inside the condition collection rather than
                // passed as a separate argument.
                conds.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn>() { col }, "desc"));

                // Rows with equal version numbers have no tie-break here, so which of them comes
                // first is left to the database.
                return this.sqlSelect(null, cols, conds, true, 1, false, bwWrap);
            }


            /// <summary>
            /// Same shape as the app-type select above, but ordered by id descending, so the row
            /// with the highest id for the app type comes first, whatever its version number.
            /// </summary>
            public bool select_lastForAppType(RensaFen.Application appType, ThreadWrapper bwWrap) {

                //Instantiate list of all columns for this object
                SqlColumnCollection cols = new SqlColumnCollection(ValneVo.getNewList(UpdateLocalHistory.SqlColumnListStatic));
                SqlQueryConditionCollection conds = new SqlQueryConditionCollection();
                SqlColumn col = null;
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), UpdateLocalHistory.SqlColumnListStatic, SqlColumn.CompareName());
                conds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), UpdateLocalHistory.SqlColumnListStatic, SqlColumn.CompareName());
                // Only the id column sets the order, so two rows cannot tie the way equal version
                // numbers can in the select above.
                conds.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn>() { col }, "desc"));

                return this.sqlSelect(null, cols, conds, true, 1, false, bwWrap);
            }
        }
    }
}
