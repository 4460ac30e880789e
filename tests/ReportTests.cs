using System;
using System.Linq;
using System.Windows.Forms;
using Insight3;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 003/032 Reports: the Invoices report as the Reports tab opens it (repPage.open, Report.ReportType.Invoice:
    // new repPage_invoice(admin, s, e)) loads the period's invoices in the background (doWork, getAllInvoice) and
    // lists them with the patient's billed, paid and balance amounts (doWork2, workCompleted2).
    public class ReportTests
    {
        [Fact]
        public void InvoicesReportListsAnInvoiceOfThePeriodWithItsAmounts()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Ada";
            pat.patient_last_name = "Lovelace";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1955, 12, 10);
            int acctid = admin.createPatient(pat, true);

            DateTime day = new DateTime(2031, 3, 17);
            Invoice inv = new Invoice(0, acctid, day, null, 12500, 0, "", admin.getCurrentEmpid(), 1, false, 0);
            Trans charge = new Trans(0, 0, 12500, 0, 0, "92004", 0, "", 0);
            charge.Description = "Comprehensive eye exam";
            inv.addRow(charge);
            inv.invoice = admin.createInvs(inv);
            Assert.True(inv.invoice > 0);
            TransP pay = new TransP(0, day, inv.invoice, -5000, 0, 0, 0, "", inv.locid, admin.getCurrentEmpid());
            pay.acctid = acctid;
            pay.transid = admin.createTransP(pay);
            Assert.Equal(0, pay.payInvoice(admin, inv));

            // The program runs its windows under Application.Run, whose context brings the report's background
            // work back to the window.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            repPage_invoice rep = new repPage_invoice(admin, day, day);
            // Hidden again at once: Mono's ListView keeps repainting the filled list on Xvfb and never lets the
            // message pump return. Print turns on when the list has been filled (workCompleted2).
            rep.Hide();
            ListView list = rep.Controls.OfType<ListView>().Single();
            Button print = rep.Controls.OfType<Button>().Single(b => b.Text == "Print");
            DateTime until = DateTime.Now.AddSeconds(60);
            while (!print.Enabled && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(print.Enabled, "the report did not finish loading: ins=" + (rep.ins == null ? "null" : rep.ins.Length.ToString()) + " al=" + (rep.al == null ? "null" : rep.al.Count.ToString()) + " emp=" + (rep.empids == null ? "null" : rep.empids.Count.ToString()));

            ListViewItem row = list.Items.Cast<ListViewItem>().Single(i => Equals(i.Tag, inv.invoice));
            Assert.Contains("Lovelace", row.SubItems[1].Text);
            Assert.Equal(NORMETOAdmin.displayMoney(12500), row.SubItems[5].Text);   // Pat Billed
            Assert.Equal(NORMETOAdmin.displayMoney(-5000), row.SubItems[6].Text);   // Pat Payment
            Assert.Equal(NORMETOAdmin.displayMoney(7500), row.SubItems[8].Text);    // Pat Balance
            Assert.Equal("Totals:", list.Items[list.Items.Count - 1].SubItems[1].Text);
            rep.Close();
        }
    }
}
