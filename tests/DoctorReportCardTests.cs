using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;
using ZendeNo;
using ZendeNo.ViewModels;

namespace Crystal.Tests
{
    // 017 Doctor Report Card: the criteria chosen in the report window (CriteriaViewModel: a date range, All
    // Locations, a figure) and the report task started with them as ReportViewModel's Run starts it
    // (DoctorReportCardTask.runReport on a DoctorReportCardTaskData). The view model's completion hands the
    // result back through UIHelper.UIThreadInvokeSync_WPF, which Mono's WindowsBase cannot compile
    // (no Dispatcher.Invoke(Action)), so the test takes the result from the task's own completion.
    public class DoctorReportCardTests
    {
        static void PatientWithExam(NORMETOAdmin admin, string first, char sex, DateTime day)
        {
            Patient pat = new Patient();
            pat.patient_first_name = first;
            pat.patient_last_name = "Card";
            pat.patient_sex = sex;
            pat.birthday = new DateTime(1960, 1, 2);
            int acctid = admin.createPatient(pat, true);
            Assert.True(admin.updateMC(new MedComp(acctid, day.AddHours(9), admin.getCurrentEmpid())));
        }

        static DoctorReportCardTaskData Run(CriteriaViewModel crit, NORMETOTaskData.TaskAction action, DoctorReportCardTask.TaskType type, DoctorReportCardTaskData from)
        {
            ManualResetEvent done = new ManualResetEvent(false);
            // the task keeps its completion weakly, as the view model's own method is kept
            NORMETOTaskData.TaskCompleted completed = d => done.Set();
            DoctorReportCardTaskData data = new DoctorReportCardTaskData(action, completed, type, true, null,
                crit.EmployeesSelected.ToList(), crit.LocationsSelected.ToList(), crit.DateRangesSelected.ToList(),
                crit.GetAllSelectedDataFields(), crit.TimePeriodSelected);
            data.docEmpList = crit.Providers.ToList();
            data.locList = crit.Locations.ToList();
            if (from != null)
            {
                data.DataTable = from.DataTable;
                data.ReportData.CopyFrom(from.ToReportData());
            }
            new DoctorReportCardTask(true).runTask(data);
            Assert.True(done.WaitOne(60000), "the report task did not finish");
            GC.KeepAlive(completed);
            Assert.False(NORMETOErrorTracker.containsFatalError(data.errorTracker), data.errorTracker?.print());
            return data;
        }

        static CriteriaViewModel Criteria(DateTime day)
        {
            CriteriaViewModel crit = new ReportViewModel().CriteriaViewModel;
            crit.DateRangePopupStartDateSelected = day;
            crit.DateRangePopupEndDateSelected = day;
            crit.AddDateRangeCommand.Execute(null);
            crit.LocationPopupLocationSelected = crit.Locations.Single(l => l.locid == -1);
            crit.AddLocationCommand.Execute(null);
            crit.CriteriaGroups.SelectMany(g => g.Criteria).Single(c => c.DataField == DataField.Demographics_NumberOfPatientsBySex).IsSelected = true;
            return crit;
        }

        [Fact]
        public void PatientsExaminedOnTheDayAreCountedBySex()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            // a day of its own, long past (the report reads nothing after today), so that only this test's exams fall on it
            DateTime day = new DateTime(1901, 1, 1).AddDays(new Random().Next(25000));
            PatientWithExam(admin, "Mark", 'M', day);
            PatientWithExam(admin, "Fay", 'F', day);
            PatientWithExam(admin, "Flora", 'F', day);

            DoctorReportCardTaskData data = Run(Criteria(day), DoctorReportCardTask.runReport, DoctorReportCardTask.TaskType.RunReport, null);

            DataRow row = Assert.Single(data.DataTable.Rows.Cast<DataRow>());
            Assert.Equal("All Locations", row["Group"]);
            Assert.Equal(day.ToString("MM/dd/yyyy") + " to " + day.ToString("MM/dd/yyyy"), row["TimePeriod"]);
            ResultDataWrapper bySex = Assert.Single((IList<ResultDataWrapper>)row[DataField.Demographics_NumberOfPatientsBySex.ToString()]);
            Dictionary<string, double> counts = bySex.categoryData_sorted_list.ToDictionary(c => c.code, c => c.doubleValue);
            Assert.Equal(2, counts["F"]);
            Assert.Equal(1, counts["M"]);
            Assert.Equal(0, counts["U"]);
        }

        // 017 Doctor Report Card, Export to Excel: the finished report's table laid out on one sheet as
        // ReportViewModel's Export starts it (DoctorReportCardTask.ExportDataTableToExcel): the headers, then the
        // group's row with each sex and its count.
        [Fact]
        public void ExportedSheetHoldsTheCountsOfTheReport()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            DateTime day = new DateTime(1901, 1, 1).AddDays(new Random().Next(25000));
            PatientWithExam(admin, "Felix", 'M', day);
            CriteriaViewModel crit = Criteria(day);
            DoctorReportCardTaskData report = Run(crit, DoctorReportCardTask.runReport, DoctorReportCardTask.TaskType.RunReport, null);

            DoctorReportCardTaskData export = Run(crit, DoctorReportCardTask.ExportDataTableToExcel, DoctorReportCardTask.TaskType.ExportResultsToExcel, report);

            NPOI.SS.UserModel.ISheet sheet = export.excelWb.Workbook.GetSheetAt(0);
            Func<int, int, string> cell = (r, c) => sheet.GetRow(r)?.GetCell(c)?.ToString();
            Assert.Equal("Time Period", cell(0, 0));
            Assert.Equal("Number of patients by sex", cell(0, 2));
            Assert.Equal("All Locations", cell(1, 1));
            string[] lines = Enumerable.Range(1, 3).Select(r => cell(r, 2) + "=" + cell(r, 3)).ToArray();
            Assert.Equal(new[] { "Female=0", "Male=1", "Unknown=0" }, lines);
        }
    }
}
