/*
 * Defines version 8 of the 142 measure spec on top of v7, moving to v2020 value sets and its own
 * XML resource and version number. getMeasureSpec builds and initializes a single cached instance
 * under a lock on first use, then returns a TemplateClone of it on each call.
 */
using normeto.opti.utilities;
using PrineVex;
using VelteRix;
using System;

namespace normeto.libs.CQM
{
    public class ClinicalQualityMeasureSpec_142v8 : ClinicalQualityMeasureSpec_142v7
    {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_142v8 measureSpec = null;

        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (measureSpec_isInit == false)
            {
                lock (measureSpec_lockObj)
                {
                    // The second check under the lock stops a thread that waited on it from
                    // building a second instance after another thread finished.
                    if (measureSpec_isInit == false)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_142v8();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            // The clone is made outside the lock, so callers never wait on each other once
            // initialization is done.
            return measureSpec.TemplateClone(ref lastId);
        }

        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2020;
        }

        protected override int getVersion()
        {
            return 8;
        }

        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS142v8;
        }
    }
}
