/*
 * Holds the scheduler's display and behaviour settings and the lookup lists (locations, providers,
 * appointment types, statuses, flags, referrals) that the schedule screen binds to. LoadSettings
 * fills everything from the company scheduler definitions, patient defaults, schedule colors and
 * local INI values, and also pushes start/end times, interval, buffer, row height and views into
 * the passed SchedulePageViewModel and the shared Scheduler.MainViewModel. Some property setters
 * write their value back to the INI file when it changes. LoadSettings therefore assigns those
 * backing fields directly and raises the change notification itself, so loading does not write the
 * same values back. DisplayInvoices and Dispose act on state that LoadSettings has built.
 */
using normeto.libs;
using normeto.libs.Interface;
using normeto.opti.utilities;
using IxraRio.ViewModels;
using NORMETO_WPF_UI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using static normeto.libs.NORMETOAdmin;
using static normeto.libs.IniSettings;

namespace IxraRio
{
    /// <summary>
    /// Observable settings object; most properties raise change notifications through SetField, and
    /// those backed by INI keys also persist on change.
    /// </summary>
    public class SchedulerSettings : ObservableObject, IDisposable
    {
        private DisplayFontSize _displayFontSize;
        private bool _isApptTypeViewEnabledByDefault;
        private bool _isCanceledAppointmentsHidden;
        private bool _isDefaultAppointmentTextUsed;
        private bool _isFullViewEnabledByDefault;
        private bool _isInvoicesVisible;
        private bool _isMissedAppointmentsHidden;
        private bool _isOnlineFormModifiedStatusVisible;
        private bool _isOnlineSchedulerMessagesHidden;
        private bool _isPrintInDisplayViewEnabled;
        private bool _isScheduleDescriptionsHidden;
        private bool _isShowHideByStatusVisible;
        private bool _isStartupAtAllLocationsEnabled;
        private bool _isWeekendHidden;
        private bool _isYearOutAppointmentsHidden;
        /// <summary>
        /// Starts at 12 points, the same value LoadSettings derives from the default INI font index
        /// of 3.
        /// </summary>
        private int _printFontSize = 12;
        private string _customAppointmentNotesText;
        private string _customAppointmentText;
        private LinkedFields.CustomString_DataContainer _customApptDisplayDataCont;
        private bool _isApptTypeRequired;
        private bool _isDoubleBookingWarningShown;
        private bool _isLocationColorUsedForAvailabileTimes;
        private bool _isLogShownOnOpen;
        private bool _isPrevAppointmentsVisible;
        private bool _isReferralAllowed;
        private bool _isRescheduleAllowed;
        private bool _isReschedulePromptShown;
        private bool _isScheduleBufferDisabled;
        private bool _isSingleClickStatusChangeEnabled;
        private bool _isTemplateTimeHidden;
        private SchedMarketing[] _marketing;
        /// <summary>
        /// Read from the INI data once; LoadSettings leaves it alone when it is already set.
        /// </summary>
        private string _roomsXml;
        private bool _isEmpAllowedToChangeColors;
        private bool _isEmpViewLimitedToSelf;
        private bool _isMedRecordCompletionStatusVisible;
        private IMenuHolder _menuHolder;
        private ISchedPage _schedPage;
        private SchedulePageViewModel _scheduleViewer;

        /// <summary>
        /// Every appointment type read from the scheduler definitions, inactive ones included;
        /// colors are assigned to these objects.
        /// </summary>
        public ObservableCollection<ScheduleApptType> AllAppointmentTypes { get; } = new ObservableCollection<ScheduleApptType>();
        /// <summary>
        /// Active subset of AllAppointmentTypes holding the same instances, so a color set on an
        /// entry here or there shows in both lists.
        /// </summary>
        public ObservableCollection<ScheduleApptType> AppointmentTypes { get; } = new ObservableCollection<ScheduleApptType>();
        public ObservableCollection<string> Flags { get; } = new ObservableCollection<string>();
        /// <summary>
        /// One entry per StatusType value, rebuilt by LoadSettings; color readers look entries up
        /// by Type.
        /// </summary>
        public List<ScheduleApptStatus> AppointmentStatuses { get; } = new List<ScheduleApptStatus>();
        /// <summary>
        /// After LoadSettings, index 0 is a synthetic "All Locations" entry with id 0, followed by
        /// the locations from Admin.getLocs.
        /// </summary>
        public ObservableCollection<NORMETOLocation> Locations { get; } = new ObservableCollection<NORMETOLocation>();
        /// <summary>
        /// Employees who schedule appointments, optionally sorted by ProviderDisplayOrder.
        /// </summary>
        public ObservableCollection<Employee> Providers { get; } = new ObservableCollection<Employee>();
        public ObservableCollection<string> ProfessionalReferrals { get; } = new ObservableCollection<string>();
        public ObservableCollection<string> Reasons { get; } = new ObservableCollection<string>();
        public ObservableCollection<string> ReferralTypes { get; } = new ObservableCollection<string>();
        public List<string> SourceReferrals { get; } = new List<string>();

        public SchedulerSettings()
        {
        }

        /// <summary>
        /// Persists the enum name as a string; LoadSettings turns it back into the enum with
        /// Enum.Parse.
        /// </summary>
        public DisplayFontSize DisplayFontSize
        {
            get => _displayFontSize;
            set
            {
                // The INI write happens only when SetField reports a change, so setting the same
                // value again does not touch the file.
                if (SetField(ref _displayFontSize, value))
                {
                    SetIniValue(Settings.SCHEDULER_DISPLAY_FONT_SIZE, value.ToString());
                }
            }
        }

