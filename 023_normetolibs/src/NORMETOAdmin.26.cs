using System;
using System.Collections.Generic;
using System.Security;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Security.Principal;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.IO;
using System.Linq;

using NORMETO;
using System.Net;



using System.Management;


using MySql.Data.MySqlClient;


using NORMETO.VSP.Interface;
using System.Security.AccessControl;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using System.Net.Security;
using System.Net.NetworkInformation;

namespace normeto.libs
{
    public partial class NORMETOAdmin : IAdmin
    {
        /// <summary>
        /// Both sits between the two single states, giving Active 0, Both 1 and Inactive 2. An
        /// ordered comparison therefore places Both between them.
        /// </summary>
        public enum activeStatus
        {
            Active,
            Both,
            Inactive
        }

        /// <summary>
        /// As with activeStatus, the values are Alive 0, Both 1 and Deceased 2, so Both sits
        /// numerically between the single states.
        /// </summary>
        public enum deceasedStatus
        {
            Alive,
            Both,
            Deceased
        }

        public enum ALLSCRIPTS_VALS
        {
            SSOURL,
            REGURL,
            PARTURL,
            PARTID,
            LISCID,
            USERURL
        }
        /// <summary>
        /// dll windows api to get internet availability, test and validate the connection
        /// </summary>
        public class InternetAvailability
        {
            [DllImport("wininet.dll")]
            private extern static bool InternetGetConnectedState(out int description, int reservedValue);
            /// <summary>
            /// The result of InternetGetConnectedState is returned as is, so a false from it ends
            /// the check. The ping fallback runs only when the native call itself throws, for
            /// example when wininet.dll or its entry point cannot be loaded.
            /// </summary>
            public static bool IsInternetAvailable()
            {
                try
                {
                    // This receives the API's connection flags, and only the bool result is used.
                    int description;
                    return InternetGetConnectedState(out description, 0);
                }
                catch (Exception)
                {
                    // A host that cannot be reached, or not even resolved (Ping throws then), gives false.
                    try {
                    Ping myPing = new Ping();
                    string host = "google.com";
                    // The timeout is in milliseconds per ping. When both hosts fail, the fallback
                    // can wait up to about 6 seconds before returning false.
                    int timeout = 3000;
                    // Any status other than Success, including TimedOut, falls through to the
                    // second host.
                    PingReply reply = myPing.Send(host, timeout);
                    if (reply.Status == IPStatus.Success)
                    {
                        return true;
                    }

                    //Try hitting the claims webservice
                    reply = myPing.Send("claims.example", timeout);
                    if (reply.Status == IPStatus.Success)
                    {
                        return true;
                    }

                    return false;
                    } catch (Exception) { return false; }
                }
            }
        }

        /// <summary>
        /// Sorts controls in reading order: top to bottom, then left to right within a row. A row
        /// is only an exact match on Y, so a control at (300,100) sorts before one at (0,101). Both
        /// arguments must be non-null, because Location is read from each.
        /// </summary>
        private class ControlLocationComparer : IComparer<System.Windows.Forms.Control>
        {
            public int Compare(System.Windows.Forms.Control x, System.Windows.Forms.Control y)
            {
                if (x.Location.Y == y.Location.Y)
                {
                    return x.Location.X.CompareTo(y.Location.X);
                }
                else
                {
                    return x.Location.Y.CompareTo(y.Location.Y);
                }
            }
        }

        #region patient searches

        /// <summary>
        /// Selects one or more patients that share the same matching condition
        /// </summary>
        /// <param name="colColl">The SqlColumn Collection</param>
        /// <param name="condColl"> The SqlConditions collection</param>
        /// <param name="patList"> The list of patients that match the search condition</param>
        /// <param name="alAddWrapList"> the collection any auditlog information</param>
        public bool patientSelect(SqlColumnCollection colColl, SqlQueryConditionCollection condColl, out List<Patient> patList, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // The literal true passed before the audit-log output is fixed for every patient
            // lookup in this class, and callers cannot change it.
            return Data.patientSelect(colColl, condColl, out patList, true, out alAddWrapList);
        }

        /// <summary>
        /// passing in the firstname,lastname, and middlename, will return an account number of one patient that matches this condition
        /// if there are multiple patients that have that first,middle, and lastname you will only get the first one
        /// </summary>
        public bool patientSelectMatchingAcctid(string firstName, string lastName, string middleName, out int? patAcctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return Data.patientSelectMatchingAcctid(firstName, lastName, middleName, out patAcctid, true, out alAddWrapList);
        }

        /// <summary>
        /// passing in the firstname,lastname, middlename, DOB, and gender will return an account number of one patient that matches this condition
        /// if there are multiple patients that have the passed in data you will only get the first one
        /// </summary>
        public bool patientSelectMatchingAcctid(string firstName, string lastName, string middleName, string gender, DateTime? dateOfBirth, out int? patAcctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return Data.patientSelectMatchingAcctid(firstName, lastName, middleName, gender, dateOfBirth, out patAcctid, true, out alAddWrapList);
        }

