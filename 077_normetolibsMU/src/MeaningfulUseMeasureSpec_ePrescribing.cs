/*
 * Scores an e-prescribing measure from prescription records. evaluate narrows a container's data
 * wrappers to prescription records inside the reporting period whose location and provider ids
 * belong to the given entity collection. It then counts those records per patient, per provider
 * and per location. Stage2_Modified and Stage3 are scored by walking the collection's top-level
 * provider list, while ACI_Transition and ACI are scored by walking each location's providers and
 * then each location as a whole. Each patient gets the five sub-results built by
 * getPatientSubResultList plus a numerator and denominator, and the same values are written to
 * both programs of a pair. The spec instance and its supported-program list are static, built once
 * on first request and shared by all callers.
 */
using System.Collections.Generic;
using System.Linq;
using DorsaNex;
using normeto.opti.utilities;
using normeto.libs.MU.Result;

namespace normeto.libs.MU
{
    using normeto.libs.MU.Entity;
    /// <summary>
    /// A shared instance is handed out by getMeasureSpec; evaluate takes its per-patient sub-result
    /// layout from getPatientSubResultList and looks sub-results up by PatientSubResultType values.
    /// </summary>
    public class MeaningfulUseMeasureSpec_ePrescribing : MeaningfulUseMeasureSpec
    {
        /// <summary>
        /// Set after measureSpec is assigned inside the lock; once it is true, getMeasureSpec no
        /// longer takes the lock.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static MeaningfulUseMeasureSpec_ePrescribing measureSpec = null;
        /// <summary>
        /// Double-checked lazy creation. The outer check skips locking after the first call. The
        /// inner check, made while holding the lock, lets a thread that waited on the lock return
        /// the instance built by the thread ahead of it instead of constructing a second one.
        /// </summary>
        public static MeaningfulUseMeasureSpec getMeasureSpec()
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new MeaningfulUseMeasureSpec_ePrescribing();
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec;
        }

        /// <summary>
        /// evaluate keys every measure-specific call (init, getMeasureResultForIncentiveProgram,
        /// getMeasureResultForMeasure) on this value through .Value, which works because this
        /// override returns a constant, non-null value.
        /// </summary>
        public override EnumTypes.MeasureType? MeasureTypeProp { get { return EnumTypes.MeasureType.ePrescribing; } }

        /// <summary>
        /// Uses the same double-checked pattern as the instance. The list is built once, and the
        /// identical List object is returned to each later caller, so a caller that adds or removes
        /// entries changes what every later caller sees.
        /// </summary>
        private static bool supportedIncentiveProgramList_isInit = false;
        private static readonly object supportedIncentiveProgramList_lockObj = new object();
        private static List<EnumTypes.IncentiveProgram> supportedIncentiveProgramList = null;
        public override List<EnumTypes.IncentiveProgram> getSupportedIncentiveProgramList()
        {
            if (!supportedIncentiveProgramList_isInit)
            {
                lock (supportedIncentiveProgramList_lockObj)
                {
                    if (!supportedIncentiveProgramList_isInit)
                    {
                        // Four programs, matching the two pairs that evaluate scores:
                        // Stage2_Modified with Stage3, and ACI_Transition with ACI.
                        supportedIncentiveProgramList = new List<EnumTypes.IncentiveProgram>(new EnumTypes.IncentiveProgram[]
                        {
                            EnumTypes.IncentiveProgram.Stage2_Modified, EnumTypes.IncentiveProgram.Stage3,
                            EnumTypes.IncentiveProgram.ACI_Transition, EnumTypes.IncentiveProgram.ACI
                        });

                        supportedIncentiveProgramList_isInit = true;
                    }
                }
            }
            return supportedIncentiveProgramList;
        }

        /// <summary>
        /// Tells callers which enum names the integer ids carried by the sub-results from
        /// getPatientSubResultList.
        /// </summary>
        public override System.Type getPatientSubResultEnumType()
        {
            return typeof(PatientSubResultType);
        }

