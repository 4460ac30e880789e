/*
 * Runs an HL7 integration for HIE.MI7: a socket listener turns received messages into hl7_record
 * objects and answers each with an ACK, and background tasks count, list, import or send records.
 * handleMessage validates each inbound message and hands it to one queue-based Task, which saves
 * accepted records and builds the reply that handleMessage returns to the listener. The static
 * Task methods are task actions; each receives a TaskData that carries its inputs, receives its
 * outputs, and is passed to taskCompleted, which forwards it to an optional callback. DataHandler
 * reads a pending-import count and shows a popup and a UI callback when it changes.
 * SubHL7MessageGenerator builds DFT P03, MDM T02 and ACK messages with NHapi. Most paths read the
 * enabled flag and the XML Settings from INI data, except where noted below.
 */
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using WordsMatching;

namespace normeto.libs
{
    /// <summary>
    /// Process-wide HIESystem for HIE.MI7, reached through SystemProp. It caches the enabled flag,
    /// the parsed Settings, the listener and the queue task used for inbound messages.
    /// </summary>
    public class MI7System : HIESystem
    {
        #region readonly/static fields/properties
        /// <summary>
        /// Returned by ServiceName.
        /// </summary>
        public static readonly string serviceName = "MI7";
        /// <summary>
        /// Folder created under the application base directory, where submitPatientFiles writes
        /// each generated MDM message before sending it.
        /// </summary>
        public static readonly string temp_directory_name = "MI7_temp";
        #endregion
        #region classes, enums, structs, interfaces

        /// <summary>
        /// Singleton that checks the pending-import count for the current user and reports changes
        /// through a popup and the UpdateUiDel callback. init starts it and clear resets it. Every
        /// instance method works under one lock, so polls, completions and resets never interleave.
        /// </summary>
        public class DataHandler
        {
            #region classes, enums, structs, interfaces



            /// <summary>
            /// notifies the caller whether of not the integration is enabled
            /// </summary>
            /// <param name="enabled"></param>
            public delegate void UpdateUiDel(bool enabled);

            #endregion
            #region thread locking object



            #endregion
            #region singleton

            /// <summary>
            /// Double-checked singleton state. The lock object is also handed to the instance, so
            /// building the singleton and running its instance methods use the same monitor.
            /// </summary>
            private static bool checkDataHandler_isInit = false;
            private static readonly object checkDataHandler_lockObj = new object();
            private static DataHandler checkDataHandler;

            /// <summary>
            /// The first check skips the lock once the instance exists. The second check inside the
            /// lock stops two racing first callers from each building a DataHandler.
            /// </summary>
            public static DataHandler CheckDataHandler
            {
                get
                {
                    if (!checkDataHandler_isInit)
                    {
                        lock (checkDataHandler_lockObj)
                        {
                            if (!checkDataHandler_isInit)
                            {
                                // The static lock object is passed in, so this instance's lockObj
                                // and checkDataHandler_lockObj are the same object.
                                checkDataHandler = new DataHandler(checkDataHandler_lockObj);
                                checkDataHandler_isInit = true;
                            }
                        }
                    }
                    return checkDataHandler;
                }
            }

            #endregion
            #region fields

            /// <summary>
            /// The enabled flag seen on the last poll. It is null before the first poll and after
            /// clear2. It is compared with the fresh value to decide whether the UI must be
            /// refreshed, and proc_taskComplete passes its value to the UI callback.
            /// </summary>
            private Nullable<bool> lastEnabled;
            /// <summary>
            /// The count reported by the last completed count task. It is null until the first
            /// completion. A popup appears only when a new count differs from this one, so the same
            /// count is not announced twice.
            /// </summary>
            private Nullable<int> lastMsgPendingImportCount;
            /// <summary>
            /// Built on the first poll that finds the integration enabled for the current user. It
            /// is torn down and set back to null whenever a poll finds it disabled, or when clear2
            /// runs.
            /// </summary>
            private System.Timers.Timer statusUpdateTimer;
            /// <summary>
            /// Callback stored by init and cleared by clear2. proc_taskComplete and clear2 check it
            /// for null before calling it.
            /// </summary>
            private UpdateUiDel updateUiDel;

            #endregion
            #region properties



            #endregion
            #region constructors/destructors

            /// <summary>
            /// Lock used by every instance method. It is readonly, so the constructor fixes it
            /// once.
            /// </summary>
            private readonly object lockObj = null;
            /// <summary>
            /// A null argument gets a private lock object. The singleton getter always passes its
            /// static lock, so that fallback is not taken there.
            /// </summary>
            private DataHandler(object lockObj)
            {
                if (lockObj != null) this.lockObj = lockObj;
                else this.lockObj = new object();
            }

            #endregion
            #region methods

            /// <summary>
            /// Stores the UI callback, then runs the first poll on a background NORMETOTask rather
            /// than on the caller's thread. That poll reads INI data, may build the timer, and
            /// starts the count task. Call clear to undo it.
            /// </summary>
            public void init(UpdateUiDel updateUiDel)
            {
                this.updateUiDel = updateUiDel;
                new NORMETOTask().runTask(new NORMETOTaskData((NORMETOTaskData data) =>
                {
                    // The poll handler ignores sender and event args, so null for both is enough.
                    statusUpdateTimer_Elapsed(null, null);
                }, null, true, false));
            }

            /// <summary>
            /// Poll step, called from init and registered as the timer's Elapsed handler. Under the
            /// lock it reads the enabled flag, records whether it changed, and tears the timer down
            /// when the integration or the user's flag is off. Otherwise it makes sure a timer
            /// exists, stops it, and starts an async count task. That task finishes in
            /// proc_taskComplete. Any exception is logged and swallowed.
            /// </summary>
            private void statusUpdateTimer_Elapsed(Object sender, System.Timers.ElapsedEventArgs e)
            {
                try
                {
                    lock (lockObj)
                    {
                        bool uiUpdated = false;
                        // Reads the "enabled" element of the MI7IntegrationEnabled INI data. Each
                        // poll reads it again, so a changed setting is seen on the next poll.
                        bool integrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationEnabled), "enabled");
                        // uiUpdated becomes true when the first poll finds the integration on, or
                        // when the value differs from the last poll. Examples: null→true gives
                        // true, null→false gives false, true→false gives true, and true→true gives
                        // false.
                        if ((!lastEnabled.HasValue && integrationActive) ||
                            (lastEnabled.HasValue && !lastEnabled.Value.Equals(integrationActive))) uiUpdated = true;
                        lastEnabled = integrationActive;

                        // Both the global flag and the current employee's mi7EnabledForUser must
                        // be true. The handler is removed before the reference is dropped, so the
                        // old timer no longer calls back into this object.
                        if (!integrationActive || !NORMETOAdmin.Admin.currentEmp.mi7EnabledForUser)
                        {
                            if (statusUpdateTimer != null)
                            {
                                statusUpdateTimer.Stop();
                                statusUpdateTimer.Elapsed -= statusUpdateTimer_Elapsed;
                                statusUpdateTimer = null;
                            }
                            return;
                        }

                        //do task
                        if (statusUpdateTimer == null)
                        {
                            // checkInterval is read as minutes from the MI7IntegrationData INI
                            // data. A missing or non-numeric value falls back to 60. For example,
                            // "15" gives 15*60*1000 = 900000 ms, and "abc" gives 3600000 ms. The
                            // Timer constructor rejects an interval of 0 or less, and that
                            // exception is caught and logged below.
                            string checkIntervalStr = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationData), "checkInterval");
                            int checkInterval = 0;
                            if (string.IsNullOrEmpty(checkIntervalStr) ||
                                !int.TryParse(checkIntervalStr, out checkInterval)) checkInterval = 60;
                            // The product is int arithmetic, so the minute count is turned into
                            // milliseconds before it reaches the Timer constructor.
                            statusUpdateTimer = new System.Timers.Timer(checkInterval * 60 * 1000);
                            statusUpdateTimer.Elapsed += statusUpdateTimer_Elapsed;
                        }
                        else statusUpdateTimer.Stop();