        /// <summary>
        /// Unlike the overloads above, this lookup takes date of birth and street address instead
        /// of middle name and gender. It passes through the same fixed true.
        /// </summary>
        public bool patientSelectNameMisspellMatchingAcctid(string firstName, string lastName,DateTime? dateOfBirth, string streetAddress, out int? patAcctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return Data.patientSelectNameMisspellMatchingAcctid(firstName, lastName,dateOfBirth, streetAddress, out patAcctid, true, out alAddWrapList);
        }
        #endregion

        #region zeissforum

        /// <summary>
        /// Select/Get zeissforumsetting
        /// </summary>
        /// <param name="id">Id of forum setting</param>
        /// <param name="getAll">get all forum settings</param>
        /// <param name="forumSettingsList">List of forum settings</param>
        public bool forumSettingsSelect(long? id, bool getAll, out List<ZeissForumSettings> forumSettingsList)
        {
            return Data.forumSettingsSelect(id, getAll, out forumSettingsList);
        }

        /// <summary>
        /// Insert zeissforumsetting
        /// </summary>
        /// <param name="forumSettings">Forum settings to be inserted</param>
        public bool forumSettingsInsert(ZeissForumSettings forumSettings)
        {
            return Data.forumSettingsInsert(forumSettings);
        }

        /// <summary>
        /// Update zeissforumsetting
        /// </summary>
        /// <param name="forumSettings">Forum settings to be updated</param>
        public bool forumSettingsUpdate(ZeissForumSettings forumSettings)
        {
            return Data.forumSettingsUpdate(forumSettings);
        }

        /// <summary>
        /// Delete zeissforumsetting
        /// </summary>
        /// <param name="id">Id of the forum setting to delete</param>
        public bool forumSettingsDelete(long? id)
        {
            return Data.forumSettingsDelete(id);
        }

        /// <summary>
        /// Get last zeissforumsetting accession number then increment
        /// </summary>
        public bool forumSettingsGetAndIncrAccessionNum(out long? accessionNumber)
        {
            return Data.forumSettingsGetAndIncrAccessionNum(out accessionNumber);
        }

        /// <summary>
        /// Select/Get zeissforumuser
        /// </summary>
        /// <param name="id">Id of forum user</param>
        /// <param name="enabled">Check if forum user enabled</param>
        /// <param name="isMainAccount">Check if forum user is main account</param>
        /// <param name="ralnedorEmpid">ralnedorProvider Id</param>
        /// <param name="getAll">get all forum users</param>
        /// <param name="forumUserList">List of forum users returned</param>
        public bool forumUserSelect(long? id, bool? enabled, bool? isMainAccount, int? ralnedorEmpid, bool getAll, out List<ZeissForumUser> forumUserList)
        {
            return Data.forumUserSelect(id, enabled, isMainAccount, ralnedorEmpid, getAll, out forumUserList);
        }

        /// <summary>
        /// insert zeissforumuser
        /// </summary>
        /// <param name="forumUser">Forum user to insert</param>
        public bool forumUserInsert(ZeissForumUser forumUser)
        {
            return Data.forumUserInsert(forumUser);
        }

        /// <summary>
        /// update zeissforumuser
        /// </summary>
        /// <param name="forumUser">Forum user to update</param>
        public bool forumUserUpdate(ZeissForumUser forumUser)
        {
            return Data.forumUserUpdate(forumUser);
        }

        /// <summary>
        /// delete zeissforumuser
        /// </summary>
        /// <param name="id">Id of the forum user</param>
        public bool forumUserDelete(long? id)
        {
            return Data.forumUserDelete(id);
        }

        #endregion

        #region Enums

