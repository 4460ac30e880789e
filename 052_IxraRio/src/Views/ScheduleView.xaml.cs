using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using normeto.libs;
using IxraRio.ViewModels;

namespace IxraRio.Views
{
    /// <summary>
    /// The appointment book itself: one column a provider, listing that provider's appointments
    /// of the shown date. Its view model is the page's ScheduleViewModel.
    /// </summary>
    public partial class ScheduleView : UserControl
    {
        public ScheduleView()
        {
            InitializeComponent();
        }

        private ScheduleViewModel ViewModel => this.LayoutRoot.DataContext as ScheduleViewModel;

        public CompanySchedule CompanySchedule => Scheduler.MainViewModel?.CompanySchedule;

        /// <summary>
        /// Refreshes the column of employeeSchedule, or every column when it is null. refreshPage
        /// also refreshes which columns are shown.
        /// </summary>
        public void RefreshScheduleLayout(EmployeeSchedule employeeSchedule, bool refreshPage = false)
        {
            CompanySchedule companySchedule = this.CompanySchedule;
            if (companySchedule == null)
                return;

            if (refreshPage)
                companySchedule.EmployeeSchedulesView?.Refresh();

            foreach (EmployeeSchedule schedule in companySchedule.EmployeeSchedules)
            {
                if (employeeSchedule == null || schedule == employeeSchedule)
                    schedule.ScheduledCollectionView?.Refresh();
            }
        }

        /// <summary>
        /// Brings the first appointment at or after the current time into view in each column.
        /// </summary>
        public void SetRowTimeFocus()
        {
            DateTime now = DateTime.Now;
            foreach (ListBox listBox in FindListBoxes(this.EmployeeSchedulesItemsControl))
            {
                Appointment next = listBox.Items.OfType<Appointment>().FirstOrDefault(a => a.Date.Date == now.Date && a.Time.TimeOfDay >= now.TimeOfDay);
                if (next != null)
                    listBox.ScrollIntoView(next);
            }
        }

        public void ListBoxItemRightClick_ContextMenu_Edit(object sender, RoutedEventArgs e)
        {
            if ((sender as FrameworkElement)?.DataContext is Appointment appointment)
                this.ViewModel?.EditAppointmentCommand.Execute(appointment);
        }

        /// <summary>
        /// Opens the schedule on the date of a previous appointment, with that appointment selected.
        /// </summary>
        public void ListBoxItemRightClick_ContextMenu_PreviousAppt(object sender, RoutedEventArgs e, AppointmentRefViewModel previousAppointment)
        {
            if (previousAppointment == null)
                return;
            Scheduler.LoadSchedid = previousAppointment.SchedId;
            NORMETOAdmin.Admin.loadMainEH.Invoke(null, new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.Schedule, previousAppointment.AccountId, 0, previousAppointment.Date));
        }

        private void AppointmentsListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is ListBox listBox && listBox.SelectedItem is Appointment appointment)
                this.ViewModel?.EditAppointmentCommand.Execute(appointment);
        }

        /// <summary>The provider's blocks (templates, lunch) open in the block window.</summary>
        private void BlocksListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is ListBox listBox && listBox.SelectedItem is Template template && listBox.DataContext is EmployeeSchedule schedule)
                new TemplateView(this.CompanySchedule, schedule, template).Show();
        }

        private static System.Collections.Generic.IEnumerable<ListBox> FindListBoxes(DependencyObject parent)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is ListBox listBox)
                    yield return listBox;
                else
                    foreach (ListBox inner in FindListBoxes(child))
                        yield return inner;
            }
        }
    }
}
