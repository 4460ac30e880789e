/*
 * Holds reduced copies of a data condition: DataCondition_Small keeps the measure portion, entry
 * type, per-split statistics, passing split indexes and result counts, and DataCondition_Smallest
 * keeps a smaller subset as arrays. set fills the Small form from full-size objects and converts
 * each StatsCollection with convertToSmall. Either convertToSmallest overload then builds the
 * Smallest form from the result, portion, statistics and population-criteria indexes, leaving out
 * entry type, stratification indexes and results. The clear methods drop references once
 * calculation is done, and a nested comparer orders Small conditions by portion.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace normeto.libs.CQM
{
    public class DataCondition_Small : Logic_Small
    {
        public System.Nullable<EnumTypes_CQM.MeasurePortion> cqmPortionType;
        public System.Nullable<EnumTypes_CQM.QrdaCat1EntryType> entryType;
        /// <summary>
        /// Filled in set with one converted entry per input StatsCollection, in input order.
        /// </summary>
        public List<StatsCollection_Small> statsCollSplitIndexSortedList;
        public List<int> passingPopulationCriteriaSplitIndexList;
        public List<int> passingStratificationSplitIndexList;
        public System.Collections.Generic.List<Result> resultList;


        public DataCondition_Small() { }

        #region - - - - - - Set and Get - - - - - -
        /// <summary>
        /// The base set receives the result, data wrappers and sub-collection first. The remaining
        /// stored values are then assigned to this object.
        /// </summary>
        public virtual void set(bool? result, List<DataWrapper> dataWrapListDataTypeIdSorted, LogicCollection subColl,
            EnumTypes_CQM.MeasurePortion? cqmPortionType, EnumTypes_CQM.DataType[] dataTypeArr, bool populationCriteriaSplit, int? populationCriteriaIndex, bool stratificationSplit,
            int? stratificationSplitIndex, bool standardSplit, EnumTypes_CQM.QrdaCat1EntryType? entryType,
            List<StatsCollection> statsCollSplitIndexSortedList, List<int> passingPopulationCriteriaSplitIndexList, List<int> passingStratificationSplitIndexList, List<Result> resultList)
        {
            this.set(result, dataWrapListDataTypeIdSorted, subColl);
            this.cqmPortionType = cqmPortionType;
            this.entryType = entryType;
            // When the incoming list is null or empty, this field is not cleared and keeps its
            // previous value, which is null on a fresh object.
            if (ValneVo.NotNullOrEmpty(statsCollSplitIndexSortedList))
            {
                this.statsCollSplitIndexSortedList = new List<StatsCollection_Small>();
                foreach (StatsCollection statsColl in statsCollSplitIndexSortedList)
                    this.statsCollSplitIndexSortedList.Add(statsColl.convertToSmall());
            }
            // These two lists and resultList are stored as the same list references the caller
            // passed, not converted.
            this.passingPopulationCriteriaSplitIndexList = passingPopulationCriteriaSplitIndexList;
            this.passingStratificationSplitIndexList = passingStratificationSplitIndexList;
            this.resultList = resultList;
        }
        /// <summary>
        /// Fills an existing Smallest object given as its base type. Null throws first, and a
        /// target that is not a DataCondition_Smallest fails at the cast.
        /// </summary>
        public override void convertToSmallest(PrineVex.LogicBase_Smallest small)
        {
            if (small == null) throw new Exception();
            DataCondition_Smallest small2 = (DataCondition_Smallest)small;
            
            // Base fields are copied onto the target before this class's own fields are set on it.
            convertToSmallest_base(small2);
            small2.set(result, 
                cqmPortionType, statsCollSplitIndexSortedList,
                passingPopulationCriteriaSplitIndexList);
        }
        /// <summary>
        /// Builds a fresh Smallest object. Unlike the other overload it does not call
        /// convertToSmallest_base, so only the values passed to set are filled.
        /// </summary>
        public virtual DataCondition_Smallest convertToSmallest()
        {
            DataCondition_Smallest small = new DataCondition_Smallest();
            small.set(result, 
                cqmPortionType,
                statsCollSplitIndexSortedList, passingPopulationCriteriaSplitIndexList);
            return small;
        }
        #endregion


        #region - - - - - - Clear - - - - - -
        /// <summary>
        /// With clearSub true, the sub-collection reference is dropped before the shared
        /// post-calculation clear runs.
        /// </summary>
        public void clearData_postCalculate(bool clearSub)
        {
            if (clearSub)
            {
                subColl = null;
            }
            clearData_postCalculate();
        }
        public override void clearData_postCalculate()
        {
            base.clearData_postCalculate();
        }
        public void clearData_postCalculateMeasureResultTotals(bool clearSub)
        {
            if (clearSub)
            {
                subColl = null;
            }
            clearData_postCalculateMeasureResultTotals();
        }
        /// <summary>
        /// Besides the base clearing, discards the per-standard result counts.
        /// </summary>
        public override void clearData_postCalculateMeasureResultTotals()
        {
            base.clearData_postCalculateMeasureResultTotals();
            resultList = null;
        }
        #endregion

        #region - - - - - - Compare Static - - - - - -
        [System.NonSerialized]
        private static System.Collections.Generic.IComparer<DataCondition_Small> CqmPortionTypeComparer;
        /// <summary>
        /// Creates the comparer on the first request and returns that same instance on every later
        /// call.
        /// </summary>
        public static System.Collections.Generic.IComparer<DataCondition_Small> CompareCqmPortionType()
        {
            if (CqmPortionTypeComparer == null)
                CqmPortionTypeComparer = new ComparerClasses.CompareCqmPortionType();
            return CqmPortionTypeComparer;
        }
        public class ComparerClasses
        {
            public class CompareCqmPortionType : System.Collections.Generic.IComparer<DataCondition_Small>
            {
                public int Compare(DataCondition_Small a, DataCondition_Small b)
                {
                    return DataCondition_Small.ComparerClasses.CompareCqmPortionType.CompareStatic(a, b);
                }
                /// <summary>
                /// Orders by measure portion, with a missing portion before any present one. For
                /// example, null against any portion gives -1, two nulls give 0, and two present
                /// portions are compared by their enum integer values.
                /// </summary>
                public static int CompareStatic(DataCondition_Small a, DataCondition_Small b)
                {
                    if(!a.cqmPortionType.HasValue)
                    {
                        if (!b.cqmPortionType.HasValue)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (!b.cqmPortionType.HasValue)
                            return 1;
                        else
                            return NORMETOInt.CompareNormal().Compare((int)a.cqmPortionType, (int)b.cqmPortionType);
                    }                    
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Compact form whose collections are stored as arrays, converted from lists in set.
    /// </summary>
    public class DataCondition_Smallest : Logic_Smallest
    {
        public System.Nullable<EnumTypes_CQM.MeasurePortion> cqmPortionType;

        public StatsCollection_Small[] statsCollSplitIndexSortedArr;
        public int[] passingPopulationCriteriaSplitIndexArr;
        public DataCondition_Smallest() { }
        public virtual void set(bool? result, 
            EnumTypes_CQM.MeasurePortion? cqmPortionType, List<StatsCollection_Small> statsCollSplitIndexSortedList, List<int> passingPopulationCriteriaSplitIndexList)
        {
            this.set(result);
            this.cqmPortionType = cqmPortionType;
            this.statsCollSplitIndexSortedArr = ValneVo.ToArray(statsCollSplitIndexSortedList);
            this.passingPopulationCriteriaSplitIndexArr = ValneVo.ToArray(passingPopulationCriteriaSplitIndexList);
        }
    }
}
