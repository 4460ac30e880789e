/*
 * Computes a laboratory order entry measure for the Stage2_Modified and Stage3 incentive programs,
 * per provider and per patient. A single shared instance comes from getMeasureSpec, and evaluate
 * does the work. evaluate collects provider ids from the locations and providers in the entity
 * collection, then keeps only the laboratory order records that fall in the reporting period and
 * belong to those providers and to the requested patients. Each provider's records are grouped by
 * patient. Each patient gets two sub-results and a numerator and denominator for both programs,
 * and the patient sums are then added to the provider's results.
 */
using VelteRix;
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.opti.utilities;
using static normeto.libs.MU.Data;
using normeto.libs.MU.Result;
using DorsaNex;

namespace normeto.libs.MU
{
    using normeto.libs.MU.Entity;
    /// <summary>
    /// Measure spec for the CpoeLaboratory measure type, built on the shared
    /// MeaningfulUseMeasureSpec contract.
    /// </summary>
    public class MeaningfulUseMeasureSpec_CPOE_Laboratory : MeaningfulUseMeasureSpec
    {
        #region Singleton
        /// <summary>
        /// Guards the lazy creation of the shared instance; it is only set to true inside the lock,
        /// after the instance has been assigned.
        /// </summary>
        static bool measureSpec_isInit = false;
        static readonly object measureSpec_lockObj = new object();

        static MeaningfulUseMeasureSpec_CPOE_Laboratory measureSpec = null;
        /// <summary>
        /// Double-checked lazy creation: the outer check skips the lock once the instance exists,
        /// and the inner check stops two threads that both passed the outer check from each
        /// building an instance.
        /// </summary>
        public static MeaningfulUseMeasureSpec getMeasureSpec()
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new MeaningfulUseMeasureSpec_CPOE_Laboratory();
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec;
        }
        #endregion
        
        /// <summary>
        /// Fixed tag used as the key when provider and patient results are looked up or initialised
        /// in evaluate.
        /// </summary>
        public override EnumTypes.MeasureType? MeasureTypeProp
        {
            get
            {
                return EnumTypes.MeasureType.CpoeLaboratory;
            }
        }

        #region SupportedIncentiveProgramList
        static bool supportedIncentiveProgramList_isInit = false;
        static readonly object supportedIncentiveProgramList_lockObj = new object();

