/*
 * Builds a payment report window. A background worker loads payment transactions for a date range.
 * The form then groups them into categories and shows a summary list, from which the user can
 * drill into a detail list, a deposit list and finally an invoice. In misc-payment mode the
 * category is the text read from each transaction's XML under key "2"; in check-number mode it is
 * the check number, optionally prefixed by the insurance or patient name. The transP array, the
 * cats captions and the empids filter are shared by every view, so reload must build cats before
 * the summary or a detail view looks categories up by position.
 */
namespace Insight3
{
    using normeto.libs;
    using normeto.opti.utilities;
    using Callaren;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Three list views share the report area: listView2 holds the category summary, listView1 the
    /// transaction detail and cniListView1 the deposits. Their Visible flags decide which one is
    /// printed, exported or reset by the Back button. The doctor, location and payment-type filters
    /// all lead into comboBox1_SelectedIndexChanged_1, which rebuilds the summary.
    /// </summary>
    public class repPage_mpr : Form
    {
        /// <summary>
        /// Current sort direction for column clicks. It is shared by all three list views.
        /// </summary>
        public bool ascend;
        private Button button1;
        private Button button2;
        private Button button3;
        /// <summary>
        /// Distinct category captions built by reload. Entry i is summary slot i+1, slot 0 is
        /// "None", and slot cats.Length+1 is "Sales Tax".
        /// </summary>
        public string[] cats;
        private ComboBox cmbLocation;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ComboBox comboBox1;
        private Container components = null;
        /// <summary>
        /// Start of the reported date range. It is passed unchanged to getTransP and reused when
        /// Refresh rebuilds the form.
        /// </summary>
        private DateTime? day;
        public Employee[] doctors;
        public NORMETOGroupItem[] docGroups;
        public DateTime? eday;
        /// <summary>
        /// Employee ids used as a filter. An empty list means no employee filter. grabEmpIDs
        /// rebuilds it from comboBox1 before each filtered pass.
        /// </summary>
        public List<int> empids = new List<int>();
        private Label label1;
        private Label label39;
        private Label label43;
        private Label label56;
        private NORMETOListView listView1;
        private NORMETOListView listView2;
        /// <summary>
        /// Audit-log wrapper for the rows currently listed in listView1. It is handed to the detail
        /// export and cleared whenever the detail list is rebuilt.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapLvl2LV;
        private NORMETOAdmin admin;
        /// <summary>
        /// Index of the last clicked column. It starts at -1, so the first click never flips the
        /// direction.
        /// </summary>
        public int pop_up;
        /// <summary>
        /// Every transaction loaded by doWork. The summary, detail and deposit views all filter
        /// this same array and never reload it.
        /// </summary>
        public TransP[] transP;
        private AuditLog_RecordAction.AddWrapper alAddWrapTransP;
        private CheckBox checkInsPayments;
        private CheckBox checkPatientPayments;
        private Button button4;
        private NORMETOListView cniListView1;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private Button btnRefresh;
        private ColumnHeader columnHeader8;
        private CheckBox chkGroup;
        /// <summary>
        /// Chooses misc-payment or check-number behaviour. This affects which transaction types are
        /// loaded, how categories are captioned, which filters apply and which export names are
        /// used.
        /// </summary>
        private repType reptype;
        private Insurance[] insurances;
        /// <summary>
        /// Cache of patient names keyed by account id. Each account is looked up through admin at
        /// most once per form.
        /// </summary>
        private Dictionary<int, string> dic;

        /// <summary>
        /// Shows the form first, so the "Gathering Information" label is visible while run loads
        /// data on a background thread.
        /// </summary>
        public repPage_mpr(NORMETOAdmin _admin, DateTime? day, DateTime? eday, repType _repType)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.reptype = _repType;
            this.doctors = new Employee[0];
            this.pop_up = -1;
            this.ascend = true;
            // Any exception thrown while the form is set up or the load is started is caught and
            // ignored. The mode-specific settings below still run.
            try
            {
                this.admin = _admin;
                this.day = day;
                this.eday = eday;
                this.InitializeComponent();
                CrystalGUI.updateGUIcolors(this);
                this.label39.Text = new StringBuilder().Append("Dates: ").Append(NORMETOAdmin.displayDate(day)).Append("-\r\n").Append(NORMETOAdmin.displayDate(eday)).ToString();
                this.listView1.ColumnClick += new ColumnClickEventHandler(this.columnClick);
                this.listView2.ColumnClick += new ColumnClickEventHandler(this.columnClick);
                this.cniListView1.ColumnClick += new ColumnClickEventHandler(this.columnClick);
                base.Show();
                this.run();
            }
            catch (Exception)
            {
            }
            // Check-number mode retitles the form and shows the payment-type boxes and the deposit
            // button. That button stays disabled until workCompleted enables it.
            if (this.reptype == repType.checkNum)
            {
                this.Text = "Check Number Report";
                this.label1.Text = "Report for ";
                checkInsPayments.Visible = true;
                checkPatientPayments.Visible = true;
                button4.Visible = true;
            }
            else
            {
                checkInsPayments.Visible = false;
                checkPatientPayments.Visible = false;
            }
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Always adds the column to listView1. When alignL is false the text is right-aligned. A
        /// width of 0 hides the column, which is how Locid disappears for single-location setups.
        /// </summary>
        private ColumnHeader addColumnHeader(string text, int size, bool alignL)
        {
            HorizontalAlignment left = HorizontalAlignment.Left;
            if (!alignL)
            {
                left = HorizontalAlignment.Right;
            }
            ColumnHeader header = new ColumnHeader();
            header.Text = text;
            header.Width = size;
            header.TextAlign = left;
            this.listView1.Columns.Add(header);
            return header;
        }

