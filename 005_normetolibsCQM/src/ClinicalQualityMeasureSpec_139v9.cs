/*
 * Builds, once per process, the criteria tree for the measure flagged Cqm139 version 9, then hands
 * out clones of it. The initial population joins an age condition above 65 years with an encounter
 * that must match one of eleven value-set code ranges. The denominator reuses that same
 * initial-population node as its child. The numerator is a falls-screening assessment, and the
 * exclusion is an intervention order or intervention performed. Each top-level portion and a payer
 * condition go into the shared dataConditionList through sorted insertion, and the denominator
 * must be built after the initial population it looks up.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using normeto.opti.utilities;
using PrineVex;
using Itenso.TimePeriod;
using System.Windows.Forms;
using static normeto.libs.MU.Data;
using System.Collections.Concurrent;

namespace normeto.libs.CQM
{
    using LogicalOperator = PrineVex.EnumTypes.LogicalOperator;
    using EqualityOperator = PrineVex.EnumTypes.EqualityOperator;
    using PivotRange = PrineVex.EnumTypes.PivotRange;
    using PivotDirection = PrineVex.EnumTypes.PivotDirection;
    using TargetPivot = PrineVex.EnumTypes.TargetPivot;
    using PeriodType = PrineVex.EnumTypes.Type;
    /// <summary>
    /// Version-9 measure definition; all tree building happens in initLogic2 and its helpers,
    /// driven by getMeasureSpec through the base initLogic.
    /// </summary>
    public class ClinicalQualityMeasureSpec_139v9 : ClinicalQualityMeasureSpec
    {
        /// <summary>
        /// Set only after the cached instance is fully built, so a true value means measureSpec is
        /// ready to clone.
        /// </summary>
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Guards first-time construction so concurrent first callers build the template only once.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// Process-wide template; callers receive clones of it, never this instance itself.
        /// </summary>
        private static ClinicalQualityMeasureSpec_139v9 measureSpec = null;
        /// <summary>
        /// Builds the template on first use, then returns a clone; lastId is threaded by ref
        /// through construction and cloning so node ids keep counting up across calls.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    // Checked again inside the lock because another thread may have finished
                    // building while this one waited.
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_139v9();
                        measureSpec.initLogic(ref lastId);
                        // Raised only after initLogic returns, so a thread passing the outer check
                        // never clones a half-built tree.
                        measureSpec_isInit = true;
                    } //if !this.measureSpec_isInit
                } //lock
            } //if !this.measureSpec_isInit

            // Cloning consumes ids from lastId, so two calls with the same starting value yield
            // the same id ranges.
            return measureSpec.TemplateClone(ref lastId);
        } //func: getMeasureSpec

        protected override ValueSet.Version getValueSetVersion()
        {
            // Selects which value-set release the base class uses for this measure.
            return ValueSet.Version.v2021;
        }

        protected override int getVersion()
        {
            // Stored into the version field as a double by initLogic2.
            return 9;
        }

        protected override string getSpecXmlStr()
        {
            // Spec XML text comes from an embedded resource, not from disk, and is consumed by
            // initFromSpecXml at the end of initLogic2.
            return Files1.Properties.Resources.CMS139v9;
        }

        public override void initLogic2(ref long lastId)
        {
            DataCondition m4_innerQual = null;
            // Measure identity fields are set before any portion is built.
            measureType = new Nullable<EnumTypes_CQM.MeasureType>(EnumTypes_CQM.MeasureType.eCqm);
            measure = new Nullable<EnumTypes_CQM.ClinicalQualityMeasureType>(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm139);
            version = new Nullable<double>(this.getVersion());

            // Must run before initLogic_denominator, which finds the initial-population node by
            // searching dataConditionList; the return values of these four calls are discarded
            // because each node is already in the list.
            this.initLogic_initialPopulation(ref lastId);
            // Reparents the existing initial-population node under the denominator instead of
            // building a second copy.
            this.initLogic_denominator(ref lastId);
            this.initLogic_numerator(ref lastId);
            this.initLogic_denominatorExclusion(ref lastId);

            // Standalone payer condition with no parent, placed in the same sorted list as the
            // measure portions.
            m4_innerQual = new DataCondition(this, EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer,
                EnumTypes_CQM.DataType.PatientCharacteristicPayer, ref lastId);
            // Sorted insertion means list order follows the comparer, not the order of these
            // calls.
            ValneVo.InsertIntoSortedList<DataCondition>(ref this.dataConditionList, m4_innerQual, DataCondition.CompareCqmPortionType());
            m4_innerQual.entryType = new Nullable<EnumTypes_CQM.QrdaCat1EntryType>(EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer);
            m4_innerQual.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.AND);
            m4_innerQual.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            // Same override pair as the initial population, numerator and exclusion nodes: the
            // MIPS standard mapped to one shared identifier.
            m4_innerQual.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            // Code ranges for every leaf are loaded by value-set OID through
            // getCodeRangeCollFromSqlite.
            m4_innerQual.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");

            // Called last, once every condition node exists in dataConditionList.
            this.initFromSpecXml(this.getSpecXmlStr());
        }

        protected override DataCondition initLogic_initialPopulation(ref long lastId)
        {
            DataCondition ip = null,
                m3_65_dc = null, m3_ip_patients = null, ip_encounter = null; //ip_patients[0] has logicalOperator AND and the enc subColl
            TimePeriod m3_ip_patientPivot = null, m3_ip_patientPivot2 = null;

            // Parent is null here; initLogic_denominator later sets the denominator as its parent.
            ip = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref this.dataConditionList, ip, DataCondition.CompareCqmPortionType());
            ip.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            ip.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            ip.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.AND);

            // First of the two children the initial population ANDs together: the age check.
            m3_65_dc = new DataCondition(ip, null, ref lastId);
            ValneVo.Add<Logic>(ref ip.subColl.list, m3_65_dc);

            m3_65_dc.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.AND);
            m3_65_dc.ageTarget = new AgeTarget(m3_65_dc, ref lastId);
            m3_65_dc.ageTarget.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.AND);
            // Age rule is GreaterThan with a 65-year bound, so it is a strict comparison rather
            // than 65 or older.
            m3_65_dc.ageTarget.equalityOperator = new Nullable<EqualityOperator>(EqualityOperator.GreaterThan);
            m3_65_dc.ageTarget.yearValue = new Nullable<int>(65);
            // The age check carries its own time period, which holds the two year pivots below.
            m3_65_dc.ageTarget.timePeriod = new TimePeriod(m3_65_dc.ageTarget, ref lastId);
            m3_65_dc.ageTarget.timePeriod.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.AND);

            // First pivot: years, Future direction, EqualTo, anchored at the pivot start.
            m3_ip_patientPivot = new TimePeriod(m3_65_dc.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref m3_65_dc.ageTarget.timePeriod.subColl.list, m3_ip_patientPivot);
            m3_ip_patientPivot.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            m3_ip_patientPivot.pivotRange = new Nullable<PivotRange>(PivotRange.Years);
            m3_ip_patientPivot.pivotDirection = new Nullable<PivotDirection>(PivotDirection.Future);
            m3_ip_patientPivot.equalityOperator = new Nullable<EqualityOperator>(EqualityOperator.EqualTo);
            m3_ip_patientPivot.targetPivot = new Nullable<TargetPivot>(TargetPivot.PivotStart);
            m3_ip_patientPivot.type = new Nullable<PeriodType>(PeriodType.NONE);

            // Second pivot differs from the first only in having direction NONE and no equality
            // operator set.
            m3_ip_patientPivot2 = new TimePeriod(m3_65_dc.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref m3_65_dc.ageTarget.timePeriod.subColl.list, m3_ip_patientPivot2);
            m3_ip_patientPivot2.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            m3_ip_patientPivot2.pivotRange = new Nullable<PivotRange>(PivotRange.Years);
            m3_ip_patientPivot2.pivotDirection = new Nullable<PivotDirection>(PivotDirection.NONE);
            m3_ip_patientPivot2.targetPivot = new Nullable<TargetPivot>(TargetPivot.PivotStart);
            m3_ip_patientPivot2.type = new Nullable<PeriodType>(PeriodType.NONE);

            // Second AND child of the initial population: an encounter, whose code-range children
            // below are its alternatives.
            m3_ip_patients = new DataCondition(ip, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref ip.subColl.list, m3_ip_patients);

            m3_ip_patients.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.AND);
            m3_ip_patients.entryType = new Nullable<EnumTypes_CQM.QrdaCat1EntryType>(EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed);
            // Encounter window is expressed in days looking into the past, the same settings the
            // numerator and exclusion use.
            m3_ip_patients.timePeriod = new TimePeriod(m3_ip_patients, ref lastId);
            m3_ip_patients.timePeriod.pivotRange = new Nullable<PivotRange>(PivotRange.Days);
            m3_ip_patients.timePeriod.pivotDirection = new Nullable<PivotDirection>(PivotDirection.Past);
            m3_ip_patients.timePeriod.type = new Nullable<PeriodType>(PeriodType.NONE);

            // Eleven leaf children follow, each with logical operator None and one value set's
            // code ranges.
            ip_encounter = new DataCondition(m3_ip_patients, null, ref lastId);
            ValneVo.Add<Logic>(ref m3_ip_patients.subColl.list, ip_encounter);
            ip_encounter.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            ip_encounter.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");

            // Reassigning ip_encounter does not lose the previous node, which is already held in
            // m3_ip_patients.subColl.
            ip_encounter = new DataCondition(m3_ip_patients, null, ref lastId);
            ValneVo.Add<Logic>(ref m3_ip_patients.subColl.list, ip_encounter);
            ip_encounter.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            ip_encounter.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");

            ip_encounter = new DataCondition(m3_ip_patients, null, ref lastId);
            ValneVo.Add<Logic>(ref m3_ip_patients.subColl.list, ip_encounter);
            ip_encounter.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            ip_encounter.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");

            ip_encounter = new DataCondition(m3_ip_patients, null, ref lastId);
            ValneVo.Add<Logic>(ref m3_ip_patients.subColl.list, ip_encounter);
            ip_encounter.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            ip_encounter.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");

            ip_encounter = new DataCondition(m3_ip_patients, null, ref lastId);
            ValneVo.Add<Logic>(ref m3_ip_patients.subColl.list, ip_encounter);
            ip_encounter.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            ip_encounter.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");

            ip_encounter = new DataCondition(m3_ip_patients, null, ref lastId);
            ValneVo.Add<Logic>(ref m3_ip_patients.subColl.list, ip_encounter);
            ip_encounter.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            ip_encounter.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");

            ip_encounter = new DataCondition(m3_ip_patients, null, ref lastId);
            ValneVo.Add<Logic>(ref m3_ip_patients.subColl.list, ip_encounter);
            ip_encounter.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            ip_encounter.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1026");

            ip_encounter = new DataCondition(m3_ip_patients, null, ref lastId);
            ValneVo.Add<Logic>(ref m3_ip_patients.subColl.list, ip_encounter);
            ip_encounter.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            ip_encounter.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1013");

            ip_encounter = new DataCondition(m3_ip_patients, null, ref lastId);
            ValneVo.Add<Logic>(ref m3_ip_patients.subColl.list, ip_encounter);
            ip_encounter.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            ip_encounter.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");

            ip_encounter = new DataCondition(m3_ip_patients, null, ref lastId);
            ValneVo.Add<Logic>(ref m3_ip_patients.subColl.list, ip_encounter);
            ip_encounter.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            ip_encounter.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");

            ip_encounter = new DataCondition(m3_ip_patients, null, ref lastId);
            ValneVo.Add<Logic>(ref m3_ip_patients.subColl.list, ip_encounter);
            ip_encounter.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            ip_encounter.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1066");

            // Returned for the base signature; initLogic2 ignores it because the node is already
            // in dataConditionList.
            return ip;
        } //func: initLogic_initialPopulation

        protected override DataCondition initLogic_denominator(ref long lastId)
        {
            DataCondition ip = null, den = null;

            // Denominator holds no codes of its own; its only content is the initial-population
            // child.
            den = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Denominator, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref this.dataConditionList, den, DataCondition.CompareCqmPortionType());
            den.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.AND); //overall logicOp with IP is AND

            // Throwaway search key: only its InitialPopulation portion matters to the comparer
            // used in the lookup.
            ip = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, false, ref lastId);
            // Finds the node inserted by initLogic_initialPopulation using the same comparer as
            // the insertion, which is why that method must already have run.
            ip = ValneVo.SearchList_GetFirstMatching<DataCondition>(ip, this.dataConditionList, DataCondition.CompareCqmPortionType());
            // The node now has both a list entry and a parent, so it appears as its own portion
            // and as a denominator child.
            ip.parent = den;
            ValneVo.Add<Logic>(ref den.subColl.list, ip); //IP as child of the denominator, logically AND'd with it

            return den;
        } //func: initLogic_denominator

        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            DataCondition num_fall = null;

            // Numerator is one leaf: a falls-screening entry recorded as AssessmentPerformed, with
            // its own value set and no children.
            num_fall = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator,
                EnumTypes_CQM.DataType.FallsScreening, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref this.dataConditionList, num_fall, DataCondition.CompareCqmPortionType());
            num_fall.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.AND);
            num_fall.entryType = new Nullable<EnumTypes_CQM.QrdaCat1EntryType>(EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed);
            num_fall.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            num_fall.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            num_fall.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.118.12.1028");

            // Numerator timing mirrors the encounter window: days, past direction, type NONE.
            num_fall.timePeriod = new TimePeriod(num_fall, ref lastId);
            num_fall.timePeriod.pivotRange = new Nullable<PivotRange>(PivotRange.Days);
            num_fall.timePeriod.pivotDirection = new Nullable<PivotDirection>(PivotDirection.Past);
            num_fall.timePeriod.type = new Nullable<PeriodType>(PeriodType.NONE);

            return num_fall;
        } //initLogic_numerator

        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            DataCondition deExc = null, defExc = null, definExc = null;

            // Top-level exclusion node with operator None; its single child carries the timing and
            // the alternatives.
            deExc = deExc = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorExclusion, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref this.dataConditionList, deExc, DataCondition.CompareCqmPortionType());
            deExc.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            deExc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            deExc.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // Intermediate node exists to hold the time period shared by both intervention
            // children.
            definExc = new DataCondition(deExc, null, ref lastId);
            ValneVo.Add<Logic>(ref deExc.subColl.list, definExc);
            definExc.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            definExc.timePeriod = new TimePeriod(definExc, ref lastId);
            definExc.timePeriod.pivotRange = new Nullable<PivotRange>(PivotRange.Days);
            definExc.timePeriod.pivotDirection = new Nullable<PivotDirection>(PivotDirection.Past);
            definExc.timePeriod.type = new Nullable<PeriodType>(PeriodType.NONE);

            // Intervention order alternative, exported with entry type InterventionOrder.
            defExc = new DataCondition(definExc, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
            ValneVo.Add<Logic>(ref definExc.subColl.list, defExc);
            defExc.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            defExc.entryType = new Nullable<EnumTypes_CQM.QrdaCat1EntryType>(EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder);
            defExc.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113762.1.4.1108.15");

            // Uses the same value set as the order child, but its data type is
            // InterventionPerformed while its entry type is ProcedurePerformed.
            defExc = new DataCondition(definExc, EnumTypes_CQM.DataType.InterventionPerformed, ref lastId);
            ValneVo.Add<Logic>(ref definExc.subColl.list, defExc);
            defExc.logicalOperator = new Nullable<LogicalOperator>(LogicalOperator.None);
            defExc.entryType = new Nullable<EnumTypes_CQM.QrdaCat1EntryType>(EnumTypes_CQM.QrdaCat1EntryType.ProcedurePerformed);
            defExc.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113762.1.4.1108.15");

            // Returned for the base signature; initLogic2 discards it because the node is already
            // in the sorted list.
            return deExc;
        } //func: initLogic_denominatorExclusion
    }
}
