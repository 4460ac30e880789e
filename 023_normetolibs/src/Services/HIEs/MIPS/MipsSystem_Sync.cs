/*
 * Runs a migration, marked PerformOnce and coordinated across hosts, that creates or reactivates a
 * MIPS HL7Service when an active AOA_MORE service exists. attempt_portFromAoaHieService first runs
 * check_portFromAoaHieService, which reads a serialized sync object from INI data. The check
 * claims that object for this host by bumping its ownership token and writing it back, then
 * rereads it to confirm the claim before setting ShouldPerform. When the claim holds, the port
 * runs on a shared static task instance, with a process-exit handler registered that stops the
 * task and waits for it. When the port finishes, portFromAoaHieService_completed writes success or
 * failure and releases ownership in the same INI entry, and MipsSystem_TaskData carries the sync
 * object and the check result between these steps.
 */
using VelteRix;
using normeto.opti.allscript;
using normeto.opti.topconrdx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using normeto.libs.QuickBooks;
using normeto.opti.uts;
using normeto.opti.umls.restful;
using normeto.opti.utilities;
using normeto.libs.Update;

using NORMETO_Interface;
using System.Collections.Concurrent;

namespace normeto.libs.Services.HIEs.MIPS
{
    #region MipsSystem_PortFromAoaHieService_SyncObject

    [System.Serializable()]
    [System.Xml.Serialization.XmlType("so")]
    [System.Xml.Serialization.XmlRoot("so")]
    public class MipsSystem_PortFromAoaHieService_SyncObject : normeto.libs.Sync.SyncObject
    {
        private static bool templateIsInit = false;
        private static readonly object templateLockObj = new object();
        private static MipsSystem_PortFromAoaHieService_SyncObject template = null;
        /// <summary>
        /// Double-checked lazy creation: the flag is tested outside and again inside the lock, so
        /// only one instance is made and later reads skip locking.
        /// </summary>
        public static MipsSystem_PortFromAoaHieService_SyncObject Template
        {
            get
            {
                if (!templateIsInit)
                {
                    lock (templateLockObj)
                    {
                        if (!templateIsInit)
                        {
                            template = new MipsSystem_PortFromAoaHieService_SyncObject();
                            templateIsInit = true;
                        }
                    }
                }

                return template;
            }
        }

        /// <summary>
        /// These fixed settings are get-only overrides marked XmlIgnore, so the stored XML holds
        /// only state fields and the values always come from the code; PerformedCurrentVersion 1 is
        /// what a successful run copies into performedVersion.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override bool PerformOnce { get { return true; } }

        [System.Xml.Serialization.XmlIgnore]
        public override int? PerformedCurrentVersion { get { return 1; } }

        [System.Xml.Serialization.XmlIgnore]
        public override IntervalType RetryIntervalTypeProp { get { return IntervalType.Hours; } }
        [System.Xml.Serialization.XmlIgnore]
        public override int RetryIntervalValue { get { return 1; } }

        [System.Xml.Serialization.XmlIgnore]
        public override bool Continuous { get { return false; } }

        [System.Xml.Serialization.XmlIgnore]
        public override bool Retry_StatusUpdate { get { return true; } }
        [System.Xml.Serialization.XmlIgnore]
        public override IntervalType Retry_StatusUpdate_IntervalType { get { return IntervalType.Minutes; } }//1 Minute
        [System.Xml.Serialization.XmlIgnore]
        public override int Retry_StatusUpdate_IntervalValue { get { return 1; } }//1 Minute

        [System.Xml.Serialization.XmlIgnore]
        public override IntervalType Retry_StatusCheck_IntervalType { get { return IntervalType.Minutes; } }//5 Minutes
        [System.Xml.Serialization.XmlIgnore]
        public override int Retry_StatusCheck_IntervalValue { get { return 5; } }//5 Minutes

        /// <summary>
        /// XmlSerializer requires a public parameterless constructor to build instances while
        /// deserializing.
        /// </summary>
        public MipsSystem_PortFromAoaHieService_SyncObject() : base() { }
    }

    #endregion

    #region MipsSystem_Task

