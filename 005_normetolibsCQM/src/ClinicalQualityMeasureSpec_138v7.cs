/*
 * Builds the CMS138v7 measure specification once per class and hands out clones of it. The first
 * getMeasureSpec call creates one instance under a lock and runs initLogic on it. Every call,
 * first or later, returns TemplateClone of that cached instance, with lastId passed by reference
 * through both steps. Three small overrides supply the version number, the value-set version and
 * the spec XML for this class. initLogic_initialPopulation_sub supplies the initial-population
 * tree: two AND sub-conditions under the given parent, one with eleven leaf code sets and one with
 * six.
 */
using normeto.opti.utilities;


namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    /// <summary>
    /// The static cache fields are declared in this class, so this version keeps its own template;
    /// getMeasureSpec here hides, rather than overrides, any static of the same name higher in the
    /// hierarchy.
    /// </summary>
    public class ClinicalQualityMeasureSpec_138v7 : ClinicalQualityMeasureSpec_138v6
    {
        /// <summary>
        /// Ready flag for double-checked initialization; it is set to true only after initLogic
        /// returns, and while it is false every caller goes through the lock.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_138v7 measureSpec = null;
        /// <summary>
        /// Returns a clone of the cached template and builds that template on the first call.
        /// lastId is passed by ref to initLogic and TemplateClone, so any change they make reaches
        /// the caller: the first call passes it through both, later calls only through
        /// TemplateClone.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    // Second check inside the lock: a thread that waited while another built the
                    // template finds the flag set and does not build a second one.
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_138v7();
                        // If initLogic throws, the flag stays false, and the next call constructs
                        // and initializes a fresh instance that replaces measureSpec.
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            // Callers get what TemplateClone returns for the shared template, not the measureSpec
            // field itself.
            return measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// These three overrides tie the class to version 7, the v2019 value sets and the CMS138v7
        /// XML resource; a subclass can change just these and keep the tree built below.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion() { return ValueSet.Version.v2019; }
        protected override int getVersion() { return 7; }
        protected override string getSpecXmlStr() { return Files1.Properties.Resources.CMS138v7; }

        /// <summary>
        /// Builds the initial-population part of the logic tree under parentDataCond: two
        /// sub-conditions go into the parent's list in order, each with its own leaves. Every node
        /// is constructed with its parent and lastId by ref, so statement order fixes the order in
        /// which lastId is handed along. The locals are reused, and an earlier node stays reachable
        /// through the list it was added to.
        /// </summary>
        protected override void initLogic_initialPopulation_sub(DataCondition parentDataCond, ref long lastId)
        {
            DataCondition subDataCond = null;
            DataCondition leafDataCond = null;
            CodeRangeCollection CodeRangeColl = null;
            // First group: every node is AND, requiredMatchingCount is 2, and the group holds
            // eleven leaves, one for each identifier string below.
            subDataCond = new DataCondition(parentDataCond, null, ref lastId);                                             //******** 1st sub data cond start
            subDataCond.logicalOperator = LogicalOperator.AND;
            subDataCond.requiredMatchingCount = 2;
            // The sub-condition joins the parent's list before its leaves exist; the leaves go
            // into subDataCond.subColl.list, not the parent's.
            ValneVo.Add(ref parentDataCond.subColl.list, subDataCond);
            // Every leaf repeats three steps: fetch its code set into CodeRangeColl, construct it
            // with subDataCond as parent, then append it with ValneVo.Add. Keep all three when
            // adding a code set.
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1020");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            // getCodeRangeCollFromSqlite is called once per leaf, so this group makes eleven
            // lookups in the listed order.
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1245");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
            CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1529");
            leafDataCond = new DataCondition(subDataCond, null, ref lastId);
            leafDataCond.logicalOperator = LogicalOperator.AND;
            leafDataCond.CodeRangeColl = CodeRangeColl;
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);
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
            // The eleventh leaf closes the first group; subDataCond is reassigned next, so any
            // further leaf for the first group must be added above this point.
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);                                                       //******** 1st sub data cond end

            // Second group, built the same way but with requiredMatchingCount 1 and six leaves; it
            // is appended after the first group, so it sits second in parentDataCond's list.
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
            // Sixth and last leaf; the method returns nothing, and its result is the structure now
            // held under parentDataCond.
            ValneVo.Add(ref subDataCond.subColl.list, leafDataCond);                                                       //******** 2nd sub data cond end
        }
    }
}
