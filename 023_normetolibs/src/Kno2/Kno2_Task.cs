/*
 * Drives a Direct Mail integration through static task methods, each reading its inputs from and
 * writing its results into one TaskData. Most methods read the enabled flag and the settings from
 * the INI Files table on every run and build an API config for Kno2_Handler.MainInstance. Incoming
 * messages are imported in batches: child rows are written first and flagged complete from the
 * inside out, then each message is marked imported remotely. Sent messages get one stored
 * reference per returned resource, and per-message sub-tasks later poll those references for
 * delivery. An XML sync object in the INI Files table records which host claims the import poll.
 */
using ZenviBex;
using VelteRix;
using normeto.opti.utilities;
using normeto.libs.DirectMail_Base;
using System.Collections.Generic;
using System.Text;
using System;
using System.Threading;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Xml;
using normeto.libs.Sync;
using API_Settings = Kno2.ApiTestClient.Core.ApiConfig.Settings;
using API_Api = Kno2.ApiTestClient.Core.ApiConfig;
using API_MessageResource = Kno2.ApiTestClient.Core.Resources.MessageResource;
using API_AttachmentResource = Kno2.ApiTestClient.Core.Resources.AttachmentResource;
using API_DocumentSourceResource = Kno2.ApiTestClient.Core.Resources.DocumentSourceResource;
using API_ReleasetypeRoot = Kno2.ApiTestClient.Core.Resources.ReleasetypeRoot;
using MessageDeliveryStatus = Kno2.ApiTestClient.Core.Resources.MessageDeliveryStatus;

namespace normeto.libs.Kno2
{
    /// <summary>
    /// Holds the task methods as statics. An instance is only needed to run a TaskData through the
    /// base runTask, as the batch delivery checks do for each message.
    /// </summary>
    public class Kno2_Task : NORMETOTask
    {
        #region Globals And Constants
        /// <summary>
        /// Tags which job a TaskData describes; it is stored on the TaskData and read back through
        /// TaskProp. The method that actually runs is the TaskAction delegate given to the TaskData
        /// constructor. In this class, only the two batch delivery checks pair a value with a
        /// method, CheckSentMessageDeliveryStatus with checkSentMessageDeliveryStatus; other
        /// pairings are made by callers.
        /// </summary>
        public enum Task
        {
            RetrieveUnreadMessageCount,
            Attempt_RetrieveNewMessages,
            RetrieveNewMessages,
            RetrieveMessages,
            SendMessage,
            CheckSentMessageDeliveryStatus,
            CheckPastSentMessagesDeliveryStatus,
            CheckSentMessagesDeliveryStatus,
            RetrieveReleaseTypes,
            RetrieveAddresses,
            RetrieveMessages_Manual,
            RetrieveContacts
        }
        #endregion

        /// <summary>
        /// Carries one task's inputs and outputs between the caller and the static methods below.
        /// Each constructor fills only the fields its task reads, and every other field keeps its
        /// default of null, false or zero. A method run with a TaskData from the wrong constructor
        /// sees those defaults, for example an empty MsgList or a null Settings, and takes its
        /// early-exit path.
        /// </summary>
        public class TaskData : NORMETOTaskData_ValvaRel
        {
            #region Globals And Constants
            /// <summary>
            /// Set once by the constructor and exposed read-only through TaskProp.
            /// </summary>
            private Task task;

            /// <summary>
            /// Written by the task methods from the enabled flag in the INI Files table. After the
            /// task returns, the caller can use it to tell a disabled integration apart from a
            /// failure.
            /// </summary>
            private bool integrationActive;
            /// <summary>
            /// Read only by retrieveReleaseTypes; when false, that method returns the release types
            /// already stored locally and does not call the API.
            /// </summary>
            private bool refreshFromApi;
            /// <summary>
            /// Output of retrieveReleaseTypes: the local rows plus any added from the API, sorted
            /// by name.
            /// </summary>
            private List<Kno2_ReleaseType> releaseTypeList;
            /// <summary>
            /// Output of retrieveUnreadMessageCount. It stays as it was when that method returns
            /// early because the current employee is not set up or has no addresses.
            /// </summary>
            private List<string> unreadMessageKno2IdList;

            /// <summary>
            /// Input to checkSentMessagesDeliveryStatus. That method skips entries without an id
            /// and reloads each remaining message's references before checking it.
            /// </summary>
            private List<Kno2_Message> msgList;
            /// <summary>
            /// Output of retrieveMessages. Each run replaces it with a fresh container rather than
            /// merging into the old one.
            /// </summary>
            private Kno2_Message.ListContainer msgListCont;
            /// <summary>
            /// Public so retrieveMessages can pass it by ref to ValneVo.InsertListIntoSortedList.
            /// It must stay sorted by acctid, because lookups use Patient.CompareAcctid on it. It
            /// grows across calls when the caller reuses the same list.
            /// </summary>
            public List<Patient> patAcctidSortedList;
            /// <summary>
            /// This field and the filters through endDate are passed unchanged to
            /// Kno2_Message.ListContainer.select in retrieveMessages.
            /// </summary>
            private DirectMail_Base_Message.MessageSearchMode messageSearchMode;
            private DirectMail_Base_Message.OriginatingApplication origApp;
            private List<string> fromAddressList;
            private List<string> toAddressList;
            private int? userAction_empid;
            private List<string> userAction_directAddressList;
            private DateTime? startDate;
            private DateTime? endDate;

            /// <summary>
            /// Either the message sendMessage is sending or the message whose references
            /// checkSentMessageDeliveryStatus polls. sendMessage writes its id, directmail_id,
            /// flags and referenceList back into this same object.
            /// </summary>
            private Kno2_Message message;
            /// <summary>
            /// The resource handed to the API send call. sendMessage stores a clone of the first
            /// resource the API returns, not this one.
            /// </summary>
            private API_MessageResource messageResource;
            /// <summary>
            /// Attachments for sendMessage. Entries without fileData are filled from their stored
            /// data rows before sending, and every entry is then linked to the message row.
            /// </summary>
            private List<Kno2_MessageAttachment> messageAttachmentList;

            /// <summary>
            /// Set only by the constructor used for per-message delivery checks.
            /// checkSentMessageDeliveryStatus uses it instead of re-reading the settings from the
            /// INI Files table.
            /// </summary>
            private Kno2_Settings settings;
            private bool updateUi;
            /// <summary>
            /// Set by attempt_retrieveNewMessages to the sync object it re-read after writing, and
            /// only when that method decided an update was due.
            /// </summary>
            private SyncObject syncObj;
            /// <summary>
            /// Result of attempt_retrieveNewMessages. It is true only when the re-read sync object
            /// passed shouldRunUpdate2 for this host's name and token. It is left unchanged when no
            /// update was due.
            /// </summary>
            private bool shouldPerform;

            /// <summary>
            /// Output of retrieveAddresses, converted to a list from the array the API returns.
            /// </summary>
            private List<API_DocumentSourceResource> documentSourceResourceList;
            /// <summary>
            /// Lock objects for the contact lists. retrieveContacts takes the container lock, then
            /// the rolodex lock, then the extended-list lock, nested in that order, so other code
            /// taking more than one of them should keep the same order.
            /// </summary>
            private object contactListCont_lockObj;
            private Kno2_Contact.ListContainer contactListCont;
            private object contactRolodexList_lockObj;
            /// <summary>
            /// Public fields rather than properties, because the task methods pass them by ref to
            /// ValneVo helpers and a property cannot be passed by ref.
            /// </summary>
            public List<Kno2_Contact> contactRolodexList;
            private object contactExtendedList_lockObj;
            /// <summary>
            /// Rebuilt under its lock by retrieveContacts from the stored contacts, plus the
            /// rolodex entries when those are enabled, ordered by id.
            /// </summary>
            public List<Kno2_Contact> contactExtendedList;

            /// <summary>
            /// Copies of contactExtendedList, one sorted by email address and one by fax number.
            /// retrieveContacts calls Clear on them directly, so both must be non-null lists when
            /// the TaskData is built.
            /// </summary>
            public List<Kno2_Contact> contact_emailSorted_list;
            public List<Kno2_Contact> contact_faxSorted_list;

            /// <summary>
            /// Milliseconds that checkSentMessageDeliveryStatus sleeps before polling; zero or less
            /// means no wait. Both callers in this class pass 0.
            /// </summary>
            private int delayInMs;

            /// <summary>
            /// Optional callback that taskCompleted invokes with this TaskData; when null, nothing
            /// is called.
            /// </summary>
            private TaskComplete taskComplete;
            #endregion

            #region Properties
            public Task TaskProp { get { return task; } }

            /// <summary>
            /// Settable because each task method writes it after reading the enabled flag.
            /// </summary>
            public bool IntegrationActive { get { return integrationActive; } set { integrationActive = value; } }
            public bool RefreshFromApi { get { return refreshFromApi; } }
            public List<Kno2_ReleaseType> ReleaseTypeList { get { return releaseTypeList; } set { releaseTypeList = value; } }
            public List<string> UnreadMessageKno2IdList { get { return unreadMessageKno2IdList; } set { unreadMessageKno2IdList = value; } }

            public List<Kno2_Message> MsgList { get { return msgList; } }
            public Kno2_Message.ListContainer MsgListCont { get { return msgListCont; } set { msgListCont = value; } }
            public DirectMail_Base_Message.MessageSearchMode MessageSearchModeProp { get { return messageSearchMode; } }
            public DirectMail_Base_Message.OriginatingApplication OrigApp { get { return origApp; } }
            public List<string> FromAddressList { get { return fromAddressList; } }
            public List<string> ToAddressList { get { return toAddressList; } }
            public int? UserAction_empid { get { return userAction_empid; } }
            public List<string> UserAction_directAddressList { get { return userAction_directAddressList; } }
            public DateTime? StartDate { get { return startDate; } }
            public DateTime? EndDate { get { return endDate; } }

            public Kno2_Message Message { get { return message; } }
            public API_MessageResource MessageResourceProp { get { return messageResource; } }
            public List<Kno2_MessageAttachment> MessageAttachmentList { get { return messageAttachmentList; } }

            public Kno2_Settings Settings { get { return settings; } }
            public bool UpdateUi { get { return updateUi; } }
            /// <summary>
            /// Settable so attempt_retrieveNewMessages can hand back the sync object it re-read.
            /// </summary>
            public SyncObject SyncObj { get { return syncObj; } set { syncObj = value; } }
            public bool ShouldPerform { get { return shouldPerform; } set { shouldPerform = value; } }

            public List<API_DocumentSourceResource> DocumentSourceResourceList { get { return documentSourceResourceList; } set { documentSourceResourceList = value; } }
            /// <summary>
            /// retrieveContacts locks on the value of this property and of the two similar ones
            /// below. The C# lock statement throws on a null object, so all three must be set
            /// before that method runs.
            /// </summary>
            public object ContactListCont_lockObj { get { return contactListCont_lockObj; } set { contactListCont_lockObj = value; } }
            public Kno2_Contact.ListContainer ContactListCont { get { return contactListCont; } }
            public object ContactRolodexList_lockObj { get { return contactRolodexList_lockObj; } set { contactRolodexList_lockObj = value; } }
            public object ContactExtendedList_lockObj { get { return contactExtendedList_lockObj; } set { contactExtendedList_lockObj = value; } }

            public int DelayInMs { get { return delayInMs; } }

            public TaskComplete TaskCompleteProp { get { return taskComplete; } }
            #endregion

            /// <summary>
            /// Signature of the callback run by taskCompleted; it receives the finished TaskData so
            /// the caller can read results from it.
            /// </summary>
            public delegate void TaskComplete(TaskData data);

