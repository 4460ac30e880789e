/*
 * Models one quality measure standard as a node in a parent/child tree. The standard is evaluated
 * against patient data through the measure specs that match its measure types, and the matched
 * data wrappers are collected in two sorted lists. evaluate stores the outcome in result. refresh
 * then prunes wrappers without logic matches, and a child skips wrappers its parent already holds.
 * TemplateClone copies template fields without results, and TemplateClone_Clone_SetParent
 * afterwards rewires parents through old/new pairs. The _Small and _Smallest classes are reduced
 * forms, and each can fill a DataTable.
 */
using VelteRix;
using AppDataContainer = normeto.libs.MU.AppDataContainer;
using static normeto.libs.CQM.EnumTypes_CQM;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data;
using normeto.opti.utilities;

namespace normeto.libs.CQM {
  /// <summary>
  /// Only Parent and ChildList are guarded by lockObj; the other public fields are read and written
  /// by evaluation code without locking.
  /// </summary>
  [Serializable()]
  public class CqmStandard {
      /// <summary>
      /// Nulled by both clearData methods; after that, Parent and ChildList throw, because lock on
      /// a null object raises ArgumentNullException.
      /// </summary>
      private Object lockObj = new Object();
      public CqmStandard Parent {
          get {
              lock (lockObj) {
                  return parent;
              }
          }
          // Takes this node's lock and then the new parent's, and registers this node in the
          // parent's childList. Only the new parent's list is touched; assigning null or another
          // parent leaves a former parent's childList as it was.
          set {
              lock (lockObj) {
                  parent = value;
                  if (parent != null) {
                      lock (parent.lockObj) {
                          ValneVo.AddReference(ref parent.childList, this);
                      }
                  }
              }
          }
      }
      public List<CqmStandard> ChildList {
          get {
              lock (lockObj) {
                  return childList;
              }
          }
      }


    public ClinicalQualityMeasureSpecCollection measureSettingsColl;
    public EnumTypes_CQM.CqmStandard? stand;
    public StandardOverrideValueSet standOverrideValueSet;
    /// <summary>
    /// When true, evaluate2 collects a spec's data wrappers even if that spec evaluated false.
    /// </summary>
    public bool includeAllTriggered = false;
    public bool includeAll = false;
    public DataCondition includeAllDataCond;
    public List<EnumTypes_CQM.MeasureType> measureTypeList;
    public ReportingPeriod reportingPeriod;

    private CqmStandard parent;
    private List<CqmStandard> childList;

    public bool placeDataInMainCqmStandard = false;

    /// <summary>
    /// Two orderings of the same wrappers, one by data type then id and one by id; evaluate2
    /// inserts into both together and refresh prunes both.
    /// </summary>
    public List<DataWrapper> dataWrapListDataTypeIdSorted;
    public List<DataWrapper> dataWrapListIdSorted;
    /// <summary>
    /// Each _set flag is cleared together with its list by resetResults and the clearData methods.
    /// </summary>
    public bool dataWrapListDateTypeCodeDate2Sorted_set = false;
    public List<DataWrapper> dataWrapListDateTypeCodeDate2Sorted;
    public bool dataWrapListDateTypeCodeDate3Sorted_set = false;
    public List<DataWrapper> dataWrapListDateTypeCodeDate3Sorted;

    public bool? result;
    public StatsCollection statsColl;

