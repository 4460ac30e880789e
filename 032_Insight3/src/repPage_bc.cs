/*
 * Shows a billing code report for a date range. A background worker loads the transactions and
 * bills. The form then groups the transactions by bill code into summary rows in listView1, with
 * quantity and amount totals, filtered by the chosen doctor or doctor group, insurance and
 * location. Double-clicking a summary row fills listView2 with the matching single transactions,
 * and double-clicking one of those opens its invoice. The start flag is true while a load is
 * pending: it makes doWork fetch data and stops insurance changes from reloading until
 * workCompleted has filled the combo boxes and created map. Views, prints and exports go through
 * audit-log wrappers.
 */
namespace Insight3
{
    using normeto.libs;
    using normeto.opti.utilities;
    using Callaren;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Text;

    public class repPage_bc : Form
    {
        /// <summary>
        /// Read once in the constructor; getGroup passes them to Billing.getBillGroups the first
        /// time cats is needed.
        /// </summary>
        private string[] billGroupDefaults;
        public Billing[] bills;
        private Button button1;
        private Button button2;
        private Button button3;
        /// <summary>
        /// Group names indexed by a bill's group number, filled lazily by getGroup.
        /// </summary>
        public string[] cats;
        private ComboBox cmbLocation;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ComboBox comboBox1;
        private DateTime? eday;
        public List<int> empids;
        private Label label1;
        private Label label2;
        private Label label39;
        public Label lblLoc;
        private NORMETOListView listView1;
        private NORMETOListView listView2;
        private NORMETOAdmin admin;
        /// <summary>
        /// Bill codes in the same order as the rows of listView1, so a code's index here is also
        /// its row index; reload relies on this while listView1.Sorting is None.
        /// </summary>
        public List<string> map;
        private ProgressBar progressBar1;
        private DateTime? sday;
        /// <summary>
        /// True from construction or Refresh until workCompleted has filled the filters; doWork
        /// only loads data while it is set.
        /// </summary>
        public bool start;
        public string status;
        private TextBox textBox1;
        private ComboBox cmbInsurance;
        public Label label3;
        public Trans[] trans;
        private Button btnRefresh;
        /// <summary>
        /// Audit wrapper returned with the loaded transactions; button1_Click reuses it to log
        /// printing.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapTrans;
        /// <summary>
        /// Grand total of the last summary, restored by the Back button after a drill-down replaced
        /// the text box value.
        /// </summary>
        private long mainTot;
        /// <summary>
        /// Audit wrappers for the summary and detail lists, handed to printToFile; each is reset
        /// when its list is rebuilt.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapListView1Trans;
        private Container components = null;
        private AuditLog_RecordAction.AddWrapper alAddWrapListView2Trans = null;

        /// <summary>
        /// The six summary columns are added here because InitializeComponent gives listView1 none.
        /// Once the form is shown, run starts the asynchronous load.
        /// </summary>
        public repPage_bc(NORMETOAdmin _admin, DateTime? sday, DateTime? eday)
        {
            this.trans = new Trans[0];
            this.bills = new Billing[0];
            this.start = true;
            this.admin = _admin;
            this.billGroupDefaults = this.admin.readBillGroupDefaults();
            this.sday = sday;
            this.eday = eday;
            this.InitializeComponent();
            normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
            this.label39.Text = new StringBuilder().Append("Dates: ").Append(NORMETOAdmin.displayDate(sday)).Append(" - ").Append(NORMETOAdmin.displayDate(eday)).ToString();
            this.addColumnHeader("Bill Code", 100, true);
            this.addColumnHeader("Proc Code", 100, false);
            this.addColumnHeader("Description", 260, true);
            this.addColumnHeader("Group", 200, true);
            this.addColumnHeader("Quantity", 150, true);
            this.addColumnHeader("Amount", 100, false);
            listView1.ColumnClick += new ColumnClickEventHandler(normeto.opti.utilities.Utilities.columnClick);
            this.Show();
            this.run();
        }

        /// <summary>
        /// Passing alignL as false right-aligns the column, as used for Proc Code and Amount.
        /// </summary>
        private void addColumnHeader(string text, int size, bool alignL)
        {
            HorizontalAlignment left = HorizontalAlignment.Left;
            if (!alignL)
            {
                left = HorizontalAlignment.Right;
            }
            this.listView1.Columns.Add(text, size, left);
        }

