/*
 * Holds patient search filters and a result limit, all of nullable or reference type so any of
 * them can be left unset. It does not derive from WebBase, so it carries no id, kind or version.
 */
using System;
namespace normeto.opti.renlato
{
    public class InterfacePatientSearchCriteria
    {
        public int? resultLimit;
        public int? patientIdPOS;
        public int? patientIdEMR;
        public bool? active;
        public string title;
        public string firstName;
        public string lastName;
        public string middleName;
        public string nickName;
        public string suffix;
        public DateTime? birthDate;
        public string address1;
        public string phone;
        public string ssn;
        public float? balance;
        public DateTime? lastExamDate;
        public int? locationId;
        public float? insuranceBalance;
    }
}
