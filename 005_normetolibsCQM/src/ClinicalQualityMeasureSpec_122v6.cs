/*
 * Version 6 of measure 122 reuses version 5's whole build and adds a denominator exclusion. It
 * inherits initLogic2, whose virtual calls pick up this class's version number, spec XML resource
 * and exclusion step. Its own static fields cache a template separate from version 5's, built once
 * under a lock and cloned for each caller. It also overrides the value set version.
 */
using System;
using System.Data.SqlClient;
using static normeto.libs.CQM.ValueSet;


using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    public class ClinicalQualityMeasureSpec_122v6 : ClinicalQualityMeasureSpec_122v5
    {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new Object();
        private static ClinicalQualityMeasureSpec_122v6 measureSpec = null;

        /// <summary>
        /// Hides the base class's static getMeasureSpec, so which template a caller gets depends on
        /// the class named in the call.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {            
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_122v6();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec.TemplateClone( ref lastId);
        }

        /// <summary>
        /// Version 5's class does not override this, so only version 6 returns v2018 here.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2018;
        }
        protected override int getVersion()
        {
            return 6;
        }

        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS122v6;
        }


        /// <summary>
        /// Called from the inherited initLogic2 in place of version 5's step, which returned null.
        /// The OR root holds one group with the standard measure time period. That group's two OR
        /// leaves match either an intervention order or an intervention performed, each from its
        /// own code set.
        /// </summary>
        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            DataCondition cond, condChild1,condChild2;
            cond = new DataCondition( this, EnumTypes_CQM.MeasurePortion.DenominatorExclusion, null, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, cond, DataCondition.CompareCqmPortionType());
            cond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR ;
            cond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            cond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            condChild1 = new DataCondition(cond,  null, ref lastId);            
            ValneVo.Add(ref cond.subColl.list, condChild1);
            condChild1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR ;
            condChild1.timePeriod = new TimePeriod(condChild1,ref lastId);
            condChild1.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.StandardMeasure;
            condChild1.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            condChild1.timePeriod.type = PrineVex.EnumTypes.Type.Measure;

            condChild2 = new DataCondition(condChild1, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
            ValneVo.Add(ref condChild1.subColl.list, condChild2);
            condChild2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condChild2.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            condChild2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.353");

            condChild2 = new DataCondition(condChild1, EnumTypes_CQM.DataType.InterventionPerformed, ref lastId);
            ValneVo.Add(ref condChild1.subColl.list, condChild2);
            condChild2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condChild2.entryType = EnumTypes_CQM.QrdaCat1EntryType.ProcedurePerformed;            
            condChild2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1002");

            return cond;
        }
    }
}