        /// <summary>
        /// When the scheduler definitions turn this on, LoadSettings ignores the INI value; the INI
        /// value matters only when the definitions leave it off.
        /// </summary>
        public bool IsApptTypeViewEnabledByDefault
        {
            get => this._isApptTypeViewEnabledByDefault;
            set
            {
                if (SetField(ref _isApptTypeViewEnabledByDefault, value))
                {
                    SetIniValue(Settings.SCHEDULER_APPT_TYPE_VIEW_ENABLE_BY_DEFAULT, value);
                }
            }
        }

        /// <summary>
        /// Not persisted here; LoadSettings sets it from the Cancelled status' Hide flag.
        /// </summary>
        public bool IsCanceledAppointmentsHidden
        {
            get { return _isCanceledAppointmentsHidden; }
            set
            {
                SetField(ref _isCanceledAppointmentsHidden, value);
            }
        }

        public bool IsDefaultAppointmentTextUsed
        {
            get { return _isDefaultAppointmentTextUsed; }
            set
            {
                if (SetField(ref _isDefaultAppointmentTextUsed, value))
                {
                    SetIniValue(Settings.SCHEDULER_DEFAULT_TEXT_USED, value);
                }
            }
        }

        /// <summary>
        /// When true at load time, LoadSettings sets the appointment row height to 2.5 and removes
        /// the buffer hours.
        /// </summary>
        public bool IsFullViewEnabledByDefault
        {
            get => this._isFullViewEnabledByDefault;
            set
            {
                if (SetField(ref _isFullViewEnabledByDefault, value))
                {
                    SetIniValue(Settings.SCHEDULER_SHEET_STYLE_ENABLED_BY_DEFAULT, value);
                }
            }
        }

        public bool IsInvoicesVisible
        {
            get { return _isInvoicesVisible; }
            set
            {
                SetField(ref _isInvoicesVisible, value);
            }
        }

        /// <summary>
        /// Not persisted here; LoadSettings mirrors the Missed status' Hide flag into it.
        /// </summary>
        public bool IsMissedAppointmentsHidden
        {
            get { return _isMissedAppointmentsHidden; }
            set
            {
                SetField(ref _isMissedAppointmentsHidden, value);
            }
        }

        public bool IsOnlineFormModifiedStatusVisible
        {
            get { return _isOnlineFormModifiedStatusVisible; }
            set
            {
                SetField(ref _isOnlineFormModifiedStatusVisible, value);
            }
        }

        public bool IsOnlineSchedulerMessagesHidden
        {
            get { return _isOnlineSchedulerMessagesHidden; }
            set
            {
                if (SetField(ref _isOnlineSchedulerMessagesHidden, value))
                {
                    SetIniValue(Settings.SCHEDULER_OCS_MSGS_HIDDEN, value);
                }
            }
        }

        public bool IsPrintInDisplayViewEnabled
        {
            get { return _isPrintInDisplayViewEnabled; }
            set
            {
                SetField(ref _isPrintInDisplayViewEnabled, value);
            }
        }


        public bool IsScheduleDescriptionsHidden
        {
            get { return _isScheduleDescriptionsHidden; }
            set
            {
                SetField(ref _isScheduleDescriptionsHidden, value);
            }
        }

        public bool IsShowHideByStatusVisible
        {
            get { return _isShowHideByStatusVisible; }
            set
            {
                if (SetField(ref _isShowHideByStatusVisible, value))
                {
                    SetIniValue(Settings.SCHEDULER_DISPLAY_BUTTONS_STATUS_TYPE, value);
                }
            }
        }

        /// <summary>
        /// Read by LoadSettings to choose between location 0 (all locations) and the admin's own
        /// location at startup.
        /// </summary>
        public bool IsStartupAtAllLocationsEnabled
        {
            get => this._isStartupAtAllLocationsEnabled;
            set
            {
                if (SetField(ref _isStartupAtAllLocationsEnabled, value))
                {
                    SetIniValue(Settings.SCHEDULER_ALL_LOCATIONS_ENABLED_BY_DEFAULT, value);
                }
            }
        }

        /// <summary>
        /// Stored as "Yes" or "No" rather than a boolean; LoadSettings treats any text other than
        /// "Yes" as false.
        /// </summary>
        public bool IsWeekendHidden
        {
            get { return _isWeekendHidden; }
            set
            {
                if (SetField(ref _isWeekendHidden, value))
                {
                    SetIniValue(Settings.SCHEDULER_HIDE_WEEKENDS, value ? "Yes" : "No");
                }
            }
        }

        /// <summary>
        /// LoadSettings mirrors the YearOut status' Hide flag into it.
        /// </summary>
        public bool IsYearOutAppointmentsHidden
        {
            get { return _isYearOutAppointmentsHidden; }
            set
            {
                SetField(ref _isYearOutAppointmentsHidden, value);
            }
        }

        /// <summary>
        /// Holds points, but the INI key COMP_FONT stores the 1–5 index, converted with
        /// PrintFontSizePointsToIndex.
        /// </summary>
        public int PrintFontSize
        {
            get => _printFontSize;
            set
            {
                if (SetField(ref _printFontSize, value))
                {
                    SetIniValue(Settings.COMP_FONT, PrintFontSizePointsToIndex(value).ToString());
                }
            }
        }

        /// <summary>
        /// Filled by LoadSettings from the definitions with every schedCustomStringVals token
        /// removed.
        /// </summary>
        public string CustomAppointmentNotesText
        {
            get => _customAppointmentNotesText;
            set => SetField(ref _customAppointmentNotesText, value);
        }

