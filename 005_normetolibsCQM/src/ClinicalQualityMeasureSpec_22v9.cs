/*
 * Builds, once, the condition tree that defines quality measure 22 version 9, and hands every
 * caller a clone of it. getMeasureSpec creates one template under a lock and returns TemplateClone
 * of it, passing the caller's lastId counter through both construction and cloning. initLogic2
 * sets the measure fields and calls the population builders in a fixed order, each inserting a
 * root DataCondition into dataConditionList sorted by portion type. It then adds a payer condition
 * and loads the CMS22v9 spec XML resource. Most subtrees start from
 * qualifyingEncounterDuringMeasurementPeriod, then add DataMatch triggers, TimePeriod windows and
 * ValueCondition thresholds; value sets come by OID string from getCodeRangeCollFromSqlite.
 */
using normeto.libs;
using normeto.libs.CQM;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using PrineVex;


namespace normeto.libs.CQM
{
    using Type = PrineVex.EnumTypes.Type;
    using EnumTypes = PrineVex.EnumTypes;
    using LogicalOperator = PrineVex.EnumTypes.LogicalOperator;
    using EqualityOperator = PrineVex.EnumTypes.EqualityOperator;
    using PivotRange = PrineVex.EnumTypes.PivotRange;
    using PivotDirection = PrineVex.EnumTypes.PivotDirection;
    using TargetPivot = PrineVex.EnumTypes.TargetPivot;
    using TimeType = PrineVex.EnumTypes.TimeType;
    /// <summary>
    /// Measure specification whose logic is assembled in code rather than parsed, one protected
    /// builder per population plus reusable encounter helpers; the helpers are virtual so a
    /// subclass can swap one branch without rebuilding the rest.
    /// </summary>
    public class ClinicalQualityMeasureSpec_22v9 : ClinicalQualityMeasureSpec
    {
        /// <summary>
        /// Guards the template; it is set only after initLogic has returned, so a reader outside
        /// the lock never treats a half-built template as ready.
        /// </summary>
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Lock object used only for the one-time construction of the shared template.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// Single shared template; callers never receive it directly, only clones made from it.
        /// </summary>
        private static ClinicalQualityMeasureSpec_22v9 measureSpec = null;

        /// <summary>
        /// Returns a fresh clone of the shared template. On the first call the template is built,
        /// which draws ids from lastId, and the clone then draws further ids from the same counter.
        /// The caller's counter therefore keeps advancing across the build and every later clone.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec( ref long lastId )
        {
            // Fast path: once the template exists, no lock is taken and the method goes straight
            // to cloning.
            if ( !measureSpec_isInit )
            {
                lock ( measureSpec_lockObj )
                {
                    // Rechecked inside the lock so that two threads racing past the first check
                    // build the template only once; the second one finds the flag already set.
                    if ( !measureSpec_isInit )
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_22v9();
                        // The flag is raised only after this call finishes, so other threads keep
                        // waiting on the lock until the tree is complete.
                        measureSpec.initLogic( ref lastId );
                        measureSpec_isInit = true;
                    }
                }
            }

            // Each call clones, so callers can change their copy without touching the template or
            // each other's copies.
            return measureSpec.TemplateClone( ref lastId );
        }