        /// <summary>
        /// Keeps map free of duplicates; reload calls it only after findItem has reported the code
        /// as new.
        /// </summary>
        private void addItem(string bc)
        {
            if (!this.map.Contains(bc)) this.map.Add(bc);
        }

        /// <summary>
        /// Prints whichever list is currently visible together with the header controls. The
        /// location controls are included only when they are shown.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                this.AutoScrollPosition = new Point(0, 0);
                PrintDocument document = new PrintDocument();
                PrintPreviewDialog dialog = new PrintPreviewDialog();
                CNIPrinter printer = new CNIPrinter(null, 0.85f);
                if (this.listView1.Visible)
                {
                    printer.ct.Add(this.listView1);
                }
                else
                {
                    printer.ct.Add(this.listView2);
                }
                if (this.cmbLocation.Visible)
                {
                    printer.ct.Add(this.cmbLocation);
                    printer.ct.Add(this.lblLoc);
                }
                printer.ct.Add(this.label1);
                printer.ct.Add(this.label39);
                printer.ct.Add(this.comboBox1);
                printer.ct.Add(this.textBox1);
                // When no printer settings come back, nothing is printed and no print is logged.
                PrinterSettings printerSettings = this.admin.getPrinterSettings();
                if (printerSettings != null)
                {
                    AuditLog_RecordAction.convertAndAdd2(this.alAddWrapTrans, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    document.PrintPage += new PrintPageEventHandler(printer.print_PrintPage);
                    document.DefaultPageSettings = printerSettings.DefaultPageSettings;
                    dialog.Document = document;
                    dialog.FormBorderStyle = FormBorderStyle.Fixed3D;
                    dialog.SetBounds(20, 20, this.Width, this.Height);
                    document.PrinterSettings = printerSettings;
                    CNIPrinter.FixFPU();
                    // The admin setting chooses between the preview dialog and printing straight
                    // to the printer.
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
                normeto.opti.utilities.Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Keeps Print to File enabled exactly when Print is, so both unlock together once the load
        /// completes.
        /// </summary>
        private void button1_EnabledChanged(object sender, EventArgs e)
        {
            this.button3.Enabled = this.button1.Enabled;
        }

        /// <summary>
        /// Back button: returns from the drill-down to the summary and restores its grand total.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.textBox1.Text = NORMETOAdmin.displayMoney(this.mainTot);
            this.listView1.BringToFront();
            this.listView1.Visible = true;
            this.listView2.Visible = false;
            this.button2.Visible = false;
        }

        /// <summary>
        /// Exports the visible list and passes the audit wrapper that matches it.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (this.listView1.Visible)
            {
                normeto.libs.Utilities2.printToFile(listView1, "billcode", null, this.alAddWrapListView1Trans);
            }
            else
            {
                normeto.libs.Utilities2.printToFile(listView2, "billcode", null, this.alAddWrapListView2Trans);
            }
        }

        /// <summary>
        /// Empties the summary rows and map together so their indexes stay aligned, and drops any
        /// sorter left from earlier column clicks.
        /// </summary>
        private void clear()
        {
            this.listView1.Items.Clear();
            this.map.Clear();
            this.listView1.ListViewItemSorter = null;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.button2.Visible = false;
            this.reload();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on the worker thread and touches no controls. It loads the transactions for the
        /// date range and every bill only when start is set.
        /// </summary>
        private void doWork(object sender, DoWorkEventArgs e)
        {
            if (this.start)
            {
                this.trans = this.admin.getTrans(this.sday, this.eday, out this.alAddWrapTrans);
                AuditLog_RecordAction.AddWrapper.set(this.alAddWrapTrans, null, new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.None }));
                this.bills = this.admin.getBills();
            }
        }

        /// <summary>
        /// A null bill code is reported as not found.
        /// </summary>
        private int findItem(string bc)
        {
            if (bc == null)
            {
                return -1;
            }
            return this.map.IndexOf(bc);
        }