        // ALWAYS add Enum values to END OF LIST.  If list changes, data in database will be incorrect!!!
        public enum DataType
        {
            /// <summary>
            /// The Description text is only a display label, and the stored value is the member's
            /// number. Labels can be reworded as long as names and positions stay fixed.
            /// </summary>
            [Description("None")]
            None,
            [Description("Patient")]
            Patient,
            [Description("Recall")]
            PatRecall,
            [Description("Alert")]
            Alert,
            [Description("HIPPA Disclosure")]
            HippaDisclosure,
            [Description("Authorized Users")]
            Patient_AuthorizedUsers,
            [Description("MedComp RX")]
            MedCompRx,
            [Description("MedComp")]
            MedComp,
            [Description("MedComp RX Log")]
            MedCompRxLog,
            [Description("MedComp Log")]
            MedCompLog,
            [Description("Comment")]
            Comment,
            [Description("Invoice")]
            Invoice,
            [Description("Appointment Waitlist")]
            Appt_Waitlist,
            [Description("Appointment")]
            Appointment,
            [Description("Marketing")]
            Marketing,
            [Description("Reminder")]
            Reminder,
            [Description("Authorization Log")]
            AuthorizationLog,
            [Description("Transaction Payment")]
            TransactionPayment,
            [Description("ODG Order")]
            OdgOrder,
            [Description("Invoice Transaction Item")]
            InvoiceTransactionItem,
            [Description("Contact Lens Request")]
            ContactLensRequest,
            /// <summary>
            /// The explicit 22 pins this member and every implicit member after it, and 21 stays
            /// unused. One member added directly above would take 21 with no clash. Two members
            /// added before ContactLensRequest would push it to 22 as well, and the compiler
            /// accepts the duplicate value without a warning.
            /// </summary>
            [Description("Contact Lens Log")]
            ContactLensLog = 22,
            [Description("Frame Page Log")]
            FramePageLog,
            [Description("Transaction Data")]
            TransactionData,
            [Description("Meaningful Use Measure")]
            MeaningfulUseMeasure,
            [Description("VSP Claim")]
            VspClaim,
            [Description("VSP Authorization")]
            VspAuthorization,
            [Description("VSP Eligibility")]
            VspEligibility,
            [Description("VSP Claim Response")]
            VspClaimResponse,
            [Description("VSP Order Properties")]
            VspOrderProperties,
            [Description("VSP Eligibility Benefit")]
            VspEligibilityBenefit,
            [Description("HL7 Record")]
            Hl7Record,
            [Description("Frame for VSP")]
            FrameForVsp,
            [Description("Patient Photo Info")]
            PatientPhotoInfo,
            [Description("Patient Insurance Card")]
            PatientInsuranceCard,
            [Description("Spectacle RX Notes")]
            SpectacleRxNotes,
            [Description("Routing Slip")]
            RoutingSlip,
            [Description("Medical Image Data")]
            MedicalImageData,
            /// <summary>
            /// The explicit 40 skips 39, because MedicalImageData above is 38.
            /// </summary>
            [Description("Patient File Data")]
            PatientFileData = 40,
            [Description("Patient Photo Data")]
            PatientPhotoData,
            [Description("Insurance Card Data")]
            InsuranceCardData,
            [Description("Medical Image")]
            MedicalImageInfo,
            [Description("Patient File")]
            PatientFileInfo,
            [Description("HCFA Print")]
            HcfaPrint,
            [Description("HCFA Data")]
            HcfaData,
            [Description("Frame Page Data")]
            FramePageData,
            [Description("Appointment Log")]
            AppointmentLog,
            [Description("Reminder Log")]
            ReminderLog,
            [Description("Inventory Log")]
            InventoryLog,
            [Description("Contact Lens Order")]
            ContactLensOrder,
            /// <summary>
            /// The explicit 53 skips 52, because ContactLensOrder above is 51.
            /// </summary>
            [Description("Professional Referral")]
            ProfessionalReferral = 53,
            /// <summary>
            /// The explicit 55 skips 54, so the members below count on from VspClaimService at 56.
            /// </summary>
            [Description("VSP Eligibility Service")]
            VspEligibilityService = 55,
            [Description("VSP Claim Service")]
            VspClaimService,
            [Description("VSP Authorization Service")]
            VspAuthorizationService,
            [Description("VSP Authorization Service Grid")]
            VspAuthorizationServiceGrid,
            [Description("Insurance Card Info")]
            InsuranceCardInfo,
            [Description("Patient Photo")]
            PatientPhoto,
            [Description("Employee")]
            Employee,
            [Description("Lab Order")]
            LabOrder,
            [Description("Lab Result")]
            LabResult,
            [Description("Immunization")]
            Immunization,
            [Description("Medication Order")]
            MedicationOrder,
            [Description("Lab Result CCR")]
            LabResultCcr,
            [Description("Formulary")]
            Formulary,
            [Description("Medication History")]
            MedicationHistory,
            [Description("Drug Allergy")]
            DrugAllergy,
            [Description("Drug Allergy History")]
            DrugAllergyHistory,
            [Description("Drug Interaction")]
            DrugInteraction,
            [Description("Drug F9")]
            DrugF9,
            [Description("Drug Sig")]
            DrugSig,
            [Description("Problem - External")]
            ProblemExternal,
            [Description("Medication - External")]
            MedicationExternal,
            [Description("Drug Allergy - External")]
            DrugAllergyExternal,
            [Description("Lab Result File")]
            LabResultFile,
            [Description("Observation")]
            Observation,
            [Description("Problem")]
            Problem,
            [Description("Procedure")]
            Procedure,
            [Description("Smoking Status")]
            SmokingStatus,
            [Description("Implantable Device")]
            ImplantableDevice,
            [Description("Procedure - External")]
            ProcedureExternal,
            [Description("Audit Log Status")]
            AuditLogStatus,
            [Description("Order Group")]
            OrderGroup,
            [Description("Result Group")]
            ResultGroup,
            [Description("Intervention")]
            Intervention,
            [Description("Contact Lens RX Notes")]
            ContactLensRxNotes,
            [Description("Kno2 Message")]
            Kno2Message,
            [Description("Kno2 Message Attachment")]
            Kno2MessageAttachment,
            [Description("Direct Mail Message")]
            DirectMailMessage,
            [Description("Kno2 Message Attachment")]
            DirectMailMessageAttachment,
            [Description("Diagnostic Study")]
            DiagnosticStudy,
            [Description("Clinical Note")]
            ClinicalNote,
            /// <summary>
            /// This is the last member, at value 95. Under the append-only rule above, the next
            /// record type goes after it and takes 96.
            /// </summary>
            [Description("Device")]
            Device
        }

        /// <summary>
        /// The given sub data types as a new list, for AuditLog_RecordAction.subDataTypeList.
        /// </summary>
        public static List<SubDataType> SubDataTypes(params SubDataType[] subDataTypes)
        {
            return new List<SubDataType>(subDataTypes);
        }

