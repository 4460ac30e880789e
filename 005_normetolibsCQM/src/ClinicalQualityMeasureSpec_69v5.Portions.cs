/*
 * Builds the condition tree for quality measure 69 version 5 once, then gives every caller a
 * template clone of it. getMeasureSpec creates one static prototype under a lock, calls initLogic
 * on it and returns TemplateClone. initLogic2 fills the prototype in a fixed order. It builds the
 * initial population, denominator, numerator, denominator exclusion and denominator exception as
 * DataCondition trees, adds a payer condition, and then reads the embedded spec XML. Each portion
 * goes into dataConditionList through the same portion-type comparer, and the denominator looks
 * the initial population up there, so that portion must exist first. Every constructor takes the
 * shared lastId counter by reference, so one counter runs through the whole tree.
 */
using System;
using System.Collections.Generic;
using normeto.libs.CQM;
using normeto.libs;
using PrineVex;

namespace normeto.libs.CQM
{
    using LogicalOperator = PrineVex.EnumTypes.LogicalOperator;
    using EqualityOperator = PrineVex.EnumTypes.EqualityOperator;
    using PivotDirection = PrineVex.EnumTypes.PivotDirection;
    using PivotRange = PrineVex.EnumTypes.PivotRange;
    using TimeType = PrineVex.EnumTypes.TimeType;
    using TargetPivot = PrineVex.EnumTypes.TargetPivot;
    using Type = PrineVex.EnumTypes.Type;
    /// <summary>
    /// Each override supplies one portion of the measure tree. The static members hold the one
    /// initialized prototype that getMeasureSpec clones.
    /// </summary>
    public class ClinicalQualityMeasureSpec_69v5 : ClinicalQualityMeasureSpec
    {
        //Initialization
        
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Lock taken only while measureSpec_isInit is still false, that is, only around the first
        /// construction.
        /// </summary>
        private static readonly Object measureSpec_lockObj = new Object();
        /// <summary>
        /// Prototype shared by all callers. The code never returns it directly; callers only
        /// receive TemplateClone results.
        /// </summary>
        private static ClinicalQualityMeasureSpec_69v5 measureSpec = null;
        /// <summary>
        /// Double-checked initialization. The outer test skips the lock once the flag is set. The
        /// inner test stops a thread that waited on the lock from building a second prototype.
        /// Example: two first callers race. One builds the prototype and sets the flag. The other
        /// then enters the lock, sees true and goes straight to cloning. The same ref lastId goes
        /// to initLogic and to TemplateClone, so ids keep counting on from one counter.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            // singleton
            if (!measureSpec_isInit)
                lock (measureSpec_lockObj)
                    if (!measureSpec_isInit)
                    {
                        // The field is assigned before initLogic runs, so the prototype exists
                        // while its own initialization reads or changes its members.
                        measureSpec = new ClinicalQualityMeasureSpec_69v5();
                        measureSpec.initLogic(ref lastId);
                        // The flag is set only after initLogic returns. In program order, the
                        // prototype is therefore complete before later calls stop taking the lock.
                        measureSpec_isInit = true;
                    }
            // Every call, the first one included, returns the result of TemplateClone rather than
            // the prototype itself.
            return measureSpec.TemplateClone(ref lastId);
        }

        // Logic

		protected override int getVersion()
        {
            // Fixed version number. Both initLogic2 and initLogic_initialPopulation write it into
            // this.version.
            return 5;
        }

        protected override string getSpecXmlStr()
        {
            // Spec XML stored as an embedded resource string. initLogic2 passes it to
            // initFromSpecXml only after all the hand-built portions exist.
            return Files1.Properties.Resources.CMS69v5_2;
        }

        public override bool ONC_Certified { get { return true; } }

