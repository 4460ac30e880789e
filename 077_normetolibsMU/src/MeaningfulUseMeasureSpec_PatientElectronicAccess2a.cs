/*
 * Computes the PatientElectronicAccess measure for the Stage2_Modified, Stage3, ACI_Transition and
 * ACI incentive programs from a collection of data records. A lazily created shared instance
 * supplies the measure type, the list of supported programs and, for each program, the per-patient
 * sub-results to fill. evaluate builds location and provider id lists from the entity collection
 * and splits the data records into encounters, portal-access records and health-information
 * records. It then scores patients per provider for Stage2_Modified/Stage3, and per provider at
 * each location and then per location for ACI_Transition/ACI. For each patient, encounters are
 * ordered by start date and checked against access windows, and the resulting flags, dates and
 * numerator/denominator pairs are added to the patient, provider and location results.
 * Cancellation is checked throughout and ends the run early, leaving whatever was already added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using normeto.opti.utilities;using normeto.libs.MU.Result;
using DorsaNex;namespace normeto.libs.MU
{
    using normeto.libs.MU.Entity;
	/// <summary>
	/// evaluate writes into the Provider, Location and Patient result objects it reaches through
	/// the entity collection; the class itself holds only static caches. getPatientSubResultList
	/// decides which keyed sub-results each patient result contains, and evaluate relies on that
	/// when it looks them up.
	/// </summary>
	public class MeaningfulUseMeasureSpec_PatientElectronicAccess2a : MeaningfulUseMeasureSpec
	{
		/// <summary>
		/// Keys of the per-patient sub-results. getPatientSubResultList stores the int value of
		/// each member and getSubResultForDataType looks entries up by it, so renumbering a member
		/// changes which stored sub-result it finds. Key 0 holds an int, keys 1–4 hold
		/// program-specific flags, and keys 5–7 hold date lists.
		/// </summary>
		public enum PatientSubResultType
		{
			PatientSeenDuringOrOutsideReportingPeriod = 0,
			PatientOrAuthRepProvidedAccessToVdtWithin4BusinessDays_ModStage2AndAci = 1,
			PatientOrAuthRepProvidedAccessToVdtWithin48Hours_Stage3 = 2,
			PatientHealthInfoAvailableToAccessViaApiWithin48Hours_Stage3 = 3,
			PatientHealthInfoAvailableToAccessViaApiWithin4BusinessDays_Aci = 4,
			PatientEncounterDates = 5,
			PatientPortalAccessGivenDates = 6,
			PatientSummaryOfCareCcdUploadDates = 7,
		};

		/// <summary>
		/// Flag for the double-checked lazy creation in getMeasureSpec. It is set only after
		/// measureSpec has been assigned, and only inside the lock.
		/// </summary>
		private static bool measureSpec_isInit = false;
		private static readonly object measureSpec_lockObj = new object();
		private static MeaningfulUseMeasureSpec_PatientElectronicAccess2a measureSpec = null;

		/// <summary>
		/// Returns the one shared instance, creating it on the first call. The outer check skips
		/// the lock once the instance exists; the inner check under measureSpec_lockObj stops two
		/// threads that both passed the outer check from each creating an instance.
		/// </summary>
		public static MeaningfulUseMeasureSpec getMeasureSpec()
		{
			if (!measureSpec_isInit)
			{
				lock (measureSpec_lockObj)
				{
					if (!measureSpec_isInit)
					{
						measureSpec = new MeaningfulUseMeasureSpec_PatientElectronicAccess2a();
						measureSpec_isInit = true;
					}
				}
			}
			return measureSpec;
		}

		/// <summary>
		/// Never null for this spec, so evaluate reads .Value on it throughout without a check.
		/// </summary>
		public override EnumTypes.MeasureType? MeasureTypeProp	{ get { return EnumTypes.MeasureType.PatientElectronicAccess; } }

		private static bool supportedIncentiveProgramList_isInit = false;
		private static readonly object supportedIncentiveProgramList_lockObj = new object();
		private static List<EnumTypes.IncentiveProgram> supportedIncentiveProgramList = null;
		/// <summary>
		/// Builds the four programs this spec handles, lazily, using the same double-checked
		/// pattern as getMeasureSpec. Every call returns the same List instance, so a caller that
		/// adds or removes items changes the list for all later callers.
		/// </summary>
		public override List<EnumTypes.IncentiveProgram> getSupportedIncentiveProgramList()
		{
			if (!supportedIncentiveProgramList_isInit)
			{
				lock (supportedIncentiveProgramList_lockObj)
				{
					if (!supportedIncentiveProgramList_isInit)
					{
						supportedIncentiveProgramList = new List<EnumTypes.IncentiveProgram>(){
							EnumTypes.IncentiveProgram.Stage2_Modified,
							EnumTypes.IncentiveProgram.Stage3,
							EnumTypes.IncentiveProgram.ACI_Transition,
							EnumTypes.IncentiveProgram.ACI,
						};
						supportedIncentiveProgramList_isInit = true;
					}
				}
			}
			return supportedIncentiveProgramList;
		}

		/// <summary>
		/// Lets callers interpret the int keys stored in the sub-results as PatientSubResultType
		/// members.
		/// </summary>
		public override Type getPatientSubResultEnumType()
		{
			return typeof(PatientSubResultType);
		}

		/// <summary>
		/// Builds a fresh list of default-valued sub-results for one patient and program; evaluate
		/// passes it to each patient result's init and then fetches entries by key. The seen count
		/// and the three date lists are included for every program, including null; the flags
		/// depend on the program. Example: ACI yields the seen count, the 4-business-day portal
		/// flag, the 4-business-day API flag and three date lists (six entries); Stage2_Modified
		/// yields five.
		/// </summary>
		public override List<PatientMeasureSubResult> getPatientSubResultList(EnumTypes.IncentiveProgram? incentiveProgram)
		{
			List<PatientMeasureSubResult> subResultList = new List<PatientMeasureSubResult>();
			PatientMeasureSubResult subResult = null;

			//int (used to keep track of counts/incremental numbers)
			subResult = new PatientMeasureSubResult(
                (int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod,
				PatientMeasureSubResult.ResultDataType.EncounterOcurrence, PatientMeasureSubResult.ResultValueType.Int,
				0
			);
			subResultList.Add(subResult);

			// With a null program, only the seen count and the three date lists are produced.
			if (incentiveProgram != null)
			{
				// Stage2_Modified, ACI_Transition and ACI share the 4-business-day portal flag.
				// ACI also matches the block further down and gets a second flag.
				if (incentiveProgram.Value.Equals(EnumTypes.IncentiveProgram.Stage2_Modified) ||
					incentiveProgram.Value.Equals(EnumTypes.IncentiveProgram.ACI_Transition) ||
					incentiveProgram.Value.Equals(EnumTypes.IncentiveProgram.ACI))
				{
					//bool
					subResult = new PatientMeasureSubResult(
						(int)PatientSubResultType.PatientOrAuthRepProvidedAccessToVdtWithin4BusinessDays_ModStage2AndAci,
						PatientMeasureSubResult.ResultDataType.YesNo, PatientMeasureSubResult.ResultValueType.Bool,
						false
					);
					subResultList.Add(subResult);
				}
				// Only Stage3 gets the two 48-hour flags.
				if (incentiveProgram.Value.Equals(EnumTypes.IncentiveProgram.Stage3))
				{
					//bool
					subResult = new PatientMeasureSubResult(
						(int)PatientSubResultType.PatientOrAuthRepProvidedAccessToVdtWithin48Hours_Stage3,
						PatientMeasureSubResult.ResultDataType.YesNo, PatientMeasureSubResult.ResultValueType.Bool,
						false
					);
					subResultList.Add(subResult);
					//bool
					subResult = new PatientMeasureSubResult(
						(int)PatientSubResultType.PatientHealthInfoAvailableToAccessViaApiWithin48Hours_Stage3,
						PatientMeasureSubResult.ResultDataType.YesNo, PatientMeasureSubResult.ResultValueType.Bool,
						false
					);
					subResultList.Add(subResult);
				}
				// Only ACI gets the API flag, so the list built for ACI_Transition has no key-4
				// entry.
				if (incentiveProgram.Value.Equals(EnumTypes.IncentiveProgram.ACI))
				{
					//bool
					subResult = new PatientMeasureSubResult(
						(int)PatientSubResultType.PatientHealthInfoAvailableToAccessViaApiWithin4BusinessDays_Aci,
						PatientMeasureSubResult.ResultDataType.YesNo, PatientMeasureSubResult.ResultValueType.Bool,
						false
					);
					subResultList.Add(subResult);
				}
			}
			//List<DateTime>
			subResult = new PatientMeasureSubResult(
				(int)PatientSubResultType.PatientEncounterDates,
				PatientMeasureSubResult.ResultDataType.DateTimeList, PatientMeasureSubResult.ResultValueType.DateTimeList,
				null
			);
			subResultList.Add(subResult);
			//List<DateTime>
			subResult = new PatientMeasureSubResult(
				(int)PatientSubResultType.PatientPortalAccessGivenDates,
				PatientMeasureSubResult.ResultDataType.DateTimeList, PatientMeasureSubResult.ResultValueType.DateTimeList,
				null
			);
			subResultList.Add(subResult);
			//List<DateTime>
			subResult = new PatientMeasureSubResult(
				(int)PatientSubResultType.PatientSummaryOfCareCcdUploadDates,
				PatientMeasureSubResult.ResultDataType.DateTimeList, PatientMeasureSubResult.ResultValueType.DateTimeList,
				null
			);
			subResultList.Add(subResult);

			return subResultList;
		}

		/// <summary>
		/// Fills per-patient, per-provider and per-location results for the requested programs,
		/// adding counts through incrementResults rather than assigning them. A null
		/// entityColl.providerList skips the Stage2_Modified/Stage3 pass, and a null or empty
		/// locationList skips the ACI pass. A null or empty patientIdList admits every patient;
		/// otherwise only listed acctids are used. bwWrap is only polled for cancellation, and
		/// errorTracker is not read in this method.
		/// </summary>
		public override void evaluate<TPatientDataContainer>(
                EntityCollection entityColl, List<int> patientIdList, PatientDataContainerCollection<TPatientDataContainer> patientDataContColl, List<EnumTypes.IncentiveProgram> incentiveProgramList, ReportingPeriod reportingPeriod,
                ThreadWrapper bwWrap, NORMETOErrorTracker errorTracker
		)
		{
			// Each cancelled check returns at once. Anything already passed to incrementResults
			// stays in the results.
			if (ThreadWrapper.cancelled(bwWrap)) { return; }

			// Encounter and health-information records must match one of these location ids.
			// Enumerable.Select throws ArgumentNullException when locationList is null, so
			// locationList must be non-null here even though later code checks it with
			// NotNullOrEmpty.
			List<int> locidList = entityColl.locationList.Select(x => x.id).Distinct().ToList();

			// Collects provider ids from every location's providerList plus
			// entityColl.providerList and removes duplicates. If no provider is found the list
			// stays null, no encounter can then pass the filter below, and evaluate returns at the
			// empty-encounter check.
			List<int> empidList = null;
			{
				List<int> jobRoleIdList = new List<int>();
				if (entityColl.locationList.NotNullOrEmpty())
				{
					foreach (Location location in entityColl.locationList)
					{
						if (ThreadWrapper.cancelled(bwWrap)) { return; }
						if (location.providerList.NotNullOrEmpty())
						{
							jobRoleIdList.AddRange(
								location.providerList.Select(x => x.id).Distinct().ToList()
							);
						}
					}
				}
				if (entityColl.providerList.NotNullOrEmpty())
				{
					jobRoleIdList.AddRange(
						entityColl.providerList.Select(x => x.id).Distinct().ToList()
					);
				}
				if (jobRoleIdList.NotNullOrEmpty())
				{
					empidList = jobRoleIdList.Distinct().ToList();
				}
			}

			if (ThreadWrapper.cancelled(bwWrap)) { return; }
			List<DataWrapper> encoDataWrapList = null;
			List<DataWrapper> vdtPushDataWrapList = null;
			List<DataWrapper> apiPushDataWrapList = null;
			// With no data container or no records, all three lists stay null. Both program passes
			// are then skipped, because each one requires encounters.
			if (patientDataContColl != null && patientDataContColl.dataWrapList.NotNullOrEmpty())
			{
				// Keeps encounters that fall in the reporting period: startDate must lie within
				// the inclusive start and end bounds, and a missing bound leaves that side open.
				// Example: with a null startDate bound and an end of March 31, any encounter
				// starting on or before March 31 passes, but an encounter with no startDate is
				// rejected. Location, provider and acctid must be set, the location and provider
				// must be in the lists above, and the acctid must be in patientIdList when that
				// list has entries.
				encoDataWrapList = (
					from d in patientDataContColl.dataWrapList
					where (
						d.dataType.HasValue &&
						d.dataType.Value.Equals(EnumTypes.DataType.Encounter) &&
						(
							!reportingPeriod.startDate.HasValue ||
							(
								d.startDate.HasValue &&
								reportingPeriod.startDate.HasValue &&
								d.startDate.Value >= reportingPeriod.startDate.Value
							)
						) &&
						(
							!reportingPeriod.endDate.HasValue ||
							(
								d.startDate.HasValue &&
								reportingPeriod.endDate.HasValue &&
								d.startDate.Value <= reportingPeriod.endDate.Value
							)
						) &&
						(
							d.locid.HasValue &&
							locidList.NotNullOrEmpty() && locidList.Any(l => l == d.locid.Value) &&
							d.empid.HasValue &&
							empidList.NotNullOrEmpty() && empidList.Any(e => e == d.empid.Value) &&
							d.acctid.HasValue &&
							(
								!patientIdList.NotNullOrEmpty() ||
								patientIdList.Where(p => p == d.acctid.Value).Any()
							)
						)
					)
					select d
				).ToList();
				// With no qualifying encounters there is nothing to score, so evaluate returns
				// before building the other two lists.
				if (!encoDataWrapList.NotNullOrEmpty()) { return; }

				if (ThreadWrapper.cancelled(bwWrap)) { return; }
				// Keeps portal-access records (type PatientPortalAndApiAccess) that have a
				// startDate and a yes/no boolValue and start no later than 4 business days after
				// the reporting period end. There is no lower date bound and no location or
				// provider filter, so a grant made before the period can still count. When
				// patientIdList has entries, a record must also belong to a listed acctid and
				// carry a non-null PatientPortalAndApiAccess in data, which the evaluation loops
				// later cast to.
				vdtPushDataWrapList = (
					from d in patientDataContColl.dataWrapList
					where (
						d.dataType.HasValue &&
						d.dataType.Value.Equals(EnumTypes.DataType.PatientPortalAndApiAccess) &&
						d.startDate.HasValue &&
						d.boolValue.HasValue &&
						(
							!reportingPeriod.endDate.HasValue ||
							d.startDate.Value <= DateTimeHelpers.AddBusinessDays(reportingPeriod.endDate.Value, 4)
						) &&
						(
							d.acctid.HasValue &&
							(
								!patientIdList.NotNullOrEmpty() ||
								patientIdList.Where(p => (p == d.acctid.Value && d.data != null && d.data is PatientPortalAndApiAccess)).Any()
							)
						)
					)
					select d
				).ToList();
				if (ThreadWrapper.cancelled(bwWrap)) { return; }
				// Keeps health-information records (type PatientPortal_PatientHealthInformation)
				// that start within the reporting period, extended by 4 business days past its
				// end, and are tied to a listed location and provider. empidList needs no null
				// check here: reaching this point means at least one encounter matched, and that
				// required a non-empty empidList.
				apiPushDataWrapList = (
					from d in patientDataContColl.dataWrapList
					where (
						d.dataType.HasValue &&
						d.dataType.Value.Equals(EnumTypes.DataType.PatientPortal_PatientHealthInformation) &&
						d.startDate.HasValue &&
						(
							!reportingPeriod.startDate.HasValue ||
							d.startDate.Value >= reportingPeriod.startDate.Value
						) &&
						(
							!reportingPeriod.endDate.HasValue ||
							d.startDate.Value <= DateTimeHelpers.AddBusinessDays(reportingPeriod.endDate.Value, 4)
						) &&
						(
							d.locid.HasValue &&
							locidList.NotNullOrEmpty() && locidList.Where(l => l == d.locid.Value).Any() &&
							d.empid.HasValue &&
							empidList.Where(e => e == d.empid.Value).Any() &&
							d.acctid.HasValue &&
							(
								!patientIdList.NotNullOrEmpty() ||
								patientIdList.Where(p => p == d.acctid.Value).Any()
							)
						)
					)
					select d
				).ToList();
			}

			//if executing for stage2_modified or stage3...
			if (
				incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.Stage2_Modified || x == EnumTypes.IncentiveProgram.Stage3) &&	//incentive program list contains stage2 or stage3
				entityColl.providerList.NotNullOrEmpty() &&	//provided a list of providers to determine stage2/3 results for
				encoDataWrapList.NotNullOrEmpty()	//this practice has encounters performed in the (reporting) period
			) {
				if (ThreadWrapper.cancelled(bwWrap)) { return; }
				// Each patient's init receives only this subset, so it holds results just for the
				// programs this pass fills.
				List<EnumTypes.IncentiveProgram> subPiIncentiveProgramList = incentiveProgramList.Where(i => (i == EnumTypes.IncentiveProgram.Stage2_Modified || i == EnumTypes.IncentiveProgram.Stage3)).ToList();
				// The code below fetches and fills both the Stage2_Modified and the Stage3 patient
				// results for every provider, whichever of the two was requested.
				foreach (Provider provider in entityColl.providerList)
				{
					if (ThreadWrapper.cancelled(bwWrap)) { return; }
					// The provider is initialised with the full requested program list, not the
					// Stage2/3 subset that the patients get.
					provider.init(MeasureTypeProp.Value, incentiveProgramList);
					// This provider's qualifying encounters. A provider with none gets no patients
					// and no provider-level increment.
					List<DataWrapper> patientEncoDataWrapList = encoDataWrapList.Where(d => (d.empid.HasValue && d.empid.Value.Equals(provider.id))).ToList();
					if (!patientEncoDataWrapList.NotNullOrEmpty()) { continue; }

					List<DataWrapper> patientApiPushDataWrapList = null;
					// Narrows the health-information records to this provider. The list stays null
					// when there are none, which leaves every API check false for this provider's
					// patients.
					if (apiPushDataWrapList.NotNullOrEmpty())
					{
						patientApiPushDataWrapList = apiPushDataWrapList.Where(d => (d.empid.HasValue && d.empid.Value.Equals(provider.id))).ToList();
					}

                    // Provider-level results. After the patient loop they receive the summed
                    // patient numerators and the patient count.
                    var stage2 = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
                    var stage3 = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);
                    int stage2_numerator = 0, stage3_numerator = 0, stage_denominator = 0;

					// Each distinct patient seen by this provider counts once in
					// stage_denominator, however many encounters that patient had.
					List<int> patientAcctidList = patientEncoDataWrapList.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
					if (patientAcctidList.NotNullOrEmpty())
					{
						foreach (int patientAcctid in patientAcctidList)
						{
							if (ThreadWrapper.cancelled(bwWrap)) { return; }
							// Encounters are ordered by startDate so that index i+1 is the next
							// encounter. The next encounter bounds the API window and drives the
							// streak loops.
							List<DataWrapper> patientEncoDataWrapList_patient = (
								from d in patientEncoDataWrapList
								where (d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
								orderby d.startDate
								select d
							).ToList();
							if (!patientEncoDataWrapList_patient.NotNullOrEmpty()) { continue; }

							// Portal records are matched by acctid only, not by provider, so a
							// grant recorded under any provider is visible here.
							List<DataWrapper> patientVdtPushDataWrapList_patient = null;
							if (vdtPushDataWrapList.NotNullOrEmpty())
							{
								patientVdtPushDataWrapList_patient = (
									from d in vdtPushDataWrapList
									where (d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
									orderby d.startDate
									select d
								).ToList();
							}

							// Taken from this provider's health-information records, so unlike
							// portal records these must match the provider.
							List<DataWrapper> patientApiPushDataWrapList_patient = null;
							if (patientApiPushDataWrapList.NotNullOrEmpty())
							{
								patientApiPushDataWrapList_patient = (
									from d in patientApiPushDataWrapList
									where (d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
									orderby d.startDate
									select d
								).ToList();
							}

                            // addPatient hands back the Patient object through its out parameter;
                            // init then prepares its results for the Stage2/3 subset.
                            Patient patient = null;
							provider.addPatient(patientAcctid, out patient);
							patient.init(MeasureTypeProp.Value, subPiIncentiveProgramList, null);
							{
								PatientMeasureResult measureResult = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);

								// init receives a fresh sub-result list. Each sub-result is then
								// looked up by its enum key so the code below can write into it.
								PatientIncentiveProgramMeasureResult stage2_patient = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
								stage2_patient.init(EnumTypes.IncentiveProgram.Stage2_Modified, this.getPatientSubResultList(EnumTypes.IncentiveProgram.Stage2_Modified));
								PatientMeasureSubResult stage2_subResult_seenInPeriod = stage2_patient.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
								PatientMeasureSubResult stage2_subResult_provAccessWithin4Days = stage2_patient.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepProvidedAccessToVdtWithin4BusinessDays_ModStage2AndAci);
								PatientMeasureSubResult stage2_subResult_ehrEncoDates = stage2_patient.getSubResultForDataType((int)PatientSubResultType.PatientEncounterDates);
								PatientMeasureSubResult stage2_subResult_pPortalAccessDates = stage2_patient.getSubResultForDataType((int)PatientSubResultType.PatientPortalAccessGivenDates);
								PatientMeasureSubResult stage2_subResult_uploadedDates = stage2_patient.getSubResultForDataType((int)PatientSubResultType.PatientSummaryOfCareCcdUploadDates);

								// The Stage3 result gets its own sub-result list, with the two
								// 48-hour flags in place of the 4-business-day flag.
								PatientIncentiveProgramMeasureResult stage3_patient = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);
								stage3_patient.init(EnumTypes.IncentiveProgram.Stage3, this.getPatientSubResultList(EnumTypes.IncentiveProgram.Stage3));
								PatientMeasureSubResult stage3_subResult_seenInPeriod = stage3_patient.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
								PatientMeasureSubResult stage3_subResult_provAccessWithin2Days = stage3_patient.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepProvidedAccessToVdtWithin48Hours_Stage3);
								PatientMeasureSubResult stage3_subResult_hasApiAccessWithin2Days = stage3_patient.getSubResultForDataType((int)PatientSubResultType.PatientHealthInfoAvailableToAccessViaApiWithin48Hours_Stage3);
								PatientMeasureSubResult stage3_subResult_ehrEncoDates = stage3_patient.getSubResultForDataType((int)PatientSubResultType.PatientEncounterDates);
								PatientMeasureSubResult stage3_subResult_pPortalAccessDates = stage3_patient.getSubResultForDataType((int)PatientSubResultType.PatientPortalAccessGivenDates);
								PatientMeasureSubResult stage3_subResult_uploadedDates = stage3_patient.getSubResultForDataType((int)PatientSubResultType.PatientSummaryOfCareCcdUploadDates);

								// Every encounter start date, portal record date and
								// health-information date for this patient goes into both
								// programs' date lists, whether or not it passes the window checks
								// below.
								if (patientEncoDataWrapList_patient.NotNullOrEmpty())
								{
									foreach (DataWrapper dataWrap in patientEncoDataWrapList_patient)
									{
										ValneVo.InsertIntoSortedList(ref stage2_subResult_ehrEncoDates.dateTimeValueList, dataWrap.startDate.Value, DateTimeHelpers.CompareDateTime());
										ValneVo.InsertIntoSortedList(ref stage3_subResult_ehrEncoDates.dateTimeValueList, dataWrap.startDate.Value, DateTimeHelpers.CompareDateTime());
									}
								}
								// Portal dates include both grants and denials, because boolValue
								// is not checked here.
								if (patientVdtPushDataWrapList_patient.NotNullOrEmpty())
								{
									foreach (DataWrapper dataWrap in patientVdtPushDataWrapList_patient)
									{
										ValneVo.InsertIntoSortedList(ref stage2_subResult_pPortalAccessDates.dateTimeValueList, dataWrap.startDate.Value, DateTimeHelpers.CompareDateTime());
										ValneVo.InsertIntoSortedList(ref stage3_subResult_pPortalAccessDates.dateTimeValueList, dataWrap.startDate.Value, DateTimeHelpers.CompareDateTime());
									}
								}
								// Health-information dates go into the sub-result keyed
								// PatientSummaryOfCareCcdUploadDates.
								if (patientApiPushDataWrapList_patient.NotNullOrEmpty())
								{
									foreach (DataWrapper dataWrap in patientApiPushDataWrapList_patient)
									{
										ValneVo.InsertIntoSortedList(ref stage2_subResult_uploadedDates.dateTimeValueList, dataWrap.startDate.Value, DateTimeHelpers.CompareDateTime());
										ValneVo.InsertIntoSortedList(ref stage3_subResult_uploadedDates.dateTimeValueList, dataWrap.startDate.Value, DateTimeHelpers.CompareDateTime());
									}
								}

								// Stage2_Modified streak over the ordered encounters.
								// secutivePassCount becomes 1 only if the first encounter passes
								// both checks, and drops back to 0 at the first later encounter
								// that fails either check, which also ends the loop. idx_streakEnd
								// becomes 1 on a first-encounter pass and i+1 at that failure.
								// Example with encounters pass, pass, fail: i=0 gives count 1 and
								// end 1, i=1 changes nothing, i=2 gives count 0 and end 3. If the
								// first encounter fails, the loop breaks at i=1 with both values
								// still 0.
								int secutivePassCount = 0, idx_streakEnd = 0;
								for (int i = 0, i_max = CNIIEnumberable.Count(patientEncoDataWrapList_patient); i < i_max; i++)
								{
									DataWrapper encDataWrap = patientEncoDataWrapList_patient.ElementAt(i);
									DataWrapper encDataWrap_next = null;
									if ((i + 1) < i_max) { encDataWrap_next = patientEncoDataWrapList_patient.ElementAt(i + 1); }

									bool hasVdtPushWithingIncentiveProgramPeriod = false;
									List<DataWrapper> patientVdtPushDataWrapList_patient_byDesc = null;
									if (patientVdtPushDataWrapList_patient.NotNullOrEmpty())
									{
										// The window ends 4 business days after the encounter's
										// endDate, as returned by DateTimeHelpers.AddBusinessDays.
										// Portal records up to that point are kept, newest first.
										// encDataWrap.endDate must be set, because .Value on an
										// empty nullable throws InvalidOperationException.
										patientVdtPushDataWrapList_patient_byDesc = (
											from d in patientVdtPushDataWrapList_patient
											where (d.startDate.Value <= DateTimeHelpers.AddBusinessDays(encDataWrap.endDate.Value, 4))
											orderby d.startDate descending
											select d
										).ToList();
									}
									if (patientVdtPushDataWrapList_patient_byDesc.NotNullOrEmpty())
									{
										List<PatientPortalAndApiAccess> affirmationList = null, denialList = null;
										int count_denialEqOrAfterAffirmation = CNIIEnumberable.Count(patientVdtPushDataWrapList_patient_byDesc);
										// Stepping n downward over a newest-first list visits the
										// records oldest first. The oldest record passes if it is
										// a grant. A later grant passes only if an earlier denial
										// exists and no earlier denial has the same userType and
										// refid. Examples, oldest to newest: denial for A then
										// grant for B gives true; denial for A then grant for A
										// gives false; a lone denial gives false.
										for (int n = (count_denialEqOrAfterAffirmation - 1); n >= 0; n--)
										{
											DataWrapper d = patientVdtPushDataWrapList_patient_byDesc.ElementAt(n);
											PatientPortalAndApiAccess data = (PatientPortalAndApiAccess)d.data;
											if (d.boolValue.Value)
											{
												if (
													n == (count_denialEqOrAfterAffirmation - 1) ||		//this is the affirmation before we hit a denial
													(
														ValneVo.getCount(denialList) > 0 &&	//there was a denial after this affirmation
														!denialList.Where(p => p.userType.Equals(data.userType) && p.refid.Equals(data.refid)).Any()	//the denial(s) we found were not for this user/provider
													)
												){
													hasVdtPushWithingIncentiveProgramPeriod = true;
													break;
												}
												ValneVo.Add(ref affirmationList, data);
											}
											else
											{
												ValneVo.Add(ref denialList, data);
											}
										}
									}

									bool hasApiPushWithingIncentiveProgramPeriod = false;
									if (patientApiPushDataWrapList_patient.NotNullOrEmpty())
									{
										// An API record counts for this encounter if it starts no
										// earlier than the encounter start and no later than the
										// window end, either has no endDate or ends after the
										// window end, and starts before the next encounter does.
										// Example: for an encounter on Monday followed by one on
										// Wednesday, a record starting Thursday is rejected even
										// if Thursday is before the window end.
										hasApiPushWithingIncentiveProgramPeriod = patientApiPushDataWrapList_patient.Where(d => (
											d.startDate.Value >= encDataWrap.startDate.Value &&
											d.startDate.Value <= DateTimeHelpers.AddBusinessDays(encDataWrap.endDate.Value, 4) &&
											(
												!d.endDate.HasValue ||
												d.endDate.Value > DateTimeHelpers.AddBusinessDays(encDataWrap.endDate.Value, 4)
											) &&
											(
												encDataWrap_next == null ||
												d.startDate.Value < encDataWrap_next.startDate.Value
											)
										)).Any();
									}

									// Only i == 0 can raise the count, and only from 0 to 1. The
									// else branch lowers it when a later encounter fails either
									// check while a streak is running.
									if (i == 0 && hasVdtPushWithingIncentiveProgramPeriod && hasApiPushWithingIncentiveProgramPeriod)
									{
										secutivePassCount++;
										idx_streakEnd = (i + 1);
									}
									else if (i > 0 && (!hasVdtPushWithingIncentiveProgramPeriod || !hasApiPushWithingIncentiveProgramPeriod) && secutivePassCount > 0)
									{
										secutivePassCount--;
										idx_streakEnd = (i + 1);
									}
									if (i > 0 && secutivePassCount < 1)
									{
										//break loop execution as soon as we find there is no streak
										break;
									}
								}
								// The seen count receives the streak end index, not the number of
								// encounters. The 4-business-day flag is true only when the streak
								// lasted through every encounter.
								stage2_subResult_seenInPeriod.intValue = idx_streakEnd;
								stage2_subResult_provAccessWithin4Days.boolValue = (secutivePassCount > 0);

								// Stage3 repeats the same scan with a 48-hour window from the
								// encounter end, computed with DateTime.AddHours. Example: an
								// encounter ending Monday 10:00 allows records up to Wednesday
								// 10:00, with weekends counted.
								int secutivePassCount_stage3 = 0, idx_streakEnd_stage3 = 0;
								bool hasVdtPushWithin48Hours = false, hasApiPushWithin48Hours = false;
								for (int i = 0, i_max = CNIIEnumberable.Count(patientEncoDataWrapList_patient); i < i_max; i++)
								{
									DataWrapper encDataWrap = patientEncoDataWrapList_patient.ElementAt(i);
									DataWrapper encDataWrap_next = null;
									if ((i + 1) < i_max) { encDataWrap_next = patientEncoDataWrapList_patient.ElementAt(i + 1); }

									bool hasVdtPushWithingIncentiveProgramPeriod = false;
									List<DataWrapper> patientVdtPushDataWrapList_patient_byDesc = null;
									if (patientVdtPushDataWrapList_patient.NotNullOrEmpty())
									{
										patientVdtPushDataWrapList_patient_byDesc = (
											from d in patientVdtPushDataWrapList_patient
											where (d.startDate.Value <= encDataWrap.endDate.Value.AddHours(48))
											orderby d.startDate descending
											select d
										).ToList();
									}
									if (patientVdtPushDataWrapList_patient_byDesc.NotNullOrEmpty())
									{
										List<PatientPortalAndApiAccess> affirmationList = null, denialList = null;
										int count_denialEqOrAfterAffirmation = CNIIEnumberable.Count(patientVdtPushDataWrapList_patient_byDesc);
										for (int n = (count_denialEqOrAfterAffirmation - 1); n >= 0; n--)
										{
											DataWrapper d = patientVdtPushDataWrapList_patient_byDesc.ElementAt(n);
											PatientPortalAndApiAccess data = (PatientPortalAndApiAccess)d.data;
											if (d.boolValue.Value)
											{
												if (
													n == (count_denialEqOrAfterAffirmation - 1) ||		//this is the affirmation before we hit a denial
													(
														ValneVo.getCount(denialList) > 0 &&	//there was a denial after this affirmation
														!denialList.Where(p => p.userType.Equals(data.userType) && p.refid.Equals(data.refid)).Any()	//the denial(s) we found were not for this user/provider
													)
												){
													hasVdtPushWithingIncentiveProgramPeriod = true;
													break;
												}
												ValneVo.Add(ref affirmationList, data);
											}
											else
											{
												ValneVo.Add(ref denialList, data);
											}
										}
									}

									bool hasApiPushWithingIncentiveProgramPeriod = false;
									if (patientApiPushDataWrapList_patient.NotNullOrEmpty())
									{
										hasApiPushWithingIncentiveProgramPeriod = patientApiPushDataWrapList_patient.Where(d => (
											d.startDate.Value >= encDataWrap.startDate.Value &&
											d.startDate.Value <= encDataWrap.endDate.Value.AddHours(48) &&
											(
												!d.endDate.HasValue ||
												d.endDate.Value > encDataWrap.endDate.Value.AddHours(48)
											) &&
											(
												encDataWrap_next == null ||
												d.startDate.Value < encDataWrap_next.startDate.Value
											)
										)).Any();
									}

									// Both flags are overwritten on every iteration, so after the
									// loop they hold the values for the last encounter examined.
									// The first needs both checks to pass; the second needs only
									// the portal check.
									hasVdtPushWithin48Hours = (hasVdtPushWithingIncentiveProgramPeriod && hasApiPushWithingIncentiveProgramPeriod);
									hasApiPushWithin48Hours = hasVdtPushWithingIncentiveProgramPeriod;
									if (i == 0 && hasVdtPushWithingIncentiveProgramPeriod && hasApiPushWithingIncentiveProgramPeriod)
									{
										secutivePassCount_stage3++;
										idx_streakEnd_stage3 = (i + 1);
									}
									else if (i > 0 && (!hasVdtPushWithingIncentiveProgramPeriod || !hasApiPushWithingIncentiveProgramPeriod) && secutivePassCount_stage3 > 0)
									{
										secutivePassCount_stage3--;
										idx_streakEnd_stage3 = (i + 1);
									}
									if (i > 0 && secutivePassCount_stage3 < 1)
									{
										//break loop execution as soon as we find there is no streak
										break;
									}
								}
								// The Stage3 flags take those last-iteration values, not the
								// streak result.
								stage3_subResult_seenInPeriod.intValue = idx_streakEnd_stage3;
								stage3_subResult_provAccessWithin2Days.boolValue = hasVdtPushWithin48Hours;
								stage3_subResult_hasApiAccessWithin2Days.boolValue = hasApiPushWithin48Hours;

								// patientEncoDataWrapList_patient was already checked to be
								// non-empty, so numInc is 1 here and each patient adds 1 to the
								// denominator.
								int numInc = 0;
								if (patientEncoDataWrapList_patient.NotNullOrEmpty()) { numInc = 1; }
								// Each patient result gets its streak (0 or 1) as numerator and 1
								// as denominator. The same numbers are also summed into the
								// provider totals.
								PatientIncentiveProgramMeasureResult.incrementResults(stage2_patient, secutivePassCount, numInc);
								PatientIncentiveProgramMeasureResult.incrementResults(stage3_patient, secutivePassCount_stage3, numInc);
                                stage2_numerator += secutivePassCount;
                                stage3_numerator += secutivePassCount_stage3;
                                stage_denominator += numInc;
							}
						}

						// Provider totals are added once per provider, after all its patients.
						// Example: three patients with streaks 1, 0 and 1 add a numerator of 2 and
						// a denominator of 3.
						PatientIncentiveProgramMeasureResult.incrementResults(stage2, stage2_numerator, stage_denominator);
						PatientIncentiveProgramMeasureResult.incrementResults(stage3, stage3_numerator, stage_denominator);
					}
				}
			}

			// The ACI_Transition/ACI pass needs locations and encounters. It goes over the
			// locations twice: first it scores patients per provider at each location, then per
			// location with each patient counted once.
			if (
				incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.ACI_Transition || x == EnumTypes.IncentiveProgram.ACI) &&	//incentive program list contains ACI transition or ACI
				entityColl.locationList.NotNullOrEmpty() && //provided a list of locations to determine ACI results for
				encoDataWrapList.NotNullOrEmpty()	//this practice has encounters performed in the (reporting) period
			){
				if (ThreadWrapper.cancelled(bwWrap)) { return; }
				// Patients in this pass are initialised for the ACI_Transition/ACI subset only.
				List<EnumTypes.IncentiveProgram> subPiIncentiveProgramList = incentiveProgramList.Where(i => (i == EnumTypes.IncentiveProgram.ACI_Transition || i == EnumTypes.IncentiveProgram.ACI)).ToList();
				foreach (Location location in entityColl.locationList)
				{
					if (ThreadWrapper.cancelled(bwWrap)) { return; }
					// Each location is initialised here and again in the location-level loop
					// below.
					location.init(MeasureTypeProp.Value, subPiIncentiveProgramList);
					// Locations without providers are skipped in both loops, even if encounters
					// name them.
					if (!location.providerList.NotNullOrEmpty()) { continue; }

					// Encounters and health-information records are narrowed to this location;
					// portal records stay patient-wide.
					List<DataWrapper> locEncoDataWrapList = encoDataWrapList.Where(d => (d.locid.HasValue && d.locid.Value.Equals(location.id))).ToList();
					if (!locEncoDataWrapList.NotNullOrEmpty()) { continue; }
					List<DataWrapper> locApiPushDataWrapList = null;
					if (apiPushDataWrapList.NotNullOrEmpty())
					{
						locApiPushDataWrapList = apiPushDataWrapList.Where(d => (d.locid.HasValue && d.locid.Value.Equals(location.id))).ToList();
					}

					IncentiveProgramMeasureResult subPi_Aci_Trans    = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
					IncentiveProgramMeasureResult subPi_Aci          = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
					// Only providers listed under this location are scored, so
					// entityColl.providerList plays no part in this pass. A provider listed at two
					// locations is scored separately at each, using that location's encounters.
					foreach (Provider provider in location.providerList)
					{
						if (ThreadWrapper.cancelled(bwWrap)) { return; }
						provider.init(MeasureTypeProp.Value, incentiveProgramList);
						List<DataWrapper> patientEncoDataWrapList = locEncoDataWrapList.Where(d => (d.empid.HasValue && d.empid.Value.Equals(provider.id))).ToList();
						if (!patientEncoDataWrapList.NotNullOrEmpty()) { continue; }

						List<DataWrapper> patientApiPushDataWrapList = null;
						if (locApiPushDataWrapList.NotNullOrEmpty())
						{
							patientApiPushDataWrapList = locApiPushDataWrapList.Where(d => (d.empid.HasValue && d.empid.Value.Equals(provider.id))).ToList();
						}

						// Provider-level ACI_Transition and ACI results. They receive the patient
						// totals for this location after the patient loop.
						IncentiveProgramMeasureResult providerPi_Aci_Trans   = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
						IncentiveProgramMeasureResult providerPi_Aci         = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                        int providerPi_Aci_Trans_numerator = 0, providerPi_Aci_numerator = 0, providerPi_denominator = 0;

						List<int> patientAcctidList = patientEncoDataWrapList.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
						if (patientAcctidList.NotNullOrEmpty())
						{
							foreach (int patientAcctid in patientAcctidList)
							{
								if (ThreadWrapper.cancelled(bwWrap)) { return; }
								List<DataWrapper> patientEncoDataWrapList_patient = (
									from d in patientEncoDataWrapList
									where (d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
									orderby d.startDate
									select d
								).ToList();
								if (!patientEncoDataWrapList_patient.NotNullOrEmpty()) { continue; }

								List<DataWrapper> patientVdtPushDataWrapList_patient = null;
								if (vdtPushDataWrapList.NotNullOrEmpty())
								{
									patientVdtPushDataWrapList_patient = (
										from d in vdtPushDataWrapList
										where (d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
										orderby d.startDate
										select d
									).ToList();
								}

								List<DataWrapper> patientApiPushDataWrapList_patient = null;
								if (patientApiPushDataWrapList.NotNullOrEmpty())
								{
									patientApiPushDataWrapList_patient = (
										from d in patientApiPushDataWrapList
										where (d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
										orderby d.startDate
										select d
									).ToList();
								}

                                Patient patient = null;
								// The patient is added under the provider, as in the Stage2/3
								// pass. The location-level loop adds the patient again, under the
								// location.
								provider.addPatient(patientAcctid, out patient);
								patient.init(MeasureTypeProp.Value, subPiIncentiveProgramList, null);
								{
									PatientMeasureResult measureResult = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);

									// ACI_Transition uses the 4-business-day flag key; the ACI
									// result also has key 4,
									// PatientHealthInfoAvailableToAccessViaApiWithin4BusinessDays_Aci.
									PatientIncentiveProgramMeasureResult subPi_Aci_Trans_patient    = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
									subPi_Aci_Trans_patient.init(EnumTypes.IncentiveProgram.ACI_Transition, this.getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition));
									PatientMeasureSubResult subPi_Aci_Trans_subResult_seenInPeriod              = subPi_Aci_Trans_patient.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
									PatientMeasureSubResult subPi_Aci_Trans_subResult_provAccessWithin4Days     = subPi_Aci_Trans_patient.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepProvidedAccessToVdtWithin4BusinessDays_ModStage2AndAci);
									PatientMeasureSubResult subPi_Aci_Trans_subResult_ehrEncoDates              = subPi_Aci_Trans_patient.getSubResultForDataType((int)PatientSubResultType.PatientEncounterDates);
									PatientMeasureSubResult subPi_Aci_Trans_subResult_pPortalAccessDates        = subPi_Aci_Trans_patient.getSubResultForDataType((int)PatientSubResultType.PatientPortalAccessGivenDates);
									PatientMeasureSubResult subPi_Aci_Trans_subResult_uploadedDates             = subPi_Aci_Trans_patient.getSubResultForDataType((int)PatientSubResultType.PatientSummaryOfCareCcdUploadDates);

									PatientIncentiveProgramMeasureResult subPi_Aci_patient  = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
									subPi_Aci_patient.init(EnumTypes.IncentiveProgram.ACI, this.getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));
									PatientMeasureSubResult subPi_Aci_subResult_seenInPeriod                    = subPi_Aci_patient.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
									PatientMeasureSubResult subPi_Aci_subResult_provAccessWithin4Days           = subPi_Aci_patient.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepProvidedAccessToVdtWithin4BusinessDays_ModStage2AndAci);
									PatientMeasureSubResult subPi_Aci_subResult_hasApiAccessWithin4Days         = subPi_Aci_patient.getSubResultForDataType((int)PatientSubResultType.PatientHealthInfoAvailableToAccessViaApiWithin4BusinessDays_Aci);
									PatientMeasureSubResult subPi_Aci_subResult_ehrEncoDates                    = subPi_Aci_patient.getSubResultForDataType((int)PatientSubResultType.PatientEncounterDates);
									PatientMeasureSubResult subPi_Aci_subResult_pPortalAccessDates              = subPi_Aci_patient.getSubResultForDataType((int)PatientSubResultType.PatientPortalAccessGivenDates);
									PatientMeasureSubResult subPi_Aci_subResult_uploadedDates                   = subPi_Aci_patient.getSubResultForDataType((int)PatientSubResultType.PatientSummaryOfCareCcdUploadDates);

									// Dates are filled the same way as in the Stage2/3 pass, into
									// both ACI results.
									if (patientEncoDataWrapList_patient.NotNullOrEmpty())
									{
										foreach (DataWrapper dataWrap in patientEncoDataWrapList_patient)
										{
											ValneVo.InsertIntoSortedList(ref subPi_Aci_subResult_ehrEncoDates.dateTimeValueList, dataWrap.startDate.Value, DateTimeHelpers.CompareDateTime());
											ValneVo.InsertIntoSortedList(ref subPi_Aci_Trans_subResult_ehrEncoDates.dateTimeValueList, dataWrap.startDate.Value, DateTimeHelpers.CompareDateTime());
										}
									}
									if (patientVdtPushDataWrapList_patient.NotNullOrEmpty())
									{
										foreach (DataWrapper dataWrap in patientVdtPushDataWrapList_patient)
										{
											ValneVo.InsertIntoSortedList(ref subPi_Aci_subResult_pPortalAccessDates.dateTimeValueList, dataWrap.startDate.Value, DateTimeHelpers.CompareDateTime());
											ValneVo.InsertIntoSortedList(ref subPi_Aci_Trans_subResult_pPortalAccessDates.dateTimeValueList, dataWrap.startDate.Value, DateTimeHelpers.CompareDateTime());
										}
									}
									if (patientApiPushDataWrapList_patient.NotNullOrEmpty())
									{
										foreach (DataWrapper dataWrap in patientApiPushDataWrapList_patient)
										{
											ValneVo.InsertIntoSortedList(ref subPi_Aci_subResult_uploadedDates.dateTimeValueList, dataWrap.startDate.Value, DateTimeHelpers.CompareDateTime());
											ValneVo.InsertIntoSortedList(ref subPi_Aci_Trans_subResult_uploadedDates.dateTimeValueList, dataWrap.startDate.Value, DateTimeHelpers.CompareDateTime());
										}
									}

                                    // Both ACI loops share i_max. The ACI_Transition streak uses
                                    // the 4-business-day window and follows the same rules as the
                                    // Stage2_Modified streak.
                                    int i_max = CNIIEnumberable.Count(patientEncoDataWrapList_patient), subPi_Aci_Trans_streak = 0, subPi_Aci_Trans_idx_streakEnd = 0;
                                    for (int i = 0; i < i_max; i++)
									{
										DataWrapper encDataWrap = patientEncoDataWrapList_patient.ElementAt(i);
										DataWrapper encDataWrap_next = null;
										if ((i + 1) < i_max) { encDataWrap_next = patientEncoDataWrapList_patient.ElementAt(i + 1); }

										bool hasVdtPushWithingIncentiveProgramPeriod = false;
										List<DataWrapper> patientVdtPushDataWrapList_patient_byDesc = null;
										if (patientVdtPushDataWrapList_patient.NotNullOrEmpty())
										{
											patientVdtPushDataWrapList_patient_byDesc = (
												from d in patientVdtPushDataWrapList_patient
												where (d.startDate.Value <= DateTimeHelpers.AddBusinessDays(encDataWrap.endDate.Value, 4))
												orderby d.startDate descending
												select d
											).ToList();
										}
										if (patientVdtPushDataWrapList_patient_byDesc.NotNullOrEmpty())
										{
											List<PatientPortalAndApiAccess> affirmationList = null, denialList = null;
											int count_denialEqOrAfterAffirmation = CNIIEnumberable.Count(patientVdtPushDataWrapList_patient_byDesc);
											for (int n = (count_denialEqOrAfterAffirmation - 1); n >= 0; n--)
											{
												DataWrapper d = patientVdtPushDataWrapList_patient_byDesc.ElementAt(n);
												PatientPortalAndApiAccess data = (PatientPortalAndApiAccess)d.data;
												if (d.boolValue.Value)
												{
													if (
														n == (count_denialEqOrAfterAffirmation - 1) ||		//this is the affirmation before we hit a denial
														(
															ValneVo.getCount(denialList) > 0 &&	//there was a denial after this affirmation
															!denialList.Where(p => p.userType.Equals(data.userType) && p.refid.Equals(data.refid)).Any()	//the denial(s) we found were not for this user/provider
														)
													){
														hasVdtPushWithingIncentiveProgramPeriod = true;
														break;
													}
													ValneVo.Add(ref affirmationList, data);
												}
												else
												{
													ValneVo.Add(ref denialList, data);
												}
											}
										}

										bool hasApiPushWithingIncentiveProgramPeriod = false;
										if (patientApiPushDataWrapList_patient.NotNullOrEmpty())
										{
											hasApiPushWithingIncentiveProgramPeriod = patientApiPushDataWrapList_patient.Where(d => (
												d.startDate.Value >= encDataWrap.startDate.Value &&
												d.startDate.Value <= DateTimeHelpers.AddBusinessDays(encDataWrap.endDate.Value, 4) &&
												(
													!d.endDate.HasValue ||
													d.endDate.Value > DateTimeHelpers.AddBusinessDays(encDataWrap.endDate.Value, 4)
												) &&
												(
													encDataWrap_next == null ||
													d.startDate.Value < encDataWrap_next.startDate.Value
												)
											)).Any();
										}
										if (i == 0 && hasVdtPushWithingIncentiveProgramPeriod && hasApiPushWithingIncentiveProgramPeriod)
										{
											subPi_Aci_Trans_streak++;
											subPi_Aci_Trans_idx_streakEnd = (i + 1);
										}
										else if (i > 0 && (!hasVdtPushWithingIncentiveProgramPeriod || !hasApiPushWithingIncentiveProgramPeriod) && subPi_Aci_Trans_streak > 0)
										{
											subPi_Aci_Trans_streak--;
											subPi_Aci_Trans_idx_streakEnd = (i + 1);
										}
										if (i > 0 && subPi_Aci_Trans_streak < 1)
										{
											//break loop execution as soon as we find there is no streak
											break;
										}
									}
									// ACI_Transition gets the streak end index, and a flag that is
									// true only if the streak lasted through every encounter.
									subPi_Aci_Trans_subResult_seenInPeriod.intValue = subPi_Aci_Trans_idx_streakEnd;
									subPi_Aci_Trans_subResult_provAccessWithin4Days.boolValue = (subPi_Aci_Trans_streak > 0);

                                    // ACI is scored with the 48-hour window from the encounter
                                    // end, as in the Stage3 loop. Its flags are written into the
                                    // ACI sub-results keyed 1 and 4.
                                    int subPi_Aci_streak = 0, subPi_Aci_idx_streakEnd = 0;
                                    bool hasVdtPushWithin48Hours = false, hasApiPushWithin48Hours = false;
                                    for (int i = 0; i < i_max; i++)
									{
										DataWrapper encDataWrap = patientEncoDataWrapList_patient.ElementAt(i);
										DataWrapper encDataWrap_next = null;
										if ((i + 1) < i_max) { encDataWrap_next = patientEncoDataWrapList_patient.ElementAt(i + 1); }

										bool hasVdtPushWithingIncentiveProgramPeriod = false;
										List<DataWrapper> patientVdtPushDataWrapList_patient_byDesc = null;
										if (patientVdtPushDataWrapList_patient.NotNullOrEmpty())
										{
											patientVdtPushDataWrapList_patient_byDesc = (
												from d in patientVdtPushDataWrapList_patient
												where (d.startDate.Value <= encDataWrap.endDate.Value.AddHours(48))
												orderby d.startDate descending
												select d
											).ToList();
										}
										if (patientVdtPushDataWrapList_patient_byDesc.NotNullOrEmpty())
										{
											List<PatientPortalAndApiAccess> affirmationList = null, denialList = null;
											int count_denialEqOrAfterAffirmation = CNIIEnumberable.Count(patientVdtPushDataWrapList_patient_byDesc);
											for (int n = (count_denialEqOrAfterAffirmation - 1); n >= 0; n--)
											{
												DataWrapper d = patientVdtPushDataWrapList_patient_byDesc.ElementAt(n);
												PatientPortalAndApiAccess data = (PatientPortalAndApiAccess)d.data;
												if (d.boolValue.Value)
												{
													if (
														n == (count_denialEqOrAfterAffirmation - 1) ||		//this is the affirmation before we hit a denial
														(
															ValneVo.getCount(denialList) > 0 &&	//there was a denial after this affirmation
															!denialList.Where(p => p.userType.Equals(data.userType) && p.refid.Equals(data.refid)).Any()	//the denial(s) we found were not for this user/provider
														)
													){
														hasVdtPushWithingIncentiveProgramPeriod = true;
														break;
													}
													ValneVo.Add(ref affirmationList, data);
												}
												else
												{
													ValneVo.Add(ref denialList, data);
												}
											}
										}

										bool hasApiPushWithingIncentiveProgramPeriod = false;
										if (patientApiPushDataWrapList_patient.NotNullOrEmpty())
										{
											hasApiPushWithingIncentiveProgramPeriod = patientApiPushDataWrapList_patient.Where(d => (
												d.startDate.Value >= encDataWrap.startDate.Value &&
												d.startDate.Value <= encDataWrap.endDate.Value.AddHours(48) &&
												(
													!d.endDate.HasValue ||
													d.endDate.Value > encDataWrap.endDate.Value.AddHours(48)
												) &&
												(
													encDataWrap_next == null ||
													d.startDate.Value < encDataWrap_next.startDate.Value
												)
											)).Any();
										}

										// Last-iteration values, overwritten on each pass exactly
										// as in the Stage3 loop.
										hasVdtPushWithin48Hours = (hasVdtPushWithingIncentiveProgramPeriod && hasApiPushWithingIncentiveProgramPeriod);
										hasApiPushWithin48Hours = hasVdtPushWithingIncentiveProgramPeriod;
										if (i == 0 && hasVdtPushWithingIncentiveProgramPeriod && hasApiPushWithingIncentiveProgramPeriod)
										{
											subPi_Aci_streak++;
											subPi_Aci_idx_streakEnd = (i + 1);
										}
										else if (i > 0 && (!hasVdtPushWithingIncentiveProgramPeriod || !hasApiPushWithingIncentiveProgramPeriod) && subPi_Aci_streak > 0)
										{
											subPi_Aci_streak--;
											subPi_Aci_idx_streakEnd = (i + 1);
										}
										if (i > 0 && subPi_Aci_streak < 1)
										{
											//break loop execution as soon as we find there is no streak
											break;
										}
									}
									subPi_Aci_subResult_seenInPeriod.intValue = subPi_Aci_idx_streakEnd;
									subPi_Aci_subResult_provAccessWithin4Days.boolValue = hasVdtPushWithin48Hours;
									subPi_Aci_subResult_hasApiAccessWithin4Days.boolValue = hasApiPushWithin48Hours;

									// The numerator is the streak and the denominator is 1 per
									// patient; both are also summed into the provider totals.
									int numInc = 0;
									if (patientEncoDataWrapList_patient.NotNullOrEmpty()) { numInc = 1; }
									PatientIncentiveProgramMeasureResult.incrementResults(subPi_Aci_Trans_patient, subPi_Aci_Trans_streak, numInc);
									PatientIncentiveProgramMeasureResult.incrementResults(subPi_Aci_patient, subPi_Aci_streak, numInc);
                                    providerPi_Aci_Trans_numerator += subPi_Aci_Trans_streak;
                                    providerPi_Aci_numerator += subPi_Aci_streak;
                                    providerPi_denominator += numInc;
								}
							}

							// Provider totals are added once per location, so a provider listed at
							// two locations receives two increments.
							IncentiveProgramMeasureResult.incrementResults(providerPi_Aci_Trans, providerPi_Aci_Trans_numerator, providerPi_denominator);
							IncentiveProgramMeasureResult.incrementResults(providerPi_Aci, providerPi_Aci_numerator, providerPi_denominator);
						}
					}
				}

				//location level results, counting each patient of the location once
				foreach (Location location in entityColl.locationList)
				{
					// Second pass: patients are counted per location rather than per provider, so
					// a patient seen by two providers at one location adds 1, not 2, to the
					// location denominator.
					if (ThreadWrapper.cancelled(bwWrap)) { return; }
					location.init(MeasureTypeProp.Value, subPiIncentiveProgramList);
					if (!location.providerList.NotNullOrEmpty()) { continue; }

					// Encounters at this location from any provider in empidList are merged per
					// patient below.
					List<DataWrapper> locEncoDataWrapList = encoDataWrapList.Where(d => (d.locid.HasValue && d.locid.Value.Equals(location.id))).ToList();
					if (!locEncoDataWrapList.NotNullOrEmpty()) { continue; }
					List<DataWrapper> locApiPushDataWrapList = null;
					if (apiPushDataWrapList.NotNullOrEmpty())
					{
						locApiPushDataWrapList = apiPushDataWrapList.Where(d => (d.locid.HasValue && d.locid.Value.Equals(location.id))).ToList();
					}

					IncentiveProgramMeasureResult locPi_Aci_Trans    = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
					IncentiveProgramMeasureResult locPi_Aci          = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                    int locPi_Aci_Trans_numerator = 0, locPi_Aci_numerator = 0, locPi_denominator = 0;

					// The distinct patients at this location; each one contributes 1 to
					// locPi_denominator.
					List<int> patientAcctidList = locEncoDataWrapList.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
					if (patientAcctidList.NotNullOrEmpty())
					{
						foreach (int patientAcctid in patientAcctidList)
						{
							if (ThreadWrapper.cancelled(bwWrap)) { return; }
							List<DataWrapper> patientEncoDataWrapList_patient = (
								from d in locEncoDataWrapList
								where (d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
								orderby d.startDate
								select d
							).ToList();
							if (!patientEncoDataWrapList_patient.NotNullOrEmpty()) { continue; }

							List<DataWrapper> patientVdtPushDataWrapList_patient = null;
							if (vdtPushDataWrapList.NotNullOrEmpty())
							{
								patientVdtPushDataWrapList_patient = (
									from d in vdtPushDataWrapList
									where (d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
									orderby d.startDate
									select d
								).ToList();
							}

							List<DataWrapper> patientApiPushDataWrapList_patient = null;
							// Health-information records come from this location across all
							// providers, not from one provider.
							if (locApiPushDataWrapList.NotNullOrEmpty())
							{
								patientApiPushDataWrapList_patient = (
									from d in locApiPushDataWrapList
									where (d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
									orderby d.startDate
									select d
								).ToList();
							}

                            Patient patient = null;
							// The patient is added under the location here, and init prepares its
							// ACI_Transition/ACI results.
							location.addPatient(patientAcctid, out patient);
							patient.init(MeasureTypeProp.Value, subPiIncentiveProgramList, null);
							{
								PatientMeasureResult measureResult = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);

								PatientIncentiveProgramMeasureResult locPi_Aci_Trans_patient    = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
								// Location-level patient results get only the seen count and the
								// flags; their date lists are left at their initial null value.
								locPi_Aci_Trans_patient.init(EnumTypes.IncentiveProgram.ACI_Transition, this.getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition));
								PatientMeasureSubResult locPi_Aci_Trans_subResult_seenInPeriod              = locPi_Aci_Trans_patient.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
								PatientMeasureSubResult locPi_Aci_Trans_subResult_provAccessWithin4Days     = locPi_Aci_Trans_patient.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepProvidedAccessToVdtWithin4BusinessDays_ModStage2AndAci);

								PatientIncentiveProgramMeasureResult locPi_Aci_patient  = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
								locPi_Aci_patient.init(EnumTypes.IncentiveProgram.ACI, this.getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));
								PatientMeasureSubResult locPi_Aci_subResult_seenInPeriod                    = locPi_Aci_patient.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
								PatientMeasureSubResult locPi_Aci_subResult_provAccessWithin4Days           = locPi_Aci_patient.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepProvidedAccessToVdtWithin4BusinessDays_ModStage2AndAci);
								PatientMeasureSubResult locPi_Aci_subResult_hasApiAccessWithin4Days         = locPi_Aci_patient.getSubResultForDataType((int)PatientSubResultType.PatientHealthInfoAvailableToAccessViaApiWithin4BusinessDays_Aci);

                                // ACI_Transition streak over all of this patient's encounters at
                                // the location, using the 4-business-day window.
                                int i_max = CNIIEnumberable.Count(patientEncoDataWrapList_patient), locPi_Aci_Trans_streak = 0, locPi_Aci_Trans_idx_streakEnd = 0;
                                for (int i = 0; i < i_max; i++)
								{
									DataWrapper encDataWrap = patientEncoDataWrapList_patient.ElementAt(i);
									DataWrapper encDataWrap_next = null;
									if ((i + 1) < i_max) { encDataWrap_next = patientEncoDataWrapList_patient.ElementAt(i + 1); }

									bool hasVdtPushWithingIncentiveProgramPeriod = false;
									List<DataWrapper> patientVdtPushDataWrapList_patient_byDesc = null;
									if (patientVdtPushDataWrapList_patient.NotNullOrEmpty())
									{
										patientVdtPushDataWrapList_patient_byDesc = (
											from d in patientVdtPushDataWrapList_patient
											where (d.startDate.Value <= DateTimeHelpers.AddBusinessDays(encDataWrap.endDate.Value, 4))
											orderby d.startDate descending
											select d
										).ToList();
									}
									if (patientVdtPushDataWrapList_patient_byDesc.NotNullOrEmpty())
									{
										List<PatientPortalAndApiAccess> affirmationList = null, denialList = null;
										int count_denialEqOrAfterAffirmation = CNIIEnumberable.Count(patientVdtPushDataWrapList_patient_byDesc);
										for (int n = (count_denialEqOrAfterAffirmation - 1); n >= 0; n--)
										{
											DataWrapper d = patientVdtPushDataWrapList_patient_byDesc.ElementAt(n);
											PatientPortalAndApiAccess data = (PatientPortalAndApiAccess)d.data;
											if (d.boolValue.Value)
											{
												if (
													n == (count_denialEqOrAfterAffirmation - 1) ||		//this is the affirmation before we hit a denial
													(
														ValneVo.getCount(denialList) > 0 &&	//there was a denial after this affirmation
														!denialList.Where(p => p.userType.Equals(data.userType) && p.refid.Equals(data.refid)).Any()	//the denial(s) we found were not for this user/provider
													)
												){
													hasVdtPushWithingIncentiveProgramPeriod = true;
													break;
												}
												ValneVo.Add(ref affirmationList, data);
											}
											else
											{
												ValneVo.Add(ref denialList, data);
											}
										}
									}

									bool hasApiPushWithingIncentiveProgramPeriod = false;
									if (patientApiPushDataWrapList_patient.NotNullOrEmpty())
									{
										// encDataWrap_next may belong to another provider, so the
										// API window closes at the patient's next encounter at
										// this location, whichever provider it was with.
										hasApiPushWithingIncentiveProgramPeriod = patientApiPushDataWrapList_patient.Where(d => (
											d.startDate.Value >= encDataWrap.startDate.Value &&
											d.startDate.Value <= DateTimeHelpers.AddBusinessDays(encDataWrap.endDate.Value, 4) &&
											(
												!d.endDate.HasValue ||
												d.endDate.Value > DateTimeHelpers.AddBusinessDays(encDataWrap.endDate.Value, 4)
											) &&
											(
												encDataWrap_next == null ||
												d.startDate.Value < encDataWrap_next.startDate.Value
											)
										)).Any();
									}
									if (i == 0 && hasVdtPushWithingIncentiveProgramPeriod && hasApiPushWithingIncentiveProgramPeriod)
									{
										locPi_Aci_Trans_streak++;
										locPi_Aci_Trans_idx_streakEnd = (i + 1);
									}
									else if (i > 0 && (!hasVdtPushWithingIncentiveProgramPeriod || !hasApiPushWithingIncentiveProgramPeriod) && locPi_Aci_Trans_streak > 0)
									{
										locPi_Aci_Trans_streak--;
										locPi_Aci_Trans_idx_streakEnd = (i + 1);
									}
									if (i > 0 && locPi_Aci_Trans_streak < 1)
									{
										//break loop execution as soon as we find there is no streak
										break;
									}
								}
								locPi_Aci_Trans_subResult_seenInPeriod.intValue = locPi_Aci_Trans_idx_streakEnd;
								locPi_Aci_Trans_subResult_provAccessWithin4Days.boolValue = (locPi_Aci_Trans_streak > 0);

                                // As in the provider loop, the location-level ACI streak uses the
                                // 48-hour window.
                                int locPi_Aci_streak = 0, locPi_Aci_idx_streakEnd = 0;
                                bool hasVdtPushWithin48Hours = false, hasApiPushWithin48Hours = false;
                                for (int i = 0; i < i_max; i++)
								{
									DataWrapper encDataWrap = patientEncoDataWrapList_patient.ElementAt(i);
									DataWrapper encDataWrap_next = null;
									if ((i + 1) < i_max) { encDataWrap_next = patientEncoDataWrapList_patient.ElementAt(i + 1); }

									bool hasVdtPushWithingIncentiveProgramPeriod = false;
									List<DataWrapper> patientVdtPushDataWrapList_patient_byDesc = null;
									if (patientVdtPushDataWrapList_patient.NotNullOrEmpty())
									{
										patientVdtPushDataWrapList_patient_byDesc = (
											from d in patientVdtPushDataWrapList_patient
											where (d.startDate.Value <= encDataWrap.endDate.Value.AddHours(48))
											orderby d.startDate descending
											select d
										).ToList();
									}
									if (patientVdtPushDataWrapList_patient_byDesc.NotNullOrEmpty())
									{
										List<PatientPortalAndApiAccess> affirmationList = null, denialList = null;
										int count_denialEqOrAfterAffirmation = CNIIEnumberable.Count(patientVdtPushDataWrapList_patient_byDesc);
										for (int n = (count_denialEqOrAfterAffirmation - 1); n >= 0; n--)
										{
											DataWrapper d = patientVdtPushDataWrapList_patient_byDesc.ElementAt(n);
											PatientPortalAndApiAccess data = (PatientPortalAndApiAccess)d.data;
											if (d.boolValue.Value)
											{
												if (
													n == (count_denialEqOrAfterAffirmation - 1) ||		//this is the affirmation before we hit a denial
													(
														ValneVo.getCount(denialList) > 0 &&	//there was a denial after this affirmation
														!denialList.Where(p => p.userType.Equals(data.userType) && p.refid.Equals(data.refid)).Any()	//the denial(s) we found were not for this user/provider
													)
												){
													hasVdtPushWithingIncentiveProgramPeriod = true;
													break;
												}
												ValneVo.Add(ref affirmationList, data);
											}
											else
											{
												ValneVo.Add(ref denialList, data);
											}
										}
									}

									bool hasApiPushWithingIncentiveProgramPeriod = false;
									if (patientApiPushDataWrapList_patient.NotNullOrEmpty())
									{
										hasApiPushWithingIncentiveProgramPeriod = patientApiPushDataWrapList_patient.Where(d => (
											d.startDate.Value >= encDataWrap.startDate.Value &&
											d.startDate.Value <= encDataWrap.endDate.Value.AddHours(48) &&
											(
												!d.endDate.HasValue ||
												d.endDate.Value > encDataWrap.endDate.Value.AddHours(48)
											) &&
											(
												encDataWrap_next == null ||
												d.startDate.Value < encDataWrap_next.startDate.Value
											)
										)).Any();
									}

									hasVdtPushWithin48Hours = (hasVdtPushWithingIncentiveProgramPeriod && hasApiPushWithingIncentiveProgramPeriod);
									hasApiPushWithin48Hours = hasVdtPushWithingIncentiveProgramPeriod;
									if (i == 0 && hasVdtPushWithingIncentiveProgramPeriod && hasApiPushWithingIncentiveProgramPeriod)
									{
										locPi_Aci_streak++;
										locPi_Aci_idx_streakEnd = (i + 1);
									}
									else if (i > 0 && (!hasVdtPushWithingIncentiveProgramPeriod || !hasApiPushWithingIncentiveProgramPeriod) && locPi_Aci_streak > 0)
									{
										locPi_Aci_streak--;
										locPi_Aci_idx_streakEnd = (i + 1);
									}
									if (i > 0 && locPi_Aci_streak < 1)
									{
										//break loop execution as soon as we find there is no streak
										break;
									}
								}
								// The ACI flags get the last-iteration values from the 48-hour
								// loop.
								locPi_Aci_subResult_seenInPeriod.intValue = locPi_Aci_idx_streakEnd;
								locPi_Aci_subResult_provAccessWithin4Days.boolValue = hasVdtPushWithin48Hours;
								locPi_Aci_subResult_hasApiAccessWithin4Days.boolValue = hasApiPushWithin48Hours;

								// Every patient reaching this point has at least one encounter, so
								// numInc is 1.
								int numInc = 0;
								if (patientEncoDataWrapList_patient.NotNullOrEmpty()) { numInc = 1; }
								PatientIncentiveProgramMeasureResult.incrementResults(locPi_Aci_Trans_patient, locPi_Aci_Trans_streak, numInc);
								PatientIncentiveProgramMeasureResult.incrementResults(locPi_Aci_patient, locPi_Aci_streak, numInc);
                                locPi_Aci_Trans_numerator += locPi_Aci_Trans_streak;
                                locPi_Aci_numerator += locPi_Aci_streak;
                                locPi_denominator += numInc;
							}
						}
					}
					// Location totals are added once per location, after its patients. Example:
					// two patients with streaks 0 and 1 add a numerator of 1 and a denominator of
					// 2.
					IncentiveProgramMeasureResult.incrementResults(locPi_Aci_Trans, locPi_Aci_Trans_numerator, locPi_denominator);
					IncentiveProgramMeasureResult.incrementResults(locPi_Aci, locPi_Aci_numerator, locPi_denominator);
				}
			}
		}
	}
}
