/*
 * Maps a web user record of the patient-portal database onto the table fhir_server_user_web
 * through a generic SQL layer. Its overrides supply the merged column list and the column values
 * or conditions for each SQL action type. They also map each read column back onto a field.
 * ListContainer loads many rows, optionally filtered by gartelix_id, and ObjSqlHandler carries the
 * same database binding for single-object work. Equals and Copy cover the eight own fields and
 * then defer to NORMETOObject for inherited state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.CodeDom;
using normeto.libs;
using normeto.opti.utilities;
using static normeto.libs.NORMETO_SSH_DB;

namespace normeto.libs.FHIR_Server
{
    [System.SerializableAttribute()]
    public class FhirServer_User_Web : NORMETOObject
    {
        #region Properties: Basic/Construction

        /// <summary>
        /// Serves as the filter key in ListContainer.select, as a Select and Insert condition, and
        /// in the id lookup conditions.
        /// </summary>
        public int gartelix_id;
        public string user_id;
        public string name;
        public string email;
        public bool sent_email;
        public string notes;
        public string username;
        public string password;

        #endregion

        #region Properties: Single SQL Column

        #region sqlColumnList

        /// <summary>
        /// Becomes true only as the last step of building. An exception midway leaves it false, so
        /// the next call rebuilds the list from scratch.
        /// </summary>
        [NonSerialized()]
        [XmlIgnore()]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized()]
        [XmlIgnore()]
        private static readonly Object sqlColumnList_lockObj = new Object();
        [NonSerialized()]
        [XmlIgnore()]
        static List<SqlColumn> sqlColumnList;
        [XmlIgnore()]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Double-checked test: the flag is read before and again after taking the lock, so
                // concurrent first calls build the list only once.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();

                            // Inherited columns go in first, but the name sort below orders the
                            // combined list, so insertion order has no effect on the result.
                            sqlColumnList.AddRange(SqlColumnBaseListStatic);

                            // These eight names must match the cases in setMemberFromSqlValue, or
                            // read values for them fall through to the base handler.
                            List<SqlColumn> tmpColList = new List<SqlColumn>(new SqlColumn[]{
                                new SqlColumn("gartelix_id", SqlColumn.DataType.Int32),
                        new SqlColumn("user_id", SqlColumn.DataType.String),
                        new SqlColumn("name", SqlColumn.DataType.String),
                        new SqlColumn("email", SqlColumn.DataType.String),
                        new SqlColumn("sent_email", SqlColumn.DataType.Bool),
                                    new SqlColumn("username", SqlColumn.DataType.String),
                                    new SqlColumn("password", SqlColumn.DataType.String),
                        new SqlColumn("notes", SqlColumn.DataType.String),
                        });

                            // After this, the list is sorted by name, and any column named "xml"
                            // is removed, whether it came from the base list or from here.
                            sqlColumnList.AddRange(tmpColList);

                            //Sort sqlColumnList.
                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());

                            //Remove sqlColumn "xml", as it is not supposed to actually be in the MSSQL Table.
                            ValneVo.RemoveAllMatching<SqlColumn>(new SqlColumn("xml"), sqlColumnList, SqlColumn.CompareName());

                            sqlColumnList_isInit = true;
                        }
                    }
                }
                // Every caller receives the same shared list instance, so changing its contents
                // changes the columns for all objects of this type.
                return sqlColumnList;
            }
        }
        /// <summary>
        /// Instance accessor used by the member methods below; it returns the same static list.
        /// </summary>
        [XmlIgnore()]
        public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }

        #endregion

        #endregion
            
        #region Properties: Gets Object Table Name

        public override string TableName
        {
            get
            {
                return "fhir_server_user_web";
            }
        }
        #endregion


        /// <summary>
        /// Binds every instance to the local location and the PatientPortal external database; the
        /// second constructor chains here first.
        /// </summary>
        public FhirServer_User_Web(): base(RensaFen.DatabaseLocation.Local, ExternalDB.PatientPortal) { }

        /// <summary>
        /// No parameter sets password or sent_email, so they keep their defaults, null and false.
        /// </summary>
        public FhirServer_User_Web(int gartelix_id, string userId, string username, string email, string name, string notes): this()
        {
            this.gartelix_id = gartelix_id;
            this.user_id = userId;
            this.username = username;
            this.email = email;
            this.name = name;
            this.notes = notes;
        }

        #region Copy/ Clone/ 'Equals" Functions

        /// <summary>
        /// A null or non-matching object gives false instead of throwing.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (null == obj || !(obj is FhirServer_User_Web))
                return false;
            else
                return Equals((FhirServer_User_Web)obj);
        }

        public virtual bool Equals(FhirServer_User_Web other)
        {
            if (null == other)
            {
                return (false);
            }
            else
            {
                return (FhirServer_User_Web.Equals(this, other));
            }
        }

        /// <summary>
        /// Two nulls count as equal and a single null as unequal. Otherwise the own fields are
        /// compared in turn, and the first mismatch returns false before base state is checked.
        /// </summary>
        public static bool Equals(FhirServer_User_Web a, FhirServer_User_Web b)
        {
            if (a == null && b == null)
            {
                return true;
            }
            else
            {
                if (a == null && b != null || a != null && b == null)
                {
                    return false;
                }
                else
                {
                    #region Check a.childCont

                    // Int and bool fields go through object.Equals and compare by value. Strings
                    // use ordinal String.Equals, where two nulls match.
                    if (!object.Equals(a.gartelix_id, b.gartelix_id)) return false;
                    if (!object.Equals(a.user_id, b.user_id)) return false;
                    if (!String.Equals(a.username, b.username)) return false;
                    if (!String.Equals(a.password, b.password)) return false;
                    if (!String.Equals(a.email, b.email)) return false;
                    if (!object.Equals(a.sent_email, b.sent_email)) return false;
                    if (!String.Equals(a.name, b.name)) return false;
                    if (!String.Equals(a.notes, b.notes)) return false;

                    #endregion

                    #region Check Base

                    // Even when all own fields match, differing inherited state makes the objects
                    // unequal.
                    if (!NORMETOObject.Equals(a, b)) return false;

                    #endregion

                    return true;
                }
            }
        }

        /// <summary>
        /// A null source or one of another type is ignored without error; otherwise the copy runs
        /// with copyId true and partialClone false.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (null == source || !(source is FhirServer_User_Web))
                return;
            Copy((FhirServer_User_Web)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (null == source || !(source is FhirServer_User_Web))
                return;
            Copy((FhirServer_User_Web)source, copyId, partialClone);
        }

        /// <summary>
        /// The eight fields are copied as plain assignments, and BaseCopy then handles inherited
        /// state according to copyId and partialClone.
        /// </summary>
        public virtual void Copy(FhirServer_User_Web source, bool copyId, bool partialClone)
        {
            if (source == null)
            {
                return;
            }
            this.gartelix_id = source.gartelix_id;
            this.user_id = source.user_id;
            this.username = source.username;
            this.password = source.password;
            this.email = source.email;
            this.sent_email = source.sent_email;
            this.name = source.name;
            this.notes = source.notes;

            BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// The hash comes only from base state, so two objects that differ only in the fields of
        /// this class share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        #endregion

        #region ListContainer

        /// <summary>
        /// Loads rows of this table into a list, using the same local and PatientPortal binding as
        /// the record class.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<FhirServer_User_Web>
        {
            public ListContainer(): base(RensaFen.DatabaseLocation.Local, ExternalDB.PatientPortal, null) { }

            /// <summary>
            /// Selects every column of the merged list. For example, select(5, w) adds the single
            /// condition gartelix_id = 5. With gartelixId null, no condition is added, so rows are
            /// requested without a filter. The method returns what sqlSelect reports.
            /// </summary>
            public bool select(int? gartelixId, ThreadWrapper bwWrap)
            {
                SqlColumn col = null;
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                if (gartelixId != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelix_id"),
                        SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixId.Value)));
                }

                return (sqlSelect(null, colColl, condColl, false, bwWrap));
            }
        }

        #endregion

        #region Sql Handler

        /// <summary>
        /// Adds nothing of its own; it only fixes the generic handler to this type and database
        /// binding.
        /// </summary>
        public class ObjSqlHandler : NORMETOObjectSqlHandler<FhirServer_User_Web>
        {
            #region Construction
            public ObjSqlHandler(): base(RensaFen.DatabaseLocation.Local, ExternalDB.PatientPortal, null) { }
            #endregion
        }

        #endregion

        #region Member Methods

        /// <summary>
        /// Builds key conditions for an action. For Select it adds id and gartelix_id and reports
        /// idNotIncluded as false. For Insert it adds only gartelix_id, and for any other action it
        /// adds nothing, leaving idNotIncluded true in both cases.
        /// </summary>
        public override void getBaseSqlValues_id(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, out bool idNotIncluded)
        {
            SqlColumn sqlColumn_tmp = null;
            idNotIncluded = false;
            // A null collection is replaced, so callers that pass null still receive the
            // conditions through the ref parameter.
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            //Id
            idNotIncluded = true;
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select)) //Etc. I don't think any other is really needed for 'id' (id is usually auto-generated).
            {
                //Select

                //Id
                sqlColumn_tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn_tmp, this.id.Value)));
                idNotIncluded = false;
            }

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                sqlColumn_tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelix_id"),
                    this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn_tmp, this.gartelix_id)));
            }
        }

        /// <summary>
        /// Maps one read column to its field by exact name. The value is cast directly, so its
        /// runtime type must be int, string or bool as the field requires, or the cast throws.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "gartelix_id":
                    this.gartelix_id = (int)colVal.value;
                    break;

                case "user_id":
                    this.user_id = (string)colVal.value;
                    break;
                case "username":
                    this.username = (string)colVal.value;
                    break;
                case "password":
                    this.password = (string)colVal.value;
                    break;
                case "email":
                    this.email = (string)colVal.value;
                    break;
                case "sent_email":
                    this.sent_email = (bool)colVal.value;
                    break;
                case "name":
                    this.name = (string)colVal.value;
                    break;
                case "notes":
                    this.notes = (string)colVal.value;
                    break;

                // Names not listed above, such as inherited columns, go to the base handler.
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// Adds the remaining column values for each action. Insert gets user_id and username, and
        /// both Insert and Update get password, email, name and notes. Any other action adds
        /// nothing, so an Update never includes user_id or username.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            SqlColumn sqlColumn_tmp = null;
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                sqlColumn_tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("user_id"),
                    this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn_tmp, this.user_id)));
                sqlColumn_tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("username"),
                    this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn_tmp, this.username)));
            }

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                sqlColumn_tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("password"),
                    this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn_tmp, this.password)));
                sqlColumn_tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("email"),
                    this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn_tmp, this.email)));
                sqlColumn_tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("name"),
                    this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn_tmp, this.name)));
                sqlColumn_tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("notes"),
                    this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn_tmp, this.notes)));
            }
        }

        /// <summary>
        /// Replaces both collections rather than extending them, discarding whatever the caller
        /// passed in. It selects id, created_datetime and last_modified_datetime, which are not
        /// among this class's own columns and are found in the merged list. The conditions are that
        /// gartelix_id and insert_guid equal this object's values.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            SqlColumn sqlColumn_tmp = null;

            //Columns
            colColl = new SqlColumnCollection();
            //Id
            sqlColumn_tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), FhirServer_User_Web.SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(sqlColumn_tmp);
            sqlColumn_tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("created_datetime"), FhirServer_User_Web.SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(sqlColumn_tmp);
            sqlColumn_tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_modified_datetime"), FhirServer_User_Web.SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(sqlColumn_tmp);

            //Conditions
            condColl = new SqlQueryConditionCollection();
            sqlColumn_tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelix_id"), FhirServer_User_Web.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn_tmp, this.gartelix_id)));
            sqlColumn_tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insert_guid"), FhirServer_User_Web.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn_tmp, this.sqlInsertGuid)));
        }

        #endregion
    }
}
