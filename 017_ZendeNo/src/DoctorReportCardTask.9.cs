/*
 * Defines the task kinds for the doctor report card task and the data object that carries one
 * run's selections, gathered lookup data, per-employee and per-location result wrappers, and
 * outputs. The constructor stores only the caller's selections, and the remaining public fields
 * are not set in this class. ToReportData overlays four of those fields onto a copy of ReportData.
 * ToReportDataTable flattens the employee and location wrappers into a DataTable with one row per
 * wrapper and date range, and one column per data field.
 */
using System;
using System.Collections.Generic;
using normeto.libs;
using normeto.opti.utilities;
using Itenso.TimePeriod;
using System.Data;

namespace ZendeNo
{
	public partial class DoctorReportCardTask : NORMETOTask
	{
		public enum TaskType
		{
			RunReport = 0,
			RetrieveData = 1,
			GenerateReportData = 2,
			ExportResultsToExcel = 3
		};		
	}

	public class DoctorReportCardTaskData : NORMETOTaskData
	{
		public DoctorReportCardTask.TaskType taskType;

		public List<EmployeeEntityWrapper> selEmpEntityWrapList;
		public List<NORMETOLocation> selLocList;

		public List<DateTimeStartEnd> dateTimeStartEndList;

		public List<DataField> dataCategoryList;

		public TimePeriod dataDateSplitTimePeriod;

		/// <summary>
		/// Defaults to 15 unless reassigned, and ToReportData copies this value into the report
		/// data.
		/// </summary>
		public int schedIncrementInMinutes = 15;

		public List<Employee> docEmpList;
		public List<NORMETOLocation> locList;
		public ScheduleApptType[] apptTypes;
		public List<string> billGroupStrList;

		public List<Insurance> insurance_insidSorted_list;

		public List<DateRangeDefinition> dateRangeDefinitionList;
		/// <summary>
		/// Getter-only and created once per instance, so ToReportData works on a copy of it rather
		/// than handing this object out.
		/// </summary>
		public ReportDataModel ReportData { get; } = new ReportDataModel();
		

		public List<EmployeeEntityDataWrapper> empDataWrap_empidSorted_list;
		public List<LocationDataWrapper> locDataWrap_locidSorted_list;

		public DataTable DataTable;
		public Export.ExcelWorkbook excelWb;

		public DoctorReportCardTaskData(
			TaskAction		taskAction,
			TaskCompleted	taskCompleted,
			DoctorReportCardTask.TaskType taskType,
			bool			async,
			
			List<object>	ctrlList,

			//parameters
			List<EmployeeEntityWrapper> selEmpEntityWrapList, 
			List<NORMETOLocation> locList,
			
			List<DateTimeStartEnd> dateTimeStartEndList,

			//what data to capture in dateRange
			List<DataField> dataFields,
			
			TimePeriod dataDateSplitTimePeriod
			)
			: base(taskAction, taskCompleted, null, false, async, false, ctrlList)
		{
			this.taskType = taskType;
			this.async = async;

			this.selEmpEntityWrapList = selEmpEntityWrapList;
			// The constructor's locList parameter goes into selLocList, not into the locList
			// field, which stays unset here.
			this.selLocList = locList;

			this.dateTimeStartEndList = dateTimeStartEndList;
			// The stored field list decides the data columns and their order in ToReportDataTable.
			this.dataCategoryList = dataFields;

			this.dataDateSplitTimePeriod = dataDateSplitTimePeriod;
		}


		

		public ReportDataModel ToReportData()
		{
			// Works on the result of ReportData.Copy() and then assigns four fields from this
			// object, so those fields end up holding the same list and array references as this
			// object.
			var rd = ReportData.Copy();

			rd.billGroupStrList = this.billGroupStrList;
			rd.insurance_insidSorted_list = this.insurance_insidSorted_list;
			rd.schedIncrementInMinutes = this.schedIncrementInMinutes;
			rd.apptTypes = this.apptTypes;

			return rd;
		}

