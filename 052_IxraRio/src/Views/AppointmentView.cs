/*
 * Runs the window where a single appointment is created or edited. The constructor opens an edit
 * on the appointment, builds the view model that holds the data, wires the view model's close and
 * waitlist callbacks to this window, and fills the marketing, referral and discharge controls.
 * Control handlers are attached only after the window has loaded, and are detached again in
 * Dispose, with eventsConnected keeping attach and detach paired. While the window is open, the
 * handlers write the user's choices into the view model's Appointment: patient, referral, bill
 * codes, statuses, marketing answers and admit reason code. On close, an edit the view model did
 * not handle is rolled back, the matching employee schedule is refreshed, and a pending
 * linked-patient appointment may open in a new window before this view disposes itself.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;

using IxraRio.ViewModels;

using normeto.libs;

using Callaren;
using normeto.opti.utilities;
using normeto.opti.uts;
using System.Windows.Forms.Integration;

namespace IxraRio.Views
{
    /// <summary> Controls the interactions with the Appointment View, where appointments may be created and edited. </summary>
    public partial class AppointmentView: Window, IDisposable
    {
        /// <summary>
        /// Holds the rows built by SetMarketingState, which GetMarketingState reads back. It stays
        /// null when the company has no marketing fields, and GetMarketingState then returns an
        /// empty string.
        /// </summary>
        private StackPanel marketingStackPanel;

        /// <summary>
        /// Guard for ConnectEvents, so each handler is added once and only handlers that were added
        /// get removed; repeated calls with the same argument do nothing.
        /// </summary>
        private bool eventsConnected;
        
        /// <summary>
        /// Set once in the constructor and used as the window's DataContext.
        /// </summary>
        public AppointmentViewModel ViewModel { get; private set; }

        /// <summary>
        /// Raised through the view model's CreatedFromWaitlistAction with a fresh RoutedEventArgs
        /// that carries no routed event or source.
        /// </summary>
        public event EventHandler<RoutedEventArgs> CreatedFromWaitlist;

        /// <summary>
        /// Passed to the patient finder (findPat.getPat), which raises it with the chosen account
        /// id as a string sender; PatientFoundCallback handles it.
        /// </summary>
        private event EventHandler PatientFound;

        ~AppointmentView()
        {
            // Dispose does its work through the Dispatcher, so the cleanup runs on the window's
            // thread even when a finalizer calls it.
            this.Dispose();
        }

        /// <summary> Initializes a new <c>AppointmentView</c>. </summary>
        /// <param name="companySchedule"> The Company's Schedule. </param>
        /// <param name="employeeSchedule"> The Employee's Schedule. </param>
        /// <param name="appointment"> The <c>Appointment</c> object that will be used in this window. </param>
        public AppointmentView(CompanySchedule companySchedule, EmployeeSchedule employeeSchedule, Appointment appointment)
        {
            // Everything is inside one try so that a single kind of failure from
            // InitializeComponent or later setup can be reported instead of crashing the caller.
            try
            {
                this.InitializeComponent();

                // Control handlers are not attached here but in View_Loaded; Closed drives
                // rollback, refresh and disposal.
                this.Loaded += this.View_Loaded;
                this.Closed += this.View_Closed;

                // Subscribed before any control can open the patient finder, which raises this
                // event.
                this.PatientFound += this.PatientFoundCallback;

                // The edit is opened before the view model exists. View_Closed can later roll it
                // back with CancelEdit, or LinkedPatientsView_CreatedLinked can commit it with
                // EndEdit.
                appointment.BeginEdit();
                
                this.ViewModel = new AppointmentViewModel(companySchedule, employeeSchedule, appointment);
                // Lets the view model close the window without holding a reference to it; closing
                // then runs View_Closed.
                this.ViewModel.CloseAction = () =>
                {
                    this.Close();
                };
                this.ViewModel.CreatedFromWaitlistAction = () =>
                {
                    this.CreatedFromWaitlist?.Invoke(this, new RoutedEventArgs());
                };
                // Set before Initialize so that the markup bindings resolve against the view model
                // while the code-built controls are filled.
                this.DataContext = this.ViewModel;

                // Must follow the view model's creation, because Initialize reads CompanySchedule
                // settings and the Appointment.
                this.Initialize();

                // The first alert call runs only when the schedule has notes; the getInsAlertMsgs
                // call below runs either way.
                if (!string.IsNullOrEmpty(appointment.Schedule.notes))
                {
                    NORMETOAdmin.Admin.getAlertMsg(appointment.AccountId, (int)Alert.AlertPage.schedule);
                }

                NORMETOAdmin.Admin.getInsAlertMsgs(appointment.AccountId, Alert.AlertPage.schedule);
            }
            catch (Exception ex)
            {
                // Only an inner exception whose message names this exact CLSID failure is caught.
                // It is logged and shown to the user as a missing library file, and construction
                // stops at the step that failed.
                if (ex.InnerException != null && ex.InnerException.Message.Contains("CLSID {7AB36653-1796-484B-BDFA-E74F1DB7C1DC} failed"))
                {
                    Logger.Write("Make Appointment Window failed in constructor ->" + ex.Message);                    
                    System.Windows.Forms.MessageBox.Show("Missing Library File MsSpellCheckingFacility.dll");
                }
                else
                {
                    // Any other failure is rethrown with its stack intact.
                    throw;
                }
            }
        }

        public void Dispose()
        {
            // The dispatcher is read once. Invoke is synchronous, so all cleanup has finished when
            // Dispose returns. Dispose can run more than once (from View_Closed and from the
            // finalizer); each step below does nothing on a repeat call.
            var dispatcher = this.Dispatcher;
            if (dispatcher != null)
            {
                dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => {
                    // Handlers are detached first, so that any selection changes caused by the
                    // collection clears below reach no handler that would write to the
                    // appointment.
                    this.ConnectEvents(false);

                    if (this.NotesTextBox?.SpellCheck != null)
                    {
                        this.NotesTextBox.SpellCheck.IsEnabled = false;
                    }
                    // Bindings and DataContext are dropped before the view model is disposed, so
                    // the controls no longer point at it.
                    BindingOperations.ClearAllBindings(this);
                    this.DataContext = null;

                    // The callback is removed and the private event field is nulled, which makes a
                    // second Dispose skip this block.
                    if (this.PatientFound != null)
                    {
                        this.PatientFound -= this.PatientFoundCallback;
                        this.PatientFound = null;
                    }

                    // Each bound list is emptied, if present, before the view model's own Dispose.
                    if (this.ViewModel != null)
                    {
                        if (this.ViewModel.AppointmentTypes != null)
                            this.ViewModel.AppointmentTypes.Clear();
                        if (this.ViewModel.PatientReferrals != null)
                            this.ViewModel.PatientReferrals.Clear();
                        if (this.ViewModel.PatientOptions != null)
                            this.ViewModel.PatientOptions.Clear();
                        if (this.ViewModel.AppointmentStatuses != null)
                            this.ViewModel.AppointmentStatuses.Clear();
                        
                        this.ViewModel.Dispose();
                    }
                }));
            }
        }
        
        /// <summary> Performs initialization of necessary variables and data. </summary>
        private void Initialize()
        {
            // The discharge list comes from a static member of SelectableItem rather than from the
            // view model.
            this.DemoDischargeComboBox.ItemsSource = SelectableItem.dischargeDisposition;

            // The log side pane opens on its own only when the setting is on and the appointment
            // is already saved (schedid is not 0). A new appointment with schedid 0 opens without
            // it.
            if (this.ViewModel.CompanySchedule.Settings.IsLogShownOnOpen
                && this.ViewModel.Appointment.Schedule != null
                && this.ViewModel.Appointment.Schedule.schedid != 0)
            {
                this.ViewModel.OpenSidePaneCommand.Execute(AppointmentViewModel.SidePane.Log);
            }


            // The order matters. FillReferralOptions sets the referral combo's SelectedIndex,
            // which UpdateReferral then reads. Passing false builds the button label without
            // writing ReferralItem back while the window opens.
            this.SetMarketingState();
            this.FillReferralOptions();

            this.ReferralsToggleButton.Content = this.UpdateReferral(false);
        }

        /// <summary>
        /// Passing true attaches the control handlers once and passing false removes them once. The
        /// eventsConnected flag makes mismatched or repeated calls harmless.
        /// </summary>
        private void ConnectEvents(bool connected)
        {
            if (connected && !this.eventsConnected)
            {
                this.AddBillCodeButton.Click += this.AddBillCodeButton_Click;
                this.RemoveBillCodeButton.Click += this.RemoveBillCodeButton_Click;

                this.ReferralTypesComboBox.SelectionChanged += this.ReferralTypesComboBox_SelectionChanged;
                this.ReferralOptionsComboBox.SelectionChanged += this.ReferralOptionsComboBox_SelectionChanged;
                this.MarketingPopup.Closed += this.MarketingPopup_Closed;
                this.AppointmentTypesComboBox.SelectionChanged += this.AppointmentTypesComboBox_SelectionChanged;
                this.PatientOptionsComboBox.SelectionChanged += this.PatientOptionsComboBox_SelectionChanged;
                this.RoomsComboBox.SelectionChanged += this.RoomsComboBox_SelectionChanged;

                // All three status radio buttons share one handler, which tells them apart by
                // sender.
                this.UnconfirmedRadioButton.Click += this.Status2RadioButton_Click;
                this.ConfirmedRadioButton.Click += this.Status2RadioButton_Click;
                this.LeftMessageRadioButton.Click += this.Status2RadioButton_Click;

                this.YearOutCheckBox.Click += this.YearOutCheckBox_Click;

                this.DemoAdmitReasonCodeFinderButton.Click += this.DemoAdmitReasonCodeFinderButton_Click;
                // The code and description finder buttons both open the same code finder.
                this.DemoAdmitReasonDescFinderButton.Click += this.DemoAdmitReasonCodeFinderButton_Click;

                this.LinkedPatientsView.CreatedLinked += this.LinkedPatientsView_CreatedLinked;

                this.eventsConnected = true;
            }
            else if (!connected && this.eventsConnected)
            {
                this.AddBillCodeButton.Click -= this.AddBillCodeButton_Click;
                this.RemoveBillCodeButton.Click -= this.RemoveBillCodeButton_Click;

                this.ReferralTypesComboBox.SelectionChanged -= this.ReferralTypesComboBox_SelectionChanged;
                this.ReferralOptionsComboBox.SelectionChanged -= this.ReferralOptionsComboBox_SelectionChanged;
                this.MarketingPopup.Closed -= this.MarketingPopup_Closed;
                this.AppointmentTypesComboBox.SelectionChanged -= this.AppointmentTypesComboBox_SelectionChanged;
                this.PatientOptionsComboBox.SelectionChanged -= this.PatientOptionsComboBox_SelectionChanged;
                this.RoomsComboBox.SelectionChanged -= this.RoomsComboBox_SelectionChanged;

                this.UnconfirmedRadioButton.Click -= this.Status2RadioButton_Click;
                this.ConfirmedRadioButton.Click -= this.Status2RadioButton_Click;
                this.LeftMessageRadioButton.Click -= this.Status2RadioButton_Click;

                this.YearOutCheckBox.Click -= this.YearOutCheckBox_Click;

                this.DemoAdmitReasonCodeFinderButton.Click -= this.DemoAdmitReasonCodeFinderButton_Click;
                this.DemoAdmitReasonDescFinderButton.Click -= this.DemoAdmitReasonCodeFinderButton_Click;

                this.LinkedPatientsView.CreatedLinked -= this.LinkedPatientsView_CreatedLinked;

                this.eventsConnected = false;
            }
        }

        /// <summary>
        /// Builds one horizontal row per configured marketing field. Each input control is named
        /// "m" plus the field id, which GetMarketingState parses back; for example, id 7 gives the
        /// name "m7". The starting values are read from the appointment's stored marketing string
        /// through SchedMarketing helpers.
        /// </summary>
        private void SetMarketingState()
        {
            if (ViewModel.CompanySchedule.Settings.Marketing == null || ViewModel.CompanySchedule.Settings.Marketing.Length == 0)
                return;
            this.marketingStackPanel = new StackPanel();
            this.marketingStackPanel.Orientation = Orientation.Vertical;
            foreach (SchedMarketing marketing in this.ViewModel.CompanySchedule.Settings.Marketing)
            {
                StackPanel row = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0.0, 0.0, 0.0, 10.0) };
                switch (marketing.type)
                {
                    case SchedMarketing.MarketType.CheckBox:
                        // The checkbox starts checked when SchedMarketing.getChecked finds the
                        // field set in the stored marketing string.
                        CheckBox checkBox = new CheckBox() { Content = marketing.name, Name = "m" + marketing.id.ToString(), IsChecked = new bool?(SchedMarketing.getChecked(marketing, this.ViewModel.Appointment.Schedule.marketing)) };
                        row.Children.Add(checkBox);
                        break;
                    case SchedMarketing.MarketType.TextBox:
                    // TextBox and Combobox share the optional label step. A combobox leaves the
                    // case through the break inside the if; otherwise a text box is added.
                    case SchedMarketing.MarketType.Combobox:
                        if (!string.IsNullOrEmpty(marketing.name))
                        {
                            Label label = new Label() { Content = marketing.name + ":" };
                            row.Children.Add(label);
                        }
                        if (marketing.type == SchedMarketing.MarketType.Combobox)
                        {
                            // The items are added after SelectedIndex is set from the stored
                            // value.
                            ComboBox comboBox = new ComboBox() { Name = "m" + marketing.id.ToString(), SelectedIndex = SchedMarketing.getComboIndex(marketing, this.ViewModel.Appointment.Schedule.marketing), MinWidth = 100.0 };
                            foreach (object obj in marketing.items)
                                comboBox.Items.Add(obj);
                            row.Children.Add(comboBox);
                            break;
                        }
                        TextBox textBox = new TextBox() { Text = SchedMarketing.getMarketValue(marketing.id, this.ViewModel.Appointment.Schedule.marketing), Name = "m" + marketing.id.ToString(), MinWidth = 100.0 };
                        row.Children.Add(textBox);
                        break;
                }
                // Each field adds a row, even one whose type no case matches; such a row stays
                // empty.
                this.marketingStackPanel.Children.Add(row);
            }
            // This method runs only from Initialize, so the panel is added to MarketingGrid once
            // per window.
            this.MarketingGrid.Children.Add(this.marketingStackPanel);
        }

        /// <summary>
        /// Walks every row and reads each control whose name starts with "m", taking the id from
        /// the rest of the name ("m7" gives 7). Labels get no name, so they are skipped. A checkbox
        /// gives "1" when checked and "" when unchecked or null; a text box or combo box gives its
        /// Text. SchedMarketing.addValue gathers the pairs into one string.
        /// </summary>
        private string GetMarketingState()
        {
            string marketString = "";
            if (this.marketingStackPanel != null)
            {
                if (this.marketingStackPanel.Children != null)
                {
                    foreach (object child in this.marketingStackPanel.Children)
                    {
                        // The cast relies on every child of marketingStackPanel being a StackPanel
                        // row, as SetMarketingState builds it.
                        foreach (object children in ((StackPanel)child).Children)
                        {
                            if (children is Control)
                            {
                                string tag = ((Control)children).Name;
                                if (tag != null && tag.StartsWith("m"))
                                {
                                    // int.Parse relies on the "m"+id naming from
                                    // SetMarketingState; only controls built there carry such
                                    // names.
                                    int id = int.Parse(tag.Substring(1));
                                    string value = "";
                                    if (children is CheckBox)
                                    {
                                        bool? isChecked = ((CheckBox)children).IsChecked;
                                        value = (isChecked.GetValueOrDefault() ? "1" : "");
                                    }
                                    else if (children is TextBox)
                                        value = ((TextBox)children).Text;
                                    else if (children is ComboBox)
                                        value = ((ComboBox)children).Text;
                                    marketString = SchedMarketing.addValue(marketString, id.ToString(), value);
                                }
                            }
                        }
                    }
                }
            }
            return marketString;
        }

        /// <summary>
        /// Chooses the option source from the appointment's referral type. None disables the combo.
        /// Patient uses the view model's PatientReferrals, Professional and Other look up
        /// ReferralItem in the settings lists, and only Other allows free text. When no match is
        /// found, selectedIndex stays -1 and the selection is cleared.
        /// </summary>
        private void FillReferralOptions()
        {
            int selectedIndex = -1;
            ReferralType referralType = (ReferralType)this.ViewModel.Appointment.ReferralIndex;
            if (referralType == ReferralType.None)
            {
                this.ReferralOptionsComboBox.IsEnabled = false;
            }
            else
            {
                // Editing is switched off on every call, so only the Other branch leaves the combo
                // editable.
                this.ReferralOptionsComboBox.IsEditable = false;
                this.ReferralOptionsComboBox.IsEnabled = true;
                if (referralType == ReferralType.Patient)
                {
                    this.ReferralOptionsComboBox.ItemsSource = this.ViewModel.PatientReferrals;
                    // The account id is the stored referral text after its first two characters.
                    // If that remainder doesn't parse, acctid stays 0 and no patient is looked up.
                    if (this.ViewModel.Appointment.Schedule.referral.Length > 2)
                    {
                        int acctid = 0;
                        int.TryParse(this.ViewModel.Appointment.Schedule.referral.Substring(2), out acctid);
                        ComboBoxItem newReferral;
                        // Entries that are not ComboBoxItems are skipped; a match compares the
                        // account id of the Patient held in Tag.
                        selectedIndex = this.ViewModel.PatientReferrals.ToList().FindIndex(o => o is ComboBoxItem && ((Patient)((ComboBoxItem)o).Tag).acctid == acctid);
                        // A referring patient missing from the list is loaded and inserted at
                        // index 1, so the entry at index 0 stays in place. The test acctid > 1
                        // excludes the ids 0 and 1.
                        if (selectedIndex == -1 && acctid > 1)
                        {
                            Patient addPat = NORMETOAdmin.Admin.getPatient(acctid, out AuditLog_RecordAction.AddWrapper auditTrail);
                            newReferral = new ComboBoxItem()
                            {
                                Content = addPat.getName(out auditTrail),
                                Tag = addPat
                            };
                            this.ViewModel.PatientReferrals.Insert(1, newReferral);
                            selectedIndex = 1;
                        }
                    }
                }
                else if (referralType == ReferralType.Professional)
                {
                    this.ReferralOptionsComboBox.ItemsSource = this.ViewModel.CompanySchedule.Settings.ProfessionalReferrals;
                    // The lookup relies on Equals between the stored ReferralItem and each
                    // settings entry.
                    selectedIndex = this.ViewModel.CompanySchedule.Settings.ProfessionalReferrals.FindIndex(o => o.Equals(this.ViewModel.Appointment.ReferralItem));
                }
                else if (referralType == ReferralType.Other)
                {
                    this.ReferralOptionsComboBox.ItemsSource = this.ViewModel.CompanySchedule.Settings.SourceReferrals;
                    selectedIndex = this.ViewModel.CompanySchedule.Settings.SourceReferrals.FindIndex(o => o.Equals(this.ViewModel.Appointment.ReferralItem));
                    this.ReferralOptionsComboBox.IsEditable = true;
                }
            }
            this.ReferralOptionsComboBox.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Builds the referral toggle's label and, unless told not to, writes ReferralItem. For
        /// Patient it stores the referring patient's acctid and shows the item's content. For
        /// Professional or Other it stores and shows the selected item itself. With nothing
        /// selected, an empty string is stored. The label uses the type's name from ReferralTypes,
        /// indexed by the referral type.
        /// </summary>
        private string UpdateReferral(bool updateAppointment = true)
        {
            ReferralType referralType = (ReferralType) this.ViewModel.Appointment.ReferralIndex;
            
            ComboBox comboBox = this.ReferralOptionsComboBox;
            object updateVal = "";
            object displayVal = "";

            var noReferral = "Referrals";
            Func<string> GetSelectedReferralString = () =>
            {
                return "Referral: " + this.ViewModel.CompanySchedule.Settings.ReferralTypes[(int)referralType] + " - " + displayVal ?? "";
            };

            if (referralType == ReferralType.Patient)
            {
                ComboBoxItem comboBoxItem = comboBox.SelectedItem as ComboBoxItem;
                if (comboBoxItem != null)
                {
                    Patient referringPatient = (Patient)comboBoxItem.Tag;
                    displayVal = comboBoxItem.Content;
                    updateVal = referringPatient.acctid;
                }
            }
            else if (referralType == ReferralType.Professional || referralType == ReferralType.Other)
            {
                displayVal = updateVal = comboBox.SelectedItem;
            }

            if (updateAppointment)
            {
                this.ViewModel.Appointment.ReferralItem = updateVal;
            }

            switch (referralType)
            {
                case ReferralType.None:
                    return noReferral;

                case ReferralType.Patient:
                    // For Patient the entry at index 0 never produces a referral label, while for
                    // Professional and Other index 0 is a real choice.
                    if (comboBox.SelectedIndex > 0 && comboBox.SelectedItem != null)
                    {
                        return GetSelectedReferralString();
                    }
                    return noReferral;

                case ReferralType.Professional:
                case ReferralType.Other:
                    if (comboBox.SelectedIndex >= 0 && comboBox.SelectedItem != null)
                    {
                        return GetSelectedReferralString();
                    }
                    return noReferral;

                default:
                    return noReferral;
            }
        }
        

        #region Event Handling
        /// <summary>
        /// Handlers are attached at Background priority, which runs after loading, layout and data
        /// binding. Selection changes made while the window is built therefore reach no handler.
        /// </summary>
        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.InvokeAsync(() =>
            {
                this.ConnectEvents(true);
            }, DispatcherPriority.Background);
        }

        /// <summary> The Event Handler that is called when the Closed Event is triggered on the Appointment View. </summary>
        /// <param name="sender"> The object that triggered the Event. </param> 
        /// <param name="e"> The Event Arguments. </param>
        private void View_Closed(object sender, EventArgs e)
        {
            // When the view model has not handled the close, the edit opened in the constructor is
            // rolled back.
            if (!this.ViewModel.IsCloseHandled && this.ViewModel.Appointment != null)
            {
                this.ViewModel.Appointment.CancelEdit();
            }

            if (this.ViewModel.Appointment != null)
            {
                // The employee schedule with the same empid and day is refreshed so that it
                // reflects the edit. This assumes Schedule.date has a value.
                EmployeeSchedule refreshItem = this.ViewModel.CompanySchedule.EmployeeSchedules.FirstOrDefault(s => s.Provider.Employee.empid == this.ViewModel.Appointment.Schedule.empid && s.StartTime.Date == this.ViewModel.Appointment.Schedule.date.Value.Date);
                if (refreshItem != null)
                {
                    refreshItem.Refresh();
                }

                // NewAppointment is read and then cleared, so it opens once; empId is captured
                // before Dispose runs.
                if (this.ViewModel.LinkedPatients != null && this.ViewModel.LinkedPatients.NewAppointment != null)
                {
                    Appointment newApt = this.ViewModel.LinkedPatients.NewAppointment;
                    var empId = this.ViewModel.Appointment.Schedule.empid;
                    this.ViewModel.LinkedPatients.NewAppointment = null;
                    // After a 50 ms delay on a pool thread, the work returns to the application
                    // dispatcher, so the new window is built on the UI thread after this close has
                    // finished. It uses the main view model's company schedule rather than this
                    // view model, which is being disposed.
                    System.Threading.Tasks.Task.Run(async () =>
                    {
                        await System.Threading.Tasks.Task.Delay(50);
                        Application.Current.Dispatcher.InvokeAsync(() =>
                        {
                            AppointmentView newApar = new AppointmentView(
                                    Scheduler.MainViewModel.CompanySchedule,
                                    Scheduler.MainViewModel.CompanySchedule.EmployeeSchedules.FirstOrDefault(emp => emp.Provider.EmpId == empId),
                                    newApt);
                            // Lets keyboard input reach this WPF window when it runs modeless
                            // inside a Windows Forms host.
                            ElementHost.EnableModelessKeyboardInterop(newApar);
                            newApar.Show();
                        });
                    });
                }
            }

            // Called last, because the steps above still read the view model.
            this.Dispose();
        }

        /// <summary> The Event Handler that is called when a patient has been chosen in the patient finder. </summary>
        /// <param name="sender"> The account id of the chosen patient. </param>
        /// <param name="e"> The Event Arguments. </param>
        private void PatientFoundCallback(object sender, EventArgs e)
        {
            // The sender is the account id as a string; text that doesn't parse gives acctid 0.
            // IsSourcePatientOptions tells which combo opened the finder: true means the patient
            // options combo, false means the referral options combo.
            try
            {
                if (sender != null && !string.IsNullOrEmpty((string)sender))
                {
                    int acctid = 0;
                    int outputAcctId;
                    if (int.TryParse((string)sender, out outputAcctId))
                    {
                        acctid = outputAcctId;
                    }

                    if (this.ViewModel.IsSourcePatientOptions)
                    {
                        // Confirmation is asked only when a saved appointment (schedid > 0)
                        // already has a real patient (account id > 1) that differs from the one
                        // found. Choosing the second button, Cancel, returns early, and the reset
                        // at the end is skipped.
                        if (this.ViewModel.Appointment.AccountId > 1
                            && this.ViewModel.Appointment.AccountId != acctid
                            && this.ViewModel.Appointment.Schedule.schedid > 0)
                        {
                            if (normeto.opti.utilities.CustomMessageBox.ShowBox("Change the Patient on this Appointment?", "Are you sure you want to change the Patient on this Appointment?", new string[] { "Change Patient", "Cancel" }, 2) == 2)
                                return;
                        }

                        this.ViewModel.Appointment.SetPatient(acctid);


                        // An entry at index 0 other than "Find Patient" is a patient inserted
                        // earlier and is replaced, so at most one such entry sits at the top.
                        if (this.ViewModel.PatientOptions.Count > 0)
                        {
                            var comboBoxItem = this.ViewModel.PatientOptions[0];
                            if (comboBoxItem != null && comboBoxItem.Content?.ToString() != "Find Patient")
                            {
                                this.ViewModel.PatientOptions.RemoveAt(0);
                            }
                        }

                        ComboBoxItem comboBoxItemInsertion = new ComboBoxItem
                        {
                            Content = this.ViewModel.Appointment.PatientName,
                            Tag = this.ViewModel.Appointment.AccountId
                        };
                        this.ViewModel.PatientOptions.Insert(0, comboBoxItemInsertion);
                        // Selecting index 0 fires PatientOptionsComboBox_SelectionChanged. Its
                        // default case reads the int Tag and calls SetPatient with that account
                        // id.
                        this.PatientOptionsComboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        // In the referral case the patient is inserted at index 1 and selected,
                        // which fires ReferralOptionsComboBox_SelectionChanged; UpdateReferral
                        // then stores the patient's acctid.
                        Patient newPatient = NORMETOAdmin.Admin.getPatient(acctid, out AuditLog_RecordAction.AddWrapper auditTrail);
                        ComboBoxItem newReferral = new ComboBoxItem()
                        {
                            Content = newPatient.getName(out auditTrail),
                            Tag = newPatient,
                        };
                        this.ViewModel.PatientReferrals.Insert(1, newReferral);
                        this.ReferralOptionsComboBox.SelectedIndex = 1;
                    }
                }

                this.ViewModel.IsSourcePatientOptions = false;
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed lookup leaves the window open.
                Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// Opens a modeless, topmost bill code search and closes the bill codes popup. Each search
        /// window adds at most one code, because the selection handler unsubscribes itself.
        /// </summary>
        private void AddBillCodeButton_Click(object sender, RoutedEventArgs e)
        {
            BillCodeSearchView search = new BillCodeSearchView() { Topmost = true };
            search.BillCodeSelected += BillCodeSearchView_BillCodeSelected;
            search.BringIntoView();
            search.Show();
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(search);
            this.BillCodesPopup.IsOpen = false;
        }

        private void BillCodeSearchView_BillCodeSelected(object sender, Billing billingCode)
        {
            var sendWindow = sender as BillCodeSearchView;
            if (sendWindow != null)
            {
                sendWindow.BillCodeSelected -= BillCodeSearchView_BillCodeSelected;
            }

            // The code is added first, so that the duration recalculation includes it.
            this.ViewModel.Appointment.BillCodes.Add(billingCode);
            this.ViewModel.Appointment.RecalculateDurationFromBillingCodes();
        }

        private void RemoveBillCodeButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no row selected, SelectedIndex is -1 and RemoveAt throws. Any exception is
                // caught, turned into the message, and the duration recalculation is skipped.
                this.ViewModel.Appointment.BillCodes.RemoveAt(this.BillCodesDataGrid.SelectedIndex);
            }
            catch (Exception)
            {
                MessageBox.Show("No Billing code was selected.  First select the billing code, then click this button.", "Nothing to Remove");
                return;
            }
            this.ViewModel.Appointment.RecalculateDurationFromBillingCodes();
        }

        private void ReferralTypesComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change of referral type reloads the option source and its selection.
            this.FillReferralOptions();
        }

        private void ReferralOptionsComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox sendingCombo = sender as ComboBox;
            if (sendingCombo != null)
            {
                // The "Find Patient" entry opens the finder with IsSourcePatientOptions false, so
                // the found patient becomes a referral rather than the appointment's patient.
                // Returning here keeps the placeholder from being written as ReferralItem.
                if (sendingCombo.SelectedValue?.ToString() == "Find Patient")
                {
                    this.ViewModel.IsSourcePatientOptions = false;
                    findPat.getPat(this.PatientFound, true);
                    return;
                }
            }

            // The default argument of true makes UpdateReferral write ReferralItem as well as
            // return the label.
            this.ReferralsToggleButton.Content = this.UpdateReferral();
        }

        private void MarketingPopup_Closed(object sender, EventArgs e)
        {
            // The marketing answers are written back to the schedule each time the popup closes.
            string strNewMarket = this.GetMarketingState();
            this.ViewModel.Appointment.Schedule.marketing = strNewMarket;
        }

        private void AppointmentTypesComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The duration is recalculated only after load, while DataContext is still set
            // (Dispose clears it), and when the appointment allows change processing.
            if (this.IsLoaded && this.DataContext != null && this.ViewModel.Appointment.IsChangeProcessingEnabled)
            {
                this.ViewModel.Appointment.RecalculateDurationFromAppointmentType();
            }
        }

        /// <summary>
        /// Marks the patient options combo as the source, then acts on the selected item's text,
        /// compared in upper case. NONE clears the patient and replaces Notes with a "No Patient"
        /// line. FIND PATIENT opens the finder. NEW PATIENT hands a hidden finder to addPatient.
        /// Any other item with an int Tag sets that account as the patient. Changes to the
        /// appointment wait until the window has loaded.
        /// </summary>
        private void PatientOptionsComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox selectedCombo = (ComboBox)sender;
            var seletedItemValue = (selectedCombo.SelectedItem as ComboBoxItem)?.Content?.ToString() ?? string.Empty;

            this.ViewModel.IsSourcePatientOptions = true;

            if (selectedCombo.Items != null && selectedCombo.Items.Count > 0)
            {
                switch (seletedItemValue.ToUpperInvariant())
                {
                    case "NONE":
                        if (this.IsLoaded)
                        {
                            this.ViewModel.Appointment.SetPatient(0);
                            this.ViewModel.Appointment.Notes = "No Patient" + Environment.NewLine;
                        }
                        break;
                    case "FIND PATIENT":
                        findPat.getPat(this.PatientFound, true);
                        break;
                    case "NEW PATIENT":
                        // The finder is created with false and hidden, then handed to addPatient;
                        // its result still comes back through PatientFound.
                        findPat findPatVar = findPat.getPat(this.PatientFound, false);
                        findPatVar.Visible = false;
                        new addPatient(findPatVar);
                        break;
                    default:
                        var comboBoxItem = selectedCombo.SelectedItem as ComboBoxItem;
                        if (comboBoxItem != null)
                        {
                            if (comboBoxItem.Tag is int acctid)
                            {
                                if (this.IsLoaded)
                                {
                                    this.ViewModel.Appointment.SetPatient(acctid);
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Colours the combo from the selected room's back and fore values, passed to
        /// BrushConverter as text; only values above 0 are applied. A selection that is not a
        /// RoomInfo resets the foreground to black and leaves the background as it was.
        /// </summary>
        private void RoomsComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.RoomsComboBox.SelectedItem is RoomInfo selectedRoom)
            {
                if (selectedRoom.back.HasValue && selectedRoom.back.Value > 0)
                {
                    this.RoomsComboBox.Background = (Brush)new BrushConverter().ConvertFromString(selectedRoom.back.Value.ToString());
                }

                if (selectedRoom.fore.HasValue && selectedRoom.fore.Value > 0)
                {
                    this.RoomsComboBox.Foreground = (Brush)new BrushConverter().ConvertFromString(selectedRoom.fore.Value.ToString());
                }
            }
            else
            {
                this.RoomsComboBox.Foreground = Brushes.Black;
            }
        }

        /// <summary>
        /// The three buttons are kept mutually exclusive by hand. Status2 is set to the first
        /// configured status of the matching type, or null when none is configured. A click that
        /// leaves the button unchecked changes nothing.
        /// </summary>
        private void Status2RadioButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is RadioButton sendingRadioButton)
            {
                if (sendingRadioButton.IsChecked == true)
                {
                    if (sendingRadioButton == this.ConfirmedRadioButton)
                    {
                        this.ViewModel.Appointment.Status2 = this.ViewModel.CompanySchedule.Settings.AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.Confirmed);
                        this.LeftMessageRadioButton.IsChecked = false;
                        this.UnconfirmedRadioButton.IsChecked = false; 
                    }
                    else if (sendingRadioButton == this.LeftMessageRadioButton)
                    {
                        this.ViewModel.Appointment.Status2 = this.ViewModel.CompanySchedule.Settings.AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.LeftMessage);
                        this.ConfirmedRadioButton.IsChecked = false;
                        this.UnconfirmedRadioButton.IsChecked = false; 
                    }
                    else if (sendingRadioButton == this.UnconfirmedRadioButton)
                    {
                        this.ConfirmedRadioButton.IsChecked = false;
                        this.LeftMessageRadioButton.IsChecked = false;
                        this.ViewModel.Appointment.Status2 = this.ViewModel.CompanySchedule.Settings.AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.Unconfirmed);
                    }
                }
            }
        }

        private void YearOutCheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox sendingCheckBox = sender as CheckBox;
            // This relies on the sender being a CheckBox. A null check state counts as unchecked
            // and clears YearOut.
            if (sendingCheckBox.IsChecked == true)
            {
                this.ViewModel.Appointment.YearOut = ViewModel.CompanySchedule.Settings.AppointmentStatuses.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.YearOut);
            }
            else
            {
                this.ViewModel.Appointment.YearOut = null;
            }
        }

        private void LinkedPatientsView_CreatedLinked(object sender, EventArgs e)
        {
            // Saves and commits only when the linked-patients view asks for it. The window closes
            // in every case.
            if (this.ViewModel?.LinkedPatients != null && this.ViewModel.LinkedPatients.SaveAppointment)
            {
                this.ViewModel.Appointment.Update(this.ViewModel.CompanySchedule, this.ViewModel.EmployeeSchedule);

                this.ViewModel.Appointment.EndEdit();
            }

            this.Close();
        }

        private void DemoAdmitReasonCodeFinderButton_Click(object sender, RoutedEventArgs e)
        {
            // The code finder is limited to the ICD10CM code system.
            List<UmlsCodeFinder.CodeSystems> codeSystems = new List<UmlsCodeFinder.CodeSystems>();
            codeSystems.Add(UmlsCodeFinder.CodeSystems.ICD10CM);
            CodeFinderPage finderPage = new CodeFinderPage(SetAdmitReasonCode_Target, codeSystems);
            // This window gives up Topmost while the modal finder is open, then is set back to
            // true whatever it was before.
            this.Topmost = false;
            finderPage.ShowDialog();
            this.Topmost = true;
        }

        /// <summary>
        /// Stores the chosen code object on the schedule and copies its code, description, class
        /// and system into the four text boxes. Errors are logged and not rethrown.
        /// </summary>
        private void SetAdmitReasonCode_Target(object sender, CodeSetEventArgs e)
        {
            try
            {
                this.ViewModel.Appointment.Schedule.admitReasonCode = e.wrapper.code;
                this.DemoAdmitReasonCodeTextBox.Text = e.wrapper.code.CodeStr;
                this.DemoAdmitReasonDescTextBox.Text = e.wrapper.code.Description;
                this.DemoAdmitReasonClassTextBox.Text = e.wrapper.code.codeClass;
                this.DemoAdmitReasonSystemTextBox.Text = e.wrapper.code.CodeSystem;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        #endregion
    }
}
