/*
 * Computes the view, download and transmit measure from a container of patient data records and
 * writes the counts onto the providers, locations and patients of an entity collection. evaluate
 * first gathers location and provider ids, then filters the records into encounter,
 * view/download/transmit and API-access lists bounded by the reporting period, the requested
 * patients and those ids. One pass scores each top-level provider for Stage2_Modified and Stage3.
 * A second pass scores each provider within each location for ACI_Transition and ACI, and a third
 * scores each location as a whole for those two programs. Per-patient counts are summed upward
 * through IncentiveProgramMeasureResult.incrementResults.
 */
namespace normeto.libs.MU
{
    using normeto.libs.MU.Entity;
    using normeto.libs.MU.Result;
    using static DorsaNex;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Measure spec for the ViewDownloadAndTransmit measure type, reached through the shared
    /// instance from getMeasureSpec. All state it keeps is static and lazily built, and evaluate
    /// holds nothing between calls apart from what it writes onto the entity objects it is given.
    /// </summary>
    public class MeaningfulUseMeasureSpec_ViewDownloadTransmit4a : MeaningfulUseMeasureSpec
    {
        /// <summary>
        /// Set only after measureSpec has been assigned, so a true value always means there is an
        /// instance to return.
        /// </summary>
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Lock used only while the single instance is created.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// The one shared instance, null until the first getMeasureSpec call.
        /// </summary>
        private static MeaningfulUseMeasureSpec_ViewDownloadTransmit4a measureSpec = null;

        /// <summary>
        /// Double-checked lazy creation: the unlocked flag test lets later callers skip the lock,
        /// and the second test inside the lock stops two threads that both saw false from each
        /// making an instance. Every caller gets the same object.
        /// </summary>
        public static MeaningfulUseMeasureSpec getMeasureSpec()
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    // Re-tested under the lock because another thread may have finished creating
                    // the instance while this one waited.
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new MeaningfulUseMeasureSpec_ViewDownloadTransmit4a();
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec;
        }

        /// <summary>
        /// Same lazy pattern as the singleton, here guarding the list of supported programs.
        /// </summary>
        private static bool supportedIncentiveProgramList_isInit = false;
        private static readonly object supportedIncentiveProgramList_lockObj = new object();
        /// <summary>
        /// Built once and then shared, so every caller of getSupportedIncentiveProgramList receives
        /// this same list object.
        /// </summary>
        private static List<EnumTypes.IncentiveProgram> supportedIncentiveProgramList = null;

        /// <summary>
        /// Fixed measure type; evaluate reads its Value as the key for every init and result lookup
        /// on providers, locations and patients.
        /// </summary>
        public override EnumTypes.MeasureType? MeasureTypeProp
        {
            get { return EnumTypes.MeasureType.ViewDownloadAndTransmit; }
        }

        /// <summary>
        /// Returns the same list instance on every call, built under the lock on first use, so a
        /// change a caller makes to it is seen by every later caller.
        /// </summary>
        public override List<EnumTypes.IncentiveProgram> getSupportedIncentiveProgramList()
        {
            if (!supportedIncentiveProgramList_isInit)
            {
                lock (supportedIncentiveProgramList_lockObj)
                {
                    if (!supportedIncentiveProgramList_isInit)
                    {
                        // Stage2_Modified and Stage3 are scored by the first pass of evaluate;
                        // ACI_Transition and ACI are scored by the provider-in-location and
                        // location passes.
                        supportedIncentiveProgramList = new List<EnumTypes.IncentiveProgram>()
                        {
                            EnumTypes.IncentiveProgram.Stage2_Modified,
                            EnumTypes.IncentiveProgram.Stage3,
                            EnumTypes.IncentiveProgram.ACI_Transition,
                            EnumTypes.IncentiveProgram.ACI
                        };
                        supportedIncentiveProgramList_isInit = true;
                    }
                }
            }
            return supportedIncentiveProgramList;
        }

        /// <summary>
        /// The enum whose int values key the three sub-results that getPatientSubResultList builds
        /// and evaluate looks up.
        /// </summary>
        public override Type getPatientSubResultEnumType()
        {
            return typeof(PatientSubResultType);
        }

