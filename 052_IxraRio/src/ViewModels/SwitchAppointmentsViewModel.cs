/*
 * Drives a dialog about appointments held by an employee who is not scheduled. It can move all of
 * those appointments to another employee, or show that employee's weekly calendar. Message is
 * rebuilt whenever Appointments or Employee changes. Both actions finish through CloseAction,
 * which the owner supplies.
 */
using normeto.libs;
using NORMETO_WPF_UI;
using NORMETO_WPF_UI.Method_Classes;
using NORMETO_WPF_UI.ViewModels;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace IxraRio.ViewModels
{
    public class SwitchAppointmentsViewModel : ViewModelBase
    {
        private IList<Schedule> _appointments;
        private CompanySchedule _companySchedule;
        private Employee _employee;
        private string _message;
        private Employee _otherEmployeeSelected;
        public ObservableCollection<Employee> OtherEmployees { get; } = new ObservableCollection<Employee>();
        public SwitchAppointmentsViewModel()
        {
            // Runs before any property is set; the null-conditional operators then leave the count
            // and name blank in Message.
            CalcDependentProperties();
        }
        public IList<Schedule> Appointments
        {
            get => _appointments;
            set => SetField(ref _appointments, value, nameof(Appointments));
        }
        /// <summary>
        /// Set by whoever opens the dialog; CloseCommand calls it only if it is not null.
        /// </summary>
        public Action CloseAction { get; set; }
        public CompanySchedule CompanySchedule
        {
            get => _companySchedule;
            set => SetField(ref _companySchedule, value, nameof(CompanySchedule));
        }
        public string Message
        {
            get => _message;
            private set => SetField(ref _message, value, nameof(Message));
        }
        public Employee Employee
        {
            get => _employee;
            set => SetField(ref _employee, value, nameof(Employee));
        }
        public Employee OtherEmployeeSelected
        {
            get => _otherEmployeeSelected;
            set => SetField(ref _otherEmployeeSelected, value, nameof(OtherEmployeeSelected));
        }

        public ICommand CloseCommand => new RelayCommand(parameter =>
        {
            CloseAction?.Invoke();
        });
        public ICommand ShowWeeklyViewCommand => new RelayCommand(parameter =>
        {
            Scheduler.MainViewModel.SelectedCalendarView = SchedulePageViewModel.CalendarViewType.Weekly;
            // Providers are matched by empid. If none matches, Employee itself is added and then
            // found again, so emp is never null below.
            Employee emp = CompanySchedule.Settings.Providers.FirstOrDefault((Employee _emp) => _emp.empid == Employee.empid);
            //this doctor isn't in the schedulable docs, so add them in as a visible doc
            if (emp == null)
            {
                CompanySchedule.Settings.Providers.Add(Employee);
                emp = CompanySchedule.Settings.Providers.FirstOrDefault((Employee _emp) => _emp.empid == Employee.empid);

                // An employee with both names null is treated as deleted, and its first name is
                // set so the added provider still shows a label.
                if (Employee.first != null || Employee.last != null)
                {
                    if (!Employee.active)
                    {
                        Logger.MessageBoxShow("This doctor is currently inactive.\r\n (To change go to Admin-Employees, Double-Click the employee's name, and click Set Active)");
                    }
                    else
                    {
                        Logger.MessageBoxShow("This doctor is no longer scheduled to receive appointments.\r\n (To change go to Admin->Employees, Double-Click the employee's name, and check the Schedule Appointments option)");
                    }
                }
                else
                {
                    //they are deleted - so tell them that and set this flag
                    Logger.MessageBoxShow("This doctor has been deleted.");
                    Employee.first = "Has Been Deleted";
                }
            }
            Scheduler.MainViewModel.SelectedEmployee = emp;
            CloseCommand.Execute(null);
        });
        public ICommand SwitchAppointmentsAndUpdateCommand => new RelayCommand(parameter =>
        {
            if (OtherEmployeeSelected == null)
                return;

            bool updateSuccess = false;
            foreach (Schedule sch in Appointments)
            {
                // Each appointment is cloned before its empid changes, so updateSched receives
                // both the new and the old version.
                Schedule schOld = (Schedule)sch.Clone();
                sch.empid = OtherEmployeeSelected.empid;
                // updateSuccess is overwritten on each pass, so the view switch below follows the
                // status of the last appointment updated; with no appointments it stays false.
                updateSuccess = NORMETOAdmin.Admin.updateSched(sch, schOld, true, false, false) == NORMETOAdmin.UpdateStatus.Success;
            }

            if (updateSuccess)
            {
                Scheduler.MainViewModel.SelectedCalendarView = SchedulePageViewModel.CalendarViewType.Weekly;
                Scheduler.MainViewModel.SelectedEmployee = OtherEmployeeSelected;
            }
            // Closes the dialog whether or not the update succeeded.
            CloseCommand.Execute(null);
        });

        protected override void OnPropertyChanged(string propertyName)
        {
            // Unlike the search view model, this model notifies without checking
            // IsChangeProcessingEnabled.
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(Appointments) || propertyName == nameof(Employee))
            {
                CalcDependentProperties();
            }
        }

        protected override void CalcDependentProperties()
        {
            Message = "There are " + Appointments?.Count + " appointments assigned to " + Employee?.getProName() + ", who is not scheduled.";
        }
    }
}
