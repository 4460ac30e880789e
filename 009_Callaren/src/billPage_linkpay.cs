/*
 * Moves an open payment amount from one invoice onto other invoices that still carry a patient
 * balance, on the same account or on family-linked accounts. The constructor stores the source
 * invoice, its balance and an optional parent transaction. Load fills the grid with one row per
 * candidate invoice, each tagged with its Invoice. Typed edits and Auto Transfer write whole
 * hundredths into the Transfer Amount column (index 6), and the totals are recomputed from the
 * negated starting balance. Apply turns each nonzero row into a pair of offsetting transactions
 * and links both invoices to the parent transaction.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelteRix;
using Id = System.Nullable<int>;

namespace Callaren
{
    public partial class billPage_linkpay : Form
    {
        /// <summary>
        /// Account of the source invoice; Apply compares each row's account with it to choose the
        /// same-account or cross-account transaction pair.
        /// </summary>
        private int acctid;
        /// <summary>
        /// Balance of the source invoice as passed in; every total uses its negation, so a balance
        /// of -10000 gives 10000 available to transfer.
        /// </summary>
        long startingbal;
        Invoice invoice;
        TransP transP;
        String ptname;
        /// <summary>
        /// Set by EditingControlShowing and read then cleared by CellEndEdit, so the raw typed text
        /// is parsed rather than the cell's formatted value.
        /// </summary>
        DataGridViewTextBoxEditingControl editingControl;

        /// <summary>
        /// Chained from the public constructor so the controls exist before that constructor writes
        /// to label5 and textBoxRemaining.
        /// </summary>
        private billPage_linkpay()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }
        /// <summary>
        /// When transP is null, Apply still creates the transfer transactions but records no linked
        /// invoices and skips the final update.
        /// </summary>
        public billPage_linkpay(Invoice i, long balance, TransP transP = null) : this()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            acctid = i.acctid;
            invoice = i;
            startingbal = balance;
            this.transP = transP;
            label5.Text = NORMETOAdmin.displayMoney(-startingbal);
            textBoxRemaining.Text = label5.Text;
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the grid's components, before
        /// the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Collects candidate invoices into the grid, first for this account and then for each
        /// other family-linked account; linked patient names get a "* " prefix. Column order in
        /// Rows.Add must match the designer columns, because other handlers read cells by index (4
        /// is patient balance, 6 is transfer amount).
        /// </summary>
        private void billPage_linkpay_Load(object sender, EventArgs e)
        {
            NORMETOAdmin ad = NORMETOAdmin.Admin;
            AuditLog_RecordAction.AddWrapper auditWrap = null;
            AuditLog_RecordAction.AddWrapper auditWrap2 = null;
            AuditLog_RecordAction.AddWrapper auditWrap3 = null;
            Invoice[] invs = ad.getInvs(acctid, out auditWrap, out auditWrap2, out auditWrap3);
            AuditLog_RecordAction.convertAndAdd2(auditWrap, NORMETOAdmin.DataActionType.View, "Displaying", "details in Grid");
            AuditLog_RecordAction.convertAndAdd2(auditWrap2, NORMETOAdmin.DataActionType.View, "Displaying", "combined details in Grid");
            AuditLog_RecordAction.convertAndAdd2(auditWrap3, NORMETOAdmin.DataActionType.View, "Displaying", "combined details in Grid");
            AuditLog_RecordAction.AddWrapper auditWrap4 = null;
            ptname = ad.getPatientName(acctid, out auditWrap4);
            AuditLog_RecordAction.convertAndAdd2(auditWrap4, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
            bool hasVisibleRows = false;
            bool hasLinkedPats = false;
            foreach (Invoice inv in invs)
            {
                // Only invoices with a nonzero patient balance are offered; the source invoice
                // itself is excluded.
                if (!inv.pat_balance.Equals(0))
                {
                    if (inv.invoice != invoice.invoice)
                    {
                        hasVisibleRows = true;
                        // The transfer amount starts as 0L because CellEndEdit, Auto Transfer and
                        // Apply cast column 6 straight to long.
                        cniDataGridView1.Rows.Add(inv.date.GetValueOrDefault(), inv.invoice.ToString(), ptname, inv.ins_balance, inv.pat_balance, inv.locid, 0L);
                        cniDataGridView1.Rows[cniDataGridView1.Rows.Count - 1].Tag = inv;
                    }
                }
            }

            AuditLog_RecordAction.AddWrapper auditWrap5 = null;
            // A missing patient yields null through the null-conditional, and a family id of 0 is
            // handled the same as no family.
            Id familyid = ad.getPatient(this.acctid, out auditWrap5)?.family_id;
            if (familyid != null && familyid != 0)
            {
                Pat[] linkedpats = ad.getLinkedPats(familyid.Value, out auditWrap5);
                if (linkedpats.Length != 0)
                {
                    foreach (Pat pat in linkedpats)
                    {
                        // The current account is also returned among the linked patients and is
                        // skipped so its invoices are not listed twice.
                        if (pat.acctid.Equals(acctid)) continue;
                        hasLinkedPats = true;
                        string name = "* " + Patient.getName(pat, true, false, out auditWrap5);
                        AuditLog_RecordAction.convertAndAdd2(auditWrap5, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
                        invs = ad.getInvs(pat.acctid, out auditWrap, out auditWrap2, out auditWrap3);
                        AuditLog_RecordAction.convertAndAdd2(auditWrap, NORMETOAdmin.DataActionType.View, "Displaying", "details in Grid");
                        AuditLog_RecordAction.convertAndAdd2(auditWrap2, NORMETOAdmin.DataActionType.View, "Displaying", "combined details in Grid");
                        AuditLog_RecordAction.convertAndAdd2(auditWrap3, NORMETOAdmin.DataActionType.View, "Displaying", "combined details in Grid");
                        foreach (Invoice inv in invs)
                        {
                            if (!inv.pat_balance.Equals(0L))
                            {
                                cniDataGridView1.Rows.Add(inv.date.GetValueOrDefault(), inv.invoice.ToString(), name, inv.ins_balance, inv.pat_balance, inv.locid, 0L);
                                cniDataGridView1.Rows[cniDataGridView1.Rows.Count - 1].Tag = inv;
                                // Linked rows start hidden when the own account produced any row,
                                // and visible when it produced none; the checkbox reveals them
                                // later.
                                cniDataGridView1.Rows[cniDataGridView1.Rows.Count - 1].Visible = !hasVisibleRows;
                            }
                        }
                    }
                }
            }

            // The checkbox is shown only if at least one other account in the family was found.
            checkBox1.Visible = hasLinkedPats;
            // Puts the first row's Transfer Amount cell into edit mode so the user can type
            // immediately.
            if (cniDataGridView1.Rows.Count > 0)
            {
                cniDataGridView1.Rows[0].Cells[6].Selected = true; //Select
                cniDataGridView1.CurrentCell = cniDataGridView1.Rows[0].Cells[6];
                cniDataGridView1.Focus();
                cniDataGridView1.BeginEdit(true);
            }

            else
                MessageBox.Show("No invoices with outstanding balances found.");
        }

        private void loadInv(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex > 4)
            {
            }
        }

        /// <summary>
        /// Turns stored values into display text: the date column through displayDate, balances and
        /// transfer amounts through displayMoney, and location id through ToString. Any cast
        /// failure, for instance a cell holding a non-long value, is swallowed and the raw value is
        /// shown.
        /// </summary>
        private void cniDataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e != null)
            {
                if (e.Value != null)
                {
                    try
                    {
                        switch (e.ColumnIndex)
                        {
                            case 0:
                                if (e.Value != null && e.Value is DateTime) e.Value = NORMETOAdmin.displayDate((DateTime)e.Value);
                                e.FormattingApplied = true;
                                break;
                            case 1:
                                e.FormattingApplied = true;
                                break;
                            case 2:
                                e.FormattingApplied = true;
                                break;
                            case 3:
                                // An empty-string value is left unformatted; the checkbox handler
                                // stores string.Empty in column 6 for hidden rows.
                                if (!String.IsNullOrEmpty(e.Value.ToString()))
                                    e.Value = NORMETOAdmin.displayMoney((long)e.Value);
                                e.FormattingApplied = true;
                                break;
                            case 4:
                                if (!String.IsNullOrEmpty(e.Value.ToString()))
                                    e.Value = NORMETOAdmin.displayMoney((long)e.Value);
                                e.FormattingApplied = true;
                                break;
                            case 5:
                                e.Value = e.Value.ToString();
                                e.FormattingApplied = true;
                                break;
                            case 6:
                                if (!String.IsNullOrEmpty(e.Value.ToString()))
                                    e.Value = NORMETOAdmin.displayMoney((long)e.Value);
                                e.FormattingApplied = true;
                                break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The cast assumes every editable column is a text box column, which holds for the
        /// designer's column set.
        /// </summary>
        private void cniDataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            editingControl = (DataGridViewTextBoxEditingControl)e.Control;
        }

        /// <summary>
        /// Parses the typed text as a decimal and scales it by 100, truncating, so "12.345" is
        /// stored as 1234 and an empty box as 0. It then rebuilds the totals from all rows, hidden
        /// rows included. Example: starting balance -10000 with entries 3000 and 2500 gives
        /// remaining 4500 and applied 5500.
        /// </summary>
        private void cniDataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                long value = 0;
                if (!string.IsNullOrEmpty(editingControl.Text))
                    value = (long)(decimal.Parse(editingControl.Text) * 100);
                cniDataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = value;

                long remaining = -startingbal;

                foreach (DataGridViewRow row in cniDataGridView1.Rows)
                {
                    try
                    {
                        // Rows whose column 6 is empty or not a long are skipped by the inner
                        // catch and count as zero.
                        if (!string.IsNullOrEmpty(row.Cells[6].Value.ToString()))
                            remaining -= (long)row.Cells[6].Value;
                    }
                    catch (Exception)
                    {
                    }
                }
                this.textBoxRemaining.Text = NORMETOAdmin.displayMoney(remaining);
                this.txtAppliedAmount.Text = NORMETOAdmin.displayMoney(-startingbal - remaining);
            }
            catch (FormatException)
            {
                // After a parse failure the cell is reset to 0 and the totals keep their previous
                // values.
                MessageBox.Show("\"" + editingControl.Text + "\" is not a valid number");
                cniDataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
            }
            catch (Exception)
            {
            }
            // Cleared so the next edit must go through EditingControlShowing again.
            editingControl = null;
        }

        /// <summary>
        /// Fills the Transfer Amount column greedily in grid order, hidden rows included, until the
        /// available amount is used up. Example: 10000 available and patient balances 4000, 3000,
        /// 5000 give 4000, 3000 and then 3000 with 0 remaining.
        /// </summary>
        private void buttonCloseOutAll_Click(object sender, EventArgs e)
        {
            // Moving the current cell to the first row commits any edit in progress, so
            // CellEndEdit runs before amounts are overwritten.
            if (cniDataGridView1.Rows.Count > 0 && cniDataGridView1.Columns.Count > 0 && cniDataGridView1.Rows[0].Cells[0].Visible)
                cniDataGridView1.CurrentCell = cniDataGridView1.Rows[0].Cells[0];          //Clear any edit in progress
            long balance = -startingbal;
            foreach (DataGridViewRow row in cniDataGridView1.Rows)
            {
                //case where the payment can be fully applied to this invoice
                try
                {
                    // If the rest fits in this invoice's patient balance, the whole rest goes here
                    // and the loop stops.
                    if (balance - (long)row.Cells[4].Value <= 0)
                    {
                        //Apply to this invoice
                        row.Cells[6].Value = balance;
                        balance = 0;
                        break;
                    }
                    else if ((long)row.Cells[4].Value < 0)
                    {
                        // Invoices with a negative patient balance receive nothing.
                        continue;
                    }

                    // Otherwise this invoice takes its full patient balance and the loop moves on.
                    row.Cells[6].Value = (long)row.Cells[4].Value;
                    balance -= (long)row.Cells[6].Value;
                    if (balance == 0)
                    {
                        break;
                    }
                }
                catch (Exception) { };
            }
            this.textBoxRemaining.Text = NORMETOAdmin.displayMoney(balance);
            this.txtAppliedAmount.Text = NORMETOAdmin.displayMoney( -startingbal - balance);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// For each row with a nonzero amount, two transactions are created with the same
        /// timestamp. The target invoice gets -amount and the source invoice gets +amount, so each
        /// pair nets to zero. Each transaction gets its id from createTransP before payInvoice is
        /// called on it.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            NORMETOAdmin ad = NORMETOAdmin.Admin;
            AuditLog_RecordAction.AddWrapper auditWrap1 = null;
            string ptname = ad.getPatientName(this.acctid, out auditWrap1);
            foreach (DataGridViewRow row in cniDataGridView1.Rows)
            {
                long amount = 0;
                try
                {
                    // Empty or non-long cells, including those cleared by the checkbox, leave the
                    // amount at 0 and the row is skipped.
                    if (!string.IsNullOrEmpty(row.Cells[6].Value.ToString()))
                        amount = (long)row.Cells[6].Value;
                }
                catch (Exception) { };
                if (amount != 0)
                {
                    Invoice i = (Invoice)row.Tag;
                    DateTime? tdate = DateTime.Now;
                    // Same-account transfers use transaction type 23 with notes naming the other
                    // invoice. Transfers to a linked account use type 14, are booked on that
                    // account, and write a copy entry to the audit log.
                    if (i.acctid.Equals(this.acctid))
                    {
                        TransP p = new TransP(0, tdate, i.invoice, -amount, 0, 0, 23, CNIcomponent.updateXML("", "a", "Paid as part of invoice #" + invoice.invoice + " " + i.date.GetValueOrDefault().ToShortDateString()), i.locid, ad.getCurrentEmpid());
                        p.acctid = this.acctid;
                        p.LinkedTransaction = this.transP;
                        p.transid = ad.createTransP(p);
                        p.payInvoice(ad, i);

                        TransP p2 = new TransP(0, tdate, invoice.invoice, amount, 0, 0, 23, CNIcomponent.makexml("Pay for invoice #" + i.invoice + " " + i.date.GetValueOrDefault().ToShortDateString(), "a"), i.locid, ad.getCurrentEmpid());
                        p2.acctid = this.acctid;
                        p2.LinkedTransaction = this.transP;
                        p2.transid = ad.createTransP(p2);
                        p2.payInvoice(ad, invoice);

                        if (transP != null)
                        {
                            // Both invoice numbers are added for every row, so the source invoice
                            // can appear in the list more than once.
                            transP.LinkedInvoices.Add(i.invoice);
                            transP.LinkedInvoices.Add(invoice.invoice);
                        }
                    }
                    else
                    {
                        AuditLog_RecordAction.convertAndAdd2(auditWrap1, NORMETOAdmin.DataActionType.Copy, "Copying", "to Transaction Payment");
                        TransP p = new TransP(0, tdate, i.invoice, -amount, 0, 0, 14, CNIcomponent.makexml("Patient - Transfer From " + ptname, "a"), i.locid, ad.getCurrentEmpid());
                        p.acctid = i.acctid;
                        p.LinkedTransaction = this.transP;
                        p.transid = ad.createTransP(p);
                        p.payInvoice(ad, i);
                        TransP p2 = new TransP(0, tdate, invoice.invoice, amount, 0, 0, 14, CNIcomponent.makexml("Patient - Transfer To " + row.Cells[2].Value?.ToString(), "a"), i.locid, ad.getCurrentEmpid());
                        p2.acctid = this.acctid;
                        p2.LinkedTransaction = this.transP;
                        p2.transid = ad.createTransP(p2);
                        p2.payInvoice(ad, invoice);

                        if (transP != null)
                        {
                            transP.LinkedInvoices.Add(i.invoice);
                            transP.LinkedInvoices.Add(invoice.invoice);
                        }
                    }
                }
            }
            // The parent transaction is saved once, after all rows, and only if something was
            // linked to it.
            if (transP != null && transP.LinkedInvoices.Count > 0)
                NORMETOAdmin.Admin.updateTransP(transP, acctid);
            Close();
        }

        private void cniDataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            loadInv(sender, e);
        }

        private void cniDataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            loadInv(sender, e);
        }

        /// <summary>
        /// Checking shows every row. Unchecking hides each row whose Patient cell differs from this
        /// account's name, which means the "* " linked rows. It also blanks their transfer amount
        /// so Apply and the total loops treat them as zero.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                for(int i = 0; i < cniDataGridView1.Rows.Count; i++)
                {
                    if (!cniDataGridView1.Rows[i].Visible)
                        cniDataGridView1.Rows[i].Visible = true;
                }
            }
            else
            {
                for (int i = 0; i < cniDataGridView1.Rows.Count; i++)
                {
                    if (!cniDataGridView1.Rows[i].Cells[2].Value.Equals(ptname))
                    {
                        cniDataGridView1.Rows[i].Cells[6].Value = string.Empty;
                        cniDataGridView1.Rows[i].Visible = false;
                    }
                }
            }
        }
    }
}