        /// <summary>
        /// Appends one detail row for t to al. Each row has eight entries: date, patient, invoice,
        /// locid, key, type or memo, amount, and acctid. The acctid entry sits past the seven
        /// visible columns, so displayLevel3 can read it as a hidden trailing subitem.
        /// </summary>
        private void addVals(ArrayList al, TransP t, ref List<int> acctidList)
        {
            // The key comes from XML key "2" by default. In check-number mode it is replaced by
            // the check number, matching how getBillGroup captions categories.
            string strFromXML = CNIcomponent.getStrFromXML(t.xml, "2");
            if (this.reptype == repType.checkNum)
            {
                strFromXML = t.getCheckNum();
            }
            // If a row already in al has this key in its first entry, that row's entries 3 and 4
            // are updated and the method returns without adding a row.
            for (int i = 0; i < al.Count; i++)
            {
                string[] strArray = (string[])al[i];
                if (string.Equals(strArray[0], strFromXML))
                {
                    strArray[3] = (int.Parse(strArray[3]) + 1).ToString();
                    strArray[4] = NORMETOAdmin.displayMoney((long)(NORMETOAdmin.getMoneyValue(strArray[4]) - (t.pat_bal + t.ins_bal)), false);
                    return;
                }
            }
            int acctid = t.acctid;
            // Only positive account ids are collected for the audit record. acctidList starts null
            // in displayLevel1 and is passed by reference.
            if (acctid > 0)
            {
                ValneVo.Add<int>(ref acctidList, acctid);
            }
            string[] myStringArray = new string[] { NORMETOAdmin.displayDate(t.day), this.getPatientName(t.acctid), t.invoiceid.ToString(), t.locid.ToString(), null, null, null, null };
            // Column 5 holds the XML key "3" text in misc mode. Otherwise it holds a label chosen
            // by transaction type: type 2 becomes "Patient Check", 0x19 becomes "Patient EFT", and
            // anything else becomes the insurance name.
            if (this.reptype == repType.miscPayment)
            {
                myStringArray[4] = strFromXML;
                myStringArray[5] = CNIcomponent.getStrFromXML(t.xml, "3");
            }
            else if (t.type == 2)
            {
                myStringArray[4] = strFromXML;
                myStringArray[5] = "Patient Check";
            }
            else if (t.type == 0x19)
            {
                myStringArray[4] = strFromXML;
                myStringArray[5] = "Patient EFT";
            }
            else
            {
                myStringArray[4] = strFromXML;
                myStringArray[5] = this.getInsName(t.insid);
            }
            // Balances are stored as negative amounts, so the sum is negated. For example, pat_bal
            // -5000 and ins_bal 0 give 5000 to displayMoney.
            myStringArray[6] = NORMETOAdmin.displayMoney(-(t.ins_bal + t.pat_bal), false);
            myStringArray[7] = t.acctid.ToString();
            al.Add(myStringArray);
        }

        /// <summary>
        /// Prints whichever list is visible, together with the title label, the date label, the
        /// doctor combo and, if shown, the location combo. When no list is visible, the whole form
        /// is printed instead.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // listView2's position is saved before the try. It is put back after both catch blocks
            // because printing moves it to x=10.
            Point location = this.listView2.Location;
            try
            {
                this.AutoScrollPosition = new Point(0, 0);
                CNIPrinter printer;
                PrintDocument document = new PrintDocument();
                document.DocumentName = "GarteLix Report";
                if (this.listView1.Visible || this.listView2.Visible || this.cniListView1.Visible)
                {
                    printer = new CNIPrinter((Form)null, 0.9f);
                    if (this.listView1.Visible)
                    {
                        printer.ct.Add(this.listView1);
                    }
                    else if (this.cniListView1.Visible)
                    {
                        printer.ct.Add(this.cniListView1);
                    }
                    else if (this.listView2.Visible)
                    {
                        this.listView2.Location = new Point(10, location.Y);
                        printer.ct.Add(this.listView2);
                    }
                    printer.ct.Add(label1);
                    printer.ct.Add(label39);
                    printer.ct.Add(comboBox1);
                    if (this.cmbLocation.Visible)
                    {
                        printer.ct.Add(this.cmbLocation);
                        printer.ct.Add(this.label56);
                    }
                }
                else
                {
                    printer = new CNIPrinter(this, 0.9f);
                }
                document.PrintPage += new PrintPageEventHandler(printer.print_PrintPage);
                PrintPreviewDialog dialog = new PrintPreviewDialog();
                dialog.Document = document;
                dialog.FormBorderStyle = FormBorderStyle.Fixed3D;
                dialog.SetBounds(20, 20, base.Width, base.Height);
                PrinterSettings printerSettings = this.admin.getPrinterSettings();
                // Nothing is printed or previewed when admin has no printer settings. When
                // settings exist, the admin preview flag chooses between the preview dialog and
                // printing directly.
                if (printerSettings != null)
                {
                    document.PrinterSettings = printerSettings;
                    document.DefaultPageSettings = printerSettings.DefaultPageSettings;
                    if (this.admin.getPrintPreview())
                    {
                        dialog.ShowDialog();
                    }
                    else
                    {
                        document.Print();
                    }
                }
            }
            catch (InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception exception)
            {
                TempLog.addToList(new TempLog("repPage_mpr.button1_Click", exception.ToString()));
            }
            this.listView2.Location = location;
        }

        /// <summary>
        /// Fires when workCompleted enables button1. It re-selects the first doctor entry and gives
        /// the file-export button the same enabled state as Print.
        /// </summary>
        private void button1_EnabledChanged(object sender, EventArgs e)
        {
            if (this.comboBox1.Items.Count > 0)
            {
                this.comboBox1.SelectedIndex = 0;
            }
            this.button3.Enabled = this.button1.Enabled;
            base.Refresh();
        }

