using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    /// <summary>
    /// The Billing tab: the chosen patient's invoices; for the selected one its diagnoses
    /// (ListView1), its charge and payment rows (ListView2, the columns of Invoice.getRow) and the
    /// invoice and account balances. New Invoice bills the codes picked in billPage_selectBillCodes
    /// (to the patient's first insurance when he has one); Diagnoses (billPage_diag), Discount
    /// (billPage_disc), Cash and Card payments, Link Payments (billPage_PaymentsToLink), Claim
    /// (HCFA_form2, saved into the e-claims batch) and Claim History (billPage_cmsExpHist) work on
    /// the invoice shown. Print prints the invoice through billPage_print, by rows, by
    /// columns or in the location's invoice layout. Built read-only (readOnly) for an invoice the
    /// audit log replays.
    /// </summary>
    public class billPage : mainPage_win
    {
        private int acctid;
        private Form mp;
        private Invoice[] invoices;
        private Label nameLabel;

        /// <summary>The invoice shown; null before one is chosen.</summary>
        public Invoice current_Invoice;
        public Patient patient;
        public Company c;
        /// <summary>The location's invoice layout for the custom view; null when it has none.</summary>
        public normeto.opti.printing.InvPaintObjCollection all;
        /// <summary>The invoice rows in the layout's columns (Invoice.getRow2, running totals in 12 and 13).</summary>
        public string[][] trans = new string[0][];
        public bool preview;
        public bool quote;
        /// <summary>The first footer line still to print when the footer runs over a page.</summary>
        public int footer_line;

        public ComboBox CboInvoices;
        public ComboBox CboOldInvProvider;
        public TextBox TextBox2;
        public TextBox TxtNewInvPatient;
        public TextBox TxtOldPatBalance;
        public TextBox TxtOldInsBalance;
        public TextBox TxtOverallPatBalance;
        public TextBox TxtOverallInsBalance;
        public RadioButton RdoViewRow;
        public RadioButton RdoViewColumn;
        public RadioButton RdoViewCustom;
        public CheckBox ChkHideDiag;
        public ListView ListView1;
        public ListView ListView2;
        /// <summary>The amount of the next cash or card payment.</summary>
        public TextBox TxtPayAmount;

        public billPage(NORMETOAdmin _admin, Form _f, int _acctid, Invoice invoice, bool _readOnly) : base(_admin, _f as MenuHolder)
        {
            mp = _f;
            acctid = _acctid;
            current_Invoice = invoice;
            readOnly = _readOnly;
            pageType = Utilities.mwtype.Invoice;
            c = admin.getComp();

            nameLabel = new Label { AutoSize = true };
            nameLabel.Font = new Font(nameLabel.Font.FontFamily, 12f, FontStyle.Bold);
            CboInvoices = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
            CboInvoices.SelectedIndexChanged += (s, e) => showInvoice(CboInvoices.SelectedItem as Invoice);
            CboOldInvProvider = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160, Enabled = false };
            CboOldInvProvider.Items.AddRange(admin.getAllEmps());
            TextBox2 = readOnlyBox(70);
            TxtNewInvPatient = readOnlyBox(180);
            TxtOldPatBalance = readOnlyBox(80);
            TxtOldInsBalance = readOnlyBox(80);
            TxtOverallPatBalance = readOnlyBox(80);
            TxtOverallInsBalance = readOnlyBox(80);
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            top.Controls.Add(nameLabel);
            top.Controls.Add(CboInvoices);
            top.Controls.Add(label("Invoice #"));
            top.Controls.Add(TextBox2);
            top.Controls.Add(label("Provider"));
            top.Controls.Add(CboOldInvProvider);

            RdoViewRow = new RadioButton { Text = "Row View", AutoSize = true, Checked = true };
            RdoViewColumn = new RadioButton { Text = "Column View", AutoSize = true };
            RdoViewCustom = new RadioButton { Text = "Custom View", AutoSize = true };
            ChkHideDiag = new CheckBox { Text = "Hide Diagnoses", AutoSize = true };
            Button printButton = new Button { Text = "Print", AutoSize = true };
            printButton.Click += (s, e) => print();
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            bar.Controls.Add(label("Patient"));
            bar.Controls.Add(TxtNewInvPatient);
            bar.Controls.Add(RdoViewRow);
            bar.Controls.Add(RdoViewColumn);
            bar.Controls.Add(RdoViewCustom);
            bar.Controls.Add(ChkHideDiag);
            bar.Controls.Add(printButton);

            TxtPayAmount = new TextBox { Width = 70 };
            FlowLayoutPanel actions = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32, Enabled = !readOnly };
            actions.Controls.Add(button("New Invoice", newInvoice));
            actions.Controls.Add(button("Diagnoses", editDiags));
            actions.Controls.Add(button("Discount", discount));
            actions.Controls.Add(label("Amount"));
            actions.Controls.Add(TxtPayAmount);
            actions.Controls.Add(button("Cash Payment", (s, e) => pay((int)TransP.TransPTypes.PatientCash, getPayAmount(), "")));
            actions.Controls.Add(button("Card Payment", payByCard));
            actions.Controls.Add(button("Link Payments", linkPayments));
            actions.Controls.Add(button("Claim", claim));
            actions.Controls.Add(button("Claim History", (s, e) => { if (current_Invoice != null) new billPage_cmsExpHist(current_Invoice.invoice).Show(); }));

            FlowLayoutPanel balances = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            balances.Controls.Add(label("Invoice Patient"));
            balances.Controls.Add(TxtOldPatBalance);
            balances.Controls.Add(label("Invoice Insurance"));
            balances.Controls.Add(TxtOldInsBalance);
            balances.Controls.Add(label("Account Patient"));
            balances.Controls.Add(TxtOverallPatBalance);
            balances.Controls.Add(label("Account Insurance"));
            balances.Controls.Add(TxtOverallInsBalance);

            ListView1 = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Top, Height = 90 };
            ListView1.Columns.Add("Diagnosis", 100);
            ListView1.Columns.Add("Description", 400);
            ListView2 = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
            foreach (string col in new string[] { "Bill Code", "Proc Code", "Description", "Emp", "Insurance", "Amount", "Diag", "Row", "Disc", "Insur", "Patient" })
                ListView2.Columns.Add(col, col == "Description" ? 260 : 75);

            this.Controls.Add(ListView2);
            this.Controls.Add(ListView1);
            this.Controls.Add(balances);
            this.Controls.Add(actions);
            this.Controls.Add(bar);
            this.Controls.Add(top);
            reload();
        }

        private static Label label(string text)
        {
            return new Label { Text = text, AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        }

        private static Button button(string text, EventHandler click)
        {
            Button b = new Button { Text = text, AutoSize = true };
            b.Click += click;
            return b;
        }

        private static TextBox readOnlyBox(int width)
        {
            return new TextBox { ReadOnly = true, Width = width };
        }

        /// <summary>Lists the patient's invoices, or only the given one when read-only, and shows
        /// the current one (else the newest).</summary>
        public override void reload()
        {
            CboInvoices.Items.Clear();
            ListView1.Items.Clear();
            ListView2.Items.Clear();
            nameLabel.Text = "";
            patient = null;
            AuditLog_RecordAction.AddWrapper alPat = null;
            if (acctid > 0) patient = admin.getPatient(acctid, out alPat);
            if (readOnly && current_Invoice != null)
                invoices = new Invoice[] { current_Invoice };
            else if (acctid > 0)
            {
                AuditLog_RecordAction.AddWrapper alInv = null, alTrans = null, alTransP = null;
                invoices = admin.getInvs(acctid, true, true, out alInv, out alTrans, out alTransP);
                AuditLog_RecordAction.convertAndAdd2(alInv, NORMETOAdmin.DataActionType.View, "Displaying", null);
            }
            else
                invoices = null;
            if (patient != null)
            {
                AuditLog_RecordAction.AddWrapper alName = null;
                nameLabel.Text = patient.getName(out alName) + "   (" + acctid + ")";
                TxtNewInvPatient.Text = patient.getName(out alName);
                AuditLog_RecordAction.AddWrapper alBal = null;
                TxtOverallPatBalance.Text = NORMETOAdmin.displayMoney(patient.balance, false);
                TxtOverallInsBalance.Text = NORMETOAdmin.displayMoney(admin.getInsBalance(acctid, out alBal), false);
            }
            if (invoices == null || invoices.Length == 0) return;
            int sel = 0;
            for (int i = 0; i < invoices.Length; i++)
            {
                CboInvoices.Items.Add(invoices[i]);
                if (current_Invoice != null && invoices[i].invoice == current_Invoice.invoice) sel = i;
            }
            CboInvoices.SelectedIndex = sel;
        }

        private void showInvoice(Invoice inv)
        {
            ListView1.Items.Clear();
            ListView2.Items.Clear();
            current_Invoice = inv;
            all = null;
            trans = new string[0][];
            if (inv == null) return;
            quote = inv.isQuote;
            TextBox2.Text = inv.invoice.ToString();
            CboOldInvProvider.SelectedItem = null;
            foreach (object o in CboOldInvProvider.Items)
                if (o is Employee && ((Employee)o).empid == inv.empid) CboOldInvProvider.SelectedItem = o;
            foreach (string[] d in getDiagsStr())
                ListView1.Items.Add(new ListViewItem(d));
            Invoice_View iv = admin.getInvoiceView(getOldLocationID());
            List<string[]> rows2 = new List<string[]>();
            for (int i = 0; i < inv.get_Count(); i++)
            {
                foreach (string[] row in inv.getRow(i, iv.show_details_print, c.use0212))
                {
                    ListViewItem lvi = new ListViewItem(row);
                    if (inv.getRowType(i) == 1) lvi.ForeColor = Color.Red;
                    ListView2.Items.Add(lvi);
                }
                rows2.AddRange(inv.getRow2(i, c.hideFrameUPC, c.use0212));
            }
            trans = setRunningTotals(rows2.ToArray());
            TxtOldPatBalance.Text = NORMETOAdmin.displayMoney(Invoice.getPatBalance(inv), false);
            TxtOldInsBalance.Text = NORMETOAdmin.displayMoney(Invoice.getInsBalance(inv), false);
            all = loadLayout(getOldLocationID());
            RdoViewCustom.Enabled = all != null;
            if (all == null && RdoViewCustom.Checked) RdoViewRow.Checked = true;
        }

        /// <summary>
        /// Fills columns 12 and 13 of the rows (left empty by getRow2) with the running insurance
        /// and patient totals of columns 8 and 10, VOID rows left out: the layout's INS TOT and PAT
        /// TOT columns (printStatic.print_Trans2) and the totals and ageing tags (repPage_pd.getVals,
        /// getPast: &lt;Past0&gt; ...) read them there.
        /// </summary>
        public static string[][] setRunningTotals(string[][] rows)
        {
            long ins = 0, pat = 0;
            foreach (string[] r in rows)
            {
                if (r[2] != null && !r[2].StartsWith("VOID")) { ins += NORMETOAdmin.getMoneyValue(r[8]); pat += NORMETOAdmin.getMoneyValue(r[10]); }
                r[12] = NORMETOAdmin.displayMoney(ins, false);
                r[13] = NORMETOAdmin.displayMoney(pat, false);
            }
            return rows;
        }

        /// <summary>The location's invoice layout (system file 8, or 10 + locid); null when none is stored.</summary>
        private normeto.opti.printing.InvPaintObjCollection loadLayout(int locid)
        {
            string file = admin.saveCustomInvoiceTemplate(locid, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "invoice_layout_" + locid + ".xml"));
            if (file == null || !System.IO.File.Exists(file)) return null;
            normeto.opti.printing.InvPaintObjCollection layout = normeto.opti.printing.InvPaintObjCollection.getPOFromString(System.IO.File.ReadAllText(file));
            return layout != null && layout.Count > 0 ? layout : null;
        }

        /// <summary>The location of the invoice shown; the employee's location without one.</summary>
        public int getOldLocationID()
        {
            return current_Invoice != null && current_Invoice.locid > 0 ? current_Invoice.locid : Math.Max(1, admin.locid);
        }

        public int getLocationID()
        {
            return getOldLocationID();
        }

        /// <summary>The list font, one point smaller for the printed tables.</summary>
        public Font shrinkFont(Font f)
        {
            return new Font(f.FontFamily, Math.Max(6f, f.SizeInPoints - 1f));
        }

        /// <summary>The invoice's diagnoses: code, description.</summary>
        public string[][] getDiagsStr()
        {
            if (current_Invoice == null || current_Invoice.Diags == null) return new string[0][];
            string[][] dc = new string[current_Invoice.Diags.Count][];
            for (int i = 0; i < dc.Length; i++)
                dc[i] = new string[] { current_Invoice.Diags[i].code, current_Invoice.Diags[i].diag };
            return dc;
        }

        /// <summary>The values of the invoice's layout tags: patient, insurance, company, invoice and totals.</summary>
        public string[][][] getVals(Invoice_View invV, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (patient == null || current_Invoice == null) return new string[0][][];
            List<AuditLog_RecordAction.AddWrapper> list;
            string[][][] vals = repPage_pd.getVals(patient, admin.getAllEmps(), admin.getInsurances(), c, invV, current_Invoice, trans, out list);
            if (list != null)
                foreach (AuditLog_RecordAction.AddWrapper w in list)
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, w);
            return vals;
        }

        /// <summary>The layout's footer with its tags replaced by vals.</summary>
        public string getFooter(Invoice_View invV, string[][][] vals)
        {
            string footer = invV.footer ?? "";
            foreach (string[][] group in vals)
                foreach (string[] v in group)
                    if (v != null && v.Length > 2 && !string.IsNullOrEmpty(v[1]) && footer.Contains(v[1]))
                        footer = footer.Replace(v[1], v[2] ?? "");
            return footer;
        }

        /// <summary>
        /// vals with one more group: the patient-portal website and the patient's portal user name
        /// (tags &lt;PortalWebsite&gt; and &lt;Portal_Username&gt;); with password the user is told to use the
        /// password he was given, as the program keeps none it could print.
        /// </summary>
        public string[][][] setPortalAccess(string[][][] vals, string website, bool password)
        {
            string user = patient != null ? patient.getValue(Patient.pfields.onlineUserName) : "";
            string[][] portal = new string[][] {
                new string[] { "Portal Website", "<PortalWebsite>", website ?? "" },
                new string[] { "Portal Username", "<" + LinkedFields.portal_username + ">", user ?? "" },
                new string[] { "Portal Password", "<" + LinkedFields.portal_password + ">", password ? "(the password you were given)" : "" } };
            string[][][] res = new string[vals.Length + 1][][];
            Array.Copy(vals, res, vals.Length);
            res[vals.Length] = portal;
            return res;
        }

        /// <summary>
        /// A new invoice for the codes picked from the bill code list (billPage_selectBillCodes), each
        /// at its default price, billed to the patient's first insurance when he has one.
        /// </summary>
        private void newInvoice(object sender, EventArgs e)
        {
            if (patient == null) return;
            Billing[] bills = admin.getBills();
            string[][] notImported = null;
            string[][] picked = billPage_selectBillCodes.getBillCodes(bills.Select(b => new string[] { b.BillID }).ToArray(), ref notImported);
            if (picked == null || picked.Length == 0) return;
            Insurance[] ins = admin.getPatientIns(patient);
            int insid = ins.Length > 0 ? ins[0].insid : 0;
            Invoice inv = new Invoice(0, acctid, DateTime.Today, null, 0, 0, "", admin.getCurrentEmpid(), Math.Max(1, admin.locid), false, 0);
            foreach (string[] row in picked)
            {
                Billing b = bills.First(x => x.BillID == row[0]);
                long price = b.get_default_price();
                Trans t = insid > 0 ? new Trans(0, 0, 0, price, insid, b.BillID, 0, "", 0) : new Trans(0, 0, price, 0, 0, b.BillID, 0, "", 0);
                t.Description = b.description;
                t.Code = b.procid;
                t.Total = price;
                inv.addRow(t);
                inv.pat_balance += t.pat_bal;
                inv.ins_balance += t.ins_bal;
            }
            inv.invoice = admin.createInvs(inv);
            admin.updateBalances(acctid, false);
            current_Invoice = inv;
            reload();
        }

        /// <summary>billPage_diag edits the diagnosis list; when it closes the list is stored in the invoice (Invoice.getDiags reads it).</summary>
        private void editDiags(object sender, EventArgs e)
        {
            if (current_Invoice == null) return;
            Invoice inv = current_Invoice;
            new billPage_diag(admin, ListView1, (s, a) =>
            {
                Invoice old = inv.copy();
                string xml = inv.xml ?? "";
                for (int i = 0; i < (inv.Diags == null ? 0 : inv.Diags.Count); i++)
                    xml = CNIcomponent.removeXML(xml, i.ToString());
                for (int i = 0; i < ListView1.Items.Count; i++)
                    xml += CNIcomponent.makexml(CNIcomponent.makexml(ListView1.Items[i].SubItems[0].Text, "a") + CNIcomponent.makexml(ListView1.Items[i].SubItems[1].Text, "b"), i.ToString());
                inv.xml = xml;
                inv.Diags = Invoice.getDiags(xml);
                admin.updateInvoice(inv, old);
                if (!IsDisposed) reload();
            });
        }

        /// <summary>The courtesy discount (billPage_disc, the patient's percentage on file) taken off the patient part of the invoice's charges.</summary>
        private void discount(object sender, EventArgs e)
        {
            if (current_Invoice == null || patient == null) return;
            int pct;
            using (billPage_disc d = new billPage_disc(patient.getCourtesyDisc()))
            {
                if (d.ShowDialog() != DialogResult.OK) return;
                pct = (int)d.numericUpDown1.Value;
            }
            Invoice inv = current_Invoice;
            Invoice old = inv.copy();
            foreach (Trans t in inv.trans)
            {
                if (t.isVoid() || t.pat_bal <= 0) continue;
                t.Total = t.Total; // keeps the list price (g), so the row shows its discount (Trans.get_Disc)
                long pat = (t.Total - t.ins_bal) * (100 - pct) / 100;
                inv.pat_balance += pat - t.pat_bal;
                t.pat_bal = pat;
            }
            admin.updateInvoice(inv, old);
            admin.updateBalances(acctid, false);
            reload();
        }

        /// <summary>The amount typed for a payment, in cents; 0 when none or not a number.</summary>
        private long getPayAmount()
        {
            decimal amt;
            return decimal.TryParse(TxtPayAmount.Text, NumberStyles.Currency, CultureInfo.CurrentCulture, out amt) ? (long)Math.Round(amt * 100) : 0;
        }

        /// <summary>A patient payment of the given TransP type on the invoice shown (TransP.payInvoice); refused without an amount.</summary>
        private void pay(int type, long amount, string xml)
        {
            if (current_Invoice == null) return;
            if (amount <= 0)
            {
                CustomMessageBox.ShowBox("Payment", "Enter the amount of the payment.");
                return;
            }
            TransP p = new TransP(0, DateTime.Now, current_Invoice.invoice, -amount, 0, 0, type, xml, current_Invoice.locid, admin.getCurrentEmpid());
            p.acctid = acctid;
            p.transid = admin.createTransP(p);
            p.payInvoice(admin, current_Invoice);
            TxtPayAmount.Text = "";
            reload();
        }

        /// <summary>
        /// A card payment through the office's card processor (Admin > Credit Cards,
        /// getPaymentProcessors): an approved one is posted as a card payment, a declined one is shown.
        /// With no processor set up the card window (creditcard) takes the card.
        /// </summary>
        private void payByCard(object sender, EventArgs e)
        {
            if (current_Invoice == null) return;
            long amount = getPayAmount();
            IPaymentProcessor[] procs = admin.getPaymentProcessors();
            if (procs.Length == 0)
            {
                using (creditcard cc = new creditcard(current_Invoice.invoice.ToString(), TxtNewInvPatient.Text, amount / 100m))
                    cc.ShowDialog();
                return;
            }
            if (amount <= 0)
            {
                pay((int)TransP.TransPTypes.PatientCreditCard, amount, "");
                return;
            }
            PaymentInfo pi = new PaymentInfo { TransType = CCTransType.Sale, Amount = amount / 100m, InvoiceID = current_Invoice.invoice.ToString(),
                EmployeeID = admin.getCurrentEmpid().ToString(), ProcessingDate = DateTime.Now, Location = current_Invoice.locid.ToString(),
                AccountHolderName = TxtNewInvPatient.Text, Account = "", CardExpiration = "", CardCVV = "", PaymentProcesser = procs[0].ToString() };
            pi.PaymentReturned += (s, r) => pay((int)TransP.TransPTypes.PatientCreditCard, (long)Math.Round(r.paidAmount * 100), CNIcomponent.makexml(r.Reference(), "r"));
            try
            {
                procs[0].makePayment(pi);
            }
            catch (PaymentException ex)
            {
                CustomMessageBox.ShowBox("Card Payment", "The card payment was declined: " + ex.Message);
            }
        }

        /// <summary>The patient's payments on invoices in credit, each to be moved onto his other invoices (billPage_PaymentsToLink, a WPF window).</summary>
        private void linkPayments(object sender, EventArgs e)
        {
            if (invoices == null) return;
            billPage_PaymentsToLink win = new billPage_PaymentsToLink(invoices.ToList());
            if (!win.prematurelyClosed) win.ShowDialog();
            reload();
        }

        /// <summary>
        /// The claim of the invoice shown to the patient's first insurance: the CMS-1500 boxes filled
        /// from the patient, his insurance, the invoice's diagnoses and charges (six at most), its
        /// provider and the company, opened in HCFA_form2, whose Save puts it into the e-claims batch.
        /// </summary>
        private void claim(object sender, EventArgs e)
        {
            if (current_Invoice == null || patient == null) return;
            Insurance[] ins = admin.getPatientIns(patient);
            if (ins.Length == 0)
            {
                CustomMessageBox.ShowBox("Claim", "The patient has no insurance.");
                return;
            }
            new HCFA_form2(admin, makeClaim(current_Invoice, ins[0]), null, true);
        }

        private HCFA_data makeClaim(Invoice inv, Insurance ins)
        {
            int slot = patient.getInsuranceIndex(ins.insid).FirstOrDefault();
            Employee emp = admin.getEmployee(inv.empid) ?? new Employee();
            CultureInfo inv_c = CultureInfo.InvariantCulture;
            StringBuilder sb = new StringBuilder();
            AuditLog_RecordAction.AddWrapper al;
            HCFA_data.setXML(sb, HCFA_data.getName(patient, false), HCFA_data.hcfa_fields.pat_name);
            HCFA_data.setXML(sb, patient.patient_address1, HCFA_data.hcfa_fields.pat_addr);
            HCFA_data.setXML(sb, patient.patient_city, HCFA_data.hcfa_fields.pat_city);
            HCFA_data.setXML(sb, patient.patient_state, HCFA_data.hcfa_fields.pat_state);
            HCFA_data.setXML(sb, patient.patient_zip, HCFA_data.hcfa_fields.pat_zip);
            if (patient.birthday != null)
                HCFA_data.setXMLDate(sb, patient.birthday.Value.ToString("MM/dd/yyyy", inv_c), HCFA_data.hcfa_fields.pat_bdaym, HCFA_data.hcfa_fields.pat_bdayd, HCFA_data.hcfa_fields.pat_bdayy);
            HCFA_data.setXML(sb, patient.patient_sex == 'F', HCFA_data.hcfa_fields.genderf);
            HCFA_data.setXML(sb, patient.patient_sex == 'M', HCFA_data.hcfa_fields.genderm);
            HCFA_data.setXML(sb, "SIGNATURE ON FILE", HCFA_data.hcfa_fields.pat_sig);
            HCFA_data.setXML(sb, "SIGNATURE ON FILE", HCFA_data.hcfa_fields.ins_sig);
            HCFA_data.setXML(sb, acctid.ToString(), "127");
            HCFA_data.setXML(sb, true, HCFA_data.hcfa_fields.relationship_self);
            HCFA_data.setXML(sb, patient.getMemberID(slot), HCFA_data.hcfa_fields.ins_id);
            HCFA_data.setXML(sb, patient.getGroupId(slot), HCFA_data.hcfa_fields.ins_pg);
            HCFA_data.setXML(sb, true, HCFA_data.hcfa_fields.type_group);
            HCFA_data.setXML(sb, ins.Name + "\r\n" + ins.Street + "\r\n" + ins.City + ", " + ins.State + " " + ins.Zip, "0");
            HCFA_data.setXML(sb, ins.Account, "3");
            string[] diags = { "diagA", "diagB", "diagC", "diagD" };
            int nd = Math.Min(4, inv.Diags == null ? 0 : inv.Diags.Count);
            for (int i = 0; i < nd; i++)
                HCFA_data.setXML(sb, inv.Diags[i].code, (HCFA_data.hcfa_fields)Enum.Parse(typeof(HCFA_data.hcfa_fields), diags[i]));
            long total = 0;
            int n = 0;
            foreach (Trans t in inv.trans)
            {
                if (t.isVoid() || n == 6) continue;
                n++;
                Func<string, HCFA_data.hcfa_fields> f = name => (HCFA_data.hcfa_fields)Enum.Parse(typeof(HCFA_data.hcfa_fields), "cpt" + n + "_" + name);
                HCFA_data.setXMLDate(sb, inv.date.Value.ToString("MM/dd/yyyy", inv_c), f("sdatem"), f("sdated"), f("sdatey"));
                HCFA_data.setXML(sb, t.get_HCFACPT(), f("code"));
                HCFA_data.setXMLCharge(sb, (t.Total / 100m).ToString("0.00", inv_c), f("charge_dollar"), f("charge_cents"));
                HCFA_data.setXML(sb, "ABCD".Substring(0, nd), f("ptr"));
                HCFA_data.setXML(sb, t.Quantity.ToString(), (54 - n).ToString());
                HCFA_data.setXML(sb, emp.npi, f("npi"));
                total += t.Total;
            }
            HCFA_data.setXMLCharge(sb, (total / 100m).ToString("0.00", inv_c), HCFA_data.hcfa_fields.total_charge_dollar, HCFA_data.hcfa_fields.total_charge_cent);
            HCFA_data.setXML(sb, emp.first + " " + emp.last, HCFA_data.hcfa_fields.rend_name);
            HCFA_data.setXML(sb, c.name + "\r\n" + c.address, HCFA_data.hcfa_fields.box33_address);
            HCFA_data.setXML(sb, c.name + "\r\n" + c.address, "15");
            HCFA_data.setXML(sb, "1", "group");
            HCFA_data.setXML(sb, c.npi, "16");
            HCFA_data.setXML(sb, c.getTaxID(inv.locid).Replace("-", ""), "128");
            HCFA_data.setXML(sb, "1", "191");
            HCFA_data.setXML(sb, "1", "190");
            return new HCFA_data(inv.invoice, ins.insid, null, sb.ToString(), true, inv.empid, inv.locid);
        }

        /// <summary>Prints the invoice shown through billPage_print.</summary>
        public override void print()
        {
            if (current_Invoice == null) return;
            footer_line = 0;
            billPage_print bp = new billPage_print(admin, this);
            PrintDocument pd = new PrintDocument();
            pd.DocumentName = "Invoice " + current_Invoice.invoice;
            pd.PrintPage += new PrintPageEventHandler(bp.PrintPage);
            PrinterSettings ps = admin.getPrinterSettings();
            if (ps != null)
            {
                pd.PrinterSettings = ps;
                pd.DefaultPageSettings = ps.DefaultPageSettings;
            }
            try
            {
                preview = admin.getPrintPreview();
                if (preview)
                {
                    PrintPreviewDialog ppd = new PrintPreviewDialog();
                    ppd.Document = pd;
                    ppd.ShowDialog();
                }
                else
                    pd.Print();
            }
            catch (InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
        }
    }
}
