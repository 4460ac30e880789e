/*
 * Reuses the 167v5 condition tree unchanged, replacing only the version number (6), the value-set
 * version (v2018) and the XML resource. Its own static flag, lock and template, together with the
 * shadowing getMeasureSpec, give it a separate template that is built once and cloned on each
 * call.
 */
using System;
using normeto.opti;
using normeto.opti.utilities;

using normeto.libs;

namespace normeto.libs.CQM
{
    public class ClinicalQualityMeasureSpec_167v6 : ClinicalQualityMeasureSpec_167v5
    {
        // Singleton template object
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new Object();
        private static ClinicalQualityMeasureSpec_167v6 measureSpec = null;

        public new static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (measureSpec_isInit == false)
                lock (measureSpec_lockObj)
                    if (measureSpec_isInit == false)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_167v6();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }

            return measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// 167v5 does not override this, so only 167v6 reports v2018.
        /// </summary>
        override protected ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2018; 
        }

        override protected int getVersion()
        {
            return 6;
        }

        override protected string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS167v6;
        }
    }
}
