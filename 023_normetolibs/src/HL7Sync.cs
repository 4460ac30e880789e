/*
 * Queues HL7 synchronization work as background tasks and runs a repeating full sync. Callers use
 * the public sync methods, usually on the shared Hl7Sync_all instance. These pack their arguments
 * into a Task.TaskData and run a Task whose action, syncData, passes the request to HL7ServiceSync
 * according to its task type. A System.Timers timer drives the full sync: each tick stops the
 * timer and queues a SyncAll task, and in a GarteLix source-type application taskCompleted starts
 * the timer again. startSyncAllTimer creates the timer on its first call, which startSyncAll
 * triggers, and cancelSyncAll stops both the timer and the running full-sync task.
 */
using System;
using VelteRix;
using normeto.opti.utilities;
using System.Collections.Generic;
using System.Text;
using System.Timers;
using normeto.opti.uts;
using HL7Listener;
using ElteVel;
using normeto.opti.umls.restful;
using System.Drawing;
using Tamir.SharpSsh;
using NORMETO.VSP;
using GaldeRel;
using normeto.opti.allscript;

namespace normeto.libs
{
    /// <summary>
    /// Each instance owns a timer, a reused full-sync task and lazily built event handlers, while
    /// the static members hold two lazily created shared objects.
    /// </summary>
    public class HL7Sync
    {
        /// <summary>
        /// Runs the HL7 sync actions; sync passes its static syncData and taskCompleted as the
        /// action and completion callbacks when it builds a TaskData.
        /// </summary>
        public class Task : NORMETOTask
        {
            /// <summary>
            /// Carries one sync request from sync to syncData; the task type decides which fields
            /// matter, and the others stay null or false.
            /// </summary>
            public class TaskData : NORMETOTaskData_ValvaRel
            {
                public enum TaskType { SyncAll, SyncPatient, SyncItem }

                public TaskType task;
                public Int32? patAcctid;
                /// <summary>
                /// Only syncMergedPatient sets this; it is passed to HL7ServiceSync.syncPatient
                /// together with patAcctid.
                /// </summary>
                public Int32? newPatAcctid;
                /// <summary>
                /// syncData doesn't pass this field explicitly; it reaches HL7ServiceSync only
                /// through the TaskData given to that constructor.
                /// </summary>
                public List<DateTime> mcDateList;
                public HL7Item.ItemType? itemType;
                public Int32? ralnedorItemId;
                public HL7Action.ActionType? actionType;
                public DateTime? mcStartDT;
                public HL7PromptBundle promptBundle;
                public HL7PromptCollection promptColl;
                public List<HIESystem> hieSystemList;
                public HL7ServiceWrapper serviceWrap;
                /// <summary>
                /// Neither constructor sets error, errMsg, serviceWrap, garteLixId, wsTime,
                /// dataParameters, userInteractive or saList, so they start at their defaults.
                /// </summary>
                public bool error;
                public string errMsg;
                /// <summary>
                /// The HL7Sync that queued the request; taskCompleted compares it with the
                /// Hl7Sync_all singleton to decide whether to restart the full-sync timer.
                /// </summary>
                public HL7Sync hl7Sync;
                public Int32? garteLixId;
                public DateTime? wsTime;
                public HL7ServiceSync.SyncPatientOrItem_DataContainer syncPatientOrItem_dataCont;
                public bool showPromptAndWarnForPatient;
                public bool dontPrompt;
                public bool dontSync;
                public bool setMedRecComplete;
                public HL7DataParameters dataParameters;
                public bool userInteractive;
                public List<HL7ServiceAction> saList;

                /// <summary>
                /// Sets only the callbacks, which go to the base constructor, and the async flag.
                /// </summary>
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, bool async)
                    : base(taskAction, taskCompleted)
                {
                    this.async = async;
                }

