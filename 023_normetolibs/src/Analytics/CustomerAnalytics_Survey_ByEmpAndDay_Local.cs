/*
 * Holds one survey answer (a numeric value, free text and an optional XML payload) for an
 * employee, category, sub-category and calendar day, and maps it to and from a table in the local
 * database. A single column list is built once, sorted by name and shared by every instance and by
 * the nested classes. Each of them looks up a column by name in that list before attaching a value
 * or condition to a query collection. Rows read back are applied column by column through
 * setMemberFromSqlValue. Key columns are gathered for selects and inserts, and value columns for
 * inserts and updates. The nested ListContainer and ObjSqlHandler build filtered selects and row
 * counts from nullable filters, and ComparerClasses supply cached orderings for sorting instances
 * in memory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Xml.Serialization;

using Newtonsoft.Json;

using normeto.opti.utilities;
namespace normeto.libs.Analytics {
	/// <summary>
	/// IdListDerived returns six values that identify a row: employee id, category, sub-category,
	/// year, month and day. The date column holds the same day at midnight, and it is the column
	/// that the range filters and the ordering below use.
	/// </summary>
	[Serializable]
	public class CustomerAnalytics_Survey_ByEmpAndDay_Local : NORMETOObject {
		#region Parameters
		#region SQL
		#region properties		
		#region NonSerialized, XmlIgnore
		/// <summary>
		/// Shared by all instances and null until SqlColumnListStatic first runs, so read it only
		/// through that property.
		/// </summary>
		[NonSerialized, XmlIgnore] private static List<SqlColumn> sqlColumnList = null;
		/// <summary>
		/// Set only after the list is filled and sorted. It is tested before the lock and again
		/// inside it, so the list is built once.
		/// </summary>
		[NonSerialized, XmlIgnore] private static bool sqlColumnList_isInit = false; 
		[NonSerialized, XmlIgnore] private static readonly object sqlColumnList_lockObj = new object(); 
		#endregion NonSerialized, XmlIgnore				

		#region XmlIgnore
		/// <summary>
		/// Together with empid, year, month and day, these form the row key that IdListDerived
		/// returns.
		/// </summary>
		[XmlIgnore] public int category;
		[XmlIgnore] public int subCategory;
		[XmlIgnore] public int year;
		[XmlIgnore] public int month;
		[XmlIgnore] public int day;
		/// <summary>
		/// Stored in the Int64 num_value column, so setMemberFromSqlValue unboxes it as long.
		/// </summary>
		[XmlIgnore] public long numericValue = 0;
		[XmlIgnore] public string freeTextValue = null;
		/// <summary>
		/// Serialized form of xmlObj, refreshed from it in the value constructor and again on every
		/// insert. This is the XML field that is stored in the table and compared by Equals.
		/// </summary>
		[XmlIgnore] public string xmlStr = null;
		/// <summary>
		/// Excluded from binary and XML serialization and from Equals. Loading a row sets xmlStr
		/// but never this field.
		/// </summary>
		[NonSerialized, XmlIgnore] public object xmlObj = null;
		/// <summary>
		/// Written to the database on updates only. ListContainer.select(bool?) filters on it.
		/// </summary>
		[XmlIgnore] public bool uploaded = false;
		#endregion XmlIgnore
		#endregion properties

		#region NORMETOObject derived
		#region NORMETOObject derived REQUIRED		
		public override string TableName { get { return "customer_analytics_survey_by_emp_and_day_local"; } } 

		[XmlIgnore]
		public static List<SqlColumn> SqlColumnListStatic {
			get {
				// Double-checked initialization: the unlocked test skips the lock once the list is
				// built, and the second test inside the lock stops a thread that was waiting from
				// building it again.
				if (!sqlColumnList_isInit) {
					lock(sqlColumnList_lockObj) {
						if (!sqlColumnList_isInit) {
							sqlColumnList = new List<SqlColumn>();
							sqlColumnList.AddRange(
								new List<SqlColumn>(new SqlColumn[] { 
									new SqlColumn("empid", SqlColumn.DataType.Int32),
									new SqlColumn("category", SqlColumn.DataType.Int32),
									new SqlColumn("sub_category", SqlColumn.DataType.Int32),
									new SqlColumn("year", SqlColumn.DataType.Int32),
									new SqlColumn("month", SqlColumn.DataType.Int32),
									new SqlColumn("day", SqlColumn.DataType.Int32),
									new SqlColumn("num_value", SqlColumn.DataType.Int64),
									new SqlColumn("free_text_value", SqlColumn.DataType.String),
									new SqlColumn("xml_str", SqlColumn.DataType.String),
									new SqlColumn("uploaded", SqlColumn.DataType.Bool),
									new SqlColumn("date", SqlColumn.DataType.DateTime),
									new SqlColumn("created_datetime", SqlColumn.DataType.DateTime),
									new SqlColumn("last_modified_datetime", SqlColumn.DataType.DateTime) 
								})
							);
							// Sorted with CompareName, the same comparer that every
							// SearchList_GetFirstMatching call in this class passes, so lookups by
							// name run against a list ordered by that key.
							ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
							sqlColumnList_isInit = true;
						}
					}
				}
				return sqlColumnList;
			}
		}

		/// <summary>
		/// Instance access to the shared static list, so code working through an instance sees the
		/// same sorted list.
		/// </summary>
		[XmlIgnore]
		public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }

		public override List<NORMETOObjectIdentifier> IdListDerived {
			get {
				// A new list is built on each read, in key order: empid, category, subCategory,
				// year, month, day. Every entry uses Type.Id.
				List<NORMETOObjectIdentifier> cnio_ids = new List<NORMETOObjectIdentifier>();
				cnio_ids.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, empid));
				cnio_ids.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, category));
				cnio_ids.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, subCategory));
				cnio_ids.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, year));
				cnio_ids.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, month));
				cnio_ids.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, day));
				return cnio_ids;				
			}
		}
		#endregion NORMETOObject derived REQUIRED				
		#endregion NORMETOObject derived
		#endregion SQL
		#endregion Parameters

		#region Constructors
		/// <summary>
		/// Binds the instance to the local database location. The value constructor chains here
		/// first.
		/// </summary>
		public CustomerAnalytics_Survey_ByEmpAndDay_Local() : base(dbLoc: RensaFen.DatabaseLocation.Local) { }		
		public CustomerAnalytics_Survey_ByEmpAndDay_Local(int empid, int category, int subCategory, int year, int month, int day, long numericValue, string freeTextValue, object xmlObj = null) : this() {
			this.empid = empid;
			this.category = category;
			this.subCategory = subCategory;
			this.year = year;
			this.month = month;
			this.day = day;
			this.numericValue = numericValue;
			this.freeTextValue = freeTextValue;
			this.xmlObj = xmlObj;
			// Midnight on the given day. An impossible combination, such as day 31 with month 4,
			// makes the DateTime constructor throw ArgumentOutOfRangeException, and no instance is
			// created.
			this.date = new DateTime(year: year, month: month, day: day, hour: 0, minute: 0, second: 0, millisecond: 0);
			this.uploaded = false;
			// Serialized now so that xmlStr is filled before any insert. getDerivedSqlValues
			// repeats this at insert time.
			if (this.xmlObj != null) this.xmlStr = NORMETOAdmin.XmlSerializeToString(this.xmlObj);
		}
		#endregion Constructors

		#region Clone
		#region Copy
		/// <summary>
		/// copy from the source to this instance, including the id.
		/// </summary>
		public sealed override void Copy(NORMETOObject source) {
			// A null source or a source of any other type leaves this instance unchanged, without
			// an error.
			if (source == null || !(source is CustomerAnalytics_Survey_ByEmpAndDay_Local)) return;
			this.Copy(source: (CustomerAnalytics_Survey_ByEmpAndDay_Local)source, copyId: true, partialClone: false);
		}

		/// <summary>
		/// copy from the source to this instance.
		/// </summary>
		public override void Copy(NORMETOObject source, bool copyId, bool partialClone) {
			if (source == null || !(source is CustomerAnalytics_Survey_ByEmpAndDay_Local)) return;
			this.Copy(source: (CustomerAnalytics_Survey_ByEmpAndDay_Local)source, copyId: copyId, partialClone: partialClone);
		}

		/// <summary>
		/// copy from the source to this instance.
		/// </summary>
		public virtual void Copy(CustomerAnalytics_Survey_ByEmpAndDay_Local source, bool copyId, bool partialClone) {
			// Fields are assigned one by one, and xmlObj is shared by reference rather than
			// duplicated. empid and date are not assigned here, so whether they change depends on
			// BaseCopy.
			if (source == null) return;

			this.category = source.category;
			this.subCategory = source.subCategory;
			this.year = source.year;
			this.month = source.month;
			this.day = source.day;
			this.numericValue = source.numericValue;
			this.freeTextValue = source.freeTextValue;
			this.xmlStr = source.xmlStr;
			this.xmlObj = source.xmlObj;
			this.uploaded = source.uploaded;

			// Runs after the fields above, with copyId and partialClone passed through unchanged.
			this.BaseCopy(source, copyId, partialClone);
		}
		#endregion Copy		
		#endregion Clone

		#region BaseObject overriden								
		#region Comparisons				
		/// <summary>
		/// Uses only the base hash, none of the fields declared in this class.
		/// </summary>
		public override int GetHashCode() { return base.BaseGetHashCode(); }
		public override bool Equals(object obj) {
			if (obj == null) return false;
			if (!(obj is CustomerAnalytics_Survey_ByEmpAndDay_Local)) return false;
			return this.Equals((CustomerAnalytics_Survey_ByEmpAndDay_Local)obj);
		}
		public bool Equals(CustomerAnalytics_Survey_ByEmpAndDay_Local other) {
			if (other == null) return false;
			return Equals(this, other);
		}
		public static bool Equals(CustomerAnalytics_Survey_ByEmpAndDay_Local a, CustomerAnalytics_Survey_ByEmpAndDay_Local b) {
			// Two nulls are equal; one null against a non-null is not.
			if (a == null && b == null) return true;
			if ((a == null && b != null) || (a != null && b == null)) return false;

			// The fields are checked in declaration order, stopping at the first difference.
			// xmlObj is left out, so two objects with equal xmlStr but different xmlObj compare
			// equal.
			if (!object.Equals(a.category, b.category)) return false;
			if (!object.Equals(a.subCategory, b.subCategory)) return false;
			if (!object.Equals(a.year, b.year)) return false;
			if (!object.Equals(a.month, b.month)) return false;
			if (!object.Equals(a.day, b.day)) return false;
			if (!object.Equals(a.numericValue, b.numericValue)) return false;
			if (!object.Equals(a.freeTextValue, b.freeTextValue)) return false;
			if (!object.Equals(a.xmlStr, b.xmlStr)) return false;
			if (!object.Equals(a.uploaded, b.uploaded)) return false;

			// Whatever the base class holds is compared last, by NORMETOObject.Equals.
			return NORMETOObject.Equals(a, b);
		}
		#endregion Comparisons
		#endregion BaseObject overriden

		#region SQL
		public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal) {
			// Dispatches on the column name. Each cast unboxes, so the value must be the exact
			// boxed type: int for the Int32 columns, long for num_value, bool for uploaded. Any
			// other type throws InvalidCastException.
			switch (col.name) {
				case "category": this.category = (int)colVal.value; break;
				case "sub_category": this.subCategory = (int)colVal.value; break;
				case "year": this.year = (int)colVal.value; break;
				case "month": this.month = (int)colVal.value; break;
				case "day": this.day = (int)colVal.value; break;
				case "num_value": this.numericValue = (long)colVal.value; break;
				case "free_text_value": this.freeTextValue = (string)colVal.value; break;
				case "xml_str": this.xmlStr = (string)colVal.value; break;
				case "uploaded": this.uploaded = (bool)colVal.value; break;
				// empid, date, created_datetime, last_modified_datetime and any other name fall
				// through to the base handler.
				default: base.setBaseMemberFromSqlValue(col: col, colVal: colVal); break;
			}
		}

		public override void getBaseSqlValues_id(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, out bool idNotIncluded) {
			SqlColumn sqlCol = null;
			idNotIncluded = true;
			// Creates the collection when the caller passed null; through ref, the caller then
			// receives it.
			if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
			// Only Select and Insert receive key conditions. For any other action nothing is
			// added, and idNotIncluded stays true.
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert)) {
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.empid)));
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("category"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.category)));
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("sub_category"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.subCategory)));
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("year"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.year)));
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("month"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.month)));
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("day"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.day)));
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), SqlColumnList, SqlColumn.CompareName());
				// Requires date to hold a value, which the value constructor sets from year, month
				// and day.
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.date.Value)));
				// Tells the caller that the key columns are now in the collection.
				idNotIncluded = false;
			}
		}

		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded) {
			SqlColumn sqlCol = null;
			if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
			// Insert and Update both write num_value and free_text_value.
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("num_value"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.numericValue)));	

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("free_text_value"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.freeTextValue)));
			}

			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert)) {
				// Re-serializes xmlObj at insert time so that changes made after construction
				// reach the row. When xmlObj is null, the existing xmlStr, loaded or copied, is
				// written as it is.
				if (this.xmlObj != null) this.xmlStr = NORMETOAdmin.XmlSerializeToString(this.xmlObj);
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("xml_str"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.xmlStr)));
			}

			// uploaded is written only on Update and xml_str only on Insert, so an Update leaves
			// the stored XML untouched.
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("uploaded"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.uploaded)));
			}
		}

		/// <summary>
		/// Reports the key as always set, whatever the field values, including the zeros of a new
		/// parameterless instance.
		/// </summary>
		protected override bool primaryKeyIsSet() { return true; }
		#endregion SQL


		#region IComparers
		#region Comparers		
		/// <summary>
		/// Each comparer is created on the first call to its static accessor below and reused after
		/// that.
		/// </summary>
		[NonSerialized, XmlIgnore] private static IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> CategoryComparer = null;
		[NonSerialized, XmlIgnore] private static IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> SubCategoryComparer = null;
		[NonSerialized, XmlIgnore] private static IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> YearComparer = null;
		[NonSerialized, XmlIgnore] private static IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> MonthComparer = null;
		[NonSerialized, XmlIgnore] private static IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> CategoryAndSubCategoryAndYearAndMonthComparer = null;		

		public static IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> CompareCategory() {
			if (CategoryComparer == null) CategoryComparer = new ComparerClasses.CompareCategory();
			return CategoryComparer;
		}
		public static IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> CompareSubCategory() {
			if (SubCategoryComparer == null) SubCategoryComparer = new ComparerClasses.CompareSubCategory();
			return SubCategoryComparer;
		}
		public static IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> CompareYear() {
			if (YearComparer == null) YearComparer = new ComparerClasses.CompareYear();
			return YearComparer;
		}
		public static IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> CompareMonth() {
			if (MonthComparer == null) MonthComparer = new ComparerClasses.CompareMonth();
			return MonthComparer;
		}
		public static IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> CompareCategoryAndSubCategoryAndYearAndMonth() {
			if (CategoryAndSubCategoryAndYearAndMonthComparer == null) CategoryAndSubCategoryAndYearAndMonthComparer = new ComparerClasses.CompareCategoryAndSubCategoryAndYearAndMonth();
			return CategoryAndSubCategoryAndYearAndMonthComparer;
		}

		/// <summary>
		/// Each single-field comparer passes (b, a) to NORMETOInt.CompareNormal, which reverses its
		/// order. With a.category 1 and b.category 3, Compare(a, b) returns CompareNormal(3, 1). A
		/// null argument throws NullReferenceException when its field is read.
		/// </summary>
		public class ComparerClasses {
			#region CategoryComparer+CompareCategory
			public class CompareCategory : IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> {
				public int Compare(CustomerAnalytics_Survey_ByEmpAndDay_Local a, CustomerAnalytics_Survey_ByEmpAndDay_Local b) {
					return CompareStatic(a, b);
				}
				public static int CompareStatic(CustomerAnalytics_Survey_ByEmpAndDay_Local a, CustomerAnalytics_Survey_ByEmpAndDay_Local b) {
					return NORMETOInt.CompareNormal().Compare(b.category, a.category);
				}
			}
			#endregion CategoryComparer+CompareCategory

			#region SubCategoryComparer+CompareSubCategory
			public class CompareSubCategory : IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> {
				public int Compare(CustomerAnalytics_Survey_ByEmpAndDay_Local a, CustomerAnalytics_Survey_ByEmpAndDay_Local b) {
					return CompareStatic(a, b);
				}
				public static int CompareStatic(CustomerAnalytics_Survey_ByEmpAndDay_Local a, CustomerAnalytics_Survey_ByEmpAndDay_Local b) {
					return NORMETOInt.CompareNormal().Compare(b.subCategory, a.subCategory);
				}
			}
			#endregion SubCategoryComparer+CompareSubCategory

			#region YearComparer+CompareYear
			public class CompareYear : IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> {
				public int Compare(CustomerAnalytics_Survey_ByEmpAndDay_Local a, CustomerAnalytics_Survey_ByEmpAndDay_Local b) {
					return CompareStatic(a, b);
				}
				public static int CompareStatic(CustomerAnalytics_Survey_ByEmpAndDay_Local a, CustomerAnalytics_Survey_ByEmpAndDay_Local b) {
					return NORMETOInt.CompareNormal().Compare(b.year, a.year);
				}
			}
			#endregion YearComparer+CompareYear

			#region MonthComparer+CompareMonth
			public class CompareMonth : IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> {
				public int Compare(CustomerAnalytics_Survey_ByEmpAndDay_Local a, CustomerAnalytics_Survey_ByEmpAndDay_Local b) {
					return CompareStatic(a, b);
				}
				public static int CompareStatic(CustomerAnalytics_Survey_ByEmpAndDay_Local a, CustomerAnalytics_Survey_ByEmpAndDay_Local b) {
					return NORMETOInt.CompareNormal().Compare(b.month, a.month);
				}
			}
			#endregion MonthComparer+CompareMonth

			#region CategoryAndSubCategoryAndYearAndMonthComparer+CompareCategoryAndSubCategoryAndYearAndMonth
			public class CompareCategoryAndSubCategoryAndYearAndMonth : IComparer<CustomerAnalytics_Survey_ByEmpAndDay_Local> {
				public int Compare(CustomerAnalytics_Survey_ByEmpAndDay_Local a, CustomerAnalytics_Survey_ByEmpAndDay_Local b) {
					return CompareStatic(a, b);
				}
				public static int CompareStatic(CustomerAnalytics_Survey_ByEmpAndDay_Local a, CustomerAnalytics_Survey_ByEmpAndDay_Local b) {
					// Compares category, then subCategory, year and month, and returns the first
					// non-zero result. Day and empid are not compared, so two rows in the same
					// month and categories but for different days or employees compare as 0.
					int c = 0;
					if ((c = CompareCategory.CompareStatic(a, b)) != 0) return c;
					if ((c = CompareSubCategory.CompareStatic(a, b)) != 0) return c;
					if ((c = CompareYear.CompareStatic(a, b)) != 0) return c;
					return CompareMonth.CompareStatic(a, b);
				}
			}
			#endregion CategoryAndSubCategoryAndYearAndMonthComparer+CompareCategoryAndSubCategoryAndYearAndMonth
		}
		#endregion Comparers
		#endregion IComparers

		#region ListContainer
		public class ListContainer : NORMETOObjectListContainer<CustomerAnalytics_Survey_ByEmpAndDay_Local> {
			/// <summary>
			/// Lists are read from the local database, like the instances themselves.
			/// </summary>
			public ListContainer() : base(dbLoc: RensaFen.DatabaseLocation.Local) { }
			/// <summary>
			/// Selects every column. When uploaded is null no condition is added and all rows are
			/// returned. The result is whatever sqlSelect reports.
			/// </summary>
			public bool select(bool? uploaded) {
				SqlColumnCollection sqlColColl = new SqlColumnCollection(normeto.opti.utilities.ValneVo.getNewList<SqlColumn>(CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic));
				SqlQueryConditionCollection sqlQCondColl = new SqlQueryConditionCollection();
				SqlColumn sqlCol = null;
				if (uploaded.HasValue) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("uploaded"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, uploaded.Value), SqlQueryCondition.Operator.EqualTo));
				}				
				return this.sqlSelect(tableNumber: null, colColl: sqlColColl, condColl: sqlQCondColl);
			}			
			/// <summary>
			/// Each null filter is left out, so all nulls with orderByDateDesc false select the
			/// whole table with no explicit ordering. The date filter is inclusive: a row stored at
			/// midnight of a day matches when the argument is that same day at any time.
			/// </summary>
			public bool select(int? empid, int? category, int? subCategory, DateTime? lessThanOrEqualTo_date, bool orderByDateDesc, ThreadWrapper threadWrap) {
				SqlColumnCollection sqlColColl = new SqlColumnCollection(normeto.opti.utilities.ValneVo.getNewList<SqlColumn>(CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic));
				SqlQueryConditionCollection sqlQCondColl = new SqlQueryConditionCollection();
				SqlColumn sqlCol = null;
				if (empid.HasValue) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, empid.Value)));
				}
				if (category.HasValue) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("category"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, category.Value)));
				}
				if (subCategory.HasValue) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("sub_category"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, subCategory.Value)));
				}
				if (lessThanOrEqualTo_date.HasValue) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, lessThanOrEqualTo_date.Value), SqlQueryCondition.Operator.LessThanOrEqualTo));
				}
				if (orderByDateDesc) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					// Adds an ORDER BY on date with the value desc at index 0, so the newest rows
					// come first. It travels in the same collection as the filters.
					sqlQCondColl.setColumn(new SqlQueryCondition(paramType: SqlQueryCondition.ParameterType.OrderBy, colList: new List<SqlColumn>(new SqlColumn[] { sqlCol }), value: "desc", index: 0));
				}
				return this.sqlSelect(tableNumber: null, colColl: sqlColColl, condColl: sqlQCondColl, forRefresh: false, bwWrap: threadWrap);
			}
		}
		#endregion ListContainer

		#region SqlHandler
		public class ObjSqlHandler : NORMETOObjectSqlHandler<CustomerAnalytics_Survey_ByEmpAndDay_Local> {
			public ObjSqlHandler() : base(dbLoc: RensaFen.DatabaseLocation.Local) { }
			/// <summary>
			/// Counts the rows that match the given filters, using a single count(*) column. A date
			/// is split into year, month and day equality conditions, so its time of day is
			/// ignored: 18:30 still counts the rows for that whole day.
			/// </summary>
			public int getCount(int? empid, int? category, int? subCategory, DateTime? date, normeto.opti.utilities.ThreadWrapper bwWrap) {
				SqlColumnCollection sqlColColl = new SqlColumnCollection();
				sqlColColl.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));
				SqlQueryConditionCollection sqlQCondColl = new SqlQueryConditionCollection();

				CustomerAnalytics_Survey_ByEmpAndDay_Local cnio = new CustomerAnalytics_Survey_ByEmpAndDay_Local();
				SqlColumn sqlCol = null;
				if (empid.HasValue) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, empid.Value)));
				}
				if (category.HasValue) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("category"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, category.Value)));
				}
				if (subCategory.HasValue) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("sub_category"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, subCategory.Value)));
				}
				if (date.HasValue) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("year"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, date.Value.Year)));
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("month"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, date.Value.Month)));
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("day"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, date.Value.Day)));
				}

				SqlQueryOutput qOutput = this.select(colColl: sqlColColl, queryCondColl: sqlQCondColl, bwWrap: bwWrap);
				RowValue rowVal;
				// Returns 0 when the query produced no output or its row collection is not ready,
				// which is the same value as a real count of zero.
				if (qOutput == null || qOutput.rowValColl == null || !qOutput.rowValColl.ready()) return 0;

				rowVal = normeto.opti.utilities.ValneVo.getValueAtIndex<RowValue>(qOutput.rowValColl.rowValueList, 0);
				if (!rowVal.ready()) return 0;
				// The count(*) column is unboxed as int, matching the Int32 type declared for it
				// above.
				return (int)rowVal.colValueList[0].value;
			}
			/// <summary>
			/// Same as getCount except that date is compared with the date column using
			/// greater-than-or-equal, counting rows from that day onward. Stored dates are at
			/// midnight, so a date at 10:00 excludes its own day: that day's row at 00:00 is
			/// earlier than 10:00.
			/// </summary>
			public int getCount2(int? empid, int? category, int? subCategory, DateTime? date, normeto.opti.utilities.ThreadWrapper bwWrap) {
				SqlColumnCollection sqlColColl = new SqlColumnCollection();
				sqlColColl.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));
				SqlQueryConditionCollection sqlQCondColl = new SqlQueryConditionCollection();

				CustomerAnalytics_Survey_ByEmpAndDay_Local cnio = new CustomerAnalytics_Survey_ByEmpAndDay_Local();
				SqlColumn sqlCol = null;
				if (empid.HasValue) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, empid.Value)));
				}
				if (category.HasValue) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("category"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, category.Value)));
				}
				if (subCategory.HasValue) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("sub_category"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, subCategory.Value)));
				}
				if (date.HasValue) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), CustomerAnalytics_Survey_ByEmpAndDay_Local.SqlColumnListStatic, SqlColumn.CompareName());
					sqlQCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, date.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
				}

				SqlQueryOutput qOutput = this.select(colColl: sqlColColl, queryCondColl: sqlQCondColl, bwWrap: bwWrap);
				// As in getCount, a missing or unready result gives 0.
				if (qOutput == null || qOutput.rowValColl == null || !qOutput.rowValColl.ready()) return 0;

				RowValue rowVal = normeto.opti.utilities.ValneVo.getValueAtIndex<RowValue>(qOutput.rowValColl.rowValueList, 0);
				if (!rowVal.ready()) return 0;
				return (int)rowVal.colValueList[0].value;
			}
		}
		#endregion SqlHandler
	}
}
