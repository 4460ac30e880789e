/*
 * Carries the inputs, the mode and the results of the DirectMail_Base task actions between the
 * caller, the task runner and the action methods. The constructors fill different parts. The
 * per-attachment one sets the mode, message, attachment and optional data rows. The other two set
 * a completion delegate, and the last of them also sets a control list and the mode.
 */
using System.Collections.Generic;
using normeto.libs.DirectMail;
using normeto.libs.Kno2;
using VelteRix;
using normeto.opti.utilities;

namespace normeto.libs.DirectMail_Base
{
    public class DirectMail_Base_TaskData : NORMETOTaskData_ValvaRel
    {
        public enum Task
        {
            GenerateAndSaveXdmFilesFromXmlAttachments,
            AttachmentStatiticsScan
        }
        /// <summary>
        /// 0 is GenerateAndSaveXdmFilesFromXmlAttachments, the first member.
        /// </summary>
        private Task task = 0;

        public delegate void TaskComplete(DirectMail_Base_TaskData data);

        private DirectMail_Base_Message.Mode mode;
        private DirectMail_Base_Message message;
        private DirectMail_Base_MessageAttachment messageAttachment;
        private List<DirectMail_Base_MessageAttachment_Data> messageAttachmentDataList;
        /// <summary>
        /// Public so the extraction action can fill it and the scan can read it after a synchronous
        /// run; it is null until then.
        /// </summary>
        public List<DirectMail_Base_MessageAttachment> newMessageAttachmentList;

        private TaskComplete taskComplete = null;

        public Task TaskProp { get { return task; } }
        public DirectMail_Base_Message.Mode ModeProp { get { return mode; } }
        public DirectMail_Base_Message Message { get { return message; } }
        public DirectMail_Base_MessageAttachment MessageAttachment { get { return messageAttachment; } }
        public List<DirectMail_Base_MessageAttachment_Data> MessageAttachmentDataList { get { return messageAttachmentDataList; } }
        public TaskComplete TaskCompleteProp { get { return taskComplete; } }

        /// <summary>
        /// The scan uses this for each attachment. Passing messageAttachmentDataList makes the
        /// extraction skip its own select, and taskComplete is left null.
        /// </summary>
        public DirectMail_Base_TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task task, bool async, DirectMail_Base_Message.Mode mode, DirectMail_Base_Message message, DirectMail_Base_MessageAttachment messageAttachment, List<DirectMail_Base_MessageAttachment_Data> messageAttachmentDataList = null) : base(taskAction, taskCompleted, null, false, true, false, null)
        {
            this.task = task;
            this.async = async;
            this.mode = mode;
            this.message = message;
            this.messageAttachment = messageAttachment;
            this.messageAttachmentDataList = messageAttachmentDataList;
        }

        /// <summary>
        /// Sets only the completion delegate; the mode, message and attachment keep their defaults.
        /// </summary>
        public DirectMail_Base_TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task task, bool async, TaskComplete taskComplete) : base(taskAction, taskCompleted, null, false, true, false, null)
        {
            this.task = task;
            this.async = async;
            this.taskComplete = taskComplete;
        }

        /// <summary>
        /// Same as the one above, but also sets the mode and passes ctrlList to the base.
        /// </summary>
        public DirectMail_Base_TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task task, bool async, TaskComplete taskComplete, List<object> ctrlList, DirectMail_Base_Message.Mode mode) : base(taskAction, taskCompleted, null, false, true, false, ctrlList)
        {
            this.task = task;
            this.async = async;
            this.taskComplete = taskComplete;
            this.mode = mode;
        }
    }
}
