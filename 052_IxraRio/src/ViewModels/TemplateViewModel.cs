/*
 * Backs an editing view for one schedule template, with commands that save, cancel, delete or
 * expand it into recurring templates, and a side pane that shows either its log or recurrence
 * options. Save, delete, cancel and create-recurrence each finish by setting IsCloseHandled and
 * running CloseCommand, which invokes whatever CloseAction the view has assigned. The save and
 * recurrence paths call Template.Update before Template.EndEdit, while cancel and a declined
 * delete call Template.CancelEdit instead. Changing SidePaneOpened drives IsSidePaneOpen and
 * SidePaneTitle through CalcDependentProperties.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using normeto.libs;
using IxraRio.Converters;
using NORMETO_WPF_UI.ViewModels;
using NORMETO_WPF_UI.Method_Classes;

namespace IxraRio.ViewModels
{
    /// <summary>
    /// View a Template
    /// </summary>
    public class TemplateViewModel : ViewModelBase
    {
        /// <summary>
        /// Template and CompanySchedule are assigned before FillAppointmentTypes because it reads
        /// both. The recurrence view model's CreateRecurrenceAction is wired to
        /// CreateRecurrenceCommand, so the recurrence pane runs the same save-and-generate path.
        /// </summary>
        public TemplateViewModel(CompanySchedule companySchedule, EmployeeSchedule employeeSchedule, Template template)
        {
            this.MainViewModel = Scheduler.MainViewModel;
            this.Template = template;
            this.CompanySchedule = companySchedule;
            this.EmployeeSchedule = employeeSchedule;
            this.Recurrence = new RecurrenceViewModel(template);
            this.Recurrence.CreateRecurrenceAction = new Action(() => CreateRecurrenceCommand.Execute(null));
            this.FillAppointmentTypes();
        }

        /// <summary>
        /// Set by the view; while it is null, CloseCommand does nothing.
        /// </summary>
        public Action CloseAction { get; set; }

        public ObservableCollection<ScheduleApptType> AppointmentTypes { get; } = new ObservableCollection<ScheduleApptType>();
        
        public CompanySchedule CompanySchedule { get; private set; }
        public EmployeeSchedule EmployeeSchedule { get; private set; }
        /// <summary>
        /// Set to true by each command that closes the view itself, before it runs CloseCommand.
        /// </summary>
        public bool IsCloseHandled { get; set; }
        
        public ICommand CancelCommand
        {
            get
            {
                // Each read of a command property builds a new RelayCommand around the same logic.
                return new RelayCommand(parameter =>
                {
                    // Pending edits are discarded only when a template is present; the view closes
                    // either way.
                    if (this.Template != null) this.Template.CancelEdit();
                    this.IsCloseHandled = true;
                    this.CloseCommand.Execute(null);
                });
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return new RelayCommand(parameter => this.CloseAction?.Invoke());
            }
        }

        #region CreateRecurrenceCommand

        /// <summary>
        /// Create Recurrence
        /// </summary>
        public ICommand CreateRecurrenceCommand
        {
            get
            {
                return new RelayCommand(parameter =>
                {
                    // The edited template is saved and committed before any copies are made from
                    // it.
                    Template.Update(this.CompanySchedule, this.EmployeeSchedule, null, false, false);
                    Template.EndEdit();

                    // Only generated schedules whose employee id and calendar date match an
                    // existing employee schedule of the company schedule get a template; the rest
                    // are skipped.
                    foreach (var item in this.Recurrence.Schedules.Where(s => this.CompanySchedule.EmployeeSchedules.Any(m => m.Provider.EmpId == s.empid && m.StartTime.Date == s.date.Value.Date)))
                    {
                        // Every copy is labelled with the template's type display name, or with
                        // its notes when it has no type.
                        var appointmentType = "";

                        if (this.Template.Type != null)
                        {
                            appointmentType = this.Template.Type.DisplayName;
                        }
                        else
                        {
                            appointmentType = this.Template.Notes;
                        }

                        // Each copy spans from the item's time to that time plus its duration in
                        // minutes, so 09:00 with a duration of 30 gives 09:00 to 09:30, and it is
                        // updated against the company schedule with no employee schedule.
                        var newTemplate = new Template((DateTime)item.time, ((DateTime)item.time).AddMinutes(item.duration), appointmentType, item, null);
                        newTemplate.Update(this.CompanySchedule, null, null, false, true);
                    }

                    this.IsCloseHandled = true;
                    this.CloseCommand.Execute(null);
                });
            }
        }

        #endregion


        #region CloseSidePaneCommand

        /// <summary>
        /// Close the side pane
        /// </summary>
        public ICommand CloseSidePaneCommand
        {
            get
            {
                return new RelayCommand(parameter =>
                {
                    this.SidePaneOpened = null;
                });
            }
        }

        #endregion


        #region DeleteCommand

        /// <summary>
        /// Delete the Template
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                return new RelayCommand(parameter =>
                {
                    // A true result from DeleteTemplate commits the deletion through Update with
                    // its delete flag set; a false result rolls back pending edits. The view
                    // closes in both cases.
                    if (Template.DeleteTemplate(this.Recurrence))
                    {
                        Template.Update(this.CompanySchedule, this.EmployeeSchedule, null, true, false);
                        Template.EndEdit();
                    }
                    else
                    {
                        Template.CancelEdit();
                    }

                    this.IsCloseHandled = true;
                    this.CloseCommand.Execute(null);
                });
            }
        }

        #endregion

        public bool IsSidePaneOpen
        {
            get { return this._isSidePaneOpen; }
            private set { SetField(ref this._isSidePaneOpen, value); }
        }

        bool _isSidePaneOpen;

        public SchedulePageViewModel MainViewModel { get; private set; }

        /// <summary>
        /// Recurrence Behaviors
        /// </summary>
        public RecurrenceViewModel Recurrence { get; private set; }

        #region OpenSidePaneCommand

        /// <summary>
        /// Open the side pane
        /// </summary>
        public ICommand OpenSidePaneCommand
        {
            get
            {
                return new RelayCommand(parameter =>
                {
                    // Because this is true, choosing the pane that is already open closes it.
                    bool allowNullState = true;

                    SidePane resultValue;
                    // The parameter is matched by enum name; a null or unmatched parameter leaves
                    // the pane unchanged.
                    if (Enum.TryParse(parameter?.ToString(), out resultValue))
                    {
                        if (resultValue == SidePane.Log)
                        {
                            // The log is rebuilt on every Log selection, so it stays empty when
                            // ScheduleLogs returns null.
                            Log.Clear();

                            var entries = Template.ScheduleLogs();

                            if (entries != null)
                            {
                                entries.ApplyTo(Log);
                            }
                        }

                        if (resultValue == this.SidePaneOpened)
                        {
                            if (allowNullState)
                            {
                                this.SidePaneOpened = null;
                            }
                        }
                        else
                        {
                            this.SidePaneOpened = resultValue;
                        }
                    }
                });
            }
        }

        #endregion

        #region SaveCommand

        /// <summary>
        /// Save and Close Template
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                return new RelayCommand(parameter =>
                {
                    Template.Update(this.CompanySchedule, this.EmployeeSchedule, null, false, false);
                    Template.EndEdit();

                    this.IsCloseHandled = true;
                    this.CloseCommand.Execute(null);
                });
            }
        }

        #endregion


        public SidePane? SidePaneOpened
        {
            get { return this._sidePaneOpened; }
            set { SetField(ref this._sidePaneOpened, value); }
        }

        SidePane? _sidePaneOpened;

        public string SidePaneTitle
        {
            get { return this._sidePaneTitle; }
            // A null title is stored as an empty string.
            private set { SetField(ref this._sidePaneTitle, value ?? string.Empty); }
        }

        string _sidePaneTitle = string.Empty;

        public Template Template { get; private set; }

        public ObservableCollection<LogEntry> Log { get; } = new ObservableCollection<LogEntry>();

        protected override void OnPropertyChanged(string propertyName)
        {
            // While change processing is disabled, no notification is raised and dependent
            // properties are not recalculated.
            if (!this.IsChangeProcessingEnabled)
            {
                return;
            }

            base.OnPropertyChanged(propertyName);

            // Only SidePaneOpened changes trigger recalculation of IsSidePaneOpen and
            // SidePaneTitle.
            if (propertyName == nameof(this.SidePaneOpened))
            {
                this.CalcDependentProperties();
            }
        }


        protected override void CalcDependentProperties()
        {
            // A null SidePaneOpened hides the pane and falls through to the empty title.
            this.IsSidePaneOpen = this.SidePaneOpened != null;

            switch (this.SidePaneOpened)
            {
                case SidePane.Log:
                    this.SidePaneTitle = "Log";
                    break;

                case SidePane.Recurrence:
                    this.SidePaneTitle = "Create Recurrence";
                    break;

                default:
                    this.SidePaneTitle = string.Empty;
                    break;
            }
        }


        public enum SidePane
        {
            Log,
            Recurrence
        }

        private void FillAppointmentTypes()
        {
            this.AppointmentTypes.Clear();

            // The settings list is copied so the template's current type can be appended without
            // changing the settings.
            var apptTypes = this.CompanySchedule.Settings.AppointmentTypes.ToList();

            // If the template's current type code is missing from Settings.AppointmentTypes, it is
            // looked up in AllAppointmentTypes so the existing value can still be shown; a failed
            // lookup appends null, which the loop below skips.
            var apptType = apptTypes.FirstOrDefault(t => t.TypeID_Sched == this.Template.Schedule.Typec);
            if (apptType == null)
            {
                apptTypes.Add(this.CompanySchedule.Settings.AllAppointmentTypes.FirstOrDefault(t => t.TypeID_Sched == this.Template.Schedule.Typec));
            }

            // The empty type always comes first, ahead of the settings types.
            this.AppointmentTypes.Add(ScheduleApptTypeConverter.EmptyApptType);
            foreach (var appointmentType in apptTypes)
            {
                if (appointmentType == null) continue;
                this.AppointmentTypes.Add(appointmentType);
            }
        }
    }
}
