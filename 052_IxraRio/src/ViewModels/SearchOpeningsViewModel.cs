/*
 * Searches for open appointment slots or template matches for the selected employee or for every
 * provider, filtered by chosen weekdays and time-of-day windows. The constructor fills Days with
 * one entry per weekday and then calls CalcDependentProperties. That method fills either the
 * duration choices or the appointment-type choices, depending on SearchBy, and runs again whenever
 * SearchBy or SearchDurationInterval changes. SearchCommand runs SearchAvailability, which checks
 * the inputs, collects Schedule rows through GenerateSearchSchedules, turns them into SearchResult
 * rows and records the listed account ids in the audit log. The selected employee and location
 * come from the shared Scheduler.MainViewModel.
 */
using System;
using System.Windows.Input;
using NORMETO_WPF_UI;
using normeto.libs;
using NORMETO_WPF_UI.Method_Classes;
using System.Collections.ObjectModel;
using normeto.opti.utilities;
using NORMETO_WPF_UI.ViewModels;
using System.Collections.Generic;
using System.Linq;
using static IxraRio.ViewModels.SearchOpeningsViewModel;

namespace IxraRio.ViewModels
{
    public class SearchOpeningsViewModel : ViewModelBase
    {
        private bool _searchAllEmployees = false;
        private SearchByType _searchBy;
        private ScheduleApptType _searchApptTypeSelected;
        private string _searchByDisplayText;
        private DateTime _searchDate;
        private int _searchDurationInterval;
        private int _searchDurationSelected;
        private SearchResult _selectedSearchResult;
        private bool _timeAM;
        private bool _timePM;
        private bool _timeEarly;
        private bool _timeLunch;
        private bool _timeLate;
        /// <summary>
        /// Set back to null at the start of every search and given a value only when an audit entry
        /// is recorded for the listed accounts.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapSearchListView = null;
        public ObservableCollection<Day> Days { get; } = new ObservableCollection<Day>();
        public ObservableCollection<ScheduleApptType> SearchApptTypes { get; } = new ObservableCollection<ScheduleApptType>();
        /// <summary>
        /// Enum.GetValues returns the values in ascending order, so the list is Availability then
        /// Template.
        /// </summary>
        public ObservableCollection<SearchByType> SearchByTypes { get; } = new ObservableCollection<SearchByType>((SearchByType[])Enum.GetValues(typeof(SearchByType)));
        public ObservableCollection<Tuple<int, string>> SearchDurations { get; } = new ObservableCollection<Tuple<int, string>>();
        public ObservableCollection<SearchResult> SearchResults { get; } = new ObservableCollection<SearchResult>();
        public SearchOpeningsViewModel(CompanySchedule companySchedule, DateTime date)
        {
            CompanySchedule = companySchedule;
            SearchDate = date;
            // Enum.GetValues sorts by value, so Days[0] is Sunday and Days[6] is Saturday;
            // SearchAvailability depends on this when it copies Days by index into a bool[7].
            foreach(DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>())
            {
                Days.Add(new Day(day));
            }
            // Runs after SearchDate is assigned, so the employee-schedule lookup for the interval
            // uses the date passed in.
            CalcDependentProperties();
        }
        public CompanySchedule CompanySchedule { get; private set; }
        public bool SearchAllEmployees
        {
            get => _searchAllEmployees;
            set => SetField(ref _searchAllEmployees, value, nameof(SearchAllEmployees));
        }
        public ScheduleApptType SearchApptTypeSelected
        {
            get => _searchApptTypeSelected;
            set => SetField(ref _searchApptTypeSelected, value, nameof(SearchApptTypeSelected));
        }
        public SearchByType SearchBy
        {
            get => _searchBy;
            set => SetField(ref _searchBy, value, nameof(SearchBy));
        }
        public string SearchByDisplayText
        {
            get => _searchByDisplayText;
            private set => SetField(ref _searchByDisplayText, value, nameof(SearchByDisplayText));
        }
        public DateTime SearchDate
        {
            get => _searchDate;
            set => SetField(ref _searchDate, value, nameof(SearchDate));
        }
        public int SearchDurationInterval
        {
            get => _searchDurationInterval;
            set => SetField(ref _searchDurationInterval, value, nameof(SearchDurationInterval));
        }
        public int SearchDurationSelected
        {
            get => _searchDurationSelected;
            set => SetField(ref _searchDurationSelected, value, nameof(SearchDurationSelected));
        }
        public SearchResult SelectedSearchResult
        {
            get => _selectedSearchResult;
            set => SetField(ref _selectedSearchResult, value, nameof(SelectedSearchResult));
        }
        public bool TimeAM
        {
            get => _timeAM;
            set => SetField(ref _timeAM, value, nameof(TimeAM));
        }
        public bool TimePM
        {
            get => _timePM;
            set => SetField(ref _timePM, value, nameof(TimePM));
        }
        public bool TimeEarly
        {
            get => _timeEarly;
            set => SetField(ref _timeEarly, value, nameof(TimeEarly));
        }
        public bool TimeLunch
        {
            get => _timeLunch;
            set => SetField(ref _timeLunch, value, nameof(TimeLunch));
        }
        public bool TimeLate
        {
            get => _timeLate;
            set => SetField(ref _timeLate, value, nameof(TimeLate));
        }

