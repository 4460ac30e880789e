/*
 * Slimmer form of ClinicalQualityMeasureSpec_Small without a measure type, produced by its
 * convertToSmallest. It offers the same two DataTable builders: getDT keys rows by measure
 * description plus version and skips entries lacking either, and getPopulationDT lists one row per
 * population split.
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
	public class ClinicalQualityMeasureSpec_Smallest : MeasureSpec_Smallest {
		#region variables

		public EnumTypes_CQM.ClinicalQualityMeasureType? measure;
		public double? version;
		private int? populationCriteriaSplitCount;

		#endregion variables

		#region constructors

		public ClinicalQualityMeasureSpec_Smallest() {}

		#endregion constructors

		#region set methods

		/// <summary>
		/// The base list is set first, then the three own fields, any of which may be null.
		/// </summary>
		public void set(List<DataCondition_Small> dataConditionList, EnumTypes_CQM.ClinicalQualityMeasureType? measure, double? version, int? populationCriteriaSplitCount) {
			this.set(dataConditionList);

			this.measure = measure;
			this.version = version;
			this.populationCriteriaSplitCount = populationCriteriaSplitCount;
		}

		#endregion set methods

		public static DataTable getDT(List<ClinicalQualityMeasureSpec_Smallest> list) {
			DataTable dt = new DataTable("MeasureSettings");

			DataColumn Identifier = new DataColumn("IdentifierStr", typeof(string));
			DataColumn Description = new DataColumn("Description", typeof(string));

			DataColumn MeasureSettingsObj = new DataColumn("MeasureSettingsObj", typeof(ClinicalQualityMeasureSpec_Smallest));

			dt.Columns.Add(Identifier);
			dt.Columns.Add(Description);
			dt.Columns.Add(MeasureSettingsObj);

			// IdentifierStr is the primary key, so a repeated measure and version makes Rows.Add
			// throw a ConstraintException.
			dt.PrimaryKey = new DataColumn[] { Identifier };

			if (ValneVo.NotNullOrEmpty(list)) {
				foreach (ClinicalQualityMeasureSpec_Smallest measureSettings in list) {
					// Unlike the Small version, no measure type is required, so only a missing
					// measure or version skips the entry.
					if (!measureSettings.measure.HasValue ||
						!measureSettings.version.HasValue
					) {
						continue;
					}

					DataRow dr = dt.NewRow();

					StringBuilder strB_IdentifierStr = new StringBuilder();
					strB_IdentifierStr.Append(MeldeVo.GetEnumDescription(measureSettings.measure.Value));
					strB_IdentifierStr.Append("v");
					// Version 7.0 with enum description "X" gives the identifier "Xv7".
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

		public static DataTable getPopulationDT(ClinicalQualityMeasureSpec_Smallest measureSettings) {
			DataTable dt = new DataTable("Population Table");

			DataColumn PopulationSplitIndex = new DataColumn("PopulationSplitIndex", typeof(int));
			DataColumn Description = new DataColumn("Description", typeof(string));

			DataColumn MeasureSettingsObj = new DataColumn("MeasureSettings", typeof(ClinicalQualityMeasureSpec_Smallest));

			dt.Columns.Add(PopulationSplitIndex);
			dt.Columns.Add(Description);
			dt.Columns.Add(MeasureSettingsObj);

			if (measureSettings != null) {
				// populationCriteriaSplitCount must have a value here, or .Value throws; a count
				// of 2 gives rows 0 and 1 labelled "#1" and "#2".
				int populationCriteriaSplitCount = measureSettings.populationCriteriaSplitCount.Value;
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
	}
}
