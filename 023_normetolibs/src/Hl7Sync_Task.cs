using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Threading;

using normeto.opti.utilities;
using VelteRix;
using normeto.opti.allscript;
using normeto.opti.umls.restful;

namespace normeto.libs
{
    /// <summary>
    /// Class for handling a Sync Task. Notice that this class extends NormetoTask, and there are multiple multi-threaded
    ///     tasks going on within its sync methods, coordinating subtasks, waiting for them, etc.
    /// </summary>
    public class Hl7Sync_Task : NORMETOTask
    {
        /// <summary>
        /// Define default constructor to set waiting to true by default.
        /// </summary>
        public Hl7Sync_Task() : base() { }
        /// <summary>
        /// Define default constructor to take a parameter to specify whether or not to wait for child threads.
        /// </summary>
        public Hl7Sync_Task(bool willWaitOn) : base(willWaitOn) { }

        /// <summary>
        /// Row cap passed to every hl7ServiceActionSelect call in the three retrieve methods, so
        /// one retrieve pass returns at most 100 service actions. Example: with 250 incomplete rows
        /// and none in flight, the first pass takes 100. The second pass leaves out whichever of
        /// those are still in flight and takes up to 100 more, and the loop goes on until a pass
        /// finds nothing. It is a static field, so every run in the process reads the same value.
        /// </summary>
        private static int syncNotComplete_max_serviceAction_queryLimit = 100;

        /// <summary>
        /// Passed to runTask_queueBased for both the submit and the update task of each driver.
        /// Each driver loop then blocks on the max-queue-size handle that comes back through the
        /// ref argument, so the next batch waits on that handle and not on the queue counts the
        /// loop logs.
        /// </summary>
        private static readonly int maxQueueSize = 1000;
        /// <summary>
        /// Process-wide tally of finished submit items, shared by all runs and all worker threads.
        /// It is changed only through Interlocked.Increment in sync_remote_submitData, and nothing
        /// in this class resets it, so the COUNT in its log line keeps rising from run to run. Each
        /// path out of that method adds one, except the first type check and the cancel return
        /// inside the try.
        /// </summary>
        private static long sync_remote_submitData_completeCount = 0;
        /// <summary>
        /// The same kind of process-wide tally for sync_remote_updateData, also only incremented.
        /// The second validation failure and every branch after the cancel checks each add exactly
        /// one.
        /// </summary>
        private static long sync_remote_updateData_completeCount = 0;

        /// <summary>
        /// TaskData sub-class to describe data being passed as part of a Sync Task, which extends NormetoTask.
        /// </summary>
        public class TaskData : NORMETOTaskData
        {
            /// <summary>
            /// Property to signify the type of Sync Task.
            /// </summary>
            private Task task;
            /// <summary>
            /// In the shown methods, TaskProp is only read to build log text through
            /// MeldeVo.GetEnumDescription. Which method a TaskData runs comes from the delegate
            /// given to its constructor, not from this value.
            /// </summary>
            public Task TaskProp { get { return task; } }

            /// <summary>
            /// Set only by the constructor that takes an update task and its data, which the
            /// drivers use for the submit stage. sync_remote_submitData and sync_local_checkData
            /// read both values to enqueue each processed wrapper onward. On other TaskData objects
            /// they stay null, and sync_remote_submitData throws when UpdateDataTask is null.
            /// </summary>
            private Hl7Sync_Task updateDataTask;
            private TaskData updateDataTaskData;
            public Hl7Sync_Task UpdateDataTask { get { return updateDataTask; } }
            public TaskData UpdateDataTaskData { get { return updateDataTaskData; } }

            /// <summary>
            /// The driver, the retrieve call and both stages of one run all hold the same lock
            /// object and the same identifier list, handed in by reference. Every read or change of
            /// the list in this class happens inside lock on this object. The retrieve methods copy
            /// the list under the lock instead of holding the lock while they query.
            /// </summary>
            private object serviceAction_inProgress_identifierList_lockObj;
            private List<Hl7EntityIdentifier> serviceAction_inProgress_identifierList;
            public object ServiceAction_inProgress_identifierList_lockObj { get { return serviceAction_inProgress_identifierList_lockObj; } }
            public List<Hl7EntityIdentifier> ServiceAction_inProgress_identifierList { get { return serviceAction_inProgress_identifierList; } }

