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
    /// DateTimeHelpers' range splits as records, for the record period organizer.
    /// </summary>
    public static class DateTimeHelpers_Record
    {
        public static List<DateTimeStartEnd_Record> splitDateTimeStartEndByYear(DateTime? start, DateTime? end)
        {
            return toRecords(DateTimeHelpers.splitDateTimeStartEndByYear(start, end));
        }

        public static List<DateTimeStartEnd_Record> splitDateTimeStartEndByMonth(DateTime? start, DateTime? end)
        {
            return toRecords(DateTimeHelpers.splitDateTimeStartEndByMonth(start, end));
        }

        public static List<DateTimeStartEnd_Record> splitDateTimeStartEndByWeek(DateTime? start, DateTime? end)
        {
            return toRecords(DateTimeHelpers.splitDateTimeStartEndByWeek(start, end));
        }

        public static List<DateTimeStartEnd_Record> splitDateTimeStartEndByDay(DateTime? start, DateTime? end)
        {
            return toRecords(DateTimeHelpers.splitDateTimeStartEndByDay(start, end));
        }

        private static List<DateTimeStartEnd_Record> toRecords(List<DateTimeStartEnd> periods)
        {
            List<DateTimeStartEnd_Record> list = new List<DateTimeStartEnd_Record>();
            foreach (DateTimeStartEnd period in periods)
                list.Add(new DateTimeStartEnd_Record(period.startTime, period.endTime));
            return list;
        }
    }
}
