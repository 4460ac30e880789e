/*
 * Base record that carries an optional date, an untyped payload, and nullable account, employee
 * and location ids. It also holds a verification state that collects numbered warnings. Subclasses
 * override verify, and addError builds the message text and copies each line into the parent
 * record when one is set. Nested comparers order records by runtime type, payload type, date at
 * several levels of detail, or id; each is handed out by a factory that caches one instance in a
 * static field. Static helpers filter record lists by payload type or by date and return null
 * instead of an empty list when nothing matches.
 */
using static normeto.libs.IxdeLor;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs
{
    [Serializable()]
    public class Record : I_ObjectReflection
    {
        /// <summary>
        /// Static, so one name is shared by every record; addError writes it into the header of
        /// each new warning list.
        /// </summary>
        [XmlIgnore()] public static string errorObjectName = "";
        /// <summary>
        /// Gets a copy of every warning line added to this record; getIgnoreFieldNameList names
        /// this field.
        /// </summary>
        [XmlIgnore()] public Record parent = null;
        [XmlIgnore()] public bool existing = false;

        [XmlIgnore()] public int fid;

        public class ComparerClasses
        {
            public class CompareType : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    // Compares runtime type names, so sorting groups records by their subclass.
                    return recA.GetType().ToString().CompareTo(recB.GetType().ToString());
                }
            }
            public class CompareObjType : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    // Records without a payload sort first, and the rest are ordered by the name
                    // of the payload's runtime type.
                    if (recA.obj == null)
                    {
                        if (recB.obj == null) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if (recB.obj == null) { return 1; }
                        else
                        {
                            return recA.obj.GetType().ToString().CompareTo(recB.obj.GetType().ToString());
                        }
                    }
                }
            }
            public class CompareDateTime : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    // Both date comparers pass the nullable dates to DateTimeHelpers, which
                    // decides the ordering.
                    return DateTimeHelpers.CompareDateTimeNullable().Compare(recA.date, recB.date);
                }
            }
            public class CompareDate : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    return DateTimeHelpers.CompareDateNullable().Compare(recA.date, recB.date);
                }
            }
            public class CompareDateYear : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    // Records without a date sort first, and two undated records tie; the date
                    // comparers below follow the same rule.
                    if (!recA.date.HasValue)
                    {
                        if (!recB.date.HasValue) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if (!recB.date.HasValue) { return 1; }
                        else
                        {
                            // Only the year is compared, so any two dates in the same year compare
                            // as 0.
                            return recA.date.Value.Year.CompareTo(recB.date.Value.Year);
                        }
                    }
                }
            }
            public class CompareDateMonth : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    if (!recA.date.HasValue)
                    {
                        if (!recB.date.HasValue) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if (!recB.date.HasValue) { return 1; }
                        else
                        {
                            int yearComp;
                            // Year first, then month; the day and the time are ignored, so the 1st
                            // and the 31st of the same month compare as 0.
                            yearComp = recA.date.Value.Year.CompareTo(recB.date.Value.Year);
                            if (yearComp != 0)
                            {
                                return yearComp;
                            }
                            else
                            {
                                return recA.date.Value.Month.CompareTo(recB.date.Value.Month);
                            }
                        }
                    }
                }
            }
            public class CompareDateWeek : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    if (!recA.date.HasValue)
                    {
                        if (!recB.date.HasValue) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if (!recB.date.HasValue) { return 1; }
                        else
                        {
                            DateTime? dateStart = null;
                            DateTime? dateEnd = null;
                            DateTime? day = null;
                            // The week range is computed from recA's date only. A recB inside that
                            // range, with both ends included, counts as equal; otherwise the full
                            // date and time decide the order.
                            DateTimeHelpers.GetWeek(recA.date, ref dateStart, ref dateEnd, ref day);
                            if ((recB.date.Value >= dateStart.Value)
                                && (recB.date.Value <= dateEnd.Value))
                            { return 0; }
                            else
                            {
                                return DateTime.Compare(recA.date.Value, recB.date.Value);
                            }
                        }
                    }
                }
            }
            public class CompareDateDay : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    if (!recA.date.HasValue)
                    {
                        if (!recB.date.HasValue) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if (!recB.date.HasValue) { return 1; }
                        else
                        {
                            int yearComp;
                            // Year, month, then day are compared, so two records on the same
                            // calendar day tie whatever their times.
                            yearComp = recA.date.Value.Year.CompareTo(recB.date.Value.Year);
                            if (yearComp != 0)
                            {
                                return yearComp;
                            }
                            else
                            {
                                int monthComp;
                                monthComp = recA.date.Value.Month.CompareTo(recB.date.Value.Month);
                                if (monthComp != 0)
                                {
                                    return monthComp;
                                }
                                else
                                {
                                    return recA.date.Value.Day.CompareTo(recB.date.Value.Day);
                                }
                            }
                        }
                    }
                }
            }
            public class RecordDateTimeNullable_CompareDayBefore_Helper : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    // Except for an undated recA before a dated recB, this comparer never returns
                    // -1.
                    if (!recA.date.HasValue)
                    {
                        if (!recB.date.HasValue) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if (!recB.date.HasValue) { return 1; }
                        else
                        {
                            int yearComp, monthComp, dayComp;
                            yearComp = recA.date.Value.Year.CompareTo(recB.date.Value.Year);
                            // A recA on an earlier calendar day than recB gives 0, and the same
                            // day or a later one gives 1. Example: recA on the 4th and recB on the
                            // 5th of the same month gives 0, and the reverse gives 1.
                            if (yearComp < 0) { return 0; } //put this before the list
                            else if (yearComp > 0) { return 1; } //put after the list

                            else //(yearComp == 0)
                            {
                                monthComp = recA.date.Value.Month.CompareTo(recB.date.Value.Month);
                                if (monthComp < 0) { return 0; } //put this before the list
                                else if (monthComp > 0) { return 1; } //put after the list

                                else //(monthComp == 0)
                                {
                                    dayComp = recA.date.Value.Day.CompareTo(recB.date.Value.Day);
                                    if (dayComp < 0) { return 0; } //put this before the list
                                    else if (dayComp == 0) { return 1; } //they are the same day
                                    else { return 1; } //put after the list
                                }
                            }
                        }
                    }
                }
            }
            public class CompareAcctid : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    return CompareStatic(recA, recB);
                }
                public static int CompareStatic(Record recA, Record recB)
                {
                    // A null id sorts first. Two ids are compared with > and < instead of
                    // subtraction, so the result is always -1, 0 or 1, even for extreme values
                    // such as int.MinValue and int.MaxValue.
                    if (!recA.acctid.HasValue)
                    {
                        if (!recB.acctid.HasValue) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if (!recB.acctid.HasValue) { return 1; }
                        else
                        {
                            if (recA.acctid.Value > recB.acctid.Value) { return 1; }
                            else if (recA.acctid.Value < recB.acctid.Value) { return -1; }
                            else { return 0; }
                        }
                    }
                }
            }
            public class CompareEmpid : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    return CompareStatic(recA, recB);
                }
                public static int CompareStatic(Record recA, Record recB)
                {
                    if (!recA.empid.HasValue)
                    {
                        if (!recB.empid.HasValue) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if (!recB.empid.HasValue) { return 1; }
                        else
                        {
                            if (recA.empid.Value > recB.empid.Value) { return 1; }
                            else if (recA.empid.Value < recB.empid.Value) { return -1; }
                            else { return 0; }
                        }
                    }
                }
            }
            public class CompareLocid : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    return CompareStatic(recA, recB);
                }
                public static int CompareStatic(Record recA, Record recB)
                {
                    if (!recA.locid.HasValue)
                    {
                        if (!recB.locid.HasValue) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if (!recB.locid.HasValue) { return 1; }
                        else
                        {
                            if (recA.locid.Value > recB.locid.Value) { return 1; }
                            else if (recA.locid.Value < recB.locid.Value) { return -1; }
                            else { return 0; }
                        }
                    }
                }
            }
            public class CompareLocidAndAcctid : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    // Location decides first and the account id breaks ties, both through the
                    // static methods, so no comparer instance is needed.
                    int result = CompareLocid.CompareStatic(recA, recB);
                    if (result != 0) { return result; }
                    return CompareAcctid.CompareStatic(recA, recB);
                }
            }
            public class CompareLocidAndEmpid : IComparer<Record>
            {
                public int Compare(Record recA, Record recB)
                {
                    // Location decides first and the employee id breaks ties.
                    int result = CompareLocid.CompareStatic(recA, recB);
                    if (result != 0) { return result; }
                    return CompareEmpid.CompareStatic(recA, recB);
                }
            }
        }
        /// <summary>
        /// One cache slot for each factory method below; each stays null until that factory is
        /// first called and is skipped by both serializers.
        /// </summary>
        [NonSerialized()]
        [XmlIgnore()]
        private static IComparer<Record> TypeComparer = null;
        [NonSerialized()]
        [XmlIgnore()]
        private static IComparer<Record> ObjTypeComparer = null;
        [NonSerialized()]
        [XmlIgnore()]
        private static IComparer<Record> DateTimeComparer = null;
        [NonSerialized()]
        [XmlIgnore()]
        private static IComparer<Record> DateComparer = null;
        [NonSerialized()]
        [XmlIgnore()]
        private static IComparer<Record> DateYearComparer = null;
        [NonSerialized()]
        [XmlIgnore()]
        private static IComparer<Record> DateMonthComparer = null;
        [NonSerialized()]
        [XmlIgnore()]
        private static IComparer<Record> DateWeekComparer = null;
        [NonSerialized()]
        [XmlIgnore()]
        private static IComparer<Record> DateDayComparer = null;
        [NonSerialized()]
        [XmlIgnore()]
        private static IComparer<Record> AcctidComparer = null;
        [NonSerialized()]
        [XmlIgnore()]
        private static IComparer<Record> EmpidComparer = null;
        [NonSerialized()]
        [XmlIgnore()]
        private static IComparer<Record> LocidComparer = null;
        [NonSerialized()]
        [XmlIgnore()]
        private static IComparer<Record> LocidAndAcctidComparer = null;
        [NonSerialized()]
        [XmlIgnore()]
        private static IComparer<Record> LocidAndEmpidComparer = null;

        public static IComparer<Record> CompareType()
        {
            // Each factory creates its comparer on the first call and returns the same instance
            // after that.
            if (TypeComparer == null) { TypeComparer = new ComparerClasses.CompareType(); }
            return TypeComparer;
        }
        public static IComparer<Record> CompareObjType()
        {
            if (ObjTypeComparer == null) { ObjTypeComparer = new ComparerClasses.CompareObjType(); }
            return ObjTypeComparer;
        }
        public static IComparer<Record> CompareDateTime()
        {
            if (DateTimeComparer == null) { DateTimeComparer = new ComparerClasses.CompareDateTime(); }
            return DateTimeComparer;
        }
        public static IComparer<Record> CompareDate()
        {
            if (DateComparer == null) { DateComparer = new ComparerClasses.CompareDate(); }
            return DateComparer;
        }
        public static IComparer<Record> CompareDateYear()
        {
            if (DateYearComparer == null) { DateYearComparer = new ComparerClasses.CompareDateYear(); }
            return DateYearComparer;
        }
        public static IComparer<Record> CompareDateMonth()
        {
            if (DateMonthComparer == null) { DateMonthComparer = new ComparerClasses.CompareDateMonth(); }
            return DateMonthComparer;
        }
        public static IComparer<Record> CompareDateWeek()
        {
            if (DateWeekComparer == null) { DateWeekComparer = new ComparerClasses.CompareDateWeek(); }
            return DateWeekComparer;
        }
        public static IComparer<Record> CompareDateDay()
        {
            if (DateDayComparer == null) { DateDayComparer = new ComparerClasses.CompareDateDay(); }
            return DateDayComparer;
        }
        public static IComparer<Record> CompareAcctid()
        {
            if (AcctidComparer == null) { AcctidComparer = new ComparerClasses.CompareAcctid(); }
            return AcctidComparer;
        }
        public static IComparer<Record> CompareEmpid()
        {
            if (EmpidComparer == null) { EmpidComparer = new ComparerClasses.CompareEmpid(); }
            return EmpidComparer;
        }
        public static IComparer<Record> CompareLocid()
        {
            if (LocidComparer == null) { LocidComparer = new ComparerClasses.CompareLocid(); }
            return LocidComparer;
        }
        public static IComparer<Record> CompareLocidAndAcctid()
        {
            if (LocidAndAcctidComparer == null) { LocidAndAcctidComparer = new ComparerClasses.CompareLocidAndAcctid(); }
            return LocidAndAcctidComparer;
        }
        public static IComparer<Record> CompareLocidAndEmpid()
        {
            if (LocidAndEmpidComparer == null) { LocidAndEmpidComparer = new ComparerClasses.CompareLocidAndEmpid(); }
            return LocidAndEmpidComparer;
        }

        public Record() { }
        /// <summary>
        /// Sets only the parent; date, payload and ids keep their default values.
        /// </summary>
        public Record(Record _parent)
            : this()
        {
            parent = _parent;
        }
        public Record(DateTime? date)
            : this(date, null)
        {
        }
        /// <summary>
        /// This call picks the three-id overload, so every shorter overload ends in the
        /// five-argument constructor, with null for each value not given.
        /// </summary>
        public Record(int? acctid)
            : this(acctid, null, null)
        {
        }
        public Record(int? acctid, int? empid)
            : this(null, null, acctid, empid)
        {
        }
        public Record(int? acctid, int? empid, int? locid)
            : this(null, null, acctid, empid, locid)
        {
        }
        public Record(DateTime? date, object obj)
            : this(date, obj, null)
        {
        }
        public Record(DateTime? date, object obj, int? acctid)
            : this(date, obj, acctid, null)
        {
        }
        public Record(DateTime? date, object obj, int? acctid, int? empid)
            : this(date, obj, acctid, empid, null)
        {
        }
        /// <summary>
        /// The single constructor that assigns all five data fields.
        /// </summary>
        public Record(DateTime? date, object obj, int? acctid, int? empid, int? locid)
            : this()
        {
            this.date = date;
            this.obj = obj;
            this.acctid = acctid;
            this.empid = empid;
            this.locid = locid;
        }

        public static bool verify<T>(T rec) where T : Record
        {
            // Returns false for a null record; otherwise the call dispatches to the subclass's
            // verify.
            if (rec == null) { return false; }
            return rec.verify();
        }
        public virtual bool verify()
        {
            // The base version always fails, so a subclass must override it before verification
            // can report success.
            return false;
        }

        /// <summary>
        /// Changed only through addError, clearErrors and resetVerification. Of the members shown,
        /// complete is the only public instance member without XmlIgnore.
        /// </summary>
        private bool containsErrors = false;
        private string errorMessage = null;
        private int errorCount = 0;
        public bool complete = false;
        [XmlIgnore()]
        public List<string> ignoreVerifyFieldNameList = null;

        [XmlIgnore()]
        public bool ContainsErrors
        {
            get { return this.containsErrors; }
        }
        [XmlIgnore()]
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }
        [XmlIgnore()]
        public int ErrorCount
        {
            get { return errorCount; }
            set { errorCount = value; }
        }
        [XmlIgnore()]
        public bool Complete
        {
            get { return complete; }
            set { complete = value; }
        }
        /// <summary>
        /// Sets the message back to null and also clears the complete flag, which clearErrors
        /// leaves alone.
        /// </summary>
        public void resetVerification()
        {
            containsErrors = false;
            errorMessage = null;
            errorCount = 0;
            complete = false;
        }
        public virtual void addError(string msg)
        {
            // The first error after a reset starts a fresh message with a header; later errors
            // append to it.
            if (!containsErrors)
            {
                containsErrors = true;
                errorCount = 0;
                errorMessage = "";
                if (!String.IsNullOrEmpty(Record.errorObjectName)) { errorMessage += Record.errorObjectName + " - "; }
                errorMessage += Record.errorObjectName + "Warning List:" + Environment.NewLine;
            }
            // Each line is numbered by a running count. Example: two calls leave ErrorCount at 2,
            // with lines "1: " and "2: " under the header.
            errorCount++;
            errorMessage = errorMessage + errorCount.ToString() + ": " + msg + Environment.NewLine;

            // The parent's count goes up and the line is added through its ErrorMessage property.
            // Its containsErrors flag and header are not set, and the line carries this record's
            // number, not the parent's.
            if (parent != null) {
                parent.errorCount++;
                parent.ErrorMessage += errorCount.ToString() + ": " + msg + Environment.NewLine;
            }
        }
        public virtual void clearErrors()
        {
            // Empties the message to "" rather than null and keeps the complete flag.
            containsErrors = false;
            errorCount = 0;
            errorMessage = "";
        }

        [XmlIgnore()]
        public DateTime? date;
        [XmlIgnore()]
        public object obj = null;
        [XmlIgnore()]
        public int? acctid;
        [XmlIgnore()]
        public int? empid;
        [XmlIgnore()]
        public int? locid;

        public static List<T> getListOfType<T>(List<Record> recList)
        {
            // Collects the payloads that are of type T, in list order, skipping null payloads.
            // Returns null for null or empty input and when nothing matches.
            if (!ValneVo.NotNullOrEmpty(recList)) { return null; }
            List<T> tList = new List<T>();
            foreach (Record rec in recList)
            {
                if (rec.obj == null) { continue; }
                if (!(rec.obj is T)) { continue; }
                tList.Add((T)rec.obj);
            }
            if (ValneVo.NotNullOrEmpty(tList)) { return tList; }
            return null;
        }
        public static List<Record> getRecListOfType<T>(List<Record> recList)
        {
            // Same filter as getListOfType, but returns the Record wrappers rather than their
            // payloads.
            if (!ValneVo.NotNullOrEmpty(recList)) { return null; }
            List<Record> tList = new List<Record>();
            foreach (Record rec in recList)
            {
                if (rec.obj == null) { continue; }
                if (!(rec.obj is T)) { continue; }
                tList.Add(rec);
            }
            if (ValneVo.NotNullOrEmpty(tList)) { return tList; }
            return null;
        }
        public static List<Record> getRecsForDateBefore(DateTime date, List<Record> recList, bool remove)
        {
            if (recList == null) { return null; }
            List<Record> tList = new List<Record>();
            // The loop runs from the end, so RemoveAt does not shift entries still to be visited.
            // As a result the returned list is in reverse input order.
            for (int i = recList.Count - 1; i >= 0; --i)
            {
                Record rec = recList[i];
                if (!rec.date.HasValue) { continue; }
                // The test is strictly earlier, time included. Undated records are neither
                // returned nor removed.
                if (rec.date.Value < date)
                {
                    tList.Add(rec);
                    if(remove) recList.RemoveAt(i);
                }
            }
            if (ValneVo.NotNullOrEmpty(tList)) { return tList; }
            return null;
        }
        public List<string> getIgnoreFieldNameList()
        {
            // Returns a new list on each call, so a caller can change it without affecting others.
            return new List<string>(new[] { "parent" });
        }
        public void correctObjectReflection(ObjectReflection objReflection){
        }
        public bool dontGenerateSubForXmlField() { return false; }
    }
}
