/*
 * Measure 68 version 7: inherits the whole condition tree from the version 6 class and changes
 * only the version number 7, the 2018 value-set version and the spec XML resource. Its own static
 * flag, lock and template mean getMeasureSpec here caches an instance separate from the version 6
 * one.
 */
using System;
using PrineVex;
using normeto.opti.utilities;
using normeto.libs.CQM;

namespace normeto.libs.CQM {
	[Serializable]
	public class ClinicalQualityMeasureSpec_68v7 : ClinicalQualityMeasureSpec_68v6 {
		#region variables

		private static bool measureSpec_isInit = false;
		private static readonly Object measureSpec_lockObj = new Object();

		private static ClinicalQualityMeasureSpec_68v7 measureSpec = null;

		#endregion variables

		public static new ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId) {
			if (!measureSpec_isInit) {
				lock (measureSpec_lockObj) {
					if (!measureSpec_isInit) {
						measureSpec = new ClinicalQualityMeasureSpec_68v7();
						measureSpec.initLogic(ref lastId);
						measureSpec_isInit = true;
					}
				}
			}

			return measureSpec.TemplateClone(ref lastId);
		}

		protected override ValueSet.Version getValueSetVersion() {
			return ValueSet.Version.v2018;
		}

		protected override int getVersion() {
			return 7;
		}

		protected override string getSpecXmlStr() {
			return Files1.Properties.Resources.CMS68v7;
		}
	}
}
