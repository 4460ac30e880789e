/*
 * Runs two task types, creating and updating a user, as static methods that take the shared task
 * data. Each method checks that the data is this class's TaskData and logs a start line. It
 * returns early if the thread wrapper is already cancelled, then finds the first
 * LoadingProgressCtrl in the control list. It creates a ProgressTracker on that control, which may
 * be null, links the control to the tracker and thread wrapper, and writes the start line to the
 * tracker as well. TaskData carries the task type and the user fields, and its constructor ensures
 * an error tracker exists.
 */
using VelteRix;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FHIR_API {
    /// <summary>
    /// This is a catch-all file for multiple kinds of tasks that have different inputs and outputs.
    /// The TaskData object is the thing underlying the different kinds of tasks, each with a taskType.
    /// </summary>
    public class Task : normeto.opti.utilities.NORMETOTask {

        /// <summary>
        /// Stored in TaskData so the data object records which of the two operations it was built
        /// for.
        /// </summary>
        public enum TaskType { CreateUser, UpdateUser }

        public static void createUser(normeto.opti.utilities.NORMETOTaskData data) {
            // Null data and data of any other task-data type are both rejected with a plain
            // Exception that has no message.
            if (data == null || !(data is Task.TaskData)) throw new Exception();
            Task.TaskData taskData = (Task.TaskData)data;
            string preLogStr = NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
            normeto.opti.utilities.NORMETOLog.printToLog(preLogStr);

            // The cancellation check comes after the start line is logged, so a cancelled task
            // still leaves a log entry but sets up no progress display.
            if (normeto.opti.utilities.ThreadWrapper.cancelled(taskData.threadWrap)) {
                return;
            }
            normeto.opti.utilities.LoadingProgressCtrl loadingProgressCtrl = null;
            if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.ctrlList)) {
                // Only the first LoadingProgressCtrl in the list is used; later ones and
                // non-control objects are ignored.
                foreach (Object ctrl in taskData.ctrlList) {
                    if (ctrl is normeto.opti.utilities.LoadingProgressCtrl) {
                        loadingProgressCtrl = (normeto.opti.utilities.LoadingProgressCtrl)ctrl;
                        break;
                    }
                }
            }
            // The tracker is built even when no control was found, in which case it gets a null
            // control.
            normeto.opti.utilities.ProgressTracker tracker = new normeto.opti.utilities.ProgressTracker(loadingProgressCtrl, 0);
            if (loadingProgressCtrl != null) {
                loadingProgressCtrl.initFromProgressTracker(tracker, taskData.threadWrap);
            }
            tracker.addLog(preLogStr);
            normeto.opti.utilities.ThreadWrapper.cancelled(taskData.threadWrap);
        }

        public static void updateUser(normeto.opti.utilities.NORMETOTaskData data) {
            if (data == null || !(data is Task.TaskData)) throw new Exception();
            Task.TaskData taskData = (Task.TaskData)data;
            string preLogStr = NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
            normeto.opti.utilities.NORMETOLog.printToLog(preLogStr);

            if (normeto.opti.utilities.ThreadWrapper.cancelled(taskData.threadWrap)) {
                return;
            }
            normeto.opti.utilities.LoadingProgressCtrl loadingProgressCtrl = null;
            if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.ctrlList)) {
                foreach (Object ctrl in taskData.ctrlList) {
                    if (ctrl is normeto.opti.utilities.LoadingProgressCtrl) {
                        loadingProgressCtrl = (normeto.opti.utilities.LoadingProgressCtrl)ctrl;
                        break;
                    }
                }
            }
            normeto.opti.utilities.ProgressTracker tracker = new normeto.opti.utilities.ProgressTracker(loadingProgressCtrl, 0);
            if (loadingProgressCtrl != null) {
                loadingProgressCtrl.initFromProgressTracker(tracker, taskData.threadWrap);
            }
            // The start line is written a second time here, to the tracker, so it shows up
            // alongside the progress.
            tracker.addLog(preLogStr);
            normeto.opti.utilities.ThreadWrapper.cancelled(taskData.threadWrap);
        }

        public class TaskData : normeto.opti.utilities.NORMETOTaskData {
            /// <summary>
            /// Set only by the constructor and exposed read-only through TaskProp, so the task type
            /// cannot change after construction.
            /// </summary>
            private TaskType task;
            public TaskType TaskProp { get { return task; } }

            public string firstName;
            public string lastName;
            public string fullName;
            public string emailAddress;
            public bool active;
            public string userType;
            public DateTime dateOfBirth;
            public string sex;
            public Int64 organizationId;


            public TaskData(
                        TaskAction taskAction, TaskCompleted taskCompleted,
                        bool async, TaskType task,
                        List<Object> ctrlList, normeto.opti.utilities.ThreadWrapper parentThreadWrap,
                        ref normeto.opti.utilities.NORMETOErrorTracker errorTracker)
                : base(
            taskAction, taskCompleted, parentThreadWrap,
            false, true,
            false, ctrlList, false) {
                this.async = async;
                this.task = task;
                // Because the tracker is passed by ref, a null argument is replaced in the
                // caller's variable too, so caller and task data end up sharing the same tracker
                // object.
                if (errorTracker == null) {
                    errorTracker = new normeto.opti.utilities.NORMETOErrorTracker();
                }
                this.errorTracker = errorTracker;
            }
        }
    }
}
