/*
 * Maps rows of a web-database table of survey analytics onto objects that the base NORMETOObject
 * layer can load, save, copy and compare. Each row is keyed by gartelix_id, employee, category,
 * sub-category and calendar day. A lazily built static column list, sorted by name, is shared by
 * every instance and by the nested ListContainer, and every column lookup here searches it by
 * name. setMemberFromSqlValue fills fields from loaded rows. getBaseSqlValues_id supplies key
 * conditions for selects and inserts, and getDerivedSqlValues supplies value columns for inserts
 * and updates. getFromSystemAndUpload turns local rows into web rows stamped with one gartelixid,
 * bulk-inserts them with an update-on-duplicate rule, then marks the local rows uploaded.
 */
#region

using System;
using System.Collections.Generic;

#endregion

namespace normeto.libs.Analytics
{
    /// <summary>
    /// Binary serialization keeps the public fields, while XmlIgnore on every field keeps them all
    /// out of XML output; xmlObj is left out of both.
    /// </summary>
    [Serializable]
    public class CustomerAnalytics_Survey_ByEmpAndDay_Web : NORMETOObject
    {
        /// <summary>
        /// Column schema shared by all instances; null until SqlColumnListStatic is first read.
        /// </summary>
        [NonSerialized] [System.Xml.Serialization.XmlIgnore] private static List<SqlColumn> sqlColumnList;
        /// <summary>
        /// Set last, after the list has been filled and sorted, so a true value means the list is
        /// complete.
        /// </summary>
        [NonSerialized] [System.Xml.Serialization.XmlIgnore] private static bool sqlColumnList_isInit = false;

        /// <summary>
        /// Lock object that makes the one-time build of the column list run on a single thread.
        /// </summary>
        [NonSerialized] [System.Xml.Serialization.XmlIgnore] private static readonly object sqlColumnList_lockObj =
            new object();

        [System.Xml.Serialization.XmlIgnore] public int gartelixid;

        [System.Xml.Serialization.XmlIgnore] public int category;

        [System.Xml.Serialization.XmlIgnore] public int subCategory;

        [System.Xml.Serialization.XmlIgnore] public int year;

        [System.Xml.Serialization.XmlIgnore] public int month;

        [System.Xml.Serialization.XmlIgnore] public int day;

        [System.Xml.Serialization.XmlIgnore] public long numericValue;

        [System.Xml.Serialization.XmlIgnore] public string freeTextValue;

        [System.Xml.Serialization.XmlIgnore] public string xmlStr;

        /// <summary>
        /// NonSerialized, so it is lost through binary serialization; Copy assigns the same
        /// reference rather than a new object.
        /// </summary>
        [NonSerialized] [System.Xml.Serialization.XmlIgnore] public object xmlObj;

        /// <summary>
        /// Table that every statement built by the base layer for this type targets.
        /// </summary>
        public override string TableName
        {
            get => "customer_analytics_survey_by_emp_and_day_web";
        }

        [System.Xml.Serialization.XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // The outer check skips the lock once the list exists. The inner check stops a
                // thread that waited on the lock from building the list a second time.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            // Thirteen columns. empid, date and the two timestamp columns are
                            // listed here even though setMemberFromSqlValue passes them to the
                            // base handler.
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[]
                            {
                                new SqlColumn("gartelix_id", SqlColumn.DataType.Int32),
                                new SqlColumn("empid", SqlColumn.DataType.Int32),
                                new SqlColumn("category", SqlColumn.DataType.Int32),
                                new SqlColumn("sub_category", SqlColumn.DataType.Int32),
                                new SqlColumn("year", SqlColumn.DataType.Int32),
                                new SqlColumn("month", SqlColumn.DataType.Int32),
                                new SqlColumn("day", SqlColumn.DataType.Int32),
                                new SqlColumn("num_value", SqlColumn.DataType.Int64),
                                new SqlColumn("free_text_value", SqlColumn.DataType.String),
                                new SqlColumn("xml_str", SqlColumn.DataType.String),
                                new SqlColumn("date", SqlColumn.DataType.DateTime),
                                new SqlColumn("created_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("last_modified_datetime", SqlColumn.DataType.DateTime)
                            }));
                            // Sorted with the same CompareName comparer that every
                            // SearchList_GetFirstMatching call in this class uses to find a column
                            // by name.
                            normeto.opti.utilities.ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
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
            get => SqlColumnListStatic;
        }