        /// <summary>
        /// Builds a fresh list of three sub-results, in enum order, on each call; incentiveProgram
        /// is not read, so every program gets the same shape. Each call makes new objects, so each
        /// program's patient result is initialised with sub-results of its own.
        /// </summary>
        public override List<PatientMeasureSubResult> getPatientSubResultList(EnumTypes.IncentiveProgram? incentiveProgram)
        {
            List<PatientMeasureSubResult> ret = new List<PatientMeasureSubResult>();

            PatientMeasureSubResult subResult = null;
            // Encounter-occurrence count, starting at 0 until evaluate stores the encounter window
            // number.
            subResult = new PatientMeasureSubResult((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod, PatientMeasureSubResult.ResultDataType.EncounterOcurrence, PatientMeasureSubResult.ResultValueType.Int, 0);
            ret.Add(subResult);
            // Yes/no flags start at false and are overwritten by evaluate for every patient it
            // scores.
            subResult = new PatientMeasureSubResult((int)PatientSubResultType.PatientOrAuthRepViewedDownloadOrTransmitInfoDuringReportingPeriod, PatientMeasureSubResult.ResultDataType.YesNo, PatientMeasureSubResult.ResultValueType.Bool, false);
            ret.Add(subResult);
            subResult = new PatientMeasureSubResult((int)PatientSubResultType.PatientOrAuthRepAccessedInfoThroughApiDuringReportingPeriod, PatientMeasureSubResult.ResultDataType.YesNo, PatientMeasureSubResult.ResultValueType.Bool, false);
            ret.Add(subResult);

            return ret;
        }

        /// <summary>
        /// Writes its results onto the Provider, Location and Patient objects inside entityColl
        /// rather than returning them. Whenever ThreadWrapper.cancelled reports true it returns at
        /// once, so results already incremented for earlier providers, locations or patients stay
        /// as they are. A null or empty patientIdList means no patient restriction.
        /// </summary>
        public override void evaluate<TPatientDataContainer>(EntityCollection entityColl, 
                                                                List<int> patientIdList, 
                                                                PatientDataContainerCollection<TPatientDataContainer> patientDataContColl, 
                                                                List<EnumTypes.IncentiveProgram> incentiveProgramList, 
                                                                ReportingPeriod reportingPeriod, 
                                                                normeto.opti.utilities.ThreadWrapper bwWrap, 
                                                                normeto.opti.utilities.NORMETOErrorTracker errorTracker)
        {
            // Cancellation is checked before any work and again before each costly step and each
            // loop iteration.
            if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

            // Distinct ids of the collection's locations; encounter and view/download/transmit
            // records must carry one of them to be kept.
            List<int> locidList = entityColl.locationList.Select(x => x.id).Distinct().ToList();

            // Stays null when no provider is found anywhere; the filters below then keep no
            // record, because their provider clause needs a non-empty empidList.
            List<int> empidList = null;
            if (entityColl.locationList.NotNullOrEmpty())
            {
                foreach (Location location in entityColl.locationList)
                {
                    if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                    // Locations without providers add nothing to the id list.
                    if (!location.providerList.NotNullOrEmpty()) { continue; }

                    // ValneVo.AddRange receives the list by ref, so the call can start from the
                    // null list declared above.
                    normeto.opti.utilities.ValneVo.AddRange(ref empidList, location.providerList.Select(x => x.id).Distinct().ToList());
                }
            }
            // Top-level providers are added as well, so a provider listed only outside any
            // location is still accepted by the filters.
            if (entityColl.providerList.NotNullOrEmpty()){ normeto.opti.utilities.ValneVo.AddRange(ref empidList, entityColl.providerList.Select(x => x.id).Distinct().ToList()); }
            // A provider listed under two locations and at top level gives ids [7, 7, 7], which
            // this reduces to [7].
            if (empidList.NotNullOrEmpty()) { empidList = empidList.Distinct().ToList(); }

            if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

            // All three lists stay null when the container is missing or holds no records; the
            // gates of both scoring passes then see nothing and skip.
            List<DataWrapper> encDataWrapList = null;
            List<DataWrapper> vdtDataWrapList = null;
            List<DataWrapper> apiDataWrapList = null;
            if (patientDataContColl != null && patientDataContColl.dataWrapList.NotNullOrEmpty())
            {
                // Keeps encounter records whose start date lies inside the reporting period, both
                // bounds inclusive. When a bound is set, a record without a start date is dropped;
                // when neither is set, dates are not checked. With a period of day 1 to day 90,
                // records starting on day 1 and day 90 are kept and one on day 91 is dropped. The
                // record must also carry a known location, a known provider and a patient id, and
                // that patient must be in patientIdList when the list has entries.
                encDataWrapList = patientDataContColl.dataWrapList.Where(d => (d.dataType.HasValue && d.dataType.Value.Equals(EnumTypes.DataType.Encounter) &&
                                                                                (!reportingPeriod.startDate.HasValue || (d.startDate.HasValue && reportingPeriod.startDate.HasValue && d.startDate.Value >= reportingPeriod.startDate.Value)) &&
                                                                                (!reportingPeriod.endDate.HasValue   || (d.startDate.HasValue   && reportingPeriod.endDate.HasValue   && d.startDate.Value <= reportingPeriod.endDate.Value)) &&
                                                                                (d.locid.HasValue && locidList.NotNullOrEmpty() && locidList.Any(l => l == d.locid.Value)) &&
                                                                                (d.empid.HasValue && empidList.NotNullOrEmpty() && empidList.Any(e => e == d.empid.Value)) &&
                                                                                d.acctid.HasValue &&
                                                                                (!patientIdList.NotNullOrEmpty() || patientIdList.Where(p => p == d.acctid.Value).Any())
                                                                            )).ToList();
                // No surviving encounters ends evaluate here, even when view/download/transmit or
                // API records survived, because every pass counts patients from encounters.
                if (!encDataWrapList.NotNullOrEmpty()) { return; }

                if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }
                
                // Same criteria as the encounter filter, applied to view/download/transmit
                // records.
                vdtDataWrapList = patientDataContColl.dataWrapList.Where(d => (d.dataType.HasValue && d.dataType.Value.Equals(EnumTypes.DataType.PatientOrAuthRep_VDT) &&
                                                                                (!reportingPeriod.startDate.HasValue || (d.startDate.HasValue && reportingPeriod.startDate.HasValue && d.startDate.Value >= reportingPeriod.startDate.Value)) &&
                                                                                (!reportingPeriod.endDate.HasValue   || (d.startDate.HasValue   && reportingPeriod.endDate.HasValue   && d.startDate.Value <= reportingPeriod.endDate.Value)) &&
                                                                                (d.locid.HasValue && locidList.NotNullOrEmpty() && locidList.Any(l => l == d.locid.Value)) &&
                                                                                (d.empid.HasValue && empidList.NotNullOrEmpty() && empidList.Any(e => e == d.empid.Value)) &&
                                                                                d.acctid.HasValue &&
                                                                                (!patientIdList.NotNullOrEmpty() || patientIdList.Where(p => p == d.acctid.Value).Any())
                                                                            )).ToList();

                if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                // Same criteria except that no location is required, so an API record at any
                // location, or one with no location id, counts when its provider and patient
                // match.
                apiDataWrapList = patientDataContColl.dataWrapList.Where(d => (d.dataType.HasValue && d.dataType.Value.Equals(EnumTypes.DataType.PatientOrAuthRep_AccessedAPI) &&
                                                                                (!reportingPeriod.startDate.HasValue || (d.startDate.HasValue && reportingPeriod.startDate.HasValue && d.startDate.Value >= reportingPeriod.startDate.Value)) &&
                                                                                (!reportingPeriod.endDate.HasValue   || (d.startDate.HasValue   && reportingPeriod.endDate.HasValue   && d.startDate.Value <= reportingPeriod.endDate.Value)) &&
                                                                                (d.empid.HasValue && empidList.NotNullOrEmpty() && empidList.Any(e => e == d.empid.Value)) &&
                                                                                d.acctid.HasValue &&
                                                                                (!patientIdList.NotNullOrEmpty() || patientIdList.Where(p => p == d.acctid.Value).Any())
                                                                            )).ToList();
            }

            // First pass, for Stage2_Modified and Stage3, over top-level providers only. Reaching
            // here with any non-empty list implies a non-empty encounter list, because of the
            // early return after the encounter filter.
            if (
                incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.Stage2_Modified || x == EnumTypes.IncentiveProgram.Stage3) &&
                entityColl.providerList.NotNullOrEmpty() && 
                (encDataWrapList.NotNullOrEmpty() || vdtDataWrapList.NotNullOrEmpty() || apiDataWrapList.NotNullOrEmpty())
               )
            {
                if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                // Patients are initialised with only these two programs, while each provider is
                // initialised with the full requested list.
                List<EnumTypes.IncentiveProgram> filteredIncentivePrograms = incentiveProgramList.Where(i => i == EnumTypes.IncentiveProgram.Stage2_Modified || i == EnumTypes.IncentiveProgram.Stage3).ToList();

                foreach (Provider provider in entityColl.providerList)
                {
                    if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                    // Runs for every provider before the encounter check, including providers that
                    // are skipped just below.
                    provider.init(MeasureTypeProp.Value, incentiveProgramList);

                    List<DataWrapper> providerEncDataWrapList = null;
                    if (encDataWrapList.NotNullOrEmpty())
                    {
                        providerEncDataWrapList = encDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                    }
                    // A provider with no encounters is skipped before its results are fetched, so
                    // this pass adds nothing to them.
                    if (!providerEncDataWrapList.NotNullOrEmpty()) { continue; }

                    List<DataWrapper> providerVdtDataWrapList = null;
                    if (vdtDataWrapList.NotNullOrEmpty())
                    {
                        providerVdtDataWrapList = vdtDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                    }

                    List<DataWrapper> providerApiDataWrapList = null;
                    if (apiDataWrapList.NotNullOrEmpty())
                    {
                        providerApiDataWrapList = apiDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                    }

                    // Both program results are fetched once per provider and incremented once
                    // after the patient loop with the summed counts.
                    IncentiveProgramMeasureResult providerMeasureResS2M = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
                    IncentiveProgramMeasureResult providerMeasureResS3 = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);

                    // Despite the S2M names, these sums are added to both the Stage2_Modified and
                    // the Stage3 provider results.
                    int providerDenominatorS2M = 0;
                    int providerNumeratorS2M = 0;

                    // One entry per distinct patient among this provider's encounters.
                    List<int> patientAcctidList = providerEncDataWrapList.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
                    if (patientAcctidList.NotNullOrEmpty())
                    {
                        foreach (int patientAcctid in patientAcctidList)
                        {
                            if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                            // Sorted by start date ascending; the window loop below depends on
                            // this order to treat the next entry as the end of the current window.
                            List<DataWrapper> sortedPatientEncDataWrapList = providerEncDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                            if (!sortedPatientEncDataWrapList.NotNullOrEmpty()) { continue; }

                            List<DataWrapper> sortedPatientVdtDataWrapList = null;
                            if (providerVdtDataWrapList.NotNullOrEmpty())
                            {
                                sortedPatientVdtDataWrapList = providerVdtDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                            }
                            List<DataWrapper> sortedPatientApiDataWrapList = null;
                            if (providerApiDataWrapList.NotNullOrEmpty())
                            {
                                sortedPatientApiDataWrapList = providerApiDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                            }

                            Patient patient = null;
                            // addPatient hands back the patient object through its out parameter;
                            // it is then initialised for the two stage programs before its results
                            // are read.
                            provider.addPatient(patientAcctid, out patient);
                            patient.init(MeasureTypeProp.Value, filteredIncentivePrograms);
                            PatientMeasureResult patientMeasureRes = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
                            
                            PatientIncentiveProgramMeasureResult patientMeasureResS2M = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
                            // Initialising with a fresh sub-result list comes before the lookups,
                            // so the three sub-results fetched by their enum keys are the ones
                            // this patient's result holds.
                            patientMeasureResS2M.init(EnumTypes.IncentiveProgram.Stage2_Modified, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage2_Modified));
                            PatientMeasureSubResult subResultS2M_1 = patientMeasureResS2M.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult subResultS2M_2 = patientMeasureResS2M.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepViewedDownloadOrTransmitInfoDuringReportingPeriod);
                            PatientMeasureSubResult subResultS2M_3 = patientMeasureResS2M.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepAccessedInfoThroughApiDuringReportingPeriod);

