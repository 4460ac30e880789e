/*
 * Defines measure 68, version 6, as a tree of DataCondition objects for the initial population,
 * denominator, numerator, denominator exception and payer portions, each top node inserted into
 * the sorted dataConditionList. getMeasureSpec builds one shared template per class under a lock
 * on first use and hands each caller a TemplateClone of it. initLogic2 builds the initial
 * population first and keeps its encounter condition, which the numerator and denominator
 * exception methods attach through TemplateClone to their WITHIN time periods; the denominator
 * then reuses the initial-population node found in the list. The long lastId counter is passed by
 * ref through every constructor and clone call, so all of them share one running value. The spec
 * XML is applied only after every portion exists.
 */
using System;
using System.Collections.Generic;
using PrineVex;
using normeto.opti.utilities;
using normeto.libs.CQM;

namespace normeto.libs.CQM {
    using LogicalOperator = PrineVex.EnumTypes.LogicalOperator;
    using EqualityOperator = PrineVex.EnumTypes.EqualityOperator;
    using PivotDirection = PrineVex.EnumTypes.PivotDirection;
    using PivotRange = PrineVex.EnumTypes.PivotRange;
    using Type = PrineVex.EnumTypes.Type;
	/// <summary>
	/// The static fields below belong to this class alone and cache the single built template that
	/// getMeasureSpec clones.
	/// </summary>
	[Serializable]
	public class ClinicalQualityMeasureSpec_68v6 : ClinicalQualityMeasureSpec {
		#region variables

		/// <summary>
		/// Read twice in getMeasureSpec, outside and inside the lock, so only one thread builds the
		/// template; it is set only after initLogic has returned.
		/// </summary>
		private static bool measureSpec_isInit = false;
		private static readonly Object measureSpec_lockObj = new Object();

		private static ClinicalQualityMeasureSpec_68v6 measureSpec = null;

		#endregion variables

		#region clone

		/// <summary>
		/// Callers always get a TemplateClone, never the cached template itself; lastId is passed
		/// both to the first build and to the clone.
		/// </summary>
		public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId) {
			if (!measureSpec_isInit) {
				lock (measureSpec_lockObj) {
					if (!measureSpec_isInit) {
						measureSpec = new ClinicalQualityMeasureSpec_68v6();
						measureSpec.initLogic(ref lastId);
						measureSpec_isInit = true;
					}
				}
			}

			return measureSpec.TemplateClone(ref lastId);
		}

		#endregion clone

		#region init methods

		/// <summary>
		/// Read back in initLogic2 as the stored version; the version 7 subclass overrides it.
		/// </summary>
		protected override int getVersion() {
			return 6;
		}

		protected override string getSpecXmlStr() {
			return Files1.Properties.Resources.CMS68v6_2;
		}

		#endregion init methods

		public override bool ONC_Certified { get { return true; } }

		#region init logic methods

		public override void initLogic2(ref long lastId) {
			measureType = EnumTypes_CQM.MeasureType.Cqm;
			measure = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm68;
			// getVersion dispatches virtually, so on a subclass instance this stores that
			// subclass's number rather than 6.
			version = (double)this.getVersion();

            //  DC - MIPS Initial Population
            DataCondition dataCond_01 = null;
			DataCondition dataCond_02 = null;
			DataCondition dataCond_03 = null; TimePeriod timePeriod_01 = null;
			DataCondition dataCond_04 = null;
			DataCondition dataCond_eyeCareEncounter = null;

			// Top node of the initial population: an AND of the age condition and the encounter
			// condition below, with a MIPS value-set override attached, inserted by portion order
			// using CompareCqmPortionType.
			dataCond_01 = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, (EnumTypes_CQM.DataType?)null, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond_01, DataCondition.CompareCqmPortionType());
			dataCond_01.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCond_01.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			dataCond_01.logicalOperator = LogicalOperator.AND;

