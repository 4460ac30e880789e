/*
 * Appointment wraps one Schedule record as a bindable view model for the scheduler grid. The
 * constructors and ApplyUpdatedSchedule run the same steps with change processing switched off:
 * copy Schedule fields into properties, resolve the patient, fill default alerts and notes,
 * compute colours and symbols, write the properties back into the Schedule, then build the display
 * text. After that, property notifications pass through OnPropertyChanged, which repeats the
 * recalculation and writes back into the Schedule. Update, CreateAppointment and DeleteAppointment
 * take edits to the database through the Admin object, with permission checks and message-box
 * prompts. Update uses the BeginEdit snapshot as the "before" state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using IxraRio.Models;
using IxraRio.ViewModels;
using IxraRio.Views;
using NORMETO_WPF_UI.ViewModels;
using normeto.libs;
using normeto.opti.utilities;

namespace IxraRio
{
	public class Appointment : ViewModelBase, ICopy<Appointment>, ICopyFrom<Appointment>, IEditableSchedule, IEditableObject, IDisposable
	{
		#region CONSTANTS
		/// <summary>
		/// Added to Symbol by CalcDependentProperties whenever Alerts is non-empty.
		/// </summary>
		public const string AlertSymbol = "∗";
		/// <summary>
		/// Added to Symbol after the alert symbol whenever IsOnlineAppt is true, so an appointment
		/// with both shows two characters.
		/// </summary>
		public const string OnlineSymbol = "≈";
		#endregion

		#region FIELDS
		private int _accountId;
		private string _alerts;
		private Brush _borderBrush;
		private DateTime _date;
		private string _displayInfo;
		private int _duration;
		private Employee _employee;
		/// <summary>
		/// Holds 0, 1 or 2: 1 mirrors schedule.flag and 2 mirrors schedule.flag2, with flag taking
		/// precedence when both are set. The value also indexes Settings.Flags in
		/// CalcDisplayInfoText.
		/// </summary>
		private int _flag;
		private double _fontSize;
		private Brush _foreground;
		private ObservableCollection<AppointmentRefViewModel> _futureAppointments;
		private string _invoices;
		private bool _isAlertSymbolVisible;
		private bool _isBackgroundApptType;
		/// <summary>
		/// Starts true, and no calculation in this class ever changes it. It is only copied in
		/// CopyFrom and raised in Refresh.
		/// </summary>
		private bool _isDisplayInfoVisible = true;
		private bool _isOnlineAppt;
		private bool _isOnlineFormModifiedStatusVisible;
		private bool _isOnlineSymbolVisible;
		private bool _isOptionMenuVisible;
		private bool _isSignedIn;
		private bool _isSymbolVisible = true;
		private bool _isVisible = true;
		private int _locationId;
		private string _notes;
		private Patient _patient;
		private PatientViewModel _patient2;
		private string _patientName;
		private ObservableCollection<AppointmentRefViewModel> _previousAppointments;
		private Brush _primaryBackground;
		/// <summary>
		/// Parsed from the first character of schedule.referral, and written back as that character
		/// by SyncAppointmentToSchedule.
		/// </summary>
		private int _referralIndex;
		/// <summary>
		/// Holds the text of schedule.referral from its third character on, or null when the
		/// referral is two characters or shorter.
		/// </summary>
		private object _referralItem;
		private string _room;
		private Schedule _schedule;
		private Brush _secondaryBackground;
		private string _signInSignOutOptionText;
		private ScheduleApptStatus _status;
		/// <summary>
		/// Status looked up with ScheduleApptStatus.GetStatus2Type. SyncAppointmentToSchedule maps
		/// it to the confirmed and leftMessage flags.
		/// </summary>
		private ScheduleApptStatus _status2;
		private string _symbol;
		/// <summary>
		/// Computed as 14 plus 10 for each symbol after the first, so one symbol gives 14 and two
		/// give 24.
		/// </summary>
		private double _symbolBackgroundWidth;
		private DateTime _time;
		private string _timeDisplayed;
		private ScheduleApptType _type;
		private ScheduleApptStatus _yearOut;
		/// <summary>
		/// Guards BeginEdit, CancelEdit and EndEdit, so nested BeginEdit calls keep the first
		/// snapshot.
		/// </summary>
		private bool inEdit;
		/// <summary>
		/// Snapshot taken by BeginEdit. Its Schedule is passed as the previous record to
		/// updateSched, and change checks compare against it. It is null outside an edit.
		/// </summary>
		private Appointment backup;
		#endregion

		#region CONSTRUCTOR
		/// <summary>
		/// Used directly only by Copy; the public constructors chain to it. It subscribes to
		/// Settings and MainViewModel only when they exist, so Dispose must later remove these
		/// handlers. Otherwise the shared objects keep this instance alive.
		/// </summary>
		private Appointment()
		{
			_futureAppointments = new ObservableCollection<AppointmentRefViewModel>();
			_previousAppointments = new ObservableCollection<AppointmentRefViewModel>();
			if(Scheduler.Settings != null)
			{
				_isBackgroundApptType = Scheduler.MainViewModel.IsBackgroundApptType;
				_isOnlineFormModifiedStatusVisible = Scheduler.Settings.IsOnlineFormModifiedStatusVisible;
				Scheduler.Settings.PropertyChanged += Settings_PropertyChanged;
			}
			if(Scheduler.MainViewModel != null)
				Scheduler.MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
		}

		/// <summary>
		/// The order matters here. The account comes from the patient, which overrides the
		/// schedule's acctid (a null patient gives 0). Because Patient already matches AccountId,
		/// CalcPatientProperties skips the database lookup. SyncAppointmentToSchedule then writes
		/// that account id back into the schedule.
		/// </summary>
		public Appointment(Schedule appt, Patient patient)
			:this()
		{
			// With processing off, the many setters run by SyncScheduleToAppointment only store
			// values. Otherwise each would start the full OnPropertyChanged recalculation before
			// the patient is known.
			IsChangeProcessingEnabled = false;
			this._schedule = appt;
			SyncScheduleToAppointment(this._schedule);
			_accountId = patient?.acctid ?? 0;
			this._patient = patient;
			_patient2 = new PatientViewModel(this._patient);
			_isVisible = CalcIsVisibleFromProperties();
			CalcPatientProperties(_accountId);
			SetDefaultAlertsAndNotes();
			CalcDependentProperties();
			SyncAppointmentToSchedule(this._schedule);
			_displayInfo = CalcDisplayInfoText();
			IsChangeProcessingEnabled = true;
		}

		/// <summary>
		/// Takes the account from schedule.acctid. For any id above 1, CalcPatientProperties then
		/// loads the patient from the database.
		/// </summary>
		public Appointment(Schedule appt)
			:this()
		{
			IsChangeProcessingEnabled = false;
			this._schedule = appt;
			SyncScheduleToAppointment(this._schedule);
			_isVisible = CalcIsVisibleFromProperties();
			CalcPatientProperties(_accountId);
			SetDefaultAlertsAndNotes();
			CalcDependentProperties();
			SyncAppointmentToSchedule(this._schedule);
			this._displayInfo = CalcDisplayInfoText();
			IsChangeProcessingEnabled = true;
		}

		/// <summary>
		/// Runs Dispose with isFinalizing true, which removes the shared subscriptions and also
		/// clears BillCodes and drops the schedule, patient, type and status references.
		/// </summary>
		~Appointment()
		{
			Dispose(true);
		}
		#endregion

		#region PROPERTIES
		public int AccountId
		{
			get { return _accountId; }
			private set {SetField(ref _accountId, value, "AccountId"); }
		}

		public string Alerts
		{
			get { return _alerts; }
			set { SetField(ref _alerts, value, "Alerts"); }
		}

		public Brush BorderBrush
		{
			get { return _borderBrush; }
			private set { SetField(ref _borderBrush, value, "BorderBrush"); }
		}

		public DateTime Date
		{
			get { return _date; }
			set { SetField(ref _date, value, "Date"); }
		}

		public string DisplayInfo
		{
			get { return _displayInfo; }
			private set { SetField(ref _displayInfo, value, "DisplayInfo"); }
		}

		public int Duration
		{
			get { return _duration; }
			set { SetField(ref _duration, value, "Duration"); }
		}

		public Employee Employee
		{
			get { return _employee; }
			set { SetField(ref _employee, value, "Employee"); }
		}

		public int Flag
		{
			get { return _flag; }
			set { SetField(ref _flag, value, "Flag"); }
		}

		public double FontSize
		{
			get { return _fontSize; }
			private set { SetField(ref _fontSize, value, "FontSize"); }
		}

		public Brush Foreground
		{
			get { return _foreground; }
			private set { SetField(ref _foreground, value, "Foreground"); }
		}

		/// <summary>
		/// Loaded on first read and cached until SetPatient or ApplyUpdatedSchedule resets
		/// IsFutureAppointmentsLoaded. Reading it can therefore call the database, and loading
		/// raises no property notification.
		/// </summary>
		public ObservableCollection<AppointmentRefViewModel> FutureAppointments
		{
			get
			{
				if(!IsFutureAppointmentsLoaded)
				{
					// Account ids 0 and 1 have no patient history: 0 means no account, and 1 is
					// the placeholder account skipped in GetIsDoubleBooked. The list is just
					// emptied.
					if(AccountId < 2)
						_futureAppointments.Clear();
					else
					{
						var wrapper = null as AuditLog_RecordAction.AddWrapper;
						// Fetches the patient's exams from today on. A null result leaves the list
						// empty, and the loaded flag is still set, so no retry happens on the next
						// read.
						var appts = NORMETOAdmin.Admin.getNextExams(AccountId, DateTime.Today, out wrapper);
						_futureAppointments.Clear();
						if(appts != null)
							for(int i = 0; i < appts.Length; i++)
								_futureAppointments.Add(new AppointmentRefViewModel(appts[i]));
					}
					IsFutureAppointmentsLoaded = true;
				}
				return _futureAppointments;
			}
		}

		public string Invoices
		{
			get { return _invoices; }
			set { SetField(ref _invoices, value, "Invoices"); }
		}

		public bool IsAlertSymbolVisible
		{
			get { return _isAlertSymbolVisible; }
			private set { SetField(ref _isAlertSymbolVisible, value, "IsAlertSymbolVisible"); }
		}

		public bool IsBackgroundApptType
		{
			get { return _isBackgroundApptType; }
			set { SetField(ref _isBackgroundApptType, value, "IsBackgroundApptType"); }
		}

		public bool IsDisplayInfoVisible
		{
			get { return _isDisplayInfoVisible; }
			set { SetField(ref _isDisplayInfoVisible, value, "IsDisplayInfoVisible"); }
		}

		/// <summary>
		/// Lets CopyFrom copy the list only when it has been loaded, so that copying does not
		/// trigger a database query.
		/// </summary>
		public bool IsFutureAppointmentsLoaded
		{
			get;
			private set;
		}

		public bool IsOnlineAppt
		{
			get { return _isOnlineAppt; }
			private set { SetField(ref _isOnlineAppt, value, "IsOnlineAppt"); }
		}

		public bool IsOnlineFormModifiedStatusVisible
		{
			get { return _isOnlineFormModifiedStatusVisible; }
			set { SetField(ref _isOnlineFormModifiedStatusVisible, value, "IsOnlineFormModifiedStatusVisible"); }
		}

		public bool IsOnlineSymbolVisible
		{
			get { return _isOnlineSymbolVisible; }
			private set { SetField(ref _isOnlineSymbolVisible, value, "IsOnlineSymbolVisible"); }
		}

		public bool IsOptionMenuVisible
		{
			get { return _isOptionMenuVisible; }
			private set { SetField(ref _isOptionMenuVisible, value, "IsOptionMenuVisible"); }
		}

		public bool IsPreviousAppointmentsLoaded
		{
			get;
			private set;
		}

		public bool IsSignedIn
		{
			get { return _isSignedIn; }
			private set { SetField(ref _isSignedIn, value, "IsSignedIn"); }
		}

		public bool IsSymbolVisible
		{
			get { return _isSymbolVisible; }
			private set { SetField(ref _isSymbolVisible, value, "IsSymbolVisible"); }
		}

		public bool IsVisible
		{
			get { return _isVisible; }
			set { SetField(ref _isVisible, value, "IsVisible"); }
		}

		public int LocationId
		{
			get { return _locationId; }
			set { SetField(ref _locationId, value, "LocationId"); }
		}

		public string Notes
		{
			get { return _notes; }
			set { SetField(ref _notes, value, "Notes"); }
		}

		public Patient Patient
		{
			get { return _patient; }
			private set { SetField(ref _patient, value, "Patient"); }
		}

		public PatientViewModel Patient2
		{
			get { return _patient2; }
			private set { SetField(ref _patient2, value, "Patient2"); }
		}

		public string PatientName
		{
			get { return _patientName; }
			private set { SetField(ref _patientName, value, "PatientName"); }
		}

		/// <summary>
		/// Same lazy pattern as FutureAppointments, filled from getLastExams and cached until
		/// IsPreviousAppointmentsLoaded is reset.
		/// </summary>
		public ObservableCollection<AppointmentRefViewModel> PreviousAppointments
		{
			get
			{
				if(!IsPreviousAppointmentsLoaded)
				{
					if(AccountId < 2)
						_previousAppointments.Clear();
					else
					{
						var wrapper = null as AuditLog_RecordAction.AddWrapper;
						var appts = NORMETOAdmin.Admin.getLastExams(AccountId, out wrapper);
						_previousAppointments.Clear();
						if(appts != null)
							for(int i = 0; i < appts.Length; i++)
								_previousAppointments.Add(new AppointmentRefViewModel(appts[i]));
					}
					IsPreviousAppointmentsLoaded = true;
				}
				return _previousAppointments;
			}
		}

		public Brush PrimaryBackground
		{
			get { return _primaryBackground; }
			private set { SetField(ref _primaryBackground, value, "PrimaryBackground"); }
		}

		public int ReferralIndex
		{
			get { return _referralIndex; }
			set { SetField(ref _referralIndex, value, "ReferralIndex"); }
		}

		public object ReferralItem
		{
			get { return _referralItem; }
			set { SetField(ref _referralItem, value, "ReferralItem"); }
		}

		public string Room
		{
			get { return _room; }
			set { SetField(ref _room, value, "Room"); }
		}

		public Schedule Schedule
		{
			get { return _schedule; }
			private set { SetField(ref _schedule, value, "Schedule"); }
		}

		public Brush SecondaryBackground
		{
			get { return _secondaryBackground; }
			private set { SetField(ref _secondaryBackground, value, "SecondaryBackground"); }
		}

		public string SignInSignOutOptionText
		{
			get { return _signInSignOutOptionText; }
			private set { SetField(ref _signInSignOutOptionText, value, "SignInSignOutOptionText"); }
		}

		/// <summary>
		/// The handler is removed before the assignment and added after it. Only the current status
		/// object then drives ScheduleApptTypeStatus_Changed, and assigning the same instance again
		/// still leaves exactly one subscription.
		/// </summary>
		public ScheduleApptStatus Status
		{
			get { return _status; }
			set
			{
				if(_status != null)
					_status.PropertyChanged -= ScheduleApptTypeStatus_Changed;
				SetField(ref _status, value, "Status");
				if(_status != null)
					_status.PropertyChanged += ScheduleApptTypeStatus_Changed;
			}
		}

		public ScheduleApptStatus Status2
		{
			get { return _status2; }
			set
			{
				if(_status2 != null)
					_status2.PropertyChanged -= ScheduleApptTypeStatus_Changed;
				SetField(ref _status2, value, "Status2");
				if(_status2 != null)
					_status2.PropertyChanged += ScheduleApptTypeStatus_Changed;
			}
		}

		public string Symbol
		{
			get { return _symbol; }
			private set { SetField(ref _symbol, value, "Symbol"); }
		}

		public double SymbolBackgroundWidth
		{
			get { return _symbolBackgroundWidth; }
			private set { SetField(ref _symbolBackgroundWidth, value, "SymbolBackgroundWidth"); }
		}

		public DateTime Time
		{
			get { return _time; }
			set { SetField(ref _time, value, "Time"); }
		}

		public string TimeDisplayed
		{
			get { return _timeDisplayed; }
			private set { SetField(ref _timeDisplayed, value, "TimeDisplayed"); }
		}

		/// <summary>
		/// Uses the same swap-the-handler pattern as Status, so Color or Hide changes on the
		/// current type refresh the colours or visibility.
		/// </summary>
		public ScheduleApptType Type
		{
			get { return _type; }
			set
			{
				if(_type != null)
					_type.PropertyChanged -= ScheduleApptTypeStatus_Changed;
				SetField(ref _type, value, "Type");
				if(_type != null)
					_type.PropertyChanged += ScheduleApptTypeStatus_Changed;
			}
		}

		public ScheduleApptStatus YearOut
		{
			get { return _yearOut; }
			set
			{
				if(_yearOut != null)
					_yearOut.PropertyChanged -= ScheduleApptTypeStatus_Changed;
				SetField(ref _yearOut, value, "YearOut");
				if(_yearOut != null)
					_yearOut.PropertyChanged += ScheduleApptTypeStatus_Changed;
			}
		}

		/// <summary>
		/// Filled from the numbered XML in Schedule.type by FillBillCodes. Items added or removed
		/// afterwards are written back into Schedule.type by BillCodes_CollectionChanged.
		/// </summary>
		public ObservableCollection<object> BillCodes { get; } = new ObservableCollection<object>();

		public SchedulerPosition Position { get; } = new SchedulerPosition();
		#endregion

		#region PUBLIC METHODS

		/// <summary>
		/// Snapshots the whole appointment through Copy, which gives a fresh Schedule and Employee.
		/// Status, Type, Patient and similar objects are shared by reference. CancelEdit restores
		/// from this snapshot.
		/// </summary>
		public void BeginEdit()
		{
			if(!inEdit)
			{
				inEdit = true;
				backup = Copy();
			}
		}

		/// <summary>
		/// Restores every field from the snapshot without notifications, recomputes colours and
		/// symbols, and writes the restored values into the new Schedule instance that CopyFrom
		/// created. Refresh then announces all properties at once.
		/// </summary>
		public void CancelEdit()
		{
			if(inEdit)
			{
				inEdit = false;
				IsChangeProcessingEnabled = false;
				CopyFrom(backup);
				CalcDependentProperties();
				SyncAppointmentToSchedule(_schedule);
				IsChangeProcessingEnabled = true;
				Refresh();
				backup = null;
			}
		}

		/// <summary>
		/// Keeps the current values and drops the snapshot. Anything that reads backup after this
		/// point sees null.
		/// </summary>
		public void EndEdit()
		{
			if(inEdit)
			{
				inEdit = false;
				backup = null;
				Refresh();
			}
		}

		/// <summary>
		/// Returns false when the user lacks permission, a check or prompt is declined, or the
		/// database save fails. On success it moves the appointment between the provider lists
		/// passed in. With isDeleted it only removes the appointment from the in-memory lists.
		/// </summary>
		public bool Update(CompanySchedule companySchedule, EmployeeSchedule oldEmployeeSchedule, EmployeeSchedule newEmployeeSchedule = null, RecurrenceViewModel recurrence = null, int? rowIndex = null, bool isDeleted = false, bool ignoreUpdate = false)
		{
			if(!isDeleted)
			{
				// Security level 1 requires the current employee's own save permission. Any other
				// level skips this check.
				if(NORMETOAdmin.Admin.getSecurityAccess() == 1)
				{
					if(NORMETOAdmin.Admin.currentEmp == null || !NORMETOAdmin.Admin.currentEmp.getSaveChangesToAppts())
					{
						MessageBox.Show("This user does not have access to saving changes for appointments", "User Access Restricted");
						return false;
					}
				}
				// Takes the snapshot before the time, date or provider changes below, so backup
				// holds the values from before the move.
				BeginEdit();
				// A row index means the appointment was dropped on a grid row, so its time is
				// recomputed from that row of the target schedule.
				if(rowIndex != null)
				{
					// Update schedule time
					Time = Scheduler.GetTimeFromRowIndex(companySchedule, newEmployeeSchedule, rowIndex.Value, true, true);
				}
				// Moving to another provider column takes that column's day and provider.
				if(newEmployeeSchedule != null)
				{
					Date = newEmployeeSchedule.StartTime.Date;
					Employee = newEmployeeSchedule.Provider.Employee;
				}

				// A refusal here rolls back the time, date and provider set above through
				// CancelEdit.
				if(!AllowChanges(newEmployeeSchedule))
				{
					CancelEdit();
					return false;
				}
				// An id of 0 means the record is not yet in the database. If the id is still 0
				// after CreateAppointment, the user declined a prompt there or the insert did not
				// assign an id.
				if(Schedule.schedid == 0)
				{
					CreateAppointment(companySchedule, newEmployeeSchedule);
					EndEdit();
					if(Schedule.schedid == 0)
						return false;
				}
				else if(!ignoreUpdate)
				{
					if(Type != null)
						Schedule.Typec = Type.TypeID_Sched;
					// Sign-in or sign-out is applied only on a transition, meaning the status
					// reached SignedIn or SignedOut and the snapshot's status was different or
					// missing.
					if(Status?.Type == ScheduleApptStatus.StatusType.SignedOut && (backup?.Status == null || backup.Status?.Type != ScheduleApptStatus.StatusType.SignedOut)
						|| Status?.Type == ScheduleApptStatus.StatusType.SignedIn && (backup?.Status == null || backup.Status?.Type != ScheduleApptStatus.StatusType.SignedIn))
						SignInOrSignOutBasedOnStatus();

					// Saves only when the schedule differs from the snapshot, so an edit that
					// changed nothing makes no database call.
					if(!Schedule.Equals(backup?.Schedule))
					{
						var status = NORMETOAdmin.Admin.updateSched(Schedule, backup?.Schedule, false, true);
						if(status == NORMETOAdmin.UpdateStatus.Failed)
						{
							CustomMessageBox.ShowBox("Failed", "Appointment Update/Create Failed.");
							return false;
						}
						// For the three-button box the results are 1 (overwrite), 2 (reload) and 3
						// (cancel).
						if(status == NORMETOAdmin.UpdateStatus.Conflict)
						{
							int result = CustomMessageBox.ShowBox("Appointment was modified by another user", "This appointment was modified by another user. Would you like to continue with the update [overwrite], reload appointment, or cancel.", new string[] { "Continue [overwrite]", "Reload", "Cancel" }, (int)MessageBoxButton.YesNoCancel);
							if(result == 1)
							{
								// Update whole appointment in database
								var latestSchedule = NORMETOAdmin.Admin.getSched(Schedule.schedid);
								// Overwrite passes the latest stored record as the previous state
								// and sets ignoreLastModified, so this second update does not
								// report the conflict again.
								status = NORMETOAdmin.Admin.updateSched(Schedule, latestSchedule, false, true, ignoreLastModified: true);
							}
							else if(result == 2)
							{
								// Reload/requery whole appointment from database and compare/update fields
								CancelEdit();
								IsChangeProcessingEnabled = false;
								// Reload ends the current edit, replaces every field from a
								// freshly built Appointment for the stored record, then opens a
								// new edit so the EndEdit below still has one to close.
								var updatedAppointment = new Appointment(NORMETOAdmin.Admin.getSched(Schedule.schedid));
								CopyFrom(updatedAppointment);
								IsChangeProcessingEnabled = true;
								Refresh();
								BeginEdit();
							}
							else if(result == 3)
								return false;
						}
					}
				}
				// Verify
				VerifyChanges(companySchedule, newEmployeeSchedule, recurrence);

				// Update schedlist for dayView
				if(newEmployeeSchedule == null)
					newEmployeeSchedule = companySchedule.EmployeeSchedules.FirstOrDefault(s => s.Provider.EmpId == this.Schedule.empid && s.StartTime.Date == this.Schedule.date.Value.Date);

				// Removing first and then adding only if the item is absent keeps exactly one
				// entry when the old and new lists are the same.
				if(oldEmployeeSchedule?.ScheduledAppointments != null)
					oldEmployeeSchedule.ScheduledAppointments.Remove(this);

				if(newEmployeeSchedule?.ScheduledAppointments != null && !newEmployeeSchedule.ScheduledAppointments.Contains(this))
				{
					Schedule.empid = newEmployeeSchedule.Provider.EmpId;
					newEmployeeSchedule.ScheduledAppointments.Add(this);
				}

				// The field is set directly, without a notification. The EndEdit that follows
				// raises DisplayInfo through Refresh.
				_displayInfo = CalcDisplayInfoText();
				EndEdit();
			}
			else
			{
				if(NORMETOAdmin.Admin.getSecurityAccess() == 1)
				{
					if(NORMETOAdmin.Admin.currentEmp == null || !NORMETOAdmin.Admin.currentEmp.getDeleteAppts())
					{
						MessageBox.Show("This user does not have access to deleting appointments", "User Access Restricted");
						return false;
					}
				}
				// In the weekly view the whole recurring series is removed from every provider's
				// list by reschedid. Otherwise only this appointment leaves the old list.
				if(Schedule.reschedid > 0)
				{
					if(Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Weekly)
					{
						foreach(var e in companySchedule.EmployeeSchedules)
						{
							e.ScheduledAppointments.Remove(s => s.Schedule.reschedid == this.Schedule.reschedid);
						}
					}
					else
					{
						// Update schedlist for dayView
						if(oldEmployeeSchedule != null)
							oldEmployeeSchedule.ScheduledAppointments.Remove(this);
					}
				}
				else
				{
					// Update schedlist for dayView
					oldEmployeeSchedule = companySchedule.EmployeeSchedules.FirstOrDefault(s => s.Provider.EmpId == this.Schedule.empid && s.StartTime.Date == this.Schedule.date.Value.Date);
					if(oldEmployeeSchedule != null)
						oldEmployeeSchedule.ScheduledAppointments.Remove(this);
				}
			}
			return true;
		}

		/// <summary>
		/// Returns false when the user declines a prompt or the schedule has no employee or
		/// location. It may change _schedule.locid when the user accepts the new location.
		/// </summary>
		public bool AllowChanges(EmployeeSchedule newSchedule)
		{
			// Checks for history updates - permissions
			if(Schedule != null)
				if(backup?.Schedule != null)
					if(Schedule.schedid > 0)
						if(!Schedule.Equals(backup?.Schedule))
							if(_schedule.getStartTime() != null)
							{
								// History Point
								if(DateTime.Now.AddDays(-1).CompareTo(_schedule.getStartTime().Value) == 1)
									if(CustomMessageBox.ShowBox("Updating an Appointment in past?", "This appointment is in the past " + NORMETOAdmin.displayDate(_schedule.getStartTime()) + " @ " + NORMETOAdmin.displayTime(_schedule.getStartTime()) + ".  Are you sure you want to update this appointment?", new string[] { "Yes", "Cancel" }, 2) == 2) // Cancel
										return false;
							}

			// Location check
			if(newSchedule != null && _schedule != null && _schedule.locid != newSchedule.EmpSchedDay.getLocid())
			{
				// The target column's location comes from its EmpSchedDay. Choosing Cancel aborts
				// the whole change.
				if(CustomMessageBox.ShowBox("Update Location?", "Would you like to update the Appointments location?", new string[] { "Update", "Cancel" }, 1) == 1) //Update
					_schedule.locid = newSchedule.EmpSchedDay.getLocid();
				else
					return false;
			}

			// Employee 0 is what SyncAppointmentToSchedule writes when Employee is null.
			if(_schedule != null && _schedule.empid == 0)
			{
				CustomMessageBox.ShowBox("Invalid Employee", "An employee must be associated with the appointment.");
				return false;
			}
			if(_schedule != null && _schedule.locid == 0)
			{
				CustomMessageBox.ShowBox("Invalid Location", "A valid location must be selected.");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Runs the follow-up prompts after a save and always returns true. Each prompt may open
		/// another window or save extra records.
		/// </summary>
		public bool VerifyChanges(CompanySchedule companySchedule, EmployeeSchedule employeeSchedule, RecurrenceViewModel recurrence)
		{
			// The showed flag is set by SyncAppointmentToSchedule for the Missed status, so a
			// missed or cancelled appointment offers a reschedule when settings allow it.
			if(_schedule.cancelled || _schedule.showed)
			{
				// Reschedule?
				if(Scheduler.Settings.IsRescheduleAllowed)
					if(CustomMessageBox.ShowBox("Reschedule?", "Would you like to re-schedule this appointment?", new string[] { "NO", "Reschedule Now" }, 1) == 2) // Yes
						Reschedule(companySchedule, employeeSchedule);
			}

			//Warn to update recurrence??
			if(_schedule.reschedid > 0 && !_schedule.cancelled && !_schedule.showed)
				if(_schedule.time != backup?.Schedule.time || _schedule.empid != backup?.Schedule.empid)
				{
					// Callers may pass no recurrence. One is then built around this appointment
					// only when the user must be asked.
					if(recurrence == null)
						recurrence = new RecurrenceViewModel(this);
					if(CustomMessageBox.ShowBox("Update Recurring Series?", "This Appointment is part of a recurring series. Would you like to update the remaining Appointments in this series?", new string[] { "NO", "Update" }, 1) == 2)
						recurrence.UpdateRecurrence();
				}

			// Year Out
			if(EppointmentWindow.EppointmentWindow.isInstalled())
				if(_schedule.signedout)
					if(_schedule.signedinTime != null)
					{
						// The question is asked whenever the appointment is signed out with a
						// sign-in time. A Yes acts only if eppointpre is not yet set, so the
						// year-out is created at most once per record.
						var res = MessageBox.Show("Do you want to create a \"Year Out\" appointment for one year from now?", "Create TAB Next-Appointment", MessageBoxButton.YesNo);
						if(!_schedule.eppointpre && res == MessageBoxResult.Yes)
						{
							//save previous tab state if messagebox said yes
							_schedule.eppointpre = true;
							// This will remove previous next appt from tab and create new link reference
							NORMETOAdmin.Admin.updateSched(_schedule, backup?.Schedule, false, true);
							CreateYearOut(companySchedule, employeeSchedule);
						}
					}

			return true;
		}
		/// <summary>
		/// Builds an unsaved copy with id 0 and opens it in a modeless AppointmentView. Nothing
		/// reaches the database here; the window does the saving.
		/// </summary>
		public void Reschedule(CompanySchedule companySchedule, EmployeeSchedule employeeSchedule)
		{
			var sched = new Schedule(0, Schedule.acctid, Schedule.date, Schedule.time, Schedule.empid, false, false, Schedule.xml, 0, false, false, false, 0, Schedule.locid, null, null, null) { duration = _schedule.duration, notes = _schedule.notes, type = _schedule.type, alerts = _schedule.alerts, Typec = _schedule.Typec, initals = _schedule.initals, flag = _schedule.flag, flag2 = _schedule.flag2, SYEhash = _schedule.SYEhash };
			var appointment = new Appointment(sched);

			var window = new AppointmentView(companySchedule, employeeSchedule, appointment);
			// This WPF window is shown modelessly from a Windows Forms host.
			// EnableModelessKeyboardInterop lets it receive keyboard input there.
			ElementHost.EnableModelessKeyboardInterop(window);
			window.Title = "Rescheduled Appointment"; window.Show();
		}
		/// <summary>
		/// Opens an unsaved appointment about one year later on the same weekday, carrying over the
		/// type, location, provider and several visit fields.
		/// </summary>
		public void CreateYearOut(CompanySchedule companySchedule, EmployeeSchedule employeeSchedule)
		{
			var date = Schedule.date.GetValueOrDefault().AddYears(1);
			// Example: if the original date is a Monday and the date one year later is a Tuesday,
			// the loop adds six days to reach the following Monday. A null date starts from
			// DateTime.MinValue.
			while(date.DayOfWeek != Schedule.date.GetValueOrDefault().DayOfWeek)
				date = date.AddDays(1);//Go to the same day of the week
									   //create a year out to return patient this time next year for a check up
			var sched = new Schedule(0, Schedule.acctid, date, Schedule.time, _schedule.duration, Schedule.empid, null, false, _schedule.type, false, false, null, 0, false, false, false, true, _schedule.Typec, false, 0, false, null, false, Schedule.locid, _schedule.dischargeDisposition, _schedule.signedinTime, _schedule.admitReasonCode, _schedule.currentRoom, _schedule.currentRoomTime, _schedule.initals, _schedule.signedoutMin, string.Empty, _schedule.referral, _schedule.marketing);

			var appointment = new Appointment(sched);
			var window = new AppointmentView(companySchedule, employeeSchedule, appointment);
			ElementHost.EnableModelessKeyboardInterop(window);
			window.Show();
		}

		/// <summary>
		/// Inserts the schedule through updateSched with the create flag. Any declined prompt
		/// returns early, and the id then stays 0, which Update reports as failure.
		/// </summary>
		public void CreateAppointment(CompanySchedule companySchedule, EmployeeSchedule employeeSchedule)
		{

			#region Double-Booking Warning
			// Double-Booking Warning
			if(Scheduler.Settings.IsDoubleBookingWarningShown && Schedule.schedid == 0 && Schedule.acctid > 1)
			{
				var double_booked = GetIsDoubleBooked(Schedule);
				if(double_booked != null && double_booked.Length != 0)
				{
					// The provider name stays empty when no provider in Settings matches the
					// employee id.
					string provider = string.Empty;
					for(int c = 0; c < Scheduler.Settings.Providers.Count; c++)
						if(Scheduler.Settings.Providers[c].empid == Schedule.empid)
						{
							provider = Scheduler.Settings.Providers[c].getSchedName();
							break;
						}
					var s = (double_booked.Length > 1 ? "appointments" : "appointment");
					var result = MessageBox.Show(provider + " currently has " + double_booked.Length + " other " + s + " that would conflict with this one." + Environment.NewLine + "Are you sure you would like to confirm this new appointment?", "Double-Booking Warning", MessageBoxButton.YesNo);
					if(MessageBoxResult.No.Equals(result))
						return;
				}
			}
			#endregion

			// Reschedule Verification
			if(Scheduler.Settings.IsReschedulePromptShown && Schedule.schedid == 0 && Schedule.acctid > 1)
			{
				// The list may include the patient's other future bookings with any provider. The
				// user is asked about each one in turn until Yes or Cancel.
				var nearby_appts = FindNearbyAppointments(Schedule);
				if(nearby_appts != null)
				{
					foreach(var appt in nearby_appts)
					{
						if(appt.schedid != Schedule.schedid)
						{
							string provider = string.Empty;
							for(int c = 0; c < Scheduler.Settings.Providers.Count; c++)
								if(Scheduler.Settings.Providers[c].empid == appt.empid)
								{
									provider = Scheduler.Settings.Providers[c].getSchedName();
									break;
								}
							var result = MessageBox.Show("This patient has an appointment on " + appt.getDateTime().GetValueOrDefault().ToString("MM/dd/yyyy hh:mmtt") + "." + Environment.NewLine + "For " + Scheduler.Settings.AllAppointmentTypes.FirstOrDefault(s => s.TypeID_Sched == appt.Typec) + Environment.NewLine + "With " + provider + Environment.NewLine + "Are you rescheduling this appointment?", "Rescheduling booked appointment?", MessageBoxButton.YesNoCancel);
							if(MessageBoxResult.Yes.Equals(result))
							{
								// Yes adopts the existing record's id, so the updateSched call
								// below writes over that stored appointment. The old entry also
								// leaves the in-memory grid so it is not shown twice.
								var alreadyScheduled = companySchedule.EmployeeSchedules.SelectMany(c => c.ScheduledAppointments).FirstOrDefault(ap => ap.Schedule.schedid == appt.schedid);
								var oldSchedule = companySchedule.EmployeeSchedules.FirstOrDefault(e => e.ScheduledAppointments.Any(ap => ap.Schedule.schedid == appt.schedid));
								if(oldSchedule != null)
									oldSchedule.ScheduledAppointments.Remove(alreadyScheduled);
								Schedule.schedid = appt.schedid;
								break;
							}
							else if(MessageBoxResult.Cancel.Equals(result))
								break;
						}
					}
				}
			}

			// History Point
			if(DateTime.Now.CompareTo(Schedule.getStartTime().Value) == 1)
				if(CustomMessageBox.ShowBox("Creating an Appointment in Past?", "This appointment is in the past " + NORMETOAdmin.displayDate(Schedule.getStartTime()) + " @ " + NORMETOAdmin.displayTime(Schedule.getStartTime()) + ".  Are you sure you want to create this appointment?", new string[] { "Yes", "Cancel" }, 2) == 2) // Cancel
					return;

			// On Status change
			if(Schedule.signedout && (backup?.Schedule == null || !backup.Schedule.signedout)
				|| Schedule.signedin && (backup?.Schedule == null || !backup.Schedule.signedin))
				SignInOrSignOutBasedOnStatus();

			NORMETOAdmin.Admin.updateSched(Schedule, backup?.Schedule, false /*reschedule*/, true /*block*/, true/*Create*/ );
		}

		/// <summary>
		/// Returns false on a permission failure, on No or Cancel at the first prompt, or when
		/// deleting the series fails. An unsaved appointment returns true with no prompt.
		/// </summary>
		public bool DeleteAppointment(RecurrenceViewModel recurrence)
		{
			if(NORMETOAdmin.Admin.getSecurityAccess() == 1)
			{
				if(NORMETOAdmin.Admin.currentEmp == null || !NORMETOAdmin.Admin.currentEmp.getDeleteAppts())
				{
					MessageBox.Show("This user does not have access to deleting appointments", "User Access Restricted");
					return false;
				}
			}
			if(_schedule != null && _schedule.schedid > 0)
			{
				// Verify Delete Appointment
				var result = MessageBox.Show("Would you like to delete this appointment?", "Delete Appointment?", MessageBoxButton.YesNoCancel);
				if(MessageBoxResult.Yes.Equals(result))
				{
					// Recurrence Check
					if(_schedule.reschedid != 0)
					{
						var rresult = MessageBox.Show("This Appointment is part of a recurring series. Would you like to delete the remaining appointments in this series?" + Environment.NewLine + "\t('No' will only delete this appointment)", "Remove Remaining Appointments", MessageBoxButton.YesNoCancel);
						// Yes deletes the series through the recurrence. The recurrence must then
						// be non-null. No deletes only this record, and Cancel deletes nothing but
						// still returns true.
						if(MessageBoxResult.Yes.Equals(rresult))
						{
							//remove them
							if(!recurrence.DeleteRecurrence(_schedule))
								return false;
						}
						if(MessageBoxResult.No.Equals(rresult))
						{
							//Delete this appointment
							NORMETOAdmin.Admin.deleteSched(_schedule);
						}
					}
					else
					{
						//cancel the appointment if an eappoint is installed
						if(EppointmentWindow.EppointmentWindow.isInstalled())
						{
							// This sends appt to trash can with link maintained for eappoint data
							var cancelAppt = _schedule.Clone();
							cancelAppt.cancelled = true;
							NORMETOAdmin.Admin.updateSched(cancelAppt, _schedule, false, true);
							NORMETOAdmin.Admin.deleteSched(_schedule);
						}
						else
							NORMETOAdmin.Admin.deleteSched(_schedule);
					}
				}
				else
					return false;
			}
			return true;
		}

		/// <summary>
		/// The private constructor also subscribes the copy to Settings and MainViewModel. A copy
		/// that is dropped is released only when its finalizer calls Dispose.
		/// </summary>
		public Appointment Copy()
		{
			var copy = new Appointment();
			copy.CopyFrom(this);
			return copy;
		}

		/// <summary>
		/// Writes fields directly, so no notification or recalculation runs. The PropertyChanged
		/// subscriptions made by the Status, Status2, Type and YearOut setters stay on the
		/// previously assigned objects. A null source is ignored.
		/// </summary>
		public void CopyFrom(Appointment obj)
		{
			if(obj == null)
				return;
			_accountId = obj.AccountId;
			_alerts = obj.Alerts;
			// Brushes are cloned with CloneCurrentValue so the copy gets independent brush
			// instances.
			_borderBrush = obj.BorderBrush?.CloneCurrentValue();
			_date = obj.Date;
			_displayInfo = obj.DisplayInfo;
			_duration = obj.Duration;
			_employee = new Employee();
			_employee.Copy(obj.Employee);
			_flag = obj.Flag;
			_fontSize = obj.FontSize;
			_foreground = obj.Foreground?.CloneCurrentValue();
			_invoices = obj.Invoices;
			_isBackgroundApptType = obj.IsBackgroundApptType;
			_isDisplayInfoVisible = obj.IsDisplayInfoVisible;
			_isOnlineAppt = obj.IsOnlineAppt;
			_isOnlineFormModifiedStatusVisible = obj.IsOnlineFormModifiedStatusVisible;
			_isOptionMenuVisible = obj.IsOptionMenuVisible;
			_isSymbolVisible = obj.IsSymbolVisible;
			_isVisible = obj.IsVisible;
			_locationId = obj.LocationId;
			_notes = obj.Notes;
			_patient = obj.Patient;
			_patient2 = obj.Patient2;
			_patientName = obj.PatientName;
			_primaryBackground = obj.PrimaryBackground?.CloneCurrentValue();
			_referralIndex = obj.ReferralIndex;
			_referralItem = obj.ReferralItem;
			_room = obj.Room;
			// The Schedule is replaced by a new instance, so after CancelEdit or a reload this
			// appointment no longer holds the object it was built with.
			_schedule = new Schedule();
			_schedule.Copy(obj.Schedule);
			_secondaryBackground = obj.SecondaryBackground?.CloneCurrentValue();
			_signInSignOutOptionText = obj.SignInSignOutOptionText;
			_status = obj.Status;
			_status2 = obj.Status2;
			_symbol = obj.Symbol;
			_symbolBackgroundWidth = obj.SymbolBackgroundWidth;
			_time = obj.Time;
			_timeDisplayed = obj.TimeDisplayed;
			_type = obj.Type;
			_yearOut = obj.YearOut;
			// Lists are copied only when the source had loaded them, which avoids triggering a
			// query through the getters.
			if(obj.IsFutureAppointmentsLoaded)
				obj.FutureAppointments.ApplyTo(_futureAppointments);
			if(obj.IsPreviousAppointmentsLoaded)
				obj.PreviousAppointments.ApplyTo(_previousAppointments);
			IsFutureAppointmentsLoaded = obj.IsFutureAppointmentsLoaded;
			IsPreviousAppointmentsLoaded = obj.IsPreviousAppointmentsLoaded;
		}

		/// <summary>
		/// Removes the event subscriptions only. The finalizer path also clears references.
		/// </summary>
		public void Dispose()
			=> Dispose(false);

		/// <summary>
		/// Example: Time 09:30 with Duration 45 gives "[09:30:00-10:15:00] " followed by the
		/// display text. A 60-minute slot at 23:30 shows its end as 1.00:30:00, because TimeSpan
		/// carries the extra day.
		/// </summary>
		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("[");
			sb.Append(Time.TimeOfDay);
			sb.Append("-");
			sb.Append(Time.TimeOfDay.Add(new TimeSpan(0, Duration, 0)));
			sb.Append("] ");
			sb.Append(DisplayInfo);
			return sb.ToString();
		}

		/// <summary>
		/// Rebuilds everything from a fresh Schedule in the same order as the constructors. It then
		/// resets the lazy lists so the next read queries again, and announces every property.
		/// </summary>
		public void ApplyUpdatedSchedule(Schedule schedule)
		{
			IsChangeProcessingEnabled = false;
			this._schedule = schedule;
			SyncScheduleToAppointment(this._schedule);
			_isVisible = CalcIsVisibleFromProperties();
			CalcPatientProperties(_accountId);
			SetDefaultAlertsAndNotes();
			CalcDependentProperties();
			SyncAppointmentToSchedule(this._schedule);
			_displayInfo = CalcDisplayInfoText();
			IsChangeProcessingEnabled = true;

			_futureAppointments.Clear();
			_previousAppointments.Clear();
			IsFutureAppointmentsLoaded = false;
			IsPreviousAppointmentsLoaded = false;
			Refresh();
			// An open edit is restarted so its snapshot reflects the new record, not the replaced
			// one.
			if(inEdit)
			{
				EndEdit();
				BeginEdit();
			}
		}

		/// <summary>
		/// Returns an empty list for an unsaved appointment. The employee list is fetched once and
		/// reused to resolve each log entry's employee name.
		/// </summary>
		public IList<LogEntry> ScheduleLogs()
		{
			var results = new List<LogEntry>();
			var emps = NORMETOAdmin.Admin.getAllEmps();
			if(this.Schedule.schedid != 0)
			{
				var wrapper = null as AuditLog_RecordAction.AddWrapper;
				var logs = NORMETOAdmin.Admin.getApptLog(this.Schedule.schedid, out wrapper);
				// One view entry is recorded for the whole list when audit logging is on.
				if(normeto.libs.AuditLog_Status.auditLogIsEnabled())
					AuditLog_RecordAction.convertAndAdd2(wrapper, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
				for(int i = 0; i < logs.Length; i++)
				{
					var item = new LogEntry { Date = NORMETOAdmin.displayDate(logs[i].day), Time = NORMETOAdmin.displayTime(logs[i].dtime), Employee = NORMETOAdmin.Admin.getEmpName(logs[i].empid, emps), Notes = Schedule.getLogHelp((int)logs[i].type, logs[i].notes) };
					results.Add(item);
				}
			}
			return results;
		}

		/// <summary>
		/// Sums the minutes of each Billing item, skipping other objects. For example, codes of 15
		/// and 30 give 45, and an empty list sets Duration to 0.
		/// </summary>
		public void RecalculateDurationFromBillingCodes()
		{
			int newDuration = 0;
			foreach(var billCode in BillCodes)
			{
				var bill = billCode as Billing;
				if(bill != null)
					newDuration += bill.time;
			}
			Duration = newDuration;
		}

		/// <summary>
		/// Without a type, Duration is left unchanged.
		/// </summary>
		public void RecalculateDurationFromAppointmentType()
		{
			if(Type != null)
				Duration = Type.duration;
		}

		/// <summary>
		/// Hidden whenever settings or the main view model is missing or the template editor is
		/// showing. Otherwise the first non-null of Status, YearOut and Status2 decides alone, even
		/// if a later one has Hide set.
		/// </summary>
		public bool CalcIsVisibleFromProperties()
		{
			if(Scheduler.Settings == null
				|| Scheduler.MainViewModel == null
				|| Scheduler.MainViewModel.SelectedScreenMode == SchedulePageViewModel.ScreenModeType.TemplateEditor)
				return false;
			if(Status != null)
				return !Status.Hide;
			if(YearOut != null)
				return !YearOut.Hide;
			if(Status2 != null)
				return !Status2.Hide;
			return true;
		}

		/// <summary>
		/// Changes the account without a lookup. Alerts, notes, the recurrence link (reschedid) and
		/// the cached lists are cleared. While change processing is on, the AccountId notification
		/// makes CalcPatientProperties load the new patient, and that in turn fills default alerts
		/// and notes.
		/// </summary>
		public void SetPatient(int accountId)
		{
			if(accountId != _accountId)
			{
				_accountId = accountId;
				_patient = null;
				_alerts = null;
				_notes = null;
				_schedule.reschedid = 0;
				_futureAppointments.Clear();
				_previousAppointments.Clear();
				IsFutureAppointmentsLoaded = false;
				IsPreviousAppointmentsLoaded = false;
				OnPropertyChanged("AccountId");
				OnPropertyChanged("Patient");
				OnPropertyChanged("Alerts");
				OnPropertyChanged("Notes");
				OnPropertyChanged("FutureAppointments");
				OnPropertyChanged("PreviousAppointments");
			}
		}
		#endregion

		#region PROTECTED METHODS
		/// <summary>
		/// Central recalculation for every change while processing is enabled. The patient is
		/// re-resolved on each change, visuals and visibility only for the listed names, and the
		/// Schedule is always re-synced. DisplayInfo is rebuilt for every other property, which
		/// keeps its own notification from recursing.
		/// </summary>
		protected override void OnPropertyChanged(string propertyName)
		{
			if(!IsChangeProcessingEnabled)
				return;

			base.OnPropertyChanged(propertyName);

			CalcPatientProperties(_accountId);

			if(propertyName == "Patient")
				SetDefaultAlertsAndNotes();

			if(propertyName == "Alerts" 
				|| propertyName == "Type"
				|| propertyName == "IsBackgroundApptType"
				|| propertyName == "IsOnlineAppt"
				|| propertyName == "IsOnlineFormModifiedStatusVisible"
				|| propertyName == "Patient"
				|| propertyName == "Schedule"
				|| propertyName == "Status"
				|| propertyName == "Status2"
				|| propertyName == "YearOut")
				CalcDependentProperties();

			if(propertyName == "Status"
				|| propertyName == "Status2"
				|| propertyName == "YearOut")
				IsVisible = CalcIsVisibleFromProperties();

			SyncAppointmentToSchedule(Schedule);

			if(propertyName != "DisplayInfo")
				DisplayInfo = CalcDisplayInfoText();
		}
		#endregion

		#region PRIVATE METHODS
		#region Calculations
		/// <summary>
		/// Recomputes font, colours, border, text colour, menu and symbols. IsBackgroundApptType
		/// decides which of the type colour and the status colour fills the primary background and
		/// which fills the secondary one.
		/// </summary>
		protected override void CalcDependentProperties()
		{
			FontSize = (int)Scheduler.Settings.DisplayFontSize;

			Brush primaryBackground = Brushes.WhiteSmoke;
			if(IsBackgroundApptType && Type != null)
				primaryBackground = Type.Color;
			else if(!IsBackgroundApptType)
			{
				// Status wins, then Status2, then YearOut. Status2 is skipped when it is
				// Unconfirmed and a YearOut exists, so the year-out colour shows instead. With
				// nothing set, WhiteSmoke remains.
				if(Status != null)
					primaryBackground = Status.Color;
				else if(Status2 != null && !(Status2.Type == ScheduleApptStatus.StatusType.Unconfirmed && YearOut != null))
					primaryBackground = Status2.Color;
				else if(YearOut != null)
					primaryBackground = YearOut.Color;
			}

			Brush secondaryBackground = Brushes.WhiteSmoke;
			if(!IsBackgroundApptType && Type != null)
				secondaryBackground = Type.Color;
			else if(IsBackgroundApptType)
			{
				if(Status != null)
					secondaryBackground = Status.Color;
				else if(Status2 != null && !(Status2.Type == ScheduleApptStatus.StatusType.Unconfirmed && YearOut != null))
					secondaryBackground = Status2.Color;
				else if(YearOut != null)
					secondaryBackground = YearOut.Color;
			}
			PrimaryBackground = primaryBackground;
			SecondaryBackground = secondaryBackground;

			Brush borderBrush = Brushes.Black;
			// Green means the patient's online forms changed within 30 days before the appointment
			// date, and red means older. A null date throws here.
			if(IsOnlineFormModifiedStatusVisible && _patient != null)
			{
				if(_patient.LastModified_OnlineFormsHistory > Schedule.date.Value.AddDays(-30))
					borderBrush = Brushes.Green;
				else
					borderBrush = Brushes.Red;
			}
			BorderBrush = borderBrush;

			Brush foreground = Brushes.Black;
			try
			{
				Color bgcolor = Colors.White;

				Brush brush = PrimaryBackground;
				if(brush is SolidColorBrush)
					bgcolor = (Color)((SolidColorBrush)brush).GetValue(SolidColorBrush.ColorProperty);
				else if(brush is GradientBrush)
					bgcolor = Color.FromArgb((byte)((GradientBrush)brush).GradientStops.Average(s => s.Color.A), (byte)((GradientBrush)brush).GradientStops.Average(s => s.Color.R), (byte)((GradientBrush)brush).GradientStops.Average(s => s.Color.G), (byte)((GradientBrush)brush).GradientStops.Average(s => s.Color.B));

				// This is a brightness estimate weighted 2:3:1 for red, green and blue and scaled
				// by alpha. Navy (0,0,128, opaque) gives 128/6 ≈ 21, under 60, so the text is
				// WhiteSmoke. Opaque white gives 255, so the text is black.
				double total = (bgcolor.R + bgcolor.R + bgcolor.G + bgcolor.G + bgcolor.G + bgcolor.B), num = (6.0 * bgcolor.A / 255.0), avg = total / num;
				if(avg < 60) foreground = Brushes.WhiteSmoke;
			}
			catch(Exception ex) { Logger.WriteError(ex); }
			Foreground = foreground;

			// Show menu if patient was selected
			if(Patient != null)
				IsOptionMenuVisible = true;
			else
				IsOptionMenuVisible = false;

			IsSignedIn = Status?.Type == ScheduleApptStatus.StatusType.SignedIn;
			if(Status?.Type == ScheduleApptStatus.StatusType.SignedIn)
				SignInSignOutOptionText = "Sign-Out";
			else
				SignInSignOutOptionText = "Sign-In";

			//show the alert symbol if required
			IsAlertSymbolVisible = !string.IsNullOrEmpty(Alerts);

			//show the online symbol
			IsOnlineSymbolVisible = IsOnlineAppt;

			//add the symbols to the symbol value
			string symbol = string.Empty;
			// Alerts come before the online mark, so an appointment with both shows the alert
			// symbol first.
			if(IsAlertSymbolVisible) symbol += AlertSymbol;
			if(IsOnlineSymbolVisible) symbol += OnlineSymbol;

			Symbol = symbol;
			// With no symbols this gives 4, but IsSymbolVisible is then false.
			SymbolBackgroundWidth = 14 + (Symbol.Length - 1) * 10;
			IsSymbolVisible = !string.IsNullOrEmpty(Symbol);
		}
		#endregion

		#region Helper Functions
		/// <summary>
		/// Stamps the Schedule only for the SignedIn and SignedOut statuses. Other statuses, or
		/// none, change nothing.
		/// </summary>
		private void SignInOrSignOutBasedOnStatus()
		{
			// On status change
			if(Status != null)
			{
				if(Status.Type == ScheduleApptStatus.StatusType.SignedIn)
					Schedule.SignIn();
				if(Status.Type == ScheduleApptStatus.StatusType.SignedOut)
					Schedule.SignOut();
			}
		}

		// Returns the patient's upcoming appointments that are not deleted
		private Schedule[] FindNearbyAppointments(Schedule appt)
		{
			// Only future dates count: a date is kept when it is later than now. If date holds
			// only the day at midnight, today's appointments are left out. The record itself can
			// appear, which CreateAppointment skips by id.
			var results = new List<Schedule>();
			var wrapper = null as AuditLog_RecordAction.AddWrapper;
			var s = NORMETOAdmin.Admin.getScheds(appt.acctid, out wrapper);
			foreach(var i in s)
			{
				if(appt.date != null)
					if(i.date != null)
						if(!Schedule.SchedStatus.deleted.Equals(i.getSchedStatus()) && !i.deleted)
							if(DateTime.Compare(DateTime.Now, i.date.Value) == -1)
								results.Add(i);
			}
			return results.ToArray();
		}

		// Returns List of Schedules within appt Time and Dura
		private Schedule[] GetIsDoubleBooked(Schedule s)
		{
			// The end of each slot is excluded. A booking from 10:00 for 30 minutes overlaps one
			// starting at 10:15, but not one starting at 10:30.
			var results = new List<Schedule>();
			var wrapper = null as AuditLog_RecordAction.AddWrapper;
			var scheds = NORMETOAdmin.Admin.getScheddEmp(s.date, s.locid, s.empid, out wrapper);
			foreach(Schedule i in scheds)
			{
				if(i.schedid != s.schedid) //not current appt
					if(!i.deleted)        //not deleted
						if(i.acctid != 1)   //not 'New Appointment' it is just a place holder
							if(!i.showed)   //not completed
								if(!i.cancelled)  //not cancelled
									if(s.getDateTime() != null)
										if(i.getDateTime() != null)
										{
											//Verify overlapping times
											var sEnd = s.getDateTime().Value.AddMinutes(s.duration);
											var iEnd = i.getDateTime().Value.AddMinutes(i.duration);
											if((s.getDateTime() >= i.getDateTime() && s.getDateTime() < iEnd) || (i.getDateTime() >= s.getDateTime() && i.getDateTime() < sEnd))
												results.Add(i);
										}
			}
			return results.ToArray();
		}

		/// <summary>
		/// Builds the grid text. Without a patient it falls back to Notes. The result is trimmed,
		/// and null stays null.
		/// </summary>
		private string CalcDisplayInfoText()
		{
			string text;
			//create the name to be shown on the schedule
			if(Patient != null && Scheduler.Settings != null && NORMETOAdmin.Admin != null)
			{
				string input = Scheduler.Settings.CustomAppointmentText;
				var optionalWrapper = null as List<AuditLog_RecordAction.AddWrapper>;
				// The custom template is used only when it is enabled and non-empty and Flag is a
				// valid index into Settings.Flags. Otherwise the built-in format applies.
				if(!Scheduler.Settings.IsDefaultAppointmentTextUsed && !string.IsNullOrEmpty(input) && Flag < Scheduler.Settings.Flags.Count && Flag >= 0)
					text = LinkedFields.getCustomString(input, Schedule, Scheduler.Settings.AllAppointmentTypes.ToArray(), Patient, NORMETOAdmin.Admin, Scheduler.Settings.Providers.ToArray(), Scheduler.Settings.Flags[Flag], Scheduler.Settings.Flags[Flag], false, Scheduler.Settings.CustomApptDisplayDataCont, out optionalWrapper, Scheduler.Settings.Marketing);
				else
				{
					text = PatientName;
					if(text == null || "Patient Not Active".Equals(text))
						if(Patient == null)
							text = "Patient Not Found";
					// The built-in format appends the signed-out minutes in brackets and the
					// sign-in time. When invoices are not shown as their own column, it also
					// appends the billing codes.
					if(Schedule.signedoutMin != 0)
						text = text + " [" + Schedule.signedoutMin + "]";
					if(Schedule.signedinTime != null)
						text = text + " " + Schedule.getSignedInTime();
					//add in the invoices
					if(!Scheduler.Settings.IsInvoicesVisible)
					{
						string invoices = Schedule.getBillingCodesStr(Schedule);
						if(!string.IsNullOrEmpty(invoices))
							text = text + " - " + invoices;
					}
				}
				if(string.IsNullOrEmpty(text))
					text = PatientName;
			}
			else
				text = Notes;

			return text?.Trim();
		}

		/// <summary>
		/// Re-fetches the patient when a real account (above 1) has no patient or the loaded
		/// patient belongs to another account. It then keeps Patient2 and PatientName in step with
		/// Patient.
		/// </summary>
		private void CalcPatientProperties(int accountId)
		{
			// Modifying properties isn't caught by the Patient's Dependent property update function, so we recalculate here
			if(((Patient == null) && AccountId > 1) || (Patient != null && Patient.acctid != AccountId))
			{
				var wrapper = null as AuditLog_RecordAction.AddWrapper;
				Patient = NORMETOAdmin.Admin.getPatient(accountId, out wrapper);
				// An access audit record is built here only when the loader returned no wrapper of
				// its own.
				if(Patient != null && AuditLog_Status.auditLogIsEnabled() && wrapper == null)
				{
					var log = new AuditLog_RecordAction(Patient.acctid, null, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, default(NORMETOAdmin.DataViewType), NORMETOAdmin.DataActionType.SchedulerPatientAccess);
					log.subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics };
					wrapper = new AuditLog_RecordAction.AddWrapper(log);
				}
				Patient2 = Patient != null ? new PatientViewModel(Patient) : new PatientViewModel();
				PatientName = Patient?.getName(out wrapper) ?? string.Empty;
			}
			if(Patient2 == null && Patient != null || (Patient2 != null && Patient != null && Patient2.AccountId != AccountId))
			{
				Patient2 = new PatientViewModel(Patient);
				PatientName = Patient.getName(out var patientWrapper);
			}
			if(string.IsNullOrEmpty(PatientName) && Patient != null)
				PatientName = Patient.getName(out var nameWrapper);
		}

		/// <summary>
		/// Fills only empty values, so alerts and notes stored on the schedule take priority over
		/// the patient defaults.
		/// </summary>
		private void SetDefaultAlertsAndNotes()
		{
			if(Patient != null && string.IsNullOrEmpty(Alerts))
				Alerts = Patient.getValue("N");

			if(Patient != null && string.IsNullOrEmpty(Notes))
				Notes = GetNotes();
		}

		/// <summary>
		/// Starts from the patient name, adds the custom notes template on a new line when one is
		/// set, and passes the result through getScheduleNotesForPatient.
		/// </summary>
		private string GetNotes()
		{
			string notes = PatientName;
			var wrapper = null as AuditLog_RecordAction.AddWrapper;
			if(Scheduler.Settings != null && !string.IsNullOrEmpty(Scheduler.Settings.CustomAppointmentNotesText))
				notes += Environment.NewLine + LinkedFields.getCustomPatString(Patient, Scheduler.Settings.CustomAppointmentNotesText, NORMETOAdmin.Admin, false, null, out var optionalWrapper);

			//get the patient's schedule notes
			string notesText = Schedule.getScheduleNotesForPatient(notes, Patient);

			if(normeto.libs.AuditLog_Status.auditLogIsEnabled())
			{
				AuditLog_RecordAction.convertAndAdd2(wrapper, NORMETOAdmin.DataActionType.Copy, "Copying", "to Appointment notes");
				AuditLog_RecordAction.convertAndAdd2(wrapper, NORMETOAdmin.DataActionType.View, "Displaying", "in Appointment notes");
			}

			return notesText;
		}

		private void FillBillCodes()
		{
			// The handler is detached while the list is refilled. Otherwise each Add would append
			// the code to Schedule.type a second time.
			BillCodes.CollectionChanged -= BillCodes_CollectionChanged;	//Unsubscribe before clearing
			BillCodes.Clear();	//Clear bill codes
			if(Schedule != null)
			{
				//parse through the xml to retrieve every schedule_Type:billing.
				int i = 0;
				// Codes are stored as elements named 0, 1, 2 and so on, each holding a, b and c
				// for the id, description and minutes. Reading stops at the first index that
				// returns null or an empty string.
				var data = CNIcomponent.getStrFromXML(Schedule.type, (i++).ToString());
				while(data != null && !string.Equals(data, ""))
				{
					var bill = new Billing
					{
						billid = CNIcomponent.getStrFromXML(data, "a"),
						description = CNIcomponent.getStrFromXML(data, "b"),
						time = CNIcomponent.getIntFromXML(data, "c")
					};

					BillCodes.Add(bill);
					//continue to the next billing code xml string
					data = CNIcomponent.getStrFromXML(Schedule.type, (i++).ToString());
				}
			}
			BillCodes.CollectionChanged += BillCodes_CollectionChanged;	//Subscribe
		}

		/// <summary>
		/// Copies every Schedule field into the properties through their setters. Lookups that find
		/// no matching status or type leave that property null, and a missing date or time becomes
		/// DateTime.MinValue.
		/// </summary>
		private void SyncScheduleToAppointment(Schedule schedule)
		{
			if(schedule == null)
				return;
			AccountId = schedule.acctid;
			Alerts = schedule.alerts;
			Date = schedule.date ?? DateTime.MinValue;
			Duration = schedule.duration;
			FillBillCodes();
			if(schedule != null && schedule.empid != 0)
				Employee = Scheduler.Settings.Providers.FirstOrDefault(s => s.empid == schedule.empid);
			else
				Employee = null;
			if(schedule.flag)
				Flag = 1;
			else if(schedule.flag2)
				Flag = 2;
			else
				Flag = 0;
			int refIndex = 0;
			// The first character holds the referral index. A non-digit leaves 0, because TryParse
			// writes 0 when it fails.
			if(!string.IsNullOrEmpty(schedule.referral))
				int.TryParse(schedule.referral.Substring(0, 1), out refIndex);
			ReferralIndex = refIndex;
			string refItem = null;
			if(!string.IsNullOrEmpty(schedule.referral) && schedule.referral.Length > 2)
				refItem = schedule.referral.Substring(2);
			ReferralItem = refItem;
			IsOnlineAppt = schedule.isOnlineAppt();
			LocationId = schedule.locid;
			Notes = schedule.notes;
			Room = schedule.currentRoom;
			Time = schedule.time ?? DateTime.MinValue;
			TimeDisplayed = schedule?.time?.ToString("hh:mm tt") ?? string.Empty;
			Status = Scheduler.Settings?.AppointmentStatuses?.FirstOrDefault(s => s.Type == ScheduleApptStatus.GetStatusType(schedule));
			Status2 = Scheduler.Settings?.AppointmentStatuses?.FirstOrDefault(s => s.Type == ScheduleApptStatus.GetStatus2Type(schedule));
			Type = Scheduler.Settings?.AllAppointmentTypes?.FirstOrDefault(s => s.TypeID_Sched == schedule.Typec);
			YearOut = Scheduler.Settings?.AppointmentStatuses?.FirstOrDefault(s => s.Type == ScheduleApptStatus.GetYearOut(schedule));
		}

		/// <summary>
		/// Writes the properties back into the Schedule. OnPropertyChanged calls this after every
		/// change, so the Schedule always mirrors the appointment.
		/// </summary>
		private void SyncAppointmentToSchedule(Schedule schedule)
		{
			if(schedule == null)
				return;
			schedule.acctid = AccountId;
			schedule.alerts = Alerts;
			schedule.date = Date;
			schedule.duration = Duration;
			if(Employee != null)
			{
				schedule.empid = Employee.empid;
				schedule.initals = Employee.initials;
			}
			else
			{
				schedule.empid = 0;
				schedule.initals = string.Empty;
			}
			schedule.flag = Flag.Equals(1);
			schedule.flag2 = Flag.Equals(2);
			// Example: with referral "3,X", index 5 and item Y, the first step gives "5,X" and the
			// second gives "5,Y".
			if(!string.IsNullOrEmpty(schedule.referral))
				schedule.referral = Schedule.referral.Remove(0, 1).Insert(0, this.ReferralIndex.ToString());
			else
				schedule.referral = this.ReferralIndex.ToString();
			if(this.ReferralItem != null && !string.IsNullOrEmpty(schedule.referral))
				schedule.referral = schedule.referral.Substring(0, 1) + "," + this.ReferralItem.ToString();
			schedule.locid = LocationId;
			schedule.notes = Notes;
			schedule.currentRoom = Room;
			schedule.time = Time;
			// Status drives four flags at once, with Missed mapped to showed. With no status all
			// four are cleared.
			if(Status != null)
			{
				schedule.signedin = Status.Type == ScheduleApptStatus.StatusType.SignedIn;
				schedule.signedout = Status.Type == ScheduleApptStatus.StatusType.SignedOut;
				schedule.showed = Status.Type == ScheduleApptStatus.StatusType.Missed;
				schedule.cancelled = Status.Type == ScheduleApptStatus.StatusType.Cancelled;
			}
			else
			{
				schedule.signedin = false;
				schedule.signedout = false;
				schedule.showed = false;
				schedule.cancelled = false;
			}
			// Without Status2, the confirmed and leftMessage flags keep whatever they held before.
			if(Status2 != null)
			{
				if(Status2.Type == ScheduleApptStatus.StatusType.Confirmed)
					schedule.confirmed = true;
				else if(Status2.Type == ScheduleApptStatus.StatusType.Unconfirmed)
					schedule.confirmed = false;
				else
					schedule.confirmed = false;
				schedule.leftMessage = Status2.Type == ScheduleApptStatus.StatusType.LeftMessage;
			}

			if(Type != null)
				schedule.Typec = Type.TypeID_Sched;
			else
				schedule.Typec = 0;

			schedule.yearOut = YearOut != null;
		}

		/// <summary>
		/// Runs on the UI thread through UIThreadInvokeSync. Detaching handlers stops the shared
		/// Settings and MainViewModel from keeping this instance alive. Only the finalizer path
		/// also clears BillCodes and drops references.
		/// </summary>
		private void Dispose(bool isFinalizing = false)
		{
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new System.Windows.Forms.MethodInvoker(() =>
			{
				if(Scheduler.Settings != null)
					Scheduler.Settings.PropertyChanged -= Settings_PropertyChanged;
				if(Scheduler.MainViewModel != null)
					Scheduler.MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
				if(_type != null)
					_type.PropertyChanged -= ScheduleApptTypeStatus_Changed;
				if(_status != null)
					_status.PropertyChanged -= ScheduleApptTypeStatus_Changed;
				if(_status2 != null)
					_status2.PropertyChanged -= ScheduleApptTypeStatus_Changed;

				if(isFinalizing)
				{
					BillCodes.CollectionChanged -= BillCodes_CollectionChanged;
					BillCodes.Clear();
					_type = null;
					_status = null;
					_status2 = null;
					_schedule = null;
					_patient = null;
				}
			}));
		}

		/// <summary>
		/// Refreshes all public properties without invoking secondary property changes.
		/// </summary>
		private void Refresh()
		{
			// Saves and restores the flag and calls the base class directly. Subscribers see every
			// property change, but none of the recalculation in the override runs.
			var ipce = IsChangeProcessingEnabled;
			IsChangeProcessingEnabled = false;
			base.OnPropertyChanged("AccountId");
			base.OnPropertyChanged("Alerts");
			base.OnPropertyChanged("BorderBrush");
			base.OnPropertyChanged("Date");
			base.OnPropertyChanged("DisplayInfo");
			base.OnPropertyChanged("Duration");
			base.OnPropertyChanged("Employee");
			base.OnPropertyChanged("Flag");
			base.OnPropertyChanged("FontSize");
			base.OnPropertyChanged("Foreground");
			base.OnPropertyChanged("FutureAppointments");
			base.OnPropertyChanged("Invoices");
			base.OnPropertyChanged("IsBackgroundApptType");
			base.OnPropertyChanged("IsDisplayInfoVisible");
			base.OnPropertyChanged("IsOnlineAppt");
			base.OnPropertyChanged("IsOnlineFormModifiedStatusVisible");
			base.OnPropertyChanged("IsOptionMenuVisible");
			base.OnPropertyChanged("IsSymbolVisible");
			base.OnPropertyChanged("IsVisible");
			base.OnPropertyChanged("LocationId");
			base.OnPropertyChanged("Notes");
			base.OnPropertyChanged("Patient");
			base.OnPropertyChanged("Patient2");
			base.OnPropertyChanged("PatientName");
			base.OnPropertyChanged("PreviousAppointments");
			base.OnPropertyChanged("PrimaryBackground");
			base.OnPropertyChanged("ReferralIndex");
			base.OnPropertyChanged("ReferralItem");
			base.OnPropertyChanged("Room");
			base.OnPropertyChanged("Schedule");
			base.OnPropertyChanged("SecondaryBackground");
			base.OnPropertyChanged("SignInSignOutOptionText");
			base.OnPropertyChanged("Status");
			base.OnPropertyChanged("Status2");
			base.OnPropertyChanged("Symbol");
			base.OnPropertyChanged("SymbolBackgroundWidth");
			base.OnPropertyChanged("Time");
			base.OnPropertyChanged("TimeDisplayed");
			base.OnPropertyChanged("Type");
			base.OnPropertyChanged("YearOut");
			IsChangeProcessingEnabled = ipce;
		}
		#endregion

		#endregion

		#region EVENT HANDLERS
		void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(!IsChangeProcessingEnabled)
				return;
		}

		/// <summary>
		/// Only a font-size change needs a recalculation. Other setting changes show up the next
		/// time CalcDependentProperties runs.
		/// </summary>
		void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(!IsChangeProcessingEnabled)
				return;

			if(e.PropertyName == "DisplayFontSize")
				CalcDependentProperties();
		}

		/// <summary>
		/// A colour change on the current type or status repaints, and a Hide change re-evaluates
		/// visibility.
		/// </summary>
		void ScheduleApptTypeStatus_Changed(object sender, PropertyChangedEventArgs e)
		{
			if(!IsChangeProcessingEnabled)
				return;

			if(e.PropertyName == "Color" || e.PropertyName == "Color")
				CalcDependentProperties();
			else if(e.PropertyName == "Hide" || e.PropertyName == "Hide")
				IsVisible = CalcIsVisibleFromProperties();
		}

		/// <summary>
		/// Mirrors list edits into Schedule.type. A Clear raises Reset with no new or old items, so
		/// Schedule.type is left as it was.
		/// </summary>
		void BillCodes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if(!IsChangeProcessingEnabled)
				return;

			if(e.NewItems != null)
			{
				foreach(Billing bill in e.NewItems)
				{
					int c = BillCodes.IndexOf(bill);
					// Each added code is appended using its list index as the element name. For
					// example, a third code becomes element 2 holding a, b and c.
					Schedule.type = new StringBuilder().Append(Schedule.type).Append("<").Append(c).Append('>').Append("<a>").Append(bill.billid).Append("</a>").Append("<b>").Append(bill.description).Append("</b>").Append("<c>").Append(bill.time).Append("</c>").Append("</").Append(c).Append('>').ToString();
				}
			}
			if(e.OldItems != null)
			{
				foreach(var r in e.OldItems)
				{
					var bill = (Billing)r;
					List<string> l = new List<string>();
					// The count before the removal is BillCodes.Count plus the removed items.
					// Every stored entry is read, the removed one is dropped, and the rest are
					// renumbered from 0. For example, removing index 1 of three turns the old 2
					// into 1.
					for(int a = 0; a < BillCodes.Count + e.OldItems.Count; a++)
					{
						l.Add(CNIcomponent.getStrFromXML(_schedule.type, a.ToString()));
					}
					/* Use OldStartingIndex to remove from the _schedule.type list, then rebuild the _schedule.type from that list */
					l.RemoveAt(e.OldStartingIndex);
					_schedule.type = "";
					for(int a = 0; a < l.Count; a++)
					{
						_schedule.type += CNIcomponent.makexml(l[a], a.ToString());
					}
				}
			}
		}
		#endregion
	}
}
