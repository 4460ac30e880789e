/*
 * Computes a patient-generated health data measure: for the Stage3 program it scores each
 * provider, and for ACI it scores each provider within each location and then each location as a
 * whole. getMeasureSpec hands out one lazily built shared instance, and the overrides report the
 * measure type, the two supported programs and the layout of the per-patient sub-results. evaluate
 * first narrows the container's records to encounters and patient-generated records inside the
 * reporting period that belong to known locations, providers and patients. It then walks entity,
 * patient and encounter in that order. For each patient it stores how many encounters lead up to
 * the window holding the earliest patient-generated record, and adds one-per-patient counts to the
 * patient result and, summed, to the provider or location result.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using normeto.opti.utilities;

using DorsaNex;

using normeto.libs.MU.Result;

using PatientMeasureSubResult_ResultDataType = normeto.libs.MU.Result.PatientMeasureSubResult.ResultDataType;

using PatientMeasureSubResult_ResultValueType = normeto.libs.MU.Result.PatientMeasureSubResult.ResultValueType;

namespace normeto.libs.MU
{
    using normeto.libs.MU.Entity;
    /// <summary>
    /// Has no instance fields; evaluate writes its results into the Provider, Location and Patient
    /// objects reached through entityColl and into the results they hand out.
    /// </summary>
    public class MeaningfulUseMeasureSpec_PatientGeneratedHealthData : MeaningfulUseMeasureSpec
    {
        #region singleton

        /// <summary>
        /// Checked once outside and once inside the lock, and set only after measureSpec has been
        /// assigned, so a thread that waited on the lock sees true and does not build a second
        /// instance.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();

        /// <summary>
        /// Stays null until the first getMeasureSpec call.
        /// </summary>
        private static MeaningfulUseMeasureSpec_PatientGeneratedHealthData measureSpec = null;

        /// <summary>
        /// Returns one shared instance, built on the first call; every later call returns the same
        /// object. The public constructor still lets other code create separate instances that this
        /// method never returns.
        /// </summary>
        public static MeaningfulUseMeasureSpec getMeasureSpec()
        {
            if(measureSpec_isInit == false)
            {
                // The lock is taken only while the flag is still false, so calls after the first
                // skip it.
                lock(measureSpec_lockObj)
                {
                    // Rechecked because another thread may have built the instance while this one
                    // waited for the lock.
                    if(measureSpec_isInit == false)
                    {
                        measureSpec = new MeaningfulUseMeasureSpec_PatientGeneratedHealthData();
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec;
        }

        #endregion

        #region constructor

        /// <summary>
        /// Does no work; the class keeps its data in static fields or receives it through evaluate.
        /// </summary>
        public MeaningfulUseMeasureSpec_PatientGeneratedHealthData()
        {

        }

        #endregion

        #region public property

        /// <summary>
        /// Never null for this class, so evaluate reads MeasureTypeProp.Value without a check; it
        /// keys every init call and result lookup in evaluate.
        /// </summary>
        public override EnumTypes.MeasureType? MeasureTypeProp
        {
            get
            {
                return EnumTypes.MeasureType.PatientGeneratedHealthData;
            }
        }

        #region SupportedIncentiveProgramList

        private static bool supportedIncentiveProgramList_isInit = false;

        private static readonly object supportedIncentiveProgramList_lockObj = new object();

        private static List<EnumTypes.IncentiveProgram> supportedIncentiveProgramList = null;

        /// <summary>
        /// Builds the Stage3 and ACI list once with the same double-checked pattern as
        /// getMeasureSpec. Every caller receives the same List object, so a change one caller makes
        /// to it is seen by all later calls. These are the two programs evaluate scores.
        /// </summary>
        public override List<EnumTypes.IncentiveProgram> getSupportedIncentiveProgramList()
        {
            if (supportedIncentiveProgramList_isInit == false)
            {
                lock (supportedIncentiveProgramList_lockObj)
                {
                    if (supportedIncentiveProgramList_isInit == false)
                    {
                        supportedIncentiveProgramList = new List<EnumTypes.IncentiveProgram>(new EnumTypes.IncentiveProgram[]
                            {
                                EnumTypes.IncentiveProgram.Stage3,
                                EnumTypes.IncentiveProgram.ACI
                            });
                        supportedIncentiveProgramList_isInit = true;
                    }
                }
            }
            return supportedIncentiveProgramList;
        }

        #endregion

        #endregion

        #region patientSubResult list

        /// <summary>
        /// Each member's int value, 0 and 1 in declaration order, is the key under which
        /// getPatientSubResultList creates a sub-result and under which evaluate looks it up again
        /// with getSubResultForDataType.
        /// </summary>
        public enum PatientSubResultType
        {
            /// <summary>
            /// - Has this patient been seen by me or another office/MD in my organization during the reporting period
            /// OR
            /// - Numerator: Number of unique patients with at least one hospital outpatient encounter or office visit with a new or established patient during the reporting period
            /// </summary>
            PatientSeenDuringOrOutsideReportingPeriod,

            /// <summary>
            /// - Do these patient-generated data come from non-clinical settings?
            /// OR
            /// - Did the patient-generated health data reported come from non-clinical settings?
            /// </summary>
            PatientDataFromNonClinicalSettingsCapturedDuringReportingPeriod,
        } 

        /// <summary>
        /// use int as type, should match PatientSubResultType
        /// </summary>
        public override Type getPatientSubResultEnumType()
        {
            // Returns the enum whose int values are the sub-result keys used in
            // getPatientSubResultList.
            return typeof(PatientSubResultType);
        }

        /// <summary>
        /// Builds a new list with new sub-result objects on each call. Every patient result
        /// initialised with it therefore gets its own entries, and writing intValue or boolValue
        /// for one patient does not touch another.
        /// </summary>
        public override List<PatientMeasureSubResult> getPatientSubResultList(EnumTypes.IncentiveProgram? incentiveProgram)
        {
            List<PatientMeasureSubResult> list = new List<PatientMeasureSubResult>();

            PatientMeasureSubResult psmsr = null;

            // Encounter-count entry stored as an int and starting at 0; evaluate overwrites it
            // with the number of encounters up to the window that holds the first
            // patient-generated record.
            psmsr = new PatientMeasureSubResult((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod, PatientMeasureSubResult_ResultDataType.EncounterOcurrence, PatientMeasureSubResult_ResultValueType.Int, 0);
            list.Add(psmsr);

            // Yes/no entry stored as a bool and starting at false.
            psmsr = new PatientMeasureSubResult((int)PatientSubResultType.PatientDataFromNonClinicalSettingsCapturedDuringReportingPeriod, PatientMeasureSubResult_ResultDataType.YesNo, PatientMeasureSubResult_ResultValueType.Bool, false);
            list.Add(psmsr);

            return list;
        }

        #endregion

        #region evaluate

        /// <summary>
        /// Scores Stage3 per provider and ACI per provider within each location and per location,
        /// depending on which of the two programs appear in incentiveProgramList. If neither
        /// appears, the records are filtered but no entity is initialised or scored. Counts go
        /// through IncentiveProgramMeasureResult.incrementResults, which takes the denominator
        /// before the numerator.
        /// </summary>
        public override void evaluate<TPatientDataContainer>(EntityCollection entityColl, List<int> patientIdList, PatientDataContainerCollection<TPatientDataContainer> patientDataContColl, List<EnumTypes.IncentiveProgram> incentiveProgramList, ReportingPeriod reportingPeriod, ThreadWrapper bwWrap, NORMETOErrorTracker errorTracker)
        {
            // Cancellation is checked here and before each loop step below. Each check returns at
            // once, so entities handled before it keep the counts already added.
            if (ThreadWrapper.cancelled(bwWrap))
            {
                return;
            }

            #region if some object not in entityColl, need to make sure nothing in dataWrapList contain it.

            // Ids of the locations the caller supplied; the filters further down drop records from
            // any other location.
            List<int> locidList = entityColl.locationList.Select(x => x.id).Distinct().ToList();

            // Provider ids come from two sources: the providers listed under each location and the
            // top-level providerList. A record is kept if its provider appears in either. The list
            // starts null and is passed by ref into ValneVo.AddRange.
            List<int> empidList_all = null;
            if (entityColl.locationList.NotNullOrEmpty())
            {
                foreach (Location location in entityColl.locationList)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                    {
                        return;
                    }

                    // A location without providers adds no ids here, but its own id is already in
                    // locidList.
                    if (location.providerList.IsNullOrEmpty())
                    {
                        continue;
                    }
                    ValneVo.AddRange(ref empidList_all, location.providerList.Select(x => x.id).Distinct().ToList());
                }
            }
            if (entityColl.providerList.NotNullOrEmpty())
            {
                ValneVo.AddRange(ref empidList_all, entityColl.providerList.Select(x => x.id).Distinct().ToList());
            }

            // Stays null when no provider id was found; the filters below then keep no record, and
            // both scoring blocks are skipped.
            List<int> empidList = null;
            if (empidList_all.NotNullOrEmpty())
            {
                empidList = empidList_all.Distinct().ToList();
            }

            #endregion

            if (ThreadWrapper.cancelled(bwWrap))
            {
                return;
            }

            List<DataWrapper> encDataWrapList = null;
            List<DataWrapper> pghDataWrapList = null;

            // With no records in the container both lists stay null, and the NotNullOrEmpty checks
            // on encDataWrapList below skip all scoring.
            if (patientDataContColl.dataWrapList.NotNullOrEmpty())
            {
                #region higher cost

                // Keeps encounters dated inside the reporting period, with both bounds included. A
                // null start or end date leaves that side open, but once a bound is set a record
                // with no startDate is dropped. Location and provider must be in the lists built
                // above. The patient must be in patientIdList unless that list is null or empty,
                // which lets every patient through. Example: with a period from day 10 to day 20,
                // encounters on days 10 and 20 are kept and one on day 21 is not.
                encDataWrapList = patientDataContColl.dataWrapList.Where(d =>
                    d.dataType != null &&
                    d.dataType.Value.Equals(EnumTypes.DataType.Encounter) &&
                    (reportingPeriod.startDate == null || (d.startDate != null && reportingPeriod.startDate != null && d.startDate.Value >= reportingPeriod.startDate.Value)) &&
                    (reportingPeriod.endDate == null || (d.startDate != null && reportingPeriod.endDate != null && d.startDate.Value <= reportingPeriod.endDate.Value)) &&
                    (d.locid != null && locidList.NotNullOrEmpty() && locidList.Any(y => y == d.locid.Value)) &&
                    (d.empid != null && empidList.NotNullOrEmpty() && empidList.Any(y => y == d.empid.Value)) &&
                    (d.acctid != null && (patientIdList.IsNullOrEmpty() || patientIdList.Where(p => p == d.acctid.Value).Any()))).ToList();
                if (ThreadWrapper.cancelled(bwWrap))
                {
                    return;
                }
                // Same rules as the encounter filter, applied to patient-generated health data
                // records.
                pghDataWrapList = patientDataContColl.dataWrapList.Where(d =>
                    d.dataType != null &&
                    d.dataType.Value.Equals(EnumTypes.DataType.PatientGeneratedHealthData) &&
                    (reportingPeriod.startDate == null || (d.startDate != null && reportingPeriod.startDate != null && d.startDate.Value >= reportingPeriod.startDate.Value)) &&
                    (reportingPeriod.endDate == null || (d.startDate != null && reportingPeriod.endDate != null && d.startDate.Value <= reportingPeriod.endDate.Value)) &&
                    (d.locid != null && locidList.NotNullOrEmpty() && locidList.Any(y => y == d.locid.Value)) &&
                    (d.empid != null && empidList.NotNullOrEmpty() && empidList.Any(y => y == d.empid.Value)) &&
                    (d.acctid != null && (patientIdList.IsNullOrEmpty() || patientIdList.Where(p => p == d.acctid.Value).Any()))).ToList();

                #endregion
            }

            #region provider

            // Stage3 is scored per provider across all kept locations, and only for providers in
            // the top-level providerList.
            if (incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.Stage3) &&
                entityColl.providerList.NotNullOrEmpty() &&
                encDataWrapList.NotNullOrEmpty())
            {
                if (ThreadWrapper.cancelled(bwWrap))
                {
                    return;
                }

                // Only Stage3 is passed to each patient's init here, while provider.init below
                // receives the full incentiveProgramList.
                List<EnumTypes.IncentiveProgram> incentiveProgramList_provider = incentiveProgramList.Where(i => i == EnumTypes.IncentiveProgram.Stage3).ToList();

                foreach (Provider provider in entityColl.providerList)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                    {
                        return;
                    }

                    // Runs before the provider's encounters are checked, so a provider with no
                    // encounters is still initialised for this measure.
                    provider.init(MeasureTypeProp.Value, incentiveProgramList);
                    
                    // A provider with no kept encounters is skipped and gets no increment.
                    List<DataWrapper> encDataWrapList_ofProvider = encDataWrapList.Where(d => d.empid != null && d.empid.Value.Equals(provider.id)).ToList();
                    if (encDataWrapList_ofProvider.IsNullOrEmpty())
                    {
                        continue;
                    }

                    List<DataWrapper> pghDataWrapList_ofProvider = null;
                    // Left null when no patient-generated record survived the filters; the checks
                    // below treat null and empty the same way.
                    if (pghDataWrapList.NotNullOrEmpty())
                    {
                        pghDataWrapList_ofProvider = pghDataWrapList.Where(d => d.empid != null && d.empid.Value.Equals(provider.id)).ToList();
                    }

                    // Provider-level Stage3 result that receives the summed patient counts after
                    // the patient loop.
                    IncentiveProgramMeasureResult incentiveProgramMeasureResultForMeasure = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);
                    int providerDenominatorCount = 0;
                    int providerNumeratorCount = 0;

                    // One pass for each distinct patient this provider saw. The filter already
                    // dropped encounters without an acctid, so the null test here matches that
                    // filter.
                    List<int> patientAcctidList = encDataWrapList_ofProvider.Where(d => d.acctid != null).Select(d => d.acctid.Value).Distinct().ToList();
                    if (patientAcctidList.NotNullOrEmpty())
                    {
                        foreach (int patientAcctid in patientAcctidList)
                        {
                            if (ThreadWrapper.cancelled(bwWrap))
                            {
                                return;
                            }

                            // The window search below depends on this sort by startDate: window i
                            // runs from encounter i up to the next encounter.
                            List<DataWrapper> encDataWrapList_ofProviderAndPatient = encDataWrapList_ofProvider.Where(d => d.acctid != null && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                            if (encDataWrapList_ofProviderAndPatient.IsNullOrEmpty())
                            {
                                continue;
                            }

                            List<DataWrapper> pghDataWrapList_ofProviderAndPatient = null;
                            if (pghDataWrapList_ofProvider.NotNullOrEmpty())
                            {
                                // This patient's patient-generated records for this provider, from
                                // any kept location.
                                pghDataWrapList_ofProviderAndPatient = pghDataWrapList_ofProvider.Where(d => d.acctid != null && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                            }

                            Patient patient = null;
                            // The Patient object comes from the provider through addPatient. Its
                            // Stage3 result is then set up with a fresh sub-result list from
                            // getPatientSubResultList before any value is written.
                            provider.addPatient(patientAcctid, out patient);
                            patient.init(MeasureTypeProp.Value, incentiveProgramList_provider, null);

                            PatientMeasureResult patientMeasureResultForMeasure = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
                            PatientIncentiveProgramMeasureResult patientIncentiveProgramMeasureResult = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);
                            patientIncentiveProgramMeasureResult.init(EnumTypes.IncentiveProgram.Stage3, this.getPatientSubResultList(EnumTypes.IncentiveProgram.Stage3));

                            #region calculate num, denom for each patient

                            // Both lookups use the int keys of PatientSubResultType, which match
                            // the entries init has just created.
                            PatientMeasureSubResult subResult_PatientSeen = patientIncentiveProgramMeasureResult.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult subResult_PatientFromNonClinicalSetting = patientIncentiveProgramMeasureResult.getSubResultForDataType((int)PatientSubResultType.PatientDataFromNonClinicalSettingsCapturedDuringReportingPeriod);

                            // Stays null when no encounter window holds a patient-generated
                            // record.
                            int? firstPGHDataIndex_inPatient = null;
                            bool patientDataFromNonClinicalSetting = false;
                            // Finds the first encounter whose window holds a patient-generated
                            // record. Window i covers dates from encounter i up to, but not
                            // including, encounter i+1. The last window has no end, and window 0
                            // also takes anything dated before the first encounter. The match is
                            // therefore the last encounter dated on or before the earliest record,
                            // or 0 if that record comes first. Example: encounters on days 5, 20
                            // and 40 with a record on day 25 give no match at i = 0 and a match at
                            // i = 1.
                            for (int i = 0; i < encDataWrapList_ofProviderAndPatient.Count(); i++)
                            {
                                if (ThreadWrapper.cancelled(bwWrap))
                                {
                                    return;
                                }

                                DataWrapper encDataWrap_curr = encDataWrapList_ofProviderAndPatient.ElementAt(i);
                                DataWrapper encDataWrap_next = null;
                                // The last encounter has no successor, which leaves its window
                                // open-ended.
                                if (i + 1 < encDataWrapList_ofProviderAndPatient.Count())
                                {
                                    encDataWrap_next = encDataWrapList_ofProviderAndPatient.ElementAt(i + 1);
                                }

                                List<DataWrapper> pghDataWrap_validList = null;
                                if (pghDataWrapList_ofProviderAndPatient.NotNullOrEmpty())
                                {
                                    // When two encounters share a date, the earlier one's window
                                    // is empty, so the search moves on to the later one.
                                    pghDataWrap_validList = pghDataWrapList_ofProviderAndPatient.Where(d =>
                                        d.startDate != null &&
                                        (
                                            (d.startDate.Value >= encDataWrap_curr.startDate.Value &&
                                                (encDataWrap_next == null || d.startDate.Value < encDataWrap_next.startDate.Value)) ||
                                            (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value))).OrderBy(d => d.startDate).ToList();
                                }
                                // With no patient-generated records for this patient, every window
                                // is empty and the loop runs to the end with the index still null.
                                if (pghDataWrap_validList.IsNullOrEmpty())
                                {
                                    continue;
                                }

                                // The break keeps only the first match, so later windows are never
                                // examined.
                                firstPGHDataIndex_inPatient = i;
                                break;
                            }

                            #region numerator & denominator

                            int _denominatorCount = 0;

                            // A match at index i counts i + 1 encounters, up to and including the
                            // one that opens the matching window; the day 25 example gives 2. With
                            // no match the count is one less than the number of encounters, so 3
                            // encounters give 2 and a single encounter gives 0.
                            if (firstPGHDataIndex_inPatient != null)
                            {
                                _denominatorCount = firstPGHDataIndex_inPatient.Value + 1;
                            }
                            else
                            {
                                _denominatorCount = encDataWrapList_ofProviderAndPatient.Count() - 1;
                            }
                            // Stored on the patient's encounter-count sub-result.
                            subResult_PatientSeen.intValue = _denominatorCount;

                            subResult_PatientFromNonClinicalSetting.boolValue = patientDataFromNonClinicalSetting;

                            #endregion

                            #endregion

                            #region increment numerator and denominator

                            // The per-patient denominator is 1 when this patient has any kept
                            // patient-generated record for this provider, otherwise 0; it does not
                            // depend on the window search above.
                            int denominatorCount = 0;
                            if (pghDataWrapList_ofProviderAndPatient.NotNullOrEmpty())
                            {
                                denominatorCount++;
                            }

                            int numeratorCount = 0;
                            // The per-patient numerator is 1 for every patient that reaches this
                            // point, because patients without encounters were skipped above.
                            if (encDataWrapList_ofProviderAndPatient.NotNullOrEmpty())
                            {
                                numeratorCount++;
                            }

                            // Both values are added to this patient's Stage3 result, denominator
                            // first.
                            IncentiveProgramMeasureResult.incrementResults(patientIncentiveProgramMeasureResult, denominatorCount, numeratorCount);

                            providerDenominatorCount += denominatorCount;
                            providerNumeratorCount += numeratorCount;

                            #endregion
                        }

                        // Adds the provider's totals once, after all its patients. Example: 4
                        // patients with encounters, 1 of whom has patient-generated data, add a
                        // denominator of 1 and a numerator of 4.
                        IncentiveProgramMeasureResult.incrementResults(incentiveProgramMeasureResultForMeasure, providerDenominatorCount, providerNumeratorCount);
                    }
                }
            }

            #endregion

            #region location

            // ACI is scored in two passes over the locations: first for each listed provider
            // within each location, then for each location over all of its encounters.
            if (incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.ACI) &&
                entityColl.locationList.NotNullOrEmpty() &&
                encDataWrapList.NotNullOrEmpty())
            {
                if (ThreadWrapper.cancelled(bwWrap))
                {
                    return;
                }

                // Only ACI is passed to the location and patient init calls in this block.
                List<EnumTypes.IncentiveProgram> incentiveProgramList_location = incentiveProgramList.Where(i => i == EnumTypes.IncentiveProgram.ACI).ToList();

                #region providers in the residing providerList of each location

                foreach (Location location in entityColl.locationList)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                    {
                        return;
                    }

                    // Runs before the empty checks, so every location is initialised for this
                    // measure even if it is then skipped. The second pass calls it again for the
                    // same location.
                    location.init(MeasureTypeProp.Value, incentiveProgramList_location);

                    if (location.providerList.IsNullOrEmpty())
                    {
                        continue;
                    }

                    // Encounters at this location from any kept provider; they are narrowed to
                    // each provider below.
                    List<DataWrapper> encDataWrapList_ofLocation = encDataWrapList.Where(d => d.locid != null && d.locid.Value.Equals(location.id)).ToList();

                    if (encDataWrapList_ofLocation.IsNullOrEmpty())
                    {
                        continue;
                    }

                    List<DataWrapper> pghDataWrapList_ofLocation = null;
                    if (pghDataWrapList.NotNullOrEmpty())
                    {
                        pghDataWrapList_ofLocation = pghDataWrapList.Where(d => d.locid != null && d.locid.Value.Equals(location.id)).ToList();
                    }

                    IncentiveProgramMeasureResult incentiveProgramMeasureResultForMeasure = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                    
                    // A provider listed under more than one location goes through this loop once
                    // per location. Each pass adds that location's counts to the same provider ACI
                    // result.
                    foreach (Provider provider in location.providerList)
                    {
                        if (ThreadWrapper.cancelled(bwWrap))
                        {
                            return;
                        }

                        // As in the Stage3 block, the provider receives the full
                        // incentiveProgramList.
                        provider.init(MeasureTypeProp.Value, incentiveProgramList);

                        List<DataWrapper> encDataWrapList_ofLocationAndProvider = encDataWrapList_ofLocation.Where(d => d.empid != null && d.empid.Value.Equals(provider.id)).ToList();
                        // A provider with no encounters at this location adds nothing to its
                        // result for this location.
                        if (encDataWrapList_ofLocationAndProvider.IsNullOrEmpty())
                        {
                            continue;
                        }

                        List<DataWrapper> pghDataWrapList_ofLocationAndProvider = null;
                        if (pghDataWrapList_ofLocation.NotNullOrEmpty())
                        {
                            pghDataWrapList_ofLocationAndProvider = pghDataWrapList_ofLocation.Where(d => d.empid != null && d.empid.Value.Equals(provider.id)).ToList();
                        }

                        // Unlike the location-and-provider list, this keeps the provider's
                        // patient-generated records from every kept location; it feeds only the
                        // denominator below.
                        List<DataWrapper> pghDataWrapList_ofProvider = null;
                        if (pghDataWrapList.NotNullOrEmpty())
                        {
                            pghDataWrapList_ofProvider = pghDataWrapList.Where(d => d.empid != null && d.empid.Value.Equals(provider.id)).ToList();
                        }

                        IncentiveProgramMeasureResult incentiveProgramMeasureResultForMeasure_forProvider = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                        #region Number of unique patients seen

                        int providerDenominatorCount = 0;
                        int providerNumeratorCount = 0;

                        // Patients are taken only from this provider's encounters at this
                        // location.
                        List<int> patientAcctidList = encDataWrapList_ofLocationAndProvider.Where(d => d.acctid != null).Select(d => d.acctid.Value).Distinct().ToList();
                        if (patientAcctidList.NotNullOrEmpty())
                        {
                            foreach (int patientAcctid in patientAcctidList)
                            {
                                if (ThreadWrapper.cancelled(bwWrap))
                                {
                                    return;
                                }

                                List<DataWrapper> encDataWrapList_ofLocationAndProviderAndPatient = encDataWrapList_ofLocationAndProvider.Where(d => d.acctid != null && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                                if (encDataWrapList_ofLocationAndProviderAndPatient.IsNullOrEmpty())
                                {
                                    continue;
                                }

                                List<DataWrapper> pghDataWrapList_ofLocationAndProviderAndPatient = null;
                                if (pghDataWrapList_ofLocationAndProvider.NotNullOrEmpty())
                                {
                                    // This provider's records for this patient at this location;
                                    // these are matched against the encounter windows.
                                    pghDataWrapList_ofLocationAndProviderAndPatient = pghDataWrapList_ofLocationAndProvider.Where(d => d.acctid != null && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                                }

                                List<DataWrapper> pghDataWrapList_ofProviderAndPatient = null;
                                if (pghDataWrapList_ofProvider.NotNullOrEmpty())
                                {
                                    // This provider's records for this patient at any kept
                                    // location, used only for the denominator. A patient whose
                                    // patient-generated data was recorded at another location
                                    // still counts in it.
                                    pghDataWrapList_ofProviderAndPatient = pghDataWrapList_ofProvider.Where(d => d.acctid != null && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                                }

                                Patient patient = null;
                                // The patient is added to the provider, not to the location. For a
                                // provider listed under several locations, addPatient is called
                                // again with the same acctid.
                                provider.addPatient(patientAcctid, out patient);
                                patient.init(MeasureTypeProp.Value, incentiveProgramList_location, null);

                                PatientMeasureResult patientMeasureResultForMeasure = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
                                PatientIncentiveProgramMeasureResult patientIncentiveProgramMeasureResult = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                                patientIncentiveProgramMeasureResult.init(EnumTypes.IncentiveProgram.ACI, this.getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));

                                #region calculate num, denom for each patient

                                PatientMeasureSubResult subResult_PatientSeen = patientIncentiveProgramMeasureResult.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                                PatientMeasureSubResult subResult_PatientFromNonClinicalSetting = patientIncentiveProgramMeasureResult.getSubResultForDataType((int)PatientSubResultType.PatientDataFromNonClinicalSettingsCapturedDuringReportingPeriod);

                                int? firstPGHDataIndex_inPatient = null;
                                bool patientDataFromNonClinicalSetting = false;
                                // Same window search as in the Stage3 block, over this patient's
                                // encounters at this location with this provider.
                                for (int i = 0; i < encDataWrapList_ofLocationAndProviderAndPatient.Count(); i++)
                                {
                                    if (ThreadWrapper.cancelled(bwWrap))
                                    {
                                        return;
                                    }

                                    DataWrapper encDataWrap_curr = encDataWrapList_ofLocationAndProviderAndPatient.ElementAt(i);
                                    DataWrapper encDataWrap_next = null;
                                    if (i + 1 < encDataWrapList_ofLocationAndProviderAndPatient.Count())
                                    {
                                        encDataWrap_next = encDataWrapList_ofLocationAndProviderAndPatient.ElementAt(i + 1);
                                    }

                                    List<DataWrapper> pghDataWrap_validList = null;
                                    if (pghDataWrapList_ofLocationAndProviderAndPatient.NotNullOrEmpty())
                                    {
                                        pghDataWrap_validList = pghDataWrapList_ofLocationAndProviderAndPatient.Where(d =>
                                            d.startDate != null &&
                                            (
                                                (d.startDate.Value >= encDataWrap_curr.startDate.Value &&
                                                    (encDataWrap_next == null || d.startDate.Value < encDataWrap_next.startDate.Value)) ||
                                                (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value))).OrderBy(d => d.startDate).ToList();
                                    }
                                    if (pghDataWrap_validList.IsNullOrEmpty())
                                    {
                                        continue;
                                    }

                                    firstPGHDataIndex_inPatient = i;
                                    break;
                                }

                                #region numerator & denominator

                                int _denominatorCount = 0;

                                // Same rule as before: a match at index i gives i + 1, and no
                                // match gives the encounter count minus one.
                                if (firstPGHDataIndex_inPatient != null)
                                {
                                    _denominatorCount = firstPGHDataIndex_inPatient.Value + 1;
                                }
                                else
                                {
                                    _denominatorCount = encDataWrapList_ofLocationAndProviderAndPatient.Count() - 1;
                                }
                                subResult_PatientSeen.intValue = _denominatorCount;

                                subResult_PatientFromNonClinicalSetting.boolValue = patientDataFromNonClinicalSetting;

                                #endregion

                                #endregion

                                #region increment numerator and denominator

                                int denominatorCount = 0;
                                // The denominator uses the provider-wide patient-generated list,
                                // not the location-limited list used in the window search.
                                if (pghDataWrapList_ofProviderAndPatient.NotNullOrEmpty())
                                {
                                    denominatorCount++;
                                }

                                int numeratorCount = 0;
                                // Always 1 here, because empty encounter lists were skipped above.
                                if (encDataWrapList_ofLocationAndProviderAndPatient.NotNullOrEmpty())
                                {
                                    numeratorCount++;
                                }

                                IncentiveProgramMeasureResult.incrementResults(patientIncentiveProgramMeasureResult, denominatorCount, numeratorCount);

                                providerDenominatorCount += denominatorCount;
                                providerNumeratorCount += numeratorCount;

                                #endregion
                            }

                            // Adds this location's share to the provider's ACI result; it runs
                            // only when the provider has patients at this location.
                            IncentiveProgramMeasureResult.incrementResults(incentiveProgramMeasureResultForMeasure_forProvider, providerDenominatorCount, providerNumeratorCount);
                        }

                        #endregion
                    }
                }

                #endregion

                #region all providers seen by patinet (not just the providers in the residing providerList)

                // The second pass scores each location on all of its kept encounters, whichever
                // provider saw the patient. Those providers are still limited to the provider ids
                // gathered at the start, so a provider absent from every location list and from
                // the top-level providerList is not counted.
                foreach (Location location in entityColl.locationList)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                    {
                        return;
                    }

                    location.init(MeasureTypeProp.Value, incentiveProgramList_location);

                    // Locations with no listed providers are skipped here as in the first pass,
                    // even though their encounters could come from providers listed under other
                    // locations.
                    if (location.providerList.IsNullOrEmpty())
                    {
                        continue;
                    }

                    List<DataWrapper> encDataWrapList_ofLocation = encDataWrapList.Where(d => d.locid != null && d.locid.Value.Equals(location.id)).ToList();

                    if (encDataWrapList_ofLocation.IsNullOrEmpty())
                    {
                        continue;
                    }

                    List<DataWrapper> pghDataWrapList_ofLocation = null;
                    if (pghDataWrapList.NotNullOrEmpty())
                    {
                        pghDataWrapList_ofLocation = pghDataWrapList.Where(d => d.locid != null && d.locid.Value.Equals(location.id)).ToList();
                    }

                    // Location-level ACI result that receives the summed patient counts.
                    IncentiveProgramMeasureResult incentiveProgramMeasureResultForMeasure = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                    #region Number of unique patients seen

                    int locationDenominatorCount = 0;
                    int locationNumeratorCount = 0;

                    // Patients are gathered across all providers at this location, so a patient
                    // seen here by two providers counts once.
                    List<int> patientAcctidList = encDataWrapList_ofLocation.Where(d => d.acctid != null).Select(d => d.acctid.Value).Distinct().ToList();
                    if (patientAcctidList.NotNullOrEmpty())
                    {
                        foreach (int patientAcctid in patientAcctidList)
                        {
                            if (ThreadWrapper.cancelled(bwWrap))
                            {
                                return;
                            }

                            // This patient's encounters at this location from any provider, sorted
                            // by date for the window search.
                            List<DataWrapper> encDataWrapList_ofLocationAndPatient = encDataWrapList_ofLocation.Where(d => d.acctid != null && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                            if (encDataWrapList_ofLocationAndPatient.IsNullOrEmpty())
                            {
                                continue;
                            }

                            List<DataWrapper> pghDataWrapList_ofLocationAndPatient = null;
                            if (pghDataWrapList_ofLocation.NotNullOrEmpty())
                            {
                                pghDataWrapList_ofLocationAndPatient = pghDataWrapList_ofLocation.Where(d => d.acctid != null && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                            }

                            List<DataWrapper> pghDataWrapList_ofPatient = null;
                            if (pghDataWrapList.NotNullOrEmpty())
                            {
                                // This patient's patient-generated records from any kept location
                                // and provider; used only for the denominator.
                                pghDataWrapList_ofPatient = pghDataWrapList.Where(d => d.acctid != null && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                            }

                            Patient patient = null;
                            // Here the patient is added to the location instead of to a provider.
                            location.addPatient(patientAcctid, out patient);
                            patient.init(MeasureTypeProp.Value, incentiveProgramList_location, null);

                            PatientMeasureResult patientMeasureResultForMeasure = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
                            PatientIncentiveProgramMeasureResult patientIncentiveProgramMeasureResult = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                            patientIncentiveProgramMeasureResult.init(EnumTypes.IncentiveProgram.ACI, this.getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));

                            #region calculate num, denom for each patient

                            PatientMeasureSubResult subResult_PatientSeen = patientIncentiveProgramMeasureResult.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult subResult_PatientFromNonClinicalSetting = patientIncentiveProgramMeasureResult.getSubResultForDataType((int)PatientSubResultType.PatientDataFromNonClinicalSettingsCapturedDuringReportingPeriod);

                            int? firstPGHDataIndex_inPatient = null;
                            bool patientDataFromNonClinicalSetting = false;
                            // Same window search, over all of this patient's encounters at this
                            // location.
                            for (int i = 0; i < encDataWrapList_ofLocationAndPatient.Count(); i++)
                            {
                                if (ThreadWrapper.cancelled(bwWrap))
                                {
                                    return;
                                }

                                DataWrapper encDataWrap_curr = encDataWrapList_ofLocationAndPatient.ElementAt(i);
                                DataWrapper encDataWrap_next = null;
                                if (i + 1 < encDataWrapList_ofLocationAndPatient.Count())
                                {
                                    encDataWrap_next = encDataWrapList_ofLocationAndPatient.ElementAt(i + 1);
                                }

                                List<DataWrapper> pghDataWrap_validList = null;
                                if (pghDataWrapList_ofLocationAndPatient.NotNullOrEmpty())
                                {
                                    pghDataWrap_validList = pghDataWrapList_ofLocationAndPatient.Where(d =>
                                        d.startDate != null &&
                                        (
                                            (d.startDate.Value >= encDataWrap_curr.startDate.Value &&
                                                (encDataWrap_next == null || d.startDate.Value < encDataWrap_next.startDate.Value)) ||
                                            (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value))).OrderBy(d => d.startDate).ToList();
                                }
                                if (pghDataWrap_validList.IsNullOrEmpty())
                                {
                                    continue;
                                }

                                firstPGHDataIndex_inPatient = i;
                                break;
                            }

                            #region numerator & denominator

                            int _denominatorCount = 0;

                            // Same count rule: a match at i gives i + 1, and no match gives the
                            // encounter count minus one.
                            if (firstPGHDataIndex_inPatient != null)
                            {
                                _denominatorCount = firstPGHDataIndex_inPatient.Value + 1;
                            }
                            else
                            {
                                _denominatorCount = encDataWrapList_ofLocationAndPatient.Count() - 1;
                            }
                            subResult_PatientSeen.intValue = _denominatorCount;
                            subResult_PatientFromNonClinicalSetting.boolValue = patientDataFromNonClinicalSetting;

                            #endregion

                            #endregion

                            #region increment numerator and denominator

                            int denominatorCount = 0;
                            // 1 when the patient has any kept patient-generated record, whichever
                            // location or provider it came from.
                            if (pghDataWrapList_ofPatient.NotNullOrEmpty())
                            {
                                denominatorCount++;
                            }

                            int numeratorCount = 0;
                            if (encDataWrapList_ofLocationAndPatient.NotNullOrEmpty())
                            {
                                numeratorCount++;
                            }

                            IncentiveProgramMeasureResult.incrementResults(patientIncentiveProgramMeasureResult, denominatorCount, numeratorCount);

                            locationDenominatorCount += denominatorCount;
                            locationNumeratorCount += numeratorCount;

                            #endregion
                        }
                    }

                    // Runs once for each location that reaches this point. Kept encounters always
                    // carry an acctid, so the numerator added equals the number of distinct
                    // patients seen here.
                    IncentiveProgramMeasureResult.incrementResults(incentiveProgramMeasureResultForMeasure, locationDenominatorCount, locationNumeratorCount);

                    #endregion
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
