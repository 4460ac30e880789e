/*
 * EmpSchedDay holds one employee's schedule for one day at one location, keeping the times in an
 * XML string (dayxml) that is read through CNIcomponent helpers. Its methods turn that XML into
 * shift and break times, split the day into worked segments around the break, total and print
 * those segments, and merge other days into this one. It also maps itself to the empschedday table
 * columns and supplies comparers by employee, location and day. Equality is by calendar day, not
 * by exact time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Sql;

using normeto.opti.utilities;
using System.Collections;
using System.Xml.Serialization;

namespace normeto.libs
{
    public class EmpSchedDay : NORMETOObject
    {
        /// <summary>
        /// Column list shared by all instances. It is built once, on first access to
        /// SqlColumnListStatic, under sqlColumnList_lockObj; the flag below records whether it is
        /// ready.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private static List<SqlColumn> sqlColumnList = null;
        [NonSerialized, XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized, XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        /// <summary>
        /// Day schedule XML. The keys read here are s and e (shift start and end), l and d (break
        /// start and minutes), m (location) and SchedInterval.
        /// </summary>
        public string dayxml;
        /// <summary>
        /// Set from the constructor argument, then overridden by a SchedInterval value in dayxml
        /// when one is present.
        /// </summary>
        public int? interval = null;
        /// <summary>
        /// Set together with columnIndex by setDataGridIndex; both stay null until then.
        /// </summary>
        public int? rowIndex = null;
        public int? columnIndex = null;
        public EmpSched.Mode type = EmpSched.Mode.Schedule;
        /// <summary>
        /// Stored in the status column. A null or non-int column value reads back as 0.
        /// </summary>
        public int status = 0; // 0 is active

        /// <summary>
        /// Holds the days folded in by addDay. It stays null until the first merge and then begins
        /// with a snapshot of this day as it was before that merge.
        /// </summary>
        public List<EmpSchedDay> mergedSchedDays = null;

        /// <summary>
        /// Alias for the base date field, so day and date always hold the same value.
        /// </summary>
        public DateTime? day
        {
            get { return this.date; }
            set { this.date = value; }
        }
        public EmpSchedDay()
        {

        }
        /// <summary>
        /// Creates a bare day with employee 0, no XML and no location.
        /// </summary>
        public EmpSchedDay(DateTime? day)
            :this(0, day, null, null)
        {

        }
        public EmpSchedDay(int empid, DateTime? day, string dayxml, int? _locid)
            : this(empid, day, dayxml, _locid, type : EmpSched.Mode.Schedule)
        {
        }
        public EmpSchedDay(int empid, DateTime? day, string dayxml, int? _locid, EmpSched.Mode type)
            : this(empid, day, dayxml, _locid, null, type)
        {
        }

        /// <summary>
        /// The location is assigned only when supplied, so a null _locid keeps the base default.
        /// Example: _interval 15 with a dayxml holding SchedInterval 30 ends with interval 30.
        /// </summary>
        public EmpSchedDay(int empid, DateTime? day, string dayxml, int? _locid, int? _interval, EmpSched.Mode type)
        {
            this.empid = empid;
            this.day = day;
            this.dayxml = dayxml;
            if (_locid.HasValue)
                this.locid = _locid.Value;
            this.interval = _interval;
            this.type = type;

            int? _intervalXML = CNIcomponent.getIntNullableFromXml(dayxml, "SchedInterval");
            if (_intervalXML.HasValue)
                this.interval = _intervalXML;
        }
        #region Object Management

        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is EmpSchedDay)) return false;
            return this.Equals((EmpSchedDay)obj);
        }
        public bool Equals(EmpSchedDay other)
        {
            if (other == null) return false;
            return Equals(this, other);
        }
        /// <summary>
        /// Two days match when both are null or both fall on the same calendar day, with the time
        /// of day ignored: 09:00 and 17:30 on one day are equal. After that, empid, locid, the
        /// exact dayxml string and type must all match. Status, interval and the grid indices play
        /// no part.
        /// </summary>
        public new static bool Equals(EmpSchedDay a, EmpSchedDay b)
        {
            if (a == null && b == null) return true;
            if (a != null && b == null || a == null && b != null) return false;
            if (a.day.HasValue && !b.day.HasValue || !a.day.HasValue && b.day.HasValue)
                return false;

            if (a.day.HasValue && b.day.HasValue)
            {
                DateTime dtA = new DateTime(a.day.Value.Year, a.day.Value.Month, a.day.Value.Day, 0, 0, 0);
                DateTime dtB = new DateTime(b.day.Value.Year, b.day.Value.Month, b.day.Value.Day, 0, 0, 0);
                if (!DateTime.Equals(dtA, dtB)) return false;
            }

            if (!a.empid.Equals(b.empid)) return false;
            if (!a.locid.Equals(b.locid)) return false;
            if (!String.Equals(a.dayxml, b.dayxml)) return false;
            if (!a.type.Equals(b.type)) return false;

            return true;
        }

        /// <summary>
        /// Comparer instances are created on first request by the Compare factory methods below and
        /// then reused.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<EmpSchedDay> EmpidLocidDayComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<EmpSchedDay> DayLocidComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<EmpSchedDay> LocidComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<EmpSchedDay> EmpidComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<EmpSchedDay> DayComparer = null;

        public static IComparer<EmpSchedDay> CompareEmpidLocidDay()
        {
            if (EmpidLocidDayComparer == null)
                EmpidLocidDayComparer = (IComparer<EmpSchedDay>)new ComparerClasses.CompareEmpidLocidDay();
            return EmpidLocidDayComparer;
        }
        public static IComparer<EmpSchedDay> CompareDayLocid()
        {
            if (DayLocidComparer == null)
                DayLocidComparer = (IComparer<EmpSchedDay>)new ComparerClasses.CompareDayLocid();
            return DayLocidComparer;
        }
        public static IComparer<EmpSchedDay> CompareLocid()
        {
            if (LocidComparer == null)
                LocidComparer = (IComparer<EmpSchedDay>)new ComparerClasses.CompareLocid();
            return LocidComparer;
        }
        public static IComparer<EmpSchedDay> CompareEmpid()
        {
            if (EmpidComparer == null)
                EmpidComparer = (IComparer<EmpSchedDay>)new ComparerClasses.CompareEmpid();
            return EmpidComparer;
        }
        public static IComparer<EmpSchedDay> CompareDay()
        {
            if (DayComparer == null)
                DayComparer = (IComparer<EmpSchedDay>)new ComparerClasses.CompareDay();
            return DayComparer;
        }

        #region Comparers

        public class ComparerClasses
        {
            /// <summary>
            /// Orders by employee, then location, then calendar day. Both arguments must be
            /// non-null.
            /// </summary>
            public class CompareEmpidLocidDay : IComparer<EmpSchedDay>
            {
                public int Compare(EmpSchedDay esdA, EmpSchedDay esdB)
                {
                    return CompareStatic(esdA, esdB);
                }
                public static int CompareStatic(EmpSchedDay esdA, EmpSchedDay esdB)
                {
                    int nempid = EmpSchedDay.ComparerClasses.CompareEmpid.CompareStatic(esdA, esdB);
                    if (nempid != 0) return nempid;
                    int nlocid = EmpSchedDay.ComparerClasses.CompareLocid.CompareStatic(esdA, esdB);
                    if (nlocid != 0) return nlocid;
                    return EmpSchedDay.ComparerClasses.CompareDay.CompareStatic(esdA, esdB);
                }
            }
            /// <summary>
            /// Orders by calendar day first and breaks ties by location.
            /// </summary>
            public class CompareDayLocid : IComparer<EmpSchedDay>
            {
                public int Compare(EmpSchedDay esdA, EmpSchedDay esdB)
                {
                    return CompareStatic(esdA, esdB);
                }
                public static int CompareStatic(EmpSchedDay esdA, EmpSchedDay esdB)
                {
                    int ndate = EmpSchedDay.ComparerClasses.CompareDay.CompareStatic(esdA, esdB);
                    if (ndate != 0) return ndate;
                    return EmpSchedDay.ComparerClasses.CompareLocid.CompareStatic(esdA, esdB);
                }
            }
            public class CompareLocid : IComparer<EmpSchedDay>
            {
                public int Compare(EmpSchedDay esdA, EmpSchedDay esdB)
                {
                    return CompareStatic(esdA, esdB);
                }
                public static int CompareStatic(EmpSchedDay esdA, EmpSchedDay esdB)
                {
                    return esdA.locid.CompareTo(esdB.locid);
                }
            }
            public class CompareEmpid : IComparer<EmpSchedDay>
            {
                public int Compare(EmpSchedDay esdA, EmpSchedDay esdB)
                {
                    return CompareStatic(esdA, esdB);
                }
                public static int CompareStatic(EmpSchedDay esdA, EmpSchedDay esdB)
                {
                    return esdA.empid.CompareTo(esdB.empid);
                }
            }
            public class CompareDay : IComparer<EmpSchedDay>
            {
                public int Compare(EmpSchedDay esdA, EmpSchedDay esdB)
                {
                    return CompareStatic(esdA, esdB);
                }
                /// <summary>
                /// A null day sorts before any set day. Otherwise year, then month, then day of
                /// month decide, and the time of day is ignored, so 23:00 and 01:00 on the same day
                /// compare as 0.
                /// </summary>
                public static int CompareStatic(EmpSchedDay esdA, EmpSchedDay esdB)
                {
                    if (!esdA.day.HasValue)
                    {
                        if (!esdB.day.HasValue)
                            return 0;
                        return -1;
                    }
                    if (!esdB.day.HasValue)
                        return 1;
                    if (esdA.day.Value.Year.Equals(esdB.day.Value.Year))
                    {
                        if (esdA.day.Value.Month.Equals(esdB.day.Value.Month))
                        {
                            if (esdA.day.Value.Day.Equals(esdB.day.Value.Day))
                                return 0;
                            if (esdA.day.Value.Day > esdB.day.Value.Day)
                                return 1;
                            if (esdA.day.Value.Day < esdB.day.Value.Day)
                                return -1;
                        }
                        else
                        {
                            if (esdA.day.Value.Month > esdB.day.Value.Month)
                                return 1;
                            if (esdA.day.Value.Month < esdB.day.Value.Month)
                                return -1;
                        }
                    }
                    else
                    {
                        if (esdA.day.Value.Year > esdB.day.Value.Year)
                            return 1;
                        if (esdA.day.Value.Year < esdB.day.Value.Year)
                            return -1;
                    }
                    return 0;
                }
            }
        }
        #endregion Comparers
        #endregion Object Management

        #region Copying

        /// <summary>
        /// The single-argument form always copies the id and never asks for a partial clone.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is EmpSchedDay))
                return;
            this.Copy((EmpSchedDay)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is EmpSchedDay))
                return;
            this.Copy((EmpSchedDay)source, copyId, partialClone);
        }
        /// <summary>
        /// Copies only day, empid, locid, dayxml and type before handing the rest to BaseCopy.
        /// Status, interval, the grid indices and mergedSchedDays keep this object's own values.
        /// </summary>
        public virtual void Copy(EmpSchedDay source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;
            this.day = source.day;
            this.empid = source.empid;
            this.locid = source.locid;
            this.dayxml = source.dayxml;
            this.type = source.type;
            this.BaseCopy(source, copyId, partialClone);
        }
        #endregion Copying
        #region Database

        public override string TableName
        {
            get { return "empschedday"; }
        }

        /// <summary>
        /// Uses double-checked initialisation. The unlocked flag test skips the lock once the list
        /// is built, and the second test inside the lock stops two first callers from both building
        /// it. Columns are sorted by name before the flag is set, so a reader that sees the flag as
        /// true gets the finished list.
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[]
                            {
                            new SqlColumn("empid", SqlColumn.DataType.Int32),
                            new SqlColumn("day", SqlColumn.DataType.Date),
                            new SqlColumn("locid", SqlColumn.DataType.Int32),
                            new SqlColumn("status", SqlColumn.DataType.Int32),
                            new SqlColumn("xml", SqlColumn.DataType.String)
                            }));
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }

        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get { return SqlColumnListStatic; }
        }
        /// <summary>
        /// Returns a new list on each read, with locid, empid and date as identifiers, in that
        /// order.
        /// </summary>
        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> idListDer = new List<NORMETOObjectIdentifier>();
                idListDer.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Locid, this.locid));
                idListDer.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Empid, this.empid));
                idListDer.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Date, this.date));
                return idListDer;
            }
        }

        /// <summary>
        /// Handles the day, status and xml columns here. Every other column, empid and locid
        /// included, is passed to setBaseMemberFromSqlValue.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "day":
                    // A null or non-DateTime value sets default(DateTime) rather than null, so
                    // such a row still has a day.
                    if (colVal.value != null && colVal.value is DateTime)
                        this.day = (DateTime)colVal.value;
                    else
                        this.day = default(DateTime);
                    return;
                case "status":
                    if (colVal.value != null && colVal.value is int)
                        this.status = (int)colVal.value;
                    else
                        this.status = 0;
                    return;
                case "xml":
                    // The xml column feeds dayxml.
                    this.dayxml = (string)colVal.value;
                    return;
            }
            this.setBaseMemberFromSqlValue(col, colVal);
        }
        #endregion Database

        #region Serialization
        protected override void deserialize<T>(string xml)
        {
        }
        #endregion Serialization

        #region Funcitions

        /// <summary>
        /// Grid position of this day, held only in memory.
        /// </summary>
        public void setDataGridIndex(int _rowIndex, int _columnIndex)
        {
            rowIndex = _rowIndex;
            columnIndex = _columnIndex;
        }

        /// <summary>
        /// Shift end time, read from the e key of dayxml.
        /// </summary>
        public virtual DateTime? geteTime()
        {
            return CNIcomponent.getTimeFromXML(dayxml, "e");
        }

        /// <summary>
        /// Returns the same e key as its raw string.
        /// </summary>
        public virtual string geteTime1()
        {
            string e = CNIcomponent.getStrFromXML(dayxml, "e");
            return e;
        }

        /// <summary>
        /// Break length in minutes, from the d key. getTotalScheduledTime and getTimeList treat 0
        /// or less as no break.
        /// </summary>
        public virtual int getlmin()
        {
            return CNIcomponent.getIntFromXML(dayxml, "d");
        }

        /// <summary>
        /// Break start time, from the l key.
        /// </summary>
        public virtual DateTime? getlTime()
        {
            DateTime? t = CNIcomponent.getTimeFromXML(dayxml, "l");
            return t;
        }
        /// <summary>
        /// Shift start time, from the s key. isWorking depends on this having a value.
        /// </summary>
        public virtual DateTime? getsTime()
        {
            return CNIcomponent.getTimeFromXML(dayxml, "s");
        }

        /// <summary>
        /// The location comes from the m key of dayxml, falling back to the locid field and then to
        /// 1. Example: an m value of 0 with locid 0 returns 1, while m 4 returns 4 whatever locid
        /// holds.
        /// </summary>
        public virtual int getLocid()
        {
            int _locid = 0;
            _locid = CNIcomponent.getIntFromXML(dayxml, "m");
            if (_locid == 0)
            {
                _locid = locid;
                if (_locid == 0)
                    _locid = 1;
            }
            return _locid;
        }

        public virtual string getString()
        {
            return EmpSched.getDayString(this.dayxml);
        }
        /// <summary>
        /// Shift length is e minus s, less the part of the break that DateTimeHelpers.TimeInRange
        /// reports as covering the shift. Example: 09:00 to 17:00 is 8 hours; with a 30 minute
        /// break at 12:00 fully reported, the result is 7:30. Without both s and e, the shift adds
        /// nothing.
        /// </summary>
        public TimeSpan getTotalScheduledTime()
        {
            TimeSpan totalScheduledTime = new TimeSpan();

            DateTime? sched_s = getsTime(), sched_e = geteTime();
            if (sched_s.HasValue && sched_e.HasValue)
                totalScheduledTime += (sched_e.Value - sched_s.Value);
            DateTime? break_s = getlTime();
            int breakMins = getlmin();
            if (break_s.HasValue && breakMins > 0)
            {
                DateTime? break_e = new DateTime?(break_s.Value.AddMinutes(breakMins));
                DateTimeStartEnd schedTimes = new DateTimeStartEnd(sched_s, sched_e);
                DateTimeStartEnd breakTimes = new DateTimeStartEnd(break_s, break_e);
                TimeSpan? breakUnscheduledCover_t = null;
                if (DateTimeHelpers.TimeInRange(schedTimes, breakTimes, true, out breakUnscheduledCover_t))
                    if (breakUnscheduledCover_t.HasValue)
                        totalScheduledTime -= breakUnscheduledCover_t.Value; // minus totalScheduledTime that is covered by break
            }
            return totalScheduledTime;
        }
        /// <summary>
        /// Sums the worked segments from getTimeList, skipping any with a missing bound or no
        /// positive length. Every segment lies inside one shift on one date, so the hour component
        /// stays below 24. Example: 09:00 to 17:00 with a 30 minute break at 12:00 prints "Hr:7,
        /// Min:30".
        /// </summary>
        public string printTotalScheduleTime()
        {
            TimeSpan totalScheduledTime = new TimeSpan();
            List<DateTimeStartEnd> timeList = getTimeList();
            if (ValneVo.NotNullOrEmpty(timeList))
                foreach (DateTimeStartEnd dts in timeList)
                {
                    if (!dts.startTime.HasValue || !dts.endTime.HasValue)
                        continue;
                    if (dts.startTime.Value >= dts.endTime.Value)
                        continue;
                    totalScheduledTime += (dts.endTime.Value - dts.startTime.Value);
                }
        
            StringBuilder sb = new StringBuilder();
            sb.Append("Hr:").Append(totalScheduledTime.Hours).Append(", Min:").Append(totalScheduledTime.Minutes);
            return sb.ToString();
        }
        public static bool printScheduledTime(EmpSchedDay esd, bool useDate, out string str)
        {
            str = null;
            if (esd == null)
                return false;
            return esd.printScheduledTime(useDate, out str);
        }
        /// <summary>
        /// Builds an optional "yyyy-MM-dd - " prefix from day, then appends the segment text from
        /// DateTimeStartEnd.printListOf. A false result means printListOf failed, and the prefix is
        /// then not returned.
        /// </summary>
        public bool printScheduledTime(bool useDate, out string str)
        {
            str = null;
            List<DateTimeStartEnd> timeList = this.getTimeList();
            StringBuilder sb = new StringBuilder();
            if (useDate && day.HasValue)
                sb.Append(day.Value.ToString("yyyy-MM-dd - "));
            if (!DateTimeStartEnd.printListOf(timeList, true, false, true, out str))
                return false;
            sb.Append(str);
            str = sb.ToString();
            return true;
        }
        /// <summary>
        /// A day counts as working when dayxml is neither null nor empty and yields a shift start.
        /// An end time is not required.
        /// </summary>
        public bool isWorking()
        {
            if (dayxml == null)
                return false;
            if (dayxml.Equals(""))
                return false;
            return (this.getsTime() != null);
        }
        /// <summary>
        /// The Day is built even when getTimeList returns null for a day off or an unusable shift.
        /// </summary>
        public Day getDayTimes()
        {
            List<DateTimeStartEnd> timeList = this.getTimeList();
            Day day = new Day(this.day, timeList);
            return day;
        }
        public static List<DateTimeStartEnd> getTimeList(EmpSchedDay empSchedDay)
        {
            if (empSchedDay == null) return null;
            return empSchedDay.getTimeList();
        }
        /// <summary>
        /// Splits the shift into worked segments around the break. Every time is moved onto this
        /// day, or onto today's date when day is null, while keeping its clock time.
        /// </summary>
        public List<DateTimeStartEnd> getTimeList()
        {
            List<DateTimeStartEnd> timeList = new List<DateTimeStartEnd>();
            DateTime? sched_s = this.getsTime();
            DateTime? sched_e = this.geteTime();
            // Returns null, not an empty list, when the start or end is missing.
            if (!sched_s.HasValue || !sched_e.HasValue)
                return null;
            DateTime? break_s = this.getlTime();
            int? breakMins = new int?(this.getlmin());
            DateTime? break_e = null;
            DateTime today = this.day ?? DateTime.Now;
            if (sched_s.HasValue) sched_s = new DateTime(today.Year, today.Month, today.Day, sched_s.Value.Hour, sched_s.Value.Minute, sched_s.Value.Second);
            if (sched_e.HasValue) sched_e = new DateTime(today.Year, today.Month, today.Day, sched_e.Value.Hour, sched_e.Value.Minute, sched_e.Value.Second);
            // A shift whose end is not after its start also gives null, for example 22:00 to 06:00
            // once both sit on one date.
            if (sched_s.Value >= sched_e.Value) return null;

            if (break_s.HasValue) break_s = new DateTime(today.Year, today.Month, today.Day, break_s.Value.Hour, break_s.Value.Minute, break_s.Value.Second);
            // A break needs both a start and a positive length; otherwise the whole shift becomes
            // one segment.
            if (break_s.HasValue && breakMins.HasValue && breakMins.Value > 0) break_e = new DateTime?(break_s.Value.AddMinutes(breakMins.Value));
            if (break_s.HasValue && break_e.HasValue)
            {
                // If the break starts at or before the shift start, one segment from break end to
                // shift end is added, but only when the break ends before the shift does.
                // Otherwise the list is returned empty.
                if (break_s.Value <= sched_s.Value)
                {
                    if (break_e.Value < sched_e.Value)
                        timeList.Add(new DateTimeStartEnd(break_e, sched_e));
                }
                else if (break_s.Value > sched_s.Value)
                {
                    // A break starting at or after the shift end leaves the shift whole.
                    if (break_s.Value >= sched_e.Value)
                        timeList.Add(new DateTimeStartEnd(sched_s, sched_e));
                    else
                    {
                        // A break inside the shift yields the part before it, then the part after
                        // it if the break ends before the shift. Example: 09:00 to 17:00 with 30
                        // minutes at 12:00 gives 09:00 to 12:00 and 12:30 to 17:00.
                        timeList.Add(new DateTimeStartEnd(sched_s, break_s));
                        if (break_e.Value < sched_e.Value)
                            timeList.Add(new DateTimeStartEnd(break_e, sched_e));
                    }
                }
            }
            else
                timeList.Add(new DateTimeStartEnd(sched_s, sched_e));
            return timeList;
        }

        /// <summary>
        /// Folds another day into this one, widening the shift. On the first merge, mergedSchedDays
        /// receives a MemberwiseClone snapshot of this day taken before any change; this is skipped
        /// when the == test matches empSchedDay. Each merged day is then appended.
        /// </summary>
        internal void addDay(EmpSchedDay empSchedDay)
        {
            if (this.mergedSchedDays == null)
            {
                if (!(this == empSchedDay))
                    ValneVo.Add(ref mergedSchedDays, this.MemberwiseClone() as EmpSchedDay);
            }
            ValneVo.Add(ref mergedSchedDays, empSchedDay);
            // A non-working day at the same location clears this day's XML, so a merge can turn a
            // working day into a day off.
            if (this.locid == empSchedDay.locid)
            {
                if (!empSchedDay.isWorking())
                    this.dayxml = "";
            }
            if (!empSchedDay.isWorking())
                return;
            // If this day is off, it adopts the other day's XML and location whole.
            if(!this.isWorking())
            {
                this.dayxml = empSchedDay.dayxml;
                this.locid = empSchedDay.locid;
            }
            else
            {
                // Only partial merge here, for list day retrieval
                // Better to manage all day merge in "Splitter"
                DateTime? empItm_s = empSchedDay.getsTime(), empItm_e = empSchedDay.geteTime();
                DateTime? itm_s = this.getsTime(), itm_e = this.geteTime();
                // Keeps the earlier start and the later end of the two days; a missing time on one
                // side takes the other side's value. Example: 09:00 to 13:00 merged with 12:00 to
                // 18:00 becomes 09:00 to 18:00.
                if (!empItm_s.HasValue)
                    empItm_s = itm_s;
                else if (itm_s.HasValue && empItm_s.Value.CompareTo(itm_s.Value) > 0)
                    empItm_s = itm_s;
                if (!empItm_e.HasValue)
                    empItm_e = itm_e;
                else if (itm_e.HasValue && empItm_e.Value.CompareTo(itm_e.Value) < 0)
                    empItm_e = itm_e;

                DateTime? empItm_l = empSchedDay.getlTime(), itm_l = this.getlTime();
                int empItm_lmin = empSchedDay.getlmin(), itm_lmin = this.getlmin();
                // The incoming break is used unless it has no start or zero minutes, in which case
                // this day's break is kept.
                if (!empItm_l.HasValue || empItm_lmin == 0)
                {
                    empItm_l = itm_l;
                    empItm_lmin = itm_lmin;
                }
                // dayxml is regenerated by EmpSched.makeDayXML from the merged start, end and
                // break, while locid stays this day's.
                this.dayxml = EmpSched.makeDayXML(empItm_s, empItm_e, empItm_l, empItm_lmin, null);
            }
        }
        #endregion Functions
    }

    /**********************************************
     * 
     * EmpSchedDay List
     * 
     *********************************************/

    public class EmpSchedDayList : NORMETOObjectListContainer<EmpSchedDay>
    {
        /// <summary>
        /// Binds the container to RensaFen.DatabaseLocation.Local, with the other two base
        /// arguments null.
        /// </summary>
        public EmpSchedDayList()
            : base(RensaFen.DatabaseLocation.Local, null, null)
        {

        }
    }
}
