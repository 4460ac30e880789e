/*
 * Builds a print-selection window from a company schedule and a list of employee schedules,
 * passing them to a new view model along with a close callback.
 */
using System.Collections.Generic;
using normeto.libs;
using System.Windows;
using System.Windows.Controls;

namespace IxraRio.Views
{
    /// <summary>
    /// Interaction logic for PrintSelectionView.xaml
    /// </summary>
    public partial class PrintSelectionView : Window
    {
        private ViewModels.PrintSelectionViewModel viewModel;

        public PrintSelectionView(CompanySchedule companySchedule, List<EmployeeSchedule> employeeSchedules)
        {
            InitializeComponent();
            viewModel = new ViewModels.PrintSelectionViewModel();
            viewModel.CompanySchedule = companySchedule;
            viewModel.CloseAction = () => this.Close();
            employeeSchedules.ApplyTo(viewModel.EmployeeSchedules);
            // DataContext is assigned last, after the view model holds its data and callbacks.
            DataContext = viewModel;
        }
    }
}
