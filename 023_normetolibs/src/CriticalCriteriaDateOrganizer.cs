using normeto.opti.utilities;
using System;
using System.Collections.Generic;

namespace normeto.libs
{
	public class CriticalCriteriaDateOrganizer : RecordPeriodOrganizer
	{
		public CriticalCriteriaDateOrganizer()
			:
			base()
		{
		}

		protected sealed override void initType(ref RecordPeriod date, DateTime? startDT)
		{
			date = new CriticalCriteriaDate(startDT);
		}

		protected sealed override void initType(ref RecordPeriod date, RecordPeriod.Type? nextType, DateTimeStartEnd_Record dateTimeStartEnd)
		{
			date = new CriticalCriteriaDate(nextType.Value, dateTimeStartEnd.startTime, dateTimeStartEnd.endTime);
		}

		protected sealed override void organizeSub(RecordPeriod date)
		{
			CriticalCriteriaDate tempDate = (CriticalCriteriaDate)date;
			base.organize(tempDate);
		}

        /// <summary>
        /// Adds every record dated before this period's start to its sub-list, so visits before the
        /// period can mark a patient as previous. startTime must be set, because .Value throws on
        /// null.
        /// </summary>
        protected sealed override void addOtherRecs(RecordPeriod date, List<Record> recList, List<Record> subRecList)
        {
            //because we can't trust employee information in a lot of the transactions, we have to account for previous visits by searching all prior dates
            List<Record> subRecPrevRecs = Record.getRecsForDateBefore(date.startEndDate.startTime.Value, recList, true);
            ValneVo.AddRange<Record>(ref subRecList, subRecPrevRecs);
        }
	}
}
