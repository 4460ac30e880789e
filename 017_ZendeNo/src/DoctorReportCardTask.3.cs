/*
 * Builds a doctor report card from the selections stored on a DoctorReportCardTaskData. It first
 * checks the inputs and cuts the chosen date ranges into labelled periods. It then wraps each
 * selected employee, employee group and location in a data container. Each later section runs only
 * when one of its data categories is selected: it adds empty ResultDataWrapper templates to one
 * shared list, finds the matching records in drcData.ReportData for every container and passes
 * them to a generateReportData_addCategoryStats_ helper. A final pass completes each container's
 * results and turns the whole object into drcData.DataTable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VelteRix;
using normeto.libs;
using NORMETO_WPF_UI.Views;
using ProgressTracker = NORMETO_WPF_UI.Views.ProgressTracker;
using normeto.opti.utilities;

namespace ZendeNo
{  
    public partial class DoctorReportCardTask : NORMETOTask
    {        
        /// <summary>
        /// Static entry point that reads and writes only the passed object. Every output lands in
        /// fields of the DoctorReportCardTaskData, and the early returns leave those fields partly
        /// set rather than throwing. Section order matters in two places: the shared template list
        /// grows as the sections run, and the final pass over the results has to come after all of
        /// them. ReportData lists must already be filled and sorted to match the comparers used in
        /// each search.
        /// </summary>
        public static void generateReportData( NORMETOTaskData data )
        {
            // A null argument and any other NORMETOTaskData subtype both end here. The exception
            // is thrown before any field is touched and has no message, so a caller cannot tell
            // which of the two cases it was.
            if (data == null || ((data is DoctorReportCardTaskData) == false))
            {
                throw new Exception();
            }

            // The type test just above makes this cast succeed; from here on every read and write
            // goes through drcData.
            DoctorReportCardTaskData drcData = (DoctorReportCardTaskData)data;
            // Both outputs are reset so that a second run on the same object rebuilds them. The
            // Add and InsertIntoSortedList calls below take these fields by ref and would
            // otherwise extend whatever list a previous run left behind.
            drcData.empDataWrap_empidSorted_list = null;
            drcData.dateRangeDefinitionList = null;

            // Every message in this method starts with the same getTypeAndMethodStr(true) prefix
            // and then a short stage name. The start message is written to the log file here, but
            // reaches the progress tracker only once the tracker exists further down.
            var message = NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
            NORMETOLog.printToLog(message);

            // This is the only explicit cancellation check in the method. A cancelled run returns
            // before a progress tracker is created or any input is checked. After this point
            // threadWrap is only passed on, to the age-bucket search, and nothing in this method
            // checks it again.
            if (ThreadWrapper.cancelled(drcData.threadWrap))
            {
                return;
            }

            // A tracker already stored on drcData is reused, so repeated runs on the same object
            // share one log. Otherwise a new one is created here and stored back on the object.
            ProgressTracker progressTracker = null;
            if (drcData.progressTracker == null)
            {
                ProgressView progressView = null;
                // Only the first ProgressView found in ctrlList is used. If the list is null,
                // empty or holds no ProgressView, progressView stays null and the tracker is built
                // without a view.
                if (ValneVo.NotNullOrEmpty(drcData.ctrlList))
                {
                    foreach (var v in drcData.ctrlList)
                    {
                        if (v is ProgressView)
                        {
                            progressView = (ProgressView)v;
                            break;
                        }
                    }
                }
                // The new tracker is stored on the data object straight away, so it stays there
                // even when the validation below returns early.
                progressTracker = new ProgressTracker(progressView, 1);
                drcData.progressTracker = progressTracker;

                if (progressView != null)
                {
                    // The view is bound only when one was found. It receives the same threadWrap
                    // that the cancellation check above read.
                    progressView.initFromProgressTracker(progressTracker, drcData.threadWrap);
                }
            }
            else
            {
                // The stored field is cast back to the ProgressTracker alias from the using
                // directives. An object of any other type in that field makes this cast throw
                // InvalidCastException.
                progressTracker = (ProgressTracker)drcData.progressTracker;
            }

            progressTracker.addLog(message);


            // All three checks run before the method returns, so every missing input is written to
            // errorTracker and the log, not just the first one found.
            bool stopProcessing = false;
            // The run fails here only when both selection lists are missing or empty. For example,
            // no employees and two locations passes this check and gives a report driven by
            // locations alone.
            if (ValneVo.NotNullOrEmpty(drcData.selEmpEntityWrapList) == false && ValneVo.NotNullOrEmpty(drcData.selLocList) == false)
            {
                stopProcessing = true;
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: Employee list and Location list are empty";
                // errorTracker is passed by ref so that addStr can assign the field itself, not
                // only add to an object already stored there. The same message also goes to the
                // log file in dark red.
                NORMETOErrorTracker.addStr(ref drcData.errorTracker, message, true);
                NORMETOLog.printToLog(message, Color.DarkRed);
            }

            // At least one input range is required. The splitting code below indexes
            // dateTimeStartEndList directly, with no further check for null or empty.
            if (ValneVo.NotNullOrEmpty(drcData.dateTimeStartEndList) == false)
            {
                stopProcessing = true;
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: Date Range list is empty";
                NORMETOErrorTracker.addStr(ref drcData.errorTracker, message, true);
                NORMETOLog.printToLog(message, Color.DarkRed);
            }

            // With no category selected, no section below would do anything, so an empty category
            // list is treated as an error instead of producing an empty report.
            if (ValneVo.NotNullOrEmpty(drcData.dataCategoryList) == false)
            {
                stopProcessing = true;
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: Data Category list is empty";
                NORMETOErrorTracker.addStr(ref drcData.errorTracker, message, true);
                NORMETOLog.printToLog(message, Color.DarkRed);
            }

            // The summary line is added after the specific errors, so errorTracker lists each
            // missing input and then one stopping message. Returning here leaves DataTable
            // untouched and leaves the two lists reset at the start as null.
            if (stopProcessing)
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref drcData.errorTracker, message, true);
                NORMETOLog.printToLog(message, Color.DarkRed);


                return;
            }


            message = NORMETOStackTrace.getTypeAndMethodStr(true) + "generating new date ranges based on chosen date split type";
            NORMETOLog.printToLog(message);            
            progressTracker.addLog(message);
            // Holds the report periods in start-time order. Each entry becomes one
            // DateRangeDefinition in the loop after the split.
            List<DateTimeStartEnd> newDateTimeStartEndList = null;
            // With None, the user's ranges are kept whole. Only the list returned by getNewList is
            // sorted and kept, not dateTimeStartEndList, so ranges entered with a March start
            // before a January start still come out with January first.
            if (drcData.dataDateSplitTimePeriod.Equals(TimePeriod.None))
            {
                newDateTimeStartEndList = ValneVo.getNewList(drcData.dateTimeStartEndList);
                ValneVo.Sort(ref newDateTimeStartEndList, DateTimeStartEnd.CompareStartTime());
            }
            else
            {
                // Each input range is split separately into periods of the chosen size. The pieces
                // are then merged into one list held in start-time order, so input ranges given
                // out of order still produce one ordered sequence of periods.
                for (int i = 0; i < drcData.dateTimeStartEndList.Count; i++)
                {
                    DateTimeStartEnd dateTimeStartEnd = drcData.dateTimeStartEndList[i];
                    List<DateTimeStartEnd> newDateTimeStartEndList_day = null;
                    // Only Day, Week, Month and Year are handled. Any other TimePeriod leaves
                    // newDateTimeStartEndList_day null for the merge call below.
                    if (drcData.dataDateSplitTimePeriod.Equals(TimePeriod.Day))
                    {
                        newDateTimeStartEndList_day = DateTimeHelpers.splitDateTimeStartEndByDay(dateTimeStartEnd.startTime, dateTimeStartEnd.endTime);
                    }
                    else if (drcData.dataDateSplitTimePeriod.Equals(TimePeriod.Week))
                    {
                        newDateTimeStartEndList_day = DateTimeHelpers.splitDateTimeStartEndByWeek(dateTimeStartEnd.startTime, dateTimeStartEnd.endTime);
                    }
                    else if (drcData.dataDateSplitTimePeriod.Equals(TimePeriod.Month))
                    {
                        newDateTimeStartEndList_day = DateTimeHelpers.splitDateTimeStartEndByMonth(dateTimeStartEnd.startTime, dateTimeStartEnd.endTime);
                    }
                    else if (drcData.dataDateSplitTimePeriod.Equals(TimePeriod.Year))
                    {
                        newDateTimeStartEndList_day = DateTimeHelpers.splitDateTimeStartEndByYear(dateTimeStartEnd.startTime, dateTimeStartEnd.endTime);
                    }
                    // newDateTimeStartEndList starts null, so this merge has to assign it through
                    // the ref parameter before the description loop reads its Count. The final
                    // argument false is the same for every split size.
                    ValneVo.InsertListIntoSortedList(ref newDateTimeStartEndList, newDateTimeStartEndList_day, DateTimeStartEnd.CompareStartTime(), false);
                }
            }

            message = NORMETOStackTrace.getTypeAndMethodStr(true) + "generating date range descriptions";
            NORMETOLog.printToLog(message);
            progressTracker.addLog(message);
            // One DateRangeDefinition is made per period, appended in the sorted order built
            // above. dateRangeDefinitionList therefore ends up in start-time order as well.
            for (int i = 0; i < newDateTimeStartEndList.Count; i++)
            {
                DateTimeStartEnd dateTimeStartEnd = newDateTimeStartEndList[i];
                DateRangeDefinition dateRangeDefn = new DateRangeDefinition(dateTimeStartEnd);
                // The label format follows the split size. None and Week show the start and end
                // dates, Day shows only the start, Month shows the month name and year, and Year
                // shows the four-digit year. startTime and endTime must both hold values, because
                // .Value on an empty nullable throws InvalidOperationException.
                if (drcData.dataDateSplitTimePeriod.Equals(TimePeriod.None))
                {
                    // In custom .NET formats the / character is replaced by the current culture's
                    // date separator. The same MM/dd/yyyy string can therefore print with dots or
                    // dashes on a machine set to another culture.
                    dateRangeDefn.description = dateTimeStartEnd.startTime.Value.ToString("MM/dd/yyyy") + " to " + dateTimeStartEnd.endTime.Value.ToString("MM/dd/yyyy");
                }
                else if (drcData.dataDateSplitTimePeriod.Equals(TimePeriod.Day))
                {
                    dateRangeDefn.description = dateTimeStartEnd.startTime.Value.ToString("MM/dd/yyyy");
                }
                else if (drcData.dataDateSplitTimePeriod.Equals(TimePeriod.Week))
                {
                    dateRangeDefn.description = dateTimeStartEnd.startTime.Value.ToString("MM/dd/yyyy") + " to " + dateTimeStartEnd.endTime.Value.ToString("MM/dd/yyyy");
                }
                else if (drcData.dataDateSplitTimePeriod.Equals(TimePeriod.Month))
                {
                    // MMMM prints the full month name in the current culture's language, so Month
                    // labels depend on the machine running the report.
                    dateRangeDefn.description = dateTimeStartEnd.startTime.Value.ToString("MMMM yyyy");
                }
                else if (drcData.dataDateSplitTimePeriod.Equals(TimePeriod.Year))
                {
                    dateRangeDefn.description = dateTimeStartEnd.startTime.Value.ToString("yyyy");
                }

                // Added by ref to the field reset at the start, so after a full run the list holds
                // only this run's periods.
                ValneVo.Add(ref drcData.dateRangeDefinitionList, dateRangeDefn);
            }


            // Employee and group containers are built only when employees were selected. With
            // locations alone, this list stays null and every employee loop below is skipped by
            // its NotNullOrEmpty guard.
            if (ValneVo.NotNullOrEmpty(drcData.selEmpEntityWrapList))
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "generating doctor and group data containers";
                NORMETOLog.printToLog(message);
                progressTracker.addLog(message);
                for (int i = 0; i < drcData.selEmpEntityWrapList.Count; i++)
                {
                    EmployeeEntityWrapper empEntityWrap = drcData.selEmpEntityWrapList[i];
                    EmployeeEntityDataWrapper empEntityDataWrap = null;
                    // Each selected entity carries either a single emp or an empGroup, chosen by
                    // entityType, and both forms keep the selected loc. A loc whose locid is -1
                    // makes every later lookup for this container ignore location.
                    if (empEntityWrap.entityType.Equals(EmployeeEntityWrapper.EmployeeEntityType.Employee))
                    {
                        empEntityDataWrap = new EmployeeEntityDataWrapper(empEntityWrap.emp, empEntityWrap.loc);
                    }
                    else if (empEntityWrap.entityType.Equals(EmployeeEntityWrapper.EmployeeEntityType.EmployeeGroup))
                    {
                        empEntityDataWrap = new EmployeeEntityDataWrapper(empEntityWrap.empGroup, empEntityWrap.loc);
                    }

                    // Inserted with the comparer named for entity type, empid, group name and
                    // locid. The same doctor chosen for two locations therefore gives two separate
                    // containers.
                    ValneVo.InsertIntoSortedList(ref drcData.empDataWrap_empidSorted_list, empEntityDataWrap, EmployeeEntityDataWrapper.CompareEntityTypeAndEmpidAndGroupNameAndLocid());
                }
            }

            // Each selected location gets its own container, inserted in locid order. Every
            // location loop below walks this list.
            if (ValneVo.NotNullOrEmpty(drcData.selLocList))
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "generating location data containers";
                NORMETOLog.printToLog(message);
                progressTracker.addLog(message);
                for (int i = 0; i < drcData.selLocList.Count; i++)
                {
                    LocationDataWrapper locDataWrap = new LocationDataWrapper(drcData.selLocList[i]);
                    ValneVo.InsertIntoSortedList(ref drcData.locDataWrap_locidSorted_list, locDataWrap, LocationDataWrapper.CompareLocid());
                }
            }



            // Shared template list. Each section inserts one ResultDataWrapper for each selected
            // category it serves, and the same list object is passed to every stats helper
            // afterwards. It starts null and is created by the first InsertIntoSortedList through
            // its ref parameter, so helpers in later sections also see the templates added by
            // earlier ones.
            List<ResultDataWrapper> resultDataWrap_dataCategoryAndDataNameSorted_list = null;
            // Any one of these twelve categories is enough to run the invoice pass. Inside the
            // pass, templates are added only for the categories that were actually selected.
            if (drcData.dataCategoryList.Contains(DataField.Financial_TotalBilledOutPerBillingCategory) ||
                drcData.dataCategoryList.Contains(DataField.Financial_TotalRevenuePerBillingCategory) ||
                drcData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnInvoiceDate) ||
                drcData.dataCategoryList.Contains(DataField.Financial_AverageRevenuePerPatient) ||
                drcData.dataCategoryList.Contains(DataField.Financial_NumberOfPatientsInAccountsReceivable) ||
                drcData.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable) ||
                drcData.dataCategoryList.Contains(DataField.Financial_TotalForPatientsInAccountsReceivable) ||
                drcData.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable) ||
                drcData.dataCategoryList.Contains(DataField.Records_TopDiagCodesUsedInvoice) ||
                drcData.dataCategoryList.Contains(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut) ||
                drcData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex) ||
                drcData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating invoice, transaction and payment related stats";
                NORMETOLog.printToLog(message);
                progressTracker.addLog(message);

                if (drcData.dataCategoryList.Contains(DataField.Financial_TotalBilledOutPerBillingCategory))
                {
                    // Graph templates start with a null value, so their category list has to be
                    // supplied later. Value templates further down start at a typed zero instead.
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Financial_TotalBilledOutPerBillingCategory, null, null, ResultDataWrapper.DataType.Graph, ResultDataWrapper.ValueType.Money, null);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Financial_TotalRevenuePerBillingCategory))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Financial_TotalRevenuePerBillingCategory, null, null, ResultDataWrapper.DataType.Graph, ResultDataWrapper.ValueType.Money, null);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnInvoiceDate))
                {
                    // This revenue is tied to the invoice date, so it belongs to the invoice pass.
                    // Its payment-date counterpart has a pass of its own further down.
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Financial_RevenueFromInsurances_BasedOnInvoiceDate, null, null, ResultDataWrapper.DataType.Graph, ResultDataWrapper.ValueType.Money, null);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Financial_AverageRevenuePerPatient))
                {
                    // (Object)0.0 boxes a double and is used for Money values, while (Object)0
                    // boxes an int and is used for Number values. Any code reading these values
                    // back must unbox to that exact type, or it throws InvalidCastException.
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Financial_AverageRevenuePerPatient, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Money, (Object)0.0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Financial_NumberOfPatientsInAccountsReceivable))
                {
                    // The patient and insurance counts for accounts receivable start at boxed int
                    // zero, matching their Number value type.
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Financial_NumberOfPatientsInAccountsReceivable, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Number, (Object)0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Financial_NumberOfInsurancesInAccountsReceivable, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Number, (Object)0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Financial_TotalForPatientsInAccountsReceivable))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Financial_TotalForPatientsInAccountsReceivable, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Money, (Object)0.0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                // Unlike the patient total just above, which is a Value starting at 0.0, the
                // insurance total is a Graph with no starting value.
                if (drcData.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Financial_TotalForInsurancesInAccountsReceivable, null, null, ResultDataWrapper.DataType.Graph, ResultDataWrapper.ValueType.Money, null);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Records_TopDiagCodesUsedInvoice))
                {
                    // Although it is a records category, its template sits in the invoice pass
                    // because it is computed from invoices. Its graph counts are plain numbers,
                    // not money.
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Records_TopDiagCodesUsedInvoice, null, null, ResultDataWrapper.DataType.Graph, ResultDataWrapper.ValueType.Number, null);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut))
                {
                    // This crossover category gets two templates, told apart by data name:
                    // TotalBilledOut here and NumOfAppts in the appointment pass. Because the list
                    // is ordered by category and then name, both can sit in it side by side.
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut, "TotalBilledOut", "Total Billed Out", ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Money, (Object)0.0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Crossover_AverageRevenuePerPatientBySex, null, null, ResultDataWrapper.DataType.Graph, ResultDataWrapper.ValueType.Money, null);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Crossover_AverageRevenuePerPatientByRace, null, null, ResultDataWrapper.DataType.Graph, ResultDataWrapper.ValueType.Money, null);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }


                // One probe object is reused for every lookup in this pass. Its empid and locid
                // are overwritten before each search, and only the fields read by the comparer in
                // use affect the result.
                InvoiceDataWrapper invDataWrap = new InvoiceDataWrapper();
                if (ValneVo.NotNullOrEmpty(drcData.empDataWrap_empidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.empDataWrap_empidSorted_list.Count; i++)
                    {
                        EmployeeEntityDataWrapper empEntityDataWrap = drcData.empDataWrap_empidSorted_list[i];
                        // For a single employee, locid -1 searches the empid-sorted invoice list
                        // by empid alone, so invoices from every location match. Any other locid
                        // searches the empid-and-locid list using both keys. For example, empid 12
                        // at locid -1 matches all of that employee's invoices, while empid 12 at
                        // locid 3 matches only those from location 3.
                        if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.Employee))
                        {
                            invDataWrap.locid = empEntityDataWrap.loc.locid;
                            invDataWrap.empid = empEntityDataWrap.emp.empid;

                            List<InvoiceDataWrapper> invDataWrapFound_list = null;
                            if (empEntityDataWrap.loc.locid == -1)
                            {
                                invDataWrapFound_list = ValneVo.SearchList_GetAllMatching<InvoiceDataWrapper>(invDataWrap, drcData.ReportData.invDataWrap_empidAndStartDateTimeAndIdSorted_list, DataWrapper.CompareEmpid());
                            }
                            else
                            {
                                invDataWrapFound_list = ValneVo.SearchList_GetAllMatching<InvoiceDataWrapper>(invDataWrap, drcData.ReportData.invDataWrap_empidAndLocidAndStartDateTimeAndIdSorted_list, DataWrapper.CompareEmpidAndLocid());
                            }

                            // The helper is called once per container with whatever the search
                            // returned, including when no invoice matched.
                            generateReportData_addCategoryStats_invoice(drcData, empEntityDataWrap, invDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                        else if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.EmployeeGroup))
                        {
                            // For a group, the list starts null and collects each member's matches
                            // through the ref merge. The helper is then called once for the whole
                            // group with one combined list.
                            List<InvoiceDataWrapper> invDataWrapFound_list = null;
                            // The group's location is set once for all members; only empid changes
                            // inside the member loop.
                            invDataWrap.locid = empEntityDataWrap.loc.locid;

                            foreach (int empid in empEntityDataWrap.empGroup.ids)
                            {
                                invDataWrap.empid = empid;

                                List<InvoiceDataWrapper> invDataWrapFound_list_individualEmp = null;
                                if (empEntityDataWrap.loc.locid == -1)
                                {
                                    invDataWrapFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<InvoiceDataWrapper>(invDataWrap, drcData.ReportData.invDataWrap_empidAndStartDateTimeAndIdSorted_list, DataWrapper.CompareEmpid());
                                }
                                else
                                {
                                    invDataWrapFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<InvoiceDataWrapper>(invDataWrap, drcData.ReportData.invDataWrap_empidAndLocidAndStartDateTimeAndIdSorted_list, DataWrapper.CompareEmpidAndLocid());
                                }

                                // Merging with CompareStartDateTime interleaves the members'
                                // invoices by time rather than appending them member by member.
                                // For example, member A's invoices at 9:00 and 11:00 and member
                                // B's at 10:00 end up as 9:00, 10:00, 11:00.
                                ValneVo.InsertListIntoSortedList(ref invDataWrapFound_list, invDataWrapFound_list_individualEmp, DataWrapper.CompareStartDateTime());
                            }

                            generateReportData_addCategoryStats_invoice(drcData, empEntityDataWrap, invDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                    }
                }

                if (ValneVo.NotNullOrEmpty(drcData.locDataWrap_locidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.locDataWrap_locidSorted_list.Count; i++)
                    {
                        LocationDataWrapper locDataWrap = drcData.locDataWrap_locidSorted_list[i];

                        List<InvoiceDataWrapper> invDataWrapFound_list = null;
                        // For a location container, locid -1 passes the whole invoice list sorted
                        // by start time and id, so the helper sees every invoice. Any other locid
                        // searches the locid-sorted list.
                        if (locDataWrap.loc.locid == -1)
                        {
                            // No search is made in this case. The variable points at the
                            // ReportData list object itself, not at a filtered copy.
                            invDataWrapFound_list = drcData.ReportData.invDataWrap_startDateTimeAndIdSorted_list;
                        }
                        else
                        {
                            // Only locid is set on the probe for this search. empid keeps whatever
                            // value the employee loop last wrote, and the search uses
                            // CompareLocid.
                            invDataWrap.locid = locDataWrap.loc.locid;
                            invDataWrapFound_list = ValneVo.SearchList_GetAllMatching<InvoiceDataWrapper>(invDataWrap, drcData.ReportData.invDataWrap_locidAndStartDateTimeAndIdSorted_list, DataWrapper.CompareLocid());
                        }

                        generateReportData_addCategoryStats_invoice(drcData, locDataWrap, invDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                    }
                }
            }

            // Payment-date revenue is the only category built from the transaction-and-payment
            // lists. It runs as its own pass after the invoice pass and uses
            // generateReportData_addCategoryStats_transPay.
            if (drcData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnPaymentDate))
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating payment related stats";
                NORMETOLog.printToLog(message);
                progressTracker.addLog(message);



                if (drcData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnPaymentDate))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Financial_RevenueFromInsurances_BasedOnPaymentDate, null, null, ResultDataWrapper.DataType.Graph, ResultDataWrapper.ValueType.Money, null);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }



                // This pass follows the same lookup pattern as the invoice pass. Here the probe is
                // a TransPayDataWrapper, and the lists it searches also carry invoice id in their
                // sort keys.
                TransPayDataWrapper transPayDataWrap = new TransPayDataWrapper();
                if (ValneVo.NotNullOrEmpty(drcData.empDataWrap_empidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.empDataWrap_empidSorted_list.Count; i++)
                    {
                        EmployeeEntityDataWrapper empEntityDataWrap = drcData.empDataWrap_empidSorted_list[i];
                        if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.Employee))
                        {
                            transPayDataWrap.locid = empEntityDataWrap.loc.locid;
                            transPayDataWrap.empid = empEntityDataWrap.emp.empid;

                            List<TransPayDataWrapper> transPayDataWrapFound_list = null;
                            // locid -1 again means no location filter: the search uses
                            // CompareEmpid against the list sorted by empid first.
                            if (empEntityDataWrap.loc.locid == -1)
                            {
                                transPayDataWrapFound_list = ValneVo.SearchList_GetAllMatching<TransPayDataWrapper>(transPayDataWrap, drcData.ReportData.transPayDataWrap_empidAndStartDateTimeAndInvoiceIdAndIdSorted_list, DataWrapper.CompareEmpid());
                            }
                            else
                            {
                                transPayDataWrapFound_list = ValneVo.SearchList_GetAllMatching<TransPayDataWrapper>(transPayDataWrap, drcData.ReportData.transPayDataWrap_empidAndLocidAndStartDateTimeAndInvoiceIdAndIdSorted_list, DataWrapper.CompareEmpidAndLocid());
                            }

                            generateReportData_addCategoryStats_transPay(drcData, empEntityDataWrap, transPayDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                        else if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.EmployeeGroup))
                        {
                            // Each member's transaction and payment matches are merged by start
                            // date and time into one list, followed by a single helper call for
                            // the whole group.
                            List<TransPayDataWrapper> transPayDataWrapFound_list = null;
                            transPayDataWrap.locid = empEntityDataWrap.loc.locid;

                            foreach (int empid in empEntityDataWrap.empGroup.ids)
                            {
                                transPayDataWrap.empid = empid;

                                List<TransPayDataWrapper> transPayDataWrapFound_list_individualEmp = null;
                                if (empEntityDataWrap.loc.locid == -1)
                                {
                                    transPayDataWrapFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<TransPayDataWrapper>(transPayDataWrap, drcData.ReportData.transPayDataWrap_empidAndStartDateTimeAndInvoiceIdAndIdSorted_list, DataWrapper.CompareEmpid());
                                }
                                else
                                {
                                    transPayDataWrapFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<TransPayDataWrapper>(transPayDataWrap, drcData.ReportData.transPayDataWrap_empidAndLocidAndStartDateTimeAndInvoiceIdAndIdSorted_list, DataWrapper.CompareEmpidAndLocid());
                                }

                                ValneVo.InsertListIntoSortedList(ref transPayDataWrapFound_list, transPayDataWrapFound_list_individualEmp, DataWrapper.CompareStartDateTime());
                            }

                            generateReportData_addCategoryStats_transPay(drcData, empEntityDataWrap, transPayDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                    }
                }

                if (ValneVo.NotNullOrEmpty(drcData.locDataWrap_locidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.locDataWrap_locidSorted_list.Count; i++)
                    {
                        LocationDataWrapper locDataWrap = drcData.locDataWrap_locidSorted_list[i];

                        List<TransPayDataWrapper> transPayDataWrapFound_list = null;
                        if (locDataWrap.loc.locid == -1)
                        {
                            // The All-locations container receives the complete
                            // transaction-and-payment list sorted by start time, invoice id and
                            // id, with no search made.
                            transPayDataWrapFound_list = drcData.ReportData.transPayDataWrap_startDateTimeAndInvoiceIdAndIdSorted_list;
                        }
                        else
                        {
                            transPayDataWrap.locid = locDataWrap.loc.locid;
                            transPayDataWrapFound_list = ValneVo.SearchList_GetAllMatching<TransPayDataWrapper>(transPayDataWrap, drcData.ReportData.transPayDataWrap_locidAndStartDateTimeAndInvoiceIdAndIdSorted_list, DataWrapper.CompareLocid());
                        }

                        generateReportData_addCategoryStats_transPay(drcData, locDataWrap, transPayDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                    }
                }
            }

            // Frame orders feed one Value category, counted as a Number that starts at boxed int
            // zero.
            if (drcData.dataCategoryList.Contains(DataField.Financial_TotalFramesSold))
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating frame order related stats";
                NORMETOLog.printToLog(message);
                progressTracker.addLog(message);



                if (drcData.dataCategoryList.Contains(DataField.Financial_TotalFramesSold))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Financial_TotalFramesSold, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Number, (Object)0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }



                FramePageDataWrapper framePageDataWrap = new FramePageDataWrapper();
                if (ValneVo.NotNullOrEmpty(drcData.empDataWrap_empidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.empDataWrap_empidSorted_list.Count; i++)
                    {
                        EmployeeEntityDataWrapper empEntityDataWrap = drcData.empDataWrap_empidSorted_list[i];
                        if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.Employee))
                        {
                            framePageDataWrap.locid = empEntityDataWrap.loc.locid;
                            framePageDataWrap.empid = empEntityDataWrap.emp.empid;

                            List<FramePageDataWrapper> framePageDataWrapFound_list = null;
                            // Employee lookups against the frame-page lists follow the invoice
                            // pattern: empid alone for locid -1, and empid plus locid otherwise.
                            if (empEntityDataWrap.loc.locid == -1)
                            {
                                framePageDataWrapFound_list = ValneVo.SearchList_GetAllMatching<FramePageDataWrapper>(framePageDataWrap, drcData.ReportData.framePageDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                            }
                            else
                            {
                                framePageDataWrapFound_list = ValneVo.SearchList_GetAllMatching<FramePageDataWrapper>(framePageDataWrap, drcData.ReportData.framePageDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                            }

                            generateReportData_addCategoryStats_framePageData(drcData, empEntityDataWrap, framePageDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                        else if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.EmployeeGroup))
                        {
                            // For a group, each member's frame-page matches are merged by start
                            // date and time before
                            // generateReportData_addCategoryStats_framePageData is called once for
                            // the group.
                            List<FramePageDataWrapper> framePageDataWrapFound_list = null;
                            framePageDataWrap.locid = empEntityDataWrap.loc.locid;

                            foreach (int empid in empEntityDataWrap.empGroup.ids)
                            {
                                framePageDataWrap.empid = empid;

                                List<FramePageDataWrapper> framePageDataWrapFound_list_individualEmp = null;
                                if (empEntityDataWrap.loc.locid == -1)
                                {
                                    framePageDataWrapFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<FramePageDataWrapper>(framePageDataWrap, drcData.ReportData.framePageDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                                }
                                else
                                {
                                    framePageDataWrapFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<FramePageDataWrapper>(framePageDataWrap, drcData.ReportData.framePageDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                                }

                                ValneVo.InsertListIntoSortedList(ref framePageDataWrapFound_list, framePageDataWrapFound_list_individualEmp, DataWrapper.CompareStartDateTime());
                            }

                            generateReportData_addCategoryStats_framePageData(drcData, empEntityDataWrap, framePageDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                    }
                }

                if (ValneVo.NotNullOrEmpty(drcData.locDataWrap_locidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.locDataWrap_locidSorted_list.Count; i++)
                    {
                        LocationDataWrapper locDataWrap = drcData.locDataWrap_locidSorted_list[i];

                        List<FramePageDataWrapper> framePageDataWrapFound_list = null;
                        if (locDataWrap.loc.locid == -1)
                        {
                            // For locid -1 the whole frame-page list sorted by start time is
                            // passed on, with no search made.
                            framePageDataWrapFound_list = drcData.ReportData.framePageDataWrap_startDateTimeSorted_list;
                        }
                        else
                        {
                            framePageDataWrap.locid = locDataWrap.loc.locid;
                            framePageDataWrapFound_list = ValneVo.SearchList_GetAllMatching<FramePageDataWrapper>(framePageDataWrap, drcData.ReportData.framePageDataWrap_locidAndStartDateTimeSorted_list, DataWrapper.CompareLocid());
                        }

                        generateReportData_addCategoryStats_framePageData(drcData, locDataWrap, framePageDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                    }
                }
            }

            // Contact lens orders have their own pass with the same structure as the frame pass.
            // It uses ContactOrderDataWrapper probes and the contOrderDataWrap lists.
            if (drcData.dataCategoryList.Contains(DataField.Financial_TotalContactLensSold))
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating contact lens order related stats";
                NORMETOLog.printToLog(message);
                progressTracker.addLog(message);



                if (drcData.dataCategoryList.Contains(DataField.Financial_TotalContactLensSold))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Financial_TotalContactLensSold, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Number, (Object)0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }



                ContactOrderDataWrapper contDataWrap = new ContactOrderDataWrapper();
                if (ValneVo.NotNullOrEmpty(drcData.empDataWrap_empidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.empDataWrap_empidSorted_list.Count; i++)
                    {
                        EmployeeEntityDataWrapper empEntityDataWrap = drcData.empDataWrap_empidSorted_list[i];
                        if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.Employee))
                        {
                            contDataWrap.locid = empEntityDataWrap.loc.locid;
                            contDataWrap.empid = empEntityDataWrap.emp.empid;

                            List<ContactOrderDataWrapper> contDataWrapFound_list = null;
                            // A single employee's contact orders come from the empid list when
                            // locid is -1, and from the empid-and-locid list otherwise.
                            if (empEntityDataWrap.loc.locid == -1)
                            {
                                contDataWrapFound_list = ValneVo.SearchList_GetAllMatching<ContactOrderDataWrapper>(contDataWrap, drcData.ReportData.contOrderDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                            }
                            else
                            {
                                contDataWrapFound_list = ValneVo.SearchList_GetAllMatching<ContactOrderDataWrapper>(contDataWrap, drcData.ReportData.contOrderDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                            }

                            generateReportData_addCategoryStats_contactOrderData(drcData, empEntityDataWrap, contDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                        else if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.EmployeeGroup))
                        {
                            List<ContactOrderDataWrapper> contDataWrapFound_list = null;
                            contDataWrap.locid = empEntityDataWrap.loc.locid;

                            foreach (int empid in empEntityDataWrap.empGroup.ids)
                            {
                                contDataWrap.empid = empid;

                                List<ContactOrderDataWrapper> contDataWrapFound_list_individualEmp = null;
                                if (empEntityDataWrap.loc.locid == -1)
                                {
                                    contDataWrapFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<ContactOrderDataWrapper>(contDataWrap, drcData.ReportData.contOrderDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                                }
                                else
                                {
                                    contDataWrapFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<ContactOrderDataWrapper>(contDataWrap, drcData.ReportData.contOrderDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                                }

                                // Members' contact orders are merged into one list ordered by
                                // start date and time, so the group is counted from a single
                                // combined list.
                                ValneVo.InsertListIntoSortedList(ref contDataWrapFound_list, contDataWrapFound_list_individualEmp, DataWrapper.CompareStartDateTime());
                            }

                            generateReportData_addCategoryStats_contactOrderData(drcData, empEntityDataWrap, contDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                    }
                }

                if (ValneVo.NotNullOrEmpty(drcData.locDataWrap_locidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.locDataWrap_locidSorted_list.Count; i++)
                    {
                        LocationDataWrapper locDataWrap = drcData.locDataWrap_locidSorted_list[i];

                        List<ContactOrderDataWrapper> contDataWrapFound_list = null;
                        if (locDataWrap.loc.locid == -1)
                        {
                            // The All-locations container gets the full contact-order list sorted
                            // by start time.
                            contDataWrapFound_list = drcData.ReportData.contOrderDataWrap_startDateTimeSorted_list;
                        }
                        else
                        {
                            contDataWrap.locid = locDataWrap.loc.locid;
                            contDataWrapFound_list = ValneVo.SearchList_GetAllMatching<ContactOrderDataWrapper>(contDataWrap, drcData.ReportData.contOrderDataWrap_locidAndStartDateTimeSorted_list, DataWrapper.CompareLocid());
                        }

                        generateReportData_addCategoryStats_contactOrderData(drcData, locDataWrap, contDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                    }
                }
            }

            // The race and age-range graphs need category lists built from values that actually
            // occur. This pass therefore first gathers the distinct races and ages from the
            // medical-record lists of every selected container, before any counting is done.
            if (drcData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByRace) ||
                drcData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByAgeRange))
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "finding unique demographics values";
                NORMETOLog.printToLog(message);
                progressTracker.addLog(message);



                PatientDataWrapper patientSearchParamsObj = new PatientDataWrapper();
                MedcompDataWrapper medCompSearchParamsObj = new MedcompDataWrapper();

                // Both lists start null and build up through ref across every call of
                // generateReportData_addUniqueValues_medcomp. The result is the union over all
                // employees, groups and locations, not one set per container.
                List<SelectableItem> raceListUnique = null;
                List<int> patientAgeInt_List_unique = null;

                if (drcData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByRace) ||
                    drcData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByAgeRange))
                {
                    // The employee loop runs only when the empid-and-start-time medical record
                    // list has entries. Containers with a real locid still search the
                    // empid-and-locid list inside the loop.
                    if (ValneVo.NotNullOrEmpty(drcData.empDataWrap_empidSorted_list) &&
                        ValneVo.NotNullOrEmpty(drcData.ReportData.medcompDataWrap_empidAndStartDateTimeSorted_list))
                    {
                        for (int i = 0; i < drcData.empDataWrap_empidSorted_list.Count; i++)
                        {
                            EmployeeEntityDataWrapper empEntityDataWrap = drcData.empDataWrap_empidSorted_list[i];
                            if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.Employee))
                            {
                                medCompSearchParamsObj.locid = empEntityDataWrap.loc.locid;
                                medCompSearchParamsObj.empid = empEntityDataWrap.emp.empid;

                                List<MedcompDataWrapper> medCompFound_list = null;
                                if (empEntityDataWrap.loc.locid == -1)
                                {
                                    medCompFound_list = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                                }
                                else
                                {
                                    medCompFound_list = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                                }

                                // Unlike the stats helpers, this call does not receive the
                                // container. It only adds to the two shared lists of distinct
                                // values.
                                generateReportData_addUniqueValues_medcomp(drcData, medCompFound_list, ref raceListUnique, ref patientAgeInt_List_unique);
                            }
                            else if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.EmployeeGroup))
                            {
                                List<MedcompDataWrapper> medCompFound_list = null;
                                medCompSearchParamsObj.locid = empEntityDataWrap.loc.locid;

                                foreach (int empid in empEntityDataWrap.empGroup.ids)
                                {
                                    medCompSearchParamsObj.empid = empid;

                                    List<MedcompDataWrapper> medCompFound_list_individualEmp = null;
                                    if (empEntityDataWrap.loc.locid == -1)
                                    {
                                        medCompFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                                    }
                                    else
                                    {
                                        medCompFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                                    }

                                    // Group members' records are merged by start time, and the
                                    // distinct values are then collected once from the combined
                                    // list.
                                    ValneVo.InsertListIntoSortedList(ref medCompFound_list, medCompFound_list_individualEmp, DataWrapper.CompareStartDateTime());
                                }

                                generateReportData_addUniqueValues_medcomp(drcData, medCompFound_list, ref raceListUnique, ref patientAgeInt_List_unique);
                            }
                        }
                    }

                    // Location lookups run only when the locid-sorted medical record list has
                    // entries; locid -1 still uses the start-time list.
                    if (ValneVo.NotNullOrEmpty(drcData.locDataWrap_locidSorted_list) &&
                        ValneVo.NotNullOrEmpty(drcData.ReportData.medcompDataWrap_locidAndStartDateTimeSorted_list))
                    {
                        for (int i = 0; i < drcData.locDataWrap_locidSorted_list.Count; i++)
                        {
                            LocationDataWrapper locDataWrap = drcData.locDataWrap_locidSorted_list[i];

                            List<MedcompDataWrapper> medCompFound_list = null;
                            if (locDataWrap.loc.locid == -1)
                            {
                                // The All-locations container reads distinct values from every
                                // medical record, with no search made.
                                medCompFound_list = drcData.ReportData.medcompDataWrap_startDateTimeSorted_list;
                            }
                            else
                            {
                                medCompSearchParamsObj.locid = locDataWrap.loc.locid;
                                medCompFound_list = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_locidAndStartDateTimeSorted_list, DataWrapper.CompareLocid());
                            }

                            generateReportData_addUniqueValues_medcomp(drcData, medCompFound_list, ref raceListUnique, ref patientAgeInt_List_unique);
                        }
                    }
                }



                if (drcData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByRace))
                {                    
                    // Each distinct race becomes one category holding its display text and code,
                    // kept in code order. When no races were found, the graph template gets a null
                    // category list.
                    List<CategoryData> raceValue_List = null;
                    if (ValneVo.NotNullOrEmpty(raceListUnique))
                    {
                        for (int i = 0; i < raceListUnique.Count; i++)
                        {
                            CategoryData cd = new CategoryData(raceListUnique[i].Text, raceListUnique[i].Code);
                            ValneVo.InsertIntoSortedList(ref raceValue_List, cd, CategoryData.CompareCode());
                        }
                    }

                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Demographics_NumberOfPatientsByRace, null, null, ResultDataWrapper.DataType.Graph, ResultDataWrapper.ValueType.Number, raceValue_List);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByAgeRange))
                {                    
                    // The fixed age buckets are built only if at least one age was collected;
                    // otherwise the template gets null. Each bucket is then kept only if some
                    // collected age falls inside it.
                    List<CategoryData> patientAgeInt_List = null;
                    if (ValneVo.NotNullOrEmpty(patientAgeInt_List_unique))
                    {
                        // Buckets are inclusive at both ends and cover every whole age from 0
                        // upward without gaps. The width changes from five years to ten at 31.
                        ValneVo.Add(ref patientAgeInt_List, new CategoryData("0 to 5", 0, 5));
                        ValneVo.Add(ref patientAgeInt_List, new CategoryData("6 to 10", 6, 10));
                        ValneVo.Add(ref patientAgeInt_List, new CategoryData("11 to 15", 11, 15));
                        ValneVo.Add(ref patientAgeInt_List, new CategoryData("16 to 20", 16, 20));
                        ValneVo.Add(ref patientAgeInt_List, new CategoryData("21 to 25", 21, 25));
                        ValneVo.Add(ref patientAgeInt_List, new CategoryData("26 to 30", 26, 30));
                        ValneVo.Add(ref patientAgeInt_List, new CategoryData("31 to 40", 31, 40));
                        ValneVo.Add(ref patientAgeInt_List, new CategoryData("41 to 50", 41, 50));
                        ValneVo.Add(ref patientAgeInt_List, new CategoryData("51 to 60", 51, 60));
                        // The null end makes 61+ open-ended. Comparing patientAgeInt >
                        // cd.endRangeInt against a null int? gives false, so no age is ever too
                        // high for this bucket.
                        ValneVo.Add(ref patientAgeInt_List, new CategoryData("61+", 61, null));

                        // The buckets are walked from last to first so that RemoveAt(i) only
                        // shifts entries that have already been checked.
                        for (int i = patientAgeInt_List.Count - 1; i >= 0; i--)
                        {
                            CategoryData cd = patientAgeInt_List[i];
                            int? patientFoundIndex = null;
                            // Look up the bucket's lower bound in the unique age list. The search
                            // expects that list to be sorted by NORMETOInt.CompareNormal. A null
                            // index drops the bucket outright.
                            ValneVo.SearchList_GetFirstMatching<int>(cd.startRangeInt.Value, patientAgeInt_List_unique, NORMETOInt.CompareNormal(), false, out patientFoundIndex, -1, drcData.threadWrap);
                            // A bucket for which the search gives no index is dropped without any
                            // scan.
                            if (patientFoundIndex.HasValue == false)
                            {
                                ValneVo.RemoveAt(patientAgeInt_List, i);
                            }
                            else
                            {
                                // An index at or past the end is pulled back to the last age, so
                                // both scans below start on an existing element.
                                if (patientFoundIndex.Value >= patientAgeInt_List_unique.Count)
                                {
                                    patientFoundIndex = patientAgeInt_List_unique.Count - 1;
                                }

                                bool anyPatientFound = false;
                                // The first scan moves down from the found index and stops at the
                                // first age outside the bucket. For example, with ages [4, 8, 33,
                                // 35], bucket 31 to 40 and index 2: 33 is inside, so it counts,
                                // and 8 at index 1 is below 31, so the scan stops with a hit.
                                for (int j = patientFoundIndex.Value; j >= 0; j--)
                                {
                                    int patientAgeInt = patientAgeInt_List_unique[j];
                                    if (patientAgeInt < cd.startRangeInt || patientAgeInt > cd.endRangeInt)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        anyPatientFound = true;
                                    }
                                }

                                // If nothing matched going down, the scan goes up from the next
                                // index, which covers an index that landed just below the bucket.
                                // For example, with ages [4, 8, 33], bucket 6 to 10 and index 0: 4
                                // stops the first scan, then 8 at index 1 counts as a hit.
                                if (anyPatientFound == false)
                                {
                                    for (int j = patientFoundIndex.Value + 1; j < patientAgeInt_List_unique.Count; j++)
                                    {
                                        int patientAgeInt = patientAgeInt_List_unique[j];
                                        if (patientAgeInt < cd.startRangeInt || patientAgeInt > cd.endRangeInt)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            anyPatientFound = true;
                                        }
                                    }
                                }

                                // Both scans stop at the first age outside the bucket. A bucket is
                                // therefore kept only if an age inside it sits at or next to the
                                // found index in the sorted list.
                                if (anyPatientFound == false)
                                {
                                    ValneVo.RemoveAt(patientAgeInt_List, i);
                                }
                            }
                        }
                    }
                    // The surviving buckets stay in ascending age order, because they were added
                    // in that order and only removals followed.
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Demographics_NumberOfPatientsByAgeRange, null, null, ResultDataWrapper.DataType.Graph, ResultDataWrapper.ValueType.Number, patientAgeInt_List);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }
            }

            // The sex graph always offers the same three categories, with codes F, M and U,
            // whether or not those values occur. This template is filed under the demographics
            // category even when only the crossover-by-sex category was chosen; the crossover
            // template itself was added in the invoice pass.
            if (drcData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsBySex) ||
                drcData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex))
            {
                List<CategoryData> sexFoundList = null;
                ValneVo.Add(ref sexFoundList, new CategoryData("Female", "F"));
                ValneVo.Add(ref sexFoundList, new CategoryData("Male", "M"));
                ValneVo.Add(ref sexFoundList, new CategoryData("Unknown", "U"));

                ResultDataWrapper rdw = new ResultDataWrapper(DataField.Demographics_NumberOfPatientsBySex, null, null, ResultDataWrapper.DataType.Graph, ResultDataWrapper.ValueType.Number, sexFoundList);
                ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());                
            }

            // This counting pass for the demographic graphs runs for sex, age range or race. It
            // does not run for crossover-by-sex alone, which gets only the template from the block
            // above.
            if (drcData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsBySex) ||
                drcData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByAgeRange) ||
                drcData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByRace))
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating demographics related stats";
                NORMETOLog.printToLog(message);
                progressTracker.addLog(message);               

                

                // A fresh probe for this pass, so locid and empid values left by the
                // distinct-value pass do not carry over.
                MedcompDataWrapper medCompSearchParamsObj = new MedcompDataWrapper();
                if (ValneVo.NotNullOrEmpty(drcData.empDataWrap_empidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.empDataWrap_empidSorted_list.Count; i++)
                    {
                        EmployeeEntityDataWrapper empEntityDataWrap = drcData.empDataWrap_empidSorted_list[i];
                        if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.Employee))
                        {
                            medCompSearchParamsObj.locid = empEntityDataWrap.loc.locid;
                            medCompSearchParamsObj.empid = empEntityDataWrap.emp.empid;

                            List<MedcompDataWrapper> medCompFound_list = null;
                            if (empEntityDataWrap.loc.locid == -1)
                            {
                                medCompFound_list = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                            }
                            else
                            {
                                medCompFound_list = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                            }

                            // generateReportData_addCategoryStats_patientAndMedcomp receives the
                            // container together with its medical records, against the templates
                            // built above for race, age range and sex.
                            generateReportData_addCategoryStats_patientAndMedcomp(drcData, empEntityDataWrap, medCompFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                        else if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.EmployeeGroup))
                        {
                            List<MedcompDataWrapper> medCompFound_list = null;
                            medCompSearchParamsObj.locid = empEntityDataWrap.loc.locid;

                            foreach (int empid in empEntityDataWrap.empGroup.ids)
                            {
                                medCompSearchParamsObj.empid = empid;

                                List<MedcompDataWrapper> medCompFound_list_individualEmp = null;
                                if (empEntityDataWrap.loc.locid == -1)
                                {
                                    medCompFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                                }
                                else
                                {
                                    medCompFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                                }

                                // Each member's medical records are merged by start date and time,
                                // so one group gets one combined list for the demographic counts.
                                ValneVo.InsertListIntoSortedList(ref medCompFound_list, medCompFound_list_individualEmp, DataWrapper.CompareStartDateTime());
                            }

                            generateReportData_addCategoryStats_patientAndMedcomp(drcData, empEntityDataWrap, medCompFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                    }
                }

                if (ValneVo.NotNullOrEmpty(drcData.locDataWrap_locidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.locDataWrap_locidSorted_list.Count; i++)
                    {
                        LocationDataWrapper locDataWrap = drcData.locDataWrap_locidSorted_list[i];

                        List<MedcompDataWrapper> medCompFound_list = null;
                        if (locDataWrap.loc.locid == -1)
                        {
                            // The All-locations container counts demographics over the whole
                            // start-time-sorted medical record list.
                            medCompFound_list = drcData.ReportData.medcompDataWrap_startDateTimeSorted_list;
                        }
                        else
                        {
                            medCompSearchParamsObj.locid = locDataWrap.loc.locid;
                            medCompFound_list = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_locidAndStartDateTimeSorted_list, DataWrapper.CompareLocid());
                        }

                        generateReportData_addCategoryStats_patientAndMedcomp(drcData, locDataWrap, medCompFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                    }
                }
            }



            // Exam counts come from the same medical-record lists as the demographics, but through
            // generateReportData_addCategoryStats_medcomp, with a single Number template that
            // starts at 0.
            if (drcData.dataCategoryList.Contains(DataField.Records_NumberOfExamsMedComp))
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating medical record related stats";
                NORMETOLog.printToLog(message);
                progressTracker.addLog(message);

                

                if (drcData.dataCategoryList.Contains(DataField.Records_NumberOfExamsMedComp))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Records_NumberOfExamsMedComp, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Number, (Object)0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }



                MedcompDataWrapper medCompSearchParamsObj = new MedcompDataWrapper();
                if (ValneVo.NotNullOrEmpty(drcData.empDataWrap_empidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.empDataWrap_empidSorted_list.Count; i++)
                    {
                        EmployeeEntityDataWrapper empEntityDataWrap = drcData.empDataWrap_empidSorted_list[i];
                        if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.Employee))
                        {
                            medCompSearchParamsObj.locid = empEntityDataWrap.loc.locid;
                            medCompSearchParamsObj.empid = empEntityDataWrap.emp.empid;

                            List<MedcompDataWrapper> medCompFound_list = null;
                            if (empEntityDataWrap.loc.locid == -1)
                            {
                                // With locid -1, the employee's exams from every location are
                                // matched by empid alone.
                                medCompFound_list = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                            }
                            else
                            {
                                medCompFound_list = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                            }

                            generateReportData_addCategoryStats_medcomp(drcData, empEntityDataWrap, medCompFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                        else if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.EmployeeGroup))
                        {
                            List<MedcompDataWrapper> medCompFound_list = null;
                            medCompSearchParamsObj.locid = empEntityDataWrap.loc.locid;

                            foreach (int empid in empEntityDataWrap.empGroup.ids)
                            {
                                medCompSearchParamsObj.empid = empid;

                                List<MedcompDataWrapper> medCompFound_list_individualEmp = null;
                                if (empEntityDataWrap.loc.locid == -1)
                                {
                                    medCompFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                                }
                                else
                                {
                                    medCompFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                                }

                                // Member exam lists are merged by start time, so the group's exam
                                // count comes from one combined list.
                                ValneVo.InsertListIntoSortedList(ref medCompFound_list, medCompFound_list_individualEmp, DataWrapper.CompareStartDateTime());
                            }

                            generateReportData_addCategoryStats_medcomp(drcData, empEntityDataWrap, medCompFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                    }
                }

                if (ValneVo.NotNullOrEmpty(drcData.locDataWrap_locidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.locDataWrap_locidSorted_list.Count; i++)
                    {
                        LocationDataWrapper locDataWrap = drcData.locDataWrap_locidSorted_list[i];

                        List<MedcompDataWrapper> medCompFound_list = null;
                        if (locDataWrap.loc.locid == -1)
                        {
                            // For locid -1, exams are counted over the full medical record list
                            // sorted by start time.
                            medCompFound_list = drcData.ReportData.medcompDataWrap_startDateTimeSorted_list;
                        }
                        else
                        {
                            medCompSearchParamsObj.locid = locDataWrap.loc.locid;
                            medCompFound_list = ValneVo.SearchList_GetAllMatching<MedcompDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompDataWrap_locidAndStartDateTimeSorted_list, DataWrapper.CompareLocid());
                        }

                        generateReportData_addCategoryStats_medcomp(drcData, locDataWrap, medCompFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                    }
                }
            }

            

            // Slot availability needs both doctor schedules and appointments for the same
            // employee, so each lookup in this pass fetches both lists.
            if (drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentSlotsAvailable))
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating appointment and doctor schedule related stats";
                NORMETOLog.printToLog(message);
                progressTracker.addLog(message);



                if (drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentSlotsAvailable))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Appointments_NumberOfAppointmentSlotsAvailable, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Number, (Object)0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }



                EmpSchedDataWrapper empSchedDataWrap = new EmpSchedDataWrapper();
                AppointmentDataWrapper apptDataWrap = new AppointmentDataWrapper();
                if (ValneVo.NotNullOrEmpty(drcData.empDataWrap_empidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.empDataWrap_empidSorted_list.Count; i++)
                    {
                        EmployeeEntityDataWrapper empEntityDataWrap = drcData.empDataWrap_empidSorted_list[i];
                        if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.Employee))
                        {
                            // The chained assignment gives both probes the same empid. locid is
                            // never set anywhere in this pass.
                            empSchedDataWrap.empid = apptDataWrap.empid = empEntityDataWrap.emp.empid;

                            List<EmpSchedDataWrapper> empSchedDataWrapFound_list = null;
                            // Both searches use the CompareEmpid comparer against the
                            // empid-and-locid lists, so they match on empid whatever loc the
                            // container holds.
                            empSchedDataWrapFound_list = ValneVo.SearchList_GetAllMatching<EmpSchedDataWrapper>(empSchedDataWrap, drcData.ReportData.empSchedDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());

                            List<AppointmentDataWrapper> apptDataWrapFound_list = null;
                            apptDataWrapFound_list = ValneVo.SearchList_GetAllMatching<AppointmentDataWrapper>(apptDataWrap, drcData.ReportData.apptDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());

                            generateReportData_addCategoryStats_empSchedAndAppt(drcData, empEntityDataWrap, empSchedDataWrapFound_list, apptDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                        else if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.EmployeeGroup))
                        {
                            // Groups are handled member by member here. The helper is called once
                            // for each member id with that member's own lists, instead of once
                            // with a merged list as in the other passes.
                            foreach (int empid in empEntityDataWrap.empGroup.ids)
                            {
                                empSchedDataWrap.empid = apptDataWrap.empid = empid;

                                List<EmpSchedDataWrapper> empSchedDataWrapFound_list = null;
                                empSchedDataWrapFound_list = ValneVo.SearchList_GetAllMatching<EmpSchedDataWrapper>(empSchedDataWrap, drcData.ReportData.empSchedDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());

                                List<AppointmentDataWrapper> apptDataWrapFound_list = null;
                                apptDataWrapFound_list = ValneVo.SearchList_GetAllMatching<AppointmentDataWrapper>(apptDataWrap, drcData.ReportData.apptDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());

                                generateReportData_addCategoryStats_empSchedAndAppt(drcData, empEntityDataWrap, empSchedDataWrapFound_list, apptDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                            }
                        }
                    }
                }

                if (ValneVo.NotNullOrEmpty(drcData.locDataWrap_locidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.locDataWrap_locidSorted_list.Count; i++)
                    {
                        LocationDataWrapper locDataWrap = drcData.locDataWrap_locidSorted_list[i];

                        // Every location container looks up schedules and appointments for each
                        // doctor in docEmpList by empid only, making one helper call per doctor
                        // with the location container. docEmpList is read without a null check
                        // here.
                        for (int j = 0; j < drcData.docEmpList.Count; j++)
                        {
                            int empid = drcData.docEmpList[j].empid;
                            empSchedDataWrap.empid = apptDataWrap.empid = empid;

                            List<EmpSchedDataWrapper> empSchedDataWrapFound_list = null;
                            empSchedDataWrapFound_list = ValneVo.SearchList_GetAllMatching<EmpSchedDataWrapper>(empSchedDataWrap, drcData.ReportData.empSchedDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());

                            List<AppointmentDataWrapper> apptDataWrapFound_list = null;
                            apptDataWrapFound_list = ValneVo.SearchList_GetAllMatching<AppointmentDataWrapper>(apptDataWrap, drcData.ReportData.apptDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                            generateReportData_addCategoryStats_empSchedAndAppt(drcData, locDataWrap, empSchedDataWrapFound_list, apptDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                    }
                }
            }

            

            // Any of these seven categories starts the appointment pass. They include the
            // crossover category whose NumOfAppts template is added below.
            if (drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsOfEachType) ||
                drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsBooked) ||
                drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsOfEachStatus) ||
                drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsBookedOnlineSye) ||
                drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfWalkIns) ||
                drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfAverageDaysBeforeAppointments) ||
                drcData.dataCategoryList.Contains(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut))
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating appointment related stats";
                NORMETOLog.printToLog(message);
                progressTracker.addLog(message);



                if (drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsBooked))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Appointments_NumberOfAppointmentsBooked, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Number, (Object)0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsBookedOnlineSye))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Appointments_NumberOfAppointmentsBookedOnlineSye, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Number, (Object)0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfWalkIns))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Appointments_NumberOfWalkIns, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Number, (Object)0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfAverageDaysBeforeAppointments))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Appointments_NumberOfAverageDaysBeforeAppointments, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Number, (Object)0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut))
                {
                    // This is the appointment half of the crossover pair. It matches
                    // TotalBilledOut from the invoice pass by category and is told apart from it
                    // by the data name NumOfAppts.
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut, "NumOfAppts", "Number of Appointments", ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Number, (Object)0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }



                // Four fixed statuses, with codes C, M, SI and SO, are listed in this order
                // without sorting. No other status has a category in this list.
                if (drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsOfEachStatus))
                {
                    List<CategoryData> cdList_apptStatPred = null;

                    CategoryData cd_cancelled = new CategoryData("Cancelled", "C");
                    ValneVo.Add(ref cdList_apptStatPred, cd_cancelled);

                    CategoryData cd_missed = new CategoryData("Missed", "M");
                    ValneVo.Add(ref cdList_apptStatPred, cd_missed);

                    CategoryData cd_signedIn = new CategoryData("Signed-In", "SI");
                    ValneVo.Add(ref cdList_apptStatPred, cd_signedIn);

                    CategoryData cd_signedOut = new CategoryData("Signed-Out", "SO");
                    ValneVo.Add(ref cdList_apptStatPred, cd_signedOut);

                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Appointments_NumberOfAppointmentsOfEachStatus, null, null, ResultDataWrapper.DataType.Graph, ResultDataWrapper.ValueType.Number, cdList_apptStatPred);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsOfEachType))
                {
                    // Unlike the status graph, the type graph starts with a null category list; no
                    // fixed appointment types are given here.
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Appointments_NumberOfAppointmentsOfEachType, null, null, ResultDataWrapper.DataType.Graph, ResultDataWrapper.ValueType.Number, null);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }



                // New probe for this pass. The slot pass above set only empid on its own probe, so
                // no values are shared between the two.
                AppointmentDataWrapper apptDataWrap = new AppointmentDataWrapper();
                if (ValneVo.NotNullOrEmpty(drcData.empDataWrap_empidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.empDataWrap_empidSorted_list.Count; i++)
                    {
                        EmployeeEntityDataWrapper empEntityDataWrap = drcData.empDataWrap_empidSorted_list[i];
                        if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.Employee))
                        {
                            apptDataWrap.locid = empEntityDataWrap.loc.locid;
                            apptDataWrap.empid = empEntityDataWrap.emp.empid;

                            List<AppointmentDataWrapper> apptDataWrapFound_list = null;
                            // A single employee's appointments are matched by empid alone when
                            // locid is -1, and by empid plus locid otherwise.
                            if (empEntityDataWrap.loc.locid == -1)
                            {
                                apptDataWrapFound_list = ValneVo.SearchList_GetAllMatching<AppointmentDataWrapper>(apptDataWrap, drcData.ReportData.apptDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                            }
                            else
                            {
                                apptDataWrapFound_list = ValneVo.SearchList_GetAllMatching<AppointmentDataWrapper>(apptDataWrap, drcData.ReportData.apptDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                            }

                            generateReportData_addCategoryStats_appt(drcData, empEntityDataWrap, apptDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                        else if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.EmployeeGroup))
                        {
                            List<AppointmentDataWrapper> apptDataWrapFound_list = null;
                            apptDataWrap.locid = empEntityDataWrap.loc.locid;

                            foreach (int empid in empEntityDataWrap.empGroup.ids)
                            {
                                apptDataWrap.empid = empid;

                                List<AppointmentDataWrapper> apptDataWrapFound_list_individualEmp = null;
                                if (empEntityDataWrap.loc.locid == -1)
                                {
                                    apptDataWrapFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<AppointmentDataWrapper>(apptDataWrap, drcData.ReportData.apptDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                                }
                                else
                                {
                                    apptDataWrapFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<AppointmentDataWrapper>(apptDataWrap, drcData.ReportData.apptDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                                }

                                // Members' appointments are merged in start-time order, so booking
                                // counts for a group come from one list.
                                ValneVo.InsertListIntoSortedList(ref apptDataWrapFound_list, apptDataWrapFound_list_individualEmp, DataWrapper.CompareStartDateTime());
                            }

                            generateReportData_addCategoryStats_appt(drcData, empEntityDataWrap, apptDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                    }
                }

                if (ValneVo.NotNullOrEmpty(drcData.locDataWrap_locidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.locDataWrap_locidSorted_list.Count; i++)
                    {
                        LocationDataWrapper locDataWrap = drcData.locDataWrap_locidSorted_list[i];

                        List<AppointmentDataWrapper> apptDataWrapFound_list = null;
                        if (locDataWrap.loc.locid == -1)
                        {
                            // The All-locations container gets every appointment, sorted by start
                            // time, with no search made.
                            apptDataWrapFound_list = drcData.ReportData.apptDataWrap_startDateTimeSorted_list;
                        }
                        else
                        {
                            apptDataWrap.locid = locDataWrap.loc.locid;
                            apptDataWrapFound_list = ValneVo.SearchList_GetAllMatching<AppointmentDataWrapper>(apptDataWrap, drcData.ReportData.apptDataWrap_locidAndStartDateTimeSorted_list, DataWrapper.CompareLocid());
                        }

                        generateReportData_addCategoryStats_appt(drcData, locDataWrap, apptDataWrapFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                    }
                }
            }

            // Spectacle and contact lens prescription counts use the MedcompRx lists, which are
            // separate from the exam records. Each selected category gets its own Number template
            // starting at 0.
            if (drcData.dataCategoryList.Contains(DataField.Records_NumberOfPatientsWithSpectacleRxMedComp) ||
                drcData.dataCategoryList.Contains(DataField.Records_NumberOfPatientsWithContactLensRxMedComp))
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating spectacle and contact lens prescription related stats";
                NORMETOLog.printToLog(message);
                progressTracker.addLog(message);



                if (drcData.dataCategoryList.Contains(DataField.Records_NumberOfPatientsWithSpectacleRxMedComp))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Records_NumberOfPatientsWithSpectacleRxMedComp, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Number, (Object)0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }

                if (drcData.dataCategoryList.Contains(DataField.Records_NumberOfPatientsWithContactLensRxMedComp))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Records_NumberOfPatientsWithContactLensRxMedComp, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Number, (Object)0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }



                MedcompRxDataWrapper medCompSearchParamsObj = new MedcompRxDataWrapper();
                if (ValneVo.NotNullOrEmpty(drcData.empDataWrap_empidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.empDataWrap_empidSorted_list.Count; i++)
                    {
                        EmployeeEntityDataWrapper empEntityDataWrap = drcData.empDataWrap_empidSorted_list[i];
                        if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.Employee))
                        {
                            medCompSearchParamsObj.locid = empEntityDataWrap.loc.locid;
                            medCompSearchParamsObj.empid = empEntityDataWrap.emp.empid;

                            List<MedcompRxDataWrapper> medCompFound_list = null;
                            // Lookups follow the usual pattern against the prescription lists:
                            // empid only for locid -1, and empid plus locid otherwise.
                            if (empEntityDataWrap.loc.locid == -1)
                            {
                                medCompFound_list = ValneVo.SearchList_GetAllMatching<MedcompRxDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompRxDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                            }
                            else
                            {
                                medCompFound_list = ValneVo.SearchList_GetAllMatching<MedcompRxDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompRxDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                            }

                            generateReportData_addCategoryStats_medcompRx(drcData, empEntityDataWrap, medCompFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                        else if (empEntityDataWrap.entityType.Equals(EmployeeEntityDataWrapper.EmployeeEntityType.EmployeeGroup))
                        {
                            List<MedcompRxDataWrapper> medCompFound_list = null;
                            medCompSearchParamsObj.locid = empEntityDataWrap.loc.locid;

                            foreach (int empid in empEntityDataWrap.empGroup.ids)
                            {
                                medCompSearchParamsObj.empid = empid;

                                List<MedcompRxDataWrapper> medCompFound_list_individualEmp = null;
                                if (empEntityDataWrap.loc.locid == -1)
                                {
                                    medCompFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<MedcompRxDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompRxDataWrap_empidAndStartDateTimeSorted_list, DataWrapper.CompareEmpid());
                                }
                                else
                                {
                                    medCompFound_list_individualEmp = ValneVo.SearchList_GetAllMatching<MedcompRxDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompRxDataWrap_empidAndLocidAndStartDateTimeSorted_list, DataWrapper.CompareEmpidAndLocid());
                                }

                                // Members' prescription records are merged by start date and time
                                // before the single helper call for the group.
                                ValneVo.InsertListIntoSortedList(ref medCompFound_list, medCompFound_list_individualEmp, DataWrapper.CompareStartDateTime());
                            }

                            generateReportData_addCategoryStats_medcompRx(drcData, empEntityDataWrap, medCompFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                        }
                    }
                }

                if (ValneVo.NotNullOrEmpty(drcData.locDataWrap_locidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.locDataWrap_locidSorted_list.Count; i++)
                    {
                        LocationDataWrapper locDataWrap = drcData.locDataWrap_locidSorted_list[i];

                        List<MedcompRxDataWrapper> medCompFound_list = null;
                        if (locDataWrap.loc.locid == -1)
                        {
                            // For locid -1 the helper receives the full prescription list sorted
                            // by start time.
                            medCompFound_list = drcData.ReportData.medcompRxDataWrap_startDateTimeSorted_list;
                        }
                        else
                        {
                            medCompSearchParamsObj.locid = locDataWrap.loc.locid;
                            medCompFound_list = ValneVo.SearchList_GetAllMatching<MedcompRxDataWrapper>(medCompSearchParamsObj, drcData.ReportData.medcompRxDataWrap_locidAndStartDateTimeSorted_list, DataWrapper.CompareLocid());
                        }

                        generateReportData_addCategoryStats_medcompRx(drcData, locDataWrap, medCompFound_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                    }
                }
            }
            

            // Revenue per appointment slot combines invoices and doctor schedules, and its Money
            // template starts at 0.0. Unlike the other passes, no search is made here before the
            // helper call.
            if (drcData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot))
            {
                message = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating invoice, payment and doctor schedule related stats";
                NORMETOLog.printToLog(message);
                progressTracker.addLog(message);

                

                if (drcData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot))
                {
                    ResultDataWrapper rdw = new ResultDataWrapper(DataField.Crossover_AverageRevenuePerAppointmentSlot, null, null, ResultDataWrapper.DataType.Value, ResultDataWrapper.ValueType.Money, (Object)0.0);
                    ValneVo.InsertIntoSortedList(ref resultDataWrap_dataCategoryAndDataNameSorted_list, rdw, ResultDataWrapper.CompareDataCategoryAndDataName());
                }



                InvoiceDataWrapper invDataWrap = new InvoiceDataWrapper();
                EmpSchedDataWrapper empSchedDataWrap = new EmpSchedDataWrapper();
                if (ValneVo.NotNullOrEmpty(drcData.empDataWrap_empidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.empDataWrap_empidSorted_list.Count; i++)
                    {
                        EmployeeEntityDataWrapper empEntityDataWrap = drcData.empDataWrap_empidSorted_list[i];

                        // Each container gets the complete invoice and schedule lists sorted by
                        // empid, locid and start time. Picking out the container's own records is
                        // left to generateReportData_addCategoryStats_invoiceAndEmpSched, and a
                        // group goes through as one container, not member by member.
                        generateReportData_addCategoryStats_invoiceAndEmpSched(drcData, empEntityDataWrap, drcData.ReportData.invDataWrap_empidAndLocidAndStartDateTimeAndIdSorted_list, drcData.ReportData.empSchedDataWrap_empidAndLocidAndStartDateTimeSorted_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                    }
                }

                if (ValneVo.NotNullOrEmpty(drcData.locDataWrap_locidSorted_list))
                {
                    CategoryData catData = new CategoryData();
                    for (int i = 0; i < drcData.locDataWrap_locidSorted_list.Count; i++)
                    {
                        LocationDataWrapper locDataWrap = drcData.locDataWrap_locidSorted_list[i];

                        // Location containers receive the same two complete lists, so that helper
                        // handles location matching too.
                        generateReportData_addCategoryStats_invoiceAndEmpSched(drcData, locDataWrap, drcData.ReportData.invDataWrap_empidAndLocidAndStartDateTimeAndIdSorted_list, drcData.ReportData.empSchedDataWrap_empidAndLocidAndStartDateTimeSorted_list, resultDataWrap_dataCategoryAndDataNameSorted_list);
                    }
                }
            }

            


            // This runs only after every section, because each result's values are final only once
            // all helpers have added to them. It visits every result on every date range of every
            // employee or group container.
            if (ValneVo.NotNullOrEmpty(drcData.empDataWrap_empidSorted_list))
            {
                foreach (EmployeeEntityDataWrapper empEntityDataWrap in drcData.empDataWrap_empidSorted_list)
                {
                    if (ValneVo.NotNullOrEmpty(empEntityDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list))
                    {
                        foreach (DateRangeDataWrapper drDataWrap in empEntityDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list)
                        {
                            if (ValneVo.NotNullOrEmpty(drDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list))
                            {
                                foreach (ResultDataWrapper result in drDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list)
                                {
                                    // Called once for each result, whatever its category; results
                                    // on containers with no date ranges or no results are skipped
                                    // by the guards above.
                                    result.setDategoryDataValueDescSortedList();
                                }
                            }
                        }
                    }
                }
            }

            // The same finishing step for the location containers, which keep their own date-range
            // lists separate from the employee containers.
            if (ValneVo.NotNullOrEmpty(drcData.locDataWrap_locidSorted_list))
            {
                foreach (LocationDataWrapper locDataWrap in drcData.locDataWrap_locidSorted_list)
                {
                    if (ValneVo.NotNullOrEmpty(locDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list))
                    {
                        foreach (DateRangeDataWrapper drDataWrap in locDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list)
                        {
                            if (ValneVo.NotNullOrEmpty(drDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list))
                            {
                                foreach (ResultDataWrapper result in drDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list)
                                {
                                    result.setDategoryDataValueDescSortedList();
                                }
                            }
                        }
                    }
                }
            }



            // The table is built last so that it reflects the containers, date ranges and results
            // filled in above. Assigning DataTable is the method's final output.
            drcData.DataTable = drcData.ToReportDataTable();

            // This message is logged only on a full run. The cancellation and failed-validation
            // exits above return without it.
            message = NORMETOStackTrace.getTypeAndMethodStr(true) + "complete";
            progressTracker.addLog(message);
            NORMETOLog.printToLog(message);
        }
    }
}
