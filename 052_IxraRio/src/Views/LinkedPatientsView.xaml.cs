/*
 * Lets the user start an appointment for a linked patient by double-clicking that patient in the
 * list. After asking whether to save the current appointment, the handler copies the current
 * appointment's date, duration, employee, location, time and type into a new appointment for the
 * chosen patient. It stores that appointment on the view model and raises CreatedLinked for the
 * host.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IxraRio.ViewModels;

namespace IxraRio.Views
{
    /// <summary>
    /// Interaction logic for LinkedPatientsView.xaml
    /// </summary>
    public partial class LinkedPatientsView : UserControl
    {
        public event EventHandler? CreatedLinked;
        public LinkedPatientsView()
        {
            InitializeComponent();
        }

        private void ListView_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is ListView lv)
            {
                if (lv.SelectedValue is LinkedPatientViewModel selectedPatient)
                {
                    // Assumes the DataContext is a LinkedPatientsViewModel; any other type makes
                    // this cast throw.
                    var linkedPatientsViewModel = (LinkedPatientsViewModel)DataContext;
                    var appointment = linkedPatientsViewModel.Appointment;

                    var message = MessageBox.Show("Would you like to save this appt. for this patient before you create a new appt. for the selected linked patient?",
                        "Create Appt. for Linked Patient", MessageBoxButton.YesNoCancel);
                    if (message == MessageBoxResult.Yes)
                    {
                        linkedPatientsViewModel.SaveAppointment = true;
                    }

                    // Yes and No both build the new appointment; Cancel skips it, yet
                    // CreatedLinked is still raised below.
                    if (message == MessageBoxResult.Yes || message == MessageBoxResult.No)
                    {
                        if (selectedPatient is not null && appointment is not null && appointment.Schedule is not null)
                        {
                            Appointment newAppointment = new Appointment(new normeto.libs.Schedule());
                            // Change processing stays off while the fields are copied and is
                            // turned back on before SetPatient runs.
                            newAppointment.IsChangeProcessingEnabled = false;
                            newAppointment.Date = appointment.Date;
                            newAppointment.Duration = appointment.Duration;
                            newAppointment.Employee = appointment.Employee;
                            newAppointment.LocationId = appointment.LocationId;
                            newAppointment.Time = appointment.Time;
                            newAppointment.Type = appointment.Type;
                            newAppointment.IsChangeProcessingEnabled = true;

                            newAppointment.SetPatient(selectedPatient!.AcctId);
                            linkedPatientsViewModel.NewAppointment = newAppointment;
                        }
                    }

                    // Raised for every answer, including Cancel, whenever a linked patient was
                    // double-clicked.
                    CreatedLinked?.Invoke(this, new EventArgs());
                }
            }
        }
    }
}