                /// <summary>
                /// Full constructor used by sync; it copies every request field after the short
                /// constructor has set the callbacks and async.
                /// </summary>
                public TaskData(
                    NORMETOTaskData.TaskAction taskAction, 
                    NORMETOTaskData.TaskCompleted taskCompleted,
                    bool async,
                    TaskType task,
                    HL7PromptCollection promptColl,
                    Int32? patAcctid,
                    Int32? newPatAcctid,
                    List<DateTime> mcDateList,
                    HL7Item.ItemType? itemType,
                    Int32? ralnedorItemId,
                    HL7Action.ActionType? actionType,
                    DateTime? mcStartDT,
                    HL7PromptBundle promptBundle,
                    HL7Sync hl7Sync,
                    List<HIESystem> hieSystemList,
                    HL7ServiceSync.SyncPatientOrItem_DataContainer syncPatientOrItem_dataCont,
                    bool showPromptAndWarnForPatient,
                    bool dontPrompt,
                    bool dontSync,
                    bool setMedRecComplete)
                    : this(taskAction, taskCompleted, async)
                {
                    this.task = task;
                    this.promptColl = promptColl;
                    this.patAcctid = patAcctid;
                    this.newPatAcctid = newPatAcctid;
                    this.mcDateList = mcDateList;
                    this.itemType = itemType;
                    this.ralnedorItemId = ralnedorItemId;
                    this.actionType = actionType;
                    this.mcStartDT = mcStartDT;
                    this.promptBundle = promptBundle;
                    this.hl7Sync = hl7Sync;
                    this.hieSystemList = hieSystemList;
                    this.syncPatientOrItem_dataCont = syncPatientOrItem_dataCont;
                    this.showPromptAndWarnForPatient = showPromptAndWarnForPatient;
                    this.dontPrompt = dontPrompt;
                    this.dontSync = dontSync;
                    this.setMedRecComplete = setMedRecComplete;
                }

            }

            /// <summary>
            /// Task action: unpacks the TaskData, checks for cancellation, then routes the request
            /// to HL7ServiceSync.
            /// </summary>
            public static void syncData(NORMETOTaskData data)
            {
                // Any other data type is rejected with a bare Exception, because the fields read
                // below exist only on TaskData.
                if (data == null ||
                    !(data is TaskData))
                {
                    throw new Exception();
                }

                TaskData wrap = (TaskData)data;

                // A cancelled thread wrapper skips the sync before any HL7ServiceSync is built.
                if (ThreadWrapper.cancelled(wrap.threadWrap))
                {
                    return;
                }

                // The service receives the whole TaskData, so fields not passed explicitly below,
                // such as prompts, dates and flags, still reach it.
                HL7ServiceSync hl7 = new HL7ServiceSync(wrap);

                // Each branch reads only the fields its task type needs, and .Value throws
                // InvalidOperationException when a required one is null. SyncPatient needs
                // patAcctid and actionType. SyncItem also needs itemType and ralnedorItemId. SyncAll
                // needs none.
                if (wrap.task.Equals(TaskData.TaskType.SyncPatient))
                {
                    hl7.syncPatient(
                        wrap,
                        wrap.patAcctid.Value,
                        wrap.newPatAcctid,
                        wrap.mcStartDT,
                        wrap.actionType.Value,
                        false);
                }

                else if (wrap.task.Equals(TaskData.TaskType.SyncItem))
                {
                    hl7.syncItem(
                        wrap,
                        wrap.patAcctid.Value,
                        wrap.itemType.Value,
                        wrap.ralnedorItemId.Value,
                        wrap.actionType.Value);
                }

                else if (wrap.task.Equals(TaskData.TaskType.SyncAll))
                {
                    // A full sync takes everything from the TaskData, where the per-patient fields
                    // are null.
                    hl7.sync(wrap);
                }
            }

            /// <summary>
            /// Completion callback for every task built by sync, including patient and item syncs.
            /// In a GarteLix source-type application it restarts the full-sync timer that the
            /// Elapsed handler stopped.
            /// </summary>
            public static void taskCompleted(NORMETOTaskData data)
            {
                if (data == null ||
                    !(data is TaskData))
                {
                    throw new Exception();
                }

                TaskData wrap = (TaskData)data;
                
                if (wrap == null)
                {
                    NORMETOLog.printToLog("" + NORMETOStackTrace.getTypeAndMethodStr(true) + "wrap is null", Color.DarkRed);
                    return;
                }

                if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                {
                    // After a user cancellation the timer stays stopped, so a task that finishes
                    // does not undo cancelSyncAll.
                    if (ThreadWrapper.cancelledByUser(wrap.threadWrap))
                    {
                        return;
                    }

                    
                    // Only the singleton's timer is restarted; a task queued by another HL7Sync
                    // instance only logs a warning. Patient and item tasks queued through the
                    // singleton also arrive here, so their completion restarts the timer too,
                    // because startSyncAllTimer calls Start on an existing timer.
                    if (wrap.hl7Sync != null && 
                        wrap.hl7Sync == Hl7Sync_all)
                    {
                        wrap.hl7Sync.startSyncAllTimer();
                    }
                    else
                    {
                        NORMETOLog.printToLog("" + NORMETOStackTrace.getTypeAndMethodStr(true) + "Warning: wrap.hl7Sync is null or wrap.hl7Sync != Hl7SyncAll", Color.DarkRed);
                    }    
                }
            }


        }