            /// <summary>
            /// Minimal form with no callback and no control list, so no LoadingProgressCtrl is
            /// found and progress goes nowhere. Every constructor passes null, false, true, false
            /// to the base, followed by either null or the control list, and stores async on the
            /// inherited field.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task task, bool async) : base(taskAction, taskCompleted, (ThreadWrapper)null, false, true, false, null)
            {
                this.task = task;
                this.async = async;
            }
            /// <summary>
            /// Adds the completion callback that taskCompleted forwards to.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task task, bool async, TaskComplete taskComplete) : base(taskAction, taskCompleted, (ThreadWrapper)null, false, true, false, null)
            {
                this.task = task;
                this.async = async;
                this.taskComplete = taskComplete;
            }
            /// <summary>
            /// Adds the control list, which the task methods scan for the first LoadingProgressCtrl
            /// to report progress to.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task task, bool async, TaskComplete taskComplete, List<object> ctrlList) : base(taskAction, taskCompleted, (ThreadWrapper)null, false, true, false, ctrlList)
            {
                this.task = task;
                this.async = async;
                this.taskComplete = taskComplete;
            }
            /// <summary>
            /// Form for checkSentMessagesDeliveryStatus, which iterates msgList.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task task, bool async, List<Kno2_Message> msgList, TaskComplete taskComplete, List<object> ctrlList) : base(taskAction, taskCompleted, (ThreadWrapper)null, false, true, false, ctrlList)
            {
                this.task = task;
                this.async = async;
                this.msgList = msgList;
                this.taskComplete = taskComplete;
            }
            /// <summary>
            /// Form for retrieveReleaseTypes; refreshFromApi chooses between using the local rows
            /// only and merging in the API list.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task task, bool async, bool refreshFromApi, TaskComplete taskComplete, List<object> ctrlList) : base(taskAction, taskCompleted, (ThreadWrapper)null, false, true, false, ctrlList)
            {
                this.task = task;
                this.async = async;
                this.refreshFromApi = refreshFromApi;
                this.taskComplete = taskComplete;
            }
            /// <summary>
            /// Form for retrieveContacts. The lists and lock objects are shared by reference with
            /// the caller, so the rebuilt lists are visible to it without copying back. All four
            /// lists must be non-null because they are cleared in place.
            /// </summary>
            public TaskData(
                NORMETOTaskData.TaskAction taskAction,
                NORMETOTaskData.TaskCompleted taskCompleted,
                Task task,
                bool async,
                object contactListCont_lockObj,
                Kno2_Contact.ListContainer contactListCont,
                object contactRolodexList_lockObj,
                List<Kno2_Contact> contactRolodexList,
                object contactExtendedList_lockObj,
                List<Kno2_Contact> contactExtendedList,
                List<Kno2_Contact> contact_emailSorted_list,
                List<Kno2_Contact> contact_faxSorted_list,
                TaskComplete taskComplete,
                List<object> ctrlList
            ) : base(taskAction, taskCompleted, (ThreadWrapper)null, false, true, false, ctrlList)
            {
                this.task = task;
                this.async = async;
                this.contactListCont_lockObj = contactListCont_lockObj;
                this.contactListCont = contactListCont;
                this.contactRolodexList_lockObj = contactRolodexList_lockObj;
                this.contactRolodexList = contactRolodexList;
                this.contactExtendedList_lockObj = contactExtendedList_lockObj;
                this.contactExtendedList = contactExtendedList;
                this.contact_emailSorted_list = contact_emailSorted_list;
                this.contact_faxSorted_list = contact_faxSorted_list;
                this.taskComplete = taskComplete;
            }
            /// <summary>
            /// Form that only carries a sync object. No task method in this class reads SyncObj as
            /// input; attempt_retrieveNewMessages only writes it.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task task, bool async, SyncObject syncObj) : base(taskAction, taskCompleted, (ThreadWrapper)null, false, true, false, null)
            {
                this.task = task;
                this.async = async;
                this.syncObj = syncObj;
            }
            /// <summary>
            /// Form that stores updateUi for the caller to read back through UpdateUi; no method in
            /// this class reads it.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task task, bool async, bool updateUi, TaskComplete taskComplete) : base(taskAction, taskCompleted, (ThreadWrapper)null, false, true, false, null)
            {
                this.task = task;
                this.async = async;
                this.updateUi = updateUi;
                this.taskComplete = taskComplete;
            }
            /// <summary>
            /// Form for retrieveMessages. patAcctidSortedList is kept by reference and extended in
            /// place with any patients not already in it; the remaining parameters are the search
            /// filters.
            /// </summary>
            public TaskData(
                        NORMETOTaskData.TaskAction taskAction,
                        NORMETOTaskData.TaskCompleted taskCompleted,
                        Task task,
                        bool async,
                        Kno2_Message.ListContainer msgListCont,
                        List<Patient> patAcctidSortedList,
                        DirectMail_Base_Message.MessageSearchMode messageSearchMode,
                        DirectMail_Base_Message.OriginatingApplication origApp,
                        List<string> fromAddressList,
                        List<string> toAddressList,
                        int? userAction_empid,
                        List<string> userAction_directAddressList,
                        DateTime? startDate,
                        DateTime? endDate,
                        TaskComplete taskComplete,
                        List<object> ctrlList
                    ) : base(taskAction, taskCompleted, (ThreadWrapper)null, false, true, false, ctrlList)
            {
                this.task = task;
                this.async = async;
                this.msgListCont = msgListCont;
                this.patAcctidSortedList = patAcctidSortedList;
                this.messageSearchMode = messageSearchMode;
                this.origApp = origApp;
                this.fromAddressList = fromAddressList;
                this.toAddressList = toAddressList;
                this.userAction_empid = userAction_empid;
                this.userAction_directAddressList = userAction_directAddressList;
                this.startDate = startDate;
                this.endDate = endDate;
                this.taskComplete = taskComplete;
            }
            /// <summary>
            /// Form for checkSentMessageDeliveryStatus. Both batch methods build it with settings
            /// already loaded, a message whose referenceList is filled, and a delay of 0.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task task, bool async, Kno2_Settings settings, Kno2_Message message, int delayInMs, List<object> ctrlList) : base(taskAction, taskCompleted, (ThreadWrapper)null, false, true, false, ctrlList)
            {
                this.task = task;
                this.async = async;
                this.settings = settings;
                this.message = message;
                this.delayInMs = delayInMs;
            }
            /// <summary>
            /// Form for sendMessage: the stored message, the API resource to send, and the
            /// attachments to upload and link.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task task, bool async, Kno2_Message message, API_MessageResource messageResource, List<Kno2_MessageAttachment> messageAttachmentList, TaskComplete taskComplete, List<object> ctrlList) : base(taskAction, taskCompleted, (ThreadWrapper)null, false, true, false, ctrlList)
            {
                this.task = task;
                this.async = async;
                this.message = message;
                this.messageResource = messageResource;
                this.messageAttachmentList = messageAttachmentList;
                this.taskComplete = taskComplete;
            }
        }

        /// <summary>
        /// willWaitOn is passed straight to the base task. The batch delivery checks create an
        /// instance with false for each per-message sub-task.
        /// </summary>
        public Kno2_Task(bool willWaitOn) : base(willWaitOn)
        {

        }

        /// <summary>
        /// Collects the ids of unread messages for the current employee's direct addresses into
        /// UnreadMessageKno2IdList. It reads no settings and makes no API call: the data comes only
        /// from stored message rows through getUnread_directmailIds, so it reflects whatever the
        /// last import wrote.
        /// </summary>
        public static void retrieveUnreadMessageCount(NORMETOTaskData data)
        {
            #region Async Start (reverting to sync if problem starting Task)
            // Each task method in this class begins by rejecting anything that is not a TaskData
            // with a plain Exception, so a wrong data object fails at once instead of running with
            // null fields.
            if (data == null || !(data is TaskData))
            {
                throw new Exception();
            }
            TaskData data2 = (TaskData)data;

            // Returns before any work when the thread wrapper reports cancellation.
            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region ctrlList
            // Uses the first LoadingProgressCtrl in ctrlList. With no list, or no such control in
            // it, the value stays null and the tracker is created without a control.
            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty((List<object>)data2.ctrlList))
            {
                foreach (object ctrl in (List<object>)data2.ctrlList)
                {
                    if (!(ctrl is LoadingProgressCtrl)) continue;
                    loadingProgressCtrl = (LoadingProgressCtrl)ctrl;
                    break;
                }
            }
            #endregion

            #region Progress Tracker
            // Created with a total of one action; here it only receives log lines.
            ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, 1);
            #endregion

            #region Return if Direct Mail is not enabled for this employee or the employee has no addresses
            // Returns silently, leaving the output list untouched, when no employee is current,
            // kno2_enabledForUser is false, kno2_dontShowNotification is set, or the employee has
            // no integration addresses. When currentEmp is null the first clause is already true,
            // so the address check after || is never evaluated.
            if (
                    !(NORMETOAdmin.Admin.currentEmp != null &&
                    NORMETOAdmin.Admin.currentEmp.kno2_enabledForUser &&
                    !NORMETOAdmin.Admin.currentEmp.kno2_dontShowNotification)
                    ||
                    !ValneVo.NotNullOrEmpty(NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList)
                ) return;
            #endregion

            #region Start
            // Each log step builds a message prefixed with the calling type and method name, then
            // sends it to the progress tracker and to the application log.
            StringBuilder errMsg = null;
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
            progTracker.addLog(errMsg.ToString());
            NORMETOLog.printToLog(errMsg.ToString());
            #endregion

            #region Params
            List<string> directAddressList = null;
            #endregion

            #region directAddressList
            // Builds a sorted, string-compared list of the employee's addresses. The list starts
            // null and is created by the first insert.
            foreach (Kno2_Address kno2Address in NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList)
                ValneVo.InsertIntoSortedList(ref directAddressList, kno2Address.Address, NORMETOString.CompareNormal());
            #endregion

