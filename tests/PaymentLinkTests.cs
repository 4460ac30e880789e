using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Payments to Link: a patient's overpayment on one invoice moved onto another invoice of his. The WPF list
    // (billPage_PaymentsToLink, a window: its list and Link button live in the window itself) offers the cash, check
    // and card payments of invoices in credit, and its Link opens billPage_linkpay for the payment's invoice, its
    // balance and the payment; here the test opens that dialog the same way and lets Auto Transfer and Apply move
    // the money.
    public class PaymentLinkTests
    {
        [Fact]
        public void OverpaymentIsMovedOntoTheOpenInvoice()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Otto";
            pat.patient_last_name = "Overpaid";
            pat.patient_sex = 'M';
            pat.birthday = new DateTime(1966, 4, 5);
            int acctid = admin.createPatient(pat, true);

            Invoice paid = new Invoice(0, acctid, DateTime.Today.AddDays(-3), null, 5000, 0, "", admin.getCurrentEmpid(), 1, false, 0);
            paid.addRow(new Trans(0, 0, 5000, 0, 0, "92012", 0, "", 0));
            paid.invoice = admin.createInvs(paid);
            TransP cash = new TransP(0, DateTime.Now, paid.invoice, -8000, 0, 0, 0, "", paid.locid, admin.getCurrentEmpid());
            cash.acctid = acctid;
            cash.transid = admin.createTransP(cash);
            cash.payInvoice(admin, paid);
            Invoice open = new Invoice(0, acctid, DateTime.Today, null, 2000, 0, "", admin.getCurrentEmpid(), 1, false, 0);
            open.addRow(new Trans(0, 0, 2000, 0, 0, "92015", 0, "", 0));
            open.invoice = admin.createInvs(open);

            AuditLog_RecordAction.AddWrapper al1, al2, al3;
            Invoice credit = admin.getInvs(acctid, true, true, out al1, out al2, out al3).Single(i => i.invoice == paid.invoice);
            Assert.Equal(-3000, credit.pat_balance);
            TransP payment = credit.pays.Single(p => p.type == 0);

            using (billPage_linkpay win = new billPage_linkpay(credit, credit.pat_balance, payment))
            {
                win.Show();
                Application.DoEvents();
                win.Controls.OfType<Button>().Single(b => b.Text == "Auto Transfer").PerformClick();
                win.Controls.OfType<Button>().Single(b => b.Text == "Apply").PerformClick();
            }

            Invoice[] invs = admin.getInvs(acctid, true, true, out al1, out al2, out al3);
            Assert.Equal(0, invs.Single(i => i.invoice == open.invoice).pat_balance);
            Assert.Equal(-1000, invs.Single(i => i.invoice == paid.invoice).pat_balance);
            TransP linked = invs.Single(i => i.invoice == paid.invoice).pays.Single(p => p.transid == payment.transid);
            Assert.Contains(open.invoice, linked.LinkedInvoices);
        }
    }
}
