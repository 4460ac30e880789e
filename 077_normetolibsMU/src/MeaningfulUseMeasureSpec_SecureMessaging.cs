/*
 * Evaluates the secure-messaging measure for a set of locations and providers by turning filtered
 * encounter and secure-message records into per-patient sub-results and numerator/denominator
 * counts. A lazily created shared instance supplies the measure type, the four supported incentive
 * programs and a five-entry sub-result template. evaluate first narrows the shared record list to
 * in-scope encounters and messages. It then runs one provider-based pass for
 * Stage2_Modified/Stage3 and two location-based passes for ACI_Transition/ACI, testing the
 * messages around each patient's encounters for four message patterns. Counts flow into patient,
 * provider and location results through incrementResults, and frequent cancellation checks can end
 * the work early with results partly written.
 */
using normeto.opti.utilities;
using normeto.libs.MU.Result;
using DorsaNex;
using System;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs.MU
{
    using normeto.libs.MU.Entity;
    /// <summary>
    /// Holds no instance state; all working data in evaluate is local, and results are written into
    /// the entity objects passed in, so the one shared instance can serve every evaluation.
    /// </summary>
    public class MeaningfulUseMeasureSpec_SecureMessaging : MeaningfulUseMeasureSpec
    {
        #region enums
        /// <summary>
        /// Each member's int value is the key for one sub-result. It is passed to the
        /// PatientMeasureSubResult constructor in getPatientSubResultList and to
        /// getSubResultForDataType in evaluate, so values must stay 0 to 4 in the order that method
        /// adds them.
        /// </summary>
        public enum PatientSubResultType
        {
              /// <summary>
              /// Key 0 is the only integer-valued sub-result. It holds 0 when no encounter window
              /// met all four message tests, otherwise the 1-based position of the last encounter
              /// whose window did.
              /// </summary>
              PatientSeenDuringOrOutsideReportingPeriod = 0
            , PatientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod = 1
            , ProviderRepliesToSecureMessageFromPatientOrAuthRepDuringReportingPeriod = 2
            , ProviderSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod = 3
            , ProviderSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod = 4
        }
        #endregion

        #region singleton class-specific vars
        /// <summary>
        /// Guard flag for the double-checked creation in getMeasureSpec; it is raised only after
        /// measureSpec has been stored.
        /// </summary>
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Lock used only for creating the shared instance, separate from the lock that guards the
        /// program list.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// The shared instance; null until the first getMeasureSpec call creates it.
        /// </summary>
        private static MeaningfulUseMeasureSpec_SecureMessaging measureSpec = null;
        #endregion

        #region singleton member access method
        /// <summary>
        /// Returns the shared instance and creates it on the first call. The unlocked check skips
        /// locking once the instance exists; the check repeated inside the lock stops two threads
        /// that both saw false from each constructing one.
        /// </summary>
        public static MeaningfulUseMeasureSpec getMeasureSpec()
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new MeaningfulUseMeasureSpec_SecureMessaging();
                        // The instance is stored before the flag that the unlocked check reads is
                        // raised, in that order.
                        measureSpec_isInit = true;
                    }
                }
            }

            // Every caller receives the same object, and creation happens under the lock, so the
            // constructor runs at most once.
            return measureSpec;
        }
        #endregion

        /// <summary>
        /// The measure type is fixed. evaluate reads .Value from this property for every init and
        /// result lookup, which never throws because this getter always returns a value.
        /// </summary>
        public override EnumTypes.MeasureType? MeasureTypeProp
        {
            get { return EnumTypes.MeasureType.SecureMessaging; }
        }

        /// <summary>
        /// Cached program list, built once under its own lock with the same double-checked pattern
        /// as the shared instance.
        /// </summary>
        private static bool supportedIncentiveProgramList_isInit = false;
        private static readonly object supportedIncentiveProgramList_lockObj = new object();
        private static List<EnumTypes.IncentiveProgram> supportedIncentiveProgramList = null;
        /// <summary>
        /// Returns the four programs this measure handles. The same List instance is returned on
        /// every call, so a caller that adds or removes items changes what all later callers
        /// receive.
        /// </summary>
        public override List<EnumTypes.IncentiveProgram> getSupportedIncentiveProgramList()
        {
            if (!supportedIncentiveProgramList_isInit)
            {
                lock (supportedIncentiveProgramList_lockObj)
                {
                    if (!supportedIncentiveProgramList_isInit)
                    {
                        // The collection initializer fills a temporary list before assigning it,
                        // so this field never holds a half-filled list.
                        supportedIncentiveProgramList = new List<EnumTypes.IncentiveProgram>()
                        {
                              EnumTypes.IncentiveProgram.Stage2_Modified
                            , EnumTypes.IncentiveProgram.Stage3
                            , EnumTypes.IncentiveProgram.ACI_Transition
                            , EnumTypes.IncentiveProgram.ACI
                        };

                        // Raised after the field holds the complete list, so later calls take the
                        // fast path and return that list.
                        supportedIncentiveProgramList_isInit = true;
                    }
                }
            }
            return supportedIncentiveProgramList;
        }

        /// <summary>
        /// Reports PatientSubResultType as the enum whose int values key the sub-results built by
        /// getPatientSubResultList.
        /// </summary>
        public override Type getPatientSubResultEnumType()
        {
            return typeof(PatientSubResultType);
        }

        /// <summary>
        /// Builds a new template of five sub-results, one per PatientSubResultType member, each
        /// with its starting value. evaluate calls this once per patient and program and passes the
        /// list to init, so every patient result gets its own objects instead of sharing one
        /// template.
        /// </summary>
        public override List<PatientMeasureSubResult> getPatientSubResultList(EnumTypes.IncentiveProgram? incentiveProgram)
        {
            //for this list, the index == ordinal of Enum type

            List<PatientMeasureSubResult> patientSubResultList = new List<PatientMeasureSubResult>();

            //patient seen during reporting period
            PatientMeasureSubResult subResult = null;
            // The encounter-position entry is integer-typed and starts at 0. That is also the
            // value evaluate writes when no encounter window met every test.
            subResult = new PatientMeasureSubResult(
                  (int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod
                , PatientMeasureSubResult.ResultDataType.EncounterOcurrence
                , PatientMeasureSubResult.ResultValueType.Int
                , 0);
            patientSubResultList.Add(subResult);

            //patient or auth rep sends secure message to provider during reporting period
            subResult = new PatientMeasureSubResult(
                  (int)PatientSubResultType.PatientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod
                , PatientMeasureSubResult.ResultDataType.YesNo
                , PatientMeasureSubResult.ResultValueType.Bool
                , false);
            // The four message entries are YesNo booleans that start false. evaluate overwrites
            // each one with whether its pattern was seen in any encounter window.
            patientSubResultList.Add(subResult);

            //provider replies to secure message FROM patient or auth rep during reporting period
            subResult = new PatientMeasureSubResult(
                  (int)PatientSubResultType.ProviderRepliesToSecureMessageFromPatientOrAuthRepDuringReportingPeriod
                , PatientMeasureSubResult.ResultDataType.YesNo
                , PatientMeasureSubResult.ResultValueType.Bool
                , false);
            patientSubResultList.Add(subResult);

            //provider sends secure message to patient or auth rep during reporting period
            subResult = new PatientMeasureSubResult(
                  (int)PatientSubResultType.ProviderSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod
                , PatientMeasureSubResult.ResultDataType.YesNo
                , PatientMeasureSubResult.ResultValueType.Bool
                , false);
            patientSubResultList.Add(subResult);

            //provider sends secure message to provider including patient or auth rep during reporting period
            subResult = new PatientMeasureSubResult(
                  (int)PatientSubResultType.ProviderSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod
                , PatientMeasureSubResult.ResultDataType.YesNo
                , PatientMeasureSubResult.ResultValueType.Bool
                , false);
            patientSubResultList.Add(subResult);

            // The Add calls run in enum-value order 0 to 4, which keeps the index-equals-ordinal
            // rule stated at the top of this method.
            return patientSubResultList;
        }

        /// <summary>
        /// Computes results for the requested programs and writes them into the location, provider
        /// and patient objects in entityColl; nothing is returned. A non-empty patientIdList limits
        /// records to those account ids, reportingPeriod bounds record start dates (an unset end
        /// leaves that side open), and incentiveProgramList and reportingPeriod are dereferenced,
        /// so both must be non-null. A cancelled bwWrap makes the method return at once without
        /// undoing earlier writes.
        /// </summary>
        public override void evaluate<TPatientDataContainer>(
              EntityCollection entityColl
            , List<int> patientIdList
            , PatientDataContainerCollection<TPatientDataContainer> patientDataContColl
            , List<EnumTypes.IncentiveProgram> incentiveProgramList
            , ReportingPeriod reportingPeriod
            , ThreadWrapper bwWrap
            , NORMETOErrorTracker errorTracker)
        {
            // Cancellation is checked before each expensive step and inside every loop. Any such
            // check ends evaluate with all earlier init and increment calls still in effect.
            if (ThreadWrapper.cancelled(bwWrap)) { return; }

            // These are the location ids in scope. entityColl.locationList is enumerated here, so
            // it must be non-null. A record counts only if its locid is in this list, so with no
            // locations nothing passes the filters below, including for the provider-based Stage
            // 2/3 pass.
            List<int> locidList = entityColl.locationList
                .Select(x => x.id)
                .Distinct<int>()
                .ToList<int>();

            // Provider ids in scope come from two sources: every location's provider list and the
            // top-level provider list. The list starts null and is handed to AddRange by ref.
            List<int> allEmpidList = null;
            if (entityColl.locationList.NotNullOrEmpty<Location>())
            {
                foreach (Location l in entityColl.locationList)
                {
                    // This check lets a cancel take effect between locations while ids are still
                    // being gathered.
                    if (ThreadWrapper.cancelled(bwWrap)) { return; }

                    // A location without providers adds nothing to the id set.
                    if (!l.providerList.NotNullOrEmpty<Provider>()) { continue; }

                    // Each location's ids are de-duplicated before they are appended, but the same
                    // id can still come from several locations; empidList removes those repeats.
                    ValneVo.AddRange<int>(ref allEmpidList, l.providerList
                        .Select(x => x.id)
                        .Distinct<int>()
                        .ToList<int>());
                }
            }

            // Top-level providers are added as well, so their records pass the filters even when
            // they are listed under no location.
            if (entityColl.providerList.NotNullOrEmpty<Provider>())
                ValneVo.AddRange<int>(ref allEmpidList, entityColl.providerList.Select(x => x.id).Distinct<int>().ToList<int>());

            // Stays null when no provider id was found. The empid test in both filters then fails
            // for every record, both lists end up empty, and all three passes are skipped.
            List<int> empidList = null;
            // Distinct keeps first occurrences, so gathered ids [4, 7, 7, 4, 9] become [4, 7, 9].
            if (allEmpidList.NotNullOrEmpty<int>())
                empidList = allEmpidList.Distinct<int>().ToList<int>();

            // Checked once more before the two full scans of the record list.
            if (ThreadWrapper.cancelled(bwWrap)) { return; }

            // Both lists stay null when there is no data container or it holds no records. Every
            // later section tests encDataWrapList with NotNullOrEmpty and is skipped in that case.
            List<DataWrapper> encDataWrapList = null;
            List<DataWrapper> smDataWrapList = null;

            if (patientDataContColl != null && patientDataContColl.dataWrapList.NotNullOrEmpty<DataWrapper>())
            {
                // An encounter is kept only if it has a start date, provider, location and account
                // id; its start date lies within the reporting period, with both ends inclusive;
                // and its location, its provider and, when patientIdList is non-empty, its patient
                // are all in scope. For example, an encounter starting exactly at
                // reportingPeriod.endDate is kept, while one a moment later is dropped.
                encDataWrapList = patientDataContColl.dataWrapList.Where(d =>
                    d.startDate.HasValue &&
                    d.empid.HasValue &&
                    d.locid.HasValue &&
                    d.dataType.HasValue &&
                    d.dataType.Value.Equals(EnumTypes.DataType.Encounter) &&
                    (!reportingPeriod.startDate.HasValue ||
                        (d.startDate.HasValue &&
                        reportingPeriod.startDate.HasValue &&
                        d.startDate.Value >= reportingPeriod.startDate.Value)) &&
                    (!reportingPeriod.endDate.HasValue ||
                        (d.startDate.HasValue &&
                        reportingPeriod.endDate.HasValue &&
                        d.startDate.Value <= reportingPeriod.endDate.Value)) &&
                    (d.locid.HasValue && locidList.NotNullOrEmpty<int>() && locidList.Any<int>(l => l == d.locid.Value)) &&
                    (d.empid.HasValue && empidList.NotNullOrEmpty<int>() && empidList.Any<int>(e => e == d.empid.Value)) &&
                    (d.acctid.HasValue && (!patientIdList.NotNullOrEmpty<int>() || patientIdList.Where<int>(p => p == d.acctid.Value).Any<int>()))
                    ).ToList<DataWrapper>();

                // Checked between the two scans, each of which walks every record in dataWrapList.
                if (ThreadWrapper.cancelled(bwWrap)) { return; }

                // Secure messages pass the same tests, so a message dated outside the reporting
                // period is never seen by any window, flag or numerator below.
                smDataWrapList = patientDataContColl.dataWrapList.Where(d =>
                    d.startDate.HasValue &&
                    d.empid.HasValue &&
                    d.locid.HasValue &&
                    d.dataType.HasValue &&
                    d.dataType.Value.Equals(EnumTypes.DataType.SecureMessage) &&
                    (!reportingPeriod.startDate.HasValue ||
                        (d.startDate.HasValue &&
                        reportingPeriod.startDate.HasValue &&
                        d.startDate.Value >= reportingPeriod.startDate.Value)) &&
                    (!reportingPeriod.endDate.HasValue ||
                        (d.startDate.HasValue &&
                        reportingPeriod.endDate.HasValue &&
                        d.startDate.Value <= reportingPeriod.endDate.Value)) &&
                    (d.locid.HasValue && locidList.NotNullOrEmpty<int>() && locidList.Any<int>(l => l == d.locid.Value)) &&
                    (d.empid.HasValue && empidList.NotNullOrEmpty<int>() && empidList.Any<int>(e => e == d.empid.Value)) &&
                    (d.acctid.HasValue && (!patientIdList.NotNullOrEmpty<int>() || patientIdList.Where<int>(p => p == d.acctid.Value).Any<int>()))
                    ).ToList<DataWrapper>();
            }

            //////////---------- STAGE 2 Modified
            if (incentiveProgramList.Any<EnumTypes.IncentiveProgram>(x => x == EnumTypes.IncentiveProgram.Stage2_Modified || x == EnumTypes.IncentiveProgram.Stage3) && entityColl.providerList.NotNullOrEmpty<Provider>() && encDataWrapList.NotNullOrEmpty<DataWrapper>())
            {
                // This section runs when Stage2_Modified or Stage3 is requested, the top-level
                // provider list is non-empty and at least one encounter passed filtering. Only
                // top-level providers are evaluated here; providers listed only under locations
                // help widen the filters but receive no Stage 2/3 results.
                if (ThreadWrapper.cancelled(bwWrap)) { return; }

                // The requested subset of the two programs is passed to patient.init, while each
                // provider is initialised with the full requested list.
                List<EnumTypes.IncentiveProgram> stage2Modified_ip_list = incentiveProgramList
                    .Where<EnumTypes.IncentiveProgram>(i => i == EnumTypes.IncentiveProgram.Stage2_Modified || i == EnumTypes.IncentiveProgram.Stage3)
                    .ToList<EnumTypes.IncentiveProgram>();

                foreach (Provider provider in entityColl.providerList)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) { return; }

                    // init runs before the encounter check, so a provider with no encounters is
                    // still initialised for this measure but receives no patients and no counts.
                    provider.init(MeasureTypeProp.Value, incentiveProgramList);

                    //provider encounters
                    List<DataWrapper> provider_encDataWrapList = encDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList<DataWrapper>();

                    //skip provider if no encounters
                    if (!provider_encDataWrapList.NotNullOrEmpty<DataWrapper>()) { continue; }

                    //provider secure messages
                    List<DataWrapper> provider_smDataWrapList = null;
                    // Stays null when no secure message passed filtering. The per-patient message
                    // lists then stay null and every flag stays false.
                    if (smDataWrapList.NotNullOrEmpty<DataWrapper>())
                    {
                        // Keeps this provider's messages from every in-scope location; this pass
                        // does not split by location.
                        provider_smDataWrapList = smDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList<DataWrapper>();
                    }

                    //incentive program results for this provider
                    //stage 2 Modified
                    IncentiveProgramMeasureResult ip_result__stage2M = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);

                    //stage 3
                    IncentiveProgramMeasureResult ip_result__stage3 = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);

                    //use these vars to store the number-of-patients-who-met-criteria values for this provider and then
                    //perform the measure calculation after totalling results at the end
                    int provider_total_resultNum = 0;
                    // Together with the result total above, this sums over the provider's
                    // patients. Each patient adds 0 or 1 to the result and 1 to the denominator,
                    // and the sums go to the provider once, after the patient loop. For example,
                    // three patients of whom two exchanged any message with this provider give 2
                    // and 3.
                    int provider_total_denomNum = 0;

                    #region per-patient evaluation
                    //patients
                    List<int> patientAcctidList = provider_encDataWrapList
                        .Where<DataWrapper>(d => d.acctid.HasValue)
                        .Select<DataWrapper, int>(d => d.acctid.Value)
                        .Distinct<int>()
                        .ToList<int>();

                    if (patientAcctidList.NotNullOrEmpty<int>())
                    {
                        // Each distinct account id in this provider's encounters is one patient
                        // and adds one to the provider's denominator.
                        foreach (int patientAcctid in patientAcctidList)
                        {
                            if (ThreadWrapper.cancelled(bwWrap)) { return; }

                            // Sorted ascending by start date because the window loop uses
                            // neighbouring encounters as boundaries; unsorted input would produce
                            // overlapping or misplaced windows.
                            List<DataWrapper> provider_patient_encDataWrapList = provider_encDataWrapList
                                .Where<DataWrapper>(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                .OrderBy<DataWrapper, DateTime?>(d => d.startDate)
                                .ToList<DataWrapper>();

                            // Guards the window loop, which reads element 0 onward.
                            if (!provider_patient_encDataWrapList.NotNullOrEmpty<DataWrapper>()) { continue; }

                            List<DataWrapper> provider_patient_smDataWrapList = null;
                            if (provider_smDataWrapList.NotNullOrEmpty<DataWrapper>())
                            {
                                // Only messages linking this patient and this provider, also
                                // sorted by date, so they line up with the encounter windows.
                                provider_patient_smDataWrapList = provider_smDataWrapList
                                    .Where<DataWrapper>(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                    .OrderBy<DataWrapper, DateTime?>(d => d.startDate)
                                    .ToList<DataWrapper>();
                            }

                            //add patient
                            Patient patient = null;
                            // The patient object comes back through the out parameter and is
                            // initialised for the requested Stage 2/3 programs before any of its
                            // results are read.
                            provider.addPatient(patientAcctid, out patient);
                            patient.init(MeasureTypeProp.Value, stage2Modified_ip_list);

                            //patient results
                            PatientMeasureResult pmr = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
                            PatientIncentiveProgramMeasureResult pmr_ip_result__stage2M = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
                            // Each program's patient result receives its own fresh template from
                            // getPatientSubResultList before any sub-result is fetched; the five
                            // fetches below expect all five entries to be present.
                            pmr_ip_result__stage2M.init(EnumTypes.IncentiveProgram.Stage2_Modified, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage2_Modified));

                            // The handles are fetched once so that the values computed after the
                            // window loop can be written straight into them. The Stage2_Modified
                            // and Stage3 handles receive identical values.
                            PatientMeasureSubResult patientSeenDuringOrOutsideReportingPeriod__stage2M = pmr_ip_result__stage2M.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult patientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod__stage2M = pmr_ip_result__stage2M.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod);
                            PatientMeasureSubResult providerRepliesToSecureMessageFromPatientOrAuthRepDuringOrAfterReportingPeriod__stage2M = pmr_ip_result__stage2M.getSubResultForDataType((int)PatientSubResultType.ProviderRepliesToSecureMessageFromPatientOrAuthRepDuringReportingPeriod);
                            PatientMeasureSubResult providerSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod__stage2M = pmr_ip_result__stage2M.getSubResultForDataType((int)PatientSubResultType.ProviderSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod);
                            PatientMeasureSubResult providerSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod__stage2M = pmr_ip_result__stage2M.getSubResultForDataType((int)PatientSubResultType.ProviderSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod);

                            PatientIncentiveProgramMeasureResult pmr_ip_result__stage3 = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);
                            // Stage3 is set up with the same template and fetches as
                            // Stage2_Modified, whichever of the two was actually requested.
                            pmr_ip_result__stage3.init(EnumTypes.IncentiveProgram.Stage3, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage3));

                            PatientMeasureSubResult patientSeenDuringOrOutsideReportingPeriod__stage3 = pmr_ip_result__stage3.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult patientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod__stage3 = pmr_ip_result__stage3.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod);
                            PatientMeasureSubResult providerRepliesToSecureMessageFromPatientOrAuthRepDuringOrAfterReportingPeriod__stage3 = pmr_ip_result__stage3.getSubResultForDataType((int)PatientSubResultType.ProviderRepliesToSecureMessageFromPatientOrAuthRepDuringReportingPeriod);
                            PatientMeasureSubResult providerSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod__stage3 = pmr_ip_result__stage3.getSubResultForDataType((int)PatientSubResultType.ProviderSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod);
                            PatientMeasureSubResult providerSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod__stage3 = pmr_ip_result__stage3.getSubResultForDataType((int)PatientSubResultType.ProviderSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod);

                            //patientSeenDuringOrOutsideReportingPeriod defaults to 0 unless all secure message requirements
                            //of the measure are met; in which case it changes value to the index of the encounter at which they were met
                            //in the list of encounters
                            int? i_patientSeenDuringOrOutsideReportingPeriod = null;

                            // Along with the three below, these are cumulative flags. Each becomes
                            // true if its pattern appears in any encounter window, regardless of
                            // the others, whereas the encounter index needs all four patterns in
                            // the same window.
                            bool patientOrAuthRepSentMessageToProviderDuringOrAfterReportingPeriod = false;
                            bool providerRepliedToSecureMessageDuringOrAfterReportingPeriod = false;
                            bool providerSentMessageToPatientOrAuthRepDuringOrAfterReportingPeriod = false;
                            bool providerSentMessageToProviderIncludingPatientOrAuthRepDuringOrAfterReportingPeriod = false;

                            // Walks the encounters in date order. Window i runs from encounter i's
                            // start (inclusive) to encounter i+1's start (exclusive); the first
                            // window also takes earlier messages and the last takes everything
                            // later, so each of the patient's messages falls in exactly one
                            // window.
                            for (int i = 0; i < provider_patient_encDataWrapList.Count<DataWrapper>(); i++)
                            {
                                // Checked per encounter because each iteration re-filters the
                                // patient's whole message list.
                                if (ThreadWrapper.cancelled(bwWrap)) { return; }

                                // startDate.Value is read without a check here and in the window
                                // filter because the encounter filter required a start date.
                                DataWrapper encDataWrap_curr = provider_patient_encDataWrapList.ElementAt(i);
                                DataWrapper encDataWrap_next = null;
                                // The next encounter stays null for the last one, which leaves the
                                // last window open-ended.
                                if (i + 1 < provider_patient_encDataWrapList.Count<DataWrapper>())
                                    encDataWrap_next = provider_patient_encDataWrapList.ElementAt(i + 1);

                                //patient: secure messages within the bounds of a SPECIFIC encounter,
                                //that is, (encounter(i).time <= secure message.time < encounter(i+1).time);
                                //for the first encounter, secure messages before it are included as well
                                List<DataWrapper> provider_patient_smDataWrapList_timeLimited = null;
                                // When the patient has no messages with this provider, the window
                                // list stays null and all four tests below are skipped.
                                if (provider_patient_smDataWrapList.NotNullOrEmpty<DataWrapper>())
                                {
                                    // Example: encounters on 5 Jan and 10 Feb, and messages on 1
                                    // Jan, 20 Jan, 10 Feb and 1 Mar. Window 0 gets 1 Jan and 20
                                    // Jan; window 1 gets 10 Feb and 1 Mar. Two encounters with the
                                    // same start give the earlier one an empty window, apart from
                                    // the pre-first messages when it is encounter 0.
                                    provider_patient_smDataWrapList_timeLimited = provider_patient_smDataWrapList
                                        .Where<DataWrapper>(d =>
                                            d.startDate.HasValue &&
                                            (((d.startDate.Value >= encDataWrap_curr.startDate.Value) &&
                                            (encDataWrap_next == null || d.startDate.Value < encDataWrap_next.startDate.Value)) ||
                                            (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value))
                                        ).OrderBy<DataWrapper, DateTime?>(d => d.startDate)
                                        .ToList<DataWrapper>();
                                }

                                //bools
                                bool patientOrAuthRepSentMessageToProvider = false;
                                // These flags are reset for every window, so they describe only
                                // the current encounter's messages.
                                bool providerRepliedToSecureMessage = false;
                                bool providerSentMessageToPatientOrAuthRep = false;
                                bool providerSentMessageToProviderIncludingPatientOrAuthRep = false;

                                // All four tests cast data to SecureMessage, so every record typed
                                // SecureMessage must carry a SecureMessage object or the cast
                                // throws.
                                if (provider_patient_smDataWrapList_timeLimited.NotNullOrEmpty<DataWrapper>())
                                {
                                    // Only direct patient-to-provider messages count; a message
                                    // with receiver2 set is excluded even if its sender and
                                    // receiver match.
                                    patientOrAuthRepSentMessageToProvider = provider_patient_smDataWrapList_timeLimited.Any<DataWrapper>(d =>
                                         ((SecureMessage)d.data).sender.HasValue && ((SecureMessage)d.data).sender.Value.Equals(SecureMessage.EntityType.PatientOrAuthRep) &&
                                         ((SecureMessage)d.data).receiver.HasValue && ((SecureMessage)d.data).receiver.Value.Equals(SecureMessage.EntityType.Provider) &&
                                         !((SecureMessage)d.data).receiver2.HasValue
                                    );

                                    // The reply test and the non-reply test differ only in the
                                    // reply flag, so one provider-to-patient message can satisfy
                                    // one of them but never both. A window needs one message of
                                    // each kind to pass both.
                                    providerRepliedToSecureMessage = provider_patient_smDataWrapList_timeLimited.Any<DataWrapper>(d =>
                                         ((SecureMessage)d.data).sender.HasValue && ((SecureMessage)d.data).sender.Value.Equals(SecureMessage.EntityType.Provider) &&
                                         ((SecureMessage)d.data).receiver.HasValue && ((SecureMessage)d.data).receiver.Value.Equals(SecureMessage.EntityType.PatientOrAuthRep) &&
                                         !((SecureMessage)d.data).receiver2.HasValue &&
                                         ((SecureMessage)d.data).reply
                                    );

                                    // Like the reply test, this one excludes messages that have
                                    // receiver2 set.
                                    providerSentMessageToPatientOrAuthRep = provider_patient_smDataWrapList_timeLimited.Any<DataWrapper>(d =>
                                         ((SecureMessage)d.data).sender.HasValue && ((SecureMessage)d.data).sender.Value.Equals(SecureMessage.EntityType.Provider) &&
                                         ((SecureMessage)d.data).receiver.HasValue && ((SecureMessage)d.data).receiver.Value.Equals(SecureMessage.EntityType.PatientOrAuthRep) &&
                                         !((SecureMessage)d.data).receiver2.HasValue &&
                                         !((SecureMessage)d.data).reply
                                    );

                                    // A provider-to-provider message counts only when receiver2 is
                                    // PatientOrAuthRep. The reply flag is not examined, so replies
                                    // and new messages both qualify.
                                    providerSentMessageToProviderIncludingPatientOrAuthRep = provider_patient_smDataWrapList_timeLimited.Any<DataWrapper>(d =>
                                         ((SecureMessage)d.data).sender.HasValue && ((SecureMessage)d.data).sender.Value.Equals(SecureMessage.EntityType.Provider) &&
                                         ((SecureMessage)d.data).receiver.HasValue && ((SecureMessage)d.data).receiver.Value.Equals(SecureMessage.EntityType.Provider) &&
                                         ((SecureMessage)d.data).receiver2.HasValue && ((SecureMessage)d.data).receiver2.Value.Equals(SecureMessage.EntityType.PatientOrAuthRep)
                                    );
                                }

                                //if secure messages meeting all criteria found for this encounter,
                                //store the index number of the encounter; criteria met at any
                                //encounter are remembered separately
                                if (patientOrAuthRepSentMessageToProvider &
                                    providerRepliedToSecureMessage &
                                    providerSentMessageToPatientOrAuthRep &
                                    providerSentMessageToProviderIncludingPatientOrAuthRep)
                                    i_patientSeenDuringOrOutsideReportingPeriod = i;

                                // The index set just above is overwritten by each window that
                                // passes all four tests, so after the loop it points at the last
                                // such encounter. The cumulative flags set from here on are never
                                // cleared by later windows.
                                if (patientOrAuthRepSentMessageToProvider)
                                    patientOrAuthRepSentMessageToProviderDuringOrAfterReportingPeriod = true;

                                if (providerRepliedToSecureMessage)
                                    providerRepliedToSecureMessageDuringOrAfterReportingPeriod = true;

                                if (providerSentMessageToPatientOrAuthRep)
                                    providerSentMessageToPatientOrAuthRepDuringOrAfterReportingPeriod = true;

                                if (providerSentMessageToProviderIncludingPatientOrAuthRep)
                                    providerSentMessageToProviderIncludingPatientOrAuthRepDuringOrAfterReportingPeriod = true;
                            }

                            //stage 2 modified
                            int result__patientSeenDuringReportingPeriod__stage2M = 0;
                            // Example: if windows 0 and 2 both passed all four tests, the index
                            // ends at 2 and 3 is stored. If no window did, it stays null and 0 is
                            // stored.
                            if (i_patientSeenDuringOrOutsideReportingPeriod.HasValue)
                                result__patientSeenDuringReportingPeriod__stage2M = i_patientSeenDuringOrOutsideReportingPeriod.Value + 1;//+1 to offset 0-based index
                            // The same encounter position is computed once and written to both
                            // Stage2_Modified and Stage3.
                            patientSeenDuringOrOutsideReportingPeriod__stage2M.intValue = result__patientSeenDuringReportingPeriod__stage2M;

                            // The message flags hold the cumulative any-window values, so they can
                            // all be true while intValue is 0, when the patterns appeared in
                            // different windows.
                            patientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod__stage2M.boolValue = patientOrAuthRepSentMessageToProviderDuringOrAfterReportingPeriod;

                            providerRepliesToSecureMessageFromPatientOrAuthRepDuringOrAfterReportingPeriod__stage2M.boolValue = providerRepliedToSecureMessageDuringOrAfterReportingPeriod;

                            providerSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod__stage2M.boolValue = providerSentMessageToPatientOrAuthRepDuringOrAfterReportingPeriod;

                            providerSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod__stage2M.boolValue = providerSentMessageToProviderIncludingPatientOrAuthRepDuringOrAfterReportingPeriod;

                            //stage 3
                            int result__patientSeenDuringReportingPeriod__stage3 = 0;
                            if (i_patientSeenDuringOrOutsideReportingPeriod.HasValue)
                                result__patientSeenDuringReportingPeriod__stage3 = i_patientSeenDuringOrOutsideReportingPeriod.Value + 1;//+1 to offset 0-based index
                            patientSeenDuringOrOutsideReportingPeriod__stage3.intValue = result__patientSeenDuringReportingPeriod__stage3;

                            patientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod__stage3.boolValue = patientOrAuthRepSentMessageToProviderDuringOrAfterReportingPeriod;

                            providerRepliesToSecureMessageFromPatientOrAuthRepDuringOrAfterReportingPeriod__stage3.boolValue = providerRepliedToSecureMessageDuringOrAfterReportingPeriod;

                            providerSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod__stage3.boolValue = providerSentMessageToPatientOrAuthRepDuringOrAfterReportingPeriod;

                            providerSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod__stage3.boolValue = providerSentMessageToProviderIncludingPatientOrAuthRepDuringOrAfterReportingPeriod;

                            //numerator
                            int patient_resultNum = 0;
                            // The numerator is 1 for any secure message between this patient and
                            // this provider that passed the filters, whatever its sender, receiver
                            // or reply flag. The four pattern tests above do not affect it.
                            if (provider_patient_smDataWrapList.NotNullOrEmpty<DataWrapper>())
                                patient_resultNum++;

                            //denominator
                            int patient_denomNum = 0;
                            // Each patient counts once in the denominator however many encounters
                            // they had.
                            if (provider_patient_encDataWrapList.NotNullOrEmpty<DataWrapper>())
                                patient_denomNum++;

                            // Both programs' patient results are incremented with the same counts,
                            // even though patient.init received only the requested subset.
                            IncentiveProgramMeasureResult.incrementResults(pmr_ip_result__stage2M, patient_resultNum, patient_denomNum);
                            IncentiveProgramMeasureResult.incrementResults(pmr_ip_result__stage3, patient_resultNum, patient_denomNum);

                            // Running totals feed the provider-level increments after the patient
                            // loop.
                            provider_total_resultNum += patient_resultNum;
                            provider_total_denomNum += patient_denomNum;
                        }//foreach patient

                        //increment provider's totals
                        IncentiveProgramMeasureResult.incrementResults(ip_result__stage2M, provider_total_resultNum, provider_total_denomNum);
                        // Both programs receive the provider's totals once, after all its
                        // patients, whichever of the two was requested.
                        IncentiveProgramMeasureResult.incrementResults(ip_result__stage3, provider_total_resultNum, provider_total_denomNum);
                    }//if patients
                    #endregion
                }//foreach provider
            }//end of stage2/3


            //////////---------- ACI Transition and ACI
            if (incentiveProgramList.Any<EnumTypes.IncentiveProgram>(x => x == EnumTypes.IncentiveProgram.ACI_Transition || x == EnumTypes.IncentiveProgram.ACI) && entityColl.locationList.NotNullOrEmpty<Location>() && encDataWrapList.NotNullOrEmpty<DataWrapper>())
            {
                // This section runs when ACI_Transition or ACI is requested, there is at least one
                // location and some encounter passed filtering. It makes two passes over the
                // locations: the first fills provider and patient results within each location,
                // and the second fills location-level patient results and totals.
                if (ThreadWrapper.cancelled(bwWrap)) { return; }

                // The requested subset of the two ACI programs is used for location and patient
                // init.
                List<EnumTypes.IncentiveProgram> aciTransition_aci_list = incentiveProgramList
                    .Where<EnumTypes.IncentiveProgram>(i => i == EnumTypes.IncentiveProgram.ACI_Transition || i == EnumTypes.IncentiveProgram.ACI)
                    .ToList<EnumTypes.IncentiveProgram>();

                //LOCATION - PASS 1: per-provider results within each location

                foreach (Location location in entityColl.locationList)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) { return; }

                    // Location init runs before the skips, so locations without providers or
                    // encounters are still initialised; pass 2 initialises each location again.
                    location.init(MeasureTypeProp.Value, aciTransition_aci_list);

                    //skip location if no providers
                    if (!location.providerList.NotNullOrEmpty<Provider>()) { continue; }

                    //location encounters
                    List<DataWrapper> location_encDataWrapList = encDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList<DataWrapper>();

                    //skip location if no encounters
                    if (!location_encDataWrapList.NotNullOrEmpty<DataWrapper>()) { continue; }

                    //location secure messages
                    List<DataWrapper> location_smDataWrapList = null;
                    // These are the location's messages with any provider. Pass 1 narrows them per
                    // provider for the window tests, while the numerators use broader lists.
                    if (smDataWrapList.NotNullOrEmpty<DataWrapper>()) { location_smDataWrapList = smDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList<DataWrapper>(); }


                    //incentive program results for this location
                    //aci transition
                    IncentiveProgramMeasureResult ip_result__aciTransition = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                    //aci
                    IncentiveProgramMeasureResult ip_result__aci = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                    #region per-provider evaluation (pass 1)
                    //providers
                    foreach (Provider provider in location.providerList)
                    {
                        // Checked once per provider of the location.
                        if (ThreadWrapper.cancelled(bwWrap)) { return; }

                        // A provider listed under several locations is initialised and evaluated
                        // once per location, and gets one incrementResults call per location, each
                        // with that location's counts.
                        provider.init(MeasureTypeProp.Value, incentiveProgramList);

                        //provider encounters
                        List<DataWrapper> provider_encDataWrapList = location_encDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList<DataWrapper>();

                        //provider secure messages
                        List<DataWrapper> provider_location_smDataWrapList = null;
                        // Holds messages between this provider and patients at this location only;
                        // these decide the four pattern flags.
                        if (location_smDataWrapList.NotNullOrEmpty<DataWrapper>()) { provider_location_smDataWrapList = location_smDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList<DataWrapper>(); }

                        List<DataWrapper> provider_smDataWrapList = null;
                        // Holds this provider's messages from every in-scope location. Only the
                        // numerator reads these, so a message exchanged at another location still
                        // counts for a patient seen at this one.
                        if (smDataWrapList.NotNullOrEmpty<DataWrapper>()) { provider_smDataWrapList = smDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList<DataWrapper>(); }


                        //incentive program results for this provider
                        //aci transition
                        IncentiveProgramMeasureResult ip_result__l_aciTransition = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                        //aci
                        IncentiveProgramMeasureResult ip_result__l_aci = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                        //use these vars to store the number-of-patients-who-met-criteria values for this provider and then
                        //perform the measure calculation after totalling results at the end
                        int provider_total_resultNum = 0;
                        // Together with the result total above, this holds the provider's totals
                        // for this location only. A provider with no encounters here has an empty
                        // patient list, so neither its patients nor these totals reach any result.
                        int provider_total_denomNum = 0;

                        #region per-patient evaluation
                        //patients
                        List<int> patientAcctidList = provider_encDataWrapList
                            .Where<DataWrapper>(d => d.acctid.HasValue)
                            .Select<DataWrapper, int>(d => d.acctid.Value)
                            .Distinct<int>()
                            .ToList<int>();

                        if (patientAcctidList.NotNullOrEmpty<int>())
                        {
                            // Each distinct account id among this provider's encounters at this
                            // location is one patient.
                            foreach (int patientAcctid in patientAcctidList)
                            {
                                if (ThreadWrapper.cancelled(bwWrap)) { return; }

                                // Sorted by date for the same window logic as in the Stage 2/3
                                // loop.
                                List<DataWrapper> provider_patient_encDataWrapList = provider_encDataWrapList
                                    .Where<DataWrapper>(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                    .OrderBy<DataWrapper, DateTime?>(d => d.startDate)
                                    .ToList<DataWrapper>();

                                // Guards the window loop, which reads element 0 onward.
                                if (!provider_patient_encDataWrapList.NotNullOrEmpty<DataWrapper>()) { continue; }

                                // Each patient gets two message lists: this one, limited to the
                                // location, for the windows, and the provider-wide one below for
                                // the numerator.
                                List<DataWrapper> provider_patient_location_smDataWrapList = null;
                                if (provider_location_smDataWrapList.NotNullOrEmpty<DataWrapper>())
                                {
                                    provider_patient_location_smDataWrapList = provider_location_smDataWrapList
                                        .Where<DataWrapper>(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                        .OrderBy<DataWrapper, DateTime?>(d => d.startDate)
                                        .ToList<DataWrapper>();
                                }

                                List<DataWrapper> provider_patient_smDataWrapList = null;
                                if (provider_smDataWrapList.NotNullOrEmpty<DataWrapper>())
                                {
                                    // Holds the patient's messages with this provider from any
                                    // in-scope location, sorted like the others; only the
                                    // numerator uses it.
                                    provider_patient_smDataWrapList = provider_smDataWrapList
                                        .Where<DataWrapper>(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                        .OrderBy<DataWrapper, DateTime?>(d => d.startDate)
                                        .ToList<DataWrapper>();
                                }


                                //add patient
                                Patient patient = null;
                                // As in Stage 2/3, the patient is attached to the provider, but
                                // here it is initialised with the ACI subset.
                                provider.addPatient(patientAcctid, out patient);
                                patient.init(MeasureTypeProp.Value, aciTransition_aci_list);

                                //patient results
                                PatientMeasureResult pmr = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
                                //aci transition
                                PatientIncentiveProgramMeasureResult pmr_ip_result__aciTransition = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                                // Each ACI program result gets its own fresh template before its
                                // five handles are fetched.
                                pmr_ip_result__aciTransition.init(EnumTypes.IncentiveProgram.ACI_Transition, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition));

                                PatientMeasureSubResult patientSeenDuringOrOutsideReportingPeriod__aciTransition = pmr_ip_result__aciTransition.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                                PatientMeasureSubResult patientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod__aciTransition = pmr_ip_result__aciTransition.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod);
                                PatientMeasureSubResult providerRepliesToSecureMessageFromPatientOrAuthRepDuringOrAfterReportingPeriod__aciTransition = pmr_ip_result__aciTransition.getSubResultForDataType((int)PatientSubResultType.ProviderRepliesToSecureMessageFromPatientOrAuthRepDuringReportingPeriod);
                                PatientMeasureSubResult providerSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod__aciTransition = pmr_ip_result__aciTransition.getSubResultForDataType((int)PatientSubResultType.ProviderSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod);
                                PatientMeasureSubResult providerSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod__aciTransition = pmr_ip_result__aciTransition.getSubResultForDataType((int)PatientSubResultType.ProviderSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod);

                                //aci
                                PatientIncentiveProgramMeasureResult pmr_ip_result__aci = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                                // ACI is set up exactly like ACI_Transition and receives identical
                                // values below.
                                pmr_ip_result__aci.init(EnumTypes.IncentiveProgram.ACI, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));

                                PatientMeasureSubResult patientSeenDuringOrOutsideReportingPeriod__aci = pmr_ip_result__aci.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                                PatientMeasureSubResult patientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod__aci = pmr_ip_result__aci.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod);
                                PatientMeasureSubResult providerRepliesToSecureMessageFromPatientOrAuthRepDuringOrAfterReportingPeriod__aci = pmr_ip_result__aci.getSubResultForDataType((int)PatientSubResultType.ProviderRepliesToSecureMessageFromPatientOrAuthRepDuringReportingPeriod);
                                PatientMeasureSubResult providerSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod__aci = pmr_ip_result__aci.getSubResultForDataType((int)PatientSubResultType.ProviderSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod);
                                PatientMeasureSubResult providerSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod__aci = pmr_ip_result__aci.getSubResultForDataType((int)PatientSubResultType.ProviderSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod);

                                //patientSeenDuringOrOutsideReportingPeriod defaults to 0 unless all secure message requirements
                                //of the measure are met; in which case it changes value to the index of the encounter at which they were met
                                //in the list of encounters
                                int? i_patientSeenDuringOrOutsideReportingPeriod = null;

                                // Along with the three below, these are cumulative flags with the
                                // same any-window meaning as in Stage 2/3.
                                bool patientOrAuthRepSentMessageToProviderDuringOrAfterReportingPeriod = false;
                                bool providerRepliedToSecureMessageDuringOrAfterReportingPeriod = false;
                                bool providerSentMessageToPatientOrAuthRepDuringOrAfterReportingPeriod = false;
                                bool providerSentMessageToProviderIncludingPatientOrAuthRepDuringOrAfterReportingPeriod = false;

                                // Uses the same window rule as before, applied to the
                                // location-limited messages: each message of this patient,
                                // provider and location lands in exactly one encounter window.
                                for (int i = 0; i < provider_patient_encDataWrapList.Count<DataWrapper>(); i++)
                                {
                                    if (ThreadWrapper.cancelled(bwWrap)) { return; }

                                    DataWrapper encDataWrap_curr = provider_patient_encDataWrapList.ElementAt(i);
                                    DataWrapper encDataWrap_next = null;
                                    // A null next encounter leaves the last window open-ended.
                                    if (i + 1 < provider_patient_encDataWrapList.Count<DataWrapper>())
                                        encDataWrap_next = provider_patient_encDataWrapList.ElementAt(i + 1);

                                    //patient: secure messages within the bounds of a SPECIFIC encounter,
                                    //that is, (encounter(i).time <= secure message.time < encounter(i+1).time);
                                    //for the first encounter, secure messages before it are included as well
                                    List<DataWrapper> provider_patient_location_smDataWrapList_timeLimited = null;
                                    // Null when the provider has no messages for this patient at
                                    // this location; all four flags then stay false in every
                                    // window.
                                    if (provider_patient_location_smDataWrapList.NotNullOrEmpty<DataWrapper>())
                                    {
                                        provider_patient_location_smDataWrapList_timeLimited = provider_patient_location_smDataWrapList
                                            .Where<DataWrapper>(d =>
                                                d.startDate.HasValue &&
                                                (((d.startDate.Value >= encDataWrap_curr.startDate.Value) &&
                                                (encDataWrap_next == null || d.startDate.Value < encDataWrap_next.startDate.Value)) ||
                                                (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value))
                                            ).OrderBy<DataWrapper, DateTime?>(d => d.startDate)
                                            .ToList<DataWrapper>();
                                    }

                                    //bools
                                    bool patientOrAuthRepSentMessageToProvider = false;
                                    bool providerRepliedToSecureMessage = false;
                                    bool providerSentMessageToPatientOrAuthRep = false;
                                    bool providerSentMessageToProviderIncludingPatientOrAuthRep = false;

                                    // The four pattern tests match those in the other two loops
                                    // exactly, so a change to the criteria in one place needs the
                                    // same change in the others.
                                    if (provider_patient_location_smDataWrapList_timeLimited.NotNullOrEmpty<DataWrapper>())
                                    {
                                        // Direct patient-to-provider messages only; receiver2 must
                                        // be unset.
                                        patientOrAuthRepSentMessageToProvider = provider_patient_location_smDataWrapList_timeLimited.Any<DataWrapper>(d =>
                                             ((SecureMessage)d.data).sender.HasValue && ((SecureMessage)d.data).sender.Value.Equals(SecureMessage.EntityType.PatientOrAuthRep) &&
                                             ((SecureMessage)d.data).receiver.HasValue && ((SecureMessage)d.data).receiver.Value.Equals(SecureMessage.EntityType.Provider) &&
                                             !((SecureMessage)d.data).receiver2.HasValue
                                        );

                                        // The reply test and the non-reply test differ only in the
                                        // reply flag.
                                        providerRepliedToSecureMessage = provider_patient_location_smDataWrapList_timeLimited.Any<DataWrapper>(d =>
                                             ((SecureMessage)d.data).sender.HasValue && ((SecureMessage)d.data).sender.Value.Equals(SecureMessage.EntityType.Provider) &&
                                             ((SecureMessage)d.data).receiver.HasValue && ((SecureMessage)d.data).receiver.Value.Equals(SecureMessage.EntityType.PatientOrAuthRep) &&
                                             !((SecureMessage)d.data).receiver2.HasValue &&
                                             ((SecureMessage)d.data).reply
                                        );

                                        providerSentMessageToPatientOrAuthRep = provider_patient_location_smDataWrapList_timeLimited.Any<DataWrapper>(d =>
                                             ((SecureMessage)d.data).sender.HasValue && ((SecureMessage)d.data).sender.Value.Equals(SecureMessage.EntityType.Provider) &&
                                             ((SecureMessage)d.data).receiver.HasValue && ((SecureMessage)d.data).receiver.Value.Equals(SecureMessage.EntityType.PatientOrAuthRep) &&
                                             !((SecureMessage)d.data).receiver2.HasValue &&
                                             !((SecureMessage)d.data).reply
                                        );

                                        // Provider-to-provider messages count only when receiver2
                                        // is PatientOrAuthRep, reply or not.
                                        providerSentMessageToProviderIncludingPatientOrAuthRep = provider_patient_location_smDataWrapList_timeLimited.Any<DataWrapper>(d =>
                                             ((SecureMessage)d.data).sender.HasValue && ((SecureMessage)d.data).sender.Value.Equals(SecureMessage.EntityType.Provider) &&
                                             ((SecureMessage)d.data).receiver.HasValue && ((SecureMessage)d.data).receiver.Value.Equals(SecureMessage.EntityType.Provider) &&
                                             ((SecureMessage)d.data).receiver2.HasValue && ((SecureMessage)d.data).receiver2.Value.Equals(SecureMessage.EntityType.PatientOrAuthRep)
                                        );
                                    }

                                    //if secure messages meeting all criteria found for this encounter,
                                    //store the index number of the encounter; criteria met at any
                                    //encounter are remembered separately
                                    if (patientOrAuthRepSentMessageToProvider &
                                        providerRepliedToSecureMessage &
                                        providerSentMessageToPatientOrAuthRep &
                                        providerSentMessageToProviderIncludingPatientOrAuthRep)
                                        i_patientSeenDuringOrOutsideReportingPeriod = i;

                                    // The index above keeps the last window that passed all four
                                    // tests. These flags, once set, are never cleared by later
                                    // windows.
                                    if (patientOrAuthRepSentMessageToProvider)
                                        patientOrAuthRepSentMessageToProviderDuringOrAfterReportingPeriod = true;

                                    if (providerRepliedToSecureMessage)
                                        providerRepliedToSecureMessageDuringOrAfterReportingPeriod = true;

                                    if (providerSentMessageToPatientOrAuthRep)
                                        providerSentMessageToPatientOrAuthRepDuringOrAfterReportingPeriod = true;

                                    if (providerSentMessageToProviderIncludingPatientOrAuthRep)
                                        providerSentMessageToProviderIncludingPatientOrAuthRepDuringOrAfterReportingPeriod = true;
                                }

                                //aci transition
                                int result__patientSeenDuringReportingPeriod__aciTransition = 0;
                                // Encoded as in Stage 2/3: 0 means no window passed all four
                                // tests, and n means the nth encounter (counting from 1) was the
                                // last that did.
                                if (i_patientSeenDuringOrOutsideReportingPeriod.HasValue)
                                    result__patientSeenDuringReportingPeriod__aciTransition = i_patientSeenDuringOrOutsideReportingPeriod.Value + 1;//+1 to offset 0-based index
                                // The same position is written to ACI_Transition and ACI.
                                patientSeenDuringOrOutsideReportingPeriod__aciTransition.intValue = result__patientSeenDuringReportingPeriod__aciTransition;

                                patientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod__aciTransition.boolValue = patientOrAuthRepSentMessageToProviderDuringOrAfterReportingPeriod;

                                providerRepliesToSecureMessageFromPatientOrAuthRepDuringOrAfterReportingPeriod__aciTransition.boolValue = providerRepliedToSecureMessageDuringOrAfterReportingPeriod;

                                providerSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod__aciTransition.boolValue = providerSentMessageToPatientOrAuthRepDuringOrAfterReportingPeriod;

                                providerSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod__aciTransition.boolValue = providerSentMessageToProviderIncludingPatientOrAuthRepDuringOrAfterReportingPeriod;

                                //aci
                                int result__patientSeenDuringReportingPeriod__aci = 0;
                                if (i_patientSeenDuringOrOutsideReportingPeriod.HasValue)
                                    result__patientSeenDuringReportingPeriod__aci = i_patientSeenDuringOrOutsideReportingPeriod.Value + 1;//+1 to offset 0-based index
                                patientSeenDuringOrOutsideReportingPeriod__aci.intValue = result__patientSeenDuringReportingPeriod__aci;

                                patientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod__aci.boolValue = patientOrAuthRepSentMessageToProviderDuringOrAfterReportingPeriod;

                                providerRepliesToSecureMessageFromPatientOrAuthRepDuringOrAfterReportingPeriod__aci.boolValue = providerRepliedToSecureMessageDuringOrAfterReportingPeriod;

                                providerSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod__aci.boolValue = providerSentMessageToPatientOrAuthRepDuringOrAfterReportingPeriod;

                                providerSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod__aci.boolValue = providerSentMessageToProviderIncludingPatientOrAuthRepDuringOrAfterReportingPeriod;

                                //numerator
                                int patient_resultNum = 0;
                                // The numerator reads the provider-wide list, not the
                                // location-limited one, so it can be 1 even when every flag is
                                // false.
                                if (provider_patient_smDataWrapList.NotNullOrEmpty<DataWrapper>()) patient_resultNum++;

                                //denominator
                                int patient_denomNum = 0;
                                // Each patient counts once in the denominator.
                                if (provider_patient_encDataWrapList.NotNullOrEmpty<DataWrapper>()) patient_denomNum++;

                                // Both ACI programs' patient results receive the same counts.
                                IncentiveProgramMeasureResult.incrementResults(pmr_ip_result__aciTransition, patient_resultNum, patient_denomNum);
                                IncentiveProgramMeasureResult.incrementResults(pmr_ip_result__aci, patient_resultNum, patient_denomNum);

                                // These running totals are pushed to the provider's ACI results
                                // after the patient loop.
                                provider_total_resultNum += patient_resultNum;
                                provider_total_denomNum += patient_denomNum;
                            }//foreach patient

                            //increment provider's totals
                            IncentiveProgramMeasureResult.incrementResults(ip_result__l_aciTransition, provider_total_resultNum, provider_total_denomNum);
                            // These are the provider's totals for this location; a provider listed
                            // under two locations receives two such calls.
                            IncentiveProgramMeasureResult.incrementResults(ip_result__l_aci, provider_total_resultNum, provider_total_denomNum);
                        }//if patients
                        #endregion
                    }//foreach provider
                    #endregion
                }

                //LOCATION - PASS 2: per-patient results for each location

                foreach (Location location in entityColl.locationList)
                {
                    // Pass 2 repeats pass 1's location filtering and skips, but evaluates each
                    // patient across every provider's encounters at the location.
                    if (ThreadWrapper.cancelled(bwWrap)) { return; }

                    // This is the second init of the same location within this evaluate call; pass
                    // 1 already made the first.
                    location.init(MeasureTypeProp.Value, aciTransition_aci_list);

                    //skip location if no providers
                    if (!location.providerList.NotNullOrEmpty<Provider>()) { continue; }

                    //location encounters
                    List<DataWrapper> location_encDataWrapList = encDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList<DataWrapper>();

                    //skip location if no encounters
                    if (!location_encDataWrapList.NotNullOrEmpty<DataWrapper>()) { continue; }

                    //location secure messages
                    List<DataWrapper> location_smDataWrapList = null;
                    // Holds messages at this location with any provider; pass 2 uses them, per
                    // patient, for the windows.
                    if (smDataWrapList.NotNullOrEmpty<DataWrapper>()) { location_smDataWrapList = smDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList<DataWrapper>(); }

                    //incentive program results for this location
                    //aci transition
                    IncentiveProgramMeasureResult ip_result__aciTransition = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                    //aci
                    IncentiveProgramMeasureResult ip_result__aci = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                    // Location encounters include those of every in-scope provider at this
                    // location, including providers listed only at top level or under another
                    // location, because the filter checked empid against the combined id set.
                    // Together with the denominator total below, this sums over the location's
                    // patients and goes to the location results after the loop.
                    int location_total_resultNum = 0;
                    int location_total_denomNum = 0;

                    #region per-patient evaluation (pass 2)
                    //patients
                    List<int> patientAcctidList = location_encDataWrapList
                        .Where<DataWrapper>(d => d.acctid.HasValue)
                        .Select<DataWrapper, int>(d => d.acctid.Value)
                        .Distinct<int>()
                        .ToList<int>();

                    // Each distinct patient counts once for the location even when several
                    // providers saw them there.
                    if (patientAcctidList.NotNullOrEmpty<int>())
                    {
                        foreach (int patientAcctid in patientAcctidList)
                        {
                            if (ThreadWrapper.cancelled(bwWrap)) { return; }

                            // Holds all of this patient's encounters at the location, by any
                            // provider, sorted for the window loop.
                            List<DataWrapper> location_patient_encDataWrapList = location_encDataWrapList
                                .Where<DataWrapper>(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                .OrderBy<DataWrapper, DateTime?>(d => d.startDate)
                                .ToList<DataWrapper>();

                            // Guards the window loop, which reads element 0 onward.
                            if (!location_patient_encDataWrapList.NotNullOrEmpty<DataWrapper>()) { continue; }

                            List<DataWrapper> location_patient_smDataWrapList = null;
                            if (location_smDataWrapList.NotNullOrEmpty<DataWrapper>())
                            {
                                // Holds the patient's messages at this location with any provider,
                                // sorted; these decide the four flags.
                                location_patient_smDataWrapList = location_smDataWrapList
                                    .Where<DataWrapper>(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                    .OrderBy<DataWrapper, DateTime?>(d => d.startDate)
                                    .ToList<DataWrapper>();
                            }

                            List<DataWrapper> patient_smDataWrapList = null;
                            if (smDataWrapList.NotNullOrEmpty<DataWrapper>())
                            {
                                // Holds the patient's messages with any provider at any in-scope
                                // location. Only the numerator reads these, so a location's
                                // numerator can count messages exchanged elsewhere.
                                patient_smDataWrapList = smDataWrapList
                                    .Where<DataWrapper>(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid))
                                    .OrderBy<DataWrapper, DateTime?>(d => d.startDate)
                                    .ToList<DataWrapper>();
                            }

                            //add patient
                            Patient patient = null;
                            // Here the patient is attached to the location, which gives
                            // location-level patient results kept apart from the provider-level
                            // ones made in pass 1.
                            location.addPatient(patientAcctid, out patient);
                            patient.init(MeasureTypeProp.Value, aciTransition_aci_list);

                            //patient results
                            PatientMeasureResult pmr = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
                            //aci transition
                            PatientIncentiveProgramMeasureResult pmr_ip_result__aciTransition = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                            // Each ACI program result gets its own fresh template before its five
                            // handles are fetched.
                            pmr_ip_result__aciTransition.init(EnumTypes.IncentiveProgram.ACI_Transition, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition));

                            PatientMeasureSubResult patientSeenDuringOrOutsideReportingPeriod__aciTransition = pmr_ip_result__aciTransition.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult patientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod__aciTransition = pmr_ip_result__aciTransition.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod);
                            PatientMeasureSubResult providerRepliesToSecureMessageFromPatientOrAuthRepDuringOrAfterReportingPeriod__aciTransition = pmr_ip_result__aciTransition.getSubResultForDataType((int)PatientSubResultType.ProviderRepliesToSecureMessageFromPatientOrAuthRepDuringReportingPeriod);
                            PatientMeasureSubResult providerSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod__aciTransition = pmr_ip_result__aciTransition.getSubResultForDataType((int)PatientSubResultType.ProviderSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod);
                            PatientMeasureSubResult providerSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod__aciTransition = pmr_ip_result__aciTransition.getSubResultForDataType((int)PatientSubResultType.ProviderSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod);

                            //aci
                            PatientIncentiveProgramMeasureResult pmr_ip_result__aci = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                            pmr_ip_result__aci.init(EnumTypes.IncentiveProgram.ACI, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));

                            PatientMeasureSubResult patientSeenDuringOrOutsideReportingPeriod__aci = pmr_ip_result__aci.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult patientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod__aci = pmr_ip_result__aci.getSubResultForDataType((int)PatientSubResultType.PatientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod);
                            PatientMeasureSubResult providerRepliesToSecureMessageFromPatientOrAuthRepDuringOrAfterReportingPeriod__aci = pmr_ip_result__aci.getSubResultForDataType((int)PatientSubResultType.ProviderRepliesToSecureMessageFromPatientOrAuthRepDuringReportingPeriod);
                            PatientMeasureSubResult providerSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod__aci = pmr_ip_result__aci.getSubResultForDataType((int)PatientSubResultType.ProviderSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod);
                            PatientMeasureSubResult providerSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod__aci = pmr_ip_result__aci.getSubResultForDataType((int)PatientSubResultType.ProviderSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod);

                            //patientSeenDuringOrOutsideReportingPeriod defaults to 0 unless all secure message requirements
                            //of the measure are met; in which case it changes value to the index of the encounter at which they were met
                            //in the list of encounters
                            int? i_patientSeenDuringOrOutsideReportingPeriod = null;

                            // Along with the three below, these are cumulative any-window flags,
                            // as in the other two loops.
                            bool patientOrAuthRepSentMessageToProviderDuringOrAfterReportingPeriod = false;
                            bool providerRepliedToSecureMessageDuringOrAfterReportingPeriod = false;
                            bool providerSentMessageToPatientOrAuthRepDuringOrAfterReportingPeriod = false;
                            bool providerSentMessageToProviderIncludingPatientOrAuthRepDuringOrAfterReportingPeriod = false;

                            // Windows are now bounded by encounters with any provider, so a
                            // message with one provider can fall in the window of an encounter
                            // with another.
                            for (int i = 0; i < location_patient_encDataWrapList.Count<DataWrapper>(); i++)
                            {
                                if (ThreadWrapper.cancelled(bwWrap)) { return; }

                                DataWrapper encDataWrap_curr = location_patient_encDataWrapList.ElementAt(i);
                                DataWrapper encDataWrap_next = null;
                                // A null next encounter leaves the last window open-ended.
                                if (i + 1 < location_patient_encDataWrapList.Count<DataWrapper>())
                                    encDataWrap_next = location_patient_encDataWrapList.ElementAt(i + 1);

                                //patient: secure messages within the bounds of a SPECIFIC encounter,
                                //that is, (encounter(i).time <= secure message.time < encounter(i+1).time);
                                //for the first encounter, secure messages before it are included as well
                                List<DataWrapper> location_patient_smDataWrapList_timeLimited = null;
                                // Null when the patient has no messages at this location; all four
                                // flags then stay false.
                                if (location_patient_smDataWrapList.NotNullOrEmpty<DataWrapper>())
                                {
                                    location_patient_smDataWrapList_timeLimited = location_patient_smDataWrapList
                                        .Where<DataWrapper>(d =>
                                            d.startDate.HasValue &&
                                            (((d.startDate.Value >= encDataWrap_curr.startDate.Value) &&
                                            (encDataWrap_next == null || d.startDate.Value < encDataWrap_next.startDate.Value)) ||
                                            (i == 0 && d.startDate.Value < encDataWrap_curr.startDate.Value))
                                        ).OrderBy<DataWrapper, DateTime?>(d => d.startDate)
                                        .ToList<DataWrapper>();
                                }

                                //bools
                                bool patientOrAuthRepSentMessageToProvider = false;
                                bool providerRepliedToSecureMessage = false;
                                bool providerSentMessageToPatientOrAuthRep = false;
                                bool providerSentMessageToProviderIncludingPatientOrAuthRep = false;

                                // The same four pattern tests as in the other loops, now applied
                                // to messages with any provider at this location.
                                if (location_patient_smDataWrapList_timeLimited.NotNullOrEmpty<DataWrapper>())
                                {
                                    patientOrAuthRepSentMessageToProvider = location_patient_smDataWrapList_timeLimited.Any<DataWrapper>(d =>
                                         ((SecureMessage)d.data).sender.HasValue && ((SecureMessage)d.data).sender.Value.Equals(SecureMessage.EntityType.PatientOrAuthRep) &&
                                         ((SecureMessage)d.data).receiver.HasValue && ((SecureMessage)d.data).receiver.Value.Equals(SecureMessage.EntityType.Provider) &&
                                         !((SecureMessage)d.data).receiver2.HasValue
                                    );

                                    providerRepliedToSecureMessage = location_patient_smDataWrapList_timeLimited.Any<DataWrapper>(d =>
                                         ((SecureMessage)d.data).sender.HasValue && ((SecureMessage)d.data).sender.Value.Equals(SecureMessage.EntityType.Provider) &&
                                         ((SecureMessage)d.data).receiver.HasValue && ((SecureMessage)d.data).receiver.Value.Equals(SecureMessage.EntityType.PatientOrAuthRep) &&
                                         !((SecureMessage)d.data).receiver2.HasValue &&
                                         ((SecureMessage)d.data).reply
                                    );

                                    providerSentMessageToPatientOrAuthRep = location_patient_smDataWrapList_timeLimited.Any<DataWrapper>(d =>
                                         ((SecureMessage)d.data).sender.HasValue && ((SecureMessage)d.data).sender.Value.Equals(SecureMessage.EntityType.Provider) &&
                                         ((SecureMessage)d.data).receiver.HasValue && ((SecureMessage)d.data).receiver.Value.Equals(SecureMessage.EntityType.PatientOrAuthRep) &&
                                         !((SecureMessage)d.data).receiver2.HasValue &&
                                         !((SecureMessage)d.data).reply
                                    );

                                    // Provider-to-provider messages count only when receiver2 is
                                    // PatientOrAuthRep, reply or not.
                                    providerSentMessageToProviderIncludingPatientOrAuthRep = location_patient_smDataWrapList_timeLimited.Any<DataWrapper>(d =>
                                         ((SecureMessage)d.data).sender.HasValue && ((SecureMessage)d.data).sender.Value.Equals(SecureMessage.EntityType.Provider) &&
                                         ((SecureMessage)d.data).receiver.HasValue && ((SecureMessage)d.data).receiver.Value.Equals(SecureMessage.EntityType.Provider) &&
                                         ((SecureMessage)d.data).receiver2.HasValue && ((SecureMessage)d.data).receiver2.Value.Equals(SecureMessage.EntityType.PatientOrAuthRep)
                                    );
                                }

                                //if secure messages meeting all criteria found for this encounter,
                                //store the index number of the encounter; criteria met at any
                                //encounter are remembered separately
                                if (patientOrAuthRepSentMessageToProvider &
                                    providerRepliedToSecureMessage &
                                    providerSentMessageToPatientOrAuthRep &
                                    providerSentMessageToProviderIncludingPatientOrAuthRep)
                                    i_patientSeenDuringOrOutsideReportingPeriod = i;

                                // The index above keeps the last window that passed all four
                                // tests, and these flags are never cleared once set.
                                if (patientOrAuthRepSentMessageToProvider)
                                    patientOrAuthRepSentMessageToProviderDuringOrAfterReportingPeriod = true;

                                if (providerRepliedToSecureMessage)
                                    providerRepliedToSecureMessageDuringOrAfterReportingPeriod = true;

                                if (providerSentMessageToPatientOrAuthRep)
                                    providerSentMessageToPatientOrAuthRepDuringOrAfterReportingPeriod = true;

                                if (providerSentMessageToProviderIncludingPatientOrAuthRep)
                                    providerSentMessageToProviderIncludingPatientOrAuthRepDuringOrAfterReportingPeriod = true;
                            }

                            //aci transition
                            int result__patientSeenDuringReportingPeriod__aciTransition = 0;
                            // Uses the same encoding: 0 for no fully qualifying window, otherwise
                            // the 1-based position of the last one.
                            if (i_patientSeenDuringOrOutsideReportingPeriod.HasValue)
                                result__patientSeenDuringReportingPeriod__aciTransition = i_patientSeenDuringOrOutsideReportingPeriod.Value + 1;//+1 to offset 0-based index
                            patientSeenDuringOrOutsideReportingPeriod__aciTransition.intValue = result__patientSeenDuringReportingPeriod__aciTransition;

                            patientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod__aciTransition.boolValue = patientOrAuthRepSentMessageToProviderDuringOrAfterReportingPeriod;

                            providerRepliesToSecureMessageFromPatientOrAuthRepDuringOrAfterReportingPeriod__aciTransition.boolValue = providerRepliedToSecureMessageDuringOrAfterReportingPeriod;

                            providerSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod__aciTransition.boolValue = providerSentMessageToPatientOrAuthRepDuringOrAfterReportingPeriod;

                            providerSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod__aciTransition.boolValue = providerSentMessageToProviderIncludingPatientOrAuthRepDuringOrAfterReportingPeriod;

                            //aci
                            int result__patientSeenDuringReportingPeriod__aci = 0;
                            if (i_patientSeenDuringOrOutsideReportingPeriod.HasValue)
                                result__patientSeenDuringReportingPeriod__aci = i_patientSeenDuringOrOutsideReportingPeriod.Value + 1;//+1 to offset 0-based index
                            patientSeenDuringOrOutsideReportingPeriod__aci.intValue = result__patientSeenDuringReportingPeriod__aci;

                            patientOrAuthRepSendsSecureMessageToProviderDuringReportingPeriod__aci.boolValue = patientOrAuthRepSentMessageToProviderDuringOrAfterReportingPeriod;

                            providerRepliesToSecureMessageFromPatientOrAuthRepDuringOrAfterReportingPeriod__aci.boolValue = providerRepliedToSecureMessageDuringOrAfterReportingPeriod;

                            providerSendsSecureMessageToPatientOrAuthRepDuringReportingPeriod__aci.boolValue = providerSentMessageToPatientOrAuthRepDuringOrAfterReportingPeriod;

                            providerSendsSecureMessageToProviderIncludingPatientOrAuthRepDuringReportingPeriod__aci.boolValue = providerSentMessageToProviderIncludingPatientOrAuthRepDuringOrAfterReportingPeriod;

                            //numerator
                            int patient_resultNum = 0;
                            // The numerator counts the patient's messages anywhere in scope, not
                            // only at this location or with its providers.
                            if (patient_smDataWrapList.NotNullOrEmpty<DataWrapper>()) patient_resultNum++;

                            //denominator
                            int patient_denomNum = 0;
                            // Each patient counts once in the location's denominator.
                            if (location_patient_encDataWrapList.NotNullOrEmpty<DataWrapper>()) patient_denomNum++;

                            // Both ACI programs' location-level patient results receive the same
                            // counts.
                            IncentiveProgramMeasureResult.incrementResults(pmr_ip_result__aciTransition, patient_resultNum, patient_denomNum);
                            IncentiveProgramMeasureResult.incrementResults(pmr_ip_result__aci, patient_resultNum, patient_denomNum);

                            // These running totals feed the location increments after the loop.
                            location_total_resultNum += patient_resultNum;
                            location_total_denomNum += patient_denomNum;
                        }//foreach patient
                    }//if patients
                    #endregion

                    //increment location's totals
                    IncentiveProgramMeasureResult.incrementResults(ip_result__aciTransition, location_total_resultNum, location_total_denomNum);
                    // Location totals are pushed once per location, after all its patients, to
                    // both ACI programs.
                    IncentiveProgramMeasureResult.incrementResults(ip_result__aci, location_total_resultNum, location_total_denomNum);
                }
            }
        }
    }
}