    public CqmStandard() {
      
    }
    public CqmStandard(EnumTypes_CQM.CqmStandard? standard
                      , List<MeasureType> measureTypeList
                      , ReportingPeriod reportingPeriod) {
      this.stand = standard;
      this.measureTypeList = measureTypeList;
      this.reportingPeriod = reportingPeriod;
    }
    /// <summary>
    /// Throws NullReferenceException for a null measureSettingsColl, since TemplateClone is called
    /// on it.
    /// </summary>
    public CqmStandard(EnumTypes_CQM.CqmStandard? standard
                      , List<MeasureType> measureTypeList
                      , ClinicalQualityMeasureSpecCollection measureSettingsColl
                      , ReportingPeriod reportingPeriod) {
      this.stand = standard;
      this.measureTypeList = measureTypeList;
      this.measureSettingsColl = measureSettingsColl.TemplateClone();
      this.reportingPeriod = reportingPeriod;
    }
    /// <summary>
    /// Passes one lastId counter by reference through the include-all condition and then each child
    /// depth-first, so every call sees the counter as the previous one left it.
    /// </summary>
    public void initSub(ref long lastId) {
      if (includeAllDataCond != null) includeAllDataCond.initSub(ref lastId);
      if (childList.NotNullOrEmpty()) {
        foreach (CqmStandard child in childList)
          child.initSub(ref lastId);
      }
    }
    /// <summary>
    /// Copies template settings but not evaluation state: result and the wrapper lists start unset,
    /// and childList is null. measureSettingsColl, includeAllDataCond (owned by the new object) and
    /// statsColl are cloned, while measureTypeList and reportingPeriod are shared by reference.
    /// </summary>
    public CqmStandard TemplateClone(ref long lastId) {
      CqmStandard cqmStandard = new CqmStandard();
      if (measureSettingsColl != null) cqmStandard.measureSettingsColl = measureSettingsColl.TemplateClone();
      cqmStandard.stand = this.stand;
      cqmStandard.standOverrideValueSet = this.standOverrideValueSet;
      cqmStandard.includeAllTriggered = this.includeAllTriggered;
      cqmStandard.includeAll = this.includeAll;
      if (includeAllDataCond != null) cqmStandard.includeAllDataCond = (DataCondition)includeAllDataCond.TemplateClone(cqmStandard, ref lastId);
      cqmStandard.measureTypeList = this.measureTypeList;
      cqmStandard.reportingPeriod = this.reportingPeriod;
      // Assigned to the field, bypassing the Parent setter, so the parent's childList does not
      // gain the clone; TemplateClone_Clone_SetParent can repoint it afterwards.
      cqmStandard.parent = parent;
      cqmStandard.placeDataInMainCqmStandard = placeDataInMainCqmStandard;
      cqmStandard.statsColl = VelteRix.BasicUtilities.clone<StatsCollection>(statsColl, true, true, null);
      return cqmStandard;
    }
    /// <summary>
    /// Each array is an original/clone pair. If the current parent equals a pair's first element,
    /// its second becomes the parent through the setter, which also adds this node to that clone's
    /// childList. Pairs whose length is not 2, or that hold a null, are skipped; an empty list or
    /// no match sets the parent to null. Example: Parent A with pairs [B,B'] and [A,A'] gives
    /// Parent A'.
    /// </summary>
    public void TemplateClone_Clone_SetParent(List<CqmStandard[]> list) {
      if (Parent == null)
        return;

      if (!list.NotNullOrEmpty()) {
        Parent = null;
        return;
      }

      bool foundParentCqmStandard = false;
      foreach (CqmStandard[] cqmStandardArr in list) {
        if (NORMETOArray.getLength(cqmStandardArr, false) != 2)
          continue;
        else if (cqmStandardArr[0] == null || cqmStandardArr[1] == null)
          continue;

        if (Parent == cqmStandardArr[0]) {
          Parent = cqmStandardArr[1];
          foundParentCqmStandard = true;
          break;
        }
      }
      if (!foundParentCqmStandard)
        Parent = null;
    }
    /// <summary>
    /// Keeps dataWrapListDataTypeIdSorted, result and statsColl, which convertToSmall still reads;
    /// the Totals variant below drops that list too.
    /// </summary>
    public virtual void clearData_postCalculate() {
      lockObj = null;

      if (measureSettingsColl != null) measureSettingsColl.clearData_postCalculate();
      includeAllDataCond = null;
      measureTypeList = null;
      reportingPeriod = null;
      parent = null;
      childList = null;
      dataWrapListIdSorted = null;
      dataWrapListDateTypeCodeDate2Sorted_set = false;
      dataWrapListDateTypeCodeDate2Sorted = null;
      dataWrapListDateTypeCodeDate3Sorted_set = false;
      dataWrapListDateTypeCodeDate3Sorted = null;
    }
    public virtual void clearData_postCalculateMeasureResultTotals() {
      lockObj = null;

      if (measureSettingsColl != null) measureSettingsColl.clearData_postCalculateMeasureResultTotals();
      includeAllDataCond = null;
      measureTypeList = null;
      reportingPeriod = null;
      parent = null;
      childList = null;
      dataWrapListDataTypeIdSorted = null;
      dataWrapListIdSorted = null;
      dataWrapListDateTypeCodeDate2Sorted_set = false;
      dataWrapListDateTypeCodeDate2Sorted = null;
      dataWrapListDateTypeCodeDate3Sorted_set = false;
      dataWrapListDateTypeCodeDate3Sorted = null;
    }
    /// <summary>
    /// Clears evaluation output so the standard can be evaluated again; unlike the clearData
    /// methods, it keeps lockObj, the tree links and the settings.
    /// </summary>
    public virtual void resetResults(bool full) {
      if (measureSettingsColl != null) measureSettingsColl.resetResults(full);
      if (includeAllDataCond != null) includeAllDataCond.resetResults(full);


      dataWrapListDataTypeIdSorted = null;
      dataWrapListIdSorted = null;
      dataWrapListDateTypeCodeDate2Sorted_set = false;
      dataWrapListDateTypeCodeDate2Sorted = null;
      dataWrapListDateTypeCodeDate3Sorted_set = false;
      dataWrapListDateTypeCodeDate3Sorted = null;

      result = null;
      statsColl = null;
    }


