#region Usings

using IxraRio.Views;
using NORMETO_WPF_UI.Method_Classes;
using NORMETO_WPF_UI.ViewModels;
using NORMETO_WPF_UI.Views;
using normeto.libs;
using static normeto.libs.NORMETOAdmin;
using normeto.opti.utilities;
using GaldeRel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

#endregion Usings

namespace IxraRio.ViewModels
    {
    /// <summary>
    /// Represents the view model for the overall schedule page. Allows for methods and
    /// properties to be called and used related to the overall schedule page.
    /// </summary>
    /// <seealso cref="NORMETO_WPF_UI.ViewModels.ViewModelBase" />
    public class SchedulePageViewModel : ViewModelBase
        {
        #region Constructor

        public SchedulePageViewModel()
            {
            // This runs before CompanySchedule is set, so the provider selector starts hidden. The
            // calendar view is Daily, the enum's first value, so the schedule starts visible and
            // the search pane hidden.
            CalcDependentProperties();
            }

        #endregion Constructor

        #region Properties

        #region Private Properties

        /// <summary>
        /// Indicates whether the appointment type colors were changed.
        /// </summary>
        private bool _apptTypeColorChanged;
        /// <summary>
        /// The is background appt type. Used for the color choosing criteria of an
        /// appointment.
        /// </summary>
        private bool _isBackgroundApptType;
        /// <summary>
        /// The height of an appointment row.
        /// </summary>
        private double _apptRowHeight = 5;
        /// <summary>
        /// The company schedule.
        /// </summary>
        private CompanySchedule _companySchedule;
        /// <summary>
        /// The copied appointment.
        /// </summary>
        private Appointment _copiedAppointment;
        /// <summary>
        /// Type of the create.
        /// </summary>
        private CreateType _createType;
        /// <summary>
        /// The bit that holds which create type to display on the toggle button.
        /// </summary>
        private string _displayCreateType;
        /// <summary>
        /// The bit that holds the indicator for if the location combobox to be visible.
        /// </summary>
        private bool _isLocationVisible;
        /// <summary>
        /// The bit that holds the indicator for if the provider combobox is visible.
        /// </summary>
        private bool _isProviderVisible;
        /// <summary>
        /// The bit that holds the indicator for if the
        /// <see cref="ScheduleViewModel.CompanySchedule"/> is visible.
        /// </summary>
        private bool _isScheduleVisible;
        /// <summary>
        /// The bit that holds the indicator for if the
        /// <see cref="SearchOpenings.SearchOpeningsViewModel"/> is visible.
        /// </summary>
        private bool _isSearchVisible;
        /// <summary>
        /// The schedule view model.
        /// </summary>
        private ScheduleViewModel _scheduleViewModel;
        /// <summary>
        /// The search openings view model.
        /// </summary>
        private SearchOpeningsViewModel _searchOpeningsViewModel;
        /// <summary>
        /// Initial view selected.
        /// </summary>
        private CalendarViewType _selectedCalendarView;
        /// <summary>
        /// The selected employee.
        /// </summary>
        private Employee _selectedEmployee;
        /// <summary>
        /// The currently selected location.
        /// </summary>
        private int _selectedLocation;
        /// <summary>
        /// The selected screen mode.
        /// </summary>
        private ScreenModeType _selectedScreenMode;
        /// <summary>
        /// The selected screen view.
        /// </summary>
        private ScreenViewType _selectedScreenView;
        /// <summary>
        /// Maps the screen mode types to their display names.
        /// </summary>
        private static Dictionary<ScreenModeType, string> modeTypes = new Dictionary<ScreenModeType, string>
            {
                { ScreenModeType.ScheduleView, "Schedule View" },
                { ScreenModeType.TemplateEditor, "Template Editor" }
            };

        #endregion Private Properties

        #region Public Properties

        /// <summary>
        /// A list of Appointment statuses
        /// Converts the properties of the appointment statuses into View Model versions
        /// in order to better suit the MVVM format.
        /// </summary>
        public ObservableCollection<ApptStatusTypeViewModel> AppointmentStatuses { get; } = new System.Collections.ObjectModel.ObservableCollection<ApptStatusTypeViewModel>();
        /// <summary>
        /// A list of Appointment types
        /// Converts the properties of the appointment types into View Model versions in
        /// order to better suit the MVVM format.
        /// </summary>
        public ObservableCollection<ApptStatusTypeViewModel> AppointmentTypes { get; } = new System.Collections.ObjectModel.ObservableCollection<ApptStatusTypeViewModel>();

        /// <summary>
        /// Sets focus to the row of appointments.
        /// </summary>
        public Action SetRowTimeFocusAction { get; set; }
        /// <summary>
        /// Refreshes the schedule layout.
        /// </summary>
        public Action RefreshScheduleLayoutAction { get; set; }

        public double ApptRowHeight
            {
            get { return _apptRowHeight; }
            set
                {
                SetField(ref _apptRowHeight, value);
                }
            }
        /// <summary>
        /// Gets or sets the bit that indicates whether the appointment type colors were
        /// changed.
        /// </summary>
        /// <value>
        /// The appointment type color changed indicator.
        /// </value>
        public bool ApptTypeColorChanged
            {
            get
                {
                return _apptTypeColorChanged;
                }
            set
                {
                SetField(ref _apptTypeColorChanged, value);
                }
            }
        /// <summary>
        /// Gets or sets the company schedule.
        /// </summary>
        /// <value>
        /// The company schedule.
        /// </value>
        public CompanySchedule CompanySchedule
            {
            get
                {
                return _companySchedule;
                }
            set
                {
                SetField(ref _companySchedule, value);
                }
            }
        /// <summary>
        /// Gets or sets the copied appointment.
        /// </summary>
        /// <value>
        /// The copied appointment.
        /// </value>
        public Appointment CopiedAppointment
            {
            get
                {
                return _copiedAppointment;
                }
            set
                {
                SetField(ref _copiedAppointment, value);
                }
            }
        /// <summary>
        /// The bit that holds which create type to display on the toggle button.
        /// </summary>
        /// <value>
        /// The display create type.
        /// </value>
        public string DisplayCreateType
            {
            get
                {
                return _displayCreateType;
                }
            private set
                {
                SetField(ref _displayCreateType, value);
                }
            }
        /// <summary>
        /// Gets or sets the is background appt type. Used for the color choosing criteria
        /// of an appointment.
        /// </summary>
        /// <value>
        /// The is background appt type.
        /// </value>
        public bool IsBackgroundApptType
            {
            get
                {
                return _isBackgroundApptType;
                }
            set
                {
                SetField(ref _isBackgroundApptType, value);
                }
            }
        public bool IsLocationVisible
            {
            get
                {
                return _isLocationVisible;
                }
            private set
                {
                SetField(ref _isLocationVisible, value);
                }
            }
        public bool IsProviderVisible
            {
            get
                {
                return _isProviderVisible;
                }
            private set
                {
                SetField(ref _isProviderVisible, value);
                }
            }
        /// <summary>
        /// The bit that holds the indicator for if the
        /// <see cref="ScheduleViewModel.CompanySchedule"/> is visible.
        /// </summary>
        /// <value>
        /// The is schedule visible.
        /// </value>
        public bool IsScheduleVisible
            {
            get
                {
                return _isScheduleVisible;
                }
            private set
                {
                SetField(ref _isScheduleVisible, value);
                }
            }
        /// <summary>
        /// The bit that holds the indicator for if the
        /// <see cref="SearchOpenings.SearchOpeningsViewModel"/> is visible.
        /// </summary>
        /// <value>
        /// The is search visible.
        /// </value>
        public bool IsSearchVisible
            {
            get
                {
                return _isSearchVisible;
                }
            private set
                {
                SetField(ref _isSearchVisible, value);
                }
            }

        /// <summary>
        /// Maps the screen mode types to their display names.
        /// </summary>
        /// <value>
        /// The mode types.
        /// </value>
        public Dictionary<ScreenModeType, string> ModeTypes
            {
            get
                {
                return modeTypes;
                }
            }
        /// <summary>
        /// Gets or sets the schedule view model.
        /// </summary>
        /// <value>
        /// The schedule view model.
        /// </value>
        public ScheduleViewModel ScheduleViewModel
            {
            get
                {
                return _scheduleViewModel;
                }
            set
                {
                SetField(ref _scheduleViewModel, value);
                }
            }
        /// <summary>
        /// Gets or sets the search openings view model.
        /// </summary>
        /// <value>
        /// The search openings view model.
        /// </value>
        public SearchOpeningsViewModel SearchOpeningsViewModel
            {
            get
                {
                return _searchOpeningsViewModel;
                }
            set
                {
                SetField(ref _searchOpeningsViewModel, value);
                }
            }
        /// <summary>
        /// The selected calendar view
        /// Determines which screen format will be displayed.
        /// </summary>
        public CalendarViewType SelectedCalendarView
            {
            get { return _selectedCalendarView; }
            set
                {
                SetField(ref _selectedCalendarView, value);
                }
            }

        public DateTime SelectedDate
            {
            get
                {
                // Requires CompanySchedule to be set; the date is the schedule's own start time,
                // not a separate field.
                return _companySchedule.CompanyStartTime;
                }
            set
                {
                // A value on the same calendar day is ignored entirely, with no reload and no
                // change notification, even if its time differs.
                if (_companySchedule.CompanyStartTime.Date != value.Date)
                    {
                    // Only the date is taken from the new value; hour and minute keep the current
                    // start time and seconds are zeroed. A start of 08:30 set to a value of 17
                    // March at 14:00 becomes 17 March at 08:30.
                    _companySchedule.CompanyStartTime = new DateTime(value.Year, value.Month, value.Day, _companySchedule.CompanyStartTime.Hour, _companySchedule.CompanyStartTime.Minute, 0, 0);
                    // Before the scheduler is initialized the date is stored without loading
                    // appointments or moving the row focus.
                    if (Scheduler.IsInitialized)
                        {
                        CompanySchedule?.LoadCompSchedule(false);
                        SetRowTimeFocusAction?.Invoke();
                        }
                    // Raised even when no reload happened, so ScheduleViewModel still recalculates
                    // its no-provider text.
                    OnPropertyChanged(nameof(SelectedDate));
                    }
                }
            }

        /// <summary>
        /// Gets or sets the selected employee.
        /// </summary>
        /// <value>
        /// The selected employee.
        /// </value>
        public Employee SelectedEmployee
            {
            get
                {
                return _selectedEmployee;
                }
            set
                {
                // Reloads only when SetField reports a real change, so selecting the same employee
                // again does nothing.
                if (SetField(ref _selectedEmployee, value))
                    {
                    if (Scheduler.IsInitialized)
                        {
                        // This is the only reload here that passes true, and only while the Daily
                        // view is selected.
                        CompanySchedule?.LoadCompSchedule(SelectedCalendarView == CalendarViewType.Daily);
                        SetRowTimeFocusAction?.Invoke();
                        }
                    }
                }
            }
        /// <summary>
        /// Gets or sets the selected location.
        /// </summary>
        /// <value>
        /// The selected location.
        /// </value>
        public int SelectedLocation
            {
            get
                {
                return _selectedLocation;
                }
            set
                {
                if (SetField(ref _selectedLocation, value))
                    {
                    // Also needs loaded settings, so a location set while the page is still being
                    // built does not trigger a load.
                    if (CompanySchedule?.Settings != null && Scheduler.IsInitialized)
                        {
                        CompanySchedule?.LoadCompSchedule(false);
                        SetRowTimeFocusAction?.Invoke();
                        }
                    }
                }
            }

        /// <summary>
        /// Gets or sets the selected screen mode.
        /// </summary>
        /// <value>
        /// The selected screen mode.
        /// </value>
        public ScreenModeType SelectedScreenMode
            {
            get
                {
                return _selectedScreenMode;
                }
            set
                {
                SetField(ref _selectedScreenMode, value);
                }
            }

        /// <summary>
        /// Gets or sets the selected screen view.
        /// </summary>
        /// <value>
        /// The selected screen view.
        /// </value>
        public ScreenViewType SelectedScreenView
            {
            get
                {
                return _selectedScreenView;
                }
            set
                {
                SetField(ref _selectedScreenView, value);
                }
            }

        #endregion Public Properties

        #endregion Properties

        #region Commands

        /// <summary>
        /// Gets the adjust selected date command.
        /// </summary>
        /// <value>
        /// The adjust selected date command.
        /// </value>
        public ICommand AdjustSelectedDateCommand
            {
            get
                {
                return new RelayCommand(parameter =>
                {
                    // Parameters are matched case-insensitively, so "today" and "+3m" work. A null
                    // or unknown parameter falls to the default branch and leaves the date alone.
                    switch (parameter?.ToString()?.ToUpperInvariant())
                        {
                        case "-3M":
                          // AddMonths clamps to the last valid day, so 31 May plus 6 months gives
                          // 30 November. Stepping back again then gives 30 May, not 31 May.
                          SelectedDate = SelectedDate.AddMonths(-3);
                          break;

                        case "-6M":
                          SelectedDate = SelectedDate.AddMonths(-6);
                          break;

                        case "-1Y":
                          // 29 February minus or plus one year lands on 28 February.
                          SelectedDate = SelectedDate.AddYears(-1);
                          break;

                        case "-2Y":
                          SelectedDate = SelectedDate.AddYears(-2);
                          break;

                        case "+1Y":
                          SelectedDate = SelectedDate.AddYears(1);
                          break;

                        case "+2Y":
                          SelectedDate = SelectedDate.AddYears(2);
                          break;

                        case "+3M":
                          SelectedDate = SelectedDate.AddMonths(3);
                          break;

                        case "+6M":
                          SelectedDate = SelectedDate.AddMonths(6);
                          break;

                        case "TODAY":
                          // Only the date of today is used; the setter keeps the current start
                          // hour and minute.
                          SelectedDate = System.DateTime.Today;
                          break;

                        default:
                          break;
                        }
                });
                }
            }

        /// <summary>
        /// Gets the apply color scheme type command.
        /// </summary>
        /// <value>
        /// The apply color scheme type command.
        /// </value>
        public ICommand ApplyColorSchemeTypeCommand
            {
            get
                {
                return new RelayCommand(parameter =>
                {
                    // Applies the page-wide background-type flag to each appointment loaded at the
                    // moment the command runs. Requires CompanySchedule to be set.
                    CompanySchedule.EmployeeSchedules.ToList().ForEach(sched =>
                    {
                        sched.ScheduledAppointments.ToList().ForEach(appt =>
                        {
                            appt.IsBackgroundApptType = IsBackgroundApptType;
                        });
                    });
                });
                }
            }

        /// <summary>
        /// Gets the open records command.
        /// Opens the medical records report if the current employee has access to it.
        /// </summary>
        public ICommand OpenRecordsCommand
            {
            get
                {
                return new RelayCommand(parameter =>
                {
                    bool hasauthority2view = false;
                    // With no current employee the command does nothing and shows no message.
                    if (Admin.currentEmp != null)
                        {
                        // Master admins skip the per-report check.
                        if (Admin.currentEmp.master_admin)
                            {
                            hasauthority2view = true; //master admin users are unrestricted admin users, go on with it
                            }
                        else
                            {
                            int[] authSettings = Admin.currentEmp.getReports(); //get the empereport setting for this employee's reports access
                            List<Report> viewableReports = Report.GetViewableReports(); //gets the list of viewable reports
                            // Access is granted by the first qualifying entry; order does not
                            // matter.
                            for (int i = 0; i < authSettings.Length; i++)
                                {
                                // Only an entry equal to 9 that is also a valid index into the
                                // viewable report list grants access; every other entry is
                                // skipped.
                                if (authSettings[i] >= 0 && authSettings[i] < viewableReports.Count && authSettings[i] == 9) // if it's 9 which equals Medical Records which is an index for this employee's empereports
                                    {
                                    hasauthority2view = true;
                                    break;
                                    }
                                }
                            }
                        // The message and early return keep the reports screen from being
                        // requested for a user without access.
                        if (hasauthority2view == false)
                            {
                            MessageBox.Show("This user does not have access to the Medical Records Report.");
                            return;
                            }
                        loadMainEventArgs lmea = new loadMainEventArgs(Utilities.mwtype.Reports, 0);
                        lmea.misc = "Open Med Rec";
                        Admin.loadMainEH(null, lmea);
                        }
                });
                }
            }

        /// <summary>
        /// Gets the open waitlist command.
        /// Opens the patient waitlist for the company schedule.
        /// </summary>
        /// <value>
        /// The open waitlist command.
        /// </value>
        public ICommand OpenWaitlistCommand
            {
            get
                {
                return new RelayCommand(parameter =>
                {
                    // The waitlist is opened for the schedule currently on the page, with the
                    // current admin context.
                    Scheduler.Settings.SchedPage.ShowPatientWaitList(Admin, 0, 0, null);
                });
                }
            }

        /// <summary>
        /// Gets the print schedule command.
        /// </summary>
        public ICommand PrintScheduleCommand
            {
            get
                {
                return new RelayCommand(parameter =>
                {
                });
                }
            }

        /// <summary>
        /// Gets the refresh schedule command.
        /// </summary>
        public ICommand RefreshScheduleCommand
            {
            get
                {
                return new RelayCommand(parameter =>
                {
                    // Reloads with the method's default arguments, unlike the view switch, which
                    // names them explicitly.
                    CompanySchedule.LoadCompSchedule();
                });
                }
            }

        /// <summary>
        /// Gets the switch view command.
        /// </summary>
        /// <value>
        /// The switch view command.
        /// </value>
        public ICommand SwitchViewCommand
            {
            get
                {
                return new RelayCommand(parameter =>
                {
                    // Enum.Parse is case-sensitive and throws on a null or unrecognised parameter,
                    // so the command parameter must be an exact CalendarViewType name.
                    CalendarViewType view = (CalendarViewType)Enum.Parse(typeof(CalendarViewType), parameter?.ToString());
                    // Set before loading so the visibility flags and the no-provider text already
                    // match the new view while the schedule loads. Selecting the current view
                    // again still reloads.
                    SelectedCalendarView = view;
                    switch (view)
                        {
                        case CalendarViewType.Daily:
                            CompanySchedule.LoadCompSchedule(false, true);
                            SetRowTimeFocusAction?.Invoke();
                            break;

                        case CalendarViewType.Weekly:
                            CompanySchedule.LoadCompSchedule(false, true);
                            SetRowTimeFocusAction?.Invoke();
                            break;

                        // Monthly loads without moving focus to the row time.
                        case CalendarViewType.Monthly:
                            CompanySchedule.LoadCompSchedule(false, true);
                            break;

                        // Search openings loads nothing here; switching only changes which pane is
                        // visible.
                        case CalendarViewType.SearchOpenings:
                            break;
                        }
                });
                }
            }

        #endregion Commands

        #region Methods

        /// <summary>
        /// Updates the dependent properties.
        /// This method is used to trigger a recalculating of the dependent properties
        /// within this object. It's being used instead of the
        /// <see cref="CalcDependentProperties"/> method because of the inner workings of
        /// that method and the need to alert the View Model of a manual change to the
        /// dependent properties.
        /// </summary>
        public void UpdateDependentProperties()
            {
            // Public entry point for callers outside the class hierarchy, since
            // CalcDependentProperties is protected.
            CalcDependentProperties();
            }

        /// <summary>
        /// Overrides the base set event in order to keep the dependent properties and
        /// the appointment visibility updated.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected override void OnPropertyChanged(string propertyName)
            {
            // While change processing is disabled, no notification reaches bindings or listeners
            // and none of the follow-up work below runs.
            if (!IsChangeProcessingEnabled)
                {
                return;
                }

            base.OnPropertyChanged(propertyName);

            // The recalculation raises notifications for its own outputs. None of those names are
            // in this test, so it does not recurse.
            if (propertyName == nameof(SelectedCalendarView) || propertyName == nameof(SelectedScreenMode))
                {
                CalcDependentProperties();
                }

            if (propertyName == nameof(SelectedScreenMode))
                {
                // Runs after the create-type and visibility flags are recalculated. Every loaded
                // appointment re-evaluates its visibility for the new mode, so CompanySchedule
                // must be set before the mode changes.
                CompanySchedule.EmployeeSchedules.SelectMany(d => d.ScheduledAppointments).ToList().ForEach(s => s.IsVisible = s.CalcIsVisibleFromProperties());
                if (SelectedScreenMode == ScreenModeType.ScheduleView)
                    {
                    // Called without a null check, so RefreshScheduleLayoutAction must be assigned
                    // before the mode is switched back to schedule view.
                    RefreshScheduleLayoutAction.Invoke();
                    }
                }
            }

        /// <summary>
        /// Calculates the dependent properties.
        /// This method will be called once on the constructor to override the values of
        /// the properties set by their getter and setter methods in order to present an
        /// initialized view model in the appropriate state.
        /// </summary>
        protected override void CalcDependentProperties()
            {
            // Section for setting the create type so that the toggle button displays the
            // proper text.
            if (_selectedScreenMode == ScreenModeType.TemplateEditor)
                {
                // Template editor mode is the only case that turns the toggle into a template
                // button; every other mode creates appointments.
                _createType = CreateType.Template;
                }
            else
                {
                _createType = CreateType.Appointment;
                }

            // The button text comes from the Description attribute on the CreateType value.
            DisplayCreateType = _createType.GetEnumDescription();

            // Section for setting the visibilities for the location and providers based on
            // the multilocation setting, the employee view restriction and the calendar view.

            IsLocationVisible = Admin.multiLocation;
            bool isProviderVisible = false;
            // Providers stay hidden until settings are loaded and whenever staff are limited to
            // their own schedule.
            if (CompanySchedule?.Settings != null && !CompanySchedule.Settings.IsEmpViewLimitedToSelf)
                {
                // The Daily view never shows the provider selector.
                if (SelectedCalendarView == CalendarViewType.Weekly || SelectedCalendarView == CalendarViewType.Monthly || SelectedCalendarView == CalendarViewType.SearchOpenings)
                    {
                    isProviderVisible = true;
                    }
                }

            IsProviderVisible = isProviderVisible;

            // Section for setting the Screen view type to not be visible and to have the
            // search page to be visible.

            IsScheduleVisible = SelectedCalendarView != CalendarViewType.SearchOpenings;
            // Exactly one of the schedule and the search pane is visible at any time.
            IsSearchVisible = SelectedCalendarView == CalendarViewType.SearchOpenings;
            }

        /// <summary>
        /// Fills the appt status type lists.
        /// Clears the appointment status and type lists, fills the appointment status list
        /// with the appointment statuses from the company schedule, and the appointment
        /// type list with the appointment types from the company schedule.
        /// </summary>
        public void FillApptStatusAndTypesLists()
            {
            AppointmentStatuses.Clear();
            // Requires CompanySchedule.Settings. The old entries are cleared without being
            // disposed.
            foreach (var status in CompanySchedule.Settings.AppointmentStatuses)
                {
                // Template and Conflict statuses are left out of the list; every appointment type
                // is included.
                if (status.Type != ScheduleApptStatus.StatusType.Template && status.Type != ScheduleApptStatus.StatusType.Conflict)
                    {
                    AppointmentStatuses.Add(new ApptStatusTypeViewModel(status, CompanySchedule.Settings));
                    }
                }
            AppointmentTypes.Clear();
            foreach (var type in CompanySchedule.Settings.AppointmentTypes)
                {
                AppointmentTypes.Add(new ApptStatusTypeViewModel(type, CompanySchedule.Settings));
                }
            }

        #endregion Methods

        #region Enums

        /// <summary>
        /// An enum that defines the various create types.
        /// Create Appointment: Produces a "Create Appointment" toggle button.
        /// Create Template: Produces a "Create Template" toggle button.
        /// </summary>
        public enum CreateType
            {
            /// <summary>
            /// Displays "Create Appointment" when not in Template editor mode.
            /// </summary>
            [System.ComponentModel.Description("Create Appointment")]
            Appointment,

            /// <summary>
            /// Displays "Create Template" when in Template editor mode.
            /// </summary>
            [System.ComponentModel.Description("Create Template")]
            Template
            }

        /// <summary>
        /// An enum that defines the view types within the overall page so that when
        /// certain properties are called different things happen.
        /// Daily: Defines the model for the daily view.
        /// Weekly: Defines the model for the weekly view.
        /// Monthly: Defines the model for the monthly view.
        /// SearchOpenings: Defines the model for the search openings view.
        /// </summary>
        public enum CalendarViewType
            {
            Daily,
            Weekly,
            Monthly,
            SearchOpenings
            }

        /// <summary>
        /// An enum that defines the various screen modes that the page runs in.
        /// Schedule View: Used for when the screen is in schedule view mode.
        /// Template Editor: Used for when the screen is in template editor mode.
        /// </summary>
        public enum ScreenModeType
            {
            ScheduleView,
            TemplateEditor
            }

        /// <summary>
        /// An enum that defines the various screen views the page uses.
        /// Side Pane Open: Shows the page when the pane is opened.
        /// Side Pane Closed: Shows the page when the pane is closed.
        /// </summary>
        public enum ScreenViewType
            {
            SidePaneOpen,
            SidePaneClosed
            }

        #endregion Enums

        #region SubClasses

        /// <summary>
        /// This is a sub view model class that sits inside this view model in order to
        /// facilitate the storing and updating of the appointment status and type
        /// properties.
        /// </summary>
        public class ApptStatusTypeViewModel : ViewModelBase, IDisposable
            {
            #region Constructor

            /// <summary>
            /// Defines the constructor for the appointment status type sub view model
            /// class.
            /// </summary>
            /// <param name="status">The status.</param>
            public ApptStatusTypeViewModel(ScheduleApptStatus status, SchedulerSettings settings)
                {
                ApptStatus = status;

                // Backing fields are set directly, so construction does not write values back to
                // the status or refresh the layout.
                _color = status.Color;
                _isVisibleInSchedule = !status.Hide;
                _name = status.DisplayName;

                // Without settings there is no subscription, and the show/hide checkbox stays
                // hidden.
                if (settings != null)
                    {
                    schedulerSettings = settings;
                    settings.PropertyChanged += Settings_PropertyChanged;
                    }

                // If this turns the checkbox on, the resulting notification also writes the
                // current color and hide values back to the status.
                CalcDependentProperties();
                }

            /// <summary>
            /// Defines the constructor for the appointment type sub view model class.
            /// </summary>
            /// <param name="type">The type.</param>
            public ApptStatusTypeViewModel(ScheduleApptType type, SchedulerSettings settings)
                {
                // For appointment types ApptStatus stays null, so the show/hide checkbox never
                // appears for them.
                ApptType = type;

                _color = type.Color;
                _isVisibleInSchedule = !type.Hide;
                _name = type.DisplayName;

                if (settings != null)
                    {
                    schedulerSettings = settings;
                    settings.PropertyChanged += Settings_PropertyChanged;
                    }

                CalcDependentProperties();
                }

            #endregion Constructor

            #region Properties

            #region Private Properties

            /// <summary>
            /// Compared against the display name with exact, case-sensitive matching, so a renamed
            /// status is no longer excluded.
            /// </summary>
            private static readonly System.Collections.Generic.List<string> IgnoreTypes = new System.Collections.Generic.List<string> { "Available", "Off/Lunch", "Conflict", "Template" };

            /// <summary>
            /// Gets or sets the color of the status/type.
            /// </summary>
            private Brush _color;

            /// <summary>
            /// Gets or sets the is visible in schedule option for the appointment types.
            /// </summary>
            private bool _isVisibleInSchedule;

            /// <summary>
            /// Gets or sets the is visible option for the show/hide checkbox for
            /// appointment status.
            /// </summary>
            private bool _isVisibilityCheckBoxVisible;

            /// <summary>
            /// Gets or sets the appointment status and appointment type names.
            /// </summary>
            private string _name;

            private SchedulerSettings schedulerSettings;

            #endregion Private Properties

            #region Public Properties

            /// <summary>
            /// Gets the appt status.
            /// </summary>
            /// <value>
            /// The appt status.
            /// </value>
            public ScheduleApptStatus ApptStatus { get; }

            /// <summary>
            /// Gets the type of the appt.
            /// </summary>
            /// <value>
            /// The type of the appt.
            /// </value>
            public ScheduleApptType ApptType { get; }

            /// <summary>
            /// Gets or sets the color of the status/type.
            /// </summary>
            /// <value>
            /// The color.
            /// </value>
            public Brush Color
                {
                get
                    {
                    return _color;
                    }
                set
                    {
                    SetField(ref _color, value);
                    }
                }

            /// <summary>
            /// Gets or sets the is visible in schedule option for the appointment types.
            /// </summary>
            /// <value>
            /// The is visible in schedule.
            /// </value>
            public bool IsVisibleInSchedule
                {
                get
                    {
                    return _isVisibleInSchedule;
                    }
                set
                    {
                    // The layout refresh goes through the scheduler's page view model and runs
                    // only when visibility actually changed.
                    if (SetField(ref _isVisibleInSchedule, value))
                        {
                        Scheduler.MainViewModel.RefreshScheduleLayoutAction?.Invoke();
                        }
                    }
                }

            /// <summary>
            /// Gets or sets the is visible option for the show/hide checkbox for
            /// appointment status.
            /// </summary>
            /// <value>
            /// The is visibility check box visible.
            /// </value>
            public bool IsVisibilityCheckBoxVisible
                {
                get
                    {
                    return _isVisibilityCheckBoxVisible;
                    }
                set
                    {
                    SetField(ref _isVisibilityCheckBoxVisible, value);
                    }
                }

            /// <summary>
            /// Gets or sets the appointment status and appointment type names.
            /// </summary>
            /// <value>
            /// The name.
            /// </value>
            public string Name
                {
                get
                    {
                    return _name;
                    }
                set
                    {
                    SetField(ref _name, value);
                    }
                }

            #endregion Public Properties

            #endregion Properties

            #region Methods

            public void Dispose()
                {
                if (schedulerSettings != null)
                    {
                    schedulerSettings.PropertyChanged -= Settings_PropertyChanged;
                    schedulerSettings = null;
                    }
                }

            /// <summary>
            /// Overrides the base set event in order to keep the underlying appointment
            /// status or type synced with this view model.
            /// </summary>
            /// <param name="propertyName">Name of the property.</param>
            protected override void OnPropertyChanged(string propertyName)
                {
                if (!IsChangeProcessingEnabled)
                    {
                    return;
                    }

                base.OnPropertyChanged(propertyName);

                // Any property change, including a change to the checkbox flag or the name, pushes
                // Color and Hide back; Name itself is never written back.
                SyncViewModelToUnderlyingType();
                }

            /// <summary>
            /// Calculates the dependent properties.
            /// This method will be called once on the constructor to override the values
            /// of the properties set by their getter and setter methods in order to
            /// present an initialized view model in the appropriate state.
            /// </summary>
            protected override void CalcDependentProperties()
                {
                // Shown only for statuses, only when the settings allow show/hide by status, and
                // never for the ignored names.
                IsVisibilityCheckBoxVisible = ApptStatus != null && schedulerSettings?.IsShowHideByStatusVisible == true && !IgnoreTypes.Contains(Name);
                }

            private void SyncViewModelToUnderlyingType()
                {
                if (ApptStatus != null)
                    {
                    ApptStatus.Color = Color;
                    ApptStatus.Hide = !IsVisibleInSchedule;
                    // Hiding cancelled, missed or year-out statuses is also mirrored into the
                    // scheduler's global flags. When those are the subscribed settings, the flag
                    // change comes back through Settings_PropertyChanged with the same value, and
                    // SetField's no-change result ends the round trip.
                    if (ApptStatus.Type == ScheduleApptStatus.StatusType.Cancelled)
                        {
                        Scheduler.Settings.IsCanceledAppointmentsHidden = ApptStatus.Hide;
                        }
                    else if (ApptStatus.Type == ScheduleApptStatus.StatusType.Missed)
                        {
                        Scheduler.Settings.IsMissedAppointmentsHidden = ApptStatus.Hide;
                        }
                    else if (ApptStatus.Type == ScheduleApptStatus.StatusType.YearOut)
                        {
                        Scheduler.Settings.IsYearOutAppointmentsHidden = ApptStatus.Hide;
                        }
                    }
                else if (ApptType != null)
                    {
                    ApptType.Color = Color;
                    ApptType.Hide = !IsVisibleInSchedule;
                    }
                }

            private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
                {
                // Flag changes from settings are ignored while change processing is disabled, so
                // this row can drift from the global flag.
                if (!IsChangeProcessingEnabled)
                    { return; }
                // nameof yields only the bare member name, which is what PropertyChanged reports.
                if (e.PropertyName == nameof(schedulerSettings.IsShowHideByStatusVisible))
                    {
                    CalcDependentProperties();
                    }
                // Every row receives these events; only the row whose status type matches updates
                // itself, reading Scheduler.Settings rather than the sender.
                if (e.PropertyName == nameof(schedulerSettings.IsCanceledAppointmentsHidden))
                    {
                    if (ApptStatus?.Type == ScheduleApptStatus.StatusType.Cancelled)
                        {
                        IsVisibleInSchedule = !Scheduler.Settings.IsCanceledAppointmentsHidden;
                        }
                    }
                if (e.PropertyName == nameof(schedulerSettings.IsMissedAppointmentsHidden))
                    {
                    if (ApptStatus?.Type == ScheduleApptStatus.StatusType.Missed)
                        {
                        IsVisibleInSchedule = !Scheduler.Settings.IsMissedAppointmentsHidden;
                        }
                    }
                if (e.PropertyName == nameof(schedulerSettings.IsYearOutAppointmentsHidden))
                    {
                    if (ApptStatus?.Type == ScheduleApptStatus.StatusType.YearOut)
                        {
                        IsVisibleInSchedule = !Scheduler.Settings.IsYearOutAppointmentsHidden;
                        }
                    }
                }
            #endregion Methods

            }

        #endregion SubClasses
        }
    }
