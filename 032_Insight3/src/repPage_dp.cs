/*
 * Builds a production summary for a start date or a date range. doWork loads payments,
 * transactions, billing codes, insurances, doctors and the bill-group list from the admin object,
 * on a BackgroundWorker when the form is shown. workCompleted then fills the doctor and location
 * pickers and selects the first doctor entry, which runs comboBox1_SelectedIndexChanged. That
 * method sums transactions by bill group and payments by payment type into BillCatItems lists,
 * draws labels and link labels into panel1, and copies each row into cachedData for CSV export.
 * Clicking a link label parses its Tag and fills listView1 through displayLVBoth or loadLinkPay,
 * writing audit entries. The fields type, day, eday, bgroups, trans and pays are set by doWork and
 * read by the report and drill-down handlers.
 */
using Callaren;
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Insight3
{
    public partial class repPage_dp : Form
    {
        /// <summary>
        /// Sort direction used by columnClick. It flips only when the same column is clicked twice
        /// in a row.
        /// </summary>
        public bool ascend;
        /// <summary>
        /// Bill groups stored as "number,label" strings. doWork fills it with the configured
        /// defaults followed by "-4,Missing" and "-3,Sales Tax", so index Length - 2 is the Missing
        /// entry that getBillGroupNum falls back to and that the linked section uses for unapplied
        /// amounts.
        /// </summary>
        public string[] bgroups;
        /// <summary>
        /// Billing entries searched by getBillGroup to map a code to its group number.
        /// </summary>
        public Billing[] bills;
        /// <summary>
        /// Five parallel column lists: label, day amount, day percent, period amount and period
        /// percent. Each summary rebuild creates them anew, and btnPrintToFile_Click writes them
        /// out as CSV while the summary panel is showing.
        /// </summary>
        private List<string>[] cachedData;
        /// <summary>
        /// Start date with its time part removed. The constructor reads day.Value, so a start date
        /// is required.
        /// </summary>
        private DateTime? day;
        public Employee[] doctors;
        public List<EmployeeGroup> doctorGroups;
        /// <summary>
        /// End date with its time part removed, or null when none is given. The type 1 and 2 range
        /// tests read eday.Value.
        /// </summary>
        public DateTime? eday;
        /// <summary>
        /// Employee ids from the current comboBox1 selection. An empty list means no doctor filter
        /// is applied.
        /// </summary>
        public List<int> empids;
        /// <summary>
        /// Insurance records searched by getInsName.
        /// </summary>
        public Insurance[] ins;
        private NORMETOAdmin admin;
        /// <summary>
        /// Bill groups that appear in transactions but are not in bgroups. The list is created on
        /// first need and only ever added to, so it keeps its entries across rebuilds. getAmount
        /// folds these groups into the -4 Missing row.
        /// </summary>
        public List<int> missingCats;
        /// <summary>
        /// Title of the period column, also used as a prefix on the captions of period drill-downs.
        /// doWork changes it to "YTD Totals" for year-to-date ranges.
        /// </summary>
        public String mtd;
        /// <summary>
        /// Payments loaded by doWork for the whole fetch range. Each handler filters them again by
        /// doctor, location and date.
        /// </summary>
        public TransP[] pays;
        private AuditLog_RecordAction.AddWrapper alAddWrapPays;
        /// <summary>
        /// Last column sorted by columnClick. It starts at -1, so the first click on any column
        /// keeps the ascending order.
        /// </summary>
        public int pop_up;
        /// <summary>
        /// Transactions loaded by doWork for the whole fetch range.
        /// </summary>
        public Trans[] trans;
        /// <summary>
        /// Audit wrapper returned by admin.getTrans. Drill-downs narrow its account list to the
        /// transactions shown before logging it, and print and export log it again.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapTrans;
        /// <summary>
        /// Report mode set by doWork. 0 is a single day. 1 is a range inside one month that is not
        /// the whole month. 2 is year to date. 3 is a range that spans years. The mode decides how
        /// the day column filters rows everywhere in this class.
        /// </summary>
        public int type;
        /// <summary>
        /// Audit wrapper for patient names. Each drill-down that shows at least one account
        /// replaces it, and print and export reuse it.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapPatient;

        /// <summary>
        /// Sets defaults, stores the dates, builds the controls, writes the date caption and then
        /// loads data. When show is true, run starts doWork on a BackgroundWorker and the form
        /// appears at once. When show is false, doWork and workCompleted run on the calling thread,
        /// so the report is complete before the constructor returns.
        /// </summary>
        public repPage_dp(NORMETOAdmin _admin, DateTime? day, DateTime? eday, bool show)
        {
            components = null;
            pop_up = -1;
            ascend = true;
            type = 0;
            mtd = "MTD Amount";
            this.missingCats = null;
            admin = _admin;
            // day.Value throws InvalidOperationException when no start date is passed. Dropping
            // the time of day lets later comparisons, and the whole-month test in doWork, compare
            // calendar days only.
            this.day = day.Value.Date;
            if (eday.HasValue)
            {
                this.eday = eday.Value.Date;
            }
            // Colours are applied after InitializeComponent so that every designer control already
            // exists.
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            Text = "Production Totals";
            // A two-line range caption is shown only when an end date exists and differs from the
            // start date. Otherwise a single date is shown.
            if (eday.HasValue && !eday.Equals(day))
            {
                label39.Text = "Dates: " + NORMETOAdmin.displayDate(day) + "-\r\n" + NORMETOAdmin.displayDate(eday);
            }
            else
            {
                label39.Text = "Date: " + NORMETOAdmin.displayDate(day);
            }
            if (show)
            {
                // run returns right away. The pickers stay disabled and the "Gathering
                // Information" label stays visible until workCompleted runs.
                run();
                Show();
            }
            else
            {
                // Null sender and event arguments are accepted because neither method reads them.
                doWork(null, null);
                workCompleted(null, null);
            }
        }
        /// <summary>
        /// Reads the amount shown by the panel1 control with the given Name. Examples are the link
        /// labels that writeLinkLabelText names "cat" plus a bill group, "proTotal", "retToday",
        /// "retTot" or "retSalesTaxToday". A missing control shows a message box and yields 0.
        /// Otherwise the control text is converted by NORMETOAdmin.getMoneyValue.
        /// </summary>
        public long getVal(string name) {
            Control control = panel1.Controls[name];
            long ret = 0;
            if (control == null) {
                MessageBox.Show("Missing Field " + name);
            }
            else
                ret = NORMETOAdmin.getMoneyValue(control.Text);            
            return ret;
        }

        /// <summary>
        /// Adds one transaction's patient and insurance balances to the accumulator for its bill
        /// group in al, keeping one BillCatItems per group. Void transactions leave al unchanged.
        /// </summary>
        public virtual void addTrans(Trans t, ArrayList al)
        {
            int group = getBillGroup(t.bc);
            if (!t.isVoid())
            {
                // When returns are kept out of production, a return is moved to a returns group.
                // Its group becomes -6 if its code maps to sales tax (-3) and -5 otherwise. This
                // puts it on the Returns rows instead of its production group.
                if (!ReturnsInProduction.Checked && t.isReturn())
                {
                    if (group == -3)
                    {
                        group = -6;
                    }
                    else
                    {
                        group = -5;
                    }
                }
                // Linear search for the existing accumulator. Returning after the first match
                // keeps one entry per group, which getAmount relies on.
                for (var i = 0; i < al.Count; i++)
                {
                    BillCatItems bci = (BillCatItems)al[i];
                    if (bci.bgroup == group)
                    {
                        bci.pat += t.pat_bal;
                        bci.ins += t.ins_bal;
                        return;
                    }
                }
                // The first transaction of a group starts a new accumulator. Transactions carry no
                // fee, so the fee starts at 0.
                al.Add(new BillCatItems(group, t.pat_bal, t.ins_bal, 0));
            }
        }

        /// <summary>
        /// Same accumulation for payments, but keyed by the payment's type rather than a bill
        /// group, and also summing fees. Payment lists are therefore read with payment type numbers
        /// such as 0, 2, 7 or 20, not bill groups.
        /// </summary>
        public virtual void addTransP(TransP t, ArrayList al)
        {
            for (var i = 0; i < al.Count; i++)
            {
                BillCatItems br = (BillCatItems)al[i];
                if (br.bgroup == t.type)
                {
                    br.pat += t.pat_bal;
                    br.ins += t.ins_bal;
                    br.fee += t.getFees();
                    return;
                }
            }
            al.Add(new BillCatItems(t.type, t.pat_bal, t.ins_bal, t.getFees()));
        }

        /// <summary>
        /// Exports whichever view is showing. The drill-down list goes through
        /// Utilities2.printToFile together with the audit wrappers. The summary is written as CSV
        /// from cachedData.
        /// </summary>
        private void btnPrintToFile_Click(object sender, EventArgs e)
        {
            String name = "";
            String type2 = "";
            DateTime startday = day.Value;
            if (eday.HasValue)
            {
                // When an end date exists, it is appended to the file name after a dash, following
                // the start date.
                type2 = "-" + eday.Value.ToString("MM_dd_yyy");
            }
            name = "ProductionReport-" + startday.ToString("MM_dd_yyyy") + type2;

            if (listView1.Visible)
            {
                // Collects the three audit wrappers. ValneVo.Add receives the list by ref because
                // the list starts out null.
                List<AuditLog_RecordAction.AddWrapper> alAddWraps = null;

                ValneVo.Add(ref alAddWraps, alAddWrapPatient);
                ValneVo.Add(ref alAddWraps, alAddWrapPays);
                ValneVo.Add(ref alAddWraps, alAddWrapTrans);

                Utilities2.printToFile(listView1, name, null, alAddWraps);
            }
            else
            {
                var sb = new System.Text.StringBuilder();
                // Writes one CSV line per entry of cachedData[0]. Cell i is read from each of the
                // five columns, so every column list must hold at least as many entries as the
                // first one, or an ArgumentOutOfRangeException is thrown.
                for (var i = 0; i < cachedData[0].Count; i++)
                {
                    for (var j = 0; j < 5; j++)
                    {
                        // Each cell goes through Utilities.validateStrCSV before its separator. No
                        // comma follows the fifth cell.
                        sb.Append(Utilities.validateStrCSV(cachedData[j][i]));
                        if (j != 4)
                        {
                            sb.Append(",");
                        }
                    }
                    sb.AppendLine();
                }
                var sfd = new SaveFileDialog();
                sfd.AddExtension = true;
                sfd.FileName = name + ".csv";
                // Nothing is written when the dialog is cancelled.
                if (sfd.ShowDialog().Equals(DialogResult.OK))
                {
                    var sw = new System.IO.StreamWriter(sfd.FileName);
                    sw.Write(sb);
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Prints or previews the current view. Both scroll offsets are reset to the origin before
        /// the print handler is attached. The linked-payment controls are hidden during printing
        /// and restored afterwards, and the category group reappears only if linkedPayments is
        /// checked.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                panel1.AutoScrollPosition = new System.Drawing.Point(0, 0);
                this.AutoScrollPosition = new System.Drawing.Point(0, 0);
                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                PrintPreviewDialog ppd = new PrintPreviewDialog();
                linkedPayments.Visible = false;
                groupBox1.Visible = false;
                // CNIPrinter handles the drill-down list. recPage_print handles the summary panel.
                if (listView1.Visible)
                {
                    CNIPrinter cnip = new CNIPrinter(this, 0.90f);
                    pd.PrintPage += cnip.print_PrintPage;
                }
                else
                {
                    Callaren.recPage_print prp = new Callaren.recPage_print(this, "", "", "", "", .9f, null, 20, 50, null, null);
                    pd.PrintPage += prp.PrintPage;
                }
                ppd.Document = pd;
                ppd.FormBorderStyle = FormBorderStyle.Fixed3D;
                ppd.SetBounds(20, 20, this.Width, this.Height);

                // If admin returns no printer settings, nothing is printed or previewed and no
                // audit entry is written.
                PrinterSettings ps = admin.getPrinterSettings();
                if (ps != null)
                {
                    // Print audit entries are written only when the drill-down list, which shows
                    // patient rows, is the view being printed.
                    if (listView1.Visible)
                    {
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapPatient, NORMETOAdmin.DataActionType.Printing, "Printing", "to page");
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapPays, NORMETOAdmin.DataActionType.Printing, "Printing", "to page");
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapTrans, NORMETOAdmin.DataActionType.Printing, "Printing", "to page");
                    }
                    pd.PrinterSettings = ps;
                    pd.DefaultPageSettings = ps.DefaultPageSettings;
                    // Linked mode draws extra columns at x 900 and 1000, and the page is switched
                    // to landscape in that mode.
                    if (linkedPayments.Checked)
                        pd.DefaultPageSettings.Landscape = true;
                    CNIPrinter.FixFPU();
                    // admin.getPrintPreview decides between showing the preview dialog and sending
                    // straight to the printer.
                    if (admin.getPrintPreview())
                    {
                        ppd.ShowDialog();
                    }
                    else
                    {

                        pd.Print();
                    }
                }
            }
            catch (InvalidPrinterException)
            {
                // An invalid printer gets a message. Any other exception is swallowed, so the
                // control restore below still runs.
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception)
            {
            }
            linkedPayments.Visible = true;
            groupBox1.Visible = linkedPayments.Checked;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Returns from a drill-down to the summary. listView1_VisibleChanged then shows panel1
            // again and hides this button.
            label43.Text = "";
            listView1.Visible = false;
        }

        private void button4_Click(object sender, EventArgs e)
        {
        }

        private void cmbLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Location changes, and the switch between invoice and payment location, rebuild the
            // whole summary.
            comboBox1_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Sorts the drill-down by the clicked column while keeping the last row at the bottom. The
        /// last row is removed, the items are sorted by assigning a ListViewItemComparer, and the
        /// sorter is cleared so the re-added row is not sorted in. The row is then appended again.
        /// In displayLVBoth views that last row is the totals row.
        /// </summary>
        public virtual void columnClick(object sender, ColumnClickEventArgs e)
        {
            {
                ListView lv = (ListView)sender;
                // Needs at least one item, because an empty list makes this index -1.
                ListViewItem lastItem = lv.Items[lv.Items.Count - 1];
                lv.Items.Remove(lastItem);
                // Clicking the same column again reverses the order, while a new column keeps the
                // current direction. From the start state (pop_up -1, ascend true), a first click
                // on column 5 sorts ascending and a second click sorts descending.
                if (pop_up == e.Column)
                {
                    ascend = !ascend;
                }
                pop_up = e.Column;
                lv.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
                lv.ListViewItemSorter = null;
                lv.Items.Add(lastItem);
            }
        }

        /// <summary>
        /// Rebuilds the whole summary panel for the current doctor, location and checkbox choices.
        /// Transactions are summed into ft (day rule) and tal (whole fetch) by bill group, and
        /// payments into uat (day rule) and pat (whole fetch) by payment type. Sections are written
        /// top to bottom: production by bill group, adjustments, net revenue, deposits, credit
        /// cards and receivable, plus optional linked columns. lvar is the running y position, and
        /// every displayed row is copied into cachedData.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            groupBox1.Visible = linkedPayments.Checked;
            // An open drill-down list is closed first so that the rebuilt panel is visible.
            if (button2.Visible)
            {
                button2_Click(null, null);
            }
            empids = getEmpids();
            // Removes every control from the previous build, since all summary labels are created
            // again below.
            panel1.Controls.Clear();
            // Layout values: rows are vinc (20 px) apart, labels start at x 20, and cat, tot, cat2
            // and tot2 are the right edges of the day amount, day percent, period amount and
            // period percent columns.
            int vinc = 20;
            int l0 = 20;
            int cat = 500;
            int tot = 580;
            int cat2 = 700;
            int tot2 = 780;
            bool linked = linkedPayments.Checked;
            int colnum = 5;
            // Each of the five column lists starts with its header text, which is also drawn as
            // the column heading at y 10.
            cachedData = new List<string>[colnum];
            cachedData[0] = new List<string>();
            cachedData[0].Add("Fee by Production Group");
            cachedData[1] = new List<string>();
            cachedData[1].Add("Today's Amount");
            cachedData[2] = new List<string>();
            cachedData[2].Add("% of Total");
            cachedData[3] = new List<string>();
            cachedData[3].Add(mtd);
            cachedData[4] = new List<string>();
            cachedData[4].Add("% of Total");

            writeColHeader(cachedData[0][0].ToString(), new System.Drawing.Point(3, 10));
            writeColHeader(cachedData[1][0].ToString(), new System.Drawing.Point(386, 10));
            writeColHeader(cachedData[2][0].ToString(), new System.Drawing.Point(517, 10));
            writeColHeader(cachedData[3][0].ToString(), new System.Drawing.Point(614, 10));
            writeColHeader(cachedData[4][0].ToString(), new System.Drawing.Point(736, 10));

            ArrayList ft = new System.Collections.ArrayList();
            ArrayList tal = new System.Collections.ArrayList();

            int locID = getLocationID();
            // These flags decide whether a payment's own location or its invoice's location is
            // compared with locID.
            bool isPayLoc = payLoc.Checked;
            bool isInvLoc = invloc.Checked;

            for (int i = 0; i < trans.Length; i++)
            {
                // A transaction passes when no doctor is filtered or its entering employee is
                // selected, it is not void, and either locID is 0 or it equals the transaction's
                // locid.
                if ((empids.Count == 0 || empids.Contains(trans[i].in_empid)) && !trans[i].isVoid() && ((locID == 0) || locID == trans[i].locid))
                {
                    // tal takes every passing transaction in the fetch range and feeds the period
                    // column.
                    addTrans(trans[i], tal);

                    // Type 0 matches the start day by comparing MM/dd/yyyy strings. Types 1 and 2
                    // take the inclusive range from day to eday: a Compare result other than -1
                    // means on or after, and other than 1 means on or before. Type 3 adds nothing
                    // to ft here.
                    if (type == 0 && trans[i].invoicedt.Value.ToString("MM/dd/yyyy").Equals(day.Value.ToString("MM/dd/yyyy")))
                    {
                        addTrans(trans[i], ft);
                    }
                    else if ((type == 1 || type == 2) && (System.DateTime.Compare(trans[i].invoicedt.Value.Date, day.Value.Date) != -1) && (System.DateTime.Compare(trans[i].invoicedt.Value.Date, eday.Value.Date) != 1))
                    {
                        addTrans(trans[i], ft);
                    }
                }
            }
            if (type == 3)
            {
                // For type 3 the fetch already covered exactly day through eday, so the day column
                // uses the whole list. ft and tal then refer to the same ArrayList.
                ft = tal;
            }
            // Records bill groups that appear in the transactions but are not listed in bgroups.
            // Returns (-5, -6) and group 8 are exempt. The recorded groups are reported under
            // Missing (-4) through getAmount and findMissing.
            for (int i = 0; i < tal.Count; i++)
            {
                BillCatItems bci = (BillCatItems) tal[i];
                // dont count returns or discounts for attention check
                if (bci.bgroup != -5 && bci.bgroup != -6 && bci.bgroup != 8)
                {
                    bool found = false;
                    for (int j = 0; j < bgroups.Length ;j++)
                    {
                        // Each bgroups entry is split at its first comma, and the part before the
                        // comma is parsed as the group number.
                        int group = Int32.Parse(bgroups[j].Substring(0, bgroups[j].IndexOf(',')));
                        if (bci.bgroup == group)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        if (missingCats == null)
                        {
                            missingCats = new List<int>();
                        }
                        if (!missingCats.Contains(bci.bgroup))
                        {
                            missingCats.Add(bci.bgroup);
                        }
                    }
                }
            }

            ArrayList uat = new System.Collections.ArrayList();
            ArrayList pat = new System.Collections.ArrayList();

            for (int i = 0; i < pays.Length; i++)
            {
                // Payments pass the doctor filter and the location filter. locID 0 means no
                // location filter; otherwise the payment location or invoice location, whichever
                // radio button is chosen, must equal locID.
                if ((empids.Count == 0 || empids.Contains(pays[i].empid)) &&
                    ((locID == 0) || 
                        ((isPayLoc && locID == pays[i].locid) || 
                         (isInvLoc && locID == pays[i].invoicelocid)))
                   )
                {
                    // pat collects every passing payment for the period column. uat collects those
                    // on the day or in the range, using the same date rules as the transactions
                    // above.
                    addTransP(pays[i], pat);

                    if (type == 0 && pays[i].day.Value.ToString("MM/dd/yyyy").Equals(day.Value.ToString("MM/dd/yyyy")))
                    {
                        addTransP(pays[i], uat);
                    }
                    else if ((type == 1 || type == 2) && (System.DateTime.Compare(pays[i].day.Value.Date, day.Value.Date) != -1) && (System.DateTime.Compare(pays[i].day.Value.Date, eday.Value.Date) != 1))
                    {
                        addTransP(pays[i], uat);
                    }
                }
            }

            // As with transactions, a type 3 report uses the whole payment list for the day
            // column.
            if (type == 3)
            {
                uat = pat;
            }
            // lvar starts at y 30, below the headings. The four running totals are day patient
            // (totInc), day insurance (totAmt), period patient (totPat) and period insurance
            // (totIns).
            int lvar = 30;
            long totInc = 0;
            long totPat = 0;
            long totIns = 0;
            long totAmt = 0;
            List<long[]> onedayDataList = new List<long[]>();
            List<long[]> monthDataList = new List<long[]>();
            // Draws one production row per bill group, skipping -5, -6 and 8, which appear in the
            // adjustments section instead.
            for (int i = 0; i < bgroups.Length; i++)
            {
                long incAmt = 0;
                long amt = 0;
                int bgroup = -1;
                string text = bgroups[i].Substring(bgroups[i].IndexOf(',') + 1);
                bgroup = Int32.Parse(bgroups[i].Substring(0, bgroups[i].IndexOf(',')));
                switch (bgroup)
                {
                    case -5:
                    case -6:
                    case 8  :
                        continue;
                    default :
                        break;
                }
                // incAmt holds the patient part and amt the insurance part. The day link is named
                // "cat" plus the group so getVal can find it, and its Tag, the group number, is
                // read by displayDayCat.
                writeLabelText(text, new System.Drawing.Point(l0, lvar), ContentAlignment.MiddleLeft);
                cachedData[0].Add(text);
                incAmt = getAmount(bgroup, ft, true);
                amt = getAmount(bgroup, ft, false);
                totInc += incAmt;
                totAmt += amt;
                cachedData[1].Add(displayMoneyAccount(incAmt + amt));
                writeLinkLabelText(displayMoneyAccount(incAmt + amt), new System.Drawing.Point(cat, lvar), "" + bgroup, new EventHandler(displayDayCat), text, "cat" + bgroup);
                // Keeps each amount with its y position, so the percentage can be drawn on the
                // same row once the total is known.
                onedayDataList.Add(new long[2] {incAmt + amt, lvar});
                incAmt = getAmount(bgroup, pat, true);
                amt = getAmount(bgroup, pat, false);
                totPat += incAmt;
                totIns += amt;
                cachedData[3].Add(displayMoneyAccount(incAmt + amt));
                writeLinkLabelText(displayMoneyAccount(incAmt + amt), new System.Drawing.Point(cat2, lvar), "" + bgroup, new EventHandler(displayMonCat), text);
                monthDataList.Add(new long[2] {incAmt + amt, lvar});
                lvar += vinc;
            }

            // Payment type 20 forms the Finance Charge row. The four values are day patient
            // (tempFeeIns), period patient (tempFeePat), day insurance (tempMonthFeeIns) and
            // period insurance (tempMonthFeePat), and each is added to the matching running total
            // below.
            long tempFeeIns = getAmount(20, uat, true);
            long tempFeePat = getAmount(20, pat, true);
            long tempMonthFeeIns = getAmount(20, uat, false);
            long tempMonthFeePat = getAmount(20, pat, false);

            totInc += tempFeeIns;
            totPat += tempFeePat;
            totAmt += tempMonthFeeIns;
            totIns += tempMonthFeePat;

            bool finwasused = false;

            // The row is drawn only when at least one of the four amounts is nonzero. finwasused
            // records this so the linked columns can leave a matching gap. The "*20" tag marks 20
            // as a payment type for displayDayBoth.
            if (tempMonthFeePat != 0 || tempFeePat != 0 || tempMonthFeeIns != 0 || tempFeeIns != 0)
            {
                finwasused = true;
                writeLabelText("Finance Charge", new System.Drawing.Point(l0, lvar), ContentAlignment.MiddleLeft);
                cachedData[0].Add("Finance Charge");
                cachedData[1].Add(displayMoneyAccount(tempFeeIns + tempMonthFeeIns));
                cachedData[3].Add(displayMoneyAccount(tempFeePat + tempMonthFeePat));
                writeLinkLabelText(displayMoneyAccount(tempFeeIns + tempMonthFeeIns), new System.Drawing.Point(cat, lvar), "*20", new EventHandler(displayDayBoth), "Finance Charge");
                writeLinkLabelText(displayMoneyAccount(tempFeePat + tempMonthFeePat), new System.Drawing.Point(cat2, lvar), "*20", new EventHandler(displayMonBoth), "Finance Charge");
                onedayDataList.Add(new long[2] {tempFeeIns + tempMonthFeeIns, lvar});
                monthDataList.Add(new long[2] {tempFeePat + tempMonthFeePat, lvar});
                lvar += vinc;
            }

            writeLabelText("Totals", new System.Drawing.Point(320, lvar), ContentAlignment.MiddleLeft);
            // temp is the day production total and temp2 the period total. Both Totals links use
            // tag -1, which displayLVBoth treats as every bill group except 8.
            long temp = totInc + totAmt;
            // The Pat Total and Ins Total figures on this row are day values only.
            writeLabelText("Pat Total: " + NORMETOAdmin.displayMoney(totInc), new System.Drawing.Point(40, lvar), ContentAlignment.MiddleLeft);
            writeLabelText("Ins Total: " + NORMETOAdmin.displayMoney(totAmt), new System.Drawing.Point(200, lvar), ContentAlignment.MiddleLeft);
            cachedData[0].Add("Pat Total:" + NORMETOAdmin.displayMoney(totInc) +
                              "     Ins Total: " + NORMETOAdmin.displayMoney(totAmt) + "     Totals");
            writeLinkLabelText(displayMoneyAccount(temp), new System.Drawing.Point(cat, lvar), "-1", new EventHandler(displayDayCat), "Totals", "proTotal");
            cachedData[1].Add(displayMoneyAccount(temp));
            long temp2 = totPat + totIns;
            onedayDataList.Add(new long[2] {temp, lvar});
            monthDataList.Add(new long[2] {temp2, lvar});
            writeLinkLabelText(displayMoneyAccount(temp2), new System.Drawing.Point(cat2, lvar), "-1", new EventHandler(displayMonCat), "Totals");
            cachedData[3].Add(displayMoneyAccount(temp2));
            lvar += vinc;

            {
                // Each percentage is a row's share of the total with two decimals, made by scaling
                // by 10000 and formatting with displayMoneyAccount. A row of 2500 out of a total
                // of 10000 gives 2500 * 10000 / 10000 = 2500, shown as 25.00. The totals row
                // itself shows 100.00. Zero amounts get no percent label.
                foreach (long[] oneday in onedayDataList)
                {
                    if (oneday[0] != 0)
                    {
                        writeLabelText(displayMoneyAccount((oneday[0] * 10000) / temp), new System.Drawing.Point(tot, (int)oneday[1]), ContentAlignment.MiddleRight);
                        cachedData[2].Add(displayMoneyAccount((oneday[0] * 10000) / temp));
                    }
                    else
                    {
                        cachedData[2].Add("");
                    }
                }
                foreach (long[] months in monthDataList)
                {
                    if (months[0] != 0)
                    {
                        writeLabelText(displayMoneyAccount((months[0] * 10000) / temp2), new System.Drawing.Point(tot2, (int)months[1]), ContentAlignment.MiddleRight);
                        cachedData[4].Add(displayMoneyAccount((months[0] * 10000) / temp2));
                    }
                    else
                    {
                        cachedData[4].Add("");
                    }
                }
                cachedData[2].Add("");
                cachedData[4].Add("");
            }

            //-5,billgroup -5 for returns and billgroup -6 for returns sales tax
            writeColHeader("Discounts, WriteOffs, Misc, Returns, Returns Sales Tax, Bad Checks", new System.Drawing.Point(3, lvar));
            // The CSV copy of this heading uses spaces in place of commas.
            cachedData[0].Add("Discounts   WriteOffs   Misc   Returns   Returns Sales   Tax   Bad Checks");
            cachedData[1].Add("");
            cachedData[2].Add("");
            cachedData[3].Add("");
            cachedData[4].Add("");
            lvar += vinc;

            //Discounts
            writeLabelText("Discounts", new System.Drawing.Point(l0, lvar), ContentAlignment.MiddleLeft);
            cachedData[0].Add("Discounts");


            // Adjustment accumulators: discountToday is day patient, discountMonth day insurance,
            // discountCheck period patient and discountCheck2 period insurance. Every adjustment
            // row below adds its four values to them.
            long discountToday = 0;
            long discountCheck = 0;
            long discountMonth = 0;
            long discountCheck2 = 0;

            // Discounts combine bill group 8 from the transaction lists with payment type 5 from
            // the payment lists. The tag "8,*5" tells displayDayBoth which number is a group and
            // which is a type.
            long temp3 = getAmount(8, ft, true) + getAmount(5, uat, true);//flag8
            long temp4 = getAmount(8, tal, true) + getAmount(5, pat, true);
            long temp5 = getAmount(8, ft, false) + getAmount(5, uat, false);
            long temp6 = getAmount(8, tal, false) + getAmount(5, pat, false);
            discountToday += temp3;
            discountCheck += temp4;
            discountMonth += temp5;
            discountCheck2 += temp6;
            writeLinkLabelText(displayMoneyAccount(temp3 + temp5), new System.Drawing.Point(cat, lvar), "8,*5", new EventHandler(displayDayBoth), "Discounts");
            writeLinkLabelText(displayMoneyAccount(temp4 + temp6), new System.Drawing.Point(cat2, lvar), "8,*5", new EventHandler(displayMonBoth), "Discounts");
            cachedData[1].Add(displayMoneyAccount(temp3 + temp5));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(temp4 + temp6));
            cachedData[4].Add("");
            lvar += vinc;

            // Write Offs
            long tempfwo = getAmount(7, uat, true);//flag7
            long tempfwtno = getAmount(7, pat, true);
            long tempfwo2 = getAmount(7, uat, false);
            long tempfwtno2 = getAmount(7, pat, false);
            // Write-offs are payment type 7, read from uat for the day and pat for the period.
            // displayDayPCat takes the single type in the tag.
            writeLabelText("WriteOffs", new System.Drawing.Point(l0, lvar), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(tempfwo + tempfwo2), new System.Drawing.Point(cat, lvar), "7", new EventHandler(displayDayPCat), "WriteOffs");
            writeLinkLabelText(displayMoneyAccount(tempfwtno + tempfwtno2), new System.Drawing.Point(cat2, lvar), "7", new EventHandler(displayMonPCat), "WriteOffs");
            cachedData[0].Add("WriteOffs");
            cachedData[1].Add(displayMoneyAccount(tempfwo + tempfwo2));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(tempfwtno + tempfwtno2));
            cachedData[4].Add("");
            discountToday += tempfwo;
            discountCheck += tempfwtno;
            discountMonth += tempfwo2;
            discountCheck2 += tempfwtno2;
            lvar += vinc;

            //Misc
            long tempam = getAmount(4, uat, true);//flag4
            long tempamp = getAmount(4, pat, true);
            long tempam2 = getAmount(4, uat, false);
            long tempamp2 = getAmount(4, pat, false);
            // Misc is payment type 4, laid out the same way as the write-off row.
            writeLabelText("Misc", new System.Drawing.Point(l0, lvar), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(tempam + tempam2), new System.Drawing.Point(cat, lvar), "4", new EventHandler(displayDayPCat), "Misc");
            writeLinkLabelText(displayMoneyAccount(tempamp + tempamp2), new System.Drawing.Point(cat2, lvar), "4", new EventHandler(displayMonPCat), "Misc");
            cachedData[0].Add("Misc");
            cachedData[1].Add(displayMoneyAccount(tempam + tempam2));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(tempamp + tempamp2));
            cachedData[4].Add("");
            discountToday += tempam;
            discountMonth += tempam2;
            discountCheck += tempamp;
            discountCheck2 += tempamp2;
            lvar += vinc;

            //Returns
            long temprt = getAmount(-5, ft, true);
            long temptrt = getAmount(-5, tal, true);
            long temprt2 = getAmount(-5, ft, false);
            long temptrt2 = getAmount(-5, tal, false);
            // Returns use group -5, which addTrans assigns only while ReturnsInProduction is
            // unchecked. When returns are counted in production, this row shows zero.
            writeLabelText("Returns", new System.Drawing.Point(l0, lvar), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(temprt + temprt2), new System.Drawing.Point(cat, lvar), "-5", new EventHandler(displayDayCat), "Returns", "retToday");
            writeLinkLabelText(displayMoneyAccount(temptrt + temptrt2), new System.Drawing.Point(cat2, lvar), "-5", new EventHandler(displayMonCat), "Returns", "retTot");
            cachedData[0].Add("Returns");
            cachedData[1].Add(displayMoneyAccount(temprt + temprt2));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(temptrt + temptrt2));
            cachedData[4].Add("");
            discountToday += temprt;
            discountMonth += temprt2;
            discountCheck += temptrt;
            discountCheck2 += temptrt2;
            lvar += vinc;


            //Returns Sales Tax
            long temprt_st_pat = getAmount(-6, ft, true);
            long temprt_st_uat = getAmount(-6, tal, true);
            long temprt_sp_pat = getAmount(-6, ft, false);
            long temprt_sp_uat = getAmount(-6, tal, false);
            // The Returns Sales Tax row (-6) is added only when one of its amounts is nonzero.
            // When it is absent, the rows below move up by one.
            if (temprt_sp_pat != 0 || temprt_st_pat != 0 || temprt_sp_uat != 0 || temprt_st_uat != 0)
            {
                writeLabelText("Returns Sales Tax", new System.Drawing.Point(l0, lvar), ContentAlignment.MiddleLeft);
                writeLinkLabelText(displayMoneyAccount(temprt_st_pat + temprt_sp_pat), new System.Drawing.Point(cat, lvar), "-6", new EventHandler(displayDayCat), "Returns Sales Tax", "retSalesTaxToday");
                writeLinkLabelText(displayMoneyAccount(temprt_st_uat + temprt_sp_uat), new System.Drawing.Point(cat2, lvar), "-6", new EventHandler(displayMonCat), "Returns Sales Tax");
                cachedData[0].Add("Returns Sales Tax");
                cachedData[1].Add(displayMoneyAccount(temprt_st_pat + temprt_sp_pat));
                cachedData[2].Add("");
                cachedData[3].Add(displayMoneyAccount(temprt_st_uat + temprt_sp_uat));
                cachedData[4].Add("");
                discountToday += temprt_st_pat;
                discountMonth += temprt_sp_pat;
                discountCheck += temprt_st_uat;
                discountCheck2 += temprt_sp_uat;
                lvar += vinc;
            }

            // Bad checks are payment type 12.
            long tempbc = getAmount(12, uat, true);//flag12
            long tempbct = getAmount(12, pat, true);
            long tempbc2 = getAmount(12, uat, false);
            long tempbct2 = getAmount(12, pat, false);
            writeLabelText("Bad Check", new System.Drawing.Point(l0, lvar), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(tempbc + tempbc2), new System.Drawing.Point(cat, lvar), "12", new EventHandler(displayDayPCat), "Bad Check");
            writeLinkLabelText(displayMoneyAccount(tempbct + tempbct2), new System.Drawing.Point(cat2, lvar), "12", new EventHandler(displayMonPCat), "Bad Check");
            cachedData[0].Add("Bad Check");
            cachedData[1].Add(displayMoneyAccount(tempbc + tempbc2));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(tempbct + tempbct2));
            cachedData[4].Add("");
            discountToday += tempbc;
            discountCheck += tempbct;
            discountMonth += tempbc2;
            discountCheck2 += tempbct2;
            lvar += vinc;
            writeLabelText("Totals", new System.Drawing.Point(320, lvar), ContentAlignment.MiddleLeft); //"Totals" label
            // Adjustment totals: the day column adds day patient and day insurance, and the period
            // column adds period patient and period insurance.
            writeLabelText(displayMoneyAccount(discountToday + discountMonth), new System.Drawing.Point(cat, lvar), ContentAlignment.MiddleRight);
            writeLabelText(displayMoneyAccount(discountCheck + discountCheck2), new System.Drawing.Point(cat2, lvar), ContentAlignment.MiddleRight);
            cachedData[0].Add("Totals");
            cachedData[1].Add(displayMoneyAccount(discountToday + discountMonth));
            cachedData[2].Add("");
            cachedData[3].Add(displayMoneyAccount(discountCheck + discountCheck2));
            cachedData[4].Add("");
            lvar += vinc;

            {
                writeColHeader("Net Revenue", new System.Drawing.Point(3, lvar));
                // Net revenue is the production total plus the adjustment total, for the day and
                // for the period.
                writeLabelText(displayMoneyAccount(discountToday + discountMonth + temp), new System.Drawing.Point(cat, lvar), ContentAlignment.MiddleRight);
                writeLabelText(displayMoneyAccount(discountCheck + discountCheck2 + temp2), new System.Drawing.Point(cat2, lvar), ContentAlignment.MiddleRight);
                cachedData[0].Add("Net Revenue");
                cachedData[1].Add(displayMoneyAccount(discountToday + discountMonth + temp));
                cachedData[2].Add("");
                cachedData[3].Add(displayMoneyAccount(discountCheck + discountCheck2 + temp2));
                cachedData[4].Add("");
                lvar += vinc;
            }

            writeColHeader("Deposits", new System.Drawing.Point(3, lvar));
            cachedData[0].Add("Deposits");
            cachedData[1].Add("");
            cachedData[2].Add("");
            cachedData[3].Add("");
            cachedData[4].Add("");
            lvar += vinc;
            // The percent lists are reused for the deposit and credit card sections. Their shares
            // are taken of the receipts total further down.
            onedayDataList.Clear();
            monthDataList.Clear();
            // deptotal is day patient, deptotal3 day insurance, deptotal2 period patient and
            // deptotal4 period insurance. They sum cash (0), checks (2), insurance checks (3) and
            // insurance EFT (21).
            long deptotal = 0;
            long deptotal2 = 0;
            long deptotal3 = 0;
            long deptotal4 = 0;

            long temp7 = getAmount(0, uat, true);//flag0  //CASH
            long temp8 = getAmount(0, pat, true);
            long temp9 = getAmount(0, uat, false);
            long temp10 = getAmount(0, pat, false);
            deptotal += temp7;
            deptotal3 += temp9;
            deptotal2 += temp8;
            deptotal4 += temp10;

            long temp11 = getAmount(2, uat, true);//flag2  //CHECK
            long temp12 = getAmount(2, pat, true);
            long temp13 = getAmount(2, uat, false);
            long temp14 = getAmount(2, pat, false);
            deptotal += temp11;
            deptotal3 += temp13;
            deptotal2 += temp12;
            deptotal4 += temp14;

            long temp15 = getAmount(3, uat, true);//flag3  //I.checks(INSURANCE)
            long temp16 = getAmount(3, pat, true);
            long temp17 = getAmount(3, uat, false);
            // Fees on insurance check payments are kept for the Chargebacks row and do not count
            // toward the deposit totals.
            long temp18 = getAmount(3, uat, Amount.fee);
            long temp19 = getAmount(3, pat, false);
            long temp20 = getAmount(3, pat, Amount.fee);
            deptotal += temp15;
            deptotal3 += temp17;
            deptotal2 += temp16;
            deptotal4 += temp19;

            long temp21 = getAmount(21, uat, true);//flag21  //EFT-Checks(INSURANCE)
            long temp22 = getAmount(21, pat, true);
            long temp23 = getAmount(21, uat, false);
            long temp24 = getAmount(21, uat, Amount.fee);
            long temp25 = getAmount(21, pat, false);
            long temp26 = getAmount(21, pat, Amount.fee);
            // Payment type 22 contributes only its fees here. Its amounts are listed with the
            // credit cards.
            long temp27 = getAmount(22, uat, Amount.fee);//flag22  //EFT-CC
            long temp28 = getAmount(22, pat, Amount.fee);//flag22
            deptotal += temp21;
            deptotal3 += temp23;
            deptotal2 += temp22;
            deptotal4 += temp25;
            
            writeLabelText("Cash", new System.Drawing.Point(l0, lvar), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(temp7 + temp9), new System.Drawing.Point(cat, lvar), "0", new EventHandler(displayDayPCat), "Cash");
            writeLinkLabelText(displayMoneyAccount(temp8 + temp10), new System.Drawing.Point(cat2, lvar), "0", new EventHandler(displayMonPCat), "Cash");
            cachedData[0].Add("Cash");
            cachedData[1].Add(displayMoneyAccount(temp7 + temp9));
            cachedData[3].Add(displayMoneyAccount(temp8 + temp10));
            onedayDataList.Add(new long[2] { temp7 + temp9, lvar });
            monthDataList.Add(new long[2] { temp8 + temp10, lvar });
            lvar += vinc;

            writeLabelText("Checks", new System.Drawing.Point(l0, lvar), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(temp11 + temp13), new System.Drawing.Point(cat, lvar), "2", new EventHandler(displayDayPCat), "Checks");
            writeLinkLabelText(displayMoneyAccount(temp12 + temp14), new System.Drawing.Point(cat2, lvar), "2", new EventHandler(displayMonPCat), "Checks");
            cachedData[0].Add("Checks");
            cachedData[1].Add(displayMoneyAccount(temp11 + temp13));
            cachedData[3].Add(displayMoneyAccount(temp12 + temp14));
            onedayDataList.Add(new long[2] { temp11 + temp13, lvar });
            monthDataList.Add(new long[2] { temp12 + temp14, lvar });
            lvar += vinc;

            var labelWithToolTip =
                writeLabelText("Insurance Checks ", new System.Drawing.Point(l0, lvar), ContentAlignment.MiddleLeft);
            var tempCheckCAT = writeLinkLabelText(displayMoneyAccount(temp15 + temp17), new System.Drawing.Point(cat, lvar), "3", new EventHandler(displayDayPCat), "Insurance Checks");
            var tempCheckCAT2 = writeLinkLabelText(displayMoneyAccount(temp16 + temp19), new System.Drawing.Point(cat2, lvar), "3", new EventHandler(displayMonPCat), "Insurance Checks");
            cachedData[0].Add("Insurance Checks");
            cachedData[1].Add(displayMoneyAccount(temp15 + temp17));
            cachedData[3].Add(displayMoneyAccount(temp16 + temp19));
            onedayDataList.Add(new long[2] { temp15 + temp17, lvar });
            monthDataList.Add(new long[2] { temp16 + temp19, lvar });
            lvar += vinc;

            // The Insurance EFT row is not added to the percent lists, so it gets no percentage.
            // Afterwards, entry 3 of those lists is the deposit Totals row and entry 4 is
            // Chargebacks.
            writeLabelText("Insurance EFT", new System.Drawing.Point(l0, lvar), ContentAlignment.MiddleLeft);
            writeLinkLabelText(displayMoneyAccount(temp21 + temp23), new System.Drawing.Point(cat, lvar), "21", new EventHandler(displayDayPCat), "Insurance EFT");
            writeLinkLabelText(displayMoneyAccount(temp22 + temp25), new System.Drawing.Point(cat2, lvar), "21", new EventHandler(displayMonPCat), "Insurance EFT");
            cachedData[0].Add("Insurance EFT");
            cachedData[1].Add(displayMoneyAccount(temp21 + temp23));
            cachedData[3].Add(displayMoneyAccount(temp22 + temp25));
            lvar += vinc;

            writeLabelText("Totals", new System.Drawing.Point(320, lvar), ContentAlignment.MiddleLeft); //TOTALS
            writeLabelText(displayMoneyAccount(deptotal + deptotal3), new System.Drawing.Point(cat, lvar), ContentAlignment.MiddleRight);
            writeLabelText(displayMoneyAccount(deptotal2 + deptotal4), new System.Drawing.Point(cat2, lvar), ContentAlignment.MiddleRight);
            cachedData[0].Add("Totals");
            cachedData[1].Add(displayMoneyAccount(deptotal + deptotal3));
            cachedData[3].Add(displayMoneyAccount(deptotal2 + deptotal4));
            onedayDataList.Add(new long[2] { deptotal + deptotal3, lvar });
            monthDataList.Add(new long[2] { deptotal2 + deptotal4, lvar });
            lvar += vinc;

            writeColHeader("Other Earned Income (*Chargebacks) ", new System.Drawing.Point(3, lvar));
            // On screen, Chargebacks sums the fees of types 3, 21 and 22. The "fee" prefix in the
            // tag makes the drill-down list only payments whose fees are nonzero.
            writeLinkLabelText(displayMoneyAccount(temp18 + temp24 + temp27), new System.Drawing.Point(cat, lvar), "fee*3,*21,*22", new EventHandler(displayDayBoth), "Chargebacks");
            writeLinkLabelText(displayMoneyAccount(temp20 + temp26 + temp28), new System.Drawing.Point(cat2, lvar), "fee*3,*21,*22", new EventHandler(displayMonBoth), "Chargebacks");
            cachedData[0].Add("Chargebacks");
            cachedData[1].Add(displayMoneyAccount(temp18));
            cachedData[3].Add(displayMoneyAccount(temp20));
            onedayDataList.Add(new long[2] { temp18, lvar });
            monthDataList.Add(new long[2] { temp20, lvar });
            lvar += vinc;
            {
                //Credit Cards
                writeColHeader("Credit Cards", new System.Drawing.Point(3, lvar));
                // The CSV copy of this heading gets empty cells in all four value columns.
                cachedData[0].Add("Credit Cards");
                cachedData[1].Add("");
                cachedData[2].Add("");
                cachedData[3].Add("");
                cachedData[4].Add("");
                lvar += vinc;
                long cctotal = 0;
                long cctotal2 = 0;
                long cctotal3 = 0;
                long cctotal4 = 0;
                ArrayList uccpay = new System.Collections.ArrayList();
                for (int i = 0; i < pays.Length; i++)
                {
                    // Only payment types 1 and 22 are grouped here, using the same doctor and
                    // location filters as above.
                    if ((empids.Count == 0 || empids.Contains(pays[i].empid)) && ((locID == 0) || (isPayLoc && locID == pays[i].locid) || (isInvLoc && locID == pays[i].invoicelocid)) && (pays[i].type == 1 || pays[i].type == 22))
                    {
                        var cctype = pays[i].getCreditCardType();
                        
                        // Type 22 payments are kept as separate entries by appending " - INS" to
                        // the card type. displayDayPCC and displayMonPCC remove the suffix again.
                        if (pays[i].type == 22)
                        {
                            cctype += " - INS";
                        }

                        // cctotal3 and cctotal4 take every matching payment in the fetch range
                        // (period patient and insurance). cctotal and cctotal2 take only those
                        // that also meet the day rule.
                        cctotal3 += pays[i].pat_bal;
                        cctotal4 += pays[i].ins_bal;
                        var found = false;
                        // Each entry is a string[3] of name, period total and day total, with the
                        // totals kept as decimal text and reparsed on every update. Names match
                        // case-insensitively, and the first spelling seen is kept. A VISA payment
                        // of 500 outside the day range followed by one of 1000 on the day gives
                        // {"VISA", "1500", "1000"}.
                        for (int j = 0; j < uccpay.Count; j++)
                        {
                            string[] s = (string[])uccpay[j];
                            if (string.Equals(s[0].ToUpper() , cctype.ToUpper()))
                            {
                                s[1] = "" + (Int64.Parse(s[1]) + pays[i].pat_bal + pays[i].ins_bal);
                                // The day rule matches the one used in the aggregation: the same
                                // day for type 0, the inclusive range for types 1 and 2, and every
                                // payment for type 3.
                                if ((type == 0 && System.DateTime.Compare(pays[i].day.Value.Date, day.Value.Date) == 0) || 
                                    ((type == 1 || type == 2) && (System.DateTime.Compare(pays[i].day.Value.Date, day.Value.Date) != -1) 
                                     && (System.DateTime.Compare(pays[i].day.Value.Date, eday.Value.Date) != 1)) || type == 3)
                                {
                                    cctotal += pays[i].pat_bal;
                                    cctotal2 += pays[i].ins_bal;
                                    s[2] = "" + (Int64.Parse(s[2]) + pays[i].pat_bal + pays[i].ins_bal);
                                }
                                found = true;
                            }
                        }
                        // A new card type starts its day total at the payment amount when the
                        // payment meets the day rule, and at 0 otherwise.
                        if (!found)
                        {
                            if ((type == 0 && System.DateTime.Compare(pays[i].day.Value.Date, day.Value.Date) == 0) || 
                                ((type == 1 || type == 2) && (System.DateTime.Compare(pays[i].day.Value.Date, day.Value.Date) != -1) && 
                                 (System.DateTime.Compare(pays[i].day.Value.Date, eday.Value.Date) != 1)) || type == 3)
                            {
                                string[] s = new string[3];
                                s[0] = cctype;
                                s[1] = "" + (pays[i].pat_bal + pays[i].ins_bal);
                                s[2] = "" + (pays[i].pat_bal + pays[i].ins_bal);
                                uccpay.Add(s);
                                cctotal += pays[i].pat_bal;
                                cctotal2 += pays[i].ins_bal;
                            }
                            else
                            {
                                string[] s = new string[3];
                                s[0] = cctype;
                                s[1] = "" + (pays[i].pat_bal + pays[i].ins_bal);
                                s[2] = "0";
                                uccpay.Add(s);
                            }
                        }
                    }
                }
                // compareFirstItem orders the entries by card name using String.CompareTo.
                uccpay.Sort(new compareFirstItem());
                for (int i = 0; i < uccpay.Count; i++)
                {
                    string[] s = (string[])uccpay[i];
                    {
                        writeLabelText(s[0], new System.Drawing.Point(l0, lvar), ContentAlignment.MiddleLeft);
                        // Both links carry the card name as their Tag, so the drill-down can match
                        // payments on it.
                        writeLinkLabelText(displayMoneyAccount(Int64.Parse(s[2])), new System.Drawing.Point(cat, lvar), s[0], new EventHandler(displayDayPCC), s[0]);
                        writeLinkLabelText(displayMoneyAccount(Int64.Parse(s[1])), new System.Drawing.Point(cat2, lvar), s[0], new EventHandler(displayMonPCC), s[0]);
                        cachedData[0].Add(s[0]);
                        cachedData[1].Add(displayMoneyAccount(Int64.Parse(s[2])));
                        cachedData[3].Add(displayMoneyAccount(Int64.Parse(s[1])));
                        onedayDataList.Add(new long[2] { Int64.Parse(s[2]), lvar });
                        monthDataList.Add(new long[2] { Int64.Parse(s[1]), lvar });
                        lvar += vinc;
                    }
                }
                writeLabelText("CC Totals", new System.Drawing.Point(320, lvar), ContentAlignment.MiddleLeft);
                // The totals links use tag "1,22", which displayDayPCat splits into both payment
                // types.
                writeLinkLabelText(displayMoneyAccount(cctotal + cctotal2), new System.Drawing.Point(cat, lvar), "1,22", new EventHandler(displayDayPCat), "Credit Card Totals");
                writeLinkLabelText(displayMoneyAccount(cctotal3 + cctotal4), new System.Drawing.Point(cat2, lvar), "1,22", new EventHandler(displayMonPCat), "Credit Card Totals");
                cachedData[0].Add("CC Totals");
                cachedData[1].Add(displayMoneyAccount(cctotal + cctotal2));
                cachedData[3].Add(displayMoneyAccount(cctotal3 + cctotal4));
                onedayDataList.Add(new long[2] { cctotal + cctotal2, lvar });
                monthDataList.Add(new long[2] { cctotal3 + cctotal4, lvar });
                lvar += vinc;

                // Deposit and card shares are taken of the day receipts total, cctotal + cctotal2
                // + deptotal + deptotal3. Entry 4, the Chargebacks row, gets an empty percent
                // instead.
                for (int i = 0; i < onedayDataList.Count; i++)
                {
                    if (i == 4)
                    {
                        cachedData[2].Add("");
                    }
                    else
                    {
                        long[] oneday = onedayDataList[i];

                        if (oneday[0] != 0)
                        {
                            writeLabelText(displayMoneyAccount((oneday[0] * 10000) / (cctotal + cctotal2 + deptotal + deptotal3)), new System.Drawing.Point(
                                           tot, (int)oneday[1]), ContentAlignment.MiddleRight);
                            cachedData[2].Add(displayMoneyAccount((oneday[0] * 10000) / (cctotal + cctotal2 + deptotal + deptotal3)));
                        }
                        else
                        {
                            cachedData[2].Add("");
                        }
                    }
                }
                // Period shares use the period receipts total, cctotal3 + cctotal4 + deptotal2 +
                // deptotal4. Entry 4, the Chargebacks row, again gets no percentage label on
                // screen.
                for (int i = 0; i < monthDataList.Count; i++)
                {
                    if (i == 4)
                    {
                        cachedData[4].Add("TEST");
                    }
                    else
                    {
                        long[] months = monthDataList[i];
                        if (months[0] != 0)
                        {
                            writeLabelText(displayMoneyAccount((months[0] * 10000) / (cctotal3 + cctotal4 + deptotal2 + deptotal4)), new System.Drawing.Point(
                                           tot2, (int)months[1]), ContentAlignment.MiddleRight);
                            cachedData[4].Add(displayMoneyAccount((months[0] * 10000) / (cctotal3 + cctotal4 + deptotal2 + deptotal4)));
                        }
                        else
                        {
                            cachedData[4].Add("");
                        }
                    }
                }
                cachedData[2].Add("");
                cachedData[4].Add("");
                // Receipts are the deposit totals plus the credit card totals, for the day and for
                // the period.
                writeLabelText("Receipts Totals (Deposit + CC)", new System.Drawing.Point(200, lvar), ContentAlignment.MiddleLeft);
                writeLabelText(displayMoneyAccount(cctotal + cctotal2 + deptotal + deptotal3), new System.Drawing.Point(cat, lvar), ContentAlignment.MiddleRight);
                writeLabelText(displayMoneyAccount(cctotal3 + cctotal4 + deptotal2 + deptotal4), new System.Drawing.Point(cat2, lvar), ContentAlignment.MiddleRight);
                cachedData[0].Add("Receipts Totals (Deposit + CC)");
                cachedData[1].Add(displayMoneyAccount(cctotal + cctotal2 + deptotal + deptotal3));
                cachedData[2].Add("");
                cachedData[3].Add(displayMoneyAccount(cctotal3 + cctotal4 + deptotal2 + deptotal4));
                cachedData[4].Add("");
                lvar += vinc;

                // Receivable adds net revenue (production plus adjustments) to receipts, for the
                // day and for the period.
                writeLabelText("Receivable (Net Rev+Deposits+CC)", new System.Drawing.Point(200, lvar), ContentAlignment.MiddleLeft);
                writeLabelText(displayMoneyAccount(temp + discountToday + discountMonth + cctotal + cctotal2 + deptotal + deptotal3), 
                               new System.Drawing.Point(cat, lvar), ContentAlignment.MiddleRight);
                writeLabelText(displayMoneyAccount(temp2 + discountCheck + discountCheck2 + cctotal3 + cctotal4 + deptotal2 + deptotal4), 
                               new System.Drawing.Point(cat2, lvar), ContentAlignment.MiddleRight);
                cachedData[0].Add("Receivable (Net Rev+Deposits+CC)");
                cachedData[1].Add(displayMoneyAccount(temp + discountToday + discountMonth + cctotal + cctotal2 + deptotal + deptotal3));
                cachedData[2].Add("");
                cachedData[3].Add(displayMoneyAccount(temp2 + discountCheck + discountCheck2 + cctotal3 + cctotal4 + deptotal2 + deptotal4));
                cachedData[4].Add("");
                lvar += vinc;

                // The same receivable values split into parts, in the order day patient, day
                // insurance, period patient and period insurance.
                writeLabelText("Pat: " + displayMoneyAccount(totInc + discountToday + cctotal + deptotal), new System.Drawing.Point(400, lvar), ContentAlignment.MiddleLeft);
                writeLabelText("Ins: " + displayMoneyAccount(totAmt + discountMonth + cctotal2 + deptotal3), new System.Drawing.Point(500, lvar), ContentAlignment.MiddleLeft);
                writeLabelText("Pat: " + displayMoneyAccount(totPat + discountCheck + cctotal3 + deptotal2), new System.Drawing.Point(600, lvar), ContentAlignment.MiddleLeft);
                writeLabelText("Ins: " + displayMoneyAccount(totIns + discountCheck2 + cctotal4 + deptotal4), new System.Drawing.Point(700, lvar), ContentAlignment.MiddleLeft);
                cachedData[0].Add("");
                cachedData[1].Add("Pat: " + displayMoneyAccount(totInc + discountToday + cctotal + deptotal) + "       Ins: " + displayMoneyAccount(totAmt + discountMonth + cctotal2 + deptotal3));
                cachedData[2].Add("");
                cachedData[3].Add("Pat: " + displayMoneyAccount(totPat + discountCheck + cctotal3 + deptotal2) + "       Ins: " + displayMoneyAccount(totIns + discountCheck2 + cctotal4 + deptotal4));
                cachedData[4].Add("");

            }
            {
                // Linked mode works per bill group. The Adjustments column at x 900 shows the
                // adjustments applied to that group, and the Totals column at x 1000 shows the
                // group's day production minus that sum.
                if (linked)
                {
                    writeColHeader("Adjustments", new System.Drawing.Point(830, 10));
                    writeColHeader("Totals", new System.Drawing.Point(950, 10));
                    // discountArray has one row per bgroups entry, in the same order, and one
                    // column per SPRcols value, seven in all.
                    var discountArray = new long[bgroups.Length][];
                    for (var i = 0; i < discountArray.Length; i++)
                    {
                        discountArray[i] = new long[Enum.GetValues(typeof(SPRcols)).Length];
                    }

                    for (var i = 0; i < pays.Length; i++)
                    {
                        // A payment counts when it passes the doctor and location filters, has a
                        // nonzero total, meets the day rule (type 3 takes every payment) and is
                        // not a transfer.
                        if ((empids.Count == 0 || empids.Contains(pays[i].empid)) && (locID == 0 || ((isPayLoc && locID == pays[i].locid) || (isInvLoc && locID == pays[i].invoicelocid))) && (pays[i].pat_bal + pays[i].ins_bal != 0) && ((type == 0 && System.DateTime.Compare(pays[i].day.Value.Date, day.Value.Date) == 0) || ((type == 1 || type == 2) && (System.DateTime.Compare(pays[i].day.Value.Date, day.Value.Date) != -1) && (System.DateTime.Compare(pays[i].day.Value.Date, eday.Value.Date) != 1)) || type == 3) && !pays[i].isTransfer())
                        {
                            // Types 0, 1, 2, 3, 21 and 22 go to the Appied column, type 7 to
                            // WriteOff, type 11 to Returns, and every other type to Misc.
                            var isLinkedAll = (pays[i].type == 0 || pays[i].type == 2 || pays[i].type == 1 || pays[i].type == 3 || pays[i].type == 21 || pays[i].type == 22);
                            var isLinkedDisc = (pays[i].type == 7);
                            var isLinkedWO = (pays[i].type == 11);
                            // patTotal and insTotal start at the negated balances, and each
                            // applied detail is subtracted, leaving the part not applied to any
                            // code. With pat_bal 100 and one detail whose patient part is -60,
                            // patTotal goes from -100 to -40.
                            long patTotal = -pays[i].pat_bal;
                            long insTotal = -pays[i].ins_bal;
                            if (empids.Count == 0 || empids.Contains(pays[i].empid))
                            {
                                var tpds = pays[i].getTransPDetails();
                                if (tpds.Length != 0)
                                {
                                    for (var j = 0; j < tpds.Length; j++)
                                    {
                                        var tpd = tpds[j];
                                        // Each detail adds its patient and insurance parts to the
                                        // row of its bill group. getBillGroupNum sends unknown
                                        // codes to the Missing row.
                                        var tempindex = getBillGroupNum(tpd.getBC());
                                        var tempApply = tpd.getPat();
                                        var tempInsApply = tpd.getIns();
                                        insTotal -= tempInsApply;
                                        patTotal -= tempApply;
                                        if (isLinkedAll)
                                        {
                                            discountArray[tempindex][(int)SPRcols.Appied] += tempApply + tempInsApply;
                                        }
                                        else if (isLinkedDisc)
                                        {
                                            discountArray[tempindex][(int)SPRcols.WriteOff] += tempApply + tempInsApply;
                                        }
                                        else if (isLinkedWO)
                                        {
                                            discountArray[tempindex][(int)SPRcols.Returns] += tempApply + tempInsApply;
                                        }
                                        else
                                        {
                                            discountArray[tempindex][(int)SPRcols.Misc] += tempApply + tempInsApply;
                                        }
                                    }
                                    // Any remainder goes to the Missing row at index
                                    // bgroups.Length - 2. It is also appended to the payment as a
                                    // detail with group -4, which changes that entry of the shared
                                    // pays array.
                                    if ((patTotal != 0) || (insTotal != 0))
                                    {
                                        if (isLinkedAll)
                                        {
                                            discountArray[bgroups.Length-2][(int)SPRcols.Appied] += patTotal + insTotal;
                                        }
                                        else if (isLinkedDisc)
                                        {
                                            discountArray[bgroups.Length - 2][(int)SPRcols.WriteOff] += patTotal + insTotal;
                                        }
                                        else if (isLinkedWO)
                                        {
                                            discountArray[bgroups.Length - 2][(int)SPRcols.Returns] += patTotal + insTotal;
                                        }
                                        else
                                        {
                                            discountArray[bgroups.Length - 2][(int)SPRcols.Misc] += patTotal + insTotal;
                                        }
                                        pays[i].addDetail(new TransPDetail(patTotal, insTotal, null, -4, "", 0));
                                    }
                                }
                                else
                                {
                                    // A payment with no details is counted entirely under Missing.
                                    if (isLinkedAll)
                                    {
                                        discountArray[bgroups.Length - 2][(int)SPRcols.Appied] += patTotal + insTotal;
                                    }
                                    else if (isLinkedDisc)
                                    {
                                        discountArray[bgroups.Length - 2][(int)SPRcols.WriteOff] += patTotal + insTotal;
                                    }
                                    else if (isLinkedWO)
                                    {
                                        discountArray[bgroups.Length - 2][(int)SPRcols.Returns] += patTotal + insTotal;
                                    }
                                    else
                                    {
                                        discountArray[bgroups.Length - 2][(int)SPRcols.Misc] += patTotal + insTotal;
                                    }
                                }
                            }
                        }
                    }

                    for (var i = 0; i < trans.Length; i++)
                    {
                        // Transactions that meet the day rule for types 0, 1 and 2 add their
                        // negated totals to discountArray. Returns kept out of production go to
                        // the Returns column of their group. Otherwise, group 8 goes to the
                        // Discount column.
                        if ((empids.Count == 0 || empids.Contains(trans[i].in_empid)) && !trans[i].isVoid() && ((locID == 0) || locID == trans[i].locid) &&
                            ((type == 0 && System.DateTime.Compare(trans[i].invoicedt.Value.Date, day.Value.Date) == 0) || ((type == 1 || type == 2) &&
                                                                                                                           (System.DateTime.Compare(trans[i].invoicedt.Value.Date, day.Value.Date) != -1) && (System.DateTime.Compare(trans[i].invoicedt.Value.Date, eday.Value.Date) != 1))))
                        {
                            if (!ReturnsInProduction.Checked && trans[i].isReturn())
                            {
                                var tempbgrn = getBillGroupNum(trans[i].bc);
                                discountArray[tempbgrn][(int)SPRcols.Returns] += -(trans[i].pat_bal + trans[i].ins_bal);
                            }
                            else if (getBillGroup(trans[i].bc) == 8)
                            {
                                var bgrn = getBillGroupNum(trans[i].bc);
                                discountArray[bgrn][(int)SPRcols.Discount] += -(trans[i].pat_bal + trans[i].ins_bal);
                            }
                        }
                    }

                    // count starts at y 30, like the production rows, and steps by the same 20 px,
                    // so each linked value sits beside its group.
                    int count = 30;
                    long[] totalArray = new long[2] {0, 0};
                    for (var i = 0; i < discountArray.Length; i++)
                    {
                        var billGroup = Int32.Parse(bgroups[i].Substring(0, bgroups[i].IndexOf(',')));
                        if (billGroup == 8)
                            continue;
                        long sum = 0;
                        // The radio buttons choose which columns are summed: Discount and Misc for
                        // Discount, WriteOff for Write Offs, Returns for Returns, and all of them
                        // for All.
                        if (linkAll.Checked || linkDisc.Checked)
                        {
                            sum += discountArray[i][(int)SPRcols.Discount] + discountArray[i][(int)SPRcols.Misc];
                        }
                        if (linkAll.Checked || linkWO.Checked)
                        {
                            sum += discountArray[i][(int)SPRcols.WriteOff];
                        }
                        if (linkAll.Checked || linkReturn.Checked)
                        {
                            sum += discountArray[i][(int)SPRcols.Returns];
                        }
                        // oldSum is the group's day production from ft, and the Totals column
                        // shows oldSum minus the adjustment sum.
                        var oldSum = getAmount(billGroup, ft, true) + getAmount(billGroup, ft, false);
                        totalArray[0] += sum;
                        totalArray[1] += oldSum - sum;
                        var text = bgroups[i].Substring(bgroups[i].IndexOf(',') + 1);
                        string tag = bgroups[i].Substring(0, bgroups[i].IndexOf(','));
                        // The link's Tag is the group number and its Name is the group label.
                        // loadLinkPay reads both.
                        writeLinkLabelText(NORMETOAdmin.displayMoney(sum), new System.Drawing.Point(900, count), tag, new EventHandler(loadLinkPay), text);
                        writeLabelText(NORMETOAdmin.displayMoney(oldSum - sum), new System.Drawing.Point(1000, count), ContentAlignment.MiddleRight);
                        count += vinc;
                    }
                    // Skips the Finance Charge row position so these totals line up with the
                    // production Totals row.
                    if (finwasused)
                    {
                        count += vinc;
                    }
                    writeLabelText(NORMETOAdmin.displayMoney(totalArray[0]), new System.Drawing.Point(900, count), ContentAlignment.MiddleRight);
                    writeLabelText(NORMETOAdmin.displayMoney(totalArray[1]), new System.Drawing.Point(1000, count), ContentAlignment.MiddleRight);
                }
            }
        }
        
        /// <summary>
        /// Parses tags such as "8,*5" or "fee*3,*21,*22". A leading "fee" turns on fee-only mode
        /// and is removed. The comma list then splits into bill groups (plain numbers) and payment
        /// types (numbers prefixed with "*"). "8,*5" gives groups {8} and types {5}.
        /// "fee*3,*21,*22" gives no groups, types {3, 21, 22} and fee mode on. The current type
        /// sets the date rule.
        /// </summary>
        private void displayDayBoth(object sender, EventArgs e)
        {
            bool fee = false;
            String temp = ((LinkLabel)sender).Tag.ToString();
            if (temp.StartsWith("fee"))
            {
                fee = true;
                temp = temp.Substring(3);
            }
            String[] values = temp.Split(new char[] {','});
            var tlist = new List<Int32>();
            var plist = new List<Int32>();
            for (var i = 0; i < values.Length; i++)
            {
                if (values[i].StartsWith("*"))
                {
                    plist.Add(Int32.Parse(values[i].Substring(1)));
                }
                else
                {
                    tlist.Add(Int32.Parse(values[i]));
                }
            }
            displayLVBoth(type, tlist.ToArray(), plist.ToArray(), null, ((LinkLabel)sender).Name.ToString(), fee);
        }

        private void displayDayCat(object sender, EventArgs e)
        {
            // The tag holds one bill group. The caption comes from the link's Name, which is the
            // row label unless writeLinkLabelText was given an explicit name such as "cat5".
            int num = Int32.Parse(((LinkLabel)sender).Tag.ToString());
            displayLV(type, num, ((LinkLabel)sender).Name.ToString() + "");
        }

        private void displayDayPCat(object sender, EventArgs e)
        {
            var tempNum = ((LinkLabel)sender).Tag.ToString();
            // Payment-type tags hold one number or a comma list such as "1,22". A list goes
            // straight to displayLVBoth with no bill groups.
            if (tempNum.IndexOf(',') == -1)
            {
                int num = Int32.Parse(((LinkLabel) sender).Tag.ToString());
                displayLVP(type, num, ((LinkLabel) sender).Name.ToString() + "");
            }
            else
            {
                String[] values = tempNum.Split(new char[] { ',' });
                int[] numArr = new int[values.Length];
                for (var i = 0; i < numArr.Length; i++)
                {
                    numArr[i] = Int32.Parse(values[i]);
                }
                displayLVBoth(type, null, numArr, null, ((LinkLabel)sender).Name.ToString() + "");
            }
        }

        private void displayDayPCC(object sender, EventArgs e)
        {
            // The tag is a card name. A " - INS" suffix selects payment type 22 and its six
            // characters are cut off; otherwise type 1 is used. "VISA - INS" becomes type 22 with
            // name "VISA".
            String name = ((LinkLabel)sender).Tag.ToString();
            int bg = 1;

            if (name.EndsWith( " - INS"))
            {
                bg = 22;
                name = name.Substring(0, name.Length - 6);
            }

            displayLVP(type, bg, name, name);
        }

        private void displayLV(int mode, int num, String text)
        {
            // Wraps a single bill group for displayLVBoth, with no payment types.
            int[] temp = new int[] { num };
            displayLVBoth(mode, temp, null, null, text);
        }

        /// <summary>
        /// Fills listView1 with the transactions whose bill group is in tnum and the payments whose
        /// type is in pnum, adds a totals row, and writes view audit entries. mode sets the date
        /// rule: -1 and 3 take every fetched row, 0 takes the start day, and 1 and 2 take day
        /// through eday inclusive. When typecc is set, only payments of that card type are kept;
        /// when fees is set, only payments with nonzero fees are kept.
        /// </summary>
        private void displayLVBoth(int mode, int[] tnum, int[] pnum, String typecc, String text, bool fees = false)
        {
            label43.Text = "Category: " + text;
            listView1.Items.Clear();
            listView1.Visible = true;
            // Rows hold one more entry than there are columns. The extra last sub-item stores the
            // account id that loadInvoice reads.
            int n = listView1.Columns.Count + 1;

            var empids = getEmpids();
            long total1 = 0;
            long total2 = 0;
            long total3 = 0;
            int locID = getLocationID();
            // acctidsT gathers every account shown, for the patient-name audit. acctidsP gathers
            // accounts from transactions and acctidsPOriginal accounts from payments. Each stays
            // null until ValneVo.Add is given an id.
            List<int> acctidsT = null;
            List<int> acctidsP = null;
            List<int> acctidsPOriginal = null;
            if (tnum != null)
            {
                for (var i = 0; i < tnum.Length; i++)
                {
                    int mnum = tnum[i];
                    int[] mnumArr;
                    // A requested group of -2 is searched as group 0.
                    if (mnum == -2)
                    {
                        mnumArr = new int[] { 0 };
                    }
                    else
                    {
                        mnumArr = new int[] { mnum };
                    }
                    for (var j = 0; j < mnumArr.Length; j++)
                    {
                        for (var k = 0; k < trans.Length; k++)
                        {
                            if ((empids.Count == 0 || empids.Contains(trans[k].in_empid)) && (locID == 0 || locID == trans[k].locid))
                            {
                                // Returns kept out of production are listed only for the Returns
                                // (-5) or Returns Sales Tax (-6) requests. -6 takes returns whose
                                // code maps to sales tax (-3), and -5 takes the rest, matching how
                                // addTrans regrouped them.
                                if (!ReturnsInProduction.Checked && trans[k].isReturn())
                                {
                                    if ((mnum == -6 || mnum == -5) &&
                                        (mnum != -6 || getBillGroup(trans[k].bc) == -3) && (mnum != -5 || getBillGroup(trans[k].bc) != -3) &&
                                        ((mode == -1 || mode == 3) || (mode == 0 && trans[k].invoicedt.Value.Date.Equals(day.Value.Date)) ||
                                        ((mode == 1 || mode == 2) && (System.DateTime.Compare(trans[k].invoicedt.Value.Date, day.Value.Date) != -1)
                                        && (System.DateTime.Compare(trans[k].invoicedt.Value.Date, eday.Value.Date) != 1))))
                                    {
                                        n = listView1.Columns.Count + 1;
                                        String[] temparr = new String[n];
                                        temparr[0] = NORMETOAdmin.displayDate(trans[k].invoicedt);
                                        AuditLog_RecordAction.AddWrapper _alAddWrapPatient = null;
                                        temparr[1] = admin.getPatientName(trans[k].acctid, ref _alAddWrapPatient);
                                        if (trans[k].acctid > 0)
                                        {
                                            ValneVo.Add(ref acctidsT, trans[k].acctid);
                                            ValneVo.Add(ref acctidsP, trans[k].acctid);
                                        }
                                        temparr[2] = "" + trans[k].invoiceid;
                                        temparr[3] = trans[k].bc;
                                        temparr[4] = trans[k].getValue("a");
                                        temparr[5] = displayMoneyAccount(trans[k].pat_bal);
                                        temparr[6] = displayMoneyAccount(trans[k].ins_bal);
                                        temparr[7] = displayMoneyAccount(trans[k].pat_bal + trans[k].ins_bal);
                                        temparr[8] = getDoc(trans[k].in_empid);
                                        temparr[9] = getInsName(trans[k].insid);
                                        temparr[10] = string.Empty;
                                        // The account id goes in the hidden slot after the last
                                        // column, not in a visible column.
                                        temparr[listView1.Columns.Count] = trans[k].acctid.ToString();
                                        listView1.Items.Add(new ListViewItem(temparr));
                                        total1 += trans[k].pat_bal;
                                        total2 += trans[k].ins_bal;
                                    }
                                }
                                else if (
                                    (mode == -1 || mode == 3) || (mode == 0 && trans[k].invoicedt.Value.Date.Equals(day.Value.Date)) || ((mode == 1 || mode == 2) &&
                                                                                                                                          (System.DateTime.Compare(trans[k].invoicedt.Value.Date, day.Value.Date) != -1) && (System.DateTime.Compare(trans[k].invoicedt.Value.Date, eday.Value.Date) != 1)))
                                {
                                    // -1 stands for all production, meaning every group except 8.
                                    // Any other value must equal the code's bill group.
                                    if (
                                        (mnumArr[j] == -1 && getBillGroup(trans[k].bc) != 8) || mnumArr[j] == getBillGroup(trans[k].bc))
                                    {
                                        n = listView1.Columns.Count + 1;
                                        String[] temparr = new String[n];
                                        temparr[0] = NORMETOAdmin.displayDate(trans[k].invoicedt);
                                        AuditLog_RecordAction.AddWrapper _alAddWrapPatient = null;
                                        temparr[1] = admin.getPatientName(trans[k].acctid, ref _alAddWrapPatient);
                                        if (trans[k].acctid > 0)
                                        {
                                            ValneVo.Add(ref acctidsT, trans[k].acctid);
                                            ValneVo.Add(ref acctidsP, trans[k].acctid);
                                        }
                                        temparr[2] = "" + trans[k].invoiceid;
                                        temparr[3] = trans[k].bc;
                                        temparr[4] = trans[k].getValue("a");
                                        temparr[5] = displayMoneyAccount(trans[k].pat_bal);
                                        temparr[6] = displayMoneyAccount(trans[k].ins_bal);
                                        temparr[7] = displayMoneyAccount(trans[k].pat_bal + trans[k].ins_bal);
                                        temparr[8] = getDoc(trans[k].in_empid);
                                        temparr[9] = getInsName(trans[k].insid);
                                        temparr[10] = string.Empty;
                                        temparr[listView1.Columns.Count] = trans[k].acctid.ToString();
                                        listView1.Items.Add(new ListViewItem(temparr));
                                        total1 += trans[k].pat_bal;
                                        total2 += trans[k].ins_bal;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (pnum != null)
            {
                bool isPayLoc = payLoc.Checked;
                bool isInvLoc = invloc.Checked;
                for (var i = 0; i < pnum.Length; i++)
                {
                    int num = pnum[i];
                    for (var j = 0; j < pays.Length; j++)
                    {
                        // The payment filters mirror the summary's doctor, location and date
                        // rules. num -1 accepts every payment type.
                        if ((empids.Count == 0 || empids.Contains(pays[j].empid)) &&
                            ((locID == 0) || 
                              (isPayLoc && locID == pays[j].locid ||
                               (isInvLoc && locID == pays[j].invoicelocid))) &&
                            ((mode == -1 || mode == 3) || (mode == 0 && pays[j].day.Value.Date.Equals(day.Value.Date)) ||
                            ((mode == 1 || mode == 2) && (System.DateTime.Compare(pays[j].day.Value.Date, day.Value.Date) != -1)
                            && (System.DateTime.Compare(pays[j].day.Value.Date, eday.Value.Date) != 1)))
                            &&
                            ((num == -1) || (num == pays[j].type))
                            )
                        {
                            // In fee mode, payments with no fees are skipped, so the Chargebacks
                            // drill-down lists only fee-bearing payments.
                            if (fees && pays[j].getFees() == 0)
                                continue;
                            if (typecc == null)
                            {
                                n = listView1.Columns.Count + 1;
                                String[] temparr = new String[n];
                                temparr[0] = NORMETOAdmin.displayDate(pays[j].day);
                                AuditLog_RecordAction.AddWrapper _alAddWrapPatient = null;
                                temparr[1] = admin.getPatientName(pays[j].acctid, ref _alAddWrapPatient);
                                if (pays[j].acctid > 0)
                                {
                                    ValneVo.Add(ref acctidsT, pays[j].acctid);
                                    ValneVo.Add(ref acctidsPOriginal, pays[j].acctid);
                                }
                                temparr[2] = "" + pays[j].invoiceid;
                                temparr[3] = pays[j].getDetailsBC();
                                temparr[4] = CNIcomponent.getStrFromXML(pays[j].xml, "a");
                                temparr[5] = displayMoneyAccount(pays[j].pat_bal);
                                temparr[6] = displayMoneyAccount(pays[j].ins_bal);
                                temparr[7] = displayMoneyAccount(pays[j].pat_bal + pays[j].ins_bal);
                                temparr[8] = getDoc(pays[j].empid);
                                temparr[9] = getInsName(pays[j].insid);
                                temparr[10] = displayMoneyAccount(pays[j].getFees());
                                temparr[listView1.Columns.Count] = pays[j].acctid.ToString();
                                listView1.Items.Add(new ListViewItem(temparr));
                                total1 += pays[j].pat_bal;
                                total2 += pays[j].ins_bal;
                                total3 += pays[j].getFees();
                            }
                            else
                            {
                                String cc = pays[j].getCreditCardType();
                                // Card types are compared case-insensitively, as in the credit
                                // card grouping of the summary.
                                if (cc.ToUpper().Equals(typecc.ToUpper()))
                                {
                                    n = listView1.Columns.Count + 1;
                                    String[] temparr = new String[n];
                                    temparr[0] = NORMETOAdmin.displayDate(pays[j].day);
                                    AuditLog_RecordAction.AddWrapper _alAddWrapPatient = null;
                                    temparr[1] = admin.getPatientName(pays[j].acctid, ref _alAddWrapPatient);
                                    if (pays[j].acctid > 0)
                                    {
                                        ValneVo.Add(ref acctidsT, pays[j].acctid);
                                        ValneVo.Add(ref acctidsPOriginal, pays[j].acctid);
                                    }
                                    temparr[2] = "" + pays[j].invoiceid;
                                    temparr[3] = pays[j].getDetailsBC();
                                    temparr[4] = CNIcomponent.getStrFromXML(pays[j].xml, "a");
                                    temparr[5] = displayMoneyAccount(pays[j].pat_bal);
                                    temparr[6] = displayMoneyAccount(pays[j].ins_bal);
                                    temparr[7] = displayMoneyAccount(pays[j].pat_bal + pays[j].ins_bal);
                                    temparr[8] = getDoc(pays[j].empid);
                                    temparr[9] = getInsName(pays[j].insid);
                                    temparr[10] = displayMoneyAccount(pays[j].getFees());
                                    temparr[listView1.Columns.Count] = pays[j].acctid.ToString();
                                    listView1.Items.Add(new ListViewItem(temparr));
                                    total1 += pays[j].pat_bal;
                                    total2 += pays[j].ins_bal;
                                    total3 += pays[j].getFees();
                                }
                            }
                        }
                    }
                }
            }
            // Totals row. Its empty invoice and account cells make loadInvoice ignore it, and
            // columnClick keeps it last.
            n = listView1.Columns.Count + 1;
            var temparr2 = new String[n];
            temparr2[0] = "";
            temparr2[1] = "Totals";
            temparr2[2] = "";
            temparr2[3] = "";
            temparr2[4] = "Totals";
            temparr2[5] = displayMoneyAccount(total1);
            temparr2[6] = displayMoneyAccount(total2);
            temparr2[7] = displayMoneyAccount(total1 + total2);
            temparr2[8] = "";
            temparr2[9] = "";
            temparr2[10] = displayMoneyAccount(total3);
            temparr2[listView1.Columns.Count] = "";
            listView1.Items.Add(new ListViewItem(temparr2));
            // Builds a new patient-name audit record for the shown accounts, replaces
            // alAddWrapPatient for later print and export, and logs it as viewing.
            if (acctidsT != null && acctidsT.Count != 0)
            {
                var tempAL = new AuditLog_RecordAction(0, acctidsT, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.PATIENTDATA, NORMETOAdmin.DataViewType.STANDARD, default(NORMETOAdmin.DataActionType), false, null, null, null);
                tempAL.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.PATIENT_NAMES });
                tempAL.description = "Patient name";
                alAddWrapPatient = new AuditLog_RecordAction.AddWrapper(tempAL);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPatient, NORMETOAdmin.DataActionType.ViewingData, "Displaying", "in list");
            }
            // The payment and transaction wrappers from loading are narrowed to the shown accounts
            // before logging. Each is skipped when its account list is empty.
            if (alAddWrapPays != null && alAddWrapPays.auditLog != null && acctidsPOriginal != null && acctidsPOriginal.Count != 0)
            {
                alAddWrapPays.auditLog.acctid = 0;
                alAddWrapPays.auditLog.acctidList = acctidsPOriginal;
                alAddWrapPays.auditLog.allPatients = false;
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPays, NORMETOAdmin.DataActionType.ViewingData, "Displaying", "in list");
            }
            if (alAddWrapTrans != null && alAddWrapTrans.auditLog != null && acctidsP != null && acctidsP.Count != 0)
            {
                alAddWrapTrans.auditLog.acctid = 0;
                alAddWrapTrans.auditLog.acctidList = acctidsP;
                alAddWrapTrans.auditLog.allPatients = false;
                AuditLog_RecordAction.convertAndAdd2(alAddWrapTrans, NORMETOAdmin.DataActionType.ViewingData, "Displaying", "in list");
            }
        }
        
        private void displayLVP(int mode, int num, String text)
        {
            // Payment-type drill-down with no card-type filter.
            displayLVP(mode, num, null, text);
        }

        private void displayLVP(int mode, int num, String typecc, String text)
        {
            // Wraps a single payment type, and an optional card type, for displayLVBoth with no
            // bill groups.
            int[] temp = new int[] { num };
            displayLVBoth(mode, null, temp, typecc, text);
        }

        /// <summary>
        /// Parses tags the same way as displayDayBoth, but uses mode -1 so every fetched row is
        /// listed, and starts the caption with mtd.
        /// </summary>
        private void displayMonBoth(object sender, EventArgs e)
        {
            bool fee = false;
            String temp = ((LinkLabel)sender).Tag.ToString();
            if (temp.StartsWith("fee"))
            {
                fee = true;
                temp = temp.Substring(3);
            }
            String[] values = temp.Split(new char[] { ',' });
            var tlist = new List<Int32>();
            var plist = new List<Int32>();
            for (var i = 0; i < values.Length; i++)
            {
                if (values[i].StartsWith("*"))
                {
                    plist.Add(Int32.Parse(values[i].Substring(1)));
                }
                else
                {
                    tlist.Add(Int32.Parse(values[i]));
                }
            }
            displayLVBoth(-1, tlist.ToArray(), plist.ToArray(), null, mtd + " " + ((LinkLabel)sender).Name.ToString(), fee);
        }

        private void displayMonCat(object sender, EventArgs e)
        {
            // Period version of displayDayCat: mode -1 with an mtd-prefixed caption.
            int num = Int32.Parse(((LinkLabel)sender).Tag.ToString());
            displayLV(-1, num, mtd + " " + ((LinkLabel)sender).Name.ToString() + "");
        }

        /// <summary>
        /// Formats an amount whose last two digits are the decimals, with parentheses for negatives
        /// and at most two commas. 5 gives 0.05, 42 gives 0.42, -250 gives (2.50), 123456 gives
        /// 1,234.56 and 123456789 gives 1,234,567.89.
        /// </summary>
        public static String displayMoneyAccount(long temp)
        {
            String begin = "";
            String end = "";
            if (temp < 0)
            {
                begin = "(";
                end = ")";
                temp = -temp;
            }
            if (temp < 10)
            {
                return begin + "0.0" + temp + end;
            }
            else if (temp < 100)
            {
                return begin + "0." + temp + end;
            }
            else
            {
                String numStr = temp + "";
                // Commas are placed by counting from the end before the decimal point is added.
                // Eight characters from the end leaves six digits plus cents after the comma, and
                // five leaves three digits plus cents. In 123456789 the first step gives
                // 1,23456789 and the second gives 1,234,56789.
                if (temp > 100000000)
                    numStr = numStr.Substring(0, numStr.Length - 8) + ',' + numStr.Substring(numStr.Length-8);
                if (temp > 100000)
                    numStr = numStr.Substring(0, numStr.Length - 5) + ',' + numStr.Substring(numStr.Length - 5);
                return begin + numStr.Substring(0, numStr.Length - 2) + '.' + numStr.Substring(numStr.Length - 2) + end;
            }
        }

        private void displayMonPCat(object sender, EventArgs e)
        {
            // Period version of displayDayPCat: mode -1 with an mtd-prefixed caption.
            var tempNum = ((LinkLabel)sender).Tag.ToString();
            if (tempNum.IndexOf(',') == -1)
            {
                int num = Int32.Parse(((LinkLabel)sender).Tag.ToString());
                displayLVP(-1, num, mtd + " " + ((LinkLabel)sender).Name.ToString() + "");
            }
            else
            {
                String[] values = tempNum.Split(new char[] { ',' });
                int[] numArr = new int[values.Length];
                for (var i = 0; i < numArr.Length; i++)
                {
                    numArr[i] = Int32.Parse(values[i]);
                }
                displayLVBoth(-1, null, numArr, null, mtd + " " + ((LinkLabel)sender).Name.ToString() + "");
            }
        }

        private void displayMonPCC(object sender, EventArgs e)
        {
                // Period version of displayDayPCC. The " - INS" suffix selects type 22 here as
                // well.
                String name = ((LinkLabel)sender).Tag.ToString();
                int bg = 1;
                if (name.EndsWith(" - INS"))
                {
                    bg = 22;
                    name = name.Substring(0, name.Length - 6);
                }
                displayLVP(-1, bg, name, mtd + " " + name);
        }

        /// <summary>
        /// Chooses the report type and the fetch range, then loads payments, transactions and
        /// lookup data from admin. Any exception is shown in a message box, and the fields not yet
        /// assigned stay unset.
        /// </summary>
        public virtual void doWork(Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // With the same month and year, or no end date, the fetch runs from the first day
                // of the start date's month to the last day of the end date's month. The type
                // becomes 1 when an end date exists.
                if (!eday.HasValue || (day.Value.Month == eday.Value.Month && day.Value.Year == eday.Value.Year))
                {
                    if (eday.HasValue)
                    {
                        type = 1;
                    }
                    DateTime? tend = getFirstDayOfMonth(day);
                    DateTime? bend = getLastDayOfMonth(eday);
                    // A range covering exactly one whole calendar month becomes year to date (type
                    // 2). The fetch then starts on the first day of that year, and the period
                    // column is titled YTD Totals. A range from the 5th to the 20th of a month
                    // stays type 1 and fetches that whole month.
                    if (type == 1 && tend.Equals(day) && bend.Equals(eday))
                    {
                        type = 2;
                        tend = new DateTime?(new DateTime(day.Value.Year, (int)1, (int)1));
                        mtd = "YTD Totals";
                    }
                    pays = admin.getTransP(tend, bend, ref alAddWrapPays);
                    trans = admin.getTrans(tend, bend, ref alAddWrapTrans);
                }
                else if (day.Value.Year == eday.Value.Year)
                {
                    // Different months of the same year: year to date from the first day of the
                    // year through eday.
                    type = 2;
                    DateTime? tend = new DateTime?(new DateTime(day.Value.Year, 1, 1));
                    DateTime? bend = eday;
                    mtd = "YTD Totals";

                    pays = admin.getTransP(tend, bend, ref alAddWrapPays);
                    trans = admin.getTrans(tend, bend, ref alAddWrapTrans);
                }
                else
                {
                    // Different years: type 3 fetches exactly the chosen range, and the period and
                    // day columns then show the same rows.
                    type = 3;
                    pays = admin.getTransP(day, eday, ref alAddWrapPays);
                    trans = admin.getTrans(day, eday, ref alAddWrapTrans);
                }
                bills = admin.getBills();
                ins = admin.getInsurances();
                doctors = admin.getAllDrs();
                doctorGroups = EmployeeGroup.getAllGroupsButOnlyDoctors();
                String[] temparr2 = admin.readBillGroupDefaults();
                // Two entries are appended after the defaults, Missing (-4) and then Sales Tax
                // (-3), so Missing sits at Length - 2.
                var pats = temparr2.Length + 2;
                bgroups = new String[pats];
                Array.Copy(temparr2, bgroups, temparr2.Length);
                bgroups[temparr2.Length] = "-4" + "," + "Missing";
                bgroups[temparr2.Length + 1] = "-3" + "," + "Sales Tax";
            }
            catch (Exception eep)
            {
                MessageBox.Show("Error occurred:" + eep);
            }
        }

        private bool findMissing(int group)
        {
            // With no recorded missing groups, nothing is folded into the Missing row.
            if (missingCats == null || missingCats.Count == 0)
            {
                return false;
            }
            return missingCats.Contains(group);
        }

        private long getAmount(int bgroup, ArrayList al, bool pat_amount)
        {
            // true selects the patient amount and false the insurance amount.
            return getAmount(bgroup, al, (pat_amount) ? Amount.patient : Amount.insurance);
        }

        private long getAmount(int bgroup, ArrayList al, Amount pat_amount)
        {
            // Returns the chosen field of the first entry whose group equals bgroup. A request for
            // -4 also accepts any group recorded in missingCats, and the first qualifying entry
            // wins. An empty list or an absent group gives 0.
            for (int i = 0; i < al.Count; i++)
            {
                BillCatItems bci = (BillCatItems)al[i];
                if (((bgroup == -4) && findMissing(bci.bgroup)) || bci.bgroup == bgroup)
                {
                    switch (pat_amount)
                    {
                        case Amount.patient :
                            return bci.pat;
                        case Amount.insurance:
                            return bci.ins;
                        case Amount.fee:
                            return bci.fee;
                        default:
                            return 0;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Running totals for one group key: a bill group in the transaction lists, or a payment
        /// type in the payment lists.
        /// </summary>
        private class BillCatItems
        {
            public int bgroup;
            public long ins;
            public long fee;
            public long pat;

            public BillCatItems(int _bgroup, long _pat, long _ins, long _fee)
            {
                bgroup = _bgroup;
                pat = _pat;
                ins = _ins;
                fee = _fee;
            }
        }

        /// <summary>
        /// Maps a code to its bill group. "TAX" and "TAX2" give sales tax (-3). Otherwise the
        /// result is the group of the first bills entry whose billid equals the code exactly
        /// (case-sensitive). Null or unmatched codes give -4, the Missing group.
        /// </summary>
        public virtual int getBillGroup(String bc)
        {
            if (bc != null)
            {
                if (bc.Equals("TAX") || bc.Equals("TAX2"))
                {
                    return -3;
                }
                for (int i = 0; i < bills.Length; i++)
                {
                    if (bc.Equals(bills[i].billid))
                    {
                        return bills[i].group;
                    }
                }
            }
            return -4;
        }

        private int getBillGroupNum(String bc)
        {
            // Returns the index in bgroups of the code's group, parsing the "number,label" entries
            // again on each call. A group not listed falls back to bgroups.Length - 2, the Missing
            // entry added by doWork.
            int blgrp = getBillGroup(bc);
            for (var i = 0; i < bgroups.Length; i++)
            {
                int tmpint = Int32.Parse(bgroups[i].Substring(0, bgroups[i].IndexOf(',')));
                if (blgrp == tmpint)
                {
                    return i;
                }
            }
            return bgroups.Length-2;
        }

        public class compareFirstItem : System.Collections.IComparer
        {
            /// <summary>
            /// Orders string arrays by their first element, used for the credit card names.
            /// </summary>
            public virtual int Compare(Object a, Object b)
            {
                String[] a2 = (String[])a;
                String[] b2 = (String[])b;
                return a2[0].CompareTo(b2[0]);
            }
        }

        private String getDoc(int empid)
        {
            // Looks up initials among the Employee items of comboBox1, starting at index 1. Group
            // items fail the type test and are skipped. An id that is not found is shown as its
            // number.
            for (int i = 1; i < comboBox1.Items.Count; i++)
            {
                if (comboBox1.Items[i] is Employee && empid == ((Employee)comboBox1.Items[i]).empid)
                {
                    return ((Employee)comboBox1.Items[i]).initials;
                }
            }
            return empid.ToString();
        }

        private List<int> getEmpids()
        {
            var ret = new List<int>();
            // A single Employee gives its id, an EmployeeGroup gives all its ids, and any other
            // selection, such as the "All Doctors" text, gives an empty list, which callers read
            // as no doctor filter.
            if (comboBox1.SelectedItem is Employee)
            {
                ret.Add(((Employee)comboBox1.SelectedItem).empid);
            } else if (comboBox1.SelectedItem is EmployeeGroup) {
                ret.AddRange(((EmployeeGroup)comboBox1.SelectedItem).ids);
            }
            return ret;
        }
        private DateTime? getFirstDayOfMonth(DateTime? d)
        {
            // Used by doWork to start a month fetch and to detect a whole-month range.
            return new DateTime?(new DateTime(d.Value.Year, d.Value.Month, 1));
        }

        private String getInsName(int insid)
        {
            // Rows without an insurance get an empty cell. An unknown id is shown as its number.
            if (insid == 0)
            {
                return "";
            }
            for (int i = 0; i < ins.Length; i++)
            {
                if (ins[i].insid == insid)
                {
                    return ins[i].getInsValue(1, Insurance.ifields.nameOfIns);
                }
            }
            return insid.ToString();
        }

        private DateTime? getLastDayOfMonth(DateTime? d)
        {
            // DateTime.DaysInMonth supplies the last day, for example 29 for February in a leap
            // year.
            return new DateTime?(new DateTime(d.Value.Year, d.Value.Month, DateTime.DaysInMonth(d.Value.Year, d.Value.Month)));
        }

        private int getLocationID()
        {
            // Single-location setups, or no selection, return 1. Otherwise the selected location's
            // locid is returned. Callers skip location filtering only when this value is 0.
            if (!admin.multiLocation || cmbLocation.SelectedIndex == (-1))
            {
                return 1;
            }
            else
                return ((NORMETOLocation) cmbLocation.SelectedItem).locid;
        }

        private void linkAll_CheckedChanged(object sender, EventArgs e)
        {
            // All four category radio buttons share this handler. A switch raises CheckedChanged
            // on the button turning off and on the one turning on, and only the one turning on
            // triggers a rebuild.
            if (((RadioButton)sender).Checked)
            {
                comboBox1_SelectedIndexChanged(null, null);
            }
        }

        private void listView1_VisibleChanged(object sender, EventArgs e)
        {
            // listView1 and panel1 occupy the same area, so one is hidden whenever the other is
            // shown. The Back to Summary button appears only with the list.
            panel1.Visible = !listView1.Visible;
            button2.Visible = listView1.Visible;
        }

        private void loadInvoice(object sender, EventArgs e)
        {
            try
            {
                // Opens the double-clicked row's invoice through admin.loadMainEH, using sub-item
                // 2 as the invoice id and the last sub-item as the account id. Rows where either
                // is blank, such as the totals row, are ignored. Only NORMETOException is caught.
                ListViewItem lvi = ((ListView)sender).SelectedItems[0];
                if (!lvi.SubItems[2].Text.Equals("") && !lvi.SubItems[lvi.SubItems.Count - 1].Text.Equals(""))
                {
                    var invoiceid = Int32.Parse(lvi.SubItems[2].Text);
                    var acctid = Int32.Parse(lvi.SubItems[lvi.SubItems.Count - 1].Text);
                    admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.NOTOPIC, acctid, invoiceid, null));
                };
            }
            catch (NORMETOException)
            {
            }
        }

        /// <summary>
        /// Drill-down for a linked Adjustments value, where num is the bill group from the tag. It
        /// lists applied details of payments outside types 0, 1, 2, 3, 21 and 22 that the chosen
        /// category admits, then qualifying return and discount transactions, and logs view audit
        /// entries much like displayLVBoth. No totals row is added.
        /// </summary>
        private void loadLinkPay(object sender, EventArgs e)
        {
            var temp = ((LinkLabel) sender).Tag.ToString();
            label43.Text = "Category: " + ((LinkLabel)sender).Name.ToString();
            listView1.Items.Clear();
            listView1.Visible = true;
            var locID = getLocationID();
            var empids = getEmpids();
            var num = Int32.Parse(temp);
            var isPayLoc = payLoc.Checked;
            var isInvLoc = invloc.Checked;
            List<int> acctids = null;
            List<int> transAcctids = null;
            List<int> transAcctidsOriginal = null;
            int n;
            for (var i = 0; i < pays.Length; i++)
            {
                var tp = pays[i];
                if ((empids.Count == 0 || empids.Contains(pays[i].empid)) && (locID == 0 || (isPayLoc && locID == pays[i].locid || isInvLoc && pays[i].invoicelocid == locID)) &&
                    (tp.pat_bal + tp.ins_bal != 0) && (!tp.isTransfer()) &&
                    ((type == 0 && System.DateTime.Compare(pays[i].day.Value.Date, day.Value.Date) == 0) || ((type == 1 || type == 2) && (System.DateTime.Compare(pays[i].day.Value.Date, day.Value.Date) != -1) && (System.DateTime.Compare(pays[i].day.Value.Date, eday.Value.Date) != 1)) || type == 3))
                {
                    var isLinkedAll = (tp.type == 0 || tp.type == 2 || tp.type == 1 || tp.type == 3 || tp.type == 21 || tp.type == 22);
                    // All admits every such payment, Discount admits those whose type is neither 7
                    // nor 11, and Write Offs admits only type 7.
                    if ((!isLinkedAll) && (
                        linkAll.Checked || (linkDisc.Checked && (pays[i].type != 7) && (pays[i].type != 11)) || 
                        (linkWO.Checked && pays[i].type == 7)))
                    {
                        var patTotal = -pays[i].pat_bal;
                        var insTotal = -pays[i].ins_bal;
                        if (empids.Count == 0 || empids.Contains(tp.empid))
                        {
                            var tpds = pays[i].getTransPDetails();
                            if (tpds.Length != 0)
                            {
                                for (var j = 0; j < tpds.Length; j++)
                                {
                                    var tpd = tpds[j];
                                    var tempindex = getBillGroup(tpd.getBC());
                                    var tempApply = tpd.getPat();
                                    var tempInsApply = tpd.getIns();
                                    insTotal -= tempInsApply;
                                    patTotal -= tempApply;
                                    // Each detail whose bill group equals num becomes a row with
                                    // the detail's own code and amounts.
                                    if (tempindex == num)
                                    {
                                        // These rows hold exactly as many entries as there are
                                        // columns, so the account id sits in the Fee Tot position,
                                        // which is still the last sub-item that loadInvoice reads.
                                        n = listView1.Columns.Count;
                                        String[] temparr = new String[n];
                                        temparr[0] = NORMETOAdmin.displayDate(pays[i].day);
                                        AuditLog_RecordAction.AddWrapper _alAddWrapPatient = null;
                                        temparr[1] = admin.getPatientName(pays[i].acctid, ref _alAddWrapPatient);
                                        if (pays[i].acctid > 0)
                                        {
                                            ValneVo.Add(ref acctids, pays[i].acctid);
                                            ValneVo.Add(ref transAcctids, pays[i].acctid);
                                        }
                                        temparr[2] = "" + pays[i].invoiceid;
                                        temparr[3] = tpd.getBC();
                                        temparr[4] = pays[i].getDesc();
                                        temparr[5] = displayMoneyAccount(tpd.getPat());
                                        temparr[6] = displayMoneyAccount(tpd.getIns());
                                        temparr[7] = displayMoneyAccount(tpd.getTot());
                                        temparr[8] = getDoc(pays[i].empid);
                                        temparr[9] = getInsName(pays[i].insid);
                                        temparr[10] = pays[i].acctid.ToString();
                                        listView1.Items.Add(new ListViewItem(temparr));
                                    }
                                }
                                // A remainder row is added, and the remainder appended to the
                                // payment as a detail, when num is -4 and patTotal is nonzero, or
                                // whenever insTotal is nonzero.
                                if (((num == -4) && patTotal != 0) || insTotal != 0)
                                {
                                    if (!isLinkedAll)
                                    {
                                        pays[i].addDetail(new TransPDetail(patTotal, insTotal, null, 0, "", 0));


                                        n = listView1.Columns.Count;
                                        String[] temparr = new String[n];
                                        temparr[0] = NORMETOAdmin.displayDate(pays[i].day);
                                        AuditLog_RecordAction.AddWrapper _alAddWrapPatient = null;
                                        temparr[1] = admin.getPatientName(pays[i].acctid, ref _alAddWrapPatient);
                                        if (pays[i].acctid > 0)
                                        {
                                            ValneVo.Add(ref acctids, pays[i].acctid);
                                            ValneVo.Add(ref transAcctids, pays[i].acctid);
                                        }
                                        temparr[2] = "" + pays[i].invoiceid;
                                        temparr[3] = pays[i].getDetailsBC();
                                        temparr[4] = pays[i].getDesc();
                                        temparr[5] = displayMoneyAccount(patTotal);
                                        temparr[6] = displayMoneyAccount(insTotal);
                                        temparr[7] = displayMoneyAccount(patTotal + insTotal);
                                        temparr[8] = getDoc(pays[i].empid);
                                        temparr[9] = getInsName(pays[i].insid);
                                        temparr[10] = pays[i].acctid.ToString();
                                        listView1.Items.Add(new ListViewItem(temparr));
                                    }
                                }
                            }
                            else if ((num == -4) && !isLinkedAll)
                            {
                                n = listView1.Columns.Count;
                                String[] temparr = new String[n];
                                temparr[0] = NORMETOAdmin.displayDate(pays[i].day);
                                AuditLog_RecordAction.AddWrapper _alAddWrapPatient = null;
                                temparr[1] = admin.getPatientName(pays[i].acctid, ref _alAddWrapPatient);
                                if (pays[i].acctid > 0)
                                {
                                    ValneVo.Add(ref acctids, pays[i].acctid);
                                    ValneVo.Add(ref transAcctids, pays[i].acctid);
                                }
                                temparr[2] = "" + pays[i].invoiceid;
                                temparr[3] = pays[i].getDetailsBC();
                                temparr[4] = pays[i].getDesc();
                                temparr[5] = displayMoneyAccount(pays[i].pat_bal);
                                temparr[6] = displayMoneyAccount(pays[i].ins_bal);
                                temparr[7] = displayMoneyAccount(pays[i].ins_bal + pays[i].pat_bal);
                                temparr[8] = getDoc(pays[i].empid);
                                temparr[9] = getInsName(pays[i].insid);
                                temparr[10] = pays[i].acctid.ToString();
                                listView1.Items.Add(new ListViewItem(temparr));
                            }
                        }
                    }
                }
            }
            for (var k = 0; k < trans.Length; k++)
            {
                // Transactions use the same doctor, void, location and day-rule filters as the
                // linked totals in the summary.
                if ((empids.Count == 0 || empids.Contains(trans[k].in_empid)) && !trans[k].isVoid() && ((locID == 0) || locID == trans[k].locid) &&
                    ((type == 0 && System.DateTime.Compare(trans[k].invoicedt.Value.Date, day.Value.Date) == 0) || ((type == 1 || type == 2) &&
                                                                                                                   (System.DateTime.Compare(trans[k].invoicedt.Value.Date, day.Value.Date) != -1) && (System.DateTime.Compare(trans[k].invoicedt.Value.Date, eday.Value.Date) != 1))))
                {
                    // Returns kept out of production are listed when All or Returns is chosen and
                    // getBillGroupNum of their code equals num.
                    if ((linkAll.Checked || linkReturn.Checked) && !ReturnsInProduction.Checked && trans[k].isReturn())
                    {
                        if (getBillGroupNum(trans[k].bc) == num)
                        {
                            n = listView1.Columns.Count;
                            String[] temparr = new String[n];
                            temparr[0] = NORMETOAdmin.displayDate(trans[k].invoicedt);
                            AuditLog_RecordAction.AddWrapper _alAddWrapPatient = null;
                            temparr[1] = admin.getPatientName(trans[k].acctid, ref _alAddWrapPatient);
                            if (trans[k].acctid > 0)
                            {
                                ValneVo.Add(ref acctids, trans[k].acctid);
                                ValneVo.Add(ref transAcctidsOriginal, trans[k].acctid);
                            }
                            temparr[2] = "" + trans[k].invoiceid;
                            temparr[3] = trans[k].bc;
                            temparr[4] = trans[k].getValue("a");
                            temparr[5] = displayMoneyAccount(trans[k].pat_bal);
                            temparr[6] = displayMoneyAccount(trans[k].ins_bal);
                            temparr[7] = displayMoneyAccount(trans[k].pat_bal + trans[k].ins_bal);
                            temparr[8] = getDoc(trans[k].in_empid);
                            temparr[9] = getInsName(trans[k].insid);
                            temparr[10] = trans[k].acctid.ToString();
                            listView1.Items.Add(new ListViewItem(temparr));
                        }
                    }
                    if ((linkAll.Checked || linkDisc.Checked) && num == 8)
                    {
                        n = listView1.Columns.Count;
                        String[] temparr = new String[n];
                        temparr[0] = NORMETOAdmin.displayDate(trans[k].invoicedt);
                        AuditLog_RecordAction.AddWrapper _alAddWrapPatient = null;
                        temparr[1] = admin.getPatientName(trans[k].acctid, ref _alAddWrapPatient);
                        if (trans[k].acctid > 0)
                        {
                            ValneVo.Add(ref acctids, trans[k].acctid);
                            ValneVo.Add(ref transAcctidsOriginal, trans[k].acctid);
                        }
                        temparr[2] = "" + trans[k].invoiceid;
                        temparr[3] = trans[k].bc;
                        temparr[4] = trans[k].getValue("a");
                        temparr[5] = displayMoneyAccount(trans[k].pat_bal);
                        temparr[6] = displayMoneyAccount(trans[k].ins_bal);
                        temparr[7] = displayMoneyAccount(trans[k].pat_bal + trans[k].ins_bal);
                        temparr[8] = getDoc(trans[k].in_empid);
                        temparr[9] = getInsName(trans[k].insid);
                        temparr[10] = trans[k].acctid.ToString();
                        listView1.Items.Add(new ListViewItem(temparr));
                    }
                }
            }
            // Builds and logs a new patient-name audit record for the accounts shown, replacing
            // alAddWrapPatient.
            if (acctids != null && acctids.Count != 0)
            {
                var tempAL = new AuditLog_RecordAction(0, acctids, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.PATIENTDATA, NORMETOAdmin.DataViewType.STANDARD, default(NORMETOAdmin.DataActionType), false, null, null, null);
                tempAL.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.PATIENT_NAMES });
                tempAL.description = "Patient name";
                alAddWrapPatient = new AuditLog_RecordAction.AddWrapper(tempAL);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPatient, NORMETOAdmin.DataActionType.ViewingData, "Displaying", "in list");
            }
            // Unlike displayLVBoth, the wrappers here are also tagged with the TRANSPDETAIL sub
            // data type before logging.
            if (alAddWrapPays != null && alAddWrapPays.auditLog != null && transAcctids != null && transAcctids.Count != 0)
            {
                alAddWrapPays.auditLog.acctid = 0;
                alAddWrapPays.auditLog.acctidList = transAcctids;
                alAddWrapPays.auditLog.allPatients = false;
                alAddWrapPays.auditLog.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.TRANSPDETAIL });
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPays, NORMETOAdmin.DataActionType.ViewingData, "Displaying", "in list");
            }
            if (alAddWrapTrans != null && alAddWrapTrans.auditLog != null && transAcctidsOriginal != null && transAcctidsOriginal.Count != 0)
            {
                alAddWrapTrans.auditLog.acctid = 0;
                alAddWrapTrans.auditLog.acctidList = transAcctidsOriginal;
                alAddWrapTrans.auditLog.allPatients = false;
                alAddWrapTrans.auditLog.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.TRANSPDETAIL });
                AuditLog_RecordAction.convertAndAdd2(alAddWrapTrans, NORMETOAdmin.DataActionType.ViewingData, "Displaying", "in list");
            }
        }

        public virtual void run()
        {
            // RunWorkerCompleted is raised through the synchronization context captured when
            // RunWorkerAsync is called. Started from the UI thread, workCompleted can therefore
            // update controls.
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(doWork);
            bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(workCompleted);
            bw.RunWorkerAsync();
        }

        public virtual void workCompleted(Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Users at security access 1 who are doctors without permission to view any employee's
            // report see only themselves, and the "All Doctors" item is removed. Everyone else
            // gets all doctors and doctor groups after "All Doctors".
            if (!(admin.getSecurityAccess() == 1 && !admin.currentEmp.getViewAnyEmployeesReport() && admin.currentEmp.doctor))
            {
                comboBox1.Items.AddRange(doctors);
                comboBox1.Items.AddRange(doctorGroups.ToArray());
            }
            else
            {
                comboBox1.Items.Add(admin.currentEmp);
                comboBox1.Items.RemoveAt(0);
            }
            // The location picker appears only in multi-location setups. Its handler is attached
            // after admin.setLocs has filled the list.
            if (admin.multiLocation)
            {
                panelLoc.Visible = true;
                admin.setLocs(cmbLocation, true, false);
                cmbLocation.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            }
            comboBox1.Enabled = true;
            button1.Enabled = true;
            btnPrintToFile.Enabled = true;
            label43.Text = "";
            linkedPayments.Visible = true;
            ReturnsInProduction.Visible = true;
            btnRefresh.Visible = true;
            // Selecting the first item raises SelectedIndexChanged, which builds the summary for
            // the first time.
            if (comboBox1.Items.Count > 0)
            {
                comboBox1.SelectedIndex = 0;
            }
        }

        private void writeColHeader(String text, System.Drawing.Point loc)
        {
            // Bold 11.25 pt heading added to panel1 at loc, sized to its text.
            Label tempLabel = new Label();
            tempLabel.AutoSize = true;
            tempLabel.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tempLabel.Location = loc;
            tempLabel.Text = text;
            panel1.Controls.Add(tempLabel);
        }
        private Label writeLabelText(String text, System.Drawing.Point loc, ContentAlignment ca)
        {
            // For MiddleRight the label is sized to the measured text width plus one and moved
            // left by that width, so loc.X becomes its right edge: a 60 px text at x 580 covers
            // 519 to 580. Other alignments auto-size from loc.X. The label is brought to the front
            // so it stays visible over the 150 px link labels.
            Label tempLabel = new Label();
            tempLabel.Text = text;
            if (ca.Equals(ContentAlignment.MiddleRight))
            {
                int width = (int)(tempLabel.CreateGraphics().MeasureString(text, panel1.Font).Width+1);
                tempLabel.Width = width;
                loc.X -= width;
            }
            else
            {
                tempLabel.AutoSize = true;
            }
            tempLabel.TextAlign = ca;
            tempLabel.Location = loc;

            panel1.Controls.Add(tempLabel);
            tempLabel.BringToFront();

            return tempLabel;
        }

        private LinkLabel writeLinkLabelText(String text, System.Drawing.Point loc, String tag, System.EventHandler eh, String text2)
        {
            // Overload without an explicit Name, so the caption text2 becomes the Name.
            return writeLinkLabelText(text, loc, tag, eh, text2, null);
        }

        private LinkLabel writeLinkLabelText(String text, System.Drawing.Point loc, String tag, System.EventHandler eh, String text2, string name)
        {
            // Creates a 150 px, right-aligned link label whose right edge is loc.X. Name is the
            // caption text2 read by the drill-down handlers, unless name is given; name then
            // replaces it, both as the caption and as the key getVal looks up. Tag holds the
            // category codes that the click handler parses.
            LinkLabel tempLinkLabel = new LinkLabel();
            tempLinkLabel.Text = text;
            tempLinkLabel.Tag = tag;
            tempLinkLabel.Width = 150;
            loc.X -= 150;
            tempLinkLabel.TextAlign = ContentAlignment.MiddleRight;
            tempLinkLabel.Name = text2;
            tempLinkLabel.Location = loc;
            tempLinkLabel.Click += eh;
            if (name != null)
                tempLinkLabel.Name = name;

            panel1.Controls.Add(tempLinkLabel);
            return tempLinkLabel;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reloads by opening a new form for the same dates, which fetches in the background
            // and shows itself, then closes this one. The doctor, location and checkbox choices
            // start from their defaults in the new form.
            var temp = new repPage_dp(admin, day, eday, true);
            this.Close();
        }

        /// <summary>
        /// Chooses which BillCatItems field getAmount returns.
        /// </summary>
        private enum Amount { patient, insurance, fee }

        /// <summary>
        /// Column indices into the rows of discountArray in the linked section. The number of
        /// values sets the row length.
        /// </summary>
        public enum SPRcols { Billed, Discount, WriteOff, Returns, Misc, Income, Appied }

    }
}
