/*
 * Defines version 6 of measure 50 by pinning the value set version to v2018, the version number to
 * 6 and the XML resource. It inherits the whole condition tree, the ONC_Certified flag and the
 * seven-set encounter list from 50v5.
 */
using System;

using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs.CQM {
    public class ClinicalQualityMeasureSpec_50v6 : ClinicalQualityMeasureSpec_50v5 {
        // singleton
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        // measure for returned spec
        private static ClinicalQualityMeasureSpec_50v6 measureSpec = null;

        /// <summary>
        /// Builds this class's own template once, guarded by the double check on
        /// measureSpec_isInit, and clones it for each call. lastId is passed by ref to both
        /// initLogic and TemplateClone, so any ids they assign advance the caller's counter.
        /// </summary>
        public static new ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId) {
            if ( ! measureSpec_isInit) {
                lock (measureSpec_lockObj) {
                 	if ( ! measureSpec_isInit) {
                        // init measureSpec
                        measureSpec = new ClinicalQualityMeasureSpec_50v6();

                        // init logic
                        ( (ClinicalQualityMeasureSpec) measureSpec ).initLogic(ref lastId);

                        // set init flag
                        measureSpec_isInit = true;
                    }
                }
            }

            // clone template
            ClinicalQualityMeasureSpec retMeasureSpec = measureSpec.TemplateClone(ref lastId);

            // return
            return retMeasureSpec;
        }

        protected override ValueSet.Version getValueSetVersion() {
            return ValueSet.Version.v2018;
        }

        protected override int getVersion() {
            return 6;
        }

        protected override System.String getSpecXmlStr() {
            return Files1.Properties.Resources.CMS50v6;
        }
    }
}
