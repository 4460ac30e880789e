/*
 * Finds and corrects scheduling conflicts for appointments. It reloads appointments and employee
 * schedule data through NORMETOAdmin and wraps each appointment in a SchedConfWrap that pairs the
 * live appointment (newAppt) with a baseline copy (oldAppt). It flags a ScheduleConflict when no
 * scheduled period of the employee accepts the appointment's time, and an ApptConflict when
 * another wrapper for the same employee and location falls in range of its time. Edited
 * appointments are saved back. run does the data work on a shared SchedConf_TaskData, in either
 * single-appointment mode or date-range mode, and taskCompleted then shows or refreshes the
 * correction form on the UI thread. Reloads must come before conflict checks, because
 * checkForConflicts reads the employee, esList and esdList data that the reload methods fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using normeto.opti.aims;
using System.Windows.Forms;

namespace normeto.libs
{
	/// <summary>
	/// Stateless apart from the SchedConf_TaskData passed to each static method; the instance only
	/// exists to call runTask.
	/// </summary>
	public class SchedConfCorr_Task : NORMETOTask
	{
		/// <summary>
		/// Starts a conflict check whose only task is PreShowReloadCheck, registering run as the
		/// work step and taskCompleted as the completion step of the same task data.
		/// </summary>
		public static void checkAndShow(NORMETOAdmin admin, SchedConf_TaskData.Mode mode, List<Schedule> targetApptList)
		{
			SchedConf_TaskData cniTaskData = new SchedConf_TaskData(run, taskCompleted, admin, mode, targetApptList, null, null);
			// PreShowReloadCheck makes run reload and, in single-appointment mode, search forward;
			// it is also what makes taskCompleted open or refresh the correction form.
			ValneVo.AddValue(ref cniTaskData.taskList, SchedConf_TaskData.Task.PreShowReloadCheck);
			SchedConfCorr_Task schedPage_task = new SchedConfCorr_Task();
			schedPage_task.runTask(cniTaskData, true);
		}

		public SchedConfCorr_Task() { }

		public static void run(NORMETOTaskData data)
		{
			// Only SchedConf_TaskData is accepted; null or any other task data type throws.
			if (data == null || !(data is SchedConf_TaskData))
				throw new Exception();

			SchedConf_TaskData sched_taskData = (SchedConf_TaskData)data;
			// The message buffer is replaced on every run, so it holds only the messages produced
			// by this pass.
			sched_taskData.messageSb = new StringBuilder();

			// Without an admin or any task, there is nothing to do and the task data is left
			// untouched apart from the fresh message buffer.
			if (sched_taskData.admin == null || !ValneVo.NotNullOrEmpty(sched_taskData.taskList))
				return;

			if (sched_taskData.mode.Equals(SchedConf_TaskData.Mode.SingleAppts))
			{
				if (!ValneVo.NotNullOrEmpty(sched_taskData.targetApptList))
					return;

				// The reload branch takes priority over CheckForConflicts: when both tasks are
				// listed, the else-if means only the reload runs.
				if (sched_taskData.taskList.Contains(SchedConf_TaskData.Task.PreShowReloadCheck) ||
					sched_taskData.taskList.Contains(SchedConf_TaskData.Task.ReloadData))
				{
					// A pre-show check always searches forward, so reloadDataSequential starts at
					// the first target (or the one after the current target) and moves to later
					// appointments.
					if (sched_taskData.taskList.Contains(SchedConf_TaskData.Task.PreShowReloadCheck))
						sched_taskData.direction = SchedConf_TaskData.Direction.Future;

					// Cleared so that only a change detected during this reload (see reloadAppts)
					// can set it again.
					sched_taskData.outsideSave = false;

					reloadUniversalData(sched_taskData);
					// Builds a wrapper for every target appointment; these wrappers are also
					// registered in data.scwList.
					setSchedConfWrap(sched_taskData, sched_taskData.targetApptList, ref sched_taskData.targetScwList);

					if (!ValneVo.NotNullOrEmpty(sched_taskData.targetScwList))
						return;

					reloadDataSequential(sched_taskData);
				}
				else if (sched_taskData.taskList.Contains(SchedConf_TaskData.Task.CheckForConflicts))
				{
					// Re-checks only the appointment the user just modified: its day is reloaded,
					// any new wrappers are merged by reference into currScwList, conflicts are
					// recomputed, and unrelated unchanged wrappers are pruned.
					SchedConfWrap.cleanListOf(sched_taskData.scwList, false);
					List<SchedConfWrap> tempScwList = null;
					reloadDataForSingleAppt(sched_taskData, sched_taskData.currModifiedScw, ref tempScwList);
					ValneVo.AddReferences(ref sched_taskData.currScwList, tempScwList);
					checkForConflicts(sched_taskData, sched_taskData.currScwList);
					removeSuperfluous(sched_taskData.currScwList, sched_taskData.currTargetScw);
				}

				if (sched_taskData.taskList.Contains(SchedConf_TaskData.Task.SaveChanges))
				{
					// Saving in single mode works on the current target's group, so nothing is
					// saved until a target has been chosen.
					if (sched_taskData.currTargetScw == null)
						return;

					SchedConfWrap.cleanListOf(sched_taskData.scwList, true);
					// Direction None keeps reloadDataSequential on the current target: it
					// reprocesses that index and stops, instead of stepping to another
					// appointment.
					sched_taskData.direction = SchedConf_TaskData.Direction.None;

					DateTimeStartEnd dayStartEnd = null;
					// A target without a usable date stops the save before any reload happens.
					if (!DateTimeStartEnd.getForDate(sched_taskData.currTargetScw.newAppt.date, out dayStartEnd))
						return;

					sched_taskData.outsideSave = false;
					reloadDataSequential(sched_taskData);
					checkForConflicts(sched_taskData, sched_taskData.currScwList);
					removeSuperfluous(sched_taskData.currScwList, sched_taskData.currTargetScw);

					// If the reload found appointments changed elsewhere, the save is skipped and
					// the closing message asks the user to review them first.
					if (!sched_taskData.outsideSave)
						saveChanges(sched_taskData, sched_taskData.currScwList);
				}
			}
			else if (sched_taskData.mode.Equals(SchedConf_TaskData.Mode.DateRange))
			{
				// On the first pass, the range comes from the target appointments. After sorting
				// by date and time, it runs from midnight of the first target's day to 23:59:59 of
				// the last target's day. For example, targets on the 3rd at 14:00 and on the 5th
				// at 09:00 give a range from the 3rd at 00:00:00 to the 5th at 23:59:59.
				if (ValneVo.NotNullOrEmpty(sched_taskData.targetApptList) && !sched_taskData.firstReloadComplete)
				{
					ValneVo.Sort(ref sched_taskData.targetApptList, Schedule.CompareDateTime());
					Schedule firstAppt = sched_taskData.targetApptList[0];
					Schedule lastAppt = sched_taskData.targetApptList[sched_taskData.targetApptList.Count - 1];

					sched_taskData.dtStartEnd = new DateTimeStartEnd(new DateTime(firstAppt.date.Value.Year, firstAppt.date.Value.Month, firstAppt.date.Value.Day, 0, 0, 0),
						new DateTime(lastAppt.date.Value.Year, lastAppt.date.Value.Month, lastAppt.date.Value.Day, 23, 59, 59));
				}
				else if (ValneVo.NotNullOrEmpty(sched_taskData.apptList.list) && sched_taskData.firstReloadComplete)
				{
					sched_taskData.apptList.sort(Schedule.CompareDateTime(), false);
					Schedule firstAppt = sched_taskData.apptList.list[0];
					Schedule lastAppt = sched_taskData.apptList.list[sched_taskData.apptList.list.Count - 1];

					sched_taskData.dtStartEnd = new DateTimeStartEnd(new DateTime(firstAppt.date.Value.Year, firstAppt.date.Value.Month, firstAppt.date.Value.Day, 0, 0, 0),
						new DateTime(lastAppt.date.Value.Year, lastAppt.date.Value.Month, lastAppt.date.Value.Day, 23, 59, 59));
				}
				// Neither source produced a range, so there is nothing to load or check.
				if (sched_taskData.dtStartEnd == null)
					return;

				if (sched_taskData.taskList.Contains(SchedConf_TaskData.Task.PreShowReloadCheck) ||
					sched_taskData.taskList.Contains(SchedConf_TaskData.Task.ReloadData))
				{
					sched_taskData.outsideSave = false;

					SchedConfWrap.cleanListOf(sched_taskData.scwList, true);
					reloadDataForDateRange(sched_taskData, sched_taskData.dtStartEnd);
					checkForConflicts(sched_taskData, sched_taskData.scwList);
				}
				// This is not an else-if, so a run that lists both ReloadData and
				// CheckForConflicts checks the list a second time after the reload's own check.
				if (sched_taskData.taskList.Contains(SchedConf_TaskData.Task.CheckForConflicts))
				{
					SchedConfWrap.cleanListOf(sched_taskData.scwList, false);
					checkForConflicts(sched_taskData, sched_taskData.scwList);
				}
				// The data is reloaded and checked immediately before saving, so outsideSave
				// reflects changes stored by others since the user last saw the data.
				if (sched_taskData.taskList.Contains(SchedConf_TaskData.Task.SaveChanges) && ValneVo.NotNullOrEmpty(sched_taskData.scwList))
				{
					sched_taskData.outsideSave = false;

					SchedConfWrap.cleanListOf(sched_taskData.scwList, true);
					reloadDataForDateRange(sched_taskData, sched_taskData.dtStartEnd);
					checkForConflicts(sched_taskData, sched_taskData.scwList);

					if (!sched_taskData.outsideSave)
						saveChanges(sched_taskData, sched_taskData.scwList);
				}
			}

			// The warning is only added when direction is None. In single mode that is the case
			// after SaveChanges; in date-range mode it depends on the direction set by the caller.
			if ((ValneVo.Contains(sched_taskData.taskList, SchedConf_TaskData.Task.SaveChanges) ||
				ValneVo.Contains(sched_taskData.taskList, SchedConf_TaskData.Task.ReloadData))
				&& sched_taskData.direction.Equals(SchedConf_TaskData.Direction.None) && sched_taskData.outsideSave)
			{
				sched_taskData.messageSb.Append("Changes have been made to appointments outside of this prompt.").Append("\r\n")
					.Append("Please review these changes before you save your changes.").Append("\r\n\r\n");
			}
		}

		public static void taskCompleted(NORMETOTaskData data)
		{
			if (data == null || !(data is SchedConf_TaskData))
				throw new Exception();

			SchedConf_TaskData sched_taskData = (SchedConf_TaskData)data;

			if (sched_taskData.mode.Equals(SchedConf_TaskData.Mode.SingleAppts))
			{
				// In single mode, a pre-show check that found no conflicted or edited target
				// leaves currTargetScw or currScwList empty, and no form is shown.
				if (ValneVo.Contains(sched_taskData.taskList, SchedConf_TaskData.Task.PreShowReloadCheck) && 
					(sched_taskData.currTargetScw == null || !ValneVo.NotNullOrEmpty(sched_taskData.currScwList)))
					return;
			}
			
			// A pre-show check with wrappers to show either creates the correction form or rebinds
			// the existing one to this task data, then makes it visible and reloads its grid.
			if (ValneVo.Contains(sched_taskData.taskList, SchedConf_TaskData.Task.PreShowReloadCheck) &&
				ValneVo.NotNullOrEmpty(sched_taskData.scwList))
			{
				if (sched_taskData.confCorrForm == null)
				{
					UIHelper.UIThreadInvokeSync(sched_taskData.confCorrForm, () =>
					{
						sched_taskData.confCorrForm = new schedPage_confCorr(sched_taskData.admin, sched_taskData);
						sched_taskData.confCorrForm.Show();
					});
				}
				else
				{
					UIHelper.UIThreadInvokeSync(sched_taskData.confCorrForm, () =>
					{
						// The existing form is reused: setMembers points it at the new task data
						// before runComplete refreshes it.
						sched_taskData.confCorrForm.setMembers(sched_taskData.admin, sched_taskData);
						sched_taskData.confCorrForm.runComplete(sched_taskData, false);
					});
				}

				UIHelper.UIThreadInvokeSync(sched_taskData.confCorrForm, () =>
				{
					sched_taskData.confCorrForm.Visible = true;
					sched_taskData.confCorrForm.BringToFront();
					sched_taskData.confCorrForm.schedGridField.reloadGridUi();
				});
			}
			else if (sched_taskData.confCorrForm != null && !ValneVo.NotNullOrEmpty(sched_taskData.controlList))
			{
				UIHelper.UIThreadInvokeSync(sched_taskData.confCorrForm, () =>
				{
					sched_taskData.confCorrForm.runComplete(sched_taskData, true);
				});
			}
			else if (ValneVo.NotNullOrEmpty(sched_taskData.controlList))
			{
				// Each registered control that implements ISchedPageConflictCorrection is
				// notified; null entries and other control types are skipped. The calls are
				// marshalled through confCorrForm's UI thread.
				foreach (Control c in sched_taskData.controlList)
				{
					if (c == null)
					{ }
					else if (c is ISchedPageConflictCorrection)
					{
						ISchedPageConflictCorrection spccForm = (ISchedPageConflictCorrection)c;
						UIHelper.UIThreadInvokeSync(sched_taskData.confCorrForm, () =>
						{
							spccForm.runComplete(sched_taskData, true);
						});
					}
				}
			}
		}

		/// <summary>
		/// Runs checkForConflicts against data.scwList once for every entry of currScwList; the
		/// entry itself is not passed on.
		/// </summary>
		public static void checkForConflictsSequential(SchedConf_TaskData data)
		{
			if (ValneVo.NotNullOrEmpty(data.currScwList))
			{
				foreach (SchedConfWrap scw in data.currScwList)
					checkForConflicts(data, data.scwList);
			}
		}

		/// <summary>
		/// Convenience overload for callers that do not need to know whether any conflict was
		/// found.
		/// </summary>
		public static void checkForConflicts(SchedConf_TaskData data, List<SchedConfWrap> scwList)
		{
			bool b = false;
			checkForConflicts(data, scwList, out b);
		}

		/// <summary>
		/// Recomputes statusList for every wrapper in scwList that has a readable time. Wrappers
		/// still left without a status are then either marked NoConflict or removed. conflictsFound
		/// is true if any ScheduleConflict or ApptConflict was set.
		/// </summary>
		public static void checkForConflicts(SchedConf_TaskData data, List<SchedConfWrap> scwList, out bool conflictsFound)
		{
			conflictsFound = false;

			// With no employees or no wrappers, there is nothing to compare, but the first check
			// still counts as done.
			if (!ValneVo.NotNullOrEmpty(data.empWrapList) || !ValneVo.NotNullOrEmpty(scwList))
			{
				data.firstCheckComplete = true;
				return;
			}

			// Sorting by date and time puts the earliest appointment first and the latest last, so
			// the span covers whole days from the first day at 00:00:00 to the last day at
			// 23:59:59.
			ValneVo.Sort(ref scwList, SchedConfWrap.CompareApptDateTimeDuration());
			DateTimeStartEnd dayStartEnd = new DateTimeStartEnd(new DateTime(scwList[0].newAppt.date.Value.Year, scwList[0].newAppt.date.Value.Month, scwList[0].newAppt.date.Value.Day, 0, 0, 0),
				new DateTime(scwList[scwList.Count - 1].newAppt.date.Value.Year, scwList[scwList.Count - 1].newAppt.date.Value.Month, scwList[scwList.Count - 1].newAppt.date.Value.Day, 23, 59, 59));

			// Gets the scw corresponding with each emp
			ValneVo.Sort(ref scwList, SchedConfWrap.CompareApptEmpid());
			foreach (EmployeeWrapper empWrap in data.empWrapList)
			{
				// gets esList and esdList for each emp
				EmpSched searchEs = new EmpSched();
				searchEs.empid = empWrap.emp.empid;
				// Collects every EmpSched and EmpSchedDay row of this employee from the reloaded
				// lists.
				List<EmpSched> empEsList = ValneVo.SearchList_GetAllMatching(searchEs, data.esList.list, EmpSched.CompareEmpid());

				EmpSchedDay searchEsd = new EmpSchedDay();
				searchEsd.empid = empWrap.emp.empid;
				List<EmpSchedDay> empEsdList = ValneVo.SearchList_GetAllMatching(searchEsd, data.esdList.list, EmpSchedDay.CompareEmpid());

				// gets the intersection of the esList and esdList
				List<EmpSchedDayWrapper> esdWrapList = null;
				esdWrapList = ValneVo.CastListToDerived<Record, EmpSchedDayWrapper>(
					EmpSchedDayWrapper.getUniqueForPeriod(data.admin, empWrap.emp.empid, null, dayStartEnd.startTime.Value,
					dayStartEnd.endTime.Value, EmpSched.Mode.Schedule, false, empEsList, empEsdList));

				// Sorted by day and location so the per-appointment lookup below can find the
				// schedule day for that date and location.
				empWrap.empSchedDayList = EmpSchedDayWrapper.getEmpSchedDayList(esdWrapList);
				ValneVo.Sort(ref empWrap.empSchedDayList, EmpSchedDay.CompareDayLocid());

				// sends each wrapper appropriately and adds conflicts to statusList
				SchedConfWrap searchScw = new SchedConfWrap();
				searchScw.newAppt = new Schedule();
				searchScw.newAppt.empid = empWrap.emp.empid;
				// Only this employee's wrappers are compared with each other, so appointments of
				// different employees never raise an ApptConflict.
				List<SchedConfWrap> empScwList = ValneVo.SearchList_GetAllMatching(searchScw, scwList, SchedConfWrap.CompareApptEmpid());

				if (ValneVo.NotNullOrEmpty(empScwList))
				{
					for (int i = empScwList.Count - 1; i >= 0; i--)
					{
						SchedConfWrap confScw = empScwList[i];

						// Statuses are cleared first, so every status reflects only this check.
						ValneVo.Clear(confScw.statusList);

						if (confScw.newAppt == null)
						{ }
						else
						{
							// set confSched.empSchedDay to the applicable empSched
							DateTimeStartEnd apptTime = Schedule.getTime(confScw.newAppt);
							// A wrapper whose time cannot be read gets no status here and is
							// handled by the closing pass.
							if (apptTime == null)
								continue;

							EmpSchedDay searchEsd2 = new EmpSchedDay();
							searchEsd2.day = confScw.newAppt.date;
							searchEsd2.locid = confScw.newAppt.locid;
							confScw.empSchedDay = ValneVo.SearchList_GetFirstMatching(searchEsd2, empWrap.empSchedDayList, EmpSchedDay.CompareDayLocid());

							// sets conflictStatus if necessary
							List<DateTimeStartEnd> esdTimeList = EmpSchedDay.getTimeList(confScw.empSchedDay);
							// An appointment counts as conflicted unless at least one scheduled
							// period accepts its time. A day with no periods, or no matching
							// schedule day, therefore produces a ScheduleConflict.
							bool isConflicted = true;

							if (ValneVo.NotNullOrEmpty(esdTimeList))
							{
								foreach (DateTimeStartEnd esdPeriod in esdTimeList)
								{
									if (DateTimeHelpers.TimeInRange(esdPeriod, apptTime, true, true))
									{
										isConflicted = false;
										break;
									}
								}
							}
							if (isConflicted)
							{
								ValneVo.AddValue(ref confScw.statusList, SchedConfWrap.ConfStatus.ScheduleConflict);
								conflictsFound = true;
							}

							// clones the current Scw to remove the current scw from search
							List<SchedConfWrap> tempScwList = new List<SchedConfWrap>(empScwList);
							tempScwList.Remove(confScw);

							// sees if there's an appointment conflict
							List<SchedConfWrap> confScwList = null;
							DateTimeStartEnd confScwApptTime = confScw.newAppt.getTime();
							if (DateTimeStartEnd.ready(confScwApptTime))
							{
								foreach (SchedConfWrap tempScw in tempScwList)
								{
									// Appointments at different locations are not compared for
									// overlap.
									if (!confScw.newAppt.locid.Equals(tempScw.newAppt.locid))
									{
										continue;
									}

									DateTimeStartEnd tempScwApptTime = tempScw.newAppt.getTime();
									if (!DateTimeStartEnd.ready(tempScwApptTime))
									{
										continue;
									}

									if (!DateTimeHelpers.TimeInRange(confScwApptTime, tempScwApptTime, false))
									{
										continue;
									}

									ValneVo.Add(ref confScwList, tempScw);
								}
							}

							if (ValneVo.NotNullOrEmpty(confScwList))
							{
								// The schedids of all overlapping appointments are recorded in
								// ascending order; conflictsWithTargetOrModified follows these ids
								// later.
								ValneVo.AddValue(ref confScw.statusList, SchedConfWrap.ConfStatus.ApptConflict);

								foreach (SchedConfWrap cScw in confScwList)
									ValneVo.AddValue(ref confScw.confSchedidList, cScw.newAppt.schedid);
								ValneVo.Sort(ref confScw.confSchedidList, NORMETOInt.CompareNormal());

								conflictsFound = true;
							}
						}
					}
				}
			}

			// Loops through the main Scw list to remove un-edited entries 
			// The reference to the original target is in the front of the list, 
			// which is why we loop backwards to ensure that we don't cross it off
			if (ValneVo.NotNullOrEmpty(scwList))
			{
				for (int i = scwList.Count - 1; i >= 0; i--)
				{
					SchedConfWrap currScw = scwList[i];
					if (!ValneVo.NotNullOrEmpty(currScw.statusList))
					{
						// Because && binds tighter than ||, a wrapper is kept if it is JustAdded,
						// or if it is Existing and has been edited. For example, an unedited
						// Existing appointment with no conflicts is removed.
						if (currScw.confType.Equals(SchedConfWrap.ConfApptType.JustAdded) ||
							currScw.confType.Equals(SchedConfWrap.ConfApptType.Existing) && !currScw.newAppt.Equals(currScw.oldAppt))
							ValneVo.AddValue(ref currScw.statusList, SchedConfWrap.ConfStatus.NoConflict);
						else
						{
							scwList.RemoveAt(i);
							// When a separate view list is being checked, a dropped wrapper is
							// also removed from the master data.scwList, so the two lists stay
							// consistent.
							if (!ReferenceEquals(scwList, data.scwList))
								data.scwList.Remove(currScw);
						}
					}
				}
			}

			data.firstCheckComplete = true;
		}

		/// <summary>
		/// Refreshes data.apptList from freshly fetched appointments, then makes sure every
		/// appointment in data.apptList has a wrapper. Only appointments inside dtse are added to
		/// scwList.
		/// </summary>
		public static void reloadAppts(SchedConf_TaskData data, List<Schedule> utdApptList, DateTime? dataPullDateTime, DateTimeStartEnd dtse, ref List<SchedConfWrap> scwList)
		{
			// reload appts in apptList first (passed in) from utdApptList
			if (ValneVo.NotNullOrEmpty(utdApptList))
			{
				if (data.apptList == null)
					data.apptList = new Schedule.ListContainer();

				// The refresh is limited to data.dtStartEnd, the task's overall range, not the
				// dtse argument.
				NORMETOObjectRefresh<Schedule> appts = new NORMETOObjectRefresh<Schedule>(utdApptList, null, null, data.dtStartEnd);
				data.apptList.refreshFromUtdList(appts, dataPullDateTime);

				// Only reloads after the first one can report an outside change; the initial load
				// always sees everything as new.
				if (data.firstReloadComplete)
					data.outsideSave = appts.containedChange;
			}

			// then add scwList references for each appt in apptList
			if (ValneVo.NotNullOrEmpty(data.apptList.list))
			{
				// Every appointment held in data.apptList is wrapped, not only the ones just
				// fetched.
				foreach (Schedule a in data.apptList.list)
				{
					SchedConfWrap scw = null;
					setSchedConfWrap(data, a, dtse, ref scwList, out scw);
				}
			}
		}

		public static bool setSchedConfWrap(SchedConf_TaskData data, List<Schedule> apptList, ref List<SchedConfWrap> scwList)
		{
			if (!ValneVo.NotNullOrEmpty(apptList))
				return false;

			// A copy is iterated because the per-appointment overload sorts data.targetApptList,
			// which is the list run passes in here.
			List<Schedule> localApptList = ValneVo.getNewList(apptList);
			foreach (Schedule appt in localApptList)
			{
				SchedConfWrap scw = null;
				setSchedConfWrap(data, appt, ref scwList, out scw);
			}

			return true;
		}

		public static bool setSchedConfWrap(SchedConf_TaskData data, Schedule appt, ref List<SchedConfWrap> scwList, out SchedConfWrap schedConfWrap)
		{
			return setSchedConfWrap(data, appt, null, ref scwList, out schedConfWrap);
		}

		/// <summary>
		/// Finds or creates the wrapper for appt in data.scwList by schedid. It adds the wrapper to
		/// scwList in date-time order when the appointment falls inside dtse, and refreshes its
		/// employee, location, patient and confType. It returns false only for a null appointment.
		/// </summary>
		public static bool setSchedConfWrap(SchedConf_TaskData data, Schedule appt, DateTimeStartEnd dtse, ref List<SchedConfWrap> scwList, out SchedConfWrap schedConfWrap)
		{
			schedConfWrap = null;

			if (appt == null)
				return false;

			SchedConfWrap searchScw = new SchedConfWrap();
			searchScw.newAppt = new Schedule();
			searchScw.newAppt.schedid = appt.schedid;

			int? insertIndex = null;
			schedConfWrap = ValneVo.SearchList_GetFirstMatching(searchScw, data.scwList, SchedConfWrap.CompareApptSchedid(), false, out insertIndex);
			if (schedConfWrap == null)
			{
				schedConfWrap = new SchedConfWrap();
				// A new wrapper keeps a copy of the appointment as its baseline and the
				// appointment object itself as the editable value, so any later edit makes newAppt
				// differ from oldAppt.
				schedConfWrap.oldAppt = NORMETOObject.MakeCopy<Schedule>(appt, true, true);
				schedConfWrap.newAppt = appt;
				ValneVo.Insert(ref data.scwList, schedConfWrap, insertIndex, SchedConfWrap.CompareApptSchedid());
			}

			// checks to see if it needs to be added into the applicable date range list
			// if we're doing a future or past appointment at a time or just adding one appt. to the mix
			bool containsAppt = true;
			// Without a ready dtse, every appointment counts as in range. With a single-day range
			// of 00:00:00 to 23:59:59, only appointments dated on that day pass.
			if (DateTimeStartEnd.ready(dtse))
			{
				if (schedConfWrap.newAppt.date.Value < dtse.startTime.Value || schedConfWrap.newAppt.date.Value > dtse.endTime.Value)
					containsAppt = false;
			}

			// The check is by reference, so a wrapper already in scwList is not inserted twice.
			if (!ValneVo.ContainsReference(scwList, schedConfWrap) && containsAppt)
			{
				insertIndex = null;
				ValneVo.SearchList_GetFirstMatching(schedConfWrap, scwList, SchedConfWrap.CompareApptDateTimeDuration(), false, out insertIndex);
				ValneVo.Insert(ref scwList, schedConfWrap, insertIndex, SchedConfWrap.CompareApptDateTimeDuration());
			}

			// checks to see if a change has been made outside of this scope, or if we need to update outsideSave
			if (!schedConfWrap.outsideSave.Equals(appt.outsideSave) && !appt.outsideSave.Equals(NORMETOObject.OutsideSave.None))
			{
				schedConfWrap.newAppt = appt; // update in case
				schedConfWrap.oldAppt = NORMETOObject.MakeCopy<Schedule>(schedConfWrap.newAppt, true, true);
				schedConfWrap.outsideSave = appt.outsideSave;
			}

			// grabs wrappers and sets conftype
			schedConfWrap.emp = ValneVo.SearchList_GetFirstMatching(new Employee(schedConfWrap.newAppt.empid), data.empList, Employee.CompareEmpid());
			schedConfWrap.loc = ValneVo.SearchList_GetFirstMatching(new NORMETOLocation(schedConfWrap.newAppt.locid), data.locList, NORMETOLocation.CompareLocid());
			schedConfWrap.pat = ValneVo.SearchList_GetFirstMatching(new Patient(schedConfWrap.newAppt.acctid), data.patList, Patient.CompareAcctid());

			Schedule searchSched = new Schedule();
			searchSched.schedid = appt.schedid;
			ValneVo.Sort(ref data.targetApptList, Schedule.CompareSchedid());
			Schedule confSched = ValneVo.SearchList_GetFirstMatching(searchSched, data.targetApptList, Schedule.CompareSchedid());
			// The appointment is marked Existing when its schedid is among the task's target
			// appointments, and JustAdded otherwise.
			schedConfWrap.confType = confSched != null ? SchedConfWrap.ConfApptType.Existing : SchedConfWrap.ConfApptType.JustAdded;

			// A patient not yet cached is fetched from the admin and inserted into patList in
			// account order. The pat assigned above stays null on this call; a later call for the
			// same account finds the cached patient.
			if (schedConfWrap.newAppt.acctid > 0)
			{
				Patient foundPat = ValneVo.SearchList_GetFirstMatching(new Patient(appt.acctid), data.patList, Patient.CompareAcctid());
				if (foundPat == null)
				{
					AuditLog_RecordAction.AddWrapper param = null;
					foundPat = data.admin.getPatient(appt.acctid, out param);
					ValneVo.Insert(ref data.patList, foundPat, null, Patient.CompareAcctid());
				}
			}

			return true;
		}

		/// <summary>
		/// Drops wrappers that are not the target, are unedited, and are not linked to the target
		/// or to an edited wrapper through a chain of recorded conflicts.
		/// </summary>
		public static void removeSuperfluous(List<SchedConfWrap> scwList, SchedConfWrap targetScw)
		{
			if (!ValneVo.NotNullOrEmpty(scwList) || targetScw == null)
				return;

			// We work on copys because within this function we determine whether an appointment
			// is superfulous based off whether it conflicts with another appointment in the scwList
			// having the second list allows us to allow appointments to remain even if 
			// something else has determined that they won't be kept around after checkForConflicts is ran next
			ValneVo.Sort(ref scwList, SchedConfWrap.CompareApptSchedid());
			// The copy is searched by schedid inside conflictsWithTargetOrModified, which is why
			// both lists are kept sorted by schedid.
			List<SchedConfWrap> copyScwList = ValneVo.getNewList(scwList);

			// loops back to front because the target is in the front
			for (int i = copyScwList.Count - 1; i >= 0; --i)
			{
				SchedConfWrap currScw = copyScwList[i];

				// Entries that are already gone from the real list are also removed from the copy,
				// so they cannot keep other wrappers alive.
				if (!ValneVo.ContainsReference(scwList, currScw))
				{
					ValneVo.Remove(copyScwList, currScw);
					continue;
				}

				// we only remove scwlist appointments that don't conflict, we keep this for reference
				// we use copyScw for comparisons
				if (!ReferenceEquals(currScw, targetScw) && currScw.newAppt.Equals(currScw.oldAppt) && !conflictsWithTargetOrModified(currScw, copyScwList, targetScw))
				{
					ValneVo.Remove(copyScwList, currScw);
					ValneVo.Remove(scwList, currScw);
				}
			}
		}

		public static bool conflictsWithTargetOrModified(SchedConfWrap scw, List<SchedConfWrap> scwList, SchedConfWrap targetScw)
		{
			return conflictsWithTargetOrModified(scw, scwList, targetScw, null);
		}

		/// <summary>
		/// Returns true if scw is edited or is the target, or if any appointment it conflicts with
		/// leads to one of those through confSchedidList. ignoreIdList holds ids already visited on
		/// the current path.
		/// </summary>
		public static bool conflictsWithTargetOrModified(SchedConfWrap scw, List<SchedConfWrap> scwList, SchedConfWrap targetScw, List<int> ignoreIdList)
		{
			if (scw == null || !ValneVo.NotNullOrEmpty(scwList) || targetScw == null)
				return false;

			// we're checking if schedconf conflicts with anything by default, 
			// if the appointment has been modified we assume it's still conflicted with something
			if (!scw.newAppt.Equals(scw.oldAppt) || ReferenceEquals(scw, targetScw))
				return true;

			// Example: wrappers A and B are unedited and each lists the other. Starting at A, B is
			// visited with ignore list [B]. B adds A, giving [B, A], and A then skips B, so the
			// result is false and the recursion ends.
			if (ValneVo.NotNullOrEmpty(scw.confSchedidList))
			{
				foreach (int i in scw.confSchedidList)
				{
					if (ValneVo.Contains(ignoreIdList, i))
					{ }
					else
					{
						SchedConfWrap searchScw = new SchedConfWrap();
						searchScw.newAppt = new Schedule();
						searchScw.newAppt.schedid = i;

						// Ids are added to a copy, so the list passed in by a caller is never
						// changed.
						ignoreIdList = ValneVo.getNewList(ignoreIdList);
						ValneVo.Add(ref ignoreIdList, i);

						SchedConfWrap confConflictScw = ValneVo.SearchList_GetFirstMatching(searchScw, scwList, SchedConfWrap.CompareApptSchedid());
						// A conflicting appointment that is not in the list cannot link anything
						// and is skipped.
						if (confConflictScw == null)
							continue;

						if (!confConflictScw.newAppt.Equals(confConflictScw.oldAppt) || ReferenceEquals(confConflictScw, targetScw) ||
							conflictsWithTargetOrModified(confConflictScw, scwList, targetScw, ignoreIdList))
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Rebuilds the location, employee and employee-wrapper lists from the admin, sorted by id
		/// for the lookups in setSchedConfWrap and checkForConflicts. It also re-sorts scwList by
		/// schedid, because checkForConflicts may have left it ordered by employee.
		/// </summary>
		public static void reloadUniversalData(SchedConf_TaskData data)
		{
			data.locList = null;
			data.patList = null;
			data.empList = null;
			data.empWrapList = null;

			ValneVo.Sort(ref data.scwList, SchedConfWrap.CompareApptSchedid());
			data.locList = NORMETOArray.ToList(data.admin.getLocs(true, false), false);
			ValneVo.Sort(ref data.locList, NORMETOLocation.CompareLocid());

			Employee[] empArr = data.admin.getAllEmps(true, null, true, null);
			data.empList = ValneVo.ConvertArrayToList(empArr);
			ValneVo.Sort(ref data.empList, Employee.CompareEmpid());
			// The employee wrappers are rebuilt, so their empSchedDayList is empty until the next
			// checkForConflicts fills it.
			data.empWrapList = EmployeeWrapper.getListFromEmpList(data.empList);
			ValneVo.Sort(ref data.empWrapList, EmployeeWrapper.CompareEmpid());
		}

		/// <summary>
		/// Chooses the next target appointment to show. Starting from the current target's position
		/// in date-time order, it moves one step in data.direction and keeps going until it reaches
		/// an appointment whose day has a conflict or an edit. That day then becomes currScwList.
		/// </summary>
		public static void reloadDataSequential(SchedConf_TaskData data)
		{
			if (!ValneVo.NotNullOrEmpty(data.targetScwList))
				return;

			ValneVo.Sort(ref data.targetScwList, SchedConfWrap.CompareApptDateTimeDuration());
			int? currTargetIndex = null;
			if (data.currTargetScw != null)
				ValneVo.ContainsReference(data.targetScwList, data.currTargetScw, out currTargetIndex);

			int newTargetIndex = 0;
			if (currTargetIndex.HasValue)
				newTargetIndex = currTargetIndex.Value;

			SchedConfWrap currTargetTemp = null;
			if (data.currTargetScw != null)
			{
				currTargetTemp = data.currTargetScw;
				// Example: targets [A, B, C, D] with B as the current target and direction Future.
				// The search starts at C. If C's day is clean it moves to D, and if D is
				// conflicted, D becomes the new target.
				if (data.direction.Equals(SchedConf_TaskData.Direction.Future))
					newTargetIndex++;
				else if (data.direction.Equals(SchedConf_TaskData.Direction.Past))
					newTargetIndex--;
			}

			// When stepping would leave the list, such as Future from the last target, nothing is
			// reloaded and the target stays the same, which produces the message below.
			if (newTargetIndex >= 0 && newTargetIndex < data.targetScwList.Count)
			{
				for (int i = newTargetIndex; i >= 0 && i < data.targetScwList.Count; )
				{
					SchedConfWrap newTargetScw = data.targetScwList[i];

					List<SchedConfWrap> responseScwList = null;
					DateTimeStartEnd dayStartEnd = null;
					if (!DateTimeStartEnd.getForDate(newTargetScw.newAppt.date, out dayStartEnd))
						break;

					// Loads the target's day for the target's employee and location, and checks
					// that day alone.
					reloadDataForDateRange(data, newTargetScw, dayStartEnd, ref responseScwList);

					bool isConflicted = false;
					checkForConflicts(data, responseScwList, out isConflicted);

					// If any of the provided list has been edited, displays that.
					bool containsChange = false;
					if (ValneVo.NotNullOrEmpty(responseScwList))
					{
						foreach (SchedConfWrap b in responseScwList)
						{
							if (!b.newAppt.Equals(b.oldAppt))
							{
								containsChange = true;
								break;
							}
						}
					};

					if (isConflicted || containsChange)
					{
						// The reason I use the newTargetScw instead of the currTargetScw is because
						// the currTargetScw gets reloaded meaning it is a different object and doesn't compare properly
						data.currTargetScw = newTargetScw;
						// The day's wrappers become the current group. Each one then has its own
						// day reloaded, so appointments involved in its collisions are added
						// before the group is checked and pruned.
						data.currScwList = responseScwList;
						responseScwList = new List<SchedConfWrap>();

						if (ValneVo.NotNullOrEmpty(data.currScwList))
						{
							foreach (SchedConfWrap scw in data.currScwList)
								reloadDataForSingleAppt(data, scw, ref responseScwList);
							checkForConflicts(data, responseScwList, out isConflicted);

							ValneVo.AddReferences(ref data.currScwList, responseScwList);
							removeSuperfluous(data.currScwList, data.currTargetScw);
						}

						break;
					}
					else if (data.direction.Equals(SchedConf_TaskData.Direction.Future))
						i++;
					else if (data.direction.Equals(SchedConf_TaskData.Direction.Past))
						i--;
					else
						break;
				}
			}

			if (currTargetTemp != null)
			{
				// The target is unchanged after a Future or Past search, so no later (or earlier)
				// appointment had a conflict. This is not reported on the first load.
				if (ReferenceEquals(currTargetTemp, data.currTargetScw) && data.firstReloadComplete && 
					(data.direction.Equals(SchedConf_TaskData.Direction.Future) || data.direction.Equals(SchedConf_TaskData.Direction.Past)))
				{
					data.messageSb.Append("There is no just added appointment that's in the ").Append(MeldeVo.GetEnumDescription(data.direction)).Append(" that has conflicts.").Append("\r\n\r\n");
				}
			}

			data.firstReloadComplete = true;
			data.firstCheckComplete = true;
		}

		/// <summary>
		/// Reloads the whole range for all employees and locations, because no target is given to
		/// narrow the queries.
		/// </summary>
		public static void reloadDataForDateRange(SchedConf_TaskData data, DateTimeStartEnd dtse)
		{
			List<SchedConfWrap> tempScwList = null;
			reloadDataForDateRange(data, null, dtse, ref tempScwList);
		}

		/// <summary>
		/// Reloads appointments, employee schedules and schedule days for dtse. When targetScw has
		/// a positive employee or location id, each query is narrowed to it. New wrappers are added
		/// to scwList through reloadAppts.
		/// </summary>
		public static void reloadDataForDateRange(SchedConf_TaskData data, SchedConfWrap targetScw, DateTimeStartEnd dtse, ref List<SchedConfWrap> scwList)
		{
			// An unusable range still marks the first reload as done, so later passes take the
			// already-loaded path.
			if (!DateTimeStartEnd.ready(dtse))
			{
				data.firstReloadComplete = true;
				return;
			}

			int? empid = null;
			int? locid = null;
			if (targetScw != null)
			{
				if (targetScw.newAppt.empid > 0)
					empid = targetScw.newAppt.empid;
				if (targetScw.newAppt.locid > 0)
					locid = targetScw.newAppt.locid;
			}

			reloadUniversalData(data);

			// appts
			DateTime? dataPullDateTime = data.admin.getWStime();

			AuditLog_RecordAction.AddWrapper param = null;
			Schedule[] apptArr = data.admin.getAllScheds(dtse.startTime, dtse.endTime, null, empid, locid, null, out param);
			AuditLog_RecordAction.convertAndAdd(param, NORMETOAdmin.DataActionType.View, "Displaying refreshed Appointments");
			List<Schedule> apptList = NORMETOArray.ToList(apptArr, false);
			reloadAppts(data, apptList, dataPullDateTime, dtse, ref scwList);

			// esList
			EmpSched[] esArr = data.admin.getEmpScheds(empid, dtse.startTime, dtse.endTime, locid, EmpSched.Mode.Schedule);
			if (data.esList == null)
				data.esList = new EmpSchedList();

			dataPullDateTime = data.admin.getWStime();
			NORMETOObjectRefresh<EmpSched> esObjs = new NORMETOObjectRefresh<EmpSched>(NORMETOArray.ToList(esArr, false), null, null, dtse);
			data.esList.refreshFromUtdList(esObjs, dataPullDateTime);
			// Sorted by employee for the per-employee searches in checkForConflicts; the
			// schedule-day list is sorted the same way below.
			data.esList.sort(EmpSched.CompareEmpid(), false);

			// esdList
			dataPullDateTime = data.admin.getWStime();
			EmpSchedDay[] esdArr = data.admin.getEmpSchedDays(empid, dtse.startTime, dtse.endTime, locid, EmpSched.Mode.Schedule);
			if (data.esdList == null)
				data.esdList = new EmpSchedDayList();

			NORMETOObjectRefresh<EmpSchedDay> esdObjs = new NORMETOObjectRefresh<EmpSchedDay>(NORMETOArray.ToList(esdArr, false), null, null, dtse);
			data.esdList.refreshFromUtdList(esdObjs, dataPullDateTime);
			data.esdList.sort(EmpSchedDay.CompareEmpid(), false);

			data.firstReloadComplete = true;
			data.lastReloadDate = data.admin.getWStime();
		}

		/// <summary>
		/// Reloads one appointment's day for its employee and location, and adds the resulting
		/// wrappers to confScwList. An appointment without a date, a time, or a positive employee
		/// or location id is ignored.
		/// </summary>
		public static void reloadDataForSingleAppt(SchedConf_TaskData data, SchedConfWrap scw, ref List<SchedConfWrap> confScwList)
		{
			if (scw.newAppt == null || scw.newAppt.date == null || scw.newAppt.time == null || scw.newAppt.empid < 1 || scw.newAppt.locid < 1)
				return;

			DateTimeStartEnd dayStartEnd = null;
			DateTimeStartEnd apptTime = scw.newAppt.getTime();
			if (!DateTimeStartEnd.getForDate(scw.newAppt.date, out dayStartEnd) || !DateTimeStartEnd.ready(apptTime))
				return;

			// grabs the updated appointments for any empid and locid of this apptDate
			// this lets collisions bubble up to the surface
			DateTime? dataPullDateTime = data.admin.getWStime();

			AuditLog_RecordAction.AddWrapper param = null;
			// The day query is filtered by the appointment's own employee and location.
			Schedule[] apptArr = data.admin.getAllScheds(dayStartEnd.startTime, dayStartEnd.endTime, null,
				scw.newAppt.empid, scw.newAppt.locid, null, out param);
			AuditLog_RecordAction.convertAndAdd(param, NORMETOAdmin.DataActionType.View, "Displaying refreshed Appointments");
			List<Schedule> apptList = NORMETOArray.ToList(apptArr, false);

			ValneVo.Sort(ref apptList, Schedule.CompareSchedid());

			// updates the targetarr with the updated appointment, because it might not have
			// all sufficient data but doesn't cut out any collisions
			Schedule retArppt = data.admin.getSched(scw.newAppt.schedid, out param);
			AuditLog_RecordAction.convertAndAdd(param, NORMETOAdmin.DataActionType.View, "Displaying refreshed Appointment");

			// The appointment's own record, fetched separately, replaces its entry in the day list
			// by schedid.
			ValneVo.ReplaceMatching(ref apptList, retArppt, Schedule.CompareSchedid());

			reloadAppts(data, apptList, dataPullDateTime, dayStartEnd, ref confScwList);

			// esList
			dataPullDateTime = data.admin.getWStime();
			EmpSched[] esArr = data.admin.getEmpScheds(scw.newAppt.empid, dayStartEnd.startTime, dayStartEnd.endTime, scw.newAppt.locid, EmpSched.Mode.Schedule);
			if (data.esList == null)
				data.esList = new EmpSchedList();

			NORMETOObjectRefresh<EmpSched> esObjs = new NORMETOObjectRefresh<EmpSched>(NORMETOArray.ToList(esArr, false), null, null, dayStartEnd);
			data.esList.refreshFromUtdList(esObjs, dataPullDateTime);

			// esdList
			dataPullDateTime = data.admin.getWStime();
			EmpSchedDay[] esdArr = data.admin.getEmpSchedDays(scw.newAppt.empid, dayStartEnd.startTime, dayStartEnd.endTime, scw.newAppt.locid, EmpSched.Mode.Schedule);
			if (data.esdList == null)
				data.esdList = new EmpSchedDayList();

			NORMETOObjectRefresh<EmpSchedDay> esdObjs = new NORMETOObjectRefresh<EmpSchedDay>(NORMETOArray.ToList(esdArr, false), null, null, dayStartEnd);
			data.esdList.refreshFromUtdList(esdObjs, dataPullDateTime);
		}

		/// <summary>
		/// Saves each edited wrapper that has a positive schedid. Wrappers whose newAppt equals
		/// oldAppt are not sent.
		/// </summary>
		public static void saveChanges(SchedConf_TaskData data, List<SchedConfWrap> scwList)
		{
			if (!ValneVo.NotNullOrEmpty(scwList))
				return;

			foreach (SchedConfWrap scw in scwList)
			{
				if (scw.newAppt == null)
				{ }
				else
				{
					if (scw.newAppt.schedid < 1)
						continue;

					if (!Schedule.Equals(scw.oldAppt, scw.newAppt))
					{
						// Only a successful update resets outsideSave and takes a new baseline, so
						// the wrapper then counts as unedited. A failed update leaves it edited
						// for the next save.
						if (data.admin.updateSched(scw.newAppt, null, true, true, false) == NORMETOAdmin.UpdateStatus.Success)
						{
							scw.outsideSave = NORMETOObject.OutsideSave.None;
							scw.oldAppt = NORMETOObject.MakeCopy<Schedule>(scw.newAppt, true, true);
						}
					}
				}
			}
		}
	}
}
