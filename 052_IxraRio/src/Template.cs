/*
 * A view model wrapping one Schedule record as an editable block on a scheduling calendar. Its
 * constructors load the Schedule's values into the template's own fields with change processing
 * off, derive Background, DisplayInfo and Foreground, then write the normalized values back into
 * the Schedule. After that, any change that reaches OnPropertyChanged while processing is on
 * recomputes the derived properties and pushes every field into the Schedule again. BeginEdit,
 * CancelEdit and EndEdit keep a copy for rollback. Update moves the block between employee
 * schedules' ScheduledBlocks and saves through Admin. Handlers on Status and Type recolor the
 * block when their Color changes.
 */
using normeto.libs;
using IxraRio.ViewModels;
using NORMETO_WPF_UI.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using static normeto.libs.NORMETOAdmin;

namespace IxraRio
{
    public class Template : ViewModelBase, ICopy<Template>, ICopyFrom<Template>, IEditableSchedule, System.ComponentModel.IEditableObject, IDisposable
    {
        #region Fields

        /// <summary>
        /// Background, DisplayInfo and Foreground are derived values, written only by
        /// CalcDependentProperties or copied directly by CopyFrom.
        /// </summary>
        private Brush _background;
        private string _customDisplayInfo = string.Empty;
        private DateTime _date;
        private string _displayInfo = string.Empty;
        private int _duration;
        private int _empId;
        private bool _isVisible = true;
        private Brush _foreground;
        private int _locationId;
        private string _notes;
        private Schedule _schedule;
        private DateTime _startTime;
        private ScheduleApptStatus _status;
        private ScheduleApptType _type;

        /// <summary>
        /// Makes BeginEdit idempotent, so a second BeginEdit before EndEdit or CancelEdit does not
        /// overwrite the first backup.
        /// </summary>
        private bool inEdit = false;

        /// <summary>
        /// Only Used for Edit Calculations
        /// </summary>
        private Template backup;

        #endregion Fields

        #region Properties

        #region Background
        
        /// <summary>
        /// Chosen by CalcDependentProperties: the Status color if there is a Status, else the Type
        /// color, else WhiteSmoke.
        /// </summary>
        public Brush Background
        {
            get { return _background; }
            private set { SetField(ref _background, value); }
        }
        
        #endregion Background

        #region CustomDisplayInfo

        /// <summary>
        /// When non-empty, this replaces the computed DisplayInfo entirely, and Type name and Notes
        /// are ignored.
        /// </summary>
        public string CustomDisplayInfo
        {
            get { return _customDisplayInfo; }
            set { SetField(ref _customDisplayInfo, value); }
        }

        #endregion CustomDisplayInfo

        #region Date

        public DateTime Date
        {
            get { return _date; }
            set { SetField(ref _date, value); }
        }

        #endregion Date

        #region DisplayInfo

        public string DisplayInfo
        {
            get { return _displayInfo; }
            private set { SetField(ref _displayInfo, value); }
        }

        #endregion DisplayInfo

        #region Duration

        /// <summary>
        /// Length in minutes, added to StartTime by GetEndTime and ToString.
        /// </summary>
        public int Duration
        {
            get { return _duration; }
            set { SetField(ref _duration, value); }
        }

        #endregion Duration

        #region EmpId

        public int EmpId
        {
            get { return _empId; }
            set { SetField(ref _empId, value); }
        }

        #endregion EmpId

        #region Foreground

        /// <summary>
        /// Black or WhiteSmoke, picked by CalcDependentProperties to contrast with Background.
        /// </summary>
        public Brush Foreground
        {
            get { return _foreground; }
            private set { SetField(ref _foreground, value); }
        }
        
        #endregion Foreground

        #region IsVisible
        
        /// <summary>
        /// Returns whether control on UI is visible
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set { SetField(ref _isVisible, value); }
        }
        
        #endregion IsVisible

        #region LocationId

        public int LocationId
        {
            get { return _locationId; }
            set { SetField(ref _locationId, value); }
        }

        #endregion LocationId

        #region Notes

        public string Notes
        {
            get { return _notes; }
            set { SetField(ref _notes, value); }
        }
        
        #endregion Notes

        #region Schedule

        /// <summary>
        /// The backing record that SyncTemplateToSchedule keeps in step with the fields. Status is
        /// not among the values written to it.
        /// </summary>
        public Schedule Schedule
        {
            get { return _schedule; }
            private set { SetField(ref _schedule, value); }
        }
        
        #endregion Schedule

