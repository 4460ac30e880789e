/*
 * Builds the version 10 logic tree for one quality measure, reusing the 165v9 spec as its base and
 * overriding the value-set year, version number, spec text, the initial-population encounter
 * branch, the numerator, the denominator exclusion and several exclusion helper builders. Each
 * tree node is a DataCondition, TimePeriod, AgeTarget or DataMatch created with its parent and
 * then added to that parent's sub-list; a helper builder creates its node with the given parent
 * but leaves adding it to the caller. A single instance is built once under a lock through
 * initLogic, and every caller receives a TemplateClone of it. lastId is passed by reference into
 * every node constructor and clone call, so whatever those calls do to it carries across the whole
 * build and back to the caller.
 */
using System.Collections.Generic;
using normeto.libs;
using normeto.opti.utilities;
using static normeto.libs.CQM.EnumTypes_CQM;


namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    public class ClinicalQualityMeasureSpec_165v10 : ClinicalQualityMeasureSpec_165v9
    {
        #region factory method
        /// <summary>
        /// Becomes true only after the shared instance is fully built, so the unlocked check in
        /// getMeasureSpec can skip the lock on every later call.
        /// </summary>
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Lock object used only to serialise the one-time build of the shared instance.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// Master copy of the spec tree; it is never handed out directly, only cloned.
        /// </summary>
        private static ClinicalQualityMeasureSpec_165v10 measureSpec = null;
        /// <summary>
        /// Returns a fresh clone of the shared spec tree and builds that tree on first use. On the
        /// first call, lastId passes through initLogic and then through TemplateClone; on later
        /// calls it goes only through TemplateClone. Callers therefore get separate copies and may
        /// change them without touching the master.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            // Fast path: once the instance is built, no lock is taken.
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    // Checked again inside the lock because another thread may have finished the
                    // build while this one waited, and building twice would replace the master
                    // tree.
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_165v10();
                        measureSpec.initLogic(ref lastId);
                        // Set only after initLogic returns, so the flag does not turn true while
                        // the tree is half built.
                        measureSpec_isInit = true;
                    }
                }
            }

            // The clone, not the master, is returned, so edits made by the caller stay out of the
            // shared tree.
            return measureSpec.TemplateClone(ref lastId);
        }
        #endregion


        /// <summary>
        /// Selects the 2022 value-set edition for this version's code lookups.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2022;
        }

        /// <summary>
        /// Version number reported by this spec; the base class is 165v9.
        /// </summary>
        protected override int getVersion()
        {
            return 10;
        }

        /// <summary>
        /// Returns the embedded resource text kept for this version of the measure.
        /// </summary>
        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS165v10;
        }

        /// <summary>
        /// Fills a parent condition supplied by the base class with seven encounter alternatives.
        /// Each child has no DataType, is marked OR, and takes its codes from one value set read
        /// through getCodeRangeCollFromSqlite. A record therefore matches this branch if it matches
        /// any one of the seven code sets.
        /// </summary>
        protected override void initLogic_initialPopulation_encounterPerformed_sub(DataCondition parentDataCond, ref long lastId)
        {
            DataCondition tmpDataCond = null;
            #region encounter / performed
            // Every block has the same shape; to add or drop an encounter type, copy or remove one
            // block of four lines.
            tmpDataCond = new DataCondition(parentDataCond, null, ref lastId);
            tmpDataCond.logicalOperator = LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, tmpDataCond);

            tmpDataCond = new DataCondition(parentDataCond, null, ref lastId);
            tmpDataCond.logicalOperator = LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, tmpDataCond);

            tmpDataCond = new DataCondition(parentDataCond, null, ref lastId);
            tmpDataCond.logicalOperator = LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, tmpDataCond);

            tmpDataCond = new DataCondition(parentDataCond, null, ref lastId);
            tmpDataCond.logicalOperator = LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, tmpDataCond);

            tmpDataCond = new DataCondition(parentDataCond, null, ref lastId);
            tmpDataCond.logicalOperator = LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, tmpDataCond);

            tmpDataCond = new DataCondition(parentDataCond, null, ref lastId);
            tmpDataCond.logicalOperator = LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1080");
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, tmpDataCond);

            tmpDataCond = new DataCondition(parentDataCond, null, ref lastId);
            tmpDataCond.logicalOperator = LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1089");
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, tmpDataCond);

            #endregion
        }

        /// <summary>
        /// Builds the numerator as an AND of two conditions: a most recent diastolic reading below
        /// 90 and a most recent systolic reading below 140. Both comparisons are strict, so 89 and
        /// 139 pass while 90 and 140 fail. Each reading must start during the period, must not end
        /// during a matching encounter, and the systolic reading is also tied to a copy of the
        /// finished diastolic condition. The node is inserted into dataConditionList and returned.
        /// </summary>
        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            // Thresholds used with EqualityOperator.LessThan further down; change them here to
            // move both cut-offs.
            var diastolicV = 90;
            var systolicV = 140;

            DataCondition cqmPortionDataCond = null;
            DataCondition dataCond = null;
            DataCondition encounterData = null;
            TimePeriod tmpTimePeriod = null;

            // The portion node is inserted into dataConditionList through the portion-type
            // comparer rather than appended, and only then filled. This works because the list
            // holds a reference to the same object.
            cqmPortionDataCond = new DataCondition(this, MeasurePortion.Numerator, null, ref lastId);
            // Set cqmPortionDataCond
            ValneVo.InsertIntoSortedList(ref dataConditionList, cqmPortionDataCond, DataCondition.CompareCqmPortionType());
            cqmPortionDataCond.logicalOperator = LogicalOperator.AND;
            // Each node that carries the MIPS override gets its own new collection, so no two
            // nodes share one.
            cqmPortionDataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            cqmPortionDataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // encounterData has no parent and is never added to any list. It serves only as a
            // template that is cloned wherever a reading is tested against an encounter.
            encounterData = new DataCondition(null, DataType.Encounter, ref lastId);
            encounterData.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            encounterData.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            encounterData.logicalOperator = LogicalOperator.AND;
            // The template encounter must start during the pivot range (EQ_Range, During, Start).
            encounterData.timePeriod = new TimePeriod(encounterData, ref lastId);
            encounterData.timePeriod.logicalOperator = LogicalOperator.AND;
            encounterData.timePeriod.pivotRange = PivotRange.EQ_Range;
            encounterData.timePeriod.pivotDirection = PivotDirection.During;
            encounterData.timePeriod.type = Type.Start;

            // 1 or 2
            dataCond = new DataCondition(encounterData, null, ref lastId);
            // The two ORed code sets are added to the template before any clone of it is taken, so
            // every clone carries both alternatives.
            ValneVo.Add<Logic>(ref encounterData.subColl.list, dataCond);

            // The operator is set after the child is added; the order does not matter because the
            // list holds the object itself.
            dataCond.logicalOperator = LogicalOperator.OR;
            dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.666.5.307");

            dataCond = new DataCondition(encounterData, null, ref lastId);
            ValneVo.Add<Logic>(ref encounterData.subColl.list, dataCond);

            dataCond.logicalOperator = LogicalOperator.OR;
            dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1010");

            // end of 1 or 2


            dataCond = new DataCondition(cqmPortionDataCond, DataType.DiastolicBloodPressure, ref lastId);
            // Diastolic child of the numerator; with the AND on the portion, it must hold together
            // with the systolic child.
            ValneVo.Add<Logic>(ref cqmPortionDataCond.subColl.list, dataCond);
            // Set dataCond
            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.entryType = QrdaCat1EntryType.PhysicalExamPerformed;
            // MostRecent with LessThan means only the latest matching reading is compared with 90.
            // An older lower reading does not count if the latest is 90 or more.
            dataCond.occurrance = Occurrance.MostRecent;
            dataCond.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>() { new CodeRange(new Code("8462-4", "Diastolic blood pressure", null, "2.16.840.1.113883.6.1", "LOINC", "2.16.840.1.113883.3.526.3.1033")) });
            dataCond.valueCondition = new ValueCondition(dataCond, ref lastId);
            dataCond.valueCondition.logicalOperator = LogicalOperator.AND;
            // Strict comparison: a diastolic of 90 fails and 89 passes.
            dataCond.valueCondition.equalityOperator = EqualityOperator.LessThan;
            dataCond.valueCondition.targetValue = diastolicV;

            // This container period holds two sub-periods: an AND rule that the reading starts
            // during the range, and a NOT rule against the encounter clone.
            dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);

            tmpTimePeriod = new TimePeriod(dataCond.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.timePeriod.subColl.list, tmpTimePeriod);
            tmpTimePeriod.logicalOperator = LogicalOperator.AND;
            tmpTimePeriod.pivotRange = PivotRange.EQ_Range;
            tmpTimePeriod.pivotDirection = PivotDirection.During;
            tmpTimePeriod.type = Type.Start;

            // NOT sub-period: the reading's end must not fall during an encounter that matches the
            // template.
            tmpTimePeriod = new TimePeriod(dataCond.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.timePeriod.subColl.list, tmpTimePeriod);
            tmpTimePeriod.logicalOperator = LogicalOperator.NOT;
            tmpTimePeriod.pivotRange = PivotRange.EQ_Range;
            tmpTimePeriod.pivotDirection = PivotDirection.During;
            tmpTimePeriod.type = Type.End;
            // The clone gets tmpTimePeriod as its parent, so each use of the template is a
            // separate subtree and not a shared node.
            tmpTimePeriod.dataCond = (DataCondition)encounterData.TemplateClone(tmpTimePeriod, ref lastId);

            // Keeps the finished diastolic node so the systolic branch can clone it. The clone
            // below is taken after the diastolic timing, including its NOT encounter rule, has
            // been built.
            DataCondition diastolicDataCond = dataCond;

            // Systolic
            dataCond = new DataCondition(cqmPortionDataCond, DataType.SystolicBloodPressure, ref lastId);
            // Systolic child, built like the diastolic one except for the extra sub-period that
            // ties it to the diastolic condition.
            ValneVo.Add<Logic>(ref cqmPortionDataCond.subColl.list, dataCond);

            // Set dataCond
            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.entryType = QrdaCat1EntryType.PhysicalExamPerformed;
            dataCond.occurrance = Occurrance.MostRecent;
            dataCond.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>() { new CodeRange(new Code("8480-6", "Systolic blood pressure", null, "2.16.840.1.113883.6.1", "LOINC", "2.16.840.1.113883.3.526.3.1032")) });
            dataCond.valueCondition = new ValueCondition(dataCond, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.valueCondition.logicalOperator = LogicalOperator.AND;
            dataCond.valueCondition.equalityOperator = EqualityOperator.LessThan;
            dataCond.valueCondition.targetValue = systolicV;

            dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);

            tmpTimePeriod = new TimePeriod(dataCond.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.timePeriod.subColl.list, tmpTimePeriod);
            tmpTimePeriod.logicalOperator = LogicalOperator.AND;
            tmpTimePeriod.pivotRange = PivotRange.EQ_Range;
            tmpTimePeriod.pivotDirection = PivotDirection.During;
            tmpTimePeriod.type = Type.Start;

            // Extra AND sub-period only the systolic branch has: its end is compared (EQ_Range,
            // During) with a clone of the complete diastolic condition.
            tmpTimePeriod = new TimePeriod(dataCond.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.timePeriod.subColl.list, tmpTimePeriod);
            tmpTimePeriod.logicalOperator = LogicalOperator.AND;
            tmpTimePeriod.pivotRange = PivotRange.EQ_Range;
            tmpTimePeriod.pivotDirection = PivotDirection.During;
            tmpTimePeriod.type = Type.End;
            // The clone copies the whole diastolic subtree, including its value test below 90 and
            // its own encounter exclusion.
            tmpTimePeriod.dataCond = (DataCondition)diastolicDataCond.TemplateClone(tmpTimePeriod, ref lastId);

            tmpTimePeriod = new TimePeriod(dataCond.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.timePeriod.subColl.list, tmpTimePeriod);
            // Same NOT rule as for diastolic: the systolic reading must not end during a matching
            // encounter.
            tmpTimePeriod.logicalOperator = LogicalOperator.NOT;
            tmpTimePeriod.pivotRange = PivotRange.EQ_Range;
            tmpTimePeriod.pivotDirection = PivotDirection.During;
            tmpTimePeriod.type = Type.End;
            // A fresh clone of encounterData with this period as parent; the earlier clone under
            // the diastolic branch is not reused.
            tmpTimePeriod.dataCond = (DataCondition)encounterData.TemplateClone(tmpTimePeriod, ref lastId);
            return cqmPortionDataCond;
        }

        /// <summary>
        /// Builds the denominator exclusion as an OR of seven alternatives: hospice, pregnancy or
        /// renal diagnosis, end-stage renal procedures, end-stage renal encounter, age 65 or over
        /// in long-term care, advanced illness and frailty, and palliative care. Any one of them
        /// removes the patient. The portion node is inserted into dataConditionList and returned.
        /// </summary>
        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            DataCondition dataCond = null;
            DataCondition dataCond_sub = null;
            TimePeriod tmpTimePeriod = null;


            // Same pattern as the numerator: the node is sorted into dataConditionList first and
            // filled afterwards.
            DataCondition cqmPortionDataCond = new DataCondition(this, MeasurePortion.DenominatorExclusion, null, ref lastId);
            // Set cqmPortionDataCond
            ValneVo.InsertIntoSortedList(ref dataConditionList, cqmPortionDataCond, DataCondition.CompareCqmPortionType());
            // OR at the portion level, so one matching child is enough for exclusion.
            cqmPortionDataCond.logicalOperator = LogicalOperator.OR;
            cqmPortionDataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            cqmPortionDataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));


            // Each helper returns a node already pointed at its parent but not yet in the list, so
            // the caller adds it. The caller then sets OR, overriding whatever operator the helper
            // chose.
            dataCond_sub = hasHospice(cqmPortionDataCond, ref lastId);
            ValneVo.Add<Logic>(ref cqmPortionDataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;

            // This helper is called without a parent argument, unlike the others, and its result
            // is still added to the portion's list here.
            dataCond_sub = pregnancyOrRenalDiagnosis_dataCondition(ref lastId);
            ValneVo.Add<Logic>(ref cqmPortionDataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;

            dataCond_sub = endStageRenalDiseaseProcedures(cqmPortionDataCond, ref lastId);
            ValneVo.Add<Logic>(ref cqmPortionDataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;

            dataCond_sub = endStageRenalDiseaseEncounter(cqmPortionDataCond, ref lastId);
            ValneVo.Add<Logic>(ref cqmPortionDataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;

            #region Age 65 or Over in Long Term Care

            // Grouping node for the long-term-care exclusion; its two children are ANDed, so both
            // the age test and the long-term-care test must hold.
            dataCond = new DataCondition(cqmPortionDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref cqmPortionDataCond.subColl.list, dataCond);
            dataCond.logicalOperator = LogicalOperator.OR;

            dataCond_sub = new DataCondition(dataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.AND;
            // Age 65 or over. The age target's period has two ORed sub-periods, Before the pivot
            // start with LessThanOrEqualTo and At the pivot start. Either relation satisfies it.
            dataCond_sub.ageTarget = new AgeTarget(dataCond_sub, ref lastId);
            dataCond_sub.ageTarget.logicalOperator = LogicalOperator.AND;
            dataCond_sub.ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            dataCond_sub.ageTarget.yearValue = 65;
            dataCond_sub.ageTarget.timePeriod = new TimePeriod(dataCond_sub.ageTarget, ref lastId);
            dataCond_sub.ageTarget.timePeriod.logicalOperator = LogicalOperator.AND;
            // First alternative: LE_Range, Before, LessThanOrEqualTo, anchored at PivotStart with
            // type Start.
            tmpTimePeriod = new TimePeriod(dataCond_sub.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref dataCond_sub.ageTarget.timePeriod.subColl.list, tmpTimePeriod);
            tmpTimePeriod.logicalOperator = LogicalOperator.OR;
            tmpTimePeriod.pivotRange = PivotRange.LE_Range;
            tmpTimePeriod.pivotDirection = PivotDirection.Before;
            tmpTimePeriod.equalityOperator = EqualityOperator.LessThanOrEqualTo;
            tmpTimePeriod.targetPivot = TargetPivot.PivotStart;
            tmpTimePeriod.type = Type.Start;

            // Second alternative: At the pivot start; it has no equality operator of its own.
            tmpTimePeriod = new TimePeriod(dataCond_sub.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref dataCond_sub.ageTarget.timePeriod.subColl.list, tmpTimePeriod);
            tmpTimePeriod.logicalOperator = LogicalOperator.OR;
            tmpTimePeriod.pivotRange = PivotRange.LE_Range;
            tmpTimePeriod.pivotDirection = PivotDirection.At;
            tmpTimePeriod.targetPivot = TargetPivot.PivotStart;
            tmpTimePeriod.type = Type.Start;

            // The long-term-care condition is attached under the grouping node, not under the
            // portion, so it joins the age test with AND.
            dataCond_sub = spentInLongTermCareDuringMeasurementPeriod(dataCond, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.AND;
            #endregion

            // Overridden below in this class: it adds the 65-to-79 and 80-or-over branches.
            dataCond_sub = advancedIllnessAndFrailtyExclusionIncludingOverAge80(cqmPortionDataCond, ref lastId);
            ValneVo.Add<Logic>(ref cqmPortionDataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;

            // Builder defined in this class; a match on any of its three palliative care items is
            // enough.
            dataCond_sub = palliativeCareInTheMeasurementPeriod(cqmPortionDataCond, ref lastId);
            ValneVo.Add<Logic>(ref cqmPortionDataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;

            return cqmPortionDataCond;
        }


        /// <summary>
        /// Returns an OR of two age branches. Ages 65 to 79 need frailty AND at least one of three
        /// advanced-illness conditions. Age 80 or over needs frailty alone. For example, a patient
        /// of 79 with frailty but no advanced illness is not matched, while the same patient at 80
        /// is. The returned node is not added to its parent here.
        /// </summary>
        protected override DataCondition advancedIllnessAndFrailtyExclusionIncludingOverAge80(object parent, ref long lastId)
        {
            DataCondition dataCond = null;
            DataCondition dataCond_sub = null;
            DataCondition dataCond_sub1 = null;
            DataCondition dataCond_sub2 = null;
            TimePeriod tmpTimePeriod = null;
            AgeTarget tmpAgeTarget = null;

            // Description text is set here and read elsewhere.
            dataCond = new DataCondition(parent, null, ref lastId);
            dataCond.description = "Advanced Illness and Frailty Exclusion Including Over Age 80";
            dataCond.logicalOperator = LogicalOperator.OR;

            // Age 65 to under 80 with frailty and advanced illness
            dataCond_sub = new DataCondition(dataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            // This branch's age target is an AND container holding two age limits, at least 65 and
            // below 80.
            dataCond_sub.ageTarget = new AgeTarget(dataCond_sub, ref lastId);
            dataCond_sub.ageTarget.logicalOperator = LogicalOperator.AND;

            // Lower limit: 65 or over, using the same two ORed Before or At PivotStart
            // alternatives as the long-term-care age test.
            tmpAgeTarget = new AgeTarget(dataCond_sub.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref dataCond_sub.ageTarget.subColl.list, tmpAgeTarget);
            tmpAgeTarget.logicalOperator = LogicalOperator.AND;
            tmpAgeTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            tmpAgeTarget.yearValue = 65;
            tmpAgeTarget.timePeriod = new TimePeriod(tmpAgeTarget, ref lastId);
            tmpAgeTarget.timePeriod.logicalOperator = LogicalOperator.AND;
            tmpTimePeriod = new TimePeriod(tmpAgeTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref tmpAgeTarget.timePeriod.subColl.list, tmpTimePeriod);
            tmpTimePeriod.logicalOperator = LogicalOperator.OR;
            tmpTimePeriod.pivotRange = PivotRange.LE_Range;
            tmpTimePeriod.pivotDirection = PivotDirection.Before;
            tmpTimePeriod.equalityOperator = EqualityOperator.LessThanOrEqualTo;
            tmpTimePeriod.targetPivot = TargetPivot.PivotStart;
            tmpTimePeriod.type = Type.Start;

            tmpTimePeriod = new TimePeriod(tmpAgeTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref tmpAgeTarget.timePeriod.subColl.list, tmpTimePeriod);
            tmpTimePeriod.logicalOperator = LogicalOperator.OR;
            tmpTimePeriod.pivotRange = PivotRange.LE_Range;
            tmpTimePeriod.pivotDirection = PivotDirection.At;
            tmpTimePeriod.targetPivot = TargetPivot.PivotStart;
            tmpTimePeriod.type = Type.Start;

            // Upper limit: below 80. With strict LessThan, a patient aged exactly 80 fails this
            // branch and is left to the branch below.
            tmpAgeTarget = new AgeTarget(dataCond_sub.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref dataCond_sub.ageTarget.subColl.list, tmpAgeTarget);
            tmpAgeTarget.logicalOperator = LogicalOperator.AND;
            // Unlike the lower limit, this sub-period uses After with EqualTo at PivotStart. It is
            // a single alternative, not a pair.
            tmpAgeTarget.equalityOperator = EqualityOperator.LessThan;
            tmpAgeTarget.yearValue = 80;
            tmpAgeTarget.timePeriod = new TimePeriod(tmpAgeTarget, ref lastId);
            tmpAgeTarget.timePeriod.logicalOperator = LogicalOperator.AND;
            tmpTimePeriod = new TimePeriod(tmpAgeTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref tmpAgeTarget.timePeriod.subColl.list, tmpTimePeriod);
            tmpTimePeriod.logicalOperator = LogicalOperator.OR;
            tmpTimePeriod.pivotRange = PivotRange.LE_Range;
            tmpTimePeriod.pivotDirection = PivotDirection.After;
            tmpTimePeriod.equalityOperator = EqualityOperator.EqualTo;
            tmpTimePeriod.targetPivot = TargetPivot.PivotStart;
            tmpTimePeriod.type = Type.Start;

            // The frailty criteria are ANDed with the age range at the branch level.
            dataCond_sub1 = hasCriteriaIndicatingFrailty(dataCond_sub, ref lastId);
            ValneVo.Add<Logic>(ref dataCond_sub.subColl.list, dataCond_sub1);
            dataCond_sub1.logicalOperator = LogicalOperator.AND;

            // Grouping node for the advanced-illness alternatives; it is ANDed with frailty while
            // its own children are ORed.
            dataCond_sub1 = new DataCondition(dataCond_sub, null, ref lastId);
            ValneVo.Add<Logic>(ref dataCond_sub.subColl.list, dataCond_sub1);
            dataCond_sub1.logicalOperator = LogicalOperator.AND;

            // Three ORed alternatives: two outpatient encounters on different dates, an inpatient
            // encounter, or dementia medication.
            dataCond_sub2 = twoOutpatientEncountersWithAdvancedIllnessOnDifferentDatesOfService(dataCond_sub1, ref lastId);
            ValneVo.Add<Logic>(ref dataCond_sub1.subColl.list, dataCond_sub2);
            dataCond_sub2.logicalOperator = LogicalOperator.OR;

            dataCond_sub2 = inpatientEncountersWithAdvancedIllness(dataCond_sub1, ref lastId);
            ValneVo.Add<Logic>(ref dataCond_sub1.subColl.list, dataCond_sub2);
            dataCond_sub2.logicalOperator = LogicalOperator.OR;

            dataCond_sub2 = dementiaMedicationsInYearBeforeOrDuringMeasurementPeriod(dataCond_sub1, ref lastId);
            ValneVo.Add<Logic>(ref dataCond_sub1.subColl.list, dataCond_sub2);
            dataCond_sub2.logicalOperator = LogicalOperator.OR;

            // Age 80 or over with frailty
            dataCond_sub = new DataCondition(dataCond, null, ref lastId);
            // Second branch, ORed with the first; it has one age limit and frailty, with no
            // advanced-illness requirement.
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.ageTarget = new AgeTarget(dataCond_sub, ref lastId);
            dataCond_sub.ageTarget.logicalOperator = LogicalOperator.AND;

            // Age 80 or over, using the same two ORed Before or At PivotStart alternatives as the
            // 65 limit above.
            tmpAgeTarget = new AgeTarget(dataCond_sub.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref dataCond_sub.ageTarget.subColl.list, tmpAgeTarget);
            tmpAgeTarget.logicalOperator = LogicalOperator.AND;
            tmpAgeTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            tmpAgeTarget.yearValue = 80;
            tmpAgeTarget.timePeriod = new TimePeriod(tmpAgeTarget, ref lastId);
            tmpAgeTarget.timePeriod.logicalOperator = LogicalOperator.AND;
            tmpTimePeriod = new TimePeriod(tmpAgeTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref tmpAgeTarget.timePeriod.subColl.list, tmpTimePeriod);
            tmpTimePeriod.logicalOperator = LogicalOperator.OR;
            tmpTimePeriod.pivotRange = PivotRange.LE_Range;
            tmpTimePeriod.pivotDirection = PivotDirection.Before;
            tmpTimePeriod.equalityOperator = EqualityOperator.LessThanOrEqualTo;
            tmpTimePeriod.targetPivot = TargetPivot.PivotStart;
            tmpTimePeriod.type = Type.Start;

            tmpTimePeriod = new TimePeriod(tmpAgeTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref tmpAgeTarget.timePeriod.subColl.list, tmpTimePeriod);
            tmpTimePeriod.logicalOperator = LogicalOperator.OR;
            tmpTimePeriod.pivotRange = PivotRange.LE_Range;
            tmpTimePeriod.pivotDirection = PivotDirection.At;
            tmpTimePeriod.targetPivot = TargetPivot.PivotStart;
            tmpTimePeriod.type = Type.Start;

            // Frailty is the only other requirement in this branch.
            dataCond_sub1 = hasCriteriaIndicatingFrailty(dataCond_sub, ref lastId);
            ValneVo.Add<Logic>(ref dataCond_sub.subColl.list, dataCond_sub1);
            dataCond_sub1.logicalOperator = LogicalOperator.AND;

            return dataCond;
        }


        /// <summary>
        /// Builds two outpatient advanced-illness encounters that must be on different dates. It
        /// takes one encounter tree and links a second, separately built tree through a time period
        /// placed in logicList. The second tree comes from a new call rather than a clone, so it
        /// has its own nodes throughout.
        /// </summary>
        protected virtual DataCondition twoOutpatientEncountersWithAdvancedIllnessOnDifferentDatesOfService(object parent, ref long lastId)
        {
            DataCondition dataCond = null;
            TimePeriod tmpTimePeriod = null;

            // The helper's description is replaced here, so the node reports the two-encounter
            // wording.
            dataCond = outpatientEncountersWithAdvancedIllness(parent, ref lastId);
            dataCond.description = "Two Outpatient Encounters with Advanced Illness on Different Dates of Service";

            // This period goes into logicList through Add<object>, not into subColl or timePeriod,
            // so the first encounter keeps its own 24-month window.
            tmpTimePeriod = new TimePeriod(dataCond, ref lastId);
            ValneVo.Add<object>(ref dataCond.logicList, tmpTimePeriod);
            tmpTimePeriod.pivotRange = PivotRange.GE_Range;
            tmpTimePeriod.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            // Offset 1 in Days with GreaterThanOrEqualTo, After, and targetPivot_dayOf: the second
            // encounter is compared day by day against the first encounter's end, at least one day
            // apart.
            tmpTimePeriod.offset = 1;
            tmpTimePeriod.timeType = TimeType.Days;
            tmpTimePeriod.targetPivot_dayOf = true;
            tmpTimePeriod.pivotDirection = PivotDirection.After;
            tmpTimePeriod.targetPivot = TargetPivot.PivotEnd;
            tmpTimePeriod.type = Type.End;
            // The second encounter tree is built with this period as its parent.
            tmpTimePeriod.dataCond = outpatientEncountersWithAdvancedIllness(tmpTimePeriod, ref lastId);
            return dataCond;
        }

        /// <summary>
        /// Returns an OR over four outpatient encounter code sets. Each set must start within 24
        /// months before the pivot end and carries its own copy of a diagnosis match. The match
        /// requires a diagnosis from one value set whose end falls during an outpatient encounter.
        /// The four value sets are the same, in the same order, as in outpatientEncounters.
        /// </summary>
        protected override DataCondition outpatientEncountersWithAdvancedIllness(object parent, ref long lastId)
        {
            DataCondition dataCond = null;
            DataCondition dataCond_sub = null;


            DataMatch codeMatch = null;

            dataCond = new DataCondition(parent, DataType.Encounter, ref lastId);
            dataCond.description = "Outpatient Encounters with Advanced Illness";
            dataCond.logicalOperator = LogicalOperator.OR;
            dataCond.entryType = QrdaCat1EntryType.EncounterPerformed;
            // Window: the start is at most 24 months before the pivot end (LE_Range,
            // LessThanOrEqualTo, Before, PivotEnd).
            dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);
            dataCond.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond.timePeriod.pivotRange = PivotRange.LE_Range;
            dataCond.timePeriod.equalityOperator = EqualityOperator.LessThanOrEqualTo;
            dataCond.timePeriod.offset = 24;
            dataCond.timePeriod.timeType = TimeType.Months;
            dataCond.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond.timePeriod.targetPivot = TargetPivot.PivotEnd;
            dataCond.timePeriod.type = Type.Start;


            // Template match with no parent. It is built once, with its nested
            // outpatientEncounters tree, and then cloned once per encounter child.
            codeMatch = new DataMatch(null, ref lastId);
            codeMatch.logicalOperator = LogicalOperator.AND;
            codeMatch.addMatchingToTargetDataWrap = true;
            // Diagnosis trigger: entry type None with sub-type Value, codes from one value set.
            codeMatch.codeTrigger = new DataCondition(codeMatch, DataType.Diagnosis, ref lastId);
            codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            codeMatch.codeTrigger.entryType = QrdaCat1EntryType.None;
            codeMatch.codeTrigger.entrySubType = QrdaCat1SubEntryType.Value;
            codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.110.12.1082");

            codeMatch.codeTrigger.timePeriod = new TimePeriod(codeMatch.codeTrigger, ref lastId);
            codeMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.AND;
            codeMatch.codeTrigger.timePeriod.pivotRange = PivotRange.EQ_Range;
            codeMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.During;
            codeMatch.codeTrigger.timePeriod.type = Type.End;
            // The trigger's end must fall during one of the outpatient encounters; that tree has
            // its own 24-month window.
            codeMatch.codeTrigger.timePeriod.dataCond = outpatientEncounters(codeMatch.codeTrigger.timePeriod, ref lastId);



            // First of four encounter children; the only thing that differs between them is the
            // value set.
            dataCond_sub = new DataCondition(dataCond, DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1087");
            // Each child gets its own clone with itself as parent, so the four children never
            // share one DataMatch instance.
            dataCond_sub.codeMatch = (DataMatch)codeMatch.TemplateClone(dataCond_sub, ref lastId);

            dataCond_sub = new DataCondition(dataCond, DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1086");
            dataCond_sub.codeMatch = (DataMatch)codeMatch.TemplateClone(dataCond_sub, ref lastId);

            dataCond_sub = new DataCondition(dataCond, DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1010");
            dataCond_sub.codeMatch = (DataMatch)codeMatch.TemplateClone(dataCond_sub, ref lastId);

            dataCond_sub = new DataCondition(dataCond, DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1084");
            dataCond_sub.codeMatch = (DataMatch)codeMatch.TemplateClone(dataCond_sub, ref lastId);
            return dataCond;
        }


        /// <summary>
        /// Returns an OR over four outpatient encounter value sets, each starting within 24 months
        /// before the pivot end. This is the plain form, with no diagnosis match, used inside the
        /// match of outpatientEncountersWithAdvancedIllness.
        /// </summary>
        protected virtual DataCondition outpatientEncounters(object parent, ref long lastId)
        {
            DataCondition dataCond = null;
            DataCondition dataCond_sub = null;


            dataCond = new DataCondition(parent, DataType.Encounter, ref lastId);
            dataCond.description = "Outpatient Encounters";
            dataCond.logicalOperator = LogicalOperator.OR;
            dataCond.entryType = QrdaCat1EntryType.EncounterPerformed;

            // Same 24-month window as outpatientEncountersWithAdvancedIllness: LessThanOrEqualTo
            // 24 Months, Before PivotEnd.
            dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);
            dataCond.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond.timePeriod.pivotRange = PivotRange.LE_Range;
            dataCond.timePeriod.equalityOperator = EqualityOperator.LessThanOrEqualTo;
            dataCond.timePeriod.offset = 24;
            dataCond.timePeriod.timeType = TimeType.Months;
            dataCond.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond.timePeriod.targetPivot = TargetPivot.PivotEnd;
            dataCond.timePeriod.type = Type.Start;


            // Four ORed children, one per value set. Any one matching set satisfies the parent.
            dataCond_sub = new DataCondition(dataCond, DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1087");


            dataCond_sub = new DataCondition(dataCond, DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1086");


            dataCond_sub = new DataCondition(dataCond, DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1010");


            dataCond_sub = new DataCondition(dataCond, DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1084");

            return dataCond;
        }


        /// <summary>
        /// Returns a procedure condition that must start strictly before the pivot end. It has two
        /// ORed alternatives, kidney transplant and dialysis services, each from one value set. No
        /// offset is set, so only the Before, LessThan relation to the pivot end applies.
        /// </summary>
        protected override DataCondition endStageRenalDiseaseProcedures(object parent, ref long lastId)
        {
            DataCondition dataCond = null;
            DataCondition dataCond_sub = null;


            dataCond = new DataCondition(parent, DataType.Procedure, ref lastId);
            dataCond.description = "End Stage Renal Disease Procedures";
            dataCond.entryType = QrdaCat1EntryType.ProcedurePerformed;
            dataCond.logicalOperator = LogicalOperator.OR;
            // Strict LessThan: a procedure starting exactly at the pivot end is not counted.
            dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);
            dataCond.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond.timePeriod.pivotRange = PivotRange.LE_Range;
            dataCond.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond.timePeriod.equalityOperator = EqualityOperator.LessThan;
            dataCond.timePeriod.targetPivot = TargetPivot.PivotEnd;
            dataCond.timePeriod.type = Type.Start;


            // The children have no DataType of their own; DataType.Procedure and the entry type
            // are set on the parent.
            dataCond_sub = new DataCondition(dataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.description = "Kidney Transplant - Procedure Performed";
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1012");


            dataCond_sub = new DataCondition(dataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.description = "Dialysis Services - Procedure Performed";
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1013");
            return dataCond;
        }


        /// <summary>
        /// Returns an OR of three palliative care items: an assessment identified by one inline
        /// LOINC code, an encounter from a value set, and an intervention from a value set. The
        /// timing rule is set once on the parent, not on each child.
        /// </summary>
        protected virtual DataCondition palliativeCareInTheMeasurementPeriod(object parent, ref long lastId)
        {
            DataCondition dataCond = null;
            DataCondition dataCond_sub = null;

            dataCond = new DataCondition(parent, null, ref lastId);
            dataCond.description = "Palliative Care in the Measurement Period";
            dataCond.logicalOperator = LogicalOperator.OR;

            // Shared timing: the item's start must fall during the pivot range (EQ_Range, During,
            // Start).
            dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);
            dataCond.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond.timePeriod.pivotRange = PivotRange.EQ_Range;
            dataCond.timePeriod.pivotDirection = PivotDirection.During;
            dataCond.timePeriod.type = Type.Start;


            // This assessment uses a single inline code rather than a value-set lookup, so
            // getCodeRangeCollFromSqlite is not involved.
            dataCond_sub = new DataCondition(dataCond, DataType.AssessmentPerformed, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.description = "Functional Assessment of Chronic Illness Therapy, Palliative Care Questionnaire (FACIT-Pal) - Assessment Performed";
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.entryType = QrdaCat1EntryType.AssessmentPerformed;
            dataCond_sub.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>()
            { new CodeRange(new Code("71007-9", "Functional Assessment of Chronic Illness Therapy - Palliative Care Questionnaire (FACIT-Pal)", null, "2.16.840.1.113883.6.1", "LOINC", "2.16.840.1.113883.3.600.1.462"))});

            // Encounter alternative; its DataType and entry type are set on the child because the
            // parent has neither.
            dataCond_sub = new DataCondition(dataCond, DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.description = "Palliative Care Encounter - Encounter Performed";
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.entryType = QrdaCat1EntryType.EncounterPerformed;
            dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1090");


            // Intervention alternative, with its own DataType and entry type, and codes from one
            // value set.
            dataCond_sub = new DataCondition(dataCond, DataType.InterventionPerformed, ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond_sub);
            dataCond_sub.description = "Palliative Care Intervention - Intervention Performed";
            dataCond_sub.logicalOperator = LogicalOperator.OR;
            dataCond_sub.entryType = QrdaCat1EntryType.InterventionPerformed;
            dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.198.12.1135");
            return dataCond;
        }
    }
}
