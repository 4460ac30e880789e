/*
 * Adapts the generic record-period organizer to capture-rate reports. The base organizer calls the
 * initType overloads to create CaptureRateDate periods, organizeSub to recurse into a period, and
 * addOtherRecs to extend a period's records.
 */
using System;
using System.Collections.Generic;
using VelteRix;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class CaptureRateDateOrganizer : RecordPeriodOrganizer
    {
        public CaptureRateDateOrganizer()
        {
        }

        protected sealed override void initType(ref RecordPeriod date, DateTime? startDT)
        {
            date = new CaptureRateDate(startDT);
        }
        protected sealed override void initType(ref RecordPeriod date, RecordPeriod.Type? nextType,
            DateTimeStartEnd_Record dateTimeStartEnd)
        {
            // nextType must be set; .Value throws InvalidOperationException when it is null.
            date = new CaptureRateDate(nextType.Value, dateTimeStartEnd.startTime, dateTimeStartEnd.endTime);
        }
        protected sealed override void organizeSub(RecordPeriod date)
        {
            CaptureRateDate captureRateDate = (CaptureRateDate)date;

            base.organize(captureRateDate);
        }
        protected sealed override void addOtherRecs(RecordPeriod date, List<Record> recList, List<Record> subRecList)
        {
            // Adds records dated before the period's start to the period's sublist; the period
            // must have a start time, or .Value throws.
            List<Record> beforeDateRecList = Record.getRecsForDateBefore(date.startEndDate.startTime.Value, recList, true);
            ValneVo.AddRange(ref subRecList, beforeDateRecList);
        }
    }
}
