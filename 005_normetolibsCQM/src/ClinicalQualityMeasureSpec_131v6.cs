/*
 * Defines version 6 of measure 131 on top of version 5. It builds one measure per class behind a
 * double-checked lock and hands out a template clone of it on every request. It overrides the
 * version number, the value set year and the embedded spec XML. Its denominator exclusion is a
 * single AND parent, kept in the portion-sorted condition list and tagged with a MIPS override
 * value set. That parent's only child is the hospice subtree from hasHospice, whose three children
 * are each timed within the measurement period.
 */
using System;
using System.Collections.Generic;
using PrineVex;

using normeto.opti.utilities;

using normeto.libs;
using normeto.libs.CQM;


namespace normeto.libs.CQM {
    using LogicalOperator = PrineVex.EnumTypes.LogicalOperator;
    using PivotRange = PrineVex.EnumTypes.PivotRange;
    using PivotDirection = PrineVex.EnumTypes.PivotDirection;
    using Type = PrineVex.EnumTypes.Type;
	public class ClinicalQualityMeasureSpec_131v6: ClinicalQualityMeasureSpec_131v5 {
		#region singleton payload
		/// <summary>
		/// These static fields belong to this class alone, so this cache is separate from the one
		/// declared in the base version.
		/// </summary>
		private static bool measureSpec_isInit = false;
		private static readonly object measureSpec_lockObj = new object();
		private static ClinicalQualityMeasureSpec_131v6 measureSpec = null;
		#endregion

		/// <summary>
		/// The instance is built and initialized on the first call only. The flag is checked again
		/// inside the lock so that two racing callers cannot both build it. The flag is set after
		/// initLogic returns, so an exception there leaves it false and the next call starts over
		/// with a new instance.
		/// </summary>
		public static new ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId) {
			if(measureSpec_isInit == false) {
				lock(measureSpec_lockObj) {
					if(measureSpec_isInit == false) {
						measureSpec = new ClinicalQualityMeasureSpec_131v6();
						measureSpec.initLogic(ref lastId);

						measureSpec_isInit = true;
					}
				}
			}

			// Every caller gets a TemplateClone of the cached instance, not the instance itself.
			// lastId is passed by ref, so the clone takes its ids from the caller's counter.
			return measureSpec.TemplateClone(ref lastId);
		}

		protected override ValueSet.Version getValueSetVersion() {
			return ValueSet.Version.v2018;
		}
		protected override int getVersion() {
			return 6;
		}

		protected override string getSpecXmlStr() {
			return Files1.Properties.Resources.CMS131v6;
		}

