/*
 * Backs an appointment editing window. The constructor loads the type, status, patient-option,
 * referral and room lists from the company schedule settings and the appointment, picks default
 * selections and computes the visibility flags. Change processing is off during this setup, and
 * the view model subscribes to the appointment's PropertyChanged only after it is turned back on.
 * Save, cancel, delete and create-recurrence commit or revert the appointment's pending edit, and
 * most of them then run CloseCommand, which calls the view-supplied CloseAction. Changes to
 * SidePaneOpened or to the appointment's status rerun CalcDependentProperties, which derives the
 * flags and the side pane title.
 */
using IxraRio.Converters;
using IxraRio.Properties;
using NORMETO_WPF_UI.Method_Classes;
using NORMETO_WPF_UI.ViewModels;
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxraRio.ViewModels {
	public class AppointmentViewModel : ViewModelBase, IDisposable {
		private bool _isBillCodesSubviewOpen;
		private bool _isFullMenuVisible;
		private bool _isMarketingSubviewOpen;
		private bool _isReferralsSubviewOpen;
		private bool _isReferralsVisible;
		private bool _isRoomVisible;
		private bool _isSidePaneOpen;
		private bool _isYearOutVisible;
		/// <summary>
		/// Null means no side pane is shown; IsSidePaneOpen and SidePaneTitle are derived from this
		/// value.
		/// </summary>
		private SidePane? _sidePaneOpened;
		private ComboBoxItem _patientOptionSelected;
		private string _sidePaneTitle = string.Empty;


		/// <summary>
		/// OpenSidePaneCommand parses its string parameter into these names with Enum.TryParse,
		/// which is case-sensitive by default, so view parameters must match them exactly.
		/// </summary>
		public enum SidePane {
			LinkedPatients,
			Log,
			PatientAppointments,
			PatientDemographics,
			Recurrence
		}


		public ObservableCollection<ComboBoxItem> AppointmentStatuses { get; } = new ObservableCollection<ComboBoxItem>();
		public ObservableCollection<ScheduleApptType> AppointmentTypes { get; } = new ObservableCollection<ScheduleApptType>();
		public ObservableCollection<LogEntry> Log { get; } = new ObservableCollection<LogEntry>();
		public ObservableCollection<object> PatientReferrals { get; } = new ObservableCollection<object>();
		public ObservableCollection<ComboBoxItem> PatientOptions { get; } = new ObservableCollection<ComboBoxItem>();
		public ObservableCollection<RoomInfo> Rooms { get; } = new ObservableCollection<RoomInfo>();


		/// <summary>
		/// The appointment and its Schedule are dereferenced here and in the fill methods, so a
		/// non-null appointment is required despite the later null checks.
		/// </summary>
		public AppointmentViewModel(CompanySchedule companySchedule, EmployeeSchedule employeeSchedule, Appointment appointment) {
			MainViewModel = Scheduler.MainViewModel;

			// While this is false, OnPropertyChanged returns early, so the property sets during
			// setup raise no notifications and trigger no recalculation.
			IsChangeProcessingEnabled = false;

			// Objects //
			Appointment = appointment;
			CompanySchedule = companySchedule;
			EmployeeSchedule = employeeSchedule;
			LinkedPatients = new LinkedPatientsViewModel(appointment);
			Recurrence = new RecurrenceViewModel(appointment);
			// Lets the recurrence pane trigger this view model's own recurrence command.
			Recurrence.CreateRecurrenceAction = () => CreateRecurrenceCommand.Execute(null);

			// Fill //
			FillAppointmentTypes();
			// Patient options must be filled before SetDefaultSelections, which reads them.
			FillPatientOptions();
			FillPatientReferrals();
			FillAppointmentStatuses();
			FillRooms(Appointment.Schedule.locid);

			// Set Defaults //
			SetDefaultSelections();

			// Notifications are suppressed at this point, so the derived flags are computed
			// explicitly once.
			CalcDependentProperties();

			IsChangeProcessingEnabled = true;

			// Event Subscriptions //
			if (Appointment != null) {
				Appointment.PropertyChanged += Appointment_PropertyChanged;
			}
		}

		/// <summary>
		/// Unsubscribes from the appointment's event if Dispose was never called.
		/// </summary>
		~AppointmentViewModel() {
			Dispose();
		}


		public Appointment Appointment { get; private set; }
		public CompanySchedule CompanySchedule { get; private set; }
		public Action CloseAction { get; set; }
		public Action CreatedFromWaitlistAction { get; set; }
		public EmployeeSchedule EmployeeSchedule { get; private set; }
		public bool IsBillCodesSubviewOpen { get { return _isBillCodesSubviewOpen; } set { SetField(ref _isBillCodesSubviewOpen, value); } }
		public bool IsCloseHandled { get; set; }
		public bool IsFullMenuVisible { get { return _isFullMenuVisible; } private set { SetField(ref _isFullMenuVisible, value); } }
		public bool IsMarketingSubviewOpen { get { return _isMarketingSubviewOpen; } set { SetField(ref _isMarketingSubviewOpen, value); } }
		public bool IsReferralsSubviewOpen { get { return _isReferralsSubviewOpen; } set { SetField(ref _isReferralsSubviewOpen, value); } }
		public bool IsReferralsVisible { get { return _isReferralsVisible; } private set { SetField(ref _isReferralsVisible, value); } }
		public bool IsRoomVisible { get { return _isRoomVisible; } private set { SetField(ref _isRoomVisible, value); } }
		public bool IsSidePaneOpen { get { return _isSidePaneOpen; } private set { SetField(ref _isSidePaneOpen, value); } }
		public bool IsYearOutVisible { get { return _isYearOutVisible; } private set { SetField(ref _isYearOutVisible, value); } }
		public bool IsSourcePatientOptions { get; set; }
		public LinkedPatientsViewModel LinkedPatients { get; set; }
		public SchedulePageViewModel MainViewModel { get; private set; }
		public ComboBoxItem PatientOptionSelected { get { return _patientOptionSelected; } set { SetField(ref _patientOptionSelected, value); } }
		public RecurrenceViewModel Recurrence { get; private set; }
		public SidePane? SidePaneOpened { get { return _sidePaneOpened; } set { SetField(ref _sidePaneOpened, value); } }
		/// <summary>
		/// A null title is stored as an empty string.
		/// </summary>
		public string SidePaneTitle { get { return _sidePaneTitle; } private set { SetField(ref _sidePaneTitle, value != null ? value : string.Empty); } }

		/// <summary>
		/// Each read of a command property builds a new RelayCommand. CancelEdit reverts the
		/// appointment's pending edits before the window closes.
		/// </summary>
		public ICommand CancelCommand => new RelayCommand(parameter => {
			if (Appointment != null) {
				Appointment.CancelEdit();
			}

			this.IsCloseHandled = true;
			this.CloseCommand.Execute(null);
		});

		public ICommand CloseCommand => new RelayCommand(parameter => {
			CloseAction?.Invoke();
		});

		public ICommand CreateRecurrenceCommand => new RelayCommand(parameter => {
			// Update Appointment //
			Appointment.Update(CompanySchedule, EmployeeSchedule, null, null);
			Appointment.EndEdit();

			// Update Appointment's Recurences //
			foreach (Schedule schedule in Recurrence.Schedules.Where(s => CompanySchedule.EmployeeSchedules.Any(m => m.Provider.EmpId == s.empid && m.StartTime.Date == s.date.Value.Date))) {
				// Skips the appointment's own schedule, which was already updated above.
				if (schedule.schedid != Appointment.Schedule.schedid) {
					Appointment appt = new Appointment(schedule);
					appt.Update(CompanySchedule, null, null, null, null, false, true);
				}
			}

			// Close Window //
			this.IsCloseHandled = true;
			this.CloseCommand.Execute(null);
		});

		public ICommand CloseSidePaneCommand => new RelayCommand(parameter => {
			this.SidePaneOpened = null;
		});

		public ICommand DeleteCommand => new RelayCommand(parameter => {
			// Update Appointment //
			if (Appointment.DeleteAppointment(Recurrence)) {
				Appointment.Update(CompanySchedule, EmployeeSchedule, null, null, null, true);
				Appointment.EndEdit();
			} else {
				Appointment.CancelEdit();
			}

			this.IsCloseHandled = true;
			this.CloseCommand.Execute(null);
		});

		public ICommand GoToPageCommand => new RelayCommand(parameter => {
			// The parameter is upper-cased, so "billing" and "Billing" both match. A null or
			// unknown parameter does nothing.
			switch (parameter?.ToString()?.ToUpperInvariant()) {

				case "BILLING":
					// The appointment is saved only when the target page loads. SaveCommand can
					// still stop on validation and leave the window open.
					if (NORMETOAdmin.Admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.Invoice, Appointment.AccountId))) {
						this.SaveCommand.Execute(null);
					}
					break;

				case "PATIENT":
					if (NORMETOAdmin.Admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.Demographic, Appointment.AccountId))) {
						Callaren.findPat.addPatientMFU(Appointment.AccountId);
						this.SaveCommand.Execute(null);
					}
					break;

				case "SCHEDULE":
					if (NORMETOAdmin.Admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.Schedule, Appointment.AccountId, 0, Appointment.Schedule.date))) {
						this.SaveCommand.Execute(null);
					}
					break;

				case "RECORDS":
					if (NORMETOAdmin.Admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.PtMr, Appointment.AccountId))) {
						this.SaveCommand.Execute(null);
					}
					break;
			}
		});

		public ICommand OpenSidePaneCommand => new RelayCommand(parameter => {
			// Parameter Logic //
			bool toggle = true;

			// Update Fields //
			if (Enum.TryParse(parameter?.ToString(), out SidePane value)) {
				if (value == SidePane.LinkedPatients) {
					LinkedPatients.RefreshLinkedPatients();
				}

				if (value == SidePane.Log) {
					// Clear and Refresh Entities //
					Log.Clear();

					// Fill //
					IList<LogEntry> logs = Appointment.ScheduleLogs();
					if (logs != null) {
						logs.ApplyTo(Log);
					}
				}

				if (value == SidePane.PatientDemographics) {

					if (Appointment?.Patient != null) {
						// Insurance details load only when the list exists and is empty, so a list
						// that is already filled is not reloaded.
						if (Appointment?.Patient2?.Insurances != null && Appointment.Patient2.Insurances.Count == 0) {
							Appointment.Patient2.LoadInsuranceDetails(Appointment.Patient);
						}
					}

					Appointment?.Patient2?.LoadPrimaryProvider();

				}

				// Example: with Log open, choosing Log sets null, while choosing
				// PatientAppointments replaces Log. The setter's change notification recomputes
				// the title and open flag.
				if (value == SidePaneOpened) {
					if (toggle) {
						this.SidePaneOpened = null;
					}
				} else {
					this.SidePaneOpened = value;
				}
			}
		});

		public ICommand OpenWaitListCommand => new RelayCommand(parameter => {
			// The wait list needs the schedule page, the appointment, its schedule, and both date
			// and time; otherwise the message below is shown.
			if(Scheduler.Settings.SchedPage != null && Appointment != null && Appointment.Schedule != null) {
				if(Appointment.Schedule.date.HasValue && Appointment.Schedule.time.HasValue) {
					// The date's midnight is shifted by the time's hour and minute, so a time of
					// 14:30 gives 14:30 on that date. Seconds are dropped.
					Scheduler.Settings.SchedPage.ShowPatientWaitList(NORMETOAdmin.Admin, Appointment.AccountId, Appointment.Schedule.locid, Appointment.Schedule.date.Value.AddHours(Appointment.Schedule.time.Value.Hour).AddMinutes(Appointment.Schedule.time.Value.Minute));
					return;
				}
			}

			MessageBox.Show("Both Date and Time must be selected");
		});

		public ICommand SaveCommand => new RelayCommand(parameter => {
			// Checks run in order: the type's referral requirement, then the setting that requires
			// a type. IsCloseHandled is set only once both pass.
			if (Appointment.Type != null && Appointment.Type.RequireReferral && Appointment.ReferralItem == null) {
				MessageBox.Show("The selected Appointment Type requires a Referral");
				return;
			} else if (Appointment.Type == null && Scheduler.Settings.IsApptTypeRequired) {
				MessageBox.Show("An Appointment Type is required");
				return;
			}

			IsCloseHandled = true;

			// Update Appointment //
			if (Appointment.Update(CompanySchedule, EmployeeSchedule, null, Recurrence)) {
				Appointment.EndEdit();
				CreatedFromWaitlistAction?.Invoke();
				this.CloseCommand.Execute(null);
			} else {
				Appointment.CancelEdit();
			}
		});
		
		public ICommand ShowAddressOnMapCommand => new RelayCommand(parameter => {
			Process.Start("https://www.google.com/maps/place/"+ HttpUtility.UrlEncode(Appointment.Patient2.Address.Line1 + " " + Appointment.Patient2.Address.Line2) + "/");
		});


		public void Dispose() {
			if (Appointment != null) {
				Appointment.PropertyChanged -= Appointment_PropertyChanged;
			}
		}

		/// <summary>
		/// When change processing is disabled, nothing is raised and no recalculation happens.
		/// </summary>
		protected override void OnPropertyChanged(string propertyName) {
			if (IsChangeProcessingEnabled) {
				base.OnPropertyChanged(propertyName);
			} else {
				return;
			}

			if (propertyName == nameof(SidePaneOpened)) {
				CalcDependentProperties();
			}
		}

		protected override void CalcDependentProperties() {
			// The full menu needs a patient on the appointment.
			IsFullMenuVisible = Appointment?.Patient != null;

			// The room selector is shown only when rooms exist and the status is a
			// ScheduleApptStatus of type SignedIn.
			if (Rooms == null || Rooms.Count == 0 || Appointment?.Status == null) {
				IsRoomVisible = false;
			} else {
				if (Rooms.Count > 0 && Appointment?.Status is ScheduleApptStatus status && status.Type == ScheduleApptStatus.StatusType.SignedIn) {
					IsRoomVisible = true;
				} else {
					IsRoomVisible = false;
				}
			}
			IsReferralsVisible = this.CompanySchedule.Settings.IsReferralAllowed;
			IsSidePaneOpen = SidePaneOpened.HasValue;
			// The year-out option is hidden while a synchronization is running.
			IsYearOutVisible = !EppointmentWindow.EppointmentWindow.isSynchronizing();

			if (SidePaneOpened.HasValue) {
				switch (SidePaneOpened) {
					case SidePane.LinkedPatients:
						SidePaneTitle = "Linked Patients";
						break;
					case SidePane.Log:
						SidePaneTitle = "Log";
						break;
					case SidePane.PatientAppointments:
						SidePaneTitle = "Patient's Appointments";
						break;
					case SidePane.PatientDemographics:
						SidePaneTitle = "Patient Demographics";
						break;
					case SidePane.Recurrence:
						SidePaneTitle = "Create Recurrence";
						break;
				}
			} else {
				SidePaneTitle = string.Empty;
			}
		}

		private void FillAppointmentStatuses() {
			AppointmentStatuses.Clear();

			// The first entry is "None" with a null Tag. Only the signed-in, signed-out, missed
			// and cancelled statuses follow.
			ComboBoxItem itemNone = new ComboBoxItem { Content = "None", Tag = null };
			AppointmentStatuses.Add(itemNone);

			foreach (ScheduleApptStatus status in CompanySchedule.Settings.AppointmentStatuses.Where(s => s.Type == ScheduleApptStatus.StatusType.SignedIn || s.Type == ScheduleApptStatus.StatusType.SignedOut || s.Type == ScheduleApptStatus.StatusType.Missed || s.Type == ScheduleApptStatus.StatusType.Cancelled).ToList()) {
				itemNone = new ComboBoxItem { Content = status.DisplayName, Tag = status };
				AppointmentStatuses.Add(itemNone);
			}
		}

		private void FillAppointmentTypes() {
			AppointmentTypes.Clear();

			List<ScheduleApptType> list = CompanySchedule.Settings.AppointmentTypes.ToList();
			// If the appointment's current type is missing from the active types, it is taken from
			// all types so the current value can still be shown. A null lookup result is skipped
			// below.
			if (list.FirstOrDefault(t => t.TypeID_Sched == Appointment.Schedule.Typec) == null) {
				list.Add(CompanySchedule.Settings.AllAppointmentTypes.FirstOrDefault(t => t.TypeID_Sched == Appointment.Schedule.Typec));
			}

			// The empty type always sits first, ahead of the real types.
			ScheduleApptType apptTypeEmpty = ScheduleApptTypeConverter.EmptyApptType;
			AppointmentTypes.Add(apptTypeEmpty);

			foreach (ScheduleApptType type in list) {
				if (type != null) {
					AppointmentTypes.Add(type);
				}
			}

		}

		private void FillPatientOptions() {
			PatientOptions.Clear();

			ComboBoxItem item;

			// Reasons //
			foreach (var item2 in CompanySchedule.Settings.Reasons) {
				// Reasons are added as text items without a Tag.
				item = new ComboBoxItem { Content = item2?.ToString() };
				PatientOptions.Add(item);
			}

			// Name of Patient assigned to appointment //
			if (Appointment.Patient != null) {
				// The patient's name goes to index 0, tagged with the account id, so
				// SetDefaultSelections picks it.
				item = new ComboBoxItem { Content = Appointment.PatientName, Tag = Appointment.AccountId };
				PatientOptions.Insert(0, item);
			}
		}

		private void FillPatientReferrals() {
			PatientReferrals.Clear();
			// The list is fixed at these two text entries.
			PatientReferrals.Add("None");
			PatientReferrals.Add("Find Patient");
		}

		private void FillRooms(int locId) {
			Rooms.Clear();

			// Rooms for the appointment's location are read from the rooms XML in the scheduler
			// settings.
			foreach (RoomInfo room in normeto.libs.RoomInfo.getRooms(Scheduler.Settings.RoomsXml, locId)) {
				Rooms.Add(room);
			}
		}

		private void SetDefaultSelections() {
			// With a patient, the first option, the patient's name, is selected. Otherwise the
			// option whose text is "None" is selected, ignoring case. If there is no such option,
			// the selection stays null.
			if (Appointment.Patient != null && PatientOptions.Count > 0) {
				PatientOptionSelected = PatientOptions[0];
			} else {
				foreach (ComboBoxItem item in PatientOptions) {
					if (string.Equals(item.Content?.ToString(), "None", StringComparison.OrdinalIgnoreCase)) {
						PatientOptionSelected = item;
						break;
					}
				}
			}
		}

		private void Appointment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			if (!IsChangeProcessingEnabled) {
				return;
			}

			// Status changes decide room visibility, so both status properties trigger a
			// recalculation.
			if (e.PropertyName == nameof(Appointment.Status) || e.PropertyName == nameof(Appointment.Status2)) {
				CalcDependentProperties();
			}
		}
	}
}
