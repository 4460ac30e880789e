/*
 * Extends the 50v9 spec and replaces only the version number (10), the value-set version (v2022)
 * and the XML resource. Its own static flag, lock and template mean getMeasureSpec on this class
 * builds and clones a 50v10 instance once, separate from any other class's template.
 */
using System;
using normeto.opti;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    public class ClinicalQualityMeasureSpec_50v10 : ClinicalQualityMeasureSpec_50v9
    {
        // Singleton template object
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new Object();
        private static ClinicalQualityMeasureSpec_50v10 measureSpec = null;

        /// <summary>
        /// Declared new static rather than as an override, so the class name used at the call site
        /// picks which template is built and cloned.
        /// </summary>
        public new static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (measureSpec_isInit == false)
                lock (measureSpec_lockObj)
                    if (measureSpec_isInit == false)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_50v10();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }

            return measureSpec.TemplateClone(ref lastId);
        }

        override protected ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2022;
        }

        override protected int getVersion()
        {
            return 10;
        }

        override protected string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS50v10;
        }
    }
}