                        // Task(false) plus the TaskData constructor that takes updateUi and a
                        // callback. Task.taskCompleted runs when the action ends and hands the
                        // TaskData to proc_taskComplete. uiUpdated travels inside the TaskData so
                        // the completion can tell that the enabled flag changed.
                        MI7System.Task task = new Task(false);
                        MI7System.Task.TaskData taskData = new Task.TaskData(Task.retrieveHl7ServiceAndGetImportCount, new NORMETOTaskData.TaskCompleted(MI7System.Task.taskCompleted),
                            Task.TaskType.RetrieveHl7ServiceAndGetImportCount, uiUpdated, proc_taskComplete);
                        // That TaskData constructor does not take async, so the flag is set
                        // afterwards and before runTask.
                        taskData.async = true;
                        task.runTask(taskData);
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and not rethrown, so a failed poll does not escape into
                    // the timer or the background task.
                    Logger.WriteError(ex);
                }
            }

            /// <summary>
            /// Completion for the count task. It is called through Task.taskCompleted only when a
            /// callback was attached. It acts only for RetrieveHl7ServiceAndGetImportCount, and
            /// does its work under the same lock as the poll.
            /// </summary>
            private void proc_taskComplete(MI7System.Task.TaskData procWrap)
            {
                if (procWrap == null) return;
                if (procWrap.TaskProp.Equals(Task.TaskType.RetrieveHl7ServiceAndGetImportCount))
                {
                    // Read before the lock. FileHl7RecCount is only written by
                    // retrieveHl7ServiceAndGetImportCount before this completion runs.
                    int hl7RecCount = procWrap.FileHl7RecCount;
                    lock (lockObj)
                    {
                        // A popup needs three things: the user has not turned notifications off,
                        // the count is positive, and the count differs from the last one. For
                        // example, with a last count of 3, a new 3 shows nothing, a new 5 shows "5
                        // HL7 message files pending import.", and a new 0 shows nothing.
                        if (!NORMETOAdmin.Admin.currentEmp.mi7DontShowNotification &&
                           hl7RecCount > 0 &&
                           (!lastMsgPendingImportCount.HasValue || !lastMsgPendingImportCount.Value.Equals(hl7RecCount)))
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append(hl7RecCount).Append(" HL7 message files pending import.").Append(Environment.NewLine).Append("Click \"Import / Export\"->\"MI7 - Import\" to start import.");
                            PopupNotifier.Popup(null, "MI7 Integration - Status", sb.ToString(), null, null, null, 5000, true);
                        }

                        // Worked out before lastMsgPendingImportCount is overwritten, because it
                        // compares against the old value. The callback fires when the poll saw the
                        // flag change, on the first completion, or when the count moved. It gets
                        // lastEnabled, which the poll set before starting this task.
                        bool uiUpdate = (updateUiDel != null && ((procWrap.UpdateUi || !lastMsgPendingImportCount.HasValue) || !lastMsgPendingImportCount.Value.Equals(hl7RecCount)));
                        lastMsgPendingImportCount = hl7RecCount;
                        if (uiUpdate)
                            updateUiDel(lastEnabled.Value);
                    }
                }
            }

            /// <summary>
            /// Runs clear2 on a background NORMETOTask, in the same way init runs the first poll.
            /// </summary>
            public void clear()
            {
                new NORMETOTask().runTask(new NORMETOTaskData((NORMETOTaskData data) =>
                {
                    clear2();
                }, null, true, false));
            }

            /// <summary>
            /// Under the lock it tells the UI the integration is off, but only if the last poll saw
            /// it on. It then stops and unhooks the timer and nulls every piece of state. A later
            /// init therefore behaves like a first run, with no popup suppression carried over.
            /// Exceptions are swallowed without logging.
            /// </summary>
            private void clear2()
            {
                try
                {
                    lock (lockObj)
                    {
                        // With lastEnabled null or false the UI is not called, because the UI was
                        // never told the integration was on.
                        if (lastEnabled.HasValue && lastEnabled.Value && updateUiDel != null)
                            updateUiDel(false);

                        // Same teardown as in the poll. The handler is removed before the
                        // reference is dropped.
                        if (statusUpdateTimer != null)
                        {
                            statusUpdateTimer.Stop();
                            statusUpdateTimer.Elapsed -= statusUpdateTimer_Elapsed;
                            statusUpdateTimer = null;
                        }

                        // The UI callback is cleared too, so a count task that completes after
                        // this point does not call the UI.
                        lastEnabled = null;
                        lastMsgPendingImportCount = null;
                        updateUiDel = null;
                    }
                }
                catch (Exception)
                {
                }
            }

            #endregion
        }

        /// <summary>
        /// NORMETOTask subclass whose static methods are the MI7 task actions and completions. Each
        /// action takes NORMETOTaskData, requires it to be a TaskData, and reports results by
        /// writing to that TaskData: Success, errorTracker and the output properties. It does not
        /// return values.
        /// </summary>
        public class Task : NORMETOTask
        {
            #region Classes, Enums, Structs, Interfaces

            /// <summary>
            /// Tag stored in TaskData. proc_taskComplete checks it to pick its work, and
            /// taskCompleted checks it to decide whether to run the callback.
            /// </summary>
            public enum TaskType
            {
                CheckIntegrationAndPatient,
                RetrieveHl7ServiceAndGetImportCount,
                RetrieveHl7ServiceAndCheckPatient,
                Import,
                SubmitInvoice,
                SubmitPatientFiles,
                RetrieveHl7Records,
                HandleReceivedMessage
            }

            /// <summary>
            /// Input and output holder for every Task action. Each constructor fills only the
            /// fields one kind of task needs and leaves the rest at their defaults. Every
            /// constructor except the queue-based one passes the same base arguments, apart from
            /// ctrlList.
            /// </summary>
            public class TaskData : NORMETOTaskData_ValvaRel
            {
                #region Classes, Enums, Structs, Interfaces



                /// <summary>
                /// called after the task for the TaskData has completed
                /// </summary>
                /// <param name="procWrap"></param>
                public delegate void TaskComplete(TaskData procWrap);

                #endregion
                #region Thread Locking Object



                #endregion
                #region Fields

                //send in
                private TaskType task;
                /// <summary>
                /// Only set by the queue-based constructor. handleReceivedMessage uses it to check
                /// listener addresses before saving a record.
                /// </summary>
                private Settings settings;
                private List<hl7_record.hl7_record_type> hl7RecordTypeList;
                private DateTime? startDate;
                private DateTime? endDate;
                private bool? imported;
                private string searchText;
                private int acctid;
                private int? docEmpid;
                private int? locid;
                private string patPage_print_filePath;
                private string recPage_print_filePath;
                /// <summary>
                /// Public so callers can set it directly. submitPatientFiles adds it to the
                /// record-page file description as month, day and four-digit year.
                /// </summary>
                public DateTime? medRecDate;
                private Invoice inv;
                private hl7_record hl7Rec;
                //returned
                private hl7_record.ListContainer hl7RecListCont;
                /// <summary>
                /// These output fields are filled by import (the data wrappers) or by
                /// retrieveHl7Records (the lists). The lists are owned by the caller and changed in
                /// place, so the caller sees the results through its own references.
                /// </summary>
                private List<string> uniquePatientIdList;
                private List<Patient> patIdSortedList;
                private string mi7PatientId;
                public normeto.libs.Import.LocationDataWrapper locDataWrap;
                public normeto.libs.Import.EmployeeDataWrapper docDataWrap;
                public normeto.libs.Import.PatientDataWrapper patDataWrap;
                public List<normeto.libs.Import.InsuranceDataWrapper> insDataWrapList;
                /// <summary>
                /// Set by retrieveHl7ServiceAndGetImportCount and read by
                /// DataHandler.proc_taskComplete.
                /// </summary>
                private int fileHl7RecCount;
                /// <summary>
                /// Written by each action from the INI flag. taskCompleted reads it to skip the
                /// callback for RetrieveHl7ServiceAndCheckPatient when the integration is off.
                /// </summary>
                private bool integrationActive;
                /// <summary>
                /// True when the poll that created this task saw the enabled flag change.
                /// proc_taskComplete uses it to force a UI refresh.
                /// </summary>
                private bool updateUi;
                /// <summary>
                /// Optional callback run by taskCompleted with this TaskData after the action
                /// finishes.
                /// </summary>
                private TaskComplete taskComplete;

                #endregion
                #region Properties

                //send in
                public TaskType TaskProp { get { return task; } }
                public Settings SettingsProp { get { return settings; } }
                public List<hl7_record.hl7_record_type> Hl7RecordTypeList { get { return hl7RecordTypeList; } }
                public DateTime? StartDate { get { return startDate; } }
                public DateTime? EndDate { get { return endDate; } }
                public bool? Imported { get { return imported; } set { imported = value; } }
                public string SearchText { get { return searchText; } }
                public int Acctid { get { return acctid; } }
                public int? DocEmpid { get { return docEmpid; } }
                public int? Locid { get { return locid; } }
                public string PatPage_print_filePath { get { return patPage_print_filePath; } }
                public string RecPage_print_filePath { get { return recPage_print_filePath; } }
                public Invoice Inv { get { return inv; } }
                public hl7_record Hl7Rec { get { return hl7Rec; } }

                //returned
                public hl7_record.ListContainer Hl7RecListCont { get { return hl7RecListCont; } }
                public List<string> UniquePatientIdList { get { return uniquePatientIdList; } }
                public List<Patient> PatIdSortedList { get { return patIdSortedList; } set { patIdSortedList = value; } }
                public string Mi7PatientId { get { return mi7PatientId; } set { mi7PatientId = value; } }
                public int FileHl7RecCount { get { return fileHl7RecCount; } set { fileHl7RecCount = value; } }
                public bool IntegrationActive { get { return integrationActive; } set { integrationActive = value; } }
                public bool UpdateUi { get { return updateUi; } }
                public TaskComplete TaskCompleteProp { get { return taskComplete; } }
                #endregion
                #region Constructors/Destructors

                /// <summary>
                /// Carries only a patient account id and the async flag, for actions that work on
                /// one patient.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, int acctid, bool async) : base(taskAction, taskCompleted, null, false, true, false, null)
                {
                    this.task = task;
                    this.acctid = acctid;
                    this.async = async;
                }

                /// <summary>
                /// File-submission inputs read by submitPatientFiles. docEmpid and locid go into
                /// the MDM message, the two paths name the print files to send, and medRecDate
                /// labels the record page.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, int acctid,
                    int docEmpid, int locid, string patPage_print_filePath, string recPage_print_filePath, DateTime? medRecDate, bool async) : base(taskAction, taskCompleted, null, false, true, false, null)
                {
                    this.task = task;
                    this.acctid = acctid;
                    this.docEmpid = docEmpid;
                    this.locid = locid;
                    this.patPage_print_filePath = patPage_print_filePath;
                    this.recPage_print_filePath = recPage_print_filePath;
                    this.medRecDate = medRecDate;
                    this.async = async;
                }

                /// <summary>
                /// Called from:
                /// MI7System.DataHandler.statusUpdateTimer_Elapsed
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, bool updateUi, TaskComplete taskComplete) : base(taskAction, taskCompleted, null, false, true, false, null)
                {
                    this.task = task;
                    this.updateUi = updateUi;
                    this.taskComplete = taskComplete;
                }

                /// <summary>
                /// Patient account id plus a completion callback.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, int acctid, TaskComplete taskComplete) : base(taskAction, taskCompleted, null, false, true, false, null)
                {
                    this.task = task;
                    this.acctid = acctid;
                    this.taskComplete = taskComplete;
                }

                /// <summary>
                /// Patient account id, invoice and completion callback.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, int acctid, Invoice invoice, TaskComplete taskComplete) : base(taskAction, taskCompleted, null, false, true, false, null)
                {
                    this.task = task;
                    this.acctid = acctid;
                    this.inv = invoice;
                    this.taskComplete = taskComplete;
                }

                /// <summary>
                /// Record to import. ctrlList is passed to the base class, unlike in the
                /// constructors above.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, hl7_record hl7Rec, List<object> ctrlList) : base(taskAction, taskCompleted, null, false, true, false, ctrlList)
                {
                    this.task = task;
                    this.hl7Rec = hl7Rec;
                }

                /// <summary>
                /// Inputs for retrieveHl7Records. The container and both lists are caller-owned
                /// targets that the action clears and fills. The type list, dates, imported flag
                /// and search text filter and order the results.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task,
                    hl7_record.ListContainer hl7RecListCont, List<string> uniquePatientIdList, List<Patient> patIdSortedList,
                    List<hl7_record.hl7_record_type> hl7RecordTypeList, DateTime? startDate, DateTime? endDate,
                    bool? imported, string searchText, TaskComplete taskComplete, List<object> ctrlList) : base(taskAction, taskCompleted, null, false, true, false, ctrlList)
                {
                    this.task = task;
                    this.hl7RecListCont = hl7RecListCont;
                    this.uniquePatientIdList = uniquePatientIdList;
                    this.patIdSortedList = patIdSortedList;
                    this.hl7RecordTypeList = hl7RecordTypeList;
                    this.startDate = startDate;
                    this.endDate = endDate;
                    this.imported = imported;
                    this.searchText = searchText;
                    this.taskComplete = taskComplete;
                }

                /// <summary>
                /// Queue-based constructor used by MI7System.handleMessage. Only the action, the
                /// task type and the Settings in force at that time are stored.
                /// </summary>
                public TaskData(TaskAction_QueueBased taskAction_queueBased, TaskType task, Settings settings) : base(taskAction_queueBased)
                {
                    this.task = task;
                    this.settings = settings;
                }

                #endregion
                #region Methods



                #endregion
            }

            /// <summary>
            /// Hand-off between the listener thread and the queue task. handleMessage fills the
            /// first four fields and enqueues the item. handleReceivedMessage writes the ACK text
            /// into response, and handleMessage returns that text to the listener.
            /// </summary>
            public class HandleReceivedMessage_QueueItem : QueueItem
            {
                public hl7_record hl7Rec;
                public string originalMessageControlId;
                public bool importSuccess;
                public string importErrorMessage;

                /// <summary>
                /// Stays null when no ACK could be built. handleMessage then passes null back as
                /// its out parameter.
                /// </summary>
                public string response;
                /// <summary>
                /// hl7Rec is null for every message rejected before a record could be built, and
                /// such an item has importSuccess false.
                /// </summary>
                public HandleReceivedMessage_QueueItem(hl7_record hl7Rec, string originalMessageControlId, bool importSuccess, string importErrorMessage) : base(false)
                {
                    this.hl7Rec = hl7Rec;
                    this.originalMessageControlId = originalMessageControlId;
                    this.importSuccess = importSuccess;
                    this.importErrorMessage = importErrorMessage;
                }
            }

            #endregion
            #region constructors

            /// <summary>
            /// willWaitOn is passed to NORMETOTask unchanged. Every caller in this file passes
            /// false.
            /// </summary>
            public Task(bool willWaitOn) : base(willWaitOn)
            {
            }

            #endregion
            #region methods, static

            /// <summary>
            /// dataArg = TaskData
            /// </summary>
            public static void checkIntegrationAndPatient(NORMETOTaskData data)
            {
                // Runs a chain of checks and sets td.Success only if all of them pass. The checks
                // are: enabled flag, settings present and deserializable, ready(),
                // ExportOnMedRecComplete, both IPs parse as literal addresses, acctid of at least
                // 1, and the patient row has a MI7 patient id. Each failure logs, adds an
                // error-tracker entry and returns early. A wrong data type throws a bare
                // Exception.
                if (!(data != null && data is TaskData)) throw new Exception();
                TaskData td = (TaskData)data;
                StringBuilder sb = null;

                // A disabled integration is recorded at Notice level, not as an error, because it
                // is a normal state rather than a failure.
                td.IntegrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationEnabled), "enabled");
                if (!td.IntegrationActive)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("MI7 Integrations is not enabled");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._0_Notice);

                    return;
                }

                //load existing settings
                string settingsStr = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationData), "settings");
                if (string.IsNullOrEmpty(settingsStr))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to retrieve settings XML from INI Files->MI7IntegrationData");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                // A null result means the XML could not be turned into a Settings object. It is
                // logged as an error.
                Settings settings = NORMETOAdmin.XmlDeserializeFromString<Settings>(settingsStr);
                if (settings == null)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to deserialize settings XML");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                //validate
                if (!settings.ready())
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("settings are invalid");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                //export on medrec complete
                if (!settings.ExportOnMedRecComplete)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("\"Export on MedRec Complete\" is not enabled");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._0_Notice);

                    return;
                }

                //check valid ip and port
                IPAddress remoteIpAddress = null;
                bool remoteAddressIsValid = IPAddress.TryParse(settings.RemoteListenerIp, out remoteIpAddress);
                // Calling .Value is allowed because ready() returned true, and ready() requires
                // both ports to have values. Here the IPs must be literal addresses; unlike
                // attemptStartListener, no host name lookup is done.
                int remotePort = settings.RemoteListenerPort.Value;

                IPAddress localIpAddress = null;
                bool localAddressIsValid = IPAddress.TryParse(settings.LocalListenerIp, out localIpAddress);
                int localPort = settings.LocalListenerPort.Value;

                if (!remoteAddressIsValid || !localAddressIsValid)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("settings are invalid - remote and/or local IP address is invalid");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                // Collects parameter problems first and then adds one summary entry, so more
                // checks could add to the same list before the single return.
                bool errorOccurred = false;
                if (td.Acctid < 1)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Patient acctid is invalid.");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                    errorOccurred = true;
                }

                if (errorOccurred)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Parameter is invalid.");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                    return;
                }

                // Only the MI7 patient id column is selected, filtered by acctid equal to
                // td.Acctid. The patient only needs to be checked for a MI7 id.
                SqlColumnCollection scc = new SqlColumnCollection();
                scc.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.MI7Hl7PatientId), 47, SqlColumn.DataType.String));

                SqlQueryConditionCollection sqcc = new SqlQueryConditionCollection();
                SqlColumn columnAcctid = new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.Acctid), 0, SqlColumn.DataType.Int32);
                sqcc.setColumn(new SqlQueryCondition(new SqlColumnValue(columnAcctid, td.Acctid),
                    SqlQueryCondition.Operator.EqualTo));

                List<Patient> patList = null;
                List<AuditLog_RecordAction.AddWrapper> auditLog = null;
                NORMETOAdmin.Admin.patientSelect(scc, sqcc, out patList, out auditLog);

                // Uses the first returned patient. A missing patient and a patient with an empty
                // MI7 id both end the task without Success.
                Patient tempPat = ValneVo.getValueAtIndex(patList, 0);
                string mi7PatientId = null;
                if (tempPat != null && !string.IsNullOrEmpty(tempPat.Mi7Hl7PatientId))
                    mi7PatientId = tempPat.Mi7Hl7PatientId;
                else
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("This patient doesn't have an associated eClinicalWorks / Mi7 unique patient ID.");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._1_Safe);

                    return;
                }

                // Reached only when every check passed. Callers read Success to know the patient
                // can be exported.
                td.Success = true;
            }

            /// <summary>
            /// Checks the enabled flag, then counts stored hl7_record rows of the listed types for
            /// HIE.MI7 and puts the number in FileHl7RecCount. Success is never set here.
            /// DataHandler reads only the count in its completion.
            /// </summary>
            public static void retrieveHl7ServiceAndGetImportCount(NORMETOTaskData data)
            {
                // Throws a bare Exception when the data is not a TaskData, the same guard used by
                // the other actions.
                if (!(data != null && data is TaskData)) throw new Exception();
                MI7System.Task.TaskData td = (MI7System.Task.TaskData)data;
                StringBuilder sb = null;

                td.IntegrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationEnabled), "enabled");
                if (!td.IntegrationActive)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("MI7 Integrations is not enabled");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._0_Notice);

                    return;
                }

                hl7_record.ObjSqlHandler sqlHandler = new hl7_record.ObjSqlHandler();
                // The list covers every record type handleMessage can give a received message,
                // plus Register_Patient. Every kind of inbound message is therefore included in
                // the count.
                int fileHl7RecCount = sqlHandler.getCount(new List<hl7_record.hl7_record_type>()
                {
                    hl7_record.hl7_record_type.Register_Patient,
                    hl7_record.hl7_record_type.Update_Patient_Data,
                    hl7_record.hl7_record_type.Appointment_Booking,
                    hl7_record.hl7_record_type.Appointment_Modification,
                    hl7_record.hl7_record_type.Appointment_Rescheduling,
                    hl7_record.hl7_record_type.Appointment_Cancellation,
                    hl7_record.hl7_record_type.Appointment_Deletion,
                    hl7_record.hl7_record_type.Rx_New,
                    hl7_record.hl7_record_type.Rx_Update
                }, HIESystem.HIE.MI7, false, td.threadWrap);

                // When the integration is disabled this line is never reached, and the count keeps
                // its default of 0. proc_taskComplete shows no popup for 0.
                td.FileHl7RecCount = fileHl7RecCount;
            }

            /// <summary>
            /// dataArg = TaskData
            /// </summary>
            public static void import(NORMETOTaskData data)
            {
                // Imports one stored record into local data. It checks the flag and settings,
                // re-reads the stored processed flag to refuse a second import, loads the message
                // text into a copy, parses the first message, and imports in order: locations and
                // employees (SIU only), insurance, then patient and appointment. Results go back
                // through the td data-wrapper fields.
                if (!(data != null && data is TaskData)) throw new Exception();
                MI7System.Task.TaskData td = (MI7System.Task.TaskData)data;
                StringBuilder sb = null;

                // Unlike the other actions, a disabled integration is added as an error here
                // rather than as a Notice.
                td.IntegrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationEnabled), "enabled");
                if (!td.IntegrationActive)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("MI7 Integrations is not enabled");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                //load existing settings
                string settingsStr = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationData), "settings");
                if (string.IsNullOrEmpty(settingsStr))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to retrieve settings XML from INI Files->MI7IntegrationData");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                Settings settings = NORMETOAdmin.XmlDeserializeFromString<Settings>(settingsStr);
                if (settings == null)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to deserialize settings XML");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                //validate
                if (!settings.ready())
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("settings are invalid");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                //validate
                if (td.Hl7Rec == null)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Hl7Rec is null");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                // Re-reads only the processed column into td.Hl7Rec. This checks the stored flag
                // rather than the caller's copy, which may be stale when two imports of the same
                // record overlap.
                SqlColumn column = null;
                SqlColumnCollection scc = null;
                scc = new SqlColumnCollection();
                scc.disableAutoColumn = true;
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("processed"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                // A failed refresh stops the import. Importing when the processed flag cannot be
                // checked could duplicate data.
                if (!td.Hl7Rec.sqlSelect<hl7_record>(scc))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to refresh hl7_record to check if it's already been imported.");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }
                else if (td.Hl7Rec.processed)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("The data from this message has already been imported.");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                //retrieve
                hl7_record hl7Rec = new hl7_record();
                // The message columns are loaded into a copy. td.Hl7Rec keeps its current
                // in-memory state while the large XML columns are read.
                hl7Rec.Copy(td.Hl7Rec, true, true);
                scc = new SqlColumnCollection();
                scc.disableAutoColumn = true;
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("hl7_message_xml"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("xml"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                // The return value of this select is not checked here. The msgList check below
                // stops the import when nothing was loaded.
                hl7Rec.sqlSelect<hl7_record>(scc);

                //parse the existing xml into an object
                if (!ValneVo.NotNullOrEmpty(hl7Rec.msgList))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Hl7Rec.msgList is null or empty");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                // A local tracker shared by the import calls, passed by ref, kept apart from
                // td.errorTracker. The summary line for a failed step goes into td.errorTracker.
                NORMETOErrorTracker errorTracker = null;
                normeto.libs.HL7.Hl7ImportDataWrapper importDataWrap = null;
                CYDERO.Parser hl7Parser = new CYDERO.Parser();
                // Only the first message in msgList is parsed. Every step below reads from this
                // one parsed message.
                CYDERO.HL7Message msg = hl7Parser.run(hl7Rec.msgList[0].Message);

                normeto.libs.Import.LocationDataWrapper locDataWrap = null;
                normeto.libs.Import.EmployeeDataWrapper docDataWrap = null;

                //import message to local system
                if (msg.msgType.Equals(CYDERO.HL7Message.MessageType.SIU))
                {
                    //locations
                    importDataWrap = new normeto.libs.HL7.Hl7ImportDataWrapper(Import.Import.ImportMethod.EClinicalWorksXMI7);
                    // Only SIU messages import locations and employees. For other message types
                    // locDataWrap and docDataWrap stay null and are returned as null in td. Each
                    // step uses a fresh import wrapper and its own timestamp.
                    locDataWrap = new normeto.libs.Import.LocationDataWrapper(td.errorTracker);

                    DateTime now = NORMETOClock.getNow();
                    if (!importDataWrap.importFromHl7Msg(locDataWrap, new List<Import.Import.DataType>() { Import.Import.DataType.Location }, msg, now, ref errorTracker))
                    {
                        sb = new StringBuilder();
                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to import location data from hl7_record (" + hl7Rec.ToString() + ")");

                        NORMETOLog.printToLog(sb.ToString());
                        NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                        return;
                    }

                    //schedulers / appointment types
                    importDataWrap = new normeto.libs.HL7.Hl7ImportDataWrapper(Import.Import.ImportMethod.EClinicalWorksXMI7);
                    docDataWrap = new normeto.libs.Import.EmployeeDataWrapper(td.errorTracker);

                    now = NORMETOClock.getNow();
                    if (!importDataWrap.importFromHl7Msg(docDataWrap, new List<Import.Import.DataType>() { Import.Import.DataType.Employee }, msg, now, ref errorTracker))
                    {
                        sb = new StringBuilder();
                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to import provider data from hl7_record (" + hl7Rec.ToString() + ")");

                        NORMETOLog.printToLog(sb.ToString());
                        NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                        return;
                    }
                }

                //import insurances
                importDataWrap = new normeto.libs.HL7.Hl7ImportDataWrapper(Import.Import.ImportMethod.EClinicalWorksXMI7);
                // The insurance collection is given the two matchers below. They link insurance
                // and plans from the message to existing records by their MI7 ids, and mark
                // matched entries so they are not saved again.
                Import.InsuranceDataWrapperCollection insDataWrapColl = new Import.InsuranceDataWrapperCollection(Import.Import.Mode.GetIds,
                    new Import.InsuranceDataWrapperCollection.MatchInsToExisting(import_matchInsToExisting), new Import.InsuranceDataWrapperCollection.MatchInsPlanToExisting(import_matchInsPlanToExisting), null);
                DateTime dateTime = NORMETOClock.getNow();
                if (!importDataWrap.importFromHl7Msg(insDataWrapColl, new List<Import.Import.DataType>() { Import.Import.DataType.Insurance }, msg, dateTime, ref errorTracker))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to import insurance data from hl7_record (" + hl7Rec.ToString() + ")");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                    return;
                }

                // Second pass over the same collection. The GetIds pass above resolves ids through
                // the matchers, and this pass imports with those links in place. Both passes use
                // the same dateTime.
                insDataWrapColl.mode = Import.Import.Mode.Import;
                if (!importDataWrap.importFromHl7Msg(insDataWrapColl, new List<Import.Import.DataType>() { Import.Import.DataType.Insurance }, msg, dateTime, ref errorTracker))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to import insurance data from hl7_record (" + hl7Rec.ToString() + ")");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                    return;
                }

                // The patient wrapper is built with td.errorTracker, so a tracker is created here
                // when none exists.
                if (td.errorTracker == null) td.errorTracker = new NORMETOErrorTracker();
                Import.PatientDataWrapper patDataWrap = new Import.PatientDataWrapper(td.errorTracker);
                // acctid and insid from the message are ignored. The patient is tied to insurance
                // through insDataWrapColl from the two passes above.
                patDataWrap.ignoreAcctid = true;
                patDataWrap.ignoreInsid = true;
                patDataWrap.insDataWrapColl = insDataWrapColl;

                importDataWrap = new normeto.libs.HL7.Hl7ImportDataWrapper(Import.Import.ImportMethod.EClinicalWorksXMI7);
                dateTime = NORMETOClock.getNow();

                // New active patient that carries the record's MI7 patient id. The import fills
                // the rest of its fields from the message.
                Patient pat = new Patient();
                pat.active = true;
                patDataWrap.pat = pat;
                pat.Mi7Hl7PatientId = hl7Rec.patientId;
                // The local tracker is reset, so entries from the insurance passes do not carry
                // into the patient step.
                errorTracker = null;
                // Patient and appointment data are imported in one call from the same message.
                if (!importDataWrap.importFromHl7Msg(patDataWrap, new List<Import.Import.DataType>() { Import.Import.DataType.Patient, Import.Import.DataType.Appointment }, msg, dateTime, ref errorTracker))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to import patient data from from hl7_record (" + hl7Rec.ToString() + ")");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                    return;
                }

                // Every step has passed once this point is reached. Results go back only through
                // these fields; Success is not set in this action.
                td.locDataWrap = locDataWrap;
                td.docDataWrap = docDataWrap;
                td.patDataWrap = patDataWrap;
                td.insDataWrapList = insDataWrapColl.insDataWrapList;
                return;
            }

            /// <summary>
            /// Matcher for an insurance company, called by InsuranceDataWrapperCollection. It
            /// returns false, with a tracker entry, only when the wrapper or its idStr is missing.
            /// Otherwise it looks up an existing insurance by that id, with no plan id. A match is
            /// attached and marked not to be saved again. No match returns true and leaves the
            /// wrapper alone, so the result means "no error", not "matched".
            /// </summary>
            public static bool import_matchInsToExisting(Import.InsuranceDataWrapper insDataWrap, ref NORMETOErrorTracker errorTracker)
            {
                StringBuilder sb = null;

                if (insDataWrap == null)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("insDataWrap is null");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._3_Unsafe);

                    return false;
                }

                if (string.IsNullOrEmpty(insDataWrap.idStr))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("insDataWrap.idStr is null or empty");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._3_Unsafe);

                    return false;
                }

                // A null plan argument asks for the company-level record only.
                // import_matchInsPlanToExisting passes both ids.
                Insurance checkIns = NORMETOAdmin.Admin.getIns_mi7Ids(insDataWrap.idStr, null);
                if (checkIns != null)
                {
                    insDataWrap.ins = checkIns;
                    insDataWrap.shouldSave = false;
                }

                // Reached whether or not a record was found. The caller tells the cases apart by
                // whether ins was set.
                return true;
            }

            /// <summary>
            /// Matcher for an insurance plan. It needs its own idStr and its parent company's
            /// idStr, and returns false with a tracker entry when either is missing. A record found
            /// with both ids is put in insPlan and marked not to be saved again. No match still
            /// returns true.
            /// </summary>
            public static bool import_matchInsPlanToExisting(Import.InsurancePlanDataWrapper insPlanDataWrap, ref NORMETOErrorTracker errorTracker)
            {
                StringBuilder sb = null;

                if (insPlanDataWrap == null)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("insPlanDataWrap is null");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._3_Unsafe);

                    return false;
                }

                if (insPlanDataWrap.parentInsDataWrap == null)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("insPlanDataWrap.parentInsDataWrap is null");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._3_Unsafe);

                    return false;
                }

                if (string.IsNullOrEmpty(insPlanDataWrap.parentInsDataWrap.idStr))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("insPlanDataWrap.parentInsDataWrap.idStr is null or empty");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._3_Unsafe);

                    return false;
                }

                if (string.IsNullOrEmpty(insPlanDataWrap.idStr))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("insPlanDataWrap.idStr is null or empty");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._3_Unsafe);

                    return false;
                }

                // The lookup result is an Insurance, and it is stored in insPlan. Plans and
                // companies come from the same lookup, keyed by company id plus plan id.
                Insurance checkIns = NORMETOAdmin.Admin.getIns_mi7Ids(insPlanDataWrap.parentInsDataWrap.idStr, insPlanDataWrap.idStr);
                if (checkIns != null)
                {
                    insPlanDataWrap.insPlan = checkIns;
                    insPlanDataWrap.shouldSave = false;
                }

                return true;
            }

            /// <summary>
            /// dataArg = TaskData
            /// </summary>
            public static void submitPatientFiles(NORMETOTaskData data)
            {
                // Sends the patient-page and record-page print files as HL7 MDM T02 messages. It
                // runs the same flag, settings, address, acctid and MI7 id checks as
                // checkIntegrationAndPatient, but does not check ExportOnMedRecComplete. For each
                // file that exists it builds a message, writes it to the temp folder and sends it
                // to the remote listener, returning at the first failure. Success is set after
                // each file that is sent.
                if (!(data != null && data is TaskData)) throw new Exception();
                MI7System.Task.TaskData td = (MI7System.Task.TaskData)data;
                StringBuilder sb = null;

                td.IntegrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationEnabled), "enabled");
                if (!td.IntegrationActive)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("MI7 Integration is not enabled");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._0_Notice);

                    return;
                }

                //load existing settings
                string settingsStr = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationData), "settings");
                if (string.IsNullOrEmpty(settingsStr))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to retrieve settings XML from INI Files->MI7IntegrationData");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                Settings settings = NORMETOAdmin.XmlDeserializeFromString<Settings>(settingsStr);
                if (settings == null)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to deserialize settings XML");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                //validate
                if (!settings.ready())
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("settings are invalid");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                //check valid ip and port
                IPAddress remoteIpAddress = null;
                bool remoteAddressIsValid = IPAddress.TryParse(settings.RemoteListenerIp, out remoteIpAddress);
                int remotePort = settings.RemoteListenerPort.Value;

                IPAddress localIpAddress = null;
                bool localAddressIsValid = IPAddress.TryParse(settings.LocalListenerIp, out localIpAddress);
                int localPort = settings.LocalListenerPort.Value;

                if (!remoteAddressIsValid || !localAddressIsValid)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("settings are invalid - remote and/or local IP address is invalid");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), true);

                    return;
                }

                bool errorOccurred = false;
                if (td.Acctid < 1)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Patient acctid is invalid.");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                    errorOccurred = true;
                }

                if (errorOccurred)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Parameter is invalid.");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                    return;
                }

                SqlColumnCollection scc = new SqlColumnCollection();
                scc.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.MI7Hl7PatientId), 47, SqlColumn.DataType.String));

                SqlQueryConditionCollection sqcc = new SqlQueryConditionCollection();
                SqlColumn columnAcctid = new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.Acctid), 0, SqlColumn.DataType.Int32);
                sqcc.setColumn(new SqlQueryCondition(new SqlColumnValue(columnAcctid, td.Acctid),
                    SqlQueryCondition.Operator.EqualTo));

                List<Patient> patList = null;
                List<AuditLog_RecordAction.AddWrapper> auditLog = null;
                NORMETOAdmin.Admin.patientSelect(scc, sqcc, out patList, out auditLog);

                Patient tempPat = ValneVo.getValueAtIndex(patList, 0);
                string mi7PatientId = null;
                if (tempPat != null && !string.IsNullOrEmpty(tempPat.Mi7Hl7PatientId))
                    mi7PatientId = tempPat.Mi7Hl7PatientId;
                else
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("This patient doesn't have an associated eClinicalWorks / Mi7 unique patient ID.");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._1_Safe);

                    return;
                }

                // Loads the patient by acctid with the "Patient" sub-data type. The MI7 id found
                // above is then put on the loaded patient, because the generator writes it to PID.
                List<string> subDataTypeList = new List<string>();
                ValneVo.InsertIntoSortedList(ref subDataTypeList, "Patient", NORMETOString.CompareNormal());
                PatientWithInfo patW = new PatientWithInfo(td.Acctid, true, subDataTypeList);
                patW.pat.Mi7Hl7PatientId = mi7PatientId;

                //name, sourceFile, type, description
                List<string[]> list_nameFilePathType = null;
                // Each entry is {file name, full path, type tag, description}. Missing or empty
                // paths are skipped. When neither file exists the list stays null, and the method
                // ends with no message, no error entry and no Success.
                if (!string.IsNullOrEmpty(td.PatPage_print_filePath) && System.IO.File.Exists(td.PatPage_print_filePath))
                {
                    string[] nameFilePathType = new string[] { System.IO.Path.GetFileName(td.PatPage_print_filePath), td.PatPage_print_filePath, "patPagePrint", "Crystal Patient Page" };
                    ValneVo.Add(ref list_nameFilePathType, nameFilePathType);
                }
                if (!string.IsNullOrEmpty(td.RecPage_print_filePath) && System.IO.File.Exists(td.RecPage_print_filePath))
                {
                    // The record-page description adds medRecDate formatted as MMddyyyy. This path
                    // reads medRecDate.Value, so it expects a date whenever a record-page file is
                    // given.
                    string[] nameFilePathType = new string[] { System.IO.Path.GetFileName(td.RecPage_print_filePath), td.RecPage_print_filePath, "recPagePrint", "Crystal Record Page - " + td.medRecDate.Value.ToString("MMddyyyy") };
                    ValneVo.Add(ref list_nameFilePathType, nameFilePathType);
                }

                if (ValneVo.NotNullOrEmpty(list_nameFilePathType))
                {
                    foreach (string[] nameFilePathType in list_nameFilePathType)
                    {
                        string name = nameFilePathType[0];
                        string filePath = nameFilePathType[1];
                        string type = nameFilePathType[2];
                        string description = nameFilePathType[3];

                        // A fresh generator is made for each file. The company comes from
                        // Admin.getComp and is used for the facility field in the MDM header.
                        SubHL7MessageGenerator hl7Gen = new SubHL7MessageGenerator(HL7MessageGenerator.GeneratorType.Nhapi, null, NORMETOAdmin.Admin.getComp(), td.errorTracker);
                        hl7Gen.set(HL7Action.ActionType.Create, settings, patW, td.DocEmpid, td.Locid, name, filePath, description, HL72xMessageType.MDM);
                        HL7MessageGenerator.Output gmOut = null;
                        if (!hl7Gen.createHL72xMessage(out gmOut))
                        {
                            sb = new StringBuilder();
                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to generate MDM T02 message.");

                            NORMETOLog.printToLog(sb.ToString());
                            NORMETOErrorTracker.addStr(td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                            return;
                        }
                        // Removes the "BLANK" placeholders that generateHL72xMessage puts in
                        // PID-16 and the referring doctor id. Those fields are therefore sent
                        // empty.
                        gmOut.msg = gmOut.msg.Replace("BLANK", string.Empty);

                        // The folder is created once per file, inside the loop, before the write.
                        string tempDirPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MI7System.temp_directory_name);
                        if (!RennoZa.createDirectory(tempDirPath, true, 60000L, ref td.errorTracker, td.threadWrap))
                        {
                            sb = new StringBuilder();
                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to create temporary folder to store generated messages.");

                            NORMETOLog.printToLog(sb.ToString());
                            NORMETOErrorTracker.addStr(td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._3_Unsafe);

                            return;
                        }

                        // Example: acctid 42 and type patPagePrint give
                        // "mdmT02Msg_42_patPagePrint_" plus a 14-digit local timestamp plus
                        // ".txt". The type tag keeps the two files apart when both are written in
                        // the same second.
                        string msgFileName = "mdmT02Msg_" + td.Acctid.ToString() + "_" + type + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
                        string msgFilePath = System.IO.Path.Combine(tempDirPath, msgFileName);
                        try
                        {
                            System.IO.File.WriteAllText(msgFilePath, gmOut.msg);
                        }
                        catch (Exception)
                        {
                            sb = new StringBuilder();
                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to write HL7 MDM T02 message to file.");

                            NORMETOLog.printToLog(sb.ToString());
                            NORMETOErrorTracker.addStr(td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._3_Unsafe);

                            return;
                        }

                        // With the debug INI setting on, the full message text is logged;
                        // otherwise only a short line is logged.
                        if (IniSettings.GetIniValue<bool>(IniSettings.Settings.MI7Integration_Debug, null, null))
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Sending following HL7 Message: " + Environment.NewLine + gmOut.msg);
                        else NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Sending HL7 message to listener");

                        // The remote address goes in as raw bytes.
                        // submitFile_sendMessage_handleResponse is passed as the result handler,
                        // and sendMessage returns the success flag from the publisher.
                        if (!MI7System.sendMessage(remoteIpAddress.GetAddressBytes(), remotePort, gmOut.msg, new HL7Listener.Publisher.HandleResult(submitFile_sendMessage_handleResponse)))
                        {
                            sb = new StringBuilder();
                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to send MDM T02 message to eClinicalWorks / Mi7");

                            NORMETOLog.printToLog(sb.ToString());
                            NORMETOErrorTracker.addStr(td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._3_Unsafe);

                            return;
                        }

                        // Added once for each file sent, so a successful two-file run leaves two
                        // notices.
                        NORMETOErrorTracker.addStr(td.errorTracker, "Successfully submitted HL7 MDM T02 message to eClinicalWorks / Mi7.", NORMETOErrorTracker.Item.Level._0_Notice);
                        td.Success = true;
                    }
                }
            }

            /// <summary>
            /// Result handler for sends from submitPatientFiles. It logs the reply and any
            /// exception. success is true only when a non-empty reply came with no exception,
            /// parses as HL7, and has MSA-1 exactly "AA". An empty reply, an exception, a parse
            /// failure or any other code leaves success false.
            /// </summary>
            public static void submitFile_sendMessage_handleResponse(string message, Exception ex, object arg, out bool success)
            {
                success = false;

                if (!string.IsNullOrEmpty(message)) NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Received following response: " + Environment.NewLine + message);
                else NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "No response");

                if (ex != null) NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Exception Caught: " + NORMETO_System_Exception.printMessage(ex, false));

                // Nothing is parsed when there is no reply text or when the send raised an
                // exception.
                if (string.IsNullOrEmpty(message) || ex != null) return;

                CYDERO.Parser hl7Parser = new CYDERO.Parser();
                CYDERO.HL7Message ackMsg = hl7Parser.run(message);
                if (ackMsg == null)
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Failed to parse reponse into HL7");
                    return;
                }

                //validate for AA response from eCW stating they've successfully retrieved the file
                string ackCode = ackMsg.getFieldValue(CYDERO.HL7SegmentType.SegmentType.MSA, null, new int?[] { 1 });
                // Ordinal, case-sensitive comparison, so "aa" or a null field counts as negative.
                if (string.Equals(ackCode, "AA"))
                {
                    success = true;
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Received positive ACK");
                }
                else NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Received negative ACK");
            }

            /// <summary>
            /// Fills caller-owned containers for a record list view. It clears the record
            /// container, selects records by type, HIE, imported flag and date range, and parses
            /// demographics. It then builds a sorted list of MI7 patient ids, loads any local
            /// patients for those ids not yet cached, and finally orders records by name similarity
            /// to the search text or by date, newest first.
            /// </summary>
            public static void retrieveHl7Records(NORMETOTaskData data)
            {
                if (!(data != null && data is TaskData)) throw new Exception();
                MI7System.Task.TaskData td = (MI7System.Task.TaskData)data;
                StringBuilder sb = null;
                
                // All three containers must be supplied and at least one record type given,
                // because the action writes into the caller's objects rather than creating its
                // own.
                if (td.Hl7RecListCont == null ||
                    td.UniquePatientIdList == null ||
                    td.PatIdSortedList == null ||
                    !ValneVo.NotNullOrEmpty(td.Hl7RecordTypeList))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("invalid parameter");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._3_Unsafe);

                    return;
                }

                hl7_record.ListContainer hl7RecListCont = td.Hl7RecListCont;
                // Cleared first, so calling this again with the same container replaces the rows
                // rather than adding to them.
                hl7RecListCont.clear();

                // The select includes the message XML columns. Each record then carries its
                // message text for parsePatientDemographics.
                SqlColumnCollection scc = new SqlColumnCollection();
                SqlColumn column = null;
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("type"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("hie_type"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("processed"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("processing_error"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("processing_error_msg"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_id"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("hl7_message_xml"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("xml"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                scc.setColumn(column);

                // Filters by the requested record types, HIE.MI7, td.Imported and the optional
                // start and end dates. The nulls leave the other filters unset.
                hl7RecListCont.select(scc, null, null, null, td.Hl7RecordTypeList, HIESystem.HIE.MI7, td.Imported, null, null, null, td.StartDate, td.EndDate, false);
                if (NORMETOObjectListContainer_Base<hl7_record>.NotNullOrEmpty(hl7RecListCont))
                {
                    foreach (hl7_record hl7Rec in hl7RecListCont.list)
                        hl7Rec.parsePatientDemographics();
                }
                //sort records into list of unique mi7 patient ids
                List<Patient> patIdSortedList = td.PatIdSortedList;
                List<string> uniquePatientIdList = td.UniquePatientIdList;
                // The id list is rebuilt each call, but patIdSortedList is kept. Patients loaded
                // by earlier calls act as a cache and are not queried again.
                ValneVo.Clear(uniquePatientIdList);
                if (NORMETOObjectListContainer_Base<hl7_record>.NotNullOrEmpty(hl7RecListCont))
                {
                    foreach (hl7_record hl7Rec in hl7RecListCont.list)
                    {
                        // Records without a MI7 patient id are left out of the id list. They can
                        // never match a local patient.
                        if (hl7Rec.patientId == null) continue;
                        ValneVo.InsertIntoSortedList(ref uniquePatientIdList, hl7Rec.patientId, NORMETOString.CompareNormal());
                    }
                }

                if (ValneVo.NotNullOrEmpty(uniquePatientIdList))
                {
                    // Works on a copy so uniquePatientIdList keeps every id for the caller. The
                    // loop runs from the end so RemoveAt does not shift entries still to be
                    // checked.
                    List<string> tempList = ValneVo.getNewList<string>(uniquePatientIdList);
                    for (int i = tempList.Count - 1; i >= 0; i--)
                    {
                        Patient matchWrap = new Patient();
                        matchWrap.Mi7Hl7PatientId = tempList[i];
                        Patient checkMatchWrap = ValneVo.SearchList_GetFirstMatching(matchWrap, patIdSortedList, Patient.CompareMi7Hl7PatientId());
                        if (checkMatchWrap != null) ValneVo.RemoveAt(tempList, i);
                    }

                    if (ValneVo.NotNullOrEmpty(tempList))
                    {
                        do
                        {
                            // Ids are taken from the front of tempList in blocks of 100 and
                            // removed, so each query's IN list holds at most 100 values. The loop
                            // ends when tempList is empty.
                            List<string> mi7IdRange = ValneVo.GetRange(tempList, 0, 100);
                            ValneVo.RemoveRange(tempList, 0, 100);

                            scc = new SqlColumnCollection();
                            scc.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.MI7Hl7PatientId), 47, SqlColumn.DataType.String));
                            scc.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.Acctid), 0, SqlColumn.DataType.Int32));
                            scc.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.FirstName), 3, SqlColumn.DataType.String));
                            scc.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.LastName), 2, SqlColumn.DataType.String));
                            scc.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.MiddleName), 4, SqlColumn.DataType.String));
                            scc.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.Suffix), 11, SqlColumn.DataType.String));
                            scc.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.Nickname), 15, SqlColumn.DataType.String));
                            scc.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.Sex), 10, SqlColumn.DataType.Char));
                            scc.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.Birthday), 17, SqlColumn.DataType.DateTime));

                            SqlQueryConditionCollection sqcc = new SqlQueryConditionCollection();
                            column = new SqlColumn(MeldeVo.GetEnumDescription(Patient.SqlTableFields.MI7Hl7PatientId), 47, SqlColumn.DataType.String);
                            // The IN condition needs its values as a list of object.
                            List<object> lo = ListUtil.convertListToListOfObject<string>(mi7IdRange);
                            sqcc.setColumn(new SqlQueryCondition(new SqlColumnValue(column, lo),
                                SqlQueryCondition.Operator.In));

                            List<Patient> patList = null;
                            List<AuditLog_RecordAction.AddWrapper> auditLog = null;
                            NORMETOAdmin.Admin.patientSelect(scc, sqcc, out patList, out auditLog);
                            // New patients are merged into the caller's list in the order of the
                            // same MI7-id comparer used for lookups above, so later calls can find
                            // them.
                            ValneVo.InsertListIntoSortedList(ref patIdSortedList, patList, Patient.CompareMi7Hl7PatientId());
                        } while (ValneVo.NotNullOrEmpty(tempList));
                    }
                }

                //Search & Sort
                if (!string.IsNullOrEmpty(td.SearchText) && NORMETOObjectListContainer_Base<hl7_record>.NotNullOrEmpty(hl7RecListCont))
                {
                    // Records are put in id order before scoring. getScoreSortedList later gets
                    // the same CompareId comparer to match scores to records.
                    hl7RecListCont.sort(NORMETOObject.CompareId(), true);

                    // Turns a key made by getUniqueId back into a record. Keys are
                    // "sourceTableNumber-id". A key that does not split into exactly two integer
                    // parts gives null. Example: "3-1057" gives sourceTableNumber 3 and id 1057,
                    // while "3" or "a-b" give null.
                    SimilarityUtility.GetCriteriaValue getCriteriaValue = arg =>
                    {
                        if (arg == null || string.IsNullOrEmpty(arg.key)) return null;
                        List<string> tempList = NORMETOString.Split(arg.key, new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                        if (ValneVo.getCount(tempList) != 2) return null;
                        long parsedId = -1;
                        if (!long.TryParse(tempList[0], out parsedId)) return null;
                        long id = -1;
                        if (!long.TryParse(tempList[1], out id)) return null;

                        hl7_record hl7Rec = new hl7_record();
                        hl7Rec.sourceTableNumber = parsedId;
                        hl7Rec.id = id;
                        return hl7Rec;
                    };

                    // Builds the key that getCriteriaValue parses. It reads id.Value, so every
                    // listed record is expected to have an id.
                    SimilarityUtility.GetUniqueId getUniqueId = arg =>
                    {
                        if (arg == null || !(arg is hl7_record)) return null;
                        hl7_record hl7Rec = (hl7_record)arg;
                        return hl7Rec.sourceTableNumber.ToString() + "-" + hl7Rec.id.Value.ToString();
                    };

                    // Builds "Last, First Middle" from the parsed demographics. The middle name is
                    // added only after a first name, and the comma only when a last name came
                    // before. Examples: Doe/Jane/Q gives "Doe, Jane Q", a first name of Jane alone
                    // gives "Jane", and a middle name alone gives "".
                    SimilarityUtility.GetString getString = arg =>
                    {
                        if (arg == null || !(arg is hl7_record)) return null;
                        hl7_record hl7Rec = (hl7_record)arg;

                        StringBuilder nameSb = new StringBuilder();
                        //name
                        if (!string.IsNullOrEmpty(hl7Rec.patientLastName)) nameSb.Append(hl7Rec.patientLastName);
                        if (!string.IsNullOrEmpty(hl7Rec.patientFirstName))
                        {
                            if (nameSb.Length > 0) nameSb.Append(", ");
                            nameSb.Append(hl7Rec.patientFirstName);
                            if (!string.IsNullOrEmpty(hl7Rec.patientMiddleName)) nameSb.Append(" ").Append(hl7Rec.patientMiddleName);
                        }
                        return nameSb.ToString();
                    };

                    // The search text is stored as the last name, so getString on this probe
                    // returns the raw search text. That text is compared against each record's
                    // full name string.
                    hl7_record searchHl7Rec = new hl7_record();
                    searchHl7Rec.patientLastName = td.SearchText;

                    SimilarityUtility.SimilarityScoreValuePairCollection<hl7_record> scoreList = SimilarityUtility.calculateSimilarity<hl7_record>(getCriteriaValue, getUniqueId, getString, searchHl7Rec, hl7RecListCont.list);
                    // A null score list leaves the records in the id order set above.
                    if (scoreList != null)
                    {
                        hl7RecListCont.list = scoreList.getScoreSortedList(hl7RecListCont.list, NORMETOObject.CompareId());
                    }
                }
                else
                {
                    // With no search text the list is shown newest first.
                    hl7RecListCont.sort(NORMETOObject.CompareDateDesc(), true);
                }
            }

            /// <summary>
            /// Queue action run for each HandleReceivedMessage_QueueItem. It always tries to leave
            /// an ACK in hrmQi.response. It sends AR with the item's error text when settings are
            /// missing, the item has no record, either listener address cannot be resolved, or the
            /// record insert fails. Otherwise it sends AA for a successful item and AR for a failed
            /// one. A wrong data or item type throws.
            /// </summary>
            public static void handleReceivedMessage(NORMETOTaskData data, QueueItem queueItem)
            {
                if (!(data != null && data is TaskData &&
                    queueItem != null && queueItem is HandleReceivedMessage_QueueItem)) throw new Exception();
                MI7System.Task.TaskData td = (MI7System.Task.TaskData)data;
                HandleReceivedMessage_QueueItem hrmQi = (HandleReceivedMessage_QueueItem)queueItem;
                StringBuilder sb = null;
                if (td == null || hrmQi == null)
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: critical error, throwing exception");
                    throw new Exception();
                }

                HL7MessageGenerator.Output gmOut = null;
                // No company is passed, because the ACK branch of generateHL72xMessage reads no
                // company data.
                SubHL7MessageGenerator hl7Gen = new SubHL7MessageGenerator(HL7MessageGenerator.GeneratorType.Nhapi, null, null, td.errorTracker);
                if (td.SettingsProp == null)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("settings is null");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                    // For an item that arrived as a success, importErrorMessage is null, so this
                    // AR carries no text.
                    hl7Gen.set(HL72xMessageType.ACK, hrmQi.originalMessageControlId, "AR", hrmQi.importErrorMessage);
                    if (!hl7Gen.createHL72xMessage(out gmOut))
                    {
                        sb = new StringBuilder();
                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("failed to create ACK response message");

                        NORMETOLog.printToLog(sb.ToString());
                        NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);
                    }
                    else hrmQi.response = gmOut.msg;
                    return;
                }

                if (hrmQi.hl7Rec == null)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("hl7Rec is null");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                    hl7Gen.set(HL72xMessageType.ACK, hrmQi.originalMessageControlId, "AR", hrmQi.importErrorMessage);
                    if (!hl7Gen.createHL72xMessage(out gmOut))
                    {
                        sb = new StringBuilder();
                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("failed to create ACK response message");

                        NORMETOLog.printToLog(sb.ToString());
                        NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);
                    }
                    else hrmQi.response = gmOut.msg;
                    return;
                }

                IPAddress remoteIpAddress = null;
                bool remoteAddressIsValid = IPAddress.TryParse(td.SettingsProp.RemoteListenerIp, out remoteIpAddress);
                // A value that is not a literal IP address is treated as a host name, and the
                // first address it resolves to is used. An empty lookup leaves the address
                // invalid.
                if (!remoteAddressIsValid)
                {
                    IPAddress[] tempIpAddressesArray = BasicUtilities.getIpAddressesForHostName(td.SettingsProp.RemoteListenerIp);
                    remoteIpAddress = NORMETOArray.getItemAtIndex(tempIpAddressesArray, 0);

                    remoteAddressIsValid = remoteIpAddress != null;
                }
                int remotePort = td.SettingsProp.RemoteListenerPort.Value;

                IPAddress localIpAddress = null;
                bool localAddressIsValid = IPAddress.TryParse(td.SettingsProp.LocalListenerIp, out localIpAddress);
                if (!localAddressIsValid)
                {
                    IPAddress[] tempIpAddressesArray = BasicUtilities.getIpAddressesForHostName(td.SettingsProp.LocalListenerIp);
                    localIpAddress = NORMETOArray.getItemAtIndex(tempIpAddressesArray, 0);

                    localAddressIsValid = localIpAddress != null;
                }
                int localPort = td.SettingsProp.LocalListenerPort.Value;

                if (!remoteAddressIsValid || !localAddressIsValid)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("settings are invalid - remote and/or local address is invalid");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                    hl7Gen.set(HL72xMessageType.ACK, hrmQi.originalMessageControlId, "AR", hrmQi.importErrorMessage);
                    if (!hl7Gen.createHL72xMessage(out gmOut))
                    {
                        sb = new StringBuilder();
                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("failed to create ACK response message");

                        NORMETOLog.printToLog(sb.ToString());
                        NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);
                    }
                    else hrmQi.response = gmOut.msg;
                    return;
                }

                // Only items marked successful are stored. Rejected messages get an AR and nothing
                // is written to the database.
                if (hrmQi.hl7Rec != null && hrmQi.importSuccess)
                {
                    //save to database
                    if (!hrmQi.hl7Rec.sqlInsert<hl7_record>(true))
                    {
                        sb = new StringBuilder();
                        sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to insert hl7_record (" + hrmQi.hl7Rec.ToString() + ")");

                        NORMETOLog.printToLog(sb.ToString());
                        NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                        hl7Gen.set(HL72xMessageType.ACK, hrmQi.originalMessageControlId, "AR", hrmQi.importErrorMessage);
                        if (!hl7Gen.createHL72xMessage(out gmOut))
                        {
                            sb = new StringBuilder();
                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("failed to create ACK response message");

                            NORMETOLog.printToLog(sb.ToString());
                            NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);
                        }
                        else hrmQi.response = gmOut.msg;
                        return;
                    }
                }

                // The reply code follows importSuccess. For items rejected before MSH-10 was read,
                // the original control id is null.
                hl7Gen.set(HL72xMessageType.ACK, hrmQi.originalMessageControlId, hrmQi.importSuccess ? "AA" : "AR", hrmQi.importErrorMessage);
                if (!hl7Gen.createHL72xMessage(out gmOut))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("failed to create ACK response message");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref td.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);
                }
                else hrmQi.response = gmOut.msg;
            }

            /// <summary>
            /// Completion shared by the Task actions. A non-TaskData argument is ignored without
            /// error.
            /// </summary>
            public static void taskCompleted(NORMETOTaskData data)
            {
                if (!(data != null && data is TaskData)) return;
                MI7System.Task.TaskData td = (MI7System.Task.TaskData)data;

                if (td.TaskCompleteProp != null)
                {
                    // The callback always runs except for RetrieveHl7ServiceAndCheckPatient, which
                    // calls it only when the action found the integration enabled.
                    if (!td.TaskProp.Equals(TaskType.RetrieveHl7ServiceAndCheckPatient) || td.IntegrationActive) td.TaskCompleteProp(td);
                }
            }
            #endregion
        }

        /// <summary>
        /// NHapi-based builder for the three MI7 message kinds. Callers pick one set overload to
        /// load the state for a message kind, then call createHL72xMessage. generateHL72xMessage
        /// builds the NHapi v2.3.1 message into nhapiMsg, or records errors on msgWrap and leaves
        /// nhapiMsg unset.
        /// </summary>
        public class SubHL7MessageGenerator : HIESystem.HL7MessageGenerator
        {
            private MI7System.Settings settings;
            private Nullable<int> docEmpid;
            private Nullable<int> locid;
            private Schedule appt;
            private Invoice inv;
            //used for MDM messages only
            public string fileDescription;
            /// <summary>
            /// fileName and filePath are read only when building MDM. fileName is written to TXA
            /// and ED, and filePath is read as the attachment.
            /// </summary>
            private string fileName;
            private string filePath;
            //used for ACK messages only
            private string origMsgCtrlId;
            /// <summary>
            /// ACK-only state. ackCode goes to MSA-1, origMsgCtrlId to MSA-2 and ackTextMsg to
            /// MSA-3.
            /// </summary>
            private string ackCode;
            private string ackTextMsg;

            public SubHL7MessageGenerator(GeneratorType generatorType, string serviceSettingsXml, Company comp, NORMETOErrorTracker errorTracker) : base(generatorType, serviceSettingsXml, comp, errorTracker)
            {

            }

            /// <summary>
            /// DFT setup: base patient and message type, then settings, appointment and the invoice
            /// whose lines become FT1 segments.
            /// </summary>
            public void set(HL7Action.ActionType action, MI7System.Settings settings, PatientWithInfo patW, Schedule appt, Invoice inv, HL72xMessageType msgType)
            {
                set(action, patW, msgType);
                this.settings = settings;
                this.appt = appt;
                this.inv = inv;
            }

            /// <summary>
            /// MDM setup: base patient and message type, plus the attending doctor id, the location
            /// and the file to attach.
            /// </summary>
            public void set(HL7Action.ActionType action, MI7System.Settings settings, PatientWithInfo patW, Nullable<int> docEmpid, Nullable<int> locid, string fileName, string filePath, string fileDescription, HL72xMessageType msgType)
            {
                set(action, patW, msgType);
                this.settings = settings;
                this.docEmpid = docEmpid;
                this.locid = locid;
                this.fileName = fileName;
                this.filePath = filePath;
                this.fileDescription = fileDescription;
            }

            /// <summary>
            /// ACK setup. It does not call the base set, so patient state is not touched; only
            /// msgType and the three MSA values are set.
            /// </summary>
            public void set(HL72xMessageType msgType, string origMsgCtrlId, string ackCode, string ackTextMsg)
            {
                this.msgType = msgType;
                this.origMsgCtrlId = origMsgCtrlId;
                this.ackCode = ackCode;
                this.ackTextMsg = ackTextMsg;
            }

            /// <summary>
            /// Builds the message for msgType. DFT checks patient and invoice, adds every problem
            /// to msgWrap, and stops if any was found. MDM checks only the patient. ACK has no
            /// checks. The DFT block is a separate if, but a DFT msgType matches neither of the
            /// branches after it.
            /// </summary>
            protected override void generateHL72xMessage()
            {
                bool errorOccurred = false;
                // The invoice must have an invoice number of at least 1 and at least one
                // transaction or payment.
                if (msgType.Equals(HL72xMessageType.DFT))
                {
                    if (patW == null)
                    {
                        msgWrap.addError("patW is null", HL7MessageWrapper.ErrorType.Error);
                        errorOccurred = true;
                    }
                    else if (patW.pat == null)
                    {
                        msgWrap.addError("patW.pat is null", HL7MessageWrapper.ErrorType.Error);
                        errorOccurred = true;
                    }

                    if (inv == null)
                    {
                        msgWrap.addError("inv is null", HL7MessageWrapper.ErrorType.Error);
                        errorOccurred = true;
                    }
                    else
                    {
                        if (inv.invoice < 1)
                        {
                            msgWrap.addError("inv.invoice is invalid", HL7MessageWrapper.ErrorType.Error);
                            errorOccurred = true;
                        }
                        if (!ValneVo.NotNullOrEmpty(inv.trans) && !ValneVo.NotNullOrEmpty(inv.pays))
                        {
                            msgWrap.addError("inv.trans and inv.pays are null or empty", HL7MessageWrapper.ErrorType.Error);
                            errorOccurred = true;
                        }
                    }

                    if (errorOccurred) return;

                    //create the new nhapi message object to work with
                    DateTime now = NORMETOClock.getNow();
                    NHapi.Model.V231.Message.DFT_P03 nhMsg = new NHapi.Model.V231.Message.DFT_P03();
                    // The standard HL7 encoding characters; the backslash is escaped in the C#
                    // literal.
                    nhMsg.MSH.EncodingCharacters.Value = "^~\\&";
                    nhMsg.MSH.SendingApplication.NamespaceID.Value = "GARTELIX";
                    // The facility name is the company name reduced to alphanumeric characters.
                    nhMsg.MSH.SendingFacility.NamespaceID.Value = NORMETOString.getAlphaNumericStr(comp.name, true, false);
                    nhMsg.MSH.ReceivingApplication.NamespaceID.Value = "MI7";
                    nhMsg.MSH.ReceivingFacility.NamespaceID.Value = "MI7";
                    nhMsg.MSH.DateTimeOfMessage.TimeOfAnEvent.Set(now, "yyyyMMddHHmmss");
                    nhMsg.MSH.MessageType.MessageType.Value = "DFT";
                    nhMsg.MSH.MessageType.TriggerEvent.Value = "P03";
                    // The control id comes from updateMessageCountHL7 and is stored on msgWrap as
                    // well as in MSH-10.
                    msgWrap.msgCtrlId = NORMETOAdmin.Admin.updateMessageCountHL7().ToString();
                    nhMsg.MSH.MessageControlID.Value = msgWrap.msgCtrlId;
                    nhMsg.MSH.ProcessingID.ProcessingID.Value = "P";
                    nhMsg.MSH.VersionID.VersionID.Value = "2.3.1";
                    nhMsg.MSH.GetCharacterSet(0).Value = "ASCII";

                    nhMsg.EVN.EventTypeCode.Value = "P03";
                    // The EVN recorded time is the invoice date, not the build time. This reads
                    // inv.date.Value, as the FT1 dates do.
                    nhMsg.EVN.RecordedDateTime.TimeOfAnEvent.Set(inv.date.Value, "yyyyMMddHHmmss");
                    nhMsg.EVN.GetOperatorID(0).IDNumber.Value = "ADMIN";

                    // Adds an audit entry for copying the patient's demographics into an outbound
                    // message, before any PID field is set.
                    AuditLog_RecordAction.convertAndAdd(patW.alAddWrapPat, NORMETOAdmin.DataActionType.Copy, "Copying Patient Demographics to HL7 2.x Message", new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics }, null);

                    //PID Segment: Patient ID (Internal ID)
                    nhMsg.PID.SetIDPID.Value = "1";
                    // PID-2 and PID-3 both carry the MI7 patient id. PID-4 carries the local
                    // account id, so the receiver can match either one.
                    nhMsg.PID.PatientID.ID.Value = patW.pat.Mi7Hl7PatientId;
                    nhMsg.PID.GetPatientIdentifierList(0).ID.Value = patW.pat.Mi7Hl7PatientId;
                    nhMsg.PID.GetAlternatePatientIDPID(0).ID.Value = patW.pat.acctid.ToString();
                    if (!string.IsNullOrEmpty(patW.pat.patient_last_name)) nhMsg.PID.GetPatientName(0).FamilyLastName.FamilyName.Value = patW.pat.patient_last_name;
                    if (!string.IsNullOrEmpty(patW.pat.patient_first_name)) nhMsg.PID.GetPatientName(0).GivenName.Value = patW.pat.patient_first_name;
                    if (!string.IsNullOrEmpty(patW.pat.patient_middle_name)) nhMsg.PID.GetPatientName(0).MiddleInitialOrName.Value = patW.pat.patient_middle_name;
                    if (!string.IsNullOrEmpty(patW.pat.mothersMaidenName)) nhMsg.PID.GetMotherSMaidenName(0).FamilyLastName.FamilyName.Value = patW.pat.mothersMaidenName;
                    if (patW.pat.birthday.HasValue) nhMsg.PID.DateTimeOfBirth.TimeOfAnEvent.Set(patW.pat.birthday.Value, "yyyyMMdd");
                    // patient_sex is written as its ToString text without any mapping.
                    nhMsg.PID.Sex.Value = patW.pat.patient_sex.ToString();
                    if (!string.IsNullOrEmpty(patW.pat.patient_address1)) nhMsg.PID.GetPatientAddress(0).StreetAddress.Value = patW.pat.patient_address1;
                    if (!string.IsNullOrEmpty(patW.pat.patient_address2)) nhMsg.PID.GetPatientAddress(0).OtherDesignation.Value = patW.pat.patient_address2;
                    if (!string.IsNullOrEmpty(patW.pat.patient_city)) nhMsg.PID.GetPatientAddress(0).City.Value = patW.pat.patient_city;
                    if (!string.IsNullOrEmpty(patW.pat.patient_state)) nhMsg.PID.GetPatientAddress(0).StateOrProvince.Value = patW.pat.patient_state;
                    if (!string.IsNullOrEmpty(patW.pat.patient_zip)) nhMsg.PID.GetPatientAddress(0).ZipOrPostalCode.Value = patW.pat.patient_zip;
                    if (!Patient.phoneIsBlank(patW.pat.patient_home_phone))
                    {
                        // The area code and local number are joined with no separator into one
                        // text component.
                        nhMsg.PID.GetPhoneNumberHome(0).Get9999999X99999CAnyText.Value = Patient.getAreaCode(patW.pat.patient_home_phone) + Patient.getLocalPhoneNumber(patW.pat.patient_home_phone);
                    }
                    // The email is placed in the email component of the first home phone
                    // repetition.
                    if (!string.IsNullOrEmpty(patW.pat.getEmailAddress())) nhMsg.PID.GetPhoneNumberHome(0).EmailAddress.Value = patW.pat.getEmailAddress();
                    if (!Patient.phoneIsBlank(patW.pat.patient_work_phone))
                    {
                        nhMsg.PID.GetPhoneNumberBusiness(0).Get9999999X99999CAnyText.Value = Patient.getAreaCode(patW.pat.patient_work_phone) + Patient.getLocalPhoneNumber(patW.pat.patient_work_phone);
                    }

                    //PV1 - Patient visit information
                    nhMsg.PV1.SetIDPV1.Value = "1";
                    // PV1-3 point of care is the invoice location id as text.
                    nhMsg.PV1.AssignedPatientLocation.PointOfCare.Value = inv.locid.ToString();

                    Employee doctor = null;
                    // The attending doctor is filled only when the invoice has an employee id, the
                    // employee is in the cached list, and that employee is flagged as a doctor.
                    if (inv.empid > 0)
                    {
                        List<Employee> empList = NORMETOAdmin.Admin.AppDataCont.getEmployees(false, false);
                        Employee matchWrap = new Employee();
                        matchWrap.empid = inv.empid;
                        doctor = ValneVo.SearchList_GetFirstMatching(matchWrap, empList, Employee.CompareEmpid());
                    }
                    if (doctor != null && doctor.doctor)
                    {
                        string doctorNpi;
                        // The NPI written is whatever validNpi returns through its out parameter.
                        doctor.validNpi(out doctorNpi);
                        nhMsg.PV1.GetAttendingDoctor(0).IDNumber.Value = doctorNpi;
                        nhMsg.PV1.GetAttendingDoctor(0).FamilyLastName.FamilyName.Value = doctor.last;
                        nhMsg.PV1.GetAttendingDoctor(0).GivenName.Value = doctor.first;
                        nhMsg.PV1.GetAttendingDoctor(0).MiddleInitialOrName.Value = doctor.middle;
                    }

                    //FT1 segments
                    int ft1SegCount = 0;
                    // FT1 state shared by both loops. ft1SegCount is the next FINANCIAL group
                    // index. addedQuantity totals the charged units. nextLineItemId tracks one
                    // past the largest line id used. addedTrans_transIdSorted_list holds charges,
                    // with their remaining balances, for payments to adjust against.
                    int addedQuantity = 0;
                    long nextLineItemId = 1L;
                    List<TransWrapper> addedTrans_transIdSorted_list = null;
                    // Charges run before payments, because payment lines look up the charge
                    // wrappers that this loop creates.
                    if (ValneVo.NotNullOrEmpty(inv.trans))
                    {
                        for (int i = 0; i < inv.trans.Count; i++)
                        {
                            Trans trans = inv.trans[i];
                            generateFt1SegmentFromTrans(nhMsg, ref ft1SegCount, inv, trans, ref addedTrans_transIdSorted_list, ref addedQuantity, ref nextLineItemId);
                        }
                    }
                    if (ValneVo.NotNullOrEmpty(inv.pays))
                    {
                        for (int i = 0; i < inv.pays.Count; i++)
                        {
                            TransP transP = inv.pays[i];
                            generateFt1SegmentFromTransP(nhMsg, ref ft1SegCount, inv, transP, addedTrans_transIdSorted_list, addedQuantity, ref nextLineItemId);
                        }
                    }

                    // A message with no FT1 segment is treated as an error and nhapiMsg is not
                    // set. This happens when every line was voided, had no code, or came to zero.
                    if (ft1SegCount < 1)
                    {
                        msgWrap.addError("no FT1 segments added, meaning no valid transactions or payments were included in the invoice");
                        return;
                    }

                    nhapiMsg = nhMsg;
                }

                // MDM T02 branch, used by submitPatientFiles. It carries the same patient
                // demographics as DFT, plus TXA and one OBX holding the file.
                if (msgType.Equals(HL72xMessageType.MDM))
                {
                    if (patW == null)
                    {
                        msgWrap.addError("patW is null", HL7MessageWrapper.ErrorType.Error);
                        errorOccurred = true;
                    }
                    else if (patW.pat == null)
                    {
                        msgWrap.addError("patW.pat is null", HL7MessageWrapper.ErrorType.Error);
                        errorOccurred = true;
                    }

                    if (errorOccurred) return;

                    //create the new nhapi message object to work with
                    DateTime now = NORMETOClock.getNow();
                    NHapi.Model.V231.Message.MDM_T02 nhMsg = new NHapi.Model.V231.Message.MDM_T02();
                    nhMsg.MSH.EncodingCharacters.Value = "^~\\&";
                    nhMsg.MSH.SendingApplication.NamespaceID.Value = "ECW";
                    nhMsg.MSH.SendingFacility.NamespaceID.Value = "";
                    nhMsg.MSH.ReceivingApplication.NamespaceID.Value = "GarteLix";
                    nhMsg.MSH.ReceivingFacility.NamespaceID.Value = NORMETOString.getAlphaNumericStr(comp.name, true, false);
                    nhMsg.MSH.DateTimeOfMessage.TimeOfAnEvent.Set(now, "yyyyMMddHHmmss");
                    nhMsg.MSH.MessageType.MessageType.Value = "MDM";
                    nhMsg.MSH.MessageType.TriggerEvent.Value = "T02";
                    msgWrap.msgCtrlId = NORMETOAdmin.Admin.updateMessageCountHL7().ToString();
                    nhMsg.MSH.MessageControlID.Value = msgWrap.msgCtrlId;
                    nhMsg.MSH.ProcessingID.ProcessingID.Value = "P";
                    nhMsg.MSH.VersionID.VersionID.Value = "2.3.1";
                    nhMsg.MSH.GetCharacterSet(0).Value = "ASCII";

                    AuditLog_RecordAction.convertAndAdd(patW.alAddWrapPat, NORMETOAdmin.DataActionType.Copy, "Copying Patient Demographics to HL7 2.x Message", new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics }, null);

                    //PID Segment: Patient ID (Internal ID)
                    nhMsg.PID.SetIDPID.Value = "1";
                    nhMsg.PID.PatientID.ID.Value = patW.pat.Mi7Hl7PatientId;
                    nhMsg.PID.GetPatientIdentifierList(0).ID.Value = patW.pat.Mi7Hl7PatientId;
                    nhMsg.PID.GetAlternatePatientIDPID(0).ID.Value = patW.pat.acctid.ToString();
                    if (!string.IsNullOrEmpty(patW.pat.patient_last_name)) nhMsg.PID.GetPatientName(0).FamilyLastName.FamilyName.Value = patW.pat.patient_last_name;
                    if (!string.IsNullOrEmpty(patW.pat.patient_first_name)) nhMsg.PID.GetPatientName(0).GivenName.Value = patW.pat.patient_first_name;
                    if (!string.IsNullOrEmpty(patW.pat.patient_middle_name)) nhMsg.PID.GetPatientName(0).MiddleInitialOrName.Value = patW.pat.patient_middle_name;
                    if (!string.IsNullOrEmpty(patW.pat.mothersMaidenName)) nhMsg.PID.GetMotherSMaidenName(0).FamilyLastName.FamilyName.Value = patW.pat.mothersMaidenName;
                    if (patW.pat.birthday.HasValue) nhMsg.PID.DateTimeOfBirth.TimeOfAnEvent.Set(patW.pat.birthday.Value, "yyyyMMdd");
                    nhMsg.PID.Sex.Value = patW.pat.patient_sex.ToString();
                    if (!string.IsNullOrEmpty(patW.pat.patient_address1)) nhMsg.PID.GetPatientAddress(0).StreetAddress.Value = patW.pat.patient_address1;
                    if (!string.IsNullOrEmpty(patW.pat.patient_address2)) nhMsg.PID.GetPatientAddress(0).OtherDesignation.Value = patW.pat.patient_address2;
                    if (!string.IsNullOrEmpty(patW.pat.patient_city)) nhMsg.PID.GetPatientAddress(0).City.Value = patW.pat.patient_city;
                    if (!string.IsNullOrEmpty(patW.pat.patient_state)) nhMsg.PID.GetPatientAddress(0).StateOrProvince.Value = patW.pat.patient_state;
                    if (!string.IsNullOrEmpty(patW.pat.patient_zip)) nhMsg.PID.GetPatientAddress(0).ZipOrPostalCode.Value = patW.pat.patient_zip;
                    if (!Patient.phoneIsBlank(patW.pat.patient_home_phone))
                    {
                        nhMsg.PID.GetPhoneNumberHome(0).Get9999999X99999CAnyText.Value = Patient.getAreaCode(patW.pat.patient_home_phone) + Patient.getLocalPhoneNumber(patW.pat.patient_home_phone);
                    }
                    if (!string.IsNullOrEmpty(patW.pat.getEmailAddress())) nhMsg.PID.GetPhoneNumberHome(0).EmailAddress.Value = patW.pat.getEmailAddress();
                    if (!Patient.phoneIsBlank(patW.pat.patient_work_phone))
                    {
                        nhMsg.PID.GetPhoneNumberBusiness(0).Get9999999X99999CAnyText.Value = Patient.getAreaCode(patW.pat.patient_work_phone) + Patient.getLocalPhoneNumber(patW.pat.patient_work_phone);
                    }
                    // A "BLANK" placeholder that submitPatientFiles strips from the text before
                    // sending, so PID-16 goes out empty.
                    nhMsg.PID.VeteransMilitaryStatus.Identifier.Value = "BLANK";

                    //PV1 - Patient visit information
                    nhMsg.PV1.SetIDPV1.Value = "1";
                    // PV1-3 is set only when a location id was given.
                    if (locid.HasValue) nhMsg.PV1.AssignedPatientLocation.PointOfCare.Value = locid.Value.ToString();

                    Employee doctor = null;
                    if (docEmpid.HasValue && docEmpid.Value > 0)
                    {
                        List<Employee> empList = NORMETOAdmin.Admin.AppDataCont.getEmployees(false, false);
                        Employee matchWrap = new Employee();
                        matchWrap.empid = docEmpid.Value;
                        doctor = ValneVo.SearchList_GetFirstMatching(matchWrap, empList, Employee.CompareEmpid());
                    }
                    if (doctor != null && doctor.doctor)
                    {
                        string doctorNpi;
                        doctor.validNpi(out doctorNpi);
                        nhMsg.PV1.GetAttendingDoctor(0).IDNumber.Value = doctorNpi;
                        nhMsg.PV1.GetAttendingDoctor(0).FamilyLastName.FamilyName.Value = doctor.last;
                        nhMsg.PV1.GetAttendingDoctor(0).GivenName.Value = doctor.first;
                        nhMsg.PV1.GetAttendingDoctor(0).MiddleInitialOrName.Value = doctor.middle;
                    }

                    // The referring doctor id also gets the "BLANK" placeholder, which is removed
                    // before sending.
                    NHapi.Model.V231.Datatype.XCN xcn = nhMsg.PV1.GetReferringDoctor(0);
                    xcn.IDNumber.Value = "BLANK";

                    //generate OBX segment(s)
                    nhMsg.TXA.SetIDTXA.Value = "1";
                    // TXA carries the description as the document type and the file name as the
                    // unique document number, with completion status "C".
                    nhMsg.TXA.DocumentType.Value = fileDescription;
                    nhMsg.TXA.UniqueDocumentNumber.EntityIdentifier.Value = fileName;
                    nhMsg.TXA.DocumentCompletionStatus.Value = "C";
                    NHapi.Model.V231.Segment.OBX obx = nhMsg.GetOBX();
                    obx.SetIDOBX.Value = "1";
                    obx.ObservationIdentifier.Identifier.Value = fileDescription;
                    // The file goes into OBX-5 as ED data, with the file name in the type-of-data
                    // component and fixed PDF and Base64 markers.
                    NHapi.Model.V231.Datatype.ED ed = new NHapi.Model.V231.Datatype.ED(nhMsg);
                    ed.SourceApplication.NamespaceID.Value = "GarteLix";
                    ed.TypeOfData.Value = fileName;
                    ed.DataSubtype.Value = "PDF";
                    ed.Encoding.Value = "Base64";
                    // The whole file is read into memory. submitPatientFiles checked that it
                    // exists before building the message.
                    byte[] fileBytes = System.IO.File.ReadAllBytes(filePath);
                    string fileStr = VelteRix.BasicUtilities.ByteArrayToStr(fileBytes);
                    string fileBase64 = null;
                    NORMETOString.EncodeToBase64(fileStr, out fileBase64);
                    ed.Data.Value = fileBase64;
                    obx.GetObservationValue(0).Data = ed;

                    nhapiMsg = nhMsg;
                }
                else if (msgType.Equals(HL72xMessageType.ACK))
                {
                    DateTime now = NORMETOClock.getNow();
                    NHapi.Model.V231.Message.ACK nhMsg = new NHapi.Model.V231.Message.ACK();
                    nhMsg.MSH.EncodingCharacters.Value = "^~\\&";
                    nhMsg.MSH.SendingApplication.NamespaceID.Value = "GARTELIX";
                    nhMsg.MSH.ReceivingApplication.NamespaceID.Value = "IMW";
                    nhMsg.MSH.ReceivingFacility.NamespaceID.Value = "IMW";
                    nhMsg.MSH.DateTimeOfMessage.TimeOfAnEvent.Set(now, "yyyyMMddHHmmss");
                    nhMsg.MSH.MessageType.MessageType.Value = "ACK";
                    msgWrap.msgCtrlId = NORMETOAdmin.Admin.updateMessageCountHL7().ToString();
                    nhMsg.MSH.MessageControlID.Value = msgWrap.msgCtrlId;
                    nhMsg.MSH.ProcessingID.ProcessingID.Value = "P";
                    nhMsg.MSH.VersionID.VersionID.Value = "2.3.1";
                    nhMsg.MSH.GetCharacterSet(0).Value = "ASCII";

                    // MSA echoes the inbound control id so the sender can pair this reply with its
                    // message. The code is "AA" or "AR" from handleReceivedMessage.
                    nhMsg.MSA.AcknowledgementCode.Value = ackCode;
                    nhMsg.MSA.MessageControlID.Value = origMsgCtrlId;
                    nhMsg.MSA.TextMessage.Value = ackTextMsg;

                    nhapiMsg = nhMsg;
                }
            }

            /// <summary>
            /// Adds the FT1 lines for one invoice transaction. A charge gives a "CG" line with
            /// per-unit balances plus an "AJ" contra line that reverses its discounts. A return
            /// gives an "AJ" line and lowers the remaining balances of its original charge. A tax
            /// line uses code "TAX" and quantity 0. Voids are skipped, and so are non-tax lines
            /// without a valid billing code.
            /// </summary>
            protected void generateFt1SegmentFromTrans(NHapi.Model.V231.Message.DFT_P03 dftMsg, ref int ft1SegCount, Invoice inv, Trans trans, ref List<TransWrapper> addedTrans_transIdSorted_list, ref int addedQuantity, ref long nextLineItemId)
            {
                // Voided transactions add nothing, not even to the charge list, so payments cannot
                // be tied to them.
                if (trans.isVoid()) return;
                Code code = null;
                // Only non-tax lines need a billing code. Tax lines use the fixed "TAX" code set
                // below.
                if (!trans.isTax() && !trans.isTax2())
                {
                    code = Trans.getValidCodeForTrans(trans, BillingCollection.BillColl.BillIdSortedList, BillingCollection.BillColl.BillProcidSortedList);
                    if (code == null || string.IsNullOrEmpty(code.CodeStr)) return;
                }

                // Quantity is the positive unit count for charges and is added to addedQuantity.
                // Returns use 1. Tax lines and non-positive counts use 0.
                int quantity = 0;
                if (!trans.isTax() && !trans.isTax2())
                {
                    if (!trans.isReturn())
                    {
                        if (trans.getQuant() > 0)
                        {
                            quantity = trans.getQuant();
                            addedQuantity = addedQuantity + quantity;
                        }
                    }
                    else
                    {
                        quantity = 1;
                    }
                }
                if (quantity < 0) quantity = 0;

                // Lines from another transaction carry the original transaction id. A return's
                // line id then matches its charge's line id.
                long lineItemId = trans.transid;
                if (trans.OriginalTransId.HasValue) lineItemId = trans.OriginalTransId.Value;

                string transactionType = "CG";
                if (trans.isReturn()) transactionType = "AJ";

                // Balances include the discounts and are then split per unit with integer
                // division. Example: pat_bal 3000 and OverageDiscount 300 over quantity 3 give
                // 1100. 1000 over quantity 3 gives 333, dropping the remainder.
                long patBal = trans.pat_bal + trans.OverageDiscount;
                if (quantity > 1) patBal /= quantity;

                long insBal = trans.ins_bal + trans.InsuranceDiscount;
                if (quantity > 1) insBal /= quantity;

                // code is only looked up for non-tax lines, so tax lines must not read
                // code.CodeStr.
                string billCodeStr = string.Empty;
                if (!trans.isTax() && !trans.isTax2()) billCodeStr = code.CodeStr;
                else billCodeStr = "TAX";

                //generate new billing segment
                generateFt1Segment(dftMsg, transactionType, ref ft1SegCount, inv, billCodeStr, trans.getDiagCodes(inv), lineItemId.ToString(), quantity, patBal, insBal);

                // Keeps nextLineItemId one past the largest line id seen. For example, a line id
                // of 57 makes it at least 58.
                if (lineItemId >= nextLineItemId) nextLineItemId = lineItemId + 1L;

                // Charges are stored as TransWrapper objects sorted by transid. Later returns and
                // payments take away from or add to their remaining balances.
                if (!trans.isTax() && !trans.isTax2() && !trans.isReturn())
                {
                    TransWrapper addedTransWrap = new TransWrapper(trans);
                    ValneVo.InsertIntoSortedList(ref addedTrans_transIdSorted_list, addedTransWrap, TransWrapper.CompareTransId());
                }
                else if (trans.isReturn() && !trans.isTax() && !trans.isTax2() && trans.OriginalTransId.HasValue)
                {
                    Trans matchTrans = new Trans();
                    matchTrans.transid = (int)trans.OriginalTransId.Value;
                    TransWrapper matchTransWrap = new TransWrapper(matchTrans);
                    TransWrapper checkTransWrap = ValneVo.SearchList_GetFirstMatching(matchTransWrap, addedTrans_transIdSorted_list, TransWrapper.CompareTransId());
                    if (checkTransWrap != null)
                    {
                        // A return lowers its charge's remaining balance by its own negative
                        // amount, stopping at zero. Example: remaining 5000 with a return of -2000
                        // leaves 3000. A return of -7000 leaves 0.
                        if (checkTransWrap.remaining_patBal > 0 && trans.pat_bal < 0)
                        {
                            if (checkTransWrap.remaining_patBal >= -trans.pat_bal) checkTransWrap.remaining_patBal += trans.pat_bal;
                            else checkTransWrap.remaining_patBal = 0;
                        }
                        if (checkTransWrap.remaining_insBal > 0 && trans.ins_bal < 0)
                        {
                            if (checkTransWrap.remaining_insBal >= -trans.ins_bal) checkTransWrap.remaining_insBal += trans.ins_bal;
                            else checkTransWrap.remaining_insBal = 0;
                        }
                    }
                }

                // The contra line reverses the discounts that were added into the charge amount
                // above. For example, an OverageDiscount of 300 gives a patient amount of -300.
                // When both discounts are zero, generateFt1Segment adds nothing.
                if (!trans.isReturn() && !trans.isTax() && !trans.isTax2())
                {
                    lineItemId = trans.transid;
                    if (trans.OriginalTransId.HasValue) lineItemId = trans.OriginalTransId.Value;
                    //generate contra segment
                    generateFt1Segment(dftMsg, "AJ", ref ft1SegCount, inv, code.CodeStr, trans.getDiagCodes(inv), lineItemId.ToString(), 1, trans.OverageDiscount * -1L, trans.InsuranceDiscount * -1L);
                    if (lineItemId >= nextLineItemId) nextLineItemId = lineItemId + 1L;
                }
            }

            /// <summary>
            /// Adds "AJ" lines for one payment-side entry. Voids, transfers, zero adjustments and
            /// entries with both balances zero are skipped. An entry tied to a transaction adjusts
            /// only that charge. An untied entry is spread over the recorded charges in transid
            /// order. Negative amounts are capped by each charge's remaining balance, and positive
            /// amounts raise it.
            /// </summary>
            protected void generateFt1SegmentFromTransP(NHapi.Model.V231.Message.DFT_P03 dftMsg, ref int ft1SegCount, Invoice inv, TransP transP, List<TransWrapper> addedTrans_transIdSorted_list, int addedQuantity, ref long nextLineItemId)
            {
                if (transP.isVoided() || transP.isTransfer() || transP.isTransferInsToPat() || transP.getAdjustment() == 0 ||
                    (transP.pat_bal == 0 && transP.ins_bal == 0)) return;

                // Tied entries must point at a recorded non-tax, non-return charge with at least
                // one unit and a valid code; otherwise nothing is emitted.
                if (transP.OriginalTransId.HasValue)
                {
                    Trans matchTrans = new Trans();
                    matchTrans.transid = (int)transP.OriginalTransId.Value;
                    TransWrapper matchTransWrap = new TransWrapper(matchTrans);
                    TransWrapper checkTransWrap = ValneVo.SearchList_GetFirstMatching(matchTransWrap, addedTrans_transIdSorted_list, TransWrapper.CompareTransId());
                    if (checkTransWrap == null || checkTransWrap.trans.isTax() || checkTransWrap.trans.isTax2() || checkTransWrap.trans.isReturn() ||
                        checkTransWrap.trans.getQuant() < 1) return;

                    Code code = Trans.getValidCodeForTrans(checkTransWrap.trans, BillingCollection.BillColl.BillIdSortedList, BillingCollection.BillColl.BillProcidSortedList);
                    if (code == null || string.IsNullOrEmpty(code.CodeStr)) return;

                    // Example for the patient side: remaining 2000 with pat_bal -500 gives -500
                    // and leaves 1500. pat_bal -2500 is capped at -2000 and leaves 0. pat_bal +400
                    // gives +400 and raises remaining to 2400. A negative amount against a
                    // remaining balance of 0 gives 0. The insurance side follows the same rules.
                    long patBal = 0;
                    long insBal = 0;
                    //adjusting a biller's payment
                    if (checkTransWrap.remaining_patBal > 0 && transP.pat_bal < 0)
                    {
                        if (checkTransWrap.remaining_patBal >= -transP.pat_bal)
                        {
                            patBal = transP.pat_bal;
                            checkTransWrap.remaining_patBal += transP.pat_bal;
                        }
                        else
                        {
                            patBal = checkTransWrap.remaining_patBal * -1L;
                            checkTransWrap.remaining_patBal = 0;
                        }
                    }
                    else if (transP.pat_bal > 0)
                    {
                        patBal = transP.pat_bal;
                        checkTransWrap.remaining_patBal += transP.pat_bal;
                    }
                    if (checkTransWrap.remaining_insBal > 0 && transP.ins_bal < 0)
                    {
                        if (checkTransWrap.remaining_insBal >= -transP.ins_bal)
                        {
                            insBal = transP.ins_bal;
                            checkTransWrap.remaining_insBal += transP.ins_bal;
                        }
                        else
                        {
                            insBal = checkTransWrap.remaining_insBal * -1L;
                            checkTransWrap.remaining_insBal = 0;
                        }
                    }
                    else if (transP.ins_bal > 0)
                    {
                        insBal = transP.ins_bal;
                        checkTransWrap.remaining_insBal += transP.ins_bal;
                    }

                    generateFt1Segment(dftMsg, "AJ", ref ft1SegCount, inv, code.CodeStr, checkTransWrap.trans.getDiagCodes(inv), checkTransWrap.trans.transid.ToString(), 1, patBal, insBal);
                }
                else if (ValneVo.NotNullOrEmpty(addedTrans_transIdSorted_list) && addedQuantity > 0)
                {
                    // Untied entries need at least one recorded charge with units. The loop spends
                    // patBal and insBal across the charges until both reach zero.
                    long patBal = transP.pat_bal;
                    long insBal = transP.ins_bal;
                    foreach (TransWrapper addedTransWrap in addedTrans_transIdSorted_list)
                    {
                        // Once both amounts are used up, later charges get no line.
                        if ((patBal == 0 && insBal == 0)) break;
                        int quant = addedTransWrap.trans.getQuant();
                        if (addedTransWrap.trans.isTax() || addedTransWrap.trans.isTax2() || addedTransWrap.trans.isReturn() ||
                            quant < 1) continue;

                        Code code = Trans.getValidCodeForTrans(addedTransWrap.trans, BillingCollection.BillColl.BillIdSortedList, BillingCollection.BillColl.BillProcidSortedList);
                        // A charge without a valid code ends the spreading for this entry,
                        // including any amount left over.
                        if (code == null || string.IsNullOrEmpty(code.CodeStr)) return;

                        long finalPatBal = 0;
                        long finalInsBal = 0;
                        //adjusting a biller's payment
                        if (addedTransWrap.remaining_patBal > 0 && patBal < 0)
                        {
                            // Example: patBal -3000 over charge A with 2000 remaining, then charge
                            // B with 4000, gives a line of -2000 on A, leaving -1000, then -1000
                            // on B. A positive amount is put entirely on the first eligible
                            // charge. Any amount still left after the last charge produces no
                            // line.
                            if (addedTransWrap.remaining_patBal >= -patBal)
                            {
                                finalPatBal = patBal;
                                addedTransWrap.remaining_patBal += patBal;
                                patBal = 0;
                            }
                            else
                            {
                                finalPatBal = addedTransWrap.remaining_patBal * -1L;
                                patBal += addedTransWrap.remaining_patBal;
                                addedTransWrap.remaining_patBal = 0;
                            }
                        }
                        else if (patBal > 0)
                        {
                            finalPatBal = patBal;
                            addedTransWrap.remaining_patBal += patBal;
                            patBal = 0;
                        }
                        if (addedTransWrap.remaining_insBal > 0 && insBal < 0)
                        {
                            if (addedTransWrap.remaining_insBal >= -insBal)
                            {
                                finalInsBal = insBal;
                                addedTransWrap.remaining_insBal += insBal;
                                insBal = 0;
                            }
                            else
                            {
                                finalInsBal = addedTransWrap.remaining_insBal * -1L;
                                insBal += addedTransWrap.remaining_insBal;
                                addedTransWrap.remaining_insBal = 0;
                            }
                        }
                        else if (insBal > 0)
                        {
                            finalInsBal = insBal;
                            addedTransWrap.remaining_insBal += insBal;
                            insBal = 0;
                        }

                        // One line per charge that takes part. A charge that took nothing on
                        // either side gives both amounts zero, and generateFt1Segment skips it.
                        generateFt1Segment(dftMsg, "AJ", ref ft1SegCount, inv, code.CodeStr, addedTransWrap.trans.getDiagCodes(inv), addedTransWrap.trans.transid.ToString(), 1, finalPatBal, finalInsBal);
                    }//end foreach loop
                }
            }

            /// <summary>
            /// Appends one FT1 in a new FINANCIAL group, increments ft1SegCount and returns true.
            /// When both amounts are zero it adds nothing and returns false. That case is why
            /// callers can pass zero lines without checking first.
            /// </summary>
            protected bool generateFt1Segment(NHapi.Model.V231.Message.DFT_P03 dftMsg, string transactionType, ref int ft1SegCount, Invoice inv, string billCodeStr, string[] diagCodes, string lineItemId, int quantity, long patBal, long insBal)
            {
                if (patBal == 0 && insBal == 0) return false;

                // NHapi's GetFINANCIAL(rep) returns the group at that repetition and creates it
                // when needed, so ft1SegCount keeps the groups in order.
                NHapi.Model.V231.Group.DFT_P03_FINANCIAL group = dftMsg.GetFINANCIAL(ft1SegCount);
                if (!string.IsNullOrEmpty(billCodeStr))
                {
                    group.FT1.TransactionCode.Identifier.Value = billCodeStr;
                    group.FT1.ProcedureCode.Identifier.Value = billCodeStr;
                }
                if (NORMETOArray.NotNullOrEmpty(diagCodes))
                {
                    for (int i = 0; i < diagCodes.Length; i++)
                    {
                        string diagCode = diagCodes[i];
                        group.FT1.GetDiagnosisCodeFT1(i).Identifier.Value = diagCode;
                    }
                }
                group.FT1.SetIDFT1.Value = "1";
                if (inv != null && !string.IsNullOrEmpty(lineItemId)) group.FT1.TransactionBatchID.Value = inv.invoice.ToString() + "-" + lineItemId;
                group.FT1.TransactionQuantity.Value = quantity.ToString();
                group.FT1.TransactionDate.TimeOfAnEvent.Set(inv.date.Value, "yyyyMMddHHmmss");
                group.FT1.TransactionPostingDate.TimeOfAnEvent.Set(inv.date.Value, "yyyyMMddHHmmss");
                group.FT1.TransactionType.Value = transactionType;
                // The patient amount goes in the extended amount and the insurance amount in the
                // insurance amount, both formatted with Utilities.displayMoney.
                group.FT1.TransactionAmountExtended.Price.Quantity.Value = Utilities.displayMoney(patBal, false);
                group.FT1.InsuranceAmount.Price.Quantity.Value = Utilities.displayMoney(insBal, false);
                group.FT1.PatientType.Value = "O";

                // The count goes up only after a line is written, so it always equals the number
                // of FINANCIAL groups added.
                ft1SegCount++;
                return true;
            }

            /// <summary>
            /// Left empty because every segment is set in generateHL72xMessage.
            /// </summary>
            protected override void getHL72xSegments()
            {
                return;
            }

            /// <summary>
            /// Always reports this fixed string, whatever msgType is.
            /// </summary>
            protected override void getMsgTypeStr(out string msgTypeStr)
            {
                msgTypeStr = "ORM^O01";
            }
        }
        #endregion

        #region XML related classes
        /// <summary>
        /// MI7 connection settings, stored as XML under "settings" in the MI7IntegrationData INI
        /// data and read with XmlDeserializeFromString. The short element names below are the
        /// stored names, so renaming them stops older stored XML from loading.
        /// </summary>
        [Serializable]
        [XmlType("MI7Settings")]
        [XmlRoot("MI7Settings")]
        public class Settings
        {
            #region fields, static



            #endregion
            #region fields

            private string remoteListenerIp;
            private int? remoteListenerPort;
            private string localListenerIp;
            private int? localListenerPort;
            private bool exportOnMedRecComplete;

            #endregion
            #region properties, static



            #endregion
            #region properties

            /// <summary>
            /// Remote listener address. attemptStartListener and handleReceivedMessage also accept
            /// a host name here, while the other actions require a literal IP.
            /// </summary>
            [XmlElement(ElementName = "rlip")]
            public string RemoteListenerIp { get { return remoteListenerIp; } set { remoteListenerIp = value; } }

            [XmlElement(ElementName = "rlp")]
            public int? RemoteListenerPort { get { return remoteListenerPort; } set { remoteListenerPort = value; } }

            [XmlElement(ElementName = "llip")]
            public string LocalListenerIp { get { return localListenerIp; } set { localListenerIp = value; } }

            [XmlElement(ElementName = "llp")]
            public int? LocalListenerPort { get { return localListenerPort; } set { localListenerPort = value; } }

            [XmlElement(ElementName = "emrc")]
            public bool ExportOnMedRecComplete { get { return exportOnMedRecComplete; } set { exportOnMedRecComplete = value; } }

            #endregion
            #region constructors

            public Settings() { }

            #endregion
            #region methods, static



            #endregion
            #region methods

            /// <summary>
            /// Needs both addresses non-empty and both ports present. It does not check address
            /// format or ExportOnMedRecComplete; callers check those separately.
            /// </summary>
            public bool ready() { return !string.IsNullOrEmpty(remoteListenerIp) && remoteListenerPort.HasValue && !string.IsNullOrEmpty(localListenerIp) && localListenerPort.HasValue; }

            #endregion
        }
        #endregion
        #region fields, thread locking

        #endregion
        #region fields, static

        /// <summary>
        /// Double-checked singleton state for SystemProp.
        /// </summary>
        private static MI7System system;
        private static bool system_isInit = false;
        private static readonly object system_lockObj = new object();

        #endregion
        #region fields

        /// <summary>
        /// Set on the first read of IntegrationActive and never read again from INI by this class.
        /// The Task actions read the flag themselves on each run.
        /// </summary>
        private Nullable<bool> integrationActive;
        /// <summary>
        /// Loaded by the first attemptStartListener call and kept. handleMessage copies it into the
        /// queue TaskData the first time a message arrives.
        /// </summary>
        private Settings settings;
        /// <summary>
        /// Created at most once, under listener_lockObj.
        /// </summary>
        private HL7Listener.Subscriber2 listener;
        /// <summary>
        /// The queue task and its TaskData are created by the first handleMessage call. Every later
        /// message is queued on this same task.
        /// </summary>
        private Task listener_handleReceivedMsg_task;
        private Task.TaskData listener_handleReceivedMsg_taskData;

        #endregion
        #region properties, static

        /// <summary>
        /// Same double-checked pattern as DataHandler.CheckDataHandler, with its own lock object.
        /// </summary>
        public static MI7System SystemProp
        {
            get
            {
                if (!system_isInit)
                {
                    lock (system_lockObj)
                    {
                        if (!system_isInit)
                        {
                            system = new MI7System();
                            system_isInit = true;
                        }
                    }
                }
                return system;
            }
        }

        #endregion
        #region properties

        /// <summary>
        /// Sealed so subclasses cannot change the name.
        /// </summary>
        public sealed override string ServiceName { get { return serviceName; } }

        protected override void setHie()
        {
            hie = HIE.MI7;
        }

        /// <summary>
        /// Always true for this system.
        /// </summary>
        public override bool AlwaysUpload { get { return true; } }

        #endregion
        #region constructors

        /// <summary>
        /// Separate locks for the cached flag, the listener and the queue task, so work on one does
        /// not block the others.
        /// </summary>
        private readonly object integrationActive_lockObj = new object();
        private readonly object listener_lockObj = new object();
        private readonly object listener_handleReceivedMsg_task_lockObj = new object();

        /// <summary>
        /// Passes null to HIESystem. HIE.MI7 comes from setHie.
        /// </summary>
        public MI7System() : base(null)
        {

        }

        #endregion
        #region methods

        /// <summary>
        /// Reads the INI flag once, under the lock, and caches it. The value is read outside the
        /// lock; once set it is not changed again by this class.
        /// </summary>
        public bool IntegrationActive
        {
            get
            {
                lock (integrationActive_lockObj)
                {
                    // Key "enabled" of the MI7IntegrationEnabled INI data, the same source the
                    // Task actions read.
                    if (!integrationActive.HasValue)
                        integrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationEnabled), "enabled");
                }
                return integrationActive.Value;
            }
        }

        /// <summary>
        /// Starts the HL7 listener on the local endpoint when the integration is on and the
        /// settings are usable. Settings are loaded once. Host names are resolved to their first
        /// address. The listener is built and started only if none exists, so repeated calls start
        /// at most one. Every early exit is only logged.
        /// </summary>
        public void attemptStartListener()
        {
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "START");
            StringBuilder sb = null;

            if (!IntegrationActive)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "END, MI7 Integration not active");
                return;
            }
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "is active");

            // Once settings holds a deserialized object, later calls reuse it and do not read the
            // INI data again, even when ready() failed.
            if (settings == null)
            {
                //load existing settings
                string settingsStr = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationData), "settings");
                if (string.IsNullOrEmpty(settingsStr))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("END, failed to retrieve settings XML from INI Files->MI7IntegrationData");

                    NORMETOLog.printToLog(sb.ToString());
                    return;
                }

                settings = NORMETOAdmin.XmlDeserializeFromString<Settings>(settingsStr);
            }

            if (settings == null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("END, failed to deserialize settings XML");

                NORMETOLog.printToLog(sb.ToString());
                return;
            }

            //validate
            if (!settings.ready())
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("END, settings are invalid");

                NORMETOLog.printToLog(sb.ToString());
                return;
            }

            //check valid ip and port
            IPAddress remoteIpAddress = null;
            bool remoteAddressIsValid = IPAddress.TryParse(settings.RemoteListenerIp, out remoteIpAddress);
            // Both endpoints may be host names. The first resolved address is used, and a failed
            // lookup leaves the address invalid.
            if (!remoteAddressIsValid)
            {
                IPAddress[] tempIpAddressesArray = BasicUtilities.getIpAddressesForHostName(settings.RemoteListenerIp);
                remoteIpAddress = NORMETOArray.getItemAtIndex(tempIpAddressesArray, 0);

                remoteAddressIsValid = remoteIpAddress != null;
            }
            int remotePort = settings.RemoteListenerPort.Value;

            IPAddress localIpAddress = null;
            bool localAddressIsValid = IPAddress.TryParse(settings.LocalListenerIp, out localIpAddress);
            if (!localAddressIsValid)
            {
                IPAddress[] tempIpAddressesArray = BasicUtilities.getIpAddressesForHostName(settings.LocalListenerIp);
                localIpAddress = NORMETOArray.getItemAtIndex(tempIpAddressesArray, 0);

                localAddressIsValid = localIpAddress != null;
            }
            int localPort = settings.LocalListenerPort.Value;

            if (!remoteAddressIsValid || !localAddressIsValid)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("END, settings are invalid - remote and/or local IP address is invalid");

                NORMETOLog.printToLog(sb.ToString());
                return;
            }

            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "starting listener");
            // Checked under the lock so two callers cannot both see null and start two listeners.
            lock (listener_lockObj)
            {
                if (listener == null)
                {
                    // handleMessage is the callback for each received message. The listener binds
                    // only the local endpoint; the remote one is checked here but not passed in.
                    listener = new HL7Listener.Subscriber2(new IPEndPoint(localIpAddress, localPort), handleMessage, new object());
                    listener.start();
                }
            }
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "END");
        }

        /// <param name="arg">array[0] = NORMETOErrorTracker</param>
        public void handleMessage(string message, object arg, out string response)
        {
            // Listener callback for one inbound message. It makes sure the queue task exists,
            // trims a leading and trailing period, and parses the text. It rejects messages that
            // do not parse, are not ADT, ZMS or SIU, lack PID-3, or have an unexpected sub-type.
            // Otherwise it builds an hl7_record. Every outcome is queued as an item, and the
            // item's ACK text is returned through response.
            StringBuilder sb = null;
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "START");

            // Creates the queue task on the first message only. Its TaskData holds the settings
            // cached by attemptStartListener.
            lock (listener_handleReceivedMsg_task_lockObj)
            {
                if (listener_handleReceivedMsg_taskData == null)
                    listener_handleReceivedMsg_taskData = new Task.TaskData(Task.handleReceivedMessage, Task.TaskType.HandleReceivedMessage, settings);
                if (listener_handleReceivedMsg_task == null)
                {
                    listener_handleReceivedMsg_task = new Task(false);
                    // The queue-based run is started once here. Later messages are only enqueued
                    // onto it.
                    listener_handleReceivedMsg_task.runTask_queueBased(listener_handleReceivedMsg_taskData, 0, null, 1);
                }
            }

            //process message
            Task.HandleReceivedMessage_QueueItem qi = null;
            response = null;
            NORMETOErrorTracker errorTracker = null;
            // The listener may pass an object[] with a NORMETOErrorTracker at index 0. Any other
            // argument leaves errorTracker null, and errors are then only logged.
            if (arg != null && arg is object[])
            {
                object[] argAry = (object[])arg;
                object obj = NORMETOArray.getItemAtIndex(argAry, 0);
                if (obj != null && obj is NORMETOErrorTracker) errorTracker = (NORMETOErrorTracker)obj;
            }

            //format message
            if (!string.IsNullOrEmpty(message))
            {
                // One period is removed from each end before parsing, so a dotted message parses
                // as plain HL7.
                if (message.StartsWith("."))
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "removing period at start of message");
                    message = message.Remove(0, 1);
                }

                if (message.EndsWith("."))
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "removing period at end of message");
                    message = message.Remove(message.Length - 1, 1);
                }
            }

            CYDERO.Parser hl7Parser = new CYDERO.Parser();
            // A message that fails to parse is queued with no record and no control id.
            // handleReceivedMessage then answers AR with the text "failed to parse message".
            CYDERO.HL7Message msg = hl7Parser.run(message);
            if (msg == null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to parse HL7 msg file");

                NORMETOLog.printToLog(sb.ToString());
                if (errorTracker != null) NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                qi = new Task.HandleReceivedMessage_QueueItem(null, null, false, "failed to parse message");
                listener_handleReceivedMsg_task.enqueueTask_queueBased(listener_handleReceivedMsg_taskData, qi, true);
                response = qi.response;
                return;
            }

            // MSH-10 is read before the type check, so every later rejection can still echo it in
            // the ACK.
            string msgControlId = msg.getFieldValue(CYDERO.HL7SegmentType.SegmentType.MSH, null, new int?[] { 10 });
            // Only ADT, ZMS and SIU are accepted. Any other type is queued as a failure with its
            // control id.
            if (!msg.msgType.Equals(CYDERO.HL7Message.MessageType.ADT) &&
                !msg.msgType.Equals(CYDERO.HL7Message.MessageType.ZMS) &&
                !msg.msgType.Equals(CYDERO.HL7Message.MessageType.SIU))
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("msg is not ADT, ZMS, or SIU (MSH-10)");

                NORMETOLog.printToLog(sb.ToString());
                if (errorTracker != null) NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                qi = new Task.HandleReceivedMessage_QueueItem(null, msgControlId, false, "msg not ADT, ZMS, or SIU (MSH-10)");
                listener_handleReceivedMsg_task.enqueueTask_queueBased(listener_handleReceivedMsg_taskData, qi, true);
                response = qi.response;
                return;
            }

            // PID-3 is the MI7 patient id stored on the record. A message without it is rejected.
            string patientId = msg.getFieldValue(CYDERO.HL7SegmentType.SegmentType.PID, null, new int?[] { 3 });
            if (string.IsNullOrEmpty(patientId))
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to parse patientId from HL7 msg file (PID-3)");

                NORMETOLog.printToLog(sb.ToString());
                if (errorTracker != null) NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                qi = new Task.HandleReceivedMessage_QueueItem(null, msgControlId, false, "msg not contains patient ID (PID-3)");
                listener_handleReceivedMsg_task.enqueueTask_queueBased(listener_handleReceivedMsg_taskData, qi, true);
                response = qi.response;
                return;
            }

            // MSH-7 is parsed by its length. 14 characters use yyyyMMddHHmmss, 19 add four
            // fraction digits, and 23 also add a zone. Any other length leaves dt null.
            string dtStr = msg.getFieldValue(CYDERO.HL7SegmentType.SegmentType.MSH, null, new int?[] { 7 });
            DateTime? dt = null;

            if (!string.IsNullOrEmpty(dtStr))
            {
                // The expected format is noted beside each length.
                if (dtStr.Length == 14/*yyyyMMddHHmmss*/) dt = DateTimeHelpers.Parse(dtStr, "yyyyMMddHHmmss");
                else if (dtStr.Length == 19/*yyyyMMddHHmmss.ffff*/) dt = DateTimeHelpers.Parse(dtStr, "yyyyMMddHHmmss.ffff");
                else if (dtStr.Length == 23/*yyyyMMddHHmmss.ffffzzzz*/) dt = DateTimeHelpers.Parse(dtStr, "yyyyMMddHHmmss.ffffzzzz");
            }
            if (!dt.HasValue)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to parse msg date from HL7 msg file (MSH-7)");

                NORMETOLog.printToLog(sb.ToString());
                if (errorTracker != null) NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                qi = new Task.HandleReceivedMessage_QueueItem(null, msgControlId, false, "msg date in invalid (MSH-7)");
            }

            //create the missing components
            hl7_message.hl7_message_type msgType = hl7_message.hl7_message_type.Register_Patient;
            // The sub-type picks both the message type and the record type. Every branch below
            // either sets both or returns, so these starting values are always replaced.
            hl7_record.hl7_record_type recordType = hl7_record.hl7_record_type.Register_Patient;

                // A15 maps to Update_Patient_Data, ZMS104 to Rx_New, ZMS201 to Rx_Update, and S12,
                // S13, S14, S15 and S17 to Booking, Rescheduling, Modification, Cancellation and
                // Deletion. Any other sub-type is queued as a failure.
                if (msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.A15))
                {
                    msgType = hl7_message.hl7_message_type.Update_Patient_Data;
                    recordType = hl7_record.hl7_record_type.Update_Patient_Data;
                }
                else if (msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.ZMS104))
                {
                    msgType = hl7_message.hl7_message_type.Rx_New;
                    recordType = hl7_record.hl7_record_type.Rx_New;
                }
                else if (msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.ZMS201))
                {
                    msgType = hl7_message.hl7_message_type.Rx_Update;
                    recordType = hl7_record.hl7_record_type.Rx_Update;
                }
                else if (msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.S12))
                {
                    msgType = hl7_message.hl7_message_type.Appointment_Booking;
                    recordType = hl7_record.hl7_record_type.Appointment_Booking;
                }
                else if (msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.S13))
                {
                    msgType = hl7_message.hl7_message_type.Appointment_Rescheduling;
                    recordType = hl7_record.hl7_record_type.Appointment_Rescheduling;
                }
                else if (msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.S14))
                {
                    msgType = hl7_message.hl7_message_type.Appointment_Modification;
                    recordType = hl7_record.hl7_record_type.Appointment_Modification;
                }
                else if (msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.S15))
                {
                    msgType = hl7_message.hl7_message_type.Appointment_Cancellation;
                    recordType = hl7_record.hl7_record_type.Appointment_Cancellation;
                }
                else if (msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.S17))
                {
                    msgType = hl7_message.hl7_message_type.Appointment_Deletion;
                    recordType = hl7_record.hl7_record_type.Appointment_Deletion;
                }
                else
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("sub message type was not expected");

                    NORMETOLog.printToLog(sb.ToString());
                    if (errorTracker != null) NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level._2_Error);

                    qi = new Task.HandleReceivedMessage_QueueItem(null, msgControlId, false, "sub msg type not expected");
                    listener_handleReceivedMsg_task.enqueueTask_queueBased(listener_handleReceivedMsg_taskData, qi, true);
                    response = qi.response;
                    return;
                }

            // Both objects start with id 0. They are not stored here; handleReceivedMessage
            // inserts the record. The raw text after trimming is kept in the message for later
            // import.
            hl7_message hl7Msg = new hl7_message(0, msgType, dt, msgControlId, message);
            hl7_record hl7Rec = new hl7_record(0, dt, recordType, HIESystem.HIE.MI7, patientId, hl7Msg);

            //add message to queue with hl7_record object to be processed
            qi = new Task.HandleReceivedMessage_QueueItem(hl7Rec, msgControlId, true, null);
            listener_handleReceivedMsg_task.enqueueTask_queueBased(listener_handleReceivedMsg_taskData, qi, true);
            response = qi.response;
            return;
        }

        /// <summary>
        /// Sends one message to the given address and port through an HL7Listener.Publisher and
        /// returns the success flag that Send sets. handleResult is passed to the publisher to
        /// process the reply.
        /// </summary>
        public static bool sendMessage(byte[] ipAddress, int port, string message, HL7Listener.Publisher.HandleResult handleResult)
        {
            bool success = false;

            HL7Listener.Publisher publisher = new HL7Listener.Publisher(ipAddress, port, handleResult);
            // The message is turned into bytes with NORMETOAdmin.StrToByteArray. A fresh object is
            // passed as the send argument.
            publisher.Send(NORMETOAdmin.StrToByteArray(message), new object(), ref success);

            return success;
        }

        #endregion
    }
}
