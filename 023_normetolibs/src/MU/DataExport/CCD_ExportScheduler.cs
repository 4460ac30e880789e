/*
 * Schedules recurring data exports as Windows Task Scheduler tasks and keeps a matching encrypted
 * JSON list of each schedule's settings in a file beside the assembly. createTask builds a task
 * from a CCD_Schedule, registers it as "CCD_" plus the trigger ID, and then appends the schedule
 * to that file. The task launches CCDExport_Scheduler.exe with "-t" and the trigger ID, so the
 * trigger ID is the key linking a registered task to its stored settings. deleteTask and deleteArg
 * remove the two halves separately, so callers must call both to keep them in step.
 */
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Text;

namespace normeto.libs.MU.DataExport {
    public class CCD_ExportScheduler {

        /// <summary>
        /// Shared by every read and write of the schedule list, so all instances and static helpers
        /// use one file in the assembly's own directory.
        /// </summary>
        public static string backupargs = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\CCD_Export.args";
        public void createTask(CCD_Schedule sched) {
            string taskName = NormetoEncrypt.MU2.CCD_EXPORT_GUID; //Will be used as description
            using (TaskService ts = new TaskService()) {
                // The admin check runs before anything is built, so a non-admin caller gets a
                // message box and neither a task nor an args entry is written.
                if (!runAsAdmin()) { return; }
                TaskDefinition td = ts.NewTask();
                td.RegistrationInfo.Description = taskName;
                // The task runs as SYSTEM at the highest run level and may wake the machine, so
                // exports run even when no user is logged on.
                td.Principal.RunLevel = TaskRunLevel.Highest;
                td.Settings.Priority = ProcessPriorityClass.High;
                td.Principal.UserId = "SYSTEM";
                td.Settings.WakeToRun = true;
                string location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                Trigger trigger = createTrigger(sched);
                td.Triggers.Add(trigger);
                ExecAction act = new ExecAction();
                act.Path = location + "\\CCDExport_Scheduler.exe";
                act.WorkingDirectory = location;
                // The executable receives only the trigger ID and must look up the rest of the
                // schedule in the args file, which is why writeArgs runs after registration.
                act.Arguments = "-t " + trigger.Id;  //Trigger Ref                 
                act.Id = "Execute";
                td.Actions.Add(act);
                // The registered name reuses the "CCD_" prefix that getTasks, getTask and
                // deleteTask search for; registering again with the same trigger ID targets the
                // same task name.
                taskName = "CCD_" + trigger.Id;
                ts.RootFolder.RegisterTaskDefinition(taskName, td);
            }
            writeArgs(sched);
        }

        /// <summary>
        /// Maps the schedule's interval and day onto a trigger whose start boundary is taskTime and
        /// whose ID is triggerID. Any exception, including an interval matching no branch (which
        /// leaves trigger null), is shown in a message box and yields null.
        /// </summary>
        Trigger createTrigger(CCD_Schedule sched) {
            try {
                Trigger trigger = null;
                if (sched.interval == DataExportTask.Interval.SingleDay) {
                    trigger = new TimeTrigger(sched.taskTime);
                }
                else if (sched.interval == DataExportTask.Interval.Daily)
                    trigger = new DailyTrigger() { DaysInterval = 1 };
                else if (sched.interval == DataExportTask.Interval.Weekly) {
                    // The numeric value of day is reused directly as DaysOfTheWeek flags, so
                    // weekly schedules depend on the Day values matching those flag bits.
                    DaysOfTheWeek days = (DaysOfTheWeek)((short)(int)sched.day);
                    trigger = new WeeklyTrigger(days, 1);
                }
                else if (sched.interval == DataExportTask.Interval.Monthly) {
                    var trigger1 = new MonthlyTrigger();
                    // A day other than MonthLast or MonthFirst sets no day of the month here.
                    if (sched.day == DataExportTask.Day.MonthLast)
                        trigger1.RunOnLastDayOfMonth = true;
                    if (sched.day == DataExportTask.Day.MonthFirst)
                        trigger1.DaysOfMonth = new int[] { 1 };
                    trigger1.MonthsOfYear = MonthsOfTheYear.AllMonths;
                    trigger = trigger1;
                }
                else if (sched.interval == DataExportTask.Interval.Yearly) {
                    // Yearly runs use a monthly trigger limited to one month: YearLast gives
                    // December 31 and YearFirst gives January 1; any other day leaves both unset.
                    var trigger1 = new MonthlyTrigger();
                    if (sched.day == DataExportTask.Day.Yearlast) {
                        trigger1.DaysOfMonth = new int[] { 31 };
                        trigger1.MonthsOfYear = MonthsOfTheYear.December;
                    }
                    if (sched.day == DataExportTask.Day.YearFirst) {
                        trigger1.DaysOfMonth = new int[] { 1 };
                        trigger1.MonthsOfYear = MonthsOfTheYear.January;
                    }
                    trigger = trigger1;
                }
                trigger.StartBoundary = sched.taskTime;
                trigger.Id = sched.triggerID;

                return trigger;
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message);
                return null;
            }
        }

