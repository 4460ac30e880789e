/*
 * Builds the CMS138v9 measure specification lazily: the first getMeasureSpec call creates and
 * initializes one instance under a lock, and every call returns TemplateClone of it. It uses its
 * own statics, version 9, the v2021 value sets and its own XML resource. It overrides
 * initLogic_initialPopulation_sub without calling the base method, so the two-group
 * initial-population tree is rebuilt in full here. The first group mixes two leaves whose single
 * codes are written inline with nine leaves loaded by identifier; the second group has six leaves
 * loaded by identifier.
 */
using normeto.opti.utilities;


namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    public class ClinicalQualityMeasureSpec_138v9 : ClinicalQualityMeasureSpec_138v8
    {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_138v9 measureSpec = null;
        /// <summary>
        /// Double-checked build, then clone: lastId flows through initLogic on the first call and
        /// through TemplateClone on every call. The flag is set only after initLogic returns, so an
        /// initLogic that throws leaves it unset and the next call builds again.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_138v9();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// Version 9 with the v2021 value sets and the CMS138v9 resource; these replace the
        /// inherited getters, so the base values are not consulted through them.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion() { return ValueSet.Version.v2021; }
        protected override int getVersion() { return 9; }
        protected override string getSpecXmlStr() { return Files1.Properties.Resources.CMS138v9; }

        /// <summary>
        /// Replaces the inherited tree builder entirely; with no base call, every leaf this part of
        /// the measure needs must appear in this method. Node order in each list and the order in
        /// which lastId is passed follow the statement order below.
        /// </summary>
        protected override void initLogic_initialPopulation_sub(DataCondition parentDataCond, ref long lastId)
        {
            DataCondition subDataCond = null;
            DataCondition leafDataCond = null;
            CodeRangeCollection CodeRangeColl = null;
            subDataCond = new DataCondition(parentDataCond, null, ref lastId);                                             //******** 1st sub data cond start
            subDataCond.logicalOperator = LogicalOperator.AND;
            // First group: AND, requiredMatchingCount 2 and eleven leaves, with the two inline
            // codes first and then nine lookups.
            subDataCond.requiredMatchingCount = 2;
            ValneVo.Add(ref parentDataCond.subColl.list, subDataCond);
            // This code set is built in place rather than looked up: one CodeRange wrapping one
            // Code, given the code string, a description, null, a code-system identifier and a
            // system label. Its contents therefore do not depend on what
            // getCodeRangeCollFromSqlite returns.
            CodeRangeColl = new CodeRangeCollection(new System.Collections.Generic.List<CodeRange>(new CodeRange[]{
                    new CodeRange(new Code("96156", 
                                           "Health behavior assessment, or re-assessment (ie, health-focused clinical interview, behavioral observations, clinical decision making",
                                           null, "2.16.840.1.113883.6.12", "CPT")) }));
            //Health and Behavioral Assessment or Reassessment
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            // Second inline single-code leaf, built like the one above. Reassigning CodeRangeColl
            // is harmless because the first collection is still held by the first leaf.
            CodeRangeColl = new CodeRangeCollection(new System.Collections.Generic.List<CodeRange>(new CodeRange[]{
                    new CodeRange(new Code("96158", 
                                           "Health behavior intervention, individual, face-to-face; initial 30 minutes",
                                           null, "2.16.840.1.113883.6.12", "CPT")) }));
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            // From here on, each of the first group's leaves gets its codes from
            // getCodeRangeCollFromSqlite, one lookup per identifier in the listed order.
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1011");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1022");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1492");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1496");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1141");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1530");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            // The eleventh leaf ends the first group; subDataCond is reassigned next, so a leaf
            // meant for the first group has to go above this line.
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);                                                       //******** 1st sub data cond end

            // Second group: requiredMatchingCount 1 and six leaves, all loaded by identifier,
            // appended after the first group in parentDataCond's list.
            subDataCond = new DataCondition(parentDataCond, null, ref lastId);                                             //******** 2nd sub data cond start
            subDataCond.logicalOperator = LogicalOperator.AND;
            subDataCond.requiredMatchingCount = 1;
            ValneVo.Add(ref parentDataCond.subColl.list, subDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1027");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1030");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1026");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            // Last leaf of the second group; the method returns nothing, and its result is the
            // structure now held under parentDataCond.
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);                                                       //******** 2nd sub data cond end
        }
    }
}