        #region StartTime

        public DateTime StartTime
        {
            get { return _startTime; }
            set { SetField(ref _startTime, value); }
        }

        #endregion StartTime

        #region Status

        /// <summary>
        /// The handler moves from the old status to the new one, so only the current Status can
        /// trigger a recolor through ScheduleApptTypeStatus_Changed.
        /// </summary>
        public ScheduleApptStatus Status
        {
            get { return _status; }
            set
            {
                if (_status != null)
                {
                    _status.PropertyChanged -= ScheduleApptTypeStatus_Changed;
                }
                SetField(ref _status, value);
                if (_status != null)
                {
                    _status.PropertyChanged += ScheduleApptTypeStatus_Changed;
                }
            }
        }

        #endregion Status

        #region Type

        /// <summary>
        /// Same handler swap as Status. Type also decides the Schedule's Typec, or 0 when Type is
        /// null.
        /// </summary>
        public ScheduleApptType Type
        {
            get { return _type; }
            set
            {
                if (_type != null)
                {
                    _type.PropertyChanged -= ScheduleApptTypeStatus_Changed;
                }
                SetField(ref _type, value);
                if (_type != null)
                {
                    _type.PropertyChanged += ScheduleApptTypeStatus_Changed;
                }
            }
        }

        #endregion Type
        
        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Leaves every field at its default with no Schedule. Copy uses this before filling the
        /// clone through CopyFrom.
        /// </summary>
        public Template()
            : base()
        { }

        /// <summary>
        /// Change processing is off while the fields load. Otherwise a change that reached
        /// OnPropertyChanged would sync a half-loaded template back: setting Date first would write
        /// Duration 0 into schedule.duration before Duration was read from it.
        /// </summary>
        public Template(Schedule sched)
        {
            IsChangeProcessingEnabled = false;

            _schedule = sched;
            SyncScheduleToTemplate(_schedule);
            CalcDependentProperties();
            
            // Writes the normalized values back: a null date or time becomes DateTime.MinValue,
            // Typec becomes 0 when no matching type was found, and initials come from the matching
            // provider.
            SyncTemplateToSchedule(_schedule);
            IsChangeProcessingEnabled = true;
        }

        /// <summary>
        /// The explicit times, text and status override whatever the Schedule supplied. sched may
        /// be null, and then both sync calls return without doing anything.
        /// </summary>
        public Template(DateTime startTime, DateTime endTime, string displayInfo, Schedule sched = null, ScheduleApptStatus status = null)
        {
            IsChangeProcessingEnabled = false;

            _schedule = sched;
            SyncScheduleToTemplate(_schedule);

            _startTime = startTime;
            // Whole minutes, truncated: 9:00 to 9:45:30 gives 45.
            _duration = (int)(endTime - startTime).TotalMinutes;
            _customDisplayInfo = displayInfo;
            _status = status;

            CalcDependentProperties();

            SyncTemplateToSchedule(_schedule);

            IsChangeProcessingEnabled = true;
        }

        /// <summary>
        /// When object is deallocated, data source is cleared
        /// </summary>
        ~Template()
        {
            Dispose();
        }

        /// <summary>
        /// Set corresponding properties for IEditableObject
        /// </summary>
        public void BeginEdit()
        {
            // Copy clones the brushes and the Schedule, but the copy shares the Status and Type
            // objects with this template.
            if (!inEdit)
            {
                inEdit = true;
                // save a backup copy of this control
                backup = Copy();
            }
        }

        /// <summary>
        /// Replaced edited properties with backup
        /// </summary>
        public void CancelEdit()
        {
            // Does nothing unless an edit is open.
            if (inEdit)
            {
                inEdit = false;

                IsChangeProcessingEnabled = false;
                
                // CopyFrom writes the fields directly, so no notifications fire here. It also
                // replaces _schedule with a new Schedule object copied from the backup's.
                CopyFrom(backup);

                CalcDependentProperties();
                // The restored field values are pushed into that new Schedule before notifications
                // are enabled again.
                SyncTemplateToSchedule(_schedule);

                IsChangeProcessingEnabled = true;

                // Refresh UI
                Refresh();

                backup = null;
            }
        }

        /// <summary>
        /// Keeps the edited values and drops the backup. Update passes backup?.Schedule as the
        /// previous values, so they only reach Admin.updateSched if Update runs before EndEdit.
        /// </summary>
        public void EndEdit()
        {
            if (inEdit)
            {
                inEdit = false;
                backup = null;
                
                // Refresh UI
                Refresh();
            }
        }

