/*
 * Builds an insurance receivable aging report in a form. The constructor shows the form and starts
 * a BackgroundWorker. Its doWork loads every patient with an insurance balance, nets each
 * patient's invoice charges and payments into IBalHelp entries through addIns, and groups all
 * entries by insurance and location into summary rows, with aging buckets from getPastDue.
 * workCompleted then reveals listView1, and refresh filters those rows by the chosen location and
 * appends a totals row. Double-clicking drills down from the summary (listView1) to its invoices
 * (listView3) and then to one invoice's history (listView2), and the back button steps up again.
 * Print and print-to-file act on whichever list is visible, and audit-log wrappers gathered along
 * the way are logged when data is shown or printed.
 */
using System;
using System.Collections.Generic;
using VelteRix;
using normeto.libs;
using normeto.opti.utilities;
using Callaren;
using Insight3.Properties;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Net.Mail;
using System.Net.Mime;
using System.Reflection.Emit;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.Management;
using static PrineVex.EnumTypes;
using Utilities = normeto.opti.utilities.Utilities;
using Label = System.Windows.Forms.Label;

namespace Insight3
{
    public partial class repPage_ins_summ : Form
    {
        public int acctid;
        /// <summary>
        /// Summary rows built by doWork; refresh re-adds these same objects to listView1 each time
        /// the location changes.
        /// </summary>
        private List<ListViewItem> al;
        public bool ascend;
        /// <summary>
        /// Cutoff date for the aging labels in getPastDue.
        /// </summary>
        private DateTime? asOfDate;
        private Button buttonPrint;
        private Button buttonBack2Summary;
        private Button buttonPrint2File;
        public BackgroundWorker bw;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private IContainer components;
        /// <summary>
        /// Open insurance entries per patient, indexed the same as ps.
        /// </summary>
        public List<List<IBalHelp>> data;
        public Insurance[] @in;
        private Label label1;
        private Label label2;
        private Label label43;
        private NORMETOListView listView1;
        private NORMETOListView listView2;
        private NORMETOAdmin admin;
        public string name;
        public bool noshow;
        /// <summary>
        /// Last sorted column index, shared by all three lists; -1 before any sort.
        /// </summary>
        public int pop_up;
        private ProgressBar progressBar1;
        public Pat[] ps;
        public DateTime report_ran;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader17;
        private ColumnHeader columnHeader18;
        private NORMETOListView listView3;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader19;
        private ColumnHeader columnHeader22;
        private ColumnHeader columnHeader20;
        private ColumnHeader columnHeader23;
        private ColumnHeader columnHeader21;
        private List<AuditLog_RecordAction.AddWrapper> alAddWrapListListView1;
        private AuditLog_RecordAction.AddWrapper alAddWrapListView2;
        private AuditLog_RecordAction.AddWrapper alAddWrapListView3;
        private ComboBox cmbLocation;
        public Label lblLoc;
        private AuditLog_RecordAction.AddWrapper alAddWrapAl;
        /// <summary>
        /// Built once by getInvs and reused for every patient.
        /// </summary>
        Dictionary<int, List<Invoice>> acctIDToINV;
        List<AuditLog_RecordAction.AddWrapper> alAddWrapListAcctidToInv;

        /// <summary>
        /// Defaults are set before InitializeComponent. asOfDate of today anchors the aging
        /// buckets, and pop_up of -1 means no column has been sorted yet. The location combo and
        /// its handler are set up only for multi-location practices, so in single-location mode the
        /// combo holds no items. Show runs before run so the progress bar is visible while the
        /// worker loads data.
        /// </summary>
        public repPage_ins_summ(NORMETOAdmin _admin)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            components = null;
            asOfDate = new DateTime?(DateTime.Today);
            pop_up = -1;
            ascend = true;
            admin = _admin;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            listView1.ColumnClick += columnClick;
            if (admin.multiLocation)
            {
                cmbLocation.Visible = true;
                lblLoc.Visible = true;
                admin.setLocs(cmbLocation, true, true, -1, false, null, false);
                cmbLocation.SelectedIndexChanged += refresh;
            }
            Show();
            run();

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// CancelAsync only raises CancellationPending, which doWork checks once per patient, so
        /// the worker stops at its next patient rather than at once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if ((bw != null) && bw.IsBusy)
            {
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "this.bw.CancelAsync();"));
                bw.CancelAsync();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Returns 1 when there is one location or nothing is selected. In single-location mode
        /// getLocationName(1) then yields an empty string, which matches the empty location text of
        /// every summary row, so refresh keeps them all.
        /// </summary>
        private int getLocationID()
        {
            if (!admin.multiLocation || cmbLocation.SelectedIndex == -1)
                return 1;
            else return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Adapts a charge line to the general addIns overload.
        /// </summary>
        private bool addIns(List<IBalHelp> list, Trans t, Pat p, Invoice i)
        {
            return addIns(list, t.isVoid(), t.locid, t.insid, t.ins_bal, p, i);
        }

        /// <summary>
        /// Adapts a payment line to the general addIns overload.
        /// </summary>
        private bool addIns(List<IBalHelp> list, TransP t, Pat p, Invoice i)
        {
            return addIns(list, t.isVoided(), t.locid, t.insid, t.ins_bal, p, i);
        }

        /// <summary>
        /// Merges one insurance amount into a patient's open-balance list and returns true when the
        /// list is left empty, which doWork takes as the patient's insurance balance being settled.
        /// Entries are keyed by insurance, location, patient and invoice. A matching entry absorbs
        /// the amount and is dropped at zero; otherwise a new entry is added, and voided input is
        /// neither merged nor added. Example: a charge of 100 and then -100 on the same keys
        /// removes the entry.
        /// </summary>
        private bool addIns(List<IBalHelp> list, bool voided, int locid, int insid, long ins_bal, Pat pat, Invoice invoice)
        {
            bool flag = false;
            if (voided)
            {
                flag = true;
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    IBalHelp help = list[i];
                    if ((help.insid == insid) && (help.locid == locid) && help.pat.Equals(pat) && help.invoice.Equals(invoice))
                    {
                        help.ins_bal += ins_bal;
                        if (help.ins_bal == 0L)
                        {
                            list.Remove(help);
                        }
                        flag = true;
                        break;
                    }
                }
            }
            if (!flag)
            {
                IBalHelp item = new IBalHelp(locid, insid, ins_bal, pat, invoice);
                list.Add(item);
            }
            // With several locations, balances for one insurance and patient can net to zero
            // across locations or invoices, e.g. +50 at one location and -50 at another. When the
            // sum over all such entries is zero, all of them are removed even though each one is
            // non-zero.
            if (admin.multiLocation)
            {
                ins_bal = 0L;
                for (int k = 0; k < list.Count; k++)
                {
                    if ((list[k].insid == insid) && list[k].pat.Equals(pat))
                    {
                        ins_bal += list[k].ins_bal;
                    }
                }
                if (ins_bal == 0L)
                {
                    for (int j = 0; j < list.Count; j++)
                    {
                        if ((list[j].insid == insid) && list[j].pat.Equals(pat))
                        {
                            list.RemoveAt(j);
                            // Step back after RemoveAt so the element that slid into index j is
                            // still checked.
                            j--;
                        }
                    }
                }
            }
            return (list.Count == 0);
        }