        /// <summary>
        /// Order matters here. initLogic_denominator searches dataConditionList for the
        /// initial-population node, so initLogic_initialPopulation must run before it. The
        /// numerator, exclusion and exception do not read each other. The return values of the
        /// portion builders are not used, because each builder has already inserted its node into
        /// dataConditionList.
        /// </summary>
        public override void initLogic2(ref long lastId)
        {
            DataCondition popPayerThing = null;
            this.measureType = EnumTypes_CQM.MeasureType.eCqm;
            this.measure = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm69;
            this.version = getVersion();
            initLogic_initialPopulation(ref lastId);
            initLogic_denominator(ref lastId);
            initLogic_numerator(ref lastId);
            initLogic_denominatorExclusion(ref lastId);
            initLogic_denominatorException(ref lastId);
            // Payer characteristic condition, built after the five portions. Its parent is the
            // spec itself, and it goes into dataConditionList beside the portions rather than
            // under any of them.
            popPayerThing = new DataCondition(this, EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer, EnumTypes_CQM.DataType.PatientCharacteristicPayer, ref lastId);
            // Uses the same comparer as every portion insert, so the payer node sits in the list
            // by the rule that orders the portions.
            normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref this.dataConditionList, popPayerThing, DataCondition.CompareCqmPortionType());
            popPayerThing.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;
            popPayerThing.logicalOperator = LogicalOperator.AND;
            popPayerThing.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            // Same MIPS override value set string that the initial population, the numerator and
            // every encounter from bmiEncounterCodeSet carry.
            popPayerThing.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            // Payer codes are loaded from the local SQLite store, keyed by the value set OID
            // string.
            popPayerThing.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");
            // Runs last, after the whole hand-built tree is in place. initFromSpecXml is not
            // overridden in this class.
            this.initFromSpecXml(this.getSpecXmlStr());
        }

        /// <summary>
        /// The initial population is an AND-marked portion with two children. The first is a
        /// birthday-at-age condition whose age target is 18, pivoting forward on a qualifying
        /// encounter. The second is a separate qualifying encounter within the measurement period.
        /// The node is created with a null parent and inserted into dataConditionList.
        /// initLogic_denominator later finds it there and sets its parent.
        /// </summary>
        protected override DataCondition initLogic_initialPopulation(ref long lastId)
        {
            DataCondition initPop = null;
            DataCondition age18thBirthDayTurned = null;
            this.measureType = EnumTypes_CQM.MeasureType.Cqm;
            this.measure = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm69;
            this.version = getVersion();
            // Portion node. It holds no codes of its own; the children added below carry all the
            // criteria.
            initPop = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null,  ref lastId);
            normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref this.dataConditionList, initPop, DataCondition.CompareCqmPortionType());
            initPop.logicalOperator = LogicalOperator.AND;
            initPop.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            initPop.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            // First child: a BirthdayAtAge condition. Its AgeTarget uses EqualTo with yearValue
            // 18.
            age18thBirthDayTurned = new DataCondition(initPop, EnumTypes_CQM.DataType.BirthdayAtAge, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref initPop.subColl.list, age18thBirthDayTurned);
            age18thBirthDayTurned.logicalOperator = LogicalOperator.AND;
            age18thBirthDayTurned.ageTarget = new AgeTarget(age18thBirthDayTurned, ref lastId);
            age18thBirthDayTurned.ageTarget.logicalOperator = LogicalOperator.AND;
            age18thBirthDayTurned.ageTarget.equalityOperator = EqualityOperator.EqualTo;
            age18thBirthDayTurned.ageTarget.yearValue = 18;
            // The age target's time period is of type Pivot and moves forward from the encounter
            // that bmiEncounterCodeSet returns. The birthday is therefore placed relative to that
            // encounter rather than to a fixed date.
            age18thBirthDayTurned.ageTarget.timePeriod = new TimePeriod(age18thBirthDayTurned.ageTarget, ref lastId);
            age18thBirthDayTurned.ageTarget.timePeriod.logicalOperator = LogicalOperator.AND;
            age18thBirthDayTurned.ageTarget.timePeriod.pivotDirection = PivotDirection.Forward;
            age18thBirthDayTurned.ageTarget.timePeriod.type = Type.Pivot;
            age18thBirthDayTurned.ageTarget.timePeriod.dataCond = bmiEncounterCodeSet(age18thBirthDayTurned.ageTarget.timePeriod, ref lastId);
            // The local variable is reused for the second child: a fresh encounter condition,
            // distinct from the one used as the pivot just above, and parented to initPop.
            age18thBirthDayTurned = bmiEncounterCodeSet(initPop, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref initPop.subColl.list, age18thBirthDayTurned);
            age18thBirthDayTurned.logicalOperator = LogicalOperator.AND;
            return initPop;
        }
        /// <summary>
        /// Builds a new encounter-performed condition limited to the measurement period, with codes
        /// loaded from SQLite. Each call returns a new instance parented to the given object, so
        /// every pivot and the initial population get their own encounter node. The method is
        /// virtual, so a subclass can replace the encounter definition in every one of those places
        /// at once.
        /// </summary>
        protected virtual DataCondition bmiEncounterCodeSet(Object parent, ref long lastId)
        {
            DataCondition targetCond = null;
            targetCond = new DataCondition(parent, EnumTypes_CQM.DataType.Encounter, ref lastId);
            targetCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            targetCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            targetCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            targetCond.logicalOperator = LogicalOperator.AND;
            // Type MeasurementPeriod here, unlike the Pivot periods that point at this node from
            // outside.
            targetCond.timePeriod = new TimePeriod(targetCond, ref lastId);
            targetCond.timePeriod.logicalOperator = LogicalOperator.AND;
            targetCond.timePeriod.pivotDirection = PivotDirection.Forward;
            targetCond.timePeriod.type = Type.MeasurementPeriod;
            targetCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1751");
            return targetCond;
        }

        /// <summary>
        /// The denominator is an AND-marked portion whose one child is the initial-population node
        /// already in dataConditionList. It depends on initLogic_initialPopulation having run
        /// first.
        /// </summary>
        protected override DataCondition initLogic_denominator(ref long lastId)
        {
            DataCondition denom = null, temp = null, initPopCloneToDenom = null;
            denom = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Denominator, null, ref lastId);
            normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref this.dataConditionList, denom, DataCondition.CompareCqmPortionType());
            denom.logicalOperator = LogicalOperator.AND;
            // Probe that carries only the InitialPopulation portion. It serves as the search key
            // with the same comparer used on insert and is never added to any list.
            temp = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, false, ref lastId);
            initPopCloneToDenom = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(temp, this.dataConditionList, DataCondition.CompareCqmPortionType());
            // The matched node stays in dataConditionList and also becomes a child of denom, with
            // denom recorded as its parent.
            initPopCloneToDenom.parent = denom;
            normeto.opti.utilities.ValneVo.Add(ref denom.subColl.list, initPopCloneToDenom);
            return denom;
        }
        /// <summary>
        /// The numerator is an AND-marked portion with three OR-marked children. The first is a BMI
        /// reading checked against two value conditions. The second is a group pairing a block of
        /// orders with a BMI equal to bmiTargetVal. The third is a group pairing a block of orders
        /// with a BMI below 18.5. Every BMI and order block is timed against its own qualifying
        /// encounter from bmiEncounterCodeSet.
        /// </summary>
        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            // Used twice below: as the LessThan limit in hasBmi's value conditions, and as the
            // EqualTo value on the second group's BMI. Changing it moves both.
            int bmiTargetVal = 25;
            DataCondition numer = null, hasBmi = null, temp = null, temp2 = null, temp3 = null;
            TimePeriod timeClause = null;
            ValueCondition bmiCond;
            numer = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, null, ref lastId);
            normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref this.dataConditionList, numer, DataCondition.CompareCqmPortionType());
            numer.logicalOperator = LogicalOperator.AND;
            numer.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            numer.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            // bmi recorded: any one and only one of the following three clauses:
            hasBmi = new DataCondition(numer, EnumTypes_CQM.DataType.Bmi, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref numer.subColl.list, hasBmi);
            hasBmi.logicalOperator = LogicalOperator.OR;
            // PhysicalExamPerformed is the entry type of every BMI condition in this file: the
            // three in the numerator and the one in the exclusion.
            hasBmi.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
            // //    bmi recorded clause 1:
            hasBmi.timePeriod = new TimePeriod(hasBmi, ref lastId);
            // The outer time period only groups things; its two OR-marked sub-periods hold the
            // actual timing.
            hasBmi.timePeriod.logicalOperator = LogicalOperator.AND;
            // Sub-period one is of type Pivot and moves forward from a qualifying encounter. No
            // offset or pivot range is set on it.
            timeClause = new TimePeriod(hasBmi.timePeriod, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref hasBmi.timePeriod.subColl.list, timeClause);
            timeClause.logicalOperator = LogicalOperator.OR;
            timeClause.pivotDirection = PivotDirection.Forward;
            timeClause.type = Type.Pivot;
            timeClause.dataCond = bmiEncounterCodeSet(timeClause, ref lastId);
            // //    bmi recorded clause 2:
            timeClause = new TimePeriod(hasBmi.timePeriod, ref lastId);
            // Sub-period two uses GreaterThanOrEqualTo with an offset of 6 months. It runs
            // backward from PivotStart over TargetStartToWholeTargetRange, against an encounter of
            // its own.
            normeto.opti.utilities.ValneVo.Add(ref hasBmi.timePeriod.subColl.list, timeClause);
            timeClause.logicalOperator = LogicalOperator.OR;
            timeClause.pivotRange = PivotRange.TargetStartToWholeTargetRange;
            timeClause.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            timeClause.offset = 6.0;
            timeClause.timeType = TimeType.Months;
            timeClause.pivotDirection = PivotDirection.Backward;
            timeClause.targetPivot = TargetPivot.PivotStart;
            timeClause.type = Type.Pivot;
            timeClause.dataCond = bmiEncounterCodeSet(timeClause, ref lastId);
            // //    bmi recorded clause 3:
            hasBmi.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>(new CodeRange[] {
                new CodeRange(
                    new Code("39156-5", "Body mass index (BMI) [Ratio]", null, "2.16.840.1.113883.6.1", "LOINC", null)
                    )
                }));
            // bmi value: any one and only one of the following two clauses AFTER bmi recorded (all clauses must associate to same bmi precedent):
            hasBmi.valueCondition = new ValueCondition(hasBmi, ref lastId);
            // Both value sub-conditions hang off this one valueCondition of hasBmi. Each is marked
            // AND: EqualTo 18.5 and LessThan bmiTargetVal, which is 25 here.
            hasBmi.valueCondition.logicalOperator = LogicalOperator.AND;
            bmiCond = new ValueCondition(hasBmi.valueCondition, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref hasBmi.valueCondition.subColl.list, bmiCond);
            bmiCond.logicalOperator = LogicalOperator.AND;
            bmiCond.equalityOperator = EqualityOperator.EqualTo; // bmi equals
            // The M suffix makes 18.5 a decimal literal, so targetValue holds exactly 18.5 rather
            // than a binary floating-point approximation.
            bmiCond.targetValue = 18.5M; // 18.5
            bmiCond = new ValueCondition(hasBmi.valueCondition, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref hasBmi.valueCondition.subColl.list, bmiCond);
            bmiCond.logicalOperator = LogicalOperator.AND;
            bmiCond.equalityOperator = EqualityOperator.LessThan; // bmi less than
            bmiCond.targetValue = bmiTargetVal;
            // Second numerator group: an OR-marked node with no data type. It holds an order block
            // and a BMI block, both marked AND.
            temp = new DataCondition(numer, null, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref numer.subColl.list, temp);
            temp.logicalOperator = LogicalOperator.OR;
            // The order block is timed by the same two sub-periods as hasBmi and then offers three
            // order alternatives, each marked OR.
            temp2 = new DataCondition(temp, null, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp.subColl.list, temp2);
            temp2.logicalOperator = LogicalOperator.AND;
            temp2.timePeriod = new TimePeriod(temp2, ref lastId);
            temp2.timePeriod.logicalOperator = LogicalOperator.AND;
            timeClause = new TimePeriod(temp2.timePeriod, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp2.timePeriod.subColl.list, timeClause);
            timeClause.logicalOperator = LogicalOperator.OR;
            timeClause.pivotDirection = PivotDirection.Forward;
            timeClause.type = Type.Pivot;
            timeClause.dataCond = bmiEncounterCodeSet(timeClause, ref lastId);
            // //    bmi recorded clause 2:
            timeClause = new TimePeriod(temp2.timePeriod, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp2.timePeriod.subColl.list, timeClause);
            timeClause.logicalOperator = LogicalOperator.OR;
            timeClause.pivotRange = PivotRange.TargetStartToWholeTargetRange;
            timeClause.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            timeClause.offset = 6.0;
            timeClause.timeType = TimeType.Months;
            timeClause.pivotDirection = PivotDirection.Backward;
            timeClause.targetPivot = TargetPivot.PivotStart;
            timeClause.type = Type.Pivot;
            timeClause.dataCond = bmiEncounterCodeSet(timeClause, ref lastId);
            // First alternative: an intervention order from a SQLite value set. Its codeMatch has
            // a Reason condition from a second value set as codeTrigger. Every DataMatch in this
            // file sets both matchDataWrapId and addMatchingToTargetDataWrap.
            temp3 = new DataCondition(temp2, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp2.subColl.list, temp3);
            temp3.logicalOperator = LogicalOperator.OR;
            temp3.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            temp3.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1525");
            temp3.codeMatch = new DataMatch(temp3, ref lastId);
            temp3.codeMatch.logicalOperator = LogicalOperator.AND;
            temp3.codeMatch.matchDataWrapId = true;
            temp3.codeMatch.addMatchingToTargetDataWrap = true;
            temp3.codeMatch.codeTrigger = new DataCondition(temp3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId);
            temp3.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            temp3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            temp3.codeMatch.codeTrigger.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.2387");
            // Second alternative: the same shape with a different order value set and the same
            // Reason value set.
            temp3 = new DataCondition(temp2, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp2.subColl.list, temp3);
            temp3.logicalOperator = LogicalOperator.OR;
            temp3.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            temp3.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1527");
            temp3.codeMatch = new DataMatch(temp3, ref lastId);
            temp3.codeMatch.logicalOperator = LogicalOperator.AND;
            temp3.codeMatch.matchDataWrapId = true;
            temp3.codeMatch.addMatchingToTargetDataWrap = true;
            temp3.codeMatch.codeTrigger = new DataCondition(temp3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId);
            temp3.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            temp3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            temp3.codeMatch.codeTrigger.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.2387");
            // Third alternative: a medication order rather than an intervention order, still tied
            // to the same Reason value set.
            temp3 = new DataCondition(temp2, EnumTypes_CQM.DataType.MedicationOrder, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp2.subColl.list, temp3);
            temp3.logicalOperator = LogicalOperator.OR;
            temp3.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
            temp3.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1498");
            temp3.codeMatch = new DataMatch(temp3, ref lastId);
            temp3.codeMatch.logicalOperator = LogicalOperator.AND;
            temp3.codeMatch.matchDataWrapId = true;
            temp3.codeMatch.addMatchingToTargetDataWrap = true;
            temp3.codeMatch.codeTrigger = new DataCondition(temp3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId);
            temp3.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            temp3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            temp3.codeMatch.codeTrigger.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.2387");
            // BMI block of this group: a BMI reading placed at least 6 months back from the pivot
            // start of its own encounter, using the same LOINC code as hasBmi.
            temp2 = new DataCondition(temp, EnumTypes_CQM.DataType.Bmi, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp.subColl.list, temp2);
            temp2.logicalOperator = LogicalOperator.AND;
            temp2.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
            temp2.timePeriod = new TimePeriod(temp2, ref lastId);
            temp2.timePeriod.logicalOperator = LogicalOperator.AND;
            temp2.timePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
            temp2.timePeriod.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            temp2.timePeriod.offset = 6.0;
            temp2.timePeriod.timeType = TimeType.Months;
            temp2.timePeriod.pivotDirection = PivotDirection.Backward;
            temp2.timePeriod.targetPivot = TargetPivot.PivotStart;
            temp2.timePeriod.type = Type.Pivot;
            temp2.timePeriod.dataCond = bmiEncounterCodeSet(temp2.timePeriod, ref lastId);
            temp2.valueCondition = new ValueCondition(temp2, ref lastId);
            temp2.valueCondition.logicalOperator = LogicalOperator.AND;
            temp2.valueCondition.equalityOperator = EqualityOperator.EqualTo; // bmi equals
            // With bmiTargetVal at 25, this block tests for a BMI value equal to 25.
            temp2.valueCondition.targetValue = bmiTargetVal;
            temp2.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>(new CodeRange[] {
                new CodeRange(
                    new Code("39156-5", "Body mass index (BMI) [Ratio]", null, "2.16.840.1.113883.6.1", "LOINC", null)
                    )
                }));
            // Or, and
            temp = new DataCondition(numer, null, ref lastId);
            // Third numerator group, built the same way as the second. Its first and third order
            // value sets differ while the second is the same. Its Reason trigger is an inline
            // SNOMED CT code instead of a SQLite set, and its BMI must be below 18.5.
            normeto.opti.utilities.ValneVo.Add(ref numer.subColl.list, temp);
            temp.logicalOperator = LogicalOperator.OR;
            // Or, and
            temp2 = new DataCondition(temp, null, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp.subColl.list, temp2);
            temp2.logicalOperator = LogicalOperator.AND;
            temp2.timePeriod = new TimePeriod(temp2, ref lastId);
            temp2.timePeriod.logicalOperator = LogicalOperator.AND;
            timeClause = new TimePeriod(temp2.timePeriod, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp2.timePeriod.subColl.list, timeClause);
            timeClause.logicalOperator = LogicalOperator.OR;
            timeClause.pivotDirection = PivotDirection.Forward;
            timeClause.type = Type.Pivot;
            timeClause.dataCond = bmiEncounterCodeSet(timeClause, ref lastId);
            // //    bmi recorded clause 2:
            timeClause = new TimePeriod(temp2.timePeriod, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp2.timePeriod.subColl.list, timeClause);
            timeClause.logicalOperator = LogicalOperator.OR;
            timeClause.pivotRange = PivotRange.TargetStartToWholeTargetRange;
            timeClause.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            timeClause.offset = 6.0;
            timeClause.timeType = TimeType.Months;
            timeClause.pivotDirection = PivotDirection.Backward;
            timeClause.targetPivot = TargetPivot.PivotStart;
            timeClause.type = Type.Pivot;
            timeClause.dataCond = bmiEncounterCodeSet(timeClause, ref lastId);
            temp3 = new DataCondition(temp2, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp2.subColl.list, temp3);
            temp3.logicalOperator = LogicalOperator.OR;
            temp3.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            temp3.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1528");
            temp3.codeMatch = new DataMatch(temp3, ref lastId);
            temp3.codeMatch.logicalOperator = LogicalOperator.AND;
            temp3.codeMatch.matchDataWrapId = true;
            temp3.codeMatch.addMatchingToTargetDataWrap = true;
            temp3.codeMatch.codeTrigger = new DataCondition(temp3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId);
            temp3.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            temp3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            // The Reason trigger is built inline from a single SNOMED CT code rather than loaded
            // from SQLite. All three alternatives in this group repeat the same inline set.
            temp3.codeMatch.codeTrigger.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>(new CodeRange[] {
                new CodeRange(
                    new Code("248342006", "Underweight (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", null)
                    )
                }));
            temp3 = new DataCondition(temp2, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp2.subColl.list, temp3);
            temp3.logicalOperator = LogicalOperator.OR;
            temp3.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            temp3.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1527");
            temp3.codeMatch = new DataMatch(temp3, ref lastId);
            temp3.codeMatch.logicalOperator = LogicalOperator.AND;
            temp3.codeMatch.matchDataWrapId = true;
            temp3.codeMatch.addMatchingToTargetDataWrap = true;
            temp3.codeMatch.codeTrigger = new DataCondition(temp3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId);
            temp3.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            temp3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            temp3.codeMatch.codeTrigger.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>(new CodeRange[] {
                new CodeRange(
                    new Code("248342006", "Underweight (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", null)
                    )
                }));
            temp3 = new DataCondition(temp2, EnumTypes_CQM.DataType.MedicationOrder, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp2.subColl.list, temp3);
            temp3.logicalOperator = LogicalOperator.OR;
            temp3.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
            temp3.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1499");
            temp3.codeMatch = new DataMatch(temp3, ref lastId);
            temp3.codeMatch.logicalOperator = LogicalOperator.AND;
            temp3.codeMatch.matchDataWrapId = true;
            temp3.codeMatch.addMatchingToTargetDataWrap = true;
            temp3.codeMatch.codeTrigger = new DataCondition(temp3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId);
            temp3.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            temp3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            temp3.codeMatch.codeTrigger.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>(new CodeRange[] {
                new CodeRange(
                    new Code("248342006", "Underweight (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", null)
                    )
                }));
            // BMI block of this group. It has the same timing and LOINC code as the second group's
            // BMI block, but its value must be LessThan 18.5 instead of EqualTo bmiTargetVal.
            temp2 = new DataCondition(temp, EnumTypes_CQM.DataType.Bmi, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref temp.subColl.list, temp2);
            temp2.logicalOperator = LogicalOperator.AND;
            temp2.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
            temp2.timePeriod = new TimePeriod(temp2, ref lastId);
            temp2.timePeriod.logicalOperator = LogicalOperator.AND;
            temp2.timePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
            temp2.timePeriod.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            temp2.timePeriod.offset = 6.0;
            temp2.timePeriod.timeType = TimeType.Months;
            temp2.timePeriod.pivotDirection = PivotDirection.Backward;
            temp2.timePeriod.targetPivot = TargetPivot.PivotStart;
            temp2.timePeriod.type = Type.Pivot;
            temp2.timePeriod.dataCond = bmiEncounterCodeSet(temp2.timePeriod, ref lastId);
            temp2.valueCondition = new ValueCondition(temp2, ref lastId);
            temp2.valueCondition.logicalOperator = LogicalOperator.AND;
            temp2.valueCondition.equalityOperator = EqualityOperator.LessThan; // bmi less than
            temp2.valueCondition.targetValue = 18.5M; // 18.5
            temp2.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>(new CodeRange[] {
                new CodeRange(
                    new Code("39156-5", "Body mass index (BMI) [Ratio]", null, "2.16.840.1.113883.6.1", "LOINC", null)
                    )
                }));
            // The node is already in dataConditionList, so initLogic2 can ignore this return
            // value.
            return numer;
        }

        /// <summary>
        /// The denominator exception is an OR-marked portion with its own time period: at least 6
        /// months back from the pivot start of a qualifying encounter. It holds five OR-marked
        /// order alternatives. Each alternative requires a null flavor for one order value set and
        /// is matched to a Reason from a single shared value set.
        /// </summary>
        protected override DataCondition initLogic_denominatorException(ref long lastId)
        {
            DataCondition exception = null, temp = null;
            exception = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorException, null, ref lastId);
            normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref this.dataConditionList, exception, DataCondition.CompareCqmPortionType());
            exception.logicalOperator = LogicalOperator.OR;       // condition component A
            exception.timePeriod = new TimePeriod(exception, ref lastId);
            exception.timePeriod.logicalOperator = LogicalOperator.AND;
            exception.timePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
            exception.timePeriod.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            exception.timePeriod.offset = 6.0;
            exception.timePeriod.timeType = TimeType.Months;
            exception.timePeriod.pivotDirection = PivotDirection.Backward;
            exception.timePeriod.targetPivot = TargetPivot.PivotStart;
            exception.timePeriod.type = Type.Pivot;
            exception.timePeriod.dataCond = bmiEncounterCodeSet(exception.timePeriod, ref lastId);
            temp = new DataCondition(exception, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref exception.subColl.list, temp);
            temp.logicalOperator = LogicalOperator.OR;
            temp.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            // These orders get no CodeRangeColl. The order value set is kept only as its OID
            // string in requiredValueSet, alongside requireNullflavor.
            temp.requireNullflavor = true;
            // The five requiredValueSet strings are the distinct order value sets that the
            // numerator loads, so each order kind used there has one alternative here.
            temp.requiredValueSet = "2.16.840.1.113883.3.600.1.1525";
            temp.codeMatch = new DataMatch(temp, ref lastId);
            temp.codeMatch.logicalOperator = LogicalOperator.AND;
            temp.codeMatch.matchDataWrapId = true;
            temp.codeMatch.addMatchingToTargetDataWrap = true;
            temp.codeMatch.codeTrigger = new DataCondition(temp.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId);
            temp.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            temp.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            // All five alternatives load this same Reason value set from SQLite.
            temp.codeMatch.codeTrigger.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1502");
            temp = new DataCondition(exception, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref exception.subColl.list, temp);
            temp.logicalOperator = LogicalOperator.OR;
            temp.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            temp.requireNullflavor = true;
            temp.requiredValueSet = "2.16.840.1.113883.3.600.1.1527";
            temp.codeMatch = new DataMatch(temp, ref lastId);
            temp.codeMatch.logicalOperator = LogicalOperator.AND;
            temp.codeMatch.matchDataWrapId = true;
            temp.codeMatch.addMatchingToTargetDataWrap = true;
            temp.codeMatch.codeTrigger = new DataCondition(temp.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId);
            temp.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            temp.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            temp.codeMatch.codeTrigger.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1502");
            temp = new DataCondition(exception, EnumTypes_CQM.DataType.MedicationOrder, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref exception.subColl.list, temp);
            temp.logicalOperator = LogicalOperator.OR;
            temp.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
            temp.requireNullflavor = true;
            temp.requiredValueSet = "2.16.840.1.113883.3.600.1.1498";
            temp.codeMatch = new DataMatch(temp, ref lastId);
            temp.codeMatch.logicalOperator = LogicalOperator.AND;
            temp.codeMatch.matchDataWrapId = true;
            temp.codeMatch.addMatchingToTargetDataWrap = true;
            temp.codeMatch.codeTrigger = new DataCondition(temp.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId);
            temp.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            temp.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            temp.codeMatch.codeTrigger.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1502");
            temp = new DataCondition(exception, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref exception.subColl.list, temp);
            temp.logicalOperator = LogicalOperator.OR;
            temp.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            temp.requireNullflavor = true;
            temp.requiredValueSet = "2.16.840.1.113883.3.600.1.1528";
            temp.codeMatch = new DataMatch(temp, ref lastId);
            temp.codeMatch.logicalOperator = LogicalOperator.AND;
            temp.codeMatch.matchDataWrapId = true;
            temp.codeMatch.addMatchingToTargetDataWrap = true;
            temp.codeMatch.codeTrigger = new DataCondition(temp.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId);
            temp.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            temp.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            temp.codeMatch.codeTrigger.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1502");
            temp = new DataCondition(exception, EnumTypes_CQM.DataType.MedicationOrder, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref exception.subColl.list, temp);
            temp.logicalOperator = LogicalOperator.OR;
            temp.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
            temp.requireNullflavor = true;
            temp.requiredValueSet = "2.16.840.1.113883.3.600.1.1499";
            temp.codeMatch = new DataMatch(temp, ref lastId);
            temp.codeMatch.logicalOperator = LogicalOperator.AND;
            temp.codeMatch.matchDataWrapId = true;
            temp.codeMatch.addMatchingToTargetDataWrap = true;
            temp.codeMatch.codeTrigger = new DataCondition(temp.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId);
            temp.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            temp.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            temp.codeMatch.codeTrigger.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1502");
            return exception;
        }
        /// <summary>
        /// The denominator exclusion is an OR-marked portion with three OR-marked alternatives. The
        /// first is an intervention order, the second a BMI entry with a not-done reason, and the
        /// third an active diagnosis.
        /// </summary>
        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            DataCondition exclusion = null, temp = null;
            exclusion = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorExclusion, null, ref lastId);
            normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref this.dataConditionList, exclusion, DataCondition.CompareCqmPortionType());
            exclusion.logicalOperator = LogicalOperator.OR;       // condition component A
            temp = new DataCondition(exclusion, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref exclusion.subColl.list, temp);
            temp.logicalOperator = LogicalOperator.OR;
            temp.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            // Timing uses LessThan, backward from PivotStart over TargetStartToWholeTargetRange,
            // against a qualifying encounter. No offset or time type is set on this period.
            temp.timePeriod = new TimePeriod(temp, ref lastId);
            temp.timePeriod.logicalOperator = LogicalOperator.AND;
            temp.timePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
            temp.timePeriod.pivotDirection = PivotDirection.Backward;
            temp.timePeriod.equalityOperator = EqualityOperator.LessThan;
            temp.timePeriod.targetPivot = TargetPivot.PivotStart;
            temp.timePeriod.type = Type.Pivot;
            temp.timePeriod.dataCond = bmiEncounterCodeSet(temp.timePeriod, ref lastId);
            temp.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1579");
            temp = new DataCondition(exclusion, EnumTypes_CQM.DataType.Bmi, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref exclusion.subColl.list, temp);
            temp.logicalOperator = LogicalOperator.OR;
            temp.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
            // This is the only condition in the file that sets boolValueTarget, and it sets it to
            // false. No CodeRangeColl is set on it; the only codes attached come through the
            // ReasonBmiNotDone trigger below.
            temp.boolValueTarget = false;
            temp.timePeriod = new TimePeriod(temp, ref lastId);
            temp.timePeriod.logicalOperator = LogicalOperator.AND;
            // Pivots forward from the encounter over TargetEndToWholeTargetRange. Unlike the
            // numerator's BMI blocks, it has no 6-month offset.
            temp.timePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
            temp.timePeriod.pivotDirection = PivotDirection.Forward;
            temp.timePeriod.type = Type.Pivot;
            temp.timePeriod.dataCond = bmiEncounterCodeSet(temp.timePeriod, ref lastId);
            temp.codeMatch = new DataMatch(temp, ref lastId);
            temp.codeMatch.logicalOperator = LogicalOperator.AND;
            temp.codeMatch.matchDataWrapId = true;
            temp.codeMatch.addMatchingToTargetDataWrap = true;
            temp.codeMatch.codeTrigger = new DataCondition(temp.codeMatch, EnumTypes_CQM.DataType.ReasonBmiNotDone, ref lastId);
            temp.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            temp.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            temp.codeMatch.codeTrigger.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.791");
            // Active diagnosis with codes from SQLite. Its period is of type MeasurementPeriod
            // with TargetEndToWholeTargetRange, and it has no encounter pivot.
            temp = new DataCondition(exclusion, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref exclusion.subColl.list, temp);
            temp.logicalOperator = LogicalOperator.OR;
            temp.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive;
            temp.timePeriod = new TimePeriod(temp, ref lastId);
            temp.timePeriod.logicalOperator = LogicalOperator.AND;
            temp.timePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
            temp.timePeriod.pivotDirection = PivotDirection.Forward;
            temp.timePeriod.type = Type.MeasurementPeriod;
            temp.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1623");
            // The node is already in dataConditionList, so initLogic2 can ignore this return
            // value.
            return exclusion;
        }
    }
}