    /// <summary>
    /// Recurses through Parent until it reaches a node without one.
    /// </summary>
    public CqmStandard getTopMost() {
      if (Parent == null)
        return this;
      return Parent.getTopMost();
    }
    /// <summary>
    /// Pre-order, depth-first: this node, then each child's subtree in childList order. Example:
    /// root R with children A (which has child A1) and B yields R, A, A1, B.
    /// </summary>
    public List<CqmStandard> getOrderedList() {
      List<CqmStandard> list = null;
      getOrderedList2(ref list);
      return list;
    }
    private void getOrderedList2(ref List<CqmStandard> list) {
      ValneVo.Add(ref list, this);
      if (!childList.NotNullOrEmpty())
        return;
      foreach (CqmStandard child in childList)
        child.getOrderedList2(ref list);
    }

    #region Standard List
    /// <summary>
    /// Returns null for a null or empty list, and throws as soon as an element has no stand, so no
    /// partial list is returned.
    /// </summary>
    public static List<EnumTypes_CQM.CqmStandard> getStandardList(List<CqmStandard> list) {
      #region initial checks
      if (!list.NotNullOrEmpty())
        return null;
      #endregion

      List<EnumTypes_CQM.CqmStandard> standList = null;
      foreach (CqmStandard obj in list) {
        if (!(obj.stand != null && obj.stand.HasValue))
          throw new Exception();
        ValneVo.Add(ref standList, obj.stand.Value);
      }
      return standList;
    }
    #endregion

    /// <summary>
    /// Proceeds only when result has a value and both lists are non-empty, then removes every
    /// wrapper whose logicMatchingWrapList fails NotNullOrEmpty. Both loops run from the end so
    /// RemoveAt does not shift entries not yet visited.
    /// </summary>
    public void refresh() {
      if (!dataWrapListDataTypeIdSorted.NotNullOrEmpty() && !dataWrapListIdSorted.NotNullOrEmpty())
        return;
      else if (!result.HasValue || !dataWrapListDataTypeIdSorted.NotNullOrEmpty() || !dataWrapListIdSorted.NotNullOrEmpty())
        return;

      for (int i = dataWrapListDataTypeIdSorted.Count - 1; i >= 0; i--) {
        DataWrapper dataWrap = dataWrapListDataTypeIdSorted[i];
        if (dataWrap.logicMatchingWrapList.NotNullOrEmpty())
          continue;
        ValneVo.RemoveAt(dataWrapListDataTypeIdSorted, i);
      }

      for (int i = dataWrapListIdSorted.Count - 1; i >= 0; i--) {
        DataWrapper dataWrap = dataWrapListIdSorted[i];
        if (dataWrap.logicMatchingWrapList.NotNullOrEmpty())
          continue;
        ValneVo.RemoveAt(dataWrapListIdSorted, i);
      }
    }
    public static void refreshListOf(List<CqmStandard> cqmStandardList) {
      if (!cqmStandardList.NotNullOrEmpty())
        return;

      foreach (CqmStandard cqmStandard in cqmStandardList)
        cqmStandard.refresh();
    }




