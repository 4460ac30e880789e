/*
 * Carries one employee's identity, contact details, password and NPI strings, plus three nested
 * sets of boolean flags named for permissions, reports and admin pages. The flag classes hold
 * plain fields with no logic, so every flag of a newly constructed set reads false until assigned.
 * The three flag-set references themselves start null and must be assigned before any flag is
 * read.
 */
namespace normeto.opti.renlato
{
    public class InterfaceEmployee : WebBase
    {
        /// <summary>
        /// Nullable, unlike the int id inherited from WebBase, so an unset associate id can be told
        /// apart from zero.
        /// </summary>
        public int? associateId;
        public string firstName;
        public string lastName;
        public string initials;
        public string suffix;
        public string address1;
        public string city;
        public string state;
        public string zipCode;
        public string homePhone;
        public string mobilePhone;
        public string email;
        /// <summary>
        /// A plain string field; nothing in this class transforms or masks it, so the object holds
        /// exactly what is assigned.
        /// </summary>
        public string password;
        public string npi;
        /// <summary>
        /// If a flag-set reference was never assigned, reading a flag through it, for example
        /// permissions.isAdmin, throws NullReferenceException.
        /// </summary>
        public Permissions permissions;
        public Reports reports;
        public AdminPages adminPages;
        #region Nested type: AdminPages
        /// <summary>
        /// One bool per admin page; the fields are non-nullable, so an unset flag means false
        /// rather than unknown, and each flag is independent of the others.
        /// </summary>
        public class AdminPages
        {
            public bool computers;
            public bool defaults;
            public bool integrations;
            public bool employees;
            public bool insurance;
            public bool invoices;
            public bool patients;
            public bool reports;
            public bool billing;
            public bool company;
            public bool diagCodes;
            public bool eClaims;
            public bool email;
            public bool msWord;
            public bool recall;
            public bool tasks;
            public bool schedule;
            public bool updates;
            public bool visionWeb;
            public bool website;
            public bool vsp;
            public bool routingSlip;
            public bool inventory;
            public bool ePrescribe;
        }
        #endregion
        #region Nested type: Permissions
        /// <summary>
        /// Independent bool flags; the class enforces no link between them, so setting isAdmin to
        /// true sets no other flag here.
        /// </summary>
        public class Permissions
        {
            public bool isAdmin;
            public bool isProvider;
            public bool hasSchedule;
            public bool isOptician;
            public bool canAccessPatientsPage;
            public bool allowedToPrintRxAndMedRec;
            public bool canAccessBillingPage;
            public bool allowedToEditInvoices;
            public bool allowedToVoidInvoices;
            public bool canAccessTasksPage;
            public bool canAccessSchedulePage;
            public bool allowedToChangeScheduleColors;
            public bool allowedToDeleteRecurringAppointments;
            public bool canAccessInventoryPage;
            public bool allowedToDeleteFromInventory;
            public bool canAccessReportsPage;
            public bool canAccessRecordsPage;
            public bool allowedToEditMedRecordTemplate;
            public bool allowedToEditMedicalRecords;
            public bool allowedToDeleteMedicalRecords;
            public bool allowedToEditMedicalRecordInfo;
            public bool allowedToEditClinicalDecision;
            public bool canAccessAdminPage;
            public bool allowedToCreateEmployees;
        } 
        #endregion
        #region Nested type: Reports
        /// <summary>
        /// One bool per report name; like the other flag sets, every field is false on a new
        /// instance.
        /// </summary>
        public class Reports
        {
            public bool billingCodeReport;
            public bool contactReport;
            public bool correspondenceReport;
            public bool dailyReport;
            public bool framesReport;
            public bool insuranceReceivable;
            public bool invoiceReport;
            public bool insuranceReceivablesInsurance;
            public bool medicalRecordsReport;
            public bool multiDayReport;
            public bool patientsReceivable;
            public bool patientsWithCredit;
            public bool recallReport;
            public bool referralsReport;
            public bool salesReport;
            public bool salesPaymentReport;
            public bool scheduleReport;
            public bool visionWebFramesReport;
            public bool userLogReport;
            public bool miscPaymentReport;
            public bool claimsReport;
            public bool customInvoiceReport;
            public bool patientsReceivableAsOfDate;
            public bool dailyProduction;
            public bool multiDayProduction;
            public bool insuranceReceivableAsOfDate;
            public bool clinicalQualityMeasures;
            public bool medicalRecordsChangeLog;
            public bool meaningfulUseMeasures;
            public bool highestRevenuePatientsReport;
        }
        #endregion
    }
}
