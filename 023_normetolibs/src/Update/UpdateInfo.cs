/*
 * Maps rows of the update_info table to objects that hold an application type, a group reference
 * (table number plus id), an active flag, three version fields and a description, on top of the
 * base NORMETOObject state. The column list is built lazily once per process and shared by every
 * instance and list container. setMemberFromSqlValue fills fields from a read row, while
 * getDerivedSqlValues and getSqlSelectIdColumnInfo turn field values back into column values and
 * conditions for SQL actions. ListContainer runs two kinds of select and converts a result list
 * into a DataTable. Task adds up the data sizes of the UpdateFile rows linked to one UpdateInfo
 * and reports through its TaskData, the error tracker and the log.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using static normeto.opti.utilities.RensaFen;

namespace normeto.libs.Update
{

    /// <summary>
    /// Every field declared here is marked XmlIgnore, so XML serialization writes none of them; the
    /// Serializable attribute governs only binary serialization.
    /// </summary>
    [Serializable()]
    public class UpdateInfo : NORMETOObject
    {
        /// <summary>
        /// Shared column cache that stays null until SqlColumnListStatic first builds it, so read
        /// it through that property and never directly.
        /// </summary>
        [NonSerialized]                       [XmlIgnore]                                                                         private static List<SqlColumn>      sqlColumnList          ;
        /// <summary>
        /// Stored as Int32 in app_type; when the read value is not a boxed int,
        /// setMemberFromSqlValue falls back to default(Application).
        /// </summary>
        [XmlIgnore]          public Application                                                       appType               ;
        /// <summary>
        /// Together with groupId this forms a group reference; ToString prints the group only when
        /// both values are set.
        /// </summary>
        [XmlIgnore]          public long?                                                             groupTableNumber      ;
        [XmlIgnore]          public long?                                                             groupId               ;
        /// <summary>
        /// Written on Insert and Update but never used as a matching condition in
        /// getDerivedSqlValues; the second ListContainer.select always filters on active = true.
        /// </summary>
        [XmlIgnore]          public bool?                                                             active                ;
        [XmlIgnore]          public string                                                            version               ;
        /// <summary>
        /// The second ListContainer.select filters on this with GreaterThan and orders by it
        /// descending, so larger numbers count as newer.
        /// </summary>
        [XmlIgnore]          public long?                                                             versionNumber         ;
        [XmlIgnore]          public string                                                            versionOther          ;
        /// <summary>
        /// Not part of the matching conditions; it is written only on Insert and Update and shown
        /// in getDT descriptions.
        /// </summary>
        [XmlIgnore]          public string                                                            description           ;

        /// <summary>
        /// Has no column, and Copy, Equals and the SQL methods ignore it, so it must be filled and
        /// kept separately.
        /// </summary>
        [XmlIgnore]          public List<UpdateFile>                                                  updateFileList        ;


        /// <summary>
        /// Name of the table that the base class pairs with SqlColumnList.
        /// </summary>
        public override String TableName
        {
            get { return "update_info"; }
        }

        /// <summary>
        /// Double-checked locking: the outer check skips the lock once the list exists, and the
        /// inner check stops a second thread that waited on the lock from building the list again.
        /// Base columns go in first, then the eight columns of this table, and the whole list is
        /// sorted before the flag is set, so a reader that sees the flag true always gets the
        /// complete, sorted list.
        /// </summary>
        [XmlIgnore]          public static List<SqlColumn>      SqlColumnListStatic   { get {
            if (!sqlColumnList_isInit)
            {
                lock (sqlColumnList_lockObj)
                {
                    if (!sqlColumnList_isInit)
                    {
                        // A fresh list is assigned here and only published through the flag below,
                        // which keeps a half-filled list away from threads that skip the lock.
                        sqlColumnList = new List<SqlColumn>();

                        sqlColumnList.AddRange(SqlColumnBaseListStatic);
                        sqlColumnList.AddRange(new List<SqlColumn> {
                            new SqlColumn("app_type",           SqlColumn.DataType.Int32),
                            new SqlColumn("group_table_number", SqlColumn.DataType.Int64),
                            new SqlColumn("group_id",           SqlColumn.DataType.Int64),
                            new SqlColumn("active",             SqlColumn.DataType.Bool),
                            new SqlColumn("version",            SqlColumn.DataType.String),
                            new SqlColumn("version_number",     SqlColumn.DataType.Int64),
                            new SqlColumn("version_other",      SqlColumn.DataType.String),
                            new SqlColumn("description",        SqlColumn.DataType.String),
                        });

                        // Sorts with the same CompareName comparer that every later
                        // SearchList_GetFirstMatching call passes in, so the stored order and the
                        // lookups agree.
                        ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                        // Must stay the last step inside the lock; setting it earlier would let
                        // other threads return a list that is still being filled.
                        sqlColumnList_isInit = true;
                    }
                }
            }

            return sqlColumnList;
        } }
                             /// <summary>
                             /// volatile makes the flag written inside the lock visible to threads
                             /// that read it without taking the lock.
                             /// </summary>
                             [NonSerialized]                       [XmlIgnore]                                                      private static volatile bool sqlColumnList_isInit = false;
                             [NonSerialized]                       [XmlIgnore]                                                      private static readonly object sqlColumnList_lockObj = new object();
                             /// <summary>
                             /// All instances return the same shared list object; the select
                             /// methods hand ValneVo.getNewList of it to their column collections
                             /// instead of the shared list itself.
                             /// </summary>
                             [XmlIgnore]          public override List<SqlColumn>      SqlColumnList         { get { return SqlColumnListStatic; } }

        /// <summary>
        /// The base call first sets the Web location with the PatientPortal external database, and
        /// the body may then override both from the application config.
        /// </summary>
        public UpdateInfo()
            : base(DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal)
        {
                 // Checks run in order: exclusive local simulation wins and switches to the local
                 // database with no external DB; otherwise the HIE flag switches to the HieDB
                 // external database; if neither applies, the base values stay.
                 if (RensaFen.getAppInfo().Config               .Equals(WebDatabaseConfig.ExclusiveLocalSimulation                      )) { dbLoc = DatabaseLocation.Local; externalDb = null;                                     }
            else if (RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables                                                      ) { dbLoc = DatabaseLocation.Web      ; externalDb = NORMETO_SSH_DB.ExternalDB.HieDB;               }
        }

        /// <summary>
        /// Uses the given location as is, with none of the config checks the parameterless
        /// constructor applies.
        /// </summary>
        public UpdateInfo(
            DatabaseLocation dbLoc, NORMETO_SSH_DB.ExternalDB? externalDb)
            : base(dbLoc, externalDb)
        {
        }


        /// <summary>
        /// Example: id 5 from source table 12, active true, version "1.2" and version number 3 give
        /// "normeto.libs.Update.UpdateInfo[id(12-5), appType(X), active(True), version(1.2),
        /// version#(3)]" where X is the enum name; the description is never printed.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("normeto.libs.Update.UpdateInfo[");
                 if ( id.HasValue                                                  ) sb.Append("id("              ).Append(sourceTableNumber).Append("-").Append(id.Value.ToString()).Append(")");
            if (sb.Length > 0) sb.Append(", ");  sb.Append("appType("         ).Append(appType.ToString()                       ).Append(")");
            if (                   active      .HasValue                     ) { if (sb.Length > 0) sb.Append(", "); sb.Append("active("          ).Append(           active.Value                ).Append(")"); }
            // Printed as "group(tableNumber-id)" only when both halves are present; a half-set
            // reference is left out entirely.
            if (           groupTableNumber.HasValue && groupId.HasValue     ) { if (sb.Length > 0) sb.Append(", "); sb.Append("group("           ).Append(groupTableNumber.Value).Append("-").Append(groupId.Value ).Append(")"); }
            if (!string.IsNullOrEmpty(version)                               ) { if (sb.Length > 0) sb.Append(", "); sb.Append("version("         ).Append(     version                             ).Append(")"); }
            if (                   versionNumber.HasValue                    ) { if (sb.Length > 0) sb.Append(", "); sb.Append("version#("        ).Append(versionNumber.Value                      ).Append(")"); }
            if (!string.IsNullOrEmpty(versionOther)                          ) { if (sb.Length > 0) sb.Append(", "); sb.Append("versionOther("     ).Append(versionOther                             ).Append(")"); }
            sb.Append("]");
            return sb.ToString();
        }


        /// <summary>
        /// Sealed, so every subclass gets the same full copy: the id is copied and partialClone is
        /// false; a null source or one of another type is ignored without error.
        /// </summary>
        public override sealed void Copy(NORMETOObject source)
        {
            if (source == null || !(source is UpdateInfo)) return;
            Copy((UpdateInfo)source, true, false);
        }

        /// <summary>
        /// Same type check as above, but passes the caller's copyId and partialClone flags on
        /// unchanged.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is UpdateInfo)) return;
            Copy((UpdateInfo)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies the eight column fields and then lets BaseCopy handle the base state and the two
        /// flags; updateFileList is not touched, so the target keeps its own list.
        /// </summary>
        public virtual void Copy(UpdateInfo source, bool copyId, bool partialClone)
        {
            if (source == null) return;
            appType                = source.appType               ;
            groupTableNumber       = source.groupTableNumber      ;
            groupId                = source.groupId               ;
            active                 = source.active                ;
            version                = source.version               ;
            versionNumber          = source.versionNumber         ;
            versionOther           = source.versionOther          ;
            description            = source.description           ;

            BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// The hash uses only base state, so objects that differ only in fields of this class hash
        /// alike, which the Equals rules below allow since equal objects still share base state.
        /// </summary>
        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        /// <summary>
        /// Rejects null and other types before the typed comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false; else if (!(obj is UpdateInfo)) return false;
            return this.Equals(obj as UpdateInfo);
        }
        public bool Equals(UpdateInfo other)
        {
            // Delegates to the static comparison so all three overloads share one rule.
            if (other == null) return false; else return   Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal and one null is not. Enum and nullable fields are compared through
        /// object.Equals, which compares their values, and strings through string.Equals, which is
        /// ordinal and case-sensitive; the first difference returns false, and only when all eight
        /// fields match does the base comparison decide. updateFileList is never compared.
        /// </summary>
        public static new bool Equals(UpdateInfo a, UpdateInfo b)
        {
            if (a == null && b == null) return true; else if ( a == null && b != null || a != null && b == null                    ) return false;
            else if (!object.Equals(a.appType                , b.appType                )) return false;
            else if (!object.Equals(a.groupTableNumber       , b.groupTableNumber       )) return false;
            else if (!object.Equals(a.groupId                , b.groupId                )) return false;
            else if (!object.Equals(a.active                 , b.active                 )) return false;
            else if (!     string  .Equals(a.version              , b.version              )) return false;
            else if (!object.Equals(a.versionNumber          , b.versionNumber          )) return false;
            else if (!     string  .Equals(a.versionOther         , b.versionOther         )) return false;
            else if (!     string  .Equals(a.description          , b.description          )) return false;
            else                                                                             return NORMETOObject.Equals(a, b);
        }

        /// <summary>
        /// Dispatches on the column name. Only app_type tolerates another type; the other cases are
        /// direct casts, so the reader must deliver Int64 for the long columns, Boolean for active
        /// and String for the text columns, or null, and a value of any other boxed type throws
        /// InvalidCastException.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch(col.name)
            {
                // A null or non-int value, for example a boxed long, leaves appType at its default
                // enum value instead of throwing.
                case "app_type"          : if (colVal.value != null && colVal.value is int) { appType                = (Application      )(int)colVal.value; } else { appType = default(Application); } break;
                case "group_table_number": groupTableNumber = (long?)colVal.value; break;
                case "group_id"          : groupId                 =        (long?)    colVal.value  ; break;
                case "active"            : active                  =        (bool?)    colVal.value  ; break;
                case "version"           : version                 =        (string)   colVal.value  ; break;
                case "version_number"    : versionNumber           =        (long?)    colVal.value  ; break;
                case "version_other"     : versionOther            =        (string)   colVal.value  ; break;
                case "description"       : description             =        (string)   colVal.value  ; break;

                // Any other name, such as id, goes to the base so shared columns are handled in
                // one place.
                default: setBaseMemberFromSqlValue(col, colVal); break;
            }
        }

        /// <summary>
        /// Adds conditions to queryCondColl and creates it when the caller passes null. The six
        /// matching columns go in for Insert, Update and for a Select that is not keyed by id;
        /// active and description go in only for Insert and Update. A Select with idNotIncluded
        /// false, or any other action, adds nothing here. Null field values are passed through as
        /// values rather than skipped.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            if (queryCondColl                                           == null) queryCondColl = new SqlQueryConditionCollection();

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded
                || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn col;

                // Matching Info
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("app_type"           ), SqlColumnList, SqlColumn.CompareName());
                // Cast to int so the value matches the Int32 type declared for app_type.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int  )appType              )));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("group_table_number"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col,         groupTableNumber     )));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("group_id"           ), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col,         groupId              )));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("version"            ), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (string)version              )));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("version_number"     ), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col,         versionNumber        )));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("version_other"      ), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (string)versionOther         )));
            }

            // Kept apart from the block above because these two columns must not narrow a Select
            // by content.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn col;

                // Basic Info
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("active"            ), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, active                       )));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("description"       ), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (string)description         )));
            }
        }

        /// <summary>
        /// Replaces both ref arguments with new collections, whatever was passed in, and asks only
        /// for the id column of rows whose six matching fields and insert_guid equal this object's
        /// values, including nulls.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            colColl = new SqlColumnCollection();
            SqlColumn col;
                 col  = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"                    ), SqlColumnListStatic, SqlColumn.CompareName());
                 colColl.setColumn(col);
                                                              
            condColl = new SqlQueryConditionCollection();
                 col  = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"              ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int    )appType              ))); 
                 col  = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_table_number"    ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (long?   )groupTableNumber     ))); 
                 col  = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_id"              ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (long?   )groupId              ))); 
                 col  = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version"               ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (string  )version              ))); 
                 col  = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_number"        ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (long?   )versionNumber        ))); 
                 col  = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_other"         ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (string  )versionOther         ))); 
                 // sqlInsertGuid comes from the base state and adds the insert guid to the
                 // matching fields in the conditions.
                 col  = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"           ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (string  )sqlInsertGuid        )));
        }

        /// <summary>
        /// Loads lists of UpdateInfo objects and builds display tables from them.
        /// </summary>
        public class ListContainer            : NORMETOObjectListContainer<UpdateInfo>
        {
            /// <summary>
            /// Applies the same config-driven location rules as the UpdateInfo parameterless
            /// constructor.
            /// </summary>
            public ListContainer()
                : base(DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal, null)
            {
                    if  (RensaFen.getAppInfo().Config               .Equals(WebDatabaseConfig.ExclusiveLocalSimulation                      )) { dbLoc = DatabaseLocation.Local; externalDb = null;                                     }
                else if (RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables                                                      ) { dbLoc = DatabaseLocation.Web      ; externalDb = NORMETO_SSH_DB.ExternalDB.HieDB;               }
            }

            /// <summary>
            /// Uses the given location with no config checks.
            /// </summary>
            public ListContainer(DatabaseLocation dbLoc, NORMETO_SSH_DB.ExternalDB? externalDb)
                : base(dbLoc, externalDb, null)
            {
            }

            /// <summary>
            /// Each parameter that has a value adds an equality condition and each null one is
            /// skipped, so passing all nulls selects every row. version is skipped only when null,
            /// so an empty string still filters for an empty version; versionOther and description
            /// cannot be filtered here. Returns the result of sqlSelect.
            /// </summary>
            public bool select(
                long? id, Application? appType, long? groupTableNumber, long? groupId, bool? active, string version, long? versionNumber,
                ThreadWrapper bwWrap = null)
            {
                // Works on a copy of the shared column list, so changes the collection makes stay
                // local.
                SqlColumnCollection      colColl = new SqlColumnCollection(ValneVo.getNewList(SqlColumnListStatic      ));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                SqlColumn col = null;
                
                // Matching info
                if (id.HasValue                          ) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"                    ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, id                          .Value))); }
                if (appType.HasValue                     ) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"              ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int )appType             .Value))); }
                if (groupTableNumber.HasValue            ) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_table_number"    ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, groupTableNumber      .Value))); }
                if (groupId.HasValue                     ) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_id"              ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, groupId                   .Value))); }
                if (active.HasValue                      ) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("active"                ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, active                    .Value))); }
                if (version       != null                ) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version"               ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, version                            ))); }
                if (versionNumber.HasValue               ) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_number"        ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, versionNumber              .Value))); }

                return sqlSelect(null, colColl, condColl, false, bwWrap);
            }

            /// <summary>
            /// Finds newer active versions: appType and both group fields always filter, nulls
            /// included, and active must be true. With versionNumber 7, only rows numbered above 7
            /// match, and the order-by puts the highest number first; sqlSelect also gets the extra
            /// arguments true and 1.
            /// </summary>
            public bool select(
                Application appType, long? groupTableNumber, long? groupId, long? versionNumber,
                ThreadWrapper bwWrap = null)
            {
                SqlColumnCollection      colColl = new SqlColumnCollection      (ValneVo.getNewList(SqlColumnListStatic      ));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                SqlColumn col;

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"              ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int )appType             ))); 
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_table_number"    ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, groupTableNumber      ))); 
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_id"              ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, groupId                   )));
                if (versionNumber.HasValue)
                {
                    // GreaterThan instead of equality, so rows at the caller's current number are
                    // excluded.
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_number"), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, versionNumber), SqlQueryCondition.Operator.GreaterThan));
                }
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("active"                ), SqlColumnListStatic, SqlColumn.CompareName()); condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));
                // Orders by version_number descending; the ordering is added after all filters.
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_number"        ), SqlColumnListStatic, SqlColumn.CompareName()); 
                            condColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy,
                                new List<SqlColumn>(new SqlColumn[] { col                                      }),
                                "desc", 0));
                return sqlSelect(null, colColl, condColl, true, 1, false, bwWrap);
            }

            /// <summary>
            /// Builds a table with a long[] key of {sourceTableNumber, id}, the object itself and a
            /// display string. Example: table 12, id 5, appType X and description "patch" give the
            /// text "(12-5) X - patch". A null or empty container yields an empty table, or one
            /// holding only the "none" row.
            /// </summary>
            public static DataTable getDT(string tableName, UpdateInfo.ListContainer listCont, bool addNone, string noneName)
            {
                DataTable dt = new DataTable(tableName);

                DataColumn    idColumn  = new DataColumn("TableNumberAndId", typeof(long[]     )); dt.Columns.Add(idColumn  );
                DataColumn    objColumn = new DataColumn("Obj"             , typeof(UpdateInfo)); dt.Columns.Add(objColumn );
                DataColumn descColumn = new DataColumn("Description"     , typeof(string     )); dt.Columns.Add(descColumn);

                dt.PrimaryKey = new DataColumn[] { idColumn };

                if (NORMETOObjectListContainer_Base<UpdateInfo>.NotNullOrEmpty(listCont))
                {
                    foreach (UpdateInfo obj in listCont.list)
                    {
                        // Objects without an id are skipped because the key needs both numbers.
                        if (!obj.id.HasValue) continue;

                        DataRow row = dt.NewRow();
                        // The key pairs the source table number with the id, so the same id from
                        // two tables gives two distinct values.
                        row[   "TableNumberAndId"] = new long[] { obj.sourceTableNumber, obj.id.Value };
                        row[       "Obj"         ] = obj;
                        StringBuilder sb = new StringBuilder();
                            sb.Append("(").Append(obj.sourceTableNumber).Append("-").Append(obj.id.Value.ToString()).Append(") ");
                            sb.Append(obj.appType.ToString());
                            // The " - description" suffix appears only when a description exists.
                            if (!string.IsNullOrEmpty(obj.description)) sb.Append(" - ").Append(obj.description);
                        row["Description"] = sb.ToString();
                        dt.Rows.Add(row);
                    }
                }

                // The "none" row uses {-1, -1} as its key and a null object, and is inserted at
                // index 0 after the loop so it appears first.
                if (addNone)
                {
                    DataRow row = dt.NewRow();
                    row["TableNumberAndId"] = new long[] { -1, -1 };
                    row["Obj"             ] = null;
                    row["Description"     ] = noneName;
                    dt.Rows.InsertAt(row, 0);
                }

                return dt;
            }
        }

        /// <summary>
        /// Background operations on UpdateInfo; TaskType lists the supported actions.
        /// </summary>
        public class Task                     : NORMETOTask
        {
            public enum TaskType
            {
                GetTotalSizeInBytes,
            }


            /// <summary>
            /// Carries the action type and UpdateInfo in, and the computed total size back out to
            /// the caller.
            /// </summary>
            public class TaskData             : NORMETOTaskData
            {
                                                         private TaskType                           task                  ;
                                                         private UpdateInfo                  updateInfo           ;
                                                         private long?                              totalSizeInBytes      ;


                                                        public TaskType                           TaskProp              { get { return task                   ; } }
                                                        public UpdateInfo                  UpdateInfoProp       { get { return updateInfo            ; } }
                                                        public long?                              TotalSizeInBytes      { get { return totalSizeInBytes       ; } set { totalSizeInBytes      = value; } }


                /// <summary>
                /// Passes fixed flags and null to the base, and sets async afterwards from the
                /// parameter.
                /// </summary>
                public TaskData(
                    TaskAction taskAction, TaskCompleted taskCompleted,
                    bool async,
                    TaskType task, UpdateInfo updateInfo,
                    List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.    async                    =     async                    ;
                    this.    task                     =     task                     ;
                    this.    updateInfo           =     updateInfo           ;
                }
            }


            /// <summary>
            /// Throws a bare Exception if the data is not TaskData, logs the start, returns early
            /// on cancellation, then validates the input, loads the linked UpdateFile sizes and
            /// adds them up. Every failure logs, records in errorTracker and returns without
            /// setting Success or TotalSizeInBytes; only a full sum sets both.
            /// </summary>
            public static void getTotalSizeInBytes(NORMETOTaskData data)
            {
                if (data == null || !(data is TaskData)) throw new Exception();

                TaskData d = (TaskData)data;
                    string msg = "normeto.libs.Update.UpdateInfo.Process.getTotalSizeInBytes(): starting";
                NORMETOLog.printToLog(msg);

                // A cancelled thread returns here with no error entry and no result.
                if (ThreadWrapper.cancelled(d.threadWrap)) return;


                // Uses the first LoadingProgressCtrl found in ctrlList, if any; the tracker also
                // works when ctrl stays null.
                LoadingProgressCtrl ctrl = null;
                if (ValneVo.NotNullOrEmpty(d.ctrlList))
                foreach (object obj in d.ctrlList)
                {
                    if (!(obj is LoadingProgressCtrl)) continue;
                    ctrl = (LoadingProgressCtrl)obj;
                    break;
                }

                // The tracker is created with a total of 1.
                int total = 1;
                ProgressTracker pt = new ProgressTracker(ctrl, total);
                if(ctrl != null) ctrl.initFromProgressTracker(pt, d.threadWrap);
                pt.addLog(msg);
            
                // The loop runs at most once and serves as a block that the first failed check
                // leaves with b set; the final break ends it when all checks pass.
                bool b = false; while(true)
                {
                    if (d.UpdateInfoProp == null)
                    {
                        b = true;
                             msg = "normeto.libs.Update.UpdateInfo.Process.getTotalSizeInBytes():Error: UpdateInfo is null";
                        NORMETOErrorTracker.addStr(ref d.errorTracker, msg, true);
                        NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
                        break;
                    }
                    // The id is required because the UpdateFile query below is keyed by it
                    // together with sourceTableNumber.
                    if (!d.UpdateInfoProp.id.HasValue)
                    {
                        b = true;
                             msg = "normeto.libs.Update.UpdateInfo.Process.getTotalSizeInBytes():Error: UpdateInfo->ID is null";
                        NORMETOErrorTracker.addStr(ref d.errorTracker, msg, true);
                        NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
                        break;
                    }
                    break;
                }
                // Adds a general stop message after the specific one, so a failed check leaves two
                // entries in errorTracker.
                if (b)
                {
                         msg = "normeto.libs.Update.UpdateInfo.Process.getTotalSizeInBytes():Error: parameter missing or invalid, stopping";
                    NORMETOErrorTracker.addStr(ref d.errorTracker, msg, true);
                    NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
                    return;
                }


                // The file container reuses the UpdateInfo's database location and external DB, so
                // files are read from the same database as their UpdateInfo.
                UpdateFile.ListContainer lc = new UpdateFile.ListContainer(d.UpdateInfoProp.DbLoc, d.UpdateInfoProp.ExternalDb);
                lc.selectDataSizeInBytes(d.UpdateInfoProp.sourceTableNumber, d.UpdateInfoProp.id.Value, d.threadWrap);

                // An empty or null result counts as an error, so a total of 0 bytes is never
                // reported.
                if (!NORMETOObjectListContainer_Base<UpdateFile>.NotNullOrEmpty(lc))
                {
                         msg = "normeto.libs.Update.UpdateInfo.Process.getTotalSizeInBytes():Error: no active UpdateFile(s) found for UpdateInfo, stopping";
                    NORMETOErrorTracker.addStr(ref d.errorTracker, msg, true);
                    NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
                    return;
                }

                // Example: sizes 1000, 2500 and 500 sum to 4000; if any one of them is null the
                // method stops, and TotalSizeInBytes stays unset instead of holding a partial sum.
                long total_size_in_bytes = 0;
                foreach (UpdateFile uf in lc.list)
                {
                    if (!uf.dataSizeInBytes.HasValue)
                    {
                             msg = "normeto.libs.Update.UpdateInfo.Process.getTotalSizeInBytes():Error: UpdateFile[]->dataSizeInBytes is null for " +
                                   "UpdateInfo[], stopping";
                        NORMETOErrorTracker.addStr(ref d.errorTracker, msg, true);
                        NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
                        return;
                    }
                    else
                    {
                        total_size_in_bytes += uf.dataSizeInBytes.Value;
                    }
                }

                // Written only after every file contributed, so a set value always covers all
                // files found.
                d.TotalSizeInBytes = total_size_in_bytes;

                     msg = "normeto.libs.Update.UpdateInfo.Process.getTotalSizeInBytes(): TotalSize = " + d.TotalSizeInBytes.ToString() + " bytes";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);

                // The only place Success is set, so the flag means that a complete total was
                // computed.
                d.Success = true;
            }
        }

    }
}