        /// <summary>
        /// Returns -1 for TAX and TAX2, the matching bill's group number, or 0 when no bill has
        /// that id. For example, an unknown code "X9" gives 0 and so the name in cats[0].
        /// </summary>
        private int getBillGroup(string bc)
        {
            if ((string.Equals(bc, "TAX") || string.Equals(bc, "TAX2")))
            {
                return -1;
            }
            for (int billGroup=0; billGroup < this.bills.Length; billGroup++)
            {
                if (string.Equals(bc, this.bills[billGroup].billid))
                {
                    return this.bills[billGroup].group;
                }
            }
            return 0;
        }

        /// <summary>
        /// Looks for the employee among the doctor combo items, skipping index 0. An id that is not
        /// listed, such as 42, gives "NA 42".
        /// </summary>
        private string getEmpName(int empid)
        {
            for (int group= 1; group < this.comboBox1.Items.Count; group++)
            {
                if (this.comboBox1.Items[group] is Employee)
                {
                    if (empid == ((Employee) this.comboBox1.Items[group]).empid)
                    {
                        return ((Employee) this.comboBox1.Items[group]).initials;
                    }
                }
            }
            return new StringBuilder().Append("NA ").Append(empid).ToString();
        }

        /// <summary>
        /// Turns a bill code into a group name: "Tax" for the tax codes, the cats entry for a known
        /// group number, otherwise "None".
        /// </summary>
        private string getGroup(string bc)
        {
            if (this.cats == null)
            {
                string[] strArray1 = this.billGroupDefaults;
                this.cats = Billing.getBillGroups(strArray1);
            }
            int billGroup = this.getBillGroup(bc);
            if (billGroup == -1)
            {
                return "Tax";
            }
            try
            {
                if (billGroup < this.cats.Length)
                {
                    return this.cats[billGroup];
                }
            }
            catch (Exception)
            {
            }
            return "None";
        }

