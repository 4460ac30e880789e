/*
 * Window for switching an employee's appointments. The constructor fills a new
 * SwitchAppointmentsViewModel with the given schedule, employee and appointments, starts with no
 * other employee selected, gives the view model a CloseAction that closes this window, and copies
 * the other employees in through ApplyTo.
 */
using System.Collections.Generic;
using normeto.libs;
using System.Windows;

namespace IxraRio.Views
{
    /// <summary>
    /// Interaction logic for SwitchAppointmentsView.xaml
    /// </summary>
    public partial class SwitchAppointmentsView : Window
    {
        private ViewModels.SwitchAppointmentsViewModel viewModel;

        public SwitchAppointmentsView(CompanySchedule companySchedule, normeto.libs.Employee employee,
            IList<normeto.libs.Employee> otherEmployees, IList<normeto.libs.Schedule> appointments)
        {
            InitializeComponent();

            viewModel = new ViewModels.SwitchAppointmentsViewModel();

            viewModel.CompanySchedule = companySchedule;
            viewModel.Employee = employee;
            viewModel.OtherEmployeeSelected = null;
            viewModel.Appointments = appointments;
            viewModel.CloseAction = () =>
            {
                Close();
            };

            otherEmployees.ApplyTo(viewModel.OtherEmployees);

            // Set last so the bindings attach to a view model that is already fully populated.
            DataContext = viewModel;
        }
    }
}
