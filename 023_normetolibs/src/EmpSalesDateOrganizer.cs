/*
 * Lets the generic RecordPeriodOrganizer build EmpSalesDate periods: both initType overloads
 * create the derived type, and organizeSub casts a period back before handing it to base.organize.
 * The typed overload reads nextType.Value, so it needs a non-null type.
 */
using normeto.opti.utilities;
using System;

namespace normeto.libs
{
	public class EmpSalesDateOrganizer : RecordPeriodOrganizer
	{
		public EmpSalesDateOrganizer()
			:
			base()
		{
		}

		protected sealed override void initType(ref RecordPeriod date, DateTime? startDT)
		{
			date = new EmpSalesDate(startDT);
		}

		protected sealed override void initType(ref RecordPeriod date, RecordPeriod.Type? nextType, DateTimeStartEnd_Record dateTimeStartEnd)
		{
			date = new EmpSalesDate(nextType.Value, dateTimeStartEnd.startTime, dateTimeStartEnd.endTime);
		}

		protected sealed override void organizeSub(RecordPeriod date)
		{
			EmpSalesDate tempDate = (EmpSalesDate)date;
			base.organize(tempDate);
		}
	}
}
