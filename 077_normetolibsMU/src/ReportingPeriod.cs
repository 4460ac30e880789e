/*
 * Serializable pair of optional start and end dates; the constructor stores them without checking
 * their order.
 */
using System;

namespace normeto.libs.MU
{
    [Serializable()]
    public class ReportingPeriod
    {
        public Nullable<DateTime> startDate;
        public Nullable<DateTime> endDate;

        public ReportingPeriod()
        {

        }

        public ReportingPeriod(Nullable<DateTime> startDate, Nullable<DateTime> endDate) : this()
        {
            this.startDate = startDate;
            this.endDate = endDate;
        }
    }
}
