#region Usings

using IxraRio.Views;
using NORMETO_WPF_UI.Method_Classes;
using NORMETO_WPF_UI.ViewModels;
using NORMETO_WPF_UI.Views;
using normeto.libs;
using System;
using System.Linq;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using static IxraRio.ViewModels.SchedulePageViewModel;

#endregion Usings

namespace IxraRio.ViewModels
    {
    /// <summary>
    /// Represents the view model for the company schedule. Allows for methods and
    /// properties to be called and used related to the company schedule.
    /// </summary>
    /// <seealso cref="NORMETO_WPF_UI.ViewModels.ViewModelBase" />
    public class ScheduleViewModel : ViewModelBase, IDisposable
        {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="ScheduleViewModel"/> and subscribes
        /// to the property changes of the main view model.
        /// </summary>
        public ScheduleViewModel(SchedulePageViewModel mainViewModel)
            {
            // Runs before MainViewModel is assigned, so it yields hidden text and an empty string.
            // The values follow the page only after one of the watched properties changes.
            CalcDependentProperties();
            MainViewModel = mainViewModel;
            if (MainViewModel != null)
                {
                // The page keeps this instance reachable through this handler until Dispose
                // removes it.
                MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
                }
            }

        ~ScheduleViewModel()
            {
            Dispose();
            }

        #endregion Constructor

        #region Properties

        #region Private Properties

        /// <summary>
        /// The is no provider text visible.
        /// </summary>
        private bool _isNoProviderTextVisible;
        /// <summary>
        /// The no provider text.
        /// </summary>
        private string _noProviderText;

        #endregion Private Properties

        #region Public Properties

        /// <summary>
        /// Requires a non-null page; there is no separate copy of the schedule.
        /// </summary>
        public CompanySchedule CompanySchedule => MainViewModel.CompanySchedule;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is no provider text
        /// visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is no provider text visible; otherwise,
        /// <c>false</c>.
        /// </value>
        public bool IsNoProviderTextVisible
            {
            get
                {
                return _isNoProviderTextVisible;
                }
            private set
                {
                SetField(ref _isNoProviderTextVisible, value);
                }
            }

        /// <summary>
        /// Gets the no provider text.
        /// </summary>
        /// <value>
        /// The no provider text.
        /// </value>
        public string NoProviderText
            {
            get
                {
                return _noProviderText;
                }
            private set
                {
                SetField(ref _noProviderText, value);
                }
            }

        /// <summary>
        /// Gets the main view model.
        /// </summary>
        /// <value>
        /// The main view model.
        /// </value>
        public SchedulePageViewModel MainViewModel { get; private set; }

        #endregion Public Properties

        #endregion Properties

        #region Commands

        /// <summary>
        /// Gets the edit appointment command.
        /// </summary>
        public ICommand EditAppointmentCommand
            {
            get
                {
                return new RelayCommand(parameter =>
                {
                    if (parameter is Appointment)
                        {
                        // Matches by schedid rather than reference. A non-Appointment parameter,
                        // or one found in no employee schedule, opens nothing.
                        EmployeeSchedule schedule = Scheduler.MainViewModel.CompanySchedule.EmployeeSchedules.FirstOrDefault(emp => emp.ScheduledAppointments.Any(s => s.Schedule.schedid == (parameter as Appointment).Schedule.schedid));
                        Appointment oldAppt = parameter as Appointment;
                        if (schedule != null)
                            {
                           AppointmentView window = new AppointmentView(Scheduler.MainViewModel.CompanySchedule, schedule, oldAppt);
                            // Lets the modeless WPF window receive keyboard input when shown from
                            // a Windows Forms host.
                            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(window);
                            window.Show();
                            }
                        }
                });
                }
            }

        #endregion Commands

        #region Methods

        /// <summary>
        /// Release managed resources.
        /// </summary>
        public void Dispose()
            {
            if (MainViewModel != null)
                {
                MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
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
            bool isNoProvidersTextVisible = false;
            if (MainViewModel?.CompanySchedule != null)
                {
                // Requires Settings once a schedule exists. The text is due when no providers are
                // configured, or when the Daily view has no employee schedules.
                if (MainViewModel.CompanySchedule.Settings.Providers == null || MainViewModel.CompanySchedule.Settings.Providers.Count == 0 || (MainViewModel.CompanySchedule.EmployeeSchedules.Count == 0 && MainViewModel.SelectedCalendarView == CalendarViewType.Daily))
                    {
                    isNoProvidersTextVisible = true;
                    }
                }
            IsNoProviderTextVisible = isNoProvidersTextVisible;
            // A null page or the search view falls to the default branch, so the text can be
            // flagged visible yet be empty.
            switch (MainViewModel?.SelectedCalendarView)
                {
                case CalendarViewType.Daily: NoProviderText = "No Doctor Scheduled"; break;

                case CalendarViewType.Weekly:
                case CalendarViewType.Monthly: NoProviderText = "No Doctor Selected"; break;
                default: NoProviderText = string.Empty; break;
                }
            }

        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
            // SelectedDate is raised only when the day changes, so a same-day assignment does not
            // recalculate.
            if (e.PropertyName == nameof(MainViewModel.CompanySchedule) || e.PropertyName == nameof(MainViewModel.SelectedCalendarView) || e.PropertyName == nameof(MainViewModel.SelectedDate))
                {
                CalcDependentProperties();
                }
            }

        #endregion Methods
        }
    }
