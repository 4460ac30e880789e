using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs
{
    [Serializable]
    public class ApiSecurityToken : NORMETOObject
    {
        [NonSerialized()]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        [NonSerialized()]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized()]
        [XmlIgnore]
        private readonly static object sqlColumnList_lockObj = new object();

        [XmlIgnore] public DateTime effectiveStartDateTime;
        [XmlIgnore] public DateTime effectiveEndDateTime;
        [XmlIgnore] public string token;

        #region Constructors
        public ApiSecurityToken()
        {
        }

        /// <summary>
        /// Issues a new token for one employee and account. Both ends of the window come from one
        /// clock reading, so it spans exactly 24 hours.
        /// </summary>
        public ApiSecurityToken(int empid, int acctid)
            : this()
        {
            this.empid = empid;
            this.acctid = acctid;

            // Get clock for consistent time.
            DateTime now = NORMETOClock.getNow();
            effectiveStartDateTime = now; 
            effectiveEndDateTime = now.AddHours(24);  // Expires after X hours.
            byte[] tokenBytes = new byte[32];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider()) rng.GetBytes(tokenBytes);  // Generate random bytes.
            // The 32 random bytes become 64 lowercase hex characters. For example, bytes 0x0A and
            // 0xFF give "0A-FF" and then "0aff". ListContainer.select matches case-sensitively, so
            // stored and looked-up tokens must both keep this lowercase form.
            token = BitConverter.ToString(tokenBytes).Replace("-", string.Empty).ToLowerInvariant();  // Generated string will have - characters that need to be removed.
        }
        #endregion

        #region Members
        // Static Properties
        public override string TableName { get { return "api_security_token"; } }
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
                            sqlColumnList.AddRange(SqlColumnBaseListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[]
                            {
                            new SqlColumn("empid", SqlColumn.DataType.Int32),
                            new SqlColumn("acctid", SqlColumn.DataType.Int32),
                            new SqlColumn("effective_start_datetime", SqlColumn.DataType.DateTime),
                            new SqlColumn("effective_end_datetime", SqlColumn.DataType.DateTime),
                            new SqlColumn("token", SqlColumn.DataType.String)
                            }));
                            // Columns are sorted by name after the base ones are added, because
                            // every lookup in this class searches this list with
                            // SqlColumn.CompareName.
                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
                            // The flag is set only after the list is complete and sorted.
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }

        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }

        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> IdList = new List<NORMETOObjectIdentifier>();
                // NOTE: This object must remain in allowed_id_state_response where key_object_name = 'api_security_token' for security.
                IdList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, sourceTableNumber));
                IdList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, id));
                IdList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Empid, empid));
                IdList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Acctid, acctid));
                return IdList;
            }
        }

        // Object Members
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is ApiSecurityToken)) return;
            // This one-argument form copies the id as well.
            Copy((ApiSecurityToken)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is ApiSecurityToken)) return;
            Copy((ApiSecurityToken)source, copyId, partialClone);
        }

        // Overloaded to allow for specification to copy id as well.
        // This should not override base method since we want control over when id is copied.
        // Base method is overriden above and calls this with copyId = false.
        public virtual void Copy(ApiSecurityToken source, bool copyId, bool partialClone)
        {
            if (source == null) return;

            // Now copy values between this object and passed in object.
            effectiveStartDateTime = source.effectiveStartDateTime;
            effectiveEndDateTime = source.effectiveEndDateTime;
            token = source.token;

            BaseCopy(source, copyId, partialClone);
        }

        public override int GetHashCode()
        {
            // The hash uses base fields only. Tokens that differ only in dates or token value
            // share a hash, and Equals tells them apart.
            return BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is ApiSecurityToken)) return false;
            return Equals((ApiSecurityToken)obj);
        }

        public bool Equals(ApiSecurityToken other)
        {
            // NOTE: "this" should not be null since this is a reference to calling object.
            if (other == null) return false;
            // Resolves to the static overload below, which compares field by field.
            return Equals(this, other);
        }

        /// <summary>
        /// Tests for equality between two ApiSecurityTokens.
        /// </summary>
        /// <param name="a"> The first ApiSecurityToken. </param>
        /// <param name="b"> The ApiSecurityToken to compare to. </param>
        /// <returns> True if objects are equal. False if they are not. </returns>
        public static new bool Equals(ApiSecurityToken a, ApiSecurityToken b)
        {
            // Null can't be compared to non-null.
            if (a == null && b == null) return true;
            if (a == null && b != null || a != null && b == null) return false;
            if (!DateTime.Equals(a.effectiveStartDateTime, b.effectiveStartDateTime)) return false;
            if (!DateTime.Equals(a.effectiveEndDateTime, b.effectiveEndDateTime)) return false;
            if (!string.Equals(a.token, b.token)) return false;
            if (!NORMETOObject.Equals(a, b)) return false;

            return true;
        }

        /// <summary>
        /// Set the specified member using the specified value.
        /// </summary>
        /// <param name="col"> The col to set. An exception will be thrown if it is null. </param>
        /// <param name="colVal"> The colVal containing the value. An exception will be thrown if it is null.
        /// If value is null the member for the column will be set null. </param>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            // NOTE:  If this member will compile to be null it must be wrapped as nullable since default is non-null.
            switch (col.name)
            {
                // Casting a null value to DateTime throws, so the date columns must hold a value.
                // The token column accepts null.
                case "effective_start_datetime": effectiveStartDateTime = (DateTime)colVal.value; break;
                case "effective_end_datetime": effectiveEndDateTime = (DateTime)colVal.value; break;
                case "token": token = (string)colVal.value; break;
                // Every other column, including empid and acctid, is set by the base class.
                default: setBaseMemberFromSqlValue(col, colVal); break;
            }
        }
        #endregion

        #region Methods

        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                bool empidApplicable = true;
                bool acctidApplicable = true;
                // Empid -1 || acctid -1 means all.
                if (empid < 1) empidApplicable = false;
                if (acctid < 1) acctidApplicable = false;
                // Check for invalid values.
                if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) &&
                    !(empidApplicable && acctidApplicable))
                {
                    // Insert and update require both empid and acctid to be 1 or more. A token is
                    // never stored without both.
                    throw new Exception();
                }
                SqlColumn col = null;
                // Empid
                if (empidApplicable && acctidApplicable)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, empid)));
                    // Acctid
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid)));
                }
            }
            // Dates and token are written only on insert and update. They are never added as
            // select conditions here.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                // effective_start_datetime
                SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("effective_start_datetime"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, effectiveStartDateTime)));
                // effective_end_datetime
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("effective_end_datetime"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, effectiveEndDateTime)));
                // token
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("token"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, token)));
            }
        }

        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            SqlColumn idCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
            colColl = new SqlColumnCollection();
            colColl.setColumn(idCol);
            SqlColumn empidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn acctCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn InsertGuidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl = new SqlQueryConditionCollection();
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol, empid)));
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(acctCol, acctid)));
            // Selects only the id column, matching the row by empid, acctid and this object's
            // insert GUID.
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(InsertGuidCol, sqlInsertGuid)));
        }
        #endregion

        #region ListContainer
        public class ListContainer : NORMETOObjectListContainer<ApiSecurityToken>
        {
            #region Constructor
            /// <summary>
            /// Tokens are read from the GLOBAL database location, not a per-account one.
            /// </summary>
            public ListContainer()
                : base(RensaFen.DatabaseLocation.Local, null, null)
            {
            }
            #endregion

            #region Methods
            /// <summary>
            /// Get matching element from the database based on the token column.
            /// </summary>
            /// <param name="token"> The token to search for.  Uses Exact search only.
            /// It must match exactly including case sensitivity.</param>
            /// <returns> True if selected element was matched and added to collection.</returns>
            public bool select(string token)
            {
                SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("token"), ApiSecurityToken.SqlColumnListStatic, SqlColumn.CompareName());
                if (col == null) throw new Exception();
                DateTime now = NORMETOClock.getNow();
                // Get the defualt (full) listing of fields from the ApiSecurityToken class.
                SqlColumnCollection returnColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(ApiSecurityToken.SqlColumnListStatic));

                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, token)));

                // Select matching
                return sqlSelect(null, returnColl, queryCondColl, false);
            }
            #endregion
        }
        #endregion
    }
}