        /// <summary>
        /// Members are numbered purely by position, from None at 0 to Reason at 25. A member
        /// inserted anywhere but the end shifts every value after it.
        /// </summary>
        public enum SubDataType
        {
            [Description("None")]
            None,
            [Description("Demographics")]
            Demographics,
            [Description("Problem List")]
            ProblemList,
            [Description("Medications")]
            Medications,
            [Description("Allergies")]
            Allergies,
            [Description("Smoking Status")]
            SmokingStatus,
            [Description("Family Health History")]
            FamilyHealthHistory,
            [Description("Social, Psychological Behavior")]
            SocialPsychologicalBehavior,
            [Description("Diagnosis Codes")]
            DiagnosisCodes,
            [Description("Billing Codes")]
            BillingCodes,
            [Description("Vital Signs")]
            VitalSigns,
            [Description("Plan of Care")]
            PlanOfCare,
            [Description("Chief Complaint")]
            ChiefComplaint,
            [Description("Care Team")]
            CareTeam,
            [Description("Participants")]
            Participants,
            [Description("Authorized Users")]
            AuthorizedUsers,
            [Description("Prescription")]
            Prescription,
            [Description("Referral")]
            Referral,
            [Description("Appointment")]
            Appointment,
            [Description("Goal")]
            Goal,
            [Description("Health Concern")]
            HealthConcern,
            [Description("Imaging")]
            Imaging,
            [Description("Instructions")]
            Instructions,
            [Description("Procedure")]
            Procedure,
            [Description("Lab")]
            Lab,
            [Description("Reason")]
            Reason,
            [Description("Entire Record")]
            EntireRecord
        }

        /// <summary>
        /// These values are numbered separately from DataType, so shared names carry different
        /// numbers. Appointment is 13 in DataType but 5 here, and Device is 95 there but 42 here.
        /// Converting between the two enums by number pairs up the wrong members; match them by
        /// name instead.
        /// </summary>
        public enum DataViewType
        {
            [Description("None")]
            None,
            [Description("Patient Page")]
            PatientPage,
            [Description("File")]
            File,
            [Description("Invoice")]
            Invoice,
            [Description("Task")]
            Task,
            [Description("Appointment")]
            Appointment,
            [Description("Records Page")]
            RecordsPage,
            [Description("Drug Allergy History")]
            DrugAllergyHistory,
            [Description("Medication")]
            Medication,
            [Description("Procedure")]
            Procedure,
            [Description("Implantable Device")]
            ImplantableDevice,
            [Description("Diagnosis History")]
            DiagnosisHistory,
            [Description("Medication History")]
            MedicationHistory,
            /// <summary>
            /// The explicit 14 leaves 13 unused, because MedicationHistory above is 12. The members
            /// below count on from 14 up to Device at 42.
            /// </summary>
            [Description("Order Group")]
            OrderGroup = 14,
            [Description("Result")]
            Result,
            [Description("Result Gorup")]
            ResultGroup,
            [Description("Immunization")]
            Immunization,
            [Description("HL7 Record")]
            Hl7Record,
            [Description("Observation")]
            Observation,
            [Description("MedRec Picture")]
            MedRecPic,
            [Description("Routing Slip")]
            RoutingSlip,
            [Description("Spectacle and Contact Lens RX")]
            SpectacleAndContactLensRx,
            [Description("Billing Page->Invoice")]
            BillPage_Invoice,
            [Description("Alert")]
            Alert,
            [Description("Patient Add")] //Like patient page, but for adding new patient
            PatientAdd,
            [Description("HIPPA Disclosure")]
            HippaDisclosure,
            [Description("Recall")]
            Recall,
            [Description("HIPPA Log")]
            HippaLog,
            [Description("Authorized Users")]
            Patient_AuthorizedUsers_GridField,
            [Description("Comment")]
            ViewCom,
            [Description("Appointment Waitlist")]
            AppointmentWaitlist,
            [Description("Employee Edit")]
            EmployeeEdit,
            [Description("Professional Referral Edit")]
            ProfessionalReferralEdit,
            [Description("Observation History")]
            ObservationHistory,
            [Description("Lab Result")]
            LabResult,
            [Description("Smoking Status")]
            SmokingStatus,
            [Description("Problem")]
            Problem,
            [Description("Lab Order")]
            LabOrder,
            [Description("Intervention")]
            Intervention,
            [Description("Diagnostic Study")]
            DiagnosticStudy,
            [Description("Clinical Note")]
            ClinicalNote,
            [Description("Device")]
            Device
        }

        public enum DataActionType
        {
            [Description("None")]
            None,
            [Description("View")]
            View,
            [Description("Insert")]
            Insert,
            [Description("Update")]
            Update,
            [Description("Delete")]
            Delete,
            [Description("Query")]
            Query,
            [Description("Print")]
            Print,
            [Description("Copy")]
            Copy,
            [Description("Scheduler Patient Access")]
            SchedulerPatientAccess
        }

        /// <summary>
        /// With a single member, ANSI_Claim_File is 0 and equals default(CounterType).
        /// </summary>
        public enum CounterType
        {
            ANSI_Claim_File
        }

        /// <summary>
        /// LoggedIn is 0, so an unassigned value reads as LoggedIn rather than Unknown.
        /// </summary>
        public enum UserStatus
        {
            LoggedIn,
            LoggedOut,
            Unknown
        }

