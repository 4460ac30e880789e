/*
 * Builds version 10 of a clinical quality measure spec by extending the version 9 class and
 * replacing parts of its logic tree. Callers get it through getMeasureSpec, which builds and
 * initialises one shared instance under a lock and then returns a template clone on each call.
 * lastId is passed by reference through every constructor and clone call. The overrides supply the
 * value set year, the version number and the spec XML resource. They also rebuild the initial
 * population encounter branch, the denominator exclusion and the advanced illness and frailty
 * subtrees out of DataCondition, AgeTarget, TimePeriod and DataMatch nodes. Most nodes are created
 * with their parent, appended to that parent's child list, and given a logical operator that says
 * how they combine with their siblings.
 */
#region Using Directives

using normeto.opti.utilities;
using Itenso.TimePeriod;
using System;
using System.Collections.Generic;

#endregion Using Directives

namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    /// <summary>
    /// Inherits all version 9 behaviour and overrides only the pieces whose logic or value sets
    /// differ in version 10. Helpers that are not overridden here still come from the base class.
    /// </summary>
    public class ClinicalQualityMeasureSpec_131v10 : ClinicalQualityMeasureSpec_131v9
    {
        // Lazy initialization for ClinicalQualityMeasureSpec - thread safe, double lock singleton pattern.
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Serialises first-time construction, so two threads cannot both run initLogic on separate
        /// instances.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// The fully initialised prototype. It is never handed out directly; callers only receive
        /// clones of it.
        /// </summary>
        private static ClinicalQualityMeasureSpec_131v10 measureSpec = null;

        /// <summary>
        /// Returns a spec ready for use. lastId is the running id counter shared with the caller.
        /// On the first call it is advanced by every node initLogic creates, and on each call it is
        /// also passed into the clone step.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            // Fast path with no lock once initialisation has completed. The flag is checked again
            // inside the lock because another thread may have finished initialisation while this
            // one waited.
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_131v10();
                        // initLogic builds the measure's logic tree on the new instance. It calls
                        // the version-specific overrides below, such as
                        // initLogic_denominatorExclusion, and those draw ids from lastId.
                        measureSpec.initLogic(ref lastId);
                        // The flag is raised only after initLogic returns. This keeps other
                        // threads from taking the fast path to a half-built tree.
                        measureSpec_isInit = true;
                    }
                }
            }
            // Every call, including the first, hands back TemplateClone of the shared instance
            // rather than the instance itself. Callers therefore work on their own tree, and the
            // shared one keeps its original state.
            return measureSpec.TemplateClone(ref lastId);
        }

        #region Version specific abstract methods

        /// <summary>
        /// Picks which year of value set definitions is used for this measure version.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2022;
        }

        /// <summary>
        /// Version number this subclass reports, 10, overriding the base class value.
        /// </summary>
        protected override int getVersion()
        {
            return 10;
        }

        /// <summary>
        /// Supplies the raw spec XML for this version from the embedded resource CMS131v10.
        /// </summary>
        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS131v10;
        }

        /// <summary>
        /// Appends two alternative encounter branches under parentDataCond. One is tagged for the
        /// MeaningfulUse standard and one for MIPS. Which branch applies is decided by the standard
        /// the measure is evaluated under, outside this method.
        /// </summary>
        protected override void initLogic_initialPopulation_encounter_sub(DataCondition parentDataCond, ref long lastId)
        {
            CodeRangeCollection codeRangeColl = null;
            DataCondition addDataCond = null;
            DataCondition dataCond = null;


            // The node is constructed with its parent, but it is also added explicitly to the
            // parent's subColl.list on the next line. The same two-step pattern repeats for every
            // child below.
            addDataCond = new DataCondition(parentDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, addDataCond);
            addDataCond.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
            addDataCond.logicalOperator = LogicalOperator.Union;

            // Each of the seven children below loads one value set from the SQLite store by OID.
            // Each child is marked Union, so a match on any one of them satisfies this branch.
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            dataCond = new DataCondition(addDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref addDataCond.subColl.list, dataCond);
            dataCond.logicalOperator = LogicalOperator.Union;
            // The code list sits on a leaf child, not on addDataCond itself. The MIPS branch below
            // uses the other shape.
            dataCond.CodeRangeColl = codeRangeColl;

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
            dataCond = new DataCondition(addDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref addDataCond.subColl.list, dataCond);
            dataCond.logicalOperator = LogicalOperator.Union;
            dataCond.CodeRangeColl = codeRangeColl;

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
            dataCond = new DataCondition(addDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref addDataCond.subColl.list, dataCond);
            dataCond.logicalOperator = LogicalOperator.Union;
            dataCond.CodeRangeColl = codeRangeColl;

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
            dataCond = new DataCondition(addDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref addDataCond.subColl.list, dataCond);
            dataCond.logicalOperator = LogicalOperator.Union;
            dataCond.CodeRangeColl = codeRangeColl;

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
            dataCond = new DataCondition(addDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref addDataCond.subColl.list, dataCond);
            dataCond.logicalOperator = LogicalOperator.Union;
            dataCond.CodeRangeColl = codeRangeColl;

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");
            dataCond = new DataCondition(addDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref addDataCond.subColl.list, dataCond);
            dataCond.logicalOperator = LogicalOperator.Union;
            dataCond.CodeRangeColl = codeRangeColl;

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1080");
            dataCond = new DataCondition(addDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref addDataCond.subColl.list, dataCond);
            dataCond.logicalOperator = LogicalOperator.Union;
            dataCond.CodeRangeColl = codeRangeColl;


            // Eye Exam Encounter
            addDataCond = new DataCondition(parentDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, addDataCond);
            // The MIPS branch has no children. Its code list is attached directly to the branch
            // node.
            addDataCond.standard = EnumTypes_CQM.CqmStandard.MIPS;
            addDataCond.logicalOperator = LogicalOperator.Union;

            // Unlike the other branches, these codes are parsed from a CSV embedded resource
            // rather than looked up in SQLite by OID.
            codeRangeColl = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.EyeExamEncounter);
            addDataCond.CodeRangeColl = codeRangeColl;
        }
        #endregion Version specific abstract methods

        /// <summary>
        /// Builds the denominator exclusion tree. The top level is a Union of three alternatives:
        /// the 65-and-older block combined with long-term or palliative care, the advanced illness
        /// and frailty subtree, and hospice. The method returns the top node, registered in the
        /// measure's portion list.
        /// </summary>
        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            DataCondition topLevel = null;
            DataCondition lvl1 = null;
            DataCondition lvl2 = null;
            DataCondition lvl3 = null;
            TimePeriod timePeriod = null;

            // take top level condition (CQM portion DenominatorExclusion) and add it to a portion (DenominatorExclusion type) sorted list
            DataCondition dataCond = topLevel = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorExclusion, null, ref lastId);
            // Inserts the node with a portion-type comparer, so dataConditionList stays ordered by
            // portion type and is not simply appended to.
            ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            // topLevel should be union
            topLevel.logicalOperator = LogicalOperator.Union;
            // Replaces the top node's value set for the MIPS standard with the OID given here.
            // Other standards keep the default.
            topLevel.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            topLevel.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));


            // Second Level Portion Exclusion
            DataCondition addDataCond = lvl1 = new DataCondition(topLevel, null, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, addDataCond);
            addDataCond.logicalOperator = LogicalOperator.Union;

            // age 65 and older
            addDataCond = lvl2 = new DataCondition(lvl1, null, ref lastId);
            ValneVo.Add<Logic>(ref lvl1.subColl.list, addDataCond);
            // Intersection: the age test on this node and its siblings under lvl1 must all hold.
            addDataCond.logicalOperator = LogicalOperator.Intersection;
            addDataCond.ageTarget = new AgeTarget(addDataCond, ref lastId);
            addDataCond.ageTarget.logicalOperator = LogicalOperator.Intersection;
            addDataCond.ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            addDataCond.ageTarget.yearValue = 65;

            // The age window is an Intersection container with two Union children anchored at
            // PivotStart. One looks Before with LessThanOrEqualTo, and the other uses Overlap with
            // no equality operator set. The same pair is repeated in
            // advancedIllnessAndFrailtyExclusionIncludingOverAge80, so a change here should be
            // mirrored there.
            addDataCond.ageTarget.timePeriod = new TimePeriod(addDataCond.ageTarget, ref lastId);
            addDataCond.ageTarget.timePeriod.logicalOperator = LogicalOperator.Intersection;
            timePeriod = new TimePeriod(addDataCond.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref addDataCond.ageTarget.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.Union;
            timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
            timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
            timePeriod.type = PrineVex.EnumTypes.Type.CQM;

            timePeriod = new TimePeriod(addDataCond.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref addDataCond.ageTarget.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.Union;
            timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Overlap;
            timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
            timePeriod.type = PrineVex.EnumTypes.Type.CQM;

            // long term care or palliative care
            addDataCond = lvl2 = new DataCondition(lvl1, null, ref lastId);
            ValneVo.Add<Logic>(ref lvl1.subColl.list, addDataCond);
            addDataCond.logicalOperator = LogicalOperator.Intersection;

            // spentInLongTermCareDuringMeasurementPeriod is not shown here and resolves through
            // the class hierarchy. Its result is attached here and set to Union.
            addDataCond = lvl3 = spentInLongTermCareDuringMeasurementPeriod(lvl2, ref lastId);
            ValneVo.Add<Logic>(ref lvl2.subColl.list, addDataCond);
            addDataCond.logicalOperator = LogicalOperator.Union;

            // Resolves to the private palliativeCareInTheMeasurementPeriod defined at the end of
            // this class, which hides the inherited method with that name.
            addDataCond = lvl3 = palliativeCareInTheMeasurementPeriod(lvl2, ref lastId);
            ValneVo.Add<Logic>(ref lvl2.subColl.list, addDataCond);
            addDataCond.logicalOperator = LogicalOperator.Union;


            // advancedIllnessAndFrailtyExclusionIncludingOverAge80
            addDataCond = lvl1 = advancedIllnessAndFrailtyExclusionIncludingOverAge80(topLevel, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, addDataCond);
            addDataCond.logicalOperator = LogicalOperator.Union;

            // hospice
            addDataCond = lvl1 = hasHospice(topLevel, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, addDataCond);
            addDataCond.logicalOperator = LogicalOperator.Union;


            return dataCond;
        }

        /// <summary>
        /// Returns a detached subtree for the caller to attach. It is a Union of two alternatives:
        /// frailty plus advanced illness within the first age window, and frailty alone for 80 and
        /// older. The parent is passed only to the node constructor. The caller adds the result to
        /// its own list, as initLogic_denominatorExclusion does.
        /// </summary>
        protected override DataCondition advancedIllnessAndFrailtyExclusionIncludingOverAge80(object parent, ref long lastId)
        {
            DataCondition topLevel = null;
            DataCondition lvl1 = null;
            DataCondition lvl2 = null;
            DataCondition lvl3 = null;
            TimePeriod timePeriod = null;
            AgeTarget ageTarget = null;

            topLevel = new DataCondition(parent, null, ref lastId);
            topLevel.description = "Advanced Illness and Frailty Exclusion Including Over Age 80";
            topLevel.logicalOperator = LogicalOperator.Union;

            // age between 65 and 80 with frailty and advanced illness
            lvl1 = new DataCondition(topLevel, null, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, lvl1);
            lvl1.logicalOperator = LogicalOperator.Union;
            // The ageTarget here is a container. Its two AgeTarget children, joined by
            // Intersection, bound the age from both sides.
            lvl1.ageTarget = new AgeTarget(lvl1, ref lastId);
            lvl1.ageTarget.logicalOperator = LogicalOperator.Intersection;

            // Lower bound: yearValue 65 with GreaterThanOrEqualTo, using the same two-window time
            // pair as the 65-and-older block in the denominator exclusion.
            ageTarget = new AgeTarget(lvl1.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref lvl1.ageTarget.subColl.list, ageTarget);
            ageTarget.logicalOperator = LogicalOperator.Intersection;
            ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            ageTarget.yearValue = 65;

            ageTarget.timePeriod = new TimePeriod(ageTarget, ref lastId);
            ageTarget.timePeriod.logicalOperator = LogicalOperator.Intersection;
            timePeriod = new TimePeriod(ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref ageTarget.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.Union;
            timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
            timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
            timePeriod.type = PrineVex.EnumTypes.Type.CQM;

            timePeriod = new TimePeriod(ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref ageTarget.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.Union;
            timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Overlap;
            timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
            timePeriod.type = PrineVex.EnumTypes.Type.CQM;

            // Upper bound: expressed as EqualTo 80 with a single window pointing After from
            // PivotStart and EqualityOperator.None, not as a less-than test on age. How that pair
            // is read is decided by the AgeTarget and TimePeriod evaluation.
            ageTarget = new AgeTarget(lvl1.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref lvl1.ageTarget.subColl.list, ageTarget);
            ageTarget.logicalOperator = LogicalOperator.Intersection;
            ageTarget.equalityOperator = EqualityOperator.EqualTo;
            ageTarget.yearValue = 80;

            ageTarget.timePeriod = new TimePeriod(ageTarget, ref lastId);
            ageTarget.timePeriod.logicalOperator = LogicalOperator.Intersection;
            timePeriod = new TimePeriod(ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref ageTarget.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.Union;
            timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
            timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.None;
            timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
            timePeriod.type = PrineVex.EnumTypes.Type.CQM;

            // criteriaIndicatingFrailty
            lvl2 = hasCriteriaIndicatingFrailty(lvl1, ref lastId);
            ValneVo.Add<Logic>(ref lvl1.subColl.list, lvl2);
            lvl2.logicalOperator = LogicalOperator.Intersection;

            // advanced illness
            lvl2 = new DataCondition(lvl1, null, ref lastId);
            ValneVo.Add<Logic>(ref lvl1.subColl.list, lvl2);
            lvl2.logicalOperator = LogicalOperator.Intersection;

            // twoOutpatientEncountersWithAdvancedIllnessOnDifferentDatesOfService
            lvl3 = twoOutpatientEncountersWithAdvancedIllnessOnDifferentDatesOfService(lvl2, ref lastId);
            ValneVo.Add<Logic>(ref lvl2.subColl.list, lvl3);
            lvl3.logicalOperator = LogicalOperator.Union;

            lvl3 = inpatientEncountersWithAdvancedIllness(lvl2, ref lastId);
            ValneVo.Add<Logic>(ref lvl2.subColl.list, lvl3);
            lvl3.logicalOperator = LogicalOperator.Union;

            // dementiaMedicationsInYearBeforeOrDuringMeasurementPeriod is not shown here. Only its
            // Union role under lvl2 is set in this method.
            lvl3 = dementiaMedicationsInYearBeforeOrDuringMeasurementPeriod(lvl2, ref lastId);
            ValneVo.Add<Logic>(ref lvl2.subColl.list, lvl3);
            lvl3.logicalOperator = LogicalOperator.Union;


            // age 80 and older with frailty
            lvl1 = new DataCondition(topLevel, null, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, lvl1);
            lvl1.logicalOperator = LogicalOperator.Union;
            lvl1.ageTarget = new AgeTarget(lvl1, ref lastId);
            lvl1.ageTarget.logicalOperator = LogicalOperator.Intersection;

            // Same two-window time pair as the 65 bound above, but with yearValue 80.
            ageTarget = new AgeTarget(lvl1.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref lvl1.ageTarget.subColl.list, ageTarget);
            ageTarget.logicalOperator = LogicalOperator.Intersection;
            ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            ageTarget.yearValue = 80;

            ageTarget.timePeriod = new TimePeriod(ageTarget, ref lastId);
            ageTarget.timePeriod.logicalOperator = LogicalOperator.Intersection;
            timePeriod = new TimePeriod(ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref ageTarget.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.Union;
            timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
            timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
            timePeriod.type = PrineVex.EnumTypes.Type.CQM;

            timePeriod = new TimePeriod(ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref ageTarget.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.Union;
            timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Overlap;
            timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
            timePeriod.type = PrineVex.EnumTypes.Type.CQM;

            // criteriaIndicatingFrailty
            lvl2 = hasCriteriaIndicatingFrailty(lvl1, ref lastId);
            ValneVo.Add<Logic>(ref lvl1.subColl.list, lvl2);
            lvl2.logicalOperator = LogicalOperator.Intersection;

            return topLevel;
        }

        /// <summary>
        /// Builds the outpatient-with-advanced-illness tree and adds a relation that ties each
        /// match to a second, separately built copy of the same tree. The description links this
        /// relation to the different-dates requirement.
        /// </summary>
        protected virtual DataCondition twoOutpatientEncountersWithAdvancedIllnessOnDifferentDatesOfService(object parent, ref long lastId)
        {
            DataCondition topLevel = null;
            TimePeriod timePeriod = null;

            topLevel = outpatientEncountersWithAdvancedIllness(parent, ref lastId);
            topLevel.description = "Two Outpatient Encounters with Advanced Illness on Different Dates of Service";

            timePeriod = new TimePeriod(topLevel, ref lastId);
            // This TimePeriod goes into logicList, not subColl.list, so it acts as a relation on
            // topLevel rather than as one more Union child.
            ValneVo.Add<object>(ref topLevel.logicList, timePeriod);
            // Range window of at least 1 day After the PivotEnd of the target, with
            // targetPivot_dayOf set. Example: a first encounter ending on day 10 relates to a
            // second encounter on day 11 or later. Whether time of day is ignored depends on how
            // targetPivot_dayOf is evaluated.
            timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.Range;
            timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
            timePeriod.offset = 1;
            timePeriod.timeType = PrineVex.EnumTypes.TimeType.Days;
            timePeriod.targetPivot_dayOf = true;
            timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
            timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotEnd;
            timePeriod.type = PrineVex.EnumTypes.Type.Qdm;
            // A second call builds a completely new subtree, with its own code trigger and its own
            // nested outpatientEncounters, owned by this TimePeriod. Nothing is shared with
            // topLevel's children.
            timePeriod.dataCond = outpatientEncountersWithAdvancedIllness(timePeriod, ref lastId);
            return topLevel;
        }

        /// <summary>
        /// Returns a detached Encounter node with four Union children, one per encounter value set.
        /// Each child carries its own clone of a diagnosis code match. The node carries a window of
        /// 24 months or less Before the PivotEnd of the whole target range.
        /// </summary>
        protected override DataCondition outpatientEncountersWithAdvancedIllness(object parent, ref long lastId)
        {
            DataCondition topLevel = null;
            DataCondition lvl1 = null;
            DataMatch codeTrigger = null;

            // outpatientEncountersWithAdvancedIllness
            topLevel = new DataCondition(parent, EnumTypes_CQM.DataType.Encounter, true, ref lastId);
            topLevel.description = "Outpatient Encounters with Advanced Illness";
            topLevel.logicalOperator = LogicalOperator.Union;
            topLevel.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;

            topLevel.timePeriod = new TimePeriod(topLevel, ref lastId);
            topLevel.timePeriod.logicalOperator = LogicalOperator.Intersection;
            topLevel.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            topLevel.timePeriod.equalityOperator = EqualityOperator.LessThanOrEqualTo;
            topLevel.timePeriod.offset = 24;
            topLevel.timePeriod.timeType = TimeType.Months;
            topLevel.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            topLevel.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotEnd;
            topLevel.timePeriod.type = PrineVex.EnumTypes.Type.CQM;

            // Template DataMatch built with a null parent and never attached itself. Each
            // encounter branch below gets its own clone, re-parented to that branch. Building the
            // template still advances lastId.
            codeTrigger = new DataMatch(null, ref lastId);
            codeTrigger.logicalOperator = LogicalOperator.Intersection;
            // addMatchingToTargetDataWrap is set on the template, so every clone inherits it.
            codeTrigger.addMatchingToTargetDataWrap = true;
            codeTrigger.codeTrigger = new DataCondition(codeTrigger, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            codeTrigger.codeTrigger.logicalOperator = LogicalOperator.Intersection;
            codeTrigger.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            // A Diagnosis condition with no QRDA entry type but the Value sub-entry type, filtered
            // by the value set loaded on the next line.
            codeTrigger.codeTrigger.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;
            codeTrigger.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.110.12.1082");
            codeTrigger.codeTrigger.timePeriod = new TimePeriod(codeTrigger.codeTrigger, ref lastId);
            codeTrigger.codeTrigger.timePeriod.logicalOperator = LogicalOperator.Intersection;
            // The diagnosis must fall Inside the range running from the target end, and the target
            // here is resolved by outpatientEncounters, a separate encounter tree without code
            // matches.
            codeTrigger.codeTrigger.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            codeTrigger.codeTrigger.timePeriod.pivotDirection = PivotDirection.Inside;
            codeTrigger.codeTrigger.timePeriod.type = PrineVex.EnumTypes.Type.Qdm;
            codeTrigger.codeTrigger.timePeriod.dataCond = outpatientEncounters(codeTrigger.codeTrigger.timePeriod, ref lastId);


            lvl1 = new DataCondition(topLevel, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, lvl1);
            lvl1.logicalOperator = LogicalOperator.Union;
            lvl1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1087");
            // TemplateClone is called with lvl1 as the new parent. Its result is cast to DataMatch
            // because codeMatch is typed as DataMatch.
            lvl1.codeMatch = (DataMatch)codeTrigger.TemplateClone(lvl1, ref lastId);

            lvl1 = new DataCondition(topLevel, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, lvl1);
            lvl1.logicalOperator = LogicalOperator.Union;
            lvl1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1086");
            lvl1.codeMatch = (DataMatch)codeTrigger.TemplateClone(lvl1, ref lastId);

            lvl1 = new DataCondition(topLevel, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, lvl1);
            lvl1.logicalOperator = LogicalOperator.Union;
            lvl1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1010");
            lvl1.codeMatch = (DataMatch)codeTrigger.TemplateClone(lvl1, ref lastId);


            lvl1 = new DataCondition(topLevel, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, lvl1);
            lvl1.logicalOperator = LogicalOperator.Union;
            lvl1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1084");
            lvl1.codeMatch = (DataMatch)codeTrigger.TemplateClone(lvl1, ref lastId);

            return topLevel;
        }

        /// <summary>
        /// Same four encounter value sets, in the same order and with the same 24-month Before
        /// PivotEnd window, as outpatientEncountersWithAdvancedIllness, but without any diagnosis
        /// code match. An edit to the value set list in one method should be made in the other as
        /// well.
        /// </summary>
        protected virtual DataCondition outpatientEncounters(object parent, ref long lastId)
        {
            DataCondition topLevel = null;
            DataCondition lvl1 = null;

            // Each call builds a new node. It is used as the target of the diagnosis match's time
            // window in outpatientEncountersWithAdvancedIllness.
            topLevel = new DataCondition(parent, EnumTypes_CQM.DataType.Encounter, ref lastId);
            topLevel.description = "Outpatient Encounters";
            topLevel.logicalOperator = LogicalOperator.Union;
            topLevel.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;



            topLevel.timePeriod = new TimePeriod(topLevel, ref lastId);
            topLevel.timePeriod.logicalOperator = LogicalOperator.Intersection;
            topLevel.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            topLevel.timePeriod.equalityOperator = EqualityOperator.LessThanOrEqualTo;
            topLevel.timePeriod.offset = 24;
            topLevel.timePeriod.timeType = TimeType.Months;
            topLevel.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            topLevel.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotEnd;
            topLevel.timePeriod.type = PrineVex.EnumTypes.Type.CQM;

            lvl1 = new DataCondition(topLevel, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, lvl1);
            lvl1.logicalOperator = LogicalOperator.Union;
            lvl1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1087");


            lvl1 = new DataCondition(topLevel, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, lvl1);
            lvl1.logicalOperator = LogicalOperator.Union;
            lvl1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1086");

            lvl1 = new DataCondition(topLevel, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, lvl1);
            lvl1.logicalOperator = LogicalOperator.Union;
            lvl1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1010");


            lvl1 = new DataCondition(topLevel, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, lvl1);
            lvl1.logicalOperator = LogicalOperator.Union;
            lvl1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1084");

            return topLevel;
        }



        /// <summary>
        /// Declared private and new, so it hides the inherited method of the same name. Only calls
        /// made inside this class, such as the one in initLogic_denominatorExclusion, reach it.
        /// Code in the base class that calls the name still runs the inherited version.
        /// </summary>
        private new DataCondition palliativeCareInTheMeasurementPeriod(object parent, ref long lastId)
        {
            DataCondition topLevel = null;
            DataCondition lvl1 = null;

            topLevel = new DataCondition(parent, null, ref lastId);
            topLevel.logicalOperator = LogicalOperator.Union;
            // The node carries one time window, Inside the range that starts at the target end.
            // Unlike the other windows in this file, no logical operator is assigned to it here.
            topLevel.timePeriod = new TimePeriod(topLevel, ref lastId);
            topLevel.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            topLevel.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Inside;
            topLevel.timePeriod.type = PrineVex.EnumTypes.Type.CQM;

            // FunctionalAssessmentOfChronicIllnessTherapyPalliativeCareQuestionnaire
            lvl1 = new DataCondition(topLevel, EnumTypes_CQM.DataType.AssessmentPerformed, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, lvl1);
            lvl1.logicalOperator = LogicalOperator.Union;
            lvl1.entryType = EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed;
            lvl1.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>() { 
            new CodeRange(new Code("71007-9", "Functional Assessment of Chronic Illness Therapy - Palliative Care Questionnaire (FACIT-Pal)", null, "2.16.840.1.113883.6.1", "LOINC", "2.16.840.1.113883.3.600.1.462")) });

            // palliativeCareEncounter
            lvl1 = new DataCondition(topLevel, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, lvl1);
            lvl1.logicalOperator = LogicalOperator.Union;
            lvl1.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            lvl1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1090");

            // palliativeCareIntervention
            lvl1 = new DataCondition(topLevel, EnumTypes_CQM.DataType.InterventionPerformed, ref lastId);
            ValneVo.Add<Logic>(ref topLevel.subColl.list, lvl1);
            lvl1.logicalOperator = LogicalOperator.Union;
            lvl1.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
            lvl1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.198.12.1135");


            // Returns the detached node. initLogic_denominatorExclusion adds it to lvl2 and sets
            // it to Union.
            return topLevel;
        }
    }
}
