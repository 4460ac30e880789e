/*
 * Builds and maintains the in-memory company schedule shown by the scheduler page: a list of
 * EmployeeSchedule columns, each holding template blocks and appointments for one provider and
 * day. LoadCompSchedule rebuilds the whole list from the database for the selected calendar view
 * (daily, weekly or monthly). MergeInUpdatedSchedules patches individual schedule rows into the
 * existing columns without a full reload. The constructor starts one background helper,
 * AppointmentSync or SchedulerRefresh, passing it this instance; LoadCompSchedule disables sync
 * and stops the refresh while it queries, re-enables sync once a view's data is fetched, and
 * restarts the refresh at the end. Dispose tears everything down on the UI thread, and Settings
 * supplies the display rules, provider list and status colors used throughout.
 */
using normeto.libs;
using normeto.opti.utilities;
using IxraRio.Models;
using IxraRio.Views;
using NORMETO_WPF_UI;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using IxraRio.ViewModels;

namespace IxraRio
{
    /// <summary>
    /// Derives from ObservableObject so property setters go through SetField; the teardown work
    /// required by IDisposable is split between DisposeInstance and Dispose below.
    /// </summary>
    public class CompanySchedule : ObservableObject, IDisposable
    {
        /// <summary>
        /// The backing collection of schedule columns is getter-only, so the instance never changes
        /// and EmployeeSchedulesView stays attached to it; every reload clears and refills it
        /// instead of replacing it.
        /// </summary>
        public ObservableCollection<EmployeeSchedule> EmployeeSchedules { get; } = new ObservableCollection<EmployeeSchedule>();

        public CompanySchedule()
        {
            // The view is created over EmployeeSchedules before the background helper is
            // constructed, so it already exists when that helper starts.
            EmployeeSchedulesView = new ListCollectionView(EmployeeSchedules);

            // Only one of appointmentSync or schedulerRefresh is created; the rest of the class
            // tests each field for null instead of checking IsAvailable again.
            if (AppointmentSync.IsAvailable)
            {
                appointmentSync = new AppointmentSync(this);
                appointmentSync.Start();
            }
            else
            {
                schedulerRefresh = new SchedulerRefresh(this);
                schedulerRefresh.Start();
            }
        }

        /// <summary>
        /// The finalizer runs Dispose, which marshals work to the UI thread, then clears the
        /// schedules and drops Settings.
        /// </summary>
        ~CompanySchedule()
        {
            Dispose();

            EmployeeSchedules.Clear();
            Settings = null;
        }

        /// <summary>
        /// Hours added on each side of the company day; with CompanyStartTime 8:00 and
        /// CompanyEndTime 17:00, the default of 1 widens the range to 7:00–18:00.
        /// </summary>
        int _bufferHoursBeforeAfter = 1;
        public int BufferHoursBeforeAfter
        {
            get=> _bufferHoursBeforeAfter;
            set => SetField(ref _bufferHoursBeforeAfter, value);
        }
        DateTime _companyEndTime;
        public DateTime CompanyEndTime
        {
            get => _companyEndTime;
            set => SetField(ref _companyEndTime, value);
        }

        DateTime _companyStartTime;
        public DateTime CompanyStartTime
        {
            get => _companyStartTime;
            set => SetField(ref _companyStartTime, value);
        }

        ListCollectionView _employeeSchedulesView;
        public ListCollectionView EmployeeSchedulesView
        {
            get => _employeeSchedulesView;
            private set => SetField(ref _employeeSchedulesView, value);
        }

        int _interval;
        public int Interval
        {
            get=> _interval;
            set => SetField(ref _interval, value);
        }

        SchedulerSettings _settings;
        public SchedulerSettings Settings
        {
            get => _settings;
            set => SetField(ref _settings, value);
        }

        AppointmentSync.SyncStatus _syncStatus;
        public AppointmentSync.SyncStatus SyncStatus
        {
            get => _syncStatus;
            set => SetField(ref _syncStatus, value);
        }

        /// <summary>
        /// Flag the page watches in order to redraw; LoadCompSchedule sets it to true after
        /// rebuilding the columns, and also when no day schedules were found.
        /// </summary>
        bool _refreshPage;
        public bool RefreshPage
        {
            get => _refreshPage;
            set
            {
                // The explicit OnPropertyChanged below fires on every assignment whatever SetField
                // does, so assigning true again still signals a redraw.
                SetField(ref _refreshPage, value);
                OnPropertyChanged("RefreshPage");
            }
        }

        AppointmentSync appointmentSync;
        SchedulerRefresh schedulerRefresh;
        /// <summary>
        /// Receives the audit wrapper out-parameter from each schedule query and, in monthly view,
        /// the wrapper built for the viewed patient IDs; each load overwrites it.
        /// </summary>
        normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapAppts = null;

