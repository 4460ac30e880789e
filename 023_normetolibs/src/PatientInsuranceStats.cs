/*
 * Per-period insured, not-insured and total patient counts, copied into values in columnNames
 * order.
 */
using System;
using System.Collections.Generic;
using normeto.opti;
using normeto.opti.utilities;
using WelneVex;


namespace normeto.libs
{
	//this class stores the stats for each date
	public class PatientInsuranceStats : Stats
	{
		public PatientInsuranceStats()
			:
			base()
		{
		}

		public sealed override void resetMembers()
		{
            insured = 0;
            notInsured = 0;
            total = 0;
		}

		public sealed override void setValues(StatTypeInfo statTypeInfo)
		{
			if (values == null)
				values = new Object[statTypeInfo.columnNames.Length];
			// tempValues is sized from tempValueNames but not filled here; its single slot is
			// named for a patient list.
			if (tempValues == null)
				tempValues = new Object[statTypeInfo.tempValueNames.Length];

			values[0] = insured;
			values[1] = notInsured;
			values[2] = total;
		}


		public int insured;
		public int notInsured;
		public int total;


		public static String[] columnNames = { "Insured", "Not Insured", "Total" };
		public static String[] columnTypes = { "int", "int", "int" };
		public static int[] columnLVWidths = { 100, 100, 100 };
		public static int[] ignoreIndexes = { 0, 1, 2 };

		public static String[] tempValueNames = { "Patients" };
		public static String[] tempValueTypes = { "List<PatientInsurancePatientBasic>" };
	}
}
