/*
 * Runs the report screen's long jobs: a full report run, a refresh of the last results, and an
 * Excel export, plus a reset. Each command copies the current selections out of CriteriaViewModel
 * and checks them. It then fills a DoctorReportCardTaskData with those selections, a work delegate
 * and a completion callback, and hands it to DoctorReportCardTask.runTask. The callbacks check for
 * cancellation, then set ReportData, TaskData and Status through the dispatcher captured at
 * construction. Refresh reads its lists from ReportData, and export needs both ReportData and
 * TaskData, so a completed run comes before either. Reset clears both and ends the adjustment mode
 * that a run begins.
 */
using NORMETO_WPF_UI.Method_Classes;
using NORMETO_WPF_UI.ViewModels;
using NORMETO_WPF_UI.Views;
using Itenso.TimePeriod;
using System;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using normeto.libs;
using normeto.opti.utilities;
using ElteVel;
using VelteRix;

namespace ZendeNo.ViewModels
{
    public class ReportViewModel : ViewModelBase
    {
        /// <summary>
        /// The commands set a Processing value when they start work, and the callbacks set the
        /// matching Completed or Cancelled value. Idle is the first member, so it is the value
        /// _status holds before any command runs.
        /// </summary>
        public enum ProcessingStatus
        {
            Idle,
            ExportCancelled,
            ExportCompleted,
            ExportProcessing,
            ReportCancelled,
            ReportCompleted,
            ReportProcessing,
            RunningReportRefresh,
        }

        private CriteriaViewModel _criteriaViewModel;
        private ProgressView _progressView;

        /// <summary>
        /// Result of the last successful run or refresh. It is set back to null when a new full run
        /// starts and when Reset is called.
        /// </summary>
        private ReportDataModel _reportData;
        private ProcessingStatus _status;
        /// <summary>
        /// Task data of the last successful run or refresh, and only RunReportCompleted assigns it
        /// a non-null value. Export requires its ReportData and writes its DataTable.
        /// </summary>
        private DoctorReportCardTaskData _taskData;

        /// <summary>
        /// Captured when the view model is built. The completion callbacks apply their results
        /// through it rather than on whatever thread the task calls them from.
        /// </summary>
        private Dispatcher dispatcher = UIHelper.MainThreadDispatcher;

        public ReportViewModel()
        {
            _criteriaViewModel = new CriteriaViewModel();
        }

        public CriteriaViewModel CriteriaViewModel
        {
            get
            {
                return _criteriaViewModel;
            }
            private set
            {
                SetField(ref _criteriaViewModel, value);
            }
        }

        public ProgressView ProgressView
        {
            get
            {
                return _progressView;
            }
            set
            {
                SetField(ref _progressView, value);
            }
        }

        public ReportDataModel ReportData
        {
            get
            {
                return _reportData;
            }
            private set
            {
                SetField(ref _reportData, value);
            }
        }

        public ProcessingStatus Status
        {
            get
            {
                return _status;
            }
            private set
            {
                SetField(ref _status, value);
            }
        }

        public DoctorReportCardTaskData TaskData
        {
            get
            {
                return _taskData;
            }
            private set
            {
                SetField(ref _taskData, value);
            }
        }

        /// <summary>
        /// The getter builds a new RelayCommand on each access. Every selection is copied into a
        /// local list before validation, so later changes to the criteria do not affect this run.
        /// </summary>
        public ICommand RunReportCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    Status = ProcessingStatus.ReportProcessing;

                    CriteriaViewModel critVM = CriteriaViewModel;
                    List<DateTimeStartEnd> dateRangeStartEnds = CriteriaViewModel.DateRangesSelected.ToList();
                    List<EmployeeEntityWrapper> employeeEntityWrappers = CriteriaViewModel.EmployeesSelected.ToList();
                    List<NORMETOLocation> locations = CriteriaViewModel.LocationsSelected.ToList();
                    List<DataField> dataFields = CriteriaViewModel.GetAllSelectedDataFields();

