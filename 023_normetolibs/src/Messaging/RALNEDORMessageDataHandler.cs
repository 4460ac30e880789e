/*
 * Holds one process-wide messaging cache, created on first use: the mail and instant-message
 * thread lists, employees, computers and settings, each read and replaced under its own lock
 * object. run performs one message check. It rereads settings and contacts, copies the settings
 * into the task data, then does the work of the task type and writes its results into that task
 * data. Thread lists are rebuilt by retrieveThreadsWhereMember, which reads outside the lock and
 * swaps the contents under it. The list lock objects are public, so other code can hold the same
 * lock while reading.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs.Messaging
{
    /// <summary>
    /// The program-wide messaging data: the mail and instant-message threads this employee or
    /// machine belongs to, the employees and computers that can be messaged, and the messaging
    /// settings. Each list is read and replaced under its own lock object.
    /// </summary>
    public class RALNEDORMessageDataHandler
    {
        #region shared instance

        private static readonly object dataHandler_lockObj = new object();
        private static RALNEDORMessageDataHandler dataHandler;

        public static RALNEDORMessageDataHandler DataHandler
        {
            get
            {
                // The outer check skips locking once the instance exists. The inner check stops
                // two threads that arrive together from each building one.
                if (dataHandler == null)
                {
                    lock (dataHandler_lockObj)
                    {
                        if (dataHandler == null)
                            dataHandler = new RALNEDORMessageDataHandler();
                    }
                }
                return dataHandler;
            }
        }

        #endregion

        #region data

        /// <summary>
        /// Each list has its own lock, so refreshing one never waits on another; the settings lock
        /// stays private.
        /// </summary>
        public readonly object mailThreadList_lockObj = new object();
        public readonly object imThreadList_lockObj = new object();
        public readonly object empList_lockObj = new object();
        public readonly object compList_lockObj = new object();
        private readonly object settings_lockObj = new object();

        /// <summary>
        /// EmpList and CompList are replaced whole in refreshSettingsAndContacts. The thread
        /// containers keep their identity and are cleared and refilled in place.
        /// </summary>
        public RALNEDORMessageThread.ListContainer MailThreadList { get; private set; }
        public RALNEDORMessageThread.ListContainer ImThreadList { get; private set; }
        public List<Employee> EmpList { get; private set; }
        public List<Computer> CompList { get; private set; }

        private RALNEDORMessage.Settings settings;
        /// <summary>
        /// Read from the company and the current employee on first use and on every run.
        /// </summary>
        public RALNEDORMessage.Settings Settings
        {
            get
            {
                // Loads only when nothing is cached; run replaces the value on every call through
                // refreshSettingsAndContacts.
                lock (settings_lockObj)
                {
                    if (settings == null)
                        settings = RALNEDORMessage.Settings.get(NORMETOAdmin.Admin.getComp());
                    return settings;
                }
            }
        }

        /// <summary>
        /// Runs the RetrieveThreadsWhereMember reloads one at a time.
        /// </summary>
        public NORMETOTask ReloadData_imThreadMemberOfList_task { get; } = new NORMETOTask();

        /// <summary>
        /// Private, so DataHandler is the only way to get an instance; the lists start empty until
        /// the first run.
        /// </summary>
        private RALNEDORMessageDataHandler()
        {
            MailThreadList = new RALNEDORMessageThread.ListContainer(RALNEDORMessageThread.ThreadType.Mail);
            ImThreadList = new RALNEDORMessageThread.ListContainer(RALNEDORMessageThread.ThreadType.InstantMessage);
            EmpList = new List<Employee>();
            CompList = new List<Computer>();
        }

        #endregion

        #region run

        /// <summary>
        /// Does the work of one message check, by task type, for the thread types in the task
        /// (mail when none are given). The settings, employees and computers are read again first.
        /// Success is set when the work finished.
        /// </summary>
        public void run(RALNEDORMessageCheck_TaskData task_data)
        {
            if (task_data == null)
                throw new ArgumentNullException("task_data");

            // The refresh runs first, so the settings copied into the task are the ones just read.
            refreshSettingsAndContacts();
            task_data.settings = Settings;
            // A cancel here leaves Success false.
            if (ThreadWrapper.cancelled(task_data.threadWrap))
                return;

            // A null or empty type list means mail only.
            List<RALNEDORMessageThread.ThreadType> typeList = ValneVo.NotNullOrEmpty(task_data.typeList)
                ? task_data.typeList
                : new List<RALNEDORMessageThread.ThreadType>(new RALNEDORMessageThread.ThreadType[] { RALNEDORMessageThread.ThreadType.Mail });

            // myEmpids stays null when no employee is signed in (empid 0 or less), so only this
            // machine's name is matched. myCompNames always holds the host name.
            int myEmpid = NORMETOAdmin.Admin.getCurrentEmpid();
            List<int> myEmpids = null;
            if (myEmpid > 0)
                ValneVo.Add(ref myEmpids, myEmpid);
            List<string> myCompNames = null;
            ValneVo.Add(ref myCompNames, NORMETOAdmin.getHostName(true));

            switch (task_data.task)
            {
                case RALNEDORMessageCheck_TaskData.TaskType.Retrieve:
                    // With types {Mail, InstantMessage}, mail is retrieved through the check task
                    // and the instant-message thread list is rebuilt.
                    if (typeList.Contains(RALNEDORMessageThread.ThreadType.Mail))
                        RALNEDORMessageCheck_Task.retrieve(task_data);
                    if (typeList.Contains(RALNEDORMessageThread.ThreadType.InstantMessage))
                        retrieveThreadsWhereMember(RALNEDORMessageThread.ThreadType.InstantMessage, myEmpids, myCompNames, task_data.threadWrap);
                    break;

                case RALNEDORMessageCheck_TaskData.TaskType.RetrieveThreadsWhereMember:
                    foreach (RALNEDORMessageThread.ThreadType threadType in typeList)
                        retrieveThreadsWhereMember(threadType, myEmpids, myCompNames, task_data.threadWrap);
                    break;

                case RALNEDORMessageCheck_TaskData.TaskType.GetUnread:
                    foreach (RALNEDORMessageThread.ThreadType threadType in typeList)
                    {
                        RALNEDORMessageList unreadList = new RALNEDORMessageList(threadType);
                        // A failed read returns without Success. With Mail read and then
                        // InstantMessage failing, mailMsgList is already set but Success stays
                        // false.
                        if (!unreadList.select(RALNEDORMessageList.MessageSearchMode.Inbox_Unread, null, null, null, null, myEmpids, myCompNames, null, null, null, null, null, false, task_data.threadWrap, null, false))
                            return;
                        if (threadType.Equals(RALNEDORMessageThread.ThreadType.Mail))
                            task_data.mailMsgList = unreadList;
                        else
                            task_data.imMsgList = unreadList;
                    }
                    break;

                case RALNEDORMessageCheck_TaskData.TaskType.GetEarlier:
                    {
                        // The page of instant messages written before the earliest one the thread
                        // already holds.
                        if (!task_data.threadId.HasValue)
                            return;
                        // beforeId is the lowest id already held; ids 120, 95 and 130 give 95, so
                        // only ids below 95 are read. With no held messages it stays null and no
                        // id bound applies.
                        long? beforeId = null;
                        if (task_data.imMsgList != null && task_data.imMsgList.list != null)
                        {
                            foreach (RALNEDORMessage msg in task_data.imMsgList.list)
                            {
                                if (msg.id.HasValue && (!beforeId.HasValue || msg.id.Value < beforeId.Value))
                                    beforeId = msg.id.Value;
                            }
                        }
                        RALNEDORMessageList earlierList = new RALNEDORMessageList(RALNEDORMessageThread.ThreadType.InstantMessage);
                        // Reads at most 50 messages, limited by select.
                        if (!earlierList.select(RALNEDORMessageList.MessageSearchMode.SelThreadId, task_data.threadTableNumber, task_data.threadId, null, null, null, null, null, null, null, null, null, false, task_data.threadWrap, 50, false, beforeId))
                            return;
                        // The earlier page replaces the list rather than being merged into it.
                        task_data.imMsgList = earlierList;
                    }
                    break;

                case RALNEDORMessageCheck_TaskData.TaskType.Clear:
                    // Both cached lists are emptied under their own locks.
                    lock (mailThreadList_lockObj)
                        MailThreadList.clear();
                    lock (imThreadList_lockObj)
                        ImThreadList.clear();
                    task_data.mailMsgList = null;
                    task_data.imMsgList = null;
                    break;

                case RALNEDORMessageCheck_TaskData.TaskType.Attempt_PortMessagesFromOldVersion:
                    // The port tasks return straight away, so Success is left to those methods.
                    RALNEDORMessageCheck_Task.attempt_portMessagesFromOldVersion(task_data);
                    return;

                case RALNEDORMessageCheck_TaskData.TaskType.PortMessagesFromOldVersion:
                    RALNEDORMessageCheck_Task.portMessagesFromOldVersion(task_data);
                    return;

                // A single read does nothing beyond the refresh and then reports success.
                case RALNEDORMessageCheck_TaskData.TaskType.SingleRead:
                default:
                    break;
            }

            // Success is set only when the work was not cancelled.
            if (!ThreadWrapper.cancelled(task_data.threadWrap))
                task_data.Success = true;
        }

        /// <summary>
        /// Replaces the cached threads of one type with the complete threads that have these
        /// employees or machines as members.
        /// </summary>
        private void retrieveThreadsWhereMember(RALNEDORMessageThread.ThreadType threadType, List<int> empids, List<string> compNames, ThreadWrapper threadWrap)
        {
            // Reading into a new container keeps the cached list unlocked during the query.
            RALNEDORMessageThread.ListContainer fetched = new RALNEDORMessageThread.ListContainer(threadType);
            fetched.select(empids, compNames, null, null, false, threadWrap);
            // A cancelled read leaves the cache as it was.
            if (ThreadWrapper.cancelled(threadWrap))
                return;

            // Any type other than Mail goes to the instant-message list and its lock.
            object lockObj = threadType.Equals(RALNEDORMessageThread.ThreadType.Mail) ? mailThreadList_lockObj : imThreadList_lockObj;
            RALNEDORMessageThread.ListContainer cached = threadType.Equals(RALNEDORMessageThread.ThreadType.Mail) ? MailThreadList : ImThreadList;
            lock (lockObj)
            {
                // After clearing, the fetched threads are inserted in id order; when none came
                // back, the cache stays empty.
                cached.clear();
                if (fetched.list != null)
                    cached.InsertSorted(fetched.list, NORMETOObject.CompareId(), false);
            }
        }

        private void refreshSettingsAndContacts()
        {
            // Unlike the Settings getter, this rereads the settings on every call.
            lock (settings_lockObj)
                settings = RALNEDORMessage.Settings.get(NORMETOAdmin.Admin.getComp());

            List<Employee> emps = NORMETOArray.ToList<Employee>(NORMETOAdmin.Admin.getAllEmps(true), true);
            // When a read gives null, the previous list is kept rather than emptied.
            if (emps != null)
            {
                lock (empList_lockObj)
                    EmpList = emps;
            }
            List<Computer> comps = NORMETOAdmin.Admin.getComps();
            if (comps != null)
            {
                lock (compList_lockObj)
                    CompList = comps;
            }
        }

        #endregion
    }
}
