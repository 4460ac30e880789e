/*
 * Loads an employee's time clock entries from the database, pairs each one with a snapshot of its
 * earlier state in an audit wrapper, and saves the entries that were edited. TaskData carries the
 * inputs, the loaded data and the flags from one call of run to the next. run branches on mode and
 * task list: Single works from a set of target entries, and DateRange takes its span from the
 * entries' dates. Each reload first fetches locations and employees, because wrapper building
 * looks them up. A save always reloads first, so that outsideSave can report database changes made
 * elsewhere and block the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.opti.allscript;
using VelteRix;
using static normeto.libs.NORMETOAdmin;

namespace normeto.libs
{
    /// <summary>
    /// Static routines that act on a TaskData instance. run does the loading and saving, and
    /// taskCompleted runs after it.
    /// </summary>
    public class TimeClockAudit_Task : NORMETOTask
    {
        #region Run
        /// <summary>
        /// Hides the base run. Within one call the reload tasks run before SaveChanges, and the
        /// outside-change warning is added last.
        /// </summary>
        public new static void run(NORMETOTaskData data)
        {
            // Every later step reads TaskData fields, so any other NORMETOTaskData subtype is
            // rejected with a bare exception.
            if (data == null || !(data is TaskData)) throw new Exception();

            //Init
            TaskData taskData = (TaskData)data;
            // messageSb is replaced on each call so that a warning from an earlier run does not
            // carry over. It is set before the early returns, so callers can always read it.
            taskData.messageSb = new StringBuilder();
            if (!ValneVo.NotNullOrEmpty(taskData.taskList)) return;

            if (taskData.mode.Equals(TaskData.Mode.Single))
            {
                // Single mode needs target wrappers. Without any it stops here.
                if (!ValneVo.NotNullOrEmpty(taskData.targetTcaWrapList)) return;

                #region PreShowReloadCheck or ReloadData
                if (taskData.taskList.Contains(TaskData.Task.PreShowReloadCheck) ||
                    taskData.taskList.Contains(TaskData.Task.ReloadData))
                {
                    // outsideSave is cleared before reloading, so only a change found by this
                    // reload (see reloadEtcs) can raise the warning.
                    taskData.outsideSave = false;

                    //Universal
                    reloadUniversalData(taskData);
                    // Builds a wrapper for every target entry, adds it to targetTcaWrapList and
                    // registers it in data.tcaWrapList. The emp and loc lookups need the lists
                    // that reloadUniversalData just loaded.
                    setTimeClockAuditWrap(
                        taskData,
                        taskData.targetEtcListCont.getList(),
                        ref taskData.targetTcaWrapList);
                    // If no wrapper could be built, the sequential reload is skipped.
                    if (!ValneVo.NotNullOrEmpty(taskData.targetTcaWrapList)) return;

                    //Data
                    reloadDataSequential(taskData);
                }
                #endregion
                #region SaveChanges
                if (taskData.taskList.Contains(TaskData.Task.SaveChanges))
                {
                    // Saving in Single mode needs a current target wrapper.
                    if (taskData.currTargetTcaWrap == null) return;

                    //Pre Prep
                    EmpTimeClock.AuditWrapper.cleanListOf(taskData.tcaWrapList, true);

                    //Checks
                    DateTimeStartEnd dtStartEnd = null;
                    // dtStartEnd is not used after this point. The call only acts as a gate: if no
                    // day range can be derived from the target's date, nothing is saved.
                    if (!DateTimeStartEnd.getForDate(
                        taskData.currTargetTcaWrap.newEtc.date, out dtStartEnd)) return;

                    //Data
                    taskData.outsideSave = false;
                    // Reloads just before saving so that outsideSave reflects database changes
                    // made since the prompt opened. removeSuperfluous then trims currTcaWrapList
                    // to the target plus the wrappers whose newTc differs from oldTc.
                    reloadDataSequential(taskData);
                    removeSuperfluous(taskData.currTcaWrapList, taskData.currTargetTcaWrap);

                    // The save is skipped when an outside change was detected. The warning at the
                    // end of run asks the user to review it.
                    if (!taskData.outsideSave) saveChanges(
                        taskData.currTcaWrapList);
                }
                #endregion
            }
            else if (taskData.mode.Equals(TaskData.Mode.DateRange))
            {
                #region Init DtsqStartEnd
                // On the first pass the span comes from the caller's target entries, and after the
                // first reload it comes from the loaded etcListCont. Each list is sorted by date
                // first, so index 0 is the earliest entry and the last index the latest.
                if (taskData.targetEtcListCont.NotNullOrEmpty() && 
                    !taskData.firstReloadComplete)
                {
                    taskData.targetEtcListCont.sort(
                            NORMETOObject.CompareDate());

                    EmpTimeClock topEtc = 
                        taskData.targetEtcListCont.getItemAtIndex(0);

                    EmpTimeClock bottomEtc = 
                        taskData.targetEtcListCont.getItemAtIndex(
                            taskData.targetEtcListCont.getCount() - 1);

                    // The span runs from midnight of the earliest date to 23:59:59 of the latest
                    // date. For example, entries at day D 14:20 and day E 08:00 give D 00:00:00
                    // through E 23:59:59.
                    DateTime start = new DateTime(
                        topEtc.date.Value.Year, topEtc.date.Value.Month, topEtc.date.Value.Day, 0, 0, 0);
                    DateTime end = new DateTime(
                        bottomEtc.date.Value.Year, bottomEtc.date.Value.Month, bottomEtc.date.Value.Day, 23, 59, 59);

                    taskData.dtStartEnd = new DateTimeStartEnd(
                        start, end);
                }
                else if (ValneVo.NotNullOrEmpty(taskData.etcListCont.list) &&
                    taskData.firstReloadComplete)
                {
                    taskData.etcListCont.sort(
                            NORMETOObject.CompareDate());

                    EmpTimeClock topEtc =
                        taskData.etcListCont.getItemAtIndex(0);

                    EmpTimeClock bottomEtc =
                        taskData.etcListCont.getItemAtIndex(
                            taskData.etcListCont.getCount() - 1);

                    DateTime start = new DateTime(
                        topEtc.date.Value.Year, topEtc.date.Value.Month, topEtc.date.Value.Day, 0, 0, 0);
                    DateTime end = new DateTime(
                        bottomEtc.date.Value.Year, bottomEtc.date.Value.Month, bottomEtc.date.Value.Day, 23, 59, 59);

                    taskData.dtStartEnd = new DateTimeStartEnd(
                        start, end);
                }
                
                // If neither branch ran and no earlier call stored a span, DateRange mode can
                // neither reload nor save.
                if (taskData.dtStartEnd == null) return;
                #endregion
                #region PreShowReloadCheck or ReloadData
                if (taskData.taskList.Contains(TaskData.Task.PreShowReloadCheck) ||
                    taskData.taskList.Contains(TaskData.Task.ReloadData))
                {
                    taskData.outsideSave = false;
                    EmpTimeClock.AuditWrapper.cleanListOf(taskData.tcaWrapList, true);

                    // No target wrapper is passed, so the database query is not narrowed to one
                    // employee or location.
                    reloadDataForDateRange(taskData, taskData.dtStartEnd);
                }
                #endregion
                #region SaveChanges
                // Saving needs at least one loaded wrapper.
                if (taskData.taskList.Contains(TaskData.Task.SaveChanges) &&
                    ValneVo.NotNullOrEmpty(taskData.tcaWrapList))
                {
                    taskData.outsideSave = false;
                    EmpTimeClock.AuditWrapper.cleanListOf(taskData.tcaWrapList, true);

                    // Reloads right before saving, as in Single mode, so that an outside change
                    // found now blocks the save.
                    reloadDataForDateRange(taskData, taskData.dtStartEnd);

                    if (!taskData.outsideSave) saveChanges(
                        taskData.tcaWrapList);
                }
                #endregion
            }

            #region TASK INVALID
            // The warning is added only for ReloadData or SaveChanges. A PreShowReloadCheck on its
            // own never produces it.
            if ((taskData.taskList.Contains(TaskData.Task.SaveChanges) ||
                taskData.taskList.Contains(TaskData.Task.ReloadData)) &&
                taskData.outsideSave)
            {
                taskData.messageSb.Append("Changes have been made to TimeClock outside of this prompt.").
                    Append("\r\n").
                    Append("Please review these changes before you save your changes.").Append("\r\n\r\n");
            }
            #endregion
        }

        /// <summary>
        /// Checks its input the same way run does. In Single mode, a pre-show check with no current
        /// target or no current wrappers returns early.
        /// </summary>
        public new static void taskCompleted(NORMETOTaskData data)
        {
            if (data == null || !(data is TaskData)) throw new Exception();

            //Init
            TaskData taskData = (TaskData)data;

            #region Single
            if (taskData.mode.Equals(TaskData.Mode.Single))
            {
                //PreShow
                if (taskData.taskList.Contains(TaskData.Task.PreShowReloadCheck) &&
                        (taskData.currTargetTcaWrap == null ||
                        !ValneVo.NotNullOrEmpty(taskData.currTcaWrapList)))
                {
                    return;
                }
            }
            #endregion

            #region PreShowReloadCheck
            if ((taskData.taskList.Contains(TaskData.Task.PreShowReloadCheck)) &&
                ValneVo.NotNullOrEmpty(taskData.tcaWrapList))
            {
            }
            #endregion
        }
        #endregion

        #region Utilities

        #region reloadEtcs, getListForModifiedTarget, matchWithExistingModificationStatus
        /// <summary>
        /// Reloads etcs from DB and compares it to dataEtcListCont 
        /// (data refreshed to match DB). 
        /// 
        /// Sets Modification Status to various wrappers.
        /// </summary>
        public static void reloadEtcs(
            TaskData data,
            List<EmpTimeClock> etcList,
            DateTime? dataPullDateTime,
            DateTimeStartEnd dtse,
            ref List<EmpTimeClock.AuditWrapper> tcaList)
        {
            #region Refresh Current
            // etcListCont is created on first use. The refresh merges the fresh rows into it,
            // bounded by the task-wide data.dtStartEnd, while dtse only decides which wrappers end
            // up in tcaList.
            if (ValneVo.NotNullOrEmpty(etcList))
            {
                if (data.etcListCont == null) data.etcListCont =
                    new EmpTimeClock.ListContainer();

                NORMETOObjectRefresh<EmpTimeClock> refresh =
                    new NORMETOObjectRefresh<EmpTimeClock>(
                        etcList,
                        null,
                        null,
                        data.dtStartEnd);
                data.etcListCont.refreshFromUtdList(
                    refresh, dataPullDateTime);

                // Only reloads after the first one can flag an outside save, so the initial load
                // is never reported. The flag is overwritten each time, so a later reload with no
                // change clears it.
                if (data.firstReloadComplete) data.outsideSave = refresh.containedChange;
            }
            #endregion

            #region Set Wrappers For Each etc In dataEtcListCont
            // A wrapper is set for every entry held in etcListCont, not just for the rows fetched
            // in this call.
            if (ValneVo.NotNullOrEmpty(data.etcListCont.list))
            {
                foreach (EmpTimeClock etc in data.etcListCont.list)
                {
                    //Current
                    EmpTimeClock.AuditWrapper tcaWrap = null;
                    setTimeClockAuditWrap(data, etc, dtse, ref tcaList, out tcaWrap);
                }
            }
            #endregion
        }
        #endregion

        #region setTimeClockAuditWrap
        /// <summary>
        /// Sets the appropriate TimeClock Audit Wrapper, and updates outside
        /// save date so the program can tell whether outside changes were made while
        /// this prompt was open
        /// </summary>
        public static bool setTimeClockAuditWrap(
            TaskData data,
            List<EmpTimeClock> etcList,
            ref List<EmpTimeClock.AuditWrapper> etcAuditWrapList)
        {

            // Returns false only when etcList is null or empty. The per-entry results are ignored,
            // so otherwise it returns true.
            if (!ValneVo.NotNullOrEmpty(etcList)) return false;

            // The loop walks a new list built from etcList.
            List<EmpTimeClock> tempList =
                ValneVo.getNewList(etcList);

            foreach (EmpTimeClock etc in tempList)
            {
                EmpTimeClock.AuditWrapper newAlrmMdfWrap = null;
                setTimeClockAuditWrap(data, etc,
                    ref etcAuditWrapList, out newAlrmMdfWrap);
            }

            return true;
        }

        /// <summary>
        /// Passes a null span, so the date filter in the main overload is skipped and the wrapper
        /// is always eligible for etcAuditWrapList.
        /// </summary>
        public static bool setTimeClockAuditWrap(
            TaskData data,
                EmpTimeClock etc,
                ref List<EmpTimeClock.AuditWrapper> etcAuditWrapList,
                out EmpTimeClock.AuditWrapper etcAuditWrap)
        {
            return setTimeClockAuditWrap(
                data, etc, null, ref etcAuditWrapList,
                out etcAuditWrap);
        }

        /// <summary>
        /// Finds or creates the wrapper for etc in data.tcaWrapList. It adds the wrapper to
        /// tcaWrapList when the date falls within dtse, takes over any outside-save state, and
        /// resolves the employee and location. It returns false only for a null etc; an
        /// out-of-range date still returns true.
        /// </summary>
        public static bool setTimeClockAuditWrap(
                TaskData data,
                EmpTimeClock etc,
                DateTimeStartEnd dtse,
                ref List<EmpTimeClock.AuditWrapper> tcaWrapList,
                out EmpTimeClock.AuditWrapper tcaWrap)
        {
            tcaWrap = null;
            if (etc == null) return false;

            //Get TimeClockAudit Wrap
            EmpTimeClock.AuditWrapper tempTc =
                new EmpTimeClock.AuditWrapper();
            // The probe carries only empid, locid and date from etc. The other fields keep their
            // constructor values.
            tempTc.newEtc = new EmpTimeClock(0, (DateTime?)null, null, 0);
            tempTc.newEtc.empid = etc.empid;
            tempTc.newEtc.locid = etc.locid;
            tempTc.newEtc.date = etc.date;

            int? index = null;
            // The search runs against data.tcaWrapList, which reloadUniversalData sorts by the
            // same comparer. The returned index is passed to Insert together with the comparer.
            tcaWrap = 
                ValneVo.SearchList_GetFirstMatching(
                    tempTc,
                    data.tcaWrapList,
                    EmpTimeClock.AuditWrapper.CompareEtcIdentifier(),
                    false,
                    out index);
            
            #region Add New To Wrappers
            if (tcaWrap == null)
            {
                tcaWrap = new EmpTimeClock.AuditWrapper();
                // oldEtc comes from etc.MakeCopy, while newEtc holds etc itself. Edits made
                // through newEtc can then be compared with oldEtc.
                tcaWrap.oldEtc = etc.MakeCopy<EmpTimeClock>();
                tcaWrap.newEtc = etc;

                ValneVo.Insert(ref data.tcaWrapList, tcaWrap, index,
                EmpTimeClock.AuditWrapper.CompareEtcIdentifier());
            }
            #endregion

            #region Insert To targetEtcWrap
            bool result = true;
            
            //Date Isn't In Range
            if (DateTimeStartEnd.ready(dtse))
            {
                // The bounds are inclusive. When dtse is not ready, for example when it is null,
                // result stays true and the wrapper is always added.
                if (tcaWrap.newEtc.date.Value < dtse.startTime.Value ||
                    tcaWrap.newEtc.date.Value > dtse.endTime.Value) result = false;
            }

            // The reference check keeps repeated reloads from adding the same wrapper twice. The
            // search again supplies the insertion index for the comparer.
            if (!ValneVo.ContainsReference(tcaWrapList, tcaWrap) && result)
            {
                index = null;
                ValneVo.SearchList_GetFirstMatching(
                    tcaWrap, tcaWrapList, EmpTimeClock.AuditWrapper.CompareEtcIdentifier(),
                    false, out index);

                ValneVo.Insert(ref tcaWrapList, tcaWrap, index,
                    EmpTimeClock.AuditWrapper.CompareEtcIdentifier());
            }
            #endregion

            #region outsideSave Stuff
            // When the entry reports an outside save that the wrapper has not yet recorded, the
            // wrapper is rebased. Both newEtc and its clone in oldEtc reflect the reloaded entry.
            // An entry whose outsideSave is None leaves the wrapper unchanged.
            if (!tcaWrap.outsideSave.Equals(etc.outsideSave) && 
                !etc.outsideSave.Equals(NORMETOObject.OutsideSave.None))
            {
                tcaWrap.newEtc = etc;
                tcaWrap.oldEtc = (EmpTimeClock)VelteRix.BasicUtilities.clone(
                    tcaWrap.newEtc, true, true, null);

                tcaWrap.outsideSave = etc.outsideSave;
            }
            #endregion

            // The employee and location are looked up again on every call, so they follow the
            // newEtc chosen above. The lists are the ones sorted by id in reloadUniversalData.
            tcaWrap.emp = ValneVo.SearchList_GetFirstMatching(
                    new Employee(tcaWrap.newEtc.empid),
                    data.empList,
                    Employee.CompareEmpid()
                );
            tcaWrap.loc = ValneVo.SearchList_GetFirstMatching(
                    new NORMETOLocation(tcaWrap.newEtc.locid),
                    data.locList,
                    NORMETOLocation.CompareLocid()
                );

            return true;
        }
        #endregion

        /// <summary>
        /// removes any modification data from wrapper list that isn't targeted
        /// for modification (to single modification)
        /// </summary>
        public static void removeSuperfluous(
            List<EmpTimeClock.AuditWrapper> tcaWrapList,
            EmpTimeClock.AuditWrapper targetTcaWrap)
        {
            // Sorts the list, then walks a second list built from it, from the end to the start,
            // so that removals from tcaWrapList do not disturb the loop. A wrapper is removed from
            // tcaWrapList when it is not the target and its newTc equals its oldTc. The target and
            // every changed wrapper remain.
            if (!ValneVo.NotNullOrEmpty(tcaWrapList) ||
                targetTcaWrap == null) return;

            //Init
            ValneVo.Sort(
                ref tcaWrapList, EmpTimeClock.AuditWrapper.CompareEtcIdentifier());
            List<EmpTimeClock.AuditWrapper> tempList =
                ValneVo.getNewList(tcaWrapList);

            //Iterate Down
            for (int i = tempList.Count - 1; i >= 0; --i)
            {
                EmpTimeClock.AuditWrapper currTcaWrap = tempList[i];

                //Superfluous
                if (!ValneVo.ContainsReference(tcaWrapList, currTcaWrap))
                    ValneVo.Remove(tempList, currTcaWrap);
                else if (currTcaWrap != targetTcaWrap &&
                    currTcaWrap.newTc.Equals(currTcaWrap.oldTc))
                {
                    ValneVo.Remove(tempList, currTcaWrap);
                    ValneVo.Remove(tcaWrapList, currTcaWrap);
                }
            }
        }

        #region reloadUniversalData
        /// <summary>
        /// Reloads locations and employees sorted by id, which the lookups in setTimeClockAuditWrap
        /// match against. It also sorts tcaWrapList by identifier before those searches and inserts
        /// run.
        /// </summary>
        public static void reloadUniversalData(
            TaskData data)
        {
            // The lists are nulled first, so a failed load does not leave stale lists from an
            // earlier reload in place.
            data.locList = null;
            data.empList = null;
            data.empWrapList = null;

            //Sort
            ValneVo.Sort(ref data.tcaWrapList,
                EmpTimeClock.AuditWrapper.CompareEtcIdentifier());

            //Locs
            data.locList = NORMETOArray.ToList(Admin.getLocs(true, false), false);
            ValneVo.Sort(ref data.locList, NORMETOLocation.CompareLocid());

            //Employees
            Employee[] emps = Admin.getAllEmps(true);
            data.empList = ValneVo.ConvertArrayToList<Employee>(emps);
            ValneVo.Sort(ref data.empList, Employee.CompareEmpid());
            data.empWrapList = EmployeeWrapper.getListFromEmpList(data.empList);
            ValneVo.Sort(ref data.empWrapList, EmployeeWrapper.CompareEmpid());
        }
        #endregion
        #region reloadDataSequential
        /// <summary>
        /// Sorts the targets and reloads into a new wrapper list. If any wrapper's newEtc differs
        /// from its oldTc, that list becomes currTcaWrapList, each of its wrappers is reloaded for
        /// its own day, and the results are merged and trimmed. Both completion flags are set at
        /// the end.
        /// </summary>
        public static void reloadDataSequential(
            TaskData data)
        {
            #region Pre Preq
            if (!ValneVo.NotNullOrEmpty(data.targetTcaWrapList)) return;

            //Sort
            ValneVo.Sort(ref data.targetTcaWrapList,
                EmpTimeClock.AuditWrapper.CompareEtcIdentifier());

            //Current Pos
            if (data.currTargetTcaWrap != null) ValneVo.ContainsReference(
                data.targetTcaWrapList, data.currTargetTcaWrap);
            #endregion
            #region Init tempWrapList
            List<EmpTimeClock.AuditWrapper> tempTcaWrapList = null;
            DateTimeStartEnd dtse = null;
            reloadDataForDateRange(
                data, null, dtse, ref tempTcaWrapList);

            bool containsModifications = false;
            if (ValneVo.NotNullOrEmpty(tempTcaWrapList))
            {
                foreach (EmpTimeClock.AuditWrapper tempTca in tempTcaWrapList)
                {
                    // One differing wrapper is enough, so the scan stops there.
                    if (!tempTca.newEtc.Equals(tempTca.oldTc))
                    {
                        containsModifications = true;
                        break;
                    }
                }
            }
            #endregion

            if (containsModifications)
            {
                data.currTcaWrapList = tempTcaWrapList;
                // A new list collects what the per-entry reloads add, which is then merged into
                // currTcaWrapList through AddReferences.
                tempTcaWrapList = new List<EmpTimeClock.AuditWrapper>();

                #region Append info for each etc wrap
                if (ValneVo.NotNullOrEmpty(data.currTcaWrapList))
                {
                    foreach (EmpTimeClock.AuditWrapper tcaWrap in data.currTcaWrapList)
                        reloadDataForSingleEtc(data, tcaWrap, ref tempTcaWrapList);

                    ValneVo.AddReferences(ref data.currTcaWrapList, tempTcaWrapList);
                    removeSuperfluous(data.currTcaWrapList, data.currTargetTcaWrap);
                }
                #endregion
            }

            // Both flags are set whether or not modifications were found.
            data.firstReloadComplete = true;
            data.firstCheckComplete = true;
        }
        #endregion

        /// <summary>
        /// General Reload For Stats and <br/> possibly single TimeClock modification
        /// </summary>
        public static void reloadDataForDateRange(
            TaskData data,
            DateTimeStartEnd dtse)
        {
            // The wrapper list is thrown away. Only the effects on data matter: etcListCont,
            // tcaWrapList, esList, esdList and the reload flags.
            List<EmpTimeClock.AuditWrapper> tempTcaWrapList = null;
            reloadDataForDateRange(data, null, dtse,
                ref tempTcaWrapList);
        }

        /// <summary>
        /// General Reload For Stats and <br/> possibly single TimeClock modification
        /// </summary>
        public static void reloadDataForDateRange(
            TaskData data,
            EmpTimeClock.AuditWrapper targetEtcAuditWrap,
            DateTimeStartEnd dtse,
            ref List<EmpTimeClock.AuditWrapper> etcAuditWrapList)
        {
            // Even without a usable span, the first reload is marked complete, so later reloads
            // can flag outside saves.
            if (!DateTimeStartEnd.ready(dtse))
            {
                data.firstReloadComplete = true;
                return;
            }

            #region Shrink Set Of Retrieved Data If Necessairy
            // With a target, an id above 0 narrows the queries. For example, empid 12 with locid 0
            // passes 12 and null. Without a target, both stay null.
            int? empid, locid;
            empid = locid = null;
            if (targetEtcAuditWrap != null)
            {
                if (targetEtcAuditWrap.newEtc.empid > 0) empid = targetEtcAuditWrap.newEtc.empid;
                if (targetEtcAuditWrap.newEtc.locid > 0) locid = targetEtcAuditWrap.newEtc.locid;
            }
            #endregion

            #region Go For Universal Data First
            // The universal data is reloaded before the wrappers are built, since their emp and
            // loc lookups depend on it.
            reloadUniversalData(data);
            #endregion

            #region TIME CLOCK STUFF
            //Variables
            DateTime? refreshDate = NORMETOClock.getNow();

            EmpTimeClock.ListContainer tempEtcListCont =
                new EmpTimeClock.ListContainer();
            // Selects the entries within the span, using the employee and location filters above.
            tempEtcListCont.sqlSelect(
                empid, locid, dtse.startTime, dtse.endTime,
                null, null, true);

            reloadEtcs(data, tempEtcListCont.list, refreshDate, dtse, ref etcAuditWrapList);
            #endregion
            #region EMP SCHED STUFF
            // Schedules are fetched with the same filters and span, merged into esList through a
            // refresh bounded by dtse, and then sorted by empid.
            EmpSched[] tempEsList = Admin.getEmpScheds(
                empid, dtse.startTime, dtse.endTime,
                locid, EmpSched.Mode.Schedule);
            if (data.esList == null) data.esList = new EmpSchedList();

            //Refresh
            refreshDate = NORMETOClock.getNow();
            NORMETOObjectRefresh<EmpSched> esRefresh =
                new NORMETOObjectRefresh<EmpSched>(
                    NORMETOArray.ToList(tempEsList, false),
                    null,
                    null,
                    dtse);
            data.esList.refreshFromUtdList(esRefresh, refreshDate);
            data.esList.sort(EmpSched.CompareEmpid(), false);
            #endregion
            #region EMP SCHED DAY STUFF
            refreshDate = NORMETOClock.getNow();
            // Schedule days follow the same pattern into esdList, also sorted by empid.
            EmpSchedDay[] tempEsdList = Admin.getEmpSchedDays(
                empid, dtse.startTime, dtse.endTime,
                locid, EmpSched.Mode.Schedule);
            if (data.esdList == null) data.esdList = new EmpSchedDayList();

            //Refresh
            NORMETOObjectRefresh<EmpSchedDay> esdRefresh =
                new NORMETOObjectRefresh<EmpSchedDay>(
                    NORMETOArray.ToList(tempEsdList, false),
                    null,
                    null,
                    dtse);
            data.esdList.refreshFromUtdList(esdRefresh, refreshDate);
            data.esdList.sort(EmpSchedDay.CompareEmpid(), false);
            #endregion

            // lastReloadDate is taken after all three loads have finished.
            data.firstReloadComplete = true;
            data.lastReloadDate =
                NORMETOClock.getNow();
        }

        #region reloadDataForSingleEtc
        /// <summary>
        /// Reloads one wrapper's day for its employee and location. It merges the entries,
        /// schedules and schedule days into data and adds wrappers for that day to
        /// etcAuditWrapList.
        /// </summary>
        public static void reloadDataForSingleEtc(
            TaskData data,
            EmpTimeClock.AuditWrapper etcAuditWrap,
            ref List<EmpTimeClock.AuditWrapper> etcAuditWrapList)
        {
            #region Pre Prereqs
            // Without a newEtc there is nothing to identify the day.
            if (etcAuditWrap.newEtc == null) return;

            //Checkst
            DateTimeStartEnd dtStartEnd = null;
            // Returns if no day range can be derived from the entry's date.
            if (!DateTimeStartEnd.getForDate(
                etcAuditWrap.newEtc.date, out dtStartEnd)) return;
            #endregion

            #region TIME CLOCK STUFF
            //Variables
            DateTime? refreshDate = NORMETOClock.getNow();

            EmpTimeClock.ListContainer tempEtcListCont =
                new EmpTimeClock.ListContainer();
            tempEtcListCont.sqlSelect(
                etcAuditWrap.newEtc.empid,
                etcAuditWrap.newEtc.locid,
                dtStartEnd.startTime, dtStartEnd.endTime,
                null, null, true);
            // Sorted by identifier, the same comparer that ReplaceMatching uses below.
            tempEtcListCont.sort(NORMETOObject.CompareIdentifier(),
                false);

            EmpTimeClock tempEtc = new EmpTimeClock();
            tempEtc.empid = etcAuditWrap.newEtc.empid;
            tempEtc.locid = etcAuditWrap.newEtc.locid;
            tempEtc.date = etcAuditWrap.newEtc.date;
            // tempEtc is selected by its empid, locid and date, and it replaces the list entry
            // with a matching identifier.
            tempEtc.sqlSelect<EmpTimeClock>();
            tempEtcListCont.ReplaceMatching(
                tempEtc, NORMETOObject.CompareIdentifier());

            // dtStartEnd is passed as the range, so only wrappers for this day are added to
            // etcAuditWrapList.
            reloadEtcs(data, tempEtcListCont.list, refreshDate, dtStartEnd, ref etcAuditWrapList);
            #endregion
            #region EMP SCHED STUFF
            refreshDate = NORMETOClock.getNow();
            EmpSched[] tempEsList = Admin.getEmpScheds(
                etcAuditWrap.newEtc.empid,
                dtStartEnd.startTime, dtStartEnd.endTime,
                etcAuditWrap.newEtc.locid,
                EmpSched.Mode.Schedule);
            if (data.esList == null) data.esList = new EmpSchedList();

            //Refresh
            NORMETOObjectRefresh<EmpSched> esRefresh =
                new NORMETOObjectRefresh<EmpSched>(
                    NORMETOArray.ToList(tempEsList, false),
                    null,
                    null,
                    dtStartEnd);
            data.esList.refreshFromUtdList(esRefresh, refreshDate);
            #endregion
            #region EMP SCHED DAY STUFF
            refreshDate = NORMETOClock.getNow();
            EmpSchedDay[] tempEsdList = Admin.getEmpSchedDays(
                etcAuditWrap.newEtc.empid,
                dtStartEnd.startTime, dtStartEnd.endTime,
                etcAuditWrap.newEtc.locid,
                EmpSched.Mode.Schedule);
            if (data.esdList == null) data.esdList = new EmpSchedDayList();

            //Refresh
            NORMETOObjectRefresh<EmpSchedDay> esdRefresh =
                new NORMETOObjectRefresh<EmpSchedDay>(
                    NORMETOArray.ToList(tempEsdList, false),
                    null,
                    null,
                    dtStartEnd);
            data.esdList.refreshFromUtdList(esdRefresh, refreshDate);
            #endregion
        }
        #endregion

        #region saveChanges
        /// <summary>
        /// Updates each wrapper whose newEtc is set and whose oldTc differs from its newTc.
        /// object.Equals treats two nulls as equal, so those wrappers are skipped too.
        /// </summary>
        public static void saveChanges(
            List<EmpTimeClock.AuditWrapper> etcAuditWrapList)
        {
            if (!ValneVo.NotNullOrEmpty(etcAuditWrapList)) return;

            foreach (EmpTimeClock.AuditWrapper currEtcAuditWrap in etcAuditWrapList)
            {
                #region Prereqs
                if (currEtcAuditWrap.newEtc == null)
                {
                    continue;
                }
                else if (object.Equals(currEtcAuditWrap.oldTc, currEtcAuditWrap.newTc))
                {
                    continue;
                }
                #endregion

                #region Save
                // On a successful update, the outside-save state is reset and oldTc becomes a
                // clone of newTc, so the wrapper counts as unchanged next time. A failed update
                // leaves the wrapper as it was, still pending.
                if (currEtcAuditWrap.newEtc.sqlUpdate<EmpTimeClock>(true))
                {
                    currEtcAuditWrap.outsideSave =
                        NORMETOObject.OutsideSave.None;
                    currEtcAuditWrap.oldTc =
                        (TimeClock)BasicUtilities.clone(
                            currEtcAuditWrap.newTc,
                            true, true, null);
                }
                #endregion
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Shared by run, taskCompleted and the helpers across calls. It holds the caller's inputs,
        /// the flags reported back, and the loaded data.
        /// </summary>
        public class TaskData : NORMETOTaskData
        {
            public enum Mode
            {
                Single,
                DateRange,
            }

            #region Functional
            public Mode mode;
            /// <summary>
            /// Several tasks can be listed together. run handles the reload tasks before
            /// SaveChanges.
            /// </summary>
            public List<Task> taskList;

            /// <summary>
            /// In DateRange mode it is recomputed from entry dates while the entry list is
            /// non-empty. It also bounds the entry refresh in reloadEtcs.
            /// </summary>
            public DateTimeStartEnd dtStartEnd;
            public int? empid, locid;
            public enum Task
            {
                PreShowReloadCheck,
                ReloadData,
                SaveChanges,
            }
            /// <summary>
            /// The entries the caller wants audited. Single mode builds its targets from them, and
            /// DateRange takes its first span from them.
            /// </summary>
            public EmpTimeClock.ListContainer targetEtcListCont;
            #endregion
            #region Pre Return        
            public List<Control> controlList;
            /// <summary>
            /// Set by reloadDataSequential.
            /// </summary>
            public bool firstCheckComplete;
            public bool softReload;

            /// <summary>
            /// Gates outside-change detection in reloadEtcs and switches the DateRange span source
            /// to etcListCont.
            /// </summary>
            public bool firstReloadComplete;
            public DateTime? lastReloadDate;

            /// <summary>
            /// True when the latest reload saw a change made elsewhere. It blocks the save and adds
            /// the warning.
            /// </summary>
            public bool outsideSave;

            public StringBuilder messageSb;
            #endregion
            #region Main Data       
            /// <summary>
            /// Reloaded and sorted by id in reloadUniversalData.
            /// </summary>
            public List<NORMETOLocation> locList;
            public List<Employee> empList;
            public List<EmployeeWrapper> empWrapList;

            /// <summary>
            /// Accumulates the entries merged by successive refreshes.
            /// </summary>
            public EmpTimeClock.ListContainer etcListCont;
            public EmpSchedList esList;
            public EmpSchedDayList esdList;

            /// <summary>
            /// In Single mode, currTargetTcaWrap is the wrapper being edited. removeSuperfluous
            /// always keeps it.
            /// </summary>
            public EmpTimeClock.AuditWrapper currTargetTcaWrap,
                currModifiedTcaWrap;
            /// <summary>
            /// targetTcaWrapList holds the Single-mode targets, currTcaWrapList the wrappers saved
            /// in Single mode, and tcaWrapList every wrapper by identifier.
            /// </summary>
            public List<EmpTimeClock.AuditWrapper> targetTcaWrapList,
                currTcaWrapList, tcaWrapList;
            #endregion

            /// <summary>
            /// Hands both delegates to the base class.
            /// </summary>
            public TaskData(
                TaskAction taskAction,
                TaskCompleted taskCompleted) : base(
                    taskAction, taskCompleted)
            {

            }
        }
    }
}