        /// <summary>
        /// Uses the selected location's id only on multi-location setups with a selection;
        /// otherwise it returns 1, so the location tests in reload and lv_dc then keep only locid
        /// 1.
        /// </summary>
        private int getLocationID()
        {
            if (this.admin.multiLocation && (this.cmbLocation.SelectedIndex!=-1))
            {
                return ((NORMETOLocation) this.cmbLocation.SelectedItem).locid;
            }
            return 1;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_bc));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label39 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.lblLoc = new System.Windows.Forms.Label();
            this.cmbInsurance = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.listView2 = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(347, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Billing Code Report";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.comboBox1.Items.AddRange(new object[] {
            "All Doctors"});
            this.comboBox1.Location = new System.Drawing.Point(472, 16);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(248, 27);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Enabled = false;
            this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(734, 16);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(104, 24);
            this.button1.TabIndex = 5;
            this.button1.Text = "Print";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.EnabledChanged += new System.EventHandler(this.button1_EnabledChanged);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label39
            // 
            this.label39.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label39.Location = new System.Drawing.Point(24, 16);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(296, 27);
            this.label39.TabIndex = 58;
            this.label39.Text = "Date:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(216, 264);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(608, 23);
            this.progressBar1.TabIndex = 66;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(240, 216);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 23);
            this.label2.TabIndex = 67;
            this.label2.Text = "Tabulating Results";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(864, 15);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(100, 22);
            this.textBox1.TabIndex = 8;
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.Enabled = false;
            this.button3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(734, 40);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(104, 24);
            this.button3.TabIndex = 6;
            this.button3.Text = "Print to File";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(913, 42);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 24);
            this.button2.TabIndex = 7;
            this.button2.Text = "Back";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.FormattingEnabled = true;
            this.cmbLocation.Location = new System.Drawing.Point(472, 47);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(248, 24);
            this.cmbLocation.Sorted = true;
            this.cmbLocation.TabIndex = 1;
            this.cmbLocation.Visible = false;
            // 
            // lblLoc
            // 
            this.lblLoc.AutoSize = true;
            this.lblLoc.Location = new System.Drawing.Point(412, 51);
            this.lblLoc.Name = "lblLoc";
            this.lblLoc.Size = new System.Drawing.Size(61, 16);
            this.lblLoc.TabIndex = 164;
            this.lblLoc.Text = "Location:";
            this.lblLoc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLoc.Visible = false;
            // 
            // cmbInsurance
            // 
            this.cmbInsurance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInsurance.Enabled = false;
            this.cmbInsurance.FormattingEnabled = true;
            this.cmbInsurance.Location = new System.Drawing.Point(86, 44);
            this.cmbInsurance.Name = "cmbInsurance";
            this.cmbInsurance.Size = new System.Drawing.Size(248, 24);
            this.cmbInsurance.Sorted = true;
            this.cmbInsurance.TabIndex = 2;
            this.cmbInsurance.SelectedIndexChanged += new System.EventHandler(this.cmbInsurance_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 16);
            this.label3.TabIndex = 166;
            this.label3.Text = "Insurance:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // listView2
            // 
            this.listView2.AllowSortByColumn = true;
            this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader7,
            this.columnHeader6});
            this.listView2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.Location = new System.Drawing.Point(8, 72);
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(968, 456);
            this.listView2.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView2.TabIndex = 4;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.Visible = false;
            this.listView2.DoubleClick += new System.EventHandler(this.lv2_dc);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 118;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Bill Code";
            this.columnHeader2.Width = 95;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Description";
            this.columnHeader3.Width = 241;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Doctor";
            this.columnHeader4.Width = 61;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Patient";
            this.columnHeader5.Width = 178;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Invoice";
            this.columnHeader7.Width = 131;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Amount";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader6.Width = 113;
            // 
            // listView1
            // 
            this.listView1.AllowSortByColumn = true;
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(8, 72);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(968, 456);
            this.listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.lv_dc);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Navy;
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(843, 42);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(70, 24);
            this.btnRefresh.TabIndex = 167;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // repPage_bc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(1000, 534);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.cmbInsurance);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.lblLoc);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.listView1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "repPage_bc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Billing Code Report";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Drill-down for the double-clicked summary row: lists each transaction with that bill
        /// code that passes the same doctor, insurance and location filters, shows their total, and
        /// logs the patient data being displayed.
        /// </summary>
        private void lv_dc(object sender, EventArgs e)
        {
            this.alAddWrapListView2Trans = null;
            List<Trans> list = null;
            List<int> list2 = new List<int>();
            // Index 0 is the "All Doctors" entry, which leaves list2 empty and so applies no
            // doctor filter.
            if (this.comboBox1.SelectedIndex != 0)
            {
                if (this.comboBox1.SelectedItem is Employee)
                {
                    list2.Add(((Employee) this.comboBox1.SelectedItem).empid);
                }
                else if (this.comboBox1.SelectedItem is NORMETOGroupItem)
                {
                    list2.AddRange(((NORMETOGroupItem) this.comboBox1.SelectedItem).ids.ToArray());
                }
            }
            // The first summary column holds the bill code.
            string text = this.listView1.SelectedItems[0].SubItems[0].Text;
            int insid = 0;
            if (this.cmbInsurance.SelectedItem is Insurance)
            {
                insid = ((Insurance) this.cmbInsurance.SelectedItem).insid;
            }
            int locationID = this.getLocationID();
            this.listView2.Items.Clear();
            long num2 = 0L;
            for (int i = 0; i < this.trans.Length; i++)
            {
                if (((string.Equals(this.trans[i].bc, text) && ((list2.Count == 0) || list2.Contains(this.trans[i].in_empid))) && ((insid == 0) || (insid == this.trans[i].insid))) && ((locationID == 0) || (locationID == this.trans[i].locid)))
                {
                    num2 += this.trans[i].pat_bal + this.trans[i].ins_bal;
                    // Eight values for seven columns: the eighth, acctid, stays as a hidden
                    // subitem that lv2_dc reads back with the invoice id.
                    string[] items = new string[] { NORMETOAdmin.displayDate(this.trans[i].invoicedt), text, this.trans[i].getDesc(), this.getEmpName(this.trans[i].in_empid), null, null, null, null };
                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    // The wrapper returned with each patient name is not kept; one combined audit
                    // record is written after the loop.
                    items[4] = this.admin.getPatientName(this.trans[i].acctid, out alAddWrap);
                    items[5] = this.trans[i].invoiceid.ToString();
                    items[6] = NORMETOAdmin.displayMoney(this.trans[i].pat_bal + this.trans[i].ins_bal);
                    items[7] = this.trans[i].acctid.ToString();
                    this.listView2.Items.Add(new ListViewItem(items));
                    normeto.opti.utilities.ValneVo.Add<Trans>(ref list, this.trans[i]);
                }
            }
            this.textBox1.Text = NORMETOAdmin.displayMoney(num2);
            // Only matched transactions with a positive acctid go into the audit record for the
            // detail view.
            if (normeto.opti.utilities.ValneVo.NotNullOrEmpty<Trans>(list))
            {
                List<int> list3 = null;
                foreach (Trans trans in list)
                {
                    if(trans.acctid <= 0)
                    {
                        continue;
                    }
                    normeto.opti.utilities.ValneVo.Add<int>(ref list3, trans.acctid);
                }
                if (normeto.opti.utilities.ValneVo.NotNullOrEmpty<int>(list3))
                {
                    AuditLog_RecordAction action = new AuditLog_RecordAction(0, list3, false, null, null, "patients", 0L, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.None, false, null, null, null) {
                        dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.TransactionData }),
                        subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics, NORMETOAdmin.SubDataType.None }),
                        description = "Patient name and Transaction Data"
                    };
                    this.alAddWrapListView2Trans = new AuditLog_RecordAction.AddWrapper(action);
                    AuditLog_RecordAction.convertAndAdd2(this.alAddWrapListView2Trans, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
            }
            // Swaps the summary for the detail list and shows Back, which swaps them back.
            this.listView1.Visible = false;
            this.listView2.Visible = true;
            this.listView2.BringToFront();
            this.button2.Visible = true;
        }

        /// <summary>
        /// Opens the invoice and patient behind the double-clicked detail row through the admin's
        /// main-window loader.
        /// </summary>
        private void lv2_dc(object sender, EventArgs e)
        {
            if (this.listView2.SelectedItems.Count == 0)
            {
                return;
            }
            try
            {
                // Rows without the hidden account subitem are ignored.
                if (this.listView2.SelectedItems[0].SubItems.Count < 8)
                {
                    return;
                }
                int acctid = int.Parse(this.listView2.SelectedItems[0].SubItems[7].Text);
                int invoice_id = int.Parse(this.listView2.SelectedItems[0].SubItems[5].Text);

                // load the invoice and patient
                this.admin.loadMainEH(null, new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.Invoice, acctid, invoice_id, null));
            }
            catch (NORMETOException)
            {
            }
        }

        /// <summary>
        /// Shows the worker's status text in the title label when a report at 10 percent carries a
        /// message.
        /// </summary>
        private void progChanged(object sender, ProgressChangedEventArgs e)
        {
            if ((e.ProgressPercentage == 10) && (e.UserState != null))
            {
                this.label1.Text = e.UserState.ToString();
            }
        }

        /// <summary>
        /// Rebuilds the summary from the loaded transactions under the current filters. Each bill
        /// code gets one row, and repeats add to its quantity and amount. The grand total is stored
        /// in mainTot.
        /// </summary>
        private void reload()
        {
            alAddWrapListView1Trans = null;
            List<Trans> list = null;
            this.clear();
            this.comboBox1.Enabled = false;
            this.cmbInsurance.Enabled = false;
            this.listView1.Visible = false;
            // With no sort order, Items.Add appends rows in order. A sorted list would insert new
            // rows elsewhere, and map indexes would no longer match row indexes.
            this.listView1.Sorting = SortOrder.None;
            if (this.comboBox1.Items.Count == 0)
            {
                this.listView1.Visible = false;
                this.listView2.Visible = false;
                return;
            }
            // The "All Doctors" string is neither an Employee nor a group, so empids stays empty
            // and every doctor passes.
            this.empids = new List<int>();
            if (this.comboBox1.SelectedItem is Employee)
            {
                this.empids.Add(((Employee) this.comboBox1.SelectedItem).empid);
            }
            else if (this.comboBox1.SelectedItem is NORMETOGroupItem)
            {
                this.empids.AddRange(((NORMETOGroupItem) this.comboBox1.SelectedItem).ids);
            }
            int insid = 0;
            if (this.cmbInsurance.SelectedItem is Insurance)
            {
                insid = ((Insurance) this.cmbInsurance.SelectedItem).insid;
            }
            long num2 = 0L;
            int locationID = this.getLocationID();
            // Insurance id 0 and location id 0 mean no filter on that field.
            for (int i = 0; i < this.trans.Length; i++)
            {
                // Every loaded transaction goes into list, whether or not it matches, so the audit
                // record covers all loaded accounts.
                normeto.opti.utilities.ValneVo.Add<Trans>(ref list, this.trans[i]);
                // Integer progress: with 250 transactions, i = 125 gives 12500 / 250 = 50.
                this.progressBar1.Value = (i * 100) / this.trans.Length;
                if (((this.empids.Count == 0) || this.empids.Contains(this.trans[i].in_empid)) && ((locationID == 0) || (locationID == this.trans[i].locid)) && ((insid == 0) || (insid == this.trans[i].insid)))
                {
                    int itemIndex = this.findItem(this.trans[i].bc);
                    num2 += this.trans[i].ins_bal + this.trans[i].pat_bal;
                    if (itemIndex == -1)
                    {
                        this.addItem(this.trans[i].bc);
                        Trans trans = this.trans[i];
                        string[] items = new string[6];
                        items[0] = trans.bc;
                        // The procedure code and description are read from the transaction's XML
                        // under the keys "b" and "a".
                        items[1] = CNIcomponent.getStrFromXML(trans.xml, "b");
                        items[2] = CNIcomponent.getStrFromXML(trans.xml, "a");
                        items[3] = this.getGroup(trans.bc);
                        // Returns count as negative quantities, so they subtract from the bill
                        // code's total.
                        if (trans.isReturn())
                        {
                            items[4] = "-" + trans.getQuant().ToString();
                        }
                        else
                        {
                            items[4] = trans.getQuant().ToString();
                        }
                        items[5] = NORMETOAdmin.displayMoney(trans.pat_bal + trans.ins_bal);
                        this.listView1.Items.Add(new ListViewItem(items));
                    }
                    else
                    {
                        ListViewItem item = this.listView1.Items[itemIndex];
                        // Adds the signed quantity to the value in the row. A row showing 2
                        // followed by a return of 1 becomes 2 + (-1) = 1. The amount is parsed
                        // back from its display text and summed the same way.
                        int num4 = (int.Parse(item.SubItems[4].Text) + (this.trans[i].isReturn() ? -this.trans[i].getQuant() : this.trans[i].getQuant()));
                        long num5 = NORMETOAdmin.getMoneyValue(item.SubItems[5].Text) + (this.trans[i].pat_bal + this.trans[i].ins_bal);
                        Trans trans2 = this.trans[i];
                        item.SubItems[3].Text = this.getGroup(trans2.bc);
                        item.SubItems[4].Text = num4.ToString();
                        item.SubItems[5].Text = NORMETOAdmin.displayMoney(num5);
                    }
                }
            }
            this.mainTot = num2;
            this.textBox1.Text = NORMETOAdmin.displayMoney(num2);
            if (normeto.opti.utilities.ValneVo.NotNullOrEmpty<Trans>(list))
            {
                List<int> list2 = null;
                foreach (Trans trans in list)
                {
                    if(trans.acctid <= 0)
                    {
                        continue;
                    }
                    normeto.opti.utilities.ValneVo.Add<int>(ref list2, trans.acctid);
                }
                if (normeto.opti.utilities.ValneVo.NotNullOrEmpty<int>(list2))
                {
                    AuditLog_RecordAction action = new AuditLog_RecordAction(0, list2, false, null, null, "trans_data", 0L, null, NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.None, false, null, null, null) {
                        subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.None }),
                        description = "Transaction Data"
                    };
                    this.alAddWrapListView1Trans = new AuditLog_RecordAction.AddWrapper(action);
                    AuditLog_RecordAction.convertAndAdd2(this.alAddWrapListView1Trans, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
            }
            // Adds the totals row, then resets the shared sort state in Utilities and simulates a
            // click on the first column so the new rows get sorted.
            normeto.opti.utilities.Utilities.generateTotals(this.listView1);
            this.listView1.Sorting = SortOrder.Ascending;
            normeto.opti.utilities.Utilities.pop_up = 0;
            normeto.opti.utilities.Utilities.ascend = false;
            normeto.opti.utilities.Utilities.columnClick(this.listView1, new ColumnClickEventArgs(0));
            this.listView1.Visible = true;
            this.listView1.BringToFront();
            this.comboBox1.Enabled = true;
            this.cmbInsurance.Enabled = true;
            this.Refresh();
        }

        /// <summary>
        /// Event-handler form of reload, attached to the location combo once loading is done.
        /// </summary>
        private void reload(object sender, EventArgs e)
        {
            this.comboBox1_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Resets the filters and views, then loads data on a BackgroundWorker. doWork runs off the
        /// UI thread, and workCompleted runs back on it to fill the filters and trigger the first
        /// reload.
        /// </summary>
        private void run()
        {
            this.button1.Enabled = false;
            this.lblLoc.Visible = false;
            this.cmbLocation.Visible = false;
            this.cmbLocation.Items.Clear();
            this.comboBox1.Items.Clear();
            this.comboBox1.Items.Add("All Doctors");
            this.cmbInsurance.Items.Clear();
            // Detached so that filling the location list during the load cannot fire a reload;
            // workCompleted attaches it again at its end.
            this.cmbLocation.SelectedIndexChanged -= new EventHandler(this.reload);
            this.comboBox1.Enabled = false;
            this.cmbInsurance.Enabled = false;
            this.listView1.Visible = false;
            BackgroundWorker worker = new BackgroundWorker {
                WorkerReportsProgress = true
            };
            worker.DoWork += new DoWorkEventHandler(this.doWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(this.progChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Enables printing, then on a fresh load fills the location, doctor and insurance filters.
        /// </summary>
        private void workCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.button1.Enabled = true;
            if (this.start)
            {
                if (this.admin.multiLocation)
                {
                    this.lblLoc.Visible = true;
                    this.cmbLocation.Visible = true;
                    this.admin.setLocs(this.cmbLocation, true, false);
                }
                // Users without access level 1, users allowed to view any employee's report, and
                // non-doctors get every doctor and doctor group. A doctor limited to their own
                // data gets only themselves.
                if ((this.admin.getSecurityAccess() != 1) || this.admin.currentEmp.getViewAnyEmployeesReport() || !this.admin.currentEmp.doctor)
                {
                    this.comboBox1.Items.AddRange(this.admin.getAllDrs());
                    List<NORMETOGroupItem> allGroupsButOnlyDoctors = EmployeeGroup.getAllGroups(true, true);
                    this.comboBox1.Items.AddRange(allGroupsButOnlyDoctors.ToArray());
                }
                else
                {
                    this.comboBox1.Items.Add(this.admin.currentEmp);
                    // Removes "All Doctors" so the current employee is the only choice, at index
                    // 0.
                    this.comboBox1.Items.RemoveAt(0);
                }
                this.cmbInsurance.Items.AddRange(this.admin.getInsurances());
                // Turning Sorted on and off sorts the insurance entries once, so the "All
                // Insurance" entry inserted next stays at index 0.
                this.cmbInsurance.Sorted = true;
                this.cmbInsurance.Sorted = false;
                this.cmbInsurance.Items.Insert(0, "All Insurance");
                // start is still true here, so this selection does not trigger a reload.
                this.cmbInsurance.SelectedIndex = 0;
                // map must exist before the reload that follows, because clear() empties it.
                this.map = new List<string>();
                this.start = false;
                // Selecting the first doctor entry fires comboBox1_SelectedIndexChanged, which
                // builds the first summary.
                if (this.comboBox1.Items.Count > 0) this.comboBox1.SelectedIndex = 0;
                this.cmbLocation.SelectedIndexChanged += new EventHandler(this.reload);
            }
            else
            {
                this.reload();
            }
        }

        /// <summary>
        /// Ignored while a load is pending, so filling the insurance combo does not reload early.
        /// </summary>
        private void cmbInsurance_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(!this.start) this.reload();
        }

        /// <summary>
        /// Setting start before run makes doWork fetch the transactions and bills again and rebuild
        /// the filters.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.start = true;
            this.run();
        }
    }
}