        /// <summary>
        /// Filled only when IsDefaultAppointmentTextUsed is false at load time.
        /// </summary>
        public string CustomAppointmentText
        {
            get { return _customAppointmentText; }
            set
            {
                SetField(ref _customAppointmentText, value);
            }
        }

        public LinkedFields.CustomString_DataContainer CustomApptDisplayDataCont
        {
            get => _customApptDisplayDataCont;
            set
            {
                SetField(ref _customApptDisplayDataCont, value);
            }
        }

        public bool IsApptTypeRequired
        {
            get { return _isApptTypeRequired; }
            set
            {
                SetField(ref _isApptTypeRequired, value);
            }
        }

        public bool IsDoubleBookingWarningShown
        {
            get { return _isDoubleBookingWarningShown; }
            set
            {
                SetField(ref _isDoubleBookingWarningShown, value);
            }
        }

        public bool IsLocationColorUsedForAvailabileTimes
        {
            get { return _isLocationColorUsedForAvailabileTimes; }
            set
            {
                SetField(ref _isLocationColorUsedForAvailabileTimes, value);
            }
        }

        public bool IsLogShownOnOpen
        {
            get { return _isLogShownOnOpen; }
            set
            {
                SetField(ref _isLogShownOnOpen, value);
            }
        }

        public bool IsPrevAppointmentsVisible
        {
            get { return _isPrevAppointmentsVisible; }
            set
            {
                SetField(ref _isPrevAppointmentsVisible, value);
            }
        }

        public bool IsReferralAllowed
        {
            get { return _isReferralAllowed; }
            set
            {
                SetField(ref _isReferralAllowed, value);
            }
        }

        /// <summary>
        /// Loaded as the inverse of the stored "doNotResched" flag.
        /// </summary>
        public bool IsRescheduleAllowed
        {
            get { return _isRescheduleAllowed; }
            set
            {
                SetField(ref _isRescheduleAllowed, value);
            }
        }

        public bool IsReschedulePromptShown
        {
            get { return _isReschedulePromptShown; }
            set
            {
                SetField(ref _isReschedulePromptShown, value);
            }
        }

        /// <summary>
        /// When true at load time, LoadSettings forces the company schedule's buffer hours to 0.
        /// </summary>
        public bool IsScheduleBufferDisabled
        {
            get { return _isScheduleBufferDisabled; }
            set
            {
                SetField(ref _isScheduleBufferDisabled, value);
            }
        }

        public bool IsSingleClickStatusChangeEnabled
        {
            get { return _isSingleClickStatusChangeEnabled; }
            set
            {
                SetField(ref _isSingleClickStatusChangeEnabled, value);
            }
        }

        public bool IsTemplateTimeHidden
        {
            get { return _isTemplateTimeHidden; }
            set
            {
                SetField(ref _isTemplateTimeHidden, value);
            }
        }

        /// <summary>
        /// Only LoadSettings assigns this, from the scheduler definitions.
        /// </summary>
        public SchedMarketing[] Marketing
        {
            get => _marketing;
            private set
            {
                SetField(ref _marketing, value);
            }
        }

        public string RoomsXml
        {
            get => _roomsXml;
            private set
            {
                SetField(ref _roomsXml, value);
            }
        }

        public bool IsEmpAllowedToChangeColors
        {
            get { return _isEmpAllowedToChangeColors; }
            set
            {
                SetField(ref _isEmpAllowedToChangeColors, value);
            }
        }

        public bool IsEmpViewLimitedToSelf
        {
            get { return _isEmpViewLimitedToSelf; }
            set
            {
                SetField(ref _isEmpViewLimitedToSelf, value);
            }
        }

        public bool IsMedRecordCompletionStatusVisible
        {
            get { return _isMedRecordCompletionStatusVisible; }
            set
            {
                SetField(ref _isMedRecordCompletionStatusVisible, value);
            }
        }

        /// <summary>
        /// Employee ids in display order, parsed from a comma-separated definition value; stays
        /// null when that value is absent.
        /// </summary>
        public List<int> ProviderDisplayOrder { get; set; }

        public IMenuHolder MenuHolder
        {
            get => _menuHolder;
            set
            {
                SetField(ref _menuHolder, value);
            }
        }

        public ISchedPage SchedPage
        {
            get => _schedPage;
            set
            {
                SetField(ref _schedPage, value);
            }
        }

        public SchedulePageViewModel Scheduler
        {
            get => _scheduleViewer;
            set
            {
                SetField(ref _scheduleViewer, value);
            }
        }

        /// <summary>
        /// Empties every lookup list and drops the references to the page, menu holder and schedule
        /// view model so they no longer hang off this object.
        /// </summary>
        public void Dispose()
        {
            Locations.Clear();
            Providers?.Clear();
            this.ProviderDisplayOrder?.Clear();
            ReferralTypes.Clear();
            ProfessionalReferrals.Clear();
            SourceReferrals.Clear();
            AppointmentStatuses.Clear();
            AllAppointmentTypes.Clear();
            AppointmentTypes.Clear();
            Flags.Clear();
            // These go through the property setters, so bound views get change notifications as
            // the references clear.
            SchedPage = null;
            MenuHolder = null;
            // The schedule view model's search-openings and copied-appointment references are
            // cleared before the view model reference itself is dropped, since afterwards it can
            // no longer be reached from here.
            this.Scheduler.SearchOpeningsViewModel = null;
            this.Scheduler.CopiedAppointment = null;
            this.Scheduler = null;
        }

