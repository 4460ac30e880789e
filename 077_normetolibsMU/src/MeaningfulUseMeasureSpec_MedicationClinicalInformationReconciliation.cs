/*
 * Computes a reconciliation measure per provider and per location from encounter data, filling
 * Stage 2 Modified, Stage 3, ACI Transition and ACI results. A singleton spec object is served
 * through getMeasureSpec, and getPatientSubResultList defines four per-patient sub-results: an
 * encounter-type code and three yes/no reconciliation flags. evaluate first narrows the data
 * wrappers to encounters inside the reporting period, at known locations and providers, and for
 * the requested patients. It then runs a Stage 2/3 pass over entityColl.providerList and an ACI
 * pass over each location's providers, followed by a second ACI pass that totals results at the
 * location level. Each pass groups a provider's or location's encounters by patient, ordered by
 * start date, and counts qualifying encounters into numerators and denominators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorsaNex;
using normeto.opti.utilities;
using normeto.libs.MU.Result;

namespace normeto.libs.MU
{
    using normeto.libs.MU.Entity;
	/// <summary>
	/// Measure spec for medication and clinical information reconciliation; it holds no instance
	/// state, so the one object returned by getMeasureSpec can serve every caller.
	/// </summary>
	public class MeaningfulUseMeasureSpec_MedicationClinicalInformationReconciliation :
		MeaningfulUseMeasureSpec
	{
		/// <summary>
		/// Lazy-initialization state for the singleton: the flag is read outside the lock and
		/// checked again inside it.
		/// </summary>
		private static Boolean measureSpec_isInit = false;
		private static readonly Object measureSpec_lockObj = new Object();
		private static MeaningfulUseMeasureSpec_MedicationClinicalInformationReconciliation measureSpec = null;

		/// <summary>
		/// Returns the shared spec, creating it the first time; the second flag test inside the
		/// lock stops a thread that waited on the lock from building another instance after the
		/// first thread has already set it.
		/// </summary>
		public static new MeaningfulUseMeasureSpec getMeasureSpec()
		{
			if(!measureSpec_isInit)
			{
				lock(measureSpec_lockObj)
				{
					if(!measureSpec_isInit)
					{
						measureSpec = new
							MeaningfulUseMeasureSpec_MedicationClinicalInformationReconciliation();
						measureSpec_isInit = true;
					}
				}
			}
			return measureSpec;
		}

		/// <summary>
		/// Measure key passed to every init and getMeasureResult call in evaluate, so provider,
		/// location and patient results are all stored under this one measure type.
		/// </summary>
		public override EnumTypes.MeasureType? MeasureTypeProp
		{ get {return EnumTypes.MeasureType.MedicationClinicalReconciliation;} }

		/// <summary>
		/// Values 0 to 3 match the data-type ids in getPatientSubResultList and the
		/// getSubResultForDataType(0..3) lookups in evaluate; renumbering one side without the
		/// other would mismatch them.
		/// </summary>
		public enum PatientSubResultType
		{
			TransitionedReferredNewOrExistingPatientDuringReportingPeriod = 0
			,MedicationReconciliationDuringReportingPeriod = 1
			,MedicationAllergyReconciliationDuringReportingPeriod = 2
			,ProblemListReconciliationDuringReportingPeriod = 3
		}

		/// <summary>
		/// Lazily built list of the four incentive programs this spec reports on, guarded by the
		/// same double-checked lock pattern as the singleton.
		/// </summary>
		private static Boolean supportedIncentiveProgramList_isInit = false;
		private static readonly Object supportedIncentiveProgramList_lockObj = new Object();
		private static List<EnumTypes.IncentiveProgram> supportedIncentiveProgramList = null;

		/// <summary>
		/// Builds the list on first call and returns that same list object on every later call, so
		/// a caller that modifies it changes what all later callers see.
		/// </summary>
		public override List<EnumTypes.IncentiveProgram> getSupportedIncentiveProgramList()
		{
			if(!supportedIncentiveProgramList_isInit)
			{
				lock(supportedIncentiveProgramList_lockObj)
				{
					if(!supportedIncentiveProgramList_isInit)
					{
						supportedIncentiveProgramList = new List<EnumTypes.IncentiveProgram>
						{
							EnumTypes.IncentiveProgram.Stage2_Modified
							,EnumTypes.IncentiveProgram.Stage3
							,EnumTypes.IncentiveProgram.ACI_Transition
							,EnumTypes.IncentiveProgram.ACI
						};
						supportedIncentiveProgramList_isInit = true;
					}
				}
			}
			return supportedIncentiveProgramList;
		}

		/// <summary>
		/// Lets callers find the sub-result ids by reflection over PatientSubResultType rather than
		/// hard-coding them.
		/// </summary>
		public override Type getPatientSubResultEnumType()
		{
			return typeof(PatientSubResultType);
		}

		/// <summary>
		/// Builds four new sub-result objects on every call, so each patient result that is
		/// initialised with it gets objects not shared with any other call.
		/// </summary>
		public override List<normeto.libs.MU.Result.PatientMeasureSubResult> getPatientSubResultList
		(
			EnumTypes.IncentiveProgram? incentiveProgram
		)
		{
			List<normeto.libs.MU.Result.PatientMeasureSubResult> patientSubResultList =
				new List<normeto.libs.MU.Result.PatientMeasureSubResult>();
			normeto.libs.MU.Result.PatientMeasureSubResult psr = null;
			// Slot 0 holds the encounter-type code as an int and starts at 0; evaluate sets it to
			// 1, 2 or 3 only when the latest encounter is New, TransitionedIn or ReferredIn.
			psr = new normeto.libs.MU.Result.PatientMeasureSubResult
			(
				0,normeto.libs.MU.Result.PatientMeasureSubResult.ResultDataType.EncounterType
				,normeto.libs.MU.Result.PatientMeasureSubResult.ResultValueType.Int,0
			);
			patientSubResultList.Add(psr);
			// Slots 1 to 3 are yes/no flags for medication, allergy and problem reconciliation,
			// each starting false.
			psr = new normeto.libs.MU.Result.PatientMeasureSubResult
			(
				1,normeto.libs.MU.Result.PatientMeasureSubResult.ResultDataType.YesNo
				,normeto.libs.MU.Result.PatientMeasureSubResult.ResultValueType.Bool,false
			);
			patientSubResultList.Add(psr);
			psr = new normeto.libs.MU.Result.PatientMeasureSubResult
			(
				2,normeto.libs.MU.Result.PatientMeasureSubResult.ResultDataType.YesNo
				,normeto.libs.MU.Result.PatientMeasureSubResult.ResultValueType.Bool,false
			);
			patientSubResultList.Add(psr);
			psr = new normeto.libs.MU.Result.PatientMeasureSubResult
			(
				3,normeto.libs.MU.Result.PatientMeasureSubResult.ResultDataType.YesNo
				,normeto.libs.MU.Result.PatientMeasureSubResult.ResultValueType.Bool,false
			);
			patientSubResultList.Add(psr);
			return patientSubResultList;
		}

		/// <summary>
		/// Filters the encounters once into deptList, then fills provider, patient and location
		/// results for whichever of the four incentive programs are in incentiveProgramList;
		/// programs outside those four are ignored.
		/// </summary>
		public override void evaluate<TPatientDataContainer>
		(
			EntityCollection entityColl
			,List<Int32> patientIdList
			,PatientDataContainerCollection<TPatientDataContainer> patientDataContColl
			,List<EnumTypes.IncentiveProgram> incentiveProgramList
			,ReportingPeriod reportingPeriod
			,ThreadWrapper bwWrap
			,NORMETOErrorTracker errorTracker
		)
		{
			// Each cancellation check returns straight away, leaving any results recorded up to
			// that point in place.
			if(ThreadWrapper.cancelled(bwWrap)) { return; }

			// Distinct location ids; an encounter must carry one of these to pass the filter
			// below.
			var locidList = entityColl.locationList.Select(x => x.id).Distinct().ToList();
			// Provider ids are gathered from every location's providerList and from
			// entityColl.providerList through ValneVo.AddRange, then de-duplicated into empidList.
			List<int> empidList_temp1 = null;
			if(entityColl.locationList.NotNullOrEmpty())
			{
				foreach(normeto.libs.MU.Entity.Location loc in entityColl.locationList)
				{
					if(ThreadWrapper.cancelled(bwWrap)) { return; }
					if(!loc.providerList.NotNullOrEmpty()) { continue; }
					ValneVo.AddRange(ref empidList_temp1, loc.providerList.Select(x => x.id).Distinct().ToList());
				}
			}
			if(entityColl.providerList.NotNullOrEmpty())
				{ ValneVo.AddRange(ref empidList_temp1, entityColl.providerList.Select(x => x.id).Distinct().ToList()); }
			List<int> empidList = null;
			// empidList stays null when no provider id was found, and the filter below then
			// rejects every encounter, so neither pass records anything.
			if(empidList_temp1.NotNullOrEmpty()) { empidList = empidList_temp1.Distinct().ToList(); }

			if(ThreadWrapper.cancelled(bwWrap)) { return; }
			List<DataWrapper> deptList = null;
			// deptList stays null when there are no data wrappers; both sections below require it
			// to be non-empty.
			if(patientDataContColl.dataWrapList.NotNullOrEmpty())
			{
				// Keeps only Encounter wrappers whose start date lies within the reporting period
				// inclusive at both ends; a missing period bound leaves that side open, but a set
				// bound needs an encounter start date. The wrapper must also have a location in
				// locidList, a provider in empidList and a patient account id, and when
				// patientIdList is null or empty every patient passes.
				deptList = patientDataContColl.dataWrapList.Where
				(
					d =>

						(d.dataType.HasValue && d.dataType.Value.Equals(EnumTypes.DataType.Encounter))
					&&
						(
							!reportingPeriod.startDate.HasValue
						||
							(
								d.startDate.HasValue && reportingPeriod.startDate.HasValue
							&&
								(d.startDate.Value >= reportingPeriod.startDate.Value)
							)
						)
					&&
						(
							!reportingPeriod.endDate.HasValue
						||
							(
								d.startDate.HasValue && reportingPeriod.endDate.HasValue
							&&
								(d.startDate.Value <= reportingPeriod.endDate.Value)
							)
						)
					&&
						(
							d.locid.HasValue && locidList.NotNullOrEmpty()
							&& locidList.Any(l => l == d.locid.Value)
						&&
							d.empid.HasValue && empidList.NotNullOrEmpty()
							&& empidList.Any(e => e == d.empid.Value)
						)
					&&
						(
							d.acctid.HasValue
						&&
							(
								!patientIdList.NotNullOrEmpty()
							||
								patientIdList.Where(p => p == d.acctid.Value).Any()
							)
						)
				).ToList();
			}

			// Stage 2/3 pass runs only if Stage2_Modified or Stage3 was requested and there are
			// top-level providers and filtered encounters.
			if
			(
				incentiveProgramList.Where(x => x == EnumTypes.IncentiveProgram.Stage2_Modified
				|| x == EnumTypes.IncentiveProgram.Stage3).Any()
			&&
				entityColl.providerList.NotNullOrEmpty() && deptList.NotNullOrEmpty()
			)
			{
				if(ThreadWrapper.cancelled(bwWrap)) { return; }
				// Patients in this pass are initialised with only the Stage 2/3 programs, while
				// providers get the full requested list.
				List<EnumTypes.IncentiveProgram> incentiveProgramList_stage2_stage3 =
					incentiveProgramList.Where(i => i == EnumTypes.IncentiveProgram.Stage2_Modified
					|| i == EnumTypes.IncentiveProgram.Stage3).ToList();
				// Only providers in entityColl.providerList are scored here; providers listed only
				// under a location are handled by the ACI pass.
				foreach(normeto.libs.MU.Entity.Provider provider in entityColl.providerList)
				{
					if(ThreadWrapper.cancelled(bwWrap)) { return; }
					// Provider results must be initialised before
					// getMeasureResultForIncentiveProgram is asked for them below.
					provider.init(MeasureTypeProp.Value, incentiveProgramList);
					// A provider with no filtered encounters is skipped and gets no totals
					// recorded.
					List<DataWrapper> deptList_temp_01 = deptList.Where
					(
						d => d.empid.HasValue
						&& d.empid.Value.Equals(provider.id)).ToList();
					if(!deptList_temp_01.NotNullOrEmpty()) { continue; }
					// Provider-level result objects that receive the summed patient counts after
					// the patient loop.
					IncentiveProgramMeasureResult stage2ipmr_prof =
						provider.getMeasureResultForIncentiveProgram
						(
							MeasureTypeProp.Value,EnumTypes.IncentiveProgram.Stage2_Modified
						);
					IncentiveProgramMeasureResult stage3ipmr_prof =
						provider.getMeasureResultForIncentiveProgram
						(
							MeasureTypeProp.Value,EnumTypes.IncentiveProgram.Stage3
						);
					// Despite their names, the first counter sums Stage 2 numerators, the second
					// sums Stage 3 numerators, and the third sums the shared denominator.
					Int32 patientsSatisfiedMeasure_numerator = 0
						,patientsSatisfiedMeasure_denominator = 0
						,patientsTreatedWithoutSatisfyingMeasure_denominator = 0;
					// Each distinct patient account is processed once, even when it has several
					// encounters with this provider.
					List<Int32> patientAcctidList = deptList_temp_01
						.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
					if(patientAcctidList.NotNullOrEmpty())
					{
						foreach(Int32 patientAcctid in patientAcctidList)
						{
							if(ThreadWrapper.cancelled(bwWrap)) { return; }
							// Ordered by start date so the last element is the latest encounter;
							// with nullable dates, a wrapper without a start date sorts first.
							List<DataWrapper> deptList_temp_02 = deptList_temp_01
								.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
								.OrderBy(d => d.startDate).ToList();
							if(!deptList_temp_02.NotNullOrEmpty()) { continue; }
							Patient patient = null;
							// addPatient hands back the Patient for this account through the out
							// parameter, which is initialised and used right away.
							provider.addPatient(patientAcctid,out patient);
							// Patient results must be initialised for the measure before its
							// measure and program results are looked up.
							patient.init(MeasureTypeProp.Value,incentiveProgramList_stage2_stage3,null);
							PatientMeasureResult pmr = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
							PatientIncentiveProgramMeasureResult stage2PatMeasureResult_temp_01 =
								patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value,EnumTypes.IncentiveProgram.Stage2_Modified);
							// Gives the Stage 2 result its four sub-results, starting from the
							// values set in getPatientSubResultList.
							stage2PatMeasureResult_temp_01.init
							(
								EnumTypes.IncentiveProgram.Stage2_Modified
								,getPatientSubResultList(EnumTypes.IncentiveProgram.Stage2_Modified)
							);
							// The four sub-results are fetched by their PatientSubResultType ids
							// so the lines below can set them.
							normeto.libs.MU.Result.PatientMeasureSubResult
								stage2_tprnenptdotId_enctype_psr = stage2PatMeasureResult_temp_01.getSubResultForDataType(0)
								,stage2_tprnenptdotId_medrecon_yn_psr = stage2PatMeasureResult_temp_01.getSubResultForDataType(1)
								,stage2_tprnenptdotId_allergyrecon_yn_psr = stage2PatMeasureResult_temp_01.getSubResultForDataType(2)
								,stage2_tprnenptdotId_probrecon_yn_psr = stage2PatMeasureResult_temp_01.getSubResultForDataType(3);
							PatientIncentiveProgramMeasureResult stage3PatMeasureResult_temp_01 =
								patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value,EnumTypes.IncentiveProgram.Stage3);
							stage3PatMeasureResult_temp_01.init
							(
								EnumTypes.IncentiveProgram.Stage3
								,getPatientSubResultList(EnumTypes.IncentiveProgram.Stage3)
							);
							normeto.libs.MU.Result.PatientMeasureSubResult
								stage3_tprnenptdotId_enctype_psr = stage3PatMeasureResult_temp_01.getSubResultForDataType(0)
								,stage3_tprnenptdotId_medrecon_yn_psr = stage3PatMeasureResult_temp_01.getSubResultForDataType(1)
								,stage3_tprnenptdotId_allergyrecon_yn_psr = stage3PatMeasureResult_temp_01.getSubResultForDataType(2)
								,stage3_tprnenptdotId_probrecon_yn_psr = stage3PatMeasureResult_temp_01.getSubResultForDataType(3);

							// Only the latest encounter supplies the encounter-type code and the
							// three reconciliation flags shown for the patient.
							DataWrapper deptWrap_last = null;
							if(deptList_temp_02.NotNullOrEmpty())
								{ deptWrap_last = deptList_temp_02.ElementAt(deptList_temp_02.Count() - 1); }
							// A latest encounter marked SeenBefore leaves every sub-result at its
							// starting value; every wrapper's data must be an Encounter here or
							// the cast throws.
							if(deptWrap_last != null && !((Encounter) deptWrap_last.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.SeenBefore))
							{
								Encounter dept = (Encounter) deptWrap_last.data;
								// Codes written to both stages: New gives 1, TransitionedIn gives
								// 2, ReferredIn gives 3; any other status leaves the code at 0.
								if(dept.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn))
									{ stage2_tprnenptdotId_enctype_psr.intValue = stage3_tprnenptdotId_enctype_psr.intValue = 2; }
								else if(dept.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn))
									{ stage2_tprnenptdotId_enctype_psr.intValue = stage3_tprnenptdotId_enctype_psr.intValue = 3; }
								else if(dept.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
									{ stage2_tprnenptdotId_enctype_psr.intValue = stage3_tprnenptdotId_enctype_psr.intValue = 1; }

								// The flags are copied from the latest encounter only, even if an
								// earlier one had a different reconciliation state.
								stage2_tprnenptdotId_medrecon_yn_psr.boolValue = stage3_tprnenptdotId_medrecon_yn_psr.boolValue = dept.medicationReconciliation;
								stage2_tprnenptdotId_allergyrecon_yn_psr.boolValue = stage3_tprnenptdotId_allergyrecon_yn_psr.boolValue = dept.allergyReconciliation;
								stage2_tprnenptdotId_probrecon_yn_psr.boolValue = stage3_tprnenptdotId_probrecon_yn_psr.boolValue = dept.problemReconciliation;
							}

							// Stage 2 numerator: encounters that are New, TransitionedIn or
							// ReferredIn and have medication reconciliation.
							Int32 stage2_num_01 = 0;
							if(deptList_temp_02.NotNullOrEmpty())
							{
								stage2_num_01 += deptList_temp_02.Where
								(
									d =>
									(
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
										||
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
										||
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
									)
									&& ((Encounter) d.data).medicationReconciliation
								).Count();
							}
							// Stage 3 numerator is stricter: a qualifying encounter also needs
							// allergy and problem reconciliation.
							Int32 stage3_num = 0;
							if(deptList_temp_02.NotNullOrEmpty())
							{
								stage3_num += deptList_temp_02.Where
								(
									d =>
									(
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
										||
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
										||
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
									)
									&& ((Encounter) d.data).medicationReconciliation && ((Encounter) d.data).allergyReconciliation && ((Encounter) d.data).problemReconciliation
								).Count();
							}
							// Shared denominator counts every New, TransitionedIn or ReferredIn
							// encounter. Example: a New encounter with all three reconciliations,
							// a ReferredIn one with only medication, and a SeenBefore one give
							// Stage 2 = 2, Stage 3 = 1, denominator = 2.
							Int32 stageAgnostic_denom = 0;
							if(deptList_temp_02.NotNullOrEmpty())
							{
								stageAgnostic_denom += deptList_temp_02.Where
								(
									d =>
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
									||
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
									||
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
								).Count();
							}
							// Per-patient counts are passed to incrementResults on the patient's
							// Stage 2 and Stage 3 results, both with the same denominator.
							IncentiveProgramMeasureResult.incrementResults(stage2PatMeasureResult_temp_01,stage2_num_01,stageAgnostic_denom);
							IncentiveProgramMeasureResult.incrementResults(stage3PatMeasureResult_temp_01,stage3_num,stageAgnostic_denom);

							// Running totals across this provider's patients, counted per
							// encounter rather than per patient.
							patientsSatisfiedMeasure_numerator += stage2_num_01;
							patientsSatisfiedMeasure_denominator += stage3_num;
							patientsTreatedWithoutSatisfyingMeasure_denominator += stageAgnostic_denom;
						}
						// Provider-level totals are passed only after all of the provider's
						// patients have been counted, and only when it had at least one patient
						// account.
						IncentiveProgramMeasureResult.incrementResults(stage2ipmr_prof,
							patientsSatisfiedMeasure_numerator,patientsTreatedWithoutSatisfyingMeasure_denominator);
						IncentiveProgramMeasureResult.incrementResults(stage3ipmr_prof,
							patientsSatisfiedMeasure_denominator,patientsTreatedWithoutSatisfyingMeasure_denominator);
					}
				}
			}

			// ACI pass runs only if ACI_Transition or ACI was requested and there are locations
			// and filtered encounters.
			if
			(
				incentiveProgramList.Where(x => x == EnumTypes.IncentiveProgram.ACI_Transition
				|| x == EnumTypes.IncentiveProgram.ACI).Any()
			&&
				entityColl.locationList.NotNullOrEmpty() && deptList.NotNullOrEmpty()
			)
			{
				if(ThreadWrapper.cancelled(bwWrap)) { return; }
				// Locations and patients in this pass are initialised with only the ACI programs.
				List<EnumTypes.IncentiveProgram> incentiveProgramList_aciTransition_aci =
					incentiveProgramList.Where(i => i == EnumTypes.IncentiveProgram.ACI_Transition
					|| i == EnumTypes.IncentiveProgram.ACI).ToList();
				// First ACI pass scores each provider within each location, attaching patients to
				// the provider.
				foreach(normeto.libs.MU.Entity.Location location in entityColl.locationList)
				{
					if(ThreadWrapper.cancelled(bwWrap)) { return; }
					// The location is initialised before its provider list is checked, so a
					// location without providers is still initialised.
					location.init(MeasureTypeProp.Value,incentiveProgramList_aciTransition_aci);
					if(!location.providerList.NotNullOrEmpty()) { continue; }
					// Encounters for this location; a provider is counted below only through
					// encounters at the same location.
					List<DataWrapper> deptList_temp_01 = deptList
						.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList();
					if(!deptList_temp_01.NotNullOrEmpty()) { continue; }
					IncentiveProgramMeasureResult aciTransitionIpmr_loc =
						location.getMeasureResultForIncentiveProgram
						(
							MeasureTypeProp.Value,EnumTypes.IncentiveProgram.ACI_Transition
						);
					IncentiveProgramMeasureResult aciIpmr_loc =
						location.getMeasureResultForIncentiveProgram
						(
							MeasureTypeProp.Value,EnumTypes.IncentiveProgram.ACI
						);
					// Only providers listed under this location take part, and a provider listed
					// under several locations is scored once for each.
					foreach(normeto.libs.MU.Entity.Provider provider in location.providerList)
					{
						if(ThreadWrapper.cancelled(bwWrap)) { return; }
						// The provider is initialised with the full requested list before its ACI
						// results are looked up.
						provider.init(MeasureTypeProp.Value,incentiveProgramList);
						List<DataWrapper> deptList_temp_02 = deptList_temp_01
							.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
						if(!deptList_temp_02.NotNullOrEmpty()) { continue; }
						IncentiveProgramMeasureResult aciTransitionIpmr_prov =
							provider.getMeasureResultForIncentiveProgram
							(
								MeasureTypeProp.Value,EnumTypes.IncentiveProgram.ACI_Transition
							);
						IncentiveProgramMeasureResult aciIpmr_prov =
							provider.getMeasureResultForIncentiveProgram
							(
								MeasureTypeProp.Value,EnumTypes.IncentiveProgram.ACI
							);
						Int32 patientsSatisfiedMeasure_numerator = 0
							,patientsSatisfiedMeasure_denominator = 0
							,patientsTreatedWithoutSatisfyingMeasure_denominator = 0;
						// Distinct patients of this provider at this location.
						List<Int32> patientAcctidList = deptList_temp_02
							.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
						if(patientAcctidList.NotNullOrEmpty())
						{
							foreach(Int32 patientAcctid in patientAcctidList)
							{
								if(ThreadWrapper.cancelled(bwWrap)) { return; }
								// Sorted by start date so the last element is this patient's
								// latest encounter with this provider here.
								List<DataWrapper> deptList_temp_03 = deptList_temp_02
									.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
									.OrderBy(d => d.startDate).ToList();
								if(!deptList_temp_03.NotNullOrEmpty()) { continue; }
								Patient patient = null;
								// Patient is attached to the provider in this pass; the second
								// pass attaches the same account to the location.
								provider.addPatient(patientAcctid,out patient);
								patient.init(MeasureTypeProp.Value,incentiveProgramList_aciTransition_aci,null);
								PatientMeasureResult pmr = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
								// Patient's ACI Transition result, given a fresh set of four
								// sub-results.
								PatientIncentiveProgramMeasureResult
									aciTransition_tprnenptdotId_patMeasureResult_temp_01 =
									patient.getMeasureResultForIncentiveProgram
									(
										MeasureTypeProp.Value,EnumTypes.IncentiveProgram.ACI_Transition
									);
								aciTransition_tprnenptdotId_patMeasureResult_temp_01.init
								(
									EnumTypes.IncentiveProgram.ACI_Transition
									,getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition)
								);
								normeto.libs.MU.Result.PatientMeasureSubResult
									aciTransition_tprnenptdotId_enctype_psr =
										aciTransition_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(0)
									,aciTransition_tprnenptdotId_medrecon_yn_psr =
										aciTransition_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(1)
									,aciTransition_tprnenptdotId_allergyrecon_yn_psr =
										aciTransition_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(2)
									,aciTransition_tprnenptdotId_probrecon_yn_psr =
										aciTransition_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(3);
								PatientIncentiveProgramMeasureResult
									aci_tprnenptdotId_patMeasureResult_temp_01 =
									patient.getMeasureResultForIncentiveProgram
									(
										MeasureTypeProp.Value,EnumTypes.IncentiveProgram.ACI
									);
								aci_tprnenptdotId_patMeasureResult_temp_01.init
								(
									EnumTypes.IncentiveProgram.ACI
									,getPatientSubResultList(EnumTypes.IncentiveProgram.ACI)
								);
								normeto.libs.MU.Result.PatientMeasureSubResult
									aci_tprnenptdotId_enctype_psr =
										aci_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(0)
									,aci_tprnenptdotId_medrecon_yn_psr =
										aci_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(1)
									,aci_tprnenptdotId_allergyrecon_yn_psr =
										aci_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(2)
									,aci_tprnenptdotId_probrecon_yn_psr =
										aci_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(3);

								// The latest encounter sets the code and flags exactly as in the
								// Stage 2/3 pass, written to both ACI results.
								DataWrapper deptWrap_last = null;
								if(deptList_temp_03.NotNullOrEmpty())
									{ deptWrap_last = deptList_temp_03.ElementAt(deptList_temp_03.Count() - 1); }
								// A latest encounter marked SeenBefore leaves the sub-results
								// unchanged.
								if(deptWrap_last != null && !((Encounter) deptWrap_last.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.SeenBefore))
								{
									Encounter dept = (Encounter) deptWrap_last.data;
									if(dept.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn))
										{ aciTransition_tprnenptdotId_enctype_psr.intValue = aci_tprnenptdotId_enctype_psr.intValue = 2; }
									else if(dept.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn))
										{ aciTransition_tprnenptdotId_enctype_psr.intValue = aci_tprnenptdotId_enctype_psr.intValue = 3; }
									else if(dept.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
										{ aciTransition_tprnenptdotId_enctype_psr.intValue = aci_tprnenptdotId_enctype_psr.intValue = 1; }

									aciTransition_tprnenptdotId_medrecon_yn_psr.boolValue = aci_tprnenptdotId_medrecon_yn_psr.boolValue = dept.medicationReconciliation;
									aciTransition_tprnenptdotId_allergyrecon_yn_psr.boolValue = aci_tprnenptdotId_allergyrecon_yn_psr.boolValue = dept.allergyReconciliation;
									aciTransition_tprnenptdotId_probrecon_yn_psr.boolValue = aci_tprnenptdotId_probrecon_yn_psr.boolValue = dept.problemReconciliation;
								}

								// ACI Transition numerator counts New, TransitionedIn or
								// ReferredIn encounters with medication reconciliation, matching
								// the Stage 2 rule.
								Int32 aciTransition_num_01 = 0;
								if(deptList_temp_03.NotNullOrEmpty())
								{
									aciTransition_num_01 += deptList_temp_03.Where
									(
										d =>
										(
											((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
											||
											((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
											||
											((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
										)
										&& ((Encounter) d.data).medicationReconciliation
									).Count();
								}
								// ACI numerator also needs allergy and problem reconciliation,
								// matching the Stage 3 rule.
								Int32 aci_num = 0;
								if(deptList_temp_03.NotNullOrEmpty())
								{
									aci_num += deptList_temp_03.Where
									(
										d =>
										(
											((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
											||
											((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
											||
											((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
										)
										&& ((Encounter) d.data).medicationReconciliation && ((Encounter) d.data).allergyReconciliation && ((Encounter) d.data).problemReconciliation
									).Count();
								}
								// Denominator shared by both ACI results: every New,
								// TransitionedIn or ReferredIn encounter of this patient.
								Int32 aciTransition_aci_denom = 0;
								if(deptList_temp_03.NotNullOrEmpty())
								{
									aciTransition_aci_denom += deptList_temp_03.Where
									(
										d =>
											((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
										||
											((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
										||
											((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
									).Count();
								}
								// Per-patient ACI Transition and ACI counts are passed to
								// incrementResults with the same denominator.
								IncentiveProgramMeasureResult.incrementResults
								(
									aciTransition_tprnenptdotId_patMeasureResult_temp_01,aciTransition_num_01
									,aciTransition_aci_denom
								);
								IncentiveProgramMeasureResult.incrementResults
								(
									aci_tprnenptdotId_patMeasureResult_temp_01,aci_num,aciTransition_aci_denom
								);
								// The first counter collects ACI Transition numerators and the
								// second collects ACI numerators.
								patientsSatisfiedMeasure_numerator += aciTransition_num_01;
								patientsSatisfiedMeasure_denominator += aci_num;
								patientsTreatedWithoutSatisfyingMeasure_denominator += aciTransition_aci_denom;
							}
							// Provider totals for this location are passed after its patient loop;
							// with several locations, one provider gets one call per location.
							IncentiveProgramMeasureResult.incrementResults(aciTransitionIpmr_prov,patientsSatisfiedMeasure_numerator,patientsTreatedWithoutSatisfyingMeasure_denominator);
							IncentiveProgramMeasureResult.incrementResults(aciIpmr_prov,patientsSatisfiedMeasure_denominator,patientsTreatedWithoutSatisfyingMeasure_denominator);
						}
					}
				}
				// Second ACI pass totals each location, attaching patients to the location itself
				// rather than to a provider.
				foreach(normeto.libs.MU.Entity.Location location in entityColl.locationList)
				{
					if(ThreadWrapper.cancelled(bwWrap)) { return; }
					// Locations without providers are skipped here too, so their encounters never
					// reach a location total.
					location.init(MeasureTypeProp.Value,incentiveProgramList_aciTransition_aci);
					if(!location.providerList.NotNullOrEmpty()) { continue; }
					location.init(MeasureTypeProp.Value,incentiveProgramList_aciTransition_aci);
					if(!location.providerList.NotNullOrEmpty()) { continue; }
					// Encounters for this location across all of its providers.
					List<DataWrapper> deptList_temp_01 = deptList
						.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList();
					if(!deptList_temp_01.NotNullOrEmpty()) { continue; }
					IncentiveProgramMeasureResult aciTransitionIpmr_loc =
						location.getMeasureResultForIncentiveProgram
						(
							MeasureTypeProp.Value,EnumTypes.IncentiveProgram.ACI_Transition
						);
					IncentiveProgramMeasureResult aciIpmr_loc =
						location.getMeasureResultForIncentiveProgram
						(
							MeasureTypeProp.Value,EnumTypes.IncentiveProgram.ACI
						);
					Int32 patientsSatisfiedMeasure_numerator = 0
						,patientsSatisfiedMeasure_denominator = 0
						,patientsTreatedWithoutSatisfyingMeasure_denominator = 0;
					// Each patient is counted once per location, covering encounters with any of
					// the location's providers.
					List<Int32> patientAcctidList = deptList_temp_01
						.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
					if(patientAcctidList.NotNullOrEmpty())
					{
						foreach(Int32 patientAcctid in patientAcctidList)
						{
							if(ThreadWrapper.cancelled(bwWrap)) { return; }
							// Sorting by start date puts the latest encounter at this location
							// last, whichever provider it was with.
							List<DataWrapper> deptList_temp_02 = deptList_temp_01
								.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
								.OrderBy(d => d.startDate).ToList();
							if(!deptList_temp_02.NotNullOrEmpty()) { continue; }
							Patient patient = null;
							// Patients here belong to the location, so the location holds
							// per-patient ACI results alongside its totals.
							location.addPatient(patientAcctid,out patient);
							// Patient results at the location are initialised with only the ACI
							// programs.
							patient.init(MeasureTypeProp.Value,incentiveProgramList_aciTransition_aci,null);
							PatientMeasureResult pmr = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
							PatientIncentiveProgramMeasureResult aciTransition_tprnenptdotId_patMeasureResult_temp_01 =
								patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value,EnumTypes.IncentiveProgram.ACI_Transition);
							aciTransition_tprnenptdotId_patMeasureResult_temp_01.init
							(
								EnumTypes.IncentiveProgram.ACI_Transition
								,getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition)
							);
							normeto.libs.MU.Result.PatientMeasureSubResult
								aciTransition_tprnenptdotId_enctype_psr =
									aciTransition_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(0)
								,aciTransition_tprnenptdotId_medrecon_yn_psr =
									aciTransition_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(1)
								,aciTransition_tprnenptdotId_allergyrecon_yn_psr =
									aciTransition_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(2)
								,aciTransition_tprnenptdotId_probrecon_yn_psr =
									aciTransition_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(3);
							PatientIncentiveProgramMeasureResult aci_tprnenptdotId_patMeasureResult_temp_01 =
								patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value,EnumTypes.IncentiveProgram.ACI);
							aci_tprnenptdotId_patMeasureResult_temp_01.init
							(
								EnumTypes.IncentiveProgram.ACI
								,getPatientSubResultList(EnumTypes.IncentiveProgram.ACI)
							);
							normeto.libs.MU.Result.PatientMeasureSubResult
								aci_tprnenptdotId_enctype_psr = 
									aci_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(0)
								,aci_tprnenptdotId_medrecon_yn_psr =
									aci_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(1)
								,aci_tprnenptdotId_allergyrecon_yn_psr =
									aci_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(2)
								,aci_tprnenptdotId_probrecon_yn_psr =
									aci_tprnenptdotId_patMeasureResult_temp_01.getSubResultForDataType(3);

							// The code and flags come from the patient's latest encounter at the
							// location, with the same mapping as above.
							DataWrapper deptWrap_last = null;
							if(deptList_temp_02.NotNullOrEmpty())
								{ deptWrap_last = deptList_temp_02.ElementAt(deptList_temp_02.Count() - 1); }
							// A latest encounter marked SeenBefore leaves the location patient's
							// sub-results at their starting values.
							if(deptWrap_last != null && !((Encounter) deptWrap_last.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.SeenBefore))
							{
								Encounter dept = (Encounter) deptWrap_last.data;
								if(dept.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn))
									{ aciTransition_tprnenptdotId_enctype_psr.intValue = aci_tprnenptdotId_enctype_psr.intValue = 2; }
								else if(dept.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn))
									{ aciTransition_tprnenptdotId_enctype_psr.intValue = aci_tprnenptdotId_enctype_psr.intValue = 3; }
								else if(dept.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
									{ aciTransition_tprnenptdotId_enctype_psr.intValue = aci_tprnenptdotId_enctype_psr.intValue = 1; }

								aciTransition_tprnenptdotId_medrecon_yn_psr.boolValue = aci_tprnenptdotId_medrecon_yn_psr.boolValue = dept.medicationReconciliation;
								aciTransition_tprnenptdotId_allergyrecon_yn_psr.boolValue = aci_tprnenptdotId_allergyrecon_yn_psr.boolValue = dept.allergyReconciliation;
								aciTransition_tprnenptdotId_probrecon_yn_psr.boolValue = aci_tprnenptdotId_probrecon_yn_psr.boolValue = dept.problemReconciliation;
							}

							// Same ACI Transition numerator rule as the provider pass, applied to
							// all of the location's encounters for the patient.
							Int32 aciTransition_num_01 = 0;
							if(deptList_temp_02.NotNullOrEmpty())
							{
								aciTransition_num_01 += deptList_temp_02.Where
								(
									d =>
									(
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
										||
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
										||
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
									)
									&& ((Encounter) d.data).medicationReconciliation
								).Count();
							}
							// Same ACI numerator rule, requiring all three reconciliations.
							Int32 aci_num = 0;
							if(deptList_temp_02.NotNullOrEmpty())
							{
								aci_num += deptList_temp_02.Where
								(
									d =>
									(
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
										||
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
										||
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
									)
									&& ((Encounter) d.data).medicationReconciliation && ((Encounter) d.data).allergyReconciliation && ((Encounter) d.data).problemReconciliation
								).Count();
							}
							// Same denominator rule, counting qualifying encounters across all
							// providers at the location.
							Int32 aciTransition_aci_denom = 0;
							if(deptList_temp_02.NotNullOrEmpty())
							{
								aciTransition_aci_denom += deptList_temp_02.Where
								(
									d =>
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
									||
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
									||
										((Encounter) d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
								).Count();
							}
							// Location patient counts are passed to incrementResults on both ACI
							// results.
							IncentiveProgramMeasureResult.incrementResults
							(
								aciTransition_tprnenptdotId_patMeasureResult_temp_01,aciTransition_num_01
								,aciTransition_aci_denom
							);
							IncentiveProgramMeasureResult.incrementResults
							(
								aci_tprnenptdotId_patMeasureResult_temp_01,aci_num,aciTransition_aci_denom
							);
							// Running location totals, counted per encounter.
							patientsSatisfiedMeasure_numerator += aciTransition_num_01;
							patientsSatisfiedMeasure_denominator += aci_num;
							patientsTreatedWithoutSatisfyingMeasure_denominator += aciTransition_aci_denom;
						}
					}
					// Location totals are passed after the patient loop, outside the patient
					// check, so a location whose encounters lack account ids still gets a call
					// with zeros.
					IncentiveProgramMeasureResult.incrementResults(
						aciTransitionIpmr_loc,patientsSatisfiedMeasure_numerator
						,patientsTreatedWithoutSatisfyingMeasure_denominator
					);
					IncentiveProgramMeasureResult.incrementResults(aciIpmr_loc,patientsSatisfiedMeasure_denominator,patientsTreatedWithoutSatisfyingMeasure_denominator);
				}
			}
		}
	}
}
