/*
 * Scores a transitions-of-care measure from encounter and summary-of-care-record data wrappers.
 * The denominator adds each in-period encounter's transferred-or-referred-out count. The numerator
 * adds receipt-confirmed summary records that fall in a date window after each encounter, capped
 * at that encounter's count. evaluate first narrows the data to the collection's locations,
 * providers and patients and to the reporting period, then runs up to three passes: per provider
 * for Stage2_Modified and Stage3, per provider within each location, and per location for
 * ACI_Transition and ACI. The spec instance and its program list are lazily created statics shared
 * by all callers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DorsaNex;

namespace normeto.libs.MU
{
    /// <summary>
    /// Holds no instance fields; evaluate writes every result into the location, provider and
    /// patient objects passed to it, so one shared instance from getMeasureSpec serves all calls.
    /// </summary>
    public class MeaningfulUseMeasureSpec_TransitionsOfCare : MeaningfulUseMeasureSpec
    {
        /// <summary>
        /// Checked by getMeasureSpec once without the lock and again inside it, and set only after
        /// measureSpec has been assigned.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// The single shared instance; it stays null until the first getMeasureSpec call.
        /// </summary>
        private static MeaningfulUseMeasureSpec_TransitionsOfCare measureSpec = null;
        /// <summary>
        /// Integer keys of the three per-patient yes/no sub-results. getPatientSubResultList
        /// creates the entries under these values and evaluate looks them up through
        /// getSubResultForDataType by casting back to int, so both sides must use the same numbers.
        /// </summary>
        public enum PatientSubResultType
        {
            /// <summary>
            /// Set true for every patient that evaluate visits, because a patient is only visited
            /// after having at least one qualifying encounter in the period.
            /// </summary>
            TransitionOfCareOrReferralWithinTheReportingPeriod = 0,
            /// <summary>
            /// Set when any of the patient's encounter windows holds a summary-of-care record,
            /// whether or not its receipt was confirmed.
            /// </summary>
            SummaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod,
            /// <summary>
            /// Set when any window holds a record whose receiptConfirmed is true, which is exactly
            /// when the patient adds to the numerator.
            /// </summary>
            ReceiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod
        }

        /// <summary>
        /// Returns the lazily created shared instance. The first caller takes the lock, checks the
        /// flag again, builds and stores the object, and only then sets the flag; later calls see
        /// the flag and return the stored instance without locking.
        /// </summary>
        public static MeaningfulUseMeasureSpec getMeasureSpec()
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    // Second check inside the lock: a thread that waited while another thread
                    // built the instance finds the flag set and does not build a second one.
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new MeaningfulUseMeasureSpec_TransitionsOfCare();
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec;
        }

        /// <summary>
        /// Always TransitionsOfCare, so evaluate takes .Value without a null check and uses it as
        /// the key for every init call and result lookup.
        /// </summary>
        public override EnumTypes.MeasureType? MeasureTypeProp
        {
            get { return EnumTypes.MeasureType.TransitionsOfCare; }
        }

        /// <summary>
        /// Guards the cached program list with the same check, lock and recheck pattern used for
        /// the spec instance.
        /// </summary>
        private static bool supportedIncentiveProgramList_isInit = false;
        private static readonly object supportedIncentiveProgramList_lockObj = new object();
        private static List<EnumTypes.IncentiveProgram> supportedIncentiveProgramList = null;
        /// <summary>
        /// Returns one cached list of the four programs this spec handles. Every caller receives
        /// the same List object, so changing it changes the answer for all later callers. evaluate
        /// reacts only to these four values, taken as a Stage pair and an ACI pair.
        /// </summary>
        public override List<EnumTypes.IncentiveProgram> getSupportedIncentiveProgramList()
        {
            if (!supportedIncentiveProgramList_isInit)
            {
                lock (supportedIncentiveProgramList_lockObj)
                {
                    if (!supportedIncentiveProgramList_isInit)
                    {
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
        /// Exposes PatientSubResultType as the enum whose int values key the per-patient
        /// sub-results built by getPatientSubResultList.
        /// </summary>
        public override Type getPatientSubResultEnumType()
        {
            return typeof(PatientSubResultType);
        }
        /// <summary>
        /// Builds a new list on each call with three yes/no Bool sub-results, one per
        /// PatientSubResultType value, each starting at false. The entries are identical for every
        /// program value. evaluate calls this once per patient and program and passes each patient
        /// program result its own list through init.
        /// </summary>
        public override List<Result.PatientMeasureSubResult> getPatientSubResultList(EnumTypes.IncentiveProgram? incentiveProgram)
        {
            List<Result.PatientMeasureSubResult> patientSubResultList = new List<Result.PatientMeasureSubResult>();
            Result.PatientMeasureSubResult subResult = null;

            subResult = new Result.PatientMeasureSubResult(
                (int)PatientSubResultType.TransitionOfCareOrReferralWithinTheReportingPeriod,
                Result.PatientMeasureSubResult.ResultDataType.YesNo, Result.PatientMeasureSubResult.ResultValueType.Bool, false);
            patientSubResultList.Add(subResult);

            subResult = new Result.PatientMeasureSubResult(
                (int)PatientSubResultType.SummaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod,
                Result.PatientMeasureSubResult.ResultDataType.YesNo, Result.PatientMeasureSubResult.ResultValueType.Bool, false);
            patientSubResultList.Add(subResult);

            subResult = new Result.PatientMeasureSubResult(
                (int)PatientSubResultType.ReceiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod,
                Result.PatientMeasureSubResult.ResultDataType.YesNo, Result.PatientMeasureSubResult.ResultValueType.Bool, false);
            patientSubResultList.Add(subResult);

            return patientSubResultList;
        }

        /// <summary>
        /// Filters the container's data wrappers into qualifying encounters and summary-of-care
        /// records, then runs the passes that the requested programs and entity lists allow. Totals
        /// go through incrementResults into result objects fetched from the entities. Every loop
        /// level checks bwWrap and returns at once on cancellation, so counts already added stay in
        /// place.
        /// </summary>
        public override void evaluate<TPatientDataContainer>(Entity.EntityCollection entityColl, List<int> patientIdList, PatientDataContainerCollection<TPatientDataContainer> patientDataContColl, List<EnumTypes.IncentiveProgram> incentiveProgramList,
            ReportingPeriod reportingPeriod, opti.utilities.ThreadWrapper bwWrap, opti.utilities.NORMETOErrorTracker errorTracker)
        {
            if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;

            // Location ids from the collection; an encounter or summary record is counted only if
            // its locid is one of these.
            List<int> locidList = entityColl.locationList.Select(x => x.id).Distinct().ToList();

            // Stays null when no provider id is found anywhere. The scans below then reject every
            // wrapper because they require a non-empty empidList, and no pass produces counts.
            List<int> empidList = null; 

            {
                // Collects provider ids from the providers nested under each location and from the
                // collection's top-level provider list. The list is passed by ref because it
                // starts out null.
                List<int> empidList_prov = null;
                if (CNIIEnumberable.NotNullOrEmpty(entityColl.locationList))
                {
                    foreach (Entity.Location loc in entityColl.locationList)
                    {
                        // Cancellation is checked per location, because each one may list many
                        // providers.
                        if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                        if (!CNIIEnumberable.NotNullOrEmpty(loc.providerList))
                            continue;
                        opti.utilities.ValneVo.AddRange(ref empidList_prov, loc.providerList.Select(x => x.id).Distinct().ToList());
                    }
                }
                if (CNIIEnumberable.NotNullOrEmpty(entityColl.providerList))
                    opti.utilities.ValneVo.AddRange(ref empidList_prov, entityColl.providerList.Select(x => x.id).Distinct().ToList());
                // Distinct removes providers that appear both under a location and at the top
                // level.
                if (CNIIEnumberable.NotNullOrEmpty(empidList_prov))
                    empidList = empidList_prov.Distinct().ToList();
            }

            if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;

            // Both lists stay null when the container has no data wrappers. Each pass then skips,
            // because each one requires a non-empty encounter list.
            List<DataWrapper> encounterDataWrapList = null;
            List<DataWrapper> summaryOfCareRecordDataWrapList = null;
            if (CNIIEnumberable.NotNullOrEmpty(patientDataContColl.dataWrapList))
            {
                // Keeps an Encounter wrapper only when all of the following hold: it has a start
                // date, location, provider and account; it starts on or after
                // reportingPeriod.startDate and on or before endDate, with each bound applied only
                // when set; its location and provider are in the lists above; its account is in
                // patientIdList, unless that list is null or empty, which admits every patient;
                // and its Encounter data reports at least one transfer or referral out. Example:
                // for a period of day 1 to day 90, an encounter on day 90 with count 2 is kept,
                // and one with count 0 is dropped.
                encounterDataWrapList = patientDataContColl.dataWrapList.Where
                (
                    d => d.dataType.HasValue && d.dataType.Value.Equals(EnumTypes.DataType.Encounter) &&
                         d.startDate != null && d.locid != null && d.empid != null &&
                        (!reportingPeriod.startDate.HasValue || (
                                d.startDate != null && reportingPeriod.startDate.HasValue &&
                                (d.startDate >= reportingPeriod.startDate.Value)
                            )) &&
                        (!reportingPeriod.endDate.HasValue || (
                                d.startDate != null && reportingPeriod.endDate.HasValue &&
                                (d.startDate <= reportingPeriod.endDate.Value)
                            )) &&
                        (d.locid != null && CNIIEnumberable.NotNullOrEmpty(locidList) && locidList.Any(l => (l == d.locid.Value))
                         && d.empid != null && CNIIEnumberable.NotNullOrEmpty(empidList) && empidList.Any(e => (e == d.empid.Value))
                         && d.acctid != null) &&
                        (!CNIIEnumberable.NotNullOrEmpty(patientIdList) || patientIdList.Where(p => (p == d.acctid.Value)).Any()) &&
                        (d.data != null && d.data is Encounter && ((Encounter)d.data).transferredOrReferredOutToOtherProvider_count > 0)
                ).ToList();

                // Checked between the two scans, since each scan walks the whole wrapper list.
                if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;

                // Uses the same location, provider, patient and period rules as the encounter
                // scan, but selects SummaryOfCareRecordCreatedAndTransmitted wrappers and does not
                // check the data object. Later steps cast each kept record's data to
                // ElectronicSummaryOfCareRecord to read receiptConfirmed, so they require the data
                // to be of that type.
                summaryOfCareRecordDataWrapList = patientDataContColl.dataWrapList.Where
                (
                    d => d.dataType.HasValue && d.dataType.Value.Equals(EnumTypes.DataType.SummaryOfCareRecordCreatedAndTransmitted) &&
                         d.startDate != null && d.locid != null && d.empid != null &&
                        (!reportingPeriod.startDate.HasValue || (
                                d.startDate != null && reportingPeriod.startDate.HasValue &&
                                (d.startDate >= reportingPeriod.startDate.Value)
                            )) &&
                        (!reportingPeriod.endDate.HasValue || (
                                d.startDate != null && reportingPeriod.endDate.HasValue &&
                                (d.startDate <= reportingPeriod.endDate.Value)
                            )) &&
                        (d.locid != null && CNIIEnumberable.NotNullOrEmpty(locidList) && locidList.Any(l => (l == d.locid.Value))
                         && d.empid != null && CNIIEnumberable.NotNullOrEmpty(empidList) && empidList.Any(e => (e == d.empid.Value))
                         && d.acctid != null) &&
                        (!CNIIEnumberable.NotNullOrEmpty(patientIdList) || patientIdList.Where(p => (p == d.acctid.Value)).Any())
                ).ToList();
            }

            // Stage pass. It runs when Stage2_Modified or Stage3 is requested, and scores each
            // provider in the collection's top-level provider list over encounters at all listed
            // locations. Identical numbers are added to the Stage2_Modified and Stage3 results.
            if (
                incentiveProgramList.Where(x => x.Equals(EnumTypes.IncentiveProgram.Stage2_Modified) || x.Equals(EnumTypes.IncentiveProgram.Stage3)).Any()
                && CNIIEnumberable.NotNullOrEmpty(entityColl.providerList)
                && CNIIEnumberable.NotNullOrEmpty(encounterDataWrapList)
                )
            {
                if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                // Only the Stage programs that were actually requested. Patients are initialised
                // with this narrowed list, while providers receive the full incentiveProgramList.
                List<EnumTypes.IncentiveProgram> measSpecIncentProgList
                                    = incentiveProgramList.Where(i => (i.Equals(EnumTypes.IncentiveProgram.Stage2_Modified) || i.Equals(EnumTypes.IncentiveProgram.Stage3))).ToList();
                foreach (Entity.Provider provider in entityColl.providerList)
                {
                    if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                    // Prepares the provider for this measure before its results are fetched below.
                    // The call happens even when the provider turns out to have no encounters.
                    provider.init(this.MeasureTypeProp.Value, incentiveProgramList);
                    // The provider's encounters across every location. empid always has a value
                    // here because both scans required it.
                    List<DataWrapper> encounterDataWrapPerProv = encounterDataWrapList.Where(d => d.empid.Value.Equals(provider.id)).ToList();
                    // A provider with no qualifying encounters gets no patients and no increments
                    // in this pass.
                    if (!CNIIEnumberable.NotNullOrEmpty(encounterDataWrapPerProv))
                        continue;

                    // Stays null when no summary records exist. The patient step then finds no
                    // windows, and each patient adds only to the denominator.
                    List<DataWrapper> summaryOfCareRecordDataWrapPerProv = null;
                    if (CNIIEnumberable.NotNullOrEmpty(summaryOfCareRecordDataWrapList))
                    {
                        summaryOfCareRecordDataWrapPerProv = summaryOfCareRecordDataWrapList.Where(d => d.empid.Value.Equals(provider.id)).ToList();
                    }

                    // Provider-level results, incremented once after all of the provider's
                    // patients have been totalled.
                    Result.IncentiveProgramMeasureResult provIncentProgMeaseResult_st2 = provider.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
                    Result.IncentiveProgramMeasureResult provIncentProgMeaseResult_st3 = provider.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);

                    int provicerNumerator = 0;
                    int providerDenomenator = 0;
                    // Distinct patient accounts in the provider's encounters. The list is never
                    // empty here, because every kept encounter has an acctid.
                    List<int> patAcctidListPerProv = encounterDataWrapPerProv.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
                    if (CNIIEnumberable.NotNullOrEmpty(patAcctidListPerProv))
                    {
                        foreach (int patientAcctid in patAcctidListPerProv)
                        {
                            if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                            // Sorted by start date because the window logic treats index 0 as the
                            // patient's earliest encounter with this provider.
                            List<DataWrapper> encDataWrapPerPat = encounterDataWrapPerProv
                                .Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                .OrderBy(d => d.startDate)
                                .ToList();
                            if (!CNIIEnumberable.NotNullOrEmpty(encDataWrapPerPat))
                                continue;

                            // Each patient's summary records are narrowed to the same provider, so
                            // a record logged under another provider does not count here.
                            List<DataWrapper> summaryOfCareRecordDataWrapPerPat = null;
                            if (CNIIEnumberable.NotNullOrEmpty(summaryOfCareRecordDataWrapPerProv))
                            {
                                summaryOfCareRecordDataWrapPerPat
                                    = summaryOfCareRecordDataWrapPerProv.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                                                        .OrderBy(d => d.startDate)
                                                                        .ToList();
                            }

                            Entity.Patient patient = null;
                            // addPatient returns the provider's patient entry for this account
                            // through the out parameter. init then prepares that entry for this
                            // measure and for the narrowed Stage program list.
                            provider.addPatient(patientAcctid, out patient);
                            patient.init(this.MeasureTypeProp.Value, measSpecIncentProgList, null);

                            Result.PatientMeasureResult patMeasResult = patient.getMeasureResultForMeasure(this.MeasureTypeProp.Value);

                            Result.PatientIncentiveProgramMeasureResult patIncentProgMeaseResult_st2 = patient.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
                            // The patient result is given a new sub-result list. Its three entries
                            // are then fetched by their int keys so their flags can be set after
                            // the encounter loop.
                            patIncentProgMeaseResult_st2.init(EnumTypes.IncentiveProgram.Stage2_Modified, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage2_Modified));
                            Result.PatientMeasureSubResult patMeasSubRes_transitionOfCareOrReferralWithinTheReportingPeriod_st2 = patIncentProgMeaseResult_st2.getSubResultForDataType((int)PatientSubResultType.TransitionOfCareOrReferralWithinTheReportingPeriod);
                            Result.PatientMeasureSubResult patMeasSubRes_summaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod_st2 = patIncentProgMeaseResult_st2.getSubResultForDataType((int)PatientSubResultType.SummaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod);
                            Result.PatientMeasureSubResult patMeasSubRes_receiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod_st2 = patIncentProgMeaseResult_st2.getSubResultForDataType((int)PatientSubResultType.ReceiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod);

                            Result.PatientIncentiveProgramMeasureResult patIncentProgMeaseResult_st3 = patient.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);
                            patIncentProgMeaseResult_st3.init(EnumTypes.IncentiveProgram.Stage3, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage3));
                            Result.PatientMeasureSubResult patMeasSubRes_transitionOfCareOrReferralWithinTheReportingPeriod_st3 = patIncentProgMeaseResult_st3.getSubResultForDataType((int)PatientSubResultType.TransitionOfCareOrReferralWithinTheReportingPeriod);
                            Result.PatientMeasureSubResult patMeasSubRes_summaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod_st3 = patIncentProgMeaseResult_st3.getSubResultForDataType((int)PatientSubResultType.SummaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod);
                            Result.PatientMeasureSubResult patMeasSubRes_receiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod_st3 = patIncentProgMeaseResult_st3.getSubResultForDataType((int)PatientSubResultType.ReceiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod);

                            // Per-patient totals and flags. The flags cover all of the patient's
                            // encounters, not one encounter.
                            int patientNumerator = 0;
                            int patientDenomenator = 0;
                            bool hasAtleastOneSummaryOfCareValue_denomenator = false;
                            bool hasAtleastOneSummaryOfCareValue_numerator = false;
                            // Walks the encounters from earliest to latest. Each encounter adds
                            // its full transfer count to the denominator. Confirmed records in its
                            // window add to the numerator, up to that same count, so
                            // patientNumerator never exceeds patientDenomenator.
                            for (int i = 0; i < encDataWrapPerPat.Count(); i++)
                            {
                                if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                                DataWrapper encDataWrap_curr = encDataWrapPerPat.ElementAt(i);
                                // The cast holds because the encounter scan kept only wrappers
                                // whose data is an Encounter.
                                Encounter encounter = (Encounter)encDataWrap_curr.data;
                                patientDenomenator += encounter.transferredOrReferredOutToOtherProvider_count;
                                // The window closes at the earliest later encounter of this
                                // patient and provider at the same location, not at index i+1, so
                                // encounters at other locations do not end it. An encounter at the
                                // same instant is not later; two encounters at the same location
                                // and time get the same window, and its records count for each of
                                // them.
                                DataWrapper encDataWrap_next = encDataWrapPerPat
                                                                .Where(d => (d.locid.Value.Equals(encDataWrap_curr.locid.Value)
                                                                             && d.startDate.Value > encDataWrap_curr.startDate.Value))
                                                                .OrderBy(d => d.startDate)
                                                                .FirstOrDefault();

                                List<DataWrapper> summaryOfCareRecordDataWrapPerEncDate = null;
                                if (CNIIEnumberable.NotNullOrEmpty(summaryOfCareRecordDataWrapPerPat))
                                {
                                    // A record matches when it is at the encounter's location and
                                    // starts at or after the encounter, and before the next
                                    // same-location encounter if there is one; records earlier
                                    // than the encounter match only for index 0. Example:
                                    // encounters at A on day 1 and day 5, records at A on day 0, 3
                                    // and 6: day 1 takes day 0 and day 3, and day 5 takes day 6.
                                    // If index 0 is at another location, earlier records at A
                                    // match nothing.
                                    summaryOfCareRecordDataWrapPerEncDate = summaryOfCareRecordDataWrapPerPat
                                        .Where(d => (d.locid.Value.Equals(encDataWrap_curr.locid.Value)
                                                    && (((d.startDate.Value >= encDataWrap_curr.startDate.Value)
                                                         && ((encDataWrap_next == null)
                                                             || (d.startDate.Value < encDataWrap_next.startDate.Value)))
                                                        || (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value))
                                                    ))
                                        .OrderBy(d => d.startDate)
                                        .ToList();
                                }
                                // An encounter with no matching record has already joined the
                                // denominator and adds nothing to the numerator.
                                if (!CNIIEnumberable.NotNullOrEmpty(summaryOfCareRecordDataWrapPerEncDate))
                                    continue;
                                // Any matching record, confirmed or not, sets the
                                // created-and-transmitted flag.
                                hasAtleastOneSummaryOfCareValue_denomenator = true;
                                // Counts confirmed receipts in the window. Example: an encounter
                                // with count 1 and two confirmed records adds 1; one with count 3
                                // and two confirmed records adds 2.
                                int numCountForPat = summaryOfCareRecordDataWrapPerEncDate.Where(d => ((ElectronicSummaryOfCareRecord)d.data).receiptConfirmed).Count();
                                if (numCountForPat > 0)
                                {
                                    hasAtleastOneSummaryOfCareValue_numerator = true;
                                    // Capping at the encounter's own count keeps one encounter
                                    // from adding more numerator than the denominator it
                                    // contributed.
                                    if (numCountForPat > encounter.transferredOrReferredOutToOtherProvider_count)
                                        numCountForPat = encounter.transferredOrReferredOutToOtherProvider_count;
                                    patientNumerator += numCountForPat;
                                }
                            }
                            // The first flag is always true, since only patients with a qualifying
                            // encounter get here. Both Stage results receive the same three flags.
                            patMeasSubRes_transitionOfCareOrReferralWithinTheReportingPeriod_st2.boolValue = patMeasSubRes_transitionOfCareOrReferralWithinTheReportingPeriod_st3.boolValue = true;
                            patMeasSubRes_summaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod_st2.boolValue = patMeasSubRes_summaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod_st3.boolValue = hasAtleastOneSummaryOfCareValue_denomenator;
                            patMeasSubRes_receiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod_st2.boolValue = patMeasSubRes_receiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod_st3.boolValue = hasAtleastOneSummaryOfCareValue_numerator;

                            // Patient totals go to both Stage patient results, then roll up into
                            // the provider sums.
                            Result.IncentiveProgramMeasureResult.incrementResults(patIncentProgMeaseResult_st2, patientNumerator, patientDenomenator);
                            Result.IncentiveProgramMeasureResult.incrementResults(patIncentProgMeaseResult_st3, patientNumerator, patientDenomenator);

                            provicerNumerator += patientNumerator;
                            providerDenomenator += patientDenomenator;
                        }
                        // Provider sums are passed once, after all patients, to both Stage
                        // provider results through incrementResults.
                        Result.IncentiveProgramMeasureResult.incrementResults(provIncentProgMeaseResult_st2, provicerNumerator, providerDenomenator);
                        Result.IncentiveProgramMeasureResult.incrementResults(provIncentProgMeaseResult_st3, provicerNumerator, providerDenomenator);
                    }
                }
            }

            // First ACI pass. Its condition is the same as the location pass below, so the two
            // always run together. Encounters are narrowed to a location before a provider, so
            // each location's share of a provider's encounters is totalled separately and added to
            // that provider's ACI results.
            if (
                incentiveProgramList.Where(x => x.Equals(EnumTypes.IncentiveProgram.ACI_Transition) || x.Equals(EnumTypes.IncentiveProgram.ACI)).Any()
                && CNIIEnumberable.NotNullOrEmpty(entityColl.locationList)
                && CNIIEnumberable.NotNullOrEmpty(encounterDataWrapList)
                )
            {
                if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                // Only the ACI programs that were actually requested; location and patient init
                // receive this narrowed list.
                List<EnumTypes.IncentiveProgram> measSpecIncentProgList
                                    = incentiveProgramList.Where(i => (i.Equals(EnumTypes.IncentiveProgram.ACI_Transition) || i.Equals(EnumTypes.IncentiveProgram.ACI))).ToList();
                foreach (Entity.Location location in entityColl.locationList)
                {
                    if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                    // location.init runs here and again in the location pass for the same
                    // location.
                    location.init(this.MeasureTypeProp.Value, measSpecIncentProgList);
                    // A location that lists no providers is skipped in this pass.
                    if (!CNIIEnumberable.NotNullOrEmpty(location.providerList))
                        continue;
                    List<DataWrapper> encounterDataWrapPerLoc = encounterDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList();
                    if (!CNIIEnumberable.NotNullOrEmpty(encounterDataWrapPerLoc))
                        continue;

                    List<DataWrapper> summaryOfCareRecordDataWrapPerLoc = null;
                    if (CNIIEnumberable.NotNullOrEmpty(summaryOfCareRecordDataWrapList))
                    {
                        summaryOfCareRecordDataWrapPerLoc = summaryOfCareRecordDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList();
                    }

                    // Location results are fetched here, but the totals added to them come from
                    // the location pass below.
                    Result.IncentiveProgramMeasureResult locIncentProgMeaseResult_aci_trans = location.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                    Result.IncentiveProgramMeasureResult locIncentProgMeaseResult_aci = location.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                    foreach (Entity.Provider provider in location.providerList)
                    {
                        if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                        // Provider init uses the full program list, as in the Stage pass.
                        provider.init(this.MeasureTypeProp.Value, incentiveProgramList);

                        // This provider's encounters at this location only; encounters elsewhere
                        // are scored when that other location is visited.
                        List<DataWrapper> encounterDataWrapPerProv = encounterDataWrapPerLoc.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                        if (!CNIIEnumberable.NotNullOrEmpty(encounterDataWrapPerProv))
                            continue;

                        List<DataWrapper> summaryOfCareRecordDataWrapPerProv = null;
                        if (CNIIEnumberable.NotNullOrEmpty(summaryOfCareRecordDataWrapPerLoc))
                        {
                            summaryOfCareRecordDataWrapPerProv = summaryOfCareRecordDataWrapPerLoc.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                        }

                        Result.IncentiveProgramMeasureResult provIncentProgMeaseResult_aci_trans = provider.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                        Result.IncentiveProgramMeasureResult provIncentProgMeaseResult_aci = provider.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                        int provicerNumerator = 0;
                        int providerDenomenator = 0;
                        // Never empty here, because every kept encounter has an acctid.
                        List<int> patAcctidListPerProv = encounterDataWrapPerProv.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
                        if (CNIIEnumberable.NotNullOrEmpty(patAcctidListPerProv))
                        {
                            foreach (int patientAcctid in patAcctidListPerProv)
                            {
                                if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                                // Sorted by start date so that index i+1 below is the next
                                // encounter in time.
                                List<DataWrapper> encDataWrapPerPat = encounterDataWrapPerProv
                                        .Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                        .OrderBy(d => d.startDate)
                                        .ToList();

                                if (!CNIIEnumberable.NotNullOrEmpty(encDataWrapPerPat))
                                    continue;

                                List<DataWrapper> summaryOfCareRecordDataWrapPerPat = null;
                                if (CNIIEnumberable.NotNullOrEmpty(summaryOfCareRecordDataWrapPerProv))
                                {
                                    summaryOfCareRecordDataWrapPerPat
                                        = summaryOfCareRecordDataWrapPerProv.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                                                            .OrderBy(d => d.startDate)
                                                                            .ToList();
                                }
                                Entity.Patient patient = null;
                                // The patient is attached to the provider, as in the Stage pass.
                                provider.addPatient(patientAcctid, out patient);
                                patient.init(this.MeasureTypeProp.Value, measSpecIncentProgList, null);

                                Result.PatientMeasureResult patMeasResult = patient.getMeasureResultForMeasure(this.MeasureTypeProp.Value);

                                Result.PatientIncentiveProgramMeasureResult patIncentProgMeaseResult_aci_trans = patient.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                                // Each ACI patient result gets its own new sub-result list before
                                // its entries are fetched by key.
                                patIncentProgMeaseResult_aci_trans.init(EnumTypes.IncentiveProgram.ACI_Transition, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition));
                                Result.PatientMeasureSubResult patMeasSubRes_transitionOfCareOrReferralWithinTheReportingPeriod_aci_trans = patIncentProgMeaseResult_aci_trans.getSubResultForDataType((int)PatientSubResultType.TransitionOfCareOrReferralWithinTheReportingPeriod);
                                Result.PatientMeasureSubResult patMeasSubRes_summaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod_aci_trans = patIncentProgMeaseResult_aci_trans.getSubResultForDataType((int)PatientSubResultType.SummaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod);
                                Result.PatientMeasureSubResult patMeasSubRes_receiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod_aci_trans = patIncentProgMeaseResult_aci_trans.getSubResultForDataType((int)PatientSubResultType.ReceiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod);

                                Result.PatientIncentiveProgramMeasureResult patIncentProgMeaseResult_aci = patient.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                                patIncentProgMeaseResult_aci.init(EnumTypes.IncentiveProgram.ACI, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));
                                Result.PatientMeasureSubResult patMeasSubRes_transitionOfCareOrReferralWithinTheReportingPeriod_aci = patIncentProgMeaseResult_aci.getSubResultForDataType((int)PatientSubResultType.TransitionOfCareOrReferralWithinTheReportingPeriod);
                                Result.PatientMeasureSubResult patMeasSubRes_summaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod_aci = patIncentProgMeaseResult_aci.getSubResultForDataType((int)PatientSubResultType.SummaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod);
                                Result.PatientMeasureSubResult patMeasSubRes_receiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod_aci = patIncentProgMeaseResult_aci.getSubResultForDataType((int)PatientSubResultType.ReceiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod);

                                int patientNumerator = 0;
                                int patientDenomenator = 0;
                                bool hasAtleastOneSummaryOfCareValue_denomenator = false;
                                bool hasAtleastOneSummaryOfCareValue_numerator = false;
                                // Same denominator, window and cap rules as the Stage pass,
                                // applied to one patient with one provider at one location.
                                for (int i = 0; i < encDataWrapPerPat.Count(); i++)
                                {
                                    if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                                    DataWrapper encDataWrap_curr = encDataWrapPerPat.ElementAt(i);
                                    Encounter encounter = (Encounter)encDataWrap_curr.data;
                                    patientDenomenator += encounter.transferredOrReferredOutToOtherProvider_count;
                                    // Here the next encounter is simply the following index,
                                    // because the list already holds one patient, provider and
                                    // location. With two encounters at the same instant, the
                                    // earlier index gets no records at or after that time, because
                                    // no record can fall both at or after and before it; the later
                                    // index takes them.
                                    DataWrapper encDataWrap_next = null;
                                    if ((i + 1) < encDataWrapPerPat.Count())
                                        encDataWrap_next = encDataWrapPerPat.ElementAt(i + 1);
                                    List<DataWrapper> summaryOfCareRecordDataWrapPerEncDate = null;
                                    if (CNIIEnumberable.NotNullOrEmpty(summaryOfCareRecordDataWrapPerPat))
                                    {
                                        // Records are already narrowed to this location, provider
                                        // and patient, so only dates are tested. Example:
                                        // encounters on day 2 and day 7 with records on day 1, 4
                                        // and 7 give day 1 and day 4 to the first encounter and
                                        // day 7 to the second.
                                        summaryOfCareRecordDataWrapPerEncDate = summaryOfCareRecordDataWrapPerPat
                                            .Where(d => (d.startDate.HasValue
                                                        && (((d.startDate.Value >= encDataWrap_curr.startDate.Value)
                                                             && ((encDataWrap_next == null)
                                                                 || (d.startDate.Value < encDataWrap_next.startDate.Value)))
                                                            || (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value))
                                                        ))
                                            .OrderBy(d => d.startDate)
                                            .ToList();
                                    }
                                    // No record in the window: the encounter counts only toward
                                    // the denominator.
                                    if (!CNIIEnumberable.NotNullOrEmpty(summaryOfCareRecordDataWrapPerEncDate))
                                        continue;
                                    hasAtleastOneSummaryOfCareValue_denomenator = true;
                                    // Confirmed receipts in the window, capped below at the
                                    // encounter's count, as in the Stage pass.
                                    int numCountForPat = summaryOfCareRecordDataWrapPerEncDate.Where(d => ((ElectronicSummaryOfCareRecord)d.data).receiptConfirmed).Count();
                                    if(numCountForPat > 0)
                                    {
                                        hasAtleastOneSummaryOfCareValue_numerator = true;
                                        if (numCountForPat > encounter.transferredOrReferredOutToOtherProvider_count)
                                            numCountForPat = encounter.transferredOrReferredOutToOtherProvider_count;
                                        patientNumerator += numCountForPat;
                                    }
                                }
                                // Both ACI patient results receive the same flags; the first flag
                                // is always true for a visited patient.
                                patMeasSubRes_transitionOfCareOrReferralWithinTheReportingPeriod_aci_trans.boolValue = patMeasSubRes_transitionOfCareOrReferralWithinTheReportingPeriod_aci.boolValue = true;
                                patMeasSubRes_summaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod_aci_trans.boolValue = patMeasSubRes_summaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod_aci.boolValue = hasAtleastOneSummaryOfCareValue_denomenator;
                                patMeasSubRes_receiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod_aci_trans.boolValue = patMeasSubRes_receiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod_aci.boolValue = hasAtleastOneSummaryOfCareValue_numerator;

                                // Patient totals go to both ACI patient results and roll up into
                                // this provider's sums for this location.
                                Result.IncentiveProgramMeasureResult.incrementResults(patIncentProgMeaseResult_aci_trans, patientNumerator, patientDenomenator);
                                Result.IncentiveProgramMeasureResult.incrementResults(patIncentProgMeaseResult_aci, patientNumerator, patientDenomenator);

                                provicerNumerator += patientNumerator;
                                providerDenomenator += patientDenomenator;
                            }
                            // Provider increments sit inside the patient-list check, which is
                            // never empty at this point. Each location visited adds its own sums
                            // to the provider's ACI results.
                            Result.IncentiveProgramMeasureResult.incrementResults(provIncentProgMeaseResult_aci_trans, provicerNumerator, providerDenomenator);
                            Result.IncentiveProgramMeasureResult.incrementResults(provIncentProgMeaseResult_aci, provicerNumerator, providerDenomenator);
                        }
                    }
                }
            }
            // Location pass, run under the same condition as the previous pass. Patients are
            // gathered per location across all of its providers and attached to the location
            // itself. Their totals feed the location's two ACI results.
            if (
                incentiveProgramList.Where(x => x.Equals(EnumTypes.IncentiveProgram.ACI_Transition) || x.Equals(EnumTypes.IncentiveProgram.ACI)).Any()
                && CNIIEnumberable.NotNullOrEmpty(entityColl.locationList)
                && CNIIEnumberable.NotNullOrEmpty(encounterDataWrapList)
                )
            {
                if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                List<EnumTypes.IncentiveProgram> measSpecIncentProgList
                                    = incentiveProgramList.Where(i => (i.Equals(EnumTypes.IncentiveProgram.ACI_Transition) || i.Equals(EnumTypes.IncentiveProgram.ACI))).ToList();
                foreach (Entity.Location location in entityColl.locationList)
                {
                    if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                    location.init(this.MeasureTypeProp.Value, measSpecIncentProgList);
                    // A location with no listed providers is skipped. This can happen even when
                    // encounters there passed the scan through a provider listed at the top level.
                    if (!CNIIEnumberable.NotNullOrEmpty(location.providerList))
                        continue;
                    // All qualifying encounters at this location, whatever their provider.
                    List<DataWrapper> encounterDataWrapPerLoc = encounterDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList();
                    if (!CNIIEnumberable.NotNullOrEmpty(encounterDataWrapPerLoc))
                        continue;

                    List<DataWrapper> summaryOfCareRecordDataWrapPerLoc = null;
                    if (CNIIEnumberable.NotNullOrEmpty(summaryOfCareRecordDataWrapList))
                    {
                        summaryOfCareRecordDataWrapPerLoc = summaryOfCareRecordDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList();
                    }

                    Result.IncentiveProgramMeasureResult locIncentProgMeaseResult_aci_trans = location.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                    Result.IncentiveProgramMeasureResult locIncentProgMeaseResult_aci = location.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                    // Location-level sums, passed to the location results once after all patients.
                    int locicerNumerator = 0;
                    int locationDenomenator = 0;
                    // Distinct patients seen at this location across every provider.
                    List<int> patAcctidListPerLoc = encounterDataWrapPerLoc.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
                    if (CNIIEnumberable.NotNullOrEmpty(patAcctidListPerLoc))
                    {
                        foreach (int patientAcctid in patAcctidListPerLoc)
                        {
                            if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                            // A patient's encounters here may involve several providers, so the
                            // windows below are built per provider.
                            List<DataWrapper> encDataWrapPerPat = encounterDataWrapPerLoc
                                    .Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                    .OrderBy(d => d.startDate)
                                    .ToList();

                            if (!CNIIEnumberable.NotNullOrEmpty(encDataWrapPerPat))
                                continue;

                            // This patient's records at this location for any provider; each
                            // window keeps only the current encounter's provider.
                            List<DataWrapper> summaryOfCareRecordDataWrapFerPat = null;
                            if (CNIIEnumberable.NotNullOrEmpty(summaryOfCareRecordDataWrapPerLoc))
                            {
                                summaryOfCareRecordDataWrapFerPat
                                    = summaryOfCareRecordDataWrapPerLoc.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                                                        .OrderBy(d => d.startDate)
                                                                        .ToList();
                            }

                            Entity.Patient patient = null;
                            // The patient is attached to the location rather than to a provider.
                            location.addPatient(patientAcctid, out patient);
                            patient.init(this.MeasureTypeProp.Value, measSpecIncentProgList, null);

                            Result.PatientMeasureResult patMeasResult = patient.getMeasureResultForMeasure(this.MeasureTypeProp.Value);

                            Result.PatientIncentiveProgramMeasureResult patIncentProgMeaseResult_aci_trans = patient.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                            // Each ACI patient result under the location gets its own new
                            // sub-result list.
                            patIncentProgMeaseResult_aci_trans.init(EnumTypes.IncentiveProgram.ACI_Transition, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition));
                            Result.PatientMeasureSubResult patMeasSubRes_transitionOfCareOrReferralWithinTheReportingPeriod_aci_trans = patIncentProgMeaseResult_aci_trans.getSubResultForDataType((int)PatientSubResultType.TransitionOfCareOrReferralWithinTheReportingPeriod);
                            Result.PatientMeasureSubResult patMeasSubRes_summaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod_aci_trans = patIncentProgMeaseResult_aci_trans.getSubResultForDataType((int)PatientSubResultType.SummaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod);
                            Result.PatientMeasureSubResult patMeasSubRes_receiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod_aci_trans = patIncentProgMeaseResult_aci_trans.getSubResultForDataType((int)PatientSubResultType.ReceiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod);


                            Result.PatientIncentiveProgramMeasureResult patIncentProgMeaseResult_aci = patient.getMeasureResultForIncentiveProgram(this.MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                            patIncentProgMeaseResult_aci.init(EnumTypes.IncentiveProgram.ACI, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));
                            Result.PatientMeasureSubResult patMeasSubRes_transitionOfCareOrReferralWithinTheReportingPeriod_aci = patIncentProgMeaseResult_aci.getSubResultForDataType((int)PatientSubResultType.TransitionOfCareOrReferralWithinTheReportingPeriod);
                            Result.PatientMeasureSubResult patMeasSubRes_summaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod_aci = patIncentProgMeaseResult_aci.getSubResultForDataType((int)PatientSubResultType.SummaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod);
                            Result.PatientMeasureSubResult patMeasSubRes_receiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod_aci = patIncentProgMeaseResult_aci.getSubResultForDataType((int)PatientSubResultType.ReceiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod);

                            int patientNumerator = 0;
                            int patientDenomenator = 0;
                            bool hasAtleastOneSummaryOfCareValue_denomenator = false;
                            bool hasAtleastOneSummaryOfCareValue_numerator = false;
                            for (int i = 0; i < encDataWrapPerPat.Count(); i++)
                            {
                                if (opti.utilities.ThreadWrapper.cancelled(bwWrap)) return;
                                DataWrapper encDataWrap_curr = encDataWrapPerPat.ElementAt(i);
                                Encounter encounter = (Encounter)encDataWrap_curr.data;
                                patientDenomenator += encounter.transferredOrReferredOutToOtherProvider_count;
                                // The window closes at the earliest later encounter with the same
                                // provider, so a visit to another provider in between does not end
                                // it.
                                DataWrapper encDataWrap_next = encDataWrapPerPat
                                                                .Where(d => (d.empid.Value.Equals(encDataWrap_curr.empid.Value)
                                                                             && d.startDate.Value > encDataWrap_curr.startDate.Value))
                                                                .OrderBy(d => d.startDate)
                                                                .FirstOrDefault();

                                List<DataWrapper> summaryOfCareRecordDataWrapPerEncDate = null;
                                if (CNIIEnumberable.NotNullOrEmpty(summaryOfCareRecordDataWrapFerPat))
                                {
                                    // Records must match the current encounter's provider. i == 0
                                    // is the earliest encounter with any provider, so records
                                    // before a later provider's first encounter fall in no window.
                                    // Example: provider 1 on day 1 and day 6, provider 2 on day 3;
                                    // a provider 1 record on day 4 goes to the day 1 encounter,
                                    // and a provider 2 record on day 2 matches nothing.
                                    summaryOfCareRecordDataWrapPerEncDate = summaryOfCareRecordDataWrapFerPat
                                        .Where(d => (d.empid.Value.Equals(encDataWrap_curr.empid.Value)
                                                    && (((d.startDate.Value >= encDataWrap_curr.startDate.Value)
                                                         && ((encDataWrap_next == null) || (d.startDate.Value < encDataWrap_next.startDate.Value)))
                                                        || (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value))
                                                    ))
                                        .OrderBy(d => d.startDate)
                                        .ToList();
                                }
                                // An encounter with no record in its window adds only to the
                                // denominator.
                                if (!CNIIEnumberable.NotNullOrEmpty(summaryOfCareRecordDataWrapPerEncDate))
                                    continue;
                                hasAtleastOneSummaryOfCareValue_denomenator = true;
                                // Counts confirmed receipts, then caps them at the encounter's own
                                // transfer count, as in the other passes.
                                int numCountForLoc = summaryOfCareRecordDataWrapPerEncDate.Where(d => ((ElectronicSummaryOfCareRecord)d.data).receiptConfirmed).Count();
                                if (numCountForLoc > 0)
                                {
                                    hasAtleastOneSummaryOfCareValue_numerator = true;
                                    if (numCountForLoc > encounter.transferredOrReferredOutToOtherProvider_count)
                                        numCountForLoc = encounter.transferredOrReferredOutToOtherProvider_count;
                                    patientNumerator += numCountForLoc;
                                }
                            }
                            // Flags are written to both ACI patient results under the location;
                            // the first flag is always true here.
                            patMeasSubRes_transitionOfCareOrReferralWithinTheReportingPeriod_aci_trans.boolValue = patMeasSubRes_transitionOfCareOrReferralWithinTheReportingPeriod_aci.boolValue = true;
                            patMeasSubRes_summaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod_aci_trans.boolValue = patMeasSubRes_summaryOfCareRecordCreatedAndTransmittedDuringReportingPeriod_aci.boolValue = hasAtleastOneSummaryOfCareValue_denomenator;
                            patMeasSubRes_receiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod_aci_trans.boolValue = patMeasSubRes_receiptOfSummaryOfCareRecordConfirmedDuringReportingPeriod_aci.boolValue = hasAtleastOneSummaryOfCareValue_numerator;

                            // Patient totals go to both location-level patient results, then into
                            // the location sums.
                            Result.IncentiveProgramMeasureResult.incrementResults(patIncentProgMeaseResult_aci_trans, patientNumerator, patientDenomenator);
                            Result.IncentiveProgramMeasureResult.incrementResults(patIncentProgMeaseResult_aci, patientNumerator, patientDenomenator);

                            locicerNumerator += patientNumerator;
                            locationDenomenator += patientDenomenator;
                        }
                    }
                    // Location sums are added once per location that reached this point, after the
                    // patient-list check.
                    Result.IncentiveProgramMeasureResult.incrementResults(locIncentProgMeaseResult_aci_trans, locicerNumerator, locationDenomenator);
                    Result.IncentiveProgramMeasureResult.incrementResults(locIncentProgMeaseResult_aci, locicerNumerator, locationDenomenator);
                }
            }
        }
    }
}
