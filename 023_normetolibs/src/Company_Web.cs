/*
 * Maps one row of the "companies" table in the web PatientPortal database to an object, together
 * with its column metadata, copy and equality logic, and SQL helpers. One static, lazily built and
 * name-sorted SqlColumn list is shared by every instance and by the nested classes.
 * setMemberFromSqlValue uses the column names to fill fields from query results, and ObjSqlHandler
 * and ListContainer look up columns in the list by name to build their updates and selects.
 * ObjSqlHandler writes individual columns through separate SET and WHERE condition collections.
 * ListContainer runs either raw SQL joined to update_group_member or SqlKata queries compiled for
 * MySQL, and appends what it reads to its list. gartelixId is the row key used by the id list, the
 * comparer and the update check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using normeto.libs;
using normeto.opti.utilities;
using MySql.Data.MySqlClient;

namespace normeto.libs
{
    /// <summary>
    /// Fields follow one order throughout the file. To read, copy and compare a new column, it
    /// needs a field, an SqlColumn entry, a case in setMemberFromSqlValue, and a line in both Copy
    /// and Equals.
    /// </summary>
    [Serializable]
    public class Company_Web : NORMETOObject
    {
        /// <summary>
        /// Sole key of the row. primaryKeyIsSet treats 0 or any negative value as unset, and this
        /// is the only value that IdListDerived and CompareGartelixId use.
        /// </summary>
        public int gartelixId;
        public String compName;
        public String phone;
        public String email;
        public int? active; //this is a BIT(1) in the database, so don't use a bool default value here as AddStrtoAllTables will convert null to 0 instead of preserving the null input if that's what it is.
        public int? beta;   //this is a BIT(1) in the database, so don't use a bool default value here as AddStrtoAllTables will convert null to 0 instead of preserving the null input if that's what it is.
        public String cversion;
        public String nversion;
        /// <summary>
        /// Set to InOffice by the short constructor, and also on read when license_type is null or
        /// is not an int.
        /// </summary>
        public RALNEDORUpdates.OfficeLicenseType officeLicenseType;
        /// <summary>
        /// Set to Optometry by the short constructor, and also on read when business_sector is null
        /// or is not an int.
        /// </summary>
        public CrystalGUI.Version businessType;
        /// <summary>
        /// Unlike the nullable fields, these two have no null state in memory and are false on a
        /// newly built object.
        /// </summary>
        public bool fhirServerEnabledRemote;
        public bool fhirServerEnabledLocal;
        /// <summary>
        /// Stays null when the column value is null or is not a long, so an unset organization id
        /// stays distinct from 0.
        /// </summary>
        public long? fhirServerOrganizationId;
        /// <summary>
        /// This field and the four credential strings below become null on read whenever the column
        /// value is null or is not a string.
        /// </summary>
        public String fhirServerTenantId;
        public String fhirServerApiUserUsername;
        public String fhirServerApiUserPassword;
        public String fhirServerAdminUserUsername;
        public String fhirServerAdminUserPassword;

        #region static SqlColumn list object and access method

        /// <summary>
        /// Set to true only after sqlColumnList is fully built and sorted inside the lock; readers
        /// check it first so they can skip taking the lock.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly Object sqlColumnList_lockObj = new Object();
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;

        #endregion static SqlColumn list object and access method

        /// <summary>
        /// Binds the object to the web database location and the PatientPortal external database.
        /// The other constructors chain down to this one, so every instance gets that binding.
        /// </summary>
        public Company_Web() : base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal) { }
        /// <summary>
        /// Short form for rows that carry only id, flags and versions, as read by
        /// ListContainer.select(long). compName, phone, email and the FHIR fields keep their
        /// defaults.
        /// </summary>
        public Company_Web(int gartelixId, int? active, int? beta, String cversion, String nversion) : this(gartelixId, active, beta, cversion, nversion, RALNEDORUpdates.OfficeLicenseType.InOffice, CrystalGUI.Version.Optometry) { }
        public Company_Web(int gartelixId, int? active, int? beta, String cversion, String nversion, RALNEDORUpdates.OfficeLicenseType officeLicenseType, CrystalGUI.Version businessType) : this()
        {
            //the parameters are added in the same order that they are initialized in this constructor.
            this.gartelixId = gartelixId;
            this.active = active;
            this.beta = beta;
            this.cversion = cversion;
            this.nversion = nversion;
            this.officeLicenseType = officeLicenseType;
            this.businessType = businessType;
        }

        #region standard methods

        /// <summary>
        /// A null source or one of another type is ignored without error. Otherwise the id is
        /// copied too, and a full rather than partial clone is requested.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is Company_Web))
                return;
            Copy((Company_Web)source, true, false);
        }

        /// <summary>
        /// Applies the same type guard as above, then forwards the caller's copyId and partialClone
        /// flags unchanged.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is Company_Web))
                return;
            Copy((Company_Web)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies every field, including the FHIR credentials, and then passes copyId and
        /// partialClone to BaseCopy for the base-class state.
        /// </summary>
        public virtual void Copy(Company_Web source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;
            //the parameters are added in the same order that they are initialized in this constructor.
            this.gartelixId = source.gartelixId;
            this.compName = source.compName;
            this.phone = source.phone;
            this.email = source.email;
            this.active = source.active;
            this.beta = source.beta;
            this.cversion = source.cversion;
            this.nversion = source.nversion;
            this.officeLicenseType = source.officeLicenseType;
            this.businessType = source.businessType;
            this.fhirServerEnabledRemote = source.fhirServerEnabledRemote;
            this.fhirServerEnabledLocal = source.fhirServerEnabledLocal;
            this.fhirServerOrganizationId = source.fhirServerOrganizationId;
            this.fhirServerTenantId = source.fhirServerTenantId;
            this.fhirServerApiUserUsername = source.fhirServerApiUserUsername;
            this.fhirServerApiUserPassword = source.fhirServerApiUserPassword;
            this.fhirServerAdminUserUsername = source.fhirServerAdminUserUsername;
            this.fhirServerAdminUserPassword = source.fhirServerAdminUserPassword;
            this.BaseCopy(source, copyId, partialClone);
        }

        public override int GetHashCode()
        {
            return this.BaseGetHashCode();
        }
        /// <summary>
        /// Null and any object that is not a Company_Web compare unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Company_Web))
                return false;
            return this.Equals((Company_Web)obj);
        }
        public bool Equals(Company_Web other)
        {
            if (other == null)
                return false;
            return Company_Web.Equals(this, other);
        }
        /// <summary>
        /// Compares field by field and stops at the first difference. Two nulls count as equal, and
        /// exactly one null counts as unequal. Only the fields listed below are compared; no
        /// base-class state takes part.
        /// </summary>
        public static bool Equals(Company_Web a, Company_Web b)
        {
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null) || (a != null && b == null))
                return false;
            //the member variables compared here are in the same order that they are initialized in this class's constructor.
            else if (!Object.Equals(a.gartelixId, b.gartelixId))
                return false;
            else if (!String.Equals(a.compName, b.compName))
                return false;
            else if (!String.Equals(a.phone, b.phone))
                return false;
            else if (!String.Equals(a.email, b.email))
                return false;
            else if (!Object.Equals(a.active, b.active))
                return false;
            else if (!Object.Equals(a.beta, b.beta))
                return false;
            else if (!String.Equals(a.cversion, b.cversion))
                return false;
            else if (!String.Equals(a.nversion, b.nversion))
                return false;
            else if (!Object.Equals(a.officeLicenseType, b.officeLicenseType))
                return false;
            else if (!Object.Equals(a.businessType, b.businessType))
                return false;
            else if (!Object.Equals(a.fhirServerEnabledRemote, b.fhirServerEnabledRemote))
                return false;
            else if (!Object.Equals(a.fhirServerEnabledLocal, b.fhirServerEnabledLocal))
                return false;
            else if (!Object.Equals(a.fhirServerOrganizationId, b.fhirServerOrganizationId))
                return false;
            else if (!Object.Equals(a.fhirServerTenantId, b.fhirServerTenantId))
                return false;
            else if (!Object.Equals(a.fhirServerApiUserUsername, b.fhirServerApiUserUsername))
                return false;
            else if (!Object.Equals(a.fhirServerApiUserPassword, b.fhirServerApiUserPassword))
                return false;
            else if (!Object.Equals(a.fhirServerAdminUserUsername, b.fhirServerAdminUserUsername))
                return false;
            else if (!Object.Equals(a.fhirServerAdminUserPassword, b.fhirServerAdminUserPassword))
                return false;
            // Reached only when every listed field matched.
            return true;
        }


        #endregion standard methods


        #region custom methods

        public override String TableName { get { return "companies"; } }
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            // Double-checked initialization. The outer check skips the lock once the list exists,
            // and the inner check stops a thread that waited on the lock from building the list a
            // second time.
            get
            {
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            // These names must match the switch cases in setMemberFromSqlValue and
                            // the names the handlers search for, because every lookup here is by
                            // name.
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[]{
                                new SqlColumn("gartelixid",     SqlColumn.DataType.Int32),
                                new SqlColumn("comp_name",       SqlColumn.DataType.String),
                                new SqlColumn("phone",           SqlColumn.DataType.String),
                                new SqlColumn("email",           SqlColumn.DataType.String),
                                new SqlColumn("active",          SqlColumn.DataType.Int32),
                                new SqlColumn("beta",            SqlColumn.DataType.Int32),
                                new SqlColumn("cversion",        SqlColumn.DataType.String),
                                new SqlColumn("nversion",        SqlColumn.DataType.String),
                                new SqlColumn("license_type",    SqlColumn.DataType.Int32),
                                new SqlColumn("business_sector", SqlColumn.DataType.Int32),
                                new SqlColumn("fhir_server_enabled_remote",      SqlColumn.DataType.Bool),
                                new SqlColumn("fhir_server_enabled_local",       SqlColumn.DataType.Bool),
                                new SqlColumn("fhir_server_organization_id",     SqlColumn.DataType.Int64),
                                new SqlColumn("fhir_server_tenant_id",           SqlColumn.DataType.String),
                                new SqlColumn("fhir_server_api_user_username",   SqlColumn.DataType.String),
                                new SqlColumn("fhir_server_api_user_password",   SqlColumn.DataType.String),
                                new SqlColumn("fhir_server_admin_user_username", SqlColumn.DataType.String),
                                new SqlColumn("fhir_server_admin_user_password", SqlColumn.DataType.String),
                    }));
                            // Sorted with CompareName, the same comparer the handlers pass to
                            // SearchList_GetFirstMatching when they find a column by name.
                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
                            // The flag is set only after sorting, so the unlocked outer check
                            // passes only once the list is complete.
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }
        /// <summary>
        /// Instance access to the shared static list, so every object of this type reports the same
        /// columns.
        /// </summary>
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return Company_Web.SqlColumnListStatic; } }
        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();
                // gartelixId is the only identifier, so it acts as the whole key of a row.
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.gartelixId));
                return idList;
            }
        }

        /// <summary>
        /// A gartelixId of 0 or below counts as not set.
        /// </summary>
        protected override bool primaryKeyIsSet() { return (gartelixId > 0); }

        #endregion custom methods


        #region static methods

        /// <summary>
        /// Returns true only when both are given, share a gartelixid and differ in nversion or
        /// cversion; changes to any other field never trigger an update.
        /// </summary>
        public static bool shouldRunUpdate(Company_Web existing, Company_Web potential)
        {
            // For example, with the same gartelixId, an existing nversion of "5.1" against a
            // potential "5.2" returns true, while equal versions with different phone numbers
            // return false. nversion is checked before cversion, but either difference alone is
            // enough.
            if (existing == null || potential == null)
                return false;
            else if (!Object.Equals(existing.gartelixId, potential.gartelixId))
                return false;
            else if (!String.Equals(existing.nversion, potential.nversion))
                return true;
            else if (!String.Equals(existing.cversion, potential.cversion))
                return true;
            return false;
        }

        #endregion static methods


        #region SQL methods

        /// <summary>
        /// Called once per column with that column's metadata and value. The switch matches on
        /// col.name, so a name with no case is ignored without error.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                // gartelixid and the two fhir_server_enabled columns are unboxed directly, so a
                // null or a value of another type there throws instead of being skipped.
                case "gartelixid": this.gartelixId = (int)colVal.value; break;
                // Strings are cast directly. A null value gives null, and a value of another
                // runtime type throws.
                case "comp_name": this.compName = (String)colVal.value; break;
                case "phone": this.phone = (String)colVal.value; break;
                case "email": this.email = (String)colVal.value; break;
                // Unboxing to int? accepts either null or a boxed int, so a null database value
                // stays null here.
                case "active": this.active = (int?)colVal.value; break;
                case "beta": this.beta = (int?)colVal.value; break;
                case "cversion": this.cversion = (String)colVal.value; break;
                case "nversion": this.nversion = (String)colVal.value; break;
                // Falls back to InOffice when the value is null or is not an int. For example, a
                // stored null license_type reads back as InOffice, so the null is not kept in
                // memory.
                case "license_type": this.officeLicenseType = colVal.value != null && colVal.value is int ? (RALNEDORUpdates.OfficeLicenseType)((int)colVal.value) : RALNEDORUpdates.OfficeLicenseType.InOffice; break;
                // Falls back to Optometry under the same conditions, so a null business_sector
                // reads back as Optometry.
                case "business_sector": this.businessType = colVal.value != null && colVal.value is int ? (CrystalGUI.Version)((int)colVal.value) : CrystalGUI.Version.Optometry; break;
                case "fhir_server_enabled_remote":   this.fhirServerEnabledRemote = (bool)colVal.value; break;
                case "fhir_server_enabled_local":    this.fhirServerEnabledLocal = (bool)colVal.value; break;
                // Only a boxed long is accepted. An int or any other numeric type from the reader
                // also leaves the field null.
                case "fhir_server_organization_id":  this.fhirServerOrganizationId = colVal.value != null && colVal.value is long ? (long?)((long)colVal.value) : null; break;
                // A non-string value is turned into null instead of throwing, unlike the direct
                // casts used for comp_name, phone and email.
                case "fhir_server_tenant_id":        this.fhirServerTenantId = colVal.value != null && colVal.value is string ? (String)colVal.value : null; break;
                case "fhir_server_api_user_username": this.fhirServerApiUserUsername = colVal.value != null && colVal.value is string ? (String)colVal.value : null; break;
                case "fhir_server_api_user_password": this.fhirServerApiUserPassword = colVal.value != null && colVal.value is string ? (String)colVal.value : null; break;
                case "fhir_server_admin_user_username": this.fhirServerAdminUserUsername = colVal.value != null && colVal.value is string ? (String)colVal.value : null; break;
                case "fhir_server_admin_user_password": this.fhirServerAdminUserPassword = colVal.value != null && colVal.value is string ? (String)colVal.value : null; break;
            }
        }

        /// <summary>
        /// Handler bound to the same database location and external database as the entity, used
        /// for targeted column updates instead of whole-object writes.
        /// </summary>
        public class ObjSqlHandler : NORMETOObjectSqlHandler<Company_Web>
        {
            public ObjSqlHandler() : base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal, null) { }
            /// <summary>
            /// A cpmid below 1 is rejected before any query runs, so 0 and negative values return
            /// false.
            /// </summary>
            public bool update_fhir_server_enabled_local(int cpmid, bool enabled)
            {
                if (cpmid < 1)
                    return false;
                else
                {
                    SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                    // The column is taken from the shared list so that its type metadata travels
                    // with the new value in the SET collection.
                    SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("fhir_server_enabled_local"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, enabled)));

                    SqlQueryConditionCollection condCollWhere = new SqlQueryConditionCollection();
                    // The WHERE collection is built separately from the SET collection, and update
                    // receives the two as separate arguments.
                    SqlColumn col2 = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelixid"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName());
                    condCollWhere.setColumn(new SqlQueryCondition(new SqlColumnValue(col2, cpmid)));

                    // Sets fhir_server_enabled_local on the rows whose gartelixid equals cpmid;
                    // the result is whatever update reports.
                    return update(null, condColl, condCollWhere);
                }
            }

            /// <summary>
            /// Returns false without querying when the record is null or has no id.
            /// </summary>
            public bool update_processingError(hl7_record hl7Rec, bool processingError, String processingErrorMsg)
            {
                if (hl7Rec == null || !hl7Rec.id.HasValue)
                    return false;
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("processing_error"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, processingError)));
                SqlColumn col2 = ValneVo.SearchList_GetFirstMatching(new SqlColumn("processing_error_msg"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col2, processingErrorMsg)));

                SqlQueryConditionCollection condCollWhere = new SqlQueryConditionCollection();
                SqlColumn col3 = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName());
                condCollWhere.setColumn(new SqlQueryCondition(new SqlColumnValue(col3, hl7Rec.id.Value), SqlQueryCondition.Operator.EqualTo));

                // Passes the record's sourceTableNumber as the first argument to update, where
                // update_fhir_server_enabled_local passes null.
                bool success = update(hl7Rec.sourceTableNumber, condColl, condCollWhere);
                // The in-memory record changes only after update reports success, so a failed
                // write leaves hl7Rec exactly as it was.
                if (success)
                {
                    hl7Rec.processingError = processingError;
                    hl7Rec.processingErrorMsg = processingErrorMsg;
                }
                return success;
            }
        }

        #endregion SQL methods


        #region Comparer classes

        public class ComparerClasses
        {
            /// <summary>
            /// Orders companies by gartelixId using NORMETOInt's normal integer comparison. Both
            /// arguments are dereferenced directly, so a null argument throws.
            /// </summary>
            public class CompareGartelixId : IComparer<Company_Web>
            {
                public int Compare(Company_Web a, Company_Web b) { return CompareStatic(a, b); }
                public static int CompareStatic(Company_Web a, Company_Web b)
                {
                    return NORMETOInt.CompareNormal().Compare(a.gartelixId, b.gartelixId);
                }
            }
        }
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<Company_Web> GartelixIdComparer = null;
        /// <summary>
        /// Creates the comparer on the first call and returns that same instance on later calls.
        /// </summary>
        public static IComparer<Company_Web> CompareGartelixId()
        {
            if (GartelixIdComparer == null)
                GartelixIdComparer = new ComparerClasses.CompareGartelixId();
            return GartelixIdComparer;
        }

        #endregion Comparer classes


        #region ListContainer class

        /// <summary>
        /// This class contains a generic list attribute for a list of the class's objects,
        /// and it also contains methods that query
        /// SQL tables to select the relevant data of objects of the class's type, and
        /// add this selected data to the list attribute.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<Company_Web>
        {
            public ListContainer() : base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal, (String)null) { }

            /// <summary>
            /// Builds raw SQL that reads only id, active, beta and the two versions for members of
            /// one update group. The group id is a long, so its text form is appended into the
            /// query directly. Returns false when the query yields no reader or no rows, and true
            /// after appending at least one company.
            /// </summary>
            public bool select(long updateInfo_groupId)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select t1.gartelixid");
                sb.Append(", t1.active");
                sb.Append(", t1.beta");
                sb.Append(", t1.cversion");
                sb.Append(", t1.nversion");
                sb.Append(" from companies t1");
                sb.Append(" left join update_group_member t2");
                sb.Append(" on t1.gartelixid");
                sb.Append(" = t2.gartelix_id");
                // The where on t2 drops companies with no update_group_member row, so only members
                // of the group come back, ordered by gartelixid.
                sb.Append(" where t2.group_id = " + updateInfo_groupId);
                sb.Append(" order by t1.gartelixid");
                sb.Append(';');

                DatabaseReader sqlReader = SqlHandler.getWebDatabaseHandler_MySql(NORMETO_SSH_DB.ExternalDB.PatientPortal).runQuery(sb.ToString(), NORMETO_SSH_DB.ExternalDB.PatientPortal);
                // An empty result counts as failure, and the reader is closed on this path as well
                // as after the loop.
                if (sqlReader == null || !sqlReader.Read())
                {
                    DatabaseReader.close(sqlReader);
                    return false;
                }
                else
                {
                    // A do-while is used because the Read in the check above has already moved to
                    // the first row; a plain while loop would skip that row.
                    do
                    {
                        // Reader positions follow the select list: 0 is gartelixid, 1 active, 2
                        // beta, 3 cversion and 4 nversion.
                        Company_Web thisCompObj = new Company_Web(
                            sqlReader.getInt32(0),
                            sqlReader.GetInt16(1),
                            sqlReader.getInt32(2),
                            sqlReader.getString(3),
                            sqlReader.getString(4)
                            );
                        // Rows are appended, so any companies already in list remain.
                        list.Add(thisCompObj);
                    } while (sqlReader.Read());
                    DatabaseReader.close(sqlReader);
                    return true;
                }
            }

            /// <summary>
            /// Selects the id, name, contact and version columns for every company whose gartelixid
            /// appears in the list, using a SqlKata query compiled for MySQL.
            /// </summary>
            public bool select(List<int> gartelixIdList, ThreadWrapper bwWrap)
            {
                if (!ValneVo.NotNullOrEmpty<int>(gartelixIdList))
                    return true;  //Terrible, but returning false here would signal an error in the UI, and this case happens quite often.  Maybe for instance we haven't heard back from some of the Dumpsters yet, and it's after-hours, so no computers much have been reporting-in lately.

                // colColl and the SqlKata Select below name the same eight columns in the same
                // order.
                SqlColumnCollection colColl = new SqlColumnCollection();
                colColl.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelixid"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                colColl.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("comp_name"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                colColl.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("phone"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                colColl.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("email"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                colColl.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("active"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                colColl.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("beta"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                colColl.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("cversion"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                colColl.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("nversion"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));

                var queryBuilder = new SqlKata.Query();
                queryBuilder.From(new Company_Web().getTableName());
                queryBuilder.Select(new string[] {
                        "gartelixid",
                        "comp_name",
                        "phone",
                        "email",
                        "active",
                        "beta",
                        "cversion",
                        "nversion",
                    });
                // WhereIn produces an IN clause with one entry per id. A duplicate id in the list
                // only repeats an entry, and each matching row still comes back once.
                queryBuilder.WhereIn("gartelixid", gartelixIdList);
                var compiler = new SqlKata.Compilers.MySqlCompiler();
                // The compiled result is turned into text with ToString and handed to sqlSelect as
                // the query.
                var sqlResult = compiler.Compile(queryBuilder);

                SqlTableIdentifier tableId = new SqlTableIdentifier(new Company_Web().getTableName(), true);
                return this.sqlSelect(tableId, colColl, null, sqlResult.ToString(), false, null, true, false, bwWrap, null);
            }

            /// <summary>
            /// Reads only the caller's chosen columns for one company. A null or empty column
            /// collection returns false before any query runs.
            /// </summary>
            public bool select(SqlColumnCollection colColl, int gartelixid, ThreadWrapper bwWrap)
            {
                if (colColl == null || !ValneVo.NotNullOrEmpty<SqlColumn>(colColl.colList))
                    return false;

                var queryBuilder = new SqlKata.Query();
                queryBuilder.From(new Company_Web().getTableName());
                // The select list is built from colColl, so the query and the column collection
                // passed to sqlSelect name the same columns.
                queryBuilder.Select(ValneVo.ToArray(colColl.getColumnNameList()));

                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelixid"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName());
                queryBuilder.Where(col.name, gartelixid);

                // At most one row is read, so a duplicate gartelixid yields only the first match.
                queryBuilder.Limit(1);  //gartelixid should be a primary key, but in case it isn't...

                var compiler = new SqlKata.Compilers.MySqlCompiler();
                var sqlResult = compiler.Compile(queryBuilder);

                SqlTableIdentifier tableId = new SqlTableIdentifier(new Company_Web().getTableName(), true);
                return this.sqlSelect(tableId, colColl, null, sqlResult.ToString(), false, null, true, false, bwWrap, null);
            }

            /// <summary>
            /// Returns the caller's chosen columns for rows whose gartelixid differs from the given
            /// one, filtered by the given organization id and tenant id; each of those two
            /// conditions is added with an Or conjunction.
            /// </summary>
            public bool select_fhirServerOrganizationAndTenantId(SqlColumnCollection colColl, int gartelixid, long? fhirServerOrganizationId, String fhirServerTenantId, ThreadWrapper bwWrap)
            {
                if (colColl == null || !ValneVo.NotNullOrEmpty<SqlColumn>(colColl.colList))
                    return false;

                var queryBuilder = new SqlKata.Query();
                queryBuilder.From(new Company_Web().getTableName());
                queryBuilder.Select(ValneVo.ToArray(colColl.getColumnNameList()));

                SqlColumn col = null;
                SqlQueryConditionCollection condCollWhere = new SqlQueryConditionCollection();
                
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelixid"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName());
                // The gartelixid test uses NotEqualTo, so the company with that id is left out of
                // the results.
                condCollWhere.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixid), SqlQueryCondition.Operator.NotEqualTo, SqlQueryCondition.ConjunctionOperator.And, 0),  SqlQueryCondition.ConjunctionOperator.And, new System.Collections.Generic.List<int?>() { 0 } );

                // A null organization id adds no condition; a null or empty tenant id below adds
                // none either, and with both absent only the gartelixid exclusion remains.
                if (fhirServerOrganizationId != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("fhir_server_organization_id"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName());
                    condCollWhere.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fhirServerOrganizationId.Value), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or, 0),  SqlQueryCondition.ConjunctionOperator.And, new System.Collections.Generic.List<int?>() { 1, 0 } );
                }

                // An empty tenant string is treated the same as null.
                if (fhirServerTenantId != null && fhirServerTenantId.Length != 0)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("fhir_server_tenant_id"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName());
                    condCollWhere.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fhirServerTenantId), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or, 0),  SqlQueryCondition.ConjunctionOperator.And, new System.Collections.Generic.List<int?>() { 1, 1 } );
                }

                // Unlike the other selects, this one passes the condition collection to sqlSelect
                // instead of compiled SQL text.
                return this.sqlSelect(null, colColl, condCollWhere, false, bwWrap);
            }
        }

        #endregion ListContainer class
    }
}