                    // The "start", "end 1" and "end 2" TempLog entries record which exit each
                    // command took: the guard or the normal end.
                    TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr(), "start" ) );

                    // The command returns unless at least one data field and at least one date
                    // range are selected, plus an employee or a location. For example, fields and
                    // a range with no employees but two locations go ahead. Fields and a range
                    // with neither employees nor locations return here.
                    if(!ValneVo.NotNullOrEmpty(dataFields) ||
                       !ValneVo.NotNullOrEmpty(dateRangeStartEnds) ||
                       (!ValneVo.NotNullOrEmpty(employeeEntityWrappers) && !ValneVo.NotNullOrEmpty(locations))
                    )
                        {
                        TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end 1"));
                        return;
                    }

                    // Clearing both results before starting means ExportToExcelCommand returns at
                    // its guard until this run completes.
                    ReportData = null;
                    TaskData = null;

                    // The criteria stay in adjustment mode after the run; Reset calls
                    // EndAdjustmentMode to leave it.
                    critVM.BeginAdjustmentMode();

                    //-----------------------------------
                    //--Get a list of exact dates required,
                    //--because the user selected a date range option (such as Today, This past week, etc.)
                    //-----------------------------------

                    TimePeriodCollection combinedTimePeriod = new TimePeriodCollection();
                    // Widens each selected range to whole days, starting at 00:00:00.000 of its
                    // first day and ending at 23:59:59.999 of its last. Both startTime and endTime
                    // must hold values, because .Value is read on each.
                    foreach(DateTimeStartEnd dateStartEnd in dateRangeStartEnds)
                    {
                        DateTime startDateTime = new DateTime(dateStartEnd.startTime.Value.Year,
                                                               dateStartEnd.startTime.Value.Month,
                                                               dateStartEnd.startTime.Value.Day,
                                                               0, 0, 0, 0);

                        DateTime endDateTime = new DateTime(dateStartEnd.endTime.Value.Year,
                                                             dateStartEnd.endTime.Value.Month,
                                                             dateStartEnd.endTime.Value.Day,
                                                             23, 59, 59, 999);

                        combinedTimePeriod.Add(new TimeRange(startDateTime, endDateTime));
                    }

                    // The Itenso combiner merges overlapping periods, and the selected list is
                    // replaced with the merged result. For example, day 1 to day 3 and day 3 to
                    // day 5 widen into two overlapping ranges. They become one range from day 1
                    // 00:00 to day 5 23:59:59.999.
                    TimePeriodCombiner<TimeRange> combiner = new TimePeriodCombiner<TimeRange>();
                    ITimePeriodCollection periods = combiner.CombinePeriods(combinedTimePeriod);
                    dateRangeStartEnds.Clear();
                    foreach(ITimePeriod period in periods)
                    {
                        dateRangeStartEnds.Add(new DateTimeStartEnd(period.Start, period.End));
                    }

                    //-----------------------------------
                    //--Start the action necessary to actually generate the report:
                    //-----------------------------------

                    DoctorReportCardTask task = new DoctorReportCardTask(true);
                    // The task receives the merged dateRangeStartEnds, not the raw selection.
                    // runReport does the work and RunReportCompleted receives the result.
                    DoctorReportCardTaskData data = new DoctorReportCardTaskData(DoctorReportCardTask.runReport,
                                                                            RunReportCompleted,
                                                                            DoctorReportCardTask.TaskType.RunReport,
                                                                            true,
                                                                            null,
                                                                            employeeEntityWrappers,
                                                                            locations,
                                                                            dateRangeStartEnds,
                                                                            dataFields,
                                                                            critVM.TimePeriodSelected);

                    // Besides the selected subsets, the task gets the full provider and location
                    // lists, and the ProgressView in ctrlList.
                    data.docEmpList = critVM.Providers.ToList();
                    data.locList = critVM.Locations.ToList();
                    data.ctrlList = new List<object>() { ProgressView };

                    //-----------------------------------
                    //--With UI-Threading, call the specified function from the view-model:
                    //-----------------------------------

                    task.runTask(data);
                    TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end 2"));
                });
            }
        }

        /// <summary>
        /// Regenerates report data with generateReportData, starting from the existing ReportData
        /// instead of a fresh run. The only check is that a data field is selected. Date ranges
        /// pass through as selected, without the whole-day widening and merging that
        /// RunReportCommand applies. ReportData must be non-null here, because its lists are read
        /// below.
        /// </summary>
        public ICommand RunReportRefreshCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    Status = ProcessingStatus.RunningReportRefresh;

                    ReportDataModel rptData = ReportData;

                    CriteriaViewModel critVM = this.CriteriaViewModel;
                    List<DateTimeStartEnd> dateRangeStartEnds = CriteriaViewModel.DateRangesSelected.ToList();
                    List<EmployeeEntityWrapper> employeeEntityWrappers = CriteriaViewModel.EmployeesSelected.ToList();
                    List<NORMETOLocation> locations = CriteriaViewModel.LocationsSelected.ToList();
                    List<DataField> dataFields = CriteriaViewModel.GetAllSelectedDataFields();

                    TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr(), "start" ) );

                    if(!ValneVo.NotNullOrEmpty(dataFields))
                        {
                        TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end 1"));
                        return;
                    }

                    //-----------------------------------
                    //--Start the action necessary to actually generate the report using the data model:
                    //-----------------------------------

                    DoctorReportCardTask task = new DoctorReportCardTask(true);
                    DoctorReportCardTaskData data = new DoctorReportCardTaskData(DoctorReportCardTask.generateReportData,
                                                                            RunReportCompleted,
                                                                            DoctorReportCardTask.TaskType.GenerateReportData,
                                                                            true,
                                                                            null,
                                                                            employeeEntityWrappers,
                                                                            locations,
                                                                            dateRangeStartEnds,
                                                                            dataFields,
                                                                            critVM.TimePeriodSelected);

                    data.docEmpList = critVM.Providers.ToList();
                    data.locList = critVM.Locations.ToList();
                    // Carries over the lists from the previous result and copies the whole model
                    // into the new task data. The refresh finishes through RunReportCompleted, the
                    // same callback as a full run.
                    data.billGroupStrList = rptData.billGroupStrList;
                    data.insurance_insidSorted_list = rptData.insurance_insidSorted_list;
                    data.schedIncrementInMinutes = rptData.schedIncrementInMinutes;
                    data.apptTypes = rptData.apptTypes;
                    data.ReportData.CopyFrom(rptData);
                    data.ctrlList = new List<object>() { ProgressView };

                    //-----------------------------------
                    //--With UI-Threading, call the specified function from the view-model:
                    //-----------------------------------

                    task.runTask(data);
                    TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end 2"));
                });
            }
        }

        /// <summary>
        /// Status changes only after the guard passes, so a rejected export leaves the status as it
        /// was. The guard needs ReportData, TaskData with its own ReportData, and at least one
        /// selected data field.
        /// </summary>
        public ICommand ExportToExcelCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    ReportDataModel rptData = ReportData;

                    CriteriaViewModel critVM = CriteriaViewModel;
                    List<DateTimeStartEnd> dateRangeStartEnds = CriteriaViewModel.DateRangesSelected.ToList();
                    List<EmployeeEntityWrapper> employeeEntityWrappers = CriteriaViewModel.EmployeesSelected.ToList();
                    List<NORMETOLocation> locations = CriteriaViewModel.LocationsSelected.ToList();

                    TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
                    //Report data must not be null and there must be at least one field to export!
                    if(ReportData == null || 
                       TaskData?.ReportData == null ||
                       critVM.GetAllSelectedDataFields().Count < 1)
                        {
                        TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end 1"));
                        return;
                    }

                    Status = ProcessingStatus.ExportProcessing;

                    //-----------------------------------
                    //--Start the action necessary to actually export the report data model to excel:
                    //-----------------------------------

                    DoctorReportCardTask task = new DoctorReportCardTask(true);
                    DoctorReportCardTaskData data = new DoctorReportCardTaskData(DoctorReportCardTask.ExportDataTableToExcel,
                                                                            ExportToExcelCompleted,
                                                                            DoctorReportCardTask.TaskType.ExportResultsToExcel,
                                                                            true,
                                                                            null,
                                                                            employeeEntityWrappers,
                                                                            locations,
                                                                            dateRangeStartEnds,
                                                                            critVM.GetAllSelectedDataFields(),
                                                                            critVM.TimePeriodSelected);

                    // The export takes the DataTable produced by the last run from TaskData. It
                    // also copies the same lists and model from ReportData that a refresh uses.
                    data.DataTable = TaskData.DataTable;
                    data.docEmpList = critVM.Providers.ToList();
                    data.locList = critVM.Locations.ToList();
                    data.billGroupStrList = rptData.billGroupStrList;
                    data.insurance_insidSorted_list = rptData.insurance_insidSorted_list;
                    data.schedIncrementInMinutes = rptData.schedIncrementInMinutes;
                    data.apptTypes = rptData.apptTypes;
                    data.ReportData.CopyFrom(rptData);
                    data.ctrlList = new List<object>() { ProgressView };

                    //-----------------------------------
                    //--With UI-Threading, call the specified function from the view-model:
                    //-----------------------------------

                    task.runTask(data);
                    TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end 2"));
                });
            }
        }

        /// <summary>
        /// Asks for confirmation first. Only a return of 1 from ShowBox goes on to Reset; any other
        /// value leaves the report as it is.
        /// </summary>
        public ICommand ResetCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    //-----------------------------------
                    //--Allow the user to avoid this whole wipe
                    //--by canceling out of the message-box:
                    //-----------------------------------

                    int len = CustomMessageBox.ShowBox("Are you sure you want to reset the report?",
                                                        "Resetting the report will clear data and allow you to modify all settings again. However, re-running the full report can take some time. Are you sure you want to reset the report?",
                                                        new string[] { "Yes", "No" },
                                                        2);

                    //no
                    if(len != 1)
                    {
                        return;
                    }

                    Reset();
                });
            }
        }

        /// <summary>
        /// Can be called directly without the prompt. After it runs, export returns at its guard
        /// until a new run completes. EndAdjustmentMode leaves the adjustment mode that
        /// RunReportCommand began.
        /// </summary>
        public void Reset()
        {
            ReportData = null;
            TaskData = null;

            //Reset was likely triggered on purpose by the doctor familiar with this software.
            //However in rare cases, Reset is triggered simply for cleanup purposes like
            //if the the application should be reset. In that case, there is no worries about the
            //last performed criteria being in "Adjustment Mode."
            CriteriaViewModel.EndAdjustmentMode();
        }

        /// <summary>
        /// Callback for both a full run and a refresh. A null argument, one that is not a
        /// DoctorReportCardTaskData, or a cancelled threadWrap sets ReportCancelled and leaves
        /// ReportData and TaskData as they are. The null test comes first so threadWrap is never
        /// read on null. Otherwise, on the stored dispatcher, it converts the task data with
        /// ToReportData and keeps the task data itself for export. Only then does it set
        /// ReportCompleted.
        /// </summary>
        private void RunReportCompleted(NORMETOTaskData taskData)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if((taskData == null) || (taskData as DoctorReportCardTaskData == null) || (taskData.threadWrap.cancelled()))
            {
                Status = ProcessingStatus.ReportCancelled;
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end 1"));
                return;
            }

            //reassign the UI thread using the main thread stored for when the XAML initialized:
            UIHelper.UIThreadInvokeSync_WPF(dispatcher, () =>
            {
                DoctorReportCardTaskData data = taskData as DoctorReportCardTaskData;
                ReportData = data.ToReportData();
                TaskData = data;
                Status = ProcessingStatus.ReportCompleted;
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end 2"));
            });
        }

        /// <summary>
        /// Uses the same cancellation check as RunReportCompleted, setting ExportCancelled. On
        /// success, the workbook is written only when the task produced one, but Status becomes
        /// ExportCompleted even when excelWb is null.
        /// </summary>
        private void ExportToExcelCompleted(NORMETOTaskData taskData)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if((taskData == null) || (taskData as DoctorReportCardTaskData == null) || (taskData.threadWrap.cancelled()))
            {
                Status = ProcessingStatus.ExportCancelled;
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end 1"));
                return;
            }

            //reassign the UI thread using the main thread stored for when the XAML initialized:
            UIHelper.UIThreadInvokeSync_WPF(dispatcher, () =>
            {
                DoctorReportCardTaskData data = taskData as DoctorReportCardTaskData;

                if(data.excelWb != null)
                {
                    // hh is a 12-hour field with no AM/PM marker. For example, 3:07:09 in the
                    // afternoon on day 5 of month 4 yields a name ending in 04_05_, then the year,
                    // then _03_07_09.
                    string fileName = "DrReportCard_CompareResults_" + DateTime.Now.ToString("MM_dd_yyyy_hh_mm_ss");
                    data.excelWb.outputFile(fileName);
                }
                Status = ProcessingStatus.ExportCompleted;
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end 2"));
            });
        }
    }
}