        /// <summary>
        /// Releases resources without emptying the collection. It disposes whichever background
        /// helper exists and calls DisposeInstance on each column. It then nulls the colors on the
        /// settings' appointment types and statuses and detaches the view from EmployeeSchedules.
        /// Dispose calls it first, then disposes and removes the columns.
        /// </summary>
        public void DisposeInstance()
        {
            if (appointmentSync != null)
            {
                appointmentSync.Dispose();
                appointmentSync = null;
            }
            if (schedulerRefresh != null)
            {
                schedulerRefresh.Dispose();
                schedulerRefresh = null;
            }
            if (EmployeeSchedules != null)
            {
                foreach (EmployeeSchedule es in EmployeeSchedules)
                {
                    es.DisposeInstance();
                }
            }
            if (_settings.AppointmentTypes != null)
            {
                foreach (ScheduleApptType st in _settings.AppointmentTypes)
                {
                    st.Color = null;
                }
            }
            if (_settings.AppointmentStatuses != null)
            {
                foreach (ScheduleApptStatus ss in _settings.AppointmentStatuses)
                {
                    ss.Color = null;
                }
            }

            if (EmployeeSchedulesView != null)
            {
                EmployeeSchedulesView.DetachFromSourceCollection();
            }
            EmployeeSchedulesView = null;
        }