    public class MipsSystem_Task : NORMETOTask
    {
        private static bool task_isInit = false;
        private static readonly object task_lockObj = new object();
        private static MipsSystem_Task task;
        /// <summary>
        /// Same double-checked lazy pattern as Template, giving one shared MipsSystem_Task.
        /// </summary>
        public static MipsSystem_Task TaskProp
        {
            get
            {
                if (!task_isInit)
                {
                    lock (task_lockObj)
                    {
                        if (!task_isInit)
                        {
                            task = new MipsSystem_Task();

                            task_isInit = true;
                        }
                    }
                }

                return task;
            }
        }

        /// <summary>
        /// A separate static instance for the port run itself, kept so the process-exit handler can
        /// stop it and wait on it; it is created on the first confirmed run and reused after that.
        /// </summary>
        private static MipsSystem_Task portFromAoaHieService_task;

        public MipsSystem_Task() : base() { }

        #region attempt_portFromAoaHieService
        /// <summary>
        /// Entry point that throws a plain Exception unless data is a MipsSystem_TaskData; the
        /// caller's data supplies only the thread wrapper for the cancellation check.
        /// </summary>
        public static void attempt_portFromAoaHieService(NORMETOTaskData data)
        {
            if (data == null || !(data is MipsSystem_TaskData)) { throw new Exception(); }
            MipsSystem_TaskData data2 = (MipsSystem_TaskData)data;

            if (ThreadWrapper.cancelled(data2.threadWrap)) { return; }
            StringBuilder logStr = null;

            logStr = new StringBuilder();
            logStr.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("started");
            NORMETOLog.printToLog(logStr.ToString());


            MipsSystem_Task task = new MipsSystem_Task();
            // The check runs on a fresh task instance with its own data (async false,
            // notBackground false), and its results are read from checkData right after runTask
            // returns.
            MipsSystem_TaskData checkData = new MipsSystem_TaskData(
                new NORMETOTaskData.TaskAction(check_portFromAoaHieService),
                null,
                MipsSystem_TaskData.TaskType.Check_PortFromAoaHieService,
                false,
                false
            );
            task.runTask(checkData);

            // SyncObj is null when the check was cancelled before loading anything, or when the
            // reread after writing the claim yielded nothing; both cases return without logging. A
            // loaded object that was not claimed produces the log line below instead.
            if (checkData.SyncObj == null) { return; }
            if (!checkData.ShouldPerform)
            {
                logStr = new StringBuilder();
                logStr.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("should not perform porting of AOA HL7Service to MIPS HL7Service");
                NORMETOLog.printToLog(logStr.ToString());
            }
            else
            {
                MipsSystem_PortFromAoaHieService_SyncObject so = checkData.SyncObj;
                logStr = new StringBuilder();
                logStr.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("starting porting of AOA HL7Service to MIPS HL7Service");
                NORMETOLog.printToLog(logStr.ToString());

                if (portFromAoaHieService_task == null) { portFromAoaHieService_task = new MipsSystem_Task(); }
                // The run data is async and notBackground, names portFromAoaHieService_completed
                // as the completion callback, and carries the claimed sync object so the callback
                // can write its final state.
                MipsSystem_TaskData runData = new MipsSystem_TaskData(
                    new NORMETOTaskData.TaskAction(portFromAoaHieService),
                    new NORMETOTaskData.TaskCompleted(portFromAoaHieService_completed),
                    MipsSystem_TaskData.TaskType.PortFromAoaHieService,
                    true,
                    true
                );
                runData.SyncObj = so;

                // The exit handler is registered before the run starts, so a shutdown during the
                // run stops the task and waits for it.
                Set_CurrentDomain_ProcessExit_EventHandler();
                portFromAoaHieService_task.runTask(runData, null, false, null, false, true);
            }
         }

        #region check_portFromAoaHieService
        /// <summary>
        /// Sets data2.SyncObj and data2.ShouldPerform; ShouldPerform stays false on every early
        /// return.
        /// </summary>
        public static void check_portFromAoaHieService(NORMETOTaskData data)
        {
            if (data == null || !(data is MipsSystem_TaskData)) { throw new Exception(); }
            MipsSystem_TaskData data2 = (MipsSystem_TaskData)data;

            if (ThreadWrapper.cancelled(data2.threadWrap)) { return; }
            StringBuilder logStr = null;

            logStr = new StringBuilder();
            logStr.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("started");
            NORMETOLog.printToLog(logStr.ToString());

            string hostName = NORMETOAdmin.getHostName();
            long ownershipToken = 0;

            string iniVal = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MipsHl7Service_PortFromAoaHl7Service);
            // When deserialization yields null, a fresh object is created and claimed without
            // consulting shouldRunUpdate.
            data2.SyncObj = NORMETOAdmin.XmlDeserializeFromString<MipsSystem_PortFromAoaHieService_SyncObject>(iniVal);

