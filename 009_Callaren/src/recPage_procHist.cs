/*
 * Shows one patient's procedure history in a read-only grid, built from invoice transactions that
 * are neither void nor returns plus procedures that MedComp.getMedRecProcedures derives from
 * MedComp records. The constructor loads the patient, centres the header labels, defines the table
 * columns and fills the category list. Load binds the grid and starts a background worker. The
 * worker creates detached rows off the UI thread, and the completion handler attaches them to the
 * table and sizes the columns. A category filter, double-click navigation to an invoice, printing
 * and print-to-file then act on the filled grid, each writing audit-log entries.
 */
using VelteRix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    public class recPage_procHist : Form
    {
        /// <summary>
        /// Table behind the grid. Its columns are fixed in the constructor, and rows are only
        /// attached in bw_RunWorkerCompleted, on the UI thread.
        /// </summary>
        DataTable medTable = null;
        /// <summary>
        /// View over medTable. Its Filter string is the only thing the category selection changes;
        /// the underlying rows are never removed.
        /// </summary>
        BindingSource bs;
        normeto.libs.NORMETOAdmin admin;
        int acctid;
        bool printPreview, selectPrinter;
        DataGridViewPrinter myDGPrinter;
        normeto.libs.Patient pat;
        normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapPat = null;
        /// <summary>
        /// Invoices read by the worker. An invoice row's hidden "Index" column holds its position
        /// in this array, which the double-click handler uses.
        /// </summary>
        normeto.libs.Invoice[] invoices;
        normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapInv = null, alAddWrapInvTrans = null, alAddWrapInvTransP = null;
        normeto.libs.Field[] billFields;
        normeto.libs.MedComp[] medComps;
        List<normeto.libs.MedRecProcedure> medRecProcList;
        TabControl tabControl;
        Billing[] billing;
        /// <summary>
        /// Rows created with medTable.NewRow on the worker thread but not yet added. They stay
        /// detached until the completion handler adds them.
        /// </summary>
        List<DataRow> transRows;
        /// <summary>
        /// Collects audit data types only from sources that gave at least one row. It is logged on
        /// display, print and print-to-file.
        /// </summary>
        normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapDgvProcs = null;
        /// <summary>
        /// Bill group names. Position i is the category number written into the "Category" column;
        /// entries may be null.
        /// </summary>
        string[] categories;

        public recPage_procHist(normeto.libs.NORMETOAdmin admin, int acctid, TabControl tabControl, Billing[] billing)
        {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            // store variables
            this.admin = admin;
            this.acctid = acctid;
            this.tabControl = tabControl;
            this.billing = billing;
            // The patient may come back null. In that case a message is shown and lblPatName keeps
            // its designer text.
            pat = admin.getPatient(acctid, out alAddWrapPat);

            normeto.libs.AuditLog_RecordAction.AddWrapper.set(alAddWrapPat, "Patient name", new List<normeto.libs.NORMETOAdmin.SubDataType>(new normeto.libs.NORMETOAdmin.SubDataType[] { normeto.libs.NORMETOAdmin.SubDataType.Procedure }));

            printPreview = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.PRINT_PREVIEW);
            selectPrinter = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.SELECT_PRINTER);

            // Must run before any label or combo access below, since InitializeComponent creates
            // those controls.
            InitializeComponent();

            if (pat == null)
            {
                MessageBox.Show("Patient not found");
            }
            else
            {
                normeto.libs.AuditLog_RecordAction.convertAndAdd(alAddWrapPat, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying Patient name", new List<normeto.libs.NORMETOAdmin.SubDataType>(new normeto.libs.NORMETOAdmin.SubDataType[] { normeto.libs.NORMETOAdmin.SubDataType.Procedure }));

                normeto.libs.AuditLog_RecordAction.AddWrapper getNameaalw = null;
                lblPatName.Text = pat.getName(false, true, out getNameaalw);
            }
            // Centres the title and name as one block. With the designer sizes, the title spans
            // 238 to 429 and the name 439 to 537. That gives patWidth 299 and a gap of 10, so a
            // form Width of 800 puts the title at x = 250 and the name 10 pixels after the title's
            // right edge.
            int patWidth = lblPatName.Bounds.Right - lblTitle.Bounds.Left;
            int x = (this.Width - patWidth) / 2;
            int midWidth = lblPatName.Bounds.Left - lblTitle.Bounds.Right;

            lblTitle.Location = new System.Drawing.Point(x, lblTitle.Location.Y);
            lblPatName.Location = new System.Drawing.Point(lblTitle.Bounds.Right+ midWidth, lblPatName.Location.Y);
            
            // Appends today's date to the designer text. Centring comes after this because the
            // label is AutoSize and its width changes with the text.
            lblDate.Text += DateTime.Today.ToShortDateString();
            lblDate.Location = new System.Drawing.Point((this.Width - lblDate.Width) / 2, lblDate.Location.Y);

            // Every column is added by name only, so each holds strings. The ItemArray order in
            // bw_DoWork must match this column order.
            medTable = new DataTable("Procedure History");
            string[] columnNames = { "Source", "Billing Code", "CPT Code", "Description", "Date", "Category", "Index" };
            for (int i = 0; i < columnNames.Length; i++)
            {
                medTable.Columns.Add(columnNames[i]);
            }
            bs = new BindingSource(medTable, "");

            string[] defaults = admin.readBillGroupDefaults();
            categories = Billing.getBillGroups(defaults);
            // Null group slots are skipped, so combo positions need not match categories indices.
            // getCategoryNumber looks up by name for that reason.
            for (int i = 0; i < categories.Length; i++)
            {
                if (categories[i] != null)
                    comboCategory.Items.Add(categories[i]);
            }
            // "All" is not in categories, so getCategoryNumber returns 0 for it and the filter is
            // cleared.
            comboCategory.Items.Insert(0, "All");
            comboCategory.SelectedIndex = 0;
            // Attached after SelectedIndex is set so that the initial selection does not run the
            // filter handler during construction.
            comboCategory.SelectedIndexChanged += new EventHandler(comboCategory_SelectedIndexChanged);

            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// components owns dgvProcs, which was created with this.components, so disposing the
        /// container also disposes the grid.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Setting DataSource auto-generates the grid columns from medTable. The "Index" and
        /// "Category" columns therefore exist only after this line and can then be hidden.
        /// </summary>
        private void recPage_procHist_Load(object sender, EventArgs e)
        {
            dgvProcs.DataSource = bs;

            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            style.BackColor = System.Drawing.SystemColors.Window;
            style.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            style.ForeColor = System.Drawing.SystemColors.ControlText;
            style.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            style.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            style.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            style.Padding = new System.Windows.Forms.Padding(5, 0, 10, 0);
            dgvProcs.DefaultCellStyle = style;

            dgvProcs.Columns["Index"].Visible = false;
            dgvProcs.Columns["Category"].Visible = false;

            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "bw.RunWorkerAsync();"));
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread and touches no control. It only reads data and builds detached
        /// rows into transRows for the completion handler.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            invoices = admin.getInvs(acctid, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);

            normeto.libs.AuditLog_RecordAction.AddWrapper.set(alAddWrapInvTrans, "Transaction Data - Billing Codes", new List<normeto.libs.NORMETOAdmin.SubDataType>(new normeto.libs.NORMETOAdmin.SubDataType[] { normeto.libs.NORMETOAdmin.SubDataType.Procedure }));

            transRows = new List<DataRow>();
            // Flags whether any invoice transaction produced a row. Only then are the invoice
            // audit types merged into the grid's wrapper.
            bool nonZeroInvoiceSize = false;
            if (normeto.opti.utilities.NORMETOArray.NotNullOrEmpty(invoices))
            {
                for (int i = 0; i < invoices.Length; i++)
                {
                    if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(invoices[i].trans))
                    {
                        for (int j = 0; j < invoices[i].trans.Count; j++)
                        {
                            normeto.libs.Trans trans = invoices[i].trans[j];
                            // Void and return transactions are left out of the history entirely.
                            if (!trans.isVoid() && !trans.isReturn())
                            {
                                DataRow row = medTable.NewRow();
                                // The last field stores the invoice's array position, for example
                                // "3" for invoices[3], so a double-click can open it. Category
                                // comes from the bill code's group.
                                row.ItemArray = new object[] { "Invoice", trans.bc, trans.Code, trans.Description, normeto.libs.NORMETOAdmin.displayDate(invoices[i].date), getCategoryFromBC(trans.bc), i.ToString() };
                                transRows.Add(row);
                                nonZeroInvoiceSize = true;
                            }
                        }
                    }
                }
            }

            if (nonZeroInvoiceSize)
                normeto.libs.AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrapDgvProcs, alAddWrapInvTrans);

            billFields = admin.readCurrentBillFields();
            normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapmc = null;
            medComps = admin.getMedComp(acctid, out alAddWrapmc);

            normeto.libs.AuditLog_RecordAction.AddWrapper.set(alAddWrapmc, "MedComp - Billing Codes", new List<normeto.libs.NORMETOAdmin.SubDataType>(new normeto.libs.NORMETOAdmin.SubDataType[] { normeto.libs.NORMETOAdmin.SubDataType.Procedure }));

            medRecProcList = normeto.libs.MedComp.getMedRecProcedures(admin, billFields, medComps, billing);
            
            // The flag is reset so the MedComp audit types are merged only when that list produced
            // rows of its own.
            nonZeroInvoiceSize = false;
            if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(medRecProcList))
            {
                for (int i = 0; i < medRecProcList.Count; i++)
                {
                    normeto.libs.MedRecProcedure medRecProc = medRecProcList[i];
                    DataRow row = medTable.NewRow();
                    // MedComp rows leave Category and Index empty. As a result they match no
                    // category filter other than All, and double-clicking them opens nothing.
                    row.ItemArray = new object[] { "MedComp", medRecProc.billid, medRecProc.code.Code, medRecProc.code.Text, normeto.libs.NORMETOAdmin.displayDate(medRecProc.date), "", "" };
                    transRows.Add(row);
                    nonZeroInvoiceSize = true;
                }
            }
            if (nonZeroInvoiceSize)
                normeto.libs.AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrapDgvProcs, alAddWrapmc);

            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Returns the group of the bill with this code as text, or an empty string when no bill
        /// matches. The filter compares this text with a position in categories, so both must use
        /// the same numbering.
        /// </summary>
        private string getCategoryFromBC(string billCode)
        {
            Billing bill = admin.getBill(billCode);
            if (bill == null)
                return "";
            else
                return bill.group.ToString();
        }

        /// <summary>
        /// Raised on the UI thread after bw_DoWork, so rows can be attached to the bound table
        /// here. The view audit entry is written before the rows appear.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapDgvProcs, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying", "in grid");

            if (medTable != null && normeto.opti.utilities.ValneVo.NotNullOrEmpty(transRows))
            {
                for (int i = 0; i < transRows.Count; i++)
                {
                    medTable.Rows.Add(transRows[i]);
                }
            }
            if (dgvProcs != null)
            {
                // Each column is checked before sizing. The short code and date columns fit their
                // contents, and Description takes the remaining width.
                if (dgvProcs.Columns.Contains("Billing Code"))
                    dgvProcs.Columns["Billing Code"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                if (dgvProcs.Columns.Contains("CPT Code"))
                    dgvProcs.Columns["CPT Code"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                if (dgvProcs.Columns.Contains("Date"))
                    dgvProcs.Columns["Date"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                if (dgvProcs.Columns.Contains("Description"))
                    dgvProcs.Columns["Description"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                dgvProcs.Invalidate();
            }

            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        #region Printing

        /// <summary>
        /// Returns without printing or auditing when no printer settings are available. Print audit
        /// entries are written before the page is produced.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                PrintDocument pd = new PrintDocument();
                PrinterSettings printSettings = admin.getPrinterSettings();
                if (printSettings == null)
                    return;

                normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapPat, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapDgvProcs, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to page");

                pd.PrinterSettings = printSettings;
                PageSettings pageSettings = printSettings.DefaultPageSettings;

                // page margins
                pageSettings.Margins = new Margins(20, 20, 50, 0);
                pd.DefaultPageSettings = pageSettings;

                // printer
                CNIPrinter cniPrinter = new CNIPrinter(this, 0.9f);

                myDGPrinter = new DataGridViewPrinter(
                    dgvProcs,
                    pd,
                    true,
                    false,
                    "",                                                   // report title
                    new System.Drawing.Font(new FontFamily("Arial"), 18), // title font
                    dgvProcs.ForeColor,                                   // color
                    false);                                               // maintain fill
                pd.PrintPage += new PrintPageEventHandler(cniPrinter.print_PrintPage2);

                CNIPrinter.FixFPU();
                // display or print
                if (printPreview)
                {
                    PrintPreviewDialog pp = new PrintPreviewDialog();
                    pp.Document = pd;
                    pp.FormBorderStyle = FormBorderStyle.Fixed3D;
                    pp.SetBounds(20, 20, 800, 600);
                    pp.ShowDialog();//only if want dialog
                }
                else
                {
                    pd.Print();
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
        /// DrawDataGridView reports whether rows remain. Passing that to HasMorePages makes
        /// PrintDocument raise PrintPage again for the next page.
        /// </summary>
        private void printDGV(object sender, PrintPageEventArgs e)
        {
            bool hasMorePages = myDGPrinter.DrawDataGridView(e.Graphics);
            e.HasMorePages = hasMorePages;
        }
        #endregion Printing
        #region Print To File

        private void btnPrintToFile_Click(object sender, EventArgs e)
        {
            // The file name is built from the patient's last and first names, and both audit
            // wrappers are passed so the export is logged.
            normeto.libs.Utilities2.printToFile(
                dgvProcs,
                "Procedure_Hist_" + pat.patient_last_name + "_" + pat.patient_first_name,
                alAddWrapPat,
                alAddWrapDgvProcs);
        }
        #endregion Print To File
        #region Events

        private void btnShowAll_Click(object sender, EventArgs e)
        {
            // Setting index 0 raises SelectedIndexChanged, which selects "All" and clears the
            // filter.
            comboCategory.SelectedIndex = 0;
        }

        private void dgvProcs_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A header-cell double-click gives RowIndex -1, so it is ignored here.
            if (e.RowIndex < 0 || e.RowIndex >= dgvProcs.Rows.Count)
                return;
            string indexStr = dgvProcs["Index", e.RowIndex].Value.ToString();
            int invIndex = -1;
            try
            {
                // An empty Index from a MedComp row makes Parse throw. The exception is swallowed
                // and invIndex stays -1, so nothing opens.
                invIndex = int.Parse(indexStr);
            }
            catch (Exception) { }

            // The bounds check ensures only positions within invoices reach the array access.
            if (invIndex >= 0 && invoices.Length > invIndex)
            {
                Invoice invoice = invoices[invIndex];
                admin.loadMainEH(null, new normeto.libs.loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.Invoice, invoice.acctid, invoice.invoice));
            }
        }

        private void comboCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected name maps to its position in categories. For example, a name at
            // categories[2] gives the filter "`Category` = '2'", where the backticks quote the
            // column name in the filter expression.
            string category = getCategoryNumber(comboCategory.SelectedItem.ToString()).ToString();
            // Zero clears the filter. That covers "All" and also any group stored at
            // categories[0].
            if (category == "0")
                bs.Filter = "";
            else
                bs.Filter = "`Category` = '" + category + "'";
        }

        /// <summary>
        /// Linear search that returns the first matching position. A name not found, such as "All",
        /// gives 0.
        /// </summary>
        private int getCategoryNumber(string item)
        {
            for (int i = 0; i < categories.Length; i++)
            {
                if (item == categories[i])
                    return i;
            }
            return 0;
        }
        #endregion Events

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// DoWork and RunWorkerCompleted are wired to bw_DoWork and bw_RunWorkerCompleted in
        /// InitializeComponent. The worker is started by the Load handler.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bw;
        private Label lblTitle;
        /// <summary>
        /// Read-only with full-row selection and no user-added rows, so the grid only ever shows
        /// rows from medTable.
        /// </summary>
        private normeto.libs.NORMETODataGridView dgvProcs;
        private ComboBox comboCategory;
        private Button btnPrintToFile;
        private Button btnPrint;
        private Label lblDate;
        private Label lblPatName;
        private Button btnShowAll;
        private Label label1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage_procHist));
            this.bw = new System.ComponentModel.BackgroundWorker();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblPatName = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnPrintToFile = new System.Windows.Forms.Button();
            this.comboCategory = new System.Windows.Forms.ComboBox();
            this.dgvProcs = new normeto.libs.NORMETODataGridView(this.components);
            this.btnShowAll = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProcs)).BeginInit();
            this.SuspendLayout();
            // 
            // bw
            // 
            this.bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_DoWork);
            this.bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_RunWorkerCompleted);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(238, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(191, 24);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Procedure History";
            // 
            // lblPatName
            // 
            this.lblPatName.AutoSize = true;
            this.lblPatName.Location = new System.Drawing.Point(439, 13);
            this.lblPatName.Name = "lblPatName";
            this.lblPatName.Size = new System.Drawing.Size(98, 18);
            this.lblPatName.TabIndex = 2;
            this.lblPatName.Text = "patient name";
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDate.Location = new System.Drawing.Point(307, 33);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(87, 16);
            this.lblDate.TabIndex = 3;
            this.lblDate.Text = "generated on ";
            // 
            // btnPrint
            // 
            this.btnPrint.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrint.Location = new System.Drawing.Point(654, 9);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(76, 24);
            this.btnPrint.TabIndex = 4;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnPrintToFile
            // 
            this.btnPrintToFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintToFile.Location = new System.Drawing.Point(655, 39);
            this.btnPrintToFile.Name = "btnPrintToFile";
            this.btnPrintToFile.Size = new System.Drawing.Size(96, 23);
            this.btnPrintToFile.TabIndex = 5;
            this.btnPrintToFile.Text = "Print To File";
            this.btnPrintToFile.UseVisualStyleBackColor = true;
            this.btnPrintToFile.Click += new System.EventHandler(this.btnPrintToFile_Click);
            // 
            // comboCategory
            // 
            this.comboCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboCategory.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboCategory.FormattingEnabled = true;
            this.comboCategory.Location = new System.Drawing.Point(574, 357);
            this.comboCategory.Name = "comboCategory";
            this.comboCategory.Size = new System.Drawing.Size(206, 24);
            this.comboCategory.TabIndex = 6;
            // 
            // dgvProcs
            // 
            this.dgvProcs.AllowUserToAddRows = false;
            this.dgvProcs.AllowUserToDeleteRows = false;
            this.dgvProcs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvProcs.BackgroundColor = System.Drawing.Color.White;
            this.dgvProcs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProcs.Location = new System.Drawing.Point(12, 77);
            this.dgvProcs.Name = "dgvProcs";
            this.dgvProcs.ReadOnly = true;
            this.dgvProcs.RowHeadersVisible = false;
            this.dgvProcs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvProcs.Size = new System.Drawing.Size(768, 274);
            this.dgvProcs.TabIndex = 0;
            this.dgvProcs.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvProcs_CellDoubleClick);
            // 
            // btnShowAll
            // 
            this.btnShowAll.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShowAll.Location = new System.Drawing.Point(12, 357);
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Size = new System.Drawing.Size(88, 25);
            this.btnShowAll.TabIndex = 8;
            this.btnShowAll.Text = "Show All";
            this.btnShowAll.UseVisualStyleBackColor = true;
            this.btnShowAll.Click += new System.EventHandler(this.btnShowAll_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(492, 358);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 18);
            this.label1.TabIndex = 9;
            this.label1.Text = "Category:";
            // 
            // recPage_procHist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 416);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnShowAll);
            this.Controls.Add(this.comboCategory);
            this.Controls.Add(this.btnPrintToFile);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.lblPatName);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.dgvProcs);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "recPage_procHist";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Procedure History";
            this.Load += new System.EventHandler(this.recPage_procHist_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvProcs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
