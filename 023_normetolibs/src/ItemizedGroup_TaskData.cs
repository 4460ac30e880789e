/*
 * Carries the inputs and outputs of one ItemizedGroup_Task call: which group type and which action
 * to run, an optional lab and account id, and the list containers the handlers read and fill.
 * Every instance is marked async by the constructor. The lock object, timer, file-name list and
 * StringBuilder are public slots for status updates, and no constructor sets them.
 */
using normeto.opti.uts;
using normeto.opti.utilities;
using System.Collections.Generic;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Forms;

namespace normeto.libs
{
	public class ItemizedGroup_TaskData : NORMETOTaskData_ValvaRel
	{
		#region "Structors"
		#region Enums
		/// <summary>
		/// DataType selects between the order-group and result-group containers; TaskType names the
		/// action.
		/// </summary>
		public enum DataType { OrderGroup, ResultGroup };
		public enum TaskType { GetList, Send, Retrieve, StatusUpdate, Clear };
		#endregion

		/// <summary>
		/// Short form: account id, all three containers and the control list are passed as null to
		/// the full constructor.
		/// </summary>
		public ItemizedGroup_TaskData(TaskAction taskAction, TaskCompleted taskCompleted, DataType dataType, TaskType task, ItemizedGroup.Lab? lab)
			: this(taskAction, taskCompleted, null, dataType, task, lab, null, null, null, null) { }

		public ItemizedGroup_TaskData(TaskAction taskAction, TaskCompleted taskCompleted, int? acctid, DataType dataType, TaskType task, ItemizedGroup.Lab? lab, OrderGroup.ListContainer orderGroupSendListCont, OrderGroup.ListContainer orderGroupListCont, ResultGroup.ListContainer resultGroupListCont, List<object> ctrlList)
			: base(taskAction, taskCompleted, null, false, false, false, ctrlList)
		{
			// Set after the base constructor, so it overrides whatever the base assigned.
			@async = true;
			this.acctid = acctid;
			this.dataType = dataType;
			this.task = task;
			this.lab = lab;
			this.orderGroupSendListCont = orderGroupSendListCont;
			this.orderGroupListCont = orderGroupListCont;
			this.resultGroupListCont = resultGroupListCont;
		}
		#endregion

		#region "Member Variables"
		public int? acctid;
		public DataType dataType;
		public TaskType task;
		public ItemizedGroup.Lab? lab;
		public OrderGroup.ListContainer orderGroupSendListCont;
		public OrderGroup.ListContainer orderGroupListCont;
		public ResultGroup.ListContainer resultGroupListCont;
		/// <summary>
		/// Not initialised here; a caller using statusUpdateTimer must assign it first.
		/// </summary>
		public object statusUpdateTimerLockObj;
		public System.Timers.Timer statusUpdateTimer;
		public List<string> resultFileNameList;
		public StringBuilder statusSb;
		#endregion
	}
}