        /// <summary>
        /// Has three paths. When the template is not deleted, it moves the block into the target
        /// employee schedule and then creates or updates the record. A deleted template that
        /// belongs to a series (reschedid &gt; 0) has its blocks removed. Any other deleted
        /// template is removed from its employee schedule's list.
        /// </summary>
        public void Update(CompanySchedule companySchedule, EmployeeSchedule oldEmployeeSchedule,
            EmployeeSchedule newEmployeeSchedule = null, bool isDeleted = false, bool ignoreUpdate = false)
        {
            if (!isDeleted)
            {
                // The target is looked up only when the caller gave none. The weekly view matches
                // on both provider and day, because there the same provider's entries differ by
                // StartTime date.
                if (newEmployeeSchedule == null && companySchedule?.EmployeeSchedules != null)
                {
                    // Update the provider per day if weekly calendar
                    if (Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Weekly)
                    {
                        // Uses the Schedule's current empid and date, so an edited provider or day
                        // decides the destination.
                        newEmployeeSchedule = companySchedule.EmployeeSchedules.FirstOrDefault(s => s.Provider.EmpId == Schedule.empid && _schedule.date.HasValue && s.StartTime.Date == _schedule.date.Value.Date);
                    }
                    else
                    {
                        newEmployeeSchedule = companySchedule.EmployeeSchedules.FirstOrDefault(s => s.Provider.EmpId == Schedule.empid);
                    }
                }

                if (oldEmployeeSchedule?.ScheduledBlocks != null)
                {
                    // The block is removed before it is inserted. If old and new are the same
                    // list, the block moves to the front rather than appearing twice.
                    oldEmployeeSchedule.ScheduledBlocks.Remove(this);
                }

                if (newEmployeeSchedule != null)
                {
                    // Writes the empid straight into the Schedule, not through EmpId, so the EmpId
                    // field keeps its value.
                    Schedule.empid = newEmployeeSchedule.Provider.EmpId;
                    newEmployeeSchedule.ScheduledBlocks.Insert(0, this);   // Inserts at the beginning to always show the most current
                }

                // A schedid of 0 marks a record that has never been saved. It goes through
                // CreateTemplate, which checks permissions first.
                if (_schedule.schedid == 0)
                {
                    CreateTemplate();
                }
                else
                {
                    // With ignoreUpdate the list move above still happens, but nothing is written
                    // to the database.
                    if (!ignoreUpdate)
                    {
                        if (_type != null)
                        {
                            // Update appointment type in case appointment type has changed. sched_codes may have appointment types that may not be available on the UI currently
                            Schedule.Typec = _type.TypeID_Sched;
                        }

                        // Update in database all previous and new values
                        Admin.updateSched(_schedule, backup?.Schedule, true, false, false);
                    }
                }
            }
            else if (_schedule.reschedid > 0)
            {
                // In the weekly view every block of the series may be spread over several employee
                // schedules. Each block whose schedule carries the same reschedid is removed from
                // all of them.
                if (Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Weekly)
                {
                    foreach (var es in companySchedule.EmployeeSchedules)
                    {
                        es.ScheduledBlocks.Remove(s => s._schedule != null && s._schedule.reschedid == _schedule.reschedid);
                    }
                }
                else
                {
                    // Here oldEmployeeSchedule must be non-null, since it is dereferenced
                    // directly.
                    oldEmployeeSchedule.ScheduledBlocks.Remove(this);
                }
            }
            else
            {
                // UI Interface is expecting that this is actual date for schedule
                if (Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Weekly)
                {
                    // The oldEmployeeSchedule argument is ignored on this path and looked up again
                    // by empid. In the weekly view the lookup also uses the schedule's date, which
                    // must have a value.
                    oldEmployeeSchedule = companySchedule.EmployeeSchedules.FirstOrDefault(s => s.Provider.EmpId == this.Schedule.empid && s.StartTime.Date == this._schedule.date.Value.Date);
                }
                else
                {
                    oldEmployeeSchedule = companySchedule.EmployeeSchedules.FirstOrDefault(s => s.Provider.EmpId == this.Schedule.empid);
                }
                oldEmployeeSchedule.ScheduledBlocks.Remove(this);
            }
        }

