/*
 * Works out, for each patient and provider, and each location, how often patients who were
 * transitioned in, referred in or new had a summary-of-care record available or incorporated. The
 * ReceiveAndIncorportate measure is evaluated separately for the Stage3 and ACI incentive
 * programs. evaluate first gathers the location and provider ids from the entity collection. It
 * then keeps only the encounter wrappers in the reporting period that belong to those locations
 * and providers. Each program branch groups those encounters by provider or location and then by
 * patient account id, fills four per-patient sub results and adds patient counts into patient
 * results and their sums into provider or location results. The singleton instance and the cached
 * program list are built lazily under their own locks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DorsaNex;
using normeto.libs.MU.Result;
using normeto.opti.utilities;

namespace normeto.libs.MU
{
    using normeto.libs.MU.Entity;
    /// <summary>
    /// Measure spec reached through getMeasureSpec; it declares the per-patient sub results and
    /// fills them during evaluate.
    /// </summary>
    public class MeaningfulUseMeasureSpec_ReceiveAndIncorporate : MeaningfulUseMeasureSpec
    {
        #region Singleton

        /// <summary>
        /// Set only after measureSpec has been assigned, so a caller that sees it true can return
        /// the instance without taking the lock.
        /// </summary>
        private static bool measureSpec_isInit = false;

        private static readonly Object measureSpec_lockObj = new Object();
        /// <summary>
        /// The single instance handed out by getMeasureSpec; it stays null until the first call.
        /// </summary>
        private static MeaningfulUseMeasureSpec_ReceiveAndIncorporate measureSpec = null;

        /// <summary>
        /// Double-checked lazy creation: the outer test skips the lock once the instance exists,
        /// and the inner test under the lock stops two racing first callers from each building an
        /// instance. Every caller gets the same object.
        /// </summary>
        public static MeaningfulUseMeasureSpec getMeasureSpec()
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new MeaningfulUseMeasureSpec_ReceiveAndIncorporate();
                        measureSpec_isInit = true;
                    }
                }
            }

            return
                measureSpec;
        }

        #endregion Singleton

        #region Properties

        /// <summary>
        /// Fixed measure key used for every init and result lookup in evaluate; the spelling of the
        /// enum member is used as declared.
        /// </summary>
        public override EnumTypes.MeasureType? MeasureTypeProp
        {
            get
            {
                return EnumTypes.MeasureType.ReceiveAndIncorportate;
            }
        }

        #endregion Properties

        #region IncentiveProgram

        /// <summary>
        /// Guards the lazy build of the shared program list in the same double-checked way as the
        /// singleton.
        /// </summary>
        private static bool supportedIncentiveProgramList_isInit = false;

        private static readonly Object supportedIncentiveProgramList_lockObj = new Object();
        /// <summary>
        /// Built once and then handed to every caller, so a caller that changes the returned list
        /// changes it for all later callers.
        /// </summary>
        private static List<EnumTypes.IncentiveProgram> supportedIncentiveProgramList = null;

        /// <summary>
        /// Lists the two programs evaluate handles, Stage3 and ACI, in that order; each call after
        /// the first returns the cached list.
        /// </summary>
        public override List<EnumTypes.IncentiveProgram> getSupportedIncentiveProgramList()
        {
            if (!supportedIncentiveProgramList_isInit)
            {
                lock (supportedIncentiveProgramList_lockObj)
                {
                    if (!supportedIncentiveProgramList_isInit)
                    {
                        supportedIncentiveProgramList
                        =
                        new List<EnumTypes.IncentiveProgram>()
                        {
                            EnumTypes.IncentiveProgram.Stage3,
                            EnumTypes.IncentiveProgram.ACI
                        };
                        supportedIncentiveProgramList_isInit = true;
                    }
                }
            }

            return
                supportedIncentiveProgramList;
        }

        #endregion IncentiveProgram

        #region PatientSubResult

        /// <summary>
        /// The integer values are the keys passed to PatientMeasureSubResult and
        /// getSubResultForDataType, so they must stay in step with getPatientSubResultList and the
        /// lookups in evaluate.
        /// </summary>
        public enum PatientSubResultType
        {
            TransitionedReferredOrNewPatientDuringReportingPeriod = 0,
            SummaryOfCareRecordRequestedAndAvailableOrUnavailableDuringReportingPeriod = 1,
            SummaryOfCareRecordReceivedDuringReportingPeriod = 2,
            SummaryOfCareRecordIncorporatedDuringReportingPeriod = 3,
        }

        /// <summary>
        /// Lets callers outside this class find the enum that names the sub result keys of this
        /// measure.
        /// </summary>
        public override Type getPatientSubResultEnumType()
        {
            return
                typeof(PatientSubResultType);
        }

        /// <summary>
        /// Builds a new list on every call, so each patient's program result gets its own sub
        /// result objects to write into. The incentiveProgram argument is not read, so Stage3 and
        /// ACI get the same four entries.
        /// </summary>
        public override List<PatientMeasureSubResult> getPatientSubResultList(EnumTypes.IncentiveProgram? incentiveProgram)
        {
            var list = new List<PatientMeasureSubResult>();

            PatientMeasureSubResult subResult = null;

            // Int sub result starting at 0; evaluate sets it to 1, 2 or 3 from the patient status
            // on the latest encounter.
            subResult
            =
            new PatientMeasureSubResult(
                (int)PatientSubResultType.TransitionedReferredOrNewPatientDuringReportingPeriod,
                PatientMeasureSubResult.ResultDataType.EncounterType,
                PatientMeasureSubResult.ResultValueType.Int,
                0);
            list.Add(subResult);

            // Bool sub result starting at false; evaluate sets it true only when the summary of
            // care was both requested and available.
            subResult
            =
            new PatientMeasureSubResult(
                (int)PatientSubResultType.SummaryOfCareRecordRequestedAndAvailableOrUnavailableDuringReportingPeriod,
                PatientMeasureSubResult.ResultDataType.Available,
                PatientMeasureSubResult.ResultValueType.Bool,
                false);
            list.Add(subResult);

            // Starts false and is overwritten only when the latest encounter has a summary of care
            // available.
            subResult
            =
            new PatientMeasureSubResult(
                (int)PatientSubResultType.SummaryOfCareRecordReceivedDuringReportingPeriod,
                PatientMeasureSubResult.ResultDataType.YesNo,
                PatientMeasureSubResult.ResultValueType.Bool,
                false);
            list.Add(subResult);

            // Same rule as the received flag: set only when the latest encounter's summary of care
            // is available.
            subResult
            =
            new PatientMeasureSubResult(
                (int)PatientSubResultType.SummaryOfCareRecordIncorporatedDuringReportingPeriod,
                PatientMeasureSubResult.ResultDataType.YesNo,
                PatientMeasureSubResult.ResultValueType.Bool,
                false);
            list.Add(subResult);

            return
                list;
        }

        #endregion PatientSubResult

        #region Evaluate

        /// <summary>
        /// Adds results into objects held by entityColl and returns nothing. Every program branch
        /// and every loop checks bwWrap and returns at once when cancelled, so a cancelled run
        /// leaves the results partly filled. A null or empty patientIdList means all patients are
        /// included.
        /// </summary>
        public override void evaluate<TPatientDataContainer>(
            EntityCollection entityColl,
            List<int> patientIdList,
            PatientDataContainerCollection<TPatientDataContainer> patientDataContColl,
            List<EnumTypes.IncentiveProgram> incentiveProgramList,
            ReportingPeriod reportingPeriod,
            ThreadWrapper bwWrap,
            NORMETOErrorTracker errorTracker)
        {
            if (ThreadWrapper.cancelled(bwWrap))
            {
                return;
            }

            // Location ids used by the encounter filter below; duplicate locations give one id.
            var locidList
                =
                entityColl.locationList
                .Select(x => x.id)
                .Distinct()
                .ToList();

            // allEmpidList starts null and is passed by ref, so the helper gets the variable
            // itself and can change what it holds across calls.
            List<int> allEmpidList = null;

            // Provider ids are taken both from the providers under each location and from the
            // top-level provider list, so an encounter passes the filter if its provider appears
            // in either place.
            if (entityColl.locationList.NotNullOrEmpty())
            {
                foreach (var location in entityColl.locationList)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                    {
                        return;
                    }

                    if (location.providerList.NotNullOrEmpty())
                    {
                        ValneVo.AddRange(
                            ref allEmpidList,
                            location.providerList
                            .Select(x => x.id)
                            .Distinct()
                            .ToList()
                            );
                    }
                }
            }

            // Top-level providers are added after the per-location ones; the Distinct below
            // removes any overlap between the two sources.
            if (entityColl.providerList.NotNullOrEmpty())
            {
                ValneVo.AddRange(
                    ref allEmpidList,
                    entityColl.providerList
                    .Select(x => x.id)
                    .Distinct()
                    .ToList()
                    );
            }

            List<int> empidList = null;
            // If no provider ids were found, empidList stays null and the encounter filter below
            // rejects every wrapper.
            if (allEmpidList.NotNullOrEmpty())
            {
                empidList
                =
                allEmpidList
                .Distinct()
                .ToList();
            }

            if (ThreadWrapper.cancelled(bwWrap))
            {
                return;
            }

            List<DataWrapper> dataWrapList = null;
            // Keeps encounter wrappers whose start date lies within the reporting period, with
            // both bounds inclusive. A missing bound is not checked, but when a bound is set a
            // wrapper with no start date is dropped. The wrapper must also carry a location id
            // from locidList, a provider id from empidList and an account id. When patientIdList
            // has entries, the account id must be one of them. Example: with only an end date set,
            // a wrapper starting on that very day passes, and one with no start date fails.
            if (patientDataContColl.dataWrapList.NotNullOrEmpty())
            {
                dataWrapList
                =
                patientDataContColl.dataWrapList
                .Where(d =>
                        d.dataType.HasValue
                        &&
                        d.dataType.Value.Equals(EnumTypes.DataType.Encounter)
                        &&
                        ((!reportingPeriod.startDate.HasValue)
                        ||
                        (d.startDate.HasValue && reportingPeriod.startDate.HasValue && d.startDate.Value >= reportingPeriod.startDate.Value))
                        &&
                        ((!reportingPeriod.endDate.HasValue)
                        ||
                        (d.startDate.HasValue && reportingPeriod.endDate.HasValue && d.startDate.Value <= reportingPeriod.endDate.Value))
                        &&
                        d.locid.HasValue && locidList.NotNullOrEmpty() && locidList.Any(l => l == d.locid.Value)
                        &&
                        d.empid.HasValue && empidList.NotNullOrEmpty() && empidList.Any(e => e == d.empid.Value)
                        &&
                        d.acctid.HasValue
                        &&
                        (!patientIdList.NotNullOrEmpty()
                        ||
                        patientIdList.Where(p => p == d.acctid.Value).Any()))
                .ToList();
            }

            // Stage3 results are kept per provider only. This branch runs only when Stage3 was
            // asked for and there are top-level providers and filtered encounters.
            if (incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.Stage3)
                &&
                entityColl.providerList.NotNullOrEmpty()
                &&
                dataWrapList.NotNullOrEmpty())
            {
                if (ThreadWrapper.cancelled(bwWrap))
                {
                    return;
                }

                // Holds only the Stage3 entries, so patients created below are set up for Stage3
                // alone, while providers are set up with the full program list.
                var incProgList
                    =
                    incentiveProgramList
                    .Where(i => i == EnumTypes.IncentiveProgram.Stage3)
                    .ToList();

                foreach (var provider in entityColl.providerList)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                    {
                        return;
                    }

                    // Called before the provider's encounters are checked, so every top-level
                    // provider is set up for this measure even if it has no encounters.
                    provider
                    .init(
                        MeasureTypeProp.Value,
                        incentiveProgramList);

                    // Narrows the period-filtered encounters to the ones recorded against this
                    // provider.
                    var provDataWrapList
                        =
                        dataWrapList
                        .Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id))
                        .ToList();

                    if (provDataWrapList.NotNullOrEmpty())
                    {
                        // Provider-level result that receives the sums of the patient counts after
                        // the patient loop.
                        var provStage3Result
                            =
                            provider
                            .getMeasureResultForIncentiveProgram(
                                MeasureTypeProp.Value,
                                EnumTypes.IncentiveProgram.Stage3);

                        int provEligibleDenomSum = 0;
                        int provEligibleNumerSum = 0;

                        // Each distinct account id becomes one patient under this provider,
                        // however many encounters it has.
                        var provPatientAcctids
                            =
                            provDataWrapList
                            .Where(d => d.acctid.HasValue)
                            .Select(d => d.acctid.Value)
                            .Distinct()
                            .ToList();

                        if (provPatientAcctids.NotNullOrEmpty())
                        {
                            foreach (var patientAcctid
                                in
                                provPatientAcctids)
                            {
                                if (ThreadWrapper.cancelled(bwWrap))
                                {
                                    return;
                                }

                                // Sorted by ascending start date so that the last element is the
                                // latest encounter; wrappers without a start date sort first.
                                var patientDataWrapList
                                    =
                                    provDataWrapList
                                    .Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                    .OrderBy(d => d.startDate)
                                    .ToList();

                                if (patientDataWrapList.NotNullOrEmpty())
                                {
                                    Patient patient = null;

                                    // The provider hands back the patient for this account id
                                    // through the out parameter, and that patient's results are
                                    // filled below.
                                    provider
                                    .addPatient(
                                        patientAcctid,
                                        out patient);

                                    // The patient is set up for Stage3 only, matching the single
                                    // program result fetched below.
                                    patient
                                    .init(MeasureTypeProp.Value, incProgList);

                                    PatientMeasureResult patientMeasResult = null;

                                    patientMeasResult
                                    =
                                    patient
                                    .getMeasureResultForMeasure(
                                        MeasureTypeProp.Value);

                                    PatientIncentiveProgramMeasureResult patientIncentiveProgramResult = null;

                                    patientIncentiveProgramResult
                                    =
                                    patient
                                    .getMeasureResultForIncentiveProgram(
                                        this.MeasureTypeProp.Value
                                        , EnumTypes.IncentiveProgram.Stage3);

                                    // Loads the four default sub results from
                                    // getPatientSubResultList into the patient's Stage3 result, so
                                    // the lookups below can find each one by its enum key.
                                    patientIncentiveProgramResult
                                    .init(
                                        EnumTypes.IncentiveProgram.Stage3
                                        ,
                                        getPatientSubResultList(EnumTypes.IncentiveProgram.Stage3));

                                    // Each lookup uses the integer value of the enum member, the
                                    // same key given to the sub result when it was created.
                                    PatientMeasureSubResult transitionedReferedNewPatient
                                    =
                                    patientIncentiveProgramResult.getSubResultForDataType(
                                        (int)PatientSubResultType.TransitionedReferredOrNewPatientDuringReportingPeriod);

                                    PatientMeasureSubResult summaryOfCareRecordRequestedAndAvailableOrUnavailable
                                    =
                                    patientIncentiveProgramResult.getSubResultForDataType(
                                        (int)PatientSubResultType.SummaryOfCareRecordRequestedAndAvailableOrUnavailableDuringReportingPeriod);

                                    PatientMeasureSubResult summaryOfCareRecordReceived
                                    =
                                    patientIncentiveProgramResult.getSubResultForDataType(
                                        (int)PatientSubResultType.SummaryOfCareRecordReceivedDuringReportingPeriod);

                                    PatientMeasureSubResult summaryOfCareRecordIncorporated
                                    =
                                    patientIncentiveProgramResult.getSubResultForDataType(
                                        (int)PatientSubResultType.SummaryOfCareRecordIncorporatedDuringReportingPeriod);

                                    DataWrapper encDataWrap = null;
                                    if (patientDataWrapList.NotNullOrEmpty())
                                    {
                                        // The last element is the encounter with the latest start
                                        // date, because of the sort above.
                                        encDataWrap = patientDataWrapList.ElementAt(patientDataWrapList.Count() - 1);
                                    }

                                    // Only the latest encounter decides the sub results. If its
                                    // status is SeenBefore, all four keep the defaults loaded by
                                    // init. The cast to Encounter relies on the filter above
                                    // keeping only wrappers whose dataType is Encounter.
                                    if (encDataWrap != null
                                        &&
                                        !(((Encounter)encDataWrap.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.SeenBefore)))
                                    {
                                        Encounter encounter = (Encounter)encDataWrap.data;

                                        // Status is stored as a code: TransitionedIn gives 2,
                                        // ReferredIn 3 and New 1; any other status leaves the int
                                        // sub result as init set it.
                                        if (encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn))
                                        {
                                            transitionedReferedNewPatient.intValue = 2;
                                        }
                                        else if (encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn))
                                        {
                                            transitionedReferedNewPatient.intValue = 3;
                                        }
                                        else if (encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
                                        {
                                            transitionedReferedNewPatient.intValue = 1;
                                        }

                                        // True only when the summary of care was both requested
                                        // and available; a request for a record that was not
                                        // available gives false.
                                        summaryOfCareRecordRequestedAndAvailableOrUnavailable.boolValue = encounter.summaryOfCareRequested && encounter.summaryOfCareAvailable;

                                        // Received and incorporated are copied from the encounter
                                        // only when the summary is available; otherwise they keep
                                        // their defaults even if the encounter flags are set.
                                        if (encounter.summaryOfCareAvailable)
                                        {
                                            summaryOfCareRecordReceived.boolValue = encounter.summaryOfCareReceived;
                                            summaryOfCareRecordIncorporated.boolValue = encounter.summaryOfCareIncorporated;
                                        }
                                    }

                                    // Denominator counts every encounter of this patient, not just
                                    // the latest. An encounter is counted if its status is
                                    // TransitionedIn, ReferredIn or New and its summary of care
                                    // was incorporated. Example: encounters New+incorporated,
                                    // ReferredIn+available only and SeenBefore+incorporated give
                                    // 1.
                                    int eligibleDenomCount = 0;
                                    if (patientDataWrapList.NotNullOrEmpty())
                                    {
                                        eligibleDenomCount
                                        +=
                                        patientDataWrapList
                                        .Where(d =>
                                                (((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                                ||
                                                ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                                ||
                                                ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
                                                &&
                                                ((Encounter)d.data).summaryOfCareIncorporated)
                                        .Count();
                                    }

                                    // Numerator uses the same statuses but accepts available or
                                    // incorporated. Because this condition covers everything the
                                    // denominator counts, this count is never below it. For the
                                    // three encounters in the denominator example it gives 2: the
                                    // New and ReferredIn encounters count and the SeenBefore one
                                    // does not.
                                    int eligibleNumerCount = 0;
                                    if (patientDataWrapList.NotNullOrEmpty())
                                    {
                                        eligibleNumerCount
                                        +=
                                        patientDataWrapList
                                        .Where(d =>
                                                (((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                                ||
                                                ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                                ||
                                                ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
                                                &&
                                                (((Encounter)d.data).summaryOfCareAvailable
                                                ||
                                                ((Encounter)d.data).summaryOfCareIncorporated))
                                        .Count();
                                    }

                                    // Adds this patient's two counts into its Stage3 result.
                                    PatientIncentiveProgramMeasureResult
                                    .incrementResults(
                                        patientIncentiveProgramResult,
                                        eligibleDenomCount,
                                        eligibleNumerCount);

                                    // The same counts are also kept in running totals for the
                                    // provider.
                                    provEligibleDenomSum += eligibleDenomCount;
                                    provEligibleNumerSum += eligibleNumerCount;
                                }
                            }

                            // Adds the provider's totals once, after all its patients are done. A
                            // provider with no qualifying patients adds 0 and 0.
                            IncentiveProgramMeasureResult
                            .incrementResults(
                                provStage3Result,
                                provEligibleDenomSum,
                                provEligibleNumerSum);
                        }
                    }
                }
            }

            // ACI results are kept per provider within each location (first loop) and per location
            // over all its providers (second loop). This branch needs ACI requested, at least one
            // location and filtered encounters.
            if (incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.ACI)
                &&
                entityColl.locationList.NotNullOrEmpty()
                &&
                dataWrapList.NotNullOrEmpty())
            {
                if (ThreadWrapper.cancelled(bwWrap))
                {
                    return;
                }

                // Holds only the ACI entries; the locations and patients below are set up with
                // this list.
                var incProgList
                    =
                    incentiveProgramList
                    .Where(i => i == EnumTypes.IncentiveProgram.ACI)
                    .ToList();

                // First pass: patients are attached to the providers listed under each location,
                // using only that location's encounters.
                foreach (var location in entityColl.locationList)
                {
                    location
                    .init(
                        MeasureTypeProp.Value,
                        incProgList);

                    // A location with no providers is skipped here and in the second pass, even if
                    // it has encounters.
                    if (!location.providerList.NotNullOrEmpty())
                    {
                        continue;
                    }

                    // Narrows the encounters to this location, so a provider's counts here come
                    // only from its encounters at this location.
                    var locDataWrapList
                        =
                        dataWrapList
                        .Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id))
                        .ToList();

                    if (!locDataWrapList.NotNullOrEmpty())
                    {
                        continue;
                    }

                    // Fetched here but only added to in the second loop.
                    var locACIResult
                        =
                        location
                        .getMeasureResultForIncentiveProgram(
                            MeasureTypeProp.Value,
                            EnumTypes.IncentiveProgram.ACI);

                    foreach (var provider in location.providerList)
                    {
                        if (ThreadWrapper.cancelled(bwWrap))
                        {
                            return;
                        }

                        // Providers are set up with the full program list, as in the Stage3
                        // branch.
                        provider
                        .init(
                            MeasureTypeProp.Value,
                            incentiveProgramList);

                        // Encounters recorded at this location against this provider; a provider
                        // with none is skipped.
                        var provDataWrapList
                            =
                            locDataWrapList
                            .Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id))
                            .ToList();

                        if (!provDataWrapList.NotNullOrEmpty())
                        {
                            continue;
                        }

                        // Provider-level ACI result that receives this provider's totals for this
                        // location after its patient loop.
                        var provACIResult
                            =
                            provider
                            .getMeasureResultForIncentiveProgram(
                                MeasureTypeProp.Value,
                                EnumTypes.IncentiveProgram.ACI);

                        // Per-provider totals for this location, reset for each provider.
                        int provEligibleDenomSum = 0;
                        int provEligibleNumerSum = 0;

                        var provPatientAcctids
                            =
                            provDataWrapList
                            .Where(d => d.acctid.HasValue)
                            .Select(d => d.acctid.Value)
                            .Distinct()
                            .ToList();

                        if (provPatientAcctids.NotNullOrEmpty())
                        {
                            foreach (var patientAcctid
                                in
                                provPatientAcctids)
                            {
                                if (ThreadWrapper.cancelled(bwWrap))
                                {
                                    return;
                                }

                                // Same ordering as the Stage3 branch, so the last element is the
                                // patient's latest encounter at this location with this provider.
                                var patientDataWrapList
                                    =
                                    provDataWrapList
                                    .Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                    .OrderBy(d => d.startDate)
                                    .ToList();

                                if (!patientDataWrapList.NotNullOrEmpty())
                                {
                                    continue;
                                }

                                Patient patient = null;

                                // The patient is attached to the provider, not the location; the
                                // second loop attaches patients to the location itself.
                                provider
                                .addPatient(
                                    patientAcctid,
                                    out patient);

                                patient
                                .init(MeasureTypeProp.Value, incProgList);

                                PatientMeasureResult patientMeasResult = null;

                                patientMeasResult
                                =
                                patient
                                .getMeasureResultForMeasure(
                                    MeasureTypeProp.Value);

                                PatientIncentiveProgramMeasureResult patientIncentiveProgramResult = null;

                                patientIncentiveProgramResult
                                =
                                patient
                                .getMeasureResultForIncentiveProgram(
                                    this.MeasureTypeProp.Value
                                    , EnumTypes.IncentiveProgram.ACI);

                                // The ACI result is loaded with a new copy of the four sub results
                                // before they are looked up by key.
                                patientIncentiveProgramResult
                                .init(
                                    EnumTypes.IncentiveProgram.ACI
                                    ,
                                    getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));

                                PatientMeasureSubResult transitionedReferedNewPatient
                                =
                                patientIncentiveProgramResult.getSubResultForDataType(
                                    (int)PatientSubResultType.TransitionedReferredOrNewPatientDuringReportingPeriod);

                                PatientMeasureSubResult summaryOfCareRecordRequestedAndAvailableOrUnavailable
                                =
                                patientIncentiveProgramResult.getSubResultForDataType(
                                    (int)PatientSubResultType.SummaryOfCareRecordRequestedAndAvailableOrUnavailableDuringReportingPeriod);

                                PatientMeasureSubResult summaryOfCareRecordReceived
                                =
                                patientIncentiveProgramResult.getSubResultForDataType(
                                    (int)PatientSubResultType.SummaryOfCareRecordReceivedDuringReportingPeriod);

                                PatientMeasureSubResult summaryOfCareRecordIncorporated
                                =
                                patientIncentiveProgramResult.getSubResultForDataType(
                                    (int)PatientSubResultType.SummaryOfCareRecordIncorporatedDuringReportingPeriod);

                                DataWrapper encDataWrap = null;
                                if (patientDataWrapList.NotNullOrEmpty())
                                {
                                    encDataWrap = patientDataWrapList.ElementAt(patientDataWrapList.Count() - 1);
                                }

                                // Same sub result rules as in the Stage3 branch: the latest
                                // encounter sets the status code and summary flags unless its
                                // status is SeenBefore.
                                if (encDataWrap != null
                                    &&
                                    !(((Encounter)encDataWrap.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.SeenBefore)))
                                {
                                    Encounter encounter = (Encounter)encDataWrap.data;

                                    if (encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn))
                                    {
                                        transitionedReferedNewPatient.intValue = 2;
                                    }
                                    else if (encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn))
                                    {
                                        transitionedReferedNewPatient.intValue = 3;
                                    }
                                    else if (encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
                                    {
                                        transitionedReferedNewPatient.intValue = 1;
                                    }

                                    summaryOfCareRecordRequestedAndAvailableOrUnavailable.boolValue = encounter.summaryOfCareRequested && encounter.summaryOfCareAvailable;

                                    if (encounter.summaryOfCareAvailable)
                                    {
                                        summaryOfCareRecordReceived.boolValue = encounter.summaryOfCareReceived;
                                        summaryOfCareRecordIncorporated.boolValue = encounter.summaryOfCareIncorporated;
                                    }
                                }

                                // Denominator and numerator follow the same status and summary
                                // rules as the Stage3 branch, counted over this patient's
                                // encounters for this provider at this location.
                                int eligibleDenomCount = 0;
                                if (patientDataWrapList.NotNullOrEmpty())
                                {
                                    eligibleDenomCount
                                    +=
                                    patientDataWrapList
                                    .Where(d =>
                                            (((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                            ||
                                            ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                            ||
                                            ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
                                            &&
                                            ((Encounter)d.data).summaryOfCareIncorporated)
                                    .Count();
                                }

                                int eligibleNumerCount = 0;
                                if (patientDataWrapList.NotNullOrEmpty())
                                {
                                    eligibleNumerCount
                                    +=
                                    patientDataWrapList
                                    .Where(d =>
                                            (((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                            ||
                                            ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                            ||
                                            ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
                                            &&
                                            (((Encounter)d.data).summaryOfCareAvailable
                                            ||
                                            ((Encounter)d.data).summaryOfCareIncorporated))
                                    .Count();
                                }

                                // Adds the patient's counts into its ACI result; the running
                                // totals are updated below.
                                PatientIncentiveProgramMeasureResult
                                .incrementResults(
                                    patientIncentiveProgramResult,
                                    eligibleDenomCount,
                                    eligibleNumerCount);


                                provEligibleDenomSum += eligibleDenomCount;
                                provEligibleNumerSum += eligibleNumerCount;
                            }

                            // Provider totals for this location are added once, after its
                            // patients.
                            IncentiveProgramMeasureResult
                            .incrementResults(
                                provACIResult,
                                provEligibleDenomSum,
                                provEligibleNumerSum);
                        }
                    }
                }

                // Second pass: counts are made per location over all encounters there, whichever
                // provider recorded them, and added into the location's own ACI result.
                foreach (var location in entityColl.locationList)
                {
                    // The location is set up again with the ACI list before its result is fetched.
                    location
                    .init(
                        MeasureTypeProp.Value,
                        incProgList);

                    if (!location.providerList.NotNullOrEmpty())
                    {
                        continue;
                    }

                    // Same location filter as the first pass, with no split by provider.
                    var locDataWrapList
                        =
                        dataWrapList
                        .Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id))
                        .ToList();

                    if (!locDataWrapList.NotNullOrEmpty())
                    {
                        continue;
                    }

                    var locACIResult
                        =
                        location
                        .getMeasureResultForIncentiveProgram(
                            MeasureTypeProp.Value,
                            EnumTypes.IncentiveProgram.ACI);

                    // Location-wide totals, reset for each location.
                    int locEligibleDenomSum = 0;
                    int locEligibleNumerSum = 0;

                    // One patient per distinct account id at this location; a patient seen by
                    // several providers here is counted once, with all its encounters at this
                    // location.
                    var locPatientAcctids
                        =
                        locDataWrapList
                        .Where(d => d.acctid.HasValue)
                        .Select(d => d.acctid.Value)
                        .Distinct()
                        .ToList();

                    if (locPatientAcctids.NotNullOrEmpty())
                    {
                        foreach (var patientAcctid
                            in
                            locPatientAcctids)
                        {
                            if (ThreadWrapper.cancelled(bwWrap))
                            {
                                return;
                            }

                            // Sorted by start date over all of this patient's encounters at the
                            // location, so the latest encounter may come from any provider.
                            var patientDataWrapList
                                =
                                locDataWrapList
                                .Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                .OrderBy(d => d.startDate)
                                .ToList();

                            if (!patientDataWrapList.NotNullOrEmpty())
                            {
                                continue;
                            }

                            Patient patient = null;

                            // The patient is attached to the location, which keeps location
                            // results apart from the provider-level patients of the first pass.
                            location
                            .addPatient(
                                patientAcctid,
                                out patient);

                            patient
                            .init(MeasureTypeProp.Value, incProgList);

                            PatientMeasureResult patientMeasResult = null;

                            patientMeasResult
                            =
                            patient
                            .getMeasureResultForMeasure(
                                MeasureTypeProp.Value);

                            PatientIncentiveProgramMeasureResult patientIncentiveProgramResult = null;

                            patientIncentiveProgramResult
                            =
                            patient
                            .getMeasureResultForIncentiveProgram(
                                this.MeasureTypeProp.Value
                                , EnumTypes.IncentiveProgram.ACI);

                            // The location-level patient gets its own new set of four sub results
                            // under ACI.
                            patientIncentiveProgramResult
                            .init(
                                EnumTypes.IncentiveProgram.ACI
                                ,
                                getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));

                            PatientMeasureSubResult transitionedReferedNewPatient
                            =
                            patientIncentiveProgramResult.getSubResultForDataType(
                                (int)PatientSubResultType.TransitionedReferredOrNewPatientDuringReportingPeriod);

                            PatientMeasureSubResult summaryOfCareRecordRequestedAndAvailableOrUnavailable
                            =
                            patientIncentiveProgramResult.getSubResultForDataType(
                                (int)PatientSubResultType.SummaryOfCareRecordRequestedAndAvailableOrUnavailableDuringReportingPeriod);

                            PatientMeasureSubResult summaryOfCareRecordReceived
                            =
                            patientIncentiveProgramResult.getSubResultForDataType(
                                (int)PatientSubResultType.SummaryOfCareRecordReceivedDuringReportingPeriod);

                            PatientMeasureSubResult summaryOfCareRecordIncorporated
                            =
                            patientIncentiveProgramResult.getSubResultForDataType(
                                (int)PatientSubResultType.SummaryOfCareRecordIncorporatedDuringReportingPeriod);

                            DataWrapper encDataWrap = null;
                            if (patientDataWrapList.NotNullOrEmpty())
                            {
                                encDataWrap = patientDataWrapList.ElementAt(patientDataWrapList.Count() - 1);
                            }

                            // Sub results come from the patient's latest encounter at this
                            // location under the same rules as above; a SeenBefore status leaves
                            // the defaults.
                            if (encDataWrap != null
                                &&
                                !(((Encounter)encDataWrap.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.SeenBefore)))
                            {
                                Encounter encounter = (Encounter)encDataWrap.data;

                                if (encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn))
                                {
                                    transitionedReferedNewPatient.intValue = 2;
                                }
                                else if (encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn))
                                {
                                    transitionedReferedNewPatient.intValue = 3;
                                }
                                else if (encounter.providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
                                {
                                    transitionedReferedNewPatient.intValue = 1;
                                }

                                summaryOfCareRecordRequestedAndAvailableOrUnavailable.boolValue = encounter.summaryOfCareRequested && encounter.summaryOfCareAvailable;

                                if (encounter.summaryOfCareAvailable)
                                {
                                    summaryOfCareRecordReceived.boolValue = encounter.summaryOfCareReceived;
                                    summaryOfCareRecordIncorporated.boolValue = encounter.summaryOfCareIncorporated;
                                }
                            }

                            // Counted over every encounter of this patient at this location, so a
                            // provider's patients feed both their provider-level result and this
                            // location-level one.
                            int eligibleDenomCount = 0;
                            if (patientDataWrapList.NotNullOrEmpty())
                            {
                                eligibleDenomCount
                                +=
                                patientDataWrapList
                                .Where(d =>
                                        (((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                        ||
                                        ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                        ||
                                        ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
                                        &&
                                        ((Encounter)d.data).summaryOfCareIncorporated)
                                .Count();
                            }

                            int eligibleNumerCount = 0;
                            if (patientDataWrapList.NotNullOrEmpty())
                            {
                                eligibleNumerCount
                                +=
                                patientDataWrapList
                                .Where(d =>
                                        (((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.TransitionedIn)
                                        ||
                                        ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.ReferredIn)
                                        ||
                                        ((Encounter)d.data).providerPatientStatus.Equals(Encounter.ProviderPatientStatus.New))
                                        &&
                                        (((Encounter)d.data).summaryOfCareAvailable
                                        ||
                                        ((Encounter)d.data).summaryOfCareIncorporated))
                                .Count();
                            }

                            // Adds this patient's location-level counts into its ACI result and
                            // then into the location totals.
                            PatientIncentiveProgramMeasureResult
                            .incrementResults(
                                patientIncentiveProgramResult,
                                eligibleDenomCount,
                                eligibleNumerCount);

                            locEligibleDenomSum += eligibleDenomCount;
                            locEligibleNumerSum += eligibleNumerCount;
                        }
                    }

                    // Runs for each location that reached this point, even when it had no patient
                    // account ids, in which case it adds 0 and 0.
                    IncentiveProgramMeasureResult
                    .incrementResults(
                        locACIResult,
                        locEligibleDenomSum,
                        locEligibleNumerSum);
                }
            }
        }

        #endregion Evaluate
    }
}