        /// <summary>
        /// Set only after hl7Sync_all is assigned, so once the singleton exists the unlocked first
        /// check in Hl7Sync_all can skip the lock.
        /// </summary>
        private static bool hl7Sync_all_isInit = false;
        private static readonly object hl7Sync_all_lockObj = new object(); //lock object used to retrieve singleton
        private static HL7Sync hl7Sync_all;

        /// <summary>
        /// Guards creation, starting and stopping of syncAll_timer and is held by syncAll and
        /// cancelSyncAll. C# locks are reentrant, so the Elapsed handler can take it again when
        /// startSyncAllTimer calls it while holding the lock.
        /// </summary>
        private readonly object syncAll_lockObj = new object();
        /// <summary>
        /// Created on the first SyncAll request and reused for every later one; cancelSyncAll stops
        /// it.
        /// </summary>
        private Task syncAll_task;
        /// <summary>
        /// Null until startSyncAllTimer first runs.
        /// </summary>
        private Timer syncAll_timer;

        private static bool hl7DataParameters_isInit = false;
        private static readonly object hl7DataParameters_lockObj = new object(); //lock object used to retrieve singleton
        private static HL7DataParameters hl7DataParameters;

        private bool syncAll_eventHandlers_isInit = false;
        private readonly object syncAll_eventHandlers_lockObj = new object();
        private SyncAllEventHandlers syncAll_eventHandlers;

        /// <summary>
        /// Separate from syncAll_lockObj; it guards the task that startSyncAll runs.
        /// </summary>
        private readonly object taskLockObj = new object();
        private NORMETOTask task = null;





        #region Singleton methods
        //singleton
        public static HL7Sync Hl7Sync_all
        {
            // Double-checked locking: the second test inside the lock stops two threads that both
            // passed the first test from creating two instances.
            get
            {
                if (!hl7Sync_all_isInit)
                {
                    lock (hl7Sync_all_lockObj)
                    {
                        if (!hl7Sync_all_isInit)
                        {
                            hl7Sync_all = new HL7Sync();
                            hl7Sync_all_isInit = true;
                        }
                    }
                }

                return hl7Sync_all;
            }
        }

        /// <summary>
        /// Lets callers lock on the same object that guards creation of Hl7DataParameters.
        /// </summary>
        public static Object Hl7DataParameters_lockObj
        {
            get { return hl7DataParameters_lockObj; }
        }

        /// <summary>
        /// Same double-checked pattern as Hl7Sync_all, applied to one shared HL7DataParameters.
        /// </summary>
        public static HL7DataParameters Hl7DataParameters
        {
            get
            {
                if (!hl7DataParameters_isInit)
                {
                    lock (hl7DataParameters_lockObj)
                    {
                        if (!hl7DataParameters_isInit)
                        {
                            hl7DataParameters = new HL7DataParameters();
                            hl7DataParameters_isInit = true;
                        }
                    }
                }

                return hl7DataParameters;
            }
        }

        /// <summary>
        /// Public, so instances other than Hl7Sync_all can exist; each has its own timer and tasks,
        /// but taskCompleted restarts only the singleton's timer.
        /// </summary>
        public HL7Sync() { }
        #endregion




        /// <summary>
        /// Built once per instance with a back reference to it, so the handler attached to the
        /// timer and the direct first call share one object.
        /// </summary>
        private SyncAllEventHandlers SyncAll_eventHandlers
        {
            get
            {
                if (!syncAll_eventHandlers_isInit)
                {
                    lock (syncAll_eventHandlers_lockObj)
                    {
                        if (!syncAll_eventHandlers_isInit)
                        {
                            syncAll_eventHandlers = new SyncAllEventHandlers(this);
                            syncAll_eventHandlers_isInit = true;
                        }
                    }
                }
                return syncAll_eventHandlers;
            }
        }