        /// <summary>
        /// Maps a point size to a 1–5 index in 2-point steps: 8→1, 10→2, 12→3, 14→4, 16→5.
        /// </summary>
        public static int PrintFontSizePointsToIndex(int fontSizePoints)
        {
            // Integer division truncates toward zero, so odd sizes round down: 13 gives 5/2 = 2,
            // plus 1 is 3; 7 gives -1/2 = 0, plus 1 is 1.
            int index = (fontSizePoints - 8) / 2 + 1;
            if (index < 1)
            {
                return 1;
            }
            // Out-of-range results are clamped, e.g. 20 points gives 7, which becomes 5.
            return index > 5 ? 5 : index;
        }

        /// <summary>
        /// Inverse of PrintFontSizePointsToIndex: index 3 gives 8 + 2*2 = 12 points; results are
        /// clamped to 8–16, so index 0 gives 6, then 8, and index 6 gives 18, then 16.
        /// </summary>
        public static int PrintFontSizeIndexToPoints(int fontSizeIndex)
        {
            int points = 8 + 2 * (fontSizeIndex - 1);
            if (points < 8)
            {
                return 8;
            }
            return points > 16 ? 16 : points;
        }

        /// <summary>
        /// Rebuilds every list and setting for the given date and applies the company schedule,
        /// selected location, selected employee, views and colors to mainViewModel and
        /// Scheduler.MainViewModel; it can be called again because each list is cleared before it
        /// is filled.
        /// </summary>
        public void LoadSettings(SchedulePageViewModel mainViewModel, DateTime date)
        {
            // schedVals is the XML text that every getXxxFromXML call below reads by tag name.
            var schedVals = Admin.readSchedPageDefs();
            var patDefs = Admin.readPatientDefaults();
            var apptTypeAndStatusColorsObj = Admin.readSchedColors();

            // Start and end times are built on the requested date from separate hour and minute
            // values, with seconds zeroed.
            mainViewModel.CompanySchedule.CompanyStartTime =
                new DateTime(date.Year, date.Month, date.Day, CNIcomponent.getIntFromXML(schedVals, "a"), CNIcomponent.getIntFromXML(schedVals, "b"), 0);
            mainViewModel.CompanySchedule.CompanyEndTime =
                new DateTime(date.Year, date.Month, date.Day, CNIcomponent.getIntFromXML(schedVals, "c"), CNIcomponent.getIntFromXML(schedVals, "d"), 0);
            mainViewModel.CompanySchedule.Interval = CNIcomponent.getIntFromXML(schedVals, "e");
            // A missing or zero interval falls back to 15.
            if (mainViewModel.CompanySchedule.Interval == 0)
            {
                mainViewModel.CompanySchedule.Interval = 15;
            }

            // A day that starts at or before 01:00 or ends at or after 23:00 gets no buffer hours
            // around it.
            if (mainViewModel.CompanySchedule.CompanyStartTime.TimeOfDay <= new TimeSpan(1, 0, 0) ||
                mainViewModel.CompanySchedule.CompanyEndTime.TimeOfDay >= new TimeSpan(23, 0, 0)
                )
            {
                mainViewModel.CompanySchedule.BufferHoursBeforeAfter = 0;
            }

            // When start and end are both midnight, the day defaults to 08:00–16:00; the check
            // above has already set the buffer to 0 for this case because 00:00 is before 01:00.
            if (mainViewModel.CompanySchedule.CompanyStartTime.TimeOfDay == new TimeSpan(0, 0, 0)
                && mainViewModel.CompanySchedule.CompanyEndTime.TimeOfDay == new TimeSpan(0, 0, 0))
            {
                mainViewModel.CompanySchedule.CompanyStartTime = mainViewModel.CompanySchedule.CompanyStartTime.AddHours(8);
                mainViewModel.CompanySchedule.CompanyEndTime = mainViewModel.CompanySchedule.CompanyEndTime.AddHours(16);
            }

            var locs = Admin.getLocs(true, true);
            Locations.Clear();
            foreach (var item in locs)
            {
                Locations.Add(item);
            }
            // The "All Locations" entry is inserted after the real locations are loaded, so it
            // always sits at index 0 with id 0.
            Locations.Insert(0, new NORMETOLocation(0, "All Locations"));
            if (GetIniValue<bool>(Settings.SCHEDULER_ALL_LOCATIONS_ENABLED_BY_DEFAULT))
            {
                IxraRio.Scheduler.MainViewModel.SelectedLocation = 0;
            }
            else
            {
                IxraRio.Scheduler.MainViewModel.SelectedLocation = Admin.locid;
            }

            // The order list is built only when the definitions hold a value; int.Parse throws on
            // any piece that is not a number, such as an empty item from a trailing comma.
            if (CNIcomponent.getStrFromXML(schedVals, "n") != null)
            {
                this.ProviderDisplayOrder = new List<int>();
                CNIcomponent.getStrFromXML(schedVals, "n").Split(',').ToList().ForEach((s) =>
                {
                    this.ProviderDisplayOrder.Add(int.Parse(s));
                });
            }

            // doctors is a deferred query, so Count() and the foreach below each run it against
            // Admin.getAllEmps again unless the OrderBy branch turns it into a list.
            var doctors = Admin.getAllEmps().Where(e => e.schedAppts);
            if (this.ProviderDisplayOrder != null && doctors.Count() > 1)
            {
                // Ids missing from the order list get IndexOf -1 and sort first; OrderBy is
                // stable, so ties keep their original order. Example: order 5,2 with providers
                // 2,7,5 gives keys 1,-1,0 and the result 7,5,2.
                doctors = doctors.OrderBy(s => this.ProviderDisplayOrder.IndexOf(s.empid)).ToList();
            }

            Providers.Clear();
            foreach (var item in doctors)
            {
                Providers.Add(item);
            }

            if (Admin.currentEmp != null)
            {
                this.IsEmpAllowedToChangeColors = Admin.currentEmp.getChangeSchedColors();
                // Inside this branch Providers contains the current employee, so Providers[0]
                // below cannot be out of range.
                if (this.Providers.Any(d => d.empid == Admin.currentEmp.empid))
                {
                    // A doctor who is the current user opens on their own schedule.
                    if (Admin.currentEmp.doctor)
                    {
                        IxraRio.Scheduler.MainViewModel.SelectedEmployee =
                            this.Providers.FirstOrDefault(e => e.empid == Admin.currentEmp.empid);
                    }
                    else
                    {
                        // Location 0 is the "All Locations" entry, so no single location's
                        // schedule is consulted.
                        if (IxraRio.Scheduler.MainViewModel.SelectedLocation == 0)
                        {
                            IxraRio.Scheduler.MainViewModel.SelectedEmployee = this.Providers[0];
                        }
                        else
                        {
                            // Looks for the first doctor among the providers who has schedule days
                            // at the selected location on this date, and falls back to the first
                            // provider when none is found.
                            var empSchedDays = Admin.getEmpSchedDays(0, date, date, IxraRio.Scheduler.MainViewModel.SelectedLocation, EmpSched.Mode.Schedule);
                            var thisDocDay = this.Providers.FirstOrDefault(p => p.doctor && empSchedDays.Any(e => e.empid == p.empid));
                            if (thisDocDay != null)
                            {
                                IxraRio.Scheduler.MainViewModel.SelectedEmployee = thisDocDay;
                            }
                            else
                            {
                                IxraRio.Scheduler.MainViewModel.SelectedEmployee = this.Providers[0];
                            }
                        }
                    }
                    if (Admin.currentEmp != null)
                    {
                        // The limit-to-self flag is taken only when the current employee is one of
                        // the providers; otherwise it keeps its previous value.
                        this.IsEmpViewLimitedToSelf = Admin.currentEmp.schedEmpViewLimitedToSelf;
                    }
                }
                else if (Providers.Count > 0)
                {
                    IxraRio.Scheduler.MainViewModel.SelectedEmployee = Providers[0];
                }
            }
            else if (Providers.Count > 0)
            {
                IxraRio.Scheduler.MainViewModel.SelectedEmployee = Providers[0];
            }

            if (this.RoomsXml == null)
            {
                this.RoomsXml = Admin.getINIData(NORMETOAdmin.INI_FID_Types.Sched_Rooms);
            }

            Reasons.Clear();
            Reasons.Add("Find Patient");
            Reasons.Add("New Patient");
            Reasons.Add("None");

            AppointmentStatuses.Clear();
            // Each status starts out white; ReadScheduleColorsFromXml or
            // ReadScheduleColorsFromStrArray may recolor it later in this method.
            foreach (ScheduleApptStatus.StatusType statusType in Enum.GetValues(typeof(ScheduleApptStatus.StatusType)))
            {
                ScheduleApptStatus status = new ScheduleApptStatus(
                    statusType,
                    Brushes.White);

                if (status.Type == ScheduleApptStatus.StatusType.Cancelled)
                {
                    // Cancelled appointments are hidden when the definitions ask for it or when
                    // EppointmentWindow reports it is installed.
                    status.Hide =
                        CNIcomponent.getBoolFromXML(schedVals, "i")
                        || EppointmentWindow.EppointmentWindow.isInstalled();
                    IsCanceledAppointmentsHidden = status.Hide;
                }
                else if (status.Type == ScheduleApptStatus.StatusType.Missed)
                {
                    status.Hide = CNIcomponent.getBoolFromXML(schedVals, "o");
                    IsMissedAppointmentsHidden = status.Hide;
                }
                else if (status.Type == ScheduleApptStatus.StatusType.YearOut)
                {
                    // YearOut appointments are hidden only when EppointmentWindow reports it is
                    // installed.
                    status.Hide =
                        EppointmentWindow.EppointmentWindow.isInstalled();
                    IsYearOutAppointmentsHidden = status.Hide;
                }
                this.AppointmentStatuses.Add(status);
            }

            Flags.Clear();
            // Slot 0 is "None"; slots 1 and 2 are the two configurable flag labels, which may be
            // null when the definitions lack them.
            Flags.Add("None");
            Flags.Add(CNIcomponent.getStrFromXML(schedVals, "l"));
            Flags.Add(CNIcomponent.getStrFromXML(schedVals, "m"));


            // All types must be loaded before the color readers run, because both readers walk
            // these lists.
            var types = ScheduleApptType.getScheduleApptTypes(schedVals);
            AllAppointmentTypes.Clear();
            foreach (var item in types)
            {
                AllAppointmentTypes.Add(item);
            }

            this.Marketing = SchedMarketing.getSchedMarketing(schedVals);

            // Only types whose inactive flag is false go into the selectable AppointmentTypes
            // list.
            var items = AllAppointmentTypes.Where(s => s.inactive == false);
            AppointmentTypes.Clear();
            foreach (var item in items)
            {
                AppointmentTypes.Add(item);
            }

            ReferralTypes.Clear();
            ReferralTypes.Add(ReferralType.None.ToString());
            ReferralTypes.Add(ReferralType.Patient.ToString());
            ReferralTypes.Add(ReferralType.Professional.ToString());
            ReferralTypes.Add(ReferralType.Other.ToString());
            // Index 3 is the "Other" entry added just above; under CRYSTAL2 its label is replaced.
            if (CrystalGUI.currentVersion == CrystalGUI.Version.CRYSTAL2)
            {
                ReferralTypes[3] = "Marketing Referral";
            }

            // A missing patient-default array is replaced with an empty one, so the loop below
            // adds nothing instead of failing on null.
            if (patDefs[6] == null)
            {
                patDefs[6] = new string[0];
            }

            ProfessionalReferrals.Clear();
            patDefs[6].ToList().ForEach((a) =>
                {
                    // Each entry is its own XML fragment; only its "a" value is listed.
                    ProfessionalReferrals.Add(CNIcomponent.getStrFromXML(a, "a"));
                });
            if (patDefs[7] == null)
            {
                patDefs[7] = new string[0];
            }

            SourceReferrals.Clear();
            patDefs[7].ToList().ForEach((a) =>
                {
                    this.SourceReferrals.Add(CNIcomponent.getStrFromXML(a, "a"));
                });

            CustomApptDisplayDataCont = new LinkedFields.CustomString_DataContainer();

            // Assigned through the property so bindings update; each v[1] string in
            // schedCustomStringVals is then stripped from the text.
            CustomAppointmentNotesText = CNIcomponent.getStrFromXML(schedVals, "q");
            if (!string.IsNullOrEmpty(CustomAppointmentNotesText))
            {
                LinkedFields.schedCustomStringVals.ToList().ForEach(v =>
                {
                    CustomAppointmentNotesText = CustomAppointmentNotesText.Replace(v[1], "");
                });
            }

            IsApptTypeRequired = CNIcomponent.getBoolFromXML(schedVals, "p");
            IsDoubleBookingWarningShown = CNIcomponent.getBoolFromXML(schedVals, "doubleBook");
            IsLocationColorUsedForAvailabileTimes = CNIcomponent.getBoolFromXML(schedVals, "locationColor");
            IsLogShownOnOpen = CNIcomponent.getBoolFromXML(schedVals, "showLogs");
            IsPrevAppointmentsVisible = CNIcomponent.getBoolFromXML(schedVals, "dispLastAppts");
            IsReferralAllowed = CNIcomponent.getBoolFromXML(schedVals, "allowRef");
            IsReschedulePromptShown = CNIcomponent.getBoolFromXML(schedVals, "promptReschedule");
            IsRescheduleAllowed = !CNIcomponent.getBoolFromXML(schedVals, "doNotResched");
            IsScheduleBufferDisabled = CNIcomponent.getBoolFromXML(schedVals, "disableScheduleBuffer");
            IsSingleClickStatusChangeEnabled = CNIcomponent.getBoolFromXML(schedVals, "g");
            // Disabling the buffer overrides whatever the start/end-time checks above left.
            if (IsScheduleBufferDisabled)
            {
                mainViewModel.CompanySchedule.BufferHoursBeforeAfter = 0;
            }
            IsTemplateTimeHidden = CNIcomponent.getBoolFromXML(schedVals, "disableDisplayTemplateTime");
            // From here, INI-backed settings are written to their backing fields and announced
            // with OnPropertyChanged by hand, because going through the setters would write each
            // loaded value straight back to the INI file.
            this._displayFontSize = DisplayFontSize.Medium;
            string displayFontSize = GetIniValue<string>(Settings.SCHEDULER_DISPLAY_FONT_SIZE);
            if (!string.IsNullOrEmpty(displayFontSize))
            {
                // Enum.Parse throws when the stored text is not a DisplayFontSize name; an empty
                // or missing value keeps Medium.
                this._displayFontSize = (DisplayFontSize)Enum.Parse(
                    typeof(DisplayFontSize),
                    displayFontSize);
            }
            OnPropertyChanged(nameof(DisplayFontSize));
            this._isApptTypeViewEnabledByDefault = CNIcomponent.getBoolFromXML(schedVals, "h");
            if (!this._isApptTypeViewEnabledByDefault)
            {
                this._isApptTypeViewEnabledByDefault = GetIniValue<bool>(Settings.SCHEDULER_APPT_TYPE_VIEW_ENABLE_BY_DEFAULT);
            }
            OnPropertyChanged(nameof(IsApptTypeViewEnabledByDefault));
            this._isDefaultAppointmentTextUsed =
                GetIniValue<bool>(Settings.SCHEDULER_DEFAULT_TEXT_USED);
            // The custom text is loaded only when the default text is not in use; otherwise
            // CustomAppointmentText keeps its previous value.
            if (!this._isDefaultAppointmentTextUsed)
            {
                CustomAppointmentText = CNIcomponent.getStrFromXML(schedVals, "k");
            }
            OnPropertyChanged(nameof(IsDefaultAppointmentTextUsed));
            this._isFullViewEnabledByDefault =
                GetIniValue<bool>(Settings.SCHEDULER_SHEET_STYLE_ENABLED_BY_DEFAULT);
            // Applied to the page view model only when true; a false setting leaves
            // IsBackgroundApptType as it was.
            if (this._isApptTypeViewEnabledByDefault)
            {
                mainViewModel.IsBackgroundApptType = true;
            }

            if (this._isFullViewEnabledByDefault)
            {
                mainViewModel.ApptRowHeight = 2.5;
                mainViewModel.CompanySchedule.BufferHoursBeforeAfter = 0;
            }
            OnPropertyChanged(nameof(IsFullViewEnabledByDefault));
            this._isOnlineSchedulerMessagesHidden = GetIniValue<bool>(Settings.SCHEDULER_OCS_MSGS_HIDDEN);
            OnPropertyChanged(nameof(IsOnlineSchedulerMessagesHidden));
            this._isShowHideByStatusVisible =
                GetIniValue<bool>(Settings.SCHEDULER_DISPLAY_BUTTONS_STATUS_TYPE);
            OnPropertyChanged(nameof(IsShowHideByStatusVisible));
            this._isStartupAtAllLocationsEnabled =
                GetIniValue<bool>(Settings.SCHEDULER_ALL_LOCATIONS_ENABLED_BY_DEFAULT);
            OnPropertyChanged(nameof(IsStartupAtAllLocationsEnabled));
            this._isWeekendHidden =
                GetIniValue<string>(Settings.SCHEDULER_HIDE_WEEKENDS) == "Yes";
            OnPropertyChanged(nameof(IsWeekendHidden));
            int fontSizeIndex = GetIniValue<int>(Settings.COMP_FONT);
            // An index of 0 means the value is missing, so index 3 (12 points) is used.
            if (fontSizeIndex == 0)
            {
                fontSizeIndex = 3;
            }

            this._printFontSize = SchedulerSettings.PrintFontSizeIndexToPoints(fontSizeIndex);
            OnPropertyChanged(nameof(PrintFontSize));
            // The stored colors come as either an XML string or an array of integer strings; any
            // other value leaves every status white and every type's color unchanged.
            if (apptTypeAndStatusColorsObj is string apptTypeAndStatusColorXml)
            {
                ReadScheduleColorsFromXml(apptTypeAndStatusColorXml);
            }
            else if (apptTypeAndStatusColorsObj is string[] apptTypeAndStatusColors)
            {
                ReadScheduleColorsFromStrArray(apptTypeAndStatusColors);
            }
            // The weekly view is set only when the flag is on; otherwise the calendar view is left
            // as it was.
            if (CNIcomponent.getBoolFromXML(schedVals, "j"))
            {
                mainViewModel.SelectedCalendarView =
                    SchedulePageViewModel.CalendarViewType.Weekly;
            }
            // The stored integer is cast straight to ScreenViewType, with no range check.
            mainViewModel.SelectedScreenView = (SchedulePageViewModel.ScreenViewType)CNIcomponent.getIntFromXML(schedVals, "f");
            IsMedRecordCompletionStatusVisible = !Admin.getComp().hideMedRecComplete;
        }