        /// <summary>
        /// Values are cast to int and used as the data-type keys of PatientMeasureSubResult. This
        /// happens both when getPatientSubResultList builds the list and when evaluate looks
        /// entries up with getSubResultForDataType, so renumbering a member changes the key its
        /// sub-result is created and found under.
        /// </summary>
        public enum PatientSubResultType
        {
            NumberOfPrescriptionsNotControlledWrittenDuringReportingPeriod = 0,
            NumberOfControlledPrescriptionsWrittenDuringReportPeriod = 1,
            NumberOfPrescriptionsNotControlledGeneratedAndTransmitted = 2,
            NumberOfControlledSubstancesGeneratedAndTransmittedElectronically = 3,
            PrescriptionsQueriedForDrugFormulary = 4
        }

        /// <summary>
        /// Builds a new list with one entry per PatientSubResultType member, in enum order: four
        /// integer counts starting at 0 and one yes/no flag starting at null. New objects are
        /// created on each call, so the lists evaluate hands to a patient's init and to each
        /// program result's init hold separate sub-result objects.
        /// </summary>
        public override List<PatientMeasureSubResult> getPatientSubResultList(EnumTypes.IncentiveProgram? icentiveProgram)
        {
            List<PatientMeasureSubResult> patientSubResultList = new List<PatientMeasureSubResult>();
            PatientMeasureSubResult patientSubResult = null;

            patientSubResult = new PatientMeasureSubResult((int)PatientSubResultType.NumberOfPrescriptionsNotControlledWrittenDuringReportingPeriod,
                PatientMeasureSubResult.ResultDataType.Count, PatientMeasureSubResult.ResultValueType.Int, 0);
            patientSubResultList.Add(patientSubResult);

            patientSubResult = new PatientMeasureSubResult((int)PatientSubResultType.NumberOfControlledPrescriptionsWrittenDuringReportPeriod,
                PatientMeasureSubResult.ResultDataType.Count, PatientMeasureSubResult.ResultValueType.Int, 0);
            patientSubResultList.Add(patientSubResult);

            patientSubResult = new PatientMeasureSubResult((int)PatientSubResultType.NumberOfPrescriptionsNotControlledGeneratedAndTransmitted,
                PatientMeasureSubResult.ResultDataType.Count, PatientMeasureSubResult.ResultValueType.Int, 0);
            patientSubResultList.Add(patientSubResult);

            patientSubResult = new PatientMeasureSubResult((int)PatientSubResultType.NumberOfControlledSubstancesGeneratedAndTransmittedElectronically,
                PatientMeasureSubResult.ResultDataType.Count, PatientMeasureSubResult.ResultValueType.Int, 0);
            patientSubResultList.Add(patientSubResult);

            // The only non-count entry: a Bool with no starting value. evaluate sets it true when
            // at least one generated prescription for the patient was not queried against a drug
            // formulary.
            patientSubResult = new PatientMeasureSubResult((int)PatientSubResultType.PrescriptionsQueriedForDrugFormulary,
                PatientMeasureSubResult.ResultDataType.YesNo, PatientMeasureSubResult.ResultValueType.Bool, null);
            patientSubResultList.Add(patientSubResult);

            return patientSubResultList;
        }

        /// <summary>
        /// Scoring entry point. Records come from patientDataContColl, the entities to score and
        /// their provider lists come from entityColl, and the programs to score come from
        /// incentiveProgramList. Results are written into the Provider, Location and Patient
        /// objects reached through entityColl. A cancelled bwWrap makes the method return at the
        /// next check, which sits at the top of each loop body, and any results already written
        /// stay in place.
        /// </summary>
        public override void evaluate<TPatientDataContainer>(EntityCollection entityColl, List<int> patientIdList,
            PatientDataContainerCollection<TPatientDataContainer> patientDataContColl, List<EnumTypes.IncentiveProgram> incentiveProgramList,
            ReportingPeriod reportingPeriod, ThreadWrapper bwWrap, NORMETOErrorTracker errorTracker)
        {
            // Returns before any filtering when the run is already cancelled, so nothing is
            // written.
            if (ThreadWrapper.cancelled(bwWrap)) return;

            // Ids of every location in the collection; a record survives the filter below only if
            // its locid appears here.
            List<int> locidList = entityColl.locationList.Select(x => x.id).Distinct().ToList();
            // Gathers provider ids from two sources, the providers under each location and the
            // collection's top-level provider list. It starts null and is passed by ref to
            // ValneVo.AddRange for each source.
            List<int> empidList_ = null;
            if (entityColl.locationList.NotNullOrEmpty())
            {
                foreach (Location location in entityColl.locationList)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    // A location without providers adds no ids. Its records can still pass the
                    // filter if their provider ids are collected from elsewhere.
                    if (!location.providerList.NotNullOrEmpty()) continue;

                    ValneVo.AddRange(ref empidList_, location.providerList.Select(x => x.id).Distinct().ToList());
                }
            }
            // Top-level providers are added too. A record passes the empid test when its provider
            // is listed under any location or at top level, whether or not that provider is listed
            // at the record's own location.
            if (entityColl.providerList.NotNullOrEmpty()) ValneVo.AddRange(ref empidList_, entityColl.providerList.Select(x => x.id).Distinct().ToList());
            List<int> empidList = null;
            // Duplicates across locations and the top-level list are removed here in one step. If
            // no provider ids were gathered, empidList stays null, the empid test below rejects
            // every record, and nothing is scored.
            if (empidList_.NotNullOrEmpty()) empidList = empidList_.Distinct().ToList();