    /// <summary>
    /// Builds one period spanning all standards: the earliest start and the latest end. A standard
    /// whose start or end is null sets that bound to null, and once a bound is null it stays null.
    /// Standards without a period are skipped; if all are skipped, an empty ReportingPeriod is
    /// returned, and a null or empty list gives null. Example: starts S1 &lt; S2 with ends E1 &lt;
    /// E2 combine to S1..E2.
    /// </summary>
    public static ReportingPeriod getReportingPeriodForList(List<CqmStandard> cqmStandardList) {
      if (!cqmStandardList.NotNullOrEmpty())
        return null;
      ReportingPeriod rp = new ReportingPeriod();
      // first turns true once one standard with a period has been taken in; until then, that
      // standard's dates are copied as they are.
      bool first = false;
      foreach (CqmStandard cs in cqmStandardList) {
        if (cs.reportingPeriod == null)
          continue;
        if ((cs.reportingPeriod.startDate.HasValue && (!first || (first && rp.startDate.HasValue && cs.reportingPeriod.startDate.Value < rp.startDate.Value))) 
            || !cs.reportingPeriod.startDate.HasValue)
          rp.startDate = cs.reportingPeriod.startDate;
        if ((cs.reportingPeriod.endDate.HasValue && (!first || (first && rp.endDate.HasValue && cs.reportingPeriod.endDate.Value > rp.endDate.Value))) 
            || !cs.reportingPeriod.endDate.HasValue)
          rp.endDate = cs.reportingPeriod.endDate;
        first = true;
      }
      return rp;
    }