        /// <summary>
        /// Fills or clears the invoice text on every scheduled appointment in companySchedule,
        /// depending on IsInvoicesVisible.
        /// </summary>
        public void DisplayInvoices(CompanySchedule companySchedule)
        {
            if (IsInvoicesVisible)
            {
                DateTime earliestDate = IxraRio.Scheduler.MainViewModel.SelectedDate;
                DateTime latestDate = IxraRio.Scheduler.MainViewModel.SelectedDate;
                // For the weekly view the range runs from the Sunday before SelectedDate to the
                // Saturday after; e.g. a Wednesday (DayOfWeek 3) goes back 3 days, and the end
                // date is 6 days after that.
                if (IxraRio.Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Weekly)
                {
                    earliestDate = IxraRio.Scheduler.MainViewModel.SelectedDate.Date;
                    earliestDate = earliestDate.AddDays(-(int)(IxraRio.Scheduler.MainViewModel.SelectedDate.Date.DayOfWeek));
                    earliestDate = earliestDate.Date;
                    latestDate = earliestDate.AddDays(6).Date;
                }
                // The monthly view returns here, after the range is worked out but before any
                // invoice is fetched or any appointment is changed.
                if (IxraRio.Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Monthly)
                {
                    return;
                }
                // The day view uses SelectedDate itself for both ends; time of day is not stripped
                // for it, unlike the weekly range.
                var invoices = Admin.getInvs(earliestDate, latestDate, out AuditLog_RecordAction.AddWrapper auditWrapper);
                for (int i = 0; i < invoices.Length; i++)
                {
                    var inv = invoices[i];
                    companySchedule.EmployeeSchedules.
                        SelectMany(e => e.ScheduledAppointments).
                        ToList().
                        Where(a => a.AccountId == inv.acctid && ((DateTime)a.Schedule.date).Date == ((DateTime)inv.date).Date
                        ).
                        ToList().
                        ForEach((Appointment a) =>
                        {
                            // The first match starts the text with " - " and later ones append ",
                            // ", so invoices 101 and 102 give " - 101, 102"; existing text is
                            // appended to, not replaced.
                            if (string.IsNullOrEmpty(a.Invoices))
                            {
                                a.Invoices = " - " + inv.invoice.ToString();
                            }
                            else
                            {
                                a.Invoices += ", " + inv.invoice.ToString();
                            }
                        });
                }
            }
            else
            {
                // With invoices hidden, every appointment's invoice text is blanked.
                companySchedule.EmployeeSchedules.
                    SelectMany(e => e.ScheduledAppointments).
                    ToList().
                    ForEach((Appointment a) =>
                    {
                        a.Invoices = string.Empty;
                    });
            }
        }

