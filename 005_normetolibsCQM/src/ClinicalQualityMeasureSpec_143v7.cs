/*
 * Defines version 7 of measure 143 and replaces the encounter part of its initial population with
 * two alternative branches, one tagged for the Meaningful Use standard and one for MIPS.
 * getMeasureSpec builds this class's template once and clones it for every call. 143v8, 143v9 and
 * 143v10 do not override the encounter method, so they inherit this one unchanged.
 */
using System;

using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs.CQM {
    public class ClinicalQualityMeasureSpec_143v7 : ClinicalQualityMeasureSpec_143v6 {
        // singleton
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        // measure for returned spec
        private static ClinicalQualityMeasureSpec_143v7 measureSpec = null;

        /// <summary>
        /// Follows the same lazy pattern as the other versions: the template is built under
        /// measureSpec_lockObj, and every caller, including the first, receives the TemplateClone
        /// result. The flag is set only after initLogic returns, so if initLogic throws, the next
        /// call rebuilds from scratch.
        /// </summary>
        public static new ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId) {
            if ( ! measureSpec_isInit) {
                lock (measureSpec_lockObj) {
                 	if ( ! measureSpec_isInit) {
                        // init measureSpec
                        measureSpec = new ClinicalQualityMeasureSpec_143v7();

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

        protected override ValueSet.Version getValueSetVersion() {
            return ValueSet.Version.v2019;
        }

        protected override int getVersion() {
            return 7;
        }

        protected override System.String getSpecXmlStr() {
            return Files1.Properties.Resources.CMS143v7;
        }

        /// <summary>
        /// Adds exactly two children to parentDataCond, one per standard. The Meaningful Use child
        /// is an OR group whose five children each carry one value set loaded from SQLite by OID.
        /// The MIPS child has no children of its own; it carries one code range read from an
        /// embedded CSV resource.
        /// </summary>
        protected override void initLogic_initialPopulation_encounter_sub(DataCondition parentDataCond, ref long lastId) {
            DataCondition dataCondParent = null;
            DataCondition dataCond = null;
            CodeRangeCollection codeRangeColl = null;

            // ------------------------------------------------------------------
            // encounters for the Meaningful Use standard
            // - OR ----------

            dataCondParent = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            // Besides being passed to the constructor as the parent, each node is appended
            // explicitly to its parent's subColl list; the same pair of steps repeats for every
            // node below.
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCondParent);
            dataCondParent.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
            dataCondParent.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;

            // --------------------
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");

            // The object initializer sets logicalOperator and CodeRangeColl after the constructor
            // has run. codeRangeColl is reassigned before each child, so each child holds the
            // collection loaded just above it.
            dataCond = new DataCondition(dataCondParent, (EnumTypes_CQM.DataType?) null, ref lastId) { logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR, CodeRangeColl = codeRangeColl };
            ValneVo.Add<Logic>(ref dataCondParent.subColl.list, dataCond);

            // --------------------
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");

            dataCond = new DataCondition(dataCondParent, (EnumTypes_CQM.DataType?) null, ref lastId) { logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR, CodeRangeColl = codeRangeColl };
            ValneVo.Add<Logic>(ref dataCondParent.subColl.list, dataCond);

            // --------------------
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1008");

            dataCond = new DataCondition(dataCondParent, (EnumTypes_CQM.DataType?) null, ref lastId) { logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR, CodeRangeColl = codeRangeColl };
            ValneVo.Add<Logic>(ref dataCondParent.subColl.list, dataCond);

            // --------------------
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");

            dataCond = new DataCondition(dataCondParent, (EnumTypes_CQM.DataType?) null, ref lastId) { logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR, CodeRangeColl = codeRangeColl };
            ValneVo.Add<Logic>(ref dataCondParent.subColl.list, dataCond);

            // --------------------
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");

            dataCond = new DataCondition(dataCondParent, (EnumTypes_CQM.DataType?) null, ref lastId) { logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR, CodeRangeColl = codeRangeColl };
            ValneVo.Add<Logic>(ref dataCondParent.subColl.list, dataCond);

            // ------------------------------------------------------------------
            // optic nerve encounters for the MIPS standard

            dataCondParent = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCondParent);
            // Apart from where its codes come from, the standard field is the only thing that
            // separates this branch from the Meaningful Use one; both are OR-combined siblings
            // under parentDataCond.
            dataCondParent.standard = EnumTypes_CQM.CqmStandard.MIPS;
            dataCondParent.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;

            // --------------------
            codeRangeColl = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.OpticNerveEncounter);
            // The CSV collection is set on the branch node itself, so no child conditions are
            // built here. ValueSet.getCodeRangeCollFromCsv is static and is given the resource
            // text directly rather than an OID.
            dataCondParent.CodeRangeColl = codeRangeColl;
        }
    }
}
