/*
 * Builds an Excel workbook for the doctor report card task from its task data. It checks the
 * argument type, logs the start and returns early if the thread wrapper reports cancellation. It
 * then reuses the task's progress tracker or creates one bound to the first ProgressView in the
 * control list. Next it checks that employees or locations, date ranges and data categories are
 * present, records each missing one in the error tracker and log, and stops if any is missing.
 * Otherwise it generates the report data, fills a new workbook from the same task data and stores
 * that workbook on the task data.
 */
using System.Drawing;

using Export;

using normeto.libs;
using normeto.opti.utilities;

using NORMETO_WPF_UI.Views;
using ProgressTracker = NORMETO_WPF_UI.Views.ProgressTracker;

using VelteRix;

namespace ZendeNo
{
    public partial class DoctorReportCardTask : NORMETOTask
    {
        #region exportResultsToExcel

        [System.Obsolete("Use ExportDataTableToExcel() instead.")]
        public static void exportResultsToExcel(NORMETOTaskData data)
        {
            //validate
            if (data == null || !(data is DoctorReportCardTaskData))
            {
                // A null or wrong-typed argument throws a bare exception with no message, before
                // anything is logged.
                throw new System.Exception();
            }
            DoctorReportCardTaskData taskData = (DoctorReportCardTaskData)data;

            string methodStr = "" + NORMETOStackTrace.getTypeAndMethodStr() + "starting";
            NORMETOLog.printToLog(methodStr);

            // Cancellation is checked only here, before any tracker or validation work, so a
            // cancelled run leaves progressTracker as it was.
            if (ThreadWrapper.cancelled(taskData.threadWrap))
            {
                return;
            }

            ProgressTracker progTracker = null;
            // An existing tracker is reused so later steps share one log; a new one is stored back
            // on taskData for the same reason.
            if (taskData.progressTracker == null)
            {
                ProgressView progView = null;
                // Only the first ProgressView found is used; with none, the tracker gets a null
                // view and no view is initialised.
                if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
                {
                    foreach (object obj in taskData.ctrlList)
                    {
                        if (obj is ProgressView)
                        {
                            progView = (ProgressView)obj;
                            break;
                        }
                    }
                }

                progTracker = new ProgressTracker(progView);
                taskData.progressTracker = progTracker;

                if (progView != null)
                {
                    progView.initFromProgressTracker(progTracker, taskData.threadWrap);
                }
            }
            else
            {
                progTracker = (ProgressTracker)taskData.progressTracker;
            }
            progTracker.addLog(methodStr);

            #region check parameters

            // All three checks run before stopping, so every missing parameter is recorded in one
            // pass rather than just the first.
            bool anyResFalse = false;

            // Employees and locations are alternatives: this fails only when both are empty, so no
            // employees but one location still passes.
            if(!ValneVo.NotNullOrEmpty(taskData.selEmpEntityWrapList)
                && !ValneVo.NotNullOrEmpty(taskData.selLocList))
            {
                anyResFalse = true;
                methodStr = "" + NORMETOStackTrace.getTypeAndMethodStr()
                    + "Error: Employee list and Location list are empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, methodStr, true);
                NORMETOLog.printToLog(methodStr, Color.DarkRed);
            }
            if (!ValneVo.NotNullOrEmpty(taskData.dateTimeStartEndList))
            {
                anyResFalse = true;
                methodStr = "" + NORMETOStackTrace.getTypeAndMethodStr()
                    + "Error: Date Range list is empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, methodStr, true);
                NORMETOLog.printToLog(methodStr, Color.DarkRed);
            }
            if (!ValneVo.NotNullOrEmpty(taskData.dataCategoryList))
            {
                anyResFalse = true;
                methodStr = "" + NORMETOStackTrace.getTypeAndMethodStr()
                    + "Error: Data Category list is empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, methodStr, true);
                NORMETOLog.printToLog(methodStr, Color.DarkRed);
            }

            if (anyResFalse)
            {
                methodStr = "" + NORMETOStackTrace.getTypeAndMethodStr()
                    + "Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, methodStr, true);
                NORMETOLog.printToLog(methodStr, Color.DarkRed);
                return;
            }
            #endregion check parameters

            // Report data is generated before the workbook is populated from the same taskData.
            generateReportData(data);

            // auto generate excel
            ExcelWorkbook excelWb = new ExcelWorkbook();
            populateExcelWb(taskData, excelWb);
            // The method returns nothing, so callers get the workbook only through
            // taskData.excelWb.
            taskData.excelWb = excelWb;

            methodStr = "" + NORMETOStackTrace.getTypeAndMethodStr() + "complete";
            progTracker.addLog(methodStr);
            NORMETOLog.printToLog(methodStr);

            return;
        }
        #endregion exportResultsToExcel
    }
}