        /// <summary>
        /// Reads colors from XML that holds an ApptTypes section and a StatusTypes section, each
        /// with one "Type" plus id element per entry.
        /// </summary>
        private void ReadScheduleColorsFromXml(string xml)
        {
            string apptTypeXml = CNIcomponent.getStrFromXML(xml, "ApptTypes");
            string statusTypeXml = CNIcomponent.getStrFromXML(xml, "StatusTypes");

            foreach (var apptType in AllAppointmentTypes)
            {
                // Element names are "Type" followed by the type id, e.g. Type7 for typeid 7; the
                // color value sits in its "Color" child.
                string colorXml = CNIcomponent.getStrFromXML(apptTypeXml,
                    "Type" + apptType.typeid.ToString());
                // A type or status with no entry is set to white rather than keeping an earlier
                // color.
                if (string.IsNullOrEmpty(colorXml))
                {
                    apptType.Color = Brushes.White;
                }
                else
                {
                    apptType.Color = ScheduleApptType.ConvertStrToBrush(
                        CNIcomponent.getStrFromXML(colorXml, "Color"));
                }
            }
            foreach (var status in this.AppointmentStatuses)
            {
                string colorXml = CNIcomponent.getStrFromXML(
                    statusTypeXml, "Type" + ScheduleApptStatus.GetSerializedStatusType(status.Type));
                if (string.IsNullOrEmpty(colorXml))
                {
                    status.Color = Brushes.White;
                }
                else
                {
                    status.Color = ScheduleApptType.ConvertStrToBrush(
                        CNIcomponent.getStrFromXML(colorXml, "Color"));
                }
            }
        }

