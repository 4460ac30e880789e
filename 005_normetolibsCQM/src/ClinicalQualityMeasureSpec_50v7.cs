/*
 * Defines version 7 of measure 50 with value set version v2019, version number 7, its own XML
 * resource, and a replacement list of encounter value sets hung under the initial population's
 * Procedure node. Everything else, including the referral, denominator, numerator and payer nodes,
 * comes from 50v5, whose initLogic_initialPopulation reaches this list through the virtual
 * encounter call.
 */
using System;

using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs.CQM {
    public class ClinicalQualityMeasureSpec_50v7 : ClinicalQualityMeasureSpec_50v6 {
        // singleton
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        // measure for returned spec
        private static ClinicalQualityMeasureSpec_50v7 measureSpec = null;

        public static new ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId) {
            if ( ! measureSpec_isInit) {
                lock (measureSpec_lockObj) {
                 	if ( ! measureSpec_isInit) {
                        // init measureSpec
                        measureSpec = new ClinicalQualityMeasureSpec_50v7();

                        // init logic
                        ( (ClinicalQualityMeasureSpec) measureSpec ).initLogic(ref lastId);

                        // set init flag
                        measureSpec_isInit = true;
                    }
                }
            }

            // clone template
            ClinicalQualityMeasureSpec retMeasureSpec = measureSpec.TemplateClone(ref lastId);

            // return
            return retMeasureSpec;
        }

        /// <summary>
        /// 50v8 and 50v9 override this again, while 50v6 below this class pins v2018.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion() {
            return ValueSet.Version.v2019;
        }

        /// <summary>
        /// initLogic2 calls getVersion virtually, so this value becomes the measure's version field
        /// as 7.0.
        /// </summary>
        protected override int getVersion() {
            return 7;
        }

        protected override System.String getSpecXmlStr() {
            return Files1.Properties.Resources.CMS50v7;
        }

        /// <summary>
        /// Called by 50v5's initLogic_initialPopulation with the Procedure node as parentDataCond.
        /// It appends six OR-combined children, each holding one value set read by OID. Unlike the
        /// base class's method, it does not load the ...101.12.1048 set, and it adds the rest in a
        /// different order, which changes the order of the parent's subColl list.
        /// </summary>
        protected override void initLogic_initialPopulation_encounter_sub(DataCondition parentDataCond, ref long lastId) {
            DataCondition dataCond_internal = null;
            CodeRangeCollection codeRangeColl = null;

            // encounter value sets, any of them

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            // Each child is created with parentDataCond as its parent and then appended to
            // parentDataCond.subColl.list. The local is reused for the next child, so only that
            // list keeps the earlier ones.
            dataCond_internal = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond_internal.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond_internal);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");
            dataCond_internal = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond_internal.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond_internal);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
            dataCond_internal = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond_internal.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond_internal);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1022");
            dataCond_internal = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond_internal.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond_internal);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
            dataCond_internal = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond_internal.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond_internal);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1024");
            dataCond_internal = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond_internal.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond_internal);
        }
    }
}