            // Stays null when the container is null or holds no wrappers; evaluate_Stage2 and
            // evaluate_ACI then both come out false.
            List<DataWrapper> dataWrapList = null;
            if (patientDataContColl != null && patientDataContColl.dataWrapList.NotNullOrEmpty())
            {
                // A record is kept only if it has the EPrescribe_Prescription data type, its
                // startDate falls inside the reporting period with both ends inclusive, and its
                // locid and empid are among the collected ids. A record without a startDate passes
                // only when the period has neither a start nor an end. For a period from day 10 to
                // day 20, records dated day 10 and day 20 pass and day 21 fails. The is test lets
                // every later cast of d.data to EPrescribe_Prescription succeed.
                dataWrapList = patientDataContColl.dataWrapList.Where(d => d.dataType.HasValue &&
                    d.dataType.Value.Equals(EnumTypes.DataType.EPrescribe_Prescription) &&
                    (!reportingPeriod.startDate.HasValue || (d.startDate.HasValue && reportingPeriod.startDate.HasValue && d.startDate.Value >= reportingPeriod.startDate.Value)) &&
                    (!reportingPeriod.endDate.HasValue || (d.startDate.HasValue && reportingPeriod.endDate.HasValue && d.startDate.Value <= reportingPeriod.endDate.Value)) &&
                    (d.locid.HasValue && locidList.NotNullOrEmpty() && locidList.Any(l => l == d.locid.Value)) &&
                    (d.empid.HasValue && empidList.NotNullOrEmpty() && empidList.Any(e => e == d.empid.Value)) &&
                    d.data != null && d.data is EPrescribe_Prescription).ToList();
            }