        /// <summary>
        /// A new RelayCommand is built on every read of the property.
        /// </summary>
        public ICommand SearchCommand => new RelayCommand(parameter =>
        {
            SearchAvailability();
        });
        public ICommand SearchResultPressedCommand => new RelayCommand(parameter =>
        {
            // Does nothing when no row is selected; otherwise it switches the scheduler to the
            // daily view and then moves it to the result's date.
            if (SelectedSearchResult != null)
            {
                Scheduler.MainViewModel.SelectedCalendarView = SchedulePageViewModel.CalendarViewType.Daily;
                Scheduler.MainViewModel.SelectedDate = SelectedSearchResult.Date;
            }
        });
        public ICommand SetAnyTimeCommand => new RelayCommand(parameter =>
        {
            TimeAM = true;
            TimePM = true;
            TimeEarly = true;
            TimeLunch = true;
            TimeLate = true;
        });
        public ICommand SetNoTimeCommand => new RelayCommand(parameter =>
        {
            TimeAM = false;
            TimePM = false;
            TimeEarly = false;
            TimeLunch = false;
            TimeLate = false;
        });
        public ICommand SetWeekdaysCommand => new RelayCommand(parameter =>
        {
            // Selects Monday to Friday and clears Saturday and Sunday.
            foreach (Day day in Days)
                day.IsSelected = day.DayOfWeek == DayOfWeek.Monday
                    || day.DayOfWeek == DayOfWeek.Tuesday
                    || day.DayOfWeek == DayOfWeek.Wednesday
                    || day.DayOfWeek == DayOfWeek.Thursday
                    || day.DayOfWeek == DayOfWeek.Friday;
        });

        protected override void OnPropertyChanged(string propertyName)
        {
            // While IsChangeProcessingEnabled is false, even the base notification is dropped.
            // CalcDependentProperties relies on this to set SearchDurationInterval without
            // re-entering itself.
            if (!IsChangeProcessingEnabled)
                return;
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(SearchBy)
                || propertyName == nameof(SearchDurationInterval))
            {
                CalcDependentProperties();
            }
        }

