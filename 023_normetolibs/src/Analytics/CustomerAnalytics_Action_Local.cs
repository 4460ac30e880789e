/*
 * Describes one locally recorded usage event as a row of customer_analytics_action_local and maps
 * it to and from SQL through the NORMETOObject base. The column list is built once, sorted by
 * name, and shared by every instance and by the two nested classes, which look columns up in it by
 * name. getDerivedSqlValues decides which fields go into each statement: the identifying fields
 * for inserts and id-less selects, the XML payload only on insert, and only the uploaded flag on
 * update. ListContainer loads rows, optionally filtered by uploaded, and ObjSqlHandler counts rows
 * that match a set of category and sub-category pairs and a start date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs.Analytics
{
    [Serializable]
    public class CustomerAnalytics_Action_Local : NORMETOObject
    {
        /// <summary>
        /// Guards the one-time build below. It is set to true only after sqlColumnList is fully
        /// built and sorted, so a reader that sees true gets the finished list.
        /// </summary>
        [NonSerialized, XmlIgnore] private static bool sqlColumnList_isInit = false;
        [NonSerialized, XmlIgnore] private static readonly object sqlColumnList_lockObj = new object();
        [NonSerialized, XmlIgnore] private static List<SqlColumn> sqlColumnList;
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Double-checked test: the unlocked check skips the lock once the list exists, and
                // the second check inside the lock stops two threads that both saw false from
                // building the list twice.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            // The list holds both the columns this class maps itself (category,
                            // sub_category, xml_str, uploaded) and the ones it leaves to
                            // setBaseMemberFromSqlValue.
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[]
                            {
								new SqlColumn("id", SqlColumn.DataType.Int64),
								new SqlColumn("empid", SqlColumn.DataType.Int32),
                                new SqlColumn("category", SqlColumn.DataType.Int32),
                                new SqlColumn("sub_category", SqlColumn.DataType.Int32),
                                new SqlColumn("xml_str", SqlColumn.DataType.String),
                                new SqlColumn("date", SqlColumn.DataType.DateTime),
								new SqlColumn("created_datetime", SqlColumn.DataType.DateTime),
								new SqlColumn("last_modified_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("uploaded", SqlColumn.DataType.Bool)
                            }));

                            // Sorted with SqlColumn.CompareName(), the same comparer that every
                            // lookup in this file passes to SearchList_GetFirstMatching.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }
        /// <summary>
        /// Every instance returns the same shared static list object, so a change made to it
        /// through one instance is seen by all instances and by both nested classes.
        /// </summary>
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return CustomerAnalytics_Action_Local.SqlColumnListStatic; } }
        public override string TableName { get { return "customer_analytics_action_local"; } }

        [XmlIgnore]
        public int category;
        [XmlIgnore]
        public int subCategory;
        /// <summary>
        /// Stored text of the payload. On insert it is replaced by the serialized form of xmlObj
        /// whenever xmlObj is set.
        /// </summary>
        [XmlIgnore]
        public string xmlStr;
        /// <summary>
        /// In-memory payload that is never written directly; it reaches the database only by being
        /// serialized into xmlStr during an insert.
        /// </summary>
        [NonSerialized, XmlIgnore]
        public object xmlObj;
        /// <summary>
        /// New events start as false. The web type's getFromSystemAndUpload sets it to true once
        /// the central insert succeeds, and it is the only field this type adds to an update.
        /// </summary>
        [XmlIgnore]
        public bool uploaded = false;
        /// <summary>
        /// Stored in the int category column by position, so CQM_Report is 0, MU_Report is 1 and
        /// Patient_Batch_Export is 2.
        /// </summary>
        public enum Category
        {
            CQM_Report,
            MU_Report,
            Patient_Batch_Export
        }
        /// <summary>
        /// Each sub-category enum is read against its own Category. The same stored int therefore
        /// means different things under different categories; for example, 0 is Ran under both
        /// CQM_Report and MU_Report.
        /// </summary>
        public enum CQM_Report_SubCategory
        {
            Ran,
            QRDA_Cat3_Exported
        }
        public enum MU_Report_SubCategory
        {
            Ran
        }
        public enum Patient_Batch_Export_SubCategory
        {
            Patient_CCDAs_Exported
        }
        /// <summary>
        /// The categories and subcategories of the registry uses that Analytics_Task counts before
        /// it asks the registry questions; they go on after Category.
        /// </summary>
        public enum Action
        {
            PatientsWELComes = 3,
            EXPORT_OUT = 4
        }
        public enum SubAction
        {
            /// <summary>
            /// None is 0, so it shares its stored value with the first member of each sub-category
            /// enum.
            /// </summary>
            None,
            EDIT,
            Immunization_Data
        }

        public CustomerAnalytics_Action_Local()
            : base()
        {
        }
        public CustomerAnalytics_Action_Local(int category, int subCategory)
            : this()
        {
            this.empid = this.empid;

            this.category = category;
            this.subCategory = subCategory;
        }
        /// <summary>
        /// Main constructor for a new event. xmlObj stays in memory only until an insert serializes
        /// it into xmlStr, and uploaded keeps its default of false.
        /// </summary>
        public CustomerAnalytics_Action_Local(int empid, int category, int subCategory, DateTime date, object xmlObj = null)
            : this()
        {
            this.empid = empid;

            this.category = category;
            this.subCategory = subCategory;
            this.date = date;

            this.xmlObj = xmlObj;
        }

        //  Copy
        public sealed override void Copy(NORMETOObject source)
        {
            // A null source, or a source of another type, is ignored rather than throwing.
            // Otherwise the copy includes the id and is a full clone, not a partial one.
            if (source == null || !(source is CustomerAnalytics_Action_Local)) return;
            this.Copy((CustomerAnalytics_Action_Local)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is CustomerAnalytics_Action_Local)) return;
            this.Copy((CustomerAnalytics_Action_Local)source, copyId, partialClone);
        }
        /// <summary>
        /// xmlObj is assigned by reference, so the copy and the source share one payload object.
        /// The base fields are copied last, by BaseCopy.
        /// </summary>
        public virtual void Copy(CustomerAnalytics_Action_Local source, bool copyId, bool partialClone)
        {
            if (source == null) return;
            this.category = source.category;
            this.subCategory = source.subCategory;
            this.xmlStr = source.xmlStr;
            this.xmlObj = source.xmlObj;
			this.uploaded = source.uploaded;
            this.BaseCopy(source, copyId, partialClone);
        }

        //  Equals
        public override int GetHashCode()
        {
            // Hashes only the base fields. Equals below also requires NORMETOObject.Equals, so
            // equal objects hash alike as long as the base keeps its own hash and equality in
            // step.
            return base.BaseGetHashCode();
        }
        public override bool Equals(System.Object obj)
        {
            if (obj == null) return false;
            if (!(obj is CustomerAnalytics_Action_Local)) return false;
            return this.Equals((CustomerAnalytics_Action_Local)obj);
        }
        public bool Equals(CustomerAnalytics_Action_Local other)
        {
            if (other == null) return false;
            return CustomerAnalytics_Action_Local.Equals(this, other);
        }
        /// <summary>
        /// Compares the stored fields category, subCategory, xmlStr and uploaded, then the base
        /// fields. xmlObj is left out, so two events with different in-memory payloads but the same
        /// xmlStr count as equal.
        /// </summary>
        public static new bool Equals(CustomerAnalytics_Action_Local a, CustomerAnalytics_Action_Local b)
        {
            if (a == null && b == null) return true;
            if ((a == null && b != null) || (a != null && b == null)) return false;

			if (!System.Object.Equals(a.category, b.category)) return false;
			if (!System.Object.Equals(a.subCategory, b.subCategory)) return false;
			if (!System.Object.Equals(a.xmlStr, b.xmlStr)) return false;
			if (!System.Object.Equals(a.uploaded, b.uploaded)) return false;

			return NORMETOObject.Equals(a, b);
        }

        //  SQL
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            // Columns not named here (id, empid, date and the two timestamps) go to the base. The
            // casts are direct, so a null or a differently typed value makes the cast throw.
            switch (col.name)
            {
                case "category":
                    this.category = (int)colVal.value;
                    break;
                case "sub_category":
                    this.subCategory = (int)colVal.value;
                    break;
                case "xml_str":
                    this.xmlStr = (string)colVal.value;
                    break;
                case "uploaded":
                    this.uploaded = (bool)colVal.value;
                    break;
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll = false, bool idNotIncluded = false)
        {
            SqlColumn sqlCol = null;
            // A null collection is replaced, and because the parameter is ref, the caller receives
            // the new collection.
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection(); 

            // && binds tighter than ||, so this block runs for every Insert, and for a Select only
            // when idNotIncluded is true. In both cases it adds empid, category, sub_category and
            // date.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.empid)));

                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("category"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.category)));

                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("sub_category"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.subCategory)));

                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), this.SqlColumnList, SqlColumn.CompareName());
                // date must hold a value here, because .Value on an empty date throws
                // InvalidOperationException.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.date.Value)));
            }
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                // Serializing at insert time saves the latest state of xmlObj and overwrites any
                // xmlStr set earlier. With no xmlObj, the existing xmlStr is written as it is,
                // possibly null.
                if (this.xmlObj != null) this.xmlStr = NORMETOAdmin.XmlSerializeToString(this.xmlObj);
                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("xml_str"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.xmlStr)));
            }
			// For an update this method adds only uploaded, which lets a row be marked as sent
			// without its event fields being written again.
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Update))
			{
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("uploaded"), this.SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.uploaded)));
			}
        }

        public class ListContainer : NORMETOObjectListContainer<CustomerAnalytics_Action_Local>
        {
            public ListContainer()
                : base()
            {
            }
            public bool select(bool? uploaded)
            {
                SqlColumnCollection sqlColValCollForOutput = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(CustomerAnalytics_Action_Local.SqlColumnListStatic));
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                SqlColumn sqlCol = null;

                // null adds no filter and loads every row; true or false keeps only the rows with
                // that value. For example, select(false) returns the events not yet sent.
                if (uploaded.HasValue)
                {
                    sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("uploaded"), CustomerAnalytics_Action_Local.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, uploaded.Value), SqlQueryCondition.Operator.EqualTo));
                }

                return this.sqlSelect(null, sqlColValCollForOutput, queryCondColl);
            }
        }
        public class ObjSqlHandler : NORMETOObjectSqlHandler<CustomerAnalytics_Action_Local>
        {
            public ObjSqlHandler()
                : base()
            {
            }
            /// <summary>
            /// Counts local rows whose category and sub_category pair matches any entry of
            /// actionLocalList and, when date is given, whose date is on or after it. The entries'
            /// other fields are ignored, and a null or empty list adds no pair filter.
            /// </summary>
            public int getCount(List<CustomerAnalytics_Action_Local> actionLocalList, DateTime? date, ThreadWrapper bwWrap = null)
            {
                SqlColumnCollection sqlColValCollForOutput = new SqlColumnCollection();
                sqlColValCollForOutput.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));

                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                CustomerAnalytics_Survey_ByEmpAndDay_Local sqlObj = new CustomerAnalytics_Survey_ByEmpAndDay_Local();
                SqlColumn sqlCol = null;

                if (actionLocalList.NotNullOrEmpty())
                {
                    for (int i = 0; i < actionLocalList.Count; i++)
                    {
                        CustomerAnalytics_Action_Local actionLocal = actionLocalList[i];

                        sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("category"), CustomerAnalytics_Action_Local.SqlColumnListStatic, SqlColumn.CompareName());
                        // The index paths {0, i, 0} and {0, i, 1} place both tests for entry i in
                        // one group joined by And, and the groups for different entries are joined
                        // by Or. For entries (0,1) and (2,0) the filter is (category = 0 And
                        // sub_category = 1) Or (category = 2 And sub_category = 0).
                        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, actionLocal.category), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And), SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 0, i, 0 });

                        sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("sub_category"), CustomerAnalytics_Action_Local.SqlColumnListStatic, SqlColumn.CompareName());
                        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, actionLocal.subCategory), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And), SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 0, i, 1 });                        
                    }
                }

                if (date.HasValue)
                {
                    sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), CustomerAnalytics_Action_Local.SqlColumnListStatic, SqlColumn.CompareName());
                    // GreaterThanOrEqualTo makes date a lower bound only; no upper bound is set.
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, date.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                }

                SqlQueryOutput output = this.select(sqlColValCollForOutput, queryCondColl, bwWrap);
                // A failed query, or one with no rows, returns 0 rather than an error, so a caller
                // sees the same result as a true count of zero.
                if (output == null || output.rowValColl == null || !output.rowValColl.ready()) return 0;

                RowValue rowVal = ValneVo.getValueAtIndex(output.rowValColl.rowValueList, 0);
                if (!rowVal.ready()) return 0;

                // The only output column is count(*), declared above as Int32, so its value is
                // read with a direct int cast.
                return (int)rowVal.colValueList[0].value;
            }
        }
    }
}