        /// <summary>
        /// Leaves the detail list. Hiding listView1 raises listView1_VisibleChanged, which unlocks
        /// the doctor combo and the payment boxes again.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.cmbLocation.Enabled = true;
            this.listView1.Visible = false;
            this.button2.Visible = false;
            if (this.reptype == repType.checkNum)
            {
                button4.Visible = true;
            }
        }

        /// <summary>
        /// Exports the visible list. Only the detail export passes the audit wrapper. The file name
        /// prefix depends on the mode for the detail and summary lists but is always "deposit" for
        /// the deposit list.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (this.listView1.Visible)
            {
                Utilities2.printToFile(this.listView1, (this.reptype == repType.miscPayment) ? "misc" : "checknum", null, this.alAddWrapLvl2LV);
            }
            else if (this.listView2.Visible)
            {
                Utilities.printToFile(this.listView2, (this.reptype == repType.miscPayment) ? "miscSummary" : "checknumSummary");
            }
            else if (this.cniListView1.Visible)
            {
                Utilities.printToFile(this.cniListView1, "deposit");
            }
        }

        private void clear()
        {
            this.listView1.Visible = true;
            this.button2.Visible = true;
            this.listView1.Columns.Clear();
            this.alAddWrapLvl2LV = null;
            this.listView1.Items.Clear();
            this.listView1.BringToFront();
        }

        /// <summary>
        /// Clicking the same column again flips the direction. A different column keeps the current
        /// direction rather than resetting it. Example: click column 2 (ascending), click 2 again
        /// (descending), then click 3 (still descending).
        /// </summary>
        private void columnClick(object sender, ColumnClickEventArgs e)
        {
            if (this.pop_up == e.Column)
            {
                this.ascend = !this.ascend;
            }
            this.pop_up = e.Column;
            ((ListView)sender).ListViewItemSorter = new ListViewItemComparer(e.Column, this.ascend);
        }

        /// <summary>
        /// Rebuilds the summary in listView2 from transP using the current location, doctor and
        /// payment-type filters. Nothing happens until reload has set cats.
        /// </summary>
        private void comboBox1_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (this.cats != null)
            {
                this.grabEmpIDs();
                // Check-number captions depend on chkGroup and the filters, so cats is rebuilt
                // first. That way getBillGroup positions match the new list.
                if (this.reptype == repType.checkNum)
                {
                    this.reload();
                }
                // One slot per category plus slot 0 ("None") and a final slot (shown as "Sales
                // Tax") for a group index of -1.
                int capacity = this.cats.Length + 2;
                long[] numArray = new long[capacity];
                int[] numArray2 = new int[capacity];
                // A location of 0 means no location filter. Otherwise only transactions at that
                // location are counted.
                int locationID = this.getLocationID();
                for (int i = 0; i < this.transP.Length; i++)
                {
                    TransP transP = this.transP[i];
                    if (((locationID == 0) || (locationID == transP.locid)) && ((this.empids.Count == 0) || this.empids.Contains(transP.empid)))
                    {
                        bool include = true;
                        // In check-number mode a row is included by default. If patient payments
                        // are unchecked, or the row has a nonzero insurance balance, it counts
                        // only when insurance payments are checked and it carries an insurance id.
                        // With both boxes checked, a row with ins_bal -100 but insid 0 is left
                        // out.
                        if ((this.reptype == repType.checkNum) && (!this.checkPatientPayments.Checked || (transP.ins_bal != 0L)))
                        {
                            include = this.checkInsPayments.Checked && (transP.insid != 0);
                        }
                        if (include)
                        {
                            int index = this.getBillGroup(transP);
                            if (index == -1)
                            {
                                index = this.cats.Length + 1;
                            }
                            else if ((index != 0) && ((index > this.cats.Length) || (this.cats[index - 1] == null)))
                            {
                                index = 0;
                            }
                            // Amounts are negated here as in addVals, so payments total as
                            // positive values.
                            numArray[index] -= transP.pat_bal + transP.ins_bal;
                            numArray2[index]++;
                        }
                    }
                }
                long num4 = 0L;
                long num5 = 0L;
                this.listView2.Items.Clear();
                if (numArray[0] != 0L)
                {
                    // The fourth entry is the slot number. It is not a listView2 column, but
                    // listView2_DoubleClick reads it to pick the category for displayLevel1.
                    string[] items = new string[] { "None", numArray2[0].ToString(), NORMETOAdmin.displayMoney(numArray[0], false), "0" };
                    this.listView2.Items.Add(new ListViewItem(items));
                }
                num4 += numArray[0];
                num5 += numArray2[0];
                for (int j = 1; j < (this.cats.Length + 1); j++)
                {
                    // Empty slots get no row. A slot whose caption is null is still added to the
                    // grand totals even though it gets no row.
                    if ((numArray2[j] == 0) && (numArray[j] == 0L))
                    {
                        continue;
                    }
                    if (this.cats[j - 1] != null)
                    {
                        string[] strArray2 = new string[] { this.cats[j - 1], numArray2[j].ToString(), NORMETOAdmin.displayMoney(numArray[j], false), j.ToString() };
                        this.listView2.Items.Add(new ListViewItem(strArray2));
                    }
                    num4 += numArray[j];
                    num5 += numArray2[j];
                }
                if (numArray[this.cats.Length + 1] != 0L)
                {
                    string[] strArray3 = new string[] { "Sales Tax", numArray2[this.cats.Length + 1].ToString(), NORMETOAdmin.displayMoney(numArray[this.cats.Length + 1], false), (this.cats.Length + 1).ToString() };
                    this.listView2.Items.Add(new ListViewItem(strArray3));
                }
                // The total row carries -1 as its slot and a bold font. listView2_DoubleClick
                // ignores bold rows.
                string[] strArray4 = new string[] { "Total:", num5.ToString(), NORMETOAdmin.displayMoney(num4, false), "-1" };
                ListViewItem item = new ListViewItem(strArray4);
                item.Font = new Font("Arial", 10f, FontStyle.Bold);
                this.listView2.Items.Add(item);
            }
        }

        /// <summary>
        /// Shows the detail rows for summary slot billg in listView1; -1 means every category. It
        /// locks the location combo until Back is pressed.
        /// </summary>
        private void displayLevel1(int billg)
        {
            this.cmbLocation.Enabled = false;
            this.alAddWrapLvl2LV = null;
            this.listView1.Items.Clear();
            this.listView1.Visible = true;
            this.listView1.BringToFront();
            ArrayList al = new ArrayList();
            int locationID = this.getLocationID();
            List<int> acctidList = null;
            for (int i = 0; i < this.transP.Length; i++)
            {
                TransP t = this.transP[i];
                if ((locationID == 0) || (locationID == t.locid))
                {
                    int num3 = this.getBillGroup(t);
                    bool flag = false;
                    // A row matches if the employee filter passes and one of these holds: billg is
                    // -1; the group equals billg; the group is -1; or billg is 0 and the row's
                    // category caption is null. When billg and the group are both 0, the second
                    // test matches first, so cats[-1] is never read.
                    if (((this.empids.Count == 0) || this.empids.Contains(t.empid)) && (((billg == -1) || (num3 == billg)) || ((num3 == -1) || ((billg == 0) && (this.cats[num3 - 1] == null)))))
                    {
                        flag = true;
                        // In check-number mode this filter reads the XML text under key "a". Text
                        // containing "Patient" marks a patient payment, and such a row is kept
                        // only when patient payments are checked. Any other row is kept only when
                        // insurance payments are checked.
                        if ((this.reptype == repType.checkNum) && (!this.checkPatientPayments.Checked || (CNIcomponent.getStrFromXML(t.xml, "a") == null) || !CNIcomponent.getStrFromXML(t.xml, "a").Contains("Patient")))
                        {
                            flag = this.checkInsPayments.Checked && ((CNIcomponent.getStrFromXML(t.xml, "a") == null) || !CNIcomponent.getStrFromXML(t.xml, "a").Contains("Patient"));
                        }
                    }
                    if (flag)
                    {
                        this.addVals(al, t, ref acctidList);
                    }
                }
            }
            this.listView1.Columns.Clear();
            this.addColumnHeader("Date", 0x5f, false);
            this.addColumnHeader("Patient", 100, true);
            this.addColumnHeader("Invoice", 80, false);
            // The Locid column gets width 0, hiding it, unless the setup has multiple locations.
            this.addColumnHeader("Locid", this.admin.multiLocation ? 40 : 0, false);
            if (this.reptype == repType.miscPayment)
            {
                this.addColumnHeader("Type", 100, true);
                this.addColumnHeader("Memo", 300, true);
            }
            else
            {
                this.addColumnHeader("Check #/EFT", 100, true);
                this.addColumnHeader("Type", 300, true);
            }
            this.addColumnHeader("Amount", 100, false);
            for (int j = 0; j < al.Count; j++)
            {
                this.listView1.Items.Add(new ListViewItem((string[])al[j]));
            }
            Utilities.generateTotals(this.listView1, new List<int> { 0, 1, 2, 3, 4, 5 });
            // When audit logging is on and at least one account was listed, a View action covering
            // those patients is recorded. Its wrapper is kept for the detail export.
            if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty<int>(acctidList))
            {
                AuditLog_RecordAction recordAction = new AuditLog_RecordAction(
                    0, acctidList, false, null, null, "patients", 0L, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.None, false, null, null, null) {
                    dataTypeList = new List<NORMETOAdmin.DataType> { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.None },
                    subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.EntireRecord },
                    description = "Patient name and Transaction Data"
                };
                this.alAddWrapLvl2LV = new AuditLog_RecordAction.AddWrapper(recordAction);
                AuditLog_RecordAction.convertAndAdd2(this.alAddWrapLvl2LV, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }
            this.button2.Visible = true;
            // Both possible handlers are removed before button2_Click is added. Removing a
            // delegate that is not attached does nothing, so Back ends up with exactly one of the
            // two handlers this form attaches.
            this.button2.Click -= new EventHandler(this.button2_Click);
            this.button2.Click -= new EventHandler(this.button2b_Click);
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button4.Visible = false;
        }

        /// <summary>
        /// Opens the invoice for the double-clicked detail row. The invoice id comes from subitem
        /// 2. The account id comes from the hidden subitem at index Columns.Count, which is 7 in
        /// the category detail and 5 in the deposit detail.
        /// </summary>
        private void displayLevel3(object sender, EventArgs e)
        {
            try
            {
                if ((this.listView1.SelectedItems == null) || (this.listView1.SelectedItems.Count < 1))
                {
                    return;
                }
                ListViewItem item = this.listView1.SelectedItems[0];
                int result = 0;
                int.TryParse(item.SubItems[2].Text, out result);
                int num2 = 0;
                int.TryParse(item.SubItems[item.ListView.Columns.Count].Text, out num2);
                // If the hidden account id is missing or does not parse, num2 stays 0 and no
                // invoice is opened.
                if (num2 != 0)
                {
                    this.admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Invoice, num2, result, null));
                }
            }
            catch (NORMETOException)
            {
            }
        }

        /// <summary>
        /// Runs on the worker thread and touches no controls. It only fills transP, doctors,
        /// docGroups and insurances for workCompleted to use.
        /// </summary>
        public virtual void doWork(object sender, DoWorkEventArgs e)
        {
            // Misc mode loads transaction type 4. Check-number mode loads types 3, 2, 0x15 and
            // 0x19 instead.
            int[] transactionTypes = new int[] { 4 };
            if (this.reptype == repType.checkNum)
            {
                transactionTypes = new int[] { 3, 2, 0x15, 0x19 };
            }
            this.transP = this.admin.getTransP(this.day, this.eday, transactionTypes, out this.alAddWrapTransP);
            this.doctors = this.admin.getAllEmps();
            this.docGroups = Enumerable.ToArray<NORMETOGroupItem>(EmployeeGroup.getAllGroups(true, true, null, null));
            this.insurances = this.admin.getInsurances();
        }

        /// <summary>
        /// Looks up an account's name once, then serves it from dic. The audit wrapper returned by
        /// the lookup is not kept.
        /// </summary>
        private string getPatientName(int acctid)
        {
            if (this.dic == null)
            {
                this.dic = new Dictionary<int, string>();
            }
            if (this.dic.ContainsKey(acctid))
            {
                return this.dic[acctid];
            }
            AuditLog_RecordAction.AddWrapper addWrapper = null;
            string patientName = this.admin.getPatientName(acctid, out addWrapper);
            this.dic.Add(acctid, patientName);
            return patientName;
        }

        /// <summary>
        /// Returns "None" for id 0. An id not found in insurances gives "NA " plus the id, for
        /// example "NA 17". SingleOrDefault throws if two loaded insurances share the same id.
        /// </summary>
        private string getInsName(int insid)
        {
            if (insid == 0)
            {
                return "None";
            }
            Insurance insurance = Enumerable.SingleOrDefault<Insurance>(this.insurances, s => s.insid == insid);
            if ((insurance == null) || (insurance.insid != insid))
            {
                return ("NA " + insid.ToString());
            }
            return insurance.ToString();
        }


        public virtual int getAge(DateTime? date)
        {
            return NORMETOAdmin.getAge(date);
        }

        /// <summary>
        /// Returns the 1-based position of the transaction's caption in cats, or 0 if it is not
        /// there. The caption must be built the same way reload builds it, or no category will
        /// match.
        /// </summary>
        public virtual int getBillGroup(TransP temp)
        {
            string caption = CNIcomponent.getStrFromXML(temp.xml, "2");
            if (this.reptype == repType.checkNum)
            {
                if (chkGroup.Checked)
                {
                    // With grouping on, the caption is the insurance name (or the patient name
                    // when there is no insurance), a colon and the check number, for example "Ins
                    // A: 1001". A null caption becomes "Unknown".
                    caption = ((temp.insid != 0) ? this.getInsName(temp.insid) : this.getPatientName(temp.acctid)) + ": " + temp.getCheckNum();
                }
                else
                {
                    caption = temp.getCheckNum();
                }
            }
            if (caption == null)
            {
                caption = "Unknown";
            }
            for (int i = 0; i < this.cats.Length; i++)
            {
                if (string.Equals(caption, this.cats[i]))
                {
                    return (i + 1);
                }
            }
            return 0;
        }

        /// <summary>
        /// Starts at index 1 to skip the leading "All" entry. It returns the matching employee's
        /// initials, or "NA (id)" when no entry matches.
        /// </summary>
        public virtual string getDR_Name(int empid)
        {
            for (int i = 1; i < this.comboBox1.Items.Count; i++)
            {
                if (empid == ((Employee)this.comboBox1.Items[i]).empid)
                {
                    return ((Employee)this.comboBox1.Items[i]).initials;
                }
            }
            return new StringBuilder().Append("NA (").Append(empid).Append(")").ToString();
        }

        private string getEmpName(int empid)
        {
            if (empid == 0)
            {
                return "";
            }
            for (int i = 0; i < this.doctors.Length; i++)
            {
                if (this.doctors[i].empid == empid)
                {
                    return this.doctors[i].ToString();
                }
            }
            return ("Unknown " + empid);
        }

        /// <summary>
        /// Returns 1 when there is only one location or nothing is selected. Otherwise it returns
        /// the selected location's locid. Callers treat 0 as no location filter.
        /// </summary>
        private int getLocationID()
        {
            if (!this.admin.multiLocation || (this.cmbLocation.SelectedIndex == -1))
            {
                return 1;
            }
            return ((NORMETOLocation)this.cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Builds the controls. comboBox1 starts disabled with a single "All" entry. Print, Print
        /// to File and Display Deposit start disabled. The summary list is the only list visible at
        /// first.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(repPage_mpr));
            this.label1 = new Label();
            this.comboBox1 = new ComboBox();
            this.button1 = new Button();
            this.label39 = new Label();
            this.label43 = new Label();
            this.listView1 = new NORMETOListView();
            this.button2 = new Button();
            this.button3 = new Button();
            this.listView2 = new NORMETOListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.cmbLocation = new ComboBox();
            this.label56 = new Label();
            this.checkInsPayments = new CheckBox();
            this.checkPatientPayments = new CheckBox();
            this.button4 = new Button();
            this.cniListView1 = new NORMETOListView();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.btnRefresh = new Button();
            this.chkGroup = new CheckBox();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0xdf, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x5f, 0x10);
            this.label1.TabIndex = 0;
            this.label1.Text = "Misc Report for";
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.comboBox1.Items.AddRange(new object[] { "All" });
            this.comboBox1.Location = new Point(0x142, 5);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(0xf8, 0x1b);
            this.comboBox1.TabIndex = 0x38;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged_1);
            this.button1.BackColor = Color.Navy;
            this.button1.Enabled = false;
            this.button1.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.button1.ForeColor = Color.White;
            this.button1.Location = new Point(0x240, 8);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x70, 0x18);
            this.button1.TabIndex = 0x39;
            this.button1.Text = "Print";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.EnabledChanged += new EventHandler(this.button1_EnabledChanged);
            this.button1.Click += new EventHandler(this.button1_Click);
            this.label39.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label39.Location = new Point(4, 2);
            this.label39.Name = "label39";
            this.label39.Size = new Size(0xc2, 0x30);
            this.label39.TabIndex = 0x3a;
            this.label39.Text = "Date:";
            this.label43.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label43.ForeColor = Color.Red;
            this.label43.Location = new Point(0x12a, 0x3d);
            this.label43.Name = "label43";
            this.label43.Size = new Size(0xf8, 0x17);
            this.label43.TabIndex = 0x3f;
            this.label43.Text = "Gathering Information from Database";
            this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(8, 0x56);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(0x34a, 0x1ba);
            this.listView1.TabIndex = 0x40;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.Visible = false;
            this.listView1.VisibleChanged += new EventHandler(this.listView1_VisibleChanged);
            this.listView1.DoubleClick += new EventHandler(this.displayLevel3);
            this.button2.BackColor = Color.Navy;
            this.button2.ForeColor = Color.White;
            this.button2.Location = new Point(0x2c0, 9);
            this.button2.Name = "button2";
            this.button2.Size = new Size(120, 0x17);
            this.button2.TabIndex = 0x41;
            this.button2.Text = "Back to Summary";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Visible = false;
            this.button2.Click += new EventHandler(this.button2_Click_1);
            this.button3.BackColor = Color.Navy;
            this.button3.Enabled = false;
            this.button3.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.button3.ForeColor = Color.White;
            this.button3.Location = new Point(0x240, 0x20);
            this.button3.Name = "button3";
            this.button3.Size = new Size(0x70, 0x18);
            this.button3.TabIndex = 0x4e;
            this.button3.Text = "Print to File";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new EventHandler(this.button3_Click);
            this.listView2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView2.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader3, this.columnHeader2 });
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.HideSelection = false;
            this.listView2.Location = new Point(0xb8, 0x57);
            this.listView2.Name = "listView2";
            this.listView2.Size = new Size(458, 0x199);
            this.listView2.TabIndex = 0x4f;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = View.Details;
            this.listView2.DoubleClick += new EventHandler(this.listView2_DoubleClick);
            this.columnHeader1.Text = "Category";
            this.columnHeader1.Width = 0xfc;
            this.columnHeader3.Text = "Quantity";
            this.columnHeader3.Width = 80;
            this.columnHeader2.Text = "Total";
            this.columnHeader2.TextAlign = HorizontalAlignment.Right;
            this.columnHeader2.Width = 80;
            this.cmbLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLocation.Location = new Point(0x142, 0x22);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new Size(0xf8, 0x18);
            this.cmbLocation.TabIndex = 0x1f9;
            this.cmbLocation.Visible = false;
            this.label56.AutoSize = true;
            this.label56.Location = new Point(0x103, 0x25);
            this.label56.Name = "label56";
            this.label56.Size = new Size(0x38, 0x10);
            this.label56.TabIndex = 0x1fa;
            this.label56.Text = "Location";
            this.label56.TextAlign = ContentAlignment.MiddleLeft;
            this.label56.Visible = false;
            this.checkInsPayments.AutoSize = true;
            this.checkInsPayments.Checked = true;
            this.checkInsPayments.CheckState = CheckState.Checked;
            this.checkInsPayments.Location = new Point(0x60, 0x19);
            this.checkInsPayments.Name = "checkInsPayments";
            this.checkInsPayments.Size = new Size(0x91, 20);
            this.checkInsPayments.TabIndex = 0x1fb;
            this.checkInsPayments.Text = "Insurance Payments";
            this.checkInsPayments.UseVisualStyleBackColor = true;
            this.checkInsPayments.CheckedChanged += new EventHandler(this.checkInsPayments_CheckedChanged);
            this.checkPatientPayments.AutoSize = true;
            this.checkPatientPayments.Checked = true;
            this.checkPatientPayments.CheckState = CheckState.Checked;
            this.checkPatientPayments.Location = new Point(0x60, 0x2a);
            this.checkPatientPayments.Name = "checkPatientPayments";
            this.checkPatientPayments.Size = new Size(130, 20);
            this.checkPatientPayments.TabIndex = 0x1fc;
            this.checkPatientPayments.Text = "Patient Payments";
            this.checkPatientPayments.UseVisualStyleBackColor = true;
            this.checkPatientPayments.CheckedChanged += new EventHandler(this.checkPatientPayments_CheckedChanged);
            this.button4.BackColor = Color.Navy;
            this.button4.Enabled = false;
            this.button4.ForeColor = Color.White;
            this.button4.Location = new Point(0x2c0, 0x21);
            this.button4.Name = "button4";
            this.button4.Size = new Size(120, 0x17);
            this.button4.TabIndex = 0x1fd;
            this.button4.Text = "Display Deposit";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Visible = false;
            this.button4.Click += new EventHandler(this.button4_Click);
            this.cniListView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cniListView1.Columns.AddRange(new ColumnHeader[] { this.columnHeader4, this.columnHeader5, this.columnHeader8, this.columnHeader6, this.columnHeader7 });
            this.cniListView1.FullRowSelect = true;
            this.cniListView1.GridLines = true;
            this.cniListView1.HideSelection = false;
            this.cniListView1.Location = new Point(0x27, 0x56);
            this.cniListView1.Name = "cniListView1";
            this.cniListView1.Size = new Size(0x311, 0x1ba);
            this.cniListView1.TabIndex = 0x1fe;
            this.cniListView1.UseCompatibleStateImageBehavior = false;
            this.cniListView1.View = View.Details;
            this.cniListView1.Visible = false;
            this.cniListView1.DoubleClick += new EventHandler(this.cniListView1_DoubleClick);
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 0xfc;
            this.columnHeader5.Text = "Check #";
            this.columnHeader5.Width = 0x69;
            this.columnHeader8.Text = "Location ID";
            this.columnHeader8.TextAlign = HorizontalAlignment.Right;
            this.columnHeader8.Width = 0xa3;
            this.columnHeader6.Text = "Date";
            this.columnHeader6.Width = 0x88;
            this.columnHeader7.Text = "Total";
            this.columnHeader7.TextAlign = HorizontalAlignment.Right;
            this.columnHeader7.Width = 0x5f;
            this.btnRefresh.BackColor = Color.Navy;
            this.btnRefresh.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnRefresh.ForeColor = Color.White;
            this.btnRefresh.Location = new Point(8, 40);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(70, 0x18);
            this.btnRefresh.TabIndex = 0x1ff;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            this.chkGroup.AutoSize = true;
            this.chkGroup.Checked = true;
            this.chkGroup.CheckState = CheckState.Checked;
            this.chkGroup.Location = new Point(0x60, 60);
            this.chkGroup.Name = "chkGroup";
            this.chkGroup.Size = new Size(0xae, 20);
            this.chkGroup.TabIndex = 0x200;
            this.chkGroup.Text = "Group Insurance / Patient";
            this.chkGroup.UseVisualStyleBackColor = true;
            this.chkGroup.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            base.AutoScaleBaseSize = new Size(6, 15);
            base.ClientSize = new Size(0x35a, 0x216);
            base.Controls.Add(this.chkGroup);
            base.Controls.Add(this.btnRefresh);
            base.Controls.Add(this.cniListView1);
            base.Controls.Add(this.button4);
            base.Controls.Add(this.checkPatientPayments);
            base.Controls.Add(this.checkInsPayments);
            base.Controls.Add(this.cmbLocation);
            base.Controls.Add(this.label56);
            base.Controls.Add(this.listView2);
            base.Controls.Add(this.button3);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.label43);
            base.Controls.Add(this.label39);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.comboBox1);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.listView1);
            this.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ForeColor = Color.Navy;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.Name = "repPage_mpr";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Misc Payment Report";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// The doctor and payment-type filters are locked while the detail list is shown. This
        /// keeps the summary behind it consistent with the rows being viewed.
        /// </summary>
        private void listView1_VisibleChanged(object sender, EventArgs e)
        {
            this.comboBox1.Enabled = !this.listView1.Visible;
            this.checkInsPayments.Enabled = !this.listView1.Visible;
            this.checkPatientPayments.Enabled = !this.listView1.Visible;
        }

        /// <summary>
        /// Drills into the double-clicked category. Bold rows (the total) are ignored, and the slot
        /// number comes from the row's fourth subitem.
        /// </summary>
        private void listView2_DoubleClick(object sender, EventArgs e)
        {
            if (((this.listView2.SelectedItems == null) || (this.listView2.SelectedItems.Count < 1)) || this.listView2.SelectedItems[0].Font.Bold)
            {
                return;
            }
            this.displayLevel1(int.Parse(this.listView2.SelectedItems[0].SubItems[3].Text));
        }

        /// <summary>
        /// Collects the distinct captions of the filtered transactions into cats, in first-seen
        /// order. If transP is null, cats is left unchanged.
        /// </summary>
        private void reload()
        {
            List<string> list = new List<string>();
            int locationID = this.getLocationID();
            bool flag = chkGroup.Checked;
            if (this.transP != null)
            {
                for (int i = 0; i < this.transP.Length; i++)
                {
                    if (((locationID == 0) || (locationID == this.transP[i].locid)) && ((this.empids.Count == 0) || this.empids.Contains(this.transP[i].empid)))
                    {
                        bool flag2 = false;
                        TransP temp = this.transP[i];
                        string caption = CNIcomponent.getStrFromXML(this.transP[i].xml, "2");
                        if (this.reptype == repType.checkNum)
                        {
                            // In check-number mode the caption is assembled from "" onward, so it
                            // is never null here. The "Unknown" fallback only applies to the XML
                            // caption used in misc mode.
                            caption = "";
                            if (flag)
                            {
                                caption = ((temp.insid != 0) ? this.getInsName(temp.insid) : this.getPatientName(temp.acctid)) + ": ";
                            }
                            caption += temp.getCheckNum();
                        }
                        if (caption == null)
                        {
                            caption = "Unknown";
                        }
                        // Duplicates are found by a linear scan, so each caption enters the list
                        // once.
                        for (int j = 0; j < list.Count; j++)
                        {
                            if (string.Equals(caption, list[j].ToString()))
                            {
                                flag2 = true;
                            }
                        }
                        if (!flag2)
                        {
                            list.Add(caption);
                        }
                    }
                }
                this.cats = list.ToArray();
            }
        }

        /// <summary>
        /// Started from the constructor on the UI thread. RunWorkerCompleted is therefore raised
        /// back on that thread, where workCompleted fills the controls.
        /// </summary>
        public virtual void run()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(this.doWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Sets Visible on ctrl and, recursively, on every child control.
        /// </summary>
        public static void visible(Control ctrl, bool @bool)
        {
            ctrl.Visible = @bool;
            for (int i = 0; i < ctrl.Controls.Count; i++)
            {
                visible(ctrl.Controls[i], @bool);
            }
        }

        /// <summary>
        /// Fills the filter controls once loading ends. It hides the loading label, builds cats,
        /// then selects the first doctor entry, which triggers the first summary build.
        /// </summary>
        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (this.admin.multiLocation)
                {
                    this.cmbLocation.Visible = true;
                    this.admin.setLocs(this.cmbLocation, true, false, -1, false, null, false);
                    // Location changes go through the same summary handler as doctor changes.
                    this.cmbLocation.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged_1);
                }
                this.label43.Visible = false;
                // A user with security access 1 who is a doctor without permission to view any
                // employee's report sees only their own entry. The entry is added, then "All" at
                // index 0 is removed. Everyone else gets "All", every employee flagged as a
                // doctor, then every group.
                if ((((this.admin.getSecurityAccess() != 1) || this.admin.currentEmp.getViewAnyEmployeesReport()) || !this.admin.currentEmp.doctor))
                {
                    for (int i = 0; i < this.doctors.Length; i++)
                    {
                        if (this.doctors[i].doctor)
                        {
                            this.comboBox1.Items.Add(this.doctors[i]);
                        }
                    }
                    for (int j = 0; j < this.docGroups.Length; j++)
                    {
                        this.comboBox1.Items.Add(this.docGroups[j]);
                    }
                }
                else
                {
                    this.comboBox1.Items.Add(this.admin.currentEmp);
                    this.comboBox1.Items.RemoveAt(0);
                }
                // cats must be built before the selection below, because the summary handler does
                // nothing while cats is null.
                this.reload();
                this.comboBox1.Enabled = true;
                if (this.comboBox1.Items.Count > 0)
                {
                    this.comboBox1.SelectedIndex = 0;
                }
                this.comboBox1.Focus();
                this.button4.Enabled = true;
                // Enabling Print fires button1_EnabledChanged, which also enables Print to File.
                this.button1.Enabled = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// At least one payment box stays checked: clearing this one checks the other. That change
        /// raises the other box's handler as well, so the summary may be rebuilt twice.
        /// </summary>
        private void checkInsPayments_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkInsPayments.Checked && !checkPatientPayments.Checked)
                checkPatientPayments.Checked = true;
            comboBox1_SelectedIndexChanged_1(sender, e);
        }

        private void checkPatientPayments_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkPatientPayments.Checked && !checkInsPayments.Checked)
                checkInsPayments.Checked = true;

            comboBox1_SelectedIndexChanged_1(sender, e);
        }

        /// <summary>
        /// Switches to the deposit list. Filtered transactions are combined into depositInfo
        /// entries, sorted, and listed with each entry stored in the row's Tag. Back is rewired to
        /// button2b_Click.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            this.comboBox1.Enabled = false;
            this.cmbLocation.Enabled = false;
            this.checkInsPayments.Enabled = false;
            this.checkPatientPayments.Enabled = false;
            chkGroup.Enabled = false;
            this.button2.Visible = true;
            this.button2.Click -= new EventHandler(this.button2_Click);
            this.button2.Click -= new EventHandler(this.button2b_Click);
            this.button2.Click += new EventHandler(this.button2b_Click);
            this.cniListView1.Visible = true;
            this.listView1.Visible = false;
            this.listView2.Visible = false;
            this.button4.Visible = false;
            this.grabEmpIDs();
            int locationID = this.getLocationID();
            List<depositInfo> list = new List<depositInfo>();
            for (int i = 0; i < this.transP.Length; i++)
            {
                TransP tp = this.transP[i];
                if (((locationID == 0) || (locationID == tp.locid)) && ((this.empids.Count == 0) || this.empids.Contains(tp.empid)))
                {
                    bool flag = true;
                    // Same key-"a" patient/insurance filter as in displayLevel1.
                    if ((this.reptype == repType.checkNum) && (!this.checkPatientPayments.Checked || (CNIcomponent.getStrFromXML(tp.xml, "a") == null) || !CNIcomponent.getStrFromXML(tp.xml, "a").Contains("Patient")))
                    {
                        flag = this.checkInsPayments.Checked && ((CNIcomponent.getStrFromXML(tp.xml, "a") == null) || !CNIcomponent.getStrFromXML(tp.xml, "a").Contains("Patient"));
                    }
                    if (flag)
                    {
                        depositInfo.add(list, tp);
                    }
                }
            }
            long num2 = 0L;
            list.Sort();
            this.cniListView1.Items.Clear();
            for (int j = 0; j < list.Count; j++)
            {
                string[] items = new string[5];
                string str = String.Empty;
                // Patient deposits are labelled "Patient: " plus the name. Insurance deposits show
                // the insurance name, then the name of the first account added to that deposit.
                if (list[j].insid == 0)
                {
                    str = "Patient: " + this.getPatientName(list[j].acctid);
                }
                else
                {
                    str = this.getInsName(list[j].insid) + ": " + this.getPatientName(list[j].acctid);
                }
                items[0] = str;
                items[1] = list[j].checknum;
                items[2] = list[j].locid.ToString();
                items[3] = NORMETOAdmin.displayDate(list[j].date);
                items[4] = NORMETOAdmin.displayMoney(list[j].amount, false);
                num2 += list[j].amount;
                ListViewItem item = new ListViewItem(items);
                item.Tag = list[j];
                this.cniListView1.Items.Add(item);
            }
            // The total row has no Tag, so cniListView1_DoubleClick ignores it.
            string[] strArray2 = new string[] { "Total:", "", "", "", NORMETOAdmin.displayMoney(num2, false) };
            ListViewItem item2 = new ListViewItem(strArray2);
            item2.Font = new Font("Arial", 10f, FontStyle.Bold);
            this.cniListView1.Items.Add(item2);
        }

        /// <summary>
        /// Returns from the deposit list to the summary and unlocks every filter control.
        /// </summary>
        private void button2b_Click(object sender, EventArgs e)
        {
            Utilities.generateTotals(this.listView2, new List<int> { 0, 1, 2, 3, 4, 5 });
            this.comboBox1.Enabled = true;
            this.cmbLocation.Enabled = true;
            this.checkInsPayments.Enabled = true;
            this.checkPatientPayments.Enabled = true;
            chkGroup.Enabled = true;
            this.cniListView1.Visible = false;
            this.button2.Visible = false;
            this.button4.Visible = true;
            this.listView2.Visible = true;
        }

        /// <summary>
        /// Lists, in listView1, the transactions that make up the double-clicked deposit. It first
        /// calls button2b_Click so the summary sits behind the detail, and it rewires Back to
        /// return to the summary.
        /// </summary>
        private void cniListView1_DoubleClick(object sender, EventArgs e)
        {
            if ((this.cniListView1.SelectedItems.Count != 0) && (this.cniListView1.SelectedItems[0].Tag is depositInfo))
            {
                this.grabEmpIDs();
                int locationID = this.getLocationID();
                depositInfo info = (depositInfo)this.cniListView1.SelectedItems[0].Tag;
                // Five columns are added, and each row below has six entries. The account id is
                // the sixth entry, at index Columns.Count, where displayLevel3 expects it.
                this.listView1.Columns.Clear();
                this.addColumnHeader("Date", 0x5f, false);
                this.addColumnHeader("Patient", 100, true);
                this.addColumnHeader("Invoice", 80, false);
                this.addColumnHeader("Check #/EFT", 100, true);
                this.addColumnHeader("Amount", 100, false);
                this.button2b_Click(null, null);
                this.listView1.Items.Clear();
                this.listView1.Visible = true;
                this.listView1.BringToFront();
                for (int i = 0; i < this.transP.Length; i++)
                {
                    TransP tp = this.transP[i];
                    if (((locationID == 0) || (locationID == tp.locid)) && ((this.empids.Count == 0) || this.empids.Contains(tp.empid)))
                    {
                        bool flag = true;
                        if (this.reptype == repType.checkNum)
                        {
                            string source = CNIcomponent.getStrFromXML(tp.xml, "a");
                            if (!this.checkPatientPayments.Checked || (source == null) || !source.Contains("Patient"))
                            {
                                flag = this.checkInsPayments.Checked && ((source == null) || !source.Contains("Patient"));
                            }
                        }
                        // A patient deposit (insid 0) matches on account, check number and date.
                        // An insurance deposit matches on insid, check number and date. Location
                        // is not compared here; only the location filter above applies.
                        if (flag && ((((info.insid == 0) && (info.acctid == tp.acctid)) && (string.Equals(info.checknum, tp.getCheckNum()) && (DateTime.Compare(info.date.Value, tp.day.Value) == 0))) || (((info.insid != 0) && (info.insid == tp.insid)) && (string.Equals(info.checknum, tp.getCheckNum()) && (DateTime.Compare(info.date.Value, tp.day.Value) == 0)))))
                        {
                            this.listView1.Items.Add(new ListViewItem(new string[] { NORMETOAdmin.displayDate(tp.day), this.getPatientName(tp.acctid), tp.invoiceid.ToString(), tp.getCheckNum(), NORMETOAdmin.displayMoney(-(tp.pat_bal + tp.ins_bal), false), tp.acctid.ToString() }));
                        }
                    }
                }
                this.button2.Visible = true;
                this.button2.Click -= new EventHandler(this.button2_Click);
                this.button2.Click -= new EventHandler(this.button2b_Click);
                this.button2.Click += new EventHandler(this.button2_Click);
                this.button4.Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds empids from the doctor combo: one employee, all ids of a group, or none for the
        /// "All" entry, which means no filter.
        /// </summary>
        private void grabEmpIDs()
        {
            this.empids = new List<int>();
            if (this.comboBox1.SelectedItem is Employee)
            {
                this.empids.Add(((Employee)this.comboBox1.SelectedItem).empid);
            }
            else if (this.comboBox1.SelectedItem is NORMETOGroupItem)
            {
                foreach (int num in ((NORMETOGroupItem)this.comboBox1.SelectedItem).ids)
                {
                    this.empids.Add(num);
                }
            }
        }

        /// <summary>
        /// The new form shows itself and starts its own load from its constructor, so this form can
        /// be closed straight away.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            repPage_mpr repage_mpr = new repPage_mpr(this.admin, this.day, this.eday, this.reptype);
            this.Close();
        }

        /// <summary>
        /// Toggling grouping changes the check-number captions, so the summary is rebuilt.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            comboBox1_SelectedIndexChanged_1(sender, e);
        }

        private void button2_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// One deposit line: a check from one payer on one date at one location, with its positive
        /// total.
        /// </summary>
        private class depositInfo : IComparable<depositInfo>
        {
            public int insid;
            public int locid;
            public string checknum;
            public DateTime? date;
            public int acctid;
            public long amount;

            public depositInfo(int _insid, string _checknum, DateTime? _date, long _amount, int _acctid, int _locid)
            {
                this.insid = _insid;
                this.checknum = _checknum;
                this.date = _date;
                this.amount = _amount;
                this.acctid = _acctid;
                this.locid = _locid;
            }

            /// <summary>
            /// Orders by insid, so patient deposits with insid 0 come first, then by date. When
            /// check numbers differ it orders by locid and then by check number. Entries with equal
            /// check numbers compare as 0 whatever their location.
            /// </summary>
            public int CompareTo(depositInfo compareDI)
            {
                if (compareDI == null)
                {
                    return 1;
                }
                if (this.insid != compareDI.insid)
                {
                    return Comparer<int>.Default.Compare(this.insid, compareDI.insid);
                }
                if ((this.date != compareDI.date) && (this.date.Value.CompareTo(compareDI.date.Value) != 0))
                {
                    return Comparer<DateTime>.Default.Compare(this.date.Value, compareDI.date.Value);
                }
                if (!string.Equals(this.checknum, compareDI.checknum))
                {
                    if (this.locid != compareDI.locid)
                    {
                        return Comparer<int>.Default.Compare(this.locid, compareDI.locid);
                    }
                    return Comparer<string>.Default.Compare(this.checknum, compareDI.checknum);
                }
                return 0;
            }

            /// <summary>
            /// Insurance transactions join an existing entry with the same insid, day, check number
            /// and locid. Patient transactions (insid 0) always start a new entry. Example: two
            /// insurance rows with ins_bal -3000 and -2000 on the same check give one entry of
            /// 5000.
            /// </summary>
            public static void add(List<depositInfo> list, TransP tp)
            {
                bool flag = false;
                if (tp.insid != 0)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if ((((list[i].insid == tp.insid) && (list[i].date == tp.day)) && string.Equals(list[i].checknum, tp.getCheckNum())) && (list[i].locid == tp.locid))
                        {
                            flag = true;
                            list[i].amount -= tp.pat_bal + tp.ins_bal;
                        }
                    }
                }
                if (!flag)
                {
                    list.Add(new depositInfo(tp.insid, tp.getCheckNum(), tp.day, -(tp.pat_bal + tp.ins_bal), tp.acctid, tp.locid));
                }
            }
        }

        /// <summary>
        /// Selects between the misc-payment report and the check-number report.
        /// </summary>
        public enum repType
        {
            miscPayment,
            checkNum
        }
    }
}
