namespace normeto.libs
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Date and time helpers: exact parsing that gives null instead of throwing, comparers that
    /// put null first, validity and range checks, overlap of two time ranges, business days, and
    /// splitting a range into years, months, weeks (Sunday to Saturday) and days.
    /// </summary>
    public static class DateTimeHelpers
    {
        #region Parse
        /// <summary>
        /// The text read with the exact format (invariant culture); null, empty or not matching
        /// gives null.
        /// </summary>
        public static DateTime? Parse(string value, string format)
        {
            return Parse(value, new string[] { format }, DateTimeStyles.None);
        }

        public static DateTime? Parse(string value, string format, DateTimeStyles styles)
        {
            return Parse(value, new string[] { format }, styles);
        }

        public static DateTime? Parse(string value, string[] formats, DateTimeStyles styles)
        {
            if (string.IsNullOrEmpty(value) || formats == null) return null;
            DateTime result;
            if (DateTime.TryParseExact(value.Trim(), formats, CultureInfo.InvariantCulture, styles, out result))
                return result;
            return null;
        }
        #endregion

        #region Checks
        /// <summary>
        /// A date is valid when it is set and is neither DateTime.MinValue nor MaxValue nor before
        /// the year 1800. allowDefault accepts any set value.
        /// </summary>
        public static bool isValid(DateTime? date, bool allowDefault = false)
        {
            if (!date.HasValue) return false;
            if (allowDefault) return true;
            return date.Value != DateTime.MinValue && date.Value != DateTime.MaxValue && date.Value.Year >= 1800;
        }

        /// <summary>
        /// True when end is not before start. A missing start or end is accepted only when its
        /// allow flag is set.
        /// </summary>
        public static bool isValidRange(DateTime? start, DateTime? end, bool allowNullStart, bool allowNullEnd)
        {
            if (!start.HasValue) return allowNullStart && (end.HasValue || allowNullEnd);
            if (!end.HasValue) return allowNullEnd;
            return end.Value >= start.Value;
        }

        /// <summary>
        /// bWithinA false: the ranges overlap (touching ends do not count). bWithinA true: b lies
        /// inside a. Both ranges need a start and an end.
        /// </summary>
        public static bool TimeInRange(DateTimeStartEnd a, DateTimeStartEnd b, bool bWithinA)
        {
            return TimeInRange(a, b, bWithinA, false);
        }

        /// <summary>
        /// As the three-argument form; inclusive lets ranges that only touch count as overlapping.
        /// </summary>
        public static bool TimeInRange(DateTimeStartEnd a, DateTimeStartEnd b, bool bWithinA, bool inclusive)
        {
            if (!DateTimeStartEnd.ready(a) || !DateTimeStartEnd.ready(b)) return false;
            if (bWithinA)
                return b.startTime.Value >= a.startTime.Value && b.endTime.Value <= a.endTime.Value;
            if (inclusive)
                return a.startTime.Value <= b.endTime.Value && b.startTime.Value <= a.endTime.Value;
            return a.startTime.Value < b.endTime.Value && b.startTime.Value < a.endTime.Value;
        }

        /// <summary>
        /// overlap is the length of the part that the two ranges share, or null when they share
        /// none; the result tells whether they share any. With bWithinA the overlap is counted
        /// only inside a, which is the same length.
        /// </summary>
        public static bool TimeInRange(DateTimeStartEnd a, DateTimeStartEnd b, bool bWithinA, out TimeSpan? overlap)
        {
            overlap = null;
            if (!DateTimeStartEnd.ready(a) || !DateTimeStartEnd.ready(b)) return false;
            DateTime start = a.startTime.Value > b.startTime.Value ? a.startTime.Value : b.startTime.Value;
            DateTime end = a.endTime.Value < b.endTime.Value ? a.endTime.Value : b.endTime.Value;
            if (end <= start) return false;
            overlap = end - start;
            return true;
        }
        #endregion

        #region Arithmetic
        /// <summary>
        /// The date moved forward (or back, for a negative count) by that many weekdays;
        /// Saturdays and Sundays are skipped.
        /// </summary>
        public static DateTime AddBusinessDays(DateTime date, int days)
        {
            int step = days < 0 ? -1 : 1;
            int left = Math.Abs(days);
            DateTime result = date;
            while (left > 0)
            {
                result = result.AddDays(step);
                if (result.DayOfWeek != DayOfWeek.Saturday && result.DayOfWeek != DayOfWeek.Sunday)
                    left--;
            }
            return result;
        }

        /// <summary>
        /// How far apart the two moments are, always positive.
        /// </summary>
        public static TimeSpan GetDifference(DateTime a, DateTime b)
        {
            return (a - b).Duration();
        }

        /// <summary>
        /// Whole years from start to end, as an age is counted.
        /// </summary>
        public static int GetDifferenceInYears(this DateTime start, DateTime end)
        {
            int years = end.Year - start.Year;
            if (end.Month < start.Month || (end.Month == start.Month && end.Day < start.Day))
                years--;
            return years;
        }

        /// <summary>
        /// The week (Sunday 00:00 to the end of Saturday) and the day of date; nothing is set when
        /// date is null.
        /// </summary>
        public static void GetWeek(DateTime? date, ref DateTime? weekStart, ref DateTime? weekEnd, ref DateTime? day)
        {
            if (!date.HasValue) return;
            day = date.Value.Date;
            weekStart = day.Value.AddDays(-(int)day.Value.DayOfWeek);
            weekEnd = weekStart.Value.AddDays(7).AddTicks(-1);
        }

        /// <summary>
        /// The date as yyddd: two-digit year and three-digit day of the year.
        /// </summary>
        public static string toJulianDateStr(DateTime date)
        {
            return date.ToString("yy", CultureInfo.InvariantCulture) + date.DayOfYear.ToString("000", CultureInfo.InvariantCulture);
        }
        #endregion

        #region Split
        public static List<DateTimeStartEnd> splitDateTimeStartEndByYear(DateTime? start, DateTime? end)
        {
            return split(start, end, d => new DateTime(d.Year, 1, 1).AddYears(1));
        }

        public static List<DateTimeStartEnd> splitDateTimeStartEndByMonth(DateTime? start, DateTime? end)
        {
            return split(start, end, d => new DateTime(d.Year, d.Month, 1).AddMonths(1));
        }

        public static List<DateTimeStartEnd> splitDateTimeStartEndByWeek(DateTime? start, DateTime? end)
        {
            return split(start, end, d => d.Date.AddDays(7 - (int)d.DayOfWeek));
        }

        public static List<DateTimeStartEnd> splitDateTimeStartEndByDay(DateTime? start, DateTime? end)
        {
            return split(start, end, d => d.Date.AddDays(1));
        }

        /// <summary>
        /// Consecutive periods: the first starts at start, each next one at the start of its year,
        /// month, week or day; each ends just before the next starts, the last at end. A missing
        /// start or end, or an end before the start, gives an empty list.
        /// </summary>
        private static List<DateTimeStartEnd> split(DateTime? start, DateTime? end, Func<DateTime, DateTime> nextStart)
        {
            List<DateTimeStartEnd> list = new List<DateTimeStartEnd>();
            if (!start.HasValue || !end.HasValue || end.Value < start.Value) return list;
            DateTime cur = start.Value;
            while (cur <= end.Value)
            {
                DateTime next = nextStart(cur);
                DateTime periodEnd = next.AddTicks(-1);
                if (periodEnd > end.Value) periodEnd = end.Value;
                list.Add(new DateTimeStartEnd(cur, periodEnd));
                cur = next;
            }
            return list;
        }
        #endregion

        #region Comparers
        /// <summary>By date only, time ignored.</summary>
        public static IComparer<DateTime> CompareDate() { return new ComparerClasses.CompareDate(); }

        public static IComparer<DateTime> CompareDateTime() { return new ComparerClasses.CompareDateTime(); }

        /// <summary>By date only; null first.</summary>
        public static IComparer<DateTime?> CompareDateNullable() { return new ComparerClasses.CompareDateNullable(); }

        /// <summary>Null first.</summary>
        public static IComparer<DateTime?> CompareDateTimeNullable() { return new ComparerClasses.CompareDateTimeNullable(); }

        /// <summary>By time of day only; null first.</summary>
        public static IComparer<DateTime?> CompareTimeNullable() { return new ComparerClasses.CompareTimeNullable(); }

        public class ComparerClasses
        {
            public class CompareDate : IComparer<DateTime>
            {
                public int Compare(DateTime a, DateTime b) { return a.Date.CompareTo(b.Date); }
            }

            public class CompareDateTime : IComparer<DateTime>
            {
                public int Compare(DateTime a, DateTime b) { return a.CompareTo(b); }
            }

            public class CompareDateNullable : IComparer<DateTime?>
            {
                public int Compare(DateTime? a, DateTime? b)
                {
                    return CompareDateTimeNullable.CompareStatic(a.HasValue ? a.Value.Date : (DateTime?)null, b.HasValue ? b.Value.Date : (DateTime?)null);
                }
            }

            public class CompareDateTimeNullable : IComparer<DateTime?>
            {
                public int Compare(DateTime? a, DateTime? b) { return CompareStatic(a, b); }

                public static int CompareStatic(DateTime? a, DateTime? b)
                {
                    if (!a.HasValue) return b.HasValue ? -1 : 0;
                    if (!b.HasValue) return 1;
                    return a.Value.CompareTo(b.Value);
                }
            }

            public class CompareTimeNullable : IComparer<DateTime?>
            {
                public int Compare(DateTime? a, DateTime? b)
                {
                    if (!a.HasValue) return b.HasValue ? -1 : 0;
                    if (!b.HasValue) return 1;
                    return a.Value.TimeOfDay.CompareTo(b.Value.TimeOfDay);
                }
            }
        }
        #endregion
    }
}