            bool shouldUpdate = false;
            if (data2.SyncObj == null)
            {
                data2.SyncObj = new MipsSystem_PortFromAoaHieService_SyncObject();
                shouldUpdate = true;
            }
            else
            {
                // Otherwise the stored object decides, from the current time given by getWStime,
                // whether a run is due.
                shouldUpdate = data2.SyncObj.shouldRunUpdate(NORMETOAdmin.Admin.getWStime());
            }

            if (!shouldUpdate) { return; }

            if (shouldUpdate)
            {
                // Claim step: record this host and app instance, mark ownership taken and the work
                // incomplete, stamp lastStatusUpdate, and bump ownershipToken (for example, from 3
                // to 4). The local copy of the new token is what the confirmation compares
                // against.
                data2.SyncObj.hostName = hostName;
                data2.SyncObj.ownershipTaken = true;
                data2.SyncObj.lastUpdate = null;
                data2.SyncObj.lastStatusUpdate = NORMETOAdmin.Admin.getWStime();
                data2.SyncObj.ownershipToken++;
                data2.SyncObj.complete = false;
                data2.SyncObj.appInstanceGuid2 = normeto.libs.Sync.SyncObject.AppInstanceGuid;
                ownershipToken = data2.SyncObj.ownershipToken;

                // Write, then read back: the reread object is passed to shouldRunUpdate2 along
                // with this host, the expected token and the instance guid, so a change written by
                // someone else in between is judged from the stored state.
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.MipsHl7Service_PortFromAoaHl7Service, NORMETOAdmin.XmlSerializeToString(data2.SyncObj));

                iniVal = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MipsHl7Service_PortFromAoaHl7Service);
                data2.SyncObj = NORMETOAdmin.XmlDeserializeFromString<MipsSystem_PortFromAoaHieService_SyncObject>(iniVal);

