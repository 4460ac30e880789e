/*
 * Maps rows of the file_users2 table in the web PatientPortal database to objects of this class.
 * Field values move through the shared, name-sorted column list. Rows are read in by
 * setMemberFromSqlValue, and the object's values are written out as id conditions (Select/Insert)
 * and data conditions (Insert/Update). The nested ListContainer loads lists of rows filtered by
 * gartelixid and optional account ids. ObjSqlHandler runs aggregate queries for distinct account
 * ids and row counts. acctid and date are inherited members that this class reads and writes
 * alongside its own fields.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using normeto.opti.utilities;
using System.Data;

namespace normeto.libs
{
    /// <summary>
    /// Row of file_users2 whose identity is the triple gartelixid, acctid and refid. acctid and
    /// date are not declared here; they come from NORMETOObject and are set in the constructor and
    /// the SQL mapping.
    /// </summary>
    [Serializable]
    public class FileUsers2_Web : NORMETOObject
    {
        #region Public Variables

        /// <summary>
        /// First part of the composite id; every select and count in this file can filter on it.
        /// </summary>
        public int gartelixid;
        /// <summary>
        /// Third part of the composite id, after gartelixid and acctid.
        /// </summary>
        public int refid;
        public string username;
        public string password;
        public string notes;
        public string email;
        /// <summary>
        /// Stored in the maxtries column, read back in setMemberFromSqlValue and compared in
        /// Equals.
        /// </summary>
        public int maxtries;

        #endregion Public Variables


        #region Constructor

        /// <summary>
        /// The Web location and PatientPortal database passed here are the same pair used by
        /// ListContainer and ObjSqlHandler, so all three reach the same table.
        /// </summary>
        public FileUsers2_Web() : base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal) { }

        /// <summary>
        /// Fills every column of the row. acctid and date are assigned to inherited members, and
        /// date lands in the createdate column.
        /// </summary>
        public FileUsers2_Web(
            int garteLixId,
            int refid,
            int acctid,
            string username,
            string password,
            DateTime date,
            string email,
            string notes,
            int maxtries)
            : base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal)
        {
            this.gartelixid = garteLixId;
            this.refid = refid;
            this.acctid = acctid;
            this.username = username;
            this.password = password;
            this.date = date;
            this.email = email;
            this.notes = notes;
            this.maxtries = maxtries;
        }

        #endregion Constructor


        #region IdList

        /// <summary>
        /// Lists the id values in the order gartelixid, acctid, refid, which is the same order
        /// getBaseSqlValues_id adds them as conditions.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();

                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, gartelixid));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, acctid));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, refid));

                return idList;
            }
        }

        #endregion IdList


        #region Equals

        public override int GetHashCode()
        {
            // Hashes through the base, so the hash does not depend on the fields compared in the
            // static Equals.
            return BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            // A null or non-FileUsers2_Web argument is never equal; matching objects are handed on
            // as NORMETOObject.
            if (obj == null)
                return false;

            FileUsers2_Web objToCompareTo = obj as FileUsers2_Web;
            if (objToCompareTo == null)
                return false;

            return Equals((NORMETOObject)objToCompareTo);
        }

        public static bool Equals(FileUsers2_Web a, FileUsers2_Web b)
        {
            // Two nulls count as equal and one null as unequal, so the field checks below always
            // see two objects.
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null) || (a != null && b == null))
                return false;

            if (!a.gartelixid.Equals(b.gartelixid))
                return false;

            if (!a.refid.Equals(b.refid))
                return false;

            // string.Equals treats two null strings as equal and compares by character, so case
            // differences make rows unequal.
            if (!string.Equals(a.username, b.username))
                return false;

            if (!string.Equals(a.password, b.password))
                return false;

            if (!string.Equals(a.notes, b.notes))
                return false;

            if (!string.Equals(a.email, b.email))
                return false;

            if (!a.maxtries.Equals(b.maxtries))
                return false;

            // After the fields declared here match, the base comparison decides the rest.
            return NORMETOObject.Equals(a, b);
        }

        #endregion Equals


        #region Copy

        public override void Copy(NORMETOObject source)
        {
            // A source of another type is ignored silently and leaves this object unchanged.
            if (source == null || !(source is FileUsers2_Web))
                return;

            // Copies with copyId true and partialClone false, so the one-argument form also takes
            // the id.
            Copy((FileUsers2_Web)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is FileUsers2_Web))
                return;

            Copy((FileUsers2_Web)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies the fields declared here, then leaves the inherited members and the handling of
        /// copyId and partialClone to BaseCopy.
        /// </summary>
        public virtual void Copy(FileUsers2_Web source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            this.gartelixid = source.gartelixid;
            this.refid = source.refid;
            this.username = source.username;
            this.password = source.password;
            this.notes = source.notes;
            this.email = source.email;
            this.maxtries = source.maxtries;

            BaseCopy(source, copyId, partialClone);
        }

        #endregion Copy


        #region SqlColumnList

        /// <summary>
        /// Table that every query built from this class targets.
        /// </summary>
        public override string TableName { get { return "file_users2"; } }

        /// <summary>
        /// Built once and shared by all instances; filled and sorted lazily by SqlColumnListStatic.
        /// </summary>
        [XmlIgnore]
        [NonSerialized]
        private static List<SqlColumn> sqlColumnList = null;
        [XmlIgnore]
        [NonSerialized]
        private static bool sqlColumnList_isInit = false;
        /// <summary>
        /// Guards the first build of the column list across threads.
        /// </summary>
        [XmlIgnore]
        [NonSerialized]
        private static readonly object sqlColumnList_lockObj = new object();

        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Double-checked: the unlocked test skips the lock once the list is ready, and the
                // second test under the lock keeps two threads from each building it.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            // Nine columns; acctid and createdate map to inherited members rather
                            // than fields of this class.
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[]{
                                new SqlColumn( "gartelixid", SqlColumn.DataType.Int32 ),
                                new SqlColumn( "refid", SqlColumn.DataType.Int32 ),
                                new SqlColumn( "username", SqlColumn.DataType.String ),
                                new SqlColumn( "password", SqlColumn.DataType.String ),
                                new SqlColumn( "acctid", SqlColumn.DataType.Int32 ),
                                new SqlColumn( "notes", SqlColumn.DataType.String ),
                                new SqlColumn( "email", SqlColumn.DataType.String ),
                                new SqlColumn( "createdate", SqlColumn.DataType.DateTime ),
                                new SqlColumn( "maxtries", SqlColumn.DataType.Int32 )
                            }));
                            // Sorted by name with the same comparer that the
                            // SearchList_GetFirstMatching lookups use.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            // Set only after the list is filled and sorted.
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
                // Every instance returns the same static list, so changing it changes the columns
                // for all of them.
                return SqlColumnListStatic;
            }
        }

        public override void setMemberFromSqlValue(
            SqlColumn col,
            SqlColumnValue colVal
            )
        {
            // Converts each column by a direct cast, so the value must already hold the matching
            // type, such as an int for gartelixid.
            switch (col.name)
            {
                case "gartelixid":
                    this.gartelixid = (int)colVal.value;
                    break;
                case "refid":
                    this.refid = (int)colVal.value;
                    break;
                case "username":
                    this.username = (string)colVal.value;
                    break;
                case "password":
                    this.password = (string)colVal.value;
                    break;
                case "createdate":
                    // createdate fills the inherited nullable date, so a database null is kept as
                    // null.
                    this.date = (DateTime?)colVal.value;
                    break;
                case "notes":
                    this.notes = (string)colVal.value;
                    break;
                case "email":
                    this.email = (string)colVal.value;
                    break;
                case "maxtries":
                    this.maxtries = (int)colVal.value;
                    break;
                default:
                    // acctid has no case here and reaches the base setter, as does any other
                    // column not listed.
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// Adds gartelixid, acctid and refid as conditions only for Select and Insert; for other
        /// actions the collection is left as given. idNotIncluded is always false.
        /// </summary>
        public override void getBaseSqlValues_id(
            SqlHandler.SqlActionType sqlActionType,
            ref SqlQueryConditionCollection queryCondColl,
            bool forceAll,
            out bool idNotIncluded
        )
        {
            SqlColumn col = null;
            idNotIncluded = false;
            // A null collection is replaced with a new one; because it is passed by ref, the
            // caller receives it.
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelixid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixid)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("refid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, refid)));
            }
        }

        /// <summary>
        /// For Insert and Update, adds username, password, notes, email and createdate (from date)
        /// as column values; Select and other actions add nothing.
        /// </summary>
        public override void getDerivedSqlValues(
            SqlHandler.SqlActionType sqlActionType,
            ref SqlQueryConditionCollection queryCondColl,
            bool forceAll,
            bool idNotIncluded
        )
        {
            SqlColumn col = null;
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("username"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, username)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("password"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, password)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("notes"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, notes)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("email"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, email)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("createdate"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, date)));
            }
        }

        #endregion SqlColumnList


        /// <summary>
        /// Reports the key as set whatever the three id fields hold.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return true;
        }

        protected override void deserialize<T>(string xml)
        {
        }


        /// <summary>
        /// Loads lists of rows from the same table and database as the parent class.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<FileUsers2_Web>
        {
            public ListContainer() : base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal) { }

            /// <summary>
            /// Filters on gartelixid and, when acctid has a value, on acctid as well. For example,
            /// select(5, null, w) returns every row with gartelixid 5.
            /// </summary>
            public bool select(
                int garteLixId,
                int? acctid,
                ThreadWrapper bwWrap
                )
            {
                // Selects every column, using a collection made from the shared column list.
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(FileUsers2_Web.SqlColumnListStatic));
                SqlColumn col = null;
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelixid"), FileUsers2_Web.SqlColumnListStatic, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, garteLixId), SqlQueryCondition.Operator.EqualTo));

                if (acctid.HasValue)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), FileUsers2_Web.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid.Value), SqlQueryCondition.Operator.EqualTo));
                }

                return sqlSelect(null, colColl, queryCondColl, false, bwWrap);
            }

            /// <summary>
            /// A null column collection means all columns. A null or empty acctidList adds no
            /// account filter, so all rows for the gartelixid match.
            /// </summary>
            public bool select(
                SqlColumnCollection colColl,
                int garteLixId,
                List<int> acctidList,
                ThreadWrapper bwWrap
                )
            {
                if (colColl == null)
                    colColl = new SqlColumnCollection(ValneVo.getNewList(FileUsers2_Web.SqlColumnListStatic));

                SqlColumn col = null;
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelixid"), FileUsers2_Web.SqlColumnListStatic, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, garteLixId), SqlQueryCondition.Operator.EqualTo));

                if (ValneVo.NotNullOrEmpty(acctidList))
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), FileUsers2_Web.SqlColumnListStatic, SqlColumn.CompareName());
                    // Boxes the ints so that the In condition gets a list of objects; for example,
                    // [3, 7] filters acctid IN (3, 7).
                    List<object> matchList = ListUtil.convertListToListOfObject<object>(acctidList);
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, matchList), SqlQueryCondition.Operator.In));
                }

                return sqlSelect(null, colColl, queryCondColl, false, bwWrap);
            }
        }


        /// <summary>
        /// Runs queries on file_users2 that return aggregates instead of whole rows.
        /// </summary>
        public class ObjSqlHandler : NORMETOObjectSqlHandler<FileUsers2_Web>
        {
            public ObjSqlHandler() : base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal) { }

            /// <summary>
            /// Returns the distinct acctid values for one gartelixid, or null when the query fails
            /// or no row holds an int.
            /// </summary>
            public List<int> getAcctids(int garteLixId, ThreadWrapper bwWrap)
            {
                SqlColumnCollection outputCols = new SqlColumnCollection();
                // The SQL expression is passed as the column name, so the value is read from the
                // first column of each row.
                outputCols.setColumn(new SqlColumn("distinct(acctid)", SqlColumn.DataType.Int32));

                SqlQueryConditionCollection sqlQueryCondColl = new SqlQueryConditionCollection();
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelixid"), FileUsers2_Web.SqlColumnListStatic, SqlColumn.CompareName());
                sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, garteLixId), SqlQueryCondition.Operator.EqualTo));

                SqlQueryOutput queryOutput = select(outputCols, sqlQueryCondColl, bwWrap);
                if (queryOutput == null || queryOutput.rowValColl == null || !queryOutput.rowValColl.ready())
                    return null;

                // Starts as null and is passed by ref so the insert helper can add to it; if no
                // row passes the checks, null is returned rather than an empty list.
                List<int> resultList = null;
                foreach (RowValue resultRow in queryOutput.rowValColl.rowValueList)
                {
                    // Skips rows that are not ready or whose first value is not an int.
                    if (!resultRow.ready() || resultRow.colValueList[0].value == null || !(resultRow.colValueList[0].value is int))
                        continue;

                    // Inserts each id in the order given by NORMETOInt.CompareNormal, so the
                    // result comes back sorted, not in row order.
                    ValneVo.InsertIntoSortedList(ref resultList, (int)resultRow.colValueList[0].value, NORMETOInt.CompareNormal());
                }

                return resultList;
            }

            /// <summary>
            /// Counts rows matching the given filters; a null gartelixid or an empty username or
            /// password drops that filter, so all three left out counts the whole table.
            /// </summary>
            public int getCount(
                int? gartelixid,
                string username,
                string password,
                ThreadWrapper threadWrap
                )
            {
                SqlColumn col = null;

                SqlColumnCollection outputCols = new SqlColumnCollection();
                outputCols.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));

                SqlQueryConditionCollection sqlQueryCondColl = new SqlQueryConditionCollection();
                if (gartelixid != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelixid"), FileUsers2_Web.SqlColumnListStatic, SqlColumn.CompareName());
                    // These conditions name no operator, unlike those in ListContainer, so the
                    // default of SqlQueryCondition applies.
                    sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixid.Value)));
                }
                if (!string.IsNullOrEmpty(username))
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("username"), FileUsers2_Web.SqlColumnListStatic, SqlColumn.CompareName());
                    sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, username)));
                }
                if (!string.IsNullOrEmpty(password))
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("password"), FileUsers2_Web.SqlColumnListStatic, SqlColumn.CompareName());
                    sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, password)));
                }

                SqlQueryOutput queryOutput = select(outputCols, sqlQueryCondColl, threadWrap);
                // A failed query or an output that is not ready yields 0, the same as a true count
                // of zero.
                if (queryOutput == null || queryOutput.rowValColl == null || !queryOutput.rowValColl.ready())
                    return 0;

                RowValue resultRow = ValneVo.getValueAtIndex(queryOutput.rowValColl.rowValueList, 0);
                if (!resultRow.ready())
                    return 0;

                // The count comes from the first column of the first row and is cast straight to
                // int.
                return (int)resultRow.colValueList[0].value;
            }
        }
    }
}
