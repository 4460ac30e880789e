/*
 * Carries the shared state for one schedule-conflict correction session between the correction
 * form and its background task. The form fills in taskList with a single Task, sets softReload and
 * direction, then hands this object to an asynchronous run. On completion the form reads back
 * softReload, currTargetScw and messageSb.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace normeto.libs
{
	public class SchedConf_TaskData : NORMETOTaskData
	{
		public NORMETOAdmin admin;
		public Mode mode;
		public List<Task> taskList;
		public Direction direction = Direction.None;
		public DateTimeStartEnd dtStartEnd = null;
		public List<Schedule> targetApptList = null;
		public List<Control> controlList = null;

		public bool firstCheckComplete = false;
		/// <summary>
		/// Set true only by checkForConflicts with no modified wrapper; runComplete then refreshes
		/// the grid's combos instead of rebuilding every row.
		/// </summary>
		public bool softReload = false;
		public bool firstReloadComplete = false;
		public DateTime? lastReloadDate = null;		//initially null
		/// <summary>
		/// The form's closing handler clears this only when it still points at that same form.
		/// </summary>
		public schedPage_confCorr confCorrForm = null;
		public bool outsideSave = false;
		/// <summary>
		/// runComplete reads Length without a null check, so this must be set before completion.
		/// </summary>
		public System.Text.StringBuilder messageSb = null;

		public List<NORMETOLocation> locList;                   //all required locations
		public List<Patient> patList;								//all required patients
		public List<Employee> empList;                      //all required employees
		public List<EmployeeWrapper> empWrapList;			//all required employee wrappers

		public Schedule.ListContainer apptList;
		public EmpSchedList esList;
		public EmpSchedDayList esdList;

		public SchedConfWrap currTargetScw;                 //current target from target list
		public SchedConfWrap currModifiedScw;
		public List<SchedConfWrap> targetScwList;
		public List<SchedConfWrap> currScwList;             //all schedconfwraps created between the current start/end datetimes
		public List<SchedConfWrap> scwList;                 //all schedconfwraps created to save/overwrite for this task

		public SchedConf_TaskData( TaskAction taskAction, TaskCompleted taskCompleted, NORMETOAdmin admin, Mode mode, List<Schedule> targetApptList, schedPage_confCorr confCorrForm, List<Control> controlList ) : base( taskAction, taskCompleted )
		{
      this.@async = true;
			this.admin = admin;
			this.mode = mode;
			this.targetApptList = targetApptList;
			this.confCorrForm = confCorrForm;
			this.controlList = controlList;
		}

		public enum Mode
		{
			SingleAppts,
			DateRange
		}

		/// <summary>
		/// Left and right buttons set Past and Future; Refresh sets None before ReloadData.
		/// </summary>
		public enum Direction
		{
			None,
			[Description( "past" )]
			Past,
			[Description( "future" )]
			Future
		}

		public enum Task
		{
			PreShowReloadCheck, ReloadData, CheckForConflicts, SaveChanges
		}
	}
}
