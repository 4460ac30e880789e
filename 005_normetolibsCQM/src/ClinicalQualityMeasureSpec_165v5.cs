/*
 * Builds, once per process, a shared template tree of data conditions for a blood-pressure quality
 * measure, and gives each caller a clone of it. getMeasureSpec creates the single instance under a
 * lock, runs the inherited initLogic on it, and then returns TemplateClone. initLogic2 builds the
 * portions in a fixed order: initial population, a denominator that reuses the initial-population
 * node, numerator, denominator exclusion and payer characteristic, and then applies the spec XML.
 * The steps share dataConditionList (kept sorted by portion type), the diag field and the lastId
 * counter, which every constructor and clone advances by ref. The initial population must be built
 * before the denominator lookup and before the numerator, because the numerator reads diag.
 */
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    using DataType = EnumTypes_CQM.DataType;

    // Controlling High Blood Pressure v5.XX

    public class ClinicalQualityMeasureSpec_165v5 : ClinicalQualityMeasureSpec
    {
        /// <summary>
        /// Checked both before and inside the lock, so only the first caller to get through builds
        /// the template and later callers skip the lock entirely.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();

        /// <summary>
        /// The single shared template; callers never receive it directly, only TemplateClone copies
        /// of it.
        /// </summary>
        private static ClinicalQualityMeasureSpec_165v5 measureSpec = null;
        /// <summary>
        /// Holds the Diagnosis condition that initLogic_initialPopulation creates;
        /// initLogic_numerator links a time period to it, so it must be assigned before the
        /// numerator is built.
        /// </summary>
        protected DataCondition diag;

        /// <summary>
        /// lastId is advanced by construction on the first call only, and by cloning on every call,
        /// so ids handed out across calls keep increasing.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (!measureSpec_isInit)
            { lock (measureSpec_lockObj)
                { 
                    // A second thread that passed the outer check while the first was building
                    // finds the flag set here and does not build again.
                    if (!measureSpec_isInit)
                    {
                        // If initLogic throws, the flag stays false and the next caller replaces
                        // this half-built instance with a new one.
                        measureSpec = new ClinicalQualityMeasureSpec_165v5();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            // Every caller gets a clone, the first caller included, so nothing outside this class
            // holds the template itself.
            return (ClinicalQualityMeasureSpec)measureSpec.TemplateClone(ref lastId);
        }
        protected override int getVersion()
        {
            // Read by initLogic_initialPopulation, which stores it in this.version.
            return 5;
        }
        protected override string getSpecXmlStr()
        {
            // Passed to initFromSpecXml as the last step of initLogic2, after all portions exist.
            return Files1.Properties.Resources.CMS165v5_2;
        }
        public override bool ONC_Certified { get { return true; } }
        /// <summary>
        /// Order matters: the denominator lookup needs the initial-population entry to be in
        /// dataConditionList already, and the numerator needs diag, which the initial population
        /// sets.
        /// </summary>
        public override void initLogic2(ref long lastId)
        {
            DataCondition newPortion = null;
            DataCondition patientCharPayerPop = null;
            DataCondition tmpPatCharacDataCond = null;
            
            // The returned node is discarded here; it is looked up again from dataConditionList a
            // few lines below.
            initLogic_initialPopulation(ref lastId);

            // Inserted by portion type so that dataConditionList stays sorted for the searches
            // that use the same comparer.
            newPortion = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Denominator,
               lastId: ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, newPortion,
                DataCondition.CompareCqmPortionType());
            newPortion.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            // A throwaway condition with no owner, used only as a search key with the portion-type
            // comparer to find the initial-population entry.
            tmpPatCharacDataCond = new DataCondition(null,
                EnumTypes_CQM.MeasurePortion.InitialPopulation, lastId: ref lastId);
            // Finds the entry inserted by initLogic_initialPopulation, so the lookup always has a
            // match at this point.
            patientCharPayerPop = ValneVo.SearchList_GetFirstMatching(tmpPatCharacDataCond, dataConditionList,
             DataCondition.CompareCqmPortionType());
            // The found initial-population node gets the denominator as its parent and is added as
            // the denominator's only child, so the denominator holds exactly the
            // initial-population criteria.
            patientCharPayerPop.parent = newPortion;
            ValneVo.Add(ref newPortion.subColl.list, patientCharPayerPop);

            // Must follow initLogic_initialPopulation, because the numerator's time periods
            // reference diag.
            initLogic_numerator(ref lastId);

            initLogic_denominatorExclusion(ref lastId);

            // Payer portion: it is given an entry type, a MIPS override and a code range from
            // SQLite, but no child conditions.
            newPortion = new DataCondition(this, EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer,
                DataType.PatientCharacteristicPayer,
                lastId: ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, newPortion,
                DataCondition.CompareCqmPortionType());

            newPortion.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;

            newPortion.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            // Same MIPS override identifier as the other portions in this class.
            newPortion.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            newPortion.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            
            // Loads the code range for the value-set identifier from the SQLite store.
            newPortion.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");
            // Runs after every portion has been inserted into dataConditionList.
            initFromSpecXml(getSpecXmlStr());
        }
        /// <summary>
        /// Sets the measure type, id and version, then builds an initial-population node with three
        /// AND children: an age test, an active diagnosis (kept in diag) and an encounter in the
        /// year range. The node is returned and also inserted into dataConditionList.
        /// </summary>
        protected override DataCondition initLogic_initialPopulation(ref long lastId)
        {
            DataCondition output = null;
            DataCondition tmpDataCond1 = null;
            AgeTarget tmpAgeTargetAgeTarget;
            TimePeriod tmpTimePeriod = null;

            this.measureType = EnumTypes_CQM.MeasureType.eCqm;
            this.measure = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm165;
            this.version = getVersion();
            // Both names refer to the same new node; the second name is the value returned at the
            // end.
            var lifeTimePersistPortion =
                output =
                new DataCondition
                (null, EnumTypes_CQM.MeasurePortion.InitialPopulation, lastId: ref lastId);
            // Unlike the other portions, this node is created with a null owner, yet it is still
            // inserted into the shared sorted list.
            ValneVo.InsertIntoSortedList(ref dataConditionList, output,
              DataCondition.CompareCqmPortionType());
            output.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            output.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // Age condition with two AND bounds: at least 18 and less than 85. For example, age 17
            // fails the first bound and 85 fails the second, so only 18 through 84 pass both.
            tmpDataCond1 = new DataCondition(output, DataType.BirthdayAtAge, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, tmpDataCond1);
            tmpDataCond1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tmpDataCond1.ageTarget = new AgeTarget(this, ref lastId);
            // Lower bound of 18 years, with its time period pointing to the future from the
            // effective-time low.
            tmpAgeTargetAgeTarget = new AgeTarget(tmpDataCond1.ageTarget, ref lastId);
            ValneVo.Add(ref tmpDataCond1.ageTarget.subColl.list, tmpAgeTargetAgeTarget);
            tmpAgeTargetAgeTarget.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tmpAgeTargetAgeTarget.equalityOperator = PrineVex.EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
            tmpAgeTargetAgeTarget.yearValue = 18;
            tmpAgeTargetAgeTarget.timePeriod = new TimePeriod(tmpAgeTargetAgeTarget, ref lastId);
            tmpAgeTargetAgeTarget.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Future;
            tmpAgeTargetAgeTarget.timePeriod.type = PrineVex.EnumTypes.Type.ActEffectiveTimelow;

            // Upper bound of 85 years; its time period is a span taken from the pivot start with
            // an EqualTo operator, unlike the lower bound.
            tmpAgeTargetAgeTarget = new AgeTarget(tmpDataCond1.ageTarget, ref lastId);
            ValneVo.Add(ref tmpDataCond1.ageTarget.subColl.list, tmpAgeTargetAgeTarget);
            tmpAgeTargetAgeTarget.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tmpAgeTargetAgeTarget.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThan;
            tmpAgeTargetAgeTarget.yearValue = 85;
            tmpAgeTargetAgeTarget.timePeriod = new TimePeriod(tmpAgeTargetAgeTarget, ref lastId);
            tmpAgeTargetAgeTarget.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.NotSpecified;
            tmpAgeTargetAgeTarget.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Span;
            tmpAgeTargetAgeTarget.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
            tmpAgeTargetAgeTarget.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.EqualTo;
            tmpAgeTargetAgeTarget.timePeriod.type = PrineVex.EnumTypes.Type.ActEffectiveTimelow;

            // Stored in diag as well, so the numerator can attach a time link to this exact
            // diagnosis condition.
            tmpDataCond1 = diag =
                new DataCondition(output, DataType.Diagnosis, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, tmpDataCond1);
            tmpDataCond1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tmpDataCond1.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.104.12.1011");
            tmpDataCond1.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive;
            tmpDataCond1.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;
            // This time period gets two children: a clone of the essentialHypertension_timePeriod1
            // template, and an OR group of two AND periods built below.
            tmpDataCond1.timePeriod = new TimePeriod(tmpDataCond1, ref lastId);
            tmpTimePeriod = essentialHypertension_timePeriod1(ref lastId);
            // The clone is reparented under this diagnosis's time period and takes new ids; the
            // template from the line above is never attached itself.
            tmpTimePeriod = (TimePeriod)tmpTimePeriod.TemplateClone(tmpDataCond1.timePeriod, ref lastId);
            ValneVo.Add(ref tmpDataCond1.timePeriod.subColl.list, tmpTimePeriod);
            // Second child: an OR group whose two members are a past period before the pivot start
            // and a year-range future period.
            tmpTimePeriod = new TimePeriod(tmpDataCond1.timePeriod, ref lastId);
            tmpTimePeriod.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            var tmpOrTPforEssntialHyperTension = tmpTimePeriod;
            var tmpTP = new TimePeriod(tmpOrTPforEssntialHyperTension, ref lastId);
            tmpTP.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tmpTP.pivotRange = PrineVex.EnumTypes.PivotRange.NotSpecified;
            tmpTP.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThan;
            tmpTP.pivotDirection = PrineVex.EnumTypes.PivotDirection.Past;
            tmpTP.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
            tmpTP.type = PrineVex.EnumTypes.Type.ActEffectiveTimelow;
            ValneVo.Add(ref tmpOrTPforEssntialHyperTension.subColl.list, tmpTP);
            tmpTP = new TimePeriod(tmpOrTPforEssntialHyperTension, ref lastId);
            tmpTP.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tmpTP.pivotRange = PrineVex.EnumTypes.PivotRange.YearRange;
            tmpTP.pivotDirection = PrineVex.EnumTypes.PivotDirection.Future;
            tmpTP.type = PrineVex.EnumTypes.Type.ActEffectiveTimelow;
            ValneVo.Add(ref tmpOrTPforEssntialHyperTension.subColl.list, tmpTP);
            ValneVo.Add(ref tmpDataCond1.timePeriod.subColl.list, tmpOrTPforEssntialHyperTension);

            // Encounter condition: a year-range future time period, with code ranges attached as
            // children by initLogic_initialPopulation_encounterPerformed_sub.
            tmpDataCond1 = new DataCondition(output, DataType.Procedure, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, tmpDataCond1);
            tmpDataCond1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tmpDataCond1.timePeriod = new TimePeriod(tmpDataCond1, ref lastId);
            tmpDataCond1.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.YearRange;
            tmpDataCond1.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Future;
            tmpDataCond1.timePeriod.type = PrineVex.EnumTypes.Type.ActEffectiveTimelow;

            tmpDataCond1.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            tmpDataCond1.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
            // Adds the OR alternatives below this encounter condition; a subclass can override the
            // sub method to change that list.
            initLogic_initialPopulation_encounterPerformed_sub(tmpDataCond1, ref lastId);

            return lifeTimePersistPortion;
        }
        /// <summary>
        /// Adds six OR children to parentDataCond, one per value-set identifier, each with its code
        /// range loaded from SQLite. Matching any one of them satisfies the group.
        /// </summary>
        protected virtual void initLogic_initialPopulation_encounterPerformed_sub
            (DataCondition parentDataCond, ref long lastId)
        {
            //Initial Population
            //who had an annual wellness visit or
            DataCondition tmpDataCond = null;

            tmpDataCond = new DataCondition(parentDataCond, lastId: ref lastId);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            ValneVo.Add(ref parentDataCond.subColl.list, tmpDataCond);

            tmpDataCond = new DataCondition(parentDataCond, lastId: ref lastId);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1048");
            ValneVo.Add(ref parentDataCond.subColl.list, tmpDataCond);

            tmpDataCond = new DataCondition(parentDataCond, lastId: ref lastId);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
            ValneVo.Add(ref parentDataCond.subColl.list, tmpDataCond);

            tmpDataCond = new DataCondition(parentDataCond, lastId: ref lastId);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
            ValneVo.Add(ref parentDataCond.subColl.list, tmpDataCond);

            tmpDataCond = new DataCondition(parentDataCond, lastId: ref lastId);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
            ValneVo.Add(ref parentDataCond.subColl.list, tmpDataCond);

            tmpDataCond = new DataCondition(parentDataCond, lastId: ref lastId);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            // This identifier has a different prefix from the other five, but it is loaded the
            // same way.
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
            ValneVo.Add(ref parentDataCond.subColl.list, tmpDataCond);
        }
        /// <summary>
        /// Builds an unattached time-period template (null parent): a 6-year span from the pivot
        /// start on the effective-time low, with an OR operator. The caller attaches a
        /// TemplateClone of it, not the template itself.
        /// </summary>
        protected virtual TimePeriod essentialHypertension_timePeriod1(ref long lastId)
        {
            TimePeriod output = null;
            output = new TimePeriod(null, ref lastId);
            output.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            output.pivotRange = PrineVex.EnumTypes.PivotRange.NotSpecified;
            output.equalityOperator = PrineVex.EnumTypes.EqualityOperator.NotSpecified;
            // Together with TimeType.Years, an offset of 6 means a span of six years.
            output.offset = 6;
            output.timeType = PrineVex.EnumTypes.TimeType.Years;
            output.pivotDirection = PrineVex.EnumTypes.PivotDirection.Span;
            output.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
            output.type = PrineVex.EnumTypes.Type.ActEffectiveTimelow;
            return output;
        }
        /// <summary>
        /// Builds the numerator as an AND of three children: a diastolic reading below 90, a
        /// systolic reading below 140 and an encounter. The encounter's time period ties it to diag
        /// and to both readings. For example, a reading of 138/88 passes both limits, while 140/85
        /// fails because 140 is not less than 140.
        /// </summary>
        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            // Strict upper limits, compared with LessThan in the value conditions below.
            int targetDiast = 90;
            int targetSysto = 140;
            DataCondition output = null;

            output = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, lastId: ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, output,
              DataCondition.CompareCqmPortionType());
            output.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

            output.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            output.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // Both readings are created and added first, so that the encounter's time periods can
            // reference them; their fields are filled in after the encounter is built.
            var diastolicBPindex1U = new DataCondition(output, DataType.DiastolicBloodPressure, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, diastolicBPindex1U);

            var sysBPindex2U = new DataCondition(output, DataType.SystolicBloodPressure, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, sysBPindex2U);

            // Encounter condition with Present occurrence, typed as an encounter performed and
            // identified by code.
            var vitalsIndex3U = new DataCondition(output, DataType.Procedure, lastId: ref lastId);
            vitalsIndex3U.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            vitalsIndex3U.occurrance = PrineVex.EnumTypes.Occurrance.Present;
            vitalsIndex3U.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1065");
            vitalsIndex3U.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            vitalsIndex3U.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
            ValneVo.Add(ref output.subColl.list, vitalsIndex3U);
            vitalsIndex3U.timePeriod = new TimePeriod(vitalsIndex3U, ref lastId);
            // All four time-period children use AND. This first one refers to diag through
            // dataCond, using the effective-time high.
            TimePeriod tmpTP = new TimePeriod(vitalsIndex3U.timePeriod, ref lastId);
            tmpTP.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tmpTP.pivotRange = PrineVex.EnumTypes.PivotRange.YearRange;
            tmpTP.pivotDirection = PrineVex.EnumTypes.PivotDirection.Future;
            tmpTP.type = PrineVex.EnumTypes.Type.ActEffectiveTimehigh;
            tmpTP.dataCond = diag;
            ValneVo.Add(ref vitalsIndex3U.timePeriod.subColl.list, tmpTP);

            // Second child: it has no dataCond and uses the effective-time low rather than the
            // high.
            tmpTP = new TimePeriod(vitalsIndex3U.timePeriod, ref lastId);
            tmpTP.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tmpTP.pivotRange = PrineVex.EnumTypes.PivotRange.YearRange;
            tmpTP.pivotDirection = PrineVex.EnumTypes.PivotDirection.Future;
            tmpTP.type = PrineVex.EnumTypes.Type.ActEffectiveTimelow;
            ValneVo.Add(ref vitalsIndex3U.timePeriod.subColl.list, tmpTP);

            // Third child: it refers to the diastolic reading through dataCond.
            tmpTP = new TimePeriod(vitalsIndex3U.timePeriod, ref lastId);
            tmpTP.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tmpTP.pivotRange = PrineVex.EnumTypes.PivotRange.YearRange;
            tmpTP.pivotDirection = PrineVex.EnumTypes.PivotDirection.Future;
            tmpTP.type = PrineVex.EnumTypes.Type.ActEffectiveTimehigh;
            tmpTP.dataCond = diastolicBPindex1U;
            ValneVo.Add(ref vitalsIndex3U.timePeriod.subColl.list, tmpTP);

            // Fourth child: it refers to the systolic reading through dataCond.
            tmpTP = new TimePeriod(vitalsIndex3U.timePeriod, ref lastId);
            tmpTP.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tmpTP.pivotRange = PrineVex.EnumTypes.PivotRange.YearRange;
            tmpTP.pivotDirection = PrineVex.EnumTypes.PivotDirection.Future;
            tmpTP.type = PrineVex.EnumTypes.Type.ActEffectiveTimehigh;
            tmpTP.dataCond = sysBPindex2U;
            ValneVo.Add(ref vitalsIndex3U.timePeriod.subColl.list, tmpTP);

            //diastolic BP
            diastolicBPindex1U.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            diastolicBPindex1U.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            diastolicBPindex1U.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            // The code range is built inline from a single LOINC code here, rather than loaded
            // from SQLite.
            diastolicBPindex1U.CodeRangeColl = new CodeRangeCollection(new List<normeto.libs.CodeRange>()
            {
                new CodeRange(new normeto.libs.Code("8462-4" , "Diastolic blood pressure",
                    null, "2.16.840.1.113883.6.1", "LOINC",  "2.16.840.1.113883.3.526.3.1033"))});
            // The value condition keeps only readings strictly below targetDiast, so 89 passes and
            // 90 fails.
            diastolicBPindex1U.valueCondition = new ValueCondition(diastolicBPindex1U, ref lastId);
            diastolicBPindex1U.valueCondition.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            diastolicBPindex1U.valueCondition.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThan;
            diastolicBPindex1U.valueCondition.targetValue = targetDiast;
            diastolicBPindex1U.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

            //sysolic BP
            sysBPindex2U.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            sysBPindex2U.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            sysBPindex2U.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            // As with diastolic, one inline LOINC code with its own value-set identifier.
            sysBPindex2U.CodeRangeColl = new CodeRangeCollection(new List<normeto.libs.CodeRange>()
            {
                new CodeRange(new normeto.libs.Code("8480-6" , "Systolic blood pressure",
                    null, "2.16.840.1.113883.6.1", "LOINC",  "2.16.840.1.113883.3.526.3.1032"))});
            // Readings below targetSysto pass, so 139 passes and 140 fails.
            sysBPindex2U.valueCondition = new ValueCondition(sysBPindex2U, ref lastId);
            sysBPindex2U.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            sysBPindex2U.valueCondition.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            sysBPindex2U.valueCondition.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThan;
            sysBPindex2U.valueCondition.targetValue = targetSysto;
            sysBPindex2U.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

            return output;
        }
        /// <summary>
        /// Builds the exclusion portion as an OR of two subtrees, each a TemplateClone of a freshly
        /// built template, so matching either subtree excludes the patient.
        /// </summary>
        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            DataCondition output = null;
            DataCondition pregnancyOrRenalCond = null;

            output = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorExclusion, lastId: ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, output,
              DataCondition.CompareCqmPortionType());
            output.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;

            output.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            output.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            //Diagnosis: Pregnancy year range or 
            //   Diagnosis Active
            //   ESRD or Chronic Renal Failure 
            //   OR
            //Diagnosis: Pregnancy year range or
            //    (Procedure - Kidney Dialysis or Encounter - Kidney Dialysis or End Stage Renal Disease) or
            //    (Procedure - Renal Dialysis Device Implant or Encounter - Renal Dialysis Device Implant or End Stage Renal Disease) or
            //    (Procedure - Renal Dialysis Device Subject to FDA Warning or Encounter - Renal Dialysis Device Subject to FDA Warning or End Stage Renal Disease) or
            //    (Procedure - Arteriovenous Fistula or Encounter - Arteriovenous Fistula or End Stage Renal Disease) or
            //    (Procedure - Arteriovenous Graft or Encounter - Arteriovenous Graft or End Stage Renal Disease) 
            pregnancyOrRenalCond = (DataCondition)pregnancyOrRenalDiagnosis_dataCondition(ref lastId).
                          TemplateClone(output, ref lastId);
            // TemplateClone already gives the copy output as its parent; it is added to the
            // children list here.
            ValneVo.Add(ref output.subColl.list, pregnancyOrRenalCond);
            // Sets OR on the clone after cloning, whatever operator the template carried.
            pregnancyOrRenalCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;

            // The template is built anew on each call and only its clone is kept, so lastId moves
            // past the ids used by both.
            pregnancyOrRenalCond = (DataCondition)kidneyDialysis_dataCondition(ref lastId).
                          TemplateClone(output, ref lastId);
            ValneVo.Add(ref output.subColl.list, pregnancyOrRenalCond);
            pregnancyOrRenalCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;

            return output;
        }
        /// <summary>
        /// Template with a null parent: a Diagnosis-typed OR group with a year-range future time
        /// period, holding three OR children, each with a code range loaded from SQLite.
        /// </summary>
        protected virtual DataCondition pregnancyOrRenalDiagnosis_dataCondition(ref long lastId)
        {
            DataCondition output = null;
            DataCondition tmpDataCond;

            output = new DataCondition(null, lastId: ref lastId);
            output.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            // The type is set through dataTypeArr here, not through the constructor as in
            // kidneyDialysis_dataCondition.
            output.dataTypeArr = new DataType[] { DataType.Diagnosis };
            output.timePeriod = new TimePeriod(output, ref lastId);
            output.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.YearRange;
            output.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Future;
            output.timePeriod.type = PrineVex.EnumTypes.Type.ActEffectiveTimelow;
            output.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive;
            output.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;

            tmpDataCond = new DataCondition(output, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, tmpDataCond);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.378");

            tmpDataCond = new DataCondition(output, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, tmpDataCond);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.353");

            tmpDataCond = new DataCondition(output, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, tmpDataCond);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1002");

            return output;
        }
        /// <summary>
        /// Template with a null parent: an OR group with a past period that is LessThan the pivot
        /// end, holding six OR children. These are recorded as procedure, encounter, procedure,
        /// procedure, intervention and intervention entries.
        /// </summary>
        protected virtual DataCondition kidneyDialysis_dataCondition(ref long lastId)
        {
            DataCondition output = null;
            DataCondition tmpDataCond;

            // The MIPS override sits on this group node only; none of its children get one.
            output = new DataCondition(null, DataType.Procedure, lastId: ref lastId);
            output.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            output.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            output.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            output.timePeriod = new TimePeriod(output, ref lastId);
            output.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.NotSpecified;
            output.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Past;
            output.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThan;
            output.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotEnd;
            output.timePeriod.type = PrineVex.EnumTypes.Type.ActEffectiveTimelow;

            // Only this first child is given DataType.Procedure in its constructor; the others are
            // created without a data type.
            tmpDataCond = new DataCondition(output, DataType.Procedure, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, tmpDataCond);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1011");
            tmpDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.ProcedurePerformed;
            tmpDataCond.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;

            // The only child recorded as an encounter rather than a procedure or intervention.
            tmpDataCond = new DataCondition(output, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, tmpDataCond);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1014");
            tmpDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            tmpDataCond.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;

            tmpDataCond = new DataCondition(output, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, tmpDataCond);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1012");
            tmpDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.ProcedurePerformed;
            tmpDataCond.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;

            tmpDataCond = new DataCondition(output, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, tmpDataCond);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1013");
            tmpDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.ProcedurePerformed;
            tmpDataCond.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;

            tmpDataCond = new DataCondition(output, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, tmpDataCond);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            // The last two children are recorded as InterventionPerformed entries rather than
            // ProcedurePerformed.
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1015");
            tmpDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
            tmpDataCond.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;

            tmpDataCond = new DataCondition(output, lastId: ref lastId);
            ValneVo.Add(ref output.subColl.list, tmpDataCond);
            tmpDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            tmpDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1016");
            tmpDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
            tmpDataCond.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
            return output;
        }
    }
}