        /// <summary>
        /// The per-employee flag is checked only when the general security access is noAccess. If
        /// it is refused, the user sees a message and nothing is saved, and the caller gets no
        /// signal of this.
        /// </summary>
        public void CreateTemplate()
        {
            if (Admin.getSecurityAccess() == NORMETOSecurityAccess.noAccess)
            {
                if (Admin.currentEmp == null || !Admin.currentEmp.getSaveChangesToAppts())
                {
                    MessageBox.Show("This user does not have access to saving changes for appointments", "User Access Restricted");
                    return;
                }
            }

            // Save in database
            Admin.updateSched(_schedule, backup?.Schedule, false, true, false);
        }

        /// <summary>
        /// Returns false when access is refused or the user does not confirm. It returns true in
        /// every other case, including a null or unsaved schedule where nothing is deleted.
        /// </summary>
        public bool DeleteTemplate(RecurrenceViewModel recurrence)
        {
            // Security Check
            if (Admin.getSecurityAccess() == NORMETOSecurityAccess.noAccess)
            {
                if (Admin.currentEmp == null || !Admin.currentEmp.getDeleteAppts())
                {
                    MessageBox.Show("This user does not have access to deleting appointments/templates", "User Access Restricted");
                    return false;
                }
            }

            if (_schedule != null && _schedule.schedid > 0)
            {
                // Any answer other than Yes, including No, Cancel or closing the box, leaves the
                // template alone.
                if (!MessageBoxResult.Yes.Equals(MessageBox.Show("Would you like to delete this template?", "Delete Template?", MessageBoxButton.YesNoCancel)))
                {
                    return false;
                }

                if (_schedule.reschedid != 0)
                {
                    MessageBoxResult result = MessageBox.Show("This Template is part of a recurring series. Would you like to delete the remaining templates in this series?\r\n\t('No' will only delete this template)", "Remove Remaining Templates", MessageBoxButton.YesNoCancel);

                    if (result.Equals(MessageBoxResult.Yes))
                    {
                        // Yes hands the whole series to recurrence, so recurrence must be non-null
                        // on this path.
                        recurrence.DeleteRecurrence(_schedule);
                        return true;
                    }
                    else if (MessageBoxResult.No.Equals(result))
                    {
                        // No deletes only this occurrence. Cancel falls through both branches,
                        // deletes nothing and still returns true.
                        Admin.deleteSched(_schedule);
                    }
                }
                else
                {
                    Admin.deleteSched(_schedule);
                }
            }

            return true;
        }

        /// <summary>
        /// ICopy Implementation
        /// </summary>
        public Template Copy()
        {
            Template clone = new Template();
            clone.CopyFrom(this);
            return clone;
        }

        /// <summary>
        /// Assigns fields directly, bypassing the setters. No notifications are raised and the
        /// Status and Type handlers are not moved. A null source leaves this template unchanged.
        /// </summary>
        public void CopyFrom(Template obj)
        {
            if (obj == null)
            {
                return;
            }

            // CloneCurrentValue gives the copy its own brush instance, separate from the source's
            // brush object.
            _background = obj.Background?.CloneCurrentValue();
            
            _customDisplayInfo = obj.CustomDisplayInfo;
            _date = obj.Date;
            _displayInfo = obj.DisplayInfo;
            _duration = obj.Duration;
            _empId = obj.EmpId;
            _foreground = obj.Foreground?.CloneCurrentValue();
            _isVisible = obj.IsVisible;
            _locationId = obj.LocationId;
            _notes = obj.Notes;
            _startTime = obj.StartTime;
            _status = obj.Status;
            _type = obj.Type;

            // The copy gets its own Schedule object filled by Schedule.Copy, so edits to it do not
            // touch the source's record.
            _schedule = new Schedule();
            _schedule.Copy(obj.Schedule);
        }

        /// <summary>
        /// Clears data source
        /// </summary>
        public void Dispose()
        {
            // Remove Event Handlers
            if (Status != null)
            {
                // Detaching the handlers means a Status or Type that lives on no longer calls back
                // into this template.
                Status.PropertyChanged -= ScheduleApptTypeStatus_Changed;
            }

            if (Type != null)
            {
                Type.PropertyChanged -= ScheduleApptTypeStatus_Changed;
            }

            // Remove Schedule
            _schedule = null;
        }

