using System;
using System.Collections.Generic;
using normeto.opti;
using normeto.opti.utilities;
using WelneVex;
using normeto.opti.allscript;


namespace normeto.libs
{
	//this class stores the stats for each date
	public class CriticalCriteriaStats : Stats
	{
		public CriticalCriteriaStats()
			:
			base()
		{
		}
		
		/// <summary>
		/// Zeroes every counter and drops the optician list, so each date starts from nothing
		/// before its records are counted.
		/// </summary>
		public sealed override void resetMembers()
		{
			opticians = null;
			medicalEyeExam = 0;
			medicalofficeVisit = 0;
			newPtSpec = 0;
			newPtSpecCl = 0;
			totalNewPt = 0;
			prevPtSpec = 0;
			prevPtSpecCl = 0;
			totalPrevPt = 0;
			lensesOnlyPrevPt = 0;
			totalPairsOfLenses = 0;
			totalFrames = 0;
            totalPt = 0;
            walkIn = 0;
		}

		/// <summary>
		/// Writes each member to the values slot with the same index as its name in columnNames.
		/// Adding a column means changing columnNames, columnTypes, columnLVWidths and this list
		/// together. The array is created once, and later calls overwrite it in place.
		/// </summary>
		public sealed override void setValues(StatTypeInfo statTypeInfo)
		{
			if (values == null)
				values = new Object[statTypeInfo.columnNames.Length];

			values[0] = opticians;
			values[1] = medicalEyeExam;
			values[2] = medicalofficeVisit;
			values[3] = newPtSpec;
			values[4] = newPtSpecCl;
			values[5] = totalNewPt;
			values[6] = prevPtSpec;
			values[7] = prevPtSpecCl;
			values[8] = totalPrevPt;
			values[9] = lensesOnlyPrevPt;
			values[10] = totalPairsOfLenses;
			values[11] = totalFrames;
            values[12] = totalPt;
            values[13] = walkIn;
		}


		public List<String> opticians;
		public int medicalEyeExam;
		public int medicalofficeVisit;
		public int newPtSpec;
		public int newPtSpecCl;
		public int totalNewPt;
		public int prevPtSpec;
		public int prevPtSpecCl;
		public int totalPrevPt;
		public int lensesOnlyPrevPt;
		public int totalPairsOfLenses;
		public int totalFrames;
        public int totalPt;
        public int walkIn;


		public static String[] columnNames = { "Opticians", "Medical Eye Exam", "Medical Office Visit", "New Pt. Spec", "New Pt. Spec/CL",
			"Total New Pt.", "Previous Pt. Spec", "Previous Pt. Spec/CL", "Total Previous Pt.", "Lenses Only Previous Pt.", "Total Pairs of Lenses",
			"Total Frames", "Total Pt.","Walk-In" };
		public static String[] columnTypes = { "List<string>", "int", "int", "int", "int", "int", "int", "int", "int", "int", "int", "int" ,"int","int" };
		public static int[] columnLVWidths = { 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100,100 };
		public static int[] ignoreIndexes = { 3, 4, 5, 6, 7, 8, 9, 12 };

		//this stuff is added because we need to keep track of info that has to keep updating because we don't know when it no longer needs updating
		//like the number of patients, we don't know if a person is new or previous until we see all their stuff, so we need to keep have a running total patients then
		//when the display item (stat) is displayed, we know when to account for that stat
		public static string[] tempValueNames = { "Patients" };
		/// <summary>
		/// Its one entry is read as tempValues[0] in CriticalCriteriaDate.calculateStats and cast
		/// to List&lt;CriticalCriteriaPatientBasic&gt;, so this type string and that cast must
		/// agree.
		/// </summary>
		public static string[] tempValueTypes = { "List<CriticalCriteriaPatientBasic>" };
	}
}
