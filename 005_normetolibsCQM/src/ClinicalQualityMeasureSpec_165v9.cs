/*
 * Specializes the version 8 measure spec for version 9 by supplying 2021 value sets, version
 * number 9 and the CMS165v9 XML resource. It also gives long-term-care periods a 90-day cumulative
 * time. One shared instance is built lazily under double-checked locking, and each caller receives
 * a clone of it.
 */
using System;


namespace normeto.libs.CQM {
	public class ClinicalQualityMeasureSpec_165v9 : ClinicalQualityMeasureSpec_165v8 {

		#region newer

		private static bool measureSpec_isInit = false;
		private static readonly object measureSpec_lockObj = new object();
		private static ClinicalQualityMeasureSpec_165v9 measureSpec = null;

		public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId) {
			if (!measureSpec_isInit) {
				lock (measureSpec_lockObj) {
					if (!measureSpec_isInit) {
						measureSpec = new ClinicalQualityMeasureSpec_165v9();
						// Only the first caller's lastId is passed to initLogic.
						measureSpec.initLogic(ref lastId);
						measureSpec_isInit = true;
					}
				}
			}
			// Each call passes lastId by reference to TemplateClone, so every caller gets its own
			// copy instead of the shared template.
			return measureSpec.TemplateClone(ref lastId);
		}

		#endregion

		protected override ValueSet.Version getValueSetVersion() {
			return ValueSet.Version.v2021;
		}

		protected override int getVersion() {
			return 9;
		}

		protected override String getSpecXmlStr() {
			return Files1.Properties.Resources.CMS165v9;
		}

		protected override DataCondition spentInLongTermCareDuringMeasurementPeriod(object parent, ref long lastId) {
			// Create long care facility over 90 days
			DataCondition longCareFacility = null;
			longCareFacility = longTermCarePeriodsDuringMeasurementPeriod(parent, ref lastId);
			longCareFacility.description = "Long Term Care Periods Longer Than 90 Consecutive Days";
			// Sets a 90-day TimeSpan on the condition built by
			// longTermCarePeriodsDuringMeasurementPeriod.
			longCareFacility.cumulativeTime = new TimeSpan(90, 0, 0, 0);
			return longCareFacility;
		}

	}
}