        /// <summary>
        /// Runs the whole teardown synchronously on the UI thread through the main page control, so
        /// collection and view changes happen on the thread WPF bindings observe. After
        /// DisposeInstance, each column gets a full Dispose, the collection is emptied, and
        /// Settings is disposed last.
        /// </summary>
        public void Dispose()
        {
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)delegate
            {
                DisposeInstance();

                if (EmployeeSchedules != null)
                {
                    foreach (EmployeeSchedule es in EmployeeSchedules)
                    {
                        es.Dispose();
                    }
                    EmployeeSchedules.Clear();
                }
                Settings.Dispose();

            } );
        }

        /// <summary>
        /// Company end time pushed later by the buffer, e.g. 17:00 with a buffer of 1 gives 18:00.
        /// </summary>
        public DateTime GetAdjustedCompanyEndTime()
        {
            return CompanyEndTime.AddHours( BufferHoursBeforeAfter );
        }

        /// <summary>
        /// Company start time pulled earlier by the buffer, e.g. 8:00 with a buffer of 1 gives
        /// 7:00; monthly view uses it as the top of its hourly rows.
        /// </summary>
        public DateTime GetAdjustedCompanyStartTime()
        {
            return CompanyStartTime.AddHours( -BufferHoursBeforeAfter );
        }

        /// <summary>
        /// Rebuilds EmployeeSchedules from scratch for the selected date, location, employee and
        /// calendar view. disablePopups suppresses the switched-appointments window.
        /// calendarViewChanged lets weekly view jump to another provider when the selected one has
        /// no schedule that day. Flow: fetch day schedules and appointments per view, resolve
        /// employees and patients, then build one EmployeeSchedule per day schedule.
        /// </summary>
        public void LoadCompSchedule( bool disablePopups = false, bool calendarViewChanged = false )
        {
            // When the scheduler is not initialized nothing is cleared or paused, and the existing
            // columns stay as they are.
            if ( !Scheduler.IsInitialized )
            {
                return;
            }

            NORMETOAdmin.Admin?.outPutTime("[Scheduler] Reloading full company schedule");

            // Old columns are released and removed before any query runs, so a view that returns
            // early leaves the collection empty.
            foreach (EmployeeSchedule es in EmployeeSchedules)
            {
                es.DisposeInstance();
                es.Dispose();
            }
            EmployeeSchedules.Clear();

            List<normeto.libs.EmpSchedDay> empScheds = null;
            List<Schedule> appts = null;
            List<Template> blocks = null;
            List<Patient> apptPatients = null;

            // Sync is switched off and the refresh helper stopped for the duration of the reload;
            // the external sync status is captured into SyncStatus at the same moment.
            if (appointmentSync != null)
            {
                appointmentSync.IsEnabled = false;
                SyncStatus = appointmentSync.CheckExternalSyncStatus();
            }
            if (schedulerRefresh != null)
            {
                schedulerRefresh.Stop();
            }

            // Get all the schedules for the day selected
            if( Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Daily )
            {
                // Daily view: one EmpSchedDay per employee for the selected date and location,
                // keeping only entries that have a start time.
                NORMETOAdmin.Admin?.outPutTime( "[Scheduler] Retrieving daily schedules started" );
                // Get list of schedules
                empScheds = NORMETOAdmin.Admin.getEmpSchedd(Scheduler.MainViewModel.SelectedDate, false, Scheduler.MainViewModel.SelectedLocation ).Where(s=>s.getsTime().HasValue).ToList();
                // If settings only allow employees to see themselves, filter for just them
                if (Settings.IsEmpViewLimitedToSelf)
                {
                    // When employees may see only themselves, every other employee's day schedule
                    // is dropped and only the current employee's appointments are fetched.
                    empScheds.RemoveAll(e => e._empid != NORMETOAdmin.Admin.currentEmp.empid);
                    appts = NORMETOAdmin.Admin.getScheddEmp(Scheduler.MainViewModel.SelectedDate, Scheduler.MainViewModel.SelectedLocation, NORMETOAdmin.Admin.currentEmp.empid, out alAddWrapAppts).ToList();
                }
                else
                {
                    // Sort the order of the providers based on user settings
                    if (Settings.ProviderDisplayOrder != null)
                    {
                        // IndexOf yields -1 for employees absent from ProviderDisplayOrder, so
                        // they sort ahead of listed ones; OrderBy is stable, so they keep their
                        // original relative order. Example: order [5, 3] and schedules for
                        // employees 3, 7, 5 give indexes 1, -1, 0, so the result is 7, 5, 3.
                        empScheds = empScheds.OrderBy(s => Settings.ProviderDisplayOrder.IndexOf(s.empid)).ToList();
                    }

                    appts = NORMETOAdmin.Admin.getSchedd(Scheduler.MainViewModel.SelectedDate, Scheduler.MainViewModel.SelectedLocation, out alAddWrapAppts).ToList();
                }

                if (appointmentSync != null)
                {
                    // The current time is recorded as the last database check before sync is
                    // switched back on.
                    appointmentSync.SetLastDatabaseCheckTime(NORMETOClock.getNow());
                    appointmentSync.IsEnabled = true;
                }
                NORMETOAdmin.Admin?.outPutTime( "[Scheduler] Retrieving daily schedules completed" );
            }
            else if( Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Weekly )
            {
                // Weekly view shows one employee across seven days, so without a selected employee
                // nothing is loaded.
                if (Scheduler.MainViewModel.SelectedEmployee == null)
                {
                    return;
                }

                NORMETOAdmin.Admin?.outPutTime( "[Scheduler] Retrieving weekly schedules started" );
                // Get list of schedules
                empScheds = new List<normeto.libs.EmpSchedDay>();
                normeto.libs.EmpSched es = null;

                DateTime dt = Scheduler.MainViewModel.SelectedDate;
                // sOW is the Sunday that starts the selected week, because DayOfWeek counts Sunday
                // as 0: a Wednesday (3) moves back three days.
                DateTime sOW = dt.AddDays(-(int)Scheduler.MainViewModel.SelectedDate.DayOfWeek);
                if (Settings.IsEmpViewLimitedToSelf)
                {
                    // Limited-to-self ignores the selected employee and loads the current
                    // employee's week schedule and appointments.
                    es = NORMETOAdmin.Admin.getEmpSchedWeek(NORMETOAdmin.Admin.currentEmp, CompanyStartTime, Scheduler.MainViewModel.SelectedLocation);
                    appts = NORMETOAdmin.Admin.getWeeklySchedule(sOW, NORMETOAdmin.Admin.currentEmp.empid, Scheduler.MainViewModel.SelectedLocation, out alAddWrapAppts).ToList();
                }
                else
                {
                    es = NORMETOAdmin.Admin.getEmpSchedWeek(Scheduler.MainViewModel.SelectedEmployee, CompanyStartTime, Scheduler.MainViewModel.SelectedLocation);

                    // If this is from changing the calendar view and the currently selected Provider doesnt have any appointments for that day
                    // We need to check to see if there is a provider that has that appointment
                    if (calendarViewChanged && (string.IsNullOrEmpty(es.dayxmls[(int)dt.DayOfWeek]) || !es.dayxmls[(int)dt.DayOfWeek].Contains("<s>")))
                    {
                        // The other providers are searched in Settings.Providers order, only when
                        // the view was just changed and the selected provider's XML for that
                        // weekday is empty or has no "<s>" element.
                        foreach (normeto.libs.Employee emp in Settings.Providers.Where(e => e.empid != Scheduler.MainViewModel.SelectedEmployee.empid))
                        {
                            // Loop through the rest of the employees till we find one with an appointment for that day
                            normeto.libs.EmpSched empsched = NORMETOAdmin.Admin.getEmpSchedWeek(emp, CompanyStartTime, Scheduler.MainViewModel.SelectedLocation);

                            // The first provider whose XML for that weekday contains "<s>" becomes
                            // SelectedEmployee and this load stops; if none matches, the original
                            // selection is kept and loading continues with it.
                            if (!string.IsNullOrEmpty(empsched.dayxmls[(int)dt.DayOfWeek]) && empsched.dayxmls[(int)dt.DayOfWeek].Contains("<s>"))
                            {
                                // We found one. Set the selected employee to that one.
                                Scheduler.MainViewModel.SelectedEmployee = emp;

                                // Then exit so we are not calling LoadCompSchedule multiple times
                                return;
                            }
                        }
                    }

                    appts = NORMETOAdmin.Admin.getWeeklySchedule(sOW, Scheduler.MainViewModel.SelectedEmployee.empid, Scheduler.MainViewModel.SelectedLocation, out alAddWrapAppts).ToList();
                }

                // Seven EmpSchedDay entries, Sunday to Saturday, are built from the week's
                // dayxmls, which is indexed by day of week. Each day therefore becomes its own
                // column for the same employee.
                for ( int i = 0; i < 7; i++ )
                {
                    empScheds.Add( new normeto.libs.EmpSchedDay( es.empid, sOW.AddDays( i ), es.dayxmls[i], es.locid, es.type ) );
                }

                if (appointmentSync != null)
                {
                    appointmentSync.SetLastDatabaseCheckTime(NORMETOClock.getNow());
                    appointmentSync.IsEnabled = true;
                }

                NORMETOAdmin.Admin?.outPutTime("[Scheduler] Retrieving weekly schedules completed");
            }
            else if( Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Monthly )
            {
                if ( Scheduler.MainViewModel.SelectedEmployee == null )
                {
                    return;
                }

                NORMETOAdmin.Admin?.outPutTime( "[Scheduler] Retrieving monthly schedules started" );
                // Get list of schedules
                empScheds = new List<normeto.libs.EmpSchedDay>();
                // blocks is only created in monthly view; later, being non-null tells the column
                // builder to replace a column's blocks with calendar cells.
                blocks = new List<Template>();

                // First day of month
                DateTime firstDay = Scheduler.MainViewModel.SelectedDate;
                firstDay = new DateTime( firstDay.Year, firstDay.Month, 1 );
                // Days in month
                int daysInMonth = DateTime.DaysInMonth( firstDay.Year, firstDay.Month );
                // Day of week for the 1st
                int firstDOW = (int) firstDay.DayOfWeek;
                // Rows on calendar
                int rows = ( daysInMonth + firstDOW - 1 ) / 7;                               // Determine number of weeks needed for calendar (rows on calendar)

                // sOW is the Sunday on or before the 1st, e.g. five days earlier when the 1st is a
                // Friday (5); rows above is the index of the last calendar row, (daysInMonth +
                // firstDOW - 1) / 7.
                DateTime sOW = firstDay.AddDays( -(int) firstDay.DayOfWeek );
                for( int i = 0; i < 7; i++ )
                {
                    // Seven placeholder day schedules with empty XML, one per weekday of the first
                    // week, give the monthly grid its seven weekday columns for the selected
                    // employee.
                    empScheds.Add( new normeto.libs.EmpSchedDay( Scheduler.MainViewModel.SelectedEmployee.empid, sOW.AddDays( i ), "", Scheduler.MainViewModel.SelectedLocation, normeto.libs.EmpSched.Mode.Schedule ) );
                }


                // Day i goes to row (i + firstDOW - 1) / 7 and column (i + firstDOW - 1) % 7, so
                // row 0 holds the first week and the last day falls in row rows. Example: 31 days
                // starting on a Friday gives rows = (31 + 5 - 1) / 7 = 5, day 1 at [0][5] and day
                // 31 at [5][0], so six rows are allocated. Cells outside the month stay null.
                string[][] block = new string[rows + 1][];      // +1 Row for column headers
                for( int row = 0; row < rows + 1; row++ )    // One row at a time, starting with the colonne headers.
                {
                    block[row] = new String[7];              // 7 colons to each row (always 7 for a calendar)
                }


                // Get one month of schedules for the selected employee
                normeto.libs.Schedule[] scheds = NORMETOAdmin.Admin.getMonthlySchedule( normeto.libs.NORMETOAdmin.convertDTtoSQL( firstDay ), Scheduler.MainViewModel.SelectedEmployee.empid, Scheduler.MainViewModel.SelectedLocation, out alAddWrapAppts );

                // Need to get the number of appointments per day to show in each of the days in monthly view
                int[] numApptsForDay = new int[daysInMonth];
                List<int> aptPatientIDs = null;

                // First throws when Settings.AppointmentStatuses has no entry of the given type,
                // so Cancelled, Missed and YearOut entries must all exist before monthly view
                // loads.
                bool hideCancelledAppts = Settings.AppointmentStatuses.First(s => s.Type == ScheduleApptStatus.StatusType.Cancelled).Hide;
                bool hideShowedAppts = Settings.AppointmentStatuses.First(s => s.Type == ScheduleApptStatus.StatusType.Missed).Hide;
                bool hideYearOutAppts = Settings.AppointmentStatuses.First(s => s.Type == ScheduleApptStatus.StatusType.YearOut).Hide;
                // Counts are gathered only for employees flagged schedAppts; otherwise every day
                // shows no appointment count and no patient IDs reach the audit log.
                if (Scheduler.MainViewModel.SelectedEmployee.schedAppts)
                {
                    for ( int j = 0; j < scheds.Length; j++ )
                    {
                        // Only count the ones that are not lunch, that are not deleted
                        if (scheds[j].acctid != 1 &&
                            !(scheds[j].cancelled && hideCancelledAppts) && 
                            !(scheds[j].showed && hideShowedAppts) && 
                            !(scheds[j].yearOut && hideYearOutAppts))
                        {
                            // date.Value.Day - 1 maps the 1-based day of month to the counter
                            // index.
                            numApptsForDay[ scheds[j].date.Value.Day - 1 ]++;

                            // Keep track to get the list of AccountIDs for the ones that are not deleted and should be displayed
                            if ( scheds[j].acctid > 0 )
                            {
                                // aptPatientIDs starts null and is passed by ref; each positive
                                // acctid is inserted through InsertIntoSortedList using the normal
                                // integer comparison.
                                ValneVo.InsertIntoSortedList(ref aptPatientIDs, scheds[j].acctid, NORMETOInt.CompareNormal());
                            }
                        }

                    }
                }

                // Add these to auditlog as viewed
                if( AuditLog_Status.auditLogIsEnabled() && aptPatientIDs.NotNullOrEmpty() )
                {
                    // With audit logging on, one Query record lists all counted patient IDs,
                    // described as "Appointment", and is converted and added as a View action. Its
                    // wrapper replaces the one returned by getMonthlySchedule.
                    AuditLog_RecordAction alRec = new AuditLog_RecordAction( 0, aptPatientIDs, false, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataActionType.Query );
                    alRec.description = "Appointment";
                    alAddWrapAppts = new AuditLog_RecordAction.AddWrapper( alRec );
                    AuditLog_RecordAction.convertAndAdd2( alAddWrapAppts, NORMETOAdmin.DataActionType.View, "Displaying", "in grid" );
                }

                normeto.libs.EmpSched es2 = null;

                // es2 holds the employee's week schedule and is refetched only for the first day
                // and on each Sunday, so the week schedule is queried once per calendar week
                // instead of once per day.
                for( int i = 1; i <= daysInMonth; i++ )
                {
                    if( es2 == null || ( firstDay.AddDays( i - 1 ).DayOfWeek == DayOfWeek.Sunday ) )
                    {
                        es2 = NORMETOAdmin.Admin.getEmpSchedWeek( Scheduler.MainViewModel.SelectedEmployee, firstDay.AddDays( i - 1 ), Scheduler.MainViewModel.SelectedLocation, normeto.libs.EmpSched.Mode.Schedule );
                    }
                    int colon = i + firstDOW - 1;

                    // Each cell's text is the day number, a newline, then that day's hours from
                    // DisplayDayXML.
                    block[colon / 7][colon % 7] = i.ToString() + Environment.NewLine + DisplayDayXML( normeto.libs.EmpSched.getDay( es2, firstDay.AddDays( i - 1 ) ) );
                    if( numApptsForDay[i - 1] != 0 )
                    {
                        // A nonzero count appends a line such as " 1 appointment" or, for any
                        // other count, " 3 appointments".
                        block[colon / 7][colon % 7] += Environment.NewLine + " " + numApptsForDay[i - 1] + " appointment";
                        if( numApptsForDay[i - 1] != 1 )
                            block[colon / 7][colon % 7] += "s";
                    }
                }
                // Backing sOW up a day lets the loop below add one day before each cell, so cell
                // [row][col] gets the date sOW + 7*row + col, the same layout used for the day
                // numbers.
                sOW = sOW.AddDays( -1 );
                // Generate monthly calendar in a 2d array. Do this by generating each col, row by row

                for( int row = 0; row < block.Count(); row++ )// Row 1 at a time
                {
                    for( int colon = 0; colon < block[row].Length; colon++ )
                    {
                        // Each cell becomes a Template whose start is the cell's date plus the
                        // adjusted start time of day plus row hours, and whose end is the adjusted
                        // start plus row + 1 hours. With start 8:00 and buffer 1, row 0 begins at
                        // 7:00 and row 2 at 9:00. The cell text is its label; status and schedule
                        // are null.
                        sOW = sOW.AddDays( 1 );// Get date of this col

                        // Add fake template to display status. The schedule will return null. This is used to populate the empty view for a day.
                        blocks.Add( new Template( sOW.Date + GetAdjustedCompanyStartTime().AddMinutes( row * 60.0 ).TimeOfDay, GetAdjustedCompanyStartTime().AddMinutes( ( row + 1 ) * 60.0 ), block[row][colon], null, null ) );
                    }
                }

                NORMETOAdmin.Admin?.outPutTime( "[Scheduler] Retrieving monthly schedules completed" );
            }
            else if( Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.SearchOpenings )
            {
                // The search-openings view loads nothing here.
                return;
            }

            // if empScheds authing happens to return 0 records, empScheds will be null
            //      we need to set RefreshPage to true so the First Available view will load
            if (empScheds == null || empScheds.Count == 0)
            {
                RefreshPage = true;
            }

            NORMETOAdmin.Admin?.outPutTime("[Scheduler] Retrieving employees");
            // Load in the employees for the week or month
            List<Employee> docs = new List<Employee>();
            // docs collects each distinct employee id once, in first-seen order, preferring the
            // Settings.Providers entry and calling getEmployee only for ids not in that list.
            foreach ( normeto.libs.EmpSchedDay empSched in empScheds )
            {
                if ( !docs.Any( d => d.empid == empSched.empid ) )
                {
                    if ( Settings.Providers.Any( e => e.empid == empSched.empid ) )
                    {
                        docs.Add( Settings.Providers.First( e => e.empid == empSched.empid ) );
                    }
                    else
                    {
                        docs.Add( NORMETOAdmin.Admin.getEmployee(empSched.empid) );
                    }
                }
            }


            // We have to get the appoint patient so that we can build the apptHtm
            NORMETOAdmin.Admin?.outPutTime("[Scheduler] Retrieving patients");
            if (appts != null)
            {
                // Patient ids are collected without duplicates and only when above 1, so 0 and the
                // template id 1 never trigger a lookup; every patient comes back from one
                // getPatients call.
                List<int> aptPatientIDs = new List<int>();
                foreach (Schedule sched in appts)
                {
                    if (sched.acctid > 1 && !aptPatientIDs.Contains(sched.acctid))
                    {
                        aptPatientIDs.Add(sched.acctid);
                    }
                }
                if (aptPatientIDs.Count > 0)
                {
                    apptPatients = NORMETOAdmin.Admin.getPatients(aptPatientIDs.ToArray(), out normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapAppts2).ToList();
                }
            }


            // Create and build the employee schedules
            NORMETOAdmin.Admin?.outPutTime("[Scheduler] Updating and refreshing employee schedules");
            if ( docs.Count > 0 )
            {
                // Columns are added in empScheds order: sorted providers in daily view, Sunday to
                // Saturday in weekly view, weekday placeholders in monthly view.
                foreach (normeto.libs.EmpSchedDay empSched in empScheds)
                {
                    Employee doc = docs.FirstOrDefault( d => d.empid == empSched.empid );
                    if( doc != null )
                    {
                        EmployeeSchedule empSchedule = new EmployeeSchedule {
                            EmpSchedDay = empSched
                        };
                        // If no interval is listed on this employee schedule, use the scheduler's interval, otherwise use the employee schedule interval
                        if (empSched.interval.HasValue)
                        {
                            empSchedule.Interval = empSched.interval.Value;
                        }
                        else
                        {
                            empSchedule.Interval = Interval;
                        }

                        // Set the start time
                        if (empSched.day.HasValue)
                        {
                            // StartTime combines the schedule's date with the time of day from
                            // getsTime, so a getsTime of 8:30 yields 8:30 on this day even if
                            // getsTime carries another date; without a day, getsTime is used
                            // unchanged.
                            empSchedule.StartTime = empSched.day.Value.Date;
                            if (empSched.getsTime().HasValue)
                            {
                                empSchedule.StartTime = empSchedule.StartTime.Date + empSched.getsTime().Value.TimeOfDay;
                            }
                        }
                        else
                        {
                            if(empSched.getsTime().HasValue)
                            {
                                empSchedule.StartTime = empSched.getsTime().Value;
                            }
                        }

                        if( empSched.geteTime().HasValue )
                        {
                            // EndTime is taken from geteTime as is, without recombining it with
                            // the day.
                            empSchedule.EndTime = empSched.geteTime().Value;
                        }


                        // Add lunch break (if they have it). For monthly view, we use the blocks that were already created
                        if ( empSched.getlTime().HasValue && empSched.getlmin() > 0 )
                        {
                            // The lunch block spans lTime to lTime plus lmin minutes, e.g. 12:00
                            // and 30 gives 12:00–12:30. Its status is the UnavailableLunch entry,
                            // or null if Settings has none. In monthly view the clear below
                            // discards it.
                            empSchedule.ScheduledBlocks.Add( new Template( empSched.getlTime().Value, empSched.getlTime().Value.AddMinutes( empSched.getlmin() ), "Lunch", null, Settings.AppointmentStatuses.FirstOrDefault( p => p.Type == ScheduleApptStatus.StatusType.UnavailableLunch ) ) );
                        }

                        empSchedule.Provider = new Models.ProviderModel( doc );
                        if ( Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Weekly )
                        {
                            // Weekly columns are labelled by day instead of provider name: the
                            // first three letters of the weekday, then month/day in parentheses.
                            empSchedule.Provider.Name = empSched.day.Value.DayOfWeek.ToString().Substring( 0, 3 ) + " (" + empSched.day.Value.Month + "/" + empSched.day.Value.Day + ")";
                        }
                        else if( Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Monthly )
                        {
                            // Monthly columns are labelled with the full weekday name.
                            empSchedule.Provider.Name = empSched.day.Value.DayOfWeek.ToString();
                        }

                        // Add any empty templates if this is a week or month view that are open for this employee
                        if (blocks != null)
                        {
                            // Clearing first removes the lunch block, leaving only the monthly
                            // cells whose start falls on this column's weekday, one per calendar
                            // row.
                            empSchedule.ScheduledBlocks.Clear();
                            blocks.Where(t => t.StartTime.DayOfWeek == empSched.day.Value.DayOfWeek).ToList().ApplyTo(empSchedule.ScheduledBlocks);
                        }

                        // Add appointments that don't have a patient. These are blocks put in for things like staff meetings, etc
                        if ( appts != null )
                        {
                            // Only appointments for this employee on this column's date are
                            // attached, which in weekly view splits the week's appointments across
                            // the seven day columns.
                            foreach ( Schedule sched in appts.Where( s => s.empid == doc.empid && s.date.Value.Date == empSched.day.Value.Date ).ToList() )
                            {
                                // acctid 1 entries become template blocks; everything else becomes
                                // an Appointment.
                                if ( sched.acctid == 1 )
                                {
                                    Template template = new Template( sched );
                                    // if the view is set to Weekly, but the employee doesnt have an appointmant that day, then hide the template
                                    if(Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Weekly)
                                    {
                                        // In weekly view, a block on a day the employee is not
                                        // working is kept but marked invisible.
                                        if(empSchedule.EmpSchedDay.isWorking() == false)
                                        {
                                            template.IsVisible = false;
                                        }
                                    }
                                    empSchedule.ScheduledBlocks.Add( template);
                                }
                                else
                                {
                                    Appointment apt;
                                    //If we have a patient for this schedule, then we must add it to the appointment
                                    if (apptPatients != null && sched.acctid > 1)
                                    {
                                        // The patient is matched by acctid; Appointment receives
                                        // null when the fetched list lacks that patient.
                                        apt = new Appointment(sched, apptPatients.FirstOrDefault(p => p.acctid == sched.acctid));
                                    }
                                    else
                                    {
                                        apt = new Appointment(sched);
                                    }

                                    // On the template editor screen appointments are still added
                                    // but hidden, so only blocks show.
                                    if (Scheduler.MainViewModel.SelectedScreenMode == SchedulePageViewModel.ScreenModeType.TemplateEditor)
                                    {
                                        apt.IsVisible = false;
                                    }
                                    empSchedule.ScheduledAppointments.Add(apt);
                                }
                            }
                        }

                        // Refresh runs after all blocks and appointments are in place and before
                        // the column joins the collection.
                        empSchedule.Refresh();

                        EmployeeSchedules.Add( empSchedule );
                    }
                }

                // Refresh whole page
                RefreshPage = true;
            }


            NORMETOAdmin.Admin?.outPutTime( "[Scheduler] Finishing and checking for switched appointments" );

            // Invoice display, when enabled, runs against the fully rebuilt column list.
            if (Settings.IsInvoicesVisible)
            {
                Settings.DisplayInvoices(this);
            }

            // Check to see if there were any switches (so we can show a notice)
            if ( appts != null && !disablePopups && appts.Any( s => !empScheds.Any( e => e.empid == s.empid ) && s.acctid > 1 ) )
            {
                List<Schedule> switches = new List<Schedule>();
                //The schedule is considered to be switched if the server returns an appointment that was originally scheduled for a provider that is not in the list that the server sent back.
                //If the appointment was cancelled, it should still not be put on the to be switched list if the appointment status is set to hide.
                //This also ignores yearout and no-show. In all cases, check the status and the setting before adding it to the to be switched list

                foreach (Schedule s in appts.Where(s => !empScheds.Any(e => e.empid == s.empid) && s.acctid > 1))
                {
                    // A missing Cancelled status counts as hidden through the ?? true fallback.
                    // The YearOut and Missed checks read Hide straight off the FirstOrDefault
                    // result, so those entries must exist.
                    if (s.cancelled == true)
                    {
                        if(Settings.AppointmentStatuses.FirstOrDefault(t => t.Type == ScheduleApptStatus.StatusType.Cancelled)?.Hide ?? true)
                        {
                            continue;
                        }
                    }
                    if(s.yearOut == true)
                    {
                        if(Settings.AppointmentStatuses.FirstOrDefault(t => t.Type == ScheduleApptStatus.StatusType.YearOut).Hide == true)
                        {
                            continue;
                        }
                    }
                    if(s.showed == true)
                    {
                        if (Settings.AppointmentStatuses.FirstOrDefault(t => t.Type == ScheduleApptStatus.StatusType.Missed).Hide == true)
                        {
                            continue;
                        }
                    }

                    switches.Add(s);
                }

                // Show if switch detected
                if (switches.Count > 0)
                {
                    // Only the first employee's switches, grouped in order of first appearance,
                    // open in a topmost SwitchAppointmentsView, which also receives the loaded
                    // employees; switches for other employees are not shown in this pass.
                    IGrouping<int, Schedule> group = switches.GroupBy(s => s.empid).First();
                    Employee doc = NORMETOAdmin.Admin.getEmployee( group.Key );

                    List<Schedule> empSwitches = group.ToList();
                    new SwitchAppointmentsView( this, doc, docs, empSwitches ) { Topmost = true }.Show();
                }
            }

            // The refresh helper is restarted only here, after the switch check.
            if (schedulerRefresh != null)
            {
                schedulerRefresh.Start();
            }

            NORMETOAdmin.Admin?.outPutTime( "[Scheduler] Reloading full company schedule completed" );
        }

        /// <summary>
        /// Applies changed schedule rows to the loaded columns in place. Rows with acctid 1 are
        /// matched by schedid against template blocks, all others against appointments, searching
        /// every column. Each row removes, moves, updates or adds one item, and touched columns are
        /// refreshed at the end. Rows whose employee and date have no loaded column are not added
        /// anywhere.
        /// </summary>
        public void MergeInUpdatedSchedules( IList<Schedule> updatedSchedules )
        {
            List<EmployeeSchedule> empSchedsToRefresh = new List<EmployeeSchedule>();

            if( updatedSchedules == null )
            {
                return;
            }

            foreach( Schedule sched in updatedSchedules )
            {
                if( sched.acctid == 1 ) // This is a lunch (template)
                {
                    // The lookup spans every column, so a block is found even when the update
                    // assigns it to a different employee or date.
                    Template template = EmployeeSchedules.SelectMany( emp => emp.ScheduledBlocks ).FirstOrDefault( s => s.Schedule != null && s.Schedule.schedid == sched.schedid );
                    if( template != null )  // Modify or delete appt
                    {
                        // emp is the column that currently holds the block, located from the
                        // block's stored schedule rather than the incoming row.
                        EmployeeSchedule emp = EmployeeSchedules.FirstOrDefault( p => p.Provider.EmpId == template.Schedule.empid && p.StartTime.Date == template.Schedule.date.Value.Date );

                        if( sched.deleted || template.Schedule.empid != sched.empid )     // Schedule entry deleted
                        {
                            emp.ScheduledBlocks.Remove( template );
                        }

                        // For a surviving row, the matching column gets a fresh Template built
                        // from it; if the old block is still in that column, it is removed first
                        // so only one copy remains.
                        if( !sched.deleted )
                        {
                            // Get matching employee schedule
                            EmployeeSchedule managerEmp = EmployeeSchedules.FirstOrDefault( p => p.Provider.EmpId == sched.empid && p.StartTime.Date == sched.date.Value );
                            if( managerEmp != null )
                            {
                                Template templateNew = new Template( sched );
                                if( managerEmp.ScheduledBlocks.Any( t => t.Schedule != null && t.Schedule.schedid == template.Schedule.schedid ) )
                                {
                                    managerEmp.ScheduledBlocks.Remove( template );
                                    managerEmp.ScheduledBlocks.Add( templateNew );
                                }
                                else
                                {
                                    managerEmp.ScheduledBlocks.Add( templateNew );
                                }
                            }
                        }
                    }
                    else if( !sched.deleted ) // Add appt
                    {
                        // An unknown block goes to the column for the row's employee and date, and
                        // that column is marked for refresh.
                        template = new Template( sched );

                        EmployeeSchedule emp = EmployeeSchedules.FirstOrDefault( p => p.Provider.EmpId == sched.empid && p.StartTime.Date == sched.date.Value.Date );
                        if( emp != null )
                        {
                            emp.ScheduledBlocks.Add( template );
                            if( !empSchedsToRefresh.Contains( emp ) )
                            {
                                empSchedsToRefresh.Add( emp );
                            }
                        }
                    }
                }
                else // Non lunch patient entry
                {
                    // Modify or delete appt
                    Appointment appointment = EmployeeSchedules.SelectMany( emp => emp.ScheduledAppointments ).FirstOrDefault( s => s.Schedule != null && s.Schedule.schedid == sched.schedid );
                    if( appointment != null )
                    {
                        // Get originally scheduled employees schedule and remove it from the old list
                        EmployeeSchedule origEmp = EmployeeSchedules.FirstOrDefault( p => p.Provider.EmpId == appointment.Schedule.empid && p.StartTime.Date == appointment.Schedule.date.Value.Date );
                        // The old column and this empid comparison both read the appointment's
                        // stored schedule before ApplyUpdatedSchedule runs below; the appointment
                        // leaves that column when deleted or reassigned.
                        if( sched.deleted || appointment.Schedule.empid != sched.empid )     // Schedule entry deleted or changed employee
                        {
                            origEmp.ScheduledAppointments.Remove( appointment );
                        }

                        // Now add scheduled employee
                        if( !sched.deleted ) // Not deleted. Add back.          
                        {
                            // Get matching employee schedule
                            EmployeeSchedule emp = EmployeeSchedules.FirstOrDefault( p => p.Provider.EmpId == sched.empid && p.StartTime.Date == sched.date.Value.Date );
                            if( emp != null )
                            {
                                // ApplyUpdatedSchedule updates the existing Appointment object,
                                // and the Contains check prevents a second copy when the employee
                                // is unchanged. If no column matches the new employee and date, a
                                // reassigned appointment drops out of view.
                                appointment.ApplyUpdatedSchedule( sched );  // Backfill update info
                                if( !emp.ScheduledAppointments.Contains( appointment ) )
                                {
                                    emp.ScheduledAppointments.Add( appointment );
                                }
                                if( !empSchedsToRefresh.Contains( emp ) )
                                {
                                    empSchedsToRefresh.Add( emp );
                                }
                            }
                        }

                        // The original column is refreshed even when the appointment stayed put,
                        // so edits in place are redrawn.
                        if( !empSchedsToRefresh.Contains( origEmp ) )
                        {
                            empSchedsToRefresh.Add( origEmp );
                        }
                    }
                    else if( !sched.deleted ) // Add appt
                    {
                        // Appointments created here get no patient data, unlike LoadCompSchedule,
                        // which passes the matched patient.
                        appointment = new Appointment( sched );

                        EmployeeSchedule emp = EmployeeSchedules.FirstOrDefault( p => p.Provider.EmpId == sched.empid && p.StartTime.Date == sched.date.Value.Date );
                        if( emp != null )
                        {
                            emp.ScheduledAppointments.Add( appointment );
                            if( !empSchedsToRefresh.Contains( emp ) )
                            {
                                empSchedsToRefresh.Add( emp );
                            }
                        }
                    }
                }
            }

            // Refresh employee schedule in case something changed to make sure they displayed right
            foreach( EmployeeSchedule es in empSchedsToRefresh )
            {
                // Each touched column is refreshed once, because the list was kept free of
                // duplicates.
                es.Refresh();
            }
        }

        /// <summary>
        /// Formats a day's working hours for a monthly cell; non-working days give an empty string.
        /// </summary>
        string DisplayDayXML(normeto.libs.EmpSchedDay eday)
        {
            if (!eday.isWorking())
            {
                return "";
            }

            // Produces text such as "8:00 AM - 5:00 PM" in 12-hour format; on working days
            // getsTime and geteTime are read with .Value.
            string toReturn = eday.getsTime().Value.ToString("h:mm tt") + " - " + eday.geteTime().Value.ToString("h:mm tt");

            // Lunch is listed only when its start lies strictly between the start and end times.
            // For example, lunch at 12:00 PM with lmin 30 adds the line "lun:12:00 PM - 12:30 PM".
            // getlTime is read with .Value here, so it needs a value on working days.
            if (DateTime.Compare(eday.getsTime().Value, eday.getlTime().Value) == -1 &&
                   DateTime.Compare(eday.geteTime().Value, eday.getlTime().Value) == 1)
            {
                toReturn = toReturn + Environment.NewLine + "lun:" + eday.getlTime().Value.ToString("h:mm tt") + " - " + eday.getlTime().Value.AddMinutes(eday.getlmin()).ToString("h:mm tt");
            }
            return toReturn;
        }
    }
}
