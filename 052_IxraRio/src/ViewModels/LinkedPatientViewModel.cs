/*
 * Builds display rows for the patients linked to an appointment's patient, each showing the
 * patient's name, account id, birth date and their last and next appointment.
 * LinkedPatientsViewModel rebuilds its Patients collection from the linked-patient query whenever
 * the appointment's patient changes, creating one LinkedPatientViewModel per result. Each row
 * fetches its own two appointments when it is constructed and writes an audit entry for each.
 */
using NORMETO_WPF_UI.ViewModels;
using normeto.libs;
using System.Collections.Generic;

namespace IxraRio.ViewModels
{
    public class LinkedPatientViewModel : ViewModelBase
    {
        /// <summary>
        /// Shown by LastAppointment and NextAppointment when the matching lookup returned null.
        /// </summary>
        private const string NoneText = "None";

        private Schedule lastAppointment;
        private Schedule nextAppointment;
        private normeto.libs.Pat patient;

        /// <summary>
        /// The constructor queries the last and next appointment by the patient's acctid. Each
        /// lookup's out wrapper goes straight into an audit entry of type Print, so the two
        /// displays are logged one after the other.
        /// </summary>
        public LinkedPatientViewModel(Pat basePatient, AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            lastAppointment = NORMETOAdmin.Admin.getLastExam(basePatient.acctid, out alAddWrap);
            AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Print, "Displaying last appointment for linked Patient", (List<NORMETOAdmin.SubDataType>)null, (List<NORMETOAdmin.DataType>)null);

            nextAppointment = NORMETOAdmin.Admin.getNextExamSched(basePatient.acctid, out alAddWrap);
            AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Print, "Displaying next appointment for linked Patient", (List<NORMETOAdmin.SubDataType>)null, (List<NORMETOAdmin.DataType>)null);

            patient = basePatient;
        }

        public string PatientName => patient.patient_last_name + ", " + patient.patient_first_name;

        public int AcctId => patient.acctid;

        public string DateOfBirth => NORMETOAdmin.displayDate(patient.birthday);

        /// <summary>
        /// Built from the date text of NORMETOAdmin.displayDate followed by a 12-hour time with a
        /// leading space. A 2:05 PM appointment, for example, ends in " 02:05 PM".
        /// </summary>
        public string LastAppointment
        {
            get
            {
                if (lastAppointment != null)
                {
                    return NORMETOAdmin.displayDate(lastAppointment.date)
                        + lastAppointment.time.Value.ToString(" hh:mm tt");
                }

                return NoneText;
            }
        }

        /// <summary>
        /// Uses the same format and the same "None" fallback as LastAppointment, applied to the
        /// upcoming appointment.
        /// </summary>
        public string NextAppointment
        {
            get
            {
                if (nextAppointment != null)
                {
                    return NORMETOAdmin.displayDate(nextAppointment.date)
                        + nextAppointment.time.Value.ToString(" hh:mm tt");
                }

                return NoneText;
            }
        }
    }
}
