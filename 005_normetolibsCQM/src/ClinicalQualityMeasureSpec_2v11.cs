/*
 * Supplies version 11 of this measure spec. getMeasureSpec builds one shared instance on its first
 * call and runs initLogic on it once, under a lock. Every call then returns TemplateClone of that
 * instance rather than the instance itself. The overrides give the 2022 value set version, version
 * number 11 and the CMS2v11 resource XML.
 */
using static normeto.libs.CQM.ValueSet;
using System;

namespace normeto.libs.CQM {
    public class ClinicalQualityMeasureSpec_2v11 : ClinicalQualityMeasureSpec_2v10 {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_2v11 measureSpec = null;
        public static new ClinicalQualityMeasureSpec getMeasureSpec ( ref long lastId ) {
            if ( measureSpec_isInit == false ) {
                lock ( measureSpec_lockObj ) {
                    // Checked again inside the lock so that a caller who waited on the lock does
                    // not build and initialize a second instance.
                    if ( measureSpec_isInit == false ) {
                        measureSpec = new ClinicalQualityMeasureSpec_2v11();
                        measureSpec.initLogic( ref lastId );
                        measureSpec_isInit = true;
                    }
                }
            }
            // The same ref counter goes to both initLogic and TemplateClone, so both calls see the
            // caller's lastId.
            return measureSpec.TemplateClone( ref lastId );
        }

        protected override ValueSet.Version getValueSetVersion ()
            { return ValueSet.Version.v2022; }
        protected override int getVersion () { return 11; }
        protected override string getSpecXmlStr ()
            { return Files1.Properties.Resources.CMS2v11; }
    }
}
