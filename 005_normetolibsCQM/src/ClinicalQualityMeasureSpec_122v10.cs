/*
 * Builds and caches the version 10 logic tree for measure CMS122 on top of the version 9 spec it
 * derives from. getMeasureSpec creates one shared instance under a lock, runs initLogic on it
 * once, and then hands every caller the result of TemplateClone on that instance. The lastId
 * counter is passed by reference through every construction and clone call, so each of them can
 * update the caller's counter. The overrides replace the base versions of the value-set version,
 * the version number, the embedded spec XML, the encounter value sets of the initial population
 * and the denominator-exclusion tree. That tree is made of DataCondition, AgeTarget, TimePeriod
 * and DataMatch nodes, each given its parent in the constructor and appended to the parent's
 * subColl list through ValneVo.Add.
 */
using System.Collections.Generic;
using normeto.opti.utilities;
using PrineVex;

namespace normeto.libs.CQM
{
    /// <summary>
    /// Declares only what changes for version 10; initLogic, TemplateClone and
    /// getCodeRangeCollFromSqlite come from ClinicalQualityMeasureSpec_122v9 or its ancestors, and
    /// virtual dispatch makes any call to the overridden methods below reach these versions.
    /// </summary>
    public class ClinicalQualityMeasureSpec_122v10 : ClinicalQualityMeasureSpec_122v9
    {
        // Singleton
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test, made while holding measureSpec_lockObj, stops a thread that was
            // waiting on the lock from building a second instance after the first thread finished.
            if (measureSpec_isInit == false)
            {
                lock (measureSpec_lockObj)
                {
                    if (measureSpec_isInit == false)
                    {
                        // The instance is stored before initLogic runs, but readers outside the
                        // lock only use it once measureSpec_isInit is true.
                        measureSpec = new ClinicalQualityMeasureSpec_122v10();
                        // Only the first successful call passes lastId into initLogic; later calls
                        // hand it only to TemplateClone.
                        measureSpec.initLogic(ref lastId);
                        // Set last, so if initLogic throws the flag stays false and the next call
                        // starts again with a new instance.
                        measureSpec_isInit = true;
                    }
                }
            }
            // Callers get what TemplateClone returns for the cached instance, never measureSpec
            // itself, and lastId goes along so the clone works from the caller's counter.
            return measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// Private static fields belong to the declaring class alone, so this flag, lock and
        /// instance serve only the version 10 spec and share nothing with same-named fields an
        /// ancestor may declare.
        /// </summary>
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Private and readonly, so no code outside this class can take this lock or swap the
        /// object between the two checks.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// Null until the first getMeasureSpec call completes the build.
        /// </summary>
        private static ClinicalQualityMeasureSpec_122v10 measureSpec = null;


        //---------------------------------------------------------------
        protected override ValueSet.Version getValueSetVersion()
        {
            // The integer 6 is cast straight to ValueSet.Version; C# allows this cast whether or
            // not the enum names a member with that value.
            return (ValueSet.Version)6;
        }

        protected override int getVersion()
        {
            // Version number that this subclass reports in place of the base class value.
            return 10;
        }

        protected override string getSpecXmlStr()
        {
            // Reads the spec XML from the generated resource class; because CMS122v10 is a
            // property name, renaming or removing the resource breaks compilation here.
            return Files1.Properties.Resources.CMS122v10;
        }

        //---------------------------------------------------------------
        protected override void initLogic_initialPopulation_encounterSub(DataCondition parentDataCond, ref long lastId)
        {
            // Adds six sibling conditions under parentDataCond, one per value set, each holding
            // the code range collection that getCodeRangeCollFromSqlite returns for its OID and
            // each marked OR. The two locals are reused by every block, and each block fetches its
            // collection before building its node, so adding or removing a value set means copying
            // or deleting one whole block.
            CodeRangeCollection codeRangeColl = null;
            DataCondition dataCond = null;

            //----------------------------
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            // The second argument, which is a data type in the other calls in this file, is null
            // here, so the node is set apart only by its code range collection.
            dataCond = new DataCondition(parentDataCond, null, ref lastId);
            dataCond.logicalOperator = EnumTypes.LogicalOperator.OR;
            dataCond.CodeRangeColl = codeRangeColl;
            // ValneVo.Add takes the list by ref, which lets it assign a new list to the field
            // itself; pass the field, not a copy held in a local.
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond);

