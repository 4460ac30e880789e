/*
 * Scores a patient education measure for each provider, location and patient, writing numerators,
 * denominators and per-patient sub results into the entity objects passed to evaluate. evaluate
 * first cuts the shared data wrapper pool down to three lists: in-period encounters, plain
 * education resource records and patient-portal education resource records, limited to the
 * selected locations, providers and patients. Stage2_Modified and Stage3 are then scored per
 * provider, and ACI_Transition and ACI per provider within each location and then per location as
 * a whole. For each patient, encounters are sorted by date and each record is assigned to the gap
 * between two visits to fill four sub results, while a separate any-record test sets a 0-or-1
 * numerator over a denominator of 1. A lazily built singleton and supported-program list are
 * shared by every caller, and sub result ids 0 to 3 line up with PatientSubResultType values.
 */
using normeto.libs.MU;
using normeto.libs.MU.Result;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;


namespace normeto.libs.MU
{
    using normeto.libs.MU.Entity;
	/// <summary>
	/// getMeasureSpec hands out one shared instance. The overrides describe the programs this
	/// measure supports and the shape of each patient's sub results. evaluate returns nothing; it
	/// writes its results into the Provider, Location and Patient objects reached through its
	/// arguments.
	/// </summary>
	public class MeaningfulUseMeasureSpec_PatientEducation : MeaningfulUseMeasureSpec
	{

        // patient data sub result type

        public enum PatientSubResultType : int
        {
            /// <summary>
            /// Id 0, an int sub result. It is 0 when no encounter window qualified. Otherwise it is
            /// the one-based position of the chosen encounter in the patient's date-ordered
            /// encounters, so 2 means the second encounter's window qualified.
            /// </summary>
            PatientSeenDuringOrOutsideReportingPeriod = 0,
            /// <summary>
            /// Id 1, a bool. It ends up true exactly when some encounter window held a record
            /// flagged both identifiedByProvider and providedElectronicAccessToPatient, that is,
            /// when code1Index has a value.
            /// </summary>
            ProviderProvidesIdentifiedPatientSpecificEducationResourcesDuringReportingPeriod = 1,
            /// <summary>
            /// Id 2, a bool. It ends up true exactly when some window held an identifiedByProvider
            /// record whose startDate2 lies inside the reporting period, that is, when code2Index
            /// has a value, whichever branch sets it.
            /// </summary>
            ProviderIdentifiesPatientSpecificEducationResourcesDuringReportingPeriod = 2,
            /// <summary>
            /// Id 3, a bool holding the AND of ids 1 and 2. It is true only when both window tests
            /// passed for the patient, possibly at different encounters.
            /// </summary>
            ProviderProvidesPatientSpecificEducationResourcesDuringReportingPeriodIdentifiedDuringReportingPeriod = 3,
        }

        // singleton access

        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Guards first creation of the shared instance. It is only taken while the init flag still
        /// reads false.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// The one instance returned by getMeasureSpec. It stays null until the first call.
        /// </summary>
        private static MeaningfulUseMeasureSpec_PatientEducation measureSpec = null;