        /// <summary>
        /// Success is 0, so an unassigned UpdateStatus, or default(UpdateStatus), reads as Success.
        /// </summary>
        public enum UpdateStatus
        {
            Success,
            Failed,
            Conflict
        }


        /// <summary>
        /// Undefined is 0 and carries no Description, so looking up the description text for the
        /// default value finds none.
        /// </summary>
        public enum CadType
        {
            Undefined,
            [Description("H-Link")]
            Hlink,
            [Description("OHIP")]
            Ohip,
            [Description("MHSAL")]
            Mhsal
        }

        public enum NameSplitOption
        {
            PreFirstMiddleLastSuffix, //John Michael Smith Jr
            FirstMiddleLastSuffix, //John M Smith Jr
            LastCommaFirstMiddleCommaSuffix, //Smith, John M, Jr
            LastCommaFirstCommaMIddle //Smith, John M
        }

        public enum CPMversion
        {
            Normal,
            Demo,
            DataEval
        }

        public enum KioskQuery
        {
            Active,
            Today,
            All
        }

        /// <summary>
        /// The medical-record field ids of date of birth and gender. They stand nowhere else in
        /// the program, so they take the next ids after MedComp's system fields (down to -219).
        /// </summary>
        public enum MedComp_FieldIDs { DOB = -220, Gender = -221 }

        public enum MedRecDataType
        {
            Local,
            Arra,
            All,
            Edit
        }

        public enum RecallReportType
        {
            removeAll,
            ignoreAll,
            ignoreType,
            ignoreEmp
        }

        /// <summary>
        /// Every member has an explicit number, so moving members around in the source changes no
        /// stored value, but a number in use must stay the same. Numbering starts at 1, so
        /// default(INI_FID_Types), value 0, matches no member. The sequence also has gaps at 58, 65
        /// and 76.
        /// </summary>
        public enum INI_FID_Types
        {
            Fields = 1,
            F9s = 2,

            // Allow each FieldPage to have own F9s
            FieldPages = 3,

            // Patient page defaults
            PatientDefaults = 4,

            // FramePage defaults
            FramesPageDefaults = 5,

            // CL defaults
            CLDefaults = 6,

            // Schedule colors
            ScheduleColors = 7,

            // SP defaults
            SPDefaults = 8,

            // CLOrder Defaults
            CLOrderDefaults = 9,

            // Billing defaults
            BillingDefaults = 10,

            // HCFA defaults
            HCFADefaults = 11,

            // CLRX defaults
            CLRXDefaults = 12,

            // Billing defaults for Groups
            BillGroupDefaults = 13,

            // Scheduler defaults
            ScheduleDefaults = 14,

            // Inventory defaults
            InventoryDefaults = 15,

            // Patient memory
            PatMemory = 16,

            // Inventory Labeler Defaults (frame)
            InvLabelFrameDefaults = 17,
            InvLabelContactsDefaults = 18,
            InvLabelmiscDefaults = 19,

            // Payment report custom
            PaymentReportCustom = 20,

            // DrugRX Defaults
            DrugRxDefaults = 21,

            TaskPageDefaults = 22,          //Task Page Fields

            //Allscripts settings
            AllScriptsFree = 23,

            //4PatientCare settings -- created for 4PC standalone refraction
            FourPatientCare = 24,

            //Eyecor settings -- created for eyecor standalone refraction
            EyeCor = 25,

            PatNickname = 26,               //  Nickname used for FORUM

            VSPFramesPageDefaults = 27,     //VSP frames page defaults

            InventorySettings = 28,         //Inventory settings

            PatientFolder = 29,             // the link for the patient folder when import/export patient data

            EappointApptTypes = 30,         //Online appt types
            EappointProviders = 31,         //Online appt providers
            EappointSettings = 32,          //Online appt settings

            ARRAFields = 33,                //RALNEDOR User-defined Fields T/N 33-36
            ARRAF9s = 34,
            ARRAFieldPages = 35,
            ABBConciseVersion = 36,         //ABBConcise version - track

            ABBConciseSettings = 37,        //ABBConcise settings

            ODGVersion = 38,                //OD Group version - track

            ODGSettings = 39,               //OD Group settings

            File_Types = 40,                //File manager file types

            ALLScriptsPaid = 41,            //Allscripts Paid settings

            RSlipDefaults = 42,             //Routing Slip settings

            RecallReportDefaults = 43,      //Recall Report settings

            Current_Template = 44,          //Lists current template (0-16)

            TabletButtonSettings = 45,      //Customizable tablet button settings

            EappointOffices = 46,           //Online appt offices

            WISSettings = 47,               //WhatIsMyScore settings
            WISVersion = 48,                //WhatIsMyScore version - track

            OGPSettings = 49,               //OptiGuide Price settings
            OGPVersion = 50,                //OptiGuide Price version - track

            CreditCardInfo = 51,            //Credit card info

            APEXSettings = 52,              //APEX settings

            VSPCalcFees = 53,               //VSP allowable fee settings

            ARRAFields2 = 54,               //CDR User-defined Fields T/N 54-57
            ARRAF9s2 = 55,
            ARRAFieldPages2 = 56,

