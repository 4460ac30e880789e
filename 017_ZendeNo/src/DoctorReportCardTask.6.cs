/*
 * Fills per-date-range appointment statistics into result wrappers for a doctor report card, then
 * lays the finished report table out as an object matrix for an Excel sheet. Each of the three
 * statistics methods walks data2.dateRangeDefinitionList and gets its result wrappers for the
 * current range from generateReportData_initAndGetDataWrap. It then narrows its input lists with
 * ValneVo.SearchList_* lookups and DataWrapper.getListInDateRange, and updates the wrappers' value
 * or category entries in place. The appointment method counts and averages over appointments. The
 * two schedule methods build Itenso TimePeriod collections from employee schedules to measure free
 * slots and revenue per scheduled slot, in units of data2.schedIncrementInMinutes.
 * ExportDataTableToExcel reads data2.DataTable, whose cells may hold lists of ResultDataWrapper,
 * sizes every row and column, writes headers and values, and stores the workbook in data2.excelWb.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Itenso.TimePeriod;

using VelteRix;
using normeto.opti.utilities;
using normeto.libs;
using IxraRio;

using Export;

namespace ZendeNo
{
    public partial class DoctorReportCardTask : NORMETOTask
    {
        /// <summary>
        /// Counts appointment statistics for every date range definition and returns nothing; all
        /// results are written onto the wrappers fetched per range. Each appointment inside the
        /// range is visited once and feeds every requested category in that same pass. Adding a
        /// category therefore means adding another guarded block inside the inner loop, placed
        /// before the crossover block for the reason given there. Every use of a wrapper sits
        /// behind the same dataCategoryList.Contains check as its field, so a wrapper for a field
        /// that was not requested is never touched.
        /// </summary>
        private static void generateReportData_addCategoryStats_appt
        (
            DoctorReportCardTaskData data2,
            EntityDataWrapper entityDateWrap,
            List<AppointmentDataWrapper> apptDataWrap_startDateTimeSorted_list,
            List<ResultDataWrapper> template_dataWrap_dataCategoryAndDataNameSorted_list
        )
        {
            #region init vars

            // One probe instance is passed to every generateReportData_initAndGetDataWrap call in
            // the loop below, for every range and every field.
            DateRangeDataWrapper dRangeDataWrapSearch = new DateRangeDataWrapper();

            ResultDataWrapper resultDataWrapSearch = new ResultDataWrapper();

            // Search key for both category lookups inside the appointment loop. The status block
            // sets its code and searches with CompareCode, and the type block sets its num and
            // searches with CompareNum. Because each search uses the comparer for the field it
            // just set, the value left in the other field from an earlier appointment does not
            // affect the match.
            CategoryData categoryDataSearch = new CategoryData();

            #endregion

            #region set up the outer for loop

            //for each dDef
            for (int dRangeIdx = 0; dRangeIdx < data2.dateRangeDefinitionList.Count; dRangeIdx++)
            {
                #region init vars

                // The seven wrappers fetched next are requested with this range definition,
                // entityDateWrap and one data field each, and the rest of this iteration writes
                // only to them.
                DateRangeDefinition currDRangeDef = data2.dateRangeDefinitionList[dRangeIdx];

                //init or alloc dataWrappers for categories of this dRangeDef 
                ResultDataWrapper resultDataWrap_apptsBookedByEachTypeToday =
                    generateReportData_initAndGetDataWrap
                    (
                        data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list,
                        currDRangeDef,
                        entityDateWrap,
                        dRangeDataWrapSearch,
                        resultDataWrapSearch,
                        DataField.Appointments_NumberOfAppointmentsOfEachType
                    );
                // Despite its name, this wrapper receives the plain count of every appointment in
                // the range, whatever its status, whenever Appointments_NumberOfAppointmentsBooked
                // is requested.
                ResultDataWrapper resultDataWrap_apptsBookedByHospital =
                    generateReportData_initAndGetDataWrap
                    (
                        data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list,
                        currDRangeDef,
                        entityDateWrap,
                        dRangeDataWrapSearch,
                        resultDataWrapSearch,
                        DataField.Appointments_NumberOfAppointmentsBooked
                    );
                // Its categoryData_sorted_list is searched by code for the four status codes. The
                // increment that follows has no null check, so an entry for each of those codes
                // must already exist in that list.
                ResultDataWrapper resultDataWrap_apptsBookedByStatus =
                    generateReportData_initAndGetDataWrap
                    (
                        data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list,
                        currDRangeDef,
                        entityDateWrap,
                        dRangeDataWrapSearch,
                        resultDataWrapSearch,
                        DataField.Appointments_NumberOfAppointmentsOfEachStatus
                    );
                // Counts only appointments whose bookedOnlineSye flag is set; status plays no part
                // here, so cancelled online bookings count too.
                ResultDataWrapper resultDataWrap_apptsOnlineSelfScheduled =
                    generateReportData_initAndGetDataWrap
                    (
                        data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list,
                        currDRangeDef,
                        entityDateWrap,
                        dRangeDataWrapSearch,
                        resultDataWrapSearch,
                        DataField.Appointments_NumberOfAppointmentsBookedOnlineSye
                    );
                // An appointment counts as a walk-in when it was created on the same calendar date
                // on which it starts and it has a status other than Cancelled or Missed. An
                // appointment with no status is not counted.
                ResultDataWrapper resultDataWrap_apptsWalkIns =
                    generateReportData_initAndGetDataWrap
                    (
                        data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list,
                        currDRangeDef,
                        entityDateWrap,
                        dRangeDataWrapSearch,
                        resultDataWrapSearch,
                        DataField.Appointments_NumberOfWalkIns
                    );
                // This wrapper receives a double, the mean number of days between creation and
                // start, rather than a count. When no appointment in the range qualifies, it keeps
                // whatever state generateReportData_initAndGetDataWrap gave it.
                ResultDataWrapper resultDataWrap_apptNumDaysBeforeActual =
                    generateReportData_initAndGetDataWrap
                    (
                        data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list,
                        currDRangeDef,
                        entityDateWrap,
                        dRangeDataWrapSearch,
                        resultDataWrapSearch,
                        DataField.Appointments_NumberOfAverageDaysBeforeAppointments
                    );
                // Unlike the other six lookups, this one passes the extra argument "NumOfAppts"
                // along with the crossover field. This method raises its value once per
                // appointment that is not explicitly Cancelled or Missed.
                ResultDataWrapper resultDataWrap_totalBilledOut =
                    generateReportData_initAndGetDataWrap
                    (
                        data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list,
                        currDRangeDef,
                        entityDateWrap,
                        dRangeDataWrapSearch,
                        resultDataWrapSearch,
                        DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut,
                        "NumOfAppts"
                    );

                //get stats lists for this dRangeDef 
                List<AppointmentDataWrapper> apptDataWrap_startDateTimeSorted_list_inDateRange =
                    DataWrapper.getListInDateRange<AppointmentDataWrapper>(data2.threadWrap, currDRangeDef, apptDataWrap_startDateTimeSorted_list);

                #endregion

                #region do appt stats calculations

                // A date range with no appointments gets no calculations, and its wrappers keep
                // their initial state. The Contains checks that follow skip the loop entirely when
                // none of the seven fields is requested.
                if (ValneVo.NotNullOrEmpty<AppointmentDataWrapper>(apptDataWrap_startDateTimeSorted_list_inDateRange))
                {
                    //prepare stats
                    if
                    (
                        data2.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsOfEachType) ||
                        data2.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsBooked) ||
                        data2.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsOfEachStatus) ||
                        data2.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsBookedOnlineSye) ||
                        data2.dataCategoryList.Contains(DataField.Appointments_NumberOfWalkIns) ||
                        data2.dataCategoryList.Contains(DataField.Appointments_NumberOfAverageDaysBeforeAppointments) ||
                        data2.dataCategoryList.Contains(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut)
                    )
                    {
                        // Running total and count for the average-days field. Both are declared
                        // inside the date-range loop, so an average never mixes appointments from
                        // different ranges. Example: appointments booked 2 days and 4 days ahead
                        // give totalDays of 6 days and apptCount 2, so the value written after the
                        // loop is 6 / 2 = 3.0.
                        TimeSpan totalDays = new TimeSpan();
                        // Counts only the appointments that passed the average-days filters, so it
                        // can be smaller than the number of appointments in the range. The average
                        // is written only when this count is above zero, which keeps the division
                        // from running on an empty set.
                        int apptCount = 0;

                        //for each apptDataWrap in temp list
                        for (int x = 0; x < apptDataWrap_startDateTimeSorted_list_inDateRange.Count; x++)
                        {
                            //get appt dataWrap
                            AppointmentDataWrapper apptDataWrap = apptDataWrap_startDateTimeSorted_list_inDateRange[x];

                            /* do all combinable stats here */

                            //if apptsByBook in stats categories list
                            if
                            (
                                data2.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsBooked)
                            )
                            {
                                //increase apptsByBook of this dataWrap on above spec dates
                                resultDataWrap_apptsBookedByHospital.value = (int)resultDataWrap_apptsBookedByHospital.value + 1;
                            }

                            //if opinAppts in stats fields list
                            if
                            (
                                data2.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsBookedOnlineSye)
                            )
                            {
                                //if appt bookedOnlineSye true
                                if (apptDataWrap.bookedOnlineSye)
                                {
                                    //increase opinAppts of this dataWrap on above spec dates
                                    resultDataWrap_apptsOnlineSelfScheduled.value = (int)resultDataWrap_apptsOnlineSelfScheduled.value + 1;
                                }
                            }

                            //if fwis in stats fields list
                            if
                            (
                                data2.dataCategoryList.Contains(DataField.Appointments_NumberOfWalkIns)
                            )
                            {
                                //if appt createdDateTime date == startDateTime date
                                if (apptDataWrap.createdDateTime.Date.Equals(apptDataWrap.startDateTime.Date))
                                {
                                    //if apptStatus not canceledByPatient or canceledByHospital
                                    if
                                    (
                                        apptDataWrap.statusType.HasValue &&
                                        !apptDataWrap.statusType.Value.Equals(ScheduleApptStatus.StatusType.Cancelled) &&
                                        !apptDataWrap.statusType.Value.Equals(ScheduleApptStatus.StatusType.Missed)
                                    )
                                    {
                                        //increase fwis of this dataWrap on above spec dates
                                        resultDataWrap_apptsWalkIns.value = (int)resultDataWrap_apptsWalkIns.value + 1;
                                    }
                                }
                            }

                            //if avgAdvanceLenInDaysOfAppts in stats fields list
                            if
                            (
                                data2.dataCategoryList.Contains(DataField.Appointments_NumberOfAverageDaysBeforeAppointments)
                            )
                            {
                                //if appt startDateTime > createdDateTime
                                if (apptDataWrap.startDateTime > apptDataWrap.createdDateTime)
                                {
                                    //if apptStatus not canceledByPatient or canceledByHospital
                                    if
                                    (
                                        apptDataWrap.statusType.HasValue &&
                                        !apptDataWrap.statusType.Value.Equals(ScheduleApptStatus.StatusType.Cancelled) &&
                                        !apptDataWrap.statusType.Value.Equals(ScheduleApptStatus.StatusType.Missed)
                                    )
                                    {
                                        //add to tiime span
                                        totalDays = totalDays.Add(apptDataWrap.startDateTime - apptDataWrap.createdDateTime);
                                        // An appointment whose start is not later than its
                                        // creation time is left out entirely rather than counted
                                        // as zero days. TotalDays is fractional, so 36 hours of
                                        // lead time adds 1.5 days to the total.
                                        apptCount++;
                                    }
                                }
                            }

                            //if apptsByStatus in stats fields list
                            if
                            (
                                data2.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsOfEachStatus)
                            )
                            {
                                //init statusCodeSearch to statusCodesDict value of given apptDataWrap statusType
                                string statusCodeSearch = null;
                                // statusType is nullable, so Equals compares against the boxed
                                // enum value. A missing status matches none of the four branches
                                // and leaves statusCodeSearch null, and so does any status other
                                // than these four; such appointments add to no status category.
                                if (apptDataWrap.statusType.Equals(ScheduleApptStatus.StatusType.Cancelled))
                                {
                                    // These short codes are the keys CategoryData.CompareCode
                                    // matches on. They must equal the codes of the status entries
                                    // in
                                    // resultDataWrap_apptsBookedByStatus.categoryData_sorted_list
                                    // for the lookup to find them.
                                    statusCodeSearch = "C";
                                }
                                else if (apptDataWrap.statusType.Equals(ScheduleApptStatus.StatusType.Missed))
                                {
                                    // Missed and cancelled appointments are counted under their
                                    // own status here, although the walk-in, average, type and
                                    // crossover categories exclude them.
                                    statusCodeSearch = "M";
                                }
                                else if (apptDataWrap.statusType.Equals(ScheduleApptStatus.StatusType.SignedIn))
                                {
                                    statusCodeSearch = "SI";
                                }
                                else if (apptDataWrap.statusType.Equals(ScheduleApptStatus.StatusType.SignedOut))
                                {
                                    statusCodeSearch = "SO";
                                }

                                //if statusCodeSearch is not null
                                if (String.IsNullOrEmpty(statusCodeSearch) == false)
                                {
                                    //set apptStatusSearchCategoryData name
                                    categoryDataSearch.code = statusCodeSearch;

                                    //binary search for matching statDataWrap_apptsByStatus_categoryData using categoryDataSearch with CompareCode comparer
                                    CategoryData foundCategoryData =
                                        ValneVo.SearchList_GetFirstMatching<CategoryData>
                                        (
                                            categoryDataSearch,
                                            resultDataWrap_apptsBookedByStatus.categoryData_sorted_list,
                                            CategoryData.CompareCode()
                                        );

                                    //increase it
                                    foundCategoryData.doubleValue++;
                                }

                            }

                            //if apptsByType in stats fields list
                            if
                            (
                                data2.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsOfEachType)
                            )
                            {
                                //if apptStatus not canceledByPatient or canceledByHospital
                                if
                                (
                                    apptDataWrap.statusType.HasValue &&
                                    !apptDataWrap.statusType.Value.Equals(ScheduleApptStatus.StatusType.Cancelled) &&
                                    !apptDataWrap.statusType.Value.Equals(ScheduleApptStatus.StatusType.Missed)
                                )
                                {
                                    //init apptTypeSearchCategoryData num
                                    categoryDataSearch.num = apptDataWrap.type;

                                    //binary search for matching apptStatus cateData out of statDataWrap_opins_apptsByType_categData
                                    CategoryData foundCategoryData =
                                        ValneVo.SearchList_GetFirstMatching<CategoryData>
                                        (
                                            categoryDataSearch,
                                            resultDataWrap_apptsBookedByEachTypeToday.categoryData_sorted_list,
                                            CategoryData.CompareNum()
                                        );

                                    //if null
                                    if (foundCategoryData == null)
                                    {
                                        //init string representing name
                                        String name = null;

                                        //find apptTypeDataWrap matching appt apptStatus value
                                        if (NORMETOArray.NotNullOrEmpty<ScheduleApptType>(data2.apptTypes))
                                        {
                                            // Linear scan for the display name of the
                                            // appointment's type. Reaching this code means no
                                            // entry for this type number exists yet. With no
                                            // matching TypeID_Sched, or with data2.apptTypes null
                                            // or empty, name stays null and the new entry is
                                            // created with a null name. The new entry is inserted
                                            // with the num comparer, so later appointments of the
                                            // same type in this range find it and increment it
                                            // instead of creating another.
                                            foreach (ScheduleApptType apptTypeLib in data2.apptTypes)
                                            {
                                                //if apptTypeDataWrap ids match
                                                if (apptTypeLib.TypeID_Sched.Equals(apptDataWrap.type))
                                                {
                                                    name = apptTypeLib.DisplayName;
                                                    // Only the first type whose TypeID_Sched equals the
                                                    // appointment's type supplies the name; a later
                                                    // entry with the same id is never read.
                                                    break;
                                                }
                                            }
                                        }

                                        //init searchingApptTypeCateData with found name
                                        foundCategoryData = new CategoryData(name, apptDataWrap.type);

                                        //insert searchingApptTypeCateData into list using num comparer
                                        ValneVo.InsertIntoSortedList<CategoryData>(ref resultDataWrap_apptsBookedByEachTypeToday.categoryData_sorted_list, foundCategoryData, CategoryData.CompareNum());
                                    }

                                    //increase it
                                    foundCategoryData.doubleValue++;
                                }

                            }

                            //if opinTotalVsBilledApptsNumOfAppts  in stats fields list
                            if
                            (
                                data2.dataCategoryList.Contains(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut)
                            )
                            {
                                //if appt apptStatus not canceledByPatient or canceledByHospital
                                if (apptDataWrap.statusType.HasValue)
                                {
                                    // Unlike the walk-in, average and type categories, an
                                    // appointment with no status still counts here. Only an
                                    // explicit Cancelled or Missed status excludes it.
                                    if
                                    (
                                        apptDataWrap.statusType.Value.Equals(ScheduleApptStatus.StatusType.Cancelled) == true ||
                                        apptDataWrap.statusType.Value.Equals(ScheduleApptStatus.StatusType.Missed) == true
                                    )
                                    {
                                        // continue ends the whole loop iteration for this
                                        // appointment. That leaves the other categories untouched
                                        // only because this is the last block in the loop body. A
                                        // category block placed after this one would be skipped
                                        // for every Cancelled or Missed appointment.
                                        continue;
                                    }
                                }

                                //increase opinTotalVsBilledApptsNumOfAppts of this dataWrap on above spec dates
                                resultDataWrap_totalBilledOut.value = (int)resultDataWrap_totalBilledOut.value + 1;

                            }

                        }

                        //if avgAdvanceLenInDaysOfAppts in stats fields list AND apptCount > 0
                        if
                        (
                            data2.dataCategoryList.Contains(DataField.Appointments_NumberOfAverageDaysBeforeAppointments) &&
                            apptCount > 0
                        )
                        {
                            //init dRangeStats_advanceLenInDaysAvgsForDRange value with totalDays timespan
                            resultDataWrap_apptNumDaysBeforeActual.value = (totalDays.TotalDays / apptCount);
                        }

                    }
                }

                #endregion
            }

            #endregion
        }


        /// <summary>
        /// Counts the bookable slots still free in each date range and adds that count to the
        /// wrapper's existing value. Free time is scheduled time minus the time booked by
        /// appointments at the same location, divided into whole grid increments. Scheduled time
        /// comes from the selected location, or from every location in data2.locList when the
        /// entity's location id is -1. Both input lists are looked up by location id with
        /// DataWrapper.CompareLocid.
        /// </summary>
        private static void generateReportData_addCategoryStats_empSchedAndAppt
        (
            DoctorReportCardTaskData data2,
            EntityDataWrapper entityDateWrap,
            List<EmpSchedDataWrapper> empSchedDataWrap_locidAndDaySorted_list,
            List<AppointmentDataWrapper> apptDataWrap_locidAndStartDateTimeSorted_list,
            List<ResultDataWrapper> template_dataWrap_dataCategoryAndDataNameSorted_list
        )
        {
            #region init vars

            // One probe instance is passed to every generateReportData_initAndGetDataWrap call in
            // the date-range loop.
            DateRangeDataWrapper dRangeDataWrapSearch = new DateRangeDataWrapper();

            ResultDataWrapper resultDataWrapSearch = new ResultDataWrapper();

            CategoryData categoryDataSearch = new CategoryData();

            // Location search keys. Both get the same locid through one chained assignment right
            // before each pair of searches, so schedules and appointments are always taken from
            // the same location.
            EmpSchedDataWrapper empSchedDataWrapSearch = new EmpSchedDataWrapper();
            AppointmentDataWrapper apptDataWrapSearch = new AppointmentDataWrapper();

            //init isAllLocsSelected bool
            bool isAllLocsSelected = false;
            // If entityDateWrap is neither an employee nor a location wrapper, locidOnly stays 0
            // and isAllLocsSelected stays false, so the single-location branch below searches for
            // location id 0.
            int locidOnly = 0;
            if (entityDateWrap is EmployeeEntityDataWrapper)
            {
                EmployeeEntityDataWrapper empEntityDateWrap = (EmployeeEntityDataWrapper)entityDateWrap;
                // A location id of -1 marks all locations; the slot count then covers every
                // location in data2.locList instead of just locidOnly.
                isAllLocsSelected = (empEntityDateWrap.loc.locid == -1);
                locidOnly = empEntityDateWrap.loc.locid;
            }
            else if (entityDateWrap is LocationDataWrapper)
            {
                LocationDataWrapper locEntityDateWrap = (LocationDataWrapper)entityDateWrap;
                // Same rule as the employee branch, read from the location wrapper's own loc.
                isAllLocsSelected = (locEntityDateWrap.loc.locid == -1);
                locidOnly = locEntityDateWrap.loc.locid;
            }

            #endregion

            #region set up the outer for loop

            //for each dDef
            for (int dRangeIdx = 0; dRangeIdx < data2.dateRangeDefinitionList.Count; dRangeIdx++)
            {
                #region init vars

                // One wrapper per date range, as in the other methods; the slot count for this
                // range is added to its value at the end of this iteration.
                DateRangeDefinition currDRangeDef = data2.dateRangeDefinitionList[dRangeIdx];

                //init or alloc dataWrappers for categories of this dRangeDef 
                ResultDataWrapper resultDataWrap_numOfAvailApptSlots =
                    generateReportData_initAndGetDataWrap
                    (
                        data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list,
                        currDRangeDef,
                        entityDateWrap,
                        dRangeDataWrapSearch,
                        resultDataWrapSearch,
                        DataField.Appointments_NumberOfAppointmentSlotsAvailable
                    );

                #endregion

                #region do empSched and appt stats calculations

                // Nothing is added when there are no schedules at all or when the slot field is
                // not requested; appointments alone never produce slots.
                if
                (
                    ValneVo.NotNullOrEmpty<EmpSchedDataWrapper>(empSchedDataWrap_locidAndDaySorted_list) == true &&
                    data2.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentSlotsAvailable) == true
                )
                {
                    //init TimePeriodCollections
                    TimePeriodCollection allEmpSchedLocidInDateRange_tpCol = new TimePeriodCollection();
                    // The first collection holds every scheduled span and the second every booked
                    // span for the chosen locations in this range. Once both are filled,
                    // TimePeriodSubtractor removes the booked spans from the scheduled ones. With
                    // its third argument true it combines overlapping periods first, so two
                    // overlapping shifts at one location yield one span of free time, not two.
                    // Example: a 9:00-12:00 schedule with a 10:00-10:30 appointment leaves
                    // 9:00-10:00 and 10:30-12:00.
                    TimePeriodCollection allApptLocidInDateRange_tpCol = new TimePeriodCollection();

                    //check if all locs are chosen
                    if (isAllLocsSelected == true)
                    {
                        //for each loc in dataWrapList
                        foreach (NORMETOLocation currLoc in data2.locList)
                        {
                            //getting listSearch_empSchedDataWrappersForOneLoc
                            empSchedDataWrapSearch.locid = apptDataWrapSearch.locid = currLoc.locid;
                            // Takes every schedule at the current location out of the full list.
                            // The date-range filter then runs on this smaller list.
                            List<EmpSchedDataWrapper> listSearch_empSchedDataWrappersForOneLoc =
                                ValneVo.SearchList_GetAllMatching<EmpSchedDataWrapper>
                                (
                                    empSchedDataWrapSearch,
                                    empSchedDataWrap_locidAndDaySorted_list,
                                    DataWrapper.CompareLocid()
                                );
                            //if empSchedDataWrap found
                            if (ValneVo.NotNullOrEmpty<EmpSchedDataWrapper>(listSearch_empSchedDataWrappersForOneLoc))
                            {

                                //build list of temp empSched wrapper list shown/selected in date range
                                List<EmpSchedDataWrapper> empSchedDataWrap_allshown_list_inDateRange =
                                    DataWrapper.getListInDateRange<EmpSchedDataWrapper>(data2.threadWrap, currDRangeDef, listSearch_empSchedDataWrappersForOneLoc);

                                //if not 0... meaning we have at least 1 empSched datawrapper in the date range...
                                if (ValneVo.NotNullOrEmpty<EmpSchedDataWrapper>(empSchedDataWrap_allshown_list_inDateRange))
                                {
                                    //get empSched startEndList in search for first appropriate appts with THE SAME locid
                                    //use comparer to search, which compares the locid only
                                    List<AppointmentDataWrapper> listSearch_apptsForOneLoc =
                                        ValneVo.SearchList_GetAllMatching<AppointmentDataWrapper>
                                        (
                                            apptDataWrapSearch,
                                            apptDataWrap_locidAndStartDateTimeSorted_list,
                                            DataWrapper.CompareLocid()
                                        );

                                    // Appointments are gathered only for a location that has
                                    // schedule entries in this range. Appointments at a location
                                    // without any schedule in the range are neither subtracted nor
                                    // counted.
                                    List<AppointmentDataWrapper> apptDataWrap_allshown_list_inDateRange =
                                        DataWrapper.getListInDateRange<AppointmentDataWrapper>(data2.threadWrap, currDRangeDef, listSearch_apptsForOneLoc);

                                    foreach (EmpSchedDataWrapper empSchedDataWrap in empSchedDataWrap_allshown_list_inDateRange)
                                    {
                                        // Schedule entries with a null or empty
                                        // dateTimeStartEndList add no time. In a non-empty list,
                                        // startTime and endTime are unwrapped with .Value, so each
                                        // pair must carry both times.
                                        if (ValneVo.NotNullOrEmpty<DateTimeStartEnd>(empSchedDataWrap.dateTimeStartEndList))
                                        {
                                            foreach (DateTimeStartEnd dateTimeStartEnd in empSchedDataWrap.dateTimeStartEndList)
                                            {
                                                allEmpSchedLocidInDateRange_tpCol.Add
                                                (
                                                    new TimeRange
                                                    (
                                                        dateTimeStartEnd.startTime.Value,
                                                        dateTimeStartEnd.endTime.Value
                                                    )
                                                );
                                            }
                                        }
                                    }
                                    if (ValneVo.NotNullOrEmpty<AppointmentDataWrapper>(apptDataWrap_allshown_list_inDateRange))
                                    {
                                        foreach (AppointmentDataWrapper apptDataWrap in apptDataWrap_allshown_list_inDateRange)
                                        {
                                            // Each appointment blocks the time from startDateTime
                                            // through startDateTime plus durationInMinutes; the
                                            // duration decides how much schedule time it removes.
                                            allApptLocidInDateRange_tpCol.Add
                                            (
                                                new TimeRange
                                                (
                                                    apptDataWrap.startDateTime,
                                                    apptDataWrap.startDateTime.AddMinutes(apptDataWrap.durationInMinutes)
                                                )
                                            );
                                        }
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        //getting listSearch_empSchedDataWrappersForOneLoc
                        empSchedDataWrapSearch.locid = apptDataWrapSearch.locid = locidOnly;
                        // Single-location path: the same steps as the all-locations branch, run
                        // once for locidOnly. The two branches hold the same code, so a change to
                        // one has to be mirrored in the other.
                        List<EmpSchedDataWrapper> listSearch_empSchedDataWrappersForOneLoc =
                            ValneVo.SearchList_GetAllMatching<EmpSchedDataWrapper>(empSchedDataWrapSearch, empSchedDataWrap_locidAndDaySorted_list, DataWrapper.CompareLocid());
                        //if empSchedDataWrap found
                        if (ValneVo.NotNullOrEmpty<EmpSchedDataWrapper>(listSearch_empSchedDataWrappersForOneLoc))
                        {
                            //build list of temp empSched wrapper list shown/selected in date range
                            List<EmpSchedDataWrapper> empSchedDataWrap_allshown_list_inDateRange =
                                DataWrapper.getListInDateRange<EmpSchedDataWrapper>(data2.threadWrap, currDRangeDef, listSearch_empSchedDataWrappersForOneLoc);

                            //if not 0... meaning we have at least 1 empSched datawrapper in the date range...
                            if (ValneVo.NotNullOrEmpty<EmpSchedDataWrapper>(empSchedDataWrap_allshown_list_inDateRange))
                            {

                                //get empSched startEndList in search for first appropriate appts with THE SAME locid
                                //use comparer to search, which compares the locid only
                                List<AppointmentDataWrapper> listSearch_apptsForOneLoc =
                                    ValneVo.SearchList_GetAllMatching<AppointmentDataWrapper>
                                    (
                                        apptDataWrapSearch,
                                        apptDataWrap_locidAndStartDateTimeSorted_list,
                                        DataWrapper.CompareLocid()
                                    );

                                // As in the all-locations branch, appointments at this location
                                // are collected only when some schedule falls inside the range.
                                List<AppointmentDataWrapper> apptDataWrap_allshown_list_inDateRange =
                                    DataWrapper.getListInDateRange<AppointmentDataWrapper>(data2.threadWrap, currDRangeDef, listSearch_apptsForOneLoc);

                                foreach (EmpSchedDataWrapper empSchedDataWrap in empSchedDataWrap_allshown_list_inDateRange)
                                {
                                    // Same handling as above: empty schedule entries add nothing,
                                    // and each start/end pair is read through .Value.
                                    if (ValneVo.NotNullOrEmpty<DateTimeStartEnd>(empSchedDataWrap.dateTimeStartEndList))
                                    {
                                        foreach (DateTimeStartEnd dateTimeStartEnd in empSchedDataWrap.dateTimeStartEndList)
                                        {
                                            allEmpSchedLocidInDateRange_tpCol.Add
                                            (
                                                new TimeRange
                                                (
                                                    dateTimeStartEnd.startTime.Value,
                                                    dateTimeStartEnd.endTime.Value
                                                )
                                            );
                                        }
                                    }
                                }
                                if (ValneVo.NotNullOrEmpty<AppointmentDataWrapper>(apptDataWrap_allshown_list_inDateRange))
                                {
                                    foreach (AppointmentDataWrapper apptDataWrap in apptDataWrap_allshown_list_inDateRange)
                                    {
                                        allApptLocidInDateRange_tpCol.Add
                                        (
                                            new TimeRange
                                            (
                                                apptDataWrap.startDateTime,
                                                apptDataWrap.startDateTime.AddMinutes(apptDataWrap.durationInMinutes)
                                            )
                                        );
                                    }
                                }

                            }
                        }
                    }

                    //then do operation... find available time periods
                    ITimePeriodCollection availTimePeriodCol =
                        new TimePeriodSubtractor<TimeRange>().SubtractPeriods
                        (
                            allEmpSchedLocidInDateRange_tpCol,
                            allApptLocidInDateRange_tpCol,
                            true
                        );

                    //if availTimePeriodCol not empty
                    int numOfSlotsAvailable = 0;
                    // Each free span is cut into whole grid slots. The (int) cast applies to
                    // TotalMinutes before the integer division, so leftover minutes are dropped
                    // span by span. Example: with a 15-minute increment, free spans of 60 and 50
                    // minutes give 4 + 3 = 7 slots. An increment of 0 makes the integer division
                    // throw DivideByZeroException. The resulting total is added to the wrapper's
                    // current value, which is read through an (int) cast.
                    if (availTimePeriodCol.Count > 0)
                    {
                        //count the number of available appointment slots out of this..
                        foreach (ITimePeriod availTimePeriod in availTimePeriodCol)
                        {
                            //num of slots = available time period length / the grid increment
                            numOfSlotsAvailable += (int)availTimePeriod.Duration.TotalMinutes / data2.schedIncrementInMinutes;
                        }
                    }

                    //increase the number of appointment slots available
                    resultDataWrap_numOfAvailApptSlots.value =
                        (
                            (int)resultDataWrap_numOfAvailApptSlots.value +
                            /*use the found time period*/
                            numOfSlotsAvailable
                        );

                }

                #endregion
            }

            #endregion
        }


        /// <summary>
        /// Computes the average revenue per scheduled grid slot in each date range for the selected
        /// doctors and locations. The paid amounts of invoices that are neither quotes nor voided
        /// are divided by the number of whole schedule slots. Employee ids come from a single
        /// employee, from an employee group, or, for a location entity, from every doctor in
        /// data2.docEmpList. Location ids are the single selected one, or all of data2.locList when
        /// that id is -1. Both input lists are narrowed first by employee id and then, inside that
        /// result, by location id.
        /// </summary>
        private static void generateReportData_addCategoryStats_invoiceAndEmpSched
        (
            DoctorReportCardTaskData data2,
            EntityDataWrapper entityDateWrap,
            List<InvoiceDataWrapper> invDataWrap_empidAndLocidAndStartDateTimeSorted_list,
            List<EmpSchedDataWrapper> empSchedDataWrap_empidAndLocidAndDaySorted_list,
            List<ResultDataWrapper> template_dataWrap_dataCategoryAndDataNameSorted_list
        )
        {
            #region init vars

            // One probe instance is passed to every generateReportData_initAndGetDataWrap call in
            // the date-range loop.
            DateRangeDataWrapper dRangeDataWrapSearch = new DateRangeDataWrapper();

            ResultDataWrapper resultDataWrapSearch = new ResultDataWrapper();

            // Probes for the two-step lookups. empid is set once per doctor and locid once per
            // location, and each locid search runs on the per-doctor result rather than on the
            // full list.
            EmpSchedDataWrapper empSchedDataWrapSearch = new EmpSchedDataWrapper();
            InvoiceDataWrapper invDataWrapSearch = new InvoiceDataWrapper();

            //init isAllLocsSelected bool
            //init ids sorted list
            bool isAllLocsSelected = false;
            // Both id lists start null and are filled only through InsertIntoSortedList by ref.
            // When entityDateWrap is neither an employee nor a location wrapper, empidsSearch is
            // never filled.
            int locidOnly = 0;
            List<int> empidsSearch = null;
            List<int> locidsSearch = null;
            if (entityDateWrap is EmployeeEntityDataWrapper)
            {
                EmployeeEntityDataWrapper empEntityDateWrap = (EmployeeEntityDataWrapper)entityDateWrap;
                isAllLocsSelected = (empEntityDateWrap.loc.locid == -1);
                locidOnly = empEntityDateWrap.loc.locid;
                // An employee group contributes every id in empGroup.ids; any other employee
                // entity type contributes its single emp.empid.
                if (empEntityDateWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.EmployeeGroup))
                {
                    foreach (int currID in empEntityDateWrap.empGroup.ids)
                    {
                        ValneVo.InsertIntoSortedList<int>(ref empidsSearch, currID, NORMETOInt.CompareNormal());
                    }
                }
                else
                {
                    ValneVo.InsertIntoSortedList<int>(ref empidsSearch, empEntityDateWrap.emp.empid, NORMETOInt.CompareNormal());
                }
            }
            else if (entityDateWrap is LocationDataWrapper)
            {
                LocationDataWrapper locEntityDateWrap = (LocationDataWrapper)entityDateWrap;
                isAllLocsSelected = (locEntityDateWrap.loc.locid == -1);
                locidOnly = locEntityDateWrap.loc.locid;
                // A location entity covers every doctor in data2.docEmpList, so schedule time and
                // revenue are pooled across all of them.
                foreach (Employee currEmp in data2.docEmpList)
                {
                    ValneVo.InsertIntoSortedList<int>(ref empidsSearch, currEmp.empid, NORMETOInt.CompareNormal());
                }
            }
            // Location ids to match: every location in data2.locList when the id is -1, otherwise
            // only locidOnly, which is 0 for an entity of neither type.
            if (isAllLocsSelected == true)
            {
                foreach (NORMETOLocation currLoc in data2.locList)
                {
                    ValneVo.InsertIntoSortedList<int>(ref locidsSearch, currLoc.locid, NORMETOInt.CompareNormal());
                }
            }
            else
            {
                ValneVo.InsertIntoSortedList<int>(ref locidsSearch, locidOnly, NORMETOInt.CompareNormal());
            }

            #endregion

            #region set up the outer for loop

            //for each dDef
            for (int dRangeIdx = 0; dRangeIdx < data2.dateRangeDefinitionList.Count; dRangeIdx++)
            {
                #region init vars

                // One wrapper per date range; it gets a value only when both sums below come out
                // large enough.
                DateRangeDefinition currDRangeDef = data2.dateRangeDefinitionList[dRangeIdx];

                //init or alloc dataWrappers for categories of this dRangeDef 
                ResultDataWrapper resultDataWrap_avgRevPerApptSlot =
                    generateReportData_initAndGetDataWrap
                    (
                        data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list,
                        currDRangeDef,
                        entityDateWrap,
                        dRangeDataWrapSearch,
                        resultDataWrapSearch,
                        DataField.Crossover_AverageRevenuePerAppointmentSlot
                    );

                #endregion

                #region do empSched and inv stats calculations

                // Requires schedules, invoices and the requested field. If any of the three is
                // missing, the wrapper for this range keeps its initial value.
                if
                (
                    ValneVo.NotNullOrEmpty<EmpSchedDataWrapper>(empSchedDataWrap_empidAndLocidAndDaySorted_list) == true &&
                    ValneVo.NotNullOrEmpty<InvoiceDataWrapper>(invDataWrap_empidAndLocidAndStartDateTimeSorted_list) == true &&
                    data2.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot) == true
                )
                {
                    //find ALL EmpSched for SELECTED DOCTORS
                    int combinedSchedLengthInGrid = 0;
                    // Slot time is summed doctor by doctor. Each doctor's spans are merged
                    // separately, so two doctors working the same hours both contribute their
                    // slots, while one doctor's overlapping entries at different selected
                    // locations count once.
                    foreach (int empidSearch in empidsSearch)
                    {
                        empSchedDataWrapSearch.empid = empidSearch;
                        // Every schedule of this doctor in the full list, across all locations;
                        // the location search below runs on this shorter list.
                        List<EmpSchedDataWrapper> listSearch_empSchedDataWrappersForOneEmp =
                            ValneVo.SearchList_GetAllMatching<EmpSchedDataWrapper>
                            (
                                empSchedDataWrapSearch,
                                empSchedDataWrap_empidAndLocidAndDaySorted_list,
                                DataWrapper.CompareEmpid()
                            );
                        //if empSchedDataWrap found
                        if (ValneVo.NotNullOrEmpty<EmpSchedDataWrapper>(listSearch_empSchedDataWrappersForOneEmp))
                        {
                            //init TimePeriodCollection
                            TimePeriodCollection allEmpSchedLocidInDateRange_tpCol = new TimePeriodCollection();

                            //for each selected loc
                            foreach (int locidSearch in locidsSearch)
                            {
                                //getting listSearch_empSchedDataWrappersForOneLoc
                                empSchedDataWrapSearch.locid = locidSearch;
                                //use the shorter search list
                                List<EmpSchedDataWrapper> listSearch_empSchedDataWrappersForOneLoc =
                                    ValneVo.SearchList_GetAllMatching<EmpSchedDataWrapper>
                                    (
                                        empSchedDataWrapSearch,
                                        listSearch_empSchedDataWrappersForOneEmp,
                                        DataWrapper.CompareLocid()
                                    );
                                //if empSchedDataWrap found
                                if (ValneVo.NotNullOrEmpty<EmpSchedDataWrapper>(listSearch_empSchedDataWrappersForOneLoc))
                                {
                                    //build list of temp empSched wrapper list shown/selected in date range
                                    List<EmpSchedDataWrapper> empSchedDataWrap_empidAndLocidAndDaySorted_list_inDateRange =
                                        DataWrapper.getListInDateRange<EmpSchedDataWrapper>(data2.threadWrap, currDRangeDef, listSearch_empSchedDataWrappersForOneLoc);

                                    //if not 0... meaning we have at least 1 empSched datawrapper in the date range...
                                    if (ValneVo.NotNullOrEmpty<EmpSchedDataWrapper>(empSchedDataWrap_empidAndLocidAndDaySorted_list_inDateRange))
                                    {

                                        //combine multi empSched startEnd times for THIS loc into one empSchedLen
                                        foreach (EmpSchedDataWrapper empSchedDataWrap in empSchedDataWrap_empidAndLocidAndDaySorted_list_inDateRange)
                                        {
                                            // Spans from all selected locations go into this
                                            // doctor's single collection. TimePeriodCombiner then
                                            // merges overlapping ranges, so 9:00-12:00 and
                                            // 11:00-13:00 become 9:00-13:00, 240 minutes, which is
                                            // 16 slots at a 15-minute increment. Each merged span
                                            // is divided separately, with the same truncation as
                                            // in the free-slot count.
                                            if (ValneVo.NotNullOrEmpty<DateTimeStartEnd>(empSchedDataWrap.dateTimeStartEndList))
                                            {
                                                foreach (DateTimeStartEnd dateTimeStartEnd in empSchedDataWrap.dateTimeStartEndList)
                                                {
                                                    allEmpSchedLocidInDateRange_tpCol.Add
                                                    (
                                                        new TimeRange
                                                        (
                                                            dateTimeStartEnd.startTime.Value,
                                                            dateTimeStartEnd.endTime.Value
                                                        )
                                                    );
                                                }
                                            }
                                        }

                                    }
                                }
                            }

                            //combine any empSchedLen that are separate but real close to each other
                            ITimePeriodCollection mergedEmpSchedLocidInDateRange_tpCol =
                                new TimePeriodCombiner<TimeRange>().CombinePeriods(allEmpSchedLocidInDateRange_tpCol);

                            //update schedLengths
                            foreach (ITimePeriod empSchedLenInDateRange in mergedEmpSchedLocidInDateRange_tpCol)
                            {
                                //increase sum of schedLens
                                combinedSchedLengthInGrid += (int)empSchedLenInDateRange.Duration.TotalMinutes / data2.schedIncrementInMinutes;
                            }
                        }
                    }

                    //if more than 1 slot
                    if (combinedSchedLengthInGrid > 1)
                    {
                        //total for the date range = 0
                        double totalMoneyInvoicesInRange = 0;
                        // An average is produced only when there are at least two slots of
                        // schedule time; a total of 0 or 1 slot leaves the wrapper untouched.
                        // Revenue is then summed for every selected doctor, including doctors
                        // whose schedules contributed no slots.
                        foreach (int empidSearch in empidsSearch)
                        {
                            //match empid
                            invDataWrapSearch.empid = empidSearch;
                            // Invoices are found the same way as schedules: first all invoices of
                            // this doctor, then those at each selected location within that
                            // result.
                            List<InvoiceDataWrapper> listSearch_invoiceDatawrappersForOneEmp =
                                ValneVo.SearchList_GetAllMatching<InvoiceDataWrapper>
                                (
                                    invDataWrapSearch,
                                    invDataWrap_empidAndLocidAndStartDateTimeSorted_list,
                                    DataWrapper.CompareEmpid()
                                );
                            if (ValneVo.NotNullOrEmpty<InvoiceDataWrapper>(listSearch_invoiceDatawrappersForOneEmp))
                            {

                                foreach (int locidSearch in locidsSearch)
                                {
                                    //match locid
                                    invDataWrapSearch.locid = locidSearch;
                                    List<InvoiceDataWrapper> listSearch_invoiceDatawrappersForOneLoc =
                                        ValneVo.SearchList_GetAllMatching<InvoiceDataWrapper>
                                        (
                                            invDataWrapSearch,
                                            listSearch_invoiceDatawrappersForOneEmp,
                                            DataWrapper.CompareLocid()
                                        );
                                    // Only invoices at this location that fall inside the current
                                    // date range are summed.
                                    if (ValneVo.NotNullOrEmpty<InvoiceDataWrapper>(listSearch_invoiceDatawrappersForOneLoc))
                                    {
                                        //build list of temp inv wrapper list shown/selected in date range
                                        List<InvoiceDataWrapper> invDataWrap_invoiceDatawrappersForOneLoc =
                                            DataWrapper.getListInDateRange<InvoiceDataWrapper>(data2.threadWrap, currDRangeDef, listSearch_invoiceDatawrappersForOneLoc);

                                        //if list not null or empty
                                        if (ValneVo.NotNullOrEmpty<InvoiceDataWrapper>(invDataWrap_invoiceDatawrappersForOneLoc))
                                        {
                                            //for each inv
                                            foreach (InvoiceDataWrapper invDataWrap in invDataWrap_invoiceDatawrappersForOneLoc)
                                            {
                                                // Quotes and voided invoices add nothing. For every
                                                // other invoice, the paid amount from getPaid is
                                                // converted by NORMETOAdmin.getMoneyDouble and added
                                                // to the total. The average is set only when that
                                                // total ends above 0, so a range with a total of 0
                                                // or less keeps its initial value. Example: 600.00
                                                // paid across 24 slots gives 25.0.
                                                if
                                                (
                                                    invDataWrap.isQuote == false &&
                                                    invDataWrap.isVoided() == false
                                                )
                                                {
                                                    //get amnt of money in invoice, and if not empty
                                                    totalMoneyInvoicesInRange += NORMETOAdmin.getMoneyDouble(invDataWrap.getPaid());
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        //if moneyInDateRange is not 0
                        if (totalMoneyInvoicesInRange > 0)
                        {
                            //resultDataWrap_avgRevPerApptSlot value set = totalMoneyInvoicesInRange / combinedSchedLengthInGrid
                            resultDataWrap_avgRevPerApptSlot.value = (totalMoneyInvoicesInRange / combinedSchedLengthInGrid);
                        }
                    }
                }

                #endregion
            }

            #endregion
        }


        /// <summary>
        /// Turns data2.DataTable into a jagged object matrix and stores a one-sheet workbook in
        /// data2.excelWb. A table cell holding an IList of ResultDataWrapper can span several
        /// matrix rows and columns, so the method works in passes. It first measures every cell,
        /// then turns row heights and column widths into matrix offsets, writes headers into matrix
        /// row 0, and finally writes each cell at its offset. A table row's height is its tallest
        /// cell, and a column's width is its widest cell.
        /// </summary>
        public static void ExportDataTableToExcel(NORMETOTaskData data)
        {
            DoctorReportCardTaskData data2 = data as DoctorReportCardTaskData;
            // A data object of another type makes data2 null and is reported as
            // ArgumentNullException, the same as a null argument or a missing DataTable.
            if (data == null || data2 == null) throw new ArgumentNullException();
            if (data2?.DataTable == null) throw new ArgumentNullException();
            #region init vars

            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "starting");

            // Height in matrix rows of each DataTable row and width in matrix columns of each
            // DataTable column, both kept by the first pass as maxima over the cells.
            int[] mergedRowSpanLen_byRow = new int[data2.DataTable.Rows.Count];
            int[] mergedColSpanLen_byCol = new int[data2.DataTable.Columns.Count];

            // Starting matrix row of each DataTable row and starting matrix column of each column,
            // filled by the second pass as running totals of the spans.
            int[] mergedRolRowIdx_byRow = new int[data2.DataTable.Rows.Count];
            int[] mergedRolColIdx_byCol = new int[data2.DataTable.Columns.Count];

            // Matrix row 0 holds the headers, so row totals and row offsets start at 1 while
            // column totals and offsets start at 0.
            int totalNumRowsNeeded = (1);
            int totalNumColsNeeded_ifOnlyValueIsArray = 0;
            // The _inset counters add up the same spans as the plain ones. They are read as
            // offsets before each addition, while the plain totals give the matrix size.
            int totalNumRowsNeeded_inset = (1);
            int totalNumColsNeeded_ifOnlyValueIsArray_inset = 0;

            #endregion

            #region iterate through table once, to get dimensions

            //for each row
            for (int rowIdx = 0; rowIdx < data2.DataTable.Rows.Count; rowIdx++)
            {
                //for each col
                for (int colIdx = 0; colIdx < data2.DataTable.Columns.Count; colIdx++)
                {
                    //get cell data
                    IList<ResultDataWrapper> celldataWrappers = data2.DataTable.Rows[rowIdx][colIdx] as IList<ResultDataWrapper>;

                    //if cell has data
                    if (celldataWrappers != null)
                    {
                        // Wrappers inside one cell are stacked vertically, so their row counts add
                        // up while the cell's width is that of its widest wrapper. Example: a
                        // graph with 4 entries above a value with a description gives 4 + 1 = 5
                        // rows and max(2, 2) = 2 columns.
                        int cellRowLength = 0;
                        int cellColLength = 0;

                        foreach (ResultDataWrapper dataWrap in celldataWrappers)
                        {
                            // A wrapper whose dataType is neither Graph nor Value stays at 0 by 0
                            // and takes no space; the write pass skips it as well.
                            int dataWrap_rowLen = 0;
                            int dataWrap_colLen = 0;

                            // A graph takes one matrix row per category entry and two
                            // columns, name and value.
                            if (dataWrap.dataType == ResultDataWrapper.DataType.Graph)
                            {
                                // A graph whose category list is null counts as zero rows.
                                dataWrap_rowLen = dataWrap.categoryData_valueDescSorted_list?.Count ?? 0;
                                dataWrap_colLen = 2;
                            }
                            else if (dataWrap.dataType == ResultDataWrapper.DataType.Value)
                            {
                                // A Value wrapper always takes one row; a non-empty
                                // DataDescription adds a second column, with the label to the left
                                // of the value.
                                if (String.IsNullOrEmpty(dataWrap.DataDescription))
                                {
                                    dataWrap_rowLen = 1;
                                    dataWrap_colLen = 1;
                                }
                                else
                                {
                                    dataWrap_rowLen = 1;
                                    dataWrap_colLen = 2;
                                }
                            }

                            cellRowLength += dataWrap_rowLen;
                            cellColLength = Math.Max(cellColLength, dataWrap_colLen);
                        }

                        // A list cell with no wrappers contributes 0. A DataTable row made only of
                        // such cells gets height 0 and shares its starting matrix row with the
                        // next row.
                        mergedRowSpanLen_byRow[rowIdx] = Math.Max(mergedRowSpanLen_byRow[rowIdx], cellRowLength);
                        mergedColSpanLen_byCol[colIdx] = Math.Max(mergedColSpanLen_byCol[colIdx], cellColLength);
                    }
                    else
                    {
                        // A cell that is not a wrapper list, DBNull included, always occupies at
                        // least one row and one column.
                        mergedRowSpanLen_byRow[rowIdx] = Math.Max(mergedRowSpanLen_byRow[rowIdx], 1);
                        mergedColSpanLen_byCol[colIdx] = Math.Max(mergedColSpanLen_byCol[colIdx], 1);
                    }
                }
            }

            #endregion

            #region iterate through results again to get the dimensions for insets

            // Example: heights [3, 1, 2] give starting rows [1, 4, 5] and a total of 7 matrix
            // rows, counting the header row.
            for (int rowIdx = 0; rowIdx < data2.DataTable.Rows.Count; rowIdx++)
            {
                mergedRolRowIdx_byRow[rowIdx] = totalNumRowsNeeded_inset;
                totalNumRowsNeeded_inset += mergedRowSpanLen_byRow[rowIdx];
                totalNumRowsNeeded += mergedRowSpanLen_byRow[rowIdx];
            }
            // Example: widths [1, 2, 2] give starting columns [0, 1, 3] and a total of 5 matrix
            // columns.
            for (int colIdx = 0; colIdx < data2.DataTable.Columns.Count; colIdx++)
            {
                mergedRolColIdx_byCol[colIdx] = totalNumColsNeeded_ifOnlyValueIsArray_inset;
                totalNumColsNeeded_ifOnlyValueIsArray_inset += mergedColSpanLen_byCol[colIdx];
                totalNumColsNeeded_ifOnlyValueIsArray += mergedColSpanLen_byCol[colIdx];
            }

            #endregion

            #region build excel output as a matrix of strings, write column headers

            // Every row is allocated at full width. Cells that are never written, such as padding
            // below a shorter cell or beside a one-column value in a two-column slot, remain null.
            object[][] matrixArr = new object[totalNumRowsNeeded][];
            for (int initIdx = 0; initIdx < totalNumRowsNeeded; initIdx++)
            {
                matrixArr[initIdx] = new object[totalNumColsNeeded_ifOnlyValueIsArray];
            }

            for (int colIdx = 0; colIdx < data2.DataTable.Columns.Count; colIdx++)
            {
                // Each header goes into the first matrix column of its DataTable column; the extra
                // columns of a wider column get no header.
                int finalColIdx = mergedRolColIdx_byCol[colIdx];

                string colName = data2.DataTable.Columns[colIdx].ColumnName;

                // Matches the column name against DataField names, ignoring case. Enum.TryParse
                // also accepts numeric strings, so a column named with digits takes this branch
                // too.
                if (Enum.TryParse(colName, true, out DataField dataField))
                {
                    // Only the text between the first and second ':' of the enum description is
                    // used, trimmed; a description "A: Label: x" gives "Label". For a description
                    // without ':', Split returns a single element and [1] throws
                    // IndexOutOfRangeException.
                    matrixArr[0][finalColIdx] = MeldeVo.GetEnumDescription(dataField).Split(':')[1]?.Trim();
                }
                else if (String.Equals(colName, "TimePeriod", StringComparison.OrdinalIgnoreCase))
                {
                    // Reached only when the name did not parse as a DataField; the comparison
                    // ignores case.
                    matrixArr[0][finalColIdx] = "Time Period";
                }
                else
                {
                    // Any other column keeps its DataTable name as it is.
                    matrixArr[0][finalColIdx] = colName ?? "";
                }
            }

            #endregion

            #region iterate through results again and insert data into matrix

            for (int rowIdx = 0; rowIdx < data2.DataTable.Rows.Count; rowIdx++)
            {
                for (int colIdx = 0; colIdx < data2.DataTable.Columns.Count; colIdx++)
                {
                    // i counts the matrix rows already used inside this cell. Each written wrapper
                    // moves it down by its rows, so the wrappers of one cell stack downward from
                    // the cell's starting row in list order.
                    int i = 0;

                    int finalRowIdx = mergedRolRowIdx_byRow[rowIdx];
                    int finalColIdx = mergedRolColIdx_byCol[colIdx];

                    // Same cell test as the first pass: only an IList of ResultDataWrapper is
                    // spread out, and anything else is written as text.
                    IList<ResultDataWrapper> celldataWrappers = data2.DataTable.Rows[rowIdx][colIdx] as IList<ResultDataWrapper>;

                    if (celldataWrappers != null)
                    {
                        foreach (ResultDataWrapper dataWrap in celldataWrappers)
                        {
                            if (dataWrap.dataType == ResultDataWrapper.DataType.Graph)
                            {
                                // The emptiness test reads categoryData_valueDescSorted_list, the
                                // list the first pass used for the height. The rows written come
                                // from categoryData_sorted_list, in that list's order.
                                if (dataWrap.categoryData_valueDescSorted_list != null && dataWrap.categoryData_valueDescSorted_list.Count > 0)
                                {
                                    for (int categDataIdx = 0; categDataIdx < dataWrap.categoryData_sorted_list.Count; categDataIdx++)
                                    {
                                        CategoryData categData = dataWrap.categoryData_sorted_list[categDataIdx];

                                        matrixArr[finalRowIdx + i][finalColIdx] = categData.name;
                                        // Each category name goes in the cell's first column and
                                        // its value, formatted with the owning wrapper, in the
                                        // second. A null formatted value is written as an empty
                                        // string, while a null name stays null.
                                        matrixArr[finalRowIdx + i][finalColIdx + 1] = categData.getFormattedValueString(dataWrap) ?? "";

                                        i++;
                                    }
                                }
                            }
                            else if (dataWrap.dataType == ResultDataWrapper.DataType.Value)
                            {
                                if (String.IsNullOrEmpty(dataWrap.DataDescription))
                                {
                                    // Without a description, the formatted value alone fills the
                                    // cell's first column.
                                    matrixArr[finalRowIdx + i][finalColIdx] = dataWrap.getFormattedValueString() ?? "";

                                    i++;
                                }
                                else
                                {
                                    // With a description, label and value sit side by side in one
                                    // row, label first.
                                    matrixArr[finalRowIdx + i][finalColIdx] = dataWrap.DataDescription ?? "";
                                    matrixArr[finalRowIdx + i][finalColIdx + 1] = dataWrap.getFormattedValueString() ?? "";

                                    i++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A cell that is not a wrapper list is written once as text at the cell's
                        // top-left. DBNull.ToString() returns an empty string, so database nulls
                        // and plain nulls both come out empty.
                        matrixArr[finalRowIdx][finalColIdx] = data2.DataTable.Rows[rowIdx][colIdx]?.ToString() ?? "";
                    }
                }
            }

            #endregion

            #region add excel sheet data to wb
            ExcelWorkbook excelWb = new ExcelWorkbook();
            // The whole matrix, header row included, becomes a single sheet named Sheet1.
            excelWb.addSheet(matrixArr, "Sheet1", null);
            data2.excelWb = excelWb;
            #endregion

            // An exception thrown anywhere above skips this line, so a "starting" log entry
            // without a matching "complete" marks a failed export.
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "complete");
        }
    }
}
