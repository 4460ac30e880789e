/*
 * Builds one shared version-10 template of measure spec 69 on first request and hands each caller
 * a clone of it, with overrides that pick the 2022 value set version, version number 10 and the
 * embedded CMS69v10 XML.
 */
using System;
using Itenso.TimePeriod;
using System.Xml.XPath;

namespace normeto.libs.CQM
{
    public class ClinicalQualityMeasureSpec_69v10 : ClinicalQualityMeasureSpec_69v9
    {
        private static Boolean measureSpec_isInit = false;
        private static readonly Object measureSpec_lockObj = new Object();
        private static ClinicalQualityMeasureSpec_69v10 measureSpec = null;

        public static ClinicalQualityMeasureSpec getMeasureSpec(ref Int64 lastId)
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    // Rechecked inside the lock so that two threads racing past the first check
                    // create and initialize only one template.
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_69v10();
                        measureSpec.initLogic(ref lastId);
                        // Set only after initLogic returns, so other threads never see a
                        // half-initialized template through the outer check.
                        measureSpec_isInit = true;
                    }
                }
            }
            // Every call, the first included, gets a clone, and lastId is passed on by reference.
            return measureSpec.TemplateClone(ref lastId);
        }

        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2022;
        }
        protected override Int32 getVersion()
        {
            return 10;
        }
        protected override String getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS69v10;
        }
    }
}
