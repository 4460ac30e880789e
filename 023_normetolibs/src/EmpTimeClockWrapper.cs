using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.opti.utilities;
using DORSAREN;

namespace normeto.libs
{
    /// <summary>
    /// Wraps an EmpTimeClock as a Record so it can be listed and sorted with other records.
    /// </summary>
    public class EmpTimeClockWrapper : Record
    {
        public enum TimeClockType
        {
            ClockIn = 0,
            ClockOut = 1,
        }
        /// <summary>
        /// Either time clock in or time clock out
        /// </summary>
        public TimeClockType? timeClockType;
        /// <summary>
        /// The EmpTimeClock that represents either the clock in or clock out
        /// </summary>
        public EmpTimeClock empTimeClock;
        /// <summary>
        /// The index of the row where this EmpTimeClockWrapper's data is expanded
        /// </summary>
        public int? timeClockIndex;

        /// <summary>
        /// Only used for time clocks, this method constructor shows up on the list when only one record is shown for the day.
        /// </summary>
        /// <param name="timeClockType"></param>
        /// <param name="empTimeClock"></param>
        /// <param name="timeClockIndex"></param>
        public EmpTimeClockWrapper(TimeClockType timeClockType, EmpTimeClock empTimeClock, int timeClockIndex)
            : base()
        {
            // Only date is copied into the base record here; locid keeps its default.
            this.timeClockType = timeClockType;
            this.empTimeClock = empTimeClock;
            this.timeClockIndex = timeClockIndex;
            if (empTimeClock != null)
            {
                // A null date leaves the base date unchanged.
                if (empTimeClock.date.HasValue) date = empTimeClock.date;
            }
        }

        /// <summary>
        /// Only used for time clocks, this method constructor shows up on the list when an expanded day is shown.
        /// </summary>
        /// <param name="empTimeClock"></param>
        /// <param name="timeClockIndex"></param>
        public EmpTimeClockWrapper(EmpTimeClock empTimeClock, int timeClockIndex)
            : base()
        {
            this.empTimeClock = empTimeClock;
            this.timeClockIndex = timeClockIndex;
            if (this.empTimeClock != null)
            {
                if (this.empTimeClock.date.HasValue) date = empTimeClock.date;
            }
        }

        public EmpTimeClockWrapper(EmpTimeClock empTimeClock)
            : base()
        {
            this.empTimeClock = empTimeClock;
            if (this.empTimeClock != null)
            {
                // locid is copied only when it is positive; otherwise the base value stays.
                if (this.empTimeClock.locid > 0) locid = this.empTimeClock.locid;
                if (this.empTimeClock.date.HasValue) date = this.empTimeClock.date;
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when the period has no entries, so callers must check
        /// for null.
        /// </summary>
        public static List<Record> getUniqueForPeriod(NORMETOAdmin admin, int empid, int? locid, DateTime startDT, DateTime endDT)
        {
            List<EmpTimeClockWrapper> timeClockList = new List<EmpTimeClockWrapper>();
            EmpTimeClock.ListContainer empTimeClockListContainer = new EmpTimeClock.ListContainer();
            empTimeClockListContainer.sqlSelect(empid, locid, startDT, endDT, null, null, false);
            if (empTimeClockListContainer.NotNullOrEmpty())
            {
                foreach (EmpTimeClock timeclock in empTimeClockListContainer.list)
                {
                    // Each entry gets the single-argument wrapper, so timeClockType and
                    // timeClockIndex stay null.
                    timeClockList.Add(new EmpTimeClockWrapper(timeclock));
                }
            }

            IEnumerable<Record> timeClockListR = null;
            if (timeClockList.NotNullOrEmpty())
                timeClockListR = timeClockList.CastListToBaseIEnum<EmpTimeClockWrapper, Record>();

            List<Record> timeClockListR_List = null;
            if (timeClockListR.IEnumerableReady())
                timeClockListR_List = new List<Record>(timeClockListR);

            if (timeClockListR_List != null)
                timeClockListR_List.Sort(Record.CompareDateDay());
            return timeClockListR_List;
        }
    }
}