        bool runAsAdmin() {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal pricipal = new WindowsPrincipal(identity);
            bool hasAdministrative = pricipal.IsInRole(WindowsBuiltInRole.Administrator);
            if (!hasAdministrative) {
                MessageBox.Show("Client Machine Permissions Issue: Please shut down Crystal and run the program as an Administrator.");
                return false;
            }
            return true;
        }


        /// <summary>
        /// The regex matches "CCD_" anywhere in a task name, and the true flag also searches
        /// subfolders.
        /// </summary>
        List<Task> getTasks() {
            using (TaskService ts = new TaskService()) {
                var regex = new System.Text.RegularExpressions.Regex(@"CCD_");
                var tasks = ts.FindAllTasks(regex, true);
                return tasks.ToList<Task>();
            }
        }

        /// <summary>
        /// Takes the bare trigger ID; the "CCD_" prefix is added here to match the name createTask
        /// registered.
        /// </summary>
        public static Task getTask(string taskName) {
            using (TaskService ts = new TaskService()) {
                Task t = ts.FindTask("CCD_" + taskName, true);
                return t;
            }
        }

        public static void deleteTask(string taskName) {
            using (TaskService ts = new TaskService()) {
                ts.RootFolder.DeleteTask("CCD_" + taskName);
            }
        }

        /// <summary>
        /// Read-modify-write of the whole list: an existing entry with the same triggerID is not
        /// replaced, so a duplicate is appended.
        /// </summary>
        void writeArgs(CCD_Schedule  sched) {

            var scheds = getSchedsFromArgs();
            scheds.Add(sched);
            writeArgsToFile(scheds);
        }

        /// <summary>
        /// Removes every entry with that trigger ID, then rewrites the file even when nothing
        /// matched.
        /// </summary>
        public static void deleteArg(string triggerID) {
            var scheds = getSchedsFromArgs();
            scheds.RemoveAll(sched => sched.triggerID == triggerID);
            writeArgsToFile(scheds);
        }

        /// <summary>
        /// The indented JSON is encrypted as one string and the file is overwritten, not appended
        /// to.
        /// </summary>
        private static void writeArgsToFile(List<CCD_Schedule> scheds) {
            var json = JsonConvert.SerializeObject(scheds, Formatting.Indented);


            json = normeto.opti.Encode.Encrypt(json, Encoding.UTF8.GetString(Convert.FromBase64String("<CCD_ARGS_KEY_BASE64>")));
            
            using (StreamWriter file1 = new StreamWriter(backupargs, false)) {               
                file1.WriteLine(json.ToString());
                file1.Close();
            }
        }

