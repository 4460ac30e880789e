/*
 * Opens report forms through the Reports page's private open method, called by reflection with a
 * report type and a one-day period, and checks them after their background loading has run. Each
 * test installs a WinForms synchronization context so the forms' background work can post back. It
 * then pumps messages with DoEvents while polling for a sign that loading has ended. The catalogue
 * test expects a form for every entry except the listed types. The other tests seed a day that
 * holds only their own invoice, so the report's totals row reflects just that data.
 */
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
        /// <summary>
        /// Types for which open is expected to return null; the catalogue test fails both when one
        /// of these opens and when any other type does not.
        /// </summary>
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
            // Installed so that background work started by a form can post its completion to this
            // thread, where DoEvents runs it.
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
                // Invoke wraps any exception thrown inside open, so the inner exception is logged
                // and the loop moves on to the next entry.
                try { form = (Form)open.Invoke(page, new object[] { report.reportType, day, day }); }
                catch (TargetInvocationException ex) { failed.Add(report.Name + ": " + ex.InnerException); continue; }
                // Records a failure whenever getting a form and being in the expected-null list
                // disagree.
                if ((form == null) != missing.Contains(report.reportType)) failed.Add(report.Name + (form == null ? ": not opened" : ": opened"));
                // Each opened form is hidden, pumped once and disposed, so forms do not pile up
                // across the catalogue.
                if (form != null) { form.Hide(); Application.DoEvents(); form.Dispose(); }
            }
            page.Dispose();
            // All failures are gathered first, so one run reports every bad entry.
            Assert.True(failed.Count == 0, string.Join("\n", failed));
        }

        /// <summary>
        /// Each call builds a fresh page on the shared admin.
        /// </summary>
        static Form open(Report.ReportType type, DateTime day)
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            repPage page = new repPage(NORMETOAdmin.Admin, new MenuHolder());
            return (Form)typeof(repPage).GetMethod("open", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { type, day, day });
        }

        static void waitFor(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(60);
            // Polls every 20 ms for up to 60 seconds, pumping messages so posted completions can
            // run; the check after the loop reports a timeout.
            while (!done() && DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            Assert.True(done(), "the report did not finish loading");
        }

        // A day with no other invoices, its patient and an invoice of two charges with numeric procedure codes.
        static Invoice invoiceOnAFreeDay(int startYear, out DateTime day)
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            day = new DateTime(startYear, 2, 3);
            while (admin.getInvoices(0, day, day, false, false, out _, out _, out _).Length > 0) day = day.AddDays(1);
            Patient pat = new Patient { patient_first_name = "Grace", patient_last_name = "Hopper", patient_sex = 'F', birthday = new DateTime(1956, 12, 9) };
            int acctid = admin.createPatient(pat, true);
            Invoice inv = new Invoice(0, acctid, day, null, 25000, 0, "", admin.getCurrentEmpid(), 1, false, 0);
            foreach (string proc in new[] { "92004", "92012" })
            {
                // A fresh random code on every run, mapped to the procedure by updateBill, so
                // billing entries from earlier runs are not reused.
                string code = "C" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
                Assert.True(admin.updateBill(new Billing(code, proc, "Eye exam " + proc), null));
                // Two charges of 12500 each add up to the invoice's 25000.
                inv.addRow(new Trans(0, 0, 12500, 0, 0, code, 0, CNIcomponent.makexml("Eye exam", "a") + CNIcomponent.makexml(proc, "b"), 0));
            }
            inv.invoice = admin.createInvs(inv);
            Assert.True(inv.invoice > 0);
            return inv;
        }

        // The Billing Code report's totals row counts the charges and sums their amounts, but not the codes.
        [Fact]
        public void BillingCodeTotalsSumCountsAndAmountsNotCodes()
        {
            invoiceOnAFreeDay(2041, out DateTime day);
            Form rep = open(Report.ReportType.BillingCode, day);
            rep.Hide();
            ComboBox doctors = rep.Controls.OfType<ComboBox>().Single(c => c.Name == "comboBox1");
            // The combo box turning enabled is used as the signal that loading has finished.
            waitFor(() => doctors.Enabled);
            ListView list = rep.Controls.OfType<ListView>().Single(l => l.Name == "listView1");
            ListViewItem totals = list.Items[list.Items.Count - 1];
            Assert.Equal("Totals", totals.SubItems[0].Text);
            Assert.Equal("", totals.SubItems[1].Text);   // Proc Code (184016 for 92004 + 92012 before the mend)
            // Two charges; the amount column shows their sum, 12500 + 12500 = 25000.
            Assert.Equal("2", totals.SubItems[4].Text);  // Quantity
            Assert.Equal(NORMETOAdmin.displayMoney(25000), totals.SubItems[5].Text);
            rep.Close();
        }

        // The Payment report lists the day's payments by employee, with a totals row.
        [Fact]
        public void PaymentReportTotalsTheDaysPayment()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Invoice inv = invoiceOnAFreeDay(2042, out DateTime day);
            while (admin.getTransP(day, day, (string[])null, out _).Length > 0) inv = invoiceOnAFreeDay(day.Year, out day);
            TransP pay = new TransP(0, day, inv.invoice, -5000, 0, 0, 0, "", inv.locid, admin.getCurrentEmpid());
            pay.acctid = inv.acctid;
            pay.transid = admin.createTransP(pay);
            Assert.Equal(0, pay.payInvoice(admin, inv));
            Form rep = open(Report.ReportType.Payment, day);
            rep.Hide();
            ListView list = rep.Controls.OfType<ListView>().Single(l => l.Name == "listView1");
            waitFor(() => list.Items.Count > 0);
            // Two rows: the day's one payment group and the totals row, both showing the same
            // amount.
            Assert.Equal(2, list.Items.Count);
            Assert.Equal(list.Items[0].SubItems[1].Text, list.Items[1].SubItems[1].Text);
            // The -5000 payment shows as text containing 50.00.
            Assert.Contains("50.00", list.Items[1].SubItems[1].Text);
            rep.Close();
        }

        // The Sales report sums the day's charges by bill group, with a totals row.
        [Fact]
        public void SalesReportTotalsTheDaysCharges()
        {
            invoiceOnAFreeDay(2043, out DateTime day);
            Form rep = open(Report.ReportType.Sales, day);
            rep.Hide();
            ListView list = rep.Controls.OfType<ListView>().Single(l => l.Name == "listView2");
            // The totals row only appears once loading is done, so its presence serves as the wait
            // signal.
            waitFor(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == "Totals"));
            ListViewItem totals = list.Items.Cast<ListViewItem>().Single(i => i.Text == "Totals");
            Assert.Equal("2", totals.SubItems[1].Text);
            Assert.Equal(NORMETOAdmin.displayMoney(25000, false), totals.SubItems[2].Text);
            rep.Close();
        }

        // The Patients Receivable window shows no designer placeholder names.
        [Fact]
        public void PatientsReceivableShowsNoPlaceholderNames()
        {
            Form rep = open(Report.ReportType.PatientReceivable, DateTime.Today);
            rep.Hide();
            Func<Control, IEnumerable<Control>> all = null;
            // Declared first as null so the lambda can call itself, flattening every nested
            // control depth-first.
            all = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x)));
            // A control whose Text equals its non-empty Name counts as a placeholder.
            Assert.Empty(all(rep).Where(c => c.Name != "" && c.Text == c.Name).Select(c => c.Name));
            Assert.Contains(all(rep), c => c.Text == "BillFlash Remit");
            rep.Close();
        }
    }
}
