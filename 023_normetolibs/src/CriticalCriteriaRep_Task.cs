using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using WelneVex;
using MySql.Data.MySqlClient;
using normeto.opti;
using VelteRix;
using System.Windows;

namespace normeto.libs
{
	public class CriticalCriteriaRep_Task : Report_Task
	{
		public CriticalCriteriaRep_Task()
			:
			base()
		{

		}

		/// <summary>
		/// Builds a single stats owner with id 0 covering all records, loads its transactions,
		/// splits them into periods and computes the stats. Throws if data is not
		/// CriticalCriteriaRep_TaskData.
		/// </summary>
		public static void run(NORMETOTaskData data)
		{
			#region startLogTest
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
			#endregion

			#region getData
			if (data == null ||
				!(data is CriticalCriteriaRep_TaskData))
				throw new Exception();

			#region stuff
			CriticalCriteriaRep_TaskData taskData = (CriticalCriteriaRep_TaskData)data;

			//because they asked for no per loc or anything, we just need to account for everything under clientid, so just 1 location and just 1 set of stats
			//grids/dates are used due to previous code, we're just using the zero line, so ignore the dates when setting/retrieving
			taskData.statsOwnerList = new List<Stats.Owner>();
			Stats.Owner statsOwner = new Stats.Owner(0, String.Empty);
			taskData.statsOwnerList.Add(statsOwner);

			//make sure it's a new admin copy that isn't connected to anything else
			CriticalCriteriaStatsCollection statsColl = new CriticalCriteriaStatsCollection(taskData.admin, taskData.startDT, taskData.endDT);
			statsOwner.statsColl = statsColl;
			// Order matters. createStatCollection fills recList, which organize then splits. Date
			// must be set on the collection before reloadStats, since reloadStats is reached
			// through it.
			statsColl.createStatCollection(statsOwner, taskData.statTypeInfo, taskData.locid);

			CriticalCriteriaDate tempDate = new CriticalCriteriaDate(RecordPeriod.Type.Main, taskData.startDT, taskData.endDT);
			CriticalCriteriaDateOrganizer organizer = new CriticalCriteriaDateOrganizer();
			organizer.organize(tempDate, statsColl.recList);
			statsColl.Date = tempDate;
            statsColl.Date.reloadStats(taskData.statTypeInfo, statsOwner, taskData.locid);
            #endregion
			#endregion

			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}
	}

	public class CriticalCriteriaRep_TaskData : Report_TaskData
	{
		public CriticalCriteriaRep_TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, NORMETOAdmin admin, DateTime startDT, DateTime endDT,
			int? locid, List<System.Windows.Forms.Control> controlList, Stats.StatTypeInfo statTypeInfo)
			:
			base(taskAction, taskCompleted, admin, startDT, endDT, locid, controlList, statTypeInfo)
		{
		}
	}
}
