using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    /// <summary>
    /// The Billing tab: the chosen patient's invoices; for the selected one its diagnoses
    /// (ListView1), its charge and payment rows (ListView2, the columns of Invoice.getRow) and the
    /// invoice and account balances. Print prints the invoice through billPage_print, by rows, by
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
            this.Controls.Add(bar);
            this.Controls.Add(top);
            reload();
        }

        private static Label label(string text)
        {
            return new Label { Text = text, AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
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
