/*
 * Builds a single template tree of DataCondition, TimePeriod, AgeTarget and DataMatch nodes for
 * measure Cqm2 version 10, and gives each caller the result of TemplateClone on that template.
 * getMeasureSpec builds the template under a lock on first use and calls initLogic on it. The
 * initLogic2 override sets the measure identity, builds the five population portions in a fixed
 * order, adds a payer portion, and then applies the embedded spec XML. The portion builders share
 * helper methods that build a new subtree on every call, such as the qualifying encounter and the
 * most-recent screening conditions. Each DataCondition, TimePeriod, AgeTarget and DataMatch
 * constructor receives lastId by ref, so one id counter runs through the whole build.
 */
using System;
using System.Collections.Generic;
using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    using LogicEnums = PrineVex.EnumTypes;
	/// <summary>
	/// Specialization of ClinicalQualityMeasureSpec for Cqm2 version 10. The protected hooks supply
	/// the version number, the value set year and the spec XML. Each initLogic_* override inserts
	/// its portion root into dataConditionList and also returns that root.
	/// </summary>
	public class ClinicalQualityMeasureSpec_2v10 : ClinicalQualityMeasureSpec
	{
		#region Members

		/// <summary>
		/// Set to true only after the template has been fully built. It is read once outside the
		/// lock as a fast path and again inside it, so a caller that waited on the lock does not
		/// rebuild a finished template.
		/// </summary>
		private static bool measureSpec_isInit = false;
		/// <summary>
		/// Monitor used only by getMeasureSpec, to serialize the first build of the template.
		/// </summary>
		private static readonly Object measureSpec_lockObj = new Object();
		/// <summary>
		/// Shared template, written only inside the lock. getMeasureSpec never returns this
		/// instance; it returns the result of TemplateClone on it.
		/// </summary>
		private static ClinicalQualityMeasureSpec_2v10 measureSpec = null;

		/// <summary>
		/// Returns a TemplateClone of the shared template and builds the template on the first
		/// call. The first caller's lastId is advanced by both the one-time build and the clone.
		/// Later callers pass lastId only to TemplateClone.
		/// </summary>
		public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
		{
			// Fast path. Once the flag is true, callers skip the lock entirely and go straight to
			// TemplateClone.
			if (measureSpec_isInit == false)
			{
				lock (measureSpec_lockObj)
				{
					// Re-checked under the lock. A thread that blocked while another thread was
					// building finds the flag true here and skips construction.
					if (measureSpec_isInit == false)
					{
						// The field is assigned before initLogic runs. If initLogic throws, the
						// flag stays false, and the next caller replaces this partly built
						// instance with a new one.
						measureSpec = new ClinicalQualityMeasureSpec_2v10();
						measureSpec.initLogic(ref lastId);
						// Flipped only after initLogic returns, so the unlocked check above lets
						// callers through only once the tree is complete.
						measureSpec_isInit = true;
					}
				}
			}

			// TemplateClone receives the same lastId reference, so any ids it assigns continue
			// from the counter the caller passed in.
			return measureSpec.TemplateClone(ref lastId);
		}

		/// <summary>
		/// Three hooks identify the edition together: value set year v2021 here, version 10 below,
		/// and the CMS2v10 embedded resource.
		/// </summary>
		protected override ValueSet.Version getValueSetVersion() { return ValueSet.Version.v2021; }

		protected override int getVersion() { return 10; }
		/// <summary>
		/// initLogic2 hands this XML to initFromSpecXml, but only after the hand-built tree already
		/// exists.
		/// </summary>
		protected override string getSpecXmlStr() { return Files1.Properties.Resources.CMS2v10; }

		/// <summary>
		/// Sets the measure identity, builds each population portion, adds the payer condition and
		/// finally applies the spec XML. The order of the portion calls matters:
		/// initLogic_denominator looks up the initial population node in dataConditionList, so
		/// initLogic_initialPopulation must run first. The roots returned by the portion builders
		/// are ignored here, because each builder has already inserted its root into
		/// dataConditionList.
		/// </summary>
		public override void initLogic2(ref long lastId)
		{
			DataCondition dataCond = null;

			// version is read from getVersion rather than written as a literal, so it always
			// follows that hook.
			measureType = EnumTypes_CQM.MeasureType.eCqm;
			measure = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm2;
			version = getVersion();

			#region denominator

			initLogic_initialPopulation(ref lastId);
			initLogic_denominator(ref lastId);
			initLogic_numerator(ref lastId);
			initLogic_denominatorException(ref lastId);
			initLogic_denominatorExclusion(ref lastId);

			// The payer characteristic is its own portion, built inline rather than through an
			// initLogic_* override. It is inserted through the same portion-type comparer as the
			// other roots, and its codes come from a single SQLite value set.
			dataCond = new DataCondition(this, EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer, EnumTypes_CQM.DataType.PatientCharacteristicPayer, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
			dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;
			dataCond.logicalOperator = LogicEnums.LogicalOperator.AND;

            //Standard Override ValueSets
            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            // Maps the MIPS standard to the override value set id given here. The same override
            // pair is repeated on several portion roots and helper subtrees below.
            dataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			// Code ranges are read while the template is built, so they are already part of the
			// tree that TemplateClone is later called on.
			dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");

			// Applied last, so whatever initFromSpecXml reads or changes sees the complete tree,
			// including all portions and the payer condition.
			initFromSpecXml(getSpecXmlStr());

			#endregion
		}

		#region Initial Population

		/// <summary>
		/// Builds the initial population root, an AND of two children. One child is an age
		/// condition of yearValue 12 with GreaterThanOrEqualTo. The other is an encounter condition
		/// whose codes come from two ORed SQLite value sets. initLogic_denominator later finds this
		/// root in dataConditionList and reparents it.
		/// </summary>
		protected override DataCondition initLogic_initialPopulation(ref long lastId)
		{
			DataCondition dataCond1 = null;
			DataCondition dataCond2 = null;
            DataCondition dataCond3 = null;
			TimePeriod timePeriod = null;

			#region init population

			// The parent is null here, whereas the other portion roots are built with this as
			// parent. initLogic_denominator later sets the parent to the denominator node.
			dataCond1 = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond1, DataCondition.CompareCqmPortionType());

			//Standard Override ValueSets
			dataCond1.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCond1.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			dataCond1.logicalOperator = LogicEnums.LogicalOperator.AND;

			// dataCond2 holds only the age target. It and dataCond3 below are siblings in
			// dataCond1.subColl, joined by AND.
			dataCond2 = new DataCondition(dataCond1, null, ref lastId);
			ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
			dataCond2.logicalOperator = LogicEnums.LogicalOperator.AND;

            #region patient age is 12 years or older at start of measurement period

            // The AgeTarget's own timePeriod is an AND wrapper around two ORed alternatives. Both
            // alternatives pivot on PivotStart over TargetStartToWholeTargetRange with type
            // Starts.
            dataCond2.ageTarget = new AgeTarget(dataCond2, ref lastId);
				dataCond2.ageTarget.logicalOperator = LogicEnums.LogicalOperator.AND;
				dataCond2.ageTarget.equalityOperator = LogicEnums.EqualityOperator.GreaterThanOrEqualTo;
				dataCond2.ageTarget.yearValue = 12;
				dataCond2.ageTarget.timePeriod = new TimePeriod(dataCond2.ageTarget, ref lastId);
				dataCond2.ageTarget.timePeriod.logicalOperator = LogicEnums.LogicalOperator.AND;
				// First alternative: direction After with LessThanOrEqualTo. The second
				// alternative, built next, uses direction Start and sets no equalityOperator.
				// Because both are OR-joined, either one passing is enough for the wrapper.
				timePeriod = new TimePeriod(dataCond2.ageTarget.timePeriod, ref lastId);
				ValneVo.Add(ref dataCond2.ageTarget.timePeriod.subColl.list, timePeriod);
				timePeriod.logicalOperator = LogicEnums.LogicalOperator.OR;
				timePeriod.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
				timePeriod.pivotDirection = LogicEnums.PivotDirection.After;
				timePeriod.equalityOperator = LogicEnums.EqualityOperator.LessThanOrEqualTo;
				timePeriod.targetPivot = LogicEnums.TargetPivot.PivotStart;
				timePeriod.type = LogicEnums.Type.Starts;

				timePeriod = new TimePeriod(dataCond2.ageTarget.timePeriod, ref lastId);
				ValneVo.Add(ref dataCond2.ageTarget.timePeriod.subColl.list, timePeriod);
				timePeriod.logicalOperator = LogicEnums.LogicalOperator.OR;
				timePeriod.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
				timePeriod.pivotDirection = LogicEnums.PivotDirection.Start;
				timePeriod.targetPivot = LogicEnums.TargetPivot.PivotStart;
				timePeriod.type = LogicEnums.Type.Starts;

				// This encounter condition is built inline with the same two value sets as
				// qualifyingEncounterDuringMeasurementPeriod. It differs in that its timePeriod
				// has pivotRange eFull, which the helper leaves unset. Editing the helper does not
				// change this copy.
				dataCond3 = new DataCondition(dataCond1, EnumTypes_CQM.DataType.Encounter, ref lastId);
				ValneVo.Add(ref dataCond1.subColl.list, dataCond3);
				dataCond3.logicalOperator = LogicEnums.LogicalOperator.AND;
				dataCond3.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
				dataCond3.timePeriod = new TimePeriod(dataCond3, ref lastId);
				dataCond3.timePeriod.pivotRange = LogicEnums.PivotRange.eFull;
				dataCond3.timePeriod.pivotDirection = LogicEnums.PivotDirection.Within;
				dataCond3.timePeriod.type = LogicEnums.Type.Starts;

				// Reusing the dataCond2 variable only moves the local reference. The age node
				// already stored in dataCond1.subColl stays in place.
				dataCond2 = new DataCondition(dataCond3, null, ref lastId);
				ValneVo.Add(ref dataCond3.subColl.list, dataCond2);
				dataCond2.logicalOperator = LogicEnums.LogicalOperator.OR;
				dataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1916");

				dataCond2 = new DataCondition(dataCond3, null, ref lastId);
				ValneVo.Add(ref dataCond3.subColl.list, dataCond2);
				dataCond2.logicalOperator = LogicEnums.LogicalOperator.OR;
				dataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1022");

            #endregion

            #endregion

            // initLogic2 does not use this return value; initLogic_denominator reaches the node
            // through dataConditionList instead.
            return dataCond1;
		}

		#endregion

		#region denominator section

		/// <summary>
		/// Builds the denominator as an AND root whose only child is the existing initial
		/// population node. The initial population subtree is therefore shared, not rebuilt.
		/// </summary>
		protected override DataCondition initLogic_denominator(ref long lastId)
		{
			DataCondition dataCond1 = null;
			DataCondition dataCond2 = null;
			DataCondition initialPopulationDataCond = null;

			#region denominator

			dataCond1 = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Denominator, null, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond1, DataCondition.CompareCqmPortionType());
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.AND;

            // A probe used only as a search key. It carries the InitialPopulation portion so that
            // CompareCqmPortionType can locate the real root. The extra false argument selects a
            // different constructor overload from the one used elsewhere, and the probe is never
            // added to any list.
            dataCond2 = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, false, ref lastId);
			// This lookup depends on initLogic_initialPopulation having already inserted its root,
			// which is why initLogic2 calls that builder first.
			initialPopulationDataCond = ValneVo.SearchList_GetFirstMatching(dataCond2, dataConditionList, DataCondition.CompareCqmPortionType());
			// After these two lines the same object sits both in dataConditionList under its own
			// portion and in the denominator's subColl. Its parent now points at the denominator.
			initialPopulationDataCond.parent = dataCond1;
			ValneVo.Add(ref dataCond1.subColl.list, initialPopulationDataCond);
			#endregion


			// As with the other builders, initLogic2 discards this return value.
			return dataCond1;
		}
		#endregion

		#region numerator section

		/// <summary>
		/// Builds the numerator root, an AND node of data type AssessmentPerformed with three OR
		/// branches: ages 12–16, 17 and over, and 18 and over. Each branch ANDs an age check with a
		/// container of ORed screening outcomes. Example: a 15-year-old can pass only the first
		/// branch, through adolescent outcomes. A 17-year-old can pass only the second, where
		/// adolescent or adult outcomes both count. A 40-year-old matches both the second and third
		/// branches.
		/// </summary>
		protected override DataCondition initLogic_numerator(ref long lastId)
		{
			DataCondition dataCond1 = null;
			DataCondition dataCond2 = null;
			DataCondition dataCond3 = null;
			DataCondition dataCond4 = null;

			#region numerator

			dataCond1 = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, EnumTypes_CQM.DataType.AssessmentPerformed, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond1, DataCondition.CompareCqmPortionType());
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.AND;

            //Standard Override ValueSets
            dataCond1.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond1.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			#region patient age is between 12 and 16 years

			// Branch for ages 12–16. Its first child is the age range and its second is an AND
			// container that collects the alternative outcomes.
			dataCond2 = new DataCondition(dataCond1, null, ref lastId);
			ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
			dataCond2.logicalOperator = LogicEnums.LogicalOperator.OR;

			// The helper returns an AND wrapper holding two age targets, ≥12 and ≤16. The operator
			// is set again here after the wrapper is added.
			dataCond3 = patientAge12To16YearsAtStartOfMeasurementPeriod(dataCond2, ref lastId);
			ValneVo.Add(ref dataCond2.subColl.list, dataCond3);
			dataCond3.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond3 = new DataCondition(dataCond2, null, ref lastId);
			ValneVo.Add(ref dataCond2.subColl.list, dataCond3);
			dataCond3.logicalOperator = LogicEnums.LogicalOperator.AND;

			// First outcome: the most recent adolescent screening carries the negative finding
			// code. The second outcome, added next, requires a positive most-recent screening plus
			// follow-up. The two are OR-joined inside the container.
			dataCond4 = hasMostRecentAdolescentScreeningNegative(dataCond3, ref lastId);
			ValneVo.Add(ref dataCond3.subColl.list, dataCond4);
			dataCond4.logicalOperator = LogicEnums.LogicalOperator.OR;

			dataCond4 = mostRecentAdolescentScreeningPositiveAndFollowUpProvided(dataCond3, ref lastId);
			ValneVo.Add(ref dataCond3.subColl.list, dataCond4);
			dataCond4.logicalOperator = LogicEnums.LogicalOperator.OR;

			#endregion

			#region patient age is 17 years or older

			// Branch for ages 17 and over. It repeats the adolescent outcomes and adds both adult
			// outcomes, giving four ORed alternatives. Each helper call builds a new subtree, so
			// no node is shared with the first branch.
			dataCond2 = new DataCondition(dataCond1, null, ref lastId);
			ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
			dataCond2.logicalOperator = LogicEnums.LogicalOperator.OR;

			dataCond3 = patientAge17YearsAtStartOfMeasurementPeriod(dataCond2, ref lastId);
			ValneVo.Add(ref dataCond2.subColl.list, dataCond3);
			dataCond3.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond3 = new DataCondition(dataCond2, null, ref lastId);
			ValneVo.Add(ref dataCond2.subColl.list, dataCond3);
			dataCond3.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond4 = hasMostRecentAdolescentScreeningNegative(dataCond3, ref lastId);
			ValneVo.Add(ref dataCond3.subColl.list, dataCond4);
			dataCond4.logicalOperator = LogicEnums.LogicalOperator.OR;

			dataCond4 = mostRecentAdolescentScreeningPositiveAndFollowUpProvided(dataCond3, ref lastId);
			ValneVo.Add(ref dataCond3.subColl.list, dataCond4);
			dataCond4.logicalOperator = LogicEnums.LogicalOperator.OR;

			// Adult outcomes appear only in this branch and in the 18-and-over branch.
			dataCond4 = hasMostRecentAdultScreeningNegative(dataCond3, ref lastId);
			ValneVo.Add(ref dataCond3.subColl.list, dataCond4);
			dataCond4.logicalOperator = LogicEnums.LogicalOperator.OR;

			dataCond4 = mostRecentAdultScreeningPositiveAndFollowUpProvided(dataCond3, ref lastId);
			ValneVo.Add(ref dataCond3.subColl.list, dataCond4);
			dataCond4.logicalOperator = LogicEnums.LogicalOperator.OR;

			#endregion

			#region patient age is 18 years or older

			// Branch for ages 18 and over, which offers only the two adult outcomes.
			dataCond2 = new DataCondition(dataCond1, null, ref lastId);
			ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
			dataCond2.logicalOperator = LogicEnums.LogicalOperator.OR;

			dataCond3 = patientAge18YearsAtStartOfMeasurementPeriod(dataCond2, ref lastId);
			ValneVo.Add(ref dataCond2.subColl.list, dataCond3);
			dataCond3.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond3 = new DataCondition(dataCond2, null, ref lastId);
			ValneVo.Add(ref dataCond2.subColl.list, dataCond3);
			dataCond3.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond4 = hasMostRecentAdultScreeningNegative(dataCond3, ref lastId);
			ValneVo.Add(ref dataCond3.subColl.list, dataCond4);
			dataCond4.logicalOperator = LogicEnums.LogicalOperator.OR;

			dataCond4 = mostRecentAdultScreeningPositiveAndFollowUpProvided(dataCond3, ref lastId);
			ValneVo.Add(ref dataCond3.subColl.list, dataCond4);
			dataCond4.logicalOperator = LogicEnums.LogicalOperator.OR;

			#endregion

			#endregion

			// initLogic2 discards this root as well; the node stays reachable through
			// dataConditionList.
			return dataCond1;
		}

		/// <summary>
		/// Returns an AND wrapper with two children, each holding one AgeTarget. The first is
		/// yearValue 12 with GreaterThanOrEqualTo; the second is yearValue 16 with
		/// LessThanOrEqualTo. Both use the same pair of ORed time periods. Example: age 16 passes
		/// both checks (16 ≥ 12 and 16 ≤ 16), while age 17 fails the second. The wrapper is not
		/// added to parent here; the caller does that.
		/// </summary>
		protected DataCondition patientAge12To16YearsAtStartOfMeasurementPeriod(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataCondition dataCond1 = null;
			DataCondition dataCond2 = null;
			TimePeriod timePeriod = null;

			dataCond0 = new DataCondition(parent, null, ref lastId);
			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond1 = new DataCondition(parent, null, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.AND;

			// Lower bound. The age target's timePeriod holds two ORed alternatives over
			// TargetStartToWholeTargetRange on PivotStart: one with After and LessThanOrEqualTo,
			// one with Start.
			dataCond1.ageTarget = new AgeTarget(dataCond1, ref lastId);
			dataCond1.ageTarget.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataCond1.ageTarget.equalityOperator = LogicEnums.EqualityOperator.GreaterThanOrEqualTo;
			dataCond1.ageTarget.yearValue = 12;
			dataCond1.ageTarget.timePeriod = new TimePeriod(dataCond1.ageTarget, ref lastId);
			dataCond1.ageTarget.timePeriod.logicalOperator = LogicEnums.LogicalOperator.AND;

			timePeriod = new TimePeriod(dataCond1.ageTarget.timePeriod, ref lastId);
			ValneVo.Add(ref dataCond1.ageTarget.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
			timePeriod.pivotDirection = LogicEnums.PivotDirection.After;
			timePeriod.equalityOperator = LogicEnums.EqualityOperator.LessThanOrEqualTo;
			timePeriod.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod.type = LogicEnums.Type.Starts;

			timePeriod = new TimePeriod(dataCond1.ageTarget.timePeriod, ref lastId);
			ValneVo.Add(ref dataCond1.ageTarget.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
			timePeriod.pivotDirection = LogicEnums.PivotDirection.Start;
			timePeriod.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod.type = LogicEnums.Type.Starts;

			dataCond2 = new DataCondition(parent, null, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond2);
			dataCond2.logicalOperator = LogicEnums.LogicalOperator.AND;

			// Upper bound. It uses the same two time-period alternatives as the lower bound; only
			// equalityOperator and yearValue differ.
			dataCond2.ageTarget = new AgeTarget(dataCond2, ref lastId);
			dataCond2.ageTarget.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataCond2.ageTarget.equalityOperator = LogicEnums.EqualityOperator.LessThanOrEqualTo;
			dataCond2.ageTarget.yearValue = 16;
			dataCond2.ageTarget.timePeriod = new TimePeriod(dataCond2.ageTarget, ref lastId);
			dataCond2.ageTarget.timePeriod.logicalOperator = LogicEnums.LogicalOperator.AND;

			timePeriod = new TimePeriod(dataCond2.ageTarget.timePeriod, ref lastId);
			ValneVo.Add(ref dataCond2.ageTarget.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
			timePeriod.pivotDirection = LogicEnums.PivotDirection.After;
			timePeriod.equalityOperator = LogicEnums.EqualityOperator.LessThanOrEqualTo;
			timePeriod.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod.type = LogicEnums.Type.Starts;

			timePeriod = new TimePeriod(dataCond2.ageTarget.timePeriod, ref lastId);
			ValneVo.Add(ref dataCond2.ageTarget.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
			timePeriod.pivotDirection = LogicEnums.PivotDirection.Start;
			timePeriod.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod.type = LogicEnums.Type.Starts;
			return dataCond0;
		}

		/// <summary>
		/// Builds a new most-recent adolescent screening node and appends a second DataMatch whose
		/// trigger carries only the negative finding code. This narrows the uncoded result match
		/// that mostRecentAdolescentDepressionScreening already added. The new DataMatch lands
		/// after the MostRecent entry in logicList.
		/// </summary>
		protected DataCondition hasMostRecentAdolescentScreeningNegative(object parent, ref long lastId)
		{
			DataCondition adolescentDepressionScreeningDataCond0 = null;
			DataMatch dataMatch = null;
			adolescentDepressionScreeningDataCond0 = mostRecentAdolescentDepressionScreening(parent, ref lastId);
			adolescentDepressionScreeningDataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;

			// matchDataWrapId and addMatchingToTargetDataWrap are set to true on every DataMatch
			// in this class.
			dataMatch = new DataMatch(adolescentDepressionScreeningDataCond0, ref lastId);
			ValneVo.Add(ref adolescentDepressionScreeningDataCond0.logicList, dataMatch);
			dataMatch.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataMatch.matchDataWrapId = true;
			dataMatch.addMatchingToTargetDataWrap = true;

			// The finding code is built inline with its code system id, code system name and value
			// set id, rather than loaded from SQLite.
			dataMatch.codeTrigger = new DataCondition(adolescentDepressionScreeningDataCond0.codeMatch, EnumTypes_CQM.DataType.DepressionScreeningResult, ref lastId);
			dataMatch.codeTrigger.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>()
				{
					new CodeRange(new Code("428171000124102", "Depression screening negative (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", "2.16.840.1.113883.3.526.3.1564"))
				});
	   
			return adolescentDepressionScreeningDataCond0;
		}

		/// <summary>
		/// Builds an adolescent screening assessment with a single LOINC code. It is timed against
		/// a qualifying encounter, linked to a result through a DataMatch, and limited to the most
		/// recent occurrence. When the method returns, logicList holds, in order, a TimePeriod, a
		/// DataMatch and the MostRecent occurrance value.
		/// </summary>
		protected DataCondition mostRecentAdolescentDepressionScreening(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataMatch dataMatch = null;
			TimePeriod timePeriod1 = null;
			TimePeriod timePeriod2 = null;

			dataCond0 = new DataCondition(parent, EnumTypes_CQM.DataType.AdolescentDepressionScreeningAssessment, ref lastId);
			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataCond0.entryType = EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed;
			dataCond0.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>()
				{
					new CodeRange(new Code("73831-0", "Adolescent depression screening assessment", null, "2.16.840.1.113883.6.1", "LOINC", null))
				});

			#region measurement period

			// timePeriod1 is an AND wrapper over two ORed alternatives. Each alternative owns its
			// own qualifying encounter subtree.
			timePeriod1 = new TimePeriod(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.logicList, timePeriod1);
			timePeriod1.logicalOperator = LogicEnums.LogicalOperator.AND;

			// First alternative: Within, with targetPivot_dayOf set, PivotStart and type Exists,
			// compared against the encounter attached as dataCond.
			timePeriod2 = new TimePeriod(timePeriod1, ref lastId);
			ValneVo.Add(ref timePeriod1.subColl.list, timePeriod2);
			timePeriod2.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod2.pivotDirection = LogicEnums.PivotDirection.Within;
			timePeriod2.targetPivot_dayOf = true;
			timePeriod2.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod2.type = LogicEnums.Type.Exists;

			// The helper is called once per alternative, so the two encounter subtrees are
			// separate objects with separate ids.
			timePeriod2.dataCond = qualifyingEncounterDuringMeasurementPeriod(timePeriod2, ref lastId);

			// Second alternative: After with LessThanOrEqualTo and an offset of 14.0 Days over
			// TargetStartToWholeTargetRange. Example: a separation of 14 days on the After side
			// passes (14 ≤ 14), while 15 days does not.
			timePeriod2 = new TimePeriod(timePeriod1, ref lastId);
			ValneVo.Add(ref timePeriod1.subColl.list, timePeriod2);
			timePeriod2.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod2.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
			timePeriod2.equalityOperator = LogicEnums.EqualityOperator.LessThanOrEqualTo;
			timePeriod2.offset = 14.0;
			timePeriod2.timeType = LogicEnums.TimeType.Days;
			timePeriod2.pivotDirection = LogicEnums.PivotDirection.After;
			timePeriod2.targetPivot_dayOf = true;
			timePeriod2.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod2.type = LogicEnums.Type.Exists;

			timePeriod2.dataCond = qualifyingEncounterDuringMeasurementPeriod(timePeriod2, ref lastId);

			#endregion

			#region screening result

			// This result DataMatch has a DepressionScreeningResult trigger with no code ranges.
			// The negative and positive helpers later append their own coded DataMatch.
			dataMatch = new DataMatch(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.logicList, dataMatch);
			dataMatch.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataMatch.matchDataWrapId = true;
			dataMatch.addMatchingToTargetDataWrap = true;

			dataMatch.codeTrigger = new DataCondition(dataCond0.codeMatch, EnumTypes_CQM.DataType.DepressionScreeningResult, ref lastId);
			dataMatch.codeTrigger.logicalOperator = LogicEnums.LogicalOperator.AND;

			#endregion

			// MostRecent is appended after the time and result entries. logicList therefore holds
			// mixed entry types: TimePeriod, DataMatch and an enum value.
			ValneVo.Add(ref dataCond0.logicList, LogicEnums.Occurrance.MostRecent);

			return dataCond0;
		}

		/// <summary>
		/// Builds a performed-encounter condition with a timePeriod of Within and type Starts, and
		/// no pivotRange set. Its codes come from two ORed SQLite value sets. Callers attach the
		/// result as a TimePeriod's dataCond. Each call returns a new subtree, so the finished
		/// template holds many separate copies.
		/// </summary>
		protected DataCondition qualifyingEncounterDuringMeasurementPeriod(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataCondition dataCond1 = null;

			dataCond0 = new DataCondition(parent, EnumTypes_CQM.DataType.Encounter, ref lastId);
			dataCond0.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;

			//Standard Override ValueSets
			dataCond0.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCond0.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond0.timePeriod = new TimePeriod(dataCond0, ref lastId);
			dataCond0.timePeriod.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataCond0.timePeriod.pivotDirection = LogicEnums.PivotDirection.Within;
			dataCond0.timePeriod.type = LogicEnums.Type.Starts;

			dataCond1 = new DataCondition(dataCond0, null, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			// getCodeRangeCollFromSqlite runs on every call of this helper, so the same value sets
			// are read again for each copy.
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1916");

			dataCond1 = new DataCondition(dataCond0, null, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1022");
			return dataCond0;
		}

		/// <summary>
		/// Builds an AND wrapper with two children. The first is a new most-recent adolescent
		/// screening with an extra DataMatch on the positive finding code. The second is the
		/// follow-up order group, tied by a TimePeriod to a qualifying encounter. Both children are
		/// AND-joined.
		/// </summary>
		protected DataCondition mostRecentAdolescentScreeningPositiveAndFollowUpProvided(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataCondition dataCond1 = null;
			DataMatch dataMatch = null;
			TimePeriod timePeriod0 = null;
			TimePeriod timePeriod1 = null;

			dataCond0 = new DataCondition(parent, null, ref lastId);

			//Standard Override ValueSets
			dataCond0.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCond0.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond1 = mostRecentAdolescentDepressionScreening(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.AND;

			// This DataMatch is appended to the screening node, after its MostRecent entry, and
			// narrows the result to the positive finding.
			dataMatch = new DataMatch(dataCond1, ref lastId);
			ValneVo.Add(ref dataCond1.logicList, dataMatch);
			dataMatch.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataMatch.matchDataWrapId = true;
			dataMatch.addMatchingToTargetDataWrap = true;

			dataMatch.codeTrigger = new DataCondition(dataCond0.codeMatch, EnumTypes_CQM.DataType.DepressionScreeningResult, ref lastId);
			dataMatch.codeTrigger.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>()
				{
					new CodeRange(new Code("428181000124104", "Depression screening positive (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", "2.16.840.1.113883.3.526.3.1565"))
				});

			// The follow-up group is one of a medication order or two intervention orders, each
			// coded from its own SQLite value set.
			dataCond1 = followUpForPositiveAdolescentDepressionScreening(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.AND;

			// The follow-up's TimePeriod wraps a single OR alternative that uses its own encounter
			// subtree.
			timePeriod0 = new TimePeriod(dataCond1, ref lastId);
			ValneVo.Add(ref dataCond1.logicList, timePeriod0);
			timePeriod0.logicalOperator = LogicEnums.LogicalOperator.AND;

			timePeriod1 = new TimePeriod(timePeriod0, ref lastId);
			ValneVo.Add(ref timePeriod0.subColl.list, timePeriod1);
			timePeriod1.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod1.pivotDirection = LogicEnums.PivotDirection.Within;
			timePeriod1.targetPivot_dayOf = true;
			// LookbackTime_StartTime is used here, whereas the screening nodes use PivotStart. The
			// remaining settings are Within, targetPivot_dayOf and Exists.
			timePeriod1.targetPivot = LogicEnums.TargetPivot.LookbackTime_StartTime;
			timePeriod1.type = LogicEnums.Type.Exists;

			timePeriod1.dataCond = qualifyingEncounterDuringMeasurementPeriod(timePeriod1, ref lastId);

			return dataCond0;
		}

		/// <summary>
		/// Returns an AND wrapper holding three ORed children: one MedicationOrder and two
		/// InterventionOrder conditions. Each child's entryType matches its data type, and its
		/// codes are loaded per call from its own value set id.
		/// </summary>
		protected DataCondition followUpForPositiveAdolescentDepressionScreening(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataCondition dataCond1 = null;

			dataCond0 = new DataCondition(parent, null, ref lastId);

			//Standard Override ValueSets
			dataCond0.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCond0.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond1 = new DataCondition(dataCond0, EnumTypes_CQM.DataType.MedicationOrder, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			dataCond1.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1567");

			dataCond1 = new DataCondition(dataCond0, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			dataCond1.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1570");

			dataCond1 = new DataCondition(dataCond0, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			dataCond1.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1569");

			return dataCond0;
		}

		/// <summary>
		/// Returns an AND wrapper with a single AgeTarget of yearValue 17 with GreaterThanOrEqualTo
		/// and no upper bound, anchored by the same two ORed time periods. Example: ages 17 and 80
		/// pass, age 16 fails.
		/// </summary>
		protected DataCondition patientAge17YearsAtStartOfMeasurementPeriod(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataCondition dataCond1 = null;
			TimePeriod timePeriod = null;

			dataCond0 = new DataCondition(parent, null, ref lastId);
			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond1 = new DataCondition(parent, null, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond1.ageTarget = new AgeTarget(dataCond1, ref lastId);
			dataCond1.ageTarget.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataCond1.ageTarget.equalityOperator = LogicEnums.EqualityOperator.GreaterThanOrEqualTo;
			dataCond1.ageTarget.yearValue = 17;
			dataCond1.ageTarget.timePeriod = new TimePeriod(dataCond1.ageTarget, ref lastId);
			dataCond1.ageTarget.timePeriod.logicalOperator = LogicEnums.LogicalOperator.AND;

			timePeriod = new TimePeriod(dataCond1.ageTarget.timePeriod, ref lastId);
			ValneVo.Add(ref dataCond1.ageTarget.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
			timePeriod.pivotDirection = LogicEnums.PivotDirection.After;
			timePeriod.equalityOperator = LogicEnums.EqualityOperator.LessThanOrEqualTo;
			timePeriod.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod.type = LogicEnums.Type.Starts;

			timePeriod = new TimePeriod(dataCond1.ageTarget.timePeriod, ref lastId);
			ValneVo.Add(ref dataCond1.ageTarget.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
			timePeriod.pivotDirection = LogicEnums.PivotDirection.Start;
			timePeriod.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod.type = LogicEnums.Type.Starts;

			return dataCond0;
		}

		/// <summary>
		/// Adult counterpart of hasMostRecentAdolescentScreeningNegative. It builds on
		/// mostRecentAdultDepressionScreening and reuses the same negative finding code and value
		/// set id.
		/// </summary>
		protected DataCondition hasMostRecentAdultScreeningNegative(object parent, ref long lastId)
		{
			DataCondition adultDepressionScreeningDataCond0 = null;
			DataMatch dataMatch = null;
			adultDepressionScreeningDataCond0 = mostRecentAdultDepressionScreening(parent, ref lastId);
			adultDepressionScreeningDataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataMatch = new DataMatch(adultDepressionScreeningDataCond0, ref lastId);
			ValneVo.Add(ref adultDepressionScreeningDataCond0.logicList, dataMatch);
			dataMatch.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataMatch.matchDataWrapId = true;
			dataMatch.addMatchingToTargetDataWrap = true;

			dataMatch.codeTrigger = new DataCondition(adultDepressionScreeningDataCond0.codeMatch, EnumTypes_CQM.DataType.DepressionScreeningResult, ref lastId);
			dataMatch.codeTrigger.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>()
				{
					new CodeRange(new Code("428171000124102", "Depression screening negative (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", "2.16.840.1.113883.3.526.3.1564"))
				});

			return adultDepressionScreeningDataCond0;
		}

		/// <summary>
		/// Mirrors mostRecentAdolescentDepressionScreening, but with
		/// AdultDepressionScreeningAssessment and the adult LOINC code. The time alternatives,
		/// result DataMatch and MostRecent entry are repeated here rather than shared, so timing
		/// changes have to be made in both methods.
		/// </summary>
		protected DataCondition mostRecentAdultDepressionScreening(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataMatch dataMatch = null;
			TimePeriod timePeriod1 = null;
			TimePeriod timePeriod2 = null;

			dataCond0 = new DataCondition(parent, EnumTypes_CQM.DataType.AdultDepressionScreeningAssessment, ref lastId);
			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataCond0.entryType = EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed;
			dataCond0.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>()
				{
					new CodeRange(new Code("73832-8", "Adult depression screening assessment", null, "2.16.840.1.113883.6.1", "LOINC", null))
				});

			#region measurement period

			timePeriod1 = new TimePeriod(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.logicList, timePeriod1);
			timePeriod1.logicalOperator = LogicEnums.LogicalOperator.AND;

			timePeriod2 = new TimePeriod(timePeriod1, ref lastId);
			ValneVo.Add(ref timePeriod1.subColl.list, timePeriod2);
			timePeriod2.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod2.pivotDirection = LogicEnums.PivotDirection.Within;
			timePeriod2.targetPivot_dayOf = true;
			timePeriod2.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod2.type = LogicEnums.Type.Exists;

			timePeriod2.dataCond = qualifyingEncounterDuringMeasurementPeriod(timePeriod2, ref lastId);

			timePeriod2 = new TimePeriod(timePeriod1, ref lastId);
			ValneVo.Add(ref timePeriod1.subColl.list, timePeriod2);
			timePeriod2.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod2.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
			timePeriod2.equalityOperator = LogicEnums.EqualityOperator.LessThanOrEqualTo;
			timePeriod2.offset = 14.0;
			timePeriod2.timeType = LogicEnums.TimeType.Days;
			timePeriod2.pivotDirection = LogicEnums.PivotDirection.After;
			timePeriod2.targetPivot_dayOf = true;
			timePeriod2.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod2.type = LogicEnums.Type.Exists;

			timePeriod2.dataCond = qualifyingEncounterDuringMeasurementPeriod(timePeriod2, ref lastId);

			#endregion

			#region screening result

			dataMatch = new DataMatch(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.logicList, dataMatch);
			dataMatch.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataMatch.matchDataWrapId = true;
			dataMatch.addMatchingToTargetDataWrap = true;

			dataMatch.codeTrigger = new DataCondition(dataCond0.codeMatch, EnumTypes_CQM.DataType.DepressionScreeningResult, ref lastId);
			dataMatch.codeTrigger.logicalOperator = LogicEnums.LogicalOperator.AND;

			#endregion

			ValneVo.Add(ref dataCond0.logicList, LogicEnums.Occurrance.MostRecent);

			return dataCond0;
		}

		/// <summary>
		/// Single AgeTarget of yearValue 18 with GreaterThanOrEqualTo and the same time anchoring.
		/// Patients who pass this check also pass the 17-and-over check.
		/// </summary>
		protected DataCondition patientAge18YearsAtStartOfMeasurementPeriod(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataCondition dataCond1 = null;
			TimePeriod timePeriod = null;

			dataCond0 = new DataCondition(parent, null, ref lastId);
			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond1 = new DataCondition(parent, null, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond1.ageTarget = new AgeTarget(dataCond1, ref lastId);
			dataCond1.ageTarget.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataCond1.ageTarget.equalityOperator = LogicEnums.EqualityOperator.GreaterThanOrEqualTo;
			dataCond1.ageTarget.yearValue = 18;
			dataCond1.ageTarget.timePeriod = new TimePeriod(dataCond1.ageTarget, ref lastId);
			dataCond1.ageTarget.timePeriod.logicalOperator = LogicEnums.LogicalOperator.AND;

			timePeriod = new TimePeriod(dataCond1.ageTarget.timePeriod, ref lastId);
			ValneVo.Add(ref dataCond1.ageTarget.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
			timePeriod.pivotDirection = LogicEnums.PivotDirection.After;
			timePeriod.equalityOperator = LogicEnums.EqualityOperator.LessThanOrEqualTo;
			timePeriod.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod.type = LogicEnums.Type.Starts;

			timePeriod = new TimePeriod(dataCond1.ageTarget.timePeriod, ref lastId);
			ValneVo.Add(ref dataCond1.ageTarget.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
			timePeriod.pivotDirection = LogicEnums.PivotDirection.Start;
			timePeriod.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod.type = LogicEnums.Type.Starts;
			return dataCond0;
		}

		/// <summary>
		/// Adult counterpart of the adolescent positive-and-follow-up helper. Apart from the adult
		/// screening node, only the follow-up value set ids differ.
		/// </summary>
		protected DataCondition mostRecentAdultScreeningPositiveAndFollowUpProvided(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataCondition dataCond1 = null;
			DataMatch dataMatch = null;
			TimePeriod timePeriod0 = null;
			TimePeriod timePeriod1 = null;

			dataCond0 = new DataCondition(parent, null, ref lastId);

			//Standard Override ValueSets
			dataCond0.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCond0.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond1 = mostRecentAdultDepressionScreening(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataMatch = new DataMatch(dataCond1, ref lastId);
			ValneVo.Add(ref dataCond1.logicList, dataMatch);
			dataMatch.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataMatch.matchDataWrapId = true;
			dataMatch.addMatchingToTargetDataWrap = true;

			dataMatch.codeTrigger = new DataCondition(dataCond0.codeMatch, EnumTypes_CQM.DataType.DepressionScreeningResult, ref lastId);
			dataMatch.codeTrigger.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>()
				{
					new CodeRange(new Code("428181000124104", "Depression screening positive (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", "2.16.840.1.113883.3.526.3.1565"))
				});

			dataCond1 = followUpForPositiveAdultDepressionScreening(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.AND;

			timePeriod0 = new TimePeriod(dataCond1, ref lastId);
			ValneVo.Add(ref dataCond1.logicList, timePeriod0);
			timePeriod0.logicalOperator = LogicEnums.LogicalOperator.AND;

			timePeriod1 = new TimePeriod(timePeriod0, ref lastId);
			ValneVo.Add(ref timePeriod0.subColl.list, timePeriod1);
			timePeriod1.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod1.pivotDirection = LogicEnums.PivotDirection.Within;
			timePeriod1.targetPivot_dayOf = true;
			timePeriod1.targetPivot = LogicEnums.TargetPivot.LookbackTime_StartTime;
			timePeriod1.type = LogicEnums.Type.Exists;

			timePeriod1.dataCond = qualifyingEncounterDuringMeasurementPeriod(timePeriod1, ref lastId);

			return dataCond0;
		}

		/// <summary>
		/// Adult follow-up group with the same three-way OR shape as the adolescent group but
		/// different value set ids.
		/// </summary>
		protected DataCondition followUpForPositiveAdultDepressionScreening(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataCondition dataCond1 = null;

			dataCond0 = new DataCondition(parent, null, ref lastId);

			//Standard Override ValueSets
			dataCond0.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCond0.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond1 = new DataCondition(dataCond0, EnumTypes_CQM.DataType.MedicationOrder, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			dataCond1.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1566");

			dataCond1 = new DataCondition(dataCond0, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			dataCond1.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1571");

			dataCond1 = new DataCondition(dataCond0, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			dataCond1.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1568");

			return dataCond0;
		}

		#endregion

		#region denominator exception section

		/// <summary>
		/// Builds the denominator exception root with two OR branches, adolescent and adult. Each
		/// branch pairs a reason-not-done assessment joined with NOT and a has-screening node
		/// joined with AND. Unlike the numerator's screening nodes, the has-screening nodes carry
		/// no MostRecent entry.
		/// </summary>
		protected override DataCondition initLogic_denominatorException(ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataCondition dataCond1 = null;
			DataCondition dataCond2 = null;

			#region denominator exception

			dataCond0 = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorException, null, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond0, DataCondition.CompareCqmPortionType());
			dataCond0.logicalOperator = LogicEnums.LogicalOperator.OR;

			//Standard Override ValueSets
			dataCond0.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCond0.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			// Adolescent branch container. The operators of its two children (NOT and AND) are set
			// after each child is added, replacing the AND that each helper sets.
			dataCond1 = new DataCondition(dataCond0, null, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;

			#region medical or patient reason for not screening
			dataCond2 = medicalOrPatientReasonForNotScreeningAdolescentForDepression(dataCond1, ref lastId);
			ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
			dataCond2.logicalOperator = LogicEnums.LogicalOperator.NOT;

			dataCond2 = hasAdolescentDepressionScreening(dataCond1, ref lastId);
			ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
			dataCond2.logicalOperator = LogicEnums.LogicalOperator.AND;
			#endregion

			// Adult branch, with the same shape but built from the adult helpers.
			dataCond1 = new DataCondition(dataCond0, null, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;

			#region medical or patient reason for not screening
			dataCond2 = medicalOrPatientReasonForNotScreeningAdultForDepression(dataCond1, ref lastId);
			ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
			dataCond2.logicalOperator = LogicEnums.LogicalOperator.NOT;

			dataCond2 = hasAdultDepressionScreening(dataCond1, ref lastId);
			ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
			dataCond2.logicalOperator = LogicEnums.LogicalOperator.AND;
			#endregion

			#endregion

			return dataCond0;
		}

		/// <summary>
		/// Builds an adolescent assessment marked with boolValueTarget false, timed Within an
		/// Exists qualifying encounter with no dayOf, pivot or offset. It also gets a DataMatch
		/// whose trigger takes reason-not-done codes from two ORed value sets.
		/// </summary>
		protected DataCondition medicalOrPatientReasonForNotScreeningAdolescentForDepression(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataCondition dataCond1 = null;
			DataMatch dataMatch = null;
			TimePeriod timePeriod0 = null;
			TimePeriod timePeriod1 = null;

			dataCond0 = new DataCondition(parent, EnumTypes_CQM.DataType.AdolescentDepressionScreeningAssessment, ref lastId);
			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataCond0.entryType = EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed;
			dataCond0.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>()
				{
					new CodeRange(new Code("73831-0", "Adolescent depression screening assessment", null, "2.16.840.1.113883.6.1", "LOINC", null))
				});
			// This flag is what separates the node from hasAdolescentDepressionScreening, which
			// uses the same data type and code but leaves boolValueTarget unset.
			dataCond0.boolValueTarget = false;

			#region measurement period

			timePeriod0 = new TimePeriod(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.logicList, timePeriod0);
			timePeriod0.logicalOperator = LogicEnums.LogicalOperator.AND;

			// Only one time alternative is used here, and it sets no targetPivot,
			// targetPivot_dayOf or offset.
			timePeriod1 = new TimePeriod(timePeriod0, ref lastId);
			ValneVo.Add(ref timePeriod0.subColl.list, timePeriod1);
			timePeriod1.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod1.pivotDirection = LogicEnums.PivotDirection.Within;
			timePeriod1.type = LogicEnums.Type.Exists;

			timePeriod1.dataCond = qualifyingEncounterDuringMeasurementPeriod(timePeriod1, ref lastId);
			#endregion

			#region reason not done

			dataMatch = new DataMatch(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.logicList, dataMatch);
			dataMatch.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataMatch.matchDataWrapId = true;
			dataMatch.addMatchingToTargetDataWrap = true;

			// The trigger's parent is the DataMatch itself, whereas the screening result triggers
			// elsewhere take the assessment's codeMatch as parent.
			dataMatch.codeTrigger = new DataCondition(dataMatch, EnumTypes_CQM.DataType.ReasonDepressionScreeningNotDone, ref lastId);
			dataMatch.codeTrigger.logicalOperator = LogicEnums.LogicalOperator.AND;

			// Two ORed code-range children under the trigger; a code from either value set
			// matches.
			dataCond1 = new DataCondition(dataMatch.codeTrigger, null, ref lastId);
			ValneVo.Add(ref dataMatch.codeTrigger.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1582");

			dataCond1 = new DataCondition(dataMatch.codeTrigger, null, ref lastId);
			ValneVo.Add(ref dataMatch.codeTrigger.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");

			#endregion

			return dataCond0;
		}

		/// <summary>
		/// Same construction as mostRecentAdolescentDepressionScreening, except that no MostRecent
		/// occurrance entry is appended, so the screening is not limited to the latest occurrence.
		/// </summary>
		protected DataCondition hasAdolescentDepressionScreening(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataMatch dataMatch = null;
			TimePeriod timePeriod1 = null;
			TimePeriod timePeriod2 = null;

			dataCond0 = new DataCondition(parent, EnumTypes_CQM.DataType.AdolescentDepressionScreeningAssessment, ref lastId);
			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataCond0.entryType = EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed;
			dataCond0.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>()
				{
					new CodeRange(new Code("73831-0", "Adolescent depression screening assessment", null, "2.16.840.1.113883.6.1", "LOINC", null))
				});

			#region measurement period

			timePeriod1 = new TimePeriod(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.logicList, timePeriod1);
			timePeriod1.logicalOperator = LogicEnums.LogicalOperator.AND;

			timePeriod2 = new TimePeriod(timePeriod1, ref lastId);
			ValneVo.Add(ref timePeriod1.subColl.list, timePeriod2);
			timePeriod2.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod2.pivotDirection = LogicEnums.PivotDirection.Within;
			timePeriod2.targetPivot_dayOf = true;
			timePeriod2.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod2.type = LogicEnums.Type.Exists;

			timePeriod2.dataCond = qualifyingEncounterDuringMeasurementPeriod(timePeriod2, ref lastId);

			timePeriod2 = new TimePeriod(timePeriod1, ref lastId);
			ValneVo.Add(ref timePeriod1.subColl.list, timePeriod2);
			timePeriod2.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod2.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
			timePeriod2.equalityOperator = LogicEnums.EqualityOperator.LessThanOrEqualTo;
			timePeriod2.offset = 14.0;
			timePeriod2.timeType = LogicEnums.TimeType.Days;
			timePeriod2.pivotDirection = LogicEnums.PivotDirection.After;
			timePeriod2.targetPivot_dayOf = true;
			timePeriod2.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod2.type = LogicEnums.Type.Exists;

			timePeriod2.dataCond = qualifyingEncounterDuringMeasurementPeriod(timePeriod2, ref lastId);

			#endregion

			#region screening result

			dataMatch = new DataMatch(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.logicList, dataMatch);
			dataMatch.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataMatch.matchDataWrapId = true;
			dataMatch.addMatchingToTargetDataWrap = true;

			dataMatch.codeTrigger = new DataCondition(dataCond0.codeMatch, EnumTypes_CQM.DataType.DepressionScreeningResult, ref lastId);
			dataMatch.codeTrigger.logicalOperator = LogicEnums.LogicalOperator.AND;

			#endregion

			return dataCond0;
		}

		#region medical or patient reason for not screening - adult

		/// <summary>
		/// Adult counterpart of the adolescent reason-not-done helper. It differs only in data type
		/// and LOINC code; boolValueTarget false and the same two reason value sets are kept.
		/// </summary>
		protected DataCondition medicalOrPatientReasonForNotScreeningAdultForDepression(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataCondition dataCond1 = null;
			DataMatch dataMatch = null;
			TimePeriod timePeriod0 = null;
			TimePeriod timePeriod1 = null;

			dataCond0 = new DataCondition(parent, EnumTypes_CQM.DataType.AdultDepressionScreeningAssessment, ref lastId);
			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataCond0.entryType = EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed;
			dataCond0.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>()
				{
					new CodeRange(new Code("73832-8", "Adult depression screening assessment", null, "2.16.840.1.113883.6.1", "LOINC", null))
				});
			dataCond0.boolValueTarget = false;

			#region measurement period

			timePeriod0 = new TimePeriod(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.logicList, timePeriod0);
			timePeriod0.logicalOperator = LogicEnums.LogicalOperator.AND;

			timePeriod1 = new TimePeriod(timePeriod0, ref lastId);
			ValneVo.Add(ref timePeriod0.subColl.list, timePeriod1);
			timePeriod1.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod1.pivotDirection = LogicEnums.PivotDirection.Within;
			timePeriod1.type = LogicEnums.Type.Exists;

			timePeriod1.dataCond = qualifyingEncounterDuringMeasurementPeriod(timePeriod1, ref lastId);
			#endregion

			#region reason not done

			dataMatch = new DataMatch(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.logicList, dataMatch);
			dataMatch.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataMatch.matchDataWrapId = true;
			dataMatch.addMatchingToTargetDataWrap = true;

			dataMatch.codeTrigger = new DataCondition(dataMatch, EnumTypes_CQM.DataType.ReasonDepressionScreeningNotDone, ref lastId);
			dataMatch.codeTrigger.logicalOperator = LogicEnums.LogicalOperator.AND;

			dataCond1 = new DataCondition(dataMatch.codeTrigger, null, ref lastId);
			ValneVo.Add(ref dataMatch.codeTrigger.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1582");

			dataCond1 = new DataCondition(dataMatch.codeTrigger, null, ref lastId);
			ValneVo.Add(ref dataMatch.codeTrigger.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");

			#endregion

			return dataCond0;
		}

		/// <summary>
		/// Adult counterpart of hasAdolescentDepressionScreening, with the same two time
		/// alternatives, an uncoded result DataMatch and no MostRecent entry.
		/// </summary>
		protected DataCondition hasAdultDepressionScreening(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataMatch dataMatch = null;
			TimePeriod timePeriod1 = null;
			TimePeriod timePeriod2 = null;

			dataCond0 = new DataCondition(parent, EnumTypes_CQM.DataType.AdultDepressionScreeningAssessment, ref lastId);
			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataCond0.entryType = EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed;
			dataCond0.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>()
				{
					new CodeRange(new Code("73832-8", "Adult depression screening assessment", null, "2.16.840.1.113883.6.1", "LOINC", null))
				});

			#region measurement period

			timePeriod1 = new TimePeriod(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.logicList, timePeriod1);
			timePeriod1.logicalOperator = LogicEnums.LogicalOperator.AND;

			timePeriod2 = new TimePeriod(timePeriod1, ref lastId);
			ValneVo.Add(ref timePeriod1.subColl.list, timePeriod2);
			timePeriod2.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod2.pivotDirection = LogicEnums.PivotDirection.Within;
			timePeriod2.targetPivot_dayOf = true;
			timePeriod2.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod2.type = LogicEnums.Type.Exists;

			timePeriod2.dataCond = qualifyingEncounterDuringMeasurementPeriod(timePeriod2, ref lastId);

			timePeriod2 = new TimePeriod(timePeriod1, ref lastId);
			ValneVo.Add(ref timePeriod1.subColl.list, timePeriod2);
			timePeriod2.logicalOperator = LogicEnums.LogicalOperator.OR;
			timePeriod2.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
			timePeriod2.equalityOperator = LogicEnums.EqualityOperator.LessThanOrEqualTo;
			timePeriod2.offset = 14.0;
			timePeriod2.timeType = LogicEnums.TimeType.Days;
			timePeriod2.pivotDirection = LogicEnums.PivotDirection.After;
			timePeriod2.targetPivot_dayOf = true;
			timePeriod2.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod2.type = LogicEnums.Type.Exists;

			timePeriod2.dataCond = qualifyingEncounterDuringMeasurementPeriod(timePeriod2, ref lastId);

			#endregion

			#region screening result

			dataMatch = new DataMatch(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.logicList, dataMatch);
			dataMatch.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataMatch.matchDataWrapId = true;
			dataMatch.addMatchingToTargetDataWrap = true;

			dataMatch.codeTrigger = new DataCondition(dataCond0.codeMatch, EnumTypes_CQM.DataType.DepressionScreeningResult, ref lastId);
			dataMatch.codeTrigger.logicalOperator = LogicEnums.LogicalOperator.AND;

			#endregion

			return dataCond0;
		}

		#endregion

		#endregion

		#region denominatorExclusion section

		/// <summary>
		/// Builds the exclusion root, OR-joined with a single child for a bipolar or depression
		/// history diagnosis. Another exclusion would be added as a further OR child of dataCond0.
		/// </summary>
		protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataCondition dataCond1 = null;

			#region denominator exclusion

			dataCond0 = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorExclusion, null, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond0, DataCondition.CompareCqmPortionType());
			dataCond0.logicalOperator = LogicEnums.LogicalOperator.OR;

			//Standard Override ValueSets
			dataCond0.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCond0.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

			dataCond1 = historyOfBipolarOrDepressionDiagnosisBeforeQualifyingEncounter(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;

			#endregion

			return dataCond0;
		}

		/// <summary>
		/// Builds a diagnosis condition with one TimePeriod wrapper holding a single alternative:
		/// After with LessThanOrEqualTo over TargetStartToWholeTargetRange on PivotStart, with
		/// Exists against a qualifying encounter. No offset is set. Codes come from two ORed SQLite
		/// value sets.
		/// </summary>
		protected DataCondition historyOfBipolarOrDepressionDiagnosisBeforeQualifyingEncounter(object parent, ref long lastId)
		{
			DataCondition dataCond0 = null;
			DataCondition dataCond1 = null;
			TimePeriod timePeriod1 = null;
			TimePeriod timePeriod2 = null;

			dataCond0 = new DataCondition(parent, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
			dataCond0.logicalOperator = LogicEnums.LogicalOperator.AND;
			dataCond0.entryType = EnumTypes_CQM.QrdaCat1EntryType.Diagnosis;

			timePeriod1 = new TimePeriod(dataCond0, ref lastId);
			ValneVo.Add(ref dataCond0.logicList, timePeriod1);
			timePeriod1.logicalOperator = LogicEnums.LogicalOperator.AND;

			// Unlike the alternatives on the screening nodes, this one is AND-joined and has no
			// sibling, so it alone decides the timing.
			timePeriod2 = new TimePeriod(timePeriod1, ref lastId);
			ValneVo.Add(ref timePeriod1.subColl.list, timePeriod2);
			timePeriod2.logicalOperator = LogicEnums.LogicalOperator.AND;
			timePeriod2.pivotRange = LogicEnums.PivotRange.TargetStartToWholeTargetRange;
			timePeriod2.pivotDirection = LogicEnums.PivotDirection.After;
			timePeriod2.equalityOperator = LogicEnums.EqualityOperator.LessThanOrEqualTo;
			timePeriod2.targetPivot = LogicEnums.TargetPivot.PivotStart;
			timePeriod2.type = LogicEnums.Type.Exists;

			timePeriod2.dataCond = qualifyingEncounterDuringMeasurementPeriod(timePeriod2, ref lastId);

			// Either value set is enough, since both code-range children are OR-joined.
			dataCond1 = new DataCondition(dataCond0, null, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.450");

			dataCond1 = new DataCondition(dataCond0, null, ref lastId);
			ValneVo.Add(ref dataCond0.subColl.list, dataCond1);
			dataCond1.logicalOperator = LogicEnums.LogicalOperator.OR;
			dataCond1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.145");

			return dataCond0;
		}

		#endregion

		#endregion

	}
}
