/*
 * Supplies version 9 of measure 122 as a shared template that is built once and then cloned on
 * each request. The first getMeasureSpec call constructs an instance and runs initLogic under a
 * lock, and every call returns a TemplateClone of it. The overrides supply the 2021 value set
 * version, the number 9 and the embedded spec XML.
 */
namespace normeto.libs.CQM
{
    public class ClinicalQualityMeasureSpec_122v9 : ClinicalQualityMeasureSpec_122v8
    {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_122v9 measureSpec = null;

        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            // The outer check skips the lock once the template exists, and the inner check stops a
            // second thread from building it again.
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_122v9();
                        measureSpec.initLogic(ref lastId);
                        // The flag is set only after initLogic returns, so if initLogic throws,
                        // the next call rebuilds the template.
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec.TemplateClone(ref lastId);
        }

        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2021;
        }

        protected override int getVersion()
        {
            return 9;
        }

        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS122v9;
        }
    }
}
