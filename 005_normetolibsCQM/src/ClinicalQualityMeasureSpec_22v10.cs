/*
 * Builds the numerator logic for version 10 of a blood-pressure follow-up quality measure as a
 * tree of DataCondition, DataMatch, TimePeriod and ValueCondition nodes, extending the version 9
 * spec. getMeasureSpec builds and initializes one shared instance on first use and gives every
 * caller the result of TemplateClone on it. initLogic_numerator joins five branches, one per
 * blood-pressure reading category. Each branch pairs a reading builder, which sets systolic and
 * diastolic thresholds against a qualifying encounter, with a DataMatch whose trigger adds
 * rescreen, intervention, referral, lab/ECG or medication orders, dated against a fresh copy of
 * the reading. A second family of builders sets boolValueTarget false to describe the same orders
 * as not done; encounterWithOrderForHypertensionFollowUpDeclinedByPatient uses that family. Every
 * builder takes a parent and a ref lastId, creates new nodes on each call, and returns its subtree
 * root for the caller to attach and tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PrineVex;


using normeto;
using normeto.libs;
using normeto.opti;
using normeto.libs.CQM;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
	/// <summary>
	/// Version 10 spec: it replaces the hooks overridden here and otherwise keeps the version 9
	/// behaviour. The reading builders are virtual, so a subclass can change one set of thresholds
	/// without copying the branch builders that call them.
	/// </summary>
	public class ClinicalQualityMeasureSpec_22v10 : ClinicalQualityMeasureSpec_22v9
	{
		/// <summary>
		/// Set to true only after initLogic has returned. From then on, every call skips both the
		/// lock and the build.
		/// </summary>
		private static bool									measureSpec_isInit		= false;
		/// <summary>
		/// Guards the one-time build. It is private and static, so within this class only
		/// getMeasureSpec locks on it.
		/// </summary>
		private static readonly object						measureSpec_lockObj		= new object();
		/// <summary>
		/// The single template instance. getMeasureSpec never returns it directly; it returns only
		/// what TemplateClone produces from it.
		/// </summary>
		private static ClinicalQualityMeasureSpec_22v10		measureSpec				= null;

		/// <summary>
		/// The new modifier hides the version 9 static factory, so calls through this class get the
		/// v10 tree. The first caller pays for construction: double-checked locking creates the
		/// instance and runs initLogic with that caller's lastId. Every call, the first included,
		/// then returns TemplateClone(ref lastId). Example: two threads arrive together and both
		/// see false. One builds while the other waits at the lock; the second then re-checks, sees
		/// true and goes straight to cloning.
		/// </summary>
		public static new ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
		{
			// Fast path: once the flag is set, a call goes straight to cloning without taking the
			// lock.
			if (!measureSpec_isInit)
			{
				lock (measureSpec_lockObj)
				{
					// Second check inside the lock, so a thread that waited while another built
					// the instance does not build and initialize it a second time.
					if (!measureSpec_isInit)
					{
						// The field is assigned before initLogic runs, but the flag stays false
						// until initLogic returns, so the unlocked fast path is not taken in
						// between.
						measureSpec = new ClinicalQualityMeasureSpec_22v10();
						// initLogic runs once, with the first caller's counter. The ids created
						// while building the template therefore advance that caller's lastId;
						// later callers' counters reach only TemplateClone.
						measureSpec.initLogic(ref lastId);
						measureSpec_isInit = true;
					}
				}
			}

			// Every call returns the result of TemplateClone rather than measureSpec itself.
			// lastId is passed by ref, so whatever the clone does to the counter carries back to
			// the caller.
			return measureSpec.TemplateClone(ref lastId);
		}

		/// <summary>
		/// Reports v2021 as this spec's value set version, overriding the version 9 answer.
		/// </summary>
		protected override ValueSet.Version getValueSetVersion()
		{
			return ValueSet.Version.v2021;
		}

		/// <summary>
		/// Version number of this spec: 10, matching the class suffix.
		/// </summary>
		protected override int getVersion()
		{
			return 10;
		}

		/// <summary>
		/// Supplies the embedded CMS22v10 resource string as this spec's XML text, in place of what
		/// the version 9 class returns.
		/// </summary>
		protected override	string	getSpecXmlStr(									)
		{
			return	Files1.Properties.Resources.CMS22v10;
		}

		/// <summary>
		/// Builds the numerator root, registers it in dataConditionList and hangs five alternative
		/// branches beneath it. The branches cover a normal reading, an elevated reading of
		/// 120-129/&lt;80, a first hypertensive reading of &gt;=130 or &gt;=80, a second
		/// hypertensive reading of 130-139 or 80-89, and a second hypertensive reading of &gt;=140
		/// or &gt;=90. The branch builders return detached subtrees. This method adds each one to
		/// numeratorDc.subColl.list and only then tags it OR.
		/// </summary>
		protected override DataCondition initLogic_numerator(ref long lastId)
		{
			DataCondition numeratorDc	= null;
			DataCondition tmpDc			= null;

			// 1. Control high blood pressure
			numeratorDc								= new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, null, ref lastId);
            // Inserted through the CompareCqmPortionType comparer rather than appended, so
            // dataConditionList keeps the order that comparer defines among the portion roots.
            ValneVo.InsertIntoSortedList(ref dataConditionList, numeratorDc, DataCondition.CompareCqmPortionType());

            // The MIPS standard override attaches one value set OID to the root. The same OID
            // literal is repeated on each branch root and on several order nodes further down, so
            // changing it means editing every occurrence in this file.
            numeratorDc.standOverrideValueSetColl	= new StandardOverrideCollection<StandardOverrideValueSet>();
			numeratorDc.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			// The root is tagged AND while each of the five branches under it is tagged OR,
			// following the AND/OR labels the file uses for combined and alternative conditions.
			numeratorDc.logicalOperator				= EnumTypes.LogicalOperator.AND;

			// 1.1. Encounter with First Normal Blood Pressure Reading
			tmpDc									= encounterWithNormalBloodPressureReading(numeratorDc, ref lastId);
			// subColl.list is passed by ref, so ValneVo.Add can replace the list reference stored
			// on the node itself, not just a local copy of it.
			ValneVo.Add(ref numeratorDc.subColl.list, tmpDc);
			// The OR is set after the builder returns and replaces whatever tag the builder left
			// on its own root. The four builders in this file already set OR there.
			tmpDc.logicalOperator					= EnumTypes.LogicalOperator.OR;

			// 1.2. Encounter with Elevated Blood Pressure Reading: SBP between 120-129 and DBP less than 80 and intervention
			tmpDc									= encounterWithElevatedBloodPressureReadingSbp120To129AndDbpLessThan80AndIntervention(numeratorDc, ref lastId);
            ValneVo.Add(ref numeratorDc.subColl.list, tmpDc);
            tmpDc.logicalOperator					= EnumTypes.LogicalOperator.OR;

			// 1.3. Encounter with First Hypertensive Reading: SBP greater than or equal to 130 OR DBP greater than or equal to 80 and intervention
			tmpDc									= encounterWithFirstHypertensiveReadingSbpGreaterThanOrEqualTo130OrDbpGreaterThanOrEqualTo80AndIntervention(numeratorDc, ref lastId);
            ValneVo.Add(ref numeratorDc.subColl.list, tmpDc);
            tmpDc.logicalOperator					= EnumTypes.LogicalOperator.OR;

			// 1.4 Encounter with Second Hypertensive Reading: SBP between 130-139 or DBP between 80-89 with
			// first reading of OrderForHypertensionFollowUp and second reading Laboratory test ordered or diagnostic study,
			// PLUS first reading of OrderForHypertensionFollowUp and second reading Intervention Order for non-pharmacological.
			tmpDc									= encounterWithSecondHypertensiveReadingSbp130To139OrDbp80To89AndIntervention(numeratorDc, ref lastId);
            ValneVo.Add(ref numeratorDc.subColl.list, tmpDc);
            tmpDc.logicalOperator					= EnumTypes.LogicalOperator.OR;
			
			// 1.5 Encounter with Second Hypertensive Reading: SBP greater than or equal to 140 OR DBP greater than or equal to 90
			tmpDc									= encounterWithSecondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90AndIntervention(numeratorDc, ref lastId);
            ValneVo.Add(ref numeratorDc.subColl.list, tmpDc);
            tmpDc.logicalOperator					= EnumTypes.LogicalOperator.OR;

			return numeratorDc;
		}

		/// <summary>
		/// Elevated-reading branch: an OR root with the MIPS override and two alternatives. In the
		/// first, an elevated reading is matched to a 2-6 month rescreen order, which is in turn
		/// matched to a non-pharmacological intervention order. In the second, an elevated reading
		/// is matched to a referral order. Every follow-up link gets a TimePeriod whose dataCond is
		/// a freshly built copy of the node it is dated against.
		/// </summary>
		protected virtual DataCondition encounterWithElevatedBloodPressureReadingSbp120To129AndDbpLessThan80AndIntervention(object parent, ref long lastId)
		{
			// The branch root is parented directly to the numerator root that was passed in. The
			// null second argument leaves it with no data type, as with every grouping node in
			// this file.
			DataCondition		numeratorDc				= new DataCondition(parent, null, ref lastId);
			numeratorDc.logicalOperator					= EnumTypes.LogicalOperator.OR;
			numeratorDc.standOverrideValueSetColl		= new StandardOverrideCollection<StandardOverrideValueSet>();
			numeratorDc.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			//			Reading is associated with target Order for Intervention with intervention order
			DataCondition	tmpDc						= new DataCondition(numeratorDc, null, ref lastId);
			ValneVo.Add(ref numeratorDc.subColl.list, tmpDc);
			tmpDc.logicalOperator						= EnumTypes.LogicalOperator.OR;

			//				First Follow-up High Blood Pressure Reading
			DataCondition	tmpDc2						= null;
			DataCondition	tmpDc3						= null;
			DataCondition	tmpDc4						= null;
			DataCondition	tmpDc5						= null;
			// The reading builder returns the qualifying encounter node itself, so tmpDc2 is the
			// encounter, and the rescreen match below is attached to that encounter.
			tmpDc2										= encounterWithElevatedBloodPressureReadingSbp120To129AndDbpLessThan80(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.logicalOperator						= EnumTypes.LogicalOperator.AND;

			//				Follow-up with rescreen in 2-6 months
			tmpDc2.codeMatch							= new DataMatch(tmpDc2, ref lastId);
			tmpDc2.codeMatch.logicalOperator			= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.addMatchingToTargetDataWrap= true;
			tmpDc2.codeMatch.codeTrigger				= followUpWithRescreenIn2To6Months(tmpDc2.codeMatch, ref lastId);
			// tmpDc3 is the rescreen order node returned by followUpWithRescreenIn2To6Months,
			// which has OR children for the two follow-up codes.
			tmpDc3										= tmpDc2.codeMatch.codeTrigger;
			tmpDc3.logicalOperator						= EnumTypes.LogicalOperator.AND;
			// Follow-up window pattern used for every order link in this file: pivotRange Before,
			// pivotDirection EndsAt, type BothTypes, targetPivot Diag and targetPivot_dayOf true.
			// Its dataCond is a new copy of the node the order is dated against, here the elevated
			// reading.
			tmpDc3.timePeriod							= new TimePeriod(tmpDc3, ref lastId);
			tmpDc3.timePeriod.logicalOperator			= EnumTypes.LogicalOperator.AND;
			tmpDc3.timePeriod.pivotRange				= EnumTypes.PivotRange.Before;
			tmpDc3.timePeriod.pivotDirection			= EnumTypes.PivotDirection.EndsAt;
			tmpDc3.timePeriod.targetPivot_dayOf			= true;
			tmpDc3.timePeriod.targetPivot				= EnumTypes.TargetPivot.Diag;
			tmpDc3.timePeriod.type						= EnumTypes.Type.BothTypes;																	
			tmpDc3.timePeriod.dataCond					= encounterWithElevatedBloodPressureReadingSbp120To129AndDbpLessThan80(tmpDc3.timePeriod, ref lastId);
			// tmpDc4 is only another name for the rescreen order, so the intervention match below
			// is hung on the same node as the window above.
			tmpDc4										= tmpDc3;																													

			//					Non-pharmacological interventions
			tmpDc4.codeMatch							= new DataMatch(tmpDc4, ref lastId);
			tmpDc4.codeMatch.logicalOperator			= EnumTypes.LogicalOperator.AND;
			tmpDc4.codeMatch.addMatchingToTargetDataWrap= true;
			// The non-pharmacological order set becomes the trigger on the rescreen node, which
			// chains the links as reading, then rescreen order, then intervention order.
			tmpDc4.codeMatch.codeTrigger				= nonPharmacologicalInterventions(tmpDc4.codeMatch, ref lastId);
			tmpDc5										= tmpDc4.codeMatch.codeTrigger;
			tmpDc5.logicalOperator						= EnumTypes.LogicalOperator.AND;
			tmpDc5.timePeriod							= new TimePeriod(tmpDc4, ref lastId);
			tmpDc5.timePeriod.logicalOperator			= EnumTypes.LogicalOperator.AND;
			tmpDc5.timePeriod.pivotRange				= EnumTypes.PivotRange.Before;
			tmpDc5.timePeriod.pivotDirection			= EnumTypes.PivotDirection.EndsAt;
			tmpDc5.timePeriod.targetPivot_dayOf			= true;
			tmpDc5.timePeriod.targetPivot				= EnumTypes.TargetPivot.Diag;
			tmpDc5.timePeriod.type						= EnumTypes.Type.BothTypes;																	
			// The intervention's window targets a fresh rescreen order built by the same helper,
			// not the tmpDc3 node above.
			tmpDc5.timePeriod.dataCond					= followUpWithRescreenIn2To6Months(tmpDc5.timePeriod, ref lastId);

			//		Encounter occurs with an OrderForHypertensionFollowUp.  Intervention found in mpi data set with a date between
			//			Encounter occurs with an OrderForHypertensionFollowUp and result indicating repeat need in 2-6 months
			tmpDc										= new DataCondition(numeratorDc, null, ref lastId);
			ValneVo.Add(ref numeratorDc.subColl.list, tmpDc);
			tmpDc.logicalOperator						= EnumTypes.LogicalOperator.OR;

			//				First Follow-up High Blood Pressure Reading
			tmpDc2										= encounterWithElevatedBloodPressureReadingSbp120To129AndDbpLessThan80(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.logicalOperator						= EnumTypes.LogicalOperator.AND;

			//				Follow-up Encounter with a referral for two consecutive elevated BPs.
			tmpDc2.codeMatch							= new DataMatch(tmpDc2, ref lastId);
			tmpDc2.codeMatch.logicalOperator			= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.addMatchingToTargetDataWrap= true;
			// The referral builder returns an InterventionOrder node that already carries its own
			// Reason match. Only the operator and the time window are added here.
			tmpDc2.codeMatch.codeTrigger				= referralToAlternateOrPrimaryHealthcareProfessionalForHypertensiveReading(tmpDc2.codeMatch, ref lastId);
			tmpDc2.codeMatch.codeTrigger.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.codeTrigger.timePeriod		= new TimePeriod(tmpDc2.codeMatch.codeTrigger, ref lastId);
			tmpDc2.codeMatch.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.codeTrigger.timePeriod.pivotRange		= EnumTypes.PivotRange.Before;
			tmpDc2.codeMatch.codeTrigger.timePeriod.pivotDirection	= EnumTypes.PivotDirection.EndsAt;
			tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf= true;
			tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot		= EnumTypes.TargetPivot.Diag;
			tmpDc2.codeMatch.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;																	
			// The referral is dated against yet another fresh elevated-reading subtree, built with
			// the window as its parent.
			tmpDc2.codeMatch.codeTrigger.timePeriod.dataCond		= encounterWithElevatedBloodPressureReadingSbp120To129AndDbpLessThan80(tmpDc2.codeMatch.codeTrigger.timePeriod, ref lastId);

			return numeratorDc;
		}

		/// <summary>
		/// First hypertensive branch: an OR root with the MIPS override and a single alternative. A
		/// first hypertensive reading is matched to an untyped trigger that supplies only the time
		/// window. The intervention-or-referral subtree is then added to that trigger's subColl.
		/// </summary>
		protected virtual DataCondition encounterWithFirstHypertensiveReadingSbpGreaterThanOrEqualTo130OrDbpGreaterThanOrEqualTo80AndIntervention(object parent, ref long lastId)
		{
			DataCondition		numeratorDc				= new DataCondition(parent, null, ref lastId);
			numeratorDc.logicalOperator					= EnumTypes.LogicalOperator.OR;
			numeratorDc.standOverrideValueSetColl		= new StandardOverrideCollection<StandardOverrideValueSet>();
			numeratorDc.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			//			Reading is associated with target Intervention Order with a plan
			DataCondition	tmpDc					= new DataCondition(numeratorDc, null, ref lastId);
			ValneVo.Add(ref numeratorDc.subColl.list, tmpDc);
			tmpDc.logicalOperator					= EnumTypes.LogicalOperator.OR;

			//				First SBP GTE 130 and first DBP GTE 80 reading
			DataCondition	tmpDc2					= encounterWithFirstHypertensiveReadingSbpGreaterThanOrEqualTo130OrDbpGreaterThanOrEqualTo80(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.logicalOperator					= EnumTypes.LogicalOperator.AND;

			//				Follow-up for two hypertensive readings
			tmpDc2.codeMatch						= new DataMatch(tmpDc2, ref lastId);
			tmpDc2.codeMatch.logicalOperator		= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.addMatchingToTargetDataWrap= true;
			// Unlike the elevated branch, the trigger is an empty DataCondition with no data type.
			// The orders live in its subColl, added at the end of the method, while the trigger
			// itself contributes only the time window.
			tmpDc2.codeMatch.codeTrigger			= new DataCondition(tmpDc2.codeMatch, null, ref lastId);
			tmpDc2.codeMatch.codeTrigger.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.codeTrigger.timePeriod		= new TimePeriod(tmpDc2.codeMatch.codeTrigger, ref lastId);
			tmpDc2.codeMatch.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.codeTrigger.timePeriod.pivotRange		= EnumTypes.PivotRange.Before;
			tmpDc2.codeMatch.codeTrigger.timePeriod.pivotDirection	= EnumTypes.PivotDirection.EndsAt;
			tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf= true;
			tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot		= EnumTypes.TargetPivot.Diag;
			tmpDc2.codeMatch.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;																	
			// The window's target is a fresh first-hypertensive reading subtree, which brings its
			// own excludeCond, parented to the window.
			tmpDc2.codeMatch.codeTrigger.timePeriod.dataCond		= encounterWithFirstHypertensiveReadingSbpGreaterThanOrEqualTo130OrDbpGreaterThanOrEqualTo80(tmpDc2.codeMatch.codeTrigger.timePeriod, ref lastId);

			//			Encounter with OrderForHypertensionFollowUp, Intervention Order for Non-pharmacological to be 
			//			Occur after encounter, but before clinician intervention documented with lifestyle change counseling, or 
			//			referral to other hypertensive healthcare professional or primary care physician occurring after encounter
			//			but before clinician intervention.
			DataCondition	tmpDc3					= firstHypertensiveReadingInterventionsOrReferralToAlternateProfessional(tmpDc2.codeMatch.codeTrigger, ref lastId);
			ValneVo.Add(ref tmpDc2.codeMatch.codeTrigger.subColl.list, tmpDc3);
			tmpDc3.logicalOperator					= EnumTypes.LogicalOperator.AND;

			return numeratorDc;
		}

		/// <summary>
		/// Branch for a second reading of 130-139 or 80-89: an OR root with the MIPS override and
		/// two alternatives, both shaped as an empty trigger with a window against a fresh reading
		/// copy. In the first, the trigger holds a rescreen, lab/ECG and non-pharmacological chain.
		/// In the second, it holds a referral order.
		/// </summary>
		protected virtual DataCondition encounterWithSecondHypertensiveReadingSbp130To139OrDbp80To89AndIntervention(object parent, ref long lastId)
		{
			DataCondition		numeratorDc				= new DataCondition(parent, null, ref lastId);
			numeratorDc.logicalOperator					= EnumTypes.LogicalOperator.OR;
			numeratorDc.standOverrideValueSetColl		= new StandardOverrideCollection<StandardOverrideValueSet>();
			numeratorDc.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			//			Reading is associated with target Intervention Order with a plan
			DataCondition	tmpDc					= new DataCondition(numeratorDc, null, ref lastId);
			ValneVo.Add(ref numeratorDc.subColl.list, tmpDc);
			tmpDc.logicalOperator					= EnumTypes.LogicalOperator.OR;

			//				Second SBP between 130 and 139 and second DBP between 80-89
			DataCondition	tmpDc2					= encounterWithSecondHypertensiveReadingSbp130To139OrDbp80To89(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.logicalOperator					= EnumTypes.LogicalOperator.AND;

			//				Followed by two hypertensive readings and subsequent laboratory and diagnostic intervention
			tmpDc2.codeMatch						= new DataMatch(tmpDc2, ref lastId);
			tmpDc2.codeMatch.logicalOperator		= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.addMatchingToTargetDataWrap= true;
			// The untyped trigger holds only the window; the interventions are added to its
			// subColl a few steps below.
			tmpDc2.codeMatch.codeTrigger			= new DataCondition(tmpDc2.codeMatch, null, ref lastId);
			tmpDc2.codeMatch.codeTrigger.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.codeTrigger.timePeriod		= new TimePeriod(tmpDc2.codeMatch.codeTrigger, ref lastId);
			tmpDc2.codeMatch.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.codeTrigger.timePeriod.pivotRange		= EnumTypes.PivotRange.Before;
			tmpDc2.codeMatch.codeTrigger.timePeriod.pivotDirection	= EnumTypes.PivotDirection.EndsAt;
			tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf= true;
			tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot		= EnumTypes.TargetPivot.Diag;
			tmpDc2.codeMatch.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;																	
			tmpDc2.codeMatch.codeTrigger.timePeriod.dataCond		= encounterWithSecondHypertensiveReadingSbp130To139OrDbp80To89(tmpDc2.codeMatch.codeTrigger.timePeriod, ref lastId);

			//			Encounter with OrderForHypertensionFollowUp, Intervention: lab test, diagnostic study ordered
			DataCondition	tmpDc3					= encounterWithSecondHypertensiveReadingSbp130To139OrDbp80To89Interventions(tmpDc2.codeMatch.codeTrigger, ref lastId);
			ValneVo.Add(ref tmpDc2.codeMatch.codeTrigger.subColl.list, tmpDc3);
			tmpDc3.logicalOperator					= EnumTypes.LogicalOperator.AND;

			//		Encounter with OrderForHypertensionFollowUp and 
			//		SBP between 130 and 139 or a DBP between 80-89.
			//		Second SBP between 130 and 139 and second DBP between 80-89
			tmpDc									= new DataCondition(numeratorDc, null, ref lastId);
			ValneVo.Add(ref numeratorDc.subColl.list, tmpDc);
			tmpDc.logicalOperator					= EnumTypes.LogicalOperator.OR;

			//				Second SBP between 130 and 139 and second DBP between 80-89
			tmpDc2									= encounterWithSecondHypertensiveReadingSbp130To139OrDbp80To89(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.logicalOperator					= EnumTypes.LogicalOperator.AND;

			//				Followed by two hypertensive readings and Intervention Order for lifestyle change document/referral to alt healthcare
			tmpDc2.codeMatch						= new DataMatch(tmpDc2, ref lastId);
			tmpDc2.codeMatch.logicalOperator		= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.addMatchingToTargetDataWrap= true;
			tmpDc2.codeMatch.codeTrigger			= new DataCondition(tmpDc2.codeMatch, null, ref lastId);
			tmpDc2.codeMatch.codeTrigger.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.codeTrigger.timePeriod		= new TimePeriod(tmpDc2.codeMatch.codeTrigger, ref lastId);
			tmpDc2.codeMatch.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.codeTrigger.timePeriod.pivotRange		= EnumTypes.PivotRange.Before;
			tmpDc2.codeMatch.codeTrigger.timePeriod.pivotDirection	= EnumTypes.PivotDirection.EndsAt;
			tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf= true;
			tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot		= EnumTypes.TargetPivot.Diag;
			tmpDc2.codeMatch.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;																	
			tmpDc2.codeMatch.codeTrigger.timePeriod.dataCond		= encounterWithSecondHypertensiveReadingSbp130To139OrDbp80To89(tmpDc2.codeMatch.codeTrigger.timePeriod, ref lastId);

			//			Encounter with OrderForHypertensionFollowUp, Intervention Order for referral to alt healthcare and is associated with second reading
			tmpDc3									= referralToAlternateOrPrimaryHealthcareProfessionalForHypertensiveReading(tmpDc2.codeMatch.codeTrigger, ref lastId);
			ValneVo.Add(ref tmpDc2.codeMatch.codeTrigger.subColl.list, tmpDc3);
			tmpDc3.logicalOperator					= EnumTypes.LogicalOperator.AND;

			return numeratorDc;
		}

		/// <summary>
		/// Branch for a second reading of &gt;=140 or &gt;=90. It has the same two-alternative
		/// shape as the 130-139 branch. The first alternative's orders come from
		/// secondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90Interventions,
		/// a chain of intervention, lab/ECG and medication orders. The second alternative is a
		/// referral.
		/// </summary>
		protected virtual DataCondition encounterWithSecondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90AndIntervention(object parent, ref long lastId)
		{
			DataCondition		numeratorDc				= new DataCondition(parent, null, ref lastId);
			numeratorDc.logicalOperator					= EnumTypes.LogicalOperator.OR;
			numeratorDc.standOverrideValueSetColl		= new StandardOverrideCollection<StandardOverrideValueSet>();
			numeratorDc.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			//			Encounter with OrderForHypertensionFollowUp, lab test, diagnostic study ordered for Second SBP GTE 140 or Second DBP GTE 90
			DataCondition	tmpDc					= new DataCondition(numeratorDc, null, ref lastId);
			ValneVo.Add(ref numeratorDc.subColl.list, tmpDc);
			tmpDc.logicalOperator					= EnumTypes.LogicalOperator.OR;

			// The >=140/>=90 reading builder returns the encounter node with the prior-reading
			// window already on it.
			DataCondition	tmpDc2					= encounterWithSecondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.logicalOperator					= EnumTypes.LogicalOperator.AND;

			tmpDc2.codeMatch						= new DataMatch(tmpDc2, ref lastId);
			tmpDc2.codeMatch.logicalOperator		= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.addMatchingToTargetDataWrap= true;
			tmpDc2.codeMatch.codeTrigger			= new DataCondition(tmpDc2.codeMatch, null, ref lastId);
			tmpDc2.codeMatch.codeTrigger.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.codeTrigger.timePeriod		= new TimePeriod(tmpDc2.codeMatch.codeTrigger, ref lastId);
			tmpDc2.codeMatch.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.codeTrigger.timePeriod.pivotRange		= EnumTypes.PivotRange.Before;
			tmpDc2.codeMatch.codeTrigger.timePeriod.pivotDirection	= EnumTypes.PivotDirection.EndsAt;
			tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf= true;
			tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot		= EnumTypes.TargetPivot.Diag;
			tmpDc2.codeMatch.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;																	
			tmpDc2.codeMatch.codeTrigger.timePeriod.dataCond		= encounterWithSecondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90(tmpDc2.codeMatch.codeTrigger.timePeriod, ref lastId);

			// The chained intervention subtree is added under the untyped trigger and tagged AND,
			// like the orders in the other branches.
			DataCondition	tmpDc3					= secondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90Interventions(tmpDc2.codeMatch.codeTrigger, ref lastId);
			ValneVo.Add(ref tmpDc2.codeMatch.codeTrigger.subColl.list, tmpDc3);
			tmpDc3.logicalOperator					= EnumTypes.LogicalOperator.AND;

			//		Encounter with OrderForHypertensionFollowUp, Intervention: Referral to other clinician
			tmpDc									= new DataCondition(numeratorDc, null, ref lastId);
			ValneVo.Add(ref numeratorDc.subColl.list, tmpDc);
			tmpDc.logicalOperator					= EnumTypes.LogicalOperator.OR;

			tmpDc2									= encounterWithSecondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.logicalOperator					= EnumTypes.LogicalOperator.AND;

			tmpDc2.codeMatch						= new DataMatch(tmpDc2, ref lastId);
			tmpDc2.codeMatch.logicalOperator		= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.addMatchingToTargetDataWrap= true;
			tmpDc2.codeMatch.codeTrigger			= new DataCondition(tmpDc2.codeMatch, null, ref lastId);
			tmpDc2.codeMatch.codeTrigger.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.codeTrigger.timePeriod		= new TimePeriod(tmpDc2.codeMatch.codeTrigger, ref lastId);
			tmpDc2.codeMatch.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc2.codeMatch.codeTrigger.timePeriod.pivotRange		= EnumTypes.PivotRange.Before;
			tmpDc2.codeMatch.codeTrigger.timePeriod.pivotDirection	= EnumTypes.PivotDirection.EndsAt;
			tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf = true;
			tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot		= EnumTypes.TargetPivot.Diag;
			tmpDc2.codeMatch.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;																	
			tmpDc2.codeMatch.codeTrigger.timePeriod.dataCond		= encounterWithSecondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90(tmpDc2.codeMatch.codeTrigger.timePeriod, ref lastId);

			tmpDc3									= referralToAlternateOrPrimaryHealthcareProfessionalForHypertensiveReading(tmpDc2.codeMatch.codeTrigger, ref lastId);
			ValneVo.Add(ref tmpDc2.codeMatch.codeTrigger.subColl.list, tmpDc3);
			tmpDc3.logicalOperator					= EnumTypes.LogicalOperator.AND;

			return numeratorDc;
		}

		/// <summary>
		/// Returns the qualifying encounter node with a match whose trigger holds two
		/// PhysicalExamPerformed readings tagged AND: systolic in 120-129 and diastolic from 1 up
		/// to but not including 80. Each reading also carries a window against a fresh qualifying
		/// encounter and an Occurrance.Before marker. Example: 125/78 passes both ranges, 125/80
		/// fails the diastolic LessThan 80 test, and 130/70 fails the systolic upper bound of 129.
		/// </summary>
		protected virtual DataCondition encounterWithElevatedBloodPressureReadingSbp120To129AndDbpLessThan80(object parent, ref long lastId)
		{
			int					systolicBpGte							= 120;
			int					systolicBpLte							= 129;
			// The diastolic lower bound is GreaterThanOrEqualTo 1, so a diastolic value of 0 fails
			// the range even though it is below 80.
			int					diastolicBpGte							= 1;
			int					diastolicBpLt							= 80;

			//	(SBP GTE 120 and SBP LTE 129*) and DBP less than 80
			DataCondition		tmpDc									= null;
			DataCondition		tmpDc2									= null;
			TimePeriod			tmpTimePeriodDc							= null;
			ValueCondition		tmpValueCondition						= null;
			ValueCondition		tmpValueCondition2						= null;

			//			Qualifying Encounter During
			{
				// The qualifying encounter builder supplies the root node. Everything else in this
				// method hangs off that node's codeMatch.
				tmpDc													= qualifyingEncounterDuringMeasurementPeriod(parent, ref lastId);
				tmpDc.logicalOperator									= EnumTypes.LogicalOperator.OR;

				// The BP readings attach through this match. Its trigger is an untyped AND node
				// whose subColl holds the systolic and diastolic readings.
				tmpDc.codeMatch											= new DataMatch(tmpDc, ref lastId);
				tmpDc.codeMatch.logicalOperator							= EnumTypes.LogicalOperator.AND;
				tmpDc.codeMatch.addMatchingToTargetDataWrap				= true;
				tmpDc.codeMatch.codeTrigger								= new DataCondition(tmpDc.codeMatch, null, ref lastId);
				tmpDc.codeMatch.codeTrigger.logicalOperator				= EnumTypes.LogicalOperator.AND;

				//1.					SBP GTE 120
				{
					// Each reading is a typed DataCondition in the trigger's subColl. Its value
					// range lives in a ValueCondition whose two children carry the bounds.
					tmpDc2												= new DataCondition(tmpDc.codeMatch.codeTrigger, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId);
					ValneVo.Add(ref tmpDc.codeMatch.codeTrigger.subColl.list, tmpDc2);
					tmpDc2.logicalOperator								= EnumTypes.LogicalOperator.AND;
					tmpDc2.entryType									= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

					//		Prior to the Qualifying Encounter During end date
					{
						// Reading windows use Before, EndsAt and BothTypes against a fresh
						// qualifying encounter. Unlike the follow-up windows, they set neither
						// targetPivot nor targetPivot_dayOf.
						tmpTimePeriodDc									= new TimePeriod(tmpDc2, ref lastId);
						ValneVo.Add(ref tmpDc2.logicList, tmpTimePeriodDc);
						tmpTimePeriodDc.logicalOperator					= EnumTypes.LogicalOperator.AND;
						tmpTimePeriodDc.pivotRange						= EnumTypes.PivotRange.Before;
						tmpTimePeriodDc.pivotDirection					= EnumTypes.PivotDirection.EndsAt;
						tmpTimePeriodDc.type							= EnumTypes.Type.BothTypes;
						tmpTimePeriodDc.dataCond						= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
					}

					// The Occurrance.Before enum value goes into the same logicList as the
					// TimePeriod and the ValueCondition, so logicList holds mixed entry kinds in
					// this order: window, marker, range.
					ValneVo.Add(ref tmpDc2.logicList, EnumTypes.Occurrance.Before);

					//			AND	SBP in targeted systolic range
					{
						tmpValueCondition								= new ValueCondition(tmpDc2, ref lastId);
						ValneVo.Add(ref tmpDc2.logicList, tmpValueCondition);
						tmpValueCondition.logicalOperator				= EnumTypes.LogicalOperator.AND;

						//				Lower bound
						tmpValueCondition2								= new ValueCondition(tmpValueCondition, ref lastId);
						ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
						tmpValueCondition2.logicalOperator				= EnumTypes.LogicalOperator.AND;
						tmpValueCondition2.equalityOperator				= EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
						// Both systolic bounds are inclusive: 120 and 129 pass, while 119 and 130
						// fail.
						tmpValueCondition2.targetValue					= systolicBpGte;

						//				Upper bound
						tmpValueCondition2								= new ValueCondition(tmpValueCondition, ref lastId);
						ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
						tmpValueCondition2.logicalOperator				= EnumTypes.LogicalOperator.AND;
						tmpValueCondition2.equalityOperator				= EnumTypes.EqualityOperator.LessThanOrEqualTo;
						tmpValueCondition2.targetValue					= systolicBpLte;
					}
				}

				//2.					DBP LT
				{
					// The diastolic reading is a sibling of the systolic one in the same AND
					// trigger, and it has its own window and its own range.
					tmpDc2												= new DataCondition(tmpDc.codeMatch.codeTrigger, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId);
					ValneVo.Add(ref tmpDc.codeMatch.codeTrigger.subColl.list, tmpDc2);
					tmpDc2.logicalOperator								= EnumTypes.LogicalOperator.AND;
					tmpDc2.entryType									= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

					//		Prior to the Qualifying Encounter During end date
					{
						tmpTimePeriodDc									= new TimePeriod(tmpDc2, ref lastId);
						ValneVo.Add(ref tmpDc2.logicList, tmpTimePeriodDc);
						tmpTimePeriodDc.logicalOperator					= EnumTypes.LogicalOperator.AND;
						tmpTimePeriodDc.pivotRange						= EnumTypes.PivotRange.Before;
						tmpTimePeriodDc.pivotDirection					= EnumTypes.PivotDirection.EndsAt;
						tmpTimePeriodDc.type							= EnumTypes.Type.BothTypes;
						tmpTimePeriodDc.dataCond						= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
					}

					ValneVo.Add(ref tmpDc2.logicList, EnumTypes.Occurrance.Before);

					//			AND	DBP in targeted diastolic range
					{
						tmpValueCondition								= new ValueCondition(tmpDc2, ref lastId);
						ValneVo.Add(ref tmpDc2.logicList, tmpValueCondition);
						tmpValueCondition.logicalOperator				= EnumTypes.LogicalOperator.AND;

						//				Lower bound
						tmpValueCondition2								= new ValueCondition(tmpValueCondition, ref lastId);
						ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
						tmpValueCondition2.logicalOperator				= EnumTypes.LogicalOperator.AND;
						tmpValueCondition2.equalityOperator				= EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
						tmpValueCondition2.targetValue					= diastolicBpGte;

						//				Upper bound
						tmpValueCondition2								= new ValueCondition(tmpValueCondition, ref lastId);
						ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
						tmpValueCondition2.logicalOperator				= EnumTypes.LogicalOperator.AND;
						tmpValueCondition2.equalityOperator				= EnumTypes.EqualityOperator.LessThan;
						// The upper bound is LessThan, not LessThanOrEqualTo, so 80 itself falls
						// outside the range and 79 is the highest passing diastolic value.
						tmpValueCondition2.targetValue					= diastolicBpLt;
					}
				}
			}

			// Returns the encounter node, not the trigger, so callers that assign codeMatch again
			// work on this same encounter node.
			return tmpDc;
		}

		/// <summary>
		/// Builds an InterventionOrder node with two OR children, each holding one SNOMEDCT code:
		/// the 2-3 month and the 4-6 month follow-up finding. Its own operator is AND, and several
		/// callers overwrite it after the call.
		/// </summary>
		protected virtual DataCondition followUpWithRescreenIn2To6Months(object parent, ref long lastId)
		{
			DataCondition		rescreenDcDc			= null;
			DataCondition		tmpDc					= null;

			rescreenDcDc								= new DataCondition(parent, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			rescreenDcDc.entryType						= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			rescreenDcDc.logicalOperator				= EnumTypes.LogicalOperator.AND;

			// Each code gets its own child node rather than both codes sharing one
			// CodeRangeCollection, which keeps them as separate OR alternatives.
			tmpDc										= new DataCondition(rescreenDcDc, null, ref lastId);
			ValneVo.Add(ref rescreenDcDc.subColl.list, tmpDc);
			tmpDc.logicalOperator						= EnumTypes.LogicalOperator.OR;
            // These codes are built inline rather than read with getCodeRangeCollFromSqlite. The
            // same literals appear again in the declined-order builders further down, so all
            // copies have to be edited together.
            tmpDc.CodeRangeColl							= new CodeRangeCollection(new List<CodeRange>() { new CodeRange(new Code("183624006", "Follow-up 2-3 months (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", null)) });

			tmpDc										= new DataCondition(rescreenDcDc, null, ref lastId);
			ValneVo.Add(ref rescreenDcDc.subColl.list, tmpDc);
			tmpDc.logicalOperator						= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl							= new CodeRangeCollection(new List<CodeRange>() { new CodeRange(new Code("183625007", "Follow-up 4-6 months (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", null)) });

			return rescreenDcDc;
		}

		/// <summary>
		/// Returns an InterventionOrder node with five OR children, each filled from a value set
		/// OID by getCodeRangeCollFromSqlite. nonPharmacologicalInterventionNotOrdered repeats the
		/// same five OIDs in the same order with boolValueTarget false, so the two lists have to be
		/// kept in step.
		/// </summary>
		protected virtual DataCondition nonPharmacologicalInterventions(object parent, ref long lastId)
		{
			DataCondition		interventionOrderDc		= null;
			DataCondition		tmpDc					= null;

			// The root carries the data type and entry type; its children carry only codes, so a
			// child matches through the root's InterventionOrder type.
			interventionOrderDc							= new DataCondition(parent, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			interventionOrderDc.entryType				= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			interventionOrderDc.logicalOperator			= EnumTypes.LogicalOperator.AND;

			//	Intervention, Order: Brief Behavioral intervention to promote lifestyle supporting BP control
			tmpDc										= new DataCondition(interventionOrderDc, null, ref lastId);
            ValneVo.Add(ref interventionOrderDc.subColl.list, tmpDc);
            tmpDc.logicalOperator						= EnumTypes.LogicalOperator.OR;
            // getCodeRangeCollFromSqlite is called once per child on every build, so each call to
            // this builder performs five lookups.
            tmpDc.CodeRangeColl							= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1581");

			//	Intervention, Order: Intensive Behavioral therapy for cardiovascular disease
			tmpDc										= new DataCondition(interventionOrderDc, null, ref lastId);
			ValneVo.Add(ref interventionOrderDc.subColl.list, tmpDc);
			tmpDc.logicalOperator						= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl							= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1510");

			//	Intervention, Order: Dyslipidemia referral for lifestyle change
			tmpDc										= new DataCondition(interventionOrderDc, null, ref lastId);
			ValneVo.Add(ref interventionOrderDc.subColl.list, tmpDc);
			tmpDc.logicalOperator						= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl							= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1515");

			//	Intervention, Order Individual smoking behavior and exposure reduction
			tmpDc										= new DataCondition(interventionOrderDc, null, ref lastId);
			ValneVo.Add(ref interventionOrderDc.subColl.list, tmpDc);
			tmpDc.logicalOperator						= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl							= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1518");

			//	Intervention, Order: Lifestyle change management
			tmpDc										= new DataCondition(interventionOrderDc, null, ref lastId);
			ValneVo.Add(ref interventionOrderDc.subColl.list, tmpDc);
			tmpDc.logicalOperator						= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl							= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1583");

			return interventionOrderDc;
		}

		/// <summary>
		/// Returns an InterventionOrder node with one coded child for the referral value set. That
		/// child holds a DataMatch whose trigger is a Reason node coded from a second value set.
		/// matchDataWrapId is set true on this match and on the reason-not-ordered matches, but not
		/// on the follow-up matches that rely on time windows.
		/// </summary>
		protected virtual DataCondition referralToAlternateOrPrimaryHealthcareProfessionalForHypertensiveReading(object parent, ref long lastId)
		{
			DataCondition		interventionOrderDc		= null;
			DataCondition		tmpDc1					= null;
			DataCondition		tmpDc2					= null;
			DataMatch			tmpDataMatch			= null;

			//Intervention, Order: Referral for comanagement with primary care physician
			//Intervention, Order: Referral to another healthcare professional for management of hypertension
			interventionOrderDc							= new DataCondition(parent, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			interventionOrderDc.entryType				= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			interventionOrderDc.logicalOperator			= EnumTypes.LogicalOperator.AND;

			// The single coded child holds the referral value set. The comment above names two
			// referral kinds, and both are covered by this one lookup.
			tmpDc1										= new DataCondition(interventionOrderDc, null, ref lastId);
			ValneVo.Add(ref interventionOrderDc.subColl.list, tmpDc1);
			tmpDc1.logicalOperator						= EnumTypes.LogicalOperator.OR;
            tmpDc1.CodeRangeColl						= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1580");

			//Reason with Hypertension is associated with Intervention Order for Referral for comanagement with primary care physician
			//	or Intervention Order: Referral to another healthcare professional for management of hypertension
			tmpDataMatch								= new DataMatch(tmpDc1, ref lastId);
			// Added to logicList instead of being assigned to codeMatch, which stays unset on this
			// child, so callers can still set codeMatch on the returned root.
			ValneVo.Add(ref tmpDc1.logicList, tmpDataMatch);
			tmpDataMatch.logicalOperator				= EnumTypes.LogicalOperator.AND;
			tmpDataMatch.matchDataWrapId				= true;
			tmpDataMatch.addMatchingToTargetDataWrap	= true;
			// The Reason node has a data type but no entryType; its code comes from its OR child
			// below.
			tmpDataMatch.codeTrigger					= new DataCondition(tmpDataMatch, EnumTypes_CQM.DataType.Reason, ref lastId);
			tmpDataMatch.codeTrigger.logicalOperator	= EnumTypes.LogicalOperator.AND;
			tmpDc2										= new DataCondition(tmpDataMatch.codeTrigger, null, ref lastId);
			ValneVo.Add(ref tmpDataMatch.codeTrigger.subColl.list, tmpDc2);
			tmpDc2.logicalOperator						= EnumTypes.LogicalOperator.OR;
            tmpDc2.CodeRangeColl						= getCodeRangeCollFromSqlite("2.16.840.1.113762.1.4.1047.514");

			return interventionOrderDc;
		}

		/// <summary>
		/// Returns a qualifying encounter with an excludeCond and a match whose trigger holds two
		/// OR groups. Group 1 needs a systolic reading of at least 130 plus any diastolic reading.
		/// Group 2 needs any systolic reading plus a diastolic reading of at least 80. Example:
		/// 132/70 satisfies group 1, 118/84 satisfies group 2, and 125/78 satisfies neither.
		/// </summary>
		protected virtual DataCondition encounterWithFirstHypertensiveReadingSbpGreaterThanOrEqualTo130OrDbpGreaterThanOrEqualTo80(object parent, ref long lastId)
		{
			// Two thresholds only: 130 for the systolic lower bound in group 1 and 80 for the
			// diastolic lower bound in group 2. Neither group has an upper bound.
			int					systolicBpGte							= 130;
			int					diastolicBpGte							= 80;

			//	SBP GTE 130 or DBP GTE 80
			DataCondition		tmpDc									= null;
			DataCondition		tmpDc2									= null;
			DataCondition		tmpDc3									= null;
			TimePeriod			tmpTimePeriodDc							= null;
			ValueCondition		tmpValueCondition						= null;
			ValueCondition		tmpValueCondition2						= null;

			//			Qualifying Encounter During 
			{
				tmpDc													= qualifyingEncounterDuringMeasurementPeriod(parent, ref lastId);
				tmpDc.logicalOperator									= EnumTypes.LogicalOperator.OR;

				//			Without Hypertensive Reading in the year prior
				{
					// excludeCond receives its own freshly built subtree, parented to this
					// encounter and built with the same 130 and 80 thresholds.
					tmpDc.excludeCond									= encounterWithHypertensiveReadingWithinYearPrior(tmpDc, ref lastId);
				}

				// The match is set after excludeCond, and both live on the same encounter node in
				// separate fields.
				tmpDc.codeMatch											= new DataMatch(tmpDc, ref lastId);
				tmpDc.codeMatch.logicalOperator							= EnumTypes.LogicalOperator.AND;
				tmpDc.codeMatch.addMatchingToTargetDataWrap				= true;
				tmpDc.codeMatch.codeTrigger								= new DataCondition(tmpDc.codeMatch, null, ref lastId);
				tmpDc.codeMatch.codeTrigger.logicalOperator				= EnumTypes.LogicalOperator.AND;

				//1.					SBP GTE 130
				{
					// Untyped grouping node: its two reading children are tagged AND with each
					// other, and the group itself is tagged OR against the second group.
					tmpDc2												= new DataCondition(tmpDc.codeMatch.codeTrigger, null, ref lastId);
					ValneVo.Add(ref tmpDc.codeMatch.codeTrigger.subColl.list, tmpDc2);
					tmpDc2.logicalOperator								= EnumTypes.LogicalOperator.OR;

					//			AND Systolic blood pressure GTE 130
					{
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.AND;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);

						//			AND	SBP in targeted systolic range
						{
							tmpValueCondition							= new ValueCondition(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpValueCondition);
							tmpValueCondition.logicalOperator			= EnumTypes.LogicalOperator.AND;

							//				Lower bound
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
							tmpValueCondition2.targetValue				= systolicBpGte;
						}
					}

					//			AND Diastolic blood pressure reading
					{
						// This diastolic entry has a window and a Before marker but no
						// ValueCondition, so only a dated diastolic reading is needed, whatever
						// its value.
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.AND;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);
					}
				}

				//2.					DBP GTE 80
				{
					// Mirror of group 1: here the systolic reading has no value range and the
					// diastolic reading carries the >= 80 bound.
					tmpDc2												= new DataCondition(tmpDc.codeMatch.codeTrigger, null, ref lastId);
					ValneVo.Add(ref tmpDc.codeMatch.codeTrigger.subColl.list, tmpDc2);
					tmpDc2.logicalOperator								= EnumTypes.LogicalOperator.OR;

					//			AND Systolic blood pressure reading
					{
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.AND;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);
					}

					//			AND Diastolic blood pressure GTE 80
					{
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.AND;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);

						//			AND	DBP in targeted diastolic range
						{
							tmpValueCondition							= new ValueCondition(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpValueCondition);
							tmpValueCondition.logicalOperator			= EnumTypes.LogicalOperator.AND;

							//				Lower bound
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
							// 80 passes this bound and 79 fails it; a systolic of any value
							// completes the group.
							tmpValueCondition2.targetValue				= diastolicBpGte;
						}
					}
				}
			}

			return tmpDc;
		}

		/// <summary>
		/// Has the same encounter-and-two-groups shape as the first hypertensive builder, with
		/// different value tests. Group 1 pairs a systolic reading EqualTo 0 with a diastolic
		/// reading of at least 80. Group 2 pairs a systolic reading of at least 130 with a
		/// diastolic reading EqualTo 0. Example: 0/85 satisfies group 1 and 135/0 satisfies group
		/// 2, while 135/85 satisfies neither, because each group needs 0 on the other reading. It
		/// serves as excludeCond and as a prior-reading window target.
		/// </summary>
		protected virtual DataCondition encounterWithHypertensiveReadingWithinYearPrior(object parent, ref long lastId)
		{
			int					systolicBpGte							= 130;
			int					diastolicBpGte							= 80;

			//	DBP GTE 80 or SBP GTE 130
			DataCondition		tmpDc									= null;
			DataCondition		tmpDc2									= null;
			DataCondition		tmpDc3									= null;
			TimePeriod			tmpTimePeriodDc							= null;
			ValueCondition		tmpValueCondition						= null;
			ValueCondition		tmpValueCondition2						= null;

			//			Qualifying Encounter During 
			{
				// The root is a fresh qualifying encounter, so every use of this builder gets its
				// own encounter node.
				tmpDc													= qualifyingEncounterDuringMeasurementPeriod(parent, ref lastId);
				tmpDc.logicalOperator									= EnumTypes.LogicalOperator.OR;

				tmpDc.codeMatch											= new DataMatch(tmpDc, ref lastId);
				tmpDc.codeMatch.logicalOperator							= EnumTypes.LogicalOperator.AND;
				tmpDc.codeMatch.addMatchingToTargetDataWrap				= true;
				tmpDc.codeMatch.codeTrigger								= new DataCondition(tmpDc.codeMatch, null, ref lastId);
				tmpDc.codeMatch.codeTrigger.logicalOperator				= EnumTypes.LogicalOperator.AND;

				//1.					DBP GTE 80
				{
					tmpDc2												= new DataCondition(tmpDc.codeMatch.codeTrigger, null, ref lastId);
					ValneVo.Add(ref tmpDc.codeMatch.codeTrigger.subColl.list, tmpDc2);
					tmpDc2.logicalOperator								= EnumTypes.LogicalOperator.OR;

					//				AND	Systolic blood pressure
					{
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.AND;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);

						{
							// The single child of this ValueCondition is an EqualTo test, not a
							// range, so only an exact value of 0 passes.
							tmpValueCondition							= new ValueCondition(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpValueCondition);
							tmpValueCondition.logicalOperator			= EnumTypes.LogicalOperator.AND;

							//				Equal to 0
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.EqualTo;
							tmpValueCondition2.targetValue				= 0;
						}
					}

					//				AND	Diastolic blood pressure GTE 80
					{
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.AND;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);

						//			AND	DBP GTE 80
						{
							// 80 passes this diastolic test and 79 fails it.
							tmpValueCondition							= new ValueCondition(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpValueCondition);
							tmpValueCondition.logicalOperator			= EnumTypes.LogicalOperator.AND;

							//				Lower bound
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
							tmpValueCondition2.targetValue				= diastolicBpGte;
						}
					}
				}

				//2.					SBP GTE 130
				{
					tmpDc2												= new DataCondition(tmpDc.codeMatch.codeTrigger, null, ref lastId);
					ValneVo.Add(ref tmpDc.codeMatch.codeTrigger.subColl.list, tmpDc2);
					tmpDc2.logicalOperator								= EnumTypes.LogicalOperator.OR;

					//				AND	Systolic blood pressure GTE 130
					{
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.AND;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);

						//			AND	SBP GTE 130
						{
							// 130 passes this systolic test and 129 fails it.
							tmpValueCondition							= new ValueCondition(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpValueCondition);
							tmpValueCondition.logicalOperator			= EnumTypes.LogicalOperator.AND;

							//				Lower bound
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
							tmpValueCondition2.targetValue				= systolicBpGte;
						}
					}

					//				AND	Diastolic blood pressure
					{
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.AND;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);

						{
							tmpValueCondition							= new ValueCondition(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpValueCondition);
							tmpValueCondition.logicalOperator			= EnumTypes.LogicalOperator.AND;

							//				Equal to 0
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.EqualTo;
							tmpValueCondition2.targetValue				= 0;
						}
					}
				}
			}

			return tmpDc;
		}

		/// <summary>
		/// Returns an untyped grouping node with two OR children. The first is an InterventionOrder
		/// coded from one value set, whose match leads to the non-pharmacological order set dated
		/// against a fresh order of that same value set. The second is the referral subtree. The
		/// grouping node's own operator is left for the caller, which sets AND.
		/// </summary>
		protected virtual DataCondition firstHypertensiveReadingInterventionsOrReferralToAlternateProfessional(object parent, ref long lastId)
		{
			DataCondition		tmpDc					= null;
			DataCondition		tmpDc2					= null;

			//		Encounter with OrderForHypertensionFollowUp, Intervention Order for Non-pharmacological to be 
			//		Occur after encounter, but before clinician intervention documented with lifestyle change counseling, or 
			//		referral to other hypertensive healthcare professional or primary care physician occurring after encounter
			//		but before clinician intervention.
			tmpDc										= new DataCondition(parent, null, ref lastId);

			//			Intervention Order is Non-Pharmacological (one of following)
			tmpDc2										= new DataCondition(tmpDc, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.entryType							= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			tmpDc2.logicalOperator						= EnumTypes.LogicalOperator.OR;
			tmpDc2.CodeRangeColl						= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1578");

			//				Intervention Order for Non-Pharmacological is associated with reading
			{
				// The non-pharmacological set becomes the trigger here. As in the rescreen chain,
				// the later order carries the window and the earlier order is its target.
				tmpDc2.codeMatch						= new DataMatch(tmpDc2, ref lastId);
				tmpDc2.codeMatch.logicalOperator		= EnumTypes.LogicalOperator.AND;
				tmpDc2.codeMatch.addMatchingToTargetDataWrap= true;
				tmpDc2.codeMatch.codeTrigger			= nonPharmacologicalInterventions(tmpDc2.codeMatch, ref lastId);
				tmpDc2.codeMatch.codeTrigger.logicalOperator= EnumTypes.LogicalOperator.AND;
				tmpDc2.codeMatch.codeTrigger.timePeriod		= new TimePeriod(tmpDc2.codeMatch.codeTrigger, ref lastId);
				tmpDc2.codeMatch.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
				tmpDc2.codeMatch.codeTrigger.timePeriod.pivotRange		= EnumTypes.PivotRange.Before;
				tmpDc2.codeMatch.codeTrigger.timePeriod.pivotDirection	= EnumTypes.PivotDirection.EndsAt;
				tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf= true;
				tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot		= EnumTypes.TargetPivot.Diag;
				tmpDc2.codeMatch.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;																	
				// The window's target is built inline rather than by a helper, so its value set
				// OID has to be kept equal to the one on tmpDc2 by hand.
				tmpDc2.codeMatch.codeTrigger.timePeriod.dataCond		= new DataCondition(tmpDc2.codeMatch.codeTrigger.timePeriod, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
				tmpDc2.codeMatch.codeTrigger.timePeriod.dataCond.entryType			= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
				tmpDc2.codeMatch.codeTrigger.timePeriod.dataCond.CodeRangeColl		= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1578");
			}

			//			AND Intervention Order for Referral to another healthcare professional for management of hypertension is associated with reading
			//			OR Intervention Order for comanagement with primary care physician is associated with reading
			tmpDc2										= referralToAlternateOrPrimaryHealthcareProfessionalForHypertensiveReading(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.logicalOperator						= EnumTypes.LogicalOperator.OR;

			return tmpDc;
		}

		/// <summary>
		/// Returns an encounter with a prior-reading TimePeriod and a match with two OR groups.
		/// Group 1 is systolic 130-139 together with NOT diastolic &gt;= 90. Group 2 is diastolic
		/// 80-89 together with NOT systolic &gt;= 140. Example: 135/85 passes both groups. 135/92
		/// fails group 1 through the NOT and fails group 2 because 92 &gt; 89. 145/85 fails group 1
		/// because 145 &gt; 139 and fails group 2 through the NOT.
		/// </summary>
		protected virtual DataCondition encounterWithSecondHypertensiveReadingSbp130To139OrDbp80To89(object parent, ref long lastId)
		{
			// Six thresholds: 130 and 139 bound the systolic range of group 1, 90 is the diastolic
			// cut-off negated in group 1, 140 is the systolic cut-off negated in group 2, and 80
			// and 89 bound the diastolic range of group 2.
			int					systolicBpGte							= 130;
			int					systolicBpLte							= 139;
			int					diastolicBpGte							= 90;
			int					systolicBpGte2							= 140;
			int					diastolicBpGte2							= 80;
			int					diastolicBpLte2							= 89;

			//	SBP between 130 and 139 or DBP between 80 and 89
			DataCondition		tmpDc									= null;
			DataCondition		tmpDc2									= null;
			DataCondition		tmpDc3									= null;
			TimePeriod			tmpTimePeriodDc							= null;
			ValueCondition		tmpValueCondition						= null;
			ValueCondition		tmpValueCondition2						= null;

			//			Qualifying Encounter During 
			{
				tmpDc													= qualifyingEncounterDuringMeasurementPeriod(parent, ref lastId);
				tmpDc.logicalOperator									= EnumTypes.LogicalOperator.OR;

				//			AND At least one prior hypertensive reading
				tmpTimePeriodDc											= new TimePeriod(tmpDc, ref lastId);
				ValneVo.Add(ref tmpDc.logicList, tmpTimePeriodDc);
				tmpTimePeriodDc.logicalOperator							= EnumTypes.LogicalOperator.OR;
				tmpTimePeriodDc.pivotRange								= EnumTypes.PivotRange.Any;
				tmpTimePeriodDc.dataCond								= encounterWithHypertensiveReadingWithinYearPrior(parent, ref lastId);
				tmpTimePeriodDc.dataCond.logicalOperator				= EnumTypes.LogicalOperator.AND;

				// The reading match is added after the prior-reading window, and the two live in
				// different fields of the same encounter.
				tmpDc.codeMatch											= new DataMatch(tmpDc, ref lastId);
				tmpDc.codeMatch.logicalOperator							= EnumTypes.LogicalOperator.AND;
				tmpDc.codeMatch.addMatchingToTargetDataWrap				= true;
				tmpDc.codeMatch.codeTrigger								= new DataCondition(tmpDc.codeMatch, null, ref lastId);
				tmpDc.codeMatch.codeTrigger.logicalOperator				= EnumTypes.LogicalOperator.AND;

				//1.					SBP between 130 and 139 and not DBP GTE 90
				{
					tmpDc2												= new DataCondition(tmpDc.codeMatch.codeTrigger, null, ref lastId);
					ValneVo.Add(ref tmpDc.codeMatch.codeTrigger.subColl.list, tmpDc2);
					tmpDc2.logicalOperator								= EnumTypes.LogicalOperator.OR;

					//				AND	Systolic blood pressure GTE 130		AND			Systolic blood pressure LTE 139
					{
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.AND;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);

						//			AND	SBP in targeted systolic range
						{
							tmpValueCondition							= new ValueCondition(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpValueCondition);
							tmpValueCondition.logicalOperator			= EnumTypes.LogicalOperator.AND;

							//				Lower bound
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
							tmpValueCondition2.targetValue				= systolicBpGte;

							//				Upper bound
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.LessThanOrEqualTo;
							tmpValueCondition2.targetValue				= systolicBpLte;
						}
					}

					//				NOT	Diastolic blood pressure GTE 90
					{
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						// Tagged Not instead of AND, with the >= 90 range below it. With a
						// diastolic of 90 the range matches and the group fails; at 89 the range
						// does not match.
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.Not;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);

						//			DBP GTE 90
						{
							tmpValueCondition							= new ValueCondition(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpValueCondition);
							tmpValueCondition.logicalOperator			= EnumTypes.LogicalOperator.AND;

							//				Lower bound
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
							tmpValueCondition2.targetValue				= diastolicBpGte;
						}
					}
				}

				//2.					DBP between 80 and 89 and not SBP GTE 140
				{
					// Second group: the negated systolic test comes first in subColl, followed by
					// the diastolic range it accompanies.
					tmpDc2												= new DataCondition(tmpDc.codeMatch.codeTrigger, null, ref lastId);
					ValneVo.Add(ref tmpDc.codeMatch.codeTrigger.subColl.list, tmpDc2);
					tmpDc2.logicalOperator								= EnumTypes.LogicalOperator.OR;

					//				NOT	Systolic blood pressure GTE 140
					{
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						// Tagged Not with a >= 140 range: a systolic of 140 makes this group fail,
						// while 139 leaves it open.
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.Not;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);

						//			SBP GTE 140
						{
							tmpValueCondition							= new ValueCondition(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpValueCondition);
							tmpValueCondition.logicalOperator			= EnumTypes.LogicalOperator.AND;

							//				Lower bound
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
							tmpValueCondition2.targetValue				= systolicBpGte2;
						}
					}

					//				AND	Diastolic blood pressure GTE 80		AND			Diastolic blood pressure LTE 89
					{
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.AND;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);

						//			AND	DBP in targeted diastolic range
						{
							tmpValueCondition							= new ValueCondition(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpValueCondition);
							tmpValueCondition.logicalOperator			= EnumTypes.LogicalOperator.AND;

							//				Lower bound
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
							tmpValueCondition2.targetValue				= diastolicBpGte2;

							//				Upper bound
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.LessThanOrEqualTo;
							// 89 is the highest passing diastolic value here; 90 falls to group
							// 1's negated test instead.
							tmpValueCondition2.targetValue				= diastolicBpLte2;
						}
					}
				}
			}

			return tmpDc;
		}

		/// <summary>
		/// Returns a rescreen order that starts a chain of three links. The rescreen order is
		/// matched to a lab/ECG order, and that order's window targets a fresh rescreen copy. That
		/// copy is then matched to a non-pharmacological order whose window targets a fresh lab/ECG
		/// copy. Unlike the elevated branch, the second link hangs on the window's dataCond, not on
		/// the trigger.
		/// </summary>
		protected virtual DataCondition encounterWithSecondHypertensiveReadingSbp130To139OrDbp80To89Interventions(object parent, ref long lastId)
		{
			DataCondition		tmpDc5					= null;
			DataCondition		tmpDc6					= null;

			//					Follow-up with rescreen in 2-6 months
			tmpDc5										= followUpWithRescreenIn2To6Months(parent, ref lastId);
			// OR here replaces the AND that the rescreen builder sets. The MIPS override is added
			// on top of that node.
			tmpDc5.logicalOperator						= EnumTypes.LogicalOperator.OR;
			tmpDc5.standOverrideValueSetColl			= new StandardOverrideCollection<StandardOverrideValueSet>();
			tmpDc5.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			
			// First link: the lab/ECG group becomes the trigger of the rescreen order's match.
			tmpDc5.codeMatch							= new DataMatch(tmpDc5, ref lastId);
			tmpDc5.codeMatch.logicalOperator			= EnumTypes.LogicalOperator.AND;
			tmpDc5.codeMatch.addMatchingToTargetDataWrap= true;
			tmpDc5.codeMatch.codeTrigger				= laboratoryTestOrEcgForHypertension(tmpDc5.codeMatch, ref lastId);
			tmpDc5.codeMatch.codeTrigger.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc5.codeMatch.codeTrigger.timePeriod		= new TimePeriod(tmpDc5.codeMatch.codeTrigger, ref lastId);
			tmpDc5.codeMatch.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc5.codeMatch.codeTrigger.timePeriod.pivotRange		= EnumTypes.PivotRange.Before;
			tmpDc5.codeMatch.codeTrigger.timePeriod.pivotDirection	= EnumTypes.PivotDirection.EndsAt;
			tmpDc5.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf= true;
			tmpDc5.codeMatch.codeTrigger.timePeriod.targetPivot		= EnumTypes.TargetPivot.Diag;
			tmpDc5.codeMatch.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;																	
			tmpDc5.codeMatch.codeTrigger.timePeriod.dataCond		= followUpWithRescreenIn2To6Months(tmpDc5.codeMatch.codeTrigger.timePeriod, ref lastId);
			// tmpDc6 is the fresh rescreen copy inside the window, not tmpDc5, so the next match
			// attaches to that copy.
			tmpDc6						= tmpDc5.codeMatch.codeTrigger.timePeriod.dataCond;	

			// Second link: the non-pharmacological set, dated against another fresh lab/ECG group.
			tmpDc6.codeMatch							= new DataMatch(tmpDc6, ref lastId);
			tmpDc6.codeMatch.logicalOperator			= EnumTypes.LogicalOperator.AND;
			tmpDc6.codeMatch.addMatchingToTargetDataWrap= true;
			tmpDc6.codeMatch.codeTrigger				= nonPharmacologicalInterventions(tmpDc6.codeMatch, ref lastId);
			tmpDc6.codeMatch.codeTrigger.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc6.codeMatch.codeTrigger.timePeriod		= new TimePeriod(tmpDc6.codeMatch.codeTrigger, ref lastId);
			tmpDc6.codeMatch.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
			tmpDc6.codeMatch.codeTrigger.timePeriod.pivotRange		= EnumTypes.PivotRange.Before;
			tmpDc6.codeMatch.codeTrigger.timePeriod.pivotDirection	= EnumTypes.PivotDirection.EndsAt;
			tmpDc6.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf = true;
			tmpDc6.codeMatch.codeTrigger.timePeriod.targetPivot		= EnumTypes.TargetPivot.Diag;
			tmpDc6.codeMatch.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;																	
			tmpDc6.codeMatch.codeTrigger.timePeriod.dataCond		= laboratoryTestOrEcgForHypertension(tmpDc6.codeMatch.codeTrigger.timePeriod, ref lastId);

			return tmpDc5;
		}

		/// <summary>
		/// Returns an untyped grouping node with the MIPS override and three OR children. Two are
		/// DiagnosticStudyOrdered nodes, each with one inline LOINC code; the third is a LabTest
		/// node filled from a value set. The inline codes are duplicated in
		/// laboratoryTestOrEcgForHypertensionNotOrdered.
		/// </summary>
		protected virtual DataCondition laboratoryTestOrEcgForHypertension(object parent, ref long lastId)
		{
			DataCondition		ecgDc					= null;
			DataCondition		tmpDc					= null;

			//Note: LOINC codes retrieved from CMS programing spec v10, SM_EH_OrderForHypertensionFollowUpMIPS.xml (data criteria - headers)
			//		5.1 laboratoryTest
			//			5.1.1 LOINC code = urinalysisOrderedCodeSetLoinc
			//			5.1.2 LOINC code = chemistryOrderedCodeSetLoinc
			//			5.1.3 LOINC code = hemaPanelOrderedCodeSetLoinc
			//		5.2 ECG 12 channel
			//			5.2.1 LOINC code = 34788-5 | IC 1_12 | EKG 12 Channel panel | http://loinc.org/
			//			5.2.2 LOINC code = 11524-6 | IR | EKG study | 2.16.840.1.113883.6.1
			//5.1	Laboratory Test Order or Diagnostic Study Order
			//a. Code: At least one of the following codes from the 2021 Standards Code System:
			//		"34534-8" based on a service encounter that occurred during the measurement period
			//5.2	Laboratory Test Order, Performed
			//a. Code: At least one of the following codes from ValueSet 2.16.840.1.113883.3.600.1482* (Cat1) based on a service encounter that occurred during the measurement period and the Management Plan is communicated to Other Care Professionals (updated code sets not yet updated in Bonnie)
			ecgDc										= new DataCondition(parent, null, ref lastId);
			ecgDc.standOverrideValueSetColl				= new StandardOverrideCollection<StandardOverrideValueSet>();
			ecgDc.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			ecgDc.logicalOperator						= EnumTypes.LogicalOperator.AND;
			// Each diagnostic child pairs data type DiagnosticStudyOrdered with entry type
			// DiagnosticStudyOrder; the lab child below pairs LabTest with LaboratoryTestOrder.
			tmpDc										= new DataCondition(ecgDc, EnumTypes_CQM.DataType.DiagnosticStudyOrdered, ref lastId);
			ValneVo.Add(ref ecgDc.subColl.list, tmpDc);
			tmpDc.entryType								= EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyOrder;
			tmpDc.logicalOperator						= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl							= new CodeRangeCollection(new List<CodeRange>() { new CodeRange(new Code("34534-8", "EKG 12 channel panel", null, "2.16.840.1.113883.6.1", "LOINC", null)) });

			tmpDc										= new DataCondition(ecgDc, EnumTypes_CQM.DataType.DiagnosticStudyOrdered, ref lastId);
			ValneVo.Add(ref ecgDc.subColl.list, tmpDc);
			tmpDc.entryType								= EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyOrder;
			tmpDc.logicalOperator						= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl							= new CodeRangeCollection(new List<CodeRange>() { new CodeRange(new Code("11524-6", "EKG study", null, "2.16.840.1.113883.6.1", "LOINC", null)) });

			// The lab child is the only one filled by getCodeRangeCollFromSqlite; the two ECG
			// codes are inline literals.
			tmpDc										= new DataCondition(ecgDc, EnumTypes_CQM.DataType.LabTest, ref lastId);
			ValneVo.Add(ref ecgDc.subColl.list, tmpDc);
			tmpDc.entryType								= EnumTypes_CQM.QrdaCat1EntryType.LaboratoryTestOrder;
			tmpDc.logicalOperator						= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl							= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1482");

			return ecgDc;
		}

		/// <summary>
		/// Returns an encounter with the same prior-reading window as the 130-139 builder and two
		/// OR groups. Group 1 is systolic &gt;= 140 together with a Not diastolic node. Group 2 is
		/// a Not systolic node together with diastolic &gt;= 90. Here the Not nodes carry only a
		/// window and a Before marker and no ValueCondition, unlike the Not nodes in the 130-139
		/// builder.
		/// </summary>
		protected virtual DataCondition encounterWithSecondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90(object parent, ref long lastId)
		{
			// Single cut-offs with no upper bound: 140 for systolic and 90 for diastolic.
			int					systolicBpGte							= 140;
			int					diastolicBpGte							= 90;

			//	SBP GTE 140 or DBP GTE 90
			DataCondition		tmpDc									= null;
			DataCondition		tmpDc2									= null;
			DataCondition		tmpDc3									= null;
			TimePeriod			tmpTimePeriodDc							= null;
			ValueCondition		tmpValueCondition						= null;
			ValueCondition		tmpValueCondition2						= null;

			//			Qualifying Encounter During 
			{
				tmpDc													= qualifyingEncounterDuringMeasurementPeriod(parent, ref lastId);
				tmpDc.logicalOperator									= EnumTypes.LogicalOperator.OR;

				//			AND At least one prior hypertensive reading
				tmpTimePeriodDc											= new TimePeriod(tmpDc, ref lastId);
				ValneVo.Add(ref tmpDc.logicList, tmpTimePeriodDc);
				tmpTimePeriodDc.logicalOperator							= EnumTypes.LogicalOperator.OR;
				tmpTimePeriodDc.pivotRange								= EnumTypes.PivotRange.Any;
				tmpTimePeriodDc.dataCond								= encounterWithHypertensiveReadingWithinYearPrior(parent, ref lastId);
				tmpTimePeriodDc.dataCond.logicalOperator				= EnumTypes.LogicalOperator.AND;

				tmpDc.codeMatch											= new DataMatch(tmpDc, ref lastId);
				tmpDc.codeMatch.logicalOperator							= EnumTypes.LogicalOperator.AND;
				tmpDc.codeMatch.addMatchingToTargetDataWrap				= true;
				tmpDc.codeMatch.codeTrigger								= new DataCondition(tmpDc.codeMatch, null, ref lastId);
				tmpDc.codeMatch.codeTrigger.logicalOperator				= EnumTypes.LogicalOperator.AND;

				//1.					SBP GTE 140
				{
					tmpDc2												= new DataCondition(tmpDc.codeMatch.codeTrigger, null, ref lastId);
					ValneVo.Add(ref tmpDc.codeMatch.codeTrigger.subColl.list, tmpDc2);
					tmpDc2.logicalOperator								= EnumTypes.LogicalOperator.OR;

					//			AND Systolic blood pressure GTE 140
					{
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.AND;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);

						//			AND	SBP in targeted systolic range
						{
							tmpValueCondition							= new ValueCondition(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpValueCondition);
							tmpValueCondition.logicalOperator			= EnumTypes.LogicalOperator.AND;

							//				Lower bound
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
							// 140 passes this test and 139 fails it.
							tmpValueCondition2.targetValue				= systolicBpGte;
						}
					}

					//			NOT Diastolic blood pressure reading
					{
						// This Not node has no value range below it, only the window and the
						// Before marker.
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.Not;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);
					}
				}

				//2.					DBP GTE 90
				{
					tmpDc2												= new DataCondition(tmpDc.codeMatch.codeTrigger, null, ref lastId);
					ValneVo.Add(ref tmpDc.codeMatch.codeTrigger.subColl.list, tmpDc2);
					tmpDc2.logicalOperator								= EnumTypes.LogicalOperator.OR;

					//			NOT Systolic blood pressure reading
					{
						// Mirror of the Not node in group 1, this time on the systolic reading.
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.SystolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.Not;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);
					}

					//			AND Diastolic blood pressure GTE 90
					{
						tmpDc3											= new DataCondition(tmpDc2, EnumTypes_CQM.DataType.DiastolicBloodPressure, ref lastId);
						ValneVo.Add(ref tmpDc2.subColl.list, tmpDc3);
						tmpDc3.logicalOperator							= EnumTypes.LogicalOperator.AND;
						tmpDc3.entryType								= EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;

						//		Prior to the Qualifying Encounter During end date
						{
							tmpTimePeriodDc								= new TimePeriod(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpTimePeriodDc);
							tmpTimePeriodDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
							tmpTimePeriodDc.pivotRange					= EnumTypes.PivotRange.Before;
							tmpTimePeriodDc.pivotDirection				= EnumTypes.PivotDirection.EndsAt;
							tmpTimePeriodDc.type						= EnumTypes.Type.BothTypes;
							tmpTimePeriodDc.dataCond					= qualifyingEncounterDuringMeasurementPeriod(tmpTimePeriodDc, ref lastId);
						}

						ValneVo.Add(ref tmpDc3.logicList, EnumTypes.Occurrance.Before);

						//			AND	DBP in targeted diastolic range
						{
							tmpValueCondition							= new ValueCondition(tmpDc3, ref lastId);
							ValneVo.Add(ref tmpDc3.logicList, tmpValueCondition);
							tmpValueCondition.logicalOperator			= EnumTypes.LogicalOperator.AND;

							//				Lower bound
							tmpValueCondition2							= new ValueCondition(tmpValueCondition, ref lastId);
							ValneVo.Add(ref tmpValueCondition.subColl.list, tmpValueCondition2);
							tmpValueCondition2.logicalOperator			= EnumTypes.LogicalOperator.AND;
							tmpValueCondition2.equalityOperator			= EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
							// 90 passes this diastolic test and 89 fails it.
							tmpValueCondition2.targetValue				= diastolicBpGte;
						}
					}
				}
			}

			return tmpDc;
		}

		/// <summary>
		/// Returns an InterventionOrder that starts a chain in which each window's fresh copy hosts
		/// the next match. The chain runs intervention order, lab/ECG group, a copy of the
		/// intervention order, non-pharmacological set, a copy of the lab/ECG group, medication
		/// order, and finally a copy of the intervention order. Three nodes in the chain carry the
		/// MIPS override, and all three intervention-order nodes use the same value set.
		/// </summary>
		protected virtual DataCondition secondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90Interventions(object parent, ref long lastId)
		{
			//			Encounter with OrderForHypertensionFollowUp, Mediction, Lab Test ordered to be 
			//			Occur after the encounter, but before Medication documented as active.
			DataCondition		tmpDc2					= null;
			DataCondition		tmpDc3					= null;
			DataCondition		tmpDc4					= null;
			DataCondition		tmpDc5					= null;

			// The chain's root uses the same value set as the window copies below. Each copy is
			// built inline, so the OID appears three times in this method.
			tmpDc2										= new DataCondition(parent, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			tmpDc2.logicalOperator						= EnumTypes.LogicalOperator.AND;
			tmpDc2.standOverrideValueSetColl			= new StandardOverrideCollection<StandardOverrideValueSet>();
			tmpDc2.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			tmpDc2.entryType							= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			tmpDc2.CodeRangeColl						= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1578");

			{
				{
					// First link: the lab/ECG group triggers, dated against tmpDc3, a new
					// intervention order.
					tmpDc2.codeMatch						= new DataMatch(tmpDc2, ref lastId);
					tmpDc2.codeMatch.logicalOperator		= EnumTypes.LogicalOperator.AND;
					tmpDc2.codeMatch.addMatchingToTargetDataWrap= true;
					tmpDc2.codeMatch.codeTrigger			= laboratoryTestOrEcgForHypertension(tmpDc2.codeMatch, ref lastId);
					tmpDc2.codeMatch.codeTrigger.logicalOperator= EnumTypes.LogicalOperator.AND;
					tmpDc2.codeMatch.codeTrigger.timePeriod		= new TimePeriod(tmpDc2.codeMatch.codeTrigger, ref lastId);
					tmpDc2.codeMatch.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
					tmpDc2.codeMatch.codeTrigger.timePeriod.pivotRange		= EnumTypes.PivotRange.Before;
					tmpDc2.codeMatch.codeTrigger.timePeriod.pivotDirection	= EnumTypes.PivotDirection.EndsAt;
					tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf= true;
					tmpDc2.codeMatch.codeTrigger.timePeriod.targetPivot		= EnumTypes.TargetPivot.Diag;
					tmpDc2.codeMatch.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;																	
					// tmpDc3 is created first and then stored as the window's dataCond, so the
					// next match can be hung on it.
					tmpDc3								= new DataCondition(tmpDc2.codeMatch.codeTrigger.timePeriod, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
					tmpDc2.codeMatch.codeTrigger.timePeriod.dataCond = tmpDc3;
					tmpDc3.logicalOperator				= EnumTypes.LogicalOperator.AND;
					tmpDc3.standOverrideValueSetColl	= new StandardOverrideCollection<StandardOverrideValueSet>();
					tmpDc3.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
					tmpDc3.entryType					= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
					tmpDc3.CodeRangeColl				= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1578");

					{
						// Second link: the non-pharmacological set triggers, dated against tmpDc4,
						// a new lab/ECG group.
						tmpDc3.codeMatch						= new DataMatch(tmpDc3, ref lastId);
						tmpDc3.codeMatch.logicalOperator		= EnumTypes.LogicalOperator.AND;
						tmpDc3.codeMatch.addMatchingToTargetDataWrap= true;
						tmpDc3.codeMatch.codeTrigger			= nonPharmacologicalInterventions(tmpDc3.codeMatch, ref lastId);
						tmpDc3.codeMatch.codeTrigger.logicalOperator= EnumTypes.LogicalOperator.AND;
						tmpDc3.codeMatch.codeTrigger.timePeriod		= new TimePeriod(tmpDc3.codeMatch.codeTrigger, ref lastId);
						tmpDc3.codeMatch.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
						tmpDc3.codeMatch.codeTrigger.timePeriod.pivotRange		= EnumTypes.PivotRange.Before;
						tmpDc3.codeMatch.codeTrigger.timePeriod.pivotDirection	= EnumTypes.PivotDirection.EndsAt;
						tmpDc3.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf= true;
						tmpDc3.codeMatch.codeTrigger.timePeriod.targetPivot		= EnumTypes.TargetPivot.Diag;
						tmpDc3.codeMatch.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;																	
						// tmpDc4 is the lab/ECG copy inside the window; its operator is changed
						// from the helper's AND only in name, since it is set to AND again.
						tmpDc4							= laboratoryTestOrEcgForHypertension(tmpDc3.codeMatch.codeTrigger.timePeriod, ref lastId);
						tmpDc3.codeMatch.codeTrigger.timePeriod.dataCond = tmpDc4;
						tmpDc4.logicalOperator			= EnumTypes.LogicalOperator.AND;
						tmpDc4.codeMatch				= new DataMatch(tmpDc4, ref lastId);
						tmpDc4.codeMatch.logicalOperator= EnumTypes.LogicalOperator.AND;
						tmpDc4.codeMatch.addMatchingToTargetDataWrap= true;
						// Last link: a MedicationOrder trigger coded from its own value set, dated
						// against tmpDc5, a fourth intervention order.
						tmpDc4.codeMatch.codeTrigger	= new DataCondition(tmpDc4.codeMatch, EnumTypes_CQM.DataType.MedicationOrder, ref lastId);
						tmpDc4.codeMatch.codeTrigger.logicalOperator= EnumTypes.LogicalOperator.AND;
						tmpDc4.codeMatch.codeTrigger.entryType	= EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
						tmpDc4.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.1577");
						tmpDc4.codeMatch.codeTrigger.timePeriod	= new TimePeriod(tmpDc4.codeMatch.codeTrigger, ref lastId);
						tmpDc4.codeMatch.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
						tmpDc4.codeMatch.codeTrigger.timePeriod.pivotRange		= EnumTypes.PivotRange.Before;
						tmpDc4.codeMatch.codeTrigger.timePeriod.pivotDirection	= EnumTypes.PivotDirection.EndsAt;
						tmpDc4.codeMatch.codeTrigger.timePeriod.targetPivot_dayOf= true;
						tmpDc4.codeMatch.codeTrigger.timePeriod.targetPivot		= EnumTypes.TargetPivot.Diag;
						tmpDc4.codeMatch.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;																	
						// tmpDc5 ends the chain. No match is set on it, so the nesting stops here.
						tmpDc5							= new DataCondition(tmpDc4.codeMatch.codeTrigger.timePeriod, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
						tmpDc4.codeMatch.codeTrigger.timePeriod.dataCond = tmpDc5;
						tmpDc5.logicalOperator			= EnumTypes.LogicalOperator.AND;
						tmpDc5.standOverrideValueSetColl= new StandardOverrideCollection<StandardOverrideValueSet>();
						tmpDc5.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
						tmpDc5.entryType				= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
						tmpDc5.CodeRangeColl			= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1578");
					}
				}
			}

			return tmpDc2;
		} 

		/// <summary>
		/// Overrides the version 9 hook. Builds an AND root with four OR alternatives, one per
		/// reading category: elevated, first hypertensive, second 130-139/80-89 and second
		/// &gt;=140/&gt;=90. Each alternative rebuilds its reading and adds a DataMatch to the
		/// reading's logicList. That match's trigger is dated against another fresh copy of the
		/// reading and holds the orders marked as not done.
		/// </summary>
		protected override DataCondition encounterWithOrderForHypertensionFollowUpDeclinedByPatient(object parent, ref long lastId)
		{
			DataCondition		orderForDeclDiagOrRefusedBp	= null;
			DataCondition		tmpDc						= null;
			DataCondition		tmpDc2						= null;
			DataMatch			dataMatch1					= null;
			DataMatch			dataMatch2					= null;

			// Untyped root; every alternative added below is tagged OR.
			orderForDeclDiagOrRefusedBp						= new DataCondition(parent, null, ref lastId);
			orderForDeclDiagOrRefusedBp.logicalOperator		= EnumTypes.LogicalOperator.AND;

			//An order for further diagnostic or repeat blood pressure measurement indicates that patient declined to seek these services.
			tmpDc											= encounterWithElevatedBloodPressureReadingSbp120To129AndDbpLessThan80(orderForDeclDiagOrRefusedBp, ref lastId);
			ValneVo.Add(ref orderForDeclDiagOrRefusedBp.subColl.list, tmpDc);
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.OR;

			// The match goes into logicList, so the codeMatch that the reading builder already set
			// on this encounter stays in place.
			dataMatch1										= new DataMatch(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.logicList, dataMatch1);
			dataMatch1.logicalOperator						= EnumTypes.LogicalOperator.AND;
			dataMatch1.addMatchingToTargetDataWrap			= true;

			// Untyped trigger: the window is set on it, the reason match goes into its logicList,
			// and the not-done orders go into its subColl.
			dataMatch1.codeTrigger							= new DataCondition(dataMatch1, null, ref lastId);
			dataMatch1.codeTrigger.logicalOperator			= EnumTypes.LogicalOperator.AND;

			dataMatch1.codeTrigger.timePeriod				= new TimePeriod(dataMatch1.codeTrigger, ref lastId);
			dataMatch1.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
			dataMatch1.codeTrigger.timePeriod.pivotRange	= EnumTypes.PivotRange.Before;
			dataMatch1.codeTrigger.timePeriod.pivotDirection= EnumTypes.PivotDirection.EndsAt;
			dataMatch1.codeTrigger.timePeriod.targetPivot_dayOf	= true;
			dataMatch1.codeTrigger.timePeriod.targetPivot	= EnumTypes.TargetPivot.Diag;
			dataMatch1.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;
			dataMatch1.codeTrigger.timePeriod.dataCond						= encounterWithElevatedBloodPressureReadingSbp120To129AndDbpLessThan80(dataMatch1.codeTrigger.timePeriod, ref lastId);
			// Only this alternative retags the window's reading copy AND. The other three leave
			// the OR that their reading builders set.
			dataMatch1.codeTrigger.timePeriod.dataCond.logicalOperator		= EnumTypes.LogicalOperator.AND;

			// dataMatch2 ties a ReasonNotOrdered node to the trigger, with matchDataWrapId set
			// like the other reason matches.
			dataMatch2										= new DataMatch(dataMatch1.codeTrigger, ref lastId);
			ValneVo.Add(ref dataMatch1.codeTrigger.logicList, dataMatch2);
			dataMatch2.logicalOperator						= EnumTypes.LogicalOperator.AND;
			dataMatch2.matchDataWrapId						= true;
			dataMatch2.addMatchingToTargetDataWrap			= true;

			//			10c ReasonForNotDoing_2.16.840.1.113883.3.600.1.1501
			dataMatch2.codeTrigger							= new DataCondition(dataMatch2, EnumTypes_CQM.DataType.ReasonNotOrdered, ref lastId);
			dataMatch2.codeTrigger.CodeRangeColl			= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1582");
			// First not-done child: the five non-pharmacological value sets, with boolValueTarget
			// false on their shared root.
			tmpDc2											= nonPharmacologicalInterventionNotOrdered(dataMatch1.codeTrigger, ref lastId);
			ValneVo.Add(ref dataMatch1.codeTrigger.subColl.list, tmpDc2);
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;
			//			10d Intervention_Not_Done_2.16.840.1.113883.3.600.1.1501
			tmpDc2											= new DataCondition(dataMatch1.codeTrigger, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref dataMatch1.codeTrigger.subColl.list, tmpDc2);
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;
			tmpDc2.entryType								= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			// boolValueTarget false goes with the not-done labels. The same referral value set
			// appears without this flag in the referral builder.
			tmpDc2.boolValueTarget							= false;
			tmpDc2.CodeRangeColl							= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1580");
			//			10e Intervention_Not_Done_2.16.840.1.113883.3.600.1.1501
			tmpDc2											= new DataCondition(dataMatch1.codeTrigger, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref dataMatch1.codeTrigger.subColl.list, tmpDc2);
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;
			tmpDc2.entryType								= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			tmpDc2.boolValueTarget							= false;
			// The two SNOMEDCT follow-up codes are repeated inline from
			// followUpWithRescreenIn2To6Months, each as a separate not-done order.
			tmpDc2.CodeRangeColl							= new CodeRangeCollection(new List<CodeRange>() { new CodeRange(new Code("183624006", "Follow-up 2-3 months (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", null)) });
			//			10f Intervention_Not_Done_2.16.840.1.113883.3.600.1.1501
			tmpDc2											= new DataCondition(dataMatch1.codeTrigger, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref dataMatch1.codeTrigger.subColl.list, tmpDc2);
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;
			tmpDc2.entryType								= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			tmpDc2.boolValueTarget							= false;
			tmpDc2.CodeRangeColl							= new CodeRangeCollection(new List<CodeRange>() { new CodeRange(new Code("183625007", "Follow-up 4-6 months (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", null)) });

			// First hypertensive alternative. After the non-pharmacological set it has two
			// not-done orders, one from each of two value sets. It does not use the two SNOMEDCT
			// follow-up codes of the elevated alternative.
			tmpDc											= encounterWithFirstHypertensiveReadingSbpGreaterThanOrEqualTo130OrDbpGreaterThanOrEqualTo80(orderForDeclDiagOrRefusedBp, ref lastId);
			ValneVo.Add(ref orderForDeclDiagOrRefusedBp.subColl.list, tmpDc);
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.OR;

			dataMatch1										= new DataMatch(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.logicList, dataMatch1);
			dataMatch1.logicalOperator						= EnumTypes.LogicalOperator.AND;
			dataMatch1.addMatchingToTargetDataWrap			= true;

			dataMatch1.codeTrigger							= new DataCondition(dataMatch1, null, ref lastId);
			dataMatch1.codeTrigger.logicalOperator			= EnumTypes.LogicalOperator.AND;

			dataMatch1.codeTrigger.timePeriod				= new TimePeriod(dataMatch1.codeTrigger, ref lastId);
			dataMatch1.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
			dataMatch1.codeTrigger.timePeriod.pivotRange	= EnumTypes.PivotRange.Before;
			dataMatch1.codeTrigger.timePeriod.pivotDirection= EnumTypes.PivotDirection.EndsAt;
			dataMatch1.codeTrigger.timePeriod.targetPivot_dayOf	= true;
			dataMatch1.codeTrigger.timePeriod.targetPivot	= EnumTypes.TargetPivot.Diag;
			dataMatch1.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;
			dataMatch1.codeTrigger.timePeriod.dataCond					= encounterWithFirstHypertensiveReadingSbpGreaterThanOrEqualTo130OrDbpGreaterThanOrEqualTo80(dataMatch1.codeTrigger.timePeriod, ref lastId);

			dataMatch2										= new DataMatch(dataMatch1.codeTrigger, ref lastId);
			ValneVo.Add(ref dataMatch1.codeTrigger.logicList, dataMatch2);
			dataMatch2.logicalOperator						= EnumTypes.LogicalOperator.AND;
			dataMatch2.matchDataWrapId						= true;
			dataMatch2.addMatchingToTargetDataWrap			= true;

			//			10c ReasonForNotDoing_2.16.840.1.113883.3.600.1.1501
			dataMatch2.codeTrigger							= new DataCondition(dataMatch2, EnumTypes_CQM.DataType.ReasonNotOrdered, ref lastId);
			dataMatch2.codeTrigger.CodeRangeColl			= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1582");
			tmpDc2											= nonPharmacologicalInterventionNotOrdered(dataMatch1.codeTrigger, ref lastId);
			ValneVo.Add(ref dataMatch1.codeTrigger.subColl.list, tmpDc2);
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;
			//			10d Intervention_Not_Done_2.16.840.1.113883.3.600.1.1501
			tmpDc2											= new DataCondition(dataMatch1.codeTrigger, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref dataMatch1.codeTrigger.subColl.list, tmpDc2);
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;
			tmpDc2.entryType								= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			tmpDc2.boolValueTarget							= false;
			tmpDc2.CodeRangeColl							= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1578");
			//			10e Intervention_Not_Done_2.16.840.1.113883.3.600.1.1501
			tmpDc2											= new DataCondition(dataMatch1.codeTrigger, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref dataMatch1.codeTrigger.subColl.list, tmpDc2);
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;
			tmpDc2.entryType								= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			tmpDc2.boolValueTarget							= false;
			tmpDc2.CodeRangeColl							= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1580");

			// Second 130-139/80-89 alternative. From here on, the reason match and the not-done
			// orders come from the declined builders rather than being built inline.
			tmpDc											= encounterWithSecondHypertensiveReadingSbp130To139OrDbp80To89(orderForDeclDiagOrRefusedBp, ref lastId);
			ValneVo.Add(ref orderForDeclDiagOrRefusedBp.subColl.list, tmpDc);
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.OR;

			dataMatch1										= new DataMatch(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.logicList, dataMatch1);
			dataMatch1.logicalOperator						= EnumTypes.LogicalOperator.AND;
			dataMatch1.addMatchingToTargetDataWrap			= true;

			dataMatch1.codeTrigger							= new DataCondition(dataMatch1, null, ref lastId);
			dataMatch1.codeTrigger.logicalOperator			= EnumTypes.LogicalOperator.AND;

			dataMatch1.codeTrigger.timePeriod				= new TimePeriod(dataMatch1.codeTrigger, ref lastId);
			dataMatch1.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
			dataMatch1.codeTrigger.timePeriod.pivotRange	= EnumTypes.PivotRange.Before;
			dataMatch1.codeTrigger.timePeriod.pivotDirection= EnumTypes.PivotDirection.EndsAt;
			dataMatch1.codeTrigger.timePeriod.targetPivot_dayOf	= true;
			dataMatch1.codeTrigger.timePeriod.targetPivot	= EnumTypes.TargetPivot.Diag;
			dataMatch1.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;
			dataMatch1.codeTrigger.timePeriod.dataCond					= encounterWithSecondHypertensiveReadingSbp130To139OrDbp80To89(dataMatch1.codeTrigger.timePeriod, ref lastId);

			//		OrderForHypertensionFollowUp (section 6.8) to be within the result occurrence and
			//		Intervention Order for laboratory test, ECG or diagnostic study not performed.
			{
				// The reason match and all not-done orders sit inside this single child of the
				// window trigger.
				tmpDc2										= secondHypertensiveReadingSbp130To139OrDBbp80To89InterventionsDeclined(dataMatch1.codeTrigger, ref lastId);
				ValneVo.Add(ref dataMatch1.codeTrigger.subColl.list, tmpDc2);
				tmpDc2.logicalOperator						= EnumTypes.LogicalOperator.OR;
			}

			// Fourth alternative, >=140/>=90, built the same way as the 130-139 one with its own
			// declined builder.
			tmpDc											= encounterWithSecondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90(orderForDeclDiagOrRefusedBp, ref lastId);
			ValneVo.Add(ref orderForDeclDiagOrRefusedBp.subColl.list, tmpDc);
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.OR;

			dataMatch1										= new DataMatch(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.logicList, dataMatch1);
			dataMatch1.logicalOperator						= EnumTypes.LogicalOperator.AND;
			dataMatch1.addMatchingToTargetDataWrap			= true;

			dataMatch1.codeTrigger							= new DataCondition(dataMatch1, null, ref lastId);
			dataMatch1.codeTrigger.logicalOperator			= EnumTypes.LogicalOperator.AND;

			dataMatch1.codeTrigger.timePeriod				= new TimePeriod(dataMatch1.codeTrigger, ref lastId);
			dataMatch1.codeTrigger.timePeriod.logicalOperator= EnumTypes.LogicalOperator.AND;
			dataMatch1.codeTrigger.timePeriod.pivotRange	= EnumTypes.PivotRange.Before;
			dataMatch1.codeTrigger.timePeriod.pivotDirection= EnumTypes.PivotDirection.EndsAt;
			dataMatch1.codeTrigger.timePeriod.targetPivot_dayOf= true;
			dataMatch1.codeTrigger.timePeriod.targetPivot	= EnumTypes.TargetPivot.Diag;
			dataMatch1.codeTrigger.timePeriod.type			= EnumTypes.Type.BothTypes;
			dataMatch1.codeTrigger.timePeriod.dataCond					= encounterWithSecondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90(dataMatch1.codeTrigger.timePeriod, ref lastId);

			//		OrderForHypertensionFollowUp (section 6.8) to be within the result occurrence and
			//		Intervention Order for laboratory test, ECG or diagnostic study not performed.
			{
				tmpDc2										= secondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90InterventionsDeclined(dataMatch1.codeTrigger, ref lastId);
				ValneVo.Add(ref dataMatch1.codeTrigger.subColl.list, tmpDc2);
				tmpDc2.logicalOperator						= EnumTypes.LogicalOperator.OR;
			}
			// The root returned here is not inserted into dataConditionList by this method;
			// attaching it is left to the caller.
			return orderForDeclDiagOrRefusedBp;
		}

		/// <summary>
		/// Returns a grouping node with boolValueTarget false, a ReasonNotOrdered match in its
		/// logicList, and five OR children: a referral order, lab/ECG not ordered, two inline
		/// SNOMEDCT follow-up orders, and the non-pharmacological set not ordered. Of these, only
		/// the group, the lab/ECG subtree and the non-pharmacological subtree carry boolValueTarget
		/// false; the referral and follow-up orders do not set it.
		/// </summary>
		protected virtual DataCondition secondHypertensiveReadingSbp130To139OrDBbp80To89InterventionsDeclined(object parent, ref long lastId)
		{
			DataCondition		tmpDc							= null;
			DataCondition		tmpDc2							= null;
			DataMatch			dataMatch1						= null;

			tmpDc											= new DataCondition(parent, null, ref lastId);
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.AND;
			tmpDc.boolValueTarget							= false;

			// The reason match sits on the group itself, not on any one order, so one reason node
			// accompanies all five children.
			dataMatch1										= new DataMatch(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.logicList, dataMatch1);
			dataMatch1.logicalOperator						= EnumTypes.LogicalOperator.AND;
			dataMatch1.matchDataWrapId						= true;
			dataMatch1.addMatchingToTargetDataWrap			= true;

			//			10c ReasonForNotDoing_2.16.840.1.113883.3.600.1.1501
			dataMatch1.codeTrigger							= new DataCondition(dataMatch1, EnumTypes_CQM.DataType.ReasonNotOrdered, ref lastId);
			dataMatch1.codeTrigger.logicalOperator			= EnumTypes.LogicalOperator.AND;
			dataMatch1.codeTrigger.CodeRangeColl			= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1582");
			// The referral order comes from the same value set as the referral builder but without
			// that builder's Reason match.
			tmpDc2											= new DataCondition(tmpDc, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.entryType								= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;
			tmpDc2.CodeRangeColl							= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1580");

			// The lab/ECG group is built by its not-ordered twin, which sets boolValueTarget false
			// on its root.
			tmpDc2											= laboratoryTestOrEcgForHypertensionNotOrdered(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;

			// The follow-up codes are repeated inline here as well, so they now appear in four
			// places in this file.
			tmpDc2											= new DataCondition(tmpDc, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.entryType								= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;
			tmpDc2.CodeRangeColl							= new CodeRangeCollection(new List<CodeRange>() { new CodeRange(new Code("183624006", "Follow-up 2-3 months (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", null)) });

			tmpDc2											= new DataCondition(tmpDc, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.entryType								= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;
			tmpDc2.CodeRangeColl							= new CodeRangeCollection(new List<CodeRange>() { new CodeRange(new Code("183625007", "Follow-up 4-6 months (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", null)) });

			//			Non-pharmacological interventions: Brief Behavioral intervention, Intensive Behavioral, Dyslipidemia referral diet encouraged, Individual smoking behavior OR Lifestyle change
			//			OR Intervention, Order: Dyslipidemia referral for lifestyle change
			//			OR Intervention, Order Individual smoking behavior and exposure reduction
			//			OR Intervention, Order: Lifestyle change management					2.16.840.1.113883.3.526.3.1583 | Lifestyle change management | [Value Set Name RightCare: Purchasing Decisions Support]
			tmpDc2											= nonPharmacologicalInterventionNotOrdered(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;

			return tmpDc;
		}

		/// <summary>
		/// Same layout as the 130-139 declined group, with a different set of children: a referral
		/// order, a medication node covering MedicationOrder or MedicationActive, lab/ECG not
		/// ordered, an intervention order from the value set used in the chained interventions, and
		/// the non-pharmacological set not ordered.
		/// </summary>
		protected virtual DataCondition secondHypertensiveReadingSbpGreaterThanOrEqualTo140OrDbpGreaterThanOrEqualTo90InterventionsDeclined(object parent, ref long lastId)
		{
			DataCondition		tmpDc							= null;
			DataCondition		tmpDc2							= null;
			DataMatch			dataMatch1						= null;

			tmpDc											= new DataCondition(parent, null, ref lastId);
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.AND;
			tmpDc.boolValueTarget							= false;

			dataMatch1										= new DataMatch(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.logicList, dataMatch1);
			dataMatch1.logicalOperator						= EnumTypes.LogicalOperator.AND;
			dataMatch1.matchDataWrapId						= true;
			dataMatch1.addMatchingToTargetDataWrap			= true;

			//			10c ReasonForNotDoing_2.16.840.1.113883.3.600.1.1501
			dataMatch1.codeTrigger							= new DataCondition(dataMatch1, EnumTypes_CQM.DataType.ReasonNotOrdered, ref lastId);
			dataMatch1.codeTrigger.logicalOperator			= EnumTypes.LogicalOperator.AND;
			dataMatch1.codeTrigger.CodeRangeColl			= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1582");
			// The referral order is the first child, as in the 130-139 declined group.
			tmpDc2											= new DataCondition(tmpDc, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.entryType								= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;
			tmpDc2.CodeRangeColl							= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1580");


			// Created with no data type and given dataTypeArr instead, so one node covers both
			// medication data types; entryType is still MedicationOrder.
			tmpDc2											= new DataCondition(tmpDc, null, ref lastId);
			tmpDc2.dataTypeArr								= new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.MedicationOrder, EnumTypes_CQM.DataType.MedicationActive };
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.entryType								= EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;
			tmpDc2.CodeRangeColl							= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.1577");

			tmpDc2											= laboratoryTestOrEcgForHypertensionNotOrdered(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;

			// Uses the same intervention value set as the root of the chained interventions
			// builder, here as a plain child without any match.
			tmpDc2											= new DataCondition(tmpDc, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.entryType								= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;
			tmpDc2.CodeRangeColl							= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1578");

			//			Non-pharmacological interventions: Brief Behavioral intervention, Intensive Behavioral, Dyslipidemia referral diet encouraged, Individual smoking behavior OR Lifestyle change
			//			OR Intervention, Order: Dyslipidemia referral for lifestyle change
			//			OR Intervention, Order Individual smoking behavior and exposure reduction
			//			OR Intervention, Order: Lifestyle change management					2.16.840.1.113883.3.526.3.1583 | Lifestyle change management | [Value Set Name RightCare: Purchasing Decisions Support]
			tmpDc2											= nonPharmacologicalInterventionNotOrdered(tmpDc, ref lastId);
			ValneVo.Add(ref tmpDc.subColl.list, tmpDc2);
			tmpDc2.logicalOperator							= EnumTypes.LogicalOperator.OR;

			return tmpDc;
		}

		/// <summary>
		/// Has the same three-child lab/ECG structure as laboratoryTestOrEcgForHypertension, with
		/// boolValueTarget false on the root and no MIPS override. Its two inline LOINC codes and
		/// its value set have to be kept equal to those in that builder.
		/// </summary>
		protected virtual DataCondition laboratoryTestOrEcgForHypertensionNotOrdered(object parent, ref long lastId)
		{
			//Note: LOINC codes retrieved from CMS programing spec v10, SM_EH_OrderForHypertensionFollowUpMIPS.xml (data criteria - headers)
			//		5.1 laboratoryTest
			//			5.1.1 LOINC code = urinalysisOrderedCodeSetLoinc
			//			5.1.2 LOINC code = chemistryOrderedCodeSetLoinc
			//			5.1.3 LOINC code = hemaPanelOrderedCodeSetLoinc
			//		5.2 ECG 12 channel
			//			5.2.1 LOINC code = 34788-5 | IC 1_12 | EKG 12 Channel panel | http://loinc.org/
			//			5.2.2 LOINC code = 11524-6 | IR | EKG study | 2.16.840.1.113883.6.1
			//5.1	Laboratory Test Order or Diagnostic Study Order
			//a. Code: At least one of the following codes from the 2021 Standards Code System:
			//		"34534-8" based on a service encounter that occurred during the measurement period
			//5.2	Laboratory Test Order, Performed
			//a. Code: At least one of the following codes from ValueSet 2.16.840.1.113883.3.600.1482* (Cat1) based on a service encounter that occurred during the measurement period and the Management Plan is communicated to Other Care Professionals (updated code sets not yet updated in Bonnie)
			DataCondition		ecgDc							= null;
			DataCondition		tmpDc							= null;

			// The false flag sits only on the root; the three children below are built exactly
			// like the ordered version.
			ecgDc											= new DataCondition(parent, null, ref lastId);
			ecgDc.logicalOperator							= EnumTypes.LogicalOperator.AND;
			ecgDc.boolValueTarget							= false;

			tmpDc											= new DataCondition(ecgDc, EnumTypes_CQM.DataType.DiagnosticStudyOrdered, ref lastId);
			ValneVo.Add(ref ecgDc.subColl.list, tmpDc);
			tmpDc.entryType									= EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyOrder;
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl								= new CodeRangeCollection(new List<CodeRange>() { new CodeRange(new Code("34534-8", "EKG 12 channel panel", null, "2.16.840.1.113883.6.1", "LOINC", null)) });

			tmpDc											= new DataCondition(ecgDc, EnumTypes_CQM.DataType.DiagnosticStudyOrdered, ref lastId);
			ValneVo.Add(ref ecgDc.subColl.list, tmpDc);
			tmpDc.entryType									= EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyOrder;
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl								= new CodeRangeCollection(new List<CodeRange>() { new CodeRange(new Code("11524-6", "EKG study", null, "2.16.840.1.113883.6.1", "LOINC", null)) });

			tmpDc											= new DataCondition(ecgDc, EnumTypes_CQM.DataType.LabTest, ref lastId);
			ValneVo.Add(ref ecgDc.subColl.list, tmpDc);
			tmpDc.entryType									= EnumTypes_CQM.QrdaCat1EntryType.LaboratoryTestOrder;
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl								= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1482");

			return ecgDc;
		}

		/// <summary>
		/// Uses the same five value sets as nonPharmacologicalInterventions, in the same order,
		/// with boolValueTarget false on the InterventionOrder root; the children do not set it.
		/// Callers hang the result in a subColl and tag it OR.
		/// </summary>
		protected virtual DataCondition nonPharmacologicalInterventionNotOrdered(object parent, ref long lastId)
		{
			//Note: LOINC codes retrieved from CMS programing spec v10, SM_EH_OrderForHypertensionFollowUpMIPS.xml (data criteria - headers)
			//		10a Intervention_Not_Done_2.16.840.1.113883.3.600.1.1501
			//		10b Intervention_Not_Done_2.16.840.1.113883.3.600.1.1501
			DataCondition		interventionOrderDc				= null;
			DataCondition		tmpDc							= null;

			// The root carries the data type, the entry type and the false flag; the coded
			// children only narrow the codes.
			interventionOrderDc								= new DataCondition(parent, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			interventionOrderDc.entryType					= EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			interventionOrderDc.logicalOperator				= EnumTypes.LogicalOperator.AND;
			interventionOrderDc.boolValueTarget				= false;

			//			Non-pharmacological interventions: Brief Behavioral intervention, Intensive Behavioral, Dyslipidemia referral diet encouraged, Individual smoking behavior OR Lifestyle change
			//			OR Intervention, Order: Dyslipidemia referral for lifestyle change
			//			OR Intervention, Order Individual smoking behavior and exposure reduction
			//			OR Intervention, Order: Lifestyle change management					2.16.840.1.113883.3.526.3.1583 | Lifestyle change management | [Value Set Name RightCare: Purchasing Decisions Support]
			tmpDc											= new DataCondition(interventionOrderDc, null, ref lastId);
			ValneVo.Add(ref interventionOrderDc.subColl.list, tmpDc);
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.OR;
            // The first of five OR children. Adding or removing a value set here without the same
            // change in nonPharmacologicalInterventions leaves the ordered and not-ordered forms
            // covering different codes.
            tmpDc.CodeRangeColl								= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1581");

			tmpDc											= new DataCondition(interventionOrderDc, null, ref lastId);
			ValneVo.Add(ref interventionOrderDc.subColl.list, tmpDc);
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl								= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1510");

			tmpDc											= new DataCondition(interventionOrderDc, null, ref lastId);
			ValneVo.Add(ref interventionOrderDc.subColl.list, tmpDc);
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl								= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1515");

			tmpDc											= new DataCondition(interventionOrderDc, null, ref lastId);
			ValneVo.Add(ref interventionOrderDc.subColl.list, tmpDc);
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl								= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1518");

			tmpDc											= new DataCondition(interventionOrderDc, null, ref lastId);
			ValneVo.Add(ref interventionOrderDc.subColl.list, tmpDc);
			tmpDc.logicalOperator							= EnumTypes.LogicalOperator.OR;
            tmpDc.CodeRangeColl								= getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1583");

			return interventionOrderDc;
		}
	}
}
