/*
 * Wraps employees and dated employee schedules as Record objects, and defines EmpSched, a weekly
 * schedule. EmpSched keeps seven per-weekday XML fragments, which it cuts out of one XML string
 * whose blocks are tagged by day number. EmpSched turns a weekday or a calendar date into an
 * EmpSchedDay, expands date ranges, builds and formats fragments, maps to the "empsched" table and
 * supplies comparers. EmpSchedWrapper.getEmpSchedDaysForPeriod merges several dated schedules per
 * location into one wrapper per date. Each schedule covers from its own start day up to the day
 * before the schedule handled just before it. Dates with no working schedule day stay as blank
 * wrappers. Comparer instances are created on first request and cached in static fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using normeto.opti.uts;
using MySql.Data.MySqlClient;
using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// An employee wrapped as a record.
    /// </summary>
    public class EmployeeWrapper : Record
    {
        /// <summary>
        /// The wrapped employee, which may be null; the constructor copies its empid into the
        /// record only when that id is positive.
        /// </summary>
        public Employee emp;
        public List<Record> recList;

        public List<EmpSchedDay> empSchedDayList;


		#region ComparerFields

        /// <summary>
        /// Created on the first CompareEmpid call and then reused by every caller.
        /// </summary>
        [NonSerialized]
        private static IComparer<EmployeeWrapper> EmpidComparer = null;

        #endregion

        public EmployeeWrapper(Employee emp)
        {
            this.emp = emp;
            recList = null;

            if (this.emp != null)
            {
                // A zero or negative employee id leaves the record's own empid at its base
                // default.
                if (this.emp.empid > 0)
                    this.empid = this.emp.empid;
            }
        }

        /// <summary>
		///  Gets a list for employee wrapper from a list of employees
		/// </summary>
		/// <param name="empList">A list of employee records.</param>
		/// <returns>
		/// a list of wrapped employee records.
		/// </returns>
		public static List<EmployeeWrapper> getListFromEmpList(List<Employee> empList)
        {
            // Null or empty input returns null, not an empty list.
            if (!ValneVo.NotNullOrEmpty(empList))
                return null;

            List<EmployeeWrapper> empWrapList = new List<EmployeeWrapper>();
            foreach (Employee emp in empList)
            {
                if (null == emp)
                    continue;
                // Entries without a positive id are dropped, so a list such as [null, employee
                // with empid 0] yields no wrappers and the method returns null.
                if (emp.empid <= 0)
                    continue; 

                empWrapList.Add(new EmployeeWrapper(emp));
            }
            if (ValneVo.NotNullOrEmpty(empWrapList))
                return empWrapList;
            return null;
        }

		#region Comparers

		/// <summary>
        /// Gets the comparer for sorting EmployeeWrapper by empid
        /// </summary>
        /// <returns></returns>
        public static IComparer<EmployeeWrapper> CompareEmpid()
        {
            // Lazily builds the single shared comparer instance.
            if (null == EmpidComparer)
                EmpidComparer = new ComparerClasses.CompareEmpid();
            return EmpidComparer;
        }

        public class ComparerClasses
        {

            public class CompareEmpid : IComparer<EmployeeWrapper>
            {
                /// <summary>
                /// Compare by empid
                /// </summary>
                /// <param name="empA"></param>
                /// <param name="empB"></param>
                /// <returns></returns>
                public int Compare(EmployeeWrapper empA, EmployeeWrapper empB)
                {
                    return EmployeeWrapper.ComparerClasses.CompareEmpid.CompareStatic(empA, empB);
                }
                public static int CompareStatic(EmployeeWrapper empA, EmployeeWrapper empB)
                {
                    // Delegates to the Employee empid comparer on the wrapped employees; both
                    // wrappers must be non-null because their emp members are read directly.
                    return Employee.ComparerClasses.CompareEmpid_Helper.CompareStatic(empA.emp, empB.emp);
                }
            }
        }
        #endregion

    }

    /// <summary>
    /// Employee schedule default in xml format.
    /// </summary>
    public class EmpSched : NORMETOObject
    {
        /// <summary>
        /// An alias for the base date member, so setting day also changes the date used by
        /// IdListDerived and by EmpSchedWrapper.
        /// </summary>
        public DateTime? day
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }
        /// <summary>
        /// Seven slots, one per weekday number 0 to 6; getString labels slot i as (DayOfWeek)i, so
        /// slot 0 is Sunday. An empty string marks a day with no schedule block.
        /// </summary>
        public string[] dayxmls;
        /// <summary>
        /// Either Schedule or TimeClock; it takes part in Equals.
        /// </summary>
        public Mode type;
        /// <summary>
        /// Optional; writeXML appends it as a SchedInterval element and getDay(DateTime?) passes it
        /// on to EmpSchedDay, but Equals does not compare it.
        /// </summary>
        public int? interval;

        #region ComparerFields

        /// <summary>
        /// Comparer caches, each filled on the first call to its matching Compare method.
        /// </summary>
        [NonSerialized]
        private static IComparer<EmpSched> EmpidLocidDayComparer = null;
        [NonSerialized]
        private static IComparer<EmpSched> EmpidComparer = null;
        [NonSerialized]
        private static IComparer<EmpSched> LocidComparer = null;
        [NonSerialized]
        private static IComparer<EmpSched> DayComparer = null;

        #endregion

        public EmpSched()
            : base()
        {
        }
        /// <summary>
        /// Defaults the mode to Schedule.
        /// </summary>
        public EmpSched(int _empid, DateTime? _date, int? _locid, string _xml)
            : this(_empid, _date, _locid, _xml, Mode.Schedule)
        {
        }
        /// <summary>
        /// Defaults the interval to null.
        /// </summary>
        public EmpSched(int _empid, DateTime? _date, int? _locid, string _xml, Mode type)
                        : this(_empid, _date, _locid, null, _xml, type)
        {
        }
        /// <summary>
        /// Leaves locid at its base default when _locid is null. Parses _xml into the seven day
        /// slots; a null _xml gives seven empty strings because getDayXML catches the failure.
        /// </summary>
        public EmpSched(int _empid, DateTime? _date, int? _locid, int? _interval, string _xml, Mode type)
            : base()
        {
            empid = _empid;
            day = _date;
            if (_locid.HasValue)
                locid = _locid.Value;
            interval = _interval;
            dayxmls = readXML(_xml);
            this.type = type;
        }

        #region Gets HashCode and Equals
        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (null == obj) return false;

            if (!(obj is EmpSched))
                return false;

            return Equals((EmpSched)obj);
        }
        public bool Equals(EmpSched other)
        {
            if (null == other) return false;

            return EmpSched.Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal and one null is unequal. Otherwise the days are compared by calendar
        /// date only, then empid, locid, the day fragments and the mode.
        /// </summary>
        public static bool Equals(EmpSched a, EmpSched b)
        {
            // works for null-null & not-null-null
            if (null == a && null == b)
                return true;

            // neither are null, so if one is null then not both
            if (null == a && null != b
                || null != a && null == b)
                return false;

            // neither are null
            // different days, so not in the same group
            if (a.day.HasValue && !b.day.HasValue
                || !a.day.HasValue && b.day.HasValue)
                return false;

            // different days, so not in the same group
            if (a.day.HasValue && b.day.HasValue)
            {
                // Drops the time of day, so 08:00 and 17:30 on the same date count as the same
                // day.
                DateTime dateA = new DateTime(a.day.Value.Year, a.day.Value.Month, a.day.Value.Day, 0, 0, 0);
                DateTime dateB = new DateTime(b.day.Value.Year, b.day.Value.Month, b.day.Value.Day, 0, 0, 0);
                if (!DateTime.Equals(dateA, dateB))
                    return false;
            }
            // both days are null, so continue on

            // different employees or locs, so not in the same group
            if (!a.empid.Equals(b.empid))
                return false;
            if (!a.locid.Equals(b.locid))
                return false;

            if (!NORMETOArray.ArrayEquals(a.dayxmls, b.dayxmls, false))
                return false;

            // not in the same group
            if (!a.type.Equals(b.type))
                return false;

            // group if at the same day
            return true;
        }

        #endregion

        /// <summary>
        /// Treats a non-EmpSched source as a no-op and always copies the id, without a partial
        /// clone.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (null == source || !(source is EmpSched))
                return;

            Copy((EmpSched)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (null == source || !(source is EmpSched))
                return;

            Copy((EmpSched)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies the dayxmls array reference rather than its contents, so a later Add on either
        /// object changes both.
        /// </summary>
        public virtual void Copy(EmpSched source, bool copyId, bool partialClone)
        {
            if (null == source)
                return;

            this.day = source.day;
            this.empid = source.empid;
            this.locid = source.locid;

            this.dayxmls = source.dayxmls;
            this.type = source.type;

            this.BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// Picks the fragment for the weekday of d. Mode is always Schedule here, whatever
        /// this.type holds. The index from CDate.getDayOfWeek must fall in 0 to 6 or the array
        /// lookup throws.
        /// </summary>
        public virtual EmpSchedDay getDay(DateTime? d)
        {
            int day = CDate.getDayOfWeek(d);
            return new EmpSchedDay(this.empid, d, dayxmls[day], this.locid, interval, Mode.Schedule);
        }
        /// <summary>
        /// Builds a day with a null fragment for the given employee and location.
        /// </summary>
        public static EmpSchedDay getBlankDay(DateTime? d, int empid, int? locid)
        {
            int day = CDate.getDayOfWeek(d);
            return new EmpSchedDay(empid, d, null, locid);
        }
        /// <summary>
        /// Returns null for a null schedule. Unlike the instance overload, it passes no interval or
        /// mode, leaving those to the EmpSchedDay constructor.
        /// </summary>
        public static EmpSchedDay getDay(EmpSched empShed, DateTime? d)
        {
            if (null == empShed)
                return null;
            int day = CDate.getDayOfWeek(d);
            return new EmpSchedDay(empShed.empid, d, empShed.dayxmls[day], empShed.locid);
        }

        /// <summary>
        /// Merges em into this schedule. Only weekdays where this schedule's day is not working and
        /// em's is get em's fragment, with its m element set to em's locid. Example: this works
        /// Monday and em works Monday and Tuesday, so only Tuesday is taken from em.
        /// </summary>
        public virtual void Add(EmpSched em)
        {
            for (int i = 0; i < 7; i++)
                if (!this.getDay(i).isWorking() && em.getDay(i).isWorking())
                    dayxmls[i] = CNIcomponent.updateXML(em.dayxmls[i], "m", em.locid + "");
        }
        /// <summary>
        /// Unconditionally replaces the slot for em.day's weekday, tagging the fragment with em's
        /// locid in m.
        /// </summary>
        public virtual void Add(EmpSchedDay em)
        {
            for (int i = 0; i < 7; i++)
            {
                if (i == CDate.getDayOfWeek(em.day))
                    dayxmls[i] = CNIcomponent.updateXML(em.dayxml, "m", em.locid + "");
            }
        }
        /// <summary>
        /// An index past the end of the array is ignored; a negative index throws.
        /// </summary>
        public virtual void Add(EmpSchedDay em, int index)
        {
            if (dayxmls.Length > index)
                dayxmls[index] = CNIcomponent.updateXML(em.dayxml, "m", em.locid + "");
        }
        /// <summary>
        /// The returned day carries this schedule's stored day as its date, not a date that falls
        /// on weekday d.
        /// </summary>
        public virtual EmpSchedDay getDay(int d)
        {
            return new EmpSchedDay(this.empid, this.day, dayxmls[d], this.locid);
        }
        /// <summary>
        /// Formats start, end and lunch times from the s, e and l elements, plus the lunch length
        /// from d. An empty fragment gives "", which getString uses to skip that day.
        /// </summary>
        public static string getDayString(string val)
        {
            if (string.IsNullOrEmpty(val))
                return "";
            return getStringFromTime(CNIcomponent.getTimeFromXML(val, "s")) + " - "
                + getStringFromTime(CNIcomponent.getTimeFromXML(val, "e")) + "      lunch:"
                + getStringFromTime(CNIcomponent.getTimeFromXML(val, "l")) + "    (lunch time:"
                + CNIcomponent.getIntFromXML(val, "d") + ')';
        }
        /// <summary>
        /// Finds the first "&lt;n&gt;" and the first "&lt;/n&gt;" for the day number n and cuts out
        /// the text between the tags. The start offset skips the opening tag, which is two brackets
        /// plus the digits of n. Example: for day 1 in "&lt;1&gt;…&lt;/1&gt;", the start is 0 + 2 +
        /// 1 = 3. A missing tag or any exception, including a null xml, yields "".
        /// </summary>
        public static string getDayXML(string xml, int day)
        {
            string daystring;
            int firstat;
            int lastat;
            string ret;

            try
            {
                daystring = day + "";

                firstat = xml.IndexOf("<" + day + ">");
                lastat = xml.IndexOf("<" + '/' + day + ">");
                if (firstat == -1 || lastat == -1)
                {
                    ret = "";
                }
                else
                {
                    ret = xml.DoSubString(firstat + 2 + daystring.Length, lastat);
                }
            }
            catch (Exception)
            {
                ret = "";
            }

            return ret;
        }

        public virtual DateTime? geteTime(int num)
        {
            return CNIcomponent.getTimeFromXML(dayxmls[num], "e");
        }
        /// <summary>
        /// Reads the lunch length in minutes from the d element; makeDayXML writes s as start, e as
        /// end, l as lunch start and d as lunch minutes.
        /// </summary>
        public virtual int getlmin(int num)
        {
            return CNIcomponent.getIntFromXML(dayxmls[num], "d");
        }
        public virtual DateTime? getlTime(int num)
        {
            return CNIcomponent.getTimeFromXML(dayxmls[num], "l");
        }
        public virtual DateTime? getsTime(int num)
        {
            return CNIcomponent.getTimeFromXML(dayxmls[num], "s");
        }
        /// <summary>
        /// Joins each non-empty day as "Name: text," so the result ends with a comma; it returns ""
        /// when no day has a schedule.
        /// </summary>
        public virtual string getString()
        {
            StringBuilder ret;
            string dayString;

            ret = new StringBuilder();
            for (int i = 0; i < dayxmls.Length; i++)
            {
                dayString = getDayString(dayxmls[i]);
                if (!string.Equals(dayString, ""))
                {
                    ret.Append(((DayOfWeek)i).ToString() + ": " + dayString + ',');
                }
            }
            return ret.ToString();
        }
        /// <summary>
        /// A null time formats as the default DateTime, so it shows as 12:00 AM on the 12-hour
        /// clock.
        /// </summary>
        public static string getStringFromTime(DateTime? time)
        {
            return (time ?? new DateTime()).ToString("hh:mm tt");
        }
        /// <summary>
        /// True when the array is null or every slot is null or empty.
        /// </summary>
        public virtual bool isEmpty()
        {
            if (dayxmls != null)
            {
                for (int i = 0; i < dayxmls.Length; i++)
                {
                    if (dayxmls[i] != null && !string.Equals(dayxmls[i], ""))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// An out-of-range day returns false instead of throwing. Only presence of a fragment is
        /// checked, not its contents.
        /// </summary>
        public virtual bool isWorkingDay(int day)
        {
            if (day > 6 || day < 0)
                return false;
            if (dayxmls[day] == null || string.Equals(dayxmls[day], ""))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes times as 24-hour HH:mm:ss and drops their date parts; stime, etime and ltime must
        /// have values or .Value throws. Example: 8:00, 17:00, 12:00 and 30 minutes with no
        /// interval give
        /// "&lt;s&gt;08:00:00&lt;/s&gt;&lt;e&gt;17:00:00&lt;/e&gt;&lt;l&gt;12:00:00&lt;/l&gt;&lt;d&gt;30&lt;/d&gt;".
        /// </summary>
        public static string makeDayXML(DateTime? stime, DateTime? etime, DateTime? ltime, int lmin, int? interval)
        {
            string x = "<s>"
                     + stime.Value.ToString("HH:mm:ss")
                     + "</s>"
                     + "<e>"
                     + etime.Value.ToString("HH:mm:ss")
                     + "</e>"
                     + "<l>"
                     + ltime.Value.ToString("HH:mm:ss")
                     + "</l>"
                     + "<d>"
                     + lmin.ToString()
                     + "</d>";
            if (interval.HasValue)
                x += "<SchedInterval>" + interval.Value.ToString() + "</SchedInterval>";
            return x;
        }
        /// <summary>
        /// Adds clockInTime and clockOutTime elements after d; both must have values as well.
        /// </summary>
        public static string makeDayXML(DateTime? stime, DateTime? etime, DateTime? ltime, int lmin, DateTime? clockInTime, DateTime? clockOutTime, int? interval)
        {
            string x = "<s>"
                     + stime.Value.ToString("HH:mm:ss")
                     + "</s>"
                     + "<e>"
                     + etime.Value.ToString("HH:mm:ss")
                     + "</e>"
                     + "<l>"
                     + ltime.Value.ToString("HH:mm:ss")
                     + "</l>"
                     + "<d>"
                     + lmin.ToString()
                     + "</d>"
                     + "<clockInTime>"
                     + clockInTime.Value.ToString("HH:mm:ss")
                     + "</clockInTime>"
                     + "<clockOutTime>"
                     + clockOutTime.Value.ToString("HH:mm:ss")
                     + "</clockOutTime>";
            if (interval.HasValue)
                x += "<SchedInterval>" + interval.Value.ToString() + "</SchedInterval>";
            return x;
        }

        /// <summary>
        /// Always returns seven entries, one getDayXML result per day number.
        /// </summary>
        private static string[] readXML(string xml)
        {
            string[] dayxmls = new string[7];
            for (int day = 0; day < dayxmls.Length; day++)
            {
                dayxmls[day] = getDayXML(xml, day);
            }
            return dayxmls;
        }
        /// <summary>
        /// Writes all seven slots in index order, each wrapped by makexml under its index, then
        /// SchedInterval when interval is set. readXML only reads the day blocks back, so interval
        /// is not restored from it.
        /// </summary>
        public virtual string writeXML()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 7; i++)
            {
                sb.Append(CNIcomponent.makexml(dayxmls[i], i + ""));
            }
            if (this.interval.HasValue)
                sb.Append(CNIcomponent.makexml(this.interval.Value, "SchedInterval"));
            return sb.ToString();
        }

        /// <summary>
        /// Gets a list of EmpSchedDay for period from startDateCreate through endDateCreate 
        /// </summary>
        /// <param name="startDateCreate"></param>
        /// <param name="endDateCreate"></param>
        /// <returns></returns>
        public List<EmpSchedDay> getEmpSchedDaysForPeriod(DateTime startDateCreate, DateTime endDateCreate)
        {
            List<EmpSchedDay> ESDList = new List<EmpSchedDay>();
            // The end date is inclusive: the loop runs while day is before end plus one day. A
            // start on Monday and an end on Wednesday gives Monday, Tuesday and Wednesday, and a
            // start after the end gives an empty list. Only days that report isWorking are kept.
            for (DateTime day = startDateCreate; day < endDateCreate.AddDays(1); day = day.AddDays(1))
            {
                EmpSchedDay ESD = this.getDay(day);
                ESD.locid = this.locid;

                if(ESD.isWorking())
                    ESDList.Add(ESD);
            }
            return ESDList;
        }

        /// <summary>
        /// Unlike the instance version, this yields one wrapper for every date in the inclusive
        /// range, working or not.
        /// </summary>
        public static List<EmpSchedDayWrapper> getBlankEmpSchedDaysForPeriod(DateTime startDateCreate, DateTime endDateCreate, int empid, int? locid)
        {
            List<EmpSchedDay> ESDList = new List<EmpSchedDay>();
            for (DateTime day = startDateCreate; day < endDateCreate.AddDays(1); day = day.AddDays(1))
            {
                EmpSchedDay ESD = getBlankDay(day, empid, locid);
                ESDList.Add(ESD);
            }

            //Create the EmpSchedDayWrapper from the EmpSchedDay
            List<EmpSchedDayWrapper> ESDWrappedList = new List<EmpSchedDayWrapper>();
            foreach (EmpSchedDay schedDay in ESDList)
                ESDWrappedList.Add(new EmpSchedDayWrapper(schedDay));
            return ESDWrappedList;
        }

        /// <summary>
        /// For each weekday with both a start and an end, builds the worked intervals, splitting
        /// around lunch when one is set. Example: s 08:00, l 12:00, d 30 and e 17:00 give
        /// 08:00–12:00 and 12:30–17:00. Weekdays lacking start or end are skipped, so the list can
        /// hold fewer than seven Day entries, each tagged with its index.
        /// </summary>
        public List<Day> getDayTimes()
        {
            List<Day> dayList = new List<Day>();

            for (int i = 0; i < 7; i++)
            {
                List<DateTimeStartEnd> dayTimes = new List<DateTimeStartEnd>();

                // Get the Shift start, end, lunch and lunch duration times.
                DateTime? sTime = this.getsTime(i);
                DateTime? lTime = this.getlTime(i);
                // Always has a value because getlmin returns a plain int, so whether lunch is
                // split depends only on lTime.
                int? lmin = this.getlmin(i);
                DateTime? eTime = this.geteTime(i);

                if (!sTime.HasValue || !eTime.HasValue)
                    continue;

                if (lTime.HasValue && lmin.HasValue)
                {
                    dayTimes.Add(new DateTimeStartEnd(sTime, lTime));
                    dayTimes.Add(new DateTimeStartEnd(lTime.Value.AddMinutes(lmin.Value), eTime));
                }
                else
                {
                    dayTimes.Add(new DateTimeStartEnd(sTime, eTime));
                }

                dayList.Add(new Day(i, dayTimes));
            }

            return dayList;
        }


        public override string TableName
        {
            get { return "empsched"; }
        }
        /// <summary>
        /// Double-checked lazy initialisation: the flag is set only after the list is fully built
        /// and sorted by column name inside the lock.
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
            get
            {
                return SqlColumnListStatic;
            }
        }
        /// <summary>
        /// Identifies the row by location, employee and date, where date is the same member as day.
        /// </summary>
        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Locid, locid));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Empid, empid));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Date, date));
                return idList;
            }
        }
        [System.NonSerialized]
        static bool sqlColumnList_isInit = false;
        [System.NonSerialized]
        static readonly object sqlColumnList_lockObj = new object();
        [NonSerialized]
        [XmlIgnore]
        static List<SqlColumn> sqlColumnList;

        /// <summary>
        /// A day column value that is not a DateTime, such as a database null, becomes the default
        /// DateTime rather than null. Every other column goes to the base setter.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "day":
                    day = (colVal.value is DateTime) ? (DateTime)colVal.value : 
                            new DateTime();
                    return;
                default:
                    break;
            }
            this.setBaseMemberFromSqlValue(col, colVal);
        }
        /// <summary>
        /// The column list must be sorted by name for the lookup. When the row contained an xml
        /// column, the day slots are rebuilt from the base xml member.
        /// </summary>
        public override void getFromRowValPost(List<SqlColumnValue> colValNameSortedList)
        {
            if (!ValneVo.NotNullOrEmpty(colValNameSortedList))
                return;
            // begin post-getFromRowVal
            SqlColumnValue colVal_xml =
                ValneVo.SearchList_GetFirstMatching(
                new SqlColumnValue("xml"),
                colValNameSortedList, SqlColumn.CompareName());
            if (colVal_xml != null)
            {
                setMembersFromXml();
            }
        }
        /// <summary>
        /// sets itself using the serialized xml member variable.
        /// </summary>
        public void setMembersFromXml()
        {
            dayxmls = readXML(xml);
        }

        /// <summary>
        /// Empty, so base-level XML deserialisation sets nothing here; the day slots come only from
        /// setMembersFromXml.
        /// </summary>
        protected override void deserialize<T>(string xml)
        {
            // No serialized members to set.
        }

        #region Comparers

        /// <summary>
        /// Gets the comparer for sorting by empid, locid, and date.
        /// </summary>
        /// <returns></returns>
        public static IComparer<EmpSched> CompareEmpidLocidDay()
        {
            // Cached comparer instance, built on first use.
            if (null == EmpidLocidDayComparer)
                EmpidLocidDayComparer = new ComparerClasses.CompareEmpidLocidDay();
            return EmpidLocidDayComparer;
        }
        /// <summary>
        /// Gets the comparer for sorting by empid
        /// </summary>
        /// <returns></returns>
        public static IComparer<EmpSched> CompareEmpid()
        {
            if (null == EmpidComparer)
                EmpidComparer = new ComparerClasses.CompareEmpid();
            return EmpidComparer;
        }
        /// <summary>
        /// Gets the comparer for sorting by locid
        /// </summary>
        /// <returns></returns>
        public static IComparer<EmpSched> CompareLocid()
        {
            if (null == LocidComparer)
                LocidComparer = new ComparerClasses.CompareLocid();
            return LocidComparer;
        }
        /// <summary>
        /// an IComparer that sorts by date.
        /// Nulls are least, then earlier dates..
        /// 
        /// Copied from SchedRecords
        /// </summary>
        /// <returns></returns>
        public static IComparer<EmpSched> CompareDay()
        {
            if (null == DayComparer)
                DayComparer = new ComparerClasses.CompareDay();
            return DayComparer;
        }

        public class ComparerClasses
        {
            public class CompareEmpidLocidDay : IComparer<EmpSched>
            {
                /// <summary>
                /// Compares empid first, then locid, then day.
                /// </summary>
                /// <param name="esA"></param>
                /// <param name="esB"></param>
                /// <returns></returns>
                public int Compare(EmpSched esA, EmpSched esB)
                {
                    // Orders by empid, then locid, then calendar day, each step deciding only when
                    // the previous one ties.
                    int compEmpidVal = CompareEmpid.CompareStatic(esA, esB);
                    if (0 != compEmpidVal)
                        return compEmpidVal;

                    int compLocidVal = CompareLocid.CompareStatic(esA, esB);
                    if (0 != compLocidVal)
                        return compLocidVal;

                    return CompareDay.CompareStatic(esA, esB);
                }
                public static int CompareStatic(EmpSched esA, EmpSched esB)
                {
                    return esA.empid.CompareTo(esB.empid);
                }
            }
            public class CompareEmpid : IComparer<EmpSched>
            {
                /// <summary>
                /// an IComparer that sorts by empid.
                /// </summary>
                /// <returns></returns>
                public int Compare(EmpSched esA, EmpSched esB)
                {
                    return CompareStatic(esA, esB);
                }
                public static int CompareStatic(EmpSched esA, EmpSched esB)
                {
                    return esA.empid.CompareTo(esB.empid);
                }
            }
            public class CompareLocid : IComparer<EmpSched>
            {
                /// <summary>
                /// an IComparer that sorts by locid.
                /// </summary>
                /// <returns></returns>
                public int Compare(EmpSched esA, EmpSched esB)
                {
                    return CompareStatic(esA, esB);
                }
                public static int CompareStatic(EmpSched esA, EmpSched esB)
                {
                    return esA.locid.CompareTo(esB.locid);
                }
            }

            public class CompareDay : IComparer<EmpSched>
            {
                public int Compare(EmpSched esA, EmpSched esB)
                {
                    return CompareStatic(esA, esB);
                }
                /// <summary>
                /// Null days sort first. Dates are compared by year, then month, then day, so two
                /// times on the same date return 0.
                /// </summary>
                public static int CompareStatic(EmpSched esA, EmpSched esB)
                {
                    if (!esA.day.HasValue)
                    {
                        if (!esB.day.HasValue)
                            return 0;
                        else // b is > ah
                            return -1;
                    }
                    // else: ah is > nulls
                    if (!esB.day.HasValue)
                        return 1;

                    // else: neither are null.
                    // now do comparison between dates
                    if (!esA.day.Value.Year.Equals(esB.day.Value.Year))
                    {
                        if (esA.day.Value.Year > esB.day.Value.Year)
                            return 1;
                        else
                            return -1;
                    }
                    // else: same year
                    if (!esA.day.Value.Month.Equals(esB.day.Value.Month))
                    {
                        if (esA.day.Value.Month > esB.day.Value.Month)
                            return 1;
                        else
                            return -1;
                    }
                    // else: same month, same year
                    if (!esA.day.Value.Day.Equals(esB.day.Value.Day))
                    {
                        if (esA.day.Value.Day > esB.day.Value.Day)
                            return 1;
                        else
                            return -1;
                    }
                    else
                        return 0; // same year, month, day, thus same date
                }
            }

        }

        #endregion

        #region Modes

        /// <summary>
        /// Defines the type of employee schedule information.
        /// </summary>
        public enum Mode : int
        {
            /// <summary>
            /// Stored as int values 1 and 2.
            /// </summary>
            Schedule = 1,
            TimeClock = 2,
        }

        #endregion
    }

    /// <summary>
    /// Wraps an EmpSched as a Record, so the shared Record locid and date comparers can sort and
    /// search it.
    /// </summary>
    public class EmpSchedWrapper : Record
    {
        public EmpSched empSched;


		#region ComparerFields

        [NonSerialized]
        private static IComparer<EmpSchedWrapper> DateComparer = null;

        #endregion

        public EmpSchedWrapper(EmpSched empSched)
        {
            this.empSched = empSched;
            if (this.empSched != null)
            {
                // A non-positive location leaves the record's locid at its base default; the
                // schedule's day always becomes the record's date.
                if (this.empSched.locid > 0)
                    this.locid = this.empSched.locid;
                date = this.empSched.day;
            }
        }
        /// <summary>
        /// Returns null when there are no wrappers, or when no location ids can be gathered. Each
        /// location with at least one working schedule day adds one wrapper per date in the
        /// inclusive range. A location with no matching wrappers or no working days adds nothing.
        /// </summary>
        public static List<EmpSchedDayWrapper> getEmpSchedDaysForPeriod(normeto.libs.NORMETOAdmin admin ,
            List<EmpSchedWrapper> empSchedWraps, DateTime startDateCreate, DateTime endDateCreate, 
            int empid, int? locid)
        {
            if (!ValneVo.NotNullOrEmpty(empSchedWraps))
                return null;
            // Viewed as a Record list so the ValneVo sort and search helpers with Record comparers
            // can be used.
            List<Record> records = ValneVo.CastListToBase<EmpSchedWrapper, Record>(empSchedWraps);

            // LocId: Sort
            ValneVo.Sort(ref records, Record.CompareLocid());

            List<int> locidList = new List<int>();

            // A null locid means every location returned by admin.getLocs; otherwise only the
            // given one is used.
            if (!locid.HasValue)
            {
                NORMETOLocation[] allLocs = admin.getLocs(false, false);

                if (!NORMETOArray.NotNullOrEmpty(allLocs))
                    return null;

                foreach (NORMETOLocation loc in allLocs)
                    locidList.Add(loc.locid);
            }
            else
                locidList.Add(locid.Value);

            if (!ValneVo.NotNullOrEmpty(locidList))
                return null;

            List<Record> finalRecordList = new List<Record>();

            foreach (int currentLocid in locidList)
            {
                List<EmpSchedDay> empSchedDays = new List<EmpSchedDay>();

                // Filter: EmpSchedWrappers that match this locid
                List<Record> currentLocidList = ValneVo.SearchList_GetAllMatching(
                            new Record(null, null, currentLocid), records, Record.CompareLocid());

                if (!ValneVo.NotNullOrEmpty(currentLocidList))
                    continue;

                // DateDay: Sort
                ValneVo.Sort(ref currentLocidList, Record.CompareDateDay(), true);

                // Fresh copies per location, so every location starts from the full requested
                // range.
                DateTime startDateCreateCoord = startDateCreate;
                DateTime endDateCreateCoord = endDateCreate;

                foreach (Record record in currentLocidList)
                {
                    if (!(record is EmpSchedWrapper))
                        continue;

                    EmpSchedWrapper empSchedWrap = ((EmpSchedWrapper)record);

                    if (null == empSchedWrap.empSched)
                        continue;
                    if (!empSchedWrap.empSched.day.HasValue)
                        continue;

                    // A schedule that starts on or before the range start covers from the range
                    // start; a later one covers from its own day.
                    if (startDateCreateCoord >= empSchedWrap.empSched.day)
                        empSchedDays.AddRange(empSchedWrap.empSched.getEmpSchedDaysForPeriod(startDateCreateCoord, endDateCreateCoord));

                    else
                        empSchedDays.AddRange(empSchedWrap.empSched.getEmpSchedDaysForPeriod(empSchedWrap.empSched.day.Value, endDateCreateCoord));
                            
                    // Narrows the end for the next record to the day before this schedule starts.
                    // In latest-first order, schedules starting on the 3rd and 7th of a 1st–10th
                    // range cover 7–10 and 3–6. An empty span just adds nothing.
                    endDateCreateCoord = empSchedWrap.empSched.day.Value.AddDays(-1);

                }

                //Add the blank days not covered by EmpSchedDays
                List<EmpSchedDayWrapper> blankESDList = EmpSched.getBlankEmpSchedDaysForPeriod(startDateCreate, endDateCreate, empid, locid);

                List<Record> currentDayList = ValneVo.CastListToBase<EmpSchedDayWrapper, Record>(blankESDList);

                // Sorted by the same date comparer that the BinarySearch below uses, which
                // BinarySearch needs to find the right entry.
                ValneVo.Sort(ref currentDayList, Record.CompareDateDay());

                // Skips the location before its blank days are added to the result.
                if (!ValneVo.NotNullOrEmpty(empSchedDays))
                    continue;

                for (int i = 0; i < empSchedDays.Count; i++)
                {
                    Record esdSearchWrap = new Record(empSchedDays[i].day);

                    // A non-negative index is the blank wrapper for the same calendar date; a
                    // negative result leaves that schedule day unused.
                    int blankESDListIndex = currentDayList.BinarySearch(esdSearchWrap, Record.CompareDateDay());

                    if (blankESDListIndex > -1)
                    {
                        EmpSchedDayWrapper currentESDWrap = ((EmpSchedDayWrapper)currentDayList.ElementAt(blankESDListIndex));

                        // Swaps the blank day for the schedule day, then syncs the wrapper's date
                        // and, when positive, its locid.
                        currentESDWrap.empSchedDay = empSchedDays[i];

                        if (null != currentESDWrap.empSchedDay)
                        {
                            currentESDWrap.date = currentESDWrap.empSchedDay.day;
                            if (currentESDWrap.empSchedDay.locid > 0)
                                currentESDWrap.locid = currentESDWrap.empSchedDay.locid;
                        }
                    }
                    
                }

                // Adds this location's full date list, with schedule days merged in, to the
                // combined result.
                ValneVo.AddRange(ref finalRecordList, currentDayList);

            }

            List<EmpSchedDayWrapper> empSchedDayWraps =
                ValneVo.CastListToDerived<Record, EmpSchedDayWrapper>(finalRecordList);

            return empSchedDayWraps;
        }

        #region Comparers

        /// <summary>
        /// Gets the comparer for sorting EmpSchedWrapper by date
        /// </summary>
        /// <returns></returns>
        public static IComparer<EmpSchedWrapper> CompareDate()
        {
            // Created once on first request and reused.
            if (null == DateComparer)
                DateComparer = new ComparerClasses.EmpSchedWrapper_CompareDate();
            return DateComparer;
        }

        public new class ComparerClasses : InventoryClass.ComparerClasses
        {
            /// <summary>
            /// an IComparer that sorts by date.
            /// Nulls are least, then earlier dates..
            /// 
            /// Copied from EmpScheduleWrapper
            /// </summary>
            public class EmpSchedWrapper_CompareDate : IComparer<EmpSchedWrapper>
            {
                /// <summary>
                /// Null dates sort first, then by the full DateTime including time of day, unlike
                /// EmpSched.CompareDay, which ignores the time.
                /// </summary>
                public int Compare(EmpSchedWrapper empSchedWrapA, EmpSchedWrapper empSchedWrapB)
                {
                    if (!empSchedWrapA.date.HasValue)
                    {
                        if (!empSchedWrapB.date.HasValue)
                            return 0;
                        else // b is > ah
                            return -1;
                    }
                    // else: ah is > nulls
                    if (!empSchedWrapB.date.HasValue)
                        return 1;

                    // else: neither are null.
                    // now do comparison between dates
                    if (empSchedWrapA.date.Value > empSchedWrapB.date.Value)
                        return 1;
                    else if (empSchedWrapA.date.Value < empSchedWrapB.date.Value)
                        return -1;
                    else
                        return 0; // same date
                }
            }
        }
        #endregion
    }
}
