/*
 * Shows a payment report window over the transactions in a date range, in one of two modes:
 * miscellaneous payments or check numbers. The constructor shows the form and starts a background
 * worker. doWork loads transactions, employees, doctor groups and insurances; workCompleted then
 * fills the employee and location pickers, builds the category list with reload and selects the
 * first employee entry, which triggers the summary build in listView2. Double-clicking a summary
 * row opens the per-transaction detail in listView1 through displayLevel1, and double-clicking a
 * detail row opens the patient. In check-number mode a deposit list in cniListView1 groups
 * payments by payer, check number and date, and its rows drill into the matching transactions. All
 * views filter by the same location id, the employee ids from grabEmpIDs and, in check-number
 * mode, the patient and insurance checkboxes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Callaren;
using normeto.opti.utilities;
using normeto.libs;
using System.Drawing;
using static normeto.libs.AuditLog_RecordAction;
using System.Collections.Generic;

namespace Insight3
{
    /// <summary>
    /// Summary description for repPage_mpr.
    /// </summary>
    public class repPage_mpr : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;
        /// <summary>
        /// Current sort direction, shared by all three list views through columnClick; the
        /// constructor sets it to true.
        /// </summary>
        public bool ascend;
        private Button button1;
        private Button button2;
        private Button button3;
        /// <summary>
        /// Distinct category strings built by reload: the memo field "2" in misc mode, or the check
        /// number in check mode, with a missing value stored as "Unknown". A transaction's category
        /// slot is its 1-based index in this array, as returned by getBillGroup.
        /// </summary>
        public string[] cats;
        private ComboBox cmbLocation;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ComboBox comboBox1;
        /// <summary>
        /// Start of the report range; together with eday it is passed to getTransP and shown in
        /// label39.
        /// </summary>
        private DateTime? day;
        public Employee[] doctors;
        /// <summary>
        /// Employee filter filled by grabEmpIDs from the comboBox1 selection; an empty list means
        /// no employee filter, which is what the "All" entry yields.
        /// </summary>
        public List<int> empids = new List<int>();
        public DateTime? eday;
        public EmployeeGroup[] docGroups;
        private Label label1;
        private Label label39;
        private Label label43;
        private Label label56;
        private NORMETOListView listView1;
        private NORMETOListView listView2;
        /// <summary>
        /// Audit wrapper for the patient rows currently in listView1; displayLevel1 sets it when
        /// rows have account ids, and button3 passes it when exporting the detail list.
        /// </summary>
        private AddWrapper alAddWrapLvl2LV;
        private NORMETOAdmin admin;
        /// <summary>
        /// Index of the column last clicked for sorting, or -1 before any click; the next click is
        /// compared with it to decide whether to flip ascend.
        /// </summary>
        public int pop_up;
        /// <summary>
        /// Transactions loaded once by doWork; every view filters this array rather than querying
        /// again.
        /// </summary>
        public TransP[] transP;
        /// <summary>
        /// Filled by reference inside getTransP.
        /// </summary>
        private AddWrapper alAddWrapTransP;
        private CheckBox checkInsPayments;
        private CheckBox checkPatientPayments;
        /// <summary>
        /// Mode chosen in the constructor; it picks the loaded action codes, the category source,
        /// the column set and which check-mode controls are shown.
        /// </summary>
        private repType reptype;
        private Button button4;
        private Insurance[] insurances;
        private NORMETOListView cniListView1;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private Button btnRefresh;

        /// <summary>
        /// The two report modes: categories come from the memo field in miscPayment and from the
        /// check number in checkNum.
        /// </summary>
        public enum repType
        {
            miscPayment,
            checkNum
        }

        /// <summary>
        /// Stores the range and mode, builds the controls, shows the form and starts the
        /// asynchronous load. Exceptions from these steps are swallowed, and the mode-specific
        /// control setup after the try block runs either way. The summary itself is filled later,
        /// by workCompleted.
        /// </summary>
        public repPage_mpr(NORMETOAdmin _admin, DateTime? day, DateTime? eday, repType _repType)
        {
            reptype = _repType;
            doctors = new Employee[0];
            pop_up = -1;
            ascend = true;
            try
            {
                admin = _admin;
                this.day = day;
                this.eday = eday;
                InitializeComponent();
                CrystalGUI.updateGUIcolors(this);
                label39.Text = "Dates: " + NORMETOAdmin.displayDate(day) + "-\r\n" + NORMETOAdmin.displayDate(eday);
                listView1.ColumnClick += columnClick;
                listView2.ColumnClick += columnClick;
                cniListView1.ColumnClick += columnClick;
                // Show comes before run so the window, with its "Gathering Information" label,
                // appears while the worker loads data.
                Show();
                run();
            }
            catch (Exception e1)
            {
            }

            // Check mode retitles the form and shows the payer checkboxes and the Display Deposit
            // button; misc mode keeps the designer title and hides the checkboxes.
            if (reptype == repType.checkNum)
            {
                Text = "Check Number Report";
                label1.Text = "Report for ";
                checkInsPayments.Visible = true;
                checkPatientPayments.Visible = true;
                button4.Visible = true;
            }
            else
            {
                checkInsPayments.Visible = false;
                checkPatientPayments.Visible = false;
            }
        }

        /// <summary>
        /// Adds a column to listView1 only, right-aligned when alignL is false; a width of 0, used
        /// for Locid on single-location setups, leaves the column with no visible width.
        /// </summary>
        private ColumnHeader addColumnHeader(string text, int size, bool alignL)
        {
            var al = HorizontalAlignment.Left;
            if (!alignL) {
                al = HorizontalAlignment.Right;
            }
            var colH = new ColumnHeader();
            colH.Text = text;
            colH.Width = size;
            colH.TextAlign = al;
            listView1.Columns.Add(colH);
            return colH;
        }

        /// <summary>
        /// Turns one transaction into an eight-cell detail row in al and records its account id in
        /// acctidList for the audit entry. The category string is the memo field "2" in misc mode
        /// or the check number in check mode. The cells are date, patient name, invoice, location,
        /// category, then memo or payer, then the amount, and finally the account id as an extra
        /// cell past the seven columns; displayLevel3 reads that last cell back.
        /// </summary>
        private void addVals(System.Collections.ArrayList al, TransP t, ref List<int> acctidList)
        {
            var str = CNIcomponent.getStrFromXML(t.xml, "2");
            if (reptype == repType.checkNum) str = t.getCheckNum();
            for (var i = 0; i < al.Count; i++) {
                var vals = (string[]) al[i];

                // If an earlier row's first cell equals the category string, cells 3 and 4 of that
                // row are rewritten and the method returns without adding a row.
                if (string.Equals(vals[0], str)) {
                    vals[3] = (int.Parse(vals[3]) + 1).ToString();
                    vals[4] = NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(vals[4]) - (t.pat_bal + t.ins_bal));
                    return;
                }
            }
            var size = 8;
            var str2 = new string[size];

            str2[0] = NORMETOAdmin.displayDate(t.day);

            // Only positive account ids are passed on for the audit entry.
            if (t.acctid > 0)
                ValneVo.Add(ref acctidList, t.acctid);
            AuditLog_RecordAction.AddWrapper wrapper = null;
            // The wrapper filled by getPatientName is a local and is discarded.
            str2[1] = admin.getPatientName(t.acctid, ref wrapper);
            str2[2] = t.invoiceid.ToString();
            str2[3] = t.locid.ToString();
            if (reptype == repType.miscPayment) {
                str2[4] = str;
                str2[5] = CNIcomponent.getStrFromXML(t.xml, "3");
            } else {
                // Type 2 transactions are labelled as patient checks; any other type shows the
                // insurance name, which is "None" when insid is 0.
                if (t.type == 2) {
                    str2[4] = str;
                    str2[5] = "Patient Check";
                } else {
                    str2[4] = str;
                    str2[5] = getInsName(t.insid);
                }
            }
            // Balances are negated for display: pat_bal -500 and ins_bal -250 show as 750.
            str2[6] = NORMETOAdmin.displayMoney(-(t.ins_bal + t.pat_bal));
            str2[7] = t.acctid.ToString();
            al.Add(str2);
        }

        /// <summary>
        /// Prints or previews whichever list is showing, along with the header label, the date
        /// label and the employee picker, plus the location picker when it is visible; with neither
        /// list visible the whole form is printed. Nothing is printed when admin.getPrinterSettings
        /// returns null. An invalid printer shows a message box, and other exceptions are
        /// swallowed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Resets the scroll position before the printer object reads the controls.
                AutoScrollPosition = new Point(0, 0);
                CNIPrinter cnip;
                var pds = new System.Drawing.Printing.PrintDocument();
                pds.DocumentName = "GarteLix Report";
                var pageType = 1;

                if (listView1.Visible) {
                    cnip = new CNIPrinter(null, 0.9f);
                    cnip.ct.Add(listView1);
                    cnip.ct.Add(label1);
                    cnip.ct.Add(label39);
                    cnip.ct.Add(comboBox1);
                    if (cmbLocation.Visible) {
                        cnip.ct.Add(cmbLocation);
                        cnip.ct.Add(label56);
                    }
                } else if (cniListView1.Visible) {
                    cnip = new CNIPrinter(null, 0.9f);
                    cnip.ct.Add(cniListView1);
                    cnip.ct.Add(label1);
                    cnip.ct.Add(label39);
                    cnip.ct.Add(comboBox1);
                    if (cmbLocation.Visible) {
                        cnip.ct.Add(cmbLocation);
                        cnip.ct.Add(label56);
                    }
                } else {
                    cnip = new CNIPrinter(this, 0.9f);
                }


                pds.PrintPage += cnip.print_PrintPage;
                var dialog = new PrintPreviewDialog();
                dialog.Document = pds;
                dialog.FormBorderStyle = FormBorderStyle.Fixed3D;
                dialog.SetBounds(20, 20, Width, Height);
                var printerSettings = admin.getPrinterSettings();
                if (printerSettings != null) {
                    if (pageType == 2)
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapLvl2LV, NORMETOAdmin.DataActionType.Printed,
                            "Printing", "to page");
                    pds.PrinterSettings = printerSettings;
                    pds.DefaultPageSettings = printerSettings.DefaultPageSettings;
                    // admin.getPrintPreview decides between showing the preview dialog and
                    // printing straight to the printer.
                    if (admin.getPrintPreview()) {
                        dialog.ShowDialog();
                    } else {
                        pds.Print();
                    }
                }
            }
            catch (System.Drawing.Printing.InvalidPrinterException exc) {
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Runs when workCompleted enables Print: selects the first employee entry if there is one,
        /// and keeps Print to File enabled in step with Print.
        /// </summary>
        private void button1_EnabledChanged(object sender, EventArgs e)
        {
            if (comboBox1.Items.Count > 0)
                comboBox1.SelectedIndex = 0;
            button3.Enabled = button1.Enabled;
            Refresh();
        }

        /// <summary>
        /// Back from the detail list to the summary: hiding listView1 makes
        /// listView1_VisibleChanged re-enable the employee picker and checkboxes, and in check mode
        /// Display Deposit is shown again.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            cmbLocation.Enabled = true;
            listView1.Visible = false;
            button2.Visible = false;
            if (reptype == repType.checkNum)
                button4.Visible = true;
        }

        /// <summary>
        /// Exports the detail list with its audit wrapper when it is visible, otherwise the summary
        /// list; the mode chooses the file-name stem.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (listView1.Visible)
            {
                Utilities2.printToFile(listView1, ((reptype == repType.miscPayment) ? "misc" : "checknum"), null,
                    alAddWrapLvl2LV);
            }
            else
            {
                Utilities.printToFile(listView2, ((reptype == repType.miscPayment) ? "miscSummary" : "checknumSummary"));
            }
        }

        /// <summary>
        /// Resets listView1 to an empty, column-less, visible list in front of the other controls,
        /// and drops its audit wrapper.
        /// </summary>
        private void clear()
        {
            listView1.Visible = true;
            button2.Visible = true;
            listView1.Columns.Clear();
            alAddWrapLvl2LV = null;
            listView1.Items.Clear();
            listView1.BringToFront();
        }

        /// <summary>
        /// Shared sort handler for all three lists. Clicking the same column twice flips the
        /// direction, while clicking a new column keeps the current direction: after column 2 has
        /// been set descending, a click on column 3 also sorts descending.
        /// </summary>
        private void columnClick(object sender, ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
            {
                ascend = !ascend;
            }
            pop_up = e.Column;
            ((ListView) sender).ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }

        /// <summary>
        /// Rebuilds the summary in listView2 for the current employee, location and payer filters.
        /// It refreshes empids first and, in check mode, rebuilds cats with reload, so only check
        /// numbers inside the current filter become rows. It returns early while cats is null,
        /// which covers events that arrive before workCompleted has built the categories.
        /// </summary>
        private void comboBox1_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (cats == null) return;
            grabEmpIDs();
            if (reptype == repType.checkNum) {
                reload();
            }
            // Slot 0 holds transactions with no matching category, slots 1 to cats.Length hold one
            // category each, and slot cats.Length+1 holds a getBillGroup result of -1, shown as
            // Sales Tax. With two categories, s is 4 and slot 3 is Sales Tax.
            var s = cats.Length + 2;
            var dd = new long[s];
            var ii = new int[s];
            var cnt = new int[s];
            var locid = getLocationID();
            for (var i = 0; i < transP.Length; i++)
            {
                var tp = transP[i];
                if ((locid == 0 || locid == tp.locid) && (empids.Count == 0 || empids.Contains(tp.empid))) {
                    // In misc mode every transaction passes. In check mode a transaction passes if
                    // its field "a" contains "Patient" and Patient Payments is checked, or if it
                    // does not and Insurance Payments is checked.
                    if (reptype != repType.checkNum
                        || (checkPatientPayments.Checked && CNIcomponent.getStrFromXML(tp.xml, "a").Contains("Patient"))
                        || (checkInsPayments.Checked && !CNIcomponent.getStrFromXML(tp.xml, "a").Contains("Patient")))
                    {
                        var num = getBillGroup(tp);
                        if (num == -1) {
                            num = cats.Length + 1;
                        } else if (num != 0 && (num > cats.Length || cats[num - 1] == null)) {
                            num = 0;
                        }
                        // Amounts are accumulated negated, as in addVals.
                        dd[num] -= tp.pat_bal + tp.ins_bal;
                        cnt[num]++;
                    }
                }
            }
            long sum = 0, count = 0;
            listView2.Items.Clear();
            // The None row is added only when its total is non-zero; its last cell, 0, is the
            // group passed to displayLevel1 on double-click.
            if (dd[0] != 0)
            {
                s = 4;
                var items = new string [s];
                items[0] = "None";
                items[1] = cnt[0].ToString();
                items[2] = NORMETOAdmin.displayMoney(dd[0]);
                items[3] = "0";
                listView2.Items.Add(new ListViewItem(items));
            }
            sum += dd[0];
            count += cnt[0];
            for (var i = 1; i < cats.Length + 1; i++)
            {
                if (cats[i - 1] != null)
                {
                    s = 4;
                    var strArray2 = new string[s];
                    strArray2[0] = cats[i - 1];
                    strArray2[1] = cnt[i].ToString();
                    strArray2[2] = NORMETOAdmin.displayMoney(dd[i]);
                    // The fourth cell holds the slot number that listView2_DoubleClick hands to
                    // displayLevel1.
                    strArray2[3] = i.ToString();
                    listView2.Items.Add(new ListViewItem(strArray2));
                }
                sum += dd[i];
                count += cnt[i];
            }
            if (dd[cats.Length + 1] != 0) { 
                s = 4;
                var items = new string [s];
                items[0] = "Sales Tax";
                items[1] = cnt[cats.Length + 1].ToString();
                items[2] = NORMETOAdmin.displayMoney(dd[cats.Length + 1]);
                items[3] = (cats.Length + 1).ToString();
                listView2.Items.Add(new ListViewItem(items));
            }

            s = 4;
            var text1 = new string[s];
            text1[0] = "Total:";
            text1[1] = count.ToString();
            text1[2] = NORMETOAdmin.displayMoney(sum);
            // A value of -1 makes displayLevel1 show every transaction that passes the filters.
            text1[3] = "-1";
            var item2 = new ListViewItem(text1);
            item2.Font = new Font("Arial", 10f, FontStyle.Bold);
            listView2.Items.Add(item2);
        }

        /// <summary>
        /// Shows the detail rows for one summary slot. A billg of -1 takes all slots; otherwise it
        /// takes transactions whose group equals billg, plus any whose group is -1. It applies the
        /// same location, employee and payer filters as the summary, builds rows with addVals and
        /// sets the mode's columns. When any account id was collected, it records an audit entry
        /// for the patient data shown.
        /// </summary>
        private void displayLevel1(int billg)
        {
            // The location picker is locked while the detail list is shown; button2_Click unlocks
            // it.
            cmbLocation.Enabled = false;
            alAddWrapLvl2LV = null;
            listView1.Items.Clear();
            listView1.Visible = true;
            listView1.BringToFront();
            var arr = new System.Collections.ArrayList();
            var locid = getLocationID();
            List<int> acctidList = null;
            for (var i = 0; i < transP.Length; i++)
            {
                var tp = transP[i];
                if (locid == 0 || locid == tp.locid)
                {
                    var num = getBillGroup(tp);
                    if (empids.Count == 0 || empids.Contains(tp.empid)) {
                        if (billg == -1 || num == billg || num == -1 || (billg == 0 && cats[num - 1] == null))
                        {
                            if (reptype != repType.checkNum
                                || (checkPatientPayments.Checked && CNIcomponent.getStrFromXML(tp.xml, "a").Contains("Patient"))
                                || (checkInsPayments.Checked && !CNIcomponent.getStrFromXML(tp.xml, "a").Contains("Patient")))
                            {
                                addVals(arr, tp, ref acctidList);
                            }
                        }
                    }
                }
            }
            listView1.Columns.Clear();
            addColumnHeader("Date", 95, false);
            addColumnHeader("Patient", 100, true);
            addColumnHeader("Invoice", 80, false);
            // The Locid column gets zero width when the setup is not multi-location.
            addColumnHeader("Locid", (admin.multiLocation) ? 40 : 0, false);
            if (reptype == repType.miscPayment) {
                addColumnHeader("Type", 100, true);
                addColumnHeader("Memo", 300, true);
            } else {
                addColumnHeader("Check #/EFT", 100, true);
                addColumnHeader("Type", 300, true);
            }
            addColumnHeader("Amount", 100, false);
            for (var i = 0; i < arr.Count; i++)
            {
                listView1.Items.Add(new ListViewItem((string[]) arr[i]));
            }
            // The audit wrapper is created only when at least one account id was collected;
            // otherwise alAddWrapLvl2LV stays null from the reset above.
            if (ValneVo.NotNullOrEmpty(acctidList)) {
                var alAddWrap = new AuditLog_RecordAction(0, acctidList, false, null, null, "patients", 0,
                    null, NORMETOAdmin.DataType.Patients, NORMETOAdmin.DataViewType.ListView,
                    NORMETOAdmin.DataActionType.Nothing);
                alAddWrap.dataTypeList = new List<NORMETOAdmin.DataType>
                {
                    NORMETOAdmin.DataType.Patients, NORMETOAdmin.DataType.Transactions
                };
                alAddWrap.subDataTypeList = new List<NORMETOAdmin.SubDataType> {NORMETOAdmin.SubDataType.PatientTransactionLV};
                alAddWrap.description = "Patient name and Transaction Data";
                alAddWrapLvl2LV = new AddWrapper(alAddWrap);
                convertAndAdd2(alAddWrapLvl2LV, NORMETOAdmin.DataActionType.Opened, "Displaying", "in list");
            }
            button2.Visible = true;
            // Both handlers are removed before button2_Click is added, so Back has exactly one
            // handler whichever view set it last; removing a handler that is not attached does
            // nothing.
            button2.Click -= button2_Click;
            button2.Click -= this.button2b_Click;
            button2.Click += button2_Click;
            button4.Visible = false;
        }

        /// <summary>
        /// Opens the patient edit screen for the double-clicked detail row. It reads the cell at
        /// index 2 (the invoice cell in rows from both builders) as the second id. It takes the
        /// account id from the cell just past the last column, which both addVals and
        /// cniListView1_DoubleClick append. Only NORMETOException is caught.
        /// </summary>
        private void displayLevel3(object sender, EventArgs e)
        {
            try
            {
                var item = ((ListView) sender).SelectedItems[0];
                var patientid = int.Parse(item.SubItems[2].Text);
                var acctid = int.Parse(item.SubItems[item.ListView.Columns.Count].Text);
                admin.loadMainEH(null,
                    new loadMainEventArgs(Utilities.mwtype.PatientEdit, acctid, patientid, null));
            }
            catch (NORMETOException exc)
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on the background worker thread and only assigns fields. The action codes passed to
        /// getTransP differ by mode, and workCompleted reads the results after this finishes.
        /// </summary>
        public virtual void doWork(object sender, DoWorkEventArgs e)
        {
            var dataactions = new int []{4};
            if (reptype == repType.checkNum) dataactions = new int []{3,2,21}; 
            transP = admin.getTransP(day, eday, dataactions, ref alAddWrapTransP);
            doctors = admin.getAllEmps();
            docGroups = EmployeeGroup.getAllGroupsButOnlyDoctors().ToArray();
            insurances = admin.getInsurances();
        }

        /// <summary>
        /// Returns "None" for 0, the insurance's ToString for a known id, and "NA " plus the id
        /// otherwise; an id of 17 missing from insurances gives "NA 17".
        /// </summary>
        private string getInsName(int insid)
        {
            if (insid == 0) return "None";
            for (var i = 0; i < insurances.Length; i++)
                if (insurances[i].insid == insid)
                    return insurances[i].ToString();
            return "NA " + insid;
        }

        public virtual int getAge(DateTime? date)
        {
            return NORMETOAdmin.getAge(date);
        }

        /// <summary>
        /// Returns the 1-based position in cats of the transaction's category string, or 0 when
        /// none matches. The string is the memo field "2" in misc mode or the check number in check
        /// mode, with null read as "Unknown", the same substitution reload makes. So with cats
        /// {"Unknown","Refund"}, a transaction with no memo gets 1.
        /// </summary>
        public virtual int getBillGroup(TransP temp)
        {
            for (var i = 0; i < cats.Length; i++) {
                string str = CNIcomponent.getStrFromXML(temp.xml, "2");
                if (reptype == repType.checkNum) str = temp.getCheckNum();
                if (str == null) str = "Unknown";
                if (string.Equals(str, cats[i])) return i + 1;
            }
            return 0;
        }

        /// <summary>
        /// Looks up initials among the picker entries from index 1 onward, and returns "NA (id)"
        /// when none matches.
        /// </summary>
        public virtual string getDR_Name(int empid)
        {
            for (var i = 1; i < comboBox1.Items.Count; i++)
                if (empid == ((Employee) comboBox1.Items[i]).empid)
                    return ((Employee) comboBox1.Items[i]).initials;
            return "NA (" + empid + ")";
        }

        /// <summary>
        /// Returns an empty string for 0, the employee's ToString when the id is found in doctors,
        /// and "Unknown " plus the id otherwise.
        /// </summary>
        private string getEmpName(int empid)
        {
            if (empid == 0) return "";
            for (var i = 0; i < doctors.Length; i++)
                if (doctors[i].empid == empid)
                    return doctors[i].ToString();
            return "Unknown " + empid;
        }

        /// <summary>
        /// Returns 1 when the setup is not multi-location or no location is selected, otherwise the
        /// selected location's id. Callers treat a result of 0 as no location filter.
        /// </summary>
        private int getLocationID()
        {
            if (!admin.multiLocation || cmbLocation.SelectedIndex == -1)
                return 1;
            else
                return ((NORMETOLocation) cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_mpr));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label39 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.listView1 = new NORMETOListView();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.listView2 = new NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.label56 = new System.Windows.Forms.Label();
            this.checkInsPayments = new System.Windows.Forms.CheckBox();
            this.checkPatientPayments = new System.Windows.Forms.CheckBox();
            this.button4 = new System.Windows.Forms.Button();
            this.cniListView1 = new NORMETOListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(223, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Misc Report for";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox1.Items.AddRange(new object[] {
            "All"});
            this.comboBox1.Location = new System.Drawing.Point(322, 5);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(248, 27);
            this.comboBox1.TabIndex = 56;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged_1);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Enabled = false;
            this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(576, 8);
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
            this.label39.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.Location = new System.Drawing.Point(4, 2);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(194, 48);
            this.label39.TabIndex = 58;
            this.label39.Text = "Date:";
            // 
            // label43
            // 
            this.label43.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label43.ForeColor = System.Drawing.Color.Red;
            this.label43.Location = new System.Drawing.Point(272, 48);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(248, 23);
            this.label43.TabIndex = 63;
            this.label43.Text = "Gathering Information from Database";
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(8, 64);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(842, 464);
            this.listView1.TabIndex = 64;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Visible = false;
            this.listView1.VisibleChanged += new System.EventHandler(this.listView1_VisibleChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.displayLevel3);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(704, 9);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(120, 23);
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
            this.button3.Location = new System.Drawing.Point(576, 32);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(112, 24);
            this.button3.TabIndex = 78;
            this.button3.Text = "Print to File";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // listView2
            // 
            this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader2});
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.HideSelection = false;
            this.listView2.Location = new System.Drawing.Point(184, 64);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(458, 432);
            this.listView2.TabIndex = 79;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.DoubleClick += new System.EventHandler(this.listView2_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Category";
            this.columnHeader1.Width = 252;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Quantity";
            this.columnHeader3.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Text = "Total";
            this.columnHeader2.Width = 80;
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.Location = new System.Drawing.Point(322, 34);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(248, 24);
            this.cmbLocation.TabIndex = 505;
            this.cmbLocation.Visible = false;

            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(259, 37);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(57, 16);
            this.label56.TabIndex = 506;
            this.label56.Text = "Location";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label56.Visible = false;
            // 
            // checkInsPayments
            // 
            this.checkInsPayments.AutoSize = true;
            this.checkInsPayments.Checked = true;
            this.checkInsPayments.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkInsPayments.Location = new System.Drawing.Point(96, 25);
            this.checkInsPayments.Name = "checkInsPayments";
            this.checkInsPayments.Size = new System.Drawing.Size(146, 20);
            this.checkInsPayments.TabIndex = 507;
            this.checkInsPayments.Text = "Insurance Payments";
            this.checkInsPayments.UseVisualStyleBackColor = true;
            this.checkInsPayments.CheckedChanged += new System.EventHandler(this.checkInsPayments_CheckedChanged);
            // 
            // checkPatientPayments
            // 
            this.checkPatientPayments.AutoSize = true;
            this.checkPatientPayments.Checked = true;
            this.checkPatientPayments.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkPatientPayments.Location = new System.Drawing.Point(96, 42);
            this.checkPatientPayments.Name = "checkPatientPayments";
            this.checkPatientPayments.Size = new System.Drawing.Size(131, 20);
            this.checkPatientPayments.TabIndex = 508;
            this.checkPatientPayments.Text = "Patient Payments";
            this.checkPatientPayments.UseVisualStyleBackColor = true;
            this.checkPatientPayments.CheckedChanged += new System.EventHandler(this.checkPatientPayments_CheckedChanged);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.Navy;
            this.button4.Enabled = false;
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(704, 33);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(120, 23);
            this.button4.TabIndex = 509;
            this.button4.Text = "Display Deposit";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Visible = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // cniListView1
            // 
            this.cniListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cniListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.cniListView1.FullRowSelect = true;
            this.cniListView1.GridLines = true;
            this.cniListView1.HideSelection = false;
            this.cniListView1.Location = new System.Drawing.Point(126, 64);
            this.cniListView1.Name = "cniListView1";
            this.cniListView1.Size = new System.Drawing.Size(603, 464);
            this.cniListView1.TabIndex = 510;
            this.cniListView1.UseCompatibleStateImageBehavior = false;
            this.cniListView1.View = System.Windows.Forms.View.Details;
            this.cniListView1.Visible = false;
            this.cniListView1.DoubleClick += new System.EventHandler(this.cniListView1_DoubleClick);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 252;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Check #";
            this.columnHeader5.Width = 105;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Date";
            this.columnHeader6.Width = 94;
            // 
            // columnHeader7
            // 
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader7.Text = "Total";
            this.columnHeader7.Width = 95;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Navy;
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(8, 40);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(70, 24);
            this.btnRefresh.TabIndex = 511;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // repPage_mpr
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(858, 534);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.cniListView1);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.checkPatientPayments);
            this.Controls.Add(this.checkInsPayments);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.label56);
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "repPage_mpr";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Misc Payment Report";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// While the detail list is visible, the employee picker and payer checkboxes are disabled,
        /// so the summary filters cannot change underneath it.
        /// </summary>
        private void listView1_VisibleChanged(object sender, EventArgs e)
        {
            comboBox1.Enabled = !listView1.Visible;
            checkInsPayments.Enabled = !listView1.Visible;
            checkPatientPayments.Enabled = !listView1.Visible;
        }

        /// <summary>
        /// Passes on the slot number stored in the summary row's fourth cell; the Total row carries
        /// -1.
        /// </summary>
        private void listView2_DoubleClick(object sender, EventArgs e)
        {
            displayLevel1(int.Parse(listView2.SelectedItems[0].SubItems[3].Text));
        }

        /// <summary>
        /// Rebuilds cats as the distinct category strings, in first-seen order, of transactions
        /// inside the current location and employee filters; the payer checkboxes are not applied
        /// here. Null strings become "Unknown". While transP is null nothing happens and cats keeps
        /// its value.
        /// </summary>
        private void reload()
        {
            var al = new List<string>();
            var locid = getLocationID();
            if (transP != null)
            {
                for (var i = 0; i < transP.Length; i++) {
                    if ((locid == 0 || locid == transP[i].locid) && (empids.Count == 0 || empids.Contains(transP[i].empid))) {
                        var non = false;
                        var tp = transP[i];
                        var str = CNIcomponent.getStrFromXML(transP[i].xml, "2");
                        if (reptype == repType.checkNum) str = tp.getCheckNum();
                        if (str == null) str = "Unknown";
                        for (var j = 0; j < al.Count; j++) {
                            if (string.Equals(str, al[j].ToString())) {
                                non = true;
                            }
                        }
                        if (!non) {
                            al.Add(str);
                        }
                    }
                }
                cats = al.ToArray();
            }
        }

        /// <summary>
        /// Starts the background load: doWork runs off the UI thread, and workCompleted is raised
        /// after it finishes.
        /// </summary>
        public virtual void run()
        {
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += doWork;
            backgroundWorker.RunWorkerCompleted += workCompleted;
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Sets visibility on a control and, recursively, on every control it contains.
        /// </summary>
        public static void visible(Control ctrl, bool b)
        {
            ctrl.Visible = b;
            for (var i = 0; i < ctrl.Controls.Count; i++)
            {
                visible(ctrl.Controls[i], b);
            }
        }

        /// <summary>
        /// Fills the pickers once loading is done and starts the first summary. Unless the current
        /// employee is a doctor at security level 1 without permission to view any employee's
        /// report, all doctors and then all doctor groups are added after the designer's "All"
        /// entry. Otherwise only the current employee is listed and "All" is removed, which
        /// restricts the report to that employee. Selecting index 0 fires the summary build, and
        /// enabling Print runs button1_EnabledChanged. Exceptions are swallowed.
        /// </summary>
        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (admin.multiLocation) {
                    cmbLocation.Visible = true;
                    admin.setLocs(cmbLocation, true, false);
                    // The handler is hooked after setLocs, so filling the location box here does
                    // not go through the summary handler.
                    cmbLocation.SelectedIndexChanged += comboBox1_SelectedIndexChanged_1;
                }
                label43.Visible = false;
                if (admin.getSecurityAccess() != 1 || admin.currentEmp.getViewAnyEmployeesReport() ||
                    !admin.currentEmp.doctor)
                {
                    for (var i = 0; i < doctors.Length; i++)
                    {
                        if (doctors[i].doctor)
                        {
                            comboBox1.Items.Add(doctors[i]);
                        }
                    }
                    for (var j = 0; j < docGroups.Length; j++)
                    {
                        comboBox1.Items.Add(docGroups[j]);
                    }
                }
                else
                {
                    comboBox1.Items.Add(admin.currentEmp);
                    comboBox1.Items.RemoveAt(0);
                }
                // cats must exist before the selection below, since the summary handler returns
                // early while it is null.
                reload();
                comboBox1.Enabled = true;
                if (comboBox1.Items.Count > 0)
                    comboBox1.SelectedIndex = 0;
                comboBox1.Focus();
                button4.Enabled = true;
                button1.Enabled = true;
            }
            catch (Exception e1)
            {
            }
        }

        /// <summary>
        /// Keeps at least one payer box checked. Unchecking the last one checks the other box,
        /// whose own handler rebuilds the summary before this handler rebuilds it again.
        /// </summary>
        private void checkInsPayments_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkInsPayments.Checked && !checkPatientPayments.Checked)
                checkPatientPayments.Checked = true;
            comboBox1_SelectedIndexChanged_1(sender, e);
        }

        /// <summary>
        /// Mirror of checkInsPayments_CheckedChanged: unchecking the last box checks Insurance
        /// Payments, which also triggers a rebuild before the one here.
        /// </summary>
        private void checkPatientPayments_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkPatientPayments.Checked && !checkInsPayments.Checked)
                checkInsPayments.Checked = true;
            comboBox1_SelectedIndexChanged_1(sender, e);
        }

        /// <summary>
        /// Shows the deposit list in check mode. It locks the filter controls, rewires Back to
        /// button2b_Click, and groups filtered transactions with depositInfo.add: insurance
        /// payments that share payer, date and check number become one row, while each patient
        /// payment stays its own row. Rows are sorted by depositInfo.CompareTo, and each keeps its
        /// depositInfo in Tag for drill-down. A bold Total row without a Tag closes the list.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            AuditLog_RecordAction.AddWrapper temp = null;

            comboBox1.Enabled = false;
            cmbLocation.Enabled = false;
            checkInsPayments.Enabled = false;
            checkPatientPayments.Enabled = false;
            button2.Visible = true;
            button2.Click -= button2b_Click;
            button2.Click -= button2_Click;
            button2.Click += button2b_Click;
            cniListView1.Visible = true;
            button4.Visible = false;
            grabEmpIDs();
            var locid = getLocationID();
            var dis = new List<depositInfo>();
            for (var i = 0; i < transP.Length; i++)
            {
                var tp = transP[i];
                if ((locid == 0 || locid == tp.locid) && (empids.Count == 0 || empids.Contains(tp.empid)))
                {
                    if (reptype != repType.checkNum
                        || (checkPatientPayments.Checked && CNIcomponent.getStrFromXML(tp.xml, "a").Contains("Patient"))
                        || (checkInsPayments.Checked && !CNIcomponent.getStrFromXML(tp.xml, "a").Contains("Patient")))
                    {
                        depositInfo.add(dis, tp);
                    }
                }
            }
            long total = 0;
            dis.Sort();
            cniListView1.Items.Clear();
            for (var i = 0; i < dis.Count; i++)
            {
                var items = new string[4];
                var name = string.Empty;
                if (dis[i].insid == 0)
                    name = "Patient: " + admin.getPatientName(dis[i].acctid, ref temp);
                else
                    name = getInsName(dis[i].insid);
                items[0] = name;
                items[1] = dis[i].checknum;
                items[2] = NORMETOAdmin.displayDate(dis[i].date);
                items[3] = NORMETOAdmin.displayMoney(dis[i].amount);
                total += dis[i].amount;
                var item = new ListViewItem(items);
                item.Tag = dis[i];
                cniListView1.Items.Add(item);
            }

            var size = 4;
            var text1 = new string[size];
            text1[0] = "Total:";
            text1[1] = "";
            text1[2] = "";
            text1[3] = NORMETOAdmin.displayMoney(total);
            var item2 = new ListViewItem(text1);
            item2.Font = new Font("Arial", 10f, FontStyle.Bold);
            cniListView1.Items.Add(item2);
        }

        /// <summary>
        /// Back from the deposit list: re-enables the filters, hides cniListView1 and shows Display
        /// Deposit again.
        /// </summary>
        private void button2b_Click(object sender, EventArgs e)
        {
            comboBox1.Enabled = true;
            cmbLocation.Enabled = true;
            checkInsPayments.Enabled = true;
            checkPatientPayments.Enabled = true;
            cniListView1.Visible = false;
            button2.Visible = false;
            button4.Visible = true;
        }

        /// <summary>
        /// Drills from a deposit row into its transactions in listView1; rows without a depositInfo
        /// Tag, such as the Total row, are ignored. It hides the deposit list through
        /// button2b_Click, then lists the filtered transactions that match the deposit. For a
        /// patient deposit these are the same account, check number and day; for an insurance
        /// deposit, the same insurance, check number and day. Back is then wired to button2_Click,
        /// which returns to the summary.
        /// </summary>
        private void cniListView1_DoubleClick(object sender, EventArgs e)
        {
            if (cniListView1.SelectedItems.Count == 0 || !(cniListView1.SelectedItems[0].Tag is depositInfo)) return;
            grabEmpIDs();
            var locid = getLocationID();
            var dpinfo = (depositInfo)cniListView1.SelectedItems[0].Tag;
            listView1.Columns.Clear();
            addColumnHeader("Date", 95, false);
            addColumnHeader("Patient", 100, true);
            addColumnHeader("Invoice", 80, false);
            addColumnHeader("Check #/EFT", 100, true);
            addColumnHeader("Amount", 100, false);
            // Reuses the deposit Back handler to hide cniListView1 and re-enable the filters; when
            // listView1 then goes from hidden to visible, listView1_VisibleChanged disables the
            // picker and checkboxes again.
            button2b_Click(null, null);
            listView1.Items.Clear();
            listView1.Visible = true;
            listView1.BringToFront();

            AuditLog_RecordAction.AddWrapper temp = null;
            for (var i = 0; i < transP.Length; i++) {
                var tp = transP[i];
                if ((locid == 0 || locid == tp.locid) && (empids.Count == 0 || empids.Contains(tp.empid))) {
                    if (reptype != repType.checkNum
                        || (checkPatientPayments.Checked && CNIcomponent.getStrFromXML(tp.xml, "a").Contains("Patient"))
                        || (checkInsPayments.Checked && !CNIcomponent.getStrFromXML(tp.xml, "a").Contains("Patient")))
                    {
                        // Each added row carries the account id as a sixth cell past the five
                        // columns, where displayLevel3 looks for it.
                        if ((dpinfo.insid == 0 && dpinfo.acctid == tp.acctid && string.Equals(dpinfo.checknum, tp.getCheckNum()) && DateTime.Compare(dpinfo.date.Value, tp.day.Value) == 0) || 
                            (dpinfo.insid != 0 && dpinfo.insid == tp.insid && string.Equals(dpinfo.checknum, tp.getCheckNum()) && DateTime.Compare(dpinfo.date.Value, tp.day.Value) == 0)) 
                            listView1.Items.Add(new ListViewItem(new string[]
                        {
                            NORMETOAdmin.displayDate(tp.day),
                            admin.getPatientName(tp.acctid, ref temp),
                            tp.invoiceid.ToString(),
                            tp.getCheckNum(),
                            NORMETOAdmin.displayMoney(-(tp.pat_bal + tp.ins_bal)),
                            tp.acctid.ToString()
                        }));
                    }
                }
            }
            button2.Visible = true;
            button2.Click -= button2_Click;
            button2.Click -= button2b_Click;
            button2.Click += button2_Click;
            button4.Visible = false;
        }

        /// <summary>
        /// Replaces empids from the employee picker: one id for an Employee, every id of an
        /// EmployeeGroup, and an empty list (no filter) for anything else, such as the "All" text
        /// entry.
        /// </summary>
        private void grabEmpIDs()
        {
            empids = new List<int>();
            if (comboBox1.SelectedItem is Employee)
            {
                empids.Add(((Employee)comboBox1.SelectedItem).empid);
            }
            else if (comboBox1.SelectedItem is EmployeeGroup)
            {
                foreach (var id in ((EmployeeGroup)comboBox1.SelectedItem).ids)
                {
                    empids.Add(id);
                }
            }
        }

        /// <summary>
        /// One row of the deposit list: the payer (an insurance id, or 0 together with the
        /// patient's account id), the check number, the date and the summed amount.
        /// </summary>
        private class depositInfo : IComparable<depositInfo>
        {
            public int insid;
            public string checknum;
            public DateTime? date;
            public int acctid;
            public long amount;

            public depositInfo(int _insid, string _checknum, DateTime? _date, long _amount, int _acctid)
            {
                insid = _insid;
                checknum = _checknum;
                date = _date;
                amount = _amount;
                acctid = _acctid;
            }

            /// <summary>
            /// Merges a transaction into the deposit list. An insurance transaction adds its
            /// negated balance to an existing entry with the same insurance, date and check number;
            /// because entries are appended only when no match exists, at most one entry matches. A
            /// patient transaction (insid 0) always gets a new entry. Two same-day insurance lines
            /// for id 5 with check 1001, of -300 and -200, give one entry of 500.
            /// </summary>
            public static void add(List<depositInfo> list, TransP tp)
            {
                var found = false;
                if (tp.insid != 0)
                {
                    for (var i = 0; i < list.Count; i++)
                    {
                        if (list[i].insid == tp.insid && list[i].date == tp.day && string.Equals(list[i].checknum, tp.getCheckNum()))
                        {
                            found = true;
                            list[i].amount -= tp.pat_bal + tp.ins_bal;
                        }
                    }
                }
                if (!found) list.Add(new depositInfo(tp.insid, tp.getCheckNum(), tp.day, -(tp.pat_bal + tp.ins_bal), tp.acctid));
            }

            /// <summary>
            /// Orders by insurance id, so patient rows (id 0) come first, then by date, then by
            /// check number; a null other entry sorts before this one.
            /// </summary>
            public int CompareTo(depositInfo compareDI)
            {
                if (compareDI == null) return 1;

                if (insid != compareDI.insid) return insid.CompareTo(compareDI.insid);
                if (date != compareDI.date) return date.Value.CompareTo(compareDI.date.Value);
                if (string.Equals(checknum, compareDI.checknum)) return 0;
                return Comparer<string>.Default.Compare(checknum, compareDI.checknum);
            }
        }

        /// <summary>
        /// Refreshes by opening a new report with the same range and mode, whose constructor shows
        /// it and reloads the data, and then closing this one.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            var repPage = new repPage_mpr(admin, day, eday, reptype);
            this.Close();
        }
    }
}
