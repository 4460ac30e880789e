/*
 * Builds one shared measure template the first time it is asked for, using a double-checked lock,
 * and passes every request through TemplateClone on that template. The overrides pick the value
 * set version, the measure version number and the embedded XML resource. They also build the
 * encounter part of the initial population. That part is five OR'd child conditions, each bound to
 * a code range collection looked up by identifier.
 */
using PrineVex;
using normeto.opti.utilities;
namespace normeto.libs.CQM {
    using static PrineVex.EnumTypes;
    public class ClinicalQualityMeasureSpec_122v7 : ClinicalQualityMeasureSpec_122v6 {
        /// <summary>
        /// Set only after initLogic returns, and checked both outside and inside the lock, so the
        /// template is built once.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_122v7 measureSpec = null;
        /// <summary>
        /// The same lastId counter goes to initLogic (on the first call only) and to TemplateClone,
        /// so callers should pass one running counter through every call.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec (ref long lastId) {
            if (!measureSpec_isInit) {
                lock (measureSpec_lockObj) {
                    if (!measureSpec_isInit) {
                        measureSpec = new ClinicalQualityMeasureSpec_122v7 ();
                        measureSpec.initLogic (ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            // Every call, including the one that built the template, returns TemplateClone's
            // result rather than the cached field.
            return measureSpec.TemplateClone (ref lastId);
        }
        override protected ValueSet.Version getValueSetVersion () {
            return ValueSet.Version.v2019;
        }
        override protected int getVersion () {
            return 7;
        }
        #region init

        override protected string getSpecXmlStr () {
            return Files1.Properties.Resources.CMS122v7;
        }
        /// <summary>
        /// Appends five child conditions to parentDataCond, in the order the collections are looked
        /// up, each using the OR operator and one code range collection.
        /// </summary>
        override protected void initLogic_initialPopulation_encounterSub (DataCondition parentDataCond, ref long lastId) {
            CodeRangeCollection inpatientEncounter = getCodeRangeCollFromSqlite ("2.16.840.1.113883.3.464.1003.101.12.1001");

            CodeRangeCollection alreadyEstablishedED_Encounter = getCodeRangeCollFromSqlite ("2.16.840.1.113883.3.526.3.1240");

            CodeRangeCollection korean_Encounter = getCodeRangeCollFromSqlite ("2.16.840.1.113883.3.464.1003.101.12.1025");

            CodeRangeCollection observationService_Encounter = getCodeRangeCollFromSqlite ("2.16.840.1.113883.3.464.1003.101.12.1023");

            CodeRangeCollection psychiatricProfessionalConsultationEncounter = getCodeRangeCollFromSqlite ("2.16.840.1.113883.3.464.1003.101.12.1016");

            // One variable is reused for each child; it does not matter that it is overwritten,
            // because each condition is already added to the parent's list.
            DataCondition encounterDataCond = null;
            encounterDataCond = new DataCondition (parentDataCond, null, ref lastId);
            encounterDataCond.logicalOperator = LogicalOperator.OR;
            encounterDataCond.CodeRangeColl = inpatientEncounter;
            // Passes the parent's sub-list by ref so Add can update the list field itself.
            ValneVo.Add<Logic> (ref parentDataCond.subColl.list, encounterDataCond);

            encounterDataCond = new DataCondition (parentDataCond, null, ref lastId);
            encounterDataCond.logicalOperator = LogicalOperator.OR;
            encounterDataCond.CodeRangeColl = alreadyEstablishedED_Encounter;
            ValneVo.Add<Logic> (ref parentDataCond.subColl.list, encounterDataCond);

            encounterDataCond = new DataCondition (parentDataCond, null, ref lastId);
            encounterDataCond.logicalOperator = LogicalOperator.OR;
            encounterDataCond.CodeRangeColl = korean_Encounter;
            ValneVo.Add<Logic> (ref parentDataCond.subColl.list, encounterDataCond);

            encounterDataCond = new DataCondition (parentDataCond, null, ref lastId);
            encounterDataCond.logicalOperator = LogicalOperator.OR;
            encounterDataCond.CodeRangeColl = observationService_Encounter;
            ValneVo.Add<Logic> (ref parentDataCond.subColl.list, encounterDataCond);

            encounterDataCond = new DataCondition (parentDataCond, null, ref lastId);
            encounterDataCond.logicalOperator = LogicalOperator.OR;
            encounterDataCond.CodeRangeColl = psychiatricProfessionalConsultationEncounter;
            ValneVo.Add<Logic> (ref parentDataCond.subColl.list, encounterDataCond);
        }

        #endregion init
    }
}
