using System;
using normeto.libs;

namespace normeto.libs.CQM {
    public class ClinicalQualityMeasureSpec_131v9 : ClinicalQualityMeasureSpec_131v8 {
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_131v9 measureSpec = null;

        /// <summary>
        /// Clones a new/clean version of this instance of the ClinicalQualityMeasureSpec with no overwritten/redefined child variables.
        /// </summary>
        public static new ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId) {
            if (!measureSpec_isInit) {
                lock (measureSpec_lockObj) {
                    // Checked again inside the lock so only the first waiting thread builds the
                    // template.
                    if (!measureSpec_isInit) {
                        measureSpec = new ClinicalQualityMeasureSpec_131v9();
                        measureSpec.initLogic(ref lastId);
                        // The flag is set last, so the template is fully built before later calls
                        // skip the lock.
                        measureSpec_isInit = true;
                    }
                }
            }

            // Each caller gets a clone, leaving the shared template unchanged.
            return measureSpec.TemplateClone(ref lastId);
        }

        protected override ValueSet.Version getValueSetVersion() {
            return ValueSet.Version.v2021;
        }

        protected override int getVersion() {
            return 9;
        }

        protected override string getSpecXmlStr() {
            return Files1.Properties.Resources.CMS131v9;
        }

        /// <summary>
        /// Person was in a long-term care facility for more than 90 consecutive days in the measurement period.
        /// </summary>
        protected override DataCondition spentInLongTermCareDuringMeasurementPeriod(object parent, ref long lastId) {
            //Get the data conditions that occurred within the measurement period.  this sets the cap of 90 days
            DataCondition longTermCareMeasurementPeriod = longTermCarePeriodsDuringMeasurementPeriod(parent, ref lastId);
            longTermCareMeasurementPeriod.description = "Long Term Care Periods Longer Than 90 Consecutive Days";
            // TimeSpan(90, 0, 0, 0) is 90 days. Long-term care stays are matched through their
            // cumulative time rather than a single interval.
            longTermCareMeasurementPeriod.cumulativeTime = new TimeSpan(90, 0, 0, 0);
            return longTermCareMeasurementPeriod;
        }
    }
}