			// Requires age GreaterThanOrEqualTo 18 years, with the age target timed by a CONTAINS
			// period relative to now.
			dataCond_02 = new DataCondition(dataCond_01, EnumTypes_CQM.DataType.BirthdayAtAge, ref lastId);
			ValneVo.Add(ref dataCond_01.subColl.list, dataCond_02);
			dataCond_02.logicalOperator = LogicalOperator.AND;
			dataCond_02.ageTarget = new AgeTarget(dataCond_02, ref lastId);
			dataCond_02.ageTarget.logicalOperator = LogicalOperator.AND;
			dataCond_02.ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
			dataCond_02.ageTarget.yearValue = 18;
			dataCond_02.ageTarget.timePeriod = new TimePeriod(dataCond_02.ageTarget, ref lastId);
			dataCond_02.ageTarget.timePeriod.logicalOperator = LogicalOperator.AND;
			dataCond_02.ageTarget.timePeriod.pivotDirection = PivotDirection.Relative_To_Now;
			dataCond_02.ageTarget.timePeriod.type = Type.CONTAINS;
			// The condition's own time period holds one CONTAINS sub-period as its only child.
			dataCond_02.timePeriod = new TimePeriod(dataCond_02, ref lastId);
			timePeriod_01 = new TimePeriod(dataCond_02.timePeriod, ref lastId);
			timePeriod_01.type = Type.CONTAINS;
			ValneVo.Add(ref dataCond_02.timePeriod.subColl.list, timePeriod_01);