        /// <summary>
        /// Reads colors from a flat array of integer strings; positions 0–11 are status colors in a
        /// fixed order, and type colors are then derived from the statuses or read from later
        /// positions.
        /// </summary>
        private void ReadScheduleColorsFromStrArray(string[] colors)
        {
            // The loop runs over 12 positions plus however many active types exceed 10: 15 types
            // gives 5 + 12 = 17 passes, and 4 types gives 0 + 12 = 12.
            int colorCnt = this.AppointmentTypes.Count - 10;
            if (colorCnt < 0)
            {
                colorCnt = 0;
            }
            colorCnt = colorCnt + 12;
            int color;
            for (int i = 0; i < colorCnt; i++)
            {
                try
                {
                    Brush newColor;
                    // Positions beyond the array's end take the current Unconfirmed color; at
                    // position 0 that is still the white set by LoadSettings, because Unconfirmed
                    // is only assigned at position 1.
                    if (i < colors.Count())
                    {
                        byte[] ary = null;
                        if (int.TryParse(colors[i], out color))
                        {
                            // On a little-endian machine byte 3 is the most significant, so the
                            // int is read as AARRGGBB: 0xFF336699 gives alpha FF, red 33, green
                            // 66, blue 99.
                            ary = BitConverter.GetBytes(color);
                            newColor = new SolidColorBrush(Color.FromArgb(ary[3], ary[2], ary[1], ary[0]));
                        }
                        else
                        {
                            newColor = Brushes.White;
                        }
                    }
                    else
                    {
                        newColor = AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.Unconfirmed).Color;
                    }

                    // Only the first 12 positions recolor a status; the order below is the array
                    // layout, not the enum order.
                    if (i < 12)
                    {
                        ScheduleApptStatus.StatusType sType = ScheduleApptStatus.StatusType.Available;
                        switch (i)
                        {
                            case 0:
                                sType = ScheduleApptStatus.StatusType.Confirmed;
                                break;
                            case 1:
                                sType = ScheduleApptStatus.StatusType.Unconfirmed;
                                break;
                            case 2:
                                sType = ScheduleApptStatus.StatusType.Available;
                                break;
                            case 3:
                                sType = ScheduleApptStatus.StatusType.UnavailableLunch;
                                break;
                            case 4:
                                sType = ScheduleApptStatus.StatusType.Conflict;
                                break;
                            case 5:
                                sType = ScheduleApptStatus.StatusType.SignedIn;
                                break;
                            case 6:
                                sType = ScheduleApptStatus.StatusType.Missed;
                                break;
                            case 7:
                                sType = ScheduleApptStatus.StatusType.SignedOut;
                                break;
                            case 8:
                                sType = ScheduleApptStatus.StatusType.Template;
                                break;
                            case 9:
                                sType = ScheduleApptStatus.StatusType.LeftMessage;
                                break;
                            case 10:
                                sType = ScheduleApptStatus.StatusType.Cancelled;
                                break;
                            case 11:
                                sType = ScheduleApptStatus.StatusType.YearOut;
                                break;
                        }
                        // Colors are written onto the existing AppointmentStatuses entries, so the
                        // types that copy status colors below see these values.
                        var statusType = AppointmentStatuses.FirstOrDefault(s => s.Type == sType);
                        statusType.Color = newColor;
                    }

                }
                catch (Exception)
                {
                }
            }

