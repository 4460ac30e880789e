using System;
using System.Collections.Generic;
using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM
{
    /// <summary>
    /// One measure's result as the CQM summary list shows it: the measure's spec and its totals.
    /// </summary>
    public class CqmCalculator
    {
        public ClinicalQualityMeasureSpec ClinicalQualityMeasureSpec;
        public Stats Stats;
    }

    /// <summary>
    /// A component of a measure's criteria, as a key of the per-component breakdowns of a Stats.
    /// </summary>
    public class CqmComponent
    {
        public PortionType ComponentType;
    }

    /// <summary>
    /// The tag of a breakdown row in the CQM summary list: the measure, the group and the
    /// breakdown the row shows.
    /// </summary>
    public class DataSummaryRow
    {
        public CqmCalculator cqmCalculator;
        public Stats.SubCategoryName subCatName;
        public StatsType statsType;

        public DataSummaryRow(CqmCalculator cqmCalculator, Stats.SubCategoryName subCatName, StatsType statsType)
        {
            this.cqmCalculator = cqmCalculator;
            this.subCatName = subCatName;
            this.statsType = statsType;
        }
    }

    public partial class Stats
    {
        [System.Xml.Serialization.XmlIgnore]
        public int Numerator;
        [System.Xml.Serialization.XmlIgnore]
        public int Denominator;
        [System.Xml.Serialization.XmlIgnore]
        public int Exclusion;

        /// <summary>
        /// The breakdowns of these totals, by stats type and then by criteria component.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<StatsType, Dictionary<CqmComponent, Stats>> criteriaStatsByType;

        /// <summary>
        /// Numerator as a whole percentage of Denominator; 0 when the denominator is 0.
        /// </summary>
        public decimal AveragePerformance
        {
            get { return Denominator > 0 ? Math.Round(Numerator * 100m / Denominator, 0) : 0; }
        }

        /// <summary>
        /// The name of the group these totals are for, e.g. "Gender (Male)".
        /// </summary>
        public SubCategoryName subCatName_stat
        {
            get { return new SubCategoryName(getStatTypeStr()); }
        }

        /// <summary>
        /// The breakdown for one stats type, by criteria component; empty when there is none.
        /// </summary>
        public Dictionary<CqmComponent, Stats> mapCqmCriteria_singleCollStats_dict(StatsType statsType)
        {
            Dictionary<CqmComponent, Stats> dict;
            if (criteriaStatsByType != null && criteriaStatsByType.TryGetValue(statsType, out dict) && dict != null)
                return dict;
            return new Dictionary<CqmComponent, Stats>();
        }

        public class SubCategoryName
        {
            public string Description;

            public SubCategoryName(string description)
            {
                Description = description;
            }
        }
    }
}