            // Stage scoring needs Stage2_Modified or Stage3 requested, a non-empty top-level
            // providerList, and at least one filtered record. Providers listed only under
            // locations are not scored for these programs.
            bool evaluate_Stage2 = incentiveProgramList.NotNullOrEmpty() && incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.Stage2_Modified || x == EnumTypes.IncentiveProgram.Stage3)
                && entityColl.providerList.NotNullOrEmpty() && dataWrapList.NotNullOrEmpty();
            if (evaluate_Stage2)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return;

                // Only the two stage programs. Patients are initialised with this narrowed list,
                // whereas providers below receive the full incentiveProgramList.
                List<EnumTypes.IncentiveProgram> incentiveProgramListModified = incentiveProgramList.Where(i => i == EnumTypes.IncentiveProgram.Stage2_Modified || i == EnumTypes.IncentiveProgram.Stage3).ToList();

                //Provider
                foreach (Provider provider in entityColl.providerList)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    // init runs before the empty-record skip, so every top-level provider is
                    // initialised for this measure even when it has no matching prescriptions and
                    // receives no totals.
                    provider.init(MeasureTypeProp.Value, incentiveProgramList);

                    // A provider's records may come from any of the collection's locations,
                    // because the filter checks location and provider independently.
                    List<DataWrapper> providerDataWrapList = dataWrapList.Where(d => d.empid.HasValue &&
                        d.empid.Value.Equals(provider.id)).ToList();
                    if (!providerDataWrapList.NotNullOrEmpty()) continue;

                    // Fetched once per provider and filled only after the patient loop, from the
                    // provider's whole record set.
                    IncentiveProgramMeasureResult providerResult = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
                    IncentiveProgramMeasureResult providerResult_ = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);

                    // Distinct patient accounts among this provider's records. Records without an
                    // acctid belong to no patient but still count in the provider totals below.
                    // For example, 4 generated records, one lacking an acctid, give a provider
                    // denominator of 4 but patient denominators that sum to 3.
                    List<int> patientAcctidList = providerDataWrapList.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();

                    if (patientAcctidList.NotNullOrEmpty())
                    {
                        foreach (int patientAcctid in patientAcctidList)
                        {
                            if (ThreadWrapper.cancelled(bwWrap)) return;

                            List<DataWrapper> patientDataWrapList = providerDataWrapList.Where(d => d.acctid.HasValue &&
                            d.acctid.Value.Equals(patientAcctid)).ToList();

                            if (!patientDataWrapList.NotNullOrEmpty()) continue;

                            Patient patient = null;
                            // addPatient assigns, through its out parameter, the Patient whose
                            // results are filled for this account under this provider.
                            provider.addPatient(patientAcctid, out patient);
                            // The block keeps this order: the patient is initialised for this
                            // measure and the stage programs, then each program result is fetched
                            // and initialised with its own fresh sub-result list, and only then
                            // are sub-results looked up by their enum ids.
                            patient.init(MeasureTypeProp.Value, incentiveProgramListModified, getPatientSubResultList(null));

                            PatientMeasureResult incentiveProgramModifiedResult = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);

                            PatientIncentiveProgramMeasureResult incentiveProgramModifiedResult_ = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
                            // Each program result gets a separate list from
                            // getPatientSubResultList. The Stage2_Modified and Stage3 sub-results
                            // are therefore distinct objects, which the chained assignments below
                            // set to equal values.
                            incentiveProgramModifiedResult_.init(EnumTypes.IncentiveProgram.Stage2_Modified, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage2_Modified));
                            PatientMeasureSubResult subResult0 = incentiveProgramModifiedResult_.getSubResultForDataType((int)PatientSubResultType.NumberOfPrescriptionsNotControlledWrittenDuringReportingPeriod);
                            PatientMeasureSubResult subResult1 = incentiveProgramModifiedResult_.getSubResultForDataType((int)PatientSubResultType.NumberOfControlledPrescriptionsWrittenDuringReportPeriod);
                            PatientMeasureSubResult subResult2 = incentiveProgramModifiedResult_.getSubResultForDataType((int)PatientSubResultType.NumberOfPrescriptionsNotControlledGeneratedAndTransmitted);
                            PatientMeasureSubResult subResult3 = incentiveProgramModifiedResult_.getSubResultForDataType((int)PatientSubResultType.NumberOfControlledSubstancesGeneratedAndTransmittedElectronically);
                            PatientMeasureSubResult subResult4 = incentiveProgramModifiedResult_.getSubResultForDataType((int)PatientSubResultType.PrescriptionsQueriedForDrugFormulary);

                            PatientIncentiveProgramMeasureResult incentiveProgramResult_ = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);
                            incentiveProgramResult_.init(EnumTypes.IncentiveProgram.Stage3, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage3));
                            PatientMeasureSubResult subResult0_ = incentiveProgramResult_.getSubResultForDataType((int)PatientSubResultType.NumberOfPrescriptionsNotControlledWrittenDuringReportingPeriod);
                            PatientMeasureSubResult subResult1_ = incentiveProgramResult_.getSubResultForDataType((int)PatientSubResultType.NumberOfControlledPrescriptionsWrittenDuringReportPeriod);
                            PatientMeasureSubResult subResult2_ = incentiveProgramResult_.getSubResultForDataType((int)PatientSubResultType.NumberOfPrescriptionsNotControlledGeneratedAndTransmitted);
                            PatientMeasureSubResult subResult3_ = incentiveProgramResult_.getSubResultForDataType((int)PatientSubResultType.NumberOfControlledSubstancesGeneratedAndTransmittedElectronically);
                            PatientMeasureSubResult subResult4_ = incentiveProgramResult_.getSubResultForDataType((int)PatientSubResultType.PrescriptionsQueriedForDrugFormulary);

                            // A chained assignment writes one count into both programs. Index 0
                            // counts generated, non-controlled prescriptions and index 1 counts
                            // generated, controlled ones; a record whose generated flag is false
                            // counts in neither.
                            subResult0.intValue = subResult0_.intValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && !((EPrescribe_Prescription)d.data).controlled).Count();
                            subResult1.intValue = subResult1_.intValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && ((EPrescribe_Prescription)d.data).controlled).Count();
                            // Indexes 2 and 3 narrow 0 and 1 to prescriptions that were also
                            // transmitted electronically, so neither exceeds its counterpart. For
                            // example, 3 generated non-controlled prescriptions of which 2 were
                            // transmitted give 3 and 2.
                            subResult2.intValue = subResult2_.intValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && !((EPrescribe_Prescription)d.data).controlled && ((EPrescribe_Prescription)d.data).transmittedElectronically).Count();
                            subResult3.intValue = subResult3_.intValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && ((EPrescribe_Prescription)d.data).controlled && ((EPrescribe_Prescription)d.data).transmittedElectronically).Count();
                            // True when any generated prescription for this patient lacks a
                            // drug-formulary query. False when all were queried or none were
                            // generated.
                            subResult4.boolValue = subResult4_.boolValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && !((EPrescribe_Prescription)d.data).queriedForDrugFormulary).Any();

                            // The numerator requires generated, formulary-queried and
                            // electronically transmitted; the denominator is every generated
                            // prescription. For example, 3 generated, of which 2 were queried and
                            // transmitted and 1 was queried but not transmitted, give 2 over 3.
                            // incrementResults receives that same pair for both stage programs.
                            int numerator = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && ((EPrescribe_Prescription)d.data).queriedForDrugFormulary && ((EPrescribe_Prescription)d.data).transmittedElectronically).Count();
                            int denominator = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated).Count();
                            IncentiveProgramMeasureResult.incrementResults(incentiveProgramModifiedResult_, numerator, denominator);
                            IncentiveProgramMeasureResult.incrementResults(incentiveProgramResult_, numerator, denominator);
                        }
                    }

                    //adding at the end of the iteration
                    int numerator_provider = providerDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && ((EPrescribe_Prescription)d.data).queriedForDrugFormulary && ((EPrescribe_Prescription)d.data).transmittedElectronically).Count();
                    // Provider totals apply the same numerator and denominator rules to the whole
                    // of providerDataWrapList, so they include records with no acctid. They are
                    // passed once per provider, after all its patients.
                    int denominator_provider = providerDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated).Count();
                    IncentiveProgramMeasureResult.incrementResults(providerResult, numerator_provider, denominator_provider);
                    IncentiveProgramMeasureResult.incrementResults(providerResult_, numerator_provider, denominator_provider);
                }
            }

            //ACI measures
            bool evaluate_ACI = incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.ACI_Transition || x == EnumTypes.IncentiveProgram.ACI)
                && entityColl.locationList.NotNullOrEmpty() && dataWrapList.NotNullOrEmpty();
            // ACI scoring needs ACI_Transition or ACI requested, a non-empty locationList and
            // filtered records. It runs independently of the stage block, so a request naming
            // programs from both pairs runs both blocks.
            if (evaluate_ACI)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return;
                // Narrowed to the two ACI programs for location and patient init; providers still
                // receive the full incentiveProgramList.
                List<EnumTypes.IncentiveProgram> incentiveProgramListACI = incentiveProgramList.Where(i => i == EnumTypes.IncentiveProgram.ACI_Transition || i == EnumTypes.IncentiveProgram.ACI).ToList();

                //Location
                foreach (Location location in entityColl.locationList)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    // Location init runs before both skips, so every location is initialised even
                    // when it has no providers or no records.
                    location.init(MeasureTypeProp.Value, incentiveProgramListACI);
                    if (!location.providerList.NotNullOrEmpty()) continue;

                    // Records for this location only. A provider listed under several locations is
                    // scored under each of them, each time with only that location's records.
                    List<DataWrapper> dataWrapList_Location = dataWrapList.Where(d => d.locid.HasValue &&
                        d.locid.Value.Equals(location.id)).ToList();
                    if (!dataWrapList_Location.NotNullOrEmpty()) continue;

                    IncentiveProgramMeasureResult locationResult = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                    IncentiveProgramMeasureResult locationResult_ = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                    //Provider
                    foreach (Provider provider in location.providerList)
                    {
                        if (ThreadWrapper.cancelled(bwWrap)) return;
                        // Unlike patients and locations, the provider is initialised with the full
                        // requested program list, and this repeats for every location that lists
                        // it.
                        provider.init(MeasureTypeProp.Value, incentiveProgramList);

                        List<DataWrapper> providerDataWrapList = dataWrapList_Location.Where(d => d.empid.HasValue &&
                            d.empid.Value.Equals(provider.id)).ToList();
                        if (!providerDataWrapList.NotNullOrEmpty()) continue;

                        IncentiveProgramMeasureResult providerResult = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                        IncentiveProgramMeasureResult providerResult_ = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                        List<int> patientAcctidList = providerDataWrapList.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();

                        if (patientAcctidList.NotNullOrEmpty())
                        {
                            foreach (int patientAcctid in patientAcctidList)
                            {
                                if (ThreadWrapper.cancelled(bwWrap)) return;

                                List<DataWrapper> patientDataWrapList = providerDataWrapList.Where(d => d.acctid.HasValue &&
                                    d.acctid.Value.Equals(patientAcctid)).ToList();
                                if (!patientDataWrapList.NotNullOrEmpty()) continue;

                                Patient patient = null;
                                // Patients in this pass are attached to the provider, per
                                // location. The second location loop builds a separate set of
                                // patients attached to the location itself.
                                provider.addPatient(patientAcctid, out patient);
                                patient.init(MeasureTypeProp.Value, incentiveProgramListACI, getPatientSubResultList(null));

                                PatientMeasureResult patientResult = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);

                                // The same five sub-results and numerator/denominator as the stage
                                // block. They are computed from this provider's records at this
                                // location and written identically to ACI_Transition and ACI.
                                PatientIncentiveProgramMeasureResult incentiveProgramACITransitionResult = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                                incentiveProgramACITransitionResult.init(EnumTypes.IncentiveProgram.ACI_Transition, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition));
                                PatientMeasureSubResult subResult0 = incentiveProgramACITransitionResult.getSubResultForDataType((int)PatientSubResultType.NumberOfPrescriptionsNotControlledWrittenDuringReportingPeriod);
                                PatientMeasureSubResult subResult1 = incentiveProgramACITransitionResult.getSubResultForDataType((int)PatientSubResultType.NumberOfControlledPrescriptionsWrittenDuringReportPeriod);
                                PatientMeasureSubResult subResult2 = incentiveProgramACITransitionResult.getSubResultForDataType((int)PatientSubResultType.NumberOfPrescriptionsNotControlledGeneratedAndTransmitted);
                                PatientMeasureSubResult subResult3 = incentiveProgramACITransitionResult.getSubResultForDataType((int)PatientSubResultType.NumberOfControlledSubstancesGeneratedAndTransmittedElectronically);
                                PatientMeasureSubResult subResult4 = incentiveProgramACITransitionResult.getSubResultForDataType((int)PatientSubResultType.PrescriptionsQueriedForDrugFormulary);

                                PatientIncentiveProgramMeasureResult incentiveProgramACIResult = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                                incentiveProgramACIResult.init(EnumTypes.IncentiveProgram.ACI, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));
                                PatientMeasureSubResult subResult0_ = incentiveProgramACIResult.getSubResultForDataType((int)PatientSubResultType.NumberOfPrescriptionsNotControlledWrittenDuringReportingPeriod);
                                PatientMeasureSubResult subResult1_ = incentiveProgramACIResult.getSubResultForDataType((int)PatientSubResultType.NumberOfControlledPrescriptionsWrittenDuringReportPeriod);
                                PatientMeasureSubResult subResult2_ = incentiveProgramACIResult.getSubResultForDataType((int)PatientSubResultType.NumberOfPrescriptionsNotControlledGeneratedAndTransmitted);
                                PatientMeasureSubResult subResult3_ = incentiveProgramACIResult.getSubResultForDataType((int)PatientSubResultType.NumberOfControlledSubstancesGeneratedAndTransmittedElectronically);
                                PatientMeasureSubResult subResult4_ = incentiveProgramACIResult.getSubResultForDataType((int)PatientSubResultType.PrescriptionsQueriedForDrugFormulary);

                                subResult0.intValue = subResult0_.intValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && !((EPrescribe_Prescription)d.data).controlled).Count();
                                subResult1.intValue = subResult1_.intValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && ((EPrescribe_Prescription)d.data).controlled).Count();
                                subResult2.intValue = subResult2_.intValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && !((EPrescribe_Prescription)d.data).controlled && ((EPrescribe_Prescription)d.data).transmittedElectronically).Count();
                                subResult3.intValue = subResult3_.intValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && ((EPrescribe_Prescription)d.data).controlled && ((EPrescribe_Prescription)d.data).transmittedElectronically).Count();
                                subResult4.boolValue = subResult4_.boolValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && !((EPrescribe_Prescription)d.data).queriedForDrugFormulary).Any();

                                int numerator = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && ((EPrescribe_Prescription)d.data).queriedForDrugFormulary && ((EPrescribe_Prescription)d.data).transmittedElectronically).Count();
                                int denominator = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated).Count();
                                IncentiveProgramMeasureResult.incrementResults(incentiveProgramACITransitionResult, numerator, denominator);
                                IncentiveProgramMeasureResult.incrementResults(incentiveProgramACIResult, numerator, denominator);
                            }
                        }

                        //adding at the end of the iteration
                        int numerator_patient = providerDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && ((EPrescribe_Prescription)d.data).queriedForDrugFormulary && ((EPrescribe_Prescription)d.data).transmittedElectronically).Count();
                        // Provider totals over this location's records for the provider, including
                        // those without an acctid. incrementResults is reached once per provider
                        // per location that lists it.
                        int denominator_patient = providerDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated).Count();
                        IncentiveProgramMeasureResult.incrementResults(providerResult, numerator_patient, denominator_patient);
                        IncentiveProgramMeasureResult.incrementResults(providerResult_, numerator_patient, denominator_patient);
                    }
                }

                //adding at the end of the iteration
                foreach (Location location in entityColl.locationList)
                {
                    // Second pass over locations, scoring each location directly rather than
                    // through its providers. It repeats the init and both skips of the first pass,
                    // so a location without providers gets no totals even when records carry its
                    // id.
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    location.init(MeasureTypeProp.Value, incentiveProgramListACI);
                    if (!location.providerList.NotNullOrEmpty()) continue;

                    List<DataWrapper> dataWrapList_Location = dataWrapList.Where(d => d.locid.HasValue &&
                        d.locid.Value.Equals(location.id)).ToList();
                    if (!dataWrapList_Location.NotNullOrEmpty()) continue;

                    IncentiveProgramMeasureResult locationResult = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                    IncentiveProgramMeasureResult locationResult_ = location.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);

                    // Patients here are gathered across all providers at the location. A patient
                    // seen by two providers therefore gets one location-level entry whose counts
                    // combine both providers' records.
                    List<int> patientAcctidList = dataWrapList_Location.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();

                    if (patientAcctidList.NotNullOrEmpty())
                    {
                        foreach (int patientAcctid in patientAcctidList)
                        {
                            if (ThreadWrapper.cancelled(bwWrap)) return;

                            List<DataWrapper> patientDataWrapList = dataWrapList_Location.Where(d => d.acctid.HasValue &&
                                d.acctid.Value.Equals(patientAcctid)).ToList();
                            if (!patientDataWrapList.NotNullOrEmpty()) continue;

                            Patient patient = null;
                            // Attaches the patient to the location through addPatient, separately
                            // from the per-provider patients made in the first pass.
                            location.addPatient(patientAcctid, out patient);
                            patient.init(MeasureTypeProp.Value, incentiveProgramListACI, getPatientSubResultList(null));

                            PatientMeasureResult patientResult = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);

                            PatientIncentiveProgramMeasureResult incentiveProgramACITransitionResult = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI_Transition);
                            incentiveProgramACITransitionResult.init(EnumTypes.IncentiveProgram.ACI_Transition, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI_Transition));
                            PatientMeasureSubResult subResult0 = incentiveProgramACITransitionResult.getSubResultForDataType((int)PatientSubResultType.NumberOfPrescriptionsNotControlledWrittenDuringReportingPeriod);
                            PatientMeasureSubResult subResult1 = incentiveProgramACITransitionResult.getSubResultForDataType((int)PatientSubResultType.NumberOfControlledPrescriptionsWrittenDuringReportPeriod);
                            PatientMeasureSubResult subResult2 = incentiveProgramACITransitionResult.getSubResultForDataType((int)PatientSubResultType.NumberOfPrescriptionsNotControlledGeneratedAndTransmitted);
                            PatientMeasureSubResult subResult3 = incentiveProgramACITransitionResult.getSubResultForDataType((int)PatientSubResultType.NumberOfControlledSubstancesGeneratedAndTransmittedElectronically);
                            PatientMeasureSubResult subResult4 = incentiveProgramACITransitionResult.getSubResultForDataType((int)PatientSubResultType.PrescriptionsQueriedForDrugFormulary);

                            PatientIncentiveProgramMeasureResult incentiveProgramACIResult = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.ACI);
                            incentiveProgramACIResult.init(EnumTypes.IncentiveProgram.ACI, getPatientSubResultList(EnumTypes.IncentiveProgram.ACI));
                            PatientMeasureSubResult subResult0_ = incentiveProgramACIResult.getSubResultForDataType((int)PatientSubResultType.NumberOfPrescriptionsNotControlledWrittenDuringReportingPeriod);
                            PatientMeasureSubResult subResult1_ = incentiveProgramACIResult.getSubResultForDataType((int)PatientSubResultType.NumberOfControlledPrescriptionsWrittenDuringReportPeriod);
                            PatientMeasureSubResult subResult2_ = incentiveProgramACIResult.getSubResultForDataType((int)PatientSubResultType.NumberOfPrescriptionsNotControlledGeneratedAndTransmitted);
                            PatientMeasureSubResult subResult3_ = incentiveProgramACIResult.getSubResultForDataType((int)PatientSubResultType.NumberOfControlledSubstancesGeneratedAndTransmittedElectronically);
                            PatientMeasureSubResult subResult4_ = incentiveProgramACIResult.getSubResultForDataType((int)PatientSubResultType.PrescriptionsQueriedForDrugFormulary);

                            // Same counting rules as the per-provider pass, applied to the
                            // patient's records from every provider at this location.
                            subResult0.intValue = subResult0_.intValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && !((EPrescribe_Prescription)d.data).controlled).Count();
                            subResult1.intValue = subResult1_.intValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && ((EPrescribe_Prescription)d.data).controlled).Count();
                            subResult2.intValue = subResult2_.intValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && !((EPrescribe_Prescription)d.data).controlled && ((EPrescribe_Prescription)d.data).transmittedElectronically).Count();
                            subResult3.intValue = subResult3_.intValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && ((EPrescribe_Prescription)d.data).controlled && ((EPrescribe_Prescription)d.data).transmittedElectronically).Count();
                            subResult4.boolValue = subResult4_.boolValue = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && !((EPrescribe_Prescription)d.data).queriedForDrugFormulary).Any();

                            // Example: two providers each wrote one generated, queried and
                            // transmitted prescription for this patient here. That gives 2 over 2
                            // at location level, but 1 over 1 under each provider.
                            int numerator = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated && ((EPrescribe_Prescription)d.data).queriedForDrugFormulary && ((EPrescribe_Prescription)d.data).transmittedElectronically).Count();
                            int denominator = patientDataWrapList.Where(d => ((EPrescribe_Prescription)d.data).generated).Count();
                            IncentiveProgramMeasureResult.incrementResults(incentiveProgramACITransitionResult, numerator, denominator);
                            IncentiveProgramMeasureResult.incrementResults(incentiveProgramACIResult, numerator, denominator);
                        }
                    }

                    //adding at the end of the iteration
                    int numerator_location = dataWrapList_Location.Where(d => ((EPrescribe_Prescription)d.data).generated && ((EPrescribe_Prescription)d.data).queriedForDrugFormulary && ((EPrescribe_Prescription)d.data).transmittedElectronically).Count();
                    // Location totals cover all of dataWrapList_Location, including records
                    // without an acctid, and are passed once per location after its patients.
                    int denominator_location = dataWrapList_Location.Where(d => ((EPrescribe_Prescription)d.data).generated).Count();
                    IncentiveProgramMeasureResult.incrementResults(locationResult, numerator_location, denominator_location);
                    IncentiveProgramMeasureResult.incrementResults(locationResult_, numerator_location, denominator_location);
                }
            }
        }
    }
}
