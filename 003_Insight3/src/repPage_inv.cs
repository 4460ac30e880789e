/*
 * Shows a frame report in one window, picked by the integer report type. The data loads on a
 * background worker, and the user then drills down through list views stacked at the same spot.
 * Types 0, 2 and 3 count frame page rows by status or by order type in listView2, and can open one
 * count into listView1 or into a status-change grid in listView4. Type 1 walks from manufacturers
 * to collections, frames and single sales through listView2, listView3, lvFrames and listView1.
 * Type 4 lists frame log account ids, and type 5 ranks single frames in listView1 with
 * manufacturer, series, employee and insurance filters. Drill-downs remember what was clicked, so
 * a filter change can replay them with a ListViewReloadWrapper, and every list showing patient
 * data records an audit view entry whose wrapper is reused when that list is printed or exported.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using normeto.opti.utilities;
using normeto.libs;
using Callaren;
using VelteRix;
using System.ComponentModel;
using Utilities = normeto.opti.utilities.Utilities;
using Frame = ImportZenvedexUPCCD.Frame;

namespace Insight3 {
    public partial class repPage_inv : Form {
        Button button1;
        Button button2;
        Button button3;
        Button printPatientInfoBtn;
        CheckBox checkBox1;
        CheckBox checkBox2;
        CheckBox checkBox3;
        CheckBox checkBox4;
        CheckBox checkBox5;
        ComboBox cmbLocation;
        public string collection;
        ColumnHeader columnHeader1;
        ColumnHeader columnHeader2;
        ColumnHeader columnHeader3;
        ColumnHeader columnHeader4;
        ColumnHeader columnHeader5;
        ColumnHeader columnHeader6;
        ColumnHeader columnHeader7;
        ColumnHeader columnHeader8;
        /// <summary>
        /// End of the report range. It is passed unchanged to every data query and to the frame log
        /// load, and it is shown in label39.
        /// </summary>
        DateTime? eday;
        /// <summary>
        /// Filled on first use by getOptician or fillOutEmpAndInsComboBoxes, whichever runs first,
        /// and also used as the employee entries of cmbEmp.
        /// </summary>
        public Employee[] emps;                                         //so it doesn't load each time the fpds change
        /// <summary>
        /// Employee groups listed after the single employees in cmbEmp; getEmpId turns a selected
        /// group into all its member ids.
        /// </summary>
        NORMETOGroupItem[] empGroups;                                       //so it doesn't load each time the fpds change
        /// <summary>
        /// Loaded in doWork for types 1 and 5 only, and listed in cmbIns after the "Any Insurance"
        /// entry at index 0.
        /// </summary>
        Insurance[] ins;                                                //so it doesn't load each time the fpds change
        /// <summary>
        /// Loaded only the first time checkBox5 is checked, and then kept for every later toggle of
        /// the status-change grid.
        /// </summary>
        public Frame_Log[] flog;                                        //so it doesn't load each time the fpds change
        AuditLog_RecordAction.AddWrapper alAddWrapFlog;
        /// <summary>
        /// Frame page rows for types 0, 2 and 3, loaded by the getFramePageData variant matching
        /// repType. listView4 rows store an index into this array, so its order must not change
        /// after loading.
        /// </summary>
        public FramePageData[] fpds;
        AuditLog_RecordAction.AddWrapper alAddWrapFpds;
        /// <summary>
        /// Frame log rows for type 4; displayLvBrandSales shows only their account ids.
        /// </summary>
        public Frame_Log[] framelogs;
        AuditLog_RecordAction.AddWrapper alAddWrapFrameLogs;
        Label label1;
        Label label2;
        Label label39;
        Label label56;
        NORMETOListView listView1;
        NORMETOListView listView2;
        NORMETOListView listView3;
        NORMETOListView listView4;
        NORMETOAdmin admin;
        public string man;
        public DateTime report_ran;
        /// <summary>
        /// Report kind, fixed at construction. 0, 2 and 3 are frame page reports by status, 1 is
        /// frame sales by manufacturer, 4 is the frame log, and 5 is best and worst selling frames.
        /// Nearly every handler branches on it.
        /// </summary>
        public int repType;
        /// <summary>
        /// Start of the report range, used the same way as eday.
        /// </summary>
        DateTime? sday;
        /// <summary>
        /// Status names for types 0, 2 and 3, read from slot 10 of the frames page defaults with
        /// any leading asterisk removed. Their order sets listView4's status columns and the
        /// starting rows of listView2's counts.
        /// </summary>
        public string[] statusDefs;
        public NORMETOLocation[] locations;                                 /*Used to store the locations from the db*/
        public Frame[] frames;                                          /*Used to store the frames from the db as an array*/
        public List<Frame> framesList;                                  /*Used to store the frames from the db as a list*/
        public List<Manufacturer> manList;                              /*Used to store the manufacturers from the db*/
        /// <summary>
        /// Also trimmed in place by displayLvBrandSales for type 5, which removes manufacturers
        /// that fail the location or manufacturer filter from this same list.
        /// </summary>
        public List<InvManWrapper> manWrapList;                         /*The root of the graph that makes up the inventory*/
        /// <summary>
        /// Grand totals from populateManWrapList. Its profit is passed as the report-wide total
        /// when listView3_DoubleClick and lvFrames_DoubleClick compute per-item and per-sale stats.
        /// </summary>
        public InventoryStats stats;
        Button exportExcelBtn;
        NORMETOListView lvFrames;
        ColumnHeader columnHeader9;
        ColumnHeader columnHeader10;
        ColumnHeader columnHeader11;
        ColumnHeader columnHeader12;
        ColumnHeader columnHeader50;
        ColumnHeader columnHeader51;
        ColumnHeader columnHeader13;
        ColumnHeader columnHeader14;
        ColumnHeader columnHeader15;
        ColumnHeader columnHeader16;
        ColumnHeader columnHeader17;
        ColumnHeader columnHeader18;
        ColumnHeader columnHeader19;
        ColumnHeader columnHeader20;
        ColumnHeader columnHeader21;
        ColumnHeader columnHeader22;
        ColumnHeader columnHeader23;
        ColumnHeader columnHeader24;
        ColumnHeader columnHeader25;
        ColumnHeader columnHeader26;
        CheckBox showDeletedCB;
        /// <summary>
        /// Frame sales for types 1 and 5, loaded once in doWork and fed to populateManWrapList on
        /// every reloadData.
        /// </summary>
        public Trans[] t;
        AuditLog_RecordAction.AddWrapper alAddWrapT;

        //the following is for double clicking on inventory items deeper
        bool listView2_lastSelected_wasTotal;
        string listView2_lastSelected_manName;                          /*This holds the manufacturer name of the item in listview2 that
                                                                        * had the last double click*/
        string listView2_lastSelected_status;
        /// <summary>
        /// Set when lvFrames was filled from every manufacturer's collections, which happens when
        /// listView2's TOTAL row passes manWrapList as the sender.
        /// </summary>
        bool listView3_lastSelected_allMan;
        /// <summary>
        /// Set when the last listView3 pick was its TOTAL row, meaning all collections of one
        /// manufacturer.
        /// </summary>
        bool listView3_lastSelected_allColl;
        /// <summary>
        /// Manufacturer of the last listView3 TOTAL pick, looked up again by name on replay.
        /// </summary>
        string listView3_lastSelected_manName;
        /// <summary>
        /// Collection of the last single listView3 pick; a replay needs it together with
        /// listView2_lastSelected_manName.
        /// </summary>
        string listView3_lastSelected_collName;
        //end

        bool deeperBWSell;                                              //was it double click deeper for BWSell

        /// <summary>
        /// Whether the last lvFrames pick was the totals row, which expands to every frame of the
        /// collections shown.
        /// </summary>
        bool lvFrames_lastSelected_allColl;
        CheckBox showAllCB;
        ComboBox cmbManu;
        ComboBox cmbSeries;
        Label label3;
        Label label4;
        Label lblLoadingReport;
        Label lblBSWSLine1;
        Label lblBSWSLine2;
        ColumnHeader columnHeader27;
        ColumnHeader columnHeader28;
        CheckBox chkOrderType;
        /// <summary>
        /// UPC of the last single frame picked in lvFrames; a replay finds that frame's row again
        /// by this number.
        /// </summary>
        long? lvFrames_lastSelected_frameUpc;
        /// <summary>
        /// Audit entries for what listView1 currently shows. It is a list because several fillers
        /// append to it, and it is reset to null wherever listView1 is refilled. Printing and file
        /// export pass it on so those actions are logged against the same patients.
        /// </summary>
        List<AuditLog_RecordAction.AddWrapper> alAddWrapListListView1;
        AuditLog_RecordAction.AddWrapper alAddWrapListView2;
        AuditLog_RecordAction.AddWrapper alAddWrapListView3;
        AuditLog_RecordAction.AddWrapper alAddWrapListView4;
        CheckBox showWhenNoneInInvCB;
        ComboBox cmbEmp;
        Label lblEmp;
        Label lblIns;
        ComboBox cmbIns;
        Button btnRefresh;
        ComboBox cmbLab;
        Label lblLab;
        CheckBox chkShipPat;
        CheckBox chkShipOffice;
        /// <summary>
        /// Audit entry for lvFrames, replaced each time listView3_DoubleClick refills that list.
        /// </summary>
        AuditLog_RecordAction.AddWrapper alAddWrapLvFrames;

        /// <summary>
        /// Stores the range and type, builds the controls, loads all frames, and sets up columns
        /// and filters for repType. It then shows the form and starts the background load. Only
        /// headers are set here; rows first appear when workCompleted runs.
        /// </summary>
        public repPage_inv(NORMETOAdmin _admin, DateTime? sday, DateTime? eday, int _repType) {
            // Start and end markers bracket the constructor in TempLog, tagged with the current
            // type and method name; the same pattern repeats in Dispose, doWork, run and
            // workCompleted.
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            admin = _admin;
            this.sday = sday;
            this.eday = eday;
            repType = _repType;
            // Stamped when the form is built rather than when loading finishes; label2 shows it
            // after every redisplay.
            report_ran = DateTime.Now;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);

            // Loaded for every type. Types 0, 2 and 3 use framesList to skip rows whose UPC
            // belongs to a deleted frame, and types 1 and 5 hand frames to populateManWrapList.
            frames = admin.getAllFrames(true);

            // b guards framesList, which stays null when no frames come back. The deleted-frame
            // skip in displayLvBrandSales and listView2_DoubleClick then turns itself off through
            // ValneVo.NotNullOrEmpty.
            bool b = true;
            deeperBWSell = false;
            if (frames == null) b = false;
            else {
                if (frames.Length < 1) b = false;
            }
            if (b) {
                framesList = new List<Frame>(frames);
                // Sorted with CompareUpc because later lookups call SearchList_GetFirstMatching on
                // this list with the same comparer.
                ValneVo.Sort(ref framesList, Frame.CompareUpc());
            }
            // Employee, insurance and show-deleted controls belong to types 1, 4 and 5, and the
            // lab filter only to the frame page types 0, 2 and 3. For types 1 and 5, workCompleted
            // enables and fills cmbEmp and cmbIns after loading.
            cmbEmp.Visible = cmbIns.Visible = showDeletedCB.Visible = (repType != 0 && repType != 2 && repType != 3);
            cmbLab.Visible = lblLab.Visible = cmbLab.Enabled = ((repType == 0 || repType == 2) || repType == 3);

            // Type 1 starts populateManWrapList with an empty manufacturer list and drops the
            // patient-info export. Every other type drops the Excel export, so only type 1 offers
            // it.
            if (_repType == 1) {
                manList = new List<Manufacturer>();
                printPatientInfoBtn.Visible = false;
                printPatientInfoBtn.Enabled = false;
            } else {
                exportExcelBtn.Visible = false;
                exportExcelBtn.Enabled = false;
            }
            // Type 5 reuses type 1's sales path but retitles the form, turns showAllCB into "Show
            // Unsold", and shows the manufacturer and series filters; series stays locked until
            // doRepFiveStuff sees a manufacturer chosen.
            if (_repType == 5) {
                printPatientInfoBtn.Visible = false;
                printPatientInfoBtn.Enabled = false;
                manList = new List<Manufacturer>();

                // locations is still null on a new form, so the names are read here and loaded
                // into cmbLocation before setLocs below configures the combo again.
                if (admin.multiLocation) {
                    if (locations == null) locations = admin.getLocs(true, false);
                    string[] a = new string[locations.Length];
                    for (int i = 0; i < a.Length; i++) {
                        a[i] = locations[i].name;
                    }
                    NORMETOAdmin.loadComboBox(a, cmbLocation);
                }


                exportExcelBtn.Visible = false;
                exportExcelBtn.Enabled = false;
                Text = "Best-Selling/Worst-Selling Frames Report";
                showAllCB.Text = "Show Unsold";
                showAllCB.Visible = true;
                showWhenNoneInInvCB.Visible = true;
                showDeletedCB.Visible = true;
                label3.Visible = true;
                label4.Visible = true;
                cmbManu.Visible = true;
                cmbSeries.Visible = true;
                cmbManu.Enabled = true;

            } else {
                Text = "Inventory Report";
                showAllCB.Text = "Show All";
                showWhenNoneInInvCB.Visible = false;
                label3.Visible = false;
                label4.Visible = false;
                cmbManu.Visible = false;
                cmbSeries.Visible = false;
                cmbManu.Enabled = false;
            }
            // The location picker appears only in multi-location setups, where getLocationID
            // treats index 0 as every location. Its change handler first unwinds any drill-down
            // with Back, then redisplays.
            if (admin.multiLocation) {
                label56.Visible = true;
                cmbLocation.Visible = true;
                admin.setLocs(cmbLocation, true, false, -1, false, null, false);
                cmbLocation.SelectedIndexChanged += CmbLocation_SelectedIndexChanged;
            }
            // displayDate formats each end of the range, whatever it returns for a null end.
            label39.Text = "Dates: " + NORMETOAdmin.displayDate(sday) + " - " + NORMETOAdmin.displayDate(eday);
            (listView1).ColumnClick += columnClick;
            (listView2).ColumnClick += columnClick;
            (listView3).ColumnClick += columnClick;
            (listView4).ColumnClick += columnClick;
            // Every list sorts on a header click through columnClick. The sort column and
            // direction are two fields shared by all these lists.
            lvFrames.ColumnClick += columnClick;
            // Type 1 rebuilds listView2 as the manufacturer summary with the name in column 3,
            // which is where listView2_DoubleClick looks for TOTAL. listView1 gets the per-sale
            // layout.
            if (repType == 1) {
                (listView2).Columns.Clear();
                // The summary uses a smaller serif font than the 15.75 bold the designer gives
                // listView2 for the status counts.
                listView2.Font = new Font(FontFamily.GenericSerif, 10);
                (listView2).Columns.Add("Qnt Sold", 120, HorizontalAlignment.Right);
                (listView2).Columns.Add("Qnt Available", 120, HorizontalAlignment.Left);
                (listView2).Columns.Add("Qnt ReOrder", 120, HorizontalAlignment.Left);
                (listView2).Columns.Add("Manufacturer", 230, HorizontalAlignment.Left);
                (listView2).Columns.Add("Total Patient Balance", 100, HorizontalAlignment.Right);
                (listView2).Columns.Add("Total Insurance Balance", 100, HorizontalAlignment.Right);
                (listView2).Columns.Add("Total Balance", 100, HorizontalAlignment.Right);
                (listView2).Columns.Add("Total Cost", 100, HorizontalAlignment.Right);
                (listView2).Columns.Add("Total Profit", 100, HorizontalAlignment.Right);
                (listView2).Columns.Add("Margin", 100, HorizontalAlignment.Right);
                (listView2).Columns.Add("Average Profit", 100, HorizontalAlignment.Right);
                (listView2).Columns.Add("% of Total Profit", 100, HorizontalAlignment.Right);
                // Per-sale headers in the exact order of the array lvFrames_DoubleClick builds:
                // sold, available, reorder, date, account id at 4, patient, invoice at 6,
                // optician, bill code, description, frame details and the money columns.
                addColumnHeader("Qnt Sold", 80, false);
                addColumnHeader("Qnt Available", 80, false);
                addColumnHeader("Qnt Reorder", 80, false);
                addColumnHeader("Date", 120, false);
                addColumnHeader("Patient Account ID", 100, false);
                addColumnHeader("Patient Name", 180, true);
                addColumnHeader("Invoiceid", 80, false);
                addColumnHeader("Optician", 180, true);
                addColumnHeader("Bill Code", 75, true);
                addColumnHeader("Description", 200, true);
                addColumnHeader("UPC", 75, true);
                addColumnHeader("F Man", 100, true);
                addColumnHeader("F Col", 100, true);
                addColumnHeader("F Name", 100, true);
                addColumnHeader("F Color", 100, true);
                addColumnHeader("F Eye", 100, true);
                addColumnHeader("Total Patient Balance", 100, false);
                addColumnHeader("Total Insurance Balance", 100, false);
                addColumnHeader("Total Balance", 100, false);
                addColumnHeader("Total Cost", 100, false);
                addColumnHeader("Total Profit", 100, false);
                addColumnHeader("Margin", 100, false);
                addColumnHeader("Average Profit", 100, false);
                addColumnHeader("% of Total Profit", 100, false);
            } else if (repType == 0 || repType == 2 || repType == 3) {
                // Types 0, 2 and 3 get fifteen visible columns matching addItem. addItem also
                // stores the account id and frame page id as subitems 15 and 16 with no header,
                // which listView1_DoubleClick, the right-click menu and button4_Click read back.
                addColumnHeader("Patient", 150, true);
                addColumnHeader("Date", 100, false);
                addColumnHeader("Expected", 100, false);
                addColumnHeader("Tray", 50, false);
                addColumnHeader("Status", 100, false);
                addColumnHeader("Dispensed", 100, false);
                addColumnHeader("Lab/Vendor", 200, true);
                addColumnHeader("Order Type", 75, true);
                addColumnHeader("Optician", 150, true);
                addColumnHeader("Frame UPC", 100, true);
                addColumnHeader("F Man.", 150, true);
                addColumnHeader("F Series", 100, false);
                addColumnHeader("F Name", 100, false);
                addColumnHeader("F Color", 50, false);
                addColumnHeader("F Eye", 50, false);
                // Each entry is read through getStrFromXML with key "a" when that returns a value,
                // and kept as it is otherwise; null entries become empty strings so the
                // comparisons later never meet null.
                statusDefs = admin.readFramesPageDefaults()[10];
                for (int i = 0; i < statusDefs.Length; i++) {
                    string s = CNIcomponent.getStrFromXML(statusDefs[i], "a");
                    if (s != null) statusDefs[i] = s;
                    if (statusDefs[i] == null) statusDefs[i] = "";
                    // The leading asterisk is dropped so names compare equal to fpd status text
                    // and log notes; for example "*Ordered" becomes "Ordered".
                    if (statusDefs[i].StartsWith("*")) statusDefs[i] = statusDefs[i].Substring(1);
                }
                (listView4).Columns.Clear();
                (listView4).Columns.Add("Patient", 100);
                (listView4).Columns.Add("Current Status", 150);
                // listView4 columns are patient, current status, then one per status name.
                // checkBox5_CheckedChanged adds one more value after these, the fpds index, with
                // no header.
                for (int i = 0; i < statusDefs.Length; i++) {
                    (listView4).Columns.Add(statusDefs[i], 150);
                }
                (listView4).Font = new Font(FontFamily.GenericSerif, 8);
            } else if (repType == 4) {
                // Type 4 headers; displayLvBrandSales fills only the first column, with the log
                // entry's account id.
                addColumnHeader("UPC", 100, true);
                addColumnHeader("Quant", 50, false);
                addColumnHeader("Type", 100, true);
                addColumnHeader("F Man", 100, true);
                addColumnHeader("F Col", 100, true);
                addColumnHeader("F Name", 100, true);
                addColumnHeader("F Color", 100, true);
                addColumnHeader("F Eye", 100, true);
            } else if (repType == 5) {
                // deeperBWSell was set false just above, so this adds the fifteen summary columns.
                addBSWSColumnHeaders();
            }
            (listView1).Visible = false;
            (listView2).Visible = true;


            // The lab filter lists "ALL" at index 0, then labs, then vendors, each by the name
            // getStrFromXML reads. Filters compare cmbLab.Text with getLab, so an entry only
            // matches rows whose stored lab text is identical.
            if (cmbLab.Enabled) {
                cmbLab.Items.Clear();
                cmbLab.Items.Add("ALL");
                string[] a = admin.getLabs();
                for (int i = 0; i < a.Length; i++) {
                    cmbLab.Items.Add(CNIcomponent.getStrFromXML(a[i], "a"));
                }
                a = admin.getVens();
                for (int i = 0; i < a.Length; i++) {
                    cmbLab.Items.Add(CNIcomponent.getStrFromXML(a[i], "a"));
                }
                cmbLab.SelectedIndex = 0;
                // Attached after the default index is set, so choosing "ALL" here does not start a
                // redisplay before any data exists.
                cmbLab.SelectedIndexChanged += cmbLab_SelectedIndexChanged;
            }
            
            // Show comes before run so the "Loading Report..." label is on screen while the worker
            // fetches data.
            Show();
            run();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        public bool ascend = true;
        System.ComponentModel.Container components = null;
        public int pop_up = 0;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Only the designer component container is released on an explicit dispose; the base
            // Form releases the controls.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Presses Back until button3 hides, so no drill-down level keeps rows for the old
        /// location.
        /// </summary>
        private void CmbLocation_SelectedIndexChanged(object sender, System.EventArgs e) {
            while (button3.Visible) button3_Click(null, null);
            // The RunWorkerCompletedEventArgs overload is chosen for two nulls, and the null
            // sender skips the one-time combo setup. For types 1 and 5 it rebuilds manWrapList
            // with the new location id.
            workCompleted(null, null);

        }
        //Called to add a single column to listview1... the one with the data in it
        private void addColumnHeader(string text, int size, bool alignL) {
            // alignL gives left alignment for text columns; numeric and money columns pass false
            // and align right.
            HorizontalAlignment H = HorizontalAlignment.Left;
            if (!alignL) {
                H = HorizontalAlignment.Right;
            }
            (listView1).Columns.Add(text, size, H);
        }


        //Used to add a single frame page data object for the chosen report to listview1
        private void addItem(FramePageData fpd) {
            // Seventeen values: fifteen for the visible type 0, 2 and 3 columns, then the account
            // id and frame page id as hidden subitems 15 and 16.
            int size = 17;
            string[] s = new string[size];
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // The audit wrapper from getPatientName is not kept; the calling loop logs all listed
            // patients as a single entry.
            s[0] = admin.getPatientName(fpd.acctid, out alAddWrap);
            s[1] = NORMETOAdmin.displayDate(fpd.day);
            s[2] = NORMETOAdmin.displayDate(fpd.expectedDate);
            s[3] = fpd.getValue(FramePageData.fpdfields.TrayNum);
            s[4] = fpd.status;
            s[5] = NORMETOAdmin.displayDate(fpd.dispday);
            // Columns 6 to 8, under the Lab/Vendor, Order Type and Optician headers, are read from
            // the row's stored values by short keys. getLab reads the same key as column 6.
            s[6] = fpd.getValue("x");
            s[7] = fpd.getValue("a");
            s[8] = fpd.getValue("v");
            s[9] = fpd.getValue(FramePageData.fpdfields.upc);
            s[10] = fpd.getValue(FramePageData.fpdfields.man);
            s[11] = fpd.getValue(FramePageData.fpdfields.collection);
            s[12] = fpd.getValue(FramePageData.fpdfields.name);
            s[13] = fpd.getValue(FramePageData.fpdfields.color);
            s[14] = fpd.getValue(FramePageData.fpdfields.eye);
            // These two hidden values are what lets a row reopen its frame page after the list is
            // re-sorted.
            s[15] = fpd.acctid.ToString();
            s[16] = fpd.fpid.ToString();
            ListViewItem lvi = new ListViewItem(s);
            (listView1).Items.Add(lvi);
        }

        //Used to add a single transaction object for the chosen report to listview1
        private void addItemSale(Trans t) {
            int size = 8;
            string[] s = new string[size];
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            s[0] = admin.getPatientName(t.acctid, out alAddWrap);
            s[1] = NORMETOAdmin.displayDate(t.invoicedt);
            s[2] = t.invoiceid.ToString();
            s[3] = t.bc;
            s[4] = CNIcomponent.getStrFromXML(t.xml, "a");
            s[5] = getOptician(t.optiid);
            s[6] = NORMETOAdmin.displayMoney(t.ins_bal + t.pat_bal);
            s[7] = t.acctid.ToString();
            ListViewItem lvi = new ListViewItem(s);
            (listView1).Items.Add(lvi);
        }

        /// <summary>
        /// Prints the visible list through CNIPrinter with the title, date range and run-time
        /// labels, to a preview or straight to the printer as admin settings say. Only the first
        /// visible list in the order listView1, listView2, listView3, listView4, lvFrames is
        /// printed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            try {
                //set autoscroll position to 0,0 or it appears to print from spot just scrolled to
                AutoScrollPosition = new Point(0, 0);
                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                PrintPreviewDialog ppd = new PrintPreviewDialog();
                // With no stored printer settings nothing is printed and no message is shown.
                System.Drawing.Printing.PrinterSettings ps = admin.getPrinterSettings();
                if (ps != null) {
                    System.Drawing.Printing.PageSettings x = ps.DefaultPageSettings;
                    CNIPrinter cp = new CNIPrinter(null, 0.7f);
                    cp.ct.Add(label1);
                    cp.ct.Add(label39);
                    cp.ct.Add(label2);
                    // The location picker and its label are printed only when shown, that is in
                    // multi-location setups.
                    if (cmbLocation.Visible) {
                        cp.ct.Add(cmbLocation);
                        cp.ct.Add(label56);
                    }
                    // Collects the audit wrappers of the printed list so the print is logged
                    // against the same patients as the display.
                    List<AuditLog_RecordAction.AddWrapper> alAddWrapListOfPrint = null;                    
                    // The detail lists print wider, with 80-unit side margins, while the summary
                    // lists use narrow side margins. Every branch prints landscape.
                    if ((listView1).Visible) {
                        cp.ct.Add(listView1);
                        // In the type 5 per-sale view, the two labels naming the frame are printed
                        // above the sales.
                        if(deeperBWSell) {
                            cp.ct.Add(lblBSWSLine1);
                            cp.ct.Add(lblBSWSLine2);
                        }
                        x.Margins = new System.Drawing.Printing.Margins(80, 80, 0, 20);
                        x.Landscape = true;
                        cp.landscape = true;
                        ValneVo.AddRange<AuditLog_RecordAction.AddWrapper>(ref alAddWrapListOfPrint, alAddWrapListListView1);
                    } else if ((listView2).Visible) {
                        cp.ct.Add(listView2);
                        cp.ct.Add(checkBox1);
                        cp.ct.Add(checkBox2);
                        cp.ct.Add(checkBox3);
                        cp.ct.Add(checkBox4);
                        cp.ct.Add(checkBox5);
                        cp.ct.Add(chkShipOffice);
                        cp.ct.Add(chkShipPat);
                        x.Margins = new System.Drawing.Printing.Margins(10, 40, 20, 0);
                        x.Landscape = true;
                        cp.landscape = true;
                        ValneVo.Add(ref alAddWrapListOfPrint, alAddWrapListView2);
                    } else if ((listView3).Visible) {
                        cp.ct.Add(listView3);
                        x.Margins = new System.Drawing.Printing.Margins(10, 40, 20, 0);
                        x.Landscape = true;
                        cp.landscape = true;
                        ValneVo.Add(ref alAddWrapListOfPrint, alAddWrapListView3);
                    } else if ((listView4).Visible) {
                        cp.ct.Add(listView4);
                        cp.ct.Add(checkBox1);
                        cp.ct.Add(checkBox2);
                        cp.ct.Add(checkBox3);
                        cp.ct.Add(checkBox4);
                        cp.ct.Add(checkBox5);
                        cp.ct.Add(chkShipOffice);
                        cp.ct.Add(chkShipPat);
                        x.Margins = new System.Drawing.Printing.Margins(10, 80, 20, 20);
                        x.Landscape = true;
                        cp.landscape = true;
                        ValneVo.Add(ref alAddWrapListOfPrint, alAddWrapListView4);
                    } else if (lvFrames.Visible) {
                        cp.ct.Add(lvFrames);
                        x.Margins = new System.Drawing.Printing.Margins(5, 40, 20, 20);
                        x.Landscape = true;
                        cp.landscape = true;
                        ValneVo.Add(ref alAddWrapListOfPrint, alAddWrapLvFrames);
                    }
                    // The print is logged before the preview dialog or the printer is started.
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListOfPrint, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    pd.PrintPage += cp.print_PrintPage;
                    pd.DefaultPageSettings = x;
                    ppd.Document = pd;
                    ppd.FormBorderStyle = FormBorderStyle.Fixed3D;
                    ppd.SetBounds(20, 20, Width, Height);
                    pd.PrinterSettings = ps;
                    CNIPrinter.FixFPU();
                    // The preview setting chooses between the sized preview window and printing
                    // directly with ps.
                    if (admin.getPrintPreview()) {
                        ppd.ShowDialog();
                    } else {
                        pd.Print();
                    }

                }
            } catch (System.Drawing.Printing.InvalidPrinterException) {
                // An invalid printer gets a message; any other exception ends the print without
                // feedback.
                Utilities.showInvalidPrinterMessageBox();
            } catch (Exception) { }


        }

        /// <summary>
        /// Print to File follows Print, so both become usable together once displayLvBrandSales
        /// enables Print.
        /// </summary>
        private void button1_EnabledChanged(object sender, EventArgs e) {
            button2.Enabled = button1.Enabled;
        }

        /*Called on Button2 click. Brings up dialog to ask where to save file.*/
        private void button2_Click(object sender, EventArgs e) {
            // Writes the visible list to a file chosen by the user, with the same audit wrappers
            // as on screen. The status-change grid uses the name "framestatus" and every other
            // list "frame".
            if ((listView1).Visible) {
                Utilities2.printToFile(listView1, "frame", null, alAddWrapListListView1);
            } else if ((listView2).Visible) {
                Utilities2.printToFile(listView2, "frame", null, alAddWrapListView2);
            } else if ((listView3).Visible) {
                Utilities2.printToFile(listView3, "frame", null, alAddWrapListView3);
            } else if ((listView4).Visible) {
                Utilities2.printToFile(listView4, "framestatus", null, alAddWrapListView4);
            } else if (lvFrames.Visible)
                Utilities2.printToFile(lvFrames, "frame", null, alAddWrapLvFrames);

        }

        /*Clicking the back button*/
        private void button3_Click(object sender, EventArgs e) {
            // Back for type 1 steps up one level of listView1 → lvFrames → listView3 → listView2
            // and hides button3 on reaching listView2. If lvFrames shows while listView3 is empty,
            // the TOTAL shortcut skipped listView3, so it jumps straight to listView2.
            if (repType == 1) {
                bool _listview1 = (listView1).Visible;
                bool _lvFrames = lvFrames.Visible;
                bool _listview3 = (listView3).Visible;
                // listView2's TOTAL row clears listView3 and fills lvFrames directly, which leaves
                // listView3 with no rows.
                if (_lvFrames && listView3.Items.Count == 0) {
                    _listview3 = true;
                    _lvFrames = false;
                }
                if (_listview1) {
                    (listView1).Visible = false;
                    lvFrames.Visible = true;
                    (listView3).Visible = false;
                    (listView2).Visible = false;
                } else if (_lvFrames) {
                    (listView1).Visible = false;
                    lvFrames.Visible = false;
                    (listView3).Visible = true;
                    (listView2).Visible = false;
                } else if (_listview3) {
                    listView2_lastSelected_wasTotal = false;
                    listView1.Visible = false;
                    lvFrames.Visible = false;
                    listView3.Visible = false;
                    listView2.Visible = true;
                    button3.Visible = false;
                }
            } else if (repType == 0 || repType == 2 || repType == 3) {
                (listView1).Visible = false;
                (listView2).Visible = true;
                // Types 0, 2 and 3 have one detail level, so Back returns to the counts and
                // restores the lab filter; listView2_VisibleChanged then hides button3 when
                // listView2's visibility changes.
                cmbLab.Enabled = true;
                cmbLab.Visible = true;
                lblLab.Visible = true;
            } else if (repType == 5 && deeperBWSell) {
                // Leaves the per-sale view. The flag is cleared before addBSWSColumnHeaders runs
                // because that method picks its layout from it; Clear, unlike Items.Clear, also
                // removed the per-sale columns.
                deeperBWSell = false;
                (listView1).Clear();
                cmbLocation.Enabled = true;
                cmbManu.Enabled = true;
                cmbSeries.Enabled = true;
                cmbEmp.Enabled = true;
                cmbIns.Enabled = true;
                showAllCB.Visible = true;
                showDeletedCB.Visible = true;
                showWhenNoneInInvCB.Visible = true;
                lblBSWSLine1.Visible = false;
                lblBSWSLine2.Visible = false;
                button3.Visible = false;
                // Rebuilds the fifteen summary headers, then redraws the summary rows without
                // changing which list is visible.
                addBSWSColumnHeaders();
                displayLvBrandSales(false);
                if (cmbManu.SelectedIndex == 0) cmbSeries.Enabled = false;
            }
        }

        /// <summary>
        /// Exports listView1's rows plus twelve patient contact and billing columns to a file. Rows
        /// whose hidden account id is missing or 0, or whose patient does not load, are left out.
        /// </summary>
        void button4_Click(object sender, EventArgs e) {
            List<string> remDemoHeadings = new List<string>();
            for (int i = 0; i < (listView1).Columns.Count; i++) {
                remDemoHeadings.Add((listView1).Columns[i].Text);
            }
            // These twelve headings must stay in the same order as the values written at
            // logColCount + 0 to + 11 below.
            remDemoHeadings.Add("Home Phone");
            remDemoHeadings.Add("Work Phone");
            remDemoHeadings.Add("Other Phone");
            remDemoHeadings.Add("Cell Phone");
            remDemoHeadings.Add("Email");
            remDemoHeadings.Add("Billing Name");
            remDemoHeadings.Add("Billing Address1");
            remDemoHeadings.Add("Billing Address2");
            remDemoHeadings.Add("Billing City");
            remDemoHeadings.Add("Billing State");
            remDemoHeadings.Add("Billing Zip");
            remDemoHeadings.Add("Preferred Contact Method");
            List<string[]> remDemoData = new List<string[]>();
            // Read once because it is used both for each row's size and for the copy loop.
            int logColCount = (listView1).Columns.Count; //don't want to access it every iteration of the loop
            for (int i = 0; i < (listView1).Items.Count; i++) {
                int pid = 0;
                if (repType == 1) {
                    // The account id is read from subitem 16 for type 1 rows and subitem 15 for
                    // types 0, 2 and 3. A row with too few subitems keeps pid 0 and is skipped.
                    if ((listView1).Items[i].SubItems.Count > 16) {
                        pid = int.Parse((listView1).Items[i].SubItems[16].Text);
                    }
                } else if (repType == 0 || repType == 2 || repType == 3) {
                    if ((listView1).Items[i].SubItems.Count > 15) {
                        pid = int.Parse((listView1).Items[i].SubItems[15].Text);
                    }
                }
                // The row and its patient data are added only when a patient record comes back for
                // that id.
                if (pid != 0) {
                    AuditLog_RecordAction.AddWrapper alAddWrap;
                    Patient p = admin.getPatient(pid, out alAddWrap);
                    if (p != null) {
                        //add the demog stuff to the end of the data
                        int size = logColCount + 12;
                        string[] newData = new string[size];
                        for (int j = 0; j < logColCount; j++) {
                            newData[j] = (listView1).Items[i].SubItems[j].Text;
                        }
                        newData[logColCount + 0] = p.patient_home_phone;
                        newData[logColCount + 1] = p.patient_work_phone;
                        newData[logColCount + 2] = p.getValue(Patient.pfields.patient_other_phone);
                        newData[logColCount + 3] = p.getValue(Patient.pfields.cellPhone);
                        newData[logColCount + 4] = p.getValue(Patient.pfields.Email_Address);
                        AuditLog_RecordAction.AddWrapper alAddWrapFinBin = null;
                        // The first six billing values fill the billing name, both address lines,
                        // city, state and zip, in that order.
                        string[] finBinVals = p.getBillInfoVals(out alAddWrapFinBin);
                        newData[logColCount + 5] = finBinVals[0];
                        newData[logColCount + 6] = finBinVals[1];
                        newData[logColCount + 7] = finBinVals[2];
                        newData[logColCount + 8] = finBinVals[3];
                        newData[logColCount + 9] = finBinVals[4];
                        newData[logColCount + 10] = finBinVals[5];
                        newData[logColCount + 11] = p.getPrefType(false);
                        remDemoData.Add(newData);
                    }
                }
            }
            // The export is logged against listView1's wrappers, since its rows are the source.
            Utilities2.printToFile(remDemoHeadings.ToArray(), remDemoData.ToArray(), "frameDemo", false, null, alAddWrapListListView1);
        }

        /// <summary>
        /// Shared by the four order filter checkboxes. With listView1 showing, it refills listView1
        /// from every fpds row passing the location and checkbox tests; with listView4 showing, it
        /// rebuilds the status grid; otherwise it recounts listView2 through workCompleted.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e) {
            if ((listView1).Visible) {
                alAddWrapListListView1 = null;
                (listView1).Items.Clear();
                // 0 means every location; any other value must equal the row's locid.
                int locationId = getLocationID();
                List<int> listOfPatientIdsFromReport = null;
                for (int i = 0; i < fpds.Length; i++) {
                    bool special = CNIcomponent.getBoolFromXML(fpds[i].xml, "B");
                    bool dispensed = fpds[i].status == "Dispensed";
                    bool shipPatTemp = fpds[i].shipPatient;
                    // A row stays only if each pair lets it through: special or not, dispensed or
                    // not, shipped to patient or office. For example, with "Dispensed" unchecked,
                    // every row whose status is exactly "Dispensed" is dropped.
                    if ((locationId == 0) || (fpds[i].locid == locationId))
                        if ((((special) && (checkBox1.Checked)) || ((!special) && (checkBox2.Checked))))
                            if ((((dispensed) && (checkBox3.Checked)) || ((!dispensed) && (checkBox4.Checked))))
                                if ((((shipPatTemp == true) && (chkShipPat.Checked == true))
                                    || ((shipPatTemp == false) && (chkShipOffice.Checked == true)))) {
                                    // Patient ids are gathered so the whole list is logged as one
                                    // audit view entry rather than one per row.
                                    if (fpds[i].acctid > 0) ValneVo.Add(ref listOfPatientIdsFromReport, fpds[i].acctid);
                                    addItem(fpds[i]);
                                }
                }
                // No audit entry is written when no listed row has a positive account id or audit
                // logging is off.
                if (ValneVo.NotNullOrEmpty(listOfPatientIdsFromReport))
                    if (AuditLog_Status.auditLogIsEnabled()) {
                        // The entry covers patient demographics and frame page data, since
                        // listView1 shows names beside order details.
                        AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(0, listOfPatientIdsFromReport, false, null, null, "patients", 0, null,
                            NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.RecordsPage, NORMETOAdmin.DataActionType.View, false, null, null, null);
                        alRecAction.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] {
                            NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.FramePageData});
                        alRecAction.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] {
                            NORMETOAdmin.SubDataType.Demographics});
                        alRecAction.description = "Patient Demographics and Frame Page Data details";
                        AuditLog_RecordAction.AddWrapper alAddWrapTemp = new AuditLog_RecordAction.AddWrapper(alRecAction);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapTemp, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                        ValneVo.Add(ref alAddWrapListListView1, alAddWrapTemp);
                    }
            } else if ((listView4).Visible) {
                checkBox5_CheckedChanged(null, null);
            } else {
                workCompleted(null, null);
            }
        }

        /// <summary>
        /// Toggles the status-change grid. When checked, it leaves any detail view, loads the frame
        /// log once, and writes one listView4 row per fpds entry passing the location and checkbox
        /// filters. When unchecked, it just swaps back to listView2.
        /// </summary>
        private void checkBox5_CheckedChanged(object sender, EventArgs e) {
            // For types 0, 2 and 3 the detail is one level deep, so a single Back press reaches
            // the counts.
            if (button3.Visible) button3_Click(null, null);
            int locationId = getLocationID();
            if (checkBox5.Checked) {
                // flog is loaded only here and kept, so later toggles reuse it for the same range.
                if (flog == null) {
                    flog = admin.getFrameLog(sday, eday, out alAddWrapFlog);
                }
                alAddWrapListView4 = null;
                (listView4).Items.Clear();
                List<int> listOfPatientIdsFromReport = null;
                if (flog != null && fpds != null) {
                    for (int i = 0; i < fpds.Length; i++) {
                        if (locationId == 0 || locationId == fpds[i].locid) {
                            bool special = CNIcomponent.getBoolFromXML(fpds[i].xml, "B");
                            bool dispensed = fpds[i].status == "Dispensed";
                            bool shipPatTemp = fpds[i].shipPatient;
                            if ((((special) && (checkBox1.Checked)) || ((!special) && (checkBox2.Checked))))
                                if ((((dispensed) && (checkBox3.Checked)) || ((!dispensed) && (checkBox4.Checked))))
                                    if ((((shipPatTemp == true) && (chkShipPat.Checked == true))
                                        || ((shipPatTemp == false) && (chkShipOffice.Checked == true)))) {
                                        // Row layout is patient, current status, one cell per
                                        // status name, then the fpds index as the last value,
                                        // which listView4_DoubleClick parses to open the frame
                                        // page.
                                        int size = statusDefs.Length + 3;
                                        string[] st = new string[size];
                                        AuditLog_RecordAction.AddWrapper alAddWrap = null;
                                        st[0] = admin.getPatientName(fpds[i].acctid, out alAddWrap); //get pat name
                                        if (fpds[i].acctid > 0) ValneVo.Add(ref listOfPatientIdsFromReport, fpds[i].acctid);
                                        st[1] = fpds[i].status;
                                        st[statusDefs.Length + 2] = i.ToString(); //i, is invisible, but used for the patient double click
                                        // Status cells get the logged date and time from type 3
                                        // log entries of the same account and frame page whose
                                        // notes start or end with that status name.
                                        bool foundStatus = false;
                                        for (int q = 0; q < statusDefs.Length; q++) { //for status
                                            st[q + 2] = "";
                                            for (int k = 0; k < flog.Length; k++) { //get log info
                                                if (!foundStatus && flog[k].type == 3 && flog[k].acctid == fpds[i].acctid && fpds[i].fpid == flog[k].fpid && flog[k].notes.StartsWith(statusDefs[q])) {
                                                    st[q + 2] = NORMETOAdmin.displayDate(flog[k].day) + " " + NORMETOAdmin.displayTime(flog[k].dtime);
                                                    foundStatus = true;
                                                }
                                                if (flog[k].type == 3 && flog[k].acctid == fpds[i].acctid && fpds[i].fpid == flog[k].fpid && flog[k].notes.EndsWith(statusDefs[q])) {
                                                    st[q + 2] = NORMETOAdmin.displayDate(flog[k].day) + " " + NORMETOAdmin.displayTime(flog[k].dtime);
                                                    break;
                                                }
                                            }
                                        }
                                        if (!foundStatus) {
                                            for (int t = 0; t < flog.Length; t++) {
                                                for (int k = 0; k < statusDefs.Length; k++) {
                                                    if (flog[t].type == 0 && flog[t].acctid == fpds[i].acctid && fpds[i].fpid == flog[t].fpid) {
                                                        st[k + 2] = NORMETOAdmin.displayDate(flog[t].day) + " " + NORMETOAdmin.displayTime(flog[t].dtime);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        (listView4).Items.Add(new ListViewItem(st));
                                    }
                        }
                    }
                }
                (listView4).Visible = true;
                (listView2).Visible = false;
                // The grid is shown and listed patients are logged, whether or not any row passed
                // the filters.
                if (ValneVo.NotNullOrEmpty(listOfPatientIdsFromReport))
                    if (AuditLog_Status.auditLogIsEnabled()) {
                        AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(0, listOfPatientIdsFromReport, false, null, null, "patients", 0, null,
                            NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.RecordsPage, NORMETOAdmin.DataActionType.View, false, null, null, null);
                        alRecAction.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] {
                            NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.FramePageData});
                        alRecAction.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] {
                            NORMETOAdmin.SubDataType.Demographics});
                        alRecAction.description = "Patient name and Frame Page Data details";
                        alAddWrapListView4 = new AuditLog_RecordAction.AddWrapper(alRecAction);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapListView4, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                    }
            } else {
                (listView4).Visible = false;
                (listView2).Visible = true;
            }
        }

        /// <summary>
        /// Shared by showDeletedCB and showAllCB. For type 1 it rebuilds manWrapList, then replays
        /// the drill-down down to the level on screen with forced set and makeVisible cleared, so
        /// each level refills from the remembered pick without switching lists.
        /// </summary>
        private void showDeletedCB_CheckedChanged(object sender, EventArgs e) {
            bool deleted = showDeletedCB.Checked;
            if (repType == 1) {
                // The rebuilt tree holds new wrapper objects, which is why each replay below finds
                // its manufacturer, collection or frame again by name or UPC.
                reloadData(deleted);
                if (listView2.Visible) {
                    // At the top level only listView2 needs redrawing, so lists are swapped to the
                    // top as well.
                    displayLvBrandSales(true);
                } else if ((listView3).Visible) {
                    displayLvBrandSales(false);
                    listView2_DoubleClick(true, false);
                    listView3_DoubleClick(true, false);
                } else if ((lvFrames).Visible) {
                    displayLvBrandSales(false);
                    listView2_DoubleClick(true, false);
                    listView3_DoubleClick(true, false);
                } else if ((listView1).Visible) {
                    displayLvBrandSales(false);
                    listView2_DoubleClick(true, false);
                    listView3_DoubleClick(true, false);
                    lvFrames_DoubleClick(true, false);
                }
            } else if (repType == 5) {
                // Type 5 has a single summary level, so a reload and redraw in place is enough.
                reloadData(deleted);
                displayLvBrandSales(false);
            } else {
                // Types 0, 2 and 3 need no reload: these boxes only change which fpds rows pass
                // when counted or listed, so redrawing the visible level is enough.
                if (listView2.Visible) {
                    displayLvBrandSales(true);
                } else if ((listView1).Visible) {
                    displayLvBrandSales(false);
                    listView2_DoubleClick(true, false);
                }
            }
        }

        //called to clear the rows of listview1
        private void clear() {
            (listView1).Items.Clear();
            (listView1).ListViewItemSorter = null;
        }

        //called when a header of a column is click so the data can be reorganized
        private void columnClick(object sender, ColumnClickEventArgs e) {
            // The clicked list is read from sender, so every list can share this handler. Setting
            // ListViewItemSorter makes the list sort at once.
            ListView _s = (ListView)sender;
            // Determine if clicked column is already the column that is being sorted.
            if (pop_up == e.Column) {
                // Reverse the current sort direction for this column.
                ascend = !ascend;
            }
            pop_up = e.Column;
            // Clicking the same column index again flips the direction, while a new column keeps
            // the current one. Since these fields are shared, index 2 in one list followed by
            // index 2 in another also flips.
            _s.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }

        //if client changes the reports sort type
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            clear();
            ascend = false;

            columnClick(null, new ColumnClickEventArgs(0));
        }

        /// <summary>
        /// Runs on the worker thread, so it only fills fields and touches no controls. Each type
        /// loads only what its first display needs, and the returned audit wrappers are kept beside
        /// the data.
        /// </summary>
        public virtual void doWork(object sender, DoWorkEventArgs e) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Types 1 and 5 get sales and insurances here, but their manufacturer tree is built
            // later in workCompleted on the UI thread.
            if (repType == 1 || repType == 5) {
                t = admin.getFrameTrans(sday, eday, out alAddWrapT);
                ins = admin.getInsurances();
            } else if (repType == 0) {
                fpds = admin.getFramePageData(sday, eday, out alAddWrapFpds);
            } else if (repType == 2) {
                fpds = admin.getFramePageDataExpected(sday, eday, out alAddWrapFpds);
            } else if (repType == 3) {
                fpds = admin.getFramePageDataDispensed(sday, eday, out alAddWrapFpds);
            } else if (repType == 4) {
                // Type 4 reads the same frame log query that checkBox5 uses.
                framelogs = admin.getFrameLog(sday, eday, out alAddWrapFrameLogs);
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        //returns the locationID of the selected location in cmbLocation
        private int getLocationID() {
            // Returns 1 for single-location setups or when nothing is chosen, 0 for the first
            // combo entry (every location), and otherwise the chosen item's locid. Entries after
            // index 0 must be NORMETOLocation objects for the cast.
            if((admin.multiLocation == false) || (cmbLocation.SelectedIndex == -1)) {
                return 1;
            } else if((admin.multiLocation == true) && (cmbLocation.SelectedIndex == 0)) {
                return 0;
            } else return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
        }

        //returns the full name of the given empid or if the id is less than 1 returns "" or if for some reason not found, "Not Found #" where # is the given id
        private string getOptician(int empid) {
            if (empid < 1) {
                return "";
            } else {
                // Whichever of this and fillOutEmpAndInsComboBoxes runs first decides which
                // employee query fills emps for both; each call then scans emps in order.
                if (emps == null) {
                    emps = admin.getAllEmps();
                }
                for (int i = 0; i < emps.Length; i++) {
                    if (emps[i].empid == empid) {
                        return emps[i].ToString();
                    }
                }
                return "Not Found " + empid;
            }
        }

        private long getPaymentAmnt(Trans t) {
            return 0;
        }

        private string getPaymentType(Trans t) {
            return "";
        }

        /// <summary>
        /// Builds every control. All the lists sit at (8,104) with equal sizes, so only the visible
        /// one shows. The four order checkboxes share checkBox1_CheckedChanged, showAllCB shares
        /// showDeletedCB_CheckedChanged, printPatientInfoBtn runs button4_Click and exportExcelBtn
        /// runs button5_Click. Print, Print to File, the order filters and the location picker
        /// start disabled until displayLvBrandSales enables them.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_inv));
            button1 = new Button();
            label39 = new Label();
            checkBox1 = new CheckBox();
            checkBox2 = new CheckBox();
            checkBox3 = new CheckBox();
            checkBox4 = new CheckBox();
            button2 = new Button();
            label1 = new Label();
            button3 = new Button();
            label2 = new Label();
            checkBox5 = new CheckBox();
            cmbLocation = new ComboBox();
            label56 = new Label();
            printPatientInfoBtn = new Button();
            listView4 = new NORMETOListView();
            listView1 = new NORMETOListView();
            listView3 = new NORMETOListView();
            columnHeader1 = new ColumnHeader();
            columnHeader8 = new ColumnHeader();
            columnHeader28 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            columnHeader4 = new ColumnHeader();
            columnHeader5 = new ColumnHeader();
            columnHeader16 = new ColumnHeader();
            columnHeader17 = new ColumnHeader();
            columnHeader18 = new ColumnHeader();
            columnHeader19 = new ColumnHeader();
            columnHeader20 = new ColumnHeader();
            listView2 = new NORMETOListView();
            columnHeader6 = new ColumnHeader();
            columnHeader7 = new ColumnHeader();
            exportExcelBtn = new Button();
            lvFrames = new NORMETOListView();
            columnHeader9 = new ColumnHeader();
            columnHeader21 = new ColumnHeader();
            columnHeader27 = new ColumnHeader();
            columnHeader10 = new ColumnHeader();
            columnHeader11 = new ColumnHeader();
            columnHeader12 = new ColumnHeader();
            columnHeader50 = new ColumnHeader();
            columnHeader51 = new ColumnHeader();
            columnHeader13 = new ColumnHeader();
            columnHeader14 = new ColumnHeader();
            columnHeader15 = new ColumnHeader();
            columnHeader22 = new ColumnHeader();
            columnHeader23 = new ColumnHeader();
            columnHeader24 = new ColumnHeader();
            columnHeader25 = new ColumnHeader();
            columnHeader26 = new ColumnHeader();
            showDeletedCB = new CheckBox();
            showAllCB = new CheckBox();
            cmbManu = new ComboBox();
            cmbSeries = new ComboBox();
            label3 = new Label();
            label4 = new Label();
            lblLoadingReport = new Label();
            lblBSWSLine1 = new Label();
            lblBSWSLine2 = new Label();
            chkOrderType = new CheckBox();
            showWhenNoneInInvCB = new CheckBox();
            cmbEmp = new ComboBox();
            lblEmp = new Label();
            lblIns = new Label();
            cmbIns = new ComboBox();
            btnRefresh = new Button();
            cmbLab = new ComboBox();
            lblLab = new Label();
            chkShipPat = new CheckBox();
            chkShipOffice = new CheckBox();
            SuspendLayout();
            // 
            // button1
            // 
            button1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            button1.BackColor = Color.Navy;
            button1.Enabled = false;
            button1.Font = new Font("Arial", 8F, FontStyle.Bold);
            button1.ForeColor = Color.White;
            button1.Location = new Point(865, 24);
            button1.Name = "button1";
            button1.Size = new Size(104, 22);
            button1.TabIndex = 57;
            button1.Text = "Print";
            button1.UseVisualStyleBackColor = false;
            button1.EnabledChanged += button1_EnabledChanged;
            button1.Click += button1_Click;
            // 
            // label39
            // 
            label39.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label39.Location = new Point(4, 8);
            label39.Name = "label39";
            label39.Size = new Size(340, 24);
            label39.TabIndex = 58;
            label39.Text = "Date:";
            // 
            // checkBox1
            // 
            checkBox1.Checked = true;
            checkBox1.CheckState = CheckState.Checked;
            checkBox1.Enabled = false;
            checkBox1.Location = new Point(55, 77);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(118, 24);
            checkBox1.TabIndex = 69;
            checkBox1.Text = "Special Orders";
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            // 
            // checkBox2
            // 
            checkBox2.Checked = true;
            checkBox2.CheckState = CheckState.Checked;
            checkBox2.Enabled = false;
            checkBox2.Location = new Point(171, 77);
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new Size(144, 24);
            checkBox2.TabIndex = 70;
            checkBox2.Text = "Non-Special Orders";
            checkBox2.CheckedChanged += checkBox1_CheckedChanged;
            // 
            // checkBox3
            // 
            checkBox3.Checked = true;
            checkBox3.CheckState = CheckState.Checked;
            checkBox3.Enabled = false;
            checkBox3.Location = new Point(321, 77);
            checkBox3.Name = "checkBox3";
            checkBox3.Size = new Size(88, 24);
            checkBox3.TabIndex = 71;
            checkBox3.Text = "Dispensed";
            checkBox3.CheckedChanged += checkBox1_CheckedChanged;
            // 
            // checkBox4
            // 
            checkBox4.Checked = true;
            checkBox4.CheckState = CheckState.Checked;
            checkBox4.Enabled = false;
            checkBox4.Location = new Point(415, 77);
            checkBox4.Name = "checkBox4";
            checkBox4.Size = new Size(112, 24);
            checkBox4.TabIndex = 72;
            checkBox4.Text = "Not Dispensed";
            checkBox4.CheckedChanged += checkBox1_CheckedChanged;
            // 
            // button2
            // 
            button2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            button2.BackColor = Color.Navy;
            button2.Enabled = false;
            button2.Font = new Font("Arial", 8F, FontStyle.Bold);
            button2.ForeColor = Color.White;
            button2.Location = new Point(865, 45);
            button2.Name = "button2";
            button2.Size = new Size(104, 22);
            button2.TabIndex = 73;
            button2.Text = "Print to File";
            button2.UseVisualStyleBackColor = false;
            button2.Click += button2_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.Location = new Point(386, 8);
            label1.Name = "label1";
            label1.Size = new Size(137, 19);
            label1.TabIndex = 74;
            label1.Text = "Inventory Report";
            // 
            // button3
            // 
            button3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            button3.BackColor = Color.Navy;
            button3.ForeColor = Color.White;
            button3.Location = new Point(829, 74);
            button3.Name = "button3";
            button3.Size = new Size(75, 23);
            button3.TabIndex = 76;
            button3.Text = "Back";
            button3.UseVisualStyleBackColor = false;
            button3.Visible = false;
            button3.Click += button3_Click;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(5, 29);
            label2.Name = "label2";
            label2.Size = new Size(0, 16);
            label2.TabIndex = 78;
            // 
            // checkBox5
            // 
            checkBox5.AutoSize = true;
            checkBox5.Enabled = false;
            checkBox5.Location = new Point(533, 47);
            checkBox5.Name = "checkBox5";
            checkBox5.Size = new Size(202, 20);
            checkBox5.TabIndex = 79;
            checkBox5.Text = "Display Status Change Report";
            checkBox5.CheckedChanged += checkBox5_CheckedChanged;
            // 
            // cmbLocation
            // 
            cmbLocation.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            cmbLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbLocation.Enabled = false;
            cmbLocation.Location = new Point(634, 12);
            cmbLocation.Name = "cmbLocation";
            cmbLocation.Size = new Size(189, 24);
            cmbLocation.TabIndex = 501;
            cmbLocation.Visible = false;
            // 
            // label56
            // 
            label56.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            label56.AutoSize = true;
            label56.Location = new Point(574, 16);
            label56.Name = "label56";
            label56.Size = new Size(57, 16);
            label56.TabIndex = 502;
            label56.Text = "Location";
            label56.TextAlign = ContentAlignment.MiddleLeft;
            label56.Visible = false;
            // 
            // printPatientInfoBtn
            // 
            printPatientInfoBtn.Anchor = AnchorStyles.Bottom;
            printPatientInfoBtn.BackColor = Color.Navy;
            printPatientInfoBtn.ForeColor = Color.White;
            printPatientInfoBtn.Location = new Point(758, 523);
            printPatientInfoBtn.Name = "printPatientInfoBtn";
            printPatientInfoBtn.Size = new Size(202, 24);
            printPatientInfoBtn.TabIndex = 503;
            printPatientInfoBtn.Text = "Print Patient Info To File";
            printPatientInfoBtn.UseVisualStyleBackColor = false;
            printPatientInfoBtn.Click += button4_Click;
            // 
            // listView4
            // 
            listView4.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            listView4.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            listView4.FullRowSelect = true;
            listView4.GridLines = true;
            listView4.HideSelection = false;
            listView4.Location = new Point(9, 104);
            listView4.Name = "listView4";
            listView4.Size = new Size(960, 413);
            listView4.TabIndex = 80;
            listView4.UseCompatibleStateImageBehavior = false;
            listView4.View = System.Windows.Forms.View.Details;
            listView4.Visible = false;
            listView4.ColumnClick += columnClick;
            listView4.DoubleClick += listView4_DoubleClick;
            // 
            // listView1
            // 
            listView1.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            listView1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.HideSelection = false;
            listView1.Location = new Point(8, 104);
            listView1.Name = "listView1";
            listView1.Size = new Size(961, 413);
            listView1.TabIndex = 64;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = System.Windows.Forms.View.Details;
            listView1.VisibleChanged += listView1_VisibleChanged;
            listView1.DoubleClick += listView1_DoubleClick;
            listView1.MouseDown += listView1_MouseDown;
            // 
            // listView3
            // 
            listView3.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            listView3.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader8, columnHeader28, columnHeader2, columnHeader3, columnHeader4, columnHeader5, columnHeader16, columnHeader17, columnHeader18, columnHeader19, columnHeader20 });
            listView3.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            listView3.FullRowSelect = true;
            listView3.GridLines = true;
            listView3.HideSelection = false;
            listView3.Location = new Point(8, 104);
            listView3.MultiSelect = false;
            listView3.Name = "listView3";
            listView3.Size = new Size(961, 413);
            listView3.TabIndex = 77;
            listView3.UseCompatibleStateImageBehavior = false;
            listView3.View = System.Windows.Forms.View.Details;
            listView3.Visible = false;
            listView3.DoubleClick += listView3_DoubleClick;
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "Quantity Sold";
            columnHeader1.Width = 112;
            // 
            // columnHeader8
            // 
            columnHeader8.Text = "Quantity Available";
            columnHeader8.Width = 112;
            // 
            // columnHeader28
            // 
            columnHeader28.Text = "Quantity ReOrder";
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "Collection";
            columnHeader2.Width = 300;
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "Total Patient Balance";
            columnHeader3.TextAlign = HorizontalAlignment.Right;
            columnHeader3.Width = 100;
            // 
            // columnHeader4
            // 
            columnHeader4.Text = "Total Insurance Balance";
            columnHeader4.TextAlign = HorizontalAlignment.Right;
            columnHeader4.Width = 100;
            // 
            // columnHeader5
            // 
            columnHeader5.Text = "Total Balance";
            columnHeader5.TextAlign = HorizontalAlignment.Right;
            columnHeader5.Width = 100;
            // 
            // columnHeader16
            // 
            columnHeader16.Text = "Total Cost";
            columnHeader16.TextAlign = HorizontalAlignment.Right;
            columnHeader16.Width = 100;
            // 
            // columnHeader17
            // 
            columnHeader17.Text = "Total Profit";
            columnHeader17.TextAlign = HorizontalAlignment.Right;
            columnHeader17.Width = 100;
            // 
            // columnHeader18
            // 
            columnHeader18.Text = "Margin";
            columnHeader18.TextAlign = HorizontalAlignment.Right;
            columnHeader18.Width = 100;
            // 
            // columnHeader19
            // 
            columnHeader19.Text = "Average Profit";
            columnHeader19.TextAlign = HorizontalAlignment.Right;
            columnHeader19.Width = 100;
            // 
            // columnHeader20
            // 
            columnHeader20.Text = "% of Total Profit";
            columnHeader20.TextAlign = HorizontalAlignment.Right;
            columnHeader20.Width = 100;
            // 
            // listView2
            // 
            listView2.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            listView2.Columns.AddRange(new ColumnHeader[] { columnHeader6, columnHeader7 });
            listView2.Font = new Font("Arial", 15.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            listView2.FullRowSelect = true;
            listView2.GridLines = true;
            listView2.HideSelection = false;
            listView2.Location = new Point(8, 104);
            listView2.MultiSelect = false;
            listView2.Name = "listView2";
            listView2.Size = new Size(961, 413);
            listView2.TabIndex = 75;
            listView2.UseCompatibleStateImageBehavior = false;
            listView2.View = System.Windows.Forms.View.Details;
            listView2.Visible = false;
            listView2.VisibleChanged += listView2_VisibleChanged;
            listView2.DoubleClick += listView2_DoubleClick;
            // 
            // columnHeader6
            // 
            columnHeader6.Text = "Status";
            columnHeader6.Width = 551;
            // 
            // columnHeader7
            // 
            columnHeader7.Text = "Quantity Sold";
            columnHeader7.TextAlign = HorizontalAlignment.Right;
            columnHeader7.Width = 200;
            // 
            // exportExcelBtn
            // 
            exportExcelBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            exportExcelBtn.BackColor = Color.Navy;
            exportExcelBtn.Font = new Font("Arial", 8F, FontStyle.Bold);
            exportExcelBtn.ForeColor = Color.White;
            exportExcelBtn.Location = new Point(865, 2);
            exportExcelBtn.Name = "exportExcelBtn";
            exportExcelBtn.Size = new Size(104, 22);
            exportExcelBtn.TabIndex = 504;
            exportExcelBtn.Text = "Export Excel";
            exportExcelBtn.UseVisualStyleBackColor = false;
            exportExcelBtn.Click += button5_Click;
            // 
            // lvFrames
            // 
            lvFrames.Activation = ItemActivation.TwoClick;
            lvFrames.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            lvFrames.Columns.AddRange(new ColumnHeader[] { columnHeader9, columnHeader21, columnHeader27, columnHeader10, columnHeader11, columnHeader12, columnHeader50, columnHeader51, columnHeader13, columnHeader14, columnHeader15, columnHeader22, columnHeader23, columnHeader24, columnHeader25, columnHeader26 });
            lvFrames.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lvFrames.FullRowSelect = true;
            lvFrames.GridLines = true;
            lvFrames.HideSelection = false;
            lvFrames.Location = new Point(8, 104);
            lvFrames.MultiSelect = false;
            lvFrames.Name = "lvFrames";
            lvFrames.Size = new Size(961, 413);
            lvFrames.TabIndex = 505;
            lvFrames.UseCompatibleStateImageBehavior = false;
            lvFrames.View = System.Windows.Forms.View.Details;
            lvFrames.Visible = false;
            lvFrames.DoubleClick += lvFrames_DoubleClick;
            // 
            // columnHeader9
            // 
            columnHeader9.Text = "Quantity Sold";
            columnHeader9.Width = 44;
            // 
            // columnHeader21
            // 
            columnHeader21.Text = "Quantity Available";
            columnHeader21.TextAlign = HorizontalAlignment.Right;
            columnHeader21.Width = 44;
            // 
            // columnHeader27
            // 
            columnHeader27.Text = "Quantity ReOrder";
            // 
            // columnHeader10
            // 
            columnHeader10.Text = "UPC";
            columnHeader10.Width = 135;
            // 
            // columnHeader11
            // 
            columnHeader11.Text = "Name";
            columnHeader11.Width = 200;
            // 
            // columnHeader12
            // 
            columnHeader12.Text = "Brand";
            columnHeader12.Width = 147;
            // 
            // columnHeader50
            // 
            columnHeader50.Text = "Color";
            columnHeader50.Width = 100;
            // 
            // columnHeader51
            // 
            columnHeader51.Text = "Size";
            columnHeader51.Width = 84;
            // 
            // columnHeader13
            // 
            columnHeader13.Text = "Total Patient Balance";
            columnHeader13.TextAlign = HorizontalAlignment.Right;
            columnHeader13.Width = 100;
            // 
            // columnHeader14
            // 
            columnHeader14.Text = "Total Insurance Balance";
            columnHeader14.TextAlign = HorizontalAlignment.Right;
            columnHeader14.Width = 100;
            // 
            // columnHeader15
            // 
            columnHeader15.Text = "Total Balance";
            columnHeader15.TextAlign = HorizontalAlignment.Right;
            columnHeader15.Width = 100;
            // 
            // columnHeader22
            // 
            columnHeader22.Text = "Total Cost";
            columnHeader22.TextAlign = HorizontalAlignment.Right;
            columnHeader22.Width = 100;
            // 
            // columnHeader23
            // 
            columnHeader23.Text = "Total Profit";
            columnHeader23.TextAlign = HorizontalAlignment.Right;
            columnHeader23.Width = 100;
            // 
            // columnHeader24
            // 
            columnHeader24.Text = "Margin";
            columnHeader24.TextAlign = HorizontalAlignment.Right;
            columnHeader24.Width = 100;
            // 
            // columnHeader25
            // 
            columnHeader25.Text = "Average Profit";
            columnHeader25.TextAlign = HorizontalAlignment.Right;
            columnHeader25.Width = 100;
            // 
            // columnHeader26
            // 
            columnHeader26.Text = "% of Total Profit";
            columnHeader26.TextAlign = HorizontalAlignment.Right;
            columnHeader26.Width = 100;
            // 
            // showDeletedCB
            // 
            showDeletedCB.AutoSize = true;
            showDeletedCB.Location = new Point(55, 80);
            showDeletedCB.Name = "showDeletedCB";
            showDeletedCB.Size = new Size(107, 20);
            showDeletedCB.TabIndex = 506;
            showDeletedCB.Text = "Show Deleted";
            showDeletedCB.CheckedChanged += showDeletedCB_CheckedChanged;
            showDeletedCB.VisibleChanged += showDeletedCB_VisibleChanged;
            // 
            // showAllCB
            // 
            showAllCB.AutoSize = true;
            showAllCB.Location = new Point(171, 80);
            showAllCB.Name = "showAllCB";
            showAllCB.Size = new Size(77, 20);
            showAllCB.TabIndex = 507;
            showAllCB.Text = "Show All";
            showAllCB.CheckedChanged += showDeletedCB_CheckedChanged;
            // 
            // cmbManu
            // 
            cmbManu.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            cmbManu.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbManu.Enabled = false;
            cmbManu.Location = new Point(634, 38);
            cmbManu.Name = "cmbManu";
            cmbManu.Size = new Size(189, 24);
            cmbManu.TabIndex = 508;
            cmbManu.Visible = false;
            // 
            // cmbSeries
            // 
            cmbSeries.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            cmbSeries.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSeries.Enabled = false;
            cmbSeries.Location = new Point(634, 64);
            cmbSeries.Name = "cmbSeries";
            cmbSeries.Size = new Size(189, 24);
            cmbSeries.TabIndex = 509;
            cmbSeries.Visible = false;
            // 
            // label3
            // 
            label3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            label3.AutoSize = true;
            label3.Location = new Point(548, 42);
            label3.Name = "label3";
            label3.Size = new Size(83, 16);
            label3.TabIndex = 510;
            label3.Text = "Manufacturer";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            label3.Visible = false;
            // 
            // label4
            // 
            label4.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            label4.AutoSize = true;
            label4.Location = new Point(586, 68);
            label4.Name = "label4";
            label4.Size = new Size(45, 16);
            label4.TabIndex = 511;
            label4.Text = "Series";
            label4.TextAlign = ContentAlignment.MiddleLeft;
            label4.Visible = false;
            // 
            // lblLoadingReport
            // 
            lblLoadingReport.Anchor = AnchorStyles.Bottom;
            lblLoadingReport.Font = new Font("Arial", 15.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblLoadingReport.Location = new Point(8, 104);
            lblLoadingReport.Name = "lblLoadingReport";
            lblLoadingReport.Size = new Size(972, 443);
            lblLoadingReport.TabIndex = 512;
            lblLoadingReport.Text = "Loading Report...";
            lblLoadingReport.TextAlign = ContentAlignment.MiddleCenter;
            lblLoadingReport.Visible = false;
            // 
            // lblBSWSLine1
            // 
            lblBSWSLine1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblBSWSLine1.Location = new Point(12, 58);
            lblBSWSLine1.Name = "lblBSWSLine1";
            lblBSWSLine1.Size = new Size(537, 20);
            lblBSWSLine1.TabIndex = 513;
            lblBSWSLine1.Text = "Manufacturer - Series";
            lblBSWSLine1.TextAlign = ContentAlignment.MiddleLeft;
            lblBSWSLine1.Visible = false;
            // 
            // lblBSWSLine2
            // 
            lblBSWSLine2.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblBSWSLine2.Location = new Point(12, 80);
            lblBSWSLine2.Name = "lblBSWSLine2";
            lblBSWSLine2.Size = new Size(537, 20);
            lblBSWSLine2.TabIndex = 514;
            lblBSWSLine2.Text = "Name - Color - Size";
            lblBSWSLine2.TextAlign = ContentAlignment.MiddleLeft;
            lblBSWSLine2.Visible = false;
            // 
            // chkOrderType
            // 
            chkOrderType.AutoSize = true;
            chkOrderType.Enabled = false;
            chkOrderType.Location = new Point(533, 66);
            chkOrderType.Name = "chkOrderType";
            chkOrderType.Size = new Size(149, 20);
            chkOrderType.TabIndex = 515;
            chkOrderType.Text = "Group By Order Type";
            chkOrderType.CheckedChanged += chkOrderType_CheckedChanged;
            // 
            // showWhenNoneInInvCB
            // 
            showWhenNoneInInvCB.AutoSize = true;
            showWhenNoneInInvCB.Checked = true;
            showWhenNoneInInvCB.CheckState = CheckState.Checked;
            showWhenNoneInInvCB.Location = new Point(297, 79);
            showWhenNoneInInvCB.Name = "showWhenNoneInInvCB";
            showWhenNoneInInvCB.Size = new Size(200, 20);
            showWhenNoneInInvCB.TabIndex = 515;
            showWhenNoneInInvCB.Text = "Show When None in Inventory";
            showWhenNoneInInvCB.CheckedChanged += showWhenNoneInInvCB_CheckedChanged;
            // 
            // cmbEmp
            // 
            cmbEmp.Anchor = AnchorStyles.Bottom;
            cmbEmp.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbEmp.Enabled = false;
            cmbEmp.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbEmp.Location = new Point(123, 521);
            cmbEmp.Name = "cmbEmp";
            cmbEmp.Size = new Size(265, 23);
            cmbEmp.TabIndex = 516;
            cmbEmp.Visible = false;
            // 
            // lblEmp
            // 
            lblEmp.Anchor = AnchorStyles.Bottom;
            lblEmp.AutoSize = true;
            lblEmp.Location = new Point(20, 523);
            lblEmp.Name = "lblEmp";
            lblEmp.Size = new Size(103, 16);
            lblEmp.TabIndex = 517;
            lblEmp.Text = "Sales Employee";
            lblEmp.TextAlign = ContentAlignment.MiddleLeft;
            lblEmp.Visible = false;
            // 
            // lblIns
            // 
            lblIns.Anchor = AnchorStyles.Bottom;
            lblIns.AutoSize = true;
            lblIns.Location = new Point(407, 523);
            lblIns.Name = "lblIns";
            lblIns.Size = new Size(64, 16);
            lblIns.TabIndex = 518;
            lblIns.Text = "Insurance";
            lblIns.TextAlign = ContentAlignment.MiddleLeft;
            lblIns.Visible = false;
            // 
            // cmbIns
            // 
            cmbIns.Anchor = AnchorStyles.Bottom;
            cmbIns.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbIns.Enabled = false;
            cmbIns.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbIns.Location = new Point(472, 521);
            cmbIns.Name = "cmbIns";
            cmbIns.Size = new Size(265, 23);
            cmbIns.TabIndex = 519;
            cmbIns.Visible = false;
            // 
            // btnRefresh
            // 
            btnRefresh.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btnRefresh.BackColor = Color.Navy;
            btnRefresh.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnRefresh.ForeColor = Color.White;
            btnRefresh.Location = new Point(908, 67);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new Size(61, 22);
            btnRefresh.TabIndex = 520;
            btnRefresh.Text = "Refresh";
            btnRefresh.UseVisualStyleBackColor = false;
            btnRefresh.Click += btnRefresh_Click;
            // 
            // cmbLab
            // 
            cmbLab.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            cmbLab.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbLab.Enabled = false;
            cmbLab.Location = new Point(42, 50);
            cmbLab.Name = "cmbLab";
            cmbLab.Size = new Size(205, 24);
            cmbLab.TabIndex = 521;
            cmbLab.Visible = false;
            // 
            // lblLab
            // 
            lblLab.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            lblLab.AutoSize = true;
            lblLab.Location = new Point(9, 55);
            lblLab.Name = "lblLab";
            lblLab.Size = new Size(29, 16);
            lblLab.TabIndex = 522;
            lblLab.Text = "Lab";
            lblLab.TextAlign = ContentAlignment.MiddleLeft;
            lblLab.Visible = false;
            // 
            // chkShipPat
            // 
            chkShipPat.AutoSize = true;
            chkShipPat.Checked = true;
            chkShipPat.CheckState = CheckState.Checked;
            chkShipPat.Enabled = false;
            chkShipPat.Location = new Point(530, 77);
            chkShipPat.Name = "chkShipPat";
            chkShipPat.Size = new Size(98, 20);
            chkShipPat.TabIndex = 523;
            chkShipPat.Text = "Ship Patient";
            chkShipPat.CheckedChanged += chkShipPat_CheckedChanged;
            // 
            // chkShipOffice
            // 
            chkShipOffice.AutoSize = true;
            chkShipOffice.Checked = true;
            chkShipOffice.CheckState = CheckState.Checked;
            chkShipOffice.Enabled = false;
            chkShipOffice.Location = new Point(634, 76);
            chkShipOffice.Name = "chkShipOffice";
            chkShipOffice.Size = new Size(90, 20);
            chkShipOffice.TabIndex = 524;
            chkShipOffice.Text = "Ship Office";
            chkShipOffice.CheckedChanged += chkShipOffice_CheckedChanged;
            // 
            // repPage_inv
            // 
            AutoScaleBaseSize = new Size(6, 15);
            ClientSize = new Size(992, 547);
            Controls.Add(chkShipOffice);
            Controls.Add(chkShipPat);
            Controls.Add(lblLab);
            Controls.Add(cmbLab);
            Controls.Add(btnRefresh);
            Controls.Add(cmbIns);
            Controls.Add(lblIns);
            Controls.Add(lblEmp);
            Controls.Add(cmbEmp);
            Controls.Add(showWhenNoneInInvCB);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(cmbSeries);
            Controls.Add(showAllCB);
            Controls.Add(showDeletedCB);
            Controls.Add(lvFrames);
            Controls.Add(exportExcelBtn);
            Controls.Add(printPatientInfoBtn);
            Controls.Add(cmbLocation);
            Controls.Add(label56);
            Controls.Add(listView4);
            Controls.Add(label2);
            Controls.Add(button3);
            Controls.Add(label1);
            Controls.Add(button2);
            Controls.Add(label39);
            Controls.Add(button1);
            Controls.Add(listView1);
            Controls.Add(listView3);
            Controls.Add(listView2);
            Controls.Add(checkBox5);
            Controls.Add(checkBox4);
            Controls.Add(checkBox3);
            Controls.Add(checkBox2);
            Controls.Add(checkBox1);
            Controls.Add(cmbManu);
            Controls.Add(lblLoadingReport);
            Controls.Add(lblBSWSLine2);
            Controls.Add(lblBSWSLine1);

            Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ForeColor = Color.Navy;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MinimumSize = new Size(1008, 585);
            Name = "repPage_inv";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Inventory Report";
            ResumeLayout(false);
            PerformLayout();

        }

        /// <summary>
        /// Opens the record behind a listView1 row. Type 1 opens the patient's billing page for
        /// that invoice, types 0, 2 and 3 open the frame page from the hidden ids, and a type 5
        /// summary row opens that frame's per-sale view.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e) {
            if ((listView1).SelectedItems.Count > 0) {
                if (repType == 1) {
                    // The TOTAL row of the type 1 per-sale list has no single patient or invoice,
                    // so it opens nothing.
                    if (!string.Equals((listView1).SelectedItems[0].SubItems[2].Text, "TOTAL")) {
                        //run patInfoPage
                        bool foundPatient = false;
                        int acctid = 0;
                        // Per-sale rows carry their Trans in Tag, which gives the account id
                        // directly; the text of subitem 3 is parsed only when no Trans is
                        // attached.
                        if ((listView1).SelectedItems[0].Tag != null) {
                            if ((listView1).SelectedItems[0].Tag is Trans) {
                                foundPatient = true;
                                Trans trans = (Trans)(listView1).SelectedItems[0].Tag;
                                acctid = trans.acctid;
                            }
                        }
                        if (!foundPatient) {
                            acctid = int.Parse((listView1).SelectedItems[0].SubItems[3].Text);
                        }
                        // Invoice id comes from subitem 6, the Invoiceid column of the per-sale
                        // layout.
                        int invoiceid = int.Parse((listView1).SelectedItems[0].SubItems[6].Text);
                        try {
                            // A NORMETOException from opening the page is caught and nothing else
                            // happens.
                            admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.PATIENT_INFO, acctid, invoiceid));
                        } catch (NORMETOException) { }
                    }
                } else if (repType == 0 || repType == 2 || repType == 3) {
                    //run framePage
                    int acctid = int.Parse((listView1).SelectedItems[0].SubItems[15].Text);
                    int fpid = int.Parse((listView1).SelectedItems[0].SubItems[16].Text);
                    framesPage fp = new framesPage(admin, acctid, null, 0, fpid, 0, null);
                }
                else if (repType == 5 && !deeperBWSell) {
                    // Only summary rows of frames with sales carry an InventoryItemWrapper tag, so
                    // unsold frames cannot be opened. Once deeperBWSell is set, per-sale rows do
                    // nothing.
                    if(((listView1).SelectedItems.Count > 0) && ((listView1).SelectedItems[0].Tag != null) && (((InventoryItemWrapper)((listView1).SelectedItems[0].Tag)).transList != null) && (((InventoryItemWrapper)((listView1).SelectedItems[0].Tag)).transList.Count > 0)) {
                        deeperBWSell = true;
                        fillOutBSWSDeeper((InventoryItemWrapper)((listView1).SelectedItems[0].Tag));
                    }
                }
            }
        }

        /// <summary>
        /// For types other than 1 and 5, the patient-info export is available only while the detail
        /// list shows, because button4_Click reads its hidden account ids.
        /// </summary>
        private void listView1_VisibleChanged(object sender, EventArgs e) {
            if (repType != 1 && repType != 5) {
                printPatientInfoBtn.Visible = (listView1).Visible;
                printPatientInfoBtn.Enabled = (listView1).Visible;
            }
        }

        /// <summary>
        /// Replays a listView2 double click; the wrapper goes in as the sender and carries forced
        /// and makeVisible.
        /// </summary>
        private void listView2_DoubleClick(bool forced, bool makeVisible) {
            ListViewReloadWrapper wrap = new ListViewReloadWrapper(forced, makeVisible);
            listView2_DoubleClick(wrap, null);
        }

        /// <summary>
        /// Fills the level below listView2. For type 1, a manufacturer row lists its collections in
        /// listView3, and TOTAL passes every manufacturer straight to listView3_DoubleClick. For
        /// types 0, 2 and 3, it lists in listView1 every fpds row with the chosen status, or all
        /// rows for "[ALL]".
        /// </summary>
        private void listView2_DoubleClick(object sender, EventArgs e) {

            bool deleted = showDeletedCB.Checked;
            bool forced = false;
            bool makeVisible = true;
            bool f = true;
            // A real click passes the list view itself, so it keeps the defaults: not forced, and
            // swap lists.
            if (sender == null) f = false; else {if (!(sender is ListViewReloadWrapper)) f = false;}
            ListViewReloadWrapper wrap = null;
            if (f) {
                wrap = (ListViewReloadWrapper)sender;
                forced = wrap.forced;
                makeVisible = wrap.makeVisible;
            }

            // Read once and used by the status filter below; the type 1 collection rows come from
            // wrappers already built for the selected location.
            int locid = getLocationID();
            if (repType == 1) {
                bool _wasTotal = false;
                if (!forced) {
                    if (listView2.SelectedItems.Count < 1) return;
                    // Column 3 holds the manufacturer name in type 1, so TOTAL there marks the
                    // totals row.
                    _wasTotal = (listView2.SelectedItems[0].SubItems[3].Text).Equals("TOTAL");
                    listView2_lastSelected_wasTotal = _wasTotal;
                } else {
                    // A replay with no earlier real click reads false here and takes the
                    // single-manufacturer path, which returns when no name was remembered.
                    _wasTotal = listView2_lastSelected_wasTotal;
                }

                if (makeVisible) {
                    listView2.Visible = false;
                }

                alAddWrapListView3 = null;
                (listView3).Items.Clear();
                // This local shadows the stats field and sums only the collections listed here,
                // for this manufacturer's totals row.
                InventoryStats stats = new InventoryStats();
                // TOTAL skips a level: listView3 stays empty and hidden, and lvFrames gets every
                // collection of every manufacturer. button3_Click detects the empty listView3 and
                // steps back past it.
                if (_wasTotal) {
                    //TOTAL is selected
                    listView3_DoubleClick(manWrapList, e);
                } else {
                    InvManWrapper imw = null;
                    
                    //TOTAL is not selected
                    if (wrap == null) {
                        // Remembers the manufacturer by name, because a rebuilt tree holds new
                        // wrapper objects.
                        imw = (InvManWrapper)listView2.SelectedItems[0].Tag;
                        listView2_lastSelected_manName = imw.man.name;
                    } else {
                        // A replay finds the manufacturer again by name in the rebuilt tree; if
                        // the new filters removed it, nothing is refilled.
                        if (listView2_lastSelected_manName == null || manWrapList == null) return;
                        if (manWrapList.Count < 1) return;
                        InvManWrapper imwTemp = new InvManWrapper(listView2_lastSelected_manName);
                        // Sorted by name first because the lookup below uses the same CompareName
                        // comparer.
                        ValneVo.Sort(ref manWrapList, InvManWrapper.CompareName());
                        InvManWrapper imwSearch = ValneVo.SearchList_GetFirstMatching(imwTemp, manWrapList, InvManWrapper.CompareName(), false);
                        if (imwSearch == null) return;
                        imw = imwSearch;
                    }

                    List<int> logListOfPatientIds = null;
                    if (imw != null) {

                        if (ValneVo.NotNullOrEmpty(imw.collWrapList)) {
                            foreach (CollectionWrapper cw in imw.collWrapList) {
                                // Collections with no sales are hidden unless showAllCB is
                                // checked, and hidden ones do not count toward the totals row
                                // either.
                                if (!showAllCB.Checked && cw.stats.quantSold == 0) continue;
                                if (ValneVo.NotNullOrEmpty(cw.itemWrapList)) {
                                    foreach (InventoryItemWrapper ifw in cw.itemWrapList) {     //Move through each item
                                        if (ValneVo.NotNullOrEmpty(ifw.transList)) {
                                            foreach (TransWrapper twRec in ifw.transList) {     //and each transaction
                                                if ((twRec.trans != null) && (twRec.trans.acctid > 0)) ValneVo.Add(ref logListOfPatientIds, twRec.trans.acctid);
                                            }
                                        }
                                    }
                                }
                                // Totals are the sums of the listed collections, so they shrink
                                // when unsold collections are hidden.
                                stats.addStats(cw.stats);
                                string[] s = { cw.stats.quantSold.ToString(),
                                            cw.stats.quantAvail.ToString(), cw.stats.reOrder.ToString(),
                                        cw.collection, NORMETOAdmin.displayMoney(cw.stats.pat_tot),
                                            NORMETOAdmin.displayMoney(cw.stats.ins_tot),
                                            NORMETOAdmin.displayMoney(cw.stats.amt_tot), NORMETOAdmin.displayMoney(cw.stats.cost),
                                            NORMETOAdmin.displayMoney(cw.stats.profit),
                                            NORMETOAdmin.displayPercentage(cw.stats.margin),
                                            NORMETOAdmin.displayMoney(cw.stats.aveProfit),
                                            NORMETOAdmin.displayPercentage(cw.stats.percentTotal)
                                };
                                ListViewItem lvi = new ListViewItem(s);
                                // The wrapper is kept on the row so listView3_DoubleClick can open
                                // that collection.
                                lvi.Tag = cw;
                                (listView3).Items.Add(lvi);
                            }
                        }
                    }
                    //now add the totals row
                    string[] t = { stats.quantSold.ToString(),
                                    stats.quantAvail.ToString(), stats.reOrder.ToString(), "TOTAL", 
                                    NORMETOAdmin.displayMoney(stats.pat_tot),
                                    NORMETOAdmin.displayMoney(stats.ins_tot), NORMETOAdmin.displayMoney(stats.amt_tot),
                                    NORMETOAdmin.displayMoney(stats.cost), NORMETOAdmin.displayMoney(stats.profit),
                                    NORMETOAdmin.displayPercentage(stats.margin), NORMETOAdmin.displayMoney(stats.aveProfit),
                                    NORMETOAdmin.displayPercentage(stats.percentTotal)
                    };
                    ListViewItem lvit = new ListViewItem(t);
                    // The totals row carries the manufacturer wrapper, so opening it lists every
                    // collection of that manufacturer.
                    lvit.Tag = imw;
                    lvit.Font = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold);
                    (listView3).Items.Add(lvit);
                    if (makeVisible) (listView3).Visible = true;
                    // Every sale under every collection of the manufacturer is logged, including
                    // collections hidden from the list.
                    if(ValneVo.NotNullOrEmpty(logListOfPatientIds)) {
                        if (AuditLog_Status.auditLogIsEnabled()) {
                            AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(0, logListOfPatientIds, false, null, null, "trans_data", 0, null,
                                NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.RecordsPage, NORMETOAdmin.DataActionType.View, false, null, null, null);
                            alRecAction.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] {
                                NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataType.TransactionPayment});
                            alRecAction.description = "Transaction Data details and Transaction Payment details";
                            alAddWrapListView3 = new AuditLog_RecordAction.AddWrapper(alRecAction);
                            AuditLog_RecordAction.convertAndAdd2(alAddWrapListView3, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                        }
                    }
                }
            } else if (repType == 0 || repType == 2 || repType == 3) {
                (listView2).Visible = false;
                alAddWrapListView3 = null;
                (listView3).Items.Clear();
                alAddWrapListListView1 = null;
                (listView1).Items.Clear();
                ((listView1)).ListViewItemSorter = null;

                (listView1).SuspendLayout();
                // The first cell of the picked row is a status name, an order type when
                // chkOrderType is checked, or "[ALL]".
                string status = null;
                if (!forced) {
                    if (listView2.SelectedItems.Count > 0) {
                        status = listView2.SelectedItems[0].SubItems[0].Text;
                        listView2_lastSelected_status = status;
                    }
                } else status = listView2_lastSelected_status;
                f = true;
                // f enables skipping rows whose UPC belongs to a deleted frame; it is off when no
                // frames were loaded or showDeletedCB is checked.
                if (!ValneVo.NotNullOrEmpty(framesList) | deleted) f = false;
                List<int> logListOfPatientIds = null;
                if (NORMETOArray.NotNullOrEmpty(fpds)) {
                    for (int i = 0; i < fpds.Length; i++) {
                        // Index 0 is "ALL"; any other choice must equal the lab stored in the row
                        // exactly.
                        if (cmbLab.SelectedIndex > 0 && cmbLab.Text != getLab(fpds[i].xml)) { continue; }
                        if ((!string.IsNullOrEmpty(fpds[i].UPC)) & f) {
                            long result = 0;
                            // Only UPCs that parse as numbers are looked up; a UPC that does not
                            // parse, or is not in framesList, keeps its row.
                            if (long.TryParse(fpds[i].UPC, out result)) {
                                Frame _f = new Frame(result);
                                Frame s = ValneVo.SearchList_GetFirstMatching(_f, framesList, Frame.CompareUpc(), false);
                                if ((s != null) && s.isDeleted) continue;
                            }
                        }
                        bool special = CNIcomponent.getBoolFromXML(fpds[i].xml, "B");
                        bool dispensed = fpds[i].status == "Dispensed";
                        bool shipPatTemp = fpds[i].shipPatient;
                        // A row must match the location (0 is every location) and the picked
                        // status, compared against order type when chkOrderType is checked, as
                        // displayLvBrandSales counted it. After that come the same checkbox pairs
                        // as everywhere else.
                        if (locid == 0 || locid == fpds[i].locid)
                            if (string.Equals(status, chkOrderType.Checked ? fpds[i].FrameOrder : fpds[i].status) || string.Equals(status, "[ALL]"))
                                if ((((special) && (checkBox1.Checked)) || ((!special) && (checkBox2.Checked))))
                                    if ((((dispensed) && (checkBox3.Checked)) || ((!dispensed) && (checkBox4.Checked))))
                                        if ((((shipPatTemp == true) && (chkShipPat.Checked == true))
                                         || ((shipPatTemp == false) && (chkShipOffice.Checked == true)))) {
                                            // A row that throws while being added is skipped and
                                            // the loop goes on.
                                            try {
                                                if (fpds[i].acctid > 0) ValneVo.Add(ref logListOfPatientIds, fpds[i].acctid);
                                                addItem(fpds[i]);
                                            } catch (Exception) { }
                                        }
                    }
                }
                (listView1).ResumeLayout();
                // The filters stay usable in the detail view, where checkBox1_CheckedChanged
                // refilters listView1 directly.
                checkBox1.Enabled = true;
                checkBox2.Enabled = true;
                checkBox3.Enabled = true;
                checkBox4.Enabled = true;
                checkBox5.Enabled = true;
                chkShipOffice.Enabled = true;
                chkShipPat.Enabled = true;
                chkOrderType.Enabled = true;
                (listView1).Visible = true;
                if (ValneVo.NotNullOrEmpty(logListOfPatientIds)) {
                    if (AuditLog_Status.auditLogIsEnabled()) {
                        AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(0, logListOfPatientIds, false, null, null, "patients", 0, null,
                            NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.RecordsPage, NORMETOAdmin.DataActionType.View, false, null, null, null);
                        alRecAction.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] {
                            NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.FramePageData});
                        alRecAction.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] {
                            NORMETOAdmin.SubDataType.Demographics});
                        alRecAction.description = "Patient Demographics and Frame Page Data details";
                        AuditLog_RecordAction.AddWrapper alAddWrapTemp = new AuditLog_RecordAction.AddWrapper(alRecAction);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapTemp, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                        ValneVo.Add(ref alAddWrapListListView1, alAddWrapTemp);
                    }
                }
            }
            // Back becomes available after any drill-down except type 5, whose summary already
            // sits in listView1.
            if (repType != 5) button3.Visible = true;
        }

        /// <summary>
        /// For the frame page types, Back shows only while neither the counts nor the status grid
        /// are up, that is while the listView1 detail shows.
        /// </summary>
        private void listView2_VisibleChanged(object sender, EventArgs e) {
            if (repType == 0 || repType == 2 || repType == 3) {
                button3.Visible = !(listView2).Visible && !(listView4).Visible;
            }
        }

        /// <summary>
        /// Replays a listView3 double click with the wrapper as sender, the same way as listView2's
        /// replay helper.
        /// </summary>
        private void listView3_DoubleClick(bool forced, bool makeVisible) {
            listView3_DoubleClick(new ListViewReloadWrapper(forced, makeVisible), null);
        }

        /// <summary>
        /// Fills lvFrames with one row per frame of the chosen collections, plus a totals row
        /// tagged with that collection list. The source is every collection (manWrapList from
        /// listView2's TOTAL), one manufacturer's collections (listView3's TOTAL), or one
        /// collection row.
        /// </summary>
        private void listView3_DoubleClick(object sender, EventArgs e) {

            alAddWrapLvFrames = null;
            lvFrames.Items.Clear();

            bool forced = false;
            bool makeVisible = true;
            bool f = true;
            if (sender == null) f = false; else { if (!(sender is ListViewReloadWrapper)) f = false; }
            ListViewReloadWrapper wrap = null;
            if (f) {
                wrap = (ListViewReloadWrapper)sender;
                forced = wrap.forced;
                makeVisible = wrap.makeVisible;
            }

            bool allMan = false;
            if (!forced) {
                // A List<InvManWrapper> sender can come only from the TOTAL path in
                // listView2_DoubleClick.
                allMan = (sender is List<InvManWrapper>);
                listView3_lastSelected_allMan = allMan;
            } else allMan = listView3_lastSelected_allMan;

            List<CollectionWrapper> cwList = new List<CollectionWrapper>();

            if (allMan) {
                List<InvManWrapper> manWrapRef = null;
                // A replay uses the current manWrapList, since the list passed earlier belonged to
                // the tree before reloadData.
                if (!forced) manWrapRef = (List<InvManWrapper>)sender;
                else manWrapRef = manWrapList;
                foreach (InvManWrapper imw in manWrapRef) {
                    cwList.AddRange(imw.collWrapList);
                }
            } else {
                bool allColl = false;
                if (!forced) {
                    if (listView3.SelectedItems.Count < 1) return;
                    // Column 3 holds the collection name, so TOTAL there marks the manufacturer's
                    // totals row.
                    allColl = (listView3.SelectedItems[0].SubItems[3].Text).Equals("TOTAL");
                    listView3_lastSelected_allColl = allColl;
                    // Rows without a Tag open nothing.
                    if (listView3.SelectedItems[0].Tag == null) return;
                } else allColl = listView3_lastSelected_allColl;
                if (allColl) {
                    InvManWrapper imw = null;
                    if (!forced) {
                        imw = (InvManWrapper)listView3.SelectedItems[0].Tag;
                        listView3_lastSelected_manName = imw.man.name;
                    } else {
                        // The manufacturer is found again by name in the rebuilt tree; if it is
                        // gone, lvFrames stays cleared.
                        if (listView3_lastSelected_manName == null || !ValneVo.NotNullOrEmpty(manWrapList)) return;
                        ValneVo.Sort(ref manWrapList, InvManWrapper.CompareName());
                        InvManWrapper imwTemp = new InvManWrapper(listView3_lastSelected_manName);
                        InvManWrapper imwSearch = ValneVo.SearchList_GetFirstMatching(imwTemp, manWrapList, InvManWrapper.CompareName(), false);
                        if (imwSearch == null) return;
                        imw = imwSearch;
                    }
                    cwList = imw.collWrapList;
                } else {
                    CollectionWrapper wrapper = null;
                    if (!forced) {
                        if (!(listView3.SelectedItems[0].Tag is CollectionWrapper)) return;
                        wrapper = (CollectionWrapper)listView3.SelectedItems[0].Tag;
                        listView3_lastSelected_collName = wrapper.collection;
                    } else {
                        // A replay of one collection needs both names, the manufacturer from
                        // listView2's last pick and the collection from listView3's.
                        if (listView2_lastSelected_manName == null || manWrapList == null || listView3_lastSelected_collName == null) return;
                        if (manWrapList.Count < 1) return;
                        ValneVo.Sort(ref manWrapList, InvManWrapper.CompareName());
                        InvManWrapper imwTemp = new InvManWrapper(listView2_lastSelected_manName);
                        InvManWrapper imw = ValneVo.SearchList_GetFirstMatching(imwTemp, manWrapList, InvManWrapper.CompareName(), false);
                        f = true;
                        if (imw == null) f = false; else {if (!ValneVo.NotNullOrEmpty(imw.collWrapList)) f = false;}
                        if (!f) return;
                        // The collections are sorted in place so the name lookup below can use the
                        // same comparer.
                        ValneVo.Sort(ref imw.collWrapList, CollectionWrapper.CompareName());
                        CollectionWrapper collWrapTemp = new CollectionWrapper(listView3_lastSelected_collName);
                        CollectionWrapper cw = ValneVo.SearchList_GetFirstMatching(collWrapTemp, imw.collWrapList, CollectionWrapper.CompareName(), false);
                        if (cw == null) return;
                        wrapper = cw;
                    }
                    cwList.Add(wrapper);
                }
            }

            // The list is hidden before filling only on a real click; replays leave visibility
            // alone.
            if (makeVisible) (listView3).Visible = false;
            InventoryStats SUMstats = new InventoryStats();
            int locid = getLocationID();
            List<int> logListOfPatientIds = null;
            if (ValneVo.NotNullOrEmpty(cwList)) {
                foreach (CollectionWrapper cw in cwList) {
                    if (ValneVo.NotNullOrEmpty(cw.itemWrapList)) {
                        foreach (InventoryItemWrapper ifw in cw.itemWrapList) {     //Move through each item
                            // Each frame's stats are computed for the current location, with the
                            // report-wide profit from the stats field as the second argument.
                            // Frames with no sales are skipped unless showAllCB is checked.
                            InventoryStats itemStats = ifw.calculateStats(getLocationID(), stats.profit);
                            if (!showAllCB.Checked && itemStats.quantSold == 0) continue;
                            if (ValneVo.NotNullOrEmpty(ifw.transList)) {
                                foreach (TransWrapper twRec in ifw.transList) {          //and each transaction
                                    if ((twRec.trans != null) && (twRec.trans.acctid > 0)) ValneVo.Add(ref logListOfPatientIds, twRec.trans.acctid);
                                }
                            }
                            SUMstats.addStats(itemStats);
                            // The Brand cell joins manufacturer and collection with a colon, and
                            // color and size come through a Frame cast, so every item here must be
                            // a Frame.
                            string[] s = { itemStats.quantSold.ToString(), itemStats.quantAvail.ToString(), itemStats.reOrder.ToString(),
                                            ifw.itemClass.UpcNum.ToString(), ifw.itemClass.name, 
                                            ifw.itemClass.manufacturer+":"+ifw.itemClass.collection, ((Frame)ifw.itemClass).color, ((Frame)ifw.itemClass).eye, 
                                            NORMETOAdmin.displayMoney(itemStats.pat_tot), NORMETOAdmin.displayMoney(itemStats.ins_tot), 
                                            NORMETOAdmin.displayMoney(itemStats.amt_tot), NORMETOAdmin.displayMoney(itemStats.cost), 
                                            NORMETOAdmin.displayMoney(itemStats.profit), NORMETOAdmin.displayPercentage(itemStats.margin), 
                                            NORMETOAdmin.displayMoney(itemStats.aveProfit), NORMETOAdmin.displayPercentage(itemStats.percentTotal)
                                         };
                            ListViewItem lvi = new ListViewItem(s);
                            lvi.Tag = ifw;
                            lvFrames.Items.Add(lvi);
                        }
                    }
                }
            }
            //now add the totals row
            string[] _s = { SUMstats.quantSold.ToString(), SUMstats.quantAvail.ToString(), SUMstats.reOrder.ToString(), "TOTAL", "", "", "", "",
                                NORMETOAdmin.displayMoney(SUMstats.pat_tot), NORMETOAdmin.displayMoney(SUMstats.ins_tot),
                                NORMETOAdmin.displayMoney(SUMstats.amt_tot), NORMETOAdmin.displayMoney(SUMstats.cost),
                                NORMETOAdmin.displayMoney(SUMstats.profit), NORMETOAdmin.displayPercentage(SUMstats.margin),
                                NORMETOAdmin.displayMoney(SUMstats.aveProfit), NORMETOAdmin.displayPercentage(SUMstats.percentTotal)
                              };
            ListViewItem lvit = new ListViewItem(_s);
            lvit.Font = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold);
            // The totals row carries the collection list, so lvFrames_DoubleClick can expand it
            // into every sale of every frame in those collections.
            lvit.Tag = cwList;
            lvFrames.Items.Add(lvit);

            if (makeVisible) {
                lvFrames.Visible = true;
            }
            if (ValneVo.NotNullOrEmpty(logListOfPatientIds)) {
                if (AuditLog_Status.auditLogIsEnabled()) {
                    AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(0, logListOfPatientIds, false, null, null, "trans_data", 0, null,
                        NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.RecordsPage, NORMETOAdmin.DataActionType.View, false, null, null, null);
                    alRecAction.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] {
                        NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataType.TransactionPayment});
                    alRecAction.description = "Transaction Data details and Transaction Payment details";
                    alAddWrapLvFrames = new AuditLog_RecordAction.AddWrapper(alRecAction);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapLvFrames, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
            }
        }

        /// <summary>
        /// Replays an lvFrames double click with the wrapper as sender.
        /// </summary>
        private void lvFrames_DoubleClick(bool forced, bool makeVisible) {
            lvFrames_DoubleClick(new ListViewReloadWrapper(forced, makeVisible), null);
        }

        /// <summary>
        /// Type 1, from lvFrames: one listView1 row per sale of the chosen frame, or of every frame
        /// the TOTAL row summed, plus a totals row. The sender is the list view (a real click) or a
        /// ListViewReloadWrapper (a replay, which finds the remembered frame again in lvFrames).
        /// </summary>
        private void lvFrames_DoubleClick(object sender, EventArgs e) {
            bool forced = false;
            bool makeVisible = true;
            // Any sender other than the wrapper counts as a real click on the current selection.
            if (sender is ListViewReloadWrapper) {
                forced = ((ListViewReloadWrapper)sender).forced;
                makeVisible = ((ListViewReloadWrapper)sender).makeVisible;
            }
            List<InventoryItemWrapper> items = new List<InventoryItemWrapper>();
            ListViewItem chosen = null;
            // A real click remembers whether the totals row or a frame was picked, and the frame's
            // UPC. A replay searches the current lvFrames rows for that UPC or the totals row, so
            // lvFrames must be refilled before this runs.
            if (!forced) {
                if (lvFrames.SelectedItems.Count < 1) return;
                chosen = lvFrames.SelectedItems[0];
                lvFrames_lastSelected_allColl = chosen.Tag is List<CollectionWrapper>;
                if (chosen.Tag is InventoryItemWrapper) lvFrames_lastSelected_frameUpc = ((InventoryItemWrapper)chosen.Tag).itemClass.UpcNum;
            } else {
                // The first matching row wins; if none matches, listView1 keeps its old rows.
                foreach (ListViewItem lvi in lvFrames.Items) {
                    if (lvFrames_lastSelected_allColl && lvi.Tag is List<CollectionWrapper>) { chosen = lvi; break; }
                    if (!lvFrames_lastSelected_allColl && lvi.Tag is InventoryItemWrapper && ((InventoryItemWrapper)lvi.Tag).itemClass.UpcNum == lvFrames_lastSelected_frameUpc) { chosen = lvi; break; }
                }
            }
            if (chosen == null || chosen.Tag == null) return;
            // The totals row expands to every frame of its collections, including unsold ones,
            // which add no rows because they have no sales.
            if (chosen.Tag is InventoryItemWrapper) items.Add((InventoryItemWrapper)chosen.Tag);
            else if (chosen.Tag is List<CollectionWrapper>) {
                foreach (CollectionWrapper cw in (List<CollectionWrapper>)chosen.Tag)
                    if (ValneVo.NotNullOrEmpty(cw.itemWrapList)) items.AddRange(cw.itemWrapList);
            } else return;

            // The audit list is reset with the rows so it covers only what is about to be shown.
            alAddWrapListListView1 = null;
            (listView1).Items.Clear();
            // Available and reorder counts are shown for this location, whatever location the sale
            // was made at.
            int locid = getLocationID();
            InventoryStats SUMstats = new InventoryStats();
            List<int> logListOfPatientIds = null;
            foreach (InventoryItemWrapper ifw in items) {
                if (!ValneVo.NotNullOrEmpty(ifw.transList)) continue;
                foreach (TransWrapper twRec in ifw.transList) {
                    if (twRec.trans == null) continue;
                    Trans t = twRec.trans;
                    // Each sale's stats are computed for the frame, with the report-wide profit as
                    // the second argument, and summed into the totals row.
                    InventoryStats ts = twRec.calculateStats(ifw.itemClass, stats.profit);
                    SUMstats.addStats(ts);
                    if (t.acctid > 0) ValneVo.Add(ref logListOfPatientIds, t.acctid);
                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    // Columns as added for type 1 in the constructor: account id 4, invoice 6.
                    string[] s = { ts.quantSold.ToString(), ifw.itemClass.getQuant(locid).ToString(), ifw.itemClass.getReorder(locid).ToString(),
                                    NORMETOAdmin.displayDate(t.invoicedt), t.acctid.ToString(), admin.getPatientName(t.acctid, out alAddWrap),
                                    t.invoiceid.ToString(), getOptician(t.optiid), t.bc, CNIcomponent.getStrFromXML(t.xml, "a"),
                                    ifw.itemClass.UpcNum.ToString(), ifw.itemClass.manufacturer, ifw.itemClass.collection, ifw.itemClass.name,
                                    ((Frame)ifw.itemClass).color, ((Frame)ifw.itemClass).eye,
                                    NORMETOAdmin.displayMoney(ts.pat_tot), NORMETOAdmin.displayMoney(ts.ins_tot),
                                    NORMETOAdmin.displayMoney(ts.amt_tot), NORMETOAdmin.displayMoney(ts.cost),
                                    NORMETOAdmin.displayMoney(ts.profit), NORMETOAdmin.displayPercentage(ts.margin),
                                    NORMETOAdmin.displayMoney(ts.aveProfit), NORMETOAdmin.displayPercentage(ts.percentTotal)
                                  };
                    ListViewItem lvi = new ListViewItem(s);
                    lvi.Tag = t;
                    (listView1).Items.Add(lvi);
                }
            }
            // listView1_DoubleClick skips the row whose column 2 reads TOTAL.
            string[] _s = { SUMstats.quantSold.ToString(), "", "TOTAL", "", "", "", "", "", "", "", "", "", "", "", "", "",
                                NORMETOAdmin.displayMoney(SUMstats.pat_tot), NORMETOAdmin.displayMoney(SUMstats.ins_tot),
                                NORMETOAdmin.displayMoney(SUMstats.amt_tot), NORMETOAdmin.displayMoney(SUMstats.cost),
                                NORMETOAdmin.displayMoney(SUMstats.profit), NORMETOAdmin.displayPercentage(SUMstats.margin),
                                NORMETOAdmin.displayMoney(SUMstats.aveProfit), NORMETOAdmin.displayPercentage(SUMstats.percentTotal)
                              };
            // The totals row has no Tag, and the quantity-available cell is left blank.
            ListViewItem lvit = new ListViewItem(_s);
            lvit.Font = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold);
            (listView1).Items.Add(lvit);
            // Replays refill listView1 in place without switching from whatever list is showing.
            if (makeVisible) {
                lvFrames.Visible = false;
                (listView1).Visible = true;
            }
            if (ValneVo.NotNullOrEmpty(logListOfPatientIds)) {
                if (AuditLog_Status.auditLogIsEnabled()) {
                    AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(0, logListOfPatientIds, false, null, null, "trans_data", 0, null,
                        NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.RecordsPage, NORMETOAdmin.DataActionType.View, false, null, null, null);
                    alRecAction.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] {
                        NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataType.TransactionPayment});
                    alRecAction.description = "Transaction Data details and Transaction Payment details";
                    AuditLog_RecordAction.AddWrapper alAddWrapTemp = new AuditLog_RecordAction.AddWrapper(alRecAction);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapTemp, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                    ValneVo.Add(ref alAddWrapListListView1, alAddWrapTemp);
                }
            }
        }

        /// <summary>
        /// Type 5, from a best/worst selling row: one listView1 row per sale of that frame in the
        /// per-sale layout of addBSWSColumnHeaders. The filters are locked and Back (button3)
        /// returns to the summary.
        /// </summary>
        private void fillOutBSWSDeeper(InventoryItemWrapper iiw) {
            // Clear removes the columns as well as the rows. The per-sale headers come from
            // addBSWSColumnHeaders, which reads deeperBWSell, so the caller sets that flag first.
            alAddWrapListListView1 = null;
            (listView1).Clear();
            addBSWSColumnHeaders();
            // Filters are locked while one frame's sales show; Back unlocks them and redraws the
            // summary.
            cmbLocation.Enabled = false;
            cmbManu.Enabled = false;
            cmbSeries.Enabled = false;
            cmbEmp.Enabled = false;
            cmbIns.Enabled = false;
            showAllCB.Visible = false;
            showDeletedCB.Visible = false;
            showWhenNoneInInvCB.Visible = false;
            // These two labels name the frame above the list and are also printed in this view.
            lblBSWSLine1.Text = iiw.itemClass.manufacturer + " - " + iiw.itemClass.collection;
            lblBSWSLine2.Text = iiw.itemClass.name + " - " + ((Frame)iiw.itemClass).color + " - " + ((Frame)iiw.itemClass).eye;
            lblBSWSLine1.Visible = true;
            lblBSWSLine2.Visible = true;
            button3.Visible = true;
            List<int> logListOfPatientIds = null;
            // Each sale's stats are computed against this frame's own total profit, unlike the
            // type 1 views, which use the report-wide figure.
            long totalProfit = iiw.calculateTotalProfit();
            foreach (TransWrapper twRec in iiw.transList) {
                if (twRec.trans == null) continue;
                Trans t = twRec.trans;
                if (t.acctid > 0) ValneVo.Add(ref logListOfPatientIds, t.acctid);
                InventoryStats ts = twRec.calculateStats(iiw.itemClass, totalProfit);
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                // The values follow the per-sale headers: date, patient, quantity, profit, sell
                // price, purchase price, optician, then patient, insurance and total paid.
                string[] s = { NORMETOAdmin.displayDate(t.invoicedt), admin.getPatientName(t.acctid, out alAddWrap), ts.quantSold.ToString(),
                                NORMETOAdmin.displayMoney(ts.profit), NORMETOAdmin.displayMoney(iiw.itemClass.sprice), NORMETOAdmin.displayMoney(iiw.itemClass.pprice),
                                getOptician(t.optiid), NORMETOAdmin.displayMoney(ts.pat_tot), NORMETOAdmin.displayMoney(ts.ins_tot), NORMETOAdmin.displayMoney(ts.amt_tot) };
                ListViewItem lvi = new ListViewItem(s);
                lvi.Tag = t;
                (listView1).Items.Add(lvi);
            }
            if (ValneVo.NotNullOrEmpty(logListOfPatientIds)) {
                if (AuditLog_Status.auditLogIsEnabled()) {
                    AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(0, logListOfPatientIds, false, null, null, "trans_data", 0, null,
                        NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.RecordsPage, NORMETOAdmin.DataActionType.View, false, null, null, null);
                    alRecAction.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] {
                        NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataType.TransactionPayment});
                    alRecAction.description = "Transaction Data details and Transaction Payment details";
                    AuditLog_RecordAction.AddWrapper alAddWrapTemp = new AuditLog_RecordAction.AddWrapper(alRecAction);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapTemp, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                    ValneVo.Add(ref alAddWrapListListView1, alAddWrapTemp);
                }
            }
        }

        /// <summary>
        /// Opens the frame page for a status grid row.
        /// </summary>
        private void listView4_DoubleClick(object sender, EventArgs e) {
            //run framespage
            try {
                // The last value of the row is the fpds index written by checkBox5_CheckedChanged,
                // so sorting the grid does not change which record opens. Any parse or lookup
                // failure is caught and nothing opens.
                int index = int.Parse((listView4).SelectedItems[0].SubItems[statusDefs.Length + 2].Text);
                framesPage fp = new framesPage(admin, fpds[index].acctid, null, 0, fpds[index].fpid, 0, null);
            } catch (Exception) { }
        }

        /// <summary>
        /// Covers the lists with the loading label, disables Print until displayLvBrandSales
        /// enables it again, and starts doWork on a new BackgroundWorker.
        /// </summary>
        public virtual void run() {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            lblLoadingReport.Visible = true;
            lblLoadingReport.BringToFront();
            button1.Enabled = false;
            // A new worker for each run, with no cancellation or progress reporting.
            BackgroundWorker backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.DoWork += new DoWorkEventHandler(doWork);
            // Started from the UI thread, the worker raises RunWorkerCompleted back on that
            // thread, which is why workCompleted may touch controls.
            backgroundWorker1.RunWorkerCompleted += workCompleted;
            backgroundWorker1.RunWorkerAsync();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        //called after run(inv_report);
        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Types 1 and 5 build their manufacturer tree here, using the current location,
            // employee and insurance choices, rather than in doWork.
            if (repType == 1 || repType == 5) {
                reloadData(showDeletedCB.Checked);
                // Only the worker's own completion passes a sender. Other callers pass null to
                // redisplay, which skips refilling cmbEmp and cmbIns and attaching their handlers
                // again.
                if (sender != null) {
                    cmbEmp.Enabled = cmbIns.Enabled = cmbEmp.Visible = cmbIns.Visible = lblEmp.Visible = lblIns.Visible = true;
                    fillOutEmpAndInsComboBoxes();

                    cmbEmp.SelectedIndexChanged += cmbEmp_SelectedIndexChanged;
                    cmbIns.SelectedIndexChanged += cmbIns_SelectedIndexChanged;
                }
            }
            // Draws the first level and swaps lists back to the top.
            displayLvBrandSales(true);
            lblLoadingReport.SendToBack();
            lblLoadingReport.Visible = false;
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Index 0 of each combo means no filter, as getEmpId and getInsId read it.
        /// </summary>
        private void fillOutEmpAndInsComboBoxes() {

            //Employees
            cmbEmp.Items.Add("Any Employee");
            // Employees load here with the four-argument query unless getOptician already filled
            // emps.
            if (emps == null) emps = admin.getAllEmps(true, default(bool?), default(bool?), true);
            if (emps != null) cmbEmp.Items.AddRange(emps);
            if (empGroups == null) empGroups = EmployeeGroup.getAllGroups(true, default(bool?), default(bool?), true).ToArray();
            if (empGroups != null) cmbEmp.Items.AddRange(empGroups);
            // The change handlers are attached by workCompleted after this method, so setting the
            // default index does not trigger a reload.
            cmbEmp.SelectedIndex = 0;

            //Insurances
            cmbIns.Items.Add("Any Insurance");
            // ins is filled by doWork for types 1 and 5, the only types that call this.
            if (ins != null) cmbIns.Items.AddRange(ins);
            cmbIns.SelectedIndex = 0;
        }

        /* This is called with the showDeleted checkBox is changed on the screen. It
         * reloads all information.*/
        public void reloadData(bool showDeleted) {
            // Rebuilds the tree of manufacturer, collection, frame and sale wrappers from frames
            // and t for the current location, employee and insurance filters. Wrappers held in
            // list Tags from before belong to the old tree, which is why replays search by name.
            if (manWrapList != null) manWrapList.Clear();
            // manList, frames and t are reused as loaded; only the filters and the showDeleted
            // flag change between calls.
            InvManWrapper.populateManWrapList(out manWrapList, out stats, InventoryItemType.Frame, getLocationID(), manList, frames, t, admin, showDeleted, getEmpId(), getInsId());
            // Manufacturers are ordered by CompareItemCountFrame, which decides listView2's row
            // order for type 1.
            ValneVo.Sort(ref manWrapList, InvManWrapper.CompareItemCountFrame());
            // Type 5 also refreshes the manufacturer and series choices from the new tree.
            if (repType == 5) doRepFiveStuff();
        }

        private int getInsId() {
            // Returns 0 for "Any Insurance" or no selection; any other entry must be an Insurance
            // for the cast.
            if (cmbIns.SelectedIndex < 1) return 0;
            return ((Insurance)cmbIns.SelectedItem).Insid;
        }

        private List<int> getEmpId() {
            // An empty list means any employee; one employee gives one id, and a group gives all
            // its member ids.
            if (cmbEmp.SelectedIndex < 1) return new List<int>();
            else if (cmbEmp.SelectedItem is Employee) {
                return new List<int>() { ((Employee)cmbEmp.SelectedItem).empid };
            } else {
                NORMETOGroupItem group = (NORMETOGroupItem)cmbEmp.SelectedItem;
                return new List<int>(group.ids);
            }
        }

        /*Reloads the list of manufacturor and series combo box */
        public void doRepFiveStuff() {
            //stop the event handlers from firing first…
            cmbSeries.SelectedIndexChanged -= cmbSeries_SelectedIndexChanged;
            // Both handlers are detached while the combos are refilled, because each one calls
            // reloadData, which calls this method again. They are attached again at the end.
            cmbManu.SelectedIndexChanged -= cmbManu_SelectedIndexChanged;

            int manidxTemp = 0;
            string manNameTemp = "ERROR: manNameTemp";
            //save the selected manufacturer into a temp value for after the ComboBox has been refilled…
            if (cmbManu != null) {
                manidxTemp = cmbManu.SelectedIndex;
                // The old index and name are kept so the same manufacturer can be chosen again
                // after the refill.
                manNameTemp = (string)cmbManu.SelectedItem;
                cmbManu.Items.Clear();
            }
            cmbManu.Items.Add("ALL MANUFACTURERS");
            List<string> manNames = new List<string>();
            for (int i = 0; i < manWrapList.Count; i++) {
                // Null names become empty in the tree itself, so the combo text and the name
                // comparisons in displayLvBrandSales agree.
                if (manWrapList[i].man.name == null) manWrapList[i].man.name = "";
                manNames.Add(manWrapList[i].man.name);
            }
            manNames.Sort();
            cmbManu.Items.AddRange(manNames.ToArray());
            // The old index is kept only if the refilled combo holds the same name at that index.
            // For example, if a filter change removes a manufacturer sorted before the chosen one,
            // the names shift and the choice falls back to index 0, every manufacturer.
            if ((!(manidxTemp >= 0 && manidxTemp < cmbManu.Items.Count)) || (((string)cmbManu.Items[manidxTemp])) != manNameTemp) {
                manidxTemp = 0;
                cmbManu.Text = "ALL MANUFACTURERS";
            }
            cmbManu.SelectedIndex = manidxTemp;


            // A series list is built only when one manufacturer is chosen.
            if (cmbManu.SelectedIndex > 0) {
                cmbSeries.Enabled = true;
                int seridxTemp = 0;
                string serNameTemp = "ERROR: seriesNameTemp";
                //save the selected series into a temp value for after the ComboBox has been refilled…
                if (cmbSeries != null && cmbSeries.Enabled) {
                    seridxTemp = cmbSeries.SelectedIndex;
                    serNameTemp = (string)cmbSeries.SelectedItem;
                    cmbSeries.Items.Clear();
                }
                cmbSeries.Items.Add("ALL SERIES");
                List<CollectionWrapper> tempCollWrap = new List<CollectionWrapper>();
                List<string> serNames = new List<string>();
                foreach (InvManWrapper i in manWrapList) {
                    // Collections come from every wrapper with the chosen manufacturer's name, and
                    // the Contains check below lists a repeated series name once.
                    if (i.man.name == (string)cmbManu.SelectedItem) tempCollWrap.AddRange(i.collWrapList.ToArray());
                }
                for (int i = 0; i < tempCollWrap.Count; i++) {
                    // Null collection names are left out of the choices.
                    if (tempCollWrap[i].collection != null && !serNames.Contains(tempCollWrap[i].collection)) serNames.Add(tempCollWrap[i].collection);
                }
                serNames.Sort();
                cmbSeries.Items.AddRange(serNames.ToArray());

                // As with manufacturers, the old series survives only if the same name is still at
                // the same index.
                if ((!(seridxTemp >= 0 && seridxTemp < cmbSeries.Items.Count)) || (((string)cmbSeries.Items[seridxTemp])) != serNameTemp) {
                    seridxTemp = 0;
                }
                cmbSeries.SelectedIndex = seridxTemp;
                if (cmbSeries.SelectedIndex < 1) {
                    cmbSeries.Text = "ALL SERIES";
                }
            } else {
                // With every manufacturer chosen, the series list is emptied and locked, so
                // displayLvBrandSales skips the series filter.
                cmbSeries.Items.Clear();
                cmbSeries.Enabled = false;
            }
            // Handlers come back only after both combos are settled, so none of the index changes
            // above triggered a reload.
            cmbSeries.SelectedIndexChanged += cmbSeries_SelectedIndexChanged;
            cmbManu.SelectedIndexChanged += cmbManu_SelectedIndexChanged;
        }

        public virtual void workCompleted(object sender, EventArgs e) {
            // With two null arguments C# picks the more specific RunWorkerCompletedEventArgs
            // overload, so this forwards rather than calling itself.
            workCompleted(null, null);
        }

        public void displayLvBrandSales(bool makeVisible) {
            // Draws the first level for the current type from the loaded data. For every type but
            // 1, it then sorts listView1 by column 0, and for all types it enables Print and
            // stamps the run time.
            bool deleted = showDeletedCB.Checked;

            // The location picker stays disabled during loading and is enabled once data is drawn.
            cmbLocation.Enabled = true;
            int locid = getLocationID();

            // For types 1 and 5, makeVisible resets which list and filter boxes show; callers pass
            // false to redraw in place.
            if (repType == 1) {
                if (makeVisible) {
                    (listView2).Visible = true;
                    (listView1).Visible = false;
                    (listView3).Visible = false;
                    lvFrames.Visible = false;
                    button3.Visible = false;
                    checkBox1.Visible = false;
                    checkBox2.Visible = false;
                    checkBox3.Visible = false;
                    checkBox4.Visible = false;
                    chkShipOffice.Visible = false;
                    chkShipPat.Visible = false;
                    checkBox5.Visible = false;
                    chkOrderType.Visible = false;
                }
                alAddWrapListView2 = null;
                (listView2).Items.Clear();
                List<int> logListOfPatientIds = null;
                if (ValneVo.NotNullOrEmpty(manWrapList)) {
                    foreach (InvManWrapper imw in manWrapList) {    //each manufacturer
                        // Manufacturers with no sales are hidden unless showAllCB is checked,
                        // while the TOTAL row still uses stats for everything.
                        if (!showAllCB.Checked && imw.stats.quantSold == 0) continue;
                        // Every sale of the manufacturer's frames adds its positive account id to
                        // the audit entry.
                        if (ValneVo.NotNullOrEmpty(imw.itemWrapList)) {
                            foreach (InventoryItemWrapper ifw in imw.itemWrapList) {    //each frame transaction
                                if (!ValneVo.NotNullOrEmpty(ifw.transList)) continue;          //Get the list of transactions for that item
                                foreach (TransWrapper twRec in ifw.transList) {     //each item in transaction list
                                    if ((twRec.trans == null) || (twRec.trans.acctid < 1)) continue;
                                    else ValneVo.Add(ref logListOfPatientIds, twRec.trans.acctid);
                                }
                            }
                        }


                        string[] s = { imw.stats.quantSold.ToString(),
                                            imw.stats.quantAvail.ToString(), imw.stats.reOrder.ToString(),
                                            imw.man.name, NORMETOAdmin.displayMoney(imw.stats.pat_tot),
                                        NORMETOAdmin.displayMoney(imw.stats.ins_tot),
                                        NORMETOAdmin.displayMoney(imw.stats.amt_tot), NORMETOAdmin.displayMoney(imw.stats.cost),
                                        NORMETOAdmin.displayMoney(imw.stats.profit), NORMETOAdmin.displayPercentage(imw.stats.margin),
                                        NORMETOAdmin.displayMoney(imw.stats.aveProfit), NORMETOAdmin.displayPercentage(imw.stats.percentTotal) 
                                    };
                        ListViewItem lvi = new ListViewItem(s);
                        lvi.Tag = imw;
                        (listView2).Items.Add(lvi);
                    }
                }
                // Each total cell is empty when stats is null.
                string[] t = { (stats != null) ? stats.quantSold.ToString() : String.Empty,
                                (stats != null) ? stats.quantAvail.ToString() : String.Empty, 
                                (stats != null) ? stats.reOrder.ToString() : String.Empty, "TOTAL", 
                                (stats != null) ? NORMETOAdmin.displayMoney(stats.pat_tot) : String.Empty,
                                (stats != null) ? NORMETOAdmin.displayMoney(stats.ins_tot) : String.Empty, 
                                (stats != null) ? NORMETOAdmin.displayMoney(stats.amt_tot) : String.Empty,
                                (stats != null) ? NORMETOAdmin.displayMoney(stats.cost) : String.Empty, 
                                (stats != null) ? NORMETOAdmin.displayMoney(stats.profit) : String.Empty,
                                (stats != null) ? NORMETOAdmin.displayPercentage(stats.margin) : String.Empty, 
                                (stats != null) ? NORMETOAdmin.displayMoney(stats.aveProfit) : String.Empty,
                                (stats != null) ? NORMETOAdmin.displayPercentage(stats.percentTotal) : String.Empty
                            };
                ListViewItem lvit = new ListViewItem(t);
                lvit.Font = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold);
                // The totals row is tagged with the whole manufacturer list; listView2_DoubleClick
                // recognises it by the TOTAL text, not by the tag.
                lvit.Tag = manWrapList;
                (listView2).Items.Add(lvit);
                // The audit wrapper is kept in alAddWrapListView2 so printing or exporting
                // listView2 is logged against the same patients.
                if (ValneVo.NotNullOrEmpty(logListOfPatientIds)) {
                    if (AuditLog_Status.auditLogIsEnabled()) {
                        AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(0, logListOfPatientIds, false, null, null, "trans_data", 0, null,
                            NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.RecordsPage, NORMETOAdmin.DataActionType.View, false, null, null, null);
                        alRecAction.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] {
                            NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataType.TransactionPayment});
                        alRecAction.description = "Transaction Data details and Transaction Payment details";
                        alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(alRecAction);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                    }
                }
            } else if (repType == 5) {
                // Type 5's summary lives in listView1, so that list is the one made visible.
                if (makeVisible) {
                    (listView2).Visible = false;
                    (listView1).Visible = true;
                    (listView3).Visible = false;
                    lvFrames.Visible = false;
                    button3.Visible = false;
                    checkBox1.Visible = false;
                    checkBox2.Visible = false;
                    checkBox3.Visible = false;
                    checkBox4.Visible = false;
                    checkBox5.Visible = false;
                    chkShipOffice.Visible = false;
                    chkShipPat.Visible = false;
                    chkOrderType.Visible = false;
                }
                (listView1).Items.Clear();

                // Collects the frames that pass every type 5 filter before one summary row is
                // written for each.
                List<InventoryItemWrapper> itemWrappers = new List<InventoryItemWrapper>();
                if (manWrapList != null) {
                    // mwTemp is manWrapList itself, so the removals below shrink the stored tree
                    // until the next reloadData.
                    List<InvManWrapper> mwTemp = manWrapList;
                    List<CollectionWrapper> tempCollWrap = new List<CollectionWrapper>();
                    for (int i = 0; i < mwTemp.Count; i++) {
                        // In multi-location setups, wrappers with a nonzero locid other than the
                        // selected one are dropped, as are manufacturers other than the chosen
                        // one. The i-- keeps the index on the element that moved into the removed
                        // slot.
                        if (admin.multiLocation && (mwTemp[i].locid != 0) && (!mwTemp[i].locid.Equals(getLocationID()))) {
                            mwTemp.RemoveAt(i);
                            i--;
                        } else if ((cmbManu.SelectedIndex > 0) && (mwTemp[i].man.name != ((string)cmbManu.SelectedItem))) {
                            mwTemp.RemoveAt(i);
                            i--;
                        }
                    }
                    foreach (InvManWrapper i in mwTemp) {
                        tempCollWrap.AddRange(i.collWrapList);
                    }
                    // The series filter runs only while cmbSeries is enabled, that is when one
                    // manufacturer is chosen.
                    if (cmbSeries.Enabled) {
                        for (int i = 0; i < tempCollWrap.Count; i++) {
                            if ((cmbSeries.SelectedIndex > 0) && (tempCollWrap[i].collection != ((string)cmbSeries.SelectedItem))) {
                                tempCollWrap.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                    // Every frame of the remaining collections is a candidate row.
                    foreach (CollectionWrapper c in tempCollWrap) {
                        itemWrappers.AddRange(c.itemWrapList);
                    }

                    // Unless "Show Unsold" is checked, frames without sales are dropped.
                    if (!showAllCB.Checked) {
                        for (int i = 0; i < itemWrappers.Count; i++) {
                            if ((itemWrappers[i].transList == null) || (itemWrappers[i].transList.Count == 0)) {
                                itemWrappers.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                    // Unless "Show When None in Inventory" is checked, frames with less than one
                    // on hand at this location are dropped.
                    if (!(showWhenNoneInInvCB.Checked)) {
                        for (int i = 0; i < itemWrappers.Count; i++) {
                            if (itemWrappers[i].itemClass.getQuant(getLocationID()) < 1) {
                                itemWrappers.RemoveAt(i);
                                i--;
                            }
                        }
                    }

                    fillOutBestSellingWorstSelling(itemWrappers);
                }
            } else if (repType == 0 || repType == 2 || repType == 3) {
                alAddWrapListView2 = null;
                (listView2).Items.Clear();

                List<string> statuses = new List<string>();                                 //stores all of the status types that exist
                List<int> numberOf = new List<int>();

                // By status, every known status starts at 0 so empty statuses still get a row. By
                // order type, the list starts empty and types are added as they appear.
                if (!chkOrderType.Checked) {
                    for (int i = 0; i < statusDefs.Length; i++) {                               //Set up the two initial lists
                        statuses.Add(statusDefs[i]);                                                //Adds the possible statusdefs to the list
                        numberOf.Add(0);                                                            //Creates a corresponding 0 value for that statusdef.
                    }
                }

                bool f = true;
                // Same deleted-frame switch as in listView2_DoubleClick, so counts and detail rows
                // agree.
                if (!ValneVo.NotNullOrEmpty(framesList) | deleted) f = false;
                List<int> logListOfPatientIds = null;
                if (NORMETOArray.NotNullOrEmpty(fpds)) {
                    for (int i = 0; i < fpds.Length; i++) {
                        if (cmbLab.SelectedIndex > 0 && getLab(fpds[i].xml) != cmbLab.Text) { continue; }
                        if ((!string.IsNullOrEmpty(fpds[i].UPC)) & f) {
                            long result = 0;
                            if (long.TryParse(fpds[i].UPC, out result)) {
                                Frame _f = new Frame(result);
                                Frame s = ValneVo.SearchList_GetFirstMatching(_f, framesList, Frame.CompareUpc(), false);
                                if ((s != null) && s.isDeleted) continue;
                            }
                        }
                        bool special = CNIcomponent.getBoolFromXML(fpds[i].xml, "B");
                        bool dispensed = fpds[i].status == "Dispensed";
                        bool shipPatTemp = fpds[i].shipPatient;
                        if ((locid == 0) || (fpds[i].locid == locid))
                            if ((((special) && (checkBox1.Checked)) || ((!special) && (checkBox2.Checked))))
                                if ((((dispensed) && (checkBox3.Checked)) || ((!dispensed) && (checkBox4.Checked))))
                                    if ((((shipPatTemp == true) && (chkShipPat.Checked == true))
                                        || ((shipPatTemp == false) && (chkShipOffice.Checked == true)))) {
                                        if (fpds[i].acctid > 0) ValneVo.Add(ref logListOfPatientIds, fpds[i].acctid);
                                        //Where status is the status of the fpd we are currently examining
                                        int index = -1;
                                        // Null status and order type are set to empty on the fpds
                                        // rows themselves, so the exact comparison in
                                        // listView2_DoubleClick can match the empty-named count
                                        // row.
                                        if(fpds[i].status == null) fpds[i].status = "";
                                        if (fpds[i].FrameOrder == null) fpds[i].FrameOrder = "";
                                        string status = fpds[i].status;
                                        // Grouping by order type reads FrameOrder instead of
                                        // status, the same choice listView2_DoubleClick makes when
                                        // matching rows.
                                        if (chkOrderType.Checked) status = fpds[i].FrameOrder;
                                        if (status == null) {
                                            status = "";
                                        }
                                        //Search our list of possible statuses to see if it already exists.
                                        for (int k = 0; k < statuses.Count; k++) {
                                            if (string.Equals(status, statuses[k])) {
                                                index = k;
                                                numberOf[k]++;
                                                break;
                                            }
                                        }
                                        if (index == -1) {  //If we didn't get created the statud we add it here as long as we found it was not known before (can happen if db changes statuses without the proper modifications. Keps our report dynamic)
                                            statuses.Add(status);
                                            numberOf.Add(1);
                                        }
                                    }
                    }

                }
                // Rows follow statusDefs order, then first-seen order. A final "[ALL]" row holds
                // the sum: counts of 3 and 5 give 8, and opening it lists every row that passed
                // these filters.
                if (ValneVo.NotNullOrEmpty(statuses)) {
                    int total = 0;

                    for (int i = 0; i < statuses.Count; i++) {
                        string[] s = { statuses[i].ToString(), numberOf[i].ToString() };
                        total += numberOf[i];
                        (listView2).Items.Add(new ListViewItem(s));
                    }
                    (listView2).Items.Add(new ListViewItem(new string[] { "[ALL]", total.ToString() }));
                }
                // Print, export and the order filters become usable once counts are drawn.
                button1.Enabled = true;
                button2.Enabled = true;
                checkBox1.Enabled = true;
                checkBox2.Enabled = true;
                checkBox3.Enabled = true;
                checkBox4.Enabled = true;
                checkBox5.Enabled = true;
                chkShipOffice.Enabled = true;
                chkShipPat.Enabled = true;
                chkOrderType.Enabled = true;
                if (ValneVo.NotNullOrEmpty(logListOfPatientIds)) {
                    if (AuditLog_Status.auditLogIsEnabled()) {
                        AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(0, logListOfPatientIds, false, null, null, "framepage", 0, null,
                            NORMETOAdmin.DataType.FramePageData, NORMETOAdmin.DataViewType.RecordsPage, NORMETOAdmin.DataActionType.View, false, null, null, null);
                        alRecAction.description = "Frame Page Data details";
                        alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(alRecAction);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                    }
                }
            } else if (repType == 4) {
                List<int> logListOfPatientIds = null;
                // Type 4 shows only the account id of each log entry, in the first column.
                for (int i = 0; i < framelogs.Length; i++) {
                    if (framelogs[i].acctid > 0) ValneVo.Add(ref logListOfPatientIds, framelogs[i].acctid);
                    string[] s = { framelogs[i].acctid.ToString() };
                    (listView1).Items.Add(new ListViewItem(s));
                }
                if (ValneVo.NotNullOrEmpty(logListOfPatientIds)) {
                    if (AuditLog_Status.auditLogIsEnabled()) {
                        AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(0, logListOfPatientIds, false, null, null, "fp_log", 0, null,
                            NORMETOAdmin.DataType.FramePageLog, NORMETOAdmin.DataViewType.RecordsPage, NORMETOAdmin.DataActionType.View, false, null, null, null);
                        alRecAction.description = "Frame Page Log details";
                        AuditLog_RecordAction.AddWrapper alAddWrapTemp = new AuditLog_RecordAction.AddWrapper(alRecAction);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapTemp, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                        ValneVo.Add(ref alAddWrapListListView1, alAddWrapTemp);
                    }
                }
            }
            // ascend is set false, then columnClick flips it to true only if the sort column is
            // already 0, as it is on a new form. So the first display sorts listView1 with ascend
            // true on column 0.
            if (repType != 1) {
                ascend = false;
                columnClick(listView1, new ColumnClickEventArgs(0));
            }

            button1.Enabled = true;
            // Shows the time the form was built, as two-digit month, day, year, twelve-hour time
            // and AM/PM.
            label2.Text = "Report ran at " + report_ran.ToString("MM/dd/yyyy hh:mm tt");
        }

        private void showDeletedCB_VisibleChanged(object sender, EventArgs e) {
            // The two other list options follow showDeletedCB's visibility, so code that hides or
            // shows showDeletedCB moves all three.
            showAllCB.Visible = showDeletedCB.Visible;
            showWhenNoneInInvCB.Visible = showDeletedCB.Visible;
        }

        /// <summary>
        /// Excel export, offered only for type 1.
        /// </summary>
        private void button5_Click(object sender, EventArgs e) {
            bool deleted = showDeletedCB.Checked;
            List<InvManWrapper> imwList = new List<InvManWrapper>();
            // With several locations, it builds one tree for all locations (locid 0) and one per
            // location from the same frames and sales, using the overload without employee and
            // insurance arguments, and writes them together.
            if (admin.multiLocation) {
                List<InvManWrapper> t = null;
                InventoryStats stTemp = null;
                InvManWrapper.populateManWrapList(out t, out stTemp, InventoryItemType.Frame, 0, manList, frames, this.t, admin, deleted);
                // Each tree is wrapped with its location id so the workbook can tell the locations
                // apart.
                InvManWrapper imw = new InvManWrapper(t, 0);
                imwList.Add(imw);
                NORMETOLocation[] locs = admin.getLocs(true, false);
                foreach (NORMETOLocation l in locs) {
                    List<InvManWrapper> v = null;
                    InventoryStats stLoc = null;
                    InvManWrapper.populateManWrapList(out v, out stLoc, InventoryItemType.Frame, l.locid, manList, frames, this.t, admin, deleted);
                    InvManWrapper w = new InvManWrapper(v, l.locid);
                    imwList.Add(w);
                }
                InvManWrapper.createExcelWbAllLocs(this.admin, imwList, alAddWrapT);
            } else {
                // A single location exports the tree already built for the current filters.
                InvManWrapper.createExcelWb(manWrapList, getLocationID(), alAddWrapT);
            }
        }

        private void cmbSeries_SelectedIndexChanged(object sender, EventArgs e) {
            // The tree is rebuilt first because displayLvBrandSales trims manWrapList in place for
            // type 5; then the list is redrawn without switching views.
            reloadData(showDeletedCB.Checked);
            displayLvBrandSales(false);
        }

        private void cmbManu_SelectedIndexChanged(object sender, EventArgs e) {
            // Same reload and redraw as a series change; reloadData also refills the series
            // choices for the new manufacturer.
            reloadData(showDeletedCB.Checked);
            displayLvBrandSales(false);
        }

        /// <summary>
        /// Returns to the counts before recounting with the new lab, so the detail list never shows
        /// rows for the old lab.
        /// </summary>
        private void cmbLab_SelectedIndexChanged(object sender, EventArgs e) {
            while (button3.Visible) button3_Click(null, null);
            workCompleted(null, null);
        }

        private void cmbEmp_SelectedIndexChanged(object sender, EventArgs e) {
            while (button3.Visible) button3_Click(null, null);
            // The tree is rebuilt with the new employee ids, so every drill-down level is closed
            // first instead of showing rows from the old tree.
            reloadData(showDeletedCB.Checked);
            displayLvBrandSales(false);
        }
        
        private void cmbIns_SelectedIndexChanged(object sender, EventArgs e) {
            while (button3.Visible) button3_Click(null, null);
            // Same as an employee change, but with the insurance id from getInsId.
            reloadData(showDeletedCB.Checked);
            displayLvBrandSales(false);
        }

        private void fillOutBestSellingWorstSelling(List<InventoryItemWrapper> itemWrappers) {
            // Writes one type 5 summary row per frame, with fifteen values in header order, then
            // sorts by Total Profit. Frames with sales get stats against their own total profit,
            // and unsold frames show zeros in the figure columns.
            alAddWrapListListView1 = null;
            (listView1).Items.Clear();
            List<int> logListOfPatientIds = null;
            foreach (InventoryItemWrapper iiw in itemWrappers) {
                // Unused indexes stay null and show as empty cells; every index from 0 to 14 is
                // set below.
                string[] s = new string[15];
                if ((iiw.transList != null) && (iiw.transList.Count > 0)) {
                    
                    foreach(TransWrapper twRec in iiw.transList) {
                        if ((twRec.trans != null) && (twRec.trans.acctid > 0)) ValneVo.Add(ref logListOfPatientIds, twRec.trans.acctid);
                    }
                    // Stats are for the current location, measured against this frame's own total
                    // profit.
                    InventoryStats istats = iiw.calculateStats(getLocationID(), iiw.calculateTotalProfit());
                    s[0] = istats.quantSold.ToString();
                    s[1] = NORMETOAdmin.displayMoney(istats.profit);
                    // Average profit is profit divided by quantity sold; for example, 4500 over 3
                    // gives 1500 before formatting. Zero quantity or zero profit shows 0.00
                    // instead, which also avoids dividing by zero.
                    if (istats.quantSold == 0 || istats.profit == 0) s[2] = "0.00";
                    else s[2] = NORMETOAdmin.displayMoney(istats.profit / istats.quantSold);
                    s[11] = NORMETOAdmin.displayMoney(istats.pat_tot);
                    s[12] = NORMETOAdmin.displayMoney(istats.ins_tot);
                    s[13] = NORMETOAdmin.displayMoney(istats.amt_tot);
                } else {
                    // Unsold frames show a plain "0" in the quantity, profit and paid columns.
                    s[0] = s[1] = s[2] = s[11] = s[12] = s[13] = "0";
                }
                s[3] = iiw.itemClass.UpcNum.ToString();
                s[4] = iiw.itemClass.name;
                s[5] = iiw.itemClass.manufacturer;
                s[6] = iiw.itemClass.collection;
                s[7] = ((Frame)iiw.itemClass).color;
                s[8] = ((Frame)iiw.itemClass).eye;
                s[9] = NORMETOAdmin.displayMoney(iiw.itemClass.pprice);
                s[10] = NORMETOAdmin.displayMoney(iiw.itemClass.sprice);
                s[14] = iiw.itemClass.getQuant(getLocationID()).ToString();
                ListViewItem lvi = new ListViewItem(s);
                // Only sold frames carry a Tag, which is what listView1_DoubleClick checks before
                // opening the per-sale view.
                if ((iiw.transList != null) && (iiw.transList.Count > 0)) lvi.Tag = iiw;
                (listView1).Items.Add(lvi);
            }
            // Sorts by Total Profit through the shared columnClick state, so a sort already on
            // column 1 flips direction.
            columnClick(listView1, new ColumnClickEventArgs(1));

            if (ValneVo.NotNullOrEmpty(logListOfPatientIds)) { 
                if (AuditLog_Status.auditLogIsEnabled()) {
                    AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(0, logListOfPatientIds, false, null, null, "trans_data", 0, null,
                        NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.RecordsPage, NORMETOAdmin.DataActionType.View, false, null, null, null);
                    alRecAction.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] {
                        NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataType.TransactionPayment});
                    alRecAction.description = "Transaction Data details and Transaction Payment details";
                    AuditLog_RecordAction.AddWrapper alAddWrapTemp = new AuditLog_RecordAction.AddWrapper(alRecAction);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapTemp, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                    ValneVo.Add(ref alAddWrapListListView1, alAddWrapTemp);
                }
            }
        }

        private void addBSWSColumnHeaders() {  //called by constructor and sets the column headers for the BWSell mode
            // deeperBWSell picks the layout: fifteen summary columns matching
            // fillOutBestSellingWorstSelling, or ten per-sale columns matching fillOutBSWSDeeper.
            // Columns are appended, so callers clear listView1 before switching.
            if (!deeperBWSell) {
                addColumnHeader("Quantity Sold", 100, false);   //qnt_sold
                addColumnHeader("Total Profit", 90, false);     //profit
                addColumnHeader("Avg. Profit", 85, false);      //profit/qnt_sold
                addColumnHeader("UPC", 110, false);             //UPC
                addColumnHeader("Name", 135, true);             //name
                addColumnHeader("Manufacturer", 125, true);     //manf
                addColumnHeader("Series", 125, true);           //series
                addColumnHeader("Color", 90, true);             //color
                addColumnHeader("Size", 50, false);             //size
                addColumnHeader("Purchase Price", 100, false);  //pprice
                addColumnHeader("Sell Price", 85, false);      //sprice
                addColumnHeader("Pat. Paid", 80, false);        //total_paid_pat
                addColumnHeader("Ins. Paid", 80, false);        //total_paid_ins
                addColumnHeader("Tot. Paid", 80, false);        //total_paid_tot
                addColumnHeader("# in Inventory at Location", 100, false);
            } else {
                addColumnHeader("Date", 78, false);         //invoicedt
                addColumnHeader("Patient Name", 188, true);         //name
                addColumnHeader("Quantity Sold", 93, false);      //qnt_sold
                addColumnHeader("Profit", 98, false);     //profit
                addColumnHeader("Sell Price", 73, false);
                addColumnHeader("Purch. Price", 84, false);
                addColumnHeader("Optician", 115, true);
                addColumnHeader("Pat. Paid", 67, false);
                addColumnHeader("Ins. Paid", 65, false);
                addColumnHeader("Tot. Paid", 65, false);
            }
        }

        private void chkOrderType_CheckedChanged(object sender, EventArgs e) {
            if (button3.Visible) button3_Click(null, null);
            // Switches the counts between status and order type, leaving the detail view first and
            // renaming listView2's first header to match.
            columnHeader6.Text = chkOrderType.Checked ? "Order Type" : "Status";
            displayLvBrandSales(true);
        }

        private void showWhenNoneInInvCB_CheckedChanged(object sender, EventArgs e) {
            // Only type 5 uses this filter; the tree is rebuilt because the last redraw trimmed
            // manWrapList.
            if (repType == 5) {
                reloadData(showDeletedCB.Checked);
                displayLvBrandSales(false);
            }
        }

        private void listView1_MouseDown(object sender, MouseEventArgs e) {
            // On a right click, selects the row under the pointer and, when an account id can be
            // read, opens a menu whose Tag holds the account, invoice and frame page ids for
            // contMenu. Type 5 rows and the type 1 TOTAL row leave the account at 0 and get no
            // menu.
            if (e.Button == MouseButtons.Right) {
                (listView1).SelectedItems.Clear();
                // A click outside any row leaves nothing selected, so no menu opens.
                ListViewHitTestInfo info = (listView1).HitTest(e.X, e.Y);
                if (info.Item != null)
                    info.Item.Selected = true;
                int acctid = 0;
                int invoiceid = 0;
                int fpid = 0;
                // The ids are read the same way as in listView1_DoubleClick: a Trans tag or
                // subitem 3 with invoice 6 for type 1, and hidden subitems 15 and 16 for types 0,
                // 2 and 3.
                if ((listView1).SelectedItems.Count > 0) {
                    if (repType == 1) {
                        if (!string.Equals((listView1).SelectedItems[0].SubItems[2].Text, "TOTAL")) {
                            //run patInfoPage
                            bool foundPatient = false;
                            acctid = 0;
                            if ((listView1).SelectedItems[0].Tag != null) {
                                if ((listView1).SelectedItems[0].Tag is Trans) {
                                    foundPatient = true;
                                    Trans trans = (Trans)(listView1).SelectedItems[0].Tag;
                                    acctid = trans.acctid;
                                }
                            }
                            if (!foundPatient) {
                                acctid = int.Parse((listView1).SelectedItems[0].SubItems[3].Text);
                            }
                            invoiceid = int.Parse((listView1).SelectedItems[0].SubItems[6].Text);

                        }
                    } else if (repType == 0 || repType == 2 || repType == 3) {
                        //run framePage
                        acctid = int.Parse((listView1).SelectedItems[0].SubItems[15].Text);
                        fpid = int.Parse((listView1).SelectedItems[0].SubItems[16].Text);
                    }
                }
                // Types 0, 2 and 3 leave the invoice at 0 and type 1 leaves the frame page at 0,
                // so the menu entry that needs the missing id gets 0.
                if (acctid != 0) {
                    EventHandler myEventHandler = new EventHandler(contMenu);
                    ContextMenu m = new ContextMenu();
                    m.MenuItems.Add(new MenuItem("View Patient", myEventHandler));
                    m.MenuItems.Add(new MenuItem("View Billing", myEventHandler));
                    m.MenuItems.Add(new MenuItem("View Records", myEventHandler));
                    m.MenuItems.Add(new MenuItem("View Schedule", myEventHandler));
                    m.MenuItems.Add(new MenuItem("View Frame Order", myEventHandler));
                    // contMenu picks the action by item position and reads this array by index, so
                    // both orders must stay in step.
                    m.Tag = new int[] { acctid, invoiceid, fpid };
                    m.Show((listView1), e.Location);
                }
            }
        }

        private void contMenu(object sender, EventArgs e) {
            // The ids come from the Tag of the menu that owns the clicked item.
            int[] acctIdInvoiceidFpid = (int[])(((MenuItem)sender).Parent).Tag;
            try {
                // By position, 0 opens the patient, 1 billing for the invoice, 2 records, 3 the
                // schedule and 4 the frame page; any exception is caught and nothing else happens.
                int s = ((MenuItem)sender).Index;
                if (s == 0)
                    admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.Patient, acctIdInvoiceidFpid[0]));
                else if (s == 1)
                    admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.PATIENT_INFO, acctIdInvoiceidFpid[0], acctIdInvoiceidFpid[1]));
                else if (s == 2)
                    admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.PtMr, acctIdInvoiceidFpid[0]));
                else if (s == 3)
                    admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.Schedule, acctIdInvoiceidFpid[0]));
                else if (s == 4) {
                    framesPage fp = new framesPage(admin, acctIdInvoiceidFpid[0], null, 0, acctIdInvoiceidFpid[2], 0, null);
                }
            } catch (Exception) { }
        }

        private void btnRefresh_Click(object sender, EventArgs e) {
            // Builds a new form with the same range and type, which shows itself and loads again,
            // then closes this one; the new form's run time reflects the refresh.
            repPage_inv refreshed = new repPage_inv(admin, sday, eday, repType);
            Close();
        }

        //returns the lab name stored in the frame page data xml, or "" when none is set
        private string getLab(string xml) {
            string lab = CNIcomponent.getStrFromXML(xml, "x");
            return lab ?? "";
        }

        private void chkShipPat_CheckedChanged(object sender, EventArgs e) {
            while (button3.Visible) button3_Click(null, null);
            // Both ship checkboxes step back to the top level with Back, then rebuild and redraw
            // in place.
            reloadData(showDeletedCB.Checked);
            displayLvBrandSales(false);
        }

        private void chkShipOffice_CheckedChanged(object sender, EventArgs e) {
            while (button3.Visible) button3_Click(null, null);
            reloadData(showDeletedCB.Checked);
            displayLvBrandSales(false);
        }

        /// <summary>
        /// Passed as the sender to the double-click handlers so a replay can be told apart from a
        /// real click. forced means reuse the remembered selection, and makeVisible says whether to
        /// switch the visible list.
        /// </summary>
        private class ListViewReloadWrapper {
            public bool forced;
            public bool makeVisible;

            public ListViewReloadWrapper(bool forced, bool makeVisible) {
                this.forced = forced;
                this.makeVisible = makeVisible;
            }
        }

		private string getFrameInfo(Frame f)
		{
			return f.manufacturer + ": " + f.collection + ": " + f.name + ": " + f.color;
		}
    }
}