        /// <summary>
        /// Creates the task lazily under taskLockObj; startSyncAll then runs it under the same
        /// lock.
        /// </summary>
        public NORMETOTask TaskProp
        {
            get
            {
                lock (taskLockObj)
                {
                    if (task == null)
                        task = new NORMETOTask();
                    return task;
                }
            }
        }

        /// <summary>
        /// Moves the whole background setup onto a separate task instead of the caller's thread.
        /// </summary>
        public void startSyncAll()
        {
            // Run as a thread
            NORMETOTaskData taskData = new NORMETOTaskData(
                new NORMETOTaskData.TaskAction(startSyncAll_2),
                null,
                null,
                false,
                true,
                false,
                null,
                false);

            // Set explicitly after construction so that the setup runs asynchronously.
            taskData.async = true;

            // run as one "exclusive" thread, meaning that we don't need to wait for the first thread
            // to complete before this thread will run and the first thread will be cancelled if this
            //  thread starts
            NORMETOTask task = TaskProp;
            lock (taskLockObj)
            {
                task.runTask(taskData, true);
            }
        }


        /// <summary>
        /// Runs on the task: first the full-sync schedule, then the two listener start attempts,
        /// then the export timer. The outcome of those attempts isn't checked here.
        /// </summary>
        private void startSyncAll_2(NORMETOTaskData data)
        {
           
            //setup the sync timer
            startSyncAllTimer();

            // Start up your external data sources
            EyecareLeadersSystem.SystemProp.attemptStartListener();
            MI7System.SystemProp.attemptStartListener();


            //start up export timer
            HealthcareRegistriesSystem.SystemProp.attemptStartExportTimer();
        }

