/*
 * Ties a target DataWrapper to other patient data found by a trigger DataCondition, and then
 * regroups, copies or fills in the sub entries attached to each target. evaluateTargetDataWrapList
 * is the entry point for a list of targets. For each target it calls evaluate, which runs the
 * trigger through evaluate2, narrows the trigger's wraps by code equality, and can attach them to
 * the target's three sorted lists (matchingIdList, dataWrapListIdSorted,
 * dataWrapListDataTypeIdSorted). Those lists are then reworked by the time period, the
 * oneToOneByDate regrouping and the sub-code copies. A finally block adds placeholder entries for
 * a missing data type. TargetDataWrapMatch holds a target with its passing and failing wrap lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using PrineVex;
using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    using LogicalOperator = PrineVex.EnumTypes.LogicalOperator;
    /// <summary>
    /// one entry type (Condition) is tying to another entry type (Condition)
    /// </summary>
    [Serializable]
    public class DataMatch : Logic
    {
        /// <summary>
        /// condition that triggers a search for the match
        /// </summary>
        public DataCondition codeTrigger;
        /// <summary>
        /// When set, trigger wraps are kept only if they pass this test against the target's Code;
        /// evaluate2 acts only on Identical.
        /// </summary>
        public EnumTypes_CQM.CodeEqualityOperator? codeEqualityOperator;
        /// <summary>
        /// whether or not to find a DataWrapper match identified by the match the DataWrapper ID
        /// </summary>
        public bool matchDataWrapId;
        /// <summary>
        /// after the match has been determined, ad that match to the list of DataWrappers
        /// </summary>
        public bool addMatchingToTargetDataWrap;
        /// <summary>
        /// When set, each sub wrap that this match attached is moved to the target with the nearest
        /// start date.
        /// </summary>
        public bool oneToOneByDate;
        /// <summary>
        /// When set, any target that already has a Code is dropped from the list before it is
        /// evaluated.
        /// </summary>
        public bool removeTargetDataWrapWithCode;
        /// <summary>
        /// When set, each coded sub wrap of a kept target produces a clone of the target that
        /// carries the sub wrap's Code.
        /// </summary>
        public bool copySubCodeToTargetCode;
        /// <summary>
        /// if a DataMatch exists for any DataWrapper, the DataWrapper is ignored in the final results
        /// </summary>
        public bool ignoreTargetDataWrap;
        /// <summary>
        /// Together with missingValueCode, this names a data type that every remaining target is
        /// given if it has no sub wrap of that type.
        /// </summary>
        public EnumTypes_CQM.DataType? missingValueDataType;
        /// <summary>
        /// Cloned into each placeholder wrap that the finally block of evaluateTargetDataWrapList
        /// creates.
        /// </summary>
        public normeto.libs.Code missingValueCode;
        /// <summary>
        /// Like copySubCodeToTargetCode, but the sub wrap's Code goes into the clone's ValueCode.
        /// </summary>
        public bool copySubCodeToTargetValueCode;
        /// <summary>
        /// Each collection becomes one DataWrapper_Injection that carries the current target when
        /// the trigger is evaluated.
        /// </summary>
        public List<LogicPath_PieceCollection> codeTrigger_dataWrapInjection_logicPathPieceColl;

        public DataMatch()
        {
        }

        /// <summary>
        /// Passes setId and the shared id counter to the base constructor, so the counter can
        /// advance.
        /// </summary>
        public DataMatch(bool setId, ref long lastId) :
            base(setId, ref lastId)
        {
        }

        /// <summary>
        /// Always asks the base for an id, then records the owner that evaluateTargetDataWrapList
        /// later checks for a DataCondition.
        /// </summary>
        public DataMatch(object parent, ref long lastId) :
            base(true, ref lastId)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Appends the base output, then one tab-indented line for each set flag or non-null
        /// option, and last the trigger printed one level deeper; false flags and null options
        /// print nothing.
        /// </summary>
        public override void print(StringBuilder sb, int tabCount)
        {
            // A null builder is replaced locally, so the caller does not receive the text written
            // here.
            if (sb == null)
                sb = new StringBuilder();

            base.print(sb, tabCount);

            if (codeEqualityOperator != null)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Code Equality Operator: ").Append(MeldeVo.GetEnumDescription(codeEqualityOperator.Value)).Append(Environment.NewLine);
            if (matchDataWrapId)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Match Data Wrap ID: ").Append(matchDataWrapId).Append(Environment.NewLine);
            if (addMatchingToTargetDataWrap)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Add Matching to Target DataWrap: ").Append(addMatchingToTargetDataWrap).Append(Environment.NewLine);
            if (oneToOneByDate)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", One to One By Date: ").Append(oneToOneByDate).Append(Environment.NewLine);
            if (removeTargetDataWrapWithCode)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Remove Target DataWrap with Code: ").Append(removeTargetDataWrapWithCode).Append(Environment.NewLine);
            if (copySubCodeToTargetCode)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Copy Sub Code to Target Code: ").Append(copySubCodeToTargetCode).Append(Environment.NewLine);
            if (copySubCodeToTargetValueCode)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Copy Sub Code to Target Value Code: ").Append(copySubCodeToTargetValueCode).Append(Environment.NewLine);
            if (ignoreTargetDataWrap)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Ignore Target Data Wrap: ").Append(ignoreTargetDataWrap).Append(Environment.NewLine);
            if (missingValueDataType != null)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Missing Value Data Type: ").Append(MeldeVo.GetEnumDescription(missingValueDataType.Value)).Append(Environment.NewLine);
            if (codeTrigger != null)
            {
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Data Condition: ").Append(Environment.NewLine);
                codeTrigger.print(sb, tabCount + 1);
            }
        }

        /// <summary>
        /// Runs base initialisation before the trigger's, and both draw on the same lastId counter.
        /// </summary>
        public override void initSub2(ref long lastId)
        {
            base.initSub2(ref lastId);
            if (codeTrigger != null)
                codeTrigger.initSub(ref lastId);
        }

        /// <summary>
        /// Copies this match's settings into clone, and creates a new DataMatch with a fresh id
        /// when clone is null; a non-null clone of any other type throws.
        /// </summary>
        public override LogicBase TemplateClone(ref LogicBase clone, object parent, ref long lastId)
        {
            if (clone != null && !(clone is DataMatch))
                throw new Exception();

            if (clone == null)
                clone = new DataMatch(true, ref lastId);

            DataMatch dataMatch = (DataMatch)clone;  
            // The trigger is cloned with the new match as its parent, while the injection list
            // reference and missingValueCode are assigned directly and so are shared with the
            // original.
            if (this.codeTrigger != null)
                dataMatch.codeTrigger = (DataCondition)this.codeTrigger.TemplateClone(dataMatch, ref lastId);
            dataMatch.codeEqualityOperator = this.codeEqualityOperator;
            dataMatch.matchDataWrapId = this.matchDataWrapId;
            dataMatch.addMatchingToTargetDataWrap = this.addMatchingToTargetDataWrap;
            dataMatch.oneToOneByDate = this.oneToOneByDate;
            dataMatch.removeTargetDataWrapWithCode = this.removeTargetDataWrapWithCode;
            dataMatch.copySubCodeToTargetCode = this.copySubCodeToTargetCode;
            dataMatch.copySubCodeToTargetValueCode = this.copySubCodeToTargetValueCode;
            dataMatch.ignoreTargetDataWrap = this.ignoreTargetDataWrap;
            dataMatch.missingValueDataType = this.missingValueDataType;
            dataMatch.missingValueCode = this.missingValueCode;
            dataMatch.codeTrigger_dataWrapInjection_logicPathPieceColl = this.codeTrigger_dataWrapInjection_logicPathPieceColl;
            
            // Hands the populated clone and the requested parent to the base overload for the
            // inherited fields.
            TemplateClone(dataMatch, parent, ref lastId);   
            return dataMatch;
        }

        /// <summary>
        /// A reset of this match also resets its trigger with the same full flag.
        /// </summary>
        public override void resetResults(bool full)
        {
            base.resetResults(full);
            if (codeTrigger != null)
                codeTrigger.resetResults(full);
        }
        /// <summary>
        /// Eval the DataMatch with a target DataWrapper
        /// </summary>
        public bool evaluate(CqmStandard cqmStandard, PatientDataContainer patientDataContainer,
                    ReportingPeriod reportingPeriod,
                    DataWrapper targetDataWrap,
                    ref long lastId)
        {
            // The stored result is updated only under the MeaningfulUse standard; for other
            // standards only the return value carries the outcome.
            bool retVal = evaluate2(cqmStandard, patientDataContainer, reportingPeriod, targetDataWrap, ref lastId);
            if (cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse))
                result = retVal;
            return retVal;
        }

        /// <summary>
        /// Evaluates the trigger for one target and returns whether it fired. On a match, the
        /// trigger's wraps are filtered by codeEqualityOperator and may be attached to the target;
        /// failurePoint records which step failed.
        /// </summary>
        private bool evaluate2(CqmStandard cqmStandard, PatientDataContainer patientDataContainer,
                    ReportingPeriod reportingPeriod,
                    DataWrapper targetDataWrap,
                    ref long lastId)
        {
            // Every input and the trigger itself are required; a null throws rather than returning
            // false.
            if (codeTrigger == null || cqmStandard == null || patientDataContainer == null || reportingPeriod == null || targetDataWrap == null)
                throw new Exception();

            // Despite its name, this holds DataWrapper objects: each id in the target's
            // matchingIdList is resolved by looking up a probe wrap, built with just that id, in
            // the container's id-sorted list.
            List<DataWrapper> matchingIdList = null;
            if (matchDataWrapId)
            {
                if (ValneVo.NotNullOrEmpty(targetDataWrap.matchingIdList))
                {
                    foreach (long matchingId in targetDataWrap.matchingIdList)
                    {
                        DataWrapper dataWrap = new DataWrapper();
                        dataWrap.id = matchingId;
                        DataWrapper matchingDataWrap = ValneVo.SearchList_GetFirstMatching(dataWrap, patientDataContainer.dataWrapListIdSorted, DataWrapper.CompareId());
                        ValneVo.InsertIntoSortedList(ref matchingIdList, matchingDataWrap, DataWrapper.CompareId());
                    }
                }
            }

            DataWrapper_InjectionCollection dataWrapInjectionColl = null;
            // With no injection collections configured, a null collection is passed to the
            // trigger.
            if (ValneVo.NotNullOrEmpty(codeTrigger_dataWrapInjection_logicPathPieceColl))
            {
                List<DataWrapper_Injection> dataWrapInjectionList = null;
                foreach (LogicPath_PieceCollection logicPathPieceColl in codeTrigger_dataWrapInjection_logicPathPieceColl)
                {
                    DataWrapper_Injection di = new DataWrapper_Injection(new List<DataWrapper>() { targetDataWrap }, logicPathPieceColl, null);
                    ValneVo.Add(ref dataWrapInjectionList, di);
                }
                dataWrapInjectionColl = new DataWrapper_InjectionCollection(dataWrapInjectionList);
            }
            bool triggered = codeTrigger.evaluate(cqmStandard, patientDataContainer, reportingPeriod, matchDataWrapId, matchingIdList, ref lastId, dataWrapInjectionColl);

            
            // The wraps the trigger collected for this standard are the match candidates; if there
            // are none, the trigger's own verdict is returned unchanged.
            List<DataWrapper> dataWrapList = codeTrigger.getDataWrapList(cqmStandard);
            if (!ValneVo.NotNullOrEmpty(dataWrapList))
            {
                // no match
                if (!triggered)
                    failurePoint = "Data Condition";
                return triggered;
            }
            else if(codeEqualityOperator != null)
            {
                    // This defines the basic relationship between the trigger "dataWrap"
                    // and the one being tested "dataWrap".
                for (int i = dataWrapList.Count - 1; i >= 0; i--)
                {
                    bool keep = false;
                    DataWrapper dw = dataWrapList[i];
                    if (codeEqualityOperator.Value.Equals(EnumTypes_CQM.CodeEqualityOperator.Identical))
                    {
                        if (dw.Code.Equals(targetDataWrap.Code))
                            keep = true;
                    }
                    if (keep)
                        continue;
                    else
                        dataWrapList.RemoveAt(i);
                }
                // Emptying the candidates turns the result into false, even if the trigger had
                // fired.
                if (!ValneVo.NotNullOrEmpty(dataWrapList))
                {
                    failurePoint = "Code Equality Operator";
                    triggered = false;
                    return triggered;
                }
            }

            // With includeAllTriggered, candidates are attached even when the trigger did not
            // fire. Each one is inserted into all three target lists so they stay consistent.
            if ((triggered || cqmStandard.includeAllTriggered) && addMatchingToTargetDataWrap)
            {
                foreach (DataWrapper matchDataWrap in dataWrapList)
                {
                    ValneVo.InsertIntoSortedList(ref targetDataWrap.matchingIdList, matchDataWrap.id.Value, NORMETOLong.CompareNormal());
                    ValneVo.InsertIntoSortedList(ref targetDataWrap.dataWrapListIdSorted, matchDataWrap, DataWrapper.CompareId());
                    ValneVo.InsertIntoSortedList(ref targetDataWrap.dataWrapListDataTypeIdSorted, matchDataWrap, DataWrapper.CompareDataTypeAndId());
                }
            }

            return triggered;
        }


        /// <summary>
        /// Filters targetDataWrapIdSortedList in place, recording failures in
        /// targetFailDataWrapIdSortedList when includeAllTriggered is set. It then applies the time
        /// period, the date regrouping, the sub-code copies and, in finally, the missing-value
        /// fill. It returns true when at least one target passes.
        /// </summary>
        public bool evaluateTargetDataWrapList(CqmStandard cqmStandard,
                PatientDataContainer patientDataContainer,
                ReportingPeriod reportingPeriod,
                ref List<DataWrapper> targetDataWrapIdSortedList,
                ref List<DataWrapper> targetFailDataWrapIdSortedList,
                bool refresh,
                ref long lastId)
        {
            try
            {
                if (codeTrigger == null || cqmStandard == null || patientDataContainer == null || reportingPeriod == null)
                    throw new Exception();

                // An empty or null target list returns false straight away, and the finally block
                // then has nothing to fill.
                if (!ValneVo.NotNullOrEmpty(targetDataWrapIdSortedList))
                    return false;

                // Iterates from the end, because targets can be removed during the loop.
                for (int i = targetDataWrapIdSortedList.Count - 1; i >= 0; i--)
                {
                    DataWrapper targetDataWrap = targetDataWrapIdSortedList[i];
                    if (removeTargetDataWrapWithCode && targetDataWrap.Code != null)
                    {
                        ValneVo.RemoveAt(targetDataWrapIdSortedList, i);
                        continue;
                    }

                    // The ignore flag is set before evaluation, so it stays on the target whether
                    // or not the target passes.
                    if (ignoreTargetDataWrap)
                        targetDataWrap.ignore = true;

                    bool matchingDataWrapEval = evaluate(cqmStandard, patientDataContainer, reportingPeriod, targetDataWrap, ref lastId);
                    // AND_NOT and AndNotEqual invert the outcome. A target passes when it matched
                    // under any other operator, or when it did not match under these two. Example:
                    // with AND_NOT, a match goes to the failure branch, while a non-match falls
                    // through and is kept.
                    if (matchingDataWrapEval ||
                        logicalOperator.Value.Equals(LogicalOperator.AND_NOT) ||
                        logicalOperator.Value.Equals(LogicalOperator.AndNotEqual))
                    {
                        if (matchingDataWrapEval && (logicalOperator.Value.Equals(LogicalOperator.AND_NOT) ||
                            logicalOperator.Value.Equals(LogicalOperator.AndNotEqual)))
                        {
                            // Without includeAllTriggered a failed target is removed. With it, the
                            // target stays in the main list and is also recorded in the failure
                            // list.
                            if (!cqmStandard.includeAllTriggered)
                                ValneVo.RemoveAt(targetDataWrapIdSortedList, i);
                            else
                                ValneVo.InsertIntoSortedList(ref targetFailDataWrapIdSortedList, targetDataWrap, DataWrapper.CompareId());
                            continue;
                        }
                    }
                    else
                    {
                        if (!cqmStandard.includeAllTriggered)
                            ValneVo.RemoveAt(targetDataWrapIdSortedList, i);
                        else
                            ValneVo.InsertIntoSortedList(ref targetFailDataWrapIdSortedList, targetDataWrap, DataWrapper.CompareId());
                        continue;
                    }
                }

                // Deal with conditions that have a time period
                if (timePeriod != null)
                {
                    // A time period with no data condition of its own borrows this match's trigger
                    // before it is evaluated.
                    if (timePeriod.dataCond == null)
                        timePeriod.dataCond = codeTrigger;
                    // The period is evaluated over the surviving targets and can add to the
                    // failure list; a failure ends the call with false unless includeAllTriggered
                    // is set.
                    if (!timePeriod.evaluate(cqmStandard, targetDataWrapIdSortedList, ref targetFailDataWrapIdSortedList,
                            reportingPeriod,
                            patientDataContainer,
                            true, false, ref lastId)
                        && !cqmStandard.includeAllTriggered)
                        return false;
                }

                if (oneToOneByDate)
                {
                    // Dealing with this issue:  "Patients Treated with systemic/parenteral corticosteroids"
                    //      if you have more than corticosteroid triggering the rule (like prednisone 40 mg PO, methylPREDNISolone suCC 40 mg)
                    //      match the corticosteroid with the nearest date.
                    List<DataWrapper> removedTargetDataWrapIdSortedList = null;
                    // Detaches every sub wrap that has a logic-matching entry whose
                    // DataCondition's getNextParentOfType<DataMatch>() is this same instance,
                    // removing it from all three lists of its current target.
                    foreach (DataWrapper targetDataWrap in targetDataWrapIdSortedList)
                    {
                        if (!ValneVo.NotNullOrEmpty(targetDataWrap.dataWrapListIdSorted))
                            continue;

                        for (int j = targetDataWrap.dataWrapListIdSorted.Count - 1; j >= 0; j--)
                        {
                            DataWrapper subDataWrap = targetDataWrap.dataWrapListIdSorted[j];

                            if (!ValneVo.NotNullOrEmpty(subDataWrap.logicMatchingWrapList))
                                continue;

                            bool foundLogicMatchingWrapMatch = false;
                            foreach (LogicMatchingWrapper lmw in subDataWrap.logicMatchingWrapList)
                            {
                                if (lmw.condition == null || !(lmw.condition is DataCondition))
                                    continue;
                                DataCondition dc = (DataCondition)lmw.condition;
                                DataMatch downTheLineMatch = dc.getNextParentOfType<DataMatch>();
                                if (downTheLineMatch != null && downTheLineMatch == this)
                                {
                                    foundLogicMatchingWrapMatch = true;
                                    break;
                                }
                            }

                            if (!foundLogicMatchingWrapMatch)
                                continue;

                            ValneVo.RemoveAt(targetDataWrap.dataWrapListIdSorted, j);

                            ValneVo.RemoveAllMatching(subDataWrap.id.Value, targetDataWrap.matchingIdList, NORMETOLong.CompareNormal());
                            ValneVo.RemoveAllMatching(subDataWrap, targetDataWrap.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataTypeAndId());

                            ValneVo.InsertIntoSortedList(ref removedTargetDataWrapIdSortedList, subDataWrap, DataWrapper.CompareId());

                            
                        }

                    }
                    // Reattaches each detached wrap to the target whose start date is nearest its
                    // own, working over a copy of the target list sorted by start date.
                    if (ValneVo.NotNullOrEmpty(removedTargetDataWrapIdSortedList))
                    {
                        List<DataWrapper> revisedTargetDataWrapList = ValneVo.getNewList(targetDataWrapIdSortedList);
                        ValneVo.Sort(ref revisedTargetDataWrapList, DataWrapper.CompareStartDateTime());
                        foreach (DataWrapper removedTargetDataWrap in removedTargetDataWrapIdSortedList)
                        {
                            DataWrapper closeDataWrap = null;
                            TimeSpan? closeTimeSpan = null;
                            // Scans in start-date order and stops once the distance grows.
                            // Example: targets on days 1, 5 and 9 with a detached wrap on day 6
                            // give distances 5, 1 and then 3; the scan breaks at 3 and day 5 wins.
                            // Equal distances do not break the scan, so the later target wins a
                            // tie.
                            foreach (DataWrapper targetDataWrap in revisedTargetDataWrapList)
                            {
                                TimeSpan? tmpTimeSpan = null;
                                // Both start dates are read with .Value, so every target and
                                // detached wrap here needs a start date.
                                if (targetDataWrap.startDate.Value > removedTargetDataWrap.startDate.Value)
                                    tmpTimeSpan = targetDataWrap.startDate.Value - removedTargetDataWrap.startDate.Value;
                                else if (targetDataWrap.startDate.Value < removedTargetDataWrap.startDate.Value)
                                    tmpTimeSpan = removedTargetDataWrap.startDate.Value - targetDataWrap.startDate.Value;
                                else
                                    tmpTimeSpan = new TimeSpan(0);

                                if (closeDataWrap != null && closeTimeSpan != null && tmpTimeSpan.Value > closeTimeSpan.Value)
                                    break;

                                closeDataWrap = targetDataWrap;
                                closeTimeSpan = tmpTimeSpan;
                            }
                            ValneVo.InsertIntoSortedList(ref closeDataWrap.matchingIdList, removedTargetDataWrap.id.Value, NORMETOLong.CompareNormal());
                            ValneVo.InsertIntoSortedList(ref closeDataWrap.dataWrapListIdSorted, removedTargetDataWrap, DataWrapper.CompareId());
                            ValneVo.InsertIntoSortedList(ref closeDataWrap.dataWrapListDataTypeIdSorted, removedTargetDataWrap, DataWrapper.CompareDataTypeAndId());
                        }
                        // The ref parameter is replaced with a new list re-sorted by id, so the
                        // caller ends up holding a different list object.
                        targetDataWrapIdSortedList = ValneVo.getNewList(revisedTargetDataWrapList);
                        ValneVo.Sort(ref targetDataWrapIdSortedList, DataWrapper.CompareId());
                    }
                }


                // Sub-code copies are made only when refresh is false; an empty list at this point
                // returns false.
                if (!refresh)
                {
                    if (!ValneVo.NotNullOrEmpty(targetDataWrapIdSortedList))
                        return false;

                    if (copySubCodeToTargetCode || copySubCodeToTargetValueCode)
                    {
                        EnumTypes_CQM.QrdaCat1EntryType? qrdaCat1EntryType = null;
                        // The clones take their entry type from the owning DataCondition when
                        // there is one; otherwise they keep the target's entry type.
                        if (parent != null && parent is DataCondition)
                        {
                            DataCondition tp = (DataCondition)parent;
                            qrdaCat1EntryType = tp.entryType;
                        }

                        for (int i = targetDataWrapIdSortedList.Count - 1; i >= 0; i--)
                        {
                            DataWrapper targetDataWrap = targetDataWrapIdSortedList[i];

                            if (ValneVo.NotNullOrEmpty(targetDataWrap.dataWrapListIdSorted))
                            {
                                for (int j = targetDataWrap.dataWrapListIdSorted.Count - 1; j >= 0; j--)
                                {
                                    DataWrapper triggerDataWrap = targetDataWrap.dataWrapListIdSorted[j];
                                    if (triggerDataWrap.Code == null)
                                        continue;
                                    // Each coded sub wrap produces a clone of the target that
                                    // carries the sub wrap's code and logic-matching entries. The
                                    // clone's three lists are cleared so that it holds no sub
                                    // entries of its own.
                                    DataWrapper dataWrap = targetDataWrap.clone(true, false, ref lastId);
                                    if (copySubCodeToTargetCode)
                                        dataWrap.Code = triggerDataWrap.Code;
                                    if (copySubCodeToTargetValueCode)
                                        dataWrap.ValueCode = triggerDataWrap.Code;
                                    if (qrdaCat1EntryType != null)
                                        dataWrap.entryType = qrdaCat1EntryType.Value;
                                    dataWrap.logicMatchingWrapList = triggerDataWrap.logicMatchingWrapList;
                                    dataWrap.matchingIdList = null;
                                    dataWrap.dataWrapListIdSorted = null;
                                    dataWrap.dataWrapListDataTypeIdSorted = null;
                                    // For code copies, the clone is skipped if a wrap equal to it
                                    // under the data-type, code and date-time comparer is already
                                    // among the target's sub wraps; a copy of the list is sorted
                                    // with that comparer so it can be searched.
                                    if (copySubCodeToTargetCode)
                                    {
                                        List<DataWrapper> dataWrapListDataTypeAndCodeIdSorted = ValneVo.getNewList(targetDataWrap.dataWrapListIdSorted);
                                        ValneVo.Sort(ref dataWrapListDataTypeAndCodeIdSorted, DataWrapper.CompareDataTypeAndCodeAndDateTime2());
                                        if (ValneVo.SearchList_GetFirstMatching(dataWrap, dataWrapListDataTypeAndCodeIdSorted, DataWrapper.CompareDataTypeAndCodeAndDateTime2()) != null)
                                            continue;
                                    }
                                    // The surviving clone is attached to the target as a sub entry
                                    // in all three lists.
                                    ValneVo.InsertIntoSortedList(ref targetDataWrap.matchingIdList, dataWrap.id.Value, NORMETOLong.CompareNormal());
                                    ValneVo.InsertIntoSortedList(ref targetDataWrap.dataWrapListIdSorted, dataWrap, DataWrapper.CompareId());
                                    ValneVo.InsertIntoSortedList(ref targetDataWrap.dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
                                }
                            }
                        }
                    }
                }

                List<DataWrapper> dataWrapIdSortedList = null;
                // Without includeAllTriggered, or when nothing failed, the passing set is the
                // whole target list. Otherwise it is the targets that are not also in the failure
                // list, matched by id.
                if (!(cqmStandard.includeAllTriggered && ValneVo.NotNullOrEmpty(targetFailDataWrapIdSortedList)))
                {
                    dataWrapIdSortedList = targetDataWrapIdSortedList;
                }
                else
                {
                    if (ValneVo.NotNullOrEmpty(targetDataWrapIdSortedList))
                        foreach (DataWrapper targetDataWrap in targetDataWrapIdSortedList)
                        {
                            DataWrapper dataWrap = ValneVo.SearchList_GetFirstMatching(targetDataWrap, targetFailDataWrapIdSortedList, DataWrapper.CompareId());
                            if (dataWrap == null)
                                ValneVo.InsertIntoSortedList(ref dataWrapIdSortedList, targetDataWrap, DataWrapper.CompareId());
                        }
                }
                return ValneVo.NotNullOrEmpty(dataWrapIdSortedList);
            }
            finally 
            {
                // Runs on every exit, including early returns and exceptions. Any remaining target
                // with no sub wrap of missingValueDataType gets a new wrap of that type, with a
                // fresh id and a clone of missingValueCode.
                if (missingValueDataType != null && missingValueCode != null && ValneVo.NotNullOrEmpty(targetDataWrapIdSortedList))
                {
                    foreach (DataWrapper targetDataWrap in targetDataWrapIdSortedList)
                    {
                        DataWrapper dataWrap0 = new DataWrapper();
                        dataWrap0.dataType = missingValueDataType.Value;
                        if (ValneVo.SearchList_GetFirstMatching(dataWrap0, targetDataWrap.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType()) != null)
                            continue;
                        DataWrapper dataWrap = new DataWrapper(true, ref lastId);
                        dataWrap.dataType = missingValueDataType.Value;
                        dataWrap.Code = (Code)missingValueCode.Clone();
                        ValneVo.InsertIntoSortedList(ref targetDataWrap.dataWrapListIdSorted, dataWrap, DataWrapper.CompareId());
                        ValneVo.InsertIntoSortedList(ref targetDataWrap.dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Bundles a target wrap with the wraps that matched its DataCondition and the wraps that
    /// failed it.
    /// </summary>
    public class TargetDataWrapMatch
    {
        /// <summary>
        /// targetDataWrap
        /// </summary>
        public DataWrapper targetDataWrap;
        /// <summary>
        /// list of data wrapsToKeep that matching the DataCodition
        /// </summary>
        public List<DataWrapper> matchingDataWrapListIdSorted;
        /// <summary>
        /// list of data wrapsToKeep that failed to match the DataCondition
        /// </summary>
        public List<DataWrapper> matchingFailDataWrapListIdSorted;

        public TargetDataWrapMatch(DataWrapper targetDataWrap,
                List<DataWrapper> matchingDataWrapListIdSorted,
                List<DataWrapper> matchingFailDataWrapListIdSorted)
        {
            // The target is required, and at least one of the two lists must be non-empty;
            // otherwise the constructor throws.
            if (targetDataWrap == null ||
                (!ValneVo.NotNullOrEmpty(matchingDataWrapListIdSorted) &&
                !ValneVo.NotNullOrEmpty(matchingFailDataWrapListIdSorted)))
                throw new Exception();
            this.targetDataWrap = targetDataWrap;
            this.matchingDataWrapListIdSorted = matchingDataWrapListIdSorted;
            this.matchingFailDataWrapListIdSorted = matchingFailDataWrapListIdSorted;
        }
    }
}
