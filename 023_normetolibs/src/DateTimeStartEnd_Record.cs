namespace normeto.libs
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A start and end time as a Record, so periods can be sorted and matched with the record
    /// comparers; the record's date is the start time.
    /// </summary>
    [Serializable()]
    public class DateTimeStartEnd_Record : Record
    {
        public DateTime? startTime;
        public DateTime? endTime;

        public DateTimeStartEnd_Record() { }

        public DateTimeStartEnd_Record(DateTime? startTime, DateTime? endTime) : base(startTime)
        {
            this.startTime = startTime;
            this.endTime = endTime;
        }
    }

    /// <summary>
    /// Splits a start-end range into consecutive periods. The first period starts at the range's
    /// start, each following one at the start of its year, month, week (Sunday) or day; each ends
    /// just before the next starts, and the last ends at the range's end. A missing start or end,
    /// or an end before the start, gives null.
    /// </summary>
    public static class DateTimeHelpers_Record
    {
        public static List<DateTimeStartEnd_Record> splitDateTimeStartEndByYear(DateTime? start, DateTime? end)
        {
            return split(start, end, d => new DateTime(d.Year, 1, 1).AddYears(1));
        }

        public static List<DateTimeStartEnd_Record> splitDateTimeStartEndByMonth(DateTime? start, DateTime? end)
        {
            return split(start, end, d => new DateTime(d.Year, d.Month, 1).AddMonths(1));
        }

        public static List<DateTimeStartEnd_Record> splitDateTimeStartEndByWeek(DateTime? start, DateTime? end)
        {
            return split(start, end, d => d.Date.AddDays(7 - (int)d.DayOfWeek));
        }

        public static List<DateTimeStartEnd_Record> splitDateTimeStartEndByDay(DateTime? start, DateTime? end)
        {
            return split(start, end, d => d.Date.AddDays(1));
        }

        private static List<DateTimeStartEnd_Record> split(DateTime? start, DateTime? end, Func<DateTime, DateTime> nextStart)
        {
            if (!start.HasValue || !end.HasValue || end.Value < start.Value) return null;
            List<DateTimeStartEnd_Record> list = new List<DateTimeStartEnd_Record>();
            DateTime cur = start.Value;
            while (cur <= end.Value)
            {
                DateTime next = nextStart(cur);
                DateTime periodEnd = next.AddTicks(-1);
                if (periodEnd > end.Value) periodEnd = end.Value;
                list.Add(new DateTimeStartEnd_Record(cur, periodEnd));
                cur = next;
            }
            return list;
        }
    }
}
