/*
 * Builds, once per process, the rule tree that decides which patients fall into each portion of
 * one clinical quality measure at version 5, and hands callers a clone of it. getMeasureSpec
 * guards a lazily built static template with a lock and a flag, then returns TemplateClone of it
 * on every call. initLogic2 assembles the tree from DataCondition, AgeTarget, TimePeriod and
 * DataMatch nodes, with code sets loaded from SQLite by value-set OID or from CSV resources. The
 * order of steps matters: the initial population must be in dataConditionList before the
 * denominator looks it up. The spec XML is applied last, after the hand-built tree exists.
 */
using System;
using System.Linq;
using Itenso.TimePeriod;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    using Type = PrineVex.EnumTypes.Type;
	/// <summary>
	/// Determines logic for specific version CMS measure
	/// </summary>
	public class ClinicalQualityMeasureSpec_131v5 : ClinicalQualityMeasureSpec
	{
		/// <summary>
		/// Set to true only after initLogic has finished, so the unlocked check in getMeasureSpec
		/// skips the lock only once the template is fully built.
		/// </summary>
		private static bool measureSpec_isInit = false;
		/// <summary>
		/// Lock object shared by every caller of getMeasureSpec, so at most one thread builds the
		/// template.
		/// </summary>
		private static readonly object measureSpec_lockObj = new object();
		/// <summary>
		/// The single template instance; callers receive TemplateClone results made from it rather
		/// than this instance.
		/// </summary>
		private static ClinicalQualityMeasureSpec_131v5 measureSpec = null;

		/// <summary>
		/// lastId is passed by reference through every constructor and init call, so whatever they
		/// advance carries back to the caller, both on the first build and on each clone.
		/// </summary>
		public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
		{
			// The first check runs without the lock, so calls made after the build never wait on
			// it.
			if (!measureSpec_isInit)
			{
				lock (measureSpec_lockObj)
				{
					// Checked again inside the lock because another thread may have finished the
					// build while this one waited.
					if (!measureSpec_isInit)
					{
						measureSpec = new ClinicalQualityMeasureSpec_131v5();
						// If initLogic throws, the flag stays false and the next call starts the
						// build again.
						measureSpec.initLogic(ref lastId);
						// Set only after initLogic returns, so a thread that sees true never reads
						// a half-built tree.
						measureSpec_isInit = true;
					}
				}
			}
			// Every call, the first included, returns TemplateClone of the shared template rather
			// than the template itself.
			return measureSpec.TemplateClone(ref lastId);
		}

		/// <summary>
		/// Returns 5; initLogic2 casts it to double to fill version.
		/// </summary>
		protected override int getVersion()
		{
			return 5;
		}

		/// <summary>
		/// initLogic2 passes this embedded resource text to initFromSpecXml as its last step.
		/// </summary>
		protected override String getSpecXmlStr()
		{
			return Files1.Properties.Resources.CMS131v5_2;
		}

		/// <summary>
		/// Constant true for this version of the measure.
		/// </summary>
		public override bool ONC_Certified
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Builds the initial population, denominator, numerator, denominator exclusion and payer
		/// portions in that order. The denominator reuses the initial population node, so the
		/// initial population must be inserted first.
		/// </summary>
		public override void initLogic2(ref long lastId)
		{
			measureType = EnumTypes_CQM.MeasureType.Cqm;
			measure = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm131;
			version = (double)getVersion();
			//note : clone in load spec xml

			//initial pop patient spec -- need the _birthdateAtAge data to be retrieved early
			DataCondition dc_denominator;
			// The parent argument is null, so the initial population is a root portion and not the
			// child of another node.
			DataCondition dc_initialPopulation = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, ref lastId);
			// dataConditionList is kept in order by CompareCqmPortionType; the denominator later
			// finds this node with the same comparer.
			ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dc_initialPopulation, DataCondition.CompareCqmPortionType());
			dc_initialPopulation.logicalOperator = LogicalOperator.AND;
			// Under the MIPS standard this portion carries its own override value set OID; the
			// numerator, denominator and payer portions carry the same OID.
			dc_initialPopulation.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dc_initialPopulation.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			dc_initialPopulation.timePeriod = new TimePeriod(dc_initialPopulation, ref lastId);
			dc_initialPopulation.timePeriod.pivotDirection = PivotDirection.ReportingPeriod;
			dc_initialPopulation.timePeriod.type = Type.ForEachPivot;

			// Added as the first child, ahead of the diagnosis and encounter children.
			DataCondition _birthdateAtAge = new DataCondition(dc_initialPopulation, null, EnumTypes_CQM.DataType.BirthdayAtAge, ref lastId);
			ValneVo.Add<Logic>(ref dc_initialPopulation.subColl.list, _birthdateAtAge);
			_birthdateAtAge.logicalOperator = LogicalOperator.AND;
			_birthdateAtAge.ageTarget = new AgeTarget(_birthdateAtAge, ref lastId); ;

			// Both age targets hang under one AgeTarget and are joined by AND, so each must hold.
			// For example, age 17 fails this lower bound, age 80 fails the upper bound of 75, and
			// age 40 passes both.
			AgeTarget at = new AgeTarget(_birthdateAtAge.ageTarget, ref lastId);
			at.logicalOperator = LogicalOperator.AND;
			at.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
			at.yearValue = 18;
			at.timePeriod = new TimePeriod(at, ref lastId);
			at.timePeriod.pivotDirection = PivotDirection.ReportingPeriod;
			at.timePeriod.type = Type.ForEachPivot;

			ValneVo.Add<Logic>(ref _birthdateAtAge.ageTarget.subColl.list, at);

			// The variable at is reused for the upper bound. It is timed against the pivot start
			// rather than the whole reporting period.
			at = new AgeTarget(_birthdateAtAge.ageTarget, ref lastId);
			at.logicalOperator = LogicalOperator.AND;
			at.equalityOperator = EqualityOperator.LessThanOrEqualTo;
			at.yearValue = 75;
			at.timePeriod = new TimePeriod(at, ref lastId);
			at.logicalOperator = LogicalOperator.AND;
			at.timePeriod.pivotRange = PivotRange.AtPivot;
			at.timePeriod.pivotDirection = PivotDirection.OutsideOfPivot;
			at.timePeriod.targetPivot = TargetPivot.PivotStart;
			at.timePeriod.equalityOperator = EqualityOperator.EqualTo;
			at.timePeriod.type = Type.ForEachPivot;

			ValneVo.Add<Logic>(ref _birthdateAtAge.ageTarget.subColl.list, at);

			//initial pop diagnosis spec ii.a.1.a 
			DataCondition _Diagnosis_SexGenderIdentityAssigned = new DataCondition(this, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
			ValneVo.Add<Logic>(ref dc_initialPopulation.subColl.list, _Diagnosis_SexGenderIdentityAssigned);
			_Diagnosis_SexGenderIdentityAssigned.standardSplit = true;
			_Diagnosis_SexGenderIdentityAssigned.logicalOperator = LogicalOperator.AND;
			_Diagnosis_SexGenderIdentityAssigned.timePeriod = new TimePeriod(_Diagnosis_SexGenderIdentityAssigned, ref lastId);
			// OngoingDuringPivot means the diagnosis is matched as ongoing within each
			// reporting-period pivot, not just recorded inside it.
			_Diagnosis_SexGenderIdentityAssigned.timePeriod.pivotRange = PivotRange.OngoingDuringPivot;
			_Diagnosis_SexGenderIdentityAssigned.timePeriod.pivotDirection = PivotDirection.ReportingPeriod;
			_Diagnosis_SexGenderIdentityAssigned.timePeriod.type = Type.ForEachPivot;
			_Diagnosis_SexGenderIdentityAssigned.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive;
			_Diagnosis_SexGenderIdentityAssigned.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;

			DataCondition _Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_1_0 = new DataCondition(_Diagnosis_SexGenderIdentityAssigned, null, ref lastId);
			ValneVo.Add<Logic>(ref _Diagnosis_SexGenderIdentityAssigned.subColl.list, _Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_1_0);
			_Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_1_0.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
			_Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_1_0.logicalOperator = LogicalOperator.OR;

			// The MeaningfulUse branch loads its codes from SQLite by value-set OID.
			CodeRangeCollection _Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_1_0_CodeRanges = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.103.12.1001");
			_Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_1_0.CodeRangeColl = _Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_1_0_CodeRanges;

			DataCondition _Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_3_0 = new DataCondition(_Diagnosis_SexGenderIdentityAssigned, null, ref lastId);
			ValneVo.Add<Logic>(ref _Diagnosis_SexGenderIdentityAssigned.subColl.list, _Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_3_0);
			_Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_3_0.standard = EnumTypes_CQM.CqmStandard.MIPS;
			_Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_3_0.logicalOperator = LogicalOperator.OR;

			// The MIPS branch reads its codes from a CSV resource instead of SQLite.
			CodeRangeCollection _Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_3_0_CodeRanges = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.DiagnosisForDiabetes);
			_Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_3_0.CodeRangeColl = _Diagnosis_SexGenderIdentityAssigned_HL7_2_16_840_1_113883_6_3_0_CodeRanges;

			//initial pop spec ii.a.1.b encounter
			DataCondition _Encounter = new DataCondition(this, EnumTypes_CQM.DataType.Procedure, ref lastId);
			ValneVo.Add<Logic>(ref dc_initialPopulation.subColl.list, _Encounter);
			_Encounter.standardSplit = true;
			_Encounter.logicalOperator = LogicalOperator.AND;
			_Encounter.timePeriod = new TimePeriod(_Encounter, ref lastId);
			_Encounter.timePeriod.pivotDirection = PivotDirection.ReportingPeriod;
			_Encounter.timePeriod.type = Type.ForEachPivot;
			_Encounter.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
			_Encounter.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
			initLogic_initialPopulation_encounter_sub(_Encounter, ref lastId);

			// denominator spec ii.b
			dc_denominator = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Denominator, null, ref lastId);
			ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dc_denominator, DataCondition.CompareCqmPortionType());
			dc_denominator.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dc_denominator.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			dc_denominator.logicalOperator = LogicalOperator.AND;

			// A search key used only for the comparison; it is never added to any list.
			DataCondition ipdc = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, false, ref lastId);
			// The initial population inserted above is found here, so moving its creation after
			// this line would break the lookup.
			DataCondition fdc = ValneVo.SearchList_GetFirstMatching<DataCondition>(ipdc, dataConditionList, DataCondition.CompareCqmPortionType());
			//We will refrence fdc here, but it wont belong to this pathways data condition tree. Most of its usage in the logic is read only.
			//This allows us to have its measurement be relative to the Denominator rather than the parent ip dataCond.
			//This is necessary if the ip dataCond has a date range greater than one that we want our DENOM to fit into.
			fdc.parent = dc_denominator;
			// The same node object is now reachable both from dataConditionList and from the
			// denominator's children.
			ValneVo.Add<Logic>(ref dc_denominator.subColl.list, fdc);

			//num spec ii.c
			this.initLogic_numerator(ref lastId);

			//den excl spec ii.d
			this.initLogic_denominatorExclusion(ref lastId);

			//spec iii
			DataCondition _pcPayer = new DataCondition(this, EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer, EnumTypes_CQM.DataType.PatientCharacteristicPayer, ref lastId);
			ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, _pcPayer, DataCondition.CompareCqmPortionType());
			_pcPayer.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;
			_pcPayer.logicalOperator = LogicalOperator.AND;
			_pcPayer.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			_pcPayer.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			_pcPayer.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");

			// Clone data criteria defined by flat file
			initFromSpecXml(getSpecXmlStr());
		}


		/// <summary>
		/// Adds two OR children under the encounter node. The MeaningfulUse child has seven OR
		/// code-set conditions loaded from SQLite, one per value-set OID, so any one of them
		/// matches. The MIPS child takes its code set directly from a single CSV resource.
		/// </summary>
		protected virtual void initLogic_initialPopulation_encounter_sub(DataCondition parentDataCond, ref long lastId)
		{
			//note this logic section included as sub function to allow for easier inheritance override from higher versions
			DataCondition _encounter_MeaningfulUse = new DataCondition(parentDataCond, null, ref lastId);
			ValneVo.Add<Logic>(ref parentDataCond.subColl.list, _encounter_MeaningfulUse);
			_encounter_MeaningfulUse.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
			_encounter_MeaningfulUse.logicalOperator = LogicalOperator.OR;

			CodeRangeCollection InitialPopulation_CodeForEncounter_Diabetes_Office_Visit = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
			// _cond1 is reused for each code set. Every new node is constructed with
			// _encounter_MeaningfulUse as its parent and then added to that node's children.
			DataCondition _cond1 = new DataCondition(_encounter_MeaningfulUse, null, ref lastId);
			_cond1.logicalOperator = LogicalOperator.OR;
			_cond1.CodeRangeColl = InitialPopulation_CodeForEncounter_Diabetes_Office_Visit;
			ValneVo.Add<Logic>(ref _encounter_MeaningfulUse.subColl.list, _cond1);

			CodeRangeCollection InitialPopulation_CodeForEncounter_Preventive_Care_Services = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1048");
			_cond1 = new DataCondition(_encounter_MeaningfulUse, null, ref lastId);
			_cond1.logicalOperator = LogicalOperator.OR;
			_cond1.CodeRangeColl = InitialPopulation_CodeForEncounter_Preventive_Care_Services;
			ValneVo.Add<Logic>(ref _encounter_MeaningfulUse.subColl.list, _cond1);

			CodeRangeCollection InitialPopulation_CodeForEncounter_Home_Healthcare_Services_Encounter = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
			_cond1 = new DataCondition(_encounter_MeaningfulUse, null, ref lastId);
			_cond1.logicalOperator = LogicalOperator.OR;
			_cond1.CodeRangeColl = InitialPopulation_CodeForEncounter_Home_Healthcare_Services_Encounter;
			ValneVo.Add<Logic>(ref _encounter_MeaningfulUse.subColl.list, _cond1);

			CodeRangeCollection InitialPopulation_Code_Settings_Evaluation_Management = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
			_cond1 = new DataCondition(_encounter_MeaningfulUse, null, ref lastId);
			_cond1.logicalOperator = LogicalOperator.OR;
			_cond1.CodeRangeColl = InitialPopulation_Code_Settings_Evaluation_Management;
			ValneVo.Add<Logic>(ref _encounter_MeaningfulUse.subColl.list, _cond1);

			CodeRangeCollection InitialPopulation_Ophthalmology_Visits_Examination_of_Established_Patient = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
			_cond1 = new DataCondition(_encounter_MeaningfulUse, null, ref lastId);
			_cond1.logicalOperator = LogicalOperator.OR;
			_cond1.CodeRangeColl = InitialPopulation_Ophthalmology_Visits_Examination_of_Established_Patient;
			ValneVo.Add<Logic>(ref _encounter_MeaningfulUse.subColl.list, _cond1);

			CodeRangeCollection Ophthalmology_visits_diagnostic = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
			_cond1 = new DataCondition(_encounter_MeaningfulUse, null, ref lastId);
			_cond1.logicalOperator = LogicalOperator.OR;
			_cond1.CodeRangeColl = Ophthalmology_visits_diagnostic;
			ValneVo.Add<Logic>(ref _encounter_MeaningfulUse.subColl.list, _cond1);

			CodeRangeCollection Ophthalmology_visits_therapeutic_procedure = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");
			_cond1 = new DataCondition(_encounter_MeaningfulUse, null, ref lastId);
			_cond1.logicalOperator = LogicalOperator.OR;
			_cond1.CodeRangeColl = Ophthalmology_visits_therapeutic_procedure;
			ValneVo.Add<Logic>(ref _encounter_MeaningfulUse.subColl.list, _cond1);

			// The MIPS branch holds its codes directly, with no per-code-set children.
			DataCondition _encounter_MIPS = new DataCondition(parentDataCond, null, ref lastId);
			ValneVo.Add<Logic>(ref parentDataCond.subColl.list, _encounter_MIPS);
			_encounter_MIPS.standard = EnumTypes_CQM.CqmStandard.MIPS;
			_encounter_MIPS.logicalOperator = LogicalOperator.OR;

			CodeRangeCollection _CodeForEncounter_MIPS = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.EyeExamEncounter);
			_encounter_MIPS.CodeRangeColl = _CodeForEncounter_MIPS;
		}

		/// <summary>
		/// Builds the numerator with standardSplit and two branches, MeaningfulUse and MIPS. It
		/// inserts the numerator into dataConditionList in portion order and returns the node.
		/// </summary>
		protected override DataCondition initLogic_numerator(ref long lastId)
		{
			//num spec ii.c
			DataCondition dc_numerator = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, EnumTypes_CQM.DataType.RetinalOrDilatedEyeExam, ref lastId);
			ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dc_numerator, DataCondition.CompareCqmPortionType());
			dc_numerator.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dc_numerator.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			dc_numerator.standardSplit = true;
			dc_numerator.timePeriod = new TimePeriod(dc_numerator, ref lastId);

			//Retinal or Dilated Eye exam
			dc_numerator.entryType = EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
			dc_numerator.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;

			// The MeaningfulUse branch requires both _reason and _code (AND). Both load the same
			// value-set OID but use different time rules.
			DataCondition _retinal_or_DilatedEyeExam_MeaningfulUse_dataCondition = new DataCondition(dc_numerator, null, ref lastId);
			ValneVo.Add<Logic>(ref dc_numerator.subColl.list, _retinal_or_DilatedEyeExam_MeaningfulUse_dataCondition);
			_retinal_or_DilatedEyeExam_MeaningfulUse_dataCondition.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
			_retinal_or_DilatedEyeExam_MeaningfulUse_dataCondition.logicalOperator = LogicalOperator.AND;

			DataCondition _reason = new DataCondition(_retinal_or_DilatedEyeExam_MeaningfulUse_dataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref _retinal_or_DilatedEyeExam_MeaningfulUse_dataCondition.subColl.list, _reason);
			_reason.logicalOperator = LogicalOperator.AND;
			// This window is set 12 months from the pivot end with NotEqualTo, OutsideOfPivot and
			// AtPivot, unlike _code, which uses the plain reporting period.
			_reason.timePeriod = new TimePeriod(_reason, ref lastId);
			_reason.timePeriod.logicalOperator = LogicalOperator.AND;
			_reason.timePeriod.pivotRange = PivotRange.AtPivot;
			_reason.timePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			_reason.timePeriod.offset = 12;
			_reason.timePeriod.timeType = TimeType.Months;
			_reason.timePeriod.pivotDirection = PivotDirection.OutsideOfPivot;
			_reason.timePeriod.targetPivot = TargetPivot.PivotEnd;
			_reason.timePeriod.type = Type.ForEachPivot;

			_reason.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.115.12.1088");

			// codeMatch adds a second requirement: a code from a separate value set, matched
			// one-to-one by date and added to the target data wrap. Its time period repeats the
			// 12-month rule of _reason.
			_reason.codeMatch = new DataMatch(_reason, ref lastId);
			_reason.codeMatch.logicalOperator = LogicalOperator.AND;
			_reason.codeMatch.codeTrigger = new DataCondition(_reason.codeMatch, EnumTypes_CQM.DataType.RetinalOrDilatedEyeExamNegativeFinding, ref lastId);
			// entryType None on the trigger, while the numerator itself uses
			// PhysicalExamPerformed.
			_reason.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
			_reason.codeMatch.codeTrigger.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			_reason.codeMatch.codeTrigger.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			_reason.codeMatch.addMatchingToTargetDataWrap = true;
			_reason.codeMatch.oneToOneByDate = true;
			_reason.codeMatch.timePeriod = new TimePeriod(_reason.codeMatch, ref lastId);
			_reason.codeMatch.timePeriod.logicalOperator = LogicalOperator.AND;
			_reason.codeMatch.timePeriod.pivotRange = PivotRange.AtPivot;
			_reason.codeMatch.timePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			_reason.codeMatch.timePeriod.offset = 12;
			_reason.codeMatch.timePeriod.timeType = TimeType.Months;
			_reason.codeMatch.timePeriod.pivotDirection = PivotDirection.OutsideOfPivot;
			_reason.codeMatch.timePeriod.targetPivot = TargetPivot.PivotEnd;
			_reason.codeMatch.timePeriod.type = Type.ForEachPivot;
			_reason.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.195.12.1002");

			// The same code set as _reason, but limited to each reporting-period pivot.
			DataCondition _code = new DataCondition(_retinal_or_DilatedEyeExam_MeaningfulUse_dataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref _retinal_or_DilatedEyeExam_MeaningfulUse_dataCondition.subColl.list, _code);
			_code.logicalOperator = LogicalOperator.AND;
			_code.timePeriod = new TimePeriod(_code, ref lastId);
			_code.timePeriod.pivotDirection = PivotDirection.ReportingPeriod;
			_code.timePeriod.type = Type.ForEachPivot;
			_code.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.115.12.1088");

			// The MIPS branch requires a code in the reporting period AND either an exam-performed
			// or an exam-not-performed code from CSV resources.
			DataCondition _retinal_or_DilatedEyeExam_MIPS_dataCondition = new DataCondition(dc_numerator, null, ref lastId);
			ValneVo.Add<Logic>(ref dc_numerator.subColl.list, _retinal_or_DilatedEyeExam_MIPS_dataCondition);
			_retinal_or_DilatedEyeExam_MIPS_dataCondition.standard = EnumTypes_CQM.CqmStandard.MIPS;
			_retinal_or_DilatedEyeExam_MIPS_dataCondition.logicalOperator = LogicalOperator.AND;

			// The code set is loaded from the same OID as both MeaningfulUse children.
			DataCondition _retinal_or_DilatedEyeExam_MIPS_count_dataCondition = new DataCondition(_retinal_or_DilatedEyeExam_MIPS_dataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref _retinal_or_DilatedEyeExam_MIPS_dataCondition.subColl.list, _retinal_or_DilatedEyeExam_MIPS_count_dataCondition);
			_retinal_or_DilatedEyeExam_MIPS_count_dataCondition.logicalOperator = LogicalOperator.AND;
			_retinal_or_DilatedEyeExam_MIPS_count_dataCondition.timePeriod = new TimePeriod(_retinal_or_DilatedEyeExam_MIPS_count_dataCondition, ref lastId);
			_retinal_or_DilatedEyeExam_MIPS_count_dataCondition.timePeriod.logicalOperator = LogicalOperator.AND;
			_retinal_or_DilatedEyeExam_MIPS_count_dataCondition.timePeriod.pivotDirection = PivotDirection.ReportingPeriod;
			_retinal_or_DilatedEyeExam_MIPS_count_dataCondition.timePeriod.type = Type.ForEachPivot;
			_retinal_or_DilatedEyeExam_MIPS_count_dataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.115.12.1088");

			// The OR node lets either CSV code set satisfy this half of the MIPS AND.
			DataCondition _eyeExam_OR_noEyeExam_dataCondition = new DataCondition(_retinal_or_DilatedEyeExam_MIPS_dataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref _retinal_or_DilatedEyeExam_MIPS_dataCondition.subColl.list, _eyeExam_OR_noEyeExam_dataCondition);
			_eyeExam_OR_noEyeExam_dataCondition.standard = EnumTypes_CQM.CqmStandard.MIPS;
			_eyeExam_OR_noEyeExam_dataCondition.logicalOperator = LogicalOperator.OR;

			DataCondition _eyeExamPerformed_dataCondition = new DataCondition(_eyeExam_OR_noEyeExam_dataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref _eyeExam_OR_noEyeExam_dataCondition.subColl.list, _eyeExamPerformed_dataCondition);
			_eyeExamPerformed_dataCondition.logicalOperator = LogicalOperator.OR;

			CodeRangeCollection _EyeExamPerformed_CodeRanges = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.EyeExamPerformed);
			_eyeExamPerformed_dataCondition.CodeRangeColl = _EyeExamPerformed_CodeRanges;

			DataCondition _eyeExamNotPerformed_dataCondition = new DataCondition(_eyeExam_OR_noEyeExam_dataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref _eyeExam_OR_noEyeExam_dataCondition.subColl.list, _eyeExamNotPerformed_dataCondition);
			_eyeExamNotPerformed_dataCondition.logicalOperator = LogicalOperator.OR;

			CodeRangeCollection _EyeExamNotPerformed_Ranges = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.EyeExamNotPerformed);
			_eyeExamNotPerformed_dataCondition.CodeRangeColl = _EyeExamNotPerformed_Ranges;

			return dc_numerator;
		}

		/// <summary>
		/// Returns null without touching dataConditionList.
		/// </summary>
		protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
		{
			return null;
		}
	}
}
