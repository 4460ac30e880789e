/*
 * Holds optional patient search filters, each nullable or a string that can stay null; only
 * noLimit is a plain bool, so it is false unless set.
 */
using System;

namespace normeto.libs
{
    public class ExternalPatientSearchCriteria
    {
        public int? externalId;
        public int? crystalId;

        public bool? active;
        public string firstName;
        public string lastName;
        public string nickName;
        public DateTime? birthDate;
        public string address1;
        public string phone;
        public string ssn;
        public string email;
        public string insuranceId;

        public int? locationId;

        public bool noLimit;
    }
}
