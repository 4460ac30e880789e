/*
 * Opens the double-clicked appointment from the patient's list in the schedule screen by setting
 * the schedule id to load and raising the main load event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using normeto.libs;
using IxraRio.ViewModels;

namespace IxraRio.Views
{
    /// <summary>
    /// Interaction logic for PatientAppointmentsView.xaml
    /// </summary>
    public partial class PatientAppointmentsView : UserControl
    {
        public PatientAppointmentsView()
        {
            InitializeComponent();
        }

        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Any exception is discarded, such as a null item when the selection is not an
            // AppointmentRefViewModel, and the double-click then does nothing.
            try
            {
                if (sender is ListView lv && lv.SelectedItems.Count > 0 && lv.Items.Count > 0)
                {
                    var item = lv.SelectedItems[0] as AppointmentRefViewModel;
                    Scheduler.LoadSchedid = item.SchedId;
                    NORMETOAdmin.Admin.loadMainEH.Invoke(null, new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.Schedule, item.AccountId, 0, item.Date));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
