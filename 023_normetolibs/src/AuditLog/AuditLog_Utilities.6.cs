/*
 * Builds the audit log's task data in one of two ways: from a task action with a completion
 * callback and threading options, keeping the task type and async flag on the instance, or from a
 * queue-based action passed straight to the base.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Windows.Threading;
using normeto.opti;
using normeto.opti.aims;
using NHapi.Base;
using NHapi.Base.Model;
using NHapi.Model.V231.Message;
using NHapi.Model.V231.Group;
using NHapi.Model.V231.Segment;
using NHapi.Model.V23.Message;
using NHapi.Model.V23.Group;
using NHapi.Model.V23.Segment;
using NHapi.Model.V251.Message;
using NHapi.Model.V251.Group;
using NHapi.Model.V251.Segment;
using NHapi.Base.Parser;
using System.Security.Principal;
using System.Web.Services.Protocols;
using System.Data.SQLite;
using normeto.opti.utilities;
using System.Threading.Tasks;

using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using System.Buffers;
using normeto.opti.uts;

namespace normeto.libs.AuditLog
{
    public partial class AuditLog_Utilities
    {
        public partial class TaskData : NORMETOTaskData
        {
            /// <summary>
            /// The base receives null in its third slot and false as its last argument, and the
            /// async flag is not passed to it but kept on this instance.
            /// </summary>
            public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool preventCancelling, bool async, bool useThread, bool notBackground, Task.TaskType task, List<object> ctrlList) : base(taskAction, taskCompleted, null, preventCancelling, useThread, notBackground, ctrlList, false)
            {
                this.task = task;
                this.async = async;
            }

            /// <summary>
            /// Assigns neither task nor async here, so everything comes from the base constructor.
            /// </summary>
            public TaskData(TaskAction_QueueBased taskAction_QueueBased) : base(taskAction_QueueBased)
            {
            }
        }
    }
}