        /// <summary>
        /// Sets the label for the second input and refreshes the list that matches SearchBy, then
        /// picks a first item as the default if nothing is chosen yet.
        /// </summary>
        protected override void CalcDependentProperties()
        {
            //SearchByDisplayText
            switch (SearchBy)
            {
                case SearchByType.Availability:
                    SearchByDisplayText = "Duration:";
                    break;
                case SearchByType.Template:
                    SearchByDisplayText = "Appt. Type:";
                    break;
                default:
                    SearchByDisplayText = string.Empty;
                    break;
            }

            //SearchDurations
            if (SearchBy == SearchByType.Availability)
            {
                // Stays empty when no employee is selected, so an earlier duration list is then
                // cleared.
                List<Tuple<int, string>> searchDurationsTemp = new List<Tuple<int, string>>();
                Employee empSelected = Scheduler.MainViewModel.SelectedEmployee;
                int locidSelected = Scheduler.MainViewModel.SelectedLocation;
                if (empSelected != null)
                {
                    EmpSched empSched = NORMETOAdmin.Admin.getEmpSched(empSelected.empid, SearchDate, locidSelected);
                    // The company interval is used unless a single employee is searched and that
                    // employee's schedule has its own interval.
                    int intervalCalc = CompanySchedule.Interval;
                    if (!SearchAllEmployees && empSched.interval.HasValue)
                    {
                        intervalCalc = empSched.interval.Value;
                    }
                    // Processing is switched off so that setting SearchDurationInterval does not
                    // call back into this method. The direct base call still raises the
                    // notification for bindings.
                    IsChangeProcessingEnabled = false;
                    SearchDurationInterval = intervalCalc;
                    base.OnPropertyChanged(nameof(SearchDurationInterval)); //restore 'set' cycle
                    IsChangeProcessingEnabled = true;
                    // Builds seven multiples of the interval; with an interval of 15 the choices
                    // are 15, 30, and so on up to 105, labelled "15 mins" to "105 mins".
                    for (int i = 1; i < 8; i++)
                    {
                        int intervalMinutes = intervalCalc * i;
                        searchDurationsTemp.Add(new Tuple<int, string>(intervalMinutes, intervalMinutes.ToString() + " mins"));
                    }
                }
                // Tuple compares by value, so the bound collection is rebuilt only when a minute
                // count or label differs from the current one.
                if (!Enumerable.SequenceEqual(searchDurationsTemp, SearchDurations))
                {
                    SearchDurations.Clear();
                    foreach (var duration in searchDurationsTemp)
                    {
                        SearchDurations.Add(duration);
                    }
                    // Raised again after the rebuild so a bound selector re-reads the selected
                    // value against the new items.
                    OnPropertyChanged(nameof(SearchDurationSelected)); //restore 'set' cycle
                }
            }
            //SearchApptTypes
            else if (SearchBy == SearchByType.Template)
            {
                ObservableCollection<ScheduleApptType> appointmentTypesTemp = CompanySchedule.Settings.AppointmentTypes;
                // The list is rebuilt only when some item differs, compared item by item with the
                // types' Equals.
                if (!Enumerable.SequenceEqual(appointmentTypesTemp, SearchApptTypes))
                {
                    SearchApptTypes.Clear();
                    foreach (var apptType in appointmentTypesTemp)
                    {
                        SearchApptTypes.Add(apptType);
                    }
                    OnPropertyChanged(nameof(SearchApptTypeSelected)); //restore 'set' cycle
                }
            }
            // Both defaults are checked whatever SearchBy is. A nonzero SearchDurationSelected is
            // kept even if the rebuilt list no longer contains that value.
            if (SearchApptTypes.Count > 0 && SearchApptTypeSelected == null)
            {
                SearchApptTypeSelected = SearchApptTypes[0];
            }
            if (SearchDurations.Count > 0 && SearchDurationSelected == 0)
            {
                SearchDurationSelected = SearchDurations[0].Item1;
            }
        }