            // Each active type takes a color in this order: the status mapped to its index while i
            // + 2 is below the status count, then the integer at colors[i + 2] through
            // ConvertOldARGB, then the Unconfirmed color.
            for (int i = 0; i < this.AppointmentTypes.Count; i++)
            {
                if (i + 2 < this.AppointmentStatuses.Count)
                {
                    ScheduleApptStatus status = null;
                    // The type-to-status order differs from the array order above; e.g. type 0
                    // copies SignedIn's color and type 2 copies Confirmed's.
                    switch (i)
                    {
                        case 0:
                            status = AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.SignedIn);
                            break;
                        case 1:
                            status = AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.SignedOut);
                            break;
                        case 2:
                            status = AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.Confirmed);
                            break;
                        case 3:
                            status = AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.LeftMessage);
                            break;
                        case 4:
                            status = AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.Unconfirmed);
                            break;
                        case 5:
                            status = AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.Conflict);
                            break;
                        case 6:
                            status = AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.Missed);
                            break;
                        case 7:
                            status = AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.Template);
                            break;
                        case 8:
                            status = AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.Cancelled);
                            break;
                        case 9:
                            status = AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.YearOut);
                            break;
                    }
                    AppointmentTypes[i].Color = status.Color;
                }
                else if (i + 2 < colors.Count() &&
                    int.TryParse(colors[i + 2], out color))
                {
                    // Unlike the status loop, this path converts with ConvertOldARGB rather than
                    // splitting bytes by hand.
                    AppointmentTypes[i].Color = ScheduleApptType.ConvertOldARGB(color);
                }
                else
                {
                    AppointmentTypes[i].Color = AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.Unconfirmed).Color;
                }
            }
        }
    }
}