        /// <summary>
        /// Seven key parts in a fixed order: gartelixid, empid, category, subCategory, year, month,
        /// day, each wrapped as Type.Id.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                var idList = new List<NORMETOObjectIdentifier>();
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, gartelixid));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, empid));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, category));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, subCategory));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, year));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, month));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, day));
                return idList;
            }
        }

        /// <summary>
        /// Binds the object to the Web location and HieDB database; ListContainer passes the same
        /// pair.
        /// </summary>
        public CustomerAnalytics_Survey_ByEmpAndDay_Web()
            : base(normeto.opti.utilities.RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.HieDB)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the database binding is in place
        /// before any field is set.
        /// </summary>
        public CustomerAnalytics_Survey_ByEmpAndDay_Web(int gartelixid, int empid, int category, int subCategory,
            int year, int month, int day, long numericValue, string freeTextValue, string xmlStr) : this()
        {
            this.gartelixid = gartelixid;
            this.empid = empid;
            this.category = category;
            this.subCategory = subCategory;
            this.year = year;
            this.month = month;
            this.day = day;
            this.numericValue = numericValue;
            this.freeTextValue = freeTextValue;
            this.xmlStr = xmlStr;
            // Derives date as midnight of the given day. The DateTime constructor throws
            // ArgumentOutOfRangeException for an invalid combination, for example month 13 or day
            // 31 with month 4.
            date = new DateTime(year, month, day, 0, 0, 0, 0);
        }

        public sealed override void Copy(NORMETOObject source)
        {
            // Null or a different type is ignored silently. Otherwise the copy includes the id and
            // is not partial.
            if (source == null || !(source is CustomerAnalytics_Survey_ByEmpAndDay_Web)) return;
            Copy((CustomerAnalytics_Survey_ByEmpAndDay_Web) source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is CustomerAnalytics_Survey_ByEmpAndDay_Web)) return;
            Copy((CustomerAnalytics_Survey_ByEmpAndDay_Web) source, copyId, partialClone);
        }

        /// <summary>
        /// Copies the fields this class declares, then lets BaseCopy handle the inherited state
        /// according to copyId and partialClone.
        /// </summary>
        public virtual void Copy(CustomerAnalytics_Survey_ByEmpAndDay_Web source, bool copyId, bool partialClone)
        {
            if (source == null) return;
            gartelixid = source.gartelixid;
            category = source.category;
            subCategory = source.subCategory;
            year = source.year;
            month = source.month;
            day = source.day;
            numericValue = source.numericValue;
            freeTextValue = source.freeTextValue;
            xmlStr = source.xmlStr;
            xmlObj = source.xmlObj;
            BaseCopy(source, copyId, partialClone);
        }

        public override int GetHashCode()
        {
            // The hash comes only from the base object, not from the fields declared here.
            return BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            else if (!(obj is CustomerAnalytics_Survey_ByEmpAndDay_Web)) return false;
            else return this.Equals((CustomerAnalytics_Survey_ByEmpAndDay_Web) obj);
        }

        public bool Equals(CustomerAnalytics_Survey_ByEmpAndDay_Web other)
        {
            if (other == null) return false;
            else return Equals(this, other);
        }

        public static bool Equals(CustomerAnalytics_Survey_ByEmpAndDay_Web a, CustomerAnalytics_Survey_ByEmpAndDay_Web b)
        {
            // Two nulls are equal and one null is not. Fields are compared in order and the first
            // difference returns false. The strings are compared by value. The base comparison
            // must also pass.
            if (a == null && b == null) return true;
            else if ((a != null && b == null) || (a == null && b != null)) return false;
            else if (!Equals(a.gartelixid, b.gartelixid)) return false;
            else if (!Equals(a.category, b.category)) return false;
            else if (!Equals(a.subCategory, b.subCategory)) return false;
            else if (!Equals(a.year, b.year)) return false;
            else if (!Equals(a.month, b.month)) return false;
            else if (!Equals(a.day, b.day)) return false;
            else if (!Equals(a.numericValue, b.numericValue)) return false;
            else if (!Equals(a.freeTextValue, b.freeTextValue)) return false;
            else if (!Equals(a.xmlStr, b.xmlStr)) return false;
            return NORMETOObject.Equals((NORMETOObject) a, (NORMETOObject) b);
        }

        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            // Keys are the column names from the column list. Any name not handled here, such as
            // empid, date or the timestamps, goes to the base setter. Each cast needs the boxed
            // value to have exactly that type, int or long, so any other type throws
            // InvalidCastException.
            switch (col.name)
            {
                case "gartelix_id":
                    gartelixid = (int) colVal.value;
                    break;
                case "category":
                    category = (int) colVal.value;
                    break;
                case "sub_category":
                    subCategory = (int) colVal.value;
                    break;
                case "month":
                    month = (int) colVal.value;
                    break;
                case "year":
                    year = (int) colVal.value;
                    break;
                case "day":
                    day = (int) colVal.value;
                    break;
                case "num_value":
                    numericValue = (long) colVal.value;
                    break;
                case "free_text_value":
                    freeTextValue = (string) colVal.value;
                    break;
                case "xml_str":
                    xmlStr = (string) colVal.value;
                    break;
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        public override void getBaseSqlValues_id(SqlHandler.SqlActionType sqlActionType,
            ref SqlQueryConditionCollection queryCondColl, bool forceAll, out bool idNotIncluded)
        {
            SqlColumn col = null;
            // Starts as true, so actions other than Select and Insert report that no key columns
            // were added.
            idNotIncluded = true;
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
            // Only Select and Insert get the key conditions; for other actions the collection is
            // at most created empty.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"),
                    SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixid)));
                col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), SqlColumnList,
                    SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, empid)));
                col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("category"), SqlColumnList,
                    SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, category)));
                col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("sub_category"),
                    SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, subCategory)));
                col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("year"), SqlColumnList,
                    SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, year)));
                col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("month"), SqlColumnList,
                    SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, month)));
                col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"), SqlColumnList,
                    SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, day)));
                col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), SqlColumnList,
                    SqlColumn.CompareName());
                // Reads date.Value, so date must already be set, as the parameterized constructor
                // does; a null date throws here.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, date.Value)));
                // Tells the caller that all eight key conditions, the seven id parts plus date,
                // are now in the collection.
                idNotIncluded = false;
            }
        }

        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType,
            ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            SqlColumn col = null;
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
            // Only Insert and Update carry num_value and free_text_value. On an Insert these join
            // the key columns from getBaseSqlValues_id to make the row.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("num_value"), SqlColumnList,
                    SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, numericValue)));
                col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("free_text_value"),
                    SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, freeTextValue)));
            }
        }

        protected override bool primaryKeyIsSet()
        {
            // Reports the key as always set, whatever the field values are, even zero.
            return true;
        }

        public static void getFromSystemAndUpload()
        {
            // Local rows are read with select(false), and each one becomes one web row.
            var local = new CustomerAnalytics_Survey_ByEmpAndDay_Local.ListContainer();
            local.select(false);
            // Returns before any web insert when the local selection is null or empty.
            if (!NORMETOObjectListContainer_Base<CustomerAnalytics_Survey_ByEmpAndDay_Local>.NotNullOrEmpty(local)) return;

            // Read once and applied to every uploaded row, replacing whatever gartelix id the
            // local rows had.
            var gartelixid = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;
            List<CustomerAnalytics_Survey_ByEmpAndDay_Web> ol = null;
            foreach (var obj in local.list)
            {
                var o = new CustomerAnalytics_Survey_ByEmpAndDay_Web(gartelixid,
                    obj.empid, obj.category, obj.subCategory, obj.year, obj.month,
                    obj.day, obj.numericValue,
                    obj.freeTextValue, obj.xmlStr);
                normeto.opti.utilities.ValneVo.Add(ref ol, o);
            }

            var updOnDupKeyColl = new SqlQueryConditionCollection();
            // Applies when an inserted row's key already exists. num_value takes the incoming
            // value only when it differs and otherwise keeps its own: stored 5 and incoming 7
            // gives 7. If either side is NULL the comparison is NULL, so IF keeps the stored
            // value.
            updOnDupKeyColl.setColumn(new SqlQueryCondition(new SqlColumnValue(
                new SqlColumn("num_value", SqlColumn.DataType.Int64),
                "if (values(num_value) != num_value, values(num_value), num_value)")));
            // Same rule as for num_value, applied to free_text_value.
            updOnDupKeyColl.setColumn(new SqlQueryCondition(new SqlColumnValue(
                new SqlColumn("free_text_value", SqlColumn.DataType.Int64),
                "if (values(free_text_value) != free_text_value, values(free_text_value), free_text_value)")));
            // Set to now() on every duplicate-key hit, even when neither value changed.
            updOnDupKeyColl.setColumn(new SqlQueryCondition(new SqlColumnValue(
                new SqlColumn("last_modified_datetime", SqlColumn.DataType.DateTime), "now()")));
            // Sends all web rows in one multi-row insert together with the duplicate-key rules;
            // the boolean result leads to no action.
            if (sqlInsertMultiple(normeto.opti.utilities.ValneVo.ToArray(ol), NORMETOAdmin.DataViewType.None, false,
                updOnDupKeyColl)) { }

            // Every selected local row is flagged uploaded and saved back, whatever the insert
            // returned; a false result from the save is not acted on.
            foreach (var o in local.list)
            {
                o.uploaded = true;
                if (!o.sqlUpdateInsert<CustomerAnalytics_Survey_ByEmpAndDay_Local>(null, null, false)) { }
            }
        }

        public class ListContainer : NORMETOObjectListContainer<CustomerAnalytics_Survey_ByEmpAndDay_Web>
        {
            public ListContainer() : base(normeto.opti.utilities.RensaFen.DatabaseLocation.Web,
                NORMETO_SSH_DB.ExternalDB.HieDB, null)
            {
            }

            public bool select(int? gartelixid)
            {
                // Selects every column of the shared static schema.
                var colColl = new SqlColumnCollection(
                    normeto.opti.utilities.ValneVo.getNewList(SqlColumnListStatic));
                var queryCondColl = new SqlQueryConditionCollection();
                SqlColumn col = null;
                // A null id selects rows of every practice. Otherwise only rows with that
                // gartelix_id are returned.
                if (gartelixid != null)
                {
                    col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                        new SqlColumn("gartelix_id"), SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixid.Value)));
                }

                // Returns sqlSelect's result for these columns and the optional gartelix_id
                // condition.
                return sqlSelect(null, colColl, queryCondColl, false);
            }
        }
    }
}