        /// <summary>
        /// Tells the base class which value set release the OID lookups in this class are resolved
        /// against.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2018;
        }

        /// <summary>
        /// Measure version number; initLogic2 also copies it into the version field.
        /// </summary>
        protected override int getVersion()
        {
            return 9;
        }

        /// <summary>
        /// The spec XML comes from an embedded resource rather than from disk; initLogic2 hands
        /// this string to initFromSpecXml.
        /// </summary>
        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS22v9;
        }

        /// <summary>
        /// Fills in the whole measure. The call order matters. The initial population must exist in
        /// dataConditionList before the denominator runs, because the denominator finds that node
        /// there and attaches it as a child. The spec XML is applied only after every hand-built
        /// condition is in place.
        /// </summary>
        public override void initLogic2( ref long lastId )
        {
            DataCondition dc = null;

            // Measure type, measure identity and version are set before any builder runs.
            measureType = EnumTypes_CQM.MeasureType.eCqm;
            measure = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm22;
            version = getVersion();

            // Must come first: initLogic_denominator searches dataConditionList for the node this
            // call inserts.
            initLogic_initialPopulation( ref lastId );
            initLogic_denominator( ref lastId );
            initLogic_numerator( ref lastId );
            initLogic_denominatorExclusion( ref lastId );
            initLogic_denominatorException( ref lastId );

            // Payer characteristic condition: it is inserted into the sorted list like the
            // population roots, but it is not returned from a builder and has no subconditions,
            // only its value set and standard override.
            dc = new DataCondition( this, EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer, EnumTypes_CQM.DataType.PatientCharacteristicPayer, ref lastId );
            ValneVo.InsertIntoSortedList( ref dataConditionList, dc, DataCondition.CompareCqmPortionType() );
            dc.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;
            dc.logicalOperator = LogicalOperator.AND;
            dc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dc.standOverrideValueSetColl.add( new StandardOverrideValueSet( EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99" ) );
            // Codes come from the local value set store, keyed by the OID string.
            dc.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.114222.4.11.3591" );

            // Runs last, so the XML is applied to a tree that already holds every condition built
            // above.
            initFromSpecXml( getSpecXmlStr() );
            return;
        }

        /// <summary>
        /// Builds the initial population root: an encounter from the qualifying value set whose
        /// time period is the measurement period, AND an age of at least 18 years. The node is
        /// inserted into dataConditionList and also returned, and the denominator later reuses this
        /// same object.
        /// </summary>
        protected override DataCondition initLogic_initialPopulation( ref long lastId )
        {
            DataCondition dc = null;
            TimePeriod tp;

            // Unlike the qualifying encounter helper, this node carries the Encounter data type
            // and the InitialPopulation portion, but it uses the same value set OID and the same
            // measurement-period settings.
            dc = new DataCondition( this, EnumTypes_CQM.MeasurePortion.InitialPopulation, EnumTypes_CQM.DataType.Encounter, ref lastId );
            ValneVo.InsertIntoSortedList( ref dataConditionList, dc, DataCondition.CompareCqmPortionType() );

            dc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            // Each population root carries the same override: under the MIPS entry of CqmStandard,
            // a different value set OID is used.
            dc.standOverrideValueSetColl.add( new StandardOverrideValueSet( EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99" ) );

            dc.logicalOperator = LogicalOperator.AND;
            // Age rule: yearValue 18 with GreaterThanOrEqualTo, so a patient who is exactly 18
            // passes and a 17-year-old does not.
            dc.ageTarget = new AgeTarget( dc, ref lastId );
            dc.ageTarget.logicalOperator = LogicalOperator.AND;
            dc.ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            dc.ageTarget.yearValue = 18;

            // The age window is a parent TimePeriod whose two subperiods are joined by OR; the
            // parent itself holds no pivot settings.
            dc.ageTarget.timePeriod = new TimePeriod( dc.ageTarget, ref lastId );
            dc.ageTarget.timePeriod.logicalOperator = LogicalOperator.AND;
            // First alternative: a point before the measurement period, StartsWithinTimePeriod,
            // pivoting on the period start.
            tp = new TimePeriod( dc.ageTarget.timePeriod, ref lastId );
            ValneVo.Add( ref dc.ageTarget.timePeriod.subColl.list, tp );
            tp.logicalOperator = LogicalOperator.OR;
            tp.pivotRange = PivotRange.Point;
            tp.pivotDirection = PivotDirection.Before;
            tp.equalityOperator = EqualityOperator.StartsWithinTimePeriod;
            tp.targetPivot = TargetPivot.PivotStart;
            tp.type = Type.MeasurePeriod;

            // Second alternative: a point at the measurement period start with no pivot direction.
            // Either subperiod satisfies the age check.
            tp = new TimePeriod( dc.ageTarget.timePeriod, ref lastId );
            ValneVo.Add( ref dc.ageTarget.timePeriod.subColl.list, tp );
            tp.logicalOperator = LogicalOperator.OR;
            tp.pivotRange = PivotRange.Point;
            tp.pivotDirection = PivotDirection.None;
            tp.targetPivot = TargetPivot.PivotStart;
            tp.type = Type.MeasurePeriod;

            // Encounter window: a time range after the pivot, typed as the measurement period;
            // qualifyingEncounterDuringMeasurementPeriod uses the same settings.
            dc.timePeriod = new TimePeriod( dc, ref lastId );
            dc.timePeriod.logicalOperator = LogicalOperator.AND;
            dc.timePeriod.pivotRange = PivotRange.TimeRange;
            dc.timePeriod.pivotDirection = PivotDirection.After;
            dc.timePeriod.type = Type.MeasurePeriod;

            // Same OID string as the qualifying encounter helper, so both draw their encounter
            // codes from one value set.
            dc.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.600.1920" );

            return dc;
        }

        /// <summary>
        /// Builds the denominator as an AND wrapper around the initial population. No new criteria
        /// are added, so its membership follows the initial population.
        /// </summary>
        protected override DataCondition initLogic_denominator( ref long lastId )
        {
            DataCondition dc = null;
            DataCondition iPop = null;
            DataCondition iPopCp = null;

            // The null data type marks this node as a pure grouping node: only its children decide
            // the match.
            dc = new DataCondition( this, EnumTypes_CQM.MeasurePortion.Denominator, null, ref lastId );
            ValneVo.InsertIntoSortedList( ref dataConditionList, dc, DataCondition.CompareCqmPortionType() );

            dc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dc.standOverrideValueSetColl.add( new StandardOverrideValueSet( EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99" ) );

            dc.logicalOperator = LogicalOperator.AND;

            // Throwaway probe carrying only the InitialPopulation portion, used as the search key
            // for the comparer that keeps dataConditionList sorted.
            iPop = new DataCondition( null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, false, ref lastId );
            iPopCp = ValneVo.SearchList_GetFirstMatching( iPop, dataConditionList, DataCondition.CompareCqmPortionType() );
            // The found node is reparented rather than copied, so after this line the initial
            // population object sits both in dataConditionList and under the denominator.
            iPopCp.parent = dc;
            ValneVo.Add( ref dc.subColl.list, iPopCp );

            return dc;
        }

        /// <summary>
        /// Builds the numerator as an AND root over four OR'd branches: a normal reading; a
        /// prehypertensive reading with an intervention or referral; a first high reading with an
        /// intervention or referral; or a second high reading with an intervention or referral. In
        /// each follow-up branch the reading's encounter carries a Relative time period whose
        /// dataCond groups the acceptable responses.
        /// </summary>
        protected override DataCondition initLogic_numerator( ref long lastId )
        {
            DataCondition dc = null;
            DataCondition dc2 = null;
            DataCondition dc3 = null;
            TimePeriod tp = null;

            dc = new DataCondition( this, EnumTypes_CQM.MeasurePortion.Numerator, null, ref lastId );
            ValneVo.InsertIntoSortedList( ref dataConditionList, dc, DataCondition.CompareCqmPortionType() );

            dc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dc.standOverrideValueSetColl.add( new StandardOverrideValueSet( EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99" ) );

            dc.logicalOperator = LogicalOperator.AND;

            // Branch 1: a normal reading needs no follow-up, so nothing further is attached here.
            dc2 = encounterWithNormalBloodPressureReading( dc, ref lastId );
            ValneVo.Add( ref dc.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;

            // Branch 2: prehypertensive reading. The Relative time period added next links it to
            // the response group built below.
            dc2 = encounterWithPrehypertensiveBloodPressureReading( dc, ref lastId );
            ValneVo.Add( ref dc.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            // Relative pivot range: the window is defined by the dataCond attached to it, not by
            // fixed dates.
            dc2.timePeriod = new TimePeriod( dc2, ref lastId );
            dc2.timePeriod.logicalOperator = LogicalOperator.AND;
            dc2.timePeriod.pivotRange = PivotRange.Relative;

            // Grouping node with no data type whose children are the OR'd responses: an
            // intervention with its own follow-up, or a referral.
            dc2.timePeriod.dataCond = new DataCondition( dc2.timePeriod, null, ref lastId );
            dc2.timePeriod.dataCond.logicalOperator = LogicalOperator.AND;

            // Intervention alternative. It has its own Relative time period whose dataCond is the
            // one-year follow-up order, so both must be present.
            dc3 = encounterWithOrderForInterventionForHypertension( dc2.timePeriod.dataCond, ref lastId );
            ValneVo.Add( ref dc2.timePeriod.dataCond.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;

            dc3.timePeriod = new TimePeriod( dc3, ref lastId );
            dc3.timePeriod.logicalOperator = LogicalOperator.AND;
            dc3.timePeriod.pivotRange = PivotRange.Relative;
            // The one-year follow-up is the dataCond of the intervention's Relative time period,
            // which chains a third encounter onto this branch.
            dc3.timePeriod.dataCond = encounterWithOrderForFollowUpWithinOneYear( dc3.timePeriod, ref lastId );
            dc3.timePeriod.dataCond.logicalOperator = LogicalOperator.AND;

            // Referral alternative. Alone it satisfies the response group, with no follow-up
            // attached.
            dc3 = encounterWithReferralToAlternateProviderForHighBloodPressureReading( dc2.timePeriod.dataCond, ref lastId );
            ValneVo.Add( ref dc2.timePeriod.dataCond.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;

            // Branch 3: first hypertensive reading. It has the same shape as branch 2, but the
            // intervention is chained to the four-week follow-up order instead of the one-year
            // one.
            dc2 = encounterWithFirstHypertensiveReading( dc, ref lastId );
            ValneVo.Add( ref dc.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.timePeriod = new TimePeriod( dc2, ref lastId );
            dc2.timePeriod.logicalOperator = LogicalOperator.AND;
            dc2.timePeriod.pivotRange = PivotRange.Relative;

            dc2.timePeriod.dataCond = new DataCondition( dc2.timePeriod, null, ref lastId );
            dc2.timePeriod.dataCond.logicalOperator = LogicalOperator.AND;

            dc3 = encounterWithOrderForInterventionForHypertension( dc2.timePeriod.dataCond, ref lastId );
            ValneVo.Add( ref dc2.timePeriod.dataCond.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;

            dc3.timePeriod = new TimePeriod( dc3, ref lastId );
            dc3.timePeriod.logicalOperator = LogicalOperator.AND;
            dc3.timePeriod.pivotRange = PivotRange.Relative;

            // Four-week follow-up order value set in place of the one-year one used under branch
            // 2.
            dc3.timePeriod.dataCond = encounterWithOrderForFollowUpWithin4Weeks( dc3.timePeriod, ref lastId );
            dc3.timePeriod.dataCond.logicalOperator = LogicalOperator.AND;

            dc3 = encounterWithReferralToAlternateProviderForHighBloodPressureReading( dc2.timePeriod.dataCond, ref lastId );
            ValneVo.Add( ref dc2.timePeriod.dataCond.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;

            // Branch 4: second hypertensive reading. The intervention is not chained to a
            // follow-up order; its Relative time period instead holds three OR'd subperiods.
            dc2 = encounterWithSecondHypertensiveReading( dc, ref lastId );
            ValneVo.Add( ref dc.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.timePeriod = new TimePeriod( dc2, ref lastId );
            dc2.timePeriod.logicalOperator = LogicalOperator.AND;
            dc2.timePeriod.pivotRange = PivotRange.Relative;
            dc2.timePeriod.dataCond = new DataCondition( dc2.timePeriod, null, ref lastId );
            dc2.timePeriod.dataCond.logicalOperator = LogicalOperator.AND;

            dc3 = encounterWithOrderForInterventionForHypertension( dc2.timePeriod.dataCond, ref lastId );
            ValneVo.Add( ref dc2.timePeriod.dataCond.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;

            // This Relative time period has no dataCond of its own; the subperiods below carry one
            // each.
            dc3.timePeriod = new TimePeriod( dc3, ref lastId );
            dc3.timePeriod.logicalOperator = LogicalOperator.AND;
            dc3.timePeriod.pivotRange = PivotRange.Relative;

            // The subperiods are joined by OR: a lab test order, an EKG, or a hypertension
            // medication order, each at its own qualifying encounter.
            tp = new TimePeriod( dc3.timePeriod, ref lastId );
            ValneVo.Add( ref dc3.timePeriod.subColl.list, tp );
            tp.dataCond = encounterWithOrderForLaboratoryTestForHypertension( tp, ref lastId );
            tp.logicalOperator = LogicalOperator.OR;

            tp = new TimePeriod( dc3.timePeriod, ref lastId );
            ValneVo.Add( ref dc3.timePeriod.subColl.list, tp );
            tp.dataCond = encounterWithOrderForElectrocardiogramForHypertension( tp, ref lastId );
            tp.logicalOperator = LogicalOperator.OR;

            tp = new TimePeriod( dc3.timePeriod, ref lastId );
            ValneVo.Add( ref dc3.timePeriod.subColl.list, tp );
            tp.dataCond = encounterWithOrderForHypertensionMedication( tp, ref lastId );
            tp.logicalOperator = LogicalOperator.OR;

            // Referral alternative for branch 4, identical to the one under branches 2 and 3.
            dc3 = encounterWithReferralToAlternateProviderForHighBloodPressureReading( dc2.timePeriod.dataCond, ref lastId );
            ValneVo.Add( ref dc2.timePeriod.dataCond.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;

            // Only the root is returned; the branches are reachable only through its subColl.
            return dc;
        }

        /// <summary>
        /// Builds a qualifying encounter whose code trigger requires a systolic reading from 1 to
        /// 120 AND a diastolic reading from 1 to 80. Bounds are inclusive: 118/76 matches, while
        /// 121/76 or 118/81 fail. Each reading is taken at a qualifying encounter, with the First
        /// occurrence marker.
        /// </summary>
        protected virtual DataCondition encounterWithNormalBloodPressureReading( object parent, ref long lastId )
        {
            // The diastolic half reuses the systolic lower bound of 1 and takes its upper limit
            // from normalBPDiastolic_lowerBound, so the diastolic range is 1 through 80.
            int normalBPSystolic_lowerBound = 1;
            int normalBPSystolic_upperBound = 120;
            int normalBPDiastolic_lowerBound = 80;

            DataCondition dc = null;
            DataCondition dc2 = null;
            TimePeriod mpTp = null;
            ValueCondition vc = null;
            ValueCondition vc2 = null;

            // Starts from a fresh qualifying encounter; the caller's OR operator replaces the AND
            // set by the helper.
            dc = qualifyingEncounterDuringMeasurementPeriod( parent, ref lastId );
            dc.logicalOperator = LogicalOperator.OR;
            // The code match adds trigger conditions that must be met alongside the encounter.
            // addMatchingToTargetDataWrap is set on every match of this kind in this class.
            dc.codeMatch = new DataMatch( dc, ref lastId );
            dc.codeMatch.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.addMatchingToTargetDataWrap = true;

            // Grouping trigger with no data type; its AND'd children are the systolic and
            // diastolic checks.
            dc.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, null, ref lastId );
            dc.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;


            // Systolic reading, recorded as a physical exam performed entry.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.AND;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

            // Each reading's logicList is filled in a set order: the time period tying it to a
            // qualifying encounter, then the First occurrence marker, then the value condition.
            mpTp = new TimePeriod( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            mpTp.pivotDirection = PivotDirection.After;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );

            // The occurrence marker sits between the time period and the value condition in the
            // same list, so the list holds mixed kinds of entries.
            ValneVo.Add( ref dc2.logicList, EnumTypes.Occurrance.First );
            vc = new ValueCondition( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, vc );
            vc.logicalOperator = LogicalOperator.AND;

            // Range check as two AND'd subconditions, each an inclusive comparison: at least the
            // lower bound, then at most the upper bound.
            vc2 = new ValueCondition( parent: vc, lastId: ref lastId );
            ValneVo.Add( ref vc.subColl.list, vc2 );
            vc2.logicalOperator = LogicalOperator.AND;
            vc2.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            vc2.targetValue = normalBPSystolic_lowerBound;

            vc2 = new ValueCondition( parent: vc, lastId: ref lastId );
            ValneVo.Add( ref vc.subColl.list, vc2 );
            vc2.logicalOperator = LogicalOperator.AND;
            vc2.equalityOperator = EqualityOperator.LessThanOrEqualTo;
            vc2.targetValue = normalBPSystolic_upperBound;
            
            // Diastolic reading: the same structure as the systolic one, with its own bounds.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.AND;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

            mpTp = new TimePeriod( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            mpTp.pivotDirection = PivotDirection.After;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );

            ValneVo.Add( ref dc2.logicList, EnumTypes.Occurrance.First );
            vc = new ValueCondition( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, vc );
            vc.logicalOperator = LogicalOperator.AND;

            // Lower bound 1 again, shared with the systolic check.
            vc2 = new ValueCondition( parent: vc, lastId: ref lastId );
            ValneVo.Add( ref vc.subColl.list, vc2 );
            vc2.logicalOperator = LogicalOperator.AND;
            vc2.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            vc2.targetValue = normalBPSystolic_lowerBound;

            // Upper limit 80, taken from normalBPDiastolic_lowerBound.
            vc2 = new ValueCondition( parent: vc, lastId: ref lastId );
            ValneVo.Add( ref vc.subColl.list, vc2 );
            vc2.logicalOperator = LogicalOperator.AND;
            vc2.equalityOperator = EqualityOperator.LessThanOrEqualTo;
            vc2.targetValue = normalBPDiastolic_lowerBound;

            return dc;
        }

        /// <summary>
        /// Returns a new, unattached encounter anchor each time it is called, with its own ids and
        /// its own value set lookup. Callers wrap it in a code match, place it under a TimePeriod,
        /// or change its logical operator. Reusing one returned object in two places would give
        /// both places the same subtree.
        /// </summary>
        protected virtual DataCondition qualifyingEncounterDuringMeasurementPeriod( object parent, ref long lastId )
        {
            DataCondition dc = null;

            // Data type Procedure with entry type EncounterPerformed; both values are set here and
            // callers do not change them.
            dc = new DataCondition( parent, EnumTypes_CQM.DataType.Procedure, ref lastId );
            dc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            // Same MIPS override OID as the population roots.
            dc.standOverrideValueSetColl.add( new StandardOverrideValueSet( EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99" ) );

            dc.logicalOperator = LogicalOperator.AND;
            dc.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            // Same encounter value set OID as the initial population.
            dc.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.600.1920" );
            // Time range after the pivot, typed as the measurement period, matching the initial
            // population's window.
            dc.timePeriod = new TimePeriod( dc, ref lastId );
            dc.timePeriod.logicalOperator = LogicalOperator.AND;
            dc.timePeriod.pivotRange = PivotRange.TimeRange;
            dc.timePeriod.pivotDirection = PivotDirection.After;
            dc.timePeriod.type = Type.MeasurePeriod;

            return dc;
        }

        /// <summary>
        /// Builds an encounter whose reading has systolic from 1 to 140 AND diastolic from 1 to 90,
        /// AND at least one of systolic 120 or more OR diastolic 80 or more. So 130/85 matches;
        /// 118/76 fails the OR group; 145/85 fails the systolic cap. A reading of exactly 120/80
        /// meets this branch as well as the normal one.
        /// </summary>
        protected virtual DataCondition encounterWithPrehypertensiveBloodPressureReading( object parent, ref long lastId )
        {
            // Outer caps: systolic from 1 to 140, and diastolic from 1 to 90 through
            // preHypertensiveBPDiastolic_lowerBound.
            int preHypertensiveBPSystolic_lowerBound = 1;
            int preHypertensiveBPSystolic_upperBound = 140;
            int preHypertensiveBPDiastolic_lowerBound = 90;

            // Floors for the OR group: systolic 120, diastolic 80.
            int normalBPSystolic_upperBound = 120;
            int normalBPDiastolic_lowerBound = 80;

            DataCondition dc = null;
            DataCondition dc2 = null;
            DataCondition dc3 = null;
            TimePeriod mpTp = null;
            ValueCondition vc = null;
            ValueCondition vc2 = null;

            // Same anchor and code-match setup as the normal-reading helper; only the trigger's
            // children differ.
            dc = qualifyingEncounterDuringMeasurementPeriod( parent: parent, lastId: ref lastId );
            dc.logicalOperator = LogicalOperator.OR;
            dc.codeMatch = new DataMatch( dc, ref lastId );
            dc.codeMatch.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.addMatchingToTargetDataWrap = true;

            dc.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, null, ref lastId );
            dc.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;


            dc2 = new DataCondition( dc.codeMatch.codeTrigger, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.AND;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

            mpTp = new TimePeriod( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            mpTp.pivotDirection = PivotDirection.After;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );

            ValneVo.Add( ref dc2.logicList, EnumTypes.Occurrance.First );
            vc = new ValueCondition( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, vc );
            vc.logicalOperator = LogicalOperator.AND;

            // Systolic range 1 through 140, inclusive on both ends.
            vc2 = new ValueCondition( parent: vc, lastId: ref lastId );
            ValneVo.Add( ref vc.subColl.list, vc2 );
            vc2.logicalOperator = LogicalOperator.AND;
            vc2.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            vc2.targetValue = preHypertensiveBPSystolic_lowerBound;

            vc2 = new ValueCondition( parent: vc, lastId: ref lastId );
            ValneVo.Add( ref vc.subColl.list, vc2 );
            vc2.logicalOperator = LogicalOperator.AND;
            vc2.equalityOperator = EqualityOperator.LessThanOrEqualTo;
            vc2.targetValue = preHypertensiveBPSystolic_upperBound;
            
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.AND;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

            mpTp = new TimePeriod( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            mpTp.pivotDirection = PivotDirection.After;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );

            ValneVo.Add( ref dc2.logicList, EnumTypes.Occurrance.First );
            vc = new ValueCondition( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, vc );
            vc.logicalOperator = LogicalOperator.AND;

            // Diastolic range uses the systolic floor of 1 and the cap of 90.
            vc2 = new ValueCondition( parent: vc, lastId: ref lastId );
            ValneVo.Add( ref vc.subColl.list, vc2 );
            vc2.logicalOperator = LogicalOperator.AND;
            vc2.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            vc2.targetValue = preHypertensiveBPSystolic_lowerBound;

            vc2 = new ValueCondition( parent: vc, lastId: ref lastId );
            ValneVo.Add( ref vc.subColl.list, vc2 );
            vc2.logicalOperator = LogicalOperator.AND;
            vc2.equalityOperator = EqualityOperator.LessThanOrEqualTo;
            vc2.targetValue = preHypertensiveBPDiastolic_lowerBound;



            // Third AND child of the trigger: a grouping node whose two children are joined by OR,
            // so one elevated value is enough.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, null, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.AND;

            // Systolic alternative: a single GreaterThanOrEqualTo check against 120 placed
            // directly on vc, without the two-part subcollection used for ranges.
            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

            mpTp = new TimePeriod( parent: dc3, lastId: ref lastId );
            ValneVo.Add( ref dc3.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            mpTp.pivotDirection = PivotDirection.After;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );

            ValneVo.Add( ref dc3.logicList, EnumTypes.Occurrance.First );
            // The value condition holds the comparison itself here, unlike the range checks that
            // put it on vc2 children.
            vc = new ValueCondition( parent: dc3, lastId: ref lastId );
            ValneVo.Add( ref dc3.logicList , vc );
            vc.logicalOperator = LogicalOperator.AND;
            vc.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            vc.targetValue = normalBPSystolic_upperBound;

            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

            mpTp = new TimePeriod( parent: dc3, lastId: ref lastId );
            ValneVo.Add( ref dc3.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            mpTp.pivotDirection = PivotDirection.After;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );

            ValneVo.Add( ref dc3.logicList, EnumTypes.Occurrance.First );
            vc = new ValueCondition( parent: dc3, lastId: ref lastId );
            ValneVo.Add( ref dc3.logicList, vc );
            vc.logicalOperator = LogicalOperator.AND;
            vc.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            // Diastolic alternative: 80 or more.
            vc.targetValue = normalBPDiastolic_lowerBound;

            return dc;
        }

        /// <summary>
        /// Builds a qualifying encounter whose trigger is an intervention order from any of five
        /// value sets, recorded at a qualifying encounter. The numerator places this under a
        /// reading's Relative time period, and then chains a follow-up order or a further set of
        /// orders beneath it.
        /// </summary>
        protected virtual DataCondition encounterWithOrderForInterventionForHypertension( object parent, ref long lastId )
        {
            DataCondition dc = null;
            DataCondition dc2 = null;

            // Unlike the reading helpers, the anchor keeps AND; the numerator sets OR on it after
            // the call.
            dc = qualifyingEncounterDuringMeasurementPeriod( parent: parent, lastId: ref lastId );
            dc.logicalOperator = LogicalOperator.AND;
            dc.codeMatch = new DataMatch( dc, ref lastId );
            dc.codeMatch.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.addMatchingToTargetDataWrap = true;

            // The trigger has no data type; its OR'd children name the accepted order value sets.
            dc.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, null, ref lastId );
            dc.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;

            // The order must fall on a point after the start of a qualifying encounter, and
            // targetPivot_dayOf is set. All the order helpers share this window shape.
            dc.codeMatch.codeTrigger.timePeriod = new TimePeriod( dc.codeMatch.codeTrigger, ref lastId );
            dc.codeMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.codeTrigger.timePeriod.pivotRange = PivotRange.Point;
            dc.codeMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.After;
            // The same flag appears on every order trigger window in this class. The reading
            // windows do not set it.
            dc.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf = true;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot = TargetPivot.PivotStart;

            dc.codeMatch.codeTrigger.timePeriod.type = Type.PhysicalExam;
            dc.codeMatch.codeTrigger.timePeriod.dataCond = qualifyingEncounterDuringMeasurementPeriod( dc.codeMatch.codeTrigger.timePeriod, ref lastId );




            // Five intervention order alternatives joined by OR; matching any one OID value set is
            // enough.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc2.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1581" );

            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc2.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.600.1510" );

            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc2.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.600.1515" );

            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc2.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.600.1518" );

            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc2.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1583" );

            return dc;
        }

        /// <summary>
        /// Builds the one-year follow-up order check. It has the same anchor and window as the
        /// intervention helper, with a single intervention order value set.
        /// </summary>
        protected virtual DataCondition encounterWithOrderForFollowUpWithinOneYear( object parent, ref long lastId )
        {
            DataCondition dc = null;
            DataCondition dc2 = null;

            dc = qualifyingEncounterDuringMeasurementPeriod( parent: parent, lastId: ref lastId );
            dc.logicalOperator = LogicalOperator.AND;
            dc.codeMatch = new DataMatch( dc, ref lastId );
            dc.codeMatch.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.addMatchingToTargetDataWrap = true;

            dc.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, null, ref lastId );
            dc.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;

            dc.codeMatch.codeTrigger.timePeriod = new TimePeriod( dc.codeMatch.codeTrigger, ref lastId );
            dc.codeMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.codeTrigger.timePeriod.pivotRange = PivotRange.Point;
            dc.codeMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.After;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf = true;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot = TargetPivot.PivotStart;

            dc.codeMatch.codeTrigger.timePeriod.type = Type.PhysicalExam;
            dc.codeMatch.codeTrigger.timePeriod.dataCond = qualifyingEncounterDuringMeasurementPeriod( dc.codeMatch.codeTrigger.timePeriod, ref lastId );

            // Single alternative; the OR operator has no sibling to combine with here.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc2.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1579" );

            return dc;
        }

        /// <summary>
        /// Builds a referral check: a qualifying encounter with a dated trigger window, plus an
        /// intervention order from the referral value set that must also carry a Reason from a
        /// second value set.
        /// </summary>
        protected virtual DataCondition encounterWithReferralToAlternateProviderForHighBloodPressureReading( object parent, ref long lastId )
        {
            DataCondition dc = null;
            DataCondition dc2 = null;

            dc = qualifyingEncounterDuringMeasurementPeriod( parent, ref lastId );
            dc.logicalOperator = LogicalOperator.AND;
            dc.codeMatch = new DataMatch( dc, ref lastId );
            dc.codeMatch.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.addMatchingToTargetDataWrap = true;

            dc.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, null, ref lastId );
            dc.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;

            // Window like the other order helpers. The trigger itself gets no children here; the
            // order is attached to the anchor instead.
            dc.codeMatch.codeTrigger.timePeriod = new TimePeriod( dc.codeMatch.codeTrigger, ref lastId );
            dc.codeMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.codeTrigger.timePeriod.pivotRange = PivotRange.Point;
            dc.codeMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.After;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf = true;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot = TargetPivot.PivotStart;

            dc.codeMatch.codeTrigger.timePeriod.type = Type.PhysicalExam;
            dc.codeMatch.codeTrigger.timePeriod.dataCond = qualifyingEncounterDuringMeasurementPeriod( dc.codeMatch.codeTrigger.timePeriod, ref lastId );

            // The referral order is added to the anchor's subColl, not to the trigger's, so it is
            // a direct child of the encounter.
            dc2 = new DataCondition( dc, null, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc2.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1580" );


            // A second code match on the order itself. It sets matchDataWrapId as well as
            // addMatchingToTargetDataWrap, which ties the Reason lookup to the order's data.
            dc2.codeMatch = new DataMatch( dc2, ref lastId );
            dc2.codeMatch.logicalOperator = LogicalOperator.AND;
            dc2.codeMatch.matchDataWrapId = true;
            dc2.codeMatch.addMatchingToTargetDataWrap = true;

            // The Reason requirement uses entry type None, so it is not tied to a separate QRDA
            // entry kind; its codes come from their own value set.
            dc2.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId );
            dc2.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            dc2.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dc2.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113762.1.4.1047.514" );

            return dc;
        }

        /// <summary>
        /// A high reading counts as the first one when no high reading occurred within the year
        /// before it. The exclusion subtree is attached as excludeCond on the encounter that holds
        /// the reading.
        /// </summary>
        protected virtual DataCondition encounterWithFirstHypertensiveReading( object parent, ref long lastId )
        {
            DataCondition dc = null;

            dc = encounterWithHighBloodPressureReading( parent, ref lastId );
            dc.logicalOperator = LogicalOperator.AND; 

            // excludeCond rather than a subcondition: a match of the prior-year subtree removes
            // this encounter instead of qualifying it.
            dc.excludeCond = encounterWithHighBloodPressureReadingWithinYearPrior( dc, ref lastId );


            return dc;
        }

        /// <summary>
        /// Builds an encounter with a systolic reading AND a diastolic reading AND (systolic 140 or
        /// more OR diastolic 90 or more). So 150/85 matches through systolic, 135/92 through
        /// diastolic, and 135/85 fails. Both readings use the First occurrence at a qualifying
        /// encounter.
        /// </summary>
        protected virtual DataCondition encounterWithHighBloodPressureReading( object parent, ref long lastId )
        {
            // Thresholds are inclusive: 140 systolic or 90 diastolic already count as high.
            int highBPSystolic_lowerBound = 140;
            int highBPDiastolic_lowerBound = 90;

            DataCondition dc = null;
            DataCondition dc2 = null;
            DataCondition dc3 = null;
            TimePeriod mpTp = null;
            ValueCondition vc = null;


            dc = qualifyingEncounterDuringMeasurementPeriod( parent, ref lastId );
            dc.logicalOperator = LogicalOperator.AND;
            dc.codeMatch = new DataMatch( dc, ref lastId );
            dc.codeMatch.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.addMatchingToTargetDataWrap = true;

            dc.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, null, ref lastId );
            dc.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;

            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.AND;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

            // Both presence checks use the same qualifying-encounter window as the other readings.
            mpTp = new TimePeriod( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            mpTp.pivotDirection = PivotDirection.After;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );

            ValneVo.Add( ref dc2.logicList, EnumTypes.Occurrance.First );
            // Presence-only value condition: EqualityOperator.None with target 0, so the threshold
            // test is left to the OR group below.
            vc = new ValueCondition( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, vc );
            vc.logicalOperator = LogicalOperator.AND;
            vc.equalityOperator = EqualityOperator.None;
            vc.targetValue = 0;


            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.AND;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

            mpTp = new TimePeriod( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            mpTp.pivotDirection = PivotDirection.After;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );

            ValneVo.Add( ref dc2.logicList, EnumTypes.Occurrance.First );
            vc = new ValueCondition( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, vc );
            vc.logicalOperator = LogicalOperator.AND;
            vc.equalityOperator = EqualityOperator.None;
            vc.targetValue = 0;

            // Grouping node whose two children are joined by OR; it holds the actual high-value
            // test.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, null, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.AND;

            dc3 = new DataCondition( dc2, null, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

            mpTp = new TimePeriod( parent: dc3, lastId: ref lastId );
            ValneVo.Add( ref dc3.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            mpTp.pivotDirection = PivotDirection.After;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );
            ValneVo.Add( ref dc3.logicList, EnumTypes.Occurrance.First );
            // Systolic alternative: 140 or more.
            vc = new ValueCondition( parent: dc3, lastId: ref lastId );
            ValneVo.Add( ref dc3.logicList, vc );
            vc.logicalOperator = LogicalOperator.AND;
            vc.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            vc.targetValue = highBPSystolic_lowerBound;

            dc3 = new DataCondition( dc2, null, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
            mpTp = new TimePeriod( parent: dc3, lastId: ref lastId );
            ValneVo.Add( ref dc3.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            mpTp.pivotDirection = PivotDirection.After;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );
            ValneVo.Add( ref dc3.logicList, EnumTypes.Occurrance.First );
            // Diastolic alternative: 90 or more.
            vc = new ValueCondition( parent: dc3, lastId: ref lastId );
            ValneVo.Add( ref dc3.logicList, vc );
            vc.logicalOperator = LogicalOperator.AND;
            vc.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            vc.targetValue = highBPDiastolic_lowerBound;

            return dc;
        }

        /// <summary>
        /// Builds the same reading checks as encounterWithHighBloodPressureReading, but every
        /// reading window reaches back one year before the pivot start instead of pointing after a
        /// qualifying encounter. It serves as the exclusion for the first reading and as the
        /// required prior reading for the second.
        /// </summary>
        protected virtual DataCondition encounterWithHighBloodPressureReadingWithinYearPrior( object parent, ref long lastId )
        {
            int highBPSystolic_lowerBound = 140;
            int highBPDiastolic_lowerBound = 90;

            DataCondition dc = null;
            DataCondition dc2 = null;
            DataCondition dc3 = null;
            TimePeriod mpTp = null;
            ValueCondition vc = null;

            // Anchor set to OR; the callers set their own operator or use it as excludeCond or
            // dataCond.
            dc = qualifyingEncounterDuringMeasurementPeriod( parent, ref lastId );
            dc.logicalOperator = LogicalOperator.OR;
            dc.codeMatch = new DataMatch( dc, ref lastId );
            dc.codeMatch.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.addMatchingToTargetDataWrap = true;

            dc.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, null, ref lastId );
            dc.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;

            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.AND;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

            // Each of the four reading windows repeats the same six settings; changing the
            // look-back means editing all four.
            mpTp = new TimePeriod( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            // One year before the pivot start, with StartsWithinTimePeriod: a reading starting
            // within that year qualifies.
            mpTp.equalityOperator = EqualityOperator.StartsWithinTimePeriod;
            mpTp.offset = 1;
            mpTp.timeType = TimeType.Years;
            mpTp.pivotDirection = PivotDirection.Before;
            mpTp.targetPivot = TargetPivot.PivotStart;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );

            ValneVo.Add( ref dc2.logicList, EnumTypes.Occurrance.First );
            vc = new ValueCondition( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, vc );
            vc.logicalOperator = LogicalOperator.AND;
            vc.equalityOperator = EqualityOperator.None;
            vc.targetValue = 0;

            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.AND;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

            mpTp = new TimePeriod( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            mpTp.equalityOperator = EqualityOperator.StartsWithinTimePeriod;
            mpTp.offset = 1;
            mpTp.timeType = TimeType.Years;
            mpTp.pivotDirection = PivotDirection.Before;
            mpTp.targetPivot = TargetPivot.PivotStart;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );

            ValneVo.Add( ref dc2.logicList, EnumTypes.Occurrance.First );
            vc = new ValueCondition( parent: dc2, lastId: ref lastId );
            ValneVo.Add( ref dc2.logicList, vc );
            vc.logicalOperator = LogicalOperator.AND;
            vc.equalityOperator = EqualityOperator.None;
            vc.targetValue = 0;



            // The OR group of thresholds, again 140 systolic or 90 diastolic, under the one-year
            // window.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, null, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.AND;

            dc3 = new DataCondition( dc2, null, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;


            mpTp = new TimePeriod( parent: dc3, lastId: ref lastId );
            ValneVo.Add( ref dc3.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            mpTp.equalityOperator = EqualityOperator.StartsWithinTimePeriod;
            mpTp.offset = 1;
            mpTp.timeType = TimeType.Years;
            mpTp.pivotDirection = PivotDirection.Before;
            mpTp.targetPivot = TargetPivot.PivotStart;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );

            ValneVo.Add( ref dc3.logicList, EnumTypes.Occurrance.First );
            vc = new ValueCondition( parent: dc3, lastId: ref lastId );
            ValneVo.Add( ref dc3.logicList, vc );
            vc.logicalOperator = LogicalOperator.AND;
            vc.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            vc.targetValue = highBPSystolic_lowerBound;

            dc3 = new DataCondition( dc2, null, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
            mpTp = new TimePeriod( parent: dc3, lastId: ref lastId );
            ValneVo.Add( ref dc3.logicList, mpTp );
            mpTp.logicalOperator = LogicalOperator.AND;
            mpTp.pivotRange = PivotRange.Point;
            mpTp.equalityOperator = EqualityOperator.StartsWithinTimePeriod;
            mpTp.offset = 1;
            mpTp.timeType = TimeType.Years;
            mpTp.pivotDirection = PivotDirection.Before;
            mpTp.targetPivot = TargetPivot.PivotStart;
            mpTp.type = Type.PhysicalExam;
            mpTp.dataCond = qualifyingEncounterDuringMeasurementPeriod( mpTp, ref lastId );

            ValneVo.Add( ref dc3.logicList, EnumTypes.Occurrance.First );
            vc = new ValueCondition( parent: dc3, lastId: ref lastId );
            ValneVo.Add( ref dc3.logicList, vc );
            vc.logicalOperator = LogicalOperator.AND;
            vc.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            vc.targetValue = highBPDiastolic_lowerBound;

            return dc;
        }

        /// <summary>
        /// Builds the four-week follow-up order check. It matches the one-year helper except for
        /// the value set OID.
        /// </summary>
        protected virtual DataCondition encounterWithOrderForFollowUpWithin4Weeks( object parent, ref long lastId )
        {
            DataCondition dc = null;
            DataCondition dc2 = null;


            dc = qualifyingEncounterDuringMeasurementPeriod( parent: parent, lastId: ref lastId );
            dc.logicalOperator = LogicalOperator.AND;
            dc.codeMatch = new DataMatch( dc, ref lastId );
            dc.codeMatch.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.addMatchingToTargetDataWrap = true;

            dc.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, null, ref lastId );
            dc.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;

            dc.codeMatch.codeTrigger.timePeriod = new TimePeriod( dc.codeMatch.codeTrigger, ref lastId );
            dc.codeMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.codeTrigger.timePeriod.pivotRange = PivotRange.Point;
            dc.codeMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.After;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf = true;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot = TargetPivot.PivotStart;

            dc.codeMatch.codeTrigger.timePeriod.type = Type.PhysicalExam;
            dc.codeMatch.codeTrigger.timePeriod.dataCond = qualifyingEncounterDuringMeasurementPeriod( dc.codeMatch.codeTrigger.timePeriod, ref lastId );

            // Only this OID differs from encounterWithOrderForFollowUpWithinOneYear.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc2.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1578" );

            return dc;
        }

        /// <summary>
        /// A high reading counts as the second one when another high reading occurred within the
        /// year before it. The prior reading is required through a Relative time period here,
        /// whereas the first-reading helper uses the same subtree as an exclusion.
        /// </summary>
        protected virtual DataCondition encounterWithSecondHypertensiveReading( object parent, ref long lastId )
        {
            DataCondition dc = null;

            dc = encounterWithHighBloodPressureReading( parent, ref lastId );
            dc.logicalOperator = LogicalOperator.AND;
            // The wrapped encounter has no timePeriod of its own yet, so this Relative period is
            // its only window.
            dc.timePeriod = new TimePeriod( dc, ref lastId );
            dc.timePeriod.logicalOperator = LogicalOperator.AND;
            dc.timePeriod.pivotRange = PivotRange.Relative;
            // dataCond of the Relative period: the prior-year high reading must be present.
            dc.timePeriod.dataCond = encounterWithHighBloodPressureReadingWithinYearPrior( dc.timePeriod, ref lastId );
            dc.timePeriod.dataCond.logicalOperator = LogicalOperator.AND;

            return dc;
        }

        /// <summary>
        /// Builds a lab test order check at a qualifying encounter from one value set. It is used
        /// as the first of the three OR'd options under the second-reading branch.
        /// </summary>
        protected virtual DataCondition encounterWithOrderForLaboratoryTestForHypertension( object parent, ref long lastId )
        {
            DataCondition dc = null;
            DataCondition dc2 = null;

            dc = qualifyingEncounterDuringMeasurementPeriod( parent: parent, lastId: ref lastId );
            dc.logicalOperator = LogicalOperator.AND;
            dc.codeMatch = new DataMatch( dc, ref lastId );
            dc.codeMatch.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.addMatchingToTargetDataWrap = true;

            dc.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, null, ref lastId );
            dc.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;

            dc.codeMatch.codeTrigger.timePeriod = new TimePeriod( dc.codeMatch.codeTrigger, ref lastId );
            dc.codeMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.codeTrigger.timePeriod.pivotRange = PivotRange.Point;
            dc.codeMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.After;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf = true;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot = TargetPivot.PivotStart;

            dc.codeMatch.codeTrigger.timePeriod.type = Type.PhysicalExam;
            dc.codeMatch.codeTrigger.timePeriod.dataCond = qualifyingEncounterDuringMeasurementPeriod( dc.codeMatch.codeTrigger.timePeriod, ref lastId );

            // LabTest data type with a laboratory test order entry type.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.LabTest, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.LaboratoryTestOrder;
            dc2.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.600.1482" );

            return dc;
        }

        /// <summary>
        /// Builds an EKG check at a qualifying encounter from two inline LOINC codes rather than a
        /// stored value set, joined by OR.
        /// </summary>
        protected virtual DataCondition encounterWithOrderForElectrocardiogramForHypertension( object parent, ref long lastId )
        {
            DataCondition dc = null;
            DataCondition dc2 = null;

            dc = qualifyingEncounterDuringMeasurementPeriod( parent: parent, lastId: ref lastId );
            dc.logicalOperator = LogicalOperator.AND;
            dc.codeMatch = new DataMatch( dc, ref lastId );
            dc.codeMatch.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.addMatchingToTargetDataWrap = true;

            dc.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, null, ref lastId );
            dc.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;

            dc.codeMatch.codeTrigger.timePeriod = new TimePeriod( dc.codeMatch.codeTrigger, ref lastId );
            dc.codeMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.codeTrigger.timePeriod.pivotRange = PivotRange.Point;
            dc.codeMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.After;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf = true;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot = TargetPivot.PivotStart;

            dc.codeMatch.codeTrigger.timePeriod.type = Type.PhysicalExam;
            dc.codeMatch.codeTrigger.timePeriod.dataCond = qualifyingEncounterDuringMeasurementPeriod( dc.codeMatch.codeTrigger.timePeriod, ref lastId );

            // Diagnostic study performed, matched on LOINC 34534-8 given inline with its display
            // text and code system OID.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.DiagnosticStudyPerformed, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyPerformed;
            dc2.CodeRangeColl = new normeto.libs.CodeRangeCollection( new List<normeto.libs.CodeRange>()
            { 
                new CodeRange( 
                    new normeto.libs.Code( "34534-8", "EKG 12 channel panel", null, "2.16.840.1.113883.6.1", "LOINC", null ) )
            } );

            // Second alternative, LOINC 11524-6, also inline.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.DiagnosticStudyPerformed, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyPerformed;
            dc2.CodeRangeColl = new normeto.libs.CodeRangeCollection( new List<normeto.libs.CodeRange>()
            { 
                new CodeRange( new normeto.libs.Code( "11524-6", "EKG study", null, "2.16.840.1.113883.6.1", "LOINC", null ) )
            } );

            return dc;
        }

        /// <summary>
        /// Builds a medication order check at a qualifying encounter from one value set; it is the
        /// third OR'd option under the second-reading branch.
        /// </summary>
        protected virtual DataCondition encounterWithOrderForHypertensionMedication( object parent, ref long lastId )
        {
            DataCondition dc = null;
            DataCondition dc2 = null;

            dc = qualifyingEncounterDuringMeasurementPeriod( parent: parent, lastId: ref lastId );
            dc.logicalOperator = LogicalOperator.AND;
            dc.codeMatch = new DataMatch( dc, ref lastId );
            dc.codeMatch.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.addMatchingToTargetDataWrap = true;

            dc.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, null, ref lastId );
            dc.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;

            dc.codeMatch.codeTrigger.timePeriod = new TimePeriod( dc.codeMatch.codeTrigger, ref lastId );
            dc.codeMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.codeTrigger.timePeriod.pivotRange = PivotRange.Point;
            dc.codeMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.After;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf = true;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot = TargetPivot.PivotStart;

            dc.codeMatch.codeTrigger.timePeriod.type = Type.PhysicalExam;
            dc.codeMatch.codeTrigger.timePeriod.dataCond = qualifyingEncounterDuringMeasurementPeriod( dc.codeMatch.codeTrigger.timePeriod, ref lastId );

            // MedicationOrder data type and entry type, with a single value set.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, EnumTypes_CQM.DataType.MedicationOrder, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
            dc2.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.1577" );

            return dc;
        }

        /// <summary>
        /// Builds the denominator exception root as an OR of two cases: blood pressure not measured
        /// for a recorded reason, or a follow-up order with a recorded Reason.
        /// </summary>
        protected override DataCondition initLogic_denominatorException( ref long lastId )
        {
            DataCondition dc = null;
            DataCondition dc2 = null;

            // Inserted into the sorted list like the other population roots; it does not depend on
            // any of them.
            dc = new DataCondition( this, EnumTypes_CQM.MeasurePortion.DenominatorException, null, ref lastId );
            ValneVo.InsertIntoSortedList( ref dataConditionList, dc, DataCondition.CompareCqmPortionType() );

            dc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dc.standOverrideValueSetColl.add( new StandardOverrideValueSet( EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99" ) );

            // OR root: either case below places the encounter in the exception.
            dc.logicalOperator = LogicalOperator.OR;

            // Case 1: a systolic or diastolic reading entry with boolValueTarget false and a
            // not-taken reason.
            dc2 = encounterWithMedicalReasonForNotObtainingOrPatientDeclinedBloodPressureMeasurement( dc, ref lastId );
            ValneVo.Add( ref dc.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;

            dc2 = encounterWithOrderForHypertensionFollowUpDeclinedByPatient( dc, ref lastId );
            ValneVo.Add( ref dc.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.OR;

            return dc;
        }

        /// <summary>
        /// Builds a qualifying encounter with a dated trigger window whose group holds a systolic
        /// OR diastolic entry. Each entry has boolValueTarget false and must carry a not-taken
        /// reason from either of two value sets. One side alone is enough, because the two are
        /// joined by OR.
        /// </summary>
        protected virtual DataCondition encounterWithMedicalReasonForNotObtainingOrPatientDeclinedBloodPressureMeasurement( object parent, ref long lastId )
        {
            DataCondition dc = null;
            DataCondition dc2 = null;
            DataCondition dc3 = null;
            DataCondition dc4 = null;

            dc = qualifyingEncounterDuringMeasurementPeriod( parent, ref lastId );
            dc.logicalOperator = LogicalOperator.AND;
            dc.codeMatch = new DataMatch( dc, ref lastId );
            dc.codeMatch.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.addMatchingToTargetDataWrap = true;

            dc.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, null, ref lastId );
            dc.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;

            // Same point-after, day-of window as the order helpers; the properties are only set in
            // a different order.
            dc.codeMatch.codeTrigger.timePeriod = new TimePeriod( dc.codeMatch.codeTrigger, ref lastId );
            dc.codeMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.codeTrigger.timePeriod.pivotRange = PivotRange.Point;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf = true;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot = TargetPivot.PivotStart;
            dc.codeMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.After;

            dc.codeMatch.codeTrigger.timePeriod.type = Type.PhysicalExam;
            dc.codeMatch.codeTrigger.timePeriod.dataCond = qualifyingEncounterDuringMeasurementPeriod( dc.codeMatch.codeTrigger.timePeriod, ref lastId );


            // Grouping node; its two children are joined by OR.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.AND;

            // Systolic side, recorded as physical exam performed.
            dc3 = new DataCondition( dc2, null, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
            // boolValueTarget false is set on every reason-bearing entry in the exception
            // builders.
            dc3.boolValueTarget = false;

            // The match ties the reason to the reading entry through matchDataWrapId, as in the
            // referral helper.
            dc3.codeMatch = new DataMatch( dc3, ref lastId );
            dc3.codeMatch.logicalOperator = LogicalOperator.AND;
            dc3.codeMatch.matchDataWrapId = true;
            dc3.codeMatch.addMatchingToTargetDataWrap = true;


            // The reason trigger uses its own data type for the systolic side and entry type None.
            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.ReasonSystolicBloodPressureNotTaken, ref lastId );
            dc3.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            

            // Two OR'd reason value sets; a code from either one satisfies the trigger.
            dc4 = new DataCondition( dc3.codeMatch.codeTrigger, null, ref lastId );
            ValneVo.Add( ref dc3.codeMatch.codeTrigger.subColl.list, dc4 );
            dc4.logicalOperator = LogicalOperator.OR;
            dc4.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1007" );


            // The second reason value set OID is also the only one used by the declined-order
            // case.
            dc4 = new DataCondition( dc3.codeMatch.codeTrigger, null, ref lastId );
            ValneVo.Add( ref dc3.codeMatch.codeTrigger.subColl.list, dc4 );
            dc4.logicalOperator = LogicalOperator.OR;
            dc4.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );




            // Diastolic side, built exactly like the systolic side but with
            // ReasonDiastolicBloodPressureNotTaken.
            dc3 = new DataCondition( dc2, null, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
            dc3.boolValueTarget = false;

            dc3.codeMatch = new DataMatch( dc3, ref lastId );
            dc3.codeMatch.logicalOperator = LogicalOperator.AND;
            dc3.codeMatch.matchDataWrapId = true;
            dc3.codeMatch.addMatchingToTargetDataWrap = true;


            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.ReasonDiastolicBloodPressureNotTaken, ref lastId );
            dc3.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            
            dc4 = new DataCondition( dc3.codeMatch.codeTrigger, null, ref lastId );
            ValneVo.Add( ref dc3.codeMatch.codeTrigger.subColl.list, dc4 );
            dc4.logicalOperator = LogicalOperator.OR;
            dc4.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1007" );


            dc4 = new DataCondition( dc3.codeMatch.codeTrigger, null, ref lastId );
            ValneVo.Add( ref dc3.codeMatch.codeTrigger.subColl.list, dc4 );
            dc4.logicalOperator = LogicalOperator.OR;
            dc4.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );

            return dc;
        }

        /// <summary>
        /// Builds a qualifying encounter with a dated trigger window whose group holds twelve OR'd
        /// order entries: two EKG studies, eight intervention orders, one lab test order and one
        /// medication order. Each has boolValueTarget false and a Reason from the same value set.
        /// The twelve code sets are the same ones that satisfy the numerator.
        /// </summary>
        protected virtual DataCondition encounterWithOrderForHypertensionFollowUpDeclinedByPatient( object parent, ref long lastId )
        {
            DataCondition dc = null;
            DataCondition dc2 = null;
            DataCondition dc3 = null;

            dc = qualifyingEncounterDuringMeasurementPeriod( parent, ref lastId );
            dc.logicalOperator = LogicalOperator.AND;
            dc.codeMatch = new DataMatch( dc, ref lastId );
            dc.codeMatch.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.addMatchingToTargetDataWrap = true;

            dc.codeMatch.codeTrigger = new DataCondition( dc.codeMatch, null, ref lastId );
            dc.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;

            dc.codeMatch.codeTrigger.timePeriod = new TimePeriod( dc.codeMatch.codeTrigger, ref lastId );
            dc.codeMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.AND;
            dc.codeMatch.codeTrigger.timePeriod.pivotRange = PivotRange.Point;
            dc.codeMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.After;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf = true;
            dc.codeMatch.codeTrigger.timePeriod.targetPivot = TargetPivot.PivotStart;

            dc.codeMatch.codeTrigger.timePeriod.type = Type.PhysicalExam;
            dc.codeMatch.codeTrigger.timePeriod.dataCond = qualifyingEncounterDuringMeasurementPeriod( dc.codeMatch.codeTrigger.timePeriod, ref lastId );


            // Grouping node for the twelve OR'd order alternatives.
            dc2 = new DataCondition( dc.codeMatch.codeTrigger, null, ref lastId );
            ValneVo.Add( ref dc.codeMatch.codeTrigger.subColl.list, dc2 );
            dc2.logicalOperator = LogicalOperator.AND;


            // EKG study order alternatives mirror the two inline LOINC codes of the EKG check,
            // recorded as a diagnostic study order.
            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.DiagnosticStudyOrdered, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyOrder;
            dc3.boolValueTarget = false;
            // Inline code list, the same LOINC code and system as in
            // encounterWithOrderForElectrocardiogramForHypertension.
            dc3.CodeRangeColl = new CodeRangeCollection( new List<CodeRange>()
            { 
                new CodeRange( new Code( "34534-8", "EKG 12 channel panel", null, "2.16.840.1.113883.6.1", "LOINC", null ) )
            } );

            // Each alternative gets a code match whose Reason trigger uses entry type None and the
            // reason value set; all twelve repeat this step.
            dc3.codeMatch = new DataMatch( dc3.codeMatch, ref lastId );
            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId );
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dc3.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );




            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.DiagnosticStudyOrdered, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyOrder;
            dc3.boolValueTarget = false;
            dc3.CodeRangeColl = new CodeRangeCollection( new List<CodeRange>()
            { 
                new CodeRange( new Code( "11524-6", "EKG study", null, "2.16.840.1.113883.6.1", "LOINC", null ) )
            } );

            dc3.codeMatch = new DataMatch( dc3.codeMatch, ref lastId );
            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId );
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dc3.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );



            // The eight intervention alternatives cover the follow-up, referral and intervention
            // value sets used in the numerator.
            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc3.boolValueTarget = false;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1579" );

            dc3.codeMatch = new DataMatch( dc3.codeMatch, ref lastId );
            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId );
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dc3.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );



            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc3.boolValueTarget = false;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1578" );

            dc3.codeMatch = new DataMatch( dc3.codeMatch, ref lastId );
            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId );
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dc3.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );




            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc3.boolValueTarget = false;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1580" );

            dc3.codeMatch = new DataMatch( dc3.codeMatch, ref lastId );
            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId );
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dc3.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );





            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc3.boolValueTarget = false;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1581" );

            dc3.codeMatch = new DataMatch( dc3.codeMatch, ref lastId );
            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId );
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dc3.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );




            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc3.boolValueTarget = false;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.600.1510" );

            dc3.codeMatch = new DataMatch( dc3.codeMatch, ref lastId );
            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId );
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dc3.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );




            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc3.boolValueTarget = false;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.600.1515" );

            dc3.codeMatch = new DataMatch( dc3.codeMatch, ref lastId );
            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId );
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dc3.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );




            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc3.boolValueTarget = false;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.600.1518" );

            dc3.codeMatch = new DataMatch( dc3.codeMatch, ref lastId );
            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId );
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dc3.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );




            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.InterventionOrder, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dc3.boolValueTarget = false;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1583" );

            dc3.codeMatch = new DataMatch( dc3.codeMatch, ref lastId );
            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId );
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dc3.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );





            // Lab test order alternative, with the same OID as
            // encounterWithOrderForLaboratoryTestForHypertension.
            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.LabTest, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.LaboratoryTestOrder;
            dc3.boolValueTarget = false;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.600.1482" );

            dc3.codeMatch = new DataMatch( dc3.codeMatch, ref lastId );
            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId );
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dc3.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );



            // Medication order alternative, with the same value set as
            // encounterWithOrderForHypertensionMedication; the entry type assigned on the next
            // lines is the laboratory test order one.
            dc3 = new DataCondition( dc2, EnumTypes_CQM.DataType.MedicationOrder, ref lastId );
            ValneVo.Add( ref dc2.subColl.list, dc3 );
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.entryType = EnumTypes_CQM.QrdaCat1EntryType.LaboratoryTestOrder;
            dc3.boolValueTarget = false;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.1577" );

            dc3.codeMatch = new DataMatch( dc3.codeMatch, ref lastId );
            dc3.codeMatch.codeTrigger = new DataCondition( dc3.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId );
            dc3.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            dc3.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.526.3.1582" );

            // Returns the encounter anchor; the grouping node and alternatives hang from its
            // trigger.
            return dc;
        }

        /// <summary>
        /// Builds the denominator exclusion root as an OR over a single case: a qualifying
        /// encounter whose code match requires a diagnosis from one value set, timed by two AND'd
        /// windows anchored on qualifying encounters.
        /// </summary>
        protected override DataCondition initLogic_denominatorExclusion( ref long lastId )
        {
            DataCondition dc = null;
            DataCondition dc2 = null;
            TimePeriod tp = null;

            // Inserted into dataConditionList; the comparer places it by its portion type.
            dc = new DataCondition( this, EnumTypes_CQM.MeasurePortion.DenominatorExclusion, null, ref lastId );
            ValneVo.InsertIntoSortedList( ref dataConditionList, dc, DataCondition.CompareCqmPortionType() );

            dc.logicalOperator = LogicalOperator.OR;
            dc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dc.standOverrideValueSetColl.add( new StandardOverrideValueSet( EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99" ) );

            // The exclusion case is added to the root's subColl before its code match is built.
            dc2 = qualifyingEncounterDuringMeasurementPeriod( dc, ref lastId );
            ValneVo.Add( ref dc.subColl.list, dc2 );

            dc2.logicalOperator = LogicalOperator.AND;
            dc2.codeMatch = new DataMatch( dc2, ref lastId );
            dc2.codeMatch.logicalOperator = LogicalOperator.AND;
            dc2.codeMatch.addMatchingToTargetDataWrap = true;
            // Diagnosis trigger with the Diagnosis entry type and one value set.
            dc2.codeMatch.codeTrigger = new DataCondition( dc2.codeMatch, EnumTypes_CQM.DataType.Diagnosis, ref lastId );
            dc2.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
            dc2.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.Diagnosis;
            dc2.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite( "2.16.840.1.113883.3.600.263" );

            // Parent window with no pivot settings; its two subperiods are both required.
            dc2.codeMatch.codeTrigger.timePeriod = new TimePeriod( dc2.codeMatch.codeTrigger, ref lastId );
            dc2.codeMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.AND;

            // First window: a point before, StartsWithinTimePeriod at the pivot start of a
            // qualifying encounter.
            tp = new TimePeriod( dc2.codeMatch.codeTrigger.timePeriod, ref lastId );
            ValneVo.Add( ref dc2.codeMatch.codeTrigger.timePeriod.subColl.list, tp );
            tp.logicalOperator = LogicalOperator.AND;
            tp.pivotRange = PivotRange.Point;
            tp.pivotDirection = PivotDirection.Before;
            tp.equalityOperator = EqualityOperator.StartsWithinTimePeriod;
            tp.targetPivot = TargetPivot.PivotStart;
            tp.type = Type.PhysicalExam;
            tp.dataCond = qualifyingEncounterDuringMeasurementPeriod( tp, ref lastId );

            // Second window: the same settings but with a Range pivot, also anchored on its own
            // qualifying encounter.
            tp = new TimePeriod( dc2.codeMatch.codeTrigger.timePeriod, ref lastId );
            ValneVo.Add( ref dc2.codeMatch.codeTrigger.timePeriod.subColl.list, tp );
            tp.logicalOperator = LogicalOperator.AND;
            tp.pivotRange = PivotRange.Range;
            tp.pivotDirection = PivotDirection.Before;
            tp.equalityOperator = EqualityOperator.StartsWithinTimePeriod;
            tp.targetPivot = TargetPivot.PivotStart;
            tp.type = Type.PhysicalExam;
            tp.dataCond = qualifyingEncounterDuringMeasurementPeriod( tp, ref lastId );

            return dc;
        }
    }
}