                            // Stage3 gets its own result and sub-results, filled below with the
                            // same values as Stage2_Modified.
                            PatientIncentiveProgramMeasureResult patientMeasureResS3 = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);
                            patientMeasureResS3.init(EnumTypes.IncentiveProgram.Stage3, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage3));
                            PatientMeasureSubResult subResultS3_1 = patientMeasureResS3.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult subResultS3_2 = patientMeasureResS3.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepViewedDownloadOrTransmitInfoDuringReportingPeriod);
                            PatientMeasureSubResult subResultS3_3 = patientMeasureResS3.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepAccessedInfoThroughApiDuringReportingPeriod);

                            // Will hold the index of the last encounter window that contains a
                            // view/download/transmit record, and separately one that contains an
                            // API record; both null means none matched.
                            int? encDataWrapInd_VDT = null;
                            int? encDataWrapInd_API = null;

                            // Skipped when this provider has no view/download/transmit and no API
                            // record for the patient, leaving both indexes null and the occurrence
                            // count at 0.
                            if (sortedPatientEncDataWrapList.NotNullOrEmpty() && (sortedPatientVdtDataWrapList.NotNullOrEmpty() || sortedPatientApiDataWrapList.NotNullOrEmpty()))
                            {
                                for (int i = 0; i < sortedPatientEncDataWrapList.Count(); i++)
                                {
                                    if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                                    // The current encounter opens a window that ends just before
                                    // the next encounter's start date; the last encounter's window
                                    // has no end.
                                    DataWrapper encDataWrap_curr = sortedPatientEncDataWrapList.ElementAt(i);
                                    DataWrapper encDataWrap_next = null;
                                    if ((i + 1) < sortedPatientEncDataWrapList.Count()) { encDataWrap_next = sortedPatientEncDataWrapList.ElementAt(i + 1); }

                                    List<DataWrapper> sortedPatientVdtDataWrapList_forEnc = null;
                                    if (sortedPatientVdtDataWrapList.NotNullOrEmpty())
                                    {
                                        // A record falls in window i when it starts on or after
                                        // encounter i and before encounter i+1; window 0 also
                                        // takes records that start before the first encounter, so
                                        // every dated record lands in exactly one window.
                                        sortedPatientVdtDataWrapList_forEnc = sortedPatientVdtDataWrapList.Where(d => 
                                                                                            d.startDate.HasValue && ((d.startDate.Value >= encDataWrap_curr.startDate.Value && (encDataWrap_next == null || d.startDate.Value < encDataWrap_next.startDate.Value)) || (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value)) 
                                                                                        ).OrderBy(d => d.startDate).ToList();
                                    }

                                    List<DataWrapper> sortedPatientApiDataWrapList_forEnc = null;
                                    if (sortedPatientApiDataWrapList.NotNullOrEmpty())
                                    {
                                        sortedPatientApiDataWrapList_forEnc = sortedPatientApiDataWrapList.Where(d => 
                                                                                            d.startDate.HasValue && ((d.startDate.Value >= encDataWrap_curr.startDate.Value && (encDataWrap_next == null || d.startDate.Value < encDataWrap_next.startDate.Value)) || (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value)) 
                                                                                        ).OrderBy(d => d.startDate).ToList();
                                    }

                                    // A window with no records leaves the earlier indexes
                                    // untouched, so after the loop each index holds the last
                                    // matching window rather than the first.
                                    if (!sortedPatientVdtDataWrapList_forEnc.NotNullOrEmpty() && !sortedPatientApiDataWrapList_forEnc.NotNullOrEmpty()) { continue; }

                                    // Set independently, so one window may set both indexes.
                                    if (sortedPatientVdtDataWrapList_forEnc.NotNullOrEmpty()) { encDataWrapInd_VDT = i; }
                                    if (sortedPatientApiDataWrapList_forEnc.NotNullOrEmpty()) { encDataWrapInd_API = i; }
                                }
                            }
                            // Encounters on days 1, 5 and 10 with view records on days 0 and 6:
                            // window 0 takes day 0, window 1 takes day 6, window 2 takes none, so
                            // the view index ends at 1 and the count is 2. The view index wins
                            // over the API index even when the API index is higher.
                            int numberOfEncOccurrences = 0;
                            if (encDataWrapInd_VDT.HasValue) { numberOfEncOccurrences = (encDataWrapInd_VDT.Value + 1); }
                            else if (encDataWrapInd_API.HasValue) { numberOfEncOccurrences = (encDataWrapInd_API.Value + 1); }

                            // These flags test the patient's whole record lists for this provider,
                            // not the windows, so they hold even for a record that matched no
                            // window because it had no start date.
                            bool subResultIsViewed = sortedPatientVdtDataWrapList.NotNullOrEmpty();
                            bool subResultAccessAPI = sortedPatientApiDataWrapList.NotNullOrEmpty();
                            
                            // Identical values go to both programs' sub-results.
                            subResultS2M_1.intValue = numberOfEncOccurrences;
                            subResultS2M_2.boolValue = subResultIsViewed;
                            subResultS2M_3.boolValue = subResultAccessAPI;
                            subResultS3_1.intValue = numberOfEncOccurrences;
                            subResultS3_2.boolValue = subResultIsViewed;
                            subResultS3_3.boolValue = subResultAccessAPI;

                            // The denominator gains 1 when the patient has a
                            // view/download/transmit or API record; the numerator gains 1 when the
                            // patient has encounters, which is every patient reaching this line
                            // because of the skip on empty encounter lists above.
                            int providerDenominator_forPatient = 0;
                            if ((subResultIsViewed || subResultAccessAPI)) { providerDenominator_forPatient++; }
                            int providerNumerator_forPatient = 0;
                            if (sortedPatientEncDataWrapList.NotNullOrEmpty()) { providerNumerator_forPatient++; }

                            // Patient-level results receive this patient's 0-or-1 counts for each
                            // of the two programs.
                            IncentiveProgramMeasureResult.incrementResults(patientMeasureResS2M, providerDenominator_forPatient, providerNumerator_forPatient);
                            IncentiveProgramMeasureResult.incrementResults(patientMeasureResS3, providerDenominator_forPatient, providerNumerator_forPatient);

                            // Running totals for the provider, added to its results once all
                            // patients are done.
                            providerDenominatorS2M += providerDenominator_forPatient;
                            providerNumeratorS2M += providerNumerator_forPatient;
                        }

                        // Three patients of whom two have a view/download/transmit or API record
                        // give a denominator of 2 and a numerator of 3, added to both the
                        // Stage2_Modified and the Stage3 provider results.
                        IncentiveProgramMeasureResult.incrementResults(providerMeasureResS2M, providerDenominatorS2M, providerNumeratorS2M);
                        IncentiveProgramMeasureResult.incrementResults(providerMeasureResS3, providerDenominatorS2M, providerNumeratorS2M);
                    }
                }
            }

            // Gate for the ACI passes: ACI_Transition or ACI requested, locations present and
            // encounters surviving. It covers both the provider-in-location loop and the location
            // loop that follows it.
            if (
                incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.ACI_Transition || x == EnumTypes.IncentiveProgram.ACI) &&
                entityColl.locationList.NotNullOrEmpty() && 
                encDataWrapList.NotNullOrEmpty()
               )
            {
                if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                // Patients and locations are initialised with only the two ACI programs.
                List <EnumTypes.IncentiveProgram> filteredIncentivePrograms = incentiveProgramList.Where(i => i == EnumTypes.IncentiveProgram.ACI_Transition || i == EnumTypes.IncentiveProgram.ACI).ToList();

                foreach (Location location in entityColl.locationList)
                {
                    if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                    // Location init runs before the provider check, so locations without providers
                    // are still initialised.
                    location.init(MeasureTypeProp.Value, filteredIncentivePrograms);

                    if (!location.providerList.NotNullOrEmpty()) { continue; }
                    location.init(MeasureTypeProp.Value, filteredIncentivePrograms);
                    if (!location.providerList.NotNullOrEmpty()) { continue; }

                    // Encounters at this location from any provider; a location without any is
                    // skipped.
                    List<DataWrapper> locationEncDataWrapList = encDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList();
                    if (!locationEncDataWrapList.NotNullOrEmpty()) { continue; }

                    List<DataWrapper> locationVdtDataWrapList = null;
                    if (vdtDataWrapList.NotNullOrEmpty())
                    {
                        locationVdtDataWrapList = vdtDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList();
                    }

                    List<DataWrapper> locationApiDataWrapList = null;
                    if (apiDataWrapList.NotNullOrEmpty())
                    {
                        // Copy of every API record with no location filter, matching the API
                        // filter above, which ignores location.
                        locationApiDataWrapList = apiDataWrapList.Select(d => d).ToList();
                    }

                    // The location results fetched here are not incremented in this loop; location
                    // totals come from the location loop further down.
                    IncentiveProgramMeasureResult locationMeasureResACI_T = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                    IncentiveProgramMeasureResult locationMeasureResACI = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                    // Providers come from the location's own list, not from the top-level provider
                    // list used by the first pass.
                    foreach (Provider provider in location.providerList)
                    {
                        if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                        // Initialised with the full requested program list, as in the first pass.
                        provider.init(MeasureTypeProp.Value, incentiveProgramList);

                        // Only this provider's encounters at this location; none skips the
                        // provider.
                        List<DataWrapper> providerEncDataWrapList = locationEncDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                        if (!providerEncDataWrapList.NotNullOrEmpty()) { continue; }

                        // View/download/transmit records for this provider at this location; these
                        // bound the encounter windows.
                        List<DataWrapper> providerLocationVdtDataWrapList = null;
                        if (locationVdtDataWrapList.NotNullOrEmpty())
                        {
                            providerLocationVdtDataWrapList = locationVdtDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                        }

                        // View/download/transmit records for this provider at any location; these
                        // set the viewed flag.
                        List<DataWrapper> providerVdtDataWrapList = null;
                        if (vdtDataWrapList.NotNullOrEmpty())
                        {
                            providerVdtDataWrapList = vdtDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                        }

                        // Because the location API list holds every API record, this list and the
                        // provider API list below hold the same records.
                        List<DataWrapper> providerLocationApiDataWrapList = null;
                        if (locationApiDataWrapList.NotNullOrEmpty())
                        {
                            providerLocationApiDataWrapList = locationApiDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                        }

                        List<DataWrapper> providerApiDataWrapList = null;
                        if (apiDataWrapList.NotNullOrEmpty())
                        {
                            providerApiDataWrapList = apiDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                        }

                        IncentiveProgramMeasureResult providerMeasureResACI_T = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                        IncentiveProgramMeasureResult providerMeasureResACI = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                        // Per-provider sums for this location, added to both ACI program results
                        // of the provider.
                        int providerDenominatorACI_T = 0;
                        int providerNumeratorACI_T = 0;

                        // Distinct patients among this provider's encounters at this location.
                        List<int> patientAcctidList = providerEncDataWrapList.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
                        if (patientAcctidList.NotNullOrEmpty())
                        {
                            foreach (int patientAcctid in patientAcctidList)
                            {
                                if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                                // Sorted by start date ascending so the next entry closes the
                                // current window.
                                List<DataWrapper> sortedPatientEncDataWrapList = providerEncDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                                if (!sortedPatientEncDataWrapList.NotNullOrEmpty()) { continue; }

                                // Location-bound view/download/transmit records for this patient,
                                // used only to place records into windows.
                                List<DataWrapper> sortedPatientLocationVdtDataWrapList = null;
                                if (providerLocationVdtDataWrapList.NotNullOrEmpty())
                                {
                                    sortedPatientLocationVdtDataWrapList = providerLocationVdtDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                                }

                                // This patient's view/download/transmit records with this provider
                                // at any location, used only for the flag.
                                List<DataWrapper> sortedPatientVdtDataWrapList = null;
                                if (providerVdtDataWrapList.NotNullOrEmpty())
                                {
                                    sortedPatientVdtDataWrapList = providerVdtDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                                }

                                // API records for this patient and provider, used for the windows.
                                List<DataWrapper> sortedPatientLocationApiDataWrapList = null;
                                if (providerLocationApiDataWrapList.NotNullOrEmpty())
                                {
                                    sortedPatientLocationApiDataWrapList = providerLocationApiDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                                }

                                // Same records as the list above, used here for the flag.
                                List<DataWrapper> sortedPatientApiDataWrapList = null;
                                if (providerApiDataWrapList.NotNullOrEmpty())
                                {
                                    sortedPatientApiDataWrapList = providerApiDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                                }

                                Patient patient = null;
                                // Patients are added to the provider here, and initialised with
                                // only the ACI programs.
                                provider.addPatient(patientAcctid, out patient);
                                patient.init(MeasureTypeProp.Value, filteredIncentivePrograms);
                                PatientMeasureResult patientMeasureRes = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);

                                // Each ACI program result is initialised with its own fresh
                                // sub-results before they are looked up by key.
                                PatientIncentiveProgramMeasureResult patientMeasureResACI_T = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                                patientMeasureResACI_T.init(EnumTypes.IncentiveProgram.ACI_Transition, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition));
                                PatientMeasureSubResult subResultACI_T_1 = patientMeasureResACI_T.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                                PatientMeasureSubResult subResultACI_T_2 = patientMeasureResACI_T.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepViewedDownloadOrTransmitInfoDuringReportingPeriod);
                                PatientMeasureSubResult subResultACI_T_3 = patientMeasureResACI_T.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepAccessedInfoThroughApiDuringReportingPeriod);

                                PatientIncentiveProgramMeasureResult patientMeasureResACI = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                                patientMeasureResACI.init(EnumTypes.IncentiveProgram.ACI, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));
                                PatientMeasureSubResult subResultACI_1 = patientMeasureResACI.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                                PatientMeasureSubResult subResultACI_2 = patientMeasureResACI.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepViewedDownloadOrTransmitInfoDuringReportingPeriod);
                                PatientMeasureSubResult subResultACI_3 = patientMeasureResACI.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepAccessedInfoThroughApiDuringReportingPeriod);

                                // Index of the last window holding a matching record; null means
                                // none did.
                                int? encDataWrapInd_VDT = null;
                                int? encDataWrapInd_API = null;

                                // Unlike the first pass this loop has no outer check, so it runs
                                // for every encounter; with no location-bound records every
                                // iteration continues and both indexes stay null.
                                for (int i = 0; i < sortedPatientEncDataWrapList.Count(); i++)
                                {
                                    if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                                    DataWrapper encDataWrap_curr = sortedPatientEncDataWrapList.ElementAt(i);
                                    DataWrapper encDataWrap_next = null;
                                    if ((i + 1) < sortedPatientEncDataWrapList.Count()) { encDataWrap_next = sortedPatientEncDataWrapList.ElementAt(i + 1); }

                                    List<DataWrapper> sortedPatientVdtDataWrapList_forEnc = null;
                                    if (sortedPatientLocationVdtDataWrapList.NotNullOrEmpty())
                                    {
                                        // Same window rule as the first pass: start on or after
                                        // encounter i and before encounter i+1, with window 0 also
                                        // taking earlier records.
                                        sortedPatientVdtDataWrapList_forEnc = sortedPatientLocationVdtDataWrapList.Where(d =>
                                                                                            d.startDate.HasValue && ((d.startDate.Value >= encDataWrap_curr.startDate.Value && (encDataWrap_next == null || d.startDate.Value < encDataWrap_next.startDate.Value)) || (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value))
                                                                                        ).OrderBy(d => d.startDate).ToList();
                                    }

                                    List<DataWrapper> sortedPatientApiDataWrapList_forEnc = null;
                                    if (sortedPatientLocationApiDataWrapList.NotNullOrEmpty())
                                    {
                                        sortedPatientApiDataWrapList_forEnc = sortedPatientLocationApiDataWrapList.Where(d =>
                                                                                            d.startDate.HasValue && ((d.startDate.Value >= encDataWrap_curr.startDate.Value && (encDataWrap_next == null || d.startDate.Value < encDataWrap_next.startDate.Value)) || (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value))
                                                                                        ).OrderBy(d => d.startDate).ToList();
                                    }

                                    // Windows without records keep the earlier indexes, so each
                                    // ends as the last matching window.
                                    if (!sortedPatientVdtDataWrapList_forEnc.NotNullOrEmpty() && !sortedPatientApiDataWrapList_forEnc.NotNullOrEmpty()) { continue; }

                                    if (sortedPatientVdtDataWrapList_forEnc.NotNullOrEmpty()) { encDataWrapInd_VDT = i; }
                                    if (sortedPatientApiDataWrapList_forEnc.NotNullOrEmpty()) { encDataWrapInd_API = i; }
                                }
                                // The view index is preferred; the API index is used only when no
                                // view/download/transmit record fell into any window.
                                int numberOfEncOccurrences = 0;
                                if (encDataWrapInd_VDT.HasValue) { numberOfEncOccurrences = (encDataWrapInd_VDT.Value + 1); }
                                else if (encDataWrapInd_API.HasValue) { numberOfEncOccurrences = (encDataWrapInd_API.Value + 1); }

                                // These flags span every location of the provider, so a patient
                                // can end with an occurrence count of 0 and still have the viewed
                                // flag set by a record made at another location.
                                bool subResultIsViewed = sortedPatientVdtDataWrapList.NotNullOrEmpty();
                                bool subResultAccessAPI = sortedPatientApiDataWrapList.NotNullOrEmpty();

                                // Both ACI programs get identical sub-result values.
                                subResultACI_T_1.intValue = numberOfEncOccurrences;
                                subResultACI_T_2.boolValue = subResultIsViewed;
                                subResultACI_T_3.boolValue = subResultAccessAPI;
                                subResultACI_1.intValue = numberOfEncOccurrences;
                                subResultACI_2.boolValue = subResultIsViewed;
                                subResultACI_3.boolValue = subResultAccessAPI;

                                // Denominator 1 when either flag holds; numerator 1 for every
                                // patient reaching here, since patients without encounters were
                                // skipped.
                                int providerDenominator_forPatient = 0;
                                if ((subResultIsViewed || subResultAccessAPI)) { providerDenominator_forPatient++; }
                                int providerNumerator_forPatient = 0;
                                if (sortedPatientEncDataWrapList.NotNullOrEmpty()) { providerNumerator_forPatient++; }

                                // Patient results for both ACI programs get this patient's counts.
                                IncentiveProgramMeasureResult.incrementResults(patientMeasureResACI_T, providerDenominator_forPatient, providerNumerator_forPatient);
                                IncentiveProgramMeasureResult.incrementResults(patientMeasureResACI, providerDenominator_forPatient, providerNumerator_forPatient);

                                // Despite the ACI_T names, these sums go to both ACI program
                                // results of the provider.
                                providerDenominatorACI_T += providerDenominator_forPatient;
                                providerNumeratorACI_T += providerNumerator_forPatient;
                            }

                            // Added once per provider per location, so a provider listed under two
                            // locations is incremented once for each.
                            IncentiveProgramMeasureResult.incrementResults(providerMeasureResACI_T, providerDenominatorACI_T, providerNumeratorACI_T);
                            IncentiveProgramMeasureResult.incrementResults(providerMeasureResACI, providerDenominatorACI_T, providerNumeratorACI_T);
                        }
                    }
                }

                // Location pass: scores each location as a whole, counting its patients across all
                // of its providers and adding patients to the location instead of to providers.
                foreach (Location location in entityColl.locationList)
                {
                    if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                    // Same location init and provider check as the loop above; a location without
                    // providers is skipped and gets no totals.
                    location.init(MeasureTypeProp.Value, filteredIncentivePrograms);

                    if (!location.providerList.NotNullOrEmpty()) { continue; }
                    location.init(MeasureTypeProp.Value, filteredIncentivePrograms);
                    if (!location.providerList.NotNullOrEmpty()) 
                    { 
                        continue; 
                    }

                    // Encounters at this location from any of its providers; none skips the
                    // location.
                    List<DataWrapper> locationEncDataWrapList = encDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList();
                    if (!locationEncDataWrapList.NotNullOrEmpty()) { continue; }

                    List<DataWrapper> locationVdtDataWrapList = null;
                    if (vdtDataWrapList.NotNullOrEmpty())
                    {
                        // View/download/transmit records at this location, used for the encounter
                        // windows.
                        locationVdtDataWrapList = vdtDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList();
                    }

                    List<DataWrapper> locationApiDataWrapList = null;
                    if (apiDataWrapList.NotNullOrEmpty())
                    {
                        // Every API record again, with no location or provider filter.
                        locationApiDataWrapList = apiDataWrapList.Select(d => d).ToList();
                    }

                    // Despite the provider names, these are the location's own results for the two
                    // ACI programs.
                    IncentiveProgramMeasureResult providerMeasureResACI_T = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                    IncentiveProgramMeasureResult providerMeasureResACI = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                    // Location-wide sums added to the location results after the patient loop.
                    int locationDenominatorACI_T = 0;
                    int locationNumeratorACI_T = 0;

                    // Distinct patients seen at this location by any provider.
                    List<int> patientAcctidList = locationEncDataWrapList.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
                    if (patientAcctidList.NotNullOrEmpty())
                    {
                        foreach (int patientAcctid in patientAcctidList)
                        {
                            if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                            // All of the patient's encounters at this location, sorted by start
                            // date for the window rule.
                            List<DataWrapper> sortedPatientEncDataWrapList = locationEncDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                            if (!sortedPatientEncDataWrapList.NotNullOrEmpty()) { continue; }

                            List<DataWrapper> sortedPatientVdtDataWrapList = null;
                            if (locationVdtDataWrapList.NotNullOrEmpty())
                            {
                                // Location-bound view/download/transmit records for the patient,
                                // any provider, used for the windows.
                                sortedPatientVdtDataWrapList = locationVdtDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                            }

                            List<DataWrapper> sortedPatientAllVdtDataWrapList = null;
                            if (vdtDataWrapList.NotNullOrEmpty())
                            {
                                // The patient's view/download/transmit records from any location
                                // and any provider, used for the flag.
                                sortedPatientAllVdtDataWrapList = vdtDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                            }

                            List<DataWrapper> sortedPatientApiDataWrapList = null;
                            if (locationApiDataWrapList.NotNullOrEmpty())
                            {
                                // API records for the patient from any location or provider, since
                                // the location API list was not filtered.
                                sortedPatientApiDataWrapList = locationApiDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                            }

                            List<DataWrapper> sortedPatientAllApiDataWrapList = null;
                            if (apiDataWrapList.NotNullOrEmpty())
                            {
                                // Same records as the list above, used for the flag.
                                sortedPatientAllApiDataWrapList = apiDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
                            }

                            Patient patient = null;
                            // The patient is attached to the location here, not to a provider.
                            location.addPatient(patientAcctid, out patient);
                            patient.init(MeasureTypeProp.Value, filteredIncentivePrograms);
                            PatientMeasureResult patientMeasureRes = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);

                            // Both ACI program results are initialised with fresh sub-results
                            // before lookup, as in the provider passes.
                            PatientIncentiveProgramMeasureResult patientMeasureResACI_T = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                            patientMeasureResACI_T.init(EnumTypes.IncentiveProgram.ACI_Transition, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition));
                            PatientMeasureSubResult subResultACI_T_1 = patientMeasureResACI_T.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult subResultACI_T_2 = patientMeasureResACI_T.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepViewedDownloadOrTransmitInfoDuringReportingPeriod);
                            PatientMeasureSubResult subResultACI_T_3 = patientMeasureResACI_T.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepAccessedInfoThroughApiDuringReportingPeriod);

                            PatientIncentiveProgramMeasureResult patientMeasureResACI = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                            patientMeasureResACI.init(EnumTypes.IncentiveProgram.ACI, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));
                            PatientMeasureSubResult subResultACI_1 = patientMeasureResACI.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult subResultACI_2 = patientMeasureResACI.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepViewedDownloadOrTransmitInfoDuringReportingPeriod);
                            PatientMeasureSubResult subResultACI_3 = patientMeasureResACI.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepAccessedInfoThroughApiDuringReportingPeriod);
                            
                            // Index of the last window holding a matching record; null means none
                            // did.
                            int? encDataWrapInd_VDT = null;
                            int? encDataWrapInd_API = null;

                            // Skipped when the patient has no location-bound
                            // view/download/transmit record and no API record, leaving the count
                            // at 0.
                            if (sortedPatientEncDataWrapList.NotNullOrEmpty() && (sortedPatientVdtDataWrapList.NotNullOrEmpty() || sortedPatientApiDataWrapList.NotNullOrEmpty()))
                            {
                                for (int i = 0; i < sortedPatientEncDataWrapList.Count(); i++)
                                {
                                    if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) { return; }

                                    DataWrapper encDataWrap_curr = sortedPatientEncDataWrapList.ElementAt(i);
                                    DataWrapper encDataWrap_next = null;
                                    if ((i + 1) < sortedPatientEncDataWrapList.Count()) { encDataWrap_next = sortedPatientEncDataWrapList.ElementAt(i + 1); }

                                    List<DataWrapper> sortedPatientVdtDataWrapList_forEnc = null;
                                    if (sortedPatientVdtDataWrapList.NotNullOrEmpty())
                                    {
                                        // Same window rule as the other passes: on or after
                                        // encounter i and before encounter i+1, with window 0 also
                                        // taking earlier records.
                                        sortedPatientVdtDataWrapList_forEnc = sortedPatientVdtDataWrapList.Where(d =>
                                                                                            d.startDate.HasValue && ((d.startDate.Value >= encDataWrap_curr.startDate.Value && (encDataWrap_next == null || d.startDate.Value < encDataWrap_next.startDate.Value)) || (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value))
                                                                                        ).OrderBy(d => d.startDate).ToList();
                                    }

                                    List<DataWrapper> sortedPatientApiDataWrapList_forEnc = null;
                                    if (sortedPatientApiDataWrapList.NotNullOrEmpty())
                                    {
                                        sortedPatientApiDataWrapList_forEnc = sortedPatientApiDataWrapList.Where(d =>
                                                                                            d.startDate.HasValue && ((d.startDate.Value >= encDataWrap_curr.startDate.Value && (encDataWrap_next == null || d.startDate.Value < encDataWrap_next.startDate.Value)) || (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value))
                                                                                        ).OrderBy(d => d.startDate).ToList();
                                    }

                                    // Empty windows keep the earlier indexes, so each ends as the
                                    // last matching window.
                                    if (!sortedPatientVdtDataWrapList_forEnc.NotNullOrEmpty() && !sortedPatientApiDataWrapList_forEnc.NotNullOrEmpty()) { continue; }

                                    if (sortedPatientVdtDataWrapList_forEnc.NotNullOrEmpty()) { encDataWrapInd_VDT = i; }
                                    if (sortedPatientApiDataWrapList_forEnc.NotNullOrEmpty()) { encDataWrapInd_API = i; }
                                }
                            }
                            // The view index is preferred over the API index, giving the window
                            // number counted from 1.
                            int numberOfEncOccurrences = 0;
                            if (encDataWrapInd_VDT.HasValue) { numberOfEncOccurrences = (encDataWrapInd_VDT.Value + 1); }
                            else if (encDataWrapInd_API.HasValue) { numberOfEncOccurrences = (encDataWrapInd_API.Value + 1); }

                            // The widest scope of the three passes: a record at any location and
                            // for any provider sets these flags.
                            bool subResultIsViewed = sortedPatientAllVdtDataWrapList.NotNullOrEmpty();
                            bool subResultAccessAPI = sortedPatientAllApiDataWrapList.NotNullOrEmpty();

                            // Both ACI programs get identical sub-result values.
                            subResultACI_T_1.intValue = numberOfEncOccurrences;
                            subResultACI_T_2.boolValue = subResultIsViewed;
                            subResultACI_T_3.boolValue = subResultAccessAPI;
                            subResultACI_1.intValue = numberOfEncOccurrences;
                            subResultACI_2.boolValue = subResultIsViewed;
                            subResultACI_3.boolValue = subResultAccessAPI;

                            // Denominator 1 when either flag holds; numerator 1 for every patient
                            // reaching here, since those without encounters were skipped.
                            int locationDenominator_forPatient = 0;
                            if ((subResultIsViewed || subResultAccessAPI)) { locationDenominator_forPatient++; }
                            int locationNumerator_forPatient = 0;
                            if (sortedPatientEncDataWrapList.NotNullOrEmpty()) { locationNumerator_forPatient++; }

                            // Patient results for both programs get this patient's counts.
                            IncentiveProgramMeasureResult.incrementResults(patientMeasureResACI_T, locationDenominator_forPatient, locationNumerator_forPatient);
                            IncentiveProgramMeasureResult.incrementResults(patientMeasureResACI, locationDenominator_forPatient, locationNumerator_forPatient);

                            // Running location totals across all patients of the location.
                            locationDenominatorACI_T += locationDenominator_forPatient;
                            locationNumeratorACI_T += locationNumerator_forPatient;
                        }
                    }

                    // Runs for every location that reached the patient loop, adding the same
                    // totals to both ACI location results.
                    IncentiveProgramMeasureResult.incrementResults(providerMeasureResACI_T, locationDenominatorACI_T, locationNumeratorACI_T);
                    IncentiveProgramMeasureResult.incrementResults(providerMeasureResACI, locationDenominatorACI_T, locationNumeratorACI_T);
                }
            }

        }

        /// <summary>
        /// Keys for the three per-patient sub-results; the same int casts both build the
        /// sub-results and look them up, so each value must stay distinct and match between the
        /// two.
        /// </summary>
        public enum PatientSubResultType
        {
            /// <summary>
            /// Keys the integer count of the encounter window holding the last matching record.
            /// </summary>
            PatientSeenDuringOrOutsideReportingPeriod = 0,
            /// <summary>
            /// Keys the flag for any view/download/transmit record by the patient.
            /// </summary>
            PatientOrAuthRepViewedDownloadOrTransmitInfoDuringReportingPeriod = 1,
            /// <summary>
            /// Keys the flag for any API-access record by the patient.
            /// </summary>
            PatientOrAuthRepAccessedInfoThroughApiDuringReportingPeriod = 2
        }

    }
}