        /// <summary>
        /// Checks the inputs in this order: duration or type, then days, then times. A failed check
        /// shows a message and returns before SearchResults is cleared, so earlier results stay on
        /// screen.
        /// </summary>
        public void SearchAvailability()
        {
            Employee empSelected = Scheduler.MainViewModel.SelectedEmployee;
            DateTime? dateSelected = NORMETOAdmin.convertDTtoSQL(SearchDate);

            //get duration and appt type
            int duration = 0;
            ScheduleApptType apptType = null;
            if (SearchBy == SearchByType.Availability)
            {
                duration = SearchDurationSelected;
                // Zero means no duration has been picked; CalcDependentProperties leaves it at
                // zero only when the duration list is empty.
                if (duration == 0)
                {
                    Logger.MessageBoxShow("A duration must be selected.");
                    return;
                }
            }
            else if (SearchBy == SearchByType.Template)
            {
                apptType = SearchApptTypeSelected;
                if (apptType == null)
                {
                    Logger.MessageBoxShow("An appointment type must be selected.");
                    return;
                }
            }

            //get days selected
            bool allDaysFalse = true;
            // Index i matches DayOfWeek order, Sunday at 0, as built in the constructor.
            bool[] daysSelected = new bool[7];
            for (int i = 0; i < 7; i++)
            {
                daysSelected[i] = Days[i].IsSelected;
                if (daysSelected[i])
                    allDaysFalse = false;
            }

            //check if any day selected
            if (allDaysFalse)
            {
                Logger.MessageBoxShow("You must select at least 1 day");
                return;
            }

            //get times selected
            List<NORMETOTimeSpan> timesSelected = new List<NORMETOTimeSpan>();
            // Each checked box adds its own window even where windows overlap, for example AM and
            // Early both start at Morning.
            if (TimeAM)
                timesSelected.Add(new NORMETOTimeSpan(NORMETOTimeSpan.Morning, NORMETOTimeSpan.Noon));
            if (TimePM)
                timesSelected.Add(new NORMETOTimeSpan(NORMETOTimeSpan.Noon, NORMETOTimeSpan.Evening));
            if (TimeEarly)
                timesSelected.Add(new NORMETOTimeSpan(NORMETOTimeSpan.Morning, NORMETOTimeSpan.EndEarly));
            if (TimeLunch)
                timesSelected.Add(new NORMETOTimeSpan(NORMETOTimeSpan.BeginLunch, NORMETOTimeSpan.EndLunch));
            if (TimeLate)
                timesSelected.Add(new NORMETOTimeSpan(NORMETOTimeSpan.BeginLate, NORMETOTimeSpan.Evening));

            //check if any time selected
            if (timesSelected.Count < 1)
            {
                Logger.MessageBoxShow("You must select at least 1 time");
                return;
            }

            //search and add results
            SearchResults.Clear();
            alAddWrapSearchListView = null;
            // This local is passed by value, so the out values assigned inside
            // GenerateSearchSchedules do not reach it and it stays null.
            AuditLog_RecordAction.AddWrapper alAddWrap = null;

            // Starts null and is handed by ref to InsertIntoSortedList, which keeps the account
            // ids in sorted order.
            List<int> acctidsSearchListView = null;

            List<Schedule> scheds = new List<Schedule>();
            if (SearchAllEmployees)
            {
                // Appends each provider's rows in turn; the stable OrderBy below then sorts by
                // date only, keeping provider order and each provider's own order within a date.
                foreach (Employee emp in CompanySchedule.Settings.Providers)
                {
                    GenerateSearchSchedules(scheds, emp, dateSelected, apptType, duration, daysSelected, timesSelected, alAddWrap);
                }
                scheds = scheds.OrderBy(s => s.date).ToList();
            }
            else
            {
                // With a single employee the rows keep the order returned by the lookup.
                GenerateSearchSchedules(scheds, empSelected, dateSelected, apptType, duration, daysSelected, timesSelected, alAddWrap);
            }

            for (int i = 0; i < scheds.Count; i++)
            {
                SearchResult result = new SearchResult(scheds[i].date.Value,
                    NORMETOAdmin.displayTime(scheds[i].time),
                    NORMETOAdmin.Admin.getEmployee(scheds[i].empid).ToString(), "");
                // In Availability mode a row with duration 30 shows "30 min"; in Template mode
                // every row shows the chosen type's display name.
                if (SearchBy == SearchByType.Availability)
                {
                    result.Availability = scheds[i].duration + " min";
                }
                else if (SearchBy == SearchByType.Template)
                {
                    result.Availability = apptType.DisplayName;
                }

                SearchResults.Add(result);

                //populate acctidsSearchListView list
                if (scheds[i].acctid > 0)
                    ValneVo.InsertIntoSortedList<int>(ref acctidsSearchListView, scheds[i].acctid, NORMETOInt.CompareNormal());
            }

            //record the displayed accounts in the audit log
            if (ValneVo.NotNullOrEmpty(acctidsSearchListView) && AuditLog_Status.auditLogIsEnabled())
            {
                // Written only when at least one listed row has an account id above zero and audit
                // logging is on. The entry records a View action over all those accounts.
                AuditLog_RecordAction ralSearchListView = new AuditLog_RecordAction(
                    0, acctidsSearchListView, false, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataActionType.None);
                ralSearchListView.description = "Appointment details";
                alAddWrapSearchListView = new AuditLog_RecordAction.AddWrapper(ralSearchListView);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapSearchListView,
                    NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }
        }

