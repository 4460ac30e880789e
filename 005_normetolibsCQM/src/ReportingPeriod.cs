/*
 * Stores a start and an end date, either of which may be null. The two-argument constructor also
 * wraps the same bounds in a DateTimeStartEnd.
 */
using System;

namespace normeto.libs.CQM
{
    [Serializable]
    public class ReportingPeriod
    {
        public DateTime? startDate;
        public DateTime? endDate;
        public DateTimeStartEnd dateTimeStartEnd;

        public ReportingPeriod()
        {

        }

        public ReportingPeriod(DateTime? startDate, DateTime? endDate)
        {
            this.startDate = startDate;
            this.endDate = endDate;

            dateTimeStartEnd = new DateTimeStartEnd(startDate, endDate);
        }
    }
}