		protected override DataCondition initLogic_denominatorExclusion(ref long lastId) {
			DataCondition den_parent = null;
			DataCondition den_e2 = null;
			den_parent = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorExclusion, null, ref lastId);
			// Inserting through the portion-type comparer keeps dataConditionList sorted by
			// measure portion instead of appending at the end.
			normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref dataConditionList, den_parent, DataCondition.CompareCqmPortionType());

			den_parent.logicalOperator = LogicalOperator.AND;
			den_parent.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			// The override collection gives the MIPS standard its own value set OID for this
			// exclusion.
			den_parent.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			#region Den Exc 1
			//Den Exc 1

			den_e2 = hasHospice(den_parent, ref lastId);
			ValneVo.Add(ref den_parent.subColl.list, den_e2);
			den_e2.logicalOperator = LogicalOperator.AND;
			#endregion
			
			return den_parent;
		}

		/// <summary>
		/// Returns a node that is not yet attached: the caller must add it to its parent's subColl,
		/// as initLogic_denominatorExclusion does. Here parent is only handed to the DataCondition
		/// constructor.
		/// </summary>
		protected virtual DataCondition hasHospice(object parent, ref long lastId) {
			DataCondition den_e1 = null;
			DataCondition den_e1e1 = null;
			DataCondition den_e1e1_2 = null;

			den_e1 = new DataCondition(parent, null, ref lastId);
			den_e1.description = "Has Hospice";
			den_e1.logicalOperator = LogicalOperator.AND;

			// den_e1e1 is reused for all three children. Each instance is added to den_e1.subColl
			// before the variable is reassigned, so all three stay in the tree.
			den_e1e1 = new DataCondition(den_e1, EnumTypes_CQM.DataType.Procedure, ref lastId);
			ValneVo.Add(ref den_e1.subColl.list, den_e1e1);
			den_e1e1.description = "Encounter Inpatient - Encounter Performed";
			den_e1e1.logicalOperator = LogicalOperator.AND;
			den_e1e1.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
			den_e1e1.timePeriod = new TimePeriod(den_e1e1, ref lastId);
			den_e1e1.timePeriod.logicalOperator = LogicalOperator.concurrent;
			den_e1e1.timePeriod.pivotRange = PivotRange.MeasurementPeriod;
			den_e1e1.timePeriod.pivotDirection = PivotDirection.Within;
			den_e1e1.timePeriod.type = Type.Interval;
			den_e1e1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.666.5.307");
			// The code match hangs a trigger condition under the encounter. Its two
			// DischargeDisposition children, each holding one SNOMED CT code under OID
			// 2.16.840.1.113883.6.96, are built next.
			den_e1e1.codeMatch = new DataMatch(den_e1e1, ref lastId);
			den_e1e1.codeMatch.logicalOperator = LogicalOperator.concurrent;
			den_e1e1.codeMatch.addMatchingToTargetDataWrap = true;
			den_e1e1.codeMatch.matchDataWrapId = true;
			den_e1e1.codeMatch.codeTrigger = new DataCondition(den_e1e1.codeMatch, null, ref lastId);
			den_e1e1.codeMatch.codeTrigger.logicalOperator = LogicalOperator.concurrent;

			den_e1e1_2 = new DataCondition(den_e1e1.codeMatch.codeTrigger, EnumTypes_CQM.DataType.DischargeDisposition, ref lastId);
			ValneVo.Add(ref den_e1e1.codeMatch.codeTrigger.subColl.list, den_e1e1_2);
			den_e1e1_2.logicalOperator = LogicalOperator.AND;
			den_e1e1_2.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>() {
				new CodeRange(new Code("428371000124100", "Discharge to healthcare facility for hospice care (procedure)", null, "2.16.840.1.113883.6.96", "SNOMEDCT"))
			});

			// The first disposition was already added, so reusing den_e1e1_2 leaves codeTrigger
			// with two children.
			den_e1e1_2 = new DataCondition(den_e1e1.codeMatch.codeTrigger, EnumTypes_CQM.DataType.DischargeDisposition, ref lastId);
			ValneVo.Add(ref den_e1e1.codeMatch.codeTrigger.subColl.list, den_e1e1_2);
			den_e1e1_2.logicalOperator = LogicalOperator.AND;
			den_e1e1_2.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>() {
				new CodeRange(new Code("428361000124107", "Discharge to home for hospice care (procedure)", null, "2.16.840.1.113883.6.96", "SNOMEDCT"))
			});

			// The order node and the performed node share one value set OID. They differ only in
			// data type, entry type and description, and neither has a code match.
			den_e1e1 = new DataCondition(den_e1, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref den_e1.subColl.list, den_e1e1);
			den_e1e1.description = "Hospice care ambulatory - Intervention Order";
			den_e1e1.logicalOperator = LogicalOperator.AND;
			den_e1e1.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			den_e1e1.timePeriod = new TimePeriod(den_e1e1, ref lastId);
			den_e1e1.timePeriod.logicalOperator = LogicalOperator.concurrent;
			den_e1e1.timePeriod.pivotRange = PivotRange.MeasurementPeriod;
			den_e1e1.timePeriod.pivotDirection = PivotDirection.Within;
			den_e1e1.timePeriod.type = Type.Interval;
			den_e1e1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113762.1.4.1108.15");

			den_e1e1 = new DataCondition(den_e1, EnumTypes_CQM.DataType.InterventionPerformed, ref lastId);
			ValneVo.Add(ref den_e1.subColl.list, den_e1e1);
			den_e1e1.description = "Hospice care ambulatory - Intervention Performed";
			den_e1e1.logicalOperator = LogicalOperator.AND;
			den_e1e1.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
			den_e1e1.timePeriod = new TimePeriod(den_e1e1, ref lastId);
			den_e1e1.timePeriod.logicalOperator = LogicalOperator.concurrent;
			den_e1e1.timePeriod.pivotRange = PivotRange.MeasurementPeriod;
			den_e1e1.timePeriod.pivotDirection = PivotDirection.Within;
			den_e1e1.timePeriod.type = Type.Interval;
			den_e1e1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113762.1.4.1108.15");

			return den_e1;
		}
	}
}