            /// <summary>
            /// Void Constructor to create a new TaskData sub-class object.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
                ThreadWrapper parentBwWrap,
                Task task,
                bool async) : base(taskAction, taskCompleted,
                parentBwWrap, false,
                true, false,
                null, false)
            {
                // Top-level form, used for a whole driver run. It keeps the completion callback
                // and lets the caller choose async; the queue-based forms below take no callback
                // and always end with async set to true.
                this.task = task;

                // Assigned after the base constructor has run, so the caller's value replaces
                // whatever the base set for async.
                this.async = async;
            }
            /// <summary>
            /// Void Constructor to create a new TaskData sub-class object.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction_QueueBased taskAction_queueBased, ThreadWrapper parentBwWrap,
                Task task,
                object serviceAction_inProgress_identifierList_lockObj,
                List<Hl7EntityIdentifier> serviceAction_inProgress_identifierList,
                Hl7Sync_Task updateDataTask, TaskData updateDataTaskData) : base(taskAction_queueBased, parentBwWrap, false,
                true, false,
                null, false)
            {
                // Submit-stage form. Besides the shared lock and list, it stores the update task
                // and that task's data, which gives each submit worker a target to enqueue its
                // processed wrapper into.
                this.task = task;

                this.serviceAction_inProgress_identifierList_lockObj = serviceAction_inProgress_identifierList_lockObj;
                this.serviceAction_inProgress_identifierList = serviceAction_inProgress_identifierList;

                // Each driver starts the update task before the loop enqueues anything to the
                // submit workers, so the task stored here is already running when they first
                // enqueue into it.
                this.updateDataTask = updateDataTask;
                this.updateDataTaskData = updateDataTaskData;

                // Queue-based stages always run async. Assigning this after the base call makes
                // that hold whatever the base constructor chose.
                async = true;
            }
            /// <summary>
            /// Void Constructor to create a new TaskData sub-class object.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction_QueueBased taskAction_queueBased, ThreadWrapper parentBwWrap,
                Task task,
                object serviceAction_inProgress_identifierList_lockObj,
                List<Hl7EntityIdentifier> serviceAction_inProgress_identifierList) : base(taskAction_queueBased, parentBwWrap, false,
                true, false,
                null, false)
            {
                // Update-stage form. It shares the same lock and list but has no onward task,
                // because the update stage is the last stop for an item.
                this.task = task;

                this.serviceAction_inProgress_identifierList_lockObj = serviceAction_inProgress_identifierList_lockObj;
                this.serviceAction_inProgress_identifierList = serviceAction_inProgress_identifierList;

                async = true;
            }
        }

        /// <summary>
        /// This holds the data for submitData below. SyncWrap is typed HL7Sync.Task.TaskData, not
        /// this class's TaskData.
        /// </summary>
        public class TaskData_SubmitData : NORMETOTaskData
        {
            /// <summary>
            /// Outer task data for submitData. That method reads this object's threadWrap for
            /// cancellation, its errorTracker for send errors and its wsTime for the send time, so
            /// all three come from the outer sync and not from this item's own data.
            /// </summary>
            private HL7Sync.Task.TaskData syncWrap;
            /// <summary>
            /// The one wrapper this item carries. submitData gives it the worker's threadWrap,
            /// sends it, marks its first saList entry complete and signals its countDown.
            /// </summary>
            private HL7ServiceActionWrapper saWrap;

            public HL7Sync.Task.TaskData SyncWrap { get { return syncWrap; } }
            public HL7ServiceActionWrapper SaWrap { get { return saWrap; } }

            /// <summary>
            /// Void Constructor to create a new TaskData sub-class object for this Task, with all required
            ///     related parameters.
            /// </summary>
            public TaskData_SubmitData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
                ThreadWrapper parentThreadWrap,
                HL7Sync.Task.TaskData syncWrap, HL7ServiceActionWrapper saWrap) : base(taskAction, taskCompleted, parentThreadWrap, false,
                true, //async
                false, //useWrapperBgWorker
                null, //customParam
                false) //increaseByOne
            {
                // The constructor stores both references as given and checks neither of them for
                // null.
                this.syncWrap = syncWrap;
                this.saWrap = saWrap;
            }
        }

        /// <summary>
        /// Work item for the submit stage: one wrapper plus the time taken once per driver loop
        /// pass. Every item in a batch carries the same nowDate, which the submit worker passes to
        /// HIESystem.SendMessage_Wrapper. sync_local_checkData accepts this same item type.
        /// </summary>
        public class SyncData_Remote_SubmitData_QueueItem : QueueItem
        {
            public HL7ServiceActionWrapper saWrap;
            public DateTime nowDate;
            public SyncData_Remote_SubmitData_QueueItem(HL7ServiceActionWrapper saWrap,
                DateTime nowDate) : base(false)
            {
                this.saWrap = saWrap;
                this.nowDate = nowDate;
            }
        }

        /// <summary>
        /// Work item for the update stage, created by a submit worker from the wrapper it just
        /// handled. It holds that same saWrap reference, so the update worker reads the complete
        /// and shouldInsertOrUpdate flags that the submit worker set on saWrap.sa.
        /// </summary>
        public class SyncData_Remote_UpdateData_QueueItem : QueueItem
        {
            public HL7ServiceActionWrapper saWrap;
            public SyncData_Remote_UpdateData_QueueItem(HL7ServiceActionWrapper saWrap) : base(false)
            {
                this.saWrap = saWrap;
            }
        }

        // Enumeration to represent the different Tasks possible for a Sync Task.
        public enum Task
        {
            /// <summary>
            /// Stage tags stored in TaskData. In the shown code, every driver tags its two stages
            /// Sync_Remote_SubmitData and Sync_Remote_UpdateData, and the tags are used only in log
            /// text.
            /// </summary>
            Sync_Remote,
            Sync_Remote_SubmitData,
            Sync_Remote_UpdateData,

            Sync_Local,
            Sync_Local_CheckData,
            Sync_Local_UpdateData,

            Sync_Local_Upload,

            SubmitData,
        }

        /// <summary>
        /// Void Method to handle sync tasks.
        /// </summary>
        public static void sync_remote(NORMETOTaskData data)
        {
            // Driver for one sync run. It starts the submit and update queue tasks, then fetches,
            // enqueues and waits batch by batch until a fetch finds nothing, a cancel arrives or a
            // stage reports a fatal error. The argument must be this class's TaskData; anything
            // else, including a TaskData_SubmitData, is rejected before any logging, so no START
            // line appears.
            if (data == null || !(data is TaskData))
                throw new Exception();

            TaskData extData_syncTask = (TaskData)data;

            //StringBuilder
            StringBuilder errStrBuilder = null;

            // Log the start with the current DateTime stamp.
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + NORMETOClock.getNow().ToString() + ": [START]");

            // Both worker tasks sit in using blocks, so they are disposed on every exit: a cancel,
            // a fatal error, a normal end, or an exception from the retrieve call, which this
            // method does not catch. The update task is the inner block and is disposed first.
            using (Hl7Sync_Task syncRemote_submitData_queueBasedTask = new Hl7Sync_Task(true))
            {
                using (Hl7Sync_Task syncRemote_updateData_queueBasedTask = new Hl7Sync_Task(true))
                {
                    // Created per run. The in-flight lock and list exist only for this call, so
                    // identifiers that a cancelled or failed run never released do not carry over
                    // into the next run.
                    object saInProgressIdentList_lockObj = new object();
                    List<Hl7EntityIdentifier> saInProgressIdentList = new List<Hl7EntityIdentifier>();

                    // One ManualResetEvent, created unsignalled, becomes the cancel handle on the
                    // caller's threadWrap. It is also passed by ref to both runTask_queueBased
                    // calls and placed in each WaitAny below. A ManualResetEvent stays signalled
                    // once set, so every wait on it wakes, not just one.
                    WaitHandle extRetrieveData_cancelWaitHandle = new ManualResetEvent(false);
                    extData_syncTask.threadWrap.cancelWaitHandle = extRetrieveData_cancelWaitHandle;

                    // The update data is built first because the submit data's constructor takes
                    // it. Both get the same lock and list, which ties the retrieve call and the
                    // two stages to one shared record of what is in flight.
                    TaskData syncRemote_updateData_taskData = new TaskData(
                        new NORMETOTaskData.TaskAction_QueueBased(sync_remote_updateData),
                        extData_syncTask.threadWrap,
                        Task.Sync_Remote_UpdateData,
                        saInProgressIdentList_lockObj, saInProgressIdentList);
                    // We use saInProgressIdentList_lockObj and saInProgressIdentList here to "pass" them.
                    TaskData syncRemote_submitData_taskData = new TaskData(
                        new NORMETOTaskData.TaskAction_QueueBased(sync_remote_submitData),
                        extData_syncTask.threadWrap,
                        Task.Sync_Remote_SubmitData,
                        saInProgressIdentList_lockObj, saInProgressIdentList,
                        syncRemote_updateData_queueBasedTask, syncRemote_updateData_taskData);

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "starting " + MeldeVo.GetEnumDescription(syncRemote_submitData_taskData.TaskProp) + " " + syncRemote_submitData_queueBasedTask.GetType().ToString() + " queue threads");
                    // Starts as null and goes into runTask_queueBased by ref. The loop later waits
                    // on whatever that call leaves in it, so it must be set before the first
                    // WaitAny.
                    WaitHandle extRetrieveData_maxQueueSizeWaitHandle = null;
                    // Starts the submit workers. Where the update task below passes 1, this call
                    // passes null; both calls pass maxQueueSize.
                    syncRemote_submitData_queueBasedTask.runTask_queueBased(syncRemote_submitData_taskData,
                        NORMETOTask.QueueType.Queue,
                        ref extRetrieveData_cancelWaitHandle,
                        ref extRetrieveData_maxQueueSizeWaitHandle,
                        null, maxQueueSize, null, 0, null);
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "starting " + MeldeVo.GetEnumDescription(syncRemote_updateData_taskData.TaskProp) + " " + syncRemote_updateData_queueBasedTask.GetType().ToString() + " queue thread");
                    // Filled by the update task's start call below and used in the loop's second
                    // WaitAny. The submit task's handle is extRetrieveData_maxQueueSizeWaitHandle.
                    WaitHandle syncRemote_submitData_maxQueueSizeWaitHandle = null;
                    // The update task is started before the loop sends its first batch, because
                    // submit workers enqueue into it as soon as each of them finishes an item.
                    syncRemote_updateData_queueBasedTask.runTask_queueBased(syncRemote_updateData_taskData,
                        NORMETOTask.QueueType.Queue,
                        ref extRetrieveData_cancelWaitHandle,
                        ref syncRemote_submitData_maxQueueSizeWaitHandle,
                        1, maxQueueSize, null, 0, null);
                    // One pass per batch. The loop normally ends at the break when a retrieve
                    // finds nothing. It also ends when ApplicationEnding becomes true, and in both
                    // cases the stop-and-drain steps after the loop still run.
                    while (!RensaFen.ApplicationEnding)
                    {
                        // Cancellation is checked before the fetch, after it, before enqueuing and
                        // after the waits. A cancel returns at once: stop_queueBased and
                        // waitUntilComplete are skipped and nothing is merged into the caller's
                        // tracker, though the using blocks still dispose both tasks.
                        if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                        {
                            // If we are in a UI-requested cancel state, let's just kill it.
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "cancelled, stopping");
                            return;
                        }

                        // Taken once per pass and copied into every queue item of the batch, so
                        // all actions from one fetch are sent with the same time.
                        DateTime now = NORMETOClock.getNow();

                        List<HL7ServiceActionWrapper> saWrapList = null;
                        // Selects the next batch and, before returning, adds its identifiers to
                        // saInProgressIdentList, so the next pass's query leaves them out until a
                        // worker releases them. It throws when an action lacks hieType or
                        // garteLixId or has no matching service; that exception ends this method.
                        sync_remote_retrieveData(
                            extData_syncTask, saInProgressIdentList_lockObj, saInProgressIdentList,
                            out saWrapList);

                        // A cancel during the fetch can leave saWrapList partly filled, so this
                        // check must come before the empty test and the enqueue.
                        if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                        {
                            // If we are in a UI-requested cancel state, let's just kill it.
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "cancelled, stopping");
                            return;
                        }

                        // saWrapList is null when the select failed or found nothing, or when no
                        // service row was found for any selected action. Each of these cases ends
                        // the run here as if no work were left.
                        if (!ValneVo.NotNullOrEmpty(saWrapList))
                        {
                            // If there are no unprocessed HL7ServiceActions, then break.
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                                "could not find any unprocessed ServiceActions, stopping sync",
                                System.Drawing.Color.DarkGoldenrod);

                            // INI: LastSyncIncomplete_Complete_DateTime
                            DateTime lastSyncCompleteTime = NORMETOClock.getNow();
                            // Read-modify-write of the Hl7SyncData INI XML. Only the
                            // LastSyncIncomplete_Complete_DateTime element is replaced, written as
                            // yyyyMMddHHmmss, and sync_local's time gate reads that element back.
                            // A run that ends by cancel, by fatal error or by an exception never
                            // writes it.
                            string syncXmlStr = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData);
                            syncXmlStr = CNIcomponent.updateXML(syncXmlStr, "LastSyncIncomplete_Complete_DateTime",
                                lastSyncCompleteTime.ToString("yyyyMMddHHmmss"));
                            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData, syncXmlStr);

                            // break rather than return, so the stop-and-drain steps below still
                            // run: items queued in earlier passes finish and have their errors
                            // merged.
                            break;
                        }

                        if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                        {
                            // If we are in a UI-requested cancel state, let's just kill it.
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "cancelled, stopping");
                            return;
                        }

                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "enqueuing ServiceActionWraps to" +
                            MeldeVo.GetEnumDescription(syncRemote_submitData_taskData.TaskProp) + " " + syncRemote_submitData_queueBasedTask.GetType().ToString() + ", COUNT: " + ValneVo.getCount(saWrapList).ToString());
                        // These CurrentTotalQueueCount values are only logged. The loop's pacing
                        // comes from the wait handles below, not from these counts.
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + MeldeVo.GetEnumDescription(syncRemote_submitData_taskData.TaskProp) + " QUEUE COUNT: " + syncRemote_submitData_queueBasedTask.CurrentTotalQueueCount.ToString());
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + MeldeVo.GetEnumDescription(syncRemote_updateData_taskData.TaskProp) + " QUEUE COUNT: " + syncRemote_updateData_queueBasedTask.CurrentTotalQueueCount.ToString());

                        // Always true at this point, because a null or empty list already broke
                        // out of the loop above.
                        if (ValneVo.NotNullOrEmpty(saWrapList))
                        {
                            // Items are enqueued in the order retrieve built them, which follows
                            // its sort by table index and id. The actual send order then depends
                            // on how the submit workers take items off the queue.
                            foreach (HL7ServiceActionWrapper saWrap in saWrapList)
                                syncRemote_submitData_queueBasedTask.enqueueTask_queueBased(syncRemote_submitData_taskData,
                                    new SyncData_Remote_SubmitData_QueueItem(saWrap, now));
                        }

                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "waiting on " +
                            MeldeVo.GetEnumDescription(syncRemote_submitData_taskData.TaskProp) + " " + syncRemote_submitData_queueBasedTask.GetType().ToString() + " maxQueueSizeWaitHandle and cancelWaitHandle");
                        // The loop waits for either the cancel handle or the submit task's
                        // max-queue-size handle, so no new batch is fetched until one of them is
                        // signalled.
                        List<WaitHandle> waitWH = null;
                        ValneVo.Add(ref waitWH, extRetrieveData_cancelWaitHandle);
                        ValneVo.Add(ref waitWH, extRetrieveData_maxQueueSizeWaitHandle);
                        NORMETOWaitHandle.WaitAny(waitWH);

                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "waiting on " +
                            MeldeVo.GetEnumDescription(syncRemote_updateData_taskData.TaskProp) + " " + syncRemote_updateData_queueBasedTask.GetType().ToString() + " maxQueueSizeWaitHandle and cancelWaitHandle");
                        // waitWH is reset to null so that the second wait holds only the cancel
                        // handle and the update task's handle.
                        waitWH = null;
                        ValneVo.Add(ref waitWH, extRetrieveData_cancelWaitHandle);
                        ValneVo.Add(ref waitWH, syncRemote_submitData_maxQueueSizeWaitHandle);
                        // Second wait, on the update task's handle. Fatal errors are checked and
                        // the next batch is fetched only after both waits return.
                        NORMETOWaitHandle.WaitAny(waitWH);

                        if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                        {
                            // If we are in a UI-requested cancel state, let's just kill it.
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "cancelled, stopping");
                            return;
                        }

                        // A fatal error in the submit stage's tracker is merged into the caller's
                        // tracker and ends the run at once, without stopping or draining either
                        // queue. Non-fatal submit errors are not merged here; they are merged
                        // after the loop.
                        if (syncRemote_submitData_taskData.errorTracker.ContainsFatalError)
                        {
                            extData_syncTask.errorTracker.combineFromOther(syncRemote_submitData_taskData.errorTracker);

                            errStrBuilder = new StringBuilder();
                            errStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in "
                                + MeldeVo.GetEnumDescription(syncRemote_submitData_taskData.TaskProp) + " " + syncRemote_submitData_queueBasedTask.GetType().ToString()).Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(syncRemote_submitData_taskData.errorTracker.print());
                            NORMETOLog.printToLog(errStrBuilder.ToString(), System.Drawing.Color.DarkRed);
                            return;
                        }

                        // The same check for the update stage's tracker. It runs after the submit
                        // check, so when both trackers hold fatal errors, only the submit errors
                        // are merged and logged.
                        if (syncRemote_updateData_taskData.errorTracker.ContainsFatalError)
                        {
                            extData_syncTask.errorTracker.combineFromOther(syncRemote_updateData_taskData.errorTracker);

                            errStrBuilder = new StringBuilder();
                            errStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in "
                                + MeldeVo.GetEnumDescription(syncRemote_updateData_taskData.TaskProp) + " " + syncRemote_updateData_queueBasedTask.GetType().ToString()).Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(syncRemote_updateData_taskData.errorTracker.print());
                            NORMETOLog.printToLog(errStrBuilder.ToString(), System.Drawing.Color.DarkRed);
                            return;
                        }
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "waiting for " +
                        MeldeVo.GetEnumDescription(syncRemote_submitData_taskData.TaskProp) + " " + syncRemote_submitData_queueBasedTask.GetType().ToString() + " to finish");
                    // The submit task is stopped and drained first because submit workers enqueue
                    // into the update task. Once waitUntilComplete returns, every onward item has
                    // been enqueued, and only then is the update task stopped.
                    syncRemote_submitData_queueBasedTask.stop_queueBased();
                    syncRemote_submitData_queueBasedTask.waitUntilComplete(extData_syncTask);
                    // A cancel seen after the submit drain returns before the update task is
                    // stopped or drained.
                    if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                    {
                        // If we are in a UI-requested cancel state, let's just kill it.
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "cancelled, stopping");
                        return;
                    }
                    // Submit errors are merged whether they are fatal or not, so the caller's
                    // tracker also receives the non-fatal ones. The fatal check then covers the
                    // combined tracker, including anything it held before this run began.
                    extData_syncTask.errorTracker.combineFromOther(syncRemote_submitData_taskData.errorTracker);
                    if (extData_syncTask.errorTracker.ContainsFatalError)
                    {
                        errStrBuilder = new StringBuilder();
                        errStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in "
                            + MeldeVo.GetEnumDescription(syncRemote_submitData_taskData.TaskProp) + " " + syncRemote_submitData_queueBasedTask.GetType().ToString()).Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(syncRemote_submitData_taskData.errorTracker.print());
                        NORMETOLog.printToLog(errStrBuilder.ToString(), System.Drawing.Color.DarkRed);
                        return;
                    }
                    
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "waiting for " +
                        MeldeVo.GetEnumDescription(syncRemote_updateData_taskData.TaskProp) + " " + syncRemote_updateData_queueBasedTask.GetType().ToString() + " to finish");
                    // The same stop, wait and merge for the update task. There is no cancel check
                    // between its drain and the merge.
                    syncRemote_updateData_queueBasedTask.stop_queueBased();
                    syncRemote_updateData_queueBasedTask.waitUntilComplete(extData_syncTask);
                    extData_syncTask.errorTracker.combineFromOther(syncRemote_updateData_taskData.errorTracker);
                    // A fatal error here returns before the [END] line, so [END] is logged only by
                    // runs that finish with no cancel and no fatal error.
                    if (extData_syncTask.errorTracker.ContainsFatalError)
                    {
                        errStrBuilder = new StringBuilder();
                        errStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in "
                            + MeldeVo.GetEnumDescription(syncRemote_updateData_taskData.TaskProp) + " " + syncRemote_updateData_queueBasedTask.GetType().ToString()).Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(syncRemote_updateData_taskData.errorTracker.print());
                        NORMETOLog.printToLog(errStrBuilder.ToString(), System.Drawing.Color.DarkRed);
                        return;
                    }
                }
            }

            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "[END]");
        }

        /// <summary>
        /// Builds one batch. It selects up to 100 service actions from
        /// RensaFen.DatabaseLocation.Web that have complete = false, pass the hie_type and
        /// gartelix_id filters and are not in flight. It loads one service row for each distinct
        /// (garteLixId, hieType) pair among them, wraps each action with its service, and adds the
        /// batch's identifiers to the shared in-flight list. All three drivers call it, and the
        /// list comes back through saWrapList.
        /// </summary>
        public static void sync_remote_retrieveData(
            TaskData data, 
            object saInProgressIdentList_lockObj, List<Hl7EntityIdentifier> saInProgressIdentList,
            out List<HL7ServiceActionWrapper> saWrapList)
        {
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "start");

            // saWrapList is set to null first, so a failed select, a cancel before the wrapping
            // loop and an empty service list all leave the caller with null. The drivers treat
            // null as no work left.
            saWrapList = null;
            // The lock object and the list must be the ones the driver shares with its stages. A
            // null for any argument is logged and thrown, and nothing is fetched.
            if (data == null || saInProgressIdentList_lockObj == null || saInProgressIdentList == null)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    "ERROR: critical error, throwing exception",
                    System.Drawing.Color.DarkRed);
                throw new Exception();
            }

            // Keep track of the serviceList and serviceActionList.
            List<HL7Service> serviceList = null;
            List<HL7ServiceAction> serviceActionList = null;

            // Temp list of HL7Services to use.
            List<HL7Service> tempServiceList = null;

            // Procedure to build query conditions for select to find all ServiceActions that are:
            //      complete = false
            //      hie_type != 1
            //      hie_type != 10
            // it should do the following actions:
            // A) complete = false
            HL7ServiceAction saCriteria = new HL7ServiceAction();
            // complete = false is set on the criteria object. Every other filter goes into the
            // condition collection that is passed to the select alongside it.
            saCriteria.complete = false;
            SqlQueryConditionCollection additionalOmmittedColumnValueConditionCollection = new SqlQueryConditionCollection();
            // B) hie_type != 1 and hie_type != 10
            SqlColumn hieTypeSqlColumn = null;
            hieTypeSqlColumn = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
            // hie_type 1 and 10 are left out on every pass, whatever the settings say, as two
            // separate not-equal conditions on the same SqlColumn object.
            additionalOmmittedColumnValueConditionCollection.setColumn(
                new SqlQueryCondition(new SqlColumnValue(hieTypeSqlColumn, 1),
                    SqlQueryCondition.Operator.NotEqualTo));
            additionalOmmittedColumnValueConditionCollection.setColumn(
                new SqlQueryCondition(new SqlColumnValue(hieTypeSqlColumn, 10),
                    SqlQueryCondition.Operator.NotEqualTo));
            // When this setting is on, hie_type 4 is excluded outright, and the gartelix_id
            // setting is never read.
            if (IniSettings.GetIniValue<bool>(IniSettings.Settings.Ignore_Submission_OneHealthPort, null, null))
            {
                // Apply condition: hie_type != 4 (OneHealthPort)
                hieTypeSqlColumn = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
                additionalOmmittedColumnValueConditionCollection.setColumn(
                    new SqlQueryCondition(new SqlColumnValue(hieTypeSqlColumn,
                        4),
                        SqlQueryCondition.Operator.NotEqualTo));
            }
            else
            {
                // Apply conditions:
                // hie_type != 4 AND gartelix_id(IN [ ])
                //  OR
                // hie_type = 4
                string hl7SyncServiceActionIncGarteLixStr = IniSettings.GetIniValue<string>(IniSettings.Settings.Include_GarteLix_IDs, null, null);
                // If this setting is empty, or none of its entries parses to a value of 1 or more,
                // no condition on hie_type 4 or gartelix_id is added. Every gartelix_id is then
                // fetched.
                if (!String.IsNullOrEmpty(hl7SyncServiceActionIncGarteLixStr))
                {
                    // Splits on commas and drops empty entries, so ",," adds nothing. Each
                    // remaining entry then goes through Int32.TryParse, whose default style
                    // accepts leading and trailing white space, so " 12" parses as 12.
                    List<string> garteLixIdSplitList = NORMETOString.Split(hl7SyncServiceActionIncGarteLixStr, new string[] { "," },
                        StringSplitOptions.RemoveEmptyEntries);
                    List<int> garteLixIdIntList = null;
                    if (ValneVo.NotNullOrEmpty(garteLixIdSplitList))
                    {
                        foreach (string garteLixIdSplit in garteLixIdSplitList)
                        {
                            // Find the int value of the entry, continue if it is invalid, or < 1.
                            int garteLixIdInt = 0;
                            // Entries that do not parse, or that are below 1, are skipped.
                            // Example: the setting "3, x,0,,12" splits into "3", " x", "0" and
                            // "12". 3 is kept, " x" fails to parse, 0 is below 1 and 12 is kept,
                            // so the list becomes [3, 12].
                            if ((!Int32.TryParse(garteLixIdSplit, out garteLixIdInt)) ||
                                (garteLixIdInt < 1))
                                continue;
                            // Add it to the list.
                            ValneVo.Add<int>(ref garteLixIdIntList, garteLixIdInt);
                        }
                    }
                    // This branch adds four conditions in a fixed order: the group itself, then
                    // hie_type != 4, hie_type == 4 and gartelix_id IN. The int lists passed with
                    // them tie each one to its place, so they should be changed as one set.
                    if (ValneVo.NotNullOrEmpty(garteLixIdIntList))
                    {
                        // Apply condition group.
                        additionalOmmittedColumnValueConditionCollection.setColumn(
                            new SqlQueryCondition(
                                SqlQueryCondition.ConjunctionOperator.And, true,
                                4),
                            new List<int?> { 4 });

                        // Apply condition: hie_type != 4 (grouped)
                        hieTypeSqlColumn = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
                        additionalOmmittedColumnValueConditionCollection.setColumn(
                            new SqlQueryCondition(new SqlColumnValue(hieTypeSqlColumn,
                                4),
                                SqlQueryCondition.Operator.NotEqualTo,
                                SqlQueryCondition.ConjunctionOperator.And),
                            SqlQueryCondition.ConjunctionOperator.Or,
                            new List<int?> { 5, 0 });

                        // Apply condition: hie_type == 4 (grouped)
                        hieTypeSqlColumn = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
                        additionalOmmittedColumnValueConditionCollection.setColumn(
                            new SqlQueryCondition(new SqlColumnValue(hieTypeSqlColumn,
                                4),
                                SqlQueryCondition.Operator.EqualTo,
                                SqlQueryCondition.ConjunctionOperator.And),
                            SqlQueryCondition.ConjunctionOperator.Or,
                            new List<int?> { 5, 1, 0 });

                        // Apply condition: gartelix_id(IN [ ]) (grouped)
                        SqlColumn garteLixId = new SqlColumn("gartelix_id", SqlColumn.DataType.Int32);
                        // SqlColumnValue receives the IN values as a list of objects, so the
                        // parsed ints are converted first. With the example above, the IN list
                        // holds 3 and 12.
                        List<object> garteLixIdIntList_object = ListUtil.convertListToListOfObject<object>(garteLixIdIntList);
                        additionalOmmittedColumnValueConditionCollection.setColumn(
                            new SqlQueryCondition(new SqlColumnValue(garteLixId,
                                garteLixIdIntList_object), SqlQueryCondition.Operator.In,
                            SqlQueryCondition.ConjunctionOperator.And),
                            SqlQueryCondition.ConjunctionOperator.Or,
                            new List<int?> { 5, 1, 1 });
                    }
                }
            }

            // Checked in both branches above. When this setting is on, hie_type 2 is excluded as
            // well.
            if (IniSettings.GetIniValue<bool>(IniSettings.Settings.Ignore_Submission_KHIE, null, null))
            {
                // Apply condition: hie_type != 2 (KHIE)
                hieTypeSqlColumn = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
                additionalOmmittedColumnValueConditionCollection.setColumn(
                    new SqlQueryCondition(new SqlColumnValue(hieTypeSqlColumn,
                        2),
                        SqlQueryCondition.Operator.NotEqualTo));
            }

            // The shared list is copied under the lock, and the lock is released at once, so the
            // query is built from a snapshot while workers keep removing identifiers. An
            // identifier released after the copy is still left out of this pass but can be
            // selected again on a later one.
            List<Hl7EntityIdentifier> saInProgressIdentList_temp = null;
            lock (saInProgressIdentList_lockObj)
            {
                saInProgressIdentList_temp = ValneVo.getNewList(saInProgressIdentList);
            }
            if (ValneVo.NotNullOrEmpty(saInProgressIdentList_temp))
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    "saInProgressIdentList_temp.Count: " + ValneVo.getCount(saInProgressIdentList_temp));

                // First the table indexes of the in-flight identifiers are gathered. Then one id
                // NOT IN condition is added per table index and passed along with that index.
                // Example: in-flight (3,10), (3,11) and (7,5) give "id not in (10, 11)" for table
                // index 3 and "id not in (5)" for table index 7.
                List<long> ralnedorTableIndexList_isInProgress = null;
                for (int i = 0; i < saInProgressIdentList_temp.Count; i++)
                {
                    Hl7EntityIdentifier entIdent = saInProgressIdentList_temp[i];
                    ValneVo.InsertIntoSortedList(
                        ref ralnedorTableIndexList_isInProgress, entIdent.tableIndex, NORMETOLong.CompareNormal(), -1);
                }
                foreach (long tableIndex_isInProgress in ralnedorTableIndexList_isInProgress)
                {
                    // Identify criteria.
                    Hl7EntityIdentifier saCriteriaIdent = new Hl7EntityIdentifier(tableIndex_isInProgress, 0);
                    List<Hl7EntityIdentifier> saInProgressIdentList_matchingRalnedorTableId = ValneVo.SearchList_GetAllMatching(
                        saCriteriaIdent,
                        saInProgressIdentList_temp, Hl7EntityIdentifier.CompareTableIndex());
                    if (ValneVo.NotNullOrEmpty(saInProgressIdentList_matchingRalnedorTableId))
                    {
                        // Ids for one table are inserted into a sorted list and converted to
                        // objects for the NOT IN value, the same way the gartelix_id list is
                        // converted above.
                        List<long> idsInProgessToOmmit = null;
                        foreach (Hl7EntityIdentifier saIn_progress_matchingRalnedorTableId in saInProgressIdentList_matchingRalnedorTableId)
                            ValneVo.InsertIntoSortedList(ref idsInProgessToOmmit, saIn_progress_matchingRalnedorTableId.id, NORMETOLong.CompareNormal());
                        List<object> idsInProgessToOmmit_object = ListUtil.convertListToListOfObject<object>(idsInProgessToOmmit);
                        additionalOmmittedColumnValueConditionCollection.setColumn(
                            new SqlQueryCondition(new SqlColumnValue(new SqlColumn("id", SqlColumn.DataType.Int64), idsInProgessToOmmit_object),
                                SqlQueryCondition.Operator.NotIn, tableIndex_isInProgress));
                    }
                }
            }

            // The select runs against RensaFen.DatabaseLocation.Web with the row cap of 100. A
            // false return is only logged, and the method then ends with saWrapList still null.
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "retrieving unprocessed ServiceActions: start");

            // Select all unprocessed ServiceActions.
            if (!NORMETOAdmin.Admin.hl7ServiceActionSelect(
                RensaFen.DatabaseLocation.Web, true,
                false, syncNotComplete_max_serviceAction_queryLimit,
                saCriteria,
                null, additionalOmmittedColumnValueConditionCollection,
                true,
                out serviceActionList))
            {
                // Dump to the console, but no need to return out.
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    "could not find any unprocessed ServiceActions",
                    System.Drawing.Color.DarkGoldenrod);
            }
            else
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    "retrieving unprocessed ServiceActions: complete");

                // From here on, saCriteria serves only as a search key for the per-table log
                // counts; the query criteria it held before are no longer needed.
                saCriteria = new HL7ServiceAction();

                // Sort the ServiceActionList.
                ValneVo.Sort(ref serviceActionList,
                    HL7BaseEntity.CompareRalnedorTableIndexAndId());
                // This table-index list and the per-table loop after it only produce log lines
                // with a count per table; nothing built here is used later. An action with a null
                // tableIndex is counted under 0.
                List<long> saTableIndexList = null;
                foreach (HL7ServiceAction serviceAction in serviceActionList)
                {
                    if (ThreadWrapper.cancelled(data.threadWrap))
                        // If we are in a UI-requested cancel state, let's just kill it.
                        return;

                    long saTableIndex = 0;
                    if (serviceAction.tableIndex != null)
                        saTableIndex = (long)serviceAction.tableIndex;

                    ValneVo.InsertIntoSortedList(ref saTableIndexList, saTableIndex,
                        NORMETOLong.CompareNormal(), -1);
                }
                if (ValneVo.NotNullOrEmpty(saTableIndexList))
                {
                    foreach (long saTableIndex in saTableIndexList)
                    {
                        if (ThreadWrapper.cancelled(data.threadWrap))
                            // If we are in a UI-requested cancel state, let's just kill it.
                            return;
                        saCriteria.tableIndex = saTableIndex;
                        List<HL7ServiceAction> serviceActionList_tableIndexMatch = ValneVo.SearchList_GetAllMatching(saCriteria,
                            serviceActionList, (HL7ServiceAction.CompareTableIndex()));
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + 
                            "unprocessed ServiceActions from table " + saTableIndex.ToString() + ", COUNT: " +
                            ValneVo.getCount(serviceActionList_tableIndexMatch));
                    }
                }
                // tempServiceList becomes the criteria for the service query. active = true is set
                // here and not in the local retrieve variants, so only this method adds it to the
                // service select.
                foreach (HL7ServiceAction serviceAction in serviceActionList)
                {
                    if (ThreadWrapper.cancelled(data.threadWrap))
                        // If we are in a UI-requested cancel state, let's just kill it.
                        return;

                    // Record a distinct list of all (GarteLixId, HieType) combinations.
                    HL7Service service = new HL7Service();
                    service.garteLixId = serviceAction.garteLixId;
                    service.hieType = serviceAction.hieType;
                    service.active = true;
                    ValneVo.InsertIntoSortedList(ref tempServiceList, service,
                        HL7Service.CompareGarteLixIdAndHieType());
                }

                if (ThreadWrapper.cancelled(data.threadWrap))
                    // If we are in a UI-requested cancel state, let's just kill it.
                    return;

                // Setup Service List -- a select query by every unique (GarteLixId, HieType) combo per all actions
                //      selected above.
                if (ValneVo.NotNullOrEmpty(tempServiceList))
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "retrieving associated Services");
                    // There is one select per distinct (garteLixId, hieType) pair, each with a
                    // limit of 1. Only the first row returned is used, so a second service row for
                    // the same pair is never picked up.
                    foreach (HL7Service serviceCriteria in tempServiceList)
                    {
                        if (ThreadWrapper.cancelled(data.threadWrap))
                            // If we are in a UI-requested cancel state, let's just kill it.
                            return;

                        // Define a list of HL7Services to store the attempted retrieved service corresponding to
                        //      the current unique service from tempServiceList.
                        List<HL7Service> tempCurrentSelectedServiceList = null;

                        // Find the service with criteria matching serviceAction, append it to List<Service> servicesToSend.
                        if (!NORMETOAdmin.Admin.hl7ServiceSelect(
                            RensaFen.DatabaseLocation.Web, true,
                            null,
                            1,
                            serviceCriteria,
                            out tempCurrentSelectedServiceList))
                        {
                            // A pair with no service row is only logged here, but any action with
                            // that pair later makes the wrapping loop throw. Example: actions with
                            // pairs (3, 5) and (4, 5), where only (3, 5) has a service.
                            // serviceList is not empty, so the loop runs, and the first (4, 5)
                            // action throws. No wrapper from this batch reaches the caller, and
                            // nothing is marked in flight.
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                                "failed to find service for criteriaService, continuing",
                                System.Drawing.Color.DarkRed);
                        }
                        else
                        {
                            // Append the newly found Service to the list of Services.
                            ValneVo.InsertIntoSortedList(ref serviceList, tempCurrentSelectedServiceList[0],
                                HL7Service.CompareTableIndexAndId());
                        }
                    }

                    if (ValneVo.NotNullOrEmpty(serviceList))
                    {
                        foreach (HL7Service service in serviceList)
                        {
                            if (ThreadWrapper.cancelled(data.threadWrap))
                                // If we are in a UI-requested cancel state, let's just kill it.
                                return;

                            // Fills each service's hieSystem; the returned bool is not checked.
                            // sync_remote_submitData looks up its own HIESystem from saWrap.s for
                            // every item.
                            HIESystem.getSystemForHL7Service(service, out service.hieSystem);
                        }
                    }
                }

                // When no pair found a service row, the method returns with saWrapList null. The
                // driver then stamps completion and ends the run, even though actions were
                // selected.
                if (!ValneVo.NotNullOrEmpty(serviceList))
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        "ServiceList is empty, stopping",
                        System.Drawing.Color.DarkRed);
                }
                else
                {
                    if (ThreadWrapper.cancelled(data.threadWrap))
                        // If we are in a UI-requested cancel state, let's just kill it.
                        return;

                    // Construct of List for ServiceActionWrap.
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        "creating ServiceActionWrapList from Services and ServiceActions");
                    // Sort serviceList, so that ValneVo.SearchList_GetFirstMatching() below works with
                    // its proper search comparison function.
                    ValneVo.Sort(ref serviceList, HL7Service.CompareGarteLixIdAndHieType());
                    // The batch's identifiers go into a local list first and are merged into the
                    // shared list only after every action is wrapped. A throw or a cancel partway
                    // through therefore leaves the shared list unchanged.
                    List<Hl7EntityIdentifier> saInProgressIdentList_new = null;
                    foreach (HL7ServiceAction serviceAction in serviceActionList)
                    {
                        if (ThreadWrapper.cancelled(data.threadWrap))
                            // If we are in a UI-requested cancel state, let's just kill it.
                            return;

                        // An action without hieType or garteLixId cannot be paired with a
                        // service. The exception aborts the whole fetch, not just this action.
                        if (serviceAction.hieType == null || serviceAction.garteLixId == null)
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                                "ServiceAction HieType or GarteLixId is invalid",
                                System.Drawing.Color.DarkRed);
                            throw new Exception();
                        }
                        HL7Service assocService = new HL7Service();
                        assocService.garteLixId = serviceAction.garteLixId;
                        assocService.hieType = serviceAction.hieType;
                        // Searched with the comparer serviceList was just sorted by. A null result
                        // means the service select found no row for this action's pair.
                        HL7Service foundAssocService = ValneVo.SearchList_GetFirstMatching(assocService,
                            serviceList,
                            HL7Service.CompareGarteLixIdAndHieType());
                        if (foundAssocService == null)
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                                "failed to find matching Service for ServiceAction",
                                System.Drawing.Color.DarkRed);
                            throw new Exception();
                        }

                        // Wrappers are added in serviceActionList order, which is sorted by table
                        // index and id, and that is the order in which the driver enqueues them.
                        HL7ServiceActionWrapper saWrapper = new HL7ServiceActionWrapper(foundAssocService, serviceAction);
                        ValneVo.Add(ref saWrapList, saWrapper);

                        // The identifier is built from the action's tableIndex and id. Workers
                        // later remove it by matching both fields with CompareTableIndexAndId.
                        Hl7EntityIdentifier saInProgressIdent = new Hl7EntityIdentifier((long)serviceAction.tableIndex, (long)serviceAction.id);
                        ValneVo.InsertIntoSortedList(ref saInProgressIdentList_new, saInProgressIdent, Hl7EntityIdentifier.CompareTableIndexAndId());
                    }

                    if (ThreadWrapper.cancelled(data.threadWrap))
                        // If we are in a UI-requested cancel state, let's just kill it.
                        return;

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        "adding ServiceActions identification to ServiceActinProgressIdentifierList");
                    // Merged under the shared lock; from here on, the next query leaves these ids
                    // out until a worker releases them. The cancel check just above runs first, so
                    // a cancel there returns a filled saWrapList without marking it in flight.
                    lock (saInProgressIdentList_lockObj)
                    {
                        ValneVo.InsertListIntoSortedList(ref saInProgressIdentList, saInProgressIdentList_new,
                            Hl7EntityIdentifier.CompareTableIndexAndId(), false);
                    }
                }
            }
        }

        /// <summary>
        /// Submit-stage worker, run once per SyncData_Remote_SubmitData_QueueItem. It looks up the
        /// HIESystem for saWrap.s and drops the item when the service's TestingMode and the app's
        /// HieModeProp meet the skip rule. Otherwise it sends the action and, on success, flags it
        /// for writing; the wrapper then goes on to the update stage. On a mode skip or a failed
        /// send, it releases the identifier itself and does not pass the item on.
        /// </summary>
        public static void sync_remote_submitData(NORMETOTaskData data, QueueItem queueItem)
        {
            if (data == null || !(data is TaskData) ||
                queueItem == null || !(queueItem is Hl7Sync_Task.SyncData_Remote_SubmitData_QueueItem))
                throw new Exception();

            TaskData extData_syncTask = (TaskData)data;
            SyncData_Remote_SubmitData_QueueItem extData_syncData = (SyncData_Remote_SubmitData_QueueItem)queueItem;

            StringBuilder errStrBuilder = null;

            // The worker needs the shared lock and list, the onward UpdateDataTask, and a wrapper
            // whose s and sa are set. If any of these is missing, the item is counted and a bare
            // Exception is thrown, and any identifier it had stays in the shared list.
            if (extData_syncTask == null || 
                extData_syncTask.ServiceAction_inProgress_identifierList_lockObj == null ||
                extData_syncTask.ServiceAction_inProgress_identifierList == null ||
                extData_syncTask.UpdateDataTask == null ||
                extData_syncData == null ||
                extData_syncData.saWrap == null || extData_syncData.saWrap.s == null || extData_syncData.saWrap.sa == null)
            {
                Interlocked.Increment(ref sync_remote_submitData_completeCount);

                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    "ERROR: critical error, throwing exception");
                throw new Exception();
            }

            // Setup my HIESystem.
            HIESystem mySystem = null;
            // The HIESystem is looked up again from saWrap.s for each item, rather than reusing
            // the hieSystem filled during retrieve. If the lookup fails, the item is counted and
            // an exception is thrown.
            if (!HIESystem.getSystemForHL7Service(extData_syncData.saWrap.s, out mySystem))
            {
                Interlocked.Increment(ref sync_remote_submitData_completeCount);

                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    "ERROR: critical error (2), throwing exception");
                throw new Exception();
            }


            // TestingMode is read from the Settings element of saWrap.s.xml. A missing or empty
            // Settings element leaves it false, which falls into the second clause of the test
            // below whenever HieModeProp equals Production.
            bool serviceIsTestingMode = false;
            string serviceSettingsXml = CNIcomponent.getStrFromXML(extData_syncData.saWrap.s.xml, "Settings");
            if (!String.IsNullOrEmpty(serviceSettingsXml))
                serviceIsTestingMode = CNIcomponent.getBoolFromXML(serviceSettingsXml, "TestingMode");

            // skip service when app.hie_mode=1 and testing mode service=1 or app.hie_mode=0 and testing mode service=0
            if ((serviceIsTestingMode && RensaFen.getAppInfo().HieModeProp.Equals(RensaFen.HieMode.Testing)) ||
                (!serviceIsTestingMode && RensaFen.getAppInfo().HieModeProp.Equals(RensaFen.HieMode.Production))
                )
            {
                // The identifier is released under the shared lock and the item is counted. The
                // item is not passed to the update stage, so its row keeps complete = false in the
                // database.
                lock (extData_syncTask.ServiceAction_inProgress_identifierList_lockObj)
                {
                    Hl7EntityIdentifier saIdent = new Hl7EntityIdentifier((long)extData_syncData.saWrap.sa.tableIndex, (long)extData_syncData.saWrap.sa.id);
                    ValneVo.RemoveAllMatching(saIdent, extData_syncTask.ServiceAction_inProgress_identifierList,
                        Hl7EntityIdentifier.CompareTableIndexAndId());
                }

                Interlocked.Increment(ref sync_remote_submitData_completeCount);

                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    "WARNING: skipping ServiceAction with Service (" + extData_syncData.saWrap.s.name + ")  in different mode",
                    System.Drawing.Color.DarkGoldenrod);

                // False, no need to enqueue
                return;
            }

            // The try covers the cancel check, the send and the flag setting. An exception is
            // logged, and control falls through to the count and the enqueue below without the two
            // flags being set here.
            try
            {
                // Keep checking for cancellation.
                if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                    // If we are in a UI-requested cancel state, let's just kill it.
                    return;

                // Send message based on the saWrap that was enqueued to us.
                HIESystem.SendMessage_Wrapper sendMessage_wrapper = new HIESystem.SendMessage_Wrapper(extData_syncTask.threadWrap, extData_syncTask.errorTracker, extData_syncData.nowDate);
                // The identifier is released only when the send fails and sa.dataInvalid is false.
                // A failed send with dataInvalid true falls through and is flagged like a success.
                // Example: send false with dataInvalid false means released, counted and no update
                // item; send false with dataInvalid true means complete = true, later written by
                // the update stage.
                if (!mySystem.sendMessages(sendMessage_wrapper, extData_syncData.saWrap) && !extData_syncData.saWrap.sa.dataInvalid)
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        "ERROR: failed to submit ServiceAction data to HIE",
                        System.Drawing.Color.DarkRed);

                    lock (extData_syncTask.ServiceAction_inProgress_identifierList_lockObj)
                    {
                        Hl7EntityIdentifier saIdent = new Hl7EntityIdentifier((long)extData_syncData.saWrap.sa.tableIndex, (long)extData_syncData.saWrap.sa.id);
                        ValneVo.RemoveAllMatching(saIdent, extData_syncTask.ServiceAction_inProgress_identifierList,
                            Hl7EntityIdentifier.CompareTableIndexAndId());
                    }

                    Interlocked.Increment(ref sync_remote_submitData_completeCount);

                    // False, no need to enqueue
                    return;
                }

                // Tag the action as complete, to be saved by the update task.
                extData_syncData.saWrap.sa.complete = true;
                // These two flags hand the item to the update stage. The update stage writes the
                // row only when shouldInsertOrUpdate is true, and once written, complete = true
                // keeps the row out of later complete = false queries.
                extData_syncData.saWrap.sa.shouldInsertOrUpdate = true;
            }
            catch (Exception e)
            {
                errStrBuilder = new StringBuilder();
                errStrBuilder.Append("Exception: " + e.Message.ToString());
                if (e.InnerException != null)
                    errStrBuilder.Append(Environment.NewLine).Append("InnerException: " + e.InnerException.Message.ToString());
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    "ERROR: " + errStrBuilder.ToString(),
                    System.Drawing.Color.DarkRed);
            }

            // Reached after a success, a dataInvalid fall-through or a caught exception, and each
            // of these is counted once here. The COUNT logged is the process-wide total, not this
            // run's.
            Interlocked.Increment(ref sync_remote_submitData_completeCount);
            Interlocked.Read(ref sync_remote_submitData_completeCount);
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                mySystem.GetType().ToString() + ".sendMessages() complete, COUNT: " + sync_remote_submitData_completeCount.ToString(),
                System.Drawing.Color.DarkGreen);

            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                "enqueuing ServiceActionWrap for submitted data to" +
                MeldeVo.GetEnumDescription(extData_syncTask.UpdateDataTaskData.TaskProp) + " " + extData_syncTask.UpdateDataTask.GetType().ToString());
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                MeldeVo.GetEnumDescription(Task.Sync_Remote_UpdateData) + " QUEUE COUNT: " + extData_syncTask.UpdateDataTask.CurrentTotalQueueCount.ToString());
            // Every path that reaches this line passes the same wrapper to the update stage,
            // including a caught exception, where this method set no flags. The update worker
            // decides from shouldInsertOrUpdate whether to write the row or only release the
            // identifier.
            extData_syncTask.UpdateDataTask.enqueueTask_queueBased(extData_syncTask.UpdateDataTaskData,
                new SyncData_Remote_UpdateData_QueueItem(extData_syncData.saWrap));
        }

        /// <summary>
        /// Update-stage worker. It writes a processed action back to RensaFen.DatabaseLocation.Web
        /// and, in every branch after the cancel checks, releases its identifier from the shared
        /// list. With shouldInsertOrUpdate false it only releases. With it true, it first inserts
        /// sa.submission when there is one, and updates the action only if that insert succeeded.
        /// </summary>
        public static void sync_remote_updateData(NORMETOTaskData data, QueueItem queueItem)
        {
            if (data == null || !(data is TaskData) ||
                queueItem == null || !(queueItem is Hl7Sync_Task.SyncData_Remote_UpdateData_QueueItem))
                throw new Exception();

            TaskData extData_syncTask = (TaskData)data;
            SyncData_Remote_UpdateData_QueueItem extData_syncData = (SyncData_Remote_UpdateData_QueueItem)queueItem;

            // Needs the shared lock and list and a wrapper whose s and sa are set; otherwise the
            // item is counted and an exception is thrown. UpdateDataTask is not required here
            // because nothing is enqueued from this stage.
            if (extData_syncTask == null || 
                extData_syncTask.ServiceAction_inProgress_identifierList_lockObj == null ||
                extData_syncTask.ServiceAction_inProgress_identifierList == null ||
                extData_syncData == null ||
                extData_syncData.saWrap == null || extData_syncData.saWrap.s == null || extData_syncData.saWrap.sa == null)
            {
                Interlocked.Increment(ref sync_remote_updateData_completeCount);

                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    "ERROR: critical error, throwing exception");
                throw new Exception();
            }

            // A cancel returns before the release and the count, so the identifier stays in the
            // shared list; that list belongs to one run only.
            if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                // If we are in a UI-requested cancel state, let's just kill it.
                return;

            HL7ServiceAction sa = extData_syncData.saWrap.sa;

            if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                // If we are in a UI-requested cancel state, let's just kill it.
                return;

            if (!sa.shouldInsertOrUpdate)
            {
                // If false, remove the identifier from ins progress and complete.
                lock (extData_syncTask.ServiceAction_inProgress_identifierList_lockObj)
                {
                    Hl7EntityIdentifier saIdent = new Hl7EntityIdentifier((long)extData_syncData.saWrap.sa.tableIndex, (long)extData_syncData.saWrap.sa.id);
                    ValneVo.RemoveAllMatching(saIdent, extData_syncTask.ServiceAction_inProgress_identifierList,
                        Hl7EntityIdentifier.CompareTableIndexAndId());
                }
                lock (extData_syncTask.ServiceAction_inProgress_identifierList_lockObj)
                {
                    Hl7EntityIdentifier saIdent = new Hl7EntityIdentifier((long)extData_syncData.saWrap.sa.tableIndex, (long)extData_syncData.saWrap.sa.id);
                    ValneVo.RemoveAllMatching(saIdent, extData_syncTask.ServiceAction_inProgress_identifierList,
                        Hl7EntityIdentifier.CompareTableIndexAndId());
                }

                // Counted once for an item that needed no write.
                Interlocked.Increment(ref sync_remote_updateData_completeCount);
            }
            else
            {
                // Submit the submission entry first.
                if (sa.submission != null && !sa.submission.sqlInsert<hl7_submission>())
                {
                    // The submission row is inserted before the action update, so a failed insert
                    // leaves the action unwritten and still incomplete in the database. Its
                    // identifier is released, so a later pass or run can select it again.
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        "ERROR: failed to insert Hl7Submission for ServiceAction" + sa.print() + " after submission",
                        System.Drawing.Color.DarkRed);

                    // If we failed, just remove the saIdent.
                    lock (extData_syncTask.ServiceAction_inProgress_identifierList_lockObj)
                    {
                        Hl7EntityIdentifier saIdent = new Hl7EntityIdentifier((long)extData_syncData.saWrap.sa.tableIndex, (long)extData_syncData.saWrap.sa.id);
                        ValneVo.RemoveAllMatching(saIdent, extData_syncTask.ServiceAction_inProgress_identifierList,
                            Hl7EntityIdentifier.CompareTableIndexAndId());
                    }
                    lock (extData_syncTask.ServiceAction_inProgress_identifierList_lockObj)
                    {
                        Hl7EntityIdentifier saIdent = new Hl7EntityIdentifier((long)extData_syncData.saWrap.sa.tableIndex, (long)extData_syncData.saWrap.sa.id);
                        ValneVo.RemoveAllMatching(saIdent, extData_syncTask.ServiceAction_inProgress_identifierList,
                            Hl7EntityIdentifier.CompareTableIndexAndId());
                    }

                    Interlocked.Increment(ref sync_remote_updateData_completeCount);
                }
                else
                {
                    // Then publish the service action, now with updated info.
                    if (!NORMETOAdmin.Admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Web, sa))
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                            "ERROR: failed to update ServiceAction" + sa.print() + " after submission",
                            System.Drawing.Color.DarkRed);

                    // A failed update is only logged. The identifier is released either way, so if
                    // the row was not written, it can be selected again later.
                    lock (extData_syncTask.ServiceAction_inProgress_identifierList_lockObj)
                    {
                        Hl7EntityIdentifier saIdent = new Hl7EntityIdentifier((long)extData_syncData.saWrap.sa.tableIndex, (long)extData_syncData.saWrap.sa.id);
                        ValneVo.RemoveAllMatching(saIdent, extData_syncTask.ServiceAction_inProgress_identifierList,
                            Hl7EntityIdentifier.CompareTableIndexAndId());
                    }

                    // Counted once per action that reached the update call. The COUNT logged is
                    // the process-wide total since the process started.
                    Interlocked.Increment(ref sync_remote_updateData_completeCount);
                    Interlocked.Read(ref sync_remote_updateData_completeCount);
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        " complete, COUNT: " + sync_remote_updateData_completeCount.ToString(),
                        System.Drawing.Color.DarkGreen);
                }
            }
        }

        /// <summary>
        /// Runs the same pipeline as sync_remote, behind a time gate. It builds its stages from
        /// sync_remote_submitData and sync_remote_updateData and fetches with
        /// sync_remote_retrieveData, so it uses the Web location and the same filters. It skips the
        /// run when it is before 18:00 and the LastSyncIncomplete_Complete_DateTime stamp is less
        /// than 24 hours old, unless HL7_Incomplete_AlwaysSync, the app's Hl7SyncDebug flag or
        /// AlwaysSyncIncomplete is set.
        /// </summary>
        public static void sync_local(NORMETOTaskData data)
        {
            if (data == null || !(data is TaskData))
                throw new Exception();

            TaskData extData_syncTask = (TaskData)data;

            //StringBuilder
            StringBuilder errStrBuilder = null;

            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                "start");

            // Either HL7_Incomplete_AlwaysSync or the app's Hl7SyncDebug flag bypasses the whole
            // gate, and in that case the Hl7SyncData XML is not even read.
            if (!IniSettings.GetIniValue<bool>(IniSettings.Settings.HL7_Incomplete_AlwaysSync, null, null) &&
                !RensaFen.getAppInfo().Hl7SyncDebug)
            {
                // The cutoff is 18:00 on the same calendar day as now, so from 18:00 until
                // midnight the gate always lets the run through.
                DateTime now = NORMETOClock.getNow();

                // Set a time of 18:00 to compare, on the current day.
                DateTime closestStartDate_atMidnight = new DateTime(now.Year, now.Month, now.Day, 18, 0, 0);

                string syncSettings = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData);
                bool syncIncomplete_alwaysSync = false;
                DateTime? syncIncomplete_prevComplete = null;
                // An empty Hl7SyncData string keeps both defaults: AlwaysSyncIncomplete is false
                // and there is no stamp. With no stamp, the gate lets the run through.
                if (!String.IsNullOrEmpty(syncSettings))
                {
                    syncIncomplete_alwaysSync = CNIcomponent.getBoolFromXML(syncSettings, "AlwaysSyncIncomplete");
                    syncIncomplete_prevComplete = CNIcomponent.getDateFromXML(syncSettings, "LastSyncIncomplete_Complete_DateTime", "yyyyMMddHHmmss");
                }

                if (!syncIncomplete_alwaysSync)
                {
                    TimeSpan? sinceLastSyncComplete = null;
                    // A stamp later than now leaves sinceLastSyncComplete null, so such a stamp
                    // never blocks a run.
                    if (syncIncomplete_prevComplete != null && now >= (DateTime)syncIncomplete_prevComplete)
                        sinceLastSyncComplete = now - (DateTime)syncIncomplete_prevComplete;

                    // Example: at 15:00 with a stamp 10 hours old, 10 < 24 before 18:00, so the
                    // run is skipped. With the same stamp at 18:30 the run goes ahead, and at
                    // 15:00 with a stamp 30 hours old it goes ahead as well.
                    if (now < closestStartDate_atMidnight && sinceLastSyncComplete != null && ((TimeSpan)sinceLastSyncComplete).TotalHours < 24)
                        // Before 6:00 PM and already synced within the last 24 hours, don't run.
                        return;
                }
            }

            // As in sync_remote, both tasks are disposed on every exit from these blocks, the
            // inner update task first.
            using (Hl7Sync_Task syncLocal_submitData_queueBasedTask = new Hl7Sync_Task(true))
            {
                using (Hl7Sync_Task syncLocal_updateData_queueBasedTask = new Hl7Sync_Task(true))
                {
                    // A fresh lock and list per run, shared only by this run's retrieve calls and
                    // its two stages.
                    object saInProgressIdentList_lockObj = new object();
                    List<Hl7EntityIdentifier> saInProgressIdentList = new List<Hl7EntityIdentifier>();

                    // The cancel handle is shared the same way as in sync_remote: set on
                    // threadWrap, passed by ref to both tasks and waited on in every WaitAny.
                    WaitHandle extRetrieveData_cancelWaitHandle = new ManualResetEvent(false);
                    extData_syncTask.threadWrap.cancelWaitHandle = extRetrieveData_cancelWaitHandle;

                    // The stage data is built update-first, because the submit data takes the
                    // update task and its data.
                    TaskData syncLocal_updateData_taskData = new TaskData(
                        new NORMETOTaskData.TaskAction_QueueBased(sync_remote_updateData),
                        extData_syncTask.threadWrap,
                        Task.Sync_Remote_UpdateData,
                        saInProgressIdentList_lockObj, saInProgressIdentList);
                    TaskData syncLocal_submitData_taskData = new TaskData(
                        new NORMETOTaskData.TaskAction_QueueBased(sync_remote_submitData),
                        extData_syncTask.threadWrap,
                        Task.Sync_Remote_SubmitData,
                        saInProgressIdentList_lockObj, saInProgressIdentList,
                        syncLocal_updateData_queueBasedTask, syncLocal_updateData_taskData);

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "starting " + 
                        MeldeVo.GetEnumDescription(syncLocal_submitData_taskData.TaskProp) + " " + syncLocal_submitData_queueBasedTask.GetType().ToString() + " queue threads");
                    WaitHandle extRetrieveData_maxQueueSizeWaitHandle = null;
                    // The submit task starts first and the update task second; both are running
                    // before the loop enqueues the first batch.
                    syncLocal_submitData_queueBasedTask.runTask_queueBased(syncLocal_submitData_taskData,
                        NORMETOTask.QueueType.Queue,
                        ref extRetrieveData_cancelWaitHandle,
                        ref extRetrieveData_maxQueueSizeWaitHandle,
                        null, maxQueueSize, null, 0, null);
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "starting " +
                        MeldeVo.GetEnumDescription(syncLocal_updateData_taskData.TaskProp) + " " + syncLocal_updateData_queueBasedTask.GetType().ToString() + " queue thread");
                    WaitHandle syncRemote_submitData_maxQueueSizeWaitHandle = null;
                    syncLocal_updateData_queueBasedTask.runTask_queueBased(syncLocal_updateData_taskData,
                        NORMETOTask.QueueType.Queue,
                        ref extRetrieveData_cancelWaitHandle,
                        ref syncRemote_submitData_maxQueueSizeWaitHandle,
                        1, maxQueueSize, null, 0, null);
                    // Same pass structure as sync_remote, except that the cancel returns in this
                    // loop write no log line.
                    while (!RensaFen.ApplicationEnding)
                    {
                        if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                            // If we are in a UI-requested cancel state, let's just kill it.
                            return;

                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "starting loop");

                        DateTime now = NORMETOClock.getNow();

                        List<HL7ServiceActionWrapper> saWrapList = null;
                        // Uses the same Web-location retrieve and filters as sync_remote. It
                        // throws for an action with no matching service, and this method does not
                        // catch that exception.
                        sync_remote_retrieveData(
                            extData_syncTask, saInProgressIdentList_lockObj, saInProgressIdentList,
                            out saWrapList);

                        // A null list ends the run here and writes the completion stamp that this
                        // method's own time gate reads on its next call.
                        if (!ValneVo.NotNullOrEmpty(saWrapList))
                        {
                            // If there are no unprocessed HL7ServiceActions, then break.
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                                "could not find any unprocessed ServiceActions, stopping sync",
                                System.Drawing.Color.DarkGoldenrod);

                            // INI: LastSyncIncomplete_Complete_DateTime
                            DateTime lastSyncCompleteTime = NORMETOClock.getNow();
                            // Writes the same element that sync_remote writes, so completed
                            // sync_remote runs also count toward this method's gate.
                            string syncXmlStr = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData);
                            syncXmlStr = CNIcomponent.updateXML(syncXmlStr, "LastSyncIncomplete_Complete_DateTime", 
                                lastSyncCompleteTime.ToString("yyyyMMddHHmmss"));
                            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData, syncXmlStr);

                            // break, so the drain steps after the loop still run for the items
                            // already queued.
                            break;
                        }

                        if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                            // If we are in a UI-requested cancel state, let's just kill it.
                            return;

                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "enqueuing ServiceActionWraps to" +
                            MeldeVo.GetEnumDescription(syncLocal_submitData_taskData.TaskProp) + " " + syncLocal_submitData_queueBasedTask.GetType().ToString());
                        // Always true here, after the empty check above.
                        if (ValneVo.NotNullOrEmpty(saWrapList))
                        {
                            foreach (HL7ServiceActionWrapper saWrap in saWrapList)
                                syncLocal_submitData_queueBasedTask.enqueueTask_queueBased(syncLocal_submitData_taskData,
                                    new SyncData_Remote_SubmitData_QueueItem(saWrap, now));
                        }

                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "waiting on " + 
                            MeldeVo.GetEnumDescription(syncLocal_submitData_taskData.TaskProp) + " " + syncLocal_submitData_queueBasedTask.GetType().ToString() + " maxQueueSizeWaitHandle and cancelWaitHandle");
                        // Waits for cancel or the submit task's size handle, then for cancel or
                        // the update task's size handle, before checking errors and fetching
                        // again.
                        List<WaitHandle> waitWH = null;
                        ValneVo.Add(ref waitWH, extRetrieveData_cancelWaitHandle);
                        ValneVo.Add(ref waitWH, extRetrieveData_maxQueueSizeWaitHandle);
                        NORMETOWaitHandle.WaitAny(waitWH);

                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "waiting on " + 
                            MeldeVo.GetEnumDescription(syncLocal_updateData_taskData.TaskProp) + " " + syncLocal_updateData_queueBasedTask.GetType().ToString() + " maxQueueSizeWaitHandle and cancelWaitHandle");
                        waitWH = null;
                        ValneVo.Add(ref waitWH, extRetrieveData_cancelWaitHandle);
                        ValneVo.Add(ref waitWH, syncRemote_submitData_maxQueueSizeWaitHandle);
                        NORMETOWaitHandle.WaitAny(waitWH);

                        // A fatal error in either stage's tracker is merged and ends the run at
                        // once, without draining the queues. No cancel check comes between the
                        // waits and this test; a cancel that woke the waits is caught at the top
                        // of the next pass.
                        if (syncLocal_submitData_taskData.errorTracker.ContainsFatalError)
                        {
                            extData_syncTask.errorTracker.combineFromOther(syncLocal_submitData_taskData.errorTracker);

                            errStrBuilder = new StringBuilder();
                            errStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in "
                                + MeldeVo.GetEnumDescription(syncLocal_submitData_taskData.TaskProp) + " " + syncLocal_submitData_queueBasedTask.GetType().ToString()).Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(syncLocal_submitData_taskData.errorTracker.print());
                            NORMETOLog.printToLog(errStrBuilder.ToString(), 
                                System.Drawing.Color.DarkRed);
                            return;
                        }

                        if (syncLocal_updateData_taskData.errorTracker.ContainsFatalError)
                        {
                            extData_syncTask.errorTracker.combineFromOther(syncLocal_updateData_taskData.errorTracker);

                            errStrBuilder = new StringBuilder();
                            errStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in "
                                + MeldeVo.GetEnumDescription(syncLocal_updateData_taskData.TaskProp) + " " + syncLocal_updateData_queueBasedTask.GetType().ToString()).Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(syncLocal_updateData_taskData.errorTracker.print());
                            NORMETOLog.printToLog(errStrBuilder.ToString(),
                                System.Drawing.Color.DarkRed);
                            return;
                        }
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "waiting for " +
                        MeldeVo.GetEnumDescription(syncLocal_submitData_taskData.TaskProp) + " " + syncLocal_submitData_queueBasedTask.GetType().ToString() + " to finish");
                    // The submit task is drained before the update task, for the same reason as in
                    // sync_remote: submit workers enqueue into the update task.
                    syncLocal_submitData_queueBasedTask.stop_queueBased();
                    syncLocal_submitData_queueBasedTask.waitUntilComplete(extData_syncTask);
                    // Merged whether fatal or not. Here the merge follows the drain directly, with
                    // no cancel check between them.
                    extData_syncTask.errorTracker.combineFromOther(syncLocal_submitData_taskData.errorTracker);
                    if (extData_syncTask.errorTracker.ContainsFatalError)
                    {
                        errStrBuilder = new StringBuilder();
                        errStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in "
                            + MeldeVo.GetEnumDescription(syncLocal_submitData_taskData.TaskProp) + " " + syncLocal_submitData_queueBasedTask.GetType().ToString()).Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(syncLocal_submitData_taskData.errorTracker.print());
                        NORMETOLog.printToLog(errStrBuilder.ToString(),
                            System.Drawing.Color.DarkRed);
                        return;
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "waiting for " +
                        MeldeVo.GetEnumDescription(syncLocal_updateData_taskData.TaskProp) + " " + syncLocal_updateData_queueBasedTask.GetType().ToString() + " to finish");
                    syncLocal_updateData_queueBasedTask.stop_queueBased();
                    syncLocal_updateData_queueBasedTask.waitUntilComplete(extData_syncTask);
                    extData_syncTask.errorTracker.combineFromOther(syncLocal_updateData_taskData.errorTracker);
                    // A fatal error here returns before the end log line.
                    if (extData_syncTask.errorTracker.ContainsFatalError)
                    {
                        errStrBuilder = new StringBuilder();
                        errStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in "
                            + MeldeVo.GetEnumDescription(syncLocal_updateData_taskData.TaskProp) + " " + syncLocal_updateData_queueBasedTask.GetType().ToString()).Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(syncLocal_updateData_taskData.errorTracker.print());
                        NORMETOLog.printToLog(errStrBuilder.ToString(),
                            System.Drawing.Color.DarkRed);
                        return;
                    }
                }
            }

            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "end");
        }
        /// <summary>
        /// This is a variant of sync_remote_retrieveData. It reads from the app's DbLoc and has
        /// neither the gartelix_id filter nor the hie_type 2 setting.
        /// </summary>
        public static void sync_local_retrieveData(
            TaskData data, 
            object saInProgressIdentList_lockObj, List<Hl7EntityIdentifier> saInProgressIdentList,
            out List<HL7ServiceActionWrapper> saWrapList)
        {
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "start");

            saWrapList = null;
            // Bad arguments are thrown without a log line.
            if (data == null || saInProgressIdentList_lockObj == null || saInProgressIdentList == null)
                throw new Exception();

            // Keep track of the serviceList and serviceActionList.
            List<HL7Service> serviceList = null;
            List<HL7ServiceAction> serviceActionList = null;

            // Temp list of HL7Services to use.
            List<HL7Service> tempServiceList = null;

            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "retrieving unprocessed ServiceActions");

            // Procedure to build query conditions for select to find all ServiceActions that are:
            //      complete = false
            //      hie_type != 1
            //      hie_type != 10
            // it should do the following actions:
            // A) complete = false
            HL7ServiceAction saCriteria = new HL7ServiceAction();
            saCriteria.complete = false;
            SqlQueryConditionCollection additionalOmmittedColumnValueConditionCollection = new SqlQueryConditionCollection();
            // B) hie_type != 1 and hie_type != 10
            SqlColumn hieTypeSqlColumn = null;
            hieTypeSqlColumn = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
            // hie_type 1 and 10 are excluded on every pass.
            additionalOmmittedColumnValueConditionCollection.setColumn(
                new SqlQueryCondition(new SqlColumnValue(hieTypeSqlColumn, 1),
                    SqlQueryCondition.Operator.NotEqualTo));
            additionalOmmittedColumnValueConditionCollection.setColumn(
                new SqlQueryCondition(new SqlColumnValue(hieTypeSqlColumn, 10),
                    SqlQueryCondition.Operator.NotEqualTo));
            // The only setting read in this method. With it on, hie_type 4 is excluded as well;
            // with it off, every hie_type other than 1 and 10 is fetched.
            if (IniSettings.GetIniValue<bool>(IniSettings.Settings.Ignore_Submission_OneHealthPort, null, null))
            {
                // Apply condition: hie_type != 4 (OneHealthPort)
                hieTypeSqlColumn = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
                additionalOmmittedColumnValueConditionCollection.setColumn(
                    new SqlQueryCondition(new SqlColumnValue(hieTypeSqlColumn,
                        4),
                        SqlQueryCondition.Operator.NotEqualTo));
            }

            // The shared list is copied under the lock and the lock released at once, so workers
            // can keep removing identifiers while the query is built.
            List<Hl7EntityIdentifier> saInProgressIdentList_temp = null;
            lock (saInProgressIdentList_lockObj)
            {
                saInProgressIdentList_temp = ValneVo.getNewList(saInProgressIdentList);
            }
            if (ValneVo.NotNullOrEmpty(saInProgressIdentList_temp))
            {
                // One id NOT IN condition per table index of the in-flight identifiers. Example:
                // in flight (3,10) and (3,11) give "id not in (10, 11)" for table index 3.
                List<long> ralnedorTableIndexList_isInProgress = null;
                for (int i = 0; i < saInProgressIdentList_temp.Count; i++)
                {
                    Hl7EntityIdentifier entIdent = saInProgressIdentList_temp[i];
                    ValneVo.InsertIntoSortedList(
                        ref ralnedorTableIndexList_isInProgress, entIdent.tableIndex, NORMETOLong.CompareNormal(), -1);
                }
                foreach (long tableIndex_isInProgress in ralnedorTableIndexList_isInProgress)
                {
                    // Identify criteria.
                    Hl7EntityIdentifier saCriteriaIdent = new Hl7EntityIdentifier(tableIndex_isInProgress, 0);
                    List<Hl7EntityIdentifier> saInProgressIdentList_matchingRalnedorTableId = ValneVo.SearchList_GetAllMatching(
                        saCriteriaIdent,
                        saInProgressIdentList_temp, Hl7EntityIdentifier.CompareTableIndex());
                    if (ValneVo.NotNullOrEmpty(saInProgressIdentList_matchingRalnedorTableId))
                    {
                        List<long> idsInProgessToOmmit = null;
                        foreach (Hl7EntityIdentifier saIn_progress_matchingRalnedorTableId in saInProgressIdentList_matchingRalnedorTableId)
                            ValneVo.InsertIntoSortedList(ref idsInProgessToOmmit, saIn_progress_matchingRalnedorTableId.id, NORMETOLong.CompareNormal());
                        List<object> idsInProgessToOmmit_object = ListUtil.convertListToListOfObject<object>(idsInProgessToOmmit);
                        additionalOmmittedColumnValueConditionCollection.setColumn(
                            new SqlQueryCondition(new SqlColumnValue(new SqlColumn("id", SqlColumn.DataType.Int64), idsInProgessToOmmit_object),
                                SqlQueryCondition.Operator.NotIn, tableIndex_isInProgress));
                    }
                }
            }

            // Select all unprocessed ServiceActions.
            if (!NORMETOAdmin.Admin.hl7ServiceActionSelect(
                RensaFen.getAppInfo().DbLoc, true,
                false, syncNotComplete_max_serviceAction_queryLimit,
                saCriteria,
                null, additionalOmmittedColumnValueConditionCollection, true,
                out serviceActionList))
            {
                // Dump to the console, but no need to return out.
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    "could not find any unprocessed ServiceActions",
                    System.Drawing.Color.DarkGoldenrod);
            }
            else
            {
                // Reached only when the select against the app's DbLoc returned true. saCriteria
                // is reused as a search key for the per-table log counts.
                saCriteria = new HL7ServiceAction();

                // Sort the ServiceActionList.
                ValneVo.Sort(ref serviceActionList,
                    HL7BaseEntity.CompareRalnedorTableIndexAndId());
                // Builds the table-index list used only for per-table count log lines; a null
                // tableIndex is counted under 0.
                List<long> saTableIndexList = null;
                foreach (HL7ServiceAction serviceAction in serviceActionList)
                {
                    if (ThreadWrapper.cancelled(data.threadWrap))
                        // If we are in a UI-requested cancel state, let's just kill it.
                        return;

                    long saTableIndex = 0;
                    if (serviceAction.tableIndex != null)
                        saTableIndex = (long)serviceAction.tableIndex;

                    ValneVo.InsertIntoSortedList(ref saTableIndexList, saTableIndex,
                        NORMETOLong.CompareNormal(), -1);
                }
                if (ValneVo.NotNullOrEmpty(saTableIndexList))
                {
                    foreach (long saTableIndex in saTableIndexList)
                    {
                        if (ThreadWrapper.cancelled(data.threadWrap))
                            // If we are in a UI-requested cancel state, let's just kill it.
                            return;
                        saCriteria.tableIndex = saTableIndex;
                        List<HL7ServiceAction> serviceActionList_tableIndexMatch = ValneVo.SearchList_GetAllMatching(saCriteria,
                            serviceActionList, (HL7ServiceAction.CompareTableIndex()));
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                            "unprocessed ServiceActions from table " + saTableIndex.ToString() + ", count: " + 
                            ValneVo.getCount(serviceActionList_tableIndexMatch));
                    }
                }

                foreach (HL7ServiceAction serviceAction in serviceActionList)
                {
                    if (ThreadWrapper.cancelled(data.threadWrap))
                        // If we are in a UI-requested cancel state, let's just kill it.
                        return;

                    // Record a distinct list of all (GarteLixId, HieType) combinations.
                    HL7Service service = new HL7Service();
                    // The service criteria get garteLixId and hieType only; active is not set
                    // here.
                    service.garteLixId = serviceAction.garteLixId;
                    service.hieType = serviceAction.hieType;
                    ValneVo.InsertIntoSortedList(ref tempServiceList, service,
                        HL7Service.CompareGarteLixIdAndHieType());
                }

                if (ThreadWrapper.cancelled(data.threadWrap))
                    // If we are in a UI-requested cancel state, let's just kill it.
                    return;

                // Setup Service List -- a select query by every unique (GarteLixId, HieType) combo per all actions
                //      selected above.
                if (ValneVo.NotNullOrEmpty(tempServiceList))
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "retrieving associated Services");
                    // One service select per pair against the app's DbLoc, each limited to 1 row,
                    // of which only the first row is used.
                    foreach (HL7Service serviceCriteria in tempServiceList)
                    {
                        if (ThreadWrapper.cancelled(data.threadWrap))
                            // If we are in a UI-requested cancel state, let's just kill it.
                            return;

                        // Define a list of HL7Services to store the attempted retrieved service corresponding to
                        //      the current unique service from tempServiceList.
                        List<HL7Service> tempCurrentSelectedServiceList = null;

                        // Find the service with criteria matching serviceAction, append it to List<Service> servicesToSend.
                        if (!NORMETOAdmin.Admin.hl7ServiceSelect(
                            RensaFen.getAppInfo().DbLoc, true,
                            null,
                            1,
                            serviceCriteria,
                            out tempCurrentSelectedServiceList))
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                                "failed to find service for criteriaService, continuing",
                                System.Drawing.Color.DarkRed);
                        }
                        else
                        {
                            // Append the newly found Service to the list of Services.
                            ValneVo.InsertIntoSortedList(ref serviceList, tempCurrentSelectedServiceList[0],
                                HL7Service.CompareTableIndexAndId());
                        }
                    }

                    if (ValneVo.NotNullOrEmpty(serviceList))
                    {
                        foreach (HL7Service service in serviceList)
                        {
                            if (ThreadWrapper.cancelled(data.threadWrap))
                                // If we are in a UI-requested cancel state, let's just kill it.
                                return;

                            // Fills hieSystem on each found service; the returned bool is not
                            // checked.
                            HIESystem.getSystemForHL7Service(service, out service.hieSystem);
                        }
                    }
                }

                if (!ValneVo.NotNullOrEmpty(serviceList))
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        "ServiceList is empty, stopping",
                        System.Drawing.Color.DarkRed);
                }
                else
                {
                    if (ThreadWrapper.cancelled(data.threadWrap))
                        // If we are in a UI-requested cancel state, let's just kill it.
                        return;

                    // Construct of List for ServiceActionWrap.
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        "creating ServiceActionWrapList from Services and ServiceActions");
                    // Sort serviceList, so that ValneVo.SearchList_GetFirstMatching() below works with
                    // its proper search comparison function.
                    ValneVo.Sort(ref serviceList, HL7Service.CompareGarteLixIdAndHieType());
                    // Identifiers are collected locally and merged into the shared list only after
                    // the whole batch is wrapped, so a throw or a cancel leaves the shared list
                    // unchanged.
                    List<Hl7EntityIdentifier> saInProgressIdentList_new = null;
                    foreach (HL7ServiceAction serviceAction in serviceActionList)
                    {
                        if (ThreadWrapper.cancelled(data.threadWrap))
                            // If we are in a UI-requested cancel state, let's just kill it.
                            return;

                        // An action without hieType or garteLixId aborts the whole fetch, not just
                        // this action.
                        if (serviceAction.hieType == null || serviceAction.garteLixId == null)
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                                "ServiceAction HieType or GarteLixId is invalid",
                                System.Drawing.Color.DarkRed);
                            throw new Exception();
                        }
                        HL7Service assocService = new HL7Service();
                        assocService.garteLixId = serviceAction.garteLixId;
                        assocService.hieType = serviceAction.hieType;
                        HL7Service foundAssocService = ValneVo.SearchList_GetFirstMatching(assocService,
                            serviceList,
                            HL7Service.CompareGarteLixIdAndHieType());
                        // No service for this action's pair also aborts the whole fetch. This
                        // happens when the service select found nothing for that pair.
                        if (foundAssocService == null)
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                                "failed to find matching Service for ServiceAction",
                                System.Drawing.Color.DarkRed);
                            throw new Exception();
                        }

                        HL7ServiceActionWrapper saWrapper = new HL7ServiceActionWrapper(foundAssocService, serviceAction);
                        ValneVo.Add(ref saWrapList, saWrapper);

                        Hl7EntityIdentifier ralnedorTableId = new Hl7EntityIdentifier((long)serviceAction.tableIndex, (long)serviceAction.id);
                        ValneVo.InsertIntoSortedList(ref saInProgressIdentList_new, ralnedorTableId, Hl7EntityIdentifier.CompareTableIndexAndId());
                    }

                    if (ThreadWrapper.cancelled(data.threadWrap))
                        // If we are in a UI-requested cancel state, let's just kill it.
                        return;

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        "adding ServiceActions identification to ServiceActinProgressIdentifierList");
                    // Merged under the shared lock; these ids are then left out of later queries
                    // until a worker releases them.
                    lock (saInProgressIdentList_lockObj)
                    {
                        ValneVo.InsertListIntoSortedList(ref saInProgressIdentList, saInProgressIdentList_new,
                            Hl7EntityIdentifier.CompareTableIndexAndId(), false);
                    }
                }
            }
        }
        /// <summary>
        /// Submit-stage variant that keeps no count and releases no identifier. A failed HIESystem
        /// lookup, a mode skip, a failed send or a cancel simply returns. Only a completed send, a
        /// dataInvalid fall-through or a caught exception passes the wrapper on to UpdateDataTask.
        /// </summary>
        public static void sync_local_checkData(NORMETOTaskData data, QueueItem queueItem)
        {
            if (data == null || !(data is TaskData) ||
                queueItem == null || !(queueItem is Hl7Sync_Task.SyncData_Remote_SubmitData_QueueItem))
                throw new Exception();

            TaskData extData_syncTask = (TaskData)data;
            SyncData_Remote_SubmitData_QueueItem extData_syncData = (SyncData_Remote_SubmitData_QueueItem)queueItem;

            StringBuilder errStrBuilder = null;

            // The same requirements as sync_remote_submitData: the shared lock and list,
            // UpdateDataTask, and a wrapper whose s and sa are set. A miss throws a bare Exception
            // without counting or logging.
            if (extData_syncTask == null ||
                extData_syncTask.ServiceAction_inProgress_identifierList_lockObj == null ||
                extData_syncTask.ServiceAction_inProgress_identifierList == null ||
                extData_syncTask.UpdateDataTask == null ||
                extData_syncData == null ||
                extData_syncData.saWrap == null || extData_syncData.saWrap.s == null || extData_syncData.saWrap.sa == null)
            {
                throw new Exception();
            }

            // Setup my HIESystem.
            HIESystem mySystem = null;
            // A failed HIESystem lookup returns quietly, with no log and no enqueue; the
            // identifier stays in the shared list.
            if (!HIESystem.getSystemForHL7Service(extData_syncData.saWrap.s, out mySystem))
                return;

            // TestingMode comes from the Settings element of saWrap.s.xml and stays false when
            // that element is missing or empty.
            bool serviceIsTestingMode = false;
            string serviceSettingsXml = CNIcomponent.getStrFromXML(extData_syncData.saWrap.s.xml, "Settings");
            if (!String.IsNullOrEmpty(serviceSettingsXml))
                serviceIsTestingMode = CNIcomponent.getBoolFromXML(serviceSettingsXml, "TestingMode");

            // skip service when app.hie_mode=1 and testing mode service=1 or app.hie_mode=0 and testing mode service=0
            if ((serviceIsTestingMode && RensaFen.getAppInfo().HieModeProp.Equals(RensaFen.HieMode.Testing)) ||
                (!serviceIsTestingMode && RensaFen.getAppInfo().HieModeProp.Equals(RensaFen.HieMode.Production))
                )
            {
                // A skipped item is only logged; its identifier is not removed from the shared
                // list here.
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    "WARNING: skipping ServiceAction with Service (" + extData_syncData.saWrap.s.name + ")  in different mode",
                    System.Drawing.Color.DarkGoldenrod);

                // False, no need to enqueue
                return;
            }

            try
            {
                // Keep checking for cancellation.
                if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                    // If we are in a UI-requested cancel state, let's just kill it.
                    return;

                // Send message based on the saWrap that was enqueued to us.
                HIESystem.SendMessage_Wrapper sendMessage_wrapper = new HIESystem.SendMessage_Wrapper(extData_syncTask.threadWrap, extData_syncTask.errorTracker, extData_syncData.nowDate);
                // The same rule as the remote worker: only a failed send with dataInvalid false
                // stops here, while a failed send with dataInvalid true falls through and is
                // flagged.
                if (!mySystem.sendMessages(sendMessage_wrapper, extData_syncData.saWrap) && !extData_syncData.saWrap.sa.dataInvalid)
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        "ERROR: failed to submit ServiceAction data to HIE",
                        System.Drawing.Color.DarkRed);

                    // Returns without releasing the identifier or passing the item on.
                    return;
                }

                // Tag the action as complete, to be saved by the update task.
                extData_syncData.saWrap.sa.complete = true;
                // Flags read by the update stage: shouldInsertOrUpdate selects the write branch,
                // and complete = true is the value written.
                extData_syncData.saWrap.sa.shouldInsertOrUpdate = true;
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    mySystem.GetType().ToString() + ".sendMessages() complete",
                    System.Drawing.Color.DarkGreen);
            }
            catch (Exception e)
            {
                // The exception is logged, and the method continues to the enqueue below, so the
                // update stage still receives the wrapper.
                errStrBuilder = new StringBuilder();
                errStrBuilder.Append("Exception: " + e.Message.ToString());
                if (e.InnerException != null)
                    errStrBuilder.Append(Environment.NewLine).Append("InnerException: " + e.InnerException.Message.ToString());

                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    errStrBuilder.ToString(),
                    System.Drawing.Color.DarkRed);
            }
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                "enqueuing ServiceActionWrap for submitted data to" +
                MeldeVo.GetEnumDescription(extData_syncTask.UpdateDataTaskData.TaskProp) + " " + extData_syncTask.UpdateDataTask.GetType().ToString());
            // No count is kept on this path; the update stage decides from sa.shouldInsertOrUpdate
            // what to do.
            extData_syncTask.UpdateDataTask.enqueueTask_queueBased(extData_syncTask.UpdateDataTaskData,
                new SyncData_Remote_UpdateData_QueueItem(extData_syncData.saWrap));
        }
        /// <summary>
        /// Update-stage variant that writes to the app's DbLoc instead of the Web location and
        /// keeps no count. Every branch after the cancel checks releases the identifier once.
        /// </summary>
        public static void sync_local_updateData(NORMETOTaskData data, QueueItem queueItem)
        {
            if (data == null || !(data is TaskData) ||
                queueItem == null || !(queueItem is Hl7Sync_Task.SyncData_Remote_UpdateData_QueueItem))
                throw new Exception();

            TaskData extData_syncTask = (TaskData)data;
            SyncData_Remote_UpdateData_QueueItem extData_syncData = (SyncData_Remote_UpdateData_QueueItem)queueItem;

            // Needs the shared lock and list and a wrapper whose s and sa are set; a miss throws a
            // bare Exception without a log line.
            if (extData_syncTask == null ||
                extData_syncTask.ServiceAction_inProgress_identifierList_lockObj == null ||
                extData_syncTask.ServiceAction_inProgress_identifierList == null ||
                extData_syncData == null ||
                extData_syncData.saWrap == null || extData_syncData.saWrap.s == null || extData_syncData.saWrap.sa == null)
            {
                throw new Exception();
            }

            // A cancel returns before the release, so the identifier stays in the run's shared
            // list.
            if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                // If we are in a UI-requested cancel state, let's just kill it.
                return;

            HL7ServiceAction sa = extData_syncData.saWrap.sa;

            if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                // If we are in a UI-requested cancel state, let's just kill it.
                return;

            // With shouldInsertOrUpdate false, nothing is written and the identifier is released
            // under the shared lock.
            if (!sa.shouldInsertOrUpdate)
            {
                // If false, remove the identifier from ins progress and complete.
                lock (extData_syncTask.ServiceAction_inProgress_identifierList_lockObj)
                {
                    Hl7EntityIdentifier saIdent = new Hl7EntityIdentifier((long)extData_syncData.saWrap.sa.tableIndex, (long)extData_syncData.saWrap.sa.id);
                    ValneVo.RemoveAllMatching(saIdent, extData_syncTask.ServiceAction_inProgress_identifierList,
                        Hl7EntityIdentifier.CompareTableIndexAndId());
                }
            }
            else
            {
                // Submit the submission entry first.
                if (sa.submission != null && !sa.submission.sqlInsert<hl7_submission>())
                {
                    // The submission insert failed, so the action update is skipped and the row
                    // stays incomplete in the database. Only the identifier is released.
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        "failed to insert Hl7Submission for ServiceAction" + sa.print() + " after submission",
                        System.Drawing.Color.DarkRed);

                    // If we failed, just remove the saIdent.
                    lock (extData_syncTask.ServiceAction_inProgress_identifierList_lockObj)
                    {
                        Hl7EntityIdentifier saIdent = new Hl7EntityIdentifier((long)extData_syncData.saWrap.sa.tableIndex, (long)extData_syncData.saWrap.sa.id);
                        ValneVo.RemoveAllMatching(saIdent, extData_syncTask.ServiceAction_inProgress_identifierList,
                            Hl7EntityIdentifier.CompareTableIndexAndId());
                    }
                }
                else
                {
                    // Then publish the service action, now with updated info.
                    if (!NORMETOAdmin.Admin.hl7EntityUpdate(
                        RensaFen.getAppInfo().DbLoc, sa))
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                            "failed to update ServiceAction" + sa.print() + " after submission",
                            System.Drawing.Color.DarkRed);

                    // Released whether or not hl7EntityUpdate succeeded; an update failure is only
                    // logged.
                    lock (extData_syncTask.ServiceAction_inProgress_identifierList_lockObj)
                    {
                        Hl7EntityIdentifier saIdent = new Hl7EntityIdentifier((long)extData_syncData.saWrap.sa.tableIndex, (long)extData_syncData.saWrap.sa.id);
                        ValneVo.RemoveAllMatching(saIdent, extData_syncTask.ServiceAction_inProgress_identifierList,
                            Hl7EntityIdentifier.CompareTableIndexAndId());
                    }
                }
            }
        }

        /// <summary>
        /// A third driver with the same pipeline and the same Web-location retrieve and stages as
        /// sync_remote, behind its own time gate. The gate uses HL7_Upload_AlwaysSync, the app's
        /// Hl7SyncDebug flag, and the AlwaysUploadToWeb and LastUploadComplete_DateTime elements of
        /// the Hl7SyncData XML. It skips the run before 18:00 when the last upload stamp is less
        /// than 24 hours old.
        /// </summary>
        public static void sync_local_upload(NORMETOTaskData data)
        {
            if (data == null || !(data is TaskData))
                throw new Exception();

            TaskData extData_syncTask = (TaskData)data;

            //StringBuilder
            StringBuilder errStrBuilder = null;

            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                "start");

            // Either HL7_Upload_AlwaysSync or Hl7SyncDebug bypasses the gate without reading the
            // INI XML.
            if (!IniSettings.GetIniValue<bool>(IniSettings.Settings.HL7_Upload_AlwaysSync, null, null) &&
                !RensaFen.getAppInfo().Hl7SyncDebug)
            {
                // The cutoff is 18:00 on the same calendar day as now; from 18:00 to midnight, the
                // gate always lets the run through.
                DateTime now = NORMETOClock.getNow();

                // Set a time of 18:00 to compare, on the current day.
                DateTime closestStartDate_atMidnight = new DateTime(now.Year, now.Month, now.Day, 18, 0, 0);

                // Query INI for syncXmlData, check the AlwaysUploadToWeb and LastUploadComplete_DateTime fields.
                string syncSettings = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData);
                bool uploadToWeb_alwaysUpload = false;
                DateTime? uploadToWeb_prevComplete = null;
                // An empty Hl7SyncData string keeps AlwaysUploadToWeb false and no stamp, and with
                // no stamp the gate passes.
                if (!String.IsNullOrEmpty(syncSettings))
                {
                    uploadToWeb_alwaysUpload = CNIcomponent.getBoolFromXML(syncSettings, "AlwaysUploadToWeb");
                    uploadToWeb_prevComplete = CNIcomponent.getDateFromXML(syncSettings, "LastUploadComplete_DateTime", "yyyyMMddHHmmss");
                }

                if (!uploadToWeb_alwaysUpload)
                {
                    TimeSpan? sinceLastUploadComplete = null;
                    // A stamp later than now leaves sinceLastUploadComplete null, so it does not
                    // block the run.
                    if (uploadToWeb_prevComplete != null && now >= (DateTime)uploadToWeb_prevComplete)
                        sinceLastUploadComplete = now - (DateTime)uploadToWeb_prevComplete;

                    // Example: at 09:00 with an upload stamp 5 hours old, 5 < 24 before 18:00, so
                    // the run is skipped; at 09:00 with a stamp 25 hours old, the run goes ahead.
                    if (now < closestStartDate_atMidnight && sinceLastUploadComplete != null && ((TimeSpan)sinceLastUploadComplete).TotalHours < 24)
                        // Before 6:00 PM and already uploaded within the last 24 hours, don't run.
                        return;
                }
            }

            // Both tasks are disposed on every exit from these using blocks, the inner update task
            // first.
            using (Hl7Sync_Task syncLocalUpload_submitData_queueBasedTask = new Hl7Sync_Task(true))
            {
                using (Hl7Sync_Task syncLocalUpload_updateData_queueBasedTask = new Hl7Sync_Task(true))
                {
                    // A fresh lock and list for this run only, shared by its retrieve calls and
                    // both stages.
                    object saInProgressIdentList_lockObj = new object();
                    List<Hl7EntityIdentifier> saInProgressIdentList = new List<Hl7EntityIdentifier>();

                    WaitHandle extRetrieveData_cancelWaitHandle = new ManualResetEvent(false);
                    extData_syncTask.threadWrap.cancelWaitHandle = extRetrieveData_cancelWaitHandle;

                    // The update stage data is built first because the submit stage data takes it;
                    // both point at the remote stage methods.
                    TaskData syncLocalUpload_updateData_taskData = new TaskData(
                        new NORMETOTaskData.TaskAction_QueueBased(sync_remote_updateData),
                        extData_syncTask.threadWrap,
                        Task.Sync_Remote_UpdateData,
                        saInProgressIdentList_lockObj, saInProgressIdentList);
                    TaskData syncLocalUpload_submitData_taskData = new TaskData(
                        new NORMETOTaskData.TaskAction_QueueBased(sync_remote_submitData),
                        extData_syncTask.threadWrap,
                        Task.Sync_Remote_SubmitData,
                        saInProgressIdentList_lockObj, saInProgressIdentList,
                        syncLocalUpload_updateData_queueBasedTask, syncLocalUpload_updateData_taskData);

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "starting " +
                        MeldeVo.GetEnumDescription(syncLocalUpload_submitData_taskData.TaskProp) + " " + syncLocalUpload_submitData_queueBasedTask.GetType().ToString() + " queue threads");
                    WaitHandle extRetrieveData_maxQueueSizeWaitHandle = null;
                    // Starts the submit workers with the max-queue-size handle passed by ref; the
                    // loop waits on what this call leaves in that handle.
                    syncLocalUpload_submitData_queueBasedTask.runTask_queueBased(syncLocalUpload_submitData_taskData,
                        NORMETOTask.QueueType.Queue,
                        ref extRetrieveData_cancelWaitHandle,
                        ref extRetrieveData_maxQueueSizeWaitHandle,
                        null, maxQueueSize, null, 0, null);
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "starting " +
                        MeldeVo.GetEnumDescription(syncLocalUpload_updateData_taskData.TaskProp) + " " + syncLocalUpload_updateData_queueBasedTask.GetType().ToString() + " queue thread");
                    WaitHandle syncRemote_submitData_maxQueueSizeWaitHandle = null;
                    // The update task is running before the first batch is enqueued, so submit
                    // workers always have a live task to pass items to.
                    syncLocalUpload_updateData_queueBasedTask.runTask_queueBased(syncLocalUpload_updateData_taskData,
                        NORMETOTask.QueueType.Queue,
                        ref extRetrieveData_cancelWaitHandle,
                        ref syncRemote_submitData_maxQueueSizeWaitHandle,
                        1, maxQueueSize, null, 0, null);
                    // One pass per batch, until a fetch returns nothing or ApplicationEnding
                    // becomes true; either way, the drain steps below still run.
                    while (!RensaFen.ApplicationEnding)
                    {
                        if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                            // If we are in a UI-requested cancel state, let's just kill it.
                            return;

                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "starting loop");

                        DateTime now = NORMETOClock.getNow();

                        List<HL7ServiceActionWrapper> saWrapList = null;
                        // The same Web-location retrieve that sync_remote uses, with its
                        // settings-driven hie_type and gartelix_id filters.
                        sync_remote_retrieveData(
                            extData_syncTask, saInProgressIdentList_lockObj, saInProgressIdentList,
                            out saWrapList);

                        // A null list ends the loop; that happens when the select found nothing,
                        // failed, or found no service rows.
                        if (!ValneVo.NotNullOrEmpty(saWrapList))
                        {
                            // If there are no unprocessed HL7ServiceActions, then break.
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                                "could not find any unprocessed ServiceActions, stopping sync",
                                System.Drawing.Color.DarkGoldenrod);

                            // INI: LastSyncIncomplete_Complete_DateTime
                            DateTime lastSyncCompleteTime = NORMETOClock.getNow();
                            // Records the end of the loop in the
                            // LastSyncIncomplete_Complete_DateTime element of the Hl7SyncData XML,
                            // in yyyyMMddHHmmss form, the same element the other two drivers
                            // write.
                            string syncXmlStr = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData);
                            syncXmlStr = CNIcomponent.updateXML(syncXmlStr, "LastSyncIncomplete_Complete_DateTime",
                                lastSyncCompleteTime.ToString("yyyyMMddHHmmss"));
                            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData, syncXmlStr);

                            break;
                        }

                        if (ThreadWrapper.cancelled(extData_syncTask.threadWrap))
                            // If we are in a UI-requested cancel state, let's just kill it.
                            return;

                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "enqueuing ServiceActionWraps to" +
                            MeldeVo.GetEnumDescription(syncLocalUpload_submitData_taskData.TaskProp) + " " + syncLocalUpload_submitData_queueBasedTask.GetType().ToString());
                        if (ValneVo.NotNullOrEmpty(saWrapList))
                        {
                            // Every wrapper in the batch is enqueued with the same pass time now.
                            foreach (HL7ServiceActionWrapper saWrap in saWrapList)
                                syncLocalUpload_submitData_queueBasedTask.enqueueTask_queueBased(syncLocalUpload_submitData_taskData,
                                    new SyncData_Remote_SubmitData_QueueItem(saWrap, now));
                        }

                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "waiting on " +
                            MeldeVo.GetEnumDescription(syncLocalUpload_submitData_taskData.TaskProp) + " " + syncLocalUpload_submitData_queueBasedTask.GetType().ToString() + " maxQueueSizeWaitHandle and cancelWaitHandle");
                        // Two waits in turn, each on the cancel handle plus one task's size
                        // handle: first the submit task's, then the update task's.
                        List<WaitHandle> waitWH = null;
                        ValneVo.Add(ref waitWH, extRetrieveData_cancelWaitHandle);
                        ValneVo.Add(ref waitWH, extRetrieveData_maxQueueSizeWaitHandle);
                        NORMETOWaitHandle.WaitAny(waitWH);

                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "waiting on " +
                            MeldeVo.GetEnumDescription(syncLocalUpload_updateData_taskData.TaskProp) + " " + syncLocalUpload_updateData_queueBasedTask.GetType().ToString() + " maxQueueSizeWaitHandle and cancelWaitHandle");
                        waitWH = null;
                        ValneVo.Add(ref waitWH, extRetrieveData_cancelWaitHandle);
                        ValneVo.Add(ref waitWH, syncRemote_submitData_maxQueueSizeWaitHandle);
                        NORMETOWaitHandle.WaitAny(waitWH);

                        // A fatal error in either stage's tracker is merged and ends the run
                        // without draining the queues.
                        if (syncLocalUpload_submitData_taskData.errorTracker.ContainsFatalError)
                        {
                            extData_syncTask.errorTracker.combineFromOther(syncLocalUpload_submitData_taskData.errorTracker);

                            errStrBuilder = new StringBuilder();
                            errStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in "
                                + MeldeVo.GetEnumDescription(syncLocalUpload_submitData_taskData.TaskProp) + " " + syncLocalUpload_submitData_queueBasedTask.GetType().ToString()).Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(syncLocalUpload_submitData_taskData.errorTracker.print());
                            NORMETOLog.printToLog(errStrBuilder.ToString(),
                                System.Drawing.Color.DarkRed);
                            return;
                        }

                        if (syncLocalUpload_updateData_taskData.errorTracker.ContainsFatalError)
                        {
                            extData_syncTask.errorTracker.combineFromOther(syncLocalUpload_updateData_taskData.errorTracker);

                            errStrBuilder = new StringBuilder();
                            errStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in "
                                + MeldeVo.GetEnumDescription(syncLocalUpload_updateData_taskData.TaskProp) + " " + syncLocalUpload_updateData_queueBasedTask.GetType().ToString()).Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(syncLocalUpload_updateData_taskData.errorTracker.print());
                            NORMETOLog.printToLog(errStrBuilder.ToString(),
                                System.Drawing.Color.DarkRed);
                            return;
                        }
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "waiting for " +
                        MeldeVo.GetEnumDescription(syncLocalUpload_submitData_taskData.TaskProp) + " " + syncLocalUpload_submitData_queueBasedTask.GetType().ToString() + " to finish");
                    // The submit task is drained before the update task, since its workers enqueue
                    // into the update task.
                    syncLocalUpload_submitData_queueBasedTask.stop_queueBased();
                    syncLocalUpload_submitData_queueBasedTask.waitUntilComplete(extData_syncTask);
                    // Merged whether fatal or not; the fatal test then checks the caller's
                    // combined tracker.
                    extData_syncTask.errorTracker.combineFromOther(syncLocalUpload_submitData_taskData.errorTracker);
                    if (extData_syncTask.errorTracker.ContainsFatalError)
                    {
                        errStrBuilder = new StringBuilder();
                        errStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in "
                            + MeldeVo.GetEnumDescription(syncLocalUpload_submitData_taskData.TaskProp) + " " + syncLocalUpload_submitData_queueBasedTask.GetType().ToString()).Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(syncLocalUpload_submitData_taskData.errorTracker.print());
                        NORMETOLog.printToLog(errStrBuilder.ToString(),
                            System.Drawing.Color.DarkRed);
                        return;
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "waiting for " +
                        MeldeVo.GetEnumDescription(syncLocalUpload_updateData_taskData.TaskProp) + " " + syncLocalUpload_updateData_queueBasedTask.GetType().ToString() + " to finish");
                    syncLocalUpload_updateData_queueBasedTask.stop_queueBased();
                    syncLocalUpload_updateData_queueBasedTask.waitUntilComplete(extData_syncTask);
                    // Last merge; a fatal error here returns before the end log line.
                    extData_syncTask.errorTracker.combineFromOther(syncLocalUpload_updateData_taskData.errorTracker);
                    if (extData_syncTask.errorTracker.ContainsFatalError)
                    {
                        errStrBuilder = new StringBuilder();
                        errStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr() + "fatal error encountered in "
                            + MeldeVo.GetEnumDescription(syncLocalUpload_updateData_taskData.TaskProp) + " " + syncLocalUpload_updateData_queueBasedTask.GetType().ToString()).Append(Environment.NewLine).Append("Error:").Append(Environment.NewLine).Append(syncLocalUpload_updateData_taskData.errorTracker.print());
                        NORMETOLog.printToLog(errStrBuilder.ToString(),
                            System.Drawing.Color.DarkRed);
                        return;
                    }
                }
            }

            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "end");
        }
        /// <summary>
        /// Same steps as sync_local_retrieveData: hie_type 1 and 10 always excluded, hie_type 4
        /// excluded only under its setting, in-flight ids left out, up to 100 rows read from the
        /// app's DbLoc, one service row per (garteLixId, hieType) pair, and the batch added to the
        /// shared list at the end.
        /// </summary>
        public static void sync_local_upload_retrieveData(
            TaskData data, 
            object saInProgressIdentList_lockObj, List<Hl7EntityIdentifier> saInProgressIdentList,
            out List<HL7ServiceActionWrapper> saWrapList)
        {
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "start");

            saWrapList = null;
            // Bad arguments are thrown without a log line.
            if (data == null || saInProgressIdentList_lockObj == null || saInProgressIdentList == null)
                throw new Exception();

            // Keep track of the serviceList and serviceActionList.
            List<HL7Service> serviceList = null;
            List<HL7ServiceAction> serviceActionList = null;

            // Temp list of HL7Services to use.
            List<HL7Service> tempServiceList = null;

            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "retrieving unprocessed ServiceActions");

            // Procedure to build query conditions for select to find all ServiceActions that are:
            //      complete = false
            //      hie_type != 1
            //      hie_type != 10
            // it should do the following actions:
            // A) complete = false
            HL7ServiceAction saCriteria = new HL7ServiceAction();
            saCriteria.complete = false;
            SqlQueryConditionCollection additionalOmmittedColumnValueConditionCollection = new SqlQueryConditionCollection();
            // B) hie_type != 1 and hie_type != 10
            SqlColumn hieTypeSqlColumn = null;
            hieTypeSqlColumn = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
            additionalOmmittedColumnValueConditionCollection.setColumn(
                new SqlQueryCondition(new SqlColumnValue(hieTypeSqlColumn, 1),
                    SqlQueryCondition.Operator.NotEqualTo));
            additionalOmmittedColumnValueConditionCollection.setColumn(
                new SqlQueryCondition(new SqlColumnValue(hieTypeSqlColumn, 10),
                    SqlQueryCondition.Operator.NotEqualTo));
            // The only setting read here. Unlike the Web-location retrieve, this method has no
            // gartelix_id filter and no hie_type 2 setting.
            if (IniSettings.GetIniValue<bool>(IniSettings.Settings.Ignore_Submission_OneHealthPort, null, null))
            {
                // Apply condition: hie_type != 4 (OneHealthPort)
                hieTypeSqlColumn = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
                additionalOmmittedColumnValueConditionCollection.setColumn(
                    new SqlQueryCondition(new SqlColumnValue(hieTypeSqlColumn,
                        4),
                        SqlQueryCondition.Operator.NotEqualTo));
            }

            // The shared list is copied under the lock, and the query is built from that copy.
            List<Hl7EntityIdentifier> saInProgressIdentList_temp = null;
            lock (saInProgressIdentList_lockObj)
            {
                saInProgressIdentList_temp = ValneVo.getNewList(saInProgressIdentList);
            }
            if (ValneVo.NotNullOrEmpty(saInProgressIdentList_temp))
            {
                // One id NOT IN condition per in-flight table index. Example: in flight (3,10) and
                // (7,5) give "id not in (10)" for table index 3 and "id not in (5)" for table
                // index 7.
                List<long> ralnedorTableIndexList_isInProgress = null;
                for (int i = 0; i < saInProgressIdentList_temp.Count; i++)
                {
                    Hl7EntityIdentifier entIdent = saInProgressIdentList_temp[i];
                    ValneVo.InsertIntoSortedList(
                        ref ralnedorTableIndexList_isInProgress, entIdent.tableIndex, NORMETOLong.CompareNormal(), -1);
                }
                foreach (long tableIndex_isInProgress in ralnedorTableIndexList_isInProgress)
                {
                    // Identify criteria.
                    Hl7EntityIdentifier saCriteriaIdent = new Hl7EntityIdentifier(tableIndex_isInProgress, 0);
                    List<Hl7EntityIdentifier> saInProgressIdentList_matchingRalnedorTableId = ValneVo.SearchList_GetAllMatching(
                        saCriteriaIdent,
                        saInProgressIdentList_temp, Hl7EntityIdentifier.CompareTableIndex());
                    if (ValneVo.NotNullOrEmpty(saInProgressIdentList_matchingRalnedorTableId))
                    {
                        List<long> idsInProgessToOmmit = null;
                        foreach (Hl7EntityIdentifier saIn_progress_matchingRalnedorTableId in saInProgressIdentList_matchingRalnedorTableId)
                            ValneVo.InsertIntoSortedList(ref idsInProgessToOmmit, saIn_progress_matchingRalnedorTableId.id, NORMETOLong.CompareNormal());
                        List<object> idsInProgessToOmmit_object = ListUtil.convertListToListOfObject<object>(idsInProgessToOmmit);
                        additionalOmmittedColumnValueConditionCollection.setColumn(
                            new SqlQueryCondition(new SqlColumnValue(new SqlColumn("id", SqlColumn.DataType.Int64), idsInProgessToOmmit_object),
                                SqlQueryCondition.Operator.NotIn, tableIndex_isInProgress));
                    }
                }
            }

            // Select all unprocessed ServiceActions.
            if (!NORMETOAdmin.Admin.hl7ServiceActionSelect(
                RensaFen.getAppInfo().DbLoc, true,
                false, syncNotComplete_max_serviceAction_queryLimit,
                saCriteria,
                null, additionalOmmittedColumnValueConditionCollection, true,
                out serviceActionList))
            {
                // Dump to the console, but no need to return out.
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                    "could not find any unprocessed ServiceActions",
                    System.Drawing.Color.DarkGoldenrod);
            }
            else
            {
                // Reached only when the select against DbLoc returned true; saCriteria becomes a
                // search key for the per-table counts.
                saCriteria = new HL7ServiceAction();

                // Sort the ServiceActionList.
                ValneVo.Sort(ref serviceActionList,
                    HL7BaseEntity.CompareRalnedorTableIndexAndId());
                // Used only for per-table count log lines; a null tableIndex is counted under 0.
                List<long> saTableIndexList = null;
                foreach (HL7ServiceAction serviceAction in serviceActionList)
                {
                    if (ThreadWrapper.cancelled(data.threadWrap))
                        // If we are in a UI-requested cancel state, let's just kill it.
                        return;

                    long saTableIndex = 0;
                    if (serviceAction.tableIndex != null)
                        saTableIndex = (long)serviceAction.tableIndex;

                    ValneVo.InsertIntoSortedList(ref saTableIndexList, saTableIndex,
                        NORMETOLong.CompareNormal(), -1);
                }
                if (ValneVo.NotNullOrEmpty(saTableIndexList))
                {
                    foreach (long saTableIndex in saTableIndexList)
                    {
                        if (ThreadWrapper.cancelled(data.threadWrap))
                            // If we are in a UI-requested cancel state, let's just kill it.
                            return;
                        saCriteria.tableIndex = saTableIndex;
                        List<HL7ServiceAction> serviceActionList_tableIndexMatch = ValneVo.SearchList_GetAllMatching(saCriteria,
                            serviceActionList, (HL7ServiceAction.CompareTableIndex()));
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                            "unprocessed ServiceActions from table " + saTableIndex.ToString() + ", count: " +
                            ValneVo.getCount(serviceActionList_tableIndexMatch));
                    }
                }

                foreach (HL7ServiceAction serviceAction in serviceActionList)
                {
                    if (ThreadWrapper.cancelled(data.threadWrap))
                        // If we are in a UI-requested cancel state, let's just kill it.
                        return;

                    // Record a distinct list of all (GarteLixId, HieType) combinations.
                    HL7Service service = new HL7Service();
                    service.garteLixId = serviceAction.garteLixId;
                    service.hieType = serviceAction.hieType;
                    // Service criteria carry garteLixId and hieType only; active is not set.
                    ValneVo.InsertIntoSortedList(ref tempServiceList, service,
                        HL7Service.CompareGarteLixIdAndHieType());
                }

                if (ThreadWrapper.cancelled(data.threadWrap))
                    // If we are in a UI-requested cancel state, let's just kill it.
                    return;

                // Setup Service List -- a select query by every unique (GarteLixId, HieType) combo per all actions
                //      selected above.
                if (ValneVo.NotNullOrEmpty(tempServiceList))
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "retrieving associated Services");
                    // One service select per pair against DbLoc, with a limit of 1; a pair with no
                    // row is only logged here.
                    foreach (HL7Service serviceCriteria in tempServiceList)
                    {
                        if (ThreadWrapper.cancelled(data.threadWrap))
                            // If we are in a UI-requested cancel state, let's just kill it.
                            return;

                        // Define a list of HL7Services to store the attempted retrieved service corresponding to
                        //      the current unique service from tempServiceList.
                        List<HL7Service> tempCurrentSelectedServiceList = null;

                        // Find the service with criteria matching serviceAction, append it to List<Service> servicesToSend.
                        if (!NORMETOAdmin.Admin.hl7ServiceSelect(
                            RensaFen.getAppInfo().DbLoc, true,
                            null,
                            1,
                            serviceCriteria,
                            out tempCurrentSelectedServiceList))
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                                "failed to find service for criteriaService, continuing",
                                System.Drawing.Color.DarkRed);
                        }
                        else
                        {
                            // Append the newly found Service to the list of Services.
                            ValneVo.InsertIntoSortedList(ref serviceList, tempCurrentSelectedServiceList[0],
                                HL7Service.CompareTableIndexAndId());
                        }
                    }

                    if (ValneVo.NotNullOrEmpty(serviceList))
                    {
                        foreach (HL7Service service in serviceList)
                        {
                            if (ThreadWrapper.cancelled(data.threadWrap))
                                // If we are in a UI-requested cancel state, let's just kill it.
                                return;

                            // Fills hieSystem on each found service; the bool result is not
                            // checked.
                            HIESystem.getSystemForHL7Service(service, out service.hieSystem);
                        }
                    }
                }

                if (!ValneVo.NotNullOrEmpty(serviceList))
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        "ServiceList is empty, stopping",
                        System.Drawing.Color.DarkRed);
                }
                else
                {
                    if (ThreadWrapper.cancelled(data.threadWrap))
                        // If we are in a UI-requested cancel state, let's just kill it.
                        return;

                    // Construct of List for ServiceActionWrap.
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        "creating ServiceActionWrapList from Services and ServiceActions");
                    // Sort serviceList, so that ValneVo.SearchList_GetFirstMatching() below works with
                    // its proper search comparison function.
                    ValneVo.Sort(ref serviceList, HL7Service.CompareGarteLixIdAndHieType());
                    // Identifiers are merged into the shared list only after the whole batch is
                    // wrapped, so a throw or a cancel leaves that list unchanged.
                    List<Hl7EntityIdentifier> saInProgressIdentList_new = null;
                    foreach (HL7ServiceAction serviceAction in serviceActionList)
                    {
                        if (ThreadWrapper.cancelled(data.threadWrap))
                            // If we are in a UI-requested cancel state, let's just kill it.
                            return;

                        // An action without hieType or garteLixId aborts the whole fetch.
                        if (serviceAction.hieType == null || serviceAction.garteLixId == null)
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                                "ServiceAction HieType or GarteLixId is invalid",
                                System.Drawing.Color.DarkRed);
                            throw new Exception();
                        }
                        HL7Service assocService = new HL7Service();
                        assocService.garteLixId = serviceAction.garteLixId;
                        assocService.hieType = serviceAction.hieType;
                        HL7Service foundAssocService = ValneVo.SearchList_GetFirstMatching(assocService,
                            serviceList,
                            HL7Service.CompareGarteLixIdAndHieType());
                        // No service for the pair aborts the whole fetch too, not just this
                        // action.
                        if (foundAssocService == null)
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                                "failed to find matching Service for ServiceAction",
                                System.Drawing.Color.DarkRed);
                            throw new Exception();
                        }

                        HL7ServiceActionWrapper saWrapper = new HL7ServiceActionWrapper(foundAssocService, serviceAction);
                        ValneVo.Add(ref saWrapList, saWrapper);

                        Hl7EntityIdentifier ralnedorTableId = new Hl7EntityIdentifier((long)serviceAction.tableIndex, (long)serviceAction.id);
                        ValneVo.InsertIntoSortedList(ref saInProgressIdentList_new, ralnedorTableId, Hl7EntityIdentifier.CompareTableIndexAndId());
                    }

                    if (ThreadWrapper.cancelled(data.threadWrap))
                        // If we are in a UI-requested cancel state, let's just kill it.
                        return;

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() +
                        "adding ServiceActions identification to ServiceActinProgressIdentifierList");
                    // Merged under the shared lock; later queries leave these ids out until a
                    // worker releases them.
                    lock (saInProgressIdentList_lockObj)
                    {
                        ValneVo.InsertListIntoSortedList(ref saInProgressIdentList, saInProgressIdentList_new,
                            Hl7EntityIdentifier.CompareTableIndexAndId(), false);
                    }
                }
            }
        }
        #region No Sink
        /// <summary>
        /// Void Method to submit an HL7ServiceActionWrapper, to be used on a queued thread.
        /// </summary>
        public static void submitData(NORMETOTaskData data)
        {
            // Accepts only TaskData_SubmitData; any other data, including this class's TaskData,
            // is rejected before any logging.
            if (data == null || !(data is TaskData_SubmitData))
                throw new Exception();

            TaskData_SubmitData extData = (TaskData_SubmitData)data;

            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "start");

            HL7ServiceActionWrapper sendingWrapper = extData.SaWrap;
            // The wrapper takes this worker's threadWrap before any send, while cancellation is
            // read from the outer data's threadWrap below.
            sendingWrapper.bwWrap = data.threadWrap;
            HL7Sync.Task.TaskData outerData = extData.SyncWrap;
            try
            {
                // A null or empty saList returns at once. The finally below still signals
                // countDown, as it does on every path out of the try.
                if (!ValneVo.NotNullOrEmpty(sendingWrapper.saList))
                    return;

                // Keep checking for cancellation.
                if (ThreadWrapper.cancelled(outerData.threadWrap))
                    // If we are in a UI-requested cancel state, let's just kill it.
                    return;

                // Setup my HIESystem.
                HIESystem mySystem = null;
                // If no HIESystem is found for sendingWrapper.s, the method returns without
                // sending or marking anything.
                if (!HIESystem.getSystemForHL7Service(sendingWrapper.s, out mySystem))
                    return;

                // Send message based on the saWrap that was enqueued to us.
                HIESystem.SendMessage_Wrapper sendMessage_wrapper = new HIESystem.SendMessage_Wrapper(outerData.threadWrap, outerData.errorTracker, outerData.wsTime.Value);
                // A failed send returns with nothing marked; there is no dataInvalid fall-through
                // here, and the send time comes from the outer data's wsTime.
                if (!mySystem.sendMessages(sendMessage_wrapper, sendingWrapper))
                    return;

                // Tag the submitted action as complete.
                HL7ServiceAction currentSaUpdated = sendingWrapper.saList[0];
                currentSaUpdated.complete = true;

                currentSaUpdated.shouldInsertOrUpdate = true;

                NORMETOLog.printToLog("runSA - complete");
            }
            catch (Exception q)
            {
                NORMETOLog.printToLog("sendingBw_DoWork:Exception" + q.Message.ToString(),
                    System.Drawing.Color.DarkRed);
                if (q.InnerException != null)
                    NORMETOLog.printToLog("sendingBw_DoWork:InnerException:" + q.InnerException.Message.ToString(),
                        System.Drawing.Color.DarkRed);
            }
            finally
            {
                // Signal is in finally, so it runs after a success, an early return or a caught
                // exception alike, and whatever waits on countDown is released once for this
                // wrapper.
                sendingWrapper.countDown.Signal();
            }
        }
        #endregion
    }
}
