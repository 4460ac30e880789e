/*
 * Accumulates the totals of a CQM run from per-patient results and turns them into rates. The
 * constructor keeps the standards collection, clones the measure settings and calls init. init
 * gives every population portion of every spec in every standard one StatsCollection per
 * population-criteria split, each seeded with one Stratification Stats per stratum.
 * calculateMeasureResultTotals_patients is then fed patient results: it raises the portion
 * counters on the specs, attaches encounter and demographic Stats, tallies per-split counts and
 * finally files each patient in shrunken form. calculateMeasureResultTotal_total runs after all
 * patients and derives performance and reporting rates from the counters.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;

using PrineVex;
using VelteRix;


using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM
{
    public partial class Calculator_Task : NORMETOTask
    {
        /// <summary>
        /// All counters, rates and StatsCollections are written onto the CqmStandard and
        /// ClinicalQualityMeasureSpec objects inside standColl. The same instance must therefore
        /// receive every patient before calculateMeasureResultTotal_total runs; Calculator_Task
        /// shares one instance between its totals worker and the final step.
        /// </summary>
        public class CalculationResult
        {
            /// <summary>
            /// Standards whose specs carry the counts; the reference is stored as given, so the
            /// passed collection itself is the one modified.
            /// </summary>
            private CqmStandardCollection standColl; public CqmStandardCollection StandColl { get { return standColl; } }
            /// <summary>
            /// Null when the constructor was given null, which makes init fail; otherwise it is
            /// used here only as a non-empty guard, and the QRDA category 3 step reads its measure
            /// list.
            /// </summary>
            private ClinicalQualityMeasureSpecCollection measureSettingsColl; public ClinicalQualityMeasureSpecCollection MeasureSettingsColl { get { return measureSettingsColl; } }
            /// <summary>
            /// A non-null value switches payer statistics to the letter groups A to D in
            /// calculateMeasureResultTotals_patients_2; null keeps the raw HL7 payer type codes.
            /// </summary>
            private ClinicalQualityMeasureMips.SubmissionType? mipsSubmissionType;
            /// <summary>
            /// Shrunken patient results in acctid order, added in the finally block of
            /// calculateMeasureResultTotals_patients; null until the first patient is filed.
            /// </summary>
            private List<PatientResult_Smallest> patientResultAcctidSortedList; public List<PatientResult_Smallest> PatientResultAcctidSortedList { get { return patientResultAcctidSortedList; } }

            /// <summary>
            /// success carries init's outcome; when it is false the object has no split collections
            /// and must not be fed patients.
            /// </summary>
            public CalculationResult(CqmStandardCollection standColl, ClinicalQualityMeasureSpecCollection measureSettingsColl, ClinicalQualityMeasureMips.SubmissionType? mipsSubmissionType, ThreadWrapper bwWrap, out bool success)
            {
                this.standColl = standColl;
                if (measureSettingsColl != null) this.measureSettingsColl = measureSettingsColl.TemplateClone();
                this.mipsSubmissionType = mipsSubmissionType;
                success = init(bwWrap);
            }

            /// <summary>
            /// Returns false without building anything when the run is already cancelled or when
            /// standColl or the cloned settings are null or empty. A cancellation inside the loop
            /// also returns false, leaving the standards visited so far prepared.
            /// </summary>
            private bool init(ThreadWrapper bwWrap)
            {
                if (ThreadWrapper.cancelled(bwWrap) || standColl == null || !ValneVo.NotNullOrEmpty(standColl.list) || measureSettingsColl == null || !ValneVo.NotNullOrEmpty(measureSettingsColl.list)) return false;
                foreach (CqmStandard stand in standColl.list)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return false;
                    // The standard-level collection later receives the Encounter First and Last
                    // Stats; calculateMeasureResultTotals_patients_2 throws if it is still null
                    // when totals are tallied.
                    if (stand.statsColl == null) stand.statsColl = new StatsCollection();

                    // Walks the standard's own spec list rather than the measureSettingsColl
                    // field, because the counters and split collections are read back from these
                    // spec objects.
                    foreach (ClinicalQualityMeasureSpec spec in stand.measureSettingsColl.list)
                    {
                        // One Stratification Stats per stratum, indexed from 0: a spec with 3
                        // strata gives Stats for 0, 1 and 2, and a count of 0 or below leaves the
                        // template empty.
                        StatsCollection splitIndexStatsCollTemplate = new StatsCollection();
                        int stratificationSplitCount = spec.StratificationSplitCount;
                        if (stratificationSplitCount > 0) for (int i = 0; i < stratificationSplitCount; i++) splitIndexStatsCollTemplate.add(new Stats(StatsType.Stratification, i));

                        // One collection per population-criteria split, each made from the
                        // template by BasicUtilities.clone and tagged with its index. 2 splits and
                        // 3 strata give 2 collections of 3 Stratification Stats each; 0 splits
                        // leave the list null.
                        List<StatsCollection> statsCollSplitIndexSortedList = null;
                        int measurePortionSplitCount = spec.PopulationCriteriaSplitCount;
                        for (int i = 0; i < measurePortionSplitCount; i++)
                        {
                            StatsCollection nextStatsCollTemp = BasicUtilities.clone(splitIndexStatsCollTemplate, true, true);
                            nextStatsCollTemp.splitIndex = i;
                            ValneVo.Add(ref statsCollSplitIndexSortedList, nextStatsCollTemp);
                        }

                        // The six counted portions are looked up one by one. Stratification is not
                        // among them, since its counts are held as Stratification Stats inside
                        // these portions' split collections.
                        List<DataCondition> dataCondList = null;
                        DataCondition dataCond;
                        DataCondition dataCondFound;

                        dataCond = new DataCondition(); dataCond.cqmPortionType = MeasurePortion.Numerator; dataCondFound = ValneVo.SearchList_GetFirstMatching(dataCond, spec.dataConditionList, DataCondition.CompareCqmPortionType()); ValneVo.Add(ref dataCondList, dataCondFound);
                        dataCond = new DataCondition(); dataCond.cqmPortionType = MeasurePortion.NumeratorExclusion; dataCondFound = ValneVo.SearchList_GetFirstMatching(dataCond, spec.dataConditionList, DataCondition.CompareCqmPortionType()); ValneVo.Add(ref dataCondList, dataCondFound);
                        dataCond = new DataCondition(); dataCond.cqmPortionType = MeasurePortion.InitialPopulation; dataCondFound = ValneVo.SearchList_GetFirstMatching(dataCond, spec.dataConditionList, DataCondition.CompareCqmPortionType()); ValneVo.Add(ref dataCondList, dataCondFound);
                        dataCond = new DataCondition(); dataCond.cqmPortionType = MeasurePortion.Denominator; dataCondFound = ValneVo.SearchList_GetFirstMatching(dataCond, spec.dataConditionList, DataCondition.CompareCqmPortionType()); ValneVo.Add(ref dataCondList, dataCondFound);
                        dataCond = new DataCondition(); dataCond.cqmPortionType = MeasurePortion.DenominatorExclusion; dataCondFound = ValneVo.SearchList_GetFirstMatching(dataCond, spec.dataConditionList, DataCondition.CompareCqmPortionType()); ValneVo.Add(ref dataCondList, dataCondFound);
                        dataCond = new DataCondition(); dataCond.cqmPortionType = MeasurePortion.DenominatorException; dataCondFound = ValneVo.SearchList_GetFirstMatching(dataCond, spec.dataConditionList, DataCondition.CompareCqmPortionType()); ValneVo.Add(ref dataCondList, dataCondFound);

                        if (ValneVo.NotNullOrEmpty(dataCondList))
                        {
                            foreach (DataCondition cond in dataCondList)
                            {
                                // Each portion gets its own list from BasicUtilities.cloneList.
                                // calculateMeasureResultTotals_patients_4 later finds a split by
                                // its index within the portion's own list, so numerator and
                                // denominator tallies go to separate collections.
                                cond.statsCollSplitIndexSortedList = BasicUtilities.cloneList(statsCollSplitIndexSortedList, true, false, true);
                            }
                        }
                    }
                }

                return true;
            }
           
#region Calculate Measure Result Totals for Parent Stand in the standColl
            /// <summary>
            /// Public entry for adding patients. The catch rethrows unchanged; the finally block
            /// runs whether counting finished, returned early on cancellation or threw.
            /// </summary>
            public void calculateMeasureResultTotals_patients(ThreadWrapper bwWrap, List<PatientResult> patientResultAcctidSortedList)
            {
                try
                {
                    calculateMeasureResultTotals_patients_2(bwWrap, patientResultAcctidSortedList);
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    // Every passed patient is cleared of post-calculation data and filed here even
                    // when counting stopped early, so PatientResultAcctidSortedList gains each
                    // patient handed in.
                    if (ValneVo.NotNullOrEmpty(patientResultAcctidSortedList))
                    {
                        foreach (PatientResult patResult in patientResultAcctidSortedList)
                        {
                            patResult.clearData_postCalculateMeasureResultTotals();
                            PatientResult_Smallest patResultS = patResult.convertToSmallest();
                            // The full PatientResult is not kept; only the result of
                            // convertToSmallest is inserted, ordered by
                            // PatientResult_Smallest.CompareAcctid.
                            ValneVo.InsertIntoSortedList(ref this.patientResultAcctidSortedList, patResultS, PatientResult_Smallest.CompareAcctid());
                        }
                    }
                }
            }

            /// <summary>
            /// Works in three passes over the patients: portion counters on the specs, then
            /// collection of demographic values, then encounter and per-split tallies through
            /// calculateMeasureResultTotals_patients_3 and _4. Returns quietly on cancellation at
            /// each level, or when any input collection is null or empty.
            /// </summary>
            private void calculateMeasureResultTotals_patients_2(ThreadWrapper bwWrap, List<PatientResult> patientResultAcctidSortedList)
            {
                if (ThreadWrapper.cancelled(bwWrap) ||
                    standColl == null || !ValneVo.NotNullOrEmpty(standColl.list) ||
                    measureSettingsColl == null || !ValneVo.NotNullOrEmpty(measureSettingsColl.list) ||
                    !ValneVo.NotNullOrEmpty(patientResultAcctidSortedList)) return;

                // First pass: for each patient, standard and spec, raises the spec's portion
                // counters from the patient's small calculator.
                foreach (PatientResult patientResult in patientResultAcctidSortedList)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;

                    foreach (CqmStandard stand in standColl.list)
                    {
                        if (ThreadWrapper.cancelled(bwWrap)) return;

                        if (stand.measureSettingsColl == null || !ValneVo.NotNullOrEmpty(stand.measureSettingsColl.list)) continue;

                        // The patient's own small copy of the standard is found by its stand
                        // value; a patient whose calculator did not cover this standard is skipped
                        // for it.
                        CqmStandard_Small standSmall = new CqmStandard_Small();
                        standSmall.stand = stand.stand;
                        CqmStandard_Small standSmallFound = ValneVo.SearchList_GetFirstMatching(standSmall, patientResult.CalculatorSmall.cqmStandardColl.list, CqmStandard_Small.CompareStandard(), bwWrap);
                        if (standSmallFound == null) continue;

                        foreach (ClinicalQualityMeasureSpec measureSpec in stand.measureSettingsColl.list)
                        {
                            if (ThreadWrapper.cancelled(bwWrap)) return;

                            // Specs are matched on measure type, measure and version together, so
                            // a result for the same measure in another version is not counted.
                            ClinicalQualityMeasureSpec_Small measureSpecSmall = new ClinicalQualityMeasureSpec_Small();
                            measureSpecSmall.measureType = measureSpec.measureType;
                            measureSpecSmall.measure = measureSpec.measure;
                            measureSpecSmall.version = measureSpec.version;
                            ClinicalQualityMeasureSpec_Small measureSpecSmallFound = ValneVo.SearchList_GetFirstMatching(measureSpecSmall, standSmallFound.measureSettingsColl.list, ClinicalQualityMeasureSpec_Small.CompareMeasureTypeAndMeasureAndVersion(), bwWrap);
                            if (measureSpecSmallFound == null) continue;

                            // Each counter rises by one only when the patient's condition for that
                            // portion has a result of true; a missing condition or a null or false
                            // result adds nothing. A patient passing only Denominator and
                            // Numerator adds 1 to numeratorCount and 1 to denominatorCount. One
                            // search key is reused, and each search finishes before its portion
                            // type changes.
                            DataCondition_Small dataCond = new DataCondition_Small();
                            dataCond.cqmPortionType = MeasurePortion.Numerator;
                            DataCondition_Small foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpecSmallFound.dataConditionList, DataCondition_Small.CompareCqmPortionType());
                            if (foundCond != null && foundCond.result.HasValue && foundCond.result.Value) measureSpec.numeratorCount++;
                            dataCond.cqmPortionType = MeasurePortion.NumeratorExclusion;
                            foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpecSmallFound.dataConditionList, DataCondition_Small.CompareCqmPortionType());
                            if (foundCond != null && foundCond.result.HasValue && foundCond.result.Value) measureSpec.numeratorExclusionCount++;
                            dataCond.cqmPortionType = MeasurePortion.Denominator;
                            foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpecSmallFound.dataConditionList, DataCondition_Small.CompareCqmPortionType());
                            if (foundCond != null && foundCond.result.HasValue && foundCond.result.Value) measureSpec.denominatorCount++;
                            dataCond.cqmPortionType = MeasurePortion.DenominatorExclusion;
                            foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpecSmallFound.dataConditionList, DataCondition_Small.CompareCqmPortionType());
                            if (foundCond != null && foundCond.result.HasValue && foundCond.result.Value) measureSpec.denominatorExclusionCount++;
                            dataCond.cqmPortionType = MeasurePortion.DenominatorException;
                            foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpecSmallFound.dataConditionList, DataCondition_Small.CompareCqmPortionType());
                            if (foundCond != null && foundCond.result.HasValue && foundCond.result.Value) measureSpec.denominatorExceptionCount++;
                        }
                    }
                }

                if (ThreadWrapper.cancelled(bwWrap)) return;

                // Second pass: collects the value lists that become demographic Stats; each list
                // stays null when no patient supplies a value.
                List<String> ethnicityList = null;
                List<String> raceList = null;
                List<String> payorList = null;
                List<String> zipList = null;

                foreach (PatientResult patientResult in patientResultAcctidSortedList)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    if (patientResult.CalculatorSmall != null && patientResult.CalculatorSmall.PatientDataCont != null)
                    {
                        // The cast requires the ValvaRel container kind; any other kind throws
                        // InvalidCastException.
                        PatientDataContainer_ValvaRel patCont = (PatientDataContainer_ValvaRel)patientResult.CalculatorSmall.PatientDataCont;
                        if (patCont.ethnicitySi != null && !String.IsNullOrEmpty(patCont.ethnicitySi.Code))
                        {
                            ValneVo.InsertIntoSortedList(ref ethnicityList, patCont.ethnicitySi.Code, NORMETOString.CompareNormal());
                        }

                        if (ValneVo.NotNullOrEmpty(patCont.raceSiList))
                        {
                            // Only the first race code of a patient is used, both here and when
                            // matching in calculateMeasureResultTotals_patients_4.
                            ValneVo.InsertIntoSortedList(ref raceList, patCont.raceSiList[0].Code, NORMETOString.CompareNormal());
                        }

                        // Insurances are found by the patient's insurance id list within the app
                        // data container's insurance list; entries without an HL7 payer type code
                        // are skipped.
                        List<Insurance> matchingInsList = Insurance.getListForIdList(patCont.insIdList, patientResult.CalculatorSmall.AppDataCont.getInsurances(false, false));
                        if (ValneVo.NotNullOrEmpty(matchingInsList))
                        {
                            foreach (Insurance ins in matchingInsList)
                            {
                                if (String.IsNullOrEmpty(ins.hl7PayerTypeCode)) continue;
                                ValneVo.InsertIntoSortedList(ref payorList, ins.hl7PayerTypeCode, NORMETOString.CompareNormal());
                            }
                        }
                    }

                    if (patientResult.PatientProp != null && !String.IsNullOrEmpty(patientResult.PatientProp.patient_zip))
                    {
                        // The zip is cut to its first five characters and kept only when those are
                        // all digits: 12345-6789 gives 12345, while a value whose first five
                        // characters include a letter or space is dropped.
                        String nextStr = NORMETOString.substring(patientResult.PatientProp.patient_zip, 0, 5);
                        if (NORMETOString.containsOnlyNumeric(nextStr)) ValneVo.InsertIntoSortedList(ref zipList, nextStr, NORMETOString.CompareNormal());
                    }
                }

                // Encounter First and Last Stats for each standard's own collection;
                // calculateMeasureResultTotals_patients_3 later fills their dataWrap with the
                // earliest and latest encounter.
                List<Stats> irppSplitStatsSortedList = null;
                ValneVo.InsertIntoSortedList(ref irppSplitStatsSortedList, new Stats(StatsType.Encounter, StatOccurrenceType.First), Stats.CompareAll());
                ValneVo.InsertIntoSortedList(ref irppSplitStatsSortedList, new Stats(StatsType.Encounter, StatOccurrenceType.Last), Stats.CompareAll());

                // Demographic template: Gender M and F always, then one Stats per ethnicity, race,
                // payer and zip value collected above.
                List<Stats> statsSortedList = null;
                ValneVo.InsertIntoSortedList(ref statsSortedList, new Stats(StatsType.Gender, "M"), Stats.CompareAll());
                ValneVo.InsertIntoSortedList(ref statsSortedList, new Stats(StatsType.Gender, "F"), Stats.CompareAll());
                if (ValneVo.NotNullOrEmpty(ethnicityList))
                {
                    foreach (String code in ethnicityList) ValneVo.InsertIntoSortedList(ref statsSortedList, new Stats(StatsType.Ethnicity, code), Stats.CompareAll());
                }
                if (ValneVo.NotNullOrEmpty(raceList))
                {
                    foreach (String code in raceList) ValneVo.InsertIntoSortedList(ref statsSortedList, new Stats(StatsType.Race, code), Stats.CompareAll());
                }
                if (ValneVo.NotNullOrEmpty(payorList))
                {
                    List<String> modifiedList = null;
                    // MIPS grouping: code 1 becomes A, 2 becomes B, 311, 3221, 35 and 349 become
                    // D, and every other code becomes C. Payer codes 1, 5 and 349 therefore yield
                    // the three Stats A, C and D.
                    if (mipsSubmissionType.HasValue)
                    {
                        foreach (String code in payorList)
                        {
                            String modCode = "C";
                            if (code.Equals("1")) modCode = "A";
                            else if (code.Equals("2")) modCode = "B";
                            else if (code.Equals("311") || code.Equals("3221") || code.Equals("35") || code.Equals("349")) modCode = "D";
                            ValneVo.InsertIntoSortedList(ref modifiedList, modCode, NORMETOString.CompareNormal());
                        }
                    }
                    else modifiedList = payorList;
                    
                    if (ValneVo.NotNullOrEmpty(modifiedList))
                    {
                        foreach (String code in modifiedList)
                        {
                            // The third argument passes whether the letter grouping was applied.
                            ValneVo.InsertIntoSortedList(ref statsSortedList, new Stats(StatsType.Payer, code, mipsSubmissionType.HasValue), Stats.CompareAll());
                        }
                    }
                }

                if (ValneVo.NotNullOrEmpty(zipList))
                {
                    foreach (String zip in zipList) ValneVo.InsertIntoSortedList(ref statsSortedList, new Stats(StatsType.ZipCode, zip), Stats.CompareAll());
                }

                // Attaches the Stats built above: the Encounter pair goes to each standard's
                // collection, and the demographic list goes to every split collection of every
                // population portion of every spec.
                foreach (CqmStandard stand in standColl.list)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    stand.statsColl.add(irppSplitStatsSortedList);

                    foreach (ClinicalQualityMeasureSpec measureSpec in stand.measureSettingsColl.list)
                    {
                        List<DataCondition> measurePortionList = null;
                        DataCondition dataCond = new DataCondition();
                        dataCond.cqmPortionType = MeasurePortion.Stratification;
                        DataCondition foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());
                        dataCond = new DataCondition();
                        dataCond.cqmPortionType = MeasurePortion.Numerator;
                        foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());
                        ValneVo.Add(ref measurePortionList, foundCond);
                        dataCond.cqmPortionType = MeasurePortion.NumeratorExclusion;
                        foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());
                        ValneVo.Add(ref measurePortionList, foundCond);
                        dataCond.cqmPortionType = MeasurePortion.InitialPopulation;
                        foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());
                        ValneVo.Add(ref measurePortionList, foundCond);
                        dataCond.cqmPortionType = MeasurePortion.Denominator;
                        foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());
                        ValneVo.Add(ref measurePortionList, foundCond);
                        dataCond.cqmPortionType = MeasurePortion.DenominatorExclusion;
                        foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());
                        ValneVo.Add(ref measurePortionList, foundCond);
                        dataCond.cqmPortionType = MeasurePortion.DenominatorException;
                        foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());
                        ValneVo.Add(ref measurePortionList, foundCond);

                        if (ValneVo.NotNullOrEmpty(measurePortionList))
                        {
                            foreach (DataCondition measurePortionCond in measurePortionList)
                            {
                                if (ThreadWrapper.cancelled(bwWrap)) return;
                                // init created one collection per split index in each portion's
                                // list; the lookup by split index finds the one for split i before
                                // the demographic Stats are added to it.
                                for (int i = 0; i < measureSpec.PopulationCriteriaSplitCount; i++)
                                {
                                    if (ThreadWrapper.cancelled(bwWrap)) return;
                                    StatsCollection nextStatsCollTemp = new StatsCollection();
                                    nextStatsCollTemp.splitIndex = i;
                                    nextStatsCollTemp = ValneVo.SearchList_GetFirstMatching(nextStatsCollTemp, measurePortionCond.statsCollSplitIndexSortedList, StatsCollection.CompareSplitIndex());
                                    nextStatsCollTemp.add(statsSortedList);
                                }
                            }
                        }
                    }
                }

                // Third pass, per standard: encounter Stats first, then per-portion tallies for
                // each of the six portions. The spec's Stratification condition is passed along so
                // strata are counted too; a null Stratification condition means no strata tallies.
                foreach (CqmStandard stand in standColl.list)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    // init creates this collection for every standard, so null here is treated as
                    // an inconsistent state and throws.
                    if (stand.statsColl == null) throw new Exception();
                    calculateMeasureResultTotals_patients_3(stand, patientResultAcctidSortedList, bwWrap);
                    foreach (ClinicalQualityMeasureSpec measureSpec in stand.measureSettingsColl.list)
                    {
                        DataCondition dataCond = new DataCondition();
                        dataCond.cqmPortionType = MeasurePortion.Stratification;
                        DataCondition foundCond_strat = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());

                        dataCond = new DataCondition();
                        dataCond.cqmPortionType = MeasurePortion.Numerator;
                        DataCondition foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());
                        if (foundCond != null) calculateMeasureResultTotals_patients_4(stand, measureSpec, foundCond, foundCond_strat, patientResultAcctidSortedList, bwWrap);
                        dataCond.cqmPortionType = MeasurePortion.NumeratorExclusion;
                        foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());
                        if (foundCond != null) calculateMeasureResultTotals_patients_4(stand, measureSpec, foundCond, foundCond_strat, patientResultAcctidSortedList, bwWrap);
                        dataCond.cqmPortionType = MeasurePortion.InitialPopulation;
                        foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());
                        if (foundCond != null) calculateMeasureResultTotals_patients_4(stand, measureSpec, foundCond, foundCond_strat, patientResultAcctidSortedList, bwWrap);
                        dataCond.cqmPortionType = MeasurePortion.Denominator;
                        foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());
                        if (foundCond != null) calculateMeasureResultTotals_patients_4(stand, measureSpec, foundCond, foundCond_strat, patientResultAcctidSortedList, bwWrap);
                        dataCond.cqmPortionType = MeasurePortion.DenominatorExclusion;
                        foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());
                        if (foundCond != null) calculateMeasureResultTotals_patients_4(stand, measureSpec, foundCond, foundCond_strat, patientResultAcctidSortedList, bwWrap);
                        dataCond.cqmPortionType = MeasurePortion.DenominatorException;
                        foundCond = ValneVo.SearchList_GetFirstMatching(dataCond, measureSpec.dataConditionList, DataCondition.CompareCqmPortionType());
                        if (foundCond != null) calculateMeasureResultTotals_patients_4(stand, measureSpec, foundCond, foundCond_strat, patientResultAcctidSortedList, bwWrap);
                    }
                }
            }

            /// <summary>
            /// Finds the earliest and latest performed encounter among the given patients for this
            /// standard and stores them on the standard's Encounter First and Last Stats. A stored
            /// wrapper is replaced only when the new one lies further out. Returns early on
            /// cancellation or when there is nothing to compare.
            /// </summary>
            private void calculateMeasureResultTotals_patients_3(CqmStandard stand, List<PatientResult> patientResultList, ThreadWrapper bwWrap)
            {
                if (ThreadWrapper.cancelled(bwWrap) || stand == null || stand.statsColl == null || !ValneVo.NotNullOrEmpty(patientResultList)) return;

                // The Stats types present on the standard decide what is scanned. Encounter is the
                // only type this method acts on, so a standard without Encounter Stats gathers
                // nothing.
                List<StatsType> requiredStatsTypeList = null;
                if (!ValneVo.NotNullOrEmpty(stand.statsColl.list)) return;
                foreach (Stats stats in stand.statsColl.list)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    ValneVo.AddValue(ref requiredStatsTypeList, stats.statsType);
                }

                if (ThreadWrapper.cancelled(bwWrap)) return;

                List<DataWrapper> matchingDataWrapSortedList = null;
                foreach (PatientResult patientResult in patientResultList)
                {
                    if (ThreadWrapper.cancelled(bwWrap) ||
                    patientResult.CalculatorSmall == null ||
                    patientResult.CalculatorSmall.cqmStandardColl == null ||
                    !ValneVo.NotNullOrEmpty(patientResult.CalculatorSmall.cqmStandardColl.list)) continue;

                    CqmStandard_Small standSmall = new CqmStandard_Small();
                    standSmall.stand = stand.stand;
                    CqmStandard_Small standSmallFound = ValneVo.SearchList_GetFirstMatching(standSmall, patientResult.CalculatorSmall.cqmStandardColl.list, CqmStandard_Small.CompareStandard());
                    // Patients with no data wrappers for this standard contribute no encounters.
                    if (standSmallFound == null || standSmallFound.dataWrapListDataTypeIdSorted == null || standSmallFound.dataWrapListDataTypeIdSorted.Count <= 0) continue;

                    if (ValneVo.NotNullOrEmpty(requiredStatsTypeList))
                    {
                        foreach (StatsType statsType in requiredStatsTypeList)
                        {
                            if (ThreadWrapper.cancelled(bwWrap)) return;

                            if (statsType.Equals(StatsType.Encounter))
                            {
                                List<DataWrapper> matchingDataWrapList = null;
                                // Gathers clones of the patient's Encounter wrappers from
                                // conditions of entry type EncounterPerformed and from anything
                                // nested below them.
                                calculateMeasureResultTotals_patients_3_1(stand, patientResult, DataType.Encounter, QrdaCat1EntryType.EncounterPerformed, ref matchingDataWrapList, DataWrapper.CompareStartDate(), bwWrap);

                                if (ValneVo.NotNullOrEmpty(matchingDataWrapList))
                                {
                                    // matchingDataWrapSortedList holds at most two wrappers across
                                    // all patients, ordered by CompareStartDateTime: index 0 is
                                    // the earliest start seen, the last index the latest. A
                                    // candidate earlier than index 0 is inserted, and the old
                                    // first is removed only when two are already held. With held
                                    // starts on day 10 and day 40 and a patient whose list begins
                                    // with day 5, day 10 is removed and day 5 inserted.
                                    DataWrapper posDataWrap = ValneVo.getValueAtIndex(matchingDataWrapList, 0);
                                    DataWrapper curDataWrap = ValneVo.getValueAtIndex(matchingDataWrapSortedList, 0);
                                    if (curDataWrap == null || posDataWrap.startDate.Value < curDataWrap.startDate.Value)
                                    {
                                        if (curDataWrap != null && ValneVo.getCount(matchingDataWrapSortedList) == 2) ValneVo.RemoveAt(matchingDataWrapSortedList, 0);
                                        ValneVo.InsertIntoSortedList(ref matchingDataWrapSortedList, posDataWrap, DataWrapper.CompareStartDateTime());
                                    }

                                    // Same rule at the other end: a candidate later than the held
                                    // last replaces it when two are held; with one held wrapper
                                    // the list simply grows to two.
                                    posDataWrap = ValneVo.getValueAtIndex(matchingDataWrapList, ValneVo.getCount(matchingDataWrapList) - 1);
                                    curDataWrap = ValneVo.getValueAtIndex(matchingDataWrapSortedList, ValneVo.getCount(matchingDataWrapSortedList) - 1);
                                    if (curDataWrap == null || posDataWrap.startDate.Value > curDataWrap.startDate.Value)
                                    {
                                        if (curDataWrap != null && ValneVo.getCount(matchingDataWrapSortedList) == 2) ValneVo.RemoveAt(matchingDataWrapSortedList, ValneVo.getCount(matchingDataWrapSortedList) - 1);
                                        ValneVo.InsertIntoSortedList(ref matchingDataWrapSortedList, posDataWrap, DataWrapper.CompareStartDateTime());
                                    }
                                }
                            }
                        }
                    }
                }

                if (ThreadWrapper.cancelled(bwWrap)) return;
                // Merges into the standard's Stats: First takes the held earliest wrapper when it
                // starts before the stored one, and Last takes the held latest when it starts
                // after, so repeated calls only widen the stored range.
                foreach (Stats stats in stand.statsColl.list)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    if (stats.statsType.Equals(StatsType.Encounter))
                    {
                        if (!ValneVo.NotNullOrEmpty(matchingDataWrapSortedList)) continue;

                        if (stats.occurrenceType.HasValue)
                        {
                            if (stats.occurrenceType.Value.Equals(StatOccurrenceType.First))
                            {
                                DataWrapper posDataWrap = ValneVo.getValueAtIndex(matchingDataWrapSortedList, 0);
                                if (stats.dataWrap == null || posDataWrap.startDate.Value < stats.dataWrap.startDate.Value) stats.dataWrap = posDataWrap;
                            }
                            else if (stats.occurrenceType.Value.Equals(StatOccurrenceType.Last))
                            {
                                DataWrapper posDataWrap = ValneVo.getValueAtIndex(matchingDataWrapSortedList, ValneVo.getCount(matchingDataWrapSortedList) - 1);
                                if (stats.dataWrap == null || posDataWrap.startDate.Value > stats.dataWrap.startDate.Value) stats.dataWrap = posDataWrap;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Finds the patient's small copy of the standard and searches every spec's condition
            /// list for wrappers of the given data type, appending them to matchingDataWrapList.
            /// Nothing is added when the standard or its spec list is missing.
            /// </summary>
            private void calculateMeasureResultTotals_patients_3_1(CqmStandard stand, PatientResult patientResult, DataType dataType, QrdaCat1EntryType qrdaCat1EntryType, ref List<DataWrapper> matchingDataWrapList, IComparer<DataWrapper> dataWrapComparer, ThreadWrapper bwWrap)
            {
                if (ThreadWrapper.cancelled(bwWrap) ||
                    stand == null ||
                    patientResult == null ||
                    patientResult.CalculatorSmall == null ||
                    patientResult.CalculatorSmall.cqmStandardColl == null ||
                    !ValneVo.NotNullOrEmpty(patientResult.CalculatorSmall.cqmStandardColl.list)) return;

                CqmStandard_Small standSmall = new CqmStandard_Small();
                standSmall.stand = stand.stand;
                CqmStandard_Small standSmallFound = ValneVo.SearchList_GetFirstMatching(standSmall, patientResult.CalculatorSmall.cqmStandardColl.list, CqmStandard_Small.CompareStandard());
                if (standSmallFound != null && standSmallFound.measureSettingsColl != null && ValneVo.NotNullOrEmpty(standSmallFound.measureSettingsColl.list))
                {
                    foreach (ClinicalQualityMeasureSpec_Small measureSpec in standSmallFound.measureSettingsColl.list)
                    {
                        if (ThreadWrapper.cancelled(bwWrap)) return;
                        calculateMeasureResultTotals_patients_3_1_1(measureSpec.dataConditionList, dataType, qrdaCat1EntryType, ref matchingDataWrapList, bwWrap);
                    }
                }
            }

            /// <summary>
            /// Walks a condition tree depth first. A condition's wrappers are taken when no entry
            /// type is required or when its entryType equals the required one. Below a matching
            /// condition the filter is lifted, so everything nested under an EncounterPerformed
            /// condition counts; a non-matching parent passes the requirement down unchanged.
            /// </summary>
            private void calculateMeasureResultTotals_patients_3_1_1(List<DataCondition_Small> dataCondList, DataType dataType, QrdaCat1EntryType? qrdaCat1EntryType, ref List<DataWrapper> matchingDataWrapList, ThreadWrapper bwWrap)
            {
                if (ThreadWrapper.cancelled(bwWrap) || !ValneVo.NotNullOrEmpty(dataCondList)) return;
                foreach (DataCondition_Small dataCond in dataCondList)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    if (ValneVo.NotNullOrEmpty(dataCond.dataWrapListDataTypeIdSorted) && (!qrdaCat1EntryType.HasValue || (qrdaCat1EntryType.HasValue && dataCond.entryType.HasValue && qrdaCat1EntryType.Value.Equals(dataCond.entryType.Value))))
                    {
                        DataWrapper dataWrapSearch = new DataWrapper();
                        dataWrapSearch.dataType = dataType;
                        // Found wrappers are copied with clone_custom_1 and merged into the
                        // accumulating list by data type and id.
                        List<DataWrapper> dataWrapFoundList = ValneVo.SearchList_GetAllMatching(dataWrapSearch, dataCond.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                        List<DataWrapper> dataWrapCloneList = null;
                        if (ValneVo.NotNullOrEmpty(dataWrapFoundList))
                        {
                            foreach (DataWrapper dataWrap in dataWrapFoundList) ValneVo.Add(ref dataWrapCloneList, dataWrap.clone_custom_1());
                        }
                        ValneVo.InsertListIntoSortedList(ref matchingDataWrapList, dataWrapCloneList, DataWrapper.CompareDataTypeAndId(), false);
                    }
                    if (dataCond.subColl != null && ValneVo.NotNullOrEmpty(dataCond.subColl.list))
                    {
                        QrdaCat1EntryType? newEntryType = qrdaCat1EntryType;
                        if (qrdaCat1EntryType.HasValue && dataCond.entryType.HasValue && qrdaCat1EntryType.Value.Equals(dataCond.entryType.Value)) newEntryType = new Nullable<QrdaCat1EntryType>();
                        // The sub-collection holds Logic_Small items, which are cast to
                        // DataCondition_Small for the recursive call.
                        calculateMeasureResultTotals_patients_3_1_1(ValneVo.CastListToDerived<Logic_Small, DataCondition_Small>(dataCond.subColl.list), dataType, newEntryType, ref matchingDataWrapList, bwWrap);
                    }
                }
            }

            /// <summary>
            /// Tallies one population portion. For each patient whose condition for this portion is
            /// true, and for each population-criteria split the patient passed, the portion's
            /// collection for that split gains the patient's result count and acctid. Each
            /// demographic Stats the patient fits gains 1 and the acctid, and so does each stratum
            /// the patient passed.
            /// </summary>
            private void calculateMeasureResultTotals_patients_4(CqmStandard stand, ClinicalQualityMeasureSpec measureSettings, DataCondition measurePortionDataCond, DataCondition stratificationDataCond, List<PatientResult> patientResultList, ThreadWrapper bwWrap)
            {
                if (ThreadWrapper.cancelled(bwWrap) ||
                    stand == null ||
                    measureSettings == null ||
                    measurePortionDataCond == null ||
                    !ValneVo.NotNullOrEmpty(patientResultList)) return;

                foreach (PatientResult patientResult in patientResultList)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    if (patientResult.CalculatorSmall == null || patientResult.CalculatorSmall.cqmStandardColl == null || !ValneVo.NotNullOrEmpty(patientResult.CalculatorSmall.cqmStandardColl.list)) continue;

                    CqmStandard_Small standSmall = new CqmStandard_Small();
                    standSmall.stand = stand.stand;
                    CqmStandard_Small standSmallFound = ValneVo.SearchList_GetFirstMatching(standSmall, patientResult.CalculatorSmall.cqmStandardColl.list, CqmStandard_Small.CompareStandard());
                    if (standSmallFound == null || standSmallFound.measureSettingsColl == null || !ValneVo.NotNullOrEmpty(standSmallFound.measureSettingsColl.list)) continue;

                    ClinicalQualityMeasureSpec_Small measureSpecSmall = new ClinicalQualityMeasureSpec_Small();
                    measureSpecSmall.measureType = measureSettings.measureType;
                    measureSpecSmall.measure = measureSettings.measure;
                    measureSpecSmall.version = measureSettings.version;
                    ClinicalQualityMeasureSpec_Small measureSpecSmallFound = ValneVo.SearchList_GetFirstMatching(measureSpecSmall, standSmallFound.measureSettingsColl.list, ClinicalQualityMeasureSpec_Small.CompareMeasureTypeAndMeasureAndVersion());

                    // Patients lacking this spec in the same measure type, measure and version, or
                    // having no conditions, are skipped.
                    if (measureSpecSmallFound == null || !ValneVo.NotNullOrEmpty(measureSpecSmallFound.dataConditionList)) continue;

                    DataCondition_Small dataCondToFind = new DataCondition_Small();
                    dataCondToFind.cqmPortionType = measurePortionDataCond.cqmPortionType;
                    DataCondition_Small foundCond = ValneVo.SearchList_GetFirstMatching(dataCondToFind, measureSpecSmallFound.dataConditionList, DataCondition_Small.CompareCqmPortionType());

                    // Only a true result counts; null and false both skip the patient.
                    if (!(foundCond != null && foundCond.result.HasValue && foundCond.result.Value)) continue;

                    // Split indices the patient passed; an empty list means no tallies for this
                    // patient in this portion.
                    List<int> passingSplitIndexList = foundCond.passingPopulationCriteriaSplitIndexList;
                    if (ValneVo.NotNullOrEmpty(passingSplitIndexList))
                    {
                        foreach (int multi_splitIndex in passingSplitIndexList)
                        {
                            if (ThreadWrapper.cancelled(bwWrap)) return;

                            StatsCollection statsCollSearch = new StatsCollection();
                            statsCollSearch.splitIndex = multi_splitIndex;
                            StatsCollection statsCollFound = ValneVo.SearchList_GetFirstMatching(statsCollSearch, measurePortionDataCond.statsCollSplitIndexSortedList, StatsCollection.CompareSplitIndex());

                            // init built a collection for every split index, so a passed index
                            // without one throws instead of being dropped.
                            if (statsCollFound == null) throw new Exception();

                            // The population count grows by the count in the patient's Result for
                            // this standard, not by one: a Result with count 3 adds 3, while the
                            // acctid list gains the patient once. When there is no Result for the
                            // standard, the count is unchanged but the acctid is still recorded.
                            Result decodeSearch = new Result();
                            decodeSearch.stand = stand.stand.Value;
                            Result decodeFound = ValneVo.SearchList_GetFirstMatching(decodeSearch, foundCond.resultList, Result.CompareStandard());
                            if (decodeFound != null) statsCollFound.populationCount += decodeFound.count.Value;
                            ValneVo.InsertIntoSortedList(ref statsCollFound.acctidList, patientResult.Acctid, NORMETOInt.CompareNormal());
                            if (ValneVo.NotNullOrEmpty(statsCollFound.list) && patientResult.CalculatorSmall.PatientDataCont != null)
                            {
                                foreach (Stats stats in statsCollFound.list)
                                {
                                    if (ThreadWrapper.cancelled(bwWrap)) return;
                                    bool match = false;
                                    // Each demographic Stats is matched against the patient's
                                    // data. Types not listed below, including Stratification, fall
                                    // to continue and are handled in the stratification block.
                                    if (stats.statsType.Equals(StatsType.Gender))
                                    {
                                        // Gender compares the text form of patient_sex with the
                                        // Stats target, such as M or F.
                                        if (patientResult.CalculatorSmall.PatientDataCont.PatientProp != null && object.Equals(patientResult.CalculatorSmall.PatientDataCont.PatientProp.patient_sex.ToString(), stats.targetStrValue)) match = true;
                                    }
                                    else if (stats.statsType.Equals(StatsType.Ethnicity))
                                    {
                                        if (patientResult.CalculatorSmall.PatientDataCont.ethnicitySi != null && string.Equals(patientResult.CalculatorSmall.PatientDataCont.ethnicitySi.Code, stats.targetStrValue)) match = true;
                                    }
                                    else if (stats.statsType.Equals(StatsType.Race))
                                    {
                                        if (ValneVo.NotNullOrEmpty(patientResult.CalculatorSmall.PatientDataCont.raceSiList) && string.Equals(patientResult.CalculatorSmall.PatientDataCont.raceSiList[0].Code, stats.targetStrValue)) match = true;
                                    }
                                    else if (stats.statsType.Equals(StatsType.Payer))
                                    {
                                        List<Insurance> insList = Insurance.getListForIdList(patientResult.CalculatorSmall.PatientDataCont.insIdList, patientResult.CalculatorSmall.AppDataCont.getInsurances(false, false));
                                        // A patient without insurances skips this Payer Stats and
                                        // moves to the next one.
                                        if (!ValneVo.NotNullOrEmpty(insList)) continue;
                                        // The patient's insurances are copied and sorted by payer
                                        // type code so that the search with the same comparer can
                                        // find the target code.
                                        List<Insurance> hl7PayerTypeCode_insList = ValneVo.getNewList(insList);
                                        ValneVo.Sort(ref hl7PayerTypeCode_insList, Insurance.CompareHl7PayerTypeCode());
                                        Insurance insSearch = new Insurance();
                                        insSearch.hl7PayerTypeCode = stats.targetStrValue;
                                        Insurance insFound = ValneVo.SearchList_GetFirstMatching(insSearch, hl7PayerTypeCode_insList, Insurance.CompareHl7PayerTypeCode());

                                        if (insFound != null) match = true;
                                    }
                                    else if (stats.statsType.Equals(StatsType.ZipCode))
                                    {
                                        // The target is compared with the patient's stored zip as
                                        // a whole.
                                        if (!String.IsNullOrEmpty(stats.targetStrValue) && patientResult.CalculatorSmall.PatientDataCont.PatientProp != null && String.Equals(stats.targetStrValue, patientResult.CalculatorSmall.PatientDataCont.PatientProp.patient_zip)) match = true;
                                    }
                                    else continue;

                                    if (match)
                                    {
                                        stats.populationCount++;
                                        ValneVo.InsertIntoSortedList(ref stats.acctidList, patientResult.Acctid, NORMETOInt.CompareNormal());
                                    }
                                }
                            }

                            // Stratum counts go into the same split collection: a patient passing
                            // split 1 and stratum 0 adds 1 and the acctid to the Stratification
                            // Stats with index 0 in this portion's split-1 collection.
                            if (stratificationDataCond != null)
                            {
                                DataCondition_Small dataCondToFind_strat = new DataCondition_Small();
                                dataCondToFind_strat.cqmPortionType = stratificationDataCond.cqmPortionType;
                                foundCond = ValneVo.SearchList_GetFirstMatching(dataCondToFind_strat, measureSpecSmallFound.dataConditionList, DataCondition_Small.CompareCqmPortionType());

                                if (foundCond != null && foundCond.result.HasValue && foundCond.result.Value)
                                {
                                    List<int> stratifyPassingList = foundCond.passingStratificationSplitIndexList;
                                    if (ValneVo.NotNullOrEmpty(stratifyPassingList))
                                    {
                                        foreach (int splitIndex in stratifyPassingList)
                                        {
                                            if (ThreadWrapper.cancelled(bwWrap)) return;

                                            Stats statsToFind_stratify = new Stats(StatsType.Stratification, splitIndex);
                                            Stats statsFound_stratify = null;
                                            statsFound_stratify = ValneVo.SearchList_GetFirstMatching(statsToFind_stratify, statsCollFound.list, Stats.CompareAll());
                                            statsFound_stratify.populationCount++;
                                            ValneVo.InsertIntoSortedList(ref statsFound_stratify.acctidList, patientResult.Acctid, NORMETOInt.CompareNormal());
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
#endregion
            /// <summary>
            /// Derives two rates per spec from the counters. Performance rate is numerator minus
            /// numerator exclusions, floored at 0, over denominator minus exclusions and
            /// exceptions, and 0 when that divisor is 0 or less: N 30, NX 2, D 50, DX 5, DE 5 give
            /// 28 / 40 = 0.7. Reporting rate is N + NX + DX + DE over D, and 0 when D is 0: here 42
            /// / 50 = 0.84. Recomputing gives the same values until the counters change.
            /// </summary>
            public void calculateMeasureResultTotal_total(ThreadWrapper bwWrap)
            {
                foreach (CqmStandard stand in standColl.list)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    if (stand.statsColl == null) stand.statsColl = new StatsCollection();

                    foreach (ClinicalQualityMeasureSpec measureSpec in stand.measureSettingsColl.list)
                    {
                        if (ThreadWrapper.cancelled(bwWrap)) return;
                        int numeratorPerformanceCount = measureSpec.numeratorCount - measureSpec.numeratorExclusionCount;
                        if (numeratorPerformanceCount < 0) numeratorPerformanceCount = 0;
                        int denominatorPerformanceCount = measureSpec.denominatorCount - measureSpec.denominatorExclusionCount - measureSpec.denominatorExceptionCount;
                        if (denominatorPerformanceCount > 0) measureSpec.performanceRate = (Decimal)numeratorPerformanceCount / (Decimal)denominatorPerformanceCount;
                        else measureSpec.performanceRate = 0;

                        numeratorPerformanceCount = measureSpec.numeratorCount + measureSpec.numeratorExclusionCount + measureSpec.denominatorExclusionCount + measureSpec.denominatorExceptionCount;
                        if (numeratorPerformanceCount < 0) numeratorPerformanceCount = 0;
                        denominatorPerformanceCount = measureSpec.denominatorCount;
                        if (denominatorPerformanceCount > 0) measureSpec.reportingRate = (Decimal)numeratorPerformanceCount / (Decimal)denominatorPerformanceCount;
                        else measureSpec.reportingRate = 0;
                    }
                }
            }
        }
    }
}
