/*
 * Builds the version 10 logic tree for this quality measure and overrides the hooks of the 156v9
 * spec it extends. The tree holds the initial population, denominator, numerator and both
 * exclusions as DataCondition, AgeTarget and TimePeriod nodes. getMeasureSpec builds one static
 * template under a lock on first use and returns a TemplateClone of it on each call. Each portion
 * method creates a root node, inserts it into the shared sorted dataConditionList, and attaches
 * child conditions through subColl, loading code ranges by value-set OID with
 * getCodeRangeCollFromSqlite. The denominator takes the initial population node out of
 * dataConditionList, so that portion must be built first.
 */
using normeto.libs;
using normeto.opti.utilities;
using VelteRix;
using static normeto.opti.utilities.SelectableItem;
using System;
using System.Collections.Generic;

namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    using Type = PrineVex.EnumTypes.Type;
    /// <summary>
    /// Changes only the logic, versions and spec text of its parent. Any member not overridden here
    /// comes unchanged from ClinicalQualityMeasureSpec_156v9.
    /// </summary>
    public class ClinicalQualityMeasureSpec_156v10 : ClinicalQualityMeasureSpec_156v9
    {
        /// <summary>
        /// Set to true only after the template has been fully built by initLogic. Until then, every
        /// caller of getMeasureSpec takes the locked path.
        /// </summary>
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Used only to serialise template construction. Cloning happens outside the lock.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// One template shared by the whole process. Callers never receive it directly, only clones
        /// of it, so changing a returned spec does not change the template.
        /// </summary>
        private static ClinicalQualityMeasureSpec_156v10 measureSpec = null;

        /// <summary>
        /// Returns a new copy of the version 10 logic for the caller. The template is built at most
        /// once, unless building it throws. After that it is cloned on each call, and the caller's
        /// lastId is passed by reference to both initLogic and TemplateClone.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            // Fast path: once the flag is set, callers skip the lock and go straight to cloning.
            if (!ClinicalQualityMeasureSpec_156v10.measureSpec_isInit)
            {   // locked when writing
                lock (measureSpec_lockObj)
                {
                    // Tested again inside the lock because two threads can both pass the outer
                    // test. Only the first thread to enter builds the template. The second finds
                    // the flag set and falls through to the clone.
                    if (!ClinicalQualityMeasureSpec_156v10.measureSpec_isInit)
                    {   // We don't have a template yet, so init it...
                        ClinicalQualityMeasureSpec_156v10.measureSpec = new ClinicalQualityMeasureSpec_156v10();
                        // The template's node ids come from the lastId of whichever caller
                        // triggers construction. Later callers' counters are used only by
                        // TemplateClone.
                        ClinicalQualityMeasureSpec_156v10.measureSpec.initLogic(ref lastId);
                        // The flag is raised only after initLogic returns. If initLogic throws,
                        // the flag stays false and the static field keeps the partly built object,
                        // which the next caller replaces with a new instance.
                        ClinicalQualityMeasureSpec_156v10.measureSpec_isInit = true;
                    }
                }
            }
            // Since we have a template now, clone the template:
            return ClinicalQualityMeasureSpec_156v10.measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// Version 10 reports the 2022 value-set release through this parent hook.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2022;
        }

        /// <summary>
        /// Version number of this measure variant. It is returned as a plain integer, 10.
        /// </summary>
        protected override int getVersion()
        {
            return 10;
        }

        /// <summary>
        /// Supplies the measure's XML specification text from the embedded project resource named
        /// CMS156v10, not from a file on disk.
        /// </summary>
        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS156v10;
        }

        /// <summary>
        /// Builds the initial population portion. The root is an Encounter condition with AND, an
        /// age requirement of 65 or over, and a user-based measurement period. Twelve encounter
        /// code sets hang under it: eleven loaded by OID and one inline CPT code. Each of the
        /// twelve is marked OR.
        /// </summary>
        protected override DataCondition initLogic_initialPopulation(ref long lastId)
        {
            DataCondition measPortion = null,
                childDataCond = null;
            TimePeriod timePeriod = null;

            // The root's parent is the spec itself, not another DataCondition, which marks it as a
            // top-level measure portion.
            measPortion = new DataCondition(this, EnumTypes_CQM.MeasurePortion.InitialPopulation, EnumTypes_CQM.DataType.Encounter, ref lastId);
            // Inserted in sorted position by portion type. The denominator later finds this node
            // by the same comparer, so it must be in the list before initLogic_denominator runs.
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, measPortion, DataCondition.CompareCqmPortionType());
            // Each portion gets its own new override collection with a single entry for the MIPS
            // standard. No collection object is shared between nodes.
            measPortion.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            measPortion.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            measPortion.logicalOperator = LogicalOperator.AND;
            // The age target belongs to the population root and is combined with the root's other
            // criteria using AND.
            measPortion.ageTarget = new AgeTarget(measPortion, ref lastId);
            measPortion.ageTarget.logicalOperator = LogicalOperator.AND;
            measPortion.ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            // Read together with GreaterThanOrEqualTo, a yearValue of 65 means a patient aged 65
            // satisfies the comparison and one aged 64 does not.
            measPortion.ageTarget.yearValue = 65;
            // Container period for the age target. Its two sub-periods are added to its subColl
            // below and combined with each other as OR.
            measPortion.ageTarget.timePeriod = new TimePeriod(measPortion.ageTarget, ref lastId);
            measPortion.ageTarget.timePeriod.logicalOperator = LogicalOperator.AND;
            // First alternative: pivots on the target end, uses EqualTo, and is anchored at the
            // location start over the whole target range.
            timePeriod = new TimePeriod(measPortion.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref measPortion.ageTarget.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.OR;
            timePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
            timePeriod.pivotDirection = PivotDirection.TargetEnd;
            timePeriod.equalityOperator = EqualityOperator.EqualTo;
            timePeriod.targetPivot = TargetPivot.LocationStart;
            timePeriod.type = Type.During;
            // Second alternative: same range, anchor and During type as the first, but with no
            // pivot direction and no equality operator set.
            timePeriod = new TimePeriod(measPortion.ageTarget.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref measPortion.ageTarget.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.OR;
            timePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
            timePeriod.pivotDirection = PivotDirection.NotApplicable;
            timePeriod.targetPivot = TargetPivot.LocationStart;
            timePeriod.type = Type.During;
            // Userbased measurement period
            measPortion.timePeriod = new TimePeriod(measPortion, ref lastId);
            // The measurement period is pivoted on the target start with During. No range or
            // offset is set on it here.
            measPortion.timePeriod.pivotDirection = PivotDirection.TargetStart;
            measPortion.timePeriod.type = Type.During;
            // The Code sub-entry type makes the children below match on encounter codes for the
            // EncounterPerformed entry.
            measPortion.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            measPortion.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;

            // Each child is created with this root as parent, marked OR and appended to the root's
            // subColl. Its codes come from the value set looked up by the OID string. The children
            // are appended in the order written.
            childDataCond = new DataCondition(measPortion, null, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            ValneVo.Add<Logic>(ref measPortion.subColl.list, childDataCond);
            childDataCond = new DataCondition(measPortion, null, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.11.1206");
            ValneVo.Add<Logic>(ref measPortion.subColl.list, childDataCond);
            childDataCond = new DataCondition(measPortion, null, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
            ValneVo.Add<Logic>(ref measPortion.subColl.list, childDataCond);
            childDataCond = new DataCondition(measPortion, null, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1013");
            ValneVo.Add<Logic>(ref measPortion.subColl.list, childDataCond);
            childDataCond = new DataCondition(measPortion, null, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");
            ValneVo.Add<Logic>(ref measPortion.subColl.list, childDataCond);
            childDataCond = new DataCondition(measPortion, null, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");
            ValneVo.Add<Logic>(ref measPortion.subColl.list, childDataCond);
            childDataCond = new DataCondition(measPortion, null, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
            ValneVo.Add<Logic>(ref measPortion.subColl.list, childDataCond);
            childDataCond = new DataCondition(measPortion, null, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
            ValneVo.Add<Logic>(ref measPortion.subColl.list, childDataCond);
            childDataCond = new DataCondition(measPortion, null, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
            ValneVo.Add<Logic>(ref measPortion.subColl.list, childDataCond);
            childDataCond = new DataCondition(measPortion, null, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1080");
            ValneVo.Add<Logic>(ref measPortion.subColl.list, childDataCond);
            childDataCond = new DataCondition(measPortion, null, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1089");
            ValneVo.Add<Logic>(ref measPortion.subColl.list, childDataCond);
            childDataCond = new DataCondition(measPortion, null, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.OR;
            // The one code set built inline instead of loaded from SQLite. It holds a single CPT
            // code together with its description text and code-system OID.
            childDataCond.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>() {
                new CodeRange(new Code("99211", "Office or other outpatient visit for the evaluation and management of an established " +
                "patient, that may not require the presence of a physician or other qualified health care professional. Usually," +
                " the presenting problem(s) are minimal.", null, "2.16.840.1.113883.6.12", "CPT")) });
            ValneVo.Add<Logic>(ref measPortion.subColl.list, childDataCond);
            // The root is returned after being placed in dataConditionList. Callers therefore get
            // a node that can already be found by portion type.
            return measPortion;
        }

        /// <summary>
        /// Builds the denominator. Its only content is the existing initial population node, which
        /// is moved beneath it instead of being rebuilt.
        /// </summary>
        protected override DataCondition initLogic_denominator(ref long lastId)
        {
            DataCondition measPortion = null,
                dataCond_initialPopulation = null;

            // Unlike the initial population root, no data type is given here. Only the portion
            // type is set.
            measPortion = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Denominator, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, measPortion, DataCondition.CompareCqmPortionType());
            measPortion.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            measPortion.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            measPortion.logicalOperator = LogicalOperator.AND;
            // Initial Population
            dataCond_initialPopulation = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, false, ref lastId);
            // A probe condition carrying only the InitialPopulation portion type is used as the
            // search key. The search replaces it with the first node in dataConditionList that the
            // portion comparer matches. The result is dereferenced at once, so the initial
            // population must already be in the list.
            dataCond_initialPopulation = ValneVo.SearchList_GetFirstMatching<DataCondition>(dataCond_initialPopulation, dataConditionList, DataCondition.CompareCqmPortionType());
            // The same node object now also sits in the denominator's subColl and names the
            // denominator as its parent. It is still in dataConditionList, so one node is shared
            // by two places.
            dataCond_initialPopulation.parent = measPortion;
            ValneVo.Add<Logic>(ref measPortion.subColl.list, dataCond_initialPopulation);

            return measPortion;
        }


        /// <summary>
        /// Builds the numerator as three separate population criteria, indexed 0, 1 and 2. Each
        /// criterion's node is added to this root's subColl by its builder before its index is set
        /// here.
        /// </summary>
        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            DataCondition measPortion = null,
                childDataCond = null;

            measPortion = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, measPortion, DataCondition.CompareCqmPortionType());
            measPortion.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            measPortion.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            measPortion.logicalOperator = LogicalOperator.AND;
            // Marks this portion as split into numbered population criteria. The
            // populationCriteriaIndex values below place each child.
            measPortion.populationCriteriaSplit = true;
            // The builders are virtual, so a subclass can change any criterion without changing
            // this method.
            childDataCond = initLogic_numerator_populationCriteria1(measPortion, ref lastId);
            childDataCond.populationCriteriaIndex = 0;
            childDataCond = initLogic_numerator_populationCriteria2(measPortion, ref lastId);
            childDataCond.populationCriteriaIndex = 1;
            childDataCond = initLogic_numerator_populationCriteria3(measPortion, ref lastId);
            childDataCond.populationCriteriaIndex = 2;
            return measPortion;
        }

        /// <summary>
        /// Criterion 1 is an OR group with two branches: the same medication ordered on different
        /// days, or a medication used for a long cumulative time. The node carries its own MIPS
        /// override.
        /// </summary>
        protected virtual DataCondition initLogic_numerator_populationCriteria1(DataCondition parentDataCond, ref long lastId)
        {
            DataCondition tempDataCond = null;

            tempDataCond = new DataCondition(parentDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, tempDataCond);
            tempDataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            tempDataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            tempDataCond.logicalOperator = LogicalOperator.OR;

            // Both helpers attach their subtree to tempDataCond. Their return values are not
            // needed here.
            initLogic_sameHighRiskMedicationsOrderedOnDifferentDays(tempDataCond, ref lastId);
            initLogic_twoHighRiskMedicationsWithProlongedDuration(tempDataCond, ref lastId);

            return tempDataCond;
        }

        /// <summary>
        /// Adds one OR node under the given parent and fills it with 63 medication value-set checks
        /// through initLogic_SameHighRiskMedicationsOrdered. Each check uses OR, so the checks are
        /// alternatives to each other.
        /// </summary>
        protected override DataCondition initLogic_sameHighRiskMedicationsOrderedOnDifferentDays(DataCondition parentDataCondition, ref long lastId)
        {
            DataCondition childDataCond = null;

            childDataCond = new DataCondition(parentDataCondition, null, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCondition.subColl.list, childDataCond);
            childDataCond.logicalOperator = LogicalOperator.OR;
            // The first call is the only one of the 63 that passes true for the boolean argument.
            // Every later call passes false.
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1272", true, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1373", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1273", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1302", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1274", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1361", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1427", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1402", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1514", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1306", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1369", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1352", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1303", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1362", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1308", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1336", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1357", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1372", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1277", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1354", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1278", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1375", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1300", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1279", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1500", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1293", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1349", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1311", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1515", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1419", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1365", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1319", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1368", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1341", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1374", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1501", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1359", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1366", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1422", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1364", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1506", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1342", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1351", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1284", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1358", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1370", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1331", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1353", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1507", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1508", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1518", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1348", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1367", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1509", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1519", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1520", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1521", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1334", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1285", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1408", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1480", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1525", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(childDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1524", false, ref lastId);
            
            // Returns the OR node that holds the 63 checks, not the parent it was attached to.
            return childDataCond;
        }

        /// <summary>
        /// Builds three nested nodes: an OR node, an OR sub-node, and an AND duration node. The
        /// duration node holds one value set and a 90-day cumulative time, and the same medication
        /// check is added beside it under the sub-node.
        /// </summary>
        protected override DataCondition initLogic_twoHighRiskMedicationsWithProlongedDuration(DataCondition parentDataCondition, ref long lastId)
        {
            DataCondition childDataCond = null,
                subDataCond = null,
                durationDataCond = null;
            CodeRangeCollection vsOid = null;

            childDataCond = new DataCondition(parentDataCondition, null, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCondition.subColl.list, childDataCond);
            childDataCond.logicalOperator = LogicalOperator.OR;
            // This extra OR level sits between the returned node and the duration check. The
            // helper call below attaches to this sub-node, not to childDataCond.
            subDataCond = new DataCondition(childDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref childDataCond.subColl.list, subDataCond);
            subDataCond.logicalOperator = LogicalOperator.OR;
            // The duration node is combined using AND with the medication check added later under
            // the same sub-node.
            durationDataCond = new DataCondition(subDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref subDataCond.subColl.list, durationDataCond);
            durationDataCond.logicalOperator = LogicalOperator.AND;
            vsOid = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.196.12.1481");
            durationDataCond.CodeRangeColl = vsOid;
            // TimeSpan(90, 0, 0, 0) is 90 days, 0 hours, 0 minutes and 0 seconds, which is
            // 7,776,000 seconds of cumulative time.
            durationDataCond.cumulativeTime = new TimeSpan(90, 0, 0, 0);
            // This overload also receives vsOid. The duration node and the medication check
            // therefore get the same CodeRangeCollection instance instead of two separate lookups
            // of that OID.
            initLogic_SameHighRiskMedicationsOrdered(subDataCond, LogicalOperator.AND, "2.16.840.1.113883.3.464.1003.196.12.1481", vsOid, false, ref lastId);
            return childDataCond;
        }

        // Numerator populationCriteria 2
        protected virtual DataCondition initLogic_numerator_populationCriteria2(DataCondition parentDataCond, ref long lastId)
        {
            DataCondition tempDataCond = null;

            // Criterion 2 is an OR node holding two medication value-set checks, each marked OR.
            // Criterion 3 calls this method again to build a copy inside its own groups.
            tempDataCond = new DataCondition(parentDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, tempDataCond);
            tempDataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            tempDataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            tempDataCond.logicalOperator = LogicalOperator.OR;

            // The same two OIDs appear in reversed order in the numerator exclusion groups.
            initLogic_SameHighRiskMedicationsOrdered(tempDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1523", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(tempDataCond, LogicalOperator.OR, "2.16.840.1.113883.3.464.1003.196.12.1522", false, ref lastId);

            return tempDataCond;
        }

        // Numerator populationCriteria 3
        protected virtual DataCondition initLogic_numerator_populationCriteria3(DataCondition parentDataCond, ref long lastId)
        {
            DataCondition tempDataCond = null,
                groupDataCond = null,
                childDataCond = null;

            // Criterion 3 is an OR node with two OR groups. Each group holds two criteria built by
            // the other builders, so each call here creates new nodes instead of reusing criteria
            // 1 or 2.
            tempDataCond = new DataCondition(parentDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, tempDataCond);
            tempDataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            tempDataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            tempDataCond.logicalOperator = LogicalOperator.OR;

            // First group: criterion 2 is joined by AND to the numerator-exclusion subtree of
            // criterion 2, which is joined as And_Is.
            groupDataCond = new DataCondition(tempDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref tempDataCond.subColl.list, groupDataCond);
            groupDataCond.logicalOperator = LogicalOperator.OR;
            // The builder marks its node OR. That value is overwritten right after, so the group's
            // children carry the operators set here.
            childDataCond = initLogic_numerator_populationCriteria2(groupDataCond, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.AND;
            // This builder attaches its root to groupDataCond and returns it. Changing its
            // operator to And_Is does not affect the copy used by initLogic_numeratorExclusion.
            childDataCond = initLogic_numeratorExclusion_populationCriteria2(groupDataCond, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.And_Is;

            // Second group: criterion 1 is joined by AND to criterion 2, which is joined as
            // And_Is.
            groupDataCond = new DataCondition(tempDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref tempDataCond.subColl.list, groupDataCond);
            groupDataCond.logicalOperator = LogicalOperator.OR;
            // The criterion 1 subtree, including the 63 medication checks and the duration branch,
            // is built again in full for this group.
            childDataCond = initLogic_numerator_populationCriteria1(groupDataCond, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.AND;
            childDataCond = initLogic_numerator_populationCriteria2(groupDataCond, ref lastId);
            childDataCond.logicalOperator = LogicalOperator.And_Is;
            return tempDataCond;
        }

        /// <summary>
        /// Builds the denominator exclusions as an OR portion with two branches. The first matches
        /// intervention orders or performed interventions. The second applies a 90-day cumulative
        /// time to an assessment, encounter or performed intervention.
        /// </summary>
        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            DataCondition measPortion = null,
                parentDataCond = null,
                childDataCond = null;

            // Denominator Exclusions
            measPortion = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorExclusion, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, measPortion, DataCondition.CompareCqmPortionType());
            // OR at the root, so the two branches below are alternatives.
            measPortion.logicalOperator = LogicalOperator.OR;
            measPortion.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            measPortion.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // First branch. Its period covers the entire range, pivots on the target start, and
            // uses During.
            parentDataCond = new DataCondition(measPortion, null, ref lastId);
            ValneVo.Add<Logic>(ref measPortion.subColl.list, parentDataCond);
            parentDataCond.logicalOperator = LogicalOperator.OR;
            parentDataCond.timePeriod = new TimePeriod(parentDataCond, ref lastId);
            parentDataCond.timePeriod.pivotRange = PivotRange.Entire;
            parentDataCond.timePeriod.pivotDirection = PivotDirection.TargetStart;
            parentDataCond.timePeriod.type = Type.During;
            // This constructor sets a data type and no portion type. The child therefore describes
            // a record kind, not a measure portion.
            childDataCond = new DataCondition(parentDataCond, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, childDataCond);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.353");
            // Data type InterventionPerformed, with QRDA entry type ProcedurePerformed. The second
            // branch pairs the same data type with entry type InterventionPerformed.
            childDataCond = new DataCondition(parentDataCond, EnumTypes_CQM.DataType.InterventionPerformed, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, childDataCond);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.ProcedurePerformed;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1002");

            // Second branch. Its period settings match the first branch, and cumulativeTime is set
            // on the branch node itself, not on its children.
            parentDataCond = new DataCondition(measPortion, null, ref lastId);
            ValneVo.Add<Logic>(ref measPortion.subColl.list, parentDataCond);
            parentDataCond.logicalOperator = LogicalOperator.OR;
            parentDataCond.timePeriod = new TimePeriod(parentDataCond, ref lastId);
            parentDataCond.timePeriod.pivotRange = PivotRange.Entire;
            parentDataCond.timePeriod.pivotDirection = PivotDirection.TargetStart;
            parentDataCond.timePeriod.type = Type.During;
            // 90 days, the same span used by the duration check in numerator criterion 1.
            parentDataCond.cumulativeTime = new TimeSpan(90, 0, 0, 0);
            childDataCond = new DataCondition(parentDataCond, EnumTypes_CQM.DataType.AssessmentPerformed, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, childDataCond);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed;
            // Inline single LOINC code. This Code constructor takes one more OID argument than the
            // CPT code in the initial population.
            childDataCond.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>() {
                new CodeRange(new Code("71007-9", "Functional Assessment of Chronic Illness Therapy - Palliative Care Questionnaire (FACIT-Pal)", null, "2.16.840.1.113883.6.1", "LOINC", "2.16.840.1.113883.3.600.1.462"))});

            childDataCond = new DataCondition(parentDataCond, EnumTypes_CQM.DataType.Encounter, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, childDataCond);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1090");
            childDataCond = new DataCondition(parentDataCond, EnumTypes_CQM.DataType.InterventionPerformed, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, childDataCond);
            childDataCond.logicalOperator = LogicalOperator.OR;
            childDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.198.12.1135");
            // The two branch nodes are already in the root's subColl, so only the root needs
            // returning.
            return measPortion;
        }

        /// <summary>
        /// Entry point that builds the numerator exclusion as a top-level portion. The spec is the
        /// parent, and the result goes into the sorted portion list.
        /// </summary>
        protected override DataCondition initLogic_numeratorExclusion(ref long lastId)
        {
            DataCondition measPortion = null;

            // Passing the spec as parent means the overload does not add the node to any subColl.
            // This method places it in dataConditionList instead.
            measPortion = initLogic_numeratorExclusion(this, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, measPortion, DataCondition.CompareCqmPortionType());
            return measPortion;
        }

        /// <summary>
        /// Builds the numerator exclusion root under any parent. If the parent is a DataCondition,
        /// the root is appended to that parent's subColl. Otherwise, placing it is left to the
        /// caller.
        /// </summary>
        protected virtual DataCondition initLogic_numeratorExclusion(object parent, ref long lastId)
        {
            DataCondition measPortion = null,
                childDataCond = null;

            measPortion = new DataCondition(parent, EnumTypes_CQM.MeasurePortion.NumeratorExclusion, null, ref lastId);
            // The type test lets the same builder serve both the top-level portion and a nested
            // copy.
            if (parent != null && parent is DataCondition) { ValneVo.Add<Logic>(ref ((DataCondition)parent).subColl.list, measPortion); }

            // Split like the numerator, but only population criterion index 1 is built here. That
            // matches the numerator's second criterion.
            measPortion.populationCriteriaSplit = true;
            measPortion.logicalOperator = LogicalOperator.OR;
            measPortion.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            measPortion.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            // The child is attached to measPortion inside the builder. Only its index is set here.
            childDataCond = initLogic_numeratorExclusion_populationCriteria2(measPortion, ref lastId);
            childDataCond.populationCriteriaIndex = 1;
            return measPortion;
        }

        /// <summary>
        /// Builds an OR node with three groups. In each group, medication value-set checks sit
        /// beside Diagnosis conditions. Each diagnosis must fall one day from the target end and
        /// overlap an active or ordered medication from a given value set.
        /// </summary>
        protected virtual DataCondition initLogic_numeratorExclusion_populationCriteria2(
                DataCondition parent, ref long lastId)
        {
            DataCondition measIndex1 = null,
                                measIndex2 = null,
                                measIndex3 = null,
                                measIndex4 = null;
            TimePeriod timePeriod = null,
                subjectTimePeriod = null;

            // The returned node is attached to the parent here. It has its own MIPS override, so
            // it can also stand inside criterion 3 of the numerator.
            measIndex1 = new DataCondition(parent, null, ref lastId);
            ValneVo.Add<Logic>(ref parent.subColl.list, measIndex1);
            measIndex1.logicalOperator = LogicalOperator.OR;
            measIndex1.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            measIndex1.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // First group
            measIndex2 = new DataCondition(measIndex1, null, ref lastId);
            // First group: the 1523 check is joined with AND and the 1522 check with And_Is. A
            // diagnosis overlapping a 1523 medication follows.
            ValneVo.Add<Logic>(ref measIndex1.subColl.list, measIndex2);
            measIndex2.logicalOperator = LogicalOperator.OR;
            initLogic_SameHighRiskMedicationsOrdered(measIndex2, LogicalOperator.AND, "2.16.840.1.113883.3.464.1003.196.12.1523", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(measIndex2, LogicalOperator.And_Is, "2.16.840.1.113883.3.464.1003.196.12.1522", false, ref lastId);
            // Diagnosis condition joined with AND. Its time rules live in a container period, and
            // its diagnosis value sets are children in subColl.
            measIndex3 = new DataCondition(measIndex2, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            ValneVo.Add<Logic>(ref measIndex2.subColl.list, measIndex3);
            measIndex3.entryType = EnumTypes_CQM.QrdaCat1EntryType.Diagnosis;
            measIndex3.logicalOperator = LogicalOperator.AND;
            measIndex3.timePeriod = new TimePeriod(measIndex3, ref lastId);
            measIndex3.timePeriod.logicalOperator = LogicalOperator.AND;
            // First rule: entire range, pivot on the target end, anchored at the location start,
            // EqualTo with an offset.
            timePeriod = new TimePeriod(measIndex3.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.AND;
            timePeriod.pivotRange = PivotRange.Entire;
            timePeriod.equalityOperator = EqualityOperator.EqualTo;
            // offset 1 with TimeType.Days gives an offset of one day. The other rule in this
            // container has no offset.
            timePeriod.offset = 1;
            timePeriod.timeType = TimeType.Days;
            timePeriod.pivotDirection = PivotDirection.TargetEnd;
            timePeriod.targetPivot = TargetPivot.LocationStart;
            timePeriod.type = Type.During;
            // Second rule: Overlaps instead of During. The record it overlaps is described by a
            // nested condition in dataCond, not by a pivot range alone.
            timePeriod = new TimePeriod(measIndex3.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.AND;
            timePeriod.pivotRange = PivotRange.Entire;
            timePeriod.pivotDirection = PivotDirection.TargetEnd;
            timePeriod.targetPivot = TargetPivot.LocationStart;
            timePeriod.type = Type.Overlaps;
            // The nested condition's parent is the TimePeriod. It is kept in dataCond, not in any
            // subColl.
            timePeriod.dataCond = new DataCondition(timePeriod, null, ref lastId);
            // dataTypeArr allows either MedicationActive or MedicationOrder records, read through
            // the MedicationOrder entry type.
            timePeriod.dataCond.dataTypeArr = new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.MedicationActive, EnumTypes_CQM.DataType.MedicationOrder };
            timePeriod.dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
            timePeriod.dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.196.12.1523");
            // The subject period covers the range from target start to whole target range, pivots
            // on the target start, and uses During. It is only reachable through logicList.
            subjectTimePeriod = new TimePeriod(timePeriod.dataCond, ref lastId);
            subjectTimePeriod.logicalOperator = LogicalOperator.AND;
            subjectTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
            subjectTimePeriod.pivotDirection = PivotDirection.TargetStart;
            subjectTimePeriod.type = Type.During;
            // logicList holds plain objects in order: first this period, then the SomeOccurrence
            // value. Anything that reads the list must accept mixed types in that order.
            ValneVo.Add<object>(ref timePeriod.dataCond.logicList, subjectTimePeriod);
            ValneVo.Add<object>(ref timePeriod.dataCond.logicList, Occurrance.SomeOccurrence);
            // Each diagnosis value set is an OR child of the diagnosis node. This group has three:
            // 1205, 1157 and 1204.
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1205");
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1157");
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1204");

            // Second group
            measIndex2 = new DataCondition(measIndex1, null, ref lastId);
            // Second group: the same as the first, but the OIDs are swapped. The 1522 check uses
            // AND, the 1523 check uses And_Is, and the diagnosis overlaps a 1522 medication with
            // five diagnosis sets, 1206 to 1210.
            ValneVo.Add<Logic>(ref measIndex1.subColl.list, measIndex2);
            measIndex2.logicalOperator = LogicalOperator.OR;
            initLogic_SameHighRiskMedicationsOrdered(measIndex2, LogicalOperator.AND, "2.16.840.1.113883.3.464.1003.196.12.1522", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(measIndex2, LogicalOperator.And_Is, "2.16.840.1.113883.3.464.1003.196.12.1523", false, ref lastId);
            // The diagnosis time rules repeat the first group exactly. Only the medication OID in
            // dataCond and the diagnosis sets change.
            measIndex3 = new DataCondition(measIndex2, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            ValneVo.Add<Logic>(ref measIndex2.subColl.list, measIndex3);
            measIndex3.entryType = EnumTypes_CQM.QrdaCat1EntryType.Diagnosis;
            measIndex3.logicalOperator = LogicalOperator.AND;
            measIndex3.timePeriod = new TimePeriod(measIndex3, ref lastId);
            measIndex3.timePeriod.logicalOperator = LogicalOperator.AND;
            timePeriod = new TimePeriod(measIndex3.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.AND;
            timePeriod.pivotRange = PivotRange.Entire;
            timePeriod.equalityOperator = EqualityOperator.EqualTo;
            timePeriod.offset = 1;
            timePeriod.timeType = TimeType.Days;
            timePeriod.pivotDirection = PivotDirection.TargetEnd;
            timePeriod.targetPivot = TargetPivot.LocationStart;
            timePeriod.type = Type.During;
            timePeriod = new TimePeriod(measIndex3.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.AND;
            timePeriod.pivotRange = PivotRange.Entire;
            timePeriod.pivotDirection = PivotDirection.TargetEnd;
            timePeriod.targetPivot = TargetPivot.LocationStart;
            timePeriod.type = Type.Overlaps;
            timePeriod.dataCond = new DataCondition(timePeriod, null, ref lastId);
            timePeriod.dataCond.dataTypeArr = new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.MedicationActive, EnumTypes_CQM.DataType.MedicationOrder };
            timePeriod.dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
            timePeriod.dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.196.12.1522");
            subjectTimePeriod = new TimePeriod(timePeriod.dataCond, ref lastId);
            subjectTimePeriod.logicalOperator = LogicalOperator.AND;
            subjectTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
            subjectTimePeriod.pivotDirection = PivotDirection.TargetStart;
            subjectTimePeriod.type = Type.During;
            ValneVo.Add<object>(ref timePeriod.dataCond.logicList, subjectTimePeriod);
            ValneVo.Add<object>(ref timePeriod.dataCond.logicList, Occurrance.SomeOccurrence);
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1206");
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1207");
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1208");
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1209");
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1210");

            // Third group
            measIndex2 = new DataCondition(measIndex1, null, ref lastId);
            // Third group: both medication checks are joined with AND. Two diagnosis conditions
            // follow, one for each medication and diagnosis pairing from the first two groups.
            ValneVo.Add<Logic>(ref measIndex1.subColl.list, measIndex2);
            measIndex2.logicalOperator = LogicalOperator.OR;
            initLogic_SameHighRiskMedicationsOrdered(measIndex2, LogicalOperator.AND, "2.16.840.1.113883.3.464.1003.196.12.1522", false, ref lastId);
            initLogic_SameHighRiskMedicationsOrdered(measIndex2, LogicalOperator.AND, "2.16.840.1.113883.3.464.1003.196.12.1523", false, ref lastId);
            // First diagnosis in this group: pairs overlap with a 1522 medication and diagnosis
            // sets 1206 to 1210, as in the second group.
            measIndex3 = new DataCondition(measIndex2, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            ValneVo.Add<Logic>(ref measIndex2.subColl.list, measIndex3);
            measIndex3.entryType = EnumTypes_CQM.QrdaCat1EntryType.Diagnosis;
            measIndex3.logicalOperator = LogicalOperator.AND;
            measIndex3.timePeriod = new TimePeriod(measIndex3, ref lastId);
            measIndex3.timePeriod.logicalOperator = LogicalOperator.AND;
            timePeriod = new TimePeriod(measIndex3.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.AND;
            timePeriod.pivotRange = PivotRange.Entire;
            timePeriod.equalityOperator = EqualityOperator.EqualTo;
            timePeriod.offset = 1;
            timePeriod.timeType = TimeType.Days;
            timePeriod.pivotDirection = PivotDirection.TargetEnd;
            timePeriod.targetPivot = TargetPivot.LocationStart;
            timePeriod.type = Type.During;
            timePeriod = new TimePeriod(measIndex3.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.AND;
            timePeriod.pivotRange = PivotRange.Entire;
            timePeriod.pivotDirection = PivotDirection.TargetEnd;
            timePeriod.targetPivot = TargetPivot.LocationStart;
            timePeriod.type = Type.Overlaps;
            timePeriod.dataCond = new DataCondition(timePeriod, null, ref lastId);
            timePeriod.dataCond.dataTypeArr = new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.MedicationActive, EnumTypes_CQM.DataType.MedicationOrder };
            timePeriod.dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
            timePeriod.dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.196.12.1522");
            subjectTimePeriod = new TimePeriod(timePeriod.dataCond, ref lastId);
            subjectTimePeriod.logicalOperator = LogicalOperator.AND;
            subjectTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
            subjectTimePeriod.pivotDirection = PivotDirection.TargetStart;
            subjectTimePeriod.type = Type.During;
            ValneVo.Add<object>(ref timePeriod.dataCond.logicList, subjectTimePeriod);
            ValneVo.Add<object>(ref timePeriod.dataCond.logicList, Occurrance.SomeOccurrence);
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1206");
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1207");
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1208");
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1209");
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1210");
            // Second diagnosis in this group: a new node under the same group. It pairs overlap
            // with a 1523 medication and diagnosis sets 1205, 1157 and 1204, as in the first
            // group.
            measIndex3 = new DataCondition(measIndex2, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            ValneVo.Add<Logic>(ref measIndex2.subColl.list, measIndex3);
            measIndex3.entryType = EnumTypes_CQM.QrdaCat1EntryType.Diagnosis;
            measIndex3.logicalOperator = LogicalOperator.AND;
            measIndex3.timePeriod = new TimePeriod(measIndex3, ref lastId);
            measIndex3.timePeriod.logicalOperator = LogicalOperator.AND;
            timePeriod = new TimePeriod(measIndex3.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.AND;
            timePeriod.pivotRange = PivotRange.Entire;
            timePeriod.equalityOperator = EqualityOperator.EqualTo;
            timePeriod.offset = 1;
            timePeriod.timeType = TimeType.Days;
            timePeriod.pivotDirection = PivotDirection.TargetEnd;
            timePeriod.targetPivot = TargetPivot.LocationStart;
            timePeriod.type = Type.During;
            timePeriod = new TimePeriod(measIndex3.timePeriod, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.AND;
            timePeriod.pivotRange = PivotRange.Entire;
            timePeriod.pivotDirection = PivotDirection.TargetEnd;
            timePeriod.targetPivot = TargetPivot.LocationStart;
            timePeriod.type = Type.Overlaps;
            timePeriod.dataCond = new DataCondition(timePeriod, null, ref lastId);
            timePeriod.dataCond.dataTypeArr = new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.MedicationActive, EnumTypes_CQM.DataType.MedicationOrder };
            timePeriod.dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
            timePeriod.dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.196.12.1523");
            subjectTimePeriod = new TimePeriod(timePeriod.dataCond, ref lastId);
            subjectTimePeriod.logicalOperator = LogicalOperator.AND;
            subjectTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
            subjectTimePeriod.pivotDirection = PivotDirection.TargetStart;
            subjectTimePeriod.type = Type.During;
            ValneVo.Add<object>(ref timePeriod.dataCond.logicList, subjectTimePeriod);
            ValneVo.Add<object>(ref timePeriod.dataCond.logicList, Occurrance.SomeOccurrence);
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1205");
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1157");
            measIndex4 = new DataCondition(measIndex3, null, ref lastId);
            ValneVo.Add<Logic>(ref measIndex3.subColl.list, measIndex4);
            measIndex4.logicalOperator = LogicalOperator.OR;
            measIndex4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.105.12.1204");
            // Returns the OR node holding all three groups. numerator criterion 3 changes its
            // operator after this returns.
            return measIndex1;
        }
    }
}
