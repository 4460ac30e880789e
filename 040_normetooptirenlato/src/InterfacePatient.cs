/*
 * Carries one patient's demographic, contact, doctor, insurance plan and visit details. Plan
 * numbers are strings here, while InterfaceInsurance holds its plan number as int?.
 */
namespace normeto.opti.renlato
{
    using System;
    public class InterfacePatient : WebBase
    {
        /// <summary>
        /// patientId and posPatientID are non-nullable, so an unassigned value reads 0, while
        /// emrAccountID can be null.
        /// </summary>
        public int patientId;
        public int posPatientID;
        public int? emrAccountID;
        public DateTime? dateCreated;
        public string firstName;
        public string lastName;
        public string middleInitial;
        public string homePhone;
        public string workPhone;
        public string workPhoneExtension;
        public string title;
        public string gender;
        public DateTime? birthDate;
        public string address1;
        public string address2;
        public string city;
        public string state;
        public string zipCode;
        public string patientComments;
        public string doctorName;
        public string primaryPlanName;
        public string secondaryPlanName;
        public string primaryPlanNumber;
        public string secondaryPlanNumber;
        public string patientReferral;
        public DateTime? lastVisitDate;
        public string occupation;
        public DateTime? hipaaSignDate;
        public string email;
    }
}
