using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using Insight3;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 003 Reports tab (repPage, as MainPage.createPage builds it): Run opens every catalogue entry's report form
    // (repPage.open) but those whose report class stands nowhere in the tree (README).
    public class ReportsTabTests
    {
        static readonly Report.ReportType[] missing = {
            Report.ReportType.Referrals, Report.ReportType.InsuranceGroupVolumeDoc, Report.ReportType.PatientInsurance,
            Report.ReportType.Registry, Report.ReportType.ABBAnalyze, Report.ReportType.Daily, Report.ReportType.MultiDay,
            Report.ReportType.HighestRevenuePatients, Report.ReportType.EmployeeSales, Report.ReportType.BillingService,
            Report.ReportType.OrdersUpload, Report.ReportType.TransformingClinicalPracticeInit, Report.ReportType.DataCompletion,
            Report.ReportType.CriticalCriteria, Report.ReportType.MedicalRecordsChangeLog, Report.ReportType.AssignedInvoice,
            Report.ReportType.ProfitKeeperDetails, Report.ReportType.ProfitKeeperSummary, Report.ReportType.ProfitKeeperTotals };

        [Fact]
        public void EveryReportEntryOpensItsForm()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            repPage page = new repPage(admin, new MenuHolder());
            MethodInfo open = typeof(repPage).GetMethod("open", BindingFlags.Instance | BindingFlags.NonPublic);
            DateTime day = new DateTime(2031, 1, 6);
            List<string> failed = new List<string>();
            foreach (Report report in Report.GetReports().ToList())
            {
                // Run opens these two itself: the WPF Doctor Report Card and the audit-log viewer.
                if (report.reportType == Report.ReportType.DoctorReportCard || report.reportType == Report.ReportType.UserLog) continue;
                Form form = null;
                try { form = (Form)open.Invoke(page, new object[] { report.reportType, day, day }); }
                catch (TargetInvocationException ex) { failed.Add(report.Name + ": " + ex.InnerException); continue; }
                if ((form == null) != missing.Contains(report.reportType)) failed.Add(report.Name + (form == null ? ": not opened" : ": opened"));
                if (form != null) { form.Hide(); Application.DoEvents(); form.Dispose(); }
            }
            page.Dispose();
            Assert.True(failed.Count == 0, string.Join("\n", failed));
        }
    }
}
