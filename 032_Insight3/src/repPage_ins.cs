/*
 * Shows an insurance receivable report in a form with two lists, lets the user filter and print
 * it, and builds a status listing by invoice. Either constructor starts a BackgroundWorker through
 * run or run2; progChanged fills the insurance combo and the progress label, and workCompleted or
 * workCompleted2 copies the prepared rows from al into listView1 and wires the filter events. Each
 * row in al carries a TagWrapper with per-location, per-insurance balances, and redrawCheckBox
 * rebuilds listView1 from those rows for the chosen insurance, location and past-due buckets or
 * custom date range. Printing, printing to file and the Print Status worker all read the rows
 * currently in listView1, and most actions also record audit wrappers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Windows.Forms;

using System.Text;
using normeto.libs;
using normeto.opti.utilities;




namespace Insight3
{
	public partial class repPage_ins : System.Windows.Forms.Form {
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private normeto.libs.NORMETOListView listView1;

		/// <summary>
		/// Account id that the listView2 double-click handler passes to the billing page and to the
		/// demographics view.
		/// </summary>
		public int acctid;
        private ArrayList al;
        /// <summary>
        /// Sort direction shared by both lists; columnClick and columnClick2 flip it when the same
        /// column is clicked twice in a row.
        /// </summary>
        public bool ascend;
        /// <summary>
        /// Set only by the dated constructor; getPastDue measures age from this date instead of
        /// today when it has a value.
        /// </summary>
        private DateTime? asOfDate;
		private Button button1;
        private Button button2;
		private Button button3;
        private Button button4;
        private Button button5;
		public BackgroundWorker bw;
		private CheckBox checkBox4;
		private CheckBox checkBox5;
		private CheckBox checkBox6;
		private CheckBox checkBox7;
		private CheckBox checkBox8;
		private CheckBox checkBox1;
		private ColumnHeader columnHeader10;
		private ColumnHeader columnHeader12;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader8;
		private ColumnHeader columnHeader9;
		private ColumnHeader columnHeader11;
        private ComboBox comboBox1;
        private IContainer components;
        /// <summary>
        /// Invoices per patient, indexed by the same number that is stored in column 7 of each
        /// report row and used to index ps.
        /// </summary>
        public List<Invoice>[] data;
		private GroupBox groupBox4;
		public Insurance[] @in;
		private Label label1;
		private Label label43;
		private normeto.libs.NORMETOListView listView2;
		private Label label2;
        public Label lblLoc;
        private ComboBox cmbLocation;
		private Label label7;
        private normeto.libs.NORMETOAdmin admin;
		public string name;
		/// <summary>
		/// Set while checkBox4 changes the other bucket boxes, so each box's CheckedChanged does
		/// not trigger its own redrawCheckBox pass.
		/// </summary>
		public bool noshow;
		/// <summary>
		/// Index of the last clicked column, starting at -1 so the first click on any column keeps
		/// ascending order.
		/// </summary>
		public int pop_up;
		private ProgressBar progressBar1;
		public Patient[] ps;
		/// <summary>
		/// Captured when run or run2 starts, so the "Report ran at" label shows when the gathering
		/// began, not when it finished.
		/// </summary>
		public DateTime report_ran;
        GroupBox groupBox1;
        RadioButton radioDemo;
        RadioButton radioNormal;
        private DateTimePicker dateTimePicker2;
        private DateTimePicker dateTimePicker1;
        private Button button17;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeaderClaimStatus;
        private RadioButton radioNotes;
        private CheckBox chkDisplayNotes;
        private TextBox textBox1;

        /// <summary>
        /// Audit wrapper for the loaded report data; redrawCheckBox clones it to log only the
        /// accounts that are actually displayed.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapAl;

        /// <summary>
        /// Audit wrappers for whatever listView1 shows at the moment; redrawCheckBox resets it, and
        /// printing and printing to file pass it on.
        /// </summary>
        private List<AuditLog_RecordAction.AddWrapper> alAddWrapListListView1;
        private AuditLog_RecordAction.AddWrapper alAddWrapListView2;

		/// <summary>
		/// Builds the form, shows it before the data is loaded so the progress bar is visible, and
		/// starts run. Only listView1 sorts on column click with this constructor.
		/// </summary>
		public repPage_ins(NORMETOAdmin _admin) {
			//
			// Required for Windows Form Designer support
			//
            components = null;
            pop_up = -1;
            ascend = true;

            this.admin = _admin;
			InitializeComponent();

			
			
            // Applies the application's colour scheme to this form and its controls after the
            // designer has created them.
            CrystalGUI.updateGUIcolors(this);


            
            listView1.ColumnClick += new ColumnClickEventHandler(columnClick);
			
			this.Show();
            
            run();
        }//


        /// <summary>
        /// Dated variant: stores the as-of date before InitializeComponent, adds it to the title,
        /// enables sorting in both lists and starts run2 instead of run.
        /// </summary>
        public repPage_ins(NORMETOAdmin _admin, DateTime date)
        {
            //
            // Required for Windows Form Designer support
            //
            components = null;
            pop_up = -1;
            ascend = true;

            this.admin = _admin;
            
            asOfDate = date;
            InitializeComponent();

            // Always true here because the parameter is a non-nullable DateTime; the title suffix
            // is therefore always added.
            if(asOfDate != null)
                Text += " As of Date " + NORMETOAdmin.displayDate(date);

            listView1.ColumnClick += new ColumnClickEventHandler(columnClick);
            listView2.ColumnClick += new ColumnClickEventHandler(columnClick2);
            
            Show();

            
            run2();
        }

        /// <summary>
        /// Adds a left-aligned column to listView1 by delegating to the three-argument overload.
        /// </summary>
        private void addColumnHeader(String text, int size)
        {
            addColumnHeader(text, size, true);
        }//

        /// <summary>
        /// Appends a column to listView1, right-aligned when alignL is false, as used for money
        /// columns.
        /// </summary>
        private void addColumnHeader(String text, int size, bool alignL)
        {
            HorizontalAlignment ha = HorizontalAlignment.Left;
            if (!alignL)
            {
                ha = HorizontalAlignment.Right;
            }

            listView1.Columns.Add(text, size, ha);
        }//

        /// <summary>
        /// Adapts a charge Trans to the general addIns overload using its void flag, location,
        /// insurance and insurance balance.
        /// </summary>
        private bool addIns(List<InsBalanceHelp> list, Trans t)
        {
            return addIns(list, t.isVoid(), t.locid, t.insid, t.ins_bal);
        }//
        
        /// <summary>
        /// Adapts a payment TransP to the general addIns overload in the same way as the Trans
        /// version.
        /// </summary>
        private bool addIns(List<InsBalanceHelp> list, TransP t)
        {
            return addIns(list, t.isVoided(), t.locid, t.insid, t.ins_bal);
        }//

        /// <summary>
        /// Merges one insurance balance into list, keyed by insurance id and location id, and
        /// returns true when the list ends up empty. A voided entry changes nothing. A matching
        /// entry is added to and removed if it reaches zero; otherwise a new entry is appended.
        /// Example: list holds (loc 1, ins 5, 100) and (loc 2, ins 5, -100) comes in; no loc 2
        /// entry matches, so it is appended, and with multiLocation the ins 5 total of 0 removes
        /// both, returning true.
        /// </summary>
        private bool addIns(List<InsBalanceHelp> list, bool voided, int locid, int insid, long ins_bal)
        {
            bool again = false;
            // Setting again for a void makes the append step below skip it, so voided amounts
            // never enter the list.
            if (voided)
            {
                again = true;
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    InsBalanceHelp ibh = list[i];
                    if (ibh.insid == insid && ibh.locid == locid)
                    {
                        ibh.ins_bal += ins_bal;
                        // Dropping zeroed entries keeps the list limited to open balances, which
                        // the empty-list return value relies on.
                        if (ibh.ins_bal == 0)
                        {
                            list.Remove(ibh);
                        }
                        again = true;
                        break;
                    }
                }
            }
            
            if (!again)
            {
                list.Add(new InsBalanceHelp(locid, insid, ins_bal));
                
            }

            
            //Add only if they have no other location.
            if (admin.multiLocation)
            {
                // Sums the balance of this insurance across every location, so a balance moved
                // between locations that nets to zero is cleared.
                ins_bal = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].insid == insid)
                    {
                        ins_bal += list[i].ins_bal;
                    }
                }

                //If the ins_bal is 0, remove all other items.
                if (ins_bal == 0)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].insid == insid)
                        {
                            // Stepping i back after RemoveAt keeps the next element, which shifted
                            // into slot i, from being skipped.
                            list.RemoveAt(i);
                            --i;
                        }
                    }
                }
            }

            return list.Count == 0;
        }//

        /// <summary>
        /// Prints the visible list through a CNIPrinter, with a temporary totals row on listView1,
        /// a title, the run-time label and a page-count label. The totals row is removed on every
        /// exit path, including when no printer settings are returned.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Seven cells, so the amount total from textBox1 lands in the Amount column (index 6)
            // of listView1.
            ListViewItem totals = new ListViewItem(new string[7] { "", "", "Totals", "", "", "", textBox1.Text });
            try
            {
                this.AutoScrollPosition = new System.Drawing.Point(0, 0);
                PrintDocument pd = new PrintDocument();
                PrintPreviewDialog ppd = new PrintPreviewDialog();
                Callaren.CNIPrinter printer = new Callaren.CNIPrinter((Form)null, 0.82f);
                Label title = new Label();
                List<AuditLog_RecordAction.AddWrapper> alAddWrapPrint = null;
                if (listView1.Visible)
                {
                    ValneVo.AddRange(ref alAddWrapPrint, alAddWrapListListView1);
                    listView1.Items.Add(totals);
                    title.Text = "Insurance Receivable Report for " + comboBox1.Text;
                    printer.ct.Add(listView1);
                    // Columns beyond the designer's eight slots, such as those added by
                    // chkDisplayNotes, switch the page to landscape.
                    if (listView1.Columns.Count > 8)
                        printer.landscape = true;
                }
                else
                {
                    ValneVo.Add(ref alAddWrapPrint, alAddWrapListView2);
                    printer.ct.Add(listView2);
                }
                printer.ct.Add(label2);
                title.Location = new System.Drawing.Point(450, 40);
                title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                title.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 18f);
                printer.ct.Add(title);

                Label pagesLabel = new Label();
                pagesLabel.Location = new System.Drawing.Point(250, 60);
                pagesLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                pagesLabel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 10f);
                int pages = 1;
                // Counts listView1's rows, including the totals row when listView1 is printed.
                // Example with 100 rows: portrait gives (100-47)/49+2 = 3 pages and landscape
                // (100-38)/42+2 = 3; 47 rows or fewer give 1 page.
                int count = listView1.Items.Count;
                if (count > 47)
                {
                    if (printer.landscape)
                        pages = (count - 38) / 42 + 2;
                    else
                        pages = (count - 47) / 49 + 2;
                }
                pagesLabel.Text = "(number of pages: " + pages + ")";
                printer.ct.Add(pagesLabel);

                PrinterSettings settings = admin.getPrinterSettings();
                if (settings == null)
                {
                    listView1.Items.Remove(totals);
                    return;
                }

                // Logs the print only after printer settings were obtained, so a cancelled
                // settings choice records nothing.
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPrint, NORMETOAdmin.DataActionType.PRINTING, "Printing", "to page");
                pd.PrinterSettings = settings;
                pd.PrintPage += new PrintPageEventHandler(printer.print_PrintPage);
                pd.DefaultPageSettings = settings.DefaultPageSettings;
                if (printer.landscape)
                    pd.DefaultPageSettings.Landscape = true;
                ppd.Document = pd;
                ppd.FormBorderStyle = FormBorderStyle.Fixed3D;
                ppd.SetBounds(20, 20, this.Width, this.Height);
                // Called right before the preview or print, which is when the print handler starts
                // running.
                Callaren.CNIPrinter.FixFPU();
                if (admin.getPrintPreview())
                    ppd.ShowDialog();
                else
                    pd.Print();
            }
            catch (InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception) { }
            listView1.Items.Remove(totals);
        }//

        /// <summary>
        /// Keeps Print to File, Mass Insurance Check and Print Status enabled exactly when Print
        /// is, which workCompleted turns on once data has loaded.
        /// </summary>
        private void button1_EnabledChanged(object sender, EventArgs e)
        {
            button3.Enabled = button1.Enabled;
            button4.Enabled = button1.Enabled;
            button5.Enabled = button1.Enabled;
        }//

        /// <summary>
        /// Returns from the detail list to the summary list and shows the total box and print
        /// button again; redrawCheckBox also calls it after every refresh.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            textBox1.Visible = true;
            button1.Visible = true;
            listView2.Visible = false;
            listView1.Visible = true;
            button2.Visible = false;
        }//

        /// <summary>
        /// Writes the visible list to a file together with the audit wrappers for that list.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (listView1.Visible)
                Utilities2.printToFile(listView1, "INSpastdue", (AuditLog_RecordAction.AddWrapper)null, alAddWrapListListView1);
            else
                Utilities2.printToFile(listView2, "INSpastdue", (AuditLog_RecordAction.AddWrapper)null, alAddWrapListView2);
        }//

        /// <summary>
        /// Opens the mass insurance check form for the selected insurance, or insid 0 when the "All
        /// Insurances" string entry is selected. switchToBillingInvoice is passed as the callback
        /// for opening an invoice.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            int insid = 0;
            try
            {
                if (comboBox1.SelectedItem is Insurance)
                {
                    Insurance ins = (Insurance)comboBox1.SelectedItem;
                    insid = ins.insid;
                }
            }
            catch (Exception) { }
            new Callaren.repPage_ins_mp(admin, ps, @in, data, insid, admin.getPrintPreview(), admin.getSelectPrint(), new EventHandler(switchToBillingInvoice));
        }//

        /// <summary>
        /// The "all" box checks every bucket and locks them, or unlocks them all checked. noshow
        /// suppresses the five per-box redraws so the list is rebuilt once at the end.
        /// </summary>
        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            bool all = checkBox4.Checked;
            noshow = true;
            checkBox5.Checked = all;
            checkBox5.Enabled = !all;
            checkBox6.Checked = all;
            checkBox6.Enabled = !all;
            checkBox7.Checked = all;
            checkBox7.Enabled = !all;
            checkBox8.Checked = all;
            checkBox8.Enabled = !all;
            checkBox1.Checked = all;
            checkBox1.Enabled = !all;
            noshow = false;
            redrawCheckBox(null, null);
        }//

        /// <summary>
        /// Resets listView1 to an empty, column-less list and brings it in front of listView2.
        /// </summary>
        private void clear()
        {
            listView1.Visible = true;
            button2.Visible = true;
            listView1.Columns.Clear();
            listView1.Items.Clear();
            listView1.BringToFront();
        }//

        /// <summary>
        /// Sorts listView1 by the clicked column; a second click on the same column reverses the
        /// order. pop_up and ascend are shared with columnClick2.
        /// </summary>
        private void columnClick(object sender, ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
            {
                ascend = !ascend;
            }
            pop_up = e.Column;
            listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }//

        private void columnClick2(object sender, ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
            {
                ascend = !ascend;
            }
            pop_up = e.Column;
            listView2.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }//

        /// <summary>
        /// Builds one line per invoice in data[num] with its service date, invoice number and
        /// notes, each followed by that invoice's claim notes.
        /// </summary>
        private string getInvoiceNotes(int num)
        {
            List<Invoice> invs = data[num];
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < invs.Count; i++)
            {
                sb.Append("Date of Service: " + NORMETOAdmin.displayDate(invs[i].date) + "             Invoice: " + invs[i].invoice.ToString())
                    .Append(!string.IsNullOrEmpty(invs[i].getNotes()) ? " : " + invs[i].getNotes() : "")
                    .AppendLine();
                sb.Append(getClaimNotes(invs[i].invoice));
                sb.AppendLine();
            }
            return sb.ToString();
        }//

        /// <summary>
        /// Collects the non-empty claim notes from each HCFA record of the invoice as tab,
        /// insurance name, colon and notes, all on one line; returns an empty string when there are
        /// none.
        /// </summary>
        private string getClaimNotes(int invoiceid)
        {
            AuditLog_RecordAction.AddWrapper alAddWrapHcfa = null;
            StringBuilder sb = new StringBuilder();
            HCFA_data[] hcfaData = admin.getHCFA_data(invoiceid, ref alAddWrapHcfa);
            if (hcfaData != null)
            {
                for (int i = 0; i < hcfaData.Length; i++)
                {
                    string notes = hcfaData[i].getClaimNotes();
                    if (!string.IsNullOrEmpty(notes))
                        sb.Append('\t').Append(getInsName(hcfaData[i].insid)).Append(':').Append(notes);
                }
            }
            return sb.ToString();
        }//

        /// <summary>
        /// Cancels a running gather worker before disposing the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (bw != null && bw.IsBusy)
            {
                bw.CancelAsync();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }//

		#region Windows Form Designer generated code
        /// <summary>
        /// Designer layout: Print and the buttons tied to it start disabled, the bucket boxes start
        /// checked and disabled under "all", and listView2 and the date pickers start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_ins));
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
            this.button1.Location = new System.Drawing.Point(876, 8);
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
            this.label43.Location = new System.Drawing.Point(16, 33);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(634, 48);
            this.label43.TabIndex = 63;
            this.label43.Text = "Gathering Information from Database this may take several minutes.  Do not attemp" +
    "t any other activities while this report is gathering information.";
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
            this.comboBox1.Location = new System.Drawing.Point(16, 8);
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
            this.button4.Location = new System.Drawing.Point(621, 8);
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
            this.label2.Location = new System.Drawing.Point(24, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 16);
            this.label2.TabIndex = 74;
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.FormattingEnabled = true;
            this.cmbLocation.Location = new System.Drawing.Point(329, 8);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(248, 24);
            this.cmbLocation.Sorted = true;
            this.cmbLocation.TabIndex = 167;
            this.cmbLocation.Visible = false;
            // 
            // lblLoc
            // 
            this.lblLoc.AutoSize = true;
            this.lblLoc.Location = new System.Drawing.Point(269, 12);
            this.lblLoc.Name = "lblLoc";
            this.lblLoc.Size = new System.Drawing.Size(61, 16);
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
            this.radioNotes.Size = new System.Drawing.Size(60, 20);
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
            this.radioDemo.Size = new System.Drawing.Size(106, 20);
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
            this.radioNormal.Size = new System.Drawing.Size(139, 20);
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
            this.chkDisplayNotes.Location = new System.Drawing.Point(329, 39);
            this.chkDisplayNotes.Name = "chkDisplayNotes";
            this.chkDisplayNotes.Size = new System.Drawing.Size(108, 20);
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
            this.listView1.Location = new System.Drawing.Point(9, 65);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(986, 464);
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
            this.listView2.Location = new System.Drawing.Point(8, 64);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(986, 464);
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
            // repPage_ins
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(1000, 574);
            this.Controls.Add(this.chkDisplayNotes);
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
            this.Controls.Add(this.label43);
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
		#endregion

		/// <summary>
		/// Removes the selected row on Delete and selects the row that moves into its place. With
		/// no selection, or when the last row was removed, the indexer throws and the catch ends
		/// the handler.
		/// </summary>
		private void listView1_KeyDown(object sender, KeyEventArgs e) {
			if(e.KeyCode.Equals(Keys.Delete)) {
				try {
					int i = listView1.SelectedIndices[0];
					listView1.Items.RemoveAt(i);
				
					listView1.Items[i].Selected = true;
				}catch(Exception) {}
			}
		}//
        

		/// <summary>
		/// Acts on the double-clicked detail row according to the chosen option: column 9 holds the
		/// invoice number opened on the billing page, or the demographics view is shown. The Notes
		/// option has no branch here, and parse or selection errors are ignored.
		/// </summary>
		private void listView2_DoubleClick(object sender, EventArgs e) {
			try {
                if (radioNormal.Checked)
                {
                    int invoice = Int32.Parse(listView2.SelectedItems[0].SubItems[9].Text);
                    admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.BILLING, acctid, invoice, null));
                }
                else if (radioDemo.Checked)
                {
                    loadPatientDemoIns(acctid);
                }
			}catch(Exception){}
		}//

        /// <summary>
        /// Shows patient info, birthday, preferred contact and insurance details in a comment
        /// window and logs the copy. insDetails comes in label/value pairs, which is why the loop
        /// steps by two.
        /// </summary>
        private void loadPatientDemoIns(int acctid)
        {
            AuditLog_RecordAction.AddWrapper alAddWrapPatIns;
            
            Patient pat = admin.getPatient(acctid, out alAddWrapPatIns);
            // A patient that cannot be loaded shows nothing and logs nothing.
            if (pat == null)
                return;

            StringBuilder sb = new StringBuilder();
            AuditLog_RecordAction.AddWrapper discard = null;

            sb.Append(pat.getPatientInfo(false, ref discard))
                .AppendLine()
                .Append(NORMETOAdmin.displayDate(pat.birthday))
                .AppendLine();
            if (!string.IsNullOrEmpty(pat.getPrefType()))
                sb.Append(pat.getPrefType()).Append(':').Append(pat.getPrefInfo(true, false)).AppendLine();
            sb.AppendLine();

            string[] insDetails = Patient.getInsDetails(pat, admin.readPatientDefaults()[13], @in);
            for (int i = 0; i < insDetails.Length; i += 2)
                sb.Append(insDetails[i]).Append(':').AppendLine().Append(insDetails[i + 1]).AppendLine();

            AuditLog_RecordAction.convertAndAdd(alAddWrapPatIns, NORMETOAdmin.DataActionType.COPYING, "Copying Patient Demographics to new Comment",
                new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.PATIENT_AND_INSURANCE }));

            Callaren.viewCom v = new Callaren.viewCom(admin, "Patient Demographics and Insurance Details", sb.ToString(), "OK");
            v.Height = 500;
        }//

        /// <summary>
        /// Shows the invoice notes for report row num, or a placeholder text when there are none.
        /// </summary>
        private void loadInvNotes(int num)
        {
            string notes = getInvoiceNotes(num);
            if (string.IsNullOrEmpty(notes))
                notes = "No Notes Available";
            Callaren.viewCom v = new Callaren.viewCom(admin, "Invoice Notes", notes, "OK");
            v.Height = 500;
        }

		/// <summary>
		/// Runs on the UI thread for each worker progress report. The first report at 0% fills the
		/// insurance combo once with top-level insurances only (ParentId 0); child insurances are
		/// reached through their parent in redrawCheckBox.
		/// </summary>
		public virtual void progChanged(object sender, ProgressChangedEventArgs e) {
			int i = e.ProgressPercentage;
			if(i == 0 && comboBox1.Items.Count == 0) {
				foreach(Insurance insurance in @in) 
					if (insurance.ParentId == 0)
                        comboBox1.Items.Add(insurance);

				// Sorting is turned off before the insert so "All Insurances" stays at index 0; a
				// string selection is what redrawCheckBox treats as all insurances.
				comboBox1.Sorted = false;
                comboBox1.Items.Insert(0, "All Insurances");
				comboBox1.SelectedIndex = 0;
			}
			progressBar1.Value = i;
            // Reports without a string state keep the previous name, so the label shows the last
            // text the worker sent.
            if (e.UserState != null && e.UserState is string)
                this.name = (string)e.UserState;
		    if(name == null) {
				name = "";
			}
			label1.Text = name;
		}//

		/// <summary>
		/// Keeps the status label under the bar shown or hidden together with it.
		/// </summary>
		private void progressBar1_VisibleChanged(object sender, EventArgs e) {
			label1.Visible = progressBar1.Visible;
		}//

		/// <summary>
		/// Rebuilds listView1 from the rows in al after any filter change. A row is shown when its
		/// matching balance is non-zero and its past-due bucket is checked, or in custom mode when
		/// its past-due date lies within the two date pickers. The shown accounts are then logged
		/// as displayed.
		/// </summary>
		private void redrawCheckBox(object sender, EventArgs e) {
			if(noshow)
				return;

			//Get insid
            int insid = 0;
            List<int> insids = new List<int>();
			// The insurance filter covers the selected insurance and every insurance whose
			// ParentId is it; insid stays 0, meaning all, while "All Insurances" is selected.
			if(button4.Visible){
				if(comboBox1.SelectedItem is Insurance) {
                    insid = ((Insurance)comboBox1.SelectedItem).insid;
                    insids.Add(insid);
                    foreach (Insurance i in @in)
                        if (i.ParentId == insid)
                            insids.Add(i.insid);
				}
			}
            
            
            //Days Past
            bool days30 = checkBox5.Checked;
            bool days60 = checkBox6.Checked;
            bool days90 = checkBox7.Checked;
            bool days102 = checkBox1.Checked;
            bool days120 = checkBox8.Checked;
            DateTime? dt1 = null;
            DateTime? dt2 = null;
			// Hidden bucket boxes mean label7 switched to custom dates; a non-null dt1 then routes
			// every row to the date-range branch below.
			if (!checkBox1.Visible)
			{
                days30 = false;
                days60 = false;
                days90 = false;
                days102 = false;
                days120 = false;

				dt1 = dateTimePicker1.Value;
				dt2 = dateTimePicker2.Value;
			}

            alAddWrapListListView1 = null;
			listView1.Items.Clear();

            //LocationIDs (if enabled)
            int locid = getLocationID();
            #region Setting any variables before the algorithm.
            List<int> acctIdsToAuditLog = null;

            #endregion
            // Each row in al is an item built during loading; its tag holds the balances and
            // column 7 holds the index into ps and data.
            for (int i = 0; i < al.Count; i++)
            {
                ListViewItem lvi = (ListViewItem)al[i];
                TagWrapper tw = (TagWrapper)lvi.Tag;
                InsBalanceHelp[] ibha = tw.insBalHelpArr;
                long sum = 0;
                string insLVI = null;
                string insId = null;
                for (int j = 0; j < ibha.Length; j++)
                {
                    // locid 0 disables the location filter, but getLocationID never returns 0
                    // unless a location item has that id.
                    if ((insid == 0 || insids.Contains(ibha[j].insid)) && (locid == 0 || locid == ibha[j].locid))
                    {
                        sum += ibha[j].ins_bal;
                        if (insLVI == null)
                        {
                            insLVI = getInsName(ibha[j].insid);
                            // Names and ids are joined in the order the balances appear in the
                            // tag, one entry per matching balance.
                            insId = getInsIds(ibha[j].insid, this.getPatient(lvi.SubItems[7].Text));
                        }
                        else
                        {
                            insLVI = insLVI + "," + getInsName(ibha[j].insid);
                            insId = insId + ", " + getInsIds(ibha[j].insid, this.getPatient(lvi.SubItems[7].Text));
                        }
                    }
                }

                // Rows whose matching balances cancel out are skipped, even if they had individual
                // entries.
                if (sum != 0)
                {
                    int num = Int32.Parse(lvi.SubItems[7].Text);

                    DateTime? tempDate = getInsPDFromNum(num, insid, locid, insids);
					
					// Defaults used when no open date is found; in bucket mode such rows fall into
					// the 120+ bucket.
					string pastDue = "120+";
                    string date = "NA";

                    if (tempDate != null)
                    {
                        pastDue = getPastDue(tempDate);
                        date = NORMETOAdmin.displayDate(tempDate);
                    }

                    #region Setting aside account ids that had to have been updated
                    if (tw.acctid > 0)
                        ValneVo.Add(ref acctIdsToAuditLog, tw.acctid);
                    #endregion

                    // Builds a new eight-cell row so the stored item in al is not changed and can
                    // be filtered again; column 7 keeps the index.
                    lvi = new ListViewItem(new string[8] { pastDue, date, lvi.SubItems[2].Text, insLVI, 
                                                                insId, lvi.SubItems[5].Text, NORMETOAdmin.displayMoney(sum), lvi.SubItems[7].Text });
                    
					string pd = lvi.SubItems[0].Text;
                    // The strings must match getPastDue's return values exactly, including the
                    // leading spaces in " 60" and " 90".
                    if (dt1 == null && pd.Equals("<30"))
                    {
						if(days30)
							listView1.Items.Add(lvi);
					}
                    else if (dt1 == null && pd.Equals(" 60"))
                    {
						if (days60)
							listView1.Items.Add(lvi);
					}
                    else if (dt1 == null && pd.Equals(" 90"))
                    {
						if(days90)
							listView1.Items.Add(lvi);
					}
                    else if (dt1 == null && pd.Equals("120"))
                    {
						if (days102)
							listView1.Items.Add(lvi);
					}
                    else if (dt1 == null && pd.Equals("120+"))
                    {
						if (days120)
							listView1.Items.Add(lvi);
					}
                    else 
                    {
                        if (tempDate != null)
                        {
                            // Inclusive range: shown when dt1 <= date <= dt2. The pickers' Value
                            // includes its time of day, which takes part in the comparison.
                            if (dt1.Value.CompareTo(tempDate.Value) < 1 && dt2.Value.CompareTo(tempDate.Value) > -1)
                                listView1.Items.Add(lvi);
                        }
                        else
                        {
                            // In custom mode a row without a past-due date is always shown.
                            listView1.Items.Add(lvi);
                        }
						
                    }
                }
            }

            showTotal();

            // Switches back to the summary view so the refreshed list is the one visible.
            button2_Click(null, null);

            #region Add the auditlog to a list only if some account id did have to be added.
            if(ValneVo.NotNullOrEmpty(acctIdsToAuditLog) && alAddWrapAl != null && alAddWrapAl.auditLog != null)
            {
                // Clones the load-time audit entry and narrows it to the displayed account ids
                // instead of all patients.
                AuditLog_RecordAction.AddWrapper alAddWrapCopyDisplaying = VelteRix.BasicUtilities.clone(alAddWrapAl, true, true, null);

                alAddWrapCopyDisplaying.auditLog.acctid = 0;
                alAddWrapCopyDisplaying.auditLog.acctidList = acctIdsToAuditLog;
                alAddWrapCopyDisplaying.auditLog.allPatients = false;

                AuditLog_RecordAction.convertAndAdd2(alAddWrapCopyDisplaying, NORMETOAdmin.DataActionType.DISPLAYING, "Displaying", "in list");

                ValneVo.Add(ref alAddWrapListListView1, alAddWrapCopyDisplaying);
            }
            #endregion
		}//

        /// <summary>
        /// Turns the index text from column 7 into the matching patient; text that is not a number
        /// returns null, which getInsIds reports as "N/A".
        /// </summary>
        private Patient getPatient(string p)
        {
            int num = 0;
            if (!int.TryParse(p, out num))
                return null;
            return ps[num];
        }

		/// <summary>
		/// Starts the gather worker with doWork, progChanged and workCompleted, hiding the list and
		/// filter box until completion. Cancellation is enabled so Dispose can stop it.
		/// </summary>
		public virtual void run() {
            report_ran = DateTime.Now;
			listView1.Visible = false;
			groupBox4.Visible = false;
			bw = new BackgroundWorker();
			bw.WorkerReportsProgress = true;
			bw.WorkerSupportsCancellation = true;
			bw.DoWork += new DoWorkEventHandler(doWork);
			bw.ProgressChanged += new ProgressChangedEventHandler(progChanged);
			bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted);
			bw.RunWorkerAsync();

		}//
        /// <summary>
        /// Same as run but uses doWork2 and workCompleted2; used by the as-of-date constructor.
        /// </summary>
        public virtual void run2() {
            report_ran = DateTime.Now;
            listView1.Visible = false;
            groupBox4.Visible = false;
			bw = new BackgroundWorker();
			bw.WorkerReportsProgress = true;
			bw.WorkerSupportsCancellation = true;
			bw.DoWork += new DoWorkEventHandler(doWork2);
			bw.ProgressChanged += new ProgressChangedEventHandler(progChanged);		
			bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted2);
			bw.RunWorkerAsync();
		}//

		/// <summary>
		/// Sums the Amount column (index 6) of every row in listView1 into the total box.
		/// </summary>
		public virtual void showTotal() {
			long tot = 0;
			for(int i = 0; i < listView1.Items.Count; i++) {
				tot += NORMETOAdmin.getMoneyValue(listView1.Items[i].SubItems[6].Text);
			}//
			textBox1.Text = NORMETOAdmin.displayMoney(tot);
		}//

        /// <summary>
        /// Callback handed to the mass check form; the sender is the invoice to open on the billing
        /// page.
        /// </summary>
        private void switchToBillingInvoice(object sender, EventArgs e)
        {
            try
            {
                Invoice inv = (Invoice)sender;
                admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.BILLING, inv.acctid, inv.invoice, null));
            }
            catch (NORMETOException) { }
        }

        /// <summary>
        /// Sets visibility on a control and, recursively, on all of its child controls.
        /// </summary>
        private static void visible(Control ctrl, bool @bool)
        {
            ctrl.Visible = @bool;
            for (int i = 0; i < ctrl.Controls.Count; i++)
            {
                visible(ctrl.Controls[i], @bool);
            }
        }



		/// <summary>
		/// Runs on the UI thread after loading: adds the location filter when there are several
		/// locations, logs the display, copies all rows from al into listView1 and only now wires
		/// the combo and double-click, so filters never run before al is filled.
		/// </summary>
		public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (admin.multiLocation)
            {
                cmbLocation.Visible = true;
                lblLoc.Visible = true;
                // Filling cmbLocation happens before its SelectedIndexChanged handler is attached,
                // so filling does not trigger a redraw.
                admin.setLocs(cmbLocation, true, true);
                cmbLocation.SelectedIndexChanged += new System.EventHandler(this.redrawCheckBox);
            }
   
            AuditLog_RecordAction.convertAndAdd2(alAddWrapAl, NORMETOAdmin.DataActionType.DISPLAYING, "Displaying", "in list");
            ValneVo.Add(ref alAddWrapListListView1, alAddWrapAl);


            for (int i = 0; i < al.Count; i++) {
				listView1.Items.Add((ListViewItem)al[i]);
			}
			comboBox1.SelectedIndexChanged += new System.EventHandler(redrawCheckBox);
			comboBox1.Enabled = true;
			listView1.DoubleClick += new EventHandler(displayTransHis);
			listView1.Visible = true;
			progressBar1.Visible = false;
			button1.Enabled = true;
			label43.Visible = false;
            chkDisplayNotes.Visible = true;
			showTotal();
			listView1.Visible = true;
			groupBox4.Visible = true;
            label2.Text = "Report ran at " + report_ran.ToString("MM/dd/yyyy hh:mm tt");

		}//
        /// <summary>
        /// Completion handler for run2; matches workCompleted except that it uses displayTransHis2
        /// for double-click and keeps Display Notes hidden.
        /// </summary>
        public virtual void workCompleted2(object sender, RunWorkerCompletedEventArgs e) {
            if (admin.multiLocation)
            {
                cmbLocation.Visible = true;
                lblLoc.Visible = true;
                admin.setLocs(cmbLocation, true, true);
                cmbLocation.SelectedIndexChanged += new System.EventHandler(this.redrawCheckBox);
            }

            AuditLog_RecordAction.convertAndAdd2(alAddWrapAl, NORMETOAdmin.DataActionType.DISPLAYING, "Displaying", "in list");
            ValneVo.Add(ref alAddWrapListListView1, alAddWrapAl);

			for(int i = 0; i < al.Count; i++) {
				listView1.Items.Add((ListViewItem)al[i]);
			}
			comboBox1.SelectedIndexChanged += new System.EventHandler(redrawCheckBox);
			comboBox1.Enabled = true;
			listView1.DoubleClick += new EventHandler(displayTransHis2);
			listView1.Visible = true;
			progressBar1.Visible = false;
			button1.Enabled = true;
			label43.Visible = false;
			showTotal();
			listView1.Visible = true;
			groupBox4.Visible = true;
            label2.Text = "Report ran at " + report_ran.ToString("MM/dd/yyyy hh:mm tt");
		}//

        /// <summary>
        /// Switches between the bucket check boxes and the custom date pickers and rebuilds the
        /// list; checkBox1's visibility is what redrawCheckBox reads as the mode.
        /// </summary>
        private void label7_DoubleClick(object sender, EventArgs e)
        {
            bool bool1 = checkBox1.Visible;
            checkBox1.Visible = !bool1;
            checkBox4.Visible = !bool1;
            checkBox5.Visible = !bool1;
            checkBox6.Visible = !bool1;
            checkBox7.Visible = !bool1;
            checkBox8.Visible = !bool1;

            dateTimePicker1.Visible = bool1;
            dateTimePicker2.Visible = bool1;

            redrawCheckBox(null, null);
        }

        /// <summary>
        /// Shows a one-line help popup explaining the double-click on the Days Past label.
        /// </summary>
        private void button17_Click(object sender, EventArgs e)
        {
            ContextMenu cm = new ContextMenu();
            cm.MenuItems.Add("Double Click Days Past to Switch View from 30-60-90-102-120+ to Custom Dates");
            cm.Show(button17, new System.Drawing.Point(0, 0));
        }
        
        /// <summary>
        /// Starts the Print Status listing: the first eight cells of each listView1 row are copied
        /// into listPS first, so the worker reads a snapshot instead of the list. The result
        /// ListView is held in fPS.Tag and only added to the form when the worker finishes.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            try
            {
                bwPS = new BackgroundWorker();
                bwPS.DoWork += new DoWorkEventHandler(bw_PrintStatus);
                bwPS.WorkerSupportsCancellation = true;
                bwPS.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_completePrintStatus);
                bwPS.WorkerReportsProgress = true;
                bwPS.ProgressChanged += new ProgressChangedEventHandler(bwPS_ProgressChanged);

                listPS = new List<string[]>();

                for (int i = 0; i < listView1.Items.Count; i++)
                {
                    string[] array = new string[8];
                    for (int j = 0; j < array.Length; j++)
                        array[j] = listView1.Items[i].SubItems[j].Text;
                    listPS.Add(array);
                }

                #region Creation of the form
                fPS = new Form();
                fPS.Icon = Icon;
                fPS.Text = "Calculating Report";
                fPS.Size = new System.Drawing.Size(350, 20);
                fPS.ShowInTaskbar = true;
                fPS.FormClosing += new FormClosingEventHandler(f_FormClosing);


                ListView lv = new ListView();
                lv.FullRowSelect = true;
                lv.GridLines = true;
                lv.Scrollable = true;
                lv.View = View.Details;
                lv.Location = new System.Drawing.Point(0, 0);
                lv.Size = new System.Drawing.Size(980, 560);
                lv.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                             | AnchorStyles.Left)
                            | AnchorStyles.Right));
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
                // The extra column is filled only on rows for the OHIP insurance; those rows are
                // resized to 17 cells by the worker.
                if (admin.ohipEnabled)
                    lv.Columns.Add("OHIP Claim Status", 100, HorizontalAlignment.Left);
                lv.ColumnClick += new ColumnClickEventHandler(Utilities.columnClick);

                fPS.Tag = lv;
                fPS.Show();
                #endregion

                bwPS.RunWorkerAsync();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Shows the worker's percentage in the progress form's title.
        /// </summary>
        private void bwPS_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (fPS != null)
                if (e.UserState is string)
                    fPS.Text = "Calculating Report " + e.UserState;
        }

        /// <summary>
        /// Closing the progress form asks the Print Status worker to stop; the worker checks this
        /// between report rows.
        /// </summary>
        private void f_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bwPS != null)
                bwPS.CancelAsync();
        }


        /// <summary>
        /// Writes the finished listing to a file, then enlarges the progress form and places the
        /// list on it. fPS and bwPS are cleared so a later click starts fresh.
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
                fPS.Size = new System.Drawing.Size(1000, 600);
                fPS.Controls.Add((ListView)fPS.Tag);

                fPS = null;

            }
            bwPS = null;
        }

        /// <summary>
        /// For each snapshot row, loads that patient's open invoices and adds one result row per
        /// insurance on each invoice, with balance, billed amount, first and last filing dates,
        /// notes and, when enabled, the OHIP claim status. Any error is shown in a message box and
        /// stops the loop.
        /// </summary>
        private void bw_PrintStatus(object sender, DoWorkEventArgs e)
        {
            try
            {
                for (int j = 0; j < listPS.Count && !bwPS.CancellationPending; j++)
                {

                    // Percentage from rows done: j = 5 of 20 rows reports "25%".
                    bwPS.ReportProgress(0, (j * 100 / listPS.Count) + "%");
                    string[] items = null;

                    int num = Int32.Parse(listPS[j][7]);
                    Patient pat = ps[num];
                    AuditLog_RecordAction.AddWrapper invDiscard;
                    AuditLog_RecordAction.AddWrapper transDiscard;
                    AuditLog_RecordAction.AddWrapper transPDiscard;
                    Invoice[] invs = getInvs(((NORMETOObject)pat).acctid, out invDiscard, out transDiscard, out transPDiscard);
                    for (int k = 0; k < invs.Length; k++)
                    {
                        items = new string[16];
                        items[0] = listPS[j][0];
                        items[1] = listPS[j][1];
                        // The second and later invoices of the same patient get a suffix, such as
                        // "Name (2)", so their rows can be told apart.
                        items[2] = listPS[j][2] + (k == 0 ? "" : " (" + (k + 1) + ")");
                        items[3] = pat.acctid.ToString();
                        items[9] = NORMETOAdmin.displayDate(pat.birthday);

                        Invoice inv = invs[k];
                        AuditLog_RecordAction.AddWrapper discard = null;
                        HCFA_data[] hcfaData = admin.getHCFA_data(inv.invoice, ref discard);

                        items[4] = inv.invoice.ToString();
                        items[5] = NORMETOAdmin.displayDate(((NORMETOObject)inv).date);
                        items[15] = inv.getNotes();

                        int[] insids = inv.getInsIds();
                        // Each insurance id on the invoice yields one row, so an invoice without
                        // insurance ids adds none.
                        if (insids.Length == 0 && k != 0)
                            continue;

                        for (int i = 0; i < insids.Length; i++)
                        {
                            // Each insurance works on its own copy so values set for one insurance
                            // do not carry into the next row.
                            string[] itemsCopy = NORMETOArray.getNew(items);

                            if (hcfaData != null)
                                for (int h = 0; h < hcfaData.Length; h++)
                                    if (hcfaData[h].insid == insids[i])
                                        itemsCopy[14] = hcfaData[h].getValue("cnotes");


                            Insurance insurance = getInsurance(insids[i]);
                            if (insurance != null)
                            {
                                itemsCopy[6] = insurance.Name;
                                itemsCopy[7] = insurance.Phone;
                                itemsCopy[8] = pat.getInsID(insurance.insid);
                                // When the patient record has no id for this insurance, the value
                                // stored under "127" in the invoice's HCFA data for it is used
                                // instead.
                                if (String.IsNullOrEmpty(itemsCopy[8]) && hcfaData != null)
                                {
                                    for (int h = 0; h < hcfaData.Length; h++)
                                        if (hcfaData[h].insid == insids[i])
                                            itemsCopy[8] = hcfaData[h].getValue("127");
                                }



                                itemsCopy[10] = NORMETOAdmin.displayMoney(inv.getInsBal(insurance.insid));
                                itemsCopy[11] = NORMETOAdmin.displayMoney(inv.getInsBilled(insurance.insid));

                                HCFA_print[] times = admin.getHCFA_print(inv.invoice, insurance.insid, ref discard);

                                DateTime? first = null;
                                DateTime? last = null;

                                if (times != null)
                                {
                                    // Only HCFA, electronic, UB and resubmission prints count as
                                    // filings; first keeps the earliest and last the latest date
                                    // among them.
                                    for (int j2 = times.Length - 1; j2 >= 0; j2--)
                                    {
                                        if (times[j2].ptype != HCFA_print.printType.HCFA
                                             && times[j2].ptype != HCFA_print.printType.ELECTRONIC
                                             && times[j2].ptype != HCFA_print.printType.UB
                                            && times[j2].ptype != HCFA_print.printType.RESUBMISSION)
                                            continue;

                                        if (first == null || DateTime.Compare(first.Value, times[j2].date.Value) == 1)
                                            first = times[j2].date;

                                        if (last == null || DateTime.Compare(last.Value, times[j2].date.Value) == -1)
                                            last = times[j2].date;
                                    }
                                }

                                itemsCopy[12] = NORMETOAdmin.displayDate(first);
                                itemsCopy[13] = NORMETOAdmin.displayDate(last);

                                // A single filing gives equal first and last dates; the last
                                // column is then left blank.
                                if (!string.IsNullOrEmpty(itemsCopy[13]) && itemsCopy[13].Equals(itemsCopy[12]))
                                    itemsCopy[13] = "";

                                if (admin.ohipEnabled)
                                {
                                    if (admin.getCADInsid(NORMETOAdmin.CadType.OHIP) == insurance.insid)
                                    {
                                        Array.Resize(ref itemsCopy, 17);
                                        long cadId = inv.getCadID(NORMETOAdmin.CadType.OHIP);
                                        string tstatus = "No Claim Found";

                                        if (cadId != 0)
                                        {
                                            int status = 0;

                                            if (Int32.TryParse(admin.getCanadaTransColValue(cadId.ToString(), NORMETOAdmin.CadType.OHIP, "Status"), out status) && status != 0)
                                            {
                                                tstatus = ((hLinkTransaction.TransStatus)status).ToString();
                                            }
                                        }
                                        itemsCopy[16] = tstatus;
                                    }
                                }

                            }
                            ((ListView)fPS.Tag).Items.Add(new ListViewItem(itemsCopy));
                        }
                    }
                }
            }
            catch (Exception eh)
            {
                Logger.MessageBoxShow("Error:" + eh);
            }
        }

        /// <summary>
        /// Returns the patient's invoices with an open insurance balance. Walking from the end, the
        /// running total clears the collected list whenever it reaches zero, so trailing invoices
        /// that net to zero are dropped. Example balances [100, 40, -40]: -40 is kept, adding 40
        /// gives 0 and clears, then 100 is kept, giving one invoice. The result is in reverse
        /// order.
        /// </summary>
        private Invoice[] getInvs(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrapInv,
            out AuditLog_RecordAction.AddWrapper alAddWrapTrans, out AuditLog_RecordAction.AddWrapper alAddWrapTransP)
        {
            Invoice[] invs = admin.getInvs(acctid, out alAddWrapInv, out alAddWrapTrans, out alAddWrapTransP);
            
            long tot = 0;
            List<Invoice> invsToReturn = new List<Invoice>();
            
            for (int i = invs.Length - 1; i >= 0; i--)
            {
                Invoice inv = invs[i];
                tot += inv.ins_balance;

                if (tot == 0)
                    invsToReturn.Clear();
                else if (inv.ins_balance != 0)
                    invsToReturn.Add(inv);
            }
            
            return invsToReturn.ToArray();
        }


        /// <summary>
        /// Linear lookup of an insurance by id; returns null when none matches, and bw_PrintStatus
        /// then leaves the insurance columns empty.
        /// </summary>
        private Insurance getInsurance(int insid)
        {
            for (int i = 0; i < @in.Length; i++)
                if (@in[i].insid == insid)
                    return @in[i];
            return null;
        }

        private void radioNotes_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds invoice notes and the account id to each report row and adds matching columns; the
        /// box hides itself, so this runs once. The zero-width "Unique" column lines up with cell
        /// 7, the index, so the notes and account id fall under their own headers.
        /// </summary>
        private void chkDisplayNotes_CheckedChanged(object sender, EventArgs e)
        {
            chkDisplayNotes.Visible = false;
            for (int i = 0; i < listView1.Items.Count; i++)
                if (listView1.Items[i].SubItems.Count > 7)
                {
                    ListViewItem lvi = listView1.Items[i];
                    int num = Int32.Parse(listView1.Items[i].SubItems[7].Text);
                    List<Invoice> datum = data[num];
                    StringBuilder sbnote = new StringBuilder();
                    for (int j = 0; j < datum.Count; j++)
                    {
                        string notes = datum[j].getNotes();
                        if (!string.IsNullOrEmpty(notes))
                        {
                            if (sbnote.Length > 0)
                                sbnote.Append("; ");
                            // Line breaks are flattened to spaces so each row's notes stay on one
                            // line.
                            sbnote.Append(notes.Replace('\r', ' ').Replace('\n', ' '));
                        }
                    }
                    lvi.SubItems.Add(sbnote.ToString());
                    lvi.SubItems.Add(ps[num].acctid.ToString());
                }

            ColumnHeader ch = new ColumnHeader();
            ch.Text = "Unique";
            ch.Width = 0;
            listView1.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Text = "Inv Notes";
            ch.Width = 150;
            listView1.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Text = "Acctid";
            ch.Width = 80;
            listView1.Columns.Add(ch);
            // Column 8 is the newly added Inv Notes column, widened after all three are in place.
            listView1.Columns[8].Width = 200;

        }
        
        /// <summary>
        /// Lists the patient's id for each distinct insurance with a non-zero balance,
        /// comma-separated, writing "N/A" where the id is empty.
        /// </summary>
        private string getInsIds(List<InsBalanceHelp> list, Patient pat)
        {
            if (pat == null)
                return "N/A";

            List<int> ids = new List<int>();
            StringBuilder sb = new StringBuilder();


            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].ins_bal == 0 || ids.Contains(list[i].insid))
                    continue;
                ids.Add(list[i].insid);

                if (sb.Length != 0)
                    sb.Append(", ");

                string s = pat.getInsID(list[i].insid);
                if (string.IsNullOrEmpty(s))
                    sb.Append("N/A");
                else
                    sb.Append(s);
            }

            return sb.ToString();
        }


        /// <summary>
        /// Returns the patient's id for one insurance, or "N/A" when the patient is null or the id
        /// is empty.
        /// </summary>
        private string getInsIds(int insid, Patient pat)
        {
            if (pat == null)
                return "N/A";

            string insId = pat.getInsID(insid);
            if (string.IsNullOrEmpty(insId))
                return "N/A";
            
            return insId;
        }

        #region getInsName
        /// <summary>
        /// Joins the names of the distinct insurances with non-zero balance; returns null when
        /// there are none.
        /// </summary>
        public virtual string getInsName(List<InsBalanceHelp> list)
        {
            string s = null;
            List<int> inserns = new List<int>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].ins_bal == 0 || inserns.Contains(list[i].insid))
                    continue;

                inserns.Add(list[i].insid);
                string name = getInsName(list[i].insid);
                if (s == null)
                {
                    s = name;
                }
                else
                {
                    s = s + ", " + name;
                }
            }
            return s;
        }
        #endregion

        /// <summary>
        /// Returns the display text of the insurance with this id, an empty string for id 0, or "NA
        /// (id)" when no insurance matches.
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
            return "NA (" + insid + ")";
        }



        #region getInsPDFromNum
        /// <summary>
        /// Finds the past-due date for report row num: it walks the invoices' charges then payments
        /// in order, keeping a running balance for the filtered insurance and location. The first
        /// invoice date after the balance was last zero is the open date. Example: a January charge
        /// of 100 paid with -100 reaches zero, then a March charge of 50 leaves March, which is
        /// returned. If the balance ends at zero, the date saved at the last zeroing is returned
        /// instead.
        /// </summary>
        private DateTime? getInsPDFromNum(int num, int insid, int locid, List<int> insids)
        {
            long bal = 0;
            DateTime? date = null;
            DateTime? firstPapersent = null;
            for (int i = 0; i < data[num].Count; i++)
            {
                Invoice inv = data[num][i];
                for (int j = 0; j < inv.trans.Count; j++)
                {
                    Trans t = inv.trans[j];
                    // The explicit insid check still matches when insids is empty, as it is when
                    // no insurance was selected.
                    if (!t.isVoid() && (insid == 0 || insids.Contains(t.insid) || insid == t.insid) && (locid == 0 || locid == t.locid))
                    {
                        bal += t.ins_bal;
                        if (date == null)
                        {
                            date = inv.date;
                        }
                        if (bal == 0)
                        {
                            firstPapersent = date;
                            date = null;
                        }
                    }
                }
                for (int j = 0; j < inv.pays.Count; j++)
                {
                    TransP t = inv.pays[j];
                    if (!t.isVoided() && (insid == 0 || insids.Contains(t.insid) || insid == t.insid) && (locid == 0 || locid == t.locid))
                    {
                        bal += t.ins_bal;
                        if (date == null)
                        {
                            date = inv.date;
                        }
                        if (bal == 0)
                        {
                            firstPapersent = date;
                            date = null;
                        }
                    }
                }
            }
            if (date != null)
            {
                return date;
            }
            return firstPapersent;
        }
        #endregion

        #region getInsTotFromNum
        /// <summary>
        /// Total open balance of one insurance for report row num, without location filtering;
        /// insid 0 matches nothing and returns 0.
        /// </summary>
        private long getInsTotFromNum(int num, int insid)
        {
            long bal = 0;
            for (int i = 0; i < data[num].Count; i++)
            {
                Invoice inv = data[num][i];
                for (int j = 0; j < inv.trans.Count; j++)
                {
                    Trans t = inv.trans[j];
                    if (!t.isVoid() && insid != 0 && insid == t.insid)
                    {
                        bal += t.ins_bal;
                    }
                }
                for (int j = 0; j < inv.pays.Count; j++)
                {
                    TransP t = inv.pays[j];
                    if (!t.isVoided() && insid != 0 && insid == t.insid)
                    {
                        bal += t.ins_bal;
                    }
                }
            }
            return bal;
        }
        #endregion

        /// <summary>
        /// Returns the selected location's id, or 1 when there is a single location or nothing is
        /// selected, so balances are then filtered to location 1.
        /// </summary>
        private int getLocationID()
        {
            if (!admin.multiLocation || cmbLocation.SelectedIndex == -1)
            {
                return 1;
            }
            return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
        }//


        #region getPastDue
        /// <summary>
        /// Buckets a date by its age relative to today or asOfDate. Example with today June 30: a
        /// date 29 days back gives "&lt;30", exactly 30 days back gives " 60", exactly 120 days
        /// back gives "120+". A null date gives an empty string.
        /// </summary>
        public virtual string getPastDue(DateTime? d)
        {
            if (d == null)
            {
                return "";
            }
            DateTime date = d.Value;
            DateTime today = DateTime.Today;
            #region IfLoopAccountingForNonTodayValueShownInAsOfDate
            if (asOfDate != null)
            {
                today = asOfDate.Value;
            }
            #endregion
            #region Comparisons
            if (today.AddDays(-30).CompareTo(date) == -1)
            {
                return "<30";
            }
            else if (today.AddDays(-60).CompareTo(date) == -1)
            {
                return " 60";
            }
            else if (today.AddDays(-90).CompareTo(date) == -1)
            {
                return " 90";
            }
            else if (today.AddDays(-120).CompareTo(date) == -1)
            {
                return "120";
            }
            return "120+";
            #endregion
        }
        #endregion

        #region getAge
        /// <summary>
        /// Delegates to the shared age calculation.
        /// </summary>
        public virtual int getAge(DateTime? date)
        {
            return NORMETOAdmin.getAge(date);
        }//
        #endregion




        



        /// <summary>
        /// One open insurance balance for a location and insurance pair; addIns changes ins_bal in
        /// place.
        /// </summary>
        public class InsBalanceHelp
        {
            public long ins_bal;
            public int insid;
            public int locid;
            public InsBalanceHelp(int _locid, int _insid, long _ins_bal)
            {
                locid = _locid;
                insid = _insid;
                ins_bal = _ins_bal;
            }
        }//

        /// <summary>
        /// Tag of each row in al, pairing the account id used for audit logging with the balances
        /// that redrawCheckBox filters and sums.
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

        /// <summary>
        /// Cache of invoices by account id, loaded on the first getInvs call that passes a worker.
        /// </summary>
        private Dictionary<int, List<Invoice>> acctIDToINV;
        private List<AuditLog_RecordAction.AddWrapper> alAddWrapListAcctidToInv;

        /// <summary>
        /// Returns a copy of the cached invoice list for the account, or an empty array when the
        /// account has none. Only the call that loads the cache returns the audit wrappers; later
        /// calls return null for them.
        /// </summary>
        private Invoice[] getInvs(int acctid, BackgroundWorker bw, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            
            if (acctIDToINV == null)
            {
                #region Setting up the dictionary and calling it into recognition

                acctIDToINV = admin.getInsPastDueDictionary(bw, ref alAddWrapListAcctidToInv);

                alAddWrapList = alAddWrapListAcctidToInv;

                #endregion
            }

            if (!acctIDToINV.ContainsKey(acctid))
                return new Invoice[0];

            Invoice[] invs = acctIDToINV[acctid].ToArray();

            return invs;
        }

        #region BackgroundWorker Patient Form

        /// <summary>
        /// Worker for the Print Status listing; created by button5_Click and cleared when it
        /// completes.
        /// </summary>
        private BackgroundWorker bwPS;
        /// <summary>
        /// Progress form for Print Status; its Tag holds the result ListView until completion adds
        /// it to the form.
        /// </summary>
        private Form fPS;

        #endregion

        /// <summary>
        /// Snapshot of listView1 rows taken before the Print Status worker starts, so the worker
        /// never reads the list control itself.
        /// </summary>
        private List<string[]> listPS;
	}
}
