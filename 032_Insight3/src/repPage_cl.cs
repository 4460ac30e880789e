/*
 * Builds contact-lens reports in one form whose contents depend on the typeCLReport passed in:
 * order counts by status, sales grouped by manufacturer, re-orders, or orders dispensed in a date
 * range. The constructor stores the admin object, date range and report type, then shows the form,
 * which raises Load and runs repPage_cl_Load. That method is also re-run by the location and lab
 * pickers, the sales radio buttons and Refresh. Fetched orders, transactions and the status log
 * are cached in fields the first time they are needed and filtered by location and lab on each
 * run. Double-clicks drill down from listView2 to listView1 to listView3, and Back steps up again.
 * Every list that shows patient data stores an audit wrapper, which print and export reuse when
 * they log their own action.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;

using normeto.libs;
using normeto.opti.utilities;
#endregion

namespace Insight3
{
    /// <summary>
    /// A single form serves all four report types. Four list views are stacked in the same area,
    /// and exactly which of them is visible decides what Print, Print to File and Back act on.
    /// </summary>
    public class repPage_cl : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ComboBox cmbLocation;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        /// <summary>
        /// Contact inventory items, fetched again on every ContactSales load. After that load,
        /// Trans.in_empid holds an index into this array, or -1 when no item matched.
        /// </summary>
        public InventoryClass[] conts;
        /// <summary>
        /// Contact orders, cached after the first fetch. Later loads, including Refresh, reuse this
        /// list and only re-filter it. The re-order and dispensed loads prune it in place once,
        /// right after fetching it.
        /// </summary>
        public List<ContactOrder> cos;
		/// <summary>
		/// Audit wrapper returned by whichever contact-order fetch filled cos.
		/// </summary>
		private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapCos;
        public DateTime? edate;
        /// <summary>
        /// Status-change log entries, fetched the first time Status Change View is checked and kept
        /// for later toggles.
        /// </summary>
        public Frame_Log[] flog;
		private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapFlog;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label56;
        private NORMETOListView listView1;
        private NORMETOListView listView2;
        private NORMETOListView listView3;
        private NORMETOListView listView4;
        private NORMETOAdmin admin;
        public bool ascend = true;
        private System.ComponentModel.Container components = null;
        private typeCLReport repType;
        public DateTime report_ran;
        public DateTime? sdate;
        /// <summary>
        /// Status names read once from the order defaults, with nulls turned into "" and one
        /// leading asterisk removed. They set the per-status columns of listView4, and slot
        /// Length+2 of each listView4 row holds the account id.
        /// </summary>
        public string[] statusDefs;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        public int pop_up = 0;
        /// <summary>
        /// Contact transactions, fetched once for ContactSales. The sales load rewrites each
        /// in-location entry's in_empid so that the drill-down handlers can find its inventory
        /// item.
        /// </summary>
        public Trans[] t;
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapT;
        private GroupBox salesOptionGB;
        private RadioButton radioButton5;
        private RadioButton radioButton4;
        private RadioButton radioButton3;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private ComboBox cmbLab;
        private Label lblLab;
        private Button btnRefresh;
        /// <summary>
        /// One audit wrapper per list, covering that list's current rows. Each is set to null
        /// before its list is refilled and rebuilt only when the refill collected at least one
        /// account. Print and export pass the wrapper of the visible list.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapListView3 = null;
        private AuditLog_RecordAction.AddWrapper alAddWrapListView1 = null;
        private AuditLog_RecordAction.AddWrapper alAddWrapListView2 = null;
        private AuditLog_RecordAction.AddWrapper alAddWrapListView4 = null;

        public List<InvManWrapper> manWrapList;

        /// <summary>
        /// Picks which sales transactions the ContactSales load counts. Contacts skips transactions
        /// with no matching inventory item, because the fallback item has type None, and Misc skips
        /// Frame items.
        /// </summary>
        private enum salesOptions
        {
            Both,
            Contacts,
            Misc
        }

        /// <summary>
        /// Values are fixed explicitly, so code that stores or passes these numbers keeps the same
        /// meaning.
        /// </summary>
        public enum typeCLReport
        {
            ContactOrders = 0,
            ContactSales = 1,
            ContactReOrders = 2,
            ContactOrdersDispensed = 3
        }

        /// <summary>
        /// Fields must be assigned before InitializeComponent and Show, because the Load handler
        /// wired by InitializeComponent reads repType, the dates and admin while the form is being
        /// shown.
        /// </summary>
        public repPage_cl(NORMETOAdmin _admin, DateTime? _sdate, DateTime? _edate, typeCLReport _repType)
        {
            repType = _repType;
            sdate = _sdate;
            edate = _edate;
            admin = _admin;

            // Wires repPage_cl_Load to the Load event. The lab picker's handler is attached later,
            // in loadUpLabs.
            InitializeComponent();

            CrystalGUI.updateGUIcolors(this);

            // On single-location installs the picker stays hidden and disabled, and getLocationID
            // always returns 1.
            if (admin.multiLocation)
            {
                label56.Visible = true;
                cmbLocation.Visible = true;
                admin.setLocs(cmbLocation, true, false);
            }
            // The sales report does not filter by lab, so its lab picker is never filled or shown.
            if (repType != typeCLReport.ContactSales)
            {
                loadUpLabs();
            }
            if (repType == typeCLReport.ContactSales)
            {
                this.Text = "Contact Sales Report";
            }
            else if (repType == typeCLReport.ContactReOrders)
            {
                this.Text = "Contact Re-Orders Report";
            }
            else if (repType == typeCLReport.ContactOrdersDispensed)
            {
                this.Text = "Contact Orders Dispensed Report";
            }

            // Showing the form here raises Load, so the first report is built before the
            // constructor returns. The visibility settings below are applied after that first
            // load.
            this.Show();

            // The Normal and Status Change View radio buttons only apply to the order-status
            // report, because the status view reads cos and statusDefs, which that report's load
            // fills.
            radioButton1.Visible = repType == typeCLReport.ContactOrders;
            radioButton2.Visible = repType == typeCLReport.ContactOrders;
            cmbLab.Visible = repType != typeCLReport.ContactSales;
            lblLab.Visible = repType != typeCLReport.ContactSales;
        }

        /// <summary>
        /// Fills the lab filter with "ALL" followed by the "a" value of each vendor string. Load
        /// treats index 0 as no filter and otherwise compares the selected text with getLab of each
        /// order.
        /// </summary>
        private void loadUpLabs()
        {
            this.cmbLab.Items.Clear();
            this.cmbLab.Items.Add("ALL");
            string[] vens = admin.getVens();
            for (int i = 0; i < vens.Length; i++)
            {
                this.cmbLab.Items.Add(CNIcomponent.getStrFromXML(vens[i], "a"));
            }
            // The index is set before the handler is attached in this call. Choosing a lab later
            // re-runs the whole load with that filter.
            this.cmbLab.SelectedIndex = 0;
            this.cmbLab.SelectedIndexChanged += new System.EventHandler(this.repPage_cl_Load);
        }

        /// <summary>
        /// Sends the visible report to the printer or to a preview. The lists are moved to a common
        /// origin for the page layout and restored in the finally block, even when no printer
        /// settings are returned or printing throws.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            Point p = this.listView4.Location;
            Point p2 = this.listView1.Location;
            Point p3 = this.listView2.Location;
            Point p4 = this.listView3.Location;
            this.listView4.Location = new Point(2, 50);
            this.listView1.Location = new Point(2, 50);
            this.listView2.Location = new Point(2, 50);
            this.listView3.Location = new Point(2, 50);
            try
            {
                // A null result prints nothing, but the finally block still restores positions and
                // fonts.
                PrinterSettings settings1 = admin.getPrinterSettings();
                if (settings1 != null)
                {
                    this.AutoScrollPosition = new System.Drawing.Point(0, 0);
                    PrintDocument pd = new PrintDocument();
                    PrintPreviewDialog dlg = new PrintPreviewDialog();
                    PageSettings ps1 = settings1.DefaultPageSettings;

                    // The printer object takes a list of controls in pdoc.ct plus a scale ratio
                    // and draws them on the page in its print_PrintPage handler.
                    Callaren.CNIPrinter pdoc = new Callaren.CNIPrinter(null, 0.90f);
                    System.Windows.Forms.Label t = new Label();
                    t.Text = "Contact Lens Report";
                    // listView4 is tested first because Status Change View brings it to the front
                    // while listView2 stays visible. Only the first visible list is printed, and
                    // its own audit wrapper records a Print action.
                    if (listView4.Visible)
                    {
                        t.Text = "Contact Lens Status Report";
                        pdoc.ct.Add(this.listView4);
                        ps1.Landscape = true;
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapListView4, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    }
                    else if (listView1.Visible)
                    {
                        pdoc.ct.Add(this.listView1);
                        ps1.Landscape = true;
                        pdoc.ratio = 0.90f;
                        // The wide order list is printed in a 9-point serif font and the
                        // transaction list in 6 point. The finally block sets both back to
                        // listView4's font, which printing never changes.
                        listView1.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 9);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    }
                    else if (listView2.Visible)
                    {
                        pdoc.ct.Add(this.listView2);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    }
                    else if (listView3.Visible)
                    {
                        pdoc.ct.Add(this.listView3);
                        ps1.Landscape = true;
                        pdoc.ratio = 0.90f;
                        listView3.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 6);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapListView3, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    }

                    // A title label is drawn at the top of the page, and label1 adds the "Report
                    // ran at" time set by each load.
                    t.Location = new Point(450, 20);
                    t.TextAlign = ContentAlignment.TopCenter;
                    t.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 18);
                    pdoc.ct.Add(t);
                    pdoc.ct.Add(this.label1);

                    pd.PrintPage += new PrintPageEventHandler(pdoc.print_PrintPage);

                    pd.DefaultPageSettings = ps1;
                    dlg.Document = pd;
                    dlg.FormBorderStyle = FormBorderStyle.Fixed3D;
                    dlg.SetBounds(20,20, this.Width, this.Height);
                    pd.PrinterSettings = settings1;

                    Callaren.CNIPrinter.FixFPU();

                    // An admin setting chooses between an on-screen preview and printing straight
                    // to the printer.
                    if (admin.getPrintPreview())
                        dlg.ShowDialog();
                    else
                        pd.Print();
                }
            }
            catch (InvalidPrinterException)
            {
                // An invalid printer gets its own message. Any other failure shows a generic one.
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to Contact Printer");
            }
            finally
            {
                // Puts the lists back where they were before printing, so the on-screen layout is
                // unchanged after the call.
                this.listView4.Location = p;
                this.listView1.Location = p2; this.listView3.Location = p4; this.listView2.Location = p3;
                this.listView1.Font = this.listView4.Font;
                this.listView3.Font = this.listView4.Font;
            }
        }

        /// <summary>
        /// Back button: moves up one drill-down level. From listView1 it returns to the listView2
        /// summary. From listView3 it returns to listView1, or straight to listView2 when listView1
        /// is empty.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            if (listView1.Visible)
            {

                this.listView1.Visible = false;

                this.listView2.Visible = true;

                button2.Visible = false;

            }

            else if (listView3.Visible)
            {
                // listView1 is empty when the "Unknown" manufacturer row was opened, because that
                // path clears listView1 and jumps directly to transactions, so there is no UPC
                // level to go back to.
                if (this.listView1.Items.Count == 0)
                {
                    this.listView3.Visible = false;
                    this.listView1.Visible = false;

                    this.listView2.Visible = true;

                    button2.Visible = false;
                }
                else
                {
                    this.listView3.Visible = false;
                    this.listView2.Visible = false;


                    this.listView1.Visible = true;

                    button2.Visible = true;
                }


            }

        }

        /// <summary>
        /// Exports the visible list to a file, using the same wrapper for audit logging as Print.
        /// listView4 comes first, as in printing, because it can lie on top of a still-visible
        /// listView2.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {

            if (listView4.Visible)
            {
                Utilities2.printToFile(this.listView4, "cont_status", null, alAddWrapListView4);
            }
            else if (listView3.Visible)
            {
                Utilities2.printToFile(this.listView3, "cont_orders", null, alAddWrapListView3);
            }
            else if (listView2.Visible)
            {
                Utilities2.printToFile(this.listView2, "cont_orders", null, alAddWrapListView2);
            }
            else if (listView1.Visible)
            {
                Utilities2.printToFile(this.listView1, "cont_orders", null, alAddWrapListView1);
            }
        }
        /// <summary>
        /// Any location change rebuilds the report for that location. The picker is enabled only at
        /// the end of the first load, so this cannot run before the form is populated.
        /// </summary>
        private void cmbLocation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            repPage_cl_Load(null, null);
        }


        /// <summary>
        /// Standard form disposal of the designer components container, followed by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the order's lab name from its "a" element, or "" when it is missing or is the
        /// "No Vendors in Database" placeholder. A lab filter therefore never matches an order that
        /// has no lab.
        /// </summary>
        private string getLab(string xml)
        {
            string lab = CNIcomponent.getStrFromXML(xml, "a");
            if ((lab == null) || (string.Equals(lab, "No Vendors in Database")))
            {
                return "";
            }
            return lab;
        }

        /// <summary>
        /// Returns 1 when there is a single location or nothing is picked, and otherwise the picked
        /// location's locid. Every caller treats a result of 0 as matching all locations.
        /// </summary>
        int getLocationID()
        {
            if ((!admin.multiLocation) || this.cmbLocation.SelectedIndex == -1)
            {
                return 1;
            }
            else
            {
                return ((NORMETOLocation)this.cmbLocation.SelectedItem).locid;
            }
        }

        /// <summary>
        /// Walks the nested elements CL, then CL0, then 1, and returns "" as soon as any level is
        /// missing, so the Manufacturer column never receives null.
        /// </summary>
        private string getMan(string xml)
        {
            // This path always reads CL0, while the Prescription column reads the "CL" element
            // named by the order's page value.
            string manXML = CNIcomponent.getStrFromXML(xml, "CL");

            if (manXML == null) return "";

            manXML = CNIcomponent.getStrFromXML(manXML, "CL0");

            if (manXML == null) return "";

            manXML = CNIcomponent.getStrFromXML(manXML, "1");

            if (manXML == null) return "";

            return manXML;

        }

        /// <summary>
        /// Designer layout. The listView1 DisplayIndex values only reorder columns on screen. Code
        /// fills sub-items in Columns order: 0 create date, 1 patient, 2 order date, 3 due date, 4
        /// prescription, 5 manufacturer, 6 lab, 7 "Quantity" (box types), 8 "Technician" (value
        /// "p"), 9 reorder date, 10 dispensed date. Sub-items 11 and 12 have no column and are read
        /// back by listView1_DoubleClick.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_cl));
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.label56 = new System.Windows.Forms.Label();
            this.listView4 = new normeto.libs.NORMETOListView();
            this.listView3 = new normeto.libs.NORMETOListView();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.listView2 = new normeto.libs.NORMETOListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.salesOptionGB = new System.Windows.Forms.GroupBox();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.cmbLab = new System.Windows.Forms.ComboBox();
            this.lblLab = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.salesOptionGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Enabled = false;
            this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(645, 1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(112, 24);
            this.button1.TabIndex = 57;
            this.button1.Text = "Print List";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.Navy;
            this.button4.Enabled = false;
            this.button4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(645, 24);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(112, 24);
            this.button4.TabIndex = 67;
            this.button4.Text = "Print to File";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(909, 25);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 69;
            this.button2.Text = "Back";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 16);
            this.label1.TabIndex = 82;
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.Enabled = false;
            this.cmbLocation.Location = new System.Drawing.Point(441, 20);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(189, 24);
            this.cmbLocation.TabIndex = 503;
            this.cmbLocation.Visible = false;
            this.cmbLocation.SelectedIndexChanged += new System.EventHandler(this.cmbLocation_SelectedIndexChanged);
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(439, 3);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(61, 16);
            this.label56.TabIndex = 504;
            this.label56.Text = "Location:";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label56.Visible = false;
            // 
            // listView4
            // 
            this.listView4.AllowSortByColumn = true;
            this.listView4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView4.FullRowSelect = true;
            this.listView4.GridLines = true;
            this.listView4.Location = new System.Drawing.Point(8, 49);
            this.listView4.Name = "listView4";
            this.listView4.Size = new System.Drawing.Size(976, 471);
            this.listView4.TabIndex = 81;
            this.listView4.UseCompatibleStateImageBehavior = false;
            this.listView4.View = System.Windows.Forms.View.Details;
            this.listView4.Visible = false;
            this.listView4.SelectedIndexChanged += new System.EventHandler(this.listView4_SelectedIndexChanged);
            // 
            // listView3
            // 
            this.listView3.AllowSortByColumn = true;
            this.listView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView3.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader17,
            this.columnHeader18});
            this.listView3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView3.FullRowSelect = true;
            this.listView3.GridLines = true;
            this.listView3.Location = new System.Drawing.Point(101, 49);
            this.listView3.MultiSelect = false;
            this.listView3.Name = "listView3";
            this.listView3.Size = new System.Drawing.Size(811, 471);
            this.listView3.TabIndex = 70;
            this.listView3.UseCompatibleStateImageBehavior = false;
            this.listView3.View = System.Windows.Forms.View.Details;
            this.listView3.Visible = false;
            this.listView3.DoubleClick += new System.EventHandler(this.listView3_DoubleClick);
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Date";
            this.columnHeader10.Width = 100;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Invoice";
            this.columnHeader11.Width = 160;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Patient";
            this.columnHeader12.Width = 260;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Pat Amount";
            this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader17.Width = 117;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Ins Amount";
            this.columnHeader18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader18.Width = 140;
            // 
            // listView2
            // 
            this.listView2.AllowSortByColumn = true;
            this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7});
            this.listView2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.Location = new System.Drawing.Point(176, 49);
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(632, 471);
            this.listView2.TabIndex = 68;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.DoubleClick += new System.EventHandler(this.listView2_DoubleClick);
            this.listView2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView2_MouseClick);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Status";
            this.columnHeader6.Width = 400;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Quantity";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader7.Width = 200;
            // 
            // listView1
            // 
            this.listView1.AllowSortByColumn = true;
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16});
            this.listView1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(8, 49);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(976, 471);
            this.listView1.TabIndex = 64;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Visible = false;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Create Date";
            this.columnHeader1.Width = 85;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Patient";
            this.columnHeader2.Width = 140;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Order Date";
            this.columnHeader3.Width = 80;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Due Date";
            this.columnHeader4.Width = 80;
            // 
            // columnHeader5
            // 
            this.columnHeader5.DisplayIndex = 9;
            this.columnHeader5.Text = "Prescription";
            this.columnHeader5.Width = 180;
            // 
            // columnHeader8
            // 
            this.columnHeader8.DisplayIndex = 7;
            this.columnHeader8.Text = "Manufacturer";
            this.columnHeader8.Width = 110;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Lab";
            this.columnHeader9.Width = 100;
            // 
            // columnHeader13
            // 
            this.columnHeader13.DisplayIndex = 10;
            this.columnHeader13.Text = "Quantity";
            this.columnHeader13.Width = 105;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Technician";
            // 
            // columnHeader15
            // 
            this.columnHeader15.DisplayIndex = 4;
            this.columnHeader15.Text = "Reorder Date";
            this.columnHeader15.Width = 90;
            // 
            // columnHeader16
            // 
            this.columnHeader16.DisplayIndex = 5;
            this.columnHeader16.Text = "Dispensed Date";
            this.columnHeader16.Width = 110;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(252, 24);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(144, 20);
            this.radioButton1.TabIndex = 505;
            this.radioButton1.Text = "Status Change View";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(252, 4);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(99, 20);
            this.radioButton2.TabIndex = 506;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "Normal View";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // salesOptionGB
            // 
            this.salesOptionGB.Controls.Add(this.radioButton5);
            this.salesOptionGB.Controls.Add(this.radioButton4);
            this.salesOptionGB.Controls.Add(this.radioButton3);
            this.salesOptionGB.Location = new System.Drawing.Point(229, 5);
            this.salesOptionGB.Name = "salesOptionGB";
            this.salesOptionGB.Size = new System.Drawing.Size(206, 39);
            this.salesOptionGB.TabIndex = 507;
            this.salesOptionGB.TabStop = false;
            this.salesOptionGB.Visible = false;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(147, 12);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(54, 20);
            this.radioButton5.TabIndex = 2;
            this.radioButton5.Text = "Misc";
            this.radioButton5.UseVisualStyleBackColor = true;
            this.radioButton5.CheckedChanged += new System.EventHandler(this.radioButton5_CheckedChanged);
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(64, 12);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(78, 20);
            this.radioButton4.TabIndex = 1;
            this.radioButton4.Text = "Contacts";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Checked = true;
            this.radioButton3.Location = new System.Drawing.Point(4, 12);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(53, 20);
            this.radioButton3.TabIndex = 0;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "Both";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // cmbLab
            // 
            this.cmbLab.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLab.Location = new System.Drawing.Point(41, 16);
            this.cmbLab.Name = "cmbLab";
            this.cmbLab.Size = new System.Drawing.Size(182, 24);
            this.cmbLab.TabIndex = 508;
            // 
            // lblLab
            // 
            this.lblLab.AutoSize = true;
            this.lblLab.Location = new System.Drawing.Point(8, 20);
            this.lblLab.Name = "lblLab";
            this.lblLab.Size = new System.Drawing.Size(33, 16);
            this.lblLab.TabIndex = 509;
            this.lblLab.Text = "Lab:";
            this.lblLab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Navy;
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(909, 1);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 24);
            this.btnRefresh.TabIndex = 510;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // repPage_cl
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(992, 534);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.lblLab);
            this.Controls.Add(this.cmbLab);
            this.Controls.Add(this.salesOptionGB);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.label56);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView4);
            this.Controls.Add(this.listView3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listView1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "repPage_cl";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Contact Orders Report";
            this.Load += new System.EventHandler(this.repPage_cl_Load);
            this.salesOptionGB.ResumeLayout(false);
            this.salesOptionGB.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Its meaning depends on what listView1 currently holds. For the order-based reports it
        /// opens the chosen order. For ContactSales, where listView1 lists UPC groups, it lists the
        /// matching transactions in listView3.
        /// </summary>
        private void listView1_DoubleClick(object sender, System.EventArgs e)
        {
            if (repType == typeCLReport.ContactOrders || repType == typeCLReport.ContactReOrders || repType == typeCLReport.ContactOrdersDispensed)
            {
                if (listView1.SelectedItems.Count < 1)
                    return;

                // Reads the two hidden sub-items 11 and 12 that the loaders append after the
                // visible columns, then opens printCLorder with its print button hidden.
                int coid = int.Parse(listView1.SelectedItems[0].SubItems[12].Text);
                int acctid = int.Parse(listView1.SelectedItems[0].SubItems[11].Text);
                printCLorder co = new printCLorder(admin, acctid, "", false, false, coid, 0, null, null);
                co.button1.Visible = false;
            }
            else
            {
                // The old listView3 audit wrapper is dropped before the list is cleared, so
                // printing or exporting a list that fills with no accounts logs nothing stale.
                alAddWrapListView3 = null;

                int locid = getLocationID();

                string acctNum = null;

                this.listView3.Items.Clear();

                // listView2_DoubleClick calls this method with the string "Unknown" as sender. In
                // that case acctNum stays null, and only transactions with no matching inventory
                // item (in_empid of -1) are listed. A normal double-click uses the selected row's
                // UPC text instead.
                if (!(sender is string))
                {
                    if (this.listView1.SelectedItems.Count < 1)
                        return;
                    acctNum = this.listView1.SelectedItems[0].SubItems[0].Text;
                }

                List<int> acctList = null;

                // in_empid values come from the latest ContactSales load. Each row keeps the
                // account id in hidden sub-item 5 for listView3_DoubleClick.
                for (int i = 0; i < t.Length; ++i)
                {
                    if (locid == 0 || locid == t[i].locid)
                    {
                        // Two cases produce identical rows. Unmatched transactions are taken only
                        // on the "Unknown" path. Matched transactions are taken only when their
                        // inventory item's UpcNum, as text, equals the selected UPC, for example
                        // "12345" against UpcNum 12345.
                        if ((t[i].in_empid == -1) && (acctNum == null))
                        {
                            string[] ary = new string[6];
                            ary[0] = NORMETOAdmin.displayDate(t[i].invoicedt);
                            ary[1] = t[i].invoiceid.ToString();
                            AuditLog_RecordAction.AddWrapper alAddWrap = null;
                            ary[2] = admin.getPatientName(t[i].acctid,out alAddWrap);
                            ary[3] = NORMETOAdmin.displayMoney(t[i].pat_bal);
                            ary[4] = NORMETOAdmin.displayMoney(t[i].ins_bal);
                            ary[5] = t[i].acctid.ToString();
                            this.listView3.Items.Add(new ListViewItem(ary));
                            if (t[i].acctid > 0)
                                ValneVo.Add<int>(ref acctList, t[i].acctid);
                        }
                        else if ((t[i].in_empid != -1) && string.Equals(conts[t[i].in_empid].UpcNum.ToString(), acctNum))
                        {
                            string[] ary = new string[6];
                            ary[0] = NORMETOAdmin.displayDate(t[i].invoicedt);
                            ary[1] = t[i].invoiceid.ToString();
                            AuditLog_RecordAction.AddWrapper alAddWrap = null;
                            ary[2] = admin.getPatientName(t[i].acctid,out alAddWrap);
                            ary[3] = NORMETOAdmin.displayMoney(t[i].pat_bal);
                            ary[4] = NORMETOAdmin.displayMoney(t[i].ins_bal);
                            ary[5] = t[i].acctid.ToString();
                            this.listView3.Items.Add(new ListViewItem(ary));
                            if (t[i].acctid > 0)
                                ValneVo.Add<int>(ref acctList, t[i].acctid);
                        }
                    }
                }

                #region Audit log
                // The audit entry is built only when some listed transaction had a positive
                // account id. Its wrapper is kept for later print or export of listView3.
                if (ValneVo.NotNullOrEmpty<int>(acctList))
                {
                    AuditLog_RecordAction alAddWrap = new AuditLog_RecordAction(0, acctList, false, null, null, "patients", 0L, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
                    alAddWrap.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.TransactionData });
                    alAddWrap.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                    alAddWrap.description = "Patient name and Transaction Data details";
                    alAddWrapListView3 = new AuditLog_RecordAction.AddWrapper(alAddWrap);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView3, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
                #endregion

                this.listView1.Visible = false;
                this.listView3.Visible = true;
                this.button2.Visible = true;
            }

        }

        /// <summary>
        /// Drills down from the listView2 summary into listView1. For ContactOrders, the chosen
        /// status row becomes a list of orders. For ContactSales, the chosen manufacturer row
        /// becomes per-UPC sales, or goes straight to transactions for "Unknown".
        /// </summary>
        private void listView2_DoubleClick(object sender, System.EventArgs e)
        {
            alAddWrapListView1 = null;
            this.listView2.Visible = false;
            this.listView1.Items.Clear();

            int locid = getLocationID();
            if (repType == typeCLReport.ContactOrders)
            {
                if (listView2.SelectedItems.Count < 1)
                    return;

                // Column 0 of the status summary holds the status name, or "ALL" for the total
                // row, which matches every order.
                string stat = this.listView2.SelectedItems[0].SubItems[0].Text;
                List<int> acctList = null;
                for (int i = 0; i < cos.Count; ++i)
                {
                    // Only location and status filter here. The row layout, including the hidden
                    // sub-items 11 and 12, matches the re-order loader so that
                    // listView1_DoubleClick can read either.
                    if ((locid == 0 || locid == cos[i].locid) &&
                        (string.Equals(stat, "ALL") || string.Equals(stat, cos[i].status)))
                    {

                        ContactOrder tempC = cos[i];
                        // The order's "page" value selects which "CL" element holds the
                        // prescription, for example page 2 reads CL2. It is searched with 1 for OD
                        // and 2 for OS, and a null result becomes "" so the column still reads
                        // "OD: OS:".
                        int page = CNIcomponent.getIntFromXML(cos[i].xml, "page");
                        string clID = "CL" + page;

                        string od_str_spectType = MedComp.findcl(CNIcomponent.getStrFromXML(cos[i].xml, clID), 1, null);
                        if (od_str_spectType == null)
                            od_str_spectType = "";
                        string os_str_spectType = MedComp.findcl(CNIcomponent.getStrFromXML(cos[i].xml, clID), 2, null);
                        if (os_str_spectType == null)
                            os_str_spectType = "";

                        string[] ary = new string[13];
                        ary[0] = NORMETOAdmin.displayDate(cos[i].createDT);
                        AuditLog_RecordAction.AddWrapper alAddWrap = null;
                        ary[1] = admin.getPatientName(cos[i].acctid,out alAddWrap);
                        ary[2] = NORMETOAdmin.displayDate(cos[i].orderDt);
                        ary[3] = NORMETOAdmin.displayDate(cos[i].dueDt);
                        ary[4] = "OD:" + od_str_spectType + " OS:" + os_str_spectType;
                        ary[5] = getMan(cos[i].xml);
                        ary[6] = getLab(cos[i].xml);

                        // Two box-type values, from getOrderBoxType(true) and
                        // getOrderBoxType(false), joined with a comma, are shown under the
                        // "Quantity" header.
                        ary[7] = cos[i].getOrderBoxType(true) + "," + cos[i].getOrderBoxType(false);

                        ary[8] = cos[i].getValue("p");

                        ary[9] = NORMETOAdmin.displayDate(cos[i].reorderDate);

                        DateTime? conOrderDispensedDate = cos[i].getDispensedDate();
                        ary[10] = NORMETOAdmin.displayDate(conOrderDispensedDate);

                        ary[11] = cos[i].fpid.ToString();
                        ary[12] = cos[i].acctid.ToString();
                        this.listView1.Items.Add(new ListViewItem(ary));
                        ValneVo.Add<int>(ref acctList, cos[i].acctid);
                    }
                }

                #region Audit log
                if (ValneVo.NotNullOrEmpty<int>(acctList))
                {
                    AuditLog_RecordAction al = new AuditLog_RecordAction(0, acctList, false, null, null, "patients", 0L, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
                    al.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.ContactLensOrder });
                    al.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                    al.description = "Patient name and Contact Lens Order";
                    alAddWrapListView1 = new AuditLog_RecordAction.AddWrapper(al);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
                #endregion
            }
            else
            {
                if (listView2.SelectedItems.Count < 1)
                    return;

                // Sub-item 2 is the Manufacturer column of the sales summary. "Unknown" is the
                // name carried by the fallback inventory item, so those transactions have no UPC
                // to group by and are listed directly.
                string man = this.listView2.SelectedItems[0].SubItems[2].Text;

                if (string.Equals(man, "Unknown")) { this.listView1.Items.Clear(); listView1_DoubleClick("Unknown", null); return; }

                // The designer's order columns are replaced with UPC sales columns for this
                // report, so column positions in listView1 differ between report types.
                this.listView1.Columns.Clear();
                this.listView1.Columns.Add("UPC", 100);
                this.listView1.Columns.Add("Sold", 70, HorizontalAlignment.Right);
                this.listView1.Columns.Add("Avail", 70, HorizontalAlignment.Right);
                this.listView1.Columns.Add("Series", 80);
                this.listView1.Columns.Add("Material", 100);
                this.listView1.Columns.Add("Name", 100);
                this.listView1.Columns.Add("PPrice", 80, HorizontalAlignment.Right);
                this.listView1.Columns.Add("LPrice", 80, HorizontalAlignment.Right);
                this.listView1.Columns.Add("SPrice", 80, HorizontalAlignment.Right);
                this.listView1.Columns.Add("Notes", 200);

                // Each element of a is a string[10] holding running totals as text. Money stays in
                // the raw long units until displayMoney formats it at the end.
                ArrayList a = new ArrayList();
                List<int> acctList = null;

                // Transactions with in_empid of -1 belong to "Unknown" and are skipped. The rest
                // are kept only when their item's "a" value equals the chosen manufacturer.
                for (int i = 0; i < t.Length; ++i)
                {
                    if (t[i].in_empid == -1)
                        continue;

                    InventoryClass inv = conts[t[i].in_empid];
                    string cname = conts[t[i].in_empid].getValue("a");
                    if (!string.Equals(cname, man))
                        continue;

                    bool found = false;

                    //Group the sold items of this manufacturer by UPC
                    for (int j = 0; j < a.Count; ++j)
                    {
                        string[] temp = (string[])a[j];

                        // Groups by UPC. For example, sales of 2 and 1 and a return of 1 for the
                        // same UPC give Sold = 2 + 1 - 1 = 2.
                        if (long.Parse(temp[0]) == inv.UpcNum)
                        {
                            temp[1] = (int.Parse(temp[1]) + t[i].Quantity * (t[i].isReturn() ? -1 : 1)).ToString();
                            temp[6] = (long.Parse(temp[6]) + inv.pprice * t[i].Quantity).ToString();
                            temp[7] = (long.Parse(temp[7]) + inv.bbprice * t[i].Quantity).ToString();
                            // Sale total is patient balance plus insurance balance, summed across
                            // every transaction for this UPC.
                            temp[8] = (long.Parse(temp[8]) + t[i].pat_bal + t[i].ins_bal).ToString();

                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        string[] temp = new string[10];
                        temp[0] = inv.UpcNum.ToString();
                        temp[1] = (t[i].Quantity * (t[i].isReturn() ? -1 : 1)).ToString();
                        // Available stock uses admin.locid, not the location chosen in
                        // cmbLocation.
                        temp[2] = inv.getQuant(admin.locid).ToString();
                        temp[3] = inv.getValue("b");
                        temp[4] = inv.getValue("e");
                        temp[5] = inv.name;
                        temp[6] = (inv.pprice * t[i].Quantity).ToString();
                        temp[7] = (inv.bbprice * t[i].Quantity).ToString();
                        temp[8] = (t[i].ins_bal + t[i].pat_bal).ToString();
                        temp[9] = inv.notes;
                        a.Add(temp);
                        ValneVo.Add<int>(ref acctList, t[i].acctid);
                    }
                }

                // Converts the text totals into display rows. Only the three money columns are
                // parsed and formatted.
                for (int i = 0; i < a.Count; ++i)
                {
                    string[] temp = (string[])a[i];
                    string[] ary = new string[10];
                    ary[0] = temp[0];
                    ary[1] = temp[1];
                    ary[2] = temp[2];
                    ary[3] = temp[3];
                    ary[4] = temp[4];
                    ary[5] = temp[5];
                    ary[6] = NORMETOAdmin.displayMoney(long.Parse(temp[6]));
                    ary[7] = NORMETOAdmin.displayMoney(long.Parse(temp[7]));
                    ary[8] = NORMETOAdmin.displayMoney(long.Parse(temp[8]));
                    ary[9] = temp[9];
                    this.listView1.Items.Add(new ListViewItem(ary));
                }

                #region Audit log
                if (ValneVo.NotNullOrEmpty<int>(acctList))
                {
                    AuditLog_RecordAction al = new AuditLog_RecordAction(0, acctList, false, null, null, "trans_data", 0L, null, NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
                    al.description = "Transaction Data";
                    alAddWrapListView1 = new AuditLog_RecordAction.AddWrapper(al);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
                #endregion
            }
            this.listView1.Visible = true;
            this.button2.Visible = true;
        }

        /// <summary>
        /// Opens the patient's main view at the chosen invoice. Hidden sub-item 5 holds the account
        /// id and column 1 the invoice number. Any exception, such as a cell that does not parse,
        /// is swallowed and nothing opens.
        /// </summary>
        private void listView3_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (this.listView3.SelectedItems.Count < 1)
                    return;

                int acctid = int.Parse(this.listView3.SelectedItems[0].SubItems[5].Text);
                int invoice_num = int.Parse(this.listView3.SelectedItems[0].SubItems[1].Text);
                admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Patient, acctid, invoice_num));
            }
            catch (Exception) { }
		}

        /// <summary>
        /// In Status Change View, selecting a row opens that patient's contact order screen, with
        /// the print button hidden, using the account id stored in slot statusDefs.Length+2.
        /// </summary>
        private void listView4_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.listView4.SelectedItems.Count < 1)
                    return;

                int acctid = int.Parse(this.listView4.SelectedItems[0].SubItems[statusDefs.Length+2].Text);
                printCLorder co = new printCLorder(admin, acctid, "", false, false, 0, 0, null, null);
                co.button1.Visible = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Rebuilds the report for the current report type, location and lab. It runs on Load and
        /// is called again by the pickers, the sales radio buttons and Refresh. It fetches data
        /// only into cached fields that are still null, then fills listView2 or listView1 and
        /// enables the controls.
        /// </summary>
        private void repPage_cl_Load(object sender, EventArgs e)
        {
            // The timestamp is refreshed on every run, so printed pages show when this data was
            // last built.
            this.report_ran = DateTime.Now;
            this.label1.Text = "Report ran at " + report_ran.ToString("MM/dd/yyyy hh:mm tt");

            int locid = getLocationID();
            // Checking Normal View unchecks Status Change View if it was on, and that handler then
            // hides listView4 before the lists are rebuilt.
            this.radioButton2.Checked = true;

            // Status definitions and the listView4 columns are built only once per form. The
            // columns are Patient, Current Status, then one per status, with the account id kept
            // past the last column.
            if (statusDefs == null)
            {
                this.statusDefs = admin.readCLOrderDefaults()[2];

                for (int i = 0; i < statusDefs.Length; ++i)
                {
                    if (statusDefs[i] == null)
                    {
                        statusDefs[i] = "";
                    }
                    // One leading asterisk is removed so that names compare equal to order
                    // statuses. For example, "*Ordered" becomes "Ordered".
                    if (statusDefs[i].StartsWith("*"))
                    {
                        statusDefs[i] = statusDefs[i].Substring(1);
                    }
                }

                this.listView4.Columns.Clear();
                this.listView4.Columns.Add("Patient", 200);
                this.listView4.Columns.Add("Current Status", 100);
                for (int i = 0; i < statusDefs.Length; ++i)
                    this.listView4.Columns.Add(statusDefs[i], 140);
            }


            // Counts orders per status. Known statuses keep their defined order and appear even
            // with a count of 0. Unknown statuses are appended as they are met. For example,
            // defaults {Ordered, Received} with orders Ordered, Ordered, Shipped give Ordered 2,
            // Received 0, Shipped 1, ALL 3.
            if (repType == typeCLReport.ContactOrders)
            {
                alAddWrapListView2 = null;
                this.listView2.Items.Clear();

                // cos is fetched only while null, so later reloads, including Refresh, reuse the
                // same orders for the original date range.
                if (cos == null)
                    cos = normeto.opti.utilities.NORMETOArray.ToList<ContactOrder>(admin.getContOrders(sdate, edate, out alAddWrapCos), true);

                List<string> names = new List<string>();
                List<int> counts = new List<int>();
                List<int> acctList = null;
                for (int i = 0; i < this.statusDefs.Length; ++i)
                {
                    names.Add(statusDefs[i]);
                    counts.Add(0);
                }

                for (int i = 0; i < cos.Count; ++i)
                {
                    int pos = -1;
                    // Lab index 0 ("ALL") passes every order. Otherwise the selected text must
                    // equal getLab, and the string cast makes == a value comparison.
                    if ((locid == 0 || cos[i].locid == locid)    &&
                        (cmbLab.SelectedIndex == 0 || (string) cmbLab.SelectedItem == getLab(cos[i].xml)))
                    {
                        for (int j = 0; j < names.Count; ++j)
                        {
                            if (string.Equals(cos[i].status, names[j]))
                            {
                                pos = j;
                                counts[j]++;
                                break;
                            }
                        }
                        // A status not present in the defaults gets its own row, starting at 1.
                        if (pos == -1)
                        {
                            names.Add(cos[i].status);
                            counts.Add(1);
                        }
                        if (cos[i].acctid > 0)
                            ValneVo.Add<int>(ref acctList, cos[i].acctid);
                    }
                }

                for (int i = 0; i < names.Count; ++i)
                {
                    string[] ch = { names[i], (counts[i]).ToString() };
                    this.listView2.Items.Add(new ListViewItem(ch));
                }

                int tot_count = 0;
                for (int i = 0; i < counts.Count; ++i)
                    tot_count += counts[i]; //Sum them up
                // The ALL row is the sum of every counted order. listView2_DoubleClick treats it
                // as "no status filter".
                string[] ary = { "ALL", tot_count.ToString() };
                this.listView2.Items.Add(new ListViewItem(ary));

                #region Audit log
                // Only orders with a positive account id are recorded for the audit entry.
                if (ValneVo.NotNullOrEmpty<int>(acctList))
                {
                    AuditLog_RecordAction al = new AuditLog_RecordAction(0, acctList, false, null, null, "contorders", 0L, null, NORMETOAdmin.DataType.ContactLensOrder, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
                    al.description = "Contact Lens Order status";
                    alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(al);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
                #endregion
            }
            else if (repType == typeCLReport.ContactReOrders || repType == typeCLReport.ContactOrdersDispensed)
            {

                alAddWrapListView1 = null;
                this.listView1.Items.Clear();

                #region Load contact orders
                // The first load for these report types fetches and prunes cos. Later reloads skip
                // this block and only re-filter by location and lab.
                if (cos == null)
                {
                    if (repType == typeCLReport.ContactReOrders)
                    {
                        cos = normeto.opti.utilities.NORMETOArray.ToList<ContactOrder>(admin.getContOrdersByReOrder(sdate, edate, out alAddWrapCos), true);

                        if (ValneVo.NotNullOrEmpty<ContactOrder>(cos))
                        {
                            //Loop through the contact Orders each item is a re order not a lab request
                            for (int i = cos.Count - 1; i >= 0; --i)
                            {
                                // Only orders whose "u" flag is true are kept. The loop runs
                                // backwards so that RemoveAt does not shift items that are still
                                // to be checked.
                                if (!CNIcomponent.getBoolFromXML(cos[i].xml, "u"))
                                    cos.RemoveAt(i); //Remove the contactOrder from the list
                            }
                        }
                    }
                    else
                    {
                        // Orders are fetched without a date range here, then kept only when their
                        // dispensed date falls inside sdate and edate.
                        cos = normeto.opti.utilities.NORMETOArray.ToList<ContactOrder>(admin.getContOrders(-4, out alAddWrapCos), true);
                        if (ValneVo.NotNullOrEmpty<ContactOrder>(cos))
                        {
                            // Both the range ends and the dispensed date are cut to midnight, so
                            // whole days are compared. For example, sdate 3/1 10:00 becomes 3/1
                            // 00:00 and a dispense at 3/1 15:30 becomes 3/1 00:00, which is kept.
                            // A dispense on edate's day is also kept.
                            DateTime? sdateWMinTime = null, edateWMaxTime = null; //The contact orders go to the minute, this goes to the second too...
                            if (sdate.HasValue) sdateWMinTime = new DateTime(sdate.Value.Year, sdate.Value.Month, sdate.Value.Day, 0, 0, 0);
                            if (edate.HasValue) edateWMaxTime = new DateTime(edate.Value.Year, edate.Value.Month, edate.Value.Day, 0, 0, 0);
                            for (int i = cos.Count - 1; i >= 0; --i)
                            {
                                DateTime? conOrderDispensedDate = cos[i].getDispensedDate();
                                if (conOrderDispensedDate.HasValue)
                                    conOrderDispensedDate = new DateTime(conOrderDispensedDate.Value.Year, conOrderDispensedDate.Value.Month, conOrderDispensedDate.Value.Day, 0, 0, 0);
                                // Orders with no dispensed date are always removed. A missing
                                // sdate or edate leaves that side of the range open.
                                if (!conOrderDispensedDate.HasValue ||
                                    (sdateWMinTime.HasValue && conOrderDispensedDate.Value < sdateWMinTime.Value) ||
                                    (edateWMaxTime.HasValue && conOrderDispensedDate.Value > edateWMaxTime.Value))
                                        cos.RemoveAt(i); //Not within the search range, remove this contactOrder!
                            }
                        }
                    }
                    
                }
                #endregion

                List<int> acctList = null;
                for (int i = 0; i < cos.Count; ++i)
                {
                    // Same location and lab filter as the status summary. Each row also carries
                    // fpid and account id in hidden sub-items 11 and 12 for listView1_DoubleClick.
                    if ((locid == 0 || cos[i].locid == locid) &&
                        ( cmbLab.SelectedIndex == 0 ||(string) cmbLab.SelectedItem == getLab(cos[i].xml)))
                    {
                        ContactOrder tempC = cos[i];
                        int page = CNIcomponent.getIntFromXML(cos[i].xml, "page");
                        string clID = "CL" + page;

                        string od_str_spectType = MedComp.findcl(CNIcomponent.getStrFromXML(cos[i].xml, clID), 1, null);
                        if (od_str_spectType == null)
                            od_str_spectType = "";
                        string os_str_spectType = MedComp.findcl(CNIcomponent.getStrFromXML(cos[i].xml, clID), 2, null);
                        if (os_str_spectType == null)
                            os_str_spectType = "";

                        string[] ary = new string[13];
                        ary[0] = NORMETOAdmin.displayDate(cos[i].createDT);
                        AuditLog_RecordAction.AddWrapper alAddWrap = null;
                        ary[1] = admin.getPatientName(cos[i].acctid,out alAddWrap);
                        ary[2] = NORMETOAdmin.displayDate(cos[i].orderDt);
                        ary[3] = NORMETOAdmin.displayDate(cos[i].dueDt);
                        ary[4] = "OD:" + od_str_spectType + " OS:" + os_str_spectType;
                        ary[5] = getMan(cos[i].xml);
                        ary[6] = getLab(cos[i].xml);


                        ary[7] = cos[i].getOrderBoxType(true) + "," + cos[i].getOrderBoxType(false);

                        ary[8] = cos[i].getValue("p");

                        ary[9] = NORMETOAdmin.displayDate(cos[i].reorderDate);

                        DateTime? conOrderDispensedDate = cos[i].getDispensedDate();

                        ary[10] = NORMETOAdmin.displayDate(conOrderDispensedDate);

                        ary[11] = cos[i].fpid.ToString();
                        ary[12] = cos[i].acctid.ToString();
                        this.listView1.Items.Add(new ListViewItem(ary));
	                    this.listView1.Refresh();
                        if (cos[i].acctid > 0)
                            ValneVo.Add<int>(ref acctList, cos[i].acctid);
                    }
                }

                #region Audit log
                if (ValneVo.NotNullOrEmpty<int>(acctList))
                {
                    AuditLog_RecordAction al = new AuditLog_RecordAction(0, acctList, false, null, null, "patients", 0L, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
                    al.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.ContactLensOrder });
                    al.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                    al.description = "Patient name and Contact Lens Order";
                    alAddWrapListView1 = new AuditLog_RecordAction.AddWrapper(al);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
                #endregion
            }
            else if (repType == typeCLReport.ContactSales)
            {
                // Sales by manufacturer: matches each transaction to an inventory item through the
                // UPC in its text, then sums quantity, cost and sale amounts per manufacturer name
                // into listView2.
                alAddWrapListView2 = null;
                this.salesOptionGB.Visible = true;

                // Both is chosen when radioButton3 is checked, Contacts when radioButton4 is
                // checked, and Misc otherwise.
                salesOptions kiosk = radioButton3.Checked ? salesOptions.Both : (radioButton4.Checked ? salesOptions.Contacts : salesOptions.Misc);

                this.listView2.Items.Clear();

                ArrayList man = new ArrayList();

                // Inventory is fetched on every run, but transactions only while t is null, so
                // in_empid indexes always refer to the array fetched in this run.
                conts = admin.getAllInventoryItems(InventoryItemType.Contact);

                if (t == null)
                {
                    t = admin.getContactTrans(sdate, edate, out alAddWrapT);
                }

                // listView2's designer status columns are replaced and the list is widened for the
                // six sales columns.
                this.listView2.Columns.Clear();
                this.listView2.Columns.Add("Quant Sold", 120, HorizontalAlignment.Right);
                this.listView2.Columns.Add("Quant Avail", 120, HorizontalAlignment.Right);
                this.listView2.Columns.Add("Manufacturer", 300);
                this.listView2.Columns.Add("Purchase Price", 120, HorizontalAlignment.Right);
                this.listView2.Columns.Add("Sale Price", 120, HorizontalAlignment.Right);
                this.listView2.Columns.Add("Profit", 120, HorizontalAlignment.Right);

                this.listView2.Location = new Point(10, this.listView2.Location.Y);
                this.listView2.Size = new Size(920, this.listView2.Size.Height);

                // Fallback item for transactions with no UPC match. Its "a" value "Unknown"
                // becomes the manufacturer name, and its type None lets the Contacts option skip
                // it.
                InventoryClass temp_inv = new InventoryClass(0, 0, 0, "<a>Unknown</a><p>Not found in inventory</p>", InventoryItemType.None);
	            List<int> acctList = null;
                for (int i = 0; i < t.Length; ++i)
                {
                    // Transactions outside the selected location are skipped before in_empid is
                    // reset, so their earlier in_empid value is left unchanged.
                    if (locid != 0 && t[i].locid != locid)
                        continue;
                    string trans_xml = t[i].getValue("a");
                    // Reset first so that an index from an earlier run never survives a failed
                    // match.
                    t[i].in_empid = -1;
                    // The UPC is the text after "UPC:" up to the next space or the end. For
                    // example, "Lens UPC:12345 box" yields "12345", and an item with UpcNum 12345
                    // gives in_empid its index in conts.
                    int upc_pos = trans_xml.IndexOf("UPC:");

                    InventoryClass inv = null;
                     long upc = -1;

                    if (upc_pos != -1) //We found a UPC number, page that UPC number and get the item
                    {
                        try
                        {
                            int upc_end = trans_xml.IndexOf(' ', upc_pos + 4);
                            if (upc_end == -1)
                                upc_end = trans_xml.Length;
                            // TryParse leaves inv null on non-numeric text, so the transaction
                            // falls back to Unknown. The catch covers any other failure from the
                            // substring work.
                            if (long.TryParse(trans_xml.Substring(upc_pos + 4, upc_end-upc_pos-4), out upc))
                            {

                                for (int j = 0; j < conts.Length; j++)
                                {
                                    if (conts[j].UpcNum == upc)
                                    {
                                        t[i].in_empid = j;
                                        inv = conts[j];
                                        break;
                                    }
                                }
                            }

                        } catch (Exception){} //It wasn't a number...
                    }

                    if (inv == null)
                    {
                        t[i].in_empid = -1;
                        inv = temp_inv; //Unknown item..
                    }

                    // Contacts skips Unknown transactions and Misc skips Frame items. Both keeps
                    // everything.
                    if ((
                            (kiosk == repPage_cl.salesOptions.Contacts
                            && inv.itemType == InventoryItemType.None
                            )
                            )
                            ||
                            (
                            kiosk == repPage_cl.salesOptions.Misc && 
                            inv.itemType == InventoryItemType.Frame
                            )
                            )
                    { continue; }


                    // Groups by the item's "a" value as the manufacturer name. Each entry holds
                    // sold, available, name, purchase total, sale total and profit, all as text.
                    bool found = false;
                    string cname = inv.getValue("a");
                    for (int j = 0; j < man.Count; ++j)
                    {
                        string[] temp = (string[])man[j];

                        if (string.Equals(temp[2], cname))
                        {
                            // For a later transaction of the same manufacturer, sold is adjusted
                            // by quantity, signed negative for returns. For example, after a first
                            // sale of qty 2 at pprice 1000 and 3000 paid, a second of qty 1 at
                            // pprice 1000 and 1500 paid gives cost 3000, sale 4500 and profit
                            // 1500.
                            temp[0] = (int.Parse(temp[0]) + t[i].Quantity * (t[i].isReturn() ? -1 : 1)).ToString();
                            temp[3] = (long.Parse(temp[3]) + inv.pprice * t[i].Quantity).ToString();
                            temp[4] = (long.Parse(temp[4]) + t[i].pat_bal + t[i].ins_bal).ToString();
                            temp[5] = (long.Parse(temp[4]) - long.Parse(temp[3])).ToString();

                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        string[] temp = new string[6];
                        temp[0] = (t[i].Quantity * (t[i].isReturn() ? -1 : 1)).ToString();
                        temp[1] = inv.getQuant(locid).ToString();
                        temp[2] = cname;
                        temp[3] = (inv.pprice * t[i].Quantity).ToString();
                        temp[4] = (t[i].pat_bal + t[i].ins_bal).ToString();
                        // The first transaction for a manufacturer sets profit to the item's
                        // sprice minus pprice. Each later match recomputes it as sale total minus
                        // purchase total.
                        temp[5] = (inv.sprice - inv.pprice).ToString(); 
                        man.Add(temp);
                        if (t[i].acctid > 0)
                            ValneVo.Add<int>(ref acctList, t[i].acctid);
                    }
                }

                for (int i = 0; i < man.Count; ++i)
                {
                    string[] temp = (string[])man[i];
                    string[] ary = new string[6];
                    ary[0] = temp[0];
                    // The displayed availability is recomputed by getQuantAvail at admin.locid.
                    // The value stored in temp[1] is not shown.
                    ary[1] = getQuantAvail(admin.locid, temp[2]);
                    ary[2] = temp[2];
                    ary[3] = NORMETOAdmin.displayMoney(long.Parse(temp[3]));
                    ary[4] = NORMETOAdmin.displayMoney(long.Parse(temp[4]));
                    ary[5] = NORMETOAdmin.displayMoney(long.Parse(temp[5]));
                    this.listView2.Items.Add(new ListViewItem(ary));
                }

                #region Audit log
                if (ValneVo.NotNullOrEmpty<int>(acctList))
                {
                    AuditLog_RecordAction al = new AuditLog_RecordAction(0, acctList, false, null, null, "trans_data", 0L, null, NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
                    al.description = "Transaction Data";
                    alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(al);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
                #endregion
            }
            // Re-order and dispensed reports open straight on the detail list. The order-status
            // and sales reports open on the listView2 summary, and any drill-down is reset.
            if (repType == typeCLReport.ContactReOrders || repType == typeCLReport.ContactOrdersDispensed)
            {

                this.listView1.Visible = true;
                this.listView2.Visible = false;
                this.listView3.Visible = false;
                this.listView4.Visible = false;

            }
            else
            {

                this.listView1.Visible = false;
                this.listView3.Visible = false;
                this.listView4.Visible = false;
                this.listView2.Visible = true;
            }
            // Back is hidden because each reload starts at the top level. Print, export and the
            // location picker become usable once the first load has finished.
            button2.Visible = false;
            button1.Enabled = true;
            button4.Enabled = true;
            cmbLocation.Enabled = true;

        }

        /// <summary>
        /// Sums stock at the given location over every inventory item whose manufacturer field
        /// equals the name. A name with no such item, such as "Unknown", yields "0".
        /// </summary>
        private string getQuantAvail(int locid, String man)
        {
            int quant = 0;
            for (int k = 0; k < conts.Length; k++)
            {
                if (string.Equals(conts[k].manufacturer, man))
                    quant += conts[k].getQuant(locid);
            }

            return quant.ToString();
        }

        /// <summary>
        /// Status Change View: for each order in the current location, shows the patient, the
        /// current status and, for each defined status, the time of the first matching log entry.
        /// The list is brought in front of listView2, which stays visible.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            alAddWrapListView4 = null;
            if (this.radioButton1.Checked)
            {
                // The log is fetched once for the report's date range. If the fetch returns null,
                // the view shows an empty list.
                if (flog == null) flog = admin.getContactLog(sdate, edate, out alAddWrapFlog);
                this.listView4.Items.Clear();

                int locid = getLocationID();
                List<int> acctList = null;
                if (flog != null)
                {
                // cos is filled by the ContactOrders load, the only report type that shows this
                // radio button.
                for (int j = 0; j < cos.Count; j++)
                {
                    if (locid == 0 || locid == cos[j].locid)
                    {
                        // The row has statusDefs.Length + 3 slots: patient, current status, one
                        // slot per status, and the account id last for
                        // listView4_SelectedIndexChanged.
                        string[] ary = new string[statusDefs.Length + 3];
                        AuditLog_RecordAction.AddWrapper alAddWrap = null;
                        ary[0] = admin.getPatientName(cos[j].acctid,out alAddWrap); //Patient name
                        ary[1] = cos[j].status; //current status
                        ary[statusDefs.Length + 2] = cos[j].acctid.ToString();

                        for (int k = 0; k < statusDefs.Length; k++)
                        {
                            ary[k + 2] = ""; //Fill it with nothingness first
                            // An entry matches when it has the same account and fpid and is either
                            // type 0 while this column is the order's current status, or type 3
                            // with notes ending in this column's status name. The first match
                            // wins, and the cell otherwise stays "".
                            for (int p = 0; p < flog.Length; p++)
                            {
                                //Loop through to find a log entry for the corresponding event
                                if (flog[p].acctid == cos[j].acctid &&
                                    cos[j].fpid == flog[p].fpid &&
                                    ((flog[p].type == 0 && string.Equals(statusDefs[k], cos[j].status)) || (flog[p].type == 3 && flog[p].notes.EndsWith(statusDefs[k]))))
                                {
                                    ary[k + 2] = NORMETOAdmin.displayDate(flog[p].day) + " " + NORMETOAdmin.displayTime(flog[p].dtime);
                                    break;
                                }
                            }
                        }

                        this.listView4.Items.Add(new ListViewItem(ary));
                        if (cos[j].acctid > 0)
                            ValneVo.Add<int>(ref acctList, cos[j].acctid);
                    }
                }
                }

                #region Audit log
                if (ValneVo.NotNullOrEmpty<int>(acctList))
                {
                    AuditLog_RecordAction al = new AuditLog_RecordAction(0, acctList, false, null, null, "patients", 0L, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
                    al.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.TransactionData });
                    al.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                    al.description = "Patient name and Transaction Data";
                    alAddWrapListView4 = new AuditLog_RecordAction.AddWrapper(al);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView4, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
                #endregion

                // Brought to the front so it covers listView2, which is still visible underneath.
                // Unchecking the view only hides listView4 again.
                this.listView4.Visible = true;
                this.listView4.BringToFront();
            }
            else
                this.listView4.Visible = false;
        }

        /// <summary>
        /// Each sales option reloads only when it becomes checked. Switching options also fires
        /// CheckedChanged on the button being unchecked, which must not trigger a second reload.
        /// </summary>
        private void radioButton4_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton4.Checked) repPage_cl_Load(null, null);
        }

        private void radioButton5_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton5.Checked) repPage_cl_Load(null, null);
        }

        private void radioButton3_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton3.Checked) repPage_cl_Load(null, null);
        }

        /// <summary>
        /// Creates one printCLorder for each given order's account, passing true in the fifth
        /// argument, where the double-click paths pass false, and order id 0.
        /// </summary>
        private void printAllOfEm(List<ContactOrder> contactOrders)
        {
            for (int i = 0; i < contactOrders.Count; i++)
            {
                printCLorder co = new printCLorder(admin, contactOrders[i].acctid, "", false, true, 0, 0, null, null);
            }
        }

        /// <summary>
        /// A right-click on a row of the order-status summary offers to print every cached order
        /// whose status equals that row's name. The click must fall inside the focused row's
        /// bounds.
        /// </summary>
        private void listView2_MouseClick(object sender, MouseEventArgs e)
        {
            if (repType == typeCLReport.ContactOrders)
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (listView2.FocusedItem != null && listView2.FocusedItem.Bounds.Contains(e.Location) == true)
                    {
                        if (MessageBox.Show("Would you like to print all contact orders within this category?", "Print All Contact Orders?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // FindAll searches the whole cached cos list by status text.
                            printAllOfEm(this.cos.FindAll(order => order.status.Equals(this.listView2.FocusedItem.SubItems[0].Text)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refills the location and lab pickers before reloading. Cached orders, transactions, log
        /// and status definitions are not cleared, so the reload re-filters existing data, and only
        /// sales inventory is fetched again.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (admin.multiLocation)
                admin.setLocs(this.cmbLocation, true, false);
            if (repType != typeCLReport.ContactSales)
                loadUpLabs();
            repPage_cl_Load(null, null);
        }


    }
}