            DemoInfo = 57,                  //RALNEDOR/OD Demo Info (last update, client)

            UserLog_Count = 59,             //Replace older logs for User Log Report

            PQRS = 60,                      //Physician Quality Reporting System

            MarketingDefaults = 61,         //Marketing settings

            MarketingPresets = 62,          //Marketing presets

            ExternalSyncInfo = 63,          //External Sync Info

            UploadPatInfoEmail = 64,        //Upload "anything" data settings

            Sched_Rooms = 66,               //Scheduler rooms

            ContactLensLinking = 67,        //Contact lens brand to manufacturer linking

            WiyiEnabled = 68,               //Designates that WIY program is available

            ZeissFORUM = 69,                //ZEISS FORUM

            IsCrystalOfficeServer = 70,     //Flags that the PC is a CRYSTAL OFFICE Server

            EClaims = 71,                    //RALNEDOR Electronic Claims

            Analytics = 72,                 //RALNEDOR Analytics

            ExamDefaults = 73,              //RALNEDOR Exam Defaults

            PatRecReport = 74,              //Patient Recall Report Stats

            MCS_LOG_Count = 75,

            HL7Entity_Count = 77,           //HL7 Entity Count - tablet push settings - tablets may not be registered yet

            HL7Entity2_Count = 78,          //HL7 Entity2 Count - tablet push settings - tablets may not be registered yet (Client Versions 8.4 and prior)
                                            //HL7 Entity2 Count - used to track weather the push service is being used, by checking whether this path is null
                                            //(Client Versions 8.4.0.1 and later) 12/24/2012

            HL7Service = 79,                //HL7 Service

            DivOptVersion = 80,             //DivOpt version

            DivOptSettings = 81,            //DivOpt settings

            EDrVersion = 82,                //eDR version

            EDrSettings = 83,               //eDR settings

            EasyApptWebSettings = 84,       //EASY Appointments settings

            PastOct12015 = 85,             //Client is past OCT 1, 2015

            ValidPassCodes = 86,           //List of valid codes for Task Automation BETA feature
                                           //User provides their passcode to join the BETA Program

            EllkayProgenityEnabled = 87,    //Designates that Ellkay Progenity is available

            EllkayProgenityData = 88,       //Ellkay Progenity data for OCT

            GoogleSettings = 89,            //Google (2-Factor) Settings

            CodeSafe = 90,                  //CodeSafe numberical values

            EmpGroups = 91,                 //Employee Groups

            EDRStartup = 92,                //eDR Startup launching

            BillFrameCat = 93,              //Bill frame category logic

            MassInsCheck = 94,              //Mass insurance check

            TimeSyncSettings = 95,          //Time sync settings

            MU3_CDA_Sections = 96,          //Meaningful use 3 CDA section settings

            Hl7SyncData = 97,               //HL7 Sync data

            BillFlash = 98,                 //Show flash screen on billing

            DailySync = 99,                 //Daily Remote Sync System

            LastDailySync = 100,            //Last daily sync time

            EasyApptRalnedorSettings = 101,      //Easy Appt RALNEDOR Settings

            Lensferry = 102,                //Lensferry settings

            SolidarLab = 103,               //Solidar Lab settings

            Optikam = 104,                  //Optikam settings

            Kiosk = 105,                     //Kiosk settings

            PatientPortal_CredentialHistory_Download = 106,     //Patient Portal Credential History Download last date/time

            TransHis = 107,                 //Transhis settings

            ClxVersion = 108,               //CLX version
 
            ClxSettings = 109,              //CLX settings

            ralnedorType = 110,                  //RALNEDOR Type

            LicenseDataSync = 111,           // License Data Sync

            HAReport = 112,                   //HA Report

            EyecareLeadersIntegrationEnabled = 113,         //EyecareLeadersIntegration Enabled
            EyecareLeadersIntegrationData = 114,            //EyecareLeadersIntegration Data

            DatabaseCorrectionDataSync = 115,
            DatabaseCorrectionData = 116,

            Kno2Integration_Enabled = 117,                      //Direct Messaging Enabled
            Kno2Integration_Settings = 118,                     //Direct Messaging settings
            Kno2Integration_RetrieveUnread_Sync = 119,          //Direct Messaging Retrieve Unread Messages sync
            Kno2Integration_MessageRetrieval_Settings = 120,     //Direct Messaging Message Retrieval settings
            MI7IntegrationEnabled = 121,
            MI7IntegrationData = 122,
            ThirdPartyIntegrate = 123,
            ClaimPortal = 124,                                 //Claim Portal 
            FileUsers_Download = 125,
            OnlineEmailPortal = 126,

            DirectMailIntegration_RetrieveUnread_Sync = 127,          //Direct Messaging Retrieve Unread Messages sync
            DirectMailIntegration_MessageRetrieval_Settings = 128,     //Direct Messaging Message Retrieval settings

            DVISetting = 129,
            Glimpse = 130,
            RDX = 131,                                      //RDX PDMP Integration Info
            Hl7LocalServiceUpdateFix = 132,                 //Hl7 Local Service update setting, for the rdx changes, to automatically update local service after first time it has not been updated.
            
