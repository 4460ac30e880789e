/*
 * Caches CMS138v8 as its own template with the same lock-guarded build-then-clone getMeasureSpec
 * and separate statics, changing only the version number, value-set version and spec resource, and
 * inheriting initLogic_initialPopulation_sub from ClinicalQualityMeasureSpec_138v7 unchanged.
 */
namespace normeto.libs.CQM
{
    public class ClinicalQualityMeasureSpec_138v8 : ClinicalQualityMeasureSpec_138v7
    {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_138v8 measureSpec = null;
        /// <summary>
        /// The statics are redeclared here, so this method builds a 138v8 template apart from any
        /// 138v7 one, even though both use the same tree-building code.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_138v8();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec.TemplateClone(ref lastId);
        }

        protected override ValueSet.Version getValueSetVersion() { return ValueSet.Version.v2020; }
        protected override int getVersion() { return 8; }
        protected override string getSpecXmlStr() { return Files1.Properties.Resources.CMS138v8; }
    }
}
