/*
 * Stats describes one reporting bucket: a kind (statsType) plus one qualifier, which is an index,
 * an occurrence type or a target string. It also holds a population count, an optional data
 * wrapper and account ids. The non-empty constructors set the kind and one qualifier, plus mips in
 * one case. Clone copies every field but mips, templateClone copies only the identifying fields,
 * and getStatTypeStr and getValueStr build display text. A set of comparers orders Stats by type,
 * then index, then occurrence type, then target string, and each comparer instance is created on
 * first request and cached in a static field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using normeto.opti.utilities;
using VelteRix;
using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM
{
    #region "Stats"

    [Serializable]
    public partial class Stats : ICloneable_Custom
    {
        /// <summary>
        /// Selects the branch in getStatTypeStr and getValueStr and is the first sort key.
        /// </summary>
        public StatsType statsType;
        /// <summary>
        /// Zero-based for display: getStatTypeStr prints it plus one, so index 0 shows as
        /// "Reporting Stratum 1".
        /// </summary>
        public Int32? index;
        /// <summary>
        /// Null when unset; only First and Last get a display label.
        /// </summary>
        public StatOccurrenceType? occurrenceType;
        /// <summary>
        /// Code or literal value for the bucket; for ethnicity, race and payer it is looked up in a
        /// code list for display.
        /// </summary>
        public string targetStrValue;
        /// <summary>
        /// Read for display only when statsType is Encounter, whose value text is this wrapper's
        /// startDate.
        /// </summary>
        public DataWrapper dataWrap;
        /// <summary>
        /// Shown as the value text for every kind except Encounter.
        /// </summary>
        public Int32 populationCount;
        public List<int> acctidList;

        /// <summary>
        /// In getStatTypeStr this selects the CMS payer grouping list instead of the payer type
        /// list.
        /// </summary>
        public bool mips; //used to indicate that the payer should be payers for mips instead of normal ep hqmf payers

        #region "OrderList Comparer Properties"

        /// <summary>
        /// The comparer cache fields are excluded from binary and XML serialization and are filled
        /// on first request by the matching Compare factory.
        /// </summary>
        [NonSerializedAttribute]
        [System.Xml.Serialization.XmlIgnoreAttribute]
        private static IComparer<Stats> AllComparer;

        [NonSerializedAttribute]
        [System.Xml.Serialization.XmlIgnoreAttribute]
        private static IComparer<Stats> TypeComparer;

        [NonSerializedAttribute]
        [System.Xml.Serialization.XmlIgnoreAttribute]
        private static IComparer<Stats> IndexComparer;

        [NonSerializedAttribute]
        [System.Xml.Serialization.XmlIgnoreAttribute]
        private static IComparer<Stats> OccurranceTypeComparer;

        [NonSerializedAttribute]
        [System.Xml.Serialization.XmlIgnoreAttribute]
        private static IComparer<Stats> TargetStrValueComparer;

        #endregion

        /// <summary>
        /// Used by Clone and templateClone, which fill the fields after construction.
        /// </summary>
        public Stats() {

        }

        public Stats(StatsType statsType, StatOccurrenceType occurrenceType) {
            this.statsType = statsType;
            this.occurrenceType = occurrenceType;
        }

        public Stats(StatsType statsType, string targetStrValue) {
            this.statsType = statsType;
            this.targetStrValue = targetStrValue;
        }

        public Stats(StatsType statsType, string targetStrValue, bool mips)
        {
            this.statsType = statsType;
            this.targetStrValue = targetStrValue;
            this.mips = mips;
        }

        public Stats(StatsType statsType, int index) {
            this.statsType = statsType;
            this.index = index;
        }

        #region "ICloneable_Custom"

        /// <summary>
        /// Full clone, the same as Clone(false).
        /// </summary>
        public object Clone() {
            Stats clone = new Stats();
            Clone(clone, false);
            return clone;
        }

        public object Clone(bool partial) {
            Stats clone = new Stats();
            Clone(clone, partial);
            return clone;
        }

        /// <summary>
        /// Does nothing when clone is not a Stats. Value fields are copied directly, while dataWrap
        /// and acctidList go through BasicUtilities with flags derived from partial.
        /// </summary>
        public void Clone(object clone, bool partial) {
            if(clone == null || !(clone is Stats)) return;

            Stats cloneStats = (Stats) clone;

            cloneStats.statsType = this.statsType;
            cloneStats.index = this.index;
            cloneStats.occurrenceType = this.occurrenceType;
            cloneStats.targetStrValue = this.targetStrValue;

            cloneStats.dataWrap = BasicUtilities.clone(this.dataWrap, partial, partial);
            cloneStats.populationCount = this.populationCount;
            cloneStats.acctidList = BasicUtilities.cloneList(this.acctidList, partial, !partial, partial);
        }

        #endregion

        /// <summary>
        /// Copies only the four fields the comparers read, leaving dataWrap, populationCount and
        /// acctidList at their defaults, so the result is an empty bucket with the same sort key.
        /// </summary>
        public Stats templateClone() {
            Stats returnStats = new Stats();

            returnStats.statsType = this.statsType;
            returnStats.index = this.index;
            returnStats.occurrenceType = this.occurrenceType;
            returnStats.targetStrValue = this.targetStrValue;

            return returnStats;
        }

        #region "get..."

        /// <summary>
        /// Builds a label from the kind and its qualifier; for example, Stratification with index 2
        /// gives "Reporting Stratum 3" and Gender with "F" gives "Gender (Female)". For ethnicity,
        /// race and payer the code's Text is shown, or the raw code when the lookup fails or the
        /// Text is empty. Kinds not listed here give an empty string.
        /// </summary>
        public string getStatTypeStr() {
            StringBuilder sb = new StringBuilder();

            if (this.statsType.Equals(StatsType.Stratification)) {
                sb.Append("Reporting Stratum");
                if (this.index.HasValue) sb.Append(" ").Append((this.index.Value + 1).ToString());
            }
            else if (this.statsType.Equals(StatsType.Encounter)) {
                sb.Append("Encounter");
                if (this.occurrenceType.HasValue) {
                    sb.Append(" (");
                    // An occurrence type other than First or Last prints empty parentheses, as
                    // does a gender other than M or F.
                    if (this.occurrenceType.Value.Equals(StatOccurrenceType.First)) sb.Append("First");
                    else if (this.occurrenceType.Value.Equals(StatOccurrenceType.Last)) sb.Append("Last");
                    sb.Append(")");
                }
            }
            else if (this.statsType.Equals(StatsType.Gender)) {
                sb.Append("Gender");
                if (!String.IsNullOrEmpty(this.targetStrValue)) {
                    sb.Append(" (");
                    if (this.targetStrValue.Equals("M")) sb.Append("Male");
                    else if (this.targetStrValue.Equals("F")) sb.Append("Female");
                    sb.Append(")");
                }
            }
            else if (this.statsType.Equals(StatsType.Ethnicity)) {
                sb.Append("Ethnicity");
                if (!String.IsNullOrEmpty(this.targetStrValue)) {
                    // A probe item carrying only the code lets the sorted list be searched with
                    // the code comparer.
                    SelectableItem tempEthnForSearch = new SelectableItem(this.targetStrValue, null);
                    SelectableItem ethnFound = ValneVo.SearchList_GetFirstMatching(tempEthnForSearch, SelectableItem.getEthnicityCodeSortedList(), SelectableItem.CompareCode());
                    sb.Append(" (");
                    if(ethnFound != null && !String.IsNullOrEmpty(ethnFound.Text)) sb.Append(ethnFound.Text);
                    else sb.Append(this.targetStrValue);
                    sb.Append(")");
                }
            }
            else if (this.statsType.Equals(StatsType.Race)) {
                sb.Append("Race");
                if (!String.IsNullOrEmpty(this.targetStrValue)) {
                    SelectableItem tempRaceForSearch = new SelectableItem(this.targetStrValue, null);
                    SelectableItem raceFound = ValneVo.SearchList_GetFirstMatching(tempRaceForSearch, SelectableItem.getRaceCodeSortedList(), SelectableItem.CompareCode());
                    sb.Append(" (");
                    if (raceFound != null && !String.IsNullOrEmpty(raceFound.Text)) sb.Append(raceFound.Text);
                    else sb.Append(this.targetStrValue);
                    sb.Append(")");
                }
            }
            else if (this.statsType.Equals(StatsType.Payer)) {
                sb.Append("Payer");
                if (!String.IsNullOrEmpty(this.targetStrValue)) {
                    SelectableItem tempPayerForSearch = new SelectableItem(this.targetStrValue, null);
                    SelectableItem payerFound = null;
                    // mips chooses which code list is searched for the payer text.
                    if (!mips) payerFound = ValneVo.SearchList_GetFirstMatching(tempPayerForSearch, SelectableItem.getPayerTypeCodeSortedList(), SelectableItem.CompareCode());
                    else payerFound = ValneVo.SearchList_GetFirstMatching(tempPayerForSearch, SelectableItem.getCmsPayerGroupingCodeSortedList(), SelectableItem.CompareCode());
                    sb.Append(" (");
                    if (payerFound != null && !String.IsNullOrEmpty(payerFound.Text)) sb.Append(payerFound.Text);
                    else sb.Append(this.targetStrValue);
                    sb.Append(")");
                }
            }
            else if (this.statsType.Equals(StatsType.ZipCode)) {
                sb.Append("Zip Code");
                if(!String.IsNullOrEmpty(this.targetStrValue)) sb.Append(" (").Append(this.targetStrValue).Append(")");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Encounter gives the wrapper's start date as MM/dd/yyyy, or an empty string when there is
        /// no wrapper or date; in .NET the "/" in the pattern becomes the current culture's date
        /// separator. Every other kind gives populationCount as text, for example "42".
        /// </summary>
        public string getValueStr() {
            StringBuilder sb = new StringBuilder();

            if (this.statsType.Equals(StatsType.Encounter)) {
                if (this.dataWrap != null && this.dataWrap.startDate.HasValue)  
                    sb.Append(this.dataWrap.startDate.Value.ToString("MM/dd/yyyy"));
            }
            else sb.Append(this.populationCount);
            
            return sb.ToString();
        }

        #endregion

        #region "Comparer"

        /// <summary>
        /// Each factory creates its comparer on the first call and returns the cached instance
        /// afterwards.
        /// </summary>
        public static IComparer<Stats> CompareAll() {
            if (AllComparer == null) AllComparer = new ComparerClasses.CompareAll();
            return AllComparer;
        }

        public static IComparer<Stats> CompareType() {
            if (TypeComparer == null) TypeComparer = new ComparerClasses.CompareType();
            return TypeComparer;
        }

        public static IComparer<Stats> CompareIndex() {
            if (IndexComparer == null) IndexComparer = new ComparerClasses.CompareIndex();
            return IndexComparer;
        }

        public static IComparer<Stats> CompareOccurranceType() {
            if (OccurranceTypeComparer == null) OccurranceTypeComparer = new ComparerClasses.CompareOccurranceType();
            return OccurranceTypeComparer;
        }

        public static IComparer<Stats> CompareTargetStrValue() {
            if (TargetStrValueComparer == null) TargetStrValueComparer = new ComparerClasses.CompareTargetStrValue();
            return TargetStrValueComparer;
        }

        /// <summary>
        /// Each nested comparer exposes CompareStatic, so CompareAll can chain them without
        /// creating instances.
        /// </summary>
        public class ComparerClasses {
            /// <summary>
            /// Stops at the first key that differs, in the order type, index, occurrence type,
            /// target string; these four keys are the whole identity of a bucket.
            /// </summary>
            public class CompareAll : IComparer<Stats> {
                public int Compare(Stats a, Stats b) { return CompareStatic(a, b); }

                public static int CompareStatic(Stats a, Stats b) {
                    int result = CompareType.CompareStatic(a, b);
                    if (result != 0) return result;

                    result = CompareIndex.CompareStatic(a, b);
                    if (result != 0) return result;

                    result = CompareOccurranceType.CompareStatic(a, b);
                    if (result != 0) return result;

                    return CompareTargetStrValue.CompareStatic(a, b);
                }
            }

            public class CompareType : IComparer<Stats> {
                public int Compare(Stats a, Stats b) { return CompareStatic(a, b); }

                public static int CompareStatic(Stats a, Stats b) {
                    // Compares the enum's underlying integer values, so the order follows declared
                    // values, not names.
                    return NORMETOInt.CompareNormal().Compare((int) a.statsType, (int) b.statsType);
                }
            }

            public class CompareIndex : IComparer<Stats> {
                public int Compare(Stats a, Stats b) { return CompareStatic(a, b); }

                /// <summary>
                /// A missing index sorts before any present one, and two missing indexes are equal;
                /// null vs 0 gives -1, while 0 vs null gives 1.
                /// </summary>
                public static int CompareStatic(Stats a, Stats b) {
                    if(!a.index.HasValue) {
                        if(!b.index.HasValue) return 0;
                        else return -1;
                    }

                    if(!b.index.HasValue) return 1;

                    return NORMETOInt.CompareNormal().Compare((int) a.index, (int) b.index);
                }
            }

            public class CompareTargetStrValue : IComparer<Stats> {
                public int Compare(Stats a, Stats b) { return CompareStatic(a, b); }

                public static int CompareStatic(Stats a, Stats b) {
                    // Null handling for the two strings is left to NORMETOString.CompareNormal.
                    return NORMETOString.CompareNormal().Compare((string) a.targetStrValue, (string) b.targetStrValue);
                }
            }

            public class CompareOccurranceType : IComparer<Stats> {
                public int Compare(Stats a, Stats b) { return CompareStatic(a, b); }

                public static int CompareStatic(Stats a, Stats b) {
                    // Same null-first rule as CompareIndex, then compares the enum's integer
                    // values.
                    if (!a.occurrenceType.HasValue) {
                        if (!b.occurrenceType.HasValue) return 0;
                        else return -1;
                    }

                    if (!b.occurrenceType.HasValue) return 1;

                    return NORMETOInt.CompareNormal().Compare((int)a.occurrenceType, (int)b.occurrenceType);
                }
            }
        }

        #endregion
    }

    #endregion
}
