/*
 * Collects every piece of database data that the chosen data categories need and stores it on
 * taskData, mostly as wrapper lists in taskData.ReportData sorted several ways. It first checks
 * the parameters and turns the selected locations, employees and employee groups into a sorted
 * list of location/employee criteria and a plain location id list. Most category sections then run
 * two steps through MassPatientDataQuery: an id-only read of the patients with matching rows in
 * the date ranges, then full-column fetches for those patients in batches of up to 100. The frame
 * and contact lens order sections also pool their patient ids into four shared lists that later
 * sections read, so the sections must keep their current order. A final pass merges doctor
 * schedules, fills each patient's race and gives each frame and contact lens order a doctor taken
 * from the nearest record; cancellation is checked throughout and just returns, leaving whatever
 * was already stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.libs;
using normeto.opti.utilities;
using MassPatientDataQuery_ = normeto.libs.MassPatientDataQuery_;
using RX = normeto.libs.RX;


namespace ZendeNo
{
    public partial class DoctorReportCardTask : NORMETOTask
    {
        /// <summary>
        /// Takes the shared task data object and returns nothing: every result is written into
        /// fields of that object (progressTracker, billGroupStrList, insurance_insidSorted_list,
        /// schedIncrementInMinutes, apptTypes, errorTracker and the many ReportData lists), so
        /// callers read the outcome from data after the call. A missing parameter ends the method
        /// early with errors recorded in errorTracker, and a cancellation ends it early without any
        /// message.
        /// </summary>
        public static void retrieveData(NORMETOTaskData data)
        {
            // Null and any object that is not a DoctorReportCardTaskData are both rejected with a
            // bare Exception, before any logging, because every later step reads fields that only
            // that type has.
            if (data == null
            || !(data is DoctorReportCardTaskData))
            {
                throw new Exception();
            }

            // From here on only the typed view of the data is used; the untyped parameter is not
            // read again.
            DoctorReportCardTaskData taskData = (DoctorReportCardTaskData)data;

            // Every message in this method is prefixed with the type-and-method text from
            // getTypeAndMethodStr, so each log entry and each progress view line names this
            // method.
            string logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true),
                                            "starting");
            NORMETOLog.printToLog(logStr);
            // A task cancelled before it starts returns before any progress tracker is created or
            // attached, so nothing is shown in a progress view.
            if (ThreadWrapper.cancelled(taskData.threadWrap))
            {
                return;
            }

            //setup progress tracker
            NORMETO_WPF_UI.Views.ProgressTracker progressTracker = null;
            // A tracker already on taskData is reused so that the caller's view keeps receiving
            // messages; otherwise a new one is built here and stored back on taskData so later
            // readers of the task data find the same tracker.
            if (taskData.progressTracker == null)
            {
                NORMETO_WPF_UI.Views.ProgressView progView = null;
                // Only the first ProgressView found in ctrlList is used and the search stops
                // there; when ctrlList is null, empty or holds no view, progView stays null and
                // the tracker is still created, just without a view to initialise.
                if (ValneVo.NotNullOrEmpty<Object>(taskData.ctrlList))
                {
                    foreach (Object ctrl in taskData.ctrlList)
                    {
                        if (ctrl is NORMETO_WPF_UI.Views.ProgressView)
                        {
                            progView = (NORMETO_WPF_UI.Views.ProgressView)ctrl;
                            break;
                        }
                    }
                }
                // The new tracker is stored on taskData straight away. Its totals are not final
                // here: TotalActions is overwritten at the start of each batched section below
                // with that section's patient count.
                progressTracker = new NORMETO_WPF_UI.Views.ProgressTracker(progView, 1);
                taskData.progressTracker = progressTracker;
                if (progView != null)
                {
                    // The view is bound to the tracker and to the task's thread wrapper only when
                    // a view was actually found.
                    progView.initFromProgressTracker(progressTracker, taskData.threadWrap);
                }
            }
            else
            {
                // A tracker supplied by the caller is cast back to ProgressTracker; everything
                // below logs through this local reference.
                progressTracker = (NORMETO_WPF_UI.Views.ProgressTracker)taskData.progressTracker;
            }
            // The starting message reaches the tracker only now, after it exists, although it was
            // already printed to the log above.
            progressTracker.addLog(logStr);

            // All three checks run before any return, so a caller sees every missing parameter in
            // errorTracker at once instead of only the first one.
            bool anyParametersMissing = false;
            // Employees and locations are alternatives: this check fails only when both lists are
            // null or empty, and either one alone is enough to continue.
            if (!ValneVo.NotNullOrEmpty<EmployeeEntityWrapper>(taskData.selEmpEntityWrapList)
            && !ValneVo.NotNullOrEmpty<NORMETOLocation>(taskData.selLocList))
            {
                anyParametersMissing = true;
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "Error: Employee list and Location list are empty");
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, System.Drawing.Color.DarkRed);
            }
            // At least one date range is needed, because the id queries below filter by
            // dateTimeStartEndList and the schedule step reads the start and end of each range.
            if (!ValneVo.NotNullOrEmpty<DateTimeStartEnd>(taskData.dateTimeStartEndList))
            {
                anyParametersMissing = true;
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "Error: Date Range list is empty");
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, System.Drawing.Color.DarkRed);
            }
            // With no categories every later section would be skipped, so an empty or null
            // category list is treated as an error rather than producing an empty report.
            if (!ValneVo.NotNullOrEmpty<DataField>(taskData.dataCategoryList))
            {
                anyParametersMissing = true;
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "Error: Data Category list is empty");
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, System.Drawing.Color.DarkRed);
            }
            // Each individual error was already written to errorTracker and, in dark red, to the
            // log; this summary is added and the method returns with ReportData untouched.
            if (anyParametersMissing)
            {
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "Error: parameter missing or invalid, stopping");
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, System.Drawing.Color.DarkRed);
                return;
            }

            // Sorted list of the empids in docEmpList. It stays null when no doctors are given and
            // is passed to getStartingNearestToDate when frame and contact lens orders are matched
            // to a doctor near the end of this method.
            List<Int32> unique_empidList_selDoc = null;
            if (ValneVo.NotNullOrEmpty<Employee>(taskData.docEmpList))
            {
                foreach (Employee selDoc in taskData.docEmpList)
                {
                    ValneVo.InsertIntoSortedList<Int32>(ref unique_empidList_selDoc, selDoc.empid, NORMETOInt.CompareNormal());
                }
            }



            //organize doctors and locations
            bool selectedAllDoctors = false;
            // Set when location -1 is chosen, either directly in selLocList or through an employee
            // entity tied to location -1; when true, locidList is never built and stays null.
            bool selectedAllLocations = false;
            // Location ids only, sorted; used as the filter of the frame order and contact lens
            // order queries, which do not take employee criteria.
            List<Int32> locidList = null;
            // One criteria entry per location id, kept sorted by locid; an entry either covers the
            // whole location (allData true) or lists particular empids. Most queries below receive
            // this list as their location/employee filter.
            List<MassPatientDataQuery_.LocationEmployeeCriteria> locEmpCriteria_list = null;

            // Probe with locid -1, the value this method treats as the choice of all locations
            // when it appears in selLocList.
            NORMETOLocation allLocations = new NORMETOLocation(-1);

            logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "organizing doctors and locations");
            NORMETOLog.printToLog(logStr);
            progressTracker.addLog(logStr);

            // Choosing location -1 sets both flags and skips building criteria entirely, so
            // locEmpCriteria_list stays null for every query that follows and locidList stays null
            // as well.
            if (ValneVo.SearchList_GetFirstMatching<NORMETOLocation>(allLocations, taskData.selLocList, NORMETOLocation.CompareLocid()) != null)
            {
                selectedAllDoctors = selectedAllLocations = true;
            }
            else
            {
                // Each selected location becomes an entry created with allData true; employee
                // entities for that same location are not added to such an entry further down,
                // since the whole location is already covered.
                if (ValneVo.NotNullOrEmpty<NORMETOLocation>(taskData.selLocList))
                {
                    foreach (NORMETOLocation loc in taskData.selLocList)
                    {
                        ValneVo.InsertIntoSortedList<MassPatientDataQuery_.LocationEmployeeCriteria>(
                                                        ref locEmpCriteria_list,
                                                        new MassPatientDataQuery_.LocationEmployeeCriteria(loc.locid, true),
                                                        MassPatientDataQuery_.LocationEmployeeCriteria.CompareLocid());
                    }
                }
                // Each employee entity adds its own empid, or every id of its employee group,
                // under the criteria entry for the entity's location, creating that entry when it
                // does not exist yet.
                if (!selectedAllDoctors
                    && ValneVo.NotNullOrEmpty<EmployeeEntityWrapper>(taskData.selEmpEntityWrapList))
                {
                    foreach (EmployeeEntityWrapper empEntityWrap in taskData.selEmpEntityWrapList)
                    {
                        // An entity tied to location -1 marks all locations as selected, so no
                        // locidList is built, but its employees are still recorded under a
                        // criteria entry with locid -1.
                        if (empEntityWrap.loc.locid == -1)
                        {
                            selectedAllLocations = true;
                        }
                        // Single employees and employee groups follow the same rule; only the
                        // source of the empids differs.
                        if (empEntityWrap.entityType.Equals(EmployeeEntityWrapper.EmployeeEntityType.Employee))
                        {
                            // The probe's allData value plays no part in the search, which
                            // compares by locid only.
                            MassPatientDataQuery_.LocationEmployeeCriteria loc = ValneVo.SearchList_GetFirstMatching(
                                                                                    new MassPatientDataQuery_.LocationEmployeeCriteria(empEntityWrap.loc.locid, false),
                                                                                    locEmpCriteria_list,
                                                                                    MassPatientDataQuery_.LocationEmployeeCriteria.CompareLocid());
                            // A new entry is made when none exists for this location; an existing
                            // entry is extended only when its allData is false. Example: location
                            // 3 selected in selLocList and employee 7 at location 3 selected gives
                            // one entry for 3 with allData true and no empids, while employee 7 at
                            // location 4 alone gives an entry for 4 with empidList [7].
                            if (loc == null
                            || (loc != null
                                && !loc.allData))
                            {
                                if (loc == null)
                                {
                                    loc = new MassPatientDataQuery_.LocationEmployeeCriteria(empEntityWrap.loc.locid, false);
                                    ValneVo.InsertIntoSortedList<MassPatientDataQuery_.LocationEmployeeCriteria>(
                                                                    ref locEmpCriteria_list,
                                                                    loc,
                                                                    MassPatientDataQuery_.LocationEmployeeCriteria.CompareLocid());
                                }
                                // The empid is inserted into the entry's own list in sorted order,
                                // so each entry's empids stay ordered for the query layer.
                                ValneVo.InsertIntoSortedList<Int32>(ref loc.empidList, empEntityWrap.emp.empid, NORMETOInt.CompareNormal());
                            }
                        }
                        else if (empEntityWrap.entityType.Equals(EmployeeEntityWrapper.EmployeeEntityType.EmployeeGroup))
                        {
                            // Every id of the group is placed under the group entity's location,
                            // using the same find-or-create rule as a single employee.
                            foreach (Int32 empid in empEntityWrap.empGroup.ids)
                            {
                                MassPatientDataQuery_.LocationEmployeeCriteria loc = ValneVo.SearchList_GetFirstMatching(
                                                                                        new MassPatientDataQuery_.LocationEmployeeCriteria(empEntityWrap.loc.locid, false),
                                                                                        locEmpCriteria_list,
                                                                                        MassPatientDataQuery_.LocationEmployeeCriteria.CompareLocid());
                                if (loc == null
                                || (loc != null
                                    && !loc.allData))
                                {
                                    if (loc == null)
                                    {
                                        loc = new MassPatientDataQuery_.LocationEmployeeCriteria(empEntityWrap.loc.locid, false);
                                        ValneVo.InsertIntoSortedList<MassPatientDataQuery_.LocationEmployeeCriteria>(
                                                                        ref locEmpCriteria_list,
                                                                        loc,
                                                                        MassPatientDataQuery_.LocationEmployeeCriteria.CompareLocid());
                                    }
                                    ValneVo.InsertIntoSortedList<Int32>(ref loc.empidList, empid, NORMETOInt.CompareNormal());
                                }
                            }
                        }
                    }
                    // Looks up the entry that employee entities at location -1 produced, if any.
                    MassPatientDataQuery_.LocationEmployeeCriteria allLocLoc = ValneVo.SearchList_GetFirstMatching(
                                                                                new MassPatientDataQuery_.LocationEmployeeCriteria(-1, false),
                                                                                locEmpCriteria_list,
                                                                                MassPatientDataQuery_.LocationEmployeeCriteria.CompareLocid());
                    // Employees listed under -1 are taken out of every other location's entry, so
                    // an employee chosen for all locations is not also narrowed to one location.
                    // Example: {-1: [7]} and {3: [5, 7]} become {-1: [7]} and {3: [5]}. This runs
                    // only when there are at least two entries and the -1 entry has empids.
                    if (locEmpCriteria_list.Count > 1
                        && allLocLoc != null
                        && ValneVo.NotNullOrEmpty<Int32>(allLocLoc.empidList))
                    {
                        foreach (Int32 empid in allLocLoc.empidList)
                        {
                            foreach (MassPatientDataQuery_.LocationEmployeeCriteria loc in locEmpCriteria_list)
                            {
                                // The reference comparison keeps the -1 entry from removing its
                                // own empids.
                                if (!Object.ReferenceEquals(loc, allLocLoc))
                                {
                                    ValneVo.RemoveAllMatching<Int32>(empid, loc.empidList, NORMETOInt.CompareNormal());
                                }
                            }
                        }
                    }
                }
            }


            // locidList is built only when no all-locations choice was made; otherwise the frame
            // and contact lens queries receive a null location list.
            if (!selectedAllLocations)
            {
                // Location ids come from both the selected locations and the locations of the
                // selected employee entities, merged into one sorted list.
                if (ValneVo.NotNullOrEmpty<NORMETOLocation>(taskData.selLocList))
                {
                    foreach (NORMETOLocation loc in taskData.selLocList)
                    {
                        ValneVo.InsertIntoSortedList<Int32>(ref locidList, loc.locid, NORMETOInt.CompareNormal());
                    }
                }
                if (ValneVo.NotNullOrEmpty<EmployeeEntityWrapper>(taskData.selEmpEntityWrapList))
                {
                    foreach (EmployeeEntityWrapper empEntityWrap in taskData.selEmpEntityWrapList)
                    {
                        ValneVo.InsertIntoSortedList<Int32>(ref locidList, empEntityWrap.loc.locid, NORMETOInt.CompareNormal());
                    }
                }
            }



            // Billing groups are read only when a per-billing-category total is requested; the
            // resulting list is kept on taskData as billGroupStrList, and the array itself is not
            // used again in this method.
            string[] billGroupArray = null;
            if (taskData.dataCategoryList.Contains(DataField.Financial_TotalBilledOutPerBillingCategory)
            || taskData.dataCategoryList.Contains(DataField.Financial_TotalRevenuePerBillingCategory))
            {
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving billing groups");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                billGroupArray = Billing.getBillGroups(NORMETOAdmin.Admin.readBillGroupDefaults());
                taskData.billGroupStrList = NORMETOArray.ToList(billGroupArray, false);
            }



            //retrieve Insurance Data
            if (taskData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnInvoiceDate)
            || taskData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnPaymentDate)
            || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable)
            || taskData.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable))
            {
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving insurances");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                // Insurances come from the application data container rather than from the mass
                // query, and are sorted by id with Insurance.CompareId before being stored on
                // taskData.
                taskData.insurance_insidSorted_list = NORMETOAdmin.Admin.AppDataCont.getInsurances(true, true);
                ValneVo.Sort<Insurance>(ref taskData.insurance_insidSorted_list, Insurance.CompareId());
            }



            //retrieve Schedule Data
            String schedDefArray = null;
            // The schedule settings are reset on every run: a 15-minute increment and no
            // appointment types, values that stay in place when no schedule category is requested.
            taskData.schedIncrementInMinutes = 15;
            taskData.apptTypes = null;
            if (taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentSlotsAvailable)
            ||taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsOfEachType)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot))
            {
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving schedule settings");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                // The schedule page definitions are read once and reused both for the increment
                // and for the appointment types.
                schedDefArray = NORMETOAdmin.Admin.readSchedPageDefs();
                if (taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentSlotsAvailable)
                || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot))
                {
                    // The increment is read from the definitions only for slot counts and revenue
                    // per slot; a zero or negative value falls back to 15. Example: a stored 0
                    // gives 15, a stored 10 gives 10.
                    taskData.schedIncrementInMinutes = CNIcomponent.getIntFromXML(schedDefArray, "e");
                    if (taskData.schedIncrementInMinutes <= 0)
                    {
                        taskData.schedIncrementInMinutes = 15;
                    }
                }
                if (taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsOfEachType))
                {
                    // Appointment types are parsed from the same definitions only for the per-type
                    // appointment count; otherwise apptTypes stays null.
                    taskData.apptTypes = ScheduleApptType.getScheduleApptTypes(schedDefArray);
                }
            }



            //retrieve MedComp Rx data
            //retrieve Frame Page data
            //retrieve Contact Order data
            //retrieve patient demographic data
            //retrieve medical records
            //retrieve medical records based on selected patients from Frame Pages
            //retrieve medical records based on selected patients from Contact Orders
            //retrieve invoices
            //retrieve invoice transactions
            //retrieve invoice payments
            //retrieve patients based on selected invoices
            //retrieve patients based on selected invoices with payments
            //retrieve patients based on Frame Page day
            //retrieve patients based on Contact Order day
            //retreive doctor schedules
            //retrieve schedule day
            SqlColumn col = new SqlColumn();
            // now becomes the start of tomorrow: the clock time plus one day, truncated to
            // midnight. Example: 14:30 on the 5th becomes 00:00 on the 6th. Both now and startDate
            // are passed to every Input constructor below.
            DateTime now = NORMETOClock.getNow();
            now = now.AddDays(1);
            now = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, 0);
            // startDate equals now; only the id-only queries pass it in the constructor slot after
            // now, while the batch queries pass now twice.
            DateTime startDate = now;

            // A fresh MassPatientDataQuery is created before every call, so this variable only
            // ever holds the latest instance and no query object is reused between calls.
            MassPatientDataQuery mpdataQ = null;

            // These four patient id lists are filled by the frame order and contact lens order
            // sections, and the first two also by the demographics and invoice sections. Later
            // sections read them to fetch patient rows, medical records, invoices and appointments
            // for those patients, so every producer must run before its consumer.
            List<Int32> patLocAcctidList = null;
            List<Int32> medCompAcctidList = null;
            List<Int32> invoiceAcctidList = null;
            List<Int32> startAcctidList = null;

            // Spectacle and contact lens prescription counts share one pass over Mcrx rows. This
            // is the first use of the pattern most sections follow: an Acctid/ReadRows query finds
            // which patients have matching rows within the date ranges and criteria, then
            // AllData/FillDataTable queries fetch only chosen columns for those patients, up to
            // 100 at a time.
            if (taskData.dataCategoryList.Contains(DataField.Records_NumberOfPatientsWithSpectacleRxMedComp)
            || taskData.dataCategoryList.Contains(DataField.Records_NumberOfPatientsWithContactLensRxMedComp))
            {
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving all patient IDs for patients with spectacle and contact lens prescriptions in date range(s)");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Mcrx);
                List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                MassPatientDataQuery.Input input = null;
                MassPatientDataQuery.Output output = null;
                List<Int32> acctid_list = null;
                // The unset constructor arguments are passed as null; the date ranges and criteria
                // are assigned as fields after construction rather than through the constructor.
                input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.Acctid,
                                                        MassPatientDataQuery.Input.RetrievalMethod.ReadRows,
                                                        retrievalTable_list,
                                                        null,
                                                        join_table_list,
                                                        now,
                                                        null,
                                                        startDate,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        false,
                                                        taskData.threadWrap);
                input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                // Medical-record based queries filter with the location/employee criteria, while
                // the frame and contact lens order queries use the plain location id list instead.
                input.retrieval_empLocCriteria_list = locEmpCriteria_list;
                output = null;
                mpdataQ = new MassPatientDataQuery();
                mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                // The returned ids are merged into a local sorted list; a null output leaves
                // acctid_list null, and the section then ends without any batch query.
                if (output != null)
                {
                    ValneVo.InsertListIntoSortedList(ref acctid_list, output.acctidList, NORMETOInt.CompareNormal(), false);
                }

                if (ValneVo.NotNullOrEmpty(acctid_list))
                {
                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving all spectacle and contact lens prescriptions for patients with prescriptions in data range(s)");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    // Progress is counted in patients: TotalActions is set to this section's
                    // patient count and each batch adds its own size.
                    progressTracker.TotalActions = acctid_list.Count;
                    // The batches consume a copy, so acctid_list keeps the full count for the "n
                    // of m" log messages.
                    List<Int32> acctidList = ValneVo.getNewList<Int32>(acctid_list);
                    Int32 acctidCount = 0;

                    // Only seven MedComp columns are fetched. Each is looked up by name in
                    // MedComp.SqlColumnListStatic through the reused col probe and inserted into
                    // colList sorted by name; the collection is tagged "mcrx", the identifier it
                    // is filed under when attached to each batch input.
                    List<SqlColumn> colList = null;
                    col.name = "id";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "acctid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "medical_record_date";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "xml";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "empid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "locid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "mr_start_time";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    SqlColumnCollection mcrx_colColl = new SqlColumnCollection(colList);
                    mcrx_colColl.identifier = "mcrx";



                    // A do-while is enough here because the section has already checked that the
                    // id list is not empty.
                    do
                    {
                        // Cancellation is checked before slicing, after slicing and again just
                        // before the query; any of them returns at once, keeping the batches
                        // already stored in ReportData.
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        // The first 100 ids are taken as the batch and removed from the working
                        // list; the running count adds the real batch size. Example: 250 patients
                        // give batches logged as 100, 200 and 250 of 250.
                        List<Int32> acctidSubList = ValneVo.GetRange<Int32>(acctidList, 0, 100);
                        ValneVo.RemoveRange<Int32>(acctidList, 0, 100);

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        acctidCount += ValneVo.getCount<Int32>(acctidSubList);

                        logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving spectacle and contact lens prescription data, patients ", acctidCount.ToString(), " of ", acctid_list.Count.ToString());
                        NORMETOLog.printToLog(logStr);
                        progressTracker.addLog(logStr);

                        retrievalTable_list = null;
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Mcrx);
                        join_table_list = null;
                        // The batch input repeats the date ranges and criteria of the id query and
                        // limits the rows to the patients in acctidSubList.
                        input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                retrievalTable_list,
                                                                null,
                                                                join_table_list,
                                                                now,
                                                                null,
                                                                now,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                acctidSubList,
                                                                null,
                                                                null,
                                                                false,
                                                                taskData.threadWrap);
                        input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                        input.retrieval_empLocCriteria_list = locEmpCriteria_list;
                        // Attaching the "mcrx" column collection restricts which MedComp columns
                        // the batch reads.
                        ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input.retrievalTable_colColl_list, mcrx_colColl, SqlColumnCollection.CompareIdentifier());
                        output = null;
                        mpdataQ = new MassPatientDataQuery();
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }
                        mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                        // Records come back sorted by acctid and start time; a batch with no
                        // records adds nothing but still moves the progress bar.
                        if (ValneVo.NotNullOrEmpty<MedComp>(output.output_mcrx_acctidAndStartDateTimeSorted_list))
                        {
                            logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "generating and organizing optimized medical record data");
                            NORMETOLog.printToLog(logStr);
                            progressTracker.addLog(logStr);

                            for (Int32 i = 0; i < output.output_mcrx_acctidAndStartDateTimeSorted_list.Count; i++)
                            {
                                MedComp medComp = output.output_mcrx_acctidAndStartDateTimeSorted_list[i];
                                // A record with locid 0 is counted under location 1, so it falls
                                // into the same location groups and matches as location 1; the
                                // same rule is applied to every wrapper type below.
                                if (medComp.locid == 0)
                                {
                                    medComp.locid = 1;
                                }

                                Int32 acctid = medComp.acctid;
                                Int32 empid = medComp.empid;
                                Int32 locid = medComp.locid;
                                // startDateTime.Value requires every returned record to carry a
                                // start time; a record without one throws here.
                                MedcompRxDataWrapper medCompRxDataWrap = new MedcompRxDataWrapper(acctid, empid, locid, medComp.startDateTime.Value);
                                // Only the number of spectacle and contact lens prescriptions in
                                // the record is kept, not the prescriptions themselves.
                                medCompRxDataWrap.specRxCount = ValneVo.getCount<RX.SpectacleRX>(medComp.getSpectacleRXes());
                                medCompRxDataWrap.clRxCount = ValneVo.getCount<RX.ContactLensRX>(medComp.getContactLensRXes());

                                // Each wrapper is indexed four ways, by start time, by doctor, by
                                // location, and by doctor and location, each with start time as
                                // the final key, so the report can read any grouping without
                                // sorting again.
                                ValneVo.InsertIntoSortedList<MedcompRxDataWrapper>(ref taskData.ReportData.medcompRxDataWrap_startDateTimeSorted_list, medCompRxDataWrap, DataWrapper.CompareStartDateTime(), true);
                                ValneVo.InsertIntoSortedList<MedcompRxDataWrapper>(ref taskData.ReportData.medcompRxDataWrap_empidAndStartDateTimeSorted_list, medCompRxDataWrap, DataWrapper.CompareEmpidAndStartDateTime(), true);
                                ValneVo.InsertIntoSortedList<MedcompRxDataWrapper>(ref taskData.ReportData.medcompRxDataWrap_locidAndStartDateTimeSorted_list, medCompRxDataWrap, DataWrapper.CompareLocidAndStartDateTime(), true);
                                ValneVo.InsertIntoSortedList<MedcompRxDataWrapper>(ref taskData.ReportData.medcompRxDataWrap_empidAndLocidAndStartDateTimeSorted_list, medCompRxDataWrap, DataWrapper.CompareEmpidAndLocidAndStartDateTime(), true);
                            }
                        }

                        // Progress advances by the batch size whether or not the batch returned
                        // records.
                        progressTracker.incrementAction(ValneVo.getCount<Int32>(acctidSubList));
                    }
                    while (ValneVo.NotNullOrEmpty<Int32>(acctidList));
                }
            }



            // Frame orders are filtered by location only, with no employee criteria; each order
            // gets its doctor near the end of this method from records that start close to it.
            if (taskData.dataCategoryList.Contains(DataField.Financial_TotalFramesSold))
            {
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving patient IDs for frame order data in date range(s)");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.FramePageData);
                List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                MassPatientDataQuery.Input input = null;
                MassPatientDataQuery.Output output = null;
                List<Int32> acctid_list = null;
                input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.Acctid,
                                                        MassPatientDataQuery.Input.RetrievalMethod.ReadRows,
                                                        retrievalTable_list,
                                                        null,
                                                        join_table_list,
                                                        now,
                                                        null,
                                                        startDate,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        false,
                                                        taskData.threadWrap);
                input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                input.retrieval_locidList = locidList;
                output = null;
                mpdataQ = new MassPatientDataQuery();
                mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                if (output != null)
                {
                    // Frame order patients are also added to all four shared id lists, so their
                    // patient rows, medical records, invoices and appointments are fetched later
                    // to choose a doctor for each order.
                    ValneVo.InsertListIntoSortedList(ref acctid_list, output.acctidList, NORMETOInt.CompareNormal(), false);
                    ValneVo.InsertListIntoSortedList(ref patLocAcctidList, output.acctidList, NORMETOInt.CompareNormal(), false);
                    ValneVo.InsertListIntoSortedList(ref medCompAcctidList, output.acctidList, NORMETOInt.CompareNormal(), false);
                    ValneVo.InsertListIntoSortedList(ref invoiceAcctidList, output.acctidList, NORMETOInt.CompareNormal(), false);
                    ValneVo.InsertListIntoSortedList(ref startAcctidList, output.acctidList, NORMETOInt.CompareNormal(), false);
                }

                if (ValneVo.NotNullOrEmpty<Int32>(acctid_list))
                {
                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving all frame order data for patients with frame order data in date range(s)");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    // TotalActions is reset for this section; the bar now counts frame order
                    // patients only.
                    progressTracker.TotalActions = acctid_list.Count;
                    List<Int32> acctidList = ValneVo.getNewList<Int32>(acctid_list);
                    Int32 acctidCount = 0;

                    // Six FramePageData columns, tagged "framepage"; no employee column is read,
                    // because the doctor is set later.
                    List<SqlColumn> colList = null;
                    col.name = "acctid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, FramePageData.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "fpid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, FramePageData.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "day";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, FramePageData.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "status";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, FramePageData.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "locid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, FramePageData.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "fpdeleted";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, FramePageData.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    SqlColumnCollection framePage_colColl = new SqlColumnCollection(colList);
                    framePage_colColl.identifier = "framepage";

                    do
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        List<Int32> acctidSubList = ValneVo.GetRange<Int32>(acctidList, 0, 100);
                        ValneVo.RemoveRange<Int32>(acctidList, 0, 100);

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        acctidCount += ValneVo.getCount<Int32>(acctidSubList);

                        logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving frame order data, patients ", acctidCount.ToString(), " of ", acctid_list.Count.ToString());
                        NORMETOLog.printToLog(logStr);
                        progressTracker.addLog(logStr);

                        retrievalTable_list = null;
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.FramePageData);
                        join_table_list = null;
                        input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                retrievalTable_list,
                                                                null,
                                                                join_table_list,
                                                                now,
                                                                null,
                                                                now,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                acctidSubList,
                                                                null,
                                                                null,
                                                                false,
                                                                taskData.threadWrap);
                        ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input.retrievalTable_colColl_list, framePage_colColl, SqlColumnCollection.CompareIdentifier());
                        input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                        // The batch keeps the same location filter and date ranges as the id
                        // query.
                        input.retrieval_locidList = locidList;
                        output = null;
                        mpdataQ = new MassPatientDataQuery();
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }
                        mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                        if (ValneVo.NotNullOrEmpty<FramePageData>(output.output_framePageData_acctidAndFpidSorted_list))
                        {
                            logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "generating and organizing optimized frame order data");
                            NORMETOLog.printToLog(logStr);
                            progressTracker.addLog(logStr);

                            // Frame wrappers are indexed only by start time and by location here;
                            // the doctor-keyed lists are filled after each order has been given an
                            // empid.
                            for (Int32 i = 0; i < output.output_framePageData_acctidAndFpidSorted_list.Count; i++)
                            {
                                FramePageData framePageData = output.output_framePageData_acctidAndFpidSorted_list[i];
                                FramePageDataWrapper framePageDataWrap = new FramePageDataWrapper(framePageData);
                                if (framePageDataWrap.locid == 0)
                                {
                                    framePageDataWrap.locid = 1;
                                }

                                ValneVo.InsertIntoSortedList<FramePageDataWrapper>(ref taskData.ReportData.framePageDataWrap_startDateTimeSorted_list, framePageDataWrap, DataWrapper.CompareStartDateTime(), true);
                                ValneVo.InsertIntoSortedList<FramePageDataWrapper>(ref taskData.ReportData.framePageDataWrap_locidAndStartDateTimeSorted_list, framePageDataWrap, DataWrapper.CompareLocidAndStartDateTime(), true);
                            }
                        }

                        progressTracker.incrementAction(ValneVo.getCount<Int32>(acctidSubList));
                    }
                    while (ValneVo.NotNullOrEmpty<Int32>(acctidList));
                }
            }



            // Contact lens orders follow the frame order pattern: location-only filtering, ids
            // pooled into all four shared lists, and the doctor assigned at the end.
            if (taskData.dataCategoryList.Contains(DataField.Financial_TotalContactLensSold))
            {
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving patient IDs for contact lens order data in date range(s)");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.ContactOrder);
                List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                MassPatientDataQuery.Input input = null;
                MassPatientDataQuery.Output output = null;
                List<Int32> acctid_list = null;
                input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.Acctid,
                                                        MassPatientDataQuery.Input.RetrievalMethod.ReadRows,
                                                        retrievalTable_list,
                                                        null,
                                                        join_table_list,
                                                        now,
                                                        null,
                                                        startDate,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        false,
                                                        taskData.threadWrap);
                input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                input.retrieval_locidList = locidList;
                output = null;
                mpdataQ = new MassPatientDataQuery();
                mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                if (output != null)
                {
                    ValneVo.InsertListIntoSortedList(ref acctid_list, output.acctidList, NORMETOInt.CompareNormal(), false);
                    ValneVo.InsertListIntoSortedList(ref patLocAcctidList, output.acctidList, NORMETOInt.CompareNormal(), false);
                    ValneVo.InsertListIntoSortedList(ref medCompAcctidList, output.acctidList, NORMETOInt.CompareNormal(), false);
                    ValneVo.InsertListIntoSortedList(ref invoiceAcctidList, output.acctidList, NORMETOInt.CompareNormal(), false);
                    ValneVo.InsertListIntoSortedList(ref startAcctidList, output.acctidList, NORMETOInt.CompareNormal(), false);
                }

                if (ValneVo.NotNullOrEmpty<Int32>(acctid_list))
                {
                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving all contact lens order data for patients with contact lens order data in date range(s)");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    progressTracker.TotalActions = acctid_list.Count;
                    List<Int32> acctidList = ValneVo.getNewList<Int32>(acctid_list);
                    Int32 acctidCount = 0;

                    // Six ContactOrder columns, tagged "contorders"; like frame orders, no
                    // employee column is read.
                    List<SqlColumn> colList = null;
                    col.name = "status";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, ContactOrder.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "cldeleted";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, ContactOrder.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "locid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, ContactOrder.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "acctid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, ContactOrder.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "orderid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, ContactOrder.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "orderdt";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, ContactOrder.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    SqlColumnCollection contOrders_colColl = new SqlColumnCollection(colList);
                    contOrders_colColl.identifier = "contorders";

                    do
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        List<Int32> acctidSubList = ValneVo.GetRange<Int32>(acctidList, 0, 100);
                        ValneVo.RemoveRange<Int32>(acctidList, 0, 100);

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        acctidCount += ValneVo.getCount<Int32>(acctidSubList);

                        logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving contact lens order data, patients ", acctidCount.ToString(), " of ", acctid_list.Count.ToString());
                        NORMETOLog.printToLog(logStr);
                        progressTracker.addLog(logStr);

                        retrievalTable_list = null;
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.ContactOrder);
                        join_table_list = null;
                        input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                retrievalTable_list,
                                                                null,
                                                                join_table_list,
                                                                now,
                                                                null,
                                                                now,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                acctidSubList,
                                                                null,
                                                                null,
                                                                false,
                                                                taskData.threadWrap);
                        ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input.retrievalTable_colColl_list, contOrders_colColl, SqlColumnCollection.CompareIdentifier());
                        input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                        input.retrieval_locidList = locidList;
                        output = null;
                        mpdataQ = new MassPatientDataQuery();
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }
                        mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                        if (ValneVo.NotNullOrEmpty<ContactOrder>(output.output_contactOrder_acctidAndOrderIdSorted_list))
                        {
                            logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "generating and organizing optimized contact lens order data");
                            NORMETOLog.printToLog(logStr);
                            progressTracker.addLog(logStr);

                            // Orders arrive sorted by acctid and order id; each is wrapped and
                            // indexed by start time and by location only.
                            for (Int32 i = 0; i < output.output_contactOrder_acctidAndOrderIdSorted_list.Count; i++)
                            {
                                ContactOrder contOrder = output.output_contactOrder_acctidAndOrderIdSorted_list[i];
                                ContactOrderDataWrapper contOrderWrap = new ContactOrderDataWrapper(contOrder);
                                if (contOrderWrap.locid == 0)
                                {
                                    contOrderWrap.locid = 1;
                                }

                                ValneVo.InsertIntoSortedList<ContactOrderDataWrapper>(ref taskData.ReportData.contOrderDataWrap_startDateTimeSorted_list, contOrderWrap, DataWrapper.CompareStartDateTime(), true);
                                ValneVo.InsertIntoSortedList<ContactOrderDataWrapper>(ref taskData.ReportData.contOrderDataWrap_locidAndStartDateTimeSorted_list, contOrderWrap, DataWrapper.CompareLocidAndStartDateTime(), true);
                            }
                        }

                        progressTracker.incrementAction(ValneVo.getCount<Int32>(acctidSubList));
                    }
                    while (ValneVo.NotNullOrEmpty<Int32>(acctidList));
                }
            }



            // Patients with medical records or invoices in the date ranges are found by one id
            // query over both Mcs and Invoice, with the same ranges used for the billing side and
            // the criteria applied.
            if (taskData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsBySex)
            || taskData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByAgeRange)
            || taskData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByRace)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
            {
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving patient IDs for medical records and invoices in date range(s)");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Mcs);
                ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Invoice);
                List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                MassPatientDataQuery.Input input = null;
                MassPatientDataQuery.Output output = null;
                input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.Acctid,
                                                        MassPatientDataQuery.Input.RetrievalMethod.ReadRows,
                                                        retrievalTable_list,
                                                        null,
                                                        join_table_list,
                                                        now,
                                                        null,
                                                        startDate,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        false,
                                                        taskData.threadWrap);
                input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                input.billing_dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                input.retrieval_empLocCriteria_list = locEmpCriteria_list;
                output = null;
                mpdataQ = new MassPatientDataQuery();
                mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                // These ids join patLocAcctidList so their patient rows are read next; for the
                // race categories they also join medCompAcctidList, whose medical records carry
                // the race code.
                ValneVo.InsertListIntoSortedList(ref patLocAcctidList, output.acctidList, NORMETOInt.CompareNormal(), false);
                if (taskData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByRace)
                || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
                {
                    ValneVo.InsertListIntoSortedList(ref medCompAcctidList, output.acctidList, NORMETOInt.CompareNormal(), false);
                }
            }

            // Patient rows are read for everyone pooled in patLocAcctidList, which by now holds
            // the frame order, contact lens order and demographics patients, as the chosen
            // categories required.
            if (taskData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsBySex)
            || taskData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByAgeRange)
            || taskData.dataCategoryList.Contains(DataField.Financial_TotalFramesSold)
            || taskData.dataCategoryList.Contains(DataField.Financial_TotalContactLensSold)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex))
            {
                if (ValneVo.NotNullOrEmpty<Int32>(patLocAcctidList))
                {
                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving patient demographics based on patients with frame orders, contact lens orders and/or invoices in date range(s)");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                    List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                    MassPatientDataQuery.Input input = null;
                    MassPatientDataQuery.Output output = null;

                    // The bar now counts the pooled patients of this step.
                    progressTracker.TotalActions = patLocAcctidList.Count;
                    List<Int32> acctidList = ValneVo.getNewList<Int32>(patLocAcctidList);
                    Int32 acctidCount = 0;

                    // acctid is always read; sex, birthday and xml are added only for the
                    // categories that use them, which keeps each batch to the columns actually
                    // needed.
                    List<SqlColumn> colList = null;
                    col.name = "acctid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Patient.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    if (taskData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsBySex)
                    || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex))
                    {
                        col.name = "patient_sex";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Patient.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    }
                    if (taskData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByAgeRange))
                    {
                        col.name = "birthday";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Patient.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    }
                    if (taskData.dataCategoryList.Contains(DataField.Financial_TotalFramesSold)
                    || taskData.dataCategoryList.Contains(DataField.Financial_TotalContactLensSold))
                    {
                        // xml is read for frames and contact lenses because it holds the docEmpid
                        // value extracted below.
                        col.name = "xml";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Patient.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    }
                    SqlColumnCollection patients_colColl = new SqlColumnCollection(colList);
                    patients_colColl.identifier = "patients";

                    do
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        List<Int32> acctidSubList = ValneVo.GetRange<Int32>(acctidList, 0, 100);
                        ValneVo.RemoveRange<Int32>(acctidList, 0, 100);

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        acctidCount += ValneVo.getCount<Int32>(acctidSubList);

                        logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving patient demographics data, patients ", acctidCount.ToString(), " of ", patLocAcctidList.Count.ToString());
                        NORMETOLog.printToLog(logStr);
                        progressTracker.addLog(logStr);

                        retrievalTable_list = null;
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Patients);
                        join_table_list = null;
                        input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                retrievalTable_list,
                                                                null,
                                                                join_table_list,
                                                                now,
                                                                null,
                                                                now,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                acctidSubList,
                                                                null,
                                                                null,
                                                                false,
                                                                taskData.threadWrap);
                        // This batch input gets no date ranges or criteria, only the patient ids
                        // and the "patients" column collection.
                        ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input.retrievalTable_colColl_list, patients_colColl, SqlColumnCollection.CompareIdentifier());
                        output = null;
                        mpdataQ = new MassPatientDataQuery();
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }
                        mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                        if (ValneVo.NotNullOrEmpty<Patient>(output.output_patient_acctidSorted_list))
                        {
                            logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "generating and organizing optimized patient data");
                            NORMETOLog.printToLog(logStr);
                            progressTracker.addLog(logStr);

                            for (Int32 i = 0; i < output.output_patient_acctidSorted_list.Count; i++)
                            {
                                Patient patData = output.output_patient_acctidSorted_list[i];
                                // Each wrapper starts from the acctid; birthday and sex are copied
                                // even when their columns were not requested.
                                PatientDataWrapper patDataWrap = new PatientDataWrapper(patData.acctid);

                                patDataWrap.dateOfBirth = patData.birthday;
                                patDataWrap.sex = patData.patient_sex;
                                // docEmpid is used only at the end, for a frame or contact lens
                                // order that no nearby record could match, and only when it is
                                // above 0.
                                patDataWrap.docEmpid = CNIcomponent.getIntFromXML(patData.xml, "u");

                                if (patDataWrap.locid == 0)
                                {
                                    patDataWrap.locid = 1;
                                }
                                // Patients are kept sorted by acctid, the key the race step and
                                // the order attribution step search by.
                                ValneVo.InsertIntoSortedList(ref taskData.ReportData.patientDataWrap_acctidSorted_list, patDataWrap, PatientDataWrapper.CompareAcctid());
                            }
                        }

                        progressTracker.incrementAction(ValneVo.getCount<Int32>(acctidSubList));
                    }
                    while (ValneVo.NotNullOrEmpty<Int32>(acctidList));
                }
            }



            // Medical records of the pooled medCompAcctidList serve two uses: race codes for the
            // race categories, and candidate records for choosing the doctor of frame and contact
            // lens orders.
            if (taskData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByRace)
            || taskData.dataCategoryList.Contains(DataField.Financial_TotalFramesSold)
            || taskData.dataCategoryList.Contains(DataField.Financial_TotalContactLensSold)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
            {
                if (ValneVo.NotNullOrEmpty<Int32>(medCompAcctidList))
                {
                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving medical records based on patients with frame orders, contact lens orders and/or invoices in date range(s)");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                    ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Mcs);
                    List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                    MassPatientDataQuery.Input input = null;
                    MassPatientDataQuery.Output output = null;

                    // The bar now counts the pooled medical record patients.
                    progressTracker.TotalActions = medCompAcctidList.Count;
                    List<Int32> acctidList = ValneVo.getNewList<Int32>(medCompAcctidList);
                    Int32 acctidCount = 0;

                    // Six MedComp columns tagged "mcs", with xml added only when race is needed.
                    List<SqlColumn> colList = null;
                    col.name = "id";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "acctid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "medical_record_date";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "empid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "locid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "mr_start_time";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    if (taskData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByRace)
                    || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
                    {
                        col.name = "xml";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    }
                    SqlColumnCollection mcs_colColl = new SqlColumnCollection(colList);
                    mcs_colColl.identifier = "mcs";

                    do
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        List<Int32> acctidSubList = ValneVo.GetRange<Int32>(acctidList, 0, 100);
                        ValneVo.RemoveRange<Int32>(acctidList, 0, 100);

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        acctidCount += ValneVo.getCount<Int32>(acctidSubList);

                        logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving medical record data, patients ", acctidCount.ToString(), " of ", medCompAcctidList.Count.ToString());
                        NORMETOLog.printToLog(logStr);
                        progressTracker.addLog(logStr);

                        retrievalTable_list = null;
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Mcs);
                        join_table_list = null;
                        input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                retrievalTable_list,
                                                                null,
                                                                join_table_list,
                                                                now,
                                                                null,
                                                                now,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                acctidSubList,
                                                                null,
                                                                null,
                                                                false,
                                                                taskData.threadWrap);
                        // This batch input sets no date range or criteria lists, only the patient
                        // ids and the column collection.
                        ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input.retrievalTable_colColl_list, mcs_colColl, SqlColumnCollection.CompareIdentifier());
                        output = null;
                        mpdataQ = new MassPatientDataQuery();
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }
                        mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                        if (ValneVo.NotNullOrEmpty<MedComp>(output.output_mcs_acctidAndStartDateTimeSorted_list))
                        {
                            logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "generating and organizing optimized medical record data");
                            NORMETOLog.printToLog(logStr);
                            progressTracker.addLog(logStr);

                            for (Int32 i = 0; i < output.output_mcs_acctidAndStartDateTimeSorted_list.Count; i++)
                            {
                                MedComp medComp = output.output_mcs_acctidAndStartDateTimeSorted_list[i];

                                long sourceTableNumber = medComp.sourceTableNumber;
                                // id.Value and startDateTime.Value require every returned record
                                // to carry both.
                                long id = medComp.id.Value;
                                Int32 acctid = medComp.acctid;
                                Int32 empid = medComp.empid;
                                Int32 locid = medComp.locid;
                                MedcompDataWrapper medCompWrap = new MedcompDataWrapper(sourceTableNumber, id, acctid, empid, locid, medComp.startDateTime.Value);

                                // Race is read from xml under the key built from MedComp.FID_RACE
                                // followed by "r"; empty values and a bare "[]" are skipped,
                                // otherwise both brackets are removed. Example: "[X]" becomes "X".
                                String raceCodeStr = CNIcomponent.getStrFromXML(medComp.xml, MedComp.FID_RACE.ToString() + "r");
                                if (!String.IsNullOrEmpty(raceCodeStr) && !String.Equals(raceCodeStr, "[]"))
                                {
                                    medCompWrap.raceCodeStr = NORMETOString.replace(raceCodeStr, new List<String>() { "[", "]" }, String.Empty);
                                }

                                // All medical records go into one list keyed by source table
                                // number and id; the other orderings are built from it once both
                                // medical record sections have run.
                                ValneVo.InsertIntoSortedList<MedcompDataWrapper>(ref taskData.ReportData.medcompDataWrap_tableNumberAndIdSorted_list, medCompWrap, DataWrapper.CompareTableNumberAndId(), false);
                            }
                        }

                        progressTracker.incrementAction(ValneVo.getCount<Int32>(acctidSubList));
                    }
                    while (ValneVo.NotNullOrEmpty<Int32>(acctidList));
                }
            }



            // Medical records in the date ranges, filtered by criteria, are loaded for exam counts
            // and for the sex and age demographics.
            if (taskData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsBySex)
            || taskData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByAgeRange)
            || taskData.dataCategoryList.Contains(DataField.Records_NumberOfExamsMedComp))
            {
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving patient IDs for medical records in date range(s)");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Mcs);
                List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                MassPatientDataQuery.Input input = null;
                MassPatientDataQuery.Output output = null;
                List<Int32> acctid_list = null;
                input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.Acctid,
                                                        MassPatientDataQuery.Input.RetrievalMethod.ReadRows,
                                                        retrievalTable_list,
                                                        null,
                                                        join_table_list,
                                                        now,
                                                        null,
                                                        startDate,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        false,
                                                        taskData.threadWrap);
                input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                input.retrieval_empLocCriteria_list = locEmpCriteria_list;
                output = null;
                mpdataQ = new MassPatientDataQuery();
                mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                if (output != null)
                {
                    ValneVo.InsertListIntoSortedList(ref acctid_list, output.acctidList, NORMETOInt.CompareNormal(), false);
                }

                if (ValneVo.NotNullOrEmpty<Int32>(acctid_list))
                {
                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving all medical records for patients with medical records in date range(s)");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    // The bar is reset to this section's patient count.
                    progressTracker.TotalActions = acctid_list.Count;
                    List<Int32> acctidList = ValneVo.getNewList<Int32>(acctid_list);
                    Int32 acctidCount = 0;

                    List<SqlColumn> colList = null;
                    col.name = "id";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "acctid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "medical_record_date";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "empid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "locid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "mr_start_time";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, MedComp.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    // Same "mcs" tag as the race section, but without xml.
                    SqlColumnCollection mcs_colColl = new SqlColumnCollection(colList);
                    mcs_colColl.identifier = "mcs";



                    do
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        List<Int32> acctidSubList = ValneVo.GetRange<Int32>(acctidList, 0, 100);
                        ValneVo.RemoveRange<Int32>(acctidList, 0, 100);

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        acctidCount += ValneVo.getCount<Int32>(acctidSubList);

                        logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving medical records, patients ", acctidCount.ToString(), " of ", acctid_list.Count.ToString());
                        NORMETOLog.printToLog(logStr);
                        progressTracker.addLog(logStr);

                        retrievalTable_list = null;
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Mcs);
                        join_table_list = null;
                        input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                retrievalTable_list,
                                                                null,
                                                                join_table_list,
                                                                now,
                                                                null,
                                                                now,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                acctidSubList,
                                                                null,
                                                                null,
                                                                false,
                                                                taskData.threadWrap);
                        input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                        input.retrieval_empLocCriteria_list = locEmpCriteria_list;
                        ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input.retrievalTable_colColl_list, mcs_colColl, SqlColumnCollection.CompareIdentifier());
                        output = null;
                        mpdataQ = new MassPatientDataQuery();
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }
                        mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                        if (ValneVo.NotNullOrEmpty<MedComp>(output.output_mcs_acctidAndStartDateTimeSorted_list))
                        {
                            logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "generating and organizing optimized medical record data");
                            NORMETOLog.printToLog(logStr);
                            progressTracker.addLog(logStr);

                            for (Int32 i = 0; i < output.output_mcs_acctidAndStartDateTimeSorted_list.Count; i++)
                            {
                                MedComp medComp = output.output_mcs_acctidAndStartDateTimeSorted_list[i];

                                long sourceTableNumber = medComp.sourceTableNumber;
                                long id = medComp.id.Value;
                                Int32 acctid = medComp.acctid;
                                Int32 empid = medComp.empid;
                                Int32 locid = medComp.locid;
                                MedcompDataWrapper medCompWrap = new MedcompDataWrapper(sourceTableNumber, id, acctid, empid, locid, medComp.startDateTime.Value);

                                // Records go into the same table-number-and-id list the race
                                // section fills.
                                ValneVo.InsertIntoSortedList<MedcompDataWrapper>(ref taskData.ReportData.medcompDataWrap_tableNumberAndIdSorted_list, medCompWrap, DataWrapper.CompareTableNumberAndId(), false);
                            }
                        }

                        progressTracker.incrementAction(ValneVo.getCount<Int32>(acctidSubList));
                    }
                    while (ValneVo.NotNullOrEmpty<Int32>(acctidList));
                }
            }



            // Once both medical record sections are done, the combined list is copied into five
            // more orderings. For frames and contact lenses the records also join the patEmpRecord
            // lists, which later hold invoices and appointments too and are searched when an order
            // is matched to a doctor.
            if (ValneVo.NotNullOrEmpty<MedcompDataWrapper>(taskData.ReportData.medcompDataWrap_tableNumberAndIdSorted_list))
            {
                ValneVo.InsertListIntoSortedList<MedcompDataWrapper>(ref taskData.ReportData.medcompDataWrap_acctidAndStartDateTimeSorted_list, taskData.ReportData.medcompDataWrap_tableNumberAndIdSorted_list, DataWrapper.CompareAcctidAndStartDateTime(), true);
                ValneVo.InsertListIntoSortedList<MedcompDataWrapper>(ref taskData.ReportData.medcompDataWrap_startDateTimeSorted_list, taskData.ReportData.medcompDataWrap_tableNumberAndIdSorted_list, DataWrapper.CompareStartDateTime(), true);
                ValneVo.InsertListIntoSortedList<MedcompDataWrapper>(ref taskData.ReportData.medcompDataWrap_empidAndStartDateTimeSorted_list, taskData.ReportData.medcompDataWrap_tableNumberAndIdSorted_list, DataWrapper.CompareEmpidAndStartDateTime(), true);
                ValneVo.InsertListIntoSortedList<MedcompDataWrapper>(ref taskData.ReportData.medcompDataWrap_locidAndStartDateTimeSorted_list, taskData.ReportData.medcompDataWrap_tableNumberAndIdSorted_list, DataWrapper.CompareLocidAndStartDateTime(), true);
                ValneVo.InsertListIntoSortedList<MedcompDataWrapper>(ref taskData.ReportData.medcompDataWrap_empidAndLocidAndStartDateTimeSorted_list, taskData.ReportData.medcompDataWrap_tableNumberAndIdSorted_list, DataWrapper.CompareEmpidAndLocidAndStartDateTime(), true);

                if (taskData.dataCategoryList.Contains(DataField.Financial_TotalFramesSold)
                || taskData.dataCategoryList.Contains(DataField.Financial_TotalContactLensSold))
                {
                    // Casting to the base type lets medical record wrappers share a DataWrapper
                    // list with invoice and appointment wrappers.
                    List<DataWrapper> patEmpRecords = ValneVo.CastListToBase<MedcompDataWrapper, DataWrapper>(taskData.ReportData.medcompDataWrap_tableNumberAndIdSorted_list);
                    ValneVo.InsertListIntoSortedList<DataWrapper>(
                                                ref taskData.ReportData.patEmpRecordDataWrap_startDateTimeSorted_list,
                                                patEmpRecords,
                                                DataWrapper.CompareStartDateTime(), true);
                    ValneVo.InsertListIntoSortedList<DataWrapper>(
                                                ref taskData.ReportData.patEmpRecordDataWrap_locidAndStartDateTimeSorted_list,
                                                patEmpRecords,
                                                DataWrapper.CompareLocidAndStartDateTime(), true);
                }
            }



            // Invoices in the date ranges are loaded for every financial, diagnosis and crossover
            // category that depends on them, together with their transactions and payments when
            // those categories need them.
            if (taskData.dataCategoryList.Contains(DataField.Financial_TotalBilledOutPerBillingCategory)
            || taskData.dataCategoryList.Contains(DataField.Financial_TotalRevenuePerBillingCategory)
            || taskData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnInvoiceDate)
            || taskData.dataCategoryList.Contains(DataField.Financial_AverageRevenuePerPatient)
            || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfPatientsInAccountsReceivable)
            || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable)
            || taskData.dataCategoryList.Contains(DataField.Financial_TotalForPatientsInAccountsReceivable)
            || taskData.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable)
            || taskData.dataCategoryList.Contains(DataField.Records_TopDiagCodesUsedInvoice)
            || taskData.dataCategoryList.Contains(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
            {
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving patient IDs for invoices in date range(s)");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Invoice);
                List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                MassPatientDataQuery.Input input = null;
                MassPatientDataQuery.Output output = null;
                List<Int32> acctid_list = null;
                input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.Acctid,
                                                        MassPatientDataQuery.Input.RetrievalMethod.ReadRows,
                                                        retrievalTable_list,
                                                        null,
                                                        join_table_list,
                                                        now,
                                                        null,
                                                        startDate,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        false,
                                                        taskData.threadWrap);
                input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                input.retrieval_empLocCriteria_list = locEmpCriteria_list;
                output = null;
                mpdataQ = new MassPatientDataQuery();
                mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                if (output != null)
                {
                    ValneVo.InsertListIntoSortedList(ref acctid_list, output.acctidList, NORMETOInt.CompareNormal(), false);
                    // For revenue by sex or race the invoice patients are also merged into the
                    // shared id lists.
                    if (taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex)
                    || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
                    {
                        ValneVo.InsertListIntoSortedList(ref patLocAcctidList, output.acctidList, NORMETOInt.CompareNormal(), false);
                    }
                    if (taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
                    {
                        ValneVo.InsertListIntoSortedList(ref medCompAcctidList, output.acctidList, NORMETOInt.CompareNormal(), false);
                    }
                }

                if (ValneVo.NotNullOrEmpty<Int32>(acctid_list))
                {
                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving all invoices for patients with invoices in date range(s)");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    // The bar now counts invoice patients.
                    progressTracker.TotalActions = acctid_list.Count;
                    List<Int32> acctidList = ValneVo.getNewList<Int32>(acctid_list);
                    Int32 acctidCount = 0;

                    // Each column collection is built once for the whole section; trans_data and
                    // trans_pay stay null when their categories are not requested.
                    SqlColumnCollection invoice_colColl = null;
                    SqlColumnCollection trans_data_colColl = null;
                    SqlColumnCollection trans_pay_colColl = null;

                    retrievalTable_list = null;
                    ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Invoice);
                    List<SqlColumn> colList = null;

                    // Seven invoice columns, plus xml only for the diagnosis code category.
                    col.name = "invoiceid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "acctid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "day";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "void_day";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "empid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "locid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "quote";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    if (taskData.dataCategoryList.Contains(DataField.Records_TopDiagCodesUsedInvoice))
                    {
                        col.name = "xml";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    }
                    invoice_colColl = new SqlColumnCollection(colList);
                    invoice_colColl.identifier = "invoice";



                    // Transactions and payments are read by a second input that joins on Invoice;
                    // retrievalTable_list2 ends up naming TransData, TransPay, both or neither,
                    // depending on the categories.
                    List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list2 = null;
                    List<MassPatientDataQuery.Input.JoinOnTable> join_table_list2 = null;
                    // Billed-out, receivable and billed-versus-appointments categories need
                    // transaction rows with the seven columns below, tagged "trans_data".
                    if (taskData.dataCategoryList.Contains(DataField.Financial_TotalBilledOutPerBillingCategory)
                    || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfPatientsInAccountsReceivable)
                    || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable)
                    || taskData.dataCategoryList.Contains(DataField.Financial_TotalForPatientsInAccountsReceivable)
                    || taskData.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable)
                    || taskData.dataCategoryList.Contains(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut))
                    {
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list2, MassPatientDataQuery.Input.RetrievalTable.TransData);
                        ValneVo.AddValue<MassPatientDataQuery.Input.JoinOnTable>(ref join_table_list2, MassPatientDataQuery.Input.JoinOnTable.Invoice);

                        colList = null;
                        col.name = "transid";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Trans.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "invoiceid";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Trans.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "pat_bal";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Trans.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "ins_bal";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Trans.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "insid";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Trans.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "bc";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Trans.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "type";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Trans.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        trans_data_colColl = new SqlColumnCollection(colList);
                        trans_data_colColl.identifier = "trans_data";
                    }
                    // Revenue, receivable and revenue-per-patient categories need payment rows,
                    // including their day, tagged "trans_pay".
                    if (taskData.dataCategoryList.Contains(DataField.Financial_TotalRevenuePerBillingCategory)
                    || taskData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnInvoiceDate)
                    || taskData.dataCategoryList.Contains(DataField.Financial_AverageRevenuePerPatient)
                    || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfPatientsInAccountsReceivable)
                    || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable)
                    || taskData.dataCategoryList.Contains(DataField.Financial_TotalForPatientsInAccountsReceivable)
                    || taskData.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable)
                    || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot)
                    || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex)
                    || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
                    {
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list2, MassPatientDataQuery.Input.RetrievalTable.TransPay);
                        ValneVo.AddValue<MassPatientDataQuery.Input.JoinOnTable>(ref join_table_list2, MassPatientDataQuery.Input.JoinOnTable.Invoice);

                        colList = null;
                        col.name = "day";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "transid";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "invoiceid";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "pat_bal";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "ins_bal";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "insid";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "type";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        trans_pay_colColl = new SqlColumnCollection(colList);
                        trans_pay_colColl.identifier = "trans_pay";
                    }



                    do
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        List<Int32> acctidSubList = ValneVo.GetRange<Int32>(acctidList, 0, 100);
                        ValneVo.RemoveRange<Int32>(acctidList, 0, 100);

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        acctidCount += ValneVo.getCount<Int32>(acctidSubList);

                        logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving invoice data, patients ", acctidCount.ToString(), " of ", acctid_list.Count.ToString());
                        NORMETOLog.printToLog(logStr);
                        progressTracker.addLog(logStr);

                        retrievalTable_list = null;
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Invoice);
                        join_table_list = null;
                        input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                retrievalTable_list,
                                                                null,
                                                                join_table_list,
                                                                now,
                                                                null,
                                                                now,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                acctidSubList,
                                                                null,
                                                                null,
                                                                false,
                                                                taskData.threadWrap);
                        ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input.retrievalTable_colColl_list, invoice_colColl, SqlColumnCollection.CompareIdentifier());

                        // input2 is built in every batch even when retrievalTable_list2 is empty;
                        // it is run further down only when it names at least one table.
                        MassPatientDataQuery.Input input2 = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                retrievalTable_list2,
                                                                null,
                                                                join_table_list2,
                                                                now,
                                                                null,
                                                                now,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                acctidSubList,
                                                                null,
                                                                null,
                                                                false,
                                                                taskData.threadWrap);
                        // The collections are attached under the same category tests used to build
                        // them, so only collections that exist are inserted.
                        if (taskData.dataCategoryList.Contains(DataField.Financial_TotalBilledOutPerBillingCategory)
                        || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfPatientsInAccountsReceivable)
                        || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable)
                        || taskData.dataCategoryList.Contains(DataField.Financial_TotalForPatientsInAccountsReceivable)
                        || taskData.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable)
                        || taskData.dataCategoryList.Contains(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut))
                        {
                            ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input2.retrievalTable_colColl_list, trans_data_colColl, SqlColumnCollection.CompareIdentifier());
                        }

                        if (taskData.dataCategoryList.Contains(DataField.Financial_TotalRevenuePerBillingCategory)
                        || taskData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnInvoiceDate)
                        || taskData.dataCategoryList.Contains(DataField.Financial_AverageRevenuePerPatient)
                        || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfPatientsInAccountsReceivable)
                        || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable)
                        || taskData.dataCategoryList.Contains(DataField.Financial_TotalForPatientsInAccountsReceivable)
                        || taskData.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable)
                        || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot)
                        || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex)
                        || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
                        {
                            ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input2.retrievalTable_colColl_list, trans_pay_colColl, SqlColumnCollection.CompareIdentifier());
                        }

                        // Invoices are filtered by the date ranges both as data and as billing
                        // ranges, and by the criteria; input2 receives the same ranges and
                        // criteria as join filters, applied through its Invoice join.
                        input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                        input.billing_dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                        input.retrieval_empLocCriteria_list = locEmpCriteria_list;
                        input2.join_startEndDateTime_list = taskData.dateTimeStartEndList;
                        input2.join_empLocCriteria_list = locEmpCriteria_list;
                        output = null;
                        mpdataQ = new MassPatientDataQuery();
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }
                        mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                        // The transaction query runs only when the batch returned invoices and
                        // input2 names a table; output2 then holds transactions and payments
                        // sorted by invoice id and transaction id.
                        if (ValneVo.NotNullOrEmpty<Invoice>(output.output_inv_acctidAndDateTimeSorted_list))
                        {
                            MassPatientDataQuery.Output output2 = null;
                            if (input2 != null
                            && ValneVo.NotNullOrEmpty<MassPatientDataQuery.Input.RetrievalTable>(input2.retrievalTable_list))
                            {
                                mpdataQ = new MassPatientDataQuery();
                                mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input2, out output2);
                            }

                            // trans and transP are reused search probes; only invoiceid is set
                            // before each search.
                            Trans trans = new Trans();
                            TransP transP = new TransP();

                            for (Int32 i = 0; i < output.output_inv_acctidAndDateTimeSorted_list.Count; i++)
                            {
                                Invoice invoice = output.output_inv_acctidAndDateTimeSorted_list[i];
                                InvoiceDataWrapper invoiceWrap = new InvoiceDataWrapper(invoice);
                                if (taskData.dataCategoryList.Contains(DataField.Records_TopDiagCodesUsedInvoice))
                                {
                                    // Diagnosis codes are read from the invoice only for the
                                    // top-diagnosis category.
                                    invoiceWrap.diagCodeList = DiagCode.convertDiagCodes(ValneVo.ToArray<DiagCode>(invoice.Diags));
                                }
                                if (invoiceWrap.locid == 0)
                                {
                                    invoiceWrap.locid = 1;
                                }

                                // Invoice wrappers are indexed four ways with id as the last key,
                                // so invoices at the same start time keep a fixed order.
                                ValneVo.InsertIntoSortedList<InvoiceDataWrapper>(ref taskData.ReportData.invDataWrap_startDateTimeAndIdSorted_list, invoiceWrap, DataWrapper.CompareStartDateTimeAndId(), false);
                                ValneVo.InsertIntoSortedList<InvoiceDataWrapper>(ref taskData.ReportData.invDataWrap_empidAndStartDateTimeAndIdSorted_list, invoiceWrap, DataWrapper.CompareEmpidAndStartDateTimeAndId(), false);
                                ValneVo.InsertIntoSortedList<InvoiceDataWrapper>(ref taskData.ReportData.invDataWrap_locidAndStartDateTimeAndIdSorted_list, invoiceWrap, DataWrapper.CompareLocidAndStartDateTimeAndId(), false);
                                ValneVo.InsertIntoSortedList<InvoiceDataWrapper>(ref taskData.ReportData.invDataWrap_empidAndLocidAndStartDateTimeAndIdSorted_list, invoiceWrap, DataWrapper.CompareEmpidAndLocidAndStartDateTimeAndId(), false);

                                if (taskData.dataCategoryList.Contains(DataField.Financial_TotalBilledOutPerBillingCategory)
                                || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfPatientsInAccountsReceivable)
                                || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable)
                                || taskData.dataCategoryList.Contains(DataField.Financial_TotalForPatientsInAccountsReceivable)
                                || taskData.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable)
                                || taskData.dataCategoryList.Contains(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut))
                                {
                                    // Transactions whose invoiceid matches are attached to the
                                    // invoice wrapper only; they get no report-wide list.
                                    if (ValneVo.NotNullOrEmpty<Trans>(output2.output_transData_invoiceIdAndTransIdSorted_list))
                                    {
                                        // The invoice id is cast to Int32 to fit the Trans
                                        // invoiceid field the search compares.
                                        trans.invoiceid = (Int32)invoice.id.Value;
                                        List<Trans> transList = ValneVo.SearchList_GetAllMatching(trans, output2.output_transData_invoiceIdAndTransIdSorted_list, Trans.CompareInvoiceId());
                                        if (ValneVo.NotNullOrEmpty<Trans>(transList))
                                        {
                                            for (Int32 j = 0; j < transList.Count; j++)
                                            {
                                                TransDataWrapper transWrap = new TransDataWrapper(transList[j]);
                                                ValneVo.Add<TransDataWrapper>(ref invoiceWrap.transDataWrapList, transWrap);
                                            }
                                        }
                                    }
                                }
                                if (taskData.dataCategoryList.Contains(DataField.Financial_TotalRevenuePerBillingCategory)
                                || taskData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnInvoiceDate)
                                || taskData.dataCategoryList.Contains(DataField.Financial_AverageRevenuePerPatient)
                                || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfPatientsInAccountsReceivable)
                                || taskData.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable)
                                || taskData.dataCategoryList.Contains(DataField.Financial_TotalForPatientsInAccountsReceivable)
                                || taskData.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable)
                                || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot)
                                || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex)
                                || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
                                {
                                    if (ValneVo.NotNullOrEmpty<TransP>(output2.output_transPay_invoiceIdAndTransIdSorted_list))
                                    {
                                        transP.invoiceid = (Int32)invoice.id.Value;
                                        List<TransP> transPList = ValneVo.SearchList_GetAllMatching(transP, output2.output_transPay_invoiceIdAndTransIdSorted_list, TransP.CompareInvoiceId());
                                        if (ValneVo.NotNullOrEmpty<TransP>(transPList))
                                        {
                                            for (Int32 j = 0; j < transPList.Count; j++)
                                            {
                                                // Each payment wrapper receives its invoice wrapper,
                                                // is attached to that invoice, and is also indexed
                                                // four ways across the report, ending with start
                                                // time, invoice id and id.
                                                TransPayDataWrapper transpWrap = new TransPayDataWrapper(transPList[j], invoiceWrap);
                                                ValneVo.Add<TransPayDataWrapper>(ref invoiceWrap.transPayDataWrapList, transpWrap);
                                                ValneVo.InsertIntoSortedList<TransPayDataWrapper>(ref taskData.ReportData.transPayDataWrap_startDateTimeAndInvoiceIdAndIdSorted_list, transpWrap, TransPayDataWrapper.CompareStartDateTimeAndInvoiceIdAndId(), false);
                                                ValneVo.InsertIntoSortedList<TransPayDataWrapper>(ref taskData.ReportData.transPayDataWrap_empidAndStartDateTimeAndInvoiceIdAndIdSorted_list, transpWrap, TransPayDataWrapper.CompareEmpidAndStartDateTimeAndInvoiceIdAndId(), false);
                                                ValneVo.InsertIntoSortedList<TransPayDataWrapper>(ref taskData.ReportData.transPayDataWrap_locidAndStartDateTimeAndInvoiceIdAndIdSorted_list, transpWrap, TransPayDataWrapper.CompareLocidAndStartDateTimeAndInvoiceIdAndId(), false);
                                                ValneVo.InsertIntoSortedList<TransPayDataWrapper>(ref taskData.ReportData.transPayDataWrap_empidAndLocidAndStartDateTimeAndInvoiceIdAndIdSorted_list, transpWrap, TransPayDataWrapper.CompareEmpidAndLocidAndStartDateTimeAndInvoiceIdAndId(), false);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        progressTracker.incrementAction(ValneVo.getCount<Int32>(acctidSubList));
                    }
                    while (ValneVo.NotNullOrEmpty<Int32>(acctidList));
                }
            }

            // Revenue by payment date uses the opposite filter: invoices are chosen because their
            // payments fall in the date ranges, whatever the invoice date.
            if (taskData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnPaymentDate))
            {
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving patient IDs for invoices with payments in date range(s)");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Invoice);
                List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                // The id query joins Invoice to TransPay and places the date ranges on the join
                // rather than on the invoices.
                ValneVo.Add<MassPatientDataQuery.Input.JoinOnTable>(ref join_table_list, MassPatientDataQuery.Input.JoinOnTable.TransPay);
                MassPatientDataQuery.Input input = null;
                MassPatientDataQuery.Output output = null;
                List<Int32> acctid_list = null;
                input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.Acctid,
                                                        MassPatientDataQuery.Input.RetrievalMethod.ReadRows,
                                                        retrievalTable_list,
                                                        null,
                                                        join_table_list,
                                                        now,
                                                        null,
                                                        startDate,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        false,
                                                        taskData.threadWrap);
                input.join_startEndDateTime_list = taskData.dateTimeStartEndList;
                input.retrieval_empLocCriteria_list = locEmpCriteria_list;
                output = null;
                mpdataQ = new MassPatientDataQuery();
                mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                if (output != null)
                {
                    ValneVo.InsertListIntoSortedList(ref acctid_list, output.acctidList, NORMETOInt.CompareNormal(), false);
                }

                if (ValneVo.NotNullOrEmpty<Int32>(acctid_list))
                {
                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving all invoices for patients with invoices with payments in date range(s)");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    // The bar now counts patients with payments in range.
                    progressTracker.TotalActions = acctid_list.Count;
                    List<Int32> acctidList = ValneVo.getNewList<Int32>(acctid_list);
                    Int32 acctidCount = 0;

                    SqlColumnCollection invoice_colColl = null;
                    SqlColumnCollection trans_pay_colColl = null;

                    retrievalTable_list = null;
                    ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Invoice);
                    List<SqlColumn> colList = null;

                    col.name = "invoiceid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "acctid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "day";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "void_day";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "empid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "locid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "quote";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    // Same seven invoice columns as the invoice-date section, without xml.
                    invoice_colColl = new SqlColumnCollection(colList);
                    invoice_colColl.identifier = "invoice";



                    List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list2 = null;
                    List<MassPatientDataQuery.Input.JoinOnTable> join_table_list2 = null;
                    // This test repeats the section's own condition, so the payment collection is
                    // built whenever this code is reached.
                    if (taskData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnPaymentDate))
                    {
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list2, MassPatientDataQuery.Input.RetrievalTable.TransPay);
                        ValneVo.Add<MassPatientDataQuery.Input.JoinOnTable>(ref join_table_list2, MassPatientDataQuery.Input.JoinOnTable.Invoice);

                        colList = null;
                        col.name = "day";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "transid";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "invoiceid";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "pat_bal";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "ins_bal";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "insid";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        col.name = "type";
                        ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, TransP.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                        trans_pay_colColl = new SqlColumnCollection(colList);
                        trans_pay_colColl.identifier = "trans_pay";
                    }



                    do
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        List<Int32> acctidSubList = ValneVo.GetRange<Int32>(acctidList, 0, 100);
                        ValneVo.RemoveRange<Int32>(acctidList, 0, 100);

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        acctidCount += ValneVo.getCount<Int32>(acctidSubList);

                        logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving invoice data, patients ", acctidCount.ToString(), " of ", acctid_list.Count.ToString());
                        NORMETOLog.printToLog(logStr);
                        progressTracker.addLog(logStr);

                        retrievalTable_list = null;
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Invoice);
                        join_table_list = null;
                        input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                retrievalTable_list,
                                                                null,
                                                                join_table_list,
                                                                now,
                                                                null,
                                                                now,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                acctidSubList,
                                                                null,
                                                                null,
                                                                false,
                                                                taskData.threadWrap);
                        MassPatientDataQuery.Input input2 = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                retrievalTable_list2,
                                                                null,
                                                                join_table_list2,
                                                                now,
                                                                null,
                                                                now,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                acctidSubList,
                                                                null,
                                                                null,
                                                                false,
                                                                taskData.threadWrap);
                        ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input.retrievalTable_colColl_list, invoice_colColl, SqlColumnCollection.CompareIdentifier());
                        if (taskData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnPaymentDate))
                        {
                            ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input2.retrievalTable_colColl_list, trans_pay_colColl, SqlColumnCollection.CompareIdentifier());
                        }

                        // Payments are limited through where_startEndDateTime_list here, whereas
                        // the invoice-date section passes the ranges as join filters.
                        input.join_startEndDateTime_list = taskData.dateTimeStartEndList;
                        input.retrieval_empLocCriteria_list = locEmpCriteria_list;
                        input2.join_empLocCriteria_list = locEmpCriteria_list;
                        input2.where_startEndDateTime_list = taskData.dateTimeStartEndList;
                        output = null;
                        mpdataQ = new MassPatientDataQuery();
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }
                        mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                        if (ValneVo.NotNullOrEmpty<Invoice>(output.output_inv_acctidAndDateTimeSorted_list))
                        {
                            MassPatientDataQuery.Output output2 = null;
                            if (input2 != null
                            && ValneVo.NotNullOrEmpty<MassPatientDataQuery.Input.RetrievalTable>(input2.retrievalTable_list))
                            {
                                mpdataQ = new MassPatientDataQuery();
                                mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input2, out output2);
                            }

                            TransP transP = new TransP();

                            // These invoices go into the same four invoice lists the invoice-date
                            // section fills.
                            for (Int32 i = 0; i < output.output_inv_acctidAndDateTimeSorted_list.Count; i++)
                            {
                                Invoice invoice = output.output_inv_acctidAndDateTimeSorted_list[i];
                                InvoiceDataWrapper invoiceWrap = new InvoiceDataWrapper(invoice);
                                if (invoiceWrap.locid == 0)
                                {
                                    invoiceWrap.locid = 1;
                                }

                                ValneVo.InsertIntoSortedList<InvoiceDataWrapper>(ref taskData.ReportData.invDataWrap_startDateTimeAndIdSorted_list, invoiceWrap, DataWrapper.CompareStartDateTimeAndId(), false);
                                ValneVo.InsertIntoSortedList<InvoiceDataWrapper>(ref taskData.ReportData.invDataWrap_empidAndStartDateTimeAndIdSorted_list, invoiceWrap, DataWrapper.CompareEmpidAndStartDateTimeAndId(), false);
                                ValneVo.InsertIntoSortedList<InvoiceDataWrapper>(ref taskData.ReportData.invDataWrap_locidAndStartDateTimeAndIdSorted_list, invoiceWrap, DataWrapper.CompareLocidAndStartDateTimeAndId(), false);
                                ValneVo.InsertIntoSortedList<InvoiceDataWrapper>(ref taskData.ReportData.invDataWrap_empidAndLocidAndStartDateTimeAndIdSorted_list, invoiceWrap, DataWrapper.CompareEmpidAndLocidAndStartDateTimeAndId(), false);

                                // Payments are attached to their invoice and indexed the same four
                                // ways as in the invoice-date section.
                                if (taskData.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnPaymentDate)
                                && ValneVo.NotNullOrEmpty<TransP>(output2.output_transPay_invoiceIdAndTransIdSorted_list))
                                {
                                    transP.invoiceid = (Int32)invoice.id.Value;
                                    List<TransP> transPList = ValneVo.SearchList_GetAllMatching(transP, output2.output_transPay_invoiceIdAndTransIdSorted_list, TransP.CompareInvoiceId());
                                    if (ValneVo.NotNullOrEmpty<TransP>(transPList))
                                    {
                                        for (Int32 j = 0; j < transPList.Count; j++)
                                        {
                                            TransPayDataWrapper transpWrap = new TransPayDataWrapper(transPList[j], invoiceWrap);
                                            ValneVo.Add<TransPayDataWrapper>(ref invoiceWrap.transPayDataWrapList, transpWrap);
                                            ValneVo.InsertIntoSortedList<TransPayDataWrapper>(ref taskData.ReportData.transPayDataWrap_startDateTimeAndInvoiceIdAndIdSorted_list, transpWrap, TransPayDataWrapper.CompareStartDateTimeAndInvoiceIdAndId(), false);
                                            ValneVo.InsertIntoSortedList<TransPayDataWrapper>(ref taskData.ReportData.transPayDataWrap_empidAndStartDateTimeAndInvoiceIdAndIdSorted_list, transpWrap, TransPayDataWrapper.CompareEmpidAndStartDateTimeAndInvoiceIdAndId(), false);
                                            ValneVo.InsertIntoSortedList<TransPayDataWrapper>(ref taskData.ReportData.transPayDataWrap_locidAndStartDateTimeAndInvoiceIdAndIdSorted_list, transpWrap, TransPayDataWrapper.CompareLocidAndStartDateTimeAndInvoiceIdAndId(), false);
                                            ValneVo.InsertIntoSortedList<TransPayDataWrapper>(ref taskData.ReportData.transPayDataWrap_empidAndLocidAndStartDateTimeAndInvoiceIdAndIdSorted_list, transpWrap, TransPayDataWrapper.CompareEmpidAndLocidAndStartDateTimeAndInvoiceIdAndId(), false);
                                        }
                                    }
                                }
                            }
                        }

                        progressTracker.incrementAction(ValneVo.getCount<Int32>(acctidSubList));
                    }
                    while (ValneVo.NotNullOrEmpty<Int32>(acctidList));
                }
            }



            // Invoices of frame and contact lens patients are loaded only as candidates for
            // choosing a doctor; they go into the patEmpRecord lists and nowhere else.
            if (taskData.dataCategoryList.Contains(DataField.Financial_TotalFramesSold)
            || taskData.dataCategoryList.Contains(DataField.Financial_TotalContactLensSold))
            {
                if (ValneVo.NotNullOrEmpty<Int32>(invoiceAcctidList))
                {
                    List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                    List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                    MassPatientDataQuery.Input input = null;
                    MassPatientDataQuery.Output output = null;
                    output = null;

                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving all invoices for patients with invoices in date range(s)");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    // The bar now counts the pooled invoice patients.
                    progressTracker.TotalActions = invoiceAcctidList.Count;
                    List<Int32> acctidList = ValneVo.getNewList<Int32>(invoiceAcctidList);
                    Int32 acctidCount = 0;

                    SqlColumnCollection invoice_colColl = null;

                    List<SqlColumn> colList = null;
                    col.name = "invoiceid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "acctid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "day";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "void_day";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "empid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "locid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "quote";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Invoice.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    invoice_colColl = new SqlColumnCollection(colList);
                    invoice_colColl.identifier = "invoice";



                    do
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        List<Int32> acctidSubList = ValneVo.GetRange<Int32>(acctidList, 0, 100);
                        ValneVo.RemoveRange<Int32>(acctidList, 0, 100);

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        acctidCount += ValneVo.getCount<Int32>(acctidSubList);

                        logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving invoice data, patients ", acctidCount.ToString(), " of ", invoiceAcctidList.Count.ToString());
                        NORMETOLog.printToLog(logStr);
                        progressTracker.addLog(logStr);

                        retrievalTable_list = null;
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Invoice);
                        join_table_list = null;
                        input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                retrievalTable_list,
                                                                null,
                                                                join_table_list,
                                                                now,
                                                                null,
                                                                now,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                acctidSubList,
                                                                null,
                                                                null,
                                                                false,
                                                                taskData.threadWrap);
                        // This batch input carries no date range or criteria lists, only the
                        // patient ids and the "invoice" column collection.
                        ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input.retrievalTable_colColl_list, invoice_colColl, SqlColumnCollection.CompareIdentifier());
                        output = null;
                        mpdataQ = new MassPatientDataQuery();
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }
                        mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                        if (ValneVo.NotNullOrEmpty<Invoice>(output.output_inv_acctidAndDateTimeSorted_list))
                        {

                            for (Int32 i = 0; i < output.output_inv_acctidAndDateTimeSorted_list.Count; i++)
                            {
                                Invoice invoice = output.output_inv_acctidAndDateTimeSorted_list[i];
                                InvoiceDataWrapper invoiceWrap = new InvoiceDataWrapper(invoice);
                                if (invoiceWrap.locid == 0)
                                {
                                    invoiceWrap.locid = 1;
                                }

                                // InvoiceDataWrapper is stored in the base DataWrapper lists next
                                // to medical records and appointments.
                                ValneVo.InsertIntoSortedList<DataWrapper>(ref taskData.ReportData.patEmpRecordDataWrap_startDateTimeSorted_list, invoiceWrap, DataWrapper.CompareStartDateTime(), true);
                                ValneVo.InsertIntoSortedList<DataWrapper>(ref taskData.ReportData.patEmpRecordDataWrap_locidAndStartDateTimeSorted_list, invoiceWrap, DataWrapper.CompareLocidAndStartDateTime(), true);
                            }
                        }

                        progressTracker.incrementAction(ValneVo.getCount<Int32>(acctidSubList));
                    }
                    while (ValneVo.NotNullOrEmpty<Int32>(acctidList));
                }
            }



            // Appointments in the date ranges, filtered by criteria, feed every appointment count
            // and both appointment crossovers.
            if (taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentSlotsAvailable)
            || taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsOfEachType)
            || taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsBooked)
            || taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsOfEachStatus)
            || taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentsBookedOnlineSye)
            || taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfWalkIns)
            || taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAverageDaysBeforeAppointments)
            || taskData.dataCategoryList.Contains(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot))
            {
                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving patient IDs for appointments in date range(s)");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Appts);
                List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                MassPatientDataQuery.Input input = null;
                MassPatientDataQuery.Output output = null;
                List<Int32> acctid_list = null;
                input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.Acctid,
                                                        MassPatientDataQuery.Input.RetrievalMethod.ReadRows,
                                                        retrievalTable_list,
                                                        null,
                                                        join_table_list,
                                                        now,
                                                        null,
                                                        startDate,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        false,
                                                        taskData.threadWrap);
                input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                input.retrieval_empLocCriteria_list = locEmpCriteria_list;
                output = null;
                mpdataQ = new MassPatientDataQuery();
                mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                if (output != null)
                {
                    ValneVo.InsertListIntoSortedList(ref acctid_list, output.acctidList, NORMETOInt.CompareNormal(), false);
                }

                if (ValneVo.NotNullOrEmpty<Int32>(acctid_list))
                {
                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving all appointments for patients with appointments in date range(s)");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    // The bar now counts patients with appointments.
                    progressTracker.TotalActions = acctid_list.Count;
                    List<Int32> acctidList = ValneVo.getNewList<Int32>(acctid_list);
                    Int32 acctidCount = 0;

                    // Thirteen Schedule columns tagged "appts", including created_date and xml.
                    List<SqlColumn> colList = null;
                    col.name = "schedid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "acctid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "empid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "mdate";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "mtime";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "showed";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "si";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "signedout";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "deleted";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "eppointid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "locid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "created_date";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "xml";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    SqlColumnCollection appts_colColl = new SqlColumnCollection(colList);
                    appts_colColl.identifier = "appts";



                    do
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        List<Int32> acctidSubList = ValneVo.GetRange<Int32>(acctidList, 0, 100);
                        ValneVo.RemoveRange<Int32>(acctidList, 0, 100);

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        acctidCount += ValneVo.getCount<Int32>(acctidSubList);

                        logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving appointment data, patients ", acctidCount.ToString(), " of ", acctid_list.Count.ToString());
                        NORMETOLog.printToLog(logStr);
                        progressTracker.addLog(logStr);

                        retrievalTable_list = null;
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Appts);
                        join_table_list = null;
                        input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                retrievalTable_list,
                                                                null,
                                                                join_table_list,
                                                                now,
                                                                null,
                                                                now,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                acctidSubList,
                                                                null,
                                                                null,
                                                                false,
                                                                taskData.threadWrap);
                        ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input.retrievalTable_colColl_list, appts_colColl, SqlColumnCollection.CompareIdentifier());
                        input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                        input.retrieval_empLocCriteria_list = locEmpCriteria_list;
                        output = null;
                        mpdataQ = new MassPatientDataQuery();
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }
                        mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                        if (ValneVo.NotNullOrEmpty<Schedule>(output.output_appt_acctidAndDateTimeSorted_list))
                        {
                            logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "generating and organizing optimized appointment data");
                            NORMETOLog.printToLog(logStr);
                            progressTracker.addLog(logStr);

                            for (Int32 i = 0; i < output.output_appt_acctidAndDateTimeSorted_list.Count; i++)
                            {
                                Schedule sched = output.output_appt_acctidAndDateTimeSorted_list[i];
                                AppointmentDataWrapper apptWrap = new AppointmentDataWrapper(sched);
                                if (apptWrap.locid == 0)
                                {
                                    apptWrap.locid = 1;
                                }

                                // Appointment wrappers are indexed four ways like medical records,
                                // keyed on start time last.
                                ValneVo.InsertIntoSortedList<AppointmentDataWrapper>(ref taskData.ReportData.apptDataWrap_startDateTimeSorted_list, apptWrap, DataWrapper.CompareStartDateTime(), true);
                                ValneVo.InsertIntoSortedList<AppointmentDataWrapper>(ref taskData.ReportData.apptDataWrap_empidAndStartDateTimeSorted_list, apptWrap, DataWrapper.CompareEmpidAndStartDateTime(), true);
                                ValneVo.InsertIntoSortedList<AppointmentDataWrapper>(ref taskData.ReportData.apptDataWrap_locidAndStartDateTimeSorted_list, apptWrap, DataWrapper.CompareLocidAndStartDateTime(), true);
                                ValneVo.InsertIntoSortedList<AppointmentDataWrapper>(ref taskData.ReportData.apptDataWrap_empidAndLocidAndStartDateTimeSorted_list, apptWrap, DataWrapper.CompareEmpidAndLocidAndStartDateTime(), true);
                            }
                        }

                        progressTracker.incrementAction(ValneVo.getCount<Int32>(acctidSubList));
                    }
                    while (ValneVo.NotNullOrEmpty<Int32>(acctidList));
                }
            }

            // Appointments of frame and contact lens patients are read with only seven columns and
            // no date range or criteria, and stored only as candidates for choosing an order's
            // doctor.
            if (taskData.dataCategoryList.Contains(DataField.Financial_TotalFramesSold)
            || taskData.dataCategoryList.Contains(DataField.Financial_TotalContactLensSold))
            {
                if (ValneVo.NotNullOrEmpty<Int32>(startAcctidList))
                {
                    List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                    List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                    MassPatientDataQuery.Input input = null;
                    MassPatientDataQuery.Output output = null;
                    output = null;

                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving all appointments for patients with appointments in date range(s)");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    // The bar now counts the pooled appointment patients.
                    progressTracker.TotalActions = startAcctidList.Count;
                    List<Int32> acctidList = ValneVo.getNewList<Int32>(startAcctidList);
                    Int32 acctidCount = 0;

                    List<SqlColumn> colList = null;
                    col.name = "schedid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "acctid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "empid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "mdate";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "mtime";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "deleted";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    col.name = "locid";
                    ValneVo.InsertIntoSortedList(ref colList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(col, Schedule.SqlColumnListStatic, SqlColumn.CompareName()), SqlColumn.CompareName());
                    SqlColumnCollection appts_colColl = new SqlColumnCollection(colList);
                    appts_colColl.identifier = "appts";



                    do
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        List<Int32> acctidSubList = ValneVo.GetRange<Int32>(acctidList, 0, 100);
                        ValneVo.RemoveRange<Int32>(acctidList, 0, 100);

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }

                        acctidCount += ValneVo.getCount<Int32>(acctidSubList);

                        logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving appointment data, patients ", acctidCount.ToString(), " of ", startAcctidList.Count.ToString());
                        NORMETOLog.printToLog(logStr);
                        progressTracker.addLog(logStr);

                        retrievalTable_list = null;
                        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.Appts);
                        join_table_list = null;
                        input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                retrievalTable_list,
                                                                null,
                                                                join_table_list,
                                                                now,
                                                                null,
                                                                now,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                acctidSubList,
                                                                null,
                                                                null,
                                                                false,
                                                                taskData.threadWrap);
                        ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input.retrievalTable_colColl_list, appts_colColl, SqlColumnCollection.CompareIdentifier());
                        output = null;
                        mpdataQ = new MassPatientDataQuery();
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            return;
                        }
                        mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                        if (ValneVo.NotNullOrEmpty<Schedule>(output.output_appt_acctidAndDateTimeSorted_list))
                        {
                            logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "generating and organizing optimized appointment data");
                            NORMETOLog.printToLog(logStr);
                            progressTracker.addLog(logStr);

                            for (Int32 i = 0; i < output.output_appt_acctidAndDateTimeSorted_list.Count; i++)
                            {
                                Schedule sched = output.output_appt_acctidAndDateTimeSorted_list[i];
                                AppointmentDataWrapper apptWrap = new AppointmentDataWrapper(sched);
                                if (apptWrap.locid == 0)
                                {
                                    apptWrap.locid = 1;
                                }

                                ValneVo.InsertIntoSortedList<DataWrapper>(ref taskData.ReportData.patEmpRecordDataWrap_startDateTimeSorted_list, apptWrap, DataWrapper.CompareStartDateTime(), true);
                                ValneVo.InsertIntoSortedList<DataWrapper>(ref taskData.ReportData.patEmpRecordDataWrap_locidAndStartDateTimeSorted_list, apptWrap, DataWrapper.CompareLocidAndStartDateTime(), true);
                            }
                        }

                        progressTracker.incrementAction(ValneVo.getCount<Int32>(acctidSubList));
                    }
                    while (ValneVo.NotNullOrEmpty<Int32>(acctidList));
                }
            }



            // outputList gathers the two schedule outputs so they can be merged into one before
            // the per-doctor work.
            List<MassPatientDataQuery.Output> outputList = null;

            // Doctor schedules are needed for slot counts and revenue per slot. The first query
            // reads every EmpSched column, filtered only by the criteria.
            if (taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentSlotsAvailable)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot))
            {
                if (ThreadWrapper.cancelled(taskData.threadWrap)) { return; }

                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving doctor schedules (1)");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.EmpSched);
                List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                MassPatientDataQuery.Input input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                                    MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                                    retrievalTable_list,
                                                                                    null,
                                                                                    join_table_list,
                                                                                    now,
                                                                                    null,
                                                                                    now,
                                                                                    null,
                                                                                    null,
                                                                                    null,
                                                                                    null,
                                                                                    null,
                                                                                    null,
                                                                                    null,
                                                                                    null,
                                                                                    false,
                                                                                    taskData.threadWrap);
                // The column collection is built from the full EmpSched column list and tagged
                // "empsched".
                SqlColumnCollection empsched_colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(EmpSched.SqlColumnListStatic));
                empsched_colColl.identifier = "empsched";
                ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input.retrievalTable_colColl_list, empsched_colColl, SqlColumnCollection.CompareIdentifier());
                input.retrieval_empLocCriteria_list = locEmpCriteria_list;

                MassPatientDataQuery.Output output = null;
                mpdataQ = new MassPatientDataQuery();
                if (ThreadWrapper.cancelled(taskData.threadWrap))
                {
                    return;
                }
                mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                ValneVo.Add<MassPatientDataQuery.Output>(ref outputList, output);
            }

            List<EmpSchedDay> empSchedDay_list = null;
            // The second query reads every EmpSchedDay column for the date ranges, again with the
            // criteria.
            if (taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentSlotsAvailable)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot))
            {
                if (ThreadWrapper.cancelled(taskData.threadWrap)) { return; }

                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "retrieving doctor schedules (2)");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                List<MassPatientDataQuery.Input.RetrievalTable> retrievalTable_list = null;
                ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTable_list, MassPatientDataQuery.Input.RetrievalTable.EmpSchedDay);
                List<MassPatientDataQuery.Input.JoinOnTable> join_table_list = null;
                MassPatientDataQuery.Input input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                                                                    MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                                                                    retrievalTable_list,
                                                                                    null,
                                                                                    join_table_list,
                                                                                    now,
                                                                                    null,
                                                                                    now,
                                                                                    null,
                                                                                    null,
                                                                                    null,
                                                                                    null,
                                                                                    null,
                                                                                    null,
                                                                                    null,
                                                                                    null,
                                                                                    false,
                                                                                    taskData.threadWrap);
                SqlColumnCollection empschedday_colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(EmpSchedDay.SqlColumnListStatic));
                empschedday_colColl.identifier = "empschedday";
                ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref input.retrievalTable_colColl_list, empschedday_colColl, SqlColumnCollection.CompareIdentifier());
                input.dataRetrieval_startEndDateTime_list = taskData.dateTimeStartEndList;
                input.retrieval_empLocCriteria_list = locEmpCriteria_list;

                MassPatientDataQuery.Output output = null;
                mpdataQ = new MassPatientDataQuery();
                if (ThreadWrapper.cancelled(taskData.threadWrap))
                {
                    return;
                }
                mpdataQ.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input, out output);
                ValneVo.Add<MassPatientDataQuery.Output>(ref outputList, output);
            }

            // All database reads are finished here; the rest only combines data already in memory,
            // apart from the location list read below.
            logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "done retrieving data from database");
            NORMETOLog.printToLog(logStr);
            progressTracker.addLog(logStr);

            // Cancellation is checked between the log messages so a stop request does not wait for
            // the combining step.
            if (ThreadWrapper.cancelled(taskData.threadWrap)) { return; }

            logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "combining data");
            NORMETOLog.printToLog(logStr);
            progressTracker.addLog(logStr);

            if (ThreadWrapper.cancelled(taskData.threadWrap)) { return; }

            // The combined output supplies both schedule lists sorted by empid, location and day.
            if (taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentSlotsAvailable)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot))
            {
                if (ThreadWrapper.cancelled(taskData.threadWrap)) { return; }

                logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "analyzing and organizing doctor schedule data");
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                List<EmpSched> empSched_list;
                List<EmpSchedDay> combinedEmpSchedDay_list;
                MassPatientDataQuery.Output output_combined = null;

                // combine merges the outputs in outputList into output_combined, which starts null
                // and is filled through ref.
                MassPatientDataQuery.Output.combine(ref output_combined, outputList, taskData.threadWrap);
                empSched_list = output_combined.output_empSched_empidAndLocidAndDaySorted_list;
                combinedEmpSchedDay_list = output_combined.output_empSchedDay_empidAndLocidAndDaySorted_list;

                // Every location returned by the application data container is walked, not only
                // the selected ones, sorted by locid.
                List<NORMETOLocation> loc_list = NORMETOAdmin.Admin.AppDataCont.getLocations(true, true);
                ValneVo.Sort<NORMETOLocation>(ref loc_list, NORMETOLocation.CompareLocid());

                // getUniqueForPeriod is called once per location, doctor and date range. Example:
                // 3 locations, 4 doctors and 2 ranges make 24 calls. docEmpList must not be null
                // here, since foreach over null throws.
                foreach (NORMETOLocation loc in loc_list)
                {
                    foreach (Employee doctor in taskData.docEmpList)
                    {
                        foreach (DateTimeStartEnd startEnd in taskData.dateTimeStartEndList)
                        {
                            Int32 empid = doctor.empid;
                            Int32 locid = loc.locid;
                            // Schedules are narrowed to the doctor first; the location and the
                            // period are applied inside getUniqueForPeriod.
                            EmpSched search_empSched = new EmpSched();
                            search_empSched.empid = empid;
                            List<EmpSched> empSched_sublist1 = ValneVo.SearchList_GetAllMatching(search_empSched,
                                                                                                    empSched_list,
                                                                                                    EmpSched.CompareEmpid());

                            EmpSchedDay search_empSchedDay = new EmpSchedDay();
                            search_empSchedDay.empid = empid;
                            List<EmpSchedDay> empSchedDay_sublist1 = ValneVo.SearchList_GetAllMatching(search_empSchedDay,
                                                                                                        combinedEmpSchedDay_list,
                                                                                                        EmpSchedDay.CompareEmpid());
                            // startTime and endTime must both be set on every range, because
                            // .Value throws otherwise. The period is computed in Schedule mode.
                            List<EmpSchedDay> empSchedDay_sublist2 = EmpSchedDayWrapper.getEmpSchedDayList(
                                                                            ValneVo.CastListToDerived<Record, EmpSchedDayWrapper>(
                                                                                EmpSchedDayWrapper.getUniqueForPeriod(
                                                                                                        NORMETOAdmin.Admin,
                                                                                                        empid,
                                                                                                        locid, //location Id
                                                                                                        startEnd.startTime.Value, //start day
                                                                                                        startEnd.endTime.Value, //end day
                                                                                                        EmpSched.Mode.Schedule,
                                                                                                        false,
                                                                                                        empSched_sublist1,
                                                                                                        empSchedDay_sublist1)));
                            // Each result is merged into empSchedDay_list, kept sorted by empid,
                            // locid and date time.
                            ValneVo.InsertListIntoSortedList<EmpSchedDay>(ref empSchedDay_list, empSchedDay_sublist2, NORMETOObject.CompareEmpidAndLocidAndDateTime(), false);
                        }
                    }
                }
            }

            // Race is resolved per patient from that patient's medical records, so every patient
            // with a record first gets a wrapper.
            if (taskData.dataCategoryList.Contains(DataField.Demographics_NumberOfPatientsByRace)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
            {
                if (ValneVo.NotNullOrEmpty<MedcompDataWrapper>(taskData.ReportData.medcompDataWrap_acctidAndStartDateTimeSorted_list))
                {
                    PatientDataWrapper patDataWrapToSearch = new PatientDataWrapper();
                    MedcompDataWrapper medCompToSearch;
                    SelectableItem raceSiToSearch = new SelectableItem();
                    for (Int32 i = 0; i < taskData.ReportData.medcompDataWrap_acctidAndStartDateTimeSorted_list.Count; i++)
                    {
                        MedcompDataWrapper medCompWrap = taskData.ReportData.medcompDataWrap_acctidAndStartDateTimeSorted_list[i];
                        patDataWrapToSearch.acctid = medCompWrap.acctid;
                        // Patients not met in the demographics step are added with only acctid
                        // set.
                        if (ValneVo.SearchList_GetFirstMatching<PatientDataWrapper>(patDataWrapToSearch, taskData.ReportData.patientDataWrap_acctidSorted_list, PatientDataWrapper.CompareAcctid()) == null)
                        {
                            PatientDataWrapper patDataWrap = new PatientDataWrapper();
                            patDataWrap.acctid = medCompWrap.acctid;
                            ValneVo.InsertIntoSortedList<PatientDataWrapper>(ref taskData.ReportData.patientDataWrap_acctidSorted_list, patDataWrap, PatientDataWrapper.CompareAcctid());
                        }
                    }

                    // medCompToSearch is a reused probe; only acctid changes between searches.
                    medCompToSearch = new MedcompDataWrapper();
                    for (Int32 i = 0; i < taskData.ReportData.patientDataWrap_acctidSorted_list.Count; i++)
                    {
                        PatientDataWrapper patDataWrap = taskData.ReportData.patientDataWrap_acctidSorted_list[i];
                        medCompToSearch.acctid = patDataWrap.acctid;
                        List<MedcompDataWrapper> medCompList = ValneVo.SearchList_GetAllMatching(medCompToSearch, taskData.ReportData.medcompDataWrap_acctidAndStartDateTimeSorted_list, MedcompDataWrapper.CompareAcctid());
                        if (ValneVo.NotNullOrEmpty(medCompList))
                        {
                            // Records are walked from last to first, which in this
                            // acctid-then-start ordering means latest first; the first race code
                            // found in the race code list wins. Example: a March record with no
                            // code and a January record with code "A" give "A".
                            for (Int32 j = medCompList.Count - 1; j >= 0; j--)
                            {
                                MedcompDataWrapper medCompWrap = medCompList[j];
                                if (!String.IsNullOrEmpty(medCompWrap.raceCodeStr))
                                {
                                    raceSiToSearch.Code = medCompWrap.raceCodeStr;
                                    SelectableItem raceSi = ValneVo.SearchList_GetFirstMatching(raceSiToSearch, SelectableItem.getRaceCodeSortedList(), SelectableItem.CompareCode());
                                    if (raceSi != null)
                                    {
                                        patDataWrap.raceSi = raceSi;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Each schedule day becomes a wrapper holding its empid, location, day and time list,
            // indexed by doctor, by location and by both.
            if (taskData.dataCategoryList.Contains(DataField.Appointments_NumberOfAppointmentSlotsAvailable)
            || taskData.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerAppointmentSlot))
            {
                if (ValneVo.NotNullOrEmpty<EmpSchedDay>(empSchedDay_list))
                {
                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "generating and organizing optimized doctor schedule data");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    for (Int32 i = 0; i < empSchedDay_list.Count; i++)
                    {
                        EmpSchedDay empSchedDay = empSchedDay_list[i];

                        Int32 empid = empSchedDay.empid;
                        Int32 locid = empSchedDay.locid;
                        // day.Value requires every schedule day to have a date.
                        EmpSchedDataWrapper empSchedWrap = new EmpSchedDataWrapper(empid, locid, empSchedDay.day.Value, empSchedDay.getTimeList());
                        if (empSchedWrap.locid == 0)
                        {
                            empSchedWrap.locid = 1;
                        }
                        ValneVo.InsertIntoSortedList<EmpSchedDataWrapper>(ref taskData.ReportData.empSchedDataWrap_empidAndStartDateTimeSorted_list, empSchedWrap, DataWrapper.CompareEmpidAndStartDateTime(), true);
                        ValneVo.InsertIntoSortedList<EmpSchedDataWrapper>(ref taskData.ReportData.empSchedDataWrap_locidAndStartDateTimeSorted_list, empSchedWrap, DataWrapper.CompareLocidAndStartDateTime(), true);
                        ValneVo.InsertIntoSortedList<EmpSchedDataWrapper>(ref taskData.ReportData.empSchedDataWrap_empidAndLocidAndStartDateTimeSorted_list, empSchedWrap, DataWrapper.CompareEmpidAndLocidAndStartDateTime(), true);
                    }
                }
            }



            // Each frame order gets a doctor: the nearest starting record at the same location
            // among the gathered medical records, invoices and appointments; failing that, the
            // nearest among all of them; failing that, the patient's docEmpid when above 0.
            // Otherwise the order keeps its empid.
            if (taskData.dataCategoryList.Contains(DataField.Financial_TotalFramesSold))
            {
                if (ValneVo.NotNullOrEmpty<FramePageDataWrapper>(taskData.ReportData.framePageDataWrap_startDateTimeSorted_list))
                {
                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "generating and organizing optimized frame order data");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    PatientDataWrapper patData = new PatientDataWrapper();
                    for (Int32 i = 0; i < taskData.ReportData.framePageDataWrap_startDateTimeSorted_list.Count; i++)
                    {
                        FramePageDataWrapper framePageDataWrap = taskData.ReportData.framePageDataWrap_startDateTimeSorted_list[i];
                        if (framePageDataWrap.locid == 0)
                        {
                            framePageDataWrap.locid = 1;
                        }
                        // A DataWrapper with only locid set is the probe for CompareLocid,
                        // returning every candidate record at the order's location.
                        List<DataWrapper> loc_medCompDataWrapList = ValneVo.SearchList_GetAllMatching<DataWrapper>(new DataWrapper() { locid = framePageDataWrap.locid }, taskData.ReportData.patEmpRecordDataWrap_locidAndStartDateTimeSorted_list, DataWrapper.CompareLocid());
                        // The selected doctors' empids are passed along with the order's start
                        // time and the candidates; a null result sends the search to the full
                        // list.
                        DataWrapper startingWrap = DataWrapper.getStartingNearestToDate(taskData.threadWrap, framePageDataWrap.startDateTime, loc_medCompDataWrapList, unique_empidList_selDoc);
                        if (startingWrap == null)
                        {
                            startingWrap = DataWrapper.getStartingNearestToDate(taskData.threadWrap, framePageDataWrap.startDateTime, taskData.ReportData.patEmpRecordDataWrap_startDateTimeSorted_list, unique_empidList_selDoc);
                        }

                        if (startingWrap != null)
                        {
                            framePageDataWrap.empid = startingWrap.empid;
                        }
                        else
                        {
                            // patData is a reused probe; only acctid is set before each search.
                            patData.acctid = framePageDataWrap.acctid;
                            PatientDataWrapper currentPatientFromList = ValneVo.SearchList_GetFirstMatching<PatientDataWrapper>(patData, taskData.ReportData.patientDataWrap_acctidSorted_list, PatientDataWrapper.CompareAcctid());
                            // A docEmpid of 0 or below is ignored, leaving the order's own empid.
                            if (currentPatientFromList != null
                            && currentPatientFromList.docEmpid > 0)
                            {
                                framePageDataWrap.empid = currentPatientFromList.docEmpid;
                            }
                        }
                        // Orders are indexed by doctor only after assignment, so these two lists
                        // reflect the final empid.
                        ValneVo.InsertIntoSortedList<FramePageDataWrapper>(ref taskData.ReportData.framePageDataWrap_empidAndStartDateTimeSorted_list, framePageDataWrap, DataWrapper.CompareEmpidAndStartDateTime(), true);
                        ValneVo.InsertIntoSortedList<FramePageDataWrapper>(ref taskData.ReportData.framePageDataWrap_empidAndLocidAndStartDateTimeSorted_list, framePageDataWrap, DataWrapper.CompareEmpidAndLocidAndStartDateTime(), true);
                    }
                }
            }



            // Contact lens orders get a doctor by the same three-step rule as frame orders, then
            // join the doctor-keyed lists.
            if (taskData.dataCategoryList.Contains(DataField.Financial_TotalContactLensSold))
            {
                if (ValneVo.NotNullOrEmpty<ContactOrderDataWrapper>(taskData.ReportData.contOrderDataWrap_startDateTimeSorted_list))
                {
                    logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "generating and organizing optimized contact lens order data");
                    NORMETOLog.printToLog(logStr);
                    progressTracker.addLog(logStr);

                    PatientDataWrapper patData = new PatientDataWrapper();
                    for (Int32 i = 0; i < taskData.ReportData.contOrderDataWrap_startDateTimeSorted_list.Count; i++)
                    {
                        ContactOrderDataWrapper contOrderWrap = taskData.ReportData.contOrderDataWrap_startDateTimeSorted_list[i];
                        if (contOrderWrap.locid == 0)
                        {
                            contOrderWrap.locid = 1;
                        }
                        List<DataWrapper> loc_medCompDataWrapList = ValneVo.SearchList_GetAllMatching<DataWrapper>(new DataWrapper() { locid = contOrderWrap.locid }, taskData.ReportData.patEmpRecordDataWrap_locidAndStartDateTimeSorted_list, DataWrapper.CompareLocid());
                        DataWrapper startingWrap = DataWrapper.getStartingNearestToDate(taskData.threadWrap, contOrderWrap.startDateTime, loc_medCompDataWrapList, unique_empidList_selDoc);
                        if (startingWrap == null)
                        {
                            startingWrap = DataWrapper.getStartingNearestToDate(taskData.threadWrap, contOrderWrap.startDateTime, taskData.ReportData.patEmpRecordDataWrap_startDateTimeSorted_list, unique_empidList_selDoc);
                        }

                        if (startingWrap != null)
                        {
                            contOrderWrap.empid = startingWrap.empid;
                        }
                        else
                        {
                            patData.acctid = contOrderWrap.acctid;
                            PatientDataWrapper currentPatientFromList = ValneVo.SearchList_GetFirstMatching<PatientDataWrapper>(patData, taskData.ReportData.patientDataWrap_acctidSorted_list, PatientDataWrapper.CompareAcctid());
                            if (currentPatientFromList != null
                            && currentPatientFromList.docEmpid > 0)
                            {
                                contOrderWrap.empid = currentPatientFromList.docEmpid;
                            }
                        }
                        ValneVo.InsertIntoSortedList<ContactOrderDataWrapper>(ref taskData.ReportData.contOrderDataWrap_empidAndStartDateTimeSorted_list, contOrderWrap, DataWrapper.CompareEmpidAndStartDateTime(), true);
                        ValneVo.InsertIntoSortedList<ContactOrderDataWrapper>(ref taskData.ReportData.contOrderDataWrap_empidAndLocidAndStartDateTimeSorted_list, contOrderWrap, DataWrapper.CompareEmpidAndLocidAndStartDateTime(), true);
                    }
                }
            }



            // The final message goes to the progress view first and then to the log.
            logStr = string.Concat(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true), "complete");
            progressTracker.addLog(logStr);
            NORMETOLog.printToLog(logStr);
        }
    }
}
