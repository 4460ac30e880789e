/*
 * Holds one employee's per-period sales figures and writes them into a values row laid out like
 * columnNames. setValues fills the name and frame counts, then takes the lens category total from
 * getTotalForCategory together with the running lens sale in tempValues to set the 2nd Pair flag
 * and average lens sale, and writes both totals back into tempValues.
 */
using System;
using normeto.opti;
using normeto.opti.utilities;
using WelneVex;
using normeto.opti.allscript;


namespace normeto.libs
{
	//this class stores the stats for each date
	public class EmpSalesStats : Stats
	{
		public EmpSalesStats()
			:
			base()
		{
		}
		
		/// <summary>
		/// Puts the owner id and name in columns 0 and 1; setValues later overwrites them with
		/// empName and frame170.
		/// </summary>
		public sealed override void setOwnerValues(Stats.Owner statsOwner, Stats.StatTypeInfo statTypeInfo)
		{
			if (this.values == null)
				this.values = new Object[statTypeInfo.columnNames.Length];

			values[0] = statsOwner.id.ToString();
			values[1] = statsOwner.name;
		}

		public sealed override void resetMembers()
		{
			frame170 = 0;
			frame299 = 0;
			secondPair = 0;
			avgSpecSale = 0;
		}

		public sealed override void setValues(Stats.StatTypeInfo statTypeInfo)
		{
			if (this.values == null)
				this.values = new Object[statTypeInfo.columnNames.Length];
			if (this.tempValues == null)
				this.tempValues = new Object[statTypeInfo.tempValueNames.Length];

			values[0] = !String.IsNullOrEmpty(empName) ? empName : String.Empty;
			values[1] = frame170;
			values[2] = frame299;

			long? lensTotal = Stats.StatTypeInfo.getTotalForCategory(statTypeInfo, Default.DefaultCategories.Lenses, values);
			if (lensTotal != null && lensTotal.HasValue)
			{
				// Example: a lens total of 6 gives 6 / 2 = 3 > 1, so 2nd Pair is 1, and with a
				// sale total of 90000 the average is 15000; a total of 3 gives 1 and leaves 2nd
				// Pair unset.
				long tempLensTotalCost = (long)tempValues[0];

				//is a pair for 2 quantities
				if ((lensTotal.Value / 2) > 1)
					values[3] = 1;

				if (lensTotal.Value > 0 && tempLensTotalCost > 0)
					values[4] = tempLensTotalCost / lensTotal.Value;

				//store these back for the next run
				tempValues[0] = tempLensTotalCost;
				tempValues[1] = lensTotal.Value;
			}
		}


		public int empid;
		public string empName;
		public int frame170;
		public int frame299;
		public int secondPair;
		public long avgSpecSale;


		public static String[] columnNames = { "Employee Name", "$170 Frame", "$299 Frame", "2nd Pair", "Average Lens Sale" };
		public static String[] columnTypes = { "string", "int", "int", "int", "long-Money" };
		public static int[] columnLVWidths = { 100, 100, 100, 100, 100 };
		public static int[] ignoreIndexes = { };
		public static int[] checkEmptyIgnoreIndexes = { 0, 1 };

		public static String[] tempValueNames = { "TotalLensSale", "TotalLensSold" };
		public static String[] tempValueTypes = { "long", "long" };
	}
}