    /// <summary>
    /// Stores evaluate2's outcome in result before returning it, so result has a value even after a
    /// cancelled evaluation, which yields false.
    /// </summary>
    public bool evaluate(ClinicalQualityMeasureSpecCollection measureSettingsColl
                        , AppDataContainer appDataCont, PatientDataContainer patientDataCont
                        , normeto.opti.utilities.ThreadWrapper bwWrap) {
      result = evaluate2(measureSettingsColl, appDataCont, patientDataCont, bwWrap);
      return result.Value;
    }
    /// <summary>
    /// Throws when measureTypeList is null or empty. Keeps the given collection as
    /// this.measureSettingsColl, then, for each measure type, evaluates every spec of that type;
    /// the outcome is true if any spec is true.
    /// </summary>
    private bool evaluate2(ClinicalQualityMeasureSpecCollection measureSettingsColl
                          , AppDataContainer appDataCont, PatientDataContainer patientDataCont
                          , normeto.opti.utilities.ThreadWrapper bwWrap) {
      if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap))
        return false;
      if (!measureTypeList.NotNullOrEmpty())
        throw new Exception();
      this.measureSettingsColl = measureSettingsColl;
      bool result = false;
      foreach (MeasureType measType in measureTypeList) {
        if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap))
          return false;

        ClinicalQualityMeasureSpec cqmpSearch = new ClinicalQualityMeasureSpec();
        cqmpSearch.measureType = measType;
        // Specs are matched on measureType only, through a probe object that carries just that
        // field.
        List<ClinicalQualityMeasureSpec> cqmpList = normeto.opti.utilities.ValneVo.SearchList_GetAllMatching(cqmpSearch, this.measureSettingsColl.list, ClinicalQualityMeasureSpec.CompareMeasureType());
        if (!cqmpList.NotNullOrEmpty())
          continue;
        
        foreach (ClinicalQualityMeasureSpec cqmp in cqmpList) {
          if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap))
            return false;

          bool evalResult = cqmp.evaluate(this, appDataCont, patientDataCont, reportingPeriod);
          if (evalResult)
            result = evalResult;

          // A spec's wrappers are collected when it passed or includeAllTriggered is set, and only
          // if both of its wrapper lists have entries.
          if ((evalResult || includeAllTriggered) && cqmp.dataWrapListDataTypeIdSorted.NotNullOrEmpty() && cqmp.dataWrapListIdSorted.NotNullOrEmpty()) {
            // With a parent, a wrapper is skipped when the parent holds one with the same id, code
            // string and value set, and both have an entryType. If the parent's id list is empty,
            // nothing is added at all.
            if (Parent != null && Parent.dataWrapListIdSorted.NotNullOrEmpty()) {
              foreach (DataWrapper dataWrap in cqmp.dataWrapListIdSorted) {
                DataWrapper dataWrap2 = ValneVo.SearchList_GetFirstMatching(dataWrap, Parent.dataWrapListIdSorted, DataWrapper.CompareId(), bwWrap);
                if (dataWrap2 != null
                    && dataWrap.Code != null && dataWrap2.Code != null
                    && Object.Equals(dataWrap.Code.CodeStr, dataWrap2.Code.CodeStr) && Object.Equals(dataWrap.Code.ValueSet, dataWrap2.Code.ValueSet)
                    && dataWrap.entryType.HasValue && dataWrap2.entryType.HasValue)
                  continue;

                normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref dataWrapListIdSorted, dataWrap, DataWrapper.CompareId(), bwWrap);
                normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId(), bwWrap);
              }
            } else if (Parent == null) {
              normeto.opti.utilities.ValneVo.InsertListIntoSortedList(ref dataWrapListIdSorted, cqmp.dataWrapListIdSorted, DataWrapper.CompareId(), false, bwWrap);
              normeto.opti.utilities.ValneVo.InsertListIntoSortedList(ref dataWrapListDataTypeIdSorted, cqmp.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataTypeAndId(), false, bwWrap);
            }
          }
        }
      }
      return result;
    }

    #region DataTable
    /// <summary>
    /// Builds a three-column table with one row per standard that has a stand, holding the enum
    /// value, its description and the object. With addNone, a row filling only StandardStr
    /// (noneName, or "None" when that is null or empty) is inserted at index 0, leaving its other
    /// cells empty.
    /// </summary>
    public static DataTable getDT(List<CqmStandard> list, bool addNone, string noneName) {
      DataTable table = new DataTable("CqmStandard Table");
      DataColumn columnStandard = new DataColumn("Standard", typeof(EnumTypes_CQM.CqmStandard));
      DataColumn columnStandardStr = new DataColumn("StandardStr", typeof(string));
      DataColumn columnCqmStandard = new DataColumn("CqmStandard", typeof(CqmStandard));

      table.Columns.Add(columnStandard);
      table.Columns.Add(columnStandardStr);
      table.Columns.Add(columnCqmStandard);

      if (list.NotNullOrEmpty()) {
        foreach (CqmStandard obj in list) {
          if (!(obj.stand != null && obj.stand.HasValue))
            continue;
          DataRow row = table.NewRow();
          row["Standard"] = obj.stand.Value;
          row["StandardStr"] = obj.stand.Value.GetEnumDescription();
          row["CqmStandard"] = obj;
          table.Rows.Add(row);
        }
      }
      if (addNone) {
        DataRow row = table.NewRow();
        row["StandardStr"] = !string.IsNullOrEmpty(noneName) ? noneName : "None";
        table.Rows.InsertAt(row, 0);
      }
      return table;
    }
    #endregion

    #region CqmStandard_Small conversion
    /// <summary>
    /// The wrapper list is passed as the same reference, so the snapshot and this standard share
    /// it.
    /// </summary>
    public CqmStandard_Small convertToSmall() {
      CqmStandard_Small cqmStandard = new CqmStandard_Small();
      cqmStandard.set(measureSettingsColl, stand, dataWrapListDataTypeIdSorted, result, statsColl);
      return cqmStandard;
    }
    #endregion

    #region IComparer<CqmStandard>
    [field: NonSerialized]
    private static IComparer<CqmStandard> StandardComparer;
    /// <summary>
    /// Creates the comparer on the first call and reuses it afterwards.
    /// </summary>
    public static IComparer<CqmStandard> CompareStandard() {
      if (StandardComparer == null) {
        StandardComparer = new ComparerClasses.CompareStandard();
      }
      return StandardComparer;
    }
    public class ComparerClasses {
      public class CompareStandard : IComparer<CqmStandard> {
        public int Compare(CqmStandard a, CqmStandard b) {
          return CompareStatic(a, b);
        }
        /// <summary>
        /// Standards without a stand sort before any with one, and two without one are equal;
        /// otherwise the enum values are compared as integers.
        /// </summary>
        public static int CompareStatic(CqmStandard a, CqmStandard b) {
          if (a.stand == null || !a.stand.HasValue) {
            if (b.stand == null || !b.stand.HasValue)
              return 0;
            else
              return -1;
          } else {
            if (b.stand == null || !b.stand.HasValue)
              return 1;
            else
              return normeto.opti.utilities.NORMETOInt.CompareNormal().Compare((int)a.stand.Value, (int)b.stand.Value);
          }
        }
      }
    }
    #endregion
  } // end class CqmStandard


  #region CqmStandard_Small
  /// <summary>
  /// Reduced CqmStandard keeping the converted measure settings, the standard and the
  /// data-type-sorted wrapper list.
  /// </summary>
  public class CqmStandard_Small {
    public ClinicalQualityMeasureSpecCollection_Small measureSettingsColl; // this will be set during cloning of CqmStandard to CqmStandard_Small
    public EnumTypes_CQM.CqmStandard? stand;
    public List<DataWrapper> dataWrapListDataTypeIdSorted;

    public CqmStandard_Small() {
      
    }
    /// <summary>
    /// Throws NullReferenceException for a null measureSettingsColl, since convertToSmall is called
    /// on it; the wrapper list is stored as the same reference.
    /// </summary>
    public void set(ClinicalQualityMeasureSpecCollection measureSettingsColl
                   , EnumTypes_CQM.CqmStandard? stand
                   , List<DataWrapper> dataWrapListDataTypeIdSorted
                   , bool? result
                   , StatsCollection statsColl) {
      this.measureSettingsColl = measureSettingsColl.convertToSmall();
      this.stand = stand;
      this.dataWrapListDataTypeIdSorted = dataWrapListDataTypeIdSorted;
    }

    public virtual void clearData_postCalculate() {
      if (measureSettingsColl != null) measureSettingsColl.clearData_postCalculate();
    }
    /// <summary>
    /// Also drops the wrapper list, leaving only the converted settings and stand.
    /// </summary>
    public virtual void clearData_postCalculateMeasureResultTotals() {
      if (measureSettingsColl != null) measureSettingsColl.clearData_postCalculateMeasureResultTotals();
      dataWrapListDataTypeIdSorted = null;
    }



    #region CqmStandard_Smallest conversion
    /// <summary>
    /// Converts the settings to their smallest form; the wrapper list is not carried over.
    /// </summary>
    public CqmStandard_Smallest convertToSmallest() {
      CqmStandard_Smallest cqmStandard = new CqmStandard_Smallest();
      cqmStandard.set(measureSettingsColl, stand);
      return cqmStandard;
    }
    #endregion



    #region DataTable
    /// <summary>
    /// Same columns and None-row handling as CqmStandard.getDT, with CqmStandard_Small objects in
    /// the CqmStandard column.
    /// </summary>
    public static DataTable getDT(List<CqmStandard_Small> list, bool addNone, string noneName) {
      DataTable table = new DataTable("CqmStandard Table");
      DataColumn columnStandard = new DataColumn("Standard", typeof(EnumTypes_CQM.CqmStandard));
      DataColumn columnStandardStr = new DataColumn("StandardStr", typeof(string));
      DataColumn columnCqmStandard = new DataColumn("CqmStandard", typeof(CqmStandard_Small));

      table.Columns.Add(columnStandard);
      table.Columns.Add(columnStandardStr);
      table.Columns.Add(columnCqmStandard);

      if (list.NotNullOrEmpty()) {
        foreach (CqmStandard_Small obj in list) {
          if (!(obj.stand != null && obj.stand.HasValue))
            continue;
          DataRow row = table.NewRow();
          row["Standard"] = obj.stand.Value;
          row["StandardStr"] = obj.stand.Value.GetEnumDescription();
          row["CqmStandard"] = obj;
          table.Rows.Add(row);
        }
      }
      if (addNone) {
        DataRow row = table.NewRow();
        row["StandardStr"] = !string.IsNullOrEmpty(noneName) ? noneName : "None";
        table.Rows.InsertAt(row, 0);
      }
      return table;
    }
    #endregion

    #region IComparer<CqmStandard_Small>
    [field: NonSerialized]
    private static IComparer<CqmStandard_Small> StandardComparer;
    public static IComparer<CqmStandard_Small> CompareStandard() {
      if (StandardComparer == null) {
        StandardComparer = new ComparerClasses.CompareStandard();
      }
      return StandardComparer;
    }
    public class ComparerClasses {
      public class CompareStandard : IComparer<CqmStandard_Small> {
        public int Compare(CqmStandard_Small a, CqmStandard_Small b) {
          return CompareStatic(a, b);
        }
        /// <summary>
        /// Same ordering as CqmStandard's comparer: a missing stand sorts first.
        /// </summary>
        public static int CompareStatic(CqmStandard_Small a, CqmStandard_Small b) {
          if (a.stand == null || !a.stand.HasValue) {
            if (b.stand == null || !b.stand.HasValue)
              return 0;
            else
              return -1;
          } else {
            if (b.stand == null || !b.stand.HasValue)
              return 1;
            else
              return normeto.opti.utilities.NORMETOInt.CompareNormal().Compare((int)a.stand.Value, (int)b.stand.Value);
          }
        }
      }
    }
    #endregion
  } // end class CqmStandard_Small
  #endregion


  #region CqmStandard_Smallest
  /// <summary>
  /// Smallest form: only the reduced measure settings and the standard.
  /// </summary>
  public class CqmStandard_Smallest {
    public ClinicalQualityMeasureSpecCollection_Smallest measureSettingsColl; // this will be set during cloning of CqmStandard_Small to CqmStandard_Smallest
    public EnumTypes_CQM.CqmStandard? stand;

    public CqmStandard_Smallest() {

    }
    /// <summary>
    /// A null measureSettingsColl throws NullReferenceException here, because convertToSmallest is
    /// called on it.
    /// </summary>
    public void set(ClinicalQualityMeasureSpecCollection_Small measureSettingsColl
                   , EnumTypes_CQM.CqmStandard? stand) {
      this.measureSettingsColl = measureSettingsColl.convertToSmallest();
      this.stand = stand;
    }

    #region DataTable
    /// <summary>
    /// Same columns and None-row handling as the other getDT versions, holding CqmStandard_Smallest
    /// objects.
    /// </summary>
    public static DataTable getDT(List<CqmStandard_Smallest> list, bool addNone, string noneName) {
      DataTable table = new DataTable("CqmStandard Table");
      DataColumn columnStandard = new DataColumn("Standard", typeof(EnumTypes_CQM.CqmStandard));
      DataColumn columnStandardStr = new DataColumn("StandardStr", typeof(string));
      DataColumn columnCqmStandard = new DataColumn("CqmStandard", typeof(CqmStandard_Smallest));

      table.Columns.Add(columnStandard);
      table.Columns.Add(columnStandardStr);
      table.Columns.Add(columnCqmStandard);

      if (list.NotNullOrEmpty()) {
        foreach (CqmStandard_Smallest obj in list) {
          if (!(obj.stand != null && obj.stand.HasValue))
            continue;
          DataRow row = table.NewRow();
          row["Standard"] = obj.stand.Value;
          row["StandardStr"] = obj.stand.Value.GetEnumDescription();
          row["CqmStandard"] = obj;
          table.Rows.Add(row);
        }
      }
      if (addNone) {
        DataRow row = table.NewRow();
        row["StandardStr"] = !string.IsNullOrEmpty(noneName) ? noneName : "None";
        table.Rows.InsertAt(row, 0);
      }
      return table;
    }
    #endregion
  } // end class CqmStandard_Smallest
  #endregion
}
