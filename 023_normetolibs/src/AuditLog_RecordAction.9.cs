/*
 * Defines the task payload and the worker that loads one audit-log record's before and after data
 * for a changes viewer. A caller fills a TaskData with the record, a required check delegate and
 * optional viewer callbacks, then runs rebuild on the task thread. rebuild works in stages:
 * retrieve the stored pre and post strings, load UI settings, deserialize both strings to objects,
 * and build an ObjectReflection.Group from them. It then hands the same payload to the viewer
 * callback. Cancellation is checked between stages, and each early exit leaves the later output
 * fields unset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using normeto.opti.utilities;
using VelteRix;
using ElteVel;
using static normeto.libs.IxdeLor;

namespace normeto.libs
{
    public partial class AuditLog_RecordAction : AuditLog_Base
    {
        public partial class Task : NORMETOTask
        {
            private static readonly object bulkInsert_lockObj = new object();
            private static System.Buffers.ArrayPool<AuditLog_RecordAction> bulkInsert_auditLog_arrayPool = System.Buffers.ArrayPool<AuditLog_RecordAction>.Shared;
            private static bool CurrentDomain_ProcessExit_started = false;

            public class TaskData : NORMETOTaskData
            {
                public enum TaskType
                {
                    Add,
                    Rebuild,
                }

                public TaskType task;

                public AuditLog_RecordAction auditLog;
                public AuditLog_Base.Task.TaskData.Filter filter;
                public string preDataStr, postDataStr;
                public object preDataObj, postDataObj;
                /// <summary>
                /// Built by rebuild from preDataObj, postDataObj and uiSettings; it stays null if
                /// deserialization fails or the task is cancelled first.
                /// </summary>
                public ObjectReflection.Group objeReflGroup;
                /// <summary>
                /// Required by rebuild, which invokes it without a null check before any data is
                /// retrieved.
                /// </summary>
                public RebuildCheckProcWrap rebuildCheckProcWrapDelegate;

                public delegate bool RebuildCheckProcWrap(TaskData procWrap);
                public AuditLogChangesViewer_Load3 auditLogChangesViewer_load3;
                public delegate void AuditLogChangesViewer_Load3(TaskData procWrap);
                public AuditLogViewer_AddSubForm auditLogViewer_addSubForm;
                public delegate void AuditLogViewer_AddSubForm(TaskData procWrap, Form form);
                public AuditLogViewer_Load2 auditLogViewer_load2;
                public delegate void AuditLogViewer_Load2(TaskData procWrap);

                /// <summary>
                /// The control cursor and UI-invoke flag below are reset by rebuild just before
                /// auditLogChangesViewer_load3 runs.
                /// </summary>
                public List<NORMETOControl.ControlWrapperChange> controlChangeWrapList;
                public int ctrlIndex;
                public bool invokeUiUpdates;

                public UISettings uiSettings;

                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool preventCancelling, bool useThread, bool notBackground, TaskType task, AuditLog_RecordAction auditLog, AuditLog_Base.Task.TaskData.Filter filter, List<object> ctrlList) : base(taskAction, taskCompleted, null, preventCancelling, useThread, notBackground, ctrlList, false)
                {
                    // Outside RensaFen.Application.fs, the caller's preventCancelling and
                    // notBackground are overridden to false, so the task stays cancellable and
                    // runs in the background.
                    if (!RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.fs))
                    {
                        this.preventCancelling = false;
                        this.notBackground = false;
                    }
                    this.task = task;

                    this.auditLog = auditLog;
                    this.filter = filter;

                    @async = true;
                }

                /// <summary>
                /// MemberwiseClone is shallow, so a clone shares the record, filter, control list
                /// and delegates with the original.
                /// </summary>
                public override NORMETOTaskData clone_derived()
                {
                    return (NORMETOTaskData)MemberwiseClone();
                }
            }

            /// <summary>
            /// Entry point for TaskType.Rebuild and the only consumer here of the check, settings
            /// and viewer members of TaskData.
            /// </summary>
            public static void rebuild(NORMETOTaskData data)
            {
                string errStr = null;
                // A missing or wrongly typed payload throws a bare Exception instead of returning.
                if (data == null || !(data is TaskData))
                    throw new Exception();
                TaskData procWrap = ((TaskData)data);

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                // Creates the tracker lazily so the retrieve call and the deserialization error
                // below record into one shared tracker.
                if (procWrap.errorTracker == null)
                    procWrap.errorTracker = new NORMETOErrorTracker();

                if (!procWrap.rebuildCheckProcWrapDelegate.Invoke(procWrap))
                {
                    //already handled if false
                    throw new Exception();
                }

                ListContainer<AuditLog_RecordAction> listCont = null;

                // listCont starts null and is passed by ref. err is set to the inverse of the
                // result, but a failed retrieve does not stop the method here, and its output
                // strings still go on to deserialization.
                procWrap.err = !AuditLog_RecordAction.rebuild<AuditLog_RecordAction>(RebuildPurpose.Retrieve, ref listCont, procWrap.auditLog, true, false, false, out procWrap.preDataStr, out procWrap.postDataStr, procWrap.threadWrap, null, procWrap.errorTracker);

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                // UI settings are loaded before the reflection group is built, because
                // setupObjRefl takes them as input.
                procWrap.auditLog.getDataForUiSettings(ref procWrap.uiSettings, procWrap.threadWrap);

                // On failure the message is logged in dark red and added to the tracker, and the
                // method returns before the group is built or the viewer is called.
                if (!procWrap.auditLog.getDataObjects(procWrap.preDataStr, procWrap.postDataStr, out procWrap.preDataObj, out procWrap.postDataObj, null, procWrap.errorTracker))
                {
                    errStr = NORMETOStackTrace.getTypeAndMethodStr() + "failed to deserialize data to objects: " + procWrap.auditLog;

                    NORMETOLog.printToLog(errStr, Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errStr);

                    return;
                }

                procWrap.objeReflGroup = ObjectReflection.Group.setupObjRefl(procWrap.preDataObj, procWrap.postDataObj, procWrap.uiSettings, procWrap.threadWrap);

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                // The viewer callback is optional. Before handing over the payload, the cursor is
                // reset to 0 and UI-update invoking is switched on.
                if (procWrap.auditLogChangesViewer_load3 != null)
                {
                    procWrap.ctrlIndex = 0;
                    procWrap.invokeUiUpdates = true;
                    procWrap.auditLogChangesViewer_load3(procWrap);
                }
            }

            public static void sync_remote_submitData(NORMETOTaskData data, QueueItem queueItem)
            {
            }
        }
        
        public enum Indexes
        {
            [System.ComponentModel.Description("Index_2")]
            Index_2,
            [System.ComponentModel.Description("Index_3")]
            Index_3,
            [System.ComponentModel.Description("Index_4")]
            Index_4,
            [System.ComponentModel.Description("Index_5")]
            Index_5,
            [System.ComponentModel.Description("Index_6")]
            Index_6,
        }

        /// <summary>
        /// rebuild in this file always passes Retrieve.
        /// </summary>
        public enum RebuildPurpose
        {
            Add,
            Retrieve,
        }
    }
}
