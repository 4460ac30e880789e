/*
 * Saves an invoice with one charge, posts a partial cash payment against it, and reads the
 * patient's invoices back to check the stored row and the resulting balances.
 */
using System;
using System.Linq;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 003/009 Billing: an invoice with a charge row saved as billPage_selectBillCodes saves one (createInvs), a cash
    // payment posted on it as billPage_linkpay posts one (createTransP, payInvoice), read back as billPage lists the
    // patient's invoices (getInvs).
    public class BillingTests
    {
        [Fact]
        public void InvoiceWithAChargeAndAPaymentIsReadBackWithItsBalance()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Florence";
            pat.patient_last_name = "Nightingale";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1950, 5, 12);
            int acctid = admin.createPatient(pat, true);

            // The invoice total is 12500 cents, dated today, under the signed-in employee.
            Invoice inv = new Invoice(0, acctid, DateTime.Today, null, 12500, 0, "", admin.getCurrentEmpid(), 1, false, 0);
            Trans charge = new Trans(0, 0, 12500, 0, 0, "92004", 0, "", 0);
            charge.Description = "Comprehensive eye exam";
            inv.addRow(charge);
            // createInvs returns the new invoice number, which the payment below refers to.
            inv.invoice = admin.createInvs(inv);
            Assert.True(inv.invoice > 0);

            // Payments are negative amounts: -5000 pays 50.00 of the 125.00 charge.
            TransP pay = new TransP(0, DateTime.Now, inv.invoice, -5000, 0, 0, 0, "", inv.locid, admin.getCurrentEmpid());
            pay.acctid = acctid;
            pay.transid = admin.createTransP(pay);
            Assert.True(pay.transid > 0);
            // The test expects payInvoice to return 0 for this payment.
            Assert.Equal(0, pay.payInvoice(admin, inv));

            AuditLog_RecordAction.AddWrapper alInv, alTrans, alTransP, alPat;
            Invoice back = admin.getInvs(acctid, true, true, out alInv, out alTrans, out alTransP).Single();
            Assert.Equal(inv.invoice, back.invoice);
            Trans row = Assert.Single(back.trans);
            Assert.Equal("92004", row.bc);
            Assert.Equal("Comprehensive eye exam", row.Description);
            // Paid is reported as a positive 5000, and the balance is 12500 - 5000 = 7500, which
            // must agree on the invoice, in Invoice.getPatBalance and on the patient.
            Assert.Equal(5000, back.getPaidPat());
            Assert.Equal(7500, back.pat_balance);
            Assert.Equal(7500, Invoice.getPatBalance(back));
            Assert.Equal(7500, admin.getPatient(acctid, out alPat).balance);
        }
    }
}
