/*
 * Defines version 10 of the 142 measure spec on top of the v9 class, changing only the value set
 * version, the version number and the embedded XML resource. getMeasureSpec lazily builds and
 * initializes one shared instance for this class, then returns a TemplateClone of it to each
 * caller.
 */
using normeto.opti.utilities;
using PrineVex;
using VelteRix;
using System;

namespace normeto.libs.CQM
{
    public class ClinicalQualityMeasureSpec_142v10 : ClinicalQualityMeasureSpec_142v9
    {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_142v10 measureSpec = null;

        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (measureSpec_isInit == false)
            {
                lock (measureSpec_lockObj)
                {
                    // Checked again under the lock so that threads which all passed the first
                    // check still build and initialize the instance only once.
                    if (measureSpec_isInit == false)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_142v10();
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
            return 10;
        }

        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS142v10;
        }
    }
}
