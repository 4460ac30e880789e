/*
 * Defines version 6 of the 142 measure spec on top of v5, overriding only the value set version
 * (v2019), the version number and the XML resource. getMeasureSpec creates one shared instance per
 * class on first use, runs initLogic on it, and clones it for every caller.
 */
using normeto.opti.utilities;
using PrineVex;
using VelteRix;
using System;

namespace normeto.libs.CQM
{
    public class ClinicalQualityMeasureSpec_142v6 : ClinicalQualityMeasureSpec_142v5
    {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// Declared in this class, so version 6 keeps its own cached instance apart from any cache
        /// of the other versions.
        /// </summary>
        private static ClinicalQualityMeasureSpec_142v6 measureSpec = null;

        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (measureSpec_isInit == false)
            {
                lock (measureSpec_lockObj)
                {
                    if (measureSpec_isInit == false)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_142v6();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            // Runs on every call, the first included; lastId goes by ref to TemplateClone as it
            // does to initLogic.
            return measureSpec.TemplateClone(ref lastId);
        }

        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2019;
        }

        protected override int getVersion()
        {
            return 6;
        }

        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS142v6;
        }
    }
}