        public static List<CCD_Schedule> getSchedsFromArgs() {
            string path = backupargs;
            if (!System.IO.File.Exists(path))
                return new List<CCD_Schedule>();
            var jsonStr = System.IO.File.ReadAllText(path);            
            // Content of 20 characters or fewer is treated as empty, as is a missing file or JSON
            // that deserializes to null.
            if (jsonStr.Length > 20) {
                jsonStr = normeto.opti.Encode.Decrypt(jsonStr, Encoding.UTF8.GetString(Convert.FromBase64String("<CCD_ARGS_KEY_BASE64>")));
                List<CCD_Schedule> scheds = JsonConvert.DeserializeObject<List<CCD_Schedule>>(jsonStr);
                if (scheds == null)
                    return new List<CCD_Schedule>();
                return scheds;
            }
            return new List<CCD_Schedule>();
        }
    }

    /// <summary>
    /// Holds the settings stored per export in the args file; triggerID ties it to its scheduled
    /// task.
    /// </summary>
    public class CCD_Schedule {
        public string triggerID;
        public string outPutPath;
        public DateTime data_startDate;
        public DateTime data_endDate;
        public DataExportTask.Interval interval;
        public DataExportTask.Day day;
        public DateTime taskTime;

        /// <summary>
        /// Recomputes the exported data range from the current time, keeping only the time-of-day
        /// of the stored dates. Daily and SingleDay schedules are left unchanged because only
        /// intervals ordered after Daily pass the check.
        /// </summary>
        public void setStartEndByInterval() {
            if (this.interval > DataExportTask.Interval.Daily) {
                var time1 = data_startDate.TimeOfDay;//get time
                var time2 = data_endDate.TimeOfDay;
                if (interval == DataExportTask.Interval.Weekly) {
                    // Weekly covers the last seven days, from seven days ago at the start time to
                    // today at the end time.
                    data_startDate = DateTime.Now.AddDays(-7).Date + time1;
                    data_endDate = DateTime.Now.Date + time2;
                }
                else if (interval == DataExportTask.Interval.Monthly) {
                    var yearNum = DateTime.Now.Year;
                    var monthNum = DateTime.Now.Month;
                    // MonthFirst exports the previous month and any other day the current month;
                    // for example, a MonthFirst run in March yields February 1 to February 28 or
                    // 29.
                    if (this.day == DataExportTask.Day.MonthFirst) {
                        var lastMonth = DateTime.Now.AddMonths(-1);
                        yearNum = lastMonth.Year;
                        monthNum = lastMonth.Month;
                    }
                    // DaysInMonth keeps the end date valid for short months and leap years.
                    var daysInmonth = DateTime.DaysInMonth(yearNum, monthNum);
                    data_startDate = new DateTime(yearNum, monthNum, 1, time1.Hours, time1.Minutes, time1.Seconds);
                    data_endDate = new DateTime(yearNum, monthNum, daysInmonth, time2.Hours, time2.Minutes, time2.Seconds);
                }
                else {//Yearly
                    // Every interval beyond Weekly and Monthly takes this branch; YearFirst
                    // exports the previous calendar year, any other day the current year, always
                    // January 1 to December 31.
                    var year = DateTime.Now.Year;
                    if (this.day == DataExportTask.Day.YearFirst)
                        year = DateTime.Now.Year - 1;
                    data_startDate = new DateTime(year, 1, 1, time1.Hours, time1.Minutes, time1.Seconds);
                    data_endDate = new DateTime(year, 12, 31, time2.Hours, time2.Minutes, time2.Seconds);
                }
            }
        }

        public List<int> acctidList;
        public List<DataExport.SectionType> sectionList;
        public bool useAllPatients;
        public bool useDtRange;
        public bool useDtRangeDataOnly;
        /// <summary>
        /// The parameterless constructor lets JsonConvert create instances when reading the args
        /// file.
        /// </summary>
        public CCD_Schedule() { }

        /// <summary>
        /// taskTime is not set by this constructor and must be assigned before createTask, since
        /// the trigger's start boundary comes from it.
        /// </summary>
        public CCD_Schedule (string triggerID,
                             string outPutPath,
                             DateTime data_startDate,
                             DateTime data_endDate,
                             DataExportTask.Interval interval,
                             DataExportTask.Day day,
                             List<int> acctidList,
                             List<DataExport.SectionType> sectionList,
                             bool useAllPatients,
                             bool useDtRange,
                             bool useDtRangeDataOnly) {
            this.triggerID = triggerID;
            this.outPutPath = outPutPath;
            this.data_startDate = data_startDate;
            this.data_endDate = data_endDate;
            this.interval = interval;
            this.day = day;
            this.acctidList = acctidList;
            this.sectionList = sectionList;
            this.useAllPatients = useAllPatients;
            this.useDtRange = useDtRange;
            this.useDtRangeDataOnly = useDtRangeDataOnly;
        }
    }
}
