/*
 * Builds an invoice report window that lists, for each invoice in a date range, patient and
 * insurance charges, payments, adjustments, write-offs and balances, with a bold totals row,
 * several filters, and print or file export. Two background passes drive it. run starts doWork,
 * which loads every invoice in the range into ins, and workCompleted then fills the insurance,
 * tab, provider and location lists; setting the first provider raises that list's change event,
 * which calls reload. reload copies the current filters into insid, empids and locid and starts
 * doWork2, which turns the loaded invoices into rows in al and sums the totals fields, and
 * workCompleted2 then shows at most 10,000 rows plus totals. A filter change reruns only the
 * second pass over the invoices already in ins, while Refresh reruns both.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using normeto.libs;
using System.ComponentModel;
using normeto.opti.utilities;
using System.Collections.Generic;
using Callaren;
using System.Drawing.Printing;
using System.Collections;
using System.Drawing;
using normeto.opti.eyecarrot;
using Patient = normeto.libs.Patient;
using VelteRix;
using Utilities = normeto.opti.utilities.Utilities;

namespace Insight3
{
	public partial class repPage_invoice : Form
    {
        /// <summary>
        /// Categories that getPayment sorts an invoice's non-void payments into, each chosen by the
        /// payment's numeric type.
        /// </summary>
        private enum paymentTypes { Pat_Paid, Pat_Adjustment, Ins_Paid, Ins_WO, Ins_Other, Transfers };
            /// <summary>
            /// Selects whether getTrans sums the patient share or the insurance share of an
            /// invoice's charges.
            /// </summary>
            private enum transType { Patient, Insurance };

        /// <summary>
        /// Rows built by doWork2, one ListViewItem per invoice that passed the filters; it is
        /// replaced with a new list on every reload and may hold more rows than the list view
        /// shows.
        /// </summary>
        public ArrayList al;
        private Button button1;
        private Button button2;
        private CheckBox checkHlink;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ComboBox cmbLocation;
        private ComboBox cmbIns;
        private ComboBox cmbDocs;
        private ToolStripMenuItem displayCMSStatusToolStripMenuItem;
        /// <summary>
        /// End of the report's date range, passed to admin.getAllInvoice by doWork and shown in
        /// label39.
        /// </summary>
        private DateTime? eday;
        /// <summary>
        /// Provider ids from the provider list; an empty list means no provider filter.
        /// </summary>
        public List<int> empids;
        private ToolStripMenuItem fileToolStripMenuItem;
        /// <summary>
        /// Every invoice loaded for the date range, in load order; a row's cell 19 indexes into
        /// this array, so it must not change between doWork2 and a double-click.
        /// </summary>
        public Invoice[] ins;
        /// <summary>
        /// Audit wrappers returned by getAllInvoice; only the invoice wrapper is used, as the base
        /// audit record for the list view.
        /// </summary>
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapInv;
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapInvTrans;
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapInvTransP;
        /// <summary>
        /// Tab names from admin.getInsuranceTabs, shown in cmbTabs after the "All Insurance Tabs"
        /// entry.
        /// </summary>
        public string[] insuranceTabs;
        /// <summary>
        /// Insurance filter set by reload from getInsurance: {0} for all insurances, {-1} for
        /// private pay, or a parent insurer id followed by its direct sub-insurers.
        /// </summary>
        public int[] insid;
        public Insurance[] insurances;
        private Label label1;
        private Label label2;
        private Label label39;
        private Label label56;
        private NORMETOListView listView1;
        /// <summary>
        /// Audit record attached to print and file export of the full list; cleared whenever the
        /// list is rebuilt.
        /// </summary>
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapListView1;
        /// <summary>
        /// Audit record for the H-Link view, a copy of alAddWrapListView1 limited to the invoice
        /// numbers still shown; null when no rows remain or there is no base record.
        /// </summary>
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapListView1Hlink;
        /// <summary>
        /// Location filter set by reload; doWork2 ignores it unless the company is multi-location
        /// and the value is above zero.
        /// </summary>
        public int locid;
        private NORMETOAdmin admin;
        private MenuStrip menuStrip1;
        private ProgressBar progressBar1;
        private DateTime? sday;
        private ToolStripMenuItem insAuditToolStripMenuItem;
        private ComboBox cmbTabs;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private Employee[] emps;
        /// <summary>
        /// Sort direction passed to ListViewItemComparer; columnClick flips it only when the same
        /// column is clicked twice in a row.
        /// </summary>
        public bool ascend = true;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Running totals shown in the bold totals row, in the units NORMETOAdmin.displayMoney formats.
        /// </summary>
        public long ins_bal = 0L;
        public long ins_bill = 0L;
        public long ins_other = 0L;
        public long ins_pay = 0L;
        public long ins_wo = 0L;
        public long pat_adj = 0L;
        public long pat_bal = 0L;
        public long pat_bill = 0L;
        public long pat_pay = 0L;
        public long transfers = 0L;
        /// <summary>
        /// Index of the column last used for sorting; starts at 0, the Date column.
        /// </summary>
        public int pop_up = 0;
        /// <summary>
        /// Set once the tab-filter warning has been answered, so the dialog appears at most once
        /// per window.
        /// </summary>
        private Boolean seenWarningAboutTabs = false;
        /// <summary>
        /// Zero-based insurance tab picked in cmbTabs, or -1 when "All Insurance Tabs" is selected
        /// and no tab filter applies.
        /// </summary>
        private int tabIndiceSelected = -1;

        /// <summary>
        /// Stores the range and builds sixteen columns whose order must match the first sixteen
        /// cells of each row in doWork2 and of the totals row. Show is called before run so the
        /// window and its progress bar are on screen while invoices load. The H-Link checkbox only
        /// becomes visible when the company has H-Link enabled.
        /// </summary>
        public repPage_invoice(NORMETOAdmin _admin, DateTime? sday, DateTime? eday)
        {
            admin = _admin;
            this.sday = sday;
            this.eday = eday;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            if (admin.getComp().hLinkEnabled)
            {
                checkHlink.Visible = true;
            }
            label39.Text = "Dates: " + NORMETOAdmin.displayDate(sday) + " - " + NORMETOAdmin.displayDate(eday);
            listView1.ColumnClick += new ColumnClickEventHandler(columnClick);
            addColumnHeader("Date", 100, true);
            addColumnHeader("Patient", 100, true);
            addColumnHeader("Invoice", 65, false);
            addColumnHeader("Provider", 65, false);
            addColumnHeader("Ins", 50, false);
            addColumnHeader("Pat Billed", 100, false);
            addColumnHeader("Pat Payment", 100, false);
            addColumnHeader("Adjustments", 100, false);
            addColumnHeader("Pat Balance", 100, false);
            addColumnHeader("Transfers", 80, false);
            addColumnHeader("Ins Billed", 80, false);
            addColumnHeader("Ins Payments", 80, false);
            addColumnHeader("Ins Write-Off", 80, false);
            addColumnHeader("Ins Other", 80, false);
            addColumnHeader("Ins Balance", 80, false);
            addColumnHeader("Tot Payments", 80, false);
            Show();
            run();
        }

        /// <summary>
        /// Adds a list view column, left-aligned when alignL is true and right-aligned otherwise,
        /// which is how the money columns line up on the right.
        /// </summary>
        private void addColumnHeader(string text, int size, bool alignL)
        {
            HorizontalAlignment alignment = HorizontalAlignment.Left;
            if (!alignL)
            {
                alignment = HorizontalAlignment.Right;
            }
            listView1.Columns.Add(text, size, alignment);
        }

        /// <summary>
        /// Prints or previews the report. When the list is visible, only the list and the two
        /// labels are printed; otherwise the whole form is passed to CNIPrinter. In insurance-audit
        /// mode the date label gains a generation stamp and the title is blanked for the printout,
        /// and both labels get their saved text back afterwards. The list's sorter is detached
        /// while printing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                this.AutoScrollPosition = new Point(0, 0);

                CNIPrinter pp;
                PrintDocument doc = new PrintDocument();
                PrintPreviewDialog printPreviewDialog1 = new PrintPreviewDialog();

                IComparer myComparer = listView1.ListViewItemSorter;
                listView1.ListViewItemSorter = null;
                String tmp = label39.Text;
                String tmp2 = label1.Text;

                // The audit-mode text is appended to label39, which is restored from tmp below.
                if (insAuditToolStripMenuItem.Checked)
                {
                    label39.Text += " Generated by Crystal Practice Management on " + NORMETOAdmin.displayDate(DateTime.Today) + " at " + NORMETOAdmin.displayTime(DateTime.Now);
                    label1.Text = "";
                }
                List<normeto.libs.AuditLog_RecordAction.AddWrapper> alAddWrapList = null;
                // Chooses the audit record that matches what the list currently shows, the H-Link
                // subset or the full list.
                if (listView1.Visible)
                {
                    if (!checkHlink.Checked) ValneVo.Add(ref alAddWrapList, alAddWrapListView1);
                    else ValneVo.Add(ref alAddWrapList, alAddWrapListView1Hlink);
                    pp = new CNIPrinter(null, .90f);
                    pp.ct.Add(listView1);
                    pp.ct.Add(label1);
                    pp.ct.Add(label39);
                }
                else
                {
                    pp = new CNIPrinter(this, .90f);
                }
                doc.PrintPage += new PrintPageEventHandler(pp.print_PrintPage);
                printPreviewDialog1.Document = doc;
                printPreviewDialog1.FormBorderStyle = FormBorderStyle.Fixed3D;
                printPreviewDialog1.SetBounds(20, 20, this.Width, this.Height);

                // Nothing is printed or logged when no printer settings are returned.
                PrinterSettings printerSettings = admin.getPrinterSettings();
                if (printerSettings != null)
                {
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapList, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    doc.PrinterSettings = printerSettings;
                    doc.DefaultPageSettings = printerSettings.DefaultPageSettings;
                    CNIPrinter.FixFPU();
                    if (admin.getPrintPreview()) printPreviewDialog1.ShowDialog();
                    else
                        doc.Print();

                    listView1.ListViewItemSorter = myComparer;
                }
                label39.Text = tmp;
                label1.Text = tmp2;
            }
            catch (InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Keeps Print to File enabled exactly when Print is, so both become usable only after
        /// workCompleted2 turns on button1.
        /// </summary>
        private void button1_EnabledChanged(object sender, EventArgs e)
        {
            button2.Enabled = this.button1.Enabled;
        }

        /// <summary>
        /// Writes the list view to a file, logging it with the audit record for whichever view is
        /// shown.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (!checkHlink.Checked) Utilities2.printToFile(listView1, "invoice", null, alAddWrapListView1);
            else Utilities2.printToFile(listView1, "invoice", null, alAddWrapListView1Hlink);
        }

        /// <summary>
        /// Checking narrows the list to invoices that still have an unsent insurance balance;
        /// unchecking rebuilds the list from al. The narrowing walks the items from last to first
        /// so that RemoveAt does not shift items not yet visited. An invoice is kept when at least
        /// one non-void transaction has a nonzero insurance balance and is not marked SentToHlink.
        /// The invoice numbers of kept rows, read from each Tag, form the id list of the cloned
        /// audit record.
        /// </summary>
        private void checkHlink_CheckedChanged(object sender, EventArgs e)
        {
            if (checkHlink.Checked)
            {
                alAddWrapListView1Hlink = null;
                List<int> invoiceids = null;
                for (int i = listView1.Items.Count - 1; i >= 0; i += -1)
                {
                    ListViewItem item = listView1.Items[i];
                    // Reads the invoice's position in ins from the sub-item just past the visible
                    // columns.
                    int index = int.Parse(item.SubItems[listView1.Columns.Count + 1].Text);
                    bool sent = true;
                    for (int j = 0; j < ins[index].trans.Count; j++)
                    {
                        Trans t = ins[index].trans[j];
                        if (!t.isVoid() && t.ins_bal != 0 && !t.SentToHlink)
                        {
                            sent = false;
                            break;
                        }
                    }
                    if (sent) listView1.Items.RemoveAt(i);
                    else if (item.Tag != null && item.Tag is int)
                        ValneVo.Add(ref invoiceids, (int)item.Tag);
                }

                // The H-Link audit record is only built when some invoice numbers were kept and a
                // base audit record with a log exists.
                if (ValneVo.NotNullOrEmpty(invoiceids) && alAddWrapListView1 != null && alAddWrapListView1.auditLog != null)
                {
                    alAddWrapListView1Hlink = (AuditLog_RecordAction.AddWrapper)alAddWrapListView1.Clone(false);
                    alAddWrapListView1Hlink.auditLog.acctidList = invoiceids;
                }
            }
            else
            {
                // Rebuilding refills the list from al with the same 10,000-row cap as
                // workCompleted2, and both audit records are cleared.
                listView1.BeginUpdate();
                alAddWrapListView1 = null;
                alAddWrapListView1Hlink = null;
                listView1.Items.Clear();
                bool max = false;
                for (int j = 0; (!max && (j < this.al.Count)); j++)
                {
                    if (j < 10000)
                    {
                        listView1.Items.Add((ListViewItem)this.al[j]);
                    }
                    else
                    {
                        max = true;
                    }
                }
                listView1.EndUpdate();
            }
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clicking the column already sorted flips the direction; a different column keeps the
        /// current direction. For example, workCompleted sets ascend to false and calls this with
        /// column 0; if pop_up is still 0 the direction flips to ascending, but after sorting on
        /// another column it stays descending.
        /// </summary>
        private void columnClick(object sender, ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
            {
                ascend = !ascend;
            }
            this.pop_up = e.Column;
            this.listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }

        /// <summary>
        /// Location change; reruns the second pass with the new location filter.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            reload();
        }

        /// <summary>
        /// Provider change; reruns the second pass with the new provider filter. This handler also
        /// starts the first load when workCompleted sets the provider index.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            reload();
        }

        /// <summary>
        /// Adds or removes the two CMS status columns and widens or narrows the window by their
        /// combined 240 pixels. The menu check is flipped only after the columns change, and the
        /// reload that follows reads it, since doWork2 fills the status cells only while it is
        /// checked.
        /// </summary>
        private void displayCMSStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!displayCMSStatusToolStripMenuItem.Checked)
            {
                this.Width += 240;
                addColumnHeader("CMS Status", 120, false);
                addColumnHeader("CMS Status Date", 120, false);
            }
            else
            {
                removeColumnHeader("CMS Status");
                removeColumnHeader("CMS Status Date");
                this.Width -= 240;
            }
            displayCMSStatusToolStripMenuItem.Checked = !displayCMSStatusToolStripMenuItem.Checked;
            reload();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on the worker thread; loads all invoices in the date range into ins and captures
        /// the audit wrappers. The worker is passed through so getAllInvoice can report progress.
        /// </summary>
        public virtual void doWork(object sender, DoWorkEventArgs e)
        {
            ins = admin.getAllInvoice(sday, eday, true, (BackgroundWorker)sender, true, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
        }

        /// <summary>
        /// Builds one row a loaded invoice that passes the insurance, provider, location and
        /// insurance-tab filters, into al, and the totals. Cell 19 holds the invoice's position in
        /// ins, the Tag its invoice number.
        /// </summary>
        public virtual void doWork2(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = (BackgroundWorker)sender;
            // Totals are reset because every reload reruns this pass over the same invoices.
            ins_bal = ins_bill = ins_other = ins_pay = ins_wo = 0L;
            pat_adj = pat_bal = pat_bill = pat_pay = transfers = 0L;
            alAddWrapListView1 = alAddWrapInv;
            // No invoices loaded leaves al empty, and workCompleted2 then shows only a zero totals
            // row.
            if (ins == null) return;
            Dictionary<int, string> names = new Dictionary<int, string>();
            for (int i = 0; i < ins.Length; i++)
            {
                // Progress is the share of invoices visited; for example at i = 50 of 200 invoices
                // it reports 25 percent.
                if (ins.Length > 0) bw.ReportProgress(i * 100 / ins.Length);
                Invoice inv = ins[i];
                // Voided invoices, quotes and null entries are never shown or totalled.
                if (inv == null || inv.void_date.HasValue || inv.isQuote) continue;
                if (admin.multiLocation && locid > 0 && inv.locid != locid) continue;
                // With a provider filter, an invoice is kept if its own provider is selected or if
                // any non-void transaction's optiid is selected.
                if (empids.Count != 0 && !empids.Contains(inv.empid))
                {
                    bool found = false;
                    foreach (Trans t in inv.trans)
                        if (!t.isVoid() && empids.Contains(t.optiid)) { found = true; break; }
                    if (!found) continue;
                }
                int[] invIns = inv.getInsIds();
                // insid {0} is every invoice, {-1} private pay (no insurer), else the chosen insurer
                // and its sub-insurances.
                int[] insids = new int[] { 0 };
                // Private pay keeps only invoices that have no insurance at all.
                if (insid[0] == -1 && invIns.Length > 0) continue;
                // With a chosen insurer, only the invoice's insurers that belong to the chosen
                // group are summed; for example insid {5, 12} against invoice insurers {12, 30}
                // leaves {12}, while invoice insurers {30} alone skip the invoice.
                if (insid[0] > 0)
                {
                    insids = JOIN(new List<int>(insid), invIns);
                    if (insids.Length == 0) continue;
                }
                int insAtIndex = -1;
                // The tab filter loads the patient for each invoice and keeps the invoice only if
                // the insurer on the selected tab is one of the invoice's insurers; the amounts
                // below are then limited to that insurer.
                if (tabIndiceSelected >= 0)
                {
                    AuditLog_RecordAction.AddWrapper alPat = null;
                    Patient pat = admin.getPatient(inv.acctid, out alPat);
                    if (pat == null) continue;
                    insAtIndex = pat.getInsuranceId(tabIndiceSelected);
                    if (Array.IndexOf(invIns, insAtIndex) < 0) continue;
                }

                // Patient amounts ignore the insurance filter but still honour the provider
                // filter.
                long patBilled = getTrans(inv, empids, transType.Patient);
                long patPaid = getPayment(inv, empids, paymentTypes.Pat_Paid);
                long patAdj = getPayment(inv, empids, paymentTypes.Pat_Adjustment);
                long trans = getPayment(inv, empids, paymentTypes.Transfers);
                long insBilled = 0L, insPaid = 0L, insWO = 0L, insOther = 0L;
                // Insurance amounts are summed once per insurer id in insids; for {0} this is a
                // single pass over all insurers.
                foreach (int id in insids)
                {
                    insBilled += getInsBal(inv, id, insAtIndex);
                    insPaid += getPayment(inv, empids, paymentTypes.Ins_Paid, id, insAtIndex);
                    insWO += getPayment(inv, empids, paymentTypes.Ins_WO, id, insAtIndex);
                    insOther += getPayment(inv, empids, paymentTypes.Ins_Other, id, insAtIndex);
                }
                // Payments are stored below zero, so a balance is the sum of charges and payments.
                long patBalance = patBilled + patPaid + patAdj;
                long insBalance = insBilled + insPaid + insWO + insOther;

                string name;
                // Patient names are cached per run, so several invoices for one account look the
                // name up once.
                if (!names.TryGetValue(inv.acctid, out name))
                {
                    AuditLog_RecordAction.AddWrapper alName = null;
                    name = admin.getPatientName(inv.acctid, out alName);
                    names[inv.acctid] = name;
                }
                AuditLog_RecordAction.AddWrapper alStatus = null;
                // Twenty cells: sixteen visible columns, CMS status and status date, provider NPI
                // in insurance-audit mode, and at index 19 the invoice's position in ins, read by
                // the double-click and H-Link handlers.
                string[] row = new string[] { NORMETOAdmin.displayDate(inv.date), name, inv.invoice.ToString(), getEmpInitials(inv.empid),
                    getInsNames(inv, insid[0], false), NORMETOAdmin.displayMoney(patBilled), NORMETOAdmin.displayMoney(patPaid),
                    NORMETOAdmin.displayMoney(patAdj), NORMETOAdmin.displayMoney(patBalance), NORMETOAdmin.displayMoney(trans),
                    NORMETOAdmin.displayMoney(insBilled), NORMETOAdmin.displayMoney(insPaid), NORMETOAdmin.displayMoney(insWO),
                    NORMETOAdmin.displayMoney(insOther), NORMETOAdmin.displayMoney(insBalance), NORMETOAdmin.displayMoney(patPaid + insPaid),
                    getClaimStatus(inv, out alStatus), getClaimStatusDate(inv, out alStatus),
                    insAuditToolStripMenuItem.Checked ? getProviderNPI(inv.empid) : "", i.ToString() };
                ListViewItem lvi = new ListViewItem(row);
                // The Tag keeps the invoice number, used for the H-Link audit id list.
                lvi.Tag = inv.invoice;
                al.Add(lvi);

                pat_bill += patBilled;
                pat_pay += patPaid;
                pat_adj += patAdj;
                pat_bal += patBalance;
                transfers += trans;
                // The totals row shows ins_bal under Ins Billed and ins_bill under Ins Balance.
                ins_bal += insBilled;
                ins_pay += insPaid;
                ins_wo += insWO;
                ins_other += insOther;
                ins_bill += insBalance;
            }
        }

        /// <summary>
        /// Returns the values of list2 that also occur in list, in list2's order; a value repeated
        /// in list2 is kept each time. An empty result means the invoice has none of the wanted
        /// insurers.
        /// </summary>
        public int[] JOIN(List<int> list, int[] list2)
        {
            List<int> retval = new List<int>();
            for (int i = 0; i < list2.Length; i++)
                if (list.Contains(list2[i]))
                    retval.Add(list2[i]);
            return retval.ToArray();
        }

        /// <summary>
        /// Finds the provider's NPI by scanning cmbDocs from index 1, past the first entry. Single
        /// employees are matched directly; for a group, a matching member id is looked up through
        /// admin.getEmployee. "NA" is returned when no entry matches.
        /// </summary>
        private string getProviderNPI(int empid)
        {
            for (int i = 1; i < cmbDocs.Items.Count; i++)
            {
                if (cmbDocs.Items[i] is Employee)
                {
                    if (((Employee)cmbDocs.Items[i]).empid == empid)
                        return ((Employee)cmbDocs.Items[i]).npi;
                }
                else if (cmbDocs.Items[i] is NORMETOGroupItem)
                {
                    for (int j = 0; j < ((NORMETOGroupItem)cmbDocs.Items[i]).ids.Count; j++)
                    {
                        if (((NORMETOGroupItem)cmbDocs.Items[i]).ids[j] == empid)
                        {
                            return admin.getEmployee(((NORMETOGroupItem)cmbDocs.Items[i]).ids[j]).npi;
                        }
                    }
                }
            }
            return "NA";
        }

        /// <summary>
        /// Returns the patient's insurance ID for one insurer when insid is above zero. Otherwise
        /// it lists the IDs for every insurer on the invoice, joined by ", ", with "NA" where the
        /// patient has none; for example insurers {3, 7} with only 3 on file gives "A1, NA" if 3's
        /// ID is "A1". An invoice without insurers gives an empty string and no patient is loaded.
        /// </summary>
        private string getPatientInsuranceId(Invoice inv, int insid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (insid > 0)
            {
                Patient pat = admin.getPatient(inv.acctid, out alAddWrap);
                return pat.getInsID(insid);
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                int[] insidities = inv.getInsIds();
                if (insidities.Length > 0)
                {
                    Patient pat = admin.getPatient(inv.acctid, out alAddWrap);
                    for (int j = 0; j < insidities.Length; j++)
                    {
                        if (sb.Length > 0) sb.Append(", ");
                        string patInsId = pat.getInsID(insidities[j]);
                        if (string.IsNullOrEmpty(patInsId)) patInsId = "NA";
                        sb.Append(patInsId);
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Describes the invoice's claim state for the CMS Status column, or "" when that column is
        /// off. An invoice whose transactions all have insid 0 is "No Ins". With exactly one claim
        /// form, a print record wins and its print type is shown; otherwise the form's batch flag
        /// and readiness decide the text. Each outcome after "Multiple Claims" also hands back an
        /// audit record for the query, except the last fallback, which returns the invoice number.
        /// </summary>
        public virtual string getClaimStatus(Invoice inv, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            if (!displayCMSStatusToolStripMenuItem.Checked) return "";
            else
            {
                bool hasIns = false;
                // Void transactions also count here, unlike in the amount sums.
                for (int j = 0; j < inv.trans.Count; j++)
                {
                    if (inv.trans[j].insid != 0)
                    {
                        hasIns = true;
                        break;
                    }
                }
                if (!hasIns) return "No Ins";
                else
                {
                    AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
                    HCFA_data[] datas = admin.getHCFA_data(inv.invoice, out alAddWrapTemp);
                    if (datas == null || datas.Length == 0) return "No Form";
                    else if (datas.Length > 1) return "Multiple Claims";
                    else
                    {
                        AuditLog_RecordAction da = null;
                        // Only the first print record for the form's insurer is used.
                        HCFA_print[] prints = admin.getHCFA_print(inv.invoice, datas[0].insid, out alAddWrapTemp);

                        if (prints.Length != 0)
                        {
                            da = new AuditLog_RecordAction(prints[0].acctid, null, false, prints[0].invoiceid, null, "hcfa_print", 0L, null, NORMETOAdmin.DataType.HcfaPrint, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
                            da.dataId2 = prints[0].insid;
                            da.dataId3 = prints[0].print_num;
                            da.description = "HCFA Print status";
                            alAddWrap = new AuditLog_RecordAction.AddWrapper(da);
                            return HCFA_print.getPtype(prints[0].ptype);
                        }
                        else
                        {
                            da = new AuditLog_RecordAction(datas[0].acctid, null, false, datas[0].invoiceid, null, "hcfa_data", 0L, null, NORMETOAdmin.DataType.HcfaData, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
                            da.dataId2 = datas[0].insid;
                            da.description = "HCFA Data status";

                            if (datas[0].batch)
                            {
                                alAddWrap = new AuditLog_RecordAction.AddWrapper(da);
                                return "Waiting in Batch";
                            }

                            HCFA_data.readyStatus ready = datas[0].getReady();
                            if (ready == HCFA_data.readyStatus.Ready)
                            {
                                alAddWrap = new AuditLog_RecordAction.AddWrapper(da);
                                return "Created (Ready)";
                            }
                            else if (ready == HCFA_data.readyStatus.NotReady)
                            {
                                alAddWrap = new AuditLog_RecordAction.AddWrapper(da);
                                return "Created (Not Ready)";
                            }
                            else if (ready == HCFA_data.readyStatus.Hold)
                            {
                                alAddWrap = new AuditLog_RecordAction.AddWrapper(da);
                                return "HOLD";
                            }
                            else return inv.invoice.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives the claim form's date as MM/dd/yyyy for the CMS Status Date column, following the
        /// same insurance and form-count checks as getClaimStatus. It returns "" when the column is
        /// off, there is no insurance, or there is no form; "Multiple Dates" when there are several
        /// forms; and "No Date" when the single form has no day.
        /// </summary>
        public virtual string getClaimStatusDate(Invoice inv, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (!displayCMSStatusToolStripMenuItem.Checked) return "";
            else
            {
                bool hasIns = false;
                for (int j = 0; j < inv.trans.Count; j++)
                {
                    if (inv.trans[j].insid != 0)
                    {
                        hasIns = true;
                        break;
                    }
                }
                if (!hasIns) return "";
                else
                {
                    AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
                    HCFA_data[] datas = admin.getHCFA_data(inv.invoice, out alAddWrapTemp);
                    if (datas == null || datas.Length == 0) return "";
                    else if (datas.Length > 1) return "Multiple Dates";
                    else
                    {
                        AuditLog_RecordAction da = new AuditLog_RecordAction(datas[0].acctid, null, false, datas[0].invoiceid, null, "hcfa_data", 0L, null, NORMETOAdmin.DataType.HcfaData, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
                        da.dataId2 = datas[0].insid;
                        da.description = "HCFA Data status date";
                        alAddWrap = new AuditLog_RecordAction.AddWrapper(da);

                        if (!datas[0].day.HasValue) return "No Date";
                        else return datas[0].day.Value.ToString("MM/dd/yyyy");
                    }
                }
            }
        }

        /// <summary>
        /// Turns the provider selection into ids: one employee id, all ids of a group, or an empty
        /// list for the "All Employees" text entry, which means no provider filter.
        /// </summary>
        public virtual List<int> getEmployees()
        {
            List<int> id = new List<int>();
            if (cmbDocs.SelectedItem is Employee)
                id.Add(((Employee)cmbDocs.SelectedItem).empid);
            else if (cmbDocs.SelectedItem is NORMETOGroupItem)
                id.AddRange(((NORMETOGroupItem)cmbDocs.SelectedItem).ids.ToArray());
            return id;
        }

        /// <summary>
        /// Maps a provider id to initials, loading the employee list on first use if workCompleted
        /// has not already filled emps; an unknown id is shown as the number itself.
        /// </summary>
        private string getEmpInitials(int empid)
        {
            if (emps == null)
                emps = admin.getAllEmps(false);
            foreach (Employee e in emps)
                if (e.empid == empid)
                    return e.initials;
            return empid.ToString();
        }

        /// <summary>
        /// Insurance share of the invoice's charges for one insurer, or for all insurers when
        /// insidSearchingFor is 0, honouring the tab insurer and provider filter.
        /// </summary>
        private long getInsBal(Invoice inv, int insidSearchingFor, int insAtIndex)
        {
            return getTrans(inv, empids, transType.Insurance, insidSearchingFor, insAtIndex);
        }

        /// <summary>
        /// Text for the Ins column: empty for private pay, the chosen insurer's abbreviation (or
        /// full name) for a specific insurer, falling back to its id when it is not in insurances,
        /// and the invoice's own list of insurer abbreviations for 0.
        /// </summary>
        public virtual string getInsNames(Invoice inv, int insid, bool fullname)
        {
            if (insid < 0)
            {
                return "";
            }
            else if (insid > 0)
            {
                for (int j = 0; j < insurances.Length; j++)
                {
                    if (insid == insurances[j].insid)
                    {
                        if (fullname) return insurances[j].getInsValue(1, Insurance.ifields.name);
                        return insurances[j].getInsValue(1, Insurance.ifields.abbrev);
                    }
                }
                return insid.ToString();
            }
            return inv.getInsAbbrevNames(insurances);
        }

        /// <summary>
        /// Sums the insurance share of non-void payments whose type is none of 22, 3, 21 and 7, the
        /// same set getPayment counts as Ins Other. insid 0 takes every insurer. The tab insurer
        /// restriction applies only when insid is 0.
        /// </summary>
        public virtual long getInsOther(Invoice inv, int insid, int insAtIndex)
        {
            long ins_other = 0L;
            for (int k = 0; k < inv.pays.Count; k++)
            {
                TransP p = inv.pays[k];
                if (!p.isVoided() && (insid == 0 || p.insid == insid) && (p.type != 22 && p.type != 3 && p.type != 21 && p.type != 7))
                {
                    if (insAtIndex == -1 || insid != 0 || p.insid == insAtIndex)
                        ins_other += p.ins_bal;
                }
            }
            return ins_other;
        }

        /// <summary>
        /// Turns the insurance selection into the insid filter. The indexes depend on workCompleted
        /// inserting "All Insurances" at 0 and "Private Pay" at 1: index 0 gives {0}, index 1 gives
        /// {-1}, and any insurer gives its own id followed by every insurer whose ParentId equals
        /// it.
        /// </summary>
        public virtual int[] getInsurance()
        {
            if (this.cmbIns.SelectedIndex == 0)
            {
                return new int[1];
            }
            else if (this.cmbIns.SelectedIndex == 1)
            {
                return new int[1] { -1 };
            }
            else
            { //find all sub ins
                int parent = ((Insurance)this.cmbIns.SelectedItem).insid;
                List<int> subidsList = new List<int>();
                subidsList.Add(parent);
                foreach (Insurance i in insurances)
                    if (i.ParentId.Equals(parent))
                        subidsList.Add(i.insid);
                return (subidsList.ToArray());
            }
        }

        /// <summary>
        /// Returns 1 when the company is single-location or nothing is selected; doWork2 then
        /// applies no location filter for a single-location company.
        /// </summary>
        private int getLocationID()
        {
            if (!admin.multiLocation || cmbLocation.SelectedIndex == -1)
            {
                return 1;
            }
            return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Sums one payment category over the invoice's non-void payments. Types 0, 1 and 2 are
        /// patient payments; any other type, checked only when asking for adjustments, adds its
        /// patient share as an adjustment. Types 22, 3 and 21 are insurance payments, 7 is a
        /// write-off, and any remaining type is other insurance. The listed transfer types count
        /// their patient plus insurance share. When the invoice's own provider is filtered out,
        /// matching per-provider detail lines are used instead of whole payments.
        /// </summary>
        private long getPayment(Invoice inv, List<int> empids, paymentTypes ptype, int insid = 0, int insAtIndex = -1)
        {
            long retval = 0L;

            List<int> patientPays = new List<int>();
            patientPays.AddRange(new int[] { 0, 2, 1 });
            List<int> insPay = new List<int>();
            insPay.AddRange(new int[] { 22, 3, 21 });
            List<int> transfersIds = new List<int>();
            transfersIds.AddRange(new int[] { 6, 9, 8, 24, 14, 23 });

            for (int k = 0; k < inv.pays.Count; k++)
            {
                TransP p = inv.pays[k];
                if (!p.isVoided())
                {
                    // The transfer category is checked first, so with ptype Transfers a transfer
                    // type never reaches the later branches.
                    if (ptype == paymentTypes.Transfers && transfersIds.Contains(p.type))
                    {
                        // Whole-payment amounts are used when there is no provider filter or the
                        // invoice's provider is selected.
                        if (empids.Count == 0 || empids.Contains(inv.empid))
                            retval += p.pat_bal + p.ins_bal;
                        else
                        {
                            // Otherwise only detail lines whose provider is selected count, and
                            // they are subtracted, the opposite sign to the whole-payment path; a
                            // payment without details adds nothing.
                            TransPDetail[] tpds = p.getTransPDetails();
                            if (tpds != null)
                            {
                                foreach (TransPDetail tpd in tpds)
                                    if (empids.Contains(tpd.getOptID()))
                                    {
                                        retval -= tpd.getPat() + tpd.getIns();
                                    }
                            }
                        }
                    }
                    else if ((ptype == paymentTypes.Pat_Adjustment && !patientPays.Contains(p.type)) || (ptype == paymentTypes.Pat_Paid && patientPays.Contains(p.type)))
                    {
                        // Patient paid and patient adjustment both read pat_bal; the type lists
                        // decide which of the two a payment feeds.
                        if (empids.Count == 0 || empids.Contains(inv.empid))
                            retval += p.pat_bal;
                        else
                        {
                            TransPDetail[] tpds = p.getTransPDetails();
                            if (tpds != null)
                            {
                                foreach (TransPDetail tpd in tpds)
                                    if (empids.Contains(tpd.getOptID()))
                                    {
                                        retval -= tpd.getPat();
                                    }
                            }
                        }
                    }
                    else if ((ptype == paymentTypes.Ins_Paid && insPay.Contains(p.type)) ||
                        (ptype == paymentTypes.Ins_WO && p.type == 7) ||
                        (ptype == paymentTypes.Ins_Other && (p.type != 7 && !insPay.Contains(p.type))))
                    {

                        // The insurance categories also match by insurer: the payment must belong
                        // to the requested insurer (0 means any) and to the tab insurer when one
                        // is set.
                        if ((insid == 0 || insid == p.insid) && (insAtIndex == -1 || insAtIndex == p.insid))
                        {
                            if (empids.Count == 0 || empids.Contains(inv.empid))
                                retval += p.ins_bal;
                            else
                            {
                                TransPDetail[] tpds = p.getTransPDetails();
                                if (tpds != null)
                                {
                                    foreach (TransPDetail tpd in tpds)
                                        if (empids.Contains(tpd.getOptID()))
                                        {
                                            retval -= tpd.getIns();
                                        }
                                }
                            }
                        }
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Sums the patient or insurance share of the invoice's non-void charges. With a provider
        /// filter, a transaction counts when either the invoice's provider or the transaction's own
        /// optiid is selected. Insurance sums also match on the requested insurer and on the tab
        /// insurer.
        /// </summary>
        private long getTrans(Invoice inv, List<int> empids, transType ttype, int insidSearchingFor = 0, int insAtIndex = -1)
        {
            long retval = 0;
            for (int k = 0; k < inv.trans.Count; k++)
            {
                Trans t = inv.trans[k];
                if (!t.isVoid())
                {
                    // Skips only transactions whose provider and invoice provider are both outside
                    // the filter.
                    if (empids.Count != 0 && !empids.Contains(inv.empid) && !empids.Contains(t.optiid))
                        continue;

                    if (ttype == transType.Patient)
                        retval += t.pat_bal;
                    else if (ttype == transType.Insurance)
                    {
                        if ((insidSearchingFor == 0 || insidSearchingFor == t.insid) &&
                        (insAtIndex == -1 || insAtIndex == t.insid))
                            retval += t.ins_bal;
                    }
                }
            }

            return retval;
        }
        /// <summary>
        /// Lays out the window; the list starts hidden and Print and the filter lists start
        /// disabled until the background passes finish, and the location list gets its change
        /// handler in workCompleted rather than here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(repPage_invoice));
            this.button1 = new Button();
            this.label39 = new Label();
            this.progressBar1 = new ProgressBar();
            this.label2 = new Label();
            this.label1 = new Label();
            this.cmbIns = new ComboBox();
            this.button2 = new Button();
            this.cmbDocs = new ComboBox();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.closeToolStripMenuItem = new ToolStripMenuItem();
            this.settingsToolStripMenuItem = new ToolStripMenuItem();
            this.displayCMSStatusToolStripMenuItem = new ToolStripMenuItem();
            this.insAuditToolStripMenuItem = new ToolStripMenuItem();
            this.checkHlink = new CheckBox();
            this.cmbLocation = new ComboBox();
            this.label56 = new Label();
            this.listView1 = new NORMETOListView();
            this.cmbTabs = new ComboBox();
            this.refreshToolStripMenuItem = new ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Enabled = false;
            this.button1.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(885, 27);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(112, 24);
            this.button1.TabIndex = 57;
            this.button1.Text = "Print";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.EnabledChanged += new System.EventHandler(this.button1_EnabledChanged);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label39
            // 
            this.label39.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label39.Location = new System.Drawing.Point(24, 27);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(296, 48);
            this.label39.TabIndex = 58;
            this.label39.Text = "Date:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(216, 274);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(608, 23);
            this.progressBar1.TabIndex = 66;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(240, 226);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(520, 23);
            this.label2.TabIndex = 67;
            this.label2.Text = "Gathering Data And Tabulating Results";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new System.Drawing.Point(285, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(209, 32);
            this.label1.TabIndex = 68;
            this.label1.Text = "Invoice Report";
            // 
            // cmbIns
            // 
            this.cmbIns.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbIns.Enabled = false;
            this.cmbIns.Location = new System.Drawing.Point(500, 27);
            this.cmbIns.Name = "cmbIns";
            this.cmbIns.Size = new System.Drawing.Size(184, 24);
            this.cmbIns.TabIndex = 69;
            this.cmbIns.SelectedIndexChanged += new System.EventHandler(this.cmbIns_SelectedIndexChanged);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.Enabled = false;
            this.button2.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(885, 51);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(112, 24);
            this.button2.TabIndex = 71;
            this.button2.Text = "Print to File";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // cmbDocs
            // 
            this.cmbDocs.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDocs.Enabled = false;
            this.cmbDocs.Location = new System.Drawing.Point(695, 55);
            this.cmbDocs.Name = "cmbDocs";
            this.cmbDocs.Size = new System.Drawing.Size(184, 24);
            this.cmbDocs.TabIndex = 72;
            this.cmbDocs.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.settingsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1008, 24);
            this.menuStrip1.TabIndex = 73;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.closeToolStripMenuItem,
            this.refreshToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.displayCMSStatusToolStripMenuItem,
            this.insAuditToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.settingsToolStripMenuItem.Text = "Settings";
            // 
            // displayCMSStatusToolStripMenuItem
            // 
            this.displayCMSStatusToolStripMenuItem.Name = "displayCMSStatusToolStripMenuItem";
            this.displayCMSStatusToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.displayCMSStatusToolStripMenuItem.Text = "Display CMS Status";
            this.displayCMSStatusToolStripMenuItem.Click += new System.EventHandler(this.displayCMSStatusToolStripMenuItem_Click);
            // 
            // insAuditToolStripMenuItem
            // 
            this.insAuditToolStripMenuItem.Name = "insAuditToolStripMenuItem";
            this.insAuditToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.insAuditToolStripMenuItem.Text = "Display Insurance Audit";
            this.insAuditToolStripMenuItem.Click += new System.EventHandler(this.insAuditToolStripMenuItem_Click);
            // 
            // checkHlink
            // 
            this.checkHlink.AutoSize = true;
            this.checkHlink.Location = new System.Drawing.Point(12, 56);
            this.checkHlink.Name = "checkHlink";
            this.checkHlink.Size = new System.Drawing.Size(276, 20);
            this.checkHlink.TabIndex = 74;
            this.checkHlink.Text = "Show only Invoices not submitted to H-Link";
            this.checkHlink.UseVisualStyleBackColor = true;
            this.checkHlink.Visible = false;
            this.checkHlink.CheckedChanged += new System.EventHandler(this.checkHlink_CheckedChanged);
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLocation.Location = new System.Drawing.Point(500, 55);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(184, 24);
            this.cmbLocation.TabIndex = 503;
            this.cmbLocation.Visible = false;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(437, 60);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(57, 16);
            this.label56.TabIndex = 504;
            this.label56.Text = "Location";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label56.Visible = false;
            // 
            // listView1
            // 
            this.listView1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right));
            this.listView1.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(8, 82);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(990, 577);
            this.listView1.TabIndex = 64;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Visible = false;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // cmbTabs
            // 
            this.cmbTabs.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTabs.Enabled = false;
            this.cmbTabs.Location = new System.Drawing.Point(695, 27);
            this.cmbTabs.Name = "cmbTabs";
            this.cmbTabs.Size = new System.Drawing.Size(184, 24);
            this.cmbTabs.TabIndex = 505;
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // repPage_invoice
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(1008, 666);
            this.Controls.Add(this.cmbTabs);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.label56);
            this.Controls.Add(this.checkHlink);
            this.Controls.Add(this.cmbDocs);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.cmbIns);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "repPage_invoice";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Invoice Report";
            this.Load += new System.EventHandler(this.repPage_invoice_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Opens the double-clicked invoice. The totals row has an empty cell 19 and is ignored;
        /// other rows parse that cell as a position in ins and pass the account and invoice number
        /// to admin.loadMainEH.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (String.IsNullOrEmpty(this.listView1.SelectedItems[0].SubItems[(19)].Text)) return;
                int ind = Int32.Parse(this.listView1.SelectedItems[0].SubItems[(19)].Text);
                admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Invoice, ins[ind].acctid, ins[ind].invoice, null));
            }
            catch (NORMETOException)
            {
            }
        }

        /// <summary>
        /// Moves the progress bar for reports without a UserState; reports that carry one are
        /// ignored here.
        /// </summary>
        private void progChanged2(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState == null)
            {
                this.progressBar1.Value = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// Starts the second pass with the current filters. The filters are copied into insid,
        /// empids and locid here on the UI thread because doWork2 reads those fields on the worker
        /// thread. A new al is created so rows from the last run are dropped, and the filter lists
        /// stay disabled until workCompleted2 turns them back on.
        /// </summary>
        private void reload()
        {
            button1.Enabled = false;
            listView1.Visible = false;
            alAddWrapListView1 = null;
            alAddWrapListView1Hlink = null;
            listView1.Items.Clear();
            progressBar1.Visible = true;
            cmbIns.Enabled = false;
            cmbTabs.Enabled = false;
            cmbLocation.Enabled = false;

            insid = getInsurance();
            empids = getEmployees();
            locid = getLocationID();
            al = new ArrayList();
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.DoWork += new DoWorkEventHandler(this.doWork2);
            bw.ProgressChanged += new ProgressChangedEventHandler(this.progChanged2);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted2);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Removes only the first column whose header text matches; nothing happens when none
        /// matches.
        /// </summary>
        private void removeColumnHeader(String text)
        {
            for (int i = 0; i < listView1.Columns.Count; i++)
            {
                if (text.Equals(listView1.Columns[i].Text))
                {
                    listView1.Columns.RemoveAt(i);
                    return;
                }
            }

        }

        private void repPage_invoice_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts the first pass, hiding the list and disabling every control that could start
        /// another load until the filter lists are rebuilt.
        /// </summary>
        public virtual void run()
        {
            progressBar1.Visible = true;
            listView1.Visible = false;
            cmbIns.Enabled = false;
            cmbDocs.Enabled = false;
            button1.Enabled = false;
            cmbLocation.Enabled = false;
            cmbTabs.Enabled = false;
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.DoWork += new DoWorkEventHandler(this.doWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(this.progChanged2);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Rebuilds the filter lists once invoices are loaded, then selects the first provider,
        /// which raises the provider change event and so starts reload. The first sort on the Date
        /// column is applied at the end. Errors are logged rather than shown.
        /// </summary>
        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                 cmbIns.Items.Clear();
                insuranceTabs = null;
                cmbTabs.Items.Clear();
                cmbDocs.Items.Clear();
                cmbLocation.Visible = false;

                insurances = admin.getInsurances();
                this.cmbIns.Items.AddRange(insurances);
                // Setting Sorted on and then off sorts the insurers once and lets the entries
                // below be inserted at fixed positions without being resorted.
                cmbIns.Sorted = true;
                cmbIns.Sorted = false;
                cmbIns.Items.Insert(0, "Private Pay");
                EventHandler cmbIns_hdl = new EventHandler(this.cmbIns_SelectedIndexChanged);
                // The handler is detached while "All Insurances" is inserted and selected, so
                // filling the list does not start a reload of its own.
                this.cmbIns.SelectedIndexChanged -= cmbIns_hdl;
                cmbIns.Items.Insert(0, "All Insurances");
                cmbIns.SelectedIndex = 0;
                this.cmbIns.SelectedIndexChanged += cmbIns_hdl;

                if (insuranceTabs == null || insuranceTabs.Length == 0)
                {
                    insuranceTabs = admin.getInsuranceTabs();
                    this.cmbTabs.Items.AddRange(insuranceTabs);
                    cmbTabs.Sorted = true;
                    cmbTabs.Sorted = false;
                    EventHandler cmbTabs_hdl = new EventHandler(this.cmbTabs_SelectedIndexChanged);
                    this.cmbTabs.SelectedIndexChanged -= cmbTabs_hdl;
                    cmbTabs.Items.Insert(0, "All Insurance Tabs");
                    cmbTabs.SelectedIndex = 0;
                    this.cmbTabs.SelectedIndexChanged += cmbTabs_hdl;
                }

                // The full provider list with groups is shown unless the user has security access
                // 1, is a doctor and may not view other employees' reports; such users see only
                // themselves.
                if (admin.getSecurityAccess() != 1 || admin.currentEmp.getViewAnyEmployeesReport() || !admin.currentEmp.doctor)
                {
                    emps = admin.getAllEmps();
                    this.cmbDocs.Items.AddRange(emps);
                    cmbDocs.Sorted = true;
                    cmbDocs.Sorted = false;
                    this.cmbDocs.Items.AddRange(EmployeeGroup.getAllGroups(true, null, null, true).ToArray());
                    cmbDocs.Items.Insert(0, "All Employees");
                }
                else
                {
                    cmbDocs.Items.Add(admin.currentEmp);
                }

                if (admin.multiLocation)
                {
                    cmbLocation.Visible = true;
                    admin.setLocs(cmbLocation, true, false);
                    cmbLocation.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
                }

                // After the Clear above the index was -1, so this assignment raises the provider
                // change event.
                cmbDocs.SelectedIndex = 0;
                ascend = false;
                columnClick(null, new ColumnClickEventArgs(0));
            }
            catch (Exception ee)
            {
                Logger.WriteError(ee);
            }
        }

        private void cmbIns_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.reload();
        }

        /// <summary>
        /// Asks once before applying a tab filter, since doWork2 then loads a patient for every
        /// invoice. Answering No puts the list back on "All Insurance Tabs" and leaves the filter
        /// unchanged. The tab index is the list index minus one; for example item 2 gives tab 1,
        /// and item 0 gives -1, no tab filter.
        /// </summary>
        private void cmbTabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(!seenWarningAboutTabs)
            {
                DialogResult res = MessageBox.Show("Selecting a specific insurance tab will require a relatively large amount of time to process. Are you sure you want to proceed?", "Warning", MessageBoxButtons.YesNo);
                seenWarningAboutTabs = true;
                if(res == DialogResult.No)
                {
                    if (cmbTabs.Items.Count > 0)
                    {
                        cmbTabs.SelectedIndexChanged -= new EventHandler(this.cmbTabs_SelectedIndexChanged); //otherwise we enter an endless msgbox loop
                        cmbTabs.SelectedIndex = 0;
                        cmbTabs.SelectedIndexChanged += new EventHandler(this.cmbTabs_SelectedIndexChanged);
                    }
                    return;
                }
            }
            tabIndiceSelected = cmbTabs.SelectedIndex - 1;
            this.reload();
        }

        /// <summary>
        /// Shows the rows built by doWork2 and the totals, then re-enables the controls. Clearing
        /// the sorter keeps the rows in build order until a column is clicked. Only the first
        /// 10,000 rows of al are added, and null entries are skipped.
        /// </summary>
        public virtual void workCompleted2(object sender, RunWorkerCompletedEventArgs e)
        {
            bool max = false;
            alAddWrapListView1 = null;
            alAddWrapListView1Hlink = null;
            listView1.Items.Clear();
            listView1.ListViewItemSorter = null;
            for (int j = 0; (!max && (j < this.al.Count)); j++)
            {
                if (j < 10000)
                {
                    if (al[j] != null)
                        listView1.Items.Add((ListViewItem)this.al[j]);
                }
                else
                {
                    max = true;
                }
            }
            if (max)
            {
                MessageBox.Show("This report will display only display the first 10,000 invoices.", "Too many invoices");
            }

            // The totals row keeps the twenty-cell layout of a data row with an empty cell 19,
            // which double-click uses to ignore it.
            String[] newrow = new string[] { "", "Totals:", "", "", "",
                               NORMETOAdmin.displayMoney(pat_bill),NORMETOAdmin.displayMoney(pat_pay), NORMETOAdmin.displayMoney(pat_adj), NORMETOAdmin.displayMoney(pat_bal), NORMETOAdmin.displayMoney(transfers),
                NORMETOAdmin.displayMoney(ins_bal), NORMETOAdmin.displayMoney(ins_pay), NORMETOAdmin.displayMoney(ins_wo),NORMETOAdmin.displayMoney(ins_other),NORMETOAdmin.displayMoney(ins_bill),
                NORMETOAdmin.displayMoney(pat_pay+ins_pay),"","","", ""};
            ListViewItem lvi = new ListViewItem(newrow);
            lvi.Font = new Font(this.listView1.Font, FontStyle.Bold);
            listView1.Items.Add(lvi);
            progressBar1.Visible = false;
            listView1.Visible = true;
            cmbIns.Enabled = true;
            cmbDocs.Enabled = true;
            button1.Enabled = true;
            cmbLocation.Enabled = true;
            cmbTabs.Enabled = true;
        }

        /// <summary>
        /// Toggles insurance-audit mode. Turning it on first turns on the CMS status columns if
        /// needed, so the NPI column lands after them in the same order as the row cells. Columns 4
        /// to 7 (Ins, Pat Billed, Pat Payment, Adjustments) are hidden by width 0 rather than
        /// removed, which keeps every later column aligned with its cell. The reload fills or
        /// blanks the NPI cells.
        /// </summary>
        private void insAuditToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insAuditToolStripMenuItem.Checked = !insAuditToolStripMenuItem.Checked;
            if (insAuditToolStripMenuItem.Checked)
            {
                if (!displayCMSStatusToolStripMenuItem.Checked) displayCMSStatusToolStripMenuItem_Click(null, null);
                addColumnHeader("Provider NPI", 120, false);
                listView1.Columns[(1)].Width = 75;
                listView1.Columns[(3)].Width = 100;
                listView1.Columns[(4)].Width = 0;
                listView1.Columns[(5)].Width = 0;
                listView1.Columns[(6)].Width = 0;
                listView1.Columns[(7)].Width = 0;
            }
            else
            {
                listView1.Columns[(1)].Width = 100;
                listView1.Columns[(3)].Width = 50;
                listView1.Columns[(4)].Width = 100;
                listView1.Columns[(5)].Width = 100;
                listView1.Columns[(6)].Width = 100;
                listView1.Columns[(7)].Width = 100;
                removeColumnHeader("Provider NPI");
            }
            reload();
        }

        /// <summary>
        /// Reloads invoices from the data source, unlike the filter lists, which only rerun the
        /// second pass.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            run();
        }
    }
}
