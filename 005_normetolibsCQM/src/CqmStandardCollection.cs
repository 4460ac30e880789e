/*
 * Holds a set of linked CqmStandard objects, one of them marked as main, and runs passes over all
 * of them. The passes are template cloning that rebuilds parent links among the copies, result
 * resets and post-calculation clearing, moving data wrappers up to parents, an include-all check
 * against patient data, and a duplicate-removal pass. That last pass prunes wrappers by value-set
 * override and by matches found in ancestor standards. Each standard keeps paired sorted lists: by
 * id, by data type and id, and lazily built date-sorted copies. The methods remove a wrapper from
 * each of these lists together, so the orderings stay in step. The _Small and _Smallest classes
 * reduce a collection step by step into a lighter list and then an array, using each standard's
 * own conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using static normeto.libs.CQM.EnumTypes_CQM;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    #region "CqmStandardCollection"

    /// <summary>
    /// The constructor throws when main is null or list fails the non-empty check, so a new
    /// instance starts with both set; the clear methods below later set main back to null.
    /// </summary>
    [Serializable]
    public class CqmStandardCollection
    {
        /// <summary>
        /// Passed through unchanged to clones and handed to the small form's set call.
        /// </summary>
        public CqmVersion version;
        /// <summary>
        /// TemplateClone finds this standard in list by reference, and removeDuplicates walks the
        /// standards in the order given by its getOrderedList.
        /// </summary>
        public CqmStandard main;
        /// <summary>
        /// Parent links between members of this list drive both placeDataInMainCqmStandard and
        /// removeDuplicates.
        /// </summary>
        public List<CqmStandard> list;

        public CqmStandardCollection(CqmVersion version, CqmStandard main, List<CqmStandard> list) {
            if (main == null || !ValneVo.NotNullOrEmpty(list)) throw new Exception();
            this.version = version;
            this.main = main;
            this.list = list;
        }

        /// <summary>
        /// Clones in two passes. First each standard is cloned, advancing the shared lastId
        /// counter, and paired with its source. Only after every clone exists does each clone
        /// replace its parent with the matching clone, since a parent may come later in the list
        /// than its child. The clone of the original main becomes the new main; if main is not
        /// found in list by reference, the constructor throws.
        /// </summary>
        public CqmStandardCollection TemplateClone(ref long lastId) {
            List<CqmStandard> tempCqmStandardList = ValneVo.getNewList(this.list);
            List<CqmStandard> clonedList = null;
            CqmStandard main = null;
            List<CqmStandard[]> parentCloneRefList = null;

            if (ValneVo.NotNullOrEmpty(tempCqmStandardList)) {
                foreach (CqmStandard cqmStandard in tempCqmStandardList) {
                    CqmStandard clone = cqmStandard.TemplateClone(ref lastId);
                    if (cqmStandard == this.main) main = clone;
                    ValneVo.Add(ref clonedList, clone);

                    // Pair layout is [original, clone]; the full list of pairs is passed to each
                    // clone so it can look up its parent's clone.
                    CqmStandard[] parentArr = new CqmStandard[] { cqmStandard, clone };
                    ValneVo.Add(ref parentCloneRefList, parentArr);
                }
            }

            if (ValneVo.NotNullOrEmpty(clonedList)) {
                foreach (CqmStandard clone in clonedList) clone.TemplateClone_Clone_SetParent(parentCloneRefList);
            }

            return new CqmStandardCollection(this.version, main, clonedList);
        }

        /// <summary>
        /// Sets main to null and forwards the same clear call to each standard; the standards stay
        /// in list.
        /// </summary>
        public virtual void clearData_postCalculate() {
            this.main = null;

            if(ValneVo.NotNullOrEmpty(this.list)) {
                foreach(CqmStandard obj in this.list) obj.clearData_postCalculate();
            }
        }

        /// <summary>
        /// Same shape as clearData_postCalculate, but forwards the measure-result-totals variant to
        /// each standard.
        /// </summary>
        public virtual void clearData_postCalculateMeasureResultTotals() {
            this.main = null;

            if (ValneVo.NotNullOrEmpty(this.list)) {
                foreach (CqmStandard obj in this.list) obj.clearData_postCalculateMeasureResultTotals();
            }
        }

        /// <summary>
        /// Resets main first and then every list member; if main is also in list, as TemplateClone
        /// arranges, it receives the call twice.
        /// </summary>
        public virtual void resetResults(bool full) {
            this.main.resetResults(full);

            if (ValneVo.NotNullOrEmpty(this.list)) {
                foreach (CqmStandard obj in this.list) obj.resetResults(full);
            }
        }

        /// <summary>
        /// Moves data wrappers from each child standard flagged placeDataInMainCqmStandard up into
        /// its direct Parent; standards with no Parent keep their data. Throws when list fails the
        /// non-empty check.
        /// </summary>
        public void placeDataInMainCqmStandard() {
            if (!ValneVo.NotNullOrEmpty(this.list)) throw new Exception();

            foreach (CqmStandard cqmStandardObj in this.list) {
                if (cqmStandardObj.Parent == null || !cqmStandardObj.placeDataInMainCqmStandard || !ValneVo.NotNullOrEmpty(cqmStandardObj.dataWrapListIdSorted)) continue;

                // Walks backwards so RemoveAt(i) does not shift indexes still to be visited; with
                // 3 wrappers it visits 2, 1, 0, and removing index 2 leaves 0 and 1 in place.
                for (int i = cqmStandardObj.dataWrapListIdSorted.Count - 1; i >= 0; i--) {
                    DataWrapper dataObj = cqmStandardObj.dataWrapListIdSorted[i];
                    // Wrappers marked to stay, or not triggered, remain on the child.
                    if (dataObj.ignorePlaceDataInMainCqmStandard || dataObj.notTriggered) continue;

                    // Inserted into both of the parent's lists, each kept ordered by its own
                    // comparer (id, and data type then id).
                    ValneVo.InsertIntoSortedList(ref cqmStandardObj.Parent.dataWrapListIdSorted, dataObj, DataWrapper.CompareId());
                    ValneVo.InsertIntoSortedList(ref cqmStandardObj.Parent.dataWrapListDataTypeIdSorted, dataObj, DataWrapper.CompareDataTypeAndId());

                    ValneVo.RemoveAt(cqmStandardObj.dataWrapListIdSorted, i);

                    // The data-type-sorted list has a different order from the id-sorted one, so
                    // the same wrapper is found there by search, and the index returned through
                    // the out value is used to remove it.
                    int? typeCodeDate1Nullable = null;
                    DataWrapper foundObj = ValneVo.SearchList_GetFirstMatching(dataObj, cqmStandardObj.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataTypeAndId(), false, out typeCodeDate1Nullable);
                    if (foundObj != null && typeCodeDate1Nullable.HasValue) ValneVo.RemoveAt(cqmStandardObj.dataWrapListDataTypeIdSorted, typeCodeDate1Nullable.Value);
                }
            }
        }

        /// <summary>
        /// Throws unless list is non-empty, the container is not null and the container's two lists
        /// have equal counts, then runs the per-standard check on each standard.
        /// </summary>
        public void includeAll(PatientDataContainer patientDataCont, ref long lastId) {
            if (!ValneVo.NotNullOrEmpty(this.list) || patientDataCont == null || !ValneVo.getCount(patientDataCont.dataWrapListDataTypeIdSorted).Equals(ValneVo.getCount(patientDataCont.dataWrapListIdSorted))) throw new Exception();

            foreach (CqmStandard cqmStandardObj in this.list) this.includeAll(patientDataCont, cqmStandardObj, ref lastId);
        }

        /// <summary>
        /// Also throws when the standard's own two lists differ in count, or when includeAll is set
        /// with no includeAllDataCond. Standards without includeAll, and an empty container, are
        /// left untouched.
        /// </summary>
        private void includeAll(PatientDataContainer patientDataCont, CqmStandard cqmStandard, ref long lastId) {
            if (!(ValneVo.getCount(cqmStandard.dataWrapListDataTypeIdSorted).Equals(ValneVo.getCount(cqmStandard.dataWrapListIdSorted)) && patientDataCont != null &&
                ValneVo.getCount(patientDataCont.dataWrapListDataTypeIdSorted).Equals(ValneVo.getCount(patientDataCont.dataWrapListIdSorted)) && cqmStandard != null) ||
                (cqmStandard.includeAll && cqmStandard.includeAllDataCond == null)) throw new Exception();

            if (!cqmStandard.includeAll || !ValneVo.NotNullOrEmpty(patientDataCont.dataWrapListIdSorted)) return;
            // The condition gets a clone of the container whose two lists are replaced by
            // getNewList results, not the container's own list fields.
            PatientDataContainer pdc = patientDataCont.clone();
            pdc.dataWrapListIdSorted = ValneVo.getNewList(pdc.dataWrapListIdSorted);
            pdc.dataWrapListDataTypeIdSorted = ValneVo.getNewList(pdc.dataWrapListDataTypeIdSorted);
            bool evalCondResult = cqmStandard.includeAllDataCond.evaluate(cqmStandard, pdc, cqmStandard.reportingPeriod, ref lastId);
            // result only moves toward true: a true evaluation sets it when it is null or false,
            // while a false evaluation leaves any existing value, such as an earlier true,
            // unchanged.
            if (evalCondResult && (!cqmStandard.result.HasValue || !cqmStandard.result.Value)) cqmStandard.result = evalCondResult;
        }

        /// <summary>
        /// Prunes duplicate wrappers in two stages per standard. Returns at once when list has
        /// exactly one standard. Throws on a null main, an empty list, or an empty ordered list
        /// from main.
        /// </summary>
        public void removeDuplicates(CqmVersion version) {
            if (this.main == null || !ValneVo.NotNullOrEmpty(this.list)) throw new Exception();
            if (ValneVo.getCount(this.list) == 1) return;

            List<CqmStandard> cqmStandardListReverse = this.main.getOrderedList();

            if (!ValneVo.NotNullOrEmpty(cqmStandardListReverse)) throw new Exception();
            cqmStandardListReverse.Reverse();

            // Sorted set of value-set names from every standard that carries a
            // standOverrideValueSet, searched below with the same comparer.
            List<string> overrideValueSetList = null;
            foreach (CqmStandard cqmStandardObj in cqmStandardListReverse) {
                if (cqmStandardObj.standOverrideValueSet == null) continue;
                ValneVo.InsertIntoSortedList(ref overrideValueSetList, cqmStandardObj.standOverrideValueSet.valueSet, NORMETOString.CompareNormal());
            }

            foreach (CqmStandard cqmStandardObjForId in cqmStandardListReverse) {
                if (!ValneVo.NotNullOrEmpty(cqmStandardObjForId.dataWrapListDataTypeIdSorted)) continue; //Codes
                
                // Stage one, inside each codes wrapper: for every code whose ValueSet is an
                // override set, other codes equal to it by data type, code and date-time 3 but
                // from a non-override set are queued for deletion, so the override entry wins.
                if (ValneVo.NotNullOrEmpty(overrideValueSetList)) {
                    for (int i = ValneVo.getCount(cqmStandardObjForId.dataWrapListDataTypeIdSorted) - 1; i >= 0; i--) {
                        DataWrapper codesDataObj = cqmStandardObjForId.dataWrapListDataTypeIdSorted[i];
                        if (!ValneVo.NotNullOrEmpty(codesDataObj.dataWrapListDataTypeIdSorted)) continue; //Code                        

                        List<DataWrapper> delObjList = null;
                        for (int j = codesDataObj.dataWrapListDataTypeIdSorted.Count - 1; j >= 0; j--) {
                            DataWrapper dataObj = codesDataObj.dataWrapListDataTypeIdSorted[j];
                            // Codes without a code string or value set are skipped, as are codes
                            // already queued, so a wrapper queued as a duplicate cannot queue
                            // others in turn.
                            if (dataObj.Code == null || String.IsNullOrEmpty(dataObj.Code.CodeStr) || String.IsNullOrEmpty(dataObj.Code.ValueSet) || ValneVo.SearchList_GetFirstMatching(dataObj, delObjList, DataWrapper.CompareId()) != null) continue;
                            if (ValneVo.SearchList_GetFirstMatching(dataObj.Code.ValueSet, overrideValueSetList, NORMETOString.CompareNormal()) == null) continue;

                            // The date-3-sorted copy is built once per wrapper and flagged; after
                            // that it is kept in step by the removals below instead of being
                            // rebuilt.
                            if (!codesDataObj.dataWrapListDateTypeCodeDate3Sorted_set) {
                                codesDataObj.dataWrapListDateTypeCodeDate3Sorted_set = true;
                                codesDataObj.dataWrapListDateTypeCodeDate3Sorted = ValneVo.getNewList(codesDataObj.dataWrapListDataTypeIdSorted);
                                ValneVo.Sort(ref codesDataObj.dataWrapListDateTypeCodeDate3Sorted, DataWrapper.CompareDataTypeAndCodeAndDateTime3());
                            }
                            List<DataWrapper> matchingObjList = ValneVo.SearchList_GetAllMatching(dataObj, codesDataObj.dataWrapListDateTypeCodeDate3Sorted, DataWrapper.CompareDataTypeAndCodeAndDateTime3());
                            if (!ValneVo.NotNullOrEmpty(matchingObjList)) continue;

                            foreach (DataWrapper matchingObj in matchingObjList) {
                                // The code itself and other override-set entries are not queued,
                                // so two override entries that match each other both stay.
                                if (matchingObj == dataObj || ValneVo.SearchList_GetFirstMatching(matchingObj.Code.ValueSet, overrideValueSetList, NORMETOString.CompareNormal()) != null) continue;
                                ValneVo.InsertIntoSortedList(ref delObjList, matchingObj, DataWrapper.CompareId());
                            }
                        }

                        if (ValneVo.NotNullOrEmpty(delObjList)) {
                            foreach (DataWrapper delObj in delObjList) {
                                // Each queued wrapper is removed from the id list and the
                                // data-type list, and by id from the date-3 copy, where the loop
                                // stops at the first match.
                                ValneVo.RemoveAllMatching(delObj, codesDataObj.dataWrapListIdSorted, DataWrapper.CompareId());
                                ValneVo.RemoveAllMatching(delObj, codesDataObj.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataTypeAndId());

                                for(int idxDate3 = codesDataObj.dataWrapListDateTypeCodeDate3Sorted.Count - 1; idxDate3 >= 0; idxDate3--) {
                                    DataWrapper date3Obj = codesDataObj.dataWrapListDateTypeCodeDate3Sorted[idxDate3];
                                    if ((Decimal)date3Obj.id != (Decimal)delObj.id) continue;
                                    ValneVo.RemoveAt(codesDataObj.dataWrapListDateTypeCodeDate3Sorted, idxDate3);
                                    break;
                                }
                            }
                        }
                    }
                }

                // Stage two applies only to standards with a Parent; a root standard keeps
                // whatever stage one left.
                if (cqmStandardObjForId.Parent == null) continue;
                for (int i = ValneVo.getCount(cqmStandardObjForId.dataWrapListDataTypeIdSorted) - 1; i >= 0; i--) {
                    DataWrapper idDataObj = cqmStandardObjForId.dataWrapListDataTypeIdSorted[i];

                    // For a standard with a value-set override, wrappers in every other
                    // non-override standard that match this wrapper by data type, code and
                    // date-time 3 are removed from all three of that standard's lists.
                    if (cqmStandardObjForId.standOverrideValueSet != null) {
                        foreach (CqmStandard cqmStandardObjForDate2 in cqmStandardListReverse) {
                            if (cqmStandardObjForDate2 == cqmStandardObjForId || cqmStandardObjForDate2.standOverrideValueSet != null || !ValneVo.NotNullOrEmpty(cqmStandardObjForDate2.dataWrapListDataTypeIdSorted)) continue;

                            if (!cqmStandardObjForDate2.dataWrapListDateTypeCodeDate3Sorted_set) {
                                cqmStandardObjForDate2.dataWrapListDateTypeCodeDate3Sorted_set = true;
                                cqmStandardObjForDate2.dataWrapListDateTypeCodeDate3Sorted = ValneVo.getNewList(cqmStandardObjForDate2.dataWrapListDataTypeIdSorted);
                                ValneVo.Sort(ref cqmStandardObjForDate2.dataWrapListDateTypeCodeDate3Sorted, DataWrapper.CompareDataTypeAndCodeAndDateTime3());
                            }
                            List<DataWrapper> matchingDate3List = ValneVo.SearchList_GetAllMatching(idDataObj, cqmStandardObjForDate2.dataWrapListDateTypeCodeDate3Sorted, DataWrapper.CompareDataTypeAndCodeAndDateTime3());
                            if (!ValneVo.NotNullOrEmpty(matchingDate3List)) continue;

                            foreach (DataWrapper matchingDate3Obj in matchingDate3List) {
                                ValneVo.RemoveAllMatching(matchingDate3Obj, cqmStandardObjForDate2.dataWrapListIdSorted, DataWrapper.CompareId());
                                ValneVo.RemoveAllMatching(matchingDate3Obj, cqmStandardObjForDate2.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataTypeAndId());

                                for (int idxDate3 = cqmStandardObjForDate2.dataWrapListDateTypeCodeDate3Sorted.Count - 1; idxDate3 >= 0; idxDate3--) {
                                    DataWrapper date3Obj = cqmStandardObjForDate2.dataWrapListDateTypeCodeDate3Sorted[idxDate3];
                                    if ((Decimal)date3Obj.id != (Decimal)matchingDate3Obj.id) continue;
                                    ValneVo.RemoveAt(cqmStandardObjForDate2.dataWrapListDateTypeCodeDate3Sorted, idxDate3);
                                    break;
                                }
                            }
                        }
                    }

                    //check all Parents until match is found
                    CqmStandard tempcqmStandardObjParent = cqmStandardObjForId.Parent;
                    // foundType2Date1 records a match by data type, code and date-time 2 in some
                    // ancestor, and foundOverride records that one such match has
                    // codesCodeSystemOverride. The walk climbs Parent links until both are true or
                    // the root is passed. For example, a plain match at the parent and an
                    // overriding match at the grandparent still end with both set.
                    bool foundType2Date1 = false;
                    bool foundOverride = false;

                    do {
                        if (ValneVo.NotNullOrEmpty(tempcqmStandardObjParent.dataWrapListDataTypeIdSorted)) {
                            // Date-2-sorted copies are built lazily per ancestor and flagged, like
                            // the date-3 copies.
                            if (!tempcqmStandardObjParent.dataWrapListDateTypeCodeDate2Sorted_set) {
                                tempcqmStandardObjParent.dataWrapListDateTypeCodeDate2Sorted_set = true;
                                tempcqmStandardObjParent.dataWrapListDateTypeCodeDate2Sorted = ValneVo.getNewList(tempcqmStandardObjParent.dataWrapListDataTypeIdSorted);
                                ValneVo.Sort(ref tempcqmStandardObjParent.dataWrapListDateTypeCodeDate2Sorted, DataWrapper.CompareDataTypeAndCodeAndDateTime2());
                            }

                            List<DataWrapper> foundType2Date1ObjParentList = ValneVo.SearchList_GetAllMatching(idDataObj, tempcqmStandardObjParent.dataWrapListDateTypeCodeDate2Sorted, DataWrapper.CompareDataTypeAndCodeAndDateTime2());
                            if (ValneVo.NotNullOrEmpty(foundType2Date1ObjParentList)) {
                                foundType2Date1 = true;

                                foreach (DataWrapper foundType2Date1ObjParent in foundType2Date1ObjParentList) {
                                    if (foundType2Date1ObjParent.codesCodeSystemOverride) { foundOverride = true; break; }
                                }

                                if (foundType2Date1 && foundOverride) break;
                            }
                        }

                        tempcqmStandardObjParent = tempcqmStandardObjParent.Parent;
                    } while (tempcqmStandardObjParent != null);

                    // Only with an overriding ancestor match is the wrapper dropped from this
                    // standard's three lists; removing at index i holds because the loop runs from
                    // the end.
                    if (foundType2Date1 && foundOverride) {
                        ValneVo.RemoveAt(cqmStandardObjForId.dataWrapListDataTypeIdSorted, i);
                        ValneVo.RemoveAllMatching(idDataObj, cqmStandardObjForId.dataWrapListIdSorted, DataWrapper.CompareId());
                        ValneVo.RemoveAllMatching(idDataObj, cqmStandardObjForId.dataWrapListDateTypeCodeDate2Sorted, DataWrapper.CompareDataTypeAndCodeAndDateTime2());
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to CqmStandard.getStandardList over the whole list; the element type is the
        /// one nested in EnumTypes_CQM.
        /// </summary>
        public List<EnumTypes_CQM.CqmStandard> getStandardList() {
            return CqmStandard.getStandardList(this.list);
        }

        /// <summary>
        /// The small form carries only converted standards; main is not carried over, and set does
        /// not store the version it is given.
        /// </summary>
        public virtual CqmStandardCollection_Small convertToSmall() {
            CqmStandardCollection_Small returnSmall = new CqmStandardCollection_Small();
            returnSmall.set(this.version, this.list);
            return returnSmall;
        }
    }

    #endregion

    #region CqmStandardCollection_Small

    /// <summary>
    /// Lighter form holding each standard's CqmStandard_Small conversion; list stays null when set
    /// receives a null or empty list.
    /// </summary>
    public class CqmStandardCollection_Small {
        public List<CqmStandard_Small> list;

        public CqmStandardCollection_Small() {

        }

        public void set(CqmVersion version, List<CqmStandard> list) {
            if (ValneVo.NotNullOrEmpty(list)) {
                this.list = new List<CqmStandard_Small>();
                foreach (CqmStandard obj in list) this.list.Add(obj.convertToSmall());
            }
        }

        /// <summary>
        /// Forwards to each small standard and does nothing when list is null or empty.
        /// </summary>
        public virtual void clearData_postCalculate() {
            if (ValneVo.NotNullOrEmpty(this.list)) {
                foreach (CqmStandard_Small obj in this.list) obj.clearData_postCalculate();
            }
        }

        public virtual void clearData_postCalculateMeasureResultTotals() {
            if (ValneVo.NotNullOrEmpty(this.list)) {
                foreach (CqmStandard_Small obj in this.list) obj.clearData_postCalculateMeasureResultTotals();
            }
        }

        public virtual CqmStandardCollection_Smallest convertToSmallest() {
            CqmStandardCollection_Smallest returnSmallest = new CqmStandardCollection_Smallest();
            returnSmallest.set(this.list);
            return returnSmallest;
        }
    }

    /// <summary>
    /// Smallest form: an array built from each small standard's own smallest conversion.
    /// </summary>
    public class CqmStandardCollection_Smallest {
        public CqmStandard_Smallest[] arr;

        public CqmStandardCollection_Smallest() {

        }

        /// <summary>
        /// Conversions are gathered into a list that ValneVo.Add creates on first use, then turned
        /// into arr with ValneVo.ToArray.
        /// </summary>
        public void set(List<CqmStandard_Small> list) {
            List<CqmStandard_Smallest> tempList = null;
            if (ValneVo.NotNullOrEmpty(list)) {
                foreach (CqmStandard_Small obj in list) ValneVo.Add(ref tempList, obj.convertToSmallest());
            }
            this.arr = ValneVo.ToArray(tempList);
        }
    }

    #endregion
}
