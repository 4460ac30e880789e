/*
 * Shows a Windows Forms report of medical-record entries (MedComp and MedComp RX) for a date
 * range, or every incomplete one. The list can be filtered by doctor or doctor group, location,
 * completeness and future start. From it the user can print, export, open, close or upload the
 * listed records. The constructor loads the record arrays once from NORMETOAdmin. Each filter
 * control then calls run, which rebuilds the rows from those arrays without reloading, merges RX
 * summaries into rows of the same account, fills the doctor dropdown as it goes and writes an
 * audit "view" entry. Each row keeps its account id as an undisplayed seventh subitem, which the
 * double-click, close-all and upload handlers read back; uploads filter the rows on the UI thread
 * and then pass a list to a BackgroundWorker.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using normeto.libs;
using VelteRix;
using normeto.opti.utilities;
using Callaren;
using System.Drawing.Printing;
using System.Text;
using Utilities = normeto.opti.utilities.Utilities;

namespace Insight3
{
    /// <summary>
    /// The form's list rows use a fixed subitem layout that several handlers rely on: 0 date, 1
    /// patient, 2 doctor, 3 prescription, 4 exams, 5 complete, and 6 account id, which has no
    /// column header and so is not displayed.
    /// </summary>
    public class repPage_MedRec : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ColumnHeader Doctor;
        private DateTime? edate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label39;
        private NORMETOListView listView2;
        private NORMETOAdmin admin;
        /// <summary>
        /// MedComp records loaded by the constructor; run filters them into rows but never reloads
        /// them, so Refresh re-creates the form to pick up new data.
        /// </summary>
        public MedComp[] mc;
        /// <summary>
        /// RX records loaded only for the All or MCRX display types outside incomplete mode; stays
        /// null otherwise, and run then skips the RX pass.
        /// </summary>
        public MedComp[] mcrx;
        private DateTime? sdate;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.TextBox textBox1;
        private RecordDisplayType recDispType;
        private System.Windows.Forms.Button btnCloseAllMedRecs;
        private System.Windows.Forms.Button uploadMedRecsBtn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Button uploadMedRecAndClinSumryBtn;
        /// <summary>
        /// Constructor argument kept for reference; run reads the live checkBox1 state instead.
        /// </summary>
        private bool displayIncomplete;
        private System.Windows.Forms.ComboBox cmbLocation;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnRefresh;
        private List<NORMETOGroupItem> empGroups;
        /// <summary>
        /// True when the company setting hides the completion status; run then colours every
        /// MedComp row blue, and the Complete column is sized to width 0, which the upload handlers
        /// read as "ignore completeness".
        /// </summary>
        private bool hideInComplete;

        /// <summary>
        /// Convenience overload with no date range, mainly for incomplete mode, where the dates are
        /// not used to load records.
        /// </summary>
        public repPage_MedRec(NORMETOAdmin _admin, RecordDisplayType recDispType, bool displayIncomplete) : this(_admin, null, null, recDispType, displayIncomplete)
        { }

        /// <summary>
        /// locid of -1 means "use the admin's current location" and is only the starting selection
        /// for cmbLocation. The form calls Show on itself, so creating an instance is enough to
        /// display it.
        /// </summary>
        public repPage_MedRec(NORMETOAdmin _admin, DateTime? sday, DateTime? eday, RecordDisplayType recDispType = RecordDisplayType.All, bool displayIncomplete = false, bool hidefuture = false, int locid = -1)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Replaces the -1 default before it is passed to setLocs.
            if (locid == -1) locid = _admin.locid;

            this.admin = _admin;
            this.sdate = sday;
            this.edate = eday;
            this.recDispType = recDispType;
            this.displayIncomplete = displayIncomplete;
            this.empGroups = EmployeeGroup.getAllGroups(true, true);

            InitializeComponent();
            normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
            // Incomplete mode loads only MedComp records through the overload without dates, so
            // mcrx stays null and the list holds MedComp rows only.
            if (displayIncomplete)
            {
                label39.Text = "Incomplete Med Recs";
                checkBox1.Checked = true;
                // Setting checkBox1 above raises CheckedChanged, but run returns at once because
                // loading is still true.
                this.mc = this.admin.getMedComp(false, out this.alAddWrapMc);
                hideInComplete = false;
                btnCloseAllMedRecs.Visible = true;
            }
            else
            {
                label39.Text = "Dates: " + NORMETOAdmin.displayDate(sday) + " - " + NORMETOAdmin.displayDate(eday);
                // The display type decides which of the two arrays get loaded; a type that
                // excludes one leaves that array null.
                if (this.recDispType.Equals(RecordDisplayType.All) || this.recDispType.Equals(RecordDisplayType.MCS))
                    this.mc = this.admin.getMedComp(sdate, edate, out this.alAddWrapMc);
                if (this.recDispType.Equals(RecordDisplayType.All) || this.recDispType.Equals(RecordDisplayType.MCRX))
                    this.mcrx = this.admin.getMedCompRX(sdate, edate, out this.alAddWrapMcrx);

                var comp = this.admin.getComp();
                this.hideInComplete = comp.hideMedRecComplete;

                if (!this.hideInComplete)
                {
                    checkBox1.Checked = this.displayIncomplete;
                }
                else
                {
                    this.checkBox1.Visible = false;
                    // Column 5 is Complete; a width of 0 hides it and also tells the upload
                    // handlers not to drop incomplete rows.
                    this.listView2.Columns[5].Width = 0;
                }
            }
            this.checkBox2.Checked = hidefuture;
            // The location picker is only shown and filled for multi-location setups; otherwise
            // getLocationID falls back to 1.
            if (admin.multiLocation)
            {
                this.label3.Visible = true;
                this.cmbLocation.Visible = true;
                this.admin.setLocs(this.cmbLocation, true, false, locid, false, null, false);
            }
            // Clearing the flag before selecting index 0 lets that selection's
            // SelectedIndexChanged run the first real listing.
            loading = false;
            this.Show();

            // Index 0 is the "All Doctors" string added in InitializeComponent, so the first
            // listing has no doctor filter.
            if (comboBox1.Items.Count > 0)
                comboBox1.SelectedIndex = 0;
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Sort direction for the next column sort; toggled only when the same column is clicked
        /// twice in a row.
        /// </summary>
        public bool ascend = true;

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Index of the last sorted column. It starts at 0, so the first click on the Date column
        /// sorts descending.
        /// </summary>
        public int pop_up = 0;
        /// <summary>
        /// Guards run against the control events raised while the constructor is still setting
        /// checkboxes and combo values.
        /// </summary>
        private bool loading = true;

        /// <summary>
        /// Standard designer disposal, wrapped in start and end TempLog entries.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// The value 1 is returned whenever the location picker is not in use. run treats a locid
        /// of 0 as "no location filter", so a selected location with locid 0 lists every location.
        /// </summary>
        private int getLocationID()
        {
            if (admin.multiLocation == false || cmbLocation.SelectedIndex == -1)
                return 1;
            else
                return ((NORMETOLocation)this.cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Prints the list together with its heading labels and dropdowns through CNIPrinter.
        /// Nothing is printed, and no audit entry is written, when getPrinterSettings returns null.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Scrolls the form back to the origin before the printer captures the controls.
                this.AutoScrollPosition = new Point(0, 0);
                PrintDocument doc = new PrintDocument();
                PrintPreviewDialog preview = new PrintPreviewDialog();
                CNIPrinter print = new CNIPrinter(null);
                print.ct.Add(listView2);
                print.ct.Add(label1);
                print.ct.Add(label39);
                print.ct.Add(comboBox1);
                if (cmbLocation.Visible) { print.ct.Add(cmbLocation); }
                doc.PrintPage += new PrintPageEventHandler(print.print_PrintPage);
                preview.Document = doc;
                preview.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                preview.SetBounds(20, 20, this.Width, this.Height);
                PrinterSettings ps = admin.getPrinterSettings();
                if (ps != null)
                {
                    // Logs a Print audit action for the accounts currently listed, using the
                    // wrapper built by the last run or upload filter.
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    doc.PrinterSettings = ps;
                    doc.DefaultPageSettings = ps.DefaultPageSettings;
                    CNIPrinter.FixFPU();
                    // The admin setting chooses between an on-screen preview and sending straight
                    // to the printer.
                    if (admin.getPrintPreview())
                    {
                        preview.ShowDialog();
                    }
                    else
                    {
                        doc.Print();
                    }
                }
            }
            catch (System.Drawing.Printing.InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (System.Exception) { }
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            // Exports the list to a file named after "medrec" and passes the same audit wrapper
            // used for printing.
            Utilities2.printToFile(listView2, "medrec", null, alAddWrapListView2);
        }

        /// <summary>
        /// Example: after sorting column 2 ascending, a second click on column 2 sorts it
        /// descending, and a click on column 0 then keeps descending because the direction only
        /// flips on repeat clicks.
        /// </summary>
        private void columnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
            {
                ascend = !ascend;
            }
            pop_up = e.Column;
            listView2.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }

        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            run();
        }

        /// <summary>
        /// Looks for a matching Employee from index 1 up, skipping "All Doctors" and any group
        /// entries. An employee not found is fetched and appended to comboBox1, so the doctor
        /// dropdown fills with the doctors seen while listing rows. An unknown id becomes a blank
        /// Employee carrying only that id.
        /// </summary>
        public virtual string getDoctor(int empid)
        {
            for (int i = 1; i < (comboBox1.Items.Count); i++)
            {
                if (comboBox1.Items[i] is Employee)
                {
                    if (((Employee)(comboBox1.Items[i])).empid == empid)
                    {
                        return ((Employee)(comboBox1.Items[i])).ToString();
                    }
                }
            }
            Employee item = admin.getEmployee(empid);
            if (item == null)
            {
                item = new Employee();
                item.empid = empid;
            }
            comboBox1.Items.Add(item);
            return item.ToString();
        }

        /// <summary>
        /// Same search as getDoctor, but it casts every item from index 1 to Employee and never
        /// adds the result to comboBox1.
        /// </summary>
        public virtual Employee getEmployee(int empid)
        {
            for (int i = 1; i < (comboBox1.Items.Count); i++)
            {
                if (((Employee)(comboBox1.Items[i])).empid == empid)
                {
                    return ((Employee)(comboBox1.Items[i]));
                }
            }
            Employee item = admin.getEmployee(empid);
            if (item == null)
            {
                item = new Employee();
                item.empid = empid;
            }
            return item;
        }

        /// <summary>
        /// Designer layout. It adds the six list columns in subitem order 0 to 5, seeds comboBox1
        /// and cmbLocation with an "All Doctors" string at index 0, and wires every control event.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_MedRec));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label39 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.btnCloseAllMedRecs = new System.Windows.Forms.Button();
            this.listView2 = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.Doctor = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.uploadMedRecsBtn = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.uploadMedRecAndClinSumryBtn = new System.Windows.Forms.Button();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(328, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Doctor: ";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox1.Items.AddRange(new object[] {
            "All Doctors"});
            this.comboBox1.Location = new System.Drawing.Point(376, 8);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(248, 27);
            this.comboBox1.TabIndex = 56;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(744, 16);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(104, 24);
            this.button1.TabIndex = 57;
            this.button1.Text = "Print";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label39
            // 
            this.label39.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.Location = new System.Drawing.Point(24, 16);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(296, 48);
            this.label39.TabIndex = 58;
            this.label39.Text = "Date:";
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(744, 40);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(104, 24);
            this.button3.TabIndex = 75;
            this.button3.Text = "Print to File";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(876, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(100, 22);
            this.textBox1.TabIndex = 77;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(197, 73);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(266, 20);
            this.checkBox1.TabIndex = 78;
            this.checkBox1.Text = "only Display Incomplete Medical Records";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // btnCloseAllMedRecs
            // 
            this.btnCloseAllMedRecs.BackColor = System.Drawing.Color.Navy;
            this.btnCloseAllMedRecs.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCloseAllMedRecs.ForeColor = System.Drawing.Color.White;
            this.btnCloseAllMedRecs.Location = new System.Drawing.Point(16, 46);
            this.btnCloseAllMedRecs.Name = "btnCloseAllMedRecs";
            this.btnCloseAllMedRecs.Size = new System.Drawing.Size(285, 24);
            this.btnCloseAllMedRecs.TabIndex = 79;
            this.btnCloseAllMedRecs.Text = "Close All Medical Records In List";
            this.btnCloseAllMedRecs.UseVisualStyleBackColor = false;
            this.btnCloseAllMedRecs.Visible = false;
            this.btnCloseAllMedRecs.VisibleChanged += new System.EventHandler(this.btnCloseAllMedRecs_VisibleChanged);
            this.btnCloseAllMedRecs.Click += new System.EventHandler(this.btnCloseAllMedRecs_Click);
            // 
            // listView2
            // 
            this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.Doctor,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listView2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.HideSelection = false;
            this.listView2.Location = new System.Drawing.Point(16, 94);
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(960, 434);
            this.listView2.TabIndex = 76;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);
            this.listView2.DoubleClick += new System.EventHandler(this.listView2_DoubleClick);
            this.listView2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView2_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 118;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Patient";
            this.columnHeader2.Width = 148;
            // 
            // Doctor
            // 
            this.Doctor.Text = "Doctor";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Prescription";
            this.columnHeader3.Width = 241;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Exams";
            this.columnHeader4.Width = 254;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Complete";
            this.columnHeader5.Width = 102;
            // 
            // uploadMedRecsBtn
            // 
            this.uploadMedRecsBtn.BackColor = System.Drawing.Color.Navy;
            this.uploadMedRecsBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uploadMedRecsBtn.ForeColor = System.Drawing.Color.White;
            this.uploadMedRecsBtn.Location = new System.Drawing.Point(506, 64);
            this.uploadMedRecsBtn.Name = "uploadMedRecsBtn";
            this.uploadMedRecsBtn.Size = new System.Drawing.Size(156, 26);
            this.uploadMedRecsBtn.TabIndex = 80;
            this.uploadMedRecsBtn.Text = "Upload Med Recs";
            this.uploadMedRecsBtn.UseVisualStyleBackColor = false;
            this.uploadMedRecsBtn.Click += new System.EventHandler(this.uploadMedRecsBtn_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(803, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 16);
            this.label2.TabIndex = 81;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(16, 73);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(175, 20);
            this.checkBox2.TabIndex = 82;
            this.checkBox2.Text = "Hide All Future Med Recs";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // uploadMedRecAndClinSumryBtn
            // 
            this.uploadMedRecAndClinSumryBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.uploadMedRecAndClinSumryBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uploadMedRecAndClinSumryBtn.ForeColor = System.Drawing.Color.White;
            this.uploadMedRecAndClinSumryBtn.Location = new System.Drawing.Point(668, 64);
            this.uploadMedRecAndClinSumryBtn.Name = "uploadMedRecAndClinSumryBtn";
            this.uploadMedRecAndClinSumryBtn.Size = new System.Drawing.Size(310, 26);
            this.uploadMedRecAndClinSumryBtn.TabIndex = 83;
            this.uploadMedRecAndClinSumryBtn.Text = "Upload Med Rec and Clinical Summary";
            this.uploadMedRecAndClinSumryBtn.UseVisualStyleBackColor = false;
            this.uploadMedRecAndClinSumryBtn.Visible = false;
            this.uploadMedRecAndClinSumryBtn.Click += new System.EventHandler(this.uploadMedRecAndClinSumryBtn_Click);
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbLocation.Items.AddRange(new object[] {
            "All Doctors"});
            this.cmbLocation.Location = new System.Drawing.Point(376, 37);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(248, 27);
            this.cmbLocation.TabIndex = 85;
            this.cmbLocation.Visible = false;
            this.cmbLocation.SelectedIndexChanged += new System.EventHandler(this.cmbLocation_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(317, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 16);
            this.label3.TabIndex = 84;
            this.label3.Text = "Location: ";
            this.label3.Visible = false;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.BackColor = System.Drawing.Color.Navy;
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(906, 38);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(70, 24);
            this.btnRefresh.TabIndex = 168;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // repPage_MedRec
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(992, 534);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.uploadMedRecAndClinSumryBtn);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.uploadMedRecsBtn);
            this.Controls.Add(this.btnCloseAllMedRecs);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView2);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "repPage_MedRec";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Medical Records Report";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Opens the patient's medical-record window for the selected row, using the account id
        /// from subitem 6 and the row's date text. When the date text does not parse, a null date
        /// is passed. NORMETOException from the load is swallowed.
        /// </summary>
        private void listView2_DoubleClick(object sender, System.EventArgs e)
        {
            if (listView2.SelectedItems.Count > 0)
            {
                try
                {
                    int acctid = int.Parse(listView2.SelectedItems[0].SubItems[6].Text);
                    DateTime dt;
                    DateTime? sdate = null;
                    bool dateconv = DateTime.TryParse(listView2.SelectedItems[0].SubItems[0].Text, out dt);
                    if (dateconv)
                        sdate = dt;
                    admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.PtMr, acctid, sdate));
                }
                catch (NORMETOException) { }
            }
        }

        /// <summary>
        /// Row tag that links a list item back to its record and audit data type. RX rows also
        /// store their record in the mc field, because mcrx holds MedComp objects too.
        /// </summary>
        public class LviTagWrapper
        {
            public int acctid;
            public NORMETOAdmin.DataType dataType;
            public MedComp mc;

            public LviTagWrapper(int acctid, NORMETOAdmin.DataType dataType, MedComp mc)
            {
                this.acctid = acctid;
                this.dataType = dataType;
                this.mc = mc;
            }
        }

        /// <summary>
        /// Chooses which record arrays the constructor loads: All loads both, MCS only MedComp,
        /// MCRX only RX.
        /// </summary>
        public enum RecordDisplayType : int
        {
            All = 0,
            MCS = 1,
            MCRX = 2,
        }


        /// <summary>
        /// Rebuilds the whole list from the already-loaded arrays using the current checkbox,
        /// doctor and location choices. It disables both dropdowns while it works, then writes a
        /// View audit entry for the listed accounts.
        /// </summary>
        public virtual void run()
        {
            if (this.loading)
                return;
            // Drops the previous audit wrapper so a print during the rebuild cannot log stale
            // accounts.
            this.alAddWrapListView2 = null;
            listView2.Items.Clear();
            comboBox1.Enabled = false;
            cmbLocation.Enabled = false;
            textBox1.Text = "";
            List<int> empids = new List<int>();
            bool displayIncomplete = checkBox1.Checked;
            bool hidefuture = checkBox2.Checked;
            // Users above employee-level security, or employees allowed to view any employee's
            // report, may pick any doctor or group.
            bool employeeView = (admin.getSecurityAccess() != NORMETOAdmin.SecurityAccessEmployee ||
                (this.admin.currentEmp != null && this.admin.currentEmp.getViewAnyEmployeesReport()));
            // Non-doctor employees may also choose from the dropdown; a doctor without that right
            // only ever sees their own records.
            if (employeeView || (this.admin.currentEmp != null && this.admin.currentEmp.doctor == false))
            {
                // The "All Doctors" string matches neither type, so empids stays empty, which both
                // loops below treat as no doctor filter.
                if (comboBox1.SelectedItem is Employee)
                    empids.Add(((Employee)comboBox1.SelectedItem).empid);
                else if (comboBox1.SelectedItem is NORMETOGroupItem)
                    empids.AddRange(((NORMETOGroupItem)comboBox1.SelectedItem).ids.ToArray());
            }
            else
            {
                empids.Add(admin.getCurrentEmpid());
            }

            int locid = this.getLocationID();
            if (ValneVo.NotNullOrEmpty(mc))
            {
                for (int i = 0; i < mc.Length; i++)
                {
                    // In "only incomplete" mode, completed records are skipped.
                    if (displayIncomplete && mc[i].complete)
                        continue;

                    // Skips any record starting at or after midnight tomorrow. For example, a
                    // record at 09:00 tomorrow compares as -1 and is hidden, while one at 23:00
                    // today compares as 1 and is kept.
                    if (hidefuture && DateTime.Compare(DateTime.Today.AddDays(1), mc[i].startDateTime.Value) != 1)
                        continue;

                    // locid 0 means all locations; any other value must match the record's
                    // location.
                    if (locid != 0 && locid != mc[i].locid)
                        continue;

                    if (empids.Count == 0 || empids.Contains(mc[i].empid))
                    {
                        string[] str = new string[7];
                        // MedComp rows show seconds in the date, unlike RX rows; close-all and
                        // double-click parse this text back with DateTime.TryParse.
                        str[0] = NORMETOAdmin.displayDate(mc[i].startDateTime, "MM/dd/yyyy h:mm:ss tt");
                        AuditLog_RecordAction.AddWrapper wrapper = null;
                        str[1] = admin.getPatientName(mc[i].acctid, out wrapper);
                        str[2] = getDoctor(mc[i].empid);
                        str[3] = "";
                        str[4] = mc[i].getSummary();
                        str[5] = (mc[i].complete ? "YES" : "NO");
                        str[6] = mc[i].acctid.ToString();
                        ListViewItem item = new ListViewItem(str);
                        // Incomplete records are shown in red unless the company hides completion
                        // status, in which case every row is blue.
                        if (!mc[i].complete && !this.hideInComplete)
                            item.ForeColor = Color.Red;
                        else
                            item.ForeColor = Color.Blue;
                        item.Tag = new LviTagWrapper(mc[i].acctid, NORMETOAdmin.DataType.MedComp, mc[i]);
                        listView2.Items.Add(item);
                    }
                }
            }
            // The RX pass runs after the MedComp pass so that it can attach prescription summaries
            // to rows that already exist.
            if (NORMETOArray.NotNullOrEmpty(this.mcrx))
            {
                for (int j = 0; j < mcrx.Length; j++)
                {
                    if (displayIncomplete && mcrx[j].complete)
                        continue;

                    if (hidefuture && DateTime.Compare(DateTime.Today.AddDays(1), mcrx[j].startDateTime.Value) != 1)
                        continue;

                    if (locid != 0 && locid != mcrx[j].locid)
                        continue;

                    // Same doctor filter as the MedComp loop, written as a skip: an empty list
                    // lets every record through.
                    if (empids.Count > 0 && !empids.Contains(mcrx[j].empid))
                        continue;

                    bool process = false;
                    // Finds the first row with the same account id and fills its Prescription
                    // column. The match is by account only, so an RX merges into that account's
                    // first listed row whatever its date.
                    for (int z = 0; z < listView2.Items.Count; z++)
                    {
                        if (int.Parse(listView2.Items[z].SubItems[6].Text) == mcrx[j].acctid)
                        {
                            process = true;
                            listView2.Items[z].SubItems[3] = new ListViewItem.ListViewSubItem(listView2.Items[z], mcrx[j].getSummary());
                            break;
                        }
                    }
                    if (!process)
                    {
                        // In incomplete mode an RX without a matching MedComp row is not listed on
                        // its own.
                        if (displayIncomplete)
                            continue;

                        string[] str = new string[7];
                        str[0] = NORMETOAdmin.displayDate(mcrx[j].startDateTime, "MM/dd/yyyy h:mm tt");
                        AuditLog_RecordAction.AddWrapper wrapper = null;
                        str[1] = admin.getPatientName(mcrx[j].acctid, out wrapper);
                        str[2] = getDoctor(mcrx[j].empid);
                        str[3] = mcrx[j].getSummary();
                        str[4] = "";
                        // RX-only rows are always shown as complete and blue.
                        str[5] = ("YES");
                        str[6] = mcrx[j].acctid.ToString();
                        ListViewItem item = new ListViewItem(str);
                        item.ForeColor = Color.Blue;
                        item.Tag = new LviTagWrapper(mcrx[j].acctid, NORMETOAdmin.DataType.MedCompRx, mcrx[j]);
                        listView2.Items.Add(item);
                    }
                }
            }
            // textBox1 shows the row count.
            textBox1.Text = listView2.Items.Count.ToString();
            if (employeeView || (this.admin.currentEmp != null && this.admin.currentEmp.doctor == false))
            {
                // Groups are appended in a fixed order, so finding the first one already present
                // means a previous run added them all; the loop stops there.
                for (int i = 0; i < empGroups.Count; i++)
                {
                    if (comboBox1.Items.Contains(empGroups[i]))
                        break;
                    else
                        comboBox1.Items.Add(empGroups[i]);
                }
            }
            else
            {
                if (comboBox1.Items.Count > 1)
                {
                    // For a doctor-only view, index 1 holds the doctor's own Employee added by
                    // getDoctor during the listing. The handler is detached so selecting it does
                    // not call run again.
                    comboBox1.SelectedIndexChanged -= new System.EventHandler(this.comboBox1_SelectedIndexChanged);
                    comboBox1.SelectedIndex = 1;
                    comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
                }
            }
            comboBox1.Enabled = true;
            cmbLocation.Enabled = true;
            setAlAddWrapListView2();
            AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
        }

        /// <summary>
        /// Audit wrapper for the accounts currently listed; it is null when the list is empty,
        /// auditing is off or no account id reaches NORMETOAdmin.firstValid. Print, print-to-file
        /// and run all log through it.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapListView2;
        /// <summary>
        /// Audit wrapper returned while loading mc.
        /// </summary>
        public AuditLog_RecordAction.AddWrapper alAddWrapMc;
        public AuditLog_RecordAction.AddWrapper alAddWrapMcrx;
        /// <summary>
        /// Builds the audit record from the row tags, collecting account ids and noting which
        /// record types are present. Example descriptions: with both types present, "Patient name,
        /// MedComp date, provider, completion status, and pages modified, and MedComp RX date,
        /// Provider, and Spectacle/Contact Lens RX"; with RX only, "Patient name and MedComp RX
        /// date, Provider, and Spectacle/Contact Lens RX".
        /// </summary>
        private void setAlAddWrapListView2()
        {
            alAddWrapListView2 = null;
            if (listView2.Items == null || listView2.Items.Count < 1)
                return;
            List<int> acctids = null;
            bool mcFound = false, mcRXFound = false;
            foreach (ListViewItem lvi in this.listView2.Items)
            {
                if (lvi.Tag == null && lvi.Tag is LviTagWrapper == false)
                    continue;
                LviTagWrapper tag = (LviTagWrapper)lvi.Tag;
                // Account ids below NORMETOAdmin.firstValid are left out of the audit entry.
                if (tag.acctid < NORMETOAdmin.firstValid)
                    continue;
                ValneVo.Add(ref acctids, tag.acctid);
                if (tag.dataType.Equals(NORMETOAdmin.DataType.MedComp))
                    mcFound = true;
                else if (tag.dataType.Equals(NORMETOAdmin.DataType.MedCompRx))
                    mcRXFound = true;
            }
            if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(acctids))
            {
                AuditLog_RecordAction aa = new AuditLog_RecordAction(0, acctids, false, null, null, "patients");
                // The patient name counts as demographic data in the audit entry.
                aa.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                aa.description = "Patient name";
                if (mcFound)
                {
                    ValneVo.Add<NORMETOAdmin.DataType>(ref aa.dataTypeList, NORMETOAdmin.DataType.MedComp);
                    if (mcRXFound)
                        aa.description += ", ";
                    else
                        aa.description += " and ";
                    aa.description += "MedComp date, provider, completion status, and pages modified";
                }
                if (mcRXFound)
                {
                    ValneVo.Add<NORMETOAdmin.DataType>(ref aa.dataTypeList, NORMETOAdmin.DataType.MedCompRx);
                    if (mcFound)
                        aa.description += ",";
                    aa.description += " and MedComp RX date, Provider, and Spectacle/Contact Lens RX";
                }
                alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(aa);
            }
        }

        /// <summary>
        /// Toggling "only incomplete" re-lists from the loaded arrays.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            run();
        }

        /// <summary>
        /// Delete removes the selected row from the list only, not from the records, so the
        /// close-all and upload actions can skip it. Selection then moves to the next row, or to
        /// the previous one when the last row was removed.
        /// </summary>
        private void listView2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                try
                {
                    if (listView2.SelectedItems.Count > 0)
                    {
                        int index = listView2.SelectedItems[0].Index;
                        listView2.Items.RemoveAt(index);
                        if (listView2.Items.Count > index)
                            listView2.Items[index].Selected = true;
                        else if (index > 0)
                            listView2.Items[index - 1].Selected = true;
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Only a Yes answer proceeds; No and Cancel do nothing. Each row is closed by account id
        /// and the date parsed from its first column, and rows whose date text fails to parse are
        /// skipped. Any exception stops the loop and is shown, then the success count is reported
        /// and the form closes.
        /// </summary>
        private void btnCloseAllMedRecs_Click(object sender, EventArgs e)
        {
            int medRecGoodCount = 0;
            if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show("Are you sure you want to close all med recs?\r\n (You can press the delete key to remove certain med recs from list)",
                "Close All Listed Med Recs", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Hand))
            {
                try
                {
                    for (int y = 0; y < listView2.Items.Count; y++)
                    {
                        int acctid = int.Parse(listView2.Items[y].SubItems[6].Text);
                        DateTime dt;
                        bool dateconv = DateTime.TryParse(listView2.Items[y].SubItems[0].Text, out dt);
                        if (dateconv)
                        {
                            if (admin.closeMedRec(acctid, dt))
                                medRecGoodCount++;
                        }
                    }
                }
                catch (Exception eh)
                {
                    MessageBox.Show("error: " + eh);
                }
                MessageBox.Show("Medical Records Closed : " + medRecGoodCount);
                Close();
            }
        }

        /// <summary>
        /// Records chosen for upload by either upload button and read by bw_DoWork on the worker
        /// thread.
        /// </summary>
        List<MedComp> list;

        /// <summary>
        /// Walks the rows from last to first so that RemoveAt does not shift rows not yet visited.
        /// It removes incomplete rows when the Complete column is visible. It also removes rows
        /// whose account already has a user-log entry with the code pair passed since the record's
        /// start, matching the dialog's "not previously uploaded" rule; every remaining row's
        /// record goes into list.
        /// </summary>
        private void uploadMedRecsBtn_Click(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing)
                return;
            this.list = new List<MedComp>();
            for (int i = listView2.Items.Count - 1; i >= 0; i--)
            {
                if (listView2.Items[i].Tag == null || listView2.Items[i].Tag is repPage_MedRec.LviTagWrapper == false)
                    continue;
                LviTagWrapper wrap = (LviTagWrapper)listView2.Items[i].Tag;
                if (wrap.mc == null)
                    continue;
                MedComp mc = wrap.mc;
                if (listView2.Columns[5].Width != 0 && !mc.complete)
                {
                    listView2.Items.RemoveAt(i);
                    continue;
                }

                Userlog[] logs = this.admin.getUserLog(mc.startDateTime, DateTime.Today, null, 0, 0, mc.acctid, new int[][] { new int[] { 33, 6 } }, null, null, 5000);
                if (logs.Length < 1)
                    this.list.Add(mc);
                else
                    listView2.Items.RemoveAt(i);
            }
            // The removals above change the listed accounts, so the audit wrapper is rebuilt.
            setAlAddWrapListView2();

            // The "marked Complete" line is left out of the prompt when the Complete column is
            // hidden, because completeness was not checked.
            if (listView2.Columns.Count > 5)
                if (DialogResult.Yes == MessageBox.Show("Upload All Medical Records, which\r\n" +
                (listView2.Columns[5].Width == 0 ? "" : "* Have been marked Complete\r\n") +
                "* Have not been previously uploaded", "Confirm Upload?", MessageBoxButtons.YesNoCancel))
                {
                    // Uploading runs on a BackgroundWorker; progress and completion events come
                    // back on the UI thread and update label2.
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.DoWork += new DoWorkEventHandler(bw_DoWork);
                    bw.WorkerReportsProgress = true;
                    bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                    bw.RunWorkerAsync();
                }
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            label2.Text = "";
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            label2.Text = e.UserState.ToString();
        }

        private StringBuilder workerText;
        /// <summary>
        /// Reports progress before and after each upload. Example with 4 records at i = 1:
        /// "Uploading... 25% 1 out of 4", then "Uploading... 25.5% 1 out of 4", since ".5" is
        /// appended to the integer percentage.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            workerText = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                MedComp mc = list[i];
                BackgroundWorker worker = (BackgroundWorker)sender;
                worker.ReportProgress(0, "Uploading... " + ((i * 100) / list.Count).ToString() + "% " + i.ToString() + " out of " + list.Count.ToString());
                recPage.uploadEHR(admin, mc.acctid, true, mc.startDateTime, false);
                worker.ReportProgress(0, "Uploading... " + ((i * 100) / list.Count).ToString() + ".5% " + i.ToString() + " out of " + list.Count.ToString());
            }
        }

        /// <summary>
        /// Three business days, widened by two calendar days when today is Monday, Tuesday or
        /// Wednesday to cover the weekend. For example, on a Monday a record from the previous
        /// Wednesday is 5 days old, which is within the limit of 5.
        /// </summary>
        bool isWithinThreeBusinessDays(DateTime? dt)
        {
            //calc three business days
            int businessDays = 3;
            if (System.DateTime.Today.DayOfWeek.Equals(DayOfWeek.Monday) || DateTime.Today.DayOfWeek.Equals(DayOfWeek.Tuesday) || DateTime.Today.DayOfWeek.Equals(DayOfWeek.Wednesday))
            {
                businessDays += 2;
            }

            return System.DateTime.Today.Subtract(dt.Value).Days <= businessDays;
        }

        /// <summary>
        /// The "hide future" checkbox is shown only while the close-all button is, which happens in
        /// incomplete mode.
        /// </summary>
        private void btnCloseAllMedRecs_VisibleChanged(object sender, EventArgs e)
        {
            checkBox2.Visible = btnCloseAllMedRecs.Visible;
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            run();
        }

        /// <summary>
        /// Same filtering as uploadMedRecsBtn_Click, but it walks forward and steps the index back
        /// after each removal. Its prompt always lists the completion rule, and the button starts
        /// hidden.
        /// </summary>
        private void uploadMedRecAndClinSumryBtn_Click(object sender, EventArgs e)
        {
            this.list = new List<MedComp>();
            for (int i = 0; i < listView2.Items.Count; i++)
            {
                if (listView2.Items[i].Tag == null || listView2.Items[i].Tag is repPage_MedRec.LviTagWrapper == false)
                    continue;
                LviTagWrapper wrap = (LviTagWrapper)listView2.Items[i].Tag;
                if (wrap.mc == null)
                    continue;
                MedComp mc = wrap.mc;
                if (listView2.Columns[5].Width != 0 && !mc.complete)
                {
                    listView2.Items.Remove(listView2.Items[i]);
                    i--;
                    continue;
                }

                Userlog[] logs = admin.getUserLog(mc.startDateTime, DateTime.Today, null, 0, 0, mc.acctid, new int[][] { new int[] { 33, 6 } }, null, null, 5000);
                if (logs.Length < 1)
                {
                    list.Add(mc);
                }
                else
                {
                    listView2.Items.Remove(listView2.Items[i]);
                    i--;
                }
            }
            setAlAddWrapListView2();

            if (DialogResult.Yes == MessageBox.Show("Upload All Medical Records, which\r\n" +
                "1: Status marked Complete\r\n" +
                "2: Medical Records have not been previously uploaded", "Confirm Upload?", MessageBoxButtons.YesNoCancel))
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(bw_DoWork);
                bw.WorkerReportsProgress = true;
                bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// A location change re-lists with the new location filter.
        /// </summary>
        private void cmbLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            run();
        }

        /// <summary>
        /// Reloads data by opening a new report with the current dates, display type, checkbox
        /// states and location; the new form shows itself, then this one closes.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            repPage_MedRec report = new repPage_MedRec(admin, sdate, edate, recDispType, checkBox1.Checked, checkBox2.Checked, getLocationID());
            this.Close();
        }
    }
}
