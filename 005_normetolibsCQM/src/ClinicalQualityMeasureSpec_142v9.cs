/*
 * Defines version 9 of the 142 measure spec on top of v8, keeping v2020 value sets and changing
 * only the version number and the embedded XML resource. getMeasureSpec initializes one shared
 * instance the first time it is called and afterwards only clones it, passing lastId by ref to
 * each call.
 */
using normeto.opti.utilities;
using PrineVex;
using VelteRix;
using System;

namespace normeto.libs.CQM
{
    public class ClinicalQualityMeasureSpec_142v9 : ClinicalQualityMeasureSpec_142v8
    {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_142v9 measureSpec = null;

        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (measureSpec_isInit == false)
            {
                lock (measureSpec_lockObj)
                {
                    // The flag is set only after initLogic returns, so an exception there leaves
                    // it false and the next caller builds a fresh instance.
                    if (measureSpec_isInit == false)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_142v9();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec.TemplateClone(ref lastId);
        }

        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2020;
        }

        protected override int getVersion()
        {
            return 9;
        }

        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS142v9;
        }
    }
}
