/*
 * Maps one monthly analytics counter (a category, a numeric sub-category, a month and a year, with
 * a long value and a completion flag) to the customer_analytics_granular_bymonth_local table. The
 * nested enums supply the category and sub-category numbers, and the four-part key also drives
 * IdListDerived, equality and the composite comparer. Rows are read through setMemberFromSqlValue,
 * which routes each column by name. Writes and key lookups go through getBaseSqlValues_id, which
 * adds the key and date columns, and getDerivedSqlValues, which adds the value columns. One column
 * list is built per process and shared by every instance and by ListContainer, whose select
 * fetches rows in an inclusive date range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.opti.utilities;
using static normeto.libs.NORMETO_SSH_DB;

namespace normeto.libs.Analytics
{
	/// <summary>
	/// Serializable lets binary serialization carry the public fields, while the XmlIgnore on each
	/// of them keeps them out of XML serialization.
	/// </summary>
	[Serializable]
	public class CustomerAnalytics_Granular_ByMonth_Local : NORMETOObject
	{
		#region Member Variables (t_mvar)

		/***** Public Members *****/
		[System.Xml.Serialization.XmlIgnore]
		public int	category;
		/// <summary>
		/// subCategory is a plain int whose numbering comes from the *_SubCategory enum that
		/// matches category. Every such enum starts at 0, so a sub-category value names a counter
		/// only together with category.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public int	subCategory;
		/// <summary>
		/// Whenever a constructor builds date from month and year, month must be 1 to 12 and year 1
		/// to 9999, or DateTime throws ArgumentOutOfRangeException.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public int 	month;
		[System.Xml.Serialization.XmlIgnore]
		public int 	year;
		/// <summary>
		/// Saved as the Int64 column num_value and written only on Insert and Update, never as part
		/// of the key.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public long numericValue;
		[System.Xml.Serialization.XmlIgnore]
		public bool complete;
		#region Enums

		/// <summary>
		/// Sub-category enums without explicit values are numbered from 0 in declaration order, so
		/// reordering or inserting a member changes the meaning of ints already stored.
		/// </summary>
		public enum API_SubCategory {
			NumberOfSuccessfulApiQueriesMadeForCcds,
			NumberOfSuccessfulApiQueriesMadeForCcdaDocuments
		};
		
		public enum BatchExportPatientData_SubCategory {
			NumberOfPatientBatchExportsRun
		};
	
		/// <summary>
		/// This nested enum type has the same name as a Category member. Plain RALNEDORMessaging_IM
		/// inside this class means the type, and Category.RALNEDORMessaging_IM means the member.
		/// </summary>
		public enum RALNEDORMessaging_IM {
			NumberOfMessagesSent
		};
		
		public enum RALNEDORMessaging_Mail {
			NumberOfMessagesSent
		};
		
		/// <summary>
		/// Members are numbered implicitly from 0 and stored as ints in the category column.
		/// DirectMailIntegration is 0, API is 6 and RALNEDORMessaging_IM is 8, so new members
		/// belong at the end.
		/// </summary>
		public enum Category {
			DirectMailIntegration,
			Kno2Integration,
			BatchExportPatientData,
			ClinicalQualityMeasureReport,
			PatientPortal,
			Immunizations,
			API,
			RALNEDORMessaging_Mail,
			RALNEDORMessaging_IM
		};

		public enum ClinicalQualityMeasureReport_SubCategory {
			ReportRun,
			UploadedQrdaCat3CcdToCms,
			UploadedQrdaCat3CcdToCms_WasSuccessful,
			ImportedQrdaCat1Ccds
		};
		
		/// <summary>
		/// The first four members are 0 to 3, and numbering then jumps to 6. No member here has 4
		/// or 5, so a stored 4 or 5 has no name in this enum.
		/// </summary>
		public enum DirectMailIntegration_SubCategory {
			NumberOfMessagesSuccessfullySent,
			NumberOfUniqueOutboundDestinations,
			NumberOfTransitionOfCareCcdasGeneratedAndSuccessfullySent,
			NumberOfMessagesSuccessfullyReceived,
			NumberOfCcdasSuccessfullyIncorporated_ProblemsMedicationsAllergies=6,
			NumberOfCcdasSuccessfullyReceived=7,
			NumberOfCcdasSuccessfullyIncorporated_General=8,
			NumberOfUniquePatientsForWhichTransitionOfCareCcdasGeneratedAndSuccessfullySent=9,
			NumberOfCcdasSuccessfullyReceived_2=10,
			NumberOfSummaryOfEpisodeNoteCcdsReceived=11,
			NumberOfUniquePatientsForWhichCcdasSuccessfullyReceived=12,
			NumberOfUniquePatientsForWhichCcdasSuccessfullyIncorporated_General=13,
			NumberOfUniquePatientsForWhichCcdasSuccessfullyIncorporated_ProblemsMedicationsAllergies=14
		};
		
		public enum Immunizations_SubCategory {
			NumberOfImmunizationMessagesSentToRegistry,
			NumberOfImmunizationHistoryQueriesSentToRegistry
		};
		
		/// <summary>
		/// This enum repeats the DirectMailIntegration numbering one for one, including the gap at
		/// 4 and 5, so equal ints name parallel counters under the two categories.
		/// </summary>
		public enum Kno2Integration_SubCategory {
			NumberOfMessagesSuccessfullySent,
			NumberOfUniqueOutboundDestinations,
			NumberOfTransitionOfCareCcdasGeneratedAndSuccessfullySent,
			NumberOfMessagesSuccessfullyReceived,
			NumberOfCcdasSuccessfullyIncorporated_ProblemsMedicationsAllergies=6,
			NumberOfCcdasSuccessfullyReceived=7,
			NumberOfCcdasSuccessfullyIncorporated_General=8,
			NumberOfUniquePatientsForWhichTransitionOfCareCcdasGeneratedAndSuccessfullySent=9,
			NumberOfCcdasSuccessfullyReceived_2=10,
			NumberOfSummaryOfEpisodeNoteCcdsReceived=11,
			NumberOfUniquePatientsForWhichCcdasSuccessfullyReceived=12,
			NumberOfUniquePatientsForWhichCcdasSuccessfullyIncorporated_General=13,
			NumberOfUniquePatientsForWhichCcdasSuccessfullyIncorporated_ProblemsMedicationsAllergies=14
		};

		public enum PatientPortal_SubCategory {
			NumberOfUniquePatientsGivenAccessToPatientPortal,
			NumberOfUniquePatientsAuthorizedUsersGivenAccessToPatientPortal
		};
		
		#endregion
		#endregion

		#region Class's Properties (t_prop)

		/***** Public Properties *****/
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static bool sqlColumnList_isInit = false;
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static readonly object sqlColumnList_lockObj = new object();
		public override string TableName { get { return "customer_analytics_granular_bymonth_local"; } }
		/// <summary>
		/// Uses double-checked locking: the unlocked test skips the lock once the list exists, and
		/// the test inside the lock keeps a second thread from rebuilding it. The flag is set only
		/// after the list is filled and sorted.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public static List<SqlColumn> SqlColumnListStatic { 
			get { 
				if (!sqlColumnList_isInit) {
					lock (sqlColumnList_lockObj) {
						if (!sqlColumnList_isInit) {
							sqlColumnList = new List<SqlColumn>();
							// Nine columns. created_datetime, last_modified_datetime and date have
							// no case in setMemberFromSqlValue, so loading them falls through to
							// setBaseMemberFromSqlValue.
							sqlColumnList.AddRange(new List<SqlColumn>() { new SqlColumn("category",SqlColumn.DataType.Int32), new SqlColumn("sub_category",SqlColumn.DataType.Int32), new SqlColumn("month",SqlColumn.DataType.Int32), new SqlColumn("year",SqlColumn.DataType.Int32), new SqlColumn("num_value",SqlColumn.DataType.Int64), new SqlColumn("complete",SqlColumn.DataType.Bool), new SqlColumn("date",SqlColumn.DataType.DateTime), new SqlColumn("created_datetime",SqlColumn.DataType.DateTime), new SqlColumn("last_modified_datetime",SqlColumn.DataType.DateTime) });
							// Sorted with CompareName, the same comparer that every
							// SearchList_GetFirstMatching call in this class passes when it looks
							// up a column by name.
							ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
							sqlColumnList_isInit = true;
						}
					}
				}
				return sqlColumnList; 
			} 
		}
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static List<SqlColumn> sqlColumnList;
		[System.Xml.Serialization.XmlIgnore]
		public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }
		/// <summary>
		/// Builds a new list on each call, ordered category, subCategory, year, month. Year comes
		/// before month here even though the constructors take month first.
		/// </summary>
		public override List<NORMETOObjectIdentifier> IdListDerived {
			get {
				List<NORMETOObjectIdentifier> res = new List<NORMETOObjectIdentifier>();
				res.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, category));
				res.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, subCategory));
				res.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, year));
				res.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, month));
				return res;
			}
		}
		#endregion

		#region Constructors (t_ctor)

		/// <summary>
		/// Leaves category, subCategory, month and year at zero and does not set date;
		/// setMemberFromSqlValue fills them from a row.
		/// </summary>
		public CustomerAnalytics_Granular_ByMonth_Local() : base() { }

		public CustomerAnalytics_Granular_ByMonth_Local(int category, int subCategory, int month, int year) : base() {
			this.category = category;
			this.subCategory = subCategory;
			this.month = month;
			this.year = year;
			// Pins date to midnight on the first of the month. For example, month 2 with year 2020
			// gives the first of February 2020 at 00:00, which is the value the date-range select
			// compares against.
			this.date = new DateTime(year,month,1, 0, 0, 0, 0);
		}
		public CustomerAnalytics_Granular_ByMonth_Local(int category, int subCategory, int month, int year, long numericValue, bool complete) : base() {
			this.category = category;
			this.subCategory = subCategory;
			this.month = month;
			this.year = year;
			this.numericValue = numericValue;
			this.complete = complete;
			this.date = new DateTime(year,month,1, 0, 0, 0, 0);
		}
		#endregion

		#region Copy (t_copy)

		/// <summary>
		/// A null or foreign-typed source is ignored silently. Otherwise this overload copies with
		/// copyId true and partialClone false.
		/// </summary>
		public sealed override void Copy(NORMETOObject source) {
			if (source == null) return;
			if (!(source is CustomerAnalytics_Granular_ByMonth_Local)) return;

			this.Copy((CustomerAnalytics_Granular_ByMonth_Local)source, true, false);
		}
		
		public override void Copy(NORMETOObject source, bool copyId, bool partialClone) {
			if (source == null) return;
			if (!(source is CustomerAnalytics_Granular_ByMonth_Local)) return;

			this.Copy((CustomerAnalytics_Granular_ByMonth_Local)source, copyId, partialClone);
		}
		
		/// <summary>
		/// Copies the six own fields first, then hands the id, the flags and the remaining members
		/// to BaseCopy.
		/// </summary>
		public virtual void Copy(CustomerAnalytics_Granular_ByMonth_Local source, bool copyId, bool partialClone) {
			if (source == null) return;

			this.category = source.category;
			this.subCategory = source.subCategory;
			this.month = source.month;
			this.year = source.year;
			this.numericValue = source.numericValue;
			this.complete = source.complete;
			
			this.BaseCopy(source, copyId, partialClone);
		}
		#endregion

		#region GetHashCode (t_ghc)

		/// <summary>
		/// Uses only the base hash computation. The Equals methods below still demand
		/// NORMETOObject.Equals too, so objects that are equal here also pass that base check.
		/// </summary>
		public override int GetHashCode() {
			return base.BaseGetHashCode();
		}
		#endregion

		#region Equals (t_eq)

		public override bool Equals(object obj) {
			if (obj == null) return false;
			else if (!(obj is CustomerAnalytics_Granular_ByMonth_Local)) return false;
			else return this.Equals((CustomerAnalytics_Granular_ByMonth_Local)obj);
		}
		
		public bool Equals(CustomerAnalytics_Granular_ByMonth_Local other) {
			if (other == null) return false;
			return Equals(this, other);
		}
		
		/// <summary>
		/// Two nulls are equal and one null is not. Otherwise the six own fields are compared in
		/// order, stopping at the first difference, and only when all match does the result come
		/// from NORMETOObject.Equals.
		/// </summary>
		public static bool Equals(CustomerAnalytics_Granular_ByMonth_Local a, CustomerAnalytics_Granular_ByMonth_Local b) {
			if (a == null && b == null) return true;
			else if ((a == null && b != null) || (a != null && b == null)) return false;
			else if (!a.category.Equals(b.category)) return false;
			else if (!a.subCategory.Equals(b.subCategory)) return false;
			else if (!a.month.Equals(b.month)) return false;
			else if (!a.year.Equals(b.year)) return false;
			else if (!a.numericValue.Equals(b.numericValue)) return false;
			else if (!a.complete.Equals(b.complete)) return false;
			else return NORMETOObject.Equals(a,b);
		}
		#endregion Equals

		#region SqlHandling (t_sql)

		/// <summary>
		/// Dispatches on the column name. Each cast has to match the data type declared for that
		/// column in SqlColumnListStatic: Int32 for the four key columns, Int64 for num_value and
		/// Bool for complete.
		/// </summary>
		public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal) {
			switch (col.name) {
				case "category":
					this.category = (int)colVal.value;
					break;
				case "sub_category":
					this.subCategory = (int)colVal.value;
					break;
				case "month":
					this.month = (int)colVal.value;
					break;
				case "year":
					this.year = (int)colVal.value;
					break;
				case "num_value":
					this.numericValue = (long)colVal.value;
					break;
				case "complete":
					this.complete = (bool)colVal.value;
					break;
				default:
					this.setBaseMemberFromSqlValue(col, colVal);
					break;
			}	
		}
		/// <summary>
		/// On Select and Insert this adds category, sub_category, month, year and date as
		/// conditions and clears idNotIncluded. On any other action it adds nothing and
		/// idNotIncluded stays true. A null collection is replaced through the ref parameter.
		/// </summary>
		public override void getBaseSqlValues_id(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, out bool idNotIncluded) {
			SqlColumn col = null;
			idNotIncluded = true;

			if (queryCondColl == null)
				queryCondColl = new SqlQueryConditionCollection();

			if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert)) {
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("category"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, category)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("sub_category"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, subCategory)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("month"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, month)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("year"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, year)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), SqlColumnList, SqlColumn.CompareName());
				// Reads date through .Value, so the object must have had date set, either by a
				// value constructor or by loading a row, before a Select or Insert builds its
				// conditions.
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.date.Value)));
				idNotIncluded = false;
			}
		}
		/// <summary>
		/// On Insert and Update this adds num_value and complete. Together with
		/// getBaseSqlValues_id, an Insert therefore carries the key, the date and both values.
		/// </summary>
		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded) {
			SqlColumn col = null;

			if (queryCondColl == null)
				queryCondColl = new SqlQueryConditionCollection();

			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("num_value"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, numericValue)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, complete)));
			}
		}
		/// <summary>
		/// Returns true whatever the field values are, even for an object whose four key fields are
		/// still zero.
		/// </summary>
		protected override bool primaryKeyIsSet() {
			return true;
		}
		#endregion SqlHandling

		#region ComparerClasses

		public class ComparerClasses {
			public ComparerClasses() {}
			
			/// <summary>
			/// Every single-field comparer passes its arguments as (b, a), which reverses the order
			/// that NORMETOInt.CompareNormal gives for that field.
			/// </summary>
			public class CompareCategory : IComparer<CustomerAnalytics_Granular_ByMonth_Local> {
				public int Compare(CustomerAnalytics_Granular_ByMonth_Local a, CustomerAnalytics_Granular_ByMonth_Local b) { return CompareStatic(a, b); }
				public static int CompareStatic(CustomerAnalytics_Granular_ByMonth_Local a, CustomerAnalytics_Granular_ByMonth_Local b) { 
					return NORMETOInt.CompareNormal().Compare(b.category, a.category);
				}
			}
			
			public class CompareSubCategory : IComparer<CustomerAnalytics_Granular_ByMonth_Local> {
				public int Compare(CustomerAnalytics_Granular_ByMonth_Local a, CustomerAnalytics_Granular_ByMonth_Local b) { return CompareStatic(a, b); }
				public static int CompareStatic(CustomerAnalytics_Granular_ByMonth_Local a, CustomerAnalytics_Granular_ByMonth_Local b) { 
					return NORMETOInt.CompareNormal().Compare(b.subCategory, a.subCategory);
				}
			}
			
			public class CompareYear : IComparer<CustomerAnalytics_Granular_ByMonth_Local> {
				public int Compare(CustomerAnalytics_Granular_ByMonth_Local a, CustomerAnalytics_Granular_ByMonth_Local b) { return CompareStatic(a, b); }
				public static int CompareStatic(CustomerAnalytics_Granular_ByMonth_Local a, CustomerAnalytics_Granular_ByMonth_Local b) { 
					return NORMETOInt.CompareNormal().Compare(b.year, a.year);
				}
			}
			
			public class CompareMonth : IComparer<CustomerAnalytics_Granular_ByMonth_Local> {
				public int Compare(CustomerAnalytics_Granular_ByMonth_Local a, CustomerAnalytics_Granular_ByMonth_Local b) { return CompareStatic(a, b); }
				public static int CompareStatic(CustomerAnalytics_Granular_ByMonth_Local a, CustomerAnalytics_Granular_ByMonth_Local b) { 
					return NORMETOInt.CompareNormal().Compare(b.month, a.month);
				}
			}
			
			public class CompareCategoryAndSubCategoryAndYearAndMonth : IComparer<CustomerAnalytics_Granular_ByMonth_Local> {
				public int Compare(CustomerAnalytics_Granular_ByMonth_Local a, CustomerAnalytics_Granular_ByMonth_Local b) { return CompareStatic(a, b); }
				/// <summary>
				/// Compares category, then subCategory, then year, then month, and returns the
				/// first nonzero result. Within one category and sub-category, the year and month
				/// tie-breakers keep each counter's months together in calendar sequence, reversed
				/// like each field.
				/// </summary>
				public static int CompareStatic(CustomerAnalytics_Granular_ByMonth_Local a, CustomerAnalytics_Granular_ByMonth_Local b) {
					int c = CompareCategory.CompareStatic(a, b);
					if (c != 0) return c;
					c = CompareSubCategory.CompareStatic(a, b);
					if (c != 0) return c;
					c = CompareYear.CompareStatic(a, b);
					if (c != 0) return c;
					c = CompareMonth.CompareStatic(a, b);
					if (c != 0) return c;
					return c;
				}
			}
		}
		
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static IComparer<CustomerAnalytics_Granular_ByMonth_Local> CategoryComparer = null; 
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static IComparer<CustomerAnalytics_Granular_ByMonth_Local> SubCategoryComparer = null; 
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static IComparer<CustomerAnalytics_Granular_ByMonth_Local> YearComparer = null; 
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static IComparer<CustomerAnalytics_Granular_ByMonth_Local> MonthComparer = null; 
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static IComparer<CustomerAnalytics_Granular_ByMonth_Local> CategoryAndSubCategoryAndYearAndMonthComparer = null; 
		
		/// <summary>
		/// Creates the comparer on the first request and hands the same instance back on every
		/// later call. The four methods that follow work the same way.
		/// </summary>
		public static IComparer<CustomerAnalytics_Granular_ByMonth_Local> CompareCategory() {
			if (CategoryComparer == null)
				CategoryComparer = new ComparerClasses.CompareCategory();

			return CategoryComparer;
		}
		public static IComparer<CustomerAnalytics_Granular_ByMonth_Local> CompareSubCategory() {
			if (SubCategoryComparer == null)
				SubCategoryComparer = new ComparerClasses.CompareSubCategory();

			return SubCategoryComparer;
		}
		public static IComparer<CustomerAnalytics_Granular_ByMonth_Local> CompareYear() {
			if (YearComparer == null)
				YearComparer = new ComparerClasses.CompareYear();

			return YearComparer;
		}
		public static IComparer<CustomerAnalytics_Granular_ByMonth_Local> CompareMonth() {
			if (MonthComparer == null)
				MonthComparer = new ComparerClasses.CompareMonth();

			return MonthComparer;
		}
		public static IComparer<CustomerAnalytics_Granular_ByMonth_Local> CompareCategoryAndSubCategoryAndYearAndMonth() {
			if (CategoryAndSubCategoryAndYearAndMonthComparer == null)
				CategoryAndSubCategoryAndYearAndMonthComparer = new ComparerClasses.CompareCategoryAndSubCategoryAndYearAndMonth();

			return CategoryAndSubCategoryAndYearAndMonthComparer;
		}

		#endregion ComparerClasses

		#region ListContainer

		public class ListContainer : NORMETOObjectListContainer<CustomerAnalytics_Granular_ByMonth_Local> {
			public ListContainer() : base() { }

			/// <summary>
			/// Returns every column in SqlColumnListStatic and filters on date only, returning the
			/// bool from sqlSelect.
			/// </summary>
			public bool select(DateTime startDate, DateTime endDate) {
				SqlColumnCollection colsToReturn = new SqlColumnCollection(ValneVo.getNewList(CustomerAnalytics_Granular_ByMonth_Local.SqlColumnListStatic));
				SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
				SqlColumn col = null;
				
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), CustomerAnalytics_Granular_ByMonth_Local.SqlColumnListStatic, SqlColumn.CompareName());
				// Both bounds are inclusive. For rows whose date a constructor set to the first of
				// the month, a startDate of the fifteenth of January drops January, and an endDate
				// of the fifteenth of March still includes March.
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, startDate), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), CustomerAnalytics_Granular_ByMonth_Local.SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, endDate), SqlQueryCondition.Operator.LessThanOrEqualTo));

				return base.sqlSelect(null, colsToReturn, queryCondColl);
			}
		}
		#endregion ListContainer
	}
}