                if (data2.SyncObj != null)
                {
                    shouldUpdate = data2.SyncObj.shouldRunUpdate2(hostName, true, ownershipToken, normeto.libs.Sync.SyncObject.AppInstanceGuid);
                }
                // ShouldPerform is true only when the reread object exists and shouldRunUpdate2
                // agreed.
                data2.ShouldPerform = shouldUpdate && data2.SyncObj != null;
            }
        }
        #endregion

        #region portFromAoaHieService
        /// <summary>
        /// Performs the migration. data.Success is set to true on every normal finish, including
        /// the early stops when no active AOA_MORE service exists or an active MIPS service already
        /// exists, so those count as completed; an exception skips every Success assignment.
        /// </summary>
        public static void portFromAoaHieService(NORMETOTaskData data)
        {
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "start");

            ManualResetEvent fullySave_mre = null;

            try
            {
                #region prep work
                //register a WaitHandle with the thread pools so they wait
                //for this background thread to finish
                fullySave_mre = new ManualResetEvent(false);
                // The same unsignalled event goes to both application pools and both database
                // pools, and the finally block signals it on every exit path, including early
                // returns and exceptions.
                NORMETOThreadPool.MainThreadPool_isBackground.addWaitHandle(fullySave_mre);
                NORMETOThreadPool.MainThreadPool_notBackground.addWaitHandle(fullySave_mre);

                SqlHandler.MainDatabaseHandler().ThreadPool_forMainThread_prop.addWaitHandle(fullySave_mre);
                SqlHandler.MainDatabaseHandler().ThreadPool_prop.addWaitHandle(fullySave_mre);
                #endregion


                #region per-run initialization
                // The type check runs after the event is registered, so a bad argument still
                // reaches the finally block that signals the event.
                if (data == null || !(data is MipsSystem_TaskData)) { throw new Exception(); }
                MipsSystem_TaskData data2 = (MipsSystem_TaskData)data;

                StringBuilder logStr = null;

                if (ThreadWrapper.cancelled(data2.threadWrap))
                {
                    logStr = new StringBuilder();
                    logStr.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("cancelled, ending");
                    NORMETOLog.printToLog(logStr.ToString());
                    return;
                }

                logStr = new StringBuilder();
                logStr.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("started");
                NORMETOLog.printToLog(logStr.ToString());


                // One filter object serves both lookups: first AOA_MORE with Active true, and
                // later only hieType is switched to MIPS.
                HL7Service filters = new HL7Service();
                filters.hieType = HIESystem.HIE.AOA_MORE;
                filters.Active = true;

                List<HL7Service> list = null;
                // The run continues only when the select succeeds and its first row is active; a
                // failed select short-circuits before list[0] is read.
                if (!(
                        NORMETOAdmin.Admin.hl7ServiceSelect(
                            RensaFen.DatabaseLocation.Local,
                            true,
                            true,
                            1,
                            filters,
                            out list
                        )
                        && list[0].Active
                    ))
                {
                    logStr = new StringBuilder();
                    logStr.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("no active AOA MORE Integration HL7 Service found, stopping");
                    NORMETOLog.printToLog(logStr.ToString());
                    data.Success = true;
                    return;
                }

                NORMETOErrorTracker errorTracker = new NORMETOErrorTracker();
                #endregion

                #region go grab MIPS HL7Service if it exists
                filters.hieType = HIESystem.HIE.MIPS;
                list = null;
                // The outcome of this select is judged only by list: any row is reused, and no
                // rows means a new service is created.
                NORMETOAdmin.Admin.hl7ServiceSelect(
                    RensaFen.DatabaseLocation.Local,
                    true,
                    true,
                    1,
                    filters,
                    out list
                );

                HL7Service mips = null;

                HL7Service upgradeFrom_Hl7Service = null;
                bool createFromHl7Service = false;
                if (ValneVo.NotNullOrEmpty(list))
                {
                    upgradeFrom_Hl7Service = list[0];
                    // An active MIPS row means the migration is already done and counts as
                    // success. An inactive row is copied into a new HL7Service, and whether the
                    // save below updates or inserts depends on whether that copy carries an id.
                    if (upgradeFrom_Hl7Service.Active)
                    {
                        logStr = new StringBuilder();
                        logStr.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("active MIPS HL7 Service found, stopping");
                        NORMETOLog.printToLog(logStr.ToString());
                        data.Success = true;
                        return;
                    }
                    else
                    {
                        mips = new HL7Service(upgradeFrom_Hl7Service, false);
                    }
                }
                else
                {
                    createFromHl7Service = true;
                }

                // With no row found, mips starts as a blank service.
                if (mips == null) { mips = new HL7Service(); }
                #endregion

                DateTime now = NORMETOClock.getNow();
                string hostName = NORMETOAdmin.getHostName();
                int? loggedInEmpid = NORMETOAdmin.Admin.getCurrentEmpid();
                // An employee id below 1 is stored as null; for example, 0 becomes null while 12
                // is kept.
                if (loggedInEmpid.HasValue) { if (loggedInEmpid.Value < 1) { loggedInEmpid = null; } }

                mips.name = MipsSystem.SystemProp.ServiceName;
                mips.hieType = HIESystem.HIE.MIPS;
                mips.modeType = HL7BaseEntity.HIETransmissionMode.Local;

                // Creation fields are set only for a brand-new service, so a reused row keeps
                // whatever its copy carries.
                if (createFromHl7Service)
                {
                    mips.createdDate = now;
                    mips.creatingComputerName = hostName;
                    mips.creatingRalnedorEmpid = loggedInEmpid;
                }

                mips.Active = true;
                mips.complete = true;
                mips.lastModifiedDate = now;
                mips.lastModifiedComputerName = hostName;
                mips.lastModifiedRalnedorEmpid = loggedInEmpid;

                // The id decides between update and insert, both against the local database; the
                // HL7 service settings are saved afterwards.
                if (mips.id.HasValue) { NORMETOAdmin.Admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, mips, false); }
                else { NORMETOAdmin.Admin.hl7EntityInsert(RensaFen.DatabaseLocation.Local, mips, false); }

                NORMETOAdmin.Admin.saveHl7ServiceSettings();

                logStr = new StringBuilder();
                logStr.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("completed");
                NORMETOLog.printToLog(logStr.ToString());

                data.Success = true;
            }
            finally
            {
                NORMETOWaitHandle.Set(fullySave_mre);
            }
        }
        #endregion

        #region portFromAoaHieService_completed
        /// <summary>
        /// Completion callback that records the outcome in the sync object and rewrites the INI
        /// entry. Failure clears lastUpdate and complete. Success stamps lastUpdate from getWStime,
        /// clears lastStatusUpdate, sets complete and copies PerformedCurrentVersion (1) into
        /// performedVersion.
        /// </summary>
        public static void portFromAoaHieService_completed(NORMETOTaskData data)
        {
            if (data == null || !(data is MipsSystem_TaskData)) { throw new Exception(); }
            MipsSystem_TaskData data2 = (MipsSystem_TaskData)data;

            StringBuilder logStr = null;
            logStr = new StringBuilder();
            logStr.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("started");
            NORMETOLog.printToLog(logStr.ToString());

            if (!data2.Success)
            {
                logStr = new StringBuilder();
                logStr.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("porting of AOA HL7Service to MIPS HL7Service failed to complete");
                NORMETOLog.printToLog(logStr.ToString());
                data2.SyncObj.lastUpdate = null;
                data2.SyncObj.complete = false;
            }
            else
            {
                logStr = new StringBuilder();
                logStr.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("porting of AOA HL7Service to MIPS HL7Service completed successfully");
                NORMETOLog.printToLog(logStr.ToString());
                data2.SyncObj.lastStatusUpdate = null;
                data2.SyncObj.lastUpdate = NORMETOAdmin.Admin.getWStime();
                data2.SyncObj.complete = true;
                data2.SyncObj.performedVersion = data2.SyncObj.PerformedCurrentVersion;
            }

            // Ownership is released on both outcomes by clearing hostName and ownershipTaken
            // before the write; ownershipToken keeps its incremented value.
            data2.SyncObj.hostName = null;
            data2.SyncObj.ownershipTaken = false;
            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.MipsHl7Service_PortFromAoaHl7Service, NORMETOAdmin.XmlSerializeToString(data2.SyncObj));
        }
        #endregion
        #endregion

        #region Application Shut-down Events
        #region Application Shut-down Event Helper Methods
        /// <summary>
        /// Guards the exit handler so that only its first invocation does any work.
        /// </summary>
        private static bool CurrentDomain_ProcessExit_started = false;

        /// <summary>
        /// Called just before each port run starts.
        /// </summary>
        public static void Set_CurrentDomain_ProcessExit_EventHandler()
        {
            RensaFen.applicationExiting_action_appTasks.Add(CurrentDomain_ProcessExit);
        }
        #endregion

        #region Application Shut-down Events
        /// <summary>
        /// Stops the port task, logging but not rethrowing a failure to stop, then blocks until the
        /// task completes. If no port task was ever created, only the start and end lines are
        /// logged, and the outer catch keeps any exception from leaving the handler.
        /// </summary>
        public static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            if (CurrentDomain_ProcessExit_started) { return; }
            CurrentDomain_ProcessExit_started = true;

            try
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "start");

                if (portFromAoaHieService_task != null)
                {
                    try
                    {
                        portFromAoaHieService_task.stop(null);
                    }
                    catch (Exception ex)
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "Exception: " + NORMETO_System_Exception.printMessage(ex));
                    }

                    portFromAoaHieService_task.waitUntilComplete();
                }

                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "end");
            }
            catch (Exception ex)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "Exception: " + NORMETO_System_Exception.printMessage(ex));
            }
        }
        #endregion
        #endregion
    }
    #endregion

    #region MipsSystem_TaskData

    /// <summary>
    /// Carries state between the check, the port and its completion callback: SyncObj holds the
    /// loaded or claimed sync object, ShouldPerform holds the check's verdict, and task labels
    /// which step the data belongs to.
    /// </summary>
    public class MipsSystem_TaskData : NORMETOTaskData
    {
        public TaskType task;
        public enum TaskType
        {
            Attempt_PortFromAoaHieService,
            Check_PortFromAoaHieService,
            PortFromAoaHieService
        }

        private MipsSystem_PortFromAoaHieService_SyncObject syncObj;
        public MipsSystem_PortFromAoaHieService_SyncObject SyncObj
        {
            get { return this.syncObj; }
            set { this.syncObj = value; }
        }

        private bool shouldPerform;
        public bool ShouldPerform
        {
            get { return this.shouldPerform; }
            set { this.shouldPerform = value; }
        }

        /// <summary>
        /// async and notBackground go to the base constructor; for example, the port run passes
        /// true for both, while the check passes false for both.
        /// </summary>
        public MipsSystem_TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, bool async, bool notBackground) : base(taskAction, taskCompleted, async, notBackground) { this.task = task; }
    }
    #endregion
}
