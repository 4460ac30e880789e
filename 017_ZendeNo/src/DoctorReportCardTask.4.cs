/*
 * Builds per-entity report statistics from medical-comp exam records and patient records, split by
 * each date range in data2.dateRangeDefinitionList, and gathers the distinct ages and races seen.
 * Each statistic is built only when its DataField is present in data2.dataCategoryList.
 * generateReportData_initAndGetDataWrap is the shared find-or-create step: the three
 * addCategoryStats methods call it once per field and date range, then add counts into the
 * ResultDataWrapper it returns. Patients are matched to records by acctid lookups in
 * data2.ReportData.patientDataWrap_acctidSorted_list. Record lists arrive sorted by start time and
 * are cut per range with DataWrapper.getListInDateRange.
 */
using normeto.libs;
using normeto.opti.utilities;
using GaldeRel;
using Itenso.TimePeriod;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendeNo
{
    public partial class DoctorReportCardTask : NORMETOTask
    {
        /// <summary>
        /// Adds to the caller's ref lists. Ages are gathered per date range and races across the
        /// whole record list. Lists declared here start as null and are passed by ref, so the
        /// insert helper is left to create them on first insert. A null or empty record list leaves
        /// both lists untouched.
        /// </summary>
        private static void generateReportData_addUniqueValues_medcomp(DoctorReportCardTaskData data2, List<MedcompDataWrapper> medcompDataWrap_startDateTimeSorted_list, ref List<SelectableItem> uniqueRaceSiList, ref List<int> uniqueAgeList)
        {
            if (!ValneVo.NotNullOrEmpty(medcompDataWrap_startDateTimeSorted_list))
            {
                return;
            }
            // One reusable search key for patient lookups. Only its acctid is set before each
            // search.
            PatientDataWrapper criteria_patientDataWrap = new PatientDataWrapper();
            #region Demographics_NumberOfPatientsByAgeRange (Unique Ages List)
            if (data2.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByAgeRange))
            {
                // previousAccts is reset for each range, so an account gives at most one age per
                // range. A patient whose visits fall in two ranges can add two different ages,
                // such as 39 from one range and 40 from the next.
                for (int n = 0; n < data2.dateRangeDefinitionList.Count; n++)
                {
                    DateRangeDefinition dateRangeDef = data2.dateRangeDefinitionList[n];
                    List<MedcompDataWrapper> medcompDataWrap_inRange_list = DataWrapper.getListInDateRange(data2.threadWrap, dateRangeDef, medcompDataWrap_startDateTimeSorted_list);

                    #region Add Uniques
                    if (data2.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByAgeRange) && medcompDataWrap_inRange_list.NotNullOrEmpty())
                    {
                        //Unique counting should only count the same thing once.
                        //Even if there are multiple checkups.
                        List<int> previousAccts = null;
                        for (int n2 = 0; n2 < medcompDataWrap_inRange_list.Count; n2++)
                        {
                            MedcompDataWrapper medcompDataWrap = medcompDataWrap_inRange_list[n2];
                            // The -1 passed as the default return is what marks the account as not
                            // yet seen in this range.
                            if (ValneVo.SearchList_GetFirstMatching(medcompDataWrap.acctid, previousAccts, NORMETOInt.CompareNormal(), -1) == -1)
                            {
                                criteria_patientDataWrap.acctid = medcompDataWrap.acctid;
                                PatientDataWrapper patientDataWrap = ValneVo.SearchList_GetFirstMatching(criteria_patientDataWrap, data2.ReportData.patientDataWrap_acctidSorted_list, DataWrapper.CompareAcctid());
                                // A patient with no record or no date of birth is not added to
                                // previousAccts, so each later record for that account is looked
                                // up again and skipped again.
                                if (patientDataWrap != null && patientDataWrap.dateOfBirth.HasValue)
                                {
                                    ValneVo.InsertIntoSortedList(ref previousAccts, medcompDataWrap.acctid, NORMETOInt.CompareNormal());
                                    // Age is taken at the record's start time. Because the list is
                                    // sorted by start time, the earliest in-range record of each
                                    // patient sets that patient's age for the range.
                                    ValneVo.InsertIntoSortedList(ref uniqueAgeList, patientDataWrap.dateOfBirth.Value.GetDifferenceInYears(medcompDataWrap.startDateTime), NORMETOInt.CompareNormal());
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            #endregion

            #region Demographics_NumberOfPatientsByRace (Unique Races List)
            if (data2.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByRace))
            {
                #region Unique accts
                // The race pass does not split by date range. It collects accounts from every
                // record in the list.
                if (ValneVo.NotNullOrEmpty(medcompDataWrap_startDateTimeSorted_list) && data2.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByRace))
                {
                    List<int> uniqueAccts = null;
                    for (int n = 0; n < medcompDataWrap_startDateTimeSorted_list.Count; n++)
                    {
                        MedcompDataWrapper medcompDataWrap = medcompDataWrap_startDateTimeSorted_list[n];
                        ValneVo.InsertIntoSortedList(ref uniqueAccts, medcompDataWrap.acctid, NORMETOInt.CompareNormal());
                    }
                    #endregion

                    #region get patient datawrappers using accts
                    // Patients for the collected accounts are held in acctid order before their
                    // races are read.
                    List<PatientDataWrapper> patientDataWrap_matching_list = null;
                    if (ValneVo.NotNullOrEmpty(uniqueAccts))
                    {
                        for (int n = 0; n < uniqueAccts.Count; n++)
                        {
                            int acctid = uniqueAccts[n];
                            criteria_patientDataWrap.acctid = acctid;
                            PatientDataWrapper patientDataWrap = ValneVo.SearchList_GetFirstMatching(criteria_patientDataWrap, data2.ReportData.patientDataWrap_acctidSorted_list, DataWrapper.CompareAcctid());
                            ValneVo.InsertIntoSortedList(ref patientDataWrap_matching_list, patientDataWrap, DataWrapper.CompareAcctid());
                        }
                    }
                    #endregion

                    #region add unique races to list
                    if (ValneVo.NotNullOrEmpty(patientDataWrap_matching_list))
                    {
                        for (int n = 0; n < patientDataWrap_matching_list.Count; n++)
                        {
                            PatientDataWrapper patientDataWrap = patientDataWrap_matching_list[n];
                            // Races are inserted keyed by SelectableItem.CompareCode, so the race
                            // list stays ordered by code.
                            ValneVo.InsertIntoSortedList(ref uniqueRaceSiList, patientDataWrap.raceSi, SelectableItem.CompareCode());
                        }
                    }
                    #endregion
                }
            }
            #endregion
        }

        /// <summary>
        /// Returns the result wrapper for one field, data name, date range and entity, creating any
        /// missing level. The caller passes in the two criteria objects, and their fields are
        /// overwritten on every call.
        /// </summary>
        private static ResultDataWrapper generateReportData_initAndGetDataWrap(List<DataField> dataFields, List<ResultDataWrapper> template_dataWrap_dataCategoryAndDataNameSorted_list, DateRangeDefinition dateRangeDef, EntityDataWrapper entityDateWrap, DateRangeDataWrapper dateRangeDataWrap_criteria, ResultDataWrapper dataWrap_criteria, DataField dataField, string dataName = null)
        {
            // Returns null when the field was not requested. Callers therefore only use the result
            // inside a matching dataCategoryList.Contains check.
            if (!dataFields.Contains(dataField))
            {
                return null;
            }
            DateRangeDataWrapper dateRangeDataWrap;
            ResultDataWrapper resultDataWrap;
            dateRangeDataWrap_criteria.dataField = dataField;
            dateRangeDataWrap_criteria.dateRangeDef = dateRangeDef;
            // The entity's date-range buckets are kept sorted by data category and range start
            // time, and this lookup uses the same comparer as the insert below.
            dateRangeDataWrap = ValneVo.SearchList_GetFirstMatching(dateRangeDataWrap_criteria, entityDateWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
            if (dateRangeDataWrap == null)
            {
                // A new bucket starts with an empty result list. It is inserted in sort order so
                // that the next call for the same field and range finds it instead of creating
                // another.
                dateRangeDataWrap = new DateRangeDataWrapper(dataField, dateRangeDef, new List<ResultDataWrapper>());
                ValneVo.InsertIntoSortedList(ref entityDateWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, dateRangeDataWrap, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
            }
            dataWrap_criteria.DataField = dataField;
            dataWrap_criteria.DataName = dataName;
            resultDataWrap = ValneVo.SearchList_GetFirstMatching(dataWrap_criteria, dateRangeDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategoryAndDataName());
            if (resultDataWrap == null)
            {
                // The new result comes from clone() on the template entry with the same field and
                // name, which supplies its starting value and category list. It is stored in the
                // bucket, so later calls return this same instance and counts keep adding into it.
                resultDataWrap = ValneVo.SearchList_GetFirstMatching(dataWrap_criteria, template_dataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategoryAndDataName()).clone();
                ValneVo.InsertIntoSortedList(ref dateRangeDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, resultDataWrap, ResultDataWrapper.CompareDataCategoryAndDataName());
            }
            return resultDataWrap;
        }

        /// <summary>
        /// For each date range, counts distinct patients with in-range exam records by race code,
        /// by sex and by age bucket. Counts go into the category lists of the result wrappers
        /// obtained for that range.
        /// </summary>
        private static void generateReportData_addCategoryStats_patientAndMedcomp(DoctorReportCardTaskData data2, EntityDataWrapper entityDateWrap, List<MedcompDataWrapper> medcompDataWrap_startDateTimeSorted_list, List<ResultDataWrapper> template_dataWrap_dataCategoryAndDataNameSorted_list)
        {

            DateRangeDataWrapper criteria_dateRangeDataWrap = new DateRangeDataWrapper();
            ResultDataWrapper criteria_dataWrap = new ResultDataWrapper();
            CategoryData criteria_cd = new CategoryData();
            PatientDataWrapper criteria_patientDataWrap = new PatientDataWrapper();

            for (int j = 0; j < data2.dateRangeDefinitionList.Count; j++)
            {
                DateRangeDefinition dateRangeDef = data2.dateRangeDefinitionList[j];
                // Any of these three can be null when its field is not requested. Each is only
                // used after the matching Contains check.
                ResultDataWrapper sex_resultDataWrap = generateReportData_initAndGetDataWrap(data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef, entityDateWrap, criteria_dateRangeDataWrap, criteria_dataWrap, DataField.Demographics_NumberOfPatientsBySex, null);
                ResultDataWrapper age_resultDataWrap = generateReportData_initAndGetDataWrap(data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef, entityDateWrap, criteria_dateRangeDataWrap, criteria_dataWrap, DataField.Demographics_NumberOfPatientsByAgeRange, null);
                ResultDataWrapper race_resultDataWrap = generateReportData_initAndGetDataWrap(data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef, entityDateWrap, criteria_dateRangeDataWrap, criteria_dataWrap, DataField.Demographics_NumberOfPatientsByRace, null);

                List<MedcompDataWrapper> medcompDataWrap_inRange_list = DataWrapper.getListInDateRange(data2.threadWrap, dateRangeDef, medcompDataWrap_startDateTimeSorted_list);
                if (medcompDataWrap_inRange_list.NotNullOrEmpty())
                {
                    #region Demographics_NumberOfPatientsByRace Demographics_NumberOfPatientsBySex
                    // Race and sex share a single pass over the distinct accounts in the range, so
                    // each patient adds at most one to each count per range.
                    if (data2.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByRace) || data2.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsBySex))
                    {
                        #region Get unique accts
                        List<int> uniqueAccts = null;
                        for (int n = 0; n < medcompDataWrap_inRange_list.Count; n++)
                        {
                            MedcompDataWrapper medcomp_inRange = medcompDataWrap_inRange_list[n];
                            ValneVo.InsertIntoSortedList(ref uniqueAccts, medcomp_inRange.acctid, NORMETOInt.CompareNormal());
                        }
                        #endregion

                        #region Add Race Category Data and Sex
                        if (uniqueAccts.NotNullOrEmpty())
                        {
                            for (int n = 0; n < uniqueAccts.Count; n++)
                            {
                                int acctid = uniqueAccts[n];
                                criteria_patientDataWrap.acctid = acctid;
                                PatientDataWrapper patientDataWrap = ValneVo.SearchList_GetFirstMatching(criteria_patientDataWrap, data2.ReportData.patientDataWrap_acctidSorted_list, DataWrapper.CompareAcctid());
                                if (patientDataWrap != null)
                                {
                                    // The race category is found by its code. The increment
                                    // assumes the template gave the race result a category entry
                                    // for every code that occurs.
                                    if (data2.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByRace) && patientDataWrap.raceSi != null)
                                    {
                                        criteria_cd.code = patientDataWrap.raceSi.Code;
                                        ValneVo.SearchList_GetFirstMatching(criteria_cd, race_resultDataWrap.categoryData_sorted_list, CategoryData.CompareCode()).doubleValue++;
                                    }
                                    // A sex of '\0' or a space is treated as not recorded and is
                                    // not counted.
                                    if (data2.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsBySex) && (!patientDataWrap.sex.Equals('\0') && patientDataWrap.sex != ' '))
                                    {
                                        // The sex character becomes the category code, for example
                                        // 'F' becomes "F".
                                        criteria_cd.code = patientDataWrap.sex.ToString();
                                        ValneVo.SearchList_GetFirstMatching(criteria_cd, sex_resultDataWrap.categoryData_sorted_list, CategoryData.CompareCode()).doubleValue++;
                                    }

                                }
                            }
                        }
                        #endregion
                    }
                    #endregion

                    #region Demographics_NumberOfPatientsByAgeRange
                    if (data2.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByAgeRange))
                    {
                        List<int> previousAccts = null;
                        for (int n = 0; n < medcompDataWrap_inRange_list.Count; n++)
                        {
                            MedcompDataWrapper medcomp_inRange = medcompDataWrap_inRange_list[n];
                            // The insert's boolean result is used as the first-seen test. Only the
                            // first in-range record of each account, which is the earliest by
                            // start time, is aged and counted.
                            if (ValneVo.InsertIntoSortedList(ref previousAccts, medcomp_inRange.acctid, NORMETOInt.CompareNormal()))
                            {
                                criteria_patientDataWrap.acctid = medcomp_inRange.acctid;
                                PatientDataWrapper patientDataWrap = ValneVo.SearchList_GetFirstMatching(criteria_patientDataWrap, data2.ReportData.patientDataWrap_acctidSorted_list, DataWrapper.CompareAcctid());
                                if (patientDataWrap != null && patientDataWrap.dateOfBirth.HasValue)
                                {
                                    // Age is measured at that record's start time.
                                    int age = patientDataWrap.dateOfBirth.Value.GetDifferenceInYears(medcomp_inRange.startDateTime);
                                    criteria_cd.startRangeInt = age;

                                    int? foundIndex = null;
                                    // Searches the age buckets by startRangeInt only to get a
                                    // candidate position in foundIndex. The bucket itself is then
                                    // chosen by testing the age against each bucket's range.
                                    ValneVo.SearchList_GetFirstMatching(criteria_cd, age_resultDataWrap.categoryData_sorted_list, CategoryData.CompareStartRangeInt(), false, out foundIndex, null, data2.threadWrap);
                                    if (foundIndex.HasValue)
                                    {
                                        // An index past the end is pulled back to the last bucket
                                        // so the checks below stay within the list.
                                        if (foundIndex.Value >= age_resultDataWrap.categoryData_sorted_list.Count)
                                        {
                                            foundIndex = age_resultDataWrap.categoryData_sorted_list.Count - 1;
                                        }

                                        // Each loop below ends after testing its first element. So
                                        // only the bucket at foundIndex, then the one at
                                        // foundIndex + 1, are tried, and a missing start or end
                                        // bound counts as open. For example, with buckets 18–64
                                        // and 65+ and foundIndex on 18–64, age 30 lands in 18–64.
                                        // Age 70 fails there because 70 > 64, then matches 65+,
                                        // which has no end bound.
                                        CategoryData firstCd = null;

                                        //search backwards from end
                                        for (int m = foundIndex.Value; m >= 0; m--)
                                        {
                                            CategoryData cd = age_resultDataWrap.categoryData_sorted_list[m];
                                            if (cd.startRangeInt.HasValue)
                                            {
                                                if (age < cd.startRangeInt)
                                                {
                                                    break;
                                                }
                                            }
                                            if (cd.endRangeInt.HasValue)
                                            {
                                                if (age > cd.endRangeInt)
                                                {
                                                    break;
                                                }
                                            }
                                            firstCd = cd;
                                            break;
                                        }
                                        //search frwds from beginning
                                        if (firstCd == null)
                                        {
                                            // This second check runs only when the first candidate
                                            // rejected the age.
                                            for (int m = foundIndex.Value + 1; m < age_resultDataWrap.categoryData_sorted_list.Count; m++)
                                            {
                                                CategoryData cd = age_resultDataWrap.categoryData_sorted_list[m];
                                                if (cd.startRangeInt.HasValue)
                                                {
                                                    if (age < cd.startRangeInt)
                                                    {
                                                        break;
                                                    }
                                                }
                                                if (cd.endRangeInt.HasValue)
                                                {
                                                    if (age > cd.endRangeInt)
                                                    {
                                                        break;
                                                    }
                                                }
                                                firstCd = cd;
                                                break;
                                            }
                                        }
                                        // An age that fits neither candidate bucket is not counted
                                        // anywhere.
                                        if (firstCd != null)
                                        {
                                            firstCd.doubleValue++;
                                        }
                                    }
                                }

                            }
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// For each date range, adds the number of in-range exam records to the exam-count result
        /// for that range.
        /// </summary>
        private static void generateReportData_addCategoryStats_medcomp(DoctorReportCardTaskData data2, EntityDataWrapper entityDateWrap, List<MedcompDataWrapper> medcompDataWrap_startDateTimeSorted_list, List<ResultDataWrapper> template_dataWrap_dataCategoryAndDataNameSorted_list)
        {
            DateRangeDataWrapper criteria_dateRangeDataWrap = new DateRangeDataWrapper();
            ResultDataWrapper criteria_dataWrap = new ResultDataWrapper();
            CategoryData criteria_cd = new CategoryData();

            for (int j = 0; j < data2.dateRangeDefinitionList.Count; j++)
            {
                DateRangeDefinition dateRangeDef = data2.dateRangeDefinitionList[j];
                ResultDataWrapper numberOfExamsMedComp_resultDataWrap = generateReportData_initAndGetDataWrap(data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef, entityDateWrap, criteria_dateRangeDataWrap, criteria_dataWrap, DataField.Records_NumberOfExamsMedComp, null);
                List<MedcompDataWrapper> medcompDataWrap_inRange_list = DataWrapper.getListInDateRange(data2.threadWrap, dateRangeDef, medcompDataWrap_startDateTimeSorted_list);
                if (medcompDataWrap_inRange_list.NotNullOrEmpty())
                {
                    #region Records_NumberOfExamsMedComp
                    if (data2.dataCategoryList.Contains(DataField.Records_NumberOfExamsMedComp))
                    {
                        // Adds rather than assigns, so repeated calls for the same entity and
                        // range accumulate. For example, a stored value of 3 plus 5 in-range
                        // records gives 8. The cast requires the value to hold an int.
                        numberOfExamsMedComp_resultDataWrap.value = (int)numberOfExamsMedComp_resultDataWrap.value + medcompDataWrap_inRange_list.Count;
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// For each date range, counts distinct accounts with at least one spectacle prescription
        /// and, separately, at least one contact-lens prescription among the in-range records.
        /// </summary>
        private static void generateReportData_addCategoryStats_medcompRx(DoctorReportCardTaskData data2, EntityDataWrapper entityDateWrap, List<MedcompRxDataWrapper> medcompRxDataWrap_startDateTimeSorted_list, List<ResultDataWrapper> template_dataWrap_dataCategoryAndDataNameSorted_list)
        {
            DateRangeDataWrapper criteria_dateRangeDataWrap = new DateRangeDataWrapper();
            ResultDataWrapper criteria_dataWrap = new ResultDataWrapper();
            CategoryData criteria_cd = new CategoryData();

            for (int j = 0; j < data2.dateRangeDefinitionList.Count; j++)
            {
                DateRangeDefinition dateRangeDef = data2.dateRangeDefinitionList[j];
                ResultDataWrapper specRx_resultDataWrap = generateReportData_initAndGetDataWrap(data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef, entityDateWrap, criteria_dateRangeDataWrap, criteria_dataWrap, DataField.Records_NumberOfPatientsWithSpectacleRxMedComp, null);
                ResultDataWrapper contactRx_resultDataWrap = generateReportData_initAndGetDataWrap(data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef, entityDateWrap, criteria_dateRangeDataWrap, criteria_dataWrap, DataField.Records_NumberOfPatientsWithContactLensRxMedComp, null);
                List<MedcompRxDataWrapper> medcompRxDataWrap_inRange_list = DataWrapper.getListInDateRange(data2.threadWrap, dateRangeDef, medcompRxDataWrap_startDateTimeSorted_list);
                if (medcompRxDataWrap_inRange_list.NotNullOrEmpty())
                {
                    // The two account lists are rebuilt for each range. An account with both kinds
                    // of prescription goes into both lists.
                    List<int> acctids_spec = null;
                    List<int> acctids_cl = null;
                    for (int n = 0; n < medcompRxDataWrap_inRange_list.Count; n++)
                    {
                        MedcompRxDataWrapper medcompRxDataWrap_inRange = medcompRxDataWrap_inRange_list[n];
                        if (medcompRxDataWrap_inRange.specRxCount > 0)
                        {
                            ValneVo.InsertIntoSortedList(ref acctids_spec, medcompRxDataWrap_inRange.acctid, NORMETOInt.CompareNormal());
                        }
                        if (medcompRxDataWrap_inRange.clRxCount > 0)
                        {
                            ValneVo.InsertIntoSortedList(ref acctids_cl, medcompRxDataWrap_inRange.acctid, NORMETOInt.CompareNormal());
                        }
                    }
                    if (data2.dataCategoryList.Contains(DataField.Records_NumberOfPatientsWithSpectacleRxMedComp))
                    {
                        // The counts are assigned rather than added, so a later call for the same
                        // entity and range replaces them. A range with no in-range records leaves
                        // the previous value in place.
                        specRx_resultDataWrap.value = acctids_spec.getCount();
                    }
                    if (data2.dataCategoryList.Contains(DataField.Records_NumberOfPatientsWithContactLensRxMedComp))
                    {
                        contactRx_resultDataWrap.value = acctids_cl.getCount();
                    }
                }
            }
        }
    }
}
