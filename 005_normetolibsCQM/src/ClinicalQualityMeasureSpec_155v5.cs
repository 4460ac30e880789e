/*
 * Builds and caches a rule tree of DataCondition, AgeTarget and TimePeriod nodes, loads its spec
 * XML, and hands each caller a clone of the cached template. The first getMeasureSpec call
 * constructs the single instance under a lock. initLogic2 then sets the measure identity and
 * builds each portion in a fixed order: initial population, denominator, numerator, denominator
 * exclusion, stratification and payer. The top-level portion nodes go into the shared
 * dataConditionList, and the denominator later finds the initial-population node in that list. A
 * ref lastId counter is passed through every node constructor, the portion builders and the final
 * TemplateClone.
 */
using normeto.opti.utilities;
using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    public class ClinicalQualityMeasureSpec_155v5 : ClinicalQualityMeasureSpec
    {
        /// <summary>
        /// Set to true only after initLogic returns. If initLogic throws, the flag stays false and
        /// the next caller starts again with a new instance.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// The shared template. It is never returned directly; callers get a clone of it.
        /// </summary>
        private static ClinicalQualityMeasureSpec_155v5 measureSpec = null;

        /// <summary>
        /// The first check lets later callers skip the lock. The second check inside the lock stops
        /// two threads that both saw false from building the template twice. Every call, including
        /// the first, returns TemplateClone on the shared instance with the caller's lastId
        /// counter.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (measureSpec_isInit == false)
            {
                lock (measureSpec_lockObj)
                {
                    if (measureSpec_isInit == false)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_155v5();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }

            return measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// Selects the value set version used for this spec's value sets.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2020;
        }
        /// <summary>
        /// getVersion returns 5, and initLogic2 copies it into the double field version.
        /// </summary>
        protected override int getVersion()
        {
            return 5;
        }
        /// <summary>
        /// Returns the spec XML text from an embedded resource. initLogic2 passes it to
        /// initFromSpecXml after the whole tree is built.
        /// </summary>
        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS155v5_3;
        }

        public override bool ONC_Certified
        {
            get { return true; }
        }

        /// <summary>
        /// The order of these calls matters. initLogic_denominator searches dataConditionList for
        /// the initial-population node, so initLogic_initialPopulation must run before it.
        /// initFromSpecXml runs last, after every portion exists.
        /// </summary>
        public override void initLogic2(ref long lastId)
        {
            this.measureType = MeasureType.Cqm;
            this.measure = ClinicalQualityMeasureType.Cqm155;
            this.version = (double)this.getVersion();

            initLogic_initialPopulation(ref lastId);
            initLogic_denominator(ref lastId);
            initLogic_numerator(ref lastId);
            initLogic_denominatorExclusion(ref lastId);
            initLogic_stratification(ref lastId);
            initLogic_patientCharacteristicPayer(ref lastId);

            this.initFromSpecXml(this.getSpecXmlStr());
        }

        /// <summary>
        /// Builds the root: an AND node with two children. The first child is an OR node holding
        /// the age rule. The second is the outpatient-visit subtree. A patient must match both.
        /// </summary>
        protected override DataCondition initLogic_initialPopulation(ref long lastId)
        {
            DataCondition initPop = null;
            DataCondition orOp = null;
            DataCondition basePopCriteria = null;
            AgeTarget ageGroup = null;

            initPop = new DataCondition(this, MeasurePortion.InitialPopulation, null, ref lastId);
            // Top-level portion nodes go into dataConditionList through the sorted-insert helper,
            // keyed by CompareCqmPortionType. The denominator later looks them up with the same
            // comparer.
            ValneVo.InsertIntoSortedList<DataCondition>(ref this.dataConditionList, initPop, DataCondition.CompareCqmPortionType());
            initPop.logicalOperator = LogicalOperator.AND;

            // The parent constructor argument and the Add call are both needed. The constructor
            // records initPop as parent, and Add puts orOp into initPop's child list.
            orOp = new DataCondition(initPop, null, ref lastId);
            ValneVo.Add<Logic>(ref initPop.subColl.list, orOp);
            orOp.logicalOperator = LogicalOperator.OR;

            // A BirthdayAtAge condition whose ageTarget is an AND group. Both age bounds added
            // below must hold.
            basePopCriteria = new DataCondition(orOp, DataType.BirthdayAtAge, ref lastId);
            ValneVo.Add<Logic>(ref orOp.subColl.list, basePopCriteria);
            basePopCriteria.ageTarget = new AgeTarget(basePopCriteria, ref lastId);
            basePopCriteria.ageTarget.logicalOperator = LogicalOperator.AND;

            // Lower bound is yearValue 3 with GreaterThanOrEqualTo. Its time period is one-sided
            // and anchored at Start.
            ageGroup = new AgeTarget(basePopCriteria.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref basePopCriteria.ageTarget.subColl.list, ageGroup);
            ageGroup.logicalOperator = LogicalOperator.AND;
            ageGroup.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            ageGroup.yearValue = 3;
            ageGroup.timePeriod = new TimePeriod(ageGroup, ref lastId);
            ageGroup.timePeriod.logicalOperator = LogicalOperator.AND;
            ageGroup.timePeriod.pivotDirection = PivotDirection.Start;
            ageGroup.timePeriod.type = Type.OneSided;

            // Upper bound is yearValue 17 with LessThan, measured against the year pivot start,
            // InclusiveOn. Combined with the lower bound, an age of 16 passes both children, while
            // 17 fails the LessThan and 2 fails the GreaterThanOrEqualTo.
            ageGroup = new AgeTarget(basePopCriteria.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref basePopCriteria.ageTarget.subColl.list, ageGroup);
            ageGroup.logicalOperator = LogicalOperator.AND;
            ageGroup.equalityOperator = EqualityOperator.LessThan;
            ageGroup.yearValue = 17;
            ageGroup.timePeriod = new TimePeriod(ageGroup, ref lastId);
            ageGroup.timePeriod.logicalOperator = LogicalOperator.AND;
            ageGroup.timePeriod.pivotRange = PivotRange.Year;
            ageGroup.timePeriod.pivotDirection = PivotDirection.After;
            ageGroup.timePeriod.targetPivot = TargetPivot.PivotStart;
            ageGroup.timePeriod.equalityOperator = EqualityOperator.InclusiveOn;
            ageGroup.timePeriod.type = Type.OneSided;

            // The visit subtree does not add itself to its parent, so the caller adds the returned
            // node here.
            orOp = initLogic_outpatientVisitsDataCond(initPop, ref lastId);
            ValneVo.Add<Logic>(ref initPop.subColl.list, orOp);

            return initPop;
        }
        /// <summary>
        /// Returns a new, unattached Procedure/EncounterPerformed node with seven OR children, one
        /// for each value set OID loaded through getCodeRangeCollFromSqlite. Each call builds a
        /// separate tree, so the initial population and the two numerator time periods never share
        /// nodes. Because the method is virtual, a derived spec that overrides it changes all three
        /// places.
        /// </summary>
        protected virtual DataCondition initLogic_outpatientVisitsDataCond(object parent, ref long lastId)
        {
            DataCondition orOp = null;
            DataCondition tempOrOp = null;

            // The node carries its own one-sided time period, anchored at Start over the
            // Tomissionend range. This applies to the whole visit group, not to each code set.
            orOp = new DataCondition(parent, DataType.Procedure, ref lastId);
            orOp.logicalOperator = LogicalOperator.AND;
            orOp.entryType = QrdaCat1EntryType.EncounterPerformed;
            orOp.timePeriod = new TimePeriod(orOp, ref lastId);
            orOp.timePeriod.logicalOperator = LogicalOperator.AND;
            orOp.timePeriod.pivotRange = PivotRange.Tomissionend;
            orOp.timePeriod.pivotDirection = PivotDirection.Start;
            orOp.timePeriod.type = Type.OneSided;

            // Each child has null DataType and only a code range. Being OR-joined, a match on any
            // one of the seven code sets satisfies the group.
            tempOrOp = new DataCondition(orOp, null, ref lastId);
            ValneVo.Add<Logic>(ref orOp.subColl.list, tempOrOp);
            tempOrOp.logicalOperator = LogicalOperator.OR;
            tempOrOp.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1048");

            tempOrOp = new DataCondition(orOp, null, ref lastId);
            ValneVo.Add<Logic>(ref orOp.subColl.list, tempOrOp);
            tempOrOp.logicalOperator = LogicalOperator.OR;
            tempOrOp.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");

            tempOrOp = new DataCondition(orOp, null, ref lastId);
            ValneVo.Add<Logic>(ref orOp.subColl.list, tempOrOp);
            tempOrOp.logicalOperator = LogicalOperator.OR;
            tempOrOp.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1026");

            tempOrOp = new DataCondition(orOp, null, ref lastId);
            ValneVo.Add<Logic>(ref orOp.subColl.list, tempOrOp);
            tempOrOp.logicalOperator = LogicalOperator.OR;
            tempOrOp.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1022");

            tempOrOp = new DataCondition(orOp, null, ref lastId);
            ValneVo.Add<Logic>(ref orOp.subColl.list, tempOrOp);
            tempOrOp.logicalOperator = LogicalOperator.OR;
            tempOrOp.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1024");

            tempOrOp = new DataCondition(orOp, null, ref lastId);
            ValneVo.Add<Logic>(ref orOp.subColl.list, tempOrOp);
            tempOrOp.logicalOperator = LogicalOperator.OR;
            tempOrOp.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1027");

            tempOrOp = new DataCondition(orOp, null, ref lastId);
            ValneVo.Add<Logic>(ref orOp.subColl.list, tempOrOp);
            tempOrOp.logicalOperator = LogicalOperator.OR;
            tempOrOp.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");

            return orOp;
        }

        /// <summary>
        /// The denominator adds no new criteria. It wraps the node already built for the initial
        /// population.
        /// </summary>
        protected override DataCondition initLogic_denominator(ref long lastId)
        {
            DataCondition denominator = null;
            DataCondition initPop = null;
            DataCondition initPopRef = null;

            //Denominator
            denominator = new DataCondition(this, MeasurePortion.Denominator, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref this.dataConditionList, denominator, DataCondition.CompareCqmPortionType());
            denominator.logicalOperator = LogicalOperator.AND;
            // A probe used only as the search key for CompareCqmPortionType. Its null parent and
            // the false argument differ from the constructor used for real portions, and it is
            // never added to any list.
            initPop = new DataCondition(null, MeasurePortion.InitialPopulation, null, false, ref lastId);
            initPopRef = ValneVo.SearchList_GetFirstMatching<DataCondition>(initPop, this.dataConditionList, DataCondition.CompareCqmPortionType());
            // The found node is re-parented here, not copied. After this it sits both in
            // dataConditionList and under the denominator, with the denominator as its recorded
            // parent.
            initPopRef.parent = denominator;
            ValneVo.Add<Logic>(ref denominator.subColl.list, initPopRef);

            return denominator;
        }

        /// <summary>
        /// Builds a numerator split into three population criteria, indexed 0, 1 and 2. Each is an
        /// OR child of the AND root, with its own entry type and time period.
        /// </summary>
        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            DataCondition numerator = null;
            DataCondition numeratorPop1 = null;
            DataCondition tempPop = null;
            DataCondition numeratorPop2 = null;
            DataCondition numeratorPop3 = null;

            //Numerator
            numerator = new DataCondition(this, MeasurePortion.Numerator, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref this.dataConditionList, numerator, DataCondition.CompareCqmPortionType());
            numerator.logicalOperator = LogicalOperator.AND;
            // populationCriteriaSplit is paired with the populationCriteriaIndex values set on
            // each child below. The indexes 0 to 2 follow the order the children are added.
            numerator.populationCriteriaSplit = true;

            // Criterion 0 is a PhysicalExamPerformed group with a one-sided time period. Under it,
            // BMI percentile, height and weight conditions are each tied to their own value set
            // OID.
            numeratorPop1 = new DataCondition(numerator, null, ref lastId);
            ValneVo.Add<Logic>(ref numerator.subColl.list, numeratorPop1);
            numeratorPop1.populationCriteriaIndex = 0;
            numeratorPop1.logicalOperator = LogicalOperator.OR;
            numeratorPop1.entryType = QrdaCat1EntryType.PhysicalExamPerformed;
            numeratorPop1.timePeriod = new TimePeriod(numeratorPop1, ref lastId);
            numeratorPop1.timePeriod.logicalOperator = LogicalOperator.AND;
            numeratorPop1.timePeriod.pivotRange = PivotRange.Tomissionend;
            numeratorPop1.timePeriod.pivotDirection = PivotDirection.Start;
            numeratorPop1.timePeriod.type = Type.OneSided;

            // These three children are marked AND, although the parent group is OR.
            tempPop = new DataCondition(numeratorPop1, DataType.BmiPercentile, ref lastId);
            ValneVo.Add<Logic>(ref numeratorPop1.subColl.list, tempPop);
            tempPop.logicalOperator = LogicalOperator.AND;
            tempPop.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.121.12.1012");

            tempPop = new DataCondition(numeratorPop1, DataType.Height, ref lastId);
            ValneVo.Add<Logic>(ref numeratorPop1.subColl.list, tempPop);
            tempPop.logicalOperator = LogicalOperator.AND;
            tempPop.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.121.12.1014");

            tempPop = new DataCondition(numeratorPop1, DataType.Weight, ref lastId);
            ValneVo.Add<Logic>(ref numeratorPop1.subColl.list, tempPop);
            tempPop.logicalOperator = LogicalOperator.AND;
            tempPop.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.121.12.1015");

            // Criteria 1 and 2 use a two-sided time period whose dataCond is a freshly built visit
            // subtree, parented to the time period rather than to the numerator.
            numeratorPop2 = new DataCondition(numerator, null, ref lastId);
            ValneVo.Add<Logic>(ref numerator.subColl.list, numeratorPop2);
            numeratorPop2.populationCriteriaIndex = 1;
            numeratorPop2.logicalOperator = LogicalOperator.OR;
            numeratorPop2.entryType = QrdaCat1EntryType.InterventionPerformed;
            numeratorPop2.timePeriod = new TimePeriod(numeratorPop2, ref lastId);
            numeratorPop2.timePeriod.logicalOperator = LogicalOperator.AND;
            numeratorPop2.timePeriod.pivotRange = PivotRange.Tomissionend;
            numeratorPop2.timePeriod.pivotDirection = PivotDirection.Start;
            numeratorPop2.timePeriod.type = Type.TwoSided;
            // The parent passed here is the time period, and the result is assigned to dataCond
            // rather than added to a child list. This ties the intervention's timing to an
            // outpatient visit.
            numeratorPop2.timePeriod.dataCond = initLogic_outpatientVisitsDataCond(numeratorPop2.timePeriod, ref lastId);

            tempPop = new DataCondition(numeratorPop2, DataType.InterventionPerformed, ref lastId);
            ValneVo.Add<Logic>(ref numeratorPop2.subColl.list, tempPop);
            tempPop.logicalOperator = LogicalOperator.AND;
            tempPop.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.195.12.1003");

            // Criterion 2 has the same structure as criterion 1 but a different intervention value
            // set. It also builds its own visit subtree instead of reusing criterion 1's.
            numeratorPop3 = new DataCondition(numerator, null, ref lastId);
            ValneVo.Add<Logic>(ref numerator.subColl.list, numeratorPop3);
            numeratorPop3.populationCriteriaIndex = 2;
            numeratorPop3.logicalOperator = LogicalOperator.OR;
            numeratorPop3.entryType = QrdaCat1EntryType.InterventionPerformed;
            numeratorPop3.timePeriod = new TimePeriod(numeratorPop3, ref lastId);
            numeratorPop3.timePeriod.logicalOperator = LogicalOperator.AND;
            numeratorPop3.timePeriod.pivotRange = PivotRange.Tomissionend;
            numeratorPop3.timePeriod.pivotDirection = PivotDirection.Start;
            numeratorPop3.timePeriod.type = Type.TwoSided;
            numeratorPop3.timePeriod.dataCond = initLogic_outpatientVisitsDataCond(numeratorPop3.timePeriod, ref lastId);

            tempPop = new DataCondition(numeratorPop3, DataType.InterventionPerformed, ref lastId);
            ValneVo.Add<Logic>(ref numeratorPop3.subColl.list, tempPop);
            tempPop.logicalOperator = LogicalOperator.AND;
            tempPop.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.118.12.1035");

            return numerator;
        }

        /// <summary>
        /// A single leaf portion with no children: an active diagnosis, matched against one value
        /// set, within a one-sided time period.
        /// </summary>
        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            DataCondition denExcep = null;

            //Denominator Exclusion
            denExcep = new DataCondition(this, MeasurePortion.DenominatorExclusion, DataType.Diagnosis, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref this.dataConditionList, denExcep, DataCondition.CompareCqmPortionType());
            // OR on this top-level node, while the other portions use AND.
            denExcep.logicalOperator = LogicalOperator.OR;
            denExcep.entryType = QrdaCat1EntryType.DiagnosisActive;
            denExcep.timePeriod = new TimePeriod(denExcep, ref lastId);
            denExcep.timePeriod.logicalOperator = LogicalOperator.AND;
            denExcep.timePeriod.pivotRange = PivotRange.Tomissionend;
            denExcep.timePeriod.pivotDirection = PivotDirection.Start;
            denExcep.timePeriod.type = Type.OneSided;
            denExcep.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.378");

            return denExcep;
        }

        /// <summary>
        /// Builds two age strata as children of a split node, indexes 0 and 1. Stratum 0 bounds age
        /// at 3 (GreaterThanOrEqualTo) and 11 (LessThan). Stratum 1 bounds it at 11
        /// (GreaterThanOrEqualTo) and 17 (LessThan). An age of 11 fails stratum 0's LessThan 11 and
        /// passes stratum 1's lower bound, so it falls only in stratum 1.
        /// </summary>
        protected override DataCondition initLogic_stratification(ref long lastId)
        {
            DataCondition stratification = null;
            DataCondition stratification1 = null;
            TimePeriod timePeriod = null;
            AgeTarget ageGroup = null;

            //Strat1
            stratification = new DataCondition(this, MeasurePortion.Stratification, DataType.BirthdayAtAge, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref this.dataConditionList, stratification, DataCondition.CompareCqmPortionType());
            stratification.logicalOperator = LogicalOperator.AND;
            // stratificationSplit works together with the stratificationSplitIndex on each child.
            stratification.stratificationSplit = true;

            // Each stratum is an OR child whose ageTarget is an AND group of a lower and an upper
            // AgeTarget.
            stratification1 = new DataCondition(stratification, null, ref lastId);
            ValneVo.Add<Logic>(ref stratification.subColl.list, stratification1);
            stratification1.logicalOperator = LogicalOperator.OR;
            stratification1.stratificationSplitIndex = 0;
            stratification1.ageTarget = new AgeTarget(stratification1, ref lastId);
            stratification1.ageTarget.logicalOperator = LogicalOperator.AND;

            ageGroup = new AgeTarget(stratification1.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref stratification1.ageTarget.subColl.list, ageGroup);
            ageGroup.logicalOperator = LogicalOperator.AND;
            ageGroup.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            ageGroup.yearValue = 3;
            ageGroup.timePeriod = new TimePeriod(ageGroup, ref lastId);
            ageGroup.timePeriod.logicalOperator = LogicalOperator.AND;

            // The lower bound's time period is not a single leaf. It is an AND group over two
            // OR-joined one-sided year periods: one with Before and Lastweek, and one with
            // PivotDirection.None. Either one can satisfy the group.
            timePeriod = new TimePeriod(ageGroup.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref ageGroup.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.OR;
            timePeriod.pivotRange = PivotRange.Year;
            timePeriod.pivotDirection = PivotDirection.Before;
            timePeriod.equalityOperator = EqualityOperator.Lastweek;            
            timePeriod.targetPivot = TargetPivot.PivotStart;
            timePeriod.type = Type.OneSided;

            timePeriod = new TimePeriod(ageGroup.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref ageGroup.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.OR;
            timePeriod.pivotRange = PivotRange.Year;
            timePeriod.pivotDirection = PivotDirection.None;
            timePeriod.targetPivot = TargetPivot.PivotStart;
            timePeriod.type = Type.OneSided;

            // The upper bound uses one year period anchored at PivotStart with InclusiveOn, the
            // same shape as the initial population's upper bound.
            ageGroup = new AgeTarget(stratification1.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref stratification1.ageTarget.subColl.list, ageGroup);
            ageGroup.logicalOperator = LogicalOperator.AND;
            ageGroup.equalityOperator = EqualityOperator.LessThan;
            ageGroup.yearValue = 11;
            ageGroup.timePeriod = new TimePeriod(ageGroup, ref lastId);
            ageGroup.timePeriod.logicalOperator = LogicalOperator.AND;
            ageGroup.timePeriod.pivotRange = PivotRange.Year;
            ageGroup.timePeriod.pivotDirection = PivotDirection.After;
            ageGroup.timePeriod.targetPivot = TargetPivot.PivotStart;
            ageGroup.timePeriod.equalityOperator = EqualityOperator.InclusiveOn;
            ageGroup.timePeriod.type = Type.OneSided;

            // Stratum 1 repeats stratum 0's structure, including the two OR-joined lower-bound
            // periods. Only the bounds change, to 11 and 17.
            stratification1 = new DataCondition(stratification, null, ref lastId);
            ValneVo.Add<Logic>(ref stratification.subColl.list, stratification1);
            stratification1.logicalOperator = LogicalOperator.OR;
            stratification1.stratificationSplitIndex = 1;
            stratification1.ageTarget = new AgeTarget(stratification1, ref lastId);
            stratification1.ageTarget.logicalOperator = LogicalOperator.AND;

            ageGroup = new AgeTarget(stratification1.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref stratification1.ageTarget.subColl.list, ageGroup);
            ageGroup.logicalOperator = LogicalOperator.AND;
            ageGroup.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            ageGroup.yearValue = 11;
            ageGroup.timePeriod = new TimePeriod(ageGroup, ref lastId);
            ageGroup.timePeriod.logicalOperator = LogicalOperator.AND;

            timePeriod = new TimePeriod(ageGroup.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref ageGroup.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.OR;
            timePeriod.pivotRange = PivotRange.Year;
            timePeriod.pivotDirection = PivotDirection.Before;
            timePeriod.equalityOperator = EqualityOperator.Lastweek;
            timePeriod.targetPivot = TargetPivot.PivotStart;
            timePeriod.type = Type.OneSided;

            timePeriod = new TimePeriod(ageGroup.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref ageGroup.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.OR;
            timePeriod.pivotRange = PivotRange.Year;
            timePeriod.pivotDirection = PivotDirection.None;
            timePeriod.targetPivot = TargetPivot.PivotStart;
            timePeriod.type = Type.OneSided;

            ageGroup = new AgeTarget(stratification1.ageTarget, ref lastId);
            ValneVo.Add<Logic>(ref stratification1.ageTarget.subColl.list, ageGroup);
            ageGroup.logicalOperator = LogicalOperator.AND;
            ageGroup.equalityOperator = EqualityOperator.LessThan;
            ageGroup.yearValue = 17;
            ageGroup.timePeriod = new TimePeriod(ageGroup, ref lastId);
            ageGroup.timePeriod.logicalOperator = LogicalOperator.AND;
            ageGroup.timePeriod.pivotRange = PivotRange.Year;
            ageGroup.timePeriod.pivotDirection = PivotDirection.After;
            ageGroup.timePeriod.targetPivot = TargetPivot.PivotStart;
            ageGroup.timePeriod.equalityOperator = EqualityOperator.InclusiveOn;
            ageGroup.timePeriod.type = Type.OneSided;

            return stratification;
        }

        /// <summary>
        /// Payer data criteria. The default code range comes from one value set OID, plus a
        /// separate override entry for one standard.
        /// </summary>
        protected override DataCondition initLogic_patientCharacteristicPayer(ref long lastId)
        {
            DataCondition payerListDataCond = null;

            // data criteria - entryType : PatientCharacteristicPayer
            payerListDataCond = new DataCondition(this, MeasurePortion.PatientCharacteristicPayer, DataType.PatientCharacteristicPayer, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref this.dataConditionList, payerListDataCond, DataCondition.CompareCqmPortionType());
            payerListDataCond.entryType = QrdaCat1EntryType.PatientCharacteristicPayer;
            payerListDataCond.logicalOperator = LogicalOperator.AND;
            // The override collection must be created before add is called on it. The single entry
            // pairs CqmStandard.MIPS with its own value set OID, kept apart from the CodeRangeColl
            // below.
            payerListDataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            payerListDataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            payerListDataCond.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");

            return payerListDataCond;
        }

    }
}
