using System;
using System.Linq;
using System.Windows.Forms;
using Insight3;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 032 Reports: the Billing Code report as the Reports tab's Run opens it (repPage.open, Report.ReportType.BillingCode:
    // new repPage_bc(admin, s, e)) loads the period's charges in the background (doWork, getTrans) and lists one row a
    // bill code with its count and amount summed over the charges (reload).
    public class BillingCodeReportTests
    {
        [Fact]
        public void BillCodeOfThePeriodIsListedOnceWithItsCountAndTotal()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Barbara";
            pat.patient_last_name = "McClintock";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1952, 6, 16);
            int acctid = admin.createPatient(pat, true);

            string code = "T" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            DateTime day = new DateTime(2031, 4, 22);
            Invoice inv = new Invoice(0, acctid, day, null, 7000, 0, "", admin.getCurrentEmpid(), 1, false, 0);
            inv.addRow(new Trans(0, 0, 4500, 0, 0, code, 0, "", 0));
            inv.addRow(new Trans(0, 0, 2500, 0, 0, code, 0, "", 0));
            inv.invoice = admin.createInvs(inv);
            Assert.True(inv.invoice > 0);

            // The program runs its windows under Application.Run, whose context brings the report's background
            // work back to the window.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            repPage_bc rep = new repPage_bc(admin, day, day);
            rep.Hide();
            ListView list = rep.Controls.OfType<ListView>().Single(l => l.Name == "listView1");
            // The doctor filter is turned on again when the list has been filled (reload).
            ComboBox doctors = rep.Controls.OfType<ComboBox>().Single(c => c.Name == "comboBox1");
            DateTime until = DateTime.Now.AddSeconds(60);
            while (!doctors.Enabled && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(doctors.Enabled, "the report did not finish loading");

            ListViewItem row = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[0].Text == code);
            Assert.Equal("2", row.SubItems[4].Text);
            Assert.Equal(NORMETOAdmin.displayMoney(7000), row.SubItems[5].Text);
            rep.Close();
        }
    }
}