            AMA_CPT = 133,                                  // AMA CPT data last update version, for automatic update.
            RALNEDORMessaging_PortFromOldVersion_Sync = 134,     // flag to port old messagecenter table messages to new cpmmessagecenter table
            AlterTables_Sync = 135,                         // flag for runcode to look for to do a bunch of alter table fixes

            VSP_Conversion = 136,                           // flag for conversion from 2777 data to whatever data went into airvision

            AMA_CPT_Version = 137,                          // AMA CPT data last update version, moved here from # 133 because client already had proper ama data 
                                                            //  and needed to be at this setting so there isn't a missing setting

            Optivision = 138,                               //Optivision Communication flag


            HealthcareRegistriesIntegrationEnabled = 139,         //HealthcareRegistriesIntegration Enabled
            HealthcareRegistriesIntegrationSettings = 140,            //HealthcareRegistriesIntegration Data
            HealthcareRegistriesIntegrationSync = 141,            //HealthcareRegistriesIntegration flag for Sync

            LocationGroups = 142,           //Location Groups
            MipsHl7Service_PortFromAoaHl7Service = 143,            // need to port aoa hl7 service data into new mips service mapping
            FIT_reportFilters = 144,                        // hearing aid (fitting) report filters

            // Online scheduling (036 EasyApptManager, 009 SYE_SettingsPanel)
            SYE_StatusInfo = 145,
            SYE_Configuration = 146,
            office_sched_sys = 147,
            ADDITIONAL_SETTINGS = 148,
            DataDescription = 149,
            NotifyHeaderFooter = 150,
            CAMBIA_TAB = 151
        }

        public enum ScheduleYourExamLogType
        {
            check,
            download,
            saveSched,
            savePatient,
            uploadbatch,
            uploadsingle,
            reset,
            error,
            debug,
            setting,
            // The kinds of entry the online-scheduling manager and its settings panel write.
            SETTINGSPANEL,
            databaseLog,
            UnexpectedState,
            DATABASE,
            Description,
            Save,
            INFO,
            pause,
            ClientFunctions,
            Upload,
            Disabled,
            Transaction,
            ServerFunctions,
            STATUS,
            EmployeeActions,
            DatabaseWrite,
            BeanError,
            UpdatePatientID,
            TheBoringStuff,
            SaveUpdated,
            CrystalLogoffLogin
        }

        public enum TheAppointmentBookLogType
        {
            downloadAppt,
            uploadAppt,
            downloadPt,
            uploadPt,
            reset,
            error,
            debug
        }

        /// <summary>
        /// Who signs off a task made through the scheduling interface (brivador createTask). Each
        /// is stored as the reminder's soempid, so each is an open reminder that needs sign-off.
        /// </summary>
        public enum ReminderType
        {
            Self = Reminder.ReminderType.SignOff,
            Group = Reminder.ReminderType.SignOff,
            Doctor = Reminder.ReminderType.SignOff,
            Auto = Reminder.ReminderType.SignOff
        }

        /// <summary>
        /// These are plain 0, 1 and 2, not the values of System.Net.SecurityProtocolType, where
        /// Tls11 is 768 and Tls12 is 3072. Casting a member directly does not select that protocol,
        /// so it has to be mapped member by member.
        /// </summary>
        public enum securityProtcol
        {
            Basic,
            TLS11,
            TLS12
        }

        //CAUTION!!
        //Adding items to this enum will affect ralnedor API.
        //New items must be added to THE END of the emum list!
        //
        public enum ThirdPartyEmpTable
        {
            /// <summary>
            /// By position, the values are cooldoc 0, eyecarrot 1, m2m 2 and simplyrfid 3.
            /// </summary>
            cooldoc,
            eyecarrot,
            m2m,
            simplyrfid
        }

        #endregion Enums

        public enum diagsearch
        {
            all,
            search_rslip,
            search,
            rslip
        }

        public enum diagsearchtype
        {
            both,
            code,
            diag
        }

        public enum icd10runType
        {
            all,
            modified
        }

        /// <summary>
        /// Values follow declaration position, as the numbers beside each member show. Reordering
        /// members or inserting one changes them.
        /// </summary>
        public enum picType //  driverf 0, insf 1, insb 2, driverb 3 and ptphoto 4
        {
            driverf,    //  0
            insf,       //  1
            insb,       //  2
            driverb,    //  3
            ptphoto     //  4 
        }


        /// <summary>
        /// Sequential layout keeps the fields in declaration order for marshalling, matching the
        /// Win32 WINDOWPLACEMENT structure: three ints, two 8-byte points and a 16-byte rectangle,
        /// 44 bytes in all. The Win32 API expects length to hold that size before the struct is
        /// passed in.
        /// </summary>
        /// <summary>
        /// The Win32 show command that maximizes a window (WINDOWPLACEMENT.showCmd).
        /// </summary>
        private const int SW_SHOWMAXIMIZED = 3;

        [StructLayoutAttribute(LayoutKind.Sequential)]
        private struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public int showCmd;
            public Point ptMinPosition;
            public Point ptMaxPosition;
            /// <summary>
            /// System.Drawing.Rectangle holds X, Y, Width, Height, while the native field is a RECT
            /// of left, top, right, bottom. After marshalling, Width and Height therefore hold the
            /// right and bottom edges. For example, a window from (100,50) to (900,650) reads back
            /// as Width 900 and Height 650.
            /// </summary>
            public Rectangle rcNormalPosition;
        }

