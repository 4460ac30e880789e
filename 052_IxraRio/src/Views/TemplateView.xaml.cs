using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace IxraRio.Views
{
    /// <summary>
    /// Interaction logic for TemplateView.xaml
    /// </summary>
    public partial class TemplateView : Window
    {
        private ViewModels.TemplateViewModel viewModel;
        private bool eventsConnected = false;

        public TemplateView(CompanySchedule companySchedule, EmployeeSchedule employeeSchedule, Template template)
        {
            InitializeComponent();

            Loaded += View_Loaded;
            Closed += View_Closed;

            // Starts the edit that View_Closed cancels, unless the view model reports that it
            // already handled the close.
            template.BeginEdit();

            viewModel = new ViewModels.TemplateViewModel(companySchedule, employeeSchedule, template);
            viewModel.CloseAction = () => Close();

            this.DataContext = viewModel;
        }

        /// <summary>
        /// Tracks attachment in a flag, so repeated calls never attach the handler twice or detach
        /// one that isn't attached.
        /// </summary>
        private void ConnectEvents(bool connected)
        {
            if (connected && !eventsConnected)
            {
                AppointmentTypesComboBox.SelectionChanged += AppointmentTypesComboBox_SelectionChanged;

                eventsConnected = true;
            }
            else if (!connected && eventsConnected)
            {
                AppointmentTypesComboBox.SelectionChanged -= AppointmentTypesComboBox_SelectionChanged;

                eventsConnected = false;
            }
        }

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            // Need to make sure the controls have displayed values before attaching events and recalculating, so use a dispatch operation to execute the code in the background
            Dispatcher.InvokeAsync(() =>
            {
                ConnectEvents(true);
            }, DispatcherPriority.Background);
        }

        private void View_Closed(object sender, EventArgs e)
        {
            // Only cancel the edit if we haven't already applied the changes.  We may intentionally close the view (via Close() in the view model) while applying the changes
            // after save and delete operations.
            if ((viewModel.IsCloseHandled == false) && (viewModel.Template != null))
            {
                viewModel.Template.CancelEdit();
            }

            // Detaching on close stops the combo box from recalculating the template after the
            // window is gone.
            ConnectEvents(false);
        }

        private void AppointmentTypesComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips changes raised before load and while the template has change processing
            // switched off.
            if (this.IsLoaded && (this.DataContext != null) && viewModel.Template.IsChangeProcessingEnabled)
            {
                viewModel.Template.RecalculateDurationFromAppointmentType();
            }
        }
    }
}
