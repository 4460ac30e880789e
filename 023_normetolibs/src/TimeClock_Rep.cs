using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;
using VelteRix;
using static normeto.libs.Stats;

namespace normeto.libs
{
    //---------------------------------------------------------------------------------------------------------------------------------------
    // Represents our defined project Stats element - derived from the base Stats element
    #region TimeClockStats
    public class TimeClockStats : normeto.libs.Stats
    {
        //create public properties to access the values in our list of values within the base class, so that they are easier to use in our own project
        public int empid;
        public string empName;
        public TimeSpan? totalScheduledTime, totalClockedTime, totalDifferenceTime;
        public bool missingClockOut;
        //------------------------
        // these column display values will automatically be found via reflection in the displaygroup and Reinit the individual cells for each LISTVIEW item
        // DOING IT THIS WAY IS BETTER BECAUSE IT AVOIDS HARD-CODED VALUES AND NELIMIATES MANY MISTAKES / OPPORTUNITIES FOR ERROR
        // HOWEVER ALWAYS NOTE THAT THE VALUES POPULATED FOR THE 'columnValues' STRING/ARRAY HAVE TO BE IN THE SAME ORDER AS THE COLUMNHEADERS !!
        public static string[] columnNames = { "Employee ID", "Employee Name", "Scheduled Time", "Clocked Time", "Difference (Clocked - Scheduled)", "Missing Clock-Out" };
        /// <summary>
        /// These arrays run parallel to columnNames and must keep six entries each, in the order
        /// setValues writes values. Formats apply only to the three TimeSpan columns, indexes 2 to
        /// 4.
        /// </summary>
        public static string[] columnTypes = { "string", "string", "TimeSpan", "TimeSpan", "TimeSpan", "bool" };
        public static object[] columnValueFormats = { null, null, NORMETOTimeSpan.PrintFormat.Standard, NORMETOTimeSpan.PrintFormat.Standard, NORMETOTimeSpan.PrintFormat.Standard, null }; //format value e.g. round to some decimal places - // i.e. this property is the same as Excel`s Number Format property
        public static int[] columnLVWidths = { 120, 100, 100, 100, 80, 100 }; //the widths in pixels for the columns we are going to display in the listview
        public static int[] ignoreIndexes = new int[] {}; //the indexes for any values we don't want to print to the collection listview
        /// <summary>
        /// Positions 0, 1 and 5 are the ID, name and Missing Clock-Out columns.
        /// </summary>
        public static int[] checkEmptyIgnoreIndexes = new int[] { 0, 1, 5 };
        public TimeClockStats() : base() { //init class members
            // Totals start at zero instead of null, because adding anything to a null TimeSpan?
            // yields null and calculateStats would never get a total.
            this.totalScheduledTime = new TimeSpan?(new TimeSpan());
            this.totalClockedTime = new TimeSpan?(new TimeSpan());
            this.totalDifferenceTime = new TimeSpan?(new TimeSpan());
        }
        //------------------------
        public sealed override void resetMembers() {
            // empid and empName are not reset here, since calculateStats sets them again on every
            // run.
            this.totalScheduledTime = new TimeSpan?(new TimeSpan());
            this.totalClockedTime = new TimeSpan?(new TimeSpan());
            this.totalDifferenceTime = new TimeSpan?(new TimeSpan());
            this.missingClockOut = false; }
        //------------------------
        //save all of our statistic variables to list/array of values which allows better generalization of code e.g. code for printing/exporting stats etc
        public sealed override void setValues(StatTypeInfo statTypeInfo) {
            // Indexes 0 to 5 must match columnNames. empid goes in as a string to match its
            // "string" column type.
            this.values = new object[]{
            this.empid.ToString(),  //0
            (!string.IsNullOrEmpty(this.empName) ? this.empName : string.Empty), //1      
            this.totalScheduledTime,  //2
            this.totalClockedTime,  //3     
            this.totalDifferenceTime, //4
            this.missingClockOut, //5
            null, //6
            };
        }
        //------------------------
        // create our own derived Stats.Collection so that the time-clock records are loaded for each employee
        #region Collection
        public class Collection : Stats.Collection {
            public Collection(NORMETOAdmin admin, DateTime startDT, DateTime endDT) : base(admin, startDT, endDT) { }
            //-----------------------------------------------------------------------------------------------------------------------------------
            //cast the base to our own derived object so that users gets exactly what they expect (instead of just the base)
            public TimeClockRecordPeriod Date { get { return (TimeClockRecordPeriod)this.date; } set { this.date = value; } }
            //-----------------------------------------------------------------------------------------------------------------------------------
            protected sealed override List<Record> getRecordListFromDB(Stats.Owner statsOwner,
                                                                       StatTypeInfo statTypeInfo,
                                                                       int? locid,
                                                                       DateTime startDT,
                                                                       DateTime endDT) {
                // statsOwner.id is the employee id set in TimeClockRep_Task.run. Schedule days
                // come first, then clock events, and calculateStats tells them apart by type
                // rather than by position.
                List<Record> scheduleList = EmpSchedDayWrapper.getUniqueForPeriod(this.admin, (int)statsOwner.id, null, startDT, endDT, EmpSched.Mode.TimeClock); //get JUST schedule-days that should be included in the time-clock report
                List<Record> timeClockList = EmpTimeClockWrapper.getUniqueForPeriod(this.admin, (int)statsOwner.id, null, startDT, endDT); //get JUST actual time-clock-events
                List<Record> allList = new List<Record>();
                ValneVo.AddRange<Record>(ref allList, scheduleList);
                ValneVo.AddRange<Record>(ref allList, timeClockList);
                return allList;
            }
        }
        #endregion
    }
    #endregion
    //---------------------------------------------------------------------------------------------------------------------------------------
    // Represents a period of time within the report, which also consists of sub-dates
    // this represents a single Date section within the report
    // this class is used for aggregating stats which use multiple records per month together
    // e.g. this TimeClock_Rep section is for stats like: Total number of scheduled hours, total number of clocked hours etc
    #region TimeClockRecordPeriod
    public class TimeClockRecordPeriod : RecordPeriod
    {
        public List<EmpTimeClockWrapper> empTimeClockWrapList; // list of all Time-Clock events, which are contained under the same person
        public List<EmpSchedDayWrapper> empSchedDayWrapList;   // list of all EmpSchedDayWrapper events, which are contained under the same person
        //-----------------------------------------------------------------------------------------------------------------------------------
        public TimeClockRecordPeriod(DateTime? startDT) : base(startDT) { }
        public TimeClockRecordPeriod(RecordPeriod.Type type, DateTime? startDateTime, DateTime? endDateTime) : this(false, type, startDateTime, endDateTime, null, null) { }
        public TimeClockRecordPeriod(bool organize, RecordPeriod.Type type, DateTime? startDateTime, DateTime? endDateTime, 
                                     List<EmpTimeClockWrapper>   empTimeClockWrapList,
                                     List<EmpSchedDayWrapper>    empSchedDayWrapList   ) : base(type, startDateTime, endDateTime) {
            this.empTimeClockWrapList = empTimeClockWrapList;
            // Null lists become empty ones so addToChildRecLists can add to them without checks.
            // This has to happen before the organize step below.
            if (this.empTimeClockWrapList == null) this.empTimeClockWrapList = new List<EmpTimeClockWrapper>();
            this.empSchedDayWrapList = empSchedDayWrapList;
            if (this.empSchedDayWrapList == null) this.empSchedDayWrapList = new List<EmpSchedDayWrapper>();
            this.DateList = new List<TimeClockRecordPeriod>();
            // The Stats getter casts to TimeClockStats, so this must be set before any stats are
            // read.
            this.stats = new TimeClockStats(); //override the base Stats.cs stats with our own derived stats class
            // With organize true, the period distributes its sub-dates inside the constructor,
            // after both lists and the stats object exist. The three-argument constructor passes
            // false, so callers organize the period themselves, as run does.
            if (organize) { 
                TimeClockDateOrganizer third_hl_org = new TimeClockDateOrganizer();
                third_hl_org.organize(this); } //calls all the proper initializations
        }
        //-----------------------------------------------------------------------------------------------------------------------------------
        public List<TimeClockRecordPeriod> DateList {
            // This returns a fresh copy each time, and changes to it do not reach the base
            // dateList.
            get { IEnumerable<TimeClockRecordPeriod> daList = ValneVo.CastListToDerivedIEnum<RecordPeriod, TimeClockRecordPeriod>(this.dateList);
                  return new List<TimeClockRecordPeriod>(daList);
            } set { IEnumerable<RecordPeriod> list = ValneVo.CastListToBaseIEnum<TimeClockRecordPeriod, RecordPeriod>(value);
                    this.dateList = new List<RecordPeriod>(list); }
        }
        //-----------------------------------------------------------------------------------------------------------------------------------
        public TimeClockStats Stats {
            get { return (TimeClockStats)this.stats; } set { this.stats = value; }
        }
        //-----------------------------------------------------------------------------------------------------------------------------------
        protected sealed override void calculateStats(Stats.Owner statsOwner, StatTypeInfo statTypeInfo, int? locid, List<Record> recList) {
            //------------------------------------------------------------------------------------------------------------------------------------------
            // this is a TimeClockRecordPeriod/RecordPeriod and thus JUST holds an array of records e.g. a person's daily schedule, a clock-in/clock-out record
            this.Stats.empid      = (int)statsOwner.id;
            // Owner id and name are stamped on every period, so each row carries its employee even
            // when there are no records.
            this.Stats.empName = statsOwner.name;
            if (ValneVo.NotNullOrEmpty(recList)) { //now record stats
                foreach (Record rec in recList) { 
                    if (rec is EmpSchedDayWrapper) {
                        EmpSchedDayWrapper wrap = (EmpSchedDayWrapper)rec;
                        if (wrap.empSchedDay == null) continue;
                        EmpSchedDay empSchedDay = wrap.empSchedDay;
                        // Only days for which isWorking() is true add scheduled time.
                        if (empSchedDay.isWorking()) 
                            this.Stats.totalScheduledTime = this.Stats.totalScheduledTime + empSchedDay.getTotalScheduledTime(); }
                    else if (rec is EmpTimeClockWrapper) {
                        EmpTimeClockWrapper wrap = (EmpTimeClockWrapper)rec;
                        if (wrap.empTimeClock == null) continue;
                        this.Stats.totalClockedTime = this.Stats.totalClockedTime + wrap.empTimeClock.getTotalClockedTime();
                        // missingClockOut latches: once one event lacks a clock-out, it stays true
                        // for the period.
                        if (!this.Stats.missingClockOut) this.Stats.missingClockOut = wrap.empTimeClock.missingClockOut(); } } }
            // Totals accumulate onto the current values, so they rely on the zeros from the
            // constructor or resetMembers. A negative difference means less time clocked than
            // scheduled; for example, 8:00 scheduled and 7:30 clocked gives -0:30.
            this.Stats.totalDifferenceTime = this.Stats.totalClockedTime - this.Stats.totalScheduledTime;
        }
    }
    #endregion
    //---------------------------------------------------------------------------------------------------------------------------------------
    // we are overriding the method "initType" inside the RecordPeriodOrganizer so that because the type/class
    // of RecordPeriod has been changed to our own derived class. "initType" obviously now needs to init our own derived class
    // the derived type for our specific project
    #region TimeClockDateOrganizer
    public class TimeClockDateOrganizer : RecordPeriodOrganizer {
        //-----------------------------------------------------------------------------------------------------------------------------------
        protected sealed override void initType(ref RecordPeriod date, DateTime? startDT) {
            date = new TimeClockRecordPeriod(startDT);
        }
        //-----------------------------------------------------------------------------------------------------------------------------------
        protected sealed override void initType(ref RecordPeriod date, RecordPeriod.Type? nextType, DateTimeStartEnd_Record dateTimeStartEnd) {
            date = new TimeClockRecordPeriod(nextType.Value, dateTimeStartEnd.startTime, dateTimeStartEnd.endTime);
        }
        //-----------------------------------------------------------------------------------------------------------------------------------
        //since we are distributing a record across two help tables and not simply taking a table identically,
        //we have to override the method ot add them to our own child rec list
        protected sealed override void addToChildRecLists(RecordPeriod date, Record rec) {
            TimeClockRecordPeriod timeClockDate = (TimeClockRecordPeriod)date;
            // Records of any other type are added to neither list.
            if (rec is EmpTimeClockWrapper)     timeClockDate.empTimeClockWrapList.Add((EmpTimeClockWrapper)rec);
            else if (rec is EmpSchedDayWrapper) timeClockDate.empSchedDayWrapList.Add((EmpSchedDayWrapper)rec); }
        //-----------------------------------------------------------------------------------------------------------------------------------
        // cast the base RecordPeriod to our own derived RecordPeriod, and then call the base organize class to continue organizing
        protected sealed override void organizeSub(RecordPeriod date) {
            TimeClockRecordPeriod period = (TimeClockRecordPeriod)date;
            this.organize(period); //this will now iterate any sub-dates within the period
        }
    }
    #endregion
    //---------------------------------------------------------------------------------------------------------------------------------------

