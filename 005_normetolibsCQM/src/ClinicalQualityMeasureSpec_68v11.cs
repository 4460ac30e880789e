/*
 * Defines version 11 of the measure 68 specification by deriving from version 10 and changing only
 * its identity: the 2022 value set year, version number 11 and the CMS68v11 spec XML resource. All
 * numerator and denominator exception logic is inherited from version 10 unchanged. getMeasureSpec
 * keeps a separate cached instance for this class, built once under its own lock, and hands out
 * only TemplateClone results.
 */
using normeto.opti.utilities;
using normeto.libs.CQM;
using System;
using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    public class ClinicalQualityMeasureSpec_68v11 : ClinicalQualityMeasureSpec_68v10
    {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_68v11 measureSpec = null;

        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            #region init
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_68v11();
                        measureSpec.initLogic(ref lastId);
                        // Set only after initLogic returns, so a build that throws is retried on
                        // the next call.
                        measureSpec_isInit = true;
                    }
                }
            }
            #endregion

            return measureSpec.TemplateClone(ref lastId);
        }

        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2022;
        }

        protected override int getVersion()
        {
            return 11;
        }

        protected override string getSpecXmlStr()
        {
            return global::Files1.Properties.Resources.CMS68v11;
        }
    }
}
