using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Records: the procedure history as the record page's quick key opens it (new recPage_procHist(admin, acctid,
    // tabControl1, billing).Show()); its background load lists the patient's billed codes from his invoices, one row a
    // charge, with the invoice's date.
    public class ProcedureHistoryTests
    {
        [Fact]
        public void TheInvoicesChargesAreListed()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Charles";
            pat.patient_last_name = "Kelman";
            pat.patient_sex = 'M';
            pat.birthday = new DateTime(1950, 5, 23);
            int acctid = admin.createPatient(pat, true);
            string code = "P" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            DateTime day = new DateTime(2024, 5, 14);
            Invoice inv = new Invoice(0, acctid, day, null, 9000, 0, "", admin.getCurrentEmpid(), 1, false, 0);
            inv.addRow(new Trans(0, 0, 9000, 0, 0, code, 0, "", 0));
            inv.invoice = admin.createInvs(inv);
            Assert.True(inv.invoice > 0);

            // The program runs its windows under Application.Run, whose context brings the background load back.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            recPage_procHist dlg = new recPage_procHist(admin, acctid, new TabControl(), admin.getBills());
            dlg.Show();
            DataGridView grid = (DataGridView)dlg.Controls.Find("dgvProcs", true).Single();
            DateTime until = DateTime.Now.AddSeconds(60);
            while (grid.Rows.Cast<DataGridViewRow>().All(r => r.IsNewRow) && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }

            DataGridViewRow row = Assert.Single(grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow));
            Assert.Equal("Invoice", row.Cells["Source"].Value);
            Assert.Equal(code, row.Cells["Billing Code"].Value);
            Assert.Equal(NORMETOAdmin.displayDate(day), row.Cells["Date"].Value);
            dlg.Close();
        }
    }
}
