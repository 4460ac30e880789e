namespace normeto.libs
{
    // The user log stores each entry as two numbers, action and subaction (see Userlog and
    // NORMETOAdmin.addUserLog). The types below name them. Their numbers are stored in the
    // database, so a value in use must not change.
    //  - Actions named here start at 100, apart from the numbers the code writes directly (below 100).
    //  - Subactions count from 1 within each action.
    //  - UserLogActionList.ActionTypes share Userlog.ActionType's numbers where the meaning is the same.

    /// <summary>
    /// The kind of record a user-log entry is about (the action number).
    /// </summary>
    public enum LogClass
    {
        Patient = 100,
        Invoice = 101,
        Billing = 102,
        Comment = 103,
        Company = 104,
        ContactOrder = 105,
        DiagCode = 106,
        Employee = 107,
        Frame = 108,
        Insurance = 109,
        Letter = 110,
        Login = 111,
        MedRec = 112,
        MedRecRx = 113
    }

    public enum Patient_LogAction
    {
        SaveImage = 1,
        SaveInsCard = 2,
        SetActive = 3,
        WebAction = 4
    }

    public enum Invoice_LogAction
    {
        SaveInvoice = 1,
        Updated = 2,
        NoteChange = 3,
        DiagCodeChange = 4,
        XMLChange = 5
    }

    public enum Billing_LogAction
    {
        Edited = 1,
        RenderingChange = 2
    }

    public enum Comment_LogAction
    {
        Edited = 1,
        Deleted = 2
    }

    public enum Company_LogAction
    {
        Updated = 1,
        UpdateIV = 2,
        UpdateInsightVer = 3,
        ShareLetters = 4,
        ShareMedRec = 5,
        ShareRBP = 6,
        CompanyEmail = 7,
        CompanyDirect = 8,
        CompanyDirectIMAP = 9,
        DVIUpdated = 10
    }

    public enum ContactOrder_LogAction
    {
        Edited = 1
    }

    public enum DiagCode_LogAction
    {
        Updated = 1
    }

    public enum Employee_LogAction
    {
        Edited = 1
    }

    public enum Frame_LogAction
    {
        ManualEdit = 1,
        ManualAdjust = 2
    }

    public enum Insurance_LogAction
    {
        Updated = 1
    }

    public enum Letter_LogAction
    {
        NameChange = 1,
        ControlChange = 2,
        FieldChange = 3,
        XMLChange = 4
    }

    /// <summary>
    /// The page a login opened; setMain stores page + 1, so 0 means none.
    /// </summary>
    public enum Login_LogAction
    {
        None = 0
    }

    public enum MedRec_LogAction
    {
        Delete = 1
    }

    public enum MedRecRx_LogAction
    {
        Delete = 1
    }

    public static class UserLogActionList
    {
        /// <summary>
        /// Subactions of the numbered actions.
        /// </summary>
        public enum ActionTypes
        {
            ADD = 1,
            ADD_EDIT = 2,
            CHANGED_DELETED = 3,
            ADD_EDIT_DEL = 7,
            UNDELETED = 8,
            ADD_TRANSACTION = 9,
            LINKED = 10,
            UNLINKED = 11,
            RECALLTYPE_DEL = 12,
            SENT_CHANGED = 13,
            REMOVED_SENT = 14
        }
    }

    public static class LogRecord
    {
        public enum LogTypes
        {
            CAD = 120
        }

        public enum OperationTypes
        {
            Update = 2,
            Delete = 3,
            CAD_Uploaded_BatchTrans_Into_CAD = 20,
            CAD_Uploaded_SingleTrans_Into_CAD = 21
        }

        /// <summary>
        /// The warn level of an entry. An entry is written when the log level is not above it, so
        /// Required entries are written at log levels 1 to 3 and Basic ones at level 1 only.
        /// </summary>
        public enum LogLevel : short
        {
            Basic = 1,
            Required = 3
        }
    }
    // The kinds and actions the other user-log calls name (NORMETOAdmin.15, .23, .24, .25,
    // DataBean, EmpTimeClock). Actions go on from LogClass's numbers; subactions count from 1.
    // The number a call passes as its warn level must lie between 1 and 3 to be written.

    public enum LogAction
    {
        Modify = 114
    }

    public enum LogModify
    {
        PatMatchMemory = 1,
        SchedulerColor = 2,
        SchedulerPageDefs = 3,
        VWURL = 4,
        VWXML = 5
    }

    public enum LogCategory
    {
        Patient = LogClass.Patient,
        Appointment = 115
    }

    public enum LogDetail
    {
        New = 1,
        Update = 2,
        Change = 3
    }

    /// <summary>
    /// The warn level of an entry about a patient or an appointment.
    /// </summary>
    public enum LogSpec
    {
        Patient = 2
    }

    public enum USER_LOG_TYPE
    {
        WAIT_LIST = 116
    }

    /// <summary>
    /// DELETE is also passed as the warn level of a deleted wait-list entry, so it stays within 1 to 3.
    /// </summary>
    public enum USER_LOG_ACTION
    {
        INSERT = 1,
        UPDATE = 2,
        DELETE = 3
    }

    public static class Log_Enums
    {
        public enum Log_Modules
        {
            SchedWorld = 117,
            SchedSearch = 118
        }

        /// <summary>
        /// Passed as the warn level of a scheduler entry.
        /// </summary>
        public enum Log_Category
        {
            Info_Kind = 1,
            Report_Numeric = 2,
            Report_Character = 3
        }
    }

    public static class Schedule_Log_Enums
    {
        public enum Action
        {
            Delete_Entry = 1,
            Delete_Recurring_Entry = 2,
            Clicked_Next = 3
        }
    }

    public enum logIconEnum
    {
        normeto_medical_misc = 119
    }

    public enum log_action
    {
        add = 1,
        edit = 2
    }

    /// <summary>
    /// Passed as the warn level of an entry about a claim of the medical billing service.
    /// </summary>
    public enum SpecialUserLogColumn
    {
        mcs = 3
    }

    public static class LogInfo
    {
        public enum AppForm
        {
            View_Timeclock = 121
        }

        public enum Action
        {
            Signin = 1,
            SystemSignIn = 2,
            Timeclock = 3,
            SystemSignOut = 4
        }
    }

    /// <summary>
    /// The action types of the claim web log (cad_audit_log.action). GetAll is no action: it
    /// selects every entry.
    /// </summary>
    public enum webActionType
    {
        [System.ComponentModel.Description("All")]
        GetAll = 0
    }

    /// <summary>
    /// User-log actions of the administration tasks, written as plain numbers.
    /// </summary>
    public static class AdminTask
    {
        /// <summary>
        /// A setting of the ini files changed (subaction 3: the value written).
        /// </summary>
        public const int UpdateConfigFiles = 126;
    }

    /// <summary>
    /// The user-log numbers of the time clock (timeClockUserNotification), the printed documents
    /// (recPage2) and the FHIR server access e-mail (FhirServer_Task). Clock entries under
    /// Employee start at 2, after Employee_LogAction.Edited.
    /// </summary>
    public static class UserLog
    {
        public enum Modules { Employee = LogClass.Employee, EmployeeTimeClock = 127 }
        public enum LogType { ClockedIn = 2, ClockInByUser = 3, ClockOutByUser = 4, ClockOutBySigningIn = 5 }
        /// <summary>
        /// Passed as the warn level, which must lie between 1 and 3 to be written; the records
        /// page logs every printed or uploaded document at 2.
        /// </summary>
        public enum PrintType { OtherDocuments = 2 }
        public enum ActId { SEND_FHIR_SERVER_ACCESS_EMAIL = 128 }
    }

    /// <summary>
    /// The records page's user-log action (33, which it also writes as a plain number) and its
    /// subaction for a document uploaded to the patient's chart.
    /// </summary>
    public enum SelectedTabsAndFieldIDs { MedicalRecords = 33 }
    public enum MedicalRecordsMenuItems { UploadtoPatientChart = 6 }

    /// <summary>
    /// The subaction and warn level of the patient-portal credentials e-mail (action 46,
    /// FileUsers_Local).
    /// </summary>
    public static class UserLog_215
    {
        public enum Actions { Patient_Portal_Authentication = 1 }
        public enum LogTypeDetails { Email_Portal_Credentials = 1 }
    }
}