        /// <summary>
        /// Appends to scheds rather than replacing it, so it can be called once per provider.
        /// Availability mode passes the bool[7] days and SearchDurationInterval. Template mode
        /// ignores duration and days and instead builds a DayOfWeek list from the checked Days.
        /// </summary>
        private void GenerateSearchSchedules(List<Schedule> scheds, Employee emp, DateTime? date, ScheduleApptType apptType,
            int duration, bool[] days, List<NORMETOTimeSpan> times, AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            if (SearchBy == SearchByType.Availability)
            {
                scheds.AddRange(NORMETOAdmin.Admin.getSearchSched(emp, date, duration, days, SearchDurationInterval,
                    Scheduler.MainViewModel.SelectedLocation, times.ToArray(), out alAddWrap));
            }
            else if (SearchBy == SearchByType.Template)
            {
                scheds.AddRange(NORMETOAdmin.Admin.getSearchTemplates(emp, date, apptType,
                    Days.Where(d => d.IsSelected).Select(d => d.DayOfWeek).ToList(), 
                    Scheduler.MainViewModel.SelectedLocation, times.ToArray(), out alAddWrap));
            }
        }

        /// <summary>
        /// Availability is 0, the default of _searchBy, so a new view model starts in Availability
        /// mode.
        /// </summary>
        public enum SearchByType
        {
            Availability = 0,
            Template
        }

        /// <summary>
        /// A display row; Availability holds either the duration text or the appointment type name,
        /// set after construction.
        /// </summary>
        public class SearchResult
        {
            public SearchResult(DateTime date, string time, string name, string availability)
            {
                Date = date;
                Time = time;
                Name = name;
                Availability = availability;
            }
            public DateTime Date { get; set; }
            public string Time { get; set; }
            public string Name { get; set; }
            public string Availability { get; set; }
        }

        /// <summary>
        /// Observable so that a bound checkbox and the weekday commands see each other's changes to
        /// IsSelected.
        /// </summary>
        public class Day : ObservableObject
        {
            private bool _isSelected;
            private DayOfWeek _dayOfWeek;

            public Day(DayOfWeek dayOfWeek)
            {
                DayOfWeek = dayOfWeek;
            }

            public DayOfWeek DayOfWeek
            {
                get => _dayOfWeek;
                set => SetField(ref _dayOfWeek, value, nameof(DayOfWeek));
            }
            public bool IsSelected
            {
                get => _isSelected;
                set => SetField(ref _isSelected, value, nameof(IsSelected));
            }
        }
    }
}
