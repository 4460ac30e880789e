/*
 * Builds a sales and payment report window: it loads transactions, payments, bill codes,
 * employees, employee groups and insurances on a background worker, then groups the money by bill
 * category into a summary list with a bold total row. The constructors call run(), which starts
 * the worker; doWork fills the shared arrays, and workCompleted fills the employee, insurance and
 * location pickers. Enabling the Print button selects the first employee entry, and that selection
 * change runs comboBox1_SelectedIndexChanged_1 to compute the summary. Double-clicking a summary
 * row calls displayLevel1 to list that category's charges in a second list view. The location,
 * employee, insurance and patient-only filters are re-read on every recompute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using VelteRix;
using Callaren;
using normeto.opti.utilities;
using Utilities = normeto.opti.utilities.Utilities;


namespace Insight3 {
    public partial class repPage_spr : Form {
        /// <summary>
        /// Sort direction for the next column click; it flips only when the same column is clicked
        /// twice in a row.
        /// </summary>
        public bool ascend;
        public Billing [] bills;
        private Button button1;
        private Button button2;
        private Button button3;
        /// <summary>
        /// Category names from the bill group defaults; category n is shown from cats[n - 1], and
        /// null entries are not shown.
        /// </summary>
        public String[] cats;
        /// <summary>
        /// Bill codes passed to the data queries and used to pick which payment details count; null
        /// means no bill code filter on the details.
        /// </summary>
        public String[] @checked;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader17;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ComboBox comboBox1;
        private Container components;
        /// <summary>
        /// Start date of the report; eday is the end date, and a null eday makes doWork load a
        /// single day.
        /// </summary>
        private DateTime? day;
        public Employee [] emps;
        public NORMETOGroupItem[] empGroups;
        public DateTime? eday;
        /// <summary>
        /// Employee ids from the current comboBox1 choice; empty means all employees. It is null
        /// until the first summary is computed, and displayLevel1 reads its Count, so it must run
        /// after that.
        /// </summary>
        public List<int> empids;
        public Insurance [] ins;
        private Label label1;
        private Label label39;
        private Label label43;
        /// <summary>
        /// Category number last shown in the detail list, so that the patient-only checkbox can
        /// redraw the same detail.
        /// </summary>
        public int last_billid;
        private NORMETOListView listView1;
        private AuditLog_RecordAction.AddWrapper alAddWrapListView1Trans;
        private AuditLog_RecordAction.AddWrapper alAddWrapListView1TransP;
        private NORMETOListView listView3;
        private AuditLog_RecordAction.AddWrapper alAddWrapListView3Trans;
        private AuditLog_RecordAction.AddWrapper alAddWrapListView3TransP;
        /// <summary>
        /// Location filter taken from getLocationID; 0 turns location filtering off in the summary
        /// and the detail.
        /// </summary>
        public int locid;
        private NORMETOAdmin admin;
        /// <summary>
        /// Cache of patients loaded by getPatient, searched linearly by account id.
        /// </summary>
        public ArrayList pats;
        public TransP [] pays;
        private AuditLog_RecordAction.AddWrapper alAddWrapPays;
        /// <summary>
        /// Last column clicked for sorting; -1 means no column yet, so the first click sorts
        /// ascending.
        /// </summary>
        public int pop_up;
        private ComboBox comboBox2;
        private System.Windows.Forms.Label label2;
        private Panel panelLoc;
        private ComboBox cmbLocation;
        private System.Windows.Forms.Label label74;
        private RadioButton invloc;
        private RadioButton payLoc;
        public Label lblLoc;
        private ColumnHeader columnHeader1;
        public Trans [] trans;
        private Button btnRefresh;
        private CheckBox chkNoIns;
        private AuditLog_RecordAction.AddWrapper alAddWrapTrans;

        /// <summary>
        /// Single-day report: eday stays null. The controls must exist before run() starts the
        /// worker, because workCompleted fills them and the summary needs cats.
        /// </summary>
        public repPage_spr(NORMETOAdmin _admin, DateTime? day, string[] @checked) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.components = null;
            this.pays = new TransP[0];
            this.trans = new Trans[0];
            this.bills = new Billing[0];
            this.emps = new Employee[0];
            this.ins = new Insurance[0];
            this.pop_up = -1;
            this.ascend = true;
            this.pats = new ArrayList();
            this.admin = _admin;
            this.day = day;
            this.@checked = @checked;
            this.InitializeComponent();
            normeto.opti.utilities.CrystalGUI.updateGUIcolors((Control)this);
            this.label39.Text = "Date: " + NORMETOAdmin.displayDate(day);
            this.listView1.ColumnClick += new ColumnClickEventHandler(this.columnClick);
            string[] billGroupDefaults = this.admin.readBillGroupDefaults();
            this.cats = Billing.getBillGroups(billGroupDefaults);
            // The form is shown first so the "Gathering Information" label is visible while the
            // worker loads data.
            this.Show();
            this.run();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Date-range report. Any exception during setup or while starting the load is caught and
        /// ignored, so the form may open partly filled.
        /// </summary>
        public repPage_spr(NORMETOAdmin _admin, DateTime? day, DateTime? eday, string[] @checked) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.components = null;
            this.pays = new TransP[0];
            this.trans = new Trans[0];
            this.bills = new Billing[0];
            this.emps = new Employee[0];
            this.ins = new Insurance[0];
            this.pop_up = -1;
            this.ascend = true;
            this.pats = new ArrayList();
            try {
                this.admin = _admin;
                this.day = day;
                this.eday = eday;
                this.@checked = @checked;
                this.InitializeComponent();
                normeto.opti.utilities.CrystalGUI.updateGUIcolors((Control)this);
                this.label39.Text = "Dates: " + NORMETOAdmin.displayDate(day) + " - " + NORMETOAdmin.displayDate(eday);
                this.listView1.ColumnClick += new ColumnClickEventHandler(this.columnClick);
                string[] billGroupDefaults = this.admin.readBillGroupDefaults();
                this.cats = Billing.getBillGroups(billGroupDefaults);
                this.Show();
                this.run();
            } catch (Exception e1) {
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        protected override void Dispose(bool disposing) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Adds a detail-list column; alignL false right-aligns it, as used for the money and
        /// quantity columns.
        /// </summary>
        private void addColumnHeader(string text, int size, bool alignL) {
            HorizontalAlignment alignment = HorizontalAlignment.Left;
            if (!alignL) {
                alignment = HorizontalAlignment.Right;
            }
            this.listView1.Columns.Add(text, size, alignment);
        }

        /// <summary>
        /// Prints whichever list is showing, detail or summary, along with the title, dates,
        /// employee picker and, when shown, the location panel. Nothing is logged or printed when
        /// the admin returns no printer settings. The admin setting chooses between a preview
        /// dialog and printing directly. An invalid printer shows a message and other errors are
        /// ignored.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            try {
                this.AutoScrollPosition = new Point(0, 0);
                var printDoc = new System.Drawing.Printing.PrintDocument();
                printDoc.DocumentName = "Sales Payment Report";
                CNIPrinter printer = new CNIPrinter(null, .9f);
                List<AuditLog_RecordAction.AddWrapper> adds = null;
                // The audit wrappers for the visible list go into adds, and they are logged as
                // printed only when printer settings exist.
                if (this.listView1.Visible) {
                    printer.ct.Add(this.listView1);
                    ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref adds, alAddWrapListView1Trans);
                    ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref adds, alAddWrapListView1TransP);
                } else if (this.listView3.Visible) {
                    printer.ct.Add(this.listView3);
                    ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref adds, alAddWrapListView3Trans);
                    ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref adds, alAddWrapListView3TransP);
                }
                printer.ct.Add(this.label1);
                printer.ct.Add(this.label39);
                printer.ct.Add(comboBox1);
                if (panelLoc.Visible)
                    printer.ct.Add(this.panelLoc);
                printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printer.print_PrintPage);
                var dlg = new PrintPreviewDialog();
                dlg.Document = printDoc;
                dlg.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                dlg.SetBounds(20, 20, Width, Height);
                System.Drawing.Printing.PrinterSettings settings = admin.getPrinterSettings();
                if (settings != null) {
                    AuditLog_RecordAction.convertAndAdd2(adds, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    printDoc.PrinterSettings = settings;
                    printDoc.DefaultPageSettings = settings.DefaultPageSettings;
                    if (admin.getPrintPreview()) {
                        dlg.ShowDialog();
                    } else {
                        printDoc.Print();
                    }
                }
            } catch (System.Drawing.Printing.InvalidPrinterException ex) {
                normeto.opti.utilities.Utilities.showInvalidPrinterMessageBox();
            } catch (Exception ee) {
          
            }
        }

        /// <summary>
        /// Setting SelectedIndex to 0 raises SelectedIndexChanged when the index changes, which
        /// recomputes the summary. This is how the first summary appears after workCompleted
        /// enables button1. The Print to File button follows the Print button's enabled state.
        /// </summary>
        private void button1_EnabledChanged(Object sender, EventArgs e) {
            if (this.comboBox1.Items.Count > 0)
                this.comboBox1.SelectedIndex = 0;
            this.button3.Enabled = this.button1.Enabled;
            Refresh();
        }

        /// <summary>
        /// Hides the detail list; listView1_VisibleChanged then re-enables the pickers.
        /// </summary>
        private void button2_Click(object sender, EventArgs e) {
            this.listView1.Visible = false;
            this.button2.Visible = false;
        }

        /// <summary>
        /// A negative category number makes displayLevel1 list the charges of every category.
        /// </summary>
        private void button2_Click_2(object sender, EventArgs e) {
            this.displayLevel1(-2);
        }

        /// <summary>
        /// Writes the visible list to a file, named salesDetails for the detail list and
        /// salesSummary for the summary, with that list's audit wrappers.
        /// </summary>
        private void button3_Click(object sender, EventArgs e) {
            if (this.listView1.Visible) {
                List<AuditLog_RecordAction.AddWrapper> adds = null;
                ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref adds, alAddWrapListView1Trans);
                ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref adds, alAddWrapListView1TransP);
                Utilities2.printToFile((ListView)listView1, "salesDetails", null, adds);
            } else if (this.listView3.Visible) {
                List<AuditLog_RecordAction.AddWrapper> adds = null;
                ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref adds, alAddWrapListView3Trans);
                ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref adds, alAddWrapListView3TransP);
                Utilities2.printToFile((ListView)listView3, "salesSummary", null, adds);
            }
        }

        /// <summary>
        /// Brings the empty detail list and the Back button to the front. Showing listView1
        /// disables comboBox1 through listView1_VisibleChanged, and that in turn disables the
        /// location and insurance pickers.
        /// </summary>
        private void clear() {
            this.listView1.Visible = true;
            this.button2.Visible = true;
            this.listView1.Columns.Clear();
            this.listView1.Items.Clear();
            this.listView1.BringToFront();
        }

        /// <summary>
        /// Shared by both list views. A click on a new column keeps the current direction, and a
        /// second click on the same column reverses it.
        /// </summary>
        private void columnClick(object sender, ColumnClickEventArgs e) {
            if (this.pop_up == e.Column) {
                this.ascend = !this.ascend;
            }
            this.pop_up = e.Column;
            ((ListView)sender).ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }

        /// <summary>
        /// Keeps the location and insurance pickers enabled only together with the employee picker,
        /// so filters can't change while the detail list is shown.
        /// </summary>
        private void comboBox1_EnabledChanged(object sender, EventArgs e) {
            cmbLocation.Enabled = comboBox1.Enabled;
            this.comboBox2.Enabled = comboBox1.Enabled;
        }

        /// <summary>
        /// Recomputes the summary list from the loaded transactions and payments under the current
        /// location, employee, insurance and patient-only filters. It is also called for location,
        /// insurance and payment-location changes and for the patient-only checkbox, sometimes with
        /// null arguments, which it does not read.
        /// </summary>
        private void comboBox1_SelectedIndexChanged_1(object sender, EventArgs e) {
            alAddWrapListView3Trans = null;
            alAddWrapListView3TransP = null;
            // When checked, transactions count only the patient balance, and the insurance part of
            // payments is treated as 0.
            bool correctIns = chkNoIns.Checked;
            this.listView3.Items.Clear();
            this.locid = getLocationID();
            // A single employee adds one id and a group adds all of its ids. The "All Employees"
            // string adds none, which means no employee filter.
            this.empids = new List<int>();
			if (this.comboBox1.SelectedItem is Employee)
				empids.Add(((Employee)comboBox1.SelectedItem).empid);
			else if (this.comboBox1.SelectedItem is NORMETOGroupItem)
				empids.AddRange(((NORMETOGroupItem)comboBox1.SelectedItem).ids);

            // One row per bucket: row 0 is Unapplied, rows 1 to cats.Length are categories,
            // cats.Length + 1 is Sales Tax and cats.Length + 2 is Unknown Bill Code. Each row has
            // one slot per SPRcols value. For example, with 5 categories there are 8 rows, and TAX
            // goes to row 6.
            int length = this.cats.Length + 3;
            long[][] numArray = new long[length][];
            for (int i = 0; i < numArray.Length; i++) {
                length = Enum.GetValues(typeof(SPRcols)).Length;
                numArray[i] = new long[length];
            }
            length = this.cats.Length + 3;
            int[] quantArray = new int[length];
            int insuranceID = this.getInsuranceID();
            List<int> trans = null;
            for (int j = 0; j < this.trans.Length; j++) {
                Trans tran = this.trans[j];
                // A transaction counts when it is not void, matches the location (or locid is 0),
                // has an entering or other listed employee in empids (or empids is empty), and
                // matches the insurance (or insuranceID is 0).
                if (!tran.isVoid() && (this.locid == 0 || (tran.locid == this.locid)) && ((this.empids.Count == 0) || (this.empids.Contains(tran.in_empid)) || (this.empids.Contains(tran.optiid))) && (insuranceID == 0 || insuranceID == tran.insid)) {
                    
                    // getBillGroup returns 0 for an empty code, -1 for tax, -2 for unknown and
                    // group + 1 otherwise. A group past the end of cats, or with a null name,
                    // falls back to row 0. For example, group 2 maps to row 3, labelled cats[2].
                    int billGroup = this.getBillGroup(tran.bc);
                    switch (billGroup) {
                        case -2:
                            billGroup = this.cats.Length + 2;
                            break;

                        case -1:
                            billGroup = this.cats.Length + 1;
                            break;

                        default:
                            if ((billGroup != 0) && ((billGroup > this.cats.Length) || (this.cats[billGroup - 1] == null))) {
                                billGroup = 0;
                            }
                            break;
                    }
         
                    // Returns take their cost back out of Purchase and go into Returns as a
                    // negative amount. Sales add cost times quantity to Purchase, the discount to
                    // Discount, and the total, or the patient balance only, to Billed.
                    if (tran.isReturn()) {
                        numArray[billGroup][(int)SPRcols.Purchase] -= getBillPurchasePrice(tran) * tran.getQuant();
                        numArray[billGroup][(int)SPRcols.Returns] -= correctIns ? tran.pat_bal : tran.Total;
                    } else {
                        numArray[billGroup][(int)SPRcols.Purchase] += getBillPurchasePrice(tran) * tran.getQuant();
                        numArray[billGroup][(int)SPRcols.Discount] += tran.get_Disc();
                        numArray[billGroup][(int)SPRcols.Billed] += correctIns ? tran.pat_bal : tran.Total;
                    }
                    // Quantity counts transactions, one per row, not units sold.
                    quantArray[billGroup]++;

                }
            }

            List<int> transP = null;
            for (int i = 0; i < pays.Length; i++) {
                TransP t = pays[i];
                // Because && binds tighter than ||, with a location chosen the payment matches on
                // its own location when Payment Location is checked, or on its invoice's location
                // when Invoice Location is checked. Zero-balance payments and transfers are
                // skipped.
                if ((locid == 0 || payLoc.Checked && t.locid == this.locid || invloc.Checked && t.invoicelocid == locid) && t.pat_bal + t.ins_bal != 0 && !t.isTransfer() && (insuranceID == 0 || insuranceID == t.insid)) {
                    // Picks the column for the payment: money goes to Applied, type 7 to
                    // Write-Off, type 11 to Returns, types -2 and 5 to Discount, and anything else
                    // to Misc.
                    bool inCats = t.isMoney();
                    bool inClass = t.type == 7;
                    bool inReturn = t.type == 11;
                    bool inApplied = (t.type == -2) || (t.type == 5);
                    // Balances are negated so that the payment amounts add up as positive figures.
                    long pat = -pays[i].pat_bal;
                    long ins = correctIns ? 0 : -pays[i].ins_bal;

                    TransPDetail[] details = t.getTransPDetails();

                    // The payment passes the employee filter through its own employee or through
                    // any detail whose id is in empids.
                    if (empids.Count == 0 || empids.Contains(t.empid) || detailsOptiInEmpIDs(details, empids))
                    {
                            // With details, the amount is spread over the details' categories, and
                            // the part not covered by a detail becomes the remainder in pat and
                            // ins.
                            if (details.Length > 0)
                            {
                                // With a bill code filter, the starting amount is only the sum of
                                // the details whose code is in @checked, so the remainder covers
                                // only those codes.
                                if (this.@checked != null)
                                {
                                    pat = 0L;
                                    ins = 0L;
                                    for (int num5 = 0; num5 < details.Length; num5++)
                                    {
                                        TransPDetail detail = details[num5];
                                        string bc = detail.getBC();
                                        // A detail is used when the filter is empty, the payment's
                                        // employee matches, or the detail's own id matches.
                                        if (!detailOrPaymentContainsEmp(detail, t))
                                        {
                                            continue;
                                        }

                                        
                                        bool flag5 = false;
                                        for (int j = 0; (j < this.@checked.Length) && !flag5; j++)
                                        {
                                            if (this.@checked[j] == bc)
                                            {
                                                flag5 = true;
                                                break;
                                            }
                                        }
                                        // Only details with a checked bill code add to the
                                        // starting amount, and the insurance part is left out in
                                        // patient-only mode.
                                        if (flag5)
                                        {
                                            pat += detail.getPat();
                                            if (!correctIns)
                                            {
                                                ins += detail.getIns();
                                            }
                                        }
                                    }
                                }

                                // Adds each qualifying detail to the column of its category and
                                // subtracts it from the remainder. Details whose code is not in
                                // @checked are skipped when @checked is set.
                                for (int num8 = 0; num8 < details.Length; num8++)
                                {
                                    TransPDetail detail2 = details[num8];
                                    string bc2 = detail2.getBC();
                                    if (!detailOrPaymentContainsEmp(detail2, t))
                                    {
                                        continue;
                                    }
                                    bool flag6 = false;
                                    if (this.@checked != null)
                                    {
                                        flag6 = true;
                                        for (int j = 0; j < this.@checked.Length; j++)
                                        {
                                            if (this.@checked[j] == bc2)
                                            {
                                                flag6 = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (flag6)
                                    {
                                        continue;
                                    }
                                    // Same bucket mapping as for transactions, applied to the
                                    // detail's bill code.
                                    int billGroup2 = this.getBillGroup(detail2.getBC());
                                    switch (billGroup2)
                                    {
                                        case -2:
                                            billGroup2 = this.cats.Length + 2;
                                            break;

                                        case -1:
                                            billGroup2 = this.cats.Length + 1;
                                            break;

                                        default:
                                            if ((billGroup2 != 0) && ((billGroup2 > this.cats.Length) || (this.cats[billGroup2 - 1] == null)))
                                            {
                                                billGroup2 = 0;
                                            }
                                            break;
                                    }
                                    // The insurance part is 0 in patient-only mode, so it neither
                                    // adds to the column nor reduces the remainder.
                                    long num10 = detail2.getPat();
                                    long num11 = correctIns ? 0 : detail2.getIns();
                                    ins -= num11;
                                    pat -= num10;
                                    if (inCats)
                                    {
                                        numArray[billGroup2][(int)SPRcols.Appied] += (num10 + num11);
                                    }
                                    else if (inClass)
                                    {
                                        numArray[billGroup2][(int)SPRcols.WriteOff] += (num10 + num11);
                                    }
                                    else if (inReturn)
                                    {
                                        numArray[billGroup2][(int)SPRcols.Returns] += (num10 + num11);
                                    }
                                    else if (inApplied)
                                        numArray[billGroup2][(int)SPRcols.Discount] += (num10 + num11);
                                    else
                                    {
                                        numArray[billGroup2][(int)SPRcols.Misc] += num10 + num11;
                                    }
                                }
                                // A non-zero remainder goes to the Unapplied row only when no
                                // employee is selected or a doctor is among the selected ones.
                                // Example: with @checked null, a payment of 10000 with one 6000
                                // detail leaves 4000 here. The literal indexes 6, 2, 3, 1 and 4
                                // are the SPRcols positions Appied, WriteOff, Returns, Discount
                                // and Misc.
                                if (((pat != 0L) || (ins != 0L)) && this.empIDsContainADoctor())
                                {
                                    if (inCats)
                                    {
                                        numArray[0][6] = numArray[0][6] + (pat + ins);
                                    }
                                    else if (inClass)
                                    {
                                        numArray[0][2] = numArray[0][2] + (pat + ins);
                                    }
                                    else if (inReturn)
                                    {
                                        numArray[0][3] = numArray[0][3] + (pat + ins);
                                    }
                                    else if (inApplied)
                                        numArray[0][1] = numArray[0][1] + (pat + ins);
                                    else
                                    {
                                        numArray[0][4] = numArray[0][4] + (pat + ins);
                                    }
                                    // Passes the remainder to the payment as a new TransPDetail
                                    // with no bill code.
                                    t.addDetail(new TransPDetail(pat, ins, null, 0, "", 0));
                                }
                            }
                            else if (inCats)
                            {
                                // Payments without details go whole into the Unapplied row, in the
                                // column for their type.
                                numArray[0][6] = numArray[0][6] + (pat + ins);
                            }
                            else if (inClass)
                            {
                                numArray[0][2] = numArray[0][2] + (pat + ins);
                            }
                            else if (inReturn)
                            {
                                numArray[0][3] = numArray[0][3] + (pat + ins);
                            }
                            else if (inApplied)
                                numArray[0][1] = numArray[0][1] + (pat + ins);
                            else
                            {
                                numArray[0][4] = numArray[0][4] + (pat + ins);
                            }
                    }

                }
            }

            // sums collects every row for the Total line. Category rows with a null name are still
            // added, but nothing is mapped to them, so they add zero.
            length = numArray[0].Length;
            long[] sums = new long[length];
            int summedQuant = 0;
            this.listView3.Items.Clear();
            // Row 0 is always listed, even when it is all zero.
            this.listView3.Items.Add(this.getStringForLV("Unapplied", quantArray[0], numArray[0], 0));
            for (int k = 0; k < sums.Length; k++)
            {
                sums[k] = numArray[0][k];
            }
            summedQuant += quantArray[0];
            // Category l in numArray is labelled cats[l - 1], and l is stored as the row's
            // category number for drill-down.
            for (int l = 1; l < (this.cats.Length + 1); l++)
            {
                if (this.cats[l - 1] != null)
                {
                    this.listView3.Items.Add(this.getStringForLV(this.cats[l - 1], quantArray[l], numArray[l], l));
                }
                for (int m = 0; m < sums.Length; m++)
                {
                    sums[m] += numArray[l][m];
                }
                summedQuant += quantArray[l];
            }
            // Sales Tax and Unknown Bill Code rows are always listed after the categories.
            this.listView3.Items.Add(this.getStringForLV("Sales Tax", quantArray[this.cats.Length + 1], numArray[this.cats.Length + 1], this.cats.Length + 1));
            for (int n = 0; n < sums.Length; n++)
            {
                sums[n] += numArray[this.cats.Length + 1][n];
            }
            summedQuant += quantArray[this.cats.Length + 1];

            this.listView3.Items.Add(this.getStringForLV("Unknown Bill Code", quantArray[this.cats.Length + 2], numArray[this.cats.Length + 2], this.cats.Length + 2));
            for (int i1 = 0; i1 < sums.Length; i1++)
            {
                sums[i1] += numArray[this.cats.Length + 2][i1];
            }
            summedQuant += quantArray[this.cats.Length + 2];
            // The total row carries category -1, so double-clicking it lists every category. Its
            // bold font marks it as a total for displayLevel2.
            ListViewItem itm = this.getStringForLV("Total:", summedQuant, sums, -1);
            itm.Font = new Font("Arial", 10, FontStyle.Bold);
            this.listView3.Items.Add(itm);

            bool auditIsOn = AuditLog_Status.auditLogIsEnabled();
            if (auditIsOn && ValneVo.NotNullOrEmpty<int>(trans)) {
                AuditLog_RecordAction ardAddWrapListView3Trans = new AuditLog_RecordAction(0, trans, false, NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataActionType.Update);
                ardAddWrapListView3Trans.description = "Transaction Data combined details";
                alAddWrapListView3Trans = new AuditLog_RecordAction.AddWrapper(ardAddWrapListView3Trans);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView3Trans, NORMETOAdmin.DataActionType.View, "Displayed", "in list");
            }
            if (auditIsOn && ValneVo.NotNullOrEmpty<int>(transP)) {
                AuditLog_RecordAction ardAddWrapListView3TransP = new AuditLog_RecordAction(0, transP, false, NORMETOAdmin.DataType.TransactionPayment, NORMETOAdmin.DataActionType.Update);
                ardAddWrapListView3TransP.description = "Transaction Payment combined details";
                alAddWrapListView3TransP = new AuditLog_RecordAction.AddWrapper(ardAddWrapListView3TransP);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView3TransP, NORMETOAdmin.DataActionType.View, "Displayed", "in list");
            }
        }

        /// <summary>
        /// True when no employee filter is set, or when at least one filtered id belongs to a
        /// doctor in emps. Ids not found in emps don't count.
        /// </summary>
        private bool empIDsContainADoctor() {
            if (empids == null || empids.Count == 0)
                return true;
            for (int i = 0; i < emps.Length; i++) {
                if (empids.Contains(emps[i].empid) && emps[i].doctor)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if any detail's id is in the empids field; a null array gives false.
        /// </summary>
        private bool detailsOptiInEmpIDs(TransPDetail[] details, List<int> empids) {
            if (details != null) {
                foreach (TransPDetail d in details) {
                    if (this.empids.Contains(d.getOptID()))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An empty or null filter accepts every detail; otherwise the payment's employee or the
        /// detail's own id must be in empids.
        /// </summary>
        private bool detailOrPaymentContainsEmp(TransPDetail detail, TransP payment) {
            if (empids == null || empids.Count == 0)
                return true;
            else if (empids.Contains(payment.empid))
                return true;
            else if (empids.Contains(detail.getOptID()))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Bold rows are skipped; all other rows must hold integers in subitems 2 and 13.
        /// </summary>
        /// <summary>
        /// Lists the charges behind one row of the summary: those of category catnum (the row's
        /// number from getStringForLV), or of every category for a negative catnum, under the same
        /// location, employee and insurance filters as the summary, with a bold total row. The
        /// invoice sits in column 2 and the account in column 13, where displayLevel2 reads them.
        /// </summary>
        private void displayLevel1(int catnum) {
            // Stored so that toggling the patient-only checkbox redraws this same category.
            this.last_billid = catnum;
            bool correctIns = chkNoIns.Checked;
            int insuranceID = this.getInsuranceID();
            // Columns are rebuilt on every call, in the order that getDetailRow fills them.
            clear();
            addColumnHeader("Date", 80, true);
            addColumnHeader("Patient", 150, true);
            addColumnHeader("Invoice", 60, true);
            addColumnHeader("Bill Code", 80, true);
            addColumnHeader("Quantity", 60, false);
            addColumnHeader("Billed", 80, false);
            addColumnHeader("Discount", 80, false);
            addColumnHeader("Write-Off", 80, false);
            addColumnHeader("Returns", 80, false);
            addColumnHeader("Misc", 80, false);
            addColumnHeader("Income", 80, false);
            addColumnHeader("Purchase", 80, false);
            addColumnHeader("Employee", 100, true);
            addColumnHeader("Account", 60, false);
            long[] sums = new long[Enum.GetValues(typeof(SPRcols)).Length];
            int quantity = 0;
            for (int j = 0; j < this.trans.Length; j++) {
                Trans tran = this.trans[j];
                // Same filters as the summary's transaction pass, using the locid and empids it
                // last set. Payments are not listed here, so Write-Off and Misc stay 0.
                if (tran.isVoid() || !(this.locid == 0 || tran.locid == this.locid) || !((this.empids.Count == 0) || this.empids.Contains(tran.in_empid) || this.empids.Contains(tran.optiid)) || !(insuranceID == 0 || insuranceID == tran.insid))
                    continue;
                int billGroup = this.getBillGroup(tran.bc);
                if (billGroup == -2) billGroup = this.cats.Length + 2;
                else if (billGroup == -1) billGroup = this.cats.Length + 1;
                else if ((billGroup != 0) && ((billGroup > this.cats.Length) || (this.cats[billGroup - 1] == null))) billGroup = 0;
                // A negative catnum, such as -1 from the total row or -2, keeps every category.
                if (catnum >= 0 && billGroup != catnum)
                    continue;
                long[] nums = new long[sums.Length];
                if (tran.isReturn()) {
                    nums[(int)SPRcols.Purchase] = -getBillPurchasePrice(tran) * tran.getQuant();
                    nums[(int)SPRcols.Returns] = -(correctIns ? tran.pat_bal : tran.Total);
                } else {
                    nums[(int)SPRcols.Purchase] = getBillPurchasePrice(tran) * tran.getQuant();
                    nums[(int)SPRcols.Discount] = tran.get_Disc();
                    nums[(int)SPRcols.Billed] = correctIns ? tran.pat_bal : tran.Total;
                }
                // Income is Billed minus Write-Off, Discount, Returns and Misc. For example, 10000
                // billed with a 500 discount gives 9500.
                nums[(int)SPRcols.Income] = nums[(int)SPRcols.Billed] - nums[(int)SPRcols.WriteOff] - nums[(int)SPRcols.Discount] - nums[(int)SPRcols.Returns] - nums[(int)SPRcols.Misc];
                for (int k = 0; k < sums.Length; k++) sums[k] += nums[k];
                quantity++;
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                // Each charge row shows quantity "1", matching the summary, which counts
                // transactions.
                this.listView1.Items.Add(new ListViewItem(getDetailRow(NORMETOAdmin.displayDate(tran.invoicedt), this.admin.getPatientName(tran.acctid, out alAddWrap),
                    tran.invoiceid.ToString(), tran.bc, "1", nums, Employee.getEmpString(this.emps, tran.in_empid), tran.acctid.ToString())));
            }
            // The total row is bold and has empty invoice and account cells, which displayLevel2
            // relies on to skip it.
            ListViewItem total = new ListViewItem(getDetailRow("Total:", "", "", "", quantity.ToString(), sums, "", ""));
            total.Font = new Font("Arial", 10, FontStyle.Bold);
            this.listView1.Items.Add(total);
        }

        /// <summary>
        /// Builds one 14-cell detail row. The money columns follow the SPRcols order, leaving out
        /// Appied, and place Purchase after Income.
        /// </summary>
        private static string[] getDetailRow(string date, string name, string invoice, string bc, string quantity, long[] nums, string emp, string acctid) {
            return new string[] { date, name, invoice, bc, quantity,
                NORMETOAdmin.displayMoney(nums[(int)SPRcols.Billed]), NORMETOAdmin.displayMoney(nums[(int)SPRcols.Discount]),
                NORMETOAdmin.displayMoney(nums[(int)SPRcols.WriteOff]), NORMETOAdmin.displayMoney(nums[(int)SPRcols.Returns]),
                NORMETOAdmin.displayMoney(nums[(int)SPRcols.Misc]), NORMETOAdmin.displayMoney(nums[(int)SPRcols.Income]),
                NORMETOAdmin.displayMoney(nums[(int)SPRcols.Purchase]), emp, acctid };
        }

        /// <summary>
        /// Opens the patient screen for a selected non-bold detail row, parsing the invoice from
        /// cell 2 and the account from cell 13. Only NORMETOException is caught, so a parse failure
        /// or an empty selection still throws.
        /// </summary>
        private void displayLevel2(object sender, EventArgs e) {
            try {
                ListViewItem item = ((ListView)sender).SelectedItems[0];
                // Total rows are bold and have no invoice or account to parse.
                if (!item.Font.Bold) {
                    int num = int.Parse(item.SubItems[2].Text);
                    int num2 = int.Parse(item.SubItems[13].Text);
                    this.admin.loadMainEH((object)null, new loadMainEventArgs(Utilities.mwtype.Patient, num2, num, null));
                }
            } catch (NORMETOException exception) {
            }
        }

        /// <summary>
        /// Runs on the worker thread and only fills fields. The controls are filled later in
        /// workCompleted, and the payment and transaction audit wrappers are captured here.
        /// </summary>
        public virtual void doWork(object sender, DoWorkEventArgs e) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // A null end date is passed through, so the admin queries load only the start day.
            if (eday==null) {
                this.pays = this.admin.getTransP(day, null, this.@checked, out alAddWrapPays);
                this.trans = this.admin.getTrans(day, null, this.@checked, out alAddWrapTrans);
            } else {
                this.pays = this.admin.getTransP(day, this.eday, this.@checked, out alAddWrapPays);
                this.trans = this.admin.getTrans(day, this.eday, this.@checked, out alAddWrapTrans);
            }
            this.bills = this.admin.getBills();
            this.emps = this.admin.getAllEmps();
            this.empGroups = EmployeeGroup.getAllGroups().ToArray();
            this.ins = this.admin.getInsurances();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Forwards to the shared age calculation.
        /// </summary>
        public virtual int getAge(DateTime? date) {
            return NORMETOAdmin.getAge(date);
        }

        /// <summary>
        /// Linear search by bill id. A missing id gives a new Billing carrying that id, never null.
        /// </summary>
        public virtual Billing getBill(string billid) {
            for (int i = 0; i < this.bills.Length; i++) {
                if (String.Equals(this.bills[i].billid, billid)) {
                    return this.bills[i];
                }
            }
            Billing billing = new Billing();
            if (billid != null) {
                billing.billid = billid;
            }
            return billing;
        }

        /// <summary>
        /// Maps a bill code to its summary row number before the range check. For example, "TAX"
        /// gives -1, a bill in group 0 gives 1, and an unlisted code gives -2.
        /// </summary>
        public virtual int getBillGroup(string bc) {
            if ((bc == null) || bc.Equals("")) {
                return 0;
            }
            if (String.Equals((string)bc, (string)"TAX") || String.Equals((string)bc, (string)"TAX2")) {
                return -1;
            }
            for (int i = 0; i < this.bills.Length; i++) {
                if (String.Equals((string)bc, (string)this.bills[i].billid)) {
                    return (this.bills[i].group + 1);
                }
            }
            return -2;
        }

        /// <summary>
        /// Cost per unit for the transaction's bill code. Empty, tax and unknown codes cost 0.
        /// </summary>
        public virtual long getBillPurchasePrice(Trans t) {
            string bc = t.bc;
            if ((bc == null) || bc.Equals("")) {
                return 0L;
            }
            if (String.Equals((string)bc, (string)"TAX") || String.Equals((string)bc, (string)"TAX2")) {
                return 0L;
            }
            for (int i = 0; i < this.bills.Length; i++) {
                if (String.Equals((string)bc, (string)this.bills[i].billid)) {
                    // With a UPC, frame bills use the frame's purchase price and misc bills use
                    // the inventory class's price. If either lookup fails, or the bill is neither
                    // kind, the bill's Cost is used.
                    if ((t.getUPC() != 0)) {
                        try {
                            if (bills[i].frame) {
                                return admin.getFrame(t.getUPC().ToString(), true).pprice;
                            }
                            if (bills[i].misc) {
                                return admin.getInventoryClass(t.getUPC()).pprice;
                            }
                        } catch (Exception ex) {}
                    }
                    return this.bills[i].Cost;
                }
            }
            return 0L;
        }

        /// <summary>
        /// Starts at index 1 to skip the entry at index 0, and matches only Employee items, not
        /// groups. An unmatched id gives "NA (id)".
        /// </summary>
        public virtual string getDR_Name(int empid) {
            for (int i = 1; i < this.comboBox1.Items.Count; i++) {
                if (this.comboBox1.Items[i] is Employee)
                    if (empid == ((Employee)this.comboBox1.Items[i]).empid) {
                        // return the employees intitials
                        return ((Employee)this.comboBox1.Items[i]).initials;
                    }
            }
            return "NA (" + empid + ")";
        }

        /// <summary>
        /// An id of 0 gives an empty string, and an unknown id gives "NA id".
        /// </summary>
        private string getEmpNameInitials(int empid) {
            if (empid == 0) {
                return "";
            }
            for (int i = 0; i < this.emps.Length; i++) {
                if (this.emps[i].empid == empid) {
                    // return the employees intitials
                    return this.emps[i].initials;
                }
            }
            return ("NA " + empid);
        }

        /// <summary>
        /// Returns 1 for a single-location setup, so the summary then keeps only location 1
        /// records.
        /// </summary>
        private int getLocationID() {
			//	6/27/14 - checking for -1 is necessary because the add location page focuses on the list when it loads setting the index to -1
            if (!admin.multiLocation || cmbLocation.SelectedIndex == -1)
                return 1;
            else
                return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Returns a cached patient when present; otherwise it loads the patient from admin and
        /// caches it if found.
        /// </summary>
        private Patient getPatient(int acctid) {
            for (int i = 0; i < this.pats.Count; i++) {
                if (((Patient)pats[i]).acctid == acctid) {
                    return (Patient)pats[i];
                }
            }

            AuditLog_RecordAction.AddWrapper getPatientTrans;
            Patient pat = this.admin.getPatient(acctid, out getPatientTrans);
            if (pat == null) {
                return null;
            }
            pats.Add(pat);
            return pat;
        }

        /// <summary>
        /// 0 when the "All Insurance" string or nothing is selected, which disables the insurance
        /// filter.
        /// </summary>
        private int getInsuranceID() {
            if (this.comboBox2.SelectedItem is Insurance)
            return ((Insurance)comboBox2.SelectedItem).insid;
            else return 0;
        }

        /// <summary>
        /// Builds a summary row: name, quantity, the eight SPRcols values as money, then catnum in
        /// cell 10, which listView3_DoubleClick reads.
        /// </summary>
        private ListViewItem getStringForLV(string name, int quant, long[] nums, int catnum) {
            List<string> items = new List<string>();
            items.Add(name);
            items.Add(quant.ToString());
            // Writes Income back into the caller's array, so numArray and sums hold the computed
            // Income after this call.
            nums[(int)SPRcols.Income] = nums[(int)SPRcols.Billed] - nums[(int)SPRcols.WriteOff] - nums[(int)SPRcols.Discount] - nums[(int)SPRcols.Returns] - nums[(int)SPRcols.Misc];
            for (int i = 0; i < nums.Length; i++) {
                items.Add(NORMETOAdmin.displayMoney(nums[i]));
            }
            items.Add(catnum.ToString());
            return new ListViewItem(items.ToArray());
        }

        /// <summary>
        /// Designer layout. listView3 gets ten fixed columns that match getStringForLV up to
        /// Purchase, with the category number left as an unheaded cell. listView1 gets its columns
        /// at runtime from displayLevel1.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_spr));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label39 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panelLoc = new System.Windows.Forms.Panel();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.label74 = new System.Windows.Forms.Label();
            this.invloc = new System.Windows.Forms.RadioButton();
            this.payLoc = new System.Windows.Forms.RadioButton();
            this.lblLoc = new System.Windows.Forms.Label();
            this.listView3 = new normeto.libs.NORMETOListView();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.chkNoIns = new System.Windows.Forms.CheckBox();
            this.panelLoc.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(260, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Sales Report for";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox1.Items.AddRange(new object[] {
            "All Employees"});
            this.comboBox1.Location = new System.Drawing.Point(367, 2);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(248, 27);
            this.comboBox1.TabIndex = 56;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged_1);
            this.comboBox1.EnabledChanged += new System.EventHandler(this.comboBox1_EnabledChanged);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Enabled = false;
            this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(623, 8);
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
            this.label39.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.Location = new System.Drawing.Point(4, 2);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(250, 20);
            this.label39.TabIndex = 58;
            this.label39.Text = "Date:";
            // 
            // label43
            // 
            this.label43.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label43.ForeColor = System.Drawing.Color.Red;
            this.label43.Location = new System.Drawing.Point(757, 42);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(248, 23);
            this.label43.TabIndex = 63;
            this.label43.Text = "Gathering Information from Database";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(751, 16);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(130, 23);
            this.button2.TabIndex = 65;
            this.button2.Text = "Back to Summary";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Visible = false;
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.Enabled = false;
            this.button3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(623, 32);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(112, 24);
            this.button3.TabIndex = 78;
            this.button3.Text = "Print to File";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Tot Billed (Pat+Ins)";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader6.Width = 100;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Discount";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader7.Width = 95;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Purchase Price";
            this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader10.Width = 61;
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Enabled = false;
            this.comboBox2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox2.Location = new System.Drawing.Point(367, 32);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(248, 27);
            this.comboBox2.TabIndex = 515;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(297, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 514;
            this.label2.Text = "Insurance";
            // 
            // panelLoc
            // 
            this.panelLoc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.panelLoc.Controls.Add(this.cmbLocation);
            this.panelLoc.Controls.Add(this.label74);
            this.panelLoc.Controls.Add(this.invloc);
            this.panelLoc.Controls.Add(this.payLoc);
            this.panelLoc.Controls.Add(this.lblLoc);
            this.panelLoc.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelLoc.Location = new System.Drawing.Point(7, 26);
            this.panelLoc.Name = "panelLoc";
            this.panelLoc.Size = new System.Drawing.Size(351, 39);
            this.panelLoc.TabIndex = 516;
            this.panelLoc.Visible = false;
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.FormattingEnabled = true;
            this.cmbLocation.Location = new System.Drawing.Point(103, 15);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(248, 22);
            this.cmbLocation.Sorted = true;
            this.cmbLocation.TabIndex = 167;
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(3, 1);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(121, 14);
            this.label74.TabIndex = 2;
            this.label74.Text = "Payments Placed Under";
            // 
            // invloc
            // 
            this.invloc.AutoSize = true;
            this.invloc.Checked = true;
            this.invloc.Location = new System.Drawing.Point(250, -1);
            this.invloc.Name = "invloc";
            this.invloc.Size = new System.Drawing.Size(103, 18);
            this.invloc.TabIndex = 1;
            this.invloc.TabStop = true;
            this.invloc.Text = "Invoice Location";
            this.invloc.UseVisualStyleBackColor = true;
            // 
            // payLoc
            // 
            this.payLoc.AutoSize = true;
            this.payLoc.Location = new System.Drawing.Point(134, -1);
            this.payLoc.Name = "payLoc";
            this.payLoc.Size = new System.Drawing.Size(110, 18);
            this.payLoc.TabIndex = 0;
            this.payLoc.Text = "Payment Location";
            this.payLoc.UseVisualStyleBackColor = true;
            this.payLoc.CheckedChanged += new System.EventHandler(this.payLoc_CheckedChanged);
            // 
            // lblLoc
            // 
            this.lblLoc.AutoSize = true;
            this.lblLoc.Location = new System.Drawing.Point(4, 18);
            this.lblLoc.Name = "lblLoc";
            this.lblLoc.Size = new System.Drawing.Size(51, 14);
            this.lblLoc.TabIndex = 168;
            this.lblLoc.Text = "Location:";
            this.lblLoc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // listView3
            // 
            this.listView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView3.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader1});
            this.listView3.FullRowSelect = true;
            this.listView3.GridLines = true;
            this.listView3.HideSelection = false;
            this.listView3.Location = new System.Drawing.Point(1, 66);
            this.listView3.Name = "listView3";
            this.listView3.Size = new System.Drawing.Size(1007, 472);
            this.listView3.TabIndex = 81;
            this.listView3.UseCompatibleStateImageBehavior = false;
            this.listView3.View = System.Windows.Forms.View.Details;
            this.listView3.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);
            this.listView3.DoubleClick += new System.EventHandler(this.listView3_DoubleClick);
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Category";
            this.columnHeader8.Width = 148;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Quantity";
            this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader9.Width = 88;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Billed Amt";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader11.Width = 91;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Discounts";
            this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader12.Width = 98;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Write-Off";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader13.Width = 111;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Returns";
            this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader14.Width = 96;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Misc";
            this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader15.Width = 90;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Total";
            this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader16.Width = 69;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Assigned Money";
            this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader17.Width = 90;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Purchase ";
            this.columnHeader1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader1.Width = 97;
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(1, 66);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(1007, 472);
            this.listView1.TabIndex = 64;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Visible = false;
            this.listView1.VisibleChanged += new System.EventHandler(this.listView1_VisibleChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Navy;
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(887, 15);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(70, 24);
            this.btnRefresh.TabIndex = 517;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Visible = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // chkNoIns
            // 
            this.chkNoIns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.chkNoIns.AutoSize = true;
            this.chkNoIns.Location = new System.Drawing.Point(714, 540);
            this.chkNoIns.Name = "chkNoIns";
            this.chkNoIns.Size = new System.Drawing.Size(264, 20);
            this.chkNoIns.TabIndex = 518;
            this.chkNoIns.Text = "Only Display Patient Amounts (Hide INS)";
            this.chkNoIns.UseVisualStyleBackColor = true;
            this.chkNoIns.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // repPage_spr
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(1008, 561);
            this.Controls.Add(this.chkNoIns);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.panelLoc);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.listView3);
            this.Controls.Add(this.listView1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "repPage_spr";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sales Payment Report";
            this.Load += new System.EventHandler(this.repPage_spr_Load);
            this.panelLoc.ResumeLayout(false);
            this.panelLoc.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Locks the employee picker, and through it the other pickers, while the detail list is
        /// shown.
        /// </summary>
        private void listView1_VisibleChanged(object sender, EventArgs e) {
            this.comboBox1.Enabled = !this.listView1.Visible;
        }

        /// <summary>
        /// Ignores double-clicks with nothing selected.
        /// </summary>
        private void listView3_DoubleClick(object sender, EventArgs e) {
            if (this.listView3.SelectedItems == null || this.listView3.SelectedItems.Count < 1)
                return; 
            // Cell 10 holds the row's category number, or -1 on the total row.
            this.displayLevel1(int.Parse(this.listView3.SelectedItems[0].SubItems[10].Text));
        }

        private void repPage_spr_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// Loads data asynchronously. workCompleted runs after doWork finishes, on the thread that
        /// created the worker.
        /// </summary>
        public virtual void run() {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(this.doWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
            worker.RunWorkerAsync();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Sets Visible on the control and, recursively, on every child.
        /// </summary>
        public static void visible(Control ctrl, bool @bool) {
            ctrl.Visible = @bool;
            for (int i = 0; i < ctrl.Controls.Count; i++) {
                visible(ctrl.Controls[i], @bool);
            }
        }

        /// <summary>
        /// Fills the pickers once the data is loaded. Exceptions from doWork are not inspected
        /// here, so failed loads leave the empty arrays set in the constructor.
        /// </summary>
        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // The location handler is attached after setLocs fills the list.
            if (admin.multiLocation) {
                panelLoc.Visible = true;
                this.lblLoc.Visible = true;
                admin.setLocs(cmbLocation, true, true);
                cmbLocation.SelectedIndexChanged += new System.EventHandler(comboBox1_SelectedIndexChanged_1);
            }

            try {
                this.label43.Visible = false;
                btnRefresh.Visible = true;
                // Users with security access other than 1, those allowed to view any employee's
                // report, and those who are neither doctor nor optician see every doctor, then
                // opticians who are not doctors, then employee groups, after "All Employees".
                if ((admin.getSecurityAccess() != 1) || admin.currentEmp.getViewAnyEmployeesReport() || !(admin.currentEmp.doctor || admin.currentEmp.optician)) {
                    int i = 0;
                    while (i < this.emps.Length) {
                        if (this.emps[i].doctor) {
                            this.comboBox1.Items.Add(this.emps[i]);
                        }
                        i++;
                    }
                    int num2 = 0;
                    while (num2 < this.emps.Length) {
                        if (this.emps[num2].optician && !this.emps[num2].doctor) {
                            this.comboBox1.Items.Add(this.emps[num2]);
                        }
                        num2++;
                    }
                    this.comboBox1.Items.AddRange(this.empGroups);
                } else {
                    // Others see only themselves: the current employee is added and "All
                    // Employees" at index 0 is removed.
                    this.comboBox1.Items.Add(admin.currentEmp);
                    this.comboBox1.Items.RemoveAt(0);
                }
                // Sorting is on only while insurances are added, so that "All Insurance" can be
                // inserted unsorted at the top.
                this.comboBox2.Sorted = true;
                
                this.comboBox2.Items.AddRange(ins);
                this.comboBox2.Sorted = false;
                this.comboBox2.Items.Insert(0, "All Insurance");
                this.comboBox2.SelectedIndex = 0;
                // Attached after SelectedIndex is set, so choosing "All Insurance" does not run a
                // recompute yet.
                this.comboBox2.SelectedIndexChanged += new System.EventHandler(comboBox1_SelectedIndexChanged_1);
            } catch (Exception ex) {
            }
            // Raises button1_EnabledChanged, which selects the first employee entry and so
            // computes the first summary.
            this.button1.Enabled = true;
            this.comboBox1.Enabled = true;
            // Usually already 0 at this point, so this raises no second recompute.
            if (comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;
            comboBox1.Focus();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Recomputes when the payment-location choice changes. Only payLoc is wired, but switching
        /// either radio button changes payLoc.Checked.
        /// </summary>
        private void payLoc_CheckedChanged(object sender, EventArgs e) {
            comboBox1_SelectedIndexChanged_1(null, null);
        }

        /// <summary>
        /// Opens a fresh form with the same dates and bill codes; it reloads the data itself, and
        /// this form is then closed.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e) {
            repPage_spr form=new repPage_spr(admin, day, eday, this.@checked);
            this.Close();
        }

        /// <summary>
        /// The Back button is visible only while the detail list shows, so this redraws whichever
        /// view is on screen.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e) {
            if (button2.Visible)
            {
                displayLevel1(last_billid);
            }
            else comboBox1_SelectedIndexChanged_1(null, null);
        }

        /// <summary>
        /// Slot order in each bucket row. It matches listView3 columns 2 to 9, where Income is
        /// shown as "Total" and Appied as "Assigned Money".
        /// </summary>
        public enum SPRcols
        {
            Billed = 0,
            Discount = 1,
            WriteOff = 2,
            Returns = 3,
            Misc = 4,
            Income = 5,
            Appied = 6,
            Purchase = 7
        }

		public Employee[] doctors;
    }
}