        /// <summary>
        /// For StartTime 09:00 and Duration 90 with DisplayInfo "Checkup", the result is
        /// "[09:00:00-10:30:00] Checkup". Only the time of day is used, so 23:00 plus 120 minutes
        /// prints as "1.01:00:00".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            sb.Append(StartTime.TimeOfDay);
            sb.Append("-");
            sb.Append(StartTime.TimeOfDay.Add(new TimeSpan(0,Duration, 0)));
            sb.Append("] ");
            sb.Append(DisplayInfo);
            return sb.ToString();
        }

        /// <summary>
        /// Returns the log entries of this template's schedule if it has been saved (schedid is not 0)
        /// </summary>
        public IList<LogEntry> ScheduleLogs()
        {
            // An unsaved template (schedid 0) yields an empty list. All employees are fetched once
            // so that each entry's name is resolved from that array.
            List<LogEntry> logEntries = new List<LogEntry>();

            Employee[] allEms = Admin.getAllEmps();

            if (this.Schedule.schedid != 0)
            {
                AuditLog_RecordAction.AddWrapper result = null;

                Frame_Log[] appointmentLog = Admin.getApptLog(this.Schedule.schedid, out result);

                // Records in the audit log that these entries were viewed.
                AuditLog_RecordAction.convertAndAdd2(
                    result, NORMETOAdmin.DataActionType.View, "Displaying", "in list");

                for (int i = 0; i < appointmentLog.Length; i++)
                {
                    LogEntry logEntry = new LogEntry()
                    {
                        Date = NORMETOAdmin.displayDate(appointmentLog[i].day),
                        Time = NORMETOAdmin.displayTime(appointmentLog[i].dtime),
                        Employee = Admin.getEmpName(appointmentLog[i].empid, allEms),
                        Notes = Schedule.getLogHelp((int)appointmentLog[i].type, appointmentLog[i].notes)
                    };

                    logEntries.Add(logEntry);
                }

            }// end making log strings if appointment log information is found (so new accounts
            // or deleted accounst do not break on this)

            return logEntries;
        }

        /// <summary>
        /// Returns an end time based on start time and appointment duration
        /// </summary>
        public DateTime GetEndTime()
        {
            // Unlike ToString, this keeps the date, so 23:30 plus 60 minutes lands at 00:30 on the
            // next day.
            return StartTime.AddMinutes(Duration);
        }

        /// <summary>
        /// Updates appointment duration based on the appointment type's duration
        /// </summary>
        public void RecalculateDurationFromAppointmentType()
        {
            // Without a Type, Duration keeps its current value.
            if (Type != null)
            {
                Duration = Type.duration;
            }
        }
        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// While processing is disabled, even the base notification is suppressed. Refresh calls
        /// the base method directly to raise notifications at such times.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            if (!IsChangeProcessingEnabled)
            {
                return;
            }
            base.OnPropertyChanged(propertyName);

            CalcDependentProperties();
            // A null Schedule, after Dispose for example, makes this sync a no-op.
            SyncTemplateToSchedule(this.Schedule);
        }

        /// <summary>
        /// Priority for the background is the Status color, then the Type color, then WhiteSmoke.
        /// DisplayInfo is CustomDisplayInfo if set, else the Type name plus a space and Notes, else
        /// Notes alone, which may be null.
        /// </summary>
        protected override void CalcDependentProperties()
        {
            //// Background Property
            Brush tempBackground = Brushes.WhiteSmoke;
            if (Status != null)
            {
                tempBackground = Status.Color;
            }
            else if (Type != null)
            {
                tempBackground = Type.Color;
            }

            Background = tempBackground;

            //// DisplayInfo Property
            string tempDisplayInfo = string.Empty;
            if (string.IsNullOrEmpty(CustomDisplayInfo))
            {
                if (Type != null)
                {
                    tempDisplayInfo = Type.DisplayName;
                    if (!string.IsNullOrEmpty(Notes))
                    {
                        tempDisplayInfo = tempDisplayInfo + " " + Notes;
                    }
                }
                else
                {
                    tempDisplayInfo = Notes;
                }
            }
            else
            {
                tempDisplayInfo = CustomDisplayInfo;
            }
            DisplayInfo = tempDisplayInfo;

            //// Foreground Property
            Brush tempForeground = Brushes.Black;
            try
            {
                Color bgRgbColor = Colors.White;
                // Brushes that are neither solid nor gradient leave the assumed color white, which
                // gives black text.
                if (Background is SolidColorBrush)
                {
                    bgRgbColor = (Color)Background.GetValue(SolidColorBrush.ColorProperty);
                }
                else if (Background is GradientBrush)
                {
                    // A gradient is reduced to one color by averaging each channel over its stops.
                    // Stops of (0,0,0) and (255,255,255) give about (127,127,127).
                    bgRgbColor = Color.FromArgb((byte)((Background as GradientBrush).GradientStops.Average(s => s.Color.A)),
                        (byte)((Background as GradientBrush).GradientStops.Average(s => s.Color.R)),
                        (byte)((Background as GradientBrush).GradientStops.Average(s => s.Color.G)),
                        (byte)((Background as GradientBrush).GradientStops.Average(s => s.Color.B)));
                }

                double threshold = 60;
                // Weights red 2, green 3, blue 1 over 6, then divides by the alpha fraction.
                // Opaque navy (0,0,128) gives 21.3, below 60, so the text is WhiteSmoke. Opaque
                // red (255,0,0) gives 85, so the text stays black. Half alpha roughly doubles the
                // score. A=0 gives infinity or NaN, and both leave the text black.
                double calc = (bgRgbColor.R + bgRgbColor.R + bgRgbColor.G + bgRgbColor.G + bgRgbColor.G + bgRgbColor.B) / (6d * bgRgbColor.A / 255d);
                if (calc < threshold)
                {
                    tempForeground = Brushes.WhiteSmoke;
                }
            }
            catch (Exception e)
            {
                // A failure here is only logged, for example Average over a gradient with no
                // stops, and Foreground falls back to Black.
                normeto.opti.utilities.Logger.WriteError(e);
            }
            Foreground = tempForeground;
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Assigns through the setters, so a null date or time becomes DateTime.MinValue. Type
        /// becomes null when the settings are missing or no type matches Typec, which also unhooks
        /// the previous Type's handler.
        /// </summary>
        private void SyncScheduleToTemplate(Schedule schedule)
        {
            if (schedule == null)
            {
                return;
            }

            Date = schedule.date ?? DateTime.MinValue;
            Duration = schedule.duration;
            EmpId = schedule.empid;
            LocationId = schedule.locid;
            Notes = schedule.notes;
            StartTime = schedule.time ?? DateTime.MinValue;
            Type = Scheduler.Settings?.AllAppointmentTypes?.FirstOrDefault(s => s.TypeID_Sched == schedule.Typec);
        }

        private void SyncTemplateToSchedule(Schedule schedule)
        {
            if (schedule == null)
            {
                return;
            }

            schedule.date = Date;
            schedule.duration = Duration;
            schedule.empid = EmpId;
            // Initials are updated only when a provider with this EmpId exists, otherwise the
            // Schedule keeps its old initials.
            var emp = Scheduler.Settings.Providers.FirstOrDefault(d => d.empid == EmpId);
            if (emp != null)
            {
                schedule.initals = emp.initials;
            }
            schedule.locid = LocationId;
            schedule.notes = Notes;
            schedule.time = StartTime;
            if (Type != null)
            {
                schedule.Typec = Type.TypeID_Sched;
            }
            else
            {
                schedule.Typec = 0;
            }
        }

        /// <summary>
        /// Raises a notification for every property through the base method, so the override's
        /// recompute and sync do not run for each one. The flag is then restored to its previous
        /// value rather than forced to true.
        /// </summary>
        private void Refresh()
        {
            var isChangeProcessingEnabled = IsChangeProcessingEnabled;
            IsChangeProcessingEnabled = false;

            base.OnPropertyChanged(nameof(Background));
            base.OnPropertyChanged(nameof(CustomDisplayInfo));
            base.OnPropertyChanged(nameof(Date));
            base.OnPropertyChanged(nameof(DisplayInfo));
            base.OnPropertyChanged(nameof(Duration));
            base.OnPropertyChanged(nameof(EmpId));
            base.OnPropertyChanged(nameof(Foreground));
            base.OnPropertyChanged(nameof(IsVisible));
            base.OnPropertyChanged(nameof(LocationId));
            base.OnPropertyChanged(nameof(Notes));
            base.OnPropertyChanged(nameof(Schedule));
            base.OnPropertyChanged(nameof(StartTime));
            base.OnPropertyChanged(nameof(Status));
            base.OnPropertyChanged(nameof(Type));

            IsChangeProcessingEnabled = isChangeProcessingEnabled;
        }

        /// <summary>
        /// Only a Color change matters, since it can change Background and Foreground. Colors are
        /// not stored in the Schedule, so no sync follows.
        /// </summary>
        private void ScheduleApptTypeStatus_Changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!IsChangeProcessingEnabled)
            {
                return;
            }

            if (e.PropertyName == "Color" || e.PropertyName == nameof(Color))
            {
                CalcDependentProperties();
            }
        }

        #endregion Private Methods
    }
}
