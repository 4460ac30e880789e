/*
 * Builds a production totals report for one day or a date range, with money held as whole
 * hundredths that displayMoneyAccount prints with two decimals. The constructor either starts
 * run(), where doWork loads transactions, payments, bill codes, insurers and employees on a
 * BackgroundWorker, or calls doWork and workCompleted directly; workCompleted fills the employee
 * and location pickers and selects the first entry. Selecting an entry calls
 * comboBox1_SelectedIndexChanged, which rebuilds panel1 as positioned labels and link labels and
 * fills cachedData, a parallel text table used for CSV export. Clicking a link passes its Tag
 * string to the display handlers, which fill listView1 with detail rows and write audit-log
 * entries. The type field set by doWork (0 single day, 1 range inside one month, 2 year to date, 3
 * range across years) drives every date filter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using normeto.libs;
using System.Drawing.Printing;
using System.IO;
using Callaren;
using normeto.opti.utilities;
using System.ComponentModel;
using static normeto.libs.NORMETOAdmin;
using static normeto.opti.utilities.CrystalGUI;

namespace Insight3 {
    /// <summary>
    /// Summary description for repPage_dp.
    /// </summary>
    public class repPage_dp : Form {
        /// <summary>
        /// Sort direction for the detail list; columnClick flips it when the same column is clicked
        /// twice in a row.
        /// </summary>
        public bool ascend;
        /// <summary>
        /// Entries have the form "id,name" and are parsed by splitting at the first comma. doWork
        /// appends "-4,Missing" and "-3,Sales Tax", so index Length - 2 is always the Missing row
        /// that getBillGroupNum falls back to.
        /// </summary>
        public String[] bgroups;
        /// <summary>
        /// Billing codes searched by getBillGroup to map a transaction's code to its group id.
        /// </summary>
        public Billing[] bills;
        private Button btnPrintToFile;
        private Button button1;
        private Button button2;
        private Button button4;
        /// <summary>
        /// One list per report column, and column 0 holds the row captions. There are five lists,
        /// or seven when Link Payments is checked. btnPrintToFile_Click writes the lists out row by
        /// row as CSV when the summary is showing.
        /// </summary>
        private List<string>[] cachedData;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ComboBox comboBox1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components;
        /// <summary>
        /// Start of the report period, with the time part removed in the constructor.
        /// </summary>
        private DateTime? day;
        public Employee[] doctors;
        /// <summary>
        /// Employee groups offered in comboBox1 next to the individual employees.
        /// </summary>
        public List<NORMETOGroupItem> doctorGroups;
        /// <summary>
        /// End of the period, or null. Types 1 and 2 dereference it in every date comparison.
        /// </summary>
        public DateTime? eday;
        /// <summary>
        /// Employee ids taken from the current selection. An empty list means the report is not
        /// filtered by employee.
        /// </summary>
        public List<int> empids;
        private GroupBox groupBox1;
        /// <summary>
        /// Insurer records searched by getInsName.
        /// </summary>
        public Insurance[] ins;
        private Label label1;
        private Label label39;
        private Label label43;
        private RadioButton linkAll;
        private RadioButton linkDisc;
        private CheckBox linkedPayments;
        private RadioButton linkReturn;
        private RadioButton linkWO;
        private NORMETOListView listView1;
        private NORMETOAdmin admin;
        /// <summary>
        /// Bill group ids seen in the loaded transactions but absent from bgroups. getAmount folds
        /// them into the -4 request. The list only grows across rebuilds.
        /// </summary>
        public List<int> missingCats;
        /// <summary>
        /// Caption for the wide-range column. It is "MTD Amount" by default and becomes "YTD
        /// Totals" when doWork chooses type 2. It is also the prefix of the detail caption for
        /// every link in that column.
        /// </summary>
        public String mtd;
        private Panel panel1;
        public TransP[] pays;
        /// <summary>
        /// Audit-log wrapper returned with the payments by admin.getTransP. It is reused when
        /// printing, exporting and listing details.
        /// </summary>
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapPays;
        /// <summary>
        /// Index of the column last sorted in the detail list, or -1 before any click.
        /// </summary>
        public int pop_up;
        public Trans[] trans;
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapTrans;
        private CheckBox ReturnsInProduction;
        private ColumnHeader columnHeader11;
        private Label label74;
        private Panel panelLoc;
        private RadioButton invloc;
        private RadioButton payLoc;
        public Label label2;
        private CheckBox comparePrevYear;
        /// <summary>
        /// Report mode chosen by doWork: 0 single day, 1 range inside one month, 2 year to date, 3
        /// range spanning years. Each filter compares it to decide whether a record belongs to the
        /// narrow column.
        /// </summary>
        public int type;
        private ComboBox cmbLocation;
        private Button btnRefresh;
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapPatient;
        /// <summary>
        /// day must have a value because it is dereferenced at once. When show is true, loading
        /// happens on a background worker and the form appears at once. Otherwise doWork and
        /// workCompleted run on the calling thread and the form is never shown here.
        /// </summary>
        public repPage_dp(NORMETOAdmin _admin, DateTime? day, DateTime? eday, bool show) {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.components = null;
            this.pop_up = -1;
            this.ascend = true;
            type = 0;
            mtd = "MTD Amount";
            missingCats = null;
            admin = _admin;
            // Time of day is removed so that later comparisons against .Date values match whole
            // days.
            this.day = day.Value.Date;
            if (eday != null)
                this.eday = eday.Value.Date;

            InitializeComponent();
            updateGUIcolors(this);
            Text = "Production Totals";

            // A range caption is used only when the end date exists and differs from the start
            // date. Otherwise the label shows a single date.
            if (eday != null && !eday.Equals(day))
                label39.Text = "Dates: " + NORMETOAdmin.displayDate(day) + "-\r\n" + NORMETOAdmin.displayDate(eday);
            else
                label39.Text = "Date: " + NORMETOAdmin.displayDate(day);

            // With security access level 1 and nobody signed in, the constructor returns early.
            // Nothing is loaded and the form is not shown, but the object still exists.
            if (admin.getSecurityAccess() == 1 && admin.currentEmp == null) {
                MessageBox.Show("Please sign in, then try running this report again.", "Must Be Signed-In");
                return;
            }

            // The background path leaves the form disabled until workCompleted enables it again.
            if (show) {
                run();
                Show();
            } else {
                // The synchronous path passes nulls for sender and event args; doWork and
                // workCompleted do not read them.
                Enabled = false;
                doWork(null, null);
                workCompleted(null, null);
            }
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Looks up a summary control by its Name, which writeLinkLabelText sets (for example
        /// "proTotal", "retToday" or "cat" plus a group id), and parses its text as money. A
        /// missing control shows a message and yields 0.
        /// </summary>
        public long getVal(String name) {
            Control con = panel1.Controls[name];
            if (con == null) {
                MessageBox.Show("Missing Field " + name);
                return 0;
            } else
                return NORMETOAdmin.getMoneyValue(con.Text);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Accumulates patient, insurance and fee sums for one key. Transactions use the bill group
        /// id as the key; payments use the payment type.
        /// </summary>
        private class BillCatItems {
            public int bgroup;
            public long ins;
            public long fee;
            public long pat;

            public BillCatItems(int _bgroup, long _pat, long _ins, long _fee) {
                bgroup = _bgroup;
                pat = _pat;
                ins = _ins;
                fee = _fee;
            }
        }

        /// <summary>
        /// Orders string arrays by their first element with culture-aware string.Compare. It sorts
        /// the credit-card rows by card name before they are drawn.
        /// </summary>
        public class compareFirstItem : IComparer {
            public compareFirstItem() {
            }

            public virtual int Compare(object a, object b) {
                string[] s1 = (string[])a;
                string[] s2 = (string[])b;
                return string.Compare(s1[0], s2[0]);
            }
        }
        /// <summary>
        /// Tells getAmount which of the three BillCatItems sums to return.
        /// </summary>
        enum Amount { patient, insurance, fee};
        /// <summary>
        /// Column indexes into each splitArr row. The row length is the member count of this enum,
        /// seven.
        /// </summary>
        public enum SPRcols { Billed, Discount, WriteOff, Returns, Misc, Income, Appied};

        /// <summary>
        /// Adds a non-void transaction to the list under its bill group, merging with an existing
        /// entry for that group. For example, two charges in group 2 with patient balances 1000 and
        /// 500 leave one entry with pat 1500. The fee sum stays 0 for transactions.
        /// </summary>
        public virtual void addTrans(Trans t, ArrayList al) {
            var bgroup = getBillGroup(t.bc);
            if (!t.isVoid()) {
                // While returns are kept out of production, a return is moved off its own group. A
                // sales-tax return (group -3) goes to -6 and any other return goes to -5, which
                // feed the "Returns Sales Tax" and "Returns" rows.
                if (!ReturnsInProduction.Checked && t.isReturn()) {
                    if (bgroup == -3) {
                        bgroup = -6;
                    } else if (bgroup != -3) {
                        bgroup = -5;
                    }
                }
                for (var i = 0; i < al.Count; i++) {
                    var temp = (BillCatItems)al[i];
                    if (temp.bgroup == bgroup) {
                        temp.pat += t.pat_bal;
                        temp.ins += t.ins_bal;
                        return;
                    }
                }

                al.Add(new BillCatItems(bgroup, t.pat_bal, t.ins_bal, 0));
            }
        }
        /// <summary>
        /// Merges a payment into the list under its payment type, which is unlike addTrans's
        /// bill-group key. This is why later getAmount calls on al3 and al4 pass payment type
        /// numbers. Only payments contribute fees.
        /// </summary>
        public virtual void addTransP(TransP t, ArrayList al) {
            for (var i = 0; i < al.Count; i++) {
                var temp = (BillCatItems)al[i];
                if (temp.bgroup == t.type) {
                    temp.pat += t.pat_bal;
                    temp.ins += t.ins_bal;
                    temp.fee += t.getFees();
                    return;
                }
            }

            al.Add(new BillCatItems(t.type, t.pat_bal, t.ins_bal, t.getFees()));
        }

        /// <summary>
        /// Exports whichever view is showing. Detail rows go through Utilities2.printToFile with
        /// the three audit wrappers. The summary becomes a CSV built from cachedData. The default
        /// name is the start date, plus the end date after a dash when one exists.
        /// </summary>
        private void btnPrintToFile_Click(object sender, EventArgs e) {
            var s = "";
            string s2 = "";
            var date = day.Value;
            if (eday != null)
                s2 = "-" + eday.Value.ToString("MM_dd_yyy");

            s = "ProductionReport-" + date.ToString("MM_dd_yyyy") + s2;

            if (listView1.Visible) {
                List<normeto.libs.AuditLog_RecordAction.AddWrapper> l = null;
                normeto.opti.utilities.ValneVo.Add(ref l, alAddWrapPatient);
                normeto.opti.utilities.ValneVo.Add(ref l, alAddWrapPays);
                normeto.opti.utilities.ValneVo.Add(ref l, alAddWrapTrans);

                Utilities2.printToFile(listView1, s, null, l);

            } else {
                var sb = new StringBuilder();
                // Column 0 sets the row count. A shorter column leaves an empty cell, and each
                // value passes through validateStrCSV. With five columns every row has four
                // separating commas and no trailing one.
                for (var i = 0; i < cachedData[0].Count; i++) {
                    for (var k = 0; k < cachedData.Length; k++) {
                        if (cachedData[k].Count > i)
                            sb.Append(normeto.opti.utilities.Utilities.validateStrCSV(cachedData[k][i]));
                        if (k != cachedData.Length - 1) {
                            sb.Append(",");
                        }
                    }
                    sb.AppendLine();
                }

                var sfd = new SaveFileDialog();
                sfd.AddExtension = true;
                sfd.FileName = s + ".csv";
                // The file is written only when the user confirms the dialog; cancelling discards
                // the built text.
                if (sfd.ShowDialog().Equals(DialogResult.OK)) {
                    var sw = new StreamWriter(sfd.FileName);
                    sw.Write(sb);
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Prints the visible view, through CNIPrinter for the detail list or recPage_print for the
        /// summary. Scroll positions go back to the origin, and the link option controls are hidden
        /// while printing. Both controls are restored afterwards, even if printing throws, because
        /// the exceptions are caught.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            try {
                panel1.AutoScrollPosition = new Point(0, 0);
                AutoScrollPosition = new Point(0, 0);
                PrintDocument pd = new PrintDocument();
                PrintPreviewDialog ppd = new PrintPreviewDialog();
                linkedPayments.Visible = false;
                groupBox1.Visible = false;

                if (listView1.Visible) {
                    var cnp = new CNIPrinter(this, 0.9f);
                    pd.PrintPage += new PrintPageEventHandler(cnp.print_PrintPage);

                } else {
                    var recp = new recPage_print(this, "", "", "", "", 0.9f, null, 20, 50, null, null);
                    pd.PrintPage += new PrintPageEventHandler(recp.PrintPage);
                }
                ppd.Document = pd;
                ppd.FormBorderStyle = FormBorderStyle.Fixed3D;
                ppd.SetBounds(20, 20, Width, Height);
                var ps = admin.getPrinterSettings();
                // Without printer settings from admin nothing is printed or previewed.
                if (ps != null) {
                    // Print audit entries are written only for the detail list, the view that
                    // shows patient names.
                    if (listView1.Visible) {
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapPatient, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapPays, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapTrans, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    }
                    pd.PrinterSettings = ps;
                    pd.DefaultPageSettings = ps.DefaultPageSettings;
                    // The seven-column layout reaches to x 1000, so it is printed in landscape.
                    if (linkedPayments.Checked)
                        pd.DefaultPageSettings.Landscape = true;
                    CNIPrinter.FixFPU();
                    // The admin setting decides between an on-screen preview and sending straight
                    // to the printer.
                    if (admin.getPrintPreview()) {
                        ppd.ShowDialog();
                    } else {
                        pd.Print();
                    }
                }
            } catch (InvalidPrinterException) {
                normeto.opti.utilities.Utilities.showInvalidPrinterMessageBox();

            } catch (Exception) {
            }
            linkedPayments.Visible = true;
            groupBox1.Visible = linkedPayments.Checked;
        }

        /// <summary>
        /// Hiding the list raises listView1_VisibleChanged, which shows panel1 again and hides this
        /// button.
        /// </summary>
        private void button2_Click(object sender, EventArgs e) {
            label43.Text = "";
            listView1.Visible = false;
        }

        private void button4_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// A location change rebuilds the whole summary with the new filter.
        /// </summary>
        private void cmbLocation_SelectedIndexChanged(object sender, EventArgs e) {
            comboBox1_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Expects the last item to be the totals row that displayLVBoth appends. It takes that row
        /// out, sorts the rest and puts it back at the bottom. Assigning ListViewItemSorter sorts
        /// immediately; clearing it afterwards stops the re-added totals row from being sorted in.
        /// </summary>
        public virtual void columnClick(object sender, ColumnClickEventArgs e) {
            var lv1 = (ListView)sender;
            var li = lv1.Items[lv1.Items.Count - 1];
            lv1.Items.Remove(li);
            if (pop_up == e.Column) {
                ascend = !ascend;
            }
            pop_up = e.Column;
            lv1.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
            lv1.ListViewItemSorter = null;
            lv1.Items.Add(li);
        }

        /// <summary>
        /// Rebuilds the whole summary from the loaded trans and pays arrays using the current
        /// employee, location, returns and link options. panel1 gets labels and links positioned by
        /// fixed x values and a running y, and cachedData gets the same text. The y and amount of
        /// each row are kept so percentages can be drawn in a later pass.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            // Guards against events that arrive while the form is being torn down.
            if (IsDisposed || Disposing)
                return;

            groupBox1.Visible = linkedPayments.Checked;

            // If the detail list is showing, the view returns to the summary before rebuilding it.
            if (button2.Visible) {
                button2_Click(null, null);
            }

            empids = getEmpids();
            // Every control on panel1 is removed; nothing from the previous build is kept.
            panel1.Controls.Clear();
            var y = 20;
            const int ydif = 20;
            const int x = 20;
            // x1 and x3 are the right edges of the period and wide-range amounts; x2 and x4 are
            // the right edges of their percentage columns.
            const int x1 = 500;
            const int x2 = 580;
            const int x3 = 700;
            const int x4 = 780;
            var payment = linkedPayments.Checked;
            var cols = 5;
            if (payment)
                cols = 7;
            // Lists 5 and 6 are created only in linked mode, and only that mode writes to them.
            cachedData = new List<String>[cols];

            cachedData[0] = new List<String>();
            cachedData[0].Add("Fee by Production Group");
            cachedData[1] = new List<String>();
            cachedData[1].Add("Today's Amount");
            cachedData[2] = new List<String>();
            cachedData[2].Add("% of Total");
            cachedData[3] = new List<String>();
            cachedData[3].Add(mtd);
            cachedData[4] = new List<String>();
            cachedData[4].Add("% of Total");

            writeColHeader(cachedData[0][0], new System.Drawing.Point(3, 10));
            writeColHeader(cachedData[1][0], new System.Drawing.Point(386, 10));
            writeColHeader(cachedData[2][0], new System.Drawing.Point(517, 10));
            writeColHeader(cachedData[3][0], new System.Drawing.Point(614, 10));
            writeColHeader(cachedData[4][0], new System.Drawing.Point(736, 10));

            if (payment) {
                cachedData[5] = new List<String>();
                cachedData[5].Add("Adjustments");
                cachedData[6] = new List<String>();
                cachedData[6].Add("Totals");
            }
            // Four accumulators for return balances, filled in the loop below.
            long pattot = 0;
            long pattot2 = 0;
            long insret = 0;
            long insret2 = 0;
            // al collects transactions in the report period and al2 collects every transaction in
            // the loaded range. Both are keyed by bill group.
            var al = new ArrayList();
            var al2 = new ArrayList();
            // A location list containing 0 means no location filter.
            var LocationID = getLocationID();
            // For payments, payLoc filters on the payment's own location and invloc on the
            // invoice's location. Transactions always filter on locid.
            var type2 = payLoc.Checked;
            var type3 = invloc.Checked;
            for (var i = 0; i < trans.Length; i++) {
                {
                    // Only non-void transactions from the selected employees and locations count.
                    // Every such transaction goes into the wide-range list.
                    if ((empids.Count == 0 || empids.Contains(trans[i].in_empid)) && !trans[i].isVoid() && (LocationID.Contains(0) || LocationID.Contains(trans[i].locid))) {
                        addTrans(trans[i], al2);
                        if (!ReturnsInProduction.Checked && trans[i].isReturn()) {
                            pattot2 += trans[i].pat_bal;
                            insret2 += trans[i].ins_bal;
                        }
                        // Type 0 matches on the same calendar day. Types 1 and 2 match when day <=
                        // invoice date <= eday, with both ends included. Type 3 matches nothing
                        // here.
                        if (this.type == 0 && trans[i].invoicedt.Value.ToString("MM/dd/yyyy").Equals(day.Value.ToString("MM/dd/yyyy"))
                            || ((this.type == 1 || this.type == 2) && (DateTime.Compare(trans[i].invoicedt.Value.Date, day.Value.Date) != -1) && (DateTime.Compare(trans[i].invoicedt.Value.Date, eday.Value.Date) != 1))) {
                            addTrans(trans[i], al);
                            if (!ReturnsInProduction.Checked && trans[i].isReturn()) {
                                pattot += trans[i].pat_bal;
                                insret += trans[i].ins_bal;
                            }
                        }
                    }

                }
            }
            // In type 3 the period is the whole loaded range, so both columns use the same list.
            if (this.type == 3) {
                al = al2;
            }
            // Finds transaction groups that bgroups does not list, skipping the synthetic return
            // groups -5 and -6 and group 8, which have rows of their own. These missing groups are
            // then counted under the -4 (Missing) row.
            for (var i = 0; i < al2.Count; i++) {
                var bitems = (BillCatItems)al2[i];
                if (bitems.bgroup != -5 && bitems.bgroup != -6 && bitems.bgroup != 8) {
                    var found = false;
                    for (var j = 0; j < bgroups.Length; j++) {
                        // Each bgroups entry must contain a comma with an integer before it;
                        // otherwise Substring or int.Parse throws.
                        var bgroup = int.Parse(bgroups[j].Substring(0, bgroups[j].IndexOf(',')));
                        if (bitems.bgroup == bgroup) {
                            found = true;
                            break;
                        }
                    }
                    if (!found) {
                        if (missingCats == null) {
                            missingCats = new List<int>();
                        }
                        if (!missingCats.Contains(bitems.bgroup)) {
                            missingCats.Add(bitems.bgroup);
                        }
                    }

                }
            }
            // al3 holds the period's payments and al4 the whole loaded range, both keyed by
            // payment type.
            var al3 = new ArrayList();
            var al4 = new ArrayList();
            for (var i = 0; i < pays.Length; i++) {
                if ((empids.Count == 0 || empids.Contains(pays[i].empid)) && (LocationID.Contains(0) || (type2 && LocationID.Contains(pays[i].locid)) || (type3 && LocationID.Contains(pays[i].invoicelocid)))) {
                    addTransP(pays[i], al4);
                    // The same period test as for transactions, applied to the payment day.
                    if (this.type == 0 && pays[i].day.Value.ToString("MM/dd/yyyy").Equals(day.Value.ToString("MM/dd/yyyy"))) {
                        addTransP(pays[i], al3);
                    } else if (((this.type == 1 || this.type == 2) && (DateTime.Compare(pays[i].day.Value.Date, day.Value.Date) != -1) && (DateTime.Compare(pays[i].day.Value.Date, eday.Value.Date) != 1))) {
                        addTransP(pays[i], al3);
                    }

                }
            }
            if (this.type == 3) {
                al3 = al4;
            }
            // Summary rows start at y 30 below the headers, which sit at y 10, and each row moves
            // down by ydif.
            var ydif2 = 30;
            long intot = 0;
            long instot = 0;
            long coltotal2 = 0;
            long instot2 = 0;
            var totals = new List<long[]>();
            var totals2 = new List<long[]>();
            // Draws one production row per bill group in bgroups order. Groups -6, -5 and 8 are
            // skipped here because their amounts appear in the adjustment rows further down.
            for (var i = 0; i < bgroups.Length; i++) {
                {
                    var amt = 0L;
                    var amt2 = 0L;
                    var bgroup = -1;
                    var bgname = bgroups[i].Substring(bgroups[i].IndexOf(',') + 1);
                    bgroup = int.Parse(bgroups[i].Substring(0, bgroups[i].IndexOf(',')));
                    if (bgroup != -6 && bgroup != -5 && bgroup != 8) {
                        writeLabelText(bgname, new System.Drawing.Point(20, ydif2), ContentAlignment.MiddleLeft);
                        cachedData[0].Add(bgname);
                        // The true flag asks for the patient sum and false for the insurance sum;
                        // the displayed amount is their total.
                        amt = getAmount(bgroup, al, true);
                        amt2 = getAmount(bgroup, al, false);
                        intot += amt;
                        instot += amt2;
                        cachedData[1].Add(displayMoneyAccount(amt + amt2));
                        // The link's Tag carries the group id for displayDayCat, and its Name
                        // "cat" plus the id lets getVal find it.
                        writeLinkLabelText(displayMoneyAccount(amt + amt2), new System.Drawing.Point(x1, ydif2), bgroup.ToString(), displayDayCat, bgname, "cat" + bgroup.ToString());
                        // Each entry is {amount, y}, so the percentage pass can place its text on
                        // the same row.
                        totals.Add(new long[2] {
							amt + amt2, ydif2
						});
                        amt = getAmount(bgroup, al2, true);
                        amt2 = getAmount(bgroup, al2, false);
                        coltotal2 += amt;
                        instot2 += amt2;
                        cachedData[3].Add(displayMoneyAccount(amt + amt2));
                        writeLinkLabelText(displayMoneyAccount(amt + amt2), new System.Drawing.Point(x3, ydif2), bgroup.ToString(), displayMonCat, bgname);
                        totals2.Add(new long[2] {
							amt + amt2, ydif2
						});
                        ydif2 += ydif;
                    }
                }
            }
            // Payment type 20 is added to the production totals as a finance charge. Its row
            // appears only when one of the four sums is nonzero.
            var lamt = getAmount(20, al3, true);
            var lamt2 = getAmount(20, al4, true);
            var lamt3 = getAmount(20, al3, false);
            var lamt4 = getAmount(20, al4, false);

            intot += lamt;
            coltotal2 += lamt2;
            instot += lamt3;
            instot2 += lamt4;

            // Remembers that the extra row was drawn, so the linked-payments block can leave the
            // same gap.
            var flag = false;
            if (lamt4 != 0 || lamt2 != 0 || lamt3 != 0 || lamt != 0) {
                flag = true;
                writeLabelText("Finance Charge", new System.Drawing.Point(x, ydif2), ContentAlignment.MiddleLeft);

                cachedData[0].Add("Finance Charge");
                cachedData[1].Add(displayMoneyAccount(lamt + lamt3));
                cachedData[3].Add(displayMoneyAccount(lamt2 + lamt4));

                // In the Tag, a star marks a payment type for displayDayBoth; an unmarked number
                // would be read as a bill group.
                writeLinkLabelText(displayMoneyAccount(lamt + lamt3), new System.Drawing.Point(x1, ydif2), "*20", displayDayBoth, "Finance Charge");
                writeLinkLabelText(displayMoneyAccount(lamt2 + lamt4), new System.Drawing.Point(x3, ydif2), "*20", displayMonBoth, "Finance Charge");

                totals.Add(new long[2] {
					lamt + lamt3, ydif2
				});
                totals2.Add(new long[2] {
					lamt2 + lamt4, ydif2
				});
                ydif2 += ydif;
            }

            writeLabelText("Totals", new System.Drawing.Point(320, ydif2), ContentAlignment.MiddleLeft);

            // total is the production for the period, patient plus insurance, including any
            // finance charge.
            var total = intot + instot;
            writeLabelText("Pat Total: " + NORMETOAdmin.displayMoney(intot, false), new System.Drawing.Point(2 * x, ydif2), ContentAlignment.MiddleLeft);
            writeLabelText("Ins Total: " + NORMETOAdmin.displayMoney(instot, false), new System.Drawing.Point(10 * x, ydif2), ContentAlignment.MiddleLeft);

            cachedData[0].Add("Pat Total:" + NORMETOAdmin.displayMoney(intot, false) + "     Ins Total: " + NORMETOAdmin.displayMoney(instot, false) + "     Totals");
            // The Tag "-1" asks displayLV for every bill group except 8.
            writeLinkLabelText(displayMoneyAccount(total), new System.Drawing.Point(x1, ydif2), "-1", displayDayCat, "Totals", "proTotal");

            cachedData[1].Add(displayMoneyAccount(total));
            var total2 = coltotal2 + instot2;
            totals.Add(new long[2] {
				total, ydif2
			});
            totals2.Add(new long[2] {
				total2, ydif2
			});
            writeLinkLabelText(displayMoneyAccount(total2), new System.Drawing.Point(x3, ydif2), "-1", displayMonCat, "Totals");
            cachedData[3].Add(displayMoneyAccount(total2));
            ydif2 += ydif;
            // temp[0] * 10000 / total gives hundredths of a percent, and displayMoneyAccount adds
            // the decimal point. For example, 2500 of 10000 gives 2500, shown as "25.00", and the
            // Totals row itself gives "100.00". A zero amount or zero total gets no label, which
            // also avoids dividing by zero. Integer division truncates.
            for (var i = 0; i < totals.Count; i++) {
                {
                    var temp = (long[])totals[i];
                    if (temp[0] != 0 && total != 0) {
                        writeLabelText(displayMoneyAccount(temp[0] * 10000L / total), new System.Drawing.Point(x2, (int)temp[1]), ContentAlignment.MiddleRight);
                        cachedData[2].Add(displayMoneyAccount(temp[0] * 10000L / total));
                    } else {
                        cachedData[2].Add("");
                    }
                }
            }
            for (var i = 0; i < totals2.Count; i++) {
                {
                    var temp = (long[])totals2[i];
                    if (temp[0] != 0 && total2 != 0) {
                        writeLabelText(displayMoneyAccount(temp[0] * 10000L / total2), new System.Drawing.Point(x4, (int)temp[1]), ContentAlignment.MiddleRight);
                        cachedData[4].Add(displayMoneyAccount(temp[0] * 10000L / total2));
                    } else {
                        cachedData[4].Add("");
                    }
                }
            }
            cachedData[2].Add("");
            cachedData[4].Add("");

            // The adjustment section lists discounts, write-offs, misc, returns, returns sales tax
            // and bad checks. Each row has a period and a wide-range amount.
            writeColHeader("Discounts, WriteOffs, Misc, Returns, Returns Sales Tax, Bad Checks", new System.Drawing.Point(3, ydif2));
            cachedData[0].Add("Discounts   WriteOffs   Misc   Returns   Returns Sales   Tax   Bad Checks");
            cachedData[1].Add("");
            cachedData[2].Add("");
            cachedData[3].Add("");
            cachedData[4].Add("");
            ydif2 += ydif;
            writeLabelText("Discounts", new System.Drawing.Point(x, ydif2), ContentAlignment.MiddleLeft);
            cachedData[0].Add("Discounts");
            // amt3 and amt5 are the period's patient and insurance adjustment sums; amt4 and amt6
            // are the same for the wide range.
            var amt3 = 0L;
            var amt4 = 0L;
            var amt5 = 0L;
            var amt6 = 0L;
            // Discounts combine bill group 8 from the transaction lists with payment type 5 from
            // the payment lists. The Tag "8,*5" asks displayDayBoth for both kinds of record.
            var temp2 = getAmount(8, al, true) + getAmount(5, al3, true);
            var temp3 = getAmount(8, al2, true) + getAmount(5, al4, true);
            var temp4 = getAmount(8, al, false) + getAmount(5, al3, false);
            var temp5 = getAmount(8, al2, false) + getAmount(5, al4, false);

            amt3 += temp2;
            amt4 += temp3;
            amt5 += temp4;
            amt6 += temp5;

            writeLinkLabelText(displayMoneyAccount(temp2 + temp4), new System.Drawing.Point(x1, ydif2), "8,*5", displayDayBoth, "Discounts");
            writeLinkLabelText(displayMoneyAccount(temp3 + temp5), new System.Drawing.Point(x3, ydif2), "8,*5", displayMonBoth, "Discounts");
            cachedData[1].Add(displayMoneyAccount(temp2 + temp4));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(temp3 + temp5));
            cachedData[4].Add("");

            ydif2 += ydif;
            // Write-offs are payment type 7. A Tag without a comma makes displayDayPCat list a
            // single payment type.
            var temp6 = getAmount(7, al3, true);
            var temp7 = getAmount(7, al4, true);
            var temp8 = getAmount(7, al3, false);
            var temp9 = getAmount(7, al4, false);

            writeLabelText("WriteOffs", new System.Drawing.Point(x, ydif2), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(temp6 + temp8), new System.Drawing.Point(x1, ydif2), "7", displayDayPCat, "WriteOffs");
            writeLinkLabelText(displayMoneyAccount(temp7 + temp9), new System.Drawing.Point(x3, ydif2), "7", displayMonPCat, "WriteOffs");
            cachedData[0].Add("WriteOffs");
            cachedData[1].Add(displayMoneyAccount(temp6 + temp8));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(temp7 + temp9));
            cachedData[4].Add("");

            amt3 += temp6;
            amt4 += temp7;
            amt5 += temp8;
            amt6 += temp9;
            ydif2 += ydif;

            // Misc adjustments come from payment type 4.
            var temp10 = getAmount(4, al3, true);
            var temp11 = getAmount(4, al4, true);
            var temp12 = getAmount(4, al3, false);
            var temp13 = getAmount(4, al4, false);

            writeLabelText("Misc", new System.Drawing.Point(x, ydif2), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(temp10 + temp12), new System.Drawing.Point(x1, ydif2), "4", displayDayPCat, "Misc");
            writeLinkLabelText(displayMoneyAccount(temp11 + temp13), new System.Drawing.Point(x3, ydif2), "4", displayMonPCat, "Misc");
            cachedData[0].Add("Misc");
            cachedData[1].Add(displayMoneyAccount(temp10 + temp12));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(temp11 + temp13));
            cachedData[4].Add("");

            amt3 += temp10;
            amt5 += temp12;
            amt4 += temp11;
            amt6 += temp13;
            ydif2 += ydif;
            // Group -5 exists only when addTrans moved returns out of production, so this row
            // stays at zero when Returns In Production is checked.
            var temp14 = getAmount(-5, al, true);
            var temp15 = getAmount(-5, al2, true);
            var temp16 = getAmount(-5, al, false);
            var temp17 = getAmount(-5, al2, false);

            writeLabelText("Returns", new System.Drawing.Point(x, ydif2), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(temp14 + temp16), new System.Drawing.Point(x1, ydif2), "-5", displayDayCat, "Returns", "retToday");
            writeLinkLabelText(displayMoneyAccount(temp15 + temp17), new System.Drawing.Point(x3, ydif2), "-5", displayMonCat, "Returns", "retTot");
            cachedData[0].Add("Returns");
            cachedData[1].Add(displayMoneyAccount(temp14 + temp16));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(temp15 + temp17));
            cachedData[4].Add("");

            amt3 += temp14;
            amt5 += temp16;
            amt4 += temp15;
            amt6 += temp17;
            ydif2 += ydif;

            var temp18 = getAmount(-6, al, true);
            var temp19 = getAmount(-6, al2, true);
            var temp20 = getAmount(-6, al, false);
            var temp21 = getAmount(-6, al2, false);

            // The returns sales-tax row is drawn, and added into the adjustment totals, only when
            // one of its four sums is nonzero.
            if (temp20 != 0 || temp18 != 0 || temp21 != 0 || temp19 != 0) {
                writeLabelText("Returns Sales Tax", new System.Drawing.Point(x, ydif2), ContentAlignment.MiddleLeft);
                writeLinkLabelText(displayMoneyAccount(temp18 + temp20), new System.Drawing.Point(x1, ydif2), "-6", displayDayCat, "Returns Sales Tax", "retSalesTaxToday");
                writeLinkLabelText(displayMoneyAccount(temp19 + temp21), new System.Drawing.Point(x3, ydif2), "-6", displayMonCat, "Returns Sales Tax");
                cachedData[0].Add("Returns Sales Tax");
                cachedData[1].Add(displayMoneyAccount(temp18 + temp20));
                cachedData[2].Add("");
                cachedData[3].Add(displayMoneyAccount(temp19 + temp21));
                cachedData[4].Add("");

                amt3 += temp18;
                amt5 += temp20;
                amt4 += temp19;
                amt6 += temp21;
                ydif2 += ydif;
            }
            // Bad checks are payment type 12.
            var temp22 = getAmount(12, al3, true);
            var temp23 = getAmount(12, al4, true);
            var temp24 = getAmount(12, al3, false);
            var temp25 = getAmount(12, al4, false);

            writeLabelText("Bad Check", new System.Drawing.Point(x, ydif2), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(temp22 + temp24), new System.Drawing.Point(x1, ydif2), "12", displayDayPCat, "Bad Check");
            writeLinkLabelText(displayMoneyAccount(temp23 + temp25), new System.Drawing.Point(x3, ydif2), "12", displayMonPCat, "Bad Check");
            cachedData[0].Add("Bad Check");
            cachedData[1].Add(displayMoneyAccount(temp22 + temp24));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(temp23 + temp25));
            cachedData[4].Add("");

            amt3 += temp22;
            amt4 += temp23;
            amt5 += temp24;
            amt6 += temp25;
            ydif2 += ydif;
            writeLabelText("Totals", new System.Drawing.Point(320, ydif2), ContentAlignment.MiddleLeft);
            writeLabelText(displayMoneyAccount(amt3 + amt5), new System.Drawing.Point(x1, ydif2), ContentAlignment.MiddleRight);
            writeLabelText(displayMoneyAccount(amt4 + amt6), new System.Drawing.Point(x3, ydif2), ContentAlignment.MiddleRight);
            cachedData[0].Add("Totals");
            cachedData[1].Add(displayMoneyAccount(amt3 + amt5));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(amt4 + amt6));
            cachedData[4].Add("");

            ydif2 += ydif;
            writeColHeader("Net Revenue", new System.Drawing.Point(3, ydif2));
            // Net revenue adds the signed adjustment sums to the production total, in both
            // columns.
            writeLabelText(displayMoneyAccount(amt3 + amt5 + total), new System.Drawing.Point(x1, ydif2), ContentAlignment.MiddleRight);
            writeLabelText(displayMoneyAccount(amt4 + amt6 + total2), new System.Drawing.Point(x3, ydif2), ContentAlignment.MiddleRight);
            cachedData[0].Add("Net Revenue");
            cachedData[1].Add(displayMoneyAccount(amt3 + amt5 + total));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(amt4 + amt6 + total2));
            cachedData[4].Add("");

            ydif2 += ydif;
            writeColHeader("Deposits", new System.Drawing.Point(3, ydif2));
            cachedData[0].Add("Deposits");
            cachedData[1].Add("");
            cachedData[2].Add("");
            cachedData[3].Add("");
            cachedData[4].Add("");

            ydif2 += ydif;
            // The lists are cleared and reused for percentages within the deposit and credit-card
            // sections. Deposit rows start at index 0: Cash, Checks, Insurance Checks, deposit
            // Totals, then the chargeback row at index 4.
            totals.Clear();
            totals2.Clear();
            var depTot = 0L;
            var depTot2 = 0L;
            var depTot3 = 0L;
            var depTot4 = 0L;
            // Deposits are payment types 0, 2, 3, and 21 plus 25; each contributes patient and
            // insurance sums to depTot/depTot3 (period) and depTot2/depTot4 (wide range).
            var coltot = getAmount(0, al3, true);
            var coltot2 = getAmount(0, al4, true);
            var coltot3 = getAmount(0, al3, false);
            var coltot4 = getAmount(0, al4, false);
            depTot += coltot;
            depTot3 += coltot3;
            depTot2 += coltot2;
            depTot4 += coltot4;
            var tmpcoltot = getAmount(2, al3, true);
            var tmpcoltot2 = getAmount(2, al4, true);
            var tmpcoltot3 = getAmount(2, al3, false);
            var tmpcoltot4 = getAmount(2, al4, false);
            depTot += tmpcoltot;
            depTot3 += tmpcoltot3;
            depTot2 += tmpcoltot2;
            depTot4 += tmpcoltot4;
            var tmpcoltot5 = getAmount(3, al3, true);
            var tmpcoltot6 = getAmount(3, al4, true);
            var tmpcoltot7 = getAmount(3, al3, false);
            // Fee sums of type 3 are collected separately because they feed the chargebacks row,
            // not the deposits.
            var tmpcoltot8 = getAmount(3, al3, Amount.fee);
            var tmpcoltot9 = getAmount(3, al4, false);
            var tmpcoltot10 = getAmount(3, al4, Amount.fee);
            depTot += tmpcoltot5;
            depTot3 += tmpcoltot7;
            depTot2 += tmpcoltot6;
            depTot4 += tmpcoltot9;

            //EFT
            var tmpcoltot11 = getAmount(21, al3, true) + getAmount(25, al3, true);
            var tmpcoltot12 = getAmount(21, al4, true) + getAmount(25, al4, true);
            var tmpcoltot13 = getAmount(21, al3, false) + getAmount(25, al3, false);
            var tmpcoltot14 = getAmount(21, al3, Amount.fee) + getAmount(25, al3, Amount.fee);
            var tmpcoltot15 = getAmount(21, al4, false) + getAmount(25, al4, false);
            var tmpcoltot16 = getAmount(21, al4, Amount.fee) + getAmount(25, al4, Amount.fee);
            depTot += tmpcoltot11;
            depTot3 += tmpcoltot13;
            depTot2 += tmpcoltot12;
            depTot4 += tmpcoltot15;
            // Type 22 contributes only its fee sum, and only to the chargebacks row.
            var tmpcoltot17 = getAmount(22, al3, Amount.fee);
            var tmpcoltot18 = getAmount(22, al4, Amount.fee);

            writeLabelText("Cash", new System.Drawing.Point(x, ydif2), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(coltot + coltot3), new System.Drawing.Point(x1, ydif2), "0", displayDayPCat, "Cash");
            writeLinkLabelText(displayMoneyAccount(coltot2 + coltot4), new System.Drawing.Point(x3, ydif2), "0", displayMonPCat, "Cash");
            cachedData[0].Add("Cash");
            cachedData[1].Add(displayMoneyAccount(coltot + coltot3));
            cachedData[3].Add(displayMoneyAccount(coltot2 + coltot4));
            totals.Add(new long[2] {
				coltot + coltot3, ydif2
			});
            totals2.Add(new long[2] {
				coltot2 + coltot4, ydif2
			});
            ydif2 += ydif;
            writeLabelText("Checks", new System.Drawing.Point(x, ydif2), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(tmpcoltot + tmpcoltot3), new System.Drawing.Point(x1, ydif2), "2", displayDayPCat, "Checks");
            writeLinkLabelText(displayMoneyAccount(tmpcoltot2 + tmpcoltot4), new System.Drawing.Point(x3, ydif2), "2", displayMonPCat, "Checks");
            cachedData[0].Add("Checks");
            cachedData[1].Add(displayMoneyAccount(tmpcoltot + tmpcoltot3));
            cachedData[3].Add(displayMoneyAccount(tmpcoltot2 + tmpcoltot4));
            totals.Add(new long[2] {
				tmpcoltot + tmpcoltot3, ydif2
			});
            totals2.Add(new long[2] {
				tmpcoltot2 + tmpcoltot4, ydif2
			});
            ydif2 += ydif;
            var lab = writeLabelText("Insurance Checks ", new System.Drawing.Point(x, ydif2), ContentAlignment.MiddleLeft);
            var instmp = writeLinkLabelText(displayMoneyAccount(tmpcoltot5 + tmpcoltot7), new System.Drawing.Point(x1, ydif2), "3", displayDayPCat, "Insurance Checks");
            var instmp2 = writeLinkLabelText(displayMoneyAccount(tmpcoltot6 + tmpcoltot9), new System.Drawing.Point(x3, ydif2), "3", displayMonPCat, "Insurance Checks");
            cachedData[0].Add("Insurance Checks");
            cachedData[1].Add(displayMoneyAccount(tmpcoltot5 + tmpcoltot7));
            cachedData[3].Add(displayMoneyAccount(tmpcoltot6 + tmpcoltot9));
            totals.Add(new long[2] {
				tmpcoltot5 + tmpcoltot7, ydif2
			});
            totals2.Add(new long[2] {
				tmpcoltot6 + tmpcoltot9, ydif2
			});
            ydif2 += ydif;
            // The EFT row has no totals entry, so it gets no percentage label.
            writeLabelText("Insurance EFT", new System.Drawing.Point(x, ydif2), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(tmpcoltot11 + tmpcoltot13), new System.Drawing.Point(x1, ydif2), "21,25", displayDayPCat, "Insurance EFT");
            writeLinkLabelText(displayMoneyAccount(tmpcoltot12 + tmpcoltot15), new System.Drawing.Point(x3, ydif2), "21,25", displayMonPCat, "Insurance EFT");
            cachedData[0].Add("Insurance EFT");
            cachedData[1].Add(displayMoneyAccount(tmpcoltot11 + tmpcoltot13));
            cachedData[3].Add(displayMoneyAccount(tmpcoltot12 + tmpcoltot15));
            ydif2 += ydif;
            writeLabelText("Totals", new System.Drawing.Point(320, ydif2), ContentAlignment.MiddleLeft);
            writeLabelText(displayMoneyAccount(depTot + depTot3), new System.Drawing.Point(x1, ydif2), ContentAlignment.MiddleRight);
            writeLabelText(displayMoneyAccount(depTot2 + depTot4), new System.Drawing.Point(x3, ydif2), ContentAlignment.MiddleRight);
            cachedData[0].Add("Totals");
            cachedData[1].Add(displayMoneyAccount(depTot + depTot3));
            cachedData[3].Add(displayMoneyAccount(depTot2 + depTot4));
            totals.Add(new long[2] {
                depTot + depTot3, ydif2
            });
            totals2.Add(new long[2] {
                depTot2 + depTot4, ydif2
            });

            ydif2 += ydif;
            writeColHeader("Other Earned Income (*Chargebacks) ", new System.Drawing.Point(3, ydif2));
            // The "fee" prefix tells the detail handler to list only payments with nonzero fees,
            // and each starred number is a payment type.
            writeLinkLabelText(displayMoneyAccount(tmpcoltot8 + tmpcoltot14 + tmpcoltot17), new System.Drawing.Point(x1, ydif2), "fee*3,*21,*22", displayDayBoth, "Chargebacks");
            writeLinkLabelText(displayMoneyAccount(tmpcoltot10 + tmpcoltot16 + tmpcoltot18), new System.Drawing.Point(x3, ydif2), "fee*3,*21,*22", displayMonBoth, "Chargebacks");
            cachedData[0].Add("Chargebacks");
            cachedData[1].Add(displayMoneyAccount(tmpcoltot8));
            cachedData[3].Add(displayMoneyAccount(tmpcoltot10));
            totals.Add(new long[2] {
				tmpcoltot8, ydif2
			});
            totals2.Add(new long[2] {
				tmpcoltot10, ydif2
			});
            ydif2 += ydif;

            writeColHeader("Credit Cards", new System.Drawing.Point(3, ydif2));
            cachedData[0].Add("Credit Cards");
            cachedData[1].Add("");
            cachedData[2].Add("");
            cachedData[3].Add("");
            cachedData[4].Add("");
            ydif2 += ydif;
            // ccAmt and ccAmt2 hold the period's patient and insurance card sums; patAmtCC and
            // insAmtCC hold the wide-range sums.
            var ccAmt = 0L;
            var ccAmt2 = 0L;
            var patAmtCC = 0L;
            var insAmtCC = 0L;
            var creditCards = new ArrayList();
            for (var counter = 0; counter < pays.Length; counter++) {
                {
                    // Card payments are types 1, 22 and 26 and use the same employee and location
                    // filters as other payments. In type 3 every one of them also counts toward
                    // the period.
                    if ((empids.Count == 0 || empids.Contains(pays[counter].empid)) && (LocationID.Contains(0) || ((type2 && LocationID.Contains(pays[counter].locid)) || (type3 && LocationID.Contains(pays[counter].invoicelocid)))) && ((pays[counter].type == 1 || pays[counter].type == 22) || pays[counter].type == 26)) {
                        var creditCardErr = pays[counter].getCreditCardType();
                        // Type 22 cards get " - INS" added to their name so they group apart from
                        // the same card used otherwise. displayDayPCC and displayMonPCC strip that
                        // suffix again.
                        if (pays[counter].type == 22) {
                            creditCardErr = creditCardErr + " - INS";
                        }
                        patAmtCC += pays[counter].pat_bal;
                        insAmtCC += pays[counter].ins_bal;
                        var bFound = false;
                        for (var counter2 = 0; counter2 < creditCards.Count; counter2++) {
                            {
                                // Each entry is {card name, wide-range total, period total},
                                // stored as number strings and matched by name ignoring case. A
                                // Visa payment of 500 outside the period creates
                                // {"Visa","500","0"}; a later Visa payment of 1000 inside the
                                // period makes it {"Visa","1500","1000"}.
                                var tmp = (String[])creditCards[counter2];
                                if (String.Equals(tmp[0].ToUpper(), creditCardErr.ToUpper())) {
                                    tmp[1] = (long.Parse(tmp[1]) + pays[counter].pat_bal + pays[counter].ins_bal).ToString();
                                    if ((this.type == 0 && pays[counter].day.Value.Date.Equals(day.Value.Date)) || ((this.type == 1 || this.type == 2) && (DateTime.Compare(pays[counter].day.Value.Date, day.Value.Date) != -1) && (DateTime.Compare(pays[counter].day.Value.Date, eday.Value.Date) != 1)) || (this.type == 3)) {
                                        ccAmt += pays[counter].pat_bal;
                                        ccAmt2 += pays[counter].ins_bal;
                                        tmp[2] = (long.Parse(tmp[2]) + pays[counter].pat_bal + pays[counter].ins_bal).ToString();
                                    }
                                    bFound = true;
                                }
                            }
                        }
                        if (!bFound) {
                            if ((this.type == 0 && pays[counter].day.Value.Date.Equals(day.Value.Date)) || ((this.type == 1 || this.type == 2) && (DateTime.Compare(pays[counter].day.Value.Date, day.Value.Date) != -1) && (DateTime.Compare(pays[counter].day.Value.Date, eday.Value.Date) != 1)) || (this.type == 3)) {
                                var tmp = new String[3] {
									creditCardErr, (pays[counter].pat_bal + pays[counter].ins_bal).ToString(), (pays[counter].pat_bal + pays[counter].ins_bal).ToString()
								};
                                creditCards.Add(tmp);
                                ccAmt += pays[counter].pat_bal;
                                ccAmt2 += pays[counter].ins_bal;
                            } else {
                                var tmp = new String[3] {
									creditCardErr, (pays[counter].pat_bal + pays[counter].ins_bal).ToString(), "0"
								};
                                creditCards.Add(tmp);
                            }
                        }
                    }
                }
            }
            // Card rows are drawn in name order after all sums are known.
            creditCards.Sort(new compareFirstItem());
            //Credit Cards and totals
            for (var counter2 = 0; counter2 < creditCards.Count; counter2++) {
                var tmpDiff = (String[])creditCards[counter2];
                writeLabelText(tmpDiff[0], new System.Drawing.Point(x, ydif2), ContentAlignment.MiddleLeft);
                // The card name is both the Tag and the caption; the period link goes to
                // displayDayPCC and the wide-range link to displayMonPCC.
                writeLinkLabelText(displayMoneyAccount(long.Parse(tmpDiff[2])), new System.Drawing.Point(x1, ydif2), tmpDiff[0], displayDayPCC, tmpDiff[0]);
                writeLinkLabelText(displayMoneyAccount(long.Parse(tmpDiff[1])), new System.Drawing.Point(x3, ydif2), tmpDiff[0], displayMonPCC, tmpDiff[0]);
                cachedData[0].Add(tmpDiff[0]);
                cachedData[1].Add(displayMoneyAccount(long.Parse(tmpDiff[2])));
                cachedData[3].Add(displayMoneyAccount(long.Parse(tmpDiff[1])));
                totals.Add(new long[2] {
					long.Parse(tmpDiff[2]), ydif2
				});
                totals2.Add(new long[2] {
					long.Parse(tmpDiff[1]), ydif2
				});
                ydif2 += ydif;
            }
            writeLabelText("CC Totals", new System.Drawing.Point(320, ydif2), ContentAlignment.MiddleLeft);
            // The totals links list payment types 26, 22, 1 and 25 for displayDayPCat and
            // displayMonPCat.
            writeLinkLabelText(displayMoneyAccount(ccAmt + ccAmt2), new System.Drawing.Point(x1, ydif2), 26.ToString() + "," + 22.ToString() + "," + 1.ToString() + "," + 25.ToString(), displayDayPCat, "Credit Card Totals");
            writeLinkLabelText(displayMoneyAccount(patAmtCC + insAmtCC), new System.Drawing.Point(x3, ydif2), 26.ToString() + "," + 22.ToString() + "," + 1.ToString() + "," + 25.ToString(), displayMonPCat, "Credit Card Totals");
            cachedData[0].Add("CC Totals");
            cachedData[1].Add(displayMoneyAccount(ccAmt + ccAmt2));
            cachedData[3].Add(displayMoneyAccount(patAmtCC + insAmtCC));
            totals.Add(new long[2] {
                ccAmt + ccAmt2, ydif2
            });
            totals2.Add(new long[2] {
                patAmtCC + insAmtCC, ydif2
            });
            ydif2 += ydif;

            // Deposit and card percentages are shares of all receipts, deposits plus cards, in
            // each column.
            var overallTotal = ccAmt + ccAmt2 + depTot + depTot3;
            for (var i = 0; i < totals.Count; i++) {
                // Index 4 is the chargeback row, which gets no percentage.
                if (i == 4) {
                    cachedData[2].Add("");
                } else {
                    var temp = totals[i];
                    if (temp[0] != 0 && overallTotal != 0) {
                        writeLabelText(displayMoneyAccount(temp[0] * 10000L / overallTotal), new System.Drawing.Point(x2, (int)temp[1]), ContentAlignment.MiddleRight);
                        cachedData[2].Add(displayMoneyAccount(temp[0] * 10000L / overallTotal));
                    } else {
                        cachedData[2].Add("");
                    }
                }
            }
            var overallTotal2 = patAmtCC + insAmtCC + depTot2 + depTot4;
            for (var i = 0; i < totals2.Count; i++) {
                if (i == 4) {
                    cachedData[4].Add("TEST");
                } else {
                    var temp = totals2[i];
                    if (temp[0] != 0 && overallTotal2 != 0) {
                        writeLabelText(displayMoneyAccount((temp[0]) * 10000L / overallTotal2), new System.Drawing.Point(x4, (int)temp[1]), ContentAlignment.MiddleRight);
                        cachedData[4].Add(displayMoneyAccount(temp[0] * 10000L / overallTotal2));
                    } else {
                        cachedData[4].Add("");
                    }
                }
            }

            cachedData[2].Add("");
            cachedData[4].Add("");
            //Make the totals area
            writeLabelText("Receipts Totals (Deposit + CC)", new System.Drawing.Point(200, ydif2), ContentAlignment.MiddleLeft);
            // Receipts add the card totals to the deposit totals.
            writeLabelText(displayMoneyAccount(ccAmt + ccAmt2 + depTot + depTot3), new System.Drawing.Point(x1, ydif2), ContentAlignment.MiddleRight);
            writeLabelText(displayMoneyAccount(patAmtCC + insAmtCC + depTot2 + depTot4), new System.Drawing.Point(x3, ydif2), ContentAlignment.MiddleRight);
            cachedData[0].Add("Receipts Totals (Deposit + CC)");
            cachedData[1].Add(displayMoneyAccount(ccAmt + ccAmt2 + depTot + depTot3));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(patAmtCC + insAmtCC + depTot2 + depTot4));
            cachedData[4].Add("");

            ydif2 += ydif;
            writeLabelText("Receivable (Net Rev+Deposits+CC)", new System.Drawing.Point(200, ydif2), ContentAlignment.MiddleLeft);
            // Receivable adds net revenue, which is the production total plus adjustments, to
            // receipts.
            writeLabelText(displayMoneyAccount(total + amt3 + amt5 + ccAmt + ccAmt2 + depTot + depTot3), new System.Drawing.Point(x1, ydif2), ContentAlignment.MiddleRight);
            writeLabelText(displayMoneyAccount(total2 + amt4 + amt6 + patAmtCC + insAmtCC + depTot2 + depTot4), new System.Drawing.Point(x3, ydif2), ContentAlignment.MiddleRight);
            cachedData[0].Add("Receivable (Net Rev+Deposits+CC)");
            cachedData[1].Add(displayMoneyAccount(total + amt3 + amt5 + ccAmt + ccAmt2 + depTot + depTot3));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(total2 + amt4 + amt6 + patAmtCC + insAmtCC + depTot2 + depTot4));
            cachedData[4].Add("");
            ydif2 += ydif;
            // The same sums split into patient and insurance parts for each column.
            writeLabelText("Pat: " + displayMoneyAccount(intot + amt3 + ccAmt + depTot), new System.Drawing.Point(400, ydif2), ContentAlignment.MiddleLeft);
            writeLabelText("Ins: " + displayMoneyAccount(instot + amt5 + ccAmt2 + depTot3), new System.Drawing.Point(500, ydif2), ContentAlignment.MiddleLeft);
            writeLabelText("Pat: " + displayMoneyAccount(coltotal2 + amt4 + patAmtCC + depTot2), new System.Drawing.Point(600, ydif2), ContentAlignment.MiddleLeft);
            writeLabelText("Ins: " + displayMoneyAccount(instot2 + amt6 + insAmtCC + depTot4), new System.Drawing.Point(700, ydif2), ContentAlignment.MiddleLeft);
            cachedData[0].Add("");
            cachedData[1].Add("Pat: " + displayMoneyAccount(intot + amt3 + ccAmt + depTot) + "       Ins: " + displayMoneyAccount(instot + amt5 + ccAmt2 + depTot3));
            cachedData[2].Add("");
            cachedData[3].Add("Pat: " + displayMoneyAccount(coltotal2 + amt4 + patAmtCC + depTot2) + "       Ins: " + displayMoneyAccount(instot2 + amt6 + insAmtCC + depTot4));
            cachedData[4].Add("");

            // Linked mode adds two columns per bill group. Adjustments shows the parts of period
            // payments and returns or discounts that fall in the group, and Totals shows
            // production minus those adjustments.
            if (payment) {
                writeColHeader("Adjustments", new System.Drawing.Point(830, 10));
                writeColHeader("Totals", new System.Drawing.Point(950, 10));

                // One row per bgroups entry, indexed like bgroups, with a cell for each SPRcols
                // member.
                var splitArr = new long[bgroups.Length][];
                for (int i = 0; i < splitArr.Length; i++) {
                    splitArr[i] = new long[Enum.GetValues(SPRcols.Misc.GetType()).Length];
                }

                // Each payment is filtered by employee, location and period. Zero-sum payments and
                // transfers are skipped; type 3 accepts every date.
                for (var i = 0; i < pays.Length; i++) {
                    var trans2 = pays[i];
                    if (empids.Count != 0 && !empids.Contains(pays[i].empid))
                        continue;
                    if (!LocationID.Contains(0) && !(type2 && LocationID.Contains(pays[i].locid)) && !(type3 && LocationID.Contains(pays[i].invoicelocid)))
                        continue;
                    if (!(trans2.pat_bal + trans2.ins_bal != 0 && !trans2.isTransfer()))
                        continue;
                    if (!((type == 0 && pays[i].day.Value.Date.Equals(day.Value.Date)) || ((type == 1 || type == 2) && (DateTime.Compare(pays[i].day.Value.Date, day.Value.Date) != -1) && (DateTime.Compare(pays[i].day.Value.Date, eday.Value.Date) != 1)) || (type == 3)))
                            continue;
                    // Types 0, 1, 2, 3, 21 and 22 count as applied payments, type 7 as write-offs,
                    // type 11 goes to Returns and any other type to Misc. The tests run in that
                    // order.
                    var wo = trans2.type == 7;
                    var bc = trans2.type == 11;
                    var cc = (trans2.type == 0 || trans2.type == 2 || trans2.type == 1
                        || trans2.type == 3 || trans2.type == 21 || trans2.type == 22);

                    // The balances are negated and each detail line is subtracted, so what remains
                    // is the part no detail covers. For example, a patient balance of -1000 with
                    // details of 600 and 400 leaves 0, while details of only 600 leave 400.
                    var pat = trans2.pat_bal * -1;
                    var ins = trans2.ins_bal * -1;
                    if (empids.Count == 0 || empids.Contains(trans2.empid)) {
                        var arr = trans2.getTransPDetails();
                        if (arr.Length != 0) {
                            for (int j = 0; j < arr.Length; j++) {
                                var tpd = arr[j];
                                // getBillGroupNum gives the bgroups index of the detail's code, so
                                // the amount lands in that group's row.
                                var bInt = getBillGroupNum(tpd.getBC());
                                var tpdPat = tpd.getPat();
                                var tpdIns = tpd.getIns();
                                ins -= tpdIns;
                                pat -= tpdPat;
                                if (cc) {
                                    splitArr[bInt][(int)SPRcols.Appied] += tpdPat + tpdIns;
                                } else if (wo) {
                                    splitArr[bInt][(int)SPRcols.WriteOff] += tpdPat + tpdIns;
                                } else if (bc) {
                                    splitArr[bInt][(int)SPRcols.Returns] += tpdPat + tpdIns;
                                } else {
                                    splitArr[bInt][(int)SPRcols.Misc] += tpdPat + tpdIns;
                                }
                            }
                            // Any uncovered remainder goes to the Missing row, and a detail with
                            // code -4 carrying it is added to the payment. This changes the shared
                            // pays entry, so the added detail stays for later rebuilds.
                            if ((pat != 0 || ins != 0)) {
                                if (cc) {
                                    splitArr[bgroups.Length - 2][(int)SPRcols.Appied] += pat + ins;
                                } else if (wo) {
                                    splitArr[bgroups.Length - 2][(int)SPRcols.WriteOff] += pat + ins;
                                } else if (bc) {
                                    splitArr[bgroups.Length - 2][(int)SPRcols.Returns] += pat + ins;
                                } else {
                                    splitArr[bgroups.Length - 2][(int)SPRcols.Misc] += pat + ins;
                                }
                                trans2.addDetail(new TransPDetail(pat, ins, null, -4, "", 0));
                            }
                        } else if (cc) {
                            splitArr[bgroups.Length - 2][(int)SPRcols.Appied] += pat + ins;
                        } else if (wo) {
                            splitArr[bgroups.Length - 2][(int)SPRcols.WriteOff] += pat + ins;
                        } else if (bc) {
                            splitArr[bgroups.Length - 2][(int)SPRcols.Returns] += pat + ins;
                        } else {
                            splitArr[bgroups.Length - 2][(int)SPRcols.Misc] += pat + ins;
                        }
                    }
                }
                // For transactions in the period, excluded returns are subtracted into their
                // group's Returns cell and bill group 8 charges into the Discount cell. Type 3
                // never passes the period test here.
                for (int i = 0; i < trans.Length; i++) {
                    if ((empids.Count == 0 || empids.Contains(trans[i].in_empid)) && !trans[i].isVoid() && (LocationID.Contains(0) || LocationID.Contains(trans[i].locid))) {
                        if ((this.type == 0 && trans[i].invoicedt.Value.ToString("MM/dd/yyyy").Equals(day.Value.ToString("MM/dd/yyyy"))) || ((this.type == 1 || this.type == 2) && (DateTime.Compare(trans[i].invoicedt.Value.Date, day.Value.Date) != -1) && (DateTime.Compare(trans[i].invoicedt.Value.Date, eday.Value.Date) != 1))) {
                            if (!ReturnsInProduction.Checked && trans[i].isReturn()) {
                                var bInt = getBillGroupNum(trans[i].bc);
                                splitArr[bInt][(int)SPRcols.Returns] -= trans[i].pat_bal + trans[i].ins_bal;
                            } else if (getBillGroup(trans[i].bc) == 8) {
                                var bInt = getBillGroupNum(trans[i].bc);
                                splitArr[bInt][(int)SPRcols.Discount] -= trans[i].pat_bal + trans[i].ins_bal;
                            }
                        }
                    }
                }

                // y restarts at the summary's first row so each group's adjustment lines up with
                // its production row.
                y = 30;
                var linkTotal = new long[2] {
					0, 0
				};
                for (var i = 0; i < splitArr.Length; i++) {
                    var bInt = int.Parse(bgroups[i].Substring(0, bgroups[i].IndexOf(',')));
                    if (bInt == 8)
                        continue;
                    long amt = 0;
                    // The radio buttons choose the cells to sum. All takes discount, misc,
                    // write-off and returns. Discount takes discount and misc. Write Offs and
                    // Returns take one cell each.
                    if (linkAll.Checked || linkDisc.Checked) {
                        amt += splitArr[i][(int)SPRcols.Discount] + splitArr[i][(int)SPRcols.Misc];
                    }
                    if (linkAll.Checked || linkWO.Checked) {
                        amt += splitArr[i][(int)SPRcols.WriteOff];
                    }
                    if (linkAll.Checked || linkReturn.Checked) {
                        amt += splitArr[i][(int)SPRcols.Returns];
                    }
                    // tot is the group's period production, patient plus insurance; the Totals
                    // column shows tot - amt.
                    var tot = getAmount(bInt, al, true) + getAmount(bInt, al, false);
                    linkTotal[0] += amt;
                    linkTotal[1] += tot - amt;
                    var st = bgroups[i].Substring(bgroups[i].IndexOf(',') + 1);
                    var bg = bgroups[i].Substring(0, bgroups[i].IndexOf(','));
                    // The Tag is the raw group id taken from bgroups, which loadLinkPay parses.
                    writeLinkLabelText(displayMoney(amt, false), new System.Drawing.Point(900, y), bg, loadLinkPay, st);
                    writeLabelText(displayMoney(tot - amt, false), new System.Drawing.Point(1000, y), ContentAlignment.MiddleRight);
                    cachedData[5].Add(displayMoney(amt, false));
                    cachedData[6].Add(displayMoney(tot - amt, false));
                    y += ydif;
                }
                // Leaves the same gap as the Finance Charge row so the totals line sits level with
                // the summary's Totals row.
                if (flag) {
                    y += ydif;
                }
                writeLabelText(displayMoney(linkTotal[0], false), new System.Drawing.Point(900, y), ContentAlignment.MiddleRight);
                writeLabelText(displayMoney(linkTotal[1], false), new System.Drawing.Point(1000, y), ContentAlignment.MiddleRight);
                cachedData[5].Add(displayMoney(linkTotal[0], false));
                cachedData[6].Add(displayMoney(linkTotal[1], false));
            }
        }

        /// <summary>
        /// Parses a Tag for the period column. An optional "fee" prefix limits payments to those
        /// with fees. Starred numbers are payment types and plain numbers are bill groups. "8,*5"
        /// gives group 8 and type 5, and "fee*3,*21,*22" gives types 3, 21 and 22 with fees only.
        /// </summary>
        private void displayDayBoth(object sender, EventArgs e) {
            var flag = false;
            var temp = ((LinkLabel)sender).Tag.ToString();
            if (temp.StartsWith("fee")) {
                flag = true;
                temp = temp.Substring(3);
            }
            string[] tempArr = temp.Split(new Char[] { ',' });
            var tempNum = new List<int>();
            var tempPNum = new List<int>();
            for (var i = 0; i < tempArr.Length; i++) {
                if (tempArr[i].StartsWith("*")) {
                    tempPNum.Add(int.Parse(tempArr[i].Substring(1)));
                } else {
                    tempNum.Add(int.Parse(tempArr[i]));
                }
            }
            displayLVBoth(type, tempNum.ToArray(), tempPNum.ToArray(), null, ((LinkLabel)sender).Name.ToString(), flag);
        }

        /// <summary>
        /// The Tag is a single bill group id, with -1 meaning all groups except 8. The current type
        /// picks the date filter.
        /// </summary>
        private void displayDayCat(object sender, EventArgs e) {
            if (IsDisposed || Disposing)
                return;
            var temp = int.Parse(((LinkLabel)sender).Tag.ToString());
            displayLV(type, temp, ((LinkLabel)sender).Name.ToString());
        }

        /// <summary>
        /// A Tag without a comma is one payment type. A comma list such as "21,25" becomes several
        /// payment types, and none of them is read as a bill group.
        /// </summary>
        private void displayDayPCat(object sender, EventArgs e) {
            var temp = ((LinkLabel)sender).Tag.ToString();
            if (temp.IndexOf(',') == -1) {
                var temp2 = int.Parse(((LinkLabel)sender).Tag.ToString());
                displayLVP(type, temp2, ((LinkLabel)sender).Name.ToString());
            } else {
                var strs = temp.Split(new Char[] { ',' });
                var ints = new int[strs.Length];
                for (var i = 0; i < ints.Length; i++) {
                    ints[i] = int.Parse(strs[i]);
                }
                displayLVBoth(type, null, ints, null, ((LinkLabel)sender).Name.ToString());
            }
        }

        /// <summary>
        /// The Tag is a card name. A " - INS" suffix (six characters) is removed and only type 22
        /// payments of that card are listed. Otherwise types 26 and 1 of that card are listed.
        /// </summary>
        private void displayDayPCC(object sender, EventArgs e) {
            var temp = ((LinkLabel)sender).Tag.ToString();
            var temp2 = 1;
            if (temp.EndsWith(" - INS")) {
                temp2 = 22;
                temp = temp.Substring(0, temp.Length - 6);
                displayLVP(type, temp2, temp, temp);
            } else
                displayLVBoth(type, null, new int[] { 26, 1 }, temp, temp);
        }

        /// <summary>
        /// Lists the transactions of one bill group.
        /// </summary>
        private void displayLV(int mode, int num, String text) {
            var tnum = new int[] { num };
            displayLVBoth(mode, tnum, null, null, text);
        }
        /// <summary>
        /// Fills the detail list. tnum holds bill groups searched in trans and pnum holds payment
        /// types searched in pays. typecc limits payments to one card name, and fees limits them to
        /// payments with fees. Mode -1 or 3 accepts every loaded date, 0 one day, and 1 or 2 the
        /// range. Each row has one more cell than there are columns, and the extra last cell holds
        /// the account id that loadInvoice reads. A totals row is always appended last.
        /// </summary>
        private void displayLVBoth(int mode, int[] tnum, int[] pnum, String typecc, String text, bool fees = false) {
            label43.Text = "Category: " + text;
            listView1.Items.Clear();
            listView1.Visible = true;
            var empids = getEmpids();
            var tot = 0L;
            var tot2 = 0L;
            var fee = 0L;
            var LocationID = getLocationID();
            List<int> pats = null;
            List<int> tramt = null;
            List<int> pamt = null;
            if (tnum != null) {
                for (var j = 0; j < tnum.Length; j++) {
                    int dumpNum = tnum[j];
                    int[] nums;
                    // A request for -2 is searched as group 0.
                    if (dumpNum == -2)//Cash
                        nums = new int[1] { 0 };
                    else
                        nums = new int[1] { tnum[j] };

                    for (var e = 0; e < nums.Length; e++) {
                        for (var i = 0; i < trans.Length; i++) {
                            if ((empids.Count == 0 || empids.Contains(trans[i].in_empid)) && (LocationID.Contains(0) || LocationID.Contains(trans[i].locid))) {
                                // While returns are excluded from production, a return is listed
                                // only for a -5 or -6 request, never under its own group. -6 takes
                                // returns whose group is -3 and -5 takes the rest.
                                if (!ReturnsInProduction.Checked && trans[i].isReturn()) {
                                    if (dumpNum == -5 || dumpNum == -6) {
                                        var num = getBillGroup(trans[i].bc);

                                        if ((dumpNum != -6 || num == -3) && (dumpNum != -5 || num != -3)
                                            && (mode == -1 || mode == 3 || (mode == 0 && trans[i].invoicedt.Value.Date.Equals(day.Value.Date)) || ((mode == 1 || mode == 2) && (DateTime.Compare(trans[i].invoicedt.Value.Date, day.Value.Date) != -1) && (DateTime.Compare(trans[i].invoicedt.Value.Date, eday.Value.Date) != 1)))) {
                                            var nLength = listView1.Columns.Count + 1;
                                            var strarr = new String[nLength];
                                            strarr[0] = NORMETOAdmin.displayDate(trans[i].invoicedt);
                                            normeto.libs.AuditLog_RecordAction.AddWrapper al = null;
                                            strarr[1] = admin.getPatientName(trans[i].acctid, out al);
                                            if (trans[i].acctid > 0) {
                                                ValneVo.Add(ref pats, trans[i].acctid);
                                                ValneVo.Add(ref tramt, trans[i].acctid);
                                            }
                                            strarr[2] = trans[i].invoiceid.ToString();
                                            strarr[3] = trans[i].bc;
                                            strarr[4] = trans[i].getValue("a");
                                            strarr[5] = displayMoneyAccount(trans[i].pat_bal);
                                            strarr[6] = displayMoneyAccount(trans[i].ins_bal);
                                            strarr[7] = displayMoneyAccount(trans[i].pat_bal + trans[i].ins_bal);
                                            strarr[8] = getDoc(trans[i].in_empid);
                                            strarr[9] = getInsName(trans[i].insid);
                                            strarr[10] = string.Empty;
                                            strarr[listView1.Columns.Count] = trans[i].acctid.ToString();
                                            listView1.Items.Add(new ListViewItem(strarr));
                                            tot += trans[i].pat_bal;
                                            tot2 += trans[i].ins_bal;
                                        }
                                    }
                                } else {
                                    if (mode == -1 || mode == 3 || (mode == 0 && trans[i].invoicedt.Value.Date.Equals(day.Value.Date)) || ((mode == 1 || mode == 2) && (DateTime.Compare(trans[i].invoicedt.Value.Date, day.Value.Date) != -1) && (DateTime.Compare(trans[i].invoicedt.Value.Date, eday.Value.Date) != 1))) {
                                        // && binds tighter than ||. -1 matches every group except
                                        // 8, and any other number matches only that group.
                                        if (nums[e] == -1 && getBillGroup(trans[i].bc) != 8 || nums[e] == getBillGroup(trans[i].bc)) {
                                            var nLength = listView1.Columns.Count + 1;
                                            var strarr = new String[nLength];
                                            strarr[0] = NORMETOAdmin.displayDate(trans[i].invoicedt);
                                            normeto.libs.AuditLog_RecordAction.AddWrapper al = null;
                                            strarr[1] = admin.getPatientName(trans[i].acctid, out al);
                                            if (trans[i].acctid > 0) {
                                                ValneVo.Add(ref pats, trans[i].acctid);
                                                ValneVo.Add(ref tramt, trans[i].acctid);
                                            }
                                            strarr[2] = trans[i].invoiceid.ToString();
                                            strarr[3] = trans[i].bc;
                                            strarr[4] = trans[i].getValue("a");
                                            strarr[5] = displayMoneyAccount(trans[i].pat_bal);
                                            strarr[6] = displayMoneyAccount(trans[i].ins_bal);
                                            strarr[7] = displayMoneyAccount(trans[i].pat_bal + trans[i].ins_bal);
                                            strarr[8] = getDoc(trans[i].in_empid);
                                            strarr[9] = getInsName(trans[i].insid);
                                            strarr[10] = string.Empty;
                                            strarr[listView1.Columns.Count] = trans[i].acctid.ToString();
                                            listView1.Items.Add(new ListViewItem(strarr));
                                            tot += trans[i].pat_bal;
                                            tot2 += trans[i].ins_bal;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (pnum != null) {
                var type2 = payLoc.Checked;
                var type3 = invloc.Checked;
                for (var j = 0; j < pnum.Length; j++) {
                    var temp2 = pnum[j];
                    for (var i = 0; i < pays.Length; i++) {
                        // A payment type of -1 would match every type; the date test uses the
                        // payment day with the same mode rules.
                        if ((empids.Count == 0 || empids.Contains(pays[i].empid)) && (LocationID.Contains(0) || ((type2 && LocationID.Contains(pays[i].locid)) || (type3 && LocationID.Contains(pays[i].invoicelocid)))) && (mode == -1 || mode == 3 || (mode == 0 && pays[i].day.Value.Date.Equals(day.Value.Date)) || ((mode == 1 || mode == 2) && (DateTime.Compare(pays[i].day.Value.Date, day.Value.Date) != -1) && (DateTime.Compare(pays[i].day.Value.Date, eday.Value.Date) != 1))) && (temp2 == -1 || temp2 == pays[i].type)) {
                            if (fees) {
                                if (pays[i].getFees() == 0) {
                                    continue;
                                }
                            }
                            // If building a row throws, that payment is left out and the loop goes
                            // on.
                            try {
                                // Without a card name every matching payment is listed; with one,
                                // only payments whose card type equals it, ignoring case.
                                if ((typecc == null)) {
                                    var nLength = listView1.Columns.Count + 1;
                                    var strarr = new String[nLength];
                                    strarr[0] = NORMETOAdmin.displayDate(pays[i].day);
                                    normeto.libs.AuditLog_RecordAction.AddWrapper al = null;
                                    strarr[1] = admin.getPatientName(pays[i].acctid, out al);
                                    if (pays[i].acctid > 0) {
                                        ValneVo.Add(ref pats, pays[i].acctid);
                                        ValneVo.Add(ref pamt, pays[i].acctid);
                                    }
                                    strarr[2] = pays[i].invoiceid.ToString();
                                    TransP tpTemp = (TransP)pays[i];
                                    strarr[3] = pays[i].getDetailsBC();
                                    strarr[4] = CNIcomponent.getStrFromXML(pays[i].xml, "a");
                                    strarr[5] = displayMoneyAccount(pays[i].pat_bal);
                                    strarr[6] = displayMoneyAccount(pays[i].ins_bal);
                                    strarr[7] = displayMoneyAccount(pays[i].pat_bal + pays[i].ins_bal);
                                    strarr[8] = getDoc(pays[i].empid);
                                    strarr[9] = getInsName(pays[i].insid);
                                    strarr[10] = displayMoneyAccount(pays[i].getFees());
                                    strarr[listView1.Columns.Count] = pays[i].acctid.ToString();
                                    listView1.Items.Add(new ListViewItem(strarr));
                                    tot += pays[i].pat_bal;
                                    tot2 += pays[i].ins_bal;
                                    fee += pays[i].getFees();
                                } else if (pays[i].getCreditCardType().ToUpper().Equals(typecc.ToUpper())) {
                                    var nLength = listView1.Columns.Count + 1;
                                    var strarr = new String[nLength];
                                    strarr[0] = NORMETOAdmin.displayDate(pays[i].day);
                                    normeto.libs.AuditLog_RecordAction.AddWrapper al = null;
                                    strarr[1] = admin.getPatientName(pays[i].acctid, out al);
                                    if (pays[i].acctid > 0) {
                                        ValneVo.Add(ref pats, pays[i].acctid);
                                        ValneVo.Add(ref pamt, pays[i].acctid);
                                    }
                                    strarr[2] = pays[i].invoiceid.ToString();
                                    TransP tpTemp = (TransP)pays[i];
                                    strarr[3] = pays[i].getDetailsBC();
                                    strarr[4] = CNIcomponent.getStrFromXML(pays[i].xml, "a");
                                    strarr[5] = displayMoneyAccount(pays[i].pat_bal);
                                    strarr[6] = displayMoneyAccount(pays[i].ins_bal);
                                    strarr[7] = displayMoneyAccount(pays[i].pat_bal + pays[i].ins_bal);
                                    strarr[8] = getDoc(pays[i].empid);
                                    strarr[9] = getInsName(pays[i].insid);
                                    strarr[10] = displayMoneyAccount(pays[i].getFees());
                                    strarr[listView1.Columns.Count] = pays[i].acctid.ToString();
                                    listView1.Items.Add(new ListViewItem(strarr));
                                    tot += pays[i].pat_bal;
                                    tot2 += pays[i].ins_bal;
                                    fee += pays[i].getFees();
                                }
                            } catch (Exception) {
                            }
                        }
                    }
                }
            }
            // The totals row sums the listed patient, insurance and fee amounts. It has empty
            // invoice and account cells, so loadInvoice ignores it.
            var tnLength = listView1.Columns.Count + 1;
            var total = new String[tnLength];
            total[0] = "";
            total[1] = "Totals";
            total[2] = "";
            total[3] = "";
            total[4] = "Totals";
            total[5] = displayMoneyAccount(tot);
            total[6] = displayMoneyAccount(tot2);
            total[7] = displayMoneyAccount(tot + tot2);
            total[8] = "";
            total[9] = "";
            total[10] = displayMoneyAccount(fee);
            total[listView1.Columns.Count] = "";
            listView1.Items.Add(new ListViewItem(total));

            // When auditing is on, a new patient-name audit entry covers every account listed. The
            // payment and transaction wrappers from doWork get the listed account ids in place of
            // their earlier scope before being logged as viewed.
            if (AuditLog_Status.auditLogIsEnabled()) {
                if (ValneVo.NotNullOrEmpty(pats)) {

                    alAddWrapPatient = new normeto.libs.AuditLog_RecordAction.AddWrapper(
                        new AuditLog_RecordAction(0, pats, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.None, false, null, null, null) {
                            subDataTypeList = new List<NORMETOAdmin.SubDataType>
                            {
                                NORMETOAdmin.SubDataType.Demographics
                            },
                            description = "Patient name"
                        });
                    normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapPatient, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
                if (alAddWrapPays != null && alAddWrapPays.auditLog != null && ValneVo.NotNullOrEmpty(pamt)) {
                    alAddWrapPays.auditLog.acctid = 0;
                    alAddWrapPays.auditLog.acctidList = pamt;
                    alAddWrapPays.auditLog.allPatients = false;
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapPays, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
                if (alAddWrapTrans != null && alAddWrapTrans.auditLog != null && ValneVo.NotNullOrEmpty(tramt)) {
                    alAddWrapTrans.auditLog.acctid = 0;
                    alAddWrapTrans.auditLog.acctidList = tramt;
                    alAddWrapTrans.auditLog.allPatients = false;
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapTrans, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
            }
        }
        /// <summary>
        /// Lists one payment type with no card filter.
        /// </summary>
        private void displayLVP(int mode, int num, String text) {
            displayLVP(mode, num, null, text);
        }
        /// <summary>
        /// Lists one payment type, optionally for a single card name.
        /// </summary>
        private void displayLVP(int mode, int num, String typecc, String text) {
            var nums = new int[] { num };
            displayLVBoth(mode, null, nums, typecc, text);
        }
        /// <summary>
        /// Parses the Tag in the same way as displayDayBoth, but uses mode -1 so the whole loaded
        /// range is searched, and adds the mtd caption in front of the name.
        /// </summary>
        private void displayMonBoth(object sender, EventArgs e) {
            var flag = false;
            var temp = ((LinkLabel)sender).Tag.ToString();
            if (temp.StartsWith("fee")) {
                flag = true;
                temp = temp.Substring(3);
            }
            string[] tempArr = temp.Split(new Char[] { ',' });
            var tempNum = new List<int>();
            var tempPNum = new List<int>();
            for (var i = 0; i < tempArr.Length; i++) {
                if (tempArr[i].StartsWith("*")) {
                    tempPNum.Add(int.Parse(tempArr[i].Substring(1)));
                } else {
                    tempNum.Add(int.Parse(tempArr[i]));
                }
            }
            displayLVBoth(-1, tempNum.ToArray(), tempPNum.ToArray(), null, mtd + " " + ((LinkLabel)sender).Name.ToString(), flag);
        }

        /// <summary>
        /// Lists one bill group over the whole loaded range.
        /// </summary>
        private void displayMonCat(object sender, EventArgs e) {

            var temp = int.Parse(((LinkLabel)sender).Tag.ToString());

            displayLV(-1, temp, mtd + " " + ((LinkLabel)sender).Name.ToString());
        }

        /// <summary>
        /// Formats hundredths with two decimals, a comma before each thousands group and
        /// parentheses for negatives. 5 gives "0.05", 42 gives "0.42", and -123456 gives
        /// "(1,234.56)". For 123456789 the first comma gives "1,23456789", the second
        /// "1,234,56789", and the decimal point "1,234,567.89".
        /// </summary>
        public static string displayMoneyAccount(long temp) {
            var neg = "";
            var neg2 = "";
            if (temp < 0) {
                neg = "(";
                neg2 = ")";
                temp = -temp;
            }
            if (temp < 10) {
                return neg + "0.0" + temp + neg2;
            } else if (temp < 100) {
                return neg + "0." + temp + neg2;
            } else {
                var temp2 = temp.ToString();
                if (temp >= 100000000) {
                    temp2 = temp2.Substring(0, temp2.Length - 8) + ',' + temp2.Substring(temp2.Length - 8);
                }
                if (temp >= 100000)
                    temp2 = temp2.Substring(0, temp2.Length - 5) + ',' + temp2.Substring(temp2.Length - 5);
                return neg + temp2.Substring(0, temp2.Length - 2) + '.' + temp2.Substring(temp2.Length - 2) + neg2;
            }
        }

        /// <summary>
        /// Works like displayDayPCat over the whole loaded range, with the mtd caption in front.
        /// </summary>
        private void displayMonPCat(object sender, EventArgs e) {
            var temp = ((LinkLabel)sender).Tag.ToString();
            if (temp.IndexOf(',') == -1) {
                var temp2 = int.Parse(((LinkLabel)sender).Tag.ToString());
                displayLVP(-1, temp2, mtd + " " + ((LinkLabel)sender).Name.ToString());
            } else {
                var strs = temp.Split(new Char[] { ',' });
                var ints = new int[strs.Length];
                for (var i = 0; i < ints.Length; i++) {
                    ints[i] = int.Parse(strs[i]);
                }
                displayLVBoth(-1, null, ints, null, mtd + " " + ((LinkLabel)sender).Name.ToString());
            }
        }

        /// <summary>
        /// Lists type 1 payments of the named card over the whole loaded range, or type 22 when the
        /// name ends in " - INS".
        /// </summary>
        private void displayMonPCC(object sender, EventArgs e) {
            var temp = ((LinkLabel)sender).Tag.ToString();
            var temp2 = 1;
            if (temp.EndsWith(" - INS")) {
                temp2 = 22;
                temp = temp.Substring(0, temp.Length - 6);
            }

            displayLVP(-1, temp2, temp, mtd + " " + temp);
        }

        /// <summary>
        /// Runs on the worker thread in the background path. It picks type and the date range to
        /// load, which can be wider than the report period so the second column has data, then
        /// loads everything the build needs. Any exception is caught and shown as a message, and
        /// the arrays stay as they were.
        /// </summary>
        public virtual void doWork(object sender, DoWorkEventArgs e) {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            try {
                DateTime? first;
                DateTime? last;

                // When eday is in the same month and year as day, type becomes 1 and the whole
                // month is loaded. A range covering exactly that full month becomes type 2 and
                // loads from January 1 instead. For example, the 1st to the last day of a month
                // loads the year to date, while the 5th to the 20th loads just that month.
                if (eday == null || ((day.Value.Month == eday.Value.Month) && day.Value.Year == eday.Value.Year)) {
                    if (eday != null) {
                        type = 1;
                    }
                    first = getFirstDayOfMonth(day);
                    last = getLastDayOfMonth(eday);
                    if (type == 1 && first.Equals(day) && last.Equals(eday)) {
                        type = 2;
                        first = new DateTime(day.Value.Year, 1, 1);
                        mtd = "YTD Totals";
                    }

                    pays = admin.getTransP(first, last, out alAddWrapPays);
                    trans = admin.getTrans(first, last, out alAddWrapTrans);
                } else if (day.Value.Year == eday.Value.Year) {
                    type = 2;
                    first = new DateTime(day.Value.Year, 1, 1);
                    last = eday;
                    mtd = "YTD Totals";
                    pays = admin.getTransP(first, last, out alAddWrapPays);
                    trans = admin.getTrans(first, last, out alAddWrapTrans);
                } else {
                    type = 3;
                    pays = admin.getTransP(day, eday, out alAddWrapPays);
                    trans = admin.getTrans(day, eday, out alAddWrapTrans);
                }
                bills = admin.getBills();
                ins = admin.getInsurances();
                doctors = admin.getAllDrs();
                doctorGroups = EmployeeGroup.getAllGroups(true, true);
                var bgroups = admin.readBillGroupDefaults();
                // Two synthetic groups are appended: "-4,Missing" for unknown codes and uncovered
                // payment parts, and "-3,Sales Tax" for tax codes. Their positions fix the Length
                // - 2 fallback.
                var newbgroups = new String[bgroups.Length + 2];
                Array.Copy(bgroups, newbgroups, bgroups.Length);
                newbgroups[bgroups.Length] = "-4,Missing";
                newbgroups[bgroups.Length + 1] = "-3,Sales Tax";
                this.bgroups = newbgroups;
            } catch (Exception t) {
                MessageBox.Show("Error occurred:" + t);
            }
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Reports whether a group id is in the missing list; a null or empty list means none.
        /// </summary>
        private bool findMissing(int group) {
            if ((missingCats == null) || (missingCats.Count == 0)) {
                return false;
            } else
                return missingCats.Contains(group);
        }

        /// <summary>
        /// Maps the flag to a sum: true gives patient and false gives insurance.
        /// </summary>
        private long getAmount(int bgroup, ArrayList al, bool pat_amount) {
            if (pat_amount)
                return getAmount(bgroup, al, Amount.patient);
            else
                return getAmount(bgroup, al, Amount.insurance);
        }

        /// <summary>
        /// Returns the chosen sum of the first entry whose key equals bgroup. For -4 it is the
        /// first entry whose key is in missingCats or equals -4. addTrans and addTransP merge equal
        /// keys, so a direct key has at most one entry. A key that is absent gives 0.
        /// </summary>
        private long getAmount(int bgroup, ArrayList al, Amount pat_amount) {
            for (var i = 0; i < al.Count; i++) {
                var temp = (BillCatItems)al[i];
                if (bgroup == -4 && findMissing(temp.bgroup) || temp.bgroup == bgroup) {
                    switch (pat_amount) {
                        case Amount.patient:
                            return (temp.pat);
                        case Amount.insurance:
                            return (temp.ins);
                        case Amount.fee:
                            return (temp.fee);
                        default:
                            return 0;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// "TAX" and "TAX2" map to -3. Other codes are matched exactly against billid and return
        /// that bill's group. Null or unmatched codes give -4.
        /// </summary>
        public virtual int getBillGroup(String bc) {
            if (bc != null) {
                if ((String.Equals(bc, "TAX") || String.Equals(bc, "TAX2"))) {
                    return -3;
                } else {
                    for (var i = 0; i < bills.Length; i++) {
                        if (String.Equals(bc, bills[i].billid)) {
                            return bills[i].group;
                        }
                    }
                }
            }
            return -4;
        }

        /// <summary>
        /// Gives the index in bgroups of a code's group, for use as a splitArr row. Groups not in
        /// bgroups go to index Length - 2, the Missing entry.
        /// </summary>
        private int getBillGroupNum(String bc) {
            var temp = getBillGroup(bc);
            for (var j = 0; j < bgroups.Length; j++) {
                var bgroup = int.Parse(bgroups[j].Substring(0, bgroups[j].IndexOf(',')));
                if (temp == bgroup) {
                    return j;
                }
            }
            return bgroups.Length - 2;
        }

        /// <summary>
        /// Search starts at index 1 and skips non-Employee items such as groups. An unknown id is
        /// shown as its number.
        /// </summary>
        private String getDoc(int empid) {
            for (var i = 1; i < comboBox1.Items.Count; i++) {
                if ((comboBox1.Items[i] is Employee) && (empid == (((Employee)comboBox1.Items[i]).empid))) {
                    return ((Employee)comboBox1.Items[i]).initials;
                }
            }
            return empid.ToString();
        }

        /// <summary>
        /// An Employee gives one id and a group gives its ids. Any other selection, such as the
        /// "All Doctors" text item, gives an empty list, which means no filter.
        /// </summary>
        private List<int> getEmpids() {
            var empids = new List<int>();
            if (comboBox1.SelectedItem is Employee) {
                empids.Add(((Employee)comboBox1.SelectedItem).empid);
            } else if (comboBox1.SelectedItem is NORMETOGroupItem) {
                empids.AddRange(((NORMETOGroupItem)comboBox1.SelectedItem).ids);
            }

            return (empids);
        }

        /// <summary>
        /// Both month helpers need a value and throw on null.
        /// </summary>
        private DateTime? getFirstDayOfMonth(DateTime? d) {
            return new DateTime(d.Value.Year, d.Value.Month, 1);
        }

        /// <summary>
        /// Id 0 gives an empty name, and an id not in ins gives the id as text.
        /// </summary>
        private String getInsName(int insid) {
            if (insid == 0) {
                return "";
            } else {
                for (var i = 0; i < ins.Length; i++) {
                    if (ins[i].insid == insid) {
                        return ins[i].getInsValue(1, Insurance.ifields.name);
                    }
                }

                return insid.ToString();
            }
        }

        /// <summary>
        /// DaysInMonth accounts for leap years, so February gives the 29th in a leap year.
        /// </summary>
        private DateTime? getLastDayOfMonth(DateTime? d) {
            return new DateTime(d.Value.Year, d.Value.Month, DateTime.DaysInMonth(d.Value.Year, d.Value.Month));
        }

        /// <summary>
        /// Without multiple locations, with nothing selected, or with an empty group, the result is
        /// {0}, which every filter reads as all locations. A location gives its own id and a group
        /// gives its id list.
        /// </summary>
        private List<int> getLocationID() {
            if (!admin.multiLocation || cmbLocation.SelectedIndex == -1)
                return new List<int>() { 0 };
            else if (cmbLocation.SelectedItem is NORMETOLocation)
                return new List<int>() { ((NORMETOLocation)cmbLocation.SelectedItem).locid };
            else if (cmbLocation.SelectedItem is NORMETOGroupItem) {
                if (((NORMETOGroupItem)cmbLocation.SelectedItem).ids.Count > 0)
                    return ((NORMETOGroupItem)cmbLocation.SelectedItem).ids;
            }
            return new List<int>() { 0 };
        }

        /// <summary>
        /// Designer layout. Besides cmbLocation's handler added in workCompleted, the three check
        /// boxes rebuild the summary through comboBox1_SelectedIndexChanged. The link radio buttons
        /// go through linkAll_CheckedChanged and invloc through cmbLocation_SelectedIndexChanged.
        /// The detail list starts hidden under panel1's area.
        /// </summary>
        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_dp));
            this.label1 = new Label();
            this.comboBox1 = new ComboBox();
            this.button1 = new Button();
            this.label39 = new Label();
            this.label43 = new Label();
            this.button2 = new Button();
            this.button4 = new Button();
            this.panel1 = new Panel();
            this.btnPrintToFile = new Button();
            this.linkedPayments = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.linkAll = new RadioButton();
            this.linkWO = new RadioButton();
            this.linkReturn = new RadioButton();
            this.linkDisc = new RadioButton();
            this.ReturnsInProduction = new CheckBox();
            this.listView1 = new NORMETOListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.columnHeader9 = new ColumnHeader();
            this.columnHeader10 = new ColumnHeader();
            this.columnHeader11 = new ColumnHeader();
            this.label74 = new Label();
            this.panelLoc = new Panel();
            this.cmbLocation = new ComboBox();
            this.invloc = new RadioButton();
            this.payLoc = new RadioButton();
            this.label2 = new Label();
            this.comparePrevYear = new CheckBox();
            this.btnRefresh = new Button();
            this.groupBox1.SuspendLayout();
            this.panelLoc.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(197, 11);
            this.label1.Name = "label1";
            this.label1.Size = new Size(134, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Production Report for ";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.Font = new Font("Arial", 12F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.comboBox1.Items.AddRange(new object[] {
            "All Doctors"});
            this.comboBox1.Location = new Point(337, 6);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(248, 27);
            this.comboBox1.TabIndex = 56;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Enabled = false;
            this.button1.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new Point(592, 8);
            this.button1.Name = "button1";
            this.button1.Size = new Size(104, 24);
            this.button1.TabIndex = 57;
            this.button1.Text = "Print";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label39
            // 
            this.label39.Font = new Font("Arial", 12F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label39.Location = new Point(12, 6);
            this.label39.Name = "label39";
            this.label39.Size = new Size(187, 38);
            this.label39.TabIndex = 58;
            this.label39.Text = "Date:";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Font = new Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label43.ForeColor = System.Drawing.Color.Red;
            this.label43.Location = new Point(8, 63);
            this.label43.Name = "label43";
            this.label43.Size = new Size(244, 16);
            this.label43.TabIndex = 63;
            this.label43.Text = "Gathering Information from Database";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new Point(854, 8);
            this.button2.Name = "button2";
            this.button2.Size = new Size(121, 23);
            this.button2.TabIndex = 65;
            this.button2.Text = "Back to Summary";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.Navy;
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new Point(854, 34);
            this.button4.Name = "button4";
            this.button4.Size = new Size(121, 23);
            this.button4.TabIndex = 107;
            this.button4.Text = "Back to Credit";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Visible = false;
            this.button4.Click += new EventHandler(this.button4_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new Point(1, 82);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(971, 559);
            this.panel1.AutoScroll = true;
            this.panel1.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            this.panel1.TabIndex = 112;
            this.panel1.Font = new Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // 
            // btnPrintToFile
            // 
            this.btnPrintToFile.BackColor = System.Drawing.Color.Navy;
            this.btnPrintToFile.Enabled = false;
            this.btnPrintToFile.Font = new Font("Arial", 12F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintToFile.ForeColor = System.Drawing.Color.White;
            this.btnPrintToFile.Location = new Point(592, 33);
            this.btnPrintToFile.Name = "btnPrintToFile";
            this.btnPrintToFile.Size = new Size(104, 24);
            this.btnPrintToFile.TabIndex = 114;
            this.btnPrintToFile.Text = "Print to File";
            this.btnPrintToFile.UseVisualStyleBackColor = false;
            this.btnPrintToFile.Click += new System.EventHandler(this.btnPrintToFile_Click);
            // 
            // linkedPayments
            // 
            this.linkedPayments.AutoSize = true;
            this.linkedPayments.Location = new Point(700, 9);
            this.linkedPayments.Name = "linkedPayments";
            this.linkedPayments.Size = new Size(114, 20);
            this.linkedPayments.TabIndex = 167;
            this.linkedPayments.Text = "Link Payments";
            this.linkedPayments.UseVisualStyleBackColor = true;
            this.linkedPayments.Visible = false;
            this.linkedPayments.CheckedChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.linkAll);
            this.groupBox1.Controls.Add(this.linkWO);
            this.groupBox1.Controls.Add(this.linkReturn);
            this.groupBox1.Controls.Add(this.linkDisc);
            this.groupBox1.Location = new Point(1, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(190, 54);
            this.groupBox1.TabIndex = 168;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Link Categories";
            this.groupBox1.Visible = false;
            // 
            // linkAll
            // 
            this.linkAll.AutoSize = true;
            this.linkAll.Checked = true;
            this.linkAll.Location = new Point(106, 31);
            this.linkAll.Name = "linkAll";
            this.linkAll.Size = new Size(41, 20);
            this.linkAll.TabIndex = 4;
            this.linkAll.TabStop = true;
            this.linkAll.Text = "All";
            this.linkAll.UseVisualStyleBackColor = true;
            this.linkAll.CheckedChanged += new System.EventHandler(this.linkAll_CheckedChanged);
            // 
            // linkWO
            // 
            this.linkWO.AutoSize = true;
            this.linkWO.Location = new Point(106, 13);
            this.linkWO.Name = "linkWO";
            this.linkWO.Size = new Size(84, 20);
            this.linkWO.TabIndex = 2;
            this.linkWO.Text = "Write Offs";
            this.linkWO.UseVisualStyleBackColor = true;
            this.linkWO.CheckedChanged += new System.EventHandler(this.linkAll_CheckedChanged);
            // 
            // linkReturn
            // 
            this.linkReturn.AutoSize = true;
            this.linkReturn.Location = new Point(10, 32);
            this.linkReturn.Name = "linkReturn";
            this.linkReturn.Size = new Size(71, 20);
            this.linkReturn.TabIndex = 1;
            this.linkReturn.Text = "Returns";
            this.linkReturn.UseVisualStyleBackColor = true;
            this.linkReturn.CheckedChanged += new System.EventHandler(this.linkAll_CheckedChanged);
            // 
            // linkDisc
            // 
            this.linkDisc.AutoSize = true;
            this.linkDisc.Location = new Point(10, 13);
            this.linkDisc.Name = "linkDisc";
            this.linkDisc.Size = new Size(77, 20);
            this.linkDisc.TabIndex = 0;
            this.linkDisc.Text = "Discount";
            this.linkDisc.UseVisualStyleBackColor = true;
            this.linkDisc.CheckedChanged += new System.EventHandler(this.linkAll_CheckedChanged);
            // 
            // ReturnsInProduction
            // 
            this.ReturnsInProduction.AutoSize = true;
            this.ReturnsInProduction.Location = new Point(700, 36);
            this.ReturnsInProduction.Name = "ReturnsInProduction";
            this.ReturnsInProduction.Size = new Size(152, 20);
            this.ReturnsInProduction.TabIndex = 169;
            this.ReturnsInProduction.Text = "Returns In Production";
            this.ReturnsInProduction.UseVisualStyleBackColor = true;
            this.ReturnsInProduction.Visible = false;
            this.ReturnsInProduction.CheckedChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // listView1
            // 
            this.listView1.Anchor = (AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new Point(2, 82);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(979, 551);
            this.listView1.TabIndex = 113;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Visible = false;
            this.listView1.ColumnClick += new ColumnClickEventHandler(this.columnClick);
            this.listView1.VisibleChanged += new System.EventHandler(this.listView1_VisibleChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.loadInvoice);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 87;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Patient";
            this.columnHeader2.Width = 148;
            // 
            // columnHeader3
            // 
            this.columnHeader3.DisplayIndex = 3;
            this.columnHeader3.Text = "Invoice";
            this.columnHeader3.TextAlign = HorizontalAlignment.Right;
            this.columnHeader3.Width = 71;
            // 
            // columnHeader4
            // 
            this.columnHeader4.DisplayIndex = 4;
            this.columnHeader4.Text = "BC";
            this.columnHeader4.Width = 114;
            // 
            // columnHeader5
            // 
            this.columnHeader5.DisplayIndex = 5;
            this.columnHeader5.Text = "Description";
            this.columnHeader5.Width = 146;
            // 
            // columnHeader6
            // 
            this.columnHeader6.DisplayIndex = 7;
            this.columnHeader6.Text = "Pat Tot";
            this.columnHeader6.TextAlign = HorizontalAlignment.Right;
            this.columnHeader6.Width = 65;
            // 
            // columnHeader7
            // 
            this.columnHeader7.DisplayIndex = 8;
            this.columnHeader7.Text = "Ins Tot";
            this.columnHeader7.TextAlign = HorizontalAlignment.Right;
            this.columnHeader7.Width = 65;
            // 
            // columnHeader8
            // 
            this.columnHeader8.DisplayIndex = 10;
            this.columnHeader8.Text = "Total";
            this.columnHeader8.TextAlign = HorizontalAlignment.Right;
            this.columnHeader8.Width = 70;
            // 
            // columnHeader9
            // 
            this.columnHeader9.DisplayIndex = 2;
            this.columnHeader9.Text = "Emp";
            this.columnHeader9.Width = 71;
            // 
            // columnHeader10
            // 
            this.columnHeader10.DisplayIndex = 6;
            this.columnHeader10.Text = "Insurance";
            this.columnHeader10.Width = 74;
            // 
            // columnHeader11
            // 
            this.columnHeader11.DisplayIndex = 9;
            this.columnHeader11.Text = "Fee Tot";
            this.columnHeader11.TextAlign = HorizontalAlignment.Right;
            this.columnHeader11.Width = 65;
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new Point(3, 1);
            this.label74.Name = "label74";
            this.label74.Size = new Size(121, 14);
            this.label74.TabIndex = 2;
            this.label74.Text = "Payments Placed Under";
            // 
            // panelLoc
            // 
            this.panelLoc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.panelLoc.Controls.Add(this.cmbLocation);
            this.panelLoc.Controls.Add(this.label74);
            this.panelLoc.Controls.Add(this.invloc);
            this.panelLoc.Controls.Add(this.payLoc);
            this.panelLoc.Controls.Add(this.label2);
            this.panelLoc.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.panelLoc.Location = new Point(235, 38);
            this.panelLoc.Name = "panelLoc";
            this.panelLoc.Size = new Size(351, 39);
            this.panelLoc.TabIndex = 172;
            this.panelLoc.Visible = false;
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLocation.FormattingEnabled = true;
            this.cmbLocation.Location = new Point(100, 15);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new Size(248, 22);
            this.cmbLocation.Sorted = true;
            this.cmbLocation.TabIndex = 174;
            // 
            // invloc
            // 
            this.invloc.AutoSize = true;
            this.invloc.Checked = true;
            this.invloc.Location = new Point(250, -1);
            this.invloc.Name = "invloc";
            this.invloc.Size = new Size(103, 18);
            this.invloc.TabIndex = 1;
            this.invloc.TabStop = true;
            this.invloc.Text = "Invoice Location";
            this.invloc.UseVisualStyleBackColor = true;
            this.invloc.CheckedChanged += new System.EventHandler(this.cmbLocation_SelectedIndexChanged);
            // 
            // payLoc
            // 
            this.payLoc.AutoSize = true;
            this.payLoc.Location = new Point(134, -1);
            this.payLoc.Name = "payLoc";
            this.payLoc.Size = new Size(110, 18);
            this.payLoc.TabIndex = 0;
            this.payLoc.Text = "Payment Location";
            this.payLoc.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(4, 18);
            this.label2.Name = "label2";
            this.label2.Size = new Size(51, 14);
            this.label2.TabIndex = 168;
            this.label2.Text = "Location:";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // comparePrevYear
            // 
            this.comparePrevYear.AutoSize = true;
            this.comparePrevYear.Location = new Point(700, 51);
            this.comparePrevYear.Name = "comparePrevYear";
            this.comparePrevYear.Size = new Size(204, 20);
            this.comparePrevYear.TabIndex = 173;
            this.comparePrevYear.Text = "Compare Prev Year (not ready)";
            this.comparePrevYear.UseVisualStyleBackColor = true;
            this.comparePrevYear.Visible = false;
            this.comparePrevYear.CheckedChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = Color.Navy;
            this.btnRefresh.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = Color.White;
            this.btnRefresh.Location = new Point(900, 57);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(75, 24);
            this.btnRefresh.TabIndex = 512;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Visible = false;
            this.btnRefresh.Click += new EventHandler(btnRefresh_Click);
            // 
            // repPage_dp
            // 
            this.AutoScaleBaseSize = new Size(6, 15);
            this.BackColor = Color.White;
            this.ClientSize = new Size(984, 647);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.ReturnsInProduction);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnPrintToFile);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.linkedPayments);
            this.Controls.Add(this.comparePrevYear);
            this.Controls.Add(this.panelLoc);
            this.Font = new Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "repPage_dp";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Production Report";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelLoc.ResumeLayout(false);
            this.panelLoc.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Switching a radio button raises CheckedChanged on both the old and the new button.
        /// Rebuilding only for the checked one runs the build once.
        /// </summary>
        private void linkAll_CheckedChanged(object sender, EventArgs e) {
            if (((RadioButton)sender).Checked) {
                comboBox1_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// The detail list and the summary panel share one area, so exactly one is visible, and the
        /// back button shows only with the list.
        /// </summary>
        private void listView1_VisibleChanged(object sender, EventArgs e) {
            panel1.Visible = !listView1.Visible;
            button2.Visible = listView1.Visible;
        }

        /// <summary>
        /// Opens the selected row's invoice using its invoice number cell and its last cell, the
        /// account id. Rows from displayLVBoth and loadLinkPay both keep the account id last. Rows
        /// with either cell empty, like the totals row, are ignored.
        /// </summary>
        private void loadInvoice(object sender, EventArgs e) {
            if (sender == null || !(sender is ListView) || ((ListView)sender).SelectedItems == null || ((ListView)sender).SelectedItems.Count < 1)
                return;

            try {
                var item = ((ListView)sender).SelectedItems[0];
                if (!item.SubItems[2].Text.Equals("") && !item.SubItems[item.SubItems.Count - 1].Text.Equals("")) {
                    var subItem = int.Parse(item.SubItems[2].Text);
                    var subItemTag = int.Parse(item.SubItems[item.SubItems.Count - 1].Text);
                    admin.loadMainEH(null, new loadMainEventArgs((normeto.opti.utilities.Utilities.mwtype)1, subItemTag, subItem, null));
                }
            } catch (NORMETOException) {
            }
        }

        /// <summary>
        /// Lists what makes up one group's Adjustments amount in linked mode. The Tag is the group
        /// id taken from bgroups. It uses the empids from the last rebuild and the same period and
        /// radio filters as the linked-payments block. Payment rows have eleven cells with the
        /// account id last, and no totals row is added.
        /// </summary>
        private void loadLinkPay(object sender, EventArgs e) {
            var temp = ((LinkLabel)sender).Tag.ToString();
            label43.Text = "Category: " + ((LinkLabel)sender).Name.ToString();
            listView1.Items.Clear();
            listView1.Visible = true;
            var LocationID = getLocationID();
            var bInt = int.Parse(temp);
            var type2 = payLoc.Checked;
            var type3 = invloc.Checked;
            List<int> pats = null;
            List<int> pamt = null;
            List<int> tramt = null;
            if (pays != null) {
                for (var i = 0; i < pays.Length; i++) {
                    var trans2 = pays[i];
                    if ((empids.Count == 0 || empids.Contains(pays[i].empid)) && (LocationID.Contains(0) || (type2 && LocationID.Contains(pays[i].locid)) || (type3 && LocationID.Contains(pays[i].invoicelocid))) && (trans2.pat_bal + trans2.ins_bal != 0 && !trans2.isTransfer()) && ((this.type == 0 && pays[i].day.Value.Date.Equals(day.Value.Date)) || ((this.type == 1 || this.type == 2) && (DateTime.Compare(pays[i].day.Value.Date, day.Value.Date) != -1) && (DateTime.Compare(pays[i].day.Value.Date, eday.Value.Date) != 1)) || (this.type == 3))) {
                        var cc = (trans2.type == 0 || trans2.type == 2 || trans2.type == 1 || trans2.type == 3 || trans2.type == 21 || trans2.type == 22);
                        // Applied payment types are excluded. All keeps every other type, Discount
                        // drops types 7 and 11, and Write Offs keeps only type 7. With Returns
                        // selected no payment passes, and the returns come from the transaction
                        // loop below.
                        if (!cc && (linkAll.Checked || (linkDisc.Checked && pays[i].type != 7 && pays[i].type != 11) ||
                             (linkWO.Checked && pays[i].type == 7))) {
                            var pat = trans2.pat_bal * -1;
                            var ins = trans2.ins_bal * -1;
                            if (empids.Count == 0 || empids.Contains(trans2.empid)) {
                                var arr = trans2.getTransPDetails();
                                if (arr.Length != 0) {
                                    for (int j = 0; j < arr.Length; j++) {
                                        var tpd = arr[j];
                                        var bInt2 = getBillGroup(tpd.getBC());
                                        var tpdPat = tpd.getPat();
                                        var tpdIns = tpd.getIns();
                                        ins -= tpdIns;
                                        pat -= tpdPat;
                                        // Detail lines whose group id equals the Tag are listed
                                        // with the detail's own code and amounts.
                                        if (bInt == bInt2) {
                                            var nLength = 11;
                                            var strarr = new String[nLength];
                                            strarr[0] = NORMETOAdmin.displayDate(pays[i].day);
                                            normeto.libs.AuditLog_RecordAction.AddWrapper al = null;
                                            strarr[1] = admin.getPatientName(pays[i].acctid, out al);
                                            if (pays[i].acctid > 0) {
                                                ValneVo.Add(ref pats, pays[i].acctid);
                                                ValneVo.Add(ref pamt, pays[i].acctid);
                                            }
                                            strarr[2] = pays[i].invoiceid.ToString();
                                            strarr[3] = tpd.getBC();
                                            strarr[4] = pays[i].getDesc();
                                            strarr[5] = displayMoneyAccount(tpd.getPat());
                                            strarr[6] = displayMoneyAccount(tpd.getIns());
                                            strarr[7] = displayMoneyAccount(tpd.getTot());
                                            strarr[8] = getDoc(pays[i].empid);
                                            strarr[9] = getInsName(pays[i].insid);
                                            strarr[10] = pays[i].acctid.ToString();
                                            listView1.Items.Add(new ListViewItem(strarr));
                                        }
                                    }
                                    // For the Missing group, the uncovered remainder is listed as
                                    // its own row, and a detail with code 0 carrying it is added
                                    // to the shared payment.
                                    if ((bInt == -4 && (pat != 0 || ins != 0)) && !cc) {
                                        trans2.addDetail(new TransPDetail(pat, ins, null, 0, "", 0));
                                        var nLength = 11;
                                        var strarr = new String[nLength];
                                        strarr[0] = NORMETOAdmin.displayDate(pays[i].day);
                                        normeto.libs.AuditLog_RecordAction.AddWrapper al = null;
                                        strarr[1] = admin.getPatientName(pays[i].acctid, out al);
                                        if (pays[i].acctid > 0) {
                                            ValneVo.Add(ref pats, pays[i].acctid);
                                            ValneVo.Add(ref pamt, pays[i].acctid);
                                        }
                                        strarr[2] = pays[i].invoiceid.ToString();
                                        strarr[3] = pays[i].getDetailsBC();
                                        strarr[4] = pays[i].getDesc();
                                        strarr[5] = displayMoneyAccount(pat);
                                        strarr[6] = displayMoneyAccount(ins);
                                        strarr[7] = displayMoneyAccount(pat + ins);
                                        strarr[8] = getDoc(pays[i].empid);
                                        strarr[9] = getInsName(pays[i].insid);
                                        strarr[10] = pays[i].acctid.ToString();
                                        listView1.Items.Add(new ListViewItem(strarr));
                                    }
                                } else {
                                    // A payment with no details is listed in full only under the
                                    // Missing group.
                                    if (bInt == -4 && !cc) {
                                        var nLength = 11;
                                        var strarr = new String[nLength];
                                        strarr[0] = NORMETOAdmin.displayDate(pays[i].day);
                                        normeto.libs.AuditLog_RecordAction.AddWrapper al = null;
                                        strarr[1] = admin.getPatientName(pays[i].acctid, out al);
                                        if (pays[i].acctid > 0) {
                                            ValneVo.Add(ref pats, pays[i].acctid);
                                            ValneVo.Add(ref pamt, pays[i].acctid);
                                        }
                                        strarr[2] = pays[i].invoiceid.ToString();
                                        strarr[3] = pays[i].getDetailsBC();
                                        strarr[4] = pays[i].getDesc();
                                        strarr[5] = displayMoneyAccount(pays[i].pat_bal);
                                        strarr[6] = displayMoneyAccount(pays[i].ins_bal);
                                        strarr[7] = displayMoneyAccount(pays[i].ins_bal + pays[i].pat_bal);
                                        strarr[8] = getDoc(pays[i].empid);
                                        strarr[9] = getInsName(pays[i].insid);
                                        strarr[10] = pays[i].acctid.ToString();
                                        listView1.Items.Add(new ListViewItem(strarr));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (trans != null) {
                for (var i = 0; i < trans.Length; i++) {
                    if ((empids.Count == 0 || empids.Contains(trans[i].in_empid)) && !trans[i].isVoid() && (LocationID.Contains(0) || LocationID.Contains(trans[i].locid))) {
                        if ((this.type == 0 && trans[i].invoicedt.Value.ToString("MM/dd/yyyy").Equals(day.Value.ToString("MM/dd/yyyy"))) || ((this.type == 1 || this.type == 2) && (DateTime.Compare(trans[i].invoicedt.Value.Date, day.Value.Date) != -1) && (DateTime.Compare(trans[i].invoicedt.Value.Date, eday.Value.Date) != 1))) {
                            // Returns are listed when the All or Returns option is set and returns
                            // are excluded from production. Here getBillGroupNum of the code must
                            // equal the Tag value.
                            if ((linkAll.Checked || linkReturn.Checked) && !ReturnsInProduction.Checked && trans[i].isReturn()) {
                                var bint = getBillGroupNum(trans[i].bc);
                                if (bint != bInt)
                                    continue;
                                var nLength = 11;
                                var strarr = new String[nLength];
                                strarr[0] = NORMETOAdmin.displayDate(trans[i].invoicedt);
                                normeto.libs.AuditLog_RecordAction.AddWrapper al = null;
                                strarr[1] = admin.getPatientName(trans[i].acctid, out al);
                                if (trans[i].acctid > 0) {
                                    ValneVo.Add(ref pats, trans[i].acctid);
                                    ValneVo.Add(ref tramt, trans[i].acctid);
                                }
                                strarr[2] = trans[i].invoiceid.ToString();
                                strarr[3] = trans[i].bc;
                                strarr[4] = trans[i].getValue("a");
                                strarr[5] = displayMoneyAccount(trans[i].pat_bal);
                                strarr[6] = displayMoneyAccount(trans[i].ins_bal);
                                strarr[7] = displayMoneyAccount(trans[i].pat_bal + trans[i].ins_bal);
                                strarr[8] = getDoc(trans[i].in_empid);
                                strarr[9] = getInsName(trans[i].insid);
                                strarr[10] = trans[i].acctid.ToString();
                                listView1.Items.Add(new ListViewItem(strarr));
                            }
                            // Discount transactions are listed only when the Tag is 8, and then
                            // every transaction in the period is listed.
                            if ((linkAll.Checked || linkDisc.Checked) && (bInt == 8)) {
                                var nLength = 11;
                                var strarr = new String[nLength];
                                strarr[0] = NORMETOAdmin.displayDate(trans[i].invoicedt);
                                normeto.libs.AuditLog_RecordAction.AddWrapper al = null;
                                strarr[1] = admin.getPatientName(trans[i].acctid, out al);
                                if (trans[i].acctid > 0) {
                                    ValneVo.Add(ref pats, trans[i].acctid);
                                    ValneVo.Add(ref tramt, trans[i].acctid);
                                }
                                strarr[2] = trans[i].invoiceid.ToString();
                                strarr[3] = trans[i].bc;
                                strarr[4] = trans[i].getValue("a");
                                strarr[5] = displayMoneyAccount(trans[i].pat_bal);
                                strarr[6] = displayMoneyAccount(trans[i].ins_bal);
                                strarr[7] = displayMoneyAccount(trans[i].pat_bal + trans[i].ins_bal);
                                strarr[8] = getDoc(trans[i].in_empid);
                                strarr[9] = getInsName(trans[i].insid);
                                strarr[10] = trans[i].acctid.ToString();
                                listView1.Items.Add(new ListViewItem(strarr));
                            }
                        }
                    }
                }
            }
            // The same audit logging as displayLVBoth, except the payment and transaction entries
            // are marked as showing billing codes.
            if (AuditLog_Status.auditLogIsEnabled()) {
                if (ValneVo.NotNullOrEmpty(pats)) {

                    alAddWrapPatient = new normeto.libs.AuditLog_RecordAction.AddWrapper(
                        new AuditLog_RecordAction(0, pats, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.None, false, null, null, null) {
                            subDataTypeList = new List<NORMETOAdmin.SubDataType>
                            {
                                NORMETOAdmin.SubDataType.Demographics
                            },
                            description = "Patient name"
                        });
                    normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapPatient, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
                if (alAddWrapPays != null && alAddWrapPays.auditLog != null && ValneVo.NotNullOrEmpty(pamt)) {
                    alAddWrapPays.auditLog.acctid = 0;
                    alAddWrapPays.auditLog.acctidList = pamt;
                    alAddWrapPays.auditLog.allPatients = false;
                    alAddWrapPays.auditLog.subDataTypeList = new List<NORMETOAdmin.SubDataType>()
                    {
                        NORMETOAdmin.SubDataType.BillingCodes
                    };
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapPays, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
                if (alAddWrapTrans != null && alAddWrapTrans.auditLog != null && ValneVo.NotNullOrEmpty(tramt)) {
                    alAddWrapTrans.auditLog.acctid = 0;
                    alAddWrapTrans.auditLog.acctidList = tramt;
                    alAddWrapTrans.auditLog.allPatients = false;
                    alAddWrapTrans.auditLog.subDataTypeList = new List<NORMETOAdmin.SubDataType>()
                    {
                        NORMETOAdmin.SubDataType.BillingCodes
                    };
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapTrans, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
            }
        }

        /// <summary>
        /// The form stays disabled until workCompleted. BackgroundWorker runs doWork on a pool
        /// thread and raises RunWorkerCompleted on the thread that started it.
        /// </summary>
        public virtual void run() {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            Enabled = false;
            var workerThread = new BackgroundWorker();
            workerThread.DoWork += doWork;
            workerThread.RunWorkerCompleted += workCompleted;
            workerThread.RunWorkerAsync();
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Fills comboBox1 according to access. Without security level 1, or when the signed-in
        /// employee may view any employee's report, or when the signed-in employee is not a doctor,
        /// the list shows every doctor and group after "All Doctors". Otherwise the only choice is
        /// the signed-in doctor, and the "All Doctors" item is removed.
        /// </summary>
        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e) {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            var add = admin.getSecurityAccess() != 1 || ((admin.currentEmp !=  null) && admin.currentEmp.getViewAnyEmployeesReport());
            if(add || admin.currentEmp == null || !admin.currentEmp.doctor) {
                if (doctors !=  null && doctors.Length>0)
                    comboBox1.Items.AddRange(doctors);

                if(doctorGroups !=  null && doctorGroups.Count > 0)
                    comboBox1.Items.AddRange(doctorGroups.ToArray());
            } else {
                if(admin.currentEmp !=  null)
                    comboBox1.Items.Add(admin.currentEmp);
                if (comboBox1.Items.Count > 0)
                    comboBox1.Items.RemoveAt(0);
            }

			// The location handler is attached here after setLocs fills the list.
			if (admin.multiLocation) {
                panelLoc.Visible = true;
				admin.setLocs(cmbLocation, true, true, -1, false, null, true);
				cmbLocation.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
			}

			comboBox1.Enabled = true;
            button1.Enabled = true;
            btnPrintToFile.Enabled = true;
            label43.Text = string.Empty;
            linkedPayments.Visible = true;
            ReturnsInProduction.Visible = true;
            btnRefresh.Visible = true;
            // Setting the index raises SelectedIndexChanged, which builds the first summary. If
            // the list is empty, no summary is built.
            if (comboBox1.Items.Count > 0)
                comboBox1.SelectedIndex = 0;
            Enabled = true;
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Headers are bold, auto-sized and placed by their top-left corner.
        /// </summary>
        private void writeColHeader(String text, Point loc) {
            var temp = new Label();
            temp.AutoSize = true;
            temp.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            temp.Location = loc;
            temp.Text = text;
            panel1.Controls.Add(temp);
        }

        /// <summary>
        /// A right-aligned label is sized to its measured text plus one pixel and moved left by
        /// that width, so loc.X becomes its right edge and amounts line up. Other alignments
        /// auto-size from loc as the left edge. The label is brought to the front so it draws above
        /// any overlapping control.
        /// </summary>
        private Label writeLabelText(String text, Point loc, ContentAlignment ca) {
            var temp = new Label();
            temp.Text = text;
            if (ca.Equals(ContentAlignment.MiddleRight)) {
                var width = (int)temp.CreateGraphics().MeasureString(text, panel1.Font).Width + 1;
                temp.Width = width;
                loc.X -= width;
            } else {
                temp.AutoSize = true;
            }
            temp.TextAlign = ca;
            temp.Location = loc;
            panel1.Controls.Add(temp);
            temp.BringToFront();
            return temp;
        }

        /// <summary>
        /// Adds a link with no explicit Name, so text2 becomes both its Name and the caption in the
        /// detail view.
        /// </summary>
        private LinkLabel writeLinkLabelText(String text, Point loc, String tag, EventHandler eh, String text2) {
            return writeLinkLabelText(text, loc, tag, eh, text2, null);
        }

        /// <summary>
        /// Each link is 150 wide and moved left by 150, so loc.X is its right edge. Its Name is
        /// text2 unless name is given. Click handlers show Name as the caption, and getVal finds
        /// links by Name.
        /// </summary>
        private LinkLabel writeLinkLabelText(String text, Point loc, String tag, EventHandler eh, String text2, String name) {
            var temp = new LinkLabel();
            temp.Text = text;
            temp.Tag = tag;
            temp.Width = 150;
            loc.X -= 150;
            temp.TextAlign = ContentAlignment.MiddleRight;
            temp.Name = text2;
            temp.Location = loc;
            temp.Click += eh;
            if (name != null)
                temp.Name = name;
            panel1.Controls.Add(temp);
            return temp;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {

        }

        /// <summary>
        /// Opens a new report with the same dates, which reloads everything from admin, then closes
        /// this one.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e) {
            var rpdp = new repPage_dp(admin, day, eday, true);
            Close();
        }

    }
}
