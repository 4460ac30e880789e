/*
 * Builds the version 10 rule set for measure 139 on top of the 139v9 class. It overrides the value
 * set version, the version number, the spec XML source and the initial population logic.
 * getMeasureSpec builds one shared instance under a double-checked lock and runs initLogic on it
 * once. Every call, including the first, returns TemplateClone of that instance. Every node
 * constructor takes lastId by ref, so the caller's counter moves forward as nodes are created.
 */
using System;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
	/// <summary>
	/// Inherits everything from 139v9 except the members overridden here.
	/// </summary>
	public class ClinicalQualityMeasureSpec_139v10 : ClinicalQualityMeasureSpec_139v9
    {
        #region static
        /// <summary>
        /// Set only after initLogic returns. The unlocked check can therefore skip the lock only
        /// once the template has been fully built.
        /// </summary>
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Guards the one-time build of measureSpec.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// The shared template. It stays null until the first getMeasureSpec call and is never
        /// handed out directly, only cloned.
        /// </summary>
        private static ClinicalQualityMeasureSpec_139v10 measureSpec = null;

        /// <summary>
        /// gets clone of template logic
        /// </summary>
        /// <param name="lastId"></param>
        /// <returns></returns>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            // create singleton template collection

            if (!measureSpec_isInit)
            {
                // Only threads that found the flag false reach this lock. Once it is set, callers
                // go straight to the clone.
                lock (measureSpec_lockObj)
                {
                    // Second check: another thread may have finished the build while this one
                    // waited on the lock. Without this check the template would be rebuilt and
                    // lastId advanced again.
                    if (!measureSpec_isInit)
                    {
                        // If initLogic throws, the flag stays false. The next call then builds a
                        // new instance rather than keeping this one.
                        measureSpec = new ClinicalQualityMeasureSpec_139v10(); // this line is long running so we run it just once
                        // Only the first caller's lastId is advanced by the template's own nodes.
                        // Later callers see lastId change only through TemplateClone.
                        measureSpec.initLogic(ref lastId);
                        // Raised last, after the template is complete.
                        measureSpec_isInit = true;
                    }
                }
            }

            // build collection

            return measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// Selects the v2019 value set version for this spec.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()
        {
            return normeto.libs.CQM.ValueSet.Version.v2019;
        }

        /// <summary>
        /// Version number of this spec: 10.
        /// </summary>
        protected override int getVersion()
        {
            return 10;
        }
        /// <summary>
        /// Returns the embedded CMS139v10 resource text.
        /// </summary>
        protected override string getSpecXmlStr()
        {
            // return specXmlDoc & discrete part 
            return Files1.Properties.Resources.CMS139v10;
        }
        #endregion
 

        /// <summary>
        /// Builds the initial population tree and returns its root. It also inserts the root into
        /// dataConditionList in sorted position. Shape: root AND (age AND (two OR'd time bounds))
        /// AND (encounter with thirteen OR'd code sets).
        /// </summary>
        protected override DataCondition initLogic_initialPopulation(ref long lastId)
        {
            DataCondition condition_L17286 = null;
            DataCondition condition_L17287 = null;
            DataCondition condition_L16977 = null;
            TimePeriod timePeriod1 = null;

            // Root node with no parent, tagged InitialPopulation so the sorted insert below can
            // place it by portion.
            condition_L17286 = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, ref lastId);
            // The comparer orders dataConditionList by portion type, so the root lands among the
            // other portions in order rather than at the end.
            ValneVo.InsertIntoSortedList(ref dataConditionList, condition_L17286, DataCondition.CompareCqmPortionType());
            // A fresh collection on the root, so the override below goes into a collection created
            // here.
            condition_L17286.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            // Adds a MIPS-specific override that pairs the root with a second OID.
            condition_L17286.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS,
            "2.16.840.1.113883.3.6167.1.4.99"));
            #region And
            // AND: a patient must meet both the age child and the encounter child.
            condition_L17286.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            #region Patient - age - >= 65 years and 
            // Age node created under the root and then appended to the root's sub-list. Both the
            // parent link and the list entry are set.
            condition_L17287 = new DataCondition(condition_L17286, null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L17286.subColl.list, condition_L17287);
            condition_L17287.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;


            // Age rule: year value 65 with GreaterThanOrEqualTo, so an age of 65 passes and 64
            // fails.
            condition_L17287.ageTarget = new AgeTarget(condition_L17287, ref lastId);
            condition_L17287.ageTarget.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            condition_L17287.ageTarget.equalityOperator = PrineVex.EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
            condition_L17287.ageTarget.yearValue = 65;

            // Container period for the age check. Its two children below are joined with OR.
            condition_L17287.ageTarget.timePeriod = new TimePeriod(condition_L17287.ageTarget, ref lastId);
            condition_L17287.ageTarget.timePeriod.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            #region → During → 'Measurement Period'
            // First bound: After the pivot start, Inclusive, with equalityOperator set explicitly
            // to Null.
            timePeriod1 = new TimePeriod(condition_L17287.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref condition_L17287.ageTarget.timePeriod.subColl.list, timePeriod1);
            timePeriod1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            timePeriod1.pivotRange = PrineVex.EnumTypes.PivotRange.Inclusive;
            timePeriod1.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
            timePeriod1.equalityOperator = PrineVex.EnumTypes.EqualityOperator.Null;
            timePeriod1.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
            timePeriod1.type = PrineVex.EnumTypes.Type.Standard;

            // The variable is reused, and the first bound stays in the sub-list. This second bound
            // is Before the pivot start, Inclusive, and leaves equalityOperator at whatever the
            // constructor sets.
            timePeriod1 = new TimePeriod(condition_L17287.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref condition_L17287.ageTarget.timePeriod.subColl.list, timePeriod1);
            timePeriod1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            timePeriod1.pivotRange = PrineVex.EnumTypes.PivotRange.Inclusive;
            timePeriod1.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            timePeriod1.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
            timePeriod1.type = PrineVex.EnumTypes.Type.Standard;
            #endregion
            #endregion Patient - age - >= 65 years and 

            #region Encounter, Performed: Encounter during 'Measurement Period'
            // Encounter node typed Encounter, created under the root and appended to its sub-list.
            // It is the root's second AND child.
            condition_L16977 = new DataCondition(condition_L17286, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref condition_L17286.subColl.list, condition_L16977);
            condition_L16977.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            // Restricts matches to the EncounterPerformed entry type.
            condition_L16977.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            // Time window uses Within with InclusiveStartOnly: the start edge counts and the end
            // edge does not.
            condition_L16977.timePeriod = new TimePeriod(condition_L16977, ref lastId);
            condition_L16977.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.InclusiveStartOnly;
            condition_L16977.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Within;
            condition_L16977.timePeriod.type = PrineVex.EnumTypes.Type.Standard;

            #region left operand - code value sets
            // Each block below makes a new child of the encounter node and fills its code ranges
            // by OID lookup from SQLite. The variable is reassigned thirteen times, but each
            // earlier node stays in the encounter's sub-list.
            var condition_L17156 = new DataCondition(condition_L16977, null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L16977.subColl.list, condition_L17156);
            // OR between siblings: a code in any one of the thirteen sets satisfies the encounter.
            condition_L17156.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            // Loaded while the template is being built, so these lookups run on the first
            // getMeasureSpec call only.
            condition_L17156.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");

            condition_L17156 = new DataCondition(condition_L16977,null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L16977.subColl.list, condition_L17156);
            condition_L17156.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condition_L17156.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");

            condition_L17156 = new DataCondition(condition_L16977, null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L16977.subColl.list, condition_L17156);
            condition_L17156.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condition_L17156.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");

            condition_L17156 = new DataCondition(condition_L16977, null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L16977.subColl.list, condition_L17156);
            condition_L17156.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condition_L17156.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");

            condition_L17156 = new DataCondition(condition_L16977, null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L16977.subColl.list, condition_L17156);
            condition_L17156.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condition_L17156.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");

            condition_L17156 = new DataCondition(condition_L16977, null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L16977.subColl.list, condition_L17156);
            condition_L17156.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condition_L17156.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");

            condition_L17156 = new DataCondition(condition_L16977,null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L16977.subColl.list, condition_L17156);
            condition_L17156.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condition_L17156.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1026");

            condition_L17156 = new DataCondition(condition_L16977, null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L16977.subColl.list, condition_L17156);
            condition_L17156.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condition_L17156.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1013");

            condition_L17156 = new DataCondition(condition_L16977, null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L16977.subColl.list, condition_L17156);
            condition_L17156.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condition_L17156.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");

            condition_L17156 = new DataCondition(condition_L16977, null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L16977.subColl.list, condition_L17156);
            condition_L17156.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condition_L17156.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");

            condition_L17156 = new DataCondition(condition_L16977,null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L16977.subColl.list, condition_L17156);
            condition_L17156.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condition_L17156.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1066");

            condition_L17156 = new DataCondition(condition_L16977,null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L16977.subColl.list, condition_L17156);
            condition_L17156.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condition_L17156.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1080");

            condition_L17156 = new DataCondition(condition_L16977,null, ref lastId);
            ValneVo.Add<Logic>(ref condition_L16977.subColl.list, condition_L17156);
            condition_L17156.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condition_L17156.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1089");

            #endregion

            #endregion
            #endregion And
            // Returns the root. It is also already held in dataConditionList by the insert above.
            return condition_L17286;
        }
    }
}
