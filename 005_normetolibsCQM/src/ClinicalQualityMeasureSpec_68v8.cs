/*
 * Declares versions 8 and 9 of the measure 68 specification, which form the chain from version 7
 * through 8 to 9 that version 10 derives from. Neither class here overrides a logic builder. Each
 * supplies only its value-set year, version number and spec XML resource: 2019, 8 and CMS68v8 for
 * version 8, and 2020, 9 and CMS68v9 for version 9. Each class keeps its own static flag, lock and
 * cached instance. The instance is built on the first getMeasureSpec call under double-checked
 * locking and is returned only as a TemplateClone result.
 */
using normeto.libs.CQM;
using System;
using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    public class ClinicalQualityMeasureSpec_68v8 : ClinicalQualityMeasureSpec_68v7
    {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_68v8 measureSpec = null;

        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            #region init
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_68v8();
                        measureSpec.initLogic(ref lastId);
                        // The flag is set after initLogic completes, so if initLogic throws, the
                        // flag stays false and the next call builds again.
                        measureSpec_isInit = true;
                    }
                }
            }
            #endregion

            return measureSpec.TemplateClone(ref lastId);
        }

        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2019;
        }

        protected override int getVersion()
        {
            return 8;
        }

        protected override string getSpecXmlStr()
        {
            return global::Files1.Properties.Resources.CMS68v8;
        }
    }

    /// <summary>
    /// Version 9 differs from version 8 only in its three identity overrides. Its private static
    /// cache fields are separate from version 8's even though they share the same names.
    /// </summary>
    public class ClinicalQualityMeasureSpec_68v9 : ClinicalQualityMeasureSpec_68v8
    {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_68v9 measureSpec = null;

        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            #region init
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_68v9();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            #endregion

            // Returns a TemplateClone of this class's own cached instance, never the version 8
            // one.
            return measureSpec.TemplateClone(ref lastId);
        }

        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2020;
        }

        protected override int getVersion()
        {
            return 9;
        }

        protected override string getSpecXmlStr()
        {
            return global::Files1.Properties.Resources.CMS68v9;
        }
    }
}