		/// <summary>
		/// Outputs an efficient flattened table
		/// </summary>
		public DataTable ToReportDataTable()
		{
			DataTable dt = new DataTable();
			DataColumn dtc;
			DataRow dtr;

			// A single comparer instance serves as the search key, and its dataField and
			// dateRangeDef are overwritten before every lookup.
			var drwComparer = new DateRangeDataWrapper();

			var localDataFieldList = this.dataCategoryList;			

			// If either check fails, a table with no columns and no rows is returned.
			if (!ValneVo.NotNullOrEmpty(this.dateRangeDefinitionList)
				|| !ValneVo.NotNullOrEmpty(localDataFieldList))
			{
				return dt;
			}

			// Column layout: 0 is the date range description, 1 is the group, and the data field
			// at index k sits at column k+2. For example, three data fields give five columns.
			dtc = new DataColumn();
			dtc.DataType = typeof(string);
			dtc.ColumnName = "TimePeriod";
			dtc.ReadOnly = true;
			dtc.Unique = false;
			// Add the Column to the DataColumnCollection.
			dt.Columns.Add(dtc);

			dtc = new DataColumn();
			dtc.DataType = typeof(string);
			dtc.ColumnName = "Group";
			dtc.ReadOnly = true;
			dtc.Unique = false;
			// Add the Column to the DataColumnCollection.
			dt.Columns.Add(dtc);

			foreach (DataField df in localDataFieldList)
			{
				dtc = new DataColumn();
				dtc.DataType = typeof(IList<ResultDataWrapper>);
				dtc.ColumnName = df.ToString();
				dtc.ReadOnly = true;
				dtc.Unique = false;
				// Add the Column to the DataColumnCollection.
				dt.Columns.Add(dtc);
			}

			// Employee rows are added first, then location rows, with one row for each wrapper and
			// date range pair. For example, 4 employees and 3 ranges give 12 rows before any
			// location row.
			if (ValneVo.NotNullOrEmpty(this.empDataWrap_empidSorted_list))
			{
				for (int empDataWrapIndex = 0; empDataWrapIndex < this.empDataWrap_empidSorted_list.Count; empDataWrapIndex++)
				{
					for (int dateRangeIndex = 0; dateRangeIndex < this.dateRangeDefinitionList.Count; dateRangeIndex++)
					{
						var edw = this.empDataWrap_empidSorted_list[empDataWrapIndex];
						var drd = this.dateRangeDefinitionList[dateRangeIndex];

						dtr = dt.NewRow();
						dtr[0] = drd.description; //README: hardcoding the inner data
						// Line breaks become " | " so the group text stays on one line, and a null
						// description becomes an empty string.
						dtr[1] = edw.Description_Emp_Loc?.Replace(Environment.NewLine, " | " ) ?? ""; //README: hardcoding the inner data


						for (int dataCategoryIndex = 0; dataCategoryIndex < localDataFieldList.Count; dataCategoryIndex++)
						{
							drwComparer.dataField = localDataFieldList[dataCategoryIndex];
							drwComparer.dateRangeDef = drd;
							
							// Searches the wrapper's list, which its name says is sorted by data
							// category and then range start time, using a comparer built on those
							// same two keys.
							DateRangeDataWrapper drw = ValneVo.SearchList_GetFirstMatching(drwComparer, edw.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
							if (ValneVo.NotNullOrEmpty(drw.resultDataWrap_dataCategoryAndDataNameSorted_list))
							{
								// A new row's cell holds DBNull, so a list is created on first use
								// and the found results are then appended to it.
								if (!(dtr[dataCategoryIndex + 2] is IList<ResultDataWrapper>))
									dtr[dataCategoryIndex + 2] = new List<ResultDataWrapper>();
								var rdwList = dtr[dataCategoryIndex + 2] as IList<ResultDataWrapper>;

								if (rdwList != null)
								{
									for (int rdwIndex = 0; rdwIndex < drw.resultDataWrap_dataCategoryAndDataNameSorted_list.Count; rdwIndex++)
									{
										rdwList.Add(drw.resultDataWrap_dataCategoryAndDataNameSorted_list[rdwIndex]);
									}
								}
							}
						}

						dt.Rows.Add(dtr);
					}
				}
			}

			if (ValneVo.NotNullOrEmpty(this.locDataWrap_locidSorted_list))
			{
				for (int locDataWrapIndex = 0; locDataWrapIndex < this.locDataWrap_locidSorted_list.Count; locDataWrapIndex++)
				{
					for (int dateRangeIndex = 0; dateRangeIndex < this.dateRangeDefinitionList.Count; dateRangeIndex++)
					{
						var ldw = this.locDataWrap_locidSorted_list[locDataWrapIndex];
						var drd = this.dateRangeDefinitionList[dateRangeIndex];

						dtr = dt.NewRow();
						dtr[0] = drd.description; //README: hardcoding the inner data
						// Location rows use the same layout, with the location's name as the
						// group.
						dtr[1] = ldw.loc.name; //README: hardcoding the inner data


						for (int dataCategoryIndex = 0; dataCategoryIndex < localDataFieldList.Count; dataCategoryIndex++)
						{
							drwComparer.dataField = localDataFieldList[dataCategoryIndex];
							drwComparer.dateRangeDef = drd;
							
							DateRangeDataWrapper drw = ValneVo.SearchList_GetFirstMatching(drwComparer, ldw.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
							if (ValneVo.NotNullOrEmpty(drw.resultDataWrap_dataCategoryAndDataNameSorted_list) )
							{
								if (!(dtr[dataCategoryIndex + 2] is IList<ResultDataWrapper>))
									dtr[dataCategoryIndex + 2] = new List<ResultDataWrapper>();
								var rdwList = dtr[dataCategoryIndex + 2] as IList<ResultDataWrapper>;

								if (rdwList != null)
								{
									for (int rdwIndex = 0; rdwIndex < drw.resultDataWrap_dataCategoryAndDataNameSorted_list.Count; rdwIndex++)
									{
										rdwList.Add(drw.resultDataWrap_dataCategoryAndDataNameSorted_list[rdwIndex]);
									}
								}
							}
						}

						dt.Rows.Add(dtr);
					}
				}
			}

			// Data cells whose lookup found no results keep DBNull rather than an empty list.
			return dt;
		}
	}

}
