/*
 * Computes a medication-order measure for each provider and patient under the Stage2_Modified and
 * Stage3 programs. A lazily built singleton exposes the spec, its supported program list and a
 * fresh per-patient sub-result template. evaluate gathers location and provider ids, then filters
 * the data wrappers down to medication orders inside the reporting period that match those ids. It
 * groups the orders by provider and then by patient, writing order counts into both programs'
 * patient sub-results and adding provider totals to the provider's results. Cancellation is
 * checked between steps and ends evaluation early, keeping whatever was already incremented.
 */
using normeto.libs.MU;
using normeto.libs.MU.Result;
using normeto.opti.utilities;
using DorsaNex;
using System;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs.MU {
    using normeto.libs.MU.Entity;
    public class MeaningfulUseMeasureSpec_CPOE_Medications : MeaningfulUseMeasureSpec {
        private static bool measureSpec_isInit = false;
        private static readonly Object measureSpec_lockObj = new Object();
        private static MeaningfulUseMeasureSpec_CPOE_Medications measureSpec = null;
        /// <summary>
        /// Double-checked locking: the outer flag test skips the lock once built, and the inner
        /// test stops two threads that both passed the outer test from creating two instances; the
        /// flag is set only after the instance is assigned.
        /// </summary>
        public static MeaningfulUseMeasureSpec getMeasureSpec() {
            if (!measureSpec_isInit) {
                lock (measureSpec_lockObj) {
                    if (!measureSpec_isInit) {
                        measureSpec = new MeaningfulUseMeasureSpec_CPOE_Medications();
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec;
        }

        /// <summary>
        /// Never null, so evaluate can safely read MeasureTypeProp.Value.
        /// </summary>
        public override EnumTypes.MeasureType? MeasureTypeProp => EnumTypes.MeasureType.CpoeMedication;

        private static bool supportedIncentiveProgramList_isInit = false;
        private static readonly Object supportedIncentiveProgramList_lockObj = new Object();
        private static List<EnumTypes.IncentiveProgram> supportedIncentiveProgramList = null;
        /// <summary>
        /// Same lazy pattern; every call returns the one shared static list, so a caller that
        /// modifies it changes it for all callers.
        /// </summary>
        public override List<EnumTypes.IncentiveProgram> getSupportedIncentiveProgramList() {
            if (!supportedIncentiveProgramList_isInit) {
                lock (supportedIncentiveProgramList_lockObj) {
                    if (!supportedIncentiveProgramList_isInit) {
                        supportedIncentiveProgramList = new List<EnumTypes.IncentiveProgram> {
                            EnumTypes.IncentiveProgram.Stage2_Modified,
                            EnumTypes.IncentiveProgram.Stage3
                        };
                        supportedIncentiveProgramList_isInit = true;
                    }
                }
            }
            return supportedIncentiveProgramList;
        }

        public override Type getPatientSubResultEnumType() {
            return typeof(PatientSubResultType);
        }

        /// <summary>
        /// Builds a new list on every call, with two Count/Int entries starting at 0 in enum order,
        /// so the Stage2_Modified and Stage3 results that evaluate initialises never share
        /// sub-result objects.
        /// </summary>
        public override List<PatientMeasureSubResult> getPatientSubResultList(EnumTypes.IncentiveProgram? incentiveProgram) {
            List<PatientMeasureSubResult> patientSubResultList = new List<PatientMeasureSubResult>();

            //MedicationOrdersCreatedDuringReportingPeriod
            PatientMeasureSubResult subResult = null;
            subResult = new PatientMeasureSubResult((int)PatientSubResultType.MedicationOrdersCreatedDuringReportingPeriod, PatientMeasureSubResult.ResultDataType.Count, PatientMeasureSubResult.ResultValueType.Int, 0);
            patientSubResultList.Add(subResult); //Need object ref

            //MedicationOrdersRecordedUsingCpoeDuringReportingPeriod
            subResult = new PatientMeasureSubResult((int)PatientSubResultType.MedicationOrdersRecordedUsingCpoeDuringReportingPeriod, PatientMeasureSubResult.ResultDataType.Count, PatientMeasureSubResult.ResultValueType.Int, 0);
            patientSubResultList.Add(subResult); //Need object ref

            return patientSubResultList;
        }

        /// <summary>
        /// The enum values 0 and 1, cast to int, are the ids used to create and look up the
        /// sub-results.
        /// </summary>
        public enum PatientSubResultType {
            MedicationOrdersCreatedDuringReportingPeriod,
            MedicationOrdersRecordedUsingCpoeDuringReportingPeriod
        }

        public override void evaluate<TPatientDataContainer>(EntityCollection entityColl, List<int> patientIdList, PatientDataContainerCollection<TPatientDataContainer> patientDataContColl
            , List<EnumTypes.IncentiveProgram> incentiveProgramList, ReportingPeriod reportingPeriod, ThreadWrapper bwWrap, NORMETOErrorTracker errorTracker) {
            if (ThreadWrapper.cancelled(bwWrap)) { return; }
            //////////////////
            //Get provider list
            List<int> locidList = entityColl.locationList.Select(x => x.id).Distinct().ToList();
            // Stays null if no location or collection provider has an id list to add, and the
            // filter below then rejects every order because it requires a non-empty empidList.
            List<int> empidList = null;
            if (entityColl.locationList.NotNullOrEmpty()) {
                foreach (Location location in entityColl.locationList) {
                    if (ThreadWrapper.cancelled(bwWrap)) { return; }
                    if (!location.providerList.NotNullOrEmpty()) { continue; }
                    ValneVo.AddRange(ref empidList, location.providerList.Select(x => x.id).Distinct().ToList());
                }
            }
            if (entityColl.providerList.NotNullOrEmpty()) { ValneVo.AddRange(ref empidList, entityColl.providerList.Select(x => x.id).Distinct().ToList()); }
            // Location providers and directly listed providers can overlap, so the merged list is
            // deduplicated.
            if (empidList.NotNullOrEmpty()) { empidList = empidList.Distinct().ToList(); }

            if (ThreadWrapper.cancelled(bwWrap)) { return; }

            ////////////////////////
            //Get medication orders
            List<DataWrapper> idgdMedOrderList = null;
            if (patientDataContColl.dataWrapList.NotNullOrEmpty()) {
                // Keeps medication orders whose startDate lies within the inclusive reporting
                // bounds, e.g. period Jan 1 to Mar 31 keeps an order starting Mar 31. A null bound
                // skips that check, but an order with no startDate fails any bound that is set.
                // locid, empid and acctid are required, and an empty or null patientIdList admits
                // every patient.
                idgdMedOrderList = patientDataContColl.dataWrapList.Where(d => d.dataType != null && d.dataType.Equals(EnumTypes.DataType.MedicationOrder)
                    && (reportingPeriod.startDate == null || (d.startDate != null && reportingPeriod.startDate != null && d.startDate.Value >= reportingPeriod.startDate.Value)) //Start
                    && (reportingPeriod.endDate == null || (d.startDate != null && reportingPeriod.endDate != null && d.startDate.Value <= reportingPeriod.endDate.Value)) //End
                    && (d.locid != null && locidList.NotNullOrEmpty() && locidList.Any(l => l == d.locid.Value))
                    && (d.empid != null && empidList.NotNullOrEmpty() && empidList.Any(e => e == d.empid.Value))
                    && (d.acctid != null)
                    && (!patientIdList.NotNullOrEmpty() || patientIdList.Where(p => p == d.acctid.Value).Any())
                ).ToList();
            }
            /////////////////////////////////////////////////
            //Evaluate Patients in Groups by Providers
            if (incentiveProgramList.Any(x => x == EnumTypes.IncentiveProgram.Stage2_Modified || x == EnumTypes.IncentiveProgram.Stage3)
                    && entityColl.providerList.NotNullOrEmpty() && idgdMedOrderList.NotNullOrEmpty()) {
                if (ThreadWrapper.cancelled(bwWrap)) { return; }
                // Patients are initialised with only the two supported programs, while
                // provider.init below receives the full requested list.
                List<EnumTypes.IncentiveProgram> incProgList = incentiveProgramList.Where(i => i == EnumTypes.IncentiveProgram.Stage2_Modified || i == EnumTypes.IncentiveProgram.Stage3).ToList();

                // Only providers in entityColl.providerList are scored; orders that passed the
                // filter through a location-only provider are never counted here.
                foreach (Provider provider in entityColl.providerList) {
                    if (ThreadWrapper.cancelled(bwWrap)) { return; }
                    // Runs before the no-orders check, so every listed provider is initialised
                    // even when it gets no results.
                    provider.init(MeasureTypeProp.Value, incentiveProgramList);
                    List<DataWrapper> idgdMedOrderList_empid = idgdMedOrderList.Where(d => d.empid != null && d.empid.Value.Equals(provider.id)).ToList();
                    if (!idgdMedOrderList_empid.NotNullOrEmpty()) { continue; }
                    IncentiveProgramMeasureResult subRes_s2 = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
                    IncentiveProgramMeasureResult subRes_s3 = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);

                    Int32 provAgg_numer = 0;
                    Int32 provAgg_denom = 0;

                    // One entry per distinct patient, so each patient is scored once per provider.
                    List<int> patientWithIdgdMedOrderAcctidsForProvider = idgdMedOrderList_empid.Where(d => d.acctid != null).Select(d => d.acctid.Value).Distinct().ToList();

                    //Loop through unique patients
                    if (patientWithIdgdMedOrderAcctidsForProvider.NotNullOrEmpty()) {
                        foreach (Int32 patientAcctid in patientWithIdgdMedOrderAcctidsForProvider) {
                            if (ThreadWrapper.cancelled(bwWrap)) { return; }
                            // Sorting by startDate does not change the counts below, which depend
                            // only on how many orders there are.
                            List<DataWrapper> idgdWrap = idgdMedOrderList_empid.Where(d => d.acctid != null && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();

                            if (!idgdWrap.NotNullOrEmpty()) { continue; }

                            Patient patient = null;
                            provider.addPatient(patientAcctid, out patient);

                            // patient comes from addPatient's out parameter and is used without a
                            // null check.
                            patient.init(MeasureTypeProp.Value, incProgList, null);
                            var patMeasRes = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
                            PatientIncentiveProgramMeasureResult pt_subRes_s2 = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage2_Modified);
                            // Each program gets its own fresh template, so the two programs'
                            // sub-results are filled separately below.
                            pt_subRes_s2.init(EnumTypes.IncentiveProgram.Stage2_Modified, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage2_Modified));
                            PatientMeasureSubResult pt_subRes1_s2 = pt_subRes_s2.getSubResultForDataType((int)PatientSubResultType.MedicationOrdersCreatedDuringReportingPeriod);
                            PatientMeasureSubResult pt_subRes2_s2 = pt_subRes_s2.getSubResultForDataType((int)PatientSubResultType.MedicationOrdersRecordedUsingCpoeDuringReportingPeriod);
                            PatientIncentiveProgramMeasureResult pt_subRes_s3 = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, EnumTypes.IncentiveProgram.Stage3);
                            pt_subRes_s3.init(EnumTypes.IncentiveProgram.Stage3, getPatientSubResultList(EnumTypes.IncentiveProgram.Stage3));
                            PatientMeasureSubResult pt_subRes1_s3 = pt_subRes_s3.getSubResultForDataType((int)PatientSubResultType.MedicationOrdersCreatedDuringReportingPeriod);
                            PatientMeasureSubResult pt_subRes2_s3 = pt_subRes_s3.getSubResultForDataType((int)PatientSubResultType.MedicationOrdersRecordedUsingCpoeDuringReportingPeriod);

                            // An order counts toward the numerator only when boolValue is true;
                            // e.g. orders true, true, null give numer 2, denom 3.
                            Int32 pt_numer = idgdWrap.Where(d => d.boolValue != null && d.boolValue.Value).Count();
                            Int32 pt_denom = idgdWrap.Count();
                            // The first sub-result holds the denominator and the second the
                            // numerator, identically for both programs.
                            pt_subRes1_s2.intValue = pt_subRes1_s3.intValue = pt_denom; //count of all dataRecords returned by query
                            pt_subRes2_s2.intValue = pt_subRes2_s3.intValue = pt_numer; //count of those with boolValue set to true

                            IncentiveProgramMeasureResult.incrementResults(pt_subRes_s2, pt_numer, pt_denom); //Sub (data element) resultss
                            IncentiveProgramMeasureResult.incrementResults(pt_subRes_s3, pt_numer, pt_denom); //Sub (data element) resultss
                            // Provider totals sum per-patient counts; patients at 2/3 and 1/1 give
                            // the provider 3/4.
                            provAgg_numer += pt_numer;
                            provAgg_denom += pt_denom;
                        }
                        // Provider results are incremented once, after all patients, so a
                        // cancellation inside the patient loop leaves this provider's patient
                        // results incremented but its totals unadded.
                        IncentiveProgramMeasureResult.incrementResults(subRes_s2, provAgg_numer, provAgg_denom);
                        IncentiveProgramMeasureResult.incrementResults(subRes_s3, provAgg_numer, provAgg_denom);
                    }
                }
            }
        }


    }
}
