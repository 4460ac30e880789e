/*
 * Spreads one insurance check over many invoices and posts it. The constructor takes the report
 * arrays, treating null arrays as empty, and builds a grid whose rows fill() derives from the
 * invoices with an open balance for the chosen insurer; total() sums the Payment column into the
 * check total after each edit. post_Click copies each invoice that has amounts typed in, adds a
 * check payment and a write-off through addPay, saves the copy against the original, recalculates
 * the account's balances and refills the grid. print_Click copies the grid into a list view and
 * prints it through CNIPrinter.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
    /// <summary>
    /// Mass Insurance Check: one insurer's check spread over the invoices with an open balance for
    /// it. Each row is an invoice of the insurance report (ps[i], data[i]); the payment and
    /// write-off typed in a row are posted to its invoice as an insurance check (type 3) and an
    /// insurance write-off (type 7) with the check number, and the balances are recalculated.
    /// Double-clicking a row opens the invoice.
    /// </summary>
    public class repPage_ins_mp : Form
    {
        private NORMETOAdmin admin;
        /// <summary>
        /// ps, ins and data arrive as report arrays: ps[i] owns the invoices in data[i], and fill()
        /// only walks indexes present in both.
        /// </summary>
        private Patient[] ps;
        private Insurance[] ins;
        private List<Invoice>[] data;
        /// <summary>
        /// preview shows a print preview instead of printing; selectPrint asks for a printer first.
        /// </summary>
        private bool preview, selectPrint;
        private EventHandler switchToInvoice;
        private ComboBox cmbIns;
        private TextBox txtCheck;
        private DateTimePicker dtCheck;
        private Label lblTotal;
        private DataGridView grid;
        /// <summary>
        /// Grid column indexes of Payment and Write-Off; every column before COL_PAY is made
        /// read-only, so only these two accept input.
        /// </summary>
        private const int COL_PAY = 5, COL_WO = 6;

        public repPage_ins_mp(NORMETOAdmin admin, Patient[] ps, Insurance[] ins, List<Invoice>[] data, int insid, bool preview, bool selectPrint, EventHandler switchToInvoice)
        {
            this.admin = admin;
            // Null arrays become empty ones so the combo box and fill() need no null checks.
            this.ps = ps ?? new Patient[0];
            this.ins = ins ?? new Insurance[0];
            this.data = data ?? new List<Invoice>[0];
            this.preview = preview;
            this.selectPrint = selectPrint;
            this.switchToInvoice = switchToInvoice;
            Text = "Mass Insurance Check";
            ClientSize = new System.Drawing.Size(900, 560);
            StartPosition = FormStartPosition.CenterScreen;

            cmbIns = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
            cmbIns.Items.AddRange(this.ins);
            // Preselects the insurer whose insid matches; if none does, nothing is selected and
            // fill() shows no rows until one is chosen.
            foreach (Insurance i in this.ins)
                if (i.insid == insid) cmbIns.SelectedItem = i;
            // Attached after the preselection, while grid is still null, so fill() does not run
            // then; the constructor calls it once the grid exists.
            cmbIns.SelectedIndexChanged += (s, e) => fill();
            txtCheck = new TextBox { Width = 120 };
            dtCheck = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 110 };
            lblTotal = new Label { AutoSize = true };
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            top.Controls.Add(new Label { Text = "Insurance", AutoSize = true });
            top.Controls.Add(cmbIns);
            top.Controls.Add(new Label { Text = "Check #", AutoSize = true });
            top.Controls.Add(txtCheck);
            top.Controls.Add(new Label { Text = "Check Date", AutoSize = true });
            top.Controls.Add(dtCheck);
            top.Controls.Add(lblTotal);

            grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            foreach (string c in new string[] { "Patient", "Invoice", "Date", "Billed", "Ins Balance", "Payment", "Write-Off" })
                grid.Columns.Add(c.Replace(" ", ""), c);
            for (int c = 0; c < COL_PAY; c++) grid.Columns[c].ReadOnly = true;
            // The check total is refreshed when a cell edit is committed, not on each keystroke.
            grid.CellEndEdit += (s, e) => total();
            grid.CellDoubleClick += grid_CellDoubleClick;

            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button post = new Button { Text = "Make Payments", AutoSize = true };
            post.Click += post_Click;
            Button print = new Button { Text = "Print", AutoSize = true };
            print.Click += print_Click;
            Button close = new Button { Text = "Close", AutoSize = true };
            close.Click += (s, e) => Close();
            bottom.Controls.Add(close);
            bottom.Controls.Add(print);
            bottom.Controls.Add(post);

            // Controls added later are docked first, so top and bottom take their strips and the
            // fill-docked grid gets the rest.
            Controls.Add(grid);
            Controls.Add(top);
            Controls.Add(bottom);
            fill();
            Show();
        }

        private int selectedInsid()
        {
            // 0 means no insurer is chosen; fill() then shows no rows and post_Click refuses to
            // post.
            return cmbIns.SelectedItem is Insurance ? ((Insurance)cmbIns.SelectedItem).insid : 0;
        }

        /// <summary>The insurer's open balance on the invoice: its charges and payments.</summary>
        private static long insBalance(Invoice inv, int insid)
        {
            // Charges and payments for this insurer are summed together; payments' ins_bal values
            // are added, not subtracted, so they lower the balance only through their own sign.
            // Void entries are ignored.
            long bal = 0;
            foreach (Trans t in inv.trans)
                if (!t.isVoid() && t.insid == insid) bal += t.ins_bal;
            foreach (TransP p in inv.pays)
                if (!p.isVoided() && p.insid == insid) bal += p.ins_bal;
            return bal;
        }

        private void fill()
        {
            grid.Rows.Clear();
            int insid = selectedInsid();
            AuditLog_RecordAction.AddWrapper alName = null;
            for (int i = 0; i < data.Length && i < ps.Length; i++)
            {
                if (data[i] == null || ps[i] == null) continue;
                foreach (Invoice inv in data[i])
                {
                    long bal = insBalance(inv, insid);
                    // Invoices with a zero balance for the insurer are left out; a negative
                    // balance still gets a row.
                    if (insid == 0 || bal == 0) continue;
                    // Payment and Write-Off start empty on every refill, so amounts typed but not
                    // yet posted are lost when the insurer changes.
                    int r = grid.Rows.Add(ps[i].getName(out alName), inv.invoice.ToString(), NORMETOAdmin.displayDate(inv.date),
                        NORMETOAdmin.displayMoney(inv.getFeesInsTot(), false), NORMETOAdmin.displayMoney(bal, false), "", "");
                    // The row keeps its Invoice so posting and double-clicking can reach it
                    // directly.
                    grid.Rows[r].Tag = inv;
                }
            }
            total();
        }

        private void total()
        {
            long tot = 0;
            foreach (DataGridViewRow row in grid.Rows)
                tot += NORMETOAdmin.getMoneyValue(Convert.ToString(row.Cells[COL_PAY].Value));
            lblTotal.Text = "Check Total: " + NORMETOAdmin.displayMoney(tot, false);
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row (index -1) are ignored.
            if (e.RowIndex < 0 || switchToInvoice == null) return;
            Invoice inv = grid.Rows[e.RowIndex].Tag as Invoice;
            if (inv != null) switchToInvoice(inv, EventArgs.Empty);
        }

        /// <summary>Posts each row's payment and write-off to its invoice, then reloads the rows.</summary>
        private void post_Click(object sender, EventArgs e)
        {
            int insid = selectedInsid();
            if (insid == 0) { MessageBox.Show("Choose the insurance first.", "Mass Insurance Check"); return; }
            // An empty check number is accepted and written into the payment description as it is.
            string check = txtCheck.Text.Trim();
            DateTime day = dtCheck.Value.Date;
            int posted = 0;
            // Commits a cell still being edited so its amount is read below.
            grid.EndEdit();
            foreach (DataGridViewRow row in grid.Rows)
            {
                Invoice inv = row.Tag as Invoice;
                long pay = NORMETOAdmin.getMoneyValue(Convert.ToString(row.Cells[COL_PAY].Value));
                long wo = NORMETOAdmin.getMoneyValue(Convert.ToString(row.Cells[COL_WO].Value));
                if (inv == null || (pay == 0 && wo == 0)) continue;
                // Changes go on a copy so updateInvoice receives both the changed invoice and the
                // original.
                Invoice newInv = NORMETOObject.MakeCopy<Invoice>(inv, true, true);
                // Each amount is posted only when it is nonzero, so a row may get a check, a
                // write-off or both.
                if (pay != 0) addPay(newInv, day, insid, pay, (int)TransP.TransPTypes.InsuranceCheck,
                    "<a>Insurance Check #" + check + "</a><0></0><1>" + check + "</1><2>" + NORMETOAdmin.displayMoney(pay, false) + "</2>");
                if (wo != 0) addPay(newInv, day, insid, wo, (int)TransP.TransPTypes.InsuranceWriteOff, "<a>Insurance Write Off</a>");
                // The payments are already stored by createTransP inside addPay; posted counts
                // only the invoices updateInvoice reports as saved, while balances and the
                // in-memory invoice are updated in either case.
                if (admin.updateInvoice(newInv, inv)) posted++;
                admin.updateBalances(newInv.acctid, true);
                // The original takes the new payments and balance so insBalance sees them when
                // fill() runs below.
                inv.pays = newInv.pays;
                inv.ins_balance = newInv.ins_balance;
            }
            MessageBox.Show(posted + " invoice(s) updated.", "Mass Insurance Check");
            // Refilling drops rows whose balance reached 0 and clears all typed amounts.
            fill();
        }

        /// <summary>Adds a payment of amount from insurer insid; it lowers the insurance balance.</summary>
        private void addPay(Invoice inv, DateTime day, int insid, long amount, int type, string xml)
        {
            // The amount is stored negated, so an entry of 5000 becomes -5000 on the payment.
            TransP p = new TransP(0, day, inv.invoice, 0, -amount, insid, type, xml, inv.locid, admin.getCurrentEmpid()) { acctid = inv.acctid };
            // The id returned by createTransP is set on the payment before it joins the invoice.
            p.transid = admin.createTransP(p);
            inv.addPay(p);
            // The invoice's insurance balance moves by the payment's ins_bal, in line with how
            // insBalance counts payments.
            inv.ins_balance += p.ins_bal;
        }

        private void print_Click(object sender, EventArgs e)
        {
            // The height allows 20 pixels per row plus two for the header, with a minimum of 100;
            // for example, 10 rows give 240.
            ListView lv = new ListView { View = View.Details, Width = 800, Height = Math.Max(100, 20 * (grid.Rows.Count + 2)) };
            // Every column prints at 110 pixels, so the seven columns take 770 of the 800-pixel
            // width.
            foreach (DataGridViewColumn c in grid.Columns) lv.Columns.Add(c.HeaderText, 110);
            foreach (DataGridViewRow row in grid.Rows)
            {
                string[] vals = new string[grid.Columns.Count];
                for (int c = 0; c < vals.Length; c++) vals[c] = Convert.ToString(row.Cells[c].Value);
                lv.Items.Add(new ListViewItem(vals));
            }
            CNIPrinter pp = new CNIPrinter(null, .90f);
            pp.ct.Add(lv);
            PrintDocument doc = new PrintDocument();
            doc.PrintPage += new PrintPageEventHandler(pp.print_PrintPage);
            try
            {
                PrinterSettings settings = admin.getPrinterSettings();
                // Stored printer settings, when there are any, replace the default printer and
                // page setup.
                if (settings != null) { doc.PrinterSettings = settings; doc.DefaultPageSettings = settings.DefaultPageSettings; }
                if (selectPrint)
                {
                    PrintDialog pd = new PrintDialog { Document = doc };
                    // Cancelling the print dialog ends printing without a preview.
                    if (pd.ShowDialog() != DialogResult.OK) return;
                }
                // The preview is shown even when selectPrint has already picked a printer; without
                // preview the document goes straight to the printer.
                if (preview) new PrintPreviewDialog { Document = doc }.ShowDialog();
                else doc.Print();
            }
            catch (InvalidPrinterException)
            {
                // A printer that cannot be used is reported through the shared message box instead
                // of the exception propagating.
                Utilities.showInvalidPrinterMessageBox();
            }
        }
    }
}
