/*
 * Computes one employee's sales stats for a period from its transaction records. calculateStats
 * copies the owner's id and name into the stats, skips transactions that are returns or voids,
 * have an empty bill code or no category, or have a non-positive quantity or total. It then counts
 * frames by unit price and adds lens totals and quantities into the running tempValues that
 * EmpSalesStats.setValues later averages.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.opti;
using System.Windows.Controls;
using System.Windows;
using static normeto.libs.Stats;

namespace normeto.libs
{
	//holds a date (day, week, month, or year) and other dates that may fall under it, such as days in the date or months if it's a year
	public class EmpSalesDate : RecordPeriod
	{
		public EmpSalesDate(DateTime? startDT)
			:
			base(startDT)
		{
		}

		public EmpSalesDate(RecordPeriod.Type type, DateTime? startDT, DateTime? endDT)
			:
			base(type, startDT, endDT)
		{
			this.DateList = new List<EmpSalesDate>();
			this.StatsProp = new EmpSalesStats();
		}

		public List<EmpSalesDate> DateList
		{
			get
			{
				IEnumerable<EmpSalesDate> tempC = ValneVo.CastListToDerivedIEnum<RecordPeriod, EmpSalesDate>(this.dateList);
				return new List<EmpSalesDate>(tempC);
			}
			set
			{
				IEnumerable<RecordPeriod> tempR = ValneVo.CastListToBaseIEnum<EmpSalesDate, RecordPeriod>(value);
				this.dateList = new List<RecordPeriod>(tempR);
			}
		}

		public EmpSalesStats StatsProp
		{
			get
			{
				return (EmpSalesStats) (this.stats);
			}
			set
			{
				this.stats = value;
			}
		}

		protected sealed override void calculateStats(Stats.Owner statsOwner, Stats.StatTypeInfo statTypeInfo, int? locid, List<Record> recList)
		{
			// Owner id and name are set before the empty check, so a period with no records still
			// carries the employee.
			this.StatsProp.empid = (int)statsOwner.id;
			this.StatsProp.empName = statsOwner.name;

            if (!ValneVo.NotNullOrEmpty(recList))
                return;

			foreach (Record tempRec in recList)
			{
				if (tempRec.obj != null)
				{
					if (tempRec.obj is Trans)
					{
						Trans transRecord = (Trans)tempRec.obj;
						if (String.IsNullOrEmpty(transRecord.bc) || transRecord.isReturn() || transRecord.isVoid())
							continue;

						List<Default.DefaultCategories> categories = StatTypeInfo.getCategoriesForBillCode(statTypeInfo, transRecord.bc);
						if (!ValneVo.NotNullOrEmpty(categories))
							continue;

						if (transRecord.Quantity <= 0 || transRecord.Total <= 0)
							continue;

						if (categories.Contains(Default.DefaultCategories.Frames))
						{
							// Unit price by integer division: Quantity 3 and Total 51000 give
							// 17000, adding 3 to frame170 and nothing to frame299; a unit price of
							// 29900 or more adds to both.
							long tempCost = transRecord.Total;
							if (transRecord.Quantity > 1)
								tempCost = transRecord.Total / transRecord.Quantity;

							if (tempCost >= 17000)
								StatsProp.frame170 += transRecord.Quantity;
							if (tempCost >= 29900)
								StatsProp.frame299 += transRecord.Quantity;
						}
						if (categories.Contains(Default.DefaultCategories.Lenses))
						{
							// Slot 0 is the running lens sale total and slot 1 the lens quantity;
							// the unboxing casts need both slots to already hold long values.
							long tempLensSold = (long)StatsProp.tempValues[1];
							long tempLensSale = (long)StatsProp.tempValues[0];

							tempLensSale += transRecord.Total;
							tempLensSold += transRecord.Quantity;

							StatsProp.tempValues[0] = tempLensSale;
							StatsProp.tempValues[1] = tempLensSold;
						}
					}
					//there's also a tranins for the eyewearPO
				}
			}
		}
	}
}
