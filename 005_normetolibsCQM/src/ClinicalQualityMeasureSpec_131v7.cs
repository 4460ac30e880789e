/*
 * Defines version 7 of measure 131 on top of version 6. It inherits v6's hospice exclusion and
 * repeats its cached-singleton pattern with its own static cache. It switches to the 2019 value
 * sets, version number 7 and the CMS131v7 spec XML. It replaces the encounter part of the initial
 * population with two branches under the caller's node. The first is a Meaningful Use branch of
 * six code-range conditions read from SQLite, two of them requiring age 18 or over. The second is
 * a MIPS branch whose codes come from an embedded CSV resource.
 */
using System;
using System.Linq;
using PrineVex;

using normeto.opti.utilities;

using normeto.libs;
using normeto.libs.CQM;


namespace normeto.libs.CQM {
    using LogicalOperator = PrineVex.EnumTypes.LogicalOperator;
    using EqualityOperator = PrineVex.EnumTypes.EqualityOperator;
	public class ClinicalQualityMeasureSpec_131v7: ClinicalQualityMeasureSpec_131v6 {
		#region singleton payload
		private static bool measureSpec_isInit = false;
		private static readonly object measureSpec_lockObj = new object();
		private static ClinicalQualityMeasureSpec_131v7 measureSpec = null;
		#endregion

		/// <summary>
		/// This is the same double-checked build as v6, but these fields are v7's own, so asking v7
		/// for its spec never returns or touches the cached v6 instance.
		/// </summary>
		public static new ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId) {
			if(measureSpec_isInit == false) {
				lock(measureSpec_lockObj) {
					if(measureSpec_isInit == false) {
						measureSpec = new ClinicalQualityMeasureSpec_131v7();
						measureSpec.initLogic(ref lastId);

						measureSpec_isInit = true;
					}
				}
			}

			return measureSpec.TemplateClone(ref lastId);
		}

		protected override ValueSet.Version getValueSetVersion() {
			return ValueSet.Version.v2019;
		}
		protected override int getVersion() {
			return 7;
		}

		protected override string getSpecXmlStr() {
			return Files1.Properties.Resources.CMS131v7;
		}

		/// <summary>
		/// Adds two sibling branches to parentDataCond and returns nothing. The caller reaches them
		/// only through parentDataCond.subColl.
		/// </summary>
		protected override void initLogic_initialPopulation_encounter_sub(DataCondition parentDataCond, ref long lastId) {
			DataCondition ipLogic = null;
			DataCondition ipOp = null;
			CodeRangeCollection crc = null;

			ipLogic = new DataCondition(parentDataCond, null, ref lastId);
			ValneVo.Add(ref parentDataCond.subColl.list, ipLogic);
			ipLogic.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
			ipLogic.logicalOperator = LogicalOperator.AND;

			/// Begin from previous
			crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
			// Each ipOp is a bare code-range condition with no data type, description or time
			// period, unlike the v6 hospice nodes.
			ipOp = new DataCondition(ipLogic, null, ref lastId);
			ipOp.logicalOperator = LogicalOperator.AND;
			ipOp.CodeRangeColl = crc;
			ValneVo.Add(ref ipLogic.subColl.list, ipOp);

			crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
			ipOp = new DataCondition(ipLogic, null, ref lastId);
			ipOp.logicalOperator = LogicalOperator.AND;
			ipOp.CodeRangeColl = crc;
			ValneVo.Add(ref ipLogic.subColl.list, ipOp);

			crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
			ipOp = new DataCondition(ipLogic, null, ref lastId);
			ipOp.logicalOperator = LogicalOperator.AND;
			ipOp.CodeRangeColl = crc;
			// Age is the only extra constraint, and it applies to two of the six value sets.
			// yearValue 18 with GreaterThanOrEqualTo means an age of 18 satisfies it and 17 does
			// not.
			ipOp.ageTarget = new AgeTarget(ipLogic, ref lastId);
			ipOp.ageTarget.logicalOperator = LogicalOperator.concurrent;
			ipOp.ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
			ipOp.ageTarget.yearValue = 18;
			ValneVo.Add(ref ipLogic.subColl.list, ipOp);
			/// Keep from previous
			crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
			ipOp = new DataCondition(ipLogic, null, ref lastId);
			ipOp.logicalOperator = LogicalOperator.AND;
			ipOp.CodeRangeColl = crc;
			ipOp.ageTarget = new AgeTarget(ipLogic, ref lastId);
			ipOp.ageTarget.logicalOperator = LogicalOperator.concurrent;
			ipOp.ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
			ipOp.ageTarget.yearValue = 18;
			ValneVo.Add(ref ipLogic.subColl.list, ipOp);
			/// End keep from previous

			/// Begin new
			crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
			ipOp = new DataCondition(ipLogic, null, ref lastId);
			ipOp.logicalOperator = LogicalOperator.AND;
			ipOp.CodeRangeColl = crc;
			ValneVo.Add(ref ipLogic.subColl.list, ipOp);

			crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");
			ipOp = new DataCondition(ipLogic, null, ref lastId);
			ipOp.logicalOperator = LogicalOperator.AND;
			ipOp.CodeRangeColl = crc;
			ValneVo.Add(ref ipLogic.subColl.list, ipOp);

			// ipLogic is reassigned only after the Meaningful Use branch is complete and attached,
			// so both branches remain children of parentDataCond.
			ipLogic = new DataCondition(parentDataCond, null, ref lastId);
			ValneVo.Add(ref parentDataCond.subColl.list, ipLogic);
			ipLogic.standard = EnumTypes_CQM.CqmStandard.MIPS;
			ipLogic.logicalOperator = LogicalOperator.AND;
			// The MIPS branch holds its codes directly on ipLogic, parsed from an embedded CSV
			// through ValueSet, instead of in child conditions read from SQLite.
			crc = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.EyeExamEncounter);
			ipLogic.CodeRangeColl = crc;
		}
	}
}
