/*
 * Builds the version 6 rule tree for this clinical quality measure on top of the 138v5 spec. It
 * overrides the version number, value-set version and embedded XML, and replaces the denominator,
 * initial-population sub-criteria, numerator and denominator-exception logic. getMeasureSpec
 * builds one shared instance through initLogic on first use and returns a TemplateClone of it on
 * every call. Each portion builder creates a root DataCondition, inserts it sorted into
 * dataConditionList, marks it populationCriteriaSplit, and attaches three strata with
 * populationCriteriaIndex 0, 1 and 2. Reusable fragments are built with a null parent and attached
 * only through TemplateClone, and one lastId counter is passed by reference through every
 * constructor and clone.
 */
using System;
using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    #region ClinicalQualityMeasureSpec_138v6
    
    /// <summary>
    /// Anything not overridden here comes from the 138v5 spec. initLogic_denominator needs an
    /// InitialPopulation condition to be in dataConditionList already, so the order in which
    /// initLogic calls the builders matters.
    /// </summary>
    public class ClinicalQualityMeasureSpec_138v6 : ClinicalQualityMeasureSpec_138v5
    {
        /// <summary>
        /// This guard flag is checked both outside and inside the lock, so once the first build has
        /// finished, callers skip the lock entirely.
        /// </summary>
        private static bool measureSpec_isInit = false;        
        /// <summary>
        /// This lock object only serializes the one-time build of measureSpec; nothing else in this
        /// class locks on it.
        /// </summary>
        private static readonly Object measureSpec_lockObj = new Object();        
        /// <summary>
        /// This is the shared, fully built instance. getMeasureSpec never returns it directly and
        /// only hands out what TemplateClone gives back.
        /// </summary>
        private static ClinicalQualityMeasureSpec_138v6 measureSpec = null;
        /// <summary>
        /// lastId is passed by reference through both the one-time build and the per-call clone.
        /// Whatever those calls assign to it reaches the caller, and the next caller passes in its
        /// own counter.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            // Fast path: if the flag is already set, the lock is never taken.
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    // A thread that waited on the lock while another thread built the spec finds
                    // the flag set here and does not build a second instance.
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_138v6();
                        // The flag is assigned only after initLogic returns. If initLogic throws,
                        // the lock is released with the flag still false, and the next call starts
                        // again with a new instance.
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            // Every call, including the first, returns measureSpec.TemplateClone rather than
            // measureSpec itself, and passes the caller's lastId along again.
            return measureSpec.TemplateClone(ref lastId);
        }
        /// <summary>
        /// Together, these three overrides pin this spec to the 2018 value-set version, version
        /// number 6 and the CMS138v6 XML resource. Changing one of them alone leaves the spec
        /// pointing at mixed versions.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()                                         { return ValueSet.Version.v2018; }
        protected override int getVersion()                                                              { return 6; }
        protected override string getSpecXmlStr()                                                        { return Files1.Properties.Resources.CMS138v6; }
        /// <summary>
        /// Builds a detached template with a null parent: a tobacco use screening assessment with
        /// codes from one value set, inside a 24-hour relative window, whose result must match a
        /// TobaccoUse trigger through codeMatch. No caller adds the returned node itself. The
        /// denominator and numerator attach what TemplateClone returns under each stratum or time
        /// period that needs it.
        /// </summary>
        protected DataCondition initLogic_tobaccoUseScreeningUser(ref long lastId)
        {
            DataCondition childDataCond = null;

            // dataType is reused further down for the trigger child. This value is read only by
            // the constructor on the next line.
            EnumTypes_CQM.DataType dataType = EnumTypes_CQM.DataType.TobaccoUseScreening;
            DataCondition dataCond = new DataCondition(null, dataType, ref lastId);

            // The template uses OR at this level. Numerator stratum 0 sets its cloned node to AND
            // after cloning.
            dataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;

            // This override pairs the MIPS standard with an alternate value-set id. The same pair
            // is repeated on many nodes in this file, each with a freshly created collection.
            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // These are the codes the screening assessment itself must carry, loaded by value-set
            // id.
            dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1278");
            {
                // Relative range. With LessThanOrEqualTo, offset 24, Hours, After and PivotEnd,
                // these fields describe a bound of 24 hours after the pivot's end. The numerator's
                // non-user screening and the exception's screening fragment repeat the same field
                // values.
                dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);

                dataCond.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.Range;
                dataCond.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
                dataCond.timePeriod.offset = 24;
                dataCond.timePeriod.timeType = PrineVex.EnumTypes.TimeType.Hours;
                dataCond.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
                dataCond.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotEnd;
                dataCond.timePeriod.type = PrineVex.EnumTypes.Type.Relative;
            }
            // AssessmentPerformed with the Code subtype marks this as an assessment whose result
            // is a code, and the codeMatch below checks that code.
            dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed;
            dataCond.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;

            // codeMatch ties this assessment to a second value set. All three flags
            // (matchDataWrapId, addMatchingToTargetDataWrap and oneToOneByDate) are switched on.
            // The exception fragments set only the first two.
            dataCond.codeMatch = new DataMatch(dataCond, ref lastId);
            dataCond.codeMatch.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond.codeMatch.matchDataWrapId = true;
            dataCond.codeMatch.addMatchingToTargetDataWrap = true;
            dataCond.codeMatch.oneToOneByDate = true;
            // Reassigning dataType affects only the trigger built next. dataCond keeps the
            // TobaccoUseScreening type it was constructed with.
            dataType = EnumTypes_CQM.DataType.TobaccoUse;
            {
                // The trigger's parent is the DataMatch, not dataCond. It is reachable only
                // through codeMatch.codeTrigger and never sits in any subColl list.
                childDataCond = new DataCondition(dataCond.codeMatch, dataType, ref lastId);
                dataCond.codeMatch.codeTrigger = childDataCond;
                childDataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                childDataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

                childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
                // This value set differs from the one on the parent assessment. Swapping the two
                // would change which codes satisfy the match.
                childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1170");
                // The trigger gets entry type None, unlike the parent's AssessmentPerformed. Every
                // codeMatch trigger in this file is set to None.
                childDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            }

            return dataCond;
        }
        /// <summary>
        /// Builds the denominator as three strata, each starting from its own clone of the
        /// InitialPopulation condition. Stratum 0 is that condition alone, stratum 1 also requires
        /// the tobacco-user screening, and stratum 2 has the same single member as stratum 0.
        /// Returns the root, which has already been inserted into dataConditionList.
        /// </summary>
        protected override DataCondition initLogic_denominator(ref long lastId)
        {
            DataCondition dataCond                      = null;
            DataCondition dataCond2                     = null;
            DataCondition childDataCond                 = null;

            EnumTypes_CQM.MeasurePortion measurePortionType  = EnumTypes_CQM.MeasurePortion.Denominator;
            EnumTypes_CQM.MeasurePortion measurePortionType2 = EnumTypes_CQM.MeasurePortion.InitialPopulation;

            // Passing this as parent attaches the root to the spec. The portion type given here is
            // what the comparer uses to sort and search dataConditionList.
            dataCond = new DataCondition(this, measurePortionType, default(EnumTypes_CQM.DataType?), ref lastId);
            // This is a sorted insertion by portion type. The same comparer finds the
            // InitialPopulation entry below, so both steps rely on one ordering.
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());

            // The root ORs its three strata, and each stratum ANDs its own members.
            dataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;

            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // split populations
            dataCond.populationCriteriaSplit = true;

            // dataCond2 serves only as a search key. It is a detached InitialPopulation condition
            // built with the extra false argument and is never added anywhere.
            dataCond2 = new DataCondition(null, measurePortionType2, default(EnumTypes_CQM.DataType?), false, ref lastId);
            // Returns the first entry that compares equal by portion type. pop1Cond is
            // dereferenced below without any null case, so an InitialPopulation condition must
            // already be in dataConditionList when this runs.
            DataCondition pop1Cond = ValneVo.SearchList_GetFirstMatching<DataCondition>(dataCond2, dataConditionList, DataCondition.CompareCqmPortionType());

            // The user-screening template is built once here, and only its clone in stratum 1 is
            // attached.
            DataCondition childTobaccoUseScreeningUser = initLogic_tobaccoUseScreeningUser(ref lastId);

            /* Pop 1 */
            childDataCond = new DataCondition(dataCond, default(EnumTypes_CQM.DataType?), ref lastId);
            // The stratum is added to the root before its fields are set. The list holds the
            // reference, so the later assignments still reach the added node.
            ValneVo.Add<Logic>(ref dataCond.subColl.list, childDataCond);
            // populationCriteriaIndex 0, 1 and 2 line these strata up with the strata of the same
            // index under the numerator and exception roots.
            childDataCond.populationCriteriaIndex = 0;
            childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            // Each stratum gets its own TemplateClone of pop1Cond, parented to that stratum,
            // rather than all strata sharing one node.
            ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)pop1Cond.TemplateClone(childDataCond, ref lastId));

            /* Pop 2 */
            childDataCond = new DataCondition(dataCond, default(EnumTypes_CQM.DataType?), ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, childDataCond);
            childDataCond.populationCriteriaIndex = 1;
            childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            // Stratum 1 ANDs the initial population with the tobacco-user screening clone added on
            // the next line.
            ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)pop1Cond.TemplateClone(childDataCond, ref lastId));
            ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)childTobaccoUseScreeningUser.TemplateClone(childDataCond, ref lastId));

            /* Pop 3 */
            childDataCond = new DataCondition(dataCond, default(EnumTypes_CQM.DataType?), ref lastId);
            ValneVo.Add<Logic>(ref dataCond.subColl.list, childDataCond);
            childDataCond.populationCriteriaIndex = 2;
            childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            // Stratum 2 repeats stratum 0's single member. In the numerator and exception roots,
            // strata 0 and 2 differ.
            ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)pop1Cond.TemplateClone(childDataCond, ref lastId));

            return dataCond;
        }
        /// <summary>
        /// Appends two AND groups of code-range conditions to parentDataCond. The first group holds
        /// twelve value sets and carries requiredMatchingCount 2; the second holds six and carries
        /// 1. No child has a data type, and siblings differ only by the codes loaded for them.
        /// Adding or removing a value set therefore means copying or deleting one four-line block
        /// inside the right group.
        /// </summary>
        protected override void initLogic_initialPopulation_sub(DataCondition parentDataCond, ref long lastId)
        {
            DataCondition childDataCond = null;
            DataCondition childDataCond2 = null;

            // The first group is appended to the end of parentDataCond's subColl list.
            childDataCond = new DataCondition(parentDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
            childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            // Apart from their member value sets, requiredMatchingCount (2 here, 1 on the second
            // group) is the only setting that differs between the two groups.
            childDataCond.requiredMatchingCount = 2;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, childDataCond);
            {
                // codeRangeColl is reassigned for each member. Each child keeps the reference it
                // was given when assigned, so a later reassignment of the variable does not touch
                // earlier children.
                normeto.libs.CodeRangeCollection codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1048");
                // Members are parented to the group, not to parentDataCond, and are added to the
                // group's own subColl list.
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1020");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1245");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1529");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1011");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1492");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1496");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1141");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1530");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                // This is the twelfth and last member of the first group.
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);
            }

            // The second group is appended after the first and follows the same member pattern.
            childDataCond = new DataCondition(parentDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
            childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            // This group's requiredMatchingCount is 1, against 2 on the first group.
            childDataCond.requiredMatchingCount = 1;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, childDataCond);
            {
                // The name is declared again because the first group's block has closed. The two
                // blocks are siblings, so the declarations do not clash.
                normeto.libs.CodeRangeCollection codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1027");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1030");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1026");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                // This is the sixth and last member of the second group.
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);
            }
        }
        /// <summary>
        /// Builds the numerator from three detached fragments (non-user screening, user screening
        /// and cessation intervention) and three strata. Stratum 0 ANDs both screenings. Stratum 1
        /// is the cessation intervention, limited by a time-period tree that refers to the user
        /// screening. Stratum 2 ANDs the non-user screening with a clone of the configured stratum
        /// 1. Only clones of the fragments are attached.
        /// </summary>
        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            DataCondition dataCond                      = null;
            DataCondition childDataCond                 = null;
            DataCondition childDataCond2                = null;
            CodeRangeCollection codeRangeColl           = null;
            TimePeriod childTimePeriod                  = null;
            TimePeriod childTimePeriod2                 = null;

            EnumTypes_CQM.MeasurePortion measurePortionType = EnumTypes_CQM.MeasurePortion.Numerator;

            // The root follows the same pattern as the denominator's: owned by the spec and
            // inserted into dataConditionList sorted by portion type.
            dataCond = new DataCondition(this, measurePortionType, default(EnumTypes_CQM.DataType?), ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());

            dataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;

            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // split populations
            dataCond.populationCriteriaSplit = true;

            /***********************************************************************
             * Tobacco Non-User
             ***********************************************************************/
            DataCondition tobaccoNonUserScreening = (childDataCond = new DataCondition(null, EnumTypes_CQM.DataType.TobaccoUseScreening, ref lastId));
            // tobaccoNonUserScreening and childDataCond refer to the same detached node here. This
            // template differs from initLogic_tobaccoUseScreeningUser in its AND operator and in
            // its TobaccoNonUser trigger and value set.
            childDataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            childDataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1278");
            {
                // This is the same 24-hour relative window as the user-screening template, set
                // field by field.
                childDataCond.timePeriod = new TimePeriod(childDataCond, ref lastId);

                childDataCond.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.Range;
                childDataCond.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
                childDataCond.timePeriod.offset = 24;
                childDataCond.timePeriod.timeType = PrineVex.EnumTypes.TimeType.Hours;
                childDataCond.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
                childDataCond.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotEnd;
                childDataCond.timePeriod.type = PrineVex.EnumTypes.Type.Relative;
            }
            childDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed;
            childDataCond.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;

            // The three match flags are the same as the user screening's, so the two screening
            // templates differ only in operator and trigger.
            childDataCond.codeMatch = new DataMatch(childDataCond, ref lastId);
            childDataCond.codeMatch.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            childDataCond.codeMatch.matchDataWrapId = true;
            childDataCond.codeMatch.addMatchingToTargetDataWrap = true;
            childDataCond.codeMatch.oneToOneByDate = true;
            {
                // The trigger is typed TobaccoNonUser and parented to the DataMatch, and it is
                // reachable only through codeTrigger.
                childDataCond.codeMatch.codeTrigger = childDataCond2 = new DataCondition(childDataCond.codeMatch, EnumTypes_CQM.DataType.TobaccoNonUser, ref lastId);
                childDataCond2.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                childDataCond2.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
                // This trigger value set differs from the user-screening trigger's and is the only
                // code-level difference between the two screening templates.
                childDataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1189");
                childDataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            }

            // get tobaccoUseScreeningUser object
            DataCondition childTobaccoUseScreeningUser = initLogic_tobaccoUseScreeningUser(ref lastId);

            /***********************************************************************
             * Cessation Intervention
             ***********************************************************************/
            DataCondition cessationCond = (childDataCond = new DataCondition(null, default(EnumTypes_CQM.DataType?), ref lastId));
            // cessationCond has no data type of its own. It ORs three alternatives: counseling
            // performed, an active medication, or a medication order.
            childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;

            childDataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            childDataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            //// CESSATION COUNSELING
            {
                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.509");
                // Counseling is an InterventionPerformed entry with the Code subtype.
                childDataCond2 = new DataCondition(childDataCond, EnumTypes_CQM.DataType.TobaccoUseCessationCounseling, ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                childDataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
                childDataCond2.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);
            }

            //// CESSATION MEDICATION
            {
                // The active-medication and medication-order alternatives use the same value set.
                // It is looked up once for each, so each child holds the collection returned by
                // its own call.
                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1190");
                childDataCond2 = new DataCondition(childDataCond, EnumTypes_CQM.DataType.MedicationActive, ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                // This alternative has entry type MedicationActive and, unlike counseling, no
                // entrySubType.
                childDataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationActive;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);

                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1190");
                // The order alternative differs from the active one only in data type and entry
                // type.
                childDataCond2 = new DataCondition(childDataCond, EnumTypes_CQM.DataType.MedicationOrder, ref lastId);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond2.CodeRangeColl = codeRangeColl;
                childDataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);
            }

            /***********************************************************************
             * Population 1
             ***********************************************************************/
            childDataCond = new DataCondition(dataCond, default(EnumTypes_CQM.DataType?), ref lastId);
            // Stratum 0 ANDs a clone of the non-user screening with a clone of the user screening.
            ValneVo.Add<Logic>(ref dataCond.subColl.list, childDataCond);
            {
                childDataCond.populationCriteriaIndex = 0;
                childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                childDataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                childDataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

                //// TOBACCO NON-USER SCREENING
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)tobaccoNonUserScreening.TemplateClone(childDataCond, ref lastId));
                //// TOBACCO USER SCREENING
                childDataCond2 = (DataCondition)childTobaccoUseScreeningUser.TemplateClone(childDataCond, ref lastId);
                // The operator is set to AND on the node TemplateClone returned. The template was
                // built with OR.
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);
            }

            /***********************************************************************
             * Population 2
             ***********************************************************************/
            DataCondition pop2Cond = (childDataCond = (DataCondition)cessationCond.TemplateClone(dataCond, ref lastId));
            // pop2Cond is this stratum's node itself, so everything set on it below is already in
            // place when stratum 2 clones pop2Cond.
            ValneVo.Add<Logic>(ref dataCond.subColl.list, childDataCond);
            {
                childDataCond.populationCriteriaIndex = 1;
                // cessationCond was built with OR, and this node is set to AND after cloning.
                childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                // Assigning a new collection replaces whatever override collection this node held
                // after cloning.
                childDataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                childDataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

                // This time-period tree ORs two branches. The first branch ORs two absolute
                // windows anchored on the start of a user-screening clone. The second is a
                // relative window after the pivot end using LessThan, with no offset.
                childDataCond.timePeriod = new TimePeriod(childDataCond, ref lastId);
                childDataCond.timePeriod.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
                {
                    childTimePeriod = new TimePeriod(childDataCond.timePeriod, ref lastId);
                    ValneVo.Add<Logic>(ref childDataCond.timePeriod.subColl.list, childTimePeriod);
                    childTimePeriod.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
                    {
                        // An absolute Between window pivoting around the start of the screening
                        // clone held in its dataCond.
                        childTimePeriod2 = new TimePeriod(childTimePeriod, ref lastId);
                        ValneVo.Add<Logic>(ref childTimePeriod.subColl.list, childTimePeriod2);
                        childTimePeriod2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                        childTimePeriod2.pivotRange = PrineVex.EnumTypes.PivotRange.Range;
                        childTimePeriod2.equalityOperator = PrineVex.EnumTypes.EqualityOperator.Between;
                        childTimePeriod2.pivotDirection = PrineVex.EnumTypes.PivotDirection.PivotAround;
                        childTimePeriod2.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
                        childTimePeriod2.type = PrineVex.EnumTypes.Type.Absolute;
                        // Each window gets its own clone of the user-screening template, parented
                        // to that window rather than to a DataCondition.
                        childTimePeriod2.dataCond = (DataCondition)childTobaccoUseScreeningUser.TemplateClone(childTimePeriod2, ref lastId);

                        // An absolute GreaterThan window before the screening's start, again with
                        // its own screening clone.
                        childTimePeriod2 = new TimePeriod(childTimePeriod, ref lastId);
                        ValneVo.Add<Logic>(ref childTimePeriod.subColl.list, childTimePeriod2);
                        childTimePeriod2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                        childTimePeriod2.pivotRange = PrineVex.EnumTypes.PivotRange.Range;
                        childTimePeriod2.equalityOperator = PrineVex.EnumTypes.EqualityOperator.GreaterThan;
                        childTimePeriod2.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
                        childTimePeriod2.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
                        childTimePeriod2.type = PrineVex.EnumTypes.Type.Absolute;
                        childTimePeriod2.dataCond = (DataCondition)childTobaccoUseScreeningUser.TemplateClone(childTimePeriod2, ref lastId);
                    }
                    // The second branch of the root is relative, LessThan, After and PivotEnd,
                    // with no offset, time type or dataCond set.
                    childTimePeriod = new TimePeriod(childDataCond.timePeriod, ref lastId);
                    ValneVo.Add<Logic>(ref childDataCond.timePeriod.subColl.list, childTimePeriod);
                    childTimePeriod.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
                    childTimePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.Range;
                    childTimePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThan;
                    childTimePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
                    childTimePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotEnd;
                    childTimePeriod.type = PrineVex.EnumTypes.Type.Relative;
                }
            }

            /***********************************************************************
             * Population 3
             ***********************************************************************/
            childDataCond = new DataCondition(dataCond, default(EnumTypes_CQM.DataType?), ref lastId);
            // Stratum 2 ANDs a clone of the non-user screening with a clone of pop2Cond.
            ValneVo.Add<Logic>(ref dataCond.subColl.list, childDataCond);
            {
                childDataCond.populationCriteriaIndex = 2;
                childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

                ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)tobaccoNonUserScreening.TemplateClone(childDataCond, ref lastId));
                // Cloning pop2Cond rather than cessationCond means whatever TemplateClone carries
                // over comes from the configured stratum 1 node, including its time-period tree,
                // not from the bare cessation template.
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)pop2Cond.TemplateClone(childDataCond, ref lastId));
            }
            return dataCond;
        }
        /// <summary>
        /// Builds the denominator exceptions from four detached fragments and three strata. Stratum
        /// 0 takes the hospice and screening-not-done fragments, stratum 1 the hospice,
        /// counseling-not-done and medication fragments, and stratum 2 all four. Unlike the
        /// denominator and numerator roots, this root ANDs its strata and carries no MIPS override.
        /// </summary>
        protected override DataCondition initLogic_denominatorException(ref long lastId)
        {
            DataCondition dataCond                      = null;
            DataCondition childDataCond                 = null;
            DataCondition childDataCond2                = null;

            EnumTypes_CQM.MeasurePortion measurePortionType  = EnumTypes_CQM.MeasurePortion.DenominatorException;

            dataCond = new DataCondition(this, measurePortionType, default(EnumTypes_CQM.DataType?), ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());

            // This root uses AND, whereas the denominator and numerator roots use OR.
            dataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

            // split populations
            dataCond.populationCriteriaSplit = true;

            // The counseling fragment is an InterventionPerformed entry with boolValueTarget false
            // and no value set of its own. Only its trigger below carries codes.
            DataCondition tobaccoUseScreeningUserNotPerfomedExclusion = (childDataCond = new DataCondition(null, EnumTypes_CQM.DataType.TobaccoUseCessationCounseling, ref lastId));
            childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            childDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
            childDataCond.boolValueTarget = false;
            {
                // A relative LessThan window after the pivot end with no offset. The medication
                // fragment and the hospice sub-conditions use the same five field values.
                childDataCond.timePeriod = new TimePeriod(childDataCond, ref lastId);
                childDataCond.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.Range;
                childDataCond.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThan;
                childDataCond.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
                childDataCond.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotEnd;
                childDataCond.timePeriod.type = PrineVex.EnumTypes.Type.Relative;
            }
            // This codeMatch sets matchDataWrapId and addMatchingToTargetDataWrap but leaves
            // oneToOneByDate unset, unlike the screening templates.
            childDataCond.codeMatch = new DataMatch(childDataCond, ref lastId);
            childDataCond.codeMatch.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            childDataCond.codeMatch.matchDataWrapId = true;
            childDataCond.codeMatch.addMatchingToTargetDataWrap = true;
            // The trigger is typed ReasonTobaccoUseCessationCounselingNotDone. All three exception
            // triggers load the same reason value set.
            childDataCond.codeMatch.codeTrigger = childDataCond2 = new DataCondition(childDataCond.codeMatch, EnumTypes_CQM.DataType.ReasonTobaccoUseCessationCounselingNotDone, ref lastId);
            childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            childDataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            childDataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");

            // The medication fragment is a MedicationOrder with the same value set as the
            // numerator's cessation medication, matched against a trigger typed Reason.
            // boolValueTarget is not set here.
            DataCondition cessationMedicationExclusion = (childDataCond = new DataCondition(null, EnumTypes_CQM.DataType.MedicationOrder, ref lastId));
            childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            childDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
            childDataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1190");
            {
                childDataCond.timePeriod = new TimePeriod(childDataCond, ref lastId);
                childDataCond.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.Range;
                childDataCond.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThan;
                childDataCond.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
                childDataCond.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotEnd;
                childDataCond.timePeriod.type = PrineVex.EnumTypes.Type.Relative;
            }
            childDataCond.codeMatch = new DataMatch(childDataCond, ref lastId);
            childDataCond.codeMatch.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            childDataCond.codeMatch.matchDataWrapId = true;
            childDataCond.codeMatch.addMatchingToTargetDataWrap = true;
            childDataCond.codeMatch.codeTrigger = childDataCond2 = new DataCondition(childDataCond.codeMatch, EnumTypes_CQM.DataType.Reason, ref lastId);
            childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            childDataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            childDataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");

            // The hospice fragment is a DiagnosisActive diagnosis with no codes of its own. It
            // holds two sub-conditions on the same value set that differ only in operator and
            // pivot range.
            DataCondition hospiceExclusion = (childDataCond = new DataCondition(null, EnumTypes_CQM.DataType.Diagnosis, ref lastId));
            childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            childDataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            childDataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            childDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive;
            {
                // The first sub-condition uses OR with a Range window.
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
                childDataCond2.timePeriod = new TimePeriod(childDataCond2, ref lastId);
                childDataCond2.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.Range;
                childDataCond2.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThan;
                childDataCond2.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
                childDataCond2.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotEnd;
                childDataCond2.timePeriod.type = PrineVex.EnumTypes.Type.Relative;
                childDataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1259");
            }
            {
                // The second sub-condition uses XOR with an Interval pivot range. Its other time
                // fields match the first, and it loads the same value set through a separate call.
                childDataCond2 = new DataCondition(childDataCond, default(EnumTypes_CQM.DataType?), ref lastId);
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, childDataCond2);
                childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.XOR;
                childDataCond2.timePeriod = new TimePeriod(childDataCond2, ref lastId);
                childDataCond2.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.Interval;
                childDataCond2.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThan;
                childDataCond2.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
                childDataCond2.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotEnd;
                childDataCond2.timePeriod.type = PrineVex.EnumTypes.Type.Relative;
                childDataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1259");
            }

            // encounterExclusion, as named, is a TobaccoUseScreening assessment with
            // boolValueTarget false. It uses the same 24-hour window as the screening templates
            // and has a ReasonTobaccoUseScreeningNotDone trigger.
            DataCondition encounterExclusion =  (childDataCond = new DataCondition(null, EnumTypes_CQM.DataType.TobaccoUseScreening, ref lastId));
            childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            childDataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed;
            childDataCond.boolValueTarget = false;
            {
                childDataCond.timePeriod = new TimePeriod(childDataCond, ref lastId);
                childDataCond.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.Range;
                childDataCond.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
                childDataCond.timePeriod.offset = 24;
                childDataCond.timePeriod.timeType = PrineVex.EnumTypes.TimeType.Hours;
                childDataCond.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
                childDataCond.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotEnd;
                childDataCond.timePeriod.type = PrineVex.EnumTypes.Type.Relative;
            }
            // Like the counseling and medication fragments, this codeMatch leaves oneToOneByDate
            // unset.
            childDataCond.codeMatch = new DataMatch(childDataCond, ref lastId);
            childDataCond.codeMatch.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            childDataCond.codeMatch.matchDataWrapId = true;
            childDataCond.codeMatch.addMatchingToTargetDataWrap = true;
            childDataCond.codeMatch.codeTrigger = childDataCond2 = new DataCondition(childDataCond.codeMatch, EnumTypes_CQM.DataType.ReasonTobaccoUseScreeningNotDone , ref lastId);
            childDataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            childDataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            childDataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");

            // _____POPULATION1-EXCEPTION_____
            childDataCond = new DataCondition(dataCond, default(EnumTypes_CQM.DataType?), ref lastId);
            // Exception stratum 0 ANDs the hospice clone with the screening-not-done clone.
            ValneVo.Add<Logic>(ref dataCond.subColl.list, childDataCond);
            {
                childDataCond.populationCriteriaIndex = 0;
                childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                // add hospice exclusion
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)hospiceExclusion.TemplateClone(childDataCond, ref lastId));
                // add tobacco use screening user exclusion
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)encounterExclusion.TemplateClone(childDataCond, ref lastId));
            }

            // _____POPULATION2-EXCEPTION_____
            childDataCond = new DataCondition(dataCond, default(EnumTypes_CQM.DataType?), ref lastId);
            // Exception stratum 1 ANDs the hospice, counseling-not-done and medication clones.
            ValneVo.Add<Logic>(ref dataCond.subColl.list, childDataCond);
            {
                childDataCond.populationCriteriaIndex = 1;
                childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                // add hospice exclusion
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)hospiceExclusion.TemplateClone(childDataCond, ref lastId));
                // add tobacco user cessation counseling
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)tobaccoUseScreeningUserNotPerfomedExclusion.TemplateClone(childDataCond, ref lastId));
                // add tobacco user cessation medication exclusion
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)cessationMedicationExclusion.TemplateClone(childDataCond, ref lastId));
            }

            // _____POPULATION3-EXCEPTION_____
            childDataCond = new DataCondition(dataCond, default(EnumTypes_CQM.DataType?), ref lastId);
            // Exception stratum 2 ANDs all four fragments, each through its own clone parented to
            // this stratum.
            ValneVo.Add<Logic>(ref dataCond.subColl.list, childDataCond);
            {
                childDataCond.populationCriteriaIndex = 2;
                childDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                // add hospice exclusion
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)hospiceExclusion.TemplateClone(childDataCond, ref lastId));
                // add tobacco use screening user exclusion
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)encounterExclusion.TemplateClone(childDataCond, ref lastId));
                // add tobacco user cessation counseling
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)tobaccoUseScreeningUserNotPerfomedExclusion.TemplateClone(childDataCond, ref lastId));
                // add tobacco user cessation medication exclusion
                ValneVo.Add<Logic>(ref childDataCond.subColl.list, (DataCondition)cessationMedicationExclusion.TemplateClone(childDataCond, ref lastId));
            }
            // The root was already inserted into dataConditionList at the start of this method, so
            // returning it here gives the caller the same node.
            return dataCond;
        }
    }
    #endregion
}