    #region Report_Task
    //---------------------------------------------------------------------------------------------------------------------------------------
    public class TimeClockRep_Task : Report_Task
    {
        public TimeClockRep_Task() { }
        //-----------------------------------------------------------------------------------------------------------------------------------
        public static void run(NORMETOTaskData data)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Null task data, or task data of any other type, ends the task with an exception that
            // carries no message.
            if (data == null || !(data is TimeClockRep_TaskData)) throw new Exception();
            TimeClockRep_TaskData repData = (TimeClockRep_TaskData)data;
            //determine which users should be shown
            int empidLoggedIn = NORMETOAdmin.Admin.getCurrentEmpid();
            Employee empLoggedInDb = null;
            if (empidLoggedIn > 0) empLoggedInDb = NORMETOAdmin.Admin.getEmployee(empidLoggedIn);
            bool showOnlyLoggedInEmp = true;
            // True here selects every employee. A logged-in employee who is found gets that full
            // list only with editTimeClock or master_admin, and otherwise gets only their own row.
            if (empLoggedInDb != null) showOnlyLoggedInEmp = empLoggedInDb.editTimeClock || empLoggedInDb.master_admin;
            Employee[] allEmps = null;
            if (showOnlyLoggedInEmp) allEmps = repData.admin.getAllEmps(true);
            else allEmps = new Employee[] { empLoggedInDb };
            List<Employee> empList = new List<Employee>();
            // Employees without enableUserTimeClock are dropped, including the logged-in one,
            // which can leave the list empty.
            foreach (Employee emp in allEmps) if (emp.enableUserTimeClock) empList.Add(emp);
            // On an empty list the task returns before statsOwnerList is assigned, so
            // statsOwnerList keeps whatever value it had.
            if (!ValneVo.NotNullOrEmpty(empList)) { return; }
            // Run Report Task
            int? locid = repData.locid;
            List<normeto.libs.Stats.Owner> ownerList = new List<normeto.libs.Stats.Owner>();
            repData.statsOwnerList = ownerList;
            //create an owner list with all the names of the employees the user wants to query
            // then each time we run the per-user report, we do so with a 'id' parameter which specifies this new owner/user.. the result is an array of TimeClockEvents for that person which we can then use to tabulate stats for them
            foreach (Employee emp in empList) {
                StringBuilder empName = new StringBuilder();
                // Names read "last, first middle". The comma and space are always added, so an
                // employee with no last name shows as ", first".
                empName.Append(!string.IsNullOrEmpty(emp.last) ? emp.last : string.Empty); empName.Append(", ");
                empName.Append(!string.IsNullOrEmpty(emp.first) ? emp.first : string.Empty);
                empName.Append(!string.IsNullOrEmpty(emp.middle) ? " " + emp.middle : string.Empty);
                ownerList.Add(new Stats.Owner(emp.empid, empName.ToString())); }
            ///run each specific employee's stats
            foreach (Stats.Owner statsOwner in ownerList) {
                ///create our own derived Stats.Collection object
                TimeClockStats.Collection statsColl = new TimeClockStats.Collection(repData.admin, repData.startDT, repData.endDT);
                statsOwner.statsColl = statsColl;
                statsColl.createStatCollection(statsOwner, repData.statTypeInfo, locid);
                /// --- now create our own derived RecordPeriod and RecordPeriodOrganizer
                /// use our derived organizer so that all the records are organized in our own date
                TimeClockRecordPeriod timeClockDate = new TimeClockRecordPeriod(RecordPeriod.Type.Main, repData.startDT, repData.endDT);
                TimeClockDateOrganizer thirdHLOrg = new TimeClockDateOrganizer();
                // The period tree is filled from this employee's recList only after
                // createStatCollection has run for that owner.
                thirdHLOrg.organize(timeClockDate, statsColl.recList);
                statsColl.Date = timeClockDate;
                statsColl.Date.reloadStats(repData.statTypeInfo, statsOwner, locid); } //... GENERATE STATS - CALLS CALCULATE-STATS
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
    }
    //---------------------------------------------------------------------------------------------------------------------------------------
    public class TimeClockRep_TaskData : Report_TaskData
    {
        public TimeClockRep_TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, NORMETOAdmin admin, DateTime startDT, DateTime endDT, int? locid, List<Control> controlList, Stats.StatTypeInfo statTypeInfo)
        : base(taskAction, taskCompleted, admin, startDT, endDT, locid, controlList, statTypeInfo) { }
    }//class
    //---------------------------------------------------------------------------------------------------------------------------------------
    #endregion
}//namespace
