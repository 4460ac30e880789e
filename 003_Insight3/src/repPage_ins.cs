/*
 * Builds an insurance accounts-receivable report in a Windows form, either for today or as of a
 * chosen date. A background worker loads insurers, employees and invoices grouped by account. It
 * then sums each patient's open insurance amounts into buckets keyed by insurer, location and
 * invoice employee, and keeps one master row per patient whose buckets do not net to zero.
 * workCompleted copies those rows into listView1, and redrawCheckBox rebuilds the list from the
 * saved rows whenever an insurer, employee, location, age-bucket or date-range filter changes.
 * Double-clicking a row lists that patient's insurance transactions in listView2, and buttons
 * print, export, build a per-invoice status report on a second worker, or open a mass insurance
 * check. The patient index stored as text in sub-item 7 ties every row to ps and data, so the
 * background load must finish before any handler reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Text;
using System.Data.OleDb;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;

using normeto.opti.printing;

using VelteRix;

using normeto.opti.eyecarrot;
using Patient = normeto.libs.Patient;
using NORMETO.VSP;
using normeto.opti.medlineplus;
using normeto.opti.remidio;
using static normeto.opti.utilities.Utilities;
using Utilities = normeto.opti.utilities.Utilities;

namespace Insight3
{
    public partial class repPage_ins : Form
    {
        /// <summary>
        /// Account of the patient whose transactions displayTransHis last put in listView2;
        /// listView2_DoubleClick uses it to open an invoice or the demographics of that patient.
        /// </summary>
        public int acctid = 0;
        /// <summary>
        /// Master rows built by fillList, one per patient with an open insurance balance, each
        /// tagged with a TagWrapper holding its buckets. redrawCheckBox rebuilds listView1 from
        /// this list on every filter change, so filtering never goes back to the database.
        /// </summary>
        private List<ListViewItem> al;
        /// <summary>
        /// Sort direction and last sorted column index (pop_up) are shared by columnClick and
        /// columnClick2, so a click on the same column index in either list flips the direction.
        /// </summary>
        public bool ascend = true;
        /// <summary>
        /// Set only by the dated constructor; when present it replaces today in getPastDue and
        /// limits the payments that displayTransHis(true) shows.
        /// </summary>
        private DateTime? asOfDate = null;
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button4;
        /// <summary>
        /// Worker that runs doWork or doWork2; its progress and completion handlers run on the UI
        /// thread, which is where the list views and combo boxes are filled.
        /// </summary>
        public BackgroundWorker bw = null;
        private CheckBox checkBox1;
        private CheckBox checkBox4;
        private CheckBox checkBox5;
        private CheckBox checkBox6;
        private CheckBox checkBox7;
        private CheckBox checkBox8;
        private ComboBox cmbLocation;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ComboBox comboBox1;
        private IContainer components = null;
        /// <summary>
        /// Each patient's invoices, at the same index as ps and sorted oldest first by fillList;
        /// that index is what sub-item 7 of every row holds.
        /// </summary>
        public List<Invoice>[] data;
        private GroupBox groupBox4;
        /// <summary>
        /// Every insurer loaded by the worker; getInsName and getInsurance scan it from the start
        /// for a matching insid.
        /// </summary>
        public Insurance[] ins;
        private Label label1;
        private Label label2;
        private Label label43;
        private Label label7;
        public Label lblLoc;
        private NORMETOListView listView1;
        private NORMETOListView listView2;
        private NORMETOAdmin admin = null;
        /// <summary>
        /// Last status text received by progChanged, kept so a progress report without a string
        /// leaves label1 unchanged.
        /// </summary>
        public string name = null;
        /// <summary>
        /// While true, redrawCheckBox returns without doing anything; checkBox4 sets it so that
        /// changing five boxes causes one rebuild instead of five.
        /// </summary>
        public bool noshow = false;
        public int pop_up = -1;
        private ProgressBar progressBar1;
        /// <summary>
        /// Patients returned by the load, in the order the admin layer returned them; row sub-item
        /// 7 is an index into this array.
        /// </summary>
        public Patient[] ps;
        /// <summary>
        /// Taken when the worker starts and shown in label2 once the data is in.
        /// </summary>
        public DateTime report_ran;
        private GroupBox groupBox1;
        private RadioButton radioDemo;
        private RadioButton radioNormal;
        private DateTimePicker dateTimePicker2;
        private DateTimePicker dateTimePicker1;
        private Button button17;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeaderClaimStatus;
        private Button button5;
        private RadioButton radioNotes;
        private CheckBox chkDisplayNotes;
        private TextBox textBox1;
        /// <summary>
        /// Audit wrapper returned with the patient load; redrawCheckBox clones it to log exactly
        /// which accounts the filtered list shows.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapAl = null;
        /// <summary>
        /// Audit wrappers for what listView1 currently shows, handed on when that list is printed
        /// or exported; redrawCheckBox starts it over.
        /// </summary>
        private List<AuditLog_RecordAction.AddWrapper> alAddWrapListListView1 = null;
        private ComboBox cmbEmployee;
        private Button btnRefresh;
        /// <summary>
        /// Audit wrapper for the transactions shown in listView2, used when that list is printed or
        /// exported.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapListView2 = null;
        /// <summary>
        /// Invoice cache keyed by account id; getInvs loads it on its first call and reuses it
        /// afterwards, and doWork hands it to fillList.
        /// </summary>
        private Dictionary<int, List<Invoice>> acctIDToINV = null;
        private List<AuditLog_RecordAction.AddWrapper> alAddWrapListAcctidToInv = null;
        /// <summary>
        /// Employees loaded by the worker; progChanged puts them into cmbEmployee behind an All
        /// Employees entry.
        /// </summary>
        private Employee[] emps;
        /// <summary>
        /// Print Status state: bwPS turns listPS, a snapshot of listView1 taken on the UI thread,
        /// into rows of the ListView kept in fPS.Tag, and fPS is the window that shows them.
        /// </summary>
        private BackgroundWorker bwPS;
        private Form fPS;
        private List<string[]> listPS;

        /// <summary>
        /// Current report. Show runs before run, so the window with its warning label and progress
        /// bar is on screen while the worker loads data.
        /// </summary>
        public repPage_ins(NORMETOAdmin _admin)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            components = null;
            admin = _admin;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            listView1.ColumnClick += columnClick;
            Show();
            run();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
        /// <summary>
        /// As-of-date report. It differs from the current one by the title suffix, a click sorter
        /// on listView2, and run2, which uses doWork2 and workCompleted2.
        /// </summary>
        public repPage_ins(NORMETOAdmin _admin, DateTime date)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            components = null;
            admin = _admin;
            asOfDate = date;
            InitializeComponent();
            if (asOfDate.HasValue)
                Text = Text + " As of Date " + NORMETOAdmin.displayDate(date);
            listView1.ColumnClick += columnClick;
            listView2.ColumnClick += columnClick2;
            Show();
            run2();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            NorroZo.CancelAsync(bw);
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
        private void addColumnHeader(string text, int size) { addColumnHeader(text, size, true); }
        private void addColumnHeader(string text, int size, bool alignL)
        {
            HorizontalAlignment a = HorizontalAlignment.Left;
            if (!alignL) { a = HorizontalAlignment.Right; }
            listView1.Columns.Add(text, size, a);
        }
        /// <summary>
        /// Adapters that take the void flag, location, insurer and insurance amount from a charge
        /// or a payment and pass them to the shared addIns below.
        /// </summary>
        private bool addIns(List<InsBalanceHelp> list, Trans t, int empid)
        {
            return addIns(list, t.isVoid(), t.locid, t.insid, t.ins_bal, empid);
        }
        private bool addIns(List<InsBalanceHelp> list, TransP t, int empid)
        {
            return addIns(list, t.isVoided(), t.locid, t.insid, t.ins_bal, empid);
        }
        /// <summary>
        /// Adds one insurance amount to a patient's bucket list, a bucket being one insurer at one
        /// location for one invoice employee, and returns whether the list is empty afterwards.
        /// </summary>
        private bool addIns(List<InsBalanceHelp> list, bool voided, int locid, int insid, long ins_bal, int empid)
        {
            bool test = false;
            // A voided entry is neither merged nor added as a new bucket, but it still goes
            // through the multi-location check below.
            if (voided) { test = true; }
            else
            {
                // Merges into the bucket with the same insurer, location and employee; a bucket
                // that reaches zero is dropped at once, so the list keeps only open amounts.
                for (int a = 0; a < list.Count; a++)
                {
                    InsBalanceHelp help = list[a];
                    if (help.insid == insid && help.locid == locid && help.empid == empid)
                    {
                        help.ins_bal += ins_bal;
                        if (help.ins_bal == 0)
                        {
                            list.Remove(help);
                        }
                        test = true;
                        break;
                    }
                }
            }
            // No matching bucket was found, so the amount starts a new one.
            if (!test) { list.Add(new InsBalanceHelp(locid, insid, ins_bal, empid)); }

            // With several locations, an insurer's buckets are judged together: if they net to
            // zero across locations, all of them go. Example: insurer 5 holds +100 at location 1
            // and -100 at location 2, which sums to 0, so both buckets are removed.
            if (admin.multiLocation)
            {
                ins_bal = 0;
                for (int c = 0; c < list.Count; c++)
                {
                    if (list[c].insid == insid) { ins_bal += list[c].ins_bal; }
                }
                if (ins_bal == 0)
                {
                    for (int d = 0; d < list.Count; d++)
                    {
                        if (list[d].insid == insid)
                        {
                            list.RemoveAt(d);
                            // Steps back so that the element which slid into index d after
                            // RemoveAt is not skipped.
                            d += -1;
                        }
                    }
                }
            }
            return (list.Count == 0);
        }
        /// <summary>
        /// Prints the visible list. For the summary list, a Totals row holding textBox1's amount in
        /// the Amount column is appended to listView1 before printing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            int count = 7;
            string[] strArray = new string[count];
            strArray[0] = "";
            strArray[1] = "";
            strArray[2] = "Totals";
            strArray[3] = "";
            strArray[4] = "";
            strArray[5] = "";
            strArray[6] = textBox1.Text;
            ListViewItem item = new ListViewItem(strArray);
            try
            {
                AutoScrollPosition = new Point(0, 0);
                System.Drawing.Printing.PrintDocument d = new System.Drawing.Printing.PrintDocument();
                PrintPreviewDialog dialog = new PrintPreviewDialog();
                Callaren.CNIPrinter printer = new Callaren.CNIPrinter(null, 0.82f);
                Label label1 = new Label();

                List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;
                if (listView1.Visible)
                {
                    ValneVo.AddRange(ref alAddWrapList, alAddWrapListListView1);
                    listView1.Items.Add(item);
                    label1.Text = "Insurance Receivable Report for " + comboBox1.Text;
                    printer.ct.Add(listView1);
                    // More than 8 columns happens after chkDisplayNotes has added its three
                    // columns to the seven designed ones, so the page turns landscape.
                    if (this.listView1.Columns.Count > 8) { printer.landscape = true; }
                }
                else
                {
                    ValneVo.Add(ref alAddWrapList, alAddWrapListView2);
                    printer.ct.Add(this.listView2);
                }
                printer.ct.Add(this.label2);
                label1.Location = new System.Drawing.Point(450, 40);

                label1.TextAlign = ContentAlignment.TopCenter;
                label1.Font = new Font(FontFamily.GenericSerif, 18F);
                printer.ct.Add(label1);

                Label lNum = new Label();
                lNum.Location = new System.Drawing.Point(250, 60);
                lNum.TextAlign = ContentAlignment.TopCenter;
                lNum.Font = new Font(FontFamily.GenericSerif, 10F);
                // Page count shown on the printout: up to 47 rows fit on one page. Example: 100
                // rows in portrait give (100-47)/49+2 = 1+2 = 3 pages, and in landscape
                // (100-38)/42+2 = 1+2 = 3. The count uses listView1's rows, including the Totals
                // row when the summary is printed.
                int numPages = 1;
                int numLines = listView1.Items.Count;
                if (numLines > 47)
                {
                    if (printer.landscape) numPages = ((numLines - 38) / 42) + 2;
                    else numPages = ((numLines - 47) / 49) + 2;
                }
                lNum.Text = "(number of pages: " + numPages + ")";
                printer.ct.Add(lNum);

                // A null from getPrinterSettings ends the click here, before the audit entry or
                // any printing.
                System.Drawing.Printing.PrinterSettings settings = admin.getPrinterSettings();
                if (settings == null) { return; }

                // Logs the print of the accounts in the visible list when audit logging is on.
                if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(alAddWrapList, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                d.PrinterSettings = settings;
                d.PrintPage += printer.print_PrintPage;
                d.DefaultPageSettings = settings.DefaultPageSettings;
                if (printer.landscape) d.DefaultPageSettings.Landscape = true;
                dialog.Document = d;
                dialog.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                dialog.SetBounds(20, 20, Width, Height);

                Callaren.CNIPrinter.FixFPU();

                // The admin setting decides between a preview dialog and printing straight away.
                if (admin.getPrintPreview())
                {
                    dialog.ShowDialog();
                }
                else
                {
                    d.Print();
                }
            }
            catch (System.Drawing.Printing.InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception) { }
            // Takes the Totals row back out after printing so the on-screen list and later totals
            // are unchanged.
            listView1.Items.Remove(item);
        }

        /// <summary>
        /// The Print button's enabled state drives the other action buttons, so none of them work
        /// before workCompleted enables button1.
        /// </summary>
        private void button1_EnabledChanged(object sender, EventArgs e)
        {
            button3.Enabled = button1.Enabled;
            button4.Enabled = button1.Enabled;
            button5.Enabled = button1.Enabled;
            btnRefresh.Enabled = button1.Enabled;
        }

        /// <summary>
        /// Returns to the summary list. redrawCheckBox also calls it, so every refilter ends on the
        /// summary.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            textBox1.Visible = true;
            button1.Visible = true;
            listView2.Visible = false;
            listView1.Visible = true;
            button2.Visible = false;
        }

        /// <summary>
        /// Exports whichever list is showing, together with that list's audit wrappers.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (listView1.Visible)
            {
                Utilities2.printToFile(listView1, "INSpastdue", null, alAddWrapListListView1);
            }
            else
            {
                Utilities2.printToFile(listView2, "INSpastdue", null, alAddWrapListView2);
            }
        }

        /// <summary>
        /// Passes the selected insurer's id, or 0 when the All Insurances text entry is selected,
        /// to repPage_ins_mp along with the loaded patients, insurers and invoices.
        /// switchToBillingInvoice is the handler it receives for opening an invoice.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            int insid = 0;
            try
            {
                if (comboBox1.SelectedItem is Insurance)
                {
                    Insurance insurance = (Insurance)comboBox1.SelectedItem;
                    insid = insurance.insid;
                }
            }
            catch (Exception) { }

            new Callaren.repPage_ins_mp(admin, ps, ins, data, insid,
                admin.getPrintPreview(), admin.getSelectPrint(), switchToBillingInvoice);
        }

        /// <summary>
        /// The all box copies its state to the five age boxes and locks them while checked; noshow
        /// holds back their redraws until a single rebuild at the end.
        /// </summary>
        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            bool bk = checkBox4.Checked;
            noshow = true;
            checkBox5.Checked = bk;
            checkBox5.Enabled = !bk;
            checkBox6.Checked = bk;
            checkBox6.Enabled = !bk;
            checkBox7.Checked = bk;
            checkBox7.Enabled = !bk;
            checkBox8.Checked = bk;
            checkBox8.Enabled = !bk;
            checkBox1.Checked = bk;
            checkBox1.Enabled = !bk;
            noshow = false;
            redrawCheckBox(null, null);
        }

        private void clear()
        {
            listView1.Visible = true;
            button2.Visible = true;
            listView1.Columns.Clear();
            listView1.Items.Clear();
            listView1.BringToFront();
        }

        /// <summary>
        /// A click on the same column again flips the direction, and a click on a new column keeps
        /// the current direction. Assigning a new comparer makes the list re-sort.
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
        /// listView2's version of columnClick, sharing pop_up and ascend with it.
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
        /// One block per invoice of patient num, in the order of data[num]: service date, invoice
        /// number and any invoice notes, then the claim notes from getClaimNotes and a blank line.
        /// </summary>
        private String getInvoiceNotes(int num)
        {
            List<Invoice> invs = data[num];
            StringBuilder sb = new StringBuilder();

            for (int a = 0; a < invs.Count; a++)
            {
                sb.Append("Date of Service: " + NORMETOAdmin.displayDate(invs[a].date) + "             Invoice: " + invs[a].invoice.ToString()).
                    Append((!String.IsNullOrEmpty(invs[a].getNotes()) ? " : " + invs[a].getNotes() : "")).AppendLine();
                sb.Append(getClaimNotes(invs[a].invoice));
                sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>
        /// For each claim record of the invoice that has notes, appends a tab, the insurer's name,
        /// a colon and the notes, with no separator between entries. A null from getHCFA_data gives
        /// an empty string.
        /// </summary>
        private String getClaimNotes(int invoiceid)
        {
            AuditLog_RecordAction.AddWrapper alAddWrapList = null;
            
            StringBuilder sb = new StringBuilder();

            HCFA_data[] hdis = admin.getHCFA_data(invoiceid, out alAddWrapList);
            if (hdis != null)
            {
                for (int b = 0; b < hdis.Length; b++)
                {
                    String s = hdis[b].getClaimNotes();
                    if (!String.IsNullOrEmpty(s)) sb.Append('\t').Append(getInsName(hdis[b].insid)).Append(':').Append(s);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Returns the open insurance invoices of one account from the cache. Only the call that
        /// loads the cache, reporting through bw, passes back audit wrappers; later calls return
        /// null for them.
        /// </summary>
        private Invoice[] getInvs(int acctid, BackgroundWorker bw, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            if (acctIDToINV == null)
            {
                acctIDToINV = admin.getInsPastDueDictionary(bw, out alAddWrapListAcctidToInv);
                alAddWrapList = alAddWrapListAcctidToInv;
            }
            // An account with no entry gets an empty array rather than an error.
            if (!acctIDToINV.ContainsKey(acctid)) return new Invoice[0];
            return acctIDToINV[acctid].ToArray();
        }
        /// <summary>
        /// Comma-separated insurance ids, one per distinct insurer with a non-zero bucket, with N/A
        /// where the patient has none on file. The result is N/A for a null patient and empty when
        /// no bucket is open.
        /// </summary>
        private string getInsIds(List<InsBalanceHelp> list, Patient pat)
        {
            if (pat == null) return "N/A";
            List<int> ids = new List<int>();
            StringBuilder sb = new StringBuilder();
            for (int a = 0; a < list.Count; a++)
            {
                if (list[a].ins_bal != 0 && !ids.Contains(list[a].insid))
                {
                    ids.Add(list[a].insid);
                    if (sb.Length != 0) sb.Append(", ");
                    String s = pat.getInsID(list[a].insid);
                    if (String.IsNullOrEmpty(s)) sb.Append("N/A");
                    else sb.Append(s);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// The patient's id for one insurer, or N/A when the patient is null or has no id for it.
        /// </summary>
        private String getInsIds(int insid, Patient pat)
        {
            if (pat == null) return "N/A";
            String s = pat.getInsID(insid);
            if (String.IsNullOrEmpty(s)) return "N/A";
            return s;
        }
        public virtual int getAge(DateTime? date)
        {
            return NORMETOAdmin.getAge(date);
        }
        /// <summary>
        /// Comma-separated names of the distinct insurers with a non-zero bucket, in bucket order;
        /// null when no bucket has a balance.
        /// </summary>
        public virtual string getInsName(List<InsBalanceHelp> list)
        {
            string str = null;
            List<int> ids = new List<int>();
            for (int a = 0; a < list.Count; a++)
            {
                if (list[a].ins_bal != 0 && !ids.Contains(list[a].insid))
                {
                    ids.Add(list[a].insid);
                    String name = getInsName(list[a].insid);
                    if (str == null)
                    {
                        str = name;
                    }
                    else
                    {
                        str = str + ", " + name;
                    }
                }
            }
            return str;
        }
        /// <summary>
        /// An id of 0 gives an empty name, and an id not found in ins gives NA followed by the id,
        /// for example NA (42).
        /// </summary>
        private string getInsName(int insid)
        {
            if (insid == 0)
            {
                return "";
            }
            for (int a = 0; a < ins.Length; a++)
            {
                if (ins[a].insid == insid)
                {
                    return ins[a].ToString();
                }
            }
            return "NA (" + insid + ')';
        }

        /// <summary>
        /// Date from which the patient's matching insurance balance has been open. Entries are
        /// walked in invoice order, charges before payments, keeping a running sum; date holds the
        /// invoice date where the current non-zero stretch began. Example: invoice A has a +100
        /// charge and a -100 payment, which closes a stretch (date2 = A's date), then invoice B has
        /// +50, which opens a new one, so B's date is returned.
        /// </summary>
        private DateTime? getInsPDFromNum(int num, int insid, int locid, List<int> insids)
        {
            long change = 0;
            DateTime? date = null;
            DateTime? date2 = null;
            for (int a = 0; a < data[num].Count; a++)
            {
                Invoice inv = data[num][a];
                for (int b = 0; b < inv.trans.Count; b++)
                {
                    Trans tran = inv.trans[b];
                    // An entry counts when it is not voided, when the insurer filter is 0, lists
                    // its insurer or equals it, and when the location filter is 0 or matches.
                    if (!tran.isVoid() && (insid == 0 || insids.Contains(tran.insid) || insid == tran.insid)
                        && (locid == 0 || locid == tran.locid))
                    {
                        change += tran.ins_bal;
                        if (!date.HasValue)
                        {
                            date = inv.date;
                        }
                        // The running sum is back at zero, which closes the open stretch; its
                        // start is kept in date2 in case nothing reopens.
                        if (change == 0)
                        {
                            date2 = date;
                            date = null;
                        }
                    }
                }
                for (int c = 0; c < inv.pays.Count; c++)
                {
                    TransP translip = inv.pays[c];
                    if (!translip.isVoided() && (insid == 0 || insids.Contains(translip.insid) || insid == translip.insid)
                        && (locid == 0 || locid == translip.locid))
                    {
                        change += translip.ins_bal;
                        if (!date.HasValue)
                        {
                            date = inv.date;
                        }
                        if (change == 0)
                        {
                            date2 = date;
                            date = null;
                        }
                    }
                }
            }
            // An open stretch wins. Otherwise the start of the last closed one is returned, or
            // null when no entry matched.
            if (date.HasValue)
            {
                return date;
            }
            return date2;
        }

        private long getInsTotFromNum(int num, int insid)
        {
            long total = 0;
            for (int a = 0; a < data[num].Count; a++)
            {
                Invoice inv = data[num][a];
                for (int b = 0; b < inv.trans.Count; b++)
                {
                    Trans tran = inv.trans[b];
                    if (!tran.isVoid() && insid != 0 && insid == tran.insid)
                    {
                        total += tran.ins_bal;
                    }
                }
                for (int c = 0; c < inv.pays.Count; c++)
                {
                    TransP translip = inv.pays[c];
                    if (!translip.isVoided() && insid != 0 && insid == translip.insid)
                    {
                        total += translip.ins_bal;
                    }
                }
            }
            return total;
        }
        /// <summary>
        /// The selected location's id when the practice has several locations and one is selected;
        /// otherwise 1.
        /// </summary>
        private int getLocationID()
        {
            if (admin.multiLocation && cmbLocation.SelectedIndex != -1)
            {
                return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
            }
            return 1;
        }
        /// <summary>
        /// Age bucket of a date against today, or against asOfDate in the dated report: &lt;30, 60,
        /// 90, 120 or 120+, and empty for a null date. Example: a date 45 days back fails the
        /// 30-day test and passes the 60-day one, giving 60.
        /// </summary>
        public virtual string getPastDue(DateTime? d)
        {
            if (!d.HasValue)
            {
                return "";
            }
            DateTime t = d.Value;
            DateTime today = DateTime.Today;
            if (asOfDate.HasValue)
            {
                today = asOfDate.Value;
            }
            // CompareTo returns -1 only when the limit lies before t, so a date exactly 30 days
            // back fails this test and reads 60.
            if (today.AddDays(-30).CompareTo(t) == -1)
            {
                return "<30";
            }
            if (today.AddDays(-60).CompareTo(t) == -1)
            {
                return " 60";
            }
            if (today.AddDays(-90).CompareTo(t) == -1)
            {
                return " 90";
            }
            if (today.AddDays(-120).CompareTo(t) == -1)
            {
                return "120";
            }
            return "120+";
        }

        /// <summary>
        /// Designer layout. listView1 starts with seven columns and listView2 with nine, and Print,
        /// Print to File, Mass Insurance Check, Print Status and Refresh start disabled until
        /// workCompleted enables button1.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(repPage_ins));
            this.button1 = new System.Windows.Forms.Button();
            this.label43 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.button17 = new System.Windows.Forms.Button();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.button3 = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button4 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.lblLoc = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioNotes = new System.Windows.Forms.RadioButton();
            this.radioDemo = new System.Windows.Forms.RadioButton();
            this.radioNormal = new System.Windows.Forms.RadioButton();
            this.button5 = new System.Windows.Forms.Button();
            this.chkDisplayNotes = new System.Windows.Forms.CheckBox();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.listView2 = new normeto.libs.NORMETOListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderClaimStatus = new System.Windows.Forms.ColumnHeader();
            this.cmbEmployee = new System.Windows.Forms.ComboBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Enabled = false;
            this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(876, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(112, 24);
            this.button1.TabIndex = 57;
            this.button1.Text = "Print";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.EnabledChanged += new System.EventHandler(this.button1_EnabledChanged);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label43
            // 
            this.label43.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label43.ForeColor = System.Drawing.Color.Red;
            this.label43.Location = new System.Drawing.Point(16, 52);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(634, 32);
            this.label43.TabIndex = 63;
            this.label43.Text = "Gathering Information from Database this may take several minutes.  Do not attemp" +
    "t any other activities while this report is gathering information.";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(725, 33);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(129, 23);
            this.button2.TabIndex = 65;
            this.button2.Text = "Back to Summary";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(264, 240);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(440, 23);
            this.progressBar1.TabIndex = 67;
            this.progressBar1.VisibleChanged += new System.EventHandler(this.progressBar1_VisibleChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox4.Controls.Add(this.button17);
            this.groupBox4.Controls.Add(this.dateTimePicker2);
            this.groupBox4.Controls.Add(this.dateTimePicker1);
            this.groupBox4.Controls.Add(this.checkBox1);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.checkBox8);
            this.groupBox4.Controls.Add(this.checkBox7);
            this.groupBox4.Controls.Add(this.checkBox6);
            this.groupBox4.Controls.Add(this.checkBox5);
            this.groupBox4.Controls.Add(this.checkBox4);
            this.groupBox4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox4.Location = new System.Drawing.Point(340, 532);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(530, 40);
            this.groupBox4.TabIndex = 68;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Select Past Due Amount";
            // 
            // button17
            // 
            this.button17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.button17.ForeColor = System.Drawing.Color.White;
            this.button17.Location = new System.Drawing.Point(4, 14);
            this.button17.Name = "button17";
            this.button17.Size = new System.Drawing.Size(21, 23);
            this.button17.TabIndex = 172;
            this.button17.Text = "?";
            this.button17.UseVisualStyleBackColor = false;
            this.button17.Click += new System.EventHandler(this.button17_Click);
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new System.Drawing.Point(306, 14);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(115, 22);
            this.dateTimePicker2.TabIndex = 171;
            this.dateTimePicker2.Visible = false;
            this.dateTimePicker2.ValueChanged += new System.EventHandler(this.redrawCheckBox);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(125, 13);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(115, 22);
            this.dateTimePicker1.TabIndex = 170;
            this.dateTimePicker1.Visible = false;
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.redrawCheckBox);
            // 
            // checkBox1
            // 
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Enabled = false;
            this.checkBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox1.Location = new System.Drawing.Point(384, 16);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(72, 18);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "90-120";
            this.checkBox1.CheckedChanged += new System.EventHandler(this.redrawCheckBox);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(24, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(96, 16);
            this.label7.TabIndex = 5;
            this.label7.Text = "Days Past:";
            this.label7.DoubleClick += new System.EventHandler(this.label7_DoubleClick);
            // 
            // checkBox8
            // 
            this.checkBox8.Checked = true;
            this.checkBox8.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox8.Enabled = false;
            this.checkBox8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox8.Location = new System.Drawing.Point(464, 16);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(56, 18);
            this.checkBox8.TabIndex = 5;
            this.checkBox8.Text = "120+";
            this.checkBox8.CheckedChanged += new System.EventHandler(this.redrawCheckBox);
            // 
            // checkBox7
            // 
            this.checkBox7.Checked = true;
            this.checkBox7.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox7.Enabled = false;
            this.checkBox7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox7.Location = new System.Drawing.Point(312, 16);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(64, 18);
            this.checkBox7.TabIndex = 3;
            this.checkBox7.Text = "60-90";
            this.checkBox7.CheckedChanged += new System.EventHandler(this.redrawCheckBox);
            // 
            // checkBox6
            // 
            this.checkBox6.Checked = true;
            this.checkBox6.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox6.Enabled = false;
            this.checkBox6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox6.Location = new System.Drawing.Point(248, 16);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(64, 18);
            this.checkBox6.TabIndex = 2;
            this.checkBox6.Text = "30-60";
            this.checkBox6.CheckedChanged += new System.EventHandler(this.redrawCheckBox);
            // 
            // checkBox5
            // 
            this.checkBox5.Checked = true;
            this.checkBox5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox5.Enabled = false;
            this.checkBox5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox5.Location = new System.Drawing.Point(184, 16);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(56, 18);
            this.checkBox5.TabIndex = 1;
            this.checkBox5.Text = "0-30";
            this.checkBox5.CheckedChanged += new System.EventHandler(this.redrawCheckBox);
            // 
            // checkBox4
            // 
            this.checkBox4.Checked = true;
            this.checkBox4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox4.Location = new System.Drawing.Point(128, 16);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(48, 18);
            this.checkBox4.TabIndex = 0;
            this.checkBox4.Text = "all";
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.Enabled = false;
            this.button3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(876, 32);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(112, 24);
            this.button3.TabIndex = 69;
            this.button3.Text = "Print to File";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.Location = new System.Drawing.Point(16, 4);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(240, 24);
            this.comboBox1.Sorted = true;
            this.comboBox1.TabIndex = 70;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox1.Location = new System.Drawing.Point(876, 544);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(100, 22);
            this.textBox1.TabIndex = 71;
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.Navy;
            this.button4.Enabled = false;
            this.button4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(621, 4);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(192, 24);
            this.button4.TabIndex = 72;
            this.button4.Text = "Mass Insurance Check";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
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
            this.label2.Location = new System.Drawing.Point(271, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 16);
            this.label2.TabIndex = 74;
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.FormattingEnabled = true;
            this.cmbLocation.Location = new System.Drawing.Point(332, 4);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(248, 24);
            this.cmbLocation.TabIndex = 167;
            this.cmbLocation.Visible = false;
            // 
            // lblLoc
            // 
            this.lblLoc.AutoSize = true;
            this.lblLoc.Location = new System.Drawing.Point(265, 7);
            this.lblLoc.Name = "lblLoc";
            this.lblLoc.Size = new System.Drawing.Size(60, 16);
            this.lblLoc.TabIndex = 168;
            this.lblLoc.Text = "Location:";
            this.lblLoc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLoc.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.radioNotes);
            this.groupBox1.Controls.Add(this.radioDemo);
            this.groupBox1.Controls.Add(this.radioNormal);
            this.groupBox1.Location = new System.Drawing.Point(8, 532);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(330, 40);
            this.groupBox1.TabIndex = 169;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Double-Click Options";
            // 
            // radioNotes
            // 
            this.radioNotes.AutoSize = true;
            this.radioNotes.Location = new System.Drawing.Point(266, 16);
            this.radioNotes.Name = "radioNotes";
            this.radioNotes.Size = new System.Drawing.Size(59, 20);
            this.radioNotes.TabIndex = 2;
            this.radioNotes.Text = "Notes";
            this.radioNotes.UseVisualStyleBackColor = true;
            this.radioNotes.CheckedChanged += new System.EventHandler(this.radioNotes_CheckedChanged);
            // 
            // radioDemo
            // 
            this.radioDemo.AutoSize = true;
            this.radioDemo.Location = new System.Drawing.Point(157, 16);
            this.radioDemo.Name = "radioDemo";
            this.radioDemo.Size = new System.Drawing.Size(105, 20);
            this.radioDemo.TabIndex = 1;
            this.radioDemo.Text = "Insurance Info";
            this.radioDemo.UseVisualStyleBackColor = true;
            // 
            // radioNormal
            // 
            this.radioNormal.AutoSize = true;
            this.radioNormal.Checked = true;
            this.radioNormal.Location = new System.Drawing.Point(6, 16);
            this.radioNormal.Name = "radioNormal";
            this.radioNormal.Size = new System.Drawing.Size(138, 20);
            this.radioNormal.TabIndex = 0;
            this.radioNormal.TabStop = true;
            this.radioNormal.Text = "Trans / Billing Page";
            this.radioNormal.UseVisualStyleBackColor = true;
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.Navy;
            this.button5.Enabled = false;
            this.button5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button5.ForeColor = System.Drawing.Color.White;
            this.button5.Location = new System.Drawing.Point(621, 33);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(98, 24);
            this.button5.TabIndex = 170;
            this.button5.Text = "Print Status";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // chkDisplayNotes
            // 
            this.chkDisplayNotes.AutoSize = true;
            this.chkDisplayNotes.Location = new System.Drawing.Point(621, 63);
            this.chkDisplayNotes.Name = "chkDisplayNotes";
            this.chkDisplayNotes.Size = new System.Drawing.Size(107, 20);
            this.chkDisplayNotes.TabIndex = 171;
            this.chkDisplayNotes.Text = "Display Notes";
            this.chkDisplayNotes.UseVisualStyleBackColor = true;
            this.chkDisplayNotes.Visible = false;
            this.chkDisplayNotes.CheckedChanged += new System.EventHandler(this.chkDisplayNotes_CheckedChanged);
            // 
            // listView1
            // 
            this.listView1.Activation = System.Windows.Forms.ItemActivation.TwoClick;
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader13,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader4});
            this.listView1.ForeColor = System.Drawing.Color.Navy;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(9, 84);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(986, 445);
            this.listView1.TabIndex = 64;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Past Due";
            this.columnHeader1.Width = 87;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Date";
            this.columnHeader13.Width = 95;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 183;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Insurance";
            this.columnHeader3.Width = 277;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "IDs";
            this.columnHeader14.Width = 122;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "DOB";
            this.columnHeader15.Width = 103;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Amount";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 88;
            // 
            // listView2
            // 
            this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader12,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeaderClaimStatus});
            this.listView2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView2.ForeColor = System.Drawing.Color.Navy;
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.HideSelection = false;
            this.listView2.Location = new System.Drawing.Point(8, 84);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(986, 444);
            this.listView2.TabIndex = 66;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.Visible = false;
            this.listView2.DoubleClick += new System.EventHandler(this.listView2_DoubleClick);
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Date";
            this.columnHeader7.Width = 80;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Bill Code";
            this.columnHeader5.Width = 105;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Description";
            this.columnHeader6.Width = 170;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Insurance";
            this.columnHeader12.Width = 110;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Patient Amt";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader8.Width = 91;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Ins. Amt";
            this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader9.Width = 91;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Patient Total";
            this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader10.Width = 91;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Ins. Total";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader11.Width = 91;
            // 
            // columnHeaderClaimStatus
            // 
            this.columnHeaderClaimStatus.Text = "Claim Status";
            this.columnHeaderClaimStatus.Width = 130;
            // 
            // cmbEmployee
            // 
            this.cmbEmployee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEmployee.FormattingEnabled = true;
            this.cmbEmployee.Location = new System.Drawing.Point(16, 29);
            this.cmbEmployee.Name = "cmbEmployee";
            this.cmbEmployee.Size = new System.Drawing.Size(240, 24);
            this.cmbEmployee.Sorted = true;
            this.cmbEmployee.TabIndex = 172;
            this.cmbEmployee.Visible = false;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Navy;
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(876, 56);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(112, 24);
            this.btnRefresh.TabIndex = 513;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Visible = true;
            this.btnRefresh.Enabled = false;
            this.btnRefresh.Click += new System.EventHandler(btnRefresh_Click);
            // 
            // repPage_ins
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(1000, 574);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.lblLoc);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.cmbEmployee);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.chkDisplayNotes);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "repPage_ins";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Insurance Accounts Receivable Report";
            this.groupBox4.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Delete))
            {
                try
                {
                    int a = listView1.SelectedIndices[0];
                    listView1.Items.RemoveAt(a);
                    listView1.Items[a].Selected = true;
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// Double-click on a transaction row: with Trans / Billing Page it opens the row's invoice
        /// for acctid, and with Insurance Info it shows the patient's demographics. With Notes
        /// selected it does nothing.
        /// </summary>
        private void listView2_DoubleClick(object sender, EventArgs e)
        {
            // A missing selection or an unparsable cell ends in the empty catch, so the
            // double-click has no effect.
            try
            {
                if (radioNormal.Checked)
                {
                    // Sub-item 9 is the invoice number that displayTransHis stores after the nine
                    // visible columns.
                    int id = int.Parse(listView2.SelectedItems[0].SubItems[9].Text);
                    this.admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Invoice, this.acctid, id, null));
                }
                else if (radioDemo.Checked)
                {
                    loadPatientDemoIns(acctid);
                }
            }
            catch (Exception) { }
        }
        
        /// <summary>
        /// Builds a text of patient info, birthday, preferred contact and insurance details,
        /// records the copy in the audit log, and passes the text to a viewCom window. A patient
        /// not found ends the call with nothing shown.
        /// </summary>
        private void loadPatientDemoIns(int acctid)
        {
            AuditLog_RecordAction.AddWrapper alAddWrapList;
            Patient pat = this.admin.getPatient(acctid, out alAddWrapList);
            if (pat == null) return;
            StringBuilder sb = new StringBuilder();
            AuditLog_RecordAction.AddWrapper alAddWrapList2 = null;
            sb.Append(pat.getPatientInfo(false, out alAddWrapList2)).AppendLine().Append(NORMETOAdmin.displayDate(pat.birthday)).AppendLine();
            if (!string.IsNullOrEmpty(pat.getPrefType(false))) sb.Append(pat.getPrefType(false)).Append(':').Append(pat.getPrefInfo(true, false)).AppendLine();
            sb.AppendLine();
            String[] dets = Patient.getInsDetails(pat, admin.readPatientDefaults()[13], this.ins);
            // getInsDetails is read as alternating label and value entries, and each pair is
            // written as label, colon, new line, value.
            for (int a = 0; a < dets.Length; a += 2) sb.Append(dets[a]).Append(':').AppendLine().Append(dets[a + 1]).AppendLine();
            if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd(alAddWrapList, NORMETOAdmin.DataActionType.Copy, "Copying Patient Demographics to new Comment", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);
            Callaren.viewCom viewCom = new Callaren.viewCom(this.admin, "Patient Demographics and Insurance Details", sb.ToString(), "OK");
            viewCom.Height = 500;
        }
        private void loadInvNotes(int num)
        {
            string text = this.getInvoiceNotes(num);
            if (string.IsNullOrEmpty(text))
            {
                text = "No Notes Available";
            }
            Callaren.viewCom viewCom = new Callaren.viewCom(this.admin, "Invoice Notes", text, "OK");
            viewCom.Height = 500;
        }
        
        /// <summary>
        /// Progress handler on the UI thread: fills the insurer and employee boxes on the first
        /// report, then moves the bar and shows the status text.
        /// </summary>
        public virtual void progChanged(object sender, ProgressChangedEventArgs e)
        {
            int num = e.ProgressPercentage;
            // The worker sends percentage 0 right after ins and emps are loaded; the empty-list
            // check stops later zero reports from filling the box again.
            if (num == 0 && comboBox1.Items.Count == 0)
            {
                Insurance[] insArr = ins;
                foreach (Insurance insurance in insArr)
                    if (insurance.ParentId == 0) comboBox1.Items.Add(insurance);
                // Sorting is switched off after the sorted fill so that the All Insurances entry
                // stays at index 0.
                comboBox1.Sorted = false;
                comboBox1.Items.Insert(0, "All Insurances");
                comboBox1.SelectedIndex = 0;
            }
            if (num == 0 && cmbEmployee.Items.Count == 0)
            {
                cmbEmployee.Items.AddRange(emps);
                cmbEmployee.Sorted = false;
                cmbEmployee.Items.Insert(0, "All Employees");
                cmbEmployee.SelectedIndex = 0;
            }
            progressBar1.Value = num;
            // A report without a string keeps the previous text.
            if (e.UserState != null && e.UserState is String) name = (string)e.UserState;
            if (name == null)
            {
                name = "";
            }
            label1.Text = name;
        }

        private void progressBar1_VisibleChanged(object sender, EventArgs e)
        {
            // The status label is shown and hidden along with the progress bar.
            label1.Visible = progressBar1.Visible;
        }

        /// <summary>
        /// Rebuilds listView1 from the saved rows in al using every filter: insurer with its child
        /// insurers, employee, location, and either the age boxes or the custom date range. It
        /// recomputes each row's amount and past-due date, then refreshes the total and audit log.
        /// </summary>
        private void redrawCheckBox(object sender, EventArgs e)
        {
            if (!noshow)
            {
                int insuranceSelection = 0;
                List<int> insIDlist = new List<int>();
                // An Insurance selection filters to that insurer and every insurer whose ParentId
                // points to it; the All Insurances text entry leaves insuranceSelection at 0,
                // meaning no insurer filter.
                if (button4.Visible)
                {
                    if (comboBox1.SelectedItem is Insurance)
                    {
                        insuranceSelection = ((Insurance)comboBox1.SelectedItem).insid;
                        insIDlist.Add(insuranceSelection);
                        foreach (Insurance insurance in ins)
                            if (insurance.ParentId == insuranceSelection) insIDlist.Add(insurance.insid);
                    }
                }
                int empid = 0;
                // Employee 0, from the All Employees entry, means every employee.
                if (cmbEmployee.SelectedItem is Employee) empid = ((Employee)cmbEmployee.SelectedItem).empid;
                bool box30 = checkBox5.Checked;
                bool box60 = checkBox6.Checked;
                bool box90 = checkBox7.Checked;
                bool box120 = checkBox1.Checked;
                bool box120plus = checkBox8.Checked;
                DateTime? from = null;
                DateTime? to = null;
                // Hidden age boxes mean label7 has switched to custom dates, so the pickers' range
                // replaces the age buckets.
                if (!checkBox1.Visible)
                {
                    box30 = false;
                    box60 = false;
                    box90 = false;
                    box120 = false;
                    box120plus = false;
                    from = dateTimePicker1.Value;
                    to = dateTimePicker2.Value;
                }
                // The audit wrappers start over because the list is about to show a different set
                // of patients.
                this.alAddWrapListListView1 = null;
                listView1.Items.Clear();
                // getLocationID gives the selected location or 1, and buckets at any other
                // location are skipped below.
                int locid = this.getLocationID();
                List<int> list1 = null;
                for (int a = 0; a < al.Count; a++)
                {
                    ListViewItem lvi = al[a];
                    TagWrapper tw = (TagWrapper)lvi.Tag;
                    InsBalanceHelp[] array = tw.insBalHelpArr;
                    long total = 0;
                    String name = null;
                    String ids = null;
                    // Sums the buckets that pass the employee, insurer and location filters, and
                    // gathers their insurer names and ids, taking the patient from ps through
                    // sub-item 7.
                    for (int i = 0; i < array.Length; i++)
                    {
                        if ((empid != 0) && (empid != array[i].empid)) { continue; }
                        if (insuranceSelection != 0 && !insIDlist.Contains(array[i].insid)) continue;
                        if (locid != 0 && locid != array[i].locid) continue;
                        total += array[i].ins_bal;
                        if (name == null)
                        {
                            name = getInsName(array[i].insid);
                            ids = getInsIds(array[i].insid, getPatient(lvi.SubItems[7].Text));
                        }
                        else
                        {
                            name = name + "," + getInsName(array[i].insid);
                            ids = ids + ", " + getInsIds(array[i].insid, getPatient(lvi.SubItems[7].Text));
                        }
                    }
                    // A patient whose matching buckets net to zero drops out of the list.
                    if (total != 0)
                    {
                        int num = int.Parse(lvi.SubItems[7].Text);
                        // The past-due date is recomputed with the same insurer and location
                        // filters, so a row's bucket can differ from the unfiltered one fillList
                        // gave it.
                        DateTime? dt = this.getInsPDFromNum(num, insuranceSelection, locid, insIDlist);
                        // With no matching entry, the row counts as 120+ with date NA.
                        String past = "120+";
                        String date = "NA";
                        if (dt.HasValue)
                        {
                            past = getPastDue(dt);
                            date = NORMETOAdmin.displayDate(dt);
                        }
                        // Collects the accounts listed, for the audit entry at the end.
                        if (tw.acctid > 0) ValneVo.Add(ref list1, tw.acctid);
                        String[] items = new string[8];
                        items[0] = past;
                        items[1] = date;
                        items[2] = lvi.SubItems[2].Text;
                        items[3] = name;
                        items[4] = ids;
                        items[5] = lvi.SubItems[5].Text;
                        items[6] = NORMETOAdmin.displayMoney(total);
                        items[7] = lvi.SubItems[7].Text;
                        // A new item is built each time, so the master row in al stays unchanged
                        // for the next redraw.
                        lvi = new ListViewItem(items);
                        String str = lvi.SubItems[0].Text;
                        // In age mode each row goes to exactly one bucket label and is kept only
                        // if that box is checked.
                        if (!from.HasValue && string.Equals(str, "<30"))
                        {
                            if (box30)
                            {
                                listView1.Items.Add(lvi);
                            }
                        }
                        else if (!from.HasValue && string.Equals(str, " 60"))
                        {
                            if (box60)
                            {
                                listView1.Items.Add(lvi);
                            }
                        }
                        else if (!from.HasValue && string.Equals(str, " 90"))
                        {
                            if (box90)
                            {
                                listView1.Items.Add(lvi);
                            }
                        }
                        else if (!from.HasValue && string.Equals(str, "120"))
                        {
                            if (box120)
                            {
                                listView1.Items.Add(lvi);
                            }
                        }
                        else if (!from.HasValue && string.Equals(str, "120+"))
                        {
                            if (box120plus)
                            {
                                listView1.Items.Add(lvi);
                            }
                        }
                        else if (dt.HasValue && from.HasValue && to.HasValue)
                        {
                            // Inclusive range: the row is kept when from <= dt <= to.
                            if (from.Value.CompareTo(dt.Value) < 1 && to.Value.CompareTo(dt.Value) > -1) listView1.Items.Add(lvi);
                        }
                        else
                        {
                            // Reached only in custom-date mode with a null dt, so undated rows are
                            // always listed there.
                            listView1.Items.Add(lvi);
                        }
                    }
                }
                // The total is refreshed from the new rows, and the view switches back to the
                // summary.
                showTotal();
                button2_Click(null, null);
                // Logs the view against exactly the accounts now listed, using a clone of the
                // load's audit wrapper with its account list replaced.
                if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(list1) && this.alAddWrapAl != null && this.alAddWrapAl.auditLog != null)
                {
                    AuditLog_RecordAction.AddWrapper alAddWrap = (AuditLog_RecordAction.AddWrapper)BasicUtilities.clone(this.alAddWrapAl, true, true);
                    alAddWrap.auditLog.acctid = 0;
                    alAddWrap.auditLog.acctidList = list1;
                    alAddWrap.auditLog.allPatients = false;
                    AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                    ValneVo.Add(ref alAddWrapListListView1, alAddWrap);
                }
            }
        }
        /// <summary>
        /// Turns a row's sub-item 7 text into its patient from ps; text that is not a number gives
        /// null.
        /// </summary>
        private Patient getPatient(string p)
        {
            int a = 0;
            if (!int.TryParse(p, out a)) return null;
            return ps[a];
        }

        /// <summary>
        /// Starts the current report: hides the list and filters, then runs doWork on a new worker
        /// with progChanged and workCompleted on the UI thread.
        /// </summary>
        public virtual void run()
        {
            this.report_ran = DateTime.Now;
            this.listView1.Visible = false;
            this.groupBox4.Visible = false;
            this.bw = new BackgroundWorker();
            this.bw.WorkerReportsProgress = true;
            this.bw.WorkerSupportsCancellation = true;
            this.bw.DoWork += new DoWorkEventHandler(this.doWork);
            this.bw.ProgressChanged += new ProgressChangedEventHandler(this.progChanged);
            this.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
            bw.RunWorkerAsync();
        }
        public virtual void run2()
        {
            this.report_ran = DateTime.Now;
            this.listView1.Visible = false;
            this.groupBox4.Visible = false;
            this.bw = new BackgroundWorker();
            this.bw.WorkerReportsProgress = true;
            this.bw.WorkerSupportsCancellation = true;
            this.bw.DoWork += new DoWorkEventHandler(this.doWork2);
            this.bw.ProgressChanged += new ProgressChangedEventHandler(this.progChanged);
            this.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted2);
            this.bw.RunWorkerAsync();
        }
        /// <summary>
        /// Loads the insurers, the employees and every account's invoices with an open insurance
        /// balance, then builds the master rows (see fillList).
        /// </summary>
        public virtual void doWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker localBW = (BackgroundWorker)sender;
            ins = admin.getInsurances();
            emps = admin.getAllEmps();
            // Sent only after ins and emps are set, because progChanged reads both to fill the
            // combo boxes.
            localBW.ReportProgress(0);
            List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;
            // Called with account 0 only to fill acctIDToINV, which fillList then uses.
            getInvs(0, localBW, out alAddWrapList);
            fillList(localBW, acctIDToINV);
        }

        /// <summary>
        /// The as-of-date report: the same rows, built from the invoices dated on or before
        /// asOfDate with the amounts as they stood then.
        /// </summary>
        public virtual void doWork2(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker localBW = (BackgroundWorker)sender;
            ins = admin.getInsurances();
            emps = admin.getAllEmps();
            localBW.ReportProgress(0);
            List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;
            Invoice[] invs = admin.getInsRecAsOf(asOfDate.Value, localBW, out alAddWrapList);
            // Groups the dated invoices by account into the same shape that getInvs caches, so
            // fillList serves both reports.
            Dictionary<int, List<Invoice>> byAcct = new Dictionary<int, List<Invoice>>();
            foreach (Invoice inv in invs)
            {
                if (!byAcct.ContainsKey(inv.acctid)) byAcct[inv.acctid] = new List<Invoice>();
                byAcct[inv.acctid].Add(inv);
            }
            fillList(localBW, byAcct);
        }

        /// <summary>
        /// One master row per patient whose insurance buckets (insurer, location, invoice
        /// employee) do not net to zero: past-due bucket, date, name, insurers, ids, DOB, amount
        /// and, in sub-item 7, the patient's index into ps and data. data[i] holds the patient's
        /// invoices oldest first, as getInsPDFromNum reads them.
        /// </summary>
        private void fillList(BackgroundWorker localBW, Dictionary<int, List<Invoice>> byAcct)
        {
            al = new List<ListViewItem>();
            alAddWrapAl = null;
            // A null map is treated as no accounts, which gives an empty report.
            if (byAcct == null) byAcct = new Dictionary<int, List<Invoice>>();
            // Patients are fetched for the accounts in the map, and the order they come back in
            // fixes every row's index.
            ps = admin.getPatients(new List<int>(byAcct.Keys).ToArray(), out alAddWrapAl);
            if (ps == null) ps = new Patient[0];
            data = new List<Invoice>[ps.Length];
            for (int i = 0; i < ps.Length && !localBW.CancellationPending; i++)
            {
                // Progress is the share of patients done. Example: patient 50 of 200 reports 25.
                localBW.ReportProgress((i * 100) / ps.Length, "Gathering Information");
                List<Invoice> invs = byAcct.ContainsKey(ps[i].acctid) ? byAcct[ps[i].acctid] : new List<Invoice>();
                // Oldest invoice first by date, with null dates first as Nullable.Compare orders
                // them, then by invoice number for a fixed order within one day.
                invs.Sort((a, b) => { int c = Nullable.Compare(a.date, b.date); return c != 0 ? c : a.invoice.CompareTo(b.invoice); });
                data[i] = invs;
                List<InsBalanceHelp> list = new List<InsBalanceHelp>();
                foreach (Invoice inv in invs)
                {
                    foreach (Trans t in inv.trans)
                        if (t.ins_bal != 0) addIns(list, t, inv.empid);
                    foreach (TransP p in inv.pays)
                    {
                        // Payments take the invoice's location, so they net against its charges.
                        p.locid = inv.locid;
                        if (p.ins_bal != 0) addIns(list, p, inv.empid);
                    }
                }
                // data[i] is already set, so the index stays valid even for patients who get no
                // row.
                if (list.Count == 0) continue;
                long total = 0;
                foreach (InsBalanceHelp help in list) total += help.ins_bal;
                // Unfiltered past-due date across all insurers and locations; redrawCheckBox
                // recomputes it with filters.
                DateTime? dt = getInsPDFromNum(i, 0, 0, new List<int>());
                String[] items = new string[8];
                items[0] = dt.HasValue ? getPastDue(dt) : "120+";
                items[1] = dt.HasValue ? NORMETOAdmin.displayDate(dt) : "NA";
                items[2] = ps[i].patient_last_name + ", " + ps[i].patient_first_name;
                items[3] = getInsName(list);
                items[4] = getInsIds(list, ps[i]);
                items[5] = NORMETOAdmin.displayDate(ps[i].birthday);
                items[6] = NORMETOAdmin.displayMoney(total);
                items[7] = i.ToString();
                ListViewItem lvi = new ListViewItem(items);
                // The tag keeps the buckets so redrawCheckBox can re-total the row under any
                // filter without reloading.
                lvi.Tag = new TagWrapper(ps[i].acctid, list.ToArray());
                al.Add(lvi);
            }
        }

        /// <summary>
        /// Double-click handlers for listView1: the current report shows every payment, and the
        /// as-of report leaves out later ones.
        /// </summary>
        private void displayTransHis(object sender, EventArgs e)
        {
            displayTransHis(false);
        }

        private void displayTransHis2(object sender, EventArgs e)
        {
            displayTransHis(true);
        }

        /// <summary>
        /// Shows in listView2 the charges and payments with an insurance amount of the patient
        /// chosen in listView1, with running totals and the claim status of each insurer;
        /// sub-item 9 holds the invoice listView2_DoubleClick opens. asOf leaves out payments
        /// made after the report date.
        /// </summary>
        private void displayTransHis(bool asOf)
        {
            // Returns without change when no row is selected or when its sub-item 7 is not a valid
            // index into ps, as with the printed Totals row.
            if (listView1.SelectedItems.Count < 1) return;
            int num;
            if (!int.TryParse(listView1.SelectedItems[0].SubItems[7].Text, out num) || num < 0 || num >= ps.Length) return;
            acctid = ps[num].acctid;
            alAddWrapListView2 = null;
            listView2.Items.Clear();
            long pat_tot = 0;
            long ins_tot = 0;
            foreach (Invoice inv in data[num])
            {
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                // Claim records are fetched once per invoice and give each row's claim status for
                // its insurer.
                HCFA_data[] hdas = admin.getHCFA_data(inv.invoice, out alAddWrap);
                foreach (Trans t in inv.trans)
                {
                    // Only non-voided charges with an insurance amount are listed.
                    if (t.isVoid() || t.ins_bal == 0) continue;
                    // Totals run across all rows in display order, with each invoice's charges
                    // first, then its payments. Example: a charge with ins_bal 10000 followed by a
                    // payment with -6000 shows running insurance totals of 10000 and then 4000
                    // before formatting.
                    pat_tot += t.pat_bal;
                    ins_tot += t.ins_bal;
                    String[] items = { NORMETOAdmin.displayDate(inv.date), t.bc, t.getDesc(), getInsName(t.insid),
                        NORMETOAdmin.displayMoney(t.pat_bal, false), NORMETOAdmin.displayMoney(t.ins_bal, false),
                        NORMETOAdmin.displayMoney(pat_tot, false), NORMETOAdmin.displayMoney(ins_tot, false),
                        getClaimStatus(hdas, t.insid), inv.invoice.ToString() };
                    listView2.Items.Add(new ListViewItem(items));
                }
                foreach (TransP p in inv.pays)
                {
                    if (p.isVoided() || p.ins_bal == 0) continue;
                    // In the as-of view, a payment dated after asOfDate is left out; an undated
                    // payment is kept.
                    if (asOf && p.day.HasValue && p.day.Value.Date > asOfDate.Value.Date) continue;
                    pat_tot += p.pat_bal;
                    ins_tot += p.ins_bal;
                    // Payment rows show the payment day, no bill code, and a description read from
                    // the payment's XML.
                    String[] items = { NORMETOAdmin.displayDate(p.day), "", CNIcomponent.getStrFromXML(p.xml, "a"), getInsName(p.insid),
                        NORMETOAdmin.displayMoney(p.pat_bal, false), NORMETOAdmin.displayMoney(p.ins_bal, false),
                        NORMETOAdmin.displayMoney(pat_tot, false), NORMETOAdmin.displayMoney(ins_tot, false),
                        getClaimStatus(hdas, p.insid), inv.invoice.ToString() };
                    listView2.Items.Add(new ListViewItem(items));
                }
            }
            // Records a view of transaction data and payments for this one account when audit
            // logging is on.
            if (acctid > 0 && AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(0, new List<int>(new int[] { acctid }), false, null, null, "trans_data", 0L, null, NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.None, default(NORMETOAdmin.DataActionType));
                alRecAction.dataTypeList = new List<NORMETOAdmin.DataType>(new[] { NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataType.TransactionPayment });
                alRecAction.description = "Transaction Data and Transaction Payment details";
                alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(alRecAction);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }
            // Switches to the transaction list and hides the summary total, which button2_Click
            // brings back.
            textBox1.Visible = false;
            listView1.Visible = false;
            listView2.Visible = true;
            button2.Visible = true;
        }

        /// <summary>
        /// Claim status for one insurer from the first claim record with that insurer; insurer 0
        /// gives an empty string.
        /// </summary>
        private static string getClaimStatus(HCFA_data[] hdas, int insid)
        {
            if (insid == 0) return "";
            HCFA_data found = null;
            if (hdas != null)
                foreach (HCFA_data h in hdas)
                    if (h.insid == insid) { found = h; break; }
            return HCFA_data.getClaimStatus(found);
        }

        /// <summary>
        /// Sums the Amount column of the rows shown and puts the result in textBox1, which
        /// button1_Click also prints in the Totals row.
        /// </summary>
        public virtual void showTotal()
        {
            long tot = 0;
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                tot = tot + NORMETOAdmin.getMoneyValue(listView1.Items[i].SubItems[6].Text);
            }
            textBox1.Text = NORMETOAdmin.displayMoney(tot);
        }
        /// <summary>
        /// sender is the Invoice to open. Only NORMETOException is ignored.
        /// </summary>
        private void switchToBillingInvoice(object sender, EventArgs e)
        {
            try
            {
                Invoice inv = (Invoice)sender;
                this.admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Invoice, inv.acctid, inv.invoice, null));
            }
            catch (NORMETOException) { }
        }

        private static void visible(Control ctrl, bool @bool)
        {
            ctrl.Visible = @bool;
            for (int i = 0; i < ctrl.Controls.Count; i++)
            {
                visible(ctrl.Controls[i], @bool);
            }
        }

        /// <summary>
        /// Runs on the UI thread after doWork: sets up location filtering, logs the view, fills
        /// listView1 with every master row, and turns on the filters, double-click and buttons.
        /// </summary>
        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (this.admin.multiLocation)
            {
                this.cmbLocation.Visible = true;
                this.lblLoc.Visible = true;
                // Filled before its handler is attached, so setting up the locations does not
                // trigger a rebuild.
                this.admin.setLocs(this.cmbLocation, true, true, -1, false, null, false);
                this.cmbLocation.SelectedIndexChanged += new EventHandler(redrawCheckBox);
            }
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction.convertAndAdd2(alAddWrapAl, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                ValneVo.Add(ref alAddWrapListListView1, alAddWrapAl);
            }
            // Rows go in unfiltered; redrawCheckBox runs only once a filter changes.
            for (int i = 0; i < al.Count; i++)
            {
                listView1.Items.Add(al[i]);
            }
            // Handlers are attached only now, after progChanged has selected index 0, so filling
            // the combo boxes never triggers a rebuild before al exists.
            comboBox1.SelectedIndexChanged += new EventHandler(redrawCheckBox);
            comboBox1.Enabled = true;
            cmbEmployee.SelectedIndexChanged += new EventHandler(redrawCheckBox);
            cmbEmployee.Enabled = true;
            cmbEmployee.Visible = true;
            listView1.DoubleClick += new EventHandler(displayTransHis);
            listView1.Visible = true;
            progressBar1.Visible = false;
            // Enabling Print also enables the other action buttons through button1_EnabledChanged.
            button1.Enabled = true;
            label43.Visible = false;
            this.chkDisplayNotes.Visible = true;
            this.showTotal();
            this.listView1.Visible = true;
            this.groupBox4.Visible = true;
            this.label2.Text = "Report ran at " + this.report_ran.ToString("MM/dd/yyyy hh:mm tt");
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
        /// <summary>
        /// Same as workCompleted for the as-of report, except that double-click goes to
        /// displayTransHis2 and the Display Notes option stays hidden.
        /// </summary>
        public virtual void workCompleted2(object sender, RunWorkerCompletedEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (this.admin.multiLocation)
            {
                this.cmbLocation.Visible = true;
                this.lblLoc.Visible = true;
                this.admin.setLocs(this.cmbLocation, true, true, -1, false, null, false);
                this.cmbLocation.SelectedIndexChanged += new EventHandler(redrawCheckBox);
            }
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction.convertAndAdd2(alAddWrapAl, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                ValneVo.Add(ref alAddWrapListListView1, alAddWrapAl);
            }
            for (int i = 0; i < al.Count; i++)
            {
                listView1.Items.Add(al[i]);
            }
            comboBox1.SelectedIndexChanged += new EventHandler(redrawCheckBox);
            comboBox1.Enabled = true;
            cmbEmployee.SelectedIndexChanged += new EventHandler(redrawCheckBox);
            cmbEmployee.Enabled = true;
            cmbEmployee.Visible = true;
            listView1.DoubleClick += new EventHandler(displayTransHis2);
            listView1.Visible = true;
            progressBar1.Visible = false;
            button1.Enabled = true;
            label43.Visible = false;
            this.showTotal();
            this.listView1.Visible = true;
            this.groupBox4.Visible = true;
            this.label2.Text = "Report ran at " + this.report_ran.ToString("MM/dd/yyyy hh:mm tt");
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Swaps the age boxes for the two date pickers or back, then rebuilds. redrawCheckBox
        /// reads checkBox1's visibility to tell which mode is on.
        /// </summary>
        private void label7_DoubleClick(object sender, EventArgs e)
        {
            bool t = checkBox1.Visible;
            checkBox1.Visible = !t;
            checkBox4.Visible = !t;
            checkBox5.Visible = !t;
            checkBox6.Visible = !t;
            checkBox7.Visible = !t;
            checkBox8.Visible = !t;
            dateTimePicker1.Visible = t;
            dateTimePicker2.Visible = t;
            redrawCheckBox(null, null);
        }

        /// <summary>
        /// Shows a one-line hint menu at the help button.
        /// </summary>
        private void button17_Click(object sender, EventArgs e)
        {
            ContextMenu cm = new ContextMenu();
            cm.MenuItems.Add("Double Click Days Past to Switch View from 30-60-90-102-120+ to Custom Dates");
            cm.Show(this.button17, new Point());
        }

        /// <summary>
        /// Print Status: copies the eight sub-items of each listed row on the UI thread, opens a
        /// small progress window whose Tag holds a 16-column list, plus an OHIP column when
        /// enabled, and starts bwPS to fill it.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            try
            {
                bwPS = new BackgroundWorker();
                bwPS.DoWork += bw_PrintStatus;
                bwPS.WorkerSupportsCancellation = true;
                bwPS.RunWorkerCompleted += bw_completePrintStatus;
                bwPS.WorkerReportsProgress = true;
                bwPS.ProgressChanged += bwPS_ProgressChanged;
                listPS = new List<string[]>();
                for (int a = 0; a < listView1.Items.Count; a++)
                {
                    string[] items = new string[8];
                    for (int b = 0; b < items.Length; b++) items[b] = listView1.Items[a].SubItems[b].Text;
                    listPS.Add(items);
                }
                fPS = new Form();
                this.fPS.Icon = this.Icon;
                this.fPS.Text = "Calculating Report";
                // The window stays a thin title bar while calculating; progress shows as a
                // percentage in its title.
                this.fPS.Size = new Size(350, 20);
                fPS.ShowInTaskbar = true;
                this.fPS.FormClosing += new FormClosingEventHandler(this.f_FormClosing);
                ListView lv = new ListView();
                lv.FullRowSelect = true;
                lv.GridLines = true;
                lv.Scrollable = true;
                lv.View = View.Details;
                lv.Location = new Point(0, 0);
                lv.Size = new Size(980, 560);
                lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                lv.Columns.Add("Past Due", 60, HorizontalAlignment.Left);
                lv.Columns.Add("Date", 80, HorizontalAlignment.Left);
                lv.Columns.Add("Name", 200, HorizontalAlignment.Left);
                lv.Columns.Add("Acct ID", 60, HorizontalAlignment.Left);
                lv.Columns.Add("Invoice", 60, HorizontalAlignment.Left);
                lv.Columns.Add("Invoice Date", 80, HorizontalAlignment.Left);
                lv.Columns.Add("Ins", 120, HorizontalAlignment.Left);
                lv.Columns.Add("Ins PH", 100, HorizontalAlignment.Left);
                lv.Columns.Add("ID", 100, HorizontalAlignment.Left);
                lv.Columns.Add("DOB", 80, HorizontalAlignment.Left);
                lv.Columns.Add("Balance", 60, HorizontalAlignment.Right);
                lv.Columns.Add("Billed", 60, HorizontalAlignment.Right);
                lv.Columns.Add("First Filed", 80, HorizontalAlignment.Right);
                lv.Columns.Add("Last Filed", 80, HorizontalAlignment.Right);
                lv.Columns.Add("CMS Notes", 300, HorizontalAlignment.Left);
                lv.Columns.Add("Inv Notes", 300, HorizontalAlignment.Left);
                if (admin.ohipEnabled) lv.Columns.Add("OHIP Claim Status", 100, HorizontalAlignment.Left);
                lv.ColumnClick += Utilities.columnClick;
                // The list is not added to the window yet; bw_completePrintStatus attaches it once
                // every row is in.
                fPS.Tag = lv;
                fPS.Show();
                bwPS.RunWorkerAsync();
            }
            catch (Exception) { }
        }

        private void bwPS_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Shows the percentage that bw_PrintStatus sends as its state string.
            if (fPS != null) if (e.UserState is string) fPS.Text = "Calculating Report " + e.UserState.ToString();
        }

        private void f_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the progress window asks the worker to stop at the next row.
            if (bwPS != null) bwPS.CancelAsync();
        }

        /// <summary>
        /// Exports the finished list to a file, then enlarges the window and shows the list in it;
        /// the fields are cleared so a new run starts fresh.
        /// </summary>
        private void bw_completePrintStatus(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                Utilities.printToFile((ListView)fPS.Tag, "InsSummary");
            }
            catch (Exception) { }
            if (fPS != null)
            {
                fPS.Text = "Insurance Recv Print Status";
                fPS.Size = new Size(1000, 600);
                fPS.Controls.Add((ListView)fPS.Tag);
                fPS = null;
            }
            bwPS = null;
        }

        /// <summary>
        /// For each snapshot row it reloads the patient's open insurance invoices. It writes one
        /// row per insurer on each invoice with balance, amount billed, first and last filing
        /// dates, claim notes and invoice notes, plus OHIP claim status for the OHIP insurer.
        /// </summary>
        private void bw_PrintStatus(object sender, DoWorkEventArgs e)
        {
            try
            {
                for (int a = 0; a < listPS.Count && !bwPS.CancellationPending; a++)
                {
                    bwPS.ReportProgress(0, (a * 100 / listPS.Count) + "%");
                    string[] items = null;
                    // Sub-item 7 of the snapshot is the patient's index into ps.
                    int num = int.Parse(listPS[a][7]);
                    Patient pat = ps[num];
                    AuditLog_RecordAction.AddWrapper alAddWrap;
                    AuditLog_RecordAction.AddWrapper alAddWrap1;
                    AuditLog_RecordAction.AddWrapper alAddWrap2;
                    Invoice[] invs = getInvs(pat.acctid, out alAddWrap, out alAddWrap1, out alAddWrap2);
                    for (int b = 0; b < invs.Length; b++)
                    {
                        items = new string[16];
                        items[0] = listPS[a][0];
                        items[1] = listPS[a][1];
                        // Later invoices of the same patient are marked with their position, so
                        // the third reads name (3).
                        items[2] = listPS[a][2] + (b == 0 ? "" : " (" + (b + 1) + ")");
                        items[3] = pat.acctid.ToString();
                        items[9] = NORMETOAdmin.displayDate(pat.birthday);
                        Invoice inv = invs[b];
                        AuditLog_RecordAction.AddWrapper alAddWrap3 = null;
                        HCFA_data[] hdas = admin.getHCFA_data(inv.invoice, out alAddWrap3);
                        items[4] = inv.invoice.ToString();
                        items[5] = NORMETOAdmin.displayDate(inv.date);
                        items[15] = inv.getNotes();
                        int[] ids = inv.getInsIds();
                        if (ids.Length == 0 && b > 0) continue;
                        for (int c = 0; c < ids.Length; c++)
                        {
                            String[] items2 = NORMETOArray.getNew(items);
                            if (hdas != null)
                            {
                                for (int d = 0; d < hdas.Length; d++)
                                    if (hdas[d].insid == ids[c]) items2[14] = hdas[d].getValue("cnotes");
                            }
                            Insurance ins = getInsurance(ids[c]);
                            if (ins != null)
                            {
                                items2[6] = ins.Name;
                                items2[7] = ins.Phone;
                                items2[8] = pat.getInsID(ins.insid);
                                // When the patient has no id for this insurer, a value from the
                                // matching claim record is used instead.
                                if (String.IsNullOrEmpty(items2[8]) && hdas != null)
                                {
                                    for (int d = 0; d < hdas.Length; d++)
                                        if (hdas[d].insid == ids[c]) items2[8] = hdas[d].getValue("127");
                                }
                                // Balance and billed amounts are per insurer on this invoice.
                                items2[10] = NORMETOAdmin.displayMoney(inv.getInsBal(ins.insid));
                                items2[11] = NORMETOAdmin.displayMoney(inv.getInsBilled(ins.insid));
                                HCFA_print[] prints = admin.getHCFA_print(inv.invoice, ins.insid, out alAddWrap3);
                                DateTime? firstDate = null;
                                DateTime? lastDate = null;
                                if (prints != null)
                                {
                                    // Only print records of the four printed types count; the
                                    // earliest and latest of their dates become First Filed and
                                    // Last Filed.
                                    for (int d = prints.Length - 1; d >= 0; d--)
                                        if (prints[d].ptype == HCFA_print.printType.printed || prints[d].ptype == HCFA_print.printType.printed_with_background
                                            || prints[d].ptype == HCFA_print.printType.old_format_printed || prints[d].ptype == HCFA_print.printType.old_format_printed_with_background)
                                        {
                                            if (!firstDate.HasValue || DateTime.Compare(firstDate.Value, prints[d].date.Value) == 1) firstDate = prints[d].date;
                                            if (!lastDate.HasValue || DateTime.Compare(lastDate.Value, prints[d].date.Value) == -1) lastDate = prints[d].date;
                                        }
                                }
                                items2[12] = NORMETOAdmin.displayDate(firstDate);
                                items2[13] = NORMETOAdmin.displayDate(lastDate);
                                // A single filing date shows only under First Filed.
                                if (!string.IsNullOrEmpty(items2[13]) && items2[13].Equals(items2[12])) items2[13] = "";
                                if (admin.ohipEnabled)
                                    if (this.admin.getCADInsid(NORMETOAdmin.CadType.Ohip) == ins.insid)
                                    {
                                        // The row grows to 17 entries to match the extra OHIP
                                        // column added in button5_Click.
                                        System.Array.Resize(ref items2, 17);
                                        long canClaimID = inv.getCadID(NORMETOAdmin.CadType.Ohip);
                                        String status = "No Claim Found";
                                        int statusInt = 0;
                                        // A missing claim id, a status that is not a number, or a
                                        // status of 0 leaves No Claim Found; any other number is
                                        // shown as its TransStatus name.
                                        if (canClaimID != 0)
                                            if (int.TryParse(this.admin.getCanadaTransColValue(canClaimID.ToString(), NORMETOAdmin.CadType.Ohip, "Status"), out statusInt) && statusInt != 0)
                                                status = ((normeto.libs.hLinkTransaction.TransStatus)statusInt).ToString();
                                        items2[16] = status;
                                    }
                            }
                            ((ListView)fPS.Tag).Items.Add(new ListViewItem(items2));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow("Error:" + ex);
            }
        }

        /// <summary>
        /// Loads an account's invoices and walks them from the end of the array back, keeping a
        /// running insurance balance. Whenever that sum returns to zero the collected invoices are
        /// dropped. Example: balances +40, +60, -60 give -60 (kept), then 0 (cleared), then 40
        /// (kept), so only the first invoice is returned. The result is in reverse array order.
        /// </summary>
        private Invoice[] getInvs(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapTrans, out AuditLog_RecordAction.AddWrapper alAddWrapTransP)
        {
            Invoice[] invs = admin.getInvs(acctid, out alAddWrapInv, out alAddWrapTrans, out alAddWrapTransP);
            long past = 0;
            List<Invoice> invs2 = new List<Invoice>();
            for (int i = invs.Length - 1; i >= 0; i--)
            {
                Invoice inv = invs[i];
                past += inv.ins_balance;
                if (past == 0) invs2.Clear();
                else if (inv.ins_balance != 0) invs2.Add(inv);
            }
            return invs2.ToArray();
        }
        /// <summary>
        /// The insurer with this id, or null when ins has none.
        /// </summary>
        private Insurance getInsurance(int insid)
        {
            for (int a = 0; a < ins.Length; a++)
                if (ins[a].insid == insid) return ins[a];
            return null;
        }

        private void radioNotes_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// One-time action: hides itself and adds each row's invoice notes and account id as extra
        /// cells, then adds matching columns to listView1.
        /// </summary>
        private void chkDisplayNotes_CheckedChanged(object sender, EventArgs e)
        {
            this.chkDisplayNotes.Visible = false;
            for (int a = 0; a < listView1.Items.Count; a++)
            {
                if (listView1.Items[a].SubItems.Count > 7)
                {
                    ListViewItem item = listView1.Items[a];
                    int i = int.Parse(listView1.Items[a].SubItems[7].Text);
                    List<Invoice> invs = data[i];
                    StringBuilder sb = new StringBuilder();
                    for (int b = 0; b < invs.Count; b++)
                    {
                        String s = invs[b].getNotes();
                        if (!String.IsNullOrEmpty(s))
                        {
                            if (sb.Length > 0) sb.Append("; ");
                            // Notes from several invoices are joined by semicolons, with line
                            // breaks turned into spaces so each cell stays on one line.
                            sb.Append(s.Replace('\r', ' ').Replace('\n', ' '));
                        }
                    }
                    item.SubItems.Add(sb.ToString());
                    item.SubItems.Add(ps[i].acctid.ToString());
                }
            }
            // A zero-width column covers sub-item 7, the patient index, so the notes and account
            // id line up under their own headers.
            ColumnHeader col = new ColumnHeader();
            col.Text = "Unique";
            col.Width = 0;
            this.listView1.Columns.Add(col);
            col = new ColumnHeader();
            col.Text = "Inv Notes";
            col.Width = 150;
            this.listView1.Columns.Add(col);
            col = new ColumnHeader();
            col.Text = "Acctid";
            col.Width = 80;
            this.listView1.Columns.Add(col);
            // Column 8 is the Inv Notes column just added, widened for the notes text.
            this.listView1.Columns[8].Width = 200;
        }
        
        /// <summary>
        /// Opens a new report window, whose constructor shows it and starts a fresh load, then
        /// closes this one.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            repPage_ins newIr = new repPage_ins(this.admin);
            this.Close();
        }

        /// <summary>
        /// One open insurance amount for one insurer at one location for one invoice employee;
        /// addIns merges amounts with the same three keys and drops buckets that reach zero.
        /// </summary>
        public class InsBalanceHelp
        {
            public long ins_bal;
            public int insid;
            public int locid;
            public int empid;
            public InsBalanceHelp(int _locid, int _insid, long _ins_bal, int _empid)
            {
                locid = _locid;
                insid = _insid;
                ins_bal = _ins_bal;
                empid = _empid;
            }
        }
        /// <summary>
        /// Tag of a master row: the patient's account and buckets, read by redrawCheckBox to
        /// re-total the row under the current filters.
        /// </summary>
        public class TagWrapper
        {
            public int acctid;
            public InsBalanceHelp[] insBalHelpArr;
            public TagWrapper(int acctid, InsBalanceHelp[] insBalHelpArr)
            {
                this.acctid = acctid;
                this.insBalHelpArr = insBalHelpArr;
            }
        }

		public Insurance[] @in;
    }
}
