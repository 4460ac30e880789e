/*
 * Holds a measure's condition list together with its type, measure, version and population split
 * count, and turns these into DataTables. set fills the base list first and then the four fields;
 * convertToSmallest copies everything except the measure type into a
 * ClinicalQualityMeasureSpec_Smallest. getDT makes one keyed row per fully described entry, and
 * getPopulationDT makes one row per population split. Cached comparers order entries by measure
 * type, measure and version, placing missing values first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using PrineVex;
using normeto.opti.utilities;

namespace normeto.libs.CQM {
	[Serializable]
	public class ClinicalQualityMeasureSpec_Small : MeasureSpec_Small {
		#region variables

		public EnumTypes_CQM.MeasureType? measureType;
		public EnumTypes_CQM.ClinicalQualityMeasureType? measure;
		public double? version;
		/// <summary>
		/// Private, so it is read only by getPopulationDT and by convertToSmallest, which passes it
		/// on.
		/// </summary>
		private int? populationCriteriaSplitCount;

		#endregion variables

		#region constructors

		public ClinicalQualityMeasureSpec_Small() {}

		#endregion constructors

		#region set methods

		/// <summary>
		/// Any of the four values may be null; getDT later skips entries with a null measure,
		/// version or measure type.
		/// </summary>
		public void set(List<DataCondition> dataConditionList, EnumTypes_CQM.MeasureType? measureType, EnumTypes_CQM.ClinicalQualityMeasureType? measure, double? version, int? populationCriteriaSplitCount) {
			this.set(dataConditionList);

			this.measureType = measureType;
			this.measure = measure;
			this.version = version;
			this.populationCriteriaSplitCount = populationCriteriaSplitCount;
		}

		#endregion set methods

		#region clearData methods

		public override void clearData_postCalculate() {
			base.clearData_postCalculate();
		}

		public override void clearData_postCalculateMeasureResultTotals() {
			base.clearData_postCalculateMeasureResultTotals();
		}

		#endregion clearData methods

		#region convert methods

		/// <summary>
		/// measureType is not passed on, because the Smallest type has no field for it.
		/// </summary>
		public ClinicalQualityMeasureSpec_Smallest convertToSmallest() {
			ClinicalQualityMeasureSpec_Smallest newMeasureSpec_Smallest = new ClinicalQualityMeasureSpec_Smallest();
			newMeasureSpec_Smallest.set(
				dataConditionList,
				measure,
				version,
				populationCriteriaSplitCount
			);
			return newMeasureSpec_Smallest;
		}

		#endregion convert methods

		/// <summary>
		/// Builds a MeasureSettings table with an identifier, a description and the object itself;
		/// a null or empty list yields the empty table with its three columns.
		/// </summary>
		public static DataTable getDT(List<ClinicalQualityMeasureSpec_Small> list) {
			DataTable dt = new DataTable("MeasureSettings");

			DataColumn Identifier = new DataColumn("IdentifierStr", typeof(string));
			DataColumn Description = new DataColumn("Description", typeof(string));

			DataColumn MeasureSettingsObj = new DataColumn("MeasureSettingsObj", typeof(ClinicalQualityMeasureSpec_Small));

			dt.Columns.Add(Identifier);
			dt.Columns.Add(Description);
			dt.Columns.Add(MeasureSettingsObj);

			// IdentifierStr is the primary key, so two entries with the same measure and version
			// make Rows.Add throw a ConstraintException.
			dt.PrimaryKey = new DataColumn[] { Identifier };

			if (ValneVo.NotNullOrEmpty(list)) {
				foreach (ClinicalQualityMeasureSpec_Small measureSettings in list) {
					if (!measureSettings.measure.HasValue ||
						!measureSettings.version.HasValue ||
						!measureSettings.measureType.HasValue
					) {
						continue;
					}

					DataRow dr = dt.NewRow();

					StringBuilder strB_IdentifierStr = new StringBuilder();
					strB_IdentifierStr.Append(MeldeVo.GetEnumDescription(measureSettings.measure.Value));
					strB_IdentifierStr.Append("v");
					// The double is appended in its default text form, so an enum description "X"
					// with version 6.0 gives "Xv6", and the description becomes "Xv6: " followed
					// by the measure title.
					strB_IdentifierStr.Append(measureSettings.version.Value);
					dr["IdentifierStr"] = strB_IdentifierStr.ToString();

					StringBuilder strB_Description = new StringBuilder();
					strB_Description.Append(strB_IdentifierStr.ToString());
					strB_Description.Append(": ");
					strB_Description.Append(EnumTypes_CQM.getTitleForMeasure(measureSettings.measure.Value));
					dr["Description"] = strB_Description.ToString();

					dr["MeasureSettingsObj"] = measureSettings;

					dt.Rows.Add(dr);
				}
			}

			return dt;
		}

		/// <summary>
		/// A null argument yields the empty table; otherwise populationCriteriaSplitCount must have
		/// a value, or .Value throws InvalidOperationException.
		/// </summary>
		public static DataTable getPopulationDT(ClinicalQualityMeasureSpec_Small measureSettings) {
			DataTable dt = new DataTable("Population Table");

			DataColumn PopulationSplitIndex = new DataColumn("PopulationSplitIndex", typeof(int));
			DataColumn Description = new DataColumn("Description", typeof(string));

			DataColumn MeasureSettingsObj = new DataColumn("MeasureSettings", typeof(ClinicalQualityMeasureSpec_Small));

			dt.Columns.Add(PopulationSplitIndex);
			dt.Columns.Add(Description);
			dt.Columns.Add(MeasureSettingsObj);

			if (measureSettings != null) {
				int populationCriteriaSplitCount = measureSettings.populationCriteriaSplitCount.Value;
				// A count of 3 gives rows with index 0, 1 and 2, labelled "Population Criteria #1"
				// to "#3"; zero or a negative count gives no rows.
				for (int i = 0; i < populationCriteriaSplitCount; i++) {
					DataRow dr = dt.NewRow();
					dr["PopulationSplitIndex"] = i;
					dr["Description"] = "Population Criteria #" + (i + 1);
					dr["MeasureSettings"] = measureSettings;

					dt.Rows.Add(dr);
				}
			}

			return dt;
		}

		#region sorters

		/// <summary>
		/// Each comparer is created on its first request and then reused for later ones.
		/// </summary>
		[NonSerialized]
		private static IComparer<ClinicalQualityMeasureSpec_Small> MeasureTypeComparer;

		public static IComparer<ClinicalQualityMeasureSpec_Small> CompareMeasureType() {
			if (MeasureTypeComparer == null) MeasureTypeComparer = new ComparerClasses.CompareMeasureType();
			return MeasureTypeComparer;
		}

		[NonSerialized]
		private static IComparer<ClinicalQualityMeasureSpec_Small> MeasureComparer;

		public static IComparer<ClinicalQualityMeasureSpec_Small> CompareMeasure() {
			if (MeasureComparer == null) MeasureComparer = new ComparerClasses.CompareMeasure();
			return MeasureComparer;
		}

		[NonSerialized]
		private static IComparer<ClinicalQualityMeasureSpec_Small> VersionComparer;

		public static IComparer<ClinicalQualityMeasureSpec_Small> CompareVersion() {
			if (VersionComparer == null) VersionComparer = new ComparerClasses.CompareVersion();
			return VersionComparer;
		}

		[NonSerialized]
		private static IComparer<ClinicalQualityMeasureSpec_Small> MeasureTypeAndMeasureAndVersionComparer;

		public static IComparer<ClinicalQualityMeasureSpec_Small> CompareMeasureTypeAndMeasureAndVersion() {
			if (MeasureTypeAndMeasureAndVersionComparer == null) MeasureTypeAndMeasureAndVersionComparer = new ComparerClasses.CompareMeasureTypeAndMeasureAndVersion();
			return MeasureTypeAndMeasureAndVersionComparer;
		}

		public class ComparerClasses {
			public class CompareMeasureType : IComparer<ClinicalQualityMeasureSpec_Small> {
				public int Compare(ClinicalQualityMeasureSpec_Small a, ClinicalQualityMeasureSpec_Small b) {
					return CompareStatic(a, b);
				}

				/// <summary>
				/// An entry without a value sorts before one with a value, and two without values
				/// compare equal.
				/// </summary>
				public static int CompareStatic(ClinicalQualityMeasureSpec_Small a, ClinicalQualityMeasureSpec_Small b) {
					if (!a.measureType.HasValue) {
						if (!b.measureType.HasValue) return 0;
						else return -1;
					}
					else {
						if (!b.measureType.HasValue) return 1;
						else return NORMETOInt.CompareNormal().Compare((int)a.measureType.Value, (int)b.measureType.Value);
					}
				}
			}

			public class CompareMeasure : IComparer<ClinicalQualityMeasureSpec_Small> {
				public int Compare(ClinicalQualityMeasureSpec_Small a, ClinicalQualityMeasureSpec_Small b) {
					return CompareStatic(a, b);
				}

				public static int CompareStatic(ClinicalQualityMeasureSpec_Small a, ClinicalQualityMeasureSpec_Small b) {
					if (!a.measure.HasValue) {
						if (!b.measure.HasValue) return 0;
						else return -1;
					}
					else {
						if (!b.measure.HasValue) return 1;
						else return NORMETOInt.CompareNormal().Compare((int)a.measure.Value, (int)b.measure.Value);
					}
				}
			}

			public class CompareVersion : IComparer<ClinicalQualityMeasureSpec_Small> {
				public int Compare(ClinicalQualityMeasureSpec_Small a, ClinicalQualityMeasureSpec_Small b) {
					return CompareStatic(a, b);
				}

				public static int CompareStatic(ClinicalQualityMeasureSpec_Small a, ClinicalQualityMeasureSpec_Small b) {
					if (!a.version.HasValue) {
						if (!b.version.HasValue) return 0;
						else return -1;
					}
					else {
						// Versions are compared as doubles, so 6.0 sorts before 7.0.
						if (!b.version.HasValue) return 1;
						else return NORMETODouble.CompareNormal().Compare(a.version.Value, b.version.Value);
					}
				}
			}

			public class CompareMeasureTypeAndMeasureAndVersion : IComparer<ClinicalQualityMeasureSpec_Small> {
				public int Compare(ClinicalQualityMeasureSpec_Small a, ClinicalQualityMeasureSpec_Small b) {
					return CompareStatic(a, b);
				}

				public static int CompareStatic(ClinicalQualityMeasureSpec_Small a, ClinicalQualityMeasureSpec_Small b) {
					// Orders by measure type first, then measure, then version; for example, two
					// entries with equal type and measure are ordered by version alone.
					int result = CompareMeasureType.CompareStatic(a, b);
					if (result != 0) return result;
					result = CompareMeasure.CompareStatic(a, b);
					if (result != 0) return result;
					return CompareVersion.CompareStatic(a, b);
				}
			}
		}

		#endregion sorters
	}
}
