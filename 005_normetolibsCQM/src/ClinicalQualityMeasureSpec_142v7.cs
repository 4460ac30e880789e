/*
 * Defines version 7 of the 142 measure spec on top of v6, with v2019 value sets, its own XML
 * resource and a new initial-population encounter step. That step hangs two groups under the given
 * parent: a MeaningfulUse group whose five children each hold a code range loaded from SQLite by
 * value set OID, and a MIPS node whose codes come from an embedded CSV resource.
 */
using normeto.opti.utilities;
using PrineVex;
using VelteRix;
using System;

namespace normeto.libs.CQM
{
    using LogicalOperator = PrineVex.EnumTypes.LogicalOperator;
    public class ClinicalQualityMeasureSpec_142v7 : ClinicalQualityMeasureSpec_142v6
    {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_142v7 measureSpec = null;

        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (measureSpec_isInit == false)
            {
                lock (measureSpec_lockObj)
                {
                    if (measureSpec_isInit == false)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_142v7();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec.TemplateClone(ref lastId);
        }

        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2019;
        }

        protected override int getVersion()
        {
            return 7;
        }

        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS142v7;
        }

        /// <summary>
        /// Nothing here calls the v6 version, so this step's conditions replace those of v6. Each
        /// DataCondition constructor takes lastId by ref, so the order of creation here is the
        /// order in which they use it.
        /// </summary>
        protected override void initLogic_initialPopulation_encounter_sub(DataCondition parentDataCond, ref long lastId)
        {
            DataCondition dataCond = null;
            DataCondition dataCond2 = null;
            CodeRangeCollection codeRangeColl = null;

            // Group node for the MeaningfulUse branch, linked into the parent's list at once; its
            // children go into its own subColl.
            dataCond = new DataCondition(parentDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond);
            dataCond.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
            dataCond.logicalOperator = LogicalOperator.AND;

            // The five blocks each load one OID's code range, wrap it in an AND child and add it
            // to the group; dataCond2 is reused safely because each child is added before the
            // variable is overwritten.
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            dataCond2.CodeRangeColl = codeRangeColl;
            dataCond2.logicalOperator = LogicalOperator.AND;
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond2);
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");
            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            dataCond2.CodeRangeColl = codeRangeColl;
            dataCond2.logicalOperator = LogicalOperator.AND;
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond2);
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1008");
            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            dataCond2.CodeRangeColl = codeRangeColl;
            dataCond2.logicalOperator = LogicalOperator.AND;
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond2);
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");
            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            dataCond2.CodeRangeColl = codeRangeColl;
            dataCond2.logicalOperator = LogicalOperator.AND;
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");
            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            dataCond2.CodeRangeColl = codeRangeColl;
            dataCond2.logicalOperator = LogicalOperator.AND;
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond2);

            // Start: Encounter, Performed: Dilated Eye Exam (parent)
            dataCond = new DataCondition(parentDataCond, null, ref lastId);
            // The first group is already in the parent's list, so reassigning dataCond leaves it
            // intact; this node is its sibling, not its child.
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond);
            dataCond.standard = EnumTypes_CQM.CqmStandard.MIPS;
            dataCond.logicalOperator = LogicalOperator.AND;

            // Unlike the first group, this node holds its codes itself and has no children, and
            // they are parsed from a CSV resource instead of fetched from SQLite.
            codeRangeColl = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.DilatedExamEncounter);
            dataCond.CodeRangeColl = codeRangeColl;
        }
    }
}