        #region settings of insight.ini (the Utilities reader)
        public static bool getBoolIniVal(string name)
        {
            return normeto.opti.utilities.Utilities.getBoolIniVal(name);
        }

        public static string getIniValue(string name)
        {
            return normeto.opti.utilities.Utilities.getIniValue(name);
        }

        /// <summary>
        /// The setting read as a whole number; 0 when it is missing, empty or not a number.
        /// </summary>
        public static int getIntIniValue(string name)
        {
            int value;
            return int.TryParse(getIniValue(name), out value) ? value : 0;
        }

        public static void setBoolIniValue(string name, bool value)
        {
            normeto.opti.utilities.Utilities.setBoolIniValue(name, value);
        }

        /// <summary>
        /// Writes the value; with addUserLog the change goes to the user log too.
        /// </summary>
        public static void setIniValue(string name, string value, bool addUserLog)
        {
            normeto.opti.utilities.Utilities.setIniValue(name, value);
            if (addUserLog && admin != null) admin.addUserLog((int)LogAction.Modify, 0, name + "=" + value, (short)LogRecord.LogLevel.Basic);
        }
        #endregion

        /// <summary>
        /// The stored file kinds (the ehr file type numbers) under the names the callers use.
        /// </summary>
        public enum EHRFileType
        {
            hl7Lab = Wrapper.filenumberLabResultFile,
            SURGPROCEDURE = Wrapper.filenumberIntervention
        }

        public enum DataSourceTableId
        {
            DiagnosticStudy = Wrapper.filenumberDiagnosticStudy
        }

        /// <summary>
        /// Table names for the audit log.
        /// </summary>
        public static class DataTables
        {
            public const string Patient = "patients";
        }

        /// <summary>
        /// How changed appointments go to the online scheduler ([EasyAppt] update method); 0, the
        /// default, chooses by the number of changes.
        /// </summary>
        public enum BatchUpdateAppointmentsToSYEMethods
        {
            Automatic = 0,
            OnlyIndividualUpdates = 1,
            OnlyBackgroundSystem = 2
        }

}

}

namespace normeto.libs
{
    public partial class NORMETOAdmin
    {
        /// <summary>The UpTempo online-scheduling sync; null when none is set up.</summary>
        public static IUpTempoSync upTempoSync;

        /// <summary>Reads every row of uptempo_user into users.</summary>
        public void upTempoUserSelect(ref List<UpTempoUser> users)
        {
            DataTable dt = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("select id, empid, slotsCreate_in_progress, token, lastSlotsCreate_startDate, lastSlotsCreate_stopDate, lastSlotsCreate_empid, lastSlotsCreate_complete, nextSlotsCreate_date from uptempo_user");
            users = new List<UpTempoUser>();
            if (dt == null) return;
            foreach (DataRow r in dt.Rows)
            {
                UpTempoUser u = new UpTempoUser();
                u.id = Convert.ToInt32(r["id"]);
                u.empid = Convert.ToInt32(r["empid"]);
                u.slotsCreate_in_progress = Convert.ToBoolean(r["slotsCreate_in_progress"]);
                u.token = Convert.ToInt32(r["token"]);
                u.lastSlotsCreate_startDate = r.IsNull("lastSlotsCreate_startDate") ? (DateTime?)null : Convert.ToDateTime(r["lastSlotsCreate_startDate"]);
                u.lastSlotsCreate_stopDate = r.IsNull("lastSlotsCreate_stopDate") ? (DateTime?)null : Convert.ToDateTime(r["lastSlotsCreate_stopDate"]);
                u.lastSlotsCreate_empid = r.IsNull("lastSlotsCreate_empid") ? (int?)null : Convert.ToInt32(r["lastSlotsCreate_empid"]);
                u.lastSlotsCreate_complete = Convert.ToBoolean(r["lastSlotsCreate_complete"]);
                u.nextSlotsCreate_date = r.IsNull("nextSlotsCreate_date") ? (DateTime?)null : Convert.ToDateTime(r["nextSlotsCreate_date"]);
                users.Add(u);
            }
        }

        /// <summary>Writes the slot-creation state of u back to its uptempo_user row.</summary>
        public void upTempoUserUpdate(UpTempoUser u)
        {
            object[] vals = { u.slotsCreate_in_progress, u.token, u.lastSlotsCreate_startDate, u.lastSlotsCreate_stopDate,
                u.lastSlotsCreate_empid, u.lastSlotsCreate_complete, u.nextSlotsCreate_date, u.id };
            using (MySql.Data.MySqlClient.MySqlConnection con = new MySql.Data.MySqlClient.MySqlConnection(SqlHandler.MainDatabaseHandler().connectionString))
            using (MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand("update uptempo_user set slotsCreate_in_progress=@p0, token=@p1, lastSlotsCreate_startDate=@p2, lastSlotsCreate_stopDate=@p3, lastSlotsCreate_empid=@p4, lastSlotsCreate_complete=@p5, nextSlotsCreate_date=@p6 where id=@p7", con))
            {
                for (int i = 0; i < vals.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, vals[i] ?? DBNull.Value);
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
