/*
 * Holds the appointment being viewed and the rows for its patient's linked patients.
 */
using System.Collections.ObjectModel;
using normeto.libs;
using NORMETO_WPF_UI.ViewModels;

namespace IxraRio.ViewModels
{
    public class LinkedPatientsViewModel : ViewModelBase
    {
        private Appointment _appointment;
        private Appointment _newAppointment;
        private bool _saveAppointment;

        public LinkedPatientsViewModel(Appointment appointment)
        {
            Appointment = appointment;
        }

        public Appointment Appointment
        {
            get { return _appointment; }
            set { SetField(ref _appointment, value); }
        }

        public Appointment NewAppointment
        {
            get { return _newAppointment; }
            set { SetField(ref _newAppointment, value); }
        }

        public bool SaveAppointment
        {
            get { return _saveAppointment; }
            set { SetField(ref _saveAppointment, value); }
        }

        /// <summary>
        /// The list instance never changes. Refreshing clears and refills it in place.
        /// </summary>
        public ObservableCollection<LinkedPatientViewModel> Patients { get; } = new ObservableCollection<LinkedPatientViewModel>();
        /// <summary>
        /// Remembers the last patient loaded, so a refresh for the same patient does nothing.
        /// </summary>
        private Patient patient;

        /// <summary>
        /// Reloads only when Appointment.Patient differs by reference from the cached patient, so
        /// Appointment must be set first. The lookup uses the patient's family_id and acctid. The
        /// audit wrapper it returns is handed to every new row.
        /// </summary>
        public void RefreshLinkedPatients()
        {
            if (patient != Appointment.Patient)
            {
                patient = Appointment.Patient;
                AuditLog_RecordAction.AddWrapper wrapper = null;
                var patients = NORMETOAdmin.Admin.getLinkedPats(patient.family_id, patient.acctid, out wrapper);

                Patients.Clear();
                foreach (var p in patients)
                {
                    Patients.Add(new LinkedPatientViewModel(p, wrapper));
                }
            }
        }
    }
}
