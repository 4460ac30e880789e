/*
 * Builds, once per process, the criteria tree for version 8 of a blood-pressure measure spec, then
 * gives every caller its own clone of that tree. getMeasureSpec creates the shared instance under
 * a lock and runs the inherited initLogic. The overrides of initLogic_numerator and
 * initLogic_denominatorExclusion supply the numerator and exclusion trees, made of DataCondition,
 * TimePeriod, AgeTarget, ValueCondition and DataMatch nodes, with code sets fetched by OID through
 * getCodeRangeCollFromSqlite. Every constructor and TemplateClone call takes the same lastId by
 * reference, so the counter threads through the whole build in call order. The virtual helpers
 * each return a subtree that their caller attaches with ValneVo.Add, and several subtrees are
 * built once as templates and then copied into relative time periods.
 */
using System;
using System.Collections.Generic;
using normeto.libs;
using PrineVex;
using normeto.opti.utilities;
using VelteRix;
using normeto.libs.CQM;

namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    /// <summary>
    /// Extends the v7 spec and replaces its version number, value-set edition, spec XML, numerator
    /// and denominator exclusion logic. Every member not overridden here keeps its
    /// ClinicalQualityMeasureSpec_165v7 behaviour, including hasHospice,
    /// pregnancyOrRenalDiagnosis_dataCondition and the end-stage renal helpers called below.
    /// </summary>
    public class ClinicalQualityMeasureSpec_165v8 : ClinicalQualityMeasureSpec_165v7
    {
        /// <summary>
        /// Flag read by both checks in getMeasureSpec; it is set to true only after initLogic has
        /// returned on the shared instance.
        /// </summary>
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Lock object held while the shared template is created and initialised, so only one
        /// thread runs the construction.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// Shared, fully built template. Callers never receive it directly; getMeasureSpec hands
        /// out TemplateClone copies of it.
        /// </summary>
        private static ClinicalQualityMeasureSpec_165v8 measureSpec = null;

        /// <summary>
        /// Double-checked lazy creation. The first caller's lastId is consumed twice, first by
        /// initLogic while the template is built and then by the clone. Later callers only consume
        /// ids for their own clone. The return type is the base ClinicalQualityMeasureSpec, so
        /// callers are not tied to this version's class.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    // Second check inside the lock. A thread that waited while another thread
                    // built the template sees the flag set and skips a second build, which would
                    // otherwise replace measureSpec and consume ids again.
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_165v8();
                        measureSpec.initLogic(ref lastId);
                        // Set only after initLogic completes, so the outer unlocked check does not
                        // skip ahead to a template whose logic has not been built yet.
                        measureSpec_isInit = true;
                    }
                }
            }
            // Returns a per-caller TemplateClone rather than measureSpec itself, taking the ids
            // for the copy from the caller's lastId.
            return measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// Value-set edition this version of the spec is paired with.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2020;
        }

        /// <summary>
        /// Version number, matching the v8 suffix of the class.
        /// </summary>
        protected override int getVersion()
        {
            return 8;
        }

        /// <summary>
        /// Spec XML comes from the embedded resource CMS165v8 rather than from a file path.
        /// </summary>
        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS165v8;
        }

        /// <summary>
        /// Builds the numerator as an OR group with two children, a diastolic reading and a
        /// systolic reading. Each child carries a strict upper bound and a time period with several
        /// sub-periods. A detached encounter template is built first and copied into the AND_NOT
        /// sub-periods, and the finished diastolic condition is copied into one of the systolic
        /// sub-periods. The parent is registered in dataConditionList as soon as it is created.
        /// </summary>
        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            // Thresholds are compared with LessThan further down, so they are exclusive bounds. A
            // diastolic reading of 89 passes and 90 fails; a systolic reading of 139 passes and
            // 140 fails.
            int diastolicMax = 90;
            int systolicMax = 140;

            DataCondition parent = null;
            DataCondition sub_dataCond = null;
            TimePeriod sub_timePeriod = null;

            // The numerator root is owned by this spec. It is inserted into the sorted
            // dataConditionList using CompareCqmPortionType, so its position in the list depends
            // on its portion type, not on the order of insertion.
            parent = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref this.dataConditionList, parent, DataCondition.CompareCqmPortionType());
            // The diastolic and systolic children below are combined under this OR root.
            parent.logicalOperator = LogicalOperator.OR;

            // Each portion root and each blood-pressure condition in this method gets its own
            // collection holding the same MIPS value-set override OID.
            parent.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            parent.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // Encounter template built with a null parent and never added to any subColl. It is
            // used only as the source of the copies placed into the AND_NOT sub-periods of both
            // blood-pressure conditions, so each of those periods gets its own copy.
            DataCondition denominator = new DataCondition(null, EnumTypes_CQM.DataType.Encounter, ref lastId);
            denominator.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            denominator.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            denominator.logicalOperator = LogicalOperator.OR;
            // The template's own period is a Standard startAndEnd window with its direction
            // ignored, and its OR operator sits beside the two AND code-range children.
            denominator.timePeriod = new TimePeriod(denominator, ref lastId);
            denominator.timePeriod.logicalOperator = LogicalOperator.OR;
            denominator.timePeriod.pivotRange = PivotRange.startAndEnd;
            denominator.timePeriod.pivotDirection = PivotDirection.ignore;
            denominator.timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            // First of two AND children, each holding nothing but a code-range collection looked
            // up by OID. Together they define which encounters the template matches.
            sub_dataCond = new DataCondition(denominator, null, ref lastId);
            ValneVo.Add<Logic>(ref denominator.subColl.list, sub_dataCond);
            sub_dataCond.logicalOperator = LogicalOperator.AND;
            sub_dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.666.5.307");

            sub_dataCond = new DataCondition(denominator, null, ref lastId);
            ValneVo.Add<Logic>(ref denominator.subColl.list, sub_dataCond);
            sub_dataCond.logicalOperator = LogicalOperator.AND;
            sub_dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1085");



            // The diastolic child is attached to the numerator root. It is a
            // physical-exam-performed entry with occurrance A and a single fixed code instead of a
            // value-set lookup.
            DataCondition pressureDiastolic = new DataCondition(parent, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId);
            ValneVo.Add<Logic>(ref parent.subColl.list, pressureDiastolic);
            pressureDiastolic.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            pressureDiastolic.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            pressureDiastolic.logicalOperator = LogicalOperator.OR;
            pressureDiastolic.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
            pressureDiastolic.occurrance = Occurrance.A;

            // The single code is LOINC 8462-4. It is built inline as one CodeRange inside a
            // one-item list.
            pressureDiastolic.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>(new CodeRange[] {
                new CodeRange(
                    new Code("8462-4", "Diastolic blood pressure", null, "2.16.840.1.113883.6.1", "LOINC", "2.16.840.1.113883.3.526.3.1033")
                    )
            }));

            // The reading's value must be below diastolicMax, which is 90; equal values do not
            // match.
            pressureDiastolic.valueCondition = new ValueCondition(pressureDiastolic, ref lastId);
            pressureDiastolic.valueCondition.logicalOperator = LogicalOperator.OR;
            pressureDiastolic.valueCondition.equalityOperator = EqualityOperator.LessThan;
            pressureDiastolic.valueCondition.targetValue = diastolicMax;

            // Container period with no settings of its own. The rules live in the two sub-periods
            // added under its subColl.
            pressureDiastolic.timePeriod = new TimePeriod(pressureDiastolic, ref lastId);

            // Plain Standard window, startAndEnd with its direction ignored, combined with OR.
            sub_timePeriod = new TimePeriod(pressureDiastolic.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref pressureDiastolic.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.OR;
            sub_timePeriod.pivotRange = PivotRange.startAndEnd;
            sub_timePeriod.pivotDirection = PivotDirection.ignore;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            // Relative period marked AND_NOT. Its dataCond, set just below, is a copy of the
            // encounter template, so the reading is tested in negated form against a relation to
            // those encounters.
            sub_timePeriod = new TimePeriod(pressureDiastolic.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref pressureDiastolic.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.AND_NOT;
            sub_timePeriod.pivotRange = PivotRange.startAndEnd;
            sub_timePeriod.pivotDirection = PivotDirection.ignore;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Relative;

            // The copy is parented to this sub-period. The template itself stays detached, which
            // lets the systolic condition take its own copy later.
            sub_timePeriod.dataCond = (DataCondition)denominator.TemplateClone(sub_timePeriod, ref lastId);

            // The systolic child follows the diastolic pattern, but its time period has three
            // sub-periods instead of two. The extra sub-period links it to a copy of the diastolic
            // condition.
            DataCondition pressureSystolic = new DataCondition(parent, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId);
            ValneVo.Add<Logic>(ref parent.subColl.list, pressureSystolic);
            pressureSystolic.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            pressureSystolic.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            pressureSystolic.logicalOperator = LogicalOperator.OR;
            pressureSystolic.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
            pressureSystolic.occurrance = Occurrance.A;

            // The single inline code is LOINC 8480-6.
            pressureSystolic.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>(new CodeRange[] {
                new CodeRange(
                    new Code("8480-6", "Systolic blood pressure", null, "2.16.840.1.113883.6.1", "LOINC", "2.16.840.1.113883.3.526.3.1032")
                    )
            }));

            pressureSystolic.logicalOperator = LogicalOperator.OR;
            // The reading's value must be below systolicMax, which is 140; a reading of 140 does
            // not match.
            pressureSystolic.valueCondition = new ValueCondition(pressureSystolic, ref lastId);
            pressureSystolic.valueCondition.logicalOperator = LogicalOperator.OR;
            pressureSystolic.valueCondition.equalityOperator = EqualityOperator.LessThan;
            pressureSystolic.valueCondition.targetValue = systolicMax;

            pressureSystolic.timePeriod = new TimePeriod(pressureSystolic, ref lastId);

            // Plain Standard window, startAndEnd with its direction ignored, combined with OR.
            sub_timePeriod = new TimePeriod(pressureSystolic.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref pressureSystolic.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.OR;
            sub_timePeriod.pivotRange = PivotRange.startAndEnd;
            sub_timePeriod.pivotDirection = PivotDirection.ignore;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            // Relative OR sub-period whose dataCond is a copy of the diastolic condition. This
            // relates the systolic reading to a diastolic one.
            sub_timePeriod = new TimePeriod(pressureSystolic.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref pressureSystolic.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.OR;
            sub_timePeriod.pivotRange = PivotRange.startAndEnd;
            sub_timePeriod.pivotDirection = PivotDirection.ignore;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Relative;

            // pressureDiastolic is fully configured at this point, with its codes, value condition
            // and time periods. The copy is parented to this sub-period so it does not join the
            // numerator root's list.
            sub_timePeriod.dataCond = (DataCondition)pressureDiastolic.TemplateClone(sub_timePeriod, ref lastId);

            // Relative AND_NOT sub-period holding a second, independent copy of the encounter
            // template, in the same way as the diastolic side.
            sub_timePeriod = new TimePeriod(pressureSystolic.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref pressureSystolic.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.AND_NOT;
            sub_timePeriod.pivotRange = PivotRange.startAndEnd;
            sub_timePeriod.pivotDirection = PivotDirection.ignore;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Relative;

            sub_timePeriod.dataCond = (DataCondition)denominator.TemplateClone(sub_timePeriod, ref lastId);



            return parent;
        }

        /// <summary>
        /// Builds the denominator exclusion root as an AND-tagged group with six children. They
        /// are: hospice, the pregnancy or renal diagnosis condition, end-stage renal procedures,
        /// end-stage renal encounters, a group combining age 65 or older with long-term care, and
        /// the advanced illness and frailty condition. Each child is tagged AND after it is
        /// attached.
        /// </summary>
        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            DataCondition parent = null;
            DataCondition sub_dataCond = null;
            DataCondition sub_dataCond2 = null;
            DataCondition sub_dataCond3 = null;
            TimePeriod sub_timePeriod = null;

            // Like the numerator root, this root is placed into the sorted dataConditionList by
            // portion type.
            parent = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorExclusion, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref this.dataConditionList, parent, DataCondition.CompareCqmPortionType());
            parent.logicalOperator = LogicalOperator.AND;

            parent.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            parent.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // hasHospice builds its subtree with parent already set. The ValneVo.Add on the next
            // line is still needed to place it in parent.subColl.
            sub_dataCond = hasHospice(parent, ref lastId);

            ValneVo.Add<Logic>(ref parent.subColl.list, sub_dataCond);
            sub_dataCond.logicalOperator = LogicalOperator.AND;

            // pregnancyOrRenalDiagnosis_dataCondition takes no parent. Its result is copied with
            // TemplateClone onto parent, and only the copy is attached.
            sub_dataCond = (DataCondition)pregnancyOrRenalDiagnosis_dataCondition(ref lastId).TemplateClone(parent, ref lastId);
            ValneVo.Add<Logic>(ref parent.subColl.list, sub_dataCond);
            sub_dataCond.logicalOperator = LogicalOperator.AND;



            sub_dataCond = endStageRenalDiseaseProcedures(parent, ref lastId);
            ValneVo.Add<Logic>(ref parent.subColl.list, sub_dataCond);
            sub_dataCond.logicalOperator = LogicalOperator.AND;

            sub_dataCond = endStageRenalDiseaseEncounter(parent, ref lastId);
            ValneVo.Add<Logic>(ref parent.subColl.list, sub_dataCond);
            sub_dataCond.logicalOperator = LogicalOperator.AND;

            // Grouping node with no data type of its own. Its two OR-tagged children hold the age
            // condition and the long-term care condition.
            sub_dataCond2 = new DataCondition(parent, null, ref lastId);
            ValneVo.Add<Logic>(ref parent.subColl.list, sub_dataCond2);
            sub_dataCond2.logicalOperator = LogicalOperator.AND;

            sub_dataCond3 = new DataCondition(sub_dataCond2, null, ref lastId);
            ValneVo.Add<Logic>(ref sub_dataCond2.subColl.list, sub_dataCond3);
            sub_dataCond3.logicalOperator = LogicalOperator.OR;
            // Age condition with an inclusive threshold of 65: a patient aged 65 matches and one
            // aged 64 does not.
            sub_dataCond3.ageTarget = new AgeTarget(sub_dataCond3, ref lastId);
            sub_dataCond3.ageTarget.logicalOperator = LogicalOperator.OR;
            sub_dataCond3.ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            sub_dataCond3.ageTarget.yearValue = 65;
            // The age is checked against the measurement period through two AND sub-periods of
            // type TargetEndToWholeTargetRange. The first sub-period is Before with EqualTo; the
            // second has no direction.
            sub_dataCond3.ageTarget.timePeriod = new TimePeriod(sub_dataCond3.ageTarget, ref lastId);
            sub_dataCond3.ageTarget.timePeriod.logicalOperator = LogicalOperator.OR;

            sub_timePeriod = new TimePeriod(sub_dataCond3.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref sub_dataCond3.ageTarget.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.AND;
            sub_timePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
            sub_timePeriod.pivotDirection = PivotDirection.Before;
            sub_timePeriod.equalityOperator = EqualityOperator.EqualTo;
            sub_timePeriod.targetPivot = TargetPivot.measurementPeriod;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            sub_timePeriod = new TimePeriod(sub_dataCond3.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref sub_dataCond3.ageTarget.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.AND;
            sub_timePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
            sub_timePeriod.pivotDirection = PivotDirection.none;
            sub_timePeriod.targetPivot = TargetPivot.measurementPeriod;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            // Long-term care condition using the 90-day cumulative time set in
            // spentInLongTermCareDuringMeasurementPeriod, tagged OR beside the age condition.
            sub_dataCond3 = spentInLongTermCareDuringMeasurementPeriod(sub_dataCond2, ref lastId);
            ValneVo.Add<Logic>(ref sub_dataCond2.subColl.list, sub_dataCond3);
            sub_dataCond3.logicalOperator = LogicalOperator.OR;

            // The advanced illness and frailty subtree is attached last. It is built by a virtual
            // method, so a later version can replace it while keeping the rest of the exclusion
            // unchanged.
            sub_dataCond = advancedIllnessAndFrailtyExclusionIncludingOverAge80(parent, ref lastId);
            ValneVo.Add<Logic>(ref parent.subColl.list, sub_dataCond);
            sub_dataCond.logicalOperator = LogicalOperator.AND;

            return parent;
        }

        /// <summary>
        /// Reuses longTermCarePeriodsDuringMeasurementPeriod and adds only a cumulative time limit.
        /// A subclass that overrides the periods method therefore changes this condition as well.
        /// </summary>
        protected virtual DataCondition spentInLongTermCareDuringMeasurementPeriod(object parent, ref long lastId)
        {

            DataCondition answer = null;

            answer = longTermCarePeriodsDuringMeasurementPeriod(parent, ref lastId);
            // TimeSpan(90, 0, 0, 0) is 90 days with zero hours, minutes and seconds.
            answer.cumulativeTime = new TimeSpan(90, 0, 0, 0);

            return answer;
        }

        /// <summary>
        /// Builds a Procedure condition whose entry type is EncounterPerformed, with a Standard
        /// startAndEnd period. It has two AND children, each holding only a code-range set looked
        /// up by OID; their descriptions name the facility-care and nursing-visit sets. The node is
        /// returned unattached and the caller links it.
        /// </summary>
        protected virtual DataCondition longTermCarePeriodsDuringMeasurementPeriod(object parent, ref long lastId)
        {
            DataCondition answer = null;
            DataCondition subDataCond = null;

            answer = new DataCondition(parent, EnumTypes_CQM.DataType.Procedure, ref lastId);
            answer.description = "Long Term Care Periods During Measurement Period";
            answer.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            answer.timePeriod = new TimePeriod(answer, ref lastId);
            answer.timePeriod.logicalOperator = LogicalOperator.OR;
            answer.timePeriod.pivotRange = PivotRange.startAndEnd;
            answer.timePeriod.pivotDirection = PivotDirection.ignore;
            answer.timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            subDataCond = new DataCondition(answer, null, ref lastId);
            ValneVo.Add<Logic>(ref answer.subColl.list, subDataCond);
            subDataCond.description = "Care Services in Long-Term Residential Facility - Encounter Performed";
            subDataCond.logicalOperator = LogicalOperator.AND;
            subDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");

            subDataCond = new DataCondition(answer, null, ref lastId);
            ValneVo.Add<Logic>(ref answer.subColl.list, subDataCond);
            subDataCond.description = "Nursing Facility Visit - Encounter Performed";
            subDataCond.logicalOperator = LogicalOperator.AND;
            subDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");

            return answer;
        }

        /// <summary>
        /// Builds an OR group of five frailty indicators: device order, device applied, diagnosis,
        /// encounter and symptom. Each has its own data type, entry type, OID code set and Standard
        /// time period. It is called once for each age branch in
        /// advancedIllnessAndFrailtyExclusionIncludingOverAge80, so every call returns a fresh,
        /// separate subtree.
        /// </summary>
        protected virtual DataCondition hasCriteriaIndicatingFrailty(object parent, ref long lastId)
        {

            DataCondition answer = null;
            DataCondition sub_dataCond = null;

            answer = new DataCondition(parent, null, ref lastId);
            answer.description = "Has Criteria Indicating Frailty";
            answer.logicalOperator = LogicalOperator.OR;

            sub_dataCond = new DataCondition(answer, EnumTypes_CQM.DataType.DeviceOrder, ref lastId);
            ValneVo.Add<Logic>(ref answer.subColl.list, sub_dataCond);
            sub_dataCond.description = "Frailty Device - Device Order";
            sub_dataCond.logicalOperator = LogicalOperator.AND;
            sub_dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.DeviceOrder;
            // The device order and device applied children below use the same OID, so both draw
            // the same code set and differ only in data and entry type.
            sub_dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.118.12.1300");
            // This period sets only its operator, direction and type. The pivotRange is left as
            // constructed, unlike the four siblings below, which set startAndEnd.
            sub_dataCond.timePeriod = new TimePeriod(sub_dataCond, ref lastId);
            sub_dataCond.timePeriod.logicalOperator = LogicalOperator.OR;
            sub_dataCond.timePeriod.pivotDirection = PivotDirection.ignore;
            sub_dataCond.timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            sub_dataCond = new DataCondition(answer, EnumTypes_CQM.DataType.DeviceApplied, ref lastId);
            ValneVo.Add<Logic>(ref answer.subColl.list, sub_dataCond);
            sub_dataCond.description = "Frailty Device - Device Applied";
            sub_dataCond.logicalOperator = LogicalOperator.AND;
            sub_dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.DeviceApplied;
            sub_dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.118.12.1300");
            sub_dataCond.timePeriod = new TimePeriod(sub_dataCond, ref lastId);
            sub_dataCond.timePeriod.logicalOperator = LogicalOperator.OR;
            sub_dataCond.timePeriod.pivotRange = PivotRange.startAndEnd;
            sub_dataCond.timePeriod.pivotDirection = PivotDirection.ignore;
            sub_dataCond.timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            sub_dataCond = new DataCondition(answer, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            ValneVo.Add<Logic>(ref answer.subColl.list, sub_dataCond);
            sub_dataCond.description = "Frailty Diagnosis - Diagnosis";
            sub_dataCond.logicalOperator = LogicalOperator.AND;
            sub_dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive;
            // The diagnosis and symptom children set entrySubType to Value in addition to their
            // entry type.
            sub_dataCond.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;
            sub_dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.113.12.1074");
            sub_dataCond.timePeriod = new TimePeriod(sub_dataCond, ref lastId);
            sub_dataCond.timePeriod.logicalOperator = LogicalOperator.OR;
            sub_dataCond.timePeriod.pivotRange = PivotRange.startAndEnd;
            sub_dataCond.timePeriod.pivotDirection = PivotDirection.ignore;
            sub_dataCond.timePeriod.type = PrineVex.EnumTypes.Type.Standard;


            sub_dataCond = new DataCondition(answer, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref answer.subColl.list, sub_dataCond);
            sub_dataCond.description = "Frailty Encounter - Encounter Performed";
            sub_dataCond.logicalOperator = LogicalOperator.AND;
            sub_dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            sub_dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1088");
            sub_dataCond.timePeriod = new TimePeriod(sub_dataCond, ref lastId);
            sub_dataCond.timePeriod.logicalOperator = LogicalOperator.OR;
            sub_dataCond.timePeriod.pivotRange = PivotRange.startAndEnd;
            sub_dataCond.timePeriod.pivotDirection = PivotDirection.ignore;
            sub_dataCond.timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            sub_dataCond = new DataCondition(answer, EnumTypes_CQM.DataType.Symptom, ref lastId);
            ValneVo.Add<Logic>(ref answer.subColl.list, sub_dataCond);
            sub_dataCond.description = "Frailty Symptom - Symptom";
            sub_dataCond.logicalOperator = LogicalOperator.AND;
            sub_dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.Symptom;
            sub_dataCond.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;
            sub_dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.113.12.1075");
            sub_dataCond.timePeriod = new TimePeriod(sub_dataCond, ref lastId);
            sub_dataCond.timePeriod.logicalOperator = LogicalOperator.OR;
            sub_dataCond.timePeriod.pivotRange = PivotRange.startAndEnd;
            sub_dataCond.timePeriod.pivotDirection = PivotDirection.ignore;
            sub_dataCond.timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            return answer;
        }

        /// <summary>
        /// Builds an AND root with two age branches. The first branch covers ages from 66 to under
        /// 81. It requires frailty plus at least one of these: two outpatient encounters with
        /// advanced illness, an inpatient encounter with advanced illness, or dementia medication.
        /// The second branch covers age 80 or over and requires only frailty.
        /// </summary>
        protected virtual DataCondition advancedIllnessAndFrailtyExclusionIncludingOverAge80(object parent, ref long lastId)
        {

            DataCondition answer_dataCond = null;
            DataCondition sub_answer_dataCond = null;
            DataCondition sub_dataCond = null;
            DataCondition subsub_dataCond = null;
            TimePeriod sub_timePeriod = null;
            AgeTarget sub_ageTarget = null;

            answer_dataCond = new DataCondition(parent, null, ref lastId);
            answer_dataCond.description = "Advanced Illness and Frailty Exclusion Including Over Age 80";
            answer_dataCond.logicalOperator = LogicalOperator.AND;

            sub_answer_dataCond = new DataCondition(answer_dataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref answer_dataCond.subColl.list, sub_answer_dataCond);
            sub_answer_dataCond.logicalOperator = LogicalOperator.AND;

            // The branch's age test is an OR-tagged AgeTarget container. It has no threshold
            // itself, and its two bounds live in sub AgeTargets.
            sub_answer_dataCond.ageTarget = new AgeTarget(sub_answer_dataCond, ref lastId);
            sub_answer_dataCond.ageTarget.logicalOperator = LogicalOperator.OR;

            // Lower bound, inclusive: an age of 66 matches and 65 does not. Its sub-periods use
            // the same Before and no-direction pattern as the age-65 test in the exclusion root.
            sub_ageTarget = new AgeTarget(sub_answer_dataCond.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref sub_answer_dataCond.ageTarget.subColl.list, sub_ageTarget);
            sub_ageTarget.logicalOperator = LogicalOperator.OR;
            sub_ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            sub_ageTarget.yearValue = 66;
            sub_ageTarget.timePeriod = new TimePeriod(sub_ageTarget, ref lastId);
            sub_ageTarget.timePeriod.logicalOperator = LogicalOperator.OR;

            sub_timePeriod = new TimePeriod(sub_ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref sub_ageTarget.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.AND;
            sub_timePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
            sub_timePeriod.pivotDirection = PivotDirection.Before;
            sub_timePeriod.equalityOperator = EqualityOperator.EqualTo;
            sub_timePeriod.targetPivot = TargetPivot.measurementPeriod;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            sub_timePeriod = new TimePeriod(sub_ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref sub_ageTarget.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.AND;
            sub_timePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
            sub_timePeriod.pivotDirection = PivotDirection.none;
            sub_timePeriod.targetPivot = TargetPivot.measurementPeriod;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Standard;


            // Upper bound, exclusive: 80 is below 81 and matches, while 81 does not. Together with
            // the lower bound, an age of 75 satisfies both tests.
            sub_ageTarget = new AgeTarget(sub_answer_dataCond.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref sub_answer_dataCond.ageTarget.subColl.list, sub_ageTarget);
            sub_ageTarget.logicalOperator = LogicalOperator.OR;
            sub_ageTarget.equalityOperator = EqualityOperator.LessThan;
            sub_ageTarget.yearValue = 81;
            sub_ageTarget.timePeriod = new TimePeriod(sub_ageTarget, ref lastId);
            sub_ageTarget.timePeriod.logicalOperator = LogicalOperator.OR;

            sub_timePeriod = new TimePeriod(sub_ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref sub_ageTarget.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.AND;
            sub_timePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
            // Unlike the lower bound, this sub-period uses startsOrOccursWithin with its equality
            // ignored, tested against the measurement period.
            sub_timePeriod.pivotDirection = PivotDirection.startsOrOccursWithin;
            sub_timePeriod.equalityOperator = EqualityOperator.ignore;
            sub_timePeriod.targetPivot = TargetPivot.measurementPeriod;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Standard;



            // Frailty subtree for this branch, tagged OR, built by its own call to
            // hasCriteriaIndicatingFrailty.
            sub_dataCond = hasCriteriaIndicatingFrailty(sub_answer_dataCond, ref lastId);
            ValneVo.Add<Logic>(ref sub_answer_dataCond.subColl.list, sub_dataCond);
            sub_dataCond.logicalOperator = LogicalOperator.OR;

            // Grouping node for the three advanced-illness alternatives added below, each tagged
            // AND within it.
            sub_dataCond = new DataCondition(sub_answer_dataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref sub_answer_dataCond.subColl.list, sub_dataCond);
            sub_dataCond.logicalOperator = LogicalOperator.OR;

            subsub_dataCond = outpatientEncountersWithAdvancedIllness(sub_dataCond, ref lastId);
            ValneVo.Add<Logic>(ref sub_dataCond.subColl.list, subsub_dataCond);
            subsub_dataCond.logicalOperator = LogicalOperator.AND;
            // The outpatient alternative needs two matching items, so a single outpatient visit
            // with an advanced illness diagnosis gives a count of one, which is not enough. The
            // inpatient and dementia alternatives keep their default count.
            subsub_dataCond.requiredMatchingCount = 2;

            subsub_dataCond = inpatientEncountersWithAdvancedIllness(sub_dataCond, ref lastId);
            ValneVo.Add<Logic>(ref sub_dataCond.subColl.list, subsub_dataCond);
            subsub_dataCond.logicalOperator = LogicalOperator.AND;

            subsub_dataCond = dementiaMedicationsInYearBeforeOrDuringMeasurementPeriod(sub_dataCond, ref lastId);
            ValneVo.Add<Logic>(ref sub_dataCond.subColl.list, subsub_dataCond);
            subsub_dataCond.logicalOperator = LogicalOperator.AND;




            // Second age branch, built with the same container-and-sub-target pattern as the first
            // but with a single bound.
            sub_answer_dataCond = new DataCondition(answer_dataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref answer_dataCond.subColl.list, sub_answer_dataCond);
            sub_answer_dataCond.logicalOperator = LogicalOperator.AND;
            sub_answer_dataCond.ageTarget = new AgeTarget(sub_answer_dataCond, ref lastId);
            sub_answer_dataCond.ageTarget.logicalOperator = LogicalOperator.OR;

            sub_ageTarget = new AgeTarget(sub_answer_dataCond.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref sub_answer_dataCond.ageTarget.subColl.list, sub_ageTarget);
            sub_ageTarget.logicalOperator = LogicalOperator.OR;
            sub_ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            // Inclusive bound of 80. An 80-year-old can meet both this branch and the first
            // branch's age band of 66 to under 81.
            sub_ageTarget.yearValue = 80;
            sub_ageTarget.timePeriod = new TimePeriod(sub_ageTarget, ref lastId);
            sub_ageTarget.timePeriod.logicalOperator = LogicalOperator.OR;

            sub_timePeriod = new TimePeriod(sub_ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref sub_ageTarget.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.AND;
            sub_timePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
            sub_timePeriod.pivotDirection = PivotDirection.Before;
            sub_timePeriod.equalityOperator = EqualityOperator.EqualTo;
            sub_timePeriod.targetPivot = TargetPivot.measurementPeriod;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            sub_timePeriod = new TimePeriod(sub_ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref sub_ageTarget.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.AND;
            sub_timePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
            sub_timePeriod.pivotDirection = PivotDirection.none;
            sub_timePeriod.targetPivot = TargetPivot.measurementPeriod;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Standard;


            // A fresh frailty subtree is built here instead of reusing the one from the first
            // branch, because a node has only one parent.
            sub_dataCond = hasCriteriaIndicatingFrailty(sub_answer_dataCond, ref lastId);
            ValneVo.Add<Logic>(ref sub_answer_dataCond.subColl.list, sub_dataCond);
            sub_dataCond.logicalOperator = LogicalOperator.OR;

            return answer_dataCond;
        }

        /// <summary>
        /// Builds an Outpatient-with-advanced-illness condition. The root holds one Encounter node
        /// that carries a 24-month window, and under that node are four encounter kinds:
        /// outpatient, observation, ED and nonacute inpatient. Each kind gets its own copy of a
        /// diagnosis DataMatch, whose trigger points back to a copy of that same encounter kind and
        /// to a copy of the window.
        /// </summary>
        protected virtual DataCondition outpatientEncountersWithAdvancedIllness(object parent, ref long lastId)
        {
            DataCondition answer_dataCond = null;
            DataCondition sub_dataCond = null;
            DataCondition sub_dataCond0 = null;
            DataCondition subsub_dataCond = null;
            DataMatch sub_dataMatch = null;

            answer_dataCond = new DataCondition(parent, null, ref lastId);
            answer_dataCond.description = "Outpatient Encounters with Advanced Illness";
            answer_dataCond.logicalOperator = LogicalOperator.AND;

            sub_dataCond = new DataCondition(answer_dataCond, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref answer_dataCond.subColl.list, sub_dataCond);
            sub_dataCond.logicalOperator = LogicalOperator.OR;
            sub_dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            // Window of 24 months counted Before measurementPeriodEnd, using
            // TargetEndToWholeTargetRange with EqualTo. Each encounter kind's matched copy
            // receives a clone of this period.
            sub_dataCond.timePeriod = new TimePeriod(sub_dataCond, ref lastId);
            sub_dataCond.timePeriod.logicalOperator = LogicalOperator.OR;
            sub_dataCond.timePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
            sub_dataCond.timePeriod.equalityOperator = EqualityOperator.EqualTo;
            sub_dataCond.timePeriod.offset = 24;
            sub_dataCond.timePeriod.timeType = PrineVex.EnumTypes.TimeType.Months;
            sub_dataCond.timePeriod.pivotDirection = PivotDirection.Before;
            sub_dataCond.timePeriod.targetPivot = TargetPivot.measurementPeriodEnd;
            sub_dataCond.timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            // DataMatch template that is never attached. Only the TemplateClone copies assigned to
            // each encounter kind's codeMatch end up in the tree.
            sub_dataMatch = new DataMatch(sub_dataCond, ref lastId);
            sub_dataMatch.logicalOperator = LogicalOperator.OR;
            // addMatchingToTargetDataWrap is turned on in the template, so every clone made from
            // it has the flag set at the moment of cloning.
            sub_dataMatch.addMatchingToTargetDataWrap = true;

            // The trigger is an advanced illness Diagnosis with entryType None and subtype Value.
            // Its parent argument is sub_dataCond.codeMatch as it stands at this point, since this
            // template is never placed on sub_dataCond.
            sub_dataMatch.codeTrigger = new DataCondition(sub_dataCond.codeMatch, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            sub_dataMatch.codeTrigger.description = "Advanced Illness - Diagnosis";
            sub_dataMatch.codeTrigger.logicalOperator = LogicalOperator.OR;
            sub_dataMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            sub_dataMatch.codeTrigger.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;
            sub_dataMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.110.12.1082");
            // Relative startAndEnd period with its direction ignored. Each clone later gets its
            // dataCond replaced with a copy of the encounter it belongs to.
            sub_dataMatch.codeTrigger.timePeriod = new TimePeriod(sub_dataCond, ref lastId);
            sub_dataMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.OR;
            sub_dataMatch.codeTrigger.timePeriod.pivotRange = PivotRange.startAndEnd;
            sub_dataMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.ignore;
            sub_dataMatch.codeTrigger.timePeriod.type = PrineVex.EnumTypes.Type.Relative;

            // First encounter kind. The same five steps are repeated for each kind below: create
            // and attach the encounter, copy it, clone the match, point the trigger at the copy,
            // and give the copy the window.
            sub_dataCond0 = new DataCondition(sub_dataCond, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref sub_dataCond.subColl.list, sub_dataCond0);
            sub_dataCond0.description = "Outpatient - Encounter Performed";
            sub_dataCond0.logicalOperator = LogicalOperator.AND;
            sub_dataCond0.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1087");

            // Detached copy taken before codeMatch is assigned on the next line, so the trigger
            // does not contain its own match nested inside the encounter it points to.
            subsub_dataCond = (DataCondition)sub_dataCond0.TemplateClone(null, ref lastId);

            // Each encounter kind gets its own match clone, parented to that encounter.
            sub_dataCond0.codeMatch = (DataMatch)sub_dataMatch.TemplateClone(sub_dataCond0, ref lastId);
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond = subsub_dataCond;
            // Re-parents the encounter copy to the match's period, because the copy was made with
            // a null parent.
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond.parent = sub_dataCond0.codeMatch.timePeriod;
            // The copy receives its own clone of the 24-month window, parented to the copy, so the
            // trigger's encounter carries the same time limit as the outer node.
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)sub_dataCond.timePeriod.TemplateClone(sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);





            // Observation encounters, wired with the same copy, match and window steps as the
            // outpatient kind above.
            sub_dataCond0 = new DataCondition(sub_dataCond, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref sub_dataCond.subColl.list, sub_dataCond0);
            sub_dataCond0.description = "Observation - Encounter Performed";
            sub_dataCond0.logicalOperator = LogicalOperator.AND;
            sub_dataCond0.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1086");

            subsub_dataCond = (DataCondition)sub_dataCond0.TemplateClone(null, ref lastId);

            sub_dataCond0.codeMatch = (DataMatch)sub_dataMatch.TemplateClone(sub_dataCond0, ref lastId);
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond = subsub_dataCond;
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond.parent = sub_dataCond0.codeMatch.timePeriod;
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)sub_dataCond.timePeriod.TemplateClone(sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);

            // ED encounters, built in the same way. Their OID matches the second code set of the
            // numerator's encounter template.
            sub_dataCond0 = new DataCondition(sub_dataCond, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref sub_dataCond.subColl.list, sub_dataCond0);
            sub_dataCond0.description = "ED - Encounter Performed";
            sub_dataCond0.logicalOperator = LogicalOperator.AND;
            sub_dataCond0.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1085");

            subsub_dataCond = (DataCondition)sub_dataCond0.TemplateClone(null, ref lastId);

            sub_dataCond0.codeMatch = (DataMatch)sub_dataMatch.TemplateClone(sub_dataCond0, ref lastId);
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond = subsub_dataCond;
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond.parent = sub_dataCond0.codeMatch.timePeriod;
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)sub_dataCond.timePeriod.TemplateClone(sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);

            // Nonacute inpatient encounters, built in the same way.
            sub_dataCond0 = new DataCondition(sub_dataCond, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref sub_dataCond.subColl.list, sub_dataCond0);
            sub_dataCond0.description = "Nonacute Inpatient - Encounter Performed";
            sub_dataCond0.logicalOperator = LogicalOperator.AND;
            sub_dataCond0.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1084");

            subsub_dataCond = (DataCondition)sub_dataCond0.TemplateClone(null, ref lastId);

            sub_dataCond0.codeMatch = (DataMatch)sub_dataMatch.TemplateClone(sub_dataCond0, ref lastId);
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond = subsub_dataCond;
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond.parent = sub_dataCond0.codeMatch.timePeriod;
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)sub_dataCond.timePeriod.TemplateClone(sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);

            return answer_dataCond;
        }

        /// <summary>
        /// Same construction as outpatientEncountersWithAdvancedIllness, with the same 24-month
        /// window and diagnosis match, but with only the acute inpatient encounter kind. No
        /// matching count is set here, so a single match is enough unless the caller changes it.
        /// </summary>
        protected virtual DataCondition inpatientEncountersWithAdvancedIllness(object parent, ref long lastId)
        {
            DataCondition answer_dataCond = null;
            DataCondition sub_dataCond = null;
            DataCondition sub_dataCond0 = null;
            DataCondition subsub_dataCond = null;
            DataMatch sub_dataMatch = null;

            answer_dataCond = new DataCondition(parent, null, ref lastId);
            answer_dataCond.description = "Inpatient Encounter with Advanced Illness";
            answer_dataCond.logicalOperator = LogicalOperator.AND;

            sub_dataCond = new DataCondition(answer_dataCond, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref answer_dataCond.subColl.list, sub_dataCond);
            sub_dataCond.logicalOperator = LogicalOperator.OR;
            sub_dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            sub_dataCond.timePeriod = new TimePeriod(sub_dataCond, ref lastId);
            sub_dataCond.timePeriod.logicalOperator = LogicalOperator.OR;
            sub_dataCond.timePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
            sub_dataCond.timePeriod.equalityOperator = EqualityOperator.EqualTo;
            sub_dataCond.timePeriod.offset = 24;
            sub_dataCond.timePeriod.timeType = PrineVex.EnumTypes.TimeType.Months;
            sub_dataCond.timePeriod.pivotDirection = PivotDirection.Before;
            sub_dataCond.timePeriod.targetPivot = TargetPivot.measurementPeriodEnd;
            sub_dataCond.timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            sub_dataMatch = new DataMatch(sub_dataCond, ref lastId);
            sub_dataMatch.logicalOperator = LogicalOperator.OR;
            sub_dataMatch.addMatchingToTargetDataWrap = true;

            sub_dataMatch.codeTrigger = new DataCondition(sub_dataCond.codeMatch, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            sub_dataMatch.codeTrigger.description = "Advanced Illness - Diagnosis";
            sub_dataMatch.codeTrigger.logicalOperator = LogicalOperator.OR;
            sub_dataMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            sub_dataMatch.codeTrigger.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;
            sub_dataMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.110.12.1082");
            sub_dataMatch.codeTrigger.timePeriod = new TimePeriod(sub_dataCond, ref lastId);
            sub_dataMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.OR;
            sub_dataMatch.codeTrigger.timePeriod.pivotRange = PivotRange.startAndEnd;
            sub_dataMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.ignore;
            sub_dataMatch.codeTrigger.timePeriod.type = PrineVex.EnumTypes.Type.Relative;

            sub_dataCond0 = new DataCondition(sub_dataCond, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref sub_dataCond.subColl.list, sub_dataCond0);
            sub_dataCond0.description = "Acute Inpatient - Encounter Performed";
            sub_dataCond0.logicalOperator = LogicalOperator.AND;
            sub_dataCond0.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1083");

            // Detached copy taken before codeMatch is assigned, then re-parented to the match's
            // period and given a clone of the window, following the same steps as in the
            // outpatient builder.
            subsub_dataCond = (DataCondition)sub_dataCond0.TemplateClone(null, ref lastId);

            sub_dataCond0.codeMatch = (DataMatch)sub_dataMatch.TemplateClone(sub_dataCond0, ref lastId);
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond = subsub_dataCond;
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond.parent = sub_dataCond0.codeMatch.timePeriod;
            sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)sub_dataCond.timePeriod.TemplateClone(sub_dataCond0.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);

            return answer_dataCond;
        }

        /// <summary>
        /// Builds one medication condition accepting two data types, active and ordered medication,
        /// with a single entry type and one OID code set. Its time period has two AND sub-periods.
        /// </summary>
        protected virtual DataCondition dementiaMedicationsInYearBeforeOrDuringMeasurementPeriod(object parent, ref long lastId)
        {

            DataCondition answer_dataCond = null;
            TimePeriod sub_timePeriod = null;

            answer_dataCond = new DataCondition(parent, null, ref lastId);
            answer_dataCond.description = "Dementia Medications In Year Before or During Measurement Period";
            // dataTypeArr lists two accepted types, while entryType below names only
            // MedicationActive.
            answer_dataCond.dataTypeArr = new EnumTypes_CQM.DataType[] {
                EnumTypes_CQM.DataType.MedicationActive,
                EnumTypes_CQM.DataType.MedicationOrder
            };
            answer_dataCond.logicalOperator = LogicalOperator.AND;
            answer_dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationActive;
            answer_dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.196.12.1510");
            answer_dataCond.timePeriod = new TimePeriod(answer_dataCond, ref lastId);

            // First sub-period: a startAndEnd window with EqualTo against the measurement period,
            // extended by the 12-month offset.
            sub_timePeriod = new TimePeriod(answer_dataCond.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref answer_dataCond.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.AND;
            sub_timePeriod.pivotRange = PivotRange.startAndEnd;
            sub_timePeriod.pivotDirection = PivotDirection.ignore;
            sub_timePeriod.equalityOperator = EqualityOperator.EqualTo;
            sub_timePeriod.offset = 12;  //12 months
            sub_timePeriod.timeType = PrineVex.EnumTypes.TimeType.Months;
            sub_timePeriod.targetPivot = TargetPivot.measurementPeriod;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            // Second sub-period: a plain Standard startAndEnd window with no offset or target
            // pivot, also combined with AND.
            sub_timePeriod = new TimePeriod(answer_dataCond.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref answer_dataCond.timePeriod.subColl.list, sub_timePeriod);
            sub_timePeriod.logicalOperator = LogicalOperator.AND;
            sub_timePeriod.pivotRange = PivotRange.startAndEnd;
            sub_timePeriod.pivotDirection = PivotDirection.ignore;
            sub_timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            return answer_dataCond;
        }
    }
}
