/*
 * Abstract tree of time periods, Main over Year, Month, Week and Day, where each node holds its
 * records, its child periods one level finer and a Stats object. reloadStats rebuilds the stats
 * bottom-up. Day nodes compute from their records, filtered by location, and every parent adds up
 * its children's stats. getDatesForType flattens a tree to the periods of one level. ToExcel turns
 * a list of periods plus a total into a worksheet, one row per period and a final TOTAL row.
 * Nested comparers order periods by their start/end dates at year, month, week or day granularity,
 * each cached after its first request.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using Export;

namespace normeto.libs
{
	public abstract class RecordPeriod
	{
		#region "Structors"
		#region Sub Classes
		#region IComparerHelpers
		/// <summary>
		/// A null period sorts before any non-null one, and two nulls compare equal. Otherwise the
		/// result comes from Record.CompareDateYear applied to both startEndDate values.
		/// </summary>
		public class CompareTimeDateTimeStartEnd_Year_Helper : IComparer<RecordPeriod>
		{
			public int Compare(RecordPeriod dA, RecordPeriod dB)
			{
				if (dA == null)
				{
					if (dB == null) return 0;
					else return -1;
				}
				else
				{
					if (dB == null) return 1;
					else
					{
						if (dA == null)
						{
							if (dB == null) return 0;
							else return -1;
						}
						else
						{
							if (dB == null) return 1;
							else
							{
								IComparer<Record> dtComparer = Record.CompareDateYear();
								return dtComparer.Compare(dA.startEndDate, dB.startEndDate);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same null ordering as the year helper; two non-null periods are compared with
		/// Record.CompareDateMonth.
		/// </summary>
		public class CompareTimeDateTimeStartEnd_Month_Helper : IComparer<RecordPeriod>
		{
			public int Compare(RecordPeriod dA, RecordPeriod dB)
			{
				if (dA == null)
				{
					if (dB == null) return 0;
					else return -1;
				}
				else
				{
					if (dB == null) return 1;
					else
					{
						if (dA == null)
						{
							if (dB == null) return 0;
							else return -1;
						}
						else
						{
							if (dB == null) return 1;
							else
							{
								IComparer<Record> dtComparer = Record.CompareDateMonth();
								return dtComparer.Compare(dA.startEndDate, dB.startEndDate);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same null ordering as the year helper; two non-null periods are compared with
		/// Record.CompareDateWeek.
		/// </summary>
		public class CompareTimeDateTimeStartEnd_Week_Helper : IComparer<RecordPeriod>
		{
			public int Compare(RecordPeriod dA, RecordPeriod dB)
			{
				if (dA == null)
				{
					if (dB == null) return 0;
					else return -1;
				}
				else
				{
					if (dB == null) return 1;
					else
					{
						if (dA == null)
						{
							if (dB == null) return 0;
							else return -1;
						}
						else
						{
							if (dB == null) return 1;
							else
							{
								IComparer<Record> dtComparer = Record.CompareDateWeek();
								return dtComparer.Compare(dA.startEndDate, dB.startEndDate);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same null ordering as the year helper; two non-null periods are compared with
		/// Record.CompareDateDay.
		/// </summary>
		public class CompareTimeDateTimeStartEnd_Day_Helper : IComparer<RecordPeriod>
		{
			public int Compare(RecordPeriod dA, RecordPeriod dB)
			{
				if (dA == null)
				{
					if (dB == null) return 0;
					else return -1;
				}
				else
				{
					if (dB == null) return 1;
					else
					{
						if (dA == null)
						{
							if (dB == null) return 0;
							else return -1;
						}
						else
						{
							if (dB == null) return 1;
							else
							{
								IComparer<Record> dtComparer = Record.CompareDateDay();
								return dtComparer.Compare(dA.startEndDate, dB.startEndDate);
							}
						}
					}
				}
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Values run Main=1, Year=2, Month=3, Week=4, Day=5. getDatesForType depends on this order
		/// through its &lt; test and its subtraction, so the enum must stay ordered coarsest to
		/// finest.
		/// </summary>
		public enum Type { Main = 1, Year, Month, Week, Day }

		/// <summary>
		/// Both bounds may be null; they are wrapped in a DateTimeStartEnd_Record.
		/// </summary>
		public RecordPeriod(Type type, DateTime? startDateTime, DateTime? endDateTime)
		{
			this.type = type;
			startEndDate = new DateTimeStartEnd_Record(startDateTime, endDateTime);
		}

		/// <summary>
		/// Leaves type unset and the end open.
		/// </summary>
		public RecordPeriod(DateTime? startDateTime)
		{
			startEndDate = new DateTimeStartEnd_Record(startDateTime, null);
		}
		#endregion

		#region "Functions"
		/// <summary>
		/// Resets this node's stats to defaults, then rebuilds each child. A Day child is filled
		/// from its records and has its values set; any other child recurses into itself. Each
		/// child's result is then added into this node's values and temp values. dateList must be
		/// non-null. The loop dereferences type.Value on every child, so each child needs a type.
		/// </summary>
		public virtual void reloadStats(Stats.StatTypeInfo statTypeInfo, Stats.Owner statsOwner, int? locid)
		{
			Stats.resetMembers();
			Stats.setDefaultValues(statTypeInfo);
			foreach (RecordPeriod date in dateList)
			{
				date.Stats.resetMembers();
				date.Stats.setOwnerValues(statsOwner, statTypeInfo);
				date.Stats.setDefaultValues(statTypeInfo);
				// Day is the leaf level; only leaves read records.
				if (date.type.Value.Equals(Type.Day))
				{
					List<Record> recListForLocid = date.getRecListForLocid(locid);
					// Transaction quantities are added by calculateOtherStats first, and then the
					// subclass's calculateStats runs on the same filtered list.
					date.calculateOtherStats(statsOwner, statTypeInfo, locid, recListForLocid);
					date.calculateStats(statsOwner, statTypeInfo, locid, recListForLocid);
					date.Stats.setValues(statTypeInfo);
				}
				else date.reloadStats(statTypeInfo, statsOwner, locid);
				// Added with isTotal false, unlike getTotalStatsForDates, which passes true.
				addStats(date.Stats, ref Stats.values, ref Stats.tempValues, statTypeInfo, false);
			}
		}

		protected abstract void calculateStats(Stats.Owner statsOwner, Stats.StatTypeInfo statTypeInfo, int? locid, List<Record> recList);

		/// <summary>
		/// Adds transaction quantities into this period's stat columns. Only Trans records count,
		/// and only those that have a bill code and are neither a return nor a void. Each counted
		/// record adds its Quantity to every column index that statTypeInfo maps to its bill code.
		/// Example: a slot holding 5 and a quantity of 2 becomes 7.
		/// </summary>
		private void calculateOtherStats(Stats.Owner statsOwner, Stats.StatTypeInfo statTypeInfo, int? locid, List<Record> recList)
		{
			if (!ValneVo.NotNullOrEmpty(recList)) return;
			foreach (Record rec in recList)
			{
				if (rec.obj != null)
				{
					if (rec.obj is Trans)
					{
						Trans trans = (Trans)rec.obj;
						if (String.IsNullOrEmpty(trans.bc) || trans.isReturn() || trans.isVoid()) continue;
						int[] billCodeIndexes = Stats.StatTypeInfo.getIndexesForBillCodeForStatTypeInfo(statTypeInfo, trans.bc);
						if (!NORMETOArray.NotNullOrEmpty(billCodeIndexes)) continue;
						foreach (int billCodeIndex in billCodeIndexes)
						{
							// The cast needs the slot to already hold a boxed long, as left by the
							// default values set before this call.
							long oldValue = (long)Stats.values[billCodeIndex];
							long newValue = trans.Quantity;
							long transSum = oldValue + newValue;
							Stats.values[billCodeIndex] = transSum;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the period has no records. With no locid it returns a copy of all
		/// records. With a locid it returns the records for that location plus the records whose
		/// location is null, or null when neither search finds any.
		/// </summary>
		private List<Record> getRecListForLocid(int? locid)
		{
			if (!ValneVo.NotNullOrEmpty(RecList)) return null;
			List<Record> tempRecList = null;
			if (locid != null)
			{
				tempRecList = new List<Record>();
				bool wasFound = true;
				// Sorts this period's own record list in place, using the same comparer that the
				// two searches below use.
				ValneVo.Sort(ref recList, Record.CompareLocid());
				// Probe record with locid in its third slot; wasFound is passed along but not read
				// afterwards.
				List<Record> matchingRecBills1 = ValneVo.SearchList_GetAllMatching<Record>(new Record(null, null, locid), RecList, Record.CompareLocid(), ref wasFound);
				if (ValneVo.NotNullOrEmpty(matchingRecBills1)) tempRecList.AddRange(matchingRecBills1);
				// Probe with a null location, so records that carry no location are included for
				// every locid.
				List<Record> matchingRecBills2 = ValneVo.SearchList_GetAllMatching<Record>(new Record(null, null, null), RecList, Record.CompareLocid(), ref wasFound);
				if (ValneVo.NotNullOrEmpty(matchingRecBills2)) tempRecList.AddRange(matchingRecBills2);
				if (!ValneVo.NotNullOrEmpty(tempRecList)) return null;
			}
			else tempRecList = new List<Record>(RecList);
			return tempRecList;
		}

		/// <summary>
		/// Merges column values first, then temp values (last flag true), then lets Stats combine
		/// the temp values into the columns; the isTotal flag is passed through to both merges.
		/// </summary>
		private void addStats(Stats subStats, ref object[] values, ref object[] tempValues, Stats.StatTypeInfo statTypeInfo, bool isTotal)
		{
			Stats.addStats(statTypeInfo.columnNames, statTypeInfo.columnTypes, statTypeInfo.ignoreIndexes, ref values, subStats.values, isTotal, false);
			Stats.addStats(statTypeInfo.tempValueNames, statTypeInfo.tempValueTypes, null, ref tempValues, subStats.tempValues, isTotal, true);
			Stats.addTempValues(statTypeInfo, subStats, values, tempValues);
		}

		/// <summary>
		/// Returns null for a null or empty list. Otherwise it starts from defaults and adds each
		/// period's stats with the total flag set.
		/// </summary>
		public static Stats getTotalStatsForDates(List<RecordPeriod> dateList, Stats.StatTypeInfo statTypeInfo)
		{
			if (!ValneVo.NotNullOrEmpty(dateList)) return null;
			Stats stats = new Stats();
			stats.setDefaultValues(statTypeInfo);
			foreach (RecordPeriod date in dateList) stats.addStats(date.Stats, ref stats.values, ref stats.tempValues, statTypeInfo, true);
			return stats;
		}

		/// <summary>
		/// Gathers, for each period coarser than type, its descendants at exactly that level.
		/// Periods already at or below the level add nothing. Example: Year (2) to Day (5): 5-2=3,
		/// so it recurses over the months; 5-3=2, so over the weeks; 5-4=1, so each week's day list
		/// is added.
		/// </summary>
		public static List<RecordPeriod> getDatesForType(List<RecordPeriod> dateList, Type type)
		{
			List<RecordPeriod> retDateList = new List<RecordPeriod>();
			foreach (RecordPeriod date in dateList)
			{
				if (date.type.Value < type) retDateList.AddRange(getDatesForType(date, type));
			}
			return retDateList;
		}

		public static List<RecordPeriod> getDatesForType(RecordPeriod date, Type type)
		{
			// At exactly one level above, this returns the period's own DateList, not a copy, so
			// changes to the result change the tree.
			if (type - date.type.Value == 1) return date.DateList;
			else return getDatesForType(date.DateList, type);
		}

		/// <summary>
		/// Writes one sheet to fileName. A Copy audit entry is recorded only when outputFile
		/// reports a valid stream. Any exception is caught and shown in a message box instead of
		/// being passed to the caller.
		/// </summary>
		public static void ToExcel(string fileName, string sheetName, Stats.StatTypeInfo statTypeInfo, List<RecordPeriod> dateList, Stats totalStats, DateTime? startDate, DateTime? endDate, AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			try
			{
				ExcelWorkbook excelWb = new ExcelWorkbook();
				createSheetDataTable(sheetName, excelWb, statTypeInfo, dateList, totalStats, startDate, endDate);
				bool isValidStreamFile = false;
				excelWb.outputFile(fileName, out isValidStreamFile);
				if (isValidStreamFile) AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to Excel file");
			}
			catch (Exception)
			{
				MessageBox.Show("Failed to export excel file. Please verify that the file location is valid and that the application/user has permissions to export to the selected folder.", "Excel Export");
			}
		}

		private static void createSheetDataTable(string sheetName, ExcelWorkbook excelWb, Stats.StatTypeInfo statTypeInfo, List<RecordPeriod> dateList, Stats totalStats, DateTime? startDate, DateTime? endDate)
		{
			List<List<ICellStyle>> dataCellStyles = null;
			DataTable dataTable = convertToDataTable(sheetName, excelWb, statTypeInfo, dateList, totalStats, ref dataCellStyles);
			excelWb.addSheet(dataTable, sheetName, dataCellStyles, startDate, endDate);
		}

		/// <summary>
		/// Builds one string column per stat name, preceded by a label column when the first period
		/// is not Main. It then adds one row per period and a TOTAL row. The label format and the
		/// total row's layout both follow the first period's type, so every period in the list is
		/// treated as having that type.
		/// </summary>
		private static DataTable convertToDataTable(string sheetName, ExcelWorkbook excelWb, Stats.StatTypeInfo statTypeInfo, List<RecordPeriod> dateList, Stats totalStats, ref List<List<ICellStyle>> formatArray)
		{
			ICellStyle dCellStyle = createCellStyle(excelWb.Workbook);
			ICellStyle pCellStyle = createCellStyle(excelWb.Workbook);
			ICellStyle tCellStyle = createCellStyle(excelWb.Workbook);
			ICellStyle fCellStyle = createCellStyle(excelWb.Workbook);
			formatArray = new List<List<ICellStyle>>();
			DataTable dataTable = new DataTable(excelWb.escapeSheetName(sheetName));
			List<DataColumn> columnList = new List<DataColumn>();
			string startTimeFormat = null;
			if (ValneVo.NotNullOrEmpty(dateList))
			{
				if (!dateList[0].type.Value.Equals(Type.Main))
				{
					columnList.Add(new DataColumn(dateList[0].type.Value.ToString(), typeof(System.String)));
					// A Year shows as a four-digit year, a Month as its abbreviated name in the
					// current culture, and a Week or Day as its start date.
					if (dateList[0].type.Value.Equals(Type.Year)) startTimeFormat = "yyyy";
					else if (dateList[0].type.Value.Equals(Type.Month)) startTimeFormat = "MMM";
					else if (dateList[0].type.Value.Equals(Type.Week) || dateList[0].type.Value.Equals(Type.Day)) startTimeFormat = "yyyy-MM-dd";
				}
			}
			for (int x = 0; x < statTypeInfo.columnNames.Length; x++) columnList.Add(new DataColumn(statTypeInfo.columnNames[x], typeof(System.String)));
			DataColumn[] columns = columnList.ToArray();
			dataTable.Columns.AddRange(columns);
			int[] startCellalignmentCenterIndexes = new int[] { };
			// dateList must be non-null here, even though the header block above tolerates null.
			foreach (RecordPeriod date in dateList)
			{
				object[] dataRow = null;
				if (!date.type.Equals(Type.Main))
				{
					List<object[]> startEndRowArrayList = new List<object[]>();
					// Labels come from the start time only, which must have a value.
					string[] startEndRow = new string[] { date.startEndDate.startTime.Value.ToString(startTimeFormat) };
					string[] stringValues = date.Stats.getStringValues(statTypeInfo);
					startEndRowArrayList.Add(startEndRow);
					startEndRowArrayList.Add(stringValues);
					dataRow = NORMETOArray.CombineArrays(startEndRowArrayList);
				}
				else dataRow = date.Stats.getStringValues(statTypeInfo);
				List<ICellStyle> dataCellStyles = ValneVo.getListWithNull<ICellStyle>(dataRow.Length);
				ValneVo.fillListWithObj(dataCellStyles, dCellStyle, startCellalignmentCenterIndexes);
				formatArray.Add(dataCellStyles);
				dataTable.Rows.Add(dataRow);
			}
			// The total row is added only when the list is non-empty and its first period has a
			// type.
			Type? propWarningType = null;
			if (ValneVo.NotNullOrEmpty(dateList))
			{
				if (dateList[0].type.HasValue) propWarningType = dateList[0].type;
			}
			if (propWarningType != null)
			{
				object[] propWarningDataRow = null;
				if (!propWarningType.Value.Equals(Type.Main))
				{
					List<object[]> propWarningTotalsArrayList = new List<object[]>();
					string[] propWarningTotalText = new string[] { "TOTAL" };
					string[] propWarningTotalValues = totalStats.getStringValues(statTypeInfo);
					propWarningTotalsArrayList.Add(propWarningTotalText);
					propWarningTotalsArrayList.Add(propWarningTotalValues);
					propWarningDataRow = NORMETOArray.CombineArrays(propWarningTotalsArrayList);
				}
				else
				{
					propWarningDataRow = totalStats.getStringValues(statTypeInfo);
					// With no label column, the first stat cell is overwritten by the text TOTAL.
					propWarningDataRow[0] = "TOTAL";
				}
				List<ICellStyle> propWarningCellStyles = ValneVo.getListWithNull<ICellStyle>(propWarningDataRow.Length);
				ValneVo.fillListWithObj(propWarningCellStyles, dCellStyle, startCellalignmentCenterIndexes);
				formatArray.Add(propWarningCellStyles);
				dataTable.Rows.Add(propWarningDataRow);
			}
			return dataTable;
		}

		/// <summary>
		/// Returns a new cell style that uses a new bold font from the same workbook.
		/// </summary>
		private static ICellStyle createCellStyle(IWorkbook workbook)
		{
			ICellStyle dateTimeCellStyle = workbook.CreateCellStyle();
			IFont boldFont = workbook.CreateFont();
			boldFont.Boldweight = (short)FontBoldWeight.Bold;
			dateTimeCellStyle.SetFont(boldFont);
			dateTimeCellStyle.SetFont(boldFont);
			return dateTimeCellStyle;
		}
		#endregion

		#region Member Variables
		#region Sub Classes
		#endregion

		#region "Members"
		/// <summary>
		/// Comparer caches filled by the matching CompareDateTimeStartEnd getters below.
		/// </summary>
		[NonSerialized]
		private static IComparer<RecordPeriod> DateTimeStartEndYearComparer = null;
		[NonSerialized]
		private static IComparer<RecordPeriod> DateTimeStartEndMonthComparer = null;
		[NonSerialized]
		private static IComparer<RecordPeriod> DateTimeStartEndWeekComparer = null;
		[NonSerialized]
		private static IComparer<RecordPeriod> TimeDateTimeStartEndDayComparer = null;
		#endregion

		#region How Data WIll Be Grouped
		/// <summary>
		/// Both bounds are wrapped together; the comparers and the Excel labels read this field.
		/// </summary>
		public DateTimeStartEnd_Record startEndDate;
		/// <summary>
		/// Nullable because the single-argument constructor leaves it unset.
		/// </summary>
		public Type? type;
		/// <summary>
		/// Child periods one level finer; a Day has no children to walk.
		/// </summary>
		public List<RecordPeriod> dateList;
		#endregion

		#region Stats
		public Stats stats;
		#endregion

		#region Data List
		/// <summary>
		/// Records of this period; getRecListForLocid sorts this list in place.
		/// </summary>
		public List<Record> recList;
		public List<Record> beforeDateRecList;
		#endregion
		#endregion

		#region "Properties"
		public List<RecordPeriod> DateList
		{
			get { return dateList; }
			set { dateList = value; }
		}

		public Stats Stats
		{
			get { return stats; }
			set { stats = value; }
		}

		public List<Record> RecList
		{
			get { return recList; }
			set { recList = value; }
		}
		#endregion

		#region "Actionners"

		#region "Getters"
		/// <summary>
		/// The four getters below create their helper on first call and return the same cached
		/// instance afterwards.
		/// </summary>
		public static IComparer<RecordPeriod> CompareDateTimeStartEndYear()
		{
			if (DateTimeStartEndYearComparer == null) DateTimeStartEndYearComparer = new CompareTimeDateTimeStartEnd_Year_Helper();
			return DateTimeStartEndYearComparer;
		}

		public static IComparer<RecordPeriod> CompareDateTimeStartEndMonth()
		{
			if (DateTimeStartEndMonthComparer == null) DateTimeStartEndMonthComparer = new CompareTimeDateTimeStartEnd_Month_Helper();
			return DateTimeStartEndMonthComparer;
		}

		public static IComparer<RecordPeriod> CompareDateTimeStartEndWeek()
		{
			if (DateTimeStartEndWeekComparer == null) DateTimeStartEndWeekComparer = new CompareTimeDateTimeStartEnd_Week_Helper();
			return DateTimeStartEndWeekComparer;
		}

		public static IComparer<RecordPeriod> CompareDateTimeStartEndDay()
		{
			if (TimeDateTimeStartEndDayComparer == null) TimeDateTimeStartEndDayComparer = new CompareTimeDateTimeStartEnd_Day_Helper();
			return TimeDateTimeStartEndDayComparer;
		}
		#endregion

		#region "Setters"
		#endregion
		#endregion
	}
}