        /// <summary>
        /// Creates the timer on first use and otherwise restarts it.
        /// </summary>
        private void startSyncAllTimer()
        {
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true));
            //Important: To use System.Timers is extremely important. Attempts to use System.Windows.Forms or other timers
            // failed miserably
            lock (syncAll_lockObj)
            {
                if (syncAll_timer == null)
                {
                    // Interval in milliseconds: debug mode uses 5,000 (5 s), the three listed
                    // applications use 60,000 (1 min), and any other application uses 3,600,000
                    // (60 min).
                    if (!RensaFen.getAppInfo().Hl7SyncDebug)
                    {
                        if (RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.NORMETO_CoreData_DB) ||
                            RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.NORMETO_WebData) ||
                            RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.ConnectionManager))
                        {
                            syncAll_timer = new Timer(1000 * 60); // 1 min
                        }
                        else
                        {
                            syncAll_timer = new Timer(1000 * 60 * 60); // 60 min (60x60x1000)
                        }
                    }
                    else
                    {
                        syncAll_timer = new Timer(1000 * 5); // 5 sec
                    }

                    // The handler is subscribed only when the timer is created, so restarts never
                    // add duplicates. A new System.Timers.Timer is not enabled until Start, so the
                    // direct call below runs the first sync at once. The handler stops the timer,
                    // which is a no-op here, and queues SyncAll. The first Start comes later, from
                    // taskCompleted or from the handler's exception path.
                    syncAll_timer.Elapsed += new ElapsedEventHandler(SyncAll_eventHandlers.syncAllTimer_Elapsed);

                    //to make the first autoSyncAll start up immediately, or else the timer will wait for 1/60 minutes later
                    SyncAll_eventHandlers.syncAllTimer_Elapsed(null, null);
                }
                else
                {
                    // Resumes ticking with the interval chosen at creation, so the next tick comes
                    // one full interval later.
                    syncAll_timer.Start();
                }
            }
        }

        /// <summary>
        /// Does nothing before the timer exists; the stopped timer object is kept so
        /// startSyncAllTimer can Start it again.
        /// </summary>
        private void stopSyncAllTimer()
        {
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true));

            lock (syncAll_lockObj)
            {
                if (syncAll_timer == null)
                {
                    return;
                }
                syncAll_timer.Stop();
            }
        }

        /// <summary>
        /// Stops the schedule first and then the running full-sync task, both under syncAll_lockObj
        /// so no tick can queue a new SyncAll in between. eh goes to the task's stop method, and a
        /// null syncAll_task means no full sync was ever queued.
        /// </summary>
        public void cancelSyncAll(EventHandler<ThreadCanceler_EventArgs> eh)
        {
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "[START]");

            lock (syncAll_lockObj)
            {
                stopSyncAllTimer();
                if (syncAll_task != null)
                {
                    syncAll_task.stop(eh);
                }
            }

            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "[END]");
        }

        /// <summary>
        /// Queues a full sync under syncAll_lockObj, which also keeps the lazy creation of
        /// syncAll_task inside sync from interleaving with cancelSyncAll.
        /// </summary>
        private void syncAll()
        {
            lock (syncAll_lockObj)
            {
                sync(Task.TaskData.TaskType.SyncAll);
            }
        }

        /// <summary>
        /// Patient sync with a task type and action chosen by the caller; it is the only overload
        /// that passes mcStartDT and setMedRecComplete.
        /// </summary>
        public void syncPatient(
            Boolean async, 
            Task.TaskData.TaskType task, 
            Int32? patAcctid, 
            HL7Action.ActionType? actionType, 
            DateTime? mcStartDT, 
            List<HIESystem> hieSystemList, 
            bool showPromptAndWarnForPatient,
            bool dontPrompt,
            bool dontSync,
            bool setMedRecComplete)
        {
            sync(
                async,
                task, 
                null, 
                null, 
                patAcctid,
                null,
                null, 
                null, 
                null, 
                actionType,
                mcStartDT,
                hieSystemList, 
                null, 
                showPromptAndWarnForPatient,
                dontPrompt, 
                dontSync,
                setMedRecComplete);
        }

        /// <summary>
        /// Carries newPatAcctid alongside patAcctid; showPromptAndWarnForPatient, dontSync and
        /// setMedRecComplete are fixed to false.
        /// </summary>
        public void syncMergedPatient(
            Boolean async,
            Task.TaskData.TaskType task,
            Int32? patAcctid,
            Int32? newPatAcctid,
            HL7Action.ActionType? actionType,
            List<HIESystem> hieSystemList,
            bool dontPrompt)
            
        {
            sync(
                async,
                task,
                null,
                null,
                patAcctid,
                newPatAcctid,
                null,
                null,
                null,
                actionType,
                null,
                hieSystemList,
                null,
                false,
                dontPrompt,
                false,
                false);
        }

        /// <summary>
        /// Takes the patient from promptColl.acctid, so promptColl must not be null; the task type
        /// is always SyncPatient and the action always Update.
        /// </summary>
        public void syncPatient(
            Boolean async,
            HL7PromptCollection promptColl, 
            HL7PromptBundle promptBundle, 
            List<HIESystem> hieSystemList,
            HL7ServiceSync.SyncPatientOrItem_DataContainer syncPatientOrItem_dataCont,
            bool showPromptAndWarnForPatient, bool dontPrompt,
            bool dontSync)
        {
            sync(
                async,
                Task.TaskData.TaskType.SyncPatient, 
                promptColl, 
                promptBundle, 
                promptColl.acctid,
                null, 
                null, 
                null, 
                null, 
                HL7Action.ActionType.Update,
                null,
                hieSystemList, 
                syncPatientOrItem_dataCont,
                showPromptAndWarnForPatient, 
                dontPrompt, 
                dontSync,
                false);
        }

        /// <summary>
        /// The only overload that passes mcDateList; the task type is always SyncPatient and the
        /// action always Update.
        /// </summary>
        public void syncPatient(
            Boolean async, Int32? patAcctid, List<DateTime> mcDateList, List<HIESystem> hieSystemList,
            HL7ServiceSync.SyncPatientOrItem_DataContainer syncPatientOrItem_dataCont,
            bool showPromptAndWarnForPatient, bool dontPrompt,
            bool dontSync)
        {
            sync(
                async,
                Task.TaskData.TaskType.SyncPatient, 
                null, 
                null, 
                patAcctid,
                null,
                mcDateList, 
                null, 
                null, 
                HL7Action.ActionType.Update,
                null,
                hieSystemList,
                syncPatientOrItem_dataCont,
                showPromptAndWarnForPatient, 
                dontPrompt, 
                dontSync,
                false);
        }

        /// <summary>
        /// The caller chooses the task type; syncData reads itemType and ralnedorItemId only when
        /// it is SyncItem.
        /// </summary>
        public void syncItem(Boolean async,
            Task.TaskData.TaskType hl7SyncAction,
            Int32? patAcctid,
            HL7Item.ItemType? itemType,
            Int32? ralnedorItemId,
            HL7Action.ActionType? actionType,
            List<HIESystem> hieSystemList,
            bool dontPrompt)
        {
            sync(
                async,
                hl7SyncAction, 
                null, 
                null, 
                patAcctid,
                null, 
                null, 
                itemType, 
                ralnedorItemId, 
                actionType,
                null,
                hieSystemList, 
                null,
                false,
                dontPrompt, 
                false,
                false);
        }

        /// <summary>
        /// Timer path: an asynchronous request with every optional field empty, so the default
        /// prompt bundle for the task type applies.
        /// </summary>
        private void sync(Task.TaskData.TaskType task)
        {
            sync(
                true,
                task, 
                null, 
                null, 
                null,
                null, 
                null, 
                null, 
                null, 
                null,
                null,
                null, 
                null, 
                false, 
                false, 
                false,
                false);
        }

        /// <summary>
        /// Shared by every overload: builds the TaskData and chooses the Task that runs it.
        /// </summary>
        private void sync(
            Boolean async,
            Task.TaskData.TaskType task, 
            HL7PromptCollection promptColl, 
            HL7PromptBundle promptBundle, 
            Int32? patAcctid, 
            Int32? newPatAcctid,
            List<DateTime> mcDateList,
            HL7Item.ItemType? itemType, 
            Int32? ralnedorItemId, 
            HL7Action.ActionType? actionType, 
            DateTime? mcStartDT,
            List<HIESystem> hieSystemList,
            HL7ServiceSync.SyncPatientOrItem_DataContainer syncPatientOrItem_dataCont,
            bool showPromptAndWarnForPatient, 
            bool dontPrompt, 
            bool dontSync,
            bool setMedRecComplete)
        {
            // A null promptBundle becomes HL7PromptBundle.getPromptBundle(task), and this instance
            // is recorded as hl7Sync for the singleton check in taskCompleted.
            Task.TaskData taskData = new Task.TaskData(new NORMETOTaskData.TaskAction(Task.syncData), new NORMETOTaskData.TaskCompleted(Task.taskCompleted), async, task, promptColl, patAcctid, newPatAcctid, mcDateList, itemType, ralnedorItemId, actionType, mcStartDT, (promptBundle == null) ? HL7PromptBundle.getPromptBundle(task) : promptBundle, this, hieSystemList, syncPatientOrItem_dataCont, showPromptAndWarnForPatient, dontPrompt, dontSync, setMedRecComplete);

            Task task2 = null;
            bool exclusive = false;
            // Full syncs share one Task run in exclusive mode, the same mode startSyncAll uses.
            // Every patient or item request gets a new Task of its own, run non-exclusive.
            if (task.Equals(Task.TaskData.TaskType.SyncAll))
            {
                exclusive = true;
                if (syncAll_task == null)
                {
                    syncAll_task = new Task();
                }
                task2 = syncAll_task;
            }
            else
            {
                task2 = new Task();
            }

            task2.runTask(taskData, exclusive);
        }

        /// <summary>
        /// Holds the HL7Sync whose timer it serves and runs that instance's full sync on each tick.
        /// </summary>
        public class SyncAllEventHandlers
        {
            private HL7Sync hl7Sync;

            public SyncAllEventHandlers(HL7Sync hl7Sync)
            {
                this.hl7Sync = hl7Sync;
            }

            /// <summary>
            /// Runs on a thread-pool thread for timer ticks, or on the caller's thread with null
            /// arguments for the first run from startSyncAllTimer; it reads neither argument.
            /// </summary>
            public void syncAllTimer_Elapsed(object sender, ElapsedEventArgs e)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true));

                //bug: 37229 [fix nolock manipulation before normeto_ssh_db is shut down
                NORMETO_SSH_DB.ShutDown();

                // Only the constructor sets hl7Sync, so this catches a handler that was built with
                // null.
                if (hl7Sync == null)
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "hl7Sync is null");
                    return;
                }

                //Will be restarted in taskCompleted
                hl7Sync.stopSyncAllTimer();

                // If queuing fails, no task completes to restart the timer, so it would stay
                // stopped; the catch logs the message and restarts the timer itself.
                try
                {
                    hl7Sync.syncAll();
                }
                catch (Exception ex)
                {
                    StringBuilder sb = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "Exception");
                    // Appends ':' and the message only when the exception has one.
                    if (!String.IsNullOrEmpty(ex.Message))
                    {
                        sb.Append(":").Append(ex.Message);
                    }
                    NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);

                    hl7Sync.startSyncAllTimer();
                }
            }
        }
    }
}