            // Also held in dataCond_eyeCareEncounter, which is passed to initLogic_numerator and
            // initLogic_denominatorException as the encounter they attach to their time periods.
            dataCond_eyeCareEncounter = dataCond_03 = new DataCondition(dataCond_01, EnumTypes_CQM.DataType.Procedure, ref lastId);
			ValneVo.Add(ref dataCond_01.subColl.list, dataCond_03);
			dataCond_03.addPassingDataWrapCountToCqmPortionResultCount = true;
			dataCond_03.logicalOperator = LogicalOperator.AND;
			// With standardSplit set, the two children below each carry one CqmStandard:
			// MeaningfulUse with codes fetched by value-set identifier through
			// getCodeRangeCollFromSqlite, and MIPS with codes read from a CSV resource.
			dataCond_03.standardSplit = true;
			dataCond_03.timePeriod = new TimePeriod(dataCond_03, ref lastId);
			dataCond_03.timePeriod.pivotDirection = PivotDirection.Relative_To_Now;
			dataCond_03.timePeriod.type = Type.CONTAINS;
			dataCond_03.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
			dataCond_03.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
			dataCond_04 = new DataCondition(dataCond_03, (EnumTypes_CQM.DataType?)null, ref lastId);
			ValneVo.Add(ref dataCond_03.subColl.list, dataCond_04);
			dataCond_04.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
			dataCond_04.logicalOperator = LogicalOperator.None;
			CodeRangeCollection codeRangeColl_01 = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1834");
			dataCond_04.CodeRangeColl = codeRangeColl_01;
			// Reassigning dataCond_04 leaves the first child in dataCond_03.subColl; only the
			// local name moves to the new MIPS child.
			dataCond_04 = new DataCondition(dataCond_03, (EnumTypes_CQM.DataType?)null, ref lastId);
			ValneVo.Add(ref dataCond_03.subColl.list, dataCond_04);
			dataCond_04.standard = EnumTypes_CQM.CqmStandard.MIPS;
			dataCond_04.logicalOperator = LogicalOperator.None;
			CodeRangeCollection codeRangeColl_01_02 = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.CurrentMedsDocumentEncounter);
			dataCond_04.CodeRangeColl = codeRangeColl_01_02;

			//  DC - MIPS Denominator
			dataCond_01 = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Denominator, (EnumTypes_CQM.DataType?)null, ref lastId);
			// The denominator is an AND wrapper whose only child is the initial population built
			// above.
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond_01, DataCondition.CompareCqmPortionType());
			dataCond_01.logicalOperator = LogicalOperator.AND;
			// A key carrying only the InitialPopulation portion is used to search
			// dataConditionList with the same comparer the list is sorted by; the match is
			// reparented to the denominator and added under it, so this step needs the initial
			// population to be inserted first.
			dataCond_04 = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, (EnumTypes_CQM.DataType?)null, false, ref lastId);
			dataCond_04 = ValneVo.SearchList_GetFirstMatching(dataCond_04, dataConditionList, DataCondition.CompareCqmPortionType());
			dataCond_04.parent = dataCond_01;
			ValneVo.Add(ref dataCond_01.subColl.list, dataCond_04);

			//  DC - MIPS Numerator
			initLogic_numerator(ref lastId, dataCond_eyeCareEncounter);

			//  DC - MIPS Denominator Exception
			initLogic_denominatorException(ref lastId, dataCond_eyeCareEncounter);

			//  DC - Payer
			dataCond_01 = new DataCondition(this, EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer, EnumTypes_CQM.DataType.PatientCharacteristicPayer, ref lastId);
			// Payer portion: its own DataType and QRDA entry type, AND operator, the same MIPS
			// override as the initial population, and codes fetched by value-set identifier.
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond_01, DataCondition.CompareCqmPortionType());
			dataCond_01.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;
			dataCond_01.logicalOperator = LogicalOperator.AND;
			dataCond_01.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCond_01.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			dataCond_01.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");

			// Runs after every portion is in dataConditionList; the XML comes from the virtual
			// getSpecXmlStr, so a subclass override changes which XML is applied.
			initFromSpecXml(this.getSpecXmlStr());
		}

		/// <summary>
		/// Builds the numerator, a DocumentationOfCurrentMedications procedure with boolValueTarget
		/// true, inserts it into dataConditionList and returns it; its time period is WITHIN a
		/// 5-day pivot range of the encounter anchor.
		/// </summary>
		protected virtual DataCondition initLogic_numerator(ref long lastId, DataCondition eyeCareEncounters) {
			DataCondition dataCondAnd_01 = null;
			DataCondition dataCond_01 = null;

			dataCondAnd_01 = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, EnumTypes_CQM.DataType.DocumentationOfCurrentMedications, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCondAnd_01, DataCondition.CompareCqmPortionType());
			dataCondAnd_01.standardSplit = true;
			dataCondAnd_01.logicalOperator = LogicalOperator.AND;
			dataCondAnd_01.boolValueTarget = true;
			dataCondAnd_01.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCondAnd_01.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			dataCondAnd_01.entryType = EnumTypes_CQM.QrdaCat1EntryType.ProcedurePerformed;
			dataCondAnd_01.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
			dataCondAnd_01.timePeriod = new TimePeriod(dataCondAnd_01, ref lastId);
			dataCondAnd_01.timePeriod.pivotRange = PivotRange.Len_5Days;
			dataCondAnd_01.timePeriod.pivotDirection = PivotDirection.Relative_To_Now;
			dataCondAnd_01.timePeriod.type = Type.WITHIN;
			// The encounter is attached through TemplateClone with this time period as the parent
			// argument, not as the initial-population node itself.
			dataCondAnd_01.timePeriod.dataCond = (DataCondition)(eyeCareEncounters.TemplateClone(dataCondAnd_01.timePeriod, ref lastId));
			dataCond_01 = new DataCondition(dataCondAnd_01, (EnumTypes_CQM.DataType?)null, ref lastId);
			ValneVo.Add(ref dataCondAnd_01.subColl.list, dataCond_01);
			dataCond_01.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
			dataCond_01.logicalOperator = LogicalOperator.None;
			// The MeaningfulUse child matches one inline code, given with its code system and
			// value-set identifiers.
			CodeRangeCollection codeRangeColl = new CodeRangeCollection(new List<CodeRange> {
				new CodeRange(new Code("428191000124101", "Documentation of current medications (procedure)", null, "2.16.840.1.113883.6.96", "SNOMED-CT", "2.16.840.1.113883.3.600.1.462"))
			});
			dataCond_01.CodeRangeColl = codeRangeColl;

			// The MIPS child reads its codes from a CSV resource instead.
			dataCond_01 = new DataCondition(dataCondAnd_01, (EnumTypes_CQM.DataType?)null, ref lastId);
			ValneVo.Add(ref dataCondAnd_01.subColl.list, dataCond_01);
			dataCond_01.standard = EnumTypes_CQM.CqmStandard.MIPS;
			dataCond_01.logicalOperator = LogicalOperator.None;
			CodeRangeCollection codeRangeColl_01 = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.CurrentMedsDocumented);
			dataCond_01.CodeRangeColl = codeRangeColl_01;

			return dataCondAnd_01;
		}

		/// <summary>
		/// Builds the denominator exception: DocumentationOfCurrentMedications with boolValueTarget
		/// false and requiredValueSet set, timed WITHIN the encounter anchor with no pivot range
		/// set, and linked through codeMatch to a reason-not-done trigger.
		/// </summary>
		protected virtual DataCondition initLogic_denominatorException(ref long lastId, DataCondition eyeCareEncounters) {
			DataCondition dataCondAnd_01 = null;
			DataCondition dataCond_01 = null;

			dataCondAnd_01 = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorException, EnumTypes_CQM.DataType.DocumentationOfCurrentMedications, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCondAnd_01, DataCondition.CompareCqmPortionType());
			dataCondAnd_01.logicalOperator = LogicalOperator.None;
			dataCondAnd_01.boolValueTarget = false;
			dataCondAnd_01.requiredValueSet = "2.16.840.1.113883.3.600.1.462";

			dataCondAnd_01.timePeriod = new TimePeriod(dataCondAnd_01, ref lastId);
			dataCondAnd_01.timePeriod.pivotDirection = PivotDirection.Relative_To_Now;
			dataCondAnd_01.timePeriod.type = Type.WITHIN;
			dataCondAnd_01.timePeriod.dataCond = (DataCondition)(eyeCareEncounters.TemplateClone(dataCondAnd_01.timePeriod, ref lastId));


			dataCondAnd_01.entryType = EnumTypes_CQM.QrdaCat1EntryType.ProcedurePerformed;
			dataCondAnd_01.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
			// codeMatch sets matchDataWrapId and addMatchingToTargetDataWrap; its trigger has
			// entryType None and splits by standard into the two children below.
			dataCondAnd_01.codeMatch = new DataMatch(dataCondAnd_01, ref lastId);
			dataCondAnd_01.codeMatch.logicalOperator = LogicalOperator.AND;
			dataCondAnd_01.codeMatch.matchDataWrapId = true;
			dataCondAnd_01.codeMatch.addMatchingToTargetDataWrap = true;
			dataCondAnd_01.codeMatch.codeTrigger = new DataCondition(dataCondAnd_01.codeMatch, EnumTypes_CQM.DataType.ReasonDocumentationOfCurrentMedicationsNotDone, ref lastId);
			dataCondAnd_01.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
			dataCondAnd_01.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
			dataCondAnd_01.codeMatch.codeTrigger.standardSplit = true;
			dataCond_01 = new DataCondition(dataCondAnd_01.codeMatch.codeTrigger, (EnumTypes_CQM.DataType?)null, ref lastId);
			ValneVo.Add(ref dataCondAnd_01.codeMatch.codeTrigger.subColl.list, dataCond_01);
			dataCond_01.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
			dataCond_01.logicalOperator = LogicalOperator.None;
			// MeaningfulUse reason codes are fetched by value-set identifier; the MIPS child after
			// this one reads its codes from a CSV resource.
			CodeRangeCollection codeRangeColl_01 = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1502");
			dataCond_01.CodeRangeColl = codeRangeColl_01;

			dataCond_01 = new DataCondition(dataCondAnd_01.codeMatch.codeTrigger, (EnumTypes_CQM.DataType?)null, ref lastId);
			ValneVo.Add(ref dataCondAnd_01.codeMatch.codeTrigger.subColl.list, dataCond_01);
			dataCond_01.standard = EnumTypes_CQM.CqmStandard.MIPS;
			dataCond_01.logicalOperator = LogicalOperator.None;
			CodeRangeCollection codeRangeColl_01_02 = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.CurrentMedsNotDocumented);
			dataCond_01.CodeRangeColl = codeRangeColl_01_02;

			return dataCondAnd_01;
		}

		#endregion init logic methods
	}
}