        /// <summary>
        /// Returns the shared instance, creating it on first use with a double-checked lock. The
        /// return type is the base class.
        /// </summary>
        public static MeaningfulUseMeasureSpec getMeasureSpec()
        {
            // Fast path: once the flag is true, calls skip the lock entirely.
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    // Checked again inside the lock because a second thread may have waited here
                    // while the first one built the instance; without this, two instances could be
                    // created.
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new MeaningfulUseMeasureSpec_PatientEducation();
                        // Set after measureSpec is assigned. The fast path returns measureSpec as
                        // soon as this flag reads true.
                        measureSpec_isInit = true;
                    }
                }
            }

            return measureSpec;
        }

        // measure
        public override EnumTypes.MeasureType? MeasureTypeProp
        {
            get
            {
                // Always PatientEducation, so evaluate reads MeasureTypeProp.Value without
                // checking for null. This value keys every init call and result lookup in
                // evaluate.
                return EnumTypes.MeasureType.PatientEducation;
            }
        }

        // sub classed


        private static bool supportedIncentiveProgramList_isInit = false;
        /// <summary>
        /// Same double-checked pattern as getMeasureSpec, but with its own lock object so the two
        /// lazy values never wait on each other.
        /// </summary>
        private static readonly object supportedIncentiveProgramList_lockObj = new object();
        private static List<EnumTypes.IncentiveProgram> supportedIncentiveProgramList = null;

        /// <summary>
        /// Returns the four programs this measure can score. evaluate has branches only for these,
        /// split into Stage2_Modified/Stage3 and ACI_Transition/ACI.
        /// </summary>
        public override List<EnumTypes.IncentiveProgram> getSupportedIncentiveProgramList()
        {
            if (!supportedIncentiveProgramList_isInit)
            {
                lock (supportedIncentiveProgramList_lockObj)
                {
                    if (!supportedIncentiveProgramList_isInit)
                    {
                        // Built once. Every later caller gets this same List instance, so a change
                        // made through one caller is seen by all.
                        supportedIncentiveProgramList = new List<EnumTypes.IncentiveProgram>
                        {
                            EnumTypes.IncentiveProgram.Stage2_Modified,
                            EnumTypes.IncentiveProgram.Stage3,
                            EnumTypes.IncentiveProgram.ACI_Transition,
                            EnumTypes.IncentiveProgram.ACI
                        };

                        // The flag is set only after the list is complete.
                        supportedIncentiveProgramList_isInit = true;
                    }
                }
            }

            return supportedIncentiveProgramList;
        }

        /// <summary>
        /// Tells the base class which enum names the sub result ids. The ints 0 to 3 in
        /// PatientSubResultType match the ids built by getPatientSubResultList, and evaluate relies
        /// on this when it casts enum values to int for getSubResultForDataType.
        /// </summary>
        public override Type getPatientSubResultEnumType()
        {
            return typeof(PatientSubResultType);
        }

        /// <summary>
        /// Builds a new list of four sub result templates on every call, so each patient result
        /// initialised with it gets its own objects rather than sharing them with other patients or
        /// programs.
        /// </summary>
        public override List<PatientMeasureSubResult> getPatientSubResultList(EnumTypes.IncentiveProgram? incentiveProgram)
        {
            List<PatientMeasureSubResult> patientSubResultList = new List<PatientMeasureSubResult>();

            PatientMeasureSubResult patientSubResult = null;

            // Id 0 holds an int that defaults to 0. evaluate later stores the one-based encounter
            // position here.
            patientSubResult = new PatientMeasureSubResult
            (
                0,
                PatientMeasureSubResult.ResultDataType.EncounterOcurrence,
                PatientMeasureSubResult.ResultValueType.Int,
                0
            );
            patientSubResultList.Add(patientSubResult);

            // Ids 1 to 3 are yes/no flags that default to false, so a patient whose windows never
            // qualify keeps false in all three.
            patientSubResult = new PatientMeasureSubResult
            (
                1,
                PatientMeasureSubResult.ResultDataType.YesNo,
                PatientMeasureSubResult.ResultValueType.Bool,
                false
            );
            patientSubResultList.Add(patientSubResult);

            patientSubResult = new PatientMeasureSubResult
            (
                2,
                PatientMeasureSubResult.ResultDataType.YesNo,
                PatientMeasureSubResult.ResultValueType.Bool,
                false
            );
            patientSubResultList.Add(patientSubResult);

            patientSubResult = new PatientMeasureSubResult
            (
                3,
                PatientMeasureSubResult.ResultDataType.YesNo,
                PatientMeasureSubResult.ResultValueType.Bool,
                false
            );
            patientSubResultList.Add(patientSubResult);

            return patientSubResultList;
        }

        // evaluate

        public override void evaluate<TPatientDataContainer>
        (
            EntityCollection entityColl,
            List<int> patientIdList,
            PatientDataContainerCollection<TPatientDataContainer> patientDataContColl,
            List<EnumTypes.IncentiveProgram> incentiveProgramList,
            ReportingPeriod reportingPeriod,
            ThreadWrapper bwWrap,
            NORMETOErrorTracker errorTracker
        )
        {

            // Every long step below polls this cancellation check and returns at once when it
            // reports true. Counts already written to provider, location or patient results are
            // not undone, so a cancelled run leaves partial totals behind.
            if (ThreadWrapper.cancelled(bwWrap))
                return;

            // load data

            List<int> locidList = entityColl.locationList.Select(x => x.id).Distinct().ToList();

            // empidList becomes the distinct union of provider ids from every location's
            // providerList and from entityColl.providerList, or stays null if neither has any. All
            // three pool filters require it to be non-empty, so with no providers nothing is
            // selected and evaluate returns early.
            List<int> empidList = null;
            List<int> empidList_prov_loc = null;
            // Each location's providerList contributes its ids. The cancellation check inside the
            // loop lets a long location list be abandoned early.
            if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(entityColl.locationList))
            {
                foreach (Location location in entityColl.locationList)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return;

                    // A location without providers adds nothing to the id union, but its id stays
                    // in locidList.
                    if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(location.providerList))
                        continue;

                    // empidList_prov_loc is passed by ref because it starts null and the helper
                    // may need to replace it. Duplicates across locations are removed afterwards.
                    ValneVo.AddRange(ref empidList_prov_loc, location.providerList.Select(x => x.id).Distinct().ToList());
                }
            }

            // Providers listed directly on the entity collection join the same pool. The pool
            // filters test location and provider ids independently, so an encounter by such a
            // provider passes at any selected location, even one that does not list that provider.
            if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(entityColl.providerList))
                ValneVo.AddRange(ref empidList_prov_loc, entityColl.providerList.Select(x => x.id).Distinct().ToList());

            // Deduplicated again because the same provider can appear under several locations and
            // also in entityColl.providerList.
            if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(empidList_prov_loc))
                empidList = empidList_prov_loc.Distinct().ToList();

            if (ThreadWrapper.cancelled(bwWrap))
                return;

            // Three shared pools, computed once and then sliced per provider, location and
            // patient: in-period encounters, plain education resource records, and patient-portal
            // education resource records.
            List<DataWrapper> encDataWrapList = null;
            List<DataWrapper> encCode1DataWrapList = null;
            List<DataWrapper> encCode2DataWrapList = null;
            // When the container has no data wrappers, all three lists stay null and both measure
            // sections are skipped, because each section requires a non-empty encDataWrapList.
            if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(patientDataContColl.dataWrapList))
            {
                // Keeps Encounter wrappers whose startDate lies inside the reporting period,
                // inclusive at both ends. A missing period bound is not checked, but when a bound
                // exists, a wrapper without a startDate fails it. locid and empid must be in the
                // lists built above and acctid must be present. patientIdList limits patients only
                // when it is non-empty. Example: with a period of days 10 to 20, encounters on
                // days 10 and 20 pass and one on day 21 does not.
                encDataWrapList = patientDataContColl.dataWrapList.Where
                (d =>
                    d.dataType.HasValue &&
                    d.dataType.Value.Equals(EnumTypes.DataType.Encounter) &&
                    (!reportingPeriod.startDate.HasValue || (d.startDate.HasValue && reportingPeriod.startDate.HasValue && d.startDate.Value >= reportingPeriod.startDate.Value)) &&
                    (!reportingPeriod.endDate.HasValue || (d.startDate.HasValue && reportingPeriod.endDate.HasValue && d.startDate.Value <= reportingPeriod.endDate.Value)) &&
                    (d.locid.HasValue && global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(locidList) && locidList.Any(l => l == d.locid.Value)) &&
                    (d.empid.HasValue && global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(empidList) && empidList.Any(e => e == d.empid.Value)) &&
                    d.acctid.HasValue &&
                    (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(patientIdList) || patientIdList.Where(p => p == d.acctid.Value).Any())
                ).ToList();

                // With no qualifying encounter, the whole method returns here, before any provider
                // or location is initialised for this measure.
                if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encDataWrapList))
                    return;

                // Polled between the pool scans because each scan walks the whole data wrapper
                // list.
                if (ThreadWrapper.cancelled(bwWrap))
                    return;

                // Plain education records: data must be a PatientEducationResource with at least
                // one of its two flags set. Each period bound may be met by either startDate or
                // startDate2, and the two bounds can be met by different dates. With a period of
                // days 10 to 20, a record with startDate 5 and startDate2 12 passes: 12 is at
                // least 10, and 5 is at most 20.
                encCode1DataWrapList = patientDataContColl.dataWrapList.Where
                (d =>
                    d.dataType.HasValue &&
                    d.dataType.Value.Equals(EnumTypes.DataType.PatientSpecificEducationResource) &&
                    d.data != null && d.data is PatientEducationResource &&
                    (
                        ((PatientEducationResource)d.data).identifiedByProvider ||
                        ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                    ) &&
                    (!reportingPeriod.startDate.HasValue || (d.startDate.HasValue && reportingPeriod.startDate.HasValue && d.startDate.Value >= reportingPeriod.startDate.Value || d.startDate2.HasValue && reportingPeriod.startDate.HasValue && d.startDate2.Value >= reportingPeriod.startDate.Value)) &&
                    (!reportingPeriod.endDate.HasValue || (d.startDate.HasValue && reportingPeriod.endDate.HasValue && d.startDate.Value <= reportingPeriod.endDate.Value || d.startDate2.HasValue && reportingPeriod.endDate.HasValue && d.startDate2.Value <= reportingPeriod.endDate.Value)) &&
                    (d.locid.HasValue && global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(locidList) && locidList.Any(l => l == d.locid.Value)) &&
                    (d.empid.HasValue && global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(empidList) && empidList.Any(e => e == d.empid.Value)) &&
                    d.acctid.HasValue &&
                    (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(patientIdList) || patientIdList.Where(p => p == d.acctid.Value).Any())
                ).ToList();

                // Polled again before the portal scan, which repeats the full pass over the data
                // wrappers.
                if (ThreadWrapper.cancelled(bwWrap))
                    return;

                // Patient-portal records get the same tests as the plain ones plus one more. When
                // both the period end and the record's endDate are present, endDate must be
                // strictly later than the period end. With a period ending on day 20, a record
                // ending on day 20 is dropped, while one ending on day 21 or with no endDate is
                // kept.
                encCode2DataWrapList = patientDataContColl.dataWrapList.Where
                (d =>
                    d.dataType.HasValue &&
                    d.dataType.Value.Equals(EnumTypes.DataType.PatientPortal_PatientSpecificEducationResource) &&
                    d.data != null && d.data is PatientEducationResource &&
                    (
                        ((PatientEducationResource)d.data).identifiedByProvider ||
                        ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                    ) &&
                    (!reportingPeriod.startDate.HasValue || (d.startDate.HasValue && reportingPeriod.startDate.HasValue && d.startDate.Value >= reportingPeriod.startDate.Value || d.startDate2.HasValue && reportingPeriod.startDate.HasValue && d.startDate2.Value >= reportingPeriod.startDate.Value)) &&
                    (!reportingPeriod.endDate.HasValue || (d.startDate.HasValue && reportingPeriod.endDate.HasValue && d.startDate.Value <= reportingPeriod.endDate.Value || d.startDate2.HasValue && reportingPeriod.endDate.HasValue && d.startDate2.Value <= reportingPeriod.endDate.Value)) &&
                    (!reportingPeriod.endDate.HasValue || !d.endDate.HasValue || d.endDate.Value > reportingPeriod.endDate.Value) &&
                    (d.locid.HasValue && global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(locidList) && locidList.Any(l => l == d.locid.Value)) &&
                    (d.empid.HasValue && global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(empidList) && empidList.Any(e => e == d.empid.Value)) &&
                    d.acctid.HasValue &&
                    (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(patientIdList) || patientIdList.Where(p => p == d.acctid.Value).Any())
                ).ToList();
            }

            // measure

            if (
                incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.Stage2_Modified || x == EnumTypes.IncentiveProgram.Stage3) &&
                global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(entityColl.providerList) &&
                global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encDataWrapList)
            )
            {
                // This section runs only when Stage2_Modified or Stage3 was requested, the
                // collection has providers of its own and at least one encounter qualified. It
                // scores each provider over all of that provider's encounters and ignores location
                // grouping.
                if (ThreadWrapper.cancelled(bwWrap))
                    return;

                // add holds only the requested programs among Stage2_Modified and Stage3, so
                // patient results here are initialised for those alone, even when
                // incentiveProgramList also carries ACI programs.
                List<EnumTypes.IncentiveProgram> add = incentiveProgramList.Where
                (
                    i => i == EnumTypes.IncentiveProgram.Stage2_Modified || i == EnumTypes.IncentiveProgram.Stage3
                ).ToList();

                // Only providers listed directly on entityColl are scored here. A provider that
                // appears only under a location gets no Stage2_Modified or Stage3 result from this
                // loop.
                foreach (Provider provider in entityColl.providerList)
                {

                    // Checked once per provider, before any of the provider's results are touched.
                    if (ThreadWrapper.cancelled(bwWrap))
                        return;

                    // Runs before the encounter check below, so a provider with no qualifying
                    // encounters is still initialised with the full requested program list.
                    provider.init(MeasureTypeProp.Value, incentiveProgramList);

                    // Encounters are matched to the provider by empid only, so the provider's
                    // encounters from every selected location are pooled together.
                    List<DataWrapper> dataWrapList = encDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                    if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(dataWrapList))
                        continue;


                    // Records are narrowed to the same provider. These lists stay null when the
                    // shared pool is empty, and later code treats null and empty alike through
                    // NotNullOrEmpty.
                    List<DataWrapper> code1DataWrapList = null;
                    if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encCode1DataWrapList))
                    {
                        code1DataWrapList = encCode1DataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                    }

                    List<DataWrapper> code2DataWrapList = null;
                    if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encCode2DataWrapList))
                    {
                        code2DataWrapList = encCode2DataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                    }

                    // Provider-level totals. Stage2_Modified receives the sum of code1Increment
                    // and Stage3 the sum of code2Increment, each over the same denominator.
                    IncentiveProgramMeasureResult code1PatIpResult =
                        provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);

                    IncentiveProgramMeasureResult code2PatIpResult =
                        provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);

                    // Running totals across this provider's patients. Each patient adds 0 or 1 to
                    // each numerator and 1 to the denominator.
                    int code1UniqueNumerator = 0;
                    int code2UniqueNumerator = 0;
                    int uniqueDenominator = 0;

                    // Every pooled encounter has an acctid, so this list is non-empty whenever
                    // dataWrapList is. Distinct makes a patient with several encounters count
                    // once.
                    List<int> patientAcctidList = dataWrapList.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
                    if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(patientAcctidList))
                    {
                        foreach (int patientAcctid in patientAcctidList)
                        {

                            // Checked per patient, before the patient result is created.
                            if (ThreadWrapper.cancelled(bwWrap))
                                return;

                            // Sorted by startDate so that positions i and i + 1 are consecutive
                            // visits. The window logic below depends on this order.
                            List<DataWrapper> encDataWrapList_patient = dataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();

                            if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encDataWrapList_patient))
                                continue;

                            List<DataWrapper> code1DataWrapList_patient = null;
                            if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList))
                            {
                                // Records are sorted by mainStartDate. Window placement compares
                                // mainStartDate with the encounter startDate, not the startDate or
                                // startDate2 used by the pool filters.
                                code1DataWrapList_patient = code1DataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.mainStartDate).ToList();
                            }

                            List<DataWrapper> code2DataWrapList_patient = null;
                            if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList))
                            {
                                code2DataWrapList_patient = code2DataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.mainStartDate).ToList();
                            }

                            Patient patMResult = null;
                            // addPatient supplies, through the out parameter, the Patient record
                            // under this provider that receives the sub results below.
                            provider.addPatient(patientAcctid, out patMResult);

                            // Initialised with add rather than the full program list, so
                            // patient-level results cover only the requested Stage programs.
                            patMResult.init(MeasureTypeProp.Value, add, null);
                            PatientMeasureResult patTotalMResult = patMResult.getMeasureResultForMeasure(MeasureTypeProp.Value);

                            // Each program's patient result is initialised with a new sub result
                            // list from getPatientSubResultList. The four sub results are then
                            // fetched by their PatientSubResultType ids so they can be written
                            // further down.
                            PatientIncentiveProgramMeasureResult code1PatIpMResult_p = (PatientIncentiveProgramMeasureResult)
                                patMResult.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
                            code1PatIpMResult_p.init(EnumTypes.IncentiveProgram.Stage2_Modified, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage2_Modified));
                            PatientMeasureSubResult code1PatIpSubResult_ptaParticipant_p = code1PatIpMResult_p.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult code1PatIpSubResult_provProviderEduResTestResult_p = code1PatIpMResult_p.getSubResultForDataType((int)PatientSubResultType.ProviderProvidesIdentifiedPatientSpecificEducationResourcesDuringReportingPeriod);
                            PatientMeasureSubResult code1PatIpSubResult_provIDeduResLibResult_p = code1PatIpMResult_p.getSubResultForDataType((int)PatientSubResultType.ProviderIdentifiesPatientSpecificEducationResourcesDuringReportingPeriod);
                            PatientMeasureSubResult code1PatIpSubResult_overallTestResult_p = code1PatIpMResult_p.getSubResultForDataType((int)PatientSubResultType.ProviderProvidesPatientSpecificEducationResourcesDuringReportingPeriodIdentifiedDuringReportingPeriod);

                            // Stage3 gets its own sub result objects, but they are filled with
                            // exactly the same values as the Stage2_Modified ones.
                            PatientIncentiveProgramMeasureResult code2PatIpMResult_p = (PatientIncentiveProgramMeasureResult)
                                patMResult.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);
                            code2PatIpMResult_p.init(EnumTypes.IncentiveProgram.Stage3, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage3));
                            PatientMeasureSubResult code2PatIpSubResult_ptaParticipant_p = code2PatIpMResult_p.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult code2PatIpSubResult_provProviderEduResTestResult_p = code2PatIpMResult_p.getSubResultForDataType((int)PatientSubResultType.ProviderProvidesIdentifiedPatientSpecificEducationResourcesDuringReportingPeriod);
                            PatientMeasureSubResult code2PatIpSubResult_provIDeduResLibResult_p = code2PatIpMResult_p.getSubResultForDataType((int)PatientSubResultType.ProviderIdentifiesPatientSpecificEducationResourcesDuringReportingPeriod);
                            PatientMeasureSubResult code2PatIpSubResult_overallTestResult_p = code2PatIpMResult_p.getSubResultForDataType((int)PatientSubResultType.ProviderProvidesPatientSpecificEducationResourcesDuringReportingPeriodIdentifiedDuringReportingPeriod);

                            // After the loop, each of these holds the last encounter position
                            // whose window passed its test, or null if none did. A later encounter
                            // overwrites an earlier one.
                            int? code1Index = null;
                            int? code2Index = null;

                            // Each encounter owns a window of records: mainStartDate on or after
                            // its startDate and before the next encounter's startDate. The last
                            // window is open-ended, and the first window also takes every record
                            // dated before the first encounter. Example: with encounters on days 5
                            // and 12, records on days 3 and 7 fall in window 0, and records on
                            // days 12 and 30 fall in window 1.
                            for (int i = 0; i < encDataWrapList_patient.Count(); i++)
                            {

                                // Polled once per encounter window as well as inside the record
                                // scans.
                                if (ThreadWrapper.cancelled(bwWrap))
                                    return;

                                DataWrapper encDataWrap_curr = encDataWrapList_patient.ElementAt(i);
                                DataWrapper encDataWrap_next = null;
                                // encDataWrap_next stays null for the last encounter, which is
                                // what leaves its window open-ended.
                                if ((i + 1) < encDataWrapList_patient.Count())
                                    encDataWrap_next = encDataWrapList_patient.ElementAt(i + 1);

                                List<DataWrapper> materialChangeRuleConcernDataWrapList = null;
                                if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList_patient))
                                {
                                    // Records without a mainStartDate never fall into any window.
                                    // The pre-first-encounter clause applies only when i is 0, so
                                    // no record is counted in two windows.
                                    materialChangeRuleConcernDataWrapList = code1DataWrapList_patient
                                        .Where(d =>
                                            d.mainStartDate.HasValue &&
                                            (
                                                (
                                                    (d.mainStartDate.Value >= encDataWrap_curr.startDate.Value) &&
                                                    (encDataWrap_next == null || (d.mainStartDate.Value < encDataWrap_next.startDate.Value))
                                                ) ||
                                                (i == 0 && d.mainStartDate < encDataWrap_curr.startDate.Value)
                                            )
                                        ).OrderBy(d => d.mainStartDate).ToList();
                                }

                                List<DataWrapper> materialChangeUseCaseConcernDataWrapList = null;
                                if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList_patient))
                                {
                                    materialChangeUseCaseConcernDataWrapList = code2DataWrapList_patient
                                        .Where(d =>
                                            d.mainStartDate.HasValue &&
                                            (
                                                (
                                                    (d.mainStartDate.Value >= encDataWrap_curr.startDate.Value) &&
                                                    (encDataWrap_next == null || (d.mainStartDate.Value < encDataWrap_next.startDate.Value))
                                                ) ||
                                                (i == 0 && d.mainStartDate < encDataWrap_curr.startDate.Value)
                                            )
                                        ).OrderBy(d => d.mainStartDate).ToList();
                                }


                                // Two per-window tests. provProvideIdentifiedEduResTestPassed
                                // needs an identifiedByProvider record with startDate2 inside the
                                // period. provIdentifyEduResLibPassed needs a record that has both
                                // identifiedByProvider and providedElectronicAccessToPatient.
                                bool provProvideIdentifiedEduResTestPassed = false;
                                bool provIdentifyEduResLibPassed = false;

                                // Plain records in the window are checked first. Portal records
                                // are consulted only for whichever test is still open.
                                if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(materialChangeRuleConcernDataWrapList))
                                {
                                    for (int m = 0; m < materialChangeRuleConcernDataWrapList.Count(); m++)
                                    {
                                        if (ThreadWrapper.cancelled(bwWrap))
                                            return;

                                        DataWrapper dataWrap_m = materialChangeRuleConcernDataWrapList.ElementAt(m);

                                        // The cast cannot fail, because the pool filters kept only
                                        // records whose data is a PatientEducationResource.
                                        PatientEducationResource eduRes = (PatientEducationResource)dataWrap_m.data;

                                        // Both period bounds are inclusive and either may be
                                        // absent, but startDate2 itself is required. A record that
                                        // entered the pool through its startDate alone does not
                                        // satisfy this test.
                                        if (
                                            !provProvideIdentifiedEduResTestPassed &&
                                            eduRes.identifiedByProvider &&
                                            dataWrap_m.startDate2.HasValue &&
                                            (!reportingPeriod.startDate.HasValue || dataWrap_m.startDate2.Value >= reportingPeriod.startDate.Value) &&
                                            (!reportingPeriod.endDate.HasValue || dataWrap_m.startDate2.Value <= reportingPeriod.endDate.Value)
                                        )
                                        {
                                            provProvideIdentifiedEduResTestPassed = true;
                                        }

                                        // Apart from window placement, this test ignores dates, so
                                        // a record whose startDate2 is outside the period can
                                        // still pass it.
                                        if (
                                            !provIdentifyEduResLibPassed &&
                                            eduRes.identifiedByProvider &&
                                            eduRes.providedElectronicAccessToPatient
                                        )
                                        {
                                            provIdentifyEduResLibPassed = true;
                                        }

                                        // Once both tests have passed, later records in the window
                                        // cannot change anything, so the scan stops.
                                        if (provProvideIdentifiedEduResTestPassed && provIdentifyEduResLibPassed)
                                            break;

                                    }
                                }


                                // Skipped when the plain records already satisfied both tests.
                                // Otherwise the portal records can set either flag that is still
                                // false, using the same conditions.
                                if (
                                    global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(materialChangeUseCaseConcernDataWrapList) &&
                                    !(provProvideIdentifiedEduResTestPassed && provIdentifyEduResLibPassed)
                                )
                                {
                                    for (int m = 0; m < materialChangeUseCaseConcernDataWrapList.Count(); m++)
                                    {

                                        if (ThreadWrapper.cancelled(bwWrap))
                                            return;

                                        DataWrapper dataWrap_m = materialChangeUseCaseConcernDataWrapList.ElementAt(m);

                                        PatientEducationResource eduRes = (PatientEducationResource)dataWrap_m.data;

                                        if (
                                            !provProvideIdentifiedEduResTestPassed &&
                                            eduRes.identifiedByProvider &&
                                            dataWrap_m.startDate2.HasValue &&
                                            (!reportingPeriod.startDate.HasValue || dataWrap_m.startDate2.Value >= reportingPeriod.startDate.Value) &&
                                            (!reportingPeriod.endDate.HasValue || dataWrap_m.startDate2.Value <= reportingPeriod.endDate.Value)
                                        )
                                        {
                                            provProvideIdentifiedEduResTestPassed = true;
                                        }

                                        if (
                                            !provIdentifyEduResLibPassed &&
                                            eduRes.identifiedByProvider &&
                                            eduRes.providedElectronicAccessToPatient
                                        )
                                        {
                                            provIdentifyEduResLibPassed = true;
                                        }

                                        if (provProvideIdentifiedEduResTestPassed && provIdentifyEduResLibPassed)
                                            break;

                                    }
                                }

                                // code1Index follows the access test (both flags on one record)
                                // and code2Index follows the in-period startDate2 test.
                                if (provIdentifyEduResLibPassed)
                                    code1Index = i;

                                if (provProvideIdentifiedEduResTestPassed)
                                    code2Index = i;

                            }

                            // Combines the two indices. If the access test passed anywhere, the
                            // stored position comes from its last index; otherwise it comes from
                            // the in-period test's last index. Example: with three encounters, the
                            // access test passing at window 0 and the in-period test at windows 0
                            // and 2, the position is 1 and all three flags are true. With only the
                            // in-period test passing, at window 1, the position is 2 and only id 2
                            // is true.
                            int code1Numerator = 0;
                            bool code1Res_providerProvideSpecEduRes = false;
                            bool code1Res_providerProvideSpecEduResLib = false;
                            if (code1Index.HasValue)
                            {
                                code1Numerator = code1Index.Value + 1; // encounter
                                code1Res_providerProvideSpecEduRes = true;
                                if (code2Index.HasValue) // encounter
                                    code1Res_providerProvideSpecEduResLib = true;
                            }
                            else if (code2Index.HasValue)
                            {
                                // Reached only when the access test never passed, so id 1 stays
                                // false and the overall flag stays false.
                                code1Numerator = code2Index.Value + 1; // encounter
                                code1Res_providerProvideSpecEduResLib = true;
                            }

                            // Written to the Stage2_Modified sub results: id 0 gets the position,
                            // id 1 the access result, id 2 the in-period result and id 3 their
                            // AND.
                            code1PatIpSubResult_ptaParticipant_p.intValue = code1Numerator;
                            code1PatIpSubResult_provProviderEduResTestResult_p.boolValue = code1Res_providerProvideSpecEduRes;
                            code1PatIpSubResult_provIDeduResLibResult_p.boolValue = code1Res_providerProvideSpecEduResLib;
                            code1PatIpSubResult_overallTestResult_p.boolValue = code1Res_providerProvideSpecEduRes && code1Res_providerProvideSpecEduResLib;

                            // The Stage3 sub results receive the same values, so the two programs
                            // differ only in the numerators computed next.
                            code2PatIpSubResult_ptaParticipant_p.intValue = code1Numerator;
                            code2PatIpSubResult_provProviderEduResTestResult_p.boolValue = code1Res_providerProvideSpecEduRes;
                            code2PatIpSubResult_provIDeduResLibResult_p.boolValue = code1Res_providerProvideSpecEduResLib;
                            code2PatIpSubResult_overallTestResult_p.boolValue = code1Res_providerProvideSpecEduRes && code1Res_providerProvideSpecEduResLib;

                            // code1Increment is 1 when any of this patient's plain or portal
                            // records with this provider has both flags, regardless of encounter
                            // windows. It is the Stage2_Modified numerator.
                            int code1Increment = 0;

                            // && binds tighter than ||, so this reads as: (plain records non-empty
                            // and some record matches) or (portal records non-empty and some
                            // record matches).
                            if
                            (
                                global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList_patient) &&
                                    code1DataWrapList_patient.Any
                                    (
                                        d => ((PatientEducationResource)d.data).identifiedByProvider && ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                                    ) ||
                                global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList_patient) &&
                                    code2DataWrapList_patient.Any
                                    (
                                        d => ((PatientEducationResource)d.data).identifiedByProvider && ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                                    )
                            )
                                code1Increment++;



                            // code2Increment applies the same test plus startDate2 inside the
                            // period (inclusive, absent bounds skipped, startDate2 required), and
                            // feeds Stage3. Example: a record with both flags but startDate2 after
                            // the period end gives code1Increment 1 and code2Increment 0.
                            int code2Increment = 0;

                            if
                            (
                                global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList_patient) &&
                                    code1DataWrapList_patient.Any
                                    (
                                        d => d.startDate2.HasValue &&
                                        (!reportingPeriod.startDate.HasValue || d.startDate2.Value >= reportingPeriod.startDate.Value) &&
                                        (!reportingPeriod.endDate.HasValue || d.startDate2.Value <= reportingPeriod.endDate.Value) &&
                                        ((PatientEducationResource)d.data).identifiedByProvider
                                        && ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                                    ) ||
                                global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList_patient) &&
                                    code2DataWrapList_patient.Any
                                    (
                                        d => d.startDate2.HasValue &&
                                        (!reportingPeriod.startDate.HasValue || d.startDate2.Value >= reportingPeriod.startDate.Value) &&
                                        (!reportingPeriod.endDate.HasValue || d.startDate2.Value <= reportingPeriod.endDate.Value) &&
                                        ((PatientEducationResource)d.data).identifiedByProvider
                                        && ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                                    )
                            )
                                code2Increment++;



                            // dential is the per-patient denominator. It is always 1 here, because
                            // patients without encounters were skipped earlier.
                            int dential = 0;
                            if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encDataWrapList_patient))
                                dential++; // encounter

                            // Patient-level results take 0 or 1 over 1: Stage2_Modified uses
                            // code1Increment and Stage3 uses code2Increment.
                            PatientIncentiveProgramMeasureResult.incrementResults(code1PatIpMResult_p, code1Increment, dential);
                            PatientIncentiveProgramMeasureResult.incrementResults(code2PatIpMResult_p, code2Increment, dential);

                            // Sums for the provider. Three patients of whom two pass the Stage3
                            // test give code2UniqueNumerator 2 and uniqueDenominator 3.
                            code1UniqueNumerator += code1Increment;
                            code2UniqueNumerator += code2Increment;
                            uniqueDenominator += dential;

                        }

                        // Provider totals are passed once, after all patients, inside the
                        // patient-list check.
                        PatientIncentiveProgramMeasureResult.incrementResults(code1PatIpResult, code1UniqueNumerator, uniqueDenominator);
                        PatientIncentiveProgramMeasureResult.incrementResults(code2PatIpResult, code2UniqueNumerator, uniqueDenominator);
                    }
                }
            }

            if (
                incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.ACI_Transition || x == EnumTypes.IncentiveProgram.ACI) &&
                global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(entityColl.locationList) &&
                global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encDataWrapList)
            )
            {
                // The ACI section needs ACI_Transition or ACI among the requested programs, a
                // non-empty location list and qualifying encounters. It makes two passes: each
                // provider within each location, then each location as a whole.
                if (ThreadWrapper.cancelled(bwWrap))
                    return;

                // Only the requested ACI programs. Locations and patient results here are
                // initialised with this list, so they carry no Stage program slots.
                List<EnumTypes.IncentiveProgram> incentiveProgramList_loc_aciTransAci = incentiveProgramList.Where
                (
                    i => i == EnumTypes.IncentiveProgram.ACI_Transition || i == EnumTypes.IncentiveProgram.ACI
                ).ToList();

                // providers of each location

                foreach (Location location in entityColl.locationList)
                {

                    if (ThreadWrapper.cancelled(bwWrap))
                        return;

                    // location.init runs before the provider check, so a location without
                    // providers is still initialised but receives no counts.
                    location.init(MeasureTypeProp.Value, incentiveProgramList_loc_aciTransAci);

                    if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(location.providerList))
                        continue;

                    location.init(MeasureTypeProp.Value, incentiveProgramList_loc_aciTransAci);

                    if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(location.providerList))
                        continue;

                    // This location's encounters from every provider, narrowed to one provider
                    // further down.
                    List<DataWrapper> dataWrapList_loc = encDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList();
                    if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(dataWrapList_loc))
                        continue;

                    List<DataWrapper> code1DataWrapList_loc = null;
                    if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encCode1DataWrapList))
                    {
                        // Plain and portal records at this location, later narrowed to provider
                        // and patient for the window walk.
                        code1DataWrapList_loc = encCode1DataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList();
                    }

                    List<DataWrapper> code2DataWrapList_loc = null;
                    if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encCode2DataWrapList))
                    {
                        code2DataWrapList_loc = encCode2DataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id)).ToList();
                    }

                    IncentiveProgramMeasureResult aciTransCode1PatIpResult_l =
                        location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);

                    IncentiveProgramMeasureResult aciCode1PatIpResult_l =
                        location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                    // A provider listed under several locations is visited once per location. Its
                    // provider-level ACI results receive at most one incrementResults call per
                    // location, each with that location's counts.
                    foreach (Provider provider in location.providerList)
                    {

                        if (ThreadWrapper.cancelled(bwWrap))
                            return;

                        // Initialised with the full requested list, as in the Stage section.
                        provider.init(MeasureTypeProp.Value, incentiveProgramList);

                        // Encounters must match both this location and this provider.
                        List<DataWrapper> dataWrapList_loc_prov = dataWrapList_loc.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                        if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(dataWrapList_loc_prov))
                            continue;

                        // Records at this location with this provider. These feed only the
                        // encounter windows.
                        List<DataWrapper> code1DataWrapList_loc_prov = null;
                        if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList_loc))
                        {
                            code1DataWrapList_loc_prov = code1DataWrapList_loc.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                        }

                        // The _prov lists span every location for this provider and feed the
                        // numerators, while the _loc_prov lists feed only the windows.
                        List<DataWrapper> code1DataWrapList_prov = null;
                        if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encCode1DataWrapList))
                        {
                            code1DataWrapList_prov = encCode1DataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                        }

                        List<DataWrapper> code2DataWrapList_loc_prov = null;
                        if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList_loc))
                        {
                            code2DataWrapList_loc_prov = code2DataWrapList_loc.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                        }

                        List<DataWrapper> code2DataWrapList_prov = null;
                        if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encCode2DataWrapList))
                        {
                            code2DataWrapList_prov = encCode2DataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                        }

                        // Provider-level ACI_Transition and ACI totals. ACI_Transition receives
                        // the access-only count and ACI the count that also checks startDate2.
                        IncentiveProgramMeasureResult aciTransCode1PatIpResult_prov =
                            provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);

                        IncentiveProgramMeasureResult aciCode1PatIpResult_prov =
                            provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                        // Reset for each provider at each location, so counts never mix across
                        // locations within one pass.
                        int aciTransCode1UniqueNumerator = 0;
                        int aciCode1UniqueNumerator = 0;
                        int uniqueDenominator = 0;

                        // Patients seen by this provider at this location. The same patient seen
                        // by the same provider at another location is counted again there.
                        List<int> patientAcctidList = dataWrapList_loc_prov.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
                        if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(patientAcctidList))
                        {
                            foreach (int patientAcctid in patientAcctidList)
                            {

                                if (ThreadWrapper.cancelled(bwWrap))
                                    return;

                                // Sorted by startDate for the window walk, as in the Stage
                                // section.
                                List<DataWrapper> encDataWrapList_loc_prov_patient = dataWrapList_loc_prov.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();

                                if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encDataWrapList_loc_prov_patient))
                                    continue;

                                List<DataWrapper> code1DataWrapList_loc_prov_patient = null;
                                if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList_loc_prov))
                                {
                                    code1DataWrapList_loc_prov_patient = code1DataWrapList_loc_prov.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.mainStartDate).ToList();
                                }

                                List<DataWrapper> code1DataWrapList_prov_patient = null;
                                if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList_prov))
                                {
                                    // Covers this patient's records with this provider at every
                                    // location, so a qualifying record entered at another location
                                    // still earns the numerator here.
                                    code1DataWrapList_prov_patient = code1DataWrapList_prov.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.mainStartDate).ToList();
                                }

                                List<DataWrapper> code2DataWrapList_loc_prov_patient = null;
                                if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList_loc_prov))
                                {
                                    code2DataWrapList_loc_prov_patient = code2DataWrapList_loc_prov.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.mainStartDate).ToList();
                                }

                                List<DataWrapper> code2DataWrapList_prov_patient = null;
                                if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList_prov))
                                {
                                    code2DataWrapList_prov_patient = code2DataWrapList_prov.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.mainStartDate).ToList();
                                }

                                Patient patMResult_prov = null;
                                // In this pass the patient record is attached to the provider, not
                                // to the location.
                                provider.addPatient(patientAcctid, out patMResult_prov);

                                // Initialised with the ACI programs only.
                                patMResult_prov.init(MeasureTypeProp.Value, incentiveProgramList_loc_aciTransAci, null);
                                PatientMeasureResult patTotalMResult_prov = patMResult_prov.getMeasureResultForMeasure(MeasureTypeProp.Value);

                                // Both ACI patient results get new sub result lists and are later
                                // filled with the same four values.
                                PatientIncentiveProgramMeasureResult aciTransCode1PatIpMResult_prov_p =
                                    patMResult_prov.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                                aciTransCode1PatIpMResult_prov_p.init(EnumTypes.IncentiveProgram.ACI_Transition, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition));
                                PatientMeasureSubResult aciTransCode1PatIpSubResult_ptaParticipant_prov_p = aciTransCode1PatIpMResult_prov_p.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                                PatientMeasureSubResult aciTransCode1PatIpSubResult_provProviderEduResTestResult_prov_p = aciTransCode1PatIpMResult_prov_p.getSubResultForDataType((int)PatientSubResultType.ProviderProvidesIdentifiedPatientSpecificEducationResourcesDuringReportingPeriod);
                                PatientMeasureSubResult aciTransCode1PatIpSubResult_provIDeduResLibResult_prov_p = aciTransCode1PatIpMResult_prov_p.getSubResultForDataType((int)PatientSubResultType.ProviderIdentifiesPatientSpecificEducationResourcesDuringReportingPeriod);
                                PatientMeasureSubResult aciTransCode1PatIpSubResult_overallTestResult_prov_p = aciTransCode1PatIpMResult_prov_p.getSubResultForDataType((int)PatientSubResultType.ProviderProvidesPatientSpecificEducationResourcesDuringReportingPeriodIdentifiedDuringReportingPeriod);

                                PatientIncentiveProgramMeasureResult aciCode1PatIpMResult_prov_p =
                                    patMResult_prov.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                                aciCode1PatIpMResult_prov_p.init(EnumTypes.IncentiveProgram.ACI, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));
                                PatientMeasureSubResult aciCode1PatIpSubResult_ptaParticipant_prov_p = aciCode1PatIpMResult_prov_p.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                                PatientMeasureSubResult aciCode1PatIpSubResult_provProviderEduResTestResult_prov_p = aciCode1PatIpMResult_prov_p.getSubResultForDataType((int)PatientSubResultType.ProviderProvidesIdentifiedPatientSpecificEducationResourcesDuringReportingPeriod);
                                PatientMeasureSubResult aciCode1PatIpSubResult_provIDeduResLibResult_prov_p = aciCode1PatIpMResult_prov_p.getSubResultForDataType((int)PatientSubResultType.ProviderIdentifiesPatientSpecificEducationResourcesDuringReportingPeriod);
                                PatientMeasureSubResult aciCode1PatIpSubResult_overallTestResult_prov_p = aciCode1PatIpMResult_prov_p.getSubResultForDataType((int)PatientSubResultType.ProviderProvidesPatientSpecificEducationResourcesDuringReportingPeriodIdentifiedDuringReportingPeriod);

                                int? code1Index_prov = null;
                                int? code2Index_prov = null;

                                // Same window walk as the Stage section, but over records limited
                                // to this location and provider. A record from another location
                                // never lands in a window here.
                                for (int i = 0; i < encDataWrapList_loc_prov_patient.Count(); i++)
                                {

                                    if (ThreadWrapper.cancelled(bwWrap))
                                        return;

                                    DataWrapper encDataWrap_curr = encDataWrapList_loc_prov_patient.ElementAt(i);
                                    DataWrapper encDataWrap_next = null;
                                    if ((i + 1) < encDataWrapList_loc_prov_patient.Count())
                                        encDataWrap_next = encDataWrapList_loc_prov_patient.ElementAt(i + 1);

                                    List<DataWrapper> materialChangeRuleConcernDataWrapList = null;
                                    if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList_loc_prov_patient))
                                    {
                                        // Records are placed into windows by mainStartDate exactly
                                        // as in the Stage section, including the
                                        // pre-first-encounter rule for i equal to 0.
                                        materialChangeRuleConcernDataWrapList = code1DataWrapList_loc_prov_patient
                                            .Where(d =>
                                                d.mainStartDate.HasValue &&
                                                (
                                                    (
                                                        (d.mainStartDate.Value >= encDataWrap_curr.startDate.Value) &&
                                                        (encDataWrap_next == null || (d.mainStartDate.Value < encDataWrap_next.startDate.Value))
                                                    ) ||
                                                    (i == 0 && d.mainStartDate < encDataWrap_curr.startDate.Value)
                                                )
                                            ).OrderBy(d => d.mainStartDate).ToList();
                                    }

                                    List<DataWrapper> materialChangeUseCaseConcernDataWrapList = null;
                                    if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList_loc_prov_patient))
                                    {
                                        materialChangeUseCaseConcernDataWrapList = code2DataWrapList_loc_prov_patient
                                            .Where(d =>
                                                d.mainStartDate.HasValue &&
                                                (
                                                    (
                                                        (d.mainStartDate.Value >= encDataWrap_curr.startDate.Value) &&
                                                        (encDataWrap_next == null || (d.mainStartDate.Value < encDataWrap_next.startDate.Value))
                                                    ) ||
                                                    (i == 0 && d.mainStartDate < encDataWrap_curr.startDate.Value)
                                                )
                                            ).OrderBy(d => d.mainStartDate).ToList();
                                    }


                                    bool provProvideIdentifiedEduResTestPassed = false;
                                    bool provIdentifyEduResLibPassed = false;

                                    if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(materialChangeRuleConcernDataWrapList))
                                    {
                                        for (int m = 0; m < materialChangeRuleConcernDataWrapList.Count(); m++)
                                        {
                                            if (ThreadWrapper.cancelled(bwWrap))
                                                return;

                                            DataWrapper dataWrap_m = materialChangeRuleConcernDataWrapList.ElementAt(m);

                                            PatientEducationResource eduRes = (PatientEducationResource)dataWrap_m.data;

                                            if (
                                                !provProvideIdentifiedEduResTestPassed &&
                                                eduRes.identifiedByProvider &&
                                                dataWrap_m.startDate2.HasValue &&
                                                (!reportingPeriod.startDate.HasValue || dataWrap_m.startDate2.Value >= reportingPeriod.startDate.Value) &&
                                                (!reportingPeriod.endDate.HasValue || dataWrap_m.startDate2.Value <= reportingPeriod.endDate.Value)
                                            )
                                            {
                                                provProvideIdentifiedEduResTestPassed = true;
                                            }

                                            if (
                                                !provIdentifyEduResLibPassed &&
                                                eduRes.identifiedByProvider &&
                                                eduRes.providedElectronicAccessToPatient
                                            )
                                            {
                                                provIdentifyEduResLibPassed = true;
                                            }

                                            if (provProvideIdentifiedEduResTestPassed && provIdentifyEduResLibPassed)
                                                break;

                                        }
                                    }


                                    // The portal scan again runs only while one of the two tests
                                    // is still open.
                                    if
                                    (
                                        global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(materialChangeUseCaseConcernDataWrapList) &&
                                        !(provProvideIdentifiedEduResTestPassed && provIdentifyEduResLibPassed)
                                    )
                                    {
                                        for (int m = 0; m < materialChangeUseCaseConcernDataWrapList.Count(); m++)
                                        {
                                            if (ThreadWrapper.cancelled(bwWrap))
                                                return;

                                            DataWrapper dataWrap_m = materialChangeUseCaseConcernDataWrapList.ElementAt(m);

                                            PatientEducationResource eduRes = (PatientEducationResource)dataWrap_m.data;

                                            if (
                                                !provProvideIdentifiedEduResTestPassed &&
                                                eduRes.identifiedByProvider &&
                                                dataWrap_m.startDate2.HasValue &&
                                                (!reportingPeriod.startDate.HasValue || dataWrap_m.startDate2.Value >= reportingPeriod.startDate.Value) &&
                                                (!reportingPeriod.endDate.HasValue || dataWrap_m.startDate2.Value <= reportingPeriod.endDate.Value)
                                            )
                                            {
                                                provProvideIdentifiedEduResTestPassed = true;
                                            }

                                            if (
                                                !provIdentifyEduResLibPassed &&
                                                eduRes.identifiedByProvider &&
                                                eduRes.providedElectronicAccessToPatient
                                            )
                                            {
                                                provIdentifyEduResLibPassed = true;
                                            }

                                            if (provProvideIdentifiedEduResTestPassed && provIdentifyEduResLibPassed)
                                                break;

                                        }
                                    }

                                    // The last qualifying window wins for each test, as before.
                                    if (provIdentifyEduResLibPassed)
                                        code1Index_prov = i;

                                    if (provProvideIdentifiedEduResTestPassed)
                                        code2Index_prov = i;

                                }

                                // Same combination rule as the Stage section: the access-test
                                // index takes priority, then the in-period index, and the stored
                                // position is one-based.
                                int code1Numerator_prov = 0;
                                bool code1Res_providerProvideSpecEduRes_prov = false;
                                bool code1Res_providerProvideSpecEduResLib_prov = false;
                                if (code1Index_prov.HasValue)
                                {
                                    code1Numerator_prov = code1Index_prov.Value + 1; // encounter
                                    code1Res_providerProvideSpecEduRes_prov = true;
                                    if (code2Index_prov.HasValue)
                                        code1Res_providerProvideSpecEduResLib_prov = true;
                                }
                                else if (code2Index_prov.HasValue)
                                {
                                    code1Numerator_prov = code2Index_prov.Value + 1; // encounter
                                    code1Res_providerProvideSpecEduResLib_prov = true;
                                }

                                // ACI_Transition and ACI sub results get identical values.
                                aciTransCode1PatIpSubResult_ptaParticipant_prov_p.intValue = code1Numerator_prov;
                                aciTransCode1PatIpSubResult_provProviderEduResTestResult_prov_p.boolValue = code1Res_providerProvideSpecEduRes_prov;
                                aciTransCode1PatIpSubResult_provIDeduResLibResult_prov_p.boolValue = code1Res_providerProvideSpecEduResLib_prov;
                                aciTransCode1PatIpSubResult_overallTestResult_prov_p.boolValue = code1Res_providerProvideSpecEduRes_prov && code1Res_providerProvideSpecEduResLib_prov;

                                aciCode1PatIpSubResult_ptaParticipant_prov_p.intValue = code1Numerator_prov;
                                aciCode1PatIpSubResult_provProviderEduResTestResult_prov_p.boolValue = code1Res_providerProvideSpecEduRes_prov;
                                aciCode1PatIpSubResult_provIDeduResLibResult_prov_p.boolValue = code1Res_providerProvideSpecEduResLib_prov;
                                aciCode1PatIpSubResult_overallTestResult_prov_p.boolValue = code1Res_providerProvideSpecEduRes_prov && code1Res_providerProvideSpecEduResLib_prov;

                                // Access-only test over all of the patient's records with this
                                // provider at any location. It feeds ACI_Transition.
                                int code1Increment_prov = 0;

                                if
                                (
                                    global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList_prov_patient) &&
                                        code1DataWrapList_prov_patient.Any
                                        (
                                            d => ((PatientEducationResource)d.data).identifiedByProvider && ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                                        ) ||
                                    global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList_prov_patient) &&
                                        code2DataWrapList_prov_patient.Any
                                        (
                                            d => ((PatientEducationResource)d.data).identifiedByProvider && ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                                        )
                                )
                                    code1Increment_prov++;



                                int code2Increment_prov = 0;

                                // Adds the inclusive startDate2 period check to the same test. It
                                // feeds ACI.
                                if
                                (
                                    global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList_prov_patient) &&
                                        code1DataWrapList_prov_patient.Any
                                        (
                                            d => d.startDate2.HasValue &&
                                            (!reportingPeriod.startDate.HasValue || d.startDate2.Value >= reportingPeriod.startDate.Value) &&
                                            (!reportingPeriod.endDate.HasValue || d.startDate2.Value <= reportingPeriod.endDate.Value) &&
                                            ((PatientEducationResource)d.data).identifiedByProvider
                                            && ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                                        ) ||
                                    global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList_prov_patient) &&
                                        code2DataWrapList_prov_patient.Any
                                        (
                                            d => d.startDate2.HasValue &&
                                            (!reportingPeriod.startDate.HasValue || d.startDate2.Value >= reportingPeriod.startDate.Value) &&
                                            (!reportingPeriod.endDate.HasValue || d.startDate2.Value <= reportingPeriod.endDate.Value) &&
                                            ((PatientEducationResource)d.data).identifiedByProvider
                                            && ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                                        )
                                )
                                    code2Increment_prov++;



                                // Always 1 here, because patients without encounters at this
                                // location were skipped.
                                int dential_prov = 0;
                                if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encDataWrapList_loc_prov_patient))
                                    dential_prov++; // encounter

                                // ACI_Transition gets code1Increment_prov and ACI gets
                                // code2Increment_prov, each over 1.
                                PatientIncentiveProgramMeasureResult.incrementResults(aciTransCode1PatIpMResult_prov_p, code1Increment_prov, dential_prov);
                                PatientIncentiveProgramMeasureResult.incrementResults(aciCode1PatIpMResult_prov_p, code2Increment_prov, dential_prov);

                                // Accumulated for this provider at this location only.
                                aciTransCode1UniqueNumerator += code1Increment_prov;
                                aciCode1UniqueNumerator += code2Increment_prov;
                                uniqueDenominator += dential_prov;

                            }

                            // Provider totals for this location, passed once after its patients.
                            PatientIncentiveProgramMeasureResult.incrementResults(aciTransCode1PatIpResult_prov, aciTransCode1UniqueNumerator, uniqueDenominator);
                            PatientIncentiveProgramMeasureResult.incrementResults(aciCode1PatIpResult_prov, aciCode1UniqueNumerator, uniqueDenominator);
                        }
                    }
                }

                // locations

                foreach (Location location in entityColl.locationList)
                {

                    if (ThreadWrapper.cancelled(bwWrap))
                        return;

                    // The second pass scores each location as a unit. Its patient results hang off
                    // the location and are separate from the provider-level ones written in the
                    // first pass.
                    location.init(MeasureTypeProp.Value, incentiveProgramList_loc_aciTransAci);

                    if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(location.providerList))
                        continue;

                    // Unlike the first pass, encounters here must also belong to one of this
                    // location's own providers. An encounter at this location by a provider listed
                    // only on entityColl is left out.
                    List<DataWrapper> dataWrapList_loc = encDataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id) && d.empid.HasValue && location.providerList.Any(p => p.id == d.empid.Value)).ToList();
                    if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(dataWrapList_loc))
                        continue;

                    List<DataWrapper> code1DataWrapList_loc = null;
                    if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encCode1DataWrapList))
                    {
                        // Records are limited the same way, and these lists feed only the windows.
                        code1DataWrapList_loc = encCode1DataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id) && d.empid.HasValue && location.providerList.Any(p => p.id == d.empid.Value)).ToList();
                    }

                    List<DataWrapper> code2DataWrapList_loc = null;
                    if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encCode2DataWrapList))
                    {
                        code2DataWrapList_loc = encCode2DataWrapList.Where(d => d.locid.HasValue && d.locid.Value.Equals(location.id) && d.empid.HasValue && location.providerList.Any(p => p.id == d.empid.Value)).ToList();
                    }

                    // Location totals for ACI_Transition and ACI, filled after all patients.
                    IncentiveProgramMeasureResult aciTransCode1PatIpResult_l =
                        location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);

                    IncentiveProgramMeasureResult aciCode1PatIpResult_l =
                        location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                    int aciTransCode1UniqueNumerator = 0;
                    int aciCode1UniqueNumerator = 0;
                    int uniqueDenominator = 0;

                    // Each patient appears once per location even when seen by several of its
                    // providers, so the denominator counts distinct patients.
                    List<int> patientAcctidList = dataWrapList_loc.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
                    if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(patientAcctidList))
                    {
                        foreach (int patientAcctid in patientAcctidList)
                        {

                            if (ThreadWrapper.cancelled(bwWrap))
                                return;

                            // All of the patient's encounters at this location across its
                            // providers, sorted by startDate. Consecutive windows can therefore
                            // span visits to different providers.
                            List<DataWrapper> encDataWrapList_loc_patient = dataWrapList_loc.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();

                            if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encDataWrapList_loc_patient))
                                continue;

                            List<DataWrapper> code1DataWrapList_loc_patient = null;
                            if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList_loc))
                            {
                                code1DataWrapList_loc_patient = code1DataWrapList_loc.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.mainStartDate).ToList();
                            }

                            // The _all lists take the patient's records from the whole shared
                            // pool, from any selected location and provider. They feed only the
                            // numerators.
                            List<DataWrapper> code1DataWrapList_all_patient = null;
                            if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encCode1DataWrapList))
                            {
                                code1DataWrapList_all_patient = encCode1DataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.mainStartDate).ToList();
                            }

                            List<DataWrapper> code2DataWrapList_loc_patient = null;
                            if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList_loc))
                            {
                                code2DataWrapList_loc_patient = code2DataWrapList_loc.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.mainStartDate).ToList();
                            }

                            List<DataWrapper> code2DataWrapList_all_patient = null;
                            if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encCode2DataWrapList))
                            {
                                code2DataWrapList_all_patient = encCode2DataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.mainStartDate).ToList();
                            }

                            Patient patMResult_loc = null;
                            // This time the patient record is attached to the location.
                            location.addPatient(patientAcctid, out patMResult_loc);

                            // ACI programs only, as in the provider pass.
                            patMResult_loc.init(MeasureTypeProp.Value, incentiveProgramList_loc_aciTransAci, null);
                            PatientMeasureResult patTotalMResult_loc = patMResult_loc.getMeasureResultForMeasure(MeasureTypeProp.Value);

                            PatientIncentiveProgramMeasureResult aciTransCode1PatIpMResult_l_p = (PatientIncentiveProgramMeasureResult)
                                patMResult_loc.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                            aciTransCode1PatIpMResult_l_p.init(EnumTypes.IncentiveProgram.ACI_Transition, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition));
                            PatientMeasureSubResult aciTransCode1PatIpSubResult_ptaParticipant_l_p = aciTransCode1PatIpMResult_l_p.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult aciTransCode1PatIpSubResult_provProviderEduResTestResult_l_p = aciTransCode1PatIpMResult_l_p.getSubResultForDataType((int)PatientSubResultType.ProviderProvidesIdentifiedPatientSpecificEducationResourcesDuringReportingPeriod);
                            PatientMeasureSubResult aciTransCode1PatIpSubResult_provIDeduResLibResult_l_p = aciTransCode1PatIpMResult_l_p.getSubResultForDataType((int)PatientSubResultType.ProviderIdentifiesPatientSpecificEducationResourcesDuringReportingPeriod);
                            PatientMeasureSubResult aciTransCode1PatIpSubResult_overallTestResult_l_p = aciTransCode1PatIpMResult_l_p.getSubResultForDataType((int)PatientSubResultType.ProviderProvidesPatientSpecificEducationResourcesDuringReportingPeriodIdentifiedDuringReportingPeriod);

                            PatientIncentiveProgramMeasureResult aciCode1PatIpMResult_l_p = (PatientIncentiveProgramMeasureResult)
                                patMResult_loc.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                            aciCode1PatIpMResult_l_p.init(EnumTypes.IncentiveProgram.ACI, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));
                            PatientMeasureSubResult aciCode1PatIpSubResult_ptaParticipant_l_p = aciCode1PatIpMResult_l_p.getSubResultForDataType((int)PatientSubResultType.PatientSeenDuringOrOutsideReportingPeriod);
                            PatientMeasureSubResult aciCode1PatIpSubResult_provProviderEduResTestResult_l_p = aciCode1PatIpMResult_l_p.getSubResultForDataType((int)PatientSubResultType.ProviderProvidesIdentifiedPatientSpecificEducationResourcesDuringReportingPeriod);
                            PatientMeasureSubResult aciCode1PatIpSubResult_provIDeduResLibResult_l_p = aciCode1PatIpMResult_l_p.getSubResultForDataType((int)PatientSubResultType.ProviderIdentifiesPatientSpecificEducationResourcesDuringReportingPeriod);
                            PatientMeasureSubResult aciCode1PatIpSubResult_overallTestResult_l_p = aciCode1PatIpMResult_l_p.getSubResultForDataType((int)PatientSubResultType.ProviderProvidesPatientSpecificEducationResourcesDuringReportingPeriodIdentifiedDuringReportingPeriod);

                            // Same window walk and combination as the provider pass, run over the
                            // location-wide encounter and record lists.
                            int? code1Index_loc = null;
                            int? code2Index_loc = null;

                            for (int i = 0; i < encDataWrapList_loc_patient.Count(); i++)
                            {

                                if (ThreadWrapper.cancelled(bwWrap))
                                    return;

                                DataWrapper encDataWrap_curr = encDataWrapList_loc_patient.ElementAt(i);
                                DataWrapper encDataWrap_next = null;
                                if ((i + 1) < encDataWrapList_loc_patient.Count())
                                    encDataWrap_next = encDataWrapList_loc_patient.ElementAt(i + 1);

                                List<DataWrapper> materialChangeRuleConcernDataWrapList = null;
                                if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList_loc_patient))
                                {
                                    materialChangeRuleConcernDataWrapList = code1DataWrapList_loc_patient
                                        .Where(d =>
                                            d.mainStartDate.HasValue &&
                                            (
                                                (
                                                    (d.mainStartDate.Value >= encDataWrap_curr.startDate.Value) &&
                                                    (encDataWrap_next == null || (d.mainStartDate.Value < encDataWrap_next.startDate.Value))
                                                ) ||
                                                (i == 0 && d.mainStartDate < encDataWrap_curr.startDate.Value)
                                            )
                                        ).OrderBy(d => d.mainStartDate).ToList();
                                }

                                List<DataWrapper> materialChangeUseCaseConcernDataWrapList = null;
                                if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList_loc_patient))
                                {
                                    materialChangeUseCaseConcernDataWrapList = code2DataWrapList_loc_patient
                                        .Where(d =>
                                            d.mainStartDate.HasValue &&
                                            (
                                                (
                                                    (d.mainStartDate.Value >= encDataWrap_curr.startDate.Value) &&
                                                    (encDataWrap_next == null || (d.mainStartDate.Value < encDataWrap_next.startDate.Value))
                                                ) ||
                                                (i == 0 && d.mainStartDate < encDataWrap_curr.startDate.Value)
                                            )
                                        ).OrderBy(d => d.mainStartDate).ToList();
                                }


                                bool provProvideIdentifiedEduResTestPassed = false;
                                bool provIdentifyEduResLibPassed = false;

                                if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(materialChangeRuleConcernDataWrapList))
                                {
                                    for (int m = 0; m < materialChangeRuleConcernDataWrapList.Count(); m++)
                                    {
                                        if (ThreadWrapper.cancelled(bwWrap))
                                            return;

                                        DataWrapper dataWrap_m = materialChangeRuleConcernDataWrapList.ElementAt(m);

                                        PatientEducationResource eduRes = (PatientEducationResource)dataWrap_m.data;

                                        if (
                                            !provProvideIdentifiedEduResTestPassed &&
                                            eduRes.identifiedByProvider &&
                                            dataWrap_m.startDate2.HasValue &&
                                            (!reportingPeriod.startDate.HasValue || dataWrap_m.startDate2.Value >= reportingPeriod.startDate.Value) &&
                                            (!reportingPeriod.endDate.HasValue || dataWrap_m.startDate2.Value <= reportingPeriod.endDate.Value)
                                        )
                                        {
                                            provProvideIdentifiedEduResTestPassed = true;
                                        }

                                        if (
                                            !provIdentifyEduResLibPassed &&
                                            eduRes.identifiedByProvider &&
                                            eduRes.providedElectronicAccessToPatient
                                        )
                                        {
                                            provIdentifyEduResLibPassed = true;
                                        }

                                        if (provProvideIdentifiedEduResTestPassed && provIdentifyEduResLibPassed)
                                            break;

                                    }
                                }


                                if
                                (
                                    global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(materialChangeUseCaseConcernDataWrapList) &&
                                    !(provProvideIdentifiedEduResTestPassed && provIdentifyEduResLibPassed)
                                )
                                {
                                    for (int m = 0; m < materialChangeUseCaseConcernDataWrapList.Count(); m++)
                                    {
                                        if (ThreadWrapper.cancelled(bwWrap))
                                            return;

                                        DataWrapper dataWrap_m = materialChangeUseCaseConcernDataWrapList.ElementAt(m);

                                        PatientEducationResource eduRes = (PatientEducationResource)dataWrap_m.data;

                                        if (
                                            !provProvideIdentifiedEduResTestPassed &&
                                            eduRes.identifiedByProvider &&
                                            dataWrap_m.startDate2.HasValue &&
                                            (!reportingPeriod.startDate.HasValue || dataWrap_m.startDate2.Value >= reportingPeriod.startDate.Value) &&
                                            (!reportingPeriod.endDate.HasValue || dataWrap_m.startDate2.Value <= reportingPeriod.endDate.Value)
                                        )
                                        {
                                            provProvideIdentifiedEduResTestPassed = true;
                                        }

                                        if (
                                            !provIdentifyEduResLibPassed &&
                                            eduRes.identifiedByProvider &&
                                            eduRes.providedElectronicAccessToPatient
                                        )
                                        {
                                            provIdentifyEduResLibPassed = true;
                                        }

                                        if (provProvideIdentifiedEduResTestPassed && provIdentifyEduResLibPassed)
                                            break;

                                    }
                                }

                                if (provIdentifyEduResLibPassed)
                                    code1Index_loc = i;

                                if (provProvideIdentifiedEduResTestPassed)
                                    code2Index_loc = i;

                            }

                            // The stored position counts from the first encounter at this location
                            // by any of its providers.
                            int code1Numerator_loc = 0;
                            bool code1Res_providerProvideSpecEduRes_loc = false;
                            bool code1Res_providerProvideSpecEduResLib_loc = false;
                            if (code1Index_loc.HasValue)
                            {
                                code1Numerator_loc = code1Index_loc.Value + 1; // encounter
                                code1Res_providerProvideSpecEduRes_loc = true;
                                if (code2Index_loc.HasValue) // encounter
                                    code1Res_providerProvideSpecEduResLib_loc = true;
                            }
                            else if (code2Index_loc.HasValue)
                            {
                                code1Numerator_loc = code2Index_loc.Value + 1; // encounter
                                code1Res_providerProvideSpecEduResLib_loc = true;
                            }

                            // Identical values for ACI_Transition and ACI, as in the other passes.
                            aciTransCode1PatIpSubResult_ptaParticipant_l_p.intValue = code1Numerator_loc;
                            aciTransCode1PatIpSubResult_provProviderEduResTestResult_l_p.boolValue = code1Res_providerProvideSpecEduRes_loc;
                            aciTransCode1PatIpSubResult_provIDeduResLibResult_l_p.boolValue = code1Res_providerProvideSpecEduResLib_loc;
                            aciTransCode1PatIpSubResult_overallTestResult_l_p.boolValue = code1Res_providerProvideSpecEduRes_loc && code1Res_providerProvideSpecEduResLib_loc;

                            aciCode1PatIpSubResult_ptaParticipant_l_p.intValue = code1Numerator_loc;
                            aciCode1PatIpSubResult_provProviderEduResTestResult_l_p.boolValue = code1Res_providerProvideSpecEduRes_loc;
                            aciCode1PatIpSubResult_provIDeduResLibResult_l_p.boolValue = code1Res_providerProvideSpecEduResLib_loc;
                            aciCode1PatIpSubResult_overallTestResult_l_p.boolValue = code1Res_providerProvideSpecEduRes_loc && code1Res_providerProvideSpecEduResLib_loc;

                            // A record with both flags anywhere in the pool for this patient earns
                            // the ACI_Transition numerator, even if it came from another location
                            // or provider.
                            int code1Increment_loc = 0;

                            if
                            (
                                global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList_all_patient) &&
                                    code1DataWrapList_all_patient.Any
                                    (
                                        d => ((PatientEducationResource)d.data).identifiedByProvider && ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                                    ) ||
                                global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList_all_patient) &&
                                    code2DataWrapList_all_patient.Any
                                    (
                                        d => ((PatientEducationResource)d.data).identifiedByProvider && ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                                    )
                            )
                                code1Increment_loc++;



                            int code2Increment_loc = 0;

                            // ACI numerator: the same test plus startDate2 inside the period.
                            if
                            (
                                global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code1DataWrapList_all_patient) &&
                                    code1DataWrapList_all_patient.Any
                                    (
                                        d => d.startDate2.HasValue &&
                                        (!reportingPeriod.startDate.HasValue || d.startDate2.Value >= reportingPeriod.startDate.Value) &&
                                        (!reportingPeriod.endDate.HasValue || d.startDate2.Value <= reportingPeriod.endDate.Value) &&
                                        ((PatientEducationResource)d.data).identifiedByProvider
                                        && ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                                    ) ||
                                global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(code2DataWrapList_all_patient) &&
                                    code2DataWrapList_all_patient.Any
                                    (
                                        d => d.startDate2.HasValue &&
                                        (!reportingPeriod.startDate.HasValue || d.startDate2.Value >= reportingPeriod.startDate.Value) &&
                                        (!reportingPeriod.endDate.HasValue || d.startDate2.Value <= reportingPeriod.endDate.Value) &&
                                        ((PatientEducationResource)d.data).identifiedByProvider
                                        && ((PatientEducationResource)d.data).providedElectronicAccessToPatient
                                    )
                            )
                                code2Increment_loc++;



                            // Always 1 for a patient who reaches this point.
                            int dential_loc = 0;
                            if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty(encDataWrapList_loc_patient))
                                dential_loc++; // encounter

                            // Patient-level ACI_Transition and ACI results, each 0 or 1 over 1.
                            PatientIncentiveProgramMeasureResult.incrementResults(aciTransCode1PatIpMResult_l_p, code1Increment_loc, dential_loc);
                            PatientIncentiveProgramMeasureResult.incrementResults(aciCode1PatIpMResult_l_p, code2Increment_loc, dential_loc);

                            aciTransCode1UniqueNumerator += code1Increment_loc;
                            aciCode1UniqueNumerator += code2Increment_loc;
                            uniqueDenominator += dential_loc;

                        }
                    }

                    // These calls sit outside the patient-list check. Every kept encounter has an
                    // acctid, so the list is never empty once dataWrapList_loc is non-empty.
                    PatientIncentiveProgramMeasureResult.incrementResults(aciTransCode1PatIpResult_l, aciTransCode1UniqueNumerator, uniqueDenominator);
                    PatientIncentiveProgramMeasureResult.incrementResults(aciCode1PatIpResult_l, aciCode1UniqueNumerator, uniqueDenominator);
                }
            }

            return;
        }
	}
}