        static List<EnumTypes.IncentiveProgram> supportedIncentiveProgramList = null;
        /// <summary>
        /// Built once with the same double-checked pattern as getMeasureSpec; every caller gets the
        /// same list instance, so changing it changes it for all callers.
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
                            EnumTypes.IncentiveProgram.Stage3
                        };

                        supportedIncentiveProgramList_isInit = true;
                    }
                }
            }
            return supportedIncentiveProgramList;
        }
        #endregion

        #region Log
        /// <summary>
        /// The ordinals 0 and 1 are the sub-result ids created in getPatientSubResultList and
        /// looked up by getSubResultForDataType in evaluate, so the order of these members must
        /// stay in step with those ids.
        /// </summary>
        public enum PatientSubResultType
        {
            LaboratoryOrdersCreatedDuringReportingPeriod,
            LaboratoryOrdersRecordedUsingCpoeDuringReportingPeriod
        }
        public override Type getPatientSubResultEnumType()
        {
            return typeof(PatientSubResultType);
        }

        /// <summary>
        /// Returns a new list on each call, so each patient result gets its own sub-result objects;
        /// the incentiveProgram argument does not change what is built.
        /// </summary>
        public override List<PatientMeasureSubResult> getPatientSubResultList(EnumTypes.IncentiveProgram? incentiveProgram)
        {
            List<PatientMeasureSubResult> patientSubResultList = new List<PatientMeasureSubResult>();
            PatientMeasureSubResult patientSubResult = null;

            // Id 0 matches LaboratoryOrdersCreatedDuringReportingPeriod; an integer count that
            // starts at 0.
            patientSubResult = new PatientMeasureSubResult(0, PatientMeasureSubResult.ResultDataType.Count, PatientMeasureSubResult.ResultValueType.Int, 0);
            patientSubResultList.Add(patientSubResult);

            // Id 1 matches LaboratoryOrdersRecordedUsingCpoeDuringReportingPeriod; also an integer
            // count starting at 0.
            patientSubResult = new PatientMeasureSubResult(1, PatientMeasureSubResult.ResultDataType.Count, PatientMeasureSubResult.ResultValueType.Int, 0);
            patientSubResultList.Add(patientSubResult);

            return patientSubResultList;
        }
        #endregion

        /// <summary>
        /// Writes results into the Provider and Patient objects held by entityColl rather than
        /// returning them; it returns early, leaving partial results, whenever the thread wrapper
        /// reports cancellation.
        /// </summary>
        public override void evaluate<TPatientDataContainer>(EntityCollection entityColl, List<int> patientIdList, PatientDataContainerCollection<TPatientDataContainer> patientDataContColl, List<EnumTypes.IncentiveProgram> incentiveProgramList, ReportingPeriod reportingPeriod, ThreadWrapper bwWrap, NORMETOErrorTracker errorTracker)
        {
            // Cancellation is checked before each phase and inside each loop, so a stop request
            // takes effect between providers or between patients.
            if (ThreadWrapper.cancelled(bwWrap))
                return;

            //Giving providers to locations
            List<int> providerIDList = null;
            // Locations with no providers are skipped; the ids of the remaining locations'
            // providers are merged into providerIDList, which stays null if nothing is added.
            if (entityColl.locationList.NotNullOrEmpty())
            {
                foreach (Location location in entityColl.locationList)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return;

                    if (!location.providerList.NotNullOrEmpty())
                    {
                        continue;
                    }
                    ValneVo.AddRange(ref providerIDList, location.providerList.Select(x => x.id).Distinct().ToList());
                }
            }


            //Giving providers to providers
            if (entityColl.providerList.NotNullOrEmpty())
                ValneVo.AddRange(ref providerIDList, entityColl.providerList.Select(x => x.id).Distinct().ToList());

            // empidList is the deduplicated union of location and top-level provider ids; if it is
            // null or empty, the filter below keeps no records.
            List<int> empidList = null;
            if (providerIDList.NotNullOrEmpty())
                empidList = providerIDList.Distinct().ToList();

            if (ThreadWrapper.cancelled(bwWrap))
                return;

            //Prefetch   
            List<DataWrapper> dataWrapperList_LaboratoryOrder = null;

            // Keeps LaboratoryOrder records whose startDate lies within the reporting period,
            // inclusive at both ends. A null period bound leaves that side open, but once a bound
            // is set, records without a startDate are dropped. Records must also have an empid
            // found in empidList and an acctid; if patientIdList is null or empty, every patient
            // passes. The list stays null when the container holds no wrappers.
            if (patientDataContColl.dataWrapList.NotNullOrEmpty())
                dataWrapperList_LaboratoryOrder = patientDataContColl.dataWrapList.Where(d => d.dataType.HasValue && d.dataType.Value.Equals(EnumTypes.DataType.LaboratoryOrder) && (!reportingPeriod.startDate.HasValue || (d.startDate.HasValue && reportingPeriod.startDate.HasValue && d.startDate.Value >= reportingPeriod.startDate.Value)) && (!reportingPeriod.endDate.HasValue || (d.startDate.HasValue && reportingPeriod.endDate.HasValue && d.startDate.Value <= reportingPeriod.endDate.Value)) && d.empid.HasValue && empidList.NotNullOrEmpty() && empidList.Any(e => e == d.empid.Value) && d.acctid.HasValue && (!patientIdList.NotNullOrEmpty() || patientIdList.Any(p => p == d.acctid.Value))).ToList();
            
            // Runs only when Stage2_Modified or Stage3 was requested and both providers and
            // matching records exist; otherwise no results are touched.
            if (incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.Stage2_Modified || x == EnumTypes.IncentiveProgram.Stage3) && entityColl.providerList.NotNullOrEmpty() && dataWrapperList_LaboratoryOrder.NotNullOrEmpty())
            {
                if (ThreadWrapper.cancelled(bwWrap))
                    return;

                // Reduced to the two programs this measure supports; it is the list passed to
                // patient.init.
                List<EnumTypes.IncentiveProgram> incentiveProgramList_copy = incentiveProgramList.Where(i => i == EnumTypes.IncentiveProgram.Stage2_Modified || i == EnumTypes.IncentiveProgram.Stage3).ToList();
                //Provider
                foreach (Provider provider in entityColl.providerList)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return;

                    provider.init(MeasureTypeProp.Value, incentiveProgramList);
                    // Only providers from entityColl.providerList are walked here, so records that
                    // passed the filter through a location's provider are counted only if that id
                    // also appears in this list.
                    List<DataWrapper> dataWrapperList_LaboratoryOrder_ForPrracticeProvider = dataWrapperList_LaboratoryOrder.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
                    if (!dataWrapperList_LaboratoryOrder_ForPrracticeProvider.NotNullOrEmpty())
                        continue;

                    IncentiveProgramMeasureResult providerStage2MeasureResult = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
                    IncentiveProgramMeasureResult providerStage3MeasureResult = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);

                    // Per-provider totals, summed over patients and added to the provider results
                    // once, after the patient loop ends.
                    int providerToIncrement_Num = 0;
                    int providerToIncrement_Den = 0;

                    //Patient
                    List<int> patientAcctidList = dataWrapperList_LaboratoryOrder_ForPrracticeProvider.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
                    if (patientAcctidList.NotNullOrEmpty())
                    {
                        // Patients are the distinct acctids among this provider's records; a
                        // patient seen under several providers is counted separately under each
                        // one.
                        foreach (int patientAcctid in patientAcctidList)
                        {
                            if (ThreadWrapper.cancelled(bwWrap))
                                return;

                            List<DataWrapper> dataWrapperList_LaboratoryOrder_ForPrracticeProvider_ForPatient = dataWrapperList_LaboratoryOrder_ForPrracticeProvider.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();

                            if (!dataWrapperList_LaboratoryOrder_ForPrracticeProvider_ForPatient.NotNullOrEmpty())
                                continue;

                            Patient patient = null;
                            // The patient is obtained through the provider, so its results are
                            // kept under that provider.
                            provider.addPatient(patientAcctid, out patient);

                            patient.init(MeasureTypeProp.Value, incentiveProgramList_copy, null);

                            patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
                            PatientIncentiveProgramMeasureResult patientStage2ModifiedMeasureResult = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
                            // Each program result gets a new pair of sub-results from
                            // getPatientSubResultList before they are looked up by id.
                            patientStage2ModifiedMeasureResult.init(EnumTypes.IncentiveProgram.Stage2_Modified, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage2_Modified));

                            PatientMeasureSubResult patientStage2ModifiedMeasureResult_LaboratoryOrdersCreatedDuringReportingPeriod = patientStage2ModifiedMeasureResult.getSubResultForDataType((int)PatientSubResultType.LaboratoryOrdersCreatedDuringReportingPeriod);
                            PatientMeasureSubResult patientStage2ModifiedMeasureResult_LaboratoryOrdersRecordedUsingCpoeDuringReportingPeriod = patientStage2ModifiedMeasureResult.getSubResultForDataType((int)PatientSubResultType.LaboratoryOrdersRecordedUsingCpoeDuringReportingPeriod);

                            PatientIncentiveProgramMeasureResult patientStage3MeasureResult = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);
                            // Stage3 is set up the same way, with its own sub-result objects.
                            patientStage3MeasureResult.init(EnumTypes.IncentiveProgram.Stage3, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage3));

                            PatientMeasureSubResult pStage3MeasureSubRes_LaboratoryOrdersCreatedDuringReportingPeriod = patientStage3MeasureResult.getSubResultForDataType((int)PatientSubResultType.LaboratoryOrdersCreatedDuringReportingPeriod);
                            PatientMeasureSubResult pStage3MeasureSubRes_LaboratoryOrdersRecordedUsingCpoeDuringReportingPeriod = patientStage3MeasureResult.getSubResultForDataType((int)PatientSubResultType.LaboratoryOrdersRecordedUsingCpoeDuringReportingPeriod);

                            //Sub results...

                            int stage2_LaboratoryOrdersCreatedDuringReportingPeriod = Enumerable.Count(dataWrapperList_LaboratoryOrder_ForPrracticeProvider_ForPatient.Where(d => d.boolValue.HasValue && d.boolValue.Value));
                            int stage2_LaboratoryOrdersRecordedUsingCpoeDuringReportingPeriod = CNIIEnumberable.Count(dataWrapperList_LaboratoryOrder_ForPrracticeProvider_ForPatient);

                            patientStage2ModifiedMeasureResult_LaboratoryOrdersCreatedDuringReportingPeriod.intValue = pStage3MeasureSubRes_LaboratoryOrdersCreatedDuringReportingPeriod.intValue = stage2_LaboratoryOrdersRecordedUsingCpoeDuringReportingPeriod;
                            patientStage2ModifiedMeasureResult_LaboratoryOrdersRecordedUsingCpoeDuringReportingPeriod.intValue = pStage3MeasureSubRes_LaboratoryOrdersRecordedUsingCpoeDuringReportingPeriod.intValue = stage2_LaboratoryOrdersCreatedDuringReportingPeriod;

                            // The numerator is the number of the patient's records whose boolValue
                            // is true, and the denominator is the count taken from the whole
                            // per-patient list. For example, 2 flagged records with a line-197
                            // count of 3 add 2/3.
                            int numToIncrement = stage2_LaboratoryOrdersCreatedDuringReportingPeriod;
                            int denToIncrement = stage2_LaboratoryOrdersRecordedUsingCpoeDuringReportingPeriod;

                            // Both programs receive the same numerator and denominator for this
                            // patient.
                            IncentiveProgramMeasureResult.incrementResults(patientStage2ModifiedMeasureResult, numToIncrement, denToIncrement);
                            IncentiveProgramMeasureResult.incrementResults(patientStage3MeasureResult, numToIncrement, denToIncrement);

                            // The totals are kept for the provider-level increment after the loop;
                            // a cancellation inside the loop returns before that increment, so the
                            // provider totals miss the patients already processed.
                            providerToIncrement_Num += numToIncrement;
                            providerToIncrement_Den += denToIncrement;
                        }

                        //Increment provider results
                        IncentiveProgramMeasureResult.incrementResults(providerStage2MeasureResult, providerToIncrement_Num, providerToIncrement_Den);
                        IncentiveProgramMeasureResult.incrementResults(providerStage3MeasureResult, providerToIncrement_Num, providerToIncrement_Den);
                    }
                }
            }
        }
    }
}
