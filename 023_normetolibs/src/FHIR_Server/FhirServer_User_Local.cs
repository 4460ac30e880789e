/*
 * Represents one row of the fhir_server_user_local table, holding a user type, user id, username,
 * email and a sent-email flag, plus the inherited date. A lazily built static column list maps
 * fields to SQL columns. setMemberFromSqlValue fills fields when reading. The two get…SqlValues
 * methods supply the (user_type, user_id) key for select and insert, and the remaining fields for
 * insert and update. The nested ListContainer loads rows filtered by type and by one id or a list
 * of ids, ObjSqlHandler deletes by type and id, and the comparer factories order instances by
 * type, id or both.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using normeto.opti.utilities;


namespace normeto.libs.FHIR_Server
{
    [Serializable]
    public class FhirServer_User_Local : NORMETOObject
    {

        /// <summary>
        /// The numeric values are what gets stored in the user_type column through userType, so
        /// renumbering a member changes the meaning of rows already saved.
        /// </summary>
        public enum UserType
        {
            None = 0,
            Api = 1,
            Admin = 2,
            Provider = 3,
            Patient = 4
        }


        #region members

        /// <summary>
        /// Holds the raw int behind UserTypeEnum and is the value written to and read from
        /// user_type; any int is accepted, including ones no UserType member names.
        /// </summary>
        public int userType;
        public int userId;
        public string username;
        public string email;

        /// <summary>
        /// Not set by the parameterised constructor, so new instances start with false; it is
        /// written on insert and update and takes part in Equals.
        /// </summary>
        public bool sent_email;
        #endregion members


        #region property



        /// <summary>
        /// Casting an int that no member names, for example 7, gives an unnamed UserType value
        /// rather than an exception.
        /// </summary>
        public UserType UserTypeEnum
        {
            get { return (UserType)userType; }
            set { userType = (int)value; }
        }
        #endregion property



        #region construction

        public FhirServer_User_Local() : base() { }

        /// <summary>
        /// date is an inherited member; here it is persisted through the datet column, as seen in
        /// setMemberFromSqlValue and getDerivedSqlValues.
        /// </summary>
        public FhirServer_User_Local(UserType userType, int userId, string username, string email, DateTime? date) : base()
        {
            this.userType = (int)userType;
            this.userId = userId;
            this.username = username;
            this.email = email;
            this.date = date;
        }

        #endregion construction


        #region object_functions

        /// <summary>
        /// Builds two identifiers, the inherited acctid and userType; userId does not appear in
        /// this list.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, acctid));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, userType));
                return idList;
            }
        }

        /// <summary>
        /// Anything that is not a FhirServer_User_Local, including a subclass-unrelated object or
        /// null, is unequal; matching objects go to the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is FhirServer_User_Local)) return false;
            return Equals((FhirServer_User_Local)obj);
        }


        public virtual bool Equals(FhirServer_User_Local other)
        {
            if (other == null) return false;
            // Delegates to the static comparison so that null handling and field checks live in
            // one place.
            return FhirServer_User_Local.Equals(this, other);
        }


        /// <summary>
        /// Two nulls are equal and one null is unequal. Otherwise every field declared here is
        /// compared, cheapest ints first, returning false on the first mismatch, and only then is
        /// inherited state compared through NORMETOObject.Equals.
        /// </summary>
        public static bool Equals(FhirServer_User_Local a, FhirServer_User_Local b)
        {
            if (a == null && b == null) return true;
            if (a == null && b != null || a != null && b == null) return false;
            if (!a.userType.Equals(b.userType)) return false;
            if (!a.userId.Equals(b.userId)) return false;
            if (!string.Equals(a.username, b.username)) return false;
            if (!string.Equals(a.email, b.email)) return false;


            // object.Equals boxes both bools and compares their values, giving the same result as
            // comparing them with ==.
            if (!object.Equals(a.sent_email, b.sent_email)) return false;
            return NORMETOObject.Equals(a, b);
        }



        /// <summary>
        /// A source of another type is ignored without error; a matching source is copied with
        /// copyId true and partialClone false.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is FhirServer_User_Local)) return;
            Copy((FhirServer_User_Local)source, true, false);
        }


        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is FhirServer_User_Local)) return;
            Copy((FhirServer_User_Local)source, copyId, partialClone);
        }


        /// <summary>
        /// Assigns each field declared here, string references included, then passes copyId and
        /// partialClone on to BaseCopy for inherited state.
        /// </summary>
        public virtual void Copy(FhirServer_User_Local source, bool copyId, bool partialClone)
        {
            if( source == null ) return;

            this.userType = source.userType;
            this.userId = source.userId;
            this.username = source.username;
            this.email = source.email;

            this.sent_email = source.sent_email;

            BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// The hash comes only from BaseGetHashCode, so changing userType, userId, username, email
        /// or sent_email does not change it.
        /// </summary>
        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }
        #endregion object_functions



        #region tableFns

        public override string TableName { get { return "fhir_server_user_local"; } }

        /// <summary>
        /// These three statics implement double-checked lazy initialisation shared by every
        /// instance; the flag is set only after the list is fully built and trimmed.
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
                // The first check avoids taking the lock once the list exists; the second, inside
                // the lock, stops a thread that waited from building the list again.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            // Base columns come first and this table's columns are appended; the
                            // sort and removals below then apply to the combined list, whichever
                            // side a removed column came from.
                            sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>() {
                                
                                new SqlColumn("user_type", SqlColumn.DataType.Int32),
                                new SqlColumn("user_id", SqlColumn.DataType.Int32),
                                new SqlColumn("username", SqlColumn.DataType.String),
                                new SqlColumn("email", SqlColumn.DataType.String),
                                new SqlColumn("sent_email", SqlColumn.DataType.Bool),
                                new SqlColumn("datet", SqlColumn.DataType.DateTime)});

                            // The final order is by column name as CompareName defines it, not the
                            // order in which the columns were added.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            // id, insert_guid and xml are dropped from the column list used for
                            // this table.
                            ValneVo.RemoveAllMatching(new SqlColumn("id"), sqlColumnList, SqlColumn.CompareName());
                            ValneVo.RemoveAllMatching(new SqlColumn("insert_guid"), sqlColumnList, SqlColumn.CompareName());
                            ValneVo.RemoveAllMatching(new SqlColumn("xml"), sqlColumnList, SqlColumn.CompareName());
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
            // Every instance returns the same shared static list object.
            get { return SqlColumnListStatic; }
        }


        /// <summary>
        /// The column name picks the field. user_type, user_id and sent_email are unboxed to
        /// non-nullable types, so those values must be exactly int or bool. datet may be null. Any
        /// name not listed here goes to the base setter.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {

 
                case "user_type":
                    this.userType = (int)colVal.value;
                    break;

                case "user_id":
                    this.userId = (int)colVal.value;
                    break;

                case "username":
                    this.username = (string)colVal.value;
                    break;
                case "datet":
                    this.date = (DateTime?)colVal.value;
                    break;
                case "email":
                    this.email = (string)colVal.value;
                    break;
                case "sent_email":
                    this.sent_email = (bool)colVal.value;
                    break;

                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// For Select and Insert only, adds user_type and user_id conditions from the current
        /// fields; Update and Delete add nothing here. idNotIncluded always comes back false.
        /// </summary>
        public override void getBaseSqlValues_id(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, out bool idNotIncluded)
        {
            SqlColumn col = null;
            idNotIncluded = false;
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
            // A null collection is replaced with a new one before this check, so the caller always
            // receives a usable collection through the ref parameter.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_type"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, userType)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, userId)));

           }
        }
         

        /// <summary>
        /// On Insert and Update, adds datet, username, email and sent_email. An Insert therefore
        /// carries all six own columns once the key method has run, while an Update carries only
        /// these four and leaves user_type and user_id as they are.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            SqlColumn col = null;
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, date)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("username"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, username)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("email"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, email)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("sent_email"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, sent_email)));
            }
        }


        /// <summary>
        /// Reports a key as present whatever the field values, so even a new instance with userId 0
        /// passes this check.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return true;
        }

        #endregion tableFns



        #region containerClass

        public class ListContainer : NORMETOObjectListContainer<FhirServer_User_Local>
        {
            public ListContainer() : base() { }



            /// <summary>
            /// Filters are optional: a null argument adds no condition, so select(null, null, w)
            /// has no filter on type or id. For example, select(UserType.Patient, 12, w) adds
            /// user_type = 4 and user_id = 12 and selects every column in the static list.
            /// </summary>
            public Boolean select(UserType? userType, int? userId, ThreadWrapper bwWrap)
            {
                // A userId of 0 or less throws before any query runs; null skips the check.
                if (userId.HasValue && userId.Value < 1) throw new Exception();
                SqlColumn col = null;
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(SqlColumnListStatic));
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();

                if (userType.HasValue)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_type"), SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)userType.Value)));
                }

                if (userId.HasValue)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_id"), SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, userId.Value)));
                }

                return sqlSelect(null, colColl, queryCondColl, false, bwWrap);
            }
            /// <summary>
            /// Here the ids are matched with an In condition, for example [3, 7] gives user_id In
            /// (3, 7). A null or empty list adds no id filter at all, so it widens the query rather
            /// than returning nothing. No range check is made on the ids.
            /// </summary>
            public Boolean select(UserType? userType, List<int> userIdList, ThreadWrapper bwWrap)
            {
                SqlColumn col = null;
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(SqlColumnListStatic));
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();

                if (userType.HasValue)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_type"), SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)userType.Value)));
                }

                if (ValneVo.NotNullOrEmpty(userIdList))
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_id"), SqlColumnListStatic, SqlColumn.CompareName());
                    // The In condition takes a list of object, so the ints are converted before
                    // the value is built.
                    List<object> values = ListUtil.convertListToListOfObject<object>(userIdList);
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, values), SqlQueryCondition.Operator.In));
                }

                return sqlSelect(null, colColl, queryCondColl, false, bwWrap);
            }


        }

        #endregion containerClass


        #region SqlHandlerClass

        public class ObjSqlHandler : NORMETOObjectSqlHandler<FhirServer_User_Local>
        {
            public ObjSqlHandler() : base() { }

            /// <summary>
            /// Deletes by both key columns. Only the boolean from the base delete is returned, and
            /// the affected row count is dropped.
            /// </summary>
            public Boolean delete(UserType userType, int userId)
            {
                SqlColumn col = null;
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_type"), SqlColumnListStatic, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)userType)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_id"), SqlColumnListStatic, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, userId)));

                int affectedRows = 0;
                return delete(null, queryCondColl, out affectedRows);
            }
        }

        #endregion SqlHandlerClass



        #region comparerClass

        /// <summary>
        /// Each cached comparer is created on the first call to its factory method below and reused
        /// after that.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        static IComparer<FhirServer_User_Local> UserTypeComparer = null;
        [NonSerialized]
        [XmlIgnore]
        static IComparer<FhirServer_User_Local> UserIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        static IComparer<FhirServer_User_Local> UserTypeAndUserIdComparer = null;

        public class ComparerClasses
        {
            public class CompareUserType : IComparer<FhirServer_User_Local>
            {
                public int Compare(FhirServer_User_Local a, FhirServer_User_Local b) { return CompareStatic(a, b); }
                public static int CompareStatic(FhirServer_User_Local a, FhirServer_User_Local b)
                {
                    // Fields are read from a and b directly, so both must be non-null.
                    return NORMETOInt.CompareNormal().Compare(a.userType, b.userType);
                }
            }
            public class CompareUserId : IComparer<FhirServer_User_Local>
            {
                public int Compare(FhirServer_User_Local a, FhirServer_User_Local b) { return CompareStatic(a, b); }
                public static int CompareStatic(FhirServer_User_Local a, FhirServer_User_Local b)
                {
                    return NORMETOInt.CompareNormal().Compare(a.userId, b.userId);
                }
            }
            public class CompareUserTypeAndUserId : IComparer<FhirServer_User_Local>
            {
                public int Compare(FhirServer_User_Local a, FhirServer_User_Local b) { return CompareStatic(a, b); }
                public static int CompareStatic(FhirServer_User_Local a, FhirServer_User_Local b)
                {
                    // Type decides first and id breaks ties. For example, Admin (2) with id 9
                    // sorts before Provider (3) with id 1, while two Admins fall through to their
                    // ids.
                    int result = FhirServer_User_Local.CompareUserType().Compare(a, b);
                    if (result != 0) return result;
                    return FhirServer_User_Local.CompareUserId().Compare(a, b);
                }
            }
        }


        /// <summary>
        /// This method and the two that follow create the comparer on first use and then return the
        /// cached instance.
        /// </summary>
        public static IComparer<FhirServer_User_Local> CompareUserType()
        {
            if (UserTypeComparer == null) UserTypeComparer = new ComparerClasses.CompareUserType();
            return UserTypeComparer;
        }
        public static IComparer<FhirServer_User_Local> CompareUserId()
        {
            if (UserIdComparer == null) UserIdComparer = new ComparerClasses.CompareUserId();
            return UserIdComparer;
        }
        public static IComparer<FhirServer_User_Local> CompareUserTypeAndUserId()
        {
            if (UserTypeAndUserIdComparer == null) UserTypeAndUserIdComparer = new ComparerClasses.CompareUserTypeAndUserId();
            return UserTypeAndUserIdComparer;
        }
        #endregion comparerClass
    }
}