        /// <summary>
        /// Sends the visible list plus report labels to CNIPrinter, logs the print to the audit
        /// log, and then either previews or prints, depending on the admin setting.
        /// </summary>
        private void buttonPrint_Click(object sender, EventArgs e)
        {
            try
            {
                AutoScrollPosition = new Point(0, 0);
                PrintDocument document = new PrintDocument();
                PrintPreviewDialog dialog = new PrintPreviewDialog();
                var cniPrinter = new CNIPrinter(null, 0.82f);
                Label label = new Label();

                List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;

                // The visible list's audit wrappers are collected so that the print is logged
                // against the same records shown.
                if (listView1.Visible)
                {
                    ValneVo.AddRange(ref alAddWrapList, alAddWrapListListView1);

                    cniPrinter.ct.Add(listView1);
                }
                if (listView2.Visible)
                {
                    ValneVo.Add(ref alAddWrapList, alAddWrapListView2);

                    cniPrinter.ct.Add(listView2);
                }
                if (listView3.Visible)
                {
                    ValneVo.Add(ref alAddWrapList, alAddWrapListView3);

                    cniPrinter.ct.Add(listView3);
                }

                // label2 carries the "Report ran at" text; the new blank label and the page-count
                // label are placed for the printed header.
                cniPrinter.ct.Add(label2);
                label.Location = new Point(0x1c2, 40);
                label.TextAlign = ContentAlignment.TopCenter;
                label.Font = new Font(FontFamily.GenericSerif, 18f);
                cniPrinter.ct.Add(label);
                var cniLabel = new Label();
                cniLabel.Location = new Point(250, 60);
                cniLabel.TextAlign = ContentAlignment.TopCenter;
                cniLabel.Font = new Font(FontFamily.GenericSerif, 10f);
                int perPage = 1;
                int listViewItemCount = 0;

                // Only one list is visible at a time; if several were, the last one checked would
                // set the count.
                if (listView1.Visible)
                    listViewItemCount = listView1.Items.Count;

                if (listView2.Visible)
                    listViewItemCount = listView2.Items.Count;

                if (listView3.Visible)
                    listViewItemCount = listView3.Items.Count;

                // Page estimate: 47 rows fit on the first page and 49 on each later page. For 100
                // rows, (100-47)/49 is 1 by integer division, plus 2, giving 3 pages; 48 rows give
                // 2; up to 47 rows give 1.
                if (listViewItemCount > 47)
                {
                    perPage = ((listViewItemCount - 47) / 49) + 2;
                }
                cniLabel.Text = "(number of pages: " + perPage.ToString() + ")";
                cniPrinter.ct.Add(cniLabel);

                PrinterSettings printerSettings;

                printerSettings = admin.getPrinterSettings();
                // Without printer settings nothing is printed and no audit entry is written.
                if (printerSettings == null)
                {
                    return;
                }

                AuditLog_RecordAction.convertAndAdd2(alAddWrapList, NORMETOAdmin.DataActionType.Print, "Printing", "to page");

                document.PrinterSettings = printerSettings;
                document.PrintPage += cniPrinter.print_PrintPage;
                document.DefaultPageSettings = printerSettings.DefaultPageSettings;
                dialog.Document = document;
                dialog.FormBorderStyle = FormBorderStyle.Fixed3D;
                dialog.SetBounds(20, 20, Width, Height);
                CNIPrinter.FixFPU();
                if (admin.getPrintPreview())
                {
                    dialog.ShowDialog();
                }
                else
                {
                    document.Print();
                }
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
        /// Both print buttons start disabled and are enabled together once workCompleted enables
        /// buttonPrint.
        /// </summary>
        private void buttonPrint_EnabledChanged(object sender, EventArgs e)
        {
            buttonPrint2File.Enabled = buttonPrint.Enabled;
        }

        /// <summary>
        /// Steps one level up the drill-down. Transaction history (listView2) returns to the
        /// invoice list (listView3), and the invoice list returns to the summary and hides the back
        /// button. Print is shown again because displayTransHis2 hides it.
        /// </summary>
        private void buttonBack2Summary_Click(object sender, EventArgs e)
        {
            buttonPrint.Visible = true;
            if (listView2.Visible)
            {
                listView3.Visible = true;
                listView1.Visible = false;
                listView2.Visible = false;
            }
            else if (listView3.Visible)
            {
                listView1.Visible = true;
                listView2.Visible = false;
                listView3.Visible = false;
                buttonBack2Summary.Visible = false;
            }
        }

        /// <summary>
        /// Writes each visible list to a file under the name INSpastdue, together with that list's
        /// audit wrappers.
        /// </summary>
        private void buttonPrint2File_Click(object sender, EventArgs e)
        {
            if (listView1.Visible)
                Utilities2.printToFile(listView1, "INSpastdue", null, alAddWrapListListView1);

            if (listView2.Visible)
                Utilities2.printToFile(listView2, "INSpastdue", null, alAddWrapListView2);

            if (listView3.Visible)
                Utilities2.printToFile(listView3, "INSpastdue", null, alAddWrapListView3);

        }

        /// <summary>
        /// pop_up and ascend are shared by the three lists. Clicking the same column index again
        /// flips the direction, while a new column keeps the current direction. Example: clicking
        /// column 2 twice sorts it ascending, then descending; clicking column 3 next sorts it
        /// descending. Because the state is shared, the same index on another list also toggles.
        /// </summary>
        private void columnClick(object sender, ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
            {
                ascend = !ascend;
            }
            pop_up = e.Column;
            listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }

        /// <summary>
        /// Same toggle as columnClick, applied to listView2.
        /// </summary>
        private void columnClick2(object sender, ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
            {
                ascend = !ascend;
            }
            pop_up = e.Column;
            listView2.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }

        /// <summary>
        /// Same toggle as columnClick, applied to listView3.
        /// </summary>
        private void columnClick3(object sender, ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
            {
                ascend = !ascend;
            }

            pop_up = e.Column;
            listView3.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }

        /// <summary>
        /// Lists the invoices behind the summary row double-clicked in listView1 (its Tag), one
        /// row each with its age, date, patient, location, insurance and balance; listView3 then
        /// takes the place of the summary.
        /// </summary>
        private void displayIncludedItems(object sender, EventArgs e)
        {
            // Needs a selected row that carries a List<IBalHelp> tag. The totals row added by
            // refreshTotals has no tag, so double-clicking it does nothing.
            if (listView1.SelectedItems.Count == 0 || !(listView1.SelectedItems[0].Tag is List<IBalHelp>))
                return;
            alAddWrapListView3 = null;
            listView3.Items.Clear();
            // Each entry is one open insurance balance for a patient, invoice, location and
            // insurance, grouped by doWork under this summary row.
            foreach (IBalHelp help in (List<IBalHelp>)listView1.SelectedItems[0].Tag)
            {
                String[] itemStr =
                {
                    getPastDue(help.invoice.date), NORMETOAdmin.displayDate(help.invoice.date),
                    help.pat.patient_last_name + ", " + help.pat.patient_first_name, getLocationName(help.locid),
                    getInsName(help.insid), NORMETOAdmin.displayMoney(help.ins_bal, false)
                };
                ListViewItem item = new ListViewItem(itemStr);
                // The tag lets displayTransHis2 find the invoice and patient behind the row.
                item.Tag = help;
                listView3.Items.Add(item);
            }
            listView3.Visible = true;
            listView1.Visible = false;
            listView2.Visible = false;
            buttonBack2Summary.Visible = true;
        }

        /// <summary>
        /// Shows the charge and payment history of the invoice behind the double-clicked listView3
        /// row, with running patient and insurance totals, and records the viewed account for the
        /// audit log. It also stores the patient's acctid so listView2_DoubleClick can open the
        /// invoice.
        /// </summary>
        private void displayTransHis2(object sender, EventArgs e)
        {
            alAddWrapListView2 = null;
            listView2.Items.Clear();

            List<int> acctids = null;
            try
            {
                // Throws if nothing is selected; the catch below swallows it and the view still
                // switches to listView2.
                IBalHelp help = (IBalHelp)listView3.SelectedItems[0].Tag;
                acctid = help.pat.acctid;
                Invoice[] invArr = new[] { help.invoice };
                long pat_bal = 0L;
                long ins_bal = 0L;
                for (int k = invArr.Length - 1; k >= 0; k--)
                {
                    int? ordered_action_acctid;
                    ordered_action_acctid = null;
                    Invoice invoice = invArr[k];
                    for (int i = 0; i < invoice.trans.Count; i++)
                    {
                        Trans trans = invoice.trans[i];
                        if (trans.isVoid())
                        {
                            continue;
                        }
                        pat_bal += trans.pat_bal;
                        ins_bal += trans.ins_bal;
                        // Whenever both running totals return to zero, every row so far is
                        // discarded along with the collected account ids, and the settling line
                        // itself is not shown. Only activity after the last fully settled point is
                        // listed. Example: an insurance charge of 100 followed by an insurance
                        // amount of -100 leaves both totals at 0, so neither row remains.
                        if ((pat_bal == 0L) && (ins_bal == 0L))
                        {
                            alAddWrapListView2 = null;
                            acctids = null;
                            listView2.Items.Clear();
                            continue;
                        }
                        // The invoice id goes in a ninth subitem beyond listView2's eight columns,
                        // so it is not displayed; listView2_DoubleClick reads it back.
                        String[] itemStr = {
                                                    NORMETOAdmin.displayDate(invoice.date),
                                                    trans.bc,
                                                    trans.getDesc(),
                                                    this.getInsName(trans.insid),
                                                    NORMETOAdmin.displayMoney(trans.pat_bal, false),
                                                    NORMETOAdmin.displayMoney(trans.ins_bal, false),
                                                    NORMETOAdmin.displayMoney(pat_bal, false),
                                                    NORMETOAdmin.displayMoney(ins_bal, false),
                                                    trans.invoiceid.ToString()
                                                };
                        listView2.Items.Add(new ListViewItem(itemStr));

                        if (!ordered_action_acctid.HasValue && (invoice.acctid > 0))
                            ordered_action_acctid = invoice.acctid;
                    }

                    for (int j = 0; j < invoice.pays.Count; j++)
                    {
                        TransP trans = invoice.pays[j];
                        if (trans.isVoided())
                        {
                            continue;
                        }
                        pat_bal += trans.pat_bal;
                        ins_bal += trans.ins_bal;
                        // Unlike charges, a transfer that brings both totals to zero does not
                        // reset the list, so the transfer row is still shown.
                        if ((pat_bal == 0L) && (ins_bal == 0L) && !trans.isTransfer())
                        {
                            alAddWrapListView2 = null;
                            acctids = null;
                            listView2.Items.Clear();
                            continue;
                        }

                        String[] itemStr = {
                                                    NORMETOAdmin.displayDate(trans.day),
                                                    "",
                                                    CNIcomponent.getStrFromXML(trans.xml, "a"),
                                                    this.getInsName(trans.insid),
                                                    NORMETOAdmin.displayMoney(trans.pat_bal, false),
                                                    NORMETOAdmin.displayMoney(trans.ins_bal, false),
                                                    NORMETOAdmin.displayMoney(pat_bal, false),
                                                    NORMETOAdmin.displayMoney(ins_bal, false),
                                                    trans.invoiceid.ToString()
                                                };
                        listView2.Items.Add(new ListViewItem(itemStr));

                        if (!ordered_action_acctid.HasValue && (invoice.acctid > 0))
                            ordered_action_acctid = invoice.acctid;
                    }

                    // Adds the invoice's account id for auditing once a row was added for it with
                    // an acctid above zero.
                    if (ordered_action_acctid.HasValue)
                        ValneVo.Add(ref acctids, ordered_action_acctid.Value);
                }

                // If nothing is left, a single zero row still carries the invoice number in the
                // ninth subitem, so a double-click can open the invoice.
                if (listView2.Items.Count <= 0)
                {
                    String[] itemStr = { "", "", "", "", NORMETOAdmin.displayMoney(0L, false), NORMETOAdmin.displayMoney(0L, false), NORMETOAdmin.displayMoney(0L, false), NORMETOAdmin.displayMoney(0L, false), help.invoice.invoice.ToString() };
                    listView2.Items.Add(new ListViewItem(itemStr));
                }
            }
            catch (Exception) { }
            buttonPrint.Visible = false;
            listView1.Visible = false;
            listView3.Visible = false;
            listView2.Visible = true;
            buttonBack2Summary.Visible = true;

            // The audit entry is written only when some account id was collected and audit logging
            // is on. The wrapper is kept so that printing this list logs against it.
            if (ValneVo.NotNullOrEmpty(acctids) && AuditLog_Status.auditLogIsEnabled())
            {
                var auditLogRecordAction = new AuditLog_RecordAction(0, acctids, false, null, null, "trans_data", 0L, null, NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.None, default(NORMETOAdmin.DataActionType));

                auditLogRecordAction.dataTypeList = new List<NORMETOAdmin.DataType>( new[] { NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataType.TransactionData } );
                auditLogRecordAction.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new[] { NORMETOAdmin.SubDataType.BillingCodes});

                auditLogRecordAction.description = "Transaction Data and Transaction Payment details";

                alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(auditLogRecordAction);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }
        }

        /// <summary>
        /// Loads the acctid-to-invoices dictionary on the first call only and serves later calls
        /// from it. The audit wrappers from that load are returned only by the first call; later
        /// calls return null for them. An account missing from the dictionary gets an empty array,
        /// which doWork skips.
        /// </summary>
        private Invoice[] getInvs(int acctid, BackgroundWorker bw, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;

            if (acctIDToINV == null)
            {
                acctIDToINV = admin.getInsPastDueDictionary(bw, out alAddWrapListAcctidToInv);

                alAddWrapList = alAddWrapListAcctidToInv;
            }

            if (!acctIDToINV.ContainsKey(acctid))
                return new Invoice[0];

            var invs = acctIDToINV[acctid].ToArray();
            return invs;
        }

        /// <summary>
        /// Runs on the worker thread. The first pass walks each patient's invoices from last to
        /// first, feeding every non-void charge and payment with a non-zero insurance amount into
        /// addIns, and keeps the open entries in data[i], reporting 0 to 60 percent. The second
        /// pass flattens all entries and builds one summary row per distinct insurance and location
        /// in al, reporting 60 to 100 percent.
        /// </summary>
        public virtual void doWork(object sender, DoWorkEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            var localBW = (BackgroundWorker)sender;
            @in = admin.getInsurances();
            localBW.ReportProgress(0);
            alAddWrapAl = null;
            al = new List<ListViewItem>();

            AuditLog_RecordAction.AddWrapper alAddWrapAdmin = null;
            ps = admin.getAllPatsWithInsBalance(out alAddWrapAdmin);

            data = new List<List<IBalHelp>>(ps.Length);
            if (ps != null)
            {
                for (int i = 0; (i < ps.Length) && !localBW.CancellationPending; i++)
                {
                    data.Add(new List<IBalHelp>());

                    List<AuditLog_RecordAction.AddWrapper> alAddWrapAdminHistory = null;
                    Invoice[] invoices = getInvs(ps[i].acctid, localBW, out alAddWrapAdminHistory);

                    // Patients fill 0 to 60 percent: patient 50 of 200 reports 50*60/200 = 15.
                    int percentComplete = (i * 60) / ps.Length;
                    localBW.ReportProgress(percentComplete);
                    if (invoices.Length != 0)
                    {
                        // nullable holds the date of the first insurance amount seen since the
                        // list last emptied; while it is set, the accumulated list c is published
                        // as data[i].
                        DateTime? nullable = null;
                        List<IBalHelp> c = new List<IBalHelp>();
                        for (int j = invoices.Length - 1; j >= 0; j--)
                        {
                            for (int k = 0; k < invoices[j].trans.Count; k++)
                            {
                                Trans t = invoices[j].trans[k];
                                if (!t.isVoid())
                                {
                                    // Stamps the charge with its invoice date.
                                    t.invoicedt = invoices[j].date;
                                    if (t.ins_bal != 0L)
                                    {
                                        if (!nullable.HasValue)
                                        {
                                            nullable = t.invoicedt;
                                        }
                                        // True means every open entry netted away, so the
                                        // patient's result is cleared until a later amount reopens
                                        // it.
                                        if (addIns(c, t, ps[i], invoices[j]))
                                        {
                                            nullable = null;
                                            data[i].Clear();
                                        }
                                    }
                                }
                            }
                            for (int m = 0; m < invoices[j].pays.Count; m++)
                            {
                                TransP t = invoices[j].pays[m];
                                if (!t.isVoided())
                                {
                                    // Payments take the invoice's location so that they match the
                                    // charge entries addIns keyed by location.
                                    t.locid = invoices[j].locid;
                                    if (t.ins_bal != 0L)
                                    {
                                        if (!nullable.HasValue)
                                        {
                                            nullable = invoices[j].date;
                                        }
                                        if (addIns(c, t, ps[i], invoices[j]))
                                        {
                                            nullable = null;
                                            data[i].Clear();
                                        }
                                    }
                                }
                            }
                            // data[i] becomes the same list object as c, so later Clear calls on
                            // data[i] also act on c.
                            if (nullable.HasValue)
                            {
                                data[i] = c;
                            }
                        }
                    }
                }
                // 0x3d is 61 percent; the grouping pass below reports 60 plus its share of the
                // remaining 40.
                localBW.ReportProgress(0x3d, "Dividing by dates");
                List<IBalHelp> othList = new List<IBalHelp>();
                foreach (List<IBalHelp> blist in data)
                    othList.AddRange(blist);

                for (int n = 0; n < othList.Count; n++)
                {
                    localBW.ReportProgress(0x3c + ((n * 40) / othList.Count), "Dividing by dates");
                    // Skips an entry whose insurance and location already appeared earlier,
                    // because the first occurrence gathers the whole group; this makes the pass
                    // quadratic in the number of entries.
                    bool flagl = true;
                    for (int ii = 0; ii < n; ii++)
                        if (othList[ii].insid.Equals(othList[n].insid) && othList[ii].locid.Equals(othList[n].locid))
                        {
                            flagl = false;
                            break;
                        }

                    if (!flagl)
                    {
                        continue;
                    }

                    long current_ins_bal = 0L;
                    long bal30 = 0L;
                    long bal60 = 0L;
                    long bal90 = 0L;
                    long bal120 = 0L;
                    long bal120Plus = 0L;
                    List<IBalHelp> othHelpList = new List<IBalHelp>();

                    // Sums every entry of this group from n onward and splits it into aging
                    // buckets by the label getPastDue gives the invoice date. The case strings
                    // must match getPastDue's labels exactly, including the leading spaces.
                    for (int ii = n; ii < othList.Count; ii++)
                        if (othList[ii].insid.Equals(othList[n].insid) && othList[ii].locid.Equals(othList[n].locid))
                        {
                            current_ins_bal += othList[ii].ins_bal;
                            switch (getPastDue(othList[ii].invoice.date))
                            {
                                case "<30":
                                    bal30 += othList[ii].ins_bal;
                                    break;
                                case " 60":
                                    bal60 += othList[ii].ins_bal;
                                    break;
                                case " 90":
                                    bal90 += othList[ii].ins_bal;
                                    break;
                                case "120":
                                    bal120 += othList[ii].ins_bal;
                                    break;
                                default:
                                    bal120Plus += othList[ii].ins_bal;
                                    break;
                            }
                            othHelpList.Add(othList[ii]);
                        }

                    try
                    {
                        // Columns follow listView1: location, insurance, total, the five buckets,
                        // and an empty percent column that refreshTotals fills.
                        String[] itemStr =
                        {
                            getLocationName(othList[n].locid), getInsName(othList[n].insid),
                            NORMETOAdmin.displayMoney(current_ins_bal, false), NORMETOAdmin.displayMoney(bal30, false),
                            NORMETOAdmin.displayMoney(bal60, false), NORMETOAdmin.displayMoney(bal90, false),
                            NORMETOAdmin.displayMoney(bal120, false), NORMETOAdmin.displayMoney(bal120Plus, false),
                            ""
                        };
                        var item = new ListViewItem(itemStr);
                        // The group's entries travel as the tag so displayIncludedItems can list
                        // them.
                        item.Tag = othHelpList;
                        al.Add(item);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteError(ex);
                    }
                }
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Returns the distinct insurance names, comma separated, for entries with a non-zero
        /// balance, or null when there are none. Example: entries for insurance 5, 7 and 5 give the
        /// names of 5 and 7.
        /// </summary>
        public virtual string getInsName(List<IBalHelp> list)
        {
            string str = null;
            List<int> ids = new List<int>();
            for (int i = 0; i < list.Count; i++)
            {
                if ((list[i].ins_bal != 0L) && !ids.Contains(list[i].insid))
                {
                    ids.Add(list[i].insid);
                    string str2 = getInsName(list[i].insid);
                    if (str == null)
                    {
                        str = str2;
                    }
                    else
                    {
                        str = str + ", " + str2;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Insurance id 0 gives an empty name; an id missing from the list loaded by doWork gives
        /// NA followed by the id in parentheses.
        /// </summary>
        private string getInsName(int insid)
        {
            if (insid == 0)
            {
                return "";
            }
            for (int i = 0; i < @in.Length; i++)
            {
                if (@in[i].insid == insid)
                {
                    return @in[i].ToString();
                }
            }
            return "NA (" + insid + ')';
        }

        /// <summary>
        /// Looks the id up among the combo's location items; with no items or no match, the name is
        /// empty.
        /// </summary>
        private string getLocationName(int locid)
        {
            foreach (object o in cmbLocation.Items)
                if ((o is NORMETOLocation) && (((NORMETOLocation)o).locid == locid))
                    return ((NORMETOLocation)o).name;
            return "";
        }

        /// <summary>
        /// Labels a date's age against asOfDate, or against today when asOfDate is null. Each test
        /// asks whether the date is later than the cutoff, so a date exactly 30 days old is
        /// labelled 60 rather than &lt;30. Example: 45 days old fails the 30-day test and passes
        /// the 60-day one, giving " 60". A null date gives an empty label, which doWork's switch
        /// counts as 120+.
        /// </summary>
        public virtual string getPastDue(DateTime? d)
        {
            if (!d.HasValue)
            {
                return "";
            }
            DateTime time = d.Value;
            DateTime t = DateTime.Today;
            if (asOfDate.HasValue)
            {
                t = asOfDate.Value;
            }
            if (t.AddDays(-30.0).CompareTo(time) == -1)
            {
                return "<30";
            }
            if (t.AddDays(-60.0).CompareTo(time) == -1)
            {
                return " 60";
            }
            if (t.AddDays(-90.0).CompareTo(time) == -1)
            {
                return " 90";
            }
            if (t.AddDays(-120.0).CompareTo(time) == -1)
            {
                return "120";
            }
            return "120+";
        }

        /// <summary>
        /// Designer layout: the three lists share one position and size and are swapped by
        /// visibility. listView1 and listView3 activate on two clicks, and both print buttons start
        /// disabled.
        /// </summary>
        private void InitializeComponent()
        {
            var componentResourceManager = new ComponentResourceManager(typeof(repPage_ins_summ));
            this.buttonPrint = new System.Windows.Forms.Button();
            this.label43 = new System.Windows.Forms.Label();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.buttonBack2Summary = new System.Windows.Forms.Button();
            this.listView2 = new normeto.libs.NORMETOListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.buttonPrint2File = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.listView3 = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.lblLoc = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonPrint
            // 
            this.buttonPrint.BackColor = System.Drawing.Color.Navy;
            this.buttonPrint.Enabled = false;
            this.buttonPrint.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPrint.ForeColor = System.Drawing.Color.White;
            this.buttonPrint.Location = new System.Drawing.Point(876, 8);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(112, 24);
            this.buttonPrint.TabIndex = 57;
            this.buttonPrint.Text = "Print";
            this.buttonPrint.UseVisualStyleBackColor = false;
            this.buttonPrint.EnabledChanged += new System.EventHandler(this.buttonPrint_EnabledChanged);
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // label43
            // 
            this.label43.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label43.ForeColor = System.Drawing.Color.Red;
            this.label43.Location = new System.Drawing.Point(16, 30);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(634, 39);
            this.label43.TabIndex = 63;
            this.label43.Text = "Gathering Information from Database this may take several minutes.  Do not attemp" +
    "t any other activities while this report is gathering information.";
            // 
            // listView1
            // 
            this.listView1.Activation = System.Windows.Forms.ItemActivation.TwoClick;
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader23});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(9, 64);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(986, 502);
            this.listView1.TabIndex = 64;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Location";
            this.columnHeader2.Width = 195;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Insurance";
            this.columnHeader3.Width = 208;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Total Amount";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 88;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "0-29";
            this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader14.Width = 80;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "30-59";
            this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader15.Width = 80;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "60-89";
            this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader16.Width = 80;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "90-119";
            this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader17.Width = 80;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "120+";
            this.columnHeader18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader18.Width = 80;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "%";
            this.columnHeader23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // buttonBack2Summary
            // 
            this.buttonBack2Summary.BackColor = System.Drawing.Color.Navy;
            this.buttonBack2Summary.ForeColor = System.Drawing.Color.White;
            this.buttonBack2Summary.Location = new System.Drawing.Point(725, 33);
            this.buttonBack2Summary.Name = "buttonBack2Summary";
            this.buttonBack2Summary.Size = new System.Drawing.Size(129, 23);
            this.buttonBack2Summary.TabIndex = 65;
            this.buttonBack2Summary.Text = "Back to Summary";
            this.buttonBack2Summary.UseVisualStyleBackColor = false;
            this.buttonBack2Summary.Visible = false;
            this.buttonBack2Summary.Click += new System.EventHandler(this.buttonBack2Summary_Click);
            // 
            // listView2
            // 
            this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader12,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
            this.listView2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.HideSelection = false;
            this.listView2.Location = new System.Drawing.Point(8, 64);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(986, 502);
            this.listView2.TabIndex = 66;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.Visible = false;
            this.listView2.DoubleClick += new System.EventHandler(this.listView2_DoubleClick);
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Date";
            this.columnHeader7.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Bill Code";
            this.columnHeader5.Width = 86;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Description";
            this.columnHeader6.Width = 200;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Insurance";
            this.columnHeader12.Width = 117;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Patient Amt";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader8.Width = 110;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Ins. Amt";
            this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader9.Width = 100;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Patient Total";
            this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader10.Width = 117;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Ins. Total";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader11.Width = 134;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(264, 240);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(440, 23);
            this.progressBar1.TabIndex = 67;
            this.progressBar1.VisibleChanged += new System.EventHandler(this.progressBar1_VisibleChanged);
            // 
            // buttonPrint2File
            // 
            this.buttonPrint2File.BackColor = System.Drawing.Color.Navy;
            this.buttonPrint2File.Enabled = false;
            this.buttonPrint2File.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPrint2File.ForeColor = System.Drawing.Color.White;
            this.buttonPrint2File.Location = new System.Drawing.Point(876, 32);
            this.buttonPrint2File.Name = "buttonPrint2File";
            this.buttonPrint2File.Size = new System.Drawing.Size(112, 24);
            this.buttonPrint2File.TabIndex = 69;
            this.buttonPrint2File.Text = "Print to File";
            this.buttonPrint2File.UseVisualStyleBackColor = false;
            this.buttonPrint2File.Click += new System.EventHandler(this.buttonPrint2File_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(264, 216);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(440, 23);
            this.label1.TabIndex = 73;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 16);
            this.label2.TabIndex = 74;
            // 
            // listView3
            // 
            this.listView3.Activation = System.Windows.Forms.ItemActivation.TwoClick;
            this.listView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listView3.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader13,
            this.columnHeader19,
            this.columnHeader22,
            this.columnHeader20,
            this.columnHeader21});
            this.listView3.FullRowSelect = true;
            this.listView3.GridLines = true;
            this.listView3.HideSelection = false;
            this.listView3.Location = new System.Drawing.Point(7, 64);
            this.listView3.Name = "listView3";
            this.listView3.Size = new System.Drawing.Size(986, 502);
            this.listView3.TabIndex = 75;
            this.listView3.UseCompatibleStateImageBehavior = false;
            this.listView3.View = System.Windows.Forms.View.Details;
            this.listView3.Visible = false;
            this.listView3.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick3);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Past Due";
            this.columnHeader1.Width = 78;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Date";
            this.columnHeader13.Width = 95;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "Name";
            this.columnHeader19.Width = 252;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "Location";
            this.columnHeader22.Width = 125;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "Insurance";
            this.columnHeader20.Width = 316;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "Amount";
            this.columnHeader21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader21.Width = 88;
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.FormattingEnabled = true;
            this.cmbLocation.Location = new System.Drawing.Point(347, 8);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(248, 24);
            this.cmbLocation.Sorted = true;
            this.cmbLocation.TabIndex = 169;
            this.cmbLocation.Visible = false;
            // 
            // lblLoc
            // 
            this.lblLoc.AutoSize = true;
            this.lblLoc.Location = new System.Drawing.Point(287, 12);
            this.lblLoc.Name = "lblLoc";
            this.lblLoc.Size = new System.Drawing.Size(61, 16);
            this.lblLoc.TabIndex = 170;
            this.lblLoc.Text = "Location:";
            this.lblLoc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLoc.Visible = false;
            // 
            // repPage_ins_summ
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(1000, 574);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.lblLoc);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonPrint2File);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.buttonBack2Summary);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.listView3);
            this.Controls.Add(this.listView2);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(componentResourceManager.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "repPage_ins_summ";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Insurance Receivable Report";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Delete removes the selected summary row, selects the row that moved into its place and
        /// recomputes totals. Any exception, e.g. with no selection, is swallowed.
        /// </summary>
        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Delete))
            {
                try
                {
                    int item = listView1.SelectedIndices[0];
                    listView1.Items.RemoveAt(item);
                    listView1.Items[item].Selected = true;
                    refreshTotals();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Sums money columns 2 to 7 over every row, reuses the bold row as the totals row or
        /// appends a new one, and writes each row's share of the total into column 8. The share is
        /// value*10000/total: a row holding a quarter of the total gives 2500, which displayMoney
        /// formats before a percent sign is added. The share loop stops before the last row and is
        /// skipped when the total is zero.
        /// </summary>
        private void refreshTotals()
        {
            ListViewItem tot = null;
            long[] totn = new long[6];
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                if (listView1.Items[i].Font.Bold)
                    tot = listView1.Items[i];

                totn[0] += NORMETOAdmin.getMoneyValue(listView1.Items[i].SubItems[2].Text);
                totn[1] += NORMETOAdmin.getMoneyValue(listView1.Items[i].SubItems[3].Text);
                totn[2] += NORMETOAdmin.getMoneyValue(listView1.Items[i].SubItems[4].Text);
                totn[3] += NORMETOAdmin.getMoneyValue(listView1.Items[i].SubItems[5].Text);
                totn[4] += NORMETOAdmin.getMoneyValue(listView1.Items[i].SubItems[6].Text);
                totn[5] += NORMETOAdmin.getMoneyValue(listView1.Items[i].SubItems[7].Text);
            }

            if (tot == null)
            {
                tot = new ListViewItem(new[] { "Totals", "", "", "", "", "", "", "", "" });
                tot.Font = new Font(listView1.Font, FontStyle.Bold);
                listView1.Items.Add(tot);
            }

            tot.SubItems[2].Text = NORMETOAdmin.displayMoney(totn[0], false);
            tot.SubItems[3].Text = NORMETOAdmin.displayMoney(totn[1], false);
            tot.SubItems[4].Text = NORMETOAdmin.displayMoney(totn[2], false);
            tot.SubItems[5].Text = NORMETOAdmin.displayMoney(totn[3], false);
            tot.SubItems[6].Text = NORMETOAdmin.displayMoney(totn[4], false);
            tot.SubItems[7].Text = NORMETOAdmin.displayMoney(totn[5], false);

            for (int i = 0; i < listView1.Items.Count - 1; i++)
                if (totn[0] != 0)
                    listView1.Items[i].SubItems[8].Text = NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(listView1.Items[i].SubItems[2].Text) * 10000 / totn[0], false) + "%";
        }

        /// <summary>
        /// Opens the invoice whose id sits in the undisplayed ninth subitem, for the account stored
        /// by displayTransHis2; selection or parse errors are swallowed.
        /// </summary>
        private void listView2_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                int invid = Int32.Parse(listView2.SelectedItems[0].SubItems[8].Text);
                admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Invoice, acctid, invid, null));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Raised on the UI thread. The caption changes only when a string is passed, so plain
        /// percentage reports keep the last caption.
        /// </summary>
        public virtual void progChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                int percentComplete = e.ProgressPercentage;
                progressBar1.Value = percentComplete;
                if ((e.UserState != null) && (e.UserState is string))
                    name = (string)e.UserState;
                if (name == null)
                {
                    name = "";
                }
                label1.Text = name;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Keeps the caption label visible exactly while the progress bar is.
        /// </summary>
        private void progressBar1_VisibleChanged(object sender, EventArgs e)
        {
            label1.Visible = progressBar1.Visible;
        }

        /// <summary>
        /// Stamps the run time shown on the report, hides the summary until data is ready, and
        /// starts the worker with progress and cancellation support.
        /// </summary>
        public virtual void run()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            report_ran = DateTime.Now;
            listView1.Visible = false;
            bw = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            bw.DoWork += doWork;
            bw.ProgressChanged += progChanged;
            bw.RunWorkerCompleted += workCompleted;
            bw.RunWorkerAsync();

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Sets Visible on a control and, recursively, on every child.
        /// </summary>
        private static void visible(Control ctrl, bool @bool)
        {
            ctrl.Visible = @bool;
            for (int j = 0; j < ctrl.Controls.Count; j++)
            {
                visible(ctrl.Controls[j], @bool);
            }
        }

        /// <summary>
        /// Runs on the UI thread after doWork. With a single location, the location columns
        /// collapse to zero width and give their width to their neighbours: listView1's goes to
        /// insurance, and listView3's is split between name and insurance. Double-click drill-downs
        /// are attached only now, so they cannot fire before the data exists.
        /// </summary>
        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (!admin.multiLocation)
            {
                if (listView1.Columns.Count > 1)
                {
                    listView1.Columns[1].Width += listView1.Columns[0].Width;
                    listView1.Columns[0].Width = 0;
                    listView3.Columns[2].Width += listView3.Columns[3].Width / 2;
                    listView3.Columns[4].Width += listView3.Columns[3].Width / 2;
                    listView3.Columns[3].Width = 0;
                }
            }
            listView1.DoubleClick += displayIncludedItems;
            listView3.DoubleClick += displayTransHis2;
            progressBar1.Visible = false;
            buttonPrint.Enabled = true;
            label43.Visible = false;
            listView1.Visible = true;
            listView2.Visible = false;
            listView3.Visible = false;
            // Uses a 12-hour clock with AM/PM.
            label2.Text = "Report ran at " + report_ran.ToString("MM/dd/yyyy hh:mm tt");
            refresh(null, null);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Logs the display, then refills listView1 from al for the chosen location: location id 0
        /// keeps every row, otherwise rows are matched by their location-name text. The same
        /// ListViewItem objects are re-added each time, so Clear must run first, because an item
        /// can belong to only one ListView. Rows with a minus sign in any money column turn green,
        /// and refreshTotals appends the totals row.
        /// </summary>
        private void refresh(object sender, EventArgs e)
        {
            AuditLog_RecordAction.convertAndAdd2(alAddWrapAl, NORMETOAdmin.DataActionType.View, "Displaying", "in list");

            listView1.Items.Clear();
            ValneVo.Add(ref alAddWrapListListView1, alAddWrapAl);
            int loc = getLocationID();
            string locName = getLocationName(loc);
            for (int i = 0; i < al.Count; i++)
            {
                if ((loc == 0) || (al[i].SubItems[0].Text == locName))
                {
                    listView1.Items.Add(al[i]);
                    for (int j = 2; j < al[i].SubItems.Count; j++)
                        if (al[i].SubItems[j].Text.Contains("-"))
                            al[i].ForeColor = Color.Green;
                }
            }
            refreshTotals();
        }

        /// <summary>
        /// One open insurance balance for a patient's invoice at one location and insurance. addIns
        /// keeps ins_bal as the running sum of matching charges and payments and removes the entry
        /// when it nets to zero.
        /// </summary>
        public class IBalHelp
        {
            public long ins_bal;
            public int insid;
            public int locid;
            public Pat pat;
            public Invoice invoice;

            public IBalHelp(int _locid, int _insid, long _ins_bal, Pat p, Invoice i)
            {
                locid = _locid;
                insid = _insid;
                ins_bal = _ins_bal;
                invoice = i;
                pat = p;
            }
        }
    }
}
