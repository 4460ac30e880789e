/*
 * Runs the employee sales report: it loads every employee from the admin, makes one stats owner
 * per employee named "last, first middle", and for each owner builds a stats collection, organizes
 * its records into an EmpSalesDate spanning the task's start and end, and reloads the stats.
 * Owners share the task's statTypeInfo and locid, but each gets its own collection and date tree.
 * The owner list is attached to the task data before any collection is filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using WelneVex;
using MySql.Data.MySqlClient;
using normeto.opti;
using VelteRix;
using System.Windows;

namespace normeto.libs
{
	public class EmpSalesRep_Task : Report_Task
	{
		public EmpSalesRep_Task()
			:
			base()
		{

		}

		public static void run(NORMETOTaskData data)
		{
			#region startLogTest
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
			#endregion

			#region getData
			// Any data other than EmpSalesRep_TaskData throws a plain Exception before work
			// starts.
			if (data == null ||
				!(data is EmpSalesRep_TaskData))
				throw new Exception();

			#region stuff
			EmpSalesRep_TaskData taskData = (EmpSalesRep_TaskData)data;

			//have to get all employees and organize by there
			Employee[] tempEmps = taskData.admin.getAllEmps(true);
			// With no employees the method returns before the end log entry and leaves
			// statsOwnerList unchanged.
			if (!NORMETOArray.NotNullOrEmpty(tempEmps))
				return;

			List<Stats.Owner> statsOwnersInit = new List<Stats.Owner>();
			taskData.statsOwnerList = statsOwnersInit;

			foreach (Employee emp in tempEmps)
			{
				StringBuilder sb = new StringBuilder();

				// Missing parts become empty strings: last X, no first name and middle Y give "X,
				// Y".
				sb.Append(!String.IsNullOrEmpty(emp.last) ? emp.last : String.Empty);
				sb.Append(", ");
				sb.Append(!String.IsNullOrEmpty(emp.first) ? emp.first : String.Empty);
				sb.Append(!String.IsNullOrEmpty(emp.middle) ? (" " + emp.middle) : String.Empty);
				
				statsOwnersInit.Add(new Stats.Owner(emp.empid, sb.ToString()));
			}

			//make sure it's a new admin copy that isn't connected to anything else
			foreach (Stats.Owner statsOwner in statsOwnersInit)
			{
				// A failure for one employee is caught so the rest still run; that owner keeps
				// whatever statsColl was assigned before the failure.
				try
				{
					EmpSalesStatsCollection statsColl = new EmpSalesStatsCollection(taskData.admin, taskData.startDT, taskData.endDT);
					statsOwner.statsColl = statsColl;
					statsColl.createStatCollection(statsOwner, taskData.statTypeInfo, taskData.locid);

					EmpSalesDate tempDate = new EmpSalesDate(RecordPeriod.Type.Main, taskData.startDT, taskData.endDT);
					EmpSalesDateOrganizer organizer = new EmpSalesDateOrganizer();
					organizer.organize(tempDate, statsColl.recList);
					statsColl.Date = tempDate;
					statsColl.Date.reloadStats(taskData.statTypeInfo, statsOwner, taskData.locid);
				}
				catch (Exception)
				{
					continue;
				}
			}
			#endregion
			#endregion

			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}
	}

	public class EmpSalesRep_TaskData : Report_TaskData
	{
		public EmpSalesRep_TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, NORMETOAdmin admin, DateTime startDT, DateTime endDT,
			int? locid, List<System.Windows.Forms.Control> controlList, Stats.StatTypeInfo statTypeInfo)
			:
			base(taskAction, taskCompleted, admin, startDT, endDT, locid, controlList, statTypeInfo)
		{
		}
	}
}
