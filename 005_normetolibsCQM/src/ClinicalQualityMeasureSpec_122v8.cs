/*
 * Defines version 8 of a clinical quality measure specification on top of version 7, keeping one
 * fully built template per process and handing each caller a clone. getMeasureSpec builds the
 * template once under a double-checked lock by calling initLogic, which is defined in a base
 * class, and then returns TemplateClone. lastId is passed by reference through every constructor
 * and clone call, so ids come from one counter owned by the caller. The version-specific overrides
 * supply the value set version, the version number 8, the spec XML resource, and a rebuilt
 * denominator-exclusion tree. That tree is a root DataCondition joined with AND over three
 * branches of DataCondition, AgeTarget, TimePeriod and DataMatch nodes, with code sets loaded by
 * OID through getCodeRangeCollFromSqlite.
 */
using PrineVex;
using System;
using normeto.opti.utilities;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Itenso.TimePeriod;
using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    using Type = PrineVex.EnumTypes.Type;
	/// <summary>
	/// Everything not overridden here, including initLogic and the other measure portions, is
	/// inherited from the version 7 class.
	/// </summary>
	public class ClinicalQualityMeasureSpec_122v8 : ClinicalQualityMeasureSpec_122v7
	{
		//------------------------------------------------------------
		//Static
		//------------------------------------------------------------
		#region "Singleton"

		private static bool measureSpec_isInit = false;

		/// <summary>
		/// Private lock object that serializes the one-time construction of the template in
		/// getMeasureSpec.
		/// </summary>
		private static readonly object measureSpec_lockObj = new object();

		/// <summary>
		/// The shared template. Callers never receive it directly; getMeasureSpec only ever returns
		/// clones of it.
		/// </summary>
		private static ClinicalQualityMeasureSpec_122v8 measureSpec = null;

		/// <summary>
		/// The return type is the base ClinicalQualityMeasureSpec, so callers work with any version
		/// through the same type. lastId is shared by reference with initLogic and TemplateClone,
		/// so any ids they assign are visible to the caller after the call.
		/// </summary>
		public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
		{
			if(!measureSpec_isInit)
			{
				lock(measureSpec_lockObj)
				{
					// Checked again inside the lock because another thread may have finished
					// construction while this one was waiting. Without this check the template
					// would be built a second time.
					if(!measureSpec_isInit)
					{
						measureSpec = new ClinicalQualityMeasureSpec_122v8();
						// initLogic runs before the flag is set, so a half-built template never
						// takes the fast path.
						measureSpec.initLogic(ref lastId);
						measureSpec_isInit = true;
					}
				}
			}

			// Every call, including the first, returns a fresh clone. A caller can then change its
			// copy without touching the template or other callers' copies.
			return measureSpec.TemplateClone(ref lastId);
		}
		#endregion


		//------------------------------------------------------------
		//Properties
		//------------------------------------------------------------
		#region "Properties"

		protected override ValueSet.Version getValueSetVersion()
		{
			// Value set lookups for this version are resolved against the v2020 set.
			return ValueSet.Version.v2020;
		}

		protected override int getVersion()
		{
			// Version number reported for this specification; the base class uses it through this
			// override.
			return 8;
		}

		protected override string getSpecXmlStr()
		{
			// The spec XML is read from the embedded resource named CMS122v8.
			return Files1.Properties.Resources.CMS122v8;
		}
		#endregion

		//------------------------------------------------------------
		//Initialization
		//------------------------------------------------------------
		protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
		{
			// Builds the denominator-exclusion tree and returns its root. The working variables
			// are reused: each new node overwrites the previous reference once that node has been
			// linked into its parent's subColl list.
			DataCondition logic = null;
			DataCondition dataCond = null;
			DataCondition dataCond_sub = null;
			DataCondition dataCond_sub2 = null;
			DataCondition dataCond_sub3 = null;
			DataCondition dataCond_sub4 = null;
			DataCondition dataCond_sub5 = null;
			TimePeriod timePeriod = null;
			AgeTarget ageTarget = null;
			DataMatch codeMatch = null;

			// The root is inserted into dataConditionList with the CompareCqmPortionType comparer.
			// Its position in the list therefore follows portion type, not the order in which the
			// portions are built.
			logic = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorExclusion, lastId: ref lastId);
			ValneVo.InsertIntoSortedList(ref dataConditionList, logic, DataCondition.CompareCqmPortionType());
			// AND at the root, over the three branches that are added below at logic.subColl.
			logic.logicalOperator = LogicalOperator.AND;
			logic.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			// Adds an override for the MIPS standard, keyed by its own OID, on the root only.
			logic.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			// Branch one: an encounter-performed condition with an age limit, its own timing, a
			// cumulative duration, and two code sets below it.
			dataCond = new DataCondition(logic, EnumTypes_CQM.DataType.Encounter, lastId: ref lastId);
			ValneVo.Add(ref logic.subColl.list, dataCond);
			dataCond.logicalOperator = LogicalOperator.AND;
			dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
			dataCond.ageTarget = new AgeTarget(dataCond, ref lastId);
			dataCond.ageTarget.logicalOperator = LogicalOperator.OR;
			// Age target of 65 or more. Its timing is an OR node holding two StartOfTo children,
			// only the first of which carries LessThanOrEqualTo.
			dataCond.ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
			dataCond.ageTarget.yearValue = 65;
			dataCond.ageTarget.timePeriod = new TimePeriod(dataCond.ageTarget, ref lastId);
			dataCond.ageTarget.timePeriod.logicalOperator = LogicalOperator.OR;
			timePeriod = new TimePeriod(dataCond.ageTarget.timePeriod, ref lastId);
			ValneVo.Add(ref dataCond.ageTarget.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicalOperator.AND;
			timePeriod.pivotRange = PivotRange.StartOfTo;
			timePeriod.pivotDirection = PivotDirection.AtOrAfter;
			timePeriod.equalityOperator = EqualityOperator.LessThanOrEqualTo;
			timePeriod.targetPivot = TargetPivot.Default;
			timePeriod.type = Type.Default;
			timePeriod = new TimePeriod(dataCond.ageTarget.timePeriod, ref lastId);
			ValneVo.Add(ref dataCond.ageTarget.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicalOperator.AND;
			timePeriod.pivotRange = PivotRange.StartOfTo;
			timePeriod.pivotDirection = PivotDirection.Default;
			timePeriod.targetPivot = TargetPivot.Default;
			timePeriod.type = Type.Default;
			dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);
			dataCond.timePeriod.pivotRange = PivotRange.EndOfTo;
			dataCond.timePeriod.pivotDirection = PivotDirection.Before;
			dataCond.timePeriod.type = Type.Default;
			// The constructor arguments are days, hours, minutes, seconds and milliseconds, so
			// this is 90 whole days.
			dataCond.cumulativeTime = new TimeSpan(90, 0, 0, 0, 0);

			// Two child conditions marked AND, each holding only a code set and no timing of its
			// own.
			dataCond_sub = new DataCondition(dataCond, lastId: ref lastId);
			ValneVo.Add(ref dataCond.subColl.list, dataCond_sub);
			dataCond_sub.logicalOperator = LogicalOperator.AND;
			dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");

			dataCond_sub = new DataCondition(dataCond, lastId: ref lastId);
			ValneVo.Add(ref dataCond.subColl.list, dataCond_sub);
			dataCond_sub.logicalOperator = LogicalOperator.AND;
			dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");

			// Branch two has no data type of its own. It combines an age test with two OR groups
			// of evidence.
			dataCond = new DataCondition(logic, lastId: ref lastId);
			ValneVo.Add(ref logic.subColl.list, dataCond);
			dataCond.logicalOperator = LogicalOperator.AND;
			dataCond.ageTarget = new AgeTarget(dataCond, ref lastId);
			dataCond.ageTarget.logicalOperator = LogicalOperator.OR;
			// The first age alternative is 65 or more, with the same two-part StartOfTo timing
			// used in branch one.
			ageTarget = new AgeTarget(dataCond.ageTarget, ref lastId);
			ValneVo.Add(ref dataCond.ageTarget.subColl.list, ageTarget);
			ageTarget.logicalOperator = LogicalOperator.OR;
			ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
			ageTarget.yearValue = 65;
			ageTarget.timePeriod = new TimePeriod(ageTarget, ref lastId);
			ageTarget.timePeriod.logicalOperator = LogicalOperator.OR;
			timePeriod = new TimePeriod(ageTarget.timePeriod, ref lastId);
			ValneVo.Add(ref ageTarget.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicalOperator.AND;
			timePeriod.pivotRange = PivotRange.StartOfTo;
			timePeriod.pivotDirection = PivotDirection.AtOrAfter;
			timePeriod.equalityOperator = EqualityOperator.LessThanOrEqualTo;
			timePeriod.targetPivot = TargetPivot.Default;
			timePeriod.type = Type.Default;
			timePeriod = new TimePeriod(ageTarget.timePeriod, ref lastId);
			ValneVo.Add(ref ageTarget.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicalOperator.AND;
			timePeriod.pivotRange = PivotRange.StartOfTo;
			timePeriod.pivotDirection = PivotDirection.Default;
			timePeriod.targetPivot = TargetPivot.Default;
			timePeriod.type = Type.Default;
			// The second age alternative is strictly greater than 80. Age 80 meets only the first
			// alternative, while age 81 meets both.
			ageTarget = new AgeTarget(dataCond.ageTarget, ref lastId);
			ValneVo.Add(ref dataCond.ageTarget.subColl.list, ageTarget);
			ageTarget.logicalOperator = LogicalOperator.OR;
			ageTarget.equalityOperator = EqualityOperator.GreaterThan;
			ageTarget.yearValue = 80;
			ageTarget.timePeriod = new TimePeriod(ageTarget, ref lastId);
			ageTarget.timePeriod.logicalOperator = LogicalOperator.OR;
			ageTarget.timePeriod.pivotRange = PivotRange.StartOfTo;
			ageTarget.timePeriod.pivotDirection = PivotDirection.Default;
			ageTarget.timePeriod.targetPivot = TargetPivot.Default;
			ageTarget.timePeriod.type = Type.Default;

			// First evidence group, marked OR, with five alternatives: device order, device
			// applied, diagnosis, encounter and symptom. Each has its own code set and a Before
			// timing.
			dataCond_sub = new DataCondition(dataCond, lastId: ref lastId);
			ValneVo.Add(ref dataCond.subColl.list, dataCond_sub);
			dataCond_sub.logicalOperator = LogicalOperator.OR;

			dataCond_sub2 = new DataCondition(dataCond_sub, DataType.DeviceOrder, ref lastId);
			ValneVo.Add(ref dataCond_sub.subColl.list, dataCond_sub2);
			dataCond_sub2.logicalOperator = LogicalOperator.AND;
			dataCond_sub2.entryType = QrdaCat1EntryType.DeviceOrder;
			// Device order and device applied use the same OID. Device order sets only
			// pivotDirection Before, while the others also set pivotRange EndOfTo.
			dataCond_sub2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.118.12.1300");
			dataCond_sub2.timePeriod = new TimePeriod(dataCond_sub2, ref lastId);
			dataCond_sub2.timePeriod.pivotDirection = PivotDirection.Before;
			dataCond_sub2.timePeriod.type = Type.Default;

			dataCond_sub2 = new DataCondition(dataCond_sub, DataType.DeviceApplied, ref lastId);
			ValneVo.Add(ref dataCond_sub.subColl.list, dataCond_sub2);
			dataCond_sub2.logicalOperator = LogicalOperator.AND;
			dataCond_sub2.entryType = QrdaCat1EntryType.DeviceApplied;
			dataCond_sub2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.118.12.1300");
			dataCond_sub2.timePeriod = new TimePeriod(dataCond_sub2, ref lastId);
			dataCond_sub2.timePeriod.pivotRange = PivotRange.EndOfTo;
			dataCond_sub2.timePeriod.pivotDirection = PivotDirection.Before;
			dataCond_sub2.timePeriod.type = Type.Default;

			dataCond_sub2 = new DataCondition(dataCond_sub, DataType.Diagnosis, ref lastId);
			ValneVo.Add(ref dataCond_sub.subColl.list, dataCond_sub2);
			dataCond_sub2.logicalOperator = LogicalOperator.AND;
			dataCond_sub2.entryType = QrdaCat1EntryType.DiagnosisActive;
			// Diagnosis and symptom entries set entrySubType to Value; the device and encounter
			// alternatives leave it unset.
			dataCond_sub2.entrySubType = QrdaCat1SubEntryType.Value;
			dataCond_sub2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.113.12.1074");
			dataCond_sub2.timePeriod = new TimePeriod(dataCond_sub2, ref lastId);
			dataCond_sub2.timePeriod.pivotRange = PivotRange.EndOfTo;
			dataCond_sub2.timePeriod.pivotDirection = PivotDirection.Before;
			dataCond_sub2.timePeriod.type = Type.Default;

			dataCond_sub2 = new DataCondition(dataCond_sub, DataType.Encounter, ref lastId);
			ValneVo.Add(ref dataCond_sub.subColl.list, dataCond_sub2);
			dataCond_sub2.logicalOperator = LogicalOperator.AND;
			dataCond_sub2.entryType = QrdaCat1EntryType.EncounterPerformed;
			dataCond_sub2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1088");
			dataCond_sub2.timePeriod = new TimePeriod(dataCond_sub2, ref lastId);
			dataCond_sub2.timePeriod.pivotRange = PivotRange.EndOfTo;
			dataCond_sub2.timePeriod.pivotDirection = PivotDirection.Before;
			dataCond_sub2.timePeriod.type = Type.Default;

			dataCond_sub2 = new DataCondition(dataCond_sub, DataType.Symptom, ref lastId);
			ValneVo.Add(ref dataCond_sub.subColl.list, dataCond_sub2);
			dataCond_sub2.logicalOperator = LogicalOperator.AND;
			dataCond_sub2.entryType = QrdaCat1EntryType.Symptom;
			dataCond_sub2.entrySubType = QrdaCat1SubEntryType.Value;
			dataCond_sub2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.113.12.1075");
			dataCond_sub2.timePeriod = new TimePeriod(dataCond_sub2, ref lastId);
			dataCond_sub2.timePeriod.pivotRange = PivotRange.EndOfTo;
			dataCond_sub2.timePeriod.pivotDirection = PivotDirection.Before;
			dataCond_sub2.timePeriod.type = Type.Default;

			// codeAnchor
			dataCond_sub = new DataCondition(dataCond, lastId: ref lastId);
			ValneVo.Add(ref dataCond.subColl.list, dataCond_sub);
			dataCond_sub.logicalOperator = LogicalOperator.OR;

			dataCond_sub2 = new DataCondition(dataCond_sub, lastId: ref lastId);
			ValneVo.Add(ref dataCond_sub.subColl.list, dataCond_sub2);
			dataCond_sub2.logicalOperator = LogicalOperator.AND;

			// EncounterPerformed
			dataCond_sub3 = new DataCondition(dataCond_sub2, DataType.Encounter, ref lastId);
			ValneVo.Add(ref dataCond_sub2.subColl.list, dataCond_sub3);
			dataCond_sub3.logicalOperator = LogicalOperator.OR;
			dataCond_sub3.entryType = QrdaCat1EntryType.EncounterPerformed;
			// At least two matching encounters are required for this group.
			dataCond_sub3.requiredMatchingCount = 2;
			// Encounter timing: StartOfTo and AtOrAfter with PivotStart, within 24 hours or less.
			// Each encounter's copy below reuses this period through TemplateClone.
			dataCond_sub3.timePeriod = new TimePeriod(dataCond_sub3, ref lastId);
			dataCond_sub3.timePeriod.logicalOperator = LogicalOperator.OR;
			dataCond_sub3.timePeriod.pivotRange = PivotRange.StartOfTo;
			dataCond_sub3.timePeriod.equalityOperator = EqualityOperator.LessThanOrEqualTo;
			dataCond_sub3.timePeriod.offset = 24;
			dataCond_sub3.timePeriod.timeType = TimeType.Hours;
			dataCond_sub3.timePeriod.pivotDirection = PivotDirection.AtOrAfter;
			dataCond_sub3.timePeriod.targetPivot = TargetPivot.PivotStart;
			dataCond_sub3.timePeriod.type = Type.Default;

			// add codeMatch for EncounterPerformed
			codeMatch = new DataMatch(dataCond_sub3, ref lastId);
			codeMatch.logicalOperator = LogicalOperator.OR;
			// addMatchingToTargetDataWrap is set to true on the template, so every clone made from
			// it carries the flag.
			codeMatch.addMatchingToTargetDataWrap = true;

			// The trigger is a diagnosis condition with entryType None and subtype Value. Its
			// timing is EndOfTo Before with type Or.
			codeMatch.codeTrigger = new DataCondition(dataCond_sub3.codeMatch, DataType.Diagnosis, ref lastId);
			codeMatch.codeTrigger.logicalOperator = LogicalOperator.OR;
			codeMatch.codeTrigger.entryType = QrdaCat1EntryType.None;
			codeMatch.codeTrigger.entrySubType = QrdaCat1SubEntryType.Value;
			codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.110.12.1082");
			codeMatch.codeTrigger.timePeriod = new TimePeriod(dataCond_sub3, ref lastId);
			codeMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.OR;
			codeMatch.codeTrigger.timePeriod.pivotRange = PivotRange.EndOfTo;
			codeMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.Before;
			codeMatch.codeTrigger.timePeriod.type = Type.Or;

			// Per-code-set pattern: create the encounter node, copy it, attach a cloned code
			// match, then point the trigger's period at the copy.
			dataCond_sub4 = new DataCondition(dataCond_sub3, DataType.Encounter, ref lastId);
			ValneVo.Add(ref dataCond_sub3.subColl.list, dataCond_sub4);
			dataCond_sub4.logicalOperator = LogicalOperator.AND;
			dataCond_sub4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1087");
			// The copy is taken with no parent and before the code match below is attached, so the
			// copy does not carry that match.
			dataCond_sub5 = (DataCondition)dataCond_sub4.TemplateClone((Logic)null, ref lastId);
			dataCond_sub4.codeMatch = (DataMatch)codeMatch.TemplateClone(dataCond_sub4, ref lastId);
			// The copy must be set on the trigger's period first, because the next two statements
			// reach it through timePeriod.dataCond.
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond = dataCond_sub5;
			// The copy is reparented to the DataMatch's own timePeriod, not to the trigger's
			// period.
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond.parent = dataCond_sub4.codeMatch.timePeriod;
			// The copy receives its own clone of the 24-hour encounter timing, with the copy as
			// its owner.
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)dataCond_sub3.timePeriod.TemplateClone(dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);

			// The same pattern repeats for the next three code sets. Each clone draws fresh ids
			// from lastId, so none of the copies share nodes.
			dataCond_sub4 = new DataCondition(dataCond_sub3, DataType.Encounter, ref lastId);
			ValneVo.Add(ref dataCond_sub3.subColl.list, dataCond_sub4);
			dataCond_sub4.logicalOperator = LogicalOperator.AND;
			dataCond_sub4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1086");
			dataCond_sub5 = (DataCondition)dataCond_sub4.TemplateClone((Logic)null, ref lastId);
			dataCond_sub4.codeMatch = (DataMatch)codeMatch.TemplateClone(dataCond_sub4, ref lastId);
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond = dataCond_sub5;
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond.parent = dataCond_sub4.codeMatch.timePeriod;
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)dataCond_sub3.timePeriod.TemplateClone(dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);

			dataCond_sub4 = new DataCondition(dataCond_sub3, DataType.Encounter, ref lastId);
			ValneVo.Add(ref dataCond_sub3.subColl.list, dataCond_sub4);
			dataCond_sub4.logicalOperator = LogicalOperator.AND;
			dataCond_sub4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1085");
			dataCond_sub5 = (DataCondition)dataCond_sub4.TemplateClone((Logic)null, ref lastId);
			dataCond_sub4.codeMatch = (DataMatch)codeMatch.TemplateClone(dataCond_sub4, ref lastId);
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond = dataCond_sub5;
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond.parent = dataCond_sub4.codeMatch.timePeriod;
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)dataCond_sub3.timePeriod.TemplateClone(dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);

			dataCond_sub4 = new DataCondition(dataCond_sub3, DataType.Encounter, ref lastId);
			ValneVo.Add(ref dataCond_sub3.subColl.list, dataCond_sub4);
			dataCond_sub4.logicalOperator = LogicalOperator.AND;
			dataCond_sub4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1084");
			dataCond_sub5 = (DataCondition)dataCond_sub4.TemplateClone((Logic)null, ref lastId);
			dataCond_sub4.codeMatch = (DataMatch)codeMatch.TemplateClone(dataCond_sub4, ref lastId);
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond = dataCond_sub5;
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond.parent = dataCond_sub4.codeMatch.timePeriod;
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)dataCond_sub3.timePeriod.TemplateClone(dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);

			// Second encounter sub-group: one code set, the same 24-hour timing, and no
			// requiredMatchingCount set.
			dataCond_sub2 = new DataCondition(dataCond_sub, lastId: ref lastId);
			ValneVo.Add(ref dataCond_sub.subColl.list, dataCond_sub2);
			dataCond_sub2.logicalOperator = LogicalOperator.AND;

			dataCond_sub3 = new DataCondition(dataCond_sub2, DataType.Encounter, ref lastId);
			ValneVo.Add(ref dataCond_sub2.subColl.list, dataCond_sub3);
			dataCond_sub3.logicalOperator = LogicalOperator.OR;
			dataCond_sub3.entryType = QrdaCat1EntryType.EncounterPerformed;
			dataCond_sub3.timePeriod = new TimePeriod(dataCond_sub3, ref lastId);
			dataCond_sub3.timePeriod.logicalOperator = LogicalOperator.OR;
			dataCond_sub3.timePeriod.pivotRange = PivotRange.StartOfTo;
			dataCond_sub3.timePeriod.equalityOperator = EqualityOperator.LessThanOrEqualTo;
			dataCond_sub3.timePeriod.offset = 24;
			dataCond_sub3.timePeriod.timeType = TimeType.Hours;
			dataCond_sub3.timePeriod.pivotDirection = PivotDirection.AtOrAfter;
			dataCond_sub3.timePeriod.targetPivot = TargetPivot.PivotStart;
			dataCond_sub3.timePeriod.type = Type.Default;

			// add codeMatch for EncounterPerformed
			codeMatch = new DataMatch(dataCond_sub3, ref lastId);
			codeMatch.logicalOperator = LogicalOperator.OR;
			codeMatch.addMatchingToTargetDataWrap = true;
			codeMatch.codeTrigger = new DataCondition(dataCond_sub3.codeMatch, DataType.Diagnosis, ref lastId);
			codeMatch.codeTrigger.logicalOperator = LogicalOperator.OR;
			codeMatch.codeTrigger.entryType = QrdaCat1EntryType.None;
			codeMatch.codeTrigger.entrySubType = QrdaCat1SubEntryType.Value;
			codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.110.12.1082");
			codeMatch.codeTrigger.timePeriod = new TimePeriod(dataCond_sub3, ref lastId);
			codeMatch.codeTrigger.timePeriod.logicalOperator = LogicalOperator.OR;
			codeMatch.codeTrigger.timePeriod.pivotRange = PivotRange.EndOfTo;
			codeMatch.codeTrigger.timePeriod.pivotDirection = PivotDirection.Before;
			codeMatch.codeTrigger.timePeriod.type = Type.Or;

			dataCond_sub4 = new DataCondition(dataCond_sub3, DataType.Encounter, ref lastId);
			ValneVo.Add(ref dataCond_sub3.subColl.list, dataCond_sub4);
			dataCond_sub4.logicalOperator = LogicalOperator.AND;
			dataCond_sub4.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1083");
			dataCond_sub5 = (DataCondition)dataCond_sub4.TemplateClone((Logic)null, ref lastId);
			dataCond_sub4.codeMatch = (DataMatch)codeMatch.TemplateClone(dataCond_sub4, ref lastId);
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond = dataCond_sub5;
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond.parent = dataCond_sub4.codeMatch.timePeriod;
			dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)dataCond_sub3.timePeriod.TemplateClone(dataCond_sub4.codeMatch.codeTrigger.timePeriod.dataCond, ref lastId);

			// Medication sub-group: matches either of the two listed data types, with the QRDA
			// entry type fixed to MedicationActive.
			dataCond_sub2 = new DataCondition(dataCond_sub, lastId: ref lastId);
			ValneVo.Add(ref dataCond_sub.subColl.list, dataCond_sub2);
			dataCond_sub2.logicalOperator = LogicalOperator.AND;
			dataCond_sub2.dataTypeArr = new DataType[] { DataType.MedicationActive, DataType.MedicationOrder };
			dataCond_sub2.entryType = QrdaCat1EntryType.MedicationActive;
			dataCond_sub2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.196.12.1510");
			dataCond_sub2.timePeriod = new TimePeriod(dataCond_sub2, ref lastId);
			// Two AND periods under one timePeriod: Before within 12 hours or less, and a plain
			// Before with no offset.
			timePeriod = new TimePeriod(dataCond_sub2.timePeriod, ref lastId);
			ValneVo.Add(ref dataCond_sub2.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicalOperator.AND;
			timePeriod.pivotRange = PivotRange.EndOfTo;
			timePeriod.pivotDirection = PivotDirection.Before;
			timePeriod.equalityOperator = EqualityOperator.LessThanOrEqualTo;
			timePeriod.offset = 12;
			timePeriod.timeType = TimeType.Hours;
			timePeriod.targetPivot = TargetPivot.Default;
			timePeriod.type = Type.Default;
			timePeriod = new TimePeriod(dataCond_sub2.timePeriod, ref lastId);
			ValneVo.Add(ref dataCond_sub2.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicalOperator.AND;
			timePeriod.pivotRange = PivotRange.EndOfTo;
			timePeriod.pivotDirection = PivotDirection.Before;
			timePeriod.type = Type.Default;

			// Branch three puts the EndOfTo Before timing on the parent. Its two intervention
			// children have no timePeriod of their own.
			dataCond = new DataCondition(logic, lastId: ref lastId);
			ValneVo.Add(ref logic.subColl.list, dataCond);
			dataCond.logicalOperator = LogicalOperator.AND;
			dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);
			dataCond.timePeriod.pivotRange = PivotRange.EndOfTo;
			dataCond.timePeriod.pivotDirection = PivotDirection.Before;
			dataCond.timePeriod.type = Type.Default;

			dataCond_sub = new DataCondition(dataCond, DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref dataCond.subColl.list, dataCond_sub);
			dataCond_sub.logicalOperator = LogicalOperator.AND;
			dataCond_sub.entryType = QrdaCat1EntryType.InterventionOrder;
			dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.353");

			dataCond_sub = new DataCondition(dataCond, DataType.InterventionPerformed, ref lastId);
			ValneVo.Add(ref dataCond.subColl.list, dataCond_sub);
			dataCond_sub.logicalOperator = LogicalOperator.AND;
			// The performed intervention is written with the ProcedurePerformed entry type, while
			// its data type stays InterventionPerformed.
			dataCond_sub.entryType = QrdaCat1EntryType.ProcedurePerformed;
			dataCond_sub.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1002");

			// The returned root is the same object already placed in dataConditionList, so both
			// references point to one tree.
			return logic;
		}
	}
}