            #region Get Unread Message Count
            Kno2_Message.ObjSqlHandler objSqlHandler = new Kno2_Message.ObjSqlHandler();
            // The same address list is passed in the first and third positions;
            // getUnread_directmailIds decides what each position filters. The thread wrapper is
            // passed along with them.
            data2.UnreadMessageKno2IdList = objSqlHandler.getUnread_directmailIds(directAddressList, null, directAddressList, data2.threadWrap);
            #endregion
        }

        /// <summary>
        /// Decides whether this host should run the next poll for new messages and records that
        /// claim in an XML sync object stored in the INI Files table. The claim is written, read
        /// back and checked against this host's name and ownership token. Results go to
        /// ShouldPerform and SyncObj; no messages are retrieved here.
        /// </summary>
        public static void attempt_retrieveNewMessages(NORMETOTaskData data)
        {
            #region Async Start (reverting to sync if problem starting Task)
            if (data == null || !(data is TaskData))
            {
                throw new Exception();
            }
            TaskData data2 = (TaskData)data;

            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region ctrlList
            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty((List<object>)data2.ctrlList))
            {
                foreach (object ctrl in (List<object>)data2.ctrlList)
                {
                    if (!(ctrl is LoadingProgressCtrl)) continue;
                    loadingProgressCtrl = (LoadingProgressCtrl)ctrl;
                    break;
                }
            }
            #endregion

            #region Progress Tracker
            ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, 1);
            #endregion

            #region Start
            StringBuilder errMsg = null;
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
            progTracker.addLog(errMsg.ToString());
            NORMETOLog.printToLog(errMsg.ToString());
            #endregion

            #region Params
            Kno2_RetrieveNewMessages_SyncObj kno2_RetrieveNewMessages_SyncObj = null;
            string hostName = NORMETOAdmin.getHostName();
            // Stays 0 unless an update is due. In that case the incremented token is copied here
            // before the write, so it can be compared after the re-read.
            long ownershipToken = 0;
            #endregion

            #region Generate kno2_RetrieveNewMessages_SyncObj based off Xml in INI File
            // A null result from deserializing is treated the same as no stored object: a new one
            // is created and the update runs.
            string xmlStr = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_RetrieveUnread_Sync);
            kno2_RetrieveNewMessages_SyncObj = NORMETOAdmin.XmlDeserializeFromString<Kno2_RetrieveNewMessages_SyncObj>(xmlStr);
            #endregion

            #region Check if update should be run
            // A fresh object means the poll runs at once. Otherwise, shouldRunUpdate on the stored
            // object is given the workstation time from getWStime.
            bool shouldRunUpdate = false;
            if (kno2_RetrieveNewMessages_SyncObj == null)
            {
                kno2_RetrieveNewMessages_SyncObj = new Kno2_RetrieveNewMessages_SyncObj();
                shouldRunUpdate = true;
            }
            else shouldRunUpdate = kno2_RetrieveNewMessages_SyncObj.shouldRunUpdate(NORMETOAdmin.Admin.getWStime());
            #endregion

            #region Update the Sync Object in the database if it should be run
            // When no update is due, nothing is written, and ShouldPerform and SyncObj keep
            // whatever values they had.
            if (shouldRunUpdate)
            {
                #region Update the basic values for this thread
                // Marks this host as owner: lastUpdate is cleared, lastStatusUpdate is stamped,
                // complete is set to false and the app instance guid is recorded. The token is
                // incremented; for example, a stored token of 4 becomes 5, and this thread then
                // expects to read 5 back.
                kno2_RetrieveNewMessages_SyncObj.hostName = hostName;
                kno2_RetrieveNewMessages_SyncObj.ownershipTaken = true;
                kno2_RetrieveNewMessages_SyncObj.lastUpdate = null;
                kno2_RetrieveNewMessages_SyncObj.lastStatusUpdate = NORMETOAdmin.Admin.getWStime();
                kno2_RetrieveNewMessages_SyncObj.ownershipToken++;
                kno2_RetrieveNewMessages_SyncObj.complete = false;
                kno2_RetrieveNewMessages_SyncObj.appInstanceGuid2 = SyncObject.AppInstanceGuid;
                ownershipToken = kno2_RetrieveNewMessages_SyncObj.ownershipToken;
                #endregion

                #region Write it to xml value in INI Files table
                // The whole object is written back as XML before it is re-read.
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_RetrieveUnread_Sync, NORMETOAdmin.XmlSerializeToString(kno2_RetrieveNewMessages_SyncObj));
                #endregion

                #region Refresh Kno2_RetrieveNewMessages_SyncObj
                // The values read back are passed to shouldRunUpdate2 with this host's name and
                // token. A write by another host between this write and this read therefore shows
                // up as a different host name or token.
                xmlStr = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_RetrieveUnread_Sync);
                kno2_RetrieveNewMessages_SyncObj = NORMETOAdmin.XmlDeserializeFromString<Kno2_RetrieveNewMessages_SyncObj>(xmlStr);
                #endregion

                #region Check if it should still run after refresh
                // If the re-read fails to deserialize, shouldRunUpdate keeps its true value.
                // ShouldPerform below is still false, because it also requires a non-null object.
                if (kno2_RetrieveNewMessages_SyncObj != null)
                    shouldRunUpdate = kno2_RetrieveNewMessages_SyncObj.shouldRunUpdate2(hostName, ownershipTaken: true, ownershipToken: ownershipToken);
                #endregion

                #region Update values
                data2.ShouldPerform = shouldRunUpdate && kno2_RetrieveNewMessages_SyncObj != null;
                data2.SyncObj = kno2_RetrieveNewMessages_SyncObj;
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Imports every new incoming message the API offers, ten at a time, into the message,
        /// to-address, attachment and attachment-data tables. Each message's rows are inserted
        /// first and flagged complete from the innermost table outward, and only then is the
        /// message marked imported on the server. A database failure returns at once without
        /// marking that message imported. The loop stops on an empty batch, on cancellation, on an
        /// API failure or at application shutdown.
        /// </summary>
        public static void retrieveNewMessages(NORMETOTaskData data)
        {
            #region Async Start (reverting to sync if problem starting Task)
            if (data == null || !(data is TaskData))
            {
                throw new Exception();
            }
            TaskData data2 = (TaskData)data;

            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region ctrlList
            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty((List<object>)data2.ctrlList))
            {
                foreach (object ctrl in (List<object>)data2.ctrlList)
                {
                    if (!(ctrl is LoadingProgressCtrl)) continue;
                    loadingProgressCtrl = (LoadingProgressCtrl)ctrl;
                    break;
                }
            }
            #endregion

            #region Progress Tracker
            ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, 1);
            #endregion

            #region Start
            StringBuilder errMsg = null;
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
            progTracker.addLog(errMsg.ToString());
            NORMETOLog.printToLog(errMsg.ToString());
            #endregion

            #region Determine if Kno2 Integration is Active
            // Reads the enabled flag from the XML stored under Kno2Integration_Enabled. When it is
            // off, the method logs a warning and returns before reading settings, leaving
            // IntegrationActive false for the caller.
            data2.IntegrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Enabled), "enabled");
            if (!data2.IntegrationActive)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Kno2 integration is not enabled");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                return;
            }
            #endregion

            #region Attempt to get settings from INI File
            // The settings are stored as an XML fragment inside the settings element of the INI
            // value. A missing element is logged as an error and ends the task.
            string settingsXmlSnippet = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Settings), "settings");
            if (string.IsNullOrEmpty(settingsXmlSnippet))
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to retrieve settings XML from INI Files->Kno2IntegrationData");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Deserialize settings
            // A null result ends the task with its own error message, separate from the
            // missing-value case above.
            Kno2_Settings settings = NORMETOAdmin.XmlDeserializeFromString<Kno2_Settings>(settingsXmlSnippet);
            if (settings == null)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to deserialize settings XML");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Check if settings are ready
            // ready() decides whether the deserialized settings are usable; in this method no API
            // call is made with settings it rejects.
            if (!settings.ready())
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("settings are invalid");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Settings
            // Copies the stored settings into the API client's own settings type and wraps them in
            // the config that every API call takes.
            API_Settings settings2 = new API_Settings();
            settings.CopyTo(settings2);
            API_Api config = new API_Api(settings2);
            #endregion

            #region Params
            Kno2_Message.ObjSqlHandler messageObjSqlHandler = new Kno2_Message.ObjSqlHandler();
            Kno2_Message_ToAddress.ObjSqlHandler messageToAddressObjSqlHandler = new Kno2_Message_ToAddress.ObjSqlHandler();
            Kno2_MessageAttachment.ObjSqlHandler messageAttachmentObjSqlHandler = new Kno2_MessageAttachment.ObjSqlHandler();
            Kno2_MessageAttachment_Data.ObjSqlHandler messageAttachmentDataObjSqlHandler = new Kno2_MessageAttachment_Data.ObjSqlHandler();
            // Counts only messages actually imported; duplicates skipped below are not counted.
            int newMessageImportCount = 0;
            #endregion

            #region Retrieve Messages from Kno2 API
            // A do-while, so at least one batch is always requested. The loop condition only
            // checks for application shutdown, so the normal exit is the break on an empty batch.
            do
            {
                #region Check if Thread Cancelled
                if (ThreadWrapper.cancelled(data2.threadWrap)) return;
                #endregion

                #region Retrieve Messages
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Retrieving new messages from Kno2 (10 at a time)");
                progTracker.addLog(errMsg.ToString());
                NORMETOLog.printToLog(errMsg.ToString());

                List<API_MessageResource> messageResourceList_temp = null;
                // Requests up to 10 messages per round. On failure the method returns, and the
                // outer loop does not retry.
                if (!Kno2_Handler.MainInstance.retrieveMessages(
                    config,
                    messageLimit: 10,
                    messageList: out messageResourceList_temp,
                    errorTracker: ref data2.errorTracker
                ))
                {
                    errMsg = new StringBuilder();
                    errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to retrieve new messages from Kno2");
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                    return;
                }
                // An empty or null batch is the normal end of the import loop.
                if (!ValneVo.NotNullOrEmpty(messageResourceList_temp))
                {
                    errMsg = new StringBuilder();
                    errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("No more new messages to retrieve from Kno2");
                    progTracker.addLog(errMsg.ToString());
                    NORMETOLog.printToLog(errMsg.ToString());
                    break;
                }
                #endregion

                #region Map Messages and Insert into Database
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Importing ").Append(messageResourceList_temp.Count).Append(" messages from Kno2");
                progTracker.addLog(errMsg.ToString());
                NORMETOLog.printToLog(errMsg.ToString());

                // Walks the batch from the last index down to 0, so removing the current entry
                // with RemoveAt never shifts an entry not yet visited. For a batch of 3, j runs 2,
                // 1, 0; removing index 2 leaves indexes 0 and 1 in place.
                for (int j = messageResourceList_temp.Count - 1; j >= 0; j--)
                {
                    #region Check if Thread Cancelled
                    if (ThreadWrapper.cancelled(data2.threadWrap)) return;
                    #endregion

                    #region Params
                    API_MessageResource messageResource = messageResourceList_temp[j];
                    #endregion

                    #region Convert to Message Object
                    // Builds the local message from the API resource. date must have a value,
                    // since Value is read, and it is converted to local time before storage.
                    Kno2_Message message = new Kno2_Message();
                    message.copyFrom(messageResource);
                    message.origApp = DirectMail_Base_Message.OriginatingApplication.DirectMail;
                    message.isSent = true;
                    message.date = message.date.Value.ToLocalTime();
                    #endregion

                    #region Does the message already exist in the database?
                    // A matching row with the same origin and directmail id means the message is
                    // already stored. It is marked imported on the server again and dropped from
                    // the batch without inserting anything.
                    if (messageObjSqlHandler.getCount(message.origApp, message.directmail_id, complete: true, bwWrap: data2.threadWrap) > 0)
                    {
                        Kno2_Handler.MainInstance.setMessagesAsImported(
                            config,
                            new List<API_MessageResource>(new API_MessageResource[] { messageResource }),
                            ref data2.errorTracker
                        );
                        // Dropping the entry from the batch mid-loop is safe because the walk runs
                        // backwards.
                        ValneVo.RemoveAt(messageResourceList_temp, j);
                        continue;
                    }
                    #endregion

                    #region Insert Message into Database
                    // The message is inserted before its child rows; at this point it has not yet
                    // been through update_complete_true.
                    if (!message.sqlInsert<Kno2_Message>(false))
                    {
                        errMsg = new StringBuilder();
                        errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert Kno2 Message in database");
                        NORMETOLog.printToLog(errMsg.ToString());
                        NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                        return;
                    }
                    #endregion

                    #region Are there any clashes?
                    // The same count query runs again after the insert. A count above 1 means more
                    // than one matching row now exists, so this copy is deleted and the message is
                    // treated as already imported.
                    if (messageObjSqlHandler.getCount(message.origApp, message.directmail_id, complete: true, bwWrap: data2.threadWrap) > 1)
                    {
                        // If deleting this copy fails, the method returns and leaves the matching
                        // rows in place.
                        if (!message.sqlDelete())
                        {
                            errMsg = new StringBuilder();
                            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to delete Kno2 Message in database after duplicate was found");
                            NORMETOLog.printToLog(errMsg.ToString());
                            NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                            return;
                        }
                        Kno2_Handler.MainInstance.setMessagesAsImported(
                            config,
                            new List<API_MessageResource>(new API_MessageResource[] { messageResource }),
                            ref data2.errorTracker
                        );
                        ValneVo.RemoveAt(messageResourceList_temp, j);
                        continue;
                    }
                    #endregion

                    #region ToAddresses
                    // Rows generated from the resource's recipients by
                    // Kno2_Message_ToAddress.generateFrom. A null or empty result skips this step.
                    List<Kno2_Message_ToAddress> messageToAddressList = Kno2_Message_ToAddress.generateFrom(message, messageResource);
                    if (ValneVo.NotNullOrEmpty(messageToAddressList))
                    {
                        foreach (Kno2_Message_ToAddress messageToAddress in messageToAddressList)
                        {
                            if (!messageToAddress.sqlInsert<Kno2_Message_ToAddress>(false))
                            {
                                errMsg = new StringBuilder();
                                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert Kno2 Message ToAddress in database");
                                NORMETOLog.printToLog(errMsg.ToString());
                                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                                return;
                            }
                        }
                    }
                    #endregion

                    #region Attachments
                    // Attachment rows built from the resource's attachment list.
                    List<Kno2_MessageAttachment> messageAttachmentList = Kno2_MessageAttachment.generateFrom(message, messageResource.Attachments);
                    if (ValneVo.NotNullOrEmpty(messageAttachmentList))
                    {
                        foreach (Kno2_MessageAttachment messageAttachment in messageAttachmentList)
                        {
                            if (!messageAttachment.sqlInsert<Kno2_MessageAttachment>(false))
                            {
                                errMsg = new StringBuilder();
                                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert Kno2 Message Attachment");
                                NORMETOLog.printToLog(errMsg.ToString());
                                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                                return;
                            }
                        }
                    }
                    #endregion

                    #region Attachment Data
                    // Splits the attachments into data rows; generateFrom decides how many rows
                    // each attachment gets. An empty result skips the inserts.
                    List<Kno2_MessageAttachment_Data> messageAttachmentDataList = DirectMail_Base_MessageAttachment_Data.generateFrom<Kno2_MessageAttachment, Kno2_MessageAttachment_Data>(messageAttachmentList);
                    if (ValneVo.NotNullOrEmpty(messageAttachmentDataList))
                    {
                        foreach (Kno2_MessageAttachment_Data messageAttachmentData in messageAttachmentDataList)
                        {
                            if (!messageAttachmentData.sqlInsert<Kno2_MessageAttachment_Data>(false))
                            {
                                errMsg = new StringBuilder();
                                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert Kno2 Message Attachment Data");
                                NORMETOLog.printToLog(errMsg.ToString());
                                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                                return;
                            }
                        }
                    }
                    #endregion

                    #region Update Message Attachment Data rows where complete is true
                    // Completion is flagged from the innermost rows outward: attachment data, then
                    // attachments, then to-addresses, and last the message itself. An early return
                    // therefore leaves the message row unflagged while its children may already be
                    // flagged.
                    if (ValneVo.NotNullOrEmpty(messageAttachmentList))
                    {
                        foreach (Kno2_MessageAttachment messageAttachment in messageAttachmentList)
                        {
                            if (!messageAttachmentDataObjSqlHandler.update_complete_true(messageAttachment, messageAttachmentDataList, data2.threadWrap, ref data2.errorTracker))
                            {
                                errMsg = new StringBuilder();
                                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update Kno2 Message Attachment Data rows as complete");
                                NORMETOLog.printToLog(errMsg.ToString());
                                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                                return;
                            }
                        }
                    }
                    #endregion

                    #region Update Message Attachment rows where complete is true
                    // Called even when messageAttachmentList is null or empty; the handler
                    // receives that list as it is.
                    if (!messageAttachmentObjSqlHandler.update_complete_true(messageAttachmentList, data2.threadWrap, ref data2.errorTracker))
                    {
                        errMsg = new StringBuilder();
                        errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update Kno2 Message Attachment rows as complete");
                        NORMETOLog.printToLog(errMsg.ToString());
                        NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                        return;
                    }
                    #endregion

                    #region Update Message ToAddress rows where complete is true
                    if (!messageToAddressObjSqlHandler.update_complete_true(message, messageToAddressList, data2.threadWrap, ref data2.errorTracker))
                    {
                        errMsg = new StringBuilder();
                        errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update Kno2 Message ToAddress rows as complete");
                        NORMETOLog.printToLog(errMsg.ToString());
                        NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                        return;
                    }
                    #endregion

                    #region Update Message row where complete is true
                    // update_complete_true takes a list, so the single message is wrapped in a
                    // one-element list.
                    if (!messageObjSqlHandler.update_complete_true(new List<Kno2_Message>(new Kno2_Message[] { message }), data2.threadWrap, ref data2.errorTracker))
                    {
                        errMsg = new StringBuilder();
                        errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update Kno2 Message row as complete");
                        NORMETOLog.printToLog(errMsg.ToString());
                        NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                        return;
                    }
                    #endregion

                    #region Set Message as Imported on Kno2 Server
                    // The message is marked imported only after every row is flagged. The result
                    // is not checked, and any error is left in errorTracker.
                    Kno2_Handler.MainInstance.setMessagesAsImported(
                        config,
                        new List<API_MessageResource>(new API_MessageResource[] { messageResource }),
                        ref data2.errorTracker
                    );
                    #endregion

                    #region Update Count
                    newMessageImportCount++;
                    #endregion
                }
                #endregion
            } while (!RensaFen.ApplicationEnding);
            #endregion

            #region Report Success Import
            // Reached only through the break on an empty batch or when RensaFen.ApplicationEnding
            // stops the loop; early returns skip this report.
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Successfully retrieved and imported ").Append(newMessageImportCount).Append(" messages from Kno2");
            progTracker.addLog(errMsg.ToString());
            NORMETOLog.printToLog(errMsg.ToString());
            #endregion
        }

        /// <summary>
        /// Loads the stored messages that match the TaskData's search filters into a new
        /// MsgListCont. It then makes sure every patient account those messages reference is in
        /// patAcctidSortedList. Patients already in the list are not fetched again, and only acctid
        /// and the three name columns are selected for the rest.
        /// </summary>
        public static void retrieveMessages(NORMETOTaskData data)
        {
            #region Async Start (reverting to sync if problem starting Task)
            if (data == null || !(data is TaskData))
            {
                throw new Exception();
            }
            TaskData data2 = (TaskData)data;

            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region ctrlList
            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty((List<object>)data2.ctrlList))
            {
                foreach (object ctrl in (List<object>)data2.ctrlList)
                {
                    if (!(ctrl is LoadingProgressCtrl)) continue;
                    loadingProgressCtrl = (LoadingProgressCtrl)ctrl;
                    break;
                }
            }
            #endregion

            #region Progress Tracker
            ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, 1);
            #endregion

            #region Start
            StringBuilder errMsg = null;
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
            progTracker.addLog(errMsg.ToString());
            NORMETOLog.printToLog(errMsg.ToString());
            #endregion

            #region Retrieve messages
            // Sorted by id, then CompareDate is added through addSub. The container is stored on
            // the TaskData before the patient step, so it is available even when that step finds
            // nothing to fetch.
            Kno2_Message.ListContainer msgListCont = new Kno2_Message.ListContainer();
            msgListCont.select(data2.MessageSearchModeProp, data2.OrigApp, data2.FromAddressList, data2.ToAddressList, data2.UserAction_empid, data2.UserAction_directAddressList, data2.StartDate, data2.EndDate, data2.threadWrap);
            msgListCont.sort(NORMETOObject.CompareId());
            msgListCont.addSub(NORMETOObject.CompareDate());
            data2.MsgListCont = msgListCont;
            #endregion

            #region Retrieve patients
            if (NORMETOObjectListContainer_Base<Kno2_Message>.NotNullOrEmpty(msgListCont))
            {
                // Distinct account ids across the loaded messages.
                List<int> uniqueAcctidList = msgListCont.getUniqueAcctidList();
                if (ValneVo.NotNullOrEmpty<int>(uniqueAcctidList))
                {
                    #region Purge uniqueAcctidList of entries that we already find in data2.patAcctidSortedList
                    // Each account id is looked up with a probe Patient that holds only acctid.
                    // Ids missing from the cache go into a sorted list that starts null. For
                    // example, ids 3, 8 and 12 with a cache holding 8 leave 3 and 12 to fetch.
                    List<int> sortedAcctidList_notFound = null;
                    Patient searchPat;
                    foreach (int acctid in uniqueAcctidList)
                    {
                        searchPat = new Patient();
                        searchPat.acctid = acctid;
                        if (ValneVo.SearchList_GetFirstMatching(searchPat, data2.patAcctidSortedList, Patient.CompareAcctid()) == null)
                            ValneVo.InsertIntoSortedList(ref sortedAcctidList_notFound, acctid, NORMETOInt.CompareNormal());
                    }
                    #endregion

                    if (ValneVo.NotNullOrEmpty(sortedAcctidList_notFound))
                    {
                        #region Retrieve information for patients not already in data2.patAcctidSortedList
                        // Limits the select to the acctid, first, middle and last name columns,
                        // each taken by name from Patient's static column list, and to the ids not
                        // found.
                        Patient.ListContainer patListCont_all = new Patient.ListContainer(true);
                        SqlColumnCollection selectColCollection = new SqlColumnCollection();
                        SqlColumn col;
                        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                        selectColCollection.setColumn(col);
                        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_last_name"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                        selectColCollection.setColumn(col);
                        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_first_name"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                        selectColCollection.setColumn(col);
                        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_middle_name"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                        selectColCollection.setColumn(col);
                        patListCont_all.select(selectColCollection, sortedAcctidList_notFound, data.threadWrap);
                        #endregion

                        #region Insert Unique Patients
                        // Merges the fetched patients into the cache by ref, keeping it sorted by
                        // acctid.
                        ValneVo.InsertListIntoSortedList(ref data2.patAcctidSortedList, patListCont_all.list, Patient.CompareAcctid(), false);
                        #endregion

                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Sends one message through the API and records the result. It loads and checks the
        /// settings, fills in missing attachment file data from stored rows, and sends. It then
        /// stores the message (an update if it has an id, an insert otherwise), one reference row
        /// per returned resource, the attachment links, and MeaningfulUse records when a patient is
        /// attached. Each failure logs, records an error and returns, so later steps do not run
        /// while rows already written stay.
        /// </summary>
        public static void sendMessage(NORMETOTaskData data)
        {
            #region Async Start (reverting to sync if problem starting Task)
            if (data == null || !(data is TaskData))
            {
                throw new Exception();
            }
            TaskData data2 = (TaskData)data;

            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region ctrlList
            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty((List<object>)data2.ctrlList))
            {
                foreach (object ctrl in (List<object>)data2.ctrlList)
                {
                    if (!(ctrl is LoadingProgressCtrl)) continue;
                    loadingProgressCtrl = (LoadingProgressCtrl)ctrl;
                    break;
                }
            }
            #endregion

            #region Progress Tracker
            ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, 1);
            #endregion

            #region Start
            StringBuilder errMsg = null;
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
            progTracker.addLog(errMsg.ToString());
            NORMETOLog.printToLog(errMsg.ToString());
            #endregion

            #region Determine if Kno2 Integration is Active
            // Same enabled check as the import, except that a disabled integration is recorded at
            // Info level rather than Warning.
            data2.IntegrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Enabled), "enabled");
            if (!data2.IntegrationActive)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Kno2 integration is not enabled");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), NORMETOErrorTracker.Item.Level.Info);
                return;
            }
            #endregion

            #region Attempt to get settings from INI File
            string settingsXmlSnippet = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Settings), "settings");
            if (string.IsNullOrEmpty(settingsXmlSnippet))
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to retrieve Kno2 integration settings");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Deserialize settings
            Kno2_Settings settings = NORMETOAdmin.XmlDeserializeFromString<Kno2_Settings>(settingsXmlSnippet);
            if (settings == null)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to deserialize Kno2 integration settings");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Check if settings are ready
            if (!settings.ready())
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Kno2 integration settings are invalid");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region For each MessageAttachment without fileData, populate fileData
            // Attachments that already carry file data are sent as they are; for the rest, the
            // bytes are rebuilt from the attachment's stored data rows. Those attachments must
            // already have an id, since id.Value selects their rows.
            if (ValneVo.NotNullOrEmpty(data2.MessageAttachmentList))
            {
                foreach (Kno2_MessageAttachment messageAttachment in data2.MessageAttachmentList)
                {
                    if (NORMETOArray.NotNullOrEmpty(messageAttachment.fileData)) continue;
                    Kno2_MessageAttachment_Data.ListContainer messageAttachmentDataListCont = new Kno2_MessageAttachment_Data.ListContainer();
                    if (!messageAttachmentDataListCont.select(messageAttachment.sourceTableNumber, messageAttachment.id.Value))
                    {
                        errMsg = new StringBuilder();
                        errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to select Message Attachment Data");
                        NORMETOLog.printToLog(errMsg.ToString());
                        NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                        return;
                    }
                    // getFileData assembles the bytes from the selected rows into the attachment's
                    // own fileData field. A true result with null data is still treated as a
                    // failure below.
                    if (!DirectMail_Base_MessageAttachment_Data.getFileData(messageAttachmentDataListCont.list, out messageAttachment.fileData, ref data2.errorTracker))
                    {
                        errMsg = new StringBuilder();
                        errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to get file data for Kno2 Message Attachment");
                        NORMETOLog.printToLog(errMsg.ToString());
                        NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                        return;
                    }
                    if (messageAttachment.fileData == null)
                    {
                        errMsg = new StringBuilder();
                        errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("messageAttachment.fileData == null");
                        NORMETOLog.printToLog(errMsg.ToString());
                        NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                        return;
                    }
                }
            }
            #endregion

            #region Send message
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Sending message through Kno2");
            progTracker.addLog(errMsg.ToString());
            NORMETOLog.printToLog(errMsg.ToString());

            #region Settings
            API_Settings settings2 = new API_Settings();
            settings.CopyTo(settings2);
            API_Api config = new API_Api(settings2);
            #endregion

            List<API_MessageResource> messageResourceList_sendReport = null;
            // Converts the attachments to the API's attachment type. The message date is set to
            // workstation time just before sending, so the stored date matches the send.
            List<Kno2_Message_Attachment_SolvatorLibs> kno2_MessageAttachmentList_2 = Kno2_MessageAttachment.generateFrom(data2.MessageAttachmentList);
            data2.Message.date = NORMETOAdmin.Admin.getWStime();
            // The send report holds the resources created by the send. The code below reads its
            // first entry for the message id and makes one reference row per entry.
            if (!Kno2_Handler.MainInstance.sendMessage(config, data2.MessageResourceProp, kno2_MessageAttachmentList_2, out messageResourceList_sendReport, ref data2.errorTracker))
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to send Kno2 Message");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Sucessfully sent message through Kno2");
            progTracker.addLog(errMsg.ToString());
            NORMETOLog.printToLog(errMsg.ToString());
            #endregion

            #region Store message resource info and clear out file data to save space in media
            // The first returned resource supplies the message's directmail_id and the stored
            // resource snapshot. The snapshot is a clone, so clearing its file bytes leaves the
            // report entries untouched.
            data2.Message.directmail_id = messageResourceList_sendReport[0].Id;
            data2.Message.messageResource = BasicUtilities.clone(messageResourceList_sendReport[0]);
            if (ValneVo.NotNullOrEmpty(data2.Message.messageResource.Attachments))
            {
                foreach (API_AttachmentResource attachmentResource in data2.Message.messageResource.Attachments)
                {
                    // Native and PDF bytes are dropped from the stored copy; the file content
                    // stays in the attachment data rows.
                    attachmentResource.NativeFileBytes = null;
                    attachmentResource.PdfFileBytes = null;
                }
            }
            #endregion

            #region Params
            SqlColumn col;
            SqlQueryConditionCollection colCond;
            SqlQueryConditionCollection rowCond;
            #endregion

            #region Store Message in Database and set references to Database rows
            // The message is no longer a draft and is flagged complete at once, since the send has
            // already succeeded.
            data2.Message.isDraft = false;
            data2.Message.isSent = true;
            data2.Message.complete = true;
            #region Check if Summary of Care CCD is included
            // summaryOfCareCcdIsAttached is set only when the message is tied to a patient (acctid
            // above 0) and includes an attachment flagged isSocCcd. It drives the MeaningfulUse
            // records below and the receipt updates in checkSentMessageDeliveryStatus.
            if (data2.Message.acctid > 0 && ValneVo.NotNullOrEmpty(data2.MessageAttachmentList))
            {
                foreach (Kno2_MessageAttachment messageAttachment in data2.MessageAttachmentList)
                {
                    if (messageAttachment.isSocCcd)
                    {
                        data2.Message.summaryOfCareCcdIsAttached = true;
                        break;
                    }
                }
            }
            #endregion
            // A message with an id already has a row, so only the send-related columns are
            // updated; otherwise the whole message is inserted.
            if (data2.Message.id.HasValue)
            {
                #region Store
                // disableAutoColumn is set on every condition collection built in this class. Each
                // column is found by name in the message's static column list.
                colCond = new SqlQueryConditionCollection();
                colCond.disableAutoColumn = true;
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
                colCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, data2.Message.date.Value)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("is_draft"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
                colCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, data2.Message.isDraft)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("is_sent"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
                colCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, data2.Message.isSent)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
                colCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, data2.Message.complete)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("kno2_id"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
                colCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, data2.Message.directmail_id)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_resource_data"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
                // The trimmed resource snapshot is stored binary-serialized and zipped.
                colCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString(data2.Message.messageResource)))));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("is_request_for_soc_ccd"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
                // Both Summary of Care flags are written with this update, so the row matches the
                // values used for the records below.
                colCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, data2.Message.isRequestForSummaryofCareCcd)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("soc_ccd_is_attached"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
                colCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, data2.Message.summaryOfCareCcdIsAttached)));

                // Row selector: the message's own id.
                rowCond = new SqlQueryConditionCollection();
                rowCond.disableAutoColumn = true;
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
                rowCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, data2.Message.id.Value)));

                // ignoreOutsideSaveAndAuditLog is true for every sqlUpdate call in this class.
                if (!data2.Message.sqlUpdate<Kno2_Message>(colCond, rowCond, ignoreOutsideSaveAndAuditLog: true))
                {
                    errMsg = new StringBuilder();
                    errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to update Kno2 Message after sending");
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                    return;
                }
                #endregion
            }
            else
            {
                #region Insert
                // The later steps read data2.Message.id.Value, so this insert must leave the id
                // set on the object.
                if (!data2.Message.sqlInsert<Kno2_Message>())
                {
                    errMsg = new StringBuilder();
                    errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to insert Kno2 Message after sending");
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                    return;
                }
                #endregion
            }
            #endregion

            #region Store Reference values to message reference in database
            // Adds one reference per returned resource, pairing the resource's id with its
            // ToAddress. Each reference is kept in referenceList sorted by directmail id and also
            // inserted as its own row. A report of two resources yields two references and two
            // rows.
            foreach (API_MessageResource messageResource_sendReport in messageResourceList_sendReport)
            {
                Kno2_Message_Reference reference = new Kno2_Message_Reference(data2.Message.sourceTableNumber, data2.Message.id, messageResource_sendReport.Id, messageResource_sendReport.ToAddress);
                ValneVo.InsertIntoSortedList(ref data2.Message.referenceList, reference, DirectMail_Base_Message_Reference.CompareDirectmailId());
                if (!reference.sqlInsert<Kno2_Message_Reference>(true))
                {
                    errMsg = new StringBuilder();
                    errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to insert Kno2 Message Reference after sending");
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                    return;
                }
            }

            // Once every reference row exists, the whole referenceList is also stored on the
            // message row, binary-serialized and zipped; checkSentMessageDeliveryStatus later
            // re-reads this column.
            colCond = new SqlQueryConditionCollection();
            colCond.disableAutoColumn = true;
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_reference_list_data"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
            colCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString(data2.Message.referenceList)))));

            rowCond = new SqlQueryConditionCollection();
            rowCond.disableAutoColumn = true;
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
            rowCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, data2.Message.id.Value)));

            // Uses the same id condition as above. This second update runs on both the update path
            // and the insert path.
            if (!data2.Message.sqlUpdate<Kno2_Message>(colCond, rowCond, ignoreOutsideSaveAndAuditLog: true))
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to update Kno2 Message with Message Reference Data after sending");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Store Attachment Inclusions in database
            // Every attachment is linked to the message and flagged complete. Existing rows get
            // only the three link columns updated; new rows are inserted together with freshly
            // generated data rows.
            if (ValneVo.NotNullOrEmpty(data2.MessageAttachmentList))
            {
                foreach (Kno2_MessageAttachment messageAttachment in data2.MessageAttachmentList)
                {
                    messageAttachment.message_tableNumber = data2.Message.sourceTableNumber;
                    messageAttachment.message_id = data2.Message.id;
                    messageAttachment.complete = true;
                    if (messageAttachment.id.HasValue)
                    {
                        #region Update
                        colCond = new SqlQueryConditionCollection();
                        colCond.disableAutoColumn = true;
                        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_table_number"), Kno2_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
                        colCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, messageAttachment.message_tableNumber.Value)));
                        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_id"), Kno2_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
                        colCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, messageAttachment.message_id.Value)));
                        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), Kno2_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
                        colCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, messageAttachment.complete)));

                        rowCond = new SqlQueryConditionCollection();
                        rowCond.disableAutoColumn = true;
                        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), Kno2_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
                        rowCond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, messageAttachment.id.Value)));

                        if (!messageAttachment.sqlUpdate<Kno2_MessageAttachment>(colCond, rowCond, ignoreOutsideSaveAndAuditLog: true))
                        {
                            errMsg = new StringBuilder();
                            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to update Kno2 Message Attachment row");
                            NORMETOLog.printToLog(errMsg.ToString());
                            NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                            return;
                        }
                        #endregion
                    }
                    else
                    {
                        #region Insert
                        if (!messageAttachment.sqlInsert<Kno2_MessageAttachment>())
                        {
                            errMsg = new StringBuilder();
                            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to insert Kno2 Message Attachment row");
                            NORMETOLog.printToLog(errMsg.ToString());
                            NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                            return;
                        }
                        // A new attachment must yield at least one data row; an empty result is an
                        // error, because the file content would not be stored anywhere.
                        List<Kno2_MessageAttachment_Data> messageAttachmentDataList = DirectMail_Base_MessageAttachment_Data.generateFrom<Kno2_MessageAttachment, Kno2_MessageAttachment_Data>(messageAttachment);
                        if (!ValneVo.NotNullOrEmpty(messageAttachmentDataList))
                        {
                            errMsg = new StringBuilder();
                            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to generate Kno2 MessageAttachment Data for Message Attachments");
                            NORMETOLog.printToLog(errMsg.ToString());
                            NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                            return;
                        }
                        foreach (Kno2_MessageAttachment_Data messageAttachmentData in messageAttachmentDataList)
                        {
                            // Data rows are inserted already complete, unlike the import path,
                            // which flags them afterwards.
                            messageAttachmentData.complete = true;
                            if (!messageAttachmentData.sqlInsert<Kno2_MessageAttachment_Data>())
                            {
                                errMsg = new StringBuilder();
                                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to insert Kno2 Message Attachment Data row");
                                NORMETOLog.printToLog(errMsg.ToString());
                                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                                return;
                            }
                        }
                        #endregion
                    }
                }
            }
            #endregion

            #region Create Meaningful Use Record
            // MeaningfulUse records are written only for messages tied to a patient. timestamp is
            // taken from NORMETOClock at most once, so when both flags are set, both record kinds
            // start from the same time before doctorOwnershipAssignment.attempt can adjust it.
            if (data2.Message.acctid > 0)
            {
                int? empid = null;
                int? userid = null;
                DateTime? timestamp = null;
                if (data2.Message.summaryOfCareCcdIsAttached)
                {
                    #region Create Summary of Care Transmitted Record
                    if (!timestamp.HasValue)
                        timestamp = NORMETOClock.getNow();
                    DateTime timestampValue = timestamp.Value;

                    // Resolves the employee and user ids for the patient and may adjust
                    // timestampValue through ref. empid and userid are read with Value below, so
                    // attempt must set both.
                    doctorOwnershipAssignment.attempt(
                            data2.Message.acctid,
                            out empid,
                            out userid,
                            ref timestampValue
                        );

                    // Writes one SummaryOfCareTransmitted record per reference, keyed by that
                    // reference's directmail id, so each recipient can later get its own receipt
                    // flag.
                    foreach (Kno2_Message_Reference reference in data2.Message.referenceList)
                    {
                        normeto.libs.MU.MeaningfulUse_Record_SecureEmail secureEmailRecord = new MU.MeaningfulUse_Record_SecureEmail(
                            empid.Value,
                            userid.Value,
                            data2.Message.acctid,
                            timestampValue,
                            MU.MeaningfulUse_Record.DataType.SummaryOfCareTransmitted,
                            reference.directMail_id,
                            true
                        );
                        // A failed insert returns at once: references after it get no record, and
                        // the request records below are not written either.
                        if (!secureEmailRecord.sqlInsert<MU.MeaningfulUse_Record_SecureEmail>(true))
                        {
                            errMsg = new StringBuilder();
                            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to insert Meaningful Use record of sending secure message with Summary of Care CCD included");
                            NORMETOLog.printToLog(errMsg.ToString());
                            NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                            return;
                        }
                    }
                    #endregion
                }
                // Independent of the attachment flag, so one message can produce both record
                // kinds. Each kind gets one record per reference.
                if (data2.Message.isRequestForSummaryofCareCcd)
                {
                    #region Create Summary of Care Request Transmitted Record
                    if (!timestamp.HasValue)
                        timestamp = NORMETOClock.getNow();
                    DateTime timestampValue = timestamp.Value;

                    doctorOwnershipAssignment.attempt(
                        data2.Message.acctid,
                        out empid,
                        out userid,
                        ref timestampValue
                    );

                    foreach (Kno2_Message_Reference reference in data2.Message.referenceList)
                    {
                        normeto.libs.MU.MeaningfulUse_Record_SecureEmail secureEmailRequestRecord = new MU.MeaningfulUse_Record_SecureEmail(
                            empid.Value,
                            userid.Value,
                            data2.Message.acctid,
                            timestampValue,
                            MU.MeaningfulUse_Record.DataType.SummaryOfCareRequestTransmitted,
                            reference.directMail_id,
                            true
                        );
                        if (!secureEmailRequestRecord.sqlInsert<MU.MeaningfulUse_Record_SecureEmail>(true))
                        {
                            errMsg = new StringBuilder();
                            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to insert Meaningful Use record of sending secure message as a request for a Summary of Care CCD");
                            NORMETOLog.printToLog(errMsg.ToString());
                            NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                            return;
                        }
                    }
                    #endregion
                }
            }
            #endregion
        }

        /// <summary>
        /// Polls the delivery status of each reference on one sent message. It writes the new
        /// statuses into the message's stored reference list and into the reference rows, and sets
        /// delivery_confirmed once any reference is delivered. Settings and message come from the
        /// TaskData, so this method does not read the INI Files table. A failure for one reference
        /// is logged and skipped; a database failure afterwards ends the task.
        /// </summary>
        public static void checkSentMessageDeliveryStatus(NORMETOTaskData data)
        {
            #region Async Start (reverting to sync if problem starting Task)
            if (data == null || !(data is TaskData))
            {
                throw new Exception();
            }
            TaskData data2 = (TaskData)data;

            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region ctrlList
            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty((List<object>)data2.ctrlList))
            {
                foreach (object ctrl in (List<object>)data2.ctrlList)
                {
                    if (!(ctrl is LoadingProgressCtrl)) continue;
                    loadingProgressCtrl = (LoadingProgressCtrl)ctrl;
                    break;
                }
            }
            #endregion

            #region Progress Tracker
            ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, 1);
            #endregion

            #region Start
            StringBuilder errMsg = null;
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
            progTracker.addLog(errMsg.ToString());
            NORMETOLog.printToLog(errMsg.ToString());
            #endregion

            #region Validity Checks
            // The three checks are chained with else if, so only the first missing input is
            // reported.
            if (data2.Settings == null)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("data2.Settings is null");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            else if (data2.Message == null)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("data2.Message is null");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            else if (!ValneVo.NotNullOrEmpty(data2.Message.referenceList))
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("data2.Message.referenceList is null or empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Validity Checks to retrieve Settings
            Kno2_Settings settings = data2.Settings;
            // ready() is checked again here, because this method takes Settings from the TaskData
            // instead of loading and checking them itself.
            if (!settings.ready())
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Kno2 integration settings are invalid");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Settings Version
            API_Settings settings2 = new API_Settings();
            settings.CopyTo(settings2);
            API_Api config = new API_Api(settings2);
            #endregion

            #region Check if cancelled
            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region If Thread delay is requested, comply
            // Optional wait before polling; cancellation is checked both before and after the
            // sleep.
            if (data2.DelayInMs > 0) Thread.Sleep(data2.DelayInMs);
            #endregion

            #region Check if cancelled
            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region Params
            // The delivered and failure lists collect references for the receipt updates. Every
            // reference whose status was mapped, whatever the status, also goes into
            // outgoingReferenceList_changed_notDelivered, and that list drives the database
            // writes.
            List<Kno2_Message_Reference> outgoingReferenceList_changed_notDelivered = null;
            List<Kno2_Message_Reference> outgoingReferenceList_changed_delivered = null;
            List<Kno2_Message_Reference> outgoingReferenceList_changed_failureToDeliver = null;
            #endregion

            #region For each Outgoing Message Reference
            SqlColumn col;
            SqlQueryCondition condition;
            foreach (Kno2_Message_Reference reference in data2.Message.referenceList)
            {
                #region Check if cancelled
                if (ThreadWrapper.cancelled(data2.threadWrap)) return;
                #endregion

                #region Confirm kno2_id is valid
                // A reference without a directmail id cannot be looked up; it is logged and
                // skipped, and the other references are still polled.
                if (string.IsNullOrEmpty(reference.directMail_id))
                {
                    errMsg = new StringBuilder();
                    errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("messageReference.kno2_id is null or empty");
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                    continue;
                }
                #endregion

                #region Ping Kno2 server
                // The lookup needs only the message id, so a bare resource is built with just Id
                // set. dt is captured before the call and becomes pinged_last_datetime.
                API_MessageResource message = new API_MessageResource();
                message.Id = reference.directMail_id;
                DateTime dt = NORMETOAdmin.Admin.getWStime();
                MessageDeliveryStatus status = null;
                // A failed call is logged and the loop moves on to the next reference; status is
                // read only after a true result.
                if (!Kno2_Handler.MainInstance.checkMessageStatus(
                    config,
                    message,
                    ref data2.errorTracker,
                    out status
                ))
                {
                    errMsg = new StringBuilder();
                    errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to check message delivery status");
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                    continue;
                }
                #endregion

                #region Confirm delivery status is known
                // A null status, a null current entry or an empty event each skip the reference
                // without changing it.
                if (status == null)
                {
                    errMsg = new StringBuilder();
                    errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("messageDeliveryStatus is null");
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                    continue;
                }
                if (status.current == null)
                {
                    errMsg = new StringBuilder();
                    errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("messageDeliveryStatus.current is null");
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                    continue;
                }
                if (string.IsNullOrEmpty(status.current._event))
                {
                    errMsg = new StringBuilder();
                    errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("messageDeliveryStatus.current._event is null or empty");
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                    continue;
                }
                #endregion

                #region Update delivery status from Kno2 server
                // The event text is upper-cased and matched by substring. The tests run in order
                // and the first match wins: SENT gives Sent, DELIVERED gives Delivered, FAIL or
                // UNDELIVERED gives Failure. An event of Delivered becomes DELIVERED, contains no
                // SENT, and maps to Delivered. Unmatched text is logged and the reference is left
                // unchanged.
                string currentUpper = NORMETOString.ToUpper(status.current._event);
                if (currentUpper.Contains(NORMETOString.ToUpper("sent"))) reference.delivery_status = DirectMail_Base_Message_Reference.DeliveryStatusType.Sent;
                else if (currentUpper.Contains(NORMETOString.ToUpper("delivered")))
                {
                    reference.delivery_status = DirectMail_Base_Message_Reference.DeliveryStatusType.Delivered;
                    ValneVo.Add(ref outgoingReferenceList_changed_delivered, reference);
                }
                else if (currentUpper.Contains(NORMETOString.ToUpper("fail")) || currentUpper.Contains(NORMETOString.ToUpper("undelivered")))
                {
                    reference.delivery_status = DirectMail_Base_Message_Reference.DeliveryStatusType.Failure;
                    ValneVo.Add(ref outgoingReferenceList_changed_failureToDeliver, reference);
                }
                else
                {
                    errMsg = new StringBuilder();
                    errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("messageDeliveryStatus.current._event has unknown value");
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                    continue;
                }
                // Ping time and ping count change only for references whose event was mapped.
                reference.pinged_last_datetime = dt;
                reference.pinged_count++;
                ValneVo.Add(ref outgoingReferenceList_changed_notDelivered, reference);
                #endregion
            }
            #endregion

            #region If no messageReference updated, we're done
            // When nothing was mapped, there is nothing to write, so the database is not touched.
            if (!ValneVo.NotNullOrEmpty(outgoingReferenceList_changed_notDelivered)) return;
            #endregion

            #region Generate Sql Columns
            // soc_ccd_is_attached, delivery_confirmed and message_reference_list_data are read
            // back from the message row, so the update below starts from the stored values rather
            // than the copy the caller held.
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("soc_ccd_is_attached"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn col2 = ValneVo.SearchList_GetFirstMatching(new SqlColumn("delivery_confirmed"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn col3 = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_reference_list_data"), Kno2_Message.SqlColumnListStatic, SqlColumn.CompareName());
            #endregion

            #region Attempt to retrieve most recent Message Reference data from database table
            SqlColumnCollection selectColCollection = new SqlColumnCollection();
            selectColCollection.disableAutoColumn = true;
            selectColCollection.setColumn(col);
            selectColCollection.setColumn(col2);
            selectColCollection.setColumn(col3);
            // Reads the three columns back into data2.Message before the merge. A failed select
            // ends the task before anything is written.
            if (!data2.Message.sqlSelect<Kno2_Message>(selectColCollection))
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to select message reference data for message");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Update dataMessageReferenceList with outgoingMessageReferenceList_changed
            // Replaces entries in the reference list with the polled ones, matching by directmail
            // id; entries not polled in this run keep their values.
            ValneVo.ReplaceMatching(ref data2.Message.referenceList, outgoingReferenceList_changed_notDelivered, DirectMail_Base_Message_Reference.CompareDirectmailId());
            #endregion

            #region Params
            SqlQueryConditionCollection colCond;
            #endregion

            #region Update database table
            colCond = new SqlQueryConditionCollection();
            colCond.disableAutoColumn = true;
            condition = new SqlQueryCondition(new SqlColumnValue(col3, CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString(data2.Message.referenceList))));
            colCond.setColumn(condition);
            // delivery_confirmed is written only when it is still false and at least one reference
            // was delivered in this run; it is never set back to false here.
            if (ValneVo.NotNullOrEmpty(outgoingReferenceList_changed_delivered) && !data2.Message.deliveryConfirmed)
            {
                data2.Message.deliveryConfirmed = true;
                condition = new SqlQueryCondition(new SqlColumnValue(col2, data2.Message.deliveryConfirmed));
                colCond.setColumn(condition);
            }

            // No explicit row condition is passed here, unlike sendMessage, which builds an id
            // condition for its updates.
            if (!data2.Message.sqlUpdate<Kno2_Message>(
                valueSetColl: colCond,
                queryCondColl: null,
                ignoreOutsideSaveAndAuditLog: true
            ))
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to update message with modified message reference data");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Generate Sql Columns Again
            // Columns for the per-reference update: the status stored as its integer value, the
            // ping time and the ping count.
            SqlColumn col4 = ValneVo.SearchList_GetFirstMatching(new SqlColumn("delivery_status"), Kno2_Message_Reference.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn col5 = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pinged_last_datetime"), Kno2_Message_Reference.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn col6 = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pinged_count"), Kno2_Message_Reference.SqlColumnListStatic, SqlColumn.CompareName());
            #endregion

            #region Update table Kno2_MessageReference
            // Each changed reference row gets its own update. A failure here returns after the
            // message row has already been updated, so the row and the blob can differ until the
            // next poll.
            foreach (Kno2_Message_Reference reference in outgoingReferenceList_changed_notDelivered)
            {
                colCond = new SqlQueryConditionCollection();
                colCond.disableAutoColumn = true;
                condition = new SqlQueryCondition(new SqlColumnValue(col4, (int)reference.delivery_status));
                colCond.setColumn(condition);
                condition = new SqlQueryCondition(new SqlColumnValue(col5, reference.pinged_last_datetime));
                colCond.setColumn(condition);
                condition = new SqlQueryCondition(new SqlColumnValue(col6, reference.pinged_count));
                colCond.setColumn(condition);
                if (!reference.sqlUpdate<Kno2_Message_Reference>(
                    valueSetColl: colCond,
                    queryCondColl: null,
                    ignoreOutsideSaveAndAuditLog: true
                ))
                {
                    errMsg = new StringBuilder();
                    errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to update message reference");
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                    return;
                }
            }
            #endregion

            #region Evaluate Summary of Care Values
            // Receipt flags on MeaningfulUse records are updated only when
            // summaryOfCareCcdIsAttached is set after the select above. Records are matched by the
            // directmail ids of references delivered (true) or failed (false) in this run. The
            // results of these updates are not checked.
            if (data2.Message.summaryOfCareCcdIsAttached)
            {
                if (ValneVo.NotNullOrEmpty(outgoingReferenceList_changed_delivered))
                {
                    List<string> directmail_idList = null;
                    foreach (Kno2_Message_Reference reference in outgoingReferenceList_changed_delivered)
                        ValneVo.InsertIntoSortedList(ref directmail_idList, reference.directMail_id, NORMETOString.CompareNormal());

                    MU.MeaningfulUse_Record_SecureEmail.ObjectSqlHandler secureEmailSqlHandler = new MU.MeaningfulUse_Record_SecureEmail.ObjectSqlHandler();
                    secureEmailSqlHandler.update_receiptReceived_matchMessageId(directmail_idList, receiptReceived: true);
                }

                if (ValneVo.NotNullOrEmpty(outgoingReferenceList_changed_failureToDeliver))
                {
                    List<string> directmail_idList = null;
                    foreach (Kno2_Message_Reference reference in outgoingReferenceList_changed_failureToDeliver)
                        ValneVo.InsertIntoSortedList(ref directmail_idList, reference.directMail_id, NORMETOString.CompareNormal());

                    MU.MeaningfulUse_Record_SecureEmail.ObjectSqlHandler secureEmailSqlHandler = new MU.MeaningfulUse_Record_SecureEmail.ObjectSqlHandler();
                    secureEmailSqlHandler.update_receiptReceived_matchMessageId(directmail_idList, receiptReceived: false);
                }
            }
            #endregion

        }

        /// <summary>
        /// Finds every stored reference that selectUndelivered returns, groups the references by
        /// the message they belong to, and runs checkSentMessageDeliveryStatus for each message as
        /// a separate task. The messages are bare probe objects holding only table number, id and
        /// references, which, together with the settings loaded here, is all that method reads.
        /// </summary>
        public static void checkPastSentMessagesDeliveryStatus(NORMETOTaskData data)
        {
            #region Async Start (reverting to sync if problem starting Task)
            if (data == null || !(data is TaskData))
            {
                throw new Exception();
            }
            TaskData data2 = (TaskData)data;

            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region ctrlList
            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty((List<object>)data2.ctrlList))
            {
                foreach (object ctrl in (List<object>)data2.ctrlList)
                {
                    if (!(ctrl is LoadingProgressCtrl)) continue;
                    loadingProgressCtrl = (LoadingProgressCtrl)ctrl;
                    break;
                }
            }
            #endregion

            #region Progress Tracker
            ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, 1);
            #endregion

            #region Start
            StringBuilder errMsg = null;
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
            progTracker.addLog(errMsg.ToString());
            NORMETOLog.printToLog(errMsg.ToString());
            #endregion

            #region Determine if Kno2 Integration is Active
            data2.IntegrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Enabled), "enabled");
            if (!data2.IntegrationActive)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Kno2 integration is not enabled");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), NORMETOErrorTracker.Item.Level.Info);
                return;
            }
            #endregion

            #region Attempt to get settings from INI File
            string settingsXmlSnippet = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Settings), "settings");
            if (string.IsNullOrEmpty(settingsXmlSnippet))
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to retrieve Kno2 integration settings");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Deserialize settings
            Kno2_Settings settings = NORMETOAdmin.XmlDeserializeFromString<Kno2_Settings>(settingsXmlSnippet);
            if (settings == null)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to deserialize Kno2 integration settings");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Check if settings are ready
            if (!settings.ready())
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Kno2 integration settings are invalid");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Check if cancelled
            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region Retrieve past sent messages that haven't been confirmed to be delivered
            Kno2_Message_Reference.ListContainer undeliveredMessageReferenceListCont = new Kno2_Message_Reference.ListContainer();
            // A failed select ends the task silently, with nothing added to errorTracker.
            if (!undeliveredMessageReferenceListCont.selectUndelivered()) return;
            #endregion

            #region Check if cancelled
            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region Generate list of Messages
            List<Kno2_Message> msgList = null;
            // Groups references by message. A probe with the reference's table number and message
            // id is looked up in msgList with CompareId; if absent, the probe itself is inserted,
            // otherwise the existing entry is used, and the reference joins that entry's list.
            // References for messages 5, 5 and 7 give two messages: 5 with two references and 7
            // with one. message_tableNumber must have a value.
            foreach (Kno2_Message_Reference reference in undeliveredMessageReferenceListCont.list)
            {
                Kno2_Message search = new Kno2_Message();
                search.sourceTableNumber = reference.message_tableNumber.Value;
                search.id = reference.message_id;
                Kno2_Message msg = ValneVo.SearchList_GetFirstMatching(search, msgList, NORMETOObject.CompareId());
                if (msg == null)
                    ValneVo.InsertIntoSortedList(ref msgList, search, NORMETOObject.CompareId());
                else search = msg;
                ValneVo.InsertIntoSortedList(ref search.referenceList, reference, DirectMail_Base_Message_Reference.CompareDirectmailId());
            }
            // An empty selection gives no messages, so no sub-tasks start.
            if (!ValneVo.NotNullOrEmpty(msgList)) return;
            #endregion

            #region For each message, start a task to check delivery status via thread
            foreach (Kno2_Message msg in msgList)
            {
                #region Check if cancelled
                if (ThreadWrapper.cancelled(data2.threadWrap)) return;
                #endregion

                // Each sub-task gets the shared settings, its message, no delay and the same
                // control list; async is false and no completion handler is set.
                Kno2_Task.TaskData data3 = new Kno2_Task.TaskData(
                    checkSentMessageDeliveryStatus,
                    null,
                    Kno2_Task.Task.CheckSentMessageDeliveryStatus,
                    false,
                    settings,
                    msg,
                    0,
                    (List<object>)data2.ctrlList
                );
                // A new task object is created per message with willWaitOn false, and cancellation
                // is checked before each start.
                Kno2_Task normetoTask = new Kno2_Task(false);
                normetoTask.runTask(data3);
            }
            #endregion
        }

        /// <summary>
        /// Runs the per-message delivery check for each message in MsgList. Before its sub-task
        /// starts, each message's references are reloaded from the database, replacing whatever
        /// referenceList it carried. Messages without an id are skipped.
        /// </summary>
        public static void checkSentMessagesDeliveryStatus(NORMETOTaskData data)
        {
            #region Async Start (reverting to sync if problem starting Task)
            if (data == null || !(data is TaskData))
            {
                throw new Exception();
            }
            TaskData data2 = (TaskData)data;

            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region ctrlList
            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty((List<object>)data2.ctrlList))
            {
                foreach (object ctrl in (List<object>)data2.ctrlList)
                {
                    if (!(ctrl is LoadingProgressCtrl)) continue;
                    loadingProgressCtrl = (LoadingProgressCtrl)ctrl;
                    break;
                }
            }
            #endregion

            #region Progress Tracker
            ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, 1);
            #endregion

            #region Start
            StringBuilder errMsg = null;
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
            progTracker.addLog(errMsg.ToString());
            NORMETOLog.printToLog(errMsg.ToString());
            #endregion

            #region Determine if Kno2 Integration is Active
            data2.IntegrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Enabled), "enabled");
            if (!data2.IntegrationActive)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Kno2 integration is not enabled");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), NORMETOErrorTracker.Item.Level.Info);
                return;
            }
            #endregion

            #region Attempt to get settings from INI File
            string settingsXmlSnippet = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Settings), "settings");
            if (string.IsNullOrEmpty(settingsXmlSnippet))
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to retrieve Kno2 integration settings");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Deserialize settings
            Kno2_Settings settings = NORMETOAdmin.XmlDeserializeFromString<Kno2_Settings>(settingsXmlSnippet);
            if (settings == null)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to deserialize Kno2 integration settings");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Check if settings are ready
            if (!settings.ready())
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Kno2 integration settings are invalid");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Check if cancelled
            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region Check if MsgList is null
            // An empty list is recorded as an error, not treated as nothing to do.
            if (!ValneVo.NotNullOrEmpty(data2.MsgList))
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("no messages included to check delivery status for");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Check if cancelled
            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region For each message, start a task to check delivery status via thread
            // Progress counts one action per message, including those skipped for lacking an id,
            // which are never incremented.
            progTracker.TotalActions = data2.MsgList.Count;
            foreach (Kno2_Message msg in data2.MsgList)
            {
                #region Check if cancelled
                if (ThreadWrapper.cancelled(data2.threadWrap)) return;
                #endregion

                #region Check if Message id has a value
                if (msg.id.HasValue == false) continue;
                #endregion

                #region Retrieve Message References from database
                Kno2_Message_Reference.ListContainer refListCont = new Kno2_Message_Reference.ListContainer();
                // A failed reference select ends the whole loop, so later messages are not
                // checked.
                if (!refListCont.select(msg.sourceTableNumber, msg.id.Value, msg.directmail_id)) return;
                msg.referenceList = refListCont.list;
                #endregion

                #region Run Task
                Kno2_Task.TaskData data3 = new Kno2_Task.TaskData(
                    checkSentMessageDeliveryStatus,
                    null,
                    Kno2_Task.Task.CheckSentMessageDeliveryStatus,
                    false,
                    settings,
                    msg,
                    0,
                    (List<object>)data2.ctrlList
                );
                Kno2_Task normetoTask = new Kno2_Task(false);
                normetoTask.runTask(data3);
                // Incremented after runTask is called for this message.
                progTracker.incrementAction();
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Returns the stored release types, first adding, when RefreshFromApi is set, any the API
        /// lists that are not yet stored. Matching is by Kno2Id, and API entries already present
        /// locally are not updated. The result is sorted by name. Unlike most tasks here, it has no
        /// cancellation checks and reports to no progress control.
        /// </summary>
        public static void retrieveReleaseTypes(NORMETOTaskData data)
        {
            #region Async Start (reverting to sync if problem starting Task)
            if (data == null || !(data is TaskData))
            {
                throw new Exception();
            }
            TaskData data2 = (TaskData)data;
            #endregion

            #region Start
            StringBuilder errMsg = null;
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
            NORMETOLog.printToLog(errMsg.ToString());
            #endregion

            #region Determine if Kno2 Integration is Active
            data2.IntegrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Enabled), "enabled");
            if (!data2.IntegrationActive)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Kno2 integration is not enabled");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                return;
            }
            #endregion

            #region Attempt to get settings from INI File
            string settingsXmlSnippet = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Settings), "settings");
            if (string.IsNullOrEmpty(settingsXmlSnippet))
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to retrieve Kno2 integration settings");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Deserialize settings
            Kno2_Settings settings = NORMETOAdmin.XmlDeserializeFromString<Kno2_Settings>(settingsXmlSnippet);
            if (settings == null)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to deserialize Kno2 integration settings");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Check if settings are ready
            if (!settings.ready())
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Kno2 integration settings are invalid");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Load Release Types
            Kno2_ReleaseType.ListContainer localReleaseTypeListCont = new Kno2_ReleaseType.ListContainer();
            // Loaded before any API call, so when RefreshFromApi is false these rows are the whole
            // result.
            localReleaseTypeListCont.select();

            if (data2.RefreshFromApi)
            {
                #region Settings
                API_Settings settings2 = new API_Settings();
                settings.CopyTo(settings2);
                API_Api config = new API_Api(settings2);
                #endregion

                #region Retrieve from Kno2 API
                API_ReleasetypeRoot apiReleasetypeRoot = null;
                if (!Kno2_Handler.MainInstance.retrieveReleaseTypes(
                        apiConfig: config,
                        releaseTypeRoot: out apiReleasetypeRoot,
                        errorTracker: ref data2.errorTracker
                    ))
                {
                    errMsg = new StringBuilder();
                    errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to retrieve release types from Kno2");
                    NORMETOLog.printToLog(errMsg.ToString());
                    // An API failure returns before ReleaseTypeList is assigned, so the caller
                    // gets no list at all, not even the local rows.
                    NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), NORMETOErrorTracker.Item.Level.Error);
                    return;
                }
                #endregion

                #region Convert to Kno2_ReleaseType Type
                List<Kno2_ReleaseType> apiReleaseTypeList = Kno2_ReleaseType.convertFromKno2(apiReleasetypeRoot);
                #endregion

                #region Sort on KnoId
                // The local list is sorted by Kno2Id so search_getFirstMatching can look up API
                // entries by that key.
                localReleaseTypeListCont.sort(Kno2_ReleaseType.CompareKno2Id());
                #endregion

                #region Iterate through API result
                Kno2_ReleaseType localResult;
                foreach (Kno2_ReleaseType apiResult in apiReleaseTypeList)
                {
                    #region Look for Local Counterpart
                    localResult = localReleaseTypeListCont.search_getFirstMatching(apiResult, Kno2_ReleaseType.CompareKno2Id());
                    #endregion

                    #region If local counterpart not found, save to database and add to list
                    if (localResult != null) continue;

                    // The insert result is not checked; the entry is added to the list either way.
                    // InsertIntoSortedList keeps the Kno2Id order, so a repeated id later in the
                    // API list is found and skipped.
                    apiResult.sqlInsert<Kno2_ReleaseType>(true);
                    ValneVo.InsertIntoSortedList(ref localReleaseTypeListCont.list, apiResult, Kno2_ReleaseType.CompareKno2Id());
                    #endregion
                }
                #endregion
            }
            #endregion

            #region Sort on Name
            // Re-sorted by name for the caller once the id-based merge is done.
            localReleaseTypeListCont.sort(Kno2_ReleaseType.CompareName());
            #endregion

            #region Assign to data2.ReleaseTypeList
            data2.ReleaseTypeList = localReleaseTypeListCont.list;
            #endregion
        }

        /// <summary>
        /// Fetches the document source resources from the API and stores them as a list on the
        /// TaskData. An API failure returns without a log line of its own and leaves
        /// DocumentSourceResourceList as it was.
        /// </summary>
        public static void retrieveAddresses(NORMETOTaskData data)
        {
            #region Async Start (reverting to sync if problem starting Task)
            if (data == null || !(data is TaskData))
            {
                throw new Exception();
            }
            TaskData data2 = (TaskData)data;
            #endregion

            #region Start
            StringBuilder errMsg = null;
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
            NORMETOLog.printToLog(errMsg.ToString());
            #endregion

            #region Determine if Kno2 Integration is Active
            data2.IntegrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Enabled), "enabled");
            if (!data2.IntegrationActive)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Kno2 integration is not enabled");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                return;
            }
            #endregion

            #region Params
            API_Settings settings_2 = null;
            #endregion

            #region Attempt to get settings from INI File
            string settingsXmlSnippet = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Settings), "settings");
            if (string.IsNullOrEmpty(settingsXmlSnippet))
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to retrieve Kno2 integration settings");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Deserialize settings
            Kno2_Settings settings = NORMETOAdmin.XmlDeserializeFromString<Kno2_Settings>(settingsXmlSnippet);
            if (settings == null)
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to deserialize Kno2 integration settings");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region Check if settings are ready
            if (!settings.ready())
            {
                errMsg = new StringBuilder();
                errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Kno2 integration settings are invalid");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref data2.errorTracker, errMsg.ToString(), true);
                return;
            }
            #endregion

            #region generate API_Settings object
            settings_2 = new API_Settings();
            settings.CopyTo(settings_2);
            API_Api config = new API_Api(settings_2);
            #endregion

            #region Find address list
            API_DocumentSourceResource[] documentSourceResourceArray = null;
            if (!Kno2_Handler.MainInstance.retrieveAddresses(config, out documentSourceResourceArray, ref data2.errorTracker)) return;

            // ToList converts the array the handler returned.
            data2.DocumentSourceResourceList = NORMETOArray.ToList(documentSourceResourceArray);
            #endregion
        }

        /// <summary>
        /// Runs an import, then a recount of unread messages, then a UI refresh through
        /// Kno2_DataHandler_ValvaRel, all on the same TaskData and in that order, so the count and
        /// the UI reflect the messages just imported. The import does its own enabled and settings
        /// checks; if it returns early, the count and the refresh still run unless the thread was
        /// cancelled.
        /// </summary>
        public static void retrieveNewMessages_manual(NORMETOTaskData data)
        {
            #region Async Start (reverting to sync if problem starting Task)
            if (data == null || !(data is TaskData))
            {
                throw new Exception();
            }
            TaskData data2 = (TaskData)data;

            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region ctrlList
            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty((List<object>)data2.ctrlList))
            {
                foreach (object ctrl in (List<object>)data2.ctrlList)
                {
                    if (!(ctrl is LoadingProgressCtrl)) continue;
                    loadingProgressCtrl = (LoadingProgressCtrl)ctrl;
                    break;
                }
            }
            #endregion

            #region Progress Tracker
            ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, 1);
            #endregion

            #region Retrieve NewMessages
            // Called directly rather than as a separate task, so it runs on this thread and shares
            // this TaskData's errorTracker.
            retrieveNewMessages(data2);
            #endregion

            #region Check if cancelled
            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region Retrieve Unread Message Count
            retrieveUnreadMessageCount(data2);
            #endregion

            #region Check if cancelled
            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region Update Ui
            // The UI refresh receives the whole TaskData, including UnreadMessageKno2IdList from
            // the step above.
            Kno2_DataHandler_ValvaRel.MainDataHandler.refreshUi_fromTaskData(data2);
            #endregion
        }

        /// <summary>
        /// Refreshes the shared contact container and rebuilds the combined contact lists the
        /// caller passed in. The first run loads every contact; later runs fetch only rows changed
        /// since LastRefreshDateTime. When the current employee includes rolodex contacts, fax
        /// entries built from insurances, labs, vendors, manufacturers and patient defaults are
        /// added with temporary ids. All work happens under the container lock, with the rolodex
        /// and extended-list locks nested inside it.
        /// </summary>
        public static void retrieveContacts(NORMETOTaskData data)
        {
            #region Async Start (reverting to sync if problem starting Task)
            if (data == null || !(data is TaskData))
            {
                throw new Exception();
            }
            TaskData data2 = (TaskData)data;

            if (ThreadWrapper.cancelled(data2.threadWrap)) return;
            #endregion

            #region ctrlList
            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty((List<object>)data2.ctrlList))
            {
                foreach (object ctrl in (List<object>)data2.ctrlList)
                {
                    if (!(ctrl is LoadingProgressCtrl)) continue;
                    loadingProgressCtrl = (LoadingProgressCtrl)ctrl;
                    break;
                }
            }
            #endregion

            #region Progress Tracker
            ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, 1);
            #endregion

            #region Start
            StringBuilder errMsg = null;
            errMsg = new StringBuilder();
            errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
            progTracker.addLog(errMsg.ToString());
            NORMETOLog.printToLog(errMsg.ToString());
            #endregion

            #region Retrieve Contact List from DB
            lock (data2.ContactListCont_lockObj)
            {
                #region Retrieve LastRefreshDateTime
                // A null LastRefreshDateTime marks a container that has never been loaded.
                DateTime? lastRefreshDateTime = data2.ContactListCont.LastRefreshDateTime;
                #endregion

                if (!lastRefreshDateTime.HasValue)
                {
                    #region Clear Buffer
                    data2.ContactListCont.clear();
                    #endregion

                    #region Retrieve
                    // The refresh time is stamped before the select, so rows changed while the
                    // select runs carry a later time and are picked up by the next incremental
                    // refresh.
                    data2.ContactListCont.LastRefreshDateTime = NORMETOAdmin.Admin.getWStime();

                    data2.ContactListCont.select();
                    #endregion
                }
                else
                {
                    #region Capture now for later update of LastRefreshDateTime
                    // now is captured before the incremental select for the same reason, and
                    // becomes the new LastRefreshDateTime only through refreshFromUtdList.
                    DateTime now = NORMETOAdmin.Admin.getWStime();
                    #endregion

                    #region Retrieve
                    Kno2_Contact.ListContainer utdListCont = new Kno2_Contact.ListContainer();
                    // Selects the rows changed since the last refresh, which refreshFromUtdList
                    // then merges into the buffered list.
                    utdListCont.select(data2.ContactListCont.LastRefreshDateTime, true);

                    // The changed rows are wrapped in a NORMETOObjectRefresh for the merge.
                    NORMETOObjectRefresh<Kno2_Contact> refreshObj = new NORMETOObjectRefresh<Kno2_Contact>(utdListCont.list);
                    #endregion

                    #region Refresh Buffer
                    data2.ContactListCont.refreshFromUtdList(refreshObj, now);
                    #endregion
                }

                #region Rolodex
                // Admin and currentEmp are checked for null before kno2_includeRolodexContacts is
                // read. Without that setting, only stored contacts make up the extended list.
                if (NORMETOAdmin.Admin != null && NORMETOAdmin.Admin.currentEmp != null && NORMETOAdmin.Admin.currentEmp.kno2_includeRolodexContacts)
                {
                    lock (data2.ContactRolodexList_lockObj)
                    {
                        #region Clear Buffer
                        // The rolodex list is rebuilt from scratch on every run, unlike the stored
                        // contacts, which are refreshed incrementally.
                        data2.contactRolodexList.Clear();
                        #endregion

                        #region Build
                        // All five sources are fetched from Admin up front, before any entry is
                        // built.
                        Insurance[] insuranceArray = NORMETOAdmin.Admin.getInsurances();
                        string[] labList = NORMETOAdmin.Admin.getLabs();
                        string[] venList = NORMETOAdmin.Admin.getVens();
                        string[] manufacturerList = NORMETOAdmin.Admin.getNormetoManufacturers();
                        string[][] defaultsValue = NORMETOAdmin.Admin.readPatientDefaults();

                        // Rolodex contacts get temporary ids counting up from 9999999, one per
                        // accepted entry across all sources; they are not written to the database
                        // here. With two insurances and one lab accepted, the ids are 9999999,
                        // 10000000 and 10000001.
                        int tempId = 9999999;
                        #region Insurances
                        if (NORMETOArray.NotNullOrEmpty(insuranceArray))
                        {
                            for (int i = 0; i < insuranceArray.Length; i++)
                            {
                                #region Param
                                Insurance insurance = insuranceArray[i];
                                #endregion

                                // Insurances whose Fax is null, empty or whitespace are skipped;
                                // the contact's company name is the insurance's ToString.
                                if (string.IsNullOrEmpty(insurance.Fax) || string.IsNullOrWhiteSpace(insurance.Fax)) continue;

                                Kno2_Contact rolodexContact = new Kno2_Contact();
                                rolodexContact.company_name = insurance.ToString();
                                rolodexContact.fax_number = insurance.Fax;
                                rolodexContact.id = tempId++;
                                data2.contactRolodexList.Add(rolodexContact);
                            }
                        }
                        #endregion
                        #region Labs
                        if (NORMETOArray.NotNullOrEmpty(labList))
                        {
                            for (int i = 0; i < labList.Length; i++)
                            {
                                #region Params
                                string lab = labList[i];
                                // labName and labId are read from elements a and b of the lab
                                // entry string. Entries with a blank name or a negative id are
                                // skipped.
                                string labName = CNIcomponent.getStrFromXML(lab, "a");
                                int labId = CNIcomponent.getIntFromXML(lab, "b");
                                #endregion
                                
                                if (string.IsNullOrEmpty(labName) || string.IsNullOrWhiteSpace(labName) || labId < 0) continue;

                                // The lab is looked up by id. It is skipped when the lookup
                                // returns null or when fax, contact_fax and publish_fax are all
                                // null or empty.
                                Manufacturer rolodexManufacturer = NORMETOAdmin.Admin.getLab(labId);
                                if (rolodexManufacturer == null ||
                                    (string.IsNullOrEmpty(rolodexManufacturer.fax) &&
                                     string.IsNullOrWhiteSpace(rolodexManufacturer.fax) &&
                                     string.IsNullOrEmpty(rolodexManufacturer.contact_fax) &&
                                     string.IsNullOrWhiteSpace(rolodexManufacturer.contact_fax) &&
                                     string.IsNullOrEmpty(rolodexManufacturer.publish_fax) &&
                                     string.IsNullOrWhiteSpace(rolodexManufacturer.publish_fax)
                                    )
                                   )
                                    continue;

                                Kno2_Contact rolodexContact = new Kno2_Contact();
                                rolodexContact.company_name = labName;
                                #region retrieve fax (priority to 'Fax' then 'Contact Fax' then 'Publish Fax')
                                string faxNumber = null;
                                // The first non-blank of fax, contact_fax and publish_fax becomes
                                // the contact's fax number. For a lab with a blank fax but
                                // contact_fax set, contact_fax is used.
                                if (!string.IsNullOrEmpty(rolodexManufacturer.fax) && !string.IsNullOrWhiteSpace(rolodexManufacturer.fax)) faxNumber = rolodexManufacturer.fax;
                                else if (!string.IsNullOrEmpty(rolodexManufacturer.contact_fax) && !string.IsNullOrWhiteSpace(rolodexManufacturer.contact_fax)) faxNumber = rolodexManufacturer.contact_fax;
                                else if (!string.IsNullOrEmpty(rolodexManufacturer.publish_fax) && !string.IsNullOrWhiteSpace(rolodexManufacturer.publish_fax)) faxNumber = rolodexManufacturer.publish_fax;
                                rolodexContact.fax_number = faxNumber;
                                #endregion
                                rolodexContact.id = tempId++;
                                data2.contactRolodexList.Add(rolodexContact);
                            }
                        }
                        #endregion
                        #region Vendors
                        if (NORMETOArray.NotNullOrEmpty(venList))
                        {
                            for (int i = 0; i < venList.Length; i++)
                            {
                                #region Params
                                string ven = venList[i];
                                // Vendors follow the same rules as labs: name and id come from the
                                // entry, the lookup goes through getVen, and the fax priority is
                                // the same.
                                string venName = CNIcomponent.getStrFromXML(ven, "a");
                                int venId = CNIcomponent.getIntFromXML(ven, "b");
                                #endregion

                                if (string.IsNullOrEmpty(venName) || string.IsNullOrWhiteSpace(venName) || venId < 0) continue;

                                Manufacturer rolodexManufacturer = NORMETOAdmin.Admin.getVen(venId);
                                if (rolodexManufacturer == null ||
                                    (string.IsNullOrEmpty(rolodexManufacturer.fax) &&
                                     string.IsNullOrWhiteSpace(rolodexManufacturer.fax) &&
                                     string.IsNullOrEmpty(rolodexManufacturer.contact_fax) &&
                                     string.IsNullOrWhiteSpace(rolodexManufacturer.contact_fax) &&
                                     string.IsNullOrEmpty(rolodexManufacturer.publish_fax) &&
                                     string.IsNullOrWhiteSpace(rolodexManufacturer.publish_fax)
                                    )
                                   )
                                    continue;

                                Kno2_Contact rolodexContact = new Kno2_Contact();
                                rolodexContact.company_name = venName;
                                #region retrieve fax (priority to 'Fax' then 'Contact Fax' then 'Publish Fax')
                                string faxNumber = null;
                                if (!string.IsNullOrEmpty(rolodexManufacturer.fax) && !string.IsNullOrWhiteSpace(rolodexManufacturer.fax)) faxNumber = rolodexManufacturer.fax;
                                else if (!string.IsNullOrEmpty(rolodexManufacturer.contact_fax) && !string.IsNullOrWhiteSpace(rolodexManufacturer.contact_fax)) faxNumber = rolodexManufacturer.contact_fax;
                                else if (!string.IsNullOrEmpty(rolodexManufacturer.publish_fax) && !string.IsNullOrWhiteSpace(rolodexManufacturer.publish_fax)) faxNumber = rolodexManufacturer.publish_fax;
                                rolodexContact.fax_number = faxNumber;
                                #endregion
                                rolodexContact.id = tempId++;
                                data2.contactRolodexList.Add(rolodexContact);
                            }
                        }
                        #endregion
                        #region Manufacturers
                        if (NORMETOArray.NotNullOrEmpty(manufacturerList))
                        {
                            for (int i = 0; i < manufacturerList.Length; i++)
                            {
                                #region Params
                                string man = manufacturerList[i];
                                // Manufacturers follow the same rules again, with the lookup going
                                // through getMan.
                                string manName = CNIcomponent.getStrFromXML(man, "a");
                                int manId = CNIcomponent.getIntFromXML(man, "b");
                                #endregion

                                if (string.IsNullOrEmpty(manName) || string.IsNullOrWhiteSpace(manName) || manId < 0) continue;

                                Manufacturer rolodexManufacturer = NORMETOAdmin.Admin.getMan(manId);
                                if (rolodexManufacturer == null ||
                                    (string.IsNullOrEmpty(rolodexManufacturer.fax) &&
                                     string.IsNullOrWhiteSpace(rolodexManufacturer.fax) &&
                                     string.IsNullOrEmpty(rolodexManufacturer.contact_fax) &&
                                     string.IsNullOrWhiteSpace(rolodexManufacturer.contact_fax) &&
                                     string.IsNullOrEmpty(rolodexManufacturer.publish_fax) &&
                                     string.IsNullOrWhiteSpace(rolodexManufacturer.publish_fax)
                                    )
                                   )
                                    continue;

                                Kno2_Contact rolodexContact = new Kno2_Contact();
                                rolodexContact.company_name = manName;
                                #region retrieve fax (priority to 'Fax' then 'Contact Fax' then 'Publish Fax')
                                string faxNumber = null;
                                if (!string.IsNullOrEmpty(rolodexManufacturer.fax) && !string.IsNullOrWhiteSpace(rolodexManufacturer.fax)) faxNumber = rolodexManufacturer.fax;
                                else if (!string.IsNullOrEmpty(rolodexManufacturer.contact_fax) && !string.IsNullOrWhiteSpace(rolodexManufacturer.contact_fax)) faxNumber = rolodexManufacturer.contact_fax;
                                else if (!string.IsNullOrEmpty(rolodexManufacturer.publish_fax) && !string.IsNullOrWhiteSpace(rolodexManufacturer.publish_fax)) faxNumber = rolodexManufacturer.publish_fax;
                                rolodexContact.fax_number = faxNumber;
                                #endregion
                                rolodexContact.id = tempId++;
                                data2.contactRolodexList.Add(rolodexContact);
                            }
                        }
                        #endregion
                        #region Default Agencies
                        if (NORMETOArray.NotNullOrEmpty(defaultsValue))
                        {
                            #region Referral
                            // getItemAtIndex is checked before defaultsValue[6] is indexed. Each
                            // entry there needs a non-empty value in element a, used as the
                            // company name, and a fax from ProfessionalReferral.getField that is
                            // neither null nor empty.
                            if (NORMETOArray.getItemAtIndex(defaultsValue, 6) != null)
                            {
                                for (int i = 0; i < defaultsValue[6].Length; i++)
                                {
                                    #region Params
                                    string proRef = defaultsValue[6][i];
                                    string a = CNIcomponent.getStrFromXML(proRef, "a");
                                    #endregion

                                    if (string.IsNullOrEmpty(a)) continue;

                                    #region Params
                                    string fax = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Fax, proRef);
                                    #endregion

                                    if (string.IsNullOrEmpty(fax) && string.IsNullOrWhiteSpace(fax)) continue;

                                    Kno2_Contact rolodexContact = new Kno2_Contact();
                                    rolodexContact.company_name = a;
                                    rolodexContact.fax_number = fax;
                                    rolodexContact.id = tempId++;
                                    data2.contactRolodexList.Add(rolodexContact);
                                }
                            }
                            #endregion
                            #region Third Party
                            // Same handling for the entries at defaultsValue[18].
                            if (NORMETOArray.getItemAtIndex(defaultsValue, 18) != null)
                            {
                                for (int i = 0; i < defaultsValue[18].Length; i++)
                                {
                                    #region Params
                                    string proRef = defaultsValue[18][i];
                                    string a = CNIcomponent.getStrFromXML(proRef, "a");
                                    #endregion

                                    if (string.IsNullOrEmpty(a)) continue;

                                    #region Params
                                    string fax = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Fax, proRef);
                                    #endregion

                                    if (string.IsNullOrEmpty(fax) && string.IsNullOrWhiteSpace(fax)) continue;

                                    Kno2_Contact rolodexContact = new Kno2_Contact();
                                    rolodexContact.company_name = a;
                                    rolodexContact.fax_number = fax;
                                    rolodexContact.id = tempId++;
                                    data2.contactRolodexList.Add(rolodexContact);
                                }
                            }
                            #endregion
                        }
                        #endregion

                        // Rebuilt under the innermost lock: the extended list is the stored
                        // contacts merged with the rolodex entries, and the email-sorted and
                        // fax-sorted lists are fresh copies of it.
                        lock (data2.ContactExtendedList_lockObj)
                        {
                            #region update contactExtendedList
                            data2.contactExtendedList.Clear();
                            // Stored contacts and rolodex entries are merged into one list ordered
                            // by id.
                            ValneVo.InsertListIntoSortedList(ref data2.contactExtendedList, data2.ContactListCont.list, NORMETOObject.CompareId(), false);
                            ValneVo.InsertListIntoSortedList(ref data2.contactExtendedList, data2.contactRolodexList, NORMETOObject.CompareId(), false);

                            // These two lists are cleared and refilled rather than replaced, so
                            // the caller's references to them stay valid.
                            data2.contact_emailSorted_list.Clear();
                            ValneVo.AddRange(ref data2.contact_emailSorted_list, data2.contactExtendedList);
                            ValneVo.Sort(ref data2.contact_emailSorted_list, DirectMail_Base_Contact.CompareEmailAddress());

                            data2.contact_faxSorted_list.Clear();
                            ValneVo.AddRange(ref data2.contact_faxSorted_list, data2.contactExtendedList);
                            ValneVo.Sort(ref data2.contact_faxSorted_list, DirectMail_Base_Contact.CompareFaxNumber());
                            #endregion
                        }
                        #endregion
                    }
                }
                else
                {
                    // Without rolodex contacts, the extended list holds the stored contacts only,
                    // and the rolodex list and its lock are left untouched.
                    lock (data2.ContactExtendedList_lockObj)
                    {
                        #region Update contactExtendedList
                        data2.contactExtendedList.Clear();
                        ValneVo.InsertListIntoSortedList(ref data2.contactExtendedList, data2.ContactListCont.list, NORMETOObject.CompareId(), false);

                        data2.contact_emailSorted_list.Clear();
                        ValneVo.AddRange(ref data2.contact_emailSorted_list, data2.contactExtendedList);
                        ValneVo.Sort(ref data2.contact_emailSorted_list, DirectMail_Base_Contact.CompareEmailAddress());

                        data2.contact_faxSorted_list.Clear();
                        ValneVo.AddRange(ref data2.contact_faxSorted_list, data2.contactExtendedList);
                        ValneVo.Sort(ref data2.contact_faxSorted_list, DirectMail_Base_Contact.CompareFaxNumber());
                        #endregion
                    }
                }
                #endregion

            }
            #endregion

        }

        /// <summary>
        /// Completion hook for the task framework: it forwards the finished TaskData to its
        /// TaskComplete callback. Unlike the task methods, it returns quietly instead of throwing
        /// when data is null or not a TaskData.
        /// </summary>
        public static void taskCompleted(NORMETOTaskData data)
        {
            #region Attempt to Cast data to TaskData
            if (data == null || !(data is TaskData)) return;
            TaskData data2 = (TaskData)data;
            #endregion

            #region Run TaskComplete Method
            if (data2.TaskCompleteProp != null) data2.TaskCompleteProp(data2);
            #endregion
        }

        #region Sync
        /// <summary>
        /// Sync object that attempt_retrieveNewMessages serializes as XML into the INI Files table,
        /// with both its root and type element named so. The interval overrides are marked
        /// XmlIgnore because they are fixed by the type, not read from stored XML.
        /// </summary>
        [Serializable]
        [XmlRoot("so")]
        [XmlType("so")]
        public class Kno2_RetrieveNewMessages_SyncObj : SyncObject
        {
            #region Template
            /// <summary>
            /// Template is created lazily with double-checked locking: the flag is tested outside
            /// the lock and again inside it, so racing first accesses build one default-constructed
            /// instance.
            /// </summary>
            private static bool templateIsInit = false;
            private static readonly object templateLockObj = new object();
            private static Kno2_RetrieveNewMessages_SyncObj template = null;
            public static Kno2_RetrieveNewMessages_SyncObj Template
            {
                get
                {
                    if (!templateIsInit)
                    {
                        lock (templateLockObj)
                        {
                            if (!templateIsInit)
                            {
                                #region Initialize template
                                template = new Kno2_RetrieveNewMessages_SyncObj();
                                #endregion

                                templateIsInit = true;
                            }
                        }
                    }
                    return template;
                }
            }
            #endregion

            /// <summary>
            /// These overrides give the base SyncObject its schedule: a continuous sync with a
            /// status update interval of 1 minute and a status check interval of 5 minutes.
            /// </summary>
            [XmlIgnore]
            public override bool Continuous { get { return true; } }
            [XmlIgnore]
            public override SyncObject.IntervalType Continuous_StatusUpdate_IntervalType { get { return SyncObject.IntervalType.Minutes; } }
            [XmlIgnore]
            public override int Continuous_StatusUpdate_IntervalValue { get { return 1; } }
            [XmlIgnore]
            public override SyncObject.IntervalType Continuous_StatusCheck_IntervalType { get { return SyncObject.IntervalType.Minutes; } }
            [XmlIgnore]
            public override int Continuous_StatusCheck_IntervalValue { get { return 5; } }
        }
        #endregion
    }
}
