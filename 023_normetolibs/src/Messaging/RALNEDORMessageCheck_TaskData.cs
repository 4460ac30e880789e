/*
 * Carries the inputs and results of one asynchronous messaging task: the TaskType says which
 * operation to run, and the other fields hold its parameters (thread types, thread number or id, a
 * message to read, a filter, a UI wrapper) and the output lists. The shorter constructors chain
 * into the longer ones, and every full constructor sets async to true. Which fields get set
 * depends on the constructor chosen, so a task's code should read only the fields its constructor
 * fills in.
 */
using System.Collections.Generic;
using normeto.libs.Messaging;
using normeto.opti.utilities;
using System.Timers;

namespace normeto.libs.Messaging {
	public class RALNEDORMessageCheck_TaskData : NORMETOTaskData {
		public TaskType task;
		public List<RALNEDORMessageThread.ThreadType> typeList;
		public object timer_lockObj;
		public Timer timer;
		public long? threadTableNumber;
		public long? threadId;
		public RALNEDORMessage readMsg;
		public RALNEDORMessage_Filter filter;
		public RALNEDORMessageThreadUIWrapper threadUiWrap;
		public bool getEarlier_scrollToTop;
		public RALNEDORMessage.Settings settings;
		public RALNEDORMessageList mailMsgList;
		public RALNEDORMessageList imMsgList;

		private RALNEDORMessage_PortMessagesFromOldVersion_SyncObj syncObj;
		private bool shouldPerform;
		private TaskComplete taskComplete;

		public RALNEDORMessage_PortMessagesFromOldVersion_SyncObj SyncObj {
			get { return syncObj; }
			set { syncObj = value; }
		}

		public bool ShouldPerform {
			get { return shouldPerform; }
			set { shouldPerform = value; }
		}

		public enum TaskType {
			Retrieve,
			SingleRead,
			GetUnread,
			GetEarlier,
			Clear,
			RetrieveThreadsWhereMember,
			Attempt_PortMessagesFromOldVersion,
			PortMessagesFromOldVersion
		}

		public delegate void TaskComplete(RALNEDORMessageCheck_TaskData procWrap);

		public TaskComplete TaskCompleteProp {
			get { return taskComplete; }
			set { taskComplete = value; }
		}

		/// <summary>
		/// Passes null as typeList; with four arguments this resolves to the typeList overload,
		/// which goes on to a null ctrlList and null thread ids.
		/// </summary>
		public RALNEDORMessageCheck_TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task) : this(taskAction, taskCompleted, task, null) {}

		/// <summary>
		/// A single-message read always uses TaskType.SingleRead, with a one-element type list
		/// holding the ThreadType default value; readMsg is assigned after the chained constructor
		/// has run.
		/// </summary>
		public RALNEDORMessageCheck_TaskData(TaskAction taskAction, TaskCompleted taskCompleted, RALNEDORMessage readMsg) : this(taskAction, taskCompleted, TaskType.SingleRead, new List<RALNEDORMessageThread.ThreadType>(new RALNEDORMessageThread.ThreadType[1])) {
			this.readMsg = readMsg;
		}

		/// <summary>
		/// Takes a UI wrapper instead of a control list, calls a different base constructor, and
		/// leaves mailMsgList null.
		/// </summary>
		public RALNEDORMessageCheck_TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, List<RALNEDORMessageThread.ThreadType> typeList, RALNEDORMessageThreadUIWrapper threadUiWrap) : base(taskAction, taskCompleted, null, false, true) {
			this.async = true;
			this.task = task;
			this.typeList = typeList;
			this.threadUiWrap = threadUiWrap;
		}

		/// <summary>
		/// The cast picks the ctrlList overload; a bare null would be ambiguous with the
		/// RALNEDORMessageThreadUIWrapper overload and would not compile.
		/// </summary>
		public RALNEDORMessageCheck_TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, List<RALNEDORMessageThread.ThreadType> typeList) : this(taskAction, taskCompleted, task, typeList, (List<object>)null) {}

		public RALNEDORMessageCheck_TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, List<RALNEDORMessageThread.ThreadType> typeList, List<object> ctrlList) : this(taskAction, taskCompleted, task, typeList, ctrlList, null, null) {}

		/// <summary>
		/// This is the only constructor that creates mailMsgList, fixed to Mail threads. No
		/// constructor here sets imMsgList.
		/// </summary>
		public RALNEDORMessageCheck_TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, List<RALNEDORMessageThread.ThreadType> typeList, List<object> ctrlList, long? threadTableNumber, long? threadId) : base(taskAction, taskCompleted, null, false, false, false, ctrlList) {
			this.async = true;
			this.task = task;
			this.typeList = typeList;
			this.threadTableNumber = threadTableNumber;
			this.threadId = threadId;
			mailMsgList = new RALNEDORMessageList(RALNEDORMessageThread.ThreadType.Mail);
		}

		/// <summary>
		/// Stores a filter and a TaskComplete callback, which TaskCompleteProp exposes. It leaves
		/// the thread ids and mailMsgList null.
		/// </summary>
		public RALNEDORMessageCheck_TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, List<RALNEDORMessageThread.ThreadType> typeList, RALNEDORMessage_Filter filter, TaskComplete taskComplete) : base(taskAction, taskCompleted, null, false, true) {
			this.async = true;
			this.task = task;
			this.typeList = typeList;
			this.filter = filter;
			this.taskComplete = taskComplete;
		}
	}
}