            //----------------------------
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
            dataCond = new DataCondition(parentDataCond, null, ref lastId);
            dataCond.logicalOperator = EnumTypes.LogicalOperator.OR;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond);

            //----------------------------
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
            dataCond = new DataCondition(parentDataCond, null, ref lastId);
            dataCond.logicalOperator = EnumTypes.LogicalOperator.OR;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond);

            //----------------------------
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
            dataCond = new DataCondition(parentDataCond, null, ref lastId);
            dataCond.logicalOperator = EnumTypes.LogicalOperator.OR;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond);

            //----------------------------
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
            dataCond = new DataCondition(parentDataCond, null, ref lastId);
            dataCond.logicalOperator = EnumTypes.LogicalOperator.OR;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond);

            //----------------------------
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1080");
            dataCond = new DataCondition(parentDataCond, null, ref lastId);
            dataCond.logicalOperator = EnumTypes.LogicalOperator.OR;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond);
        }

        //---------------------------------------------------------------
        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            // Builds the whole denominator-exclusion tree, registers its root in dataConditionList
            // and returns that root. The root is marked OR and has three branches: an encounter
            // branch with a lower age bound, a branch with an age range and two AND-marked groups,
            // and a branch of intervention conditions sharing one time period. The locals trunk,
            // branch, leaf and subLeaf are reused at each depth, so each one always points at the
            // node most recently built at that level; statements that follow a reassignment work
            // on the new node.
            DataCondition trunk = null;
            DataCondition branch = null;
            DataCondition leaf = null;
            DataCondition subLeaf = null;
            DataCondition fromEncounter = null;
            DataCondition codeLeaf = null;

            TimePeriod timePeriod = null;
            AgeTarget ageTarget = null;

            // Rebuilt once for each fromEncounter group; within this method it is used only as the
            // source for the TemplateClone calls in the code-leaf blocks.
            DataMatch dataMatch = null;


            //---------------------------------------------------------------
            trunk = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorExclusion, null, ref lastId);
            // InsertIntoSortedList places the trunk by the CompareCqmPortionType comparer instead
            // of appending it, so the list stays in portion order no matter when this method runs.
            ValneVo.InsertIntoSortedList(ref dataConditionList, trunk, DataCondition.CompareCqmPortionType());
            trunk.logicalOperator = EnumTypes.LogicalOperator.OR;
            // The collection must exist before add is called on it; the single entry attaches a
            // MIPS-standard override naming its own value set OID to the trunk.
            trunk.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            trunk.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            //---------------------------------------------------------------
            branch = new DataCondition(trunk, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref trunk.subColl.list, branch);
            branch.logicalOperator = EnumTypes.LogicalOperator.OR;
            branch.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            branch.ageTarget = new AgeTarget(branch, ref lastId);
            branch.ageTarget.logicalOperator = EnumTypes.LogicalOperator.AND;
            branch.ageTarget.equalityOperator = EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
            // With GreaterThanOrEqualTo and yearValue 65, an age of 65 or 70 meets the bound and
            // 64 does not.
            branch.ageTarget.yearValue = 65;

            // The age target's time period is an AND-marked container; the two sub-periods added
            // next are marked OR.
            branch.ageTarget.timePeriod = new TimePeriod(branch.ageTarget, ref lastId);
            branch.ageTarget.timePeriod.logicalOperator = EnumTypes.LogicalOperator.AND;

            // First sub-period: After with EqualTo, anchored at PivotStart on
            // TargetStartToWholeTargetRange.
            timePeriod = new TimePeriod(branch.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref branch.ageTarget.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = EnumTypes.LogicalOperator.OR;
            timePeriod.pivotRange = EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            timePeriod.pivotDirection = EnumTypes.PivotDirection.After;
            timePeriod.equalityOperator = EnumTypes.EqualityOperator.EqualTo;
            timePeriod.targetPivot = EnumTypes.TargetPivot.PivotStart;
            timePeriod.type = EnumTypes.Type.UseOperator;

            // Second sub-period: the same range and pivot but Near, with no equality operator set.
            timePeriod = new TimePeriod(branch.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref branch.ageTarget.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = EnumTypes.LogicalOperator.OR;
            timePeriod.pivotRange = EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            timePeriod.pivotDirection = EnumTypes.PivotDirection.Near;
            timePeriod.targetPivot = EnumTypes.TargetPivot.PivotStart;
            timePeriod.type = EnumTypes.Type.UseOperator;


            //--------------------
            leaf = new DataCondition(branch, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref branch.subColl.list, leaf);

            leaf.logicalOperator = EnumTypes.LogicalOperator.OR;
            leaf.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;

            leaf.timePeriod = new TimePeriod(leaf, ref lastId);
            leaf.timePeriod.pivotRange = EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            leaf.timePeriod.pivotDirection = EnumTypes.PivotDirection.Before;
            leaf.timePeriod.type = EnumTypes.Type.UseOperator;
            // The TimeSpan arguments are days, hours, minutes, seconds and milliseconds, so this
            // is 90 whole days.
            leaf.cumulativeTime = new System.TimeSpan(90, 0, 0, 0, 0);

            // Code-only children: no data type, just a value set each, both marked OR under the
            // encounter leaf.
            subLeaf = new DataCondition(leaf, null, ref lastId);
            ValneVo.Add<Logic>(ref leaf.subColl.list, subLeaf);
            subLeaf.logicalOperator = EnumTypes.LogicalOperator.OR;
            subLeaf.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");

            subLeaf = new DataCondition(leaf, null, ref lastId);
            ValneVo.Add<Logic>(ref leaf.subColl.list, subLeaf);
            subLeaf.logicalOperator = EnumTypes.LogicalOperator.OR;
            subLeaf.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");

            //----------------
            leaf = new DataCondition(branch, null, ref lastId);
            ValneVo.Add<Logic>(ref branch.subColl.list, leaf);
            leaf.logicalOperator = EnumTypes.LogicalOperator.OR;

            leaf.timePeriod = new TimePeriod(leaf, ref lastId);
            leaf.timePeriod.pivotRange = EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            leaf.timePeriod.pivotDirection = EnumTypes.PivotDirection.Before;
            leaf.timePeriod.type = EnumTypes.Type.UseOperator;

            subLeaf = new DataCondition(leaf, EnumTypes_CQM.DataType.AssessmentPerformed, ref lastId);
            ValneVo.Add<Logic>(ref leaf.subColl.list, subLeaf);
            subLeaf.logicalOperator = EnumTypes.LogicalOperator.OR;
            subLeaf.entryType = EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed;

            // The assessment codes are built inline instead of read through
            // getCodeRangeCollFromSqlite: a single LOINC code, 71007-9, with its display name, a
            // null third argument, the code system OID labelled LOINC and a further OID as the
            // last argument.
            subLeaf.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>(new CodeRange[]{
        new CodeRange( new Code("71007-9", 
                                 "Functional Assessment of Chronic Illness Therapy - Palliative Care Questionnaire (FACIT-Pal)",
                                 null,  "2.16.840.1.113883.6.1", "LOINC", "2.16.840.1.113883.3.600.1.462"))}));
            //--------------------------------------------------------------------
            subLeaf = new DataCondition(leaf, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref leaf.subColl.list, subLeaf);
            subLeaf.logicalOperator = EnumTypes.LogicalOperator.OR;
            subLeaf.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            subLeaf.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1090");

            subLeaf = new DataCondition(leaf, EnumTypes_CQM.DataType.InterventionPerformed, ref lastId);
            ValneVo.Add<Logic>(ref leaf.subColl.list, subLeaf);
            subLeaf.logicalOperator = EnumTypes.LogicalOperator.OR;
            subLeaf.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
            subLeaf.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.198.12.1135");

            //---------------------------------------------------------------
            branch = new DataCondition(trunk, null, ref lastId);
            ValneVo.Add<Logic>(ref trunk.subColl.list, branch);
            branch.logicalOperator = EnumTypes.LogicalOperator.OR;
            // branch.ageTarget is only an AND-marked container; the real bounds are its two child
            // age targets, 65 or more and 80 or less. An age of 72 meets both, 64 fails the lower
            // bound and 81 fails the upper one.
            branch.ageTarget = new AgeTarget(branch, ref lastId);
            branch.ageTarget.logicalOperator = EnumTypes.LogicalOperator.AND;

            ageTarget = new AgeTarget(branch.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref branch.ageTarget.subColl.list, ageTarget);
            ageTarget.logicalOperator = EnumTypes.LogicalOperator.AND;
            ageTarget.equalityOperator = EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
            ageTarget.yearValue = 65;

            // The lower bound repeats the first branch's pattern of a container time period with
            // two OR sub-periods, one After with EqualTo and one Near.
            ageTarget.timePeriod = new TimePeriod(ageTarget, ref lastId);
            ageTarget.timePeriod.logicalOperator = EnumTypes.LogicalOperator.AND;

            timePeriod = new TimePeriod(ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref ageTarget.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = EnumTypes.LogicalOperator.OR;
            timePeriod.pivotRange = EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            timePeriod.pivotDirection = EnumTypes.PivotDirection.After;
            timePeriod.equalityOperator = EnumTypes.EqualityOperator.EqualTo;
            timePeriod.targetPivot = EnumTypes.TargetPivot.PivotStart;
            timePeriod.type = EnumTypes.Type.UseOperator;

            timePeriod = new TimePeriod(ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref ageTarget.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = EnumTypes.LogicalOperator.OR;
            timePeriod.pivotRange = EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            timePeriod.pivotDirection = EnumTypes.PivotDirection.Near;
            timePeriod.targetPivot = EnumTypes.TargetPivot.PivotStart;
            timePeriod.type = EnumTypes.Type.UseOperator;


            ageTarget = new AgeTarget(branch.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref branch.ageTarget.subColl.list, ageTarget);
            ageTarget.logicalOperator = EnumTypes.LogicalOperator.AND;
            ageTarget.equalityOperator = EnumTypes.EqualityOperator.LessThanOrEqualTo;
            ageTarget.yearValue = 80;

            // The upper bound puts Near at PivotStart directly on the age target's own time period
            // and adds no sub-periods.
            ageTarget.timePeriod = new TimePeriod(ageTarget, ref lastId);
            ageTarget.timePeriod.logicalOperator = EnumTypes.LogicalOperator.AND;
            ageTarget.timePeriod.pivotRange = EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            ageTarget.timePeriod.pivotDirection = EnumTypes.PivotDirection.Near;
            ageTarget.timePeriod.targetPivot = EnumTypes.TargetPivot.PivotStart;
            ageTarget.timePeriod.type = EnumTypes.Type.UseOperator;


            //--------------------------------------------------------------------
            leaf = new DataCondition(branch, null, ref lastId);
            ValneVo.Add<Logic>(ref branch.subColl.list, leaf);
            leaf.logicalOperator = EnumTypes.LogicalOperator.AND;

            DataCondition deviceOrder = new DataCondition(leaf, EnumTypes_CQM.DataType.DeviceOrder, ref lastId);
            ValneVo.Add<Logic>(ref leaf.subColl.list, deviceOrder);
            deviceOrder.logicalOperator = EnumTypes.LogicalOperator.OR;
            deviceOrder.entryType = EnumTypes_CQM.QrdaCat1EntryType.DeviceOrder;
            // Device order and device applied below read the same value set OID and differ only in
            // data type, entry type and time-period settings.
            deviceOrder.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.118.12.1300");
            // Unlike its siblings, this time period sets no pivotRange, so it keeps whatever value
            // the TimePeriod constructor gives it.
            deviceOrder.timePeriod = new TimePeriod(deviceOrder, ref lastId);
            deviceOrder.timePeriod.pivotDirection = EnumTypes.PivotDirection.Before;
            deviceOrder.timePeriod.type = EnumTypes.Type.UseOperator;

            DataCondition deviceApplied = new DataCondition(leaf, EnumTypes_CQM.DataType.DeviceApplied, ref lastId);
            ValneVo.Add<Logic>(ref leaf.subColl.list, deviceApplied);
            deviceApplied.logicalOperator = EnumTypes.LogicalOperator.OR;
            deviceApplied.entryType = EnumTypes_CQM.QrdaCat1EntryType.DeviceApplied;
            deviceApplied.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.118.12.1300");
            deviceApplied.timePeriod = new TimePeriod(deviceApplied, ref lastId);
            deviceApplied.timePeriod.pivotRange = EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            deviceApplied.timePeriod.pivotDirection = EnumTypes.PivotDirection.Before;
            deviceApplied.timePeriod.type = EnumTypes.Type.UseOperator;

            DataCondition diagnosis = new DataCondition(leaf, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            ValneVo.Add<Logic>(ref leaf.subColl.list, diagnosis);
            diagnosis.logicalOperator = EnumTypes.LogicalOperator.OR;
            diagnosis.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive;
            // entrySubType Value appears on this diagnosis, on the symptom below and on the code
            // triggers of the data-match templates.
            diagnosis.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;
            diagnosis.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.113.12.1074");
            diagnosis.timePeriod = new TimePeriod(diagnosis, ref lastId);
            diagnosis.timePeriod.pivotRange = EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            diagnosis.timePeriod.pivotDirection = EnumTypes.PivotDirection.Before;
            diagnosis.timePeriod.type = EnumTypes.Type.UseOperator;

            DataCondition encounterPerformed = new DataCondition(leaf, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref leaf.subColl.list, encounterPerformed);
            encounterPerformed.logicalOperator = EnumTypes.LogicalOperator.OR;
            encounterPerformed.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            encounterPerformed.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1088");
            encounterPerformed.timePeriod = new TimePeriod(encounterPerformed, ref lastId);
            encounterPerformed.timePeriod.pivotRange = EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            encounterPerformed.timePeriod.pivotDirection = EnumTypes.PivotDirection.Before;
            encounterPerformed.timePeriod.type = EnumTypes.Type.UseOperator;

            DataCondition symptom = new DataCondition(leaf, EnumTypes_CQM.DataType.Symptom, ref lastId);
            ValneVo.Add<Logic>(ref leaf.subColl.list, symptom);
            symptom.logicalOperator = EnumTypes.LogicalOperator.OR;
            symptom.entryType = EnumTypes_CQM.QrdaCat1EntryType.Symptom;
            symptom.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;
            symptom.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.113.12.1075");
            symptom.timePeriod = new TimePeriod(symptom, ref lastId);
            symptom.timePeriod.pivotRange = EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            symptom.timePeriod.pivotDirection = EnumTypes.PivotDirection.Before;
            symptom.timePeriod.type = EnumTypes.Type.UseOperator;

            //---------------------------------------------------------------

            leaf = new DataCondition(branch, null, ref lastId);
            ValneVo.Add<Logic>(ref branch.subColl.list, leaf);
            leaf.logicalOperator = EnumTypes.LogicalOperator.AND;

            subLeaf = new DataCondition(leaf, null, ref lastId);
            ValneVo.Add<Logic>(ref leaf.subColl.list, subLeaf);
            subLeaf.logicalOperator = EnumTypes.LogicalOperator.OR;

            fromEncounter = new DataCondition(subLeaf, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref subLeaf.subColl.list, fromEncounter);
            fromEncounter.logicalOperator = EnumTypes.LogicalOperator.AND;
            fromEncounter.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            // Set to 2 on this fromEncounter only; the second fromEncounter below leaves
            // requiredMatchingCount unset.
            fromEncounter.requiredMatchingCount = 2;

            fromEncounter.timePeriod = new TimePeriod(fromEncounter, ref lastId);
            fromEncounter.timePeriod.logicalOperator = EnumTypes.LogicalOperator.AND;
            fromEncounter.timePeriod.pivotRange = EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            fromEncounter.timePeriod.equalityOperator = EnumTypes.EqualityOperator.EqualTo;
            // Offset 24 with TimeType Days, EqualTo and After, anchored at TargetPivot.Encounter
            // on TargetStartToWholeTargetRange; the code-leaf blocks clone this same time period
            // for their snapshots.
            fromEncounter.timePeriod.offset = 24;
            fromEncounter.timePeriod.timeType = EnumTypes.TimeType.Days;
            fromEncounter.timePeriod.pivotDirection = EnumTypes.PivotDirection.After;
            fromEncounter.timePeriod.targetPivot = EnumTypes.TargetPivot.Encounter;
            fromEncounter.timePeriod.type = EnumTypes.Type.UseOperator;

            //////////////////////
            dataMatch = new DataMatch(fromEncounter, ref lastId);
            dataMatch.logicalOperator = EnumTypes.LogicalOperator.AND;
            dataMatch.addMatchingToTargetDataWrap = true; // add matching stuff to the targetDataWrapColl
            dataMatch.codeTrigger = new DataCondition(fromEncounter.codeMatch, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            dataMatch.codeTrigger.logicalOperator = EnumTypes.LogicalOperator.AND;
            dataMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dataMatch.codeTrigger.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;
            dataMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.110.12.1082");
            dataMatch.codeTrigger.timePeriod = new TimePeriod(fromEncounter, ref lastId);
            dataMatch.codeTrigger.timePeriod.logicalOperator = EnumTypes.LogicalOperator.AND;
            dataMatch.codeTrigger.timePeriod.pivotRange = EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            dataMatch.codeTrigger.timePeriod.pivotDirection = EnumTypes.PivotDirection.Before;
            dataMatch.codeTrigger.timePeriod.type = EnumTypes.Type.UseRangeOperator;

            {
                // Each braced block builds one code leaf under fromEncounter with its own value
                // set and wires a private code match; the braces scope leafDataCond so every block
                // can reuse the name.
                codeLeaf = new DataCondition(fromEncounter, EnumTypes_CQM.DataType.Encounter, ref lastId);
                ValneVo.Add<Logic>(ref fromEncounter.subColl.list, codeLeaf);
                codeLeaf.logicalOperator = EnumTypes.LogicalOperator.OR;
                codeLeaf.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1087");

                // The snapshot is cloned with a null parent before codeMatch is assigned, so the
                // match set on the next line cannot be part of it.
                DataCondition leafDataCond = (DataCondition)codeLeaf.TemplateClone(null, ref lastId);
                // Clones the shared template with codeLeaf as parent, so the assignments that
                // follow change this leaf's clone and not dataMatch.
                codeLeaf.codeMatch = (DataMatch)dataMatch.TemplateClone(codeLeaf, ref lastId);
                // These three assignments reach through the clone made on the previous line, so
                // they must stay after it: the trigger's time period points at the snapshot, the
                // snapshot is parented to the clone's time period, and it gets its own copy of
                // fromEncounter's 24-day time period.
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond = leafDataCond;
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond.parent = codeLeaf.codeMatch.timePeriod;
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)fromEncounter.timePeriod.TemplateClone(codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);
            }
            {
                // Same wiring as the first code leaf, for a second value set under the same
                // fromEncounter.
                codeLeaf = new DataCondition(fromEncounter, EnumTypes_CQM.DataType.Encounter, ref lastId);
                ValneVo.Add<Logic>(ref fromEncounter.subColl.list, codeLeaf);
                codeLeaf.logicalOperator = EnumTypes.LogicalOperator.OR;
                codeLeaf.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1086");

                DataCondition leafDataCond = (DataCondition)codeLeaf.TemplateClone(null, ref lastId);
                codeLeaf.codeMatch = (DataMatch)dataMatch.TemplateClone(codeLeaf, ref lastId);
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond = leafDataCond;
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond.parent = codeLeaf.codeMatch.timePeriod;
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)fromEncounter.timePeriod.TemplateClone(codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);
            }

            {
                // Same wiring again for a third value set.
                codeLeaf = new DataCondition(fromEncounter, EnumTypes_CQM.DataType.Encounter, ref lastId);
                ValneVo.Add<Logic>(ref fromEncounter.subColl.list, codeLeaf);
                codeLeaf.logicalOperator = EnumTypes.LogicalOperator.OR;
                codeLeaf.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1010");

                DataCondition leafDataCond = (DataCondition)codeLeaf.TemplateClone(null, ref lastId);
                codeLeaf.codeMatch = (DataMatch)dataMatch.TemplateClone(codeLeaf, ref lastId);
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond = leafDataCond;
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond.parent = codeLeaf.codeMatch.timePeriod;
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)fromEncounter.timePeriod.TemplateClone(codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);
            }

            {
                // Fourth and last code leaf of this fromEncounter, wired the same way.
                codeLeaf = new DataCondition(fromEncounter, EnumTypes_CQM.DataType.Encounter, ref lastId);
                ValneVo.Add<Logic>(ref fromEncounter.subColl.list, codeLeaf);
                codeLeaf.logicalOperator = EnumTypes.LogicalOperator.OR;
                codeLeaf.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1084");

                DataCondition leafDataCond = (DataCondition)codeLeaf.TemplateClone(null, ref lastId);
                codeLeaf.codeMatch = (DataMatch)dataMatch.TemplateClone(codeLeaf, ref lastId);
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond = leafDataCond;
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond.parent = codeLeaf.codeMatch.timePeriod;
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)fromEncounter.timePeriod.TemplateClone(codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);
            }
            //-----------------------
            subLeaf = new DataCondition(leaf, null, ref lastId);
            ValneVo.Add<Logic>(ref leaf.subColl.list, subLeaf);
            subLeaf.logicalOperator = EnumTypes.LogicalOperator.OR;

            // Second fromEncounter: the same 24-day time period but no requiredMatchingCount, and
            // a single code leaf.
            fromEncounter = new DataCondition(subLeaf, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref subLeaf.subColl.list, fromEncounter);
            fromEncounter.logicalOperator = EnumTypes.LogicalOperator.AND;
            fromEncounter.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;

            fromEncounter.timePeriod = new TimePeriod(fromEncounter, ref lastId);
            fromEncounter.timePeriod.logicalOperator = EnumTypes.LogicalOperator.AND;
            fromEncounter.timePeriod.pivotRange = EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            fromEncounter.timePeriod.equalityOperator = EnumTypes.EqualityOperator.EqualTo;
            fromEncounter.timePeriod.offset = 24;
            fromEncounter.timePeriod.timeType = EnumTypes.TimeType.Days;
            fromEncounter.timePeriod.pivotDirection = EnumTypes.PivotDirection.After;
            fromEncounter.timePeriod.targetPivot = EnumTypes.TargetPivot.Encounter;
            fromEncounter.timePeriod.type = EnumTypes.Type.UseOperator;

            // A fresh template is built because the previous one was constructed for the first
            // fromEncounter; its settings are otherwise the same as the first template's.
            dataMatch = new DataMatch(fromEncounter, ref lastId);
            dataMatch.logicalOperator = EnumTypes.LogicalOperator.AND;
            dataMatch.addMatchingToTargetDataWrap = true; // add matching stuff to the targetDataWrapColl
            dataMatch.codeTrigger = new DataCondition(fromEncounter.codeMatch, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            dataMatch.codeTrigger.logicalOperator = EnumTypes.LogicalOperator.AND;
            dataMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dataMatch.codeTrigger.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;
            dataMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.110.12.1082");
            dataMatch.codeTrigger.timePeriod = new TimePeriod(fromEncounter, ref lastId);
            dataMatch.codeTrigger.timePeriod.logicalOperator = EnumTypes.LogicalOperator.AND;
            dataMatch.codeTrigger.timePeriod.pivotRange = EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            dataMatch.codeTrigger.timePeriod.pivotDirection = EnumTypes.PivotDirection.Before;
            dataMatch.codeTrigger.timePeriod.type = EnumTypes.Type.UseRangeOperator;

            {
                // The only code leaf of the second fromEncounter, wired like the four above.
                codeLeaf = new DataCondition(fromEncounter, EnumTypes_CQM.DataType.Encounter, ref lastId);
                ValneVo.Add<Logic>(ref fromEncounter.subColl.list, codeLeaf);
                codeLeaf.logicalOperator = EnumTypes.LogicalOperator.OR;
                codeLeaf.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1083");

                DataCondition leafDataCond = (DataCondition)codeLeaf.TemplateClone(null, ref lastId);
                codeLeaf.codeMatch = (DataMatch)dataMatch.TemplateClone(codeLeaf, ref lastId);
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond = leafDataCond;
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond.parent = codeLeaf.codeMatch.timePeriod;
                codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)fromEncounter.timePeriod.TemplateClone(codeLeaf.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);
            }

            //-----------------------
            DataCondition medications = new DataCondition(leaf, null, ref lastId);
            medications.dataTypeArr = new EnumTypes_CQM.DataType[2] { EnumTypes_CQM.DataType.MedicationActive, EnumTypes_CQM.DataType.MedicationOrder };
            ValneVo.Add<Logic>(ref leaf.subColl.list, medications);
            medications.logicalOperator = EnumTypes.LogicalOperator.OR;
            medications.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationActive;
            medications.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.196.12.1510");
            // This time period is a container; the two sub-periods added to its subColl list are
            // each marked OR.
            medications.timePeriod = new TimePeriod(medications, ref lastId);
            // First sub-period: EqualTo with offset 12 and TimeType Days, Before, anchored at
            // PivotStart on TargetEndToWholeTargetRange.
            TimePeriod arg12p = new TimePeriod(medications.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref medications.timePeriod.subColl.list, arg12p);
            arg12p.logicalOperator = EnumTypes.LogicalOperator.OR; //First TimePeriod
            arg12p.pivotRange = EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            arg12p.pivotDirection = EnumTypes.PivotDirection.Before;
            arg12p.equalityOperator = EnumTypes.EqualityOperator.EqualTo;
            arg12p.offset = 12;
            arg12p.timeType = EnumTypes.TimeType.Days;
            arg12p.targetPivot = EnumTypes.TargetPivot.PivotStart;
            arg12p.type = EnumTypes.Type.UseOperator;
            // Second sub-period: Before on TargetEndToWholeTargetRange with no offset or equality
            // operator set.
            TimePeriod timePeriodLasttwelveMonths = new TimePeriod(medications.timePeriod, ref lastId); //Second TimePeriod
            ValneVo.Add<Logic>(ref medications.timePeriod.subColl.list, timePeriodLasttwelveMonths);
            timePeriodLasttwelveMonths.logicalOperator = EnumTypes.LogicalOperator.OR;
            timePeriodLasttwelveMonths.pivotRange = EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            timePeriodLasttwelveMonths.pivotDirection = EnumTypes.PivotDirection.Before;
            timePeriodLasttwelveMonths.type = EnumTypes.Type.UseOperator;

            //---------------------------------------------------------------
            branch = new DataCondition(trunk, null, ref lastId);
            ValneVo.Add<Logic>(ref trunk.subColl.list, branch);
            branch.logicalOperator = EnumTypes.LogicalOperator.OR;
            branch.timePeriod = new TimePeriod(branch, ref lastId);
            branch.timePeriod.pivotRange = EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            branch.timePeriod.pivotDirection = EnumTypes.PivotDirection.Before;
            branch.timePeriod.type = EnumTypes.Type.UseOperator;

            // Each leaf sets its data type through the constructor and its entry type through its
            // own field.
            leaf = new DataCondition(branch, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
            ValneVo.Add<Logic>(ref branch.subColl.list, leaf);
            leaf.logicalOperator = EnumTypes.LogicalOperator.OR;
            leaf.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            leaf.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.353");

            leaf = new DataCondition(branch, EnumTypes_CQM.DataType.InterventionPerformed, ref lastId);
            ValneVo.Add<Logic>(ref branch.subColl.list, leaf);
            leaf.logicalOperator = EnumTypes.LogicalOperator.OR;
            leaf.entryType = EnumTypes_CQM.QrdaCat1EntryType.ProcedurePerformed;
            leaf.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1002");

            // The trunk is already in dataConditionList from the sorted insert above; the return
            // gives the caller the same node.
            return trunk;
        }
    }
}
