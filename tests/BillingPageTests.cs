/*
 * Drives the billing tab through its own buttons and dialogs, then checks a patient's invoice
 * balances and the 837 claim built from an insured invoice. The test first seeds bill codes, a
 * diagnosis code, the company's claim fields and a doctor. It then calls patientWithInvoice twice:
 * once for a cash patient whose invoice is discounted and paid, and once for an insured patient
 * whose invoice is claimed. Dialogs are answered from Application.Idle through withDialogs, so the
 * code that opens them runs as it would for a user, while find and click locate controls by their
 * visible text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using Insight3;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 003 Billing tab (billPage as MainPage.createPage builds it): an invoice made from picked bill codes
    // (billPage_selectBillCodes), given a diagnosis (billPage_diag), a courtesy discount (billPage_disc), a cash payment
    // and a declined card payment (the USAePay processor of Admin > Credit Cards, a stand-in); a payment without an
    // amount is refused. An insured patient's invoice is claimed (HCFA_form2's Save to Batch) and the batch written
    // as an 837 5010 file, whose IEA02 repeats ISA13.
    public class BillingPageTests
    {
        /// <summary>
        /// Searches the descendants of c depth first, but not c itself, for the first control whose
        /// Text equals text. Because Select is lazy and FirstOrDefault stops at the first non-null,
        /// the search ends at the first hit and returns null when nothing matches.
        /// </summary>
        private static Control find(Control c, string text)
        {
            return c.Controls.Cast<Control>().Select(x => x.Text == text ? x : find(x, text)).FirstOrDefault(x => x != null);
        }

        /// <summary>
        /// Joins the Text of every descendant, depth first, so a message box's whole wording can be
        /// matched with StartsWith or Contains.
        /// </summary>
        private static string allText(Control c)
        {
            return string.Join(" ", c.Controls.Cast<Control>().Select(x => x.Text + " " + allText(x)));
        }

        // Runs act while the user answers the dialogs that open: answer sees every open form when the program idles.
        private static void withDialogs(Action<Form> answer, Action act)
        {
            // The open forms are copied with ToList because answer may close a form, which would
            // change Application.OpenForms while it is being enumerated. Idle also fires inside a
            // modal dialog's message loop, which is how a dialog opened by act gets answered.
            EventHandler idle = (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f.Visible) answer(f); };
            Application.Idle += idle;
            // The handler is removed in finally so that a failing act does not leave it answering
            // dialogs in later tests.
            try { act(); } finally { Application.Idle -= idle; }
        }

        private static void click(Control page, string text)
        {
            ((Button)find(page, text)).PerformClick();
        }

        /// <summary>
        /// Creates a patient, gives it ins as its first insurance when ins is not null, shows a
        /// billing tab for it, makes a new invoice from codes and sets diag as its diagnosis, then
        /// returns the tab.
        /// </summary>
        private static billPage patientWithInvoice(NORMETOAdmin admin, MainPage mp, string last, Insurance ins, string[] codes, string diag)
        {
            Patient pat = new Patient { patient_first_name = "Ada", patient_last_name = last, patient_sex = 'F', birthday = new DateTime(1958, 3, 9),
                patient_address1 = "4 Elm St", patient_city = "Portland", patient_state = "ME", patient_zip = "04102" };
            int acctid = admin.createPatient(pat, true);
            if (ins != null)
            {
                AuditLog_RecordAction.AddWrapper al;
                pat = admin.getPatient(acctid, out al);
                // updatePatient is given the unchanged copy alongside the edited patient.
                Patient orig = pat.MakeCopy<Patient>();
                // Slot 0 receives the insurer's id, the member id "M" plus the account id, and the
                // group number.
                pat.setIns(0, ins.insid.ToString());
                pat.setInsId(0, "M" + acctid);
                pat.setInsPolicyGroupNumber(0, "GRP7");
                Assert.True(admin.updatePatient(pat, orig));
            }
            billPage page = new billPage(admin, mp, acctid, null, false);
            page.Dock = DockStyle.Fill;
            mp.Controls.Add(page);
            mp.Show();
            withDialogs(f =>
            {
                // Only the bill code picker is answered; each item is checked exactly when its
                // text is one of codes, so any other codes in the list stay unchecked.
                if (!(f is billPage_selectBillCodes)) return;
                foreach (ListViewItem i in f.Controls.OfType<ListView>().Single().Items) i.Checked = codes.Contains(i.Text);
                click(f, "Import Checked");
            }, () => click(page, "New Invoice"));
            click(page, "Diagnoses");
            // The diagnosis window is still open after the click, so it is taken from the open
            // forms rather than answered through withDialogs.
            Form diagForm = Application.OpenForms.OfType<billPage_diag>().Single();
            ListView quick = (ListView)diagForm.Controls.Find("listView4", true).Single();
            quick.Items.Cast<ListViewItem>().First(i => i.Text == diag).Selected = true;
            ((Button)diagForm.Controls.Find("button6", true).Single()).PerformClick();
            click(diagForm, "Close");
            // Lets the tab handle the messages queued by closing the diagnosis window before the
            // caller reads it.
            Application.DoEvents();
            return page;
        }

        [Fact]
        public void InvoiceIsChargedDiagnosedDiscountedPaidAndClaimed()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            // A suffix of up to five digits taken from the clock, so the codes, names and password
            // made here differ between runs.
            string tag = (DateTime.Now.Ticks % 100000).ToString();
            string[] codes = { "EX" + tag, "RF" + tag, "FR" + tag };
            // Prices are in cents: 12500 is 125.00, 4000 is 40.00 and 9900 is 99.00.
            long[] prices = { 12500, 4000, 9900 };
            for (int i = 0; i < 3; i++)
            {
                Billing b = new Billing(codes[i], new[] { "92004", "92015", "V2020" }[i], "Charge " + i);
                b.set_default_price(prices[i]);
                Assert.True(admin.updateBill(b, null));
            }
            admin.createDiagCode(new DiagCode("H52.4", "Presbyopia", true, true, "", DiagCode.diagType.icd10));
            Company comp = admin.getComp();
            comp.ansisiteid = "LAKESIDE01"; comp.ansireceiver = "CLAIMS HOUSE"; comp.ansireceiverid = "CH0001"; comp.npi = "1999999984";
            comp.name = "Lakeside Eye Care"; comp.address = "12 Harbor Rd\r\nPortland, ME 04101"; comp.setTaxid("01-2345678");
            Assert.True(admin.updateComp(comp));
            Employee dr = new Employee { first = "Julia", last = "Bell", active = true, npi = "1234567893", taxonomy = "152W00000X", password = "claims-" + tag };
            Assert.True(admin.createEmp(dr, false));
            // The current card settings are kept so the finally below can write them back after
            // the processor has been enabled.
            string cards = admin.getINIData(NORMETOAdmin.INI_FID_Types.CreditCardInfo);
            List<string> shown = new List<string>();
            using (MainPage mp = new MainPage(admin))
            {
                // The cash patient gets the first two codes only: 125.00 + 40.00 = 165.00.
                billPage page = patientWithInvoice(admin, mp, "Cash" + tag, null, codes.Take(2).ToArray(), "H52.4");
                Assert.Equal("H52.4", page.current_Invoice.Diags.Single().code);
                Assert.Equal("165.00", page.TxtOldPatBalance.Text);

                withDialogs(f =>
                {
                    // Sets 10 on the discount dialog; the balances checked below show it taken as
                    // 10 percent.
                    if (f is billPage_disc) { ((billPage_disc)f).numericUpDown1.Value = 10; click(f, "Apply Discount"); }
                    // Each message box's title and text are recorded and the box is closed, which
                    // lets the click that opened it return.
                    if (f is CustomMessageBox) { shown.Add(f.Text + ": " + allText(f)); f.Close(); }
                }, () =>
                {
                    click(page, "Discount");
                    // This first Cash Payment has no amount in the box, so it is refused with a
                    // message.
                    click(page, "Cash Payment");
                    page.TxtPayAmount.Text = "50.00";
                    click(page, "Cash Payment");
                    try
                    {
                        Assert.True(admin.writeINIData(NORMETOAdmin.INI_FID_Types.CreditCardInfo, "<USAePay_Enabled>1</USAePay_Enabled>"));
                        page.TxtPayAmount.Text = "20.00";
                        // Card Payment with the processor enabled; the test expects a decline
                        // message and no payment to be recorded.
                        click(page, "Card Payment");
                    }
                    finally { admin.writeINIData(NORMETOAdmin.INI_FID_Types.CreditCardInfo, cards ?? ""); }
                });
                // The empty payment is refused once and the card declined once (a message box another test left open is no answer of this page's).
                Assert.Single(shown, m => m.StartsWith("Payment") && !m.Contains("declined"));
                Assert.Single(shown, m => m.Contains("declined"));
                // 165.00 less 10 percent is 148.50, and less the 50.00 cash it is 98.50; the
                // declined 20.00 leaves it unchanged.
                Assert.Equal("98.50", page.TxtOldPatBalance.Text);
                Assert.Equal("98.50", page.TxtOverallPatBalance.Text);

                Insurance ins = new Insurance(0, "");
                ins.Name = "Vision Mutual " + tag; ins.Account = "VM001"; ins.Street = "PO Box 9"; ins.City = "Augusta"; ins.State = "ME"; ins.Zip = "04330";
                ins.insid = admin.createIns(ins);
                // The invoice's provider is the signed-in employee, whose NPI the claim carries: the doctor signs in
                // (the office's regular employee, empid 0, has no employees row and no NPI).
                admin.currentEmp = dr;
                // All three codes this time, 125.00 + 40.00 + 99.00 = 264.00, owed by the insurer
                // rather than the patient.
                page = patientWithInvoice(admin, mp, "Insured" + tag, ins, codes, "H52.4");
                Assert.Equal("264.00", page.TxtOldInsBalance.Text);
                click(page, "Claim");
                HCFA_form2 form = Application.OpenForms.OfType<HCFA_form2>().Single();
                DataGridView boxes = form.Controls.OfType<DataGridView>().Single();
                // The grid row whose first cell is "13" gets the doctor's NPI in its second cell
                // before the claim is saved.
                boxes.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "13").Cells[1].Value = dr.npi;
                click(form, "Save to Batch");
            }
            AuditLog_RecordAction.AddWrapper alw;
            // The batch is read after the using block, and the claim is picked by the insured
            // patient's last name because the batch can hold claims of other patients and runs.
            HCFA_data claim = admin.getBatchHCFA(out alw).Single(h => h.acctid > 0 && h.Patient.Name.Last == "Insured" + tag);
            InsBiller biller = new InsBiller { SenderName = comp.name, SenderContact = comp.name, SenderETIN = comp.ansisiteid, ReceiverName = comp.ansireceiver, ReceiverETIN = comp.ansireceiverid };
            biller.SenderContactInfo = new[] { new SelectableItem("TE", "2075550100") };
            // The 837 text is cut at the ~ segment terminator, dropping empty pieces.
            string[] segs = new Insurance837.Ins837_5010(new IInsuranceDataSource[] { claim }).getClaim(biller).Split(new[] { '~' }, StringSplitOptions.RemoveEmptyEntries);
            // The V2020 line is billed at 99.00, which is its 9900 cents.
            Assert.Contains(segs, s => s.StartsWith("SV1*HC:V2020*99.00"));
            // The diagnosis appears at the end of an HI segment without its dot, as H524.
            Assert.Contains(segs, s => s.StartsWith("HI*") && s.EndsWith(":H524"));
            // Element 13 of the first segment (ISA) must equal element 2 of the last segment
            // (IEA).
            Assert.Equal(segs[0].Split('*')[13], segs.Last().Split('*')[2]);
        }
    }
}
