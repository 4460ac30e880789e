/*
 * Extends the background-task data holder with a public list of AuditLog_RecordAction.AddWrapper
 * items that the task can carry. Its four constructors forward to the matching NORMETOTaskData
 * constructors, either with a TaskAction and TaskCompleted pair or with a queue-based action. The
 * two longer forms also take a parent thread wrapper, cancel, thread and background flags, and a
 * control list, and pass false as the final base argument.
 */
using normeto.opti.utilities;
using normeto.opti.uts;
using System.Collections.Generic;
namespace normeto.libs
{
	/// <summary>
	/// Description of NORMETOTaskData_ValvaRel.
	/// </summary>
	public class NORMETOTaskData_ValvaRel : NORMETOTaskData
	{
		#region CLASS VARIABLES
		
		/// <summary>
		/// Left null by every constructor, so callers must assign a list before adding to it.
		/// </summary>
		public List<AuditLog_RecordAction.AddWrapper> alAddWrapList;
		#endregion
		
		
		#region CONSTRUCTORS
		public NORMETOTaskData_ValvaRel(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted) :
			base(taskAction, taskCompleted)
		{
		}
		public NORMETOTaskData_ValvaRel(NORMETOTaskData.TaskAction_QueueBased taskAction_queueBased) :
			base(taskAction_queueBased)
		{
		}
		public NORMETOTaskData_ValvaRel(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
		                    ThreadWrapper parentBwWrap, bool preventCancelling, bool useThread, bool notBackground,
		                    List<object> ctrlList):base(taskAction, taskCompleted,
		                    parentBwWrap, preventCancelling, useThread, notBackground, ctrlList, false)
		{
		}
		public NORMETOTaskData_ValvaRel(NORMETOTaskData.TaskAction_QueueBased taskAction_queueBased,
		                    ThreadWrapper parentBwWrap, bool preventCancelling, bool useThread, bool notBackground,
		                    List<object> ctrlList):base(taskAction_queueBased,
		                    parentBwWrap, preventCancelling, useThread, notBackground, ctrlList, false)
		{
		}

		#endregion
	}
}
