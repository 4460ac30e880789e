/*
 * Evaluates a receive-and-reconcile measure over patient data that has already been loaded.
 * evaluate first narrows the container's data wrappers to encounters and received summary-of-care
 * records that fall in the reporting period and belong to the requested locations, providers and
 * patients. It then tallies them per patient in up to three walks: over the collection's providers
 * for Stage3, and over each location's providers and each location as a whole for ACI. Each walk
 * writes per-patient sub-results and adds count pairs to patient and entity results through
 * IncentiveProgramMeasureResult.incrementResults. getPatientSubResultList supplies the five slots
 * that each patient result is initialised with, and one shared instance and one shared program
 * list are built lazily.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using DorsaNex;
using VelteRix;

using normeto.opti.utilities;

namespace normeto.libs.MU
{
    /// <summary>
    /// Spec for this measure. Its only fields are static, and they hold the lazily built shared
    /// instance and program list, so everything evaluate computes lives in locals and in the entity
    /// and result objects handed to it.
    /// </summary>
    public class MeaningfulUseMeasureSpec_ReceiveAndReconcile : MeaningfulUseMeasureSpec
    {
        /// <summary>
        /// Indexes of the five per-patient sub-results. Each member's integer value equals the
        /// index given to the matching PatientMeasureSubResult in getPatientSubResultList. evaluate
        /// fetches slots with Convert.ToInt32 of these members, so renumbering one side without the
        /// other would point evaluate at the wrong slot.
        /// </summary>
        public enum PatientSubResultType
        {
            /// <summary>
            /// Slot 0 holds a code rather than a count. evaluate writes 1 for New, 2 for
            /// TransitionedIn and 3 for ReferredIn, taken from the patient's latest encounter with
            /// one of those statuses. It leaves the slot untouched when no such encounter exists.
            /// </summary>
            TransitionedReferredNewOrExistingPatientDuringReportingPeriod = 0
            , NumberOfElectronicSummaryOfCareRecordsReceived = 1
            , NumberOfElectronicSummaryOfCareRecordsWhereMedicationReconciliationOccurredDuringReportingPeriod = 2
            , NumberOfElectronicSummaryOfCareRecordsWhereMedicationAllergyReconciliationOccurredDuringReportingPeriod = 3
            , NumberOfElectronicSummaryOfCareRecordsWhereProblemListReconciliationOccurredDuringReportingPeriod = 4
        }

        /// <summary>
        /// Guard flag for the lazy singleton. It is set to true only after measureSpec has been
        /// assigned, and only inside the lock.
        /// </summary>
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Lock object used only by getMeasureSpec, to serialise the first construction.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();

        /// <summary>
        /// The instance that getMeasureSpec returns. It is null until the first call.
        /// </summary>
        private static MeaningfulUseMeasureSpec_ReceiveAndReconcile measureSpec = null;

        /// <summary>
        /// Guard flag for the supported program list. It follows the same double-checked pattern as
        /// the measureSpec flag.
        /// </summary>
        private static bool supportedIncentiveProgramList_isInit = false;
        /// <summary>
        /// Lock object used only by getSupportedIncentiveProgramList.
        /// </summary>
        private static readonly object supportedIncentiveProgramList_lockObj = new object();
        /// <summary>
        /// The list that every call to getSupportedIncentiveProgramList returns. Callers receive
        /// the same List object, so a caller that adds or removes entries changes what every later
        /// caller sees.
        /// </summary>
        private static List<EnumTypes.IncentiveProgram> supportedIncentiveProgramList = null;

        /// <summary>
        /// Returns the shared instance and creates it on first use. The flag is tested once without
        /// the lock, which serves the common case after start-up. It is tested again inside the
        /// lock, so two threads racing on the first call build only one instance.
        /// </summary>
        public static MeaningfulUseMeasureSpec getMeasureSpec()
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    // A second thread that waited on the lock finds the flag already true here and
                    // skips construction.
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new MeaningfulUseMeasureSpec_ReceiveAndReconcile();

                        // The flag is raised only after the instance exists, so the unlocked test
                        // above cannot pass while measureSpec is still null.
                        measureSpec_isInit = true;
                    }
                }
            }

            return measureSpec;
        }

        /// <summary>
        /// Always ReceiveAndReconcile. evaluate therefore calls .Value on it without a null check,
        /// and this value keys every init and getMeasureResult call made on providers, locations
        /// and patients.
        /// </summary>
        public override EnumTypes.MeasureType? MeasureTypeProp
        {
            get
            {
                return EnumTypes.MeasureType.ReceiveAndReconcile;
            }
        }

        /// <summary>
        /// On the first call, builds a list holding exactly Stage3 and ACI, the two programs that
        /// evaluate has passes for. Later calls return that same list without rebuilding it.
        /// </summary>
        public override List<EnumTypes.IncentiveProgram> getSupportedIncentiveProgramList()
        {
            if (!supportedIncentiveProgramList_isInit)
            {
                lock (supportedIncentiveProgramList_lockObj)
                {
                    // Rechecked under the lock, so two first callers racing here build only one
                    // list.
                    if (!supportedIncentiveProgramList_isInit)
                    {
                        supportedIncentiveProgramList = new List<EnumTypes.IncentiveProgram>
                                                        { 
                                                            EnumTypes.IncentiveProgram.Stage3
                                                            , EnumTypes.IncentiveProgram.ACI
                                                        };

                        supportedIncentiveProgramList_isInit = true;
                    }
                }
            }

            return supportedIncentiveProgramList;
        }

        /// <summary>
        /// Reports PatientSubResultType as the enum whose integer values index the slots that
        /// getPatientSubResultList creates.
        /// </summary>
        public override Type getPatientSubResultEnumType()
        {
            return typeof(PatientSubResultType);
        }

        /// <summary>
        /// Builds a new list on every call. It holds five sub-results with indexes 0 to 4, one per
        /// PatientSubResultType member, and each is created with Int as its value type. The
        /// incentiveProgram argument is not read, so Stage3 and ACI patients get identical slot
        /// layouts. Every call creates new sub-result objects, so no two calls share a sub-result
        /// instance.
        /// </summary>
        public override List<Result.PatientMeasureSubResult> getPatientSubResultList(EnumTypes.IncentiveProgram? incentiveProgram)
        {
            List<Result.PatientMeasureSubResult> patientSubResultList = new List<Result.PatientMeasureSubResult>();

            // A single holder that is reassigned for each slot. Each Add stores a reference to the
            // object current at that moment, so reassigning the variable afterwards does not touch
            // entries already in the list.
            Result.PatientMeasureSubResult patientSubResult = null;

            // PatientMeasureSubResult.DataType: EncounterType
            // PatientMeasureSubResult.ResultType: Int
            // Name: TransitionedReferredNewOrExistingPatientDuringReportingPeriod
            // Index: 0
            // Description: Indicates transitioned, referred, or new patient in the encounter/visit
            patientSubResult = new Result.PatientMeasureSubResult(0, Result.PatientMeasureSubResult.ResultDataType.EncounterType, Result.PatientMeasureSubResult.ResultValueType.Int, 0);
            // Index 0 is the only slot typed EncounterType. Indexes 1 to 4 are typed Count.
            // evaluate stores a status code here, not a tally.
            patientSubResultList.Add(patientSubResult);

            // PatientMeasureSubResult.DataType: Count
            // PatientMeasureSubResult.ResultType: Int
            // Name: NumberOfElectronicSummaryOfCareRecordsReceived
            // Index: 1
            // Description: Indicates the number of electronic summary of care records received
            patientSubResult = new Result.PatientMeasureSubResult(1, Result.PatientMeasureSubResult.ResultDataType.Count, Result.PatientMeasureSubResult.ResultValueType.Int, 0);
            // evaluate overwrites slot 1 with a count of the patient's records flagged received.
            // It assigns this value; it does not add to it.
            patientSubResultList.Add(patientSubResult);

            // PatientMeasureSubResult.DataType: Count
            // PatientMeasureSubResult.ResultType: Int
            // Name: NumberOfElectronicSummaryOfCareRecordsWhereMedicationReconciliationOccurredDuringReportingPeriod
            // Index: 2
            // Description: Indicates the number of electronic summary of care records where medication reconciliation occurred during the reporting period
            patientSubResult = new Result.PatientMeasureSubResult(2, Result.PatientMeasureSubResult.ResultDataType.Count, Result.PatientMeasureSubResult.ResultValueType.Int, 0);
            // evaluate raises slots 2 to 4 with +=, each by the number of received records that
            // carry the matching reconciliation flag.
            patientSubResultList.Add(patientSubResult);

            // PatientMeasureSubResult.DataType: Count
            // PatientMeasureSubResult.ResultType: Int
            // Name: NumberOfElectronicSummaryOfCareRecordsWhereMedicationAllergyReconciliationOccurredDuringReportingPeriod
            // Index: 3
            // Description: Indicates the number of electronic summary of care records where allergy reconciliation occurred during the reporting period
            patientSubResult = new Result.PatientMeasureSubResult(3, Result.PatientMeasureSubResult.ResultDataType.Count, Result.PatientMeasureSubResult.ResultValueType.Int, 0);
            // In evaluate, slot 3 pairs with the allergyReconciliation flag on
            // ElectronicSummaryOfCareRecord.
            patientSubResultList.Add(patientSubResult);

            // PatientMeasureSubResult.DataType: Count
            // PatientMeasureSubResult.ResultType: Int
            // Name: NumberOfElectronicSummaryOfCareRecordsWhereProblemListReconciliationOccurredDuringReportingPeriod
            // Index: 4
            // Description: Indicates the number of electronic summary of care records where problem list reconciliation occurred during the reporting period
            patientSubResult = new Result.PatientMeasureSubResult(4, Result.PatientMeasureSubResult.ResultDataType.Count, Result.PatientMeasureSubResult.ResultValueType.Int, 0);
            // In evaluate, slot 4 pairs with the problemReconciliation flag.
            patientSubResultList.Add(patientSubResult);

            // The list comes back in index order, 0 to 4.
            return patientSubResultList;
        }

        /// <summary>
        /// Adds measure results to the entities in entityColl from the wrappers in
        /// patientDataContColl. It gathers location and provider ids, filters the data once into
        /// encounter and received-record lists, and then runs a Stage3 pass and an ACI pass, each
        /// only if that program is requested. bwWrap is checked before each stage and again at
        /// every provider, location and patient. Cancellation simply returns and leaves in place
        /// any increments already applied.
        /// </summary>
        public override void evaluate<TPatientDataContainer>(Entity.EntityCollection entityColl
                                                             , List<int> patientIdList
                                                             , PatientDataContainerCollection<TPatientDataContainer> patientDataContColl
                                                             , List<EnumTypes.IncentiveProgram> incentiveProgramList
                                                             , ReportingPeriod reportingPeriod
                                                             , ThreadWrapper bwWrap
                                                             , NORMETOErrorTracker errorTracker
                                                             )
        {
            // An early exit, taken before any list is built.
            if (ThreadWrapper.cancelled(bwWrap))
                return;

            // Distinct ids of the collection's locations. A row is kept later only if its locid
            // appears here, so with no locations both filtered lists end up empty.
            List<int> locidList = entityColl.locationList.Select(x => x.id).Distinct().ToList();

            // The provider ids that the row filter accepts. It stays null when no provider is
            // found anywhere, and then the empid test rejects every row.
            List<int> empidList = null;

            {
                // eidList is scoped to this block and starts as null. It is passed by ref to
                // ValneVo.AddRange for each batch of ids, and only the deduplicated copy in
                // empidList outlives the block.
                List<int> eidList = null;

                if (entityColl.locationList.NotNullOrEmpty())
                {
                    // Providers attached to locations count as well as those listed directly on
                    // the collection. A row for a provider known only through a location therefore
                    // still passes the empid filter.
                    foreach (Entity.Location location in entityColl.locationList)
                    {
                        if (ThreadWrapper.cancelled(bwWrap))
                            return;

                        // A location without providers contributes no ids and is skipped.
                        if (!location.providerList.NotNullOrEmpty())
                            continue;

                        ValneVo.AddRange<int>(ref eidList, location.providerList.Select(x => x.id).Distinct().ToList());
                    }
                }

                // The collection's own provider list is added after the location providers.
                if (entityColl.providerList.NotNullOrEmpty())
                    ValneVo.AddRange<int>(ref eidList, entityColl.providerList.Select(x => x.id).Distinct().ToList());

                // Ids can repeat across locations and the direct list, which is why the final
                // Distinct is applied. Example: location A lists providers 5 and 7, location B
                // lists 7, and the collection lists 9. eidList becomes 5, 7, 7, 9, and empidList
                // becomes 5, 7, 9.
                if (eidList.NotNullOrEmpty())
                    empidList = eidList.Distinct().ToList();
            }

            if (ThreadWrapper.cancelled(bwWrap))
                return;

            // Both filtered lists stay null when the container has no data wrappers. Later code
            // tests them with NotNullOrEmpty, which treats null and empty alike.
            List<DataWrapper> encounterDataWrapList = null;

            List<DataWrapper> summaryOfCareReceivedDataWrapList = null;

            // Without any wrappers neither query runs, and every pass below then finds no data and
            // skips its work.
            if (patientDataContColl.dataWrapList.NotNullOrEmpty())
            {
                // Keeps encounters whose startDate falls within the reporting period, with both
                // bounds inclusive. A missing bound imposes no limit, and a missing startDate
                // fails any bound that is set. locid and empid must be among the collected ids.
                // acctid must be present and, when patientIdList has entries, must be one of them;
                // a null or empty patientIdList admits every patient. Example: with only a start
                // bound of day 10, encounters starting on day 10 or later pass, while one starting
                // on day 9 or with no startDate fails.
                encounterDataWrapList = (from d in patientDataContColl.dataWrapList
                                         where     d.dataType != null
                                                && d.dataType.Value.Equals(EnumTypes.DataType.Encounter)
                                                && (    !reportingPeriod.startDate.HasValue
                                                     || (     d.startDate != null
                                                          &&  reportingPeriod.startDate != null
                                                          &&  d.startDate.Value >= reportingPeriod.startDate.Value
                                                        )
                                                   )
                                                && (    !reportingPeriod.endDate.HasValue
                                                     || (     d.startDate != null
                                                          && reportingPeriod.endDate != null
                                                          && d.startDate.Value <= reportingPeriod.endDate.Value
                                                        )
                                                   )
                                                && (     d.locid != null 
                                                      &&  locidList.NotNullOrEmpty()
                                                      && (from l in locidList
                                                          where    l == d.locid.Value
                                                          select l
                                                         ).Any()
                                                   )
                                                && (     d.empid != null 
                                                      &&  empidList.NotNullOrEmpty()
                                                      && (from e in empidList
                                                          where    e == d.empid.Value
                                                          select e
                                                         ).Any()
                                                   )
                                                && (     d.acctid != null
                                                      && (!patientIdList.NotNullOrEmpty() ||
                                                          (from p in patientIdList
                                                           where    p == d.acctid.Value
                                                           select p
                                                          ).Any()
                                                         )
                                                   )
                                         select d
                                        ).ToList();

                // Applies the same filter to SummaryOfCareReceived wrappers. The period test uses
                // each wrapper's own startDate. The encounter embedded in a record is not checked
                // against the period, location or provider.
                summaryOfCareReceivedDataWrapList = (from d in patientDataContColl.dataWrapList
                                                     where     d.dataType != null
                                                            && d.dataType.Value.Equals(EnumTypes.DataType.SummaryOfCareReceived)
                                                            && (    !reportingPeriod.startDate.HasValue
                                                                 || (     d.startDate != null
                                                                      &&  reportingPeriod.startDate != null
                                                                      &&  d.startDate.Value >= reportingPeriod.startDate.Value
                                                                    )
                                                               )
                                                            && (    !reportingPeriod.endDate.HasValue
                                                                 || (     d.startDate != null
                                                                      && reportingPeriod.endDate != null
                                                                      && d.startDate.Value <= reportingPeriod.endDate.Value
                                                                    )
                                                               )
                                                            && (     d.locid != null 
                                                                  &&  locidList.NotNullOrEmpty()
                                                                  && (from l in locidList
                                                                      where    l == d.locid.Value
                                                                      select l
                                                                     ).Any()
                                                               )
                                                            && (     d.empid != null 
                                                                  &&  empidList.NotNullOrEmpty()
                                                                  && (from e in empidList
                                                                      where    e == d.empid.Value
                                                                      select e
                                                                     ).Any()
                                                               )
                                                            && (     d.acctid != null
                                                                  && (!patientIdList.NotNullOrEmpty() ||
                                                                      (from p in patientIdList
                                                                       where    p == d.acctid.Value
                                                                       select p
                                                                      ).Any()
                                                                     )
                                                               )
                                                     select d
                                                    ).ToList();
            }

            // The Stage3 pass runs only when Stage3 was requested, the collection lists providers
            // directly, and at least one filtered row exists. Providers reached only through a
            // location are not visited here, even though their ids passed the filter.
            if (incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.Stage3)
                && entityColl.providerList.NotNullOrEmpty()
                && (    encounterDataWrapList.NotNullOrEmpty()
                     || summaryOfCareReceivedDataWrapList.NotNullOrEmpty()
                   )
               )
            {
                // This check comes before the per-provider work starts, so a cancelled run here
                // touches no Stage3 result.
                if (ThreadWrapper.cancelled(bwWrap))
                    return;

                // Keeps only the Stage3 entries of the request. Patients are initialised with this
                // narrowed list, while providers get the full incentiveProgramList.
                List<EnumTypes.IncentiveProgram> thisIncentiveProgramList = (from i in incentiveProgramList
                                                                             where i == EnumTypes.IncentiveProgram.Stage3
                                                                             select i
                                                                            ).ToList();

                // Each provider takes the rows that name its id in empid from the pass-wide lists,
                // so a row feeds only the provider it names.
                foreach (Entity.Provider provider in entityColl.providerList)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return;

                    // provider.init runs before the skip test below. A provider with no matching
                    // rows is still initialised for this measure and for every requested program.
                    provider.init(MeasureTypeProp.Value, incentiveProgramList);

                    List<DataWrapper> providerEncounterDataWrapList = null;

                    if (encounterDataWrapList.NotNullOrEmpty())
                    {
                        // The encounters for this provider, matched by empid. They are still
                        // limited to the period, locations and patients chosen earlier.
                        providerEncounterDataWrapList = (from d in encounterDataWrapList
                                                         where    d.empid != null
                                                               && d.empid.Value.Equals(provider.id)
                                                         select d
                                                        ).ToList();
                    }

                    List<DataWrapper> providerSummaryOfCareReceivedDataWrapList = null;

                    if (summaryOfCareReceivedDataWrapList.NotNullOrEmpty())
                    {
                        // The received records for this provider, matched the same way.
                        providerSummaryOfCareReceivedDataWrapList = (from d in summaryOfCareReceivedDataWrapList
                                                                     where    d.empid != null
                                                                           && d.empid.Value.Equals(provider.id)
                                                                     select d
                                                                    ).ToList();
                    }

                    // A provider with neither encounters nor received records is passed over with
                    // no incrementResults call at all, not even a zero one.
                    if (!providerEncounterDataWrapList.NotNullOrEmpty()
                        && !providerSummaryOfCareReceivedDataWrapList.NotNullOrEmpty()
                       )
                    {
                        continue;
                    }

                    // This provider's result under Stage3. After all of the provider's patients
                    // are tallied, it receives one incrementResults call.
                    Result.IncentiveProgramMeasureResult providerMeasureResultForStage3 = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);

                    // Running totals for this provider. They sum the first count of each patient's
                    // pair.
                    int stage3DenominatorIncrement = 0;
                    // Sums the second count of each patient's pair.
                    int stage3NumeratorIncrement = 0;

                    List<int> encounterPatientAcctidList = null;

                    if (providerEncounterDataWrapList.NotNullOrEmpty())
                    {
                        // Distinct patient ids from this provider's encounters. A null list is
                        // replaced by an empty one just below, so the Union always has two sources
                        // to work from.
                        encounterPatientAcctidList = (from d in providerEncounterDataWrapList
                                                      where    d.acctid != null
                                                      select d.acctid.Value
                                                     )
                                                     .Distinct()
                                                     .ToList();
                    }

                    if (encounterPatientAcctidList == null)
                        encounterPatientAcctidList = new List<int>();

                    List<int> summaryOfCareReceiveddPatientAcctidList = null;

                    if (providerSummaryOfCareReceivedDataWrapList.NotNullOrEmpty())
                    {
                        // Distinct patient ids from this provider's received records. Rows with a
                        // null acctid are already excluded by the earlier filter.
                        summaryOfCareReceiveddPatientAcctidList = (from d in providerSummaryOfCareReceivedDataWrapList
                                                                   where    d.acctid != null
                                                                   select d.acctid.Value
                                                                  )
                                                                  .Distinct()
                                                                  .ToList();
                    }

                    if (summaryOfCareReceiveddPatientAcctidList == null)
                        summaryOfCareReceiveddPatientAcctidList = new List<int>();

                    // Patients who had an encounter, a received record, or both with this
                    // provider. Union removes duplicates by itself, and the Distinct that follows
                    // keeps the same list. Example: encounters for patients 3 and 4 and records
                    // for 4 and 8 give 3, 4, 8.
                    List<int> patientAcctidList = encounterPatientAcctidList.Union(summaryOfCareReceiveddPatientAcctidList).Distinct().ToList();

                    // When no patient ids are found, the patient loop and the provider's increment
                    // are both skipped.
                    if (patientAcctidList.NotNullOrEmpty())
                    {
                        foreach (int patientAcctid in patientAcctidList)
                        {
                            // Cancellation here leaves earlier patients' increments in place,
                            // while the provider's total is never applied.
                            if (ThreadWrapper.cancelled(bwWrap))
                                return;

                            List<DataWrapper> thisPatientEncounterDataWrapList = null;

                            if (providerEncounterDataWrapList.NotNullOrEmpty())
                            {
                                // Puts the patient's encounters in ascending startDate order. LINQ
                                // ordering is stable, so rows with the same startDate keep their
                                // container order, and that order decides which row the descending
                                // Take(1) below picks among ties.
                                thisPatientEncounterDataWrapList = (from d in providerEncounterDataWrapList
                                                                    where    d.acctid != null
                                                                          && d.acctid.Value.Equals(patientAcctid)
                                                                    orderby d.startDate
                                                                    select d
                                                                   )
                                                                   .ToList();
                            }

                            List<DataWrapper> thisPatientSummaryOfCareReceivedDataWrapList = null;

                            if (providerSummaryOfCareReceivedDataWrapList.NotNullOrEmpty())
                            {
                                // The patient's received records, ordered by startDate in the same
                                // way.
                                thisPatientSummaryOfCareReceivedDataWrapList = (from d in providerSummaryOfCareReceivedDataWrapList
                                                                                where    d.acctid != null
                                                                                      && d.acctid.Value.Equals(patientAcctid)
                                                                                orderby d.startDate
                                                                                select d
                                                                               )
                                                                               .ToList();
                            }

                            // A patient is added to the provider only when at least one row
                            // remains for them.
                            if (!thisPatientEncounterDataWrapList.NotNullOrEmpty()
                                && !thisPatientSummaryOfCareReceivedDataWrapList.NotNullOrEmpty()
                               )
                            {
                                continue;
                            }

                            Entity.Patient patient;
                            // addPatient returns the patient through the out parameter, and every
                            // write below goes into that object.
                            provider.addPatient(patientAcctid, out patient);

                            // The patient is initialised with the Stage3-only list. Its Stage3
                            // result is then given a fresh set of five sub-results from
                            // getPatientSubResultList.
                            patient.init(MeasureTypeProp.Value, thisIncentiveProgramList);

                            Result.PatientMeasureResult patientMeasureResult = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
                            Result.PatientIncentiveProgramMeasureResult patientMeasureResultForStage3 = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);
                            // getPatientSubResultList is called per patient, so each patient's
                            // Stage3 result receives its own sub-result objects.
                            patientMeasureResultForStage3.init(EnumTypes.IncentiveProgram.Stage3, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage3));

                            // Each slot is fetched by the integer value of its
                            // PatientSubResultType member, and that value must match the index set
                            // in getPatientSubResultList.
                            Result.PatientMeasureSubResult subResult_TransitionedReferredNewOrExistingPatientDuringReportingPeriodStage3 = patientMeasureResultForStage3.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.TransitionedReferredNewOrExistingPatientDuringReportingPeriod));

                            // The four count slots are fetched the same way, by enum value.
                            Result.PatientMeasureSubResult subResult_NumberOfElectronicSummaryOfCareRecordsReceivedStage3 = patientMeasureResultForStage3.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.NumberOfElectronicSummaryOfCareRecordsReceived));
                            Result.PatientMeasureSubResult subResult_NumberOfElectronicSummaryOfCareRecordsWhereMedicationReconciliationOccurredDuringReportingPeriodStage3 = patientMeasureResultForStage3.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.NumberOfElectronicSummaryOfCareRecordsWhereMedicationReconciliationOccurredDuringReportingPeriod));
                            Result.PatientMeasureSubResult subResult_NumberOfElectronicSummaryOfCareRecordsWhereMedicationAllergyReconciliationOccurredDuringReportingPeriodStage3 = patientMeasureResultForStage3.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.NumberOfElectronicSummaryOfCareRecordsWhereMedicationAllergyReconciliationOccurredDuringReportingPeriod));
                            Result.PatientMeasureSubResult subResult_NumberOfElectronicSummaryOfCareRecordsWhereProblemListReconciliationOccurredDuringReportingPeriodStage3 = patientMeasureResultForStage3.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.NumberOfElectronicSummaryOfCareRecordsWhereProblemListReconciliationOccurredDuringReportingPeriod));

                            // Stays null when the patient has no encounter with status
                            // TransitionedIn, ReferredIn or New. In that case slot 0 is not
                            // written.
                            DataWrapper patientLatestTransitionedReferredNewEncounterDataWrap = null;

                            if (thisPatientEncounterDataWrapList.NotNullOrEmpty())
                            {
                                // Picks the single most recent encounter, by startDate, whose
                                // status is TransitionedIn, ReferredIn or New, and ignores all
                                // other statuses. Each wrapper's data is cast to Encounter, so
                                // every wrapper in this list must carry an Encounter or the cast
                                // throws.
                                List<DataWrapper> patientLatestTransitionedReferredNewEncounterDataWrapList = (from d in thisPatientEncounterDataWrapList
                                                                                                               where  ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                                                                                                   || ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                                                                                                   || ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
                                                                                                               orderby d.startDate descending
                                                                                                               select d
                                                                                                              )
                                                                                                              .Take(1)
                                                                                                              .ToList();

                                if (patientLatestTransitionedReferredNewEncounterDataWrapList.NotNullOrEmpty())
                                    patientLatestTransitionedReferredNewEncounterDataWrap = patientLatestTransitionedReferredNewEncounterDataWrapList[0];
                            }

                            // The status of the encounter found decides slot 0: New gives 1,
                            // TransitionedIn gives 2 and ReferredIn gives 3. Example: a New
                            // encounter on day 2 and a ReferredIn encounter on day 20 give 3,
                            // because only the later one is kept.
                            if (patientLatestTransitionedReferredNewEncounterDataWrap != null
                                && !((Encounter)patientLatestTransitionedReferredNewEncounterDataWrap.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.SeenBefore)
                               )
                            {
                                Encounter patientLatestTransitionedReferredNewEncounter = (Encounter)patientLatestTransitionedReferredNewEncounterDataWrap.data;

                                if (patientLatestTransitionedReferredNewEncounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn))
                                    subResult_TransitionedReferredNewOrExistingPatientDuringReportingPeriodStage3.intValue = 2;
                                else if (patientLatestTransitionedReferredNewEncounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn))
                                    subResult_TransitionedReferredNewOrExistingPatientDuringReportingPeriodStage3.intValue = 3;
                                else if (patientLatestTransitionedReferredNewEncounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
                                    subResult_TransitionedReferredNewOrExistingPatientDuringReportingPeriodStage3.intValue = 1;
                            }

                            // Both per-patient counts default to 0. A patient with encounters but
                            // no received records still reaches incrementResults, which then adds
                            // zeros.
                            int encounterSummaryOfCareReceivedMedicationReconciliationOccurredIncrement = 0;
                            // The second count of the patient's pair. It is set only from the
                            // received records below.
                            int encounterSummaryOfCareReceivedAllReconciliationsOccurredIncrement = 0;

                            if (thisPatientSummaryOfCareReceivedDataWrapList.NotNullOrEmpty())
                            {
                                // Assigned, not added: the slot holds the number of this patient's
                                // records flagged received in this pass. Records not flagged
                                // received are also ignored by every count that follows.
                                subResult_NumberOfElectronicSummaryOfCareRecordsReceivedStage3.intValue = (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                           where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                           select d
                                                                                                          )
                                                                                                          .Count();

                                // The three reconciliation slots each count received records with
                                // their own flag, and put no condition on the linked encounter.
                                // One record that reconciles all three adds 1 to each slot.
                                subResult_NumberOfElectronicSummaryOfCareRecordsWhereMedicationReconciliationOccurredDuringReportingPeriodStage3.intValue += (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                                                                                where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                                                                                   && ((ElectronicSummaryOfCareRecord)d.data).medicationReconciliation
                                                                                                                                                                select d
                                                                                                                                                               )
                                                                                                                                                               .Count();

                                // Counts received records whose allergyReconciliation flag is set.
                                subResult_NumberOfElectronicSummaryOfCareRecordsWhereMedicationAllergyReconciliationOccurredDuringReportingPeriodStage3.intValue += (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                                                                                     where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                                                                                        && ((ElectronicSummaryOfCareRecord)d.data).allergyReconciliation
                                                                                                                                                                     select d
                                                                                                                                                                    )
                                                                                                                                                                    .Count(); 

                                // Counts received records whose problemReconciliation flag is set.
                                subResult_NumberOfElectronicSummaryOfCareRecordsWhereProblemListReconciliationOccurredDuringReportingPeriodStage3.intValue += (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                                                                               where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                                                                                  && ((ElectronicSummaryOfCareRecord)d.data).problemReconciliation
                                                                                                                                                               select d
                                                                                                                                                              )
                                                                                                                                                              .Count();

                                // Counts received records whose linked encounter is non-null, has
                                // status TransitionedIn, ReferredIn or New, and has all three
                                // reconciliation flags set. A record missing any one of the flags
                                // is left out.
                                encounterSummaryOfCareReceivedMedicationReconciliationOccurredIncrement = (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                           where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                              && ((ElectronicSummaryOfCareRecord)d.data).encounter != null
                                                                                                              && (((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                                                                                                  || ((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                                                                                                  || ((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
                                                                                                                 )
                                                                                                              && (   ((ElectronicSummaryOfCareRecord)d.data).medicationReconciliation
                                                                                                                  && ((ElectronicSummaryOfCareRecord)d.data).allergyReconciliation
                                                                                                                  && ((ElectronicSummaryOfCareRecord)d.data).problemReconciliation
                                                                                                                 )
                                                                                                           select d
                                                                                                          )
                                                                                                          .Count();

                                // Counts the same qualifying received records but without the
                                // reconciliation condition, so this number is never smaller than
                                // the one above. Example: three received records linked to New
                                // encounters, two of which have all flags set, give 2 above and 3
                                // here.
                                int encounterSummaryOfCareReceivedIncrement = (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                               where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                  && ((ElectronicSummaryOfCareRecord)d.data).encounter != null
                                                                                  && (((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                                                                      || ((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                                                                      || ((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
                                                                                     )
                                                                               select d
                                                                               )
                                                                               .Count();

                                // This count becomes the second number of the patient's pair.
                                encounterSummaryOfCareReceivedAllReconciliationsOccurredIncrement = encounterSummaryOfCareReceivedIncrement;
                            }

                            // Adds this patient's pair to the patient's Stage3 result. The fully
                            // reconciled count goes in as the first number and the qualifying
                            // received count as the second.
                            Result.IncentiveProgramMeasureResult.incrementResults(patientMeasureResultForStage3
                                                                                  , encounterSummaryOfCareReceivedMedicationReconciliationOccurredIncrement
                                                                                  , encounterSummaryOfCareReceivedAllReconciliationsOccurredIncrement
                                                                                 );

                            // The provider totals take the same two numbers in the same order, so
                            // the provider's figures equal the sum over its patients in this pass.
                            stage3DenominatorIncrement += encounterSummaryOfCareReceivedMedicationReconciliationOccurredIncrement;
                            stage3NumeratorIncrement += encounterSummaryOfCareReceivedAllReconciliationsOccurredIncrement;
                        }

                        // Applied once per provider, and only when the provider had at least one
                        // patient id. With three patients giving pairs (1,1), (0,2) and (2,3), the
                        // provider receives (3,6).
                        Result.IncentiveProgramMeasureResult.incrementResults(providerMeasureResultForStage3
                                                                              , stage3DenominatorIncrement
                                                                              , stage3NumeratorIncrement
                                                                             );
                    }
                }
            }

            // The ACI pass needs ACI in the request, at least one location, and some filtered
            // data. It walks the locations twice: first tallying per provider at each location,
            // then tallying each location's patients regardless of provider.
            if (incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.ACI)
                && entityColl.locationList.NotNullOrEmpty()
                && (    encounterDataWrapList.NotNullOrEmpty()
                     || summaryOfCareReceivedDataWrapList.NotNullOrEmpty()
                   )
               )
            {
                // A cancellation check made before either ACI walk begins.
                if (ThreadWrapper.cancelled(bwWrap))
                    return;

                // The ACI-only subset of the request, used to initialise locations and patients in
                // both walks.
                List<EnumTypes.IncentiveProgram> thisIncentiveProgramList = (from i in incentiveProgramList
                                                                             where i == EnumTypes.IncentiveProgram.ACI
                                                                             select i
                                                                            ).ToList();

                #region Location

                // First walk: provider results under ACI, built location by location.
                foreach (Entity.Location location in entityColl.locationList)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return;

                    // Locations are initialised before the provider test, so a location without
                    // providers is still initialised but gets no further work in this walk.
                    location.init(MeasureTypeProp.Value, thisIncentiveProgramList);

                    if (!location.providerList.NotNullOrEmpty())
                        continue;

                    List<DataWrapper> locationEncounterDataWrapList = null;

                    if (encounterDataWrapList.NotNullOrEmpty())
                    {
                        // Narrows the pass-wide rows to this location by locid. The provider loop
                        // below narrows them again by empid, so a provider sees only rows from
                        // this location.
                        locationEncounterDataWrapList = (from d in encounterDataWrapList
                                                         where    d.locid != null
                                                               && d.locid.Value.Equals(location.id)
                                                         select d
                                                        ).ToList();
                    }

                    List<DataWrapper> locationSummaryOfCareReceivedDataWrapList = null;

                    if (summaryOfCareReceivedDataWrapList.NotNullOrEmpty())
                    {
                        // Received records for this location, matched by locid in the same way.
                        locationSummaryOfCareReceivedDataWrapList = (from d in summaryOfCareReceivedDataWrapList
                                                                     where    d.locid != null
                                                                           && d.locid.Value.Equals(location.id)
                                                                     select d
                                                                    ).ToList();
                    }

                    // A location with no rows for either kind is skipped before its providers are
                    // visited.
                    if (!locationEncounterDataWrapList.NotNullOrEmpty()
                        && !locationSummaryOfCareReceivedDataWrapList.NotNullOrEmpty()
                       )
                    {
                        continue;
                    }

                    Result.IncentiveProgramMeasureResult locationMeasureResultForAci = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                    #region Provider
                    // Only providers attached to this location are walked. A provider attached to
                    // several locations is visited once per location and collects increments from
                    // each visit.
                    foreach (Entity.Provider provider in location.providerList)
                    {
                        if (ThreadWrapper.cancelled(bwWrap))
                            return;

                        // Providers are initialised with the full request list here, as in the
                        // Stage3 pass, while patients get the ACI-only list.
                        provider.init(MeasureTypeProp.Value, incentiveProgramList);

                        List<DataWrapper> providerEncounterDataWrapList = null;

                        if (locationEncounterDataWrapList.NotNullOrEmpty())
                        {
                            // This provider's encounters at this location only.
                            providerEncounterDataWrapList = (from d in locationEncounterDataWrapList
                                                             where    d.empid != null
                                                                   && d.empid.Value.Equals(provider.id)
                                                             select d
                                                            ).ToList();
                        }

                        List<DataWrapper> providerSummaryOfCareReceivedDataWrapList = null;

                        if (locationSummaryOfCareReceivedDataWrapList.NotNullOrEmpty())
                        {
                            providerSummaryOfCareReceivedDataWrapList = (from d in locationSummaryOfCareReceivedDataWrapList
                                                                         where    d.empid != null
                                                                               && d.empid.Value.Equals(provider.id)
                                                                         select d
                                                                        ).ToList();
                        }

                        // A provider with no rows at this location gets no increment from this
                        // location.
                        if (!providerEncounterDataWrapList.NotNullOrEmpty()
                            && !providerSummaryOfCareReceivedDataWrapList.NotNullOrEmpty()
                           )
                        {
                            continue;
                        }

                        // This provider's result under ACI. Each location visit adds its own pair,
                        // so a provider's ACI figures are the sum over every location where it had
                        // rows.
                        Result.IncentiveProgramMeasureResult providerMeasureResultForAci = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                        // Per provider, per location running totals of the patients' first counts.
                        int aciDenominatorIncrement = 0;
                        int aciNumeratorIncrement = 0;

                        List<int> encounterPatientAcctidList = null;

                        if (providerEncounterDataWrapList.NotNullOrEmpty())
                        {
                            // Distinct patients among this provider's encounters at this location.
                            encounterPatientAcctidList = (from d in providerEncounterDataWrapList
                                                          where    d.acctid != null
                                                          select d.acctid.Value
                                                         )
                                                         .Distinct()
                                                         .ToList();
                        }

                        if (encounterPatientAcctidList == null)
                            encounterPatientAcctidList = new List<int>();

                        List<int> summaryOfCareReceiveddPatientAcctidList = null;

                        if (providerSummaryOfCareReceivedDataWrapList.NotNullOrEmpty())
                        {
                            summaryOfCareReceiveddPatientAcctidList = (from d in providerSummaryOfCareReceivedDataWrapList
                                                                       where    d.acctid != null
                                                                       select d.acctid.Value
                                                                      )
                                                                      .Distinct()
                                                                      .ToList();
                        }

                        if (summaryOfCareReceiveddPatientAcctidList == null)
                            summaryOfCareReceiveddPatientAcctidList = new List<int>();

                        // Patients with an encounter or a received record for this provider at
                        // this location.
                        List<int> patientAcctidList = encounterPatientAcctidList.Union(summaryOfCareReceiveddPatientAcctidList).Distinct().ToList();

                        if (patientAcctidList.NotNullOrEmpty())
                        {
                            #region Patient

                            foreach (int patientAcctid in patientAcctidList)
                            {
                                if (ThreadWrapper.cancelled(bwWrap))
                                    return;

                                List<DataWrapper> thisPatientEncounterDataWrapList = null;

                                if (providerEncounterDataWrapList.NotNullOrEmpty())
                                {
                                    // The patient's encounters for this provider at this location,
                                    // in stable ascending startDate order.
                                    thisPatientEncounterDataWrapList = (from d in providerEncounterDataWrapList
                                                                        where    d.acctid != null
                                                                              && d.acctid.Value.Equals(patientAcctid)
                                                                        orderby d.startDate
                                                                        select d
                                                                       )
                                                                       .ToList();
                                }

                                List<DataWrapper> thisPatientSummaryOfCareReceivedDataWrapList = null;

                                if (providerSummaryOfCareReceivedDataWrapList.NotNullOrEmpty())
                                {
                                    thisPatientSummaryOfCareReceivedDataWrapList = (from d in providerSummaryOfCareReceivedDataWrapList
                                                                                    where    d.acctid != null
                                                                                          && d.acctid.Value.Equals(patientAcctid)
                                                                                    orderby d.startDate
                                                                                    select d
                                                                                   )
                                                                                   .ToList();
                                }

                                // A patient is added only when at least one row remains for them.
                                if (!thisPatientEncounterDataWrapList.NotNullOrEmpty()
                                    && !thisPatientSummaryOfCareReceivedDataWrapList.NotNullOrEmpty()
                                   )
                                {
                                    continue;
                                }

                                Entity.Patient patient;
                                // In this walk the patient is attached to the provider; the second
                                // walk attaches patients to locations.
                                provider.addPatient(patientAcctid, out patient);

                                // The patient's ACI result receives a fresh set of five
                                // sub-results from getPatientSubResultList.
                                patient.init(MeasureTypeProp.Value, thisIncentiveProgramList);

                                Result.PatientMeasureResult patientMeasureResult = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
                                Result.PatientIncentiveProgramMeasureResult patientMeasureResultForAci = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                                patientMeasureResultForAci.init(EnumTypes.IncentiveProgram.ACI, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));

                                // Slots are fetched by enum value, as in the Stage3 pass.
                                Result.PatientMeasureSubResult subResult_TransitionedReferredNewOrExistingPatientDuringReportingPeriodAci = patientMeasureResultForAci.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.TransitionedReferredNewOrExistingPatientDuringReportingPeriod));

                                Result.PatientMeasureSubResult subResult_NumberOfElectronicSummaryOfCareRecordsReceivedAci = patientMeasureResultForAci.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.NumberOfElectronicSummaryOfCareRecordsReceived));
                                Result.PatientMeasureSubResult subResult_NumberOfElectronicSummaryOfCareRecordsWhereMedicationReconciliationOccurredDuringReportingPeriodAci = patientMeasureResultForAci.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.NumberOfElectronicSummaryOfCareRecordsWhereMedicationReconciliationOccurredDuringReportingPeriod));
                                Result.PatientMeasureSubResult subResult_NumberOfElectronicSummaryOfCareRecordsWhereMedicationAllergyReconciliationOccurredDuringReportingPeriodAci = patientMeasureResultForAci.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.NumberOfElectronicSummaryOfCareRecordsWhereMedicationAllergyReconciliationOccurredDuringReportingPeriod));
                                Result.PatientMeasureSubResult subResult_NumberOfElectronicSummaryOfCareRecordsWhereProblemListReconciliationOccurredDuringReportingPeriodAci = patientMeasureResultForAci.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.NumberOfElectronicSummaryOfCareRecordsWhereProblemListReconciliationOccurredDuringReportingPeriod));

                                DataWrapper patientLatestTransitionedReferredNewEncounterDataWrap = null;

                                if (thisPatientEncounterDataWrapList.NotNullOrEmpty())
                                {
                                    // The latest encounter by startDate with status
                                    // TransitionedIn, ReferredIn or New, chosen from this
                                    // provider's rows at this location only.
                                    List<DataWrapper> patientLatestTransitionedReferredNewEncounterDataWrapList = (from d in thisPatientEncounterDataWrapList
                                                                                                                   where  ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                                                                                                       || ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                                                                                                       || ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
                                                                                                                   orderby d.startDate descending
                                                                                                                   select d
                                                                                                                  )
                                                                                                                  .Take(1)
                                                                                                                  .ToList();

                                    if (patientLatestTransitionedReferredNewEncounterDataWrapList.NotNullOrEmpty())
                                        patientLatestTransitionedReferredNewEncounterDataWrap = patientLatestTransitionedReferredNewEncounterDataWrapList[0];
                                }

                                // Slot 0 gets the same codes as in the Stage3 pass: New gives 1,
                                // TransitionedIn gives 2 and ReferredIn gives 3.
                                if (patientLatestTransitionedReferredNewEncounterDataWrap != null
                                    && !((Encounter)patientLatestTransitionedReferredNewEncounterDataWrap.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.SeenBefore)
                                   )
                                {
                                    Encounter patientLatestTransitionedReferredNewEncounter = (Encounter)patientLatestTransitionedReferredNewEncounterDataWrap.data;

                                    if (patientLatestTransitionedReferredNewEncounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn))
                                        subResult_TransitionedReferredNewOrExistingPatientDuringReportingPeriodAci.intValue = 2;
                                    else if (patientLatestTransitionedReferredNewEncounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn))
                                        subResult_TransitionedReferredNewOrExistingPatientDuringReportingPeriodAci.intValue = 3;
                                    else if (patientLatestTransitionedReferredNewEncounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
                                        subResult_TransitionedReferredNewOrExistingPatientDuringReportingPeriodAci.intValue = 1;
                                }

                                // Both counts start at 0 for patients without received records.
                                int encounterSummaryOfCareReceivedMedicationReconciliationOccurredIncrement = 0;
                                int encounterSummaryOfCareReceivedAllReconciliationsOccurredIncrement = 0;

                                if (thisPatientSummaryOfCareReceivedDataWrapList.NotNullOrEmpty())
                                {
                                    // The received count is assigned per patient for this provider
                                    // and location.
                                    subResult_NumberOfElectronicSummaryOfCareRecordsReceivedAci.intValue = (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                            where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                            select d
                                                                                                           )
                                                                                                           .Count();

                                    // Received records with medicationReconciliation set, with no
                                    // condition on the linked encounter.
                                    subResult_NumberOfElectronicSummaryOfCareRecordsWhereMedicationReconciliationOccurredDuringReportingPeriodAci.intValue += (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                                                                                 where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                                                                                    && ((ElectronicSummaryOfCareRecord)d.data).medicationReconciliation
                                                                                                                                                                 select d
                                                                                                                                                                )
                                                                                                                                                                .Count();

                                    subResult_NumberOfElectronicSummaryOfCareRecordsWhereMedicationAllergyReconciliationOccurredDuringReportingPeriodAci.intValue += (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                                                                                      where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                                                                                         && ((ElectronicSummaryOfCareRecord)d.data).allergyReconciliation
                                                                                                                                                                      select d
                                                                                                                                                                     )
                                                                                                                                                                     .Count(); 

                                    subResult_NumberOfElectronicSummaryOfCareRecordsWhereProblemListReconciliationOccurredDuringReportingPeriodAci.intValue += (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                                                                                where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                                                                                   && ((ElectronicSummaryOfCareRecord)d.data).problemReconciliation
                                                                                                                                                                select d
                                                                                                                                                               )
                                                                                                                                                               .Count();

                                    // Qualifying received records that also have all three
                                    // reconciliation flags set.
                                    encounterSummaryOfCareReceivedMedicationReconciliationOccurredIncrement = (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                               where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                                  && ((ElectronicSummaryOfCareRecord)d.data).encounter != null
                                                                                                                  && (((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                                                                                                      || ((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                                                                                                      || ((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
                                                                                                                     )
                                                                                                                  && (   ((ElectronicSummaryOfCareRecord)d.data).medicationReconciliation
                                                                                                                      && ((ElectronicSummaryOfCareRecord)d.data).allergyReconciliation
                                                                                                                      && ((ElectronicSummaryOfCareRecord)d.data).problemReconciliation
                                                                                                                     )
                                                                                                               select d
                                                                                                              )
                                                                                                              .Count();

                                    // All qualifying received records, whatever their
                                    // reconciliation flags.
                                    int encounterSummaryOfCareReceivedIncrement = (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                   where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                      && ((ElectronicSummaryOfCareRecord)d.data).encounter != null
                                                                                      && (((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                                                                          || ((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                                                                          || ((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
                                                                                         )
                                                                                   select d
                                                                                   )
                                                                                   .Count();

                                    encounterSummaryOfCareReceivedAllReconciliationsOccurredIncrement = encounterSummaryOfCareReceivedIncrement;
                                }

                                // Adds the pair to the patient's ACI result, with the fully
                                // reconciled count first and the qualifying count second.
                                Result.IncentiveProgramMeasureResult.incrementResults(patientMeasureResultForAci
                                                                                      , encounterSummaryOfCareReceivedMedicationReconciliationOccurredIncrement
                                                                                      , encounterSummaryOfCareReceivedAllReconciliationsOccurredIncrement
                                                                                     );

                                // The provider totals accumulate the same pair in the same order.
                                aciDenominatorIncrement += encounterSummaryOfCareReceivedMedicationReconciliationOccurredIncrement;
                                aciNumeratorIncrement += encounterSummaryOfCareReceivedAllReconciliationsOccurredIncrement;
                            }

                            #endregion Patient

                            // Applied once per provider per location visit, only when patient ids
                            // were found.
                            Result.IncentiveProgramMeasureResult.incrementResults(providerMeasureResultForAci
                                                                                  , aciDenominatorIncrement
                                                                                  , aciNumeratorIncrement
                                                                                 );
                        }
                    }

                    #endregion Provider
                }

                #endregion Location

                #region LocationProvider

                // Second walk: tallies each location's patients straight from the location's rows,
                // across every provider there whose id passed the filter, and adds the totals to
                // the location's ACI result.
                foreach (Entity.Location location in entityColl.locationList)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return;

                    // The location is initialised with the ACI-only list again. A location with no
                    // providers is skipped, even if some rows carry its locid.
                    location.init(MeasureTypeProp.Value, thisIncentiveProgramList);

                    if (!location.providerList.NotNullOrEmpty())
                        continue;

                    location.init(MeasureTypeProp.Value, thisIncentiveProgramList);

                    if (!location.providerList.NotNullOrEmpty())
                        continue;

                    List<DataWrapper> locationEncounterDataWrapList = null;

                    if (encounterDataWrapList.NotNullOrEmpty())
                    {
                        // The location's encounters, by locid alone, with no narrowing by
                        // provider.
                        locationEncounterDataWrapList = (from d in encounterDataWrapList
                                                         where    d.locid != null
                                                               && d.locid.Value.Equals(location.id)
                                                         select d
                                                        ).ToList();
                    }

                    List<DataWrapper> locationSummaryOfCareReceivedDataWrapList = null;

                    if (summaryOfCareReceivedDataWrapList.NotNullOrEmpty())
                    {
                        locationSummaryOfCareReceivedDataWrapList = (from d in summaryOfCareReceivedDataWrapList
                                                                     where    d.locid != null
                                                                           && d.locid.Value.Equals(location.id)
                                                                     select d
                                                                    ).ToList();
                    }

                    // A location with no rows of either kind gets no increment.
                    if (!locationEncounterDataWrapList.NotNullOrEmpty()
                        && !locationSummaryOfCareReceivedDataWrapList.NotNullOrEmpty()
                       )
                    {
                        continue;
                    }

                    // The location's ACI result, which receives this walk's single increment for
                    // the location.
                    Result.IncentiveProgramMeasureResult locationMeasureResultForLocationProvider = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                    // Running totals for the location, summed from each patient's first count.
                    int locationProviderDenominatorIncrement = 0;
                    int locationProviderNumeratorIncrement = 0;

                    List<int> encounterPatientAcctidList = null;

                    // Patients are gathered from all of the location's rows. A patient seen by two
                    // providers here appears once, with all of their rows pooled.
                    if (locationEncounterDataWrapList.NotNullOrEmpty())
                    {
                        encounterPatientAcctidList = (from d in locationEncounterDataWrapList
                                                      where    d.acctid != null
                                                      select d.acctid.Value
                                                     )
                                                     .Distinct()
                                                     .ToList();
                    }

                    if (encounterPatientAcctidList == null)
                        encounterPatientAcctidList = new List<int>();

                    List<int> summaryOfCareReceiveddPatientAcctidList = null;

                    if (locationSummaryOfCareReceivedDataWrapList.NotNullOrEmpty())
                    {
                        summaryOfCareReceiveddPatientAcctidList = (from d in locationSummaryOfCareReceivedDataWrapList
                                                                   where    d.acctid != null
                                                                   select d.acctid.Value
                                                                  )
                                                                  .Distinct()
                                                                  .ToList();
                    }

                    if (summaryOfCareReceiveddPatientAcctidList == null)
                        summaryOfCareReceiveddPatientAcctidList = new List<int>();

                    // Every patient with an encounter or a received record at this location.
                    List<int> patientAcctidList = encounterPatientAcctidList.Union(summaryOfCareReceiveddPatientAcctidList).Distinct().ToList();

                    if (patientAcctidList.NotNullOrEmpty())
                    {
                        #region Patient

                        foreach (int patientAcctid in patientAcctidList)
                        {
                            if (ThreadWrapper.cancelled(bwWrap))
                                return;

                            List<DataWrapper> thisPatientEncounterDataWrapList = null;

                            if (locationEncounterDataWrapList.NotNullOrEmpty())
                            {
                                // The patient's encounters at this location across all providers,
                                // in stable ascending startDate order.
                                thisPatientEncounterDataWrapList = (from d in locationEncounterDataWrapList
                                                                    where    d.acctid != null
                                                                          && d.acctid.Value.Equals(patientAcctid)
                                                                    orderby d.startDate
                                                                    select d
                                                                   )
                                                                   .ToList();
                            }

                            List<DataWrapper> thisPatientSummaryOfCareReceivedDataWrapList = null;

                            if (locationSummaryOfCareReceivedDataWrapList.NotNullOrEmpty())
                            {
                                thisPatientSummaryOfCareReceivedDataWrapList = (from d in locationSummaryOfCareReceivedDataWrapList
                                                                                where    d.acctid != null
                                                                                      && d.acctid.Value.Equals(patientAcctid)
                                                                                orderby d.startDate
                                                                                select d
                                                                               )
                                                                               .ToList();
                            }

                            // A patient is added only when at least one row remains for them.
                            if (!thisPatientEncounterDataWrapList.NotNullOrEmpty()
                                && !thisPatientSummaryOfCareReceivedDataWrapList.NotNullOrEmpty()
                               )
                            {
                                continue;
                            }

                            Entity.Patient patient;
                            // The patient is attached to the location itself, separately from the
                            // provider patients created in the first walk.
                            location.addPatient(patientAcctid, out patient);

                            patient.init(MeasureTypeProp.Value, thisIncentiveProgramList);

                            Result.PatientMeasureResult patientMeasureResult = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
                            Result.PatientIncentiveProgramMeasureResult patientMeasureResultForAci = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                            // The patient's ACI result receives a fresh set of sub-results for
                            // this location-level tally.
                            patientMeasureResultForAci.init(EnumTypes.IncentiveProgram.ACI, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));

                            Result.PatientMeasureSubResult subResult_TransitionedReferredNewOrExistingPatientDuringReportingPeriodAci = patientMeasureResultForAci.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.TransitionedReferredNewOrExistingPatientDuringReportingPeriod));

                            Result.PatientMeasureSubResult subResult_NumberOfElectronicSummaryOfCareRecordsReceivedAci = patientMeasureResultForAci.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.NumberOfElectronicSummaryOfCareRecordsReceived));
                            Result.PatientMeasureSubResult subResult_NumberOfElectronicSummaryOfCareRecordsWhereMedicationReconciliationOccurredDuringReportingPeriodAci = patientMeasureResultForAci.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.NumberOfElectronicSummaryOfCareRecordsWhereMedicationReconciliationOccurredDuringReportingPeriod));
                            Result.PatientMeasureSubResult subResult_NumberOfElectronicSummaryOfCareRecordsWhereMedicationAllergyReconciliationOccurredDuringReportingPeriodAci = patientMeasureResultForAci.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.NumberOfElectronicSummaryOfCareRecordsWhereMedicationAllergyReconciliationOccurredDuringReportingPeriod));
                            Result.PatientMeasureSubResult subResult_NumberOfElectronicSummaryOfCareRecordsWhereProblemListReconciliationOccurredDuringReportingPeriodAci = patientMeasureResultForAci.getSubResultForDataType(Convert.ToInt32(PatientSubResultType.NumberOfElectronicSummaryOfCareRecordsWhereProblemListReconciliationOccurredDuringReportingPeriod));

                            DataWrapper patientLatestTransitionedReferredNewEncounterDataWrap = null;

                            if (thisPatientEncounterDataWrapList.NotNullOrEmpty())
                            {
                                // The latest qualifying encounter is now chosen from every
                                // provider's rows at this location, so it can come from a
                                // different provider than in the first walk.
                                List<DataWrapper> patientLatestTransitionedReferredNewEncounterDataWrapList = (from d in thisPatientEncounterDataWrapList
                                                                                                               where  ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                                                                                                   || ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                                                                                                   || ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
                                                                                                               orderby d.startDate descending
                                                                                                               select d
                                                                                                              )
                                                                                                              .Take(1)
                                                                                                              .ToList();

                                if (patientLatestTransitionedReferredNewEncounterDataWrapList.NotNullOrEmpty())
                                    patientLatestTransitionedReferredNewEncounterDataWrap = patientLatestTransitionedReferredNewEncounterDataWrapList[0];
                            }

                            // Slot 0 gets the same codes: New gives 1, TransitionedIn gives 2 and
                            // ReferredIn gives 3.
                            if (patientLatestTransitionedReferredNewEncounterDataWrap != null
                                && !((Encounter)patientLatestTransitionedReferredNewEncounterDataWrap.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.SeenBefore)
                               )
                            {
                                Encounter patientLatestTransitionedReferredNewEncounter = (Encounter)patientLatestTransitionedReferredNewEncounterDataWrap.data;

                                if (patientLatestTransitionedReferredNewEncounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn))
                                    subResult_TransitionedReferredNewOrExistingPatientDuringReportingPeriodAci.intValue = 2;
                                else if (patientLatestTransitionedReferredNewEncounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn))
                                    subResult_TransitionedReferredNewOrExistingPatientDuringReportingPeriodAci.intValue = 3;
                                else if (patientLatestTransitionedReferredNewEncounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
                                    subResult_TransitionedReferredNewOrExistingPatientDuringReportingPeriodAci.intValue = 1;
                            }

                            int encounterSummaryOfCareReceivedMedicationReconciliationOccurredIncrement = 0;
                            int encounterSummaryOfCareReceivedAllReconciliationsOccurredIncrement = 0;

                            if (thisPatientSummaryOfCareReceivedDataWrapList.NotNullOrEmpty())
                            {
                                // Received records pooled across the location's providers. A
                                // patient with two records from each of two providers gets 4 here.
                                subResult_NumberOfElectronicSummaryOfCareRecordsReceivedAci.intValue = (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                        where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                        select d
                                                                                                       )
                                                                                                       .Count();

                                subResult_NumberOfElectronicSummaryOfCareRecordsWhereMedicationReconciliationOccurredDuringReportingPeriodAci.intValue += (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                                                                             where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                                                                                && ((ElectronicSummaryOfCareRecord)d.data).medicationReconciliation
                                                                                                                                                             select d
                                                                                                                                                            )
                                                                                                                                                            .Count();

                                subResult_NumberOfElectronicSummaryOfCareRecordsWhereMedicationAllergyReconciliationOccurredDuringReportingPeriodAci.intValue += (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                                                                                  where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                                                                                     && ((ElectronicSummaryOfCareRecord)d.data).allergyReconciliation
                                                                                                                                                                  select d
                                                                                                                                                                 )
                                                                                                                                                                 .Count(); 

                                subResult_NumberOfElectronicSummaryOfCareRecordsWhereProblemListReconciliationOccurredDuringReportingPeriodAci.intValue += (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                                                                            where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                                                                               && ((ElectronicSummaryOfCareRecord)d.data).problemReconciliation
                                                                                                                                                            select d
                                                                                                                                                           )
                                                                                                                                                           .Count();

                                // Fully reconciled qualifying records at this location.
                                encounterSummaryOfCareReceivedMedicationReconciliationOccurredIncrement = (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                                                           where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                                              && ((ElectronicSummaryOfCareRecord)d.data).encounter != null
                                                                                                              && (((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                                                                                                  || ((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                                                                                                  || ((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
                                                                                                                 )
                                                                                                              && (   ((ElectronicSummaryOfCareRecord)d.data).medicationReconciliation
                                                                                                                  && ((ElectronicSummaryOfCareRecord)d.data).allergyReconciliation
                                                                                                                  && ((ElectronicSummaryOfCareRecord)d.data).problemReconciliation
                                                                                                                 )
                                                                                                           select d
                                                                                                          )
                                                                                                          .Count();

                                // All qualifying received records at this location.
                                int encounterSummaryOfCareReceivedIncrement = (from d in thisPatientSummaryOfCareReceivedDataWrapList
                                                                               where ((ElectronicSummaryOfCareRecord)d.data).received
                                                                                  && ((ElectronicSummaryOfCareRecord)d.data).encounter != null
                                                                                  && (((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                                                                      || ((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                                                                      || ((ElectronicSummaryOfCareRecord)d.data).encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New)
                                                                                     )
                                                                               select d
                                                                               )
                                                                               .Count();

                                encounterSummaryOfCareReceivedAllReconciliationsOccurredIncrement = encounterSummaryOfCareReceivedIncrement;
                            }

                            // Adds the pair to the location patient's ACI result, with the fully
                            // reconciled count first.
                            Result.IncentiveProgramMeasureResult.incrementResults(patientMeasureResultForAci
                                                                                  , encounterSummaryOfCareReceivedMedicationReconciliationOccurredIncrement
                                                                                  , encounterSummaryOfCareReceivedAllReconciliationsOccurredIncrement
                                                                                 );

                            // The location totals accumulate the same pair in the same order.
                            locationProviderDenominatorIncrement += encounterSummaryOfCareReceivedMedicationReconciliationOccurredIncrement;
                            locationProviderNumeratorIncrement += encounterSummaryOfCareReceivedAllReconciliationsOccurredIncrement;
                        }

                        #endregion Patient
                    }

                    // Applied once per location that has rows, after all of its patients. The pair
                    // is the sum of the patient pairs above.
                    Result.IncentiveProgramMeasureResult.incrementResults(locationMeasureResultForLocationProvider
                                                                          , locationProviderDenominatorIncrement
                                                                          , locationProviderNumeratorIncrement
                                                                         );
                }

                #endregion LocationProvider
            }
        }
    }
}
