/*
 * Copies the local usage events into a table in the external HieDB database and reads them back.
 * getFromSystemAndUpload drives the flow. It loads the local events still marked not uploaded and
 * builds one web object for each. It then inserts them all in a single call, and only after that
 * call succeeds does it update each local row to uploaded. Column mapping follows the same pattern
 * as the local type, and the nested ListContainer reads the web table through the same external
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;

using System.Xml.Serialization;

using normeto.opti.utilities;
using static normeto.libs.NORMETO_SSH_DB;

namespace normeto.libs.Analytics
{
    /// <summary>
    /// The central copy of a local usage event, stored in the external database with gartelixid
    /// added. It has no uploaded column; which rows have been sent is tracked only in the local
    /// table.
    /// </summary>
    [Serializable]
    public class CustomerAnalytics_Action_Web : NORMETOObject
    {
        /// <summary>
        /// Uses the same one-time, lock-guarded build of a name-sorted column list as the local
        /// type, but this list includes gartelix_id and has no uploaded column.
        /// </summary>
        [NonSerialized, XmlIgnore] private static bool sqlColumnList_isInit = false;
        [NonSerialized, XmlIgnore] private static readonly object sqlColumnList_lockObj = new object();
        [NonSerialized, XmlIgnore] private static List<SqlColumn> sqlColumnList;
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
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[]
                            {
								new SqlColumn("id", SqlColumn.DataType.Int64),
								new SqlColumn("gartelix_id", SqlColumn.DataType.Int32),
								new SqlColumn("empid", SqlColumn.DataType.Int32),
                                new SqlColumn("category", SqlColumn.DataType.Int32),
                                new SqlColumn("sub_category", SqlColumn.DataType.Int32),
                                new SqlColumn("xml_str", SqlColumn.DataType.String),
                                new SqlColumn("date", SqlColumn.DataType.DateTime),
								new SqlColumn("created_datetime", SqlColumn.DataType.DateTime),
								new SqlColumn("last_modified_datetime", SqlColumn.DataType.DateTime)
                            }));

                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return CustomerAnalytics_Action_Web.SqlColumnListStatic; } }
        public override string TableName { get { return "customer_analytics_action_web"; } }

        /// <summary>
        /// Written to the gartelix_id column. The upload sets it from a value read once per run.
        /// </summary>
        [XmlIgnore]
        public int gartelixid;
        [XmlIgnore]
        public int category;
        [XmlIgnore]
        public int subCategory;
        [XmlIgnore]
        public string xmlStr;
        /// <summary>
        /// This type never writes xmlObj: inserts send xmlStr as it stands, so a payload placed
        /// only in xmlObj is not stored.
        /// </summary>
        [NonSerialized, XmlIgnore]
        public object xmlObj;

        /// <summary>
        /// Binds the object to the web database location and the external HieDB connection, so its
        /// SQL calls go to that database.
        /// </summary>
        public CustomerAnalytics_Action_Web()
            : base(normeto.opti.utilities.RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.HieDB)
        {
        }
        /// <summary>
        /// Used by the upload to carry one local event across. xmlStr arrives already serialized,
        /// because the local insert serialized it earlier.
        /// </summary>
        public CustomerAnalytics_Action_Web(int gartelixid, int empid, int category, int subCategory, DateTime date, string xmlStr)
            : this()
        {
            this.gartelixid = gartelixid;
            this.empid = empid;

            this.category = category;
            this.subCategory = subCategory;
            this.date = date;

            this.xmlStr = xmlStr;
        }

        //  Copy
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is CustomerAnalytics_Action_Web)) return;
            this.Copy((CustomerAnalytics_Action_Web)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is CustomerAnalytics_Action_Web)) return;
            this.Copy((CustomerAnalytics_Action_Web)source, copyId, partialClone);
        }
        public virtual void Copy(CustomerAnalytics_Action_Web source, bool copyId, bool partialClone)
        {
            // There is no uploaded field to copy. xmlObj is shared by reference, and the base
            // fields are copied last.
            if (source == null) return;
            this.gartelixid = source.gartelixid;
            this.category = source.category;
            this.subCategory = source.subCategory;
            this.xmlStr = source.xmlStr;
            this.xmlObj = source.xmlObj;
            this.BaseCopy(source, copyId, partialClone);
        }

        //  Equals
        public override int GetHashCode()
        {
            // Hashes only the base fields, as the local type does.
            return base.BaseGetHashCode();
        }
        public override bool Equals(System.Object obj)
        {
            if (obj == null) return false;
            if (!(obj is CustomerAnalytics_Action_Web)) return false;
            return this.Equals((CustomerAnalytics_Action_Web)obj);
        }
        public bool Equals(CustomerAnalytics_Action_Web other)
        {
            if (other == null) return false;
            return CustomerAnalytics_Action_Web.Equals(this, other);
        }
        public static new bool Equals(CustomerAnalytics_Action_Web a, CustomerAnalytics_Action_Web b)
        {
            if (a == null && b == null) return true;
            if ((a == null && b != null) || (a != null && b == null)) return false;

			// Unlike the local type there is no uploaded flag to compare; gartelixid takes part
			// instead.
			if (!System.Object.Equals(a.gartelixid, b.gartelixid)) return false;
			if (!System.Object.Equals(a.category, b.category)) return false;
			if (!System.Object.Equals(a.subCategory, b.subCategory)) return false;
			if (!System.Object.Equals(a.xmlStr, b.xmlStr)) return false;

			return NORMETOObject.Equals(a, b);
        }

        //  SQL
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                // The column is named gartelix_id while the field is gartelixid. This switch and
                // getDerivedSqlValues are where the two names are linked.
                case "gartelix_id":
                    this.gartelixid = (int)colVal.value;
                    break;
                case "category":
                    this.category = (int)colVal.value;
                    break;
                case "sub_category":
                    this.subCategory = (int)colVal.value;
                    break;
                case "xml_str":
                    this.xmlStr = (string)colVal.value;
                    break;
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll = false, bool idNotIncluded = false)
        {
            SqlColumn sqlCol = null;
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            // As in the local type, && binds before ||. Every Insert, and any Select where
            // idNotIncluded is true, adds gartelix_id, empid, category, sub_category and date.
            // There is no Update branch, so this method adds nothing to an update.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelix_id"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.gartelixid)));

                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.empid)));

                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("category"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.category)));

                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("sub_category"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.subCategory)));

                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), this.SqlColumnList, SqlColumn.CompareName());
                // date must hold a value, because .Value on an empty date throws
                // InvalidOperationException.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.date.Value)));
            }
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("xml_str"), this.SqlColumnList, SqlColumn.CompareName());
                // Unlike the local insert, this one sends xmlStr without first serializing xmlObj.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.xmlStr)));
            }
        }
        
        public static void getFromSystemAndUpload()
        {
            CustomerAnalytics_Action_Local.ListContainer actionLocalCont = new CustomerAnalytics_Action_Local.ListContainer();
            // If the local select reports failure, the method returns before any lookup or insert.
            if (!actionLocalCont.select(false)) return;
            // Read once, so every row sent in one run carries the same gartelixid.
            int gartelixid = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;

            List<CustomerAnalytics_Action_Web> actionWebList = null;
            foreach (CustomerAnalytics_Action_Local actionLocal in actionLocalCont.list)
            {
                // actionLocal.date.Value throws if a local row has no date. The exception leaves
                // this loop before any insert is attempted.
                CustomerAnalytics_Action_Web actionWeb = new CustomerAnalytics_Action_Web(gartelixid, actionLocal.empid, actionLocal.category, actionLocal.subCategory, actionLocal.date.Value, actionLocal.xmlStr);
                ValneVo.Add<CustomerAnalytics_Action_Web>(ref actionWebList, actionWeb);
            }

            // The whole batch goes in one insert. If it fails, no local row is marked, so
            // select(false) returns the same rows on the next run.
            if (!NORMETOObject.sqlInsertMultiple<CustomerAnalytics_Action_Web>(ValneVo.ToArray<CustomerAnalytics_Action_Web>(actionWebList), NORMETOAdmin.DataViewType.None, false, null)) { return; }
            // Rows are marked one at a time, and only after the batch insert has succeeded. Each
            // update writes just the uploaded column, since that is all the local
            // getDerivedSqlValues adds for an update.
            foreach (CustomerAnalytics_Action_Local actionLocal in actionLocalCont.list)
            {

                actionLocal.uploaded = true;
                actionLocal.sqlUpdate<CustomerAnalytics_Action_Local>(false);
            }
        }

        public class ListContainer : NORMETOObjectListContainer<CustomerAnalytics_Action_Web>
        {
            /// <summary>
            /// Reads from the same web location and HieDB connection as the object constructor, so
            /// it sees the rows that the upload inserted.
            /// </summary>
            public ListContainer()
                : base(normeto.opti.utilities.RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.HieDB)
            {
            }
            /// <summary>
            /// null returns rows for every gartelixid; a value limits the result to that one.
            /// </summary>
            public bool select(int? gartelixid)
            {
                // The output lists every web column, so each loaded object gets gartelixid and the
                // event fields through setMemberFromSqlValue.
                SqlColumnCollection sqlColValCollForOutput = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(CustomerAnalytics_Action_Web.SqlColumnListStatic));
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                SqlColumn sqlCol = null;

                if (gartelixid.HasValue)
                {
                    sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelix_id"), CustomerAnalytics_Action_Web.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, gartelixid.Value)));
                }

                return this.sqlSelect(null, sqlColValCollForOutput, queryCondColl);
            }
        }
    }
}
